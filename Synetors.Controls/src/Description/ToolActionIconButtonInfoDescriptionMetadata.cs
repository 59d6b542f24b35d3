/*
 * Registers ToolActionIconButtonInfo with a type-description context. Its table is the 34
 * ToolActionInfo entries plus TooltipDelay and IsMenuOpenOnStart, 36 keys in all, built on first
 * use and then shared by every context.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class ToolActionIconButtonInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionIconButtonInfoDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["TooltipDelay"] = "Number:int";
            metadata["IsMenuOpenOnStart"] = "Boolean";
        }
        public static new void Register(TypeDescriptionContext context)
        {
            // Base registration goes first, so ToolActionInfo and, through it, the context-binding
            // info type are registered before this derived name.
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionIconButtonInfo", () => { return new ToolActionIconButtonInfoDescription(); });
            context.Register("ToolActionIconButtonInfo", _metadata);

        }
    }
}
