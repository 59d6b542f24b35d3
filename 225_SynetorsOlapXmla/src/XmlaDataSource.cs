using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using Synetors.Olap.Core;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using Synetors.Olap.Data.Xmla;
using Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008;
using Synetors.Olap.Data.Xmla.SqlAnalysisServices2008;

namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Represents a data source to a local or remote XMLA server.
	/// </summary>
	public class XmlaDataSource : DataSourceBase, IPivotDataSlicerProvider, ISupportFilters
	{
		private const string PreFilteredMemberGroupsPattern = @"(\{.+?\})?";
		private const string PreFilteredMemberGroupPattern = @"(\{.+?\})";
		private const string PreLoadedMembersPattern = @"(\[.+?\][\.]?)+";

		private class PrefilterInfo
		{
			public AreaItemsCollection AreaItemsCollection { get; set; }

			public Int32 AreaItemIndex { get; set; }

			public MatchCollection PrefilterMatchCollection { get; set; }
		}

        private class SlicerChangeInfo
        {
            public IPivotDataSlicer Slicer { get; set; }

            public XmlaSoapMethodExecute Method { get; set; }

            public XmlaSoapWebClient<ExecuteResponseResult> Client { get; set; }
        }

		/// <summary>
		/// Initializes a new instance of the data source.
		/// </summary>
		public XmlaDataSource()
		{
		}

		/// <summary>
		/// Initializes a new instance of the data source for the specified data provider.
		/// </summary>
		/// <param name="provider">The data provider.</param>
		public XmlaDataSource(IDataProvider provider)
			: base(provider)
		{
		}

		/// <summary>
		/// Event occurs when XmlaSoapMethod is going to be executed.
		/// </summary>
		public event EventHandler<InitXmlaMethodEventArgs> InitXmlaMethod;

        /// <summary>
        /// Gets or sets whether non-numeric values should be retrieved in their native form.
        /// If false, all values will be retrieved as strings. Default is false.
        /// </summary>
        public Boolean UseNativeNonNumericValues
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets the credentials to be used when setting up a connection to the server.
		/// </summary>
		public XmlaNetworkCredential Credentials 
		{
			get
			{
				// Credentials on the connection settings take precedence over the locally stored
				// value.
				if (this.XmlaConnectionSettings != null)
				{
					return this.XmlaConnectionSettings.Credentials;
				}
				else
				{
					return this._credentials;
				}
			}
			set
			{
				this._credentials = value;
				this.SetProviderConnectionCredentials();
			}
		}

		/// <summary>
		/// Gets or sets the server URI for the current data source.
		/// </summary>
		[TypeConverter(typeof(System.UriTypeConverter))]
		public System.Uri ServerUri
		{
			get
			{
				XmlaConnectionSettings xmlaConnectionSettings =
					this.ConnectionSettings as XmlaConnectionSettings;
				return (xmlaConnectionSettings != null) ? xmlaConnectionSettings.ServerUri : null;
			}
			set
			{
				// Setting the URI replaces the whole connection settings object, so credentials
				// set earlier live only in _credentials until they are reapplied.
				base.ConnectionSettings = new XmlaConnectionSettings() { ServerUri = value };
			}
		}

		/// <summary>
		/// Gets the view model served by this slicer provider.
		/// </summary>
		public IOlapViewModel OlapViewModel
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Gets whether the slicer provider initialization is finished.
		/// This property value is set internally.
		/// </summary>
		public Boolean IsSlicerProviderInitialized
		{
			get;
			private set;
		}

		/// <summary>
		/// Event occurs when the slicer provider initialization is finished.
		/// </summary>
		public event EventHandler<EventArgs> SlicerProviderInitialized;

		/// <summary>
		/// Gets a collection of available databases for the current data provider.
		/// </summary>
		public OlapElementCollection<IDatabase> Databases
		{
			get { return this._databases; }
			private set
			{
				if (this._databases != value)
				{
					this._databases = value;
					this.OnPropertyChanged("Databases");
				}
			}
		}

		/// <summary>
		/// Gets or sets the database for which the Cubes need to be populated.
		/// </summary>
		[TypeConverter(typeof(StringToDatabaseConverter))]
		public IDatabase Database
		{
			get
			{
				return this._database;
			}
			set
			{
				// During XAML initialization the value is only stored; EndInitialization applies
				// it once the data source is attached to its provider.
				if (this.IsInitializing)
				{
					this._initialDatabaseValue = value;

					// don't create the location through the provider until in XAML is initialized
					// and the data source is added to the data provider
					return;
				}

				// A StringDatabase carries only a name. It is resolved against Databases when they
				// are loaded; otherwise it is kept until OnSchemaLoaded resolves it.
				if (value is Xmla.StringDatabase)
				{
					this._initialDatabaseValue = value;
					if (this._databasesLoaded)
					{
						this.Database = this.Databases[this._initialDatabaseValue.Name];
					}
					return;
				}

				// Assignments made before the databases have loaded are ignored, so cubes are
				// never requested for a database list that does not exist yet.
				if (this._database != value && this._databasesLoaded)
				{
					this._database = value;
					this.OnPropertyChanged("Database");

					if (this._database != null)
					{
						this.LoadCubesAsync(this._database.Name);
					}
				}
			}
		}

		/// <summary>
		/// Gets the current MDX query used to retrieve data.
		/// </summary>
		protected IMdxQuery CurrentQuery
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the connection settings for this data source.
		/// </summary>
		protected XmlaConnectionSettings XmlaConnectionSettings
		{
			get
			{
				return this.ConnectionSettings as XmlaConnectionSettings;
			}
		}

		/// <summary>
		/// Generates an initial database object that can be used with the Database property.
		/// The database will only be initialized when it is set.
		/// </summary>
		/// <param name="databaseName">The unique name of the database.</param>
		/// <returns>Database object.</returns>
		public static IDatabase GenerateInitialDatabase(string databaseName)
		{
			StringToDatabaseConverter stwc = new StringToDatabaseConverter();
			if (stwc.CanConvertFrom(null, typeof(string)))
			{
				return (IDatabase)stwc.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, databaseName);
			}

			// This should never happen
			return null;
		}

		/// <summary>
		/// Creates a view model for the filter of a specific olap hierarchy.
		/// </summary>
		/// <param name="hierarchy">Hierarchy that needs filter view model.</param>
		/// <returns>View Model. If the hierarchy is null or not part of the data source's cube returns null. </returns>
		public override IFilterViewModel CreateFilterViewModel(IHierarchy hierarchy)
		{
			// Null is returned for hierarchies whose dimension is not in the current cube.
			if (hierarchy == null || this.Cube == null || hierarchy.ParentDimension == null ||
				this.Cube.Dimensions[hierarchy.ParentDimension.UniqueName] == null)
				return null;

			IFilterViewModel vm = OlapContainer<IFilterViewModel>.Instance.Resolve(
				this.DataProvider.ConnectionSettings, this, ((XmlaDataProvider)this.DataProvider).Connection, this.Cube, hierarchy);
			vm.LoadFilterMembersAsync();

			return vm;
		}

		/// <summary>
		/// Work has finish its runtime execution, handles end-of-work.
		/// </summary>
		/// <param name="work">Work that we are going to finish.</param>
		protected override void SwitchMemberWorkFinishAction(Work work)
		{
			var switchMemberArgs = (object[])work.UserData;
			var switchMemberResult = (SwitchAxisMemberResult)switchMemberArgs[1];
			var switchAxisFilterMember = switchMemberResult.SwitchAxisFilterMember;
			// If the work ends while the filter load it was waiting on is still pending, the wait
			// is dropped and Processing is reset. Without this, the handler would later fire for
			// work that no longer exists.
			if (!switchAxisFilterMember.IsLoaded && !((Synetors.Olap.Data.Base.Member)switchAxisFilterMember.Member).IsLoaded && _waitFilterLoadings.ContainsKey(switchAxisFilterMember))
			{
				switchAxisFilterMember.FilterViewModel.LoadFilterMembersCompleted -= this.SwitchAxisMemberLoadFilterMembersCompleted;
				_waitFilterLoadings.Remove(switchAxisFilterMember);
				this.Processing = false;
				switchAxisFilterMember.IsExpanded = false;
			}

			base.SwitchMemberWorkFinishAction(work);
		}

		/// <summary>
		/// Checks whether work can be added to workers queue.
		/// </summary>
		/// <param name="work">Work to check.</param>
		/// <returns>True if work can be added, else false.</returns>
		protected override bool CanAddWorkToQueue(Work work)
		{
			// check whether work can be added by the base implementation
			Boolean addWork = base.CanAddWorkToQueue(work);

			// Only one switch operation per tuple member may be pending. Matching queued work is
			// removed, matching running work is finished, and in both cases the new work is not
			// added.
			if (work.Identity == "SwitchMember")
			{
				var switchMemberArgs = (object[])work.UserData;
				var switchMemberResult = (SwitchAxisMemberResult)switchMemberArgs[1];
				var workTupleMember = switchMemberResult.TupleMember;
				// query the workers queue for switch-member work items:
				var switchMemberWorks =
					GetWorksQueue().Where(w => w.Identity == "SwitchMember").ToList();

				// check if other work items within the workers queue are for the same filter member
				// and if so - remove them since there is no need of executing them
				foreach (Work queuedWork in switchMemberWorks)
				{
					var queuedWorkArgs = (object[])queuedWork.UserData;
					var queuedWorkMemberResult = (SwitchAxisMemberResult)queuedWorkArgs[1];
					var queuedWorkTupleMember = queuedWorkMemberResult.TupleMember;

					if (queuedWorkTupleMember == workTupleMember)
					{
						this.RemoveWork(queuedWork);
						addWork = false;
					}
				}

				// if the worker is executing work for an item for the same filter member
				// just finish it
				var currentWork = GetCurrentWork();
				if (currentWork != null && currentWork.Identity == "SwitchMember")
				{
					var currentWorkArgs = (object[])currentWork.UserData;
					var currentWorkMemberResult = (SwitchAxisMemberResult)currentWorkArgs[1];
					var currentWorkTupleMember = currentWorkMemberResult.TupleMember;

					if (currentWorkTupleMember == workTupleMember)
					{
						this.FinishWork(currentWork);
						addWork = false;
					}
				}
			}

			return addWork;
		}

		/// <summary>
		/// Work is about to start runtime execution, start flow here.
		/// </summary>
		/// <param name="work">Work that we are going to start.</param>
		/// <returns>Returns true if we need no more waiting upon exit, False if a load operation is started
		/// and we want to wait for its completion before actually proceeding with the work.</returns>
		protected override bool SwitchMemberWorkStartAction(Work work)
		{
			// When filter expressions exist, the base start is skipped and the work is treated as
			// waiting, because the whole axes are requeried.
			Boolean skipDefaultWorkStart = ((ISupportFilters)this).FilterExpressions != null && ((ISupportFilters)this).FilterExpressions.Count() > 0;
			Boolean workStarted = false;

			if (!skipDefaultWorkStart)
			{
				workStarted = base.SwitchMemberWorkStartAction(work);
			}
			else
			{
				work.IsStartWaiting = true;
			}

			if (workStarted)
			{
				return true;
			}
			if (work.IsStartWaiting)
			{ // filter member has unloaded Members
				var switchMemberArgs = (object[])work.UserData;
				var tupleMember = (IMember)switchMemberArgs[0];
				var switchMemberResult = (SwitchAxisMemberResult)switchMemberArgs[1];
				var switchAxisFilterMember = switchMemberResult.SwitchAxisFilterMember;

				// If the filter member's children are not loaded, it is expanded to trigger a
				// load, and false is returned so the work waits.
				// SwitchAxisMemberLoadFilterMembersCompleted resumes the work, and
				// SwitchMemberWorkFinishAction cleans up if the work finishes first.
				if (!switchAxisFilterMember.IsLoaded && !((Synetors.Olap.Data.Base.Member)switchAxisFilterMember.Member).IsLoaded)
				{
					switchAxisFilterMember.FilterViewModel.LoadFilterMembersCompleted += this.SwitchAxisMemberLoadFilterMembersCompleted;
					_waitFilterLoadings.Add(switchAxisFilterMember, new object[] { switchMemberResult.ExecutionContext, tupleMember });
					this.Processing = true;
					// DelayLoading is raised only around the IsExpanded change, so expanding does
					// not start the load immediately.
					switchAxisFilterMember.DelayLoading = true;
					switchAxisFilterMember.IsExpanded = true;
					switchAxisFilterMember.DelayLoading = false;
					return false;
				}

				var setExpanded = false;
				if (switchMemberResult.SwitchAction == SwitchAxisMemberAction.PivotInExpandedHierarachy ||
					switchMemberResult.SwitchAction == SwitchAxisMemberAction.Extend)
				{
					setExpanded = true;
				}
				switchAxisFilterMember.IsExpanded = setExpanded;

				OnRefreshGrid();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Swaps rows and columns.
		/// Some hierarchies can't be rows and columns.
		/// While pivoting the grid if some of previous rows is a forbidden hierarchy for columns and the opposite,
		/// the hierarchies are swapped with Rows or Columns property.
		/// </summary>
		public override void PivotGrid()
		{
			base.PivotGrid();
			if (this.CurrentQuery != null)
			{
				// The cached axes are swapped and their AxisIndex values reset, columns to 0 and
				// rows to 1, so that later extend and shrink calls target the correct axis.
				IMdxAxis columnsMdxAxis = this._columnsMdxAxis;
				this._columnsMdxAxis = this._rowsMdxAxis;
				this._rowsMdxAxis = columnsMdxAxis;

				if (this._columnsMdxAxis != null)
				{
					this._columnsMdxAxis.AxisIndex = 0;
				}

				if (this._rowsMdxAxis != null)
				{
					this._rowsMdxAxis.AxisIndex = 1;
				}

				this.CurrentQuery = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Query(
					this.CurrentQuery.ColumnAxis,
					this.CurrentQuery.RowAxis,
					this.CurrentQuery.SlicerAxis,
                    this.CurrentQuery.MdxSettings,
					this.CurrentQuery.CalculatedMembersCache,
					this.Cube);
			}
		}

		/// <summary>
		/// Schedules Schema loading only if the schema is dirty.
		/// Call when you want to execute non mandatory schema loading.
		/// </summary>
		public override void LoadSchemaAsync()
		{
			if (this.IsSchemaDirty)
			{
				// The flag is cleared so that Database assignments are held back until the
				// reloaded list arrives.
				this._databasesLoaded = false;
				base.LoadSchemaAsync();
			}
		}

        protected override void OnRowsChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnRowsChanged(args);

            if (args.OldItems != null && !this.IsSwitchingAreaItemLocation)
            {
                IEnumerable<IAreaItemViewModel> removedHierarchies = args.OldItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(removedHierarchies);
            }
        }

        protected override void OnColumnsChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnColumnsChanged(args);

            if (args.OldItems != null && !this.IsSwitchingAreaItemLocation)
            {
                IEnumerable<IAreaItemViewModel> removedHierarchies = args.OldItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(removedHierarchies);
            }
        }

        protected override void OnFiltersChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnFiltersChanged(args);

            // Filters gain items while area items are being moved, so expressions are also pruned
            // when an item is relocated into Filters.
            if (args.NewItems != null && this.IsSwitchingAreaItemLocation)
            {
                IEnumerable<IAreaItemViewModel> addedHierarchies = args.NewItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(addedHierarchies);
            }
        }

        protected override void OnMeasuresChanged(NotifyCollectionChangedEventArgs args)
        {
            base.OnMeasuresChanged(args);

            if (args.OldItems != null)
            {
                IEnumerable<IAreaItemViewModel> removedMeasures = args.OldItems.Cast<IAreaItemViewModel>();
                UpdateAdvancedFilters(removedMeasures);
            }
        }

        private void UpdateAdvancedFilters(IEnumerable<IAreaItemViewModel> removedAreaItems)
        {
            ISupportFilters supportFiltersThis = this;

            // Filter expressions are pruned only when some exist. The removed items decide which
            // value and label conditions lose their basis.
            if (supportFiltersThis.FilterExpressions != null && supportFiltersThis.FilterExpressions.Count() > 0)
            {
                // expressions based on measures
                IEnumerable<ValueConditionExpressionBase> valueConditionExpressions = supportFiltersThis.FilterExpressions.OfType<ValueConditionExpressionBase>();

                // expressions based on level
                IEnumerable<LabelConditionExpression> labelConditionExpressions = supportFiltersThis.FilterExpressions.OfType<LabelConditionExpression>();
                
                IList<IFilterExpression> filterExpressionsToRemove = new List<IFilterExpression>();
                foreach (var removedAreaItem in removedAreaItems)
                {
                    var measureViewModel = removedAreaItem as IMeasureViewModel;
                    if (measureViewModel != null)
                    {
                        foreach (var expression in valueConditionExpressions.Where(e => e.Measure.UniqueName == measureViewModel.Measure.UniqueName))
                        { // remove only filter expressions based on this measure
                            filterExpressionsToRemove.Add(expression);
                        }
                    }

					var filterViewModel = removedAreaItem as IFilterViewModel;
                    if (filterViewModel != null)
                    {
                        foreach (var expression in labelConditionExpressions.Where(e => e.Level.ParentHierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName))
                        { // remove only filter expressions based on this level
                            filterExpressionsToRemove.Add(expression);
                        }

                        foreach (var expression in valueConditionExpressions.Where(e => e.Level.ParentHierarchy.UniqueName == filterViewModel.Hierarchy.UniqueName))
                        { // remove value condition expressions based on a level for the same dimension
                            filterExpressionsToRemove.Add(expression);
                        }
                    }
                }

                if (filterExpressionsToRemove.Count > 0)
                {
                    // Assigning a new sequence, rather than mutating the existing one, replaces
                    // the filter expressions.
                    IEnumerable<IFilterExpression> filterExpressionsCopy = supportFiltersThis.FilterExpressions.Except(filterExpressionsToRemove);
                    supportFiltersThis.FilterExpressions = filterExpressionsCopy;
                }
            }
        }

        /// <summary>
        /// Completes the initialization and applies the initial database value.
        /// </summary>
		protected override void EndInitialization()
		{
            // IsInitializing is cleared first; otherwise the Database setter would just store the
            // value again.
            this.IsInitializing = false;
			this.Database = _initialDatabaseValue;
            base.EndInitialization();
		}

		/// <summary>
		/// Fires the InitXmlaMethod event
		/// </summary>
		/// <param name="args">InitXmlaMethod EventArgs.</param>
		protected void OnInitXmlaMethod(InitXmlaMethodEventArgs args)
		{
			if (this.InitXmlaMethod != null)
			{
				this.InitXmlaMethod(this, args);
			}
		}

		/// <summary>
		/// Handles the scenario when the use is changing the provider for the current data source.
		/// </summary>
		protected override void OnDataProviderChanging()
		{
			base.OnDataProviderChanging();
			XmlaDataProvider xmlaDataProvider = this.DataProvider as XmlaDataProvider;
			if (xmlaDataProvider != null)
			{
				// This unhooks from the old provider before the switch, so that its events stop
				// reaching this data source.
				xmlaDataProvider.InitXmlaMethod -= this.InitXmlaSoapMethod;
			}
		}

		/// <summary>
		/// Handles the scenario when the user has changed the provider for the current data source.
		/// </summary>
		protected override void OnDataProviderChanged()
		{
			// Credentials set before the provider existed are copied to the new connection
			// settings.
			this.SetProviderConnectionCredentials();
			XmlaDataProvider xmlaDataProvider = this.DataProvider as XmlaDataProvider;
			if (xmlaDataProvider != null)
			{
				xmlaDataProvider.InitXmlaMethod += this.InitXmlaSoapMethod;
			}
		}

		/// <summary>
		/// Gets the Xmla command (which is currently not abstract).
		/// </summary>
		/// <returns><see cref="XmlaCommand"/> .</returns>
		protected virtual XmlaCommand GetXmlaCommand()
		{
			return OlapContainer<XmlaCommand>.Instance.Resolve(((XmlaDataProvider)this.DataProvider).Connection);
		}
		protected override void BuildDataAsync()
		{
			// Slicer states are refreshed on each build unless QueryUpdateSlicersState has just
			// done so; the flag is then reset so that the following build refreshes again.
			if (this._updateSlicersReferenceState)
			{
				this.UpdateSlicersReferenceState(null);
			}
			this._updateSlicersReferenceState = true;
			
			base.BuildDataAsync();
		}

		/// <summary>
		/// Executes work on build data.
		/// </summary>
		/// <param name="backgroundWorker">Background worker for current build. May be null.</param>
		/// <param name="e">DoWorkEventArgs for current build. May not be null.</param>
		protected override void BuildDataInternal(DataSourceBase.BackgroundWorker backgroundWorker, DoWorkEventArgs e)
		{
			// The lock serializes builds, because the shared fields _buildDataWorking,
			// _buildDataEventArgs and _buildDataException serve one build at a time.
			lock (_buildDataLocker)
			{
				this._dataSourceState = (DataSourceState)e.Argument;
				InitializeQuery();

				_buildDataException = null;
				_buildDataEventArgs = e;
				_buildDataWorking = true;

				XmlaCommand xmlaCommand = GetXmlaCommand();
                xmlaCommand.UseNativeNonNumericValues = this.UseNativeNonNumericValues;
				xmlaCommand.InitXmlaMethod += this.InitXmlaSoapMethod;
				xmlaCommand.ExecuteCommandCompleted += this.XmlaCommandExecuteCommandCompleted;
				xmlaCommand.ExecuteCommandAsync(this.CurrentQuery);

				// The thread blocks, polling every 300 ms, until
				// XmlaCommandExecuteCommandCompleted clears the flag, which turns the async
				// command into a synchronous build step that can still be cancelled.
				while (_buildDataWorking)
				{
					if (backgroundWorker.CancellationPending)
					{
						_buildDataWorking = false;
						// Cancel stays false so the build thread can finish the cancellation
						// itself. The handlers are detached so that a late completion does not
						// write into the next build's state.
						e.Cancel = false; // this allows the Build Thread to continue the cancellation process
						xmlaCommand.ExecuteCommandCancelAsync();
						xmlaCommand.InitXmlaMethod -= this.InitXmlaSoapMethod;
						xmlaCommand.ExecuteCommandCompleted -= this.XmlaCommandExecuteCommandCompleted;
						return;
					}

					Thread.Sleep(300);
				}

				// support cancellation when the background worker has already started
				if (backgroundWorker.CancellationPending)
				{
					_buildDataWorking = false;
					e.Cancel = false; // this allows the Build Thread to continue the cancellation process
					xmlaCommand.ExecuteCommandCancelAsync();
					xmlaCommand.InitXmlaMethod -= this.InitXmlaSoapMethod;
					xmlaCommand.ExecuteCommandCompleted -= this.XmlaCommandExecuteCommandCompleted;
					return;
				}

				// An error captured in the completion callback is rethrown on the build thread so
				// that the build reports it.
				if (_buildDataException != null)
				{
					throw _buildDataException;
				}
			}
		}

		/// <summary>
		/// Gets a dimension axis provider to use for the specified execution context.
		/// </summary>
		/// <param name="context">Context for which an axis provider will be executed.</param>
		/// <returns>The provider which should be used.</returns>
		protected virtual IMdxDimensionAxisProvider GetDimensionAxisProvider(ExecutionContext context)
		{
			if (context == ExecutionContext.Columns)
			{
				return new MdxDimensionAxisProvider(this._dataSourceState, this.HierarchyExpansionMode, this._mdxSettings.ColumnsAxisSettings);
			}

			return new MdxDimensionAxisProvider(this._dataSourceState, this.HierarchyExpansionMode, _mdxSettings.RowsAxisSettings);
		}

		/// <summary>
		/// Gets a slicer axis provider to use for the specified execution context.
		/// </summary>
		/// <returns>The provider which should be used.</returns>
		protected virtual IMdxAxisProvider GetSlicerAxisProvider()
		{
			return new MdxSlicerAxisProvider(this, this._dataSourceState, this._mdxSettings.SlicerAxisSettings, this.GetSlicers().ToList());
		}

		/// <summary>
		/// Gets a calculated members cache provider to use for the specified execution context.
		/// </summary>
		/// <returns>The provider which should be used.</returns>
		protected virtual IMdxCalculatedMembersCacheProvider GetCalculatedMembersCacheProvider()
		{
			return new MdxCalculatedMembersCacheProvider(
				this._dataSourceState.Columns, this._dataSourceState.Rows,
				this._dataSourceState.Filters, this._dataSourceState.Measures);
		}

		/// <summary>
		/// This returns a copy of the axis without the sets that expanded the given member or its
		/// siblings. Only sets whose leading members match the member's position are dropped; sets
		/// that differ earlier in the tuple are kept.
		/// </summary>
		private IMdxAxis ShrinkChildrenOfMember(TupleResolver tupleResolver,
			IMdxAxis axisToShrink, IMember member, MdxAxisSettings mdxSettings)
		{
			// Find the members declaring the position of the paticular child tuple
			IPositionItem<string, object> tupleItem = (IPositionItem<string, object>)member;
			IPosition<string, object> pos = tupleItem.Position;
			IList<String> uniqueNamesUpToParentTuple = 
				pos.GetItems().Select(i => i.Key).ToList();
			// Find the unique names of the siblings of the particular child tuple
			IList<String> siblingTupleMemberNames =
				tupleResolver.GetChildren(pos, pos.IndexOf(tupleItem)).Select(tii => tii.Key).ToList();
			// Add the member itself to get a complete list of excluded members
			siblingTupleMemberNames.Add(member.UniqueName);

			IMdxAxis shrinkedAxis = new MdxAxis(axisToShrink.AxisIndex, mdxSettings);
			Int32 memberIndex = member.Tuple.Members.IndexOf(member);

			foreach (IMdxSet set in axisToShrink.GetMdxSets())
			{
				Boolean add = true;
				Int32 index = 0;
				foreach (IMdxElement el in set.GetMdxElements())
				{
					// At the member's own position, a set is dropped if it is a children
					// collection of one of the excluded names.
					if (index == memberIndex)
					{
						MdxChildrenCollectionElement childrenCollectionElement = el as MdxChildrenCollectionElement;
						if (childrenCollectionElement != null &&
							siblingTupleMemberNames.Contains(childrenCollectionElement.ElementUniqueName))
						{
							add = false;
							break;
						}
					}

					// Before the member's position, the set must match the parent tuple; on the
					// first mismatch the loop stops and the set is kept.
					if (index < memberIndex)
					{
						MdxSingleElement singleElement = el as MdxSingleElement;
						if (singleElement != null && uniqueNamesUpToParentTuple[index] != singleElement.ElementUniqueName)
						{
							break;
						}
					}

					index++;

					if (index > memberIndex)
					{
						break;
					}
				}
				if (add)
				{
					shrinkedAxis.AddSet(set);
				}
			}

			return shrinkedAxis;
		}

		public class DataSourceState : DataSourceBase.DataSourceState
		{
			public DataSourceState(IList<IAreaItemViewModel> rows, IList<IAreaItemViewModel> columns,
				IList<IAreaItemViewModel> filters, IList<IAreaItemViewModel> measures,
				Int32 measureListIndex, MeasureListLocation measureListLocation,
				IResult rawResult, SwitchAxisMemberResult switchAxisMemberResult)
				: base(rows, columns, filters, measures, measureListIndex, measureListLocation, rawResult, switchAxisMemberResult)
			{
				this.Rows = rows.ToList();
				this.Columns = columns.ToList();
				this.Filters = filters.ToList();
				this.Measures = measures.ToList();
				this.MeasureListIndex = measureListIndex;
				this.MeasureListLocation = measureListLocation;
				this.RawResult = rawResult;
				this.SwitchAxisMemberResult = switchAxisMemberResult;
			}

			public IEnumerable<IFilterExpression> FilterExpressions
			{
				get;
				protected internal set;
			}
		}

		/// <summary>
		/// Gets the data source state for the specified Thread 
		/// </summary>
		/// <param name="work"></param>
		/// <returns></returns>
		protected override DataSourceBase.DataSourceState GetDataSourceState(Work work)
		{
			var baseDataSourceState = base.GetDataSourceState(work);
			return new DataSourceState(
					baseDataSourceState.Rows, baseDataSourceState.Columns,
					baseDataSourceState.Filters, baseDataSourceState.Measures,
					baseDataSourceState.MeasureListIndex, baseDataSourceState.MeasureListLocation,
					baseDataSourceState.RawResult, baseDataSourceState.SwitchAxisMemberResult)
			{
				FilterExpressions = ((ISupportFilters)this).FilterExpressions
			};
		}

		protected override void InitializeQuery()
		{
			if (this._mdxSettings == null)
			{
				this._mdxSettings = new MdxSettings();
			}

			MdxDimensionAxisProvider columnsProvider =
				(MdxDimensionAxisProvider)this.GetDimensionAxisProvider(ExecutionContext.Columns);
			MdxDimensionAxisProvider rowsProvider =
				(MdxDimensionAxisProvider)this.GetDimensionAxisProvider(ExecutionContext.Rows);

			IMdxAxis columnAxis = null;
			IMdxAxis rowAxis = null;

			// With no switch result, both axes are rebuilt from scratch and cached. A switch on
			// one axis extends or shrinks that axis's cached axis and reuses the other cached axis
			// unchanged.
			if (this._dataSourceState.SwitchAxisMemberResult == null)
			{
                // regular query execution
				this._columnsMdxAxis = columnsProvider.CreateAxis(0);
				this._rowsMdxAxis = rowsProvider.CreateAxis(1);

				columnAxis = this._columnsMdxAxis;
				rowAxis = this._rowsMdxAxis;
			}
			else if (this._dataSourceState.SwitchAxisMemberResult.ExecutionContext == ExecutionContext.Columns)
			{
                // switching of a member by means of expansion/coollapse/shrink/zooming in/out
				// the member must be of either a row or a filter hierarchy
				if (this._dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.PivotInExpandedHierarachy ||
					this._dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.Extend)
				{
					// The extended axis is used only for this query and is not stored back into
					// _columnsMdxAxis.
					columnAxis = columnsProvider.ExtendAxis(this._columnsMdxAxis, 0);
				}
				else
				{
					IMember tupleMember = this._dataSourceState.SwitchAxisMemberResult.TupleMember;
					this._columnsMdxAxis = ShrinkChildrenOfMember(
						this._dataSourceState.RawResult.ColumnAxis.TupleResolver, this._columnsMdxAxis, tupleMember, this._mdxSettings.ColumnsAxisSettings);
					columnAxis = this._columnsMdxAxis;
				}

				rowAxis = this._rowsMdxAxis;
			}
			else
			{
                // switching of a member by means of expansion/coollapse/shrink/zooming in/out
                // the member must be of either a row or a filter hierarchy
				if (this._dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.PivotInExpandedHierarachy ||
					this._dataSourceState.SwitchAxisMemberResult.SwitchAction == SwitchAxisMemberAction.Extend)
				{
					rowAxis = rowsProvider.ExtendAxis(this._rowsMdxAxis, 1);
				}
				else
				{
					IMember tupleMember = this._dataSourceState.SwitchAxisMemberResult.TupleMember;
					this._rowsMdxAxis = ShrinkChildrenOfMember(
						this._dataSourceState.RawResult.RowAxis.TupleResolver, this._rowsMdxAxis, tupleMember, this._mdxSettings.RowsAxisSettings);
					rowAxis = this._rowsMdxAxis;
				}

				columnAxis = this._columnsMdxAxis;
			}

			// When filter expressions are active, the full cached axes are queried instead of the
			// partial extended axis.
			if (this._dataSourceState.SwitchAxisMemberResult != null &&
				((ISupportFilters)this).FilterExpressions != null && ((ISupportFilters)this).FilterExpressions.Count() > 0)
			{
				// with filter expressions applied the whole axes are queried
				columnAxis = this._columnsMdxAxis;
				rowAxis = this._rowsMdxAxis;
			}

			IMdxAxis slicerAxis = this.GetSlicerAxisProvider().CreateAxis(2);

			IMdxCalculatedMembersCacheProvider calculatedMembersCacheProvider = this.GetCalculatedMembersCacheProvider();
			MdxCalculatedMembersCache calculatedMembersCache = calculatedMembersCacheProvider.GetCalculatedMembersCache();

			// The Query constructor receives the row axis before the column axis; PivotGrid passes
			// them in the opposite order.
			this.CurrentQuery = new Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Query(
				rowAxis, columnAxis, slicerAxis, this._mdxSettings,
				calculatedMembersCache, base.Cube);
		}

		protected void XmlaCommandExecuteCommandCompleted(object sender, ExecuteCommandCompletedEventArgs e)
		{
			XmlaCommand xmlaCommand = (XmlaCommand)sender;
			// The handlers are detached first so that this command cannot call back into a later
			// build.
			xmlaCommand.InitXmlaMethod -= this.InitXmlaSoapMethod;
			xmlaCommand.ExecuteCommandCompleted -= this.XmlaCommandExecuteCommandCompleted;

			if (e.Error != null)
			{
				_buildDataException = e.Error;
			}
			else
			{
				_buildDataEventArgs.Result = e.Result;
			}

			// Clearing the flag last makes sure the result or the error is stored before the
			// polling loop in BuildDataInternal reads it.
			_buildDataWorking = false;
		}

		/// <summary>
		/// Gets fired when the Cube has been updated and should be saved
		/// </summary>
		protected override void OnCubeChanged()
		{
			base.OnCubeChanged();
			// Sort descriptors refer to the previous cube and are cleared.
			this.SortDescriptors.Clear();
		}

		/// <summary>
		/// Handles the logic on schema load within the data source. Should always be called when overridden.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSchemaLoaded(LoadSchemaCompletedEventArgs e)
		{
			base.OnSchemaLoaded(e);
			if (e.Error == null && !e.Cancelled && e.Result != null)
			{
				var databases = new ObservableCollection<IDatabase>();

				foreach (var database in ((OlapSchema)e.Result).Database)
				{
					databases.Add(database);
				}

				if (databases.Count > 0)
				{
					this._databasesLoaded = true;

					// The previous value is captured so that a change of the Database value after
					// Databases is replaced is reported.
					var idatabase = this.Database;
					this.Databases = new OlapElementCollection<IDatabase>(databases);
					if (idatabase != this.Database)
					{
						this.OnPropertyChanged("Database");
					}

					// A database name stored before the schema arrived is resolved here by name.
					if (this._initialDatabaseValue != null && this.Database == null)
					{
						this.Database = this.Databases[_initialDatabaseValue.Name];
					}
				}
			}
		}

		protected override void UpdateHierarchiesCollection(AreaItemsCollection hierarchiesCollection)
		{
			string serializedFilters = hierarchiesCollection.InitialValue;
			IDictionary<IFilterViewModel, MatchCollection> preFilteredMembers = new Dictionary<IFilterViewModel, MatchCollection>();
			// Deserialize the string only if it was set to the parameterless constructor of the data source
			if (serializedFilters != null)
			{
				// Each match is a hierarchy unique name, optionally followed by a {...} group of
				// pre-selected members.
				MatchCollection labelMatches = Regex.Matches(serializedFilters, PreLoadedMembersPattern + PreFilteredMemberGroupsPattern);
				foreach (Match lm in labelMatches)
				{
					String preFilteredSet = lm.Value;
					Match memberMatch = Regex.Match(preFilteredSet, PreLoadedMembersPattern);
					// find the hierarchy of the matched members
					IHierarchy labelsHierarchy = this.Cube.Dimensions.
						SelectMany((Func<IDimension, IEnumerable<IHierarchy>>)(d => d.Hierarchies), (d, h) => new { d, h }).
							Where(d => d.h.UniqueName == memberMatch.Value).Select(d => d.h).FirstOrDefault();
					if (labelsHierarchy != null)
					{
						Match prefilteredMemberGroup = Regex.Match(preFilteredSet, PreFilteredMemberGroupPattern);

						IFilterViewModel labelsFilterVm = this.GetFilterViewModelFromHierarchy(labelsHierarchy);
						if (labelsFilterVm == null)
						{ // if it doesn't already exist, create a new view model
							labelsFilterVm = (IFilterViewModel)OlapContainer<IFilterViewModel>.Instance.Resolve(
								this.DataProvider.ConnectionSettings, this, ((XmlaDataProvider)this.DataProvider).Connection, this.Cube, labelsHierarchy);
						}
						this.HasInitializationData = true;
						MatchCollection prefilteredMembers = null;
						if (!String.IsNullOrEmpty(prefilteredMemberGroup.Value))
						{
							// The members inside the group are captured individually, including
							// any & key parts.
							prefilteredMembers = Regex.Matches(prefilteredMemberGroup.Value, @"(\[.+?\][\.]?[&]?)+");
						}

						if (prefilteredMembers != null && prefilteredMembers.Count > 0)
						{
							// Grid refresh is held back until every pre-filtered hierarchy has
							// loaded and applied its selection.
							this.SkipRefreshGrid = true;
						}

						preFilteredMembers.Add(labelsFilterVm, prefilteredMembers);
					}
				}

				// The index follows the order of the dictionary keys, and becomes the position at
				// which the hierarchy is inserted once its members load.
				Int32 areaItemIndex = 0;
				foreach (var filterViewModel in preFilteredMembers.Keys.ToList())
				{
					MatchCollection prefilteredMembersForThisFilter = preFilteredMembers[filterViewModel];
					if (prefilteredMembersForThisFilter != null && prefilteredMembersForThisFilter.Count > 0)
					{
						filterViewModel.LoadFilterMembersCompleted += this.DataProvider_LoadHierarchyMembersCompleted;
						PrefilterInfo prefilterInfo = new PrefilterInfo
						{
							AreaItemIndex = areaItemIndex,
							AreaItemsCollection = hierarchiesCollection,
							PrefilterMatchCollection = prefilteredMembersForThisFilter

						};
						_filterViewModelPrefilters.Add(filterViewModel, prefilterInfo);
						this.RegisterFilterViewModel(filterViewModel, filterViewModel.Hierarchy);

						filterViewModel.AttachToProvider();

						filterViewModel.DataProvider.LoadMembersAsync(this.Cube, filterViewModel.Hierarchy);
					}
					else
					{ // pre filter doesn't exist for this level, load all of its members
						filterViewModel.LoadFilterMembersAsync();
						hierarchiesCollection.Add(filterViewModel);
					}
					areaItemIndex++;
				}

			}

		}

		protected override void FillFilterMemberFromResult(SwitchAxisMemberResult switchAxisMemberResult,
			IResult result)
		{
			IFilterMember switchAxisFilterMember = switchAxisMemberResult.SwitchAxisFilterMember;
			ReadOnlyCollection<ITuple> tuples = null;
			if (switchAxisMemberResult.ExecutionContext == ExecutionContext.Rows)
			{
				tuples = result.RowAxis.Tuples;
			}
			else
			{
				tuples = result.ColumnAxis.Tuples;
			}
			if (!((Synetors.Olap.Data.Xmla.SqlAnalysisServices2008.Member)switchAxisFilterMember.Member).IsLoaded)
			{
				// Loading from the query result fills the children only when the member has not
				// been loaded yet.
				switchAxisFilterMember.IsLoaded = false;
				XmlaDataProvider.AddMembersToParent(tuples, switchAxisFilterMember, switchAxisMemberResult.HierarchyPositionIndex);
				((FilterViewModelBase)switchAxisFilterMember.FilterViewModel).FillFromFilterMemberMembers(switchAxisFilterMember, false);
			}
		}

		internal override DataSourceSnapshot GetEmptySnapshot()
		{
			return new XmlaDataSourceSnapshot();
		}

		private void DataProvider_LoadHierarchyMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			var filterViewModel = sender as IFilterViewModel;

			if (filterViewModel == null)
			{
				return;
			}

			filterViewModel.LoadFilterMembersCompleted -= this.DataProvider_LoadHierarchyMembersCompleted;

			PrefilterInfo prefilterInfo;
			if (_filterViewModelPrefilters.TryGetValue(filterViewModel, out prefilterInfo))
			{
				MatchCollection prefilteredMatchCollection = prefilterInfo.PrefilterMatchCollection;
				// mark members as selected - this will trigger the particular schema operation to take place
				foreach (var filterMember in filterViewModel.FilterMembers)
				{
					filterMember.IsSelected = false;
					foreach (Match match in prefilteredMatchCollection)
					{
						IFilterMember fm = FindFilterMember(filterMember, match.Value);
						if (fm != null)
						{
							fm.IsSelected = true;
							IFilterMember parentMember = fm.ParentMember;
							while (parentMember != null)
							{
								parentMember.IsExpanded = true;
								parentMember = parentMember.ParentMember;
							}
						}
					}
					// When there is a single root member and it has ended up unselected, its
					// pending change is rolled back instead of committed.
					if(((ISupportTransactions)filterMember).HasPendingChanges && filterMember.IsSelected == false && filterViewModel.FilterMembers.Count == 1)
					{
						((ISupportTransactions)filterMember).RollbackChanges();
					}
				}
				if (((ISupportTransactions)filterViewModel).HasPendingChanges)
				{
					((ISupportTransactions)filterViewModel).CommitChanges();
				}

				// don't listen to this event any longer
				_filterViewModelPrefilters.Remove(filterViewModel);

				// add the hierarchy to the correct area item
				AreaItemsCollection areaItemsCollection = prefilterInfo.AreaItemsCollection;
				Int32 indexInSet = prefilterInfo.AreaItemIndex;
				var isMeaureListActive = this.Measures.Count > 1 &&
					((this.MeasureListLocation == MeasureListLocation.Rows && areaItemsCollection == Rows) ||
					(this.MeasureListLocation == MeasureListLocation.Columns && areaItemsCollection == Columns));
				// When the measure list sits in this area before the insertion point, the index is
				// shifted by one to step over it.
				if (isMeaureListActive && this.MeasureListIndex == this.DesiredMeasureListIndex && indexInSet >= this.MeasureListIndex)
				{
					indexInSet++;
				}
				// An index past the end appends, because Insert would throw.
				if (indexInSet > areaItemsCollection.Count) // index is out of range
				{
					areaItemsCollection.Add(filterViewModel);
				}
				else
				{
					areaItemsCollection.Insert(indexInSet, filterViewModel);
				}

				if (isMeaureListActive && this.DesiredMeasureListIndex != this.MeasureListIndex)
				{
					// This flag stops OnRowsChanged and OnColumnsChanged from pruning filter
					// expressions while the measure list is moved.
					this.IsSwitchingAreaItemLocation = true;
					areaItemsCollection.RemoveAt(this.MeasureListIndex);
					if (this.DesiredMeasureListIndex < 0 || this.DesiredMeasureListIndex > areaItemsCollection.Count)
					{
						areaItemsCollection.Add(this.MeasureListViewModel);
					}
					else
					{
						areaItemsCollection.Insert(this.DesiredMeasureListIndex, this.MeasureListViewModel);
					}
					this.IsSwitchingAreaItemLocation = false;
				}

				// The grid stays suppressed until the last pending pre-filter completes.
				this.SkipRefreshGrid = _filterViewModelPrefilters.Count > 0;
				if (!this.DeferredLayoutUpdate && !this.SkipRefreshGrid)
				{
					// Continue current work here, because we might not do it in OnRefreshGrid
					//  if HaveIntializeData is false. Doing this in a hierarchy collection means that
					//  we are ok to proceed with building the grid.
					this.QueryContinueCurrentWork();
				}
			}
		}

		private IFilterMember FindFilterMember(IFilterMember parentFilterMember, string lookupMemberName)
		{
			// This searches depth-first, returning the first match among the direct children
			// before descending into any child.
			if (parentFilterMember.FilterMembers == null || parentFilterMember.FilterMembers.Count == 0)
			{
				return null;
			}

			IFilterMember filterMember = parentFilterMember.FilterMembers.FirstOrDefault(fm => fm.Member.UniqueName == lookupMemberName);
			if (filterMember != null)
			{
				return filterMember;
			}

			foreach (var filterMemberChild in parentFilterMember.FilterMembers)
			{
				filterMember = FindFilterMember(filterMemberChild, lookupMemberName);
				if (filterMember != null)
				{
					return filterMember;
				}
			}

			return null;
		}

		/// <summary>
		/// Wait for NonEmpty operation to execute when the filter member is not loaded. Then proceed with the work.
		/// </summary>
		/// <param name="sender">FilterViewModelBase with SwitchAxisMember loading operation.</param>
		/// <param name="e">No arguments for this event.</param>
		private void SwitchAxisMemberLoadFilterMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			var filterViewModel = sender as IFilterViewModel;
			var switchAxisFilterMember = (IFilterMember)e.UserState;

			if (filterViewModel == null)
			{
				return;
			}
			// The pending entry must exist, because it is added in SwitchMemberWorkStartAction
			// before the event subscription.
			filterViewModel.LoadFilterMembersCompleted -= this.SwitchAxisMemberLoadFilterMembersCompleted;
			var switchMemberArgs = _waitFilterLoadings[switchAxisFilterMember];
			_waitFilterLoadings.Remove(switchAxisFilterMember);

			this.QueryContinueCurrentWork();
		}

		private void InitXmlaSoapMethod(object sender, InitXmlaMethodEventArgs e)
		{
			this.OnInitXmlaMethod(e);
		}

		/// <summary>
		/// Sets the connection credentials to the data provider.
		/// </summary>
		private void SetProviderConnectionCredentials()
		{
			if (this.XmlaConnectionSettings != null)
			{
				if (this._credentials != null)
				{
					// A null credential never overwrites credentials already present on the
					// settings.
					this.XmlaConnectionSettings.Credentials = this._credentials;
				}
			}
		}

		/// <summary>
		/// Loads in the assembly embedded resources for the current assembly.
		/// </summary>
		/// <param name="name">Key to assign the resources.</param>
		/// <param name="assembly">Assembly to load resources from.</param>
		public static void RegisterResources(string name, Assembly assembly)
		{
			SR.AddResource(name, assembly);
		}

		/// <summary>
		/// Unregisters resources given the key that was used to register it
		/// </summary>
		/// <param name="name">Key to lookup resource</param>
		public static void UnregisterResources(string name)
		{
			SR.RemoveResource(name);
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();

			this.IsSlicerProviderInitialized = true;

			if (this.SlicerProviderInitialized != null)
			{
				this.SlicerProviderInitialized.Invoke(this, EventArgs.Empty);
			}
		}

		private DataSourceBase.DoWorkEventArgs _buildDataEventArgs;
		private Exception _buildDataException;
		private IDatabase _database;
		private OlapElementCollection<IDatabase> _databases;
		private IDatabase _initialDatabaseValue;
		private Boolean _databasesLoaded;

		private XmlaNetworkCredential _credentials;
		private IMdxAxis _columnsMdxAxis;
		private IMdxAxis _rowsMdxAxis;
		private MdxSettings _mdxSettings;

		private Boolean _buildDataWorking;
		private Int32 _waitSlicersReferenceUpdate;

		/// <summary>
		/// Pair filter expression view models with their precreated metadata data sources
		/// </summary>
		private IDictionary<Olap.Data.IFilterMember, Object[]> _waitFilterLoadings =
			new Dictionary<IFilterMember, Object[]>();

        /// <summary>
        /// Track the prefilter matches for each filter view model
        /// </summary>
		private IDictionary<IFilterViewModel, PrefilterInfo> _filterViewModelPrefilters =
			new Dictionary<IFilterViewModel, PrefilterInfo>();

		/// <summary>
		/// A locker object which provides synchronization of scheduling the BuildData methods.
		/// </summary>
		private Object _buildDataLocker = new Object();
		private IList<WeakReference> _slicersCache = new List<WeakReference>();
		private IDictionary<IHierarchy, IList<String>> _slicersSelectedMembers = new Dictionary<IHierarchy, IList<String>>();
		private DataSourceState _dataSourceState;
		private Boolean _updateSlicersReferenceState = true;
		private System.Threading.Tasks.TaskFactory _taskFactory;

		////// Filter source item stuff
		private IDictionary<IHierarchy, IList<ILevel>> _waitSlicerHierarchiesToLoad = new Dictionary<IHierarchy, IList<ILevel>>();

		private IDictionary<IHierarchy, IList<ILevel>> _waitSlicerFilterViewModelToLoad = new Dictionary<IHierarchy, IList<ILevel>>();
        
		private IDictionary<IPivotDataSlicer, XmlaSoapWebClient<ExecuteResponseResult>> _slicerQueryUpdateClients = new Dictionary<IPivotDataSlicer, XmlaSoapWebClient<ExecuteResponseResult>>();

		#region IPivotDataSlicerProvider Members

		/// <summary>
		/// Adds a slicer to this provider.
		/// </summary>
		/// <param name="slicer">Slicer that need to be added to the provider.</param>
		public void AddSlicer(IPivotDataSlicer slicer)
		{
			if (!this._slicersCache.Contains(slicer))
			{
				this._slicersCache.Add(slicer);
			}
		}

		/// <summary>
		/// Removes a slicer from the provider.
		/// </summary>
		/// <param name="slicer">Slicer that need to be removed from the provider.</param>
		public void RemoveSlicer(IPivotDataSlicer slicer)
		{
			if (this._slicersCache.Remove(slicer))
			{
				slicer.SlicerProvider = null;
			}
		}

		private FilterViewModelBase GetFilterViewModel(IHierarchy hierarchy)
		{
			if (hierarchy == null)
			{
				return null;
			}
			FilterViewModelBase viewModel = this.Rows.OfType<FilterViewModelBase>().FirstOrDefault(fvm => fvm.Hierarchy == hierarchy);
			if (viewModel == null)
			{
				viewModel = this.Columns.OfType<FilterViewModelBase>().FirstOrDefault(fvm => fvm.Hierarchy == hierarchy);
			}

			return viewModel;
		}

		public void QueryUpdateSlicersState(IPivotDataSlicer changeSource,
			IEnumerable<IPivotDataSlicerItem> changedSlicerItems)
		{
			if (changeSource != null)
			{
				FilterViewModelBase filterViewModel = this.GetFilterViewModel(changeSource.GetTargetHierarchy());
				if (filterViewModel != null)
				{
					filterViewModel.IsDirty = true;
				}
			}

			// A true result means slicer queries were sent, so the next BuildDataAsync does not
			// send them a second time.
			if (this.UpdateSlicersReferenceState(changeSource))
			{
				_updateSlicersReferenceState = false;
			}	
		}

		/// <summary>
		/// Gets the cached slicers by this provider.
		/// </summary>
		/// <returns>Cached slicers that have this provider as their slicer provider.</returns>
		public IEnumerable<IPivotDataSlicer> GetSlicers()
		{
			return this._slicersCache.GetItems<IPivotDataSlicer>();
		}

		/// <summary>
		/// Gets an IEnumerable of IHierarchy.
		/// </summary>
		/// <returns>Hierarchies from the data provider's cube.</returns>
		public IEnumerable<IHierarchy> GetHierarchies()
		{
			return this.Cube != null ? this.Cube.Dimensions.SelectMany(d => d.Hierarchies) : null;
		}

		/// <summary>
		/// Provides IEnumerable of levels of particular hierarchy.
		/// </summary>
		/// <param name="hierarchy">The hierarchy of the particular levels.</param>
		/// <returns>A list of levels form the hierarchy.</returns>
		public IEnumerable<ILevel> GetLevels(IHierarchy hierarchy)
		{
			return hierarchy != null ? hierarchy.Levels : null;
		}

		/// <summary>
		/// Gets the filter source items for the specified level.
		/// </summary>
		/// <param name="level">Level for which filter source items are requested.</param>
		public void GetFilterSourcesAsync(ILevel level)
		{
			Synetors.Olap.Data.Base.Level XmlaLevel = (Synetors.Olap.Data.Base.Level)level;
			IHierarchy hierarchy = level.ParentHierarchy;
			IFilterViewModel helperViewModel = this.GetFilterViewModelFromHierarchy(hierarchy);
			if (helperViewModel == null)
			{
				helperViewModel = this.CreateFilterViewModel(hierarchy);
				this.RegisterFilterViewModel(helperViewModel, hierarchy);
			}
			// If level metadata is loaded but filter members are not, the level is queued and
			// served by Slicer_LoadFilterMembersCompleted. Unsubscribing before subscribing
			// prevents a double subscription.
			if (XmlaLevel.IsLoaded)
			{
				// process filter members
				if (helperViewModel.FilterMembers == null)
				{
					// add the level to the queue for processing
					if (!this._waitSlicerFilterViewModelToLoad.ContainsKey(hierarchy))
					{
						this._waitSlicerFilterViewModelToLoad.Add(hierarchy, new List<ILevel> { level });
					}
					else
					{
						this._waitSlicerFilterViewModelToLoad[hierarchy].Add(level);
					}
					helperViewModel.LoadFilterMembersCompleted -= this.Slicer_LoadFilterMembersCompleted;
					helperViewModel.LoadFilterMembersCompleted += this.Slicer_LoadFilterMembersCompleted;
					return;
				}

				foreach (var filterMember in helperViewModel.FilterMembers)
				{
					this.EnsureFilterViewModelMembers(filterMember, level.Depth);
				}

				IList<IFilterSource> filterSources = new List<IFilterSource>();
				foreach (var member in level.Members.OrderBy(m => m.Caption))
				{
					IFilterMember filterMember = helperViewModel.GetFilterMember(member);
					if (filterMember != null)
					{
						filterSources.Add(filterMember.FilterSource);
					}
				}
				if (this.GetFilterSourcesCompleted != null)
				{
					this.GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(filterSources, null, false, level));
				}

			}
			else
			{ // request level members load
                // Only the first request per hierarchy starts a load; later levels are added to
                // the same wait list and answered together.
                if (!this._waitSlicerHierarchiesToLoad.ContainsKey(level.ParentHierarchy))
                {
                    helperViewModel.AttachToProvider();
				    helperViewModel.LoadFilterMembersCompleted += this.SlicerProvider_LoadHierarchyMembersCompleted;

				    this._waitSlicerHierarchiesToLoad.Add(level.ParentHierarchy, new List<ILevel> { level });
				    helperViewModel.DataProvider.LoadMembersAsync(Cube, level.ParentHierarchy);
                }
                else
                {
                    this._waitSlicerHierarchiesToLoad[level.ParentHierarchy].Add(level);
                }
			}
		}

		private void EnsureFilterViewModelMembers(IFilterMember parentFilterMember, Int32 levelDepth)
		{
			// Parents above the target depth are expanded temporarily so that their children exist
			// for GetFilterMember; the previous expand state is restored afterwards.
			if (levelDepth > parentFilterMember.Member.LevelDepth)
			{
				Boolean currentExpandState = parentFilterMember.IsExpanded;
				parentFilterMember.IsExpanded = true;
				foreach (var filterMember in parentFilterMember.FilterMembers)
				{
					EnsureFilterViewModelMembers(filterMember, levelDepth);
				}
				parentFilterMember.IsExpanded = currentExpandState;
			}
		}

		private void SlicerProvider_LoadHierarchyMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			IFilterViewModel filterViewModel = (IFilterViewModel)sender;
			Synetors.Olap.Data.Base.Hierarchy hierarchy = e.UserState as Synetors.Olap.Data.Base.Hierarchy;
			if (hierarchy == null || !this._waitSlicerHierarchiesToLoad.ContainsKey(hierarchy))
			{
				return;
			}

			IList<ILevel> filterMemberLevels = this._waitSlicerHierarchiesToLoad[hierarchy];
			this._waitSlicerHierarchiesToLoad.Remove(hierarchy);
			filterViewModel.DetachFromProvider();
			filterViewModel.LoadFilterMembersCompleted -= this.SlicerProvider_LoadHierarchyMembersCompleted;

			// Hierarchy members have loaded but the filter members have not, so the levels move to
			// the filter-member wait list and the view model is reattached.
			if (filterViewModel.FilterMembers == null)
			{
				if (!this._waitSlicerFilterViewModelToLoad.ContainsKey(hierarchy))
				{
					this._waitSlicerFilterViewModelToLoad.Add(hierarchy, filterMemberLevels);
				}
				filterViewModel.DetachFromProvider();
				filterViewModel.LoadFilterMembersCompleted -= this.Slicer_LoadFilterMembersCompleted;
				filterViewModel.AttachToProvider();
				filterViewModel.LoadFilterMembersCompleted += this.Slicer_LoadFilterMembersCompleted;
				return;
			}

			if (this.GetFilterSourcesCompleted != null)
			{
				foreach (ILevel filterMemberLevel in filterMemberLevels)
				{
					foreach (var filterMember in filterViewModel.FilterMembers)
					{
						this.EnsureFilterViewModelMembers(filterMember, filterMemberLevel.Depth);
					}

					IList<IFilterSource> filterSources = new List<IFilterSource>();
					foreach (var member in filterMemberLevel.Members.OrderBy(m => m.Caption))
					{
						IFilterMember filterMember = filterViewModel.GetFilterMember(member);
						if (filterMember != null)
						{
							filterSources.Add(filterMember.FilterSource);
						}
					}
					this.GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(filterSources, null, false, filterMemberLevel));
				}
			}
		}

		private void Slicer_LoadFilterMembersCompleted(object sender, AsyncCompletedEventArgs e)
		{
			IFilterViewModel filterViewModel = (IFilterViewModel)sender;
			filterViewModel.DetachFromProvider();
			filterViewModel.LoadFilterMembersCompleted -= this.Slicer_LoadFilterMembersCompleted;

			IList<ILevel> filterMemberLevels = this._waitSlicerFilterViewModelToLoad[filterViewModel.Hierarchy];
			this._waitSlicerFilterViewModelToLoad.Remove(filterViewModel.Hierarchy);

			if (this.GetFilterSourcesCompleted != null)
			{

				foreach (ILevel filterMemberLevel in filterMemberLevels)
				{
					foreach (var filterMember in filterViewModel.FilterMembers)
					{
						this.EnsureFilterViewModelMembers(filterMember, filterMemberLevel.Depth);
					}

					IList<IFilterSource> filterSources = new List<IFilterSource>();

					foreach (var member in filterMemberLevel.Members.OrderBy(m => m.Caption))
					{
						IFilterMember filterMember = filterViewModel.GetFilterMember(member);
						if (filterMember != null)
						{
							filterSources.Add(filterMember.FilterSource);
						}
					}
					if (this.GetFilterSourcesCompleted != null)
					{
						this.GetFilterSourcesCompleted(this, new GetFilterSourcesCompletedEventArgs(filterSources, null, false, filterMemberLevel));
					}
				}
			}
		}

		/// <summary>
		/// Releases the specified IList of IFilterSource from the cache which were hot loaded.
		/// </summary>
		/// <param name="level">Level of filter source items that need to be released.</param>
		public void ReleaseFilterSourceItems(ILevel level)
		{
			this.ReleaseFilterSourceItems(level, true);
		}

        #endregion

		private IList<String> GetSelectedMembers(IFilterViewModel filterViewModel)
		{
			IList<String> selectedMembers = new List<String>();
			if (filterViewModel.FilterMembers != null)
			{
				this.GetSelectedMembers(filterViewModel.FilterMembers, selectedMembers);
			}
			return selectedMembers;
		}

		private void GetSelectedMembers(IList<IFilterMember> filterMembers, IList<String> selectedMembers)
		{
			foreach (var fm in filterMembers)
			{
				// A selected member is recorded as a whole. A null (partial) selection descends to
				// find the selected descendants, and an unselected member is skipped.
				if (fm.FilterSource.IsSelected == true)
				{
					selectedMembers.Add(fm.Member.UniqueName);
				}
				else if (fm.FilterSource.IsSelected == null)
				{
					GetSelectedMembers(fm.FilterMembers, selectedMembers);
				}
			}
		}

		private IList<String> GetSelectedMembers(IPivotDataSlicer slicer)
		{
			IList<String> selectedMembers = new List<String>();

			foreach (var sItem in slicer.Items)
			{
				if (sItem.FilterSource.IsSelected == true)
				{
					selectedMembers.Add(sItem.FilterSource.Member.UniqueName);
				}
			}

			return selectedMembers;
		}

		protected virtual void CollectSlicersChangeInfo()
		{
			foreach (IAreaItemViewModel viewModel in this.Columns)
			{
				IFilterViewModel filterViewModel = viewModel as IFilterViewModel;
				if (filterViewModel != null)
				{
					IList<String> hierarchySelectedMembers = this.GetSelectedMembers(filterViewModel);
					// Add throws if a hierarchy occurs twice; CleanSlicersChangeInfo must run
					// first.
					this._slicersSelectedMembers.Add(filterViewModel.Hierarchy, hierarchySelectedMembers);
				}
			}

			foreach (IAreaItemViewModel viewModel in this.Rows)
			{
				IFilterViewModel filterViewModel = viewModel as IFilterViewModel;
				if (filterViewModel != null)
				{
					IList<String> hierarchySelectedMembers = this.GetSelectedMembers(filterViewModel);
					this._slicersSelectedMembers.Add(filterViewModel.Hierarchy, hierarchySelectedMembers);
				}
			}

			foreach (IAreaItemViewModel viewModel in this.Filters)
			{
				IFilterViewModel filterViewModel = viewModel as IFilterViewModel;
				if (filterViewModel != null)
				{
					IList<String> hierarchySelectedMembers = this.GetSelectedMembers(filterViewModel);
					this._slicersSelectedMembers.Add(filterViewModel.Hierarchy, hierarchySelectedMembers);
				}
			}

			foreach (var slicer in this.GetSlicers())
			{
				if (slicer.TargetLevel == null)
				{
					continue;
				}
				IList<String> hierarchySelectedMembers = this.GetSelectedMembers(slicer);
				IList<String> currentlySelectedMembers;
				// The lookup is keyed by TargetHierarchy, so several slicers on one hierarchy
				// share a single merged entry.
				if (this._slicersSelectedMembers.TryGetValue(slicer.TargetHierarchy, out currentlySelectedMembers))
				{
					// A slicer's selections are merged with those of the area filter on the same
					// hierarchy.
					currentlySelectedMembers = currentlySelectedMembers.Union(hierarchySelectedMembers).ToList();
				}
				else
				{
					currentlySelectedMembers = hierarchySelectedMembers;
				}
				this._slicersSelectedMembers[slicer.TargetHierarchy] = currentlySelectedMembers;
			}
		}

		protected virtual void CleanSlicersChangeInfo()
		{
			this._slicersSelectedMembers.Clear();
		}

		private Boolean UpdateSlicersReferenceState(IPivotDataSlicer changeSource)
		{
			Boolean result = false;
			this.CleanSlicersChangeInfo();
			this.CollectSlicersChangeInfo();

			IList<IPivotDataSlicer> slicers = GetSlicers().ToList();
			foreach (var slicer in slicers)
			{
				if (slicer.TargetLevel == null ||
					slicer.TargetHierarchy == null)
				{
					continue;
				}

				// Slicers on the hierarchy that triggered the change are skipped so that their own
				// items are not re-marked. When there is no change source, or only one slicer,
				// every slicer is refreshed.
				if (changeSource == null || slicers.Count <= 1 ||
					(slicer != changeSource && slicer.TargetHierarchy != changeSource.TargetHierarchy))
				{
					// The call is evaluated before the || so that every slicer is queried, even
					// after result has become true.
					result = this.UpdateSlicerReferenceState(slicer) || result;
				}
			}

			return result;
		}

		protected virtual String GetSlicerStateQuery(IPivotDataSlicer target)
		{
			IList<IList<String>> slicerSelectedMembers;
			// With several slicers, a slicer's state is computed against the selections of every
			// other hierarchy; with a single slicer, only its own hierarchy's selection is used.
			if (this.GetSlicers().Count() > 1)
			{
				slicerSelectedMembers = this._slicersSelectedMembers.Where(kvp => kvp.Key != target.TargetHierarchy).
				Select(kvp => kvp.Value).ToList();
			}
			else
			{
				slicerSelectedMembers = this._slicersSelectedMembers.Where(kvp => kvp.Key == target.TargetHierarchy).
				Select(kvp => kvp.Value).ToList();
			}

			// With no selections and no measures there is nothing to NonEmpty against; the empty
			// string tells UpdateSlicerReferenceState to clear the exclusion flag on every item.
			if (slicerSelectedMembers.Count == 0 && this.Measures.Count == 0)
			{
				return String.Empty;
			}

			StringBuilder builder = new StringBuilder();
			builder.Append("WITH" + Environment.NewLine);
			String calculatedMembers = MdxCalculatedMembersCache.GetCalculatedMembers(new MdxCalculatedMembersCacheProvider(
				this.Columns, this.Rows, this.Filters, this.Measures).GetCalculatedMembersCache());
			if (!String.IsNullOrEmpty(calculatedMembers))
			{
				builder.Append(calculatedMembers + Environment.NewLine);
			}
			IList<String> slicerTokens = new List<String>();
			const String memberToken = @"_Slicer";
			for (int index = 0; index < slicerSelectedMembers.Count; index++)
			{
				String token = String.Format("{0}{1}",
					memberToken, index);
				slicerTokens.Add(token);
				builder.Append("SET " + token + " AS {");
				IList<String> members = slicerSelectedMembers[index];
				// The flag is false before the first member, so the separator is written only
				// between members.
				Boolean first = false;
				foreach (String member in members)
				{
					if (first)
					{
						builder.Append(", ");
					}
					builder.Append(member);

					first = true;
				}
				builder.Append("}" + Environment.NewLine);
			}
			if (this.Measures.Count > 0)
			{
				// The measures set takes the next token index after the member sets, so with two
				// member sets it is named _Slicer2.
				String measureToken = String.Format("{0}{1}",
					memberToken, slicerSelectedMembers.Count);
				slicerTokens.Add(measureToken);
				builder.Append("SET " + measureToken + " AS {");
				Boolean first = false;
				foreach (IMeasureViewModel measureVM in this.Measures)
				{
					if (first)
					{
						builder.Append(", ");
					}
					builder.Append(measureVM.Measure.UniqueName);
					first = true;
				}
				builder.Append("}" + Environment.NewLine);
			}
			builder.Append("SET ExistingMembers AS NonEmpty(" + target.TargetLevel.UniqueName + ".Members, " + Environment.NewLine);
			Boolean firstMember = false;
			StringBuilder crossJoin = new StringBuilder();
			foreach (var membersSet in slicerTokens)
			{
				if (firstMember)
				{
					// Each token after the first wraps what has been built so far, so the tokens
					// A, B and C become CrossJoin(CrossJoin(A, B), C).
					crossJoin.Insert(0, "CrossJoin(");
					crossJoin.Append(", ");
				}
				crossJoin.Append(membersSet);
				if (firstMember)
				{
					crossJoin.Append(")");
				}
				firstMember = true;
			}
			builder.Append(crossJoin + ")" + Environment.NewLine);

			builder.Append("MEMBER [Measures].[SelectionState] AS Intersect(" + target.TargetHierarchy.UniqueName + ".CurrentMember, ExistingMembers).Count" + Environment.NewLine);
			builder.Append("MEMBER [Measures].[UniqueNames] AS " + target.TargetHierarchy.UniqueName + ".CurrentMember.Unique_Name" + Environment.NewLine);

			builder.Append("SELECT" + Environment.NewLine);
			builder.Append("{[Measures].[UniqueNames], [Measures].[SelectionState]} ON 0," + Environment.NewLine);
			builder.Append(target.TargetLevel.UniqueName + ".Members ON 1" + Environment.NewLine);
			builder.Append("FROM [" + this.Cube.UniqueName + "]");
			return builder.ToString();
		}

		protected virtual Boolean UpdateSlicerReferenceState(IPivotDataSlicer target)
		{
			var slicerQueryStateMdx = this.GetSlicerStateQuery(target);
			if (String.IsNullOrEmpty(slicerQueryStateMdx))
			{
				foreach (var sItem in target.Items)
				{
					sItem.FilterSource.IsReferenceExcluded = false;
				}
				return false;
			}

			var provider = (XmlaDataProvider)this.DataProvider;
			XmlaSoapWebClient<ExecuteResponseResult> client;
			// A newer request replaces any pending client for this slicer. A late response from
			// the replaced client is then dropped in the completion handler, because sender no
			// longer matches.
			if (_slicerQueryUpdateClients.TryGetValue(target, out client))
			{
				_slicerQueryUpdateClients.Remove(target);
			}

			client = provider.Connection.GetXmlaSoapWebClient<ExecuteResponseResult>();
			this._slicerQueryUpdateClients[target] = client;
			client.RequestCompleted += this.QueryUpdateSlicersState_RequestCompleted;
			XmlaSoapMethodExecute executeMethod = new XmlaSoapMethodExecute(slicerQueryStateMdx);
			executeMethod.MergeProperties(provider.Connection.XmlaConnectionSettings.ExecuteProperties);

			// Catalog and Cube are added only when the connection's execute properties do not
			// already supply them.
			if (!executeMethod.Properties.Contains("Catalog"))
			{
				// Set Catalog
				executeMethod.Properties.Add(new XmlaQueryProperty(
					"Catalog", this.Cube.CatalogName));
			}

			if (!executeMethod.Properties.Contains("Cube"))
			{
				// Set Cube
				executeMethod.Properties.Add(new XmlaQueryProperty(
					"Cube", this.Cube.UniqueName));
			}

			var changeInfo = new SlicerChangeInfo
			{
				Client = client,
				Method = executeMethod,
				Slicer = target,
			};

			// This counts the requests still in flight; the completion handler decrements it and
			// releases the task factory when it reaches zero.
			_waitSlicersReferenceUpdate++;

			try
			{
				if (_taskFactory == null)
				{
					// The factory is bound to the calling synchronization context, so completion
					// handlers update slicer items on that thread. It must be created here, on the
					// thread that issues the request.
					_taskFactory = new System.Threading.Tasks.TaskFactory(
						System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
				}
				changeInfo.Client.RequestAsync(changeInfo.Method, changeInfo);
			}
			catch (Exception)
			{ }

			return true;
		}

		private void QueryUpdateSlicersState_RequestCompleted(object sender, RequestCompletedEventArgs<ExecuteResponseResult> e)
		{
            // The decrement runs on every completion, cancelled or not, so that the counter stays
            // balanced.
            this._taskFactory.StartNew(
                    () =>
                    {
                        this._waitSlicersReferenceUpdate--;

                        if (!e.Cancelled && e.Result != null)
                        {
							var slicerUpdateInfo = (SlicerChangeInfo)e.UserState;
							XmlaSoapWebClient<ExecuteResponseResult> client;
							if(!this._slicerQueryUpdateClients.TryGetValue(slicerUpdateInfo.Slicer, out client))
							{
								return;
							}
							// A response from a superseded client is ignored; only the latest
							// request per slicer is applied.
							if(sender != client)
							{
								return;
							}
							this._slicerQueryUpdateClients.Remove(slicerUpdateInfo.Slicer);

							XElement resultElement = e.Result.Return;

							try
							{
								Axes queryAxes = Deserializer.GetAxes(resultElement);
								CellData cellData = Deserializer.GetCellData(resultElement);

								Axis columnsAxis = queryAxes.AxesCollection.ElementAt(0);
								Axis rowsAxis = queryAxes.AxesCollection.ElementAt(1);

								int columns = this.GetTuples(columnsAxis);
								int rows = this.GetTuples(rowsAxis);

								ICell[,] cells = new ICell[rows, columns];
								FillCellData(cells, cellData);

								for (int index = 0; index < rows; index++)
								{
									// Column 0 is [Measures].[UniqueNames], so its formatted value
									// is the member unique name that is used to look up the slicer
									// item.
									String token = (String)cells[index, 0].FormattedValue;
									// Cell 0 of each row holds the member unique name and cell 1
									// holds SelectionState, the count of the intersection with
									// ExistingMembers; a count of 0 means the member is empty
									// under the other selections and is marked as excluded by
									// reference.
									Boolean isExcludedByReference = ((Double)cells[index, 1].Value == 0) ? true : false;
									IPivotDataSlicerItem slicerItem = slicerUpdateInfo.Slicer.GetItem(token);
									this.UpdateSlicerItemReferenceState(slicerItem, isExcludedByReference);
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
		/// Provides opportunity to override slicer item reference calculation algorithm.
		/// </summary>
		/// <param name="slicerItem">Related to excluded by reference slicer item.</param>
		/// <param name="isExcludedByReference">Specifies whether the specified slicer item is potentially empty as per reference algorithm.</param>
		protected virtual void UpdateSlicerItemReferenceState(IPivotDataSlicerItem slicerItem, Boolean isExcludedByReference)
		{
			if (slicerItem != null)
			{
				// With only one slicer registered, an unselected item is never marked excluded,
				// because there is no other selection to exclude it.
				if (this._slicersCache.Count == 1 && !slicerItem.IsSelected)
				{ // a single slicer cannot hide any members !
					isExcludedByReference = false;
				}
				
				slicerItem.FilterSource.IsReferenceExcluded = isExcludedByReference;
			}
		}


		private void FillCellData(ICell[,] cells, CellData cellData)
		{
			Int32 columnsCount = cells.GetLength(1);
			foreach (Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008.Cell c in cellData.Cells)
			{
				IEnumerable<String> values = c.Properties.Where(property => property.Name == "Value").Select(property => property.Value);
				IEnumerable<String> formattedValues = c.Properties.Where(property => property.Name == "FmtValue").Select(property => property.Value);
				// Cell ordinals are numbered row by row, so with 2 columns ordinal 5 maps to row
				// 2, column 1.
				Int32 column = c.CellOrdinal % columnsCount;
				Int32 row = c.CellOrdinal / columnsCount;

				String value = values.FirstOrDefault();
				String formattedValue = formattedValues.FirstOrDefault();
				Double doubleValue;
				if (Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out doubleValue))
				{
					cells[row, column] = new Synetors.Olap.Data.Base.Cell(doubleValue, formattedValue);
				}
				else
				{
					cells[row, column] = new Synetors.Olap.Data.Base.Cell(value, formattedValue);
				}
			}
		}

		private Int32 GetTuples(Axis axis)
		{
			if (axis == null)
			{
				return 0;
			}

			// This throws if the axis has no Tuples set.
			Int32 tuples = axis.SetTypes.Where(tuple => tuple is Tuples).Select(tuple => (Tuples)tuple).
				First().Children.Count();
			return tuples;
		}

		#region ISupportFilters Members

		public event EventHandler<GetFilterSourcesCompletedEventArgs> GetFilterSourcesCompleted;

		IEnumerable<LabelFilterCondition> ISupportFilters.SupportedLabelConditions
		{
			get 
			{
				List<LabelFilterCondition> supportedLabelConditions = new List<LabelFilterCondition>();

				supportedLabelConditions.Add(LabelFilterCondition.Equals);
				supportedLabelConditions.Add(LabelFilterCondition.NotEquals);
				supportedLabelConditions.Add(LabelFilterCondition.BeginsWith);
				supportedLabelConditions.Add(LabelFilterCondition.NotBeginsWith);
				supportedLabelConditions.Add(LabelFilterCondition.EndsWith);
				supportedLabelConditions.Add(LabelFilterCondition.DoesNotEndWith);
				supportedLabelConditions.Add(LabelFilterCondition.Contains);
				supportedLabelConditions.Add(LabelFilterCondition.DoesNotContain);
				supportedLabelConditions.Add(LabelFilterCondition.Top10ItemsByLabels);
				supportedLabelConditions.Add(LabelFilterCondition.BottomItemsByLabels);
				supportedLabelConditions.Add(LabelFilterCondition.Last10ItemsByLabels);
				supportedLabelConditions.Add(LabelFilterCondition.AllItemsByLabels);

				return supportedLabelConditions;
			}
		}

		IEnumerable<DateFilterConditions> ISupportFilters.SupportedDateConditions
		{
			get
			{
				List<DateFilterConditions> supportedDateConditions = new List<DateFilterConditions>();

				return supportedDateConditions;
			}
		}

		IEnumerable<ValueFilterCondition> ISupportFilters.SupportedValueConditions
		{
			get
			{
				List<ValueFilterCondition> supportedValueConditions = new List<ValueFilterCondition>();

				supportedValueConditions.Add(ValueFilterCondition.IsGreaterThan);
				supportedValueConditions.Add(ValueFilterCondition.IsEqualTo);
				supportedValueConditions.Add(ValueFilterCondition.IsNotEqualTo);
				supportedValueConditions.Add(ValueFilterCondition.IsLessThan);
				supportedValueConditions.Add(ValueFilterCondition.IsBetween);
				supportedValueConditions.Add(ValueFilterCondition.IsNotBetween);

				return supportedValueConditions;
			}
		}

		IEnumerable<TopValueFilterCondition> ISupportFilters.SupportedTopValueConditions
		{
			get
			{
				List<TopValueFilterCondition> supportedTopValueConditions = new List<TopValueFilterCondition>();

				supportedTopValueConditions.Add(TopValueFilterCondition.TopCount);
				supportedTopValueConditions.Add(TopValueFilterCondition.BottomCount);
				supportedTopValueConditions.Add(TopValueFilterCondition.AllItemsByValues);

				return supportedTopValueConditions;
			}
		}

		IEnumerable<IFilterExpression> ISupportFilters.FilterExpressions { get; set; }

		ILevel ISupportFilters.GetMostBottomVisibleLevelForHierarchy(IHierarchy hierarchy)
		{
			Int32 index;
			ExecutionContext? context;
			// The hierarchy must be on rows or columns, with a built axis; otherwise this throws.
			if (this.GetFilterViewModelFromHierarchy(hierarchy, out index, out context) == null || 
				!context.HasValue)
			{
				throw new ArgumentOutOfRangeException("hierarchy", "The specified hierarchy is out of range.");
			}
			IMdxAxis axisToInvestigate;
			if (context.Value == ExecutionContext.Columns)
			{
				axisToInvestigate = this._columnsMdxAxis;
			}
			else
			{
				axisToInvestigate = this._rowsMdxAxis;
			}

			if (axisToInvestigate == null)
			{
				throw new ArgumentOutOfRangeException("hierarchy", "The specified hierarchy is out of range.");
			}

			// Only the element at the hierarchy's position in each tuple set is considered.
			var elementsSelection = axisToInvestigate.GetMdxSets().SelectMany(s => s.GetMdxElements().Where((e, i) => i == index));

			Int32 depth = 0;
			foreach (var mdxElement in elementsSelection)
			{
				MdxSingleElement mse = mdxElement as MdxSingleElement;
				if (mse != null)
				{
					Int32 elementDepth = mse.MemberDepth;
					// A children collection element reaches one level below its member, so its
					// depth is counted one higher.
					if (mse is MdxChildrenCollectionElement)
					{
						elementDepth++;
					}
					depth = Math.Max(depth, elementDepth);
				}
			}

			return hierarchy.Levels[depth];
		
		}
		#endregion
	}

}
