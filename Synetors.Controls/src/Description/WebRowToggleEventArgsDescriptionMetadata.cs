/*
 * Registers the WebRowToggleEventArgs metadata and factory with a context. Through EnsureMetadata
 * it also registers the metadata of the detail type that its Detail property points to. The shared
 * dictionary is filled only once. The nested registration runs only when a context does not yet
 * hold this dictionary.
 */
namespace Synetors.Controls.Description
{
    public class WebRowToggleEventArgsDescriptionMetadata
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
            // Needed because the Detail entry names WebRowToggleEventArgsDetail as an exported
            // type. It follows MarkSeen, so a repeat visit by the same context stops at the
            // HasMetadata check before reaching it.
            WebRowToggleEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        { metadata["__qualifiedNameTS"] = "String:RowToggleEventArgs";
          metadata["__packageNameWC"] = "String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean";
          metadata["__skipSuffix"] = "Boolean";
          metadata["Detail"] = "ExportedType:WebRowToggleEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebRowToggleEventArgs", () => new WebRowToggleEventArgsDescription());
            context.Register("WebRowToggleEventArgs", _metadata);
        }
    }
}
