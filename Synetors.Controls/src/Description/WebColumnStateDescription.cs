/*
 * Holds one grid column's saved state as a flat set of typed options, and each option is exposed
 * under a camelCase client name through ClientName. Every setter stores the new value in its
 * backing field and then calls MarkDirty with the C# property name. That name is also the key
 * WebColumnStateDescriptionMetadata uses for the property, so the two files have to change
 * together. Getters return the field directly, so an option that was never set reads as its C#
 * default: false, 0 or null. WebColumnStateDescriptionMetadata.Register builds instances through a
 * constructor delegate, under the same name that Type returns.
 */
using System;
using Synetors.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Derives from Description, whose MarkDirty every setter below calls. The class itself adds
    /// only field storage and the report of which property changed.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebColumnStateDescription : Description
    {
                                        
                                
        #region Constructor
        
        /// <summary>
        /// Takes no parameters and does no work, which matches the () =&gt; new
        /// WebColumnStateDescription() delegate the metadata class registers. Every option starts
        /// at its field default, and any values arrive through the setters.
        /// </summary>
        public WebColumnStateDescription(){        
            
            
        }
                                
        #endregion
        
                                
        
        #region Description
                                                        
        /// <summary>
        /// Static type-level flag that mirrors the __marshalByValue entry in the metadata
        /// dictionary. Because it is static, all instances share it.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        
        /// <summary>
        /// ColumnState is the same short name as the metadata's __qualifiedNameTS entry. It is also
        /// the element alias in the Columns entry of the grid state info metadata.
        /// </summary>
        [DontObfuscate]
        private static string __marshalByValueAlias = "ColumnState";
                                        
        /// <summary>
        /// Returns the registration key. WebColumnStateDescriptionMetadata.Register passes this
        /// same WebColumnState string both to the constructor delegate and to the metadata
        /// registration, so renaming it here alone would leave them out of step. The property is
        /// virtual, so a subclass can report a different key.
        /// </summary>
        public virtual string Type {
            get
            {
                return "WebColumnState";
            }
        }
        
        #endregion
        
        #region Options
                
        /// <summary>
        /// Within this class each backing field is assigned only inside its own setter, which keeps
        /// every stored change paired with a MarkDirty call. Assigning a field directly would
        /// change the state without that call.
        /// </summary>
        private bool _pinned;
                
        /// <summary>
        /// There is no equality check, so assigning the value the property already holds still
        /// calls MarkDirty.
        /// </summary>
        [ClientName("pinned")]
        public bool Pinned {
            get{ 
                return this._pinned;
            }
            set {                
                this._pinned = value;
                this.MarkDirty("Pinned");                
            }
        }        
        private bool _sortable;
                
        /// <summary>
        /// The ClientName string is the camelCase form (sortable), while MarkDirty and the metadata
        /// key use the PascalCase C# name (Sortable). The same split holds for every option in this
        /// class.
        /// </summary>
        [ClientName("sortable")]
        public bool Sortable {
            get{ 
                return this._sortable;
            }
            set {                
                this._sortable = value;
                this.MarkDirty("Sortable");                
            }
        }        
        private bool _filterable;
                
        [ClientName("filterable")]
        public bool Filterable {
            get{ 
                return this._filterable;
            }
            set {                
                this._filterable = value;
                this.MarkDirty("Filterable");                
            }
        }        
        private bool _editable;
                
        [ClientName("editable")]
        public bool Editable {
            get{ 
                return this._editable;
            }
            set {                
                this._editable = value;
                this.MarkDirty("Editable");                
            }
        }        
        private bool _sortingIgnoreCase;
                
        /// <summary>
        /// Described as Boolean in the metadata, like SortingIgnoreCase's neighbour
        /// FilteringIgnoreCase. A new instance reports false for both until a setter runs.
        /// </summary>
        [ClientName("sortingIgnoreCase")]
        public bool SortingIgnoreCase {
            get{ 
                return this._sortingIgnoreCase;
            }
            set {                
                this._sortingIgnoreCase = value;
                this.MarkDirty("SortingIgnoreCase");                
            }
        }        
        private bool _filteringIgnoreCase;
                
        [ClientName("filteringIgnoreCase")]
        public bool FilteringIgnoreCase {
            get{ 
                return this._filteringIgnoreCase;
            }
            set {                
                this._filteringIgnoreCase = value;
                this.MarkDirty("FilteringIgnoreCase");                
            }
        }        
        private string _headerClasses;
                
        /// <summary>
        /// String options have no initializer, so they start as null rather than as an empty
        /// string. Null is stored and reported like any other value.
        /// </summary>
        [ClientName("headerClasses")]
        public string HeaderClasses {
            get{ 
                return this._headerClasses;
            }
            set {                
                this._headerClasses = value;
                this.MarkDirty("HeaderClasses");                
            }
        }        
        private string _headerGroupClasses;
                
        [ClientName("headerGroupClasses")]
        public string HeaderGroupClasses {
            get{ 
                return this._headerGroupClasses;
            }
            set {                
                this._headerGroupClasses = value;
                this.MarkDirty("HeaderGroupClasses");                
            }
        }        
        private string _maxWidth;
                
        /// <summary>
        /// Kept as a string and described as String in the metadata. Width, by contrast, is an
        /// untyped object.
        /// </summary>
        [ClientName("maxWidth")]
        public string MaxWidth {
            get{ 
                return this._maxWidth;
            }
            set {                
                this._maxWidth = value;
                this.MarkDirty("MaxWidth");                
            }
        }        
        private bool _groupable;
                
        [ClientName("groupable")]
        public bool Groupable {
            get{ 
                return this._groupable;
            }
            set {                
                this._groupable = value;
                this.MarkDirty("Groupable");                
            }
        }        
        private bool _hidden;
                
        [ClientName("hidden")]
        public bool Hidden {
            get{ 
                return this._hidden;
            }
            set {                
                this._hidden = value;
                this.MarkDirty("Hidden");                
            }
        }        
        private string _dataType;
                
        /// <summary>
        /// A plain string here, but the metadata describes it as an exported string type with a
        /// list of nine semicolon-separated names. The setter does not check the value against that
        /// list and stores any string, including null.
        /// </summary>
        [ClientName("dataType")]
        public string DataType {
            get{ 
                return this._dataType;
            }
            set {                
                this._dataType = value;
                this.MarkDirty("DataType");                
            }
        }        
        private bool _hasSummary;
                
        [ClientName("hasSummary")]
        public bool HasSummary {
            get{ 
                return this._hasSummary;
            }
            set {                
                this._hasSummary = value;
                this.MarkDirty("HasSummary");                
            }
        }        
        private string _field;
                
        [ClientName("field")]
        public string Field {
            get{ 
                return this._field;
            }
            set {                
                this._field = value;
                this.MarkDirty("Field");                
            }
        }        
        private object _width;
                
        /// <summary>
        /// Declared as object to match the Unknown entry in the metadata. The setter stores
        /// whatever it is given, null included, without any conversion.
        /// </summary>
        [ClientName("width")]
        public object Width {
            get{ 
                return this._width;
            }
            set {                
                this._width = value;
                this.MarkDirty("Width");                
            }
        }        
        private string _header;
                
        [ClientName("header")]
        public string Header {
            get{ 
                return this._header;
            }
            set {                
                this._header = value;
                this.MarkDirty("Header");                
            }
        }        
        private bool _resizable;
                
        [ClientName("resizable")]
        public bool Resizable {
            get{ 
                return this._resizable;
            }
            set {                
                this._resizable = value;
                this.MarkDirty("Resizable");                
            }
        }        
        private bool _searchable;
                
        [ClientName("searchable")]
        public bool Searchable {
            get{ 
                return this._searchable;
            }
            set {                
                this._searchable = value;
                this.MarkDirty("Searchable");                
            }
        }        
        private bool _columnGroup;
                
        /// <summary>
        /// ColumnGroup and ColumnLayout are independent Boolean flags, and nothing in this class
        /// checks them against each other.
        /// </summary>
        [ClientName("columnGroup")]
        public bool ColumnGroup {
            get{ 
                return this._columnGroup;
            }
            set {                
                this._columnGroup = value;
                this.MarkDirty("ColumnGroup");                
            }
        }        
        private bool _columnLayout;
                
        [ClientName("columnLayout")]
        public bool ColumnLayout {
            get{ 
                return this._columnLayout;
            }
            set {                
                this._columnLayout = value;
                this.MarkDirty("ColumnLayout");                
            }
        }        
        private double _rowStart;
                
        /// <summary>
        /// RowStart, RowEnd, ColStart and ColEnd are doubles described as Number:double. A position
        /// that was never set reads as 0, not as absent, and nothing here checks that a start is
        /// below its end.
        /// </summary>
        [ClientName("rowStart")]
        public double RowStart {
            get{ 
                return this._rowStart;
            }
            set {                
                this._rowStart = value;
                this.MarkDirty("RowStart");                
            }
        }        
        private double _rowEnd;
                
        [ClientName("rowEnd")]
        public double RowEnd {
            get{ 
                return this._rowEnd;
            }
            set {                
                this._rowEnd = value;
                this.MarkDirty("RowEnd");                
            }
        }        
        private double _colStart;
                
        [ClientName("colStart")]
        public double ColStart {
            get{ 
                return this._colStart;
            }
            set {                
                this._colStart = value;
                this.MarkDirty("ColStart");                
            }
        }        
        private double _colEnd;
                
        [ClientName("colEnd")]
        public double ColEnd {
            get{ 
                return this._colEnd;
            }
            set {                
                this._colEnd = value;
                this.MarkDirty("ColEnd");                
            }
        }        
        private object _parent;
                
        /// <summary>
        /// Untyped like Width and described as Unknown. It sits beside ParentKey, a plain string,
        /// and this class does not relate the two values to each other.
        /// </summary>
        [ClientName("parent")]
        public object Parent {
            get{ 
                return this._parent;
            }
            set {                
                this._parent = value;
                this.MarkDirty("Parent");                
            }
        }        
        private string _key;
                
        /// <summary>
        /// Key and ParentKey are separate strings with no validation. Any value, including null or
        /// a duplicate of another column's key, is stored as given.
        /// </summary>
        [ClientName("key")]
        public string Key {
            get{ 
                return this._key;
            }
            set {                
                this._key = value;
                this.MarkDirty("Key");                
            }
        }        
        private string _parentKey;
                
        [ClientName("parentKey")]
        public string ParentKey {
            get{ 
                return this._parentKey;
            }
            set {                
                this._parentKey = value;
                this.MarkDirty("ParentKey");                
            }
        }        
        private bool _disableHiding;
                
        /// <summary>
        /// Stored apart from Hidden. Setting DisableHiding does not change Hidden, and Hidden does
        /// not check DisableHiding.
        /// </summary>
        [ClientName("disableHiding")]
        public bool DisableHiding {
            get{ 
                return this._disableHiding;
            }
            set {                
                this._disableHiding = value;
                this.MarkDirty("DisableHiding");                
            }
        }        
        private bool _disablePinning;
                
        [ClientName("disablePinning")]
        public bool DisablePinning {
            get{ 
                return this._disablePinning;
            }
            set {                
                this._disablePinning = value;
                this.MarkDirty("DisablePinning");                
            }
        }        
        private bool _collapsible;
                
        /// <summary>
        /// Collapsible, Expanded and VisibleWhenCollapsed are separate flags with no cross-checks,
        /// so any combination can be stored and reported.
        /// </summary>
        [ClientName("collapsible")]
        public bool Collapsible {
            get{ 
                return this._collapsible;
            }
            set {                
                this._collapsible = value;
                this.MarkDirty("Collapsible");                
            }
        }        
        private bool _expanded;
                
        [ClientName("expanded")]
        public bool Expanded {
            get{ 
                return this._expanded;
            }
            set {                
                this._expanded = value;
                this.MarkDirty("Expanded");                
            }
        }        
        private bool _visibleWhenCollapsed;
                
        [ClientName("visibleWhenCollapsed")]
        public bool VisibleWhenCollapsed {
            get{ 
                return this._visibleWhenCollapsed;
            }
            set {                
                this._visibleWhenCollapsed = value;
                this.MarkDirty("VisibleWhenCollapsed");                
            }
        }        
        #endregion        
    }
}
