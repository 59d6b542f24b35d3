/*
 * Describes a grid's settings and its event-reference strings as one abstract object: each public
 * property has a private backing field, and the parameterless constructor leaves every field at
 * its default. Each setter stores the incoming value and then calls the inherited MarkDirty with
 * that property's own C# name. No old value is compared, so re-assigning an unchanged value is
 * still reported. Getters only return their field and never call MarkDirty. In this class each
 * ClientNameAttribute holds the property name with its first letter lowered. The string properties
 * from FilteringExpressionsTreeChangeRef to the end also carry NativePropertyAttribute.
 */
namespace Synetors.Controls.Description
{
    using Synetors;
    using System;
    using System.ComponentModel;
    using System.Windows;
    
    /// <summary>
    /// Abstract, so only derived descriptions are created. The constructor assigns nothing, so a
    /// new instance starts with every double at 0 and every bool false. Every string, array, object
    /// and nested description starts null until its setter runs.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
    [System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public abstract class WebGridBaseDirectiveDescription : Description
    {
        
        /// <summary>
        /// Each backing field here is private and is touched only by its matching property in this
        /// class. Writing a field directly from new code in this class would skip the MarkDirty
        /// call that the setter makes.
        /// </summary>
        private double _snackbarDisplayTime;
        
        /// <summary>
        /// Defaults to false. A caller that sets false on a fresh instance still causes a MarkDirty
        /// call, even though the stored value does not change.
        /// </summary>
        private bool _autoGenerate;
        
        /// <summary>
        /// Holds whatever array reference the setter receives, with no copy. Elements changed later
        /// through that same reference are visible through the getter but produce no MarkDirty
        /// call.
        /// </summary>
        private string[] _autoGenerateExclude;

        private bool _moving;

        private string _emptyGridTemplateRef;

        private string _addRowEmptyTemplateRef;

        private string _loadingGridTemplateRef;

        private double _summaryRowHeight;

        /// <summary>
        /// Nested description held by reference. Only replacing the whole object through
        /// DataCloneStrategy is reported.
        /// </summary>
        private WebDataCloneStrategyDescription _dataCloneStrategy;

        private WebClipboardOptionsDescription _clipboardOptions;

        private string _rowClassesRef;
        
        private string _rowStylesRef;
        
        private string _primaryKey;

        /// <summary>
        /// Kept apart from _actualColumnList although both hold WebColumnDescription arrays.
        /// Neither field is derived from the other anywhere in this class.
        /// </summary>
        private WebColumnDescription[] _columnList;

        private WebActionStripDescription[] _actionStripComponents;

        private string _dragGhostCustomTemplateRef;
        
        private string _rowEditTextTemplateRef;
        
        private string _rowAddTextTemplateRef;
        
        private string _rowEditActionsTemplateRef;
        
        private string _rowExpandedIndicatorTemplateRef;
        
        private string _rowCollapsedIndicatorTemplateRef;
        
        private string _headerExpandedIndicatorTemplateRef;
        
        private string _headerCollapsedIndicatorTemplateRef;
        
        private string _excelStyleHeaderIconTemplateRef;
        
        private string _sortAscendingHeaderIconTemplateRef;
        
        private string _sortDescendingHeaderIconTemplateRef;
        
        private string _sortHeaderIconTemplateRef;
        
        private WebGridToolbarDescription[] _toolbar;

        private WebPaginatorDescription[] _paginationComponents;

        private string _resourceStringsRef;
        
        private string _filteringLogic;

        private WebFilteringExpressionsTreeDescription _filteringExpressionsTree;

        private WebFilteringExpressionsTreeDescription _advancedFilteringExpressionsTree;

        private string _locale;
        
        private string _pagingMode;

        private bool _hideRowSelectors;

        private bool _rowDraggable;
        
        private string _validationTrigger;

        private bool _rowEditable;
        
        /// <summary>
        /// Height, width and column width are kept as strings, while row and summary-row heights
        /// are doubles. A value such as "100%" can be stored here without any parsing.
        /// </summary>
        private string _height;
        
        private string _width;

        private double _rowHeight;
        
        private string _columnWidth;
        
        private string _emptyGridMessage;

        private bool _isLoading;

        private bool _shouldGenerate;
        
        private string _emptyFilteredGridMessage;

        private WebPinningConfigDescription _pinning;

        private bool _allowFiltering;

        private bool _allowAdvancedFiltering;
        
        private string _filterMode;
        
        private string _summaryPosition;
        
        private string _summaryCalculationMode;

        private bool _showSummaryOnCollapse;

        private WebFilteringStrategyDescription _filterStrategy;

        private WebGridSortingStrategyDescription _sortStrategy;

        private WebSortingOptionsDescription _sortingOptions;

        /// <summary>
        /// Elements are typed object, so rows of any shape can be stored. No element is inspected
        /// or type-checked in this class.
        /// </summary>
        private object[] _selectedRows;
        
        private string _headSelectorTemplateRef;
        
        private string _rowSelectorTemplateRef;
        
        private string _dragIndicatorIconTemplateRef;

        private WebSortingExpressionDescription[] _sortingExpressions;

        private bool _batchEditing;
        
        private string _cellSelection;
        
        private string _cellMergeMode;
        
        private string _rowSelection;
        
        private string _columnSelection;

        /// <summary>
        /// Typed object with no constraint. ExpansionStates returns exactly the reference that was
        /// last assigned.
        /// </summary>
        private object _expansionStates;

        private WebOverlayOutletDirectiveDescription _outlet;

        /// <summary>
        /// Stored as a double rather than an integer, so a fractional value such as 12.5 is kept as
        /// is. Nothing here rounds it, clamps it or checks it against the length of any array.
        /// </summary>
        private double _totalRecords;

        private bool _selectRowOnClick;

        private WebColumnDescription[] _actualColumnList;

        private WebGridStateDescription[] _stateComponents;

        /// <summary>
        /// From here on, each backing field drops the Ref suffix that its property and MarkDirty
        /// key carry. For example, _cellClick backs CellClickRef and is reported as "CellClickRef".
        /// Search by property name, not field name, when tracing which key a change produced.
        /// </summary>
        private string _filteringExpressionsTreeChange;

        private string _advancedFilteringExpressionsTreeChange;

        private string _gridScroll;

        private string _cellClick;

        private string _rowClick;

        private string _formGroupCreated;

        private string _validationStatusChange;

        private string _selected;
        
        private string _rowSelectionChanging;
        
        private string _columnSelectionChanging;
        
        private string _columnPin;
        
        private string _columnPinned;
        
        private string _cellEditEnter;
        
        private string _cellEditExit;
        
        private string _cellEdit;
        
        private string _cellEditDone;
        
        private string _rowEditEnter;
        
        private string _rowEdit;
        
        private string _rowEditDone;
        
        private string _rowEditExit;

        private string _columnInit;
        
        private string _columnsAutogenerated;
        
        private string _sorting;
        
        private string _sortingDone;
        
        private string _filtering;
        
        private string _filteringDone;
        
        private string _rowAdded;
        
        private string _rowDeleted;
        
        private string _rowDelete;
        
        private string _rowAdd;
        
        private string _columnResized;
        
        private string _contextMenu;
        
        private string _doubleClick;
        
        private string _columnVisibilityChanging;
        
        private string _columnVisibilityChanged;
        
        private string _columnMovingStart;
        
        private string _columnMoving;
        
        private string _columnMovingEnd;
        
        private string _gridKeydown;
        
        private string _rowDragStart;
        
        private string _rowDragEnd;
        
        private string _gridCopy;
        
        private string _expansionStatesChange;
        
        private string _selectedRowsChange;
        
        private string _childrenResolved;
        
        private string _rowToggle;
        
        private string _rowPinning;
        
        private string _rowPinned;

        private string _activeNodeChange;

        private string _sortingExpressionsChange;
        
        private string _toolbarExporting;
        
        private string _rangeSelected;
        
        private string _rendered;
        
        private string _dataChanging;
        
        private string _dataChanged;
        
        /// <summary>
        /// Virtual, so a derived description can return its own string. This implementation returns
        /// a constant and reads no field, so no setter changes its result.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebGridBaseDirective";
            }
        }
        
        /// <summary>
        /// Calls no setter, so constructing an instance makes no MarkDirty call from this class.
        /// Only assignments made after construction are reported.
        /// </summary>
        public WebGridBaseDirectiveDescription()
        {
        }
        
        /// <summary>
        /// The client name is camel-cased while the MarkDirty key is Pascal-cased. Setting 3000
        /// here stores 3000 and reports "SnackbarDisplayTime", not the attribute's
        /// "snackbarDisplayTime".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("snackbarDisplayTime")]
        public double SnackbarDisplayTime
        {
            get
            {
                return this._snackbarDisplayTime;
            }
            set
            {
                // The field is written before MarkDirty runs, so any read back through the getter
                // during that call already sees the new value.
                this._snackbarDisplayTime = value;
                // No equality check comes first. Assigning 3000 twice in a row produces two
                // MarkDirty calls with the same key.
                this.MarkDirty("SnackbarDisplayTime");
            }
        }
        
        /// <summary>
        /// A plain flag stored independently of ShouldGenerate and AutoGenerateExclude. Setting it
        /// neither clears nor reads either of them.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("autoGenerate")]
        public bool AutoGenerate
        {
            get
            {
                return this._autoGenerate;
            }
            set
            {
                this._autoGenerate = value;
                this.MarkDirty("AutoGenerate");
            }
        }
        
        /// <summary>
        /// Null, an empty array or an array with repeated names are all stored without checks.
        /// Replacing the array is the only way a change here reaches MarkDirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("autoGenerateExclude")]
        public string[] AutoGenerateExclude
        {
            get
            {
                return this._autoGenerateExclude;
            }
            set
            {
                // The reference is assigned as given. If the caller keeps and edits the same array
                // afterward, the getter reflects the edit, but no key is reported for it.
                this._autoGenerateExclude = value;
                this.MarkDirty("AutoGenerateExclude");
            }
        }

        /// <summary>
        /// Defaults to false. The setter reports "Moving" for every assignment, whether or not the
        /// value differs from the current one.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("moving")]
        public bool Moving
        {
            get
            {
                return this._moving;
            }
            set
            {
                this._moving = value;
                this.MarkDirty("Moving");
            }
        }
        
        /// <summary>
        /// The string is stored untouched, with no trimming, validation or lookup, so a reference
        /// that matches nothing is accepted.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("emptyGridTemplateRef")]
        public string EmptyGridTemplateRef
        {
            get
            {
                return this._emptyGridTemplateRef;
            }
            set
            {
                this._emptyGridTemplateRef = value;
                this.MarkDirty("EmptyGridTemplateRef");
            }
        }
        
        /// <summary>
        /// Independent of EmptyGridTemplateRef and LoadingGridTemplateRef. Setting one of the three
        /// leaves the other two as they were.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("addRowEmptyTemplateRef")]
        public string AddRowEmptyTemplateRef
        {
            get
            {
                return this._addRowEmptyTemplateRef;
            }
            set
            {
                this._addRowEmptyTemplateRef = value;
                this.MarkDirty("AddRowEmptyTemplateRef");
            }
        }
        
        /// <summary>
        /// Another free string reference. A null assignment is stored and reported the same way as
        /// any other value.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("loadingGridTemplateRef")]
        public string LoadingGridTemplateRef
        {
            get
            {
                return this._loadingGridTemplateRef;
            }
            set
            {
                this._loadingGridTemplateRef = value;
                this.MarkDirty("LoadingGridTemplateRef");
            }
        }
        
        /// <summary>
        /// Any double is accepted here, including negative values, NaN and infinity; the setter
        /// neither clamps nor rejects them. Until set, the value is 0.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("summaryRowHeight")]
        public double SummaryRowHeight
        {
            get
            {
                return this._summaryRowHeight;
            }
            set
            {
                // Stores the number first, then reports "SummaryRowHeight". This is the key
                // MarkDirty receives, not the client name "summaryRowHeight".
                this._summaryRowHeight = value;
                this.MarkDirty("SummaryRowHeight");
            }
        }
        
        /// <summary>
        /// Holds a nested description by reference. Changing properties on that object later does
        /// not pass through this setter, so only reassigning DataCloneStrategy reports
        /// "DataCloneStrategy".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dataCloneStrategy")]
        public WebDataCloneStrategyDescription DataCloneStrategy
        {
            get
            {
                return this._dataCloneStrategy;
            }
            set
            {
                this._dataCloneStrategy = value;
                this.MarkDirty("DataCloneStrategy");
            }
        }
        
        /// <summary>
        /// Has the same reference behaviour as DataCloneStrategy. Assigning null is allowed and is
        /// reported like any other value.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("clipboardOptions")]
        public WebClipboardOptionsDescription ClipboardOptions
        {
            get
            {
                return this._clipboardOptions;
            }
            set
            {
                this._clipboardOptions = value;
                this.MarkDirty("ClipboardOptions");
            }
        }
        
        /// <summary>
        /// RowClassesRef and RowStylesRef are separate strings. Setting one never fills in or
        /// clears the other.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowClassesRef")]
        public string RowClassesRef
        {
            get
            {
                return this._rowClassesRef;
            }
            set
            {
                this._rowClassesRef = value;
                this.MarkDirty("RowClassesRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim. The class does not check that the referenced name exists anywhere.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowStylesRef")]
        public string RowStylesRef
        {
            get
            {
                return this._rowStylesRef;
            }
            set
            {
                this._rowStylesRef = value;
                this.MarkDirty("RowStylesRef");
            }
        }
        
        /// <summary>
        /// A single string stored without checks. It is not compared with ColumnList, so a key that
        /// names no listed column is still accepted.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("primaryKey")]
        public string PrimaryKey
        {
            get
            {
                return this._primaryKey;
            }
            set
            {
                this._primaryKey = value;
                this.MarkDirty("PrimaryKey");
            }
        }
        
        /// <summary>
        /// The array reference is stored as given. Assigning it does not update ActualColumnList,
        /// which has its own field and its own "ActualColumnList" key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("columnList")]
        public WebColumnDescription[] ColumnList
        {
            get
            {
                return this._columnList;
            }
            set
            {
                this._columnList = value;
                this.MarkDirty("ColumnList");
            }
        }
        
        /// <summary>
        /// An array of nested descriptions. Null entries and an empty array are both accepted, and
        /// only replacing the array reference is reported.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("actionStripComponents")]
        public WebActionStripDescription[] ActionStripComponents
        {
            get
            {
                return this._actionStripComponents;
            }
            set
            {
                this._actionStripComponents = value;
                this.MarkDirty("ActionStripComponents");
            }
        }
        
        /// <summary>
        /// Stored and reported like the other template references; no reference is resolved here.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dragGhostCustomTemplateRef")]
        public string DragGhostCustomTemplateRef
        {
            get
            {
                return this._dragGhostCustomTemplateRef;
            }
            set
            {
                this._dragGhostCustomTemplateRef = value;
                this.MarkDirty("DragGhostCustomTemplateRef");
            }
        }
        
        /// <summary>
        /// RowEditTextTemplateRef, RowAddTextTemplateRef and RowEditActionsTemplateRef are three
        /// independent fields. Each reports only its own name when set.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditTextTemplateRef")]
        public string RowEditTextTemplateRef
        {
            get
            {
                return this._rowEditTextTemplateRef;
            }
            set
            {
                this._rowEditTextTemplateRef = value;
                this.MarkDirty("RowEditTextTemplateRef");
            }
        }
        
        /// <summary>
        /// Independent of RowEditTextTemplateRef. Leaving this null does not make it fall back to
        /// that value anywhere in this class.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowAddTextTemplateRef")]
        public string RowAddTextTemplateRef
        {
            get
            {
                return this._rowAddTextTemplateRef;
            }
            set
            {
                this._rowAddTextTemplateRef = value;
                this.MarkDirty("RowAddTextTemplateRef");
            }
        }
        
        /// <summary>
        /// A free string. Setting it does not depend on RowEditable or BatchEditing, which are
        /// stored separately.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditActionsTemplateRef")]
        public string RowEditActionsTemplateRef
        {
            get
            {
                return this._rowEditActionsTemplateRef;
            }
            set
            {
                this._rowEditActionsTemplateRef = value;
                this.MarkDirty("RowEditActionsTemplateRef");
            }
        }
        
        /// <summary>
        /// The four indicator template properties that start here (row expanded, row collapsed,
        /// header expanded, header collapsed) are independent. Setting one neither reads nor clears
        /// the others.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowExpandedIndicatorTemplateRef")]
        public string RowExpandedIndicatorTemplateRef
        {
            get
            {
                return this._rowExpandedIndicatorTemplateRef;
            }
            set
            {
                this._rowExpandedIndicatorTemplateRef = value;
                this.MarkDirty("RowExpandedIndicatorTemplateRef");
            }
        }
        
        /// <summary>
        /// Paired by name with RowExpandedIndicatorTemplateRef, but only this field changes when it
        /// is set.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowCollapsedIndicatorTemplateRef")]
        public string RowCollapsedIndicatorTemplateRef
        {
            get
            {
                return this._rowCollapsedIndicatorTemplateRef;
            }
            set
            {
                this._rowCollapsedIndicatorTemplateRef = value;
                this.MarkDirty("RowCollapsedIndicatorTemplateRef");
            }
        }
        
        /// <summary>
        /// Same pattern as the row indicators, with its own field and its own
        /// "HeaderExpandedIndicatorTemplateRef" key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("headerExpandedIndicatorTemplateRef")]
        public string HeaderExpandedIndicatorTemplateRef
        {
            get
            {
                return this._headerExpandedIndicatorTemplateRef;
            }
            set
            {
                this._headerExpandedIndicatorTemplateRef = value;
                this.MarkDirty("HeaderExpandedIndicatorTemplateRef");
            }
        }
        
        /// <summary>
        /// Independent of HeaderExpandedIndicatorTemplateRef. A null here is stored as null with no
        /// substitution.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("headerCollapsedIndicatorTemplateRef")]
        public string HeaderCollapsedIndicatorTemplateRef
        {
            get
            {
                return this._headerCollapsedIndicatorTemplateRef;
            }
            set
            {
                this._headerCollapsedIndicatorTemplateRef = value;
                this.MarkDirty("HeaderCollapsedIndicatorTemplateRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim, like the other header icon references that follow.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("excelStyleHeaderIconTemplateRef")]
        public string ExcelStyleHeaderIconTemplateRef
        {
            get
            {
                return this._excelStyleHeaderIconTemplateRef;
            }
            set
            {
                this._excelStyleHeaderIconTemplateRef = value;
                this.MarkDirty("ExcelStyleHeaderIconTemplateRef");
            }
        }
        
        /// <summary>
        /// The ascending, descending and general sort icon references are three separate fields.
        /// Nothing here falls back from one to another when one is null.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sortAscendingHeaderIconTemplateRef")]
        public string SortAscendingHeaderIconTemplateRef
        {
            get
            {
                return this._sortAscendingHeaderIconTemplateRef;
            }
            set
            {
                this._sortAscendingHeaderIconTemplateRef = value;
                this.MarkDirty("SortAscendingHeaderIconTemplateRef");
            }
        }
        
        /// <summary>
        /// Reports "SortDescendingHeaderIconTemplateRef" on every assignment, including
        /// re-assigning the current value.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sortDescendingHeaderIconTemplateRef")]
        public string SortDescendingHeaderIconTemplateRef
        {
            get
            {
                return this._sortDescendingHeaderIconTemplateRef;
            }
            set
            {
                this._sortDescendingHeaderIconTemplateRef = value;
                this.MarkDirty("SortDescendingHeaderIconTemplateRef");
            }
        }
        
        /// <summary>
        /// Independent of the ascending and descending icon references above. Setting it leaves
        /// both of them unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sortHeaderIconTemplateRef")]
        public string SortHeaderIconTemplateRef
        {
            get
            {
                return this._sortHeaderIconTemplateRef;
            }
            set
            {
                this._sortHeaderIconTemplateRef = value;
                this.MarkDirty("SortHeaderIconTemplateRef");
            }
        }

        /// <summary>
        /// Declared as an array of toolbar descriptions, so zero, one or several entries can be
        /// stored. The class does not limit the count.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("toolbar")]
        public WebGridToolbarDescription[] Toolbar
        {
            get
            {
                return this._toolbar;
            }
            set
            {
                this._toolbar = value;
                this.MarkDirty("Toolbar");
            }
        }

        /// <summary>
        /// Like Toolbar, an array with no length limit, stored by reference and reported only when
        /// the whole array is replaced.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("paginationComponents")]
        public WebPaginatorDescription[] PaginationComponents
        {
            get
            {
                return this._paginationComponents;
            }
            set
            {
                this._paginationComponents = value;
                this.MarkDirty("PaginationComponents");
            }
        }
        
        /// <summary>
        /// A single string reference, stored without lookup and reported as "ResourceStringsRef".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("resourceStringsRef")]
        public string ResourceStringsRef
        {
            get
            {
                return this._resourceStringsRef;
            }
            set
            {
                this._resourceStringsRef = value;
                this.MarkDirty("ResourceStringsRef");
            }
        }
        
        /// <summary>
        /// A free-form string with no list of accepted values, so a misspelt value is stored and
        /// reported like a valid one.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("filteringLogic")]
        public string FilteringLogic
        {
            get
            {
                return this._filteringLogic;
            }
            set
            {
                this._filteringLogic = value;
                this.MarkDirty("FilteringLogic");
            }
        }
        
        /// <summary>
        /// FilteringExpressionsTree and AdvancedFilteringExpressionsTree share a type but are
        /// distinct fields. One can be set while the other stays null, and neither is ever copied
        /// into the other.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("filteringExpressionsTree")]
        public WebFilteringExpressionsTreeDescription FilteringExpressionsTree
        {
            get
            {
                return this._filteringExpressionsTree;
            }
            set
            {
                this._filteringExpressionsTree = value;
                this.MarkDirty("FilteringExpressionsTree");
            }
        }
        
        /// <summary>
        /// Not tied to AllowAdvancedFiltering in this class. A tree can be assigned here while that
        /// flag is still false.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("advancedFilteringExpressionsTree")]
        public WebFilteringExpressionsTreeDescription AdvancedFilteringExpressionsTree
        {
            get
            {
                return this._advancedFilteringExpressionsTree;
            }
            set
            {
                this._advancedFilteringExpressionsTree = value;
                this.MarkDirty("AdvancedFilteringExpressionsTree");
            }
        }

        /// <summary>
        /// A free string with no format check. It does not change how any other property here is
        /// stored.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("locale")]
        public string Locale
        {
            get
            {
                return this._locale;
            }
            set
            {
                this._locale = value;
                this.MarkDirty("Locale");
            }
        }
        
        /// <summary>
        /// A free-form string mode. No enum or validation constrains it, so any value is stored and
        /// then reported as "PagingMode".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("pagingMode")]
        public string PagingMode
        {
            get
            {
                return this._pagingMode;
            }
            set
            {
                this._pagingMode = value;
                this.MarkDirty("PagingMode");
            }
        }

        /// <summary>
        /// A flag independent of RowSelection. Hiding selectors here does not alter the stored
        /// selection mode.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("hideRowSelectors")]
        public bool HideRowSelectors
        {
            get
            {
                return this._hideRowSelectors;
            }
            set
            {
                this._hideRowSelectors = value;
                this.MarkDirty("HideRowSelectors");
            }
        }

        /// <summary>
        /// Stored separately from Moving and from the drag template references. Setting it affects
        /// only this field.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowDraggable")]
        public bool RowDraggable
        {
            get
            {
                return this._rowDraggable;
            }
            set
            {
                this._rowDraggable = value;
                this.MarkDirty("RowDraggable");
            }
        }
        
        /// <summary>
        /// A free-form string, stored and reported without checking its value.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("validationTrigger")]
        public string ValidationTrigger
        {
            get
            {
                return this._validationTrigger;
            }
            set
            {
                this._validationTrigger = value;
                this.MarkDirty("ValidationTrigger");
            }
        }

        /// <summary>
        /// Independent of BatchEditing; both flags can be true at once because nothing here couples
        /// them.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditable")]
        public bool RowEditable
        {
            get
            {
                return this._rowEditable;
            }
            set
            {
                this._rowEditable = value;
                this.MarkDirty("RowEditable");
            }
        }
        
        /// <summary>
        /// A string, so units or percentages can be stored as written; no parsing or conversion
        /// happens here.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("height")]
        public string Height
        {
            get
            {
                return this._height;
            }
            set
            {
                this._height = value;
                this.MarkDirty("Height");
            }
        }
        
        /// <summary>
        /// Like Height, a free string. The two are independent and each reports only its own name.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("width")]
        public string Width
        {
            get
            {
                return this._width;
            }
            set
            {
                this._width = value;
                this.MarkDirty("Width");
            }
        }

        /// <summary>
        /// A double, unlike the string Height. A value such as 50 is stored as 50.0, and the setter
        /// does not validate it.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowHeight")]
        public double RowHeight
        {
            get
            {
                return this._rowHeight;
            }
            set
            {
                this._rowHeight = value;
                this.MarkDirty("RowHeight");
            }
        }
        
        /// <summary>
        /// A string, which can differ from each column's own settings because this class never
        /// reconciles the two.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("columnWidth")]
        public string ColumnWidth
        {
            get
            {
                return this._columnWidth;
            }
            set
            {
                this._columnWidth = value;
                this.MarkDirty("ColumnWidth");
            }
        }
        
        /// <summary>
        /// EmptyGridMessage and EmptyFilteredGridMessage are separate strings. Leaving the filtered
        /// message null does not make it use this one anywhere in this class.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("emptyGridMessage")]
        public string EmptyGridMessage
        {
            get
            {
                return this._emptyGridMessage;
            }
            set
            {
                this._emptyGridMessage = value;
                this.MarkDirty("EmptyGridMessage");
            }
        }

        /// <summary>
        /// A flag with default false. It is stored independently of LoadingGridTemplateRef.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("isLoading")]
        public bool IsLoading
        {
            get
            {
                return this._isLoading;
            }
            set
            {
                this._isLoading = value;
                this.MarkDirty("IsLoading");
            }
        }

        /// <summary>
        /// A flag separate from AutoGenerate. Setting one leaves the other unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("shouldGenerate")]
        public bool ShouldGenerate
        {
            get
            {
                return this._shouldGenerate;
            }
            set
            {
                this._shouldGenerate = value;
                this.MarkDirty("ShouldGenerate");
            }
        }
        
        /// <summary>
        /// A free string, stored and reported as "EmptyFilteredGridMessage" regardless of
        /// AllowFiltering.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("emptyFilteredGridMessage")]
        public string EmptyFilteredGridMessage
        {
            get
            {
                return this._emptyFilteredGridMessage;
            }
            set
            {
                this._emptyFilteredGridMessage = value;
                this.MarkDirty("EmptyFilteredGridMessage");
            }
        }

        /// <summary>
        /// A nested description held by reference; later edits to its members are not reported
        /// through this setter.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("pinning")]
        public WebPinningConfigDescription Pinning
        {
            get
            {
                return this._pinning;
            }
            set
            {
                this._pinning = value;
                this.MarkDirty("Pinning");
            }
        }
        
        /// <summary>
        /// AllowFiltering and AllowAdvancedFiltering are two independent flags. Setting either one
        /// leaves FilterMode, FilterStrategy and the expression trees unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("allowFiltering")]
        public bool AllowFiltering
        {
            get
            {
                return this._allowFiltering;
            }
            set
            {
                this._allowFiltering = value;
                this.MarkDirty("AllowFiltering");
            }
        }
        
        /// <summary>
        /// Defaults to false. It is stored separately from AllowFiltering, so the two can disagree.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("allowAdvancedFiltering")]
        public bool AllowAdvancedFiltering
        {
            get
            {
                return this._allowAdvancedFiltering;
            }
            set
            {
                this._allowAdvancedFiltering = value;
                this.MarkDirty("AllowAdvancedFiltering");
            }
        }
        
        /// <summary>
        /// A free-form mode string with no validation. A misspelt value is accepted and reported.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("filterMode")]
        public string FilterMode
        {
            get
            {
                return this._filterMode;
            }
            set
            {
                this._filterMode = value;
                this.MarkDirty("FilterMode");
            }
        }
        
        /// <summary>
        /// A free-form string. SummaryPosition and SummaryCalculationMode are stored independently
        /// of each other and of SummaryRowHeight.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("summaryPosition")]
        public string SummaryPosition
        {
            get
            {
                return this._summaryPosition;
            }
            set
            {
                this._summaryPosition = value;
                this.MarkDirty("SummaryPosition");
            }
        }
        
        /// <summary>
        /// A free-form string, stored without any check against a list of allowed modes.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("summaryCalculationMode")]
        public string SummaryCalculationMode
        {
            get
            {
                return this._summaryCalculationMode;
            }
            set
            {
                this._summaryCalculationMode = value;
                this.MarkDirty("SummaryCalculationMode");
            }
        }
        
        /// <summary>
        /// A flag with default false, reported as "ShowSummaryOnCollapse" on each assignment.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("showSummaryOnCollapse")]
        public bool ShowSummaryOnCollapse
        {
            get
            {
                return this._showSummaryOnCollapse;
            }
            set
            {
                this._showSummaryOnCollapse = value;
                this.MarkDirty("ShowSummaryOnCollapse");
            }
        }

        /// <summary>
        /// A nested strategy description held by reference. A null value is allowed and is reported
        /// like any other.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("filterStrategy")]
        public WebFilteringStrategyDescription FilterStrategy
        {
            get
            {
                return this._filterStrategy;
            }
            set
            {
                this._filterStrategy = value;
                this.MarkDirty("FilterStrategy");
            }
        }

        /// <summary>
        /// Kept separate from FilterStrategy and SortingOptions. Each strategy or option object has
        /// its own field and key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sortStrategy")]
        public WebGridSortingStrategyDescription SortStrategy
        {
            get
            {
                return this._sortStrategy;
            }
            set
            {
                this._sortStrategy = value;
                this.MarkDirty("SortStrategy");
            }
        }

        /// <summary>
        /// Holds the options object by reference. Reassigning it is the only way a change here
        /// reaches MarkDirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sortingOptions")]
        public WebSortingOptionsDescription SortingOptions
        {
            get
            {
                return this._sortingOptions;
            }
            set
            {
                this._sortingOptions = value;
                this.MarkDirty("SortingOptions");
            }
        }
        
        /// <summary>
        /// An object array with no type or duplicate check, so the same row can appear twice.
        /// SelectedRowsChangeRef is a separate string and does not change when this is set.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("selectedRows")]
        public object[] SelectedRows
        {
            get
            {
                return this._selectedRows;
            }
            set
            {
                this._selectedRows = value;
                this.MarkDirty("SelectedRows");
            }
        }
        
        /// <summary>
        /// HeadSelectorTemplateRef and RowSelectorTemplateRef are independent strings, and neither
        /// one depends on HideRowSelectors.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("headSelectorTemplateRef")]
        public string HeadSelectorTemplateRef
        {
            get
            {
                return this._headSelectorTemplateRef;
            }
            set
            {
                this._headSelectorTemplateRef = value;
                this.MarkDirty("HeadSelectorTemplateRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim and reported as "RowSelectorTemplateRef".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowSelectorTemplateRef")]
        public string RowSelectorTemplateRef
        {
            get
            {
                return this._rowSelectorTemplateRef;
            }
            set
            {
                this._rowSelectorTemplateRef = value;
                this.MarkDirty("RowSelectorTemplateRef");
            }
        }
        
        /// <summary>
        /// A free string, independent of DragGhostCustomTemplateRef and RowDraggable.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dragIndicatorIconTemplateRef")]
        public string DragIndicatorIconTemplateRef
        {
            get
            {
                return this._dragIndicatorIconTemplateRef;
            }
            set
            {
                this._dragIndicatorIconTemplateRef = value;
                this.MarkDirty("DragIndicatorIconTemplateRef");
            }
        }

        /// <summary>
        /// An array of sort expressions stored by reference. Setting it does not touch
        /// SortingExpressionsChangeRef, which has its own field and key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("sortingExpressions")]
        public WebSortingExpressionDescription[] SortingExpressions
        {
            get
            {
                return this._sortingExpressions;
            }
            set
            {
                this._sortingExpressions = value;
                this.MarkDirty("SortingExpressions");
            }
        }

        /// <summary>
        /// A flag with default false. It is stored independently of RowEditable and of the edit
        /// event references.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("batchEditing")]
        public bool BatchEditing
        {
            get
            {
                return this._batchEditing;
            }
            set
            {
                this._batchEditing = value;
                this.MarkDirty("BatchEditing");
            }
        }
        
        /// <summary>
        /// A free-form mode string. CellSelection, CellMergeMode, RowSelection and ColumnSelection
        /// are four unrelated fields with no shared validation.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("cellSelection")]
        public string CellSelection
        {
            get
            {
                return this._cellSelection;
            }
            set
            {
                this._cellSelection = value;
                this.MarkDirty("CellSelection");
            }
        }
        
        /// <summary>
        /// A free-form string, stored as given and reported as "CellMergeMode".
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("cellMergeMode")]
        public string CellMergeMode
        {
            get
            {
                return this._cellMergeMode;
            }
            set
            {
                this._cellMergeMode = value;
                this.MarkDirty("CellMergeMode");
            }
        }
        
        /// <summary>
        /// A mode string with no check against HideRowSelectors or SelectRowOnClick.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowSelection")]
        public string RowSelection
        {
            get
            {
                return this._rowSelection;
            }
            set
            {
                this._rowSelection = value;
                this.MarkDirty("RowSelection");
            }
        }
        
        /// <summary>
        /// Stored and reported independently of RowSelection.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("columnSelection")]
        public string ColumnSelection
        {
            get
            {
                return this._columnSelection;
            }
            set
            {
                this._columnSelection = value;
                this.MarkDirty("ColumnSelection");
            }
        }

        /// <summary>
        /// Typed object, so any value, including null, is stored unchanged. Setting it does not
        /// touch ExpansionStatesChangeRef.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("expansionStates")]
        public object ExpansionStates
        {
            get
            {
                return this._expansionStates;
            }
            set
            {
                this._expansionStates = value;
                this.MarkDirty("ExpansionStates");
            }
        }

        /// <summary>
        /// A nested description held by reference, reported only when the reference itself is
        /// replaced.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("outlet")]
        public WebOverlayOutletDirectiveDescription Outlet
        {
            get
            {
                return this._outlet;
            }
            set
            {
                this._outlet = value;
                this.MarkDirty("Outlet");
            }
        }

        /// <summary>
        /// Accepts any double, including 0 or a negative value, without a check.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("totalRecords")]
        public double TotalRecords
        {
            get
            {
                return this._totalRecords;
            }
            set
            {
                this._totalRecords = value;
                this.MarkDirty("TotalRecords");
            }
        }

        /// <summary>
        /// A flag independent of RowSelection. Setting it leaves that mode string as it was.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("selectRowOnClick")]
        public bool SelectRowOnClick
        {
            get
            {
                return this._selectRowOnClick;
            }
            set
            {
                this._selectRowOnClick = value;
                this.MarkDirty("SelectRowOnClick");
            }
        }

        /// <summary>
        /// Stored apart from ColumnList. Assigning either one never rebuilds or copies into the
        /// other.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("actualColumnList")]
        public WebColumnDescription[] ActualColumnList
        {
            get
            {
                return this._actualColumnList;
            }
            set
            {
                this._actualColumnList = value;
                this.MarkDirty("ActualColumnList");
            }
        }

        /// <summary>
        /// An array of nested state descriptions, stored by reference and reported only when
        /// replaced as a whole.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("stateComponents")]
        public WebGridStateDescription[] StateComponents
        {
            get
            {
                return this._stateComponents;
            }
            set
            {
                this._stateComponents = value;
                this.MarkDirty("StateComponents");
            }
        }

        /// <summary>
        /// The properties from here to the end hold reference strings. Their field names drop the
        /// Ref suffix, but both the client name and the MarkDirty key keep it.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("filteringExpressionsTreeChangeRef")]
        public string FilteringExpressionsTreeChangeRef
        {
            get
            {
                return this._filteringExpressionsTreeChange;
            }
            set
            {
                // Writes _filteringExpressionsTreeChange but reports
                // "FilteringExpressionsTreeChangeRef". This follows the file's rule that the
                // reported key equals the property name, not the field name.
                this._filteringExpressionsTreeChange = value;
                this.MarkDirty("FilteringExpressionsTreeChangeRef");
            }
        }
        
        /// <summary>
        /// Independent of FilteringExpressionsTreeChangeRef. Setting one reference leaves the other
        /// null if it was never assigned.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("advancedFilteringExpressionsTreeChangeRef")]
        public string AdvancedFilteringExpressionsTreeChangeRef
        {
            get
            {
                return this._advancedFilteringExpressionsTreeChange;
            }
            set
            {
                this._advancedFilteringExpressionsTreeChange = value;
                this.MarkDirty("AdvancedFilteringExpressionsTreeChangeRef");
            }
        }
        
        /// <summary>
        /// Backed by _gridScroll. The key passed to MarkDirty is "GridScrollRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("gridScrollRef")]
        public string GridScrollRef
        {
            get
            {
                return this._gridScroll;
            }
            set
            {
                this._gridScroll = value;
                this.MarkDirty("GridScrollRef");
            }
        }
        
        /// <summary>
        /// CellClickRef and RowClickRef are separate fields. A value set for one is never used for
        /// the other here.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("cellClickRef")]
        public string CellClickRef
        {
            get
            {
                return this._cellClick;
            }
            set
            {
                this._cellClick = value;
                this.MarkDirty("CellClickRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowClick and reported as "RowClickRef". It is unrelated to SelectRowOnClick.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowClickRef")]
        public string RowClickRef
        {
            get
            {
                return this._rowClick;
            }
            set
            {
                this._rowClick = value;
                this.MarkDirty("RowClickRef");
            }
        }
        
        /// <summary>
        /// Stored as a plain string, reported as "FormGroupCreatedRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("formGroupCreatedRef")]
        public string FormGroupCreatedRef
        {
            get
            {
                return this._formGroupCreated;
            }
            set
            {
                this._formGroupCreated = value;
                this.MarkDirty("FormGroupCreatedRef");
            }
        }
        
        /// <summary>
        /// Stored without checks and unaffected by ValidationTrigger.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("validationStatusChangeRef")]
        public string ValidationStatusChangeRef
        {
            get
            {
                return this._validationStatusChange;
            }
            set
            {
                this._validationStatusChange = value;
                this.MarkDirty("ValidationStatusChangeRef");
            }
        }

        /// <summary>
        /// Backed by _selected. The key "SelectedRef" keeps the suffix that the field name lacks.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("selectedRef")]
        public string SelectedRef
        {
            get
            {
                return this._selected;
            }
            set
            {
                this._selected = value;
                this.MarkDirty("SelectedRef");
            }
        }
        
        /// <summary>
        /// RowSelectionChangingRef and ColumnSelectionChangingRef are separate fields, each
        /// reported under its own name.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowSelectionChangingRef")]
        public string RowSelectionChangingRef
        {
            get
            {
                return this._rowSelectionChanging;
            }
            set
            {
                this._rowSelectionChanging = value;
                this.MarkDirty("RowSelectionChangingRef");
            }
        }
        
        /// <summary>
        /// Independent of ColumnSelection, which holds the mode while this holds a reference
        /// string.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnSelectionChangingRef")]
        public string ColumnSelectionChangingRef
        {
            get
            {
                return this._columnSelectionChanging;
            }
            set
            {
                this._columnSelectionChanging = value;
                this.MarkDirty("ColumnSelectionChangingRef");
            }
        }
        
        /// <summary>
        /// ColumnPinRef and ColumnPinnedRef differ by name only; they are distinct fields with
        /// distinct keys, so setting one leaves the other as it was.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnPinRef")]
        public string ColumnPinRef
        {
            get
            {
                return this._columnPin;
            }
            set
            {
                this._columnPin = value;
                this.MarkDirty("ColumnPinRef");
            }
        }
        
        /// <summary>
        /// Backed by _columnPinned, not _columnPin. Mixing the two up would store the value under
        /// the other property.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnPinnedRef")]
        public string ColumnPinnedRef
        {
            get
            {
                return this._columnPinned;
            }
            set
            {
                this._columnPinned = value;
                this.MarkDirty("ColumnPinnedRef");
            }
        }
        
        /// <summary>
        /// The four cell edit references that start here (enter, exit, edit, done) are four
        /// independent strings, each reported under its own name.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("cellEditEnterRef")]
        public string CellEditEnterRef
        {
            get
            {
                return this._cellEditEnter;
            }
            set
            {
                this._cellEditEnter = value;
                this.MarkDirty("CellEditEnterRef");
            }
        }
        
        /// <summary>
        /// Backed by _cellEditExit, reported as "CellEditExitRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("cellEditExitRef")]
        public string CellEditExitRef
        {
            get
            {
                return this._cellEditExit;
            }
            set
            {
                this._cellEditExit = value;
                this.MarkDirty("CellEditExitRef");
            }
        }
        
        /// <summary>
        /// Backed by _cellEdit. The shortest of the four names, but otherwise handled like its
        /// siblings.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("cellEditRef")]
        public string CellEditRef
        {
            get
            {
                return this._cellEdit;
            }
            set
            {
                this._cellEdit = value;
                this.MarkDirty("CellEditRef");
            }
        }
        
        /// <summary>
        /// Backed by _cellEditDone. It is independent of CellEditRef.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("cellEditDoneRef")]
        public string CellEditDoneRef
        {
            get
            {
                return this._cellEditDone;
            }
            set
            {
                this._cellEditDone = value;
                this.MarkDirty("CellEditDoneRef");
            }
        }
        
        /// <summary>
        /// The four row edit references that start here mirror the cell edit ones, each with its
        /// own field and key.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditEnterRef")]
        public string RowEditEnterRef
        {
            get
            {
                return this._rowEditEnter;
            }
            set
            {
                this._rowEditEnter = value;
                this.MarkDirty("RowEditEnterRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowEdit, reported as "RowEditRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditRef")]
        public string RowEditRef
        {
            get
            {
                return this._rowEdit;
            }
            set
            {
                this._rowEdit = value;
                this.MarkDirty("RowEditRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowEditDone. Setting it leaves RowEditRef and RowEditExitRef unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditDoneRef")]
        public string RowEditDoneRef
        {
            get
            {
                return this._rowEditDone;
            }
            set
            {
                this._rowEditDone = value;
                this.MarkDirty("RowEditDoneRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowEditExit, reported as "RowEditExitRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowEditExitRef")]
        public string RowEditExitRef
        {
            get
            {
                return this._rowEditExit;
            }
            set
            {
                this._rowEditExit = value;
                this.MarkDirty("RowEditExitRef");
            }
        }

        /// <summary>
        /// A plain reference string, independent of ColumnList and ActualColumnList.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnInitRef")]
        public string ColumnInitRef
        {
            get
            {
                return this._columnInit;
            }
            set
            {
                this._columnInit = value;
                this.MarkDirty("ColumnInitRef");
            }
        }
        
        /// <summary>
        /// Unaffected by AutoGenerate and ShouldGenerate. This class does not couple the reference
        /// to either flag.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnsAutogeneratedRef")]
        public string ColumnsAutogeneratedRef
        {
            get
            {
                return this._columnsAutogenerated;
            }
            set
            {
                this._columnsAutogenerated = value;
                this.MarkDirty("ColumnsAutogeneratedRef");
            }
        }
        
        /// <summary>
        /// SortingRef and SortingDoneRef are separate fields; each is reported only under its own
        /// key.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("sortingRef")]
        public string SortingRef
        {
            get
            {
                return this._sorting;
            }
            set
            {
                this._sorting = value;
                this.MarkDirty("SortingRef");
            }
        }
        
        /// <summary>
        /// Backed by _sortingDone, reported as "SortingDoneRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("sortingDoneRef")]
        public string SortingDoneRef
        {
            get
            {
                return this._sortingDone;
            }
            set
            {
                this._sortingDone = value;
                this.MarkDirty("SortingDoneRef");
            }
        }
        
        /// <summary>
        /// FilteringRef and FilteringDoneRef are separate fields, unrelated to AllowFiltering in
        /// this class.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("filteringRef")]
        public string FilteringRef
        {
            get
            {
                return this._filtering;
            }
            set
            {
                this._filtering = value;
                this.MarkDirty("FilteringRef");
            }
        }
        
        /// <summary>
        /// Backed by _filteringDone, reported as "FilteringDoneRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("filteringDoneRef")]
        public string FilteringDoneRef
        {
            get
            {
                return this._filteringDone;
            }
            set
            {
                this._filteringDone = value;
                this.MarkDirty("FilteringDoneRef");
            }
        }
        
        /// <summary>
        /// RowAddedRef and RowAddRef differ by two letters but have separate fields (_rowAdded,
        /// _rowAdd) and separate keys.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowAddedRef")]
        public string RowAddedRef
        {
            get
            {
                return this._rowAdded;
            }
            set
            {
                this._rowAdded = value;
                this.MarkDirty("RowAddedRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowDeleted. Compare RowDeleteRef below, which is backed by _rowDelete.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowDeletedRef")]
        public string RowDeletedRef
        {
            get
            {
                return this._rowDeleted;
            }
            set
            {
                this._rowDeleted = value;
                this.MarkDirty("RowDeletedRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowDelete and reported as "RowDeleteRef"; distinct from RowDeletedRef.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowDeleteRef")]
        public string RowDeleteRef
        {
            get
            {
                return this._rowDelete;
            }
            set
            {
                this._rowDelete = value;
                this.MarkDirty("RowDeleteRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowAdd and reported as "RowAddRef"; distinct from RowAddedRef.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowAddRef")]
        public string RowAddRef
        {
            get
            {
                return this._rowAdd;
            }
            set
            {
                this._rowAdd = value;
                this.MarkDirty("RowAddRef");
            }
        }
        
        /// <summary>
        /// A plain reference string, independent of ColumnWidth.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnResizedRef")]
        public string ColumnResizedRef
        {
            get
            {
                return this._columnResized;
            }
            set
            {
                this._columnResized = value;
                this.MarkDirty("ColumnResizedRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim and reported as "ContextMenuRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("contextMenuRef")]
        public string ContextMenuRef
        {
            get
            {
                return this._contextMenu;
            }
            set
            {
                this._contextMenu = value;
                this.MarkDirty("ContextMenuRef");
            }
        }
        
        /// <summary>
        /// Backed by _doubleClick. It is independent of CellClickRef and RowClickRef.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("doubleClickRef")]
        public string DoubleClickRef
        {
            get
            {
                return this._doubleClick;
            }
            set
            {
                this._doubleClick = value;
                this.MarkDirty("DoubleClickRef");
            }
        }
        
        /// <summary>
        /// ColumnVisibilityChangingRef and ColumnVisibilityChangedRef are separate fields, each
        /// reported under its own name.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnVisibilityChangingRef")]
        public string ColumnVisibilityChangingRef
        {
            get
            {
                return this._columnVisibilityChanging;
            }
            set
            {
                this._columnVisibilityChanging = value;
                this.MarkDirty("ColumnVisibilityChangingRef");
            }
        }
        
        /// <summary>
        /// Backed by _columnVisibilityChanged, reported as "ColumnVisibilityChangedRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnVisibilityChangedRef")]
        public string ColumnVisibilityChangedRef
        {
            get
            {
                return this._columnVisibilityChanged;
            }
            set
            {
                this._columnVisibilityChanged = value;
                this.MarkDirty("ColumnVisibilityChangedRef");
            }
        }
        
        /// <summary>
        /// The three column moving references that start here (start, moving, end) are independent
        /// strings and are not tied to the Moving flag.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnMovingStartRef")]
        public string ColumnMovingStartRef
        {
            get
            {
                return this._columnMovingStart;
            }
            set
            {
                this._columnMovingStart = value;
                this.MarkDirty("ColumnMovingStartRef");
            }
        }
        
        /// <summary>
        /// Backed by _columnMoving. Do not confuse it with _moving, which backs the Moving flag.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnMovingRef")]
        public string ColumnMovingRef
        {
            get
            {
                return this._columnMoving;
            }
            set
            {
                this._columnMoving = value;
                this.MarkDirty("ColumnMovingRef");
            }
        }
        
        /// <summary>
        /// Backed by _columnMovingEnd, reported as "ColumnMovingEndRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("columnMovingEndRef")]
        public string ColumnMovingEndRef
        {
            get
            {
                return this._columnMovingEnd;
            }
            set
            {
                this._columnMovingEnd = value;
                this.MarkDirty("ColumnMovingEndRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim and reported as "GridKeydownRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("gridKeydownRef")]
        public string GridKeydownRef
        {
            get
            {
                return this._gridKeydown;
            }
            set
            {
                this._gridKeydown = value;
                this.MarkDirty("GridKeydownRef");
            }
        }
        
        /// <summary>
        /// RowDragStartRef and RowDragEndRef are separate strings, independent of RowDraggable.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowDragStartRef")]
        public string RowDragStartRef
        {
            get
            {
                return this._rowDragStart;
            }
            set
            {
                this._rowDragStart = value;
                this.MarkDirty("RowDragStartRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowDragEnd, reported as "RowDragEndRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowDragEndRef")]
        public string RowDragEndRef
        {
            get
            {
                return this._rowDragEnd;
            }
            set
            {
                this._rowDragEnd = value;
                this.MarkDirty("RowDragEndRef");
            }
        }
        
        /// <summary>
        /// A plain reference string, independent of ClipboardOptions.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("gridCopyRef")]
        public string GridCopyRef
        {
            get
            {
                return this._gridCopy;
            }
            set
            {
                this._gridCopy = value;
                this.MarkDirty("GridCopyRef");
            }
        }
        
        /// <summary>
        /// Holds only a reference string. ExpansionStates holds the value itself, and setting
        /// either one leaves the other unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("expansionStatesChangeRef")]
        public string ExpansionStatesChangeRef
        {
            get
            {
                return this._expansionStatesChange;
            }
            set
            {
                this._expansionStatesChange = value;
                this.MarkDirty("ExpansionStatesChangeRef");
            }
        }
        
        /// <summary>
        /// Separate from SelectedRows. Assigning rows there does not set or read this string.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("selectedRowsChangeRef")]
        public string SelectedRowsChangeRef
        {
            get
            {
                return this._selectedRowsChange;
            }
            set
            {
                this._selectedRowsChange = value;
                this.MarkDirty("SelectedRowsChangeRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim and reported as "ChildrenResolvedRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("childrenResolvedRef")]
        public string ChildrenResolvedRef
        {
            get
            {
                return this._childrenResolved;
            }
            set
            {
                this._childrenResolved = value;
                this.MarkDirty("ChildrenResolvedRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowToggle, reported as "RowToggleRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowToggleRef")]
        public string RowToggleRef
        {
            get
            {
                return this._rowToggle;
            }
            set
            {
                this._rowToggle = value;
                this.MarkDirty("RowToggleRef");
            }
        }
        
        /// <summary>
        /// RowPinningRef and RowPinnedRef are distinct fields. Both are independent of the Pinning
        /// description.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowPinningRef")]
        public string RowPinningRef
        {
            get
            {
                return this._rowPinning;
            }
            set
            {
                this._rowPinning = value;
                this.MarkDirty("RowPinningRef");
            }
        }
        
        /// <summary>
        /// Backed by _rowPinned, reported as "RowPinnedRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rowPinnedRef")]
        public string RowPinnedRef
        {
            get
            {
                return this._rowPinned;
            }
            set
            {
                this._rowPinned = value;
                this.MarkDirty("RowPinnedRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim and reported as "ActiveNodeChangeRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("activeNodeChangeRef")]
        public string ActiveNodeChangeRef
        {
            get
            {
                return this._activeNodeChange;
            }
            set
            {
                this._activeNodeChange = value;
                this.MarkDirty("ActiveNodeChangeRef");
            }
        }
        
        /// <summary>
        /// Separate from SortingExpressions. Setting the expressions array neither fills nor clears
        /// this string.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("sortingExpressionsChangeRef")]
        public string SortingExpressionsChangeRef
        {
            get
            {
                return this._sortingExpressionsChange;
            }
            set
            {
                this._sortingExpressionsChange = value;
                this.MarkDirty("SortingExpressionsChangeRef");
            }
        }
        
        /// <summary>
        /// Independent of Toolbar. It is a reference string with its own field and key.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("toolbarExportingRef")]
        public string ToolbarExportingRef
        {
            get
            {
                return this._toolbarExporting;
            }
            set
            {
                this._toolbarExporting = value;
                this.MarkDirty("ToolbarExportingRef");
            }
        }
        
        /// <summary>
        /// Stored verbatim and reported as "RangeSelectedRef". It is not tied to CellSelection.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("rangeSelectedRef")]
        public string RangeSelectedRef
        {
            get
            {
                return this._rangeSelected;
            }
            set
            {
                this._rangeSelected = value;
                this.MarkDirty("RangeSelectedRef");
            }
        }
        
        /// <summary>
        /// Backed by _rendered, reported as "RenderedRef".
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("renderedRef")]
        public string RenderedRef
        {
            get
            {
                return this._rendered;
            }
            set
            {
                this._rendered = value;
                this.MarkDirty("RenderedRef");
            }
        }
        
        /// <summary>
        /// DataChangingRef and DataChangedRef are separate fields. Setting one leaves the other as
        /// it was.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataChangingRef")]
        public string DataChangingRef
        {
            get
            {
                return this._dataChanging;
            }
            set
            {
                this._dataChanging = value;
                this.MarkDirty("DataChangingRef");
            }
        }
        
        /// <summary>
        /// The last property follows the same pattern as the others: the field drops the suffix,
        /// while the key and the client name keep it.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataChangedRef")]
        public string DataChangedRef
        {
            get
            {
                return this._dataChanged;
            }
            set
            {
                // Stores the string first, so the getter already returns the new value when
                // MarkDirty receives "DataChangedRef".
                this._dataChanged = value;
                this.MarkDirty("DataChangedRef");
            }
        }
    }
}
