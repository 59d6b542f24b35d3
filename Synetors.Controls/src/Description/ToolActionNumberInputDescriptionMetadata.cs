/*
 * Registers ToolActionNumberInput with a context. The table is the ToolAction entries plus Value
 * typed as a double, built once and shared by all contexts, and registration runs the ToolAction
 * base first.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    public class ToolActionNumberInputDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionNumberInputDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionDescriptionMetadata.FillMetadata(metadata);
            // Written after the base entries, so this Value type would win if the base table had a
            // key of the same name.
            metadata["Value"] = "Number:double";
        }
        public static new void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionNumberInput", () => { return new ToolActionNumberInputDescription(); });
            context.Register("ToolActionNumberInput", _metadata);

        }
    }
}
