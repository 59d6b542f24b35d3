/*
 * Builds the six-entry descriptor table for MultiSliderTrackThumbRange and registers it with a
 * factory for its description class. Its two thumb properties are typed as MultiSliderThumb. So
 * EnsureMetadata registers MultiSliderThumb metadata the first time a context does not report this
 * table.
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
	public class MultiSliderTrackThumbRangeDescriptionMetadata {
		/// <summary>
		/// Filled once on first use and then reused for every context.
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
			// MultiSliderThumbValueChangingEventArgs metadata registers the same dependency. When
			// both run against one context, the thumb's own dependent registers once, provided
			// HasMetadata reports what MarkSeen recorded.
			MultiSliderThumbDescriptionMetadata.Register( context );
		}

		[PreserveCodeAttribute]
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["Position"] = "Number:double";
			metadata["Width"] = "Number:double";
			metadata["MinWidth"] = "Number:double";
			metadata["MaxWidth"] = "Number:double";
			// LowerThumb and HigherThumb both name the MultiSliderThumb type registered above.
			metadata["LowerThumb"] = "ExportedType:MultiSliderThumb";
			metadata["HigherThumb"] = "ExportedType:MultiSliderThumb";
		}

		/// <summary>
		/// Each call re-registers the factory and table even after the context has seen the table.
		/// Only the thumb dependency is guarded.
		/// </summary>
		public static void Register( TypeDescriptionContext context ) {
			EnsureMetadata(context);
		    context.RegisterDescriptionConstructor("MultiSliderTrackThumbRange", () => { return new MultiSliderTrackThumbRangeDescription(); });
			context.Register("MultiSliderTrackThumbRange", _metadata);
        }
	}
}
