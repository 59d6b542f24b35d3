using System;
using System.Linq;
using Synetors.Shared;
using Synetors.Web.Shared;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes one child level of a hierarchical grid. Each setter stores the value and then
	/// calls MarkDirty with the public property name, so only assigned settings count as changed.
	/// Reading a property never marks it.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class WebRowIslandDescription:
		Description
	{
		#region Constructor
		/// <summary>
		/// All fields start at their CLR defaults: null for references, false for bools and 0 for
		/// doubles. Nothing is marked dirty until a setter runs, so an untouched property is not
		/// treated as a deliberate 0, false or null.
		/// </summary>
		public WebRowIslandDescription() 
			: base()
		{
		}
		#endregion Constructor

		#region Properties

		/// <summary>
		/// Backing fields are internal, so code in the same assembly can write them directly. Such
		/// writes skip MarkDirty and are not recorded as changes.
		/// </summary>
		internal string _childDataKey;
		/// <summary>
		///Child data key.
		/// </summary>
		[ClientName(@"childDataKey")]
		public string ChildDataKey
		{
			get 
			{
				return this._childDataKey;
			}
			set
			{
				// The field is assigned before MarkDirty runs, so anything reacting to the dirty
				// mark already sees the new value. Assigning the same value again still marks the
				// property dirty, because the setters never compare values.
				this._childDataKey = value;
				// The string passed to MarkDirty is the C# property name, not the ClientName.
				// Renaming a property means updating this literal too, or the change is recorded
				// under a stale name.
				MarkDirty("ChildDataKey");
			}
		}

		internal string _resourceStringsRef;
		/// <summary>
		///Custom resource strings.
		/// </summary>
		[ClientName(@"resourceStringsRef")]
		public string ResourceStringsRef
		{
			get 
			{
				return this._resourceStringsRef;
			}
			set
			{
				this._resourceStringsRef = value;
				MarkDirty("ResourceStringsRef");
			}
		}

		/// <summary>
		/// Each child level is itself a WebRowIslandDescription, so levels nest to any depth. A
		/// null array and an empty array are different values here, and only an assignment marks
		/// the property dirty.
		/// </summary>
		internal WebRowIslandDescription[] _childLayoutList;
		/// <summary>
		///A collection of WebRowIsland descriptions.
		/// </summary>
		[ClientName(@"childLayoutList")]
		public WebRowIslandDescription[] ChildLayoutList
		{
			get 
			{
				return this._childLayoutList;
			}
			set
			{
				// Arrays are stored by reference. Replacing or changing an element in the existing
				// array does not run this setter, so it is not marked dirty. Assign a new array to
				// record the change.
				this._childLayoutList = value;
				MarkDirty("ChildLayoutList");
			}
		}

		internal WebActionStripDescription[] _actionStripComponents;
		/// <summary>
		///The actionStrip components in a hierarchical grid component.
		/// </summary>
		[ClientName(@"actionStripComponents")]
		public WebActionStripDescription[] ActionStripComponents
		{
			get 
			{
				return this._actionStripComponents;
			}
			set
			{
				this._actionStripComponents = value;
				MarkDirty("ActionStripComponents");
			}
		}

		internal bool _expandChildren;
		/// <summary>
		///The rows of the row island will be expanded by default.
		/// </summary>
		[ClientName(@"expandChildren")]
		public bool ExpandChildren
		{
			get 
			{
				return this._expandChildren;
			}
			set
			{
				this._expandChildren = value;
				MarkDirty("ExpandChildren");
			}
		}

		internal string _hasChildrenKey;
		/// <summary>
		///An optional data key ([Field](root.getElementsByTagName('Field',true)[0])) used to find out whether a record can be expanded.
		/// </summary>
		[ClientName(@"hasChildrenKey")]
		public string HasChildrenKey
		{
			get 
			{
				return this._hasChildrenKey;
			}
			set
			{
				this._hasChildrenKey = value;
				MarkDirty("HasChildrenKey");
			}
		}

		internal bool _showExpandAll;
		/// <summary>
		///Show the ExpandAll checkbox in the header selector when row islands are allowed and there are rows that can be expanded.
		/// </summary>
		[ClientName(@"showExpandAll")]
		public bool ShowExpandAll
		{
			get 
			{
				return this._showExpandAll;
			}
			set
			{
				this._showExpandAll = value;
				MarkDirty("ShowExpandAll");
			}
		}

		internal bool _batchEditing;
		/// <summary>
		///Determines whether change sets are batched and do not propagate back to the data source automatically.
		/// </summary>
		[ClientName(@"batchEditing")]
		public bool BatchEditing
		{
			get 
			{
				return this._batchEditing;
			}
			set
			{
				this._batchEditing = value;
				MarkDirty("BatchEditing");
			}
		}

		/// <summary>
		/// Measured in milliseconds; for example, 4000 keeps the snackbar visible for four seconds.
		/// The default of 0 stays unmarked until assigned.
		/// </summary>
		internal double _snackbarDisplayTime;
		/// <summary>
		///The length of time in milliseconds before the removal confirmation snackbar is automatically hidden.
		/// </summary>
		[ClientName(@"snackbarDisplayTime")]
		public double SnackbarDisplayTime
		{
			get 
			{
				return this._snackbarDisplayTime;
			}
			set
			{
				this._snackbarDisplayTime = value;
				MarkDirty("SnackbarDisplayTime");
			}
		}

		internal bool _autoGenerate;
		/// <summary>
		///Whether to auto-generate columns or not.
		/// </summary>
		[ClientName(@"autoGenerate")]
		public bool AutoGenerate
		{
			get 
			{
				return this._autoGenerate;
			}
			set
			{
				this._autoGenerate = value;
				MarkDirty("AutoGenerate");
			}
		}

		internal string[] _autoGenerateExclude;
		/// <summary>
		///A list of fields that should not be created into columns.
		/// </summary>
		[ClientName(@"autoGenerateExclude")]
		public string[] AutoGenerateExclude
		{
			get 
			{
				return this._autoGenerateExclude;
			}
			set
			{
				this._autoGenerateExclude = value;
				MarkDirty("AutoGenerateExclude");
			}
		}

		internal bool _moving;
		/// <summary>
		///Allow column moving. Setting moving to true will make the columns draggable by the header.
		/// </summary>
		[ClientName(@"moving")]
		public bool Moving
		{
			get 
			{
				return this._moving;
			}
			set
			{
				this._moving = value;
				MarkDirty("Moving");
			}
		}

		internal string _emptyGridTemplateRef;
		/// <summary>
		///Defines the custom content for empty grid
		/// </summary>
		[ClientName(@"emptyGridTemplateRef")]
		public string EmptyGridTemplateRef
		{
			get 
			{
				return this._emptyGridTemplateRef;
			}
			set
			{
				this._emptyGridTemplateRef = value;
				MarkDirty("EmptyGridTemplateRef");
			}
		}

		internal string _addRowEmptyTemplateRef;
		/// <summary>
		/// The ClientName attribute sets the client-side key. This property has no summary, but it
		/// follows the same store-then-mark pattern as the other template references.
		/// </summary>
		[ClientName(@"addRowEmptyTemplateRef")]
		public string AddRowEmptyTemplateRef
		{
			get 
			{
				return this._addRowEmptyTemplateRef;
			}
			set
			{
				this._addRowEmptyTemplateRef = value;
				MarkDirty("AddRowEmptyTemplateRef");
			}
		}

		internal string _loadingGridTemplateRef;
		/// <summary>
		///Reference to a custom loading template
		/// </summary>
		[ClientName(@"loadingGridTemplateRef")]
		public string LoadingGridTemplateRef
		{
			get 
			{
				return this._loadingGridTemplateRef;
			}
			set
			{
				this._loadingGridTemplateRef = value;
				MarkDirty("LoadingGridTemplateRef");
			}
		}

		internal double _summaryRowHeight;
		/// <summary>
		///Defines the summary row height
		/// </summary>
		[ClientName(@"summaryRowHeight")]
		public double SummaryRowHeight
		{
			get 
			{
				return this._summaryRowHeight;
			}
			set
			{
				this._summaryRowHeight = value;
				MarkDirty("SummaryRowHeight");
			}
		}

		/// <summary>
		/// Nested description objects are held by reference. Changing their own properties
		/// afterwards does not mark this property dirty; only reassigning it does.
		/// </summary>
		internal WebDataCloneStrategyDescription _dataCloneStrategy;
		/// <summary>
		///Gets or sets a strategy that determines how the data object should be cloned internally. The default is [DataCloneStrategyRef](controller:DataCloneStrategyRef).
		/// </summary>
		[ClientName(@"dataCloneStrategy")]
		public WebDataCloneStrategyDescription DataCloneStrategy
		{
			get 
			{
				return this._dataCloneStrategy;
			}
			set
			{
				this._dataCloneStrategy = value;
				MarkDirty("DataCloneStrategy");
			}
		}

		internal WebClipboardOptionsDescription _clipboardOptions;
		/// <summary>
		///Sets and gets the [ClipboardOptions](controller:ClipboardOptionsRef).
		/// </summary>
		[ClientName(@"clipboardOptions")]
		public WebClipboardOptionsDescription ClipboardOptions
		{
			get 
			{
				return this._clipboardOptions;
			}
			set
			{
				this._clipboardOptions = value;
				MarkDirty("ClipboardOptions");
			}
		}

		internal string _rowClassesRef;
		/// <summary>
		///A CSS class to apply for each row.
		/// when the CSS terminal data is provided, the function must return an array that includes the CSS class name to be applied.
		/// </summary>
		[ClientName(@"rowClassesRef")]
		public string RowClassesRef
		{
			get 
			{
				return this._rowClassesRef;
			}
			set
			{
				this._rowClassesRef = value;
				MarkDirty("RowClassesRef");
			}
		}

		internal string _rowStylesRef;
		/// <summary>
		///Object containing CSS styles to apply to row element.
		/// </summary>
		[ClientName(@"rowStylesRef")]
		public string RowStylesRef
		{
			get 
			{
				return this._rowStylesRef;
			}
			set
			{
				this._rowStylesRef = value;
				MarkDirty("RowStylesRef");
			}
		}

		internal string _primaryKey;
		/// <summary>
		///Primary data key.
		/// </summary>
		[ClientName(@"primaryKey")]
		public string PrimaryKey
		{
			get 
			{
				return this._primaryKey;
			}
			set
			{
				this._primaryKey = value;
				MarkDirty("PrimaryKey");
			}
		}

		internal WebColumnDescription[] _columnList;
		/// <summary>
		///Gets or sets the collection of [IgWebColumns](root:IgWebColumn) descriptions (typically defined declaratively).
		/// </summary>
		[ClientName(@"columnList")]
		public WebColumnDescription[] ColumnList
		{
			get 
			{
				return this._columnList;
			}
			set
			{
				this._columnList = value;
				MarkDirty("ColumnList");
			}
		}

		internal string _dragGhostCustomTemplateRef;
		/// <summary>
		///Reference to a custom drag ghost
		/// </summary>
		[ClientName(@"dragGhostCustomTemplateRef")]
		public string DragGhostCustomTemplateRef
		{
			get 
			{
				return this._dragGhostCustomTemplateRef;
			}
			set
			{
				this._dragGhostCustomTemplateRef = value;
				MarkDirty("DragGhostCustomTemplateRef");
			}
		}

		internal string _rowEditTextTemplateRef;
		/// <summary>
		///Set a custom template for edit row indicator text.
		/// </summary>
		[ClientName(@"rowEditTextTemplateRef")]
		public string RowEditTextTemplateRef
		{
			get 
			{
				return this._rowEditTextTemplateRef;
			}
			set
			{
				this._rowEditTextTemplateRef = value;
				MarkDirty("RowEditTextTemplateRef");
			}
		}

		internal string _rowAddTextTemplateRef;
		/// <summary>
		///Set a custom template for add row indicator text.
		/// </summary>
		[ClientName(@"rowAddTextTemplateRef")]
		public string RowAddTextTemplateRef
		{
			get 
			{
				return this._rowAddTextTemplateRef;
			}
			set
			{
				this._rowAddTextTemplateRef = value;
				MarkDirty("RowAddTextTemplateRef");
			}
		}

		internal string _rowEditActionsTemplateRef;
		/// <summary>
		///Set a custom template for edit row actions.
		/// </summary>
		[ClientName(@"rowEditActionsTemplateRef")]
		public string RowEditActionsTemplateRef
		{
			get 
			{
				return this._rowEditActionsTemplateRef;
			}
			set
			{
				this._rowEditActionsTemplateRef = value;
				MarkDirty("RowEditActionsTemplateRef");
			}
		}

		internal string _rowExpandedIndicatorTemplateRef;
		/// <summary>
		///Allows setting a custom template for the expanded indicator.
		/// </summary>
		[ClientName(@"rowExpandedIndicatorTemplateRef")]
		public string RowExpandedIndicatorTemplateRef
		{
			get 
			{
				return this._rowExpandedIndicatorTemplateRef;
			}
			set
			{
				this._rowExpandedIndicatorTemplateRef = value;
				MarkDirty("RowExpandedIndicatorTemplateRef");
			}
		}

		internal string _rowCollapsedIndicatorTemplateRef;
		/// <summary>
		///Allows setting a custom template for the collapsed indicator.
		/// </summary>
		[ClientName(@"rowCollapsedIndicatorTemplateRef")]
		public string RowCollapsedIndicatorTemplateRef
		{
			get 
			{
				return this._rowCollapsedIndicatorTemplateRef;
			}
			set
			{
				this._rowCollapsedIndicatorTemplateRef = value;
				MarkDirty("RowCollapsedIndicatorTemplateRef");
			}
		}

		internal string _headerExpandedIndicatorTemplateRef;
		/// <summary>
		///Allows setting a custom template for the header expanded indicator.
		/// </summary>
		[ClientName(@"headerExpandedIndicatorTemplateRef")]
		public string HeaderExpandedIndicatorTemplateRef
		{
			get 
			{
				return this._headerExpandedIndicatorTemplateRef;
			}
			set
			{
				this._headerExpandedIndicatorTemplateRef = value;
				MarkDirty("HeaderExpandedIndicatorTemplateRef");
			}
		}

		internal string _headerCollapsedIndicatorTemplateRef;
		/// <summary>
		///Allows setting a custom template for the header collapsed indicator.
		/// </summary>
		[ClientName(@"headerCollapsedIndicatorTemplateRef")]
		public string HeaderCollapsedIndicatorTemplateRef
		{
			get 
			{
				return this._headerCollapsedIndicatorTemplateRef;
			}
			set
			{
				this._headerCollapsedIndicatorTemplateRef = value;
				MarkDirty("HeaderCollapsedIndicatorTemplateRef");
			}
		}

		internal string _excelStyleHeaderIconTemplateRef;
		/// <summary>
		///Allows setting a custom template for the filter icon that displays when the header isn't active.
		/// </summary>
		[ClientName(@"excelStyleHeaderIconTemplateRef")]
		public string ExcelStyleHeaderIconTemplateRef
		{
			get 
			{
				return this._excelStyleHeaderIconTemplateRef;
			}
			set
			{
				this._excelStyleHeaderIconTemplateRef = value;
				MarkDirty("ExcelStyleHeaderIconTemplateRef");
			}
		}

		internal string _sortAscendingHeaderIconTemplateRef;
		/// <summary>
		///Allows setting a custom template for the sort ascending indicator.
		/// </summary>
		[ClientName(@"sortAscendingHeaderIconTemplateRef")]
		public string SortAscendingHeaderIconTemplateRef
		{
			get 
			{
				return this._sortAscendingHeaderIconTemplateRef;
			}
			set
			{
				this._sortAscendingHeaderIconTemplateRef = value;
				MarkDirty("SortAscendingHeaderIconTemplateRef");
			}
		}

		internal string _sortDescendingHeaderIconTemplateRef;
		/// <summary>
		///Allows setting a custom template for the sort descending indicator.
		/// </summary>
		[ClientName(@"sortDescendingHeaderIconTemplateRef")]
		public string SortDescendingHeaderIconTemplateRef
		{
			get 
			{
				return this._sortDescendingHeaderIconTemplateRef;
			}
			set
			{
				this._sortDescendingHeaderIconTemplateRef = value;
				MarkDirty("SortDescendingHeaderIconTemplateRef");
			}
		}

		internal string _sortHeaderIconTemplateRef;
		/// <summary>
		///Allows setting a custom template for the sort unsorted indicator.
		/// </summary>
		[ClientName(@"sortHeaderIconTemplateRef")]
		public string SortHeaderIconTemplateRef
		{
			get 
			{
				return this._sortHeaderIconTemplateRef;
			}
			set
			{
				this._sortHeaderIconTemplateRef = value;
				MarkDirty("SortHeaderIconTemplateRef");
			}
		}

		internal WebGridToolbarDescription[] _toolbar;
		/// <summary>
		///The list of toolbar components.
		/// </summary>
		[ClientName(@"toolbar")]
		public WebGridToolbarDescription[] Toolbar
		{
			get 
			{
				return this._toolbar;
			}
			set
			{
				this._toolbar = value;
				MarkDirty("Toolbar");
			}
		}

		internal WebPaginatorDescription[] _paginationComponents;
		/// <summary>
		///The list of pagination components.
		/// </summary>
		[ClientName(@"paginationComponents")]
		public WebPaginatorDescription[] PaginationComponents
		{
			get 
			{
				return this._paginationComponents;
			}
			set
			{
				this._paginationComponents = value;
				MarkDirty("PaginationComponents");
			}
		}

		internal string _filteringLogic;
		/// <summary>
		///The logic that is used between the filtering expressions.
		/// </summary>
		[ClientName(@"filteringLogic")]
		public string FilteringLogic
		{
			get 
			{
				return this._filteringLogic;
			}
			set
			{
				this._filteringLogic = value;
				MarkDirty("FilteringLogic");
			}
		}

		internal WebFilteringExpressionsTreeDescription _filteringExpressionsTree;
		/// <summary>
		///Gets or sets the filtering expressions tree. The tree contains a collection of filtering expressions. To create the tree you can use language based syntax [Language](root.getElementsByTagName('Language',true)[0]), the tree is always in default filtering language.
		/// </summary>
		[ClientName(@"filteringExpressionsTree")]
		public WebFilteringExpressionsTreeDescription FilteringExpressionsTree
		{
			get 
			{
				return this._filteringExpressionsTree;
			}
			set
			{
				this._filteringExpressionsTree = value;
				MarkDirty("FilteringExpressionsTree");
			}
		}

		internal WebFilteringExpressionsTreeDescription _advancedFilteringExpressionsTree;
		/// <summary>
		///Gets or sets the advanced filtering expressions tree. The tree contains a collection of filtering expressions. To create the tree you can use language based syntax [Language](root.getElementsByTagName('Language',true)[0]), the tree is always in advanced filtering language.
		/// </summary>
		[ClientName(@"advancedFilteringExpressionsTree")]
		public WebFilteringExpressionsTreeDescription AdvancedFilteringExpressionsTree
		{
			get 
			{
				return this._advancedFilteringExpressionsTree;
			}
			set
			{
				this._advancedFilteringExpressionsTree = value;
				MarkDirty("AdvancedFilteringExpressionsTree");
			}
		}

		internal string _locale;
		/// <summary>
		///Sets the locale to be used in the grid.
		/// </summary>
		[ClientName(@"locale")]
		public string Locale
		{
			get 
			{
				return this._locale;
			}
			set
			{
				this._locale = value;
				MarkDirty("Locale");
			}
		}

		internal string _pagingMode;
		/// <summary>
		///The paging mode to use: [PagingMode](PagingMode).
		/// </summary>
		[ClientName(@"pagingMode")]
		public string PagingMode
		{
			get 
			{
				return this._pagingMode;
			}
			set
			{
				this._pagingMode = value;
				MarkDirty("PagingMode");
			}
		}

		internal bool _hideRowSelectors;
		/// <summary>
		///Whether to hide the row selector areas in grids.
		/// </summary>
		[ClientName(@"hideRowSelectors")]
		public bool HideRowSelectors
		{
			get 
			{
				return this._hideRowSelectors;
			}
			set
			{
				this._hideRowSelectors = value;
				MarkDirty("HideRowSelectors");
			}
		}

		internal bool _rowDraggable;
		/// <summary>
		///Set to true to allow drag&drop of rows.
		/// </summary>
		[ClientName(@"rowDraggable")]
		public bool RowDraggable
		{
			get 
			{
				return this._rowDraggable;
			}
			set
			{
				this._rowDraggable = value;
				MarkDirty("RowDraggable");
			}
		}

		internal string _validationTrigger;
		/// <summary>
		///When the validation process should occur: [ValidationTrigger](ValidationTrigger)
		/// </summary>
		[ClientName(@"validationTrigger")]
		public string ValidationTrigger
		{
			get 
			{
				return this._validationTrigger;
			}
			set
			{
				this._validationTrigger = value;
				MarkDirty("ValidationTrigger");
			}
		}

		internal bool _rowEditable;
		/// <summary>
		///Whether to enable row editng for the current grid.
		/// </summary>
		[ClientName(@"rowEditable")]
		public bool RowEditable
		{
			get 
			{
				return this._rowEditable;
			}
			set
			{
				this._rowEditable = value;
				MarkDirty("RowEditable");
			}
		}

		/// <summary>
		/// Height and Width are strings so they can carry units, for example "600px" or "100%". No
		/// parsing takes place here.
		/// </summary>
		internal string _height;
		/// <summary>
		///The height of the grid (in pixels or percentages). The height includes a horizontal scrollbar height if the grid is showing one.
		/// </summary>
		[ClientName(@"height")]
		public string Height
		{
			get 
			{
				return this._height;
			}
			set
			{
				this._height = value;
				MarkDirty("Height");
			}
		}

		internal string _width;
		/// <summary>
		///The width of the grid (in pixels or percentages). The width includes a vertical scrollbar width if the grid is showing one.
		/// </summary>
		[ClientName(@"width")]
		public string Width
		{
			get 
			{
				return this._width;
			}
			set
			{
				this._width = value;
				MarkDirty("Width");
			}
		}

		/// <summary>
		/// A value of 0 is the field default. It remains unmarked until a setter runs.
		/// </summary>
		internal double _rowHeight;
		/// <summary>
		///The height of each row in the grid.
		/// </summary>
		[ClientName(@"rowHeight")]
		public double RowHeight
		{
			get 
			{
				return this._rowHeight;
			}
			set
			{
				this._rowHeight = value;
				MarkDirty("RowHeight");
			}
		}

		internal string _columnWidth;
		/// <summary>
		///Sets the width of all columns.
		/// </summary>
		[ClientName(@"columnWidth")]
		public string ColumnWidth
		{
			get 
			{
				return this._columnWidth;
			}
			set
			{
				this._columnWidth = value;
				MarkDirty("ColumnWidth");
			}
		}

		internal string _emptyGridMessage;
		/// <summary>
		///The message to show in an empty grid.
		/// </summary>
		[ClientName(@"emptyGridMessage")]
		public string EmptyGridMessage
		{
			get 
			{
				return this._emptyGridMessage;
			}
			set
			{
				this._emptyGridMessage = value;
				MarkDirty("EmptyGridMessage");
			}
		}

		internal bool _isLoading;
		/// <summary>
		///Gets or sets whether the grid is currently loading.
		/// </summary>
		[ClientName(@"isLoading")]
		public bool IsLoading
		{
			get 
			{
				return this._isLoading;
			}
			set
			{
				this._isLoading = value;
				MarkDirty("IsLoading");
			}
		}

		internal bool _shouldGenerate;
		/// <summary>
		///Gets or sets whether the auto generation should occur again. It changes internally when fields are set and when data updates occur.
		/// </summary>
		[ClientName(@"shouldGenerate")]
		public bool ShouldGenerate
		{
			get 
			{
				return this._shouldGenerate;
			}
			set
			{
				this._shouldGenerate = value;
				MarkDirty("ShouldGenerate");
			}
		}

		internal string _emptyFilteredGridMessage;
		/// <summary>
		///The message to show in an empty filtered grid (grid has items, but they're all filtered out).
		/// </summary>
		[ClientName(@"emptyFilteredGridMessage")]
		public string EmptyFilteredGridMessage
		{
			get 
			{
				return this._emptyFilteredGridMessage;
			}
			set
			{
				this._emptyFilteredGridMessage = value;
				MarkDirty("EmptyFilteredGridMessage");
			}
		}

		internal WebPinningConfigDescription _pinning;
		/// <summary>
		///Gets or sets the pinning settings.
		/// </summary>
		[ClientName(@"pinning")]
		public WebPinningConfigDescription Pinning
		{
			get 
			{
				return this._pinning;
			}
			set
			{
				this._pinning = value;
				MarkDirty("Pinning");
			}
		}

		internal bool _allowFiltering;
		/// <summary>
		///Whether to enable filtering for the current grid.
		/// </summary>
		[ClientName(@"allowFiltering")]
		public bool AllowFiltering
		{
			get 
			{
				return this._allowFiltering;
			}
			set
			{
				this._allowFiltering = value;
				MarkDirty("AllowFiltering");
			}
		}

		internal bool _allowAdvancedFiltering;
		/// <summary>
		///Whether to enable advanced filtering for the current grid.
		/// </summary>
		[ClientName(@"allowAdvancedFiltering")]
		public bool AllowAdvancedFiltering
		{
			get 
			{
				return this._allowAdvancedFiltering;
			}
			set
			{
				this._allowAdvancedFiltering = value;
				MarkDirty("AllowAdvancedFiltering");
			}
		}

		internal string _filterMode;
		/// <summary>
		///Determines the filter mode. [FilterModeRef](controller:FilterModeRef)
		/// </summary>
		[ClientName(@"filterMode")]
		public string FilterMode
		{
			get 
			{
				return this._filterMode;
			}
			set
			{
				this._filterMode = value;
				MarkDirty("FilterMode");
			}
		}

		internal string _summaryPosition;
		/// <summary>
		///Sets and gets whether the Summaries are placed at the top of the group, or at the bottom.
		/// </summary>
		[ClientName(@"summaryPosition")]
		public string SummaryPosition
		{
			get 
			{
				return this._summaryPosition;
			}
			set
			{
				this._summaryPosition = value;
				MarkDirty("SummaryPosition");
			}
		}

		internal string _summaryCalculationMode;
		/// <summary>
		///Sets and gets the calculation mode for the Grid.Summaries.Calculation Mode can be either 'rootLevel', 'childLevel' or 'rootAndChildLevel'.
		/// </summary>
		[ClientName(@"summaryCalculationMode")]
		public string SummaryCalculationMode
		{
			get 
			{
				return this._summaryCalculationMode;
			}
			set
			{
				this._summaryCalculationMode = value;
				MarkDirty("SummaryCalculationMode");
			}
		}

		internal bool _showSummaryOnCollapse;
		/// <summary>
		///Sets and gets if the Summary Row(s) will be visible when in collapsed mode.
		/// </summary>
		[ClientName(@"showSummaryOnCollapse")]
		public bool ShowSummaryOnCollapse
		{
			get 
			{
				return this._showSummaryOnCollapse;
			}
			set
			{
				this._showSummaryOnCollapse = value;
				MarkDirty("ShowSummaryOnCollapse");
			}
		}

		internal WebFilteringStrategyDescription _filterStrategy;
		/// <summary>
		///Gets or sets a cusom filtering strategy, rather than the default grid filtering.
		/// </summary>
		[ClientName(@"filterStrategy")]
		public WebFilteringStrategyDescription FilterStrategy
		{
			get 
			{
				return this._filterStrategy;
			}
			set
			{
				this._filterStrategy = value;
				MarkDirty("FilterStrategy");
			}
		}

		internal WebGridSortingStrategyDescription _sortStrategy;
		/// <summary>
		///Gets or sets a custom sorting strategy, rather than the default grid sorting.
		/// </summary>
		[ClientName(@"sortStrategy")]
		public WebGridSortingStrategyDescription SortStrategy
		{
			get 
			{
				return this._sortStrategy;
			}
			set
			{
				this._sortStrategy = value;
				MarkDirty("SortStrategy");
			}
		}

		internal WebSortingOptionsDescription _sortingOptions;
		/// <summary>
		///Gets or sets the sorting options to use for the grid.
		/// </summary>
		[ClientName(@"sortingOptions")]
		public WebSortingOptionsDescription SortingOptions
		{
			get 
			{
				return this._sortingOptions;
			}
			set
			{
				this._sortingOptions = value;
				MarkDirty("SortingOptions");
			}
		}

		/// <summary>
		/// Entries are typed as object, so nothing here checks what kind of row identifiers they
		/// are.
		/// </summary>
		internal object[] _selectedRows;
		/// <summary>
		///The rows that should be selected (zero-based index).
		/// </summary>
		[ClientName(@"selectedRows")]
		public object[] SelectedRows
		{
			get 
			{
				return this._selectedRows;
			}
			set
			{
				this._selectedRows = value;
				MarkDirty("SelectedRows");
			}
		}

		internal string _headSelectorTemplateRef;
		/// <summary>
		///Gets or sets a string template for the header checkbox.
		/// </summary>
		[ClientName(@"headSelectorTemplateRef")]
		public string HeadSelectorTemplateRef
		{
			get 
			{
				return this._headSelectorTemplateRef;
			}
			set
			{
				this._headSelectorTemplateRef = value;
				MarkDirty("HeadSelectorTemplateRef");
			}
		}

		internal string _rowSelectorTemplateRef;
		/// <summary>
		///Gets or sets a string template for the row selectors.
		/// </summary>
		[ClientName(@"rowSelectorTemplateRef")]
		public string RowSelectorTemplateRef
		{
			get 
			{
				return this._rowSelectorTemplateRef;
			}
			set
			{
				this._rowSelectorTemplateRef = value;
				MarkDirty("RowSelectorTemplateRef");
			}
		}

		internal string _dragIndicatorIconTemplateRef;
		/// <summary>
		///Gets or sets a string value that determines which icon will be displayed by the row drag indicator.
		/// </summary>
		[ClientName(@"dragIndicatorIconTemplateRef")]
		public string DragIndicatorIconTemplateRef
		{
			get 
			{
				return this._dragIndicatorIconTemplateRef;
			}
			set
			{
				this._dragIndicatorIconTemplateRef = value;
				MarkDirty("DragIndicatorIconTemplateRef");
			}
		}

		internal WebSortingExpressionDescription[] _sortingExpressions;
		/// <summary>
		///Gets or sets the collection of sorting expressions.
		/// </summary>
		[ClientName(@"sortingExpressions")]
		public WebSortingExpressionDescription[] SortingExpressions
		{
			get 
			{
				return this._sortingExpressions;
			}
			set
			{
				this._sortingExpressions = value;
				MarkDirty("SortingExpressions");
			}
		}

		internal string _cellSelection;
		/// <summary>
		/// Like the other mode settings, this is a plain string with no validation. Any value,
		/// including null, is stored and marked dirty.
		/// </summary>
		[ClientName(@"cellSelection")]
		public string CellSelection
		{
			get 
			{
				return this._cellSelection;
			}
			set
			{
				this._cellSelection = value;
				MarkDirty("CellSelection");
			}
		}

		internal string _cellMergeMode;
		/// <summary>
		///Determines the cell merging mode.
		/// </summary>
		[ClientName(@"cellMergeMode")]
		public string CellMergeMode
		{
			get 
			{
				return this._cellMergeMode;
			}
			set
			{
				this._cellMergeMode = value;
				MarkDirty("CellMergeMode");
			}
		}

		internal string _rowSelection;
		/// <summary>
		/// The selection mode is a free-form string, and nothing here checks it against
		/// SelectRowOnClick.
		/// </summary>
		[ClientName(@"rowSelection")]
		public string RowSelection
		{
			get 
			{
				return this._rowSelection;
			}
			set
			{
				this._rowSelection = value;
				MarkDirty("RowSelection");
			}
		}

		internal string _columnSelection;
		/// <summary>
		///The column selection mode (multiple or single) controls whether users can select multiple columns.
		///To select entire columns click on a header cell. To select multiple columns use Ctrl or Shift.
		/// </summary>
		[ClientName(@"columnSelection")]
		public string ColumnSelection
		{
			get 
			{
				return this._columnSelection;
			}
			set
			{
				this._columnSelection = value;
				MarkDirty("ColumnSelection");
			}
		}

		/// <summary>
		/// Typed as object, so any shape can be stored. Changes made inside the stored object are
		/// not tracked.
		/// </summary>
		internal object _expansionStates;
		/// <summary>
		///The initial expansion and collapse states of the rows in the grid.
		/// </summary>
		[ClientName(@"expansionStates")]
		public object ExpansionStates
		{
			get 
			{
				return this._expansionStates;
			}
			set
			{
				this._expansionStates = value;
				MarkDirty("ExpansionStates");
			}
		}

		/// <summary>
		/// Stored as a double, so counts above int range fit, but fractional values are accepted as
		/// well.
		/// </summary>
		internal double _totalRecords;
		/// <summary>
		///The total number of records.
		/// </summary>
		[ClientName(@"totalRecords")]
		public double TotalRecords
		{
			get 
			{
				return this._totalRecords;
			}
			set
			{
				this._totalRecords = value;
				MarkDirty("TotalRecords");
			}
		}

		internal bool _selectRowOnClick;
		/// <summary>
		///Sets and gets whether a row is selected when clicked. Rows will be selectable only when click is set to true and rowSelection options are set to 'single' or 'multiple'.
		/// </summary>
		[ClientName(@"selectRowOnClick")]
		public bool SelectRowOnClick
		{
			get 
			{
				return this._selectRowOnClick;
			}
			set
			{
				this._selectRowOnClick = value;
				MarkDirty("SelectRowOnClick");
			}
		}

		/// <summary>
		/// For the handler references, the backing field name drops the "Ref" suffix, while
		/// MarkDirty and ClientName both use the full "...Ref" name. Keep those two strings in step
		/// with each other, not with the field name.
		/// </summary>
		internal string _gridCreated;
		/// <summary>
		///The function to call after the base html of the grid is created.
		/// </summary>
		[NativeProperty]
		[ClientName(@"gridCreatedRef")]
		public string GridCreatedRef
		{
			get 
			{
				return this._gridCreated;
			}
			set
			{
				this._gridCreated = value;
				MarkDirty("GridCreatedRef");
			}
		}

		internal string _gridInitialized;
		/// <summary>
		///The function to call after the grid has been initialized.
		/// </summary>
		[NativeProperty]
		[ClientName(@"gridInitializedRef")]
		public string GridInitializedRef
		{
			get 
			{
				return this._gridInitialized;
			}
			set
			{
				this._gridInitialized = value;
				MarkDirty("GridInitializedRef");
			}
		}

		internal string _dataPreLoad;
		/// <summary>
		///The function to call before a remote operation begins.
		/// </summary>
		[NativeProperty]
		[ClientName(@"dataPreLoadRef")]
		public string DataPreLoadRef
		{
			get 
			{
				return this._dataPreLoad;
			}
			set
			{
				this._dataPreLoad = value;
				MarkDirty("DataPreLoadRef");
			}
		}

		internal string _filteringExpressionsTreeChange;
		/// <summary>
		///The function to call when the filtering expression tree changes.
		/// </summary>
		[NativeProperty]
		[ClientName(@"filteringExpressionsTreeChangeRef")]
		public string FilteringExpressionsTreeChangeRef
		{
			get 
			{
				return this._filteringExpressionsTreeChange;
			}
			set
			{
				this._filteringExpressionsTreeChange = value;
				MarkDirty("FilteringExpressionsTreeChangeRef");
			}
		}

		internal string _advancedFilteringExpressionsTreeChange;
		/// <summary>
		///The function to call when the advanced filtering expression tree changes.
		/// </summary>
		[NativeProperty]
		[ClientName(@"advancedFilteringExpressionsTreeChangeRef")]
		public string AdvancedFilteringExpressionsTreeChangeRef
		{
			get 
			{
				return this._advancedFilteringExpressionsTreeChange;
			}
			set
			{
				this._advancedFilteringExpressionsTreeChange = value;
				MarkDirty("AdvancedFilteringExpressionsTreeChangeRef");
			}
		}

		internal string _gridScroll;
		/// <summary>
		///The function to call when the grid 'scrolled'.
		/// </summary>
		[NativeProperty]
		[ClientName(@"gridScrollRef")]
		public string GridScrollRef
		{
			get 
			{
				return this._gridScroll;
			}
			set
			{
				this._gridScroll = value;
				MarkDirty("GridScrollRef");
			}
		}

		internal string _cellClick;
		/// <summary>
		///The function to call after a cell is clicked.
		/// </summary>
		[NativeProperty]
		[ClientName(@"cellClickRef")]
		public string CellClickRef
		{
			get 
			{
				return this._cellClick;
			}
			set
			{
				this._cellClick = value;
				MarkDirty("CellClickRef");
			}
		}

		internal string _rowClick;
		/// <summary>
		///The function to call after a row is clicked.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowClickRef")]
		public string RowClickRef
		{
			get 
			{
				return this._rowClick;
			}
			set
			{
				this._rowClick = value;
				MarkDirty("RowClickRef");
			}
		}

		internal string _formGroupCreated;
		/// <summary>
		///The function to call after all FormGroup objects are created.
		/// </summary>
		[NativeProperty]
		[ClientName(@"formGroupCreatedRef")]
		public string FormGroupCreatedRef
		{
			get 
			{
				return this._formGroupCreated;
			}
			set
			{
				this._formGroupCreated = value;
				MarkDirty("FormGroupCreatedRef");
			}
		}

		internal string _validationStatusChange;
		/// <summary>
		///The function to call after the validation status changes for any row.
		/// </summary>
		[NativeProperty]
		[ClientName(@"validationStatusChangeRef")]
		public string ValidationStatusChangeRef
		{
			get 
			{
				return this._validationStatusChange;
			}
			set
			{
				this._validationStatusChange = value;
				MarkDirty("ValidationStatusChangeRef");
			}
		}

		internal string _selected;
		/// <summary>
		///Fires when a row is selected and all customization is complete.
		/// </summary>
		[NativeProperty]
		[ClientName(@"selectedRef")]
		public string SelectedRef
		{
			get 
			{
				return this._selected;
			}
			set
			{
				this._selected = value;
				MarkDirty("SelectedRef");
			}
		}

		internal string _rowSelectionChanging;
		/// <summary>
		///The function to call when the row selection is changing.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowSelectionChangingRef")]
		public string RowSelectionChangingRef
		{
			get 
			{
				return this._rowSelectionChanging;
			}
			set
			{
				this._rowSelectionChanging = value;
				MarkDirty("RowSelectionChangingRef");
			}
		}

		internal string _columnSelectionChanging;
		/// <summary>
		///The function to call when the column selection is changing.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnSelectionChangingRef")]
		public string ColumnSelectionChangingRef
		{
			get 
			{
				return this._columnSelectionChanging;
			}
			set
			{
				this._columnSelectionChanging = value;
				MarkDirty("ColumnSelectionChangingRef");
			}
		}

		internal string _columnPin;
		/// <summary>
		///Fires when a column is pinned or unpinned.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnPinRef")]
		public string ColumnPinRef
		{
			get 
			{
				return this._columnPin;
			}
			set
			{
				this._columnPin = value;
				MarkDirty("ColumnPinRef");
			}
		}

		internal string _columnPinned;
		/// <summary>
		///Fires when a column is pinned or unpinned and all customization is complete.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnPinnedRef")]
		public string ColumnPinnedRef
		{
			get 
			{
				return this._columnPinned;
			}
			set
			{
				this._columnPinned = value;
				MarkDirty("ColumnPinnedRef");
			}
		}

		internal string _cellEditEnter;
		/// <summary>
		///Event fires when a cell is made editable.
		/// </summary>
		[NativeProperty]
		[ClientName(@"cellEditEnterRef")]
		public string CellEditEnterRef
		{
			get 
			{
				return this._cellEditEnter;
			}
			set
			{
				this._cellEditEnter = value;
				MarkDirty("CellEditEnterRef");
			}
		}

		internal string _cellEditExit;
		/// <summary>
		///Fires when a cell editor is made non-editable and the contents of the cell are valid.
		/// </summary>
		[NativeProperty]
		[ClientName(@"cellEditExitRef")]
		public string CellEditExitRef
		{
			get 
			{
				return this._cellEditExit;
			}
			set
			{
				this._cellEditExit = value;
				MarkDirty("CellEditExitRef");
			}
		}

		internal string _cellEdit;
		/// <summary>
		///The function to call when a cell editor has a pending edit that is not pushed over to the dataset. This event fires for every keydown while the cell is in edit mode.
		/// </summary>
		[NativeProperty]
		[ClientName(@"cellEditRef")]
		public string CellEditRef
		{
			get 
			{
				return this._cellEdit;
			}
			set
			{
				this._cellEdit = value;
				MarkDirty("CellEditRef");
			}
		}

		internal string _cellEditDone;
		/// <summary>
		///Triggered when the edited value of a cell is set to the data source.
		/// </summary>
		[NativeProperty]
		[ClientName(@"cellEditDoneRef")]
		public string CellEditDoneRef
		{
			get 
			{
				return this._cellEditDone;
			}
			set
			{
				this._cellEditDone = value;
				MarkDirty("CellEditDoneRef");
			}
		}

		internal string _rowEditEnter;
		/// <summary>
		///The function to call when the a row is entering edit mode.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowEditEnterRef")]
		public string RowEditEnterRef
		{
			get 
			{
				return this._rowEditEnter;
			}
			set
			{
				this._rowEditEnter = value;
				MarkDirty("RowEditEnterRef");
			}
		}

		internal string _rowEdit;
		/// <summary>
		///The function to call when a row has been edited.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowEditRef")]
		public string RowEditRef
		{
			get 
			{
				return this._rowEdit;
			}
			set
			{
				this._rowEdit = value;
				MarkDirty("RowEditRef");
			}
		}

		internal string _rowEditDone;
		/// <summary>
		///Triggered when the edited data of a row is set to the data source.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowEditDoneRef")]
		public string RowEditDoneRef
		{
			get 
			{
				return this._rowEditDone;
			}
			set
			{
				this._rowEditDone = value;
				MarkDirty("RowEditDoneRef");
			}
		}

		internal string _rowEditExit;
		/// <summary>
		///Triggered when the row is exited.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowEditExitRef")]
		public string RowEditExitRef
		{
			get 
			{
				return this._rowEditExit;
			}
			set
			{
				this._rowEditExit = value;
				MarkDirty("RowEditExitRef");
			}
		}

		internal string _columnInit;
		/// <summary>
		///The function to call when a column has been generated and customized.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnInitRef")]
		public string ColumnInitRef
		{
			get 
			{
				return this._columnInit;
			}
			set
			{
				this._columnInit = value;
				MarkDirty("ColumnInitRef");
			}
		}

		internal string _columnsAutogenerated;
		/// <summary>
		///The function to call when columns have been auto-generated from data source.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnsAutogeneratedRef")]
		public string ColumnsAutogeneratedRef
		{
			get 
			{
				return this._columnsAutogenerated;
			}
			set
			{
				this._columnsAutogenerated = value;
				MarkDirty("ColumnsAutogeneratedRef");
			}
		}

		internal string _sorting;
		/// <summary>
		///The function to call before sorting has been performed.
		/// </summary>
		[NativeProperty]
		[ClientName(@"sortingRef")]
		public string SortingRef
		{
			get 
			{
				return this._sorting;
			}
			set
			{
				this._sorting = value;
				MarkDirty("SortingRef");
			}
		}

		internal string _sortingDone;
		/// <summary>
		///The function to call after sorting has been performed.
		/// </summary>
		[NativeProperty]
		[ClientName(@"sortingDoneRef")]
		public string SortingDoneRef
		{
			get 
			{
				return this._sortingDone;
			}
			set
			{
				this._sortingDone = value;
				MarkDirty("SortingDoneRef");
			}
		}

		internal string _filtering;
		/// <summary>
		///The function to call before filtering has been performed.
		/// </summary>
		[NativeProperty]
		[ClientName(@"filteringRef")]
		public string FilteringRef
		{
			get 
			{
				return this._filtering;
			}
			set
			{
				this._filtering = value;
				MarkDirty("FilteringRef");
			}
		}

		internal string _filteringDone;
		/// <summary>
		///The function to call after filtering has been performed.
		/// </summary>
		[NativeProperty]
		[ClientName(@"filteringDoneRef")]
		public string FilteringDoneRef
		{
			get 
			{
				return this._filteringDone;
			}
			set
			{
				this._filteringDone = value;
				MarkDirty("FilteringDoneRef");
			}
		}

		internal string _rowAdded;
		/// <summary>
		///The function to call after a new row is added.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowAddedRef")]
		public string RowAddedRef
		{
			get 
			{
				return this._rowAdded;
			}
			set
			{
				this._rowAdded = value;
				MarkDirty("RowAddedRef");
			}
		}

		internal string _rowDeleted;
		/// <summary>
		///Fires after a row has been deleted.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowDeletedRef")]
		public string RowDeletedRef
		{
			get 
			{
				return this._rowDeleted;
			}
			set
			{
				this._rowDeleted = value;
				MarkDirty("RowDeletedRef");
			}
		}

		internal string _rowDelete;
		/// <summary>
		///The function to call when a row is being deleted.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowDeleteRef")]
		public string RowDeleteRef
		{
			get 
			{
				return this._rowDelete;
			}
			set
			{
				this._rowDelete = value;
				MarkDirty("RowDeleteRef");
			}
		}

		internal string _rowAdd;
		/// <summary>
		///The function to call when a new row being added.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowAddRef")]
		public string RowAddRef
		{
			get 
			{
				return this._rowAdd;
			}
			set
			{
				this._rowAdd = value;
				MarkDirty("RowAddRef");
			}
		}

		internal string _columnResized;
		/// <summary>
		///The function to call a column is resized.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnResizedRef")]
		public string ColumnResizedRef
		{
			get 
			{
				return this._columnResized;
			}
			set
			{
				this._columnResized = value;
				MarkDirty("ColumnResizedRef");
			}
		}

		internal string _contextMenu;
		/// <summary>
		///The function to call when the grid context menu is opening.
		/// </summary>
		[NativeProperty]
		[ClientName(@"contextMenuRef")]
		public string ContextMenuRef
		{
			get 
			{
				return this._contextMenu;
			}
			set
			{
				this._contextMenu = value;
				MarkDirty("ContextMenuRef");
			}
		}

		internal string _doubleClick;
		/// <summary>
		///The function to call when a double click is performed on the grid. Enabling this event may impact performance.
		/// </summary>
		[NativeProperty]
		[ClientName(@"doubleClickRef")]
		public string DoubleClickRef
		{
			get 
			{
				return this._doubleClick;
			}
			set
			{
				this._doubleClick = value;
				MarkDirty("DoubleClickRef");
			}
		}

		internal string _columnVisibilityChanging;
		/// <summary>
		///Fires when a column is hidden or shown.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnVisibilityChangingRef")]
		public string ColumnVisibilityChangingRef
		{
			get 
			{
				return this._columnVisibilityChanging;
			}
			set
			{
				this._columnVisibilityChanging = value;
				MarkDirty("ColumnVisibilityChangingRef");
			}
		}

		internal string _columnVisibilityChanged;
		/// <summary>
		///Fires when a column is hidden or shown and all customization is complete.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnVisibilityChangedRef")]
		public string ColumnVisibilityChangedRef
		{
			get 
			{
				return this._columnVisibilityChanged;
			}
			set
			{
				this._columnVisibilityChanged = value;
				MarkDirty("ColumnVisibilityChangedRef");
			}
		}

		internal string _columnMovingStart;
		/// <summary>
		///The function to call when the user releases the mouse button on a draggable column header, but before a column is moved. Can be used to prevent a column from moving or change the placeholder before the column is moved.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnMovingStartRef")]
		public string ColumnMovingStartRef
		{
			get 
			{
				return this._columnMovingStart;
			}
			set
			{
				this._columnMovingStart = value;
				MarkDirty("ColumnMovingStartRef");
			}
		}

		internal string _columnMoving;
		/// <summary>
		///The function to call when a column is moving to a new location within the grid.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnMovingRef")]
		public string ColumnMovingRef
		{
			get 
			{
				return this._columnMoving;
			}
			set
			{
				this._columnMoving = value;
				MarkDirty("ColumnMovingRef");
			}
		}

		internal string _columnMovingEnd;
		/// <summary>
		///The function to call when the column has finished moving.
		/// </summary>
		[NativeProperty]
		[ClientName(@"columnMovingEndRef")]
		public string ColumnMovingEndRef
		{
			get 
			{
				return this._columnMovingEnd;
			}
			set
			{
				this._columnMovingEnd = value;
				MarkDirty("ColumnMovingEndRef");
			}
		}

		internal string _gridKeydown;
		/// <summary>
		///The function to call when a key is pressed on the grid.
		/// </summary>
		[NativeProperty]
		[ClientName(@"gridKeydownRef")]
		public string GridKeydownRef
		{
			get 
			{
				return this._gridKeydown;
			}
			set
			{
				this._gridKeydown = value;
				MarkDirty("GridKeydownRef");
			}
		}

		internal string _rowDragStart;
		/// <summary>
		///The function to call when the user releases the mouse button on a draggable row, but before a column is moved. Can be used to prevent a row from moving.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowDragStartRef")]
		public string RowDragStartRef
		{
			get 
			{
				return this._rowDragStart;
			}
			set
			{
				this._rowDragStart = value;
				MarkDirty("RowDragStartRef");
			}
		}

		internal string _rowDragEnd;
		/// <summary>
		///The function to call when the dragged row is dropped within the grid.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowDragEndRef")]
		public string RowDragEndRef
		{
			get 
			{
				return this._rowDragEnd;
			}
			set
			{
				this._rowDragEnd = value;
				MarkDirty("RowDragEndRef");
			}
		}

		internal string _gridCopy;
		/// <summary>
		///The function to call when user performs a copy operation
		/// </summary>
		[NativeProperty]
		[ClientName(@"gridCopyRef")]
		public string GridCopyRef
		{
			get 
			{
				return this._gridCopy;
			}
			set
			{
				this._gridCopy = value;
				MarkDirty("GridCopyRef");
			}
		}

		internal string _expansionStatesChange;
		/// <summary>
		///The function to call when the row expansion states change.
		/// </summary>
		[NativeProperty]
		[ClientName(@"expansionStatesChangeRef")]
		public string ExpansionStatesChangeRef
		{
			get 
			{
				return this._expansionStatesChange;
			}
			set
			{
				this._expansionStatesChange = value;
				MarkDirty("ExpansionStatesChangeRef");
			}
		}

		internal string _selectedRowsChange;
		/// <summary>
		///The function to call when the collection of selected rows changes.
		/// </summary>
		[NativeProperty]
		[ClientName(@"selectedRowsChangeRef")]
		public string SelectedRowsChangeRef
		{
			get 
			{
				return this._selectedRowsChange;
			}
			set
			{
				this._selectedRowsChange = value;
				MarkDirty("SelectedRowsChangeRef");
			}
		}

		internal string _childrenResolved;
		/// <summary>
		///The function to call when Row Islands internal children have been resolved.
		/// </summary>
		[NativeProperty]
		[ClientName(@"childrenResolvedRef")]
		public string ChildrenResolvedRef
		{
			get 
			{
				return this._childrenResolved;
			}
			set
			{
				this._childrenResolved = value;
				MarkDirty("ChildrenResolvedRef");
			}
		}

		internal string _rowToggle;
		/// <summary>
		///The function to call when a row collapse or expand action occurs.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowToggleRef")]
		public string RowToggleRef
		{
			get 
			{
				return this._rowToggle;
			}
			set
			{
				this._rowToggle = value;
				MarkDirty("RowToggleRef");
			}
		}

		internal string _rowPinning;
		/// <summary>
		///The function to call when a row is about to be pinned or unpinned.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowPinningRef")]
		public string RowPinningRef
		{
			get 
			{
				return this._rowPinning;
			}
			set
			{
				this._rowPinning = value;
				MarkDirty("RowPinningRef");
			}
		}

		internal string _rowPinned;
		/// <summary>
		///The function to call after a row is pinned or unpinned.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rowPinnedRef")]
		public string RowPinnedRef
		{
			get 
			{
				return this._rowPinned;
			}
			set
			{
				this._rowPinned = value;
				MarkDirty("RowPinnedRef");
			}
		}

		internal string _activeNodeChange;
		/// <summary>
		///The function to call when the focused node changes.
		/// </summary>
		[NativeProperty]
		[ClientName(@"activeNodeChangeRef")]
		public string ActiveNodeChangeRef
		{
			get 
			{
				return this._activeNodeChange;
			}
			set
			{
				this._activeNodeChange = value;
				MarkDirty("ActiveNodeChangeRef");
			}
		}

		internal string _sortingExpressionsChange;
		/// <summary>
		///The function to call when the sorting expressions change on the grid.
		/// </summary>
		[NativeProperty]
		[ClientName(@"sortingExpressionsChangeRef")]
		public string SortingExpressionsChangeRef
		{
			get 
			{
				return this._sortingExpressionsChange;
			}
			set
			{
				this._sortingExpressionsChange = value;
				MarkDirty("SortingExpressionsChangeRef");
			}
		}

		internal string _toolbarExporting;
		/// <summary>
		///The function to call when the toolbar is about to export data to a file.
		/// </summary>
		[NativeProperty]
		[ClientName(@"toolbarExportingRef")]
		public string ToolbarExportingRef
		{
			get 
			{
				return this._toolbarExporting;
			}
			set
			{
				this._toolbarExporting = value;
				MarkDirty("ToolbarExportingRef");
			}
		}

		internal string _rangeSelected;
		/// <summary>
		///The function to call when a range has been selected.
		/// </summary>
		[NativeProperty]
		[ClientName(@"rangeSelectedRef")]
		public string RangeSelectedRef
		{
			get 
			{
				return this._rangeSelected;
			}
			set
			{
				this._rangeSelected = value;
				MarkDirty("RangeSelectedRef");
			}
		}

		internal string _rendered;
		/// <summary>
		///Triggered when the grid html has been changed as a result of a state change. This can only occur when state persistence is enabled.
		/// </summary>
		[NativeProperty]
		[ClientName(@"renderedRef")]
		public string RenderedRef
		{
			get 
			{
				return this._rendered;
			}
			set
			{
				this._rendered = value;
				MarkDirty("RenderedRef");
			}
		}

		internal string _dataChanging;
		/// <summary>
		///The function to call when the data source is changing, but before the grid performs an action upon it (specifically when the data source is set on the server in ASP.NET).
		/// </summary>
		[NativeProperty]
		[ClientName(@"dataChangingRef")]
		public string DataChangingRef
		{
			get 
			{
				return this._dataChanging;
			}
			set
			{
				this._dataChanging = value;
				MarkDirty("DataChangingRef");
			}
		}

		internal string _dataChanged;
		/// <summary>
		///The function to call when the data source changes and this grid performs an initial operation upon it (specifically when the data source is set on the server in ASP.NET).
		/// </summary>
		[NativeProperty]
		[ClientName(@"dataChangedRef")]
		public string DataChangedRef
		{
			get 
			{
				return this._dataChanged;
			}
			set
			{
				this._dataChanged = value;
				MarkDirty("DataChangedRef");
			}
		}

		#endregion Properties

		#region Public Properties 

		/// <summary>
		/// Returns the client control type that this description represents in CLR terms
		/// </summary>
		public virtual string Type
		{
			// This string is the client control type name for this description. Code that picks
			// the client type by name depends on it, so it stays fixed even if the class is
			// renamed.
			get
			{
				return "WebRowIsland";
			}
		}

		#endregion Public Properties 
	}
}
