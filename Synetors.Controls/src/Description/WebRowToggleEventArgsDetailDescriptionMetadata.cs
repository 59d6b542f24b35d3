/*
 * Registers WebRowToggleEventArgsDetail with a context after first registering its base event-args
 * detail metadata. Its dictionary starts from the base entries, then adds or overrides its own. It
 * is built once and shared across contexts.
 */
namespace Synetors.Controls.Description
{
    public class WebRowToggleEventArgsDetailDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Runs first so the assignments below win on shared keys. For example, if the base
            // sets __qualifiedNameTS, the indexer here replaces it with
            // "String:RowToggleEventArgsDetail".
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:RowToggleEventArgsDetail";
          metadata["__packageNameWC"] = "String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean";
          metadata["__skipSuffix"] = "Boolean";
          metadata["RowID"] = "Unknown";
          metadata["RowKey"] = "Unknown";
          metadata["Expanded"] = "Boolean";
          metadata["Cancel"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Registers the base type before this one, so the base is present in the context even
            // when this type's EnsureMetadata returns early.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebRowToggleEventArgsDetail", () => new WebRowToggleEventArgsDetailDescription());
            context.Register("WebRowToggleEventArgsDetail", _metadata);
        }
    }
}
