/*
 * Keeps the panes of one worksheet view, and the column and row scroll regions they are laid out
 * on, in step with scroll positions, the active pane and the selection. Change notifications from
 * scroll infos, scroll regions, selections, the resource provider and the manager itself all
 * arrive in OnSubObjectPropertyChanged. That method turns them into the IsLayoutDirty flag or
 * queued invalidation flags rather than acting on them at once. The BringIntoView and
 * BringDirectionInView methods move a region's StartIndex so that a cell range becomes visible,
 * working in worksheet position units and converting to pixels where needed. The protection checks
 * read the worksheet's protection settings and the selected tabs, and report refused actions
 * through the prompt callback.
 */
namespace Synetors.Controls.Grids
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using Synetors;
    using Synetors.Collections;
    using Synetors.Controls.Grids.Primitives;
    using Synetors.Documents.Excel;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        /// <summary>
        /// Bit set of internal state. HasFrozenPanes, the scroll bar flags and the queued
        /// invalidations are read and written through GetFlag, SetFlag and SetNotificationFlag
        /// instead of separate bool fields.
        /// </summary>
        private InternalFlags _flags = InternalFlags.InitialFlags;
        private bool _isLayoutDirty;

        /// <summary>
        /// Each mutable source collection is paired with a read-only wrapper. Panes, Columns and
        /// Rows hand out the wrappers, so callers see changes but cannot add or remove items.
        /// </summary>
        private ObservableCollectionExtended<SpreadsheetPane> _panesSource;
        private ReadOnlyNotifyCollection<SpreadsheetPane> _panes;

        private ObservableCollectionExtended<SpreadsheetColumnScrollRegion> _columnsSource;
        private ReadOnlyNotifyCollection<SpreadsheetColumnScrollRegion> _columns;

        private ObservableCollectionExtended<SpreadsheetRowScrollRegion> _rowsSource;
        private ReadOnlyNotifyCollection<SpreadsheetRowScrollRegion> _rows;
        /// <summary>
        /// Views of the column and row sources typed as the shared scroll-region base type, so code
        /// can treat both directions alike.
        /// </summary>
        private IList<SpreadsheetScrollRegion> _columnItems;
        private IList<SpreadsheetScrollRegion> _rowItems;

        private SpreadsheetPane _activePane;

        private Worksheet _worksheet;
        private string _scrollRange;
        /// <summary>
        /// Parsed form of ScrollRange. It stays Empty while ScrollRange is null or empty.
        /// </summary>
        private SpreadsheetCellRange _scrollRangeAddress = SpreadsheetCellRange.Empty;
        private Size _availableSize = Size.Empty;
        private SpreadsheetCellRange _usedRangeAddress = SpreadsheetCellRange.Empty;
        private SpreadsheetCellRange _actualUsedRangeAddress = SpreadsheetCellRange.Empty;
        private SpreadsheetCellRange _maxRangeAddress = SpreadsheetCellRange.Empty;
        private Size _usedRangeSize;
        private Size _scrollRangeSize;
        private Size _maxRangeSize;
        private double _zoomLevel = 1.0d;
        private double _splitterWidth;
        private double _splitterHeight;
        private int _cellValueChangedVersion = 1;
        /// <summary>
        /// Value info cached per merged region. Keys are held weakly and values strongly, as the
        /// constructor arguments request.
        /// </summary>
        private WeakDictionary<WorksheetMergedCellsRegion, SpreadsheetCellValueInfo> _cachedMergedInfos;
        private Dictionary<SpreadsheetCell, SpreadsheetCellValueInfo> _cachedCellInfos;

        private Func<SpreadsheetPane, SpreadsheetSelection> _selectionFactory;
        private Func<SpreadsheetPane, bool> _onActivePaneChanging;
        private Func<SpreadsheetUserPromptInfo, bool> _onPrompt;
        
        private HashSet<SpreadsheetCell> _cellsInViewWithCalculations;

        private SpreadsheetPane _activeCellPane;

        private SpreadsheetTabManager _tabManager;

        private SpreadsheetRenderCache _renderCache;
        private WorkbookFontSnapshot _normalStyleFont;

        private int _firstUnfrozenColumnIndex;
        private int _firstUnfrozenRowIndex;

        private SpreadsheetGridLinePen _gridlinePen;

        private readonly RotationHelper _rotationHelper;

        private DeferredOperation _deferredOperation;

        /// <summary>
        /// Pending change actions. The selection branches of OnSubObjectPropertyChanged clear the
        /// HasActiveCellPaneChangedToWindowPane bit from it.
        /// </summary>
        private ChangeActions _pendingChangeActions;

        private SpreadsheetImageBackground _backgroundBrush;
        private WeakReference _originalImageBackground;

        internal readonly SpreadsheetOwnerState OwnerState;

        private double _dpiX;
        private double _dpiY;

        private SpreadsheetResourceProvider _resourceProvider;
        private Dictionary<SpreadsheetCell, WorksheetCellFormatData> _cachedFormats;
        private bool _showFormulasInCells;

        private IPropertyChangeListener _privateListener;

        #region Constructor

        /// <summary>
        /// Throws through ValidateNotNull when worksheet, selectionFactory, onPrompt, tabManager or
        /// ownerState is null.
        /// </summary>
        internal ExcelSheetPaneManager(Worksheet worksheet, Func<SpreadsheetPane, SpreadsheetSelection> selectionFactory, Func<SpreadsheetPane, bool> onActivePaneChanging, Func<SpreadsheetUserPromptInfo, bool> onPrompt, SpreadsheetTabManager tabManager, SpreadsheetOwnerState ownerState)
        {
            CoreUtilities.ValidateNotNull(worksheet, "worksheet");
            CoreUtilities.ValidateNotNull(selectionFactory, "selectionFactory");
            CoreUtilities.ValidateNotNull(onPrompt, "onPrompt");
            CoreUtilities.ValidateNotNull(tabManager, "tabManager");
            CoreUtilities.ValidateNotNull(ownerState, "ownerState");

            // Stores a fresh source collection in the field through the listener helper, with this
            // manager passed as listener. The read-only wrapper is built on that same source, so
            // it reflects every later change.
            PropertyChangeListenerList.ManageListenerHelper(ref _panesSource, new ObservableCollectionExtended<SpreadsheetPane>(false, true), this, false);
            _panes = new ReadOnlyNotifyCollection<SpreadsheetPane>(_panesSource);

            PropertyChangeListenerList.ManageListenerHelper(ref _columnsSource, new ObservableCollectionExtended<SpreadsheetColumnScrollRegion>(false, true), this, false);
            _columns = new ReadOnlyNotifyCollection<SpreadsheetColumnScrollRegion>(_columnsSource);

            PropertyChangeListenerList.ManageListenerHelper(ref _rowsSource, new ObservableCollectionExtended<SpreadsheetRowScrollRegion>(false, true), this, false);
            _rows = new ReadOnlyNotifyCollection<SpreadsheetRowScrollRegion>(_rowsSource);
            // The typed lists wrap the same sources as Rows and Columns, so RowItems and
            // ColumnItems always hold the same regions in the same order.
            this._rowItems = new CoreUtilities.ObservableTypedList<SpreadsheetScrollRegion>(_rowsSource);
            this._columnItems = new CoreUtilities.ObservableTypedList<SpreadsheetScrollRegion>(_columnsSource);
            this._rotationHelper = new RotationHelper();

            _worksheet = worksheet;
            _selectionFactory = selectionFactory;
            _onActivePaneChanging = onActivePaneChanging;
            _onPrompt = onPrompt;
            _cachedMergedInfos = new WeakDictionary<WorksheetMergedCellsRegion, SpreadsheetCellValueInfo>(saveValuesStrongly:true, keysAreInterned:false);
            _cachedCellInfos = new Dictionary<SpreadsheetCell, SpreadsheetCellValueInfo>();

            // VerifyState is bound to a deferred operation, so state verification goes through
            // that object rather than being called directly.
            _deferredOperation = new DeferredOperation(VerifyState);
            _cellsInViewWithCalculations = new HashSet<SpreadsheetCell>();

            _tabManager = tabManager;

            _renderCache = new SpreadsheetRenderCache(_worksheet.Workbook);
            _normalStyleFont = new WorkbookFontSnapshot(_worksheet.Workbook.Styles.NormalStyle.StyleFormatInternal);

            // The listener receives the manager as its first argument instead of capturing it in
            // the closure. It forwards every change reported for SelectedTabs to
            // OnPrivateObjectPropertyChanged.
            _privateListener = new PropertyChangeListener<ExcelSheetPaneManager>(
                this,
                delegate(ExcelSheetPaneManager m, object s, string p, object e)
                {
                    m.OnPrivateObjectPropertyChanged(s, p, e);
                });
            SpreadsheetUtilities.AddListener(this._tabManager.SelectedTabs, _privateListener, true);

            this.OwnerState = ownerState;

            // These initializers run last, after the worksheet, caches, tab manager, listener and
            // owner state have all been assigned.
            this.InitializeMaxRangeAddress();
            this.InitializeDpi();
            this.UpdateCachedProperties();

            return;
        }

        #endregion //Constructor

        #region Base class overrides

        #region OnSubPropertyChanged

        /// <summary>
        /// Dispatches sub-object notifications by sender type. In the else-if chain only the first
        /// matching branch runs, so a sender matching several tests is handled once; the base call
        /// at the end runs in every case.
        /// </summary>
        internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            if (sender is SpreadsheetScrollInfo)
            {
                // Scroll info changes are ignored while IsInitializingScrollInfo is set. Setting
                // up scroll infos therefore does not feed back into StartIndex or the dirty flag.
                if (!this.GetFlag(InternalFlags.IsInitializingScrollInfo))
                {
                    if (property == "Offset")
                    {
                        var scrollInfo = (SpreadsheetScrollInfo)sender;
                        SpreadsheetScrollRegion region = scrollInfo.Owner;
                        
                        // The fractional offset is rounded half away from zero: 1234.5 becomes
                        // 1235 and 1234.4 becomes 1234.
                        long offset = (long)Math.Round(scrollInfo.Offset, MidpointRounding.AwayFromZero);

                        // Column offsets resolve through this manager's
                        // GetColumnPositionFromOffset; row offsets resolve directly through the
                        // worksheet.
                        WorksheetItemPosition newPosition = region is SpreadsheetColumnScrollRegion
                            ? this.GetColumnPositionFromOffset(offset)
                            : this._worksheet.GetRowPositionFromOffset(offset);

                        Func<long, double> convert = region is SpreadsheetColumnScrollRegion
                            ? GetPixelsFromColumnItemPosUnits
                            : GetPixelsFromRowItemPosUnits;

                        // The region starts at the item containing the offset, and the part of
                        // that item already scrolled past becomes the out-of-view extent in
                        // pixels. For example, offset 1235 inside an item starting at 1200 leaves
                        // 35 units, converted to pixels, hidden.
                        region.StartIndex = newPosition.Index;
                        region.StartIndexOutOfViewExtent = convert((int)(offset - newPosition.Offset));
                    }

                    // Any scroll info property change, not only Offset, marks the layout dirty.
                    this.IsLayoutDirty = true;
                }
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                if (property == "StartIndex")
                {
                    this.IsLayoutDirty = true;
                }
            }
            else if (sender == this)
            {
                if (property == "ActivePane")
                {
                    // A new active pane first has its selection verified. Then selection, active
                    // cell and active-cell-pane checks are queued rather than run here.
                    this.VerifyActiveSelection();
                    this.QueueInvalidation(InternalFlags.HasSelectionChanged | InternalFlags.HasActiveCellChanged | InternalFlags.VerifyActiveCellPane);

                    // With more than one tab selected, the Excel-side selection also needs
                    // updating.
                    if (this._tabManager.SelectedTabs.Count > 1)
                    {
                        this.QueueInvalidation(InternalFlags.NeedsExcelSelectionUpdate);
                    }

                    // The worksheet's stored active pane is only overwritten when GetPaneLocation
                    // yields a location for the new pane.
                    PaneLocation? paneLocation = this.GetPaneLocation(this.ActivePane);
                    if (paneLocation.HasValue)
                    {
                        this._worksheet.DisplayOptions.ActivePane = paneLocation.Value;
                    }
                }
            }
            else if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                // A change to a list of cell ranges counts as a selection change.
                if (sender is IList<SpreadsheetCellRange>)
                {
                    //don't allow this and property set to both call this parent class because it 
                    //will set both active cell pane changed and active cell changed to true. Instead,
                    //allow the active cell changed to call it.
                    this._pendingChangeActions &= ~ChangeActions.HasActiveCellPaneChangedToWindowPane;
                    this.QueueInvalidation(InternalFlags.HasSelectionChanged | InternalFlags.NeedsExcelSelectionUpdate);
                }
            }
            else if (sender is SpreadsheetSelection)
            {
                // Active-cell handling applies only to the active pane's selection.
                if (this.ActivePane != null && sender == this.ActivePane.Selection)
                {
                    //don't allow this and property set to both call this parent class because it 
                    //will set both active cell pane changed and active cell changed to true. Instead,
                    //allow the active cell changed to call it.
                    this._pendingChangeActions &= ~ChangeActions.HasActiveCellPaneChangedToWindowPane;

                    if (property == "ActiveCell")
                    {
                        this.QueueInvalidation(InternalFlags.HasActiveCellChanged | InternalFlags.VerifyActiveCellPane);
                    }
                }

                // Every selection change, from the active pane or any other, queues an Excel
                // selection update.
                this.QueueInvalidation(InternalFlags.NeedsExcelSelectionUpdate);

            }
            else if (sender is SpreadsheetResourceProvider)
            {
                if (property == "ResourceVersion")
                {
                    // A new resource version invalidates the cached gridline pen and the layout.
                    this._gridlinePen = null;
                    this.IsLayoutDirty = true;
                }
            }

            // The base handler runs for every notification, whichever branch matched.
            base.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion //OnSubPropertyChanged

        #endregion //Base class overrides

        #region Properties

        #region Internal Properties

        #region ActiveCellPane

        internal SpreadsheetPane ActiveCellPane
        {
            get
            {
                return _activeCellPane;
            }
            private set
            {
                this.SetField(ref _activeCellPane, value, "ActiveCellPane");
            }
        }

        #endregion //ActiveCellPane

        #region ColumnHeaderAreaExtent

        internal double ColumnHeaderAreaExtent { get; set; }

        #endregion //ColumnHeaderAreaExtent

        #region HasFrozenPanes

        internal bool HasFrozenPanes
        {
            get
            {
                return this.GetFlag(InternalFlags.HasFrozenPanes);
            }
        }

        #endregion //HasFrozenPanes

        #region HasSingleSelectionWithAllRowsAndColumns

        internal bool HasSingleSelectionWithAllRowsAndColumns
        {
            get
            {
                return this.GetFlag(InternalFlags.HasSingleSelectionWithAllRowsAndColumns);
            }
            private set
            {
                this.SetNotificationFlag(InternalFlags.HasSingleSelectionWithAllRowsAndColumns, value);
            }
        }

        #endregion //HasSingleSelectionWithAllRowsAndColumns

        #region HasPendingZoomToSelection

        internal bool HasPendingZoomToSelection
        {
            get
            {
                // A zoom to selection is pending exactly while the worksheet holds a pending zoom
                // region.
                return this._worksheet._pendingZoomToSelectionRegion != null;
            }
        }

        #endregion //HasPendingZoomToSelection

        #region PreviousAvailableSize

        internal Size PreviousAvailableSize
        {
            get
            {
                return this._availableSize;
            }
        }

        #endregion //PreviousAvailableSize

        #region ResourceProvider

        internal SpreadsheetResourceProvider ResourceProvider
        {
            get
            {
                return _resourceProvider;
            }
            set
            {
                // Assigning the current provider again does nothing. Otherwise the listener helper
                // replaces the field, and this provider's ResourceVersion changes are handled in
                // OnSubObjectPropertyChanged.
                if (this._resourceProvider != value)
                {
                    PropertyChangeListenerList.ManageListenerHelper(ref _resourceProvider, value, this, true);

                    // The gridline pen is discarded here as well, so the next use does not rely on
                    // the old provider's pen.
                    this._gridlinePen = null;

                    this.OnPropertyChanged("ResourceProvider");

                    this.QueueInvalidation(InternalFlags.HasResourceProviderChanged);
                }
            }
        }

        #endregion //ResourceProvider

        #region RowHeaderAreaExtent

        internal double RowHeaderAreaExtent { get; set; }

        #endregion //RowHeaderAreaExtent

        #region SplitterHeight

        internal double SplitterHeight
        {
            get
            {
                return _splitterHeight;
            }
            set
            {
                this.SetField(ref _splitterHeight, value, "SplitterHeight");
            }
        }

        #endregion //SplitterHeight

        #region SplitterWidth

        internal double SplitterWidth
        {
            get
            {
                return _splitterWidth;
            }
            set
            {
                this.SetField(ref _splitterWidth, value, "SplitterWidth");
            }
        }

        #endregion //SplitterWidth

        #region TabManager
        internal SpreadsheetTabManager TabManager
        {
            get
            {
                return _tabManager;
            }
        }
        #endregion //TabManager

        #region Worksheet

        internal Worksheet Worksheet
        {
            get
            {
                return _worksheet;
            }
        }

        #endregion //Worksheet

        #endregion //Internal Properties

        #region Public Properties

        #region ActivePane

        public SpreadsheetPane ActivePane
        {
            get
            {
                return this._activePane;
            }
            protected set
            {
                this.SetField(ref this._activePane, value, "ActivePane");
            }
        }

        #endregion //ActivePane

        #region ColumnItems

        public IList<SpreadsheetScrollRegion> ColumnItems
        {
            get
            {
                return _columnItems;
            }
        }

        #endregion //ColumnItems

        #region Columns

        public IList<SpreadsheetColumnScrollRegion> Columns
        {
            get
            {
                return this._columns;
            }
        }

        protected ObservableCollectionExtended<SpreadsheetColumnScrollRegion> ColumnsSource
        {
            get
            {
                return this._columnsSource;
            }
        }

        #endregion //Columns

        #region HasHorizontalScrollBar

        public bool HasHorizontalScrollBar
        {
            get
            {
                return this.GetFlag(InternalFlags.HasHorizontalScrollBar);
            }
            private set
            {
                // SetNotificationFlag reports whether the value changed. HasScrollBarChanged is
                // raised only then, so assigning the same value again leaves it untouched.
                if (this.SetNotificationFlag(InternalFlags.HasHorizontalScrollBar, value))
                {
                    this.SetFlag(InternalFlags.HasScrollBarChanged, true);
                }
            }
        }

        #endregion //HasHorizontalScrollBar

        #region HasVerticalScrollBar

        public bool HasVerticalScrollBar
        {
            get
            {
                return this.GetFlag(InternalFlags.HasVerticalScrollBar);
            }
            private set
            {
                if (this.SetNotificationFlag(InternalFlags.HasVerticalScrollBar, value))
                {
                    this.SetFlag(InternalFlags.HasScrollBarChanged, true);
                }
            }
        }

        #endregion //HasVerticalScrollBar

        #region IsLayoutDirty

        public bool IsLayoutDirty
        {
            get
            {
                return this._isLayoutDirty;
            }
            protected set
            {
                this.SetField(ref this._isLayoutDirty, value, "IsLayoutDirty");
            }
        }

        #endregion //IsLayoutDirty

        #region Panes

        public IList<SpreadsheetPane> Panes
        {
            get
            {
                return _panes;
            }
        }

        protected ObservableCollectionExtended<SpreadsheetPane> PanesSource
        {
            get
            {
                return _panesSource;
            }
        }

        #endregion //Panes

        #region RowItems

        public IList<SpreadsheetScrollRegion> RowItems
        {
            get
            {
                return _rowItems;
            }
        }

        #endregion //RowItems

        #region Rows

        public IList<SpreadsheetRowScrollRegion> Rows
        {
            get
            {
                return this._rows;
            }
        }

        protected ObservableCollectionExtended<SpreadsheetRowScrollRegion> RowsSource
        {
            get
            {
                return this._rowsSource;
            }
        }

        #endregion //Rows

        #region ScrollRange

        public string ScrollRange
        {
            get
            {
                return this._scrollRange;
            }
            set
            {
                //don't notify if the setter set the value to its existing value
                if (value != this._scrollRange)
                {
                    // A null or empty value skips GetRegion and yields the Empty address;
                    // otherwise the value is parsed as an A1 reference. The address is computed
                    // before the field is set, so both agree when the change is announced.
                    WorksheetRegion vol = string.IsNullOrEmpty(value) ? null : this._worksheet.GetRegion(value, CellReferenceMode.A1);
                    this._scrollRangeAddress = vol == null
                        ? SpreadsheetCellRange.Empty
                        : new SpreadsheetCellRange(vol.FirstRow, vol.FirstColumn, vol.LastRow, vol.LastColumn);

                    this.SetField(ref this._scrollRange, value, "ScrollRange");
                }
            }
        }

        #endregion //ScrollRange

        #region ZoomLevel

        public double ZoomLevel
        {
            get
            {
                return this._zoomLevel;
            }
            private set
            {
                this.SetField(ref this._zoomLevel, value, "ZoomLevel");
            }
        }

        #endregion //ZoomLevel

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Internal Methods

        #region ActivateNextPane

        internal void ActivateNextPane()
        {
            this.ActivatePane(isNext: true);
        }

        #endregion //ActivateNextPane

        #region ActivatePreviousPane

        internal void ActivatePreviousPane()
        {
            this.ActivatePane(isNext: false);
        }

        #endregion //ActivatePreviousPane

        #region AreSelectedTabsProtected
        /// <summary>
        /// Returns this worksheet's protection state when every selected tab's worksheet matches
        /// it, and null as soon as one differs. For example, with this worksheet protected and
        /// selected tabs protected and unprotected, the unprotected tab gives null. With no tabs
        /// selected, the worksheet's own state is returned.
        /// </summary>
        internal bool? AreSelectedTabsProtected()
        {
            bool wbIsProtected = this._worksheet.IsProtected;

            if (this._tabManager.SelectedTabs.Count > 0)
            {
                foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
                {
                    Worksheet tabWorksheet = tab.Worksheet;
                    // The bool is lifted to bool? here, so the comparison never yields null; a
                    // mismatch is the only way to get a null result.
                    bool? currentTabState = tabWorksheet.IsProtected;

                    if (currentTabState != wbIsProtected)
                    {
                        return null;
                    }
                }
            }

            return wbIsProtected;
        }
        #endregion //AreSelectedTabsProtected

        #region AutoSizeRowsOrColumns

        /// <summary>
        /// Needs an active pane, because ActivePane.Selection is read without a null check.
        /// </summary>
        internal void AutoSizeRowsOrColumns(bool rows)
        {
            var selection = this.ActivePane.Selection;
            var protected_ = this.GetSelectedTabProtectionState(rows
                                                                    ? WorksheetProtectionType.ResizingRows
                                                                    : WorksheetProtectionType.ResizingColumns);

            // Any protection-state result other than an explicit true, whether false or null,
            // raises the InvalidProtectedWorksheetChange prompt and leaves sizes unchanged.
            if (protected_ != true)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                return;
            }

            if (rows)
            {
                // A selection of every row resizes all rows in one call. Otherwise only the
                // selected rows are passed, and -1 goes as the size argument in both cases.
                if (selection.AreAllRowsSelected)
                {
                    this.ResizeAllRows(-1);
                }
                else
                {
                    this.ResizeRows(-1, selection.AllRows.ToArray());
                }
            }
            else
            {
                if (selection.AreAllColumnsSelected)
                {
                    this.ResizeAllColumns(-1);
                }
                else
                {
                    // Columns are autosized from the selected cell ranges rather than from a list
                    // of column indexes.
                    this.AutoSizeColumns(selection.CellRanges.ToArray(), true);
                }
            }
        }

        #endregion //AutoSizeRowsOrColumns

        #region BringDirectionInView

        /// <summary>
        /// Scrolls the pane's region on one axis so that the range's leading edge in the given
        /// direction becomes visible; the other axis is left alone. A null pane falls back to the
        /// active pane.
        /// </summary>
        internal void BringDirectionInView(Direction direction, SpreadsheetCellRange range, SpreadsheetPane pane = null)
        {
            if (pane == null)
            {
                pane = this.ActivePane;
            }

            int itemIndex;
            SpreadsheetScrollRegion region;
            Func<int, WorksheetItemPosition> t_getPosition;
            Func<long, WorksheetItemPosition> t_getPositionFromOffset;

            // Each direction picks the delegates for its axis, the range edge it leads with (first
            // row or column for Up and Left, last for Down and Right) and the pane's scroll region
            // on that axis.
            switch (direction)
            {
                case Direction.Up:
                    t_getPositionFromOffset = _worksheet.GetRowPositionFromOffset;
                    t_getPosition = _worksheet.GetRowPosition;
                    itemIndex = range.FirstRow;
                    region = pane.RowScrollRegion;

                    // Moving up onto rows covered by the first, frozen row region causes no
                    // scrolling; Left does the same for frozen columns below.
                    if (this.HasFrozenPanes
                        && this.Rows.Count > 0
                        && this.Rows[0].IsFrozen
                        && itemIndex <= this.Rows[0].EndIndex)
                    {
                        return;
                    }

                    break;
                case Direction.Down:
                    t_getPositionFromOffset = _worksheet.GetRowPositionFromOffset;
                    t_getPosition = _worksheet.GetRowPosition;
                    itemIndex = range.LastRow;
                    region = pane.RowScrollRegion;
                    break;
                case Direction.Left:
                    t_getPositionFromOffset = GetColumnPositionFromOffset;
                    t_getPosition = _worksheet.GetColumnPosition;
                    itemIndex = range.FirstColumn;
                    region = pane.ColumnScrollRegion;

                    if (this.HasFrozenPanes
                        && this.Columns.Count > 0
                        && this.Columns[0].IsFrozen
                        && itemIndex <= this.Columns[0].EndIndex)
                    {
                        return;
                    }

                    break;
                case Direction.Right:
                    t_getPositionFromOffset = GetColumnPositionFromOffset;
                    t_getPosition = _worksheet.GetColumnPosition;
                    itemIndex = range.LastColumn;
                    region = pane.ColumnScrollRegion;
                    break;
                default:
                    // Any other enum value throws.
                    throw new ArgumentOutOfRangeException("direction");
            }

            Range<int> view = region.GetItemRange(true);

            // An item before the view becomes the first item shown, with no part of it hidden.
            if (itemIndex < view.Start)
            {
                region.StartIndex = itemIndex;
                region.StartIndexOutOfViewExtent = 0d;
            }
            else if (itemIndex > view.End)
            {
                // Finds the offset at which the item's end meets the viewport's end. Example: item
                // at 1000 with extent 20 and viewport 300 gives 720. If the item found at 720
                // starts at 700, 700 + 300 = 1000 falls short of the end at 1020, so the start
                // moves to the next item.
                var itemPosition = t_getPosition(itemIndex);
                double viewport = region.ScrollInfo.Viewport;
                double newOffset = (itemPosition.Offset + itemPosition.Extent - viewport);

                var newItemIndexInfo = t_getPositionFromOffset((long)newOffset);
                int newStartIndex = newItemIndexInfo.Index;

                if (newItemIndexInfo.Offset + viewport < itemPosition.End)
                {
                    newStartIndex++;
                }

                region.StartIndex = newStartIndex;
                region.StartIndexOutOfViewExtent = 0d;
            }
        }

        #endregion //BringDirectionInView

        #region BringIntoView

        internal void BringIntoView(SpreadsheetPane pane, SpreadsheetCellRange[] ranges)
        {
            // The array must hold at least one range, since the first element is read unchecked;
            // all ranges are merged into one bounding range.
            SpreadsheetCellRange unionRange = ranges[0];

            for (int i = 1; i < ranges.Length; i++)
            {
                unionRange = unionRange.Union(ranges[i]);
            }

            this.BringIntoView(pane, unionRange);
        }

        /// <summary>
        /// A null pane falls back to the active pane. If that is also null, nothing is scrolled.
        /// </summary>
        internal void BringIntoView(SpreadsheetPane pane, SpreadsheetCellRange range)
        {
            //Need to ignore first/last rows/columns that are in the wrong pane.
            //i.e. The range will encapsulate the frozen handle as well.
            if (pane == null)
            {
                pane = this.ActivePane;
            }

            bool didRegionChange = false;

            int? rangeFirstRow = range.FirstRow;
            int? rangeLastRow = range.LastRow;
            int? rangeFirstColumn = range.FirstColumn;
            int? rangeLastColumn = range.LastColumn;

            // With frozen panes, any edge of the range that lies in a frozen region is dropped,
            // since that region does not scroll. The pane holding the range's lower-right cell
            // then takes over as the pane to scroll.
            if (this.HasFrozenPanes)
            {
                SpreadsheetPane firstPane = this.GetPaneForCell(range.UpperLeft);
                SpreadsheetPane lastPane = this.GetPaneForCell(range.LowerRight);

                if (lastPane.RowScrollRegion.IsFrozen) rangeLastRow = null;
                if (firstPane.RowScrollRegion.IsFrozen) rangeFirstRow = null;
                if (lastPane.ColumnScrollRegion.IsFrozen) rangeLastColumn = null;
                if (firstPane.ColumnScrollRegion.IsFrozen) rangeFirstColumn = null;
                pane = lastPane;
            }

            if(pane == null)
            {
                //if panes have not been initialized, then there is nothing to bring into view
                return;
            }

            // The call sits on the left of each ||, so the row region is still adjusted even when
            // the column region already changed.
            didRegionChange = BringIntoView(
                pane.ColumnScrollRegion, 
                rangeFirstColumn, 
                rangeLastColumn) || didRegionChange;

            didRegionChange = BringIntoView(
                pane.RowScrollRegion,
                rangeFirstRow,
                rangeLastRow) || didRegionChange;

            if (didRegionChange)
            {
                this.IsLayoutDirty = true;
            }
        }

        /// <summary>
        /// Moves StartIndex so that the item span [rangeStart, rangeEnd] is visible, and returns
        /// true only when it did so. A missing end falls back to the other end; when both are
        /// missing, nothing changes.
        /// </summary>
        private static bool BringIntoView(SpreadsheetScrollRegion scrollRegion, int? rangeStartObj, int? rangeEndObj)
        {
            int rangeStart, rangeEnd;

            if (!rangeStartObj.HasValue)
            {
                if (!rangeEndObj.HasValue)
                    return false;

                rangeStart = rangeEnd = rangeEndObj.Value;
            }
            else
            {
                rangeStart = rangeStartObj.Value;
                rangeEnd = !rangeEndObj.HasValue ? rangeStart : rangeEndObj.Value;
            }

            // A partly clipped last item does not count as visible unless it is also the first.
            // For example, with StartIndex 10, EndIndex 20 and item 20 clipped, the last viewable
            // item is 19.
            int topViewable = scrollRegion.EndIndex;

            //If we are showing any part of the item then the end item index should be what is shown.
            if (topViewable > scrollRegion.StartIndex 
                && scrollRegion.EndIndexOutOfViewExtent != 0)
                topViewable--;

            if (rangeStart < scrollRegion.StartIndex
                || rangeEnd > topViewable)
            {
                //get the row and column position of both the start and end cell
                WorksheetItemPosition itemPositionStart = scrollRegion.GetItemPosition(rangeStart);
                WorksheetItemPosition itemPositionEnd = scrollRegion.GetItemPosition(rangeEnd);

                // Dividing by ZoomLevel gives the extent at unzoomed size: at zoom 2.0, an 800
                // pixel region counts as 400.
                double viewWidth = scrollRegion.ActualExtent / scrollRegion.ZoomLevel;
                double rangeItemWidthPixels = scrollRegion.ConvertItemUnitsToPixels((itemPositionEnd.End - itemPositionStart.Offset));//allocated, not actual unit width

                // Every adjustment starts the first item at its leading edge.
                scrollRegion.StartIndexOutOfViewExtent = 0;

                // A span wider than the view, or one starting before the view, is aligned to its
                // start; the span's end may then stay out of view.
                if (rangeItemWidthPixels > viewWidth
                    || rangeStart < scrollRegion.StartIndex)
                {
                    //We don't need to negatively back off the VERY end index since we can't show anymore rows/columns 
                    //after that, so just to be safe, take this item off the start, then ensure that
                    //the start index of the region is on the range row/column.
                    scrollRegion.StartIndex = rangeStart;
                }
                else
                {
                    //So, what we need to do in this case is know what the extent of the region is,
                    //then subtract that from the end of the last range item to figure out the point in units where we will bring into view,
                    //then see what item that will bring us at. It's similar to that PgUp/PgDn method where
                    //we won't show the whole row/column.

                    long viewLengthUnits = scrollRegion.ConvertPixelsToItemUnits(viewWidth);

                    //the backoff point in units where the whole range will be visible
                    long endPixelsBackOff = itemPositionEnd.End - viewLengthUnits;
                    // Example: span ends at 5000 units and the view is 1200 units long, so the
                    // back-off point is 3800. If the item there spans 3700 to 3900, the point is
                    // inside it, so the start becomes the item beginning at 3900 and the span's
                    // end stays in view.
                    WorksheetItemPosition backOffItemPosInfo = scrollRegion.GetItemPositionFromOffset(endPixelsBackOff);

                    //if we are firmly inside the item, then we should show that item at the start,otherwise
                    //we need to go to the next item.
                    scrollRegion.StartIndex = endPixelsBackOff > backOffItemPosInfo.Offset
                        ? scrollRegion.GetItemPositionFromOffset(backOffItemPosInfo.End).Index
                        : backOffItemPosInfo.Index;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Positions a cell at a chosen spot in the view. columnPosition and rowPosition are
        /// fractions of the viewport, and horizontalPosInCell and verticalPosInCell are fractions
        /// of the cell's extent. Both axes are set directly, without checking whether the cell is
        /// already visible.
        /// </summary>
        internal void BringIntoView(SpreadsheetPane pane, SpreadsheetCell cell, float columnPosition, float horizontalPosInCell, float rowPosition, float verticalPosInCell)
        {
            if (pane == null)
            {
                pane = this.ActivePane;

                if (pane == null)
                {
                    //if panes have not been initialized, then there is nothing to bring into view
                    return;
                }
            }

            SpreadsheetColumnScrollRegion columnRegion = pane.ColumnScrollRegion;

            //get the row and column position of both the start and end cell
            WorksheetItemPosition colPosition = this._worksheet.GetColumnPosition(cell.Column);

            double vWidth = columnRegion.ScrollInfo.Viewport;
            // Example: column at 2000 with extent 100 and horizontalPosInCell 0.5 gives 2050. With
            // viewport 800 and columnPosition 0.5, the result is 2050 - 400 = 1650, the offset the
            // view should start at.
            double cWidth = (colPosition.Offset + colPosition.Extent * horizontalPosInCell) - vWidth * columnPosition;

            // Negative results, for cells near the sheet start, clamp to the first column.
            if (cWidth < 0)
                cWidth = 0;

            WorksheetItemPosition newItemIndexInfo = GetColumnPositionFromOffset((long)cWidth);
            int newStartIndex = newItemIndexInfo.Index;


            // The start moves forward one column only when it is before the cell's column and a
            // view from that start would end before the column does.
            if (newStartIndex < cell.Column && newItemIndexInfo.Offset + vWidth < colPosition.End)
                newStartIndex++;

            //now do the same for the rows
            SpreadsheetRowScrollRegion rowRegion = pane.RowScrollRegion;

            // Rows follow the same calculation as columns, using the worksheet's row positions.
            WorksheetItemPosition rowPosition_ = this._worksheet.GetRowPosition(cell.Row);
            double rWidth = rowRegion.ScrollInfo.Viewport;
            double rHeight = rowPosition_.Offset;

            if (verticalPosInCell != 0)// comparing to zero because 0 will be the default if someone doesn't set it,(but is the logic we want in that case) we don't want to make it an Object type that could be null since this is a performance critical section of code
                rHeight += (rowPosition_.Extent * verticalPosInCell);

            if (rowPosition != 0)// comparing to zero because 0 will be the default if someone doesn't set it,(but is the logic we want in that case) we don't want to make it an Object type that could be null since this is a performance critical section of code
                rHeight -= (rWidth * rowPosition);

            if (rHeight < 0)
                rHeight = 0;

            newItemIndexInfo = this._worksheet.GetRowPositionFromOffset((long)rHeight);
            int newStartRow = newItemIndexInfo.Index;

            if (newStartRow < cell.Row && newItemIndexInfo.Offset + rWidth < rowPosition_.End)
                newStartRow++;


            // The start indexes are set with no hidden part of the first item. A StartIndex change
            // reported by a region reaches the StartIndex branch of OnSubObjectPropertyChanged,
            // which marks the layout dirty.
            columnRegion.StartIndex = newStartIndex;
            columnRegion.StartIndexOutOfViewExtent = 0;

            rowRegion.StartIndex = newStartRow;
            rowRegion.StartIndexOutOfViewExtent = 0;
        }

        #endregion //BringIntoView

        #region CanCreateArrayFormula
        /// <summary>
        /// For each selected tab, every cell format in the range must share one resolved locked
        /// state. Only LockedResolved equal to True counts as locked. The first tab that fails
        /// raises the InvalidArrayFormulaLockedState prompt and returns false.
        /// </summary>
        internal bool CanCreateArrayFormula(SpreadsheetCellRange range)
        {
            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                // Reset per tab, so each worksheet's range is judged on its own.
                bool? resolvedLocked = null;

                bool? format = this.EnumerateFormats(tab.Worksheet, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn,
                    delegate(WorksheetCellFormatData f)
                    {
                        // The first format seen sets the reference state; the delegate returns
                        // false for any later format whose state differs.
                        bool isLocked = f.LockedResolved == ExcelDefaultableBoolean.True;

                        if (resolvedLocked == null)
                        {
                            resolvedLocked = isLocked;
                            return true;
                        }
                        else
                        {
                            return isLocked == resolvedLocked.Value;
                        }
                    });

                if (!format.Value)
                {
                    this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidArrayFormulaLockedState));
                    return false;
                }
            }

            return true;
        }
        #endregion //CanCreateArrayFormula

        #region CanEnterEditMode
        /// <summary>
        /// An unprotected worksheet always allows editing. A protected one asks
        /// CanPerformProtectedAction about the single cell being edited.
        /// </summary>
        internal bool CanEnterEditMode(SpreadsheetCell cell)
        {
            if (this._worksheet.IsProtected)
            {
                Worksheet[] worksheetsToUnprotect = new Worksheet[] { this._worksheet };
                // The region spans just the one cell; its column is narrowed to short for the
                // region address.
                WorksheetRegionAddress[] regionsToUnlock = new WorksheetRegionAddress[] { new WorksheetRegionAddress(cell.Row, cell.Row, (short)cell.Column, (short)cell.Column) };

                var result = this.CanPerformProtectedAction(worksheetsToUnprotect, regionsToUnlock, checkProtection: false, throwOnInvalidLockStateInSelectedRegion: true, isInitialPrompt: true);

                // When the first check asks for reverification, it is repeated once with
                // isInitialPrompt false.
                if (result == ProtectedActionResult.ReverifyProtection)
                {
                    result = this.CanPerformProtectedAction(worksheetsToUnprotect, regionsToUnlock, checkProtection: false, throwOnInvalidLockStateInSelectedRegion: true, isInitialPrompt: false);
                }

                // Only ContinueWithoutValidation allows editing; every other result blocks it.
                if (result != ProtectedActionResult.ContinueWithoutValidation)
                    return false;
            }

            return true;
        }
        #endregion //CanEnterEditMode

        #region CanInsertOrDeleteCells
        /// <summary>
        /// Unprotected worksheets always allow the operation. Protected ones need an active pane
        /// and a selection that has selected columns or rows, is not a mixed cell selection and has
        /// no overlapping ranges.
        /// </summary>
        internal bool CanInsertOrDeleteCells(bool isInsert)
        {
            if (this._worksheet.IsProtected)
            {
                SpreadsheetPane pane = this.ActivePane;
                if (pane == null)
                    return false;

                SpreadsheetSelection selection = pane.ActiveSelection;

                if (selection.SelectedColumns.Count == 0 && selection.SelectedRows.Count == 0)
                    return false;
                else if (selection.HasMixedCellSelection)
                    return false;
                else if (selection.HasOverlappingRanges)
                    return false;

                WorksheetProtection wp = this._worksheet.Protection;

                // Selected columns take precedence: when any are selected, only the column
                // permission is checked and the row permission is ignored.
                if (selection.SelectedColumns.Count > 0)
                {
                    bool allowInsertingOrDeletingColumns = isInsert ? wp.AllowInsertingColumns : wp.AllowDeletingColumns;

                    if (!allowInsertingOrDeletingColumns)
                        return false;
                }
                else
                {
                    bool allowInsertingOrDeletingRows = isInsert ? wp.AllowInsertingRows : wp.AllowDeletingRows;

                    if (!allowInsertingOrDeletingRows)
                        return false;
                }
            }

            return true;
        }
        #endregion //CanInsertOrDeleteCells
        #endregion //Internal Methods

        #endregion //Methods
    }
}
