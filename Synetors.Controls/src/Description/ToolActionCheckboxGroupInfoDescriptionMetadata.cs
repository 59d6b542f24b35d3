/*
 * Registers the ToolActionCheckboxGroupInfo description by chaining the
 * ToolActionInfoDescriptionMetadata base in both FillMetadata and Register. It then adds its two
 * entries and a constructor for ToolActionCheckboxGroupInfoDescription. The table is built once
 * into a static field and shared across contexts.
 */
using System;
using System.Collections.Generic;


using Synetors.Controls;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for ToolActionCheckboxGroupInfoDescription
    /// </summary>
    public class ToolActionCheckboxGroupInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata = null;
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
			metadata["SelectedTextStyle"] = "String";
			// Typed String here, although the non-info group metadata types SelectedTextColor as
			// Brush.
			metadata["SelectedTextColor"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionInfoDescriptionMetadata.Register(context);

			// Must come before context.Register, which would otherwise receive a null table on the
			// first call.
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCheckboxGroupInfo",
				() => { return new ToolActionCheckboxGroupInfoDescription(); });
			context.Register("ToolActionCheckboxGroupInfo", _metadata);
		}
        public ToolActionCheckboxGroupInfoDescriptionMetadata() {}
    }    
}
