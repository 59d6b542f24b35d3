/*
 * Builds and registers the ToolActionColorEditor table, made of the ToolActionDescription base
 * entries plus one Brush-typed Value entry, built once into a static field. Register performs the
 * base registration, the table setup, the constructor registration for
 * ToolActionColorEditorDescription and the table registration, in that order.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class ToolActionColorEditorDescriptionMetadata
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
			// Base entries go in first, so the Value line below wins over any base entry with the
			// same key.
			ToolActionDescriptionMetadata.FillMetadata(metadata);
			metadata["Value"] = "Brush";
        }

        public static void Register(TypeDescriptionContext context)
        {
			ToolActionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("ToolActionColorEditor",
				() => { return new ToolActionColorEditorDescription(); });
			context.Register("ToolActionColorEditor", _metadata);
		}
        public ToolActionColorEditorDescriptionMetadata() {}
    }    
}
