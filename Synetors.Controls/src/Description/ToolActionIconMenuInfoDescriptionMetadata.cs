/*
 * Registers ToolActionIconMenuInfo by chaining to the icon-button info metadata. Its table ends
 * with 37 keys: 34 from ToolActionInfo, two from icon-button info, and ShowArrowIcon.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class ToolActionIconMenuInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionIconMenuInfoDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionIconButtonInfoDescriptionMetadata.FillMetadata(metadata);
            metadata["ShowArrowIcon"] = "Boolean";
        }
        public static new void Register(TypeDescriptionContext context)
        {
            // Call order for a fresh context: ToolActionInfo is registered first, then
            // ToolActionIconButtonInfo, and only then this type.
            Synetors.Controls.Description.ToolActionIconButtonInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionIconMenuInfo", () => { return new ToolActionIconMenuInfoDescription(); });
            context.Register("ToolActionIconMenuInfo", _metadata);

        }
    }
}
