/*
 * Keeps a collection of sheet tabs in step with a workbook's worksheets and window options, and
 * tracks the active tab, the selected tabs and the tab bar's scroll position and size. Workbook
 * change notifications come in through NotifyChange and are queued; a deferred operation later
 * runs VerifyState. VerifyState turns the queued changes into dirty flags, then rebuilds the tab
 * list, the active tab, the selection, per-tab state and tab-area settings, in that order. Execute
 * handles tab bar commands: it flushes state first, then scrolls, activates, inserts or deletes
 * sheets by acting on the workbook. Selection edits are mirrored into each worksheet's
 * IsTabSelected by the nested selection collection, and changes to FirstVisibleTabIndex or Width
 * are written back to the window options.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Synetors.Collections;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetTabManager : PropertyChangeNotifierExtended
    {
        /// <summary>
        /// Starting value of InterTabSpacing. It is added to every tab's measured width in the
        /// layout walks, so with this value a 60-wide tab counts as 59.
        /// </summary>
        internal const double DefaultInterTabSpacing = -1d;

        #region Private Members

        /// <summary>
        /// Bit set held in _flags. The low bits are dirty markers consumed by VerifyState. The
        /// out-of-view bits are view state whose member names are also raised as property names by
        /// SetNotificationFlag, so each of those names must match its property.
        /// </summary>
        private enum InternalFlags
        {
            /// <summary>
            /// Set when the worksheet list may differ from the tab list. When VerifyState handles
            /// it, it also dirties the active tab, the selection and the per-tab state.
            /// </summary>
            TabsChanged = 0x0001,
            ActiveChanged = 0x0002,
            SelectedChanged = 0x0004,
            TabAreaChanged = 0x0008,
            TabItemStateChanged = 0x0010,

            // Customize view flags
            IsNextItemOutOfView = 0x0020,
            IsPreviousItemOutOfView = 0x0040,

            // handling property/scrolling syncronization issues
            SelectedWorksheetChanged = 128,                    
                        
            // convenience
            Workbook = TabsChanged | ActiveChanged | SelectedChanged | TabAreaChanged,
        };

        Workbook _workbook;
        /// <summary>
        /// Runs VerifyState asynchronously after a change is queued. VerifyState cancels it when it
        /// is called directly.
        /// </summary>
        DeferredOperation _deferredValidationOperation;
        /// <summary>
        /// Workbook changes accepted by NotifyChange. They accumulate until ProcessPendingChanges
        /// folds them into flags and clears the list.
        /// </summary>
        List<ChangeInfo> _pendingChanges;

        // Source collections
        ObservableCollectionExtended<SpreadsheetTabInfo> _tabsSource;
        /// <summary>
        /// Read-only view over _tabsSource. It is exposed as Tabs and is the source that
        /// VisibleTabsCollection filters.
        /// </summary>
        ReadOnlyNotifyCollection<SpreadsheetTabInfo> _tabs;
        SpreadsheetTabInfo _activeTab;
        /// <summary>
        /// Editable selection. Adding or removing an item writes through to the worksheet's
        /// IsTabSelected.
        /// </summary>
        SelectedTabsCollection _selectedSheets;
        ReadOnlyNotifyCollection<SpreadsheetTabInfo> _selectedTabs;
        /// <summary>
        /// Lazily rebuilt subset of the tabs whose visibility is Visible. ProcessPendingChanges
        /// dirties it when sheets are added, removed or moved, or when their visibility changes.
        /// </summary>
        VisibleTabsCollection _visibleTabs;

        // Scrolling customization
        ScrollBars _scrollBars;
        bool _isVisible;
        int _width;
        int _firstVisibleTabIndex;

        // running measurement
        double _actualWidth;
        /// <summary>
        /// Width beyond ActualWidth that BringIntoView also counts as usable when it decides
        /// whether a tab already fits.
        /// </summary>
        double _extraAvailableWidth;

        // inter-tab spacing
        double _interTabSpacing = DefaultInterTabSpacing;

        // internal flags
        InternalFlags _flags;

        #endregion // Private Members

        #region constructor

        /// <summary>
        /// Builds the tab and selection collections together with read-only views over them.
        /// VisibleTabs is built on the read-only tab view, so it sees the same items that Tabs
        /// exposes.
        /// </summary>
        internal SpreadsheetTabManager()
        {
            PropertyChangeListenerList.ManageListenerHelper(ref _tabsSource, new ObservableCollectionExtended<SpreadsheetTabInfo>(), this, false);
            _tabs = new ReadOnlyNotifyCollection<SpreadsheetTabInfo>(_tabsSource);

            _deferredValidationOperation = new DeferredOperation(VerifyState);
            _pendingChanges = new List<ChangeInfo>();

            PropertyChangeListenerList.ManageListenerHelper(ref _selectedSheets, new SelectedTabsCollection(this), this, false);
            _selectedTabs = new ReadOnlyNotifyCollection<SpreadsheetTabInfo>(_selectedSheets);

            _visibleTabs = new VisibleTabsCollection(_tabs);
        }
        #endregion //constructor

        #region Overridden

        /// <summary>
        /// Only change notifications raised by this manager itself, and only while a workbook is
        /// attached, are copied into the workbook's window options. Changes from sub-objects just
        /// pass on to the base class.
        /// </summary>
        internal override void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        { 
            if (sender == this && _workbook != null)
            {
                switch (property)
                {
                    case "FirstVisibleTabIndex":
                        _workbook.WindowOptions.FirstVisibleTabIndex = this.FirstVisibleTabIndex;
                        break;

                    case "Width":
                        _workbook.WindowOptions.TabBarWidth = this.Width;
                        break;
                }
            }

            base.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }
        #endregion // Overridden

        #region Properties

        #region Public Properties

        #region ActiveTab
        /// <summary>
        /// Setter moves the IsActive mark from the old tab to the new one, raises ActiveTab and
        /// then makes the new tab's worksheet the workbook's selected worksheet. Setting null
        /// clears the mark without touching the workbook.
        /// </summary>
        public SpreadsheetTabInfo ActiveTab
        {
            get
            {
                return _activeTab;
            }
            private set
            {
                if (_activeTab != value)
                {
                    if (_activeTab != null)
                    {
                        _activeTab.IsActive = false;
                    }

                    _activeTab = value;
                    if (_activeTab != null)
                    {
                        _activeTab.IsActive = true;
                    }

                    OnPropertyChanged("ActiveTab");

                    // sync up the selected worksheet
                    if (_workbook != null && value != null)
                    {
                        _workbook.WindowOptions.SetSelectedWorksheet(value.Worksheet, false);
                    }
                }
            }
        }
        #endregion //ActiveTab

        #region ActualWidth

        /// <summary>
        /// Measured width of the tab area. GetLastFullyVisibleTab and
        /// GetFirstVisibleTabForLastIndex use it as the space the tabs must fit into.
        /// </summary>
        internal double ActualWidth
        {
            get
            {
                return _actualWidth;
            }
            set
            {
                this.SetField<double>(ref _actualWidth, value, "ActualWidth"); 
            }
        }
        #endregion // ActualWidth

        #region ExtraAvailableWidth

        internal double ExtraAvailableWidth
        {
            get
            {
                return _extraAvailableWidth;
            }
            set
            {
                this.SetField<double>(ref _extraAvailableWidth, value, "ExtraAvailableWidth"); 
            }
        }
        #endregion // ExtraAvailableWidth

        #region FirstVisibleTabIndex

        /// <summary>
        /// Index into Tabs of the leftmost tab shown. Setting it raises a change that
        /// OnSubObjectPropertyChanged copies to the workbook's window options.
        /// </summary>
        public int FirstVisibleTabIndex
        {
            get
            {
                return _firstVisibleTabIndex;
            }
            set
            {
                this.SetField<int>(ref _firstVisibleTabIndex, value, "FirstVisibleTabIndex");
            }
        }
        #endregion // FirstVisibleTabIndex

        #region InterTabSpacing
        /// <summary>
        /// NaN assignments are ignored, so the value stays a number that can be added to tab widths
        /// in the layout walks.
        /// </summary>
        internal double InterTabSpacing
        {
            get
            {
                return _interTabSpacing;
            }
            set
            {
                if (!double.IsNaN(value))
                    this.SetField<double>(ref _interTabSpacing, value, "InterTabSpacing");
            }
        }
        #endregion // InterTabSpacing

        #region IsNextItemOutOfView
        // used for customizing the appearance of the next button.
        internal bool IsNextItemOutOfView
        {
            get
            {
                return this.GetFlag(InternalFlags.IsNextItemOutOfView);
            }
            set
            {
                this.SetNotificationFlag(InternalFlags.IsNextItemOutOfView, value);
            }
        }
        #endregion // IsNextItemOutOfView

        #region IsPreviousItemOutOfView
        // used for customizing the appearance of the previous button.
        internal bool IsPreviousItemOutOfView
        {
            get
            {
                return this.GetFlag(InternalFlags.IsPreviousItemOutOfView);
            }
            set
            {
                this.SetNotificationFlag(InternalFlags.IsPreviousItemOutOfView, value);
            }
        }
        #endregion // IsPreviousItemOutOfView

        #region IsVisible

        /// <summary>
        /// Mirrors the workbook's TabBarVisible. It is set by UpdateFromWindowOptions and is false
        /// when no workbook is attached.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            private set
            {
                this.SetField<bool>(ref _isVisible, value, "IsVisible");
            }
        }
        #endregion // IsVisible

        #region SelectedTabs

        internal ReadOnlyNotifyCollection<SpreadsheetTabInfo> SelectedTabs
        {
            get { return _selectedTabs; }
        }
        #endregion //SelectedTabs

        #region ScrollBars

        internal ScrollBars ScrollBars
        {
            get
            {
                return _scrollBars;
            }
            private set
            {
                this.SetField<ScrollBars>(ref _scrollBars, value, "ScrollBars");
            }
        }
        #endregion // ScrollBars

        #region Tabs

        public ReadOnlyNotifyCollection<SpreadsheetTabInfo> Tabs
        {
            get
            {
                return _tabs;
            }
        }
        #endregion // Tabs

        #region VisibleTabs

        public IList<SpreadsheetTabInfo> VisibleTabs
        {
            get
            {
                return _visibleTabs;
            }
        }

        #endregion //VisibleTabs

        #region Width

        /// <summary>
        /// Mirrors the workbook's TabBarWidth. It is set from the window options, and changes are
        /// copied back by OnSubObjectPropertyChanged.
        /// </summary>
        public int Width
        {
            get
            {
                return _width;
            }
            private set
            {
                this.SetField<int>(ref _width, value, "Width");
            }
        }
        #endregion // Width

        #region Workbook

        /// <summary>
        /// Assigning a different workbook marks the tabs, active tab, selection and tab area dirty
        /// and schedules a deferred VerifyState. Nothing is rebuilt synchronously.
        /// </summary>
        internal Workbook Workbook
        {
            get
            {
                return _workbook;
            }
            set
            {
                if (value != _workbook)
                {
                    _workbook = value;

                    this.QueueInvalidation(InternalFlags.Workbook);
                }
            }
        }
        #endregion // Workbook

        #endregion // Public Properties

        #region Private/Internal Properties



        #endregion // Private/Internal Properties

        #endregion // Properties

        #region Methods

        #region Public Methods
        #region BringIntoView
        /// <summary>
        /// Scrolls the strip only when needed. A tab left of the first shown tab becomes the first.
        /// A tab past the last fully visible one, counted with ActualWidth plus
        /// ExtraAvailableWidth, becomes the rightmost tab that fits, and the start tab is found by
        /// walking back from it.
        /// </summary>
        internal void BringIntoView(int index)
        {
            if (index < this.FirstVisibleTabIndex)
            {
                this.FirstVisibleTabIndex = index;
            }
            else
            {
                // Determine the last visible tab and make sure that the tab we want is visible
                int lastTab = this.GetLastFullyVisibleTab(this.ActualWidth + this.ExtraAvailableWidth);
                if (lastTab < index)
                {
                    this.FirstVisibleTabIndex = this.GetFirstVisibleTabForLastIndex(index);
                }                
            }  
        }
        #endregion // BringIntoView

        #region Execute
        /// <summary>
        /// Commands do nothing until a workbook is attached. VerifyState runs first so that pending
        /// workbook changes are applied and tab indices, the active tab and the selection are
        /// current before the command uses them.
        /// </summary>
        internal void Execute(SheetTabAction action)
        {
            if (_workbook == null)
                return;

            this.VerifyState();

            // Captured before the switch so that the scroll commands fall back to the current
            // position when GetVisibleTab finds no visible tab.
            int firstVisibleTabIndex = _firstVisibleTabIndex;
            int activeIndex = this.ActiveTab != null ? this.ActiveTab.Index : -1;

            switch (action)
            {
                case SheetTabAction.ScrollNext:
                    // Scrolls one tab right, skipping hidden tabs. If no visible tab follows, the
                    // index stays where it was.
                    this.FirstVisibleTabIndex = GetVisibleTab(firstVisibleTabIndex + 1, true, firstVisibleTabIndex);
                    break;
                case SheetTabAction.ScrollPrevious:
                    this.FirstVisibleTabIndex = GetVisibleTab(firstVisibleTabIndex - 1, false, firstVisibleTabIndex);
                    break;
                case SheetTabAction.ScrollFirst:
                    this.FirstVisibleTabIndex = GetVisibleTab(0, true, firstVisibleTabIndex);
                    break;
                case SheetTabAction.ScrollLast:
                    {
                        // Start index that puts the last tab at the right edge. The position is
                        // changed only if the strip is scrolled short of it or its index is past
                        // the end of Tabs, so a strip scrolled further right is left as it is.
                        int lastFirstIndex = GetFirstVisibleTabForLastIndex(this.Tabs.Count - 1);
                        if (this.FirstVisibleTabIndex < lastFirstIndex || this.FirstVisibleTabIndex >= this.Tabs.Count)
                        {
                            this.FirstVisibleTabIndex = lastFirstIndex;
                        }
                        break;
                        
                    }

                case SheetTabAction.ActivateNextOutOfView:
                    {
                        // Activates the first visible tab after the last one that fully fits, then
                        // scrolls it into view.
                        int lastFullyVisible = this.GetLastFullyVisibleTab(this.ActualWidth);

                        this.ActivateAdjacent(lastFullyVisible + 1, true);
                    }
                    break;
                case SheetTabAction.ActivatePreviousOutOfView:
                    {
                        // Activates the nearest visible tab left of the first shown tab. If there
                        // is none, ActivateAdjacent returns without doing anything.
                        this.ActivateAdjacent(this.FirstVisibleTabIndex - 1, false);

                    }
                    break;
                case SheetTabAction.ActivateNext:
                    
                    // With no active tab activeIndex is -1, so the search starts at tab 0.
                    this.ActivateAdjacent(activeIndex + 1, true);
                    break;
                case SheetTabAction.ActivatePrevious:
                    this.ActivateAdjacent(activeIndex - 1, false);
                    break;
                case SheetTabAction.ActivateAndSelectNext:
                    this.ActivateAdjacent(activeIndex + 1, true, true);
                    break;
                case SheetTabAction.ActivateAndSelectPrevious:
                    this.ActivateAdjacent(activeIndex - 1, false, true);
                    break;
                case SheetTabAction.AddNewSheet:
                    // Inserts one sheet right after the active tab, or at position 0 when there is
                    // no active tab.
                    this.AddNewSheets(1, activeIndex + 1);
                    break;
                case SheetTabAction.InsertNewSheets:
                    // Inserts as many sheets as are selected, at least one, at the active tab's
                    // position, so they land before it. Example: three selected tabs with the
                    // active one at index 2 insert three sheets at 2, 3 and 4.
                    this.AddNewSheets(Math.Max(_selectedSheets.Count, 1), Math.Max(activeIndex, 0));
                    break;

                // Rebuilds the selection from every visible tab inside one update batch. Each add
                // sets the worksheet's IsTabSelected through SelectedTabsCollection, and the flag
                // makes the next VerifyState re-check order and the active tab rule.
                case SheetTabAction.SelectAllSheets:
                    _selectedSheets.BeginUpdate();
                    _selectedSheets.Clear();
                    foreach (SpreadsheetTabInfo tabInfo in this._tabs)
                    {
                        if (tabInfo.Visibility == WorksheetVisibility.Visible)
                            _selectedSheets.Add(tabInfo);
                    }
                    _selectedSheets.EndUpdate();

                    SetFlag(InternalFlags.SelectedChanged, true);
                    break;
                // Shrinks the selection to just the active tab, or to nothing if no tab is active.
                case SheetTabAction.UnselectSheets:
                    _selectedSheets.BeginUpdate();
                    _selectedSheets.Clear();
                    if (_activeTab != null)
                        _selectedSheets.Add(_activeTab);
                    _selectedSheets.EndUpdate();

                    SetFlag(InternalFlags.SelectedChanged, true);
                    break;
                case SheetTabAction.DeleteWorksheets:
                    
                    // Worksheets are copied into an array first, so the removal loop works on a
                    // fixed list rather than on the live selection.
                    Worksheet[] sheetsToRemove = this._selectedTabs.Select(t => t.Worksheet).ToArray();

                    foreach (Worksheet sheetToRemove in sheetsToRemove)
                        this._workbook.Worksheets.Remove(sheetToRemove);

                    break;
            }

        }
        #endregion // Execute

        #region GetLastFullyVisibleTab
        /// <summary>
        /// Last tab that fully fits in ActualWidth, counting from FirstVisibleTabIndex.
        /// </summary>
        internal int GetLastFullyVisibleTab()
        {
            return this.GetLastFullyVisibleTab(this.ActualWidth);
        }
        #endregion // GetLastFullyVisibleTab

        #region GetVisibleTab
        /// <summary>
        /// Locates the next visible tab
        /// </summary>
        /// <param name="startIndex">The tab index from which to begin the search</param>
        /// <param name="next">Indicates if the direction for inrement</param>
        /// <param name="fallback">The index to use if an index is not determined</param>
        /// <returns></returns>
        internal int GetVisibleTab(int startIndex, bool next, int fallback)
        {
            // Walks from startIndex toward the end (next) or toward 0 and returns the first tab
            // whose visibility is Visible. Example: with tabs Visible, Hidden, Visible, a start of
            // 1 returns 2 going forward and 0 going backward. A start outside the list, or a walk
            // that finds no visible tab, returns fallback.
            if (startIndex >= 0 && startIndex < _tabs.Count)
            {
                int end = next ? _tabs.Count : -1;
                int increment = next ? 1 : -1;

                for (int i = startIndex; i != end; i += increment)
                {
                    if (_tabs[i].Visibility == WorksheetVisibility.Visible)
                        return i;
                }
            }

            return fallback;
        }
        #endregion // GetVisibleTab

        // We may get a kick to the manager when getting the change notification for changes to
        // the selected tabs after only the selection has been externally changed.
        //
        #region IsSelectedTabsSource
        internal bool IsSelectedTabsSource(object sender)
        {
            // Checks both the editable selection and its read-only wrapper, because a notification
            // may come from either one.
            return sender == this._selectedSheets || 
                sender == this._selectedTabs;
        }
        #endregion //IsSelectedTabsSource

        #region NotifyChange
        /// <summary>
        /// Only change types that can affect tabs are kept. Each kept change is queued and the
        /// deferred verification is started, so the work happens later in VerifyState instead of on
        /// the notifying call.
        /// </summary>
        internal void NotifyChange(ChangeInfo change)
        {
            if (IsPotentialChange(change.ChangeType))
            {
                _pendingChanges.Add(change);
                _deferredValidationOperation.StartAsyncOperation();
            }
        }
        #endregion //NotifyChange

        #region VerifyState
        /// <summary>
        /// Rebuilds the derived state synchronously. The pending deferred run is cancelled because
        /// it would repeat this work. Queued changes are folded into flags, and both collections
        /// stay in update mode until the end so that their notifications are batched.
        /// </summary>
        internal void VerifyState()
        {
            _deferredValidationOperation.CancelPendingOperation();

            this.ProcessPendingChanges();

            _tabsSource.BeginUpdate();
            _selectedSheets.BeginUpdate();

            // update the tabs first since we'll use that as part of the selected tab validation
            if (this.GetFlag(InternalFlags.TabsChanged))
            {
                // TabsChanged is cleared before the dependent flags are set, so a rebuild of the
                // tab list also refreshes the active tab, the selection and every tab's Index and
                // state further down.
                this.SetFlag(InternalFlags.TabsChanged, false);

                // once the tabs have changed we need to update all so that we can verify the active
                // tab and the selected tabs
                this.SetFlag(InternalFlags.ActiveChanged | InternalFlags.SelectedChanged | InternalFlags.TabItemStateChanged, true);
                
                this.VerifyTabs();
            }

            if (this.GetFlag(InternalFlags.ActiveChanged))
            {
                if (_workbook == null)
                    this.ActiveTab = null;
                else
                {
                    // The active tab is whichever tab wraps the workbook's selected worksheet. If
                    // no tab matches, the result is null.
                    this.ActiveTab = this._tabs.FirstOrDefault(t => t.Worksheet == _workbook.WindowOptions.SelectedWorksheet);
                }

                // changing the active tab can have an affect on the selected tabs in the UI
                this.SetFlag(InternalFlags.SelectedChanged, true);

                this.SetFlag(InternalFlags.ActiveChanged, false);             
            }

            if (this.GetFlag(InternalFlags.SelectedChanged))
            {
                this.SetFlag(InternalFlags.SelectedChanged, false);

                // we will first test to see if we can use the simple API that lets us determine
                // easily the whole selection state for off the worksheet selection states. note
                // that the workbook/worksheet play by the rule that the active sheet is always
                // selected.
                bool hasInconsistency = false;
                // Looks for any tab whose IsSelected flag disagrees with its worksheet's
                // IsTabSelected. One mismatch means the selection was changed on the workbook
                // side, so the whole selection is rebuilt from the worksheets.
                foreach (SpreadsheetTabInfo tabInfo in this._tabs)
                {
                    if (tabInfo.IsSelected != tabInfo.Worksheet.DisplayOptions.IsTabSelected)
                    {
                        hasInconsistency = true;
                        break;
                    }
                }

                if (hasInconsistency)
                {
                    // select the array first because changing the SelectedTabs collection will affect
                    // the enumeration of the tabs
                    var selectedTabArray = _tabs.Where(t => t.Worksheet.DisplayOptions.IsTabSelected).ToArray();
                    // The tabs are scanned in order, so the rebuilt selection is already sorted by
                    // tab position.
                    _selectedSheets.ReInitialize(selectedTabArray);
                }
                else
                {
                    // Sort the array by index since the tabs are sorted by index and the 
                    // rule is that the active tab is first. We need to do this buithe 
                    // active tab notification immediately changes the selection when
                    // a sheet is activated.
                    //
                    var selectedTabArray = _selectedSheets.OrderBy(
                        t => t.Worksheet.Index).ToArray();

                    // ReInitialize runs only when sorting by worksheet index actually changed the
                    // order, which avoids raising a reset for an unchanged selection.
                    if (!CoreUtilities.AreEqual<SpreadsheetTabInfo>(selectedTabArray, _selectedSheets, null))
                    {
                        this._selectedSheets.ReInitialize(selectedTabArray);
                    }
                }

                // the active tab should always be selected
                if (this._activeTab != null && !_selectedSheets.Contains(this._activeTab))
                {
                    // If the active tab fell out of the selection, the selection is replaced by
                    // the active tab alone rather than having the active tab added to it.
                    _selectedSheets.Clear();
                    if (this._activeTab != null)
                        _selectedSheets.Add(_activeTab);
                } 
            }

            if (this.GetFlag(InternalFlags.TabItemStateChanged))
            {
                // Refreshes each tab's own state and sets its Index to its position. Execute and
                // ActivateAdjacent rely on this Index matching the tab's place in Tabs.
                for (int i = 0, count = this._tabs.Count; i < count; i++)
                {
                    SpreadsheetTabInfo tab = _tabs[i];
                    tab.VerifyState();
                    tab.Index = i;
                }

                this.SetFlag(InternalFlags.TabItemStateChanged, false);
            }

            // Copies scroll bars, visibility, width and first visible index from the window
            // options. UpdateFromWindowOptions clears this flag itself.
            if (this.GetFlag(InternalFlags.TabAreaChanged))
                this.UpdateFromWindowOptions();

            _tabsSource.EndUpdate();
            _selectedSheets.EndUpdate();
        }
        #endregion //VerifyState

        #endregion // Public Methods

        #region Private/Internal Methods

        #region ActivateAdjacent
        /// <summary>
        /// Makes the nearest visible tab from startIndex, searching in the given direction, the
        /// workbook's selected worksheet, then scrolls it into view. With addToSelection the tab
        /// also joins the selection, and a verification is queued so the selection order and the
        /// active tab rule are checked again. If no visible tab is found, nothing changes.
        /// </summary>
        private void ActivateAdjacent(int startIndex, bool next, bool addToSelection = false)
        {
            int newIndex = this.GetVisibleTab(startIndex, next, -1);

            if (newIndex < 0)
                return;

            _workbook.WindowOptions.SetSelectedWorksheet(_tabs[newIndex].Worksheet, false);

            if (addToSelection)
            {
                SpreadsheetTabInfo tab = _tabs[newIndex];

                if (!tab.IsSelected)
                {
                    this._selectedSheets.Add(tab);
                    this.QueueInvalidation(InternalFlags.SelectedChanged);
                }
            }

            this.BringIntoView(newIndex);
        }
        #endregion // ActivateAdjacent

        #region AddNewSheets
        private void AddNewSheets(int count, int insertIndex)
        {
            #region Determine new sheet id
            // New ids start after the highest SheetId in the workbook. Example: with ids 1, 2 and
            // 5 the first candidate is 6.
            int sheetId = 0;
            WorksheetCollection worksheets = this._workbook.Worksheets;

            foreach (Worksheet sheet in worksheets)
                sheetId = Math.Max(sheetId, (int)sheet.SheetId);
            #endregion //Determine new sheet id

            int savedIndex = insertIndex;
            for (int i = 0; i < count; i++)
            {
                string name = null;
                // Keeps increasing the id until the generated name is not used by any existing
                // sheet, so each inserted sheet gets both a fresh id and a unique name.
                do
                {
                    sheetId++; // increment the preferred id
                    name = SpreadsheetUtilities.GetResourceString("NewSheetName", sheetId);
                } while (worksheets.Exists(name));

                // Sheets are inserted one after another from insertIndex, so a batch keeps its
                // order and ends just before the sheet that was at insertIndex.
                worksheets.Insert(insertIndex, name, (ushort)sheetId);
                insertIndex++;
            }

            // The tab list is rebuilt synchronously, so _tabs already contains the new sheets when
            // ActivateAdjacent indexes into it.
            this.VerifyState();

            // Activates the first inserted sheet, or the first visible tab from that position if
            // it is not visible.
            this.ActivateAdjacent(savedIndex, true);
        }
        #endregion // AddNewSheets

        #region GetFlag
        /// <summary>
        /// True if any bit of flag is set. For a combined flag this is not an all-bits test.
        /// </summary>
        private bool GetFlag(InternalFlags flag)
        {
            return (_flags & flag) != 0;
        }
        #endregion // GetFlag

        #region GetFirstVisibleTabForLastIndex
        /// <summary>
        /// Walks backward from the given last index and subtracts each tab's width from
        /// ActualWidth. It returns the earliest index whose tab still fits. The starting tab is
        /// measured without spacing; tabs after it get InterTabSpacing added, and tabs with no
        /// width are skipped without moving the start. Example: widths of 60, spacing -1,
        /// ActualWidth 130, last index 3: 3 uses 60 and leaves 70, 2 uses 59 and leaves 11, 1 needs
        /// 59, so 2 is returned. An index of -1 is returned unchanged.
        /// </summary>
        private int GetFirstVisibleTabForLastIndex(int newFirstIndex)
        {
            double available = this.ActualWidth;

            int firstIndex = newFirstIndex;

            for (int i = newFirstIndex; i >= 0; i--)
            {
                double width = this.Tabs[i].ActualWidth;

                if (firstIndex != newFirstIndex)
                    width = Math.Max(width + this.InterTabSpacing, 0);

                if (width > available)
                {
                    break;
                }
                else if (width > 0)
                {
                    available -= width;
                    newFirstIndex = i;
                }
            }

            return newFirstIndex;
        }
        #endregion // GetFirstVisibleTabForLastIndex
        
        #region GetLastFullyVisibleTab
        /// <summary>
        /// Walks right from FirstVisibleTabIndex and subtracts each tab's width plus spacing, never
        /// less than zero, from the available space. Example: widths of 60, spacing -1, available
        /// 120, start 0: tab 0 leaves 61, tab 1 leaves 2, tab 2 needs 59, so 1 is returned. The
        /// result is never less than the start index.
        /// </summary>
        private int GetLastFullyVisibleTab(double available)
        {
            int count = _tabs.Count;

            int i;

            for (i = this.FirstVisibleTabIndex; i < count; i++)
            {               
                // Use max to avoid subtracting the spacing from v. small widths
                //
                double width = Math.Max(_tabs[i].ActualWidth + this.InterTabSpacing, 0);

                if (width > available)
                {
                    return Math.Max(i - 1, this.FirstVisibleTabIndex);
                }

                available -= width;
            }  
          
            // If every remaining tab fits, the loop ends at count and this yields the last tab's
            // index.
            return Math.Min(i, count - 1);
        }
        #endregion // GetLastFullyVisibleTab

        #region HasTabsCollectionChanged
        /// <summary>
        /// Compares the tab list with the workbook's worksheets by count and then by reference at
        /// each position. A reordering is therefore detected even when the count is unchanged.
        /// </summary>
        private bool HasTabsCollectionChanged()
        {
            int count = _workbook != null ? _workbook.Worksheets.Count : 0;

            if (_tabsSource.Count != count)
                return true;

            if (count == 0)
                return false;

            WorksheetCollection wsCollection = _workbook.Worksheets;

            for (int i = 0, sheetCount = this._tabsSource.Count; i < sheetCount; i++)
            {
                if (!object.ReferenceEquals(this._tabsSource[i].Worksheet, wsCollection[i]))
                    return true;
            }

            return false;
        }
        #endregion //HasTabsCollectionChanged

        #region IsPotentialChange
        /// <summary>
        /// Filter used by NotifyChange. Only these change types are queued. ProcessPendingChanges
        /// then narrows them further by change name.
        /// </summary>
        private static bool IsPotentialChange(ExcelChangeAction changeType)
        {
            switch (changeType)
            {
                case ExcelChangeAction.PropertyChanged: // we'll need to track some properties that could affect the tab
                case ExcelChangeAction.PropertyChanging:
                case ExcelChangeAction.SheetCreated:
                case ExcelChangeAction.SheetDeleted:
                case ExcelChangeAction.SheetRenamed:
                case ExcelChangeAction.SheetMoved:
                    return true;
                default:
                    return false;
            }
        }
        #endregion //IsPotentialChange

        #region ProcessPendingChanges

        /// <summary>
        /// Translates each queued change into dirty flags, with the change name deciding which
        /// parts of the state are affected, then clears the queue. Names that are not listed are
        /// ignored. Example: a SheetMoved change named WorksheetMoved marks the tab list dirty and
        /// also dirties the visible tab subset.
        /// </summary>
        private void ProcessPendingChanges()
        {
            bool tabsChanged = false,
                    selectionChanged = false,
                    tabItemChanged = false,
                    tabAreaChanged = false;

            bool visibilityChanged = false;

            foreach (ChangeInfo change in this._pendingChanges)
            {
                switch (change.ChangeType)
                {
                    case ExcelChangeAction.PropertyChanged:
                        switch (change.Name)
                        {
                            // A Reset or a visibility change can hide or show tabs, which affects
                            // the visible subset, the selection and each tab's state.
                            case "Reset":
                            case "Visibility":
                                visibilityChanged = selectionChanged = tabItemChanged = true;
                                break;

                            case "TabColorInfo":
                                tabItemChanged = true;
                                break;

                            case "IsTabSelected":
                                selectionChanged = true;
                                break;
                        }
                        break;
                    case ExcelChangeAction.SheetMoved:
                        if (change.Name == "WorksheetMoved")
                            visibilityChanged = tabsChanged = true;
                        break;
                    case ExcelChangeAction.SheetRenamed:
                        if (change.Name == "Name")
                            tabItemChanged = true;
                        break;
                    case ExcelChangeAction.PropertyChanging:
                        switch (change.Name)
                        {
                            case "Reset":
                                // Also dirties the active tab, because selectionChanged sets
                                // ActiveChanged together with SelectedChanged below.
                                tabAreaChanged = selectionChanged = true; // includes active
                                break;
                            case "SelectedWorksheet":
                                selectionChanged = true;
                                // Recorded straight into _flags; unlike the local values, it is
                                // not cleared here.
                                this.SetFlag(InternalFlags.SelectedWorksheetChanged, true);
                                break;
                            case "ScrollBars":
                            case "TabBarVisible":
                            case "TabBarWidth":
                            case "FirstVisibleTabIndex":
                                tabAreaChanged = true;
                                break;
                        }
                        break;
                    case ExcelChangeAction.SheetCreated:
                    case ExcelChangeAction.SheetDeleted:
                        visibilityChanged = tabsChanged = true;
                        break;
                }
            }

            this._pendingChanges.Clear();

            if (tabsChanged)
                this.SetFlag(InternalFlags.TabsChanged, true);

            if (selectionChanged)
                this.SetFlag(InternalFlags.ActiveChanged | InternalFlags.SelectedChanged, true);

            if (tabItemChanged)
                this.SetFlag(InternalFlags.TabItemStateChanged, true);

            if (tabAreaChanged)
                this.SetFlag(InternalFlags.TabAreaChanged, true);

            // Dirty the visible tabs collection if the tabs or their visibility changed.
            if (visibilityChanged)
                this._visibleTabs.Dirty();
        }

        #endregion //ProcessPendingChanges

        #region QueueInvalidation
        /// <summary>
        /// Sets the flag and starts the deferred verification only if some bit of flag is still
        /// clear. Example: requesting the combined Workbook flag while only TabsChanged is set
        /// still schedules a run.
        /// </summary>
        private void QueueInvalidation(InternalFlags flag)
        {
            if ((_flags & flag) != flag)
            {
                this.SetFlag(flag, true);
                _deferredValidationOperation.StartAsyncOperation();
            }
        }
        #endregion // QueueInvalidation

        #region SetFlag
        private void SetFlag(InternalFlags flag, bool set)
        {
            if (set)
                _flags |= flag;
            else
                _flags &= ~flag;
        }
        #endregion // SetFlag

        #region SetNotificationFlag

        /// <summary>
        /// Returns whether _flags changed. When it did, the property change is raised with the enum
        /// member's name, which is also the name of the property that reads it.
        /// </summary>
        private bool SetNotificationFlag(InternalFlags flag, bool set)
        {
            InternalFlags current = _flags;

            if (set)
                current |= flag;
            else
                current &= ~flag;

            if (current == _flags)
                return false;

            _flags = current;
            this.OnPropertyChanged(flag.ToString());
            return true;
        } 
        #endregion // SetNotificationFlag

        #region UpdateFromWindowOptions
        /// <summary>
        /// Without a workbook, the scroll bars fall back to None and the bar is hidden, while Width
        /// and FirstVisibleTabIndex keep their last values.
        /// </summary>
        private void UpdateFromWindowOptions()
        {
            this.SetFlag(InternalFlags.TabAreaChanged, false);
            this.ScrollBars = _workbook != null
                    ? _workbook.WindowOptions.ScrollBars
                    : ScrollBars.None;

            this.IsVisible = _workbook != null
                ? _workbook.WindowOptions.TabBarVisible
                : false;

            if (_workbook != null)
            {
                this.Width = _workbook.WindowOptions.TabBarWidth;
                this.FirstVisibleTabIndex = _workbook.WindowOptions.FirstVisibleTabIndex;
            }
        }
        #endregion // UpdateFromWindowOptions
        
        #region VerifyTabs
        /// <summary>
        /// Rebuilds the tab list only when it no longer matches the workbook's worksheets. Existing
        /// tab objects are reused for worksheets that are still present, so their identity,
        /// selection and active marks carry over, and new tabs are created only for new worksheets.
        /// With no workbook the list ends up empty.
        /// </summary>
        private void VerifyTabs()
        {
            _tabsSource.BeginUpdate();

            if (this.HasTabsCollectionChanged())
            {
                Dictionary<Worksheet, SpreadsheetTabInfo> wsToTabs = new Dictionary<Worksheet, SpreadsheetTabInfo>();

                foreach (SpreadsheetTabInfo tabInfo in _tabsSource)
                    wsToTabs[tabInfo.Worksheet] = tabInfo;

                _tabsSource.Clear();

                if (_workbook != null)
                {
                    SpreadsheetTabInfo tabInfo;
                    foreach (Worksheet sheet in _workbook.Worksheets)
                    {
                        // Only create a tab once
                        //
                        if (!wsToTabs.TryGetValue(sheet, out tabInfo))
                            tabInfo = new SpreadsheetTabInfo(sheet);

                        _tabsSource.Add(tabInfo);
                    }
                }
            }

            _tabsSource.EndUpdate();
        }
        #endregion // VerifyTabs

        #endregion // Private/Internal Methods       

        #endregion // Methods

        #region Nested Classes

        #region SelectedTabsCollection class

        /// <summary>
        /// Selection collection that writes each add and remove through to the tab and its
        /// worksheet, so the workbook's IsTabSelected follows the tab selection.
        /// </summary>
        private class SelectedTabsCollection : ObservableCollectionExtended<SpreadsheetTabInfo>
        {
            #region Constructor
            readonly SpreadsheetTabManager _owner;

            internal SelectedTabsCollection(SpreadsheetTabManager owner)
            {
                _owner = owner;
            }
            #endregion //Constructor       

            #region Base class overrides

            protected override bool NotifyItemsChanged { get { return true; } }

            protected override void OnItemAdded(SpreadsheetTabInfo itemAdded)
            {
                itemAdded.Worksheet.DisplayOptions.IsTabSelected = true;

                itemAdded.IsSelected = true;

                base.OnItemAdded(itemAdded);
            }

            protected override void OnItemRemoved(SpreadsheetTabInfo itemRemoved)
            {
                // The worksheet flag is cleared only while a workbook is attached. The tab's own
                // IsSelected is cleared either way.
                if (_owner.Workbook != null)
                    itemRemoved.Worksheet.DisplayOptions.IsTabSelected = false;

                itemRemoved.IsSelected = false;

                base.OnItemRemoved(itemRemoved);
            }
            #endregion //Base class overrides
        }
        #endregion //SelectedTabsCollection class

        #region VisibleTabsCollection class

        /// <summary>
        /// Read-only list of the tabs whose visibility is Visible. It is rebuilt from the source
        /// list by VerifyList after Dirty has been called.
        /// </summary>
        private class VisibleTabsCollection : LazyReadOnlyNotifyCollection<SpreadsheetTabInfo>
        {
            #region Member Variables

            private readonly IList<SpreadsheetTabInfo> _tabs;

            #endregion //Member Variables

            #region Constructor

            internal VisibleTabsCollection(IList<SpreadsheetTabInfo> tabs)
            {
                System.Diagnostics.Debug.Assert(null != tabs);

                _tabs = tabs;
            }

            #endregion //Constructor

            #region Base class overrides

            /// <summary>
            /// Refills the list from scratch in source order, so a visible tab's position here can
            /// differ from its index in Tabs.
            /// </summary>
            protected override void VerifyList(IList<SpreadsheetTabInfo> list)
            {
                list.Clear();

                foreach (SpreadsheetTabInfo tab in _tabs)
                {
                    if (WorksheetVisibility.Visible == tab.Visibility)
                        list.Add(tab);
                }
            }

            #endregion //Base class overrides

            #region Methods

            internal void Dirty()
            {
                this.DirtyCollection();
            }

            #endregion //Methods
        }

        #endregion //VisibleTabsCollection class

        #endregion // Nested Classes
    }
}
