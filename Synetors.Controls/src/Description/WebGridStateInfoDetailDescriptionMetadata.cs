/*
 * Registers metadata for the grid state detail and, on a context that has not yet reported it, for
 * every description type its properties refer to. The static dictionary is filled once with
 * type-level flags and one tagged entry per property. Register then adds the factory and the
 * dictionary under WebGridStateInfoDetail.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridStateInfoDetailDescriptionMetadata {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if ((_metadata == null)) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // All nine referenced types are registered after marking, in property order. Each of
            // those calls runs its own EnsureMetadata, which may register further types.
            context.MarkSeen(_metadata);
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
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridStateInfoDetail");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            // Carries __marshalByValue and __skipSuffix like the event detail types, plus
            // __isTSPlainInterface.
            metadata["__marshalByValue"] = "" + "Boolean";
            metadata["__skipSuffix"] = "" + "Boolean";
            metadata["__isTSPlainInterface"] = "" + "Boolean";
            // Array entries read Array:, then the element description class, then its alias; for
            // example, Columns becomes Array:WebColumnStateDescription:ColumnState.
            metadata["Columns"] = string.Concat("Array:", "WebColumnStateDescription", ":", "ColumnState");
            // Filtering and AdvancedFiltering get identical entries, so one registration of
            // WebFilteringExpressionsTree covers both.
            metadata["Filtering"] = string.Concat("ExportedType:", "WebFilteringExpressionsTree");
            metadata["AdvancedFiltering"] = string.Concat("ExportedType:", "WebFilteringExpressionsTree");
            metadata["Paging"] = string.Concat("ExportedType:", "WebPagingState");
            metadata["Moving"] = "" + "Boolean";
            metadata["Sorting"] = string.Concat("Array:", "WebSortingExpressionDescription", ":", "SortingExpression");
            metadata["GroupBy"] = string.Concat("ExportedType:", "WebGroupingState");
            metadata["CellSelection"] = string.Concat("Array:", "WebGridSelectionRangeDescription", ":", "GridSelectionRange");
            // Element types without a description class give only the tag: object for row IDs,
            // string for column names.
            metadata["RowSelection"] = string.Concat("Array:", "object");
            metadata["ColumnSelection"] = string.Concat("Array:", "string");
            metadata["RowPinning"] = string.Concat("Array:", "object");
            metadata["PinningConfig"] = string.Concat("ExportedType:", "WebPinningConfig");
            metadata["Expansion"] = string.Concat("Array:", "object");
            metadata["RowIslands"] = string.Concat("Array:", "WebGridStateCollectionDescription", ":", "GridStateCollection");
            // String with no colon marks a plain string property, as it does for Name on the base
            // directive.
            metadata["Id"] = string.Concat("String");
            metadata["PivotConfiguration"] = string.Concat("ExportedType:", "WebPivotConfiguration");
        }
        
        /// <summary>
        /// Calling Register twice on the same context repeats the factory and dictionary
        /// registration; only the dependent registrations inside EnsureMetadata are guarded.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridStateInfoDetail", () => {
                return new WebGridStateInfoDetailDescription();
            });
            context.Register("WebGridStateInfoDetail", _metadata);
        }
    }
}
