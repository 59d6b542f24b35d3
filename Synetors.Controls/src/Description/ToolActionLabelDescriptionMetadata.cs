/*
 * Registers ToolActionLabel with a context. FillMetadata adds nothing after the base call, so its
 * table holds the same entries as the ToolAction table. It is still registered under its own name,
 * with a constructor for ToolActionLabelDescription.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    public class ToolActionLabelDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionLabelDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionDescriptionMetadata.FillMetadata(metadata);
        }
        public static new void Register(TypeDescriptionContext context)
        {
            // The base type is registered first, so ToolAction is known before the label name.
            Synetors.Controls.Description.ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionLabel", () => { return new ToolActionLabelDescription(); });
            context.Register("ToolActionLabel", _metadata);

        }
    }
}
