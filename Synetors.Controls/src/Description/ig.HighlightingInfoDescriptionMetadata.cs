/*
 * Supplies property metadata for HighlightingInfo and registers both the metadata and a factory
 * for HighlightingInfoDescription objects. EnsureMetadata fills the static dictionary once, then
 * marks it seen in the context unless the context already has it. Register then adds the
 * constructor and the dictionary under the name HighlightingInfo.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class HighlightingInfoDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["StartIndex"] = "Number:int";
            metadata["EndIndex"] = "Number:int";
            metadata["State"] = "ExportedType:string:HighlightingState";
            // The @names companion key lists the names for the string-typed State entry, separated
            // by semicolons: Outward, Inward and Static.
            metadata["State@names"] = "Outward;Inward;Static";
			metadata["Progress"] = "Number:double";
            metadata["IsMarker"] = "Boolean";
            metadata["IsFullRange"] = "Boolean";
            metadata["IsExclusive"] = "Boolean";
            metadata["ContextRef"] = "(w:Context,p:Context)DataRef";
        }
		#endregion

		/// <summary>
        /// Registers the HighlightingInfoDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // The lambda creates a new HighlightingInfoDescription on each call rather than
            // sharing one instance.
            context.RegisterDescriptionConstructor("HighlightingInfo", () =>
            {
                return new HighlightingInfoDescription();
            });

            context.Register("HighlightingInfo", _metadata);
        }
    }
}
