/*
 * Registers WebCheckboxChangeEventArgs with a TypeDescriptionContext. A static dictionary is
 * filled once per process. A context that has not yet recorded the dictionary marks it and
 * registers the detail type's metadata, and then Register adds a factory and the dictionary under
 * that name.
 */
namespace Synetors.Controls.Description
{
        public class WebCheckboxChangeEventArgsDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                // A repeated call on the same context skips the detail registration but still
                // reaches the constructor and metadata registration in Register.
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
                WebCheckboxChangeEventArgsDetailDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    metadata["__qualifiedNameTS"] = "String:CheckboxChangeEventArgs";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
                    metadata["__marshalByValue"] = "Boolean";
                    // Detail is typed as the exported WebCheckboxChangeEventArgsDetail, which is
                    // why EnsureMetadata registers that type's metadata as a dependency.
                    metadata["Detail"] = "ExportedType:WebCheckboxChangeEventArgsDetail";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebCheckboxChangeEventArgs", (() => {
                    return new WebCheckboxChangeEventArgsDescription();
                }));
                context.Register("WebCheckboxChangeEventArgs", _metadata);
            }
        }
}
