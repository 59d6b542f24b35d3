/*
 * Carries a snapshot of grid state as a by-value description object, and every property except Id
 * has a same-named flag in WebGridStateOptionsDescription. Each property is a plain field behind a
 * getter and a setter. The setter stores the value and passes the property's own name to
 * MarkDirty. Those names match the keys that WebGridStateInfoDetailDescriptionMetadata fills with
 * each property's type tag. Nothing is validated or copied, and fields start at their defaults:
 * null for references and arrays, false for Moving.
 */
namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridStateInfoDetail.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateInfoDetailDescription : Description {
        
        /// <summary>
        /// Null until set. The setter keeps the caller's array itself, so later changes to its
        /// elements go through no setter and do not call MarkDirty.
        /// </summary>
        private WebColumnStateDescription[] _columns;
        
        /// <summary>
        /// Filtering and AdvancedFiltering share one description type, and the metadata gives both
        /// ExportedType:WebFilteringExpressionsTree, so only the property name tells them apart.
        /// </summary>
        private WebFilteringExpressionsTreeDescription _filtering;
        
        private WebFilteringExpressionsTreeDescription _advancedFiltering;
        
        private WebPagingStateDescription _paging;
        
        /// <summary>
        /// Defaults to false, so an unset detail reads as moving disabled; unlike the reference
        /// fields it cannot be null.
        /// </summary>
        private bool _moving;
        
        /// <summary>
        /// Sorting and cell selection are arrays of descriptions, and the metadata records each
        /// element alias, SortingExpression and GridSelectionRange.
        /// </summary>
        private WebSortingExpressionDescription[] _sorting;
        
        private WebGroupingStateDescription _groupBy;
        
        private WebGridSelectionRangeDescription[] _cellSelection;
        
        /// <summary>
        /// Row selection, row pinning and expansion are typed object[] and tagged Array:object in
        /// the metadata, so elements are not checked against any row ID type.
        /// </summary>
        private object[] _rowSelection;
        
        /// <summary>
        /// Column names, tagged Array:string in the metadata.
        /// </summary>
        private string[] _columnSelection;
        
        private object[] _rowPinning;
        
        /// <summary>
        /// A single configuration object, unlike the RowPinning array of IDs beside it.
        /// </summary>
        private WebPinningConfigDescription _pinningConfig;
        
        private object[] _expansion;
        
        /// <summary>
        /// Child collection states; the metadata registers each element, a
        /// WebGridStateCollectionDescription, under the alias GridStateCollection.
        /// </summary>
        private WebGridStateCollectionDescription[] _rowIslands;
        
        /// <summary>
        /// Identifier of the hierarchical state collection, and the only property without a
        /// matching flag in WebGridStateOptionsDescription.
        /// </summary>
        private string _id;
        
        /// <summary>
        /// Its type is registered by the detail metadata's EnsureMetadata along with the other
        /// referenced types.
        /// </summary>
        private WebPivotConfigurationDescription _pivotConfiguration;
        
        /// <summary>
        /// Virtual so a subclass can report another name; this one returns the name the metadata
        /// class registers the factory under.
        /// </summary>
        public virtual string Type {
            get {
                return "WebGridStateInfoDetail";
            }
        }
        
        public WebGridStateInfoDetailDescription() {
        }
        
        /// <summary>The columns.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("columns")]
        public WebColumnStateDescription[] Columns {
            get {
                return this._columns;
            }
            set {
                // Every property here stores first and then reports, so the field already holds
                // the new value when MarkDirty runs.
                this._columns = value;
                this.MarkDirty("Columns");
            }
        }
        
        /// <summary>The filtering state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("filtering")]
        public WebFilteringExpressionsTreeDescription Filtering {
            get {
                return this._filtering;
            }
            set {
                this._filtering = value;
                this.MarkDirty("Filtering");
            }
        }
        
        /// <summary>The advanced filering state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("advancedFiltering")]
        public WebFilteringExpressionsTreeDescription AdvancedFiltering {
            get {
                return this._advancedFiltering;
            }
            set {
                this._advancedFiltering = value;
                // The name passed must match the metadata key exactly: AdvancedFiltering, not the
                // client name advancedFiltering.
                this.MarkDirty("AdvancedFiltering");
            }
        }
        
        /// <summary>The paging state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("paging")]
        public WebPagingStateDescription Paging {
            get {
                return this._paging;
            }
            set {
                this._paging = value;
                this.MarkDirty("Paging");
            }
        }
        
        /// <summary>Whether the column movign is enabled.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("moving")]
        public bool Moving {
            get {
                return this._moving;
            }
            set {
                // MarkDirty runs even when the new value equals the old one, because no comparison
                // is made.
                this._moving = value;
                this.MarkDirty("Moving");
            }
        }
        
        /// <summary>The sorting state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("sorting")]
        public WebSortingExpressionDescription[] Sorting {
            get {
                return this._sorting;
            }
            set {
                this._sorting = value;
                this.MarkDirty("Sorting");
            }
        }
        
        /// <summary>The grouping state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("groupBy")]
        public WebGroupingStateDescription GroupBy {
            get {
                return this._groupBy;
            }
            set {
                this._groupBy = value;
                this.MarkDirty("GroupBy");
            }
        }
        
        /// <summary>The cell selection state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cellSelection")]
        public WebGridSelectionRangeDescription[] CellSelection {
            get {
                return this._cellSelection;
            }
            set {
                this._cellSelection = value;
                this.MarkDirty("CellSelection");
            }
        }
        
        /// <summary>The selected row IDs.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowSelection")]
        public object[] RowSelection {
            get {
                return this._rowSelection;
            }
            set {
                this._rowSelection = value;
                this.MarkDirty("RowSelection");
            }
        }
        
        /// <summary>The selected columns as an array of column names.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("columnSelection")]
        public string[] ColumnSelection {
            get {
                return this._columnSelection;
            }
            set {
                this._columnSelection = value;
                this.MarkDirty("ColumnSelection");
            }
        }
        
        /// <summary>The pinned row IDs.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowPinning")]
        public object[] RowPinning {
            get {
                return this._rowPinning;
            }
            set {
                this._rowPinning = value;
                this.MarkDirty("RowPinning");
            }
        }
        
        /// <summary>The pinning config state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("pinningConfig")]
        public WebPinningConfigDescription PinningConfig {
            get {
                return this._pinningConfig;
            }
            set {
                this._pinningConfig = value;
                this.MarkDirty("PinningConfig");
            }
        }
        
        /// <summary>The expanded row IDs.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("expansion")]
        public object[] Expansion {
            get {
                return this._expansion;
            }
            set {
                this._expansion = value;
                this.MarkDirty("Expansion");
            }
        }
        
        /// <summary>The state for the child collections.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowIslands")]
        public WebGridStateCollectionDescription[] RowIslands {
            get {
                return this._rowIslands;
            }
            set {
                this._rowIslands = value;
                this.MarkDirty("RowIslands");
            }
        }
        
        /// <summary>The identifier of the hierarchical state collection.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("id")]
        public string Id {
            get {
                return this._id;
            }
            set {
                this._id = value;
                // Null or empty strings are stored as given; nothing checks Id.
                this.MarkDirty("Id");
            }
        }
        
        /// <summary>The PivotConfiguration applied to the pivot grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("pivotConfiguration")]
        public WebPivotConfigurationDescription PivotConfiguration {
            get {
                return this._pivotConfiguration;
            }
            set {
                this._pivotConfiguration = value;
                this.MarkDirty("PivotConfiguration");
            }
        }
        
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// Equals the metadata's qualified name payload, GridStateInfoDetail.
        /// </summary>
        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridStateInfoDetail";
    }
}
