/*
 * Describes the base grid actions directive, which has a single AsMenuItems flag tracked through
 * MarkDirty. Unlike the event argument types, its metadata carries a web component tag name and
 * the __manageCollectionInMarkup flag, and has no __marshalByValue entry. It also has no base
 * entries and no type dependencies. Register builds the shared dictionary once, marks it in a
 * context on first sight, and records the factory and the dictionary under
 * WebGridActionsBaseDirective.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebGridActionsBaseDirectiveDescription : Description
    {
        /// <summary>
        /// Reads false until it is set, since a bool field starts out false.
        /// </summary>
        private bool _asMenuItems;
        public virtual string Type {
            get
            {
                return "WebGridActionsBaseDirective"; 
            }
        }
        [ClientName("asMenuItems")]
        public bool AsMenuItems
        {
            get 
            {
                return this._asMenuItems;
            }
            set 
            {
                this._asMenuItems = value;
                // The dirty name AsMenuItems matches the Boolean metadata key.
                this.MarkDirty("AsMenuItems");
            }
        }
    }


    
        public class WebGridActionsBaseDirectiveDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
    
            private static void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
    
                // On a repeat sighting only the MarkSeen call is skipped, since there are no
                // dependencies to avoid.
                if (context.HasMetadata(_metadata)) 
                {
                    return;
                }
    
                context.MarkSeen(_metadata);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                metadata["__qualifiedNameTS"] = "String:GridActionsBaseDirective";
                // The tag name is prefixed with String:, like the other string-valued entries.
                metadata["__tagNameWC"] = "String:igc-grid-action-base-directive"; 
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                metadata["__skipSuffix"] = "Boolean";
                // __manageCollectionInMarkup is a bare Boolean flag that is present only as a key.
                metadata["__manageCollectionInMarkup"] = "Boolean";
                metadata["AsMenuItems"] = "Boolean";
                metadata["Name"] = "String";
            }

            public static void Register(TypeDescriptionContext context)
            {
                EnsureMetadata(context);
           
                context.RegisterDescriptionConstructor("WebGridActionsBaseDirective", ()=> new Synetors.Controls.Description.WebGridActionsBaseDirectiveDescription());
                context.Register("WebGridActionsBaseDirective", _metadata);
            }
        }
}
