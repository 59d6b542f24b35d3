/*
 * Describes a whole grid's saved state: column states, filtering and advanced filtering trees,
 * paging, sorting, grouping, selections, pinning, expansion, pivot configuration and child row
 * islands. Nested options hold references to other description objects, or arrays of them.
 * RowIslands holds collection entries whose State is again a WebGridStateInfoDescription, so one
 * instance can be the root of a tree of grid states. Every setter stores its value and calls
 * MarkDirty with the C# property name, and that name matches the key in
 * WebGridStateInfoDescriptionMetadata.
 */
using System;
using Synetors.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [DontHide]
    public class WebGridStateInfoDescription : Description
    {
                                        
                                
        #region Constructor
        
        public WebGridStateInfoDescription(){        
            
            
        }
                                
        #endregion
        
                                
        
        #region Description
                                                        
        /// <summary>
        /// Mirrors the metadata's __marshalByValue entry. The GridStateInfo alias below matches the
        /// __qualifiedNameTS entry there.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridStateInfo";
                                        
        /// <summary>
        /// WebGridStateInfo is the key the metadata class registers under. The collection
        /// metadata's ExportedType:WebGridStateInfo entry refers to this same key.
        /// </summary>
        public virtual string Type {
            get
            {
                return "WebGridStateInfo";
            }
        }
        
        #endregion
        
        #region Options
                
        /// <summary>
        /// Arrays are stored by reference. Replacing or editing an element does not run this
        /// setter, so MarkDirty is called only when the whole array is assigned. The same holds for
        /// every array option below.
        /// </summary>
        private WebColumnStateDescription[] _columns;
                
        [ClientName("columns")]
        public WebColumnStateDescription[] Columns {
            get{ 
                return this._columns;
            }
            set {                
                this._columns = value;
                this.MarkDirty("Columns");                
            }
        }        
        /// <summary>
        /// Declared without an access modifier, which in C# makes it private like the other fields.
        /// </summary>
        WebFilteringExpressionsTreeDescription _filtering;
                        
        [ClientName("filtering")]
        public WebFilteringExpressionsTreeDescription Filtering {
            get{ 
                return this._filtering;
            }
            set {                
                this._filtering = value;
                this.MarkDirty("Filtering");                
            }
        }        
        /// <summary>
        /// Uses the same description type and the same ExportedType entry as Filtering. The two
        /// trees sit in separate fields, and setting one does not touch the other.
        /// </summary>
        private WebFilteringExpressionsTreeDescription _advancedFiltering;
                        
        [ClientName("advancedFiltering")]
        public WebFilteringExpressionsTreeDescription AdvancedFiltering {
            get{ 
                return this._advancedFiltering;
            }
            set {                
                this._advancedFiltering = value;
                this.MarkDirty("AdvancedFiltering");                
            }
        }        
        WebPagingStateDescription _paging;
                        
        [ClientName("paging")]
        public WebPagingStateDescription Paging {
            get{ 
                return this._paging;
            }
            set {                
                this._paging = value;
                this.MarkDirty("Paging");                
            }
        }        
        /// <summary>
        /// The only Boolean option in this type. It reads false until set.
        /// </summary>
        private bool _moving;
                
        [ClientName("moving")]
        public bool Moving {
            get{ 
                return this._moving;
            }
            set {                
                this._moving = value;
                this.MarkDirty("Moving");                
            }
        }        
        private WebSortingExpressionDescription[] _sorting;
                
        [ClientName("sorting")]
        public WebSortingExpressionDescription[] Sorting {
            get{ 
                return this._sorting;
            }
            set {                
                this._sorting = value;
                this.MarkDirty("Sorting");                
            }
        }        
        WebGroupingStateDescription _groupBy;
                        
        [ClientName("groupBy")]
        public WebGroupingStateDescription GroupBy {
            get{ 
                return this._groupBy;
            }
            set {                
                this._groupBy = value;
                this.MarkDirty("GroupBy");                
            }
        }        
        private WebGridSelectionRangeDescription[] _cellSelection;
                
        [ClientName("cellSelection")]
        public WebGridSelectionRangeDescription[] CellSelection {
            get{ 
                return this._cellSelection;
            }
            set {                
                this._cellSelection = value;
                this.MarkDirty("CellSelection");                
            }
        }        
        /// <summary>
        /// Element type is object, and the metadata entry is Array:object, so no element
        /// description type stands behind row selection. RowPinning and Expansion are handled the
        /// same way.
        /// </summary>
        private object[] _rowSelection;
                
        [ClientName("rowSelection")]
        public object[] RowSelection {
            get{ 
                return this._rowSelection;
            }
            set {                
                this._rowSelection = value;
                this.MarkDirty("RowSelection");                
            }
        }        
        /// <summary>
        /// Described as Array:string, so its elements are plain strings rather than descriptions.
        /// </summary>
        private string[] _columnSelection;
                
        [ClientName("columnSelection")]
        public string[] ColumnSelection {
            get{ 
                return this._columnSelection;
            }
            set {                
                this._columnSelection = value;
                this.MarkDirty("ColumnSelection");                
            }
        }        
        private object[] _rowPinning;
                
        [ClientName("rowPinning")]
        public object[] RowPinning {
            get{ 
                return this._rowPinning;
            }
            set {                
                this._rowPinning = value;
                this.MarkDirty("RowPinning");                
            }
        }        
        WebPinningConfigDescription _pinningConfig;
                        
        [ClientName("pinningConfig")]
        public WebPinningConfigDescription PinningConfig {
            get{ 
                return this._pinningConfig;
            }
            set {                
                this._pinningConfig = value;
                this.MarkDirty("PinningConfig");                
            }
        }        
        private object[] _expansion;
                
        [ClientName("expansion")]
        public object[] Expansion {
            get{ 
                return this._expansion;
            }
            set {                
                this._expansion = value;
                this.MarkDirty("Expansion");                
            }
        }        
        /// <summary>
        /// Each element is a collection entry whose State holds another
        /// WebGridStateInfoDescription, which is how child grid states nest under this one. This
        /// class sets no limit on the nesting depth.
        /// </summary>
        private WebGridStateCollectionDescription[] _rowIslands;
                
        [ClientName("rowIslands")]
        public WebGridStateCollectionDescription[] RowIslands {
            get{ 
                return this._rowIslands;
            }
            set {                
                this._rowIslands = value;
                this.MarkDirty("RowIslands");                
            }
        }        
        /// <summary>
        /// Id is the one option of this type with no counterpart in the grid state options
        /// metadata, which lists every other option here as a Boolean.
        /// </summary>
        private string _id;
                
        [ClientName("id")]
        public string Id {
            get{ 
                return this._id;
            }
            set {                
                this._id = value;
                this.MarkDirty("Id");                
            }
        }        
        WebPivotConfigurationDescription _pivotConfiguration;
                        
        /// <summary>
        /// Held by reference like the other nested descriptions. Edits inside the pivot
        /// configuration object do not call this setter's MarkDirty.
        /// </summary>
        [ClientName("pivotConfiguration")]
        public WebPivotConfigurationDescription PivotConfiguration {
            get{ 
                return this._pivotConfiguration;
            }
            set {                
                this._pivotConfiguration = value;
                this.MarkDirty("PivotConfiguration");                
            }
        }        
        #endregion        
    }
}
