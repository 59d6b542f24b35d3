/*
 * Describes the detail payload of the for-of data change event. The description class changes only
 * its Type name and declares no properties, so ContainerSize and State come from
 * WebForOfDataChangingEventArgsDetailDescription. The metadata class layers its own entries over
 * those of the data-changing detail. Register first registers that base detail type, then builds
 * the shared dictionary once, then hands both a factory and the dictionary to the context.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebForOfDataChangeEventArgsDetailDescription : Synetors.Controls.Description.WebForOfDataChangingEventArgsDetailDescription
    {
        /// <summary>
        /// Overrides the base name, and this string is the same key under which Register stores the
        /// constructor and the metadata.
        /// </summary>
        public override string Type {
            get
            {
                return "WebForOfDataChangeEventArgsDetail"; 
            }
        }
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
    
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ForOfDataChangeEventArgsDetail";
    }


    
        public class WebForOfDataChangeEventArgsDetailDescriptionMetadata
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
                //Base Type Type Name
                Synetors.Controls.Description.WebForOfDataChangingEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
    
                // The base entries are already in the dictionary at this point, so these
                // assignments overwrite any shared keys. For example, __qualifiedNameTS becomes
                // String:ForOfDataChangeEventArgsDetail in place of the base's
                // String:ForOfDataChangingEventArgsDetail, while the base's ContainerSize and
                // State entries are kept.
                metadata["__qualifiedNameTS"] = "String:ForOfDataChangeEventArgsDetail";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__marshalByValue"] = "Boolean";
    
                metadata["__skipSuffix"] = "Boolean";
            }

            public static void Register(TypeDescriptionContext context)
            {
                // The base type is registered before this one, matching the base-first order of
                // FillMetadata.
                Synetors.Controls.Description.WebForOfDataChangingEventArgsDetailDescriptionMetadata.Register(context);
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebForOfDataChangeEventArgsDetail", ()=> new Synetors.Controls.Description.WebForOfDataChangeEventArgsDetailDescription());
                context.Register("WebForOfDataChangeEventArgsDetail", _metadata);
            }
        }
}
