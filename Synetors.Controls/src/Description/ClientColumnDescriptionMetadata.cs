/*
 * Describes a grid column and three related option and event objects as property bags for a
 * client-side component layer, and registers string type metadata for each of them with a shared
 * TypeDescriptionContext. Each description class keeps values in private fields and reports each
 * assignment through MarkDirty, passing the C# property name. That name is also the key the
 * matching metadata dictionary uses for the property's type string. Each metadata class builds one
 * static dictionary on first use and registers a factory and that dictionary under its type key.
 * Its EnsureMetadata also pulls in the types it depends on, so registering the event args
 * registers the column, and registering the column registers its filter, sort, pipe-argument,
 * editor-option and change-event types.
 */
namespace Synetors.Controls.Description {
    using System.Collections.Generic;

    using NativePropertyAttribute = System.Runtime.CompilerServices.NativePropertyAttribute;
    using ClientNameAttribute = System.Runtime.CompilerServices.ClientNameAttribute;
    using DontObfuscateAttribute = System.Runtime.CompilerServices.DontObfuscateAttribute;
    using DontHideAttribute = System.Runtime.CompilerServices.DontHideAttribute;
    using SwiftExposedToObjCAttribute = System.Runtime.CompilerServices.SwiftExposedToObjCAttribute;

    
    /// <summary>
    /// Holds one column's settings for the client. No setter validates or compares values, so null
    /// strings, zero coordinates and repeated identical assignments are all stored, and each one
    /// still calls MarkDirty. Unset fields keep C# defaults: false for flags, null for strings,
    /// objects and arrays, and 0 for the four layout coordinates.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebColumnDescription : Description {
        /// <summary>
        /// Backing fields map one to one onto the properties below. The four event-reference fields
        /// at the end drop the Ref suffix that their properties and dirty keys carry, so trace a
        /// change by the property name, not the field name.
        /// </summary>
        private string _field;
        private bool _merge;
        private string _header;
        private string _title;
        private bool _sortable;
        private bool _selectable;
        private bool _groupable;
        private bool _editable;
        private bool _filterable;
        private bool _resizable;
        private bool _autosizeHeader;
        private bool _hasSummary;
        private bool _hidden;
        private bool _selected;
        private bool _disableHiding;
        private bool _disablePinning;
        private string _width;
        private string _maxWidth;
        private string _headerClasses;
        /// <summary>
        /// Typed as object rather than string. Metadata records HeaderStyles as Unknown, and
        /// whatever object is assigned is kept as given.
        /// </summary>
        private object _headerStyles;
        private string _headerGroupClasses;
        private object _headerGroupStyles;
        private string _cellClassesRef;
        private string _cellStylesRef;
        private string _formatterRef;
        private string _summaryFormatterRef;
        private bool _filteringIgnoreCase;
        private bool _sortingIgnoreCase;
        private bool _searchable;
        private string _dataType;
        /// <summary>
        /// The four grid-layout coordinates are doubles that read 0 until assigned. Metadata tags
        /// each of them Number:double.
        /// </summary>
        private double _rowEnd;
        private double _colEnd;
        private double _rowStart;
        private double _colStart;
        private object _additionalTemplateContext;
        private string _minWidth;
        private string _pinningPosition;
        private bool _pinned;
        private string _summariesRef;
        /// <summary>
        /// Holds the array reference it is given, not a copy, so it shares elements with the
        /// caller.
        /// </summary>
        private string[] _disabledSummaries;
        private WebFilteringOperandDescription _filters;
        private WebSortingStrategyDescription _sortStrategy;
        private string _summaryTemplateRef;
        private string _bodyTemplateRef;
        private string _headerTemplateRef;
        private string _inlineEditorTemplateRef;
        private string _errorTemplateRef;
        private string _filterCellTemplateRef;
        private bool _visibleWhenCollapsed;
        private WebColumnPipeArgsDescription _pipeArgs;
        private WebColumnEditorOptionsDescription _editorOptions;
        /// <summary>
        /// Typed as object; its metadata entry is the only one here with a (wc:Parent) prefix.
        /// </summary>
        private object _parentColumn;
        private string _hiddenChange;
        private string _expandedChange;
        private string _widthChange;
        private string _pinnedChange;

        /// <summary>
        /// Returns the same string that WebColumnDescriptionMetadata.Register uses as the key for
        /// both the constructor factory and the metadata dictionary, and that the event-args
        /// metadata names as ExportedType:WebColumn. Keep the three in step when renaming.
        /// </summary>
        public virtual string Type { get { return "WebColumn"; } }

        public WebColumnDescription() {
        }

        /// <summary>
        /// Every property below follows one pattern. ClientNameAttribute gives the camel-case
        /// client name, the getter returns the backing field, and the setter stores the value, then
        /// calls MarkDirty with the C# property name. For example, setting Field to "Amount" stores
        /// it and marks "Field", the key of the metadata entry "String".
        /// </summary>
        [ClientNameAttribute("field")]
        public string Field {
            get {
                return _field;
            }
            set {
                _field = value;
                // The store comes before MarkDirty, so anything MarkDirty triggers that reads
                // Field back already sees the new value.
                MarkDirty("Field");
            }
        }

        [ClientNameAttribute("merge")]
        public bool Merge {
            get {
                return _merge;
            }
            set {
                _merge = value;
                MarkDirty("Merge");
            }
        }

        [ClientNameAttribute("header")]
        public string Header {
            get {
                return _header;
            }
            set {
                _header = value;
                MarkDirty("Header");
            }
        }

        [ClientNameAttribute("title")]
        public string Title {
            get {
                return _title;
            }
            set {
                _title = value;
                MarkDirty("Title");
            }
        }

        [ClientNameAttribute("sortable")]
        public bool Sortable {
            get {
                return _sortable;
            }
            set {
                _sortable = value;
                MarkDirty("Sortable");
            }
        }

        [ClientNameAttribute("selectable")]
        public bool Selectable {
            get {
                return _selectable;
            }
            set {
                _selectable = value;
                MarkDirty("Selectable");
            }
        }

        [ClientNameAttribute("groupable")]
        public bool Groupable {
            get {
                return _groupable;
            }
            set {
                _groupable = value;
                MarkDirty("Groupable");
            }
        }

        [ClientNameAttribute("editable")]
        public bool Editable {
            get {
                return _editable;
            }
            set {
                _editable = value;
                MarkDirty("Editable");
            }
        }

        [ClientNameAttribute("filterable")]
        public bool Filterable {
            get {
                return _filterable;
            }
            set {
                _filterable = value;
                MarkDirty("Filterable");
            }
        }

        [ClientNameAttribute("resizable")]
        public bool Resizable {
            get {
                return _resizable;
            }
            set {
                _resizable = value;
                MarkDirty("Resizable");
            }
        }

        [ClientNameAttribute("autosizeHeader")]
        public bool AutosizeHeader {
            get {
                return _autosizeHeader;
            }
            set {
                _autosizeHeader = value;
                MarkDirty("AutosizeHeader");
            }
        }

        [ClientNameAttribute("hasSummary")]
        public bool HasSummary {
            get {
                return _hasSummary;
            }
            set {
                _hasSummary = value;
                MarkDirty("HasSummary");
            }
        }

        /// <summary>
        /// Hidden has a paired change reference, HiddenChangeRef, whose metadata names the
        /// hiddenChange event. Setting Hidden here does not touch that reference.
        /// </summary>
        [ClientNameAttribute("hidden")]
        public bool Hidden {
            get {
                return _hidden;
            }
            set {
                _hidden = value;
                MarkDirty("Hidden");
            }
        }

        [ClientNameAttribute("selected")]
        public bool Selected {
            get {
                return _selected;
            }
            set {
                _selected = value;
                MarkDirty("Selected");
            }
        }

        /// <summary>
        /// DisableHiding and DisablePinning are independent flags. Nothing here stops Hidden or
        /// Pinned from being set while they are true.
        /// </summary>
        [ClientNameAttribute("disableHiding")]
        public bool DisableHiding {
            get {
                return _disableHiding;
            }
            set {
                _disableHiding = value;
                MarkDirty("DisableHiding");
            }
        }

        [ClientNameAttribute("disablePinning")]
        public bool DisablePinning {
            get {
                return _disablePinning;
            }
            set {
                _disablePinning = value;
                MarkDirty("DisablePinning");
            }
        }

        /// <summary>
        /// Width, MaxWidth and MinWidth are strings, and nothing here parses them. The exact text
        /// assigned, including null or an empty string, is what gets stored and marked dirty.
        /// </summary>
        [ClientNameAttribute("width")]
        public string Width {
            get {
                return _width;
            }
            set {
                _width = value;
                MarkDirty("Width");
            }
        }

        [ClientNameAttribute("maxWidth")]
        public string MaxWidth {
            get {
                return _maxWidth;
            }
            set {
                _maxWidth = value;
                MarkDirty("MaxWidth");
            }
        }

        [ClientNameAttribute("headerClasses")]
        public string HeaderClasses {
            get {
                return _headerClasses;
            }
            set {
                _headerClasses = value;
                MarkDirty("HeaderClasses");
            }
        }

        [ClientNameAttribute("headerStyles")]
        public object HeaderStyles {
            get {
                return _headerStyles;
            }
            set {
                // Any object is accepted, and no structure is enforced. HeaderGroupStyles below
                // behaves the same way.
                _headerStyles = value;
                MarkDirty("HeaderStyles");
            }
        }

        [ClientNameAttribute("headerGroupClasses")]
        public string HeaderGroupClasses {
            get {
                return _headerGroupClasses;
            }
            set {
                _headerGroupClasses = value;
                MarkDirty("HeaderGroupClasses");
            }
        }

        [ClientNameAttribute("headerGroupStyles")]
        public object HeaderGroupStyles {
            get {
                return _headerGroupStyles;
            }
            set {
                _headerGroupStyles = value;
                MarkDirty("HeaderGroupStyles");
            }
        }

        /// <summary>
        /// Returns a CSS class or object that are applied to cells.
        /// For web component in typescript: (column: Column, root: HTMLElement, rowIndex: number, isGroupByRow: boolean) => { base?: string, children?: { [key: string]: string } } | string;
        /// </summary>
        [ClientNameAttribute("cellClassesRef")]
        public string CellClassesRef {
            get {
                return _cellClassesRef;
            }
            // Holds a reference string, not the function described in the summary. Metadata types
            // it as DataRef::object, and the client name keeps the Ref suffix as cellClassesRef.
            set {
                _cellClassesRef = value;
                MarkDirty("CellClassesRef");
            }
        }

        /// <summary>
        /// A function, which provides CSS styles to the cells of the column.
        /// For web component in typescript: (column: Column, root: HTMLElement, rowIndex: number, isGroupByRow: boolean) => { [key: string]: string } | string | Partial<CSSStyleDeclaration>;
        /// </summary>
        [ClientNameAttribute("cellStylesRef")]
        public string CellStylesRef {
            get {
                return _cellStylesRef;
            }
            // Same pattern as CellClassesRef. Only the metadata key and its alias in parentheses
            // differ.
            set {
                _cellStylesRef = value;
                MarkDirty("CellStylesRef");
            }
        }

        /// <summary>
        /// Formatter callback method
        /// For web component in typescript: (val: any, itemInfo: { rowIndex: number, item: any, column: Column }) => any;
        /// </summary>
        [ClientNameAttribute("formatterRef")]
        public string FormatterRef {
            get {
                return _formatterRef;
            }
            // Stored as a reference string. Metadata tags FormatterRef and SummaryFormatterRef as
            // MethodRef, while the cell class, cell style and summaries references are
            // DataRef::object.
            set {
                _formatterRef = value;
                MarkDirty("FormatterRef");
            }
        }

        /// <summary>
        /// Formatter callback method
        /// For web component in typescript: (val: any, itemInfo: { column: Column, summaryValues: IgcSummaryResult[], summaryWidth: number, calcs?: { [key: string]: any } }) => any;
        /// </summary>
        [ClientNameAttribute("summaryFormatterRef")]
        public string SummaryFormatterRef {
            get {
                return _summaryFormatterRef;
            }
            set {
                _summaryFormatterRef = value;
                MarkDirty("SummaryFormatterRef");
            }
        }

        /// <summary>
        /// Gets or sets whether to ignore case checks for filtering
        /// </summary>
        [ClientNameAttribute("filteringIgnoreCase")]
        public bool FilteringIgnoreCase {
            get {
                return _filteringIgnoreCase;
            }
            // FilteringIgnoreCase and SortingIgnoreCase are separate flags. Setting one neither
            // reads nor marks the other.
            set {
                _filteringIgnoreCase = value;
                MarkDirty("FilteringIgnoreCase");
            }
        }

        /// <summary>
        /// Gets or sets whether sorting the grid should ignore case
        /// </summary>
        [ClientNameAttribute("sortingIgnoreCase")]
        public bool SortingIgnoreCase {
            get {
                return _sortingIgnoreCase;
            }
            set {
                _sortingIgnoreCase = value;
                MarkDirty("SortingIgnoreCase");
            }
        }

        /// <summary>
        /// if it is not defined and the column's data is typed as string the cells will contain a sample search input.
        /// </summary>
        [ClientNameAttribute("searchable")]
        public bool Searchable {
            get {
                return _searchable;
            }
            // Defaults to false like every other flag here, because the bool field starts unset.
            set {
                _searchable = value;
                MarkDirty("Searchable");
            }
        }


        /// <summary>
        /// The data type for the values of the cells in this column. This will help detect the appropriate filters.
        /// For web component in typescript: GridColumnDataType;
        /// For blazor and react in typescript: 'string' | 'number' | 'boolean' | 'date' | 'dateTime' | 'time' | 'currency' | 'percent' | 'image';
        /// </summary>
        [ClientNameAttribute("dataType")]
        public string DataType {
            get {
                return _dataType;
            }
            // Any string is accepted here. The nine names the summary lists appear only in the
            // metadata, under DataType@names, and the metadata lists WebComponents and React under
            // DataType@stringUnion.
            set {
                _dataType = value;
                MarkDirty("DataType");
            }
        }

        /// <summary>
        /// The end row for the column. This property will be overwritten by the columns in the column layout
        /// </summary>
        [ClientNameAttribute("rowEnd")]
        public double RowEnd {
            get {
                return _rowEnd;
            }
            // The layout coordinates are plain doubles with no range or ordering check. For
            // example, RowEnd 1 with RowStart 3 is stored as given, and each of the four setters
            // marks only its own name.
            set {
                _rowEnd = value;
                MarkDirty("RowEnd");
            }
        }

        /// <summary>
        /// The end col for the column. This property will be overwritten by the columns in the column layout
        /// </summary>
        [ClientNameAttribute("colEnd")]
        public double ColEnd {
            get {
                return _colEnd;
            }
            set {
                _colEnd = value;
                MarkDirty("ColEnd");
            }
        }

        /// <summary>
        /// The start row for the column. This property will be overwritten by the columns in the column layout
        /// </summary>
        [ClientNameAttribute("rowStart")]
        public double RowStart {
            get {
                return _rowStart;
            }
            set {
                _rowStart = value;
                MarkDirty("RowStart");
            }
        }

        /// <summary>
        /// The start col for the column. This property will be overwritten by the columns in the column layout
        /// </summary>
        [ClientNameAttribute("colStart")]
        public double ColStart {
            get {
                return _colStart;
            }
            set {
                _colStart = value;
                MarkDirty("ColStart");
            }
        }

        /// <summary>
        /// Custom templates context which can provide additional data to the templates
        /// </summary>
        [ClientNameAttribute("additionalTemplateContext")]
        public object AdditionalTemplateContext {
            get {
                return _additionalTemplateContext;
            }
            set {
                // Any object is stored by reference. Metadata types it as Unknown.
                _additionalTemplateContext = value;
                MarkDirty("AdditionalTemplateContext");
            }
        }

        /// <summary>
        /// Sets the minimum width in pixels for a column.
        /// </summary>
        [ClientNameAttribute("minWidth")]
        public string MinWidth {
            get {
                return _minWidth;
            }
            set {
                _minWidth = value;
                MarkDirty("MinWidth");
            }
        }
        /// <summary>
        /// Sets the pinning position of a column.
        /// </summary>
        [ClientNameAttribute("pinningPosition")]
        public string PinningPosition {
            get {
                return _pinningPosition;
            }
            // Stored as a string, although the metadata exports it as ColumnPinningPosition. Its
            // @names and @constantValues lists line up by position: Start with 0, End with 1.
            set {
                _pinningPosition = value;
                MarkDirty("PinningPosition");
            }
        }
        /// <summary>
        /// A value indicating whether the column is pinned.
        /// </summary>
        [ClientNameAttribute("pinned")]
        public bool Pinned {
            get {
                return _pinned;
            }
            // Pinned and PinningPosition are independent fields. Setting one does not update or
            // mark the other, and the PinnedChangeRef reference is untouched as well.
            set {
                _pinned = value;
                MarkDirty("Pinned");
            }
        }

        /// <summary>
        /// Custom summaries callback
        /// For web component in typescript: (column: Column, summaryExpressions: IgcGridAggregateFunction[], summaryResults: IgcSummaryResult[], data?: any[]) => IgcSummaryResult[];
        /// </summary>
        [ClientNameAttribute("summariesRef")]
        public string SummariesRef {
            get {
                return _summariesRef;
            }
            // Same DataRef::object shape in the metadata as the cell class and style references,
            // under the alias Summaries.
            set {
                _summariesRef = value;
                MarkDirty("SummariesRef");
            }
        }

        [ClientNameAttribute("disabledSummaries")]
        public string[] DisabledSummaries {
            get {
                return _disabledSummaries;
            }
            // Only assigning a new array marks DisabledSummaries dirty. Editing elements of the
            // stored array afterwards changes what the getter returns without a MarkDirty call.
            set {
                _disabledSummaries = value;
                MarkDirty("DisabledSummaries");
            }
        }

		[ClientNameAttribute("filters")]
        public WebFilteringOperandDescription Filters {
            get {
                return _filters;
            }
            set {
                // Nested description whose metadata WebColumnDescriptionMetadata.EnsureMetadata
                // registers through WebFilteringOperandDescriptionMetadata. Replacing the object
                // marks only Filters; edits made through the nested object do not pass through
                // this setter.
                _filters = value;
                MarkDirty("Filters");
            }
        }

		[ClientNameAttribute("sortStrategy")]
        public WebSortingStrategyDescription SortStrategy {
            get {
                return _sortStrategy;
            }
            set {
                // Same rules as Filters. Its metadata comes from
                // WebSortingStrategyDescriptionMetadata, which the column's EnsureMetadata
                // registers.
                _sortStrategy = value;
                MarkDirty("SortStrategy");
            }
        }

        /// <summary>
        /// Custom template for the column's footer.
        /// For web component in typescript: html`${ any }`;
        /// </summary>
        [ClientNameAttribute("summaryTemplateRef")]
        public string SummaryTemplateRef {
            get {
                return _summaryTemplateRef;
            }
            // The six template properties hold reference strings and all map to
            // TemplateRef::object in the metadata. They differ only in their keys and the aliases
            // in parentheses.
            set {
                _summaryTemplateRef = value;
                MarkDirty("SummaryTemplateRef");
            }
        }

        /// <summary>
        /// Custom template for the column's content cells.
        /// For web component in typescript: html`${ any }`;
        /// </summary>
        [ClientNameAttribute("bodyTemplateRef")]
        public string BodyTemplateRef {
            get {
                return _bodyTemplateRef;
            }
            set {
                _bodyTemplateRef = value;
                MarkDirty("BodyTemplateRef");
            }
        }

        /// <summary>
        /// Custom template for the column's header cell.
        /// For web component in typescript: html`${ any }`;
        /// </summary>
        [ClientNameAttribute("headerTemplateRef")]
        public string HeaderTemplateRef {
            get {
                return _headerTemplateRef;
            }
            set {
                _headerTemplateRef = value;
                MarkDirty("HeaderTemplateRef");
            }
        }

        /// <summary>
        /// Custom template for the column's editor cell when in inlineEditingMode="rowForm" | "cellToggle".
        /// For web component in typescript: html`${ any }`;
        /// </summary>
        [ClientNameAttribute("inlineEditorTemplateRef")]
        public string InlineEditorTemplateRef {
            get {
                return _inlineEditorTemplateRef;
            }
            set {
                _inlineEditorTemplateRef = value;
                MarkDirty("InlineEditorTemplateRef");
            }
        }

        /// <summary>
        /// Custom template for the column's validation errors.
        /// For web component in typescript: html`${ any }`;
        /// </summary>
        [ClientNameAttribute("errorTemplateRef")]
        public string ErrorTemplateRef {
            get {
                return _errorTemplateRef;
            }
            set {
                _errorTemplateRef = value;
                MarkDirty("ErrorTemplateRef");
            }
        }

        /// <summary>
        /// Custom template for the filter cell of the column.
        /// For web component in typescript: html`${ any }`;
        /// </summary>
        [ClientNameAttribute("filterCellTemplateRef")]
        public string FilterCellTemplateRef {
            get {
                return _filterCellTemplateRef;
            }
            set {
                _filterCellTemplateRef = value;
                MarkDirty("FilterCellTemplateRef");
            }
        }

        [ClientNameAttribute("visibleWhenCollapsed")]
        public bool VisibleWhenCollapsed {
            get {
                return _visibleWhenCollapsed;
            }
            // A plain flag with no link to ExpandedChangeRef in this code. Setting it marks only
            // VisibleWhenCollapsed.
            set {
                _visibleWhenCollapsed = value;
                MarkDirty("VisibleWhenCollapsed");
            }
        }

        /// <summary>
        /// An object containing backend function arguments, which can be used to process/fetch a certain value.
        /// </summary>
        [ClientNameAttribute("pipeArgs")]
        public WebColumnPipeArgsDescription PipeArgs {
            get {
                return _pipeArgs;
            }
            // Metadata adds PipeArgs@mustSetInCode, which lists WebComponents, Blazor and React,
            // and types the value as ExportedType:WebColumnPipeArgs.
            set {
                _pipeArgs = value;
                MarkDirty("PipeArgs");
            }
        }

        /// <summary>
        /// A collection of properties used for the inline grid editors.
        /// </summary>
        [ClientNameAttribute("editorOptions")]
        public WebColumnEditorOptionsDescription EditorOptions {
            get {
                return _editorOptions;
            }
            // The value type is WebColumnEditorOptionsDescription, declared further down this
            // file. Its metadata registration first registers the field-editor options it derives
            // from.
            set {
                _editorOptions = value;
                MarkDirty("EditorOptions");
            }
        }

        [ClientNameAttribute("parentColumn")]
        public object ParentColumn {
            get {
                return _parentColumn;
            }
            // Typed as object. Metadata records it as Unknown with a (wc:Parent) prefix.
            set {
                _parentColumn = value;
                MarkDirty("ParentColumn");
            }
        }

        /// <summary>
        /// These four reference properties carry NativePropertyAttribute as well as a client name.
        /// Their metadata values are EventRef entries that name hiddenChange, expandedChange,
        /// widthChange and pinnedChange as custom events.
        /// </summary>
        [NativePropertyAttribute]
        [ClientNameAttribute("hiddenChangeRef")]
        public string HiddenChangeRef {
            get {
                return _hiddenChange;
            }
            // The backing field is _hiddenChange, but the dirty key is "HiddenChangeRef", matching
            // the metadata key. The other three event references follow the same split.
            set {
                _hiddenChange = value;
                MarkDirty("HiddenChangeRef");
            }
        }

        [NativePropertyAttribute]
        [ClientNameAttribute("expandedChangeRef")]
        public string ExpandedChangeRef {
            get {
                return _expandedChange;
            }
            set {
                _expandedChange = value;
                MarkDirty("ExpandedChangeRef");
            }
        }

        [NativePropertyAttribute]
        [ClientNameAttribute("widthChangeRef")]
        public string WidthChangeRef {
            get {
                return _widthChange;
            }
            set {
                _widthChange = value;
                MarkDirty("WidthChangeRef");
            }
        }

        [NativePropertyAttribute]
        [ClientNameAttribute("pinnedChangeRef")]
        public string PinnedChangeRef {
            get {
                return _pinnedChange;
            }
            set {
                _pinnedChange = value;
                MarkDirty("PinnedChangeRef");
            }
        }

		[DontObfuscateAttribute]
		private static bool __canMarshalByValue = true;

        /// <summary>
        /// The alias "Column" matches the name used in the __qualifiedNameTS and __qualifiedNameNG
        /// metadata entries.
        /// </summary>
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "Column";
    }

    /// <summary>
    /// Builds and registers the column's type metadata. Keys that begin with two underscores
    /// describe the type as a whole, and the other keys are property names mapped to type strings
    /// such as "Boolean", "Number:double" or "ExportedType:WebSortingStrategy". Keys with an @
    /// suffix add detail to the property named before the @.
    /// </summary>
    public class WebColumnDescriptionMetadata
    {
        /// <summary>
        /// Shared by every context. It is built on the first EnsureMetadata call, and that same
        /// instance is then handed to HasMetadata, MarkSeen and Register on every later call.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Adds two type-level entries that FillMetadata does not set directly. The tag entry holds
        /// two alternate tag names separated by a comma.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameNG"] = "String:Column";
            metadata["__tagNameWCSubstitutable"] = "String:igc-column-group,igc-column-layout";
        }

        /// <summary>
        /// First call on a new context: _metadata is null, so it is created and filled. If
        /// HasMetadata then reports false, MarkSeen records the dictionary and six dependent types
        /// register. A later call with a context that now reports the dictionary returns at the
        /// check, so the dependents are not registered again.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {

            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata( _metadata );
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // Marked before the dependent registrations, so a nested Register that reaches this
            // method again with the same context can stop at the check above.
            context.MarkSeen(_metadata);

                // These are the types the column's properties and events refer to: filters, sort
                // strategy, pipe args, editor options and two change-event argument types. The
                // editor-options call also registers its field-editor base first.
                WebFilteringOperandDescriptionMetadata.Register(context);
                WebSortingStrategyDescriptionMetadata.Register(context);
                WebColumnPipeArgsDescriptionMetadata.Register(context);
                WebColumnEditorOptionsDescriptionMetadata.Register(context);
                WebComponentBoolValueChangedEventArgsDescriptionMetadata.Register(context);
                WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Writes through the indexer, so running it on a dictionary that already holds these keys
        /// replaces their values instead of throwing. Later assignments win over earlier ones with
        /// the same key.
        /// </summary>
        internal static void FillMetadata( Dictionary<string,string> metadata )
        {
            metadata["__qualifiedNameTS"] = "String:Column";
            metadata["__tagNameWC"] = "String:igc-column";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__manageCollectionInMarkup"] = "Boolean";

            // One entry per public property, keyed by the same C# name its setter passes to
            // MarkDirty. For example, Width maps to "String" because the property is a string, and
            // Merge maps to "Boolean".
            metadata["Field"] = "String";
            metadata["Merge"] = "Boolean";
            metadata["Header"] = "String";
            metadata["Title"] = "String";
            metadata["Sortable"] = "Boolean";
            metadata["Selectable"] = "Boolean";
            metadata["Groupable"] = "Boolean";
            metadata["Editable"] = "Boolean";
            metadata["Filterable"] = "Boolean";
            metadata["Resizable"] = "Boolean";
            metadata["AutosizeHeader"] = "Boolean";
            metadata["HasSummary"] = "Boolean";
            metadata["Hidden"] = "Boolean";
            metadata["Selected"] = "Boolean";
            metadata["DisableHiding"] = "Boolean";
            metadata["DisablePinning"] = "Boolean";
            metadata["Width"] = "String";
            metadata["MaxWidth"] = "String";
            metadata["HeaderClasses"] = "String";
            metadata["HeaderStyles"] = "Unknown";
            metadata["HeaderGroupClasses"] = "String";
            metadata["HeaderGroupStyles"] = "Unknown";
            // Reference properties carry a parenthesized prefix followed by a kind. That kind is
            // DataRef::object for cell classes, cell styles and summaries, MethodRef for the two
            // formatters, and TemplateRef::object for the templates.
            metadata["CellClassesRef"] = "(w:CellClasses,p:CellClasses)DataRef::object";
            metadata["CellStylesRef"] = "(w:CellStyles,p:CellStyles)DataRef::object";
            metadata["FormatterRef"] = "(w:Formatter,p:Formatter)MethodRef";
            metadata["SummaryFormatterRef"] = "(w:SummaryFormatter,p:SummaryFormatter)MethodRef";
            metadata["FilteringIgnoreCase"] = "Boolean";
            metadata["SortingIgnoreCase"] = "Boolean";
            metadata["Searchable"] = "Boolean";
            // The nine @names entries follow the same order as the union in DataType's summary,
            // from String through Image.
            metadata["DataType"] = "ExportedType:string:GridColumnDataType";
            metadata["DataType@stringUnion"] = "WebComponents;React";
            metadata["DataType@names"] = "String;Number;Boolean;Date;DateTime;Time;Currency;Percent;Image";
            metadata["RowEnd"] = "Number:double";
            metadata["ColEnd"] = "Number:double";
            metadata["RowStart"] = "Number:double";
            metadata["ColStart"] = "Number:double";
            metadata["AdditionalTemplateContext"] = "Unknown";
            metadata["MinWidth"] = "String";
            // Its two semicolon lists match in length: Start pairs with 0, and End pairs with 1.
            metadata["PinningPosition"] = "ExportedType:string:ColumnPinningPosition";
            metadata["PinningPosition@names"] = "Start;End";
            metadata["PinningPosition@constantValues"] = "0;1";
            metadata["Pinned"] = "Boolean";
            metadata["SummariesRef"] = "(w:Summaries,p:Summaries)DataRef::object";
            metadata["DisabledSummaries"] = "Array:string";
            metadata["Filters"] = "ExportedType:WebFilteringOperand";
            metadata["SortStrategy"] = "ExportedType:WebSortingStrategy";
            metadata["SummaryTemplateRef"] = "(w:SummaryTemplate,p:SummaryTemplate)TemplateRef::object";
            metadata["BodyTemplateRef"] = "(w:BodyTemplate,p:BodyTemplate)TemplateRef::object";
            metadata["HeaderTemplateRef"] = "(w:HeaderTemplate,p:HeaderTemplate)TemplateRef::object";
            metadata["InlineEditorTemplateRef"] = "(w:InlineEditorTemplate,p:InlineEditorTemplate)TemplateRef::object";
            metadata["ErrorTemplateRef"] = "(w:ErrorTemplate,p:ErrorTemplate)TemplateRef::object";
            metadata["FilterCellTemplateRef"] = "(w:FilterCellTemplate,p:FilterCellTemplate)TemplateRef::object";
            metadata["VisibleWhenCollapsed"] = "Boolean";
            metadata["PipeArgs"] = "ExportedType:WebColumnPipeArgs";
            metadata["PipeArgs@mustSetInCode"] = "WebComponents;Blazor;React";
            metadata["EditorOptions"] = "ExportedType:WebColumnEditorOptions";
            metadata["ParentColumn"] = "(wc:Parent)Unknown";
            metadata["Name"] = "String";
            // Each value gives the client event name after EventRef:: and ends with customEvent.
            // These event names are the property keys without their Ref suffix, lowercased at the
            // start.
            metadata["HiddenChangeRef"] = "EventRef::hiddenChange:customEvent";
            metadata["ExpandedChangeRef"] = "EventRef::expandedChange:customEvent";
            metadata["WidthChangeRef"] = "EventRef::widthChange:customEvent";
            metadata["PinnedChangeRef"] = "EventRef::pinnedChange:customEvent";


            // Runs after all the other entries are written, so any key it shares with them would
            // take its value.
            RegisterOtherMetadata( metadata );
		}

        /// <summary>
        /// Runs EnsureMetadata first so _metadata is non-null. It then always registers the factory
        /// and the dictionary under "WebColumn", even when EnsureMetadata returned early, so
        /// repeated calls register the same key with the same dictionary instance.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata( context );

            // Each run of the factory yields a fresh WebColumnDescription with every field at its
            // default. The key matches the Type property.
            context.RegisterDescriptionConstructor("WebColumn", ()=> new WebColumnDescription());
            context.Register( "WebColumn", _metadata);
        }
    }

	/// <summary>
	/// Entry point that forwards to WebColumnDescriptionMetadata.Register. One call brings in the
	/// column and, through EnsureMetadata, each dependent type it lists.
	/// </summary>
	[DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class WebColumnDescriptionModule {
        public static void Register(TypeDescriptionContext context)
        {
            WebColumnDescriptionMetadata.Register( context );
        }
    }

    /// <summary>
    /// Event argument wrapper whose only payload is a column description in Detail. Its metadata
    /// points Detail at ExportedType:WebColumn, which is why registering it also registers the
    /// column.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebColumnComponentEventArgsDescription : Description {
        private WebColumnDescription _detail;

        public virtual string Type { get { return "WebColumnComponentEventArgs"; } }

        public WebColumnComponentEventArgsDescription() {
        }

        [ClientNameAttribute("detail")]
        public WebColumnDescription Detail {
            get {
                return _detail;
            }
            set {
                // Stores the column reference as given and marks only "Detail". Changes made later
                // through that column's own setters do not pass through here.
                _detail = value;
                MarkDirty("Detail");
            }
        }

		[DontObfuscateAttribute]
		private static bool __marshalByValue = true;

        /// <summary>
        /// The alias equals the name in this type's __qualifiedNameTS entry, and the static flag
        /// above shares its name with the __marshalByValue metadata key.
        /// </summary>
        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ColumnComponentEventArgs";
    }

    public class WebColumnComponentEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Same lazy build and seen-check as the column version. On a first pass, its single
        /// dependency is the column type.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {

            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata( _metadata );
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);

                // Because Detail refers to the column, this fans out on a first registration
                // through WebColumnDescriptionMetadata.EnsureMetadata to the column's own six
                // dependents.
                WebColumnDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Sets only type-level keys plus the single Detail property entry. It has no
        /// RegisterOtherMetadata step.
        /// </summary>
        internal static void FillMetadata( Dictionary<string,string> metadata )
        {
            metadata["__qualifiedNameTS"] = "String:ColumnComponentEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebColumn";

		}

        /// <summary>
        /// As with the column, the factory and dictionary are registered on every call, whether or
        /// not EnsureMetadata returned early.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata( context );

            context.RegisterDescriptionConstructor("WebColumnComponentEventArgs", ()=> new WebColumnComponentEventArgsDescription());
            context.Register( "WebColumnComponentEventArgs", _metadata);
        }
    }

    /// <summary>
    /// Adds no properties of its own. Everything settable comes from
    /// WebFieldEditorOptionsDescription; only the Type string differs.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebColumnEditorOptionsDescription : WebFieldEditorOptionsDescription {
        /// <summary>
        /// Overrides the base Type so instances report "WebColumnEditorOptions", the key this
        /// type's metadata Register uses.
        /// </summary>
        public override string Type { get { return "WebColumnEditorOptions"; } }

        public WebColumnEditorOptionsDescription() {
        }

   }

    /// <summary>
    /// Metadata for the editor options. It starts from the base class's entries and then overrides
    /// type-level keys.
    /// </summary>
    public class WebColumnEditorOptionsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {

            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata( _metadata );
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // Registers no dependent types here. The base type is registered by Register before
            // this method runs.
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata( Dictionary<string,string> metadata )
        {
            // Base entries are copied in first, so the assignments below overwrite any base entry
            // with the same key while base-only keys stay. Calling the base after these lines
            // would instead let base values win.
            WebFieldEditorOptionsDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:ColumnEditorOptions";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // These two flags appear only in this type's metadata and in the exporting event args,
            // not in the column's.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
		}

        public static void Register(TypeDescriptionContext context)
        {
            // Registers the base type before this one, so its metadata and factory are already in
            // the context when the derived key is added. This runs on every call, not only the
            // first.
            WebFieldEditorOptionsDescriptionMetadata.Register( context );

            EnsureMetadata( context );

            context.RegisterDescriptionConstructor("WebColumnEditorOptions", ()=> new WebColumnEditorOptionsDescription());
            context.Register( "WebColumnEditorOptions", _metadata);
        }
    }

    /// <summary>
    /// Event argument wrapper for exporting, whose payload is a separate detail description rather
    /// than a column. Registering it pulls in that detail type, not the column.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebColumnExportingEventArgsDescription : Description {
        private WebColumnExportingEventArgsDetailDescription _detail;

        public virtual string Type { get { return "WebColumnExportingEventArgs"; } }

        public WebColumnExportingEventArgsDescription() {
        }

        [ClientNameAttribute("detail")]
        public WebColumnExportingEventArgsDetailDescription Detail {
            get {
                return _detail;
            }
            set {
                _detail = value;
                // Stores the detail reference and marks only "Detail", like the column event args
                // above.
                MarkDirty("Detail");
            }
        }

        [DontObfuscateAttribute]
        private static bool __marshalByValue = true;

        [DontObfuscateAttribute]
        private static string __marshalByValueAlias = "ColumnExportingEventArgs";
    }

    public class WebColumnExportingEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {

            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata( _metadata );
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);

                // The only dependency is the detail type named by the Detail metadata entry.
                WebColumnExportingEventArgsDetailDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata( Dictionary<string,string> metadata )
        {
            metadata["__qualifiedNameTS"] = "String:ColumnExportingEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            // Unlike the column event args metadata, this one also sets __skipSuffix.
            metadata["__skipSuffix"] = "Boolean";
            metadata["Detail"] = "ExportedType:WebColumnExportingEventArgsDetail";

        }

        /// <summary>
        /// Registers the factory and dictionary under "WebColumnExportingEventArgs", the same
        /// string as the Type property, after EnsureMetadata has built the dictionary.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata( context );

            context.RegisterDescriptionConstructor("WebColumnExportingEventArgs", ()=> new WebColumnExportingEventArgsDescription());
            context.Register( "WebColumnExportingEventArgs", _metadata);
        }
    }
}
