/*
 * Builds a shared string dictionary describing WebForOfDataChangeEventArgs once per process and
 * registers it with a TypeDescriptionContext, together with a factory for
 * WebForOfDataChangeEventArgsDescription. Register calls EnsureMetadata first. EnsureMetadata
 * fills the dictionary on first use. Unless the context already holds the dictionary, it also
 * marks it seen and registers the Detail type the dictionary points to.
 */
namespace Synetors.Controls.Description
{
    
        public class WebForOfDataChangeEventArgsDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
    
            private static void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
    
                // The early return skips only the dependency registration below, because Register
                // still adds the constructor and the metadata on every call.
                if (context.HasMetadata(_metadata)) 
                {
                    return;
                }
    
                context.MarkSeen(_metadata);
                //Type Dependencies
                    WebForOfDataChangeEventArgsDetailDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:ForOfDataChangeEventArgs";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__marshalByValue"] = "Boolean";
    
                metadata["__skipSuffix"] = "Boolean";
                // The value names the type that
                // WebForOfDataChangeEventArgsDetailDescriptionMetadata registers, and
                // EnsureMetadata registers that type as a dependency.
                metadata["Detail"] = "ExportedType:WebForOfDataChangeEventArgsDetail";
            }

            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebForOfDataChangeEventArgs", ()=> new Synetors.Controls.Description.WebForOfDataChangeEventArgsDescription());
                context.Register("WebForOfDataChangeEventArgs", _metadata);
            }
        }
}
