/*
 * Registers ToolActionNumberInputInfo with a context. Its table is the 34 ToolActionInfo entries
 * plus Value, 35 keys in all, built on first use and shared by every context.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    public class ToolActionNumberInputInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				ToolActionNumberInputInfoDescriptionMetadata.FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}
        internal static new void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.FillMetadata(metadata);
            // Value is the only key this type adds; it is typed Number:double to match the Double
            // property.
            metadata["Value"] = "Number:double";
        }
        public static new void Register(TypeDescriptionContext context)
        {
            Synetors.Controls.Description.ToolActionInfoDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionNumberInputInfo", () => { return new ToolActionNumberInputInfoDescription(); });
            context.Register("ToolActionNumberInputInfo", _metadata);

        }
    }
}
