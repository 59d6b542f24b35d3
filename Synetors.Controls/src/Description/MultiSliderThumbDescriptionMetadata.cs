/*
 * Builds the descriptor table for MultiSliderThumb and registers it with a factory for
 * MultiSliderThumbDescription. The table names a PropertyUpdated event besides the thumb's own
 * properties. So the first time a context does not report the table, EnsureMetadata marks it and
 * then registers PropertyUpdatedEventArgs metadata. Both the thumb-value-changing args metadata
 * and the track-thumb-range metadata call Register here.
 */
using System;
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
	public class MultiSliderThumbDescriptionMetadata {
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
			// This follows MarkSeen, so the PropertyUpdatedEventArgs registration happens only on
			// the pass that marks this table in a context.
			PropertyUpdatedEventArgsDescriptionMetadata.Register( context );
		}

		[PreserveCodeAttribute]
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			metadata["Value"] = "Number:double";
			metadata["RangePosition"] = "ExportedType:string:MultiSliderThumbRangePosition";
			// Semicolon-separated member names for the RangePosition enum descriptor above.
			metadata["RangePosition@names"] = "PinnedLower;PinnedHigher";
			// RangeRef is a DataRef mapped to Range under both the w and p prefixes, with object
			// as its last field.
			metadata["RangeRef"] = "(w:Range,p:Range)DataRef::object";
			metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
			metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
		}

		/// <summary>
		/// Reached from more than one metadata class. Repeated calls re-register the factory and
		/// table. Once the context reports the table, they skip PropertyUpdatedEventArgs.
		/// </summary>
		public static void Register( TypeDescriptionContext context ) {
			EnsureMetadata(context);
		    context.RegisterDescriptionConstructor("MultiSliderThumb", () => { return new MultiSliderThumbDescription(); });
			context.Register("MultiSliderThumb", _metadata);
        }
	}
}
