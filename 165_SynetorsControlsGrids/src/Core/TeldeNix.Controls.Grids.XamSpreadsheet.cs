/*
 * Keeps the pane layout of one worksheet view: panes plus their column and row scroll regions, the
 * active pane, scroll state, zoom, splitter sizes and cached cell data. Changes from scroll infos,
 * scroll regions, selections, the resource provider and this manager itself all arrive at
 * OnSubObjectPropertyChanged, which either marks the layout dirty or queues invalidation flags.
 * The bring-into-view methods turn target rows and columns into a new StartIndex on a scroll
 * region by converting between offsets and worksheet item positions. Edits that touch protected
 * sheets are checked first, and refusals are reported through the onPrompt callback.
 */
#pragma warning disable 1591

using System.Linq;

namespace Synetors.Controls.Grids.Core {
    
    
    /// <summary>
    /// Represents a manager of zero or more instances of <see cref="SpreadsheetPane"/> objects.
    /// </summary>
    internal partial class ExcelSheetPaneManager : Synetors.PropertyChangeNotifierExtended, ISpreadsheetPaneOwner {
        
        /// <summary>
        /// Bit set read and written through GetFlag, SetFlag and SetNotificationFlag; it backs
        /// HasFrozenPanes, the scroll bar properties and the scroll-info initialization guard.
        /// </summary>
        private InternalFlags _flags = InternalFlags.InitialFlags;
        
        /// <summary>
        /// Returned by PreviousAvailableSize; it starts as Size.Empty until a size is recorded.
        /// </summary>
        private System.Windows.Size _availableSize = System.Windows.Size.Empty;
        
        /// <summary>
        /// Backs IsLayoutDirty; scroll offset changes, StartIndex changes, resource version changes
        /// and BringIntoView all set it to true.
        /// </summary>
        private bool _isLayoutDirty = false;
        
        /// <summary>
        /// Mutable pane list; the constructor registers this manager with it and wraps it in
        /// _panes, so callers of Panes get a read-only view of the same items.
        /// </summary>
        private Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetPane> _panesSource;
        
        private Synetors.Collections.ReadOnlyNotifyCollection<Synetors.Controls.Grids.Core.SpreadsheetPane> _panes;
        
        /// <summary>
        /// Column scroll regions, wrapped read-only in _columns and viewed as base-typed items in
        /// _columnItems; all three share the same underlying items.
        /// </summary>
        private Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion> _columnsSource;
        
        private Synetors.Collections.ReadOnlyNotifyCollection<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion> _columns;
        
        /// <summary>
        /// Row scroll regions, wrapped read-only in _rows and viewed as base-typed items in
        /// _rowItems.
        /// </summary>
        private Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion> _rowsSource;
        
        private Synetors.Collections.ReadOnlyNotifyCollection<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion> _rows;
        
        /// <summary>
        /// Typed view over _columnsSource that exposes the column regions as
        /// SpreadsheetScrollRegion for ColumnItems.
        /// </summary>
        private System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetScrollRegion> _columnItems;
        
        /// <summary>
        /// Typed view over _rowsSource that exposes the row regions as SpreadsheetScrollRegion for
        /// RowItems.
        /// </summary>
        private System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetScrollRegion> _rowItems;
        
        /// <summary>
        /// Backs ActivePane; an "ActivePane" notification raised by this manager syncs the
        /// worksheet's DisplayOptions.ActivePane in OnSubObjectPropertyChanged.
        /// </summary>
        private Synetors.Controls.Grids.Core.SpreadsheetPane _activePane;
        
        private Synetors.Documents.Excel.Worksheet _worksheet;
        
        /// <summary>
        /// Raw A1 text last assigned to ScrollRange; it is kept alongside its parsed form in
        /// _scrollRangeAddress.
        /// </summary>
        private string _scrollRange;
        
        /// <summary>
        /// Parsed form of _scrollRange; it stays Empty when the text is null or empty or when the
        /// worksheet returns no region for it.
        /// </summary>
        private Synetors.Controls.Grids.Core.SpreadsheetCellRange _scrollRangeAddress = Synetors.Controls.Grids.Core.SpreadsheetCellRange.Empty;
        
        private Synetors.Controls.Grids.Core.SpreadsheetCellRange _usedRangeAddress = Synetors.Controls.Grids.Core.SpreadsheetCellRange.Empty;
        
        private Synetors.Controls.Grids.Core.SpreadsheetCellRange _actualUsedRangeAddress = Synetors.Controls.Grids.Core.SpreadsheetCellRange.Empty;
        
        private Synetors.Controls.Grids.Core.SpreadsheetCellRange _maxRangeAddress = Synetors.Controls.Grids.Core.SpreadsheetCellRange.Empty;
        
        private System.Windows.Size _usedRangeSize;
        
        private System.Windows.Size _scrollRangeSize;
        
        private System.Windows.Size _maxRangeSize;
        
        private double _splitterWidth;
        
        private double _splitterHeight;
        
        /// <summary>
        /// Value info cached per merged region; the constructor creates it with the arguments
        /// (true, false).
        /// </summary>
        private Synetors.Collections.WeakDictionary<Synetors.Documents.Excel.WorksheetMergedCellsRegion, Synetors.Controls.Grids.Core.SpreadsheetCellValueInfo> _cachedMergedInfos;
        
        /// <summary>
        /// Value info cached per individual cell, keyed by SpreadsheetCell.
        /// </summary>
        private System.Collections.Generic.Dictionary<Synetors.Controls.Grids.Core.SpreadsheetCell, Synetors.Controls.Grids.Core.SpreadsheetCellValueInfo> _cachedCellInfos;
        
        private int _cellValueChangedVersion = 1;
        
        /// <summary>
        /// Starts at 1.0 and changes only through the private ZoomLevel setter.
        /// </summary>
        private double _zoomLevel = 1.0000000000000000;
        
        /// <summary>
        /// Validated non-null in the constructor; it is called with a pane to produce that pane's
        /// SpreadsheetSelection.
        /// </summary>
        private System.Func<Synetors.Controls.Grids.Core.SpreadsheetPane, Synetors.Controls.Grids.Core.SpreadsheetSelection> _selectionFactory;
        
        /// <summary>
        /// Not validated in the constructor, so it may be null.
        /// </summary>
        private System.Func<Synetors.Controls.Grids.Core.SpreadsheetPane, bool> _onActivePaneChanging;
        
        /// <summary>
        /// Validated non-null; the protection checks in this class call it to report a refused
        /// change, and they discard its result.
        /// </summary>
        private System.Func<Synetors.Controls.Grids.Core.SpreadsheetUserPromptInfo, bool> _onPrompt;
        
        /// <summary>
        /// Set of cells, created empty in the constructor.
        /// </summary>
        private System.Collections.Generic.HashSet<Synetors.Controls.Grids.Core.SpreadsheetCell> _cellsInViewWithCalculations;
        
        /// <summary>
        /// Backs ActiveCellPane; it is re-evaluated after the VerifyActiveCellPane flag is queued.
        /// </summary>
        private Synetors.Controls.Grids.Core.SpreadsheetPane _activeCellPane;
        
        /// <summary>
        /// Supplies SelectedTabs, which drives the multi-sheet checks below and is watched through
        /// _privateListener.
        /// </summary>
        private Synetors.Controls.Grids.Core.SpreadsheetTabManager _tabManager;
        
        /// <summary>
        /// Font snapshot taken once, in the constructor, from the workbook's Normal style.
        /// </summary>
        private Synetors.Documents.Excel.WorkbookFontSnapshot _normalStyleFont;
        
        /// <summary>
        /// DPI values and pixel sizes are filled in by InitializeDpi during construction.
        /// </summary>
        private double _dpiX;
        
        private double _dpiY;
        
        private double _pixelSizeX;
        
        private double _pixelSizeY;
        
        /// <summary>
        /// Both first-unfrozen indices start at 0.
        /// </summary>
        private int _firstUnfrozenColumnIndex = 0;
        
        private int _firstUnfrozenRowIndex = 0;
        
        /// <summary>
        /// Grid line pen, set to null whenever the resource provider or its ResourceVersion
        /// changes.
        /// </summary>
        private Synetors.Controls.Grids.Core.SpreadsheetGridLinePen _gridlinePen;
        
        private Synetors.Controls.Grids.Core.SpreadsheetImageBackground _backgroundBrush;
        
        private System.WeakReference _originalImageBackground;
        
        /// <summary>
        /// Deferred operation created with VerifyState as its callback.
        /// </summary>
        private Synetors.DeferredOperation _deferredOperation;
        
        private Synetors.Controls.Grids.Core.ISpreadsheetResourceProvider _resourceProvider;
        
        /// <summary>
        /// Pending change bits; any selection change of the active pane, and any change to a list
        /// of cell ranges, clears the SelectionRemoveAll bit.
        /// </summary>
        private ChangeActions _pendingChangeActions = 0;
        
        private bool _showFormulasInCells;
        
        /// <summary>
        /// Format data cached per cell class, with _cachedCellFormatsKey holding a cell class key.
        /// </summary>
        private System.Collections.Generic.Dictionary<Synetors.Controls.Grids.Core.SpreadsheetCellClass, Synetors.Documents.Excel.WorksheetCellFormatData> _cachedFormats;
        
        private readonly Synetors.Controls.Grids.Core.RotationHelper _rotationHelper;
        
        /// <summary>
        /// Title and message pair backing ActiveCellInputMessage, together with the position in
        /// _activeCellInputMessagePosition.
        /// </summary>
        private System.Tuple<string, string> _activeCellInputMessage;
        
        private System.Nullable<System.Windows.Point> _activeCellInputMessagePosition;
        
        /// <summary>
        /// Readonly owner state, set in the constructor; ZoomLevel consults its RenderCache.
        /// </summary>
        internal readonly Synetors.Controls.Grids.Core.SpreadsheetOwnerState OwnerState;

        /// <summary>
        /// Listener that forwards changes of the selected tab collection to
        /// OnPrivateObjectPropertyChanged.
        /// </summary>
        private Synetors.IPropertyChangeListener _privateListener;

        private SpreadsheetCellClass _cachedCellFormatsKey;

        /// <summary>
        /// Builds the collections, caches and listeners first and then assigns the injected
        /// objects. InitializeMaxRangeAddress, InitializeDpi and UpdateCachedProperties run last,
        /// once every field they might read is set. All arguments except onActivePaneChanging are
        /// validated.
        /// </summary>
        internal ExcelSheetPaneManager(Synetors.Documents.Excel.Worksheet worksheet, System.Func<Synetors.Controls.Grids.Core.SpreadsheetPane, Synetors.Controls.Grids.Core.SpreadsheetSelection> selectionFactory, System.Func<Synetors.Controls.Grids.Core.SpreadsheetPane, bool> onActivePaneChanging, System.Func<Synetors.Controls.Grids.Core.SpreadsheetUserPromptInfo, bool> onPrompt, Synetors.Controls.Grids.Core.SpreadsheetTabManager tabManager, Synetors.Controls.Grids.Core.SpreadsheetOwnerState ownerState) {
            Synetors.CoreUtilities.ValidateNotNull(worksheet, "worksheet");
            Synetors.CoreUtilities.ValidateNotNull(selectionFactory, "selectionFactory");
            Synetors.CoreUtilities.ValidateNotNull(onPrompt, "onPrompt");
            Synetors.CoreUtilities.ValidateNotNull(tabManager, "tabManager");
            Synetors.CoreUtilities.ValidateNotNull(ownerState, "ownerState");
            // ManageListenerHelper stores the new collection into the field through the ref
            // parameter and registers this manager with it; the wrapper on the next line must see
            // the assigned field.
            Synetors.PropertyChangeListenerList.ManageListenerHelper<Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetPane>>(ref this._panesSource, new Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetPane>(false, true), this, false);
            this._panes = new Synetors.Collections.ReadOnlyNotifyCollection<Synetors.Controls.Grids.Core.SpreadsheetPane>(this._panesSource);
            Synetors.PropertyChangeListenerList.ManageListenerHelper<Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion>>(ref this._columnsSource, new Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion>(false, true), this, false);
            this._columns = new Synetors.Collections.ReadOnlyNotifyCollection<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion>(this._columnsSource);
            Synetors.PropertyChangeListenerList.ManageListenerHelper<Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion>>(ref this._rowsSource, new Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion>(false, true), this, false);
            this._rows = new Synetors.Collections.ReadOnlyNotifyCollection<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion>(this._rowsSource);
            // Row and column typed lists wrap the same source collections, so they track additions
            // and removals made there.
            this._rowItems = new Synetors.CoreUtilities.ObservableTypedList<Synetors.Controls.Grids.Core.SpreadsheetScrollRegion>(this._rowsSource);
            this._columnItems = new Synetors.CoreUtilities.ObservableTypedList<Synetors.Controls.Grids.Core.SpreadsheetScrollRegion>(this._columnsSource);
            this._rotationHelper = new Synetors.Controls.Grids.Core.RotationHelper();
            // The lambda gets the manager as its first argument (m) instead of capturing this.
            this._privateListener = new Synetors.PropertyChangeListener<ExcelSheetPaneManager>(this, (m, s, p, e) => m.OnPrivateObjectPropertyChanged(s, p, e), false);
            this._worksheet = worksheet;
            this._selectionFactory = selectionFactory;
            this._onActivePaneChanging = onActivePaneChanging;
            this._onPrompt = onPrompt;
            this._cachedMergedInfos = new Synetors.Collections.WeakDictionary<Synetors.Documents.Excel.WorksheetMergedCellsRegion, Synetors.Controls.Grids.Core.SpreadsheetCellValueInfo>(true, false);
            this._cachedCellInfos = new System.Collections.Generic.Dictionary<Synetors.Controls.Grids.Core.SpreadsheetCell, Synetors.Controls.Grids.Core.SpreadsheetCellValueInfo>();
            this._deferredOperation = new Synetors.DeferredOperation(this.VerifyState);
            this._cellsInViewWithCalculations = new System.Collections.Generic.HashSet<Synetors.Controls.Grids.Core.SpreadsheetCell>();
            this._tabManager = tabManager;
            // Reads the Normal style through the worksheet's workbook, so the worksheet must
            // already be assigned.
            this._normalStyleFont = new Synetors.Documents.Excel.WorkbookFontSnapshot(this._worksheet.Workbook.Styles.NormalStyle.StyleFormatInternal);
            // Attaches _privateListener to SelectedTabs; the final true argument is passed as
            // given.
            Synetors.Controls.Grids.Core.SpreadsheetUtilities.AddListener(this._tabManager.SelectedTabs, this._privateListener, true);
            this.OwnerState = ownerState;
            // These three calls come after OwnerState and the worksheet are set.
            this.InitializeMaxRangeAddress();
            this.InitializeDpi();
            this.UpdateCachedProperties();
        }
        
        /// <summary>
        /// Routes change notifications by sender type: scroll infos, then scroll regions, then this
        /// manager, then collection changes, selections and the resource provider. Each branch
        /// either dirties the layout or queues invalidation flags, and the base handler is called
        /// in every case.
        /// </summary>
        internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo) {
            if ((sender is Synetors.Controls.Grids.Core.SpreadsheetScrollInfo)) {
                // While IsInitializingScrollInfo is set, scroll info changes are ignored, so
                // writing initial offsets does not feed back into StartIndex.
                if ((this.GetFlag(InternalFlags.IsInitializingScrollInfo) == false)) {
                    if ((property == "Offset")) {
                        Synetors.Controls.Grids.Core.SpreadsheetScrollInfo scrollInfo = ((Synetors.Controls.Grids.Core.SpreadsheetScrollInfo)(sender));
                        Synetors.Controls.Grids.Core.SpreadsheetScrollRegion scrollRegion = scrollInfo.Owner;
                        // Rounds the offset to a whole number with midpoint away from zero, so
                        // 12.5 becomes 13 and -12.5 becomes -13.
                        long roundedDoubleValue = ((long)(Synetors.Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(scrollInfo.Offset)));
                        // Column offsets go through this class's GetColumnPositionFromOffset,
                        // while row offsets go straight to the worksheet.
                        Synetors.Documents.Excel.WorksheetItemPosition itemPos = ((scrollRegion.IsRowHeader == false) ? this.GetColumnPositionFromOffset(roundedDoubleValue) : this._worksheet.GetRowPositionFromOffset(roundedDoubleValue));
                        System.Func<long, double> convertValuesFromItemUnitsToPixels = ((scrollRegion.IsRowHeader == false) ? new System.Func<long, double>(this.GetPixelsFromColumnItemPosUnits) : new System.Func<long, double>(this.GetPixelsFromRowItemPosUnits));
                        scrollRegion.StartIndex = itemPos.Index;
                        // The part of the offset past the start of the found item is converted to
                        // pixels and stored as how far that first item is scrolled out of view;
                        // for an offset of 130 inside an item that starts at 100, 30 units are
                        // converted.
                        scrollRegion.StartIndexOutOfViewExtent = convertValuesFromItemUnitsToPixels(((int)((roundedDoubleValue - itemPos.Offset))));
                    }
                    // Every scroll info change outside initialization dirties the layout, not only
                    // changes to Offset.
                    IsLayoutDirty = true;
                }
            }
            else {
                if ((sender is Synetors.Controls.Grids.Core.SpreadsheetScrollRegion)) {
                    if ((property == "StartIndex")) {
                        IsLayoutDirty = true;
                    }
                }
                else {
                    if ((sender == this)) {
                        // When the active pane changes, its selection is verified and selection,
                        // active cell and input message updates are queued.
                        if ((property == "ActivePane")) {
                            this.VerifyActiveSelection();
                            this.QueueInvalidation(InternalFlags.HasSelectionChanged | InternalFlags.HasActiveCellChanged | InternalFlags.VerifyActiveCellPane | InternalFlags.VerifyActiveCellInputMessage);
                            // With more than one selected tab, the Excel-side selection of the
                            // grouped sheets also needs updating.
                            if ((this._tabManager.SelectedTabs.Count > 1)) {
                                this.QueueInvalidation(InternalFlags.NeedsExcelSelectionUpdate);
                            }
                            // The worksheet's stored active pane is updated only when the pane
                            // maps to a PaneLocation.
                            Synetors.Documents.Excel.PaneLocation? paneLocation = this.GetPaneLocation(this.ActivePane);
                            if (paneLocation.HasValue) {
                                this._worksheet.DisplayOptions.ActivePane = paneLocation.Value;
                            }
                        }
                    }
                    else {
                        if ((extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)) {
                            // A change to a list of cell ranges counts as a selection change, so
                            // any pending remove-all-selection action is dropped.
                            if ((sender is System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetCellRange>)) {
                                this._pendingChangeActions = this._pendingChangeActions & ~ChangeActions.SelectionRemoveAll;
                                this.QueueInvalidation(InternalFlags.HasSelectionChanged | InternalFlags.NeedsExcelSelectionUpdate);
                            }
                        }
                        else {
                            if ((sender is Synetors.Controls.Grids.Core.SpreadsheetSelection)) {
                                // Only the active pane's selection clears the pending remove-all
                                // action and can trigger active cell updates; a change to any
                                // selection still queues the Excel selection update below.
                                if ((this.ActivePane != null)) {
                                    if ((sender == this.ActivePane.Selection)) {
                                        this._pendingChangeActions = this._pendingChangeActions & ~ChangeActions.SelectionRemoveAll;
                                        if ((property == "ActiveCell")) {
                                            this.QueueInvalidation(InternalFlags.HasActiveCellChanged | InternalFlags.VerifyActiveCellPane);
                                        }
                                    }
                                }
                                this.QueueInvalidation(InternalFlags.NeedsExcelSelectionUpdate);
                            }
                            else {
                                // A new ResourceVersion invalidates the cached gridline pen and
                                // the layout.
                                if (((sender is Synetors.Controls.Grids.Core.ISpreadsheetResourceProvider) 
                                            && (property == "ResourceVersion"))) {
                                    this._gridlinePen = null;
                                    this.IsLayoutDirty = true;
                                }
                            }
                        }
                    }
                }
            }
            // Runs after the branches above, so the base class sees each change after local state
            // has been updated.
            base.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }
        
        internal Synetors.Controls.Grids.Core.SpreadsheetPane ActiveCellPane {
            get {
                return this._activeCellPane;
            }
            private set {
                if ((this._activeCellPane != value)) {
                    this._activeCellPane = value;
                    this.OnPropertyChanged("ActiveCellPane");
                }
            }
        }
        
        /// <summary>
        /// Tuple does not overload ==, so this compares references; assigning a new tuple with the
        /// same strings still raises the notification.
        /// </summary>
        internal System.Tuple<string, string> ActiveCellInputMessage {
            get {
                return this._activeCellInputMessage;
            }
            private set {
                if ((this._activeCellInputMessage != value)) {
                    this._activeCellInputMessage = value;
                    this.OnPropertyChanged("ActiveCellInputMessage");
                }
            }
        }
        
        internal System.Nullable<System.Windows.Point> ActiveCellInputMessagePosition {
            get {
                return this._activeCellInputMessagePosition;
            }
            private set {
                // Nullable.Equals compares values, so assigning an equal point raises no
                // notification.
                if ((System.Nullable.Equals(this._activeCellInputMessagePosition, value) == false)) {
                    this._activeCellInputMessagePosition = value;
                    this.OnPropertyChanged("ActiveCellInputMessagePosition");
                }
            }
        }

        /// <summary>
        /// The active <see cref="SpreadsheetPane"/>.
        /// If no pane is active, <c>null</c> will be returned.
        /// </summary>
        public Synetors.Controls.Grids.Core.SpreadsheetPane ActivePane {
            get {
                return this._activePane;
            }
            protected set {
                if ((this._activePane != value)) {
                    this._activePane = value;
                    this.OnPropertyChanged("ActivePane");
                }
            }
        }

        /// <summary>
        /// Plain auto-property; setting it raises no change notification.
        /// </summary>
        internal double ColumnHeaderAreaExtent { get; set; }

        /// <summary>
        /// Returns a collection of <see cref="SpreadsheetScrollRegion"/> objects which represent
        /// the columns of the spreadsheet view.
        /// </summary>
        /// <seealso cref="Rows"/>
        public System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetScrollRegion> ColumnItems {
            get {
                return this._columnItems;
            }
        }

        /// <summary>
        /// Returns a collection of the scroll regions that represent the visible columns.
        /// </summary>
        /// <seealso cref="Rows"/>
        /// <seealso cref="SpreadsheetColumnScrollRegion"/>
        public System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion> Columns {
            get {
                return this._columns;
            }
        }

        /// <summary>
        /// Returns the collection of columns tracked by this instance..
        /// </summary>
        protected Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetColumnScrollRegion> ColumnsSource {
            get {
                return this._columnsSource;
            }
        }

        internal bool HasFrozenPanes {
            get {
                return this.GetFlag(InternalFlags.HasFrozenPanes);
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether there is a horizontal scroll bar visible.
        /// </summary>
        /// <seealso cref="HasVerticalScrollBar"/>
        public bool HasHorizontalScrollBar {
            // Flag-backed; when SetNotificationFlag reports true, HasScrollBarChanged is also set
            // so the scroll bar change can be handled later.
            get {
                return this.GetFlag(InternalFlags.HasHorizontalScrollBar);
            }
            private set {
                if (this.SetNotificationFlag(InternalFlags.HasHorizontalScrollBar, value)) {
                    this.SetFlag(InternalFlags.HasScrollBarChanged, true);
                }
            }
        }

        internal bool HasSingleSelectionWithAllRowsAndColumns {
            get {
                return this.GetFlag(InternalFlags.HasSingleSelectionWithAllRowsAndColumns);
            }
            private set {
                this.SetNotificationFlag(InternalFlags.HasSingleSelectionWithAllRowsAndColumns, value);
            }
        }

        /// <summary>
        /// Gets a boolean indicating whether there is a vertical scroll bar visible.
        /// </summary>
        /// <seealso cref="HasHorizontalScrollBar"/>
        public bool HasVerticalScrollBar {
            get {
                return this.GetFlag(InternalFlags.HasVerticalScrollBar);
            }
            private set {
                // Mirrors HasHorizontalScrollBar, sharing the same HasScrollBarChanged flag.
                if (this.SetNotificationFlag(InternalFlags.HasVerticalScrollBar, value)) {
                    this.SetFlag(InternalFlags.HasScrollBarChanged, true);
                }
            }
        }

        internal bool HasPendingZoomToSelection {
            get {
                // True while the worksheet holds a pending zoom-to-selection region.
                return this._worksheet._pendingZoomToSelectionRegion.HasValue;
            }
        }

        /// <summary>
        /// Gets indicates whether layout needs to be reinitialized because previous calculations
        /// are no longer valid (screen size has changed or worksheet has scrolled into a new area).
        /// </summary>
        public bool IsLayoutDirty {
            get {
                return this._isLayoutDirty;
            }
            protected set {
                if ((this._isLayoutDirty != value)) {
                    this._isLayoutDirty = value;
                    this.OnPropertyChanged("IsLayoutDirty");
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="System.Collections.Generic.IList{T}"/> of <see cref="SpreadsheetPane"/> objects.
        /// </summary>
        public System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetPane> Panes {
            get {
                return this._panes;
            }
        }

        /// <summary>
        /// Returns the collection of panes tracked by this instance..
        /// </summary>
        protected Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetPane> PanesSource {
            get {
                return this._panesSource;
            }
        }

        internal System.Windows.Size PreviousAvailableSize {
            get {
                return this._availableSize;
            }
        }

        internal Synetors.Controls.Grids.Core.ISpreadsheetResourceProvider ResourceProvider {
            get {
                return this._resourceProvider;
            }
            set {
                if ((this._resourceProvider != value)) {
                    // ManageListenerHelper swaps the field so this manager is registered with the
                    // new provider, whose ResourceVersion changes then reach
                    // OnSubObjectPropertyChanged.
                    Synetors.PropertyChangeListenerList.ManageListenerHelper<Synetors.Controls.Grids.Core.ISpreadsheetResourceProvider>(ref this._resourceProvider, value, this, true);
                    this._gridlinePen = null;
                    this.OnPropertyChanged("ResourceProvider");
                    this.QueueInvalidation(InternalFlags.HasResourceProviderChanged);
                }
            }
        }

        internal double RowHeaderAreaExtent { get; set; }

        /// <summary>
        /// Returns a collection of <see cref="SpreadsheetScrollRegion"/> objects which represent
        /// the rows of the spreadsheet view.
        /// </summary>
        /// <seealso cref="Columns"/>
        public System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetScrollRegion> RowItems {
            get {
                return this._rowItems;
            }
        }

        /// <summary>
        /// Returns a collection of the scroll regions that represent the visible rows.
        /// </summary>
        /// <seealso cref="Columns"/>
        /// <seealso cref="SpreadsheetRowScrollRegion"/>
        public System.Collections.Generic.IList<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion> Rows {
            get {
                return this._rows;
            }
        }

        /// <summary>
        /// Returns the collection of rows tracked by this instance..
        /// </summary>
        protected Synetors.Collections.ObservableCollectionExtended<Synetors.Controls.Grids.Core.SpreadsheetRowScrollRegion> RowsSource {
            get {
                return this._rowsSource;
            }
        }

        /// <summary>
        /// Gets/sets an A1-style 'Areas' cell range reference that indicates which ranges can be scrolled.
        /// </summary>
        public string ScrollRange {
            get {
                return this._scrollRange;
            }
            set {
                if ((this._scrollRange != value)) {
                    // Parsing happens before either field is written, so if GetRegion throws, both
                    // _scrollRange and _scrollRangeAddress keep their old values.
                    Synetors.Documents.Excel.WorksheetRegion region = (string.IsNullOrEmpty(value) ? null : this._worksheet.GetRegion(value, Synetors.Documents.Excel.CellReferenceMode.A1));
                    // The region's column indices are cast to int to build the cell range.
                    this._scrollRangeAddress = ((region == null) ? Synetors.Controls.Grids.Core.SpreadsheetCellRange.Empty : new Synetors.Controls.Grids.Core.SpreadsheetCellRange(region.FirstRow, ((int)(region.FirstColumn)), region.LastRow, ((int)(region.LastColumn))));
                    this._scrollRange = value;
                    this.OnPropertyChanged("ScrollRange");
                }
            }
        }

        internal double SplitterHeight {
            get {
                return this._splitterHeight;
            }
            set {
                if ((this._splitterHeight != value)) {
                    this._splitterHeight = value;
                    this.OnPropertyChanged("SplitterHeight");
                }
            }
        }

        internal double SplitterWidth {
            get {
                return this._splitterWidth;
            }
            set {
                if ((this._splitterWidth != value)) {
                    this._splitterWidth = value;
                    this.OnPropertyChanged("SplitterWidth");
                }
            }
        }

        internal Synetors.Controls.Grids.Core.SpreadsheetTabManager TabManager {
            get {
                return this._tabManager;
            }
        }

        internal Synetors.Documents.Excel.Worksheet Worksheet {
            get {
                return this._worksheet;
            }
        }
        
        /// <summary>
        /// Gets the actual zoom level.
        /// </summary>
        public double ZoomLevel {
            get {
                return this._zoomLevel;
            }
            private set {
                if ((value != this._zoomLevel)) {
                    this._zoomLevel = value;
                    // Resources are released before ZoomLevel is announced when the render cache
                    // says a zoom change needs a new measure.
                    if (this.OwnerState.RenderCache.ShouldRemeasureAfterZoomLevelChanged) {
                        this.ReleaseResources();
                    }
                    this.OnPropertyChanged("ZoomLevel");
                }
            }
        }
        
        internal void ActivatePreviousPane() {
            this.ActivateNextOrPreviousPane(false);
        }
        
        internal void ActivateNextPane() {
            this.ActivateNextOrPreviousPane(true);
        }
        
        /// <summary>
        /// Returns the active worksheet's protection state when every selected tab agrees with it,
        /// and null when any differs. For example, a protected active sheet grouped with one
        /// unprotected sheet gives null. With no selected tabs it returns the active sheet's state.
        /// </summary>
        internal bool? AreSelectedTabsProtected() {
            bool activeWorksheetProtectedState = this._worksheet.IsProtected;

            if ((this._tabManager.SelectedTabs.Count > 0)) {
                foreach (Synetors.Controls.Grids.Core.SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs) {
                    if ((tabInfo.Worksheet.IsProtected != activeWorksheetProtectedState)) {
                        return null;
                    }
                }
            }

            return activeWorksheetProtectedState;
        }
        
        /// <summary>
        /// Automatically sets the height/width of all or selected rows/columns.
        /// </summary>
        /// <param name="rows"></param>
        internal void AutoSizeRowsOrColumns(bool rows) {
            
            // ActivePane must not be null here because its Selection is read directly.
            SpreadsheetSelection selection = this.ActivePane.Selection;
            
            // Check tab protection states.
            bool? tabProtectionState = this.GetSelectedTabProtectionState(rows ? Synetors.Documents.Excel.WorksheetProtectionType.LockRows : Synetors.Documents.Excel.WorksheetProtectionType.LockColumns);

            // Only an exact true result lets the resize go ahead; false and null both prompt the
            // user and return.
            if (((tabProtectionState == true) 
                        == false)) {
                _ = this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }
            
            if (rows) {
                
                // When every row is selected, the whole-sheet resize path is used; otherwise only
                // the rows in the selection are resized.
                if (selection.AreAllRowsSelected) {
                    this.ResizeAllRows(-1);
                    return;
                }

                this.ResizeRows(-1, selection.AllRows.ToArray());
            }
            else {
                
                // When every column is selected, the whole-sheet path is used; otherwise the
                // columns are auto-sized from the selection's cell ranges.
                if (selection.AreAllColumnsSelected) {
                    this.ResizeAllColumns(-1);
                    return;
                }

                this.AutoSizeColumns(selection.CellRanges.ToArray(), true);
            }
        }
        
        /// <summary>
        /// Scrolls just enough to show one edge of a range: the first column for Left, the last
        /// column for Right, the last row for Down, and the first row otherwise. An index before
        /// the view becomes the new start; an index past the view is aligned to the view's end.
        /// </summary>
        internal void BringDirectionInView(Direction direction, Synetors.Controls.Grids.Core.SpreadsheetCellRange range, SpreadsheetPane pane = null) {
            if ((pane == null)) {
                pane = this.ActivePane;
            }
            
            Synetors.Documents.Excel.WorksheetItemPosition itemPos;
            int index;
            Synetors.Controls.Grids.Core.SpreadsheetScrollRegion scrollRegion;
            // Defaults to the row functions; the Left and Right cases switch to the column
            // functions.
            System.Func<long, Synetors.Documents.Excel.WorksheetItemPosition> posFromOffsetMethod = this._worksheet.GetRowPositionFromOffset;
            System.Func<int, Synetors.Documents.Excel.WorksheetItemPosition> posFromIndexMethod = this._worksheet.GetRowPosition;
            
            switch (direction) {
                case Direction.Left:
                    posFromOffsetMethod = this.GetColumnPositionFromOffset;
                    posFromIndexMethod = this._worksheet.GetColumnPosition;
                    index = range.FirstColumn;
                    scrollRegion = pane.ColumnScrollRegion;
                    
                    // Columns inside the first frozen column region are always visible, so moving
                    // left onto them needs no scroll.
                    if (((this.HasFrozenPanes 
                                && ((this.Columns.Count > 0) 
                                && (this.Columns[0].IsFrozen && (index <= this.Columns[0].EndIndex))))
                                == true)) {
                        return;
                    }
                    break;
                case Direction.Right:
                    posFromOffsetMethod = this.GetColumnPositionFromOffset;
                    posFromIndexMethod = this._worksheet.GetColumnPosition;
                    index = range.LastColumn;
                    scrollRegion = pane.ColumnScrollRegion;
                    break;
                case Direction.Down:
                    index = range.LastRow;
                    scrollRegion = pane.RowScrollRegion;
                    break;
                case Direction.Up:
                default:
                    index = range.FirstRow;
                    scrollRegion = pane.RowScrollRegion;
                    
                    // Rows inside the first frozen row region are always visible, so moving up
                    // onto them needs no scroll.
                    if (((this.HasFrozenPanes 
                                && ((this.Rows.Count > 0) 
                                && (this.Rows[0].IsFrozen && (index <= this.Rows[0].EndIndex))))
                                == true)) {
                        return;
                    }
                    break;
            }
            
            Synetors.Range<int> viewRange = scrollRegion.GetItemRange(true);

            if ((index < viewRange.Start)) {
                scrollRegion.StartIndex = index;
                scrollRegion.StartIndexOutOfViewExtent = 0;
            }
            else {
                if ((index > viewRange.End)) {
                    itemPos = posFromIndexMethod(index);
                    double viewport = scrollRegion.ScrollInfo.Viewport;
                    // Offset at which the target item's end meets the viewport's end; for an item
                    // at 1000 with extent 20 and a viewport of 300, that is 720.
                    double viewportNewStart = (itemPos.Offset + (itemPos.Extent - viewport));
                    Synetors.Documents.Excel.WorksheetItemPosition newStartItemPos = posFromOffsetMethod(((long)(viewportNewStart)));
                    int startIdx = newStartItemPos.Index;
                    
                    // If the item found at that offset starts early enough to leave the target cut
                    // off, the start moves one item further. For example, an item at 700 gives 700
                    // + 300 = 1000, which is less than 1020, so the next item at 740 becomes the
                    // start.
                    if (((newStartItemPos.Offset + viewport) 
                                < itemPos.End)) {
                        startIdx = (startIdx + 1);
                    }
                    
                    scrollRegion.StartIndex = startIdx;
                    scrollRegion.StartIndexOutOfViewExtent = 0;
                }
            }
        }
        
        /// <summary>
        /// Brings the cell range that encloses all the given cell ranges into view.
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="ranges"></param>
        internal void BringIntoView(SpreadsheetPane pane, Synetors.Controls.Grids.Core.SpreadsheetCellRange[] ranges) {
            
            // ranges must hold at least one element, because ranges[0] is read unconditionally;
            // the union of all of them encloses every range, so A1 and C3 give A1:C3.
            Synetors.Controls.Grids.Core.SpreadsheetCellRange range = ranges[0];
            for (int i = 1; (i < ranges.Length); i = (i + 1)) {
                range = range.Union(ranges[i]);
            }

            this.BringIntoView(pane, range);
        }

        /// <summary>
        /// Brings the given <see cref="SpreadsheetCellRange"/> into view if necessary.
        /// </summary>
        /// <param name="pane">The pane to operate on.</param>
        /// <param name="range">The range to bring into view.</param>
        internal void BringIntoView(SpreadsheetPane pane, Synetors.Controls.Grids.Core.SpreadsheetCellRange range) {
            // May still leave pane null when nothing is active; that case is handled after the
            // frozen-pane checks.
            if ((pane == null)) {
                pane = this.ActivePane;
            }

            // Get value indicating if we made a layout-affecting change
            bool madeChange = false;

            // Get a range that we will attempt to bring into view, adjusting it
            // if it isn't visible due to being in frozen panes

            // Create nullable ints so that we can easily skip bringing some into view if we need to
            int? firstRow = range.FirstRow;
            int? lastRow = range.LastRow;
            int? firstColumn = range.FirstColumn;
            int? lastColumn = range.LastColumn;

            // Do checks relating to the frozen panes
            if (this.HasFrozenPanes) {

                // Get the pane for the top-left and bottom-right cells; it's possible they won't be the same
                SpreadsheetPane topLeftPane = this.GetPaneForCell(range.UpperLeft);
                // Both panes are looked up from the range's corners, so a range that spans a
                // freeze line yields different panes.
                SpreadsheetPane bottomRightPane = this.GetPaneForCell(range.LowerRight);

                // Clear out any index information if they are frozen rows/columns, since
                //  the frozen panes are always visible
                if (bottomRightPane.RowScrollRegion.IsFrozen) { lastRow = null; }
                if (topLeftPane.RowScrollRegion.IsFrozen) { firstRow = null; }
                if (bottomRightPane.ColumnScrollRegion.IsFrozen) { lastColumn = null; }
                if (topLeftPane.ColumnScrollRegion.IsFrozen) { firstColumn = null; }

                // Replace the pane that we are currently bringing another pane into view in
                //  so that we will only perform one pane's worth of operations,
                //  because, at a frozen corner,
                //  there are 4 panes.  Preferrably, the one that we leave out would
                //  be a completely frozen pane, and so would not be given the
                //  opportunity to scroll.
                pane = bottomRightPane;
            }

            // If there is no pane, exit
            if ((pane == null)) {
                return;
            }

            // Do scrolling of the pane for both columns and rows
            madeChange = ExcelSheetPaneManager.BringIntoView(pane.ColumnScrollRegion, firstColumn, lastColumn);
            madeChange = (ExcelSheetPaneManager.BringIntoView(pane.RowScrollRegion, firstRow, lastRow) | madeChange);

            if (madeChange) {
                this.IsLayoutDirty = true;
            }
        }
        
        /// <summary>
        /// Scrolls one region so that the range from start to end is visible and returns whether
        /// StartIndex changed. A missing side falls back to the other side; when both are missing,
        /// nothing happens.
        /// </summary>
        private static bool BringIntoView(Synetors.Controls.Grids.Core.SpreadsheetScrollRegion scrollRegion, System.Nullable<int> rangeStartObj, System.Nullable<int> rangeEndObj) {
            int rangeStart, rangeEnd;
            if ((rangeStartObj.HasValue == false)) {
                if ((rangeEndObj.HasValue == false)) {
                    return false;
                }

                rangeStart = (rangeEnd = rangeEndObj.Value);
            }
            else {
                rangeStart = rangeStartObj.Value;
                rangeEnd = (rangeEndObj.HasValue ? rangeEndObj.Value : rangeStart);
            }
            
            // When the last item is only partly visible and the view holds more than one item, the
            // item before it is treated as the last visible one.
            int currentEnd = scrollRegion.EndIndex;
            if (((currentEnd > scrollRegion.StartIndex) 
                        && (scrollRegion.EndIndexOutOfViewExtent != 0))) {
                currentEnd = (currentEnd - 1);
            }

            // Scrolls only if the range begins before the view or ends beyond its last fully
            // visible item.
            if (((rangeStart < scrollRegion.StartIndex) 
                        || (rangeEnd > currentEnd))) {
                Synetors.Documents.Excel.WorksheetItemPosition scrollRegionStartItemPos = scrollRegion.GetItemPosition(rangeStart);
                Synetors.Documents.Excel.WorksheetItemPosition scrollRegionEndItemPos = scrollRegion.GetItemPosition(rangeEnd);
                // Dividing by the region's zoom gives the viewport in unzoomed pixels; an actual
                // extent of 600 at a zoom of 1.5 gives 400.
                double viewport = (scrollRegion.ActualExtent / scrollRegion.ZoomLevel);
                double spreadInViewport = scrollRegion.ConvertItemUnitsToPixels(scrollRegionEndItemPos.End - scrollRegionStartItemPos.Offset);
                
                // Clear out any out of view data we could have had
                scrollRegion.StartIndexOutOfViewExtent = 0;

                // If the spread is larger than the viewport, or if we're scrolling up,
                // we'll just align to the start of the desired range
                if ((spreadInViewport > viewport) 
                            || (rangeStart < scrollRegion.StartIndex)) {
                    scrollRegion.StartIndex = rangeStart;
                }
                else {
                    // Otherwise, we need to find a start index such that the end of the region is
                    //	on screen
                    long viewportInItemUnits = scrollRegion.ConvertPixelsToItemUnits(viewport);

                    // Finds the item at the offset where the range end would touch the viewport
                    // end.
                    Synetors.Documents.Excel.WorksheetItemPosition viewportStartItemPos = scrollRegion.GetItemPositionFromOffset(scrollRegionEndItemPos.End - viewportInItemUnits);
                    // If that offset falls inside an item, the next item becomes the start so that
                    // none of the range is cut off. For example, a range ending at 5000 with a
                    // 1200-unit viewport gives 3800; an item spanning 3750 to 3850 contains it, so
                    // the item at 3850 becomes the start.
                    scrollRegion.StartIndex = 
                        (((scrollRegionEndItemPos.End - viewportInItemUnits) 
                                > viewportStartItemPos.Offset) 
                        ? scrollRegion.GetItemPositionFromOffset(viewportStartItemPos.End).Index 
                        : viewportStartItemPos.Index);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Brings an area of a cell into view within the specified pane.
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="cell"></param>
        /// <param name="columnPosition">The horizontal location in the viewport to scroll to, from 0.0 to 1.0.</param>
        /// <param name="horizontalPosInCell">The horizontal location in the cell to scroll to, from 0.0 to 1.0.</param>
        /// <param name="rowPosition">The vertical location in the viewport to scroll to, from 0.0 to 1.0.</param>
        /// <param name="verticalPosInCell">The vertical location in the cell to scroll to, from 0.0 to 1.0.</param>
        internal void BringIntoView(SpreadsheetPane pane, SpreadsheetCell cell, float columnPosition, float horizontalPosInCell, float rowPosition, float verticalPosInCell) {
            // Places a chosen point of the cell at a chosen fraction of the viewport in each
            // direction. Both scroll regions are written only at the end, after both start indices
            // are computed.
            if ((pane == null)) {
                pane = this.ActivePane;
                
                if ((pane == null)) {
                    return;
                }
            }
            
            SpreadsheetColumnScrollRegion columnSR = pane.ColumnScrollRegion;
            Synetors.Documents.Excel.WorksheetItemPosition itemPos = this._worksheet.GetColumnPosition(cell.Column);
            double viewport = columnSR.ScrollInfo.Viewport;
            // For a cell at 2000 with extent 100, a horizontalPosInCell of 0.5, a viewport of 800
            // and a columnPosition of 0.5, the offset is 2050 - 400 = 1650.
            double newOffset = ((itemPos.Offset + (itemPos.Extent * horizontalPosInCell)) - (viewport * columnPosition));
            
            // Clamps at zero, so a cell near the left edge cannot produce a negative offset.
            if ((newOffset < 0)) {
                newOffset = 0;
            }

            Synetors.Documents.Excel.WorksheetItemPosition colItemPos = this.GetColumnPositionFromOffset(((long)(newOffset)));
            int col = colItemPos.Index;
            
            // If the start column lies before the cell and the cell's end would fall past the
            // viewport, the next column becomes the start.
            if (((col < cell.Column) 
                        && ((colItemPos.Offset + viewport) 
                            < itemPos.End))) {
                col = (col + 1);
            }
            
            SpreadsheetRowScrollRegion rowSR = pane.RowScrollRegion;
            itemPos = this._worksheet.GetRowPosition(cell.Row);
            double rowViewport = rowSR.ScrollInfo.Viewport;
            double newRowOffset = itemPos.Offset;
            
            // Skipping the zero factors gives the same result as the column formula; rows use the
            // same offset, clamp and step-forward rules as columns.
            if ((verticalPosInCell != 0)) {
                newRowOffset = (newRowOffset + (itemPos.Extent * verticalPosInCell));
            }
            
            if ((rowPosition != 0)) {
                newRowOffset = (newRowOffset - (rowViewport * rowPosition));
            }
            
            if ((newRowOffset < 0)) {
                newRowOffset = 0;
            }

            Synetors.Documents.Excel.WorksheetItemPosition rowItemPos = this._worksheet.GetRowPositionFromOffset(((long)(newRowOffset)));
            int row = rowItemPos.Index;
            
            if (((row < cell.Row) 
                        && ((rowItemPos.Offset + rowViewport) 
                            < itemPos.End))) {
                row = (row + 1);
            }
            
            // Out-of-view extents are reset so each region starts exactly at the chosen item.
            columnSR.StartIndex = col;
            columnSR.StartIndexOutOfViewExtent = 0;
            rowSR.StartIndex = row;
            rowSR.StartIndexOutOfViewExtent = 0;
        }
        
        /// <summary>
        /// Each selected sheet must have the range either wholly locked or wholly unlocked. The
        /// check prompts and returns false at the first sheet that mixes the two, and returns true
        /// when no tabs are selected.
        /// </summary>
        internal bool CanCreateArrayFormula(SpreadsheetCellRange range) {
            foreach (Synetors.Controls.Grids.Core.SpreadsheetTabInfo targetTabInfo in this._tabManager.SelectedTabs) {
                // Reset for each sheet, so the first format seen on each sheet sets the expected
                // locked state for that sheet.
                System.Nullable<bool> resolvedLocked = default(System.Nullable<bool>);
                if ((this.EnumerateFormats(targetTabInfo.Worksheet, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn, (Synetors.Documents.Excel.WorksheetCellFormatData f) => {
                                // Only an exact True counts as locked; every other resolved value
                                // counts as unlocked.
                                bool lockedResolved = (f.LockedResolved == Synetors.Documents.Excel.ExcelDefaultableBoolean.True);
                                if ((resolvedLocked.HasValue == false)) {
                                    resolvedLocked = lockedResolved;
                                    return true;
                                }
                                
                                // Returning false stops the enumeration, and EnumerateFormats then
                                // returns false.
                                return (lockedResolved == resolvedLocked.Value);
                            }) == false)) {
                    _ = this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidArrayFormulaLockedState, null, null, null, false));
                    return false;
                }
            }
            
            return true;
        }
        
        internal bool CanEnterEditMode(SpreadsheetCell cell) {
            // An unprotected worksheet always allows editing; only a protected one runs the check
            // on the single cell.
            if (this._worksheet.IsProtected) {
                Synetors.Documents.Excel.Worksheet[] targetWorksheets = new Synetors.Documents.Excel.Worksheet[] {
                        this._worksheet};

                Synetors.Documents.Excel.WorksheetRegionAddress[] regions = new Synetors.Documents.Excel.WorksheetRegionAddress[] {
                        new Synetors.Documents.Excel.WorksheetRegionAddress(cell.Row, cell.Row, ((short)(cell.Column)), ((short)(cell.Column)))};

                ProtectedActionResult result = this.CanPerformProtectedAction(targetWorksheets, regions, false, true, true);
                
                // When the first check asks for reverification, it is repeated once with the last
                // argument set to false.
                if ((result == ProtectedActionResult.ReverifyProtection)) {
                    result = this.CanPerformProtectedAction(targetWorksheets, regions, false, true, false);
                }
                
                // Any result other than ContinueWithoutValidation blocks edit mode.
                if ((result != ProtectedActionResult.ContinueWithoutValidation)) {
                    return false;
                }
            }

            return true;
        }
    }
}


#pragma warning restore 1591
