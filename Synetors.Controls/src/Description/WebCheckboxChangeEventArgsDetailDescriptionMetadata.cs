/*
 * Registers WebCheckboxChangeEventArgsDetail with a TypeDescriptionContext from a static
 * dictionary filled on first use. Its EnsureMetadata registers no further types, so the chain of
 * checkbox registrations ends here.
 */
namespace Synetors.Controls.Description
{
        public class WebCheckboxChangeEventArgsDetailDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                // The check only decides whether MarkSeen is called, since no dependent types
                // follow; Register always goes on to the factory and dictionary registration.
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    metadata["__qualifiedNameTS"] = "String:CheckboxChangeEventArgsDetail";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
                    metadata["__marshalByValue"] = "Boolean";
                    // __marshalByValue pairs with the static __marshalByValue field on
                    // WebCheckboxChangeEventArgsDetailDescription. Checked and Value are the only
                    // two property entries.
                    metadata["__skipSuffix"] = "Boolean";
                    metadata["Checked"] = "Boolean";
                    metadata["Value"] = "String";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebCheckboxChangeEventArgsDetail", (() => {
                    return new WebCheckboxChangeEventArgsDetailDescription();
                }));
                context.Register("WebCheckboxChangeEventArgsDetail", _metadata);
            }
        }
}
