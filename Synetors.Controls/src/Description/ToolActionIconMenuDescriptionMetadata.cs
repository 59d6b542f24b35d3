/*
 * Registers ToolActionIconMenu with a context by chaining through the icon-button metadata. The
 * table copies every icon-button entry, which itself begins with the ToolAction entries. It then
 * adds two Brush stroke keys and the ShowArrowIcon flag.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class ToolActionIconMenuDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionIconMenuDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries are written first, so a key added below with the same name would
            // overwrite the inherited one.
            Synetors.Controls.Description.ToolActionIconButtonDescriptionMetadata.FillMetadata(metadata);
            metadata["ArrowStroke"] = "Brush";
            metadata["ActualArrowStroke"] = "Brush";
            metadata["ShowArrowIcon"] = "Boolean";
        }
        public static new void Register(TypeDescriptionContext context)
        {
            // Registers ToolActionIconButton, its bases and the popup event args before this type.
            Synetors.Controls.Description.ToolActionIconButtonDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionIconMenu", () => { return new ToolActionIconMenuDescription(); });
            context.Register("ToolActionIconMenu", _metadata);

        }
    }
}
