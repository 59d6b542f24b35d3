/*
 * Exposes a spreadsheet's worksheets to UI Automation. Each worksheet gets a tab item peer, and
 * that peer is selected exactly when a pane has been assigned to it. Assigning a pane creates a
 * grid peer for it and points the shared scroll provider at the pane's scroll regions. Clearing
 * the pane disposes that grid peer. The grid peer listens to the pane's row and column scroll
 * regions. It reports count changes, invalidates its children and coalesces selection-invalidated
 * events onto the dispatcher. It builds one cell peer per cell value of every pane and caches
 * those peers weakly so later passes can reuse them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using Synetors.AutomationPeers;
using Synetors.Controls;
using Synetors.Controls.Grids;
using Synetors.Collections;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows;

namespace Synetors.AutomationPeers
{
    #region Provider classes

    /// <summary>
    /// Grid and selection provider for the pane of one worksheet tab. The tab's Pane setter creates
    /// it and must call Dispose before dropping it, so the listeners added in the constructor get
    /// removed.
    /// </summary>
    internal class WorksheetGridAutomationPeer : AutomationPeerProxy, System.Windows.Automation.Provider.IGridProvider, System.Windows.Automation.Provider.ISelectionProvider
    {
        #region Private / Internal members

        /// <summary>
        /// The parent associated with this Grid automation peer.
        /// </summary>
        private WorksheetTabItemAutomationPeer _parent;

        /// <summary>
        /// Listener on ourself to handle when the pane, columns, or rows change.
        /// </summary>
        private IPropertyChangeListener _listener;

        /// <summary>
        /// The number of rows last reported for this pane.
        /// </summary>
        private int? _lastRowCount;

        /// <summary>
        /// The number of columns last reported for this pane.
        /// </summary>
        private int? _lastColCount;

        /// <summary>
        /// The XamSpreadsheet control associated with this view.
        /// </summary>
        internal readonly XamSpreadsheet Control;

        /// <summary>
        /// A collection of the cells that we last reported in our GetChildrenCore method.
        /// </summary>
        private List<WorksheetCellAutomationPeer> _cellPeers;

        /// <summary>
        /// A single operation used for delaying the refresh of our selection.
        /// </summary>
        private System.Windows.Threading.DispatcherOperation _dirtySelectionOperation;

        /// <summary>
        /// For each pane, maps the upper-left cell of a range to a weak reference to its cell peer.
        /// Peers can then be reused across GetChildrenCore passes, and peers no longer referenced
        /// elsewhere can still be collected.
        /// </summary>
        private Synetors.Collections.WeakDictionary<SpreadsheetPane, Dictionary<SpreadsheetCell, WeakReference>> _paneCellPeers;

        /// <summary>
        /// Reads parent.Pane, so the parent must already hold its new pane when this runs; the Pane
        /// setter assigns _pane before constructing this peer.
        /// </summary>
        internal WorksheetGridAutomationPeer(WorksheetTabItemAutomationPeer parent)
        {
            this._parent = parent;
            this._cellPeers = new List<WorksheetCellAutomationPeer>();
            this._paneCellPeers = new Collections.WeakDictionary<SpreadsheetPane, Dictionary<SpreadsheetCell, WeakReference>>(true, false);

            // The owning XamSpreadsheet is found by walking the visual ancestors of the pane area
            // element, so Control is null if that element is not inside a spreadsheet.
            this.Control = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(parent.PaneAreaPeer.Owner);
            // The listener forwards each notification through the static
            // OnSubObjectPropertyChanged overload to the instance handler on this peer.
            this._listener = new PropertyChangeListener<WorksheetGridAutomationPeer>(this, (panel, grid, property, extraInfo) => WorksheetGridAutomationPeer.OnSubObjectPropertyChanged(panel, grid, property, extraInfo), false);

            // With no pane, no listeners are registered; Dispose checks the same condition.
            var pane = this._parent.Pane;
            if (pane != null)
            {
                Synetors.Controls.Grids.SpreadsheetUtilities.AddListener(pane.RowScrollRegion, this._listener, true);
                Synetors.Controls.Grids.SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion, this._listener, true);
            }
        }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.DataGrid;
        }

        /// <summary>
        /// Rebuilds _cellPeers on every call, across all panes of the sheet pane manager, not only
        /// this tab's pane. Base children come first and the cell peers follow them. Nothing is
        /// added when Control is null.
        /// </summary>
        protected override List<System.Windows.Automation.Peers.AutomationPeer> GetChildrenCore()
        {
            List<System.Windows.Automation.Peers.AutomationPeer> children = base.GetChildrenCore();

            if (this.Control != null)
            {
                if (children == null)
                    children = new List<System.Windows.Automation.Peers.AutomationPeer>();

                this._cellPeers.Clear();

                ExcelSheetPaneManager mgr = this._parent.Parent.SheetPaneManager;
                // Only this tab's pane's active selection is used, and it resolves merged ranges
                // for every pane in the loop below.
                SpreadsheetSelection selection = this._parent.Pane != null ? this._parent.Pane.ActiveSelection : null;

                if (mgr != null)
                {
                    // Dead entries are gathered here and removed after the loop, because a
                    // Dictionary cannot be changed while it is being enumerated. The list is
                    // cleared and reused for each pane.
                    List<SpreadsheetCell> cleanupList = new List<SpreadsheetCell>();
                    foreach (SpreadsheetPane pane in mgr.Panes)
                    {
                        cleanupList.Clear();

                        Dictionary<SpreadsheetCell, WeakReference> cellPeers;
                        if (this._paneCellPeers.TryGetValue(pane, out cellPeers))
                        {
                            foreach (var keyvalue in cellPeers)
                            {
                                if (CoreUtilities.GetWeakReferenceTargetSafe(keyvalue.Value) == null)
                                    cleanupList.Add(keyvalue.Key);
                            }

                            foreach (var cleanupCell in cleanupList)
                                cellPeers.Remove(cleanupCell);
                        }
                        else
                            this._paneCellPeers[pane] = cellPeers = new Dictionary<SpreadsheetCell, WeakReference>();

                        foreach (var cellValue in pane.CellValuesInternal)
                        {
                            // A merged cell value is widened to the full range that the selection
                            // reports for its upper-left cell. Without a selection, or for an
                            // ordinary cell, the range is just that single cell.
                            SpreadsheetCellRange range = cellValue.IsMergedCell && selection != null 
                                ? selection.GetCellRange(new SpreadsheetCell(cellValue.StartRowIndex, cellValue.StartColumnIndex))
                                : new SpreadsheetCellRange(cellValue.StartRowIndex, cellValue.StartColumnIndex);

                            WorksheetCellAutomationPeer cellPeer = null;
                            WeakReference tempRef;
                            if (cellPeers != null && cellPeers.TryGetValue(range.UpperLeft, out tempRef))
                                cellPeer = CoreUtilities.GetWeakReferenceTargetSafe(tempRef) as WorksheetCellAutomationPeer;

                            // A cached peer is reused only while its range still equals the
                            // current one. If a cell at the same upper-left position now spans a
                            // different range, a new peer replaces the cache entry under the same
                            // key.
                            if (cellPeer == null || cellPeer.Cell != range)
                            {
                                cellPeer = new WorksheetCellAutomationPeer(range, pane);
                                cellPeers[range.UpperLeft] = new WeakReference(cellPeer);
                            }
                            
                            this._cellPeers.Add(cellPeer);
                        }
                    }
                    children.AddRange(this._cellPeers);
                }
            }

            return children;
        }

        protected override string GetClassNameCore()
        {
            return "WorksheetGrid";
        }

        /// <summary>
        /// This peer serves as its own Grid and Selection pattern provider.
        /// </summary>
        public override object GetPattern(System.Windows.Automation.Peers.PatternInterface patternInterface)
        {
            if (patternInterface == System.Windows.Automation.Peers.PatternInterface.Grid)
                return this;
            else if (patternInterface == System.Windows.Automation.Peers.PatternInterface.Selection)
                return this;
            else
                return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Members not handled here are answered by the parent tab's pane area peer.
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer GetUnderlyingPeer()
        {
            return this._parent.PaneAreaPeer;
        }

        /// <summary>
        /// Enabled state mirrors the parent peer; with no parent the grid counts as disabled.
        /// </summary>
        protected override bool IsEnabledCore()
        {
            System.Windows.Automation.Peers.AutomationPeer parent = this.GetParent();
            return parent != null ? parent.IsEnabled() : false;
        }

        internal Worksheet Worksheet
        {
            get
            {
                return this._parent.Worksheet;
            }
        }
        
        #endregion // Private / Internal members

        #region Internal Methods

        /// <summary>
        /// Removes the listeners from the regions of the parent's current pane. The Pane setter
        /// calls this before replacing _pane, so these are the same regions the constructor
        /// registered on.
        /// </summary>
        internal void Dispose()
        {
            var pane = this._parent.Pane;
            if (pane != null)
            {
                Synetors.Controls.Grids.SpreadsheetUtilities.RemoveListener(pane.ColumnScrollRegion, this._listener);
                Synetors.Controls.Grids.SpreadsheetUtilities.RemoveListener(pane.RowScrollRegion, this._listener);
            }
        }

        #endregion // Internal Methods

        #region Private Methods

        /// <summary>
        /// Coalesces bursts of selection changes into one dispatcher callback. Further calls while
        /// an operation is pending are ignored.
        /// </summary>
        private void OnSelectionChangedAsync()
        {
            if (this._dirtySelectionOperation == null)
                this._dirtySelectionOperation = this.Dispatcher.BeginInvoke(new Action(OnSelectionChanged));
        }

        private void OnSelectionChanged()
        {
            // Cleared before raising, so a change that arrives during or after the event schedules
            // a new notification.
            this._dirtySelectionOperation = null;
            this.RaiseAutomationEvent(System.Windows.Automation.Peers.AutomationEvents.SelectionPatternOnInvalidated);
        }

        /// <summary>
        /// Routes listener notifications by their sender. A collection change on a row or column
        /// item-position list updates that count and invalidates the children. A collection change
        /// on a cell-range collection schedules a selection invalidation. An ActiveSelection
        /// property change on a scroll region does the same. Everything else is ignored.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                var pane = this._parent.Pane;
                if (pane != null)
                {
                    if (sender is IEnumerable<WorksheetItemPosition>)
                    {
                        // Reference comparison decides whether the changed list belongs to the
                        // column or the row scroll region.
                        if (sender == pane.ColumnScrollRegion.ItemPositions)
                            this.UpdateCount(System.Windows.Automation.GridPatternIdentifiers.ColumnCountProperty, ref this._lastColCount, pane.ColumnScrollRegion.ItemPositions.Count);
                        else if (sender == pane.RowScrollRegion.ItemPositions)
                            this.UpdateCount(System.Windows.Automation.GridPatternIdentifiers.RowCountProperty, ref this._lastRowCount, pane.RowScrollRegion.ItemPositions.Count);

                        AutomationPeerHelper.InvalidateChildren(this);
                    }
                    else if (sender is IEnumerable<SpreadsheetCellRange>)
                    {
                        this.OnSelectionChangedAsync();
                    }
                }
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                switch (property)
                {
                    case "ActiveSelection":
                        this.OnSelectionChangedAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// A static target for the listener's callback; it only forwards to the instance handler.
        /// </summary>
        private static void OnSubObjectPropertyChanged(WorksheetGridAutomationPeer panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        /// <summary>
        /// Raises a change only after a client has read the count, which leaves lastCount non-null,
        /// and only when the value differs. Example: lastCount 10 and newCount 12 raises old 10 and
        /// new 12, then stores 12. While lastCount is null, nothing is raised or stored.
        /// </summary>
        private void UpdateCount(System.Windows.Automation.AutomationProperty property, ref int? lastCount, int newCount)
        {
            if (lastCount != null && newCount != lastCount.Value)
            {
                int oldValue = lastCount.Value;
                lastCount = newCount;
                this.RaisePropertyChangedEvent(property, oldValue, newCount);
            }
        }

        #endregion // Private Methods

        #region Interface Members

        #region IGridProvider Members

        /// <summary>
        /// Returns 0 without a pane. It records the value it returns so that UpdateCount can report
        /// later changes relative to what clients last saw.
        /// </summary>
        int System.Windows.Automation.Provider.IGridProvider.ColumnCount
        {
            get
            {
                int result = 0;
                if (this._parent.Pane != null)
                    result = this._parent.Pane.ColumnScrollRegion.ItemPositions.Count;

                this._lastColCount = result;
                return result;
            }
        }

        /// <summary>
        /// GetChildren is called first because _cellPeers is filled only by GetChildrenCore. The
        /// first peer whose range contains the cell is returned, so a merged cell's peer answers
        /// for every cell it covers; otherwise the result is null.
        /// </summary>
        System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.IGridProvider.GetItem(int row, int column)
        {
            var pane = this._parent.Pane;
            if (pane != null)
            {
                this.GetChildren();
                foreach (var peer in this._cellPeers)
                {
                    if (peer.Cell.Contains(row, column))
                        return base.ProviderFromPeer(peer);
                }
            }

            return null;
        }

        /// <summary>
        /// Works like ColumnCount but for the row scroll region, seeding _lastRowCount for later
        /// RowCountProperty events.
        /// </summary>
        int System.Windows.Automation.Provider.IGridProvider.RowCount
        {
            get
            {
                int result = 0;
                if (this._parent.Pane != null)
                    result = this._parent.Pane.RowScrollRegion.ItemPositions.Count;

                this._lastRowCount = result;
                return result;
            }
        }

        #endregion

        #region ISelectionProvider Members

        bool System.Windows.Automation.Provider.ISelectionProvider.CanSelectMultiple
        {
            get { return true; }
        }

        /// <summary>
        /// Returns providers for every cell peer whose range intersects the active selection. It
        /// returns null, not an empty array, when there is no pane or nothing intersects.
        /// </summary>
        System.Windows.Automation.Provider.IRawElementProviderSimple[] System.Windows.Automation.Provider.ISelectionProvider.GetSelection()
        {
            var pane = this._parent.Pane;
            if (pane != null)
            {
                var selection = pane.ActiveSelection;

                var result = new List<System.Windows.Automation.Provider.IRawElementProviderSimple>();
                this.GetChildren();
                foreach (var peer in this._cellPeers)
                {
                    var cell = peer.Cell;
                    if (selection.IntersectsWith(cell))
                        result.Add(base.ProviderFromPeer(peer));
                }

                if (result.Count > 0)
                    return result.ToArray();
            }

            return null;
        }

        bool System.Windows.Automation.Provider.ISelectionProvider.IsSelectionRequired
        {
            get { return false; }
        }

        #endregion

        #endregion // Interface Members
    }

    /// <summary>
    /// Automation peer for one worksheet tab. It counts as selected exactly when a pane is
    /// assigned, and its only added child is the grid peer for that pane.
    /// </summary>
    internal class WorksheetTabItemAutomationPeer : AutomationPeerProxy, System.Windows.Automation.Provider.ISelectionItemProvider
    {
        #region Private / Internal members

        /// <summary>
        /// The SpreadsheetPane associated with this view.
        /// </summary>
        private Synetors.Controls.Grids.SpreadsheetPane _pane;
        /// <summary>
        /// The worksheet this tab represents. Its Workbook is checked against the spreadsheet's in
        /// Select, and its Name is the fallback automation name.
        /// </summary>
        internal readonly Synetors.Documents.Excel.Worksheet Worksheet;
        /// <summary>
        /// Wraps the pane area element; the grid peer walks up from its owner to find the
        /// XamSpreadsheet.
        /// </summary>
        internal readonly System.Windows.Automation.Peers.FrameworkElementAutomationPeer PaneAreaPeer;
        private WorksheetGridAutomationPeer _gridPeer;
        /// <summary>
        /// Created lazily, either by GetPattern or by the Pane setter, and then reused for the life
        /// of this peer.
        /// </summary>
        private ScrollInfoAutomationProvider _scrollProvider;

        /// <summary>
        /// The layout panel peer that contains this tab; it is reported as the SelectionContainer.
        /// </summary>
        internal readonly SpreadsheetLayoutPanelAutomationPeer Parent;

        internal WorksheetTabItemAutomationPeer(SpreadsheetLayoutPanelAutomationPeer parent, Synetors.Documents.Excel.Worksheet worksheet, FrameworkElement paneAreaElement)
        {
            this.Parent = parent;
            this.PaneAreaPeer = new System.Windows.Automation.Peers.FrameworkElementAutomationPeer(paneAreaElement);
            this.Worksheet = worksheet;
        }

        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.TabItem;
        }

        /// <summary>
        /// The grid peer is appended only while a pane is assigned.
        /// </summary>
        protected override List<System.Windows.Automation.Peers.AutomationPeer> GetChildrenCore()
        {
            List<System.Windows.Automation.Peers.AutomationPeer> result = base.GetChildrenCore();

            if (result == null)
                result = new List<System.Windows.Automation.Peers.AutomationPeer>();

            if (this._gridPeer != null)
                result.Add(this._gridPeer);

            return result;
        }

        protected override string GetClassNameCore()
        {
            return "Worksheet";
        }

        /// <summary>
        /// An explicitly set automation name wins; otherwise the worksheet's name is used.
        /// </summary>
        protected override string GetNameCore()
        {
            string result = base.GetNameCore();

            if (string.IsNullOrEmpty(result))
                result = this.Worksheet.Name;

            return result;
        }

        public override object GetPattern(System.Windows.Automation.Peers.PatternInterface patternInterface)
        {
            // Every Scroll pattern request returns the same scroll provider instance, which the
            // Pane setter keeps pointed at the current pane's scroll infos.
            if (patternInterface == System.Windows.Automation.Peers.PatternInterface.Scroll)
            {
                if (this._scrollProvider == null)
                    this._scrollProvider = new ScrollInfoAutomationProvider(this);
                return this._scrollProvider;
            }
            else if (patternInterface == System.Windows.Automation.Peers.PatternInterface.SelectionItem)
                return this;
            else
                return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Without a pane there is no underlying peer to delegate to.
        /// </summary>
        protected override System.Windows.Automation.Peers.AutomationPeer GetUnderlyingPeer()
        {
            if (this._pane == null)
                return null;

            return this.PaneAreaPeer;
        }

        protected override bool IsEnabledCore()
        {
            System.Windows.Automation.Peers.AutomationPeer parent = this.GetParent();
            return parent != null ? parent.IsEnabled() : false;
        }

        /// <summary>
        /// Order matters in the setter. The old grid peer is disposed while _pane still holds the
        /// old pane, so its listeners leave the old scroll regions. The new grid peer is built only
        /// after _pane is assigned, because its constructor reads Pane.
        /// </summary>
        internal SpreadsheetPane Pane
        {
            get { return this._pane; }
            set
            {
                if (value != this._pane)
                {
                    var oldPane = this._pane;

                    if (this._gridPeer != null)
                        this._gridPeer.Dispose();

                    this._gridPeer = null;
                    this._pane = value;
                    if (this._pane != null)
                    {
                        this._gridPeer = new WorksheetGridAutomationPeer(this);

                        // Records whether the scroll provider already existed, and passes that to
                        // Initialize as its third argument.
                        bool initialized = this._scrollProvider != null;
                        if (this._scrollProvider == null)
                            this._scrollProvider = new ScrollInfoAutomationProvider(this);

                        this._scrollProvider.Initialize(this._pane.ColumnScrollRegion.ScrollInfo, this._pane.RowScrollRegion.ScrollInfo, initialized);
                    }
                    else
                        _scrollProvider.Initialize(null, null, true);

                    this.InvalidatePeer();

                    AutomationPeerHelper.InvalidateChildren(this);

                    // IsSelected is raised only when the tab goes from having no pane to having
                    // one, or the reverse, and only if the peer has a parent. Example: a change
                    // from null to a pane raises false to true.
                    if ((this._pane == null) != (oldPane == null) && this.GetParent() != null)
                    {
                        bool value2 = this._pane != null;
                        this.RaisePropertyChangedEvent(System.Windows.Automation.SelectionItemPatternIdentifiers.IsSelectedProperty, !value2, value2);
                    }
                }
            }
        }
        #endregion // Private / Internal members

        #region Interface Members

        #region ISelectionItemProvider Members

        /// <summary>
        /// Adding to the selection behaves the same as Select.
        /// </summary>
        void System.Windows.Automation.Provider.ISelectionItemProvider.AddToSelection()
        {
            ((System.Windows.Automation.Provider.ISelectionItemProvider)this).Select();
        }

        bool System.Windows.Automation.Provider.ISelectionItemProvider.IsSelected
        {
            get { return this._pane != null; }
        }

        /// <summary>
        /// Deselecting is never allowed. A disabled element throws ElementNotEnabledException;
        /// otherwise InvalidOperationException is thrown.
        /// </summary>
        void System.Windows.Automation.Provider.ISelectionItemProvider.RemoveFromSelection()
        {
            if (!this.IsEnabled())
                throw new System.Windows.Automation.ElementNotEnabledException();

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Selects the tab by making its worksheet the spreadsheet's ActiveWorksheet. It throws if
        /// no spreadsheet ancestor is found, the spreadsheet has no workbook, or the worksheet
        /// belongs to a different workbook.
        /// </summary>
        void System.Windows.Automation.Provider.ISelectionItemProvider.Select()
        {
            if (!this.IsEnabled())
                throw new System.Windows.Automation.ElementNotEnabledException();

            XamSpreadsheet ownerSpreadsheet = PresentationUtilities.GetVisualAncestor<XamSpreadsheet>(this.Parent.Owner);
            if (ownerSpreadsheet == null || ownerSpreadsheet.Workbook == null || this.Worksheet.Workbook != ownerSpreadsheet.Workbook)
                throw new InvalidOperationException();

            ownerSpreadsheet.ActiveWorksheet = this.Worksheet;
        }

        /// <summary>
        /// The containing layout panel peer serves as the selection container.
        /// </summary>
        System.Windows.Automation.Provider.IRawElementProviderSimple System.Windows.Automation.Provider.ISelectionItemProvider.SelectionContainer
        {
            get { return base.ProviderFromPeer(this.Parent); }
        }

        #endregion

        #endregion // Interface Members

    }

    #endregion // Provider classes

    /// <summary>
    /// Top-level automation peer for the XamSpreadsheet control. It reports a Custom control type
    /// and the class name XamSpreadsheet.
    /// </summary>
    public class XamSpreadsheetAutomationPeer : System.Windows.Automation.Peers.FrameworkElementAutomationPeer
    {
        #region Constructor

        public XamSpreadsheetAutomationPeer(XamSpreadsheet owner):base(owner)
		{
		}
        
        #endregion

        #region Methods

            #region PublicMethods
        
        protected override System.Windows.Automation.Peers.AutomationControlType GetAutomationControlTypeCore()
        {
            return System.Windows.Automation.Peers.AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return "XamSpreadsheet";
        }
        #endregion
        #endregion
    }
}
