/*
 * Presents a VirtualDataSource as a WPF collection view whose rows are DynamicDataItem objects
 * held in a sparse array and filled in as the underlying source delivers page ranges. The
 * constructor creates the underlying source and holds back its auto refresh. The schema-changed
 * handler chooses which properties to request, re-enables refresh and runs the ready path, which
 * builds the item context and sizes the array. Range notifications then copy row dictionaries into
 * items and raise Replace events. Currency, sorting and filtering follow ICollectionView rules,
 * and sort, filter and cache resets that arrive during DeferRefresh are replayed when the last
 * deferral ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Threading;
using Synetors.Windows.Controls;
using Synetors.Controls.DataSource;
using System.Windows.Controls;
using Synetors.Windows.DataSources;

namespace Synetors.Windows.DataPresenter.DataSources
{
	/// <summary>
	///	Abstract base class for asynchronous paging data sources.
	/// </summary>
	public abstract class AsyncPagingDataSourceBase : Freezable, IEnumerable, ICollectionView, INotifyCollectionChanged, IEditableCollectionView, ITypedList, IAsyncPagingDataSource
	{
		#region Constructor
		/// <summary>
		///	Initializes a new <see cref="AsyncPagingDataSourceBase"/> object.
		/// </summary>
		public AsyncPagingDataSourceBase()
			: base()
		{
			// Status stays Initializing until a schema is seen. OnSchemaChanged switches it to
			// Ready once _currentSchema is set.
			_currentStatus = AsyncPagingDataSourceStatus.Initializing;

			// This virtual call runs before any derived constructor body, so an override must not
			// depend on fields that a derived constructor assigns.
			_underlyingVirtualDataSource = this.CreateUnderlyingDataSource();
			// Auto refresh stays off until OnUnderlyingDataSource_SchemaChanged has set
			// PropertiesRequested; that handler turns it back on.
			_underlyingVirtualDataSource.DeferAutoRefresh = true;
			_underlyingVirtualDataSource.SchemaChanged += this.OnUnderlyingDataSource_SchemaChanged;
			_underlyingVirtualDataSource.UpdateNotifier = new DataSourceNotificationBridge(this);
			// If the source already has a schema, the ready path runs now, because no
			// SchemaChanged event may come for it.
			if (_underlyingVirtualDataSource.ActualSchema != null)
				this.OnUnderlyingDataSource_Ready();

			// Mirrors ActualCount into a private dependency property so that each count change
			// reaches OnUnderlyingDataSourceActualCountChanged and clears the cached items.
			BindingOperations.SetBinding(this, UnderlyingDataSourceActualCountProperty,
				new Binding()
				{
					Source = _underlyingVirtualDataSource,
					Path = new PropertyPath("ActualCount"),
					Mode = BindingMode.OneWay,
				});

			// Guards CurrentChanged against re-entry (see OnCurrentChanged).
			_currentChangedMonitor = new EventMonitor();

			// Currency starts before the first item, the same state ClearDataItemsSparseArray
			// sets.
			_currentPosition = -1;
			_isCurrentBeforeFirst = true;
		}
		#endregion //Constructor

		#region Base Overrides

        #region CreateInstanceCore
        /// <summary>
        ///	Creates and returns a new instance of the <see cref="Freezable"/>.
        /// </summary>
        /// <returns>The new instance.</returns>
		protected override Freezable CreateInstanceCore()
		{
			return null;
		}
        #endregion //CreateInstanceCore

        #region FreezeCore
        /// <summary>
        /// Makes the instance unmodifiable or tests whether it can be made unmodifiable.
        /// </summary>
		protected override bool FreezeCore(bool isChecking)
		{
			// Freezing is refused, so any Freeze or CanFreeze check on this object ends in a
			// NotSupportedException.
			throw new NotSupportedException("AsyncPagingDataSourceBase cannot be frozen!");
		}
        #endregion //FreezeCore

        #endregion //Base Overrides

        #region Properties

        #region Public

        #region FieldsRequested
        /// <summary>
        /// Identifies the <see cref="FieldsRequested"/> dependency property
        /// </summary>
		public static readonly DependencyProperty FieldsRequestedProperty = DependencyProperty.Register("FieldsRequested",
			typeof(string[]), typeof(AsyncPagingDataSourceBase), new PropertyMetadata(null, (sender, e) =>
				((AsyncPagingDataSourceBase)sender).OnFieldsRequestedChanged((string[])e.OldValue, (string[])e.NewValue)));

		/// <summary>
		/// The value is only read in OnUnderlyingDataSource_SchemaChanged, so a change takes effect
		/// at the next schema change.
		/// </summary>
		private void OnFieldsRequestedChanged(string[] oldValue, string[] newValue)
		{
			// no need to do anything until schema initialized
		}

        /// <summary>
        ///	Gets or sets the underlying fields requested.
        /// </summary>
		public string[] FieldsRequested
		{
			get
			{
				return (string[])this.GetValue(AsyncPagingDataSourceBase.FieldsRequestedProperty);
			}
			set
			{
				this.SetValue(AsyncPagingDataSourceBase.FieldsRequestedProperty, value);
			}
		}
		#endregion //FieldsRequested

        #region MaxCachedPages
        /// <summary>
        /// Identifies the <see cref="MaxCachedPages"/> dependency property
        /// </summary>
		public static readonly DependencyProperty MaxCachedPagesProperty = DependencyProperty.Register("MaxCachedPages",
			typeof(int), typeof(AsyncPagingDataSourceBase), new PropertyMetadata(200,
				(sender, e) => ((AsyncPagingDataSourceBase)sender).OnMaxCachedPagesChanged(Convert.ToInt32(e.OldValue), Convert.ToInt32(e.NewValue))),
				o => { var val = Convert.ToInt32(o); return val > 5 && val < 1000; });

		private void OnMaxCachedPagesChanged(int oldValue, int newValue)
		{
			// Forwarded to the underlying source on every accepted change.
			this.UnderlyingVirtualDataSource.MaxCachedPages = newValue;
		}

        /// <summary>
        ///	Sets the maximum pages to be cached by the underlying <see cref="VirtualDataSource"/>.
        /// </summary>
		/// <seealso cref="VirtualDataSource.MaxCachedPages"/>
		public int MaxCachedPages
		{
			get
			{
				return (int)this.GetValue(AsyncPagingDataSourceBase.MaxCachedPagesProperty);
			}
			set
			{
				this.SetValue(AsyncPagingDataSourceBase.MaxCachedPagesProperty, value);
			}
		}
		#endregion //MaxCachedPages

        #region PageSizeRequested
        /// <summary>
        /// Identifies the <see cref="PageSizeRequested"/> dependency property
        /// </summary>
		public static readonly DependencyProperty PageSizeRequestedProperty = DependencyProperty.Register("PageSizeRequested",
			typeof(int), typeof(AsyncPagingDataSourceBase), new PropertyMetadata(200,
				(sender, e) => ((AsyncPagingDataSourceBase)sender).OnPageSizeRequestedChanged(Convert.ToInt32(e.OldValue), Convert.ToInt32(e.NewValue))),
				o => { var val = Convert.ToInt32(o); return val > 5 && val < 1000; });

		private void OnPageSizeRequestedChanged(int oldValue, int newValue)
		{
			// A change made while ActualDataProvider is null is not forwarded to the underlying
			// source.
			if (UnderlyingVirtualDataSource.ActualDataProvider != null)
				UnderlyingVirtualDataSource.PageSizeRequested = newValue;
		}

		/// <summary>
		///	Sets the initial page size to be fetched by the underlying data source <see cref="VirtualDataSource"/>.
		/// </summary>
		/// <seealso cref="VirtualDataSource.PageSizeRequested"/>
		public int PageSizeRequested
		{
			get
			{
				return (int)this.GetValue(AsyncPagingDataSourceBase.PageSizeRequestedProperty);
			}
			set
			{
				this.SetValue(AsyncPagingDataSourceBase.PageSizeRequestedProperty, value);
			}
		}
		#endregion //PageSizeRequested

        #region RecordCount
        /// <summary>
        /// Read-only to callers; SyncDataItemsCount writes it through the key after each sync, so
        /// it reports the sparse array length.
        /// </summary>
        private static readonly DependencyPropertyKey RecordCountPropertyKey = DependencyProperty.RegisterReadOnly("RecordCount",
			typeof(int), typeof(AsyncPagingDataSourceBase), new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Identifies the <see cref="RecordCount"/> dependency property
        /// </summary>
		/// <seealso cref="RecordCount"/>
		public static readonly DependencyProperty RecordCountProperty = AsyncPagingDataSourceBase.RecordCountPropertyKey.DependencyProperty;

        /// <summary>
        ///	Gets the number of records in the underlying data source.
        /// </summary>
		[Browsable(false)]
		[Bindable(true)]
		public int RecordCount
		{
			get
			{
				return (int)this.GetValue(AsyncPagingDataSourceBase.RecordCountProperty);
			}
			internal set
			{
				this.SetValue(AsyncPagingDataSourceBase.RecordCountPropertyKey, value);
			}
		}
		#endregion //RecordCount	
    
		#endregion //Public

        #region Protected

        #region IsConsumerRegistered
        /// <summary>
        ///	Gets whether a <see cref="IAsyncPagingDataSourceConsumer"/> is registered, i.e. whether a data source control (e.g. DataPresenter or GridView) is registered.
        /// </summary>
		protected bool IsConsumerRegistered
		{
			// The consumer is held weakly, so it counts as registered only while its target is
			// still alive.
			get { return _currentConsumer != null && _currentConsumer.Target != null && _currentConsumer.IsAlive; }
		}
		#endregion //IsConsumerRegistered	
    
		#region IsCollectionViewRefreshDeferred
        /// <summary>
        ///	Gets whether the collection view refresh has been deferred.
        /// </summary>
		protected bool IsCollectionViewRefreshDeferred
		{
			get { return _collectionViewRefreshDeferCount > 0; }
		}
		#endregion //IsCollectionViewRefreshDeferred
    
		#region UnderlyingVirtualDataSource
        /// <summary>
        ///	Gets the underlying data source object.
        /// </summary>
		protected VirtualDataSource UnderlyingVirtualDataSource
		{
			get { return _underlyingVirtualDataSource; }
		}
		#endregion //UnderlyingVirtualDataSource

        #endregion Protected

        #region Private

        #region CurrentConsumer
		private IAsyncPagingDataSourceConsumer CurrentConsumer
		{
			get
			{
				// Resolves the weak target; it is null when no consumer is registered, when the
				// target has been collected, or when the target is not an
				// IAsyncPagingDataSourceConsumer.
				if (this.IsConsumerRegistered)
					return CoreUtilities.GetWeakReferenceTargetSafe(_currentConsumer) as IAsyncPagingDataSourceConsumer;
				else
					return null;
			}
		}
		#endregion //CurrentConsumer

		#region CurrentPosition
		private int CurrentPosition
		{
			get
			{
				this.VerifyRefreshNotDeferred();

				return _currentPosition;
			}
		}
		#endregion //CurrentPosition

		#region DataItems
		private AsyncPagingDataSourceSparseArray DataItems
		{
			get
			{
				// Created lazily. ClearDataItemsSparseArray drops the array, so the next read
				// starts an empty one whose placeholder callback builds items from the current
				// _dynamicDataItemContext.
				if (_dataItems == null)
				{
					_dataItems = new AsyncPagingDataSourceSparseArray();
					_dataItems.CreatePlaceholderCallback = this.OnCreatePlaceholder;
				}

				return _dataItems;
			}
		}
		#endregion //DataItems	    

		#region FilterProcessDelayTimer
		private DispatcherTimer FilterProcessDelayTimer
		{
			get
			{
				if (_filterProcessDelayTimer == null)
				{
					// Ticks at Render priority every FILTER_TIMER_INTERVAL ms;
					// ProcessFilterCriteria starts it and the tick handler stops it.
					_filterProcessDelayTimer = new DispatcherTimer(DispatcherPriority.Render);
					_filterProcessDelayTimer.Interval = TimeSpan.FromMilliseconds(FILTER_TIMER_INTERVAL);
					_filterProcessDelayTimer.Tick += this.OnFilterProcessDelayTimer_Tick;
				}

				return _filterProcessDelayTimer;
			}
		}
		#endregion //FilterProcessDelayTimer	

		#region IsCurrentInSync
		private bool IsCurrentInSync
		{
			get
			{
				// When the position is inside the view, the item at that position must be the
				// stored current item. Outside the view, the current item must be null. GetItemAt
				// also moves the underlying visible window when a consumer is registered.
				if (this.IsCurrentInView)
					return this.GetItemAt(this.CurrentPosition) == ((ICollectionView)this).CurrentItem;

				return ((ICollectionView)this).CurrentItem == null;
			}
		}
		#endregion //IsCurrentInSync

		#region IsCurrentInView			
		private bool IsCurrentInView
		{
			get
			{
				this.VerifyRefreshNotDeferred();

				// Reading Count syncs the item array first, so this check can grow the array as a
				// side effect.
				return 0 <= this.CurrentPosition && this.CurrentPosition < this.Count;
			}
		}
		#endregion //IsCurrentInView	    

		#region UnderlyingDataSourceActualCount
		private void OnUnderlyingDataSourceActualCountChanged(int oldValue, int newValue)
		{
			// Any change in the underlying count discards every cached item and, unless a refresh
			// is deferred, raises Reset.
			this.ResetCachedData();
		}

		private int UnderlyingDataSourceActualCount
		{
			get { return (int)this.GetValue(UnderlyingDataSourceActualCountProperty); }
		} 
		#endregion //UnderlyingDataSourceActualCount

        #endregion //Private

        #region Protected
        #region CanFilter
        /// <summary>
        ///	Gets whether the filtering is supported.
        /// </summary>
		protected virtual bool CanFilter
		{
			get { return false; }
		}
		#endregion //CanFilter
    
		#region CanGroup
        /// <summary>
        ///	Gets whether the grouping is supported.
        /// </summary>
		protected virtual bool CanGroup
		{
			get { return false; }
		}
		#endregion //CanGroup
    
		#region CanSort
        /// <summary>
        ///	Gets whether the sorting is supported.
        /// </summary>
		protected virtual bool CanSort
		{
			get { return false; }
		}
		#endregion //CanSort	
    
		#region IsDistinctValuesSupported
        /// <summary>
		///	Gets whether this data source supports distinct values.
		///	<p class="body">If <b>true</b> then the fields that support sorting/filtering will be populated with distinct values.</p>
        /// </summary>
		protected virtual bool IsDistinctValuesSupported
		{
			get { return false; }
		}
		#endregion //IsDistinctValuesSupported	
        
		#endregion //Protected

		#endregion //Properties

		#region Methods

		#region Public

		#region CreateUnderlyingDataSource
        /// <summary>
        ///	Called to create a <see cref="VirtualDataSource"/> instance that will be the underlying data source object and integrated into the <see cref="AsyncPagingDataSourceBase"/>.
        /// </summary>
        /// <returns>instance of VirtualDataSource.</returns>
		/// <seealso cref="AsyncPagingDataSourceBase.UnderlyingVirtualDataSource"/>
		protected virtual VirtualDataSource CreateUnderlyingDataSource()
		{
			return new VirtualDataSource();
		}
		#endregion //CreateUnderlyingDataSource	
    
		#region OnEndDeferCollectionViewRefresh
        /// <summary>
        ///	Called after the collection view refresh has ended.
        /// </summary>
		protected virtual void OnEndDeferCollectionViewRefresh()
		{
		}
		#endregion //OnEndDeferCollectionViewRefresh	
        
		#endregion //Public

		#region Private

		#region AreSchemasLogicallyEquivalent
		/// <summary>
		/// Two schemas match when both are non-null and have the same property names and types in
		/// the same order. For example, [Id:int, Name:string] and [Name:string, Id:int] do not
		/// match.
		/// </summary>
		private bool AreSchemasLogicallyEquivalent(IDataSourceSchema schema1, IDataSourceSchema schema2)
		{
			if (schema1 == null || schema2 == null)
				return false;

			if (schema1.PropertyNames.Length != schema2.PropertyNames.Length)
				return false;

			if (schema1.PropertyTypes.Length != schema2.PropertyTypes.Length)
				return false;

			int count = schema1.PropertyNames.Length;
			var names1 = schema1.PropertyNames;
			var names2 = schema2.PropertyNames;
			var types1 = schema1.PropertyTypes;
			var types2 = schema2.PropertyTypes;

			for (int i = 0; i < count; i++)
			{
				if (names1[i] != names2[i])
					return false;

				if (types1[i] != types2[i])
					return false;
			}

			return true;

		}
		#endregion //AreSchemasLogicallyEquivalent

		#region ClearDataItemsSparseArray
		/// <summary>
		/// Detaches the placeholder callback, empties and drops the array, and returns currency to
		/// before-first. Returns false when no array existed, and in that case raises nothing.
		/// OnSchemaChanged passes false because it raises its own Reset.
		/// </summary>
		private bool ClearDataItemsSparseArray(bool canSendReset = true)
		{
			// Throws while a refresh is deferred. ResetCachedData defers its call for that reason,
			// but the SyncDataItemsCount path reaches here directly.
			this.VerifyRefreshNotDeferred();

			if (_dataItems != null)
			{
				_dataItems.CreatePlaceholderCallback = null;
				_dataItems.Clear();
				_dataItems = null;
				_currentItem = null;
				_currentPosition = -1;
				_isCurrentAfterLast = false;
				_isCurrentBeforeFirst = true;

				if (canSendReset)
					this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

				return true;
			}

			return false;
		}
		#endregion //ClearDataItemsSparseArray

		#region ClearDynamicDataItemContext
		private void ClearDynamicDataItemContext()
		{
			_dynamicDataItemContext = null;
		}
		#endregion //ClearDynamicDataItemContext

		#region CreateDynamicDataItemContext
		private void CreateDynamicDataItemContext(IDataSourceSchema forSchema)
		{
			// Uses the PropertiesRequested value set by the schema-changed handler, which runs
			// before this is reached through the ready path.
			_dynamicDataItemContext = new DynamicDataItemContext(forSchema, this.UnderlyingVirtualDataSource.PropertiesRequested);
		}
		#endregion //CreateDynamicDataItemContext

		#region EndDeferCollectionViewRefresh
		/// <summary>
		/// Each DeferRefresh call adds one to the count and each disposed helper removes one.
		/// Example: two nested deferrals give 2; the first dispose leaves 1 and does nothing, the
		/// second reaches 0 and replays the deferred work.
		/// </summary>
		private void EndDeferCollectionViewRefresh()
		{
			_collectionViewRefreshDeferCount--;
			if (_collectionViewRefreshDeferCount < 1)
			{
				// Clamped so that extra End calls cannot drive the count negative and make later
				// deferrals end early.
				_collectionViewRefreshDeferCount = 0;
				this.RefreshPrivate();
				this.OnEndDeferCollectionViewRefresh();
			}
		}
		#endregion //EndDeferCollectionViewRefresh

		#region EnsureDataItemsPopulatedUpToIndex
		/// <summary>
		/// Pads the array with data-less items until it holds index entries. Example: 3 items and
		/// index 7 inserts items at positions 3 through 6; index 0, or a count already at index,
		/// does nothing.
		/// </summary>
		private void EnsureDataItemsPopulatedUpToIndex(int index)
		{
			if (index < 1)
				return;

            int count = this.DataItems.Count;
			if (count >= index)
				return;

			for (int i = count; i < index; i++)
			{
                this.DataItems.Insert(i, new DynamicDataItem(_dynamicDataItemContext, null));
            }
		}
		#endregion //EnsureDataItemsPopulatedUpToIndex	
    
		#region GetCurrentChanging
		/// <summary>
		/// Raises CurrentChanging with cancelable args. The move goes ahead unless a handler left
		/// Cancel set; with no handlers it always goes ahead.
		/// </summary>
		private bool GetIsOkToChangeCurrent()
		{
			if (this.CurrentChanging != null)
			{
				var args = new CurrentChangingEventArgs();
				this.CurrentChanging(this, args);

				return !args.Cancel;
			}

			return true;
		}
		#endregion //GetCurrentChanging	

		#region GetResolvedCount
		/// <summary>
		/// Syncs the item array to the underlying count, then returns the underlying ActualCount.
		/// Count therefore reports the source's count, while RecordCount reports the array length.
		/// </summary>
		private int GetResolvedCount()
		{
			this.SyncDataItemsCount();
			return _underlyingVirtualDataSource.ActualCount;
		} 
		#endregion //GetResolvedCount	

		#region MoveCurrentToPositionPrivate
		private void MoveCurrentToPositionPrivate(int position)
		{
			// Any negative position is treated as before-first.
			if (position < 0)
			{
				_isCurrentBeforeFirst = true;
				this.SetCurrent(null, -1);
				return;
			}

			// Positions at or past Count mean after-last. SetCurrent turns an empty view into
			// position -1 with both flags set.
			if (position >= this.Count)
			{
				_isCurrentAfterLast = true;
				this.SetCurrent(null, this.Count);
				return;
			}

			_isCurrentBeforeFirst = false;
			_isCurrentAfterLast = false;

			this.SetCurrent(this.DataItems[position], position);
		} 
		#endregion //MoveCurrentToPositionPrivate    

		#region OnConsumerRegistered
		private void OnConsumerRegistered()
		{
		}
		#endregion //OnConsumerRegistered	

		#region OnConsumerUnregistered
		private void OnConsumerUnregistered()
		{
		}
		#endregion //OnConsumerUnregistered	

		#region OnCreatePlaceholder
		private DynamicDataItem OnCreatePlaceholder()
		{
			return new DynamicDataItem(_dynamicDataItemContext, null);
		} 
		#endregion //OnCreatePlaceholder	

		#region OnCurrentChanged
		private void OnCurrentChanged()
		{
			// The monitor blocks re-entry: if a CurrentChanged handler moves currency again, no
			// nested CurrentChanged is raised, and the monitor is released when the outer handlers
			// return.
			if (this.CurrentChanged != null && _currentChangedMonitor.Enter())
			{
				using (_currentChangedMonitor)
				{
					this.CurrentChanged(this, EventArgs.Empty);
				}
			}
		}
		#endregion //OnCurrentChanged	    	

		#region OnFilterCriteriaChanged
		private void OnFilterCriteriaChanged(IEnumerable<Tuple<string, Type, ConditionGroup>> filterCriteria, LogicalOperator overallLogicalOperator)
		{
			_filterCriteria = filterCriteria;
			_filterCriteriaOverallLogicalOperator = overallLogicalOperator;
			// This flag makes the next range notification discard cached items before filling in
			// the new rows.
			_filterCriteriaChangedSinceLastRangeActualized = true;

			// While deferred, only the newest criteria are kept and RefreshPrivate processes them
			// when the last deferral ends.
			if (this.IsCollectionViewRefreshDeferred)
			{
				_filterCriteriaChangedWhileDeferred = true;
				return;
			}
			else
			{				
				this.ProcessFilterCriteria();
			}
		}
		#endregion //OnFilterCriteriaChanged	    

		#region OnFilterProcessDelayTimer_Tick
		private void OnFilterProcessDelayTimer_Tick(object sender, EventArgs e)
		{
			// Stopped first so that ProcessFilterCriteria can restart it if the criteria changed
			// again within the delay.
			this.FilterProcessDelayTimer.Stop();
			this.ProcessFilterCriteria();
		}
		#endregion //OnFilterProcessDelayTimer_Tick

		#region OnSchemaChanged
		private void OnSchemaChanged(IDataSourceSchema oldSchema, IDataSourceSchema newSchema)
		{
			// The variable holds the equivalence result, so it is true when the old and new
			// schemas have the same names and types in order.
			bool didSchemasChange = this.AreSchemasLogicallyEquivalent(oldSchema, newSchema);
			bool clearedData = false;
			// A different, non-null old schema invalidates the item context and every cached item.
			// The Reset is raised once, below.
			if (!didSchemasChange && oldSchema != null)
			{
				this.ClearDynamicDataItemContext();
				clearedData = this.ClearDataItemsSparseArray(false);
			}

			if (newSchema != null && !didSchemasChange)
				this.CreateDynamicDataItemContext(newSchema);

			// Forces a status notification to the consumer when one schema replaces another, even
			// though the status stays Ready.
			bool wasSchemaAlreadySet = _currentSchema != null && oldSchema != null && !didSchemasChange;
			// VerifySchema has already stored the new schema, so a null new schema gives
			// Initializing and a non-null one gives Ready.
			this.UpdateStatus(_currentSchema == null ? AsyncPagingDataSourceStatus.Initializing : AsyncPagingDataSourceStatus.Ready, wasSchemaAlreadySet);

			if (clearedData || 
				_currentStatus == AsyncPagingDataSourceStatus.Ready && newSchema != null)
				this.RaiseCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
		#endregion //OnSchemaChanged

		#region OnSortDescriptionsCollectionChanged
		//26932
		private void OnSortDescriptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// While deferred, only a flag is kept; RefreshPrivate re-copies the whole collection
			// later.
			if (this.IsCollectionViewRefreshDeferred)
				_sortDescriptionsChangedWhileDeferred = true;
			else
				this.ProcessSortDescriptionsCollectionChanged();
		}
		#endregion //OnSortDescriptionsCollectionChanged

		#region ProcessFilterCriteria
		private void ProcessFilterCriteria()
		{
			int tickCount = Environment.TickCount;
			// Filter changes are debounced. A first change, or one within FILTER_PROCESS_DELAY ms
			// of the last recorded tick, records the time and starts the timer. The timer's tick
			// calls back here and goes on only when at least 500 ms have passed since the recorded
			// tick. Example: changes at 1000 and 1200 ms both defer; the criteria are sent once a
			// tick finds the 500 ms gap.
			if (_lastFilterCriteriaChangedTickCount == 0 || tickCount - _lastFilterCriteriaChangedTickCount < FILTER_PROCESS_DELAY)
			{
				_lastFilterCriteriaChangedTickCount = Environment.TickCount;

				if (!this.FilterProcessDelayTimer.IsEnabled)
					this.FilterProcessDelayTimer.Start();

				return;
			}

			// Zero marks that no debounced change is pending, so the next change starts a new
			// delay.
			_lastFilterCriteriaChangedTickCount = 0;

			// Without a live consumer the pending criteria are dropped here. They stay stored in
			// _filterCriteria for a later call.
			if (this.IsConsumerRegistered)
				FilterCriteriaHelper.ProcessFilterCriteria(this, this.UnderlyingVirtualDataSource, _filterCriteria, _filterCriteriaOverallLogicalOperator);
		}
		#endregion //ProcessFilterCriteria	

		#region ProcessSortDescriptionsCollectionChanged (26932)
		private void ProcessSortDescriptionsCollectionChanged()
		{
			// apply the sort descriptions
			this.UnderlyingVirtualDataSource.DeferAutoRefresh = true;
			// The underlying list is rebuilt from scratch with copies of each description.
			// DeferAutoRefresh is set to false afterwards whatever its earlier value.
			var sds = this.UnderlyingVirtualDataSource.SortDescriptions;
			sds.Clear();
			foreach (System.ComponentModel.SortDescription d in ((ICollectionView)this).SortDescriptions)
			{
				sds.Add(new System.ComponentModel.SortDescription(d.PropertyName, d.Direction));
			}
			this.UnderlyingVirtualDataSource.DeferAutoRefresh = false;
		}
		#endregion //ProcessSortDescriptionsCollectionChanged

		#region RaiseCollectionChanged
		private void RaiseCollectionChanged(NotifyCollectionChangedEventArgs args)
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, args);
		} 
		#endregion //RaiseCollectionChanged	    

		#region RefreshPrivate
		private void RefreshPrivate()
		{
			// While deferred, only the request is kept; the deferred-work flags below are replayed
			// when EndDeferCollectionViewRefresh reaches zero.
			if (this.IsCollectionViewRefreshDeferred)
			{
				_needsRefresh = true;
				return;
			}

			// Replay order is sort, then cache reset, then filter. Each flag is cleared before its
			// work runs, so work that is deferred again sets it afresh.
			if (_sortDescriptionsChangedWhileDeferred)
			{
				_sortDescriptionsChangedWhileDeferred = false;
				this.ProcessSortDescriptionsCollectionChanged();
			}

			if (_resetCachedDataReceivedWhileDeferred)
			{
				_resetCachedDataReceivedWhileDeferred = false;
				this.ResetCachedData();
			}

			if (_filterCriteriaChangedWhileDeferred)
			{
				_filterCriteriaChangedWhileDeferred = false;
				this.ProcessFilterCriteria();
			}
		} 
		#endregion //RefreshPrivate	
    
		#region ResetCachedData
		private void ResetCachedData()
		{
			// Clearing cannot run while deferred, because ClearDataItemsSparseArray throws then;
			// the request is recorded for RefreshPrivate instead.
			if (this.IsCollectionViewRefreshDeferred)
			{
				_resetCachedDataReceivedWhileDeferred = true;
			}
			else
			{
				this.ClearDataItemsSparseArray();
			}
		}		
		#endregion //ResetCachedData	

		#region SetCurrent
		private void SetCurrent(object newItem, int newPosition)
		{
			// The count is only used for a null item. An empty view gives 0, which SetCurrent
			// turns into position -1 with both flags set.
			int count = 0;

			if (newItem == null)
				count = ((ICollectionView)this).IsEmpty ? 0 : this.Count;

			this.SetCurrent(newItem, newPosition, count);
		} 

		private void SetCurrent(object newItem, int newPosition, int count)
		{
			if (newItem != null)
			{
				_isCurrentBeforeFirst = false;
				_isCurrentAfterLast = false;
			}
			else if (count == 0)
			{
				_isCurrentBeforeFirst = true;
				_isCurrentAfterLast = true;
				newPosition = -1;
			}
			else
			{
				_isCurrentBeforeFirst = (newPosition < 0);
				_isCurrentAfterLast = (newPosition >= count);
			}

			_currentItem = newItem;
			_currentPosition = newPosition;
		} 
		#endregion //SetCurrent
    
		#region SyncDataItemsCount
		private void SyncDataItemsCount()
		{
            // With no schema the cache is cleared; otherwise the array only grows to match
            // ActualCount. Shrinking happens only through a count change that clears the array.
            if (_underlyingVirtualDataSource.ActualSchema == null)
                this.ClearDataItemsSparseArray();
            else if (_underlyingVirtualDataSource.ActualCount > DataItems.Count)
                DataItems.Expand(_underlyingVirtualDataSource.ActualCount);

			// RecordCount reflects the array length, which can be larger than ActualCount until
			// the next clear.
			this.RecordCount = DataItems.Count;
		}
		#endregion //SyncDataItemsCount

		#region UpdateStatus
		private void UpdateStatus(AsyncPagingDataSourceStatus newStatus, bool forceNotify)
		{
			// The consumer hears about a status only when it changes, unless forceNotify asks for
			// a repeat notification.
			if (newStatus != _currentStatus || forceNotify)
			{
				_currentStatus = newStatus;
				var consumer = this.CurrentConsumer;
				if (consumer != null)
					consumer.OnDataSourceStatusChanged(_currentStatus);
			}
		} 
		#endregion //UpdateStatus
    
		#region VerifyRefreshNotDeferred
		private void VerifyRefreshNotDeferred()
		{
			if (this.IsCollectionViewRefreshDeferred)
				throw new InvalidOperationException("Operation not allowed while refresh is deferred!");
		} 
		#endregion //VerifyRefreshNotDeferred

		#region VerifySchema
		private void VerifySchema()
		{
			// did the schema change
			if (_currentSchema != _underlyingVirtualDataSource.ActualSchema)
			{
				IDataSourceSchema oldSchema = _currentSchema;
				IDataSourceSchema newSchema = _underlyingVirtualDataSource.ActualSchema;

				// Stored before OnSchemaChanged runs, because that method reads _currentSchema to
				// choose the status.
				_currentSchema = newSchema;

				this.OnSchemaChanged(oldSchema, newSchema);
			}
		}
		#endregion //VerifySchema

		#endregion //Private

		#region Internal

		#region OnUnderlyingDataSource_Ready
		internal virtual void OnUnderlyingDataSource_Ready()
		{
			this.VerifySchema();

			this.SyncDataItemsCount();
		} 
		#endregion //OnUnderlyingDataSource_Ready	

		#region OnUnderlyingDataSource_RangeActualized
		internal virtual void OnUnderlyingDataSource_RangeActualized(int startIndex, int endIndex)
		{
			// When filter criteria changed since the last range arrived, earlier cached items are
			// discarded before new rows are applied.
			if (_filterCriteriaChangedSinceLastRangeActualized)
			{
				this.ResetCachedData();
				_filterCriteriaChangedSinceLastRangeActualized = false;
			}

			this.VerifySchema();
			this.SyncDataItemsCount();

			// No rows are applied before a schema exists, because the items need a context built
			// from it.
			if (_currentSchema == null)
				return;


            // The range is inclusive at both ends. Entries that are not string-keyed dictionaries
            // are skipped and raise no event.
            for (var index = startIndex; index <= endIndex; index++)
            {
                var row = _underlyingVirtualDataSource.GetItemAtIndex(index) as IDictionary<string, object>;

                if (row != null)
                {
                    // Fetches the item at this index from the sparse array, whose placeholder
                    // callback builds it from the current context.
                    var item = this.DataItems.GetItem(index, this.DataItems) as DynamicDataItem;
                    // The first row for an item sets its original values; later rows update them.
                    if (!item.IsDataAvailable)
                    {
                        item.InitializeOriginalPropertyValues(row);
                    }
                    else
                    {
                        item.UpdatePropertyValues(row);
                    }
                    // The same instance is both old and new item, so bound views re-read this
                    // index without a change of identity.
                    var notifyArgsItem = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, item, index);
                    this.RaiseCollectionChanged(notifyArgsItem);
                }
            }
			
		}
		#endregion //OnUnderlyingDataSource_RangeActualized

		#region OnUnderlyingDataSource_SchemaChanged
		private void OnUnderlyingDataSource_SchemaChanged(object sender, DataSourceSchemaChangedEventArgs args)
		{
            //Check properties requested
            this.UnderlyingVirtualDataSource.PropertiesRequested = null;
            var schema = args.Schema;
            var propNames = new List<string>();
            var propTypes = new List<Type>();
            // With no FieldsRequested all schema properties are used. Otherwise the requested
            // names are kept in their own order and names missing from the schema are dropped.
            // Example: schema [A,B,C] and FieldsRequested [C,X,A] give [C,A].
            if (FieldsRequested == null || FieldsRequested.Length == 0)
            {
                propNames.AddRange(schema.PropertyNames);
                propTypes.AddRange(schema.PropertyTypes.Select(t => DataSourceSchemaPropertyTypeMapper.MapToFrameworkType(t)));
            }
            else
            {
                for (int i = 0; i < FieldsRequested.Length; i++)
                {
                    var requestedProp = FieldsRequested[i];
                    for (int j = 0; j < schema.PropertyNames.Length; j++)
                    {
                        if (schema.PropertyNames[j] == requestedProp)
                        {
                            propNames.Add(requestedProp);
                            propTypes.Add(DataSourceSchemaPropertyTypeMapper.MapToFrameworkType(schema.PropertyTypes[j]));
                            break;
                        }
                    }
                }
            }

            var requestedFields = new List<String>(); //array to hold valid requested fields for paging-adapter source
            var schemaConsumer = this.CurrentConsumer;
            var requestedFieldsAndTypes = schemaConsumer != null ? schemaConsumer.GetRequestedFieldNamesAndTypes() : null;
            // The consumer's list is matched on name and mapped type against the names chosen
            // above, in the consumer's order. If nothing matches, PropertiesRequested stays null.
            if (requestedFieldsAndTypes != null && requestedFieldsAndTypes.Count > 0)
            {
                //Generate list of fields (and types) that were requested by the consumer (eg. grid), in addition 
                //to the fields which were specified on the paging adapter
                for (int i = 0; i < requestedFieldsAndTypes.Count; i++)
                {
                    var requestedField = requestedFieldsAndTypes[i];
                    for (int j = 0; j < propNames.Count; j++)
                    {
                        var actualField = propNames[j];
                        var actualFieldType = propTypes[j];
                        if (actualField == requestedField.Item1 && actualFieldType == requestedField.Item2)
                        {
                            requestedFields.Add(actualField);
                            break;
                        }
                    }
                }
                if (requestedFields.Count > 0)
                    this.UnderlyingVirtualDataSource.PropertiesRequested = requestedFields.ToArray();
            }
            else if (propNames.Count < args.Schema.PropertyNames.Length)
            {
                this.UnderlyingVirtualDataSource.PropertiesRequested = propNames.ToArray();
            }
            


            // done with the changes              
            _underlyingVirtualDataSource.DeferAutoRefresh = false;

			// Runs the schema check and count sync; the item context is built from the
			// PropertiesRequested set above.
			this.OnUnderlyingDataSource_Ready();
		}
		#endregion //OnUnderlyingDataSource_SchemaChanged

		#region OnUnderlyingDataSource_SetItem
		internal virtual void OnUnderlyingDataSource_SetItem(int index, object oldItem, object newItem)
		{
		}
		#endregion //OnUnderlyingDataSource_SetItem	

		#region OnUnderlyingDataSource_ClearItems
		internal virtual void OnUnderlyingDataSource_ClearItems()
		{
			// A clear from the underlying source discards every cached item.
			this.ResetCachedData();
        }
		#endregion //OnUnderlyingDataSource_ClearItems

		#region OnUnderlyingDataSource_InsertItem
		internal virtual void OnUnderlyingDataSource_InsertItem(int index, object newItem)
		{
        }
		#endregion //OnUnderlyingDataSource_InsertItem	

		#region OnUnderlyingDataSource_RemoveItem
		internal virtual void OnUnderlyingDataSource_RemoveItem(int index, object oldItem)
		{
		}
		#endregion //OnUnderlyingDataSource_RemoveItem	

		#region OnUnderlyingDataSource_SetItems
		internal virtual void OnUnderlyingDataSource_SetItems(int startingIndex, IList oldItems, IList newItems)
		{
		}
		#endregion //OnUnderlyingDataSource_SetItems	

		#region OnUnderlyingDataSource_InsertItems
		internal virtual void OnUnderlyingDataSource_InsertItems(int startingIndex, IList newItems)
		{
		}
		#endregion //OnUnderlyingDataSource_InsertItems	

		#region OnUnderlyingDataSource_RemoveItems
		internal virtual void OnUnderlyingDataSource_RemoveItems(int startingIndex, IList oldItems)
		{
		}
		#endregion //OnUnderlyingDataSource_RemoveItems	
        
        #endregion //Internal

        #endregion //Methods

        #region ICollectionView Members

		#region ICollectionView private members

		bool ICollectionView.CanFilter
		{
			get { return CanFilter; }
		}

		bool ICollectionView.CanGroup
		{
			get { return CanGroup; }
		}


		bool ICollectionView.CanSort
		{
			get { return CanSort; }
		}

		//16175
		CultureInfo ICollectionView.Culture
		{
			get
			{
				return _culture;
			}
			set
			{
				_culture = value;
			}
		}


		object ICollectionView.CurrentItem
		{
			get
			{
				// Every currency getter throws while a refresh is deferred.
				this.VerifyRefreshNotDeferred();

				return _currentItem;
			}
		}
		int ICollectionView.CurrentPosition
		{
			get
			{
				this.VerifyRefreshNotDeferred();

				return _currentPosition;
			}
		}

		Predicate<object> ICollectionView.Filter
		{
			get
			{
				return _currentFilterPredicate;
			}
			set
			{
				_currentFilterPredicate = value;
			}
		}


		ObservableCollection<GroupDescription> ICollectionView.GroupDescriptions
		{
			get { throw new NotImplementedException(); }
		}

		ReadOnlyObservableCollection<object> ICollectionView.Groups
		{
			get { throw new NotImplementedException(); }
		}


		bool ICollectionView.IsCurrentAfterLast
		{
			get
			{
				this.VerifyRefreshNotDeferred();

				return _isCurrentAfterLast;
			}
		}

		bool ICollectionView.IsCurrentBeforeFirst
		{
			get
			{
				this.VerifyRefreshNotDeferred();

				return _isCurrentBeforeFirst;
			}
		}


		bool ICollectionView.IsEmpty
		{
			// Based on the sparse array length, not on Count, so reading it does not sync with the
			// underlying source.
			get { return this.DataItems.Count < 1; }
		}


		System.ComponentModel.SortDescriptionCollection ICollectionView.SortDescriptions
		{
			get
			{
				if (_sortDescriptions == null)
				{
					// Created lazily and watched, so every edit to the sort collection is copied
					// to the underlying source, or deferred.
					_sortDescriptions = new System.ComponentModel.SortDescriptionCollection();
					((INotifyCollectionChanged)_sortDescriptions).CollectionChanged += this.OnSortDescriptionsCollectionChanged;
				}

				return _sortDescriptions;
			}
		}


		IEnumerable ICollectionView.SourceCollection
		{
			get { return this; }
		}

		#endregion ICollectionView private members

		bool ICollectionView.Contains(object item)
		{
			this.VerifyRefreshNotDeferred();

			return this.DataItems.IndexOf(item) >= 0;
		}

		IDisposable ICollectionView.DeferRefresh()
		{
			// The returned helper must be disposed to end this deferral; until it is, currency
			// reads and moves throw.
			_collectionViewRefreshDeferCount++;

			return new DeferCollectionViewRefreshHelper(this);
		}

		bool ICollectionView.MoveCurrentTo(object item)
		{
			int index = DataItems.IndexOf(item);
			// An item that is not found moves currency to before-first and returns false.
			if (index >= 0)
			{
				return ((ICollectionView)this).MoveCurrentToPosition(index);
			}
			else
			{
				((ICollectionView)this).MoveCurrentToPosition(-1);
				return false;
			}
		}

		bool ICollectionView.MoveCurrentToFirst()
		{
			this.VerifyRefreshNotDeferred();

			// The placeholder offsets apply only when NewItemPlaceholderPosition is not None; in
			// this class it reports None. Example: an empty view passes 0, which is allowed up to
			// Count, and ends with position -1 and both flags set.
			int position = 0;
			if (this is IEditableCollectionView)
			{
                if (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning)
					position = 1;
			}

			return ((ICollectionView)this).MoveCurrentToPosition(position);
		}

		bool ICollectionView.MoveCurrentToLast()
		{
			this.VerifyRefreshNotDeferred();

			// An empty view gives -1, which moves to before-first.
			int position = this.Count - 1;

			if (this is IEditableCollectionView)
			{
                if (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd)
					position--;
			}

			return ((ICollectionView)this).MoveCurrentToPosition(position);
		}

		bool ICollectionView.MoveCurrentToNext()
		{
			this.VerifyRefreshNotDeferred();

			int newPos = this.CurrentPosition + 1;
			int count = this.Count;

			if (this is IEditableCollectionView)
			{
				if (newPos == 0)
				{
                    if (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning)
						newPos = 1;
				}

				if (newPos == count - 1)
				{
                    if (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd)
						newPos = count;
				}
			}

			// The new position may equal Count, which moves to after-last; beyond that the method
			// returns false without moving.
			return newPos <= count ?
				((ICollectionView)this).MoveCurrentToPosition(newPos) :
				false;

		}

		bool ICollectionView.MoveCurrentToPosition(int position)
		{
			this.VerifyRefreshNotDeferred();

			// Valid positions run from -1 (before-first) to Count (after-last); anything else
			// throws.
			if (position < -1 || position > Count)
				throw new System.ArgumentOutOfRangeException("position");

			if (this is IEditableCollectionView)
			{
				if ((position == 0) && (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning) ||
					(position == Count - 1) && (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd))
				{
					return this.IsCurrentInView;
				}
			}

			// Nothing is raised when the position is unchanged and the current item still matches
			// it. Otherwise a cancel from CurrentChanging leaves currency where it was.
			if (position != CurrentPosition || !this.IsCurrentInSync)
			{
				if (this.GetIsOkToChangeCurrent())
				{
					MoveCurrentToPositionPrivate(position);

					this.OnCurrentChanged();
				}
			}

			// True only when the final position holds an item.
			return this.IsCurrentInView;
		}

		bool ICollectionView.MoveCurrentToPrevious()
		{
			this.VerifyRefreshNotDeferred();

			int newPos = this.CurrentPosition - 1;
			int count = this.Count;

			if (this is IEditableCollectionView)
			{
				if (newPos == count - 1)
				{
                    if (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtEnd)
						newPos = count - 2;
				}

				if (newPos == 0)
				{
                    if (((IEditableCollectionView)this).NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning)
						newPos = -1;
				}
			}

			// Moving back from the first item goes to -1, before-first; going below -1 returns
			// false.
			return newPos >= -1 ?
				((ICollectionView)this).MoveCurrentToPosition(newPos) :
				false;
		}

		void ICollectionView.Refresh()
		{
			// Only replays work held back by a deferral; it does not re-query the underlying
			// source.
			this.RefreshPrivate();
		}
		#endregion

		#region IEditableCollectionView Members

		#region IEditableCollectionView private members

		bool IEditableCollectionView.CanAddNew
		{
			get { return false; }
		}

		bool IEditableCollectionView.CanCancelEdit
		{
			get { return false; }
		}

		bool IEditableCollectionView.CanRemove
		{
			get { return false; }
		}


		object IEditableCollectionView.CurrentAddItem
		{
			get { return null; }
		}

		object IEditableCollectionView.CurrentEditItem
		{
			get { return null; }
		}


		bool IEditableCollectionView.IsAddingNew
		{
			get { return false; }
		}

		bool IEditableCollectionView.IsEditingItem
		{
			get { return false; }
		}


		NewItemPlaceholderPosition IEditableCollectionView.NewItemPlaceholderPosition
		{
			get { return NewItemPlaceholderPosition.None; }

			set
			{
				throw new NotImplementedException();
			}
		}


		#endregion IEditableCollectionView private members


		object IEditableCollectionView.AddNew()
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.CancelEdit()
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.CancelNew()
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.CommitEdit()
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.CommitNew()
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.EditItem(object item)
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.Remove(object item)
		{
			throw new NotImplementedException();
		}

		void IEditableCollectionView.RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		#endregion

        #region Events

		/// <summary>
        ///		Event raised when the collection has changed.
        /// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;


		/// <summary>
        ///	Event raised after the current has changed.
        /// </summary>
		public event EventHandler CurrentChanged;


		/// <summary>
        ///	Event raised when the current is changing.
        /// </summary>
		public event CurrentChangingEventHandler CurrentChanging;
		#endregion // Events

        #region Properties

        #region Public

		#region Count
		/// <summary>
		///	Gets the virtual count of the underlying data source.
		/// </summary>
		public int Count
		{
			get { return this.GetResolvedCount(); }
		}
		#endregion //Count	
    
		#endregion //Public

        #endregion //Properties

        #region Methods

        #region Public

		#region GetItemAt
		/// <summary>
		///	Gets the item at the specified position.
		/// </summary>
		/// <param name="index"></param>
		public object GetItemAt(int index)
		{
			// Reading the count first syncs the array, so every index below Count has a slot.
			// Indexes at or past Count throw.
			int count = this.GetResolvedCount();

			if (index >= count)
				throw new InvalidOperationException("Index out of bounds");

            var dynamicDataItem = this.DataItems.GetItem(index, this.DataItems) as DynamicDataItem;
            
            if (dynamicDataItem != null)
			{
                // Besides returning the item, each read with a live consumer moves the underlying visible window: from
                // the consumer's first visible index to 30 past this index, clamped to the last
                // item. Example: index 10 with Count 1000 gives 40; index 100 with Count 110 gives
                // 109.
                var consumer = this.CurrentConsumer;
                if (consumer != null)
                {
                    var firstIndex = consumer.GetFirstVisibleIndex();
                    var lastIndex = Math.Min(this.Count - 1, index + 30);
                    _underlyingVirtualDataSource.FirstVisibleIndexRequested = firstIndex;
                    _underlyingVirtualDataSource.LastVisibleIndexRequested = lastIndex;
                }
			}
			else
				return null;

            return dynamicDataItem;
		}
		#endregion GetItemAt

		#region IndexOf
		/// <summary>
		///	Gets the index of the specified item.
		/// </summary>
		/// <param name="item">Specified item</param>
		public int IndexOf(object item)
		{
			// Returns -1 until the status is Ready.
			if (_currentStatus != AsyncPagingDataSourceStatus.Ready)
				return -1;

			return this.DataItems.IndexOf(item);
		}
		#endregion //IndexOf	
    
		#endregion //Public

        #region Explicit Interface Members

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
            // Enumerates through the sparse array, which is passed in as its own source.
            return this.DataItems.GetEnumerator(this.DataItems);
		}

		#endregion

		#region ITypedList Members

		string System.ComponentModel.ITypedList.GetListName(System.ComponentModel.PropertyDescriptor[] listAccessors)
		{
			return null;
		}

		System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ITypedList.GetItemProperties(System.ComponentModel.PropertyDescriptor[] listAccessors)
		{
			// The context exists once a schema has been applied, and Ready is set only then.
			if (_currentStatus == AsyncPagingDataSourceStatus.Ready)
				return _dynamicDataItemContext.PropertyDescriptors;
			else
				// This was originally returning null but that may cause confusion
				// if the user hasn't traditionally received an exception.
				throw new InvalidOperationException("Cannot supply PropertyDescriptors until datasource is ready!");
		}

		#endregion

        #region IAsyncPagingDataSource Members

		AsyncPagingDataSourceStatus IAsyncPagingDataSource.Status
		{
			get { return _currentStatus; }
		}


		bool IAsyncPagingDataSource.RegisterConsumer(IAsyncPagingDataSourceConsumer consumerToRegister)
		{
			// Only one consumer at a time. A second registration throws until the first is
			// unregistered.
			if (_currentConsumer == null)
			{
				_currentConsumer = new WeakReference(consumerToRegister);
				this.OnConsumerRegistered();
				return true;
			}
			else
			{
				throw new InvalidOperationException("There is already a DataPresenter registered as a consumer. This data source cannot be used simultaneously by multiple DataPresenters.");
			}
		}

		bool IAsyncPagingDataSource.UnregisterConsumer(IAsyncPagingDataSourceConsumer consumerToUnregister)
		{
			CoreUtilities.ValidateNotNull(consumerToUnregister, "consumerToUnregister");

			// Matches by reference against the weak target; a collected target or another consumer
			// returns false.
			if (_currentConsumer != null && _currentConsumer.Target == consumerToUnregister)
			{
				_currentConsumer = null;
				this.OnConsumerUnregistered();
				return true;
			}
			else
			{
				return false;
			}
		}

		void IAsyncPagingDataSource.OnFilterCriteriaChanged(IEnumerable<Tuple<string, Type, ConditionGroup>> filterCriteria, LogicalOperator overallLogicalOperator)
		{
			this.OnFilterCriteriaChanged(filterCriteria, overallLogicalOperator);
		}

		bool IAsyncPagingDataSource.GetIsSpecialFilterOperandSupported(SpecialFilterOperandBase specialFilterOperand)
		{
            // Relative date, month and quarter operands are supported; any other special operand
            // is reported as unsupported.
            var dateOperand = specialFilterOperand as SpecialFilterOperandFactory.RelativeDateOperand;
            if (dateOperand != null)
                return true;

            var monthOp = specialFilterOperand as SpecialFilterOperandFactory.MonthOperand;
            if (monthOp != null)
                return true;

            var quarterOp = specialFilterOperand as SpecialFilterOperandFactory.QuarterOperand;
            if (quarterOp != null)
                return true;

			return false;
		}

		ComparisonOperatorFlags IAsyncPagingDataSource.GetSupportedComparisonOperators()
		{
            // Comparison, starts-with, ends-with and match operators and their negations are
            // advertised. Any operator not listed here is reported as unsupported.
            return ComparisonOperatorFlags.Equals | ComparisonOperatorFlags.NotEqual | ComparisonOperatorFlags.GreaterThanOrEqualTo |
                ComparisonOperatorFlags.GreaterThan | ComparisonOperatorFlags.LessThan | ComparisonOperatorFlags.LessThanOrEqualTo |
                ComparisonOperatorFlags.EndsWith | ComparisonOperatorFlags.DoesNotEndWith | ComparisonOperatorFlags.StartsWith |
                ComparisonOperatorFlags.DoesNotStartWith | ComparisonOperatorFlags.Matches | ComparisonOperatorFlags.DoesNotMatch;
		}

		bool IAsyncPagingDataSource.IsDistinctValuesSupported
		{
			get { return IsDistinctValuesSupported; }
		}

		#endregion //IAsyncPagingDataSource Members

        #endregion Explicit Interface Members

        #endregion //Methods

        #region Nested Classes

        #region DeferCollectionViewRefreshHelper
        private class DeferCollectionViewRefreshHelper : IDisposable
		{
			private AsyncPagingDataSourceBase _asyncPagingDataSourceBase;

			internal DeferCollectionViewRefreshHelper(AsyncPagingDataSourceBase asyncPagingDataSourceBase)
			{
				_asyncPagingDataSourceBase = asyncPagingDataSourceBase;
			}


			public void Dispose()
			{
				// The reference is dropped after the first call, so disposing twice ends only one
				// deferral.
				if (_asyncPagingDataSourceBase != null)
				{
					_asyncPagingDataSourceBase.EndDeferCollectionViewRefresh();
					_asyncPagingDataSourceBase = null;
				}
			}
		}

		#endregion //DeferCollectionViewRefreshHelper

		#region EventMonitor
		/// <summary>
		/// A one-level re-entry flag. Enter succeeds only when not already entered, and Dispose
		/// releases it.
		/// </summary>
		private class EventMonitor : IDisposable
		{
			private bool _entered;


			internal EventMonitor()
			{
			}


			internal bool Busy
			{
				get { return _entered; }
			}


			internal bool Enter()
			{
				if (_entered)
					return false;

				_entered = true;
				return true;
			}


			void IDisposable.Dispose()
			{
				_entered = false;
				GC.SuppressFinalize(this);
			}
		}

		#endregion //EventMonitor

        #endregion Nested Classes

		#region Member Variables

		private VirtualDataSource _underlyingVirtualDataSource;
		private DynamicDataItemContext _dynamicDataItemContext;
		private IDataSourceSchema _currentSchema;
		private AsyncPagingDataSourceStatus _currentStatus;

		// It might be possible to have a reference to the 'datapresenter' as the consumer
		// but a normal reference can cause a memory leak in this scenario.
		private WeakReference _currentConsumer;

		// The _currentXXX properties should be used instead of accessing the _dataItems member directly.
		private int _currentPosition;

		private AsyncPagingDataSourceSparseArray _dataItems;
		private System.ComponentModel.SortDescriptionCollection _sortDescriptions;
		/// <summary>
		/// Count of open DeferRefresh helpers; greater than zero means a refresh is deferred.
		/// </summary>
		private int _collectionViewRefreshDeferCount;
		/// <summary>
		/// The three WhileDeferred flags record work postponed during a deferral. RefreshPrivate
		/// replays and clears them.
		/// </summary>
		private bool _sortDescriptionsChangedWhileDeferred;
		private bool _resetCachedDataReceivedWhileDeferred;
		private bool _needsRefresh;
		private bool _isCurrentBeforeFirst;
		private bool _isCurrentAfterLast;
		private object _currentItem;
		private CultureInfo _culture; //16175
		private EventMonitor _currentChangedMonitor;
		private Predicate<object> _currentFilterPredicate;
		private bool _filterCriteriaChangedWhileDeferred;
		private IEnumerable<Tuple<string, Type, ConditionGroup>> _filterCriteria;
		private LogicalOperator _filterCriteriaOverallLogicalOperator;
		/// <summary>
		/// Set by each filter change and cleared by the next range notification after it has reset
		/// the cache.
		/// </summary>
		private bool _filterCriteriaChangedSinceLastRangeActualized;
		/// <summary>
		/// Environment.TickCount of the latest deferred filter change; 0 means no debounced change
		/// is pending.
		/// </summary>
		private int _lastFilterCriteriaChangedTickCount;
		private DispatcherTimer _filterProcessDelayTimer;
		/// <summary>
		/// Both values are in milliseconds: the quiet period required before filter criteria are
		/// sent, and the timer period that checks it.
		/// </summary>
		private const double FILTER_PROCESS_DELAY = 500;
		private const double FILTER_TIMER_INTERVAL = 500;

		#endregion //Member Variables

		#region Static
		/// <summary>
		/// Private target of the constructor's one-way binding to the underlying ActualCount. Its
		/// change callback is the only place a count change clears the cache.
		/// </summary>
		private static readonly DependencyProperty UnderlyingDataSourceActualCountProperty = DependencyProperty.Register("UnderlyingDataSourceActualCount",
			typeof(int), typeof(AsyncPagingDataSourceBase), new PropertyMetadata(0, (sender, e) =>
					((AsyncPagingDataSourceBase)sender).OnUnderlyingDataSourceActualCountChanged(Convert.ToInt32(e.OldValue), Convert.ToInt32(e.NewValue))));
		#endregion
	}
}
