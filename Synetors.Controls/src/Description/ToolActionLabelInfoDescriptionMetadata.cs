/*
 * Registers ToolActionLabelInfo with a context. The table holds exactly the 34 ToolActionInfo
 * entries, but in its own dictionary instance, so the context tracks it separately from the
 * ToolActionInfo table.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    public class ToolActionLabelInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionLabelInfoDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
        }
        public static new void Register(TypeDescriptionContext context)
        {
            // Registers ToolActionInfo and its dependencies first; this type's constructor is
            // recorded only after them.
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionLabelInfo", () => { return new ToolActionLabelInfoDescription(); });
            context.Register("ToolActionLabelInfo", _metadata);

        }
    }
}
