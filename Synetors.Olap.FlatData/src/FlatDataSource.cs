/*
 * Builds pivot results over flat, in-memory record data: it turns the filter view models and
 * measure lists placed on the row and column areas into axes of tuples, and each tuple is backed
 * by the data rows it covers. Tuples come from grouping data rows by member id, level by level.
 * Where an area item is unchanged since the last build, tuples come from the previous axis's tuple
 * index tree instead. BuildDataInternal runs this on a background worker and passes both axes to
 * the flat-data provider's BuildResult. Live changes from the provider are buffered under a lock
 * and merged into a single queued live-update work. Settings are kept locally until a provider is
 * attached, and the class also serves filter sources to slicers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Synetors.Olap.Core;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using ItemInfo = Synetors.Olap.Core.PositionItemInfo<string, object>;
using ITuple = Synetors.Olap.Data.ITuple;

namespace Synetors.Olap.FlatData
{
    /// <summary>
    /// Data source for flat (non-OLAP) data. Most work is delegated to FlatDataProvider, which is
    /// null whenever DataProvider is not a FlatDataModelProvider.
    /// </summary>
    public class FlatDataSource : DataSourceBase, IPivotDataSlicerProvider
    {
        /// <summary>
        /// UpdateHierarchiesCollection joins these fragments into one pattern. It matches one or
        /// more bracketed names, each optionally followed by a dot, then an optional braced group.
        /// The lazy quantifiers end each bracket or brace at its first closer, so "[A].[B]" matches
        /// as two bracketed parts.
        /// </summary>
        private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
        private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";
        private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

        /// <summary>
        /// Identity of live-update works. CanAddWorkToQueue allows only one of them to wait in the
        /// queue, StartWork routes it to LiveDataUpdateWorkStartAction, and BuildDataInternal
        /// drains pending live changes only while a work with this identity is current.
        /// </summary>
        protected const string LiveDataUpdateWorkId = "LiveDataUpdate";
        /// <summary>
        /// Fallback value read and written only while no flat-data provider is attached. The
        /// AutoUpdate setter and the provider-change hooks keep it in step with the provider.
        /// </summary>
        public bool _autoUpdate = true;
        private int _updateTimeout;
        /// <summary>
        /// Local holding list. It backs CubesSettings while no provider is attached.
        /// OnDataProviderChanged copies it into the new provider and then sets it to null.
        /// </summary>
        private List<CubeMetadata> _cubesSettings;
        /// <summary>
        /// Local holding list for HierarchyDescriptors. It follows the same life cycle as
        /// _cubesSettings.
        /// </summary>
        private List<HierarchyDescriptor> _hierarchyDescriptors;
        private DimensionsGenerationMode _dimensionsGenerationMode;
        /// <summary>
        /// Guards the four pending-change lists below. OnChangeableDataProviderSourceChanged fills
        /// them, and GetModelProviderChangeInfo drains them during a live-update build.
        /// </summary>
        private object _liveChangedDataLocker = new object();
        private IList<IMember> _liveNewAddedMembers = new List<IMember>();
        private IList<IMember> _liveDeletedMembers = new List<IMember>();
        private IList<DataRowMetadata> _liveNewAddedData = new List<DataRowMetadata>();
        private IList<DataRowMetadata> _liveDeletedData = new List<DataRowMetadata>();
        /// <summary>
        /// Slicers registered through AddSlicer and returned by GetSlicers.
        /// </summary>
        private IList<WeakReference> _slicersCache = new List<WeakReference>();


        /// <summary>
        /// Both constructors switch on flat-data mode and null-value cell generation. The settings
        /// properties below read the provider's values once one is attached.
        /// </summary>
        public FlatDataSource(IDataProvider provider) : base(provider)
        {
            IsFlatData = true;
            GenerateNullValueCells = true;
        }

        /// <summary>
        /// Parameterless form: with no provider yet, CubesSettings, HierarchyDescriptors and the
        /// other settings use their local fields.
        /// </summary>
        public FlatDataSource()
        {
            IsFlatData = true;
            GenerateNullValueCells = true;
        }

        /// <summary>
        /// The getter reads the provider when one is attached. The setter writes both the provider
        /// and the local field, so the local value stays current.
        /// </summary>
        public int UpdateTimeout
        {
            get
            {
                if (FlatDataProvider != null)
                    return FlatDataProvider.UpdateTimeout;
                return _updateTimeout;
            }
            set
            {
                if (FlatDataProvider != null)
                    FlatDataProvider.UpdateTimeout = value;
                _updateTimeout = value;
            }
        }

        /// <summary>
        /// Same pattern as UpdateTimeout: the provider value wins on read, and both copies are
        /// written on set.
        /// </summary>
        public bool AutoUpdate
        {
            get
            {
                if (FlatDataProvider != null)
                    return FlatDataProvider.AutoUpdate;
                return _autoUpdate;
            }
            set
            {
                if (FlatDataProvider != null)
                    FlatDataProvider.AutoUpdate = value;
                _autoUpdate = value;
            }
        }

        /// <summary>
        /// Only providers that implement IChangeableDataProvider can apply pending updates. For any
        /// other provider this call does nothing.
        /// </summary>
        public void ApplyLiveUpdates()
        {
            var changeableProvider = DataProvider as IChangeableDataProvider;
            if (changeableProvider != null)
                changeableProvider.Update();
        }

        /// <summary>
        /// The getter returns null when the connection settings are not flat-data settings.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                if (FlatDataSettings != null)
                {
                    return FlatDataSettings.ItemsSource;
                }
                return null;
            }
            set
            {
                if (FlatDataSettings != null)
                {
                    // The current settings can implement the flat-data interface without being the
                    // concrete FlatDataConnectionSettings. In that case they are replaced by a new
                    // concrete instance and the schema is reloaded. Otherwise only the items
                    // source on the existing object changes.
                    var settings = ConnectionSettings as FlatDataConnectionSettings;
                    if (settings == null)
                    {
                        ConnectionSettings = (new FlatDataConnectionSettings()
                                                  {
                                                      ItemsSource = value
                                                  });
                        LoadSchemaAsync();
                    }
                    else
                    {
                        settings.ItemsSource = value;
                    }
                }
                else
                {
                    // With no flat-data settings at all, new settings are assigned and no schema
                    // load is started from this setter.
                    ConnectionSettings = (new FlatDataConnectionSettings()
                                              {
                                                  ItemsSource = value
                                              });
                }
            }
        }
        /// <summary>
        /// Returns the provider's list when a provider is attached. Otherwise it returns a lazily
        /// created local list, so entries added before a provider exists are kept and later moved
        /// into it.
        /// </summary>
        public List<CubeMetadata> CubesSettings
        {
            get
            {
                if (FlatDataProvider == null)
                {
                    if (_cubesSettings == null)
                        _cubesSettings = new List<CubeMetadata>();
                    return _cubesSettings;
                }
                return FlatDataProvider.CubesSettings;
            }
        }

        /// <summary>
        /// Same fallback as CubesSettings: the provider's list when attached, otherwise a lazily
        /// created local list.
        /// </summary>
        public List<HierarchyDescriptor> HierarchyDescriptors
        {
            get
            {
                if (FlatDataProvider == null)
                {
                    if (_hierarchyDescriptors == null)
                        _hierarchyDescriptors = new List<HierarchyDescriptor>();
                    return _hierarchyDescriptors;
                }
                return FlatDataProvider.HierarchyDescriptors;
            }
        }

        /// <summary>
        /// Unlike UpdateTimeout, the setter writes only one place: the provider if present,
        /// otherwise the local field. OnDataProviderChanging copies the provider's value back
        /// before a swap.
        /// </summary>
        public DimensionsGenerationMode DimensionsGenerationMode
        {
            get
            {
                if (FlatDataProvider == null)
                    return _dimensionsGenerationMode;
                return FlatDataProvider.DimensionsGenerationMode;
            }
            set
            {
                if (FlatDataProvider == null)
                    _dimensionsGenerationMode = value;
                else
                    FlatDataProvider.DimensionsGenerationMode = value;
            }
        }

        /// <summary>
        /// Passed as the last argument to FlatDataProvider.BuildResult on every build.
        /// </summary>
        public bool GenerateNullValueCells { get; set; }
        /// <summary>
        /// Internal helper slot. The record lookups below go through the provider's own DataManager
        /// instead.
        /// </summary>
        internal DataSourceHelper DataManager { get; set; }
        protected internal FlatDataModelProvider FlatDataProvider
        {
            get { return DataProvider as FlatDataModelProvider; }
        }
        protected IFlatDataConnectionSettings FlatDataSettings
        {
            get { return ConnectionSettings as IFlatDataConnectionSettings; }
        }
        /// <summary>
        /// Settable by derived classes.
        /// </summary>
        protected IMeasure PartialResultMeasure { get; set; }

        

        /// <summary>
        /// Finds the cell in the current Result grid by reference comparison. It maps the cell's
        /// row and column position to the matching row and column axis tuples, then asks the
        /// provider for the indexes of the source records behind that tuple pair. Throws
        /// ArgumentNullException for null and ArgumentOutOfRangeException when the instance is not
        /// in the grid.
        /// </summary>
        public List<int> GetCellItemsIndexes(ICell cell)
        {
            if (cell == null)
                throw new ArgumentNullException("cell");

            var rowCount = Result.Cells.GetLength(0);
            var colCount = Result.Cells.GetLength(1);
            var rowIndex = -1;
            var colIndex = -1;
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    if (Result.Cells[i, j] == cell)
                    {
                        rowIndex = i;
                        colIndex = j;
                        break;
                    }
                }
            }
            // Both indexes keep their -1 start value only when no grid position holds this exact
            // cell instance.
            if (rowIndex == -1 || colIndex == -1)
                throw new ArgumentOutOfRangeException("cell");
            // Grid rows correspond to row-axis tuples and grid columns to column-axis tuples,
            // index for index.
            ITuple tupleRow = Result.RowAxis.Tuples[rowIndex];
            ITuple tupleColumn = Result.ColumnAxis.Tuples[colIndex];
            return GetCellItemsIndexes(tupleRow, tupleColumn);
        }

        /// <summary>
        /// Delegates to the provider. It requires a flat-data provider to be attached.
        /// </summary>
        public List<int> GetCellItemsIndexes(ITuple rowTuple, ITuple columnTuple)
        {
            return FlatDataProvider.GetCellItemsIndexes(rowTuple, columnTuple);
        }

        /// <summary>
        /// Looks up one source record by index through the provider's data manager.
        /// </summary>
        public object GetRecord(int recordIndex)
        {
            return FlatDataProvider.DataManager.GetRecord(recordIndex);
        }

        /// <summary>
        /// Adds to whichever list HierarchyDescriptors currently returns: the provider's list, or
        /// the local one that is copied over later.
        /// </summary>
        public void AddHierarchyDescriptor(HierarchyDescriptor hierarchyDescriptor)
        {
            HierarchyDescriptors.Add(hierarchyDescriptor);
        }

        /// <summary>
        /// Returns null when the hierarchy, the cube or the parent dimension is missing, or when
        /// the dimension is not in the current cube. The view model is resolved from the container
        /// with the connection settings, this source, the flat provider, the cube and the
        /// hierarchy. Member loading starts before the method returns and runs asynchronously, so
        /// members can still be arriving when the caller gets the view model.
        /// </summary>
        public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
        {
            if (hierarchy == null || Cube == null ||
                hierarchy.ParentDimension == null || Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
                return null;
            IFilterViewModel result =
                OlapContainer<IFilterViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this, FlatDataProvider,
                                                          Cube, hierarchy);
            result.LoadFilterMembersAsync();
            return result;
        }

        /// <summary>
        /// Returns null unless the measure exists in the current cube. The view model is resolved
        /// from the container in the same way as filter view models, but no loading is started.
        /// </summary>
        public override IMeasureViewModel CreateMeasureViewModel(IMeasure measure)
        {
            if (measure == null || Cube == null || Cube.Measures[measure.UniqueName] == null)
                return null;
            return
                OlapContainer<IMeasureViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this,
                                                           DataProvider, Cube, measure);
        }

        /// <summary>
        /// Runs on the background worker. It checks for cancellation before each costly stage,
        /// builds the column and row axes from the DataSourceState in e.Argument, and hands
        /// everything to the provider's BuildResult. The result goes back through e.Result.
        /// </summary>
        protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
        {
            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            FlatDataModelProviderSourceChangedInfo modelProviderChangeInfo = null;
            // Only a live-update work takes the pending live changes. Other builds leave them for
            // the live-update work queued alongside them.
            if (IsCurrentWorkOf(LiveDataUpdateWorkId))
            {
                modelProviderChangeInfo = GetModelProviderChangeInfo();
            }

            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            // With a switch (drill) result, only the axis on the switch's side is rebuilt. The
            // other axis is reused unchanged from RawResult.
            var dataSourceState = (DataSourceState)e.Argument;
            IResultAxis resultColumnAxis;
            IResultAxis resultRowAxis;
            if (dataSourceState.SwitchAxisMemberResult == null)
            {
                // A minExpandIndex of -1 lets GetTuplesFromLevelMembers decide expansion from the
                // slot position, the dirty state and HierarchyExpansionMode alone.
                resultColumnAxis = GetResultAxis(dataSourceState.RawResult.ColumnAxis, dataSourceState.Columns,
                    dataSourceState.Measures, -1);
                resultRowAxis = GetResultAxis(dataSourceState.RawResult.RowAxis, dataSourceState.Rows,
                    dataSourceState.Measures, -1);
            }
            else
            {
                SwitchAxisMemberResult switchResult = dataSourceState.SwitchAxisMemberResult;
                if (dataSourceState.SwitchAxisMemberResult.ExecutionContext == ExecutionContext.Column)
                {
                    resultColumnAxis = GetSwitchAxisMemberResultAxis(
                        switchResult.TupleMember, switchResult, dataSourceState.Columns, dataSourceState.Measures);
                    resultRowAxis = dataSourceState.RawResult.RowAxis;
                }
                else
                {
                    resultColumnAxis = dataSourceState.RawResult.ColumnAxis;
                    resultRowAxis = GetSwitchAxisMemberResultAxis(
                        switchResult.TupleMember, switchResult, dataSourceState.Rows, dataSourceState.Measures);
                }
            }
            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // With one measure or none, null is passed instead of the state's measure list
            // location.
            MeasureListLocation? measureListLocation = null;
            if (dataSourceState.Measures.Count > 1)
                measureListLocation = dataSourceState.MeasureListLocation;

            IResult result = FlatDataProvider.BuildResult(measureListLocation, dataSourceState.Measures,
                dataSourceState.Rows, dataSourceState.Columns, resultColumnAxis, resultRowAxis,
                dataSourceState.MeasureListIndex, dataSourceState.SwitchAxisMemberResult, dataSourceState.RawResult,
                modelProviderChangeInfo, GenerateNullValueCells);
            e.Result = result;
        }

        /// <summary>
        /// Copies all pending live changes under the lock and clears the lists, so each change is
        /// handed out only once. Returns null when all four lists are empty, and BuildResult
        /// receives that null as "no live changes".
        /// </summary>
        private FlatDataModelProviderSourceChangedInfo GetModelProviderChangeInfo()
        {
            FlatDataModelProviderSourceChangedInfo modelProviderChangeInfo = null;
            System.Threading.Monitor.Enter(_liveChangedDataLocker);

            if (_liveNewAddedData.Count > 0 || _liveDeletedData.Count > 0 || _liveNewAddedMembers.Count > 0 ||
                _liveDeletedMembers.Count > 0)
            {
                // The ToList copies are needed because the lists are cleared right after. Once the
                // lock is released, OnChangeableDataProviderSourceChanged can refill them from
                // another thread.
                modelProviderChangeInfo =
                    new FlatDataModelProviderSourceChangedInfo(_liveNewAddedData.ToList(), _liveDeletedData.ToList(),
                                                               _liveNewAddedMembers.ToList(), _liveDeletedMembers.ToList());
                _liveNewAddedData.Clear();
                _liveDeletedData.Clear();
                _liveNewAddedMembers.Clear();
                _liveDeletedMembers.Clear();
            }
            System.Threading.Monitor.Exit(_liveChangedDataLocker);
            return modelProviderChangeInfo;
        }

        /// <summary>
        /// For each newly added member, finds the filter view model registered for the member's
        /// hierarchy and inserts a matching filter member. Hierarchies without a view model are
        /// skipped.
        /// </summary>
        private void AddFilterMembers(DataProviderSourceChangedInfo modelProviderChangeInfo)
        {
            int hierarchyCacheIndex;
            ExecutionContext? executionContext;
            foreach (IMember newAddedMember in modelProviderChangeInfo.NewAddedMembers)
            {
                var hierarchyFilterViewModel = GetFilterViewModelFromHierarchy(newAddedMember.ParentLevel.ParentHierarchy, out hierarchyCacheIndex,
                                                                                   out executionContext);
                if (hierarchyFilterViewModel != null)
                {
                    AddHierarchyFilterMember(hierarchyFilterViewModel, newAddedMember);
                }
            }
        }

        /// <summary>
        /// Mirror of AddFilterMembers: each deleted member's filter member is removed from its
        /// hierarchy's view model, if such a view model exists.
        /// </summary>
        private void RemoveFilterMembers(DataProviderSourceChangedInfo modelProviderChangeInfo)
        {
            int hierarchyCacheIndex;
            ExecutionContext? executionContext;
            foreach (IMember deletedMember in modelProviderChangeInfo.DeletedMembers)
            {
                var hierarchyFilterViewModel = GetFilterViewModelFromHierarchy(deletedMember.ParentLevel.ParentHierarchy,
                                                                               out hierarchyCacheIndex,
                                                                               out executionContext);
                if (hierarchyFilterViewModel != null)
                {
                    RemoveHierarchyFilterMember(hierarchyFilterViewModel, deletedMember);
                }
            }
        }

        /// <summary>
        /// Compares the area item at itemIndex in the previous axis with the current one, by
        /// reference. Returns true when it is the same item and clean, null when it is the same
        /// item but its filter is dirty, and false when the item differs. Callers reuse the cached
        /// tuple index tree only on true. On null they rebuild but can pass the cached tree along
        /// in OnDemand and Tree modes. On false they rebuild without it.
        /// </summary>
        private bool? ValidateAreaItem(ResultAxis resultAxis, IList<IAreaItemViewModel> areaItems, int itemIndex)
        {
            bool equals = resultAxis.AxisAreaItems[itemIndex] == areaItems[itemIndex];
            if (equals)
            {
                var filterViewModel = areaItems[itemIndex] as IFilterViewModel;
                if (filterViewModel != null && filterViewModel.IsDirty)
                {
                    return null;
                }
            }
            return equals;
        }

        /// <summary>
        /// Builds the replacement axis for a drill on a single tuple member. Slots left of the
        /// drilled member are fixed to the tuple's own members and narrow the data rows step by
        /// step. The rows of the drilled member are then grouped by its next level into new tuples.
        /// Returns the empty axis when the member sits on the deepest level or no tuple results.
        /// </summary>
        private IResultAxis GetSwitchAxisMemberResultAxis(IMember tupleMember,
            SwitchAxisMemberResult switchAxisMemberResult, IList<IAreaItemViewModel> areaItems,
            IList<IAreaItemViewModel> measures)
        {
            var switchAction = switchAxisMemberResult.SwitchAction;
            var resultAxis = switchAxisMemberResult.ExecutionContext == ExecutionContext.Row ? Result.RowAxis : Result.ColumnAxis;
            var tuple = tupleMember.Tuple;
            // One slot per area item. Non-negative values are member unique ids. Negative values
            // encode a measure as -(position + 1).
            var members = new int[areaItems.Count];
            var drillDownIndex = tuple.Members.IndexOf(tupleMember);
            var newAxisTuples = new List<ITuple>();
            IEnumerable<DataRowMetadata> subset = null;
            IFilterViewModel filterViewModel = null;
            // Only slots left of the drilled member are fixed here. Later slots are filled by the
            // recursion inside GetTuplesFromLevelMembers.
            for (var i = 0; i < drillDownIndex; i++)
            {
                var measureListViewModel = areaItems[i] as IMeasureListViewModel;
                if (measureListViewModel == null)
                {
                    members[i] = tuple.Members[i].UniqueId;
                    if (subset == null)
                    {
                        // The first member slot starts from the provider's list of rows for that
                        // member. Later member slots narrow that list lazily with Where.
                        subset = FlatDataProvider.GetMemberRelevantDataRows(tuple.Members[i].UniqueId);
                    }
                    else
                    {
                        filterViewModel = (IFilterViewModel)areaItems[i];
                        // hierarchyCacheIndex and member are declared inside the loop body, so
                        // each deferred Where lambda captures its own iteration's values. The
                        // chained filters therefore stay correct when the sequence is enumerated
                        // later.
                        var hierarchyCacheIndex = FlatDataProvider.GetHierarchyCacheIndex(filterViewModel.Hierarchy);
                        var member = tuple.Members[i];
                        subset = subset.Where(rmd =>
                                              rmd.DataProperties[hierarchyCacheIndex].MemberIds[member.LevelDepth] ==
                                              member.UniqueId);
                    }
                }
                else
                {
                    // Example: a tuple measure that matches measures[1] gives index 2, and -2 is
                    // stored. GenerateFlatTuple decodes that back to measures[1].
                    var measure = measures.Cast<IMeasureViewModel>().FirstOrDefault(mvm => mvm.Measure.UniqueName == tuple.Members[i].UniqueName);
                    int index = measures.IndexOf(measure) + 1;
                    members[i] = -1 * index;
                }
            }

            // The drilled slot is cast directly, so the code relies on it being a filter view
            // model.
            filterViewModel = (IFilterViewModel)areaItems[drillDownIndex];
            if (filterViewModel != null)
            {
                var nextLevelIndex = tupleMember.LevelDepth + 1;
                // A member on the hierarchy's deepest level has no next level, so newAxisTuples
                // stays empty and the empty axis is returned.
                if (nextLevelIndex < filterViewModel.Hierarchy.Levels.Count)
                {
                    var hierarchyCacheIndex = FlatDataProvider.GetHierarchyCacheIndex(filterViewModel.Hierarchy);
                    if (subset == null)
                    {
                        subset = FlatDataProvider.GetMemberRelevantDataRows(tupleMember.UniqueId);
                    }
                    else
                    {
                        subset =
                            subset.Where(
                                drm =>
                                drm.DataProperties[hierarchyCacheIndex].MemberIds[tupleMember.LevelDepth] ==
                                tupleMember.UniqueId);
                    }
                    // Only a Down action lets expanded next-level members descend further in this
                    // hierarchy. Other actions emit the next level and the following slots only.
                    var drillDown = switchAction == SwitchAxisMemberAction.Down;
                    GetTuplesFromLevelMembers(resultAxis, filterViewModel, drillDown, areaItems, measures, drillDownIndex,
                        nextLevelIndex,
                        hierarchyCacheIndex, members, subset, newAxisTuples, drillDownIndex, null);
                }
            }
            if (newAxisTuples.Count == 0)
            {
                return ResultAxis.Empty;
            }
            return new ResultAxis(newAxisTuples);
        }

        /// <summary>
        /// Rebuilds tuples by walking the previous axis's tuple index tree, at the slot one past
        /// the node's HierarchyDepth. For a filter slot it follows the node's shallowest cached
        /// members first, then builds fresh tuples for filter members the node does not know. A
        /// measure-list slot goes to GetMeasureTupleIndexInfoTuples. Any other slot type adds
        /// nothing.
        /// </summary>
        private void GetTuplesFromTupleIndexInfo(IResultAxis resultAxis, TupleIndexInfo tupleIndexInfo,
            IList<IAreaItemViewModel> areaItems,
            IList<IAreaItemViewModel> measures, int[] memberIndexes, IList<ITuple> tuples, int minExpandIndex)
        {
            var itemDepth = tupleIndexInfo.HierarchyDepth + 1;
            var areaItem = areaItems[itemDepth];
            var filterViewModel = areaItem as IFilterViewModel;
            if (filterViewModel != null)
            {
                // Only members at the node's minimum stored depth start the walk. Deeper cached
                // members are reached through their parents in the member overload.
                var tiiMembers =
                    tupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == tupleIndexInfo.PositionItemDepthMin)
                                  .Select(tii => tii.PositionItem)
                                  .OfType<IMember>();
                foreach (var tiiMember in tiiMembers)
                {
                    GetTuplesFromTupleIndexInfo(resultAxis, filterViewModel, tiiMember, tupleIndexInfo, areaItems, measures,
                                                 memberIndexes, tuples, minExpandIndex);
                }
                foreach (IFilterMember filterMember in filterViewModel.FilterMembers)
                {
                    // A filter member with no entry in the cached node gets its rows recomputed
                    // from the fixed slots plus itself, and its tuples are generated from level 0.
                    if (!tupleIndexInfo.ContainsKey(filterMember.Member.UniqueName))
                    {
                        var newMemberIndexes = new int[memberIndexes.Length];
                        Array.Copy(memberIndexes, newMemberIndexes, itemDepth);
                        newMemberIndexes[itemDepth] = filterMember.Member.UniqueId;

                        IEnumerable<DataRowMetadata> newMemberIdsSubset = GetRowsMetadata(newMemberIndexes, itemDepth + 1, areaItems);
                        var newHierarchyCacheIndex = FlatDataProvider.GetHierarchyCacheIndex(filterViewModel.Hierarchy);
                        GetTuplesFromLevelMembers(resultAxis, filterViewModel, true, areaItems, measures, itemDepth, 0, newHierarchyCacheIndex,
                            memberIndexes, newMemberIdsSubset, tuples, minExpandIndex, null);
                    }
                }
            }
            else
            {
                var measureListViewModel = areaItem as IMeasureListViewModel;
                if (measureListViewModel != null)
                {
                    GetMeasureTupleIndexInfoTuples(resultAxis, tupleIndexInfo, areaItems, itemDepth, measures,
                        memberIndexes, tuples, minExpandIndex);
                }
            }
        }

        /// <summary>
        /// For each measure, writes -1, -2, … into the slot at itemIndex. When more slots follow,
        /// the measure's cached child node is reused only if the next slot validates and the node
        /// still holds deeper members. Otherwise the remaining slots are rebuilt from the rows that
        /// match the fixed slots. At the last slot, one tuple is emitted per measure.
        /// </summary>
        private void GetMeasureTupleIndexInfoTuples(IResultAxis resultAxis, TupleIndexInfo tupleIndexInfo, IList<IAreaItemViewModel> areaItems, int itemIndex, IList<IAreaItemViewModel> measures, int[] memberIndexes, IList<ITuple> tuples, int minExpandIndex)
        {
            int measureIndex = -1;
            for (int i = 0; i < measures.Count; i++)
            {
                var newMemberIndexes = new int[memberIndexes.Length];
                Array.Copy(memberIndexes, newMemberIndexes, itemIndex);
                newMemberIndexes[itemIndex] = measureIndex;
                measureIndex--;
                if (itemIndex + 1 < areaItems.Count)
                {
                    bool? isValid = new bool?(false);
                    // The next slot is validated only if the cached node recorded members that
                    // deep. Otherwise isValid stays false and that part is rebuilt.
                    var isChild = itemIndex + 1 < tupleIndexInfo.MembersCount;
                    if (isChild)
                    {
                        isValid = ValidateAreaItem((ResultAxis)resultAxis, areaItems, itemIndex + 1);
                    }

                    var childTuple = tupleIndexInfo.Values.OfType<TupleIndexInfo>().FirstOrDefault(
                        tii => tii.Key == ((IMeasureViewModel)measures[i]).Measure.UniqueName);
                    // The cached path is taken only when isValid is true and the measure's child
                    // node has members beyond its own depth.
                    if ((isValid.GetValueOrDefault()) && isValid.HasValue &&
                        childTuple != null && (childTuple.HierarchyDepth + 1) < childTuple.MembersCount)
                    {
                        GetTuplesFromTupleIndexInfo(resultAxis, childTuple, areaItems, measures, newMemberIndexes, tuples,
                                                     minExpandIndex);
                    }
                    else
                    {
                        TupleIndexInfo cachedTupleIndexInfo = null;
                        // A null result (same item, dirty filter) keeps the cached node in
                        // OnDemand and Tree modes. GetTuplesFromLevelMembers can then still
                        // re-emit the cached children it finds there.
                        if (!isValid.HasValue)
                        {
                            if (HierarchyExpansionMode == HierarchyExpansionMode.OnDemand ||
                                HierarchyExpansionMode == HierarchyExpansionMode.Tree)
                            {
                                cachedTupleIndexInfo = tupleIndexInfo;
                            }
                        }
                        // Measures do not split rows, so the rows come from the slots before this
                        // one.
                        var subset = GetRowsMetadata(memberIndexes, itemIndex, areaItems);
                        GetTuplesFromAreaItems(resultAxis, areaItems, measures, itemIndex + 1, newMemberIndexes, subset, tuples, minExpandIndex,
                                               cachedTupleIndexInfo);
                    }
                }
                else
                {
                    IEnumerable<DataRowMetadata> tupleRowsMetadata;
                    // When the measure list is the only area item, every non-excluded data row
                    // belongs to each measure tuple.
                    if (areaItems.Count == 1)
                    {
                        tupleRowsMetadata =
                            FlatDataProvider.DataTableMetadata.DataRows.Where(drm => drm.IsExcluded == false);
                    }
                    else
                    {
                        tupleRowsMetadata = GetRowsMetadata(newMemberIndexes, itemIndex, areaItems);
                    }
                    FlatTuple tuple = GenerateFlatTuple(newMemberIndexes, measures, tupleRowsMetadata);
                    tuples.Add(tuple);
                }
            }
        }
        /// <summary>
        /// Re-emits the tuple for one member found in the cached tree. Then, if the member is
        /// expanded, it emits the member's cached children and builds its uncached children. A
        /// member that no longer has a filter member is dropped together with its subtree.
        /// </summary>
        private void GetTuplesFromTupleIndexInfo(IResultAxis resultAxis, IFilterViewModel filterViewModel, IMember member, TupleIndexInfo tupleIndexInfo,
                                                 IList<IAreaItemViewModel> areaItems, IList<IAreaItemViewModel> measures, int[] memberIndexes, IList<ITuple> tuples, int minExpandIndex)
        {
            var filterMember = filterViewModel.GetFilterMember(member.UniqueId);
            if (filterMember == null)
                return;
            var newMemberIndexes = new int[memberIndexes.Length];
            // The member's cached node gives the slot to write, namely its HierarchyDepth, and how
            // deep the cache goes below it.
            var tii = (TupleIndexInfo)tupleIndexInfo[member.UniqueName];
            Array.Copy(memberIndexes, newMemberIndexes, tii.HierarchyDepth);
            newMemberIndexes[tii.HierarchyDepth] = member.UniqueId;
            // If slots follow, the code descends through the cache when the next slot validates.
            // Otherwise it rebuilds those slots from the rows that match the current prefix.
            if (tii.HierarchyDepth + 1 < areaItems.Count)
            {
                bool? isValid = new bool?(false);
                var isChild = tii.HierarchyDepth + 1 < tii.MembersCount;
                if (isChild)
                {
                    isValid = ValidateAreaItem((ResultAxis)resultAxis, areaItems, tii.HierarchyDepth + 1);
                }
                if (isValid.GetValueOrDefault() && isValid.HasValue)
                {
                    GetTuplesFromTupleIndexInfo(resultAxis, tii, areaItems, measures, newMemberIndexes, tuples, minExpandIndex);
                }
                else
                {
                    TupleIndexInfo cachedTupleIndexInfo = null;
                    if (!isValid.HasValue)
                    {
                        if (HierarchyExpansionMode == HierarchyExpansionMode.OnDemand ||
                            HierarchyExpansionMode == HierarchyExpansionMode.Tree)
                        {
                            cachedTupleIndexInfo = tupleIndexInfo;
                        }
                    }

                    var subset = GetRowsMetadata(newMemberIndexes, tii.HierarchyDepth + 1, areaItems);
                    GetTuplesFromAreaItems(resultAxis, areaItems, measures, tii.HierarchyDepth + 1, newMemberIndexes,
                                           subset, tuples, minExpandIndex, cachedTupleIndexInfo);
                }
            }
            else
            {
                // At the last slot, the rows that match every fixed slot back the tuple.
                var tupleRows = GetRowsMetadata(newMemberIndexes, tii.HierarchyDepth + 1, areaItems);
                FlatTuple tuple = GenerateFlatTuple(newMemberIndexes, measures, tupleRows);
                tuples.Add(tuple);
            }

            // A collapsed member contributes only its own tuple. Expansion is tested after the
            // tuple is emitted, so a parent always precedes its children on the axis.
            if (!filterMember.IsExpanded)
                return;

            var memberChildDepth = member.LevelDepth + 1;
            // Children are visited only if the cache recorded that depth and the hierarchy has a
            // deeper level.
            if (memberChildDepth <= tupleIndexInfo.PositionItemDepthMax && memberChildDepth < member.ParentLevel.ParentHierarchy.Levels.Count)
            {
                // Cached children are selected by a depth one below this member and a ParentKey
                // equal to this member's unique name.
                var tiiMembers =
                    tupleIndexInfo.Values.Where(
                        childTii => childTii.PositionItemDepth == member.LevelDepth + 1 && childTii.ParentKey == member.UniqueName).Select(
                            tiiChild => tiiChild.PositionItem).OfType<IMember>();
                foreach (var tiiMember in tiiMembers)
                {
                    GetTuplesFromTupleIndexInfo(resultAxis, filterViewModel, tiiMember, tupleIndexInfo, areaItems, measures, memberIndexes, tuples, minExpandIndex);
                }
                foreach (IFilterMember childFilterMember in filterMember.FilterMembers)
                {
                    if (!tupleIndexInfo.ContainsKey(childFilterMember.Member.UniqueName))
                    {
                        // For an uncached child, the slot holds the child's id while its rows are
                        // computed. GetTuplesFromLevelMembers then receives the unmodified prefix
                        // and writes the ids it finds into that slot itself.
                        newMemberIndexes = new int[memberIndexes.Length];
                        Array.Copy(memberIndexes, newMemberIndexes, tii.HierarchyDepth);
                        newMemberIndexes[tii.HierarchyDepth] = childFilterMember.Member.UniqueId;
                        var newMemberIndexSubset = GetRowsMetadata(newMemberIndexes, tii.HierarchyDepth + 1, areaItems);
                        var hierarchyCacheIndex = FlatDataProvider.GetHierarchyCacheIndex(filterViewModel.Hierarchy);
                        GetTuplesFromLevelMembers(resultAxis, filterViewModel, true, areaItems, measures, tii.HierarchyDepth,
                                                  childFilterMember.Member.LevelDepth,
                                                  hierarchyCacheIndex, memberIndexes, newMemberIndexSubset,
                                                  tuples, minExpandIndex, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the data rows that match every member fixed in slots 0 to areaItemIndex-1. It
        /// starts from the smallest provider row list among those member ids, then lazily filters
        /// by each remaining filter slot's hierarchy column at the member's level depth. Example: a
        /// slot-0 member with 500 rows and a slot-1 member with 40 rows start from the 40, which
        /// are then kept only if their slot-0 column holds the slot-0 id. If no slot yields a list,
        /// it starts from all non-excluded rows.
        /// </summary>
        private IEnumerable<DataRowMetadata> GetRowsMetadata(int[] membersArray, int areaItemIndex, IList<IAreaItemViewModel> areaItems)
        {
            IList<DataRowMetadata> sortedSubset = null;
            int processedIndex = -1;
            for (int index = 0; index < areaItemIndex; index++)
            {
                int memberId = membersArray[index];
                IList<DataRowMetadata> subset = FlatDataProvider.GetMemberRelevantDataRows(memberId);
                if (subset != null)
                {
                    // Only a strictly smaller list replaces the current one, so on a tie the
                    // earliest slot wins.
                    if (sortedSubset == null || sortedSubset.Count > subset.Count)
                    {
                        processedIndex = index;
                        sortedSubset = subset;
                    }
                }
            }
            if (sortedSubset == null)
            {
                sortedSubset = FlatDataProvider.DataTableMetadata.DataRows.Where(drm => drm.IsExcluded == false).ToList();
            }
            IEnumerable<DataRowMetadata> foundSubset = sortedSubset;
            for (int index = 0; index < areaItemIndex; index++)
            {
                // The slot that supplied the starting list already matches every row in it, so
                // filtering on it again is skipped.
                if (index != processedIndex)
                {
                    // Measure-list slots are not filter view models, so negative measure codes
                    // never reach the member filter.
                    var filterViewModel = areaItems[index] as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        var filterMember = filterViewModel.GetFilterMember(membersArray[index]);
                        var hierarchyCacheIndex = FlatDataProvider.GetHierarchyCacheIndex(filterViewModel.Hierarchy);
                        // filterMember and hierarchyCacheIndex are new on each iteration, which
                        // keeps each deferred filter bound to its own slot.
                        foundSubset = foundSubset.Where(drm => drm.DataProperties[hierarchyCacheIndex].MemberIds[filterMember.Member.LevelDepth] == filterMember.Member.UniqueId);
                    }
                }
            }
            return foundSubset;
        }

        /// <summary>
        /// Builds one complete axis; no area items gives the empty axis. If a previous axis exists
        /// and its first slot is unchanged and clean, tuples are rebuilt by walking that axis's
        /// tuple index tree. Otherwise they are generated from the data rows, and the tree is
        /// passed along only for a dirty but unchanged first slot, with two or more slots, in
        /// OnDemand or Tree mode. Afterwards every filter view model on the axis is marked clean.
        /// </summary>
        private IResultAxis GetResultAxis(IResultAxis resultAxis, IList<IAreaItemViewModel> areaItems,
            IList<IAreaItemViewModel> measures, int minExpandIndex)
        {
            if (areaItems.Count == 0)
                return ResultAxis.Empty;
            IList<ITuple> tuples = new List<ITuple>();
            // The empty axis is recognised by reference. It has no tree to reuse.
            if (!ReferenceEquals(resultAxis, ResultAxis.Empty))
            {
                bool? isValid = ValidateAreaItem((ResultAxis)resultAxis, areaItems, 0);
                if (isValid.GetValueOrDefault() && isValid.HasValue)
                {
                    var memberIndexes = new int[areaItems.Count];
                    var rootTupleIndexInfo = resultAxis.TupleResolver.RootTupleIndexInfo;
                    GetTuplesFromTupleIndexInfo(resultAxis, rootTupleIndexInfo, areaItems, measures, memberIndexes, tuples,
                                                minExpandIndex);
                }
                else
                {
                    var memberIndexes = new int[areaItems.Count];
                    TupleIndexInfo cachedTupleIndexInfo = null;
                    if (!isValid.HasValue && areaItems.Count > 1)
                    {
                        if (HierarchyExpansionMode == HierarchyExpansionMode.OnDemand ||
                            HierarchyExpansionMode == HierarchyExpansionMode.Tree)
                        {
                            cachedTupleIndexInfo = resultAxis.TupleResolver.RootTupleIndexInfo;
                        }
                    }
                    GetTuplesFromAreaItems(resultAxis, areaItems, measures, 0, memberIndexes,
                        FlatDataProvider.DataTableMetadata.DataRows, tuples, minExpandIndex, cachedTupleIndexInfo);
                }
            }
            else if (areaItems.Count > 0)
            {
                var memberIndexes = new int[areaItems.Count];
                GetTuplesFromAreaItems(resultAxis, areaItems, measures, 0, memberIndexes,
                    FlatDataProvider.DataTableMetadata.DataRows, tuples, minExpandIndex, null);
            }
            // IsDirty is cleared only after generation, because GetTuplesFromLevelMembers and
            // ValidateAreaItem read it during the build. The next build then treats these items as
            // unchanged.
            foreach (IAreaItemViewModel areaItem in areaItems)
            {
                var filterViewModel = areaItem as IFilterViewModel;
                if (filterViewModel != null)
                {
                    ((FilterViewModelBase)filterViewModel).IsDirty = false;
                }
            }
            return new ResultAxis(tuples);
        }

        /// <summary>
        /// Turns a slot array into a tuple. Non-negative ids become clones of the provider's cached
        /// members. Negative ids become a plain member built from the measure's name, unique name
        /// and caption: -1 maps to measures[0] and -3 to measures[2]. The last measure slot sets
        /// the FlatMeasure stored on the tuple, together with the tuple's data rows.
        /// </summary>
        private FlatTuple GenerateFlatTuple(int[] tupleMembers, IList<IAreaItemViewModel> measures,
            IEnumerable<DataRowMetadata> tupleRowsMetadata)
        {
            IList<IMember> members = new List<IMember>();
            FlatMeasure flatMeasure = null;
            for (int i = 0; i < tupleMembers.Length; i++)
            {
                int memberId = tupleMembers[i];
                IMember tupleMember;
                if (memberId > -1)
                {
                    var cachedMember = (Member)FlatDataProvider.GetMember(memberId);
                    tupleMember = cachedMember.Clone(false);
                }
                else
                {
                    int measureIndex = -1 * memberId - 1;
                    var measureViewModel = (IMeasureViewModel)measures[measureIndex];
                    flatMeasure = (FlatMeasure)measureViewModel.Measure;
                    tupleMember = new Member(measureViewModel.Measure.Name, measureViewModel.Measure.UniqueName,
                        measureViewModel.Measure.Caption, string.Empty, string.Empty, 0, null, 0, false, false, false, -1);
                }
                members.Add(tupleMember);
            }
            return new FlatTuple(new OlapElementCollection<IMember>(members), tupleRowsMetadata, flatMeasure);
        }

        /// <summary>
        /// Dispatches on the slot type at itemIndex. A filter slot starts from its hierarchy's top
        /// level (level index 0), and a measure-list slot branches once per measure. Filter slots
        /// with null FilterMembers, and any other type, add nothing. tupleIndexInfo, when given, is
        /// the cached node for the prefix built so far.
        /// </summary>
        private void GetTuplesFromAreaItems(IResultAxis resultAxis, IList<IAreaItemViewModel> areaItems,
            IList<IAreaItemViewModel> measures, int itemIndex, int[] memberIndexes,
            IEnumerable<DataRowMetadata> rowsMetadata, IList<ITuple> tuples, int minExpandIndex,
            TupleIndexInfo tupleIndexInfo)
        {
            if (areaItems.Count == 0)
                return;
            var areaItem = areaItems[itemIndex];
            var filterViewModel = areaItem as IFilterViewModel;
            if (filterViewModel != null)
            {
                if (filterViewModel.FilterMembers != null)
                {
                    int hierarchyCacheIndex = FlatDataProvider.GetHierarchyCacheIndex(filterViewModel.Hierarchy);
                    GetTuplesFromLevelMembers(resultAxis, filterViewModel, true, areaItems, measures, itemIndex, 0,
                        hierarchyCacheIndex,
                        memberIndexes, rowsMetadata, tuples, minExpandIndex, tupleIndexInfo);
                }
            }
            else
            {
                var measureListViewModel = areaItem as IMeasureListViewModel;
                if (measureListViewModel != null)
                {
                    GetMeasureAreaItemTupleMembers(resultAxis, measures, areaItems, itemIndex, memberIndexes, rowsMetadata,
                                                   tuples, minExpandIndex, tupleIndexInfo);
                }
            }
        }

        /// <summary>
        /// Measure branch of GetTuplesFromAreaItems. The rows pass through unchanged because
        /// measures do not split rows, and the cached child node is looked up by the measure's
        /// unique name.
        /// </summary>
        private void GetMeasureAreaItemTupleMembers(IResultAxis resultAxis, IList<IAreaItemViewModel> measures,
                                                    IList<IAreaItemViewModel> areaItems, int itemIndex,
                                                    int[] memberIndexes, IEnumerable<DataRowMetadata> rowsMetadata,
                                                    IList<ITuple> tuples, int minExpandIndex,
                                                    TupleIndexInfo tupleIndexInfo)
        {
            int measureIndex = -1;
            for (int i = 0; i < measures.Count; i++)
            {
                var newMemberIndexes = new int[memberIndexes.Length];
                Array.Copy(memberIndexes, newMemberIndexes, itemIndex);
                newMemberIndexes[itemIndex] = measureIndex;
                measureIndex--;
                if (itemIndex + 1 < areaItems.Count)
                {
                    TupleIndexInfo childTupleIndexInfo = null;
                    if (tupleIndexInfo != null)
                    {
                        var measureViewModel = (IMeasureViewModel) measures[i];
                        if (tupleIndexInfo.ContainsKey(measureViewModel.Measure.UniqueName))
                            childTupleIndexInfo = (TupleIndexInfo)tupleIndexInfo[measureViewModel.Measure.UniqueName];
                    }
                    GetTuplesFromAreaItems(resultAxis, areaItems, measures, itemIndex + 1, newMemberIndexes, rowsMetadata, tuples,
                        minExpandIndex, childTupleIndexInfo);
                }
                else
                {
                    FlatTuple tuple = GenerateFlatTuple(newMemberIndexes, measures, rowsMetadata);
                    tuples.Add(tuple);
                }
            }
        }

        /// <summary>
        /// Core tuple generator for one filter slot. It groups the given rows by the hierarchy's
        /// member id at levelIndex, and each group is one member together with its rows. Each
        /// included member is written into the slot. The code then recurses to the next slot with
        /// that group as rows, or emits a tuple at the last slot. Expanded members may recurse one
        /// level down in the same slot, and cached children can be re-emitted from tupleIndexInfo.
        /// </summary>
        private void GetTuplesFromLevelMembers(IResultAxis resultAxis,
                                               IFilterViewModel filterViewModel, bool drillDown,
                                               IList<IAreaItemViewModel> areaItems,
                                               IList<IAreaItemViewModel> measures,
                                               int itemIndex, int levelIndex, int hierarchyCacheIndex,
            int[] memberIndexes, IEnumerable<DataRowMetadata> rowsMetadata, IList<ITuple> tuples, int minExpandIndex, TupleIndexInfo tupleIndexInfo)
        {
            // Each row holds, per hierarchy column, one member id per level, indexed by level
            // depth. Example: rows whose level-0 ids are 7, 7 and 9 form group 7 with two rows and
            // group 9 with one.
            var groupedMemberIdsSubsets = rowsMetadata.GroupBy(
                row => row.DataProperties[hierarchyCacheIndex].MemberIds[levelIndex]);
            foreach (var group in groupedMemberIdsSubsets)
            {
                int memberId = group.Key;
                IFilterMember filterMember = filterViewModel.GetFilterMember(memberId);
                // Ids that have no filter member in this view model produce no tuple.
                if (filterMember == null)
                    continue;
                // A member is included when it is selected or partially selected (null). A member
                // with false is skipped together with all its children.
                if (filterMember.IsSelected.GetValueOrDefault() || filterMember.IsSelected == null)
                {
                    var newMemberIndexes = new int[memberIndexes.Length];
                    Array.Copy(memberIndexes, newMemberIndexes, itemIndex);
                    // The slots after itemIndex start at zero and are filled by the recursion.
                    newMemberIndexes[itemIndex] = memberId;
                    if (itemIndex + 1 < areaItems.Count)
                    {
                        TupleIndexInfo childTupleIndexInfo = null;
                        if (tupleIndexInfo != null)
                        {
                            if (tupleIndexInfo.ContainsKey(filterMember.UniqueName))
                                childTupleIndexInfo =
                                    (TupleIndexInfo) tupleIndexInfo[filterMember.UniqueName];
                        }
                        // Passing the group means the next slot sees only member combinations that
                        // exist in the data.
                        GetTuplesFromAreaItems(resultAxis, areaItems, measures, itemIndex + 1, newMemberIndexes, group, tuples,
                                               minExpandIndex, childTupleIndexInfo);
                    }
                    else
                    {
                        FlatTuple tuple = GenerateFlatTuple(newMemberIndexes, measures, group);
                        tuples.Add(tuple);
                    }
                    // Expansion rule. With minExpandIndex -1, a member expands if it is in the
                    // first slot, if its filter is dirty, or in the AllAtAllTimes and
                    // AllPreRendered modes. Otherwise, slots before minExpandIndex never expand,
                    // the slot at minExpandIndex always does, and later slots depend on the mode.
                    if (drillDown && filterMember.IsExpanded)
                    {
                        bool recurseHierarchies;
                        if (minExpandIndex == -1)
                        {
                            recurseHierarchies = ((itemIndex == 0) || filterMember.FilterViewModel.IsDirty ||
                                                  (HierarchyExpansionMode == HierarchyExpansionMode.AllAtAllTimes) ||
                                                  (HierarchyExpansionMode == HierarchyExpansionMode.AllPreRendered));
                        }
                        else if ((minExpandIndex > -1) && (itemIndex < minExpandIndex))
                        {
                            recurseHierarchies = false;
                        }
                        else if (itemIndex == minExpandIndex)
                        {
                            recurseHierarchies = true;
                        }
                        else
                        {
                            recurseHierarchies = ((HierarchyExpansionMode == HierarchyExpansionMode.AllAtAllTimes) ||
                                                  (HierarchyExpansionMode == HierarchyExpansionMode.AllPreRendered));
                        }
                        if (recurseHierarchies)
                        {
                            if (filterMember.FilterMembers != null && filterMember.FilterMembers.Count > 0)
                            {
                                // Recurses on the next level with the same slot and the parent's
                                // prefix array, so the child ids overwrite this member's id in
                                // that slot. Child tuples come after the parent's tuple.
                                GetTuplesFromLevelMembers(resultAxis, filterViewModel, true, areaItems, measures, itemIndex,
                                                          levelIndex + 1,
                                                          hierarchyCacheIndex, memberIndexes, group, tuples, minExpandIndex, tupleIndexInfo);
                            }
                        }
                    }

                    // For slots past the first, when a cached node exists, this member's children
                    // found in that node are re-emitted through the cache path.
                    if (tupleIndexInfo != null && itemIndex > 0 && filterMember.FilterMembers != null)
                    {                        
                        foreach (var childFilterMember in filterMember.FilterMembers)
                        {
                            if (tupleIndexInfo.ContainsKey(childFilterMember.UniqueName))
                            {
                                GetTuplesFromTupleIndexInfo(resultAxis, filterMember.FilterViewModel, childFilterMember.Member, tupleIndexInfo, areaItems, measures, memberIndexes, tuples, minExpandIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the filter member for a deleted member from its parent filter member, or from
        /// the view model's top level when it has no parent. Members without a filter member are
        /// ignored.
        /// </summary>
        private void RemoveHierarchyFilterMember(IFilterViewModel filterViewModel, IMember memberToRemove)
        {
            IFilterMember filterMemberToRemove = filterViewModel.GetFilterMember(memberToRemove);
            if (filterMemberToRemove != null)
            {
                if (filterMemberToRemove.ParentMember != null)
                {
                    ((FilterMember)filterMemberToRemove.ParentMember).RemoveFilterMember(filterMemberToRemove);
                }
                else
                {
                    DataProviderBase.RemoveFilterMember((FilterViewModelBase)filterViewModel, filterMemberToRemove);
                }
            }
        }

        /// <summary>
        /// Returns true when a filter member was created and placed. A top-level member is added to
        /// the view model root. A deeper member is added only when its parent's filter member
        /// exists and is loaded; otherwise nothing changes and false is returned.
        /// </summary>
        private bool AddHierarchyFilterMember(IFilterViewModel filterViewModel, IMember memberToAdd)
        {
            if (memberToAdd.ParentLevel.Depth == 0)
            {
                var filterMember = CreateFilterMember(filterViewModel, null, memberToAdd, null);
                DataProviderBase.AddFilterMember((FilterViewModelBase)filterViewModel, filterMember);
                return true;
            }
            var filterMemberParent = filterViewModel.GetFilterMember(memberToAdd.ParentMember);
            if (filterMemberParent == null)
                return false;
            if (filterMemberParent.IsLoaded)
            {
                var filterMember = CreateFilterMember(filterMemberParent.FilterViewModel, filterMemberParent,
                    memberToAdd, null);
                ((FilterMember) filterMemberParent).AddFilterMember(filterMember);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refuses a second live-update work while one is still queued, so a burst of changes
        /// collapses into one rebuild. The waiting work drains everything accumulated by the time
        /// it builds. Other works follow the base rules.
        /// </summary>
        protected override bool CanAddWorkToQueue(Work work)
        {
            if (work.Identity == LiveDataUpdateWorkId)
            {
                var queuedWorks = GetWorksQueue();
                var firstOrDefaultWork = queuedWorks.FirstOrDefault(w => w.Identity == LiveDataUpdateWorkId);
                return firstOrDefaultWork == null;
            }
            return base.CanAddWorkToQueue(work);
        }

        /// <summary>
        /// The base handling goes first. Otherwise, a work that is waiting to start marks the
        /// drilled filter member as expanded and the tuple member as loaded, then refreshes the
        /// grid. UserData must be an object array with the SwitchAxisMemberResult at index 1.
        /// </summary>
        protected override bool SwitchMemberWorkStartAction(Work work)
        {
            bool isProcessed = base.SwitchMemberWorkStartAction(work);
            if (isProcessed)
                return true;

            if (work.IsStartWaiting)
            {
                var workData = (object[])work.UserData;
                var switchMemberResult = (SwitchAxisMemberResult)workData[1];

                var filterMember = switchMemberResult.SwitchAxisFilterMember;
                if (filterMember != null)
                    filterMember.IsExpanded = true;
                ((Member)switchMemberResult.TupleMember).IsLoaded = true;

                OnRefreshGrid();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Starting a live-update work only refreshes the grid. The build it triggers then collects
        /// the pending changes. Derived classes can override this.
        /// </summary>
        protected virtual bool LiveDataUpdateWorkStartAction(Work work)
        {
            OnRefreshGrid();
            return true;
        }

        /// <summary>
        /// Base works are tried first. A live-update work is routed to
        /// LiveDataUpdateWorkStartAction, and any work that was handled is marked as started and no
        /// longer waiting.
        /// </summary>
        protected override bool StartWork(Work work)
        {
            bool isProcessed = base.StartWork(work);
            if (isProcessed)
                return true;
            if (work.Identity == LiveDataUpdateWorkId)
            {
                isProcessed = LiveDataUpdateWorkStartAction(work);
            }
            if (isProcessed)
            {
                work.IsStarted = true;
                work.IsStartWaiting = false;
            }
            return isProcessed;
        }

        /// <summary>
        /// Filter members created by this source are always FlatFilterMember instances.
        /// </summary>
        protected internal override IFilterMember CreateFilterMember(IFilterViewModel filterViewModel, IFilterMember parent,
                                                         IMember member, IFilterSource filterSource)
        {
            return new FlatFilterMember(filterViewModel, parent, member, filterSource);
        }

        /// <summary>
        /// Buffers the provider's added and deleted members and rows under the lock, updates the
        /// filter view models to match, then queues a live-update work to rebuild. Several calls
        /// before that work builds accumulate into a single change set.
        /// </summary>
        protected override void OnChangeableDataProviderSourceChanged(DataProviderSourceChangedEventArgs e)
        {
            IList<IMember> newAddedMembers = e.ChangeInfo.NewAddedMembers.ToList();
            IList<IMember> deletedMembers = e.ChangeInfo.DeletedMembers.ToList();
            // The cast requires the change info to be flat-data change info, which also carries
            // the added and deleted rows.
            var changeInfo = (FlatDataModelProviderSourceChangedInfo)e.ChangeInfo;
            lock (_liveChangedDataLocker)
            {
                foreach (IMember member in newAddedMembers)
                {
                    _liveNewAddedMembers.Add(member);
                }
                foreach (IMember member in deletedMembers)
                {
                    _liveDeletedMembers.Add(member);
                }
                foreach (DataRowMetadata data in changeInfo.NewAddedData)
                {
                    _liveNewAddedData.Add(data);
                }
                foreach (DataRowMetadata data in changeInfo.DeletedData)
                {
                    _liveDeletedData.Add(data);
                }
                // Additions are applied before removals, inside the same lock as the buffering.
                AddFilterMembers(changeInfo);
                RemoveFilterMembers(changeInfo);
            }
            // The work is enqueued outside the lock. CanAddWorkToQueue drops it if another
            // live-update work is already waiting, and that waiting work's build still picks up
            // these changes.
            EnqueueWork(new Work(LiveDataUpdateWorkId));
        }

        /// <summary>
        /// Before the provider is swapped, its settings are copied into the local fields, so they
        /// survive the swap and are pushed into the next provider by OnDataProviderChanged.
        /// </summary>
        protected override void OnDataProviderChanging()
        {
            base.OnDataProviderChanging();
            if (FlatDataProvider != null)
            {
                _cubesSettings = new List<CubeMetadata>();
                foreach (CubeMetadata cubeMetadata in FlatDataProvider.CubesSettings)
                {
                    _cubesSettings.Add(cubeMetadata);
                }
                _hierarchyDescriptors = new List<HierarchyDescriptor>();
                foreach (var hierarchyDescriptor in FlatDataProvider.HierarchyDescriptors)
                {
                    _hierarchyDescriptors.Add(hierarchyDescriptor);
                }
                _dimensionsGenerationMode = FlatDataProvider.DimensionsGenerationMode;
                _updateTimeout = FlatDataProvider.UpdateTimeout;
                _autoUpdate = FlatDataProvider.AutoUpdate;
            }
        }

        /// <summary>
        /// Pushes the locally held settings into the newly attached flat provider.
        /// </summary>
        protected override void OnDataProviderChanged()
        {
            base.OnDataProviderChanged();
            if (FlatDataProvider != null)
            {
                if (_cubesSettings != null)
                {
                    foreach (var cubeMetadata in _cubesSettings)
                    {
                        FlatDataProvider.CubesSettings.Add(cubeMetadata);
                    }
                    // Nulling the local list makes CubesSettings serve the provider's list from
                    // now on and keeps these entries from being added a second time.
                    _cubesSettings = null;
                }
                if (_hierarchyDescriptors != null)
                {
                    foreach (var hierarchyDescriptor in _hierarchyDescriptors)
                    {
                        FlatDataProvider.HierarchyDescriptors.Add(hierarchyDescriptor);
                    }
                    _hierarchyDescriptors = null;
                }
                FlatDataProvider.DimensionsGenerationMode = _dimensionsGenerationMode;
                FlatDataProvider.UpdateTimeout = _updateTimeout;
                FlatDataProvider.AutoUpdate = _autoUpdate;
            }
        }

        /// <summary>
        /// A loaded schema chains into loading the cubes. OnCubesLoaded then picks a cube.
        /// </summary>
        protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
            base.OnSchemaLoaded(e);
            LoadCubesAsync(string.Empty);
        }

        /// <summary>
        /// Selects the first loaded cube only when none is chosen yet, so an existing choice is
        /// kept.
        /// </summary>
        protected override void OnCubesLoaded(LoadCubesCompletedEventArgs e)
        {
            base.OnCubesLoaded(e);
            if (Cube == null && Cubes != null && Cubes.Count > 0)
                Cube = Cubes[0];
        }

        /// <summary>
        /// Parses the collection's InitialValue into hierarchies. Each regex match is a chain of
        /// bracketed names with an optional braced group, and the bracketed part is matched against
        /// hierarchy unique names in the current cube. Every hierarchy found is added as a filter
        /// view model, and HasInitializationData is set. Matches with no hierarchy are ignored.
        /// </summary>
        protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
            string initialValue = hierarchiesCollection.InitialValue;
            if (initialValue != null)
            {
                MatchCollection groupsMatches = Regex.Matches(initialValue, PreLoadedMembersPattern + PreFilteredMemberGroupsPattern);
                foreach (Match groupMatch in groupsMatches)
                {
                    string groupText = groupMatch.Value;
                    var memberMatch = Regex.Match(groupText, PreLoadedMembersPattern);
                    // Example: for "[Region].[Country]{…}" the lookup uses "[Region].[Country]".
                    // The braced group takes no part in it. The lookup requires Cube to be set.
                    var hierarchy = Cube.Dimensions.SelectMany(d => d.Hierarchies, (d, h) => new { d, h })
                        .Where(d => d.h.UniqueName == memberMatch.Value)
                        .Select(d => d.h).FirstOrDefault();
                    if (hierarchy != null)
                    {
                        HasInitializationData = true;
                        // An already registered view model is reused, so its filter state is kept.
                        // A new one is created only when none exists.
                        var filterViewModel = GetFilterViewModelFromHierarchy(hierarchy);
                        if (filterViewModel == null)
                        {
                            filterViewModel = CreateFilterViewModel(hierarchy);
                        }
                        hierarchiesCollection.Add(filterViewModel);
                    }
                }
            }
        }

        public static void RegisterResources(string name, Assembly assembly)
        { SR.AddResource(name, assembly); }

        public static void UnregisterResources(string name)
        { SR.RemoveResource(name); }
        public event EventHandler<EventArgs> SlicerProviderInitialized;

        /// <summary>
        /// The flag is set before the event is raised, so handlers already see the provider as
        /// initialized.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            IsSlicerProviderInitialized = true;
            if (SlicerProviderInitialized != null)
                SlicerProviderInitialized(this, EventArgs.Empty);
        }

        /// <summary>
        /// When the base unregisters the filter source, that source is marked selected.
        /// </summary>
        protected override bool UnregisterFilterSource(IFilterMember filterMember)
        {
            var result = base.UnregisterFilterSource(filterMember);
            if (result)
            {
                filterMember.FilterSource.IsSelected = true;
            }
            return result;
        }

        /// <summary>
        /// The data source itself is the OLAP view model that slicers work against.
        /// </summary>
        public IOlapViewModel OlapViewModel { get { return this; } }

        /// <summary>
        /// Adds the slicer only if it is not already in the cache.
        /// </summary>
        public void AddSlicer(IPivotDataSlicer slicer)
        {
            if (!_slicersCache.Contains(slicer))
                _slicersCache.Add(slicer);
        }

        /// <summary>
        /// The slicer's provider link is cleared only when the slicer was actually in the cache.
        /// </summary>
        public void RemoveSlicer(IPivotDataSlicer slicer)
        {
            if (_slicersCache.Remove(slicer))
                slicer.SlicerProvider = null;
        }

        public void QueryUpdateSlicersState(IPivotDataSlicer changeSource, IEnumerable<IPivotDataSlicerItem> changedSlicerItems)
        {
        }

        public IEnumerable<IPivotDataSlicer> GetSlicers()
        {
            return _slicersCache.GetItems<IPivotDataSlicer>();
        }

        /// <summary>
        /// Returns every hierarchy of every dimension in the current cube, or null when no cube is
        /// set.
        /// </summary>
        public IEnumerable<IHierarchy> GetHierarchies()
        {
            if (Cube != null)
            {
                return Cube.Dimensions.SelectMany(d => d.Hierarchies);
            }
            return null;
        }

        /// <summary>
        /// If any level is not yet in the provider's level cache (index -1), one asynchronous
        /// member load is started for the whole hierarchy. The levels are returned right away
        /// either way. A null hierarchy gives null.
        /// </summary>
        public IEnumerable<ILevel> GetLevels(IHierarchy hierarchy)
        {
            if (hierarchy != null)
            {
                foreach (ILevel level in hierarchy.Levels)
                {
                    if (FlatDataProvider.GetLevelCacheIndex(level) == -1)
                    {
                        FlatDataProvider.LoadMembersAsync(Cube, hierarchy);
                        break;
                    }
                }
                return hierarchy.Levels;
            }
            return null;
        }

        public event EventHandler<GetFilterSourcesCompletedEventArgs> GetFilterSourcesCompleted;

        /// <summary>
        /// Completes synchronously by raising GetFilterSourcesCompleted, with the level as user
        /// data, but only when the level is loaded. For an unloaded level nothing is raised. A
        /// missing filter view model is created and registered first. Filter members are then
        /// ensured down to the level's depth, and one filter source per member is collected,
        /// ordered by caption.
        /// </summary>
        public void GetFilterSourcesAsync(ILevel level)
        {
            var levelInternal = (Level)level;
            if (levelInternal.IsLoaded)
            {
                IList<IFilterSource> filterSources = new List<IFilterSource>();
                
                //find all the filter members for the filterViewModel of this level
                var filterViewModel = GetFilterViewModelFromHierarchy(level.ParentHierarchy);
                if (filterViewModel == null)
                {
                    filterViewModel = CreateFilterViewModel(level.ParentHierarchy);
                    RegisterFilterViewModel(filterViewModel, filterViewModel.Hierarchy);
                }
                // Each top-level filter member is walked down to the requested depth before its
                // members are looked up.
                foreach (var filterMember in filterViewModel.FilterMembers)
                {
                    EnsureFilterViewModelMembers(filterMember, level.Depth);
                }

                foreach (IMember member in level.Members.OrderBy(m => m.Caption))
                {
                    var _filterMember = filterViewModel.GetFilterMember(member);

                    // Each member of the level is expected to have a filter member after the walk
                    // above.
                    filterSources.Add(_filterMember.FilterSource);
                }
                RaiseGetFilterSourcesCompleted(filterSources, null, false, level);
            }
        }

        /// <summary>
        /// Recursively walks from a filter member down to levelDepth, setting IsExpanded to true
        /// while it visits the children. It restores the original flag afterwards, so the member's
        /// visible expansion state is unchanged on return. The recursion stops once a member is at
        /// or below the target depth.
        /// </summary>
        private void EnsureFilterViewModelMembers(IFilterMember parentFilterMember, int levelDepth)
        {
            if (levelDepth > parentFilterMember.Member.LevelDepth)
            {
                bool isExpanded = parentFilterMember.IsExpanded;
                parentFilterMember.IsExpanded = true;
                foreach (var childFilterMember in parentFilterMember.FilterMembers)
                {
                    EnsureFilterViewModelMembers(childFilterMember, levelDepth);
                }
                parentFilterMember.IsExpanded = isExpanded;
            }
        }

        /// <summary>
        /// Releases the level's filter source items through the overload, passing true.
        /// </summary>
        public void ReleaseFilterSourceItems(ILevel level)
        {
             ReleaseFilterSourceItems(level, true);
        }

        /// <summary>
        /// Raises GetFilterSourcesCompleted only if a handler is attached, forwarding the sources,
        /// the error, the preserve flag and the user data.
        /// </summary>
        private void RaiseGetFilterSourcesCompleted(IEnumerable<IFilterSource> filterSources,
                                                    Exception ex , bool hasPreserverException, object userData)
        {
            if (GetFilterSourcesCompleted != null)
                GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(filterSources, ex,
                                                                                       hasPreserverException, userData));
        }

        /// <summary>
        /// Set once OnInitialized has run, before SlicerProviderInitialized is raised.
        /// </summary>
        public bool IsSlicerProviderInitialized
        { get; private set; }
    }
}
