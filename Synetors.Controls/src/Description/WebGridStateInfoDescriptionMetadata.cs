/*
 * Builds the grid state info metadata once. The first time a context sees it, this class registers
 * the metadata of each nested description type it refers to, and then registers itself. The
 * dependency calls in EnsureMetadata follow the ExportedType and described Array entries in
 * FillMetadata, so adding a nested option means adding both its entry and its Register call.
 * WebGridStateCollectionDescriptionMetadata registers this class back, and the HasMetadata check
 * is what stops that loop.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Description {
    public class WebGridStateInfoDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context){
        
                                
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            if (context.HasMetadata(_metadata)) return;
        
            // Marked before the nested registrations so the cycle stops here. The collection
            // metadata calls back into Register, which reaches the check above and returns early,
            // then still registers this type's constructor and metadata. The outer Register call
            // then registers them once more after its nested calls finish.
            context.MarkSeen(_metadata);
                        
                        
            // Each call below registers one nested type named in FillMetadata. Filtering and
            // AdvancedFiltering share WebFilteringExpressionsTreeDescriptionMetadata, so it is
            // called once.
            WebColumnStateDescriptionMetadata.Register(context);
            WebFilteringExpressionsTreeDescriptionMetadata.Register(context);
            WebPagingStateDescriptionMetadata.Register(context);
            WebSortingExpressionDescriptionMetadata.Register(context);
            WebGroupingStateDescriptionMetadata.Register(context);
            WebGridSelectionRangeDescriptionMetadata.Register(context);
            WebPinningConfigDescriptionMetadata.Register(context);
            WebGridStateCollectionDescriptionMetadata.Register(context);
            WebPivotConfigurationDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata) {

            metadata["__qualifiedNameTS"] = "String:GridStateInfo";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            // An array descriptor lists the element description type and then its alias. For
            // example, Columns pairs WebColumnStateDescription with ColumnState, the alias that
            // class declares.
            metadata["Columns"] = "Array:WebColumnStateDescription:ColumnState";
            metadata["Filtering"] = "ExportedType:WebFilteringExpressionsTree";
            metadata["AdvancedFiltering"] = "ExportedType:WebFilteringExpressionsTree";
            metadata["Paging"] = "ExportedType:WebPagingState";
            metadata["Moving"] = "Boolean";
            metadata["Sorting"] = "Array:WebSortingExpressionDescription:SortingExpression";
            metadata["GroupBy"] = "ExportedType:WebGroupingState";
            metadata["CellSelection"] = "Array:WebGridSelectionRangeDescription:GridSelectionRange";
            // Array:object and Array:string carry no description type. That is why RowSelection,
            // ColumnSelection, RowPinning and Expansion have no matching Register call in
            // EnsureMetadata.
            metadata["RowSelection"] = "Array:object";
            metadata["ColumnSelection"] = "Array:string";
            metadata["RowPinning"] = "Array:object";
            metadata["PinningConfig"] = "ExportedType:WebPinningConfig";
            metadata["Expansion"] = "Array:object";
            metadata["RowIslands"] = "Array:WebGridStateCollectionDescription:GridStateCollection";
            metadata["Id"] = "String";
            metadata["PivotConfiguration"] = "ExportedType:WebPivotConfiguration";

        }
        
        /// <summary>
        /// Registers under WebGridStateInfo, the same key WebGridStateInfoDescription.Type returns.
        /// Both context calls run on every invocation.
        /// </summary>
        public static void Register(TypeDescriptionContext context){
        
            EnsureMetadata(context);
        
            context.RegisterDescriptionConstructor("WebGridStateInfo", () => {
                return new WebGridStateInfoDescription();
            });
        
            context.Register("WebGridStateInfo", _metadata);
            
        }
    }
}
