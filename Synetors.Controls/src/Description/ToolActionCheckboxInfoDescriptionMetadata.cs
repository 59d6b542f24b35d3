/*
 * Registers ToolActionCheckboxInfo descriptions with a constructor and a table that adds two
 * entries to the info base table. Register must run the base registration before EnsureMetadata,
 * and EnsureMetadata before context.Register, because the static table is null until it is first
 * built.
 */
using System;
using System.Collections.Generic;


using Synetors.Controls;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for ToolActionCheckboxInfoDescription
    /// </summary>
    public class ToolActionCheckboxInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;
        /// <summary>
        /// Fills the static table only once per process. Later calls only check whether this
        /// context already has the table, and mark it seen if not.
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
			metadata["IsChecked"] = "Boolean";
			metadata["ShorthandTitle"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionInfoDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCheckboxInfo",
				() => { return new ToolActionCheckboxInfoDescription(); });
			context.Register("ToolActionCheckboxInfo", _metadata);
		}
        public ToolActionCheckboxInfoDescriptionMetadata() {}
    }    
}
