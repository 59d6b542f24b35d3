using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Defines the description of type embedded in Synetors.Controls.Grids
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebColumnTypeDescription : WebFieldTypeDescription
    {
      /// <summary>
      /// Every field has one public property whose setter marks that property name dirty; the names
      /// must match keys in WebColumnTypeDescriptionMetadata.
      /// </summary>
      private WebGridTypeDescription _grid;
      /// <summary>
      /// Children and AllChildren are stored as given, so a caller that changes the array
      /// afterwards also changes this description without marking it dirty.
      /// </summary>
      private WebColumnTypeDescription[] _children;
      private WebColumnTypeDescription[] _allChildren;
      private object _headerGroup;
      private object _headerCell;
      private string _validatorsRef;
      private string _headerTemplateRef;
      private string _collapsibleIndicatorTemplateRef;
      private object _headerClasses;
      private object _headerStyles;
      private object _headerGroupClasses;
      private object _headerGroupStyles;
      private object _calcWidth;
      /// <summary>
      /// Pixel, string and percent widths are stored separately, and nothing here keeps them
      /// consistent with each other or with Width.
      /// </summary>
      private double _minWidthPx;
      private double _maxWidthPx;
      private string _minWidth;
      private string _maxWidth;
      private double _minWidthPercent;
      private double _maxWidthPercent;
      private string _header;
      /// <summary>
      /// Index and VisibleIndex are doubles, matching their "Number:double" metadata, although they
      /// hold positions.
      /// </summary>
      private double _index;
      private string _dataType;
      private string _inlineEditorTemplateRef;
      private double _visibleIndex;
      private bool _collapsible;
      private bool _editable;
      private bool _resizable;
      private bool _searchable;
      private bool _columnGroup;
      private bool _movable;
      private bool _groupable;
      private bool _sortable;
      private bool _filterable;
      private bool _hidden;
      private bool _disablePinning;
      private bool _disableHiding;
      private WebSortingStrategyDescription _sortStrategy;
      private bool _sortingIgnoreCase;
      private object _filterCell;
      private bool _filteringIgnoreCase;
      private WebFilteringExpressionsTreeDescription _filteringExpressionsTree;
      private bool _hasSummary;
      private object _summaries;
      private string _summaryTemplateRef;
      private bool _pinned;
      private bool _expanded;
      private bool _selected;
      private bool _selectable;
      private bool _columnLayout;
      /// <summary>
      /// Level and the row and column start, end and span values are doubles with no range checks;
      /// negative or fractional values are kept as given.
      /// </summary>
      private double _level;
      private double _rowStart;
      private double _rowEnd;
      private double _colStart;
      private double _colEnd;
      private double _gridRowSpan;
      private double _gridColumnSpan;
      private bool _columnLayoutChild;
      private string _width;
      /// <summary>
      /// TopLevelParent and ParentColumn may point back into a tree that also holds this column, so
      /// code walking these links has to allow for cycles.
      /// </summary>
      private WebColumnTypeDescription _topLevelParent;
      private WebColumnTypeDescription _parentColumn;
      private WebColumnPipeArgsDescription _pipeArgs;
      private bool _hasNestedPath;
      private object _additionalTemplateContext;
      private bool _isLastPinned;
      private bool _isFirstPinned;
      private bool _applySelectableClass;
      private string _title;
      private string _filterCellTemplateRef;            
      
          /// <summary>
          /// Gets the type name of the WidgetDescription.
          /// </summary>
          public override string Type { get { return "WebColumnType" ;} }
      
      
      /// <summary>
      /// Initializes a new instance of the WebColumnTypeDescription class.
      /// </summary>
      public WebColumnTypeDescription()
          : base() { }
      
      #region Properties
      
          /// <summary>
          /// Gets or sets the Grid of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("grid")]
          public WebGridTypeDescription Grid
          {
            get { return _grid; }
            set {
              _grid = value;            
              // Setting Grid marks only Grid dirty; the grid is not told about this column.
              MarkDirty("Grid");
            }
          }
      
          /// <summary>
          /// Gets or sets the Children of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("children")]
          public WebColumnTypeDescription[] Children
          {
            get { return _children; }
            set {
              _children = value;            
              // Replacing Children does not update AllChildren or set ParentColumn on the new
              // children.
              MarkDirty("Children");
            }
          }
      
          /// <summary>
          /// Gets or sets the AllChildren of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("allChildren")]
          public WebColumnTypeDescription[] AllChildren
          {
            get { return _allChildren; }
            set {
              _allChildren = value;            
              MarkDirty("AllChildren");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderGroup of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerGroup")]
          public object HeaderGroup
          {
            get { return _headerGroup; }
            set {
              _headerGroup = value;            
              MarkDirty("HeaderGroup");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderCell of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerCell")]
          public object HeaderCell
          {
            get { return _headerCell; }
            set {
              _headerCell = value;            
              MarkDirty("HeaderCell");
            }
          }
      
          /// <summary>
          /// Gets or sets the ValidatorsRef of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("validatorsRef")]
          public string ValidatorsRef
          {
            get { return _validatorsRef; }
            set {
              _validatorsRef = value;            
              // Ref properties hold a reference name as a string; their metadata says how it is
              // resolved as data or a template.
              MarkDirty("ValidatorsRef");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderTemplateRef of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerTemplateRef")]
          public string HeaderTemplateRef
          {
            get { return _headerTemplateRef; }
            set {
              _headerTemplateRef = value;            
              MarkDirty("HeaderTemplateRef");
            }
          }
      
          /// <summary>
          /// Gets or sets the CollapsibleIndicatorTemplateRef of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("collapsibleIndicatorTemplateRef")]
          public string CollapsibleIndicatorTemplateRef
          {
            get { return _collapsibleIndicatorTemplateRef; }
            set {
              _collapsibleIndicatorTemplateRef = value;            
              MarkDirty("CollapsibleIndicatorTemplateRef");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderClasses of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerClasses")]
          public object HeaderClasses
          {
            get { return _headerClasses; }
            set {
              _headerClasses = value;            
              MarkDirty("HeaderClasses");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderStyles of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerStyles")]
          public object HeaderStyles
          {
            get { return _headerStyles; }
            set {
              _headerStyles = value;            
              MarkDirty("HeaderStyles");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderGroupClasses of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerGroupClasses")]
          public object HeaderGroupClasses
          {
            get { return _headerGroupClasses; }
            set {
              _headerGroupClasses = value;            
              MarkDirty("HeaderGroupClasses");
            }
          }
      
          /// <summary>
          /// Gets or sets the HeaderGroupStyles of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("headerGroupStyles")]
          public object HeaderGroupStyles
          {
            get { return _headerGroupStyles; }
            set {
              _headerGroupStyles = value;            
              MarkDirty("HeaderGroupStyles");
            }
          }
      
          /// <summary>
          /// Gets or sets the CalcWidth of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("calcWidth")]
          public object CalcWidth
          {
            get { return _calcWidth; }
            set {
              _calcWidth = value;            
              // Stored as object with "Unknown" metadata, so any value passes.
              MarkDirty("CalcWidth");
            }
          }
      
          /// <summary>
          /// Gets or sets the MinWidthPx of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("minWidthPx")]
          public double MinWidthPx
          {
            get { return _minWidthPx; }
            set {
              _minWidthPx = value;            
              MarkDirty("MinWidthPx");
            }
          }
      
          /// <summary>
          /// Gets or sets the MaxWidthPx of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("maxWidthPx")]
          public double MaxWidthPx
          {
            get { return _maxWidthPx; }
            set {
              _maxWidthPx = value;            
              MarkDirty("MaxWidthPx");
            }
          }
      
          /// <summary>
          /// Gets or sets the MinWidth of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("minWidth")]
          public string MinWidth
          {
            get { return _minWidth; }
            set {
              _minWidth = value;            
              MarkDirty("MinWidth");
            }
          }
      
          /// <summary>
          /// Gets or sets the MaxWidth of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("maxWidth")]
          public string MaxWidth
          {
            get { return _maxWidth; }
            set {
              _maxWidth = value;            
              MarkDirty("MaxWidth");
            }
          }
      
          /// <summary>
          /// Gets or sets the MinWidthPercent of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("minWidthPercent")]
          public double MinWidthPercent
          {
            get { return _minWidthPercent; }
            set {
              _minWidthPercent = value;            
              MarkDirty("MinWidthPercent");
            }
          }
      
          /// <summary>
          /// Gets or sets the MaxWidthPercent of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("maxWidthPercent")]
          public double MaxWidthPercent
          {
            get { return _maxWidthPercent; }
            set {
              _maxWidthPercent = value;            
              MarkDirty("MaxWidthPercent");
            }
          }
      
          /// <summary>
          /// Gets or sets the Header of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("header")]
          public string Header
          {
            get { return _header; }
            set {
              _header = value;            
              MarkDirty("Header");
            }
          }
      
          /// <summary>
          /// Gets or sets the Index of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("index")]
          public double Index
          {
            get { return _index; }
            set {
              _index = value;            
              // A double, so a cast to int is needed wherever an integral position is expected.
              MarkDirty("Index");
            }
          }
      
          /// <summary>
          /// Gets or sets the DataType of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("dataType")]
          public string DataType
          {
            get { return _dataType; }
            set {
              _dataType = value;            
              // Metadata restricts the expected names to the list in DataType@names, but this
              // setter accepts any string, including null.
              MarkDirty("DataType");
            }
          }
      
          /// <summary>
          /// Gets or sets the InlineEditorTemplateRef of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("inlineEditorTemplateRef")]
          public string InlineEditorTemplateRef
          {
            get { return _inlineEditorTemplateRef; }
            set {
              _inlineEditorTemplateRef = value;            
              MarkDirty("InlineEditorTemplateRef");
            }
          }
      
          /// <summary>
          /// Gets or sets the VisibleIndex of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("visibleIndex")]
          public double VisibleIndex
          {
            get { return _visibleIndex; }
            set {
              _visibleIndex = value;            
              MarkDirty("VisibleIndex");
            }
          }
      
          /// <summary>
          /// Gets or sets the Collapsible of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("collapsible")]
          public bool Collapsible
          {
            get { return _collapsible; }
            set {
              _collapsible = value;            
              MarkDirty("Collapsible");
            }
          }
      
          /// <summary>
          /// Gets or sets the Editable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("editable")]
          public bool Editable
          {
            get { return _editable; }
            set {
              _editable = value;            
              MarkDirty("Editable");
            }
          }
      
          /// <summary>
          /// Gets or sets the Resizable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("resizable")]
          public bool Resizable
          {
            get { return _resizable; }
            set {
              _resizable = value;            
              MarkDirty("Resizable");
            }
          }
      
          /// <summary>
          /// Gets or sets the Searchable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("searchable")]
          public bool Searchable
          {
            get { return _searchable; }
            set {
              _searchable = value;            
              MarkDirty("Searchable");
            }
          }
      
          /// <summary>
          /// Gets or sets the ColumnGroup of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("columnGroup")]
          public bool ColumnGroup
          {
            get { return _columnGroup; }
            set {
              _columnGroup = value;            
              MarkDirty("ColumnGroup");
            }
          }
      
          /// <summary>
          /// Gets or sets the Movable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("movable")]
          public bool Movable
          {
            get { return _movable; }
            set {
              _movable = value;            
              MarkDirty("Movable");
            }
          }
      
          /// <summary>
          /// Gets or sets the Groupable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("groupable")]
          public bool Groupable
          {
            get { return _groupable; }
            set {
              _groupable = value;            
              MarkDirty("Groupable");
            }
          }
      
          /// <summary>
          /// Gets or sets the Sortable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("sortable")]
          public bool Sortable
          {
            get { return _sortable; }
            set {
              _sortable = value;            
              MarkDirty("Sortable");
            }
          }
      
          /// <summary>
          /// Gets or sets the Filterable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("filterable")]
          public bool Filterable
          {
            get { return _filterable; }
            set {
              _filterable = value;            
              MarkDirty("Filterable");
            }
          }
      
          /// <summary>
          /// Gets or sets the Hidden of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("hidden")]
          public bool Hidden
          {
            get { return _hidden; }
            set {
              _hidden = value;            
              // Assigning false still marks Hidden dirty, so an explicit false can be told apart
              // from the default.
              MarkDirty("Hidden");
            }
          }
      
          /// <summary>
          /// Gets or sets the DisablePinning of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("disablePinning")]
          public bool DisablePinning
          {
            get { return _disablePinning; }
            set {
              _disablePinning = value;            
              MarkDirty("DisablePinning");
            }
          }
      
          /// <summary>
          /// Gets or sets the DisableHiding of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("disableHiding")]
          public bool DisableHiding
          {
            get { return _disableHiding; }
            set {
              _disableHiding = value;            
              MarkDirty("DisableHiding");
            }
          }
      
          /// <summary>
          /// Gets or sets the SortStrategy of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("sortStrategy")]
          public WebSortingStrategyDescription SortStrategy
          {
            get { return _sortStrategy; }
            set {
              _sortStrategy = value;            
              // Only the reference is stored; later changes inside the strategy object are not
              // tracked here.
              MarkDirty("SortStrategy");
            }
          }
      
          /// <summary>
          /// Gets or sets the SortingIgnoreCase of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("sortingIgnoreCase")]
          public bool SortingIgnoreCase
          {
            get { return _sortingIgnoreCase; }
            set {
              _sortingIgnoreCase = value;            
              MarkDirty("SortingIgnoreCase");
            }
          }
      
          /// <summary>
          /// Gets or sets the FilterCell of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("filterCell")]
          public object FilterCell
          {
            get { return _filterCell; }
            set {
              _filterCell = value;            
              MarkDirty("FilterCell");
            }
          }
      
          /// <summary>
          /// Gets or sets the FilteringIgnoreCase of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("filteringIgnoreCase")]
          public bool FilteringIgnoreCase
          {
            get { return _filteringIgnoreCase; }
            set {
              _filteringIgnoreCase = value;            
              MarkDirty("FilteringIgnoreCase");
            }
          }
      
          /// <summary>
          /// Gets or sets the FilteringExpressionsTree of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("filteringExpressionsTree")]
          public WebFilteringExpressionsTreeDescription FilteringExpressionsTree
          {
            get { return _filteringExpressionsTree; }
            set {
              _filteringExpressionsTree = value;            
              // Only the reference is stored; later changes inside the tree are not marked dirty
              // on this column.
              MarkDirty("FilteringExpressionsTree");
            }
          }
      
          /// <summary>
          /// Gets or sets the HasSummary of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("hasSummary")]
          public bool HasSummary
          {
            get { return _hasSummary; }
            set {
              _hasSummary = value;            
              MarkDirty("HasSummary");
            }
          }
      
          /// <summary>
          /// Gets or sets the Summaries of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("summaries")]
          public object Summaries
          {
            get { return _summaries; }
            set {
              _summaries = value;            
              MarkDirty("Summaries");
            }
          }
      
          /// <summary>
          /// Gets or sets the SummaryTemplateRef of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("summaryTemplateRef")]
          public string SummaryTemplateRef
          {
            get { return _summaryTemplateRef; }
            set {
              _summaryTemplateRef = value;            
              MarkDirty("SummaryTemplateRef");
            }
          }
      
          /// <summary>
          /// Gets or sets the Pinned of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("pinned")]
          public bool Pinned
          {
            get { return _pinned; }
            set {
              _pinned = value;            
              MarkDirty("Pinned");
            }
          }
      
          /// <summary>
          /// Gets or sets the Expanded of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("expanded")]
          public bool Expanded
          {
            get { return _expanded; }
            set {
              _expanded = value;            
              MarkDirty("Expanded");
            }
          }
      
          /// <summary>
          /// Gets or sets the Selected of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("selected")]
          public bool Selected
          {
            get { return _selected; }
            set {
              _selected = value;            
              MarkDirty("Selected");
            }
          }
      
          /// <summary>
          /// Gets or sets the Selectable of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("selectable")]
          public bool Selectable
          {
            get { return _selectable; }
            set {
              _selectable = value;            
              MarkDirty("Selectable");
            }
          }
      
          /// <summary>
          /// Gets or sets the ColumnLayout of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("columnLayout")]
          public bool ColumnLayout
          {
            get { return _columnLayout; }
            set {
              _columnLayout = value;            
              MarkDirty("ColumnLayout");
            }
          }
      
          /// <summary>
          /// Gets or sets the Level of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("level")]
          public double Level
          {
            get { return _level; }
            set {
              _level = value;            
              MarkDirty("Level");
            }
          }
      
          /// <summary>
          /// Gets or sets the RowStart of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("rowStart")]
          public double RowStart
          {
            get { return _rowStart; }
            set {
              _rowStart = value;            
              MarkDirty("RowStart");
            }
          }
      
          /// <summary>
          /// Gets or sets the RowEnd of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("rowEnd")]
          public double RowEnd
          {
            get { return _rowEnd; }
            set {
              _rowEnd = value;            
              MarkDirty("RowEnd");
            }
          }
      
          /// <summary>
          /// Gets or sets the ColStart of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("colStart")]
          public double ColStart
          {
            get { return _colStart; }
            set {
              _colStart = value;            
              MarkDirty("ColStart");
            }
          }
      
          /// <summary>
          /// Gets or sets the ColEnd of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("colEnd")]
          public double ColEnd
          {
            get { return _colEnd; }
            set {
              _colEnd = value;            
              MarkDirty("ColEnd");
            }
          }
      
          /// <summary>
          /// Gets or sets the GridRowSpan of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("gridRowSpan")]
          public double GridRowSpan
          {
            get { return _gridRowSpan; }
            set {
              _gridRowSpan = value;            
              MarkDirty("GridRowSpan");
            }
          }
      
          /// <summary>
          /// Gets or sets the GridColumnSpan of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("gridColumnSpan")]
          public double GridColumnSpan
          {
            get { return _gridColumnSpan; }
            set {
              _gridColumnSpan = value;            
              MarkDirty("GridColumnSpan");
            }
          }
      
          /// <summary>
          /// Gets or sets the ColumnLayoutChild of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("columnLayoutChild")]
          public bool ColumnLayoutChild
          {
            get { return _columnLayoutChild; }
            set {
              _columnLayoutChild = value;            
              MarkDirty("ColumnLayoutChild");
            }
          }
      
          /// <summary>
          /// Gets or sets the Width of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("width")]
          public string Width
          {
            get { return _width; }
            set {
              _width = value;            
              // Width is a string, so units or percentages travel as text and are not parsed here.
              MarkDirty("Width");
            }
          }
      
          /// <summary>
          /// Gets or sets the TopLevelParent of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("topLevelParent")]
          public WebColumnTypeDescription TopLevelParent
          {
            get { return _topLevelParent; }
            set {
              _topLevelParent = value;            
              MarkDirty("TopLevelParent");
            }
          }
      
          /// <summary>
          /// Gets or sets the ParentColumn of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("parentColumn")]
          public WebColumnTypeDescription ParentColumn
          {
            get { return _parentColumn; }
            set {
              _parentColumn = value;            
              // Metadata maps this property to the client name "Parent" for one target, even
              // though ClientName says "parentColumn".
              MarkDirty("ParentColumn");
            }
          }
      
          /// <summary>
          /// Gets or sets the PipeArgs of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("pipeArgs")]
          public WebColumnPipeArgsDescription PipeArgs
          {
            get { return _pipeArgs; }
            set {
              _pipeArgs = value;            
              MarkDirty("PipeArgs");
            }
          }
      
          /// <summary>
          /// Gets or sets the HasNestedPath of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("hasNestedPath")]
          public bool HasNestedPath
          {
            get { return _hasNestedPath; }
            set {
              _hasNestedPath = value;            
              MarkDirty("HasNestedPath");
            }
          }
      
          /// <summary>
          /// Gets or sets the AdditionalTemplateContext of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("additionalTemplateContext")]
          public object AdditionalTemplateContext
          {
            get { return _additionalTemplateContext; }
            set {
              _additionalTemplateContext = value;            
              MarkDirty("AdditionalTemplateContext");
            }
          }
      
          /// <summary>
          /// Gets or sets the IsLastPinned of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("isLastPinned")]
          public bool IsLastPinned
          {
            get { return _isLastPinned; }
            set {
              _isLastPinned = value;            
              MarkDirty("IsLastPinned");
            }
          }
      
          /// <summary>
          /// Gets or sets the IsFirstPinned of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("isFirstPinned")]
          public bool IsFirstPinned
          {
            get { return _isFirstPinned; }
            set {
              _isFirstPinned = value;            
              MarkDirty("IsFirstPinned");
            }
          }
      
          /// <summary>
          /// Gets or sets the ApplySelectableClass of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("applySelectableClass")]
          public bool ApplySelectableClass
          {
            get { return _applySelectableClass; }
            set {
              _applySelectableClass = value;            
              MarkDirty("ApplySelectableClass");
            }
          }
      
          /// <summary>
          /// Gets or sets the Title of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("title")]
          public string Title
          {
            get { return _title; }
            set {
              _title = value;            
              MarkDirty("Title");
            }
          }
      
          /// <summary>
          /// Gets or sets the FilterCellTemplateRef of the WebColumnTypeDescription.
          /// </summary>
          [ClientName("filterCellTemplateRef")]
          public string FilterCellTemplateRef
          {
            get { return _filterCellTemplateRef; }
            set {
              _filterCellTemplateRef = value;            
              MarkDirty("FilterCellTemplateRef");
            }
          }
      #endregion Properties
    }
}
