/*
 * Builds the metadata for the grid state collection type once, then registers it with a context
 * along with a factory for WebGridStateCollectionDescription. State refers to the grid state info
 * type, so EnsureMetadata also registers WebGridStateInfoDescriptionMetadata. That class registers
 * this one back through its RowIslands dependency, which makes the two registrations a cycle.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Description {
    public class WebGridStateCollectionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context){
        
                                
            // Filled only on the first call. Later calls, from any context, reuse the same static
            // dictionary.
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            if (context.HasMetadata(_metadata)) return;
        
            // Marking the dictionary before the dependent Register call is what ends the cycle.
            // When the info registration calls back into this class, the HasMetadata check above
            // returns early instead of recursing again.
            context.MarkSeen(_metadata);
                        
                        
            // State is a grid state info description, so its metadata must be available whenever a
            // collection entry is rebuilt.
            WebGridStateInfoDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata) {

            metadata["__qualifiedNameTS"] = "String:GridStateCollection";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Id"] = "String";
            metadata["ParentRowID"] = "Unknown";
            // ExportedType:WebGridStateInfo names the nested type by its registration key, the
            // same string WebGridStateInfoDescription.Type returns.
            metadata["State"] = "ExportedType:WebGridStateInfo";

        }
        
        /// <summary>
        /// The constructor delegate and the metadata are both keyed WebGridStateCollection,
        /// matching the description's Type. Both calls run even when EnsureMetadata returns early.
        /// </summary>
        public static void Register(TypeDescriptionContext context){
        
            EnsureMetadata(context);
        
            context.RegisterDescriptionConstructor("WebGridStateCollection", () => {
                return new WebGridStateCollectionDescription();
            });
        
            context.Register("WebGridStateCollection", _metadata);
            
        }
    }
}
