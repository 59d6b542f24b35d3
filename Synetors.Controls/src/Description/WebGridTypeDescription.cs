/*
 * Describes a grid as a flat set of properties, each backed by a private field and tagged with a
 * camelCase client name through ClientName. Each setter does two things in order: it stores the
 * new value, then calls the inherited MarkDirty with the C# property name. Getters just return the
 * field. Nothing is computed or validated, and no setter reads or updates another property.
 * Related values, such as the column arrays or the paging numbers, therefore stay consistent only
 * if callers set them together. Some properties hold other grid descriptions, so instances can
 * link into a graph.
 */
using System;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Every member below follows one shape: a private field, a getter that returns it, and a
	/// setter that assigns it and then reports the change through MarkDirty. Adding a property
	/// means repeating all three parts. The string passed to MarkDirty must be the property's own
	/// name, not the camelCase value in ClientName.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class WebGridTypeDescription : WebGridDataBindableDescription
	{
		/// <summary>
		/// Returns the same constant string for every instance. This includes instances reached
		/// through LastChildGrid, GridParent or RootGrid, so this value alone cannot tell a parent
		/// grid from a child grid.
		/// </summary>
		public override string Type { get { return "WebGridType"; } }
		
		/// <summary>
		/// The constructor assigns nothing. Every field starts at its language default (null for
		/// strings, objects and arrays, false for bools, 0 for doubles), and MarkDirty is not
		/// called for any property until a caller assigns it.
		/// </summary>
		public WebGridTypeDescription() {}

		/// <summary>
		/// Backing field for DisplayDensity. It is only written through the setter below, so every
		/// change to it is paired with a MarkDirty call. Writing the field directly from elsewhere
		/// in the class would skip that call.
		/// </summary>
		private string _displayDensity;

		/// <summary>
		/// ClientName carries the camelCase spelling "displayDensity", while the setter reports
		/// "DisplayDensity". The two spellings differ only in the case of the first letter here,
		/// but they are kept as separate literals, so renaming one does not rename the other.
		/// </summary>
		[ClientName("displayDensity")]
		public string DisplayDensity
		{
			get
			{
				return _displayDensity;
			}
			// The setter does not compare the incoming value with the stored one. Assigning the
			// value the property already holds still calls MarkDirty, and so does assigning null
			// or an empty string.
			set
			{
				// The field is written before MarkDirty runs. Anything that MarkDirty triggers and
				// that reads DisplayDensity back therefore sees the new value; swapping these two
				// lines would expose the old one.
				_displayDensity = value;
				// The name is a plain string literal rather than nameof. A typo or a missed rename
				// compiles without error and reports a name that matches no property.
				MarkDirty("DisplayDensity");
			}
		}

		/// <summary>
		/// Holds any string, including null or empty. No format is checked here, so whatever is
		/// assigned is stored and reported as changed unchanged.
		/// </summary>
		private string _locale;

		[ClientName("locale")]
		public string Locale
		{
			get
			{
				return _locale;
			}
			set
			{
				_locale = value;
				MarkDirty("Locale");
			}
		}

		/// <summary>
		/// Holds a reference to another description object. Changing members of that object later
		/// does not pass through this setter, so only assigning a different (or the same) instance
		/// here calls MarkDirty("ResourceStrings").
		/// </summary>
		private WebGridResourceStringsDescription _resourceStrings;

		[ClientName("resourceStrings")]
		public WebGridResourceStringsDescription ResourceStrings
		{
			get
			{
				return _resourceStrings;
			}
			set
			{
				_resourceStrings = value;
				MarkDirty("ResourceStrings");
			}
		}

		/// <summary>
		/// Boolean flags such as RowEditable default to false, because the constructor sets
		/// nothing. A flag that is never assigned stays false and is never reported through
		/// MarkDirty.
		/// </summary>
		private bool _rowEditable;

		[ClientName("rowEditable")]
		public bool RowEditable
		{
			get
			{
				return _rowEditable;
			}
			set
			{
				_rowEditable = value;
				MarkDirty("RowEditable");
			}
		}

		/// <summary>
		/// Like every flag in this class, this one is independent: setting it does not change or
		/// check any other property, such as the summary-related strings or heights further down.
		/// </summary>
		private bool _rootSummariesEnabled;

		[ClientName("rootSummariesEnabled")]
		public bool RootSummariesEnabled
		{
			get
			{
				return _rootSummariesEnabled;
			}
			set
			{
				_rootSummariesEnabled = value;
				MarkDirty("RootSummariesEnabled");
			}
		}

		/// <summary>
		/// AllowFiltering and AllowAdvancedFiltering, further down, are separate fields. Setting
		/// one leaves the other untouched, and nothing here requires them to agree.
		/// </summary>
		private bool _allowFiltering;

		[ClientName("allowFiltering")]
		public bool AllowFiltering
		{
			get
			{
				return _allowFiltering;
			}
			set
			{
				_allowFiltering = value;
				MarkDirty("AllowFiltering");
			}
		}

		private bool _rowDraggable;

		[ClientName("rowDraggable")]
		public bool RowDraggable
		{
			get
			{
				return _rowDraggable;
			}
			set
			{
				_rowDraggable = value;
				MarkDirty("RowDraggable");
			}
		}

		/// <summary>
		/// Typed as object, so any value can be stored: a string, a boxed number or an array. No
		/// conversion or type check happens on assignment.
		/// </summary>
		private object _primaryKey;

		[ClientName("primaryKey")]
		public object PrimaryKey
		{
			get
			{
				return _primaryKey;
			}
			set
			{
				_primaryKey = value;
				MarkDirty("PrimaryKey");
			}
		}

		/// <summary>
		/// Stored as a plain string with no uniqueness or format check. Two instances may hold the
		/// same value, or both may hold null.
		/// </summary>
		private string _id;

		[ClientName("id")]
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
				MarkDirty("Id");
			}
		}

		/// <summary>
		/// Doubles such as RenderedRowHeight default to 0 and accept any double, including
		/// negatives, NaN and infinities, since the setter performs no range check.
		/// </summary>
		private double _renderedRowHeight;

		[ClientName("renderedRowHeight")]
		public double RenderedRowHeight
		{
			get
			{
				return _renderedRowHeight;
			}
			set
			{
				_renderedRowHeight = value;
				MarkDirty("RenderedRowHeight");
			}
		}

		/// <summary>
		/// The three doubles PipeTrigger, SummaryPipeTrigger and FilteringPipeTrigger each have
		/// their own field and their own MarkDirty name. Changing one never marks the others.
		/// </summary>
		private double _pipeTrigger;

		[ClientName("pipeTrigger")]
		public double PipeTrigger
		{
			get
			{
				return _pipeTrigger;
			}
			set
			{
				_pipeTrigger = value;
				MarkDirty("PipeTrigger");
			}
		}

		/// <summary>
		/// Like PipeTrigger, this value is only stored and reported. Assigning the same number
		/// twice still produces two MarkDirty("SummaryPipeTrigger") calls.
		/// </summary>
		private double _summaryPipeTrigger;

		[ClientName("summaryPipeTrigger")]
		public double SummaryPipeTrigger
		{
			get
			{
				return _summaryPipeTrigger;
			}
			set
			{
				_summaryPipeTrigger = value;
				MarkDirty("SummaryPipeTrigger");
			}
		}

		/// <summary>
		/// Independent of PipeTrigger and SummaryPipeTrigger above. The class does not derive any
		/// one of the three from the others.
		/// </summary>
		private double _filteringPipeTrigger;

		[ClientName("filteringPipeTrigger")]
		public double FilteringPipeTrigger
		{
			get
			{
				return _filteringPipeTrigger;
			}
			set
			{
				_filteringPipeTrigger = value;
				MarkDirty("FilteringPipeTrigger");
			}
		}

		/// <summary>
		/// HasColumnLayouts is stored as given, not computed from the column arrays further down.
		/// It can therefore disagree with their contents if callers update only one side.
		/// </summary>
		private bool _hasColumnLayouts;

		[ClientName("hasColumnLayouts")]
		public bool HasColumnLayouts
		{
			get
			{
				return _hasColumnLayouts;
			}
			set
			{
				_hasColumnLayouts = value;
				MarkDirty("HasColumnLayouts");
			}
		}

		/// <summary>
		/// Moving and HasMovableColumns, further down, are separate flags. Setting one has no
		/// effect on the other.
		/// </summary>
		private bool _moving;

		[ClientName("moving")]
		public bool Moving
		{
			get
			{
				return _moving;
			}
			set
			{
				_moving = value;
				MarkDirty("Moving");
			}
		}

		/// <summary>
		/// IsLoading is a plain stored flag; setting it starts or stops nothing in this class.
		/// </summary>
		private bool _isLoading;

		[ClientName("isLoading")]
		public bool IsLoading
		{
			get
			{
				return _isLoading;
			}
			set
			{
				_isLoading = value;
				MarkDirty("IsLoading");
			}
		}

		/// <summary>
		/// Holds a reference to a strategy description. Replacing the instance marks the property
		/// dirty, but changing that object's own members does not.
		/// </summary>
		private WebDataCloneStrategyDescription _dataCloneStrategy;

		[ClientName("dataCloneStrategy")]
		public WebDataCloneStrategyDescription DataCloneStrategy
		{
			get
			{
				return _dataCloneStrategy;
			}
			set
			{
				_dataCloneStrategy = value;
				MarkDirty("DataCloneStrategy");
			}
		}

		/// <summary>
		/// Typed as a service description rather than object, so only that type or null can be
		/// assigned here.
		/// </summary>
		private WebGridServiceTypeDescription _gridAPI;

		[ClientName("gridAPI")]
		public WebGridServiceTypeDescription GridAPI
		{
			get
			{
				return _gridAPI;
			}
			set
			{
				_gridAPI = value;
				MarkDirty("GridAPI");
			}
		}

		/// <summary>
		/// Any string, including null or empty, is accepted; no set of allowed values is enforced
		/// here. FilteringLogic, further down, is a separate string and is not tied to this one.
		/// </summary>
		private string _filterMode;

		[ClientName("filterMode")]
		public string FilterMode
		{
			get
			{
				return _filterMode;
			}
			set
			{
				_filterMode = value;
				MarkDirty("FilterMode");
			}
		}

		/// <summary>
		/// The object-typed properties from here to Outlet accept any value without a type check.
		/// Code reading them must cast, and a cast to the wrong type fails at run time, not at
		/// compile time.
		/// </summary>
		private object _theadRow;

		[ClientName("theadRow")]
		public object TheadRow
		{
			get
			{
				return _theadRow;
			}
			set
			{
				_theadRow = value;
				MarkDirty("TheadRow");
			}
		}

		/// <summary>
		/// GroupArea and TreeGroupArea, further down, are separate fields. Assigning one does not
		/// affect the other.
		/// </summary>
		private object _groupArea;

		[ClientName("groupArea")]
		public object GroupArea
		{
			get
			{
				return _groupArea;
			}
			set
			{
				_groupArea = value;
				MarkDirty("GroupArea");
			}
		}

		/// <summary>
		/// Properties whose names end in Ref, such as FilterCellListRef, hold a string rather than
		/// the collection itself. This class never looks up or checks what the string refers to.
		/// </summary>
		private string _filterCellListRef;

		[ClientName("filterCellListRef")]
		public string FilterCellListRef
		{
			get
			{
				return _filterCellListRef;
			}
			set
			{
				_filterCellListRef = value;
				MarkDirty("FilterCellListRef");
			}
		}

		/// <summary>
		/// Stored as object with no type check. Replacing it calls MarkDirty("FilteringRow").
		/// </summary>
		private object _filteringRow;

		[ClientName("filteringRow")]
		public object FilteringRow
		{
			get
			{
				return _filteringRow;
			}
			set
			{
				_filteringRow = value;
				MarkDirty("FilteringRow");
			}
		}

		/// <summary>
		/// Any object may be assigned; null is stored like any other value and still reported
		/// through MarkDirty.
		/// </summary>
		private object _actionStrip;

		[ClientName("actionStrip")]
		public object ActionStrip
		{
			get
			{
				return _actionStrip;
			}
			set
			{
				_actionStrip = value;
				MarkDirty("ActionStrip");
			}
		}

		/// <summary>
		/// Plain object storage. The setter does nothing beyond assigning the field and reporting
		/// the change.
		/// </summary>
		private object _resizeLine;

		[ClientName("resizeLine")]
		public object ResizeLine
		{
			get
			{
				return _resizeLine;
			}
			set
			{
				_resizeLine = value;
				MarkDirty("ResizeLine");
			}
		}

		/// <summary>
		/// Paginator is a single object, while PaginatorList below is an array of paginator
		/// descriptions. Nothing links the two, so assigning one leaves the other as it was.
		/// </summary>
		private object _paginator;

		[ClientName("paginator")]
		public object Paginator
		{
			get
			{
				return _paginator;
			}
			set
			{
				_paginator = value;
				MarkDirty("Paginator");
			}
		}

		/// <summary>
		/// Arrays are stored by reference. Writing into an element, for example PaginatorList[0] =
		/// x, bypasses this setter and so does not call MarkDirty. Only assigning a whole array,
		/// even the same one, reports a change.
		/// </summary>
		private WebPaginatorDescription[] _paginatorList;

		[ClientName("paginatorList")]
		public WebPaginatorDescription[] PaginatorList
		{
			get
			{
				return _paginatorList;
			}
			set
			{
				_paginatorList = value;
				MarkDirty("PaginatorList");
			}
		}

		/// <summary>
		/// CrudService, SummaryService, SelectionService, Navigation and FilteringService are all
		/// untyped objects. Each setter stores whatever it receives and reports only its own name.
		/// </summary>
		private object _crudService;

		[ClientName("crudService")]
		public object CrudService
		{
			get
			{
				return _crudService;
			}
			set
			{
				_crudService = value;
				MarkDirty("CrudService");
			}
		}

		private object _summaryService;

		[ClientName("summaryService")]
		public object SummaryService
		{
			get
			{
				return _summaryService;
			}
			set
			{
				_summaryService = value;
				MarkDirty("SummaryService");
			}
		}

		/// <summary>
		/// Holds a state description object. As with other reference-typed properties, only
		/// replacing the reference here calls MarkDirty.
		/// </summary>
		private WebForOfStateDescription _virtualizationState;

		[ClientName("virtualizationState")]
		public WebForOfStateDescription VirtualizationState
		{
			get
			{
				return _virtualizationState;
			}
			set
			{
				_virtualizationState = value;
				MarkDirty("VirtualizationState");
			}
		}

		/// <summary>
		/// Stored as object with no type check. Replacing it calls MarkDirty("SelectionService").
		/// </summary>
		private object _selectionService;

		[ClientName("selectionService")]
		public object SelectionService
		{
			get
			{
				return _selectionService;
			}
			set
			{
				_selectionService = value;
				MarkDirty("SelectionService");
			}
		}

		private object _navigation;

		[ClientName("navigation")]
		public object Navigation
		{
			get
			{
				return _navigation;
			}
			set
			{
				_navigation = value;
				MarkDirty("Navigation");
			}
		}

		/// <summary>
		/// Untyped like the other services above. Null is accepted and reported as a change.
		/// </summary>
		private object _filteringService;

		[ClientName("filteringService")]
		public object FilteringService
		{
			get
			{
				return _filteringService;
			}
			set
			{
				_filteringService = value;
				MarkDirty("FilteringService");
			}
		}

		/// <summary>
		/// Plain object storage with the usual store-then-report setter.
		/// </summary>
		private object _outlet;

		[ClientName("outlet")]
		public object Outlet
		{
			get
			{
				return _outlet;
			}
			set
			{
				_outlet = value;
				MarkDirty("Outlet");
			}
		}

		/// <summary>
		/// A stored flag, not derived from the column arrays. It may disagree with them if callers
		/// set only one.
		/// </summary>
		private bool _hasMovableColumns;

		[ClientName("hasMovableColumns")]
		public bool HasMovableColumns
		{
			get
			{
				return _hasMovableColumns;
			}
			set
			{
				_hasMovableColumns = value;
				MarkDirty("HasMovableColumns");
			}
		}

		/// <summary>
		/// IsRowSelectable, ShowRowSelectors and IsMultiRowSelectionEnabled, further down, are
		/// independent flags. Setting one does not adjust the others or the RowSelection string.
		/// </summary>
		private bool _isRowSelectable;

		[ClientName("isRowSelectable")]
		public bool IsRowSelectable
		{
			get
			{
				return _isRowSelectable;
			}
			set
			{
				_isRowSelectable = value;
				MarkDirty("IsRowSelectable");
			}
		}

		private bool _showRowSelectors;

		[ClientName("showRowSelectors")]
		public bool ShowRowSelectors
		{
			get
			{
				return _showRowSelectors;
			}
			set
			{
				_showRowSelectors = value;
				MarkDirty("ShowRowSelectors");
			}
		}

		/// <summary>
		/// IsPinningToStart and IsRowPinningToTop, further down, are separate flags. Nothing here
		/// links either of them to the Pinning description object.
		/// </summary>
		private bool _isPinningToStart;

		[ClientName("isPinningToStart")]
		public bool IsPinningToStart
		{
			get
			{
				return _isPinningToStart;
			}
			set
			{
				_isPinningToStart = value;
				MarkDirty("IsPinningToStart");
			}
		}

		/// <summary>
		/// Holds whatever object is assigned, with no check that it appears in any of the column
		/// arrays.
		/// </summary>
		private object _columnInDrag;

		[ClientName("columnInDrag")]
		public object ColumnInDrag
		{
			get
			{
				return _columnInDrag;
			}
			set
			{
				_columnInDrag = value;
				MarkDirty("ColumnInDrag");
			}
		}

		/// <summary>
		/// PinnedWidth and UnpinnedWidth are stored independently. Nothing here checks that they
		/// add up to CalcWidth or OuterWidth, or that either is non-negative.
		/// </summary>
		private double _pinnedWidth;

		[ClientName("pinnedWidth")]
		public double PinnedWidth
		{
			get
			{
				return _pinnedWidth;
			}
			set
			{
				_pinnedWidth = value;
				MarkDirty("PinnedWidth");
			}
		}

		private double _unpinnedWidth;

		[ClientName("unpinnedWidth")]
		public double UnpinnedWidth
		{
			get
			{
				return _unpinnedWidth;
			}
			set
			{
				_unpinnedWidth = value;
				MarkDirty("UnpinnedWidth");
			}
		}

		/// <summary>
		/// Any double is accepted, including negative values and NaN.
		/// </summary>
		private double _summariesMargin;

		[ClientName("summariesMargin")]
		public double SummariesMargin
		{
			get
			{
				return _summariesMargin;
			}
			set
			{
				_summariesMargin = value;
				MarkDirty("SummariesMargin");
			}
		}

		/// <summary>
		/// Any string, including null, is stored and reported as a change.
		/// </summary>
		private string _headSelectorBaseAriaLabel;

		[ClientName("headSelectorBaseAriaLabel")]
		public string HeadSelectorBaseAriaLabel
		{
			get
			{
				return _headSelectorBaseAriaLabel;
			}
			set
			{
				_headSelectorBaseAriaLabel = value;
				MarkDirty("HeadSelectorBaseAriaLabel");
			}
		}

		/// <summary>
		/// A stored flag. It does not reflect whether VisibleColumns is empty unless callers keep
		/// the two in step.
		/// </summary>
		private bool _hasVisibleColumns;

		[ClientName("hasVisibleColumns")]
		public bool HasVisibleColumns
		{
			get
			{
				return _hasVisibleColumns;
			}
			set
			{
				_hasVisibleColumns = value;
				MarkDirty("HasVisibleColumns");
			}
		}

		/// <summary>
		/// HasExpandableChildren and ShowExpandAll are separate flags. Setting one leaves the other
		/// untouched.
		/// </summary>
		private bool _hasExpandableChildren;

		[ClientName("hasExpandableChildren")]
		public bool HasExpandableChildren
		{
			get
			{
				return _hasExpandableChildren;
			}
			set
			{
				_hasExpandableChildren = value;
				MarkDirty("HasExpandableChildren");
			}
		}

		private bool _showExpandAll;

		[ClientName("showExpandAll")]
		public bool ShowExpandAll
		{
			get
			{
				return _showExpandAll;
			}
			set
			{
				_showExpandAll = value;
				MarkDirty("ShowExpandAll");
			}
		}

		/// <summary>
		/// Counts such as HiddenColumnsCount and PinnedColumnsCount are stored as double rather
		/// than an integer type. The setter therefore accepts fractional, negative or NaN values.
		/// These counts are also not derived from the column arrays, so a count of 2 can sit beside
		/// any number of pinned columns.
		/// </summary>
		private double _hiddenColumnsCount;

		[ClientName("hiddenColumnsCount")]
		public double HiddenColumnsCount
		{
			get
			{
				return _hiddenColumnsCount;
			}
			set
			{
				_hiddenColumnsCount = value;
				MarkDirty("HiddenColumnsCount");
			}
		}

		private double _pinnedColumnsCount;

		[ClientName("pinnedColumnsCount")]
		public double PinnedColumnsCount
		{
			get
			{
				return _pinnedColumnsCount;
			}
			set
			{
				_pinnedColumnsCount = value;
				MarkDirty("PinnedColumnsCount");
			}
		}

		/// <summary>
		/// The template reference strings from here down each get their own field and MarkDirty
		/// name. Assigning one, for example SortAscendingHeaderIconTemplateRef, never marks
		/// SortHeaderIconTemplateRef or SortDescendingHeaderIconTemplateRef.
		/// </summary>
		private string _iconTemplateRef;

		[ClientName("iconTemplateRef")]
		public string IconTemplateRef
		{
			get
			{
				return _iconTemplateRef;
			}
			set
			{
				_iconTemplateRef = value;
				MarkDirty("IconTemplateRef");
			}
		}

		/// <summary>
		/// Stored as a plain string; its target is never resolved or checked here.
		/// </summary>
		private string _groupRowTemplateRef;

		[ClientName("groupRowTemplateRef")]
		public string GroupRowTemplateRef
		{
			get
			{
				return _groupRowTemplateRef;
			}
			set
			{
				_groupRowTemplateRef = value;
				MarkDirty("GroupRowTemplateRef");
			}
		}

		private string _groupByRowSelectorTemplateRef;

		[ClientName("groupByRowSelectorTemplateRef")]
		public string GroupByRowSelectorTemplateRef
		{
			get
			{
				return _groupByRowSelectorTemplateRef;
			}
			set
			{
				_groupByRowSelectorTemplateRef = value;
				MarkDirty("GroupByRowSelectorTemplateRef");
			}
		}

		/// <summary>
		/// Any string is accepted; null and empty are stored the same way as other values.
		/// </summary>
		private string _rowLoadingIndicatorTemplateRef;

		[ClientName("rowLoadingIndicatorTemplateRef")]
		public string RowLoadingIndicatorTemplateRef
		{
			get
			{
				return _rowLoadingIndicatorTemplateRef;
			}
			set
			{
				_rowLoadingIndicatorTemplateRef = value;
				MarkDirty("RowLoadingIndicatorTemplateRef");
			}
		}

		private string _headSelectorTemplateRef;

		[ClientName("headSelectorTemplateRef")]
		public string HeadSelectorTemplateRef
		{
			get
			{
				return _headSelectorTemplateRef;
			}
			set
			{
				_headSelectorTemplateRef = value;
				MarkDirty("HeadSelectorTemplateRef");
			}
		}

		private string _rowSelectorTemplateRef;

		[ClientName("rowSelectorTemplateRef")]
		public string RowSelectorTemplateRef
		{
			get
			{
				return _rowSelectorTemplateRef;
			}
			set
			{
				_rowSelectorTemplateRef = value;
				MarkDirty("RowSelectorTemplateRef");
			}
		}

		/// <summary>
		/// SortHeaderIconTemplateRef has no fallback relationship, in this class, with the
		/// ascending and descending variants that follow. Each is simply stored.
		/// </summary>
		private string _sortHeaderIconTemplateRef;

		[ClientName("sortHeaderIconTemplateRef")]
		public string SortHeaderIconTemplateRef
		{
			get
			{
				return _sortHeaderIconTemplateRef;
			}
			set
			{
				_sortHeaderIconTemplateRef = value;
				MarkDirty("SortHeaderIconTemplateRef");
			}
		}

		private string _sortAscendingHeaderIconTemplateRef;

		[ClientName("sortAscendingHeaderIconTemplateRef")]
		public string SortAscendingHeaderIconTemplateRef
		{
			get
			{
				return _sortAscendingHeaderIconTemplateRef;
			}
			set
			{
				_sortAscendingHeaderIconTemplateRef = value;
				MarkDirty("SortAscendingHeaderIconTemplateRef");
			}
		}

		private string _sortDescendingHeaderIconTemplateRef;

		[ClientName("sortDescendingHeaderIconTemplateRef")]
		public string SortDescendingHeaderIconTemplateRef
		{
			get
			{
				return _sortDescendingHeaderIconTemplateRef;
			}
			set
			{
				_sortDescendingHeaderIconTemplateRef = value;
				MarkDirty("SortDescendingHeaderIconTemplateRef");
			}
		}

		/// <summary>
		/// HeaderCollapseIndicatorTemplateRef and HeaderExpandIndicatorTemplateRef, below, are
		/// independent strings. Setting one does not clear or change the other.
		/// </summary>
		private string _headerCollapseIndicatorTemplateRef;

		[ClientName("headerCollapseIndicatorTemplateRef")]
		public string HeaderCollapseIndicatorTemplateRef
		{
			get
			{
				return _headerCollapseIndicatorTemplateRef;
			}
			set
			{
				_headerCollapseIndicatorTemplateRef = value;
				MarkDirty("HeaderCollapseIndicatorTemplateRef");
			}
		}

		private string _headerExpandIndicatorTemplateRef;

		[ClientName("headerExpandIndicatorTemplateRef")]
		public string HeaderExpandIndicatorTemplateRef
		{
			get
			{
				return _headerExpandIndicatorTemplateRef;
			}
			set
			{
				_headerExpandIndicatorTemplateRef = value;
				MarkDirty("HeaderExpandIndicatorTemplateRef");
			}
		}

		/// <summary>
		/// Unlike the Ref-suffixed template properties above, DragIndicatorIconTemplate and
		/// DragIndicatorIconBase are typed as object, so any value can be stored without
		/// conversion.
		/// </summary>
		private object _dragIndicatorIconTemplate;

		[ClientName("dragIndicatorIconTemplate")]
		public object DragIndicatorIconTemplate
		{
			get
			{
				return _dragIndicatorIconTemplate;
			}
			set
			{
				_dragIndicatorIconTemplate = value;
				MarkDirty("DragIndicatorIconTemplate");
			}
		}

		private object _dragIndicatorIconBase;

		[ClientName("dragIndicatorIconBase")]
		public object DragIndicatorIconBase
		{
			get
			{
				return _dragIndicatorIconBase;
			}
			set
			{
				_dragIndicatorIconBase = value;
				MarkDirty("DragIndicatorIconBase");
			}
		}

		/// <summary>
		/// Plain stored flag, false until assigned.
		/// </summary>
		private bool _disableTransitions;

		[ClientName("disableTransitions")]
		public bool DisableTransitions
		{
			get
			{
				return _disableTransitions;
			}
			set
			{
				_disableTransitions = value;
				MarkDirty("DisableTransitions");
			}
		}

		/// <summary>
		/// A stored flag. Nothing here reads Locale to set it, so it keeps whatever was last
		/// assigned even if Locale changes.
		/// </summary>
		private bool _currencyPositionLeft;

		[ClientName("currencyPositionLeft")]
		public bool CurrencyPositionLeft
		{
			get
			{
				return _currencyPositionLeft;
			}
			set
			{
				_currencyPositionLeft = value;
				MarkDirty("CurrencyPositionLeft");
			}
		}

		/// <summary>
		/// Stored flag. Assigning widths elsewhere in this class does not set it automatically.
		/// </summary>
		private bool _columnWidthSetByUser;

		[ClientName("columnWidthSetByUser")]
		public bool ColumnWidthSetByUser
		{
			get
			{
				return _columnWidthSetByUser;
			}
			set
			{
				_columnWidthSetByUser = value;
				MarkDirty("ColumnWidthSetByUser");
			}
		}

		/// <summary>
		/// Any double, with no range check and no link to the other width values.
		/// </summary>
		private double _headerFeaturesWidth;

		[ClientName("headerFeaturesWidth")]
		public double HeaderFeaturesWidth
		{
			get
			{
				return _headerFeaturesWidth;
			}
			set
			{
				_headerFeaturesWidth = value;
				MarkDirty("HeaderFeaturesWidth");
			}
		}

		/// <summary>
		/// CalcHeight and CalcWidth are stored as given, not calculated by this class. They stay at
		/// 0 until a caller assigns them.
		/// </summary>
		private double _calcHeight;

		[ClientName("calcHeight")]
		public double CalcHeight
		{
			get
			{
				return _calcHeight;
			}
			set
			{
				_calcHeight = value;
				MarkDirty("CalcHeight");
			}
		}

		private double _calcWidth;

		[ClientName("calcWidth")]
		public double CalcWidth
		{
			get
			{
				return _calcWidth;
			}
			set
			{
				_calcWidth = value;
				MarkDirty("CalcWidth");
			}
		}

		/// <summary>
		/// OuterWidth is independent of CalcWidth, PinnedWidth and UnpinnedWidth; no relationship
		/// between them is enforced here.
		/// </summary>
		private double _outerWidth;

		[ClientName("outerWidth")]
		public double OuterWidth
		{
			get
			{
				return _outerWidth;
			}
			set
			{
				_outerWidth = value;
				MarkDirty("OuterWidth");
			}
		}

		/// <summary>
		/// RowHeight, RenderedRowHeight and DefaultRowHeight each have their own field. Setting
		/// RowHeight does not update the other two, so a caller that changes one row height must
		/// assign the others itself if they should match.
		/// </summary>
		private double _rowHeight;

		[ClientName("rowHeight")]
		public double RowHeight
		{
			get
			{
				return _rowHeight;
			}
			set
			{
				_rowHeight = value;
				MarkDirty("RowHeight");
			}
		}

		/// <summary>
		/// Any double, including fractions, is accepted.
		/// </summary>
		private double _multiRowLayoutRowSize;

		[ClientName("multiRowLayoutRowSize")]
		public double MultiRowLayoutRowSize
		{
			get
			{
				return _multiRowLayoutRowSize;
			}
			set
			{
				_multiRowLayoutRowSize = value;
				MarkDirty("MultiRowLayoutRowSize");
			}
		}

		/// <summary>
		/// Typed as object, so numbers, strings or null can all be stored here, unlike the
		/// double-typed widths around it.
		/// </summary>
		private object _defaultHeaderGroupMinWidth;

		[ClientName("defaultHeaderGroupMinWidth")]
		public object DefaultHeaderGroupMinWidth
		{
			get
			{
				return _defaultHeaderGroupMinWidth;
			}
			set
			{
				_defaultHeaderGroupMinWidth = value;
				MarkDirty("DefaultHeaderGroupMinWidth");
			}
		}

		/// <summary>
		/// Stored as double with no range check, although it is named as a depth.
		/// </summary>
		private double _maxLevelHeaderDepth;

		[ClientName("maxLevelHeaderDepth")]
		public double MaxLevelHeaderDepth
		{
			get
			{
				return _maxLevelHeaderDepth;
			}
			set
			{
				_maxLevelHeaderDepth = value;
				MarkDirty("MaxLevelHeaderDepth");
			}
		}

		private double _defaultRowHeight;

		[ClientName("defaultRowHeight")]
		public double DefaultRowHeight
		{
			get
			{
				return _defaultRowHeight;
			}
			set
			{
				_defaultRowHeight = value;
				MarkDirty("DefaultRowHeight");
			}
		}

		/// <summary>
		/// Any double is accepted and reported as a change.
		/// </summary>
		private double _scrollSize;

		[ClientName("scrollSize")]
		public double ScrollSize
		{
			get
			{
				return _scrollSize;
			}
			set
			{
				_scrollSize = value;
				MarkDirty("ScrollSize");
			}
		}

		/// <summary>
		/// Free-form string with no set of allowed values enforced here.
		/// </summary>
		private string _validationTrigger;

		[ClientName("validationTrigger")]
		public string ValidationTrigger
		{
			get
			{
				return _validationTrigger;
			}
			set
			{
				_validationTrigger = value;
				MarkDirty("ValidationTrigger");
			}
		}

		/// <summary>
		/// Holds a pinning configuration object. Changing that object's members after assignment
		/// bypasses this setter.
		/// </summary>
		private WebPinningConfigDescription _pinning;

		[ClientName("pinning")]
		public WebPinningConfigDescription Pinning
		{
			get
			{
				return _pinning;
			}
			set
			{
				_pinning = value;
				MarkDirty("Pinning");
			}
		}

		/// <summary>
		/// Untyped object storage, following the same store-then-report pattern.
		/// </summary>
		private object _parentVirtDir;

		[ClientName("parentVirtDir")]
		public object ParentVirtDir
		{
			get
			{
				return _parentVirtDir;
			}
			set
			{
				_parentVirtDir = value;
				MarkDirty("ParentVirtDir");
			}
		}

		/// <summary>
		/// Tbody, VerticalScrollContainer, DataRowList and RowList are untyped objects. The class
		/// does not inspect or relate them.
		/// </summary>
		private object _tbody;

		[ClientName("tbody")]
		public object Tbody
		{
			get
			{
				return _tbody;
			}
			set
			{
				_tbody = value;
				MarkDirty("Tbody");
			}
		}

		private object _verticalScrollContainer;

		[ClientName("verticalScrollContainer")]
		public object VerticalScrollContainer
		{
			get
			{
				return _verticalScrollContainer;
			}
			set
			{
				_verticalScrollContainer = value;
				MarkDirty("VerticalScrollContainer");
			}
		}

		/// <summary>
		/// DataRowList and RowList are separate fields, and nothing keeps them in sync.
		/// </summary>
		private object _dataRowList;

		[ClientName("dataRowList")]
		public object DataRowList
		{
			get
			{
				return _dataRowList;
			}
			set
			{
				_dataRowList = value;
				MarkDirty("DataRowList");
			}
		}

		private object _rowList;

		[ClientName("rowList")]
		public object RowList
		{
			get
			{
				return _rowList;
			}
			set
			{
				_rowList = value;
				MarkDirty("RowList");
			}
		}

		/// <summary>
		/// ColumnList, Columns, VisibleColumns, UnpinnedColumns and PinnedColumns are five
		/// independent arrays. The same column description may appear in several of them. Nothing
		/// here checks, for example, that PinnedColumns plus UnpinnedColumns together equal
		/// VisibleColumns, so callers must assign each array they change. Editing an element in
		/// place does not call MarkDirty for any of them.
		/// </summary>
		private WebColumnTypeDescription[] _columnList;

		[ClientName("columnList")]
		public WebColumnTypeDescription[] ColumnList
		{
			get
			{
				return _columnList;
			}
			set
			{
				_columnList = value;
				MarkDirty("ColumnList");
			}
		}

		/// <summary>
		/// Assigning Columns does not update ColumnList or the visible, pinned or unpinned arrays.
		/// </summary>
		private WebColumnTypeDescription[] _columns;

		[ClientName("columns")]
		public WebColumnTypeDescription[] Columns
		{
			get
			{
				return _columns;
			}
			set
			{
				_columns = value;
				MarkDirty("Columns");
			}
		}

		/// <summary>
		/// Stored as given, not filtered from Columns.
		/// </summary>
		private WebColumnTypeDescription[] _visibleColumns;

		[ClientName("visibleColumns")]
		public WebColumnTypeDescription[] VisibleColumns
		{
			get
			{
				return _visibleColumns;
			}
			set
			{
				_visibleColumns = value;
				MarkDirty("VisibleColumns");
			}
		}

		/// <summary>
		/// UnpinnedColumns and PinnedColumns, below, are not kept disjoint by this class.
		/// </summary>
		private WebColumnTypeDescription[] _unpinnedColumns;

		[ClientName("unpinnedColumns")]
		public WebColumnTypeDescription[] UnpinnedColumns
		{
			get
			{
				return _unpinnedColumns;
			}
			set
			{
				_unpinnedColumns = value;
				MarkDirty("UnpinnedColumns");
			}
		}

		private WebColumnTypeDescription[] _pinnedColumns;

		[ClientName("pinnedColumns")]
		public WebColumnTypeDescription[] PinnedColumns
		{
			get
			{
				return _pinnedColumns;
			}
			set
			{
				_pinnedColumns = value;
				MarkDirty("PinnedColumns");
			}
		}

		/// <summary>
		/// The header Ref strings below (HeaderCellListRef, HeaderGroupsRef, HeaderGroupsListRef)
		/// are stored as plain strings and never resolved here.
		/// </summary>
		private string _headerCellListRef;

		[ClientName("headerCellListRef")]
		public string HeaderCellListRef
		{
			get
			{
				return _headerCellListRef;
			}
			set
			{
				_headerCellListRef = value;
				MarkDirty("HeaderCellListRef");
			}
		}

		private string _headerGroupsRef;

		[ClientName("headerGroupsRef")]
		public string HeaderGroupsRef
		{
			get
			{
				return _headerGroupsRef;
			}
			set
			{
				_headerGroupsRef = value;
				MarkDirty("HeaderGroupsRef");
			}
		}

		private string _headerGroupsListRef;

		[ClientName("headerGroupsListRef")]
		public string HeaderGroupsListRef
		{
			get
			{
				return _headerGroupsListRef;
			}
			set
			{
				_headerGroupsListRef = value;
				MarkDirty("HeaderGroupsListRef");
			}
		}

		/// <summary>
		/// Untyped object storage; the value is only kept and reported.
		/// </summary>
		private object _summariesRowList;

		[ClientName("summariesRowList")]
		public object SummariesRowList
		{
			get
			{
				return _summariesRowList;
			}
			set
			{
				_summariesRowList = value;
				MarkDirty("SummariesRowList");
			}
		}

		private object _headerContainer;

		[ClientName("headerContainer")]
		public object HeaderContainer
		{
			get
			{
				return _headerContainer;
			}
			set
			{
				_headerContainer = value;
				MarkDirty("HeaderContainer");
			}
		}

		/// <summary>
		/// IsCellSelectable is independent of the CellSelection string further down; setting either
		/// leaves the other as it was.
		/// </summary>
		private bool _isCellSelectable;

		[ClientName("isCellSelectable")]
		public bool IsCellSelectable
		{
			get
			{
				return _isCellSelectable;
			}
			set
			{
				_isCellSelectable = value;
				MarkDirty("IsCellSelectable");
			}
		}

		private bool _isMultiRowSelectionEnabled;

		[ClientName("isMultiRowSelectionEnabled")]
		public bool IsMultiRowSelectionEnabled
		{
			get
			{
				return _isMultiRowSelectionEnabled;
			}
			set
			{
				_isMultiRowSelectionEnabled = value;
				MarkDirty("IsMultiRowSelectionEnabled");
			}
		}

		/// <summary>
		/// HasPinnedRecords and PinnedRecordsCount are stored separately. A true flag beside a
		/// count of 0, or the reverse, is not prevented.
		/// </summary>
		private bool _hasPinnedRecords;

		[ClientName("hasPinnedRecords")]
		public bool HasPinnedRecords
		{
			get
			{
				return _hasPinnedRecords;
			}
			set
			{
				_hasPinnedRecords = value;
				MarkDirty("HasPinnedRecords");
			}
		}

		/// <summary>
		/// Stored as double, so fractional or negative counts are accepted.
		/// </summary>
		private double _pinnedRecordsCount;

		[ClientName("pinnedRecordsCount")]
		public double PinnedRecordsCount
		{
			get
			{
				return _pinnedRecordsCount;
			}
			set
			{
				_pinnedRecordsCount = value;
				MarkDirty("PinnedRecordsCount");
			}
		}

		/// <summary>
		/// The record and data-view Ref strings from here to DataWithAddedInTransactionRowsRef each
		/// have their own MarkDirty name. Assigning one never marks another, even when several
		/// describe the same rows.
		/// </summary>
		private string _pinnedRecordsRef;

		[ClientName("pinnedRecordsRef")]
		public string PinnedRecordsRef
		{
			get
			{
				return _pinnedRecordsRef;
			}
			set
			{
				_pinnedRecordsRef = value;
				MarkDirty("PinnedRecordsRef");
			}
		}

		private string _unpinnedRecordsRef;

		[ClientName("unpinnedRecordsRef")]
		public string UnpinnedRecordsRef
		{
			get
			{
				return _unpinnedRecordsRef;
			}
			set
			{
				_unpinnedRecordsRef = value;
				MarkDirty("UnpinnedRecordsRef");
			}
		}

		private string _pinnedDataViewRef;

		[ClientName("pinnedDataViewRef")]
		public string PinnedDataViewRef
		{
			get
			{
				return _pinnedDataViewRef;
			}
			set
			{
				_pinnedDataViewRef = value;
				MarkDirty("PinnedDataViewRef");
			}
		}

		private string _pinnedRowsRef;

		[ClientName("pinnedRowsRef")]
		public string PinnedRowsRef
		{
			get
			{
				return _pinnedRowsRef;
			}
			set
			{
				_pinnedRowsRef = value;
				MarkDirty("PinnedRowsRef");
			}
		}

		/// <summary>
		/// Plain string storage with no lookup of its target.
		/// </summary>
		private string _dataViewRef;

		[ClientName("dataViewRef")]
		public string DataViewRef
		{
			get
			{
				return _dataViewRef;
			}
			set
			{
				_dataViewRef = value;
				MarkDirty("DataViewRef");
			}
		}

		private string _filteredSortedDataRef;

		[ClientName("filteredSortedDataRef")]
		public string FilteredSortedDataRef
		{
			get
			{
				return _filteredSortedDataRef;
			}
			set
			{
				_filteredSortedDataRef = value;
				MarkDirty("FilteredSortedDataRef");
			}
		}

		private string _dataWithAddedInTransactionRowsRef;

		[ClientName("dataWithAddedInTransactionRowsRef")]
		public string DataWithAddedInTransactionRowsRef
		{
			get
			{
				return _dataWithAddedInTransactionRowsRef;
			}
			set
			{
				_dataWithAddedInTransactionRowsRef = value;
				MarkDirty("DataWithAddedInTransactionRowsRef");
			}
		}

		/// <summary>
		/// Holds a transaction service description by reference. Changing the BatchEditing flag
		/// further down does not replace or alter this object.
		/// </summary>
		private WebTransactionServiceDescription _transactions;

		[ClientName("transactions")]
		public WebTransactionServiceDescription Transactions
		{
			get
			{
				return _transactions;
			}
			set
			{
				_transactions = value;
				MarkDirty("Transactions");
			}
		}

		/// <summary>
		/// Typed validation service reference. Only replacing it calls MarkDirty("Validation").
		/// </summary>
		private WebGridValidationServiceDescription _validation;

		[ClientName("validation")]
		public WebGridValidationServiceDescription Validation
		{
			get
			{
				return _validation;
			}
			set
			{
				_validation = value;
				MarkDirty("Validation");
			}
		}

		/// <summary>
		/// DefaultSummaryHeight and SummaryRowHeight are separate doubles; neither is derived from
		/// the other.
		/// </summary>
		private double _defaultSummaryHeight;

		[ClientName("defaultSummaryHeight")]
		public double DefaultSummaryHeight
		{
			get
			{
				return _defaultSummaryHeight;
			}
			set
			{
				_defaultSummaryHeight = value;
				MarkDirty("DefaultSummaryHeight");
			}
		}

		private double _summaryRowHeight;

		[ClientName("summaryRowHeight")]
		public double SummaryRowHeight
		{
			get
			{
				return _summaryRowHeight;
			}
			set
			{
				_summaryRowHeight = value;
				MarkDirty("SummaryRowHeight");
			}
		}

		/// <summary>
		/// Holds a toggle description. Mutating that object after assignment does not reach this
		/// setter.
		/// </summary>
		private WebToggleDirectiveDescription _rowEditingOverlay;

		[ClientName("rowEditingOverlay")]
		public WebToggleDirectiveDescription RowEditingOverlay
		{
			get
			{
				return _rowEditingOverlay;
			}
			set
			{
				_rowEditingOverlay = value;
				MarkDirty("RowEditingOverlay");
			}
		}

		/// <summary>
		/// Stored as double and never computed from the data Ref strings. It keeps its last
		/// assigned value until a caller updates it.
		/// </summary>
		private double _totalRowsCountAfterFilter;

		[ClientName("totalRowsCountAfterFilter")]
		public double TotalRowsCountAfterFilter
		{
			get
			{
				return _totalRowsCountAfterFilter;
			}
			set
			{
				_totalRowsCountAfterFilter = value;
				MarkDirty("TotalRowsCountAfterFilter");
			}
		}

		/// <summary>
		/// PagingMode is a free string; nothing here checks it against Page or PerPage.
		/// </summary>
		private string _pagingMode;

		[ClientName("pagingMode")]
		public string PagingMode
		{
			get
			{
				return _pagingMode;
			}
			set
			{
				_pagingMode = value;
				MarkDirty("PagingMode");
			}
		}

		/// <summary>
		/// Untyped paging state object, independent of the Page and PerPage doubles below.
		/// </summary>
		private object _pagingState;

		[ClientName("pagingState")]
		public object PagingState
		{
			get
			{
				return _pagingState;
			}
			set
			{
				_pagingState = value;
				MarkDirty("PagingState");
			}
		}

		private object _rowEditTabs;

		[ClientName("rowEditTabs")]
		public object RowEditTabs
		{
			get
			{
				return _rowEditTabs;
			}
			set
			{
				_rowEditTabs = value;
				MarkDirty("RowEditTabs");
			}
		}

		/// <summary>
		/// Holds a search info description. Its members can change without going through this
		/// setter.
		/// </summary>
		private WebSearchInfoDescription _lastSearchInfo;

		[ClientName("lastSearchInfo")]
		public WebSearchInfoDescription LastSearchInfo
		{
			get
			{
				return _lastSearchInfo;
			}
			set
			{
				_lastSearchInfo = value;
				MarkDirty("LastSearchInfo");
			}
		}

		/// <summary>
		/// Page and PerPage are doubles with no range check. A negative page or a PerPage of 0 is
		/// stored as given; no division or index math is done here, so such values cause no error
		/// in this class.
		/// </summary>
		private double _page;

		[ClientName("page")]
		public double Page
		{
			get
			{
				return _page;
			}
			set
			{
				_page = value;
				MarkDirty("Page");
			}
		}

		/// <summary>
		/// Independent of Page; changing PerPage does not reset or clamp Page.
		/// </summary>
		private double _perPage;

		[ClientName("perPage")]
		public double PerPage
		{
			get
			{
				return _perPage;
			}
			set
			{
				_perPage = value;
				MarkDirty("PerPage");
			}
		}

		/// <summary>
		/// Any object can serve as the value here, including boxed numbers or strings. It is not
		/// checked against PrimaryKey.
		/// </summary>
		private object _dragRowID;

		[ClientName("dragRowID")]
		public object DragRowID
		{
			get
			{
				return _dragRowID;
			}
			set
			{
				_dragRowID = value;
				MarkDirty("DragRowID");
			}
		}

		/// <summary>
		/// RowDragging and RowDraggable, above, are separate flags; neither sets the other.
		/// </summary>
		private bool _rowDragging;

		[ClientName("rowDragging")]
		public bool RowDragging
		{
			get
			{
				return _rowDragging;
			}
			set
			{
				_rowDragging = value;
				MarkDirty("RowDragging");
			}
		}

		/// <summary>
		/// EvenRowCSS and OddRowCSS are independent strings stored without validation.
		/// </summary>
		private string _evenRowCSS;

		[ClientName("evenRowCSS")]
		public string EvenRowCSS
		{
			get
			{
				return _evenRowCSS;
			}
			set
			{
				_evenRowCSS = value;
				MarkDirty("EvenRowCSS");
			}
		}

		private string _oddRowCSS;

		[ClientName("oddRowCSS")]
		public string OddRowCSS
		{
			get
			{
				return _oddRowCSS;
			}
			set
			{
				_oddRowCSS = value;
				MarkDirty("OddRowCSS");
			}
		}

		/// <summary>
		/// FirstEditableColumnIndex and LastEditableColumnIndex are doubles with no ordering check.
		/// First may exceed last, and neither is checked against the length of any column array.
		/// </summary>
		private double _firstEditableColumnIndex;

		[ClientName("firstEditableColumnIndex")]
		public double FirstEditableColumnIndex
		{
			get
			{
				return _firstEditableColumnIndex;
			}
			set
			{
				_firstEditableColumnIndex = value;
				MarkDirty("FirstEditableColumnIndex");
			}
		}

		private double _lastEditableColumnIndex;

		[ClientName("lastEditableColumnIndex")]
		public double LastEditableColumnIndex
		{
			get
			{
				return _lastEditableColumnIndex;
			}
			set
			{
				_lastEditableColumnIndex = value;
				MarkDirty("LastEditableColumnIndex");
			}
		}

		/// <summary>
		/// Plain flag, false until assigned.
		/// </summary>
		private bool _isRowPinningToTop;

		[ClientName("isRowPinningToTop")]
		public bool IsRowPinningToTop
		{
			get
			{
				return _isRowPinningToTop;
			}
			set
			{
				_isRowPinningToTop = value;
				MarkDirty("IsRowPinningToTop");
			}
		}

		/// <summary>
		/// HasDetails, HasSummarizedColumns, HasColumnGroups and HasEditableColumns are stored
		/// flags, not derived from the column arrays. They stay whatever the caller last set.
		/// </summary>
		private bool _hasDetails;

		[ClientName("hasDetails")]
		public bool HasDetails
		{
			get
			{
				return _hasDetails;
			}
			set
			{
				_hasDetails = value;
				MarkDirty("HasDetails");
			}
		}

		private bool _hasSummarizedColumns;

		[ClientName("hasSummarizedColumns")]
		public bool HasSummarizedColumns
		{
			get
			{
				return _hasSummarizedColumns;
			}
			set
			{
				_hasSummarizedColumns = value;
				MarkDirty("HasSummarizedColumns");
			}
		}

		private bool _hasColumnGroups;

		[ClientName("hasColumnGroups")]
		public bool HasColumnGroups
		{
			get
			{
				return _hasColumnGroups;
			}
			set
			{
				_hasColumnGroups = value;
				MarkDirty("HasColumnGroups");
			}
		}

		private bool _hasEditableColumns;

		[ClientName("hasEditableColumns")]
		public bool HasEditableColumns
		{
			get
			{
				return _hasEditableColumns;
			}
			set
			{
				_hasEditableColumns = value;
				MarkDirty("HasEditableColumns");
			}
		}

		/// <summary>
		/// RowExpandedIndicatorTemplateRef and RowCollapsedIndicatorTemplateRef are separate
		/// strings with no fallback between them here.
		/// </summary>
		private string _rowExpandedIndicatorTemplateRef;

		[ClientName("rowExpandedIndicatorTemplateRef")]
		public string RowExpandedIndicatorTemplateRef
		{
			get
			{
				return _rowExpandedIndicatorTemplateRef;
			}
			set
			{
				_rowExpandedIndicatorTemplateRef = value;
				MarkDirty("RowExpandedIndicatorTemplateRef");
			}
		}

		private string _rowCollapsedIndicatorTemplateRef;

		[ClientName("rowCollapsedIndicatorTemplateRef")]
		public string RowCollapsedIndicatorTemplateRef
		{
			get
			{
				return _rowCollapsedIndicatorTemplateRef;
			}
			set
			{
				_rowCollapsedIndicatorTemplateRef = value;
				MarkDirty("RowCollapsedIndicatorTemplateRef");
			}
		}

		/// <summary>
		/// Another independent template reference string.
		/// </summary>
		private string _excelStyleHeaderIconTemplateRef;

		[ClientName("excelStyleHeaderIconTemplateRef")]
		public string ExcelStyleHeaderIconTemplateRef
		{
			get
			{
				return _excelStyleHeaderIconTemplateRef;
			}
			set
			{
				_excelStyleHeaderIconTemplateRef = value;
				MarkDirty("ExcelStyleHeaderIconTemplateRef");
			}
		}

		/// <summary>
		/// Stored flag; it does not change RowSelection or IsRowSelectable.
		/// </summary>
		private bool _selectRowOnClick;

		[ClientName("selectRowOnClick")]
		public bool SelectRowOnClick
		{
			get
			{
				return _selectRowOnClick;
			}
			set
			{
				_selectRowOnClick = value;
				MarkDirty("SelectRowOnClick");
			}
		}

		/// <summary>
		/// CellSelection, RowSelection and ColumnSelection are free strings with no allowed-value
		/// check. Assigning one does not affect the others.
		/// </summary>
		private string _cellSelection;

		[ClientName("cellSelection")]
		public string CellSelection
		{
			get
			{
				return _cellSelection;
			}
			set
			{
				_cellSelection = value;
				MarkDirty("CellSelection");
			}
		}

		private string _rowSelection;

		[ClientName("rowSelection")]
		public string RowSelection
		{
			get
			{
				return _rowSelection;
			}
			set
			{
				_rowSelection = value;
				MarkDirty("RowSelection");
			}
		}

		private string _columnSelection;

		[ClientName("columnSelection")]
		public string ColumnSelection
		{
			get
			{
				return _columnSelection;
			}
			set
			{
				_columnSelection = value;
				MarkDirty("ColumnSelection");
			}
		}

		/// <summary>
		/// SummaryCalculationMode and SummaryPosition, below, are independent strings with no
		/// validation.
		/// </summary>
		private string _summaryCalculationMode;

		[ClientName("summaryCalculationMode")]
		public string SummaryCalculationMode
		{
			get
			{
				return _summaryCalculationMode;
			}
			set
			{
				_summaryCalculationMode = value;
				MarkDirty("SummaryCalculationMode");
			}
		}

		private string _summaryPosition;

		[ClientName("summaryPosition")]
		public string SummaryPosition
		{
			get
			{
				return _summaryPosition;
			}
			set
			{
				_summaryPosition = value;
				MarkDirty("SummaryPosition");
			}
		}

		/// <summary>
		/// LastChildGrid, GridParent and RootGrid hold other instances of this same class. A
		/// parent's LastChildGrid and a child's GridParent can point at each other, and RootGrid
		/// may point back at the instance itself. Nothing here prevents such cycles, so code that
		/// walks these links must expect to revisit instances.
		/// </summary>
		private WebGridTypeDescription _lastChildGrid;

		[ClientName("lastChildGrid")]
		public WebGridTypeDescription LastChildGrid
		{
			get
			{
				return _lastChildGrid;
			}
			set
			{
				_lastChildGrid = value;
				MarkDirty("LastChildGrid");
			}
		}

		/// <summary>
		/// String only; nothing here reads the data it names.
		/// </summary>
		private string _flatDataRef;

		[ClientName("flatDataRef")]
		public string FlatDataRef
		{
			get
			{
				return _flatDataRef;
			}
			set
			{
				_flatDataRef = value;
				MarkDirty("FlatDataRef");
			}
		}

		/// <summary>
		/// Untyped object holding whatever the caller assigns.
		/// </summary>
		private object _childRow;

		[ClientName("childRow")]
		public object ChildRow
		{
			get
			{
				return _childRow;
			}
			set
			{
				_childRow = value;
				MarkDirty("ChildRow");
			}
		}

		/// <summary>
		/// Stored as double with no range check, so fractional or negative depths are accepted.
		/// </summary>
		private double _expansionDepth;

		[ClientName("expansionDepth")]
		public double ExpansionDepth
		{
			get
			{
				return _expansionDepth;
			}
			set
			{
				_expansionDepth = value;
				MarkDirty("ExpansionDepth");
			}
		}

		/// <summary>
		/// ChildDataKey, ForeignKey and HasChildrenKey are typed as object, so a string, a boxed
		/// number or an array can be stored. They are not checked against PrimaryKey or against
		/// each other.
		/// </summary>
		private object _childDataKey;

		[ClientName("childDataKey")]
		public object ChildDataKey
		{
			get
			{
				return _childDataKey;
			}
			set
			{
				_childDataKey = value;
				MarkDirty("ChildDataKey");
			}
		}

		private object _foreignKey;

		[ClientName("foreignKey")]
		public object ForeignKey
		{
			get
			{
				return _foreignKey;
			}
			set
			{
				_foreignKey = value;
				MarkDirty("ForeignKey");
			}
		}

		/// <summary>
		/// Plain flag; it triggers no deletion in this class.
		/// </summary>
		private bool _cascadeOnDelete;

		[ClientName("cascadeOnDelete")]
		public bool CascadeOnDelete
		{
			get
			{
				return _cascadeOnDelete;
			}
			set
			{
				_cascadeOnDelete = value;
				MarkDirty("CascadeOnDelete");
			}
		}

		private object _hasChildrenKey;

		[ClientName("hasChildrenKey")]
		public object HasChildrenKey
		{
			get
			{
				return _hasChildrenKey;
			}
			set
			{
				_hasChildrenKey = value;
				MarkDirty("HasChildrenKey");
			}
		}

		/// <summary>
		/// Assigning GridParent does not set the parent's LastChildGrid, and assigning
		/// LastChildGrid does not set the child's GridParent. Callers must assign both sides of the
		/// link if both are needed.
		/// </summary>
		private WebGridTypeDescription _gridParent;

		[ClientName("gridParent")]
		public WebGridTypeDescription GridParent
		{
			get
			{
				return _gridParent;
			}
			set
			{
				_gridParent = value;
				MarkDirty("GridParent");
			}
		}

		/// <summary>
		/// Any object, with no check that a row with this value exists.
		/// </summary>
		private object _highlightedRowID;

		[ClientName("highlightedRowID")]
		public object HighlightedRowID
		{
			get
			{
				return _highlightedRowID;
			}
			set
			{
				_highlightedRowID = value;
				MarkDirty("HighlightedRowID");
			}
		}

		/// <summary>
		/// Plain flag, false until assigned.
		/// </summary>
		private bool _updateOnRender;

		[ClientName("updateOnRender")]
		public bool UpdateOnRender
		{
			get
			{
				return _updateOnRender;
			}
			set
			{
				_updateOnRender = value;
				MarkDirty("UpdateOnRender");
			}
		}

		/// <summary>
		/// Two independent Ref strings, never resolved or compared here.
		/// </summary>
		private string _childLayoutKeysRef;

		[ClientName("childLayoutKeysRef")]
		public string ChildLayoutKeysRef
		{
			get
			{
				return _childLayoutKeysRef;
			}
			set
			{
				_childLayoutKeysRef = value;
				MarkDirty("ChildLayoutKeysRef");
			}
		}

		private string _childLayoutListRef;

		[ClientName("childLayoutListRef")]
		public string ChildLayoutListRef
		{
			get
			{
				return _childLayoutListRef;
			}
			set
			{
				_childLayoutListRef = value;
				MarkDirty("ChildLayoutListRef");
			}
		}

		/// <summary>
		/// RootGrid is not derived by following GridParent links; it holds only what was assigned.
		/// </summary>
		private WebGridTypeDescription _rootGrid;

		[ClientName("rootGrid")]
		public WebGridTypeDescription RootGrid
		{
			get
			{
				return _rootGrid;
			}
			set
			{
				_rootGrid = value;
				MarkDirty("RootGrid");
			}
		}

		/// <summary>
		/// ProcessedRootRecords and RootRecords are separate arrays. Nothing here derives one from
		/// the other, and editing elements in place bypasses both setters.
		/// </summary>
		private WebTreeGridRecordDescription[] _processedRootRecords;

		[ClientName("processedRootRecords")]
		public WebTreeGridRecordDescription[] ProcessedRootRecords
		{
			get
			{
				return _processedRootRecords;
			}
			set
			{
				_processedRootRecords = value;
				MarkDirty("ProcessedRootRecords");
			}
		}

		private WebTreeGridRecordDescription[] _rootRecords;

		[ClientName("rootRecords")]
		public WebTreeGridRecordDescription[] RootRecords
		{
			get
			{
				return _rootRecords;
			}
			set
			{
				_rootRecords = value;
				MarkDirty("RootRecords");
			}
		}

		/// <summary>
		/// String reference only, stored without lookup.
		/// </summary>
		private string _processedExpandedFlatDataRef;

		[ClientName("processedExpandedFlatDataRef")]
		public string ProcessedExpandedFlatDataRef
		{
			get
			{
				return _processedExpandedFlatDataRef;
			}
			set
			{
				_processedExpandedFlatDataRef = value;
				MarkDirty("ProcessedExpandedFlatDataRef");
			}
		}

		/// <summary>
		/// Separate from GroupArea above; assigning one leaves the other unchanged.
		/// </summary>
		private object _treeGroupArea;

		[ClientName("treeGroupArea")]
		public object TreeGroupArea
		{
			get
			{
				return _treeGroupArea;
			}
			set
			{
				_treeGroupArea = value;
				MarkDirty("TreeGroupArea");
			}
		}

		/// <summary>
		/// The sort, group and filter strategy properties hold description objects by reference.
		/// Replacing one marks only its own name.
		/// </summary>
		private WebGridSortingStrategyDescription _sortStrategy;

		[ClientName("sortStrategy")]
		public WebGridSortingStrategyDescription SortStrategy
		{
			get
			{
				return _sortStrategy;
			}
			set
			{
				_sortStrategy = value;
				MarkDirty("SortStrategy");
			}
		}

		private WebGridGroupingStrategyDescription _groupStrategy;

		[ClientName("groupStrategy")]
		public WebGridGroupingStrategyDescription GroupStrategy
		{
			get
			{
				return _groupStrategy;
			}
			set
			{
				_groupStrategy = value;
				MarkDirty("GroupStrategy");
			}
		}

		/// <summary>
		/// Free string with no allowed-value check, independent of FilterMode.
		/// </summary>
		private string _filteringLogic;

		[ClientName("filteringLogic")]
		public string FilteringLogic
		{
			get
			{
				return _filteringLogic;
			}
			set
			{
				_filteringLogic = value;
				MarkDirty("FilteringLogic");
			}
		}

		private WebFilteringStrategyDescription _filterStrategy;

		[ClientName("filterStrategy")]
		public WebFilteringStrategyDescription FilterStrategy
		{
			get
			{
				return _filterStrategy;
			}
			set
			{
				_filterStrategy = value;
				MarkDirty("FilterStrategy");
			}
		}

		/// <summary>
		/// Separate from AllowFiltering, with no dependency enforced between them.
		/// </summary>
		private bool _allowAdvancedFiltering;

		[ClientName("allowAdvancedFiltering")]
		public bool AllowAdvancedFiltering
		{
			get
			{
				return _allowAdvancedFiltering;
			}
			set
			{
				_allowAdvancedFiltering = value;
				MarkDirty("AllowAdvancedFiltering");
			}
		}

		/// <summary>
		/// Replacing the array calls MarkDirty("SortingExpressions"). Adding to or changing
		/// elements of the stored array does not. This setter also does not call
		/// SortingExpressionsChangeRef or touch it.
		/// </summary>
		private WebSortingExpressionDescription[] _sortingExpressions;

		[ClientName("sortingExpressions")]
		public WebSortingExpressionDescription[] SortingExpressions
		{
			get
			{
				return _sortingExpressions;
			}
			set
			{
				_sortingExpressions = value;
				MarkDirty("SortingExpressions");
			}
		}

		/// <summary>
		/// FilteringExpressionsTree and AdvancedFilteringExpressionsTree are two independent
		/// references. Assigning one leaves the other unchanged, and both may point at the same
		/// object.
		/// </summary>
		private WebFilteringExpressionsTreeDescription _filteringExpressionsTree;

		[ClientName("filteringExpressionsTree")]
		public WebFilteringExpressionsTreeDescription FilteringExpressionsTree
		{
			get
			{
				return _filteringExpressionsTree;
			}
			set
			{
				_filteringExpressionsTree = value;
				MarkDirty("FilteringExpressionsTree");
			}
		}

		private WebFilteringExpressionsTreeDescription _advancedFilteringExpressionsTree;

		[ClientName("advancedFilteringExpressionsTree")]
		public WebFilteringExpressionsTreeDescription AdvancedFilteringExpressionsTree
		{
			get
			{
				return _advancedFilteringExpressionsTree;
			}
			set
			{
				_advancedFilteringExpressionsTree = value;
				MarkDirty("AdvancedFilteringExpressionsTree");
			}
		}

		/// <summary>
		/// Holds an options description; its members can change without going through this setter.
		/// </summary>
		private WebSortingOptionsDescription _sortingOptions;

		[ClientName("sortingOptions")]
		public WebSortingOptionsDescription SortingOptions
		{
			get
			{
				return _sortingOptions;
			}
			set
			{
				_sortingOptions = value;
				MarkDirty("SortingOptions");
			}
		}

		/// <summary>
		/// Plain flag. It does not replace or reconfigure Transactions.
		/// </summary>
		private bool _batchEditing;

		[ClientName("batchEditing")]
		public bool BatchEditing
		{
			get
			{
				return _batchEditing;
			}
			set
			{
				_batchEditing = value;
				MarkDirty("BatchEditing");
			}
		}

		/// <summary>
		/// GroupingExpansionState and GroupingExpressions are separate arrays with no consistency
		/// check between them, and in-place element edits bypass both setters.
		/// </summary>
		private WebGroupByExpandStateDescription[] _groupingExpansionState;

		[ClientName("groupingExpansionState")]
		public WebGroupByExpandStateDescription[] GroupingExpansionState
		{
			get
			{
				return _groupingExpansionState;
			}
			set
			{
				_groupingExpansionState = value;
				MarkDirty("GroupingExpansionState");
			}
		}

		private WebGroupingExpressionDescription[] _groupingExpressions;

		[ClientName("groupingExpressions")]
		public WebGroupingExpressionDescription[] GroupingExpressions
		{
			get
			{
				return _groupingExpressions;
			}
			set
			{
				_groupingExpressions = value;
				MarkDirty("GroupingExpressions");
			}
		}

		/// <summary>
		/// Stored flag; it does not change the entries of GroupingExpansionState.
		/// </summary>
		private bool _groupsExpanded;

		[ClientName("groupsExpanded")]
		public bool GroupsExpanded
		{
			get
			{
				return _groupsExpanded;
			}
			set
			{
				_groupsExpanded = value;
				MarkDirty("GroupsExpanded");
			}
		}

		/// <summary>
		/// Stored as given, not built from GroupingExpressions.
		/// </summary>
		private WebGroupByRecordDescription[] _groupsRecords;

		[ClientName("groupsRecords")]
		public WebGroupByRecordDescription[] GroupsRecords
		{
			get
			{
				return _groupsRecords;
			}
			set
			{
				_groupsRecords = value;
				MarkDirty("GroupsRecords");
			}
		}

		/// <summary>
		/// The three grouping Ref strings below are independent and never resolved here.
		/// </summary>
		private string _groupingFlatResultRef;

		[ClientName("groupingFlatResultRef")]
		public string GroupingFlatResultRef
		{
			get
			{
				return _groupingFlatResultRef;
			}
			set
			{
				_groupingFlatResultRef = value;
				MarkDirty("GroupingFlatResultRef");
			}
		}

		private string _groupingResultRef;

		[ClientName("groupingResultRef")]
		public string GroupingResultRef
		{
			get
			{
				return _groupingResultRef;
			}
			set
			{
				_groupingResultRef = value;
				MarkDirty("GroupingResultRef");
			}
		}

		private string _groupingMetadataRef;

		[ClientName("groupingMetadataRef")]
		public string GroupingMetadataRef
		{
			get
			{
				return _groupingMetadataRef;
			}
			set
			{
				_groupingMetadataRef = value;
				MarkDirty("GroupingMetadataRef");
			}
		}

		/// <summary>
		/// An array of cell descriptions stored by reference. Element changes do not call
		/// MarkDirty.
		/// </summary>
		private WebCellTypeDescription[] _selectedCells;

		[ClientName("selectedCells")]
		public WebCellTypeDescription[] SelectedCells
		{
			get
			{
				return _selectedCells;
			}
			set
			{
				_selectedCells = value;
				MarkDirty("SelectedCells");
			}
		}

		/// <summary>
		/// String only, not checked against the selection flags or strings above.
		/// </summary>
		private string _selectedRowsRef;

		[ClientName("selectedRowsRef")]
		public string SelectedRowsRef
		{
			get
			{
				return _selectedRowsRef;
			}
			set
			{
				_selectedRowsRef = value;
				MarkDirty("SelectedRowsRef");
			}
		}

		/// <summary>
		/// Any string is accepted and reported.
		/// </summary>
		private string _activeDescendant;

		[ClientName("activeDescendant")]
		public string ActiveDescendant
		{
			get
			{
				return _activeDescendant;
			}
			set
			{
				_activeDescendant = value;
				MarkDirty("ActiveDescendant");
			}
		}

		/// <summary>
		/// Plain flag, false until assigned.
		/// </summary>
		private bool _isPivot;

		[ClientName("isPivot")]
		public bool IsPivot
		{
			get
			{
				return _isPivot;
			}
			set
			{
				_isPivot = value;
				MarkDirty("IsPivot");
			}
		}

		/// <summary>
		/// From here to the end, each property pairs a field without the Ref suffix with a property
		/// and a MarkDirty name that have it. The ClientName value also ends in Ref, and each
		/// property carries NativeProperty. Like the rest, these setters store the string and
		/// report the change. They do not compare values, and they call nothing else.
		/// </summary>
		private string _activeNodeChange;

		[ClientName("activeNodeChangeRef"), NativeProperty]
		public string ActiveNodeChangeRef
		{
			// The getter is written on one line, but it behaves like the expanded getters above:
			// it returns the field unchanged.
			get { return _activeNodeChange; }
			set
			{
				_activeNodeChange = value;
				MarkDirty("ActiveNodeChangeRef");
			}
		}

		/// <summary>
		/// Any string, including null, is stored and reported as GridKeydownRef.
		/// </summary>
		private string _gridKeydown;

		[ClientName("gridKeydownRef"), NativeProperty]
		public string GridKeydownRef
		{
			get { return _gridKeydown; }
			set
			{
				_gridKeydown = value;
				MarkDirty("GridKeydownRef");
			}
		}

		/// <summary>
		/// CellClickRef and DoubleClickRef, below, are separate strings; setting one leaves the
		/// other unchanged.
		/// </summary>
		private string _cellClick;

		[ClientName("cellClickRef"), NativeProperty]
		public string CellClickRef
		{
			get { return _cellClick; }
			set
			{
				_cellClick = value;
				MarkDirty("CellClickRef");
			}
		}

		private string _doubleClick;

		[ClientName("doubleClickRef"), NativeProperty]
		public string DoubleClickRef
		{
			get { return _doubleClick; }
			set
			{
				_doubleClick = value;
				MarkDirty("DoubleClickRef");
			}
		}

		/// <summary>
		/// Plain string storage following the same Ref pattern.
		/// </summary>
		private string _contextMenu;

		[ClientName("contextMenuRef"), NativeProperty]
		public string ContextMenuRef
		{
			get { return _contextMenu; }
			set
			{
				_contextMenu = value;
				MarkDirty("ContextMenuRef");
			}
		}

		/// <summary>
		/// SelectedRef and RangeSelectedRef, below, are independent, and neither is tied to
		/// SelectedCells.
		/// </summary>
		private string _selected;

		[ClientName("selectedRef"), NativeProperty]
		public string SelectedRef
		{
			get { return _selected; }
			set
			{
				_selected = value;
				MarkDirty("SelectedRef");
			}
		}

		private string _rangeSelected;

		[ClientName("rangeSelectedRef"), NativeProperty]
		public string RangeSelectedRef
		{
			get { return _rangeSelected; }
			set
			{
				_rangeSelected = value;
				MarkDirty("RangeSelectedRef");
			}
		}

		/// <summary>
		/// Independent of ColumnSelectionChangingRef further down.
		/// </summary>
		private string _rowSelectionChanging;

		[ClientName("rowSelectionChangingRef"), NativeProperty]
		public string RowSelectionChangingRef
		{
			get { return _rowSelectionChanging; }
			set
			{
				_rowSelectionChanging = value;
				MarkDirty("RowSelectionChangingRef");
			}
		}

		/// <summary>
		/// Assigning Locale does not touch this property; the two have separate fields and separate
		/// MarkDirty names.
		/// </summary>
		private string _localeChange;

		[ClientName("localeChangeRef"), NativeProperty]
		public string LocaleChangeRef
		{
			get { return _localeChange; }
			set
			{
				_localeChange = value;
				MarkDirty("LocaleChangeRef");
			}
		}

		/// <summary>
		/// FilteringRef and FilteringDoneRef are separate strings, and neither is tied to
		/// FilteringExpressionsTreeChangeRef.
		/// </summary>
		private string _filtering;

		[ClientName("filteringRef"), NativeProperty]
		public string FilteringRef
		{
			get { return _filtering; }
			set
			{
				_filtering = value;
				MarkDirty("FilteringRef");
			}
		}

		private string _filteringDone;

		[ClientName("filteringDoneRef"), NativeProperty]
		public string FilteringDoneRef
		{
			get { return _filteringDone; }
			set
			{
				_filteringDone = value;
				MarkDirty("FilteringDoneRef");
			}
		}

		/// <summary>
		/// ColumnPinnedRef and ColumnPinRef, further down, are distinct properties with their own
		/// fields.
		/// </summary>
		private string _columnPinned;

		[ClientName("columnPinnedRef"), NativeProperty]
		public string ColumnPinnedRef
		{
			get { return _columnPinned; }
			set
			{
				_columnPinned = value;
				MarkDirty("ColumnPinnedRef");
			}
		}

		private string _columnResized;

		[ClientName("columnResizedRef"), NativeProperty]
		public string ColumnResizedRef
		{
			get { return _columnResized; }
			set
			{
				_columnResized = value;
				MarkDirty("ColumnResizedRef");
			}
		}

		/// <summary>
		/// The three column-moving Ref strings (start, moving, end) are stored independently; no
		/// order between their assignments is enforced.
		/// </summary>
		private string _columnMovingEnd;

		[ClientName("columnMovingEndRef"), NativeProperty]
		public string ColumnMovingEndRef
		{
			get { return _columnMovingEnd; }
			set
			{
				_columnMovingEnd = value;
				MarkDirty("ColumnMovingEndRef");
			}
		}

		private string _columnSelectionChanging;

		[ClientName("columnSelectionChangingRef"), NativeProperty]
		public string ColumnSelectionChangingRef
		{
			get { return _columnSelectionChanging; }
			set
			{
				_columnSelectionChanging = value;
				MarkDirty("ColumnSelectionChangingRef");
			}
		}

		private string _columnMoving;

		[ClientName("columnMovingRef"), NativeProperty]
		public string ColumnMovingRef
		{
			get { return _columnMoving; }
			set
			{
				_columnMoving = value;
				MarkDirty("ColumnMovingRef");
			}
		}

		private string _columnMovingStart;

		[ClientName("columnMovingStartRef"), NativeProperty]
		public string ColumnMovingStartRef
		{
			get { return _columnMovingStart; }
			set
			{
				_columnMovingStart = value;
				MarkDirty("ColumnMovingStartRef");
			}
		}

		private string _columnPin;

		[ClientName("columnPinRef"), NativeProperty]
		public string ColumnPinRef
		{
			get { return _columnPin; }
			set
			{
				_columnPin = value;
				MarkDirty("ColumnPinRef");
			}
		}

		/// <summary>
		/// ColumnVisibilityChangingRef and ColumnVisibilityChangedRef, below, have separate fields;
		/// assigning one does not mark the other.
		/// </summary>
		private string _columnVisibilityChanging;

		[ClientName("columnVisibilityChangingRef"), NativeProperty]
		public string ColumnVisibilityChangingRef
		{
			get { return _columnVisibilityChanging; }
			set
			{
				_columnVisibilityChanging = value;
				MarkDirty("ColumnVisibilityChangingRef");
			}
		}

		private string _columnVisibilityChanged;

		[ClientName("columnVisibilityChangedRef"), NativeProperty]
		public string ColumnVisibilityChangedRef
		{
			get { return _columnVisibilityChanged; }
			set
			{
				_columnVisibilityChanged = value;
				MarkDirty("ColumnVisibilityChangedRef");
			}
		}

		/// <summary>
		/// Independent of the BatchEditing flag above; setting either one leaves the other as it
		/// was.
		/// </summary>
		private string _batchEditingChange;

		[ClientName("batchEditingChangeRef"), NativeProperty]
		public string BatchEditingChangeRef
		{
			get { return _batchEditingChange; }
			set
			{
				_batchEditingChange = value;
				MarkDirty("BatchEditingChangeRef");
			}
		}

		/// <summary>
		/// Stored like the others, and not tied to DisplayDensity.
		/// </summary>
		private string _onDensityChanged;

		[ClientName("onDensityChangedRef"), NativeProperty]
		public string OnDensityChangedRef
		{
			get { return _onDensityChanged; }
			set
			{
				_onDensityChanged = value;
				MarkDirty("OnDensityChangedRef");
			}
		}

		/// <summary>
		/// RowAddRef, RowAddedRef and RowDeletedRef are separate strings, each reported under its
		/// own name.
		/// </summary>
		private string _rowAdd;

		[ClientName("rowAddRef"), NativeProperty]
		public string RowAddRef
		{
			get { return _rowAdd; }
			set
			{
				_rowAdd = value;
				MarkDirty("RowAddRef");
			}
		}

		private string _rowAdded;

		[ClientName("rowAddedRef"), NativeProperty]
		public string RowAddedRef
		{
			get { return _rowAdded; }
			set
			{
				_rowAdded = value;
				MarkDirty("RowAddedRef");
			}
		}

		private string _rowDeleted;

		[ClientName("rowDeletedRef"), NativeProperty]
		public string RowDeletedRef
		{
			get { return _rowDeleted; }
			set
			{
				_rowDeleted = value;
				MarkDirty("RowDeletedRef");
			}
		}

		/// <summary>
		/// The four cell-edit Ref strings (enter, edit, done, exit) each have their own field, and
		/// assigning them in any order is accepted.
		/// </summary>
		private string _cellEditEnter;

		[ClientName("cellEditEnterRef"), NativeProperty]
		public string CellEditEnterRef
		{
			get { return _cellEditEnter; }
			set
			{
				_cellEditEnter = value;
				MarkDirty("CellEditEnterRef");
			}
		}

		private string _cellEdit;

		[ClientName("cellEditRef"), NativeProperty]
		public string CellEditRef
		{
			get { return _cellEdit; }
			set
			{
				_cellEdit = value;
				MarkDirty("CellEditRef");
			}
		}

		private string _cellEditDone;

		[ClientName("cellEditDoneRef"), NativeProperty]
		public string CellEditDoneRef
		{
			get { return _cellEditDone; }
			set
			{
				_cellEditDone = value;
				MarkDirty("CellEditDoneRef");
			}
		}

		private string _cellEditExit;

		[ClientName("cellEditExitRef"), NativeProperty]
		public string CellEditExitRef
		{
			get { return _cellEditExit; }
			set
			{
				_cellEditExit = value;
				MarkDirty("CellEditExitRef");
			}
		}

		/// <summary>
		/// The row-edit Ref strings mirror the cell-edit group above but are fully separate fields;
		/// setting one group does not affect the other.
		/// </summary>
		private string _rowEditEnter;

		[ClientName("rowEditEnterRef"), NativeProperty]
		public string RowEditEnterRef
		{
			get { return _rowEditEnter; }
			set
			{
				_rowEditEnter = value;
				MarkDirty("RowEditEnterRef");
			}
		}

		private string _rowEdit;

		[ClientName("rowEditRef"), NativeProperty]
		public string RowEditRef
		{
			get { return _rowEdit; }
			set
			{
				_rowEdit = value;
				MarkDirty("RowEditRef");
			}
		}

		private string _rowEditDone;

		[ClientName("rowEditDoneRef"), NativeProperty]
		public string RowEditDoneRef
		{
			get { return _rowEditDone; }
			set
			{
				_rowEditDone = value;
				MarkDirty("RowEditDoneRef");
			}
		}

		private string _rowEditExit;

		[ClientName("rowEditExitRef"), NativeProperty]
		public string RowEditExitRef
		{
			get { return _rowEditExit; }
			set
			{
				_rowEditExit = value;
				MarkDirty("RowEditExitRef");
			}
		}

		/// <summary>
		/// RowDragStartRef and RowDragEndRef are independent, and neither is tied to the
		/// RowDragging flag.
		/// </summary>
		private string _rowDragStart;

		[ClientName("rowDragStartRef"), NativeProperty]
		public string RowDragStartRef
		{
			get { return _rowDragStart; }
			set
			{
				_rowDragStart = value;
				MarkDirty("RowDragStartRef");
			}
		}

		private string _rowDragEnd;

		[ClientName("rowDragEndRef"), NativeProperty]
		public string RowDragEndRef
		{
			get { return _rowDragEnd; }
			set
			{
				_rowDragEnd = value;
				MarkDirty("RowDragEndRef");
			}
		}

		private string _rowToggle;

		[ClientName("rowToggleRef"), NativeProperty]
		public string RowToggleRef
		{
			get { return _rowToggle; }
			set
			{
				_rowToggle = value;
				MarkDirty("RowToggleRef");
			}
		}

		/// <summary>
		/// Plain string storage; the setter only stores and reports.
		/// </summary>
		private string _formGroupCreated;

		[ClientName("formGroupCreatedRef"), NativeProperty]
		public string FormGroupCreatedRef
		{
			get { return _formGroupCreated; }
			set
			{
				_formGroupCreated = value;
				MarkDirty("FormGroupCreatedRef");
			}
		}

		private string _validationStatusChange;

		[ClientName("validationStatusChangeRef"), NativeProperty]
		public string ValidationStatusChangeRef
		{
			get { return _validationStatusChange; }
			set
			{
				_validationStatusChange = value;
				MarkDirty("ValidationStatusChangeRef");
			}
		}

		private string _toolbarExporting;

		[ClientName("toolbarExportingRef"), NativeProperty]
		public string ToolbarExportingRef
		{
			get { return _toolbarExporting; }
			set
			{
				_toolbarExporting = value;
				MarkDirty("ToolbarExportingRef");
			}
		}

		/// <summary>
		/// Not changed when SortingExpressions is assigned; the two properties have separate fields
		/// and separate MarkDirty names.
		/// </summary>
		private string _sortingExpressionsChange;

		[ClientName("sortingExpressionsChangeRef"), NativeProperty]
		public string SortingExpressionsChangeRef
		{
			get { return _sortingExpressionsChange; }
			set
			{
				_sortingExpressionsChange = value;
				MarkDirty("SortingExpressionsChangeRef");
			}
		}

		/// <summary>
		/// Independent of FilteringExpressionsTree and of AdvancedFilteringExpressionsTreeChangeRef
		/// below.
		/// </summary>
		private string _filteringExpressionsTreeChange;

		[ClientName("filteringExpressionsTreeChangeRef"), NativeProperty]
		public string FilteringExpressionsTreeChangeRef
		{
			get { return _filteringExpressionsTreeChange; }
			set
			{
				_filteringExpressionsTreeChange = value;
				MarkDirty("FilteringExpressionsTreeChangeRef");
			}
		}

		private string _advancedFilteringExpressionsTreeChange;

		[ClientName("advancedFilteringExpressionsTreeChangeRef"), NativeProperty]
		public string AdvancedFilteringExpressionsTreeChangeRef
		{
			get { return _advancedFilteringExpressionsTreeChange; }
			set
			{
				_advancedFilteringExpressionsTreeChange = value;
				MarkDirty("AdvancedFilteringExpressionsTreeChangeRef");
			}
		}

		/// <summary>
		/// As with every setter in the class, the field is written before MarkDirty, and the string
		/// passed is the exact property name, here including the Ref suffix.
		/// </summary>
		private string _groupingExpressionsChange;

		[ClientName("groupingExpressionsChangeRef"), NativeProperty]
		public string GroupingExpressionsChangeRef
		{
			get { return _groupingExpressionsChange; }
			set
			{
				_groupingExpressionsChange = value;
				MarkDirty("GroupingExpressionsChangeRef");
			}
		}
	}
}
