/*
 * Describes the detail of the for-of data changing event: a container size and a WebForOfState
 * state object, both tracked through MarkDirty. The metadata class copies in the entries of
 * WebBaseEventArgsDetailDescriptionMetadata, overwrites the shared keys with its own, and adds
 * ContainerSize and State. Register works base first. It registers the base detail type, then
 * builds this type's dictionary, whose first sighting in a context also registers WebForOfState.
 * Last, it registers the factory and the dictionary under WebForOfDataChangingEventArgsDetail.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebForOfDataChangingEventArgsDetailDescription : Synetors.Controls.Description.WebBaseEventArgsDetailDescription
    {
        private double _containerSize;
        private global::Synetors.Controls.Description.WebForOfStateDescription _state;
        /// <summary>
        /// WebForOfDataChangeEventArgsDetailDescription overrides this again, so an instance
        /// reports the name of its most derived type.
        /// </summary>
        public override string Type {
            get
            {
                return "WebForOfDataChangingEventArgsDetail"; 
            }
        }
        [ClientName("containerSize")]
        public double ContainerSize
        {
            get 
            {
                return this._containerSize;
            }
            set 
            {
                this._containerSize = value;
                // The name given to MarkDirty matches the ContainerSize metadata key.
                this.MarkDirty("ContainerSize");
            }
        }
        [ClientName("state")]
        public global::Synetors.Controls.Description.WebForOfStateDescription State
        {
            get 
            {
                return this._state;
            }
            set 
            {
                this._state = value;
                // State is marked dirty only when the property itself is assigned. Setting
                // StartIndex or ChunkSize on the state object it holds goes through that object's
                // own setters instead.
                this.MarkDirty("State");
            }
        }
        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;
    
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ForOfDataChangingEventArgsDetail";
    }


    
        public class WebForOfDataChangingEventArgsDetailDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
    
            private static void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
    
                // When the context has already seen the dictionary, the WebForOfState dependency
                // is not registered again.
                if (context.HasMetadata(_metadata)) 
                {
                    return;
                }
    
                context.MarkSeen(_metadata);
                //Type Dependencies
                    WebForOfStateDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                //Base Type Type Name
                Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
    
                // The base entries were written just before this, so this value and the ones below
                // replace any the base wrote under the same keys.
                metadata["__qualifiedNameTS"] = "String:ForOfDataChangingEventArgsDetail";
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__marshalByValue"] = "Boolean";
    
                metadata["__skipSuffix"] = "Boolean";
                // Number:double mirrors the double type of the ContainerSize property.
                metadata["ContainerSize"] = "Number:double";
                metadata["State"] = "ExportedType:WebForOfState";
            }

            public static void Register(TypeDescriptionContext context)
            {
                // Base registration comes first, matching the base-first fill order in
                // FillMetadata.
                Synetors.Controls.Description.WebBaseEventArgsDetailDescriptionMetadata.Register(context);
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebForOfDataChangingEventArgsDetail", ()=> new Synetors.Controls.Description.WebForOfDataChangingEventArgsDetailDescription());
                context.Register("WebForOfDataChangingEventArgsDetail", _metadata);
            }
        }
}
