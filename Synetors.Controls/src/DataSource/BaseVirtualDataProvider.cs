/*
 * Supplies a paged virtual data provider. The page fetching itself is done by a worker that
 * subclasses create through CreateWorker. Edits to the sort, group, filter and summary
 * collections, and to settings such as page size, requested properties or execution context, go
 * through QueueAutoRefresh, which posts one refresh onto the execution context. That refresh drops
 * pending requests, shuts the worker down, builds a new one and asks for the schema page or page
 * 0. Results come back through RaisePageLoaded, which records the count and the first schema
 * before forwarding real pages to the consumer's PageLoaded callback.
 */
using System;
using System.Collections.Specialized;
using Synetors.Controls.DataSource;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.DataSource.Transactions;
using System.Linq;


namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// Base class that provides most of the implementation for specifying multiple requests to retrieve the whole set of data
    /// </summary>
    internal abstract class BaseVirtualDataProvider
        : IDataSourceVirtualDataProvider, IDataSourceDataProvider, ISupportsDataChangeNotifications, IDataSourceSupportsCount
    {
        /// <summary>
        /// The current worker. It is null until the first request or refresh, and it is set back to
        /// null whenever it is shut down or refuses a request, so each use checks for null first.
        /// </summary>
        private AsyncVirtualDataSourceProviderWorker _worker;
        /// <summary>
        /// Worker-facing handler, set to RaisePageLoaded each time a worker is created and cleared
        /// with it; GetWorkerSettings passes it to the worker as PageLoaded.
        /// </summary>
        private DataSourcePageLoadedCallback _callback;
        private SortDescriptionCollection _sortDescriptions;
        private SortDescriptionCollection _groupDescriptions;
        private FilterExpressionCollection _filterExpressions;
        private SummaryDescriptionCollection _summaryDescriptions;
        /// <summary>
        /// Full item count last reported with a page, exposed as ActualCount.
        /// </summary>
        private int _currentFullCount;
        /// <summary>
        /// Schema adopted from the first page delivered while none was held; this class never
        /// clears it, and RefreshInternalOverride uses it to choose between the schema request and
        /// page 0.
        /// </summary>
        private IDataSourceSchema _currentSchema;
        /// <summary>
        /// The consumer's callback, distinct from _callback, which is what the worker calls.
        /// </summary>
        private DataSourcePageLoadedCallback _pageLoaded;
        private IDataSourceExecutionContext _executionContext;
        private bool _deferAutoRefresh;
        private string[] _propertiesRequested;
        private string[] _schemaIncludedProperties;
        /// <summary>
        /// Each flag is set when a fetch or refresh is posted and cleared when it runs, so repeated
        /// triggers before the dispatcher gets to it collapse into one.
        /// </summary>
        private bool _schemaFetchQueued;
        private bool _autoRefreshQueued;
        protected abstract AsyncVirtualDataSourceProviderWorker CreateWorker();
        /// <summary>
        /// Page indexes in request order, with high-priority requests at the front; kept next to
        /// the worker's own queue and trimmed by the remove methods.
        /// </summary>
        private LinkedList<int> _requests = new LinkedList<int>();
        /// <summary>
        /// Page size handed to each new worker through GetWorkerSettings until PageSizeRequested
        /// changes it.
        /// </summary>
        private int _pageSizeRequested = 50; 

        /// <summary>
        /// Subscribes to all four description collections, so any edit to sorting, grouping,
        /// filtering or summaries schedules a refresh.
        /// </summary>
        public BaseVirtualDataProvider()
        {
            _sortDescriptions = new SortDescriptionCollection();
            _sortDescriptions.AddListener(_sortDescriptions_CollectionChanged);

            _groupDescriptions = new SortDescriptionCollection();
            _groupDescriptions.AddListener(_groupDescriptions_CollectionChanged);

            _filterExpressions = new FilterExpressionCollection();
            _filterExpressions.AddListener(_filterExpressions_CollectionChanged);

            _summaryDescriptions = new SummaryDescriptionCollection();
            _summaryDescriptions.AddListener(_summaryDescriptions_CollectionChanged);
        }

        [Weak]
        private void _summaryDescriptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            QueueAutoRefresh();
        }

        [Weak]
        private void _filterExpressions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            QueueAutoRefresh();
        }

        [Weak]
        private void _groupDescriptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            QueueAutoRefresh();
        }

        [Weak]
        private void _sortDescriptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            QueueAutoRefresh();
        }

        /// <summary>
        /// Ignored entirely while DeferAutoRefresh is true. A worker that has shut down is
        /// discarded, and a new one is created on demand with RaisePageLoaded as its callback.
        /// </summary>
        public void AddPageRequest(int pageIndex, DataSourcePageRequestPriority priority)
        {
            if (DeferAutoRefresh)
            {
                return;
            }

            if (_worker != null && _worker.IsShutdown)
            {
                _worker = null;
                _callback = null;
            }

            if (_worker == null)
            {
                _callback = RaisePageLoaded;

                _worker = CreateWorker();
            }

            // High priority puts the index at the front of the local list, so the newest high
            // request is first; normal priority appends it.
            if (priority == DataSourcePageRequestPriority.High)
            {
                _requests.AddFirst(pageIndex);
            }
            else
            {
                _requests.AddLast(pageIndex);
            }

            // If the worker refuses the request, it is dropped and the call repeats: that creates
            // a fresh worker and records the page index in _requests a second time.
            if(!_worker.AddPageRequest(pageIndex, priority))
            {
                _worker = null;
                _callback = null;
                this.AddPageRequest(pageIndex, priority);
            }
        }

        /// <summary>
        /// Fills the page size, callback and execution context into settings supplied by a
        /// subclass; a null settings object comes back as null with nothing set.
        /// </summary>
        protected virtual AsyncVirtualDataSourceDataProviderWorkerSettings GetWorkerSettings(AsyncVirtualDataSourceDataProviderWorkerSettings settings)
        {
            if (settings != null)
            {
                settings.PageSizeRequested = _pageSizeRequested;
                settings.PageLoaded = _callback;
                settings.ExecutionContext = _executionContext;
            }

            return settings;
        }

        /// <summary>
        /// Creates a worker only when Valid allows it; otherwise _worker stays null, which
        /// RefreshInternalOverride and AddSchemaRequest check before requesting anything.
        /// </summary>
        private void InitWorker()
        {
            if (!Valid())
            {
                // we make valid only call into and call things that assume the virtual source is configured to fully operate
                return;
            }

            _callback = RaisePageLoaded;

            GetWorkerSettings(null);
           
            _worker = CreateWorker();
        }

        /// <summary>
        /// Subclasses override this to say whether they are configured enough to run a worker; the
        /// base class always allows it.
        /// </summary>
        protected virtual bool Valid()
        {
            return true;
        }

        /// <summary>
        /// Drops matching entries from the local list, then forwards the removal to the worker if
        /// one exists.
        /// </summary>
        public void RemovePageRequest(int pageIndex)
        {
            for (LinkedListNode<int> node = _requests.First; node != null; node = node.Next)
            {
                if (node.Value == pageIndex)
                {
                    _requests.Remove(node);
                }
            }

            if (_worker == null)
            {
                return;
            }

            _worker.RemovePageRequest(pageIndex);
        }

        public void RemoveAllPageRequests()
        {
            _requests.Clear();
            if (_worker == null)
            {
                return;
            }

            _worker.RemoveAllPageRequests();
        }

        /// <summary>
        /// Shuts down and forgets the worker; a later AddPageRequest or refresh creates a new one.
        /// </summary>
        public void Close()
        {
            if (_worker != null)
            {
                _worker.Shutdown();
                _worker = null;
                _callback = null;
            }
        }

        #region IDataSourceDataProvider

        /// <summary>
        /// Setting the consumer callback schedules a refresh, so pages start flowing to the new
        /// handler.
        /// </summary>
        public DataSourcePageLoadedCallback PageLoaded
        {
            get { return _pageLoaded; }
            set
            {
                _pageLoaded = value;
                QueueAutoRefresh();
            }
        }

        /// <summary>
        /// While no consumer callback is set, nothing is recorded, so ActualCount and ActualSchema
        /// keep their old values.
        /// </summary>
        [Weak]
        private void RaisePageLoaded(IDataSourcePage page, int fullCount, int actualPageSize)
        {
            if (this.PageLoaded != null)
            {
                _currentFullCount = fullCount;

                // While no schema is held, the page's schema is adopted and SchemaChanged fires
                // once with it and the full count; later pages do not raise it again.
                if (_currentSchema == null)
                {
                    _currentSchema = page != null ? page.Schema() : null;

                    if (SchemaChanged != null)
                    {
                        SchemaChanged(this, new DataSourceDataProviderSchemaChangedEventArgs(_currentSchema, _currentFullCount));
                    }
                }

                // The schema request page only carries the schema and count, so it is not
                // forwarded to PageLoaded.
                if (page.PageIndex() != AsyncVirtualDataSourceProviderWorker.SchemaRequestIndex)
                {
                    PageLoaded(page, fullCount, actualPageSize);
                }
            }
        }

        public int PageSizeRequested
        {
            get { return _pageSizeRequested; }
            set
            {
                _pageSizeRequested = value;
                QueueAutoRefresh();
            }
        }

        /// <summary>
        /// Items are expected to be string-keyed dictionaries; the cast throws for any other type,
        /// and a missing key yields null.
        /// </summary>
        public object GetItemValue(object item, string valueName)
        {
            Dictionary<string, object> dict = (Dictionary<string, object>)item;
            if (dict.ContainsKey(valueName))
            {
                return dict[valueName];
            }

            return null;
        }

        public event DataSourceDataProviderSchemaChangedHandler SchemaChanged;

        public int ActualCount
        {
            get { return _currentFullCount; }
        }

        public IDataSourceSchema ActualSchema
        {
            get { return _currentSchema; }
        }

        public IDataSourceExecutionContext ExecutionContext
        {
            get
            {
                return _executionContext;
            }

            set
            {
                _executionContext = value;
                QueueAutoRefresh();
            }
        }

        public IDataSourceDataProviderUpdateNotifier UpdateNotifier
        {
            get;
            set;
        }

        /// <summary>
        /// While true, AddPageRequest and QueueAutoRefresh do nothing, and a refresh that was
        /// already posted is cancelled when it runs; turning it off queues a refresh to catch up on
        /// changes made in the meantime.
        /// </summary>
        public bool DeferAutoRefresh
        {
            get
            {
                return _deferAutoRefresh;
            }

            set
            {
                _deferAutoRefresh = value;
                if (!_deferAutoRefresh)
                {
                    QueueAutoRefresh();
                }
                
                if (_deferAutoRefresh && this.Valid() && _currentSchema == null)
                {
                    this.QueueAutoRefresh();
                }
            }
        }

        public virtual bool IsSortingSupported
        {
            get { return true; }
        }

        public virtual bool IsGroupingSupported
        {
            get { return true; }
        }

        public virtual bool IsFilteringSupported
        {
            get { return true; }
        }

        public SortDescriptionCollection SortDescriptions
        {
            get { return _sortDescriptions; }
        }

        public SortDescriptionCollection GroupDescriptions
        {
            get { return _groupDescriptions; }
        }

        public SummaryDescriptionCollection SummaryDescriptions
        {
            get { return _summaryDescriptions; }
        }

        public FilterExpressionCollection FilterExpressions
        {
            get { return _filterExpressions; }
        }

        public string[] PropertiesRequested
        {
            get
            {
                return _propertiesRequested;
            }

            set
            {
                _propertiesRequested = value;
                QueueAutoRefresh();
            }
        }

        public string[] SchemaIncludedProperties
        {
            get
            {
                return _schemaIncludedProperties;
            }

            set
            {
                _schemaIncludedProperties = value;
                QueueAutoRefresh();
            }
        }

        public DataSourceSummaryScope SummaryScope
        {
            get;
            set;
        }

        public bool NotifyUsingSourceIndexes
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Index lookups are not offered, which matches IndexOfItem and IndexOfKey both returning
        /// -1.
        /// </summary>
        public bool IsItemIndexLookupSupported
        {
            get { return false; }
        }

        public bool IsKeyIndexLookupSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Each Notify method forwards to UpdateNotifier when one is attached and does nothing
        /// otherwise.
        /// </summary>
        public void NotifyClearItems()
        {
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyClearItems();
            }
        }

        public void NotifyInsertItem(int index, object newItem)
        {
            if (UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifyInsertItem(index, newItem);
            }
        }

        public void NotifyRemoveItem(int index, object oldItem)
        {
            if (UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifyRemoveItem(index, oldItem);
            }
        }

        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            if (UpdateNotifier != null)
            {
                this.UpdateNotifier.NotifySetItem(index, oldItem, newItem);
            }
        }

        /// <summary>
        /// Posts at most one schema fetch at a time; without an execution context nothing is queued
        /// and the flag stays false.
        /// </summary>
        public void QueueSchemaFetch()
        {
            if (_schemaFetchQueued)
            {
                return;
            }

            if (this.ExecutionContext != null)
            {
                _schemaFetchQueued = true;
                this.ExecutionContext.EnqueueAction(this.DoSchemaFetch);
            }
        }

        [Weak]
        private void DoSchemaFetch()
        {
            // A posted run whose flag is already cleared does nothing.
            if (!_schemaFetchQueued)
            {
                return;
            }

            _schemaFetchQueued = false;

            SchemaFetchInternal();
        }

        private void SchemaFetchInternal()
        {
            this.SchemaFetchInternalOverride();
        }

        /// <summary>
        /// Rebuilds the worker from scratch, discarding pending page requests, then asks the new
        /// worker for the schema page at high priority.
        /// </summary>
        protected virtual void SchemaFetchInternalOverride()
        {
            this.RemoveAllPageRequests();

            this.Close();
            this.InitWorker();

            this.AddSchemaRequest();
        }

        /// <summary>
        /// Does nothing when InitWorker created no worker because Valid returned false.
        /// </summary>
        protected void AddSchemaRequest()
        {
            if (_worker != null)
            {
                _worker.AddPageRequest(AsyncVirtualDataSourceProviderWorker.SchemaRequestIndex, DataSourcePageRequestPriority.High);
            }
        }

        /// <summary>
        /// Collapses any number of triggers into one posted DoRefreshInternal. It is skipped while
        /// deferred and while no execution context is set; settings changed before that take effect
        /// once ExecutionContext is assigned, because that setter queues a refresh too.
        /// </summary>
        public void QueueAutoRefresh()
        {
            if (DeferAutoRefresh)
            {
                return;
            }

            if (_autoRefreshQueued)
            {
                return;
            }

            if (this.ExecutionContext != null)
            {
                _autoRefreshQueued = true;
                this.ExecutionContext.EnqueueAction(this.DoRefreshInternal);
            }
        }

        [Weak]
        private void DoRefreshInternal()
        {
            // A refresh posted before deferring began is cancelled here, and its flag is cleared
            // so a later QueueAutoRefresh can post again.
            if (DeferAutoRefresh)
            {
                _autoRefreshQueued = false;
                return;
            }

            if (!_autoRefreshQueued)
            {
                return;
            }

            _autoRefreshQueued = false;

            RefreshInternal();
        }

        private void RefreshInternal()
        {
            RefreshInternalOverride();
        }

        /// <summary>
        /// When no schema is known yet, the schema request goes first; otherwise page 0 is
        /// requested at normal priority to reload from the start.
        /// </summary>
        protected virtual void RefreshInternalOverride()
        {
            this.RemoveAllPageRequests();

            this.Close();
            this.InitWorker();

            if (_worker == null)
            {
                return;
            }

            if (this.ActualSchema == null)
            {
                _worker.AddPageRequest(AsyncVirtualDataSourceProviderWorker.SchemaRequestIndex, DataSourcePageRequestPriority.High);
            }
            else
            {
                _worker.AddPageRequest(0, DataSourcePageRequestPriority.Normal);
            }
        }



        /// <summary>
        /// Runs a queued refresh now instead of waiting for the dispatcher. If none is queued it
        /// does nothing, and the posted call later finds the flag cleared and returns.
        /// </summary>
        public void FlushAutoRefresh()
        {
            DoRefreshInternal();
        }

        /// <summary>
        /// Rebuilds immediately, bypassing both the queue flag and the DeferAutoRefresh checks.
        /// </summary>
        public void Refresh()
        {
            RefreshInternal();
        }
        #endregion IDataSourceDataProvider

        #region IDataSourceVirtualDataProvider
        public int IndexOfItem(object item)
        {
            return -1;
        }

        public int IndexOfKey(object[] key)
        {
            return -1;
        }

        #endregion IDataSourceVirtualDataProvider

        /// <summary>
        /// Looks up a top-level property by exact name in the current schema. Dotted paths, unknown
        /// names and a missing schema all fall back to ObjectValue; for example "Customer.Name"
        /// yields ObjectValue even when Customer is in the schema.
        /// </summary>
        public DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath)
        {
            if (this.ActualSchema == null)
            {
                return DataSourceSchemaPropertyType.ObjectValue;
            }

            if (propertyPath.Contains("."))
            {
                return DataSourceSchemaPropertyType.ObjectValue;
            }
            for (int i = 0; i < ActualSchema.PropertyNames.Length; i++)
            {
                if (ActualSchema.PropertyNames[i] == propertyPath)
                {
                    return ActualSchema.PropertyTypes[i];
                }
            }

            return DataSourceSchemaPropertyType.ObjectValue;
        }

        public void SetItemValue(object item, string valueName, object value)
        {
        }

        public void RemoveItem(object item)
        {
        }

        public void AddItem(object item)
        {
        }

        /// <summary>
        /// Forwarded only when a worker exists; with no worker, the changes go nowhere.
        /// </summary>
        public void CreateBatchRequest(Synetors.Controls.DataSource.Transactions.TransactionState[] changes)
        {
            if (_worker != null)
            {
                _worker.CreateBatchRequest(changes);
            }
        }

        public DataSourceBatchCompletedCallback BatchCompleted
        {
            get;
            set;
        }
    }

}
