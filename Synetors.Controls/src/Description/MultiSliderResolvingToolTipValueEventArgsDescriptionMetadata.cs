/*
 * Builds the two-entry descriptor table for MultiSliderResolvingToolTipValueEventArgs. It
 * registers that table, with a factory for its description class, in a TypeDescriptionContext. The
 * type has no dependents, so EnsureMetadata only fills the static table once and marks it seen per
 * context.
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
	public class MultiSliderResolvingToolTipValueEventArgsDescriptionMetadata {
		/// <summary>
		/// Created and filled on the first EnsureMetadata call, then shared by every later call and
		/// context.
		/// </summary>
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			// An already-seen table skips MarkSeen, and there is nothing else to skip here.
			if (context.HasMetadata(_metadata)) {
				return;
			}
			context.MarkSeen(_metadata);
		}

		[PreserveCodeAttribute]
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["Position"] = "Number:double";
			// ValueRef maps to Value under both the w and p prefixes.
			metadata["ValueRef"] = "(w:Value,p:Value)DataRef";
		}

		/// <summary>
		/// Called from MultiSliderDescriptionMetadata.EnsureMetadata. It registers the factory and
		/// table each time it runs, even for a context that has already seen the table.
		/// </summary>
		public static void Register( TypeDescriptionContext context ) {
			EnsureMetadata(context);
		    context.RegisterDescriptionConstructor("MultiSliderResolvingToolTipValueEventArgs", () => { return new MultiSliderResolvingToolTipValueEventArgsDescription(); });
			context.Register("MultiSliderResolvingToolTipValueEventArgs", _metadata);
        }
	}
}
