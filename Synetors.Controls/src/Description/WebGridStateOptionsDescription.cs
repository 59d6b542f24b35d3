namespace Synetors.Controls.Description {
    
    #nullable enable
    /// <summary>A structure that defines a description for WebGridStateOptions.</summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebGridStateOptionsDescription : Description {
        
        /// <summary>
        /// Each flag defaults to false, and setting one marks it dirty under the same key as its
        /// property name.
        /// </summary>
        private bool _columns;
        
        private bool _filtering;
        
        private bool _advancedFiltering;
        
        private bool _sorting;
        
        private bool _groupBy;
        
        private bool _paging;
        
        private bool _cellSelection;
        
        private bool _rowSelection;
        
        private bool _columnSelection;
        
        private bool _rowPinning;
        
        private bool _pinningConfig;
        
        private bool _expansion;
        
        private bool _rowIslands;
        
        private bool _moving;
        
        /// <summary>
        /// Flags mirror the properties of WebGridStateInfoDetail, except that there is no Id flag.
        /// </summary>
        private bool _pivotConfiguration;
        
        /// <summary>
        /// Must match the name this type is registered under.
        /// </summary>
        public virtual string Type {
            get {
                return "WebGridStateOptions";
            }
        }
        
        public WebGridStateOptionsDescription() {
        }
        
        /// <summary>Whether to persist the columns of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("columns")]
        public bool Columns {
            get {
                return this._columns;
            }
            // Each setter marks the property dirty even when the value stays the same.
            set {
                this._columns = value;
                this.MarkDirty("Columns");
            }
        }
        
        /// <summary>Whether to persist the filtering state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("filtering")]
        public bool Filtering {
            get {
                return this._filtering;
            }
            set {
                this._filtering = value;
                this.MarkDirty("Filtering");
            }
        }
        
        /// <summary>Whether to persist the filtering state, that is applied from the advanced filtering UI of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("advancedFiltering")]
        public bool AdvancedFiltering {
            get {
                return this._advancedFiltering;
            }
            set {
                this._advancedFiltering = value;
                this.MarkDirty("AdvancedFiltering");
            }
        }
        
        /// <summary>Whether to persist the sorting state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("sorting")]
        public bool Sorting {
            get {
                return this._sorting;
            }
            set {
                this._sorting = value;
                this.MarkDirty("Sorting");
            }
        }
        
        /// <summary>Whether to persist the grouping state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("groupBy")]
        public bool GroupBy {
            get {
                return this._groupBy;
            }
            set {
                this._groupBy = value;
                this.MarkDirty("GroupBy");
            }
        }
        
        /// <summary>Whether to persist the paginator state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("paging")]
        public bool Paging {
            get {
                return this._paging;
            }
            set {
                this._paging = value;
                this.MarkDirty("Paging");
            }
        }
        
        /// <summary>Whether to persist the cell selection state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("cellSelection")]
        public bool CellSelection {
            get {
                return this._cellSelection;
            }
            set {
                this._cellSelection = value;
                this.MarkDirty("CellSelection");
            }
        }
        
        /// <summary>Whether to persist the row selection state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowSelection")]
        public bool RowSelection {
            get {
                return this._rowSelection;
            }
            set {
                this._rowSelection = value;
                this.MarkDirty("RowSelection");
            }
        }
        
        /// <summary>Whether to persist the column selection state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("columnSelection")]
        public bool ColumnSelection {
            get {
                return this._columnSelection;
            }
            set {
                this._columnSelection = value;
                this.MarkDirty("ColumnSelection");
            }
        }
        
        /// <summary>Whether to persist the row pinning state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowPinning")]
        public bool RowPinning {
            get {
                return this._rowPinning;
            }
            set {
                this._rowPinning = value;
                this.MarkDirty("RowPinning");
            }
        }
        
        /// <summary>Whether to persist the pinning configuration state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("pinningConfig")]
        public bool PinningConfig {
            get {
                return this._pinningConfig;
            }
            set {
                this._pinningConfig = value;
                this.MarkDirty("PinningConfig");
            }
        }
        
        /// <summary>Whether to persist the expansion state of the rows of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("expansion")]
        public bool Expansion {
            get {
                return this._expansion;
            }
            set {
                this._expansion = value;
                this.MarkDirty("Expansion");
            }
        }
        
        /// <summary>Whether to include the child collections of the grid in the executing grid state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowIslands")]
        public bool RowIslands {
            get {
                return this._rowIslands;
            }
            set {
                this._rowIslands = value;
                this.MarkDirty("RowIslands");
            }
        }
        
        /// <summary>Whether to persist the column moving state of the grid.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("moving")]
        public bool Moving {
            get {
                return this._moving;
            }
            set {
                this._moving = value;
                this.MarkDirty("Moving");
            }
        }
        
        /// <summary>Whether to persist the pivot configuration state.</summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("pivotConfiguration")]
        public bool PivotConfiguration {
            get {
                return this._pivotConfiguration;
            }
            set {
                this._pivotConfiguration = value;
                this.MarkDirty("PivotConfiguration");
            }
        }
    }
}
