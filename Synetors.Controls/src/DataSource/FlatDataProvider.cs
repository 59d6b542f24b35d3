using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;
using Synetors.Controls.DataSource;

using System.ComponentModel;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// An IDataSourceDataProvider which generates a flattened form of its input IDataSource object based on the rows arrangement.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class FlatDataProvider : DependencyObject, IDataSourceLocalDataProvider, ISupportsDataChangeNotifications, IDataSourceSupportsCount, IDataSourceSupportsIndexedAccess, IDataSourceClonableDataProvider, INotifyPropertyChanged
    {
        private IDataSourceLocalDataProvider _internalProvider = new DataSourceLocalDataProvider();
        private IDataSourceLocalDataProvider _internalProviderReadOnly;
        private IDataSourceLocalDataProvider _internalProviderWrite;
        private IDataSourceLocalDataProvider _internalProviderExternalWrite;

        internal const string TargetDataSourcePropertyName = "TargetDataSource";
        private IDataSource _targetDataSource;
        internal const string RightDataSourcePropertyName = "RightDataSource";
        private IDataSource _rightDataSource;
        internal const string BroadcastChangesToRightDataSourcePropertyName = "BroadcastChangesToRightDataSource";
        private bool _broadcastChangesToRightDataSource;
        private string _leftJoinProperty;
        internal const string LeftJoinPropertyPropertyName = "LeftJoinProperty";
        private string _rightJoinProperty;
        internal const string RightJoinPropertyPropertyName = "RightJoinProperty";
        internal const string JoinTypePropertyName = "JoinType";
        private FlatDataProviderJoinType _joinType = FlatDataProviderJoinType.Left;
        private FlatDataProviderJoinCollisionType _joinCollisionType;
        internal const string JoinCollisionTypePropertyName = "JoinCollisionType";
        private string _schemaHints;
        internal const string SchemaHintsPropertyName = "SchemaHints";

        internal const string ItemsSourcePropertyName = "ItemsSource";
        private bool _requiresDataRefresh = true;

        internal const string DeferAutoRefreshPropertyName = "DeferAutoRefresh";
        internal bool _autoRefreshQueued;

        private object[] _flattenedArray=null;

        public event DataSourceDataProviderSchemaChangedHandler SchemaChanged;

        /// <summary>
        /// Creates an instance
        /// </summary>
        public FlatDataProvider()
        {
            // All three access paths point at the same internal provider. The separate fields only
            // let reads, internal writes and caller writes be redirected independently.
            _internalProviderReadOnly = _internalProvider;
            _internalProviderWrite = _internalProvider;
            _internalProviderExternalWrite = _internalProvider;

            // The internal provider's schema events are re-raised with this object as the sender.
            this._internalProviderWrite.SchemaChanged += new DataSourceDataProviderSchemaChangedHandler(_internalProvider_SchemaChanged);
            // Any change to sorting, grouping, summaries or filters marks the data dirty. It does
            // not queue a refresh by itself.
            _internalProviderWrite.SortDescriptions.AddListener(OnSortDescriptionsCollectionChanged);
            _internalProviderWrite.GroupDescriptions.AddListener(OnGroupDescriptionsCollectionChanged);
            _internalProviderWrite.SummaryDescriptions.AddListener(OnSummaryDescriptionsCollectionChanged);
            _internalProviderWrite.FilterExpressions.AddListener(OnFilterExpressionsCollectionChanged);
        }

        /// <summary>
        /// This is a clone method which is required by this design time
        /// </summary>
        /// <returns></returns>
        public virtual IDataSourceDataProvider Clone()
        {
            // The clone copies settings and descriptions but not event subscribers or the
            // flattened result. The data sources are cloned so that the copy does not install its
            // notifier on the same instances.
            FlatDataProvider adp = new FlatDataProvider();

            adp.DeferAutoRefresh = this.DeferAutoRefresh;
            adp.ExecutionContext = this.ExecutionContext;
            // This assignment passes the same enumerable reference to the clone rather than a
            // copy.
            adp.ItemsSource = this.ItemsSource;
            adp.PropertiesRequested = this.PropertiesRequested;
            adp.SchemaHints = this.SchemaHints;
            adp.SummaryScope = this.SummaryScope;
            adp.LeftJoinProperty = LeftJoinProperty;
            adp.RightJoinProperty = RightJoinProperty;
            adp.JoinCollisionType = JoinCollisionType;
            adp.JoinType = JoinType;

            if (this.TargetDataSource != null)
            {
                adp.TargetDataSource = this.TargetDataSource.Clone();
            }

            if (this.RightDataSource != null)
            {
                adp.RightDataSource = this.RightDataSource.Clone();
            }

            for (int i = 0; i < GroupDescriptions.All.Count; i++)
            {
                adp.GroupDescriptions.Add(GroupDescriptions.All[i]);
            }
            for (int i = 0; i < SortDescriptions.All.Count; i++)
            {
                adp.SortDescriptions.Add(SortDescriptions.All[i]);
            }
            for (int i = 0; i < FilterExpressions.All.Count; i++)
            {
                adp.FilterExpressions.Add(FilterExpressions.All[i]);
            }
            for (int i = 0; i < this.SummaryDescriptions.All.Count; i++)
            {
                adp.SummaryDescriptions.Add(this.SummaryDescriptions.All[i]);
            }

            return adp;
        }

        [Unowned]
        private void OnFilterExpressionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _requiresDataRefresh = true;
        }

        [Unowned]
        private void OnSummaryDescriptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _requiresDataRefresh = true;
        }

        [Unowned]
        private void OnGroupDescriptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _requiresDataRefresh = true;
        }

        [Unowned]
        private void OnSortDescriptionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _requiresDataRefresh = true;
        }

        [Weak]
        private void _internalProvider_SchemaChanged(object sender, DataSourceDataProviderSchemaChangedEventArgs args)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the check and the call cannot null it out.
            DataSourceDataProviderSchemaChangedHandler temp = this.SchemaChanged;
            if (temp != null)
            {
                temp(this, args);
            }
        }

        /// <summary>
        /// The IDataSource to be flattened
        /// </summary>
        public IDataSource TargetDataSource
        {
            get { return _targetDataSource; }
            set
            {
                IDataSource oldValue = _targetDataSource;
                _targetDataSource = value;

                // Setting the same instance again raises nothing, so the notifier is not rewrapped
                // and no refresh is queued.
                if (oldValue != _targetDataSource)
                    OnPropertyChanged(TargetDataSourcePropertyName, oldValue, _targetDataSource);
            }
        }

        /// <summary>
        /// The IDataSource to be joined to the TargetDataSource
        /// </summary>
        public IDataSource RightDataSource
        {
            get { return _rightDataSource; }
            set
            {
                IDataSource oldValue = _rightDataSource;
                _rightDataSource = value;

                if (oldValue != _rightDataSource)
                    OnPropertyChanged(RightDataSourcePropertyName, oldValue, _rightDataSource);
            }
        }

        /// <summary>
        /// A flag which controls whether changes to the source of this object are forwarded on the right data source
        /// </summary>
        public bool BroadcastChangesToRightDataSource
        {
            get { return _broadcastChangesToRightDataSource; }
            set
            {
                bool oldValue = _broadcastChangesToRightDataSource;
                _broadcastChangesToRightDataSource = value;

                if (oldValue != _broadcastChangesToRightDataSource)
                    OnPropertyChanged(BroadcastChangesToRightDataSourcePropertyName, oldValue, _broadcastChangesToRightDataSource);
            }
        }

        /// <summary>
        /// The property on the target data source to join against when a right data source is set
        /// </summary>
        public string LeftJoinProperty
        {
            get { return _leftJoinProperty; }
            set
            {
                string oldValue = _leftJoinProperty;
                _leftJoinProperty = value;

                if (oldValue != _leftJoinProperty)
                    OnPropertyChanged(LeftJoinPropertyPropertyName, oldValue, _leftJoinProperty);
            }
        }

        /// <summary>
        /// The property on the right data source to join against when a right data source is set
        /// </summary>
        public string RightJoinProperty
        {
            get { return _rightJoinProperty; }
            set
            {
                string oldValue = _rightJoinProperty;
                _rightJoinProperty = value;

                if (oldValue != _rightJoinProperty)
                    OnPropertyChanged(RightJoinPropertyPropertyName, oldValue, _rightJoinProperty);
            }
        }

        /// <summary>
        /// The type of join to perform when merging two data sets on a join operationd
        /// </summary>
        public FlatDataProviderJoinType JoinType
        {
            get { return _joinType; }
            set
            {
                FlatDataProviderJoinType oldValue = _joinType;
                _joinType = value;

                if (oldValue != _joinType)
                    OnPropertyChanged(JoinTypePropertyName, oldValue, _joinType);
            }
        }

        /// <summary>
        /// When items being joined cause a collision when being added to the resulting object on a property,
        /// this setting determines the priority.
        /// </summary>
        public FlatDataProviderJoinCollisionType JoinCollisionType
        {
            get { return _joinCollisionType; }
            set
            {
                FlatDataProviderJoinCollisionType oldValue = _joinCollisionType;
                _joinCollisionType = value;

                if (oldValue != _joinCollisionType)
                    OnPropertyChanged(JoinCollisionTypePropertyName, oldValue, _joinCollisionType);
            }
        }

        /// <summary>
        /// Gets or sets the value that hints what type of data source interpretation to use when building its schema.
        /// </summary>
        public string SchemaHints
        {
            get { return _schemaHints; }
            set
            {
                string oldValue = _schemaHints;
                _schemaHints = value;

                if (oldValue != _schemaHints)
                    OnPropertyChanged(SchemaHintsPropertyName, oldValue, _schemaHints);
            }
        }

        /// <summary>
        /// Returns the current fully realized schema, which may have been automicatlly built if one was not explicity specified.
        /// </summary>
        public IDataSourceSchema ActualSchema
        {
            get
            {
                return this._internalProviderReadOnly.ActualSchema;
            }
        }

        /// <summary>
        /// Provides access to the current execution context of this IValueDataSource object.
        /// </summary>
        public IDataSourceExecutionContext ExecutionContext
        {
            get
            {
                return _internalProviderReadOnly.ExecutionContext;
            }
            set
            {
                _internalProviderExternalWrite.ExecutionContext = value;
            }
        }

        /// <summary>
        /// Provides access to an update notification object which can be notified when actual changes occur on this provider object.
        /// </summary>
        public IDataSourceDataProviderUpdateNotifier UpdateNotifier
        {
            get
            {
                return _internalProviderReadOnly.UpdateNotifier;
            }
            set
            {
                _internalProviderExternalWrite.UpdateNotifier = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection used to generate the content of the data source.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(FlatDataProvider),
            new PropertyMetadata(null, (sender, e) =>
            {
                ((FlatDataProvider)sender).OnPropertyChanged(
                    ItemsSourcePropertyName,
                    e.OldValue,
                    e.NewValue);
            }));

        /// <summary>
        /// Gets or sets a value indicating if auto-refresh caused by timeouts and role renedering pressure is deferred.
        /// </summary>
        public bool DeferAutoRefresh
        {
            get { return (bool)GetValue(DeferAutoRefreshProperty); }
            set { SetValue(DeferAutoRefreshProperty, value); }
        }
        /// <summary>
        /// Identifies the DeferAutoRefresh dependency property.
        /// </summary>
        public static readonly DependencyProperty DeferAutoRefreshProperty =
            DependencyProperty.Register("DeferAutoRefresh", typeof(bool), typeof(FlatDataProvider),
            new PropertyMetadata(false, (sender, e) =>
            {
                ((FlatDataProvider)sender).OnPropertyChanged(
                    DeferAutoRefreshPropertyName,
                    e.OldValue,
                    e.NewValue);
            }));


        /// <summary>
        /// Gets a value indicating whether or not sorting is supported by the current configuration.
        /// </summary>
        public bool IsSortingSupported
        {
            get
            {
                return _internalProviderReadOnly.IsSortingSupported;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not grouping is supported by the current configuration.
        /// </summary>
        public bool IsGroupingSupported
        {
            get
            {
                return _internalProviderReadOnly.IsGroupingSupported;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not filtering is supported by the current configuration.
        /// </summary>
        public bool IsFilteringSupported
        {
            get
            {
                return _internalProviderReadOnly.IsFilteringSupported;
            }
        }

        /// <summary>
        /// Gets a collection of SortDescriptions, which describe the sort operation performed on the data.
        /// </summary>
        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return _internalProviderReadOnly.SortDescriptions;
            }
        }

        /// <summary>
        /// Gets a collection of SortDescriptions, which describe the grouping operation performed on the data.
        /// </summary>
        public SortDescriptionCollection GroupDescriptions
        {
            get
            {
                return _internalProviderReadOnly.GroupDescriptions;
            }
        }

        /// <summary>
        /// Gets a collection of SummaryDescriptions, which describe the summaring operation performed on a portion of the data.
        /// </summary>
        public SummaryDescriptionCollection SummaryDescriptions
        {
            get
            {
                return _internalProviderReadOnly.SummaryDescriptions;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating what summary scope should be perforemd.
        /// </summary>
        public DataSourceSummaryScope SummaryScope
        {
            get
            {
                return _internalProviderReadOnly.SummaryScope;
            }
            set
            {
                _internalProviderWrite.SummaryScope = value;
            }
        }

        /// <summary>
        /// Gets a collection of FilterExpressions, which describe the filtering operation performed on the data.
        /// </summary>
        public FilterExpressionCollection FilterExpressions
        {
            get
            {
                return _internalProviderReadOnly.FilterExpressions;
            }
        }

        /// <summary>
        /// A request that all the items from this data provider must expose the following properties.
        /// </summary>
        public string[] PropertiesRequested
        {
            get
            {
                return _internalProviderReadOnly.PropertiesRequested;
            }
            set
            {
                _internalProviderWrite.PropertiesRequested = value;
            }
        }

        /// <summary>
        /// A manual schema hint, which indicates when the provider should not require a true scan of it's source data in order to generate its ActualSchema.
        /// </summary>
        public string[] SchemaIncludedProperties
        {
            get
            {
                return _internalProviderReadOnly.SchemaIncludedProperties;
            }
            set
            {
                _internalProviderWrite.SchemaIncludedProperties = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this local provider will notify changes using source item indexes, or its own local provided item indexes.
        /// </summary>
        public bool NotifyUsingSourceIndexes
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether an implementation will ever call IndexOfItem
        /// </summary>
        public bool IsItemIndexLookupSupported
        {
            get { return _internalProviderReadOnly.IsItemIndexLookupSupported; }
        }

        /// <summary>
        /// Gets a value indicating whether an implementation will ever call IndexOfKey
        /// </summary>
        public bool IsKeyIndexLookupSupported
        {
            get { return _internalProviderReadOnly.IsKeyIndexLookupSupported; }
        }

        protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            // PropertyChanged is raised before the internal reaction runs. Listeners therefore see
            // the new value before notifiers are swapped or a refresh is queued.
            PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }

        /// <summary>
        /// Called when a dependency property value is updated
        /// </summary>
        /// <param name="propertyName">The name of the property that was updated</param>
        /// <param name="oldValue">The previous value</param>
        /// <param name="newValue">The new value</param>
        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            if (propertyName == ItemsSourcePropertyName)
            {
                _internalProviderWrite.ItemsSource = (IEnumerable)newValue;
            }
            else if (propertyName == LeftJoinPropertyPropertyName || propertyName == RightJoinPropertyPropertyName || propertyName == JoinTypePropertyName || propertyName == JoinCollisionTypePropertyName)
            {
                _requiresDataRefresh = true;
                QueueAutoRefresh();
            }
            else if (propertyName == DeferAutoRefreshPropertyName)
            {
                // Turning deferral off queues a refresh for any changes made while it was on.
                // Turning it on queues nothing.
                if (!(bool)newValue)
                {
                    QueueAutoRefresh();
                }
            }
            else if (propertyName == TargetDataSourcePropertyName)
            {
                if (oldValue != null)
                {
                    IDataSource oldDS = (IDataSource)oldValue;
                    // The notifier installed on attach wraps the source's previous notifier.
                    // Restoring that previous notifier on detach leaves the old source as it was
                    // before, as long as nobody replaced the wrapper in between.
                    if (oldDS.UpdateNotifier != null && oldDS.UpdateNotifier is FlatDataProviderTargetDataSourceNotifier)
                    {
                        oldDS.UpdateNotifier = ((FlatDataProviderTargetDataSourceNotifier)oldDS.UpdateNotifier).Target;
                    }
                    oldDS.SchemaChanged -= new DataSourceSchemaChangedHandler(NewDS_SchemaChanged);
                }
                if (newValue != null)
                {
                    IDataSource newDS = (IDataSource)newValue;
                    // The internal provider adopts the target's execution context, so
                    // auto-refreshes are queued on the same context as the target.
                    this._internalProviderWrite.ExecutionContext = newDS.ExecutionContext;
                    // This wraps rather than replaces the existing notifier, so the source's
                    // previous listener still gets every notification after this provider has
                    // reacted.
                    FlatDataProviderTargetDataSourceNotifier notifier = new FlatDataProviderTargetDataSourceNotifier(this, newDS.UpdateNotifier);
                    newDS.UpdateNotifier = notifier;
                    newDS.SchemaChanged += new DataSourceSchemaChangedHandler(NewDS_SchemaChanged);
                }

                _requiresDataRefresh = true;
                QueueAutoRefresh();
            }
            else if (propertyName == RightDataSourcePropertyName)
            {
                if (oldValue != null)
                {
                    IDataSource oldDS = (IDataSource)oldValue;
                    if (oldDS.UpdateNotifier != null && oldDS.UpdateNotifier is FlatDataProviderTargetDataSourceNotifier)
                    {
                        oldDS.UpdateNotifier = ((FlatDataProviderTargetDataSourceNotifier)oldDS.UpdateNotifier).Target;
                    }
                    oldDS.SchemaChanged -= new DataSourceSchemaChangedHandler(NewDS_SchemaChanged);
                }
                if (newValue != null)
                {
                    IDataSource newDS = (IDataSource)newValue;
                    // The right source gets the same wrapper as the target, so a change on either
                    // side marks the join result dirty and queues a refresh. Its execution context
                    // is not adopted.
                    FlatDataProviderTargetDataSourceNotifier notifier = new FlatDataProviderTargetDataSourceNotifier(this, newDS.UpdateNotifier);
                    newDS.UpdateNotifier = notifier;
                    newDS.SchemaChanged += new DataSourceSchemaChangedHandler(NewDS_SchemaChanged);
                }

                _requiresDataRefresh = true;
                QueueAutoRefresh();
            }
        }

        [Unowned]
        private void NewDS_SchemaChanged(object sender, DataSourceSchemaChangedEventArgs args)
        {
            _requiresDataRefresh = true;
            QueueAutoRefresh();
        }

        /// <summary>
        /// Adds an item directly to the end of the flattened data
        /// </summary>
        /// <param name="item">The item to add, applying the property values to the data provider's schema according to the ResolveSchemaPropertyPaths rules.</param>
        public void AddItem(object item)
        {
            _internalProviderWrite.AddItem(item);
        }

        /// <summary>
        /// Queues a data refresh operation on the execution context if one is already not pending.
        /// </summary>
        public void QueueAutoRefresh()
        {
            if (this.DeferAutoRefresh)
                return;

            // This flag allows at most one refresh to be queued on the execution context at a
            // time. With no execution context nothing is queued, and the change only shows on an
            // explicit Refresh or FlushAutoRefresh.
            if (this._autoRefreshQueued)
                return;

            if (ExecutionContext != null)
            {
                _autoRefreshQueued = true;
                ExecutionContext.EnqueueAction(DoRefreshInternal);
            }
        }

        [Weak]
        internal void DoRefreshInternal()
        {
            // If the refresh was deferred after it was queued, the pending flag is dropped so that
            // the next QueueAutoRefresh can enqueue again.
            if (DeferAutoRefresh)
            {
                _autoRefreshQueued = false;
                return;
            }

            // This returns early when no queued refresh is outstanding. FlushAutoRefresh does not
            // go through this check.
            if (!_autoRefreshQueued)
                return;

            _autoRefreshQueued = false;
            RefreshInternal();
        }

        /// <summary>
        /// Unlike DoRefreshInternal, this ignores DeferAutoRefresh and the queued flag. It is still
        /// bounded by the _requiresDataRefresh check in the override.
        /// </summary>
        internal void RefreshInternal()
        {
            RefreshInternalOverride();
        }

        /// <summary>
        /// Called when the data provider refresh is being processed to actual one
        /// </summary>
        protected virtual void RefreshInternalOverride()
        {
            if (this._targetDataSource == null)
                return;

            // This flag is only set by source and join setting changes, description changes,
            // schema changes and target notifications. A refresh with nothing changed returns
            // without rebuilding. The flag is cleared before the work, so a failure during
            // flattening is not retried until something marks it dirty again.
            if (!this._requiresDataRefresh)
                return;
            this._requiresDataRefresh = false;

            // Any refresh still pending on the target is run first. Otherwise the rows read below
            // would come from a stale sorted, grouped or filtered view.
            this._targetDataSource.FlushAutoRefresh();

            if (this._targetDataSource.IsVirtual)
            {
                // 50 is the requested window when the virtual source is not a VirtualDataSource.
                // Otherwise its own page size is used, so the first refresh asks for rows 0
                // through one page.
                int vps = 50;
                if (this._targetDataSource is VirtualDataSource)
                {
                    vps = ((VirtualDataSource)this._targetDataSource).ActualPageSize;
                }
                this._targetDataSource.FirstVisibleIndexRequested = 0;
                this._targetDataSource.LastVisibleIndexRequested = vps;
            }

            object[] data = FlattenData(_targetDataSource);

            // A join only happens when all three settings are present. Otherwise the flattened
            // target alone becomes the output.
            if (RightDataSource != null && RightJoinProperty != null && LeftJoinProperty != null)
            {
                object[] rightData = FlattenData(_rightDataSource);
                _flattenedArray = data;
                data = PerformJoin(data, rightData);
            }

            // The result is pushed through the ItemsSource dependency property, which forwards it
            // to the internal provider. Assigning a new array instance always raises the change.
            ItemsSource = data;
        }

        private object[] PerformJoin(object[] data, object[] rightData)
        {
            List<object> ret = new List<object>();
            Dictionary<object, object> leftMap = GetJoinMap(data, this.TargetDataSource, false);
            Dictionary<object, object> rightMap = GetJoinMap(rightData, this.RightDataSource, true);
            FlatDataProviderJoinCollisionType retention = this.JoinCollisionType;

            switch (JoinType)
            {
                case FlatDataProviderJoinType.Join:
                    {
                        DoJoin(ret, data, leftMap, TargetDataSource, rightData, rightMap, RightDataSource, false, retention);

                        break;
                    }
                case FlatDataProviderJoinType.Left:
                    {
                        DoJoin(ret, data, leftMap, TargetDataSource, rightData, rightMap, RightDataSource, true, retention);

                        break;
                    }
                case FlatDataProviderJoinType.Right:
                    {
                        // A right join runs the same left-driven loop with the sides swapped. The
                        // collision setting is mirrored so that "left" and "right" still mean the
                        // target and the right data source, for example PreferLeft becomes
                        // PreferRight.
                        retention = FlipRetention(retention);
                        DoJoin(ret, rightData, rightMap, RightDataSource, data, leftMap, TargetDataSource, true, retention);

                        break;
                    }
            }

            return ret.ToArray();
        }

        private FlatDataProviderJoinCollisionType FlipRetention(FlatDataProviderJoinCollisionType retention)
        {
            switch (retention)
            {
                case FlatDataProviderJoinCollisionType.Auto:
                    return FlatDataProviderJoinCollisionType.Auto;

                case FlatDataProviderJoinCollisionType.LeftOnly:
                    return FlatDataProviderJoinCollisionType.RightOnly;

                case FlatDataProviderJoinCollisionType.RightOnly:
                    return FlatDataProviderJoinCollisionType.LeftOnly;

                case FlatDataProviderJoinCollisionType.PreferLeft:
                    return FlatDataProviderJoinCollisionType.PreferRight;

                case FlatDataProviderJoinCollisionType.PreferRight:
                    return FlatDataProviderJoinCollisionType.PreferLeft;
            }

            return FlatDataProviderJoinCollisionType.Auto;
        }

        private Dictionary<object, object> GetJoinMap(object[] data, IDataSource ds, bool isRight)
        {
            string joinProp = LeftJoinProperty;
            if (isRight)
                joinProp = RightJoinProperty;
            Dictionary<object, object> leftMap = new Dictionary<object, object>();
            for (int i = 0; i < data.Length; ++i)
            {
                object rowItem = data[i];
                if (rowItem != null)
                {
                    object val = ds.GetItemProperty(rowItem, joinProp);
                    // Each left row is stored under its join key, so when two rows share a key the
                    // later one replaces the earlier and only the last one can be matched. A null
                    // key is not stored, so a row with a null join value can never be matched.
                    if (val != null)
                        leftMap[val] = rowItem;
                }
            }
            return leftMap;
        }

        /// <summary>
        /// Given an item of a row from a scalar data source, create an item distinct to the record operator
        /// </summary>
        /// <returns></returns>
        public object CreateDynamicItem()
        {
            return new DictionaryDataItem<string, object>();
        }

        /// <summary>
        /// Generically sets a property on a given item object based on the IScalarRecordOperator
        /// </summary>
        /// <param name="item">The item whose property will be set</param>
        /// <param name="propertyName">The name of the property to set</param>
        /// <param name="propertyValue">The value of the property to set</param>
        public void SetDynamicItemProperty(object item, [MutableParameter] string propertyName, object propertyValue)
        {
            // A name wrapped in brackets is stored without them, for example "[Price]" is stored
            // as "Price". An empty name throws here, because index 0 does not exist.
            if (propertyName[0] == '[')
            {
                propertyName = propertyName.Substring(1, propertyName.Length - 2);
            }
            ((IDictionary<string, object>)item)[propertyName] = propertyValue;
        }

        /// <summary>
        /// Returns a value indicating whether a dynamic passed data item has a passed property name
        /// </summary>
        /// <param name="item">The item to test</param>
        /// <param name="propertyName">The property to search for</param>
        /// <returns>Whether the item has a property by that name</returns>
        public bool HasDynamicItemProperty(object item, string propertyName)
        {
            // This lookup does not strip brackets, so a name set as "[Price]" is found only when
            // "Price" is passed in.
            return ((IDictionary<string, object>)item).ContainsKey(propertyName);
        }

        private void DoJoin(List<object> ret, object[] left, Dictionary<object, object> leftMap, IDataSource leftDS, object[] rightData, Dictionary<object, object> rightMap, IDataSource rightDS, bool isOuter, FlatDataProviderJoinCollisionType retention)
        {
            HashSet<string> leftPropsSet = new HashSet<string>();
            HashSet<string> rightPropsSet = new HashSet<string>();
            HashSet<string> allPropsSet = new HashSet<string>();
            List<string> allPropsList = new List<string>();
            List<DataSourceSchemaPropertyType> allPropTypesList = new List<DataSourceSchemaPropertyType>();

            if (leftDS.ActualSchema != null)
            {
                // The merged column list keeps the first-seen order: first all left columns, then
                // the right columns that are not already present. For example, left columns (Id,
                // Name) and right columns (Id, Price) give (Id, Name, Price). The type recorded
                // for a shared name comes from the left schema.
                for (int i = 0; i < leftDS.ActualSchema.PropertyNames.Length; ++i)
                {
                    string propName = leftDS.ActualSchema.PropertyNames[i];
                    DataSourceSchemaPropertyType propType = leftDS.ActualSchema.PropertyTypes[i];
                    leftPropsSet.Add(propName);

                    if (!allPropsSet.Contains(propName))
                    {
                        allPropsSet.Add(propName);
                        allPropsList.Add(propName);
                        allPropTypesList.Add(propType);
                    }
                }
            }
            if (rightDS.ActualSchema != null)
            {
                for (int i = 0; i < rightDS.ActualSchema.PropertyNames.Length; ++i)
                {
                    string propName = rightDS.ActualSchema.PropertyNames[i];
                    DataSourceSchemaPropertyType propType = rightDS.ActualSchema.PropertyTypes[i];
                    rightPropsSet.Add(propName);

                    if (!allPropsSet.Contains(propName))
                    {
                        allPropsSet.Add(propName);
                        allPropsList.Add(propName);
                        allPropTypesList.Add(propType);
                    }
                }
            }

            string[] allProps = allPropsList.ToArray();
            DataSourceSchemaPropertyType[] allPropTypes = allPropTypesList.ToArray();

            for (int i = 0; i < left.Length; ++i)
            {
                object leftItem = left[i];
                // The key is read with the driving side's join property, which is RightJoinProperty
                // for a right join with the sides swapped.
                object key = leftDS.GetItemProperty(leftItem, JoinType == FlatDataProviderJoinType.Right ? RightJoinProperty : LeftJoinProperty);
                // A row whose join value is null never matches and is kept only as unmatched.
                bool rightContains = key != null && rightMap.ContainsKey(key);

                // In an inner join only matched rows come out. In an outer join every row of the
                // driving side comes out once, and rows that exist only on the other side are
                // never emitted.
                if (rightContains || isOuter)
                {
                    object resItem = this.CreateDynamicItem();

                    object rightItem = null;
                    if (rightContains)
                    {
                        rightItem = rightMap[key];
                    }
                    HandleProperties(resItem, leftItem, rightContains, leftPropsSet, rightPropsSet, allProps, allPropTypes, leftMap, leftDS, rightItem, rightMap, rightDS, retention);
                    ret.Add(resItem);
                }
            }
        }

        private void HandleProperties(object resItem, object leftItem, bool rightContains, HashSet<string> leftPropsSet, HashSet<string> rightPropsSet, string[] allProps, DataSourceSchemaPropertyType[] allPropTypes, Dictionary<object, object> leftMap, IDataSource leftDS, object rightItem, Dictionary<object, object> rightMap, IDataSource rightDS, FlatDataProviderJoinCollisionType retention)
        {
            IDataSourceSchema l = leftDS.ActualSchema;
            IDataSourceSchema r = rightDS.ActualSchema;
            for (int i = 0; i < allProps.Length; ++i)
            {
                string prop = allProps[i];
                DataSourceSchemaPropertyType propType = allPropTypes[i];
                if (leftPropsSet.Contains(prop) && rightPropsSet.Contains(prop))
                {
                    FlatDataProviderJoinCollisionType r_retention = retention;
                    // The join key always takes the value from the driving side, whatever the
                    // collision setting. Both sides hold the same value here for matched rows, and
                    // for unmatched rows the other side has no item to read.
                    if (prop == LeftJoinProperty)
                    {
                        r_retention = FlatDataProviderJoinCollisionType.LeftOnly;
                    }

                    switch (r_retention)
                    {
                        // Auto, LeftOnly and PreferLeft all resolve to the driving side's value.
                        // They only differ from each other once the sides are flipped by
                        // FlipRetention.
                        case FlatDataProviderJoinCollisionType.Auto:
                            {
                                object result = leftDS.GetItemProperty(leftItem, prop);
                                SetDynamicItemProperty(resItem, prop, result);
                                break;
                            }
                        case FlatDataProviderJoinCollisionType.LeftOnly:
                            {
                                object result = leftDS.GetItemProperty(leftItem, prop);
                                SetDynamicItemProperty(resItem, prop, result);
                                break;
                            }
                        case FlatDataProviderJoinCollisionType.RightOnly:
                            {
                                // RightOnly gives a null-valued column to unmatched rows in an
                                // outer join. PreferRight falls back to the left value instead.
                                if (rightContains)
                                {
                                    object result = rightDS.GetItemProperty(rightItem, prop);
                                    SetDynamicItemProperty(resItem, prop, result);
                                    break;
                                }
                                else
                                {
                                    SetDynamicItemProperty(resItem, prop, GetNullValue(propType));
                                }
                                break;
                            }
                        case FlatDataProviderJoinCollisionType.PreferLeft:
                            {
                                object result = leftDS.GetItemProperty(leftItem, prop);
                                SetDynamicItemProperty(resItem, prop, result);
                                break;
                            }
                        case FlatDataProviderJoinCollisionType.PreferRight:
                            {
                                if (rightContains)
                                {
                                    object result = rightDS.GetItemProperty(rightItem, prop);
                                    SetDynamicItemProperty(resItem, prop, result);
                                }
                                else
                                {
                                    object result = leftDS.GetItemProperty(leftItem, prop);
                                    SetDynamicItemProperty(resItem, prop, result);
                                }

                                break;
                            }
                    }
                }
                else if (leftPropsSet.Contains(prop))
                {
                    object result = leftDS.GetItemProperty(leftItem, prop);
                    SetDynamicItemProperty(resItem, prop, result);
                }
                else
                {
                    // This branch covers columns that only the other side has. For an unmatched
                    // outer row rightItem is null, and GetItemProperty on the data source receives
                    // a null item.
                    object result = rightDS.GetItemProperty(rightItem, prop);
                    SetDynamicItemProperty(resItem, prop, result);
                }
            }
        }

        private object GetNullValue(DataSourceSchemaPropertyType propType)
        {
            return null;
        }

        #region IDataSource Implementation

        /// <summary>
        /// Requests an auto-refresh flush out of the data provider to perform any queued and deferred auto-refreshes.
        /// </summary>
        public void FlushAutoRefresh()
        {
            _autoRefreshQueued = false;
            RefreshInternal();
        }

        /// <summary>
        /// Performs an execution refresh, which will cause the generated flattened output to be updated correctly.
        /// </summary>
        public void Refresh()
        {
            RefreshInternal();
        }

        /// <summary>
        /// Returns the item at a given index in the flattened data
        /// </summary>
        /// <param name="index">The index of the item in the flat data source</param>
        /// <returns>An object</returns>
        public object GetItemAtIndex(int index)
        {
            return _internalProviderReadOnly.GetItemAtIndex(index);
        }

        /// <summary>
        /// Returns the value of a property on a passed in item, resolving complex property paths if necessary and supported.
        /// </summary>
        /// <param name="item">The data item to retreive the value from</param>
        /// <param name="valueName">The property path of the value to retrieve</param>
        /// <returns>The value of the query</returns>
        public object GetItemValue(object item, string valueName)
        {
            return _internalProviderReadOnly.GetItemValue(item, valueName);
        }

        /// <summary>
        /// Given an item located in this data source, return the index in the flattened data where it can be found
        /// </summary>
        /// <param name="item">The item to search for</param>
        /// <returns>The index of the item, or -1 if the given item was not found</returns>
        public int IndexOfItem(object item)
        {
            return _internalProviderReadOnly.IndexOfItem(item);
        }

        /// <summary>
        /// Given an array of objects which form a key, return the index of the matched item, or -1 if not found.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int IndexOfKey(object[] key)
        {
            return _internalProviderReadOnly.IndexOfKey(key);
        }

        /// <summary>
        /// Remove a specific item from this data source grid.
        /// </summary>
        /// <param name="item">Item to remove</param>
        public void RemoveItem(object item)
        {
            _internalProviderWrite.RemoveItem(item);
        }

        /// <summary>
        /// Resolves a property path into its schema property type
        /// </summary>
        /// <param name="propertyPath">A property or property path from the exposed schema</param>
        /// <returns>The type of the property located</returns>
        public DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath)
        {
            return _internalProviderReadOnly.ResolveSchemaPropertyType(propertyPath);
        }

        /// <summary>
        /// Sets the value of a property on a given item
        /// </summary>
        /// <param name="item">The data item to be modified</param>
        /// <param name="valueName">The property path of the value to be modified</param>
        /// <param name="value">The new value</param>
        public void SetItemValue(object item, string valueName, object value)
        {
            _internalProviderWrite.SetItemValue(item, valueName, value);
        }

        /// <summary>
        /// Requests that the data provider operation make a clear items notification.
        /// </summary>
        public void NotifyClearItems()
        {

            if (TargetDataSource != null)
            {
                TargetDataSource.NotifyClearItems();
            }

            // Changes always go to the target. They go to the right source only when broadcasting
            // is on. The same index is sent to both, even though their rows need not line up.
            if (RightDataSource != null && BroadcastChangesToRightDataSource)
            {
                RightDataSource.NotifyClearItems();
            }
        }

        /// <summary>
        /// Requests that the data provider operation make a insert items notification.
        /// </summary>
        /// <param name="index">Index where the new item is inserted.</param>
        /// <param name="newItem">New inserted item.</param>
        public void NotifyInsertItem(int index, object newItem)
        {

            if (TargetDataSource != null)
            {
                TargetDataSource.NotifyInsertItem(index, newItem);
            }

            if (RightDataSource != null && BroadcastChangesToRightDataSource)
            {
                RightDataSource.NotifyInsertItem(index, newItem);
            }
        }

        /// <summary>
        /// Requests that the data provider operation make a remove items notification.
        /// </summary>
        /// <param name="index">Index where the new item is removed.</param>
        /// <param name="oldItem">Removed item.</param>
        public void NotifyRemoveItem(int index, object oldItem)
        {

            if (TargetDataSource != null)
            {
                TargetDataSource.NotifyRemoveItem(index, oldItem);
            }

            if (RightDataSource != null && BroadcastChangesToRightDataSource)
            {
                RightDataSource.NotifyRemoveItem(index, oldItem);
            }
        }

        /// <summary>
        /// Requests that the data provider operation make a set item notification.
        /// </summary>
        /// <param name="index">Index of the item being modified.</param>
        /// <param name="oldItem">Item instance before the modification.</param>
        /// <param name="newItem">Item instance after the modification.</param>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {

            if (TargetDataSource != null)
            {
                TargetDataSource.NotifySetItem(index, oldItem, newItem);
            }

            if (RightDataSource != null && BroadcastChangesToRightDataSource)
            {
                RightDataSource.NotifySetItem(index, oldItem, newItem);
            }
        }

        /// <summary>
        /// Gets a value indicating the actual number of items in the data source.
        /// </summary>
        public int ActualCount
        {
            get
            {
                return _internalProviderReadOnly.ActualCount;
            }
        }

        #endregion

        #region Flatten
        private int GroupMaxDepth(IDataSource ds)
        {
            return ds.GroupDescriptions.All.Count;
        }

        private object[] FlattenData(IDataSource ds)
        {
            return RawFlatten(ds);
        }

        //Pagination
        private void FlattenRange(int startIndex, int endIndex)
        {
            IDataSource ds = this._targetDataSource;

            // This copies the target's current rows over the cached array by index. It assumes the
            // target still has no more rows than the last full flatten, since the array is not
            // resized here.
            if (_flattenedArray != null)
            {
                for (int i = 0; i < ds.ActualCount; ++i)
                {
                    int depth = (int)ds.GetRowType(i);
                    object item = ds.GetItemAtIndex(i);
                    _flattenedArray[i] = item;
                }
            }
            if (_flattenedArray != null && RightDataSource != null && RightJoinProperty != null && LeftJoinProperty != null)
            {
                // With a join the output is rebuilt from the updated target rows.
                object[] leftData = _flattenedArray;
                object[] rightData = FlattenData(_rightDataSource);
                _flattenedArray = leftData;
                ItemsSource = PerformJoin(leftData, rightData);
                return;
            }
            // The clear notification tells consumers to drop all cached indexes, because rows that
            // were placeholders before the range was actualized may now be real items.
            this._internalProviderWrite.NotifyClearItems();
        }

        private object[] RawFlatten(IDataSource ds)
        {
            List<object> r = new List<object>();
            // Each visible row of the target is copied in index order, including group or summary
            // rows that the source reports at that index.
            for (int i = 0; i < ds.ActualCount; ++i)
            {
                int depth = (int)ds.GetRowType(i);
                object item = ds.GetItemAtIndex(i);
                r.Add(item);
            }

            // The last flattened array is cached so that range actualization can update it in
            // place. When a join runs, the refresh restores it to the target's rows after the right
            // side is flattened.
            _flattenedArray = r.ToArray();
            return _flattenedArray;
        }
        #endregion

        /// <summary>
        /// This method receives notifications from the target data source on the target data source update notifier
        /// </summary>
        internal void OnTargetNotifyClearItems()
        {
            this._requiresDataRefresh = true;
            QueueAutoRefresh();
        }

        internal void OnTargetNotifyInsertItem(int index, object newItem)
        {
            this._requiresDataRefresh = true;
            QueueAutoRefresh();
        }

        internal void OnTargetNotifyRemoveItem(int index, object oldItem)
        {
            this._requiresDataRefresh = true;
            QueueAutoRefresh();
        }

        internal void OnTargetNotifySetItem(int index, object oldItem, object newItem)
        {
            this._requiresDataRefresh = true;
            QueueAutoRefresh();
        }

        internal void OnTargetRangeActualized(int startIndex, int endIndex)
        {
            this.FlattenRange(startIndex, endIndex);

            // Since the virtualization requests come from the non-flattened form, and what is visible in the presented form
            // may be different, we need to request a visible range in the underlying data which is the future initial
            // visible requests.
            if (this._targetDataSource.LastVisibleIndexRequested < this._targetDataSource.ActualCount)
            {
                // This shifts the requested window forward by its own width, keeping its size. For
                // example, a window of 0 to 50 becomes 50 to 100. It only does so while the
                // window's end is below the target's count.
                int vps = this._targetDataSource.LastVisibleIndexRequested - this._targetDataSource.FirstVisibleIndexRequested;
                this._targetDataSource.LastVisibleIndexRequested += vps;
                this._targetDataSource.FirstVisibleIndexRequested += vps;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// This wraps a source's previous update notifier. It marks the provider dirty first and then
    /// passes each notification on, unchanged, to the wrapped notifier if there is one.
    /// </summary>
    internal class FlatDataProviderTargetDataSourceNotifier : IDataSourceUpdateNotifier
    {
        private FlatDataProvider _adp;
        private IDataSourceUpdateNotifier _target;

        public IDataSourceUpdateNotifier Target
        {
            get
            {
                return _target;
            }
        }

        public FlatDataProviderTargetDataSourceNotifier(FlatDataProvider adp, IDataSourceUpdateNotifier target)
        {
            _adp = adp;
            _target = target;
        }

        #region IDataSourceUpdateNotifier Members

        /// <summary>
        /// Receive notification that the entire collection of the underlying target data source has been cleared.
        /// </summary>
        /// <remarks>
        /// Any previously cached indexes obtained prior to the last NotifyClearItems call are considered stale and require refetching.
        /// </remarks>
        public void NotifyClearItems()
        {
            // The provider reacts before the inner notifier runs, so a refresh is already queued
            // by the time the source's previous listener sees the change.
            _adp.OnTargetNotifyClearItems();
            if (_target != null)
            {
                _target.NotifyClearItems();
            }
        }

        /// <summary>
        ///  Notify that an item has been inserted into the index position of the underlying target data source.
        /// </summary>
        /// <param name="index">
        ///  The index of inserted item
        /// </param>
        /// <param name="newItem">
        ///  The inserted item instance.
        /// </param>
        /// <remarks>
        /// This notification method is meant to be called after the fact and may not have ability to cancel cunderlying re-order operatioan.
        /// Any indexes obtained at or above the index of the insert become stale and require re-fetching.
        /// </remarks>
        public void NotifyInsertItem(int index, object newItem)
        {
            _adp.OnTargetNotifyInsertItem(index, newItem);
            if (_target != null)
            {
                _target.NotifyInsertItem(index, newItem);
            }

        }

        /// <summary>
        /// Receive notification that an item has been removed from the collection at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index of the item removed
        /// </param>
        /// <param name="oldItem">
        /// The removed items instance
        /// </param>
        public void NotifyRemoveItem(int index, object oldItem)
        {
            _adp.OnTargetNotifyRemoveItem(index, oldItem);
            if (_target != null)
            {
                _target.NotifyRemoveItem(index, oldItem);
            }
        }

        /// <summary>
        /// Receive notification that an item has been replaced by another in the underlying target data source's collection.
        /// </summary>
        /// <param name="index">
        /// The index of the new item
        /// </param>
        /// <param name="oldItem">
        ///  The previous item instance.
        /// </param>
        /// <param name="newItem">
        ///  The updated item instance
        /// </param>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            _adp.OnTargetNotifySetItem(index, oldItem, newItem);
            if (_target != null)
            {
                _target.NotifySetItem(index, oldItem, newItem);
            }
        }

        /// <summary>
        /// Receive notification that the underlying target data source has prepared a particular range of its items.
        /// </summary>
        /// <param name="startIndex">
        /// The starting index of actualized range
        /// </param>
        /// <param name="endIndex">
        /// The ending index of the actualized range
        /// </param>
        /// <remarks>
        /// This notification is not used in the Invalidation of Actualized indexes, but could be utilized potentially 
        /// to implement a custom high performance Notification provider.
        /// </remarks>
        public void RangeActualized(int startIndex, int endIndex)
        {
            // This resizes the requested window on the target, which the inner notifier may then
            // observe.
            _adp.OnTargetRangeActualized(startIndex, endIndex);
            if (_target != null)
            {
                _target.RangeActualized(startIndex, endIndex);
            }
        }

        #endregion
    }
}
