/*
 * Connects a pivot view model to an XMLA server: it picks the database, turns the Rows, Columns,
 * Filters and Measures areas into an MDX query, runs it through an XmlaCommand on a background
 * worker and hands the result back through the worker's DoWorkEventArgs. Drilling down extends a
 * cached axis and collapsing prunes it, so the cached column and row axes, the snapshot in
 * _dataSourceState and CurrentQuery must stay in step. BuildDataInternal stores the snapshot
 * before InitializeQuery reads it. Prefilters parsed from an area's initial string are applied
 * once each hierarchy's members load. As slicer provider it sends separate MDX queries that mark
 * slicer items excluded by the other selections.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Xmla;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;
using Synetors.Olap.Data.Base;
using IDatabase = Synetors.Olap.Data.Xmla.IDatabase;
using Axes = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Axes;
using Axis = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Axis;
using Cell = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Cell;
using CellData = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.CellData;
using Deserializer = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Deserializer;
using DeserializeException = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.DeserializeException;
using Tuples = Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Tuples;
using Member = Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member;
using OlapSchema = Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.OlapSchema;
using System.Xml.Linq;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using Synetors.Olap.Core;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Provides member-based functionality based on the associated XMLA provider.
    /// </summary>
    public class XmlaDataSource : DataSourceBase, IPivotDataSlicerProvider, ISupportFilters
    {

        /// <summary>
        /// Matches an optional brace-delimited group that may follow a hierarchy name in an initial
        /// area string. The match is lazy, so it stops at the first closing brace, e.g.
        /// "{[Date].[Calendar].&amp;[1],[Date].[Calendar].&amp;[2]}".
        /// </summary>
        private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
        /// <summary>
        /// The same group without the trailing "?", used on one match alone to pull out its brace
        /// group; when there is none, the match's Value is empty.
        /// </summary>
        private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";
        /// <summary>
        /// One or more bracketed names, each optionally followed by a dot, e.g.
        /// "[Date].[Calendar]". Followed by the group pattern it splits
        /// "[Date].[Calendar]{[Date].[Calendar].&amp;[1]}[Product].[Category]" into two matches,
        /// one per hierarchy.
        /// </summary>
        private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

        #region Members

        /// <summary>
        /// Raised by BuildDataInternal before the command starts and lowered by
        /// XmlaCommandExecuteCommandCompleted or on cancellation; the worker thread polls it to
        /// learn when the asynchronous command has finished.
        /// </summary>
        private bool _buildDataWorking;

        /// <summary>
        /// Event args of the build in progress; the completion handler writes the command result
        /// into them, which is how the result reaches the background worker.
        /// </summary>
        private DoWorkEventArgs _buildDataEventArgs;
        /// <summary>
        /// A command error captured by the completion handler, rethrown by BuildDataInternal on the
        /// worker thread; reset to null at the start of each build.
        /// </summary>
        private Exception _buildDataException;

        private IDatabase _database;

        private OlapElementCollection<IDatabase> _databases;

        /// <summary>
        /// Keeps a database assigned during initialization, or given only by name as a
        /// StringDatabase, until the schema load supplies real databases to resolve it against.
        /// </summary>
        private IDatabase _initialDatabaseValue;

        /// <summary>
        /// True only after OnSchemaLoaded received at least one database. Until then the Database
        /// setter drops real database objects, and LoadSchemaAsync clears the flag when a dirty
        /// schema is reloaded.
        /// </summary>
        private bool _databasesLoaded;

        /// <summary>
        /// Credentials set on this object; they are copied into the connection settings whenever
        /// such settings exist, see SetProviderConnectionCredentials.
        /// </summary>
        private XmlaNetworkCredential _credentials;

        /// <summary>
        /// Cached MDX axes of the last built query. Drilldown extends and collapse prunes them,
        /// PivotGrid swaps them and GetMostBottomVisibleLevelForHierarchy reads them, so they live
        /// across queries rather than for one build.
        /// </summary>
        private IMdxAxis _columnsMdxAxis;
        private IMdxAxis _rowsMdxAxis;
        /// <summary>
        /// Created on the first InitializeQuery and reused for every axis and query afterwards.
        /// </summary>
        private MdxSettings _mdxSettings;

        /// <summary>
        /// Snapshot of the areas taken from the worker argument at the start of each build; the
        /// axis, slicer and calculated-member providers read this instead of the live collections.
        /// </summary>
        private DataSourceState _dataSourceState;

        /// <summary>
        /// Switch-member works parked until their filter member finishes loading, keyed by filter
        /// member; the value holds the execution context and the switched member. An entry leaves
        /// either through the load-completed handler or when the work finishes first.
        /// </summary>
        private IDictionary<IFilterMember, object[]> _waitFilterLoadings = new Dictionary<IFilterMember, object[]>();

        #endregion Members

        #region Constructor

        /// <summary>
        /// Creates an instance of an XmlaDataSource control.
        /// </summary>
        public XmlaDataSource()
        {
            
        }

        /// <summary>
        /// Creates an instance of an XmlaDataSource control.
        /// </summary>
        public XmlaDataSource(IDataProvider provider)
            : base(provider)
        {
            
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Indicates whether to use non-numeric results in the cells of PivotGrid.
        /// </summary>
        public bool UseNativeNonNumericValues { get; set; }


        /// <summary>
        /// Indicates the credential information for the data provider.
        /// </summary>
        public XmlaNetworkCredential Credentials
        {
            get
            {
                // Once XMLA connection settings exist they are the source of the credentials; the
                // local field is returned only while there are none.
                if (XmlaConnectionSettings != null)
                {
                    return XmlaConnectionSettings.Credentials;
                }

                return _credentials;
            }
            set 
            { 
                // The value is kept locally even when no settings exist yet, so
                // OnDataProviderChanged can still copy it in later.
                _credentials = value;
                SetProviderConnectionCredentials();
            }
        }

        /// <summary>
        /// Indicates the connection to the XMLA server.
        /// </summary>
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri ServerUri
        {
            get
            {
                // Null when connection settings are absent or of a different type.
                var xmlaConnectionSettings = ConnectionSettings as XmlaConnectionSettings;

                if (xmlaConnectionSettings == null)
                {
                    return null;
                }

                return xmlaConnectionSettings.ServerUri;      
            }
            set
            {
                // Replaces the whole settings object with a new one that carries only the URI.
                ConnectionSettings = new XmlaConnectionSettings() { ServerUri = value };
            }
        }

        /// <summary>
        /// Holds a set of DefaultDatabase objects.
        /// </summary>
        public OlapElementCollection<IDatabase> Databases
        {
            get { return _databases; }
            private set
            {
                // Change notification is raised only for a different collection instance.
                if (_databases != value)
                {
                    _databases = value;
                    OnPropertyChanged("Databases");
                }
            }
        }

        /// <summary>
        /// Indicates the data base to used for the query.
        /// </summary>
        [TypeConverter(typeof (StringToDatabaseConverter))]
        public IDatabase Database
        {
            get { return _database; }
            set
            {
                // During initialization the value is only remembered; EndInitialization replays it
                // once IsInitializing is false.
                if (IsInitializing)
                {
                    _initialDatabaseValue = value;
                    return;
                }

                // A StringDatabase carries only a name: it is remembered and, if databases are
                // already loaded, resolved through the Databases name indexer, and the real object
                // is assigned by re-entering this setter.
                if (value is StringDatabase)
                {
                    _initialDatabaseValue = value;

                    if (_databasesLoaded)
                    {
                        Database = Databases[_initialDatabaseValue.Name];
                    }
                }
                else if (_database != value && _databasesLoaded)
                {
                    // A real database is accepted only after the schema load; earlier assignments
                    // of a non-name database are dropped. Each accepted change notifies listeners
                    // and, for a non-null database, starts loading that database's cubes by its
                    // name.
                    _database = value;
                    OnPropertyChanged("Database");

                    if (_database != null)
                    {
                        LoadCubesAsync(_database.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the current mdx query.
        /// </summary>
        protected IMdxQuery CurrentQuery { get; private set; }

        /// <summary>
        /// Gets the xmla connection settings.
        /// </summary>
        protected XmlaConnectionSettings XmlaConnectionSettings
        {
            get
            {
                return ConnectionSettings as XmlaConnectionSettings;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Generates an initial instance of <see cref="IDatabase"/> using the database name.
        /// </summary>
        /// <param name="databaseName">The name of the database.</param>
        /// <returns>An instance of <see cref="IDatabase"/>, namely <see cref="StringDatabase"/>.</returns>
        public static IDatabase GenerateInitialDatabase(string databaseName)
        {
            // Uses the same type converter as the Database property, so the result matches what a
            // database name in markup would yield; null when the converter does not accept
            // strings.
            var converter = new StringToDatabaseConverter();

            if (converter.CanConvertFrom(null, typeof(string)))
            {
                return (IDatabase)converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, databaseName);
            }

            return null;
        }

        /// <summary>
        /// Creates a hierarchy data view model.
        /// </summary>
        /// <param name="hierarchy">The data context for the view model being created.</param>
        public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
        {
            // No view model is created when the hierarchy has no parent dimension, no cube is set,
            // or that dimension is not part of the current cube.
            if (hierarchy == null || Cube == null || hierarchy.ParentDimension == null
                || Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
            {
                return null;
            }

            // The container builds the view model from the connection settings, this data source,
            // the provider's connection, the cube and the hierarchy, so the provider must be an
            // XmlaDataProvider. Member loading starts before returning, so callers may receive it
            // while members are still loading.
            IFilterViewModel filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this, ((XmlaDataProvider)DataProvider).Connection, Cube, hierarchy);
            filterViewModel.LoadFilterMembersAsync();
            return filterViewModel;
        }

        /// <summary>
        /// Called when Switch Member work is finished.
        /// </summary>
        /// <param name="work">Current Work object.</param>
        protected override void SwitchMemberWorkFinishAction(Work work)
        {
            // UserData of a switch-member work is an array: slot 0 holds the switched member and
            // slot 1 the SwitchAxisMemberResult, as SwitchMemberWorkStartAction reads them.
            object[] workData = (object[])work.UserData;
            SwitchAxisMemberResult switchAxisMemberResult = (SwitchAxisMemberResult)workData[1];
            IFilterMember filterMember = switchAxisMemberResult.SwitchAxisFilterMember;
            if (!filterMember.IsLoaded)
            {
                var member = (Member)filterMember.Member;

                // If the work ends while still parked waiting for its filter member to load, this
                // undoes what SwitchMemberWorkStartAction set up: the handler is detached, the
                // wait entry dropped, Processing cleared and the member collapsed.
                if (!member.IsLoaded && _waitFilterLoadings.ContainsKey(filterMember))
                {
                    filterMember.FilterViewModel.LoadFilterMembersCompleted -= SwitchAxisMemberLoadFilterMembersCompleted;
                    _waitFilterLoadings.Remove(filterMember);
                    Processing = false;
                    filterMember.IsExpanded = false;
                }
            }

            base.SwitchMemberWorkFinishAction(work);
        }

        /// <summary>
        /// Checks if work can be added to queue.
        /// </summary>
        /// <param name="work">Current Work object.</param>
        /// <returns>True if work can be added to queue.</returns>
        protected override bool CanAddWorkToQueue(Work work)
        {
            // A new switch on a tuple member that already has a switch queued or running cancels
            // both rather than adding another: queued matches are removed, a running match is
            // finished, and the new work is refused. Tuple members are compared by reference;
            // other work kinds keep the base decision.
            bool canAddWorkToQueue = base.CanAddWorkToQueue(work);

            if (work.Identity == "SwitchMember")
            {
                // remove all SwitchMember works in queue with the same tuple member, we are doing this
                // to speed up UI.
                object[] workData = (object[])work.UserData;
                SwitchAxisMemberResult thisSwitchAxisMemberResult = (SwitchAxisMemberResult)workData[1];
                IMember thisMember = thisSwitchAxisMemberResult.TupleMember;
                IEnumerable<Work> switchWorksInQueue = GetWorksQueue().Where(w => w.Identity == "SwitchMember");

                // ToList snapshots the filtered queue because RemoveWork changes the queue inside
                // the loop.
                foreach (Work w in switchWorksInQueue.ToList())
                {
                    var wData = (object[])w.UserData;
                    SwitchAxisMemberResult swImr = (SwitchAxisMemberResult)wData[1];
                    IMember mbr = swImr.TupleMember;

                    if (thisMember == mbr)
                    {
                        RemoveWork(w);
                        canAddWorkToQueue = false;
                    }
                }

                // We also need to check the current work
                Work currentWork = GetCurrentWork();

                if (currentWork != null && currentWork.Identity == "SwitchMember")
                {
                    var cwData = (object[])currentWork.UserData;
                    SwitchAxisMemberResult cwImr = (SwitchAxisMemberResult)cwData[1];
                    IMember cwMember = cwImr.TupleMember;

                    if (thisMember == cwMember)
                    {
                        FinishWork(currentWork);
                        canAddWorkToQueue = false;
                    }
                }
            }

            return canAddWorkToQueue;
        }

        /// <summary>
        /// Execute Switch Member work.
        /// </summary>
        /// <param name="work">Current Work object.</param>
        /// <returns>True if work is allowed to be started.</returns>
        protected override bool SwitchMemberWorkStartAction(Work work)
        {
            // With advanced filter expressions present the base start is skipped and the work is
            // marked waiting, so this method handles it instead.
            bool hasFilterExpressions = ((ISupportFilters)this).FilterExpressions != null && ((ISupportFilters)this).FilterExpressions.Count() > 0;
            bool result = false;

            if (!hasFilterExpressions)
            {
                result = base.SwitchMemberWorkStartAction(work);
            }
            else
            {
                work.IsStartWaiting = true;
            }

            if (result)
            {
                return true;
            }

            // Reached with a waiting work either because filter expressions exist or because the
            // base left IsStartWaiting set.
            if (work.IsStartWaiting)
            {
                var workData = (object[])work.UserData;
                IMember switchedMember = (IMember)workData[0];
                SwitchAxisMemberResult switchMemberResult = (SwitchAxisMemberResult)workData[1];

                #region Here we should put the check for switching member in regions that don't support filter expressions

                IFilterMember filterMember = switchMemberResult.SwitchAxisFilterMember;
                // If neither the filter member nor its member has loaded, the work is parked: the
                // load-completed event is hooked, the work is recorded in _waitFilterLoadings,
                // Processing is raised and the member expanded. Returning false keeps the work
                // unstarted until SwitchAxisMemberLoadFilterMembersCompleted asks it to continue.
                if (filterMember.IsLoaded == false)
                {
                    var member = (Member)filterMember.Member;

                    if (member.IsLoaded == false)
                    {
                        filterMember.FilterViewModel.LoadFilterMembersCompleted += SwitchAxisMemberLoadFilterMembersCompleted;
                        _waitFilterLoadings.Add(filterMember, new object[] { switchMemberResult.ExecutionContext, switchedMember });
                        Processing = true;
                        filterMember.IsExpanded = true;

                        return false;
                    }
                }

                // Drilldown actions leave the filter member expanded and any other action
                // collapses it before the grid refresh; InitializeQuery clears the switch result
                // when filter expressions exist, so the axes are not extended or pruned in that
                // case.
                bool forceFilterExpand = false;

                if (switchMemberResult.SwitchAction == SwitchAxisMemberAction.Drilldown ||
                    switchMemberResult.SwitchAction == SwitchAxisMemberAction.DrillDownLevel)
                {
                    forceFilterExpand = true;
                }

                filterMember.IsExpanded = forceFilterExpand;
                OnRefreshGrid();

                #endregion Here we should put the check for switching member in regions that don't support filter expressions

                return true;
            }

            return false;
        }

        /// <summary>
        /// Pivots the grid.
        /// </summary>
        public override void PivotGrid()
        {
            // After the base swap, the cached axes trade places and are renumbered, column axis 0
            // and row axis 1, so a later drilldown or collapse acts on the right one.
            base.PivotGrid();

            if (CurrentQuery != null)
            {
                var tempMdxAxis = _columnsMdxAxis;
                _columnsMdxAxis = _rowsMdxAxis;
                _rowsMdxAxis = tempMdxAxis;

                if (_columnsMdxAxis != null)
                {
                    _columnsMdxAxis.AxisIndex = 0;
                }

                if (_rowsMdxAxis != null)
                {
                    _rowsMdxAxis.AxisIndex = 1;
                }

                // InitializeQuery passes the rows axis first; here the old column axis goes first,
                // so the two axes change places while the slicer axis, settings and
                // calculated-member cache are reused.
                CurrentQuery = new Query(CurrentQuery.ColumnAxis, CurrentQuery.RowAxis, CurrentQuery.SlicerAxis, CurrentQuery.MdxSettings, CurrentQuery.CalculatedMembersCache, Cube);
            }
        }

        /// <summary>
        /// Load cube schema data if the schema is dirty.
        /// </summary>
        public override void LoadSchemaAsync()
        {
            // Only a dirty schema is reloaded; clearing _databasesLoaded makes Database
            // assignments wait for the new list of databases.
            if (IsSchemaDirty)
            {
                _databasesLoaded = false;
                base.LoadSchemaAsync();
            }
        }

        /// <summary>
        /// Called when Rows collection is changed.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs instance.</param>
        protected override void OnRowsChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnRowsChanged(args);

            // Filter expressions tied to items removed from Rows are dropped, except while an item
            // is only being moved between areas (IsSwitchingAreaItemLocation).
            if (args.OldItems != null && IsSwitchingAreaItemLocation == false)
            {
                IEnumerable<IAreaItemViewModel> oldRowItems = args.OldItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(oldRowItems);
            }
        }

        /// <summary>
        /// Called when Columns collection is changed.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs instance.</param>
        protected override void OnColumnsChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnColumnsChanged(args);

            // Same rule as for Rows: removals from Columns drop related expressions unless they
            // are part of a move.
            if (args.OldItems != null && IsSwitchingAreaItemLocation == false)
            {
                IEnumerable<IAreaItemViewModel> oldColumnItems = args.OldItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(oldColumnItems);
            }
        }

        /// <summary>
        /// Called when Filters collection is changed.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs instance.</param>
        protected override void OnFiltersChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnFiltersChanged(args);

            // Here the rule is reversed: items newly added to Filters while an item is moved
            // between areas have their expressions dropped, while plain removals from Filters
            // leave expressions alone.
            if (args.NewItems != null && IsSwitchingAreaItemLocation)
            {
                IEnumerable<IAreaItemViewModel> newFilterItems = args.NewItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(newFilterItems);
            }
        }

        /// <summary>
        /// Called when Measures collection is changed.
        /// </summary>
        /// <param name="args">NotifyCollectionChangedEventArgs instance.</param>
        protected override void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnMeasuresChanged(args);

            // Measure removals are checked on every change, moves included, since value
            // expressions refer to a measure by its unique name.
            if (args.OldItems != null)
            {
                IEnumerable<IAreaItemViewModel> oldMeasureItems = args.OldItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(oldMeasureItems);
            }
        }

        /// <summary>
        /// Updates advanced filters.
        /// </summary>
        /// <param name="removedAreaItems">Removed AreaItemViewModels.</param>
        private void UpdateAdvancedFilters(IEnumerable<IAreaItemViewModel> removedAreaItems)
        {
            // Collects the expressions that refer to a removed item and replaces FilterExpressions
            // with the rest. A removed measure takes every value expression on that measure's
            // unique name; a removed hierarchy takes every label or value expression whose level
            // belongs to it. Example: removing a hierarchy carrying one label and one value
            // expression leaves only the expressions of other hierarchies and measures.
            ISupportFilters supportFilters = this;

            if (supportFilters.FilterExpressions != null && supportFilters.FilterExpressions.Count() > 0)
            {
                IEnumerable<ValueConditionExpressionBase> valueExpressions = supportFilters.FilterExpressions.OfType<ValueConditionExpressionBase>();
                IEnumerable<LabelConditionExpression> labelExpressions = supportFilters.FilterExpressions.OfType<LabelConditionExpression>();

                IList<IFilterExpression> expressionsToRemove = new List<IFilterExpression>();

                foreach (IAreaItemViewModel removedAreaItemViewModel in removedAreaItems)
                {
                    IMeasureViewModel measureViewModel = removedAreaItemViewModel as IMeasureViewModel;

                    if (measureViewModel != null)
                    {
                        IEnumerable<ValueConditionExpressionBase> expressionsWithRemovedAreaItems = valueExpressions.Where(e => e.Measure.UniqueName == measureViewModel.Measure.UniqueName);

                        foreach (ValueConditionExpressionBase exp in expressionsWithRemovedAreaItems)
                        {
                            expressionsToRemove.Add(exp);
                        }
                    }

                    IFilterViewModel filterViewModel = removedAreaItemViewModel as IFilterViewModel;

                    if (filterViewModel != null)
                    {
                        IEnumerable<LabelConditionExpression> expressionsWithRemovedAreaItems = labelExpressions.Where(e => e.Level.ParentHierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName);

                        foreach (LabelConditionExpression exp in expressionsWithRemovedAreaItems)
                        {
                            expressionsToRemove.Add(exp);
                        }

                        IEnumerable<ValueConditionExpressionBase> valueExpressionsWithRemovedAreaItems = valueExpressions.Where(e => e.Level.ParentHierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName);

                        foreach (ValueConditionExpressionBase exp in valueExpressionsWithRemovedAreaItems)
                        {
                            expressionsToRemove.Add(exp);
                        }
                    }
                }

                if (expressionsToRemove.Count > 0)
                {
                    // Except is deferred, so the new FilterExpressions is a lazy query over the
                    // previous sequence and the removal list; nothing is assigned when no
                    // expression matched.
                    supportFilters.FilterExpressions = supportFilters.FilterExpressions.Except(expressionsToRemove);
                }
            }
        }

        /// <summary>
        /// Called when Initialization is ending.
        /// </summary>
        protected override void EndInitialization()
        {
            // IsInitializing must be cleared before the stored database is replayed, otherwise the
            // setter would only store it again.
            IsInitializing = false;
            Database = _initialDatabaseValue;
            base.EndInitialization();
        }


        /// <summary>
        /// Holds the instance of event handler for InitXmlaMethod event.
        /// </summary>
        public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

        /// <summary>
        /// Called when InitXmlaMethod is initialized.
        /// </summary>
        /// <param name="args">Instance of InitXmlaMethodEventArgs.</param>
        protected void OnInitXmlaMethod(InitXmlaMethodEventArgs args)
        {
            // Relays SOAP method initialization from the provider and from each data command to
            // this object's own InitXmlaMethod subscribers.
            if (InitXmlaMethod != null)
            {
                InitXmlaMethod(this, args);
            }
        }


        /// <summary>
        /// Called when DataProvider is to be changed.
        /// </summary>
        protected override void OnDataProviderChanging()
        {
            base.OnDataProviderChanging();

            XmlaDataProvider xmlaDataProvider = DataProvider as XmlaDataProvider;

            if (xmlaDataProvider != null)
            {
                // Detaching from the outgoing provider keeps a replaced provider from reaching
                // this object's subscribers.
                xmlaDataProvider.InitXmlaMethod -= InitXmlaSoapMethod;
            }
        }

        /// <summary>
        /// Called when DataProvider is chaned.
        /// </summary>
        protected override void OnDataProviderChanged()
        {
            // Locally held credentials are copied into the new provider's settings first, then its
            // method initialization is hooked; paired with the unhook in OnDataProviderChanging,
            // each provider change moves the single subscription.
            SetProviderConnectionCredentials();
            XmlaDataProvider xmlaDataProvider = DataProvider as XmlaDataProvider;

            if (xmlaDataProvider != null)
            {     
                xmlaDataProvider.InitXmlaMethod += InitXmlaSoapMethod;
            }
        }

        /// <summary>
        /// Gets the xmla command.
        /// </summary>
        /// <returns>The instance of XmlaCommand.</returns>
        protected virtual XmlaCommand GetXmlaCommand()
        {
            // Each build resolves a new command from the container for the provider's connection;
            // a subclass can override this to supply another command.
            return OlapContainer<XmlaCommand>.Instance.Resolve(((XmlaDataProvider)DataProvider).Connection);
        }

        /// <summary>
        /// Builds the data asynchronously.
        /// </summary>
        protected override void BuildDataAsync()
        {
            // Slicer reference states are normally refreshed before each build.
            // QueryUpdateSlicersState clears the flag after it has already started slicer queries,
            // so the next build skips this refresh once and then sets the flag back.
            if (_updateSlicersReferenceState)
            {
                UpdateSlicersReferenceState(null);
            }

            _updateSlicersReferenceState = true;
            base.BuildDataAsync();
        }

        /// <summary>
        /// Holds the instance of lock object.
        /// </summary>
        private object _buildDataLocker = new object();

        /// <summary>
        /// Builds the data via internal MDX request.
        /// </summary>
        /// <param name="backgroundWorker">An instance of DataSourceBase.BackgroundWorker.</param>
        /// <param name="e">An instance of DoWorkEventArgs.</param>
        protected override void BuildDataInternal(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
        {
            // The lock serializes builds, since the state, exception, event args and working flag
            // are shared fields that the completion handler also writes.
            lock (_buildDataLocker)
            {
                // The worker argument is this class's DataSourceState (see GetDataSourceState); it
                // must be stored before InitializeQuery, which reads it.
                _dataSourceState = (DataSourceState)e.Argument;
                InitializeQuery();
                _buildDataException = null;
                _buildDataEventArgs = e;
                _buildDataWorking = true;

                var xmlaCommand = GetXmlaCommand();
                xmlaCommand.UseNativeNonNumericValues = UseNativeNonNumericValues;
                // Both handlers are detached again either by the completion handler or in the
                // cancellation branches below.
                xmlaCommand.InitXmlaMethod += InitXmlaSoapMethod;
                xmlaCommand.ExecuteCommandCompleted += XmlaCommandExecuteCommandCompleted;
                xmlaCommand.ExecuteCommandAsync(CurrentQuery);

                // The worker thread waits here, checking every 300 ms, until the completion
                // handler clears the flag or cancellation is requested; a command that ends after
                // about 1 second is noticed within the next check.
                while (_buildDataWorking)
                {
                    if (backgroundWorker.CancellationPending)
                    {
                        _buildDataWorking = false;
                        e.Cancel = false;
                        xmlaCommand.ExecuteCommandCancelAsync();
                        xmlaCommand.InitXmlaMethod -= InitXmlaSoapMethod;
                        xmlaCommand.ExecuteCommandCompleted -= XmlaCommandExecuteCommandCompleted;

                        return;
                    }

                    System.Threading.Thread.Sleep(300);
                }

                // Cancellation can also arrive after completion, so it is checked once more; a
                // cancelled build cancels the command and returns without rethrowing any error.
                if (backgroundWorker.CancellationPending)
                {
                    _buildDataWorking = false;
                    e.Cancel = false;
                    xmlaCommand.ExecuteCommandCancelAsync();
                    xmlaCommand.InitXmlaMethod -= InitXmlaSoapMethod;
                    xmlaCommand.ExecuteCommandCompleted -= XmlaCommandExecuteCommandCompleted;

                    return;
                }

                // A command error is rethrown on the worker thread so the background worker
                // reports it as the build's failure; a successful result is already in e.Result.
                if (_buildDataException != null)
                {
                    throw _buildDataException;
                }
            }
        }

        /// <summary>
        /// Gets the dimension axis provider.
        /// </summary>
        /// <returns>An instance of the dimension axis provider.</returns>
        protected virtual IMdxDimensionAxisProvider GetDimensionAxisProvider()
        {
            // Reads _dataSourceState, so it is meaningful only during a build after the snapshot
            // is stored. InitializeQuery casts the result to MdxDimensionAxisProvider, so an
            // override must return that type.
            return new MdxDimensionAxisProvider(_dataSourceState, HierarchyExpansionMode, _mdxSettings);
        }

        /// <summary>
        /// Gets the slicer axis provider.
        /// </summary>
        /// <returns>An instance of the slicer axis provider.</returns>
        protected virtual IMdxAxisProvider GetSlicerAxisProvider()
        {
            // The slicer axis is built from the state snapshot together with a list copy of the
            // current slicers.
            return new MdxSlicerAxisProvider(this, _dataSourceState, _mdxSettings, GetSlicers().ToList());
        }

        /// <summary>
        /// Gets the calculated members cache provider.
        /// </summary>
        /// <returns>An instance of the calculated members cache provider.</returns>
        protected virtual IMdxCalculatedMembersCacheProvider GetCalculatedMembersCacheProvider()
        {
            // Calculated members come from the snapshot areas, not from the live collections.
            return new MdxCalculatedMembersCacheProvider(_dataSourceState.Columns, _dataSourceState.Rows, _dataSourceState.Filters, _dataSourceState.Measures);
        }

        /// <summary>
        /// Shrinks the axis so that the children under the member are removed.
        /// </summary>
        /// <param name="tupleResolver">An isntance of TupleResolver used to seek data</param>
        /// <param name="axisToShrink">Axis that needs to be shrunk</param>
        /// <param name="member">Synthetic member whose children need to be shrunk</param>
        /// <param name="mdxSettings">Mdx Settings</param>
        /// <returns>Shrunk axis</returns>
        private IMdxAxis ShrinkChildrenOfMember(TupleResolver tupleResolver, IMdxAxis axisToShrink, IMember member, MdxSettings mdxSettings)
        {
            // The member must be a position item; its position gives the keys of the tuple's
            // members in order, which the loop below compares against each set's leading elements.
            IPositionItem<string, object> positionItem = (IPositionItem<string, object>)member;
            IPosition<string, object> position = positionItem.Position;
            var positionUniqueNames = position.GetItems().Select(i => i.Key).ToList();

            // uniqueNames holds the member plus the children the resolver reports for it at its
            // place in the position, so a children-collection element for the collapsed member or
            // any of those children removes its set.
            var children = tupleResolver.GetChildren(position, position.IndexOf(positionItem));
            var uniqueNames = children.Select(tii => tii.Key).ToList();
            uniqueNames.Add(member.UniqueName);

            IMdxAxis result = new MdxAxis(axisToShrink.AxisIndex, mdxSettings);

            // elementIndex is the member's place in its tuple; each set is compared only up to and
            // including that element.
            int elementIndex = member.Tuple.Members.IndexOf(member);

            // Example collapsing [P].[Bikes] at elementIndex 1 of tuple ([Y].[2010], [P].[Bikes]):
            // set {[Y].[2010], [P].[Bikes].Children} matches at 0, then hits a children element
            // for [P].[Bikes] at 1 and is dropped; set {[Y].[2011], ...} differs at 0 and is kept.
            // Sets shorter than elementIndex + 1 are kept.
            foreach (IMdxSet mdxSet in axisToShrink.GetMdxSets())
            {
                bool addSet = true;
                int i = 0;

                foreach (IMdxElement mdxElement in mdxSet.GetMdxElements())
                {
                    //// Doing comparisons

                    if (i == elementIndex)
                    {
                        var mdxChildrenCollectionElement = mdxElement as MdxChildrenCollectionElement;

                        if (mdxChildrenCollectionElement != null && uniqueNames.Contains(mdxChildrenCollectionElement.ElementUniqueName))
                        {
                            //// We don't need to add children collection element
                            //// this means that the set is not added
                            addSet = false;
                            break;
                        }
                    }

                    // Before the member's place, a single element naming a different member than
                    // the tuple shows the set belongs to another tuple, so comparison stops and
                    // the set is kept.
                    if (i < elementIndex)
                    {
                        var mdxSingleElement = mdxElement as MdxSingleElement;

                        if (mdxSingleElement != null)
                        {
                            if (((MdxSingleElement)mdxElement).ElementUniqueName != positionUniqueNames[i])
                            {
                                //// Doing quick check on the members and breaking comparison -- this means
                                //// that the set is added since we already know that tuples are different
                                break;
                            }
                        }
                    }

                    i++;

                    // quit the comparison, this means that the set is added since the members are the same
                    if (i > elementIndex)
                    {
                        break;
                    }
                }

                // Kept sets go, in their original order, into a new axis with the same axis index;
                // the new axis is what callers store.
                if (addSet)
                {
                    result.AddSet(mdxSet);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the state for new query.
        /// </summary>
        /// <param name="work">Current Work object.</param>
        /// <returns>DataSourceState instance.</returns>
        protected override DataSourceBase.DataSourceState GetDataSourceState(Work work)
        {
            // The base snapshot is rewrapped in this class's state so FilterExpressions travels
            // with it; the derived constructor copies the area lists again.
            DataSourceBase.DataSourceState state = base.GetDataSourceState(work);
            return new DataSourceState(state.Rows, state.Columns, state.Filters, state.Measures,
                           state.MeasureListIndex, state.MeasureListLocation, state.RawResult, state.SwitchAxisMemberResult)
                            { FilterExpressions = ((ISupportFilters)this).FilterExpressions };
        }

        /// <summary>
        /// Initializes the current query.
        /// </summary>
        protected override void InitializeQuery()
        {
            if (_mdxSettings == null)
            {
                _mdxSettings = new MdxSettings();
            }

            MdxDimensionAxisProvider axisProvider = (MdxDimensionAxisProvider)GetDimensionAxisProvider();

            IMdxAxis columnAxis = null;
            IMdxAxis rowsAxis = null;

            // A plain refresh rebuilds both cached axes from the areas. A switch leaves the other
            // axis as cached and alters only the axis of its execution context.
            if (_dataSourceState.SwitchAxisMemberResult == null)
            {
                _columnsMdxAxis = axisProvider.CreateAxis(0);
                _rowsMdxAxis = axisProvider.CreateAxis(1);

                columnAxis = _columnsMdxAxis;
                rowsAxis = _rowsMdxAxis;
            }
            else
            {
                if (_dataSourceState.SwitchAxisMemberResult.ExecutionContext == ExecutionContext.Column)
                {
                    // Drilldown and DrillDownLevel go through the provider's ExtendAxis on the
                    // cached axis; any other action collapses the member instead.
                    if (_dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.Drilldown ||
                        _dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.DrillDownLevel)
                    {
                        columnAxis = axisProvider.ExtendAxis(_columnsMdxAxis, 0);
                    }
                    else
                    {
                        //// Shrink the axis regarding to the selected member
                        IMember member = _dataSourceState.SwitchAxisMemberResult.TupleMember;
                        // Collapse prunes the cached axis using the tuple resolver of the previous
                        // raw result's column axis and stores the pruned axis, so later queries
                        // start from it.
                        _columnsMdxAxis = ShrinkChildrenOfMember(_dataSourceState.RawResult.ColumnAxis.TupleResolver, _columnsMdxAxis, member, _mdxSettings);
                        columnAxis = _columnsMdxAxis;
                    }

                    rowsAxis = _rowsMdxAxis;
                }
                else
                {
                    if (_dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.Drilldown ||
                        _dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.DrillDownLevel)
                    {
                        rowsAxis = axisProvider.ExtendAxis(_rowsMdxAxis, 1);
                    }
                    else
                    {
                        //// Shrink the axis regarding to the selected member
                        IMember member = _dataSourceState.SwitchAxisMemberResult.TupleMember;
                        _rowsMdxAxis = ShrinkChildrenOfMember(_dataSourceState.RawResult.RowAxis.TupleResolver, _rowsMdxAxis, member, _mdxSettings);
                        rowsAxis = _rowsMdxAxis;
                    }

                    columnAxis = _columnsMdxAxis;
                }

                // When filter expressions exist, the axes do not express the switch: the switch
                // result is cleared and the cached axes are used as they stand, while
                // SwitchMemberWorkStartAction has set the filter member's IsExpanded for that
                // case.
                bool hasFilterExpressions = ((ISupportFilters)this).FilterExpressions != null && 
                                            ((ISupportFilters)this).FilterExpressions.Count() > 0;

                if (hasFilterExpressions)
                {
                    _dataSourceState.SwitchAxisMemberResult = null;
                    columnAxis = _columnsMdxAxis;
                    rowsAxis = _rowsMdxAxis;
                }
            }

            IMdxAxis slicersAxis = GetSlicerAxisProvider().CreateAxis(MdxAxis.OlapAxisType.FilterAxis);
            MdxCalculatedMembersCache cache = GetCalculatedMembersCacheProvider().GetCalculatedMembersCache();

            // The rows axis is passed before the columns axis; PivotGrid passes them in the
            // reverse order to swap them.
            CurrentQuery = new Query(rowsAxis, columnAxis, slicersAxis, _mdxSettings, cache, Cube);
        }

        /// <summary>
        /// Called when XmlaCommand execution is completed.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">ExecuteCommandCompletedEventArgs instance.</param>
        protected void XmlaCommandExecuteCommandCompleted(object sender, ExecuteCommandCompletedEventArgs e)
        {
            // Detaches from the command, stores either the error for BuildDataInternal to rethrow
            // or the result in the pending event args, and clears the working flag last, so the
            // polling loop resumes only once the outcome is in place.
            var xmlaCommand = (XmlaCommand)sender;
            xmlaCommand.InitXmlaMethod -= InitXmlaSoapMethod;
            xmlaCommand.ExecuteCommandCompleted -= XmlaCommandExecuteCommandCompleted;

            if (e.Error != null)
            {
                _buildDataException = e.Error;
            }
            else
            {
                _buildDataEventArgs.Result = e.Result;
            }

            _buildDataWorking = false;
        }


        /// <summary>
        /// Called when Cube is changed.
        /// </summary>
        protected override void OnCubeChanged()
        {
            // Sort descriptors are cleared after the base has handled the new cube, so sorting set
            // up for the previous cube is not carried over.
            base.OnCubeChanged();
            SortDescriptors.Clear();
        }

        /// <summary>
        /// Called when updated schema from server is loaded.
        /// </summary>
        /// <param name="e">LoadSchemaCompletedEventArgs instance.</param>
        protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
        {
            base.OnSchemaLoaded(e);

            // Only a successful, uncancelled, non-null schema with at least one database changes
            // anything; an empty database list leaves _databasesLoaded false, so Database
            // assignments keep being dropped.
            if (e.Error == null && !e.Cancelled && e.Result != null)
            {
                var dbs = new ObservableCollection<IDatabase>();

                var olapSchema = (OlapSchema)e.Result;
                foreach (IDatabase def in olapSchema.Database)
                {
                    dbs.Add(def);
                }

                if (dbs.Count > 0)
                {
                    // Set before the pending name is resolved below, since the Database setter
                    // accepts real databases only once this flag is true.
                    _databasesLoaded = true;
                    var oldDb = Database;
                    Databases = new OlapElementCollection<IDatabase>(dbs);

                    if (oldDb != Database)
                    {
                        OnPropertyChanged("Database");
                    }

                    // A name stored earlier, during initialization or as a StringDatabase, is
                    // resolved now unless a database is already selected; the setter then starts
                    // loading that database's cubes.
                    if (_initialDatabaseValue != null && Database == null)
                    {
                        Database = Databases[_initialDatabaseValue.Name];
                    }
                }
            }
        }

        /// <summary>
        /// Updates the hierarchies collection with prefilter data.
        /// </summary>
        /// <param name="hierarchiesCollection">AreaItemsCollection instance.</param>
        protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
        {         
            // The collection's initial value is parsed into hierarchies with optional prefiltered
            // members, e.g. "[Date].[Calendar]{[Date].[Calendar].&[1],[Date].[Calendar].&[2]}"
            // yields hierarchy [Date].[Calendar] with two member matches. A null initial value
            // does nothing.
            string initialValue = hierarchiesCollection.InitialValue;

            var filterPrefilters = new Dictionary<IFilterViewModel, MatchCollection>();

            if (initialValue != null)
            {
                MatchCollection matches = Regex.Matches(initialValue, PreLoadedMembersPattern + PreFilteredMemberGroupsPattern);

                foreach (Match match in matches)
                {
                    string value = match.Value;

                    Match memberMatch = Regex.Match(value, PreLoadedMembersPattern);

                    // The name is compared with the unique name of every hierarchy of every cube
                    // dimension; a name matching none is skipped.
                    var hierarchy = Cube.Dimensions.SelectMany(d => d.Hierarchies, (d, h) => new { d, h }).Where(dh => dh.h.UniqueName == memberMatch.Value).Select(dh => dh.h).FirstOrDefault();

                    if (hierarchy != null)
                    {
                        Match prefilteredMatch = Regex.Match(value, PreFilteredMemberGroupPattern);

                        // A filter view model already registered for the hierarchy is reused;
                        // otherwise a new one is resolved from the container.
                        IFilterViewModel filterViewModel = GetFilterViewModelFromHierarchy(hierarchy);

                        if (filterViewModel == null)
                        {
                            filterViewModel = OlapContainer<IFilterViewModel>.Instance.Resolve(DataProvider.ConnectionSettings, this, ((XmlaDataProvider)DataProvider).Connection, Cube, hierarchy);
                        }

                        // Any recognised hierarchy marks the data source as having initialization
                        // data.
                        base.HasInitializationData = true;

                        // Parse the prefiltered members
                        MatchCollection tempMatches = null;

                        // Without a brace group the match Value is empty and the hierarchy gets no
                        // member list.
                        if (!string.IsNullOrEmpty(prefilteredMatch.Value))
                        {
                            tempMatches = Regex.Matches(prefilteredMatch.Value, @"(\[.+?\][\.]?[&]?)+");
                        }

                        //// Enable this flag to prevent querying the server while prefiltered hierarchies are loaded
                        if (tempMatches != null && tempMatches.Count > 0)
                        {
                            SkipRefreshGrid = true;
                        }

                        filterPrefilters.Add(filterViewModel, tempMatches);
                    }
                }

                // filterIndex counts every parsed filter, prefiltered or not, and records where
                // each deferred filter belongs among the items added here.
                int filterIndex = 0;

                foreach (IFilterViewModel filter in filterPrefilters.Keys.ToList())
                {
                    MatchCollection prefilteredMembers = filterPrefilters[filter];

                    // Prefiltered hierarchies are not added yet: their members load first, then
                    // DataProvider_LoadHierarchyMembersCompleted selects the listed members and
                    // inserts the filter at its recorded index. Other filters start loading and
                    // are appended at once.
                    if (prefilteredMembers != null && prefilteredMembers.Count > 0) /// check the Count property - because non null doesn't mean any members
                    {
                        filter.LoadFilterMembersCompleted += DataProvider_LoadHierarchyMembersCompleted;

                        // Caching the prefiltered members for later usage
                        var prefilterInfo = new PrefilterInfo() { AreaItemIndex = filterIndex, AreaItemsCollection = hierarchiesCollection, PrefilterMatchCollection = prefilteredMembers };
                        _filterViewModelPrefilters.Add(filter, prefilterInfo);

                        RegisterFilterViewModel(filter, filter.Hierarchy);
                        filter.AttachToProvider();
                        filter.DataProvider.LoadMembersAsync(Cube, filter.Hierarchy);   
                    }
                    else
                    {
                        filter.LoadFilterMembersAsync();
                        hierarchiesCollection.Add(filter);
                    }

                    filterIndex++;
                }
            }
        }

        /// <summary>
        /// Makes prefiltering of a hierarchy.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">AsyncCompletedEventArgs instance.</param>
        private void DataProvider_LoadHierarchyMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The handler detaches first, so a prefilter is applied only once per filter; a sender
            // without a recorded prefilter is otherwise ignored.
            var filterViewModel = sender as IFilterViewModel;

            if (filterViewModel == null)
            {
                return;
            }

            filterViewModel.LoadFilterMembersCompleted -= DataProvider_LoadHierarchyMembersCompleted;

            PrefilterInfo prefilterInfo;
            if (_filterViewModelPrefilters.TryGetValue(filterViewModel, out prefilterInfo))
            {
                MatchCollection prefilteredMembersMatchCollection = prefilterInfo.PrefilterMatchCollection;

                // Every top-level member is deselected, then each listed unique name is searched
                // among that member's descendants (FindFilterMember looks below a member, not at
                // it); a hit is selected and all its ancestors are expanded.
                foreach (IFilterMember filterMember in filterViewModel.FilterMembers)
                {
                    filterMember.IsSelected = false;

                    foreach (Match member in prefilteredMembersMatchCollection)
                    {
                        IFilterMember memberToSelect = FindFilterMember(filterMember, member.Value);

                        if (memberToSelect != null)
                        {
                            memberToSelect.IsSelected = true;

                            IFilterMember parent = memberToSelect.ParentMember;
                            while (parent != null)
                            {
                                parent.IsExpanded = true;
                                parent = parent.ParentMember;
                            }
                        }
                    }

                    if (filterMember.HasPendingChanges &&
                        filterMember.IsSelected == false &&
                        filterViewModel.FilterMembers.Count == 1) /// For the first filtered member the system generates "All member has been filtered out".
                    {
                        filterMember.RollbackChanges();
                    }
                }

                // Selections are committed once per filter, after every member has been processed.
                if (filterViewModel.HasPendingChanges)
                {
                    filterViewModel.CommitChanges();
                }

                _filterViewModelPrefilters.Remove(filterViewModel);

                // Adding areaItem to the collection in the correct way
                AreaItemsCollection areaItemsCollection = prefilterInfo.AreaItemsCollection;

                int index = prefilterInfo.AreaItemIndex;

                // True when there is more than one measure and the measure list sits in this same
                // collection, occupying a slot the recorded index did not count.
                bool isMeasureSwitching = (Measures.Count > 1) &&
                                         ((MeasureListLocation == MeasureListLocation.Rows && areaItemsCollection == Rows) ||
                                          (MeasureListLocation == MeasureListLocation.Columns && areaItemsCollection == Columns));

                // if collection contains measures, not from the mesurelist members, the indexes might not be correct.
                if (isMeasureSwitching && MeasureListIndex == DesiredMeasureListIndex)
                {
                    // Example: with the measure list at 1, a recorded index of 1 becomes 2, so the
                    // filter lands after the measure list; an index before the measure list is
                    // unchanged.
                    if (index >= MeasureListIndex)
                        index = index + 1;
                }

                // An index past the end appends instead of failing on Insert.
                if (index > areaItemsCollection.Count)
                {
                    areaItemsCollection.Add(filterViewModel);
                }
                else
                {
                    areaItemsCollection.Insert(index, filterViewModel);
                }

                // A measure list not at its desired place is moved: removed at MeasureListIndex
                // and reinserted at DesiredMeasureListIndex, or appended when that is negative or
                // past the end. IsSwitchingAreaItemLocation is raised around the move so the
                // change handlers treat it as a move and keep filter expressions.
                if (isMeasureSwitching && DesiredMeasureListIndex != MeasureListIndex)
                {
                    IsSwitchingAreaItemLocation = true;
                    areaItemsCollection.RemoveAt(MeasureListIndex);

                    if (DesiredMeasureListIndex < 0 || DesiredMeasureListIndex > areaItemsCollection.Count)
                    {
                        areaItemsCollection.Add(MeasureListViewModel);
                    }
                    else
                    {
                        areaItemsCollection.Insert(DesiredMeasureListIndex, MeasureListViewModel);
                    }

                    IsSwitchingAreaItemLocation = false;
                }

                // The grid stays suspended while other prefiltered filters still wait; the last
                // one to finish resumes the current work unless layout updates are deferred.
                SkipRefreshGrid = _filterViewModelPrefilters.Count > 0;

                if (DeferredLayoutUpdate == false && SkipRefreshGrid == false)
                {
                    QueryContinueCurrentWork();
                }
            }
        }

        /// <summary>
        /// Finds the filter member.
        /// </summary>
        /// <param name="parentFilterMember">Parent filter member.</param>
        /// <param name="lookupMemberName">Lookup member name.</param>
        /// <returns>An instance of IFilterMember.</returns>
        private IFilterMember FindFilterMember(IFilterMember parentFilterMember, string lookupMemberName)
        {
            // Depth-first search below parentFilterMember: its direct children are checked by
            // unique name first, then each child's subtree in order; null when nothing matches or
            // a member has no children.
            if (parentFilterMember.FilterMembers == null || parentFilterMember.FilterMembers.Count == 0)
            {
                return null;
            }

            IFilterMember result = 
                parentFilterMember.FilterMembers.FirstOrDefault(fm => fm.Member.UniqueName == lookupMemberName);

            if (result != null)
            {
                return result;
            }

            foreach (IFilterMember fm in parentFilterMember.FilterMembers)
            {
                result = FindFilterMember(fm, lookupMemberName);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Switches member while filtering.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">AsyncCompletedEventArgs instance.</param>
        private void SwitchAxisMemberLoadFilterMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The filter member comes from the event's user state and is the key parked by
            // SwitchMemberWorkStartAction; once it is removed, the current work is asked to
            // continue.
            var filterViewModel = sender as IFilterViewModel;
            var filterMember = (IFilterMember)e.UserState;

            if (filterViewModel != null)
            {
                filterViewModel.LoadFilterMembersCompleted -= SwitchAxisMemberLoadFilterMembersCompleted;

                _waitFilterLoadings.Remove(filterMember);

                QueryContinueCurrentWork();
            }
        }

        /// <summary>
        /// Called when XmlaSoapMethod is initialized.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">InitXmlaMethodEventArgs instance.</param>
        private void InitXmlaSoapMethod(object sender, InitXmlaMethodEventArgs e)
        {
            OnInitXmlaMethod(e);
        }


        /// <summary>
        /// Copies only when both exist, so a null local value never overwrites credentials already
        /// held by the settings.
        /// </summary>
        private void SetProviderConnectionCredentials()
        {
            if (XmlaConnectionSettings != null && _credentials != null)
            {
                XmlaConnectionSettings.Credentials = _credentials;
            }
        }

        /// <summary>
        /// Register resource strings.
        /// </summary>
        /// <param name="name">The name of the .resx file.</param>
        /// <param name="assembly">The assembly.</param>
        public static void RegisterResources(string name, Assembly assembly)
        {
            SR.AddResource(name, assembly);
        }

        /// <summary>
        /// Unregister resource strings.
        /// </summary>
        /// <param name="name">The name of the .resx file.</param>
        public static void UnregisterResources(string name)
        {
            SR.RemoveResource(name);
        }

        #endregion Methods

        #region IPivotDataSlicerProvider interface implementation

        /// <summary>
        /// Called when the data source is initialized.
        /// </summary>
        protected override void OnInitialized()
        {
            // The flag is set before the event is raised, so handlers already see the provider as
            // initialized.
            base.OnInitialized();
            IsSlicerProviderInitialized = true;

            if (SlicerProviderInitialized != null)
            {
                SlicerProviderInitialized(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Occurs when the data source is initialized.
        /// </summary>
        public event EventHandler<EventArgs> SlicerProviderInitialized;

        /// <summary>
        /// Gets an instance of IOlapViewModel.
        /// </summary>
        public IOlapViewModel OlapViewModel
        {
            get { return this; }
        }

        /// <summary>
        /// Gets a boolean value determines whether the data source is initialized.
        /// </summary>
        public bool IsSlicerProviderInitialized { get; private set; }

        /// <summary>
        /// Holds the instance of a dictionary with IFilterViewModel as key and PrefilterInfo instance as value.
        /// </summary>
        private IDictionary<IFilterViewModel, PrefilterInfo> _filterViewModelPrefilters = new Dictionary<IFilterViewModel, PrefilterInfo>();

        private class PrefilterInfo
        {
            public AreaItemsCollection AreaItemsCollection { get; set; }
            public int AreaItemIndex { get; set; }
            public MatchCollection PrefilterMatchCollection { get; set; }
        }


        /// <summary>
        /// Holds the instance of the IPivotDataSlicer that had updated it's state in last time.
        /// </summary>
        private IList<WeakReference> _slicersCache = new List<WeakReference>();


        /// <summary>
        /// Adds a slicer.
        /// </summary>
        /// <param name="slicer">An instance of IPivotDataSlicer.</param>
        public void AddSlicer(IPivotDataSlicer slicer)
        {
            // A slicer already present is not added a second time.
            if (!_slicersCache.Contains(slicer))
            {
                _slicersCache.Add(slicer);
            }
        }

        /// <summary>
        /// Removes a slicer.
        /// </summary>
        /// <param name="slicer">An instance of IPivotDataSlicer.</param>
        public void RemoveSlicer(IPivotDataSlicer slicer)
        {
            // Only a slicer that was actually registered is detached from this provider.
            bool removed = _slicersCache.Remove(slicer);

            if (removed)
            {
                slicer.SlicerProvider = null;
            }
        }

        /// <summary>
        /// Rows are searched before Columns, comparing hierarchies by reference; Filters is not
        /// searched, and null is returned for a null hierarchy or one on neither axis.
        /// </summary>
        private FilterViewModelBase GetFilterViewModel(IHierarchy hierarchy)
        {
            if (hierarchy == null)
            {
                return null;
            }

            FilterViewModelBase result = Rows.OfType<FilterViewModelBase>().FirstOrDefault(fvm => fvm.Hierarchy == hierarchy);

            if (result == null)
            {
                result = Columns.OfType<FilterViewModelBase>().FirstOrDefault(fvm => fvm.Hierarchy == hierarchy);
            }

            return result;
        }



        /// <summary>
        /// Queries the update slicers' state.
        /// </summary>
        /// <param name="changeSource">The change source which state is changed.</param>
        /// <param name="changedSlicerItems">Changed slicer items.</param>
        public void QueryUpdateSlicersState(IPivotDataSlicer changeSource, IEnumerable<IPivotDataSlicerItem> changedSlicerItems)
        {
            // A changed slicer marks the row or column filter of its target hierarchy dirty, then
            // the other slicers' reference states are recomputed; if at least one slicer query
            // started, the next BuildDataAsync skips its own refresh.
            if (changeSource != null)
            {
                FilterViewModelBase filterViewModel = GetFilterViewModel(changeSource.GetTargetHierarchy());

                if (filterViewModel != null)
                {
                    filterViewModel.IsDirty = true;
                }
            }

            if (UpdateSlicersReferenceState(changeSource))
            {
                _updateSlicersReferenceState = false;
            }
        }

        /// <summary>
        /// Geta the IPivotDataSlicer instances that are bound to the PivotDataSlicer instance.
        /// </summary>
        /// <returns>IEnumerable of IPivotDataSlicer.</returns>
        public IEnumerable<IPivotDataSlicer> GetSlicers()
        {
            return _slicersCache.GetItems<IPivotDataSlicer>();
        }

        /// <summary>
        /// Gets the hierarchies.
        /// </summary>
        /// <returns>IEnumerable of IHierarchy.</returns>
        public IEnumerable<IHierarchy> GetHierarchies()
        {
            // Null rather than an empty sequence while no cube is set; otherwise a lazy sequence
            // over the cube's dimensions.
            if (Cube != null)
            {
                return Cube.Dimensions.SelectMany(d => d.Hierarchies);
            }

            return null;
        }

        /// <summary>
        /// Gets the levels by the specified hierarchy.
        /// </summary>
        /// <param name="hierarchy">The hierarchy.</param>
        /// <returns>IEnumerable of ILevel.</returns>
        public IEnumerable<ILevel> GetLevels(IHierarchy hierarchy)
        {
            if (hierarchy != null)
            {
                return hierarchy.Levels;
            }

            return null;
        }

        /// <summary>
        /// Holds the instance of the waiting level for slicer.
        /// </summary>
        private IDictionary<IHierarchy, IList<ILevel>> _waitSlicerHierarchiesToLoad = new Dictionary<IHierarchy, IList<ILevel>>();

        /// <summary>
        /// Holds the instance of the waiting level for slicer.
        /// </summary>
        private IDictionary<IHierarchy, IList<ILevel>> _waitSlicerFilterViewModelToLoad = new Dictionary<IHierarchy, IList<ILevel>>();

        /// <summary>
        /// Per hierarchy, the unique names selected in the areas and slicers; rebuilt by
        /// CleanSlicersChangeInfo followed by CollectSlicersChangeInfo and read by
        /// GetSlicerStateQuery.
        /// </summary>
        private IDictionary<IHierarchy, IList<string>> _slicersSelectedMembers = new Dictionary<IHierarchy, IList<string>>();

        /// <summary>
        /// The newest web client per slicer; a response from any other client for that slicer is
        /// ignored by QueryUpdateSlicersState_RequestCompleted.
        /// </summary>
        private IDictionary<IPivotDataSlicer, XmlaSoapWebClient<ExecuteResponseResult>> _slicerQueryUpdateClients = new Dictionary<IPivotDataSlicer, XmlaSoapWebClient<ExecuteResponseResult>>();

        /// <summary>
        /// Request user state that ties a slicer query to its slicer, method and client, so the
        /// completion handler can match a response to its slicer.
        /// </summary>
        private class SlicerChangeInfo
        {
            public IPivotDataSlicer Slicer { get; set; }
            public XmlaSoapMethodExecute Method { get; set; }
            public XmlaSoapWebClient<ExecuteResponseResult> Client { get; set; }
        }


        /// <summary>
        /// Gets the filter sources asynchronously.
        /// </summary>
        /// <param name="level">The level.</param>
        public void GetFilterSourcesAsync(ILevel level)
        {
            // Three paths: with the level loaded and filter members present, results are built now
            // and the event is raised synchronously; with the level loaded but no filter members,
            // the level waits in _waitSlicerFilterViewModelToLoad; otherwise it waits in
            // _waitSlicerHierarchiesToLoad for the provider to load the hierarchy's members. The
            // level must be a Data.Base.Level.
            var providerLevel = (Data.Base.Level)level;

            if (providerLevel.IsLoaded)
            {
                IHierarchy hierarchy = level.ParentHierarchy;

                IFilterViewModel filterViewModel = GetFilterViewModelFromHierarchy(hierarchy);

                if (filterViewModel == null)
                {
                    filterViewModel = CreateFilterViewModel(hierarchy);
                    RegisterFilterViewModel(filterViewModel, hierarchy);
                }

                if (filterViewModel.FilterMembers == null)
                {
                    if (_waitSlicerFilterViewModelToLoad.ContainsKey(hierarchy) == false)
                    {
                        _waitSlicerFilterViewModelToLoad.Add(hierarchy, new List<ILevel>() { level });
                    }
                    else
                    {
                        _waitSlicerFilterViewModelToLoad[hierarchy].Add(level);
                    }

                    // Removing before adding leaves at most one subscription of this handler when
                    // several levels of a hierarchy wait.
                    filterViewModel.LoadFilterMembersCompleted -= Slicer_LoadFilterMembersCompleted;
                    filterViewModel.LoadFilterMembersCompleted += Slicer_LoadFilterMembersCompleted;

                    return;
                }

                // Each top-level member is walked down to the level's depth before members are
                // looked up.
                foreach (IFilterMember fMbr in filterViewModel.FilterMembers)
                {
                    EnsureFilterViewModelMembers(fMbr, level.Depth);
                }

                IList<IFilterSource> result = new List<IFilterSource>();
                // Sources are reported in caption order; members without a filter member are left
                // out, so the event can carry an empty list.
                IOrderedEnumerable<IMember> members = level.Members.OrderBy(m => m.Caption);

                foreach (IMember mbr in members)
                {
                    IFilterMember fltrMbr = filterViewModel.GetFilterMember(mbr);
                    if (fltrMbr != null)
                    {
                        result.Add(fltrMbr.FilterSource);
                    }
                }

                if (GetFilterSourcesCompleted != null)
                {
                    GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(result, null, false, level));
                }
            }
            else
            {
                if (_waitSlicerHierarchiesToLoad.ContainsKey(level.ParentHierarchy) == false)
                {
                    // The provider event is hooked only when the first hierarchy starts waiting
                    // and unhooked in its handler when the last one finishes; a hierarchy already
                    // waiting just gets the extra level, with no second load request.
                    if (_waitSlicerHierarchiesToLoad.Count == 0)
                    {
                        DataProvider.LoadMembersCompleted += SlicerProvider_LoadHierarchyMembersCompleted;
                    }

                    _waitSlicerHierarchiesToLoad.Add(level.ParentHierarchy, new List<ILevel>() { level });
                    DataProvider.LoadMembersAsync(Cube, level.ParentHierarchy);
                }
                else
                {
                    _waitSlicerHierarchiesToLoad[level.ParentHierarchy].Add(level);
                }
            }
        }


        /// <summary>
        /// For each member shallower than levelDepth: expand it, recurse into its children, then
        /// restore its earlier IsExpanded. Example with levelDepth 2: a depth-0 member is expanded,
        /// its depth-1 children are expanded, and their depth-2 children end the recursion.
        /// </summary>
        private void EnsureFilterViewModelMembers(IFilterMember parentFilterMember, int levelDepth)
        {
            if (levelDepth > parentFilterMember.Member.LevelDepth)
            {
                bool expand = parentFilterMember.IsExpanded;
                parentFilterMember.IsExpanded = true;

                foreach (IFilterMember fMbr in parentFilterMember.FilterMembers)
                {
                    EnsureFilterViewModelMembers(fMbr, levelDepth);
                }

                parentFilterMember.IsExpanded = expand;
            }
        }


        /// <summary>
        /// Called when the level members are loaded for POST slicer.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Instance of AsyncComletedEventArgs.</param>
        private void SlicerProvider_LoadHierarchyMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Finder fvm or create
            var hierarchy = e.UserState as Data.Base.Hierarchy;

            // The provider raises this for every hierarchy it loads; only hierarchies waiting for
            // a slicer, identified by the event's user state, are handled.
            if (hierarchy == null || _waitSlicerHierarchiesToLoad.ContainsKey(hierarchy) == false)
            {
                return;
            }

            IList<ILevel> levels = _waitSlicerHierarchiesToLoad[hierarchy];
            _waitSlicerHierarchiesToLoad.Remove(hierarchy);

            if (_waitSlicerHierarchiesToLoad.Count == 0)
            {
                DataProvider.LoadMembersCompleted -= SlicerProvider_LoadHierarchyMembersCompleted;
            }

            IFilterViewModel filterViewModel = GetFilterViewModelFromHierarchy(hierarchy);

            if (filterViewModel == null)
            {
                filterViewModel = CreateFilterViewModel(hierarchy);
                RegisterFilterViewModel(filterViewModel, hierarchy);
            }

            // With no filter members yet, the levels move to the second wait list; a hierarchy
            // already on that list keeps the level list it has.
            if (filterViewModel.FilterMembers == null)
            {
                if (!_waitSlicerFilterViewModelToLoad.ContainsKey(hierarchy))
                {
                    _waitSlicerFilterViewModelToLoad.Add(hierarchy, levels);
                }

                filterViewModel.LoadFilterMembersCompleted -= Slicer_LoadFilterMembersCompleted;
                filterViewModel.LoadFilterMembersCompleted += Slicer_LoadFilterMembersCompleted;
            }
            else
            {
                // Otherwise results are built per waiting level as in GetFilterSourcesAsync, and
                // only when GetFilterSourcesCompleted has subscribers.
                if (GetFilterSourcesCompleted != null)
                {
                    foreach (ILevel level in levels)
                    {
                        // Update
                        foreach (IFilterMember fMbr in filterViewModel.FilterMembers)
                        {
                            EnsureFilterViewModelMembers(fMbr, level.Depth);
                        }

                        var result = new List<IFilterSource>();
                        IOrderedEnumerable<IMember> members = level.Members.OrderBy(m => m.Caption);

                        foreach (IMember mbr in members)
                        {
                            IFilterMember fltrMbr = filterViewModel.GetFilterMember(mbr);
                            if (fltrMbr != null)
                            {
                                result.Add(fltrMbr.FilterSource);
                            }
                        }

                        GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(result, null, false, level));
                    }
                }
            }
        }


        /// <summary>
        /// Called when the level members are loaded for POST slicer.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Instance of AsyncComletedEventArgs.</param>
        private void Slicer_LoadFilterMembersCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Takes every level waiting on this view model's hierarchy and raises one
            // GetFilterSourcesCompleted per level; the hierarchy must be on the wait list, since
            // the indexer is used.
            var filterViewModel = (IFilterViewModel)sender;
            filterViewModel.LoadFilterMembersCompleted -= Slicer_LoadFilterMembersCompleted;


            IList<ILevel> levels = _waitSlicerFilterViewModelToLoad[filterViewModel.Hierarchy];
            _waitSlicerFilterViewModelToLoad.Remove(filterViewModel.Hierarchy);

            if (GetFilterSourcesCompleted != null)
            {
                foreach (ILevel level in levels)
                {
                    // Update
                    foreach (IFilterMember fMbr in filterViewModel.FilterMembers)
                    {
                        EnsureFilterViewModelMembers(fMbr, level.Depth);
                    }

                    var result = new List<IFilterSource>();
                    IOrderedEnumerable<IMember> members = level.Members.OrderBy(m => m.Caption);

                    foreach (IMember mbr in members)
                    {
                        IFilterMember fltrMbr = filterViewModel.GetFilterMember(mbr);
                        if (fltrMbr != null)
                        {
                            result.Add(fltrMbr.FilterSource);
                        }
                    }

                    if (GetFilterSourcesCompleted != null)
                    {
                        GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(result, null, false, level));
                    }
                }
            }
        }


        /// <summary>
        /// Releases each instance of IFilterSource that implements ILazyLoadable interface.
        /// </summary>
        /// <param name="level">Level that contains items that should be released.</param>
        public void ReleaseFilterSourceItems(ILevel level)
        {
            ReleaseFilterSourceItems(level, true);
        }


        /// <summary>
        /// Gets selected members of a FilterViewModel.
        /// </summary>
        /// <param name="filterViewModel">FilterViewModel.</param>
        /// <returns>IList of selected members unique names.</returns>
        private IList<string> GetSelectedMembers(IFilterViewModel filterViewModel)
        {
            // Empty list while the filter has no members yet.
            var result = new List<string>();

            if (filterViewModel.FilterMembers != null)
            {
                GetSelectedMembers(filterViewModel.FilterMembers, result);
            }

            return result;
        }


        /// <summary>
        /// Gets selected members of a list of filter members.
        /// </summary>
        /// <param name="filterMembers">Filter members.</param>
        /// <param name="selectedMembers">The list that receives the selected members unique names.</param>
        private void GetSelectedMembers(IList<IFilterMember> filterMembers, IList<string> selectedMembers)
        {
            // Reads the three-state selection: a fully selected member contributes its own unique
            // name and its children are skipped, a partly selected one (null) is searched further,
            // and an unselected one contributes nothing. Example: a parent with only child A
            // selected yields just A.
            foreach (IFilterMember flMbr in filterMembers)
            {
                if (flMbr.FilterSource.IsSelected == true)
                {
                    selectedMembers.Add(flMbr.Member.UniqueName);
                }
                else if (flMbr.FilterSource.IsSelected == null)
                {
                    GetSelectedMembers(flMbr.FilterMembers, selectedMembers);
                }
            }
        }

        /// <summary>
        /// Gets selected members of a slicer.
        /// </summary>
        /// <param name="slicer">The slicer.</param>
        /// <returns>IList of selected members unique names.</returns>
        private IList<string> GetSelectedMembers(IPivotDataSlicer slicer)
        {
            var result = new List<string>();

            // Slicer items are flat: only items whose filter source is fully selected count.
            foreach (IPivotDataSlicerItem si in slicer.Items)
            {
                if (si.FilterSource.IsSelected == true)
                {
                    result.Add(si.FilterSource.Member.UniqueName);
                }
            }

            return result;
        }


        /// <summary>
        /// Must follow CleanSlicersChangeInfo, because area filters are added with Dictionary.Add,
        /// which throws on a hierarchy already present. Areas are visited as Columns, Rows,
        /// Filters; slicer selections are then merged by union into the entry of their target
        /// hierarchy.
        /// </summary>
        protected virtual void CollectSlicersChangeInfo()
        {
            foreach (IAreaItemViewModel ai in Columns)
            {
                var fvm = ai as IFilterViewModel;

                if (fvm != null)
                {
                    IList<string> selectedMembers = GetSelectedMembers(fvm);
                    _slicersSelectedMembers.Add(fvm.Hierarchy, selectedMembers);
                }
            }


            foreach (IAreaItemViewModel ai in Rows)
            {
                var fvm = ai as IFilterViewModel;

                if (fvm != null)
                {
                    IList<string> selectedMembers = GetSelectedMembers(fvm);
                    _slicersSelectedMembers.Add(fvm.Hierarchy, selectedMembers);
                }
            }


            foreach (IAreaItemViewModel ai in Filters)
            {
                var fvm = ai as IFilterViewModel;

                if (fvm != null)
                {
                    IList<string> selectedMembers = GetSelectedMembers(fvm);
                    _slicersSelectedMembers.Add(fvm.Hierarchy, selectedMembers);
                }
            }


            foreach (IPivotDataSlicer slicer in GetSlicers())
            {
                if (slicer.TargetLevel != null)
                {
                    IList<string> selectedMembers = GetSelectedMembers(slicer);
                    IList<string> members;
                    if (_slicersSelectedMembers.TryGetValue(slicer.TargetHierarchy, out members))
                    {
                        members = members.Union(selectedMembers).ToList();
                    }
                    else
                    {
                        members = selectedMembers;
                    }

                    _slicersSelectedMembers[slicer.TargetHierarchy] = members;
                }
            }
        }


        /// <summary>
        /// Empties the selection map so CollectSlicersChangeInfo can rebuild it from scratch.
        /// </summary>
        protected virtual void CleanSlicersChangeInfo()
        {
            _slicersSelectedMembers.Clear();
        }


        /// <summary>
        /// Rebuilds the selection map, then refreshes each slicer with a target level and hierarchy
        /// except the changed slicer and others on its hierarchy; with no change source or a single
        /// slicer, every eligible slicer is refreshed. Returns true when any query started.
        /// </summary>
        private bool UpdateSlicersReferenceState(IPivotDataSlicer changeSource)
        {
            bool result = false;

            CleanSlicersChangeInfo();
            CollectSlicersChangeInfo();

            IList<IPivotDataSlicer> slicers = GetSlicers().ToList();

            foreach (IPivotDataSlicer slicer in slicers)
            {
                if (slicer.TargetLevel != null && slicer.TargetHierarchy != null)
                {
                    if (changeSource == null || slicers.Count == 1 || (slicer != changeSource && slicer.TargetHierarchy != changeSource.TargetHierarchy))
                    {
                        bool isQueryStarted = UpdateSlicerReferenceState(slicer);
                        result = isQueryStarted ? true : result;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This flag is needed because if it's not setted, the changes, made to the FilterSources queue to NOT wait the queue to finish. This way the task pool is full and we are getting excessive memory consumption.
        /// </summary>
        private bool _updateSlicersReferenceState = true;

        /// <summary>
        /// This counter is used to reset TaskFactory to be sure we don't reuse the TaskScheduler that has been already Disposed.
        /// </summary>
        private int _waitSlicersReferenceUpdate;


        /// <summary>
        /// With several slicers the target is constrained by every other hierarchy's selection;
        /// with one slicer, only by its own hierarchy's selection. If there are neither selections
        /// nor measures, the empty string tells the caller to clear exclusions.
        /// </summary>
        protected virtual string GetSlicerStateQuery(IPivotDataSlicer target)
        {
            int otherSlicersCount = GetSlicers().Count();
            IList<IList<string>> selectedMembers;
            if (otherSlicersCount > 1)
            {
                selectedMembers = _slicersSelectedMembers.Where(kvp => kvp.Key != target.TargetHierarchy).Select(kvp => kvp.Value).ToList();
            }
            else
            {
                selectedMembers = _slicersSelectedMembers.Where(kvp => kvp.Key == target.TargetHierarchy).Select(kvp => kvp.Value).ToList();
            }

            if (selectedMembers.Count == 0 && Measures.Count == 0)
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            sb.Append("WITH" + Environment.NewLine);

            var cache = new MdxCalculatedMembersCacheProvider(Columns, Rows, Filters, Measures).GetCalculatedMembersCache();
            string calculatedMembers = MdxCalculatedMembersCache.GetCalculatedMembers(cache);
            if (!string.IsNullOrEmpty(calculatedMembers))
            {
                sb.Append(calculatedMembers + Environment.NewLine);
            }

            var sets = new List<string>();

            string setBaseName = "_Slicer";

            // Each selection list becomes SET _Slicer0, _Slicer1 and so on, an empty list giving
            // an empty set; the measures, if any, form the last set, numbered after the selection
            // sets.
            for (int i = 0; i < selectedMembers.Count; i++)
            {
                string setName = string.Format("{0}{1}", setBaseName, i);
                sets.Add(setName);
                sb.Append("SET " + setName + " AS {");

                IList<string> members = selectedMembers[i];

                bool addComma = false;

                foreach (string mbr in members)
                {
                    if (addComma)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(mbr);
                    addComma = true;
                }

                sb.Append("}" + Environment.NewLine);
            }

            if (Measures.Count > 0)
            {
                string setName = string.Format("{0}{1}", setBaseName, selectedMembers.Count);
                sets.Add(setName);
                sb.Append("SET " + setName + " AS {");

                bool addComma = false;

                foreach (IMeasureViewModel mv in Measures)
                {
                    if (addComma)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(mv.Measure.UniqueName);
                    addComma = true;
                }

                sb.Append("}" + Environment.NewLine);
            }
            
            // ExistingMembers keeps the target level's members that are non-empty against the
            // cross join of all sets.
            sb.Append("SET ExistingMembers AS NonEmpty(" + target.TargetLevel.UniqueName + ".Members, " + Environment.NewLine);

            bool putComma = false;
            StringBuilder crossJoinBuilder = new StringBuilder();

            // Nested CrossJoin built left to right: for _Slicer0, _Slicer1, _Slicer2 the text
            // grows from _Slicer0 to CrossJoin(_Slicer0, _Slicer1) to
            // CrossJoin(CrossJoin(_Slicer0, _Slicer1), _Slicer2); a single set is used alone, and
            // the bracket appended next closes NonEmpty.
            foreach (string set in sets)
            {
                if (putComma)
                {
                    crossJoinBuilder.Insert(0, "CrossJoin(");
                    crossJoinBuilder.Append(", ");

                }

                crossJoinBuilder.Append(set);

                if (putComma)
                {
                    crossJoinBuilder.Append(")");
                }

                putComma = true;
            }

            sb.Append(crossJoinBuilder + ")" + Environment.NewLine);

            // SelectionState is 1 when the current member survives in ExistingMembers and 0
            // otherwise, and UniqueNames gives that member's unique name; with both on axis 0 and
            // the level's members on axis 1, each response row pairs a member name with its state.
            sb.Append("MEMBER [Measures].[SelectionState] AS Intersect(" + target.TargetHierarchy.UniqueName + ".CurrentMember, ExistingMembers).Count" + Environment.NewLine);

            sb.Append("MEMBER [Measures].[UniqueNames] AS " + target.TargetHierarchy.UniqueName + ".CurrentMember.Unique_Name" + Environment.NewLine);

            sb.Append("SELECT" + Environment.NewLine);

            sb.Append("{[Measures].[UniqueNames], [Measures].[SelectionState]} ON 0," + Environment.NewLine);

            sb.Append(target.TargetLevel.UniqueName + ".Members ON 1" + Environment.NewLine);

            sb.Append("FROM [" + Cube.UniqueName + "]");

            return sb.ToString();
        }



        /// <summary>
        /// An empty query means no constraint, so every item of the slicer is marked not excluded
        /// and no request is sent.
        /// </summary>
        protected virtual bool UpdateSlicerReferenceState(IPivotDataSlicer target)
        {
            string query = GetSlicerStateQuery(target);

            if (string.IsNullOrEmpty(query))
            {
                foreach (IPivotDataSlicerItem si in target.Items)
                {
                    si.FilterSource.IsReferenceExcluded = false;
                }
                return false;
            }

            var provider = (XmlaDataProvider)DataProvider;

            XmlaSoapWebClient<ExecuteResponseResult> webClient;

            // An earlier client for this slicer is replaced by a fresh one; since the completion
            // handler compares the sender with the stored client, a late answer to the old request
            // is discarded.
            if (_slicerQueryUpdateClients.TryGetValue(target, out webClient))
            {
                _slicerQueryUpdateClients.Remove(target);
            }

            webClient = provider.Connection.GetXmlaSoapWebClient<ExecuteResponseResult>();
            _slicerQueryUpdateClients[target] = webClient;
            webClient.RequestCompleted += QueryUpdateSlicersState_RequestCompleted;

            var method = new XmlaSoapMethodExecute(query);
            // Execute properties from the connection settings are merged in; Catalog and Cube are
            // added from the current cube only when not already present.
            method.MergeProperties(provider.Connection.XmlaConnectionSettings.ExecuteProperties);

            if (method.Properties.Contains("Catalog") == false)
            {
                method.Properties.Add(new XmlaQueryProperty("Catalog", Cube.CatalogName));
            }

            if (method.Properties.Contains("Cube") == false)
            {
                method.Properties.Add(new XmlaQueryProperty("Cube", Cube.UniqueName));
            }

            var slicerChangeInfo = new SlicerChangeInfo() { Client = webClient, Method = method, Slicer = target };
            // Counts requests in flight; the completion handler decrements it and drops the task
            // factory at zero, and the next request creates a new factory here.
            _waitSlicersReferenceUpdate++;

            try
            {
                if (_taskFactory == null)
                {
                    _taskFactory = new TaskFactory(UITaskScheduler.Instance);
                }

                // The SlicerChangeInfo travels as user state to the completion handler. The method
                // returns true once a query was built; an exception from RequestAsync is caught
                // here and does not change that.
                slicerChangeInfo.Client.RequestAsync(slicerChangeInfo.Method, slicerChangeInfo);
            }
            catch (System.Exception)
            {
            }

            return true;
        }

        /// <summary>
        /// Task factory on UITaskScheduler, created on demand for a batch of slicer requests and
        /// released when none remain.
        /// </summary>
        private TaskFactory _taskFactory;

        private void QueryUpdateSlicersState_RequestCompleted(object sender, RequestCompletedEventArgs<ExecuteResponseResult> e)
        {
            _taskFactory.StartNew(() =>             // We are processing the data on the same thread that we're inserting the new R/C/F/M items because the call backs in QueryDependent tasks expect that.
            {
                _waitSlicersReferenceUpdate--;

                // Cancelled or empty responses are still counted off but change nothing; a
                // response whose client is no longer the stored one for its slicer is dropped.
                if (e.Cancelled == false && e.Result != null)
                {
                    var slicerChangeInfo = (SlicerChangeInfo)e.UserState;
                    XmlaSoapWebClient<ExecuteResponseResult> client;

                    if (!_slicerQueryUpdateClients.TryGetValue(slicerChangeInfo.Slicer, out client)) 
                        return;

                    var webClient = (XmlaSoapWebClient<ExecuteResponseResult>)sender;

                    if (webClient != client)
                        return;

                    _slicerQueryUpdateClients.Remove(slicerChangeInfo.Slicer);

                    XElement cubeResponse = e.Result.Return;

                    try
                    {
                        // Axis 0 carries the two calculated measures and axis 1 the level members,
                        // so the cell grid is rows by 2: column 0 of a row holds the member's
                        // unique name as formatted value and column 1 its SelectionState, 0
                        // meaning excluded. A response that fails to deserialize leaves the items
                        // as they were.
                        Axes axes = Deserializer.GetAxes(cubeResponse);
                        CellData cells = Deserializer.GetCellData(cubeResponse);

                        Axis columns = axes.AxesCollection.ElementAt(0);
                        Axis rows = axes.AxesCollection.ElementAt(1);

                        int columnTupleCount = GetTuples(columns);
                        int rowTupleCount = GetTuples(rows);
                        ICell[,] cellarray = new ICell[rowTupleCount, columnTupleCount];

                        this.FillCellData(cellarray, cells);

                        for (int i = 0; i < rowTupleCount; i++)
                        {
                            string levelMemberUniqueName = cellarray[i, 0].FormattedValue;
                            bool isExcluded = (double)cellarray[i, 1].Value == 0;
                            // A name with no matching slicer item gives null, which
                            // UpdateSlicerItemReferenceState ignores.
                            IPivotDataSlicerItem item = slicerChangeInfo.Slicer.Items.Where(si => si.FilterSource.Member.UniqueName == levelMemberUniqueName).FirstOrDefault();
                            this.UpdateSlicerItemReferenceState(item, isExcluded);
                        }
                    }
                    catch (DeserializeException)
                    {
                    }
                }

                if (_waitSlicersReferenceUpdate == 0)
                {
                    _taskFactory = null;
                }
            });
        }


        /// <summary>
        /// With only one slicer registered, an unselected item is never marked excluded, e.g. a
        /// state of 0 for an unselected item still clears its flag; selected items take the
        /// response value.
        /// </summary>
        protected virtual void UpdateSlicerItemReferenceState(IPivotDataSlicerItem slicerItem, bool isExcludedByReference)
        {
            if (slicerItem != null)
            {
                bool isSolo = _slicersCache.Count == 1;

                if (isSolo && !slicerItem.IsSelected)
                {
                    isExcludedByReference = false;
                }

                slicerItem.FilterSource.IsReferenceExcluded = isExcludedByReference;
            }
        }


        /// <summary>
        /// Cell ordinals are row-major: with columnSize 2, ordinal 5 maps to row 2, column 1. The
        /// Value property is parsed as an invariant-culture float when possible and kept as text
        /// otherwise, and FmtValue becomes the formatted value; ordinals absent from the response
        /// leave their slots null.
        /// </summary>
        private void FillCellData(ICell[,] cells, CellData cellData)
        {
            int columnSize = cells.GetLength(1);

            foreach (Cell cell in cellData.Cells)
            {
                IEnumerable<string> values = cell.Properties.Where(property => property.Name == "Value").Select(property => property.Value);
                IEnumerable<string> formatedValues = cell.Properties.Where(property => property.Name == "FmtValue").Select(property => property.Value);

                int columnIndex = cell.CellOrdinal % columnSize;
                int rowIndex = cell.CellOrdinal / columnSize;
                string value = values.FirstOrDefault();
                string formatedValue = formatedValues.FirstOrDefault();

                double dValue;

                if (Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dValue))
                {
                    cells[rowIndex, columnIndex] = new Synetors.Olap.Data.Base.Cell(dValue, formatedValue);
                }
                else
                {
                    cells[rowIndex, columnIndex] = new Synetors.Olap.Data.Base.Cell(value, formatedValue);
                }
            }
        }

        /// <summary>
        /// Gets the number of tuples in the specified axis.
        /// </summary>
        /// <param name="axis">Current axis.</param>
        /// <returns>The number of tuples in the specified axis.</returns>
        private int GetTuples(Axis axis)
        {
            // A null axis counts as 0; otherwise the count comes from the first Tuples entry of
            // the axis, which must exist because First throws on none.
            if (axis == null)
            {
                return 0;
            }

            IEnumerable<Tuples> returnedTuples =
                axis.SetTypes.Where(tuple => tuple is Tuples).Select(tuple => (Tuples)tuple);

            return returnedTuples.First().Children.Count();
        }

        #endregion IPivotDataSlicerProvider interface implementation

        #region GetFilterSourcesCompleted event

        /// <summary>
        /// Occurs when IFilterSource instances is called during filter sources loading
        /// </summary>
        public event EventHandler<GetFilterSourcesCompletedEventArgs> GetFilterSourcesCompleted;

        #endregion

        #region ISupportFilters interface implementation

        /// <summary>
        /// Gets an array of Filter Condition types supported by the coresponding data source view model.
        /// </summary>
        IEnumerable<LabelFilterCondition> ISupportFilters.SupportedLabelConditions
        {
            get
            {
                return new List<LabelFilterCondition>() { 
                    LabelFilterCondition.Equals,
                    LabelFilterCondition.NotEquals, 
                    LabelFilterCondition.DoesNotEqual, 
                    LabelFilterCondition.NotEqual, 
                    LabelFilterCondition.Begins, 
                    LabelFilterCondition.DoesNotBegin, 
                    LabelFilterCondition.Contains, 
                    LabelFilterCondition.DoesNotContain, 
                    LabelFilterCondition.Ends, 
                    LabelFilterCondition.EndsWith, 
                    LabelFilterCondition.DoesNotEnd, 
                    LabelFilterCondition.DoesNotEndWith };
            }
        }

        /// <summary>
        /// Gets an array of Filter Condition types supported by the coresponding data source view model.
        /// </summary>
        IEnumerable<DateFilterConditions> ISupportFilters.SupportedDateConditions
        {
            get
            {
                // An empty list, so no date conditions are offered for this data source.
                return new List<DateFilterConditions>();
            }
        }

        /// <summary>
        /// Gets an array of Filter Condition types supported by the coresponding data source view model.
        /// </summary>
        IEnumerable<ValueFilterCondition> ISupportFilters.SupportedValueConditions
        {
            get
            {
                return new List<ValueFilterCondition>() {  
                    ValueFilterCondition.GreaterThan, ValueFilterCondition.LessThan,
                    ValueFilterCondition.GreaterThanOrEqualsTo, ValueFilterCondition.LessThanOrEqualTo, 
                    ValueFilterCondition.EqualTo, ValueFilterCondition.NotEqualTo };
            }
        }

        /// <summary>
        /// Gets an array of Filter Condition types supported by the coresponding data source view model.
        /// </summary>
        IEnumerable<TopValueFilterCondition> ISupportFilters.SupportedTopValueConditions
        {
            get
            {
                return new List<TopValueFilterCondition>()
                {
                    TopValueFilterCondition.BottomN,
                    TopValueFilterCondition.TopN,
                    TopValueFilterCondition.TopPercent
                };
            }
        }

        /// <summary>
        /// Gets or sets a collection of all applied Filter Expressions.
        /// </summary>
        IEnumerable<IFilterExpression> ISupportFilters.FilterExpressions { get; set; }

        /// <summary>
        /// Gets the most bottom visible level for the specified hierarchy.
        /// </summary>
        /// <param name="hierarchy">The hierarchy for which to find the level in the visible data.</param>
        /// <returns>The most botom visible level for the specified hierarchy.</returns>
        ILevel ISupportFilters.GetMostBottomVisibleLevelForHierarchy(IHierarchy hierarchy)
        {
            // The hierarchy must have a filter view model on rows or columns, and that axis must
            // already be built; otherwise ArgumentOutOfRangeException is thrown.
            ExecutionContext? context;
            int index;
            IFilterViewModel filterViewModel = GetFilterViewModelFromHierarchy(hierarchy, out index, out context);

            if (filterViewModel == null || context == null)
            {
                throw new ArgumentOutOfRangeException("hierarchy", "The specified hierarchy is out of range.");
            }

            IMdxAxis axis;

            if (context.Value == ExecutionContext.Column)
            {
                axis = _columnsMdxAxis;
            }
            else
            {
                axis = _rowsMdxAxis;
            }

            if (axis == null)
            {
                throw new ArgumentOutOfRangeException("hierarchy", "The specified hierarchy is out of range.");
            }

            // From every set on the axis, the element at the hierarchy's index is taken, and the
            // level at the greatest depth found is returned, a children-collection element
            // counting one deeper than its member. Example: elements at depths 0 and 1, the latter
            // a children collection, give Levels[2]; with no single elements the result is
            // Levels[0].
            IEnumerable<IMdxElement> tupleMembers = axis.GetMdxSets().SelectMany(s => s.GetMdxElements().Where((e, i) => i == index));

            int localLevelIndex = 0;

            foreach (MdxSingleElement tupleMember in tupleMembers.OfType<MdxSingleElement>())
            {
                int calculatedLevelDepth = tupleMember.MemberDepth;

                if (tupleMember is MdxChildrenCollectionElement)
                {
                    calculatedLevelDepth++;
                }

                localLevelIndex = Math.Max(localLevelIndex, calculatedLevelDepth);
            }

            return hierarchy.Levels[localLevelIndex];
        }

        #endregion ISupportFilters interface implementation

        /// <summary>
        /// The object that contains the information about the current data source state.
        /// </summary>
        public class DataSourceState : DataSourceBase.DataSourceState
        {
            /// <summary>
            /// Creates and instance of DataSourceState.
            /// </summary>
            /// <param name="rows">Rows viemodel collection.</param>
            /// <param name="columns">Columns viewmodel collection.</param>
            /// <param name="filters">Filters viewmodel collection.</param>
            /// <param name="measures">Measures viewmodel collection.</param>
            /// <param name="measureListIndex">The measures list index.</param>
            /// <param name="measureListLocation">The measures list location.</param>
            /// <param name="rawResult">Result from the server.</param>
            /// <param name="switchAxisMemberResult">SwitchAxisMemberResult instance.</param>
            public DataSourceState(IList<IAreaItemViewModel> rows, IList<IAreaItemViewModel> columns, IList<IAreaItemViewModel> filters, IList<IAreaItemViewModel> measures, int measureListIndex, MeasureListLocation measureListLocation,
                IResult rawResult, SwitchAxisMemberResult switchAxisMemberResult)
                : base(rows, columns, filters, measures, measureListIndex, measureListLocation, rawResult, switchAxisMemberResult)
            {
                // We need to keep our own copies of these collections because we are using them after
                // we release the call stack.
                // One of the reasons for that is that we cannot safely operate on a collection being modified.
                Rows = rows.ToList();
                Columns = columns.ToList();
                Filters = filters.ToList();
                Measures = measures.ToList();
                MeasureListIndex = measureListIndex;
                MeasureListLocation = measureListLocation;
                RawResult = rawResult;
                SwitchAxisMemberResult = switchAxisMemberResult;
            }

            /// <summary>
            /// Gets or sets a collection of all applied Filter Expressions.
            /// </summary>
            public IEnumerable<IFilterExpression> FilterExpressions { get; protected internal set; }
        }
    }
}
