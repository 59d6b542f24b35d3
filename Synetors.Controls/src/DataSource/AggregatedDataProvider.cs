/*
 * Turns a grouped target data source into a flat table of summary rows. When the target is
 * replaced, changes its schema, or calls one of the OnTargetNotify methods, a stale flag is set
 * and a refresh is queued on the execution context. The refresh clones the target twice: one clone
 * is cut down to its first grouping level and the other keeps every level. It walks their section
 * headers and files each header's keys, values, summaries and following data rows into a layer map
 * keyed by the first group value. The map then emits one dictionary row per first-level value, and
 * that array becomes the ItemsSource of an inner local provider that serves item reads, lookups
 * and edits.
 */
using Synetors.Controls.DataSource.Implementation;
using Synetors.Controls.Description;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Represents a IDataSourceDataProvider that combines and maintains summaries along the differing layers in a
	/// hierarchical data source.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class AggregatedDataProvider : DependencyObject, IDataSourceLocalDataProvider, IDataSourceDataProvider, ISupportsDataChangeNotifications, IDataSourceSupportsCount, IDataSourceSupportsIndexedAccess, IDataSourceClonableDataProvider, INotifyPropertyChanged
	{
		#region Member Variables

        /// <summary>
        /// Holds the aggregated rows once a refresh assigns ItemsSource; settings, descriptions,
        /// schema, count and item access of this class pass through to it.
        /// </summary>
        private IDataSourceLocalDataProvider _internalProvider = new DataSourceLocalDataProvider();
        /// <summary>
        /// Starts true so the first refresh after a target is set rebuilds; target changes, schema
        /// changes and target notifications set it, and RefreshInternalOverride clears it before
        /// rebuilding.
        /// </summary>
        private bool _requiresDataRefresh = true;
        /// <summary>
        /// Column names of sub-layer summaries gathered while flattening; cleared at the start of
        /// each rebuild and used afterwards to pad rows that lack one of them.
        /// </summary>
        private List<string> _uniqueProperties = new List<string>();

		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Creates a new instance of the AggregatedDataProvider object.
		/// </summary>
		public AggregatedDataProvider()
		{
			// Re-raises the inner provider's schema changes as this provider's own event, so
			// listeners see this instance as sender.
			_internalProvider.SchemaChanged += new DataSourceDataProviderSchemaChangedHandler(_internalProvider_SchemaChanged);
		}
		#endregion // Constructor

		#region IDataSourceDataProvider Members

		/// <summary>
		/// Returns a copy of the data provider.
		/// </summary>
		/// <returns>a copy of the data provider.</returns>
        public virtual IDataSourceDataProvider Clone()
        {
            // DeferAutoRefresh is copied before TargetDataSource, so a deferred copy does not
            // enqueue a refresh when its target is assigned below.
            AggregatedDataProvider newProvider 
                = new AggregatedDataProvider();
            
            newProvider.DeferAutoRefresh = this.DeferAutoRefresh;
            // This value is overwritten again when TargetDataSource is set below, because a target
            // change copies the target's execution context onto the inner provider.
            newProvider.ExecutionContext = this.ExecutionContext;
            newProvider.ItemsSource = this.ItemsSource;
            newProvider.PropertiesRequested = this.PropertiesRequested;
            newProvider.SchemaHints = this.SchemaHints;
            newProvider.SummaryScope = this.SummaryScope;
            newProvider.IncludeParentSummary = this.IncludeParentSummary;

            // The copy receives its own clone of the target; assigning it hooks that clone's
            // notifier and schema event to the copy and queues a refresh there, leaving this
            // provider's target untouched.
            if (TargetDataSource != null)
            {
                newProvider.TargetDataSource = this.TargetDataSource.Clone();
            }

            // Group, sort, filter and summary entries are added in order into the copy's
            // collections, which belong to the copy's inner provider.
            for(var i = 0; i < this.GroupDescriptions.All.Count; i++)
            {
                newProvider.GroupDescriptions.Add(this.GroupDescriptions.All[i]);
            }

            for (var i = 0; i < this.SortDescriptions.All.Count; i++)
            {
                newProvider.SortDescriptions.Add(this.SortDescriptions.All[i]);
            }

            for (var i = 0; i < this.FilterExpressions.All.Count; i++)
            {
                newProvider.FilterExpressions.Add(this.FilterExpressions.All[i]);
            }

            for (var i = 0; i < this.SummaryDescriptions.All.Count; i++)
            {
                newProvider.SummaryDescriptions.Add(this.SummaryDescriptions.All[i]);
            }

            return newProvider;
        }

		[Unowned]
		void _internalProvider_SchemaChanged(object sender, DataSourceDataProviderSchemaChangedEventArgs args)
		{
			// Forwards only when someone has subscribed; the original arguments pass on unchanged.
			if (this.SchemaChanged != null)
			{
				this.SchemaChanged(this, args);
			}
		}

		#endregion

        #region IDataSourceDataProvider Properties

        #region TargetDataSource

        internal const string TargetDataSourcePropertyName = "TargetDataSource";

        IDataSource _targetDataSource;
        /// <summary>
        /// Gets or sets the target data source.
        /// </summary>
        public IDataSource TargetDataSource
        {
            get
            {
                return this._targetDataSource;
            }
            set
            {
                // The comparison is by reference, so assigning the same target again raises
                // nothing and does not re-hook its notifier or queue a refresh.
                IDataSource oldValue = this._targetDataSource;
                this._targetDataSource = value;

                if (oldValue != this._targetDataSource)
                {
                    this.OnPropertyChanged(TargetDataSourcePropertyName, oldValue, this._targetDataSource);
                }
            }
        }

        #endregion // TargetDataSource

        #region SchemaHints

        string _schemaHints;
        internal const string SchemaHintsPropertyName = "SchemaHints";

        /// <summary>
        /// Gets or sets the schema hints to use in merging results.
        /// </summary>
        public string SchemaHints
        {
            get { return this._schemaHints; }
            set
            {
                string oldValue = this._schemaHints;

                this._schemaHints = value;

                // String inequality compares by value, so assigning an equal string raises no
                // change.
                if (oldValue != this._schemaHints)
                {
                    this.OnPropertyChanged(SchemaHintsPropertyName, oldValue, this._schemaHints);
                }
            }
        }

        #endregion

        #region IncludeParentSummary

        bool _includeParentSummary = false;
        internal const string IncludeParentSummaryPropertyName = "IncludeParentSummary";

        /// <summary>
        /// Indicates whether the provider should include the parent summary in the summaries
        /// or if the summaries should only contain values from its children.
        /// </summary>
        public bool IncludeParentSummary
        {
            get { return this._includeParentSummary; }
            set
            {
                bool oldValue = this._includeParentSummary;

                this._includeParentSummary = value;

                // PropertyChanged is raised only when the value actually flips.
                if (oldValue != this._includeParentSummary)
                {
                    this.OnPropertyChanged(IncludeParentSummaryPropertyName, oldValue, this._includeParentSummary);
                }
            }
        }

        #endregion

        #region ActualSchema

        /// <summary>
        /// Gets the actual schema for the IDataSourceLocalDataProvider.
        /// </summary>
        public IDataSourceSchema ActualSchema
        {
            get
            {
                // The schema reported is the inner provider's, which describes the aggregated rows
                // once a refresh has assigned them.
                return this._internalProvider.ActualSchema;
            }
        }

        #endregion

        #region ExecutionContext

        /// <summary>
        /// Gets or sets the execution context of the IDataSourceDataProvider.
        /// </summary>
        public IDataSourceExecutionContext ExecutionContext
        {
            get
            {
                return this._internalProvider.ExecutionContext;
            }
            set
            {
                // QueueAutoRefresh reads this context to enqueue; a later target assignment
                // replaces it with the target's own context.
                this._internalProvider.ExecutionContext = value;
            }
        }

        #endregion

        #region UpdateNotifier

        /// <summary>
        /// Gets or sets the notifier to use for notifying of changes to the IDataSourceLocalDataProvider.
        /// </summary>
        public IDataSourceDataProviderUpdateNotifier UpdateNotifier
        {
            get
            {
                return this._internalProvider.UpdateNotifier;
            }
            set
            {
                this._internalProvider.UpdateNotifier = value;
            }
        }

        #endregion

        #region ItemsSource

        /// <summary>
        /// Every change to ItemsSource, including the one made by each rebuild, goes through
        /// OnPropertyChanged and on to the inner provider.
        /// </summary>
        internal const string ItemsSourcePropertyName = "ItemsSource";
        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            ItemsSourcePropertyName,
            typeof(IEnumerable), typeof(AggregatedDataProvider),
            new PropertyMetadata(null, (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((AggregatedDataProvider)sender).OnPropertyChanged(ItemsSourcePropertyName, e.OldValue, e.NewValue);
            }));


        /// <summary>
        /// Gets or sets the items source for the data source.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                SetValue(ItemsSourceProperty, value);
            }
        }

        #endregion

        #region DeferAutoRefresh

        /// <summary>
        /// Turning deferral off queues a refresh; turning it on makes any already queued refresh
        /// clear its flag and return when it runs.
        /// </summary>
        internal const string DeferAutoRefreshPropertyName = "DeferAutoRefresh";

        /// <summary>
        /// Identifies the <see cref="DeferAutoRefresh"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DeferAutoRefreshProperty = DependencyProperty.Register(
            DeferAutoRefreshPropertyName,
            typeof(bool), typeof(AggregatedDataProvider),
            new PropertyMetadata(false, (DependencyObject sender, DependencyPropertyChangedEventArgs e) =>
            {
                ((AggregatedDataProvider)sender).OnPropertyChanged(DeferAutoRefreshPropertyName, e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Determines whether or not to defer auto refresh
        /// </summary>
        public bool DeferAutoRefresh
        {
            get
            {
                return (bool)GetValue(DeferAutoRefreshProperty);
            }
            set
            {
                SetValue(DeferAutoRefreshProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// True from the moment QueueAutoRefresh enqueues DoRefreshInternal until that call runs,
        /// so a burst of change notifications enqueues at most one action.
        /// </summary>
        internal bool _autoRefreshQueued = false;
        #endregion

        #region IDataSourceLocalDataProvider Properties

        #region IsSortingSupported

        /// <summary>
        /// Gets a value indicating whether sorting is supported.
        /// </summary>
        public bool IsSortingSupported
        {
            get
            {
                return this._internalProvider.IsSortingSupported;
            }
        }

        #endregion

        #region IsGroupingSupported

        /// <summary>
        /// Gets a value indicating whether grouping is supported.
        /// </summary>
        public bool IsGroupingSupported
        {
            get
            {
                return this._internalProvider.IsGroupingSupported;
            }
        }

        #endregion

        #region IsFilteringSupported

        /// <summary>
        /// Gets a value indicating whether filtering is supported.
        /// </summary>
        public bool IsFilteringSupported
        {
            get
            {
                return this._internalProvider.IsFilteringSupported;
            }
        }

        #endregion

        #region SortDescriptions

        /// <summary>
        /// Returns the sort descriptions for the IDataSourceLocalDataProvider.
        /// </summary>
        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return this._internalProvider.SortDescriptions;
            }
        }
        #endregion

        #region GroupDescriptions

        /// <summary>
        /// Returns the group descriptions for the IDataSourceLocalDataProvider.
        /// </summary>
        public SortDescriptionCollection GroupDescriptions
        {
            get
            {
                return this._internalProvider.GroupDescriptions;
            }
        }

        #endregion

        #region SummaryDescriptions

        /// <summary>
        /// Returns the summary descriptions for the IDataSourceLocalDataProvider.
        /// </summary>
        public SummaryDescriptionCollection SummaryDescriptions
        {
            get
            {
                return this._internalProvider.SummaryDescriptions;
            }
        }

        #endregion

        #region SummaryScope

        /// <summary>
        /// Gets/Sets the summary scope for the IDataSourceLocalDataProvider.
        /// </summary>
        public DataSourceSummaryScope SummaryScope
        {
            get
            {
                return this._internalProvider.SummaryScope;
            }
            set
            {
                this._internalProvider.SummaryScope = value;
            }
        }


        #endregion

        #region FilterExpressions

        /// <summary>
        /// Returns the filter expressions for the IDataSourceLocalDataProvider.
        /// </summary>
        public FilterExpressionCollection FilterExpressions
        {
            get
            {
                return this._internalProvider.FilterExpressions;
            }
        }

        #endregion

        #region PropertiesRequested

        /// <summary>
        /// Gets/Sets the properties requested for the IDataSourceLocalDataProvider.
        /// </summary>
        public string[] PropertiesRequested
        {
            get
            {
                return this._internalProvider.PropertiesRequested;
            }
            set
            {
                this._internalProvider.PropertiesRequested = value;
            }
        }

        #endregion

        #region SchemaIncludedProperties

        /// <summary>
        /// Gets/Sets the schema included properties.
        /// </summary>
        public string[] SchemaIncludedProperties
        {
            get
            {
                return this._internalProvider.SchemaIncludedProperties;
            }
            set
            {
                this._internalProvider.SchemaIncludedProperties = value;
            }
        }

        #endregion

        #endregion

        #region IDataSourceSupportsIndexedAccess Members

        /// <summary>
        /// Gets a value indicating whether the data source provider requires
        /// a source item index. If true, the GetItemAtIndex might not be called
        /// with index past the current count.
        /// </summary>
        /// <value><c>true</c> if [requires source item index]; otherwise, <c>false</c>.</value>
        public bool NotifyUsingSourceIndexes
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance supports item index lookup.
        /// </summary>
        public bool IsItemIndexLookupSupported
        {
            get
            {
                return this._internalProvider.IsItemIndexLookupSupported;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is index key lookup supported.
        /// </summary>
        public bool IsKeyIndexLookupSupported
        {
            get
            {
                return this._internalProvider.IsKeyIndexLookupSupported;
            }
        }

        #endregion

        #region IDataSourceSupportsCount

        /// <summary>
        /// Gets the actual count of the items in the collection.
        /// </summary>
        /// <value>The actual count.</value>
        public int ActualCount
        {
            get
            {
                return this._internalProvider.ActualCount;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Indicates that the schema has changed.
        /// </summary>
        public event DataSourceDataProviderSchemaChangedHandler SchemaChanged;

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Indicates that a property has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        #endregion INotifyPropertyChanged Members

        #endregion // Events

		#region Methods

        #region OnPropertyChanged 
        /// <summary>
        /// Called when a property has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property that changed.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (this.PropertyChanged != null)
            {
                // Listeners are notified before PropertyUpdatedOverride runs, so they hear of the
                // change before the inner provider, notifier hooks or refresh queue react to it.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }
        #endregion //OnPropertyChanged


        #region PropertyUpdatedOverride
        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            if (propertyName == ItemsSourcePropertyName)
            {
                // Pushing the new array into the inner provider is how each rebuilt set of rows
                // becomes visible through GetItemAtIndex and ActualCount.
                this._internalProvider.ItemsSource = (IEnumerable)newValue;
            }
            else if (propertyName == DeferAutoRefreshPropertyName && (bool)newValue == false)
            {
                // Only a change to false queues; the stale flag is not set here, so the queued
                // refresh rebuilds only if something else marked the data stale.
                this.QueueAutoRefresh();
            }
            else if (propertyName == TargetDataSourcePropertyName)
            {
                // The old target gets back the notifier the wrapper kept as Target, but only if
                // the wrapper is still installed; a notifier installed since is left alone.
                if (oldValue != null)
                {
                    IDataSource oldDS = (IDataSource)oldValue;

                    if (oldDS.UpdateNotifier != null && oldDS.UpdateNotifier is AggregatedDataProviderTargetDataSourceNotifier)
                    {
                        oldDS.UpdateNotifier = ((AggregatedDataProviderTargetDataSourceNotifier)oldDS.UpdateNotifier).Target;
                    }

                    // Detaching the schema handler stops the old target from marking this provider
                    // stale.
                    oldDS.SchemaChanged -= NewDS_SchemaChanged;
                }

                if (newValue != null)
                {
                    IDataSource newDS = (IDataSource)newValue;
                    // The inner provider adopts the target's execution context, so
                    // QueueAutoRefresh enqueues on that same context.
                    this._internalProvider.ExecutionContext = newDS.ExecutionContext;

                    // cache current provider
                    var newDPN = new AggregatedDataProviderTargetDataSourceNotifier(this, newDS.UpdateNotifier);
                    // The wrapper keeps the target's previous notifier, possibly null, as its
                    // Target, which is what the unhook branch above restores.
                    newDS.UpdateNotifier = newDPN;

                    newDS.SchemaChanged += NewDS_SchemaChanged;
                }

                // A new target marks the data stale, so this refresh rebuilds the rows from it.
                _requiresDataRefresh = true;
                // Runs for a null target too; RefreshInternalOverride then returns at once and the
                // previous ItemsSource stays in place.
                QueueAutoRefresh();
            }
        }

        [Unowned]
        void NewDS_SchemaChanged(object sender, DataSourceSchemaChangedEventArgs args)
        {
            // A schema change on the target marks the rows stale, so the queued refresh rebuilds
            // instead of returning early.
            _requiresDataRefresh = true;
            QueueAutoRefresh();
        }
        #endregion //PropertyUpdatedOverride

        #region AddItem
        /// <summary>
        /// Adds an item to the IDataSourceLocalDataProvider's ItemsSource.
        /// </summary>
        /// <param name="item">The item to add to the ItemsSource.</param>
        public void AddItem(object item)
        {
            // Adds to the inner provider's aggregated rows, not to the target; the next rebuild
            // assigns a new array in their place.
            this._internalProvider.AddItem(item);
        }

        #endregion

        #region QueueAutoRefresh

        public void QueueAutoRefresh()
        {
            // Deferral and an already pending action both return early; with no execution context
            // nothing is enqueued and the pending flag stays false.
            if (DeferAutoRefresh) { return; }
            if (_autoRefreshQueued) { return; }

            if (this.ExecutionContext != null)
            {
                this._autoRefreshQueued = true;

                this.ExecutionContext.EnqueueAction(new DataSourceExecutionContextExecuteCallback(this.DoRefreshInternal));
            }
        }

        [Weak]
        internal void DoRefreshInternal()
        {
            // When deferral was switched on after enqueuing, the pending flag is cleared so a
            // later QueueAutoRefresh can enqueue again.
            if (this.DeferAutoRefresh == true)
            {
                this._autoRefreshQueued = false;
                return;
            }

            // FlushAutoRefresh also lands here; with nothing pending it does nothing, so a flush
            // rebuilds only when a refresh was queued.
            if (this._autoRefreshQueued)
            {
                this._autoRefreshQueued = false;
                this.RefreshInternal();
            }
        }

        #endregion // QueueAutoRefresh

        #region RefreshInternal

        internal void RefreshInternal()
        {
            this.RefreshInternalOverride();
        }

        /// <summary>
        /// Rebuilds the aggregated items from the target data source when a refresh is required.</summary>
        protected virtual void RefreshInternalOverride()
        {
            // With no target there is nothing to aggregate, and ItemsSource keeps its current
            // value.
            if(this._targetDataSource == null)
            {
                return;
            }

            // Refreshes caused only by property changes do nothing unless a target change or a
            // data or schema notification has set this flag first.
            if(this._requiresDataRefresh == false)
            {
                return;
            }
            // Cleared before rebuilding, so a change reported after this point sets it again for
            // the next queued refresh.
            _requiresDataRefresh = false;

            // Two separate clones are used because one is cut down to a single grouping level
            // while the other keeps all levels; only the clones are modified, not the target.
            var clonedDs = _targetDataSource.Clone();
            var topClonedDs = _targetDataSource.Clone();

            var aggregatedDS = PrepClone(clonedDs);
            var justSummary = PrepTopClone(topClonedDs);

            // The clones' pending refreshes are flushed so their rows and section headers are in
            // place before they are walked below.
            aggregatedDS.FlushAutoRefresh();
            justSummary.FlushAutoRefresh();

            // Names from the previous rebuild are dropped, since the flatten below records the
            // current ones.
            _uniqueProperties.Clear();
            var summaryData = FlattenData(justSummary, aggregatedDS, 0, 0);

            // Every row is padded with NaN for any sub-layer column it lacks, so all rows share
            // one column set.
            var missMatchedProps = FillProperties(summaryData, _uniqueProperties);

            // Assigning through the dependency property hands the array to the inner provider and
            // raises PropertyChanged.
            this.ItemsSource = summaryData;
        }

        private string FillProperties(object[] data, List<string> uniqueProps)
        {
            // With no sub-layer columns recorded, there is nothing to pad.
            if(uniqueProps.Count == 0)
            {
                return null;
            }

            // Each row is a dictionary built by AggregatedDataProviderTopLayer.Flatten. If East
            // produced RetailSalesSum but West had no Retail sub-group, West's row gets
            // RetailSalesSum = NaN; drill columns are not recorded and are not padded.
            foreach(IDictionary<string, object> dict in data)
            {
                foreach(string key in uniqueProps)
                {
                    if(!dict.ContainsKey(key))
                    {
                        dict[key] = double.NaN;
                    }
                }
            }

            return null;
        }

        private IDataSource PrepClone([MutableParameter] IDataSource ds)
        {
            // Same settings as PrepTopClone: summaries are computed per group, no separate summary
            // rows are emitted, and headers use the combined display mode, so summaries are read
            // from header rows.
            ds.ShouldEmitSummaryRows = false;
            ds.IncludeSummaryRowsInSection = false;
            ds.SummaryScope = DataSourceSummaryScope.Groups;
            ds.IsSectionSummaryRowsAtBottom = true;
            ds.SectionHeaderDisplayMode = DataSourceSectionHeaderDisplayMode.Combined;

            // With no user summaries, a Count summary is added for each group level except the
            // first, whose count the top clone supplies. For groups Region, Channel and Product
            // this adds Count on Channel and Product; with one level it adds nothing.
            if ((ds.SummaryDescriptions.All.Count == 0)
                && (ds.GroupDescriptions.All.Count >= 1))
            {
                for (int i = 1; i < ds.GroupDescriptions.All.Count; i++)
                {
                    // otherwise add count summary for each
                    ds.SummaryDescriptions.All.Add(new SummaryDescription(ds.GroupDescriptions.All[i].PropertyName, DataSourceSummaryOperand.Count));
                }
            }

            return ds;
        }

        private IDataSource PrepTopClone([MutableParameter] IDataSource ds)
        {
            ds.ShouldEmitSummaryRows = false;
            ds.IncludeSummaryRowsInSection = false;
            ds.SummaryScope = DataSourceSummaryScope.Groups;
            ds.IsSectionSummaryRowsAtBottom = true;
            ds.SectionHeaderDisplayMode = DataSourceSectionHeaderDisplayMode.Combined;

            // remove the second level and lower
            while (ds.GroupDescriptions.All.Count > 1)
            {
                // For groups Region, Channel and Product only Region remains, so each header in
                // this clone stands for a single first-level value.
                ds.GroupDescriptions.All.RemoveAt(ds.GroupDescriptions.All.Count - 1);
            }

            // When no summaries exist, the loop below runs at most once, adding Count on the one
            // remaining group; with no groups it adds nothing.
            if (ds.SummaryDescriptions.All.Count == 0)
            {
                // if no summary descriptions then add a count summary for each column
                for (int i = 0; i < ds.GroupDescriptions.All.Count; i++)
                {
                    ds.SummaryDescriptions.All.Add(new SummaryDescription(ds.GroupDescriptions.All[i].PropertyName, DataSourceSummaryOperand.Count));
                }
            }

            return ds;
        }

        #endregion // RefreshInternal

        #region FlushAutoRefresh

        /// <summary>
        /// Clears the auto refresh.
        /// </summary>
        public void FlushAutoRefresh()
        {
            // Runs a pending refresh now instead of on the execution context; the queued action
            // that later runs finds the flag cleared and does nothing.
            this.DoRefreshInternal();
        }

        #endregion // FlushAutoRefresh

        #region Refresh

        /// <summary>
        /// Refreshes the IDataSourceLocalDataProvider
        /// </summary>
        public void Refresh()
        {
            // Skips deferral and the queue, but still rebuilds only when a target exists and the
            // data is marked stale.
            this.RefreshInternal();
        }

        #endregion

        #region GetItemAtIndex
        /// <summary>
        /// Gets the item at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public object GetItemAtIndex(int index)
        {
            return this._internalProvider.GetItemAtIndex(index);
        }
        #endregion

        #region GetItemValue
        /// <summary>
        /// Gets the value of the specified property for the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="valueName">The property name.</param>
        public object GetItemValue(object item, string valueName)
        {
            return this._internalProvider.GetItemValue(item, valueName);
        }
        #endregion

        #region IndexOfItem
        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        /// <param name="item">The item to use to determine index.</param>
        /// <returns>The index of the item or -1 if the item does not exist or is not loaded.</returns>
        public int IndexOfItem(object item)
        {
            return this._internalProvider.IndexOfItem(item);
        }
        #endregion

        #region IndexOfKey
        /// <summary>
        /// Gets the index of the first item with the matching key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        /// The index of the first item with the key or -1 if no items are found with the specified key.
        /// </returns>
        public int IndexOfKey(object[] key)
        {
            return this._internalProvider.IndexOfKey(key);
        }
        #endregion

        #region RemoveItem
        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        public void RemoveItem(object item)
        {
            this._internalProvider.RemoveItem(item);
        }
        #endregion

        #region ResolveSchemaPropertyType
        /// <summary>
        /// Returns the schema property type for a specified property. If the property does not exist it returns null.
        /// </summary>
        public DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath)
        {
            return this._internalProvider.ResolveSchemaPropertyType(propertyPath);
        }
        #endregion

        #region SetItemValue
        /// <summary>
        /// Sets the value of the specified property for the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="valueName">The property name.</param>
        /// <param name="value">The value.</param>
        public void SetItemValue(object item, string valueName, object value)
        {
            this._internalProvider.SetItemValue(item, valueName, value);
        }
        #endregion

        #region NotifyClearItems

        /// <summary>
        /// Notifies the provider that items have been cleared, likely due to a refresh or
        /// re-schematize of array.
        /// </summary>
        public void NotifyClearItems()
        {
            // Forwarded to the target; with no target the notification is dropped.
            if(this.TargetDataSource != null)
            {
                this.TargetDataSource.NotifyClearItems();
            }
        }

        #endregion

        #region NotifyInsertItem

        /// <summary>
        /// Notifies the provider that an item has been inserted into the collection.
        /// </summary>
        /// <param name="index">The data item index that the item was inserted at.</param>
        /// <param name="newItem">The new item value.</param>
        public void NotifyInsertItem(int index, object newItem)
        {
            if(this.TargetDataSource != null)
            {
                this.TargetDataSource.NotifyInsertItem(index, newItem);
            }
        }

        #endregion

        #region NotifyRemoveItem

        /// <summary>
        /// Notifies the provider that an item has been removed from the collection.
        /// </summary>
        /// <param name="index">The data item index that the item was removed from.</param>
        /// <param name="oldItem">The old item value.</param>
        public void NotifyRemoveItem(int index, object oldItem)
        {
            if(this.TargetDataSource != null)
            {
                this.TargetDataSource.NotifyRemoveItem( index, oldItem );
            }
        }

        #endregion

        #region NotifySetItem

        /// <summary>
        /// Notifies the provider that an item has been replaced in the collection.
        /// </summary>
        /// <param name="index">The data item index that the item was set at.</param>
        /// <param name="oldItem">The old item value.</param>
        /// <param name="newItem">The new item value.</param>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            if(this.TargetDataSource != null)
            {
                this.TargetDataSource.NotifySetItem( index, oldItem, newItem );
            }
        }

        #endregion

        int GroupMaxDepth(IDataSource ds)
        {
            // The depth is the number of group descriptions on the given source.
            return ds.GroupDescriptions.All.Count;
        }

        object[] FlattenData(IDataSource topDS, IDataSource ds, int startIndex, int layerDepth)
        {
            // Called from the rebuild with depth 0: a detail clone with no groups takes the raw
            // path, and any grouping takes the layer-map path.
            if(layerDepth == GroupMaxDepth(ds))
            {
                return RawFlatten(ds, startIndex, layerDepth).Item2;
            }
            else if(layerDepth == 0)
            {
                // Both sources feed one shared map. The top clone first fills each first-level
                // entry's summaries, then the detail clone adds its sub-layers. Only the second
                // flatten result is returned, though column names recorded by the first remain.
                AggregatedDataProviderLayerMap layerMap = new AggregatedDataProviderLayerMap();

                TopFlatten(layerMap, topDS, startIndex, layerDepth);
                return TopFlatten(layerMap, ds, startIndex, layerDepth).Item2;
            }
            else
            {
                return new object[] { };
            }
        }

        private Tuple<int, object[]> TopFlatten(AggregatedDataProviderLayerMap layerMap, IDataSource ds, int startIndex, int layerDepth)
        {
            // Walks rows in order, treating each section header as the start of a layer whose info
            // and summaries go into the map, and storing the following data rows in that layer
            // until a non-data row closes it.
            bool foundFirstLayer = false;
            AggregatedDataProviderLayerInfo currLayer = null;

            for(int i = startIndex; i < ds.ActualCount; i++)
            {
                DataSourceRowType rowType = ds.GetRowType(i);
                // Shifted and custom rows are ignored entirely: they neither store rows nor close
                // a layer.
                if(rowType == DataSourceRowType.ShiftedRow || rowType == DataSourceRowType.Custom)
                {
                    continue;
                }

                // If a data row comes while no layer is open, foundFirstLayer becomes true with
                // currLayer still null. Since headers only open layers while foundFirstLayer is
                // false, nothing more is stored in this pass.
                if(!foundFirstLayer)
                {
                    if(rowType == DataSourceRowType.DataItem)
                    {
                        foundFirstLayer = true;
                    }
                    if(rowType == DataSourceRowType.SectionHeader)
                    {
                        // The header opens a layer: its info is registered in the map and its
                        // summaries collected at once, and the header itself is not stored as a
                        // row.
                        foundFirstLayer = true;
                        currLayer = GatherLayerInfo(layerMap, ds, i, layerDepth);
                        GatherSummaryInfo(layerMap, ds, currLayer, i, layerDepth);

                        continue;
                    }
                }
                object rowItem = ds.GetItemAtIndex(i);

                // Only data rows become drill items of the open layer.
                if(currLayer != null && rowType == DataSourceRowType.DataItem)
                {
                    currLayer.Rows.Add(rowItem);
                }

                // Any non-data row closes the layer. A header is revisited by stepping i back, so
                // it opens the next layer. For rows H1 D D H2 D, H1 opens a layer holding two
                // rows, then H2 closes it and opens a layer holding one.
                if(currLayer != null && EndsLayer(ds, rowItem, i))
                {
                    if(ds.GetRowType(i) == DataSourceRowType.SectionHeader)
                    {
                        i--;
                    }
                    foundFirstLayer = false;
                    currLayer = null;
                }
            }

            // Returns the source's row count as the next index, with one row per first-level
            // value; flattening also records sub-layer column names in _uniqueProperties.
            return new Tuple<int, object[]>(ds.ActualCount, layerMap.Flatten(_uniqueProperties));
        }

        private void GatherSummaryInfo(AggregatedDataProviderLayerMap layerMap, IDataSource ds, AggregatedDataProviderLayerInfo layerInfo, int i, int layerDepth)
        {
            // A header with exactly one section key is a first-level group, so its summaries go to
            // that group's top-level entry; headers with more keys keep theirs on their own layer
            // info.
            if(ds.GetRowType(i) == DataSourceRowType.SectionHeader)
            {
                DataSourceSpecialRow specialRow = (DataSourceSpecialRow)ds.GetItemAtIndex(i);
                if(layerInfo.LayerKeys.Count == 1)
                {
                    CollectSummaryInfoTopLevel(layerMap, ds, specialRow, layerInfo);
                }
                else
                {
                    CollectSummaryInfo(ds, specialRow, layerInfo);
                }
            }
        }

        private void FinishLayer(AggregatedDataProviderLayerMap layerMap, IDataSource ds, AggregatedDataProviderLayerInfo layerInfo, int i, int layerDepth)
        {
            if(ds.GetRowType(i) == DataSourceRowType.SummaryRowSection)
            {
                DataSourceSpecialRow specialRow = (DataSourceSpecialRow)ds.GetItemAtIndex(i);
                if(MatchLayer(specialRow, layerInfo))
                {
                    if(layerInfo.LayerKeys.Count == 1)
                    {
                        CollectSummaryInfoTopLevel(layerMap, ds, specialRow, layerInfo);
                    }
                    else
                    {
                        CollectSummaryInfo(ds, specialRow, layerInfo);
                    }
                }
            }

            for(int j = 1; (i + j) < ds.ActualCount && ds.GetRowType(i + j) == DataSourceRowType.SummaryRowSection; j++)
            {
                if(ds.GetRowType(i + j) == DataSourceRowType.SummaryRowSection)
                {
                    DataSourceSpecialRow specialRow = (DataSourceSpecialRow)ds.GetItemAtIndex(i + j);

                    if(layerInfo.LayerKeys.Count == 1)
                    {
                        CollectSummaryInfoTopLevel(layerMap, ds, specialRow, layerInfo);
                    }
                    else
                    {
                        CollectSummaryInfo(ds, specialRow, layerInfo);
                    }
                }
            }
        }

        private void CollectSummaryInfoTopLevel(AggregatedDataProviderLayerMap layerMap, IDataSource ds, DataSourceSpecialRow specialRow, AggregatedDataProviderLayerInfo layerInfo)
        {
            // GatherLayerInfo has already pushed this header's info, so the entry for its first
            // value exists; a null result would simply drop the summaries.
            var topInfo = layerMap.GetInfo(layerInfo.LayerValues[0]);

            var srs = specialRow.SummaryResults;
            if(topInfo != null)
            {
                // Result k takes its alias from summary description k, so the header's results are
                // read as being in description order.
                for(int k = 0; k < srs.Length; k++)
                {
                    var currSr = srs[k];
                    topInfo.PushSummary(currSr.PropertyName, ds.SummaryDescriptions.All[k].Alias, currSr.Operand, currSr.Value);
                }
            }
        }

        private void CollectSummaryInfo(IDataSource ds, DataSourceSpecialRow specialRow, AggregatedDataProviderLayerInfo layerInfo)
        {
            var srs = specialRow.SummaryResults;
            // Results are paired with descriptions by index, as in the top-level case, but stored
            // on the layer's own info.
            for(int k = 0; k < srs.Length; k++)
            {
                var currSr = srs[k];
                layerInfo.PushSummary(currSr.PropertyName, ds.SummaryDescriptions.All[k].Alias, currSr.Operand, currSr.Value);
            }
        }

        bool MatchLayer(DataSourceSpecialRow specialRow, AggregatedDataProviderLayerInfo layerInfo)
        {
            if(specialRow.Level == 1)
            {
                return true;
            }
            return false;
        }

        AggregatedDataProviderLayerInfo GatherLayerInfo(AggregatedDataProviderLayerMap layerMap, IDataSource ds, int i, int layerDepth)
        {
            // The layer's keys and values are taken from the header in GetSectionKeys order, so
            // LayerValues[0] is the first-level value used as the map key.
            DataSourceSpecialRow rowItem = (DataSourceSpecialRow)ds.GetItemAtIndex(i);
            var sectionKeys = rowItem.GetSectionKeys();

            List<string> keyList = new List<string>();

            for(int j = 0; j < sectionKeys.Length; j++)
            {
                keyList.Add(sectionKeys[j]);
            }

            List<object> valList = new List<object>();

            for(int j = 0; j < keyList.Count; j++)
            {
                valList.Add(rowItem.GetSectionValue(keyList[j]));
            }

            var info = new AggregatedDataProviderLayerInfo();

            info.LayerKeys = keyList;
            info.LayerValues = valList;

            layerMap.PushInfo(info);

            return info;
        }

        private Tuple<int, object[]> RawFlatten(IDataSource ds, int startIndex, int layerDepth)
        {
            // Used when the detail clone has no groups. It skips one leading header, then copies
            // rows up to and including the first non-data row and returns that row's index. For D
            // D D it returns all three with ActualCount as the index.
            var elements = new List<object>();

            bool foundFirstLayer = false;
            for(int i = startIndex; i < ds.ActualCount; i++)
            {
                DataSourceRowType rowType = ds.GetRowType(i);
                if(rowType == DataSourceRowType.ShiftedRow || rowType == DataSourceRowType.Custom)
                {
                    continue;
                }

                if(!foundFirstLayer)
                {
                    if(rowType == DataSourceRowType.DataItem)
                    {
                        foundFirstLayer = true;
                    }
                    if(rowType == DataSourceRowType.SectionHeader)
                    {
                        foundFirstLayer = true;
                        continue;
                    }
                }

                object rowItem = ds.GetItemAtIndex(i);
                elements.Add(rowItem);

                if(EndsLayer(ds, rowItem, i))
                {
                    return new Tuple<int, object[]>(i, elements.ToArray());
                }
            }

            return new Tuple<int, object[]>(ds.ActualCount, elements.ToArray());
        }

        private bool EndsLayer(IDataSource ds, object rowItem, int index)
        {
            // Any row type other than a data item ends a layer; the row item argument is not
            // consulted.
            if(ds.GetRowType(index) != DataSourceRowType.DataItem)
            {
                return true;
            }
            return false;
        }

        internal void OnTargetNotifyClearItems()
        {
            // Each target notification only marks data stale and queues a refresh; index and item
            // arguments go unused because the rebuild starts from fresh clones of the whole
            // target.
            _requiresDataRefresh = true;
            this.QueueAutoRefresh();
        }

        internal void OnTargetNotifyInsertItem(int index, object newItem)
        {
            _requiresDataRefresh = true;
            this.QueueAutoRefresh();
        }

        internal void OnTargetNotifyRemoveItem(int index, object oldItem)
        {
            _requiresDataRefresh = true;
            this.QueueAutoRefresh();
        }

        internal void OnTargetNotifySetItem(int index, object oldItem, object newItem)
        {
            _requiresDataRefresh = true;
            this.QueueAutoRefresh();
        }

        /// <summary>
        /// An actualized range is handled like an item change, so newly loaded rows appear in the
        /// next rebuild.
        /// </summary>
        internal void OnTargetRangeActualized(int startIndex, int endIndex)
        {
            _requiresDataRefresh = true;
            this.QueueAutoRefresh();
        }

        #endregion // Methods
    }


    /// <summary>
    /// Groups layer infos by their first value, keeping the order in which first values were first
    /// seen, and turns each group into one output row.
    /// </summary>
    class AggregatedDataProviderLayerMap
    {
        /// <summary>
        /// Dictionary keys cannot be null, so this shared object is used as the key for every null
        /// first value, letting all such layers meet in one entry.
        /// </summary>
        static object _nullObj = new object();

        /// <summary>
        /// Lookup from first value to its entry; equal values by Equals and GetHashCode share an
        /// entry.
        /// </summary>
        Dictionary<object, AggregatedDataProviderTopLayer> _topLevel = new Dictionary<object, AggregatedDataProviderTopLayer>();
        /// <summary>
        /// The same entries in first-seen order, which fixes the order of output rows.
        /// </summary>
        List<AggregatedDataProviderTopLayer> _topLevelInOrder = new List<AggregatedDataProviderTopLayer>();

        public AggregatedDataProviderLayerMap() { }

        public object[] Flatten(List<string> uniqueProps)
        {
            var res = new List<object>();

            // Each entry's Flatten also adds its sub-layer column names to uniqueProps.
            for(int i = 0; i < _topLevelInOrder.Count; i++)
            {
                var row = _topLevelInOrder[i].Flatten(uniqueProps);
                res.Add(row);
            }

            return res.ToArray();
        }

        public AggregatedDataProviderTopLayer GetInfo(object value)
        {
            // Null is mapped the same way as in PushInfo so lookups for null values find their
            // entry.
            var finalValue = value == null ? _nullObj : value;

            if(_topLevel.ContainsKey(finalValue))
            {
                return _topLevel[finalValue];
            }

            return null;
        }

        public void PushInfo(AggregatedDataProviderLayerInfo info)
        {
            AggregatedDataProviderTopLayer topInfo;
            var finalValue = info.LayerValues[0] == null ? _nullObj : info.LayerValues[0];

            // The first push for a value creates the entry and takes its column name from that
            // layer's first key; later pushes only append their layer.
            if(!_topLevel.ContainsKey(finalValue))
            {
                topInfo = new AggregatedDataProviderTopLayer();
                _topLevelInOrder.Add(topInfo);

                // Key names the output column that holds the group value, for example "[Region]"
                // becomes "Region".
                topInfo.Key = UnwrapKey(info.LayerKeys[0]);
                topInfo.Value = finalValue;

                _topLevel.Add(topInfo.Value, topInfo);
            }
            else
            {
                topInfo = _topLevel[finalValue];
            }

            topInfo.Layers.Add(info);
        }

        private string UnwrapKey(string v)
        {
            if(v == null)
            {
                return null;
            }

            // A key starting with "[" loses its first and last character.
            if(v.StartsWith("["))
            {
                return v.Substring(1, v.Length - 2);
            }

            return v;
        }
    }

    /// <summary>
    /// Collects one first-level group: its own summaries from single-key headers in four parallel
    /// lists, and every layer info that shares its first value; Flatten turns it into one
    /// dictionary row.
    /// </summary>
    class AggregatedDataProviderTopLayer
    {
        string _key = "";
        object _value = "";
        List<AggregatedDataProviderLayerInfo> _layers = new List<AggregatedDataProviderLayerInfo>();

        /// <summary>
        /// The four summary lists grow together in PushSummary, so index i refers to one summary
        /// across all of them.
        /// </summary>
        List<string> _summaryKeys = new List<string>();
        List<string> _summaryAlias = new List<string>();
        List<object> _summaryValues = new List<object>();
        List<DataSourceSummaryOperand> _summaryOperands = new List<DataSourceSummaryOperand>();

        public object CreateDynamicItem()
        {
            // Rows are DictionaryDataItem instances; SetDynamicItemProperty and FillProperties
            // cast them to IDictionary<string, object>.
            return new DictionaryDataItem<string, object>();
        }

        public void SetDynamicItemProperty(object item, string propertyName, object propertyValue)
        {
            IDictionary<string, object> dict;

            dict = (IDictionary<string, object>)item;

            // The indexer overwrites, so when two columns get the same name the later value wins.
            dict[propertyName] = propertyValue;
        }

        public object Flatten(List<string> uniqueProps)
        {
            object item = CreateDynamicItem();
            // The first column holds the group value under the group's unwrapped key, for example
            // Region = East.
            SetDynamicItemProperty(item, Key, Value);

            int summariesCount = SummaryKeys.Count;

            // Drill items come only from layers marked FullLayer. The same array is stored under
            // every top-level drill key.
            object[] outputItems = GetDrillItems();
            // Each top-level summary gives a value column and a drill column with the same name
            // plus _Drill; Sales with Sum and no alias gives SalesSum and SalesSum_Drill.
            for(int i = 0; i < SummaryKeys.Count; i++)
            {
                var key = GetKeyName(i);
                SetDynamicItemProperty(item, key, SummaryValues[i]);

                var drillKey = GetDrillKeyName(i);
                SetDynamicItemProperty(item, drillKey, outputItems);
            }

            for(int i = 0; i < Layers.Count; i++)
            {
                var currLayer = Layers[i];
                // Layers marked FullLayer appear only through the top-level drill arrays and get
                // no columns of their own.
                if(currLayer.FullLayer)
                {
                    continue;
                }

                var outputLayerItems = GetLayerDrillItems(currLayer);

                // A layer with no summaries adds no columns; single-key layers fall here, since
                // their summaries were pushed to this entry instead.
                if(currLayer.SummaryKeys != null && currLayer.SummaryKeys.Count > 0)
                {
                    for(int j = 0; j < currLayer.SummaryKeys.Count; j++)
                    {
                        var key = currLayer.SummaryKeys[j];
                        var op = currLayer.SummaryOperands[j];
                        var summary = currLayer.SummaryValues[j];

                        // For layer values East, Retail and summary Sales with Sum, this gives
                        // RetailSalesSum, with drill column RetailSalesSum_Drill holding that
                        // layer's rows.
                        var layerKey = GetLayerKeyName(currLayer, key, op, j);
                        SetDynamicItemProperty(item, layerKey, summary);

                        var drillLayerKey = GetLayerDrillKeyName(currLayer, key, op, j);
                        SetDynamicItemProperty(item, drillLayerKey, outputLayerItems);

                        // Only sub-layer columns are recorded, since other first-level groups may
                        // lack that sub-layer; FillProperties later pads them with NaN.
                        if(!uniqueProps.Contains(layerKey))
                        {
                            uniqueProps.Add(layerKey);
                        }
                    }
                }
            }
            return item;
        }

		private string GetLayerDrillKeyName(AggregatedDataProviderLayerInfo currLayer, string key, DataSourceSummaryOperand op, int i)
		{
			var layerKeyName = GetLayerKeyName(currLayer, key, op, i);
			return layerKeyName + "_Drill";
		}

		private string GetLayerKeyName(AggregatedDataProviderLayerInfo layer, string key, DataSourceSummaryOperand op, int i)
        {
            var baseName = "";

            // Values after the first are concatenated with no separator, nulls skipped; the first
            // is left out because it is the row's own group value. Values East, Retail, Online
            // with Sales Sum give RetailOnlineSalesSum.
            for(int i2 = 1; i2 < layer.LayerValues.Count; i2++)
            {
                var value = layer.LayerValues[i2];
                if(value != null)
                {
                    baseName += value.ToString();
                }
            }

            // An alias replaces the property-and-operand part, but the layer prefix stays; alias
            // Total with the values above gives RetailOnlineTotal.
            if(layer.SummaryAlias[i] != null)
            {
                return baseName + layer.SummaryAlias[i];
            }

            var currKey = key;
            var opName = GetOpName(op);

            return baseName + currKey + opName;

        }


        private string GetDrillKeyName(int i)
        {
            var keyName = GetKeyName(i);
            return keyName + "_Drill";
        }

        private string GetOpName(DataSourceSummaryOperand op)
        {
            string opName = "";

            // Operands not listed here give an empty name, so the column is the property name
            // alone.
            switch(op)
            {
                case DataSourceSummaryOperand.Average:
                    opName = "Average";
                    break;
                case DataSourceSummaryOperand.Count:
                    opName = "Count";
                    break;
                case DataSourceSummaryOperand.Custom:
                    opName = "Custom";
                    break;
                case DataSourceSummaryOperand.Max:
                    opName = "Max";
                    break;
                case DataSourceSummaryOperand.Min:
                    opName = "Min";
                    break;
                case DataSourceSummaryOperand.Sum:
                    opName = "Sum";
                    break;
            }

            return opName;
        }

        private string GetKeyName(int i)
        {
            // Top-level columns carry no layer prefix: the alias if set, otherwise property plus
            // operand name.
            if(SummaryAlias[i] != null)
            {
                return SummaryAlias[i];
            }

            var k = SummaryKeys[i];
            var op = GetOpName(SummaryOperands[i]);
            return k + op;
        }

        private void GenerateCountSummary()
        {
            var outputItems = GetDrillItems();
            var count = outputItems.Length;

            SummaryKeys.Add(Key);
            SummaryOperands.Add(DataSourceSummaryOperand.Count);
            SummaryValues.Add(count);

        }

        private object[] GetDrillItems()
        {
            var items = new List<object>();
            // Gathers data rows from every FullLayer layer in layer order; the same array is then
            // stored under each top-level drill column.
            for(int j = 0; j < Layers.Count; j++)
            {
                if(Layers[j].FullLayer)
                {
                    for(int k = 0; k < Layers[j].Rows.Count; k++)
                    {
                        items.Add(Layers[j].Rows[k]);
                    }
                }
            }

            return items.ToArray();
        }

        private object[] GetLayerDrillItems(AggregatedDataProviderLayerInfo layer)
        {
            var items = new List<object>();
            // Copies one layer's data rows into a new array that all of that layer's drill columns
            // share.
            for(int k = 0; k < layer.Rows.Count; k++)
            {
                items.Add(layer.Rows[k]);
            }

            return items.ToArray();
        }

        public string Key 
        {
            get { return _key; }
            set { _key = value; }
        }
        public object Value 
        {
            get { return _value; }
            set { _value = value; }
        }
        public List<AggregatedDataProviderLayerInfo> Layers { get { return _layers; } }
        public void PushSummary(string propertyName, string alias, DataSourceSummaryOperand operand, object value)
        {
            // Property names are stored without brackets, so column names read SalesSum rather
            // than [Sales]Sum.
            SummaryKeys.Add(UnwrapKey(propertyName));
            SummaryAlias.Add(alias);
            SummaryOperands.Add(operand);
            SummaryValues.Add(value);
        }

        private string UnwrapKey(string propertyName)
        {
            if(propertyName == null)
            {
                return null;
            }

            if(propertyName.StartsWith("["))
            {
                return propertyName.Substring(1, propertyName.Length - 2);
            }

            return propertyName;
        }

        public List<string> SummaryKeys { get { return _summaryKeys; } }
        public List<string> SummaryAlias { get { return _summaryAlias; } }
        public List<object> SummaryValues { get { return _summaryValues; } }
        public List<DataSourceSummaryOperand> SummaryOperands { get { return _summaryOperands; } }
    }
}
