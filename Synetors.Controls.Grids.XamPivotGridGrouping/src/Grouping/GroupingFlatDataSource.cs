/*
 * Runs a flat-data pivot source with an extra row-groups area and remainder (rollup) totals for
 * column hierarchies. RowsGroups and Rows are mirrored into one RowsCollection, groups first, and
 * every query state puts the groups ahead of the rows. Before the base background build runs,
 * BuildDataInternal posts hierarchy merging to the worker's synchronization context and waits for
 * it. Merging replaces an enabled area with a single merged filter view model from
 * GroupingFlatDataModelProvider. When a result arrives, OnResultChanged copies null-member child
 * columns into their parent totals and drops those child columns; permission prompts go out
 * through QueryUserPermission and come back through AcceptAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using System.Data;

using Synetors;

using Synetors.Olap;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Data.Native;


using Synetors.Olap.FlatData;
using Synetors.Olap.FlatData.Base;
using Synetors.Olap.FlatData.Advanced;

using Synetors.Olap.Core;

using Synetors.Olap.Helpers;

using Synetors.Olap.Schema.Base;
using Synetors.Olap.Utilities;
using ExecutionContext = Synetors.Olap.ExecutionContext;

namespace Synetors.Controls.Grids.Grouping
{
    /// <summary>
    /// Adds a row-groups area, hierarchy merging and remainder totals on top of FlatDataSource; row
    /// groups always sit in front of the ordinary rows wherever the two are combined.
    /// </summary>
    public class GroupingFlatDataSource : FlatDataSource
    {
        #region Constants
        /// <summary>
        /// Request identifiers that AcceptAction matches on to decide what an accepted or declined
        /// prompt does.
        /// </summary>
        protected const string WaitMergeColumnsPermissionActionId = "WaitMergeColumnsPermission";
        protected const string WaitAllowReminderSummariesPermissionActionId = "WaitAllowReminderSummariesPermission";
        protected const string WaitAddColumnPermissionActionId = "WaitAddColumnPermission";
        #endregion Constants


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupingFlatDataSource"/> class.
        /// </summary>
        public GroupingFlatDataSource()
            : base()
        {
            // RowsGroups is built on the Columns collection's unique group, while the combined
            // RowsCollection below gets a new group of its own.
            this._rowsGroups = new AreaItemsCollection(this.Columns.UniqueGroup);

            this._rowsCollection = new AreaItemsCollection(new UniqueItemsCollectionsGroup<AreaItemsCollection>());


            // These subscriptions are made once on instances that are never replaced (the
            // RowsGroups setter only copies InitialValue), so they stay valid for the object's
            // lifetime.
            this.RowsGroups.CollectionChanged += 
                new NotifyCollectionChangedEventHandler(this.OnRowsGroupsChanged);

            this.RowsCollection.CollectionChanged += 
                new NotifyCollectionChangedEventHandler(this.OnRowsCollectionChanged);

            // Goes through the property setter; with fewer than two columns it takes the
            // RefreshGrid branch rather than raising a permission prompt.
            this.AllowRemainderTotalForColumns = true;

            // CollectionChanging fires before an add is applied, which lets
            // Columns_CollectionChanging cancel the add and ask the user first.
            this.Columns.CollectionChanging += Columns_CollectionChanging;

            this.AreaFieldSettings = new AreaFieldSettingsEx();
        }
        #endregion Constructors

        #region Internal properties
        /// <summary>
        /// Set by MergeAreaHierarchies and null until a merge of the matching area has produced a
        /// hierarchy with levels.
        /// </summary>
        public IFilterViewModel MergedRowsFilterViewModel { get; private set; }

        public IFilterViewModel MergedRowsGroupsFilterViewModel { get; private set; }

        public IFilterViewModel MergedColumnsFilterViewModel { get; private set; }
        #endregion Internal properties

        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        protected AreaItemsCollection RowsCollection
        {
            get { return _rowsCollection; }
        }


        /// <summary>
        /// Rows sit after the row groups in RowsCollection, so UpdateRowCollection is told to
        /// offset indices by the current group count.
        /// </summary>
        protected override void OnRowsChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnRowsChanged(args);
            this.UpdateRowCollection(args, true);
        }
        private void OnRowsGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Row groups occupy the front of RowsCollection, so their indices are mirrored with no
            // offset.
            this.OnRowsGroupsChanged(e);

            this.UpdateRowCollection(e, false);
        }
        protected virtual void OnRowsGroupsChanged(NotifyCollectionChangedEventArgs e)
        {
        }

        private void OnRowsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // No AxisChanged work is queued while pivoting or for a Reset; the virtual hook below
            // still runs in every case.
            if (!this.IsPivoting && e.Action != NotifyCollectionChangedAction.Reset)
            {
                this.UpdateMeasureListViewModel(false);
                // The work is tagged with "RowsCollection" so its consumer can tell which area
                // changed.
                Work work = new Work("AxisChanged");
                work.UserData = "RowsCollection";
                this.EnqueueWork(work);

            }

            this.OnRowsCollectionChanged(e);
        }
        protected virtual void OnRowsCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
        }

        private AreaItemsCollection _rowsGroups;
        private AreaItemsCollection _rowsCollection;


        /// <summary>
        /// Mirrors Add and Remove from Rows or RowsGroups into RowsCollection; other actions such
        /// as Replace, Move and Reset are not mirrored. Example: with 2 row groups, adding 2 rows
        /// at row index 1 inserts them at RowsCollection positions 3 and 4.
        /// </summary>
        private void UpdateRowCollection(NotifyCollectionChangedEventArgs e, bool rowsChanged)
        {
            int groupsCount = 0;
            if (rowsChanged)
                groupsCount = this.RowsGroups.Count;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        var args =
                            e.NewItems.Cast<IAreaItemViewModel>();
                        // Each added item goes one slot after the previous one, so the block keeps
                        // its order in the combined collection.
                        int index = e.NewStartingIndex + groupsCount;
                        foreach (var arg in args)
                        {
                            this.RowsCollection.Insert(index, arg);
                            index += 1;
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        // Example: with 2 groups, removing 3 rows starting at row index 0 calls
                        // RemoveAt(2) three times.
                        int index = e.OldStartingIndex + groupsCount;
                        for (int i = 0; i < e.OldItems.Count; i++)
                        {
                            // Removing at the same index repeatedly takes each following item of
                            // the removed range as the items shift down.
                            this.RowsCollection.RemoveAt(index);
                        }

                        break;
                    }
            }
        }

        #region Public Events
        /// <summary>
        /// Raised for prompts that need user consent; a handler that sets Handled takes charge of
        /// calling the supplied callback, otherwise the prompt is accepted automatically.
        /// </summary>
        public event EventHandler<QueryUserPermissionEventArgs> QueryUserPermission;
        #endregion Public Events



        #region Public properties
        private bool _useZerosOnEmptyTotals;

        /// <summary>
        /// Controls whether GenerateRollupResult writes zero cells instead of empty ones in parent
        /// totals; only a real change refreshes the grid and raises PropertyChanged.
        /// </summary>
        public bool UseZerosOnEmptyTotals
        {
            get { return _useZerosOnEmptyTotals; }
            set
            {
                if (_useZerosOnEmptyTotals != value)
                {
                    _useZerosOnEmptyTotals = value;
                    this.RefreshGrid();
                    this.OnPropertyChanged("UseZerosOnEmptyTotals");
                }
            }
        }

        private bool _allowReminderTotalForColumns;

        /// <summary>
        /// Turning this on while more than one column hierarchy is placed asks to merge the
        /// columns, because remainder totals are computed for a single column hierarchy. If the
        /// prompt is unhandled, AcceptAction(true) enables column merging and refreshes; if a
        /// handler answers false, the second request sets the field back to false and raises
        /// PropertyChanged again.
        /// </summary>
        public bool AllowRemainderTotalForColumns
        {
            get { return _allowReminderTotalForColumns; }
            set
            {
                if (_allowReminderTotalForColumns != value)
                {
                    // The field is updated before PropertyChanged so listeners read the new value.
                    _allowReminderTotalForColumns = value;
                    this.OnPropertyChanged("AllowRemainderTotalForColumns");
                    if (value && this.Columns.Count > 1)
                    {
                        string warningText = "Cannot apply rollup summaries for multiple columns.\n";
                        warningText += "Do you want to merge column hierarchies?";

                        var requestMergeColumnsPermission = new UserPermissionRequest(WaitMergeColumnsPermissionActionId, null);
                        // The true detail on this request is not read by AcceptAction; only the
                        // accept flag decides the new field value.
                        var requestAllowReminderSummaries = new UserPermissionRequest(WaitAllowReminderSummariesPermissionActionId, true);

                        var userPermissionRequestsColl = new UserPermissionRequest[] { requestMergeColumnsPermission, requestAllowReminderSummaries };

                        var args =
                            new QueryUserPermissionEventArgs(userPermissionRequestsColl, AcceptAction, warningText);

                        this.OnQueryUserPermission(args);

                        if (!args.Handled)
                        {
                            AcceptAction(true, userPermissionRequestsColl);
                        }
                    }
                    else
                    {
                        this.RefreshGrid();
                    }
                }
            }
        }


        /// <summary>
        /// Pairs a parent total column (TargetIndex) with the column of its null-named child
        /// (SourceIndex), or with -1 when that parent has no null child.
        /// </summary>
        private struct ExpandedCellInfo
        {
            public int TargetIndex { get; set; }
            public int SourceIndex { get; set; }
        }
        #endregion Public events


        #region Public properties
        /// <summary>
        /// Setting this only copies InitialValue into the existing collection, so the handlers
        /// attached in the constructor are kept.
        /// </summary>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection RowsGroups
        {
            get { return this._rowsGroups; }
            set
            {
                this._rowsGroups.InitialValue = value.InitialValue;
            }
        }
        #endregion Public properties

        #region Public properties
        private MergeHierarchySettings _mergeHierarchySettings;

        /// <summary>
        /// Created on first read and tied back to this source through OlapViewModel; a replaced
        /// instance is detached first, and assigning null makes the next read create a fresh one.
        /// </summary>
        public MergeHierarchySettings MergeHierarchySettings
        {
            get
            {
                if (_mergeHierarchySettings == null)
                {
                    _mergeHierarchySettings = new MergeHierarchySettings();
                    _mergeHierarchySettings.OlapViewModel = this;
                }

                return _mergeHierarchySettings;
            }
            set
            {
                if (_mergeHierarchySettings != value)
                {
                    if (_mergeHierarchySettings != null)
                    {
                        _mergeHierarchySettings.OlapViewModel = null;
                    }

                    _mergeHierarchySettings = value;

                    if (_mergeHierarchySettings != null)
                    {
                        _mergeHierarchySettings.OlapViewModel = this;
                    }
                    this.OnPropertyChanged("MergeHierarchySettings");
                }
            }
        }

        /// <summary>
        /// Pivots the grid.
        /// </summary>
        public override void PivotGrid()
        {
            // Pivoting is skipped entirely while any row groups are placed.
            if (this.RowsGroups.Count > 0)
                return;

            base.PivotGrid();
        }

        protected virtual void OnQueryUserPermission(QueryUserPermissionEventArgs args)
        {
            // Copying the delegate to a local avoids calling a handler list that changes between
            // the null check and the call.
            var action = QueryUserPermission;
            if (action != null)
            {
                action(this, args);
            }
        }

        /// <summary>
        /// Applies one accept or decline answer to every request in the array, in array order, and
        /// refreshes once at the end if a request asked for it.
        /// </summary>
        protected virtual void AcceptAction(bool isActionAccepted, UserPermissionRequest[] requestDetails)
        {
            bool RefreshGrid = false;

            foreach (var request in requestDetails)
            {
                switch (request.ActionId)
                {
                    case WaitMergeColumnsPermissionActionId:
                        {
                            // Continue inside the switch skips to the next request, so a declined
                            // merge changes nothing.
                            if (!isActionAccepted)
                                continue;

                            this.MergeHierarchySettings.AllowMergeOfColumns = true;
                            RefreshGrid = true;
                        }
                        break;
                    case WaitAllowReminderSummariesPermissionActionId:
                        {
                            // The field is written directly instead of through the property so no
                            // second permission prompt is raised.
                            if (this._allowReminderTotalForColumns == isActionAccepted)
                                continue;

                            this._allowReminderTotalForColumns = isActionAccepted;
                            this.OnPropertyChanged("AllowRemainderTotalForColumns");
                        }
                        break;
                    case WaitAddColumnPermissionActionId:
                        {
                            if (isActionAccepted)
                            {
                                // Re-adding passes Columns_CollectionChanging without a prompt
                                // because the merge request earlier in the same array has already
                                // turned AllowMergeOfColumns on.
                                this.Columns.Add((IAreaItemViewModel)request.ActionDetails);
                                // Because the merge request comes first in the array built by
                                // Columns_CollectionChanging, clearing the flag here cancels the
                                // refresh that request asked for.
                                RefreshGrid = false;
                            }
                        }
                        break;
                }
            }

            if (RefreshGrid)
            {
                this.RefreshGrid();
            }
        }

        /// <summary>
        /// Runs on the background worker; merging is posted to the worker's AsyncOperation context
        /// and the worker blocks on the event until that delegate signals, so the base build always
        /// sees the merged areas.
        /// </summary>
        protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
        {
            // The argument is the state built by GetDataSourceState, which is the subclass
            // carrying RowsGroups.
            DataSourceState dataSourceState = (DataSourceState)e.Argument;

            ManualResetEvent waitHandle = new ManualResetEvent(false);
            backgroundWorker.AsyncOperation.Post(delegate(object state)
            {
                // Areas are merged in the order columns, rows, row groups, each only when its
                // merge setting is on.
                if (this.MergeHierarchySettings.AllowMergeOfColumns)
                {
                    MergeAreaHierarchies(dataSourceState, GroupingFlatDataModelProvider.MergeContext.Columns);
                }

                if (this.MergeHierarchySettings.AllowMergeOfRows)
                {
                    MergeAreaHierarchies(dataSourceState, GroupingFlatDataModelProvider.MergeContext.Rows);
                }

                if (this.MergeHierarchySettings.AllowMergeOfRowsGroups)
                {
                    MergeAreaHierarchies(dataSourceState, GroupingFlatDataModelProvider.MergeContext.RowsGroups);
                }


                // The event arrives as the post state, so the delegate signals the same handle the
                // worker waits on.
                ManualResetEvent _waitHandle = (ManualResetEvent)state;
                _waitHandle.Set();
            }, waitHandle);
            waitHandle.WaitOne();

            base.BuildDataInternal(backgroundWorker, e);
        }

        /// <summary>
        /// Rewrites a successful result so parents show their remainder totals; with the feature
        /// off, an error or a cancellation, the arguments pass through unchanged.
        /// </summary>
        protected override void OnResultChanged(ResultChangedEventArgs args)
        {
            if (!this.AllowRemainderTotalForColumns || args.Error != null || args.Cancelled)
            {
                base.OnResultChanged(args);
                return;

            }

            IResult result = args.Result;

            IList<ExpandedCellInfo> columnsCellsInfo = new List<ExpandedCellInfo>();

            // Pending positions are registered first so the root index info walked below is
            // complete.
            if (result.ColumnAxis.TupleResolver.HasUnregisterdPositions)
            {
                result.ColumnAxis.TupleResolver.CompleteRegisterPositions();
            }

            GetAxisNullMembersCellsInfo(result.ColumnAxis.TupleResolver.RootTupleIndexInfo, args.SourceState.Columns, columnsCellsInfo);

            // No parent in the column axis had children at the walked levels, so there is nothing
            // to roll up.
            if (columnsCellsInfo.Count == 0)
            {
                base.OnResultChanged(args);
                return;
            }

            IResult newRes = GenerateRollupResult(result, columnsCellsInfo);

            // Result is assigned before the base handler runs so listeners read the rewritten
            // result.
            this.Result = newRes;

            ResultChangedEventArgs eventArgs =
                new ResultChangedEventArgs(newRes,
                    args.SourceState, args.Error, args.Cancelled, newRes);

            base.OnResultChanged(eventArgs);
        }

        /// <summary>
        /// Builds the query state with row groups in front of rows. For a null work item or a
        /// switch that also expands or collapses, areas come from GetContextAreaItems and
        /// GetRowsGroups, which yield merged view models when merging is on; otherwise the base
        /// state is used and the unmerged RowsGroups are prefixed.
        /// </summary>
        protected override Synetors.Olap.DataSourceBase.DataSourceState GetDataSourceState(Work work)
        {
            SwitchAxisMemberResult switchAxisMemberResult = null;

            if (work != null && work.Identity == "SwitchMember")
            {
                // SwitchMember work carries an object array whose second element is the switch
                // result.
                var args = (object[])work.UserData;
                switchAxisMemberResult = (SwitchAxisMemberResult)args[1];
            }

            if (work == null || 
                (switchAxisMemberResult != null && 
                    (switchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.SwitchAndExpand ||
                        switchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.SwitchAndCollapse)))
            {
                var rows = GetContextAreaItems(ExecutionContext.RowsContext);
                var columns = GetContextAreaItems(ExecutionContext.Columns);
                var rowsGroups = GetRowsGroups();
                // Groups go first, matching the order UpdateRowCollection keeps and the Except
                // that MergeAreaHierarchies uses to recover plain rows.
                rows =
                    rowsGroups.Concat(rows).ToList();
                return
                    new DataSourceState(rows, rowsGroups, columns, this.Filters, this.Measures, this.MeasureListIndex,
                        this.MeasureListLocation, this.RawResult, switchAxisMemberResult);
            }

            IList<IAreaItemViewModel> rowsGroups_ = RowsGroups;
            var ds = base.GetDataSourceState(work);
            return
                new DataSourceState(rowsGroups_.Concat(ds.Rows).ToList(), rowsGroups_, ds.Columns, ds.Filters, ds.Measures, ds.MeasureListIndex,
                    ds.MeasureListLocation, ds.RawResult, switchAxisMemberResult);
        }
        protected override void OnCubeChanged()
        {
            // SkipRefreshGrid keeps the clear from refreshing on its own; it is restored before
            // the base handles the cube change.
            this.SkipRefreshGrid = true;
            if (this.RowsGroups.Count > 0)
                this.RowsGroups.Clear();

            this.SkipRefreshGrid = false;
            base.OnCubeChanged();
        }

        protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
            base.UpdateHierarchiesCollection(hierarchiesCollection);

            // Whenever rows are refreshed the row groups are refreshed as well.
            if (hierarchiesCollection == this.Rows)
            {
                base.UpdateHierarchiesCollection(this.RowsGroups);
            }
        }

        protected override IFilterMember FindFilterMember(ExecutionContext executionContext, IMember tupleMember)
        {
            // With merged row groups the row axis was queried as merged groups plus rows, so
            // members are looked up in that same combined list.
            if (executionContext == ExecutionContext.RowsContext && this.MergeHierarchySettings.AllowMergeOfRowsGroups && this.RowsGroups.Count > 0)
            {
                IList<IAreaItemViewModel> rowsGroups = GetRowsGroups();
                IList<IAreaItemViewModel> rows = GetContextAreaItems(ExecutionContext.RowsContext);
                IList<IAreaItemViewModel> areaItems = rowsGroups.Concat(rows).ToList();
                return base.FindFilterMember(tupleMember, areaItems);
            }

            return base.FindFilterMember(executionContext, tupleMember);
        }

        /// <summary>
        /// With merging on, the area collapses into a single merged view model, joined by the
        /// measure list when several measures are placed in that area. An empty area gives an
        /// empty list.
        /// </summary>
        protected override IList<IAreaItemViewModel> GetContextAreaItems(ExecutionContext executionContext)
        {
            if (executionContext == ExecutionContext.RowsContext)
            {
                if (this.MergeHierarchySettings.AllowMergeOfRows)
                {
                    // A single merged item stands for all rows; with a measure list the index
                    // picks its side, 0 putting it before the merged item and 1 after it.
                    IList<IAreaItemViewModel> rows = new List<IAreaItemViewModel>();
                    if (this.Rows.Count > 0)
                    {
                        if (this.Rows.Count > 1)
                        {
                            rows.Add(this.MergedRowsFilterViewModel);
                            if (this.Measures.Count > 1 && this.MeasureListLocation == MeasureListLocation.Rows)
                            {
                                rows.Insert(this.MeasureListIndex, this.MeasureListViewModel);
                            }
                        }
                        else if (this.Measures.Count > 1 && this.MeasureListLocation == MeasureListLocation.Rows)
                        {
                            rows.Add(this.MergedRowsFilterViewModel);
                            rows.Insert(this.MeasureListIndex, this.MeasureListViewModel);
                        }
                        else
                        {
                            rows.Add(this.MergedRowsFilterViewModel);
                        }
                    }

                    return rows;
                }

                return base.GetContextAreaItems(executionContext);
            }

            if (this.MergeHierarchySettings.AllowMergeOfColumns)
            {
                IList<IAreaItemViewModel> columns = new List<IAreaItemViewModel>();
                if (this.Columns.Count > 0)
                {
                    if (this.Columns.Count > 1)
                    {
                        columns.Add(this.MergedColumnsFilterViewModel);
                        if (this.Measures.Count > 1 && this.MeasureListLocation == MeasureListLocation.Columns)
                        {
                            columns.Insert(this.MeasureListIndex, this.MeasureListViewModel);
                        }
                    }
                    else if (this.Measures.Count > 1 && this.MeasureListLocation == MeasureListLocation.Columns)
                    {
                        columns.Add(this.MergedColumnsFilterViewModel);
                        columns.Insert(this.MeasureListIndex, this.MeasureListViewModel);
                    }
                    else
                    {
                        columns.Add(this.MergedColumnsFilterViewModel);
                    }
                }

                return columns;
            }

            return base.GetContextAreaItems(executionContext);
        }


        protected override int GetMeasureListIndex()
        {
            // With a merged area only two places exist for the measure list, so the index is 0 in
            // front or 1 behind, taken from the settings flag.
            if (this.MergeHierarchySettings.AllowMergeOfColumns && this.MeasureListLocation == MeasureListLocation.Columns && this.Columns.Count > 1)
            {
                return (this.MergeHierarchySettings.MeasureListInFrontOfColumns) ? 0 : 1;
            }

            if (this.MergeHierarchySettings.AllowMergeOfRows && this.MeasureListLocation == MeasureListLocation.Rows && this.Rows.Count > 0)
            {
                return (this.MergeHierarchySettings.MeasureListInFrontOfRows) ? 0 : 1;
            }

            return base.GetMeasureListIndex();
        }

        /// <summary>
        /// Maps a requested index back onto the merged settings: 0 means in front and the last
        /// position (Count - 1) means behind, while a middle index leaves the setting unchanged.
        /// Example: with 3 columns, index 2 sets behind and index 1 changes nothing. The base call
        /// runs in every case.
        /// </summary>
        protected override void SetMeasureListIndex(int index)
        {
            if (this.MergeHierarchySettings.AllowMergeOfColumns && this.MeasureListLocation == MeasureListLocation.Columns && this.Columns.Count > 1)
            {
                if (index == 0)
                    this.MergeHierarchySettings.SetMeasureListInFrontOfColumns(true, false);

                if (index == this.Columns.Count - 1)
                    this.MergeHierarchySettings.SetMeasureListInFrontOfColumns(false, false);
            }

            if (this.MergeHierarchySettings.AllowMergeOfRows && this.MeasureListLocation == MeasureListLocation.Rows && this.Rows.Count > 1)
            {
                if (index == 0)
                    this.MergeHierarchySettings.SetMeasureListInFrontOfRows(true, false);

                if (index == this.Rows.Count - 1)
                    this.MergeHierarchySettings.SetMeasureListInFrontOfRows(false, false);
            }

            base.SetMeasureListIndex(index);
        }
        #endregion Public properties

        /// <summary>
        /// Builds or updates the merged hierarchy for one area and then rewrites the state's area
        /// lists so the query uses the merged view model.
        /// </summary>
        private void MergeAreaHierarchies(DataSourceState dataSourceState, GroupingFlatDataModelProvider.MergeContext mergeContext)
        {
            IList<IAreaItemViewModel> areaItems = null;
            IFilterViewModel filterViewModel = null;

            switch (mergeContext)
            {
                case GroupingFlatDataModelProvider.MergeContext.Rows:
                    // Rows in the state already start with the groups, so Except recovers the
                    // plain rows.
                    areaItems = dataSourceState.Rows.Except(dataSourceState.RowsGroups).ToList();
                    filterViewModel = MergedRowsFilterViewModel;
                    break;
                case GroupingFlatDataModelProvider.MergeContext.RowsGroups:
                    areaItems = dataSourceState.RowsGroups;
                    filterViewModel = MergedRowsGroupsFilterViewModel;
                    break;
                default:
                    areaItems = dataSourceState.Columns;
                    filterViewModel = MergedColumnsFilterViewModel;
                    break;
            }

            // A switch-member request keeps the current merged hierarchy and only refills the
            // lists below.
            if (dataSourceState.SwitchAxisMemberResult == null)
            {
                IHierarchy newHier = null;
                if (filterViewModel != null)
                {
                    newHier = filterViewModel.Hierarchy;
                }

                // With no earlier hierarchy lastIndex stays -1, so a non-negative merge level
                // cannot enter the member-reset branch.
                var lastIndex = -1;

                if (newHier != null)
                {
                    lastIndex = newHier.Levels.Count - 1;

                }

                // The provider receives the current hierarchy by reference and may replace it; a
                // return of -1 is handled as a newly built hierarchy.
                var mergeLevel =
                    ((GroupingFlatDataModelProvider)this.FlatDataProvider).
                        GetMergedHierarchy(areaItems, this.Cube, mergeContext, ref newHier);

                if (newHier != null)
                {
                    if (mergeLevel == -1)
                    {
                        // A new hierarchy without levels leaves the previous merged view model in
                        // place.
                        if (newHier.Levels.Count > 0)
                        {
                            filterViewModel = CreateFilterViewModel(newHier);
                            switch (mergeContext)
                            {
                                case GroupingFlatDataModelProvider.MergeContext.Rows:
                                    MergedRowsFilterViewModel = filterViewModel;
                                    break;
                                case GroupingFlatDataModelProvider.MergeContext.RowsGroups:
                                    MergedRowsGroupsFilterViewModel = filterViewModel;
                                    break;
                                default:
                                    MergedColumnsFilterViewModel = filterViewModel;
                                    break;
                            }
                        }
                    }
                    else if (mergeLevel < lastIndex)
                    {
                        // Otherwise each filter member at the merge level is reset so its children
                        // load again from the changed hierarchy.
                        var level = newHier.Levels[mergeLevel];
                        foreach (var l in level.Members)
                        {
                            var member = filterViewModel.GetFilterMember(l);
                            if (member != null)
                            {
                                // Expansion is read before the reset, the member is collapsed and
                                // marked unloaded, then the saved expansion is put back when the
                                // level is not the last one.
                                var isExpanded = member.IsExpanded;
                                
                                member.ClearFilterMembers();
                                
                                member.IsLoaded = false;
                                
                                member.IsExpanded = false;

                                if (mergeLevel < newHier.Levels.Count - 1)
                                {
                                    member.IsExpanded = isExpanded;
                                }
                            }                        
                        
                        }                        
                    }
                }
            }

            // Plain rows are captured before Rows is cleared below; the row-groups case needs them
            // to rebuild the list.
            var rowsList =
                dataSourceState.Rows.Except(dataSourceState.RowsGroups).ToList();

            //refill reference collections
            IList<IAreaItemViewModel> contextItems;
            switch (mergeContext)
            {
                case GroupingFlatDataModelProvider.MergeContext.Rows:
                    {
                        // This branch runs only with row merging on, so the call returns the
                        // merged rows item, plus the measure list when it belongs there.
                        contextItems = GetContextAreaItems(ExecutionContext.RowsContext);
                        dataSourceState.Rows.Clear();
                        foreach (var item in dataSourceState.RowsGroups.Concat(contextItems))
                            dataSourceState.Rows.Add(item);
                    }
                    break;

                case GroupingFlatDataModelProvider.MergeContext.RowsGroups:
                    {
                        // Here merging of row groups is on, so this yields the single merged
                        // groups item when groups exist.
                        contextItems = GetRowsGroups();
                        dataSourceState.Rows.Clear();
                        foreach (var item in contextItems.Concat(rowsList))
                            dataSourceState.Rows.Add(item);
                    }
                    break;
                default:
                    {
                        contextItems = GetContextAreaItems(ExecutionContext.Columns);
                    }
                    break;
            }

            // The area list picked at the top is replaced by the merged items; for columns and row
            // groups that is the state's own list.
            areaItems.Clear();
            foreach (var item in contextItems)
                areaItems.Add(item);
        }

        /// <summary>
        /// Returns just the merged view model when row-group merging is on and groups exist,
        /// otherwise a copy of RowsGroups.
        /// </summary>
        private IList<IAreaItemViewModel> GetRowsGroups()
        {
                if (this.MergeHierarchySettings.AllowMergeOfRowsGroups && this.RowsGroups.Count > 0)
                {
                    return new List<IAreaItemViewModel>() { this.MergedRowsGroupsFilterViewModel };
                        }

                return RowsGroups.ToList();
        }

        /// <summary>
        /// Works in two passes. First, for every row, the null child's cell is written into the
        /// parent total column in place; a parent with no null child (SourceIndex -1) is emptied
        /// where it held a value. Second, the null child columns are dropped into a new cell array
        /// and column axis; the row axis is reused.
        /// </summary>
        private IResult GenerateRollupResult(IResult sourceResult, IList<ExpandedCellInfo> columnsCellsInfo)
        {
            if (columnsCellsInfo.Count == 0)
            {
                return sourceResult;
            }

            int rowsCount = sourceResult.RowAxis.Tuples.Count;
            int sourceColumnsCount = 0;
            int targetColumnsCount = 0;

            sourceColumnsCount = sourceResult.ColumnAxis.Tuples.Count;

            IList<int> targetIndices = new List<int>();
            foreach (var ci in columnsCellsInfo)
            {
                for (int rw = 0; rw < rowsCount; rw++)
                {
                    if (ci.SourceIndex > -1)
                    {
                        ICell localCell = sourceResult.Cells[rw, ci.SourceIndex];

                        // A missing child value becomes zero only when UseZerosOnEmptyTotals is on
                        // and the parent held a value, reusing the parent's display format.
                        if (localCell == null && this.UseZerosOnEmptyTotals)
                        {
                            var nullOnRootLevelCell = sourceResult.Cells[rw, ci.TargetIndex];

                            if (nullOnRootLevelCell != null)
                            {
                                localCell = new Cell(0, null, nullOnRootLevelCell.DisplayFormat);
                            }
                        }
                        sourceResult.Cells[rw, ci.TargetIndex] = localCell;
                    }
                    else
                    {
                        var nullOnRootLevelCell = sourceResult.Cells[rw, ci.TargetIndex];

                        if (nullOnRootLevelCell != null)
                        {
                            ICell newCell = null;

                            if (this.UseZerosOnEmptyTotals)
                            {
                                newCell = new Cell(0, null, nullOnRootLevelCell.DisplayFormat);
                            }
                            sourceResult.Cells[rw, ci.TargetIndex] = newCell;
                        }
                    }
                }

                    if (ci.SourceIndex > -1)
                    {
                        targetIndices.Add(ci.SourceIndex);
                }
            }

            // Every entry had SourceIndex -1, so only in-place clearing happened and no columns
            // are removed.
            if (targetIndices.Count == 0)
            {
                return sourceResult;
            }

            IList<ITuple> newColumnTuples = new List<ITuple>();

            // Sorted so the copy loop can skip removed columns with a single advancing pointer.
            // Example: 5 columns with removed indices {3, 1} gives {1, 3}, 3 kept columns, and
            // source columns 0, 2, 4.
            targetIndices = targetIndices.OrderBy(i => i).ToList();
            targetColumnsCount = sourceColumnsCount - targetIndices.Count;
            ICell[,] cells = new ICell[rowsCount, targetColumnsCount];

            int tiIndex = 0;
            int tIndex = targetIndices[tiIndex];
            int columnIndex = 0;
            for (int csIndex = 0; csIndex < sourceColumnsCount; csIndex++)
            {
                if (tIndex == csIndex)
                {
                    // After the last removed index tIndex stays behind csIndex, so no later column
                    // matches and all remaining ones are copied.
                    if ((tiIndex = tiIndex + 1) < targetIndices.Count)
                        tIndex = targetIndices[tiIndex];
                }
                else
                {
                    for (int rowIndex = 0; rowIndex < rowsCount; rowIndex++)
                    {
                        cells[rowIndex, columnIndex] = sourceResult.Cells[rowIndex, csIndex];
                    }

                    newColumnTuples.Add(sourceResult.ColumnAxis.Tuples[csIndex]);

                    columnIndex += 1;
                }
            }

            ResultAxis columnAxis = new ResultAxis(newColumnTuples);
            return new Result(sourceResult.RowAxis, columnAxis, cells);
        }

        /// <summary>
        /// An empty area yields nothing; otherwise the walk starts at level 1 of the first area
        /// item's hierarchy, or with no level when it has at most one level.
        /// </summary>
        private void GetAxisNullMembersCellsInfo(TupleIndexInfo rootTupleIndexInfo, IList<IAreaItemViewModel> areaItems, IList<ExpandedCellInfo> columnsCellsInfo)
        {
            if (areaItems.Count > 0)
            {
                IFilterViewModel areaItemViewModel = areaItems[0] as IFilterViewModel;
                FlatLevel fLevel = null;
                if (areaItemViewModel != null && areaItemViewModel.Hierarchy.Levels.Count > 1)
                {
                    fLevel = (FlatLevel)areaItemViewModel.Hierarchy.Levels[1];
                }

                CollectNullMembersCellsInfo(rootTupleIndexInfo, fLevel, areaItems, columnsCellsInfo);

            }
        }

        /// <summary>
        /// Records one ExpandedCellInfo per parent at each level of the current hierarchy: children
        /// at the level's depth are grouped by parent key, and a child whose caption equals the
        /// level's null member name gives the source column. Levels are walked by recursing with
        /// the next level, then each depth-0 child recurses into the next area item's hierarchy.
        /// </summary>
        private void CollectNullMembersCellsInfo(TupleIndexInfo tupleIndexInfo, FlatLevel flatLevel, IList<IAreaItemViewModel> areaItems, IList<ExpandedCellInfo> cellsInfo)
        {
            // Example: a HierarchyDepth of 0 gives depth 1, so the check below looks for
            // areaItems[2].
            var depth = tupleIndexInfo.HierarchyDepth + 1;
            if (flatLevel != null)
            {
                var nullMemberName = flatLevel.LevelDescriptor.NullDataLevelMemberName;

                var childrenGroups =
                    tupleIndexInfo.Values.
                        Where(tii => tii.PositionItemDepth == flatLevel.Depth).OfType<TupleIndexInfo>().GroupBy(tii => tii.ParentKey);

                foreach (var childrenGroup in childrenGroups)
                {
                    var nullMemberTii = tupleIndexInfo.Values.
                                            Where(tii => tii.PositionItemDepth == flatLevel.Depth && tii.PositionItem.Caption == nullMemberName && tii.ParentKey == childrenGroup.Key);

                    var childMember = nullMemberTii.Select(tii => tii.PositionItem).OfType<IMember>().FirstOrDefault();

                    if (childMember == null)
                    {

                        ExpandedCellInfo info = new ExpandedCellInfo();
                        info.SourceIndex = -1;
                        // Parent entries are indexed by the group key to reach the parent's column
                        // index.
                        var tiiParentTii = (TupleIndexInfo)tupleIndexInfo[childrenGroup.Key];
                        info.TargetIndex = tiiParentTii.Index;
                        cellsInfo.Add(info);
                    }
                    else
                    {
                        // The null child's tuple is matched back to its group through the member's
                        // unique name; a missing match records nothing.
                        var notNullMemberTii = childrenGroup.FirstOrDefault(tii => tii.Key == childMember.UniqueName);
                        if (notNullMemberTii != null)
                        {
                            ExpandedCellInfo info = new ExpandedCellInfo();
                            info.SourceIndex = notNullMemberTii.Index;
                            var tiiParentTii = (TupleIndexInfo)tupleIndexInfo[childrenGroup.Key];
                            info.TargetIndex = tiiParentTii.Index;
                            cellsInfo.Add(info);
                        }
                    }
                }

                // Continues with the next deeper level of the same hierarchy while one exists.
                if (flatLevel.Depth + 1 < flatLevel.ParentHierarchy.Levels.Count)
                {
                    var childLevel = (FlatLevel)flatLevel.ParentHierarchy.Levels[flatLevel.Depth + 1];
                    CollectNullMembersCellsInfo(tupleIndexInfo, childLevel, areaItems, cellsInfo);
                }
            }

            if (depth + 1 < areaItems.Count)
            {
                IFilterViewModel areaItemViewModel = areaItems[depth + 1] as IFilterViewModel;
                FlatLevel fLevel = null;
                if (areaItemViewModel != null && areaItemViewModel.Hierarchy.Levels.Count > 1)
                {
                    fLevel = (FlatLevel)areaItemViewModel.Hierarchy.Levels[1];
                }

                foreach (TupleIndexInfo child in tupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == 0))
                {
                    CollectNullMembersCellsInfo(child, fLevel, areaItems, cellsInfo);
                }
            }
        }

        #region Collection changing events
        /// <summary>
        /// Only adds matter: with column merging off, remainder totals on and a column already
        /// placed, the add is cancelled and a prompt offers to merge columns and add the first new
        /// item. Accepting runs AcceptAction, which enables merging and adds the item again.
        /// </summary>
        void Columns_CollectionChanging(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {

                if (!this.MergeHierarchySettings.AllowMergeOfColumns)
                {
                    if (AllowRemainderTotalForColumns)
                    {
                        if (this.Columns.Count > 0)
                        {
                            this.Columns.CancelCollectionChanging = true;


                            string warningText = "Cannot apply rollup summaries for multiple columns.\n";
                            warningText += "Press OK to allow merge columns and continue adding item.\n";
                            warningText += "To cancel item adding press Cancel.";

                            var requestMergeColumnsPermission = new UserPermissionRequest(WaitMergeColumnsPermissionActionId, null);
                            var requestAddColumn = new UserPermissionRequest(WaitAddColumnPermissionActionId, e.NewItems[0]);

                            var userPermissionRequestsColl = new UserPermissionRequest[] { requestMergeColumnsPermission, requestAddColumn };

                            var args =
                                new QueryUserPermissionEventArgs(userPermissionRequestsColl, AcceptAction, warningText);

                            this.OnQueryUserPermission(args);

                            if (!args.Handled)
                            {
                                AcceptAction(true, userPermissionRequestsColl);
                            }
                        }
                    }
                }
            }
        }
        #endregion Collection changing events

        #region DataSourceState
        /// <summary>
        /// Extends the base state with the row-groups area; Rows in states built here already start
        /// with those groups.
        /// </summary>
        public class DataSourceState : Synetors.Olap.DataSourceBase.DataSourceState
        {
            public DataSourceState(IList<IAreaItemViewModel> rows, IList<IAreaItemViewModel> rowsGroups, IList<IAreaItemViewModel> columns, IList<IAreaItemViewModel> filters, IList<IAreaItemViewModel> measures, int measureListIndex, MeasureListLocation measureListLocation, IResult rawResult, SwitchAxisMemberResult switchAxisMemberResult)
                : base(rows, columns, filters, measures, measureListIndex, measureListLocation, rawResult, switchAxisMemberResult)
            {
                // A copy is stored, so later changes to the list passed in do not reach this
                // state.
                this.RowsGroups = rowsGroups.ToList();
            }
            public IList<IAreaItemViewModel> RowsGroups { get; private set; }
        }
        #endregion DataSourceState
    }
}
