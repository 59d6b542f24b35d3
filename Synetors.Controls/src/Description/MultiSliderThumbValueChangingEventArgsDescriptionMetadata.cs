/*
 * Builds the descriptor table for MultiSliderThumbValueChangingEventArgs and registers it with a
 * factory for its description class. The Thumb property is typed as MultiSliderThumb, so
 * EnsureMetadata registers MultiSliderThumb metadata the first time a context does not report this
 * table. This is also the route by which the type of MultiSlider's Thumbs collection gets
 * registered.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Menus;
using Synetors.Controls.Charts;
using Synetors.Controls.Editors;
using Synetors.Controls.Interactions;
using Synetors.Controls.Schedules;
using Synetors.Controls.Layouts;
using Synetors.Controls.Maps;
using Synetors.Controls.Data;
using Synetors.Controls.Grids;
using Synetors.Controls.Charts.Resolvers;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Charts.Primitives;
using Synetors.Controls.Layouts.Primitives;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Editors.Primitives;
using Synetors.Controls.Maps.DataSources;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Maps.DataSources;
using Synetors.Controls.Charts.Resolvers;
using Synetors.Controls.Maps.Symbols;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Data;

namespace Synetors.Controls.Description {
	public class MultiSliderThumbValueChangingEventArgsDescriptionMetadata {
		/// <summary>
		/// Filled once on first use and shared by every context this metadata is registered with.
		/// </summary>
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) {
				return;
			}
			context.MarkSeen(_metadata);
			// Example chain: MultiSlider registration reaches here. This then registers
			// MultiSliderThumb, which in turn registers PropertyUpdatedEventArgs.
			MultiSliderThumbDescriptionMetadata.Register( context );
		}

		[PreserveCodeAttribute]
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["Value"] = "Number:double";
			// Thumb names the MultiSliderThumb type whose metadata is registered above.
			metadata["Thumb"] = "ExportedType:MultiSliderThumb";
		}

		/// <summary>
		/// Registered from MultiSliderDescriptionMetadata. EnsureMetadata runs first so that
		/// _metadata is non-null before context.Register.
		/// </summary>
		public static void Register( TypeDescriptionContext context ) {
			EnsureMetadata(context);
		    context.RegisterDescriptionConstructor("MultiSliderThumbValueChangingEventArgs", () => { return new MultiSliderThumbValueChangingEventArgsDescription(); });
			context.Register("MultiSliderThumbValueChangingEventArgs", _metadata);
        }
	}
}
