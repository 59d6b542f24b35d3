/*
 * Holds the state of an OLAP pivot view and turns changes to it into queries: the cube and measure
 * group in use, the Filters, Columns, Rows and Measures areas, and the cells currently shown. Each
 * area change, member expand or collapse and explicit refresh becomes a Work item; one item is
 * current and the rest wait in a queue guarded by _workLocker, and a started item runs
 * BuildDataInternal on a thread-pool worker whose completion is posted back through a TaskFactory
 * on UITaskScheduler.Instance. Every answer then passes through four stages: FullResult keeps
 * every fetched tuple, RawResult keeps only the visible ones, HierarchizedResult reorders tuples
 * by the level sort rules, and Result reorders rows by the value sort descriptors. Choosing a cube
 * starts a chain of provider loads (measures, dimensions, measure groups, measure-group
 * dimensions) that ends in CreateMetadataTree. CreateMetadataTree builds the field tree, applies
 * the initial area items once and resumes any held work.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Markup;
using Synetors.Olap.Core;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;

namespace Synetors.Olap
{
    /// <summary>
    /// A class that encapsulates the origin of the OLAP data.
    /// </summary>
    [ContentProperty("ConnectionSettings")]

    public abstract class DataSourceBase : IOlapViewModel, INotifyPropertyChanged, ISortableOlapDatasource, ISupportInitialize
    {
        #region Members
        #region Private

        #region Working members
        // list of hierarchies that can be placed at Filters, Columns and Rows
        private readonly UniqueItemsCollectionsGroup<AreaItemsCollection> _filtersUniqueGroup =
            new UniqueItemsCollectionsGroup<AreaItemsCollection>();

        // list of hierarchies that can be placed at Measures
        private readonly UniqueItemsCollectionsGroup<AreaItemsCollection> _measuresUniqueGroup =
            new UniqueItemsCollectionsGroup<AreaItemsCollection>();

        /// <summary>
        /// Root items of the field tree. CreateMetadataTree clears this collection and adds one
        /// cube item on each rebuild, and OnCubeChanged clears it when the cube becomes null;
        /// Metadata exposes the same instance, so bound views keep their subscription.
        /// </summary>
        private readonly ObservableCollection<HierarchicalItem> _metadata = new ObservableCollection<HierarchicalItem>();

        /// <summary>
        /// Filters, Columns and Rows, and also _rowsGroups, are all built over the same
        /// _filtersUniqueGroup in the constructor, while Measures gets its own group. These
        /// readonly instances are never replaced; the public setters only copy InitialValue into
        /// them, so the CollectionChanged subscriptions made in the constructor stay valid for the
        /// life of the source.
        /// </summary>
        private readonly AreaItemsCollection _filters;
        private readonly AreaItemsCollection _columns;
        private readonly AreaItemsCollection _rows;

        private readonly AreaItemsCollection _rowsGroups;

        private readonly AreaItemsCollection _rowsCollection;
        private readonly AreaItemsCollection _measures;
        /// <summary>
        /// Wrapper around _cubesList, created lazily by the Cubes getter.
        /// DataProviderLoadCubesCompleted refills the list and replaces the wrapper through the
        /// protected Cubes setter, which raises PropertyChanged.
        /// </summary>
        private OlapElementCollection<ICube> _cubes;
        private List<ICube> _cubesList;
        private OlapElementCollection<IMeasureGroup> _measureGroups;
        /// <summary>
        /// The cube in use. It is assigned only through the Cube setter once cubes are loaded; a
        /// change clears the areas of the previous cube and starts OnCubeChanged.
        /// </summary>
        private ICube _cube;
        private IMeasureGroup _measureGroup;
        /// <summary>
        /// Provider used for every schema, cube, metadata and member load. The DataProvider setter
        /// also drives SkipRefreshGrid, so work is held while this is null.
        /// </summary>
        private IDataProvider _dataProvider;
        private bool _processing;
        /// <summary>
        /// Worker that runs BuildDataInternal. BuildDataAsync creates it lazily; RunWorkerCompleted
        /// unhooks and drops it once no current work remains, so each busy period gets a fresh
        /// instance.
        /// </summary>
        private BackgroundWorker _currentWorker;
        /// <summary>
        /// Explicit sort direction per level unique name, written by SwitchMemberSortDirection and
        /// SetMemberSortDirection. SetSortKey reads it before any default, and
        /// CheckHeaderSortingMembers removes the entries for levels of hierarchies taken out of an
        /// area.
        /// </summary>
        private IDictionary<string, ListSortDirection> _membersSortDirections = new Dictionary<string, ListSortDirection>();
        /// <summary>
        /// Per-level default direction and sort behavior. GetLevelDefaultSortDirection and
        /// GetLevelSortBehavior take the first entry whose LevelUniqueName matches; levels without
        /// an entry fall back to LevelFirstSortDirection and PreserveMembersOrder.
        /// </summary>
        private List<LevelSortDirection> _levelDefaultSortDirections = new List<LevelSortDirection>();
        private bool _parentInFrontForColumns;
        private bool _parentInFrontForRows;
        private bool _deferredLayoutUpdate;
        /// <summary>
        /// Set by LoadInitialAreaItems once the initial area values have been applied, and reset by
        /// DataProviderLoadSchemaCompleted. While it is false, the cube and measure group loads
        /// pick their initial values by name; once it is true they fall back to null cube and the
        /// All measure group.
        /// </summary>
        private bool _isMetadaLoaded;
        /// <summary>
        /// Set when LoadSchemaAsync is called during initialization or while Processing is true.
        /// EndInitialization and the end of RunWorkerCompleted check it and call LoadSchemaAsync
        /// again.
        /// </summary>
        private bool _loadSchemaPending;
        /// <summary>
        /// Set by OnCubeChanged and cleared at the end of CreateMetadataTree. While it is set, the
        /// MeasureGroup setter does not rebuild the tree itself, and the load completions keep the
        /// measures-dimensions-measure-groups chain going.
        /// </summary>
        private bool _cubeChanged;
        /// <summary>
        /// Values given to Cube and MeasureGroup during initialization, or as name-only StringCube
        /// and StringMeasureGroup instances. They are resolved by name against the loaded cubes and
        /// measure groups once those arrive.
        /// </summary>
        private ICube _initialCubeValue;
        private IMeasureGroup _initialMeasureGroupValue;
        /// <summary>
        /// True only after a successful cube list load. LoadCubesAsync and
        /// DataProviderLoadSchemaCompleted reset it, and while it is false the Cube setter drops
        /// real cubes and only stores name-only values.
        /// </summary>
        private bool _cubesLoaded;
        /// <summary>
        /// The two caches hold every tuple of FullResult's axes in order; the two visible lists
        /// hold the subset currently shown. CreateResultCache fills all four from a server result,
        /// SwitchMemberWorkStartAction and ExtendResultCache edit them in place, and
        /// CreateVisibleResult and CreateFullResult turn them back into results. PivotGrid swaps
        /// the row and column lists.
        /// </summary>
        private IList<ITuple> _visibleColumnsTuples = new List<ITuple>();
        private IList<ITuple> _visibleRowsTuples = new List<ITuple>();
        private IList<ITuple> _columnsTuplesCache = new List<ITuple>();
        private IList<ITuple> _rowsTuplesCache = new List<ITuple>();

        /// <summary>
        /// Created on first read of SortDescriptors; GetTupleSortDirections reads this field
        /// directly and so relies on an earlier read of SortDescriptors.
        /// </summary>
        private SortDescriptionCollection _sortDescriptors;

        /// <summary>
        /// Guards _workQueue and _currentWork in the work pipeline methods. Monitor locks are
        /// re-entrant, so OnPrepareWork and FinishWork can lock again while EnqueueWork already
        /// holds the lock.
        /// </summary>
        private object _workLocker = new object();
        /// <summary>
        /// Works waiting behind _currentWork, taken first-in first-out by QueryNextWork.
        /// OnPrepareWork, CanAddWorkToQueue and ClearAreaItemsCollections prune it.
        /// </summary>
        private IList<Work> _workQueue = new List<Work>();
        /// <summary>
        /// Tracks whether UpdateMeasureListViewModel has inserted MeasureListViewModel into Rows or
        /// Columns, so a second measure change does not insert it twice.
        /// </summary>
        private bool _isMeasureListVisible;
        /// <summary>
        /// The work being started or run; null when the pipeline is idle. EnqueueWork starts new
        /// work directly only when this is null, and FinishWork moves it to the next queued item.
        /// </summary>
        private Work _currentWork;
        /// <summary>
        /// Registry of filter view models per hierarchy, filled by RegisterFilterViewModel from the
        /// area change handlers and emptied per hierarchy by UnregisterFilterViewModel.
        /// GetFilterViewModelFromHierarchy and UnregisterFilterSource read it.
        /// </summary>
        private IDictionary<IHierarchy, HierarchyInfo> _registeredHierarchies = new Dictionary<IHierarchy, HierarchyInfo>();
        private AreaFieldSettings _areaFieldSettings;
        /// <summary>
        /// Number of filter view models added to Filters whose member loading is still awaited on a
        /// background worker. While it is above zero, AxisChanged work tagged "Filters" stays
        /// deferred; the worker that brings it back to zero resumes the current work.
        /// </summary>
        private int _notLoadedFilters;

        /// <summary>
        /// Registry entry for one hierarchy: its filter view model, the area collection it was last
        /// added to and that area's name, "Columns", "Rows" or "Filters". UnregisterFilterSource
        /// uses AreaItemsCollection to tell whether the hierarchy is still placed.
        /// </summary>
        private class HierarchyInfo
        {
            #region Public Properties
            public IHierarchy Hierarchy { get; set; }

            public IFilterViewModel FilterViewModel { get; set; }

            public AreaItemsCollection AreaItemsCollection { get; set; }

            public string Location { get; set; }
            #endregion // Public Properties
        }
        #endregion

        #endregion

        #region Internal & Protected

        #region Working members
        /// <summary>
        /// The name of the Result property.
        /// </summary>
        public const string ResultPropertyName = "Result";

        #region Work identities
        /// <summary>
        /// Identities of the built-in work kinds. StartWork, FinishWork, CanAddWorkToQueue and
        /// OnPrepareWork switch on them; any other identity goes to the UnknownWorkStartAction and
        /// UnknownWorkFinishAction hooks.
        /// </summary>
        protected const string RefreshGridWorkId = "RefreshGrid";
        protected const string AxisChangedWorkId = "AxisChanged";
        protected const string SwitchMemberWorkId = "SwitchMember";
        #endregion // Work identities
        #endregion // Working members
        #endregion // Internal & Protected
        #endregion // Members

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the DataSourceBase class.
        /// </summary>
        protected DataSourceBase()
        {
            // Set first so the collection subscriptions and initial values below cannot start
            // queries. While it is true, StartWork only marks work as start-waiting; the
            // DataProvider setter later sets it to whether the provider is null.
            SkipRefreshGrid = true;
            _filters = new AreaItemsCollection(_filtersUniqueGroup);
            _columns = new AreaItemsCollection(_filtersUniqueGroup);
            _rows = new AreaItemsCollection(_filtersUniqueGroup);
            _rowsGroups = new AreaItemsCollection(_filtersUniqueGroup);
            _rowsCollection = new AreaItemsCollection(new UniqueItemsCollectionsGroup<AreaItemsCollection>());
            _measures = new AreaItemsCollection(_measuresUniqueGroup);

            // The measure list view model is built over _measures with the localized "Measures"
            // caption. It is the single item that UpdateMeasureListViewModel inserts into Rows or
            // Columns when more than one measure is present.
            this.MeasureListViewModel = new MeasureListViewModel(SR.GetString("Measures"), _measures);
            this.MeasureListViewModel.MeasureListLocation = MeasureListLocation;

            // Sets the measure list index to -1 through the public setter. No measure list sits in
            // an axis yet, so nothing moves; UpdateMeasureListViewModel later treats -1 as "append
            // at the end of the axis".
            MeasureListIndex = -1;

            // The private handlers first call the virtual OnXChanged overloads, which register,
            // attach and detach view models, and then enqueue AxisChanged or RefreshGrid work for
            // the change.
            Columns.CollectionChanged += OnColumnsChanged;
            Rows.CollectionChanged += OnRowsChanged;
            Filters.CollectionChanged += OnFiltersChanged;
            Measures.CollectionChanged += OnMeasuresChanged;

            // With members order preserved, levels that have no explicit or default direction keep
            // the server ordinal order in SetSortKey, and GetLevelSortBehavior reports System for
            // them.
            PreserveMembersOrder = true;

            // All four stages start as Result.Empty, the value that RunWorkerCompleted and
            // OnCubeChanged use to mean "no data".
            FullResult = Data.Base.Result.Empty;
            RawResult = Data.Base.Result.Empty;
            HierarchizedResult = Data.Base.Result.Empty;
            Result = Data.Base.Result.Empty;

        }

        /// <summary>
        /// Initializes a new instance of the DataSourceBase class.
        /// </summary>
        protected DataSourceBase(IDataProvider provider)
            : this()
        {
            // Goes through the DataProvider setter, so the provider's source-changed event is
            // hooked, the schema is marked dirty and SkipRefreshGrid is cleared for a non-null
            // provider.
            DataProvider = provider;
        }
        #endregion

        #region Events

        #region PropertyChanged

        /// <summary>
        /// Backing delegate raised by OnPropertyChanged; the explicit accessors only combine and
        /// remove handlers.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }

            remove { _propertyChanged -= value; }
        }
        #endregion // PropertyChanged

        #region LoadSchemaCompleted

        private EventHandler<LoadSchemaCompletedEventArgs> _loadSchemaCompleted;
        /// <summary>
        /// Occurs when an asynchronous operation to download the database and cube names has completed.
        /// </summary>
        public event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted
        {
            add { _loadSchemaCompleted += value; }

            remove { _loadSchemaCompleted -= value; }
        }
        #endregion // LoadSchemaCompleted

        #region LoadCubesCompleted
        private EventHandler<LoadCubesCompletedEventArgs> _loadCubesCompleted;
        /// <summary>
        /// Occurs when an asynchronous operation to download the cubes names has completed.
        /// </summary>
        public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted
        {
            add { _loadCubesCompleted += value; }

            remove { _loadCubesCompleted -= value; }
        }
        #endregion // LoadCubesCompleted

        #region LoadMeasuresCompleted

        /// <summary>
        /// The explicit accessors for this and the following events combine into and remove from
        /// backing delegates with Delegate.Combine and Delegate.Remove; the matching OnX methods
        /// raise them with this as sender.
        /// </summary>
        private EventHandler<AsyncCompletedEventArgs> _loadMeasuresCompleted;

        /// <summary>
        /// Occurs when an asynchronous operation to download the measures hierarchy for a cube is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted
        {
            add { _loadMeasuresCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Combine(_loadMeasuresCompleted, value); }

            remove { _loadMeasuresCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Remove(_loadMeasuresCompleted, value); }
        }

        #endregion // LoadMeasuresCompleted

        #region LoadMeasureGroupsCompleted

        private EventHandler<AsyncCompletedEventArgs> _loadMeasureGroupsCompleted;

        /// <summary>
        /// Occurs when an asynchronous operation to download the measure groups hierarchy for a cube is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted
        {
            add { _loadMeasureGroupsCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Combine(_loadMeasureGroupsCompleted, value); }

            remove { _loadMeasureGroupsCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Remove(_loadMeasureGroupsCompleted, value); }
        }

        #endregion // LoadMeasureGroupsCompleted

        #region LoadDimensionsCompleted

        private EventHandler<AsyncCompletedEventArgs> _loadDimensionsCompleted;

        /// <summary>
        /// Occurs when an asynchronous operation to download the dimensions hierarchy for a cube is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted
        {
            add { _loadDimensionsCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Combine(_loadDimensionsCompleted, value); }

            remove { _loadDimensionsCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Remove(_loadDimensionsCompleted, value); }
        }

        #endregion // LoadDimensionsCompleted

        #region LoadMembersCompleted
        private EventHandler<AsyncCompletedEventArgs> _loadMembersCompleted;

        /// <summary>
        /// Occurs when an asynchronous operation to download the dimensions members for a cube is completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted
        {
            add { _loadMembersCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Combine(_loadMembersCompleted, value); }

            remove { _loadMembersCompleted = (EventHandler<AsyncCompletedEventArgs>)Delegate.Remove(_loadMembersCompleted, value); }
        }
        #endregion // LoadMembersCompleted

        #region ResultChanged

        private EventHandler<ResultChangedEventArgs> _resultChanged;
        /// <summary>
        /// Occurs when an asynchronous operation that changes the final result set of cells has completed.
        /// It includes: when creating a query or drilling down on any hierarchy.
        /// </summary>
        public event EventHandler<ResultChangedEventArgs> ResultChanged
        {
            add { _resultChanged = (EventHandler<ResultChangedEventArgs>)Delegate.Combine(_resultChanged, value); }

            remove { _resultChanged = (EventHandler<ResultChangedEventArgs>)Delegate.Remove(_resultChanged, value); }
        }
        #endregion // ResultChanged

        #region Initialized
        private EventHandler<EventArgs> _initializedEventHandler;
        /// <summary>
        /// Occurs when the hierarchies metadata is loaded. The DataSource is ready to be displayed in the xamOlapGrid.
        /// </summary>
        public event EventHandler<EventArgs> Initialized
        {
            add { _initializedEventHandler = (EventHandler<EventArgs>)Delegate.Combine(_initializedEventHandler, value); }

            remove { _initializedEventHandler = (EventHandler<EventArgs>)Delegate.Remove(_initializedEventHandler, value); }
        }
        #endregion // Initialized

        private EventHandler<MetadataTreeEventArgs> _metadataTreeItemAdding;
        /// <summary>
        /// Occurs when a member adding to the metadata tree.
        /// </summary>
        public event EventHandler<MetadataTreeEventArgs> MetadataTreeItemAdding
        {
            add { _metadataTreeItemAdding = (EventHandler<MetadataTreeEventArgs>)Delegate.Combine(_metadataTreeItemAdding, value); }

            remove { _metadataTreeItemAdding = (EventHandler<MetadataTreeEventArgs>)Delegate.Remove(_metadataTreeItemAdding, value); }
        }

        #endregion // Events

        #region Raw members DataProperties
        /// <summary>
        /// Gets or sets a value indicating whether you wish to show or hide the child dimension members
        /// that are grouped under a parent dimension member in the axis/query in the xamOlapGrid.
        /// </summary>
        public HierarchyExpansionMode HierarchyExpansionMode { get; set; }

        // This is not a [DataProperty] in the data source because this is a collection.
        /// <summary>
        /// Gets a collection of ICube presenting cubes you can use as a source of OLAP data.
        /// </summary>
        public OlapElementCollection<ICube> Cubes
        {
            // Created on first read over CubesList, so the collection is empty but not null before
            // any cube load.
            get
            {
                if (_cubes == null)
                {
                    _cubes = new OlapElementCollection<ICube>(CubesList);
                }
                return _cubes;
            }
            protected set
            {
                _cubes = value;
                OnPropertyChanged("Cubes");
            }
        }

        /// <summary>
        /// Gets or sets an ICube presenting the cube you can use as a source of OLAP data.
        /// </summary>
        [TypeConverter(typeof(StringToCubeConverter))]
        public ICube Cube
        {
            get
            {
                return _cube;
            }
            set
            {

                // During initialization the value is only stored; EndInitialization applies it
                // again once all properties are set.
                if (IsInitializing)
                {
                    _initialCubeValue = value;
                    return;
                }

                // it is the initial value with the cube name in the case of successful Deserialization
                if (value is StringCube)
                {
                    // A name-only cube is kept as the initial value. When cubes are already
                    // loaded, Cube is reassigned with the loaded cube of that name, which
                    // re-enters this setter with a real cube; otherwise
                    // DataProviderLoadCubesCompleted resolves the name later.
                    _initialCubeValue = value;

                    if (_cubesLoaded)
                        Cube = Cubes[((StringCube)_initialCubeValue).Name];
                    return;
                }

                // Until the cube list is loaded, assignments of real cubes are dropped. Afterwards
                // a non-null cube that is not in Cubes throws ArgumentException, and null is
                // accepted and clears the selection.
                if (_cubesLoaded)
                {
                    // tracking Cube changing...
                    if (value != null)
                        if (!Cubes.Contains(value))
                            throw new ArgumentException("WrongCube");

                    // Only a real change does work. The areas are cleared only when a previous
                    // cube existed, so items applied before the first cube arrives survive; the
                    // field is set before OnCubeChanged, which reads Cube.
                    if (_cube != value)
                    {
                        if (_cube != null)
                            ClearAreaItemsCollections();
                        _cube = value;
                        OnCubeChanged();
                        OnPropertyChanged("Cube");
                    }

                    // trying to recreate and reattach
                    // dimensions and hierarchies resulted in memory overflow (and it isn't safe when server hangs up)
                    // thus the same objects should be used across one data source
                }
            }
        }


        /// <summary>
        /// Gets or sets an IMeasureGroup presenting a measure group you can use as a source of OLAP data.
        /// </summary>
        [TypeConverter(typeof(StringToMeasureGroupConverter))]
        public IMeasureGroup MeasureGroup
        {
            get
            {
                return _measureGroup;
            }
            set
            {

                // During initialization the value is only stored; EndInitialization applies it
                // again.
                if (IsInitializing)
                {
                    _initialMeasureGroupValue = value;
                    return;
                }

                // it is the initial value with the measure group name in the case of successful Deserialization
                if (value is StringMeasureGroup)
                {
                    // A name-only measure group is kept as the initial value. It is resolved at
                    // once only when the current cube's measure-group dimensions are loaded;
                    // otherwise DataProviderLoadMeasureGroupsCompleted picks it by name.
                    _initialMeasureGroupValue = value;

                    if (Cube != null && ((Cube)Cube).MeasureGroupDimensionsLoaded)
                        MeasureGroup = MeasureGroups[((StringMeasureGroup)_initialMeasureGroupValue).Name];
                    return;
                }


                // A changed group raises PropertyChanged and rebuilds the field tree so measures
                // and dimensions are filtered to the new group. While a cube change is still
                // loading, the rebuild is left to the end of that load chain.
                if (_measureGroup != value)
                {
                    _measureGroup = value;
                    OnPropertyChanged("MeasureGroup");
                    if (!_cubeChanged)
                        CreateMetadataTree();
                }

            }
        }

        /// <summary>
        /// Gets an OlapElementCollection presenting measure groups you can use as a source of OLAP data.
        /// </summary>
        public OlapElementCollection<IMeasureGroup> MeasureGroups {
            get
            {
                return _measureGroups;
            }

            // Private setter used by OnCubeChanged and DataProviderLoadMeasureGroupsCompleted; it
            // notifies only on a real change.
            private set
            {
                if (_measureGroups != value)
                {
                    _measureGroups = value;
                    OnPropertyChanged("MeasureGroups");
                }
            }
        }
        #endregion

        #region Wrapped members
        /// <summary>
        /// The field tree roots, rebuilt by CreateMetadataTree.
        /// </summary>
        public ObservableCollection<HierarchicalItem> Metadata { get { return _metadata; } }

        #region AreaItemsCollections DataProperties
        /// <summary>
        /// Gets or sets a value that indicates a collection of filter items you can use as a source of OLAP data.
        /// </summary>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Filters {
            // The setter copies only InitialValue from the converted collection into the existing
            // one and never replaces the instance. LoadInitialAreaItems consumes that value once
            // metadata is loaded.
            get { return _filters; }

            // we can avoid reseting here, but we place this property in the data source and thus Filters property will be initialized
            set { _filters.InitialValue = value.InitialValue; }
        }

        /// <summary>
        /// Gets or sets a value that indicates a collection of column items you can use as a source of OLAP data.
        /// </summary>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Columns { 
            get { return _columns; } 
            set { _columns.InitialValue = value.InitialValue; } 
        }

        /// <summary>
        /// Gets or sets a value that indicates a collection of row items you can use as a source of OLAP data.
        /// </summary>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Rows { 
            get { return _rows; } 
            set { _rows.InitialValue = value.InitialValue; }
        }

        /// <summary>
        /// Gets or sets a value that indicates a collection of measure items you can use as a source of OLAP data.
        /// </summary>
        [TypeConverter(typeof(StringToAreaMemberCollectionConverter))]
        public AreaItemsCollection Measures { 
            get { return _measures; }
            set { _measures.InitialValue = value.InitialValue; }
        }

        #endregion

        /// <summary>
        /// Gets or sets an ExceptionException object that represents the error occured during the pivoting.
        /// If no exception is in effect the Error property is empty.
        /// </summary>
        public Exception Error { get; protected set; }
        /// <summary>
        /// Gets or sets an integer that describes the position (index) of the MeasureList object.
        /// </summary>
        public int MeasureListIndex
        {
            // Reads the measure list view model's index through the virtual GetMeasureListIndex.
            get
            {
                return GetMeasureListIndex();
            }

            set
            {
                // The requested index is recorded even when it equals the current one. The measure
                // list is then moved only within the axis that holds it now.
                DesiredMeasureListIndex = value;
                if (value != MeasureListIndex)
                {
                    SetMeasureListIndex(value);
                    int targetIndex = -1;

                    // The measure list is removed and inserted again at the requested index,
                    // clamped to the axis length after removal. For example, with Rows [A, ML, B]
                    // and value 5, Rows.Count is 2 after removal, so the list is inserted at 2 and
                    // ends up last.
                    if (MeasureListLocation == Olap.MeasureListLocation.Rows)
                    {
                        if (Rows.Where(item => item is IMeasureListViewModel).FirstOrDefault() != null)
                        {
                            MeasureListViewModel measureList = Rows.Where(item => item is IMeasureListViewModel).Cast<MeasureListViewModel>().FirstOrDefault();

                            IsSwitchingAreaItemLocation = true;
                            // SkipRefreshGrid is raised only around the removal, so the removal's
                            // AxisChanged work becomes current but start-waiting. The insert's
                            // AxisChanged work is then refused by CanAddWorkToQueue and instead
                            // starts that held current work, giving one query for the move;
                            // IsSwitchingAreaItemLocation keeps the change handlers from dropping
                            // sort directions and releasing filter sources.
                            SkipRefreshGrid = true;
                            Rows.Remove(measureList);
                            SkipRefreshGrid = false;

                            targetIndex = value < Rows.Count ? value : Rows.Count;
                            Rows.Insert(targetIndex, measureList);
                            IsSwitchingAreaItemLocation = false;
                        }
                    }
                    else
                    {
                        if (Columns.Where(item => item is IMeasureListViewModel).FirstOrDefault() != null)
                        {
                            MeasureListViewModel measureList = Columns.Where(item => item is IMeasureListViewModel).Cast<MeasureListViewModel>().FirstOrDefault();
                            IsSwitchingAreaItemLocation = true;
                            SkipRefreshGrid = true;
                            Columns.Remove(measureList);
                            SkipRefreshGrid = false;
                            targetIndex = value < Columns.Count ? value : Columns.Count;
                            Columns.Insert(targetIndex, measureList);
                            IsSwitchingAreaItemLocation = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets an MeasureListLocation object that specifies whether measure list is placed in rows or in columns.
        /// </summary>
        public MeasureListLocation MeasureListLocation
        {
            get
            {
                return MeasureListViewModel.MeasureListLocation;
            }

            set
            {
                // Moves the measure list to the other axis at the current MeasureListIndex,
                // clamped to the target axis length. For example, with index 3 and a target axis
                // of two items, the list is inserted at 2.
                if(value != MeasureListLocation)
                {
                    IsSwitchingAreaItemLocation = true;
                    // The view model's location is changed first, so the MeasureListLocation read
                    // in the branch below already returns the new side. Each remove and insert
                    // then enqueues its own AxisChanged work, subject to the queue merging rules.
                    MeasureListViewModel.MeasureListLocation = value;
                    if (MeasureListLocation == Olap.MeasureListLocation.Rows)
                    {
                        if (Columns.Where(item => item is IMeasureListViewModel).FirstOrDefault() != null)
                        {
                            MeasureListViewModel measureList = Columns.Where(item => item is IMeasureListViewModel).Cast<MeasureListViewModel>().FirstOrDefault();

                            int index = MeasureListIndex < Rows.Count ? MeasureListIndex : Rows.Count;

                            Columns.Remove(measureList);
                            Rows.Insert(index, measureList);
                        }
                    }
                    else
                    {
                        if (Rows.Where(item => item is IMeasureListViewModel).FirstOrDefault() != null)
                        {
                            IMeasureListViewModel measureList = Rows.Where(item => item is IMeasureListViewModel).Cast<IMeasureListViewModel>().FirstOrDefault();
                            int index = MeasureListIndex < Columns.Count ? MeasureListIndex : Columns.Count;

                            Rows.Remove(measureList);
                            Columns.Insert(index, measureList);
                        }
                    }
                    IsSwitchingAreaItemLocation = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the client set explicit location of MeasureListViewModel.
        /// </summary>
        public bool IsSwitchingAreaItemLocation { get; set; }
        #endregion

        #region Raw members
        /// <summary>
        /// Gets the final result set that should be visualized.
        /// </summary>
        public IResult Result { get; protected set; }
        #endregion

        #region Wrapped members
        /// <summary>
        /// Gets a value indicating whether the current asynchronous operation is in progress.
        /// </summary>
        public bool Processing
        {
            get { return _processing; }
            // IsBusy mirrors Processing, and both names are notified on each real change.
            protected set
            {
                if (_processing != value)
                {
                    _processing = value;
                    IsBusy = _processing;
                    OnPropertyChanged("Processing");
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the DataSource will process some work in the near future..
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// Gets or sets value that indicates a terms related to the different measures
        /// and used for injecting "empty" member into the axes.
        /// </summary>
        public IMeasureListViewModel MeasureListViewModel { get; private set; }


        /// <summary>
        /// Gets or sets the physical OLAP data in one structure.
        /// </summary>
        public IConnectionSettings ConnectionSettings
        {
            // Reads through the current provider and is null when there is none. The setter
            // resolves a new provider for the settings from OlapContainer and assigns it through
            // DataProvider.
            get { return DataProvider == null ? null : DataProvider.ConnectionSettings; }
            set { DataProvider = OlapContainer<IDataProvider>.Instance.Resolve(value); }
        }


        #region ParentInFront members
        /// <summary>
        /// Gets or sets a value that indicates whether the interconnect column members are places
        /// before or after the parent column members.
        /// </summary>
        public virtual bool ParentInFrontForColumns
        {
            get
            {
                return _parentInFrontForColumns;
            }
            set
            {
                if (_parentInFrontForColumns != value)
                {
                    _parentInFrontForColumns = value;
                    OnPropertyChanged("ParentInFrontForColumns");

                    // When a raw result exists, flipping the parent position only reorders the
                    // data held in memory: RawResult is hierarchized again, sorted, and announced
                    // with ResultChanged, with no server query.
                    if (RawResult != null)
                    {
                        HierarchizedResult = HierarchizeResult(RawResult, GetDataSourceState(null));
                        SortResult();

                        DataSourceState sourceState = GetDataSourceState(null);
                        ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
                        OnResultChanged(eventArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the interconnect rows members are places
        /// before or after the parent rows members.
        /// </summary>
        public virtual bool ParentInFrontForRows
        {
            get
            {
                return _parentInFrontForRows;
            }
            set
            {
                if (_parentInFrontForRows != value)
                {
                    _parentInFrontForRows = value;
                    OnPropertyChanged("ParentInFrontForRows");

                    if (RawResult != null)
                    {
                        // Same local re-hierarchize and re-sort as for columns, using the row
                        // setting instead.
                        HierarchizedResult = HierarchizeResult(RawResult, GetDataSourceState(null));
                        SortResult();

                        DataSourceState sourceState = GetDataSourceState(null);
                        ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
                        OnResultChanged(eventArgs);
                    }
                }
            }
        }
        #endregion

        #region UI pivoting members

        /// <summary>
        /// Gets or sets a value that controls whether a visual refresh is performed each time a member is dropped into an axis on the pivot grid.
        /// 
        /// By default, xamOlapGrid control updates the visual display immediately after a user drags a member out of the axis or field selector and drops it 
        /// somewhere else (if the drop is valid), otherwise the member returns to its original position. 
        /// This allows users to instantly see the results of the pivot operation. However, this approach is less than ideal for large data sets, 
        /// where it might take a long time to update the pivot grid with pivoted information. 
        /// xamOlapGrid control exposes API features to improve the pivoting performance of the pivot grid.
        /// </summary>
        public bool DeferredLayoutUpdate
        {
            get
            {
                return _deferredLayoutUpdate;
            }
            set
            {
                if (_deferredLayoutUpdate != value)
                {
                    _deferredLayoutUpdate = value;
                    OnPropertyChanged("DeferredLayoutUpdate");

                    // Turning deferred layout off releases the held work. With no current work a
                    // RefreshGrid work is enqueued; otherwise the current work, which
                    // AxisChangedWorkStartAction left deferred, is started through
                    // QueryContinueCurrentWork.
                    if (!_deferredLayoutUpdate)
                    {
                        if (GetCurrentWork() == null)
                            RefreshGrid();
                        else
                            QueryContinueCurrentWork();
                    }
                }
            }
        }
        #endregion

        #region Sorting members

        #region ISortableOlapDatasource implementation
        /// <summary>
        /// Gets a collection of descriptions that specify how to sort the data in the dataSource.
        /// </summary>
        public SortDescriptionCollection SortDescriptors
        {
            get
            {
                // Created on first read. GetTupleSortDirections reads the backing field directly,
                // which works because SortTuples reads this property first.
                if (_sortDescriptors == null)
                    _sortDescriptors = new SortDescriptionCollection();
                return _sortDescriptors;
            }
        }


        // Events are defined above
        #endregion // ISortableOlapDatasource implementation
        #endregion // Sorting members

        #region ISupportInitialize Members

        /// <summary>
        /// Gets a value indicating whether the DataSource is in the process of being initialized.
        /// </summary>
        public bool IsInitializing { get; protected set; }

        #endregion  // ISupportInitialize Members

        /// <summary>
        /// Gets or sets a flag indicating whether the DataSource is based on flat data(To be used in Linq queries).
        /// </summary>
        public bool IsFlatData { get; protected set; }

        #endregion

        #region Internal & Protected
        #region Raw members

        /// <summary>
        /// Gets or sets if the DataSource flow is in the process executing of a command.
        /// </summary>
        protected virtual bool IsWorkerBusy
        {
            // False when no worker exists, for example after RunWorkerCompleted dropped the idle
            // worker.
            get { return _currentWorker == null ? false : _currentWorker.IsBusy; }
        }

        /// <summary>
        /// Gets or sets the desired measure list index.
        /// </summary>
        protected int DesiredMeasureListIndex { get; set; }

        protected IList<ICube> CubesList
        {
            get
            {
                // Created on first read; DataProviderLoadCubesCompleted clears and refills this
                // same list.
                return _cubesList ?? (_cubesList = new List<ICube>());
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the DataSource has initialization data.
        /// </summary>
        protected bool HasInitializationData { get; set; }

        /// <summary>
        /// Gets or sets an OLAP server object that is used for fetching the actual data.
        /// </summary>
        protected IDataProvider DataProvider
        {
            get { return _dataProvider; }
            set
            {
                // Only a real change does work. SkipRefreshGrid follows the provider, so a null
                // provider holds all work; the old provider is unhooked before the swap and the
                // new one hooked after it, and IsSchemaDirty makes the next LoadSchemaAsync query
                // the new provider.
                if (_dataProvider != value)
                {
                    SkipRefreshGrid = value == null;

                    OnDataProviderChanging();

                    _dataProvider = value;
                    IsSchemaDirty = true;

                    OnDataProviderChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the requesting of the schema of the data source has been completed.
        /// </summary>
        protected bool IsSchemaDirty { get; set; }

        /// <summary>
        /// Gets or sets the raw result cell set.
        /// </summary>
        // raw data from the server
        protected IResult RawResult { get; set; }
        /// <summary>
        /// Gets or sets the cell set that orders within the axes to be presented the way hierarchies are in the UI.
        /// </summary>
        //raw data with re-ordered members
        protected IResult HierarchizedResult { get; set; }

        /// <summary>
        /// Gets or sets the full result cell set that includes all expanded nodes including nodes hidden in the grid.
        /// </summary>
        protected IResult FullResult { get; set; }

        /// <summary>
        /// Gets or sets an integer value that indicates whether the Grid should be refreshed
        /// when any action that affects grid view is performed.
        /// </summary>
        protected bool SkipRefreshGrid { get; set; }
        #endregion


        /// <summary>
        /// True only inside PivotGrid. The private Columns and Rows change handlers skip enqueueing
        /// AxisChanged work while it is set, because PivotGrid transposes the data it already
        /// holds.
        /// </summary>
        protected bool IsPivoting { get; private set; }

        /// <summary>
        /// Gets or sets value that indicates UI fuctions for drag fields.
        /// </summary>
        public AreaFieldSettings AreaFieldSettings
        { 
            // Created on first read and linked back to this source. The setter unlinks the old
            // settings before it links the new ones.
            get 
            {
                if (_areaFieldSettings == null) 
                {
                    _areaFieldSettings = new AreaFieldSettings();
                    _areaFieldSettings.OlapViewModel = this;
                }

                return _areaFieldSettings; 
            }
            set 
            {
                if (_areaFieldSettings != value)
                {
                    if (_areaFieldSettings != null)
                        _areaFieldSettings.OlapViewModel = null;

                    _areaFieldSettings = value;

                    if (_areaFieldSettings != null)
                        _areaFieldSettings.OlapViewModel = this;

                    OnPropertyChanged("AreaFieldSettings");
                }
            }
        }
        #region Sorting members

        /// <summary>
        /// Gets or sets a value that controls whether the server members (that is the members not sorted by the DataSource) are displayed
        /// in the "natural" (or as defined) order or are sorted by their Name displayed.
        ///
        /// Only not sorted members are affected by the property value.
        /// </summary>
        public bool PreserveMembersOrder { get; set; }

        /// <summary>
        /// The default sort list itself, exposed for callers to fill; lookups use the first entry
        /// per level unique name.
        /// </summary>
        public List<LevelSortDirection> LevelDefaultSortDirections { get { return _levelDefaultSortDirections; } }

        /// <summary>
        /// Gets or sets the sorting direction to be used for all levels except the ones specified.
        /// </summary>
        public ListSortDirection LevelFirstSortDirection { get; set; }

        #endregion // Sorting members
        #endregion // Internal & Protected

        #region Public Methods

        /// <summary>
        /// Builds a name-only cube through StringToCubeConverter, for assignment to Cube before the
        /// cube list is loaded. Returns null when the converter cannot convert from string.
        /// </summary>
        public static ICube GenerateInitialCube(string cubeName)
        {
            var cubeConverter = new StringToCubeConverter();

            if (cubeConverter.CanConvertFrom(null, typeof(string)))
            {
                return (ICube)cubeConverter.ConvertFrom(null, CultureInfo.CurrentCulture, cubeName);
            }

            return null;
        }

        /// <summary>
        /// Builds a name-only measure group through StringToMeasureGroupConverter, for assignment
        /// to MeasureGroup before measure groups load; null when the converter cannot convert from
        /// string.
        /// </summary>
        public static IMeasureGroup GenerateInitialMeasureGroup(string measureName)
        {
            var measureConverter = new StringToMeasureGroupConverter();

            if (measureConverter.CanConvertFrom(null, typeof(string)))
            {
                return (IMeasureGroup)measureConverter.ConvertFrom(null, CultureInfo.CurrentCulture, measureName);
            }

            return null;
        }

        /// <summary>
        /// Builds an area collection whose InitialValue carries the given string, for assignment to
        /// Filters, Columns, Rows or Measures; null when the converter cannot convert from string.
        /// </summary>
        public static AreaItemsCollection GenerateInitialItems(string itemsString)
        {
            var areaConverter = new StringToAreaMemberCollectionConverter();

            if (areaConverter.CanConvertFrom(null, typeof(string)))
            {
                return (AreaItemsCollection)areaConverter.ConvertFrom(null, CultureInfo.CurrentCulture, itemsString);
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the field tree on demand. It does nothing while no cube is selected.
        /// </summary>
        public void ResetMetadataTree()
        {
            CreateMetadataTree();
        }
        #endregion // Public Methods
        #region Internal & Protected Methods

        #region Common methods
        /// <summary>
        /// Reads the current work without taking _workLocker.
        /// </summary>
        protected Work GetCurrentWork()
        {
            return _currentWork;
        }

        /// <summary>
        /// First-in first-out pop from the queue, or null when it is empty. FinishWork calls it
        /// while holding _workLocker.
        /// </summary>
        protected virtual Work QueryNextWork()
        {
            if (HasPendingWork())
            {
                var firstWork = _workQueue[0];
                _workQueue.RemoveAt(0);
                return firstWork;
            }

            return null;
        }

        /// <summary>
        /// While SkipRefreshGrid is set, the work is only marked start-waiting and false is
        /// returned; QueryContinueCurrentWork starts it later. Otherwise the work goes to the start
        /// action for its identity, which returns whether it was processed.
        /// </summary>
        protected virtual bool StartWork(Work work)
        {
            if (SkipRefreshGrid)
            {
                work.IsStartWaiting = true;
                return false;
            }

            var id = work.Identity;

            switch (id)
            {
                case AxisChangedWorkId: return AxisChangedWorkStartAction(work);
                case SwitchMemberWorkId: return SwitchMemberWorkStartAction(work);
                case RefreshGridWorkId: return RefreshGridWorkStartAction(work);
                default: return UnknownWorkStartAction(work);
            }
        }

        /// <summary>
        /// A finished query is announced only when a cube is selected and no AxisChanged work is
        /// queued. For example, if the user changes Rows again while a query runs, the queued
        /// AxisChanged work will replace this result, so RunWorkerCompleted discards it and only
        /// clears Processing.
        /// </summary>
        protected virtual bool CanRaiseResultChanged()
        {
            if (Cube == null)
                return false;
            if (HasPendingWork())
            {
                var workItem = _workQueue.FirstOrDefault(w => w.Identity == AxisChangedWorkId);
                return workItem == null;
            }

            return true;
        }

        /// <summary>
        /// Runs the finish hook for the work's identity under the lock. When the work was the
        /// current one, the next queued work becomes current and is started, and that start's
        /// result is returned; otherwise the result is false.
        /// </summary>
        protected virtual bool FinishWork(Work workToFinish)
        {
            if (workToFinish == null)
                return false;

            lock (_workLocker)
            {
                var workId = workToFinish.Identity;

                switch (workId)
                {
                    case AxisChangedWorkId: AxisChangedWorkFinishAction(workToFinish); break;
                    case SwitchMemberWorkId: SwitchMemberWorkFinishAction(workToFinish); break;
                    case RefreshGridWorkId: RefreshGridWorkFinishAction(workToFinish); break;
                    default: UnknownWorkFinishAction(workToFinish); break;
                }

                if (this._currentWork == workToFinish)
                {
                    _currentWork = this.QueryNextWork();
                    if (_currentWork != null)
                        return this.StartWork(_currentWork);
                }

                return false;
            }
        }

        /// <summary>
        /// Compares under the lock and reads the identity of the current work, which therefore has
        /// to be set when this is called.
        /// </summary>
        protected bool IsCurrentWorkOf(string identity)
        {
            lock (_workLocker)
            {
                return _currentWork.Identity == identity;
            }
        }

        /// <summary>
        /// Removes one queued work under the lock and returns whether it was in the queue.
        /// </summary>
        protected bool RemoveWork(Work work)
        {
            lock (_workLocker)
            {
                return _workQueue.Remove(work);
            }
        }

        /// <summary>
        /// A new RefreshGrid supersedes queued works other than AxisChanged and SwitchMember, so
        /// those are dropped. A current work that has not started is finished so the refresh can
        /// take its place, except an AxisChanged work held by SkipRefreshGrid. That finish may
        /// already pop and start the next queued work, which EnqueueWork then sees as current.
        /// </summary>
        protected virtual void OnPrepareWork(Work work)
        {
            var id = work.Identity;

            if (id == RefreshGridWorkId)
            {
                lock (_workLocker)
                {
                    var axisChanged = _workQueue.Where(w => w.Identity == AxisChangedWorkId || w.Identity == SwitchMemberWorkId).ToList();
                    _workQueue.Clear();
                    foreach (var item in axisChanged)
                        _workQueue.Add(item);

                    if (_currentWork != null && !_currentWork.IsStarted)
                    {
                        if (_currentWork.Identity == AxisChangedWorkId && _currentWork.IsStartWaiting)
                            return;

                        FinishWork(_currentWork);
                    }
                }
            }
        }

        /// <summary>
        /// Starts the current work only when it is held, start-waiting or deferred, and has not
        /// started yet; returns that start's result, and false in every other case.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", 
            "CA1502:AvoidExcessiveComplexity", 
            Justification="This complexiti is case and dependencies behavior specific")]
        protected bool QueryContinueCurrentWork()
        {
            // call this method from Processing = false block
            var nextWork = GetCurrentWork();
            if (nextWork == null)
                return false;

            if (nextWork.IsStartWaiting || nextWork.IsDeferred)
            {
                if (!nextWork.IsStarted)
                    return StartWork(nextWork);
            }
            return false;
        }

        /// <summary>
        /// Returns a copy of the queue taken without the lock, so later queue changes do not affect
        /// it.
        /// </summary>
        protected Queue<Work> GetWorksQueue()
        {
            return new Queue<Work>(_workQueue);
        }

        /// <summary>
        /// Decides whether a work joins the queue; EnqueueWork calls it only when a current work
        /// exists. RefreshGrid is not appended after a queued RefreshGrid, AxisChanged or
        /// SwitchMember, which already query. AxisChanged is refused when a held AxisChanged is
        /// current, so the caller starts that one instead, and at most one AxisChanged waits in the
        /// queue. Under deferred layout, SwitchMember is refused while an AxisChanged is current or
        /// queued.
        /// </summary>
        protected virtual bool CanAddWorkToQueue(Work work)
        {
            var current = GetCurrentWork();
            Work axisChangedWork = null;
            Work last;

            switch (work.Identity)
            {
                case RefreshGridWorkId:
                    if (_workQueue.Count > 0)
                    {
                        last = _workQueue.Last();
                        if (last.Identity == RefreshGridWorkId ||
                            last.Identity == AxisChangedWorkId ||
                            last.Identity == SwitchMemberWorkId)
                            return false;
                    }
                    return true;

                case AxisChangedWorkId:
                    if (current.Identity == AxisChangedWorkId)
                    {
                        if (current.IsStartWaiting || current.IsDeferred)
                            return false;
                    }
                    axisChangedWork = _workQueue.FirstOrDefault(w => w.Identity == AxisChangedWorkId);
                    return axisChangedWork == null;


                case SwitchMemberWorkId:
                    if (DeferredLayoutUpdate)
                    {
                        if (current.Identity == AxisChangedWorkId)
                            return false;
                        axisChangedWork = _workQueue.FirstOrDefault(w => w.Identity == AxisChangedWorkId);
                        return axisChangedWork == null;
                    }
                    return true; // switch member can break current processing

                default: return true;
            }
        }

        /// <summary>
        /// Only AxisChanged over a current AxisChanged is merged. For example, two Columns edits
        /// under deferred layout leave one deferred AxisChanged work as current.
        /// </summary>
        protected virtual bool CanContinueCurrentWork(Work work)
        {
            var current = GetCurrentWork();
            if (work.Identity == AxisChangedWorkId && current.Identity == AxisChangedWorkId)
                return true;
            return false;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        protected void EnqueueWork(Work work)
        {
            if (Cube == null)
                return;
            lock (_workLocker)
            {
                OnPrepareWork(work);

                if (_currentWork == null)
                {
                    _currentWork = work;
                    StartWork(_currentWork);
                    return;
                }

                // checking for actions that are in deferred state...
                if (CanAddWorkToQueue(work))
                {
                    _workQueue.Add(work);
                    return;
                }

                if (CanContinueCurrentWork(work))
                    QueryContinueCurrentWork();
            }
        }

        /// <summary>
        /// Reads the queue count under the lock.
        /// </summary>
        protected bool HasPendingWork()
        {
            lock (_workLocker)
            {
                return _workQueue.Count > 0;
            }
        }

        /// <summary>
        /// Returns the value that indicates whether work item was processed.
        /// </summary>
        [SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Fake warning, validation is in FilterViewModelBase class method OnPropertyChanged")]
        protected virtual bool UnknownWorkStartAction(Work work)
        {
            return false;
        }

        protected virtual void UnknownWorkFinishAction(Work work)
        {
        }
        #endregion

        #region Work methods
        /// <summary>
        /// Returns the value that indicates whether work item was processed.
        /// </summary>
        protected virtual bool RefreshGridWorkStartAction(Work work)
        {
            OnRefreshGrid();

            return true;
        }

        protected virtual void RefreshGridWorkFinishAction(Work work)
        {
        }

        /// <summary>
        /// Returns the value that indicates whether work item was processed.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        protected virtual bool AxisChangedWorkStartAction(Work work)
        {
            work.IsStartWaiting = false;

            if (DeferredLayoutUpdate)
            {
                work.IsDeferred = true;
                return false;
            }

            if ((string)work.UserData == "Filters")
            {
                if (_notLoadedFilters > 0)
                {
                    // We are waiting for first time loading of filters
                    work.IsDeferred = true;
                    return false;
                }
            }

            work.IsDeferred = false;
            work.IsStarted = true;
            OnRefreshGrid();
            return true;
        }

        protected virtual void AxisChangedWorkFinishAction(Work work)
        {
        }

        /// <summary>
        /// Returns the value that indicates whether work item was processed.
        /// </summary>
        protected virtual bool SwitchMemberWorkStartAction(Work work)
        {
            // A start-waiting switch does nothing here. A CacheAndExpand switch is marked
            // start-waiting and left without any local change to the visible tuples.
            if (work.IsStartWaiting)
                return false;

            // UserData holds the member at index 0 and its SwitchAxisMemberResult at index 1, as
            // set by SwitchAxisMember.
            var axisMemberSwitchData = (object[])work.UserData;

            var result = (SwitchAxisMemberResult)axisMemberSwitchData[1];
            if (result.SwitchAction == SwitchAxisMemberAction.CacheAndExpand)
            {
                work.IsStartWaiting = true;
                return false;
            }
            var switchAxisFilterMember = result.SwitchAxisFilterMember;
            // A switch whose member has no filter member counterpart returns false without
            // changing the data.
            if (switchAxisFilterMember == null)
                return false;
            // The filter member's expanded state is made to match the action before the visible
            // tuples are edited.
            switchAxisFilterMember.IsExpanded = result.SwitchAction == SwitchAxisMemberAction.Expand;

            var tupleMember = result.TupleMember;
            IList<ITuple> visibleTuples;

            // just for logic clearness...
            IResultAxis sourceFullAxis;
            IResultAxis sourceRawAxis;
            // The area items are taken from the RawResult axes before RawResult is replaced below,
            // because the new axes do not carry them and have them attached again afterwards.
            IList<IAreaItemViewModel> rowAreaItems = ((ResultAxis)RawResult.RowAxis).AxisAreaItems;
            IList<IAreaItemViewModel> columnAreaItems = ((ResultAxis)RawResult.ColumnAxis).AxisAreaItems;

            IList<IAreaItemViewModel> axisAreaItems;

            // The axis of the switched member decides which full axis, raw axis and visible tuple
            // list are edited.
            if (result.ExecutionContext == ExecutionContext.Rows)
            {
                sourceFullAxis = FullResult.RowAxis;
                visibleTuples = _visibleRowsTuples;
                sourceRawAxis = RawResult.RowAxis;
                axisAreaItems = rowAreaItems;
            }
            else
            {
                sourceFullAxis = FullResult.ColumnAxis;
                visibleTuples = _visibleColumnsTuples;
                sourceRawAxis = RawResult.ColumnAxis;
                axisAreaItems = columnAreaItems;
            }

            switch (result.SwitchAction)
            {
                case SwitchAxisMemberAction.CacheAndExpand:
                case SwitchAxisMemberAction.Expand:
                    // Child tuple indexes come from the full axis in ascending order, so each
                    // insertion into the visible list finds its earlier children already in place.
                    var childTuplesIndexes = sourceFullAxis.TupleResolver.GetMemberChildTuplesIndexes(
                        axisAreaItems,
                        tupleMember,
                        ListSortDirection.Ascending);

                    var orderedChildNodes = childTuplesIndexes.ToList();
                    for (int innnerIndex = 0; innnerIndex < orderedChildNodes.Count; innnerIndex++)
                    {
                        int realChildIndex = orderedChildNodes[innnerIndex];
                        ITuple innerTuple = sourceFullAxis.Tuples[realChildIndex];
                        // Each child goes to its full-axis index in the visible list, or is
                        // appended when that index is past the end. For example, with visible [T0,
                        // T3] and children of T0 at full indexes 1 and 2, T1 is inserted at 1
                        // giving [T0, T1, T3], then T2 at 2 giving [T0, T1, T2, T3].
                        if (visibleTuples.Count < realChildIndex)
                        {
                            visibleTuples.Add(innerTuple);
                        }
                        else
                        {
                            visibleTuples.Insert(realChildIndex, innerTuple);
                        }
                    }

                    break;

                case SwitchAxisMemberAction.Collapse:
                    // Child indexes come from the raw, visible axis in descending order, so
                    // removing from the back keeps the lower indexes valid. For example, children
                    // at 1 and 2 of [T0, T1, T2, T3] are removed as 2 then 1, leaving [T0, T3].
                    childTuplesIndexes = sourceRawAxis.TupleResolver.GetMemberChildTuplesIndexes(
                        axisAreaItems,
                        tupleMember,
                        ListSortDirection.Descending);
                    foreach (int childIndex in childTuplesIndexes)
                        visibleTuples.RemoveAt(childIndex);
                    break;
            }

            // The visible result is rebuilt from FullResult through the edited tuple lists, then
            // hierarchized and sorted in memory, with no server query.
            RawResult = CreateVisibleResult(FullResult);
            HierarchizedResult = HierarchizeResult(RawResult, GetDataSourceState(work));
            SortResult();

            ((ResultAxis)Result.RowAxis).SetMembersTuple();
            ((ResultAxis)Result.ColumnAxis).SetMembersTuple();

            if (rowAreaItems != null)
                ((ResultAxis)RawResult.RowAxis).SetAxisAreaItems(rowAreaItems);
            if (columnAreaItems != null)
                ((ResultAxis)RawResult.ColumnAxis).SetAxisAreaItems(columnAreaItems);

            DataSourceState sourceState = GetDataSourceState(work);
            ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
            OnResultChanged(eventArgs);
            // After ResultChanged is raised, finishing the work starts the next queued one, and
            // that start's result is returned.
            return FinishWork(work);
        }

        protected virtual void SwitchMemberWorkFinishAction(Work work)
        {
        }
        #endregion // Work methods
        #endregion // Common methods

        #region RefreshGrid methods

        /// <summary>
        /// Enqueues a RefreshGrid work; OnPrepareWork lets it supersede queued refreshes and a
        /// current work that has not started.
        /// </summary>
        public void RefreshGrid()
        {
            var work = new Work(RefreshGridWorkId);
            EnqueueWork(work);
        }
        /// <summary>
        /// Starts the asynchronous build of the current work.
        /// </summary>
        protected virtual void OnRefreshGrid()
        {
            BuildDataAsync();
        }
        #endregion // RefreshGrid methods

        #region  SwitchMember methods

        /// <summary>
        ///  Switch AxisMember's shortcut action to be used by an UI member
        /// </summary>
        public virtual SwitchAxisMemberResult SwitchAxisMember(IMember axisMember)
        {
            // The switch decision is computed at once and returned to the caller, while the data
            // change happens when the queued SwitchMember work starts.
            var result = SwitchAxisMemberImpl(axisMember);

            var work = new Work(SwitchMemberWorkId);
            work.UserData = new object[] {axisMember, result};

            EnqueueWork(work);

            return result;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private IMember GetCorrectTupleMember(IMember tupleMember, IResultAxis resultAxis)
        {
            // Returns the member itself when it is last in its tuple. Otherwise the TupleIndexInfo
            // tree is walked from the root by each member's unique name; for positions after the
            // member, the walk climbs through ParentKey while MemberLevelDepth is above zero, so
            // the member at the same position of the tuple found at that PositionIndex is
            // returned.
            int currentMemberPosition = tupleMember.Tuple.Members.IndexOf(tupleMember);
            if (currentMemberPosition + 1 < tupleMember.Tuple.Members.Count)
            {
                TupleIndexInfo currentIndex = resultAxis.TupleResolver.RootTupleIndexInfo;
                for (int index = 0; index < tupleMember.Tuple.Members.Count; index++)
                {
                    var firstTupleMember = tupleMember.Tuple.Members[index];
                    var nextTupleIndex = (TupleIndexInfo)currentIndex[firstTupleMember.UniqueName];
                    if (index > currentMemberPosition)
                    {
                        while (nextTupleIndex.MemberLevelDepth > 0)
                        {
                            nextTupleIndex = (TupleIndexInfo)currentIndex[nextTupleIndex.ParentKey];
                        }
                    }
                    currentIndex = nextTupleIndex;
                }
                var tuple = resultAxis.Tuples[currentIndex.PositionIndex];

                return tuple.Members[currentMemberPosition];
            }
            return tupleMember;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private SwitchAxisMemberResult SwitchAxisMemberImpl(IMember axisMember)
        {
            // The member's expanded state is looked up in the rows resolver of FullResult, then in
            // the columns resolver; a null answer means the member is not on that axis, and a
            // member on neither axis yields null.
            var executionContext = ExecutionContext.Rows;
            var tupleResolver = FullResult.RowAxis.TupleResolver;
            var isExpanded = tupleResolver.IsMemberExpanded(axisMember);
            
            if (!isExpanded.HasValue)
            {
                executionContext = ExecutionContext.Columns;
                tupleResolver = FullResult.ColumnAxis.TupleResolver;
                isExpanded = tupleResolver.IsMemberExpanded(axisMember);
            }

            if (!isExpanded.HasValue)
                return null;

            // Visible means the member is expanded in the displayed Result too; a member not
            // expanded in FullResult counts as not visible without a second lookup.
            var isVisible = isExpanded == false ? false :
                (executionContext == ExecutionContext.Rows ?
                    Result.RowAxis.TupleResolver.IsMemberExpanded(axisMember).Value :
                    Result.ColumnAxis.TupleResolver.IsMemberExpanded(axisMember).Value);

            if (executionContext == ExecutionContext.Rows)
            {
                axisMember = GetCorrectTupleMember(axisMember, FullResult.RowAxis);
            }
            else
            {
                axisMember = GetCorrectTupleMember(axisMember, FullResult.ColumnAxis);
            }

            SwitchAxisMemberAction switchAction;
            // Not expanded in FullResult means its children were never fetched, so the action is
            // CacheAndExpand. Expanded in FullResult and visible means Collapse. Expanded in
            // FullResult but hidden means Expand from the data already held.
            if (isExpanded == false)
            {
                switchAction = SwitchAxisMemberAction.CacheAndExpand;
            }
            else if (isVisible)
            {
                switchAction = SwitchAxisMemberAction.Collapse;
            }
            else
            {
                switchAction = SwitchAxisMemberAction.Expand;
            }

            var filterMember = FindFilterMember(executionContext, axisMember);

            var result = new SwitchAxisMemberResult() {
                TupleMember = axisMember,
                ExecutionContext = executionContext,
                SwitchAxisFilterMember = filterMember,
                SwitchAction = switchAction
            };

            return result;
        }
        #endregion

        #region UpdateVisualMembers methods
        /// <summary>
        /// Marks every filter view model in the axis dirty; items of other types are skipped.
        /// </summary>
        public void UpdateVisualMembers(ExecutionContext executionContext)
        {
            IList<IAreaItemViewModel> contextAreaItems = GetContextAreaItems(executionContext);

            foreach (var axisItem in contextAreaItems)
            {
                var fmvm = axisItem as FilterViewModelBase;
                if (fmvm != null)
                    fmvm.IsDirty = true;
            }
        }

        #endregion // UpdateVisualMembers methods

        #region PivotGrid methods

        /// <summary>
        /// Pivots rows and columns.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        public virtual void PivotGrid()
        {
            // Swaps the items of Rows and Columns and transposes the data already held, with no
            // server query. IsPivoting stops the change handlers from enqueueing AxisChanged work,
            // and SkipRefreshGrid holds any other work enqueued meanwhile.
            try
            {
                SkipRefreshGrid = true;
                IsPivoting = true;
                IsSwitchingAreaItemLocation = true;
                var columnItems = new List<IAreaItemViewModel>();
                // Both areas are copied to lists before being cleared, so the items can be
                // re-added to the opposite area.
                columnItems.AddRange(Columns);
                Columns.Clear();
                var rowItems = new List<IAreaItemViewModel>();
                rowItems.AddRange(Rows);
                Rows.Clear();

                foreach (var item in rowItems)
                    Columns.Add(item);

                foreach (var item in columnItems)
                    Rows.Add(item);

                // The measure list sits in an axis only when there are at least two measures, so
                // its location is flipped only then.
                if(MeasureListViewModel.Measures.Count > 1)
                {
                    if(MeasureListViewModel.MeasureListLocation == MeasureListLocation.Rows)
                    {
                        MeasureListViewModel.MeasureListLocation = MeasureListLocation.Columns;
                    }
                    else
                    {
                        MeasureListViewModel.MeasureListLocation = MeasureListLocation.Rows;
                    }
                }

                // Each stage is transposed, and the tuple caches and visible lists are swapped to
                // match the new axes.
                FullResult = PivotResult(FullResult);
                RawResult = PivotResult(RawResult);
                HierarchizedResult = PivotResult(HierarchizedResult);
                Result = PivotResult(Result);

                {
                    var tempTuples = _columnsTuplesCache;
                    _columnsTuplesCache = _rowsTuplesCache;
                    _rowsTuplesCache = tempTuples;

                    tempTuples = _visibleColumnsTuples;
                    _visibleColumnsTuples = _visibleRowsTuples;
                    _visibleRowsTuples = tempTuples;
                }

                OnPropertyChanged(ResultPropertyName);

                DataSourceState sourceState = GetDataSourceState(null);
                ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
                OnResultChanged(eventArgs);
            }
            finally //Just to refresh
            {
                // The flags are restored in finally so an exception during the swap does not leave
                // areas held in pivot mode.
                IsPivoting = false;
                IsSwitchingAreaItemLocation = false;
                SkipRefreshGrid = false;
            }
        }

        #endregion // PivotGrid methods

        #region FillMembers methods

        /// <summary>
        /// Clien's shortcut method that invokes to fill dimension levels with members.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        public virtual void FillMembers(ILevel level)
        {
            // Unhooking before hooking keeps a single subscription however many times FillMembers
            // is called.
            DataProvider.LoadMembersCompleted -= DataProviderLoadMembersCompleted;
            DataProvider.LoadMembersCompleted += DataProviderLoadMembersCompleted;

            DataProvider.LoadMembersAsync(Cube, level);
        }

        /// <summary>
        /// Clien's shortcut method that invokes to fill dimension levels under specified member with members.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        public virtual void FillMembers(IMember member)
        {
            // Same single-subscription pattern as the level overload; members under the given
            // member are requested.
            DataProvider.LoadMembersCompleted -= DataProviderLoadMembersCompleted;
            DataProvider.LoadMembersCompleted += DataProviderLoadMembersCompleted;

            DataProvider.LoadMembersAsync(Cube, member);
        }
        #endregion // FillMembers methods

        #region LoadSchemaAsync method

        public virtual void LoadSchemaAsync()
        {
            // During initialization the load is only marked pending for EndInitialization.
            if (IsInitializing)
            {
                _loadSchemaPending = true;
                return;
            }

            // Only a dirty schema is requested. While a query is processing, the load is marked
            // pending and RunWorkerCompleted calls it again; after the request is issued the
            // schema is marked clean until the provider changes.
            if (IsSchemaDirty)
            {
                if (Processing)
                {
                    _loadSchemaPending = true;
                    return;
                }

                _loadSchemaPending = false;

                DataProvider.LoadSchemaCompleted -= DataProviderLoadSchemaCompleted;
                DataProvider.LoadSchemaCompleted += DataProviderLoadSchemaCompleted;

                DataProvider.LoadSchemaAsync();

                IsSchemaDirty = false;
            }
        }
        #endregion // LoadSchemaAsync method

        #region LoadCubesAsync method
        /// <summary>
        /// The handler is hooked once, and _cubesLoaded is cleared so Cube assignments are dropped
        /// until the new list arrives.
        /// </summary>
        public virtual void LoadCubesAsync(String catalogName)
        {
            DataProvider.LoadCubesCompleted -= DataProviderLoadCubesCompleted;
            DataProvider.LoadCubesCompleted += DataProviderLoadCubesCompleted;

            _cubesLoaded = false;
            DataProvider.LoadCubesAsync(catalogName);
        }
        #endregion // LoadCubesAsync method

        #region Generate ViewModel Methods

        /// <summary>
        /// Returns null for a null hierarchy, no selected cube, a hierarchy without a parent
        /// dimension, or a dimension the current cube does not have. Otherwise the view model is
        /// resolved from OlapContainer and starts loading its members at once.
        /// </summary>
        public virtual IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
        {
            if (hierarchy == null || Cube == null || hierarchy.ParentDimension == null || Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
                return null;

            var filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this, Cube, hierarchy);
            filterViewModel.LoadFilterMembersAsync();

            return filterViewModel;
        }

        /// <summary>
        /// Returns null for a null measure, no selected cube, or a measure the current cube does
        /// not have; otherwise the view model is resolved from OlapContainer.
        /// </summary>
        public virtual IMeasureViewModel CreateMeasureViewModel(IMeasure measure)
        {
            if (measure == null || Cube == null || Cube.Measures[measure.UniqueName] == null)
                return null;

            var measureViewModel = OlapContainer<IMeasureViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this, Cube, measure);

            return measureViewModel;
        }

        #endregion // Generate ViewModel Methods

        #region CancelExecutionAsync method
        /// <summary>
        /// Provides a cancellation mechanism during an asynchronous operation.
        /// </summary>
        public void CancelExecutionAsync()
        {
            // Only sets the worker's cancellation flag; the build stops only if BuildDataInternal
            // checks CancellationPending and sets Cancel.
            if (_currentWorker != null)
            {
                if (_currentWorker.IsBusy)
                {
                    _currentWorker.CancelAsync();
                }
            }
        }
        #endregion // CancelExecutionAsync method

        #region SetMeasureAggregator method
        /// <summary>
        /// Aggregation type is set after <see cref="Synetors.Olap.DataSourceBase">Pivot</see> execution (cube query).
        /// Force <see cref="Synetors.Olap.IMeasure">Breakdown measures</see> content to be updated properly.
        /// </summary>
        /// <param name="measureViewModel">Measure for whose underlying <see cref="Synetors.Olap.IAggregateable">Breakdown</see> object aggregation type to be set.</param>
        /// <param name="aggregator"><see cref="Synetors.Olap.IAggregateable">Breakdown</see> object aggregation type.</param>
        public virtual bool SetMeasureAggregator(IMeasureViewModel measureViewModel, IAggregator aggregator)
        {
            // Returns false, changing nothing, when the measure does not support an aggregator.
            var aggregableMeasure = measureViewModel.Measure as IAggregateable;

            if (aggregableMeasure != null)
                aggregableMeasure.Aggregator = aggregator;
            else
                return false;

            return true;
        }
        #endregion // SetMeasureAggregator method

        #region Sorting methods

        /// <summary>
        /// Sorting by a member sorts the level below it. For example, a member at depth 1 selects
        /// Levels[2] of its hierarchy.
        /// </summary>
        public void SwitchMemberSortDirection(IMember member)
        {
            var level = member.ParentLevel.ParentHierarchy.Levels[member.LevelDepth + 1];
            SwitchMemberSortDirection(level);
        }

        public void SwitchMemberSortDirection(ILevel level)
        {
            // A level sorted before flips between ascending and descending; a level sorted for the
            // first time gets its direction from ResolveLevelSortDirection.
            string levelUniqueName = level.UniqueName;
            if (_membersSortDirections.ContainsKey(levelUniqueName))
            {
                if (_membersSortDirections[levelUniqueName] == ListSortDirection.Ascending)
                    _membersSortDirections[levelUniqueName] = ListSortDirection.Descending;
                else
                    _membersSortDirections[levelUniqueName] = ListSortDirection.Ascending;
            }
            else
            {
                ResolveLevelSortDirection(level);
            }

            // The displayed Result is hierarchized again with the new direction, sorted by values,
            // and announced, with no server query.
            HierarchizedResult = HierarchizeResult(Result, GetDataSourceState(null));
            SortResult();

            DataSourceState sourceState = GetDataSourceState(null);
            ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
            OnResultChanged(eventArgs);
        }

        public void SetMemberSortDirection(ILevel level, ListSortDirection sortDirection)
        {
            // Sets an explicit direction; SetSortKey then sorts the level by key instead of
            // ordinal order.
            _membersSortDirections[level.UniqueName] = sortDirection;
        }

        protected void ResolveLevelSortDirection(ILevel level)
        {
            // Picks the direction for a level's first explicit sort.
            string levelUniqeName = level.UniqueName;
            bool hasDefaultValue;
            ListSortDirection defaultSortDirection =
                GetLevelDefaultSortDirection(levelUniqeName, out hasDefaultValue);

            // When the level has a configured default, or members are not kept in server order,
            // the first sort goes against the default so the order visibly reverses; for example,
            // a default of Ascending gives Descending. Otherwise LevelFirstSortDirection is
            // stored, which switches the level from ordinal order to key order.
            if (hasDefaultValue || !PreserveMembersOrder)
            {
                if (defaultSortDirection == ListSortDirection.Ascending)
                    SetMemberSortDirection(level, ListSortDirection.Descending);
                else
                    SetMemberSortDirection(level, ListSortDirection.Ascending);
            }
            else
            {
                SetMemberSortDirection(level, defaultSortDirection);            
            }            
        }
        #endregion

        #region Sort method
        /// <summary>
        /// Sorts a column based on a single selected tuple.
        /// </summary>
        /// <remarks>This scenario is very similar to the one when used clicks a column header.</remarks>
        /// <param name="sortedTuple">The selected tuple by which we will sort</param>
        /// <param name="sortDirection">The sort direction - Ascending, Descending, None </param>
        /// <param name="removeExistingSortings">Whether to remove sorts for other columns/rows</param>
        public void Sort(ITuple sortedTuple, SortDirection sortDirection, bool removeExistingSortings)
        {
            // The descriptor pairs the sorted column tuple with its direction.
            KeyValuePair<ITuple, SortDirection> newSortDescriptor = new KeyValuePair<ITuple, SortDirection>(sortedTuple, sortDirection);


            // Removing other sorts leaves only the new descriptor; the steps below still run, so a
            // None direction then removes it too and leaves no sorting.
            if (removeExistingSortings)
            {
                SortDescriptors.Clear();
                SortDescriptors.Add(newSortDescriptor);
            }

            // None removes the tuple's descriptor; another direction replaces an existing
            // descriptor only when its direction differs, and adds one when none exists.
            if (sortDirection == SortDirection.None)
            {
                SortDescriptors.Remove(sortedTuple);
            }
            else
            {
                if (SortDescriptors.Contains(sortedTuple))
                {
                    KeyValuePair<ITuple, SortDirection>? value = SortDescriptors[sortedTuple];
                    if (value.Value.Value != sortDirection)
                        SortDescriptors[sortedTuple] = newSortDescriptor;
                }
                else
                {
                    SortDescriptors.Add(newSortDescriptor);
                }
            }

            // Only the value sort is applied to the already hierarchized result, then
            // ResultChanged is raised.
            ApplySorting();

            DataSourceState sourceState = GetDataSourceState(null);
            ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
            OnResultChanged(eventArgs);
        }
        #endregion // Sort method

        #region ExpandToLevelAsync method

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        public Task ExpandToLevelAsync(IFilterViewModel filterViewModel, ILevel level)
        {
            // Returns null for a null level or a filter view model that belongs to another source.
            if (level == null || filterViewModel.ViewModel != this)
                return null;

            Action action = () =>
                                {
                                    ExpandToLevel(filterViewModel.FilterMembers, level.Depth);

                                    var filterViewModelBase = filterViewModel as FilterViewModelBase;
                                    if (filterViewModelBase != null)
                                        filterViewModelBase.IsDirty = true;
                                };

            // The expansion is wrapped in an unstarted task. When the level is loaded and has
            // members, the task runs synchronously at once.
            var expandTask = new Task(action);
            if (((Level)level).IsLoaded && level.Members.Count > 0)
            {
                expandTask.RunSynchronously();
            }
            else
            {
                EventHandler<AsyncCompletedEventArgs> callback = null;
                // Otherwise a one-shot callback waits for the filter view model's member load: it
                // ignores completions whose UserState is not a hierarchy, unhooks itself, and runs
                // the task if it has not run yet, so the returned task completes only after the
                // load.
                callback = delegate(object s, AsyncCompletedEventArgs args)
                               {
                                   var targetHierarchy = args.UserState as IHierarchy;
                                   if (targetHierarchy == null)
                                       return;

                                   filterViewModel.LoadFilterMembersCompleted -= callback;

                                   if (expandTask.Status == TaskStatus.Created)
                                       expandTask.RunSynchronously();
                               };

                // The view model is attached to its provider and the callback hooked before the
                // load is requested, so the completion cannot be missed.
                filterViewModel.AttachToProvider();
                filterViewModel.LoadFilterMembersCompleted += callback;
                filterViewModel.DataProvider.LoadMembersAsync(Cube, level.ParentHierarchy);

                return expandTask;
            }
            return expandTask;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        public Task ExpandToLevelAsync(IFilterViewModel filterViewModel, string levelUniqueName)
        {
            // An unknown level name gives a null level, so the overload called returns null.
            var level = filterViewModel.Hierarchy.Levels.FirstOrDefault<ILevel>(l => l.UniqueName == levelUniqueName);

            return ExpandToLevelAsync(filterViewModel, level);
        }


        /// <summary>
        /// A depth at or past the number of levels returns null without any expansion.
        /// </summary>
        public Task ExpandToLevelAsync(IFilterViewModel filterViewModel, int levelDepth)
        {
            if (levelDepth < filterViewModel.Hierarchy.Levels.Count)
            {
                ILevel level = filterViewModel.Hierarchy.Levels[levelDepth];

                return ExpandToLevelAsync(filterViewModel, level);
            }

            return null;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        public Task CollapseToLevelAsync(IFilterViewModel filterViewModel, ILevel level)
        {
            // Returns null for a null level or a view model of another source. The collapse needs
            // no loading, so the task is run synchronously and returned already complete.
            if (level == null || filterViewModel.ViewModel != this)
                return null;

            Action action = () =>
            {
                CollapseToLevel(filterViewModel.FilterMembers, level.Depth);

                var filterViewModelBase = filterViewModel as FilterViewModelBase;
                if (filterViewModelBase != null)
                    filterViewModelBase.IsDirty = true;
            };

            var collapseTask = new Task(action);
            collapseTask.RunSynchronously();

            return collapseTask;
        }
        #endregion

        #region ISupportInitialize Methods
        /// <summary>
        /// Signals the DataSource that initialization is about to begin.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            // Enters initialization mode, in which Cube, MeasureGroup and LoadSchemaAsync only
            // store their requests.
            BeginInitialization();
        }

        /// <summary>
        /// Signals the DataSource that initialization is complete.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            // The flag is cleared before EndInitialization, so the stored values it applies go
            // through the normal setter paths.
            IsInitializing = false;
            EndInitialization();
        }

        #endregion // ISupportInitialize Methods

        #region Protected Methods (Virtual DataSource)

        /// <summary>
        /// Creates a <see cref="Synetors.Olap.Data.IFilterMember">Hierarchy member</see> for
        /// particular <see cref="Synetors.Olap.IFilterViewModel">Hierarchy ViewModel</see>.
        /// </summary>
        /// <param name="filterViewModel"><see cref="Synetors.Olap.IFilterViewModel">Hierarchy ViewModel</see> to which is member belongs</param>
        /// <param name="parent">Parent <see cref="Synetors.Olap.Data.IFilterMember">Hierarchy member</see></param>
        /// <param name="member"><see cref="Synetors.Olap.Data.IMember">Hierarchy member</see> to which is FilterMember connected</param>
        /// <param name="filterSource">FilterMember's filter source</param>
        /// <returns>New FilterMember based on the passed Member</returns>
        protected internal virtual IFilterMember CreateFilterMember(IFilterViewModel filterViewModel, IFilterMember parent, IMember member, IFilterSource filterSource)
        {
            // Factory hook for filter members; overrides may return a derived type.
            return new FilterMember(filterViewModel, parent, member, filterSource);
        }

        /// <summary>
        /// Creates a FilterSource for a particular Member with a FilterSource and adds it the current FilterSource as it's Parent.
        /// </summary>
        /// <param name="member">Member to which is FilterMember connected</param>
        /// <param name="parentFilterSource">ParentFilterSource to the new FilterSource</param>
        /// <returns>New FilterMember based on the passed Member and parentFilterSource</returns>
        protected virtual IFilterSource CreateFilterSource(IMember member, IFilterSource parentFilterSource)
        {
            // The parent source is treated as a filter member. Without a parent, the view model is
            // looked up in the registry by the member's hierarchy, and is null when that hierarchy
            // is not registered.
            var parentFilterMember = (IFilterMember)parentFilterSource;

            IFilterViewModel vm = null;
            if (parentFilterMember != null)
                vm = parentFilterMember.FilterViewModel;
            else
                vm = GetFilterViewModelFromHierarchy(member.ParentLevel.ParentHierarchy);

            return CreateFilterMember(vm, parentFilterMember, member, null);
        }

        /// <summary>
        /// Gets an integer that describes the position (index) of the MeasureList object in hierarchized collection.
        /// </summary>
        /// <returns>Returns an integer that describes the position (index) of the MeasureList object in hierarchized collection.</returns>
        protected virtual int GetMeasureListIndex()
        {
            // Reads the index kept on the measure list view model.
            return MeasureListViewModel.Index;
        }

        /// <summary>
        /// Sets an integer that describes the position (index) of the MeasureList object in hierarchized collection.
        /// </summary>
        /// <param name="index">An integer that describes the position (index) of the MeasureList object in hierarchized collection.</param>
        protected virtual void SetMeasureListIndex(int index)
        {
            // Writes the index on the measure list view model without moving it in any axis.
            MeasureListViewModel.Index = index;
        }


        /// <summary>
        /// Transposes a cell matrix: a matrix with 2 rows and 3 columns becomes one with 3 rows and
        /// 2 columns, with result[x, i] taken from cells[i, x].
        /// </summary>
        protected static ICell[,] PivotArray(ICell[,] cells)
        {
            var result = new ICell[cells.GetLength(1), cells.GetLength(0)];
            int length = cells.GetLength(0);
            int tupleLength = cells.GetLength(1);

            for (int i = 0; i < length; i++)
            {
                for (int x = 0; x < tupleLength; x++)
                {
                    result[x, i] = cells[i, x];
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a result whose row axis is the old column axis and whose column axis is the old
        /// row axis, over the transposed cells; the axis objects are reused.
        /// </summary>
        protected static IResult PivotResult(IResult result)
        {
            return new Result(result.ColumnAxis, result.RowAxis, PivotArray(result.Cells));
        }


        #endregion // Protected Methods

        #region Protected Methods

        #region Initialization methods

        /// <summary>
        /// Fires the Initialized event.
        /// </summary>
        protected virtual void OnInitialized()
        {
            // Raised by CreateMetadataTree after each rebuild of the field tree.
            if (_initializedEventHandler != null)
                _initializedEventHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Virtual entry point for ISupportInitialize.BeginInit.
        /// </summary>
        protected virtual void BeginInitialization()
        {
            IsInitializing = true;
        }

        /// <summary>
        /// Applies the stored cube, then the stored measure group, through their setters, so
        /// name-only values wait for their loads; a schema load requested during initialization
        /// runs last.
        /// </summary>
        protected virtual void EndInitialization()
        {
            IsInitializing = false;
            Cube = _initialCubeValue;
            MeasureGroup = _initialMeasureGroupValue;
            if (_loadSchemaPending)
                LoadSchemaAsync();
        }


        /// <summary>
        /// Unhooks the current provider's source-changed event before the DataProvider setter
        /// replaces it.
        /// </summary>
        protected virtual void OnDataProviderChanging()
        {
            if (DataProvider != null)
            {
                var changeableDataProvider = DataProvider as IChangeableDataProvider;
                if (changeableDataProvider != null)
                {
                    changeableDataProvider.DataProviderSourceChanged -= OnChangeableDataProviderSourceChanged;
                }
            }
        }

        /// <summary>
        /// Hooks the new provider's source-changed event when it supports IChangeableDataProvider.
        /// </summary>
        protected virtual void OnDataProviderChanged()
        {
            if (DataProvider != null)
            {
                var changeableDataProvider = DataProvider as IChangeableDataProvider;
                if (changeableDataProvider != null)
                {
                    changeableDataProvider.DataProviderSourceChanged += OnChangeableDataProviderSourceChanged;
                }
            }
        }


        /// <summary>
        /// Connects DataSource with DataProvider events implementing <see cref="Synetors.Olap.IChangeableDataProvider">IChangeableDataProvider</see>.
        /// </summary>
        /// <param name="e">Event arguments crossing <see cref="Synetors.Olap.IChangeableDataProvider">IChangeableDataProvider</see> change process.</param>
        protected virtual void OnChangeableDataProviderSourceChanged(DataProviderSourceChangedEventArgs e)
        {
        }

        #endregion // Initialization methods

        #region Fires events
        /// <summary>
        /// Fires the LoadMembersCompleted event.
        /// </summary>
        /// <param name="e">AsyncCompletedEventArgs.</param>
        protected virtual void OnMembersLoaded(AsyncCompletedEventArgs e)
        {
            // Raised by DataProviderLoadMembersCompleted after FillMembers loads.
            if (_loadMembersCompleted != null)
                _loadMembersCompleted(this, e);
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs.</param>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        protected virtual void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
        {
            // Removed items are detached before added items are attached; every item is cast to
            // IAreaItemViewModel.
            if (args.OldItems != null)
            {
                var oldItem = (from object item in args.OldItems select (IAreaItemViewModel)item);
                DetachAreaItemViewModel(oldItem);
            }

            if (args.NewItems != null)
            {
                var newItem = (from object item in args.NewItems select (IAreaItemViewModel)item);
                AttachAreaItemViewModel(newItem);
            }
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs.</param>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        protected virtual void OnColumnsChanged(NotifyCollectionChangedEventArgs args)
        {
            // Removing items outside a move also removes the explicit sort directions of their
            // levels.
            if (args.OldItems != null)
            {
                var oldItem = (from object item in args.OldItems select (IAreaItemViewModel)item);
                if(!IsSwitchingAreaItemLocation)
                {
                    CheckHeaderSortingMembers(oldItem);
                }
                DetachAreaItemViewModel(oldItem);
            }

            if (args.NewItems != null)
            {
                // Each added filter view model is registered for its hierarchy, where an existing
                // entry is kept, and the entry then records this view model and the Columns area.
                // UnregisterFilterSource later uses that to see whether the hierarchy is still
                // placed.
                var newItem = (from object item in args.NewItems select (IAreaItemViewModel)item);
                foreach(var item in newItem)
                {
                    var filterViewModel = item as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        RegisterFilterViewModel(filterViewModel, filterViewModel.Hierarchy);

                        var hierarchyInfo = _registeredHierarchies[filterViewModel.Hierarchy];
                        hierarchyInfo.FilterViewModel = filterViewModel;
                        hierarchyInfo.AreaItemsCollection = Columns;
                        hierarchyInfo.Location = "Columns";
                    }
                }

                AttachAreaItemViewModel(newItem);
            }
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs.</param>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        protected virtual void OnRowsChanged(NotifyCollectionChangedEventArgs args)
        {
            // Same handling as for columns, recording the Rows area for added filter view models.
            if (args.OldItems != null)
            {
                var oldItem = (from object item in args.OldItems select (IAreaItemViewModel)item);
                if (!IsSwitchingAreaItemLocation)
                {
                    CheckHeaderSortingMembers(oldItem);
                }
                DetachAreaItemViewModel(oldItem);
            }

            if (args.NewItems != null)
            {
                var newItem = (from object item in args.NewItems select (IAreaItemViewModel)item);
                foreach (var item in newItem)
                {
                    var filterViewModel = item as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        RegisterFilterViewModel(filterViewModel, filterViewModel.Hierarchy);

                        var hierarchyInfo = _registeredHierarchies[filterViewModel.Hierarchy];
                        hierarchyInfo.FilterViewModel = filterViewModel;
                        hierarchyInfo.AreaItemsCollection = Rows;
                        hierarchyInfo.Location = "Rows";
                    }
                }

                AttachAreaItemViewModel(newItem);
            }
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs.</param>
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        protected virtual void OnFiltersChanged(NotifyCollectionChangedEventArgs args)
        {
            // Same handling as for columns, recording the Filters area for added filter view
            // models.
            if (args.OldItems != null)
            {
                var oldItem = (from object item in args.OldItems select (IAreaItemViewModel)item);
                if (!IsSwitchingAreaItemLocation)
                {
                    CheckHeaderSortingMembers(oldItem);
                }
                DetachAreaItemViewModel(oldItem);
            }

            if (args.NewItems != null)
            {
                var newItem = (from object item in args.NewItems select (IAreaItemViewModel)item);
                foreach (var item in newItem)
                {
                    var filterViewModel = item as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        RegisterFilterViewModel(filterViewModel, filterViewModel.Hierarchy);

                        var hierarchyInfo = _registeredHierarchies[filterViewModel.Hierarchy];
                        hierarchyInfo.FilterViewModel = filterViewModel;
                        hierarchyInfo.AreaItemsCollection = Filters;
                        hierarchyInfo.Location = "Filters";
                    }
                }

                AttachAreaItemViewModel(newItem);
            }
        }

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of changed property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raises PropertyChanged with this as sender.
            if (_propertyChanged != null)
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Fires the ResultChanged event.
        /// </summary>
        /// <param name="args"><see cref="Synetors.Olap.ResultChangedEventArgs">ResultChangedEventArgs.</see></param>
        protected virtual void OnResultChanged(ResultChangedEventArgs args)
        {
            // Raises ResultChanged with this as sender.
            if (_resultChanged != null)
                _resultChanged(this, args);
        }
        #endregion // Fires events

        #region OnCubeChanged method
        protected virtual void OnCubeChanged()
        {
            // Marks a cube change in progress, so the MeasureGroup setter defers its tree rebuild
            // and the load completions continue the chain.
            _cubeChanged = true;

            if (Cube != null)
            {
                // When measures are not loaded, the chain starts: the measures completion loads
                // dimensions, the dimensions completion loads measure groups, and the measure
                // groups completion loads measure-group dimensions, whose completion builds the
                // tree.
                if (!((Cube)Cube).MeasuresLoaded)
                {
                    DataProvider.LoadMeasuresCompleted -= DataProviderLoadMeasuresCompleted;
                    DataProvider.LoadMeasuresCompleted += DataProviderLoadMeasuresCompleted;

                    DataProvider.LoadMeasuresAsync(Cube);
                }
                else
                {
                    // With measures already loaded, the groups are set directly, using the All
                    // group when they are loaded and null otherwise, and the tree is built at
                    // once.
                    if (((Cube)Cube).MeasureGroupsLoaded)
                    {
                        MeasureGroups = Cube.MeasureGroups;
                        MeasureGroup = Data.Base.MeasureGroup.AllMeasureGroup;
                    }
                    else
                        MeasureGroup = null;

                    CreateMetadataTree();
                }
            }
            else
            {
                // Without a cube, the metadata and all four result stages are reset to empty,
                // processing stops and an empty ResultChanged is raised.
                MeasureGroups = null;
                MeasureGroup = null;
                _metadata.Clear();
                FullResult = Data.Base.Result.Empty;
                RawResult = Data.Base.Result.Empty;
                HierarchizedResult = Data.Base.Result.Empty;
                Result = Data.Base.Result.Empty;
                Processing = false;
                OnPropertyChanged(ResultPropertyName);
                DataSourceState sourceState = GetDataSourceState(null);
                ResultChangedEventArgs eventArgs = new ResultChangedEventArgs(Result, sourceState, null, false, Result);
                OnResultChanged(eventArgs);
            }
        }
        #endregion // OnCubeChanged method

        /// <summary>
        /// Empty hook for derived sources.
        /// </summary>
        protected virtual void InitializeQuery()
        {
        }


        #region IDataSource methods

        /// <summary>
        /// The worker is created on first use and reused until RunWorkerCompleted drops it.
        /// </summary>
        protected virtual void BuildDataAsync()
        {
            if (_currentWorker == null)
            {
                _currentWorker = new BackgroundWorker();
                _currentWorker.DoWork += ExecuteCommandDoWork;
                _currentWorker.RunWorkerCompleted += RunWorkerCompleted;
            }

            Processing = true;

            // The current work is marked started before the state snapshot, and the snapshot
            // copies the area lists, so the background build reads stable copies.
            _currentWork.IsStarted = true;
            _currentWork.IsStartWaiting = false;
            var currentWork = GetCurrentWork();
            var sourceState = GetDataSourceState(currentWork);

            _currentWorker.RunWorkerAsync(_currentWork, sourceState);
        }

        /// <summary>
        /// Snapshots the areas, measure list position and RawResult. For SwitchMember work it also
        /// carries the switch result, which lets RunWorkerCompleted tell a CacheAndExpand answer
        /// apart.
        /// </summary>
        protected virtual DataSourceState GetDataSourceState(Work work)
        {
            SwitchAxisMemberResult result = null;

            if (work != null && work.Identity == SwitchMemberWorkId)
            {
                var data = (object[])work.UserData;
                result = (SwitchAxisMemberResult)data[1];
            }

            return new DataSourceState(Rows, Columns, Filters, Measures, MeasureListIndex, MeasureListLocation,  RawResult, result);
        }

        /// <summary>
        /// Abstract Method that actually builds the data
        /// </summary>
        protected abstract void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e);


        [SuppressMessage("Microsoft.Maintainability", 
            "CA1502:AvoidExcessiveComplexity",
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        protected virtual void AttachAreaItemViewModel(IEnumerable<IAreaItemViewModel> items)
        {
            // Each filter view model's PropertyChanged is hooked so Processing follows its member
            // loading; with several new items, the state of the last filter view model wins.
            foreach (var item in items)
            {
                var vm = item as IFilterViewModel;
                if (vm != null)
                {
                    vm.PropertyChanged += FilterViewModel_PropertyChanged;
                    Processing = vm.IsLoadingMembers;
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        protected virtual void DetachAreaItemViewModel(IEnumerable<IAreaItemViewModel> items)
        {
            // Unhooks each filter view model and, unless the item is only moving between areas,
            // releases its filter source listeners and registry entry.
            foreach (var item in items)
            {
                var vm = item as IFilterViewModel;
                if (vm != null)
                {
                    vm.PropertyChanged -= FilterViewModel_PropertyChanged;
                    if (!IsSwitchingAreaItemLocation)
                        UnregisterFilterSource(vm);
                }
            }
        }


        /// <summary>
        /// Raised by DataProviderLoadMeasureGroupsCompleted for both success and failure.
        /// </summary>
        protected virtual void OnMeasureGroupsLoaded(AsyncCompletedEventArgs e)
        {
            if (_loadMeasureGroupsCompleted != null)
                _loadMeasureGroupsCompleted(this, e);
        }


        /// <summary>
        /// Raised by DataProviderLoadMeasuresCompleted.
        /// </summary>
        protected virtual void OnMeasuresLoaded(AsyncCompletedEventArgs e)
        {
            if (_loadMeasuresCompleted != null)
                _loadMeasuresCompleted(this, e);
        }

        /// <summary>
        /// Raised by DataProviderLoadDimensionsCompleted.
        /// </summary>
        protected virtual void OnDimensionsLoaded(AsyncCompletedEventArgs e)
        {
            if (_loadDimensionsCompleted != null)
                _loadDimensionsCompleted(this, e);
        }

        /// <summary>
        /// Raised after a schema load, once the cube and metadata flags have been reset.
        /// </summary>
        protected virtual void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
            if (_loadSchemaCompleted != null)
                _loadSchemaCompleted(this, e);
        }

        /// <summary>
        /// Raised after every cube load, including failed or cancelled ones.
        /// </summary>
        protected virtual void OnCubesLoaded(LoadCubesCompletedEventArgs e)
        {
            if (_loadCubesCompleted != null)
                _loadCubesCompleted(this, e);
        }
        #endregion // IDataSource methods

        /// <summary>
        /// Empty hook called once per area by LoadInitialAreaItems for Filters, Columns and Rows,
        /// so derived sources can apply those InitialValue strings.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Parameters are not null. Checked in method body.")]
        protected virtual void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {
        }

        /// <summary>
        /// Lets handlers veto a metadata item by setting Cancel.
        /// </summary>
        protected virtual void OnMetadataTreeItemAdding(MetadataTreeEventArgs args)
        {
            if (_metadataTreeItemAdding != null)
                _metadataTreeItemAdding(this, args);
        }

        /// <summary>
        /// Returns the filter member from the first filter view model in the axis that knows the
        /// member, or null.
        /// </summary>
        protected IFilterMember FindParentMember(IEnumerable<IAreaItemViewModel> queryAxis, IMember requestedMember)
        {
            foreach (var item in queryAxis)
            {
                var filterViewModel = item as IFilterViewModel;
                if (filterViewModel != null)
                {
                    var parentMember = filterViewModel.GetFilterMember(requestedMember);
                    if (parentMember != null)
                        return parentMember;
                }
            }

            return null;
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Raises the adding event; any handler that sets Cancel keeps the item out of the tree.
        /// </summary>
        private bool CanAddMetadataItem(HierarchicalItem item)
        {
            var args = new MetadataTreeEventArgs(item);
            OnMetadataTreeItemAdding(args);

            return !args.Cancel;
        }

        #region OnAreaItemsChanged methods

        /// <summary>
        /// Resolves the filter member against a copy of the rows or columns area items.
        /// </summary>
        protected virtual IFilterMember FindFilterMember(ExecutionContext executionContext, IMember tupleMember)
        {
            IList<IAreaItemViewModel> contextAreaItems = GetContextAreaItems(executionContext);

            return FindFilterMember(tupleMember, contextAreaItems);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        protected IFilterMember FindFilterMember(IMember tupleMember, IList<IAreaItemViewModel> areaItems)
        {
            // The member's position in its tuple is used as the index of its hierarchy in the area
            // items. For example, in tuple (A, B) member B selects areaItems[1]. Null is returned
            // when that index is out of range, the item is not a filter view model (such as the
            // measure list), the depth is outside the hierarchy, or the level lacks the member.
            int funcFirstMemberPosition = tupleMember.Tuple.Members.IndexOf(tupleMember);
            if (funcFirstMemberPosition >= areaItems.Count)
            {
                return null;
            }
            IFilterViewModel filterViewModelBase = areaItems[funcFirstMemberPosition] as IFilterViewModel;

            if (filterViewModelBase == null)
            {
                return null;
            }
            if (tupleMember.LevelDepth < filterViewModelBase.Hierarchy.Levels.Count)
            {
                IMember member;
                if (filterViewModelBase.Hierarchy.Levels[tupleMember.LevelDepth].TryGetMember(tupleMember.UniqueName, out member))
                {
                    IFilterMember filterMember = filterViewModelBase.GetFilterMember(member);
                    if (filterMember != null)
                    {
                        return filterMember;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Expands members shallower than the target depth, recursing only into members deeper than
        /// one level above it. For example, with depth 2, depth-0 members are expanded and
        /// searched, while depth-1 members are expanded but not searched, so level-2 members show
        /// but stay collapsed.
        /// </summary>
        private void ExpandToLevel(IEnumerable<IFilterMember> filterMembers, int levelDepth)
        {
            foreach (var filterMember in filterMembers)
            {
                if (filterMember.Member.LevelDepth < levelDepth)
                {
                    filterMember.IsExpanded = true;
                    if (filterMember.Member.LevelDepth < levelDepth - 1)
                        ExpandToLevel(filterMember.FilterMembers, levelDepth);
                }
            }
        }

        /// <summary>
        /// Walks only expanded members: those shallower than the target depth are searched further,
        /// and those exactly at the depth are collapsed. For example, depth 1 collapses expanded
        /// level-1 members and leaves deeper members' own states as they are.
        /// </summary>
        private void CollapseToLevel(IEnumerable<IFilterMember> filterMembers, int levelDepth)
        {
            foreach (var filterMember in filterMembers)
            {
                if (filterMember.IsExpanded)
                {
                    if (levelDepth > filterMember.Member.LevelDepth)
                        CollapseToLevel(filterMember.FilterMembers, levelDepth);
                    else if (levelDepth == filterMember.Member.LevelDepth)
                        filterMember.IsExpanded = false;
                }
            }
        }

        #endregion // OnAreaItemsChanged methods

        #region Sorting stuff

        /// <summary>
        /// A level listed in the defaults uses its configured behavior; others get System when
        /// server order is preserved and Alphabetical otherwise.
        /// </summary>
        protected virtual LevelSortBehavior GetLevelSortBehavior(string levelUniqueName)
        {
            LevelSortDirection sortDirection = _levelDefaultSortDirections.FirstOrDefault(
                msd => msd.LevelUniqueName == levelUniqueName);

            if (sortDirection == null)
            {
                if (PreserveMembersOrder)
                    return LevelSortBehavior.System;
                else
                    return LevelSortBehavior.Alphabetical;
            }
            else
            { 
                return sortDirection.SortBehavior;
            }
        }
        
        /// <summary>
        /// Returns the first configured default for the level with hasDefaultValue set, or
        /// LevelFirstSortDirection with hasDefaultValue false.
        /// </summary>
        protected ListSortDirection GetLevelDefaultSortDirection(string levelUniqueName, out bool hasDefaultValue)
        {
            hasDefaultValue = false;
            LevelSortDirection sortDirection = _levelDefaultSortDirections.FirstOrDefault(
                msd => msd.LevelUniqueName == levelUniqueName);

            if (sortDirection != null)
            {
                hasDefaultValue = true;
                return sortDirection.SortDirection;
            }

            return LevelFirstSortDirection;
        }

        /// <summary>
        /// Result is always replaced, either by HierarchizedResult itself or by its value-sorted
        /// copy.
        /// </summary>
        private void ApplySorting()
        {
            // We should not sort any data if we dont' have any measures added
            if (Measures.Count == 0)
            {
                Result = HierarchizedResult;
                return;
            }

            IResult sortedResult = SortTuples();
            Result = sortedResult;
        }

        private void CheckHeaderSortingMembers(IEnumerable<IAreaItemViewModel> items)
        {
            // The keys are copied first, because entries are removed from the dictionary during
            // the loop.
            var tempCollection = _membersSortDirections.Keys.ToList();
            foreach (var item in tempCollection)
            {
                foreach (var areaItem in items)
                {
                    var filterViewModel = areaItem as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        foreach (var level in filterViewModel.Hierarchy.Levels)
                        {
                            if (level.UniqueName == item)
                            {
                                _membersSortDirections.Remove(item);
                            }
                        }
                    }
                }
            }
        }
        #endregion // Sorting stuff

        #region Various
        /// <summary>
        /// Returns true and adds a new entry with only the view model and hierarchy set; returns
        /// false and leaves the existing entry when the hierarchy is already registered.
        /// </summary>
        protected bool RegisterFilterViewModel(IFilterViewModel filterViewModel, IHierarchy hierarchy)
        {
            HierarchyInfo hierarchyInfo;
            if (_registeredHierarchies.TryGetValue(hierarchy, out hierarchyInfo))
            {
                filterViewModel = hierarchyInfo.FilterViewModel;
                return false;
            }

            hierarchyInfo = new HierarchyInfo();
            hierarchyInfo.FilterViewModel = filterViewModel;
            hierarchyInfo.Hierarchy = hierarchy;
            _registeredHierarchies.Add(hierarchy, hierarchyInfo);

            return true;
        }

        /// <summary>
        /// Removes the hierarchy's entry if one exists.
        /// </summary>
        protected void UnregisterFilterViewModel(IHierarchy hierarchy)
        {
            if (_registeredHierarchies.ContainsKey(hierarchy))
                _registeredHierarchies.Remove(hierarchy);
        }

        /// <summary>
        /// Looks only in the registry; a hierarchy never registered, or released, gives null.
        /// </summary>
        public IFilterViewModel GetFilterViewModelFromHierarchy(IHierarchy hierarchy)
        {
            HierarchyInfo hierarchyInfo;
            if (_registeredHierarchies.TryGetValue(hierarchy, out hierarchyInfo))
                return hierarchyInfo.FilterViewModel;
                
            return null;
        }

        /// <summary>
        /// Scans Columns, then Rows, then Filters for a view model of the hierarchy by reference.
        /// The index is the position within that area and the context is set for Columns and Rows
        /// only; for example, the second item of Filters gives index 1 and a null context. Not
        /// found gives null, -1 and null.
        /// </summary>
        protected IFilterViewModel GetFilterViewModelFromHierarchy(IHierarchy hierarchy, out int index, out ExecutionContext? executionContext)
        {
            IFilterViewModel vm = null;
            index = -1;
            executionContext = null;
            var counter = 0;
            foreach (var item in Columns)
            {
                vm = item as IFilterViewModel;
                if (vm != null && vm.Hierarchy == hierarchy)
                {
                    executionContext = ExecutionContext.Columns;
                    index = counter;
                    return vm;
                }

                counter++;
            }

            counter = 0;
            foreach (var item in Rows)
            {
                vm = item as IFilterViewModel;
                if (vm != null && vm.Hierarchy == hierarchy)
                {
                    executionContext = ExecutionContext.Rows;
                    index = counter;
                    return vm;
                }

                counter++;
            }

            counter = 0;
            foreach (var item in Filters)
            {
                vm = item as IFilterViewModel;
                if (vm != null && vm.Hierarchy == hierarchy)
                {
                    index = counter;
                    return vm;
                }

                counter++;
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Resets all four tuple lists from a server result. An axis whose first tuple is
        /// Tuple.Empty contributes no tuples.
        /// </summary>
        private void CreateResultCache(IResult result)
        {
            _columnsTuplesCache.Clear();
            _rowsTuplesCache.Clear();
            _visibleColumnsTuples.Clear();
            _visibleRowsTuples.Clear();

            if (result.ColumnAxis.Tuples.Count > 0 && result.ColumnAxis.Tuples[0] != Data.Base.Tuple.Empty)
            {
                foreach (var tuple in result.ColumnAxis.Tuples)
                {
                    _columnsTuplesCache.Add(tuple);
                    _visibleColumnsTuples.Add(tuple);
                }
            }

            if (result.RowAxis.Tuples.Count > 0 && result.RowAxis.Tuples[0] != Data.Base.Tuple.Empty)
            {
                foreach (var tuple in result.RowAxis.Tuples)
                {
                    _rowsTuplesCache.Add(tuple);
                    _visibleRowsTuples.Add(tuple);
                }
            }
        }

        /// <summary>
        /// Builds a result from the caches. An empty cache gets a single Tuple.Empty, so that axis
        /// has one position matching a cell matrix of size 1 on that side.
        /// </summary>
        private IResult CreateFullResult(ICell[,] cells)
        {
            var rowTuples = _rowsTuplesCache.ToList();
            var columnTuples = _columnsTuplesCache.ToList();

            if (rowTuples.Count == 0)
                rowTuples.Add(Data.Base.Tuple.Empty);

            if (columnTuples.Count == 0)
                columnTuples.Add(Data.Base.Tuple.Empty);

            return new Result(new ResultAxis(rowTuples), new ResultAxis(columnTuples), cells);
        }

        /// <summary>
        /// Builds a result for the visible tuples by looking each one up in the source axes, with
        /// Tuple.Empty mapped to index 0. For example, visible rows [R0, R2] from a source with
        /// rows R0, R1, R2 and one column give the cells of source rows 0 and 2; a tuple not found
        /// leaves its cells null.
        /// </summary>
        private IResult CreateVisibleResult(IResult sourceResult)
        {
            var columnTuples = _visibleColumnsTuples.ToList();
            var rowTuples = _visibleRowsTuples.ToList();

            IResultAxis rowResultAxis = null;

            if (rowTuples.Count == 0)
            {
                rowResultAxis = ResultAxis.Empty;
                rowTuples.Add(Data.Base.Tuple.Empty);
            }

            IResultAxis columnResultAxis = null;

            if (columnTuples.Count == 0)
            {
                columnResultAxis = ResultAxis.Empty;
                columnTuples.Add(Data.Base.Tuple.Empty);
            }

            var rowCoint = rowTuples.Count;
            var columnCount = columnTuples.Count;

            var cells = new ICell[rowCoint, columnCount];

            // When both visible lists are empty, the result is a single cell with empty axes, or
            // Result.Empty when the source's only cell is null.
            if (rowResultAxis == ResultAxis.Empty && columnResultAxis == ResultAxis.Empty)
            {
                if (sourceResult.Cells[0, 0] == null)
                    return Data.Base.Result.Empty;

                cells[0, 0] = sourceResult.Cells[0, 0];
                return new Result(ResultAxis.Empty, ResultAxis.Empty, cells);
            }

            for (int rowIndex = 0; rowIndex < rowCoint; rowIndex++)
            {
                var currentTuple = rowTuples[rowIndex];
                var currentRowIndex = currentTuple == Data.Base.Tuple.Empty ? 0 : sourceResult.RowAxis.GetTupleIndex(currentTuple);
                if (currentRowIndex != -1)
                {
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        var currentColumnTuple = columnTuples[columnIndex];
                        var currentColumnIndex = currentColumnTuple == Data.Base.Tuple.Empty ? 0 : sourceResult.ColumnAxis.GetTupleIndex(currentColumnTuple);
                        if (currentColumnIndex != -1)
                            cells[rowIndex, columnIndex] = sourceResult.Cells[currentRowIndex, currentColumnIndex];
                    }
                }
            }

            if (rowResultAxis == null)
                rowResultAxis = new ResultAxis(rowTuples);
            if (columnResultAxis == null)
                columnResultAxis = new ResultAxis(columnTuples);

            return new Result(rowResultAxis, columnResultAxis, cells);
        }

        /// <summary>
        /// Before new tuples are grafted onto one axis, the other axis's cache is cut down to its
        /// visible tuples, and FullResult is rebuilt from those cells. Nothing changes when the
        /// other axis already shows every cached tuple.
        /// </summary>
        private void RemoveInvalidFullResultRecords(ExecutionContext executionContext)
        {
            var rowTuples = _rowsTuplesCache;
            var columnTuples = _columnsTuplesCache;


            if (executionContext == ExecutionContext.Rows)
            {
                if (_visibleColumnsTuples.Count == _columnsTuplesCache.Count)
                    return;


                // Walking the cache from the end keeps the remaining indexes valid while tuples
                // are removed.
                for (int i = _columnsTuplesCache.Count - 1; i >= 0; i--)
                {
                    var tuple = _columnsTuplesCache[i];
                    if (!_visibleColumnsTuples.Contains(tuple))
                    {
                        _columnsTuplesCache.RemoveAt(i);
                    }
                }

                columnTuples = _visibleColumnsTuples;
            }
            else
            {
                if (_visibleRowsTuples.Count == _rowsTuplesCache.Count)
                    return;


                for (int i = _rowsTuplesCache.Count - 1; i >= 0; i--)
                {
                    var tuple = _rowsTuplesCache[i];
                    if (!_visibleRowsTuples.Contains(tuple))
                    {
                        _rowsTuplesCache.RemoveAt(i);
                    }
                }

                rowTuples = _visibleRowsTuples;
            }

            // The cells are copied by looking up each kept tuple in the current FullResult axes.
            ICell[,] cells = new ICell[rowTuples.Count, columnTuples.Count];

            int rowIndex = 0;
            int columnIndex = 0;

            foreach (var rowTuple in rowTuples)
            {
                var calculatedRow = FullResult.RowAxis.GetTupleIndex(rowTuple);
                foreach (var columnTuple in columnTuples)
                {
                    var calculatedColunm = FullResult.ColumnAxis.GetTupleIndex(columnTuple);
                    cells[rowIndex, columnIndex] = FullResult.Cells[calculatedRow, calculatedColunm];
                    columnIndex++;
                }

                columnIndex = 0;
                rowIndex++;
            }

            FullResult = CreateFullResult(cells);
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private IResult ExtendResultCache(IResult result, SwitchAxisMemberResult switchAxisMemberResult)
        {
            // Grafts the children fetched for one member into FullResult and the visible lists.
            // For example, with full rows R0, R1, R2 and R1 expanded to C1 and C2, the row cache
            // becomes R0, R1, C1, C2, R2, with currentRowId 1 and currentRowFullId 3.
            RemoveInvalidFullResultRecords(switchAxisMemberResult.ExecutionContext);

            var rowCount = result.RowAxis.Tuples.Count;
            var columnCount = result.ColumnAxis.Tuples.Count;

            var calculatedRowCount = rowCount;
            var calculatedColumnCount = columnCount;

            var fullRowCount = FullResult.RowAxis.Tuples.Count;
            var fullColumnCount = FullResult.ColumnAxis.Tuples.Count;

            var calculatedFullRowCount = fullRowCount;
            var calculatedFullColumnCount = fullColumnCount;

            bool isRowExecution = switchAxisMemberResult.ExecutionContext == ExecutionContext.Rows;

            var currentRowId = -1;
            
            // indexes are with accordance to empty tuple index
            if (isRowExecution)
                currentRowId = FullResult.RowAxis.GetTupleIndex(switchAxisMemberResult.TupleMember.Tuple);
            

            bool isColumnExecution = switchAxisMemberResult.ExecutionContext == ExecutionContext.Columns;

            var currentColumnId = -1;

            // indexes are with accordance to empty tuple index
            if (isColumnExecution)
                currentColumnId = FullResult.ColumnAxis.GetTupleIndex(switchAxisMemberResult.TupleMember.Tuple);
            

            var currentColumnFullId = 0;
            var currentRowFullId = 0;

            if (switchAxisMemberResult.ExecutionContext == ExecutionContext.Columns)
            {
                if (result.ColumnAxis.Tuples.Count > 0 && result.ColumnAxis.Tuples[0] != Data.Base.Tuple.Empty)
                {
                    // we have a real result
                    // don't start working on the patchin until it is needed
                    currentColumnFullId = currentColumnId;
                    // New tuples go right after the expanded tuple, in the full cache at its full
                    // index and in the visible list at its raw index.
                    var currentId = RawResult.ColumnAxis.GetTupleIndex(switchAxisMemberResult.TupleMember.Tuple);
                    foreach (var tuple in result.ColumnAxis.Tuples)
                    {
                        currentColumnFullId++;
                        currentId++;
                        _columnsTuplesCache.Insert(currentColumnFullId, tuple);
                        _visibleColumnsTuples.Insert(currentId, tuple);
                    }

                    // The new size counts the inserted tuples only. A result that holds only the
                    // empty tuple adds nothing, and the cache keeps its size.
                    calculatedFullColumnCount += calculatedColumnCount;
                }
            }
            else
            {
                if (result.RowAxis.Tuples.Count > 0 && result.RowAxis.Tuples[0] != Data.Base.Tuple.Empty)
                {
                    // we have a real result
                    // don't start working on the patchin until it is needed
                    currentRowFullId = currentRowId;
                    var currentId = RawResult.RowAxis.GetTupleIndex(switchAxisMemberResult.TupleMember.Tuple);
                    foreach (var tuple in result.RowAxis.Tuples)
                    {
                        currentRowFullId++;
                        currentId++;
                        _rowsTuplesCache.Insert(currentRowFullId, tuple);
                        _visibleRowsTuples.Insert(currentId, tuple);
                    }

                    calculatedFullRowCount += calculatedRowCount;
                }
            }

            
            // The cell matrix has the new full sizes; each cell comes either from the server
            // result, for the inserted span, or from the old FullResult, shifted back past that
            // span.
            ICell[,] cells = new ICell[calculatedFullRowCount, calculatedFullColumnCount];

            int rowShift = 0;

            for (int rowIndex = 0; rowIndex < calculatedFullRowCount; rowIndex++)
            { 
                // Rows in the inserted span take their cells from the server result, matching
                // columns by tuple and leaving unmatched cells null; in the example, full rows 2
                // and 3 read server rows 0 and 1.
                if (isRowExecution && rowIndex > currentRowId && rowIndex <= currentRowFullId)
                {
                    for (int columnIndex = 0; columnIndex < calculatedFullColumnCount; columnIndex++)
                    {
                        var columnTupleOnIndex = FullResult.ColumnAxis.Tuples[columnIndex];
                        var columnIndexOnServerTuples = result.ColumnAxis.GetTupleIndex(columnTupleOnIndex);
                        if (columnIndexOnServerTuples != -1)
                        {
                            var currentRowIndex = rowIndex - currentRowId - 1;
                            cells[rowIndex, columnIndex] = result.Cells[currentRowIndex, columnIndexOnServerTuples];
                        }
                    }

                    rowShift++;

                    continue;
                }

                // rowShift counts inserted rows already passed, so later rows read the old
                // FullResult; in the example, full row 4 (R2) reads old row 2.
                var calculatedRowIndex = rowIndex - rowShift;
                int columnShift = 0;

                for (int columnIndex = 0; columnIndex < calculatedFullColumnCount; columnIndex++)
                {
                    // Columns in the inserted span take their cells from the server result,
                    // matching rows by tuple; other columns read the old FullResult shifted back
                    // by columnShift.
                    if (isColumnExecution && columnIndex > currentColumnId && columnIndex <= currentColumnFullId)
                    {
                        var rowTupleOnIndex = FullResult.RowAxis.Tuples[rowIndex];
                        var rowIndexOnServerTuples = result.RowAxis.GetTupleIndex(rowTupleOnIndex);
                        if (rowIndexOnServerTuples != -1)
                        {
                            var currentColumnIndex = columnIndex - currentColumnId - 1;
                            cells[rowIndex, columnIndex] = result.Cells[rowIndexOnServerTuples, currentColumnIndex];
                        }

                        columnShift++;

                        continue;
                    }

                    var calculatedColumnIndex = columnIndex - columnShift;
                    cells[rowIndex, columnIndex] = FullResult.Cells[calculatedRowIndex, calculatedColumnIndex];
                }
            }

            return CreateFullResult(cells);
        }

        /// <summary>
        /// Maps each sort descriptor to its column index in HierarchizedResult, skipping
        /// descriptors whose tuple is no longer on the column axis. It reads the backing field
        /// directly.
        /// </summary>
        private IList<KeyValuePair<int, SortDirection>> GetTupleSortDirections()
        {
            IList<KeyValuePair<int, SortDirection>> sortDirections = new List<KeyValuePair<int, SortDirection>>();

            foreach (var sortDefinition in _sortDescriptors)
            {
                var position = HierarchizedResult.ColumnAxis.GetTupleIndex(sortDefinition.Key);
                if (position >= 0)
                {
                    sortDirections.Add(new KeyValuePair<int, SortDirection>(position, sortDefinition.Value));
                }
            }

            return sortDirections;
        }

        /// <summary>
        /// Pairs each row of HierarchizedResult's cells with its row index, so
        /// TupleIndexInfo.PositionIndex can index the list.
        /// </summary>
        private IList<KeyValuePair<int, ICell[]>> GetResultRows()
        {
            var resultRows = new List<KeyValuePair<int, ICell[]>>();
            var hierarchizedResultCells = HierarchizedResult.Cells.ToList();

            for (int rowIndex = 0; rowIndex < hierarchizedResultCells.Count; rowIndex++)
            {
                var cells = hierarchizedResultCells[rowIndex];
                resultRows.Add(new KeyValuePair<int, ICell[]>(rowIndex, cells));
            }
            return resultRows;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Parameters are not null. Checked in method body.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This complexiti is case and dependencies behavior specific")]
        private IResult SortTuples()
        {
            // A result with a single row, or no descriptors, is returned unchanged. Only rows are
            // reordered by value; columns keep their hierarchized order.
            if (HierarchizedResult == null || HierarchizedResult.Cells.GetLength(0) == 1 || SortDescriptors.Count == 0)
                return HierarchizedResult;

            // The indexes that should be sorted by adn their sort direction
            var sortDirections = GetTupleSortDirections();
            var resultRows = GetResultRows();
            var orderedResultRows = new List<KeyValuePair<int, ICell[]>>();

            if (HierarchizedResult.RowAxis.TupleResolver.HasUnregisterdPositions)
            {
                HierarchizedResult.RowAxis.TupleResolver.CompleteRegisterPositions();
            }

            // Fills orderedResultRows with rows in value order, grouped by the row hierarchy
            // structure from the root of the tuple index tree.
            GetTuplesListSortedByValues(0, string.Empty, HierarchizedResult.RowAxis.TupleResolver.RootTupleIndexInfo, ParentInFrontForRows, orderedResultRows, resultRows, sortDirections);

            int counter = 0;
            // The cells are copied into a clone row by row in the new order; any rows past the
            // ordered count keep the hierarchized cells.
            var newResultCells = (ICell[,])HierarchizedResult.Cells.Clone();
            var tuples = new List<ITuple>();
            foreach (var orderedRow in orderedResultRows)
            {
                tuples.Add(HierarchizedResult.RowAxis.Tuples[orderedRow.Key]);
                for (int columnIndex = 0; columnIndex < HierarchizedResult.ColumnAxis.Tuples.Count; columnIndex++)
                    newResultCells[counter, columnIndex] = HierarchizedResult.Cells[orderedRow.Key, columnIndex];

                counter++;
            }
            // Total and same-parent flags depend on neighbors, so they are recomputed for the new
            // row order before the axis is built.
            SetResultMembersMetaProperties(tuples, HierarchizedResult.RowAxis.MaxDepthAxis.Length, ParentInFrontForRows);

            var newRowAxis = new ResultAxis(tuples);
            var sortedResult = new Result(newRowAxis, HierarchizedResult.ColumnAxis, newResultCells);

            return sortedResult;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This complexiti is case and dependencies behavior specific")]
        private void GetTuplesListSortedByValues(int levelIndex, string parentUniqueName, TupleIndexInfo tupleIndexInfo, bool parentInFront, IList<KeyValuePair<int, ICell[]>> orderedResultRows, IList<KeyValuePair<int, ICell[]>> resultRows, IList<KeyValuePair<int, SortDirection>> sortDirections)
        {
            // Takes the nodes at this level under the given parent. When this node is the
            // innermost hierarchy, the siblings are sorted by value and each is emitted with its
            // descendants before or after it according to parentInFront.
            var tempTupleIndexInfos =
                tupleIndexInfo.Values.Where(tii => tii.PositionItemDepth == levelIndex && tii.ParentKey == parentUniqueName).OfType<TupleIndexInfo>();

            if (tupleIndexInfo.HierarchyDepth + 1 == tupleIndexInfo.MembersCount - 1)
            {
                var keyValuePairs = new List<KeyValuePair<TupleIndexInfo, ICell[]>>();
                var tempOrderedResultRows = new List<KeyValuePair<TupleIndexInfo, ICell[]>>();
                foreach (var v in tempTupleIndexInfos)
                {
                    keyValuePairs.Add(new KeyValuePair<TupleIndexInfo, ICell[]>(v, resultRows[v.PositionIndex].Value));
                }
                SetOrderedRows(keyValuePairs, sortDirections, tempOrderedResultRows);
                foreach (var orderedRow in tempOrderedResultRows)
                {
                    var row = orderedRow.Key;

                    if (!parentInFront)
                        GetTuplesListSortedByValues(levelIndex + 1, row.Key, tupleIndexInfo, ParentInFrontForRows, orderedResultRows, resultRows, sortDirections);

                    orderedResultRows.Add(new KeyValuePair<int, ICell[]>(row.PositionIndex, orderedRow.Value));

                    if (parentInFront)
                        GetTuplesListSortedByValues(levelIndex + 1, row.Key, tupleIndexInfo, ParentInFrontForRows, orderedResultRows, resultRows, sortDirections);
                }
            }
            else
            {
                // For outer hierarchies, each sibling's inner rows are collected recursively and
                // tagged with the sibling, then all tagged rows are sorted together. GroupBy keeps
                // the order of first appearance, so siblings are ordered by their best-placed
                // inner row and then emitted with all their inner rows and same-hierarchy
                // descendants.
                var resultSortedByParentSign = new Dictionary<TupleIndexInfo, IList<KeyValuePair<int, ICell[]>>>();
                var tempOrderedResultRows = new List<KeyValuePair<TupleIndexInfo, ICell[]>>();
                foreach (var tupleInfo in tempTupleIndexInfos)
                {
                    var localOrderedResultRows = new List<KeyValuePair<int, ICell[]>>();
                    resultSortedByParentSign.Add(tupleInfo, localOrderedResultRows);
                    GetTuplesListSortedByValues(0, string.Empty, tupleInfo, parentInFront, localOrderedResultRows, resultRows, sortDirections);
                    foreach (var localOrderedResultRow in localOrderedResultRows)
                        tempOrderedResultRows.Add(new KeyValuePair<TupleIndexInfo, ICell[]>(tupleInfo, localOrderedResultRow.Value));
                }

                var keyValuePairs = new List<KeyValuePair<TupleIndexInfo, ICell[]>>();
                SetOrderedRows(tempOrderedResultRows, sortDirections, keyValuePairs);
                var resultSortedByParentSignGrouped = keyValuePairs.GroupBy(kvp => kvp.Key);
                foreach (var rsbps in resultSortedByParentSignGrouped)
                {
                    var infoKey = rsbps.Key;
                    var infoValues = resultSortedByParentSign[infoKey];

                    if (!parentInFront && levelIndex < tupleIndexInfo.PositionItemDepthMax)
                        GetTuplesListSortedByValues(levelIndex + 1, infoKey.Key, tupleIndexInfo, ParentInFrontForRows, orderedResultRows, resultRows, sortDirections);

                    foreach (var infoValue in infoValues)
                        orderedResultRows.Add(infoValue);

                    if (parentInFront && levelIndex < tupleIndexInfo.PositionItemDepthMax)
                        GetTuplesListSortedByValues(levelIndex + 1, infoKey.Key, tupleIndexInfo, ParentInFrontForRows, orderedResultRows, resultRows, sortDirections);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Parameters are not null. Checked in method body.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Parameters are not null. Checked in method body.")]
        private void SetOrderedRows(IList<KeyValuePair<TupleIndexInfo, ICell[]>> rowsSet, IList<KeyValuePair<int, SortDirection>> sortDirections, IList<KeyValuePair<TupleIndexInfo, ICell[]>> orderedResultRows)
        {
            // The first descriptor gives the primary order and the rest break ties in order, each
            // comparing the cell Value at its column, with null cells compared as null. With no
            // descriptors nothing is added to the output.
            IOrderedEnumerable<KeyValuePair<TupleIndexInfo, ICell[]>> orderBy = null; 

            foreach (var sortDefinition in sortDirections)
            {
                var index = sortDefinition.Key;
                var direction = sortDefinition.Value;
                // Sort members numbers should go before rows
                if (orderBy == null)
                {
                    if (direction == SortDirection.Ascending)
                        orderBy = rowsSet.OrderBy(row => row.Value[index] == null ? null : row.Value[index].Value);

                    else
                        orderBy = rowsSet.OrderByDescending(row => row.Value[index] == null ? null : row.Value[index].Value);
                }
                else
                {
                    // Sort members numbers should go before rows
                    if (direction == SortDirection.Ascending)
                        orderBy = orderBy.ThenBy(row => row.Value[index] == null ? null : row.Value[index].Value);
                    else
                        orderBy = orderBy.ThenByDescending(row => row.Value[index] == null ? null : row.Value[index].Value);
                }
            }

            if (orderBy != null)
                foreach (var row in orderBy) orderedResultRows.Add(row);
        }

        /// <summary>
        /// Stamps each measure member with the position of its measure in the Measures area, so key
        /// sorting shows measures in area order. For example, Measures [Sales, Cost] gives Sales 0
        /// and Cost 1.
        /// </summary>
        private void SetOrderByKeyOnMeasureMembers(IEnumerable<ITuple> tuples, int measureListIndex)
        {
            IDictionary<string, int> measuresOrder = new Dictionary<string, int>();
            for (int measureIndex = 0; measureIndex < Measures.Count; measureIndex++)
            {
                var measureViewModel = (IMeasureViewModel)Measures[measureIndex];
                measuresOrder.Add(measureViewModel.Measure.UniqueName, measureIndex);
            }

            var measureMembers = tuples.Select(tuple => tuple.Members[measureListIndex]);
            foreach (var measureMember in measureMembers)
            {
                var order = measuresOrder[measureMember.UniqueName];
                ((Data.Base.Member)measureMember).OrderByKey = order;
            }
        }

        private IList<ITuple> GetTuplesListSortedByKey(IResultAxis sordedAxis,
            IList<IAreaItemViewModel> areaItems,
            ExecutionContext executionContext,
            bool parentInFront)
        {
            // The tuple index tree of the axis drives the ordering.
            TupleIndexInfo rootTupleIndexInfo = sordedAxis.TupleResolver.RootTupleIndexInfo;

            // Measure order keys are set only when the measure list is on this axis, which happens
            // with more than one measure.
            if (Measures.Count > 1)
            {
                if (executionContext == ExecutionContext.Rows && MeasureListLocation == Olap.MeasureListLocation.Rows ||
                    executionContext == ExecutionContext.Columns && MeasureListLocation == Olap.MeasureListLocation.Columns)
                {
                    var measureListIndex = MeasureListIndex;
                    SetOrderByKeyOnMeasureMembers(sordedAxis.Tuples, measureListIndex);
                }
            }

            IList<ITuple> orderedTuples = new List<ITuple>();
            GetTuplesListSortedByKey(sordedAxis, rootTupleIndexInfo.PositionItemDepthMin, string.Empty, areaItems, rootTupleIndexInfo, parentInFront, orderedTuples);

            return orderedTuples;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Parameters are not null. Checked in method body.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3", Justification = "Parameters are not null. Checked in method body.")]
        private void GetTuplesListSortedByKey(IResultAxis sordedAxis,
            int levelIndex,
            string parentUniqueName,
            IList<IAreaItemViewModel> areaItems,
            TupleIndexInfo tupleIndexInfo,
            bool parentInFront,
            IList<ITuple> orderedTuples)
        {
            string levelName = null;
            // The area item for this hierarchy supplies the level name. A non-filter item, such as
            // the measure list, leaves the name null, and SetSortKey then sorts by SortKey in
            // LevelFirstSortDirection.
            var filterViewModel = areaItems[tupleIndexInfo.HierarchyDepth + 1] as IFilterViewModel;
            if (filterViewModel != null)
            {
                levelName = filterViewModel.Hierarchy.Levels[levelIndex].UniqueName;
            }

            Func<PositionItemInfo<string, object>, bool> levelFilter;
            // At the root no parent filter applies; deeper calls keep only the children of the
            // given parent.
            if (string.IsNullOrEmpty(parentUniqueName))
                levelFilter = tii => tii.PositionItemDepth == levelIndex;
            else
                levelFilter = tii => tii.PositionItemDepth == levelIndex && tii.ParentKey == parentUniqueName;

            var tempTupleIndexInfos = tupleIndexInfo.Values.Where(levelFilter).OfType<TupleIndexInfo>();

            Func<TupleIndexInfo, object> expression;
            ListSortDirection sortDirection = SetSortKey(levelName, out expression);

            if (sortDirection == ListSortDirection.Ascending)
                tempTupleIndexInfos = tempTupleIndexInfos.OrderBy(expression);
            else
                tempTupleIndexInfos = tempTupleIndexInfos.OrderByDescending(expression);

            foreach (var node in tempTupleIndexInfos)
            {
                // A node without entries has no inner hierarchy: its tuple is emitted before or
                // after its same-hierarchy children according to parentInFront.
                if (node.Count == 0)
                {
                    if (parentInFront)
                    {
                        orderedTuples.Add(sordedAxis.Tuples[node.PositionIndex]);
                        if(levelIndex < tupleIndexInfo.PositionItemDepthMax)
                            GetTuplesListSortedByKey(sordedAxis, levelIndex + 1, node.Key, areaItems, tupleIndexInfo, true, orderedTuples);
                    }
                    else
                    {
                        if (levelIndex < tupleIndexInfo.PositionItemDepthMax)
                            GetTuplesListSortedByKey(sordedAxis, levelIndex + 1, node.Key, areaItems, tupleIndexInfo, false, orderedTuples);
                        orderedTuples.Add(sordedAxis.Tuples[node.PositionIndex]);
                    }
                }
                else
                {
                    // A node with entries recurses into itself at level 0, which emits the tuples
                    // that extend it with the inner hierarchies, and into its same-hierarchy
                    // children, in the order given by parentInFront.
                    if (parentInFront)
                    {
                        GetTuplesListSortedByKey(sordedAxis, 0, string.Empty, areaItems, node, true, orderedTuples);
                        if (levelIndex < tupleIndexInfo.PositionItemDepthMax)
                            GetTuplesListSortedByKey(sordedAxis, levelIndex + 1, node.Key, areaItems, tupleIndexInfo, true, orderedTuples);
                    }
                    else
                    {
                        if (levelIndex < tupleIndexInfo.PositionItemDepthMax)
                            GetTuplesListSortedByKey(sordedAxis, levelIndex + 1, node.Key, areaItems, tupleIndexInfo, false, orderedTuples);
                        GetTuplesListSortedByKey(sordedAxis, 0, string.Empty, areaItems, node, false, orderedTuples);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the sort key and direction for a level. A null level name sorts by the position
        /// item's SortKey in LevelFirstSortDirection.
        /// </summary>
        private ListSortDirection SetSortKey(string levelName, out Func<TupleIndexInfo, object> expression)
        {
            ListSortDirection direction;
            
            // Sorting measures headers explicitly
            if (levelName == null)
            {
                expression = m => m.PositionItem.SortKey;
                direction = LevelFirstSortDirection;
            }
            else
            {
                bool isExplicitSorted = false;
                bool hasDefaultDirection = false;

                if (_membersSortDirections.ContainsKey(levelName))
                {
                    direction = _membersSortDirections[levelName];
                    isExplicitSorted = true;
                }
                else
                    direction = GetLevelDefaultSortDirection(levelName, out hasDefaultDirection);


                // A level with no explicit sort and no configured default keeps server ordinal
                // order while PreserveMembersOrder is true. Otherwise the behavior picks caption
                // for Alphabetical and SortKey in every other case.
                if (PreserveMembersOrder && !isExplicitSorted && !hasDefaultDirection)
                    expression = m => m.PositionItem.Ordinal;
                else
                {
                    LevelSortBehavior sortBehavior = GetLevelSortBehavior(levelName);

                    switch(sortBehavior)
                    {
                        case LevelSortBehavior.Alphabetical:
                            expression = m => m.PositionItem.Caption;
                            break;
                        case LevelSortBehavior.Value:
                            expression = m => m.SortKey;
                            break;
                        default:
                            expression = m => m.SortKey;
                            break;
                    }
                }
            }
            return direction;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private IResult HierarchizeResult(IResult result, DataSourceState sourceState)
        {
            // The member counts come from the first tuple of each axis, which always exists
            // because empty axes carry Tuple.Empty.
            int hierarchiesRowsCount = result.RowAxis.Tuples[0].Members.Count;
            int hierarchiesColumnsCount = result.ColumnAxis.Tuples[0].Members.Count;

            IList<ITuple> orderedRows = new List<ITuple>();
            IList<ITuple> orderedColumns = new List<ITuple>();

            ICell[,] newResultCells = new ICell[result.RowAxis.Tuples.Count, result.ColumnAxis.Tuples.Count];

            int counter = 0;

            IResultAxis newColumnAxis;
            
            // Columns are reordered first, copying each sorted column from its old position;
            // pending tuple positions are registered before the resolver is used.
            if (result.ColumnAxis != ResultAxis.Empty)
            {
                if (result.ColumnAxis.TupleResolver.HasUnregisterdPositions)
                {
                    result.ColumnAxis.TupleResolver.CompleteRegisterPositions();
                }

                IList<ITuple> sortedColumns = GetTuplesListSortedByKey(result.ColumnAxis, sourceState.Columns, ExecutionContext.Columns, ParentInFrontForColumns);
                foreach (var column in sortedColumns)
                {
                    var oldPosition = result.ColumnAxis.GetTupleIndex(column);
                    orderedColumns.Add(column);
                    for (int index = 0; index < result.RowAxis.Tuples.Count; index++)
                    {
                        newResultCells[index, counter] = result.Cells[index, oldPosition];
                    }
                    counter++;
                }

                SetResultMembersMetaProperties(orderedColumns, hierarchiesColumnsCount, ParentInFrontForColumns);
                newColumnAxis = new ResultAxis(orderedColumns);
            }
            else
            {
                // With an empty column axis, only the single column 0 is copied.
                for (int index = 0; index < result.RowAxis.Tuples.Count; index++)
                {
                    newResultCells[index, 0] = result.Cells[index, 0];
                }

                newColumnAxis = result.ColumnAxis;
            }

            IResultAxis newRowAxis;

            if (result.RowAxis != ResultAxis.Empty)
            {
                counter = 0;

                if (result.RowAxis.TupleResolver.HasUnregisterdPositions)
                {
                    result.RowAxis.TupleResolver.CompleteRegisterPositions();
                }

                IList<ITuple> sortedRows = GetTuplesListSortedByKey(result.RowAxis, sourceState.Rows, ExecutionContext.Rows, ParentInFrontForRows);

                // Rows are reordered from a clone, because writing into newResultCells in place
                // could overwrite rows not yet read.
                var tempResultCells = (ICell[,])newResultCells.Clone();
                foreach (var sortedRow in sortedRows)
                {
                    var oldPosition = result.RowAxis.GetTupleIndex(sortedRow);
                    orderedRows.Add(sortedRow);
                    for (int jIndex = 0; jIndex < result.ColumnAxis.Tuples.Count; jIndex++)
                    {
                        newResultCells[counter, jIndex] = tempResultCells[oldPosition, jIndex];
                    }
                    counter++;
                }

                SetResultMembersMetaProperties(orderedRows, hierarchiesRowsCount, ParentInFrontForRows);
                newRowAxis = new ResultAxis(orderedRows);
            }
            else
            {
                newRowAxis = result.RowAxis;
            }

            // When both axes are empty, the input result is returned as is.
            if(newColumnAxis == ResultAxis.Empty && newRowAxis == ResultAxis.Empty)
            {
                return result;
            }
            IResult newHierarchizedResult = new Result(newRowAxis, newColumnAxis, newResultCells);

            return newHierarchizedResult;
        }

        /// <summary>
        /// For each hierarchy position, walks that position's members in tuple order, or in reverse
        /// when parents come first, so prev and next refer to the neighbors on the same side of the
        /// parent in both layouts. Reversing makes a new list, so the caller's list keeps its
        /// order.
        /// </summary>
        private void SetResultMembersMetaProperties(IList<ITuple> tuples, int hierarchiesCount, bool parentInFront)
        {
            if (parentInFront)
                tuples = tuples.Reverse().ToList();
            for (int hierarhchyIndex = 0; hierarhchyIndex < hierarchiesCount; hierarhchyIndex++)
            {
                var members = tuples.Select(tuple => tuple.Members[hierarhchyIndex]).ToList();
                IMember prevMember = null;

                for (int memberIndex = 0; memberIndex < members.Count; memberIndex++)
                {
                    IMember nextMember = null;
                    var member = members[memberIndex];
                    if (memberIndex + 1 < members.Count)
                        nextMember = members[memberIndex + 1];

                    SetMemberMetaProperties(prevMember, (Data.Base.Member)member, nextMember, parentInFront, tuples,
                                            memberIndex, hierarhchyIndex);
                    prevMember = member;
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", 
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        private void SetMemberMetaProperties(IMember prevMember,
            Data.Base.Member currentMember,
            IMember nextMember,
            bool parentInFront,
            IList<ITuple> tuples,
            int currentIndex,
            int hierarchyIndex)
        {
            // Marks whether this member shares its parent with the neighbor that comes before its
            // parent: the next in walk order when parents come first, the previous one otherwise.
            if (parentInFront)
            {
                currentMember.ParentSameAsPrevious = nextMember != null && nextMember.ParentUniqueName == currentMember.ParentUniqueName;
            }
            else
            {
                currentMember.ParentSameAsPrevious = prevMember != null && prevMember.ParentUniqueName == currentMember.ParentUniqueName;
            }

            if (prevMember != null)
            {
                var prevTuple = tuples[currentIndex - 1];
                var currentTuple = tuples[currentIndex];
                bool isTheSameParent = IsSameParentHierarchy(currentTuple, prevTuple, hierarchyIndex);

                // A repeated member under the same outer members keeps the previous total flag.
                if (prevMember.UniqueName == currentMember.UniqueName)
                {
                    if (isTheSameParent)
                    {
                        currentMember.IsTotal = prevMember.IsTotal;
                        return;
                    }
                }

                // Otherwise a member is a total when the member walked just before it is its
                // direct child. For example, walking Q1, Q2, Year, Q2's parent is Year and is one
                // level deeper, so Year is a total.
                currentMember.IsTotal = prevMember.ParentUniqueName == currentMember.UniqueName &&
                                        prevMember.LevelDepth == currentMember.LevelDepth + 1;

            }
            else
            {
                // The first member of the walk is never a total.
                currentMember.IsTotal = false;
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private bool IsSameParentHierarchy(ITuple currentTuple, ITuple prevTuple, int hierarchyIndex)
        {
            // Compares the unique names of the members at all outer positions before this one;
            // position 0 has no outer members and always matches.
            if (hierarchyIndex > 0)
            {
                for (; hierarchyIndex > 0; hierarchyIndex--)
                {
                    var previousMemberUniqueName = prevTuple.Members[hierarchyIndex - 1].UniqueName;
                    var currentMemberUniqueName = currentTuple.Members[hierarchyIndex - 1].UniqueName;
                    if (previousMemberUniqueName != currentMemberUniqueName)
                        return false;
                }
            }

            return true;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Cast uses object and doesn't create new")]
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        private void FilterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsLoadingMembers is handled; Processing follows the loading state of whichever
            // filter view model reported last.
            var filterViewModel = (IFilterViewModel)sender;
            switch (e.PropertyName)
            {
                case "IsLoadingMembers":
                    Processing = filterViewModel.IsLoadingMembers;
                    break;
            }
        }

        /// <summary>
        /// Relays the provider event to the virtual overload.
        /// </summary>
        private void OnChangeableDataProviderSourceChanged(object sender, DataProviderSourceChangedEventArgs e)
        {
            OnChangeableDataProviderSourceChanged(e);
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private void ClearAreaItemsCollections()
        {
            // Queued work is dropped and a running build is asked to cancel before the areas are
            // emptied; SkipRefreshGrid holds the work their change events enqueue.
            _workQueue.Clear();

            //Stop the process if it is working
            if (IsWorkerBusy)
                CancelExecutionAsync();

            //Field wells are cleared only if axis is not empty
            SkipRefreshGrid = true;
            Columns.Clear();
            Rows.Clear();
            Measures.Clear();
            Filters.Clear();
            SkipRefreshGrid = false;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "The formation of metadata is being done in extemely dependant manner")]
        private void CreateMetadataTree()
        {
            // Does nothing without a cube. The tree is one cube item holding the Measures subtree,
            // unless a handler vetoes it, and the dimensions.
            if (Cube == null) return;

            _metadata.Clear();

            var item = new HierarchicalItem
                           {
                               Caption = Cube.Caption,
                               ItemType = ItemTypes.Cube,
                               ExpandWhenInitialized = true
                           };

            var measuresRoot = CreateMeasuresRootItem(item);
            if(measuresRoot != null)
                CreateMeasuresHierarchyEx(measuresRoot);

            CreateDimensionsHierarchy(item);

            _metadata.Add(item);


            OnPropertyChanged("Metadata");

            // Initialized fires after the tree is published and before the initial area items are
            // applied.
            OnInitialized();

            // The initial areas are applied once, while SkipRefreshGrid holds the AxisChanged
            // works their additions create; resuming the held current work afterwards starts one
            // query for them.
            LoadInitialAreaItems();

            if (_cubeChanged)
            {
                _cubeChanged = false;
                QueryContinueCurrentWork();
            }
        }

        private void MapSortDescriptors()
        {
            // Afrer the developer has sorted a tuple or columns header the order of columns IList could be changed.
            // This could happen also via sorting by grouping or without grouping - something that is higher than the 
            // Sorted one.
            //   i doesn't change, because it is headers
            //   j (k) doesn't change since it is the levels
            //   l changes, its a tuple index (measures index)
            // The caller already passed sorted item, because SortDescriptors are re-mapped to hierarchized result
            // that has the same order as the result of the xmla.
            //   i doesn't change, because it is headers dependant
            //   j (k) doesn't change since it is the levels dependant, dependant on not-sort parameters
            //   l changes, its a tuple index (measures index)
            // In the case the sorted item isn't partically sorted itself new order can not be
            //   i doesn't change 
            //   j (k) doesn't change
            //   l is the same because the measures place doesn't change
            //
            if (HierarchizedResult == null) return;

            // Re-keys each descriptor to the tuple object now at its position in
            // HierarchizedResult's columns, dropping descriptors whose tuple is gone, so lookups
            // by tuple match the new result.
            var tempDictionary = new Dictionary<ITuple, SortDirection>();
            foreach (var sortDefinition in SortDescriptors)
            {
                var position = HierarchizedResult.ColumnAxis.GetTupleIndex(sortDefinition.Key);
                if (position > -1)
                {
                    var tuple = HierarchizedResult.ColumnAxis.Tuples[position];
                    tempDictionary.Add(tuple, sortDefinition.Value);
                }
            }
            SortDescriptors.Clear();
            foreach (var tempDefinition in tempDictionary)
                SortDescriptors.Add(tempDefinition);
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        private void RunWorkerCompleted(object sender, DoWorkCompletedEventArgs e)
        {
            // The check is made before any state changes. When it fails, the answer is discarded
            // and only Processing is cleared.
            var canRaiseResultChanged = CanRaiseResultChanged();

            var processedWork = (Work)e.UserState;

            if (!canRaiseResultChanged)
            {
                Processing = false;
            }
            else if (e.Cancelled || e.Error != null)
            {
                Processing = false;
                ResultChangedEventArgs args = new ResultChangedEventArgs(null, e.SourceState, e.Error, e.Cancelled, null);
                OnResultChanged(args);
            }
            else
            {

                var result = e.Result;

                if (result == null)
                    result = Data.Base.Result.Empty;

                var switchAxisMemberResult = e.SourceState.SwitchAxisMemberResult;
                if (result != Data.Base.Result.Empty)
                {
                    // A CacheAndExpand answer is grafted into FullResult, and the visible result
                    // is rebuilt from it.
                    if (switchAxisMemberResult != null && switchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.CacheAndExpand)
                    {
                        FullResult = ExtendResultCache(result, switchAxisMemberResult);

                        RawResult = CreateVisibleResult(FullResult);

                        HierarchizedResult = HierarchizeResult(RawResult, e.SourceState);
                    }
                    else
                    {
                        // Any other answer replaces the tuple caches, and FullResult and RawResult
                        // become the answer with empty axes normalized.
                        CreateResultCache(result);

                        FullResult = CreateVisibleResult(result);
                        RawResult = FullResult;

                        HierarchizedResult = HierarchizeResult(RawResult, e.SourceState);
                    }

                    SortResult();
                }
                else
                {
                    // An empty answer replaces every stage only when it is not the answer to a
                    // member switch.
                    if (switchAxisMemberResult == null)
                    {
                        FullResult = result;

                        RawResult = result;

                        HierarchizedResult = result;

                        Result = result;
                    }
                }

                ((ResultAxis)Result.RowAxis).SetMembersTuple();
                ((ResultAxis)Result.ColumnAxis).SetMembersTuple();

                ((ResultAxis)RawResult.RowAxis).SetAxisAreaItems(e.SourceState.Rows);
                ((ResultAxis)RawResult.ColumnAxis).SetAxisAreaItems(e.SourceState.Columns);

                // Processing is cleared and Result notified before ResultChanged fires.
                Processing = false;
                OnPropertyChanged(ResultPropertyName);

                ResultChangedEventArgs args = new ResultChangedEventArgs(Result, e.SourceState, e.Error, e.Cancelled, Result);
                OnResultChanged(args);
            }

            // Finishing the work starts the next queued one; the worker is unhooked and dropped
            // only when nothing is current, and a schema load requested during processing runs
            // last.
            FinishWork(processedWork);
            if (_currentWork == null)
            {
                _currentWorker.DoWork -= ExecuteCommandDoWork;
                _currentWorker.RunWorkerCompleted -= RunWorkerCompleted;
                _currentWorker = null;
            }

            if (_loadSchemaPending)
            {
                LoadSchemaAsync();
            }
        }

        /// <summary>
        /// Descriptors are re-keyed to the new hierarchized tuples before the value sort is
        /// applied.
        /// </summary>
        private void SortResult()
        {
            if (SortDescriptors.Count > 0)
                MapSortDescriptors();

            ApplySorting();
        }


        /// <summary>
        /// Last link of the cube load chain; it builds the field tree.
        /// </summary>
        private void DataProviderLoadMeasureGroupDimensionsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            CreateMetadataTree();
        }

        // Invoced after MeasureGroups have been loaded
        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private void DataProviderLoadMeasureGroupsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On success the measure group comes from the initial value by name the first time, or
            // is the All group; on failure it is null. While a cube change is loading, the setter
            // does not rebuild the tree.
            if (e.Error == null && !e.Cancelled)
            {
                MeasureGroups = Cube.MeasureGroups;
                if (_initialMeasureGroupValue != null && !_isMetadaLoaded)
                    MeasureGroup = MeasureGroups[_initialMeasureGroupValue.Name];
                else
                    MeasureGroup = Data.Base.MeasureGroup.AllMeasureGroup;
            }
            else
            {
                MeasureGroup = null;
            }

            OnMeasureGroupsLoaded(e);

            // The measure-group dimensions are requested after every measure group load, whatever
            // its outcome, and their completion builds the tree.
            DataProvider.LoadMeasureGroupDimensionsCompleted -= DataProviderLoadMeasureGroupDimensionsCompleted;
            DataProvider.LoadMeasureGroupDimensionsCompleted += DataProviderLoadMeasureGroupDimensionsCompleted;

            // always load this count for all situations
            DataProvider.LoadMeasureGroupDimensionsAsync(Cube);
        }


        // Invoced after Dimensions have been loaded
        private HierarchicalItem CreateMeasuresRootItem(HierarchicalItem parentItem)
        {
            // Returns null when a handler vetoes the Measures node, which then skips the whole
            // measures subtree.
            var measureRootItem = new HierarchicalItem
                        {
                            Caption = SR.GetString("Measures"),
                            ItemType = ItemTypes.Measure
                        };

            if (!CanAddMetadataItem(measureRootItem)) return null;

            parentItem.Items.Add(measureRootItem);

            return measureRootItem;
        }
        // Invoced after Dimensions have been loaded
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification="Enumerations are not resources")]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "The formation of metadata is being done in extemely dependant manner")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        private void CreateMeasuresHierarchyEx(HierarchicalItem measuresRoot)
        {
            // With a specific measure group, only its measures are listed, all directly under the
            // root or their folders. With the All group, a group node is pre-created for each
            // measure group.
            IEnumerable<IMeasure> measures = Cube.Measures;

            // all measures appears in this case
            bool allMeasures = true;

            var groupsCurrentCollection = new List<HierarchicalItem>();
            var generalGroup = new Tuple<HierarchicalItem, IList<HierarchicalItem>>(measuresRoot, groupsCurrentCollection);

            var hierarchyGroups = new Dictionary<string, Tuple<HierarchicalItem, IList<HierarchicalItem>>>();
            var hierarchyMeasureGrroups = new Dictionary<string, Tuple<HierarchicalItem, IList<HierarchicalItem>>>();

            if (MeasureGroup != null && MeasureGroup != Data.Base.MeasureGroup.AllMeasureGroup && MeasureGroups != null)
            {
                allMeasures = false;
                measures = measures.Where(m => m.GroupName == MeasureGroup.UniqueName);
            }
            else
            {
                foreach (var measureGroup in Cube.MeasureGroups)
                {
                    if (measureGroup != Data.Base.MeasureGroup.AllMeasureGroup && !hierarchyMeasureGrroups.ContainsKey(measureGroup.Name))
                    {
                        var groupItem = new HierarchicalItem
                                            {
                                                ItemType = ItemTypes.Group,
                                                Caption = measureGroup.Caption
                                            };
                        var registerMeasureGroup = new Tuple<HierarchicalItem, IList<HierarchicalItem>>(groupItem, new List<HierarchicalItem>());
                        hierarchyMeasureGrroups.Add(measureGroup.Name, registerMeasureGroup);
                        generalGroup.Item2.Add(groupItem);
                    }
                }
            }

            // Measures are taken in caption order. A measure's group node is created on demand,
            // taking the caption of the measure group with that name when one exists.
            foreach (Data.Base.Measure measure in measures.OrderBy(m => m.Caption))
            {
                Tuple<HierarchicalItem, IList<HierarchicalItem>> lastGroup = null;
                if (allMeasures && !string.IsNullOrEmpty(measure.GroupName))
                {
                    if (!hierarchyMeasureGrroups.TryGetValue(measure.GroupName, out lastGroup))
                    {
                        var Name = measure.GroupName;
                        var fmeasureGroup = MeasureGroups.Where(mg => mg.Name == measure.GroupName).FirstOrDefault();
                        // it is about shared measures (Hierarchy folder or Measure group)
                        if (fmeasureGroup != null)
                        {
                            Name = fmeasureGroup.Caption;
                        }
                        var groupItem = new HierarchicalItem
                                            {
                                                ItemType = ItemTypes.Group,
                                                Caption = Name
                                            };
                        lastGroup = new Tuple<HierarchicalItem, IList<HierarchicalItem>>(groupItem, new List<HierarchicalItem>());
                        hierarchyMeasureGrroups.Add(measure.GroupName, lastGroup);
                        generalGroup.Item2.Add(groupItem);
                    }
                }
                else
                {
                    lastGroup = generalGroup;
                }

                if(!string.IsNullOrEmpty(measure.MeasureDisplayFolder))
                {
                    // Display folders split on backslash become nested group nodes keyed by their
                    // full path. For example, group Sales and folder A\B give the keys Sales\A\
                    // and Sales\A\B\.
                    string path = measure.GroupName == null ? string.Empty : measure.GroupName + "\\";
                    foreach (var folderName in measure.MeasureDisplayFolder.Split('\\'))
                    {
                        path += folderName + "\\";
                        Tuple<HierarchicalItem, IList<HierarchicalItem>> group = null;
                        if(!hierarchyGroups.TryGetValue(path, out group))
                        {
                            var Name = folderName;
                            var folderMeasureGroup = MeasureGroups.Where(mg => mg.Name == folderName).FirstOrDefault();
                            // it is about shared measures (Hierarchy folder or Measure group)
                            if (folderMeasureGroup != null)
                            {
                                Name = folderMeasureGroup.Caption;
                            }
                            var groupItem = new HierarchicalItem
                            {
                                ItemType = ItemTypes.Group,
                                Caption = Name
                            };
                            group = new Tuple<HierarchicalItem, IList<HierarchicalItem>>(groupItem, new List<HierarchicalItem>());
                            hierarchyGroups.Add(path, group);
                            // A folder is queued under its parent only when not vetoed, but is
                            // still used as the parent for deeper folders and measures.
                            if(CanAddMetadataItem(groupItem))
                                lastGroup.Item2.Add(groupItem);
                        }
                        lastGroup = group;
                    }
                }

                var measureItem = new HierarchicalItem
                                      {
                                          ItemType = ItemTypes.Measure,
                                          Caption = measure.Caption,
                                          DataObject = measure
                                      };
                if (CanAddMetadataItem(measureItem))
                    lastGroup.Item2.Add(measureItem);
            }

            // Pending items are attached to their groups only now: groups first and then measures,
            // each in caption order, and groups only when they already have children. Folder
            // groups are walked in reverse of the dictionary's enumeration order, and every attach
            // raises the veto event again.
            foreach(var group in hierarchyGroups.Values.Reverse())
            {
                var parentGroup = group.Item1;
                foreach (var item in group.Item2.Where(hi => hi.ItemType == ItemTypes.Group).OrderBy(hi => hi.Caption).Union(group.Item2.Where(hi => hi.ItemType != ItemTypes.Group).OrderBy(hi => hi.Caption)))
                {
                    if(item.ItemType != ItemTypes.Group || item.Items != null && item.Items.Count > 0)
                    {
                        if(CanAddMetadataItem(item))
                            parentGroup.Items.Add(item);
                    }
                }
            }
            foreach (var group in hierarchyMeasureGrroups.Values)
            {
                var parentGroup = group.Item1;
                foreach (var item in group.Item2.Where(hi => hi.ItemType == ItemTypes.Group).OrderBy(hi => hi.Caption).Union(group.Item2.Where(hi => hi.ItemType != ItemTypes.Group).OrderBy(hi => hi.Caption)))
                {
                    if (item.ItemType != ItemTypes.Group || item.Items != null && item.Items.Count > 0)
                    {
                        if (CanAddMetadataItem(item))
                            parentGroup.Items.Add(item);
                    }
                }
            }

            foreach (var item in generalGroup.Item2.Where(hi => hi.ItemType == ItemTypes.Group).OrderBy(hi => hi.Caption).Union(generalGroup.Item2.Where(hi => hi.ItemType != ItemTypes.Group).OrderBy(hi => hi.Caption)))
            {
                if (item.ItemType != ItemTypes.Group || item.Items != null && item.Items.Count > 0)
                {
                    if (CanAddMetadataItem(item))
                        measuresRoot.Items.Add(item);
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "The formation of metadata is being done in extemely dependant manner")]
        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        private void DataProviderLoadMeasuresCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // While a cube change is loading, dimensions are requested next unless they are
            // already loaded.
            OnMeasuresLoaded(e);
            if (_cubeChanged && !((Cube)Cube).DimensionsLoaded)
            {
                DataProvider.LoadDimensionsCompleted -= DataProviderLoadDimensionsCompleted;
                DataProvider.LoadDimensionsCompleted += DataProviderLoadDimensionsCompleted;

                DataProvider.LoadDimensionsAsync(Cube);
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "Many classes are used here. This seems unavoidable.")]
        private void CreateDimensionsHierarchy(HierarchicalItem parentItem)
        {
            // A dimension is listed when no specific measure group is chosen, or when the cube's
            // measure-group dimension map lists it for the chosen group.
            foreach (var dimension in Cube.Dimensions)
            {
                if (MeasureGroup == null || MeasureGroup == Data.Base.MeasureGroup.AllMeasureGroup ||
                    Cube.MeasureGroupDimensions.Keys.Contains(MeasureGroup) && Cube.MeasureGroupDimensions[MeasureGroup].Contains(dimension))
                {
                    var dimensionItem = new HierarchicalItem
                    {
                        Caption = dimension.Caption,
                        DataObject = dimension,
                        ItemType = ItemTypes.Dimension
                    };

                    if (!CanAddMetadataItem(dimensionItem)) continue;

                    parentItem.Items.Add(dimensionItem);

                    // Hierarchies with a group name go under a folder node per group, in name
                    // order; ungrouped hierarchies go directly under the dimension. A vetoed
                    // dimension or folder skips its hierarchies.
                    var hierarchyGroups = from h in dimension.Hierarchies where !string.IsNullOrEmpty(h.GroupName) group h by h.GroupName;
                    foreach (var hierarchyGroup in hierarchyGroups.OrderBy(g => g.Key))
                    {
                        var hierarchyGroupItem = new HierarchicalItem
                        {
                            Caption = hierarchyGroup.Key,
                            ItemType = ItemTypes.Group
                        };
                        if (!CanAddMetadataItem(hierarchyGroupItem)) continue;
                        dimensionItem.Items.Add(hierarchyGroupItem);

                        foreach (var hierarchy in hierarchyGroup)
                        {
                            CreateHierarchyHierarchy(hierarchyGroupItem, hierarchy);
                        }
                    }

                    var hierarchies = dimension.Hierarchies.Where(h => string.IsNullOrEmpty(h.GroupName));

                    foreach (var hierarchy in hierarchies)
                    {
                        CreateHierarchyHierarchy(dimensionItem, hierarchy);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        private void CreateHierarchyHierarchy(HierarchicalItem parentItem, IHierarchy hierarchy)
        {
            var hierarchyItem = new HierarchicalItem
            {
                Caption = hierarchy.Caption,
                DataObject = hierarchy
            };

            // UserDefined and SystemEnabled map to their own types, both flags together mean a
            // parent-child hierarchy, and any other value counts as system enabled.
            switch (hierarchy.HierarchyOrigin)
            {
                case HierarchyOrigin.UserDefined:
                    hierarchyItem.ItemType = ItemTypes.UserDefinedHierarchy;
                    break;
                case HierarchyOrigin.SystemEnabled:
                    hierarchyItem.ItemType = ItemTypes.SystemEnabledHierarchy;
                    break;
                case HierarchyOrigin.SystemEnabled | HierarchyOrigin.UserDefined:
                    hierarchyItem.ItemType = ItemTypes.ParentChildHierarchy;
                    break;
                default:
                    hierarchyItem.ItemType = ItemTypes.SystemEnabledHierarchy;
                    break;
            }

            if (!CanAddMetadataItem(hierarchyItem)) return;

            parentItem.Items.Add(hierarchyItem);

            // we don't visualize "All" member level
            if (hierarchy.Levels.Where(l => l.Name != "(All)").Count() > 1)
            {
                foreach (Data.Base.Level level in hierarchy.Levels)
                {
                    ItemTypes levelItemType;
                    // Depths 0 and 1 both map to Level1, and depth 5 and deeper map to Level5.
                    // Level items carry the hierarchy as their data object.
                    switch (level.Depth)
                    {
                        case 0:
                        case 1:
                            levelItemType = ItemTypes.Level1;
                            break;
                        case 2:
                            levelItemType = ItemTypes.Level2;
                            break;
                        case 3:
                            levelItemType = ItemTypes.Level3;
                            break;
                        case 4:
                            levelItemType = ItemTypes.Level4;
                            break;
                        default:
                            levelItemType = ItemTypes.Level5;
                            break;
                    }
                    // we don't visualize "All" member level
                    if (level.Name != "(All)")
                    {
                        var levelItem = new HierarchicalItem
                        {
                            Caption = level.Caption,
                            DataObject = hierarchy,
                            ItemType = levelItemType
                        };
                       if (CanAddMetadataItem(levelItem))
                           hierarchyItem.Items.Add(levelItem);
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        private void DataProviderLoadDimensionsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // While a cube change is loading, measure groups are requested next unless they are
            // already loaded.
            OnDimensionsLoaded(e);
            if (_cubeChanged && !((Cube)Cube).MeasureGroupsLoaded)
            {
                DataProvider.LoadMeasureGroupsCompleted -= DataProviderLoadMeasureGroupsCompleted;
                DataProvider.LoadMeasureGroupsCompleted += DataProviderLoadMeasureGroupsCompleted;

                DataProvider.LoadMeasureGroupsAsync(Cube);
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        private void DataProviderLoadMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Forwards member load completions from FillMembers.
            OnMembersLoaded(e);
        }

        private void LoadInitialAreaItems()
        {
            // Applies the initial area values only once per metadata load; a schema load resets
            // the flag.
            if (_isMetadaLoaded) return;

            UpdateHierarchiesCollection(Filters);
            UpdateHierarchiesCollection(Columns);
            UpdateHierarchiesCollection(Rows);
            UpdateMeasuresCollection(Measures);

            _isMetadaLoaded = true;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Parameters are not null. Checked in method body.")]
        private void UpdateMeasuresCollection(AreaItemsCollection measuresCollection)
        {
            // The measures value is comma-separated; each trimmed entry is matched by unique name
            // and then by name, and unknown entries are skipped. For example, "[Measures].[Sales],
            // Cost" adds two view models when both exist.
            var initialItems = measuresCollection.InitialValue;
            if (initialItems != null)
            {
                var measures = initialItems.Split(new[] { ',' });

                // SkipRefreshGrid is held so each addition's AxisChanged work only waits, then the
                // earlier setting is restored.
                var skipSetting = SkipRefreshGrid;
                SkipRefreshGrid = true;
                foreach (var measure in measures)
                {
                    string measureUniqueNameValue = measure;
                    var measureAtObject = Cube.Measures.Where(m => m.UniqueName == measureUniqueNameValue.Trim()).FirstOrDefault();
                    if(measureAtObject == null)
                        measureAtObject = Cube.Measures.Where(m => m.Name == measureUniqueNameValue.Trim()).FirstOrDefault();

                    if (measureAtObject == null) continue;

                    HasInitializationData = true;
                    measuresCollection.Add(CreateMeasureViewModel(measureAtObject));
                }

                SkipRefreshGrid = skipSetting;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread and hands the worker and its arguments to
        /// BuildDataInternal.
        /// </summary>
        private void ExecuteCommandDoWork(object sender, DoWorkEventArgs e)
        {
            var backgroundWorker = (BackgroundWorker)sender;
            BuildDataInternal(backgroundWorker, e);
        }

        // This event is invoked after LoadSchemaAsync method has been completed
        private void DataProviderLoadSchemaCompleted(object sender, LoadSchemaCompletedEventArgs e)
        {
            // A new schema invalidates the cube list and the initial-values flag before
            // subscribers are told.
            _cubesLoaded = false;
            _isMetadaLoaded = false;
            OnSchemaLoaded(e);
        }

        // This event is invoked after LoadCubesAsync method has been completed
        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private void DataProviderLoadCubesCompleted(object sender, LoadCubesCompletedEventArgs e)
        {
            // A failed or cancelled load leaves the list and selection unchanged. On success the
            // list is refilled and the cube is chosen by the initial name the first time,
            // otherwise set to null, which clears the areas of any previous cube.
            if (e.Error == null && !e.Cancelled && e.Result != null)
            {
                CubesList.Clear();
                foreach (var cubeInfo in e.Result.Cubes)
                {
                    CubesList.Add(cubeInfo);
                }
                _cubesLoaded = true;
                Cubes = new OlapElementCollection<ICube>(CubesList);
                if (_initialCubeValue != null && !_isMetadaLoaded)
                    Cube = Cubes[_initialCubeValue.Name];
                else
                    Cube = null;
            }
            OnCubesLoaded(e);
        }

        /// <summary>
        /// With no context given, parents count as in front.
        /// </summary>
        protected bool IsContextParentInFront(ExecutionContext? executionContext)
        {
            if (!executionContext.HasValue)
                return true;

            if (executionContext == ExecutionContext.Rows)
                return ParentInFrontForRows;
            else
                return ParentInFrontForColumns;
        }

        /// <summary>
        /// Returns a copy of the area, so later edits to the area do not change it.
        /// </summary>
        protected virtual IList<IAreaItemViewModel> GetContextAreaItems(ExecutionContext executionContext)
        {
            if (executionContext == ExecutionContext.Rows)
                return Rows.ToList();
            else
                return Columns.ToList();
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The virtual handler runs first. Reset actions and pivoting enqueue nothing; other
            // changes resynchronize the measure list position and enqueue AxisChanged work tagged
            // "Columns".
            OnColumnsChanged(e);
            if (!IsPivoting && e.Action != NotifyCollectionChangedAction.Reset)
            {
                UpdateMeasureListViewModel(false);

                var work = new Work(AxisChangedWorkId);
                work.UserData = "Columns";
                EnqueueWork(work);
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private void OnRowsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same as for columns, with work tagged "Rows".
            OnRowsChanged(e);
            if (!IsPivoting && e.Action != NotifyCollectionChangedAction.Reset)
            {
                UpdateMeasureListViewModel(false);

                var work = new Work(AxisChangedWorkId);
                work.UserData = "Rows";
                EnqueueWork(work);
            }
        }


        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This complexiti is case and dependencies behavior specific")]
        private void OnFiltersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added filters get a background worker that waits while the first added view model is
            // still loading members. The counter is raised before the AxisChanged work tagged
            // "Filters" is enqueued, so that work is deferred; the worker's completion lowers it
            // and, at zero, resumes the current work.
            OnFiltersChanged(e);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        var items = e.NewItems.Cast<IAreaItemViewModel>().ToList();
                        var backgroundWorker = new System.ComponentModel.BackgroundWorker();
                        backgroundWorker.DoWork += (s, args) =>
                            {
                                var parameters = (IList<IAreaItemViewModel>)args.Argument;
                                var filterViewModel = (IFilterViewModel)parameters[0];
                                if (filterViewModel.IsLoadingMembers)
                                {
                                    ((FilterViewModelBase)filterViewModel).WaitToLoad();
                                }
                            };
                        backgroundWorker.RunWorkerCompleted += (s, args) =>
                            {
                                _notLoadedFilters--;
                                if (_notLoadedFilters == 0)
                                    QueryContinueCurrentWork();
                            };

                        _notLoadedFilters++;

                        var work = new Work(AxisChangedWorkId);
                        work.UserData = "Filters";
                        EnqueueWork(work);
                        backgroundWorker.RunWorkerAsync(items);
                    }
                    break;
                // Removing a filter, except during a move between areas, enqueues a full refresh;
                // other actions do nothing here.
                case NotifyCollectionChangedAction.Remove:
                    if (!IsSwitchingAreaItemLocation)
                        EnqueueWork(new Work(RefreshGridWorkId));
                    break;
                default:
                    break;
            }
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification="This complexiti is case and dependencies behavior specific")]
        [SuppressMessage("Microsoft.Maintainability",
            "CA1506:AvoidExcessiveClassCoupling",
            Justification = "The formation of metadata is being done in extemely dependant manner")]
        private void OnMeasuresChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every change, including Reset, updates the measure list and enqueues AxisChanged
            // work tagged "Measures".
            OnMeasuresChanged(e);

            UpdateMeasureListViewModel();

            var work = new Work(AxisChangedWorkId);
            work.UserData = "Measures";
            EnqueueWork(work);
        }

        protected void UpdateMeasureListViewModel(bool measuresChanged = true)
        {
            // SkipRefreshGrid is held while the measure list moves, so those moves only create
            // held work, and the earlier setting is restored on both exits.
            bool skipSetting = SkipRefreshGrid;
            SkipRefreshGrid = true;

            if (!measuresChanged)
            {

                // For axis changes: when the measure list is in neither axis, the measures are
                // cleared, unless the list is just moving or at most one measure exists. Otherwise
                // the location follows the axis that holds the list and, with several measures,
                // its index is recorded.
                if (Columns.OfType<IMeasureListViewModel>().Count() == 0 &&
                    Rows.OfType<IMeasureListViewModel>().Count() == 0)
                {
                    if (!this.IsSwitchingAreaItemLocation && Measures.Count > 1)
                        Measures.Clear();
                }
                else if (Columns.OfType<IMeasureListViewModel>().Count() > 0)
                {
                    MeasureListViewModel.MeasureListLocation = Olap.MeasureListLocation.Columns;
                }
                else
                {
                    MeasureListViewModel.MeasureListLocation = Olap.MeasureListLocation.Rows;
                }


                if (Measures.Count > 1)
                {
                    if(MeasureListViewModel.MeasureListLocation == MeasureListLocation.Columns)
                    {
                        var columnIndex = Columns.IndexOf(MeasureListViewModel);
                        SetMeasureListIndex(columnIndex);
                    }
                    else
                    {
                        var rowIndex = Rows.IndexOf(MeasureListViewModel);
                        SetMeasureListIndex(rowIndex);
                    }
                }
                SkipRefreshGrid = skipSetting;
                return;
            }

            // For measure changes the list is placed or removed only while the view model holds
            // fewer than three measures. For example, adding a second measure appends it at the
            // end of its axis when the index is -1 or too large, a third changes nothing, and
            // dropping back to one measure removes it.
            if (MeasureListViewModel.Measures.Count < 3)
            {
                var currentMeasureListIndex = MeasureListIndex;
                switch(MeasureListViewModel.MeasureListLocation)
                {
                    case MeasureListLocation.Rows:
                        if (Measures.Count > 1)
                        {
                            if (currentMeasureListIndex == -1 ||
                                currentMeasureListIndex > Rows.Count)
                                SetMeasureListIndex(Rows.Count);

                            if (!_isMeasureListVisible)
                            {
                                Rows.Insert(MeasureListIndex, MeasureListViewModel);
                                _isMeasureListVisible = true;
                            }
                        }
                        else
                        {
                            Rows.Remove(MeasureListViewModel);
                            _isMeasureListVisible = false;
                        }
                        break;
                    case MeasureListLocation.Columns:
                        if (Measures.Count > 1)
                        {
                            if (currentMeasureListIndex == -1 ||
                                currentMeasureListIndex > Columns.Count)
                                SetMeasureListIndex(Columns.Count);

                            if (!_isMeasureListVisible)
                            {
                                Columns.Insert(MeasureListIndex, MeasureListViewModel);
                                _isMeasureListVisible = true;
                            }
                        }
                        else
                        {
                            Columns.Remove(MeasureListViewModel);
                            _isMeasureListVisible = false;
                        }
                        break;

                }
            }
            SkipRefreshGrid = skipSetting;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        protected virtual bool UnregisterFilterSource(IFilterMember filterMember)
        {
            // A member is released when neither it, its ancestors nor its first-child chain has
            // listeners, and its hierarchy is not still placed in the area recorded at
            // registration; a hierarchy missing from the registry counts as not placed.
            bool isListItemReleased = false;
            if (!HasItsOwnFilterSourceListener(filterMember) &&
                !HasParentFilterSourceListeners(filterMember) &&
                !HasChildrenFilterSourceListeners(filterMember))
            {
                HierarchyInfo hierarchyInfo;
                var hasFilters = true;
                if (_registeredHierarchies.TryGetValue(filterMember.Member.ParentLevel.ParentHierarchy, out hierarchyInfo))
                {
                    if (hierarchyInfo.AreaItemsCollection != null && hierarchyInfo.AreaItemsCollection.Contains(hierarchyInfo.FilterViewModel))
                        hasFilters = false;
                }

                if (hasFilters)
                {
                    isListItemReleased = true;
                }
            }
            return isListItemReleased;
        }

        [SuppressMessage("Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "All operations in the method are atomic todo-steps, no complexity, only branches.")]
        private void UnregisterFilterSource(IFilterViewModel filterViewModel)
        {
            // Removes the listeners of every filter member and their children, then releases the
            // items of the first member's level.
            if (filterViewModel.FilterMembers != null && filterViewModel.FilterMembers.Count > 0)
            {
                foreach (var filterMember in filterViewModel.FilterMembers)
                {
                    ReleaseFilterSourceListeners(filterMember);
                }
                var aFilterMember = filterViewModel.FilterMembers[0];

                ReleaseFilterSourceItemsImpl(filterViewModel, aFilterMember.Member.ParentLevel);
            }
        }

        /// <summary>
        /// Each member of the level is checked for release. If any is released, the visual members
        /// of both axes are marked dirty when some filter member is not fully selected, the
        /// hierarchy is unregistered, and a refresh follows only when requested and deferred layout
        /// is off.
        /// </summary>
        private void ReleaseFilterSourceItemsImpl(IFilterViewModel filterViewModel, ILevel level, bool refreshGrid = false)
        {
            if (level == null)
                return;

            var isListItemReleased = false;
            foreach (var member in level.Members)
            {
                var filterMember = filterViewModel.GetFilterMember(member);

                var groupRemoved = UnregisterFilterSource(filterMember);
                if (groupRemoved)
                {
                    isListItemReleased = true;
                }
            }
            if (isListItemReleased)
            {
                foreach (var filterMember in filterViewModel.FilterMembers)
                {
                    if (filterMember.FilterSource.IsSelected == null || filterMember.FilterSource.IsSelected == false)
                    {
                        UpdateVisualMembers(ExecutionContext.Rows);
                        UpdateVisualMembers(ExecutionContext.Columns);
                        break;
                    }
                }
                UnregisterFilterViewModel(level.ParentHierarchy);
            }
            if (refreshGrid && isListItemReleased && !DeferredLayoutUpdate)
                RefreshGrid();
        }

        /// <summary>
        /// Finds the view model through the registry; a null level does nothing further.
        /// </summary>
        protected void ReleaseFilterSourceItems(ILevel level, bool refreshGrid = false)
        {
            IFilterViewModel filterViewModel = null;

            if (level != null)
            {
                filterViewModel = GetFilterViewModelFromHierarchy(level.ParentHierarchy);
            }

            ReleaseFilterSourceItemsImpl(filterViewModel, level, refreshGrid);
        }

        [SuppressMessage("Microsoft.Usage", "CA2219:DoNotRaiseExceptionsInExceptionClauses", Justification = "This Behavior is specified and excpected from the method.")]
        private void ReleaseFilterSourceListeners(IFilterMember filterMember)
        {
            // Removes this member's listener from its own source, then recurses through its
            // children.
            filterMember.FilterSource.RemoveFilterSourceListener(filterMember);
            if (filterMember.FilterMembers != null)
                foreach (var statusChild in filterMember.FilterMembers)
                {
                    ReleaseFilterSourceListeners(statusChild);
                }
        }

        /// <summary>
        /// True when the member's own source has any listener.
        /// </summary>
        private bool HasItsOwnFilterSourceListener(IFilterMember filterMember)
        {
            if (filterMember.FilterSource.FilterSourceListeners.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Follows only the first child at each depth.
        /// </summary>
        private bool HasChildrenFilterSourceListeners(IFilterMember filterMember)
        {
            if (filterMember.FilterMembers != null)
                if (filterMember.FilterMembers.Count > 0)
                {
                    var aFilterMember = filterMember.FilterMembers[0];
                    var status = aFilterMember.FilterSource;
                    if (status.FilterSourceListeners.Count > 0)
                        return true;

                    return HasChildrenFilterSourceListeners(aFilterMember);
                }
            return false;
        }

        /// <summary>
        /// Walks up the parent chain and returns true at the first ancestor whose source has
        /// listeners.
        /// </summary>
        private bool HasParentFilterSourceListeners(IFilterMember filterMember)
        {
            if (filterMember.ParentMember != null)
            {
                var status = filterMember.ParentMember.FilterSource;
                if (status.FilterSourceListeners.Count > 0)
                    return true;

                return HasParentFilterSourceListeners(filterMember.ParentMember);
            }
            return false;
        }

        /// <summary>
        /// Adds a named resource assembly to the SR lookup used for captions and messages.
        /// </summary>
        public static void RegisterResources(string name, System.Reflection.Assembly assembly)
        {
            SR.AddResource(name, assembly);
        }

        /// <summary>
        /// Removes a named resource assembly from the SR lookup.
        /// </summary>
        public static void UnregisterResources(string name)
        {
            SR.RemoveResource(name);
        }
        #endregion // Private Methods

        #region Sub-Classes
        /// <summary>
        /// Snapshot of the pivot layout handed to a build and returned with its completion.
        /// </summary>
        [SuppressMessageAttribute("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "Synetors.Olap.DataSourceBase.DataSourceState", Justification = "DataSourceState is the name of a class")]
        public class DataSourceState
        {
            #region Properties

            #region Public
            #endregion // Public

            #region Protected Internal
            public IList<IAreaItemViewModel> Rows { get; protected internal set; }
            public IList<IAreaItemViewModel> Columns { get; protected internal set; }
            public IList<IAreaItemViewModel> Filters { get; protected internal set; }
            public IList<IAreaItemViewModel> Measures { get; protected internal set; }
            public int MeasureListIndex { get; protected internal set; }
            public MeasureListLocation MeasureListLocation { get; protected internal set; }
            public IResult RawResult { get; protected internal set; }
            public SwitchAxisMemberResult SwitchAxisMemberResult { get; protected internal set; }
            #endregion // Protected Internal

            #region Private
            #endregion // Private
            #endregion // Properties

            #region Constructors

            /// <summary>
            /// The area lists are copied, so later edits to the areas do not change the snapshot;
            /// the raw result and switch result are stored as given.
            /// </summary>
            public DataSourceState(
                IList<IAreaItemViewModel> rows,
                IList<IAreaItemViewModel> columns,
                IList<IAreaItemViewModel> filters, 
                IList<IAreaItemViewModel> measures,
                int measureListIndex,
                MeasureListLocation measureListLocation,
                IResult rawResult,
                SwitchAxisMemberResult switchAxisMemberResult)
            {
                Rows = rows.ToList();
                Columns = columns.ToList();
                Filters = filters.ToList();
                Measures = measures.ToList();
                MeasureListIndex = measureListIndex;
                MeasureListLocation = measureListLocation;
                RawResult = rawResult;
                SwitchAxisMemberResult = switchAxisMemberResult;
            }
            #endregion // Constructors
        }

        /// <summary>
        /// One unit of pipeline work. IsStartWaiting marks work held by SkipRefreshGrid or by a
        /// CacheAndExpand switch, IsDeferred marks work held by deferred layout or filter loading,
        /// and IsStarted marks work whose build has begun; QueryContinueCurrentWork starts only
        /// held work that has not started.
        /// </summary>
        protected class Work
        {
            public Work(string identity)
            {
                Identity = identity;
            }

            public bool IsStarted { get; set; }

            public bool IsDeferred { get; set; }
            public bool IsStartWaiting { get; set; }
            public string Identity { get; private set; }
            public object UserData { get; set; }
        }

        /// <summary>
        /// Worker that runs DoWork on a thread-pool thread and posts the completion through a
        /// TaskFactory on UITaskScheduler.Instance. One instance runs one operation at a time.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "Synetors.Olap.Client.Desktop.JsonSoap.BackgroundWorker", Justification = "No clear correlation with System.ComponentModel.BackgroundWorker")]
        protected class BackgroundWorker
        {
            #region Properties
            #region Public
            /// <summary>
            /// Occurs when RunWorkerAsync is called.
            /// </summary>
            public event EventHandler<DoWorkEventArgs> DoWork;

            /// <summary>
            /// Occurs when the background operation has completed, has been cancelled, or has raised an exception.
            /// </summary>
            public event EventHandler<DoWorkCompletedEventArgs> RunWorkerCompleted;
            #endregion // Public

            #region Protected
            public AsyncOperation AsyncOperation { get; private set; }
            #endregion // Protected

            #region Private
            private bool _cancellationPending;
            private bool _isRunning;
            private TaskFactory _tf;
            #endregion // Private

            #region Public
            /// <summary>
            /// True if the application has asked the BackgroundWorker to cancel its operation.
            /// </summary>
            public bool IsBusy
            {
                // Reports _isRunning, which RunWorkerAsync sets and the posted completion clears.
                get { return _isRunning; }
            }

            /// <summary>
            /// Indicates whether the application has requested cancellation of a background operation.
            /// </summary>
            public bool CancellationPending
            {
                get { return _cancellationPending; }
            }
            #endregion // Public
            #endregion // Properties

            #region Constructors

            public BackgroundWorker()
            {
                this._tf = new TaskFactory(UITaskScheduler.Instance);
                AsyncOperation = AsyncOperationManager.CreateOperation(null);
            }
            #endregion // Constructors

            #region Methods
            #region Public
            /// <summary>
            ///  Requests cancellation of a pending background operation.
            /// </summary>
            public void CancelAsync()
            {
                // Only raises the flag; DoWork handlers have to read CancellationPending
                // themselves.
                _cancellationPending = true;
            }

            /// <summary>
            /// Starts execution of a background operation. 
            /// </summary>
            public void RunWorkerAsync(Work work, DataSourceState argument = null)
            {
                // Starting while a run is still active throws InvalidOperationException with the
                // localized message.
                if (_isRunning)
                {
                    throw new InvalidOperationException(SR.GetString("BackgroundWorker_WorkerAlreadyRunning"));
                }
                _isRunning = true;
                _cancellationPending = false;
                object[] argumentObjects = new object[] { work, argument };
                ThreadPool.QueueUserWorkItem(DoWorkImpl, argumentObjects);
            }
            #endregion // Public

            #region Private
            /// <summary>
            /// Runs on the thread pool. An exception from DoWork becomes the completion's error,
            /// and Cancel set by a handler gives a cancelled completion with no result.
            /// </summary>
            protected virtual void DoWorkImpl(object argument)
            {
                object[] argumentContainer = (object[])argument;

                Work work = (Work)argumentContainer[0];
                DataSourceState dataSourceState = (DataSourceState)argumentContainer[1];

                IResult result = null;
                Exception error = null;
                bool cancelled = false;
                try
                {
                    // BuildDataInternal receives the work and state snapshot here and sets Result
                    // or Cancel.
                    var args = new DoWorkEventArgs(work, dataSourceState);
                    OnDoWork(args);
                    if (args.Cancel)
                    {
                        cancelled = true;
                    }
                    else
                    {
                        result = args.Result;
                    }
                }
                catch (Exception exception)
                {
                    error = exception;
                }

                var workCompletedEventArgs = new DoWorkCompletedEventArgs(result, work, dataSourceState, error, cancelled);

                // The completion is started as a task on the UI scheduler factory, not run on the
                // pool thread.
                this._tf.StartNew(() => this.AsyncOperationCompleted(workCompletedEventArgs));
            }

            protected virtual void OnDoWork(DoWorkEventArgs e)
            {
                if (DoWork != null)
                    DoWork(this, e);
            }

            protected virtual void OnDoWorkCompleted(DoWorkCompletedEventArgs e)
            {
                if (RunWorkerCompleted != null)
                    RunWorkerCompleted(this, e);
            }

            /// <summary>
            /// The flags are cleared before the completed handler runs, so that handler can start
            /// the next run on this same worker.
            /// </summary>
            private void AsyncOperationCompleted(object arg)
            {
                _isRunning = false;
                _cancellationPending = false;
                OnDoWorkCompleted((DoWorkCompletedEventArgs)arg);
            }
            #endregion // Private
            #endregion // Methods
        }

        /// <summary>
        /// Arguments for DoWork: Argument holds the state snapshot, and a handler sets Result or
        /// the inherited Cancel flag.
        /// </summary>
        protected class DoWorkEventArgs : CancelEventArgs
        {
            #region Properties
            #region Public
            public object Argument { get; private set; }

            public Work ProcessedWork { get; private set; }

            public IResult Result { get; set; }
            #endregion // Public
            #endregion // Properties

            #region Constructors
            public DoWorkEventArgs(Work work, object argument)
            {
                ProcessedWork = work;
                Argument = argument;
            }
            #endregion // Constructors
        }

        /// <summary>
        /// The processed work is passed as the inherited UserState, which RunWorkerCompleted reads
        /// back as the finished Work.
        /// </summary>
        protected class DoWorkCompletedEventArgs : AsyncCompletedEventArgs
        {
            #region Properties
            #region Public
            public Work ProcessedWork { get; private set; }

            public IResult Result { get; private set; }

            public DataSourceState SourceState { get; private set; }
            #endregion // Public
            #endregion // Properties

            #region Constructors
            public DoWorkCompletedEventArgs(IResult result, Work processedWork, DataSourceState dataSourceState, Exception error, bool cancelled)
                : base(error, cancelled, processedWork)
            {
                Result = result;
                ProcessedWork = processedWork;
                SourceState = dataSourceState;
            }
            #endregion // Constructors
        }
        #endregion // Sub-Classes
    }
}
