/*
 * Registers the ToolActionColorEditorInfo description. The info base is registered first. Then the
 * static table is built once from the info base entries plus Value. Finally, a factory for
 * ToolActionColorEditorInfoDescription and the table are registered under the
 * ToolActionColorEditorInfo name.
 */
using System;
using System.Collections.Generic;


using Synetors.Controls;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for ToolActionColorEditorInfoDescription
    /// </summary>
    public class ToolActionColorEditorInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;
        /// <summary>
        /// The static table is created on the first call only. MarkSeen is skipped whenever the
        /// context reports that it already holds the table.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
			metadata["Value"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionInfoDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionColorEditorInfo",
				() => { return new ToolActionColorEditorInfoDescription(); });
			context.Register("ToolActionColorEditorInfo", _metadata);
		}
        public ToolActionColorEditorInfoDescriptionMetadata() {}
    }    
}
