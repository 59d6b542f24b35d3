/*
 * Builds and registers the metadata for a grid state options type. Each of its property entries is
 * a Boolean flag named after a state area of WebGridStateInfoDescription. EnsureMetadata registers
 * no other types, since no entry refers to a nested description. Register pairs the dictionary
 * with a constructor delegate under WebGridStateOptions.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Description {
    public class WebGridStateOptionsDescriptionMetadata
    {
        /// <summary>
        /// Shared across contexts and filled on first use, the same way as in the other metadata
        /// classes.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context){
        
                                
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            if (context.HasMetadata(_metadata)) return;
        
            context.MarkSeen(_metadata);
                        
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata) {

            metadata["__qualifiedNameTS"] = "String:GridStateOptions";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Lists __isPlainObject but not __marshalByValue or __isTSPlainInterface, unlike the
            // grid state info metadata.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Each option of WebGridStateInfoDescription except Id appears here as Boolean, though
            // in a different order. A new state option added there has no entry here unless one is
            // added by hand.
            metadata["Columns"] = "Boolean";
            metadata["Filtering"] = "Boolean";
            metadata["AdvancedFiltering"] = "Boolean";
            metadata["Sorting"] = "Boolean";
            metadata["GroupBy"] = "Boolean";
            metadata["Paging"] = "Boolean";
            metadata["CellSelection"] = "Boolean";
            metadata["RowSelection"] = "Boolean";
            metadata["ColumnSelection"] = "Boolean";
            metadata["RowPinning"] = "Boolean";
            metadata["PinningConfig"] = "Boolean";
            metadata["Expansion"] = "Boolean";
            metadata["RowIslands"] = "Boolean";
            metadata["Moving"] = "Boolean";
            metadata["PivotConfiguration"] = "Boolean";

        }
        
        /// <summary>
        /// Both the constructor delegate and the metadata use the WebGridStateOptions key, and both
        /// calls run even when EnsureMetadata returns early.
        /// </summary>
        public static void Register(TypeDescriptionContext context){
        
            EnsureMetadata(context);
        
            context.RegisterDescriptionConstructor("WebGridStateOptions", () => {
                return new WebGridStateOptionsDescription();
            });
        
            context.Register("WebGridStateOptions", _metadata);
            
        }
    }
}
