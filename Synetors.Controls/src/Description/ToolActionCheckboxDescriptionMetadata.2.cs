/*
 * Builds the property-to-type table for the ToolActionCheckbox description and registers it with a
 * TypeDescriptionContext, together with a factory for new descriptions. Register drives the flow.
 * It registers the base tool action first, then lets EnsureMetadata build the shared static table
 * once, then hands that table to the context under the type name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ToolActionCheckboxDescriptionMetadata
    {
        /// <summary>
        /// Shared by every context. It stays null until the first EnsureMetadata call fills it.
        /// </summary>
        private static Dictionary<string, string> _metadata = null;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // MarkSeen is reached only when the context reports that it does not yet hold this
            // table.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			ToolActionDescriptionMetadata.FillMetadata(metadata);

			metadata["IsChecked"] = "Boolean";
			metadata["ShorthandTitle"] = "String";
			metadata["UncheckedBackgroundColor"] = "Brush";
			metadata["ActualUncheckedBackgroundColor"] = "Brush";
			metadata["CheckedBackgroundColor"] = "Brush";
			metadata["ActualCheckedBackgroundColor"] = "Brush";
			metadata["UncheckedBorderColor"] = "Brush";
			metadata["ActualUncheckedBorderColor"] = "Brush";
			metadata["CheckedBorderColor"] = "Brush";
			metadata["ActualCheckedBorderColor"] = "Brush";

        }


        public static void Register(TypeDescriptionContext context)
        {
			ToolActionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionCheckbox",
				() => { return new ToolActionCheckboxDescription(); });
			context.Register("ToolActionCheckbox", _metadata);
		}
        public ToolActionCheckboxDescriptionMetadata() {}
    }    
}
