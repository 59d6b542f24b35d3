/*
 * Builds and registers the type-description metadata for the "WebGridType" grid type with a
 * TypeDescriptionContext. The metadata is a process-wide string-to-string dictionary that maps
 * each member name to a type descriptor string. It is created and filled once on first use, then
 * handed to every context that registers the type. Register runs EnsureMetadata first, which fills
 * the shared dictionary and registers each related description type with the same context.
 * Register then adds a factory for WebGridTypeDescription and the dictionary itself under the
 * "WebGridType" key. A context that has already seen the dictionary skips the dependency
 * registrations.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    
    
    /// <summary>
    /// Static-only holder of the WebGridType metadata. No instance state is kept, and every member
    /// works on the shared static dictionary or on the context passed in.
    /// </summary>
    public class WebGridTypeDescriptionMetadata
    {
        /// <summary>
        /// Shared by all contexts and all calls. It stays null until the first EnsureMetadata call
        /// and afterwards holds the single filled instance. Because Register passes this same
        /// object to every context, anything that changes it changes what every context sees.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        /// <summary>
        /// Fills the shared dictionary if needed, then registers all description types this one
        /// refers to with the given context, unless the context has already seen this dictionary.
        /// The context must not be null, because it is dereferenced on every path after the fill
        /// step.
        /// </summary>
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // Lazy initialisation: the dictionary is built and filled only on the first call for
            // any context. Later calls reuse it, so FillMetadata runs once per process, not once
            // per context.
            if (_metadata == null)
            {
                // The dictionary is assigned to the field before it is filled. Any code that reads
                // _metadata during the fill therefore sees a non-null but partial dictionary.
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Per-context guard, keyed on the dictionary object. For example, with one context,
            // the first Register call gets false here and continues. The self-registration further
            // down re-enters this method with the same context and returns here, and so does a
            // second Register call on that context later. This relies on HasMetadata recognising a
            // dictionary that was passed to MarkSeen.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // Marking happens before any dependent Register call. The self-registration below
            // comes back into this method with the same context, and without this mark already in
            // place the guard above would not stop it, so the calls would recurse without end.
            context.MarkSeen(_metadata);
            // Each call below registers a description type that the metadata refers to, for
            // example WebGridResourceStrings for the ResourceStrings entry. The context therefore
            // knows those types as well as WebGridType.
            Synetors.Controls.Description.WebGridResourceStringsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebDataCloneStrategyDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridServiceTypeDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPaginatorDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebForOfStateDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPinningConfigDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnTypeDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebTransactionServiceDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridValidationServiceDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebToggleDirectiveDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebSearchInfoDescriptionMetadata.Register(context);
            // Calls this class's own Register with the same context. EnsureMetadata returns early
            // at the guard, because the context is already marked. The constructor and the
            // metadata for "WebGridType" are then registered at this point, and again when the
            // outer Register call resumes.
            Synetors.Controls.Description.WebGridTypeDescriptionMetadata.Register(context);
            // Registrations continue after the self-registration. These types can rely on
            // "WebGridType" already being known to the context, but the ones above it cannot.
            Synetors.Controls.Description.WebTreeGridRecordDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridSortingStrategyDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridGroupingStrategyDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebFilteringStrategyDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebSortingExpressionDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebFilteringExpressionsTreeDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebSortingOptionsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGroupByExpandStateDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGroupingExpressionDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGroupByRecordDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebCellTypeDescriptionMetadata.Register(context);
            // From here on, the registrations cover event-argument description types. They sit
            // beside the EventRef entries that FillMetadata adds at its end.
            Synetors.Controls.Description.WebActiveNodeChangeEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridKeydownEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridCellEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridSelectionRangeEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebRowSelectionEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.VoidEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebFilteringEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebFilteringExpressionsTreeEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPinColumnEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnResizeEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnMovingEndEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnSelectionEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnMovingEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnMovingStartEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebPinColumnCancellableEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnVisibilityChangingEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebColumnVisibilityChangedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebDensityChangedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridEditEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebRowDataEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridEditDoneEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebRowDragStartEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebRowDragEndEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebRowToggleEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridFormGroupCreatedEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridValidationStatusEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebGridToolbarExportEventArgsDescriptionMetadata.Register(context);
            Synetors.Controls.Description.WebSortingExpressionEventArgsDescriptionMetadata.Register(context);
            // Last dependency. When this returns, control goes back to Register, which registers
            // the constructor and the dictionary for "WebGridType".
            Synetors.Controls.Description.WebGroupingExpressionEventArgsDescriptionMetadata.Register(context);
        }
        
        /// <summary>
        /// Writes every WebGridType member descriptor into the dictionary it is given. It takes the
        /// target as a parameter rather than using the field, so it can be chained into another
        /// dictionary the same way the first line below chains the data-bindable metadata. All
        /// writes use the indexer, so a key already present is overwritten and never throws.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // The base entries are written first. Any key that both sets share takes the value
            // assigned below, because the later indexer assignment replaces the earlier one.
            Synetors.Controls.Description.WebGridDataBindableDescriptionMetadata.FillMetadata(metadata);
            // Keys with a double-underscore prefix describe the type itself rather than one of its
            // members. Their values use the same "Kind:value" shape as member entries, such as
            // "String:GridType".
            metadata["__qualifiedNameTS"] = "String:GridType";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__isPlainObject"] = "Boolean";
            // An "ExportedType:string:Name" value is paired with a companion key that adds
            // "@names" to the member name. That companion holds the allowed names separated by
            // semicolons: here three, Comfortable, Cosy and Compact.
            metadata["DisplayDensity"] = "ExportedType:string:DisplayDensity";
            metadata["DisplayDensity@names"] = "Comfortable;Cosy;Compact";
            metadata["Locale"] = "String";
            // ExportedType values name a description type registered by EnsureMetadata;
            // WebGridResourceStrings is registered there first.
            metadata["ResourceStrings"] = "ExportedType:WebGridResourceStrings";
            metadata["RowEditable"] = "Boolean";
            metadata["RootSummariesEnabled"] = "Boolean";
            metadata["AllowFiltering"] = "Boolean";
            metadata["RowDraggable"] = "Boolean";
            // "Unknown" is the descriptor used for members given no more specific kind. Many
            // service and element members below use it.
            metadata["PrimaryKey"] = "Unknown";
            metadata["Id"] = "String";
            // Numeric members are all written as "Number:double", including counts, indexes and
            // sizes such as PipeTrigger or HiddenColumnsCount.
            metadata["RenderedRowHeight"] = "Number:double";
            metadata["PipeTrigger"] = "Number:double";
            metadata["SummaryPipeTrigger"] = "Number:double";
            metadata["FilteringPipeTrigger"] = "Number:double";
            metadata["HasColumnLayouts"] = "Boolean";
            metadata["Moving"] = "Boolean";
            metadata["IsLoading"] = "Boolean";
            metadata["DataCloneStrategy"] = "ExportedType:WebDataCloneStrategy";
            metadata["GridAPI"] = "ExportedType:WebGridServiceType";
            metadata["FilterMode"] = "ExportedType:string:FilterMode";
            metadata["FilterMode@names"] = "QuickFilter;ExcelStyleFilter";
            metadata["TheadRow"] = "Unknown";
            metadata["GroupArea"] = "Unknown";
            // DataRef values carry a parenthesised prefix with two name pairs before the kind. The
            // member name here ends in "Ref", while the names inside the prefix drop that suffix.
            metadata["FilterCellListRef"] = "(w:FilterCellList,wf:FilterCellList)DataRef:object";
            metadata["FilteringRow"] = "Unknown";
            metadata["ActionStrip"] = "Unknown";
            metadata["ResizeLine"] = "Unknown";
            metadata["Paginator"] = "Unknown";
            // Array values have three parts: Array, the element's description type and the element
            // type name. This one holds WebPaginatorDescription items typed as Paginator.
            metadata["PaginatorList"] = "Array:WebPaginatorDescription:Paginator";
            metadata["CrudService"] = "Unknown";
            metadata["SummaryService"] = "Unknown";
            metadata["VirtualizationState"] = "ExportedType:WebForOfState";
            metadata["SelectionService"] = "Unknown";
            metadata["Navigation"] = "Unknown";
            metadata["FilteringService"] = "Unknown";
            metadata["Outlet"] = "Unknown";
            metadata["HasMovableColumns"] = "Boolean";
            metadata["IsRowSelectable"] = "Boolean";
            metadata["ShowRowSelectors"] = "Boolean";
            metadata["IsPinningToStart"] = "Boolean";
            metadata["ColumnInDrag"] = "Unknown";
            metadata["PinnedWidth"] = "Number:double";
            metadata["UnpinnedWidth"] = "Number:double";
            metadata["SummariesMargin"] = "Number:double";
            metadata["HeadSelectorBaseAriaLabel"] = "String";
            metadata["HasVisibleColumns"] = "Boolean";
            metadata["HasExpandableChildren"] = "Boolean";
            metadata["ShowExpandAll"] = "Boolean";
            metadata["HiddenColumnsCount"] = "Number:double";
            metadata["PinnedColumnsCount"] = "Number:double";
            // TemplateRef values follow the same parenthesised-prefix shape as DataRef but have an
            // empty middle segment, shown by the double colon before "object".
            metadata["IconTemplateRef"] = "(w:IconTemplate,wf:IconTemplate)TemplateRef::object";
            metadata["GroupRowTemplateRef"] = "(w:GroupRowTemplate,wf:GroupRowTemplate)TemplateRef::object";
            metadata["GroupByRowSelectorTemplateRef"] = "(w:GroupByRowSelectorTemplate,wf:GroupByRowSelectorTemplate)TemplateRef::object";
            metadata["RowLoadingIndicatorTemplateRef"] = "(w:RowLoadingIndicatorTemplate,wf:RowLoadingIndicatorTemplate)TemplateRef::object";
            metadata["HeadSelectorTemplateRef"] = "(w:HeadSelectorTemplate,wf:HeadSelectorTemplate)TemplateRef::object";
            metadata["RowSelectorTemplateRef"] = "(w:RowSelectorTemplate,wf:RowSelectorTemplate)TemplateRef::object";
            metadata["SortHeaderIconTemplateRef"] = "(w:SortHeaderIconTemplate,wf:SortHeaderIconTemplate)TemplateRef::object";
            metadata["SortAscendingHeaderIconTemplateRef"] = "(w:SortAscendingHeaderIconTemplate,wf:SortAscendingHeaderIconTemplate)TemplateRef::object";
            metadata["SortDescendingHeaderIconTemplateRef"] = "(w:SortDescendingHeaderIconTemplate,wf:SortDescendingHeaderIconTemplate)TemplateRef::object";
            metadata["HeaderCollapseIndicatorTemplateRef"] = "(w:HeaderCollapseIndicatorTemplate,wf:HeaderCollapseIndicatorTemplate)TemplateRef::object";
            metadata["HeaderExpandIndicatorTemplateRef"] = "(w:HeaderExpandIndicatorTemplate,wf:HeaderExpandIndicatorTemplate)TemplateRef::object";
            metadata["DragIndicatorIconTemplate"] = "Unknown";
            metadata["DragIndicatorIconBase"] = "Unknown";
            metadata["DisableTransitions"] = "Boolean";
            metadata["CurrencyPositionLeft"] = "Boolean";
            metadata["ColumnWidthSetByUser"] = "Boolean";
            metadata["HeaderFeaturesWidth"] = "Number:double";
            metadata["CalcHeight"] = "Number:double";
            metadata["CalcWidth"] = "Number:double";
            metadata["OuterWidth"] = "Number:double";
            metadata["RowHeight"] = "Number:double";
            metadata["MultiRowLayoutRowSize"] = "Number:double";
            metadata["DefaultHeaderGroupMinWidth"] = "Unknown";
            metadata["MaxLevelHeaderDepth"] = "Number:double";
            metadata["DefaultRowHeight"] = "Number:double";
            metadata["ScrollSize"] = "Number:double";
            // The same enum pairing rule applies: GridValidationTrigger allows Change or Blur,
            // listed in the companion "@names" key.
            metadata["ValidationTrigger"] = "ExportedType:string:GridValidationTrigger";
            metadata["ValidationTrigger@names"] = "Change;Blur";
            metadata["Pinning"] = "ExportedType:WebPinningConfig";
            metadata["ParentVirtDir"] = "Unknown";
            metadata["Tbody"] = "Unknown";
            metadata["VerticalScrollContainer"] = "Unknown";
            metadata["DataRowList"] = "Unknown";
            metadata["RowList"] = "Unknown";
            // Five column members share one descriptor. ColumnList, Columns, VisibleColumns,
            // UnpinnedColumns and PinnedColumns are all arrays of WebColumnTypeDescription, whose
            // type is registered by EnsureMetadata.
            metadata["ColumnList"] = "Array:WebColumnTypeDescription:ColumnType";
            metadata["Columns"] = "Array:WebColumnTypeDescription:ColumnType";
            metadata["VisibleColumns"] = "Array:WebColumnTypeDescription:ColumnType";
            metadata["UnpinnedColumns"] = "Array:WebColumnTypeDescription:ColumnType";
            metadata["PinnedColumns"] = "Array:WebColumnTypeDescription:ColumnType";
            metadata["HeaderCellListRef"] = "(w:HeaderCellList,wf:HeaderCellList)DataRef:object";
            metadata["HeaderGroupsRef"] = "(w:HeaderGroups,wf:HeaderGroups)DataRef:object";
            metadata["HeaderGroupsListRef"] = "(w:HeaderGroupsList,wf:HeaderGroupsList)DataRef:object";
            metadata["SummariesRowList"] = "Unknown";
            metadata["HeaderContainer"] = "Unknown";
            metadata["IsCellSelectable"] = "Boolean";
            metadata["IsMultiRowSelectionEnabled"] = "Boolean";
            metadata["HasPinnedRecords"] = "Boolean";
            metadata["PinnedRecordsCount"] = "Number:double";
            metadata["PinnedRecordsRef"] = "(w:PinnedRecords,wf:PinnedRecords)DataRef:object";
            metadata["UnpinnedRecordsRef"] = "(w:UnpinnedRecords,wf:UnpinnedRecords)DataRef:object";
            metadata["PinnedDataViewRef"] = "(w:PinnedDataView,wf:PinnedDataView)DataRef:object";
            metadata["PinnedRowsRef"] = "(w:PinnedRows,wf:PinnedRows)DataRef:object";
            metadata["DataViewRef"] = "(w:DataView,wf:DataView)DataRef:object";
            metadata["FilteredSortedDataRef"] = "(w:FilteredSortedData,wf:FilteredSortedData)DataRef:object";
            metadata["DataWithAddedInTransactionRowsRef"] = "(w:DataWithAddedInTransactionRows,wf:DataWithAddedInTransactionRows)DataRef:object";
            metadata["Transactions"] = "ExportedType:WebTransactionService";
            metadata["Validation"] = "ExportedType:WebGridValidationService";
            metadata["DefaultSummaryHeight"] = "Number:double";
            metadata["SummaryRowHeight"] = "Number:double";
            metadata["RowEditingOverlay"] = "ExportedType:WebToggleDirective";
            metadata["TotalRowsCountAfterFilter"] = "Number:double";
            // GridPagingMode allows Local or Remote; Page and PerPage below are plain doubles.
            metadata["PagingMode"] = "ExportedType:string:GridPagingMode";
            metadata["PagingMode@names"] = "Local;Remote";
            metadata["PagingState"] = "Unknown";
            metadata["RowEditTabs"] = "Unknown";
            metadata["LastSearchInfo"] = "ExportedType:WebSearchInfo";
            metadata["Page"] = "Number:double";
            metadata["PerPage"] = "Number:double";
            metadata["DragRowID"] = "Unknown";
            metadata["RowDragging"] = "Boolean";
            metadata["EvenRowCSS"] = "String";
            metadata["OddRowCSS"] = "String";
            metadata["FirstEditableColumnIndex"] = "Number:double";
            metadata["LastEditableColumnIndex"] = "Number:double";
            metadata["IsRowPinningToTop"] = "Boolean";
            metadata["HasDetails"] = "Boolean";
            metadata["HasSummarizedColumns"] = "Boolean";
            metadata["HasColumnGroups"] = "Boolean";
            metadata["HasEditableColumns"] = "Boolean";
            metadata["RowExpandedIndicatorTemplateRef"] = "(w:RowExpandedIndicatorTemplate,wf:RowExpandedIndicatorTemplate)TemplateRef::object";
            metadata["RowCollapsedIndicatorTemplateRef"] = "(w:RowCollapsedIndicatorTemplate,wf:RowCollapsedIndicatorTemplate)TemplateRef::object";
            metadata["ExcelStyleHeaderIconTemplateRef"] = "(w:ExcelStyleHeaderIconTemplate,wf:ExcelStyleHeaderIconTemplate)TemplateRef::object";
            metadata["SelectRowOnClick"] = "Boolean";
            // Cell, row and column selection share the GridSelectionMode enum. Each has its own
            // "@names" companion, and all three list the same four names.
            metadata["CellSelection"] = "ExportedType:string:GridSelectionMode";
            metadata["CellSelection@names"] = "None;Single;Multiple;MultipleCascade";
            metadata["RowSelection"] = "ExportedType:string:GridSelectionMode";
            metadata["RowSelection@names"] = "None;Single;Multiple;MultipleCascade";
            metadata["ColumnSelection"] = "ExportedType:string:GridSelectionMode";
            metadata["ColumnSelection@names"] = "None;Single;Multiple;MultipleCascade";
            // Summary calculation allows three names and summary position allows two, each written
            // in its own companion key.
            metadata["SummaryCalculationMode"] = "ExportedType:string:GridSummaryCalculationMode";
            metadata["SummaryCalculationMode@names"] = "RootLevelOnly;ChildLevelsOnly;RootAndChildLevels";
            metadata["SummaryPosition"] = "ExportedType:string:GridSummaryPosition";
            metadata["SummaryPosition@names"] = "Top;Bottom";
            // The type refers to itself. LastChildGrid, GridParent and RootGrid all use
            // ExportedType:WebGridType, which resolves because Register also registers
            // "WebGridType" with the context.
            metadata["LastChildGrid"] = "ExportedType:WebGridType";
            metadata["FlatDataRef"] = "(w:FlatData,wf:FlatData)DataRef:object";
            metadata["ChildRow"] = "Unknown";
            metadata["ExpansionDepth"] = "Number:double";
            metadata["ChildDataKey"] = "Unknown";
            metadata["ForeignKey"] = "Unknown";
            metadata["CascadeOnDelete"] = "Boolean";
            metadata["HasChildrenKey"] = "Unknown";
            // Unlike the other self-references, this one carries a parenthesised prefix before
            // ExportedType, with a single pair instead of the two pairs used on DataRef and
            // TemplateRef.
            metadata["GridParent"] = "(wc:Parent)ExportedType:WebGridType";
            metadata["HighlightedRowID"] = "Unknown";
            metadata["UpdateOnRender"] = "Boolean";
            metadata["ChildLayoutKeysRef"] = "(w:ChildLayoutKeys,wf:ChildLayoutKeys)DataRef:object";
            metadata["ChildLayoutListRef"] = "(w:ChildLayoutList,wf:ChildLayoutList)DataRef:object";
            metadata["RootGrid"] = "ExportedType:WebGridType";
            // Tree-grid record arrays use WebTreeGridRecordDescription, which EnsureMetadata
            // registers right after the self-registration.
            metadata["ProcessedRootRecords"] = "Array:WebTreeGridRecordDescription:TreeGridRecord";
            metadata["RootRecords"] = "Array:WebTreeGridRecordDescription:TreeGridRecord";
            metadata["ProcessedExpandedFlatDataRef"] = "(w:ProcessedExpandedFlatData,wf:ProcessedExpandedFlatData)DataRef:object";
            metadata["TreeGroupArea"] = "Unknown";
            metadata["SortStrategy"] = "ExportedType:WebGridSortingStrategy";
            metadata["GroupStrategy"] = "ExportedType:WebGridGroupingStrategy";
            // FilteringLogic allows And or Or. The filtering and advanced filtering expression
            // trees below share one ExportedType.
            metadata["FilteringLogic"] = "ExportedType:string:FilteringLogic";
            metadata["FilteringLogic@names"] = "And;Or";
            metadata["FilterStrategy"] = "ExportedType:WebFilteringStrategy";
            metadata["AllowAdvancedFiltering"] = "Boolean";
            metadata["SortingExpressions"] = "Array:WebSortingExpressionDescription:SortingExpression";
            metadata["FilteringExpressionsTree"] = "ExportedType:WebFilteringExpressionsTree";
            metadata["AdvancedFilteringExpressionsTree"] = "ExportedType:WebFilteringExpressionsTree";
            metadata["SortingOptions"] = "ExportedType:WebSortingOptions";
            metadata["BatchEditing"] = "Boolean";
            // Grouping state members are arrays of group-by and grouping expression descriptions,
            // each registered by EnsureMetadata.
            metadata["GroupingExpansionState"] = "Array:WebGroupByExpandStateDescription:GroupByExpandState";
            metadata["GroupingExpressions"] = "Array:WebGroupingExpressionDescription:GroupingExpression";
            metadata["GroupsExpanded"] = "Boolean";
            metadata["GroupsRecords"] = "Array:WebGroupByRecordDescription:GroupByRecord";
            metadata["GroupingFlatResultRef"] = "(w:GroupingFlatResult,wf:GroupingFlatResult)DataRef:object";
            metadata["GroupingResultRef"] = "(w:GroupingResult,wf:GroupingResult)DataRef:object";
            metadata["GroupingMetadataRef"] = "(w:GroupingMetadata,wf:GroupingMetadata)DataRef:object";
            metadata["SelectedCells"] = "Array:WebCellTypeDescription:CellType";
            metadata["SelectedRowsRef"] = "(w:SelectedRows,wf:SelectedRows)DataRef:object";
            metadata["ActiveDescendant"] = "String";
            metadata["IsPivot"] = "Boolean";
            // EventRef values have the form "EventRef::name:customEvent". The middle segment is
            // empty, the name is the member name without its trailing "Ref" in lower camel case,
            // and the last segment is always customEvent in this list.
            metadata["ActiveNodeChangeRef"] = "EventRef::activeNodeChange:customEvent";
            metadata["GridKeydownRef"] = "EventRef::gridKeydown:customEvent";
            metadata["CellClickRef"] = "EventRef::cellClick:customEvent";
            metadata["DoubleClickRef"] = "EventRef::doubleClick:customEvent";
            metadata["ContextMenuRef"] = "EventRef::contextMenu:customEvent";
            metadata["SelectedRef"] = "EventRef::selected:customEvent";
            metadata["RangeSelectedRef"] = "EventRef::rangeSelected:customEvent";
            metadata["RowSelectionChangingRef"] = "EventRef::rowSelectionChanging:customEvent";
            metadata["LocaleChangeRef"] = "EventRef::localeChange:customEvent";
            metadata["FilteringRef"] = "EventRef::filtering:customEvent";
            metadata["FilteringDoneRef"] = "EventRef::filteringDone:customEvent";
            metadata["ColumnPinnedRef"] = "EventRef::columnPinned:customEvent";
            metadata["ColumnResizedRef"] = "EventRef::columnResized:customEvent";
            metadata["ColumnMovingEndRef"] = "EventRef::columnMovingEnd:customEvent";
            metadata["ColumnSelectionChangingRef"] = "EventRef::columnSelectionChanging:customEvent";
            metadata["ColumnMovingRef"] = "EventRef::columnMoving:customEvent";
            metadata["ColumnMovingStartRef"] = "EventRef::columnMovingStart:customEvent";
            metadata["ColumnPinRef"] = "EventRef::columnPin:customEvent";
            metadata["ColumnVisibilityChangingRef"] = "EventRef::columnVisibilityChanging:customEvent";
            metadata["ColumnVisibilityChangedRef"] = "EventRef::columnVisibilityChanged:customEvent";
            metadata["BatchEditingChangeRef"] = "EventRef::batchEditingChange:customEvent";
            metadata["OnDensityChangedRef"] = "EventRef::onDensityChanged:customEvent";
            metadata["RowAddRef"] = "EventRef::rowAdd:customEvent";
            metadata["RowAddedRef"] = "EventRef::rowAdded:customEvent";
            metadata["RowDeletedRef"] = "EventRef::rowDeleted:customEvent";
            metadata["CellEditEnterRef"] = "EventRef::cellEditEnter:customEvent";
            metadata["CellEditRef"] = "EventRef::cellEdit:customEvent";
            metadata["CellEditDoneRef"] = "EventRef::cellEditDone:customEvent";
            metadata["CellEditExitRef"] = "EventRef::cellEditExit:customEvent";
            metadata["RowEditEnterRef"] = "EventRef::rowEditEnter:customEvent";
            metadata["RowEditRef"] = "EventRef::rowEdit:customEvent";
            metadata["RowEditDoneRef"] = "EventRef::rowEditDone:customEvent";
            metadata["RowEditExitRef"] = "EventRef::rowEditExit:customEvent";
            metadata["RowDragStartRef"] = "EventRef::rowDragStart:customEvent";
            metadata["RowDragEndRef"] = "EventRef::rowDragEnd:customEvent";
            metadata["RowToggleRef"] = "EventRef::rowToggle:customEvent";
            metadata["FormGroupCreatedRef"] = "EventRef::formGroupCreated:customEvent";
            metadata["ValidationStatusChangeRef"] = "EventRef::validationStatusChange:customEvent";
            metadata["ToolbarExportingRef"] = "EventRef::toolbarExporting:customEvent";
            metadata["SortingExpressionsChangeRef"] = "EventRef::sortingExpressionsChange:customEvent";
            metadata["FilteringExpressionsTreeChangeRef"] = "EventRef::filteringExpressionsTreeChange:customEvent";
            metadata["AdvancedFilteringExpressionsTreeChangeRef"] = "EventRef::advancedFilteringExpressionsTreeChange:customEvent";
            // Final event entry. Once this returns, the dictionary is complete and EnsureMetadata
            // goes on to the per-context registrations.
            metadata["GroupingExpressionsChangeRef"] = "EventRef::groupingExpressionsChange:customEvent";
        }
        
        /// <summary>
        /// Public entry point for making WebGridType known to a context. The call to EnsureMetadata
        /// must come first: on the very first call _metadata is still null, and the final
        /// context.Register would otherwise receive null. Calling Register again on the same
        /// context skips the dependency registrations but still repeats the last two calls.
        /// </summary>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            Synetors.Controls.Description.WebGridTypeDescriptionMetadata.EnsureMetadata(context);
            // The factory runs whenever the context needs an instance and returns a new
            // WebGridTypeDescription each time, so no description object is shared between uses.
            context.RegisterDescriptionConstructor("WebGridType", () =>
            {
                return new Synetors.Controls.Description.WebGridTypeDescription();
            });
            // Registers the shared static dictionary under the same "WebGridType" key used for the
            // constructor. Every context receives this one dictionary instance rather than one
            // filled for it alone.
            context.Register("WebGridType", _metadata);
        }
    }
}
