/*
 * Describes the for-of state event arguments, whose Detail property holds a
 * WebForOfStateDetailDescription. The metadata class builds its dictionary once per process. On a
 * context's first sighting, it marks the dictionary and registers WebForOfStateDetail as a
 * dependency. Register then records the factory and the dictionary under WebForOfStateEventArgs.
 * WebGridDescriptionMetadata registers this type among the grid's dependencies.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebForOfStateEventArgsDescription : Description
    {
        private global::Synetors.Controls.Description.WebForOfStateDetailDescription _detail;
        public virtual string Type {
            get
            {
                return "WebForOfStateEventArgs"; 
            }
        }
        /// <summary>
        /// Detail is typed as the state detail rather than WebForOfState, and the metadata entry
        /// names WebForOfStateDetail to match.
        /// </summary>
        [ClientName("detail")]
        public global::Synetors.Controls.Description.WebForOfStateDetailDescription Detail
        {
            get 
            {
                return this._detail;
            }
            set 
            {
                this._detail = value;
                // MarkDirty runs on every assignment, including when the same instance or null is
                // set again.
                this.MarkDirty("Detail");
            }
        }
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
    
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ForOfStateEventArgs";
    }


    
        public class WebForOfStateEventArgsDescriptionMetadata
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
    
                // The mark comes before the dependency call, so the detail type is registered only
                // on this first-sighting path.
                context.MarkSeen(_metadata);
                //Type Dependencies
                    WebForOfStateDetailDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                // Unlike the other for-of event types here, this dictionary gets no __skipSuffix
                // key.
                metadata["__qualifiedNameTS"] = "String:ForOfStateEventArgs";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__marshalByValue"] = "Boolean";
    
                // The ExportedType name is the same key that
                // WebForOfStateDetailDescriptionMetadata passes to context.Register.
                metadata["Detail"] = "ExportedType:WebForOfStateDetail";
            }

            public static void Register(TypeDescriptionContext context)
            {
                // Even when the context has already seen the dictionary, the next two lines still
                // run.
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebForOfStateEventArgs", ()=> new Synetors.Controls.Description.WebForOfStateEventArgsDescription());
                context.Register("WebForOfStateEventArgs", _metadata);
            }
        }
}
