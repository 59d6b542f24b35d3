/*
 * Registers the toolbar template context type with a context, building its metadata dictionary
 * only once. Implicit refers to the grid base directive type, so EnsureMetadata also registers
 * WebGridBaseDirectiveDescriptionMetadata the first time a context sees this dictionary.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Description {
    public class WebGridToolbarTemplateContextDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context){
        
                                
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            if (context.HasMetadata(_metadata)) return;
        
            // Marked before the dependency is registered, so a registration that loops back here
            // returns at the HasMetadata check.
            context.MarkSeen(_metadata);
                        
                        
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata) {

            metadata["__qualifiedNameTS"] = "String:GridToolbarTemplateContext";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // This type lists __marshalByValue but has no __isPlainObject entry, unlike the grid
            // state types.
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Names the nested type by its registration key, which is why the directive metadata
            // is registered from EnsureMetadata.
            metadata["Implicit"] = "ExportedType:WebGridBaseDirective";

        }
        
        /// <summary>
        /// Both registrations run on every call and use the same WebGridToolbarTemplateContext key
        /// that the description's Type returns.
        /// </summary>
        public static void Register(TypeDescriptionContext context){
        
            EnsureMetadata(context);
        
            context.RegisterDescriptionConstructor("WebGridToolbarTemplateContext", () => {
                return new WebGridToolbarTemplateContextDescription();
            });
        
            context.Register("WebGridToolbarTemplateContext", _metadata);
            
        }
    }
}
