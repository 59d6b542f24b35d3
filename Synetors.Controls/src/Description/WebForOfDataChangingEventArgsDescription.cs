/*
 * Describes the for-of data changing event arguments, whose only property is a Detail description.
 * The description class reports changes to Detail through MarkDirty. The metadata class builds a
 * shared key-to-type dictionary once. The first time a context sees that dictionary, it registers
 * the detail type as a dependency, and on every call Register records a factory and the dictionary
 * under the name WebForOfDataChangingEventArgs.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebForOfDataChangingEventArgsDescription : Description
    {
        private global::Synetors.Controls.Description.WebForOfDataChangingEventArgsDetailDescription _detail;
        /// <summary>
        /// Virtual so that a derived description can report its own name; the value equals the name
        /// used by the metadata Register below.
        /// </summary>
        public virtual string Type {
            get
            {
                return "WebForOfDataChangingEventArgs"; 
            }
        }
        [ClientName("detail")]
        public global::Synetors.Controls.Description.WebForOfDataChangingEventArgsDetailDescription Detail
        {
            get 
            {
                return this._detail;
            }
            set 
            {
                // The string handed to MarkDirty equals the Detail key in the metadata, so change
                // tracking and the type description use the same property name.
                this._detail = value;
                this.MarkDirty("Detail");
            }
        }
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
    
        /// <summary>
        /// The alias equals the name given in __qualifiedNameTS, which is the class name without
        /// its Web prefix.
        /// </summary>
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ForOfDataChangingEventArgs";
    }


    
        public class WebForOfDataChangingEventArgsDescriptionMetadata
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
    
                // The dictionary is marked before the dependency is registered, so the nested
                // Register call runs only after this type has been flagged in the context.
                context.MarkSeen(_metadata);
                //Type Dependencies
                    WebForOfDataChangingEventArgsDetailDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:ForOfDataChangingEventArgs";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__marshalByValue"] = "Boolean";
    
                metadata["__skipSuffix"] = "Boolean";
                // Detail is typed by name as the exported type that
                // WebForOfDataChangingEventArgsDetailDescriptionMetadata registers.
                metadata["Detail"] = "ExportedType:WebForOfDataChangingEventArgsDetail";
            }

            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebForOfDataChangingEventArgs", ()=> new Synetors.Controls.Description.WebForOfDataChangingEventArgsDescription());
                context.Register("WebForOfDataChangingEventArgs", _metadata);
            }
        }
}
