/*
 * Builds, once per process, a dictionary that maps the property names of the
 * FormatSummaryTextEventArgs description to type-descriptor strings. It registers that dictionary
 * with a TypeDescriptionContext, together with a factory for the description object.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description {
	#region FormatSummaryTextEventArgsDescriptionMetadata
	public class FormatSummaryTextEventArgsDescriptionMetadata {
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Only the first call fills the shared static dictionary, and later calls reuse it.
		/// MarkSeen runs only when the context's HasMetadata check returns false.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FormatSummaryTextEventArgsDescriptionMetadata.FillMetadata(_metadata);
			}
            if(context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
		}
		#region FillMetadata
		internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["Field"] = "String";
            metadata["DisplayName"] = "String";
            metadata["SummaryResultRef"] = "(w:SummaryResult,p:SummaryResult)DataRef";
            metadata["FormattedResult"] = "String";
            metadata["FormattedText"] = "String";
		}
		#endregion // FillMetadata
		public static void Register(TypeDescriptionContext context) {
            FormatSummaryTextEventArgsDescriptionMetadata.EnsureMetadata(context);
            // The factory is registered under the same type name as the Register call below.
            context.RegisterDescriptionConstructor("FormatSummaryTextEventArgs", () => new FormatSummaryTextEventArgsDescription());
			context.Register("FormatSummaryTextEventArgs", _metadata);
		}

	}
	#endregion // FormatSummaryTextEventArgsDescriptionMetadata
}
