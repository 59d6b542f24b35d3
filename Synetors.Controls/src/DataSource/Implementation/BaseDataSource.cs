/*
 * Adapts rows from a data provider (ActualBaseDataProvider) for a consumer that listens through
 * UpdateNotifier, and records edits as transactions keyed by primary-key arrays. Settings flow one
 * way: each setter calls OnPropertyUpdated, which raises PropertyChanged and then
 * PropertyUpdatedOverride, which pushes the value to the provider and usually queues a refresh.
 * QueueAutoRefresh enqueues DoRefreshInternal on the ExecutionContext at most once at a time, and
 * RefreshInternal then pulls schema, count and key from the provider. Changes flow back the other
 * way: provider change callbacks enter through OnSetItem, OnInsertItem, OnRemoveItem and
 * OnClearItems, which recompute ActualCount before they broadcast to UpdateNotifier. Edits, undo,
 * redo and commits go through TransactionService, and each affected visible row, plus its pinned
 * shifted copy where found, is re-sent to the consumer as a set-item notification with the same
 * object as old and new value.
 */
namespace Synetors.Controls.DataSource.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.DataSource.Transactions;
    using Synetors.Controls.DataSource.Internal;
    // The data source's own collection, not the one System.ComponentModel also names so.
    using SortDescriptionCollection = Synetors.Controls.DataSource.SortDescriptionCollection;

    /// <summary>
    /// Most row lookups here are virtual and return null, -1 or false in this class, so the
    /// transaction notifications below only reach rows once a derived class implements
    /// GetItemAtIndex, IndexOfKey, GetStickyRows and IsRowPinned.
    /// </summary>
    [Widget]
    [DontHide]
    [TSIgnore]
    [DontObfuscate]
    [JsonAPIWidget]
    [BlazorWidget]
    [WpfIgnoreWidget]
    public abstract class BaseDataSource : IDataSource, ISupportsDataChangeNotifications, IDataSourceSupportsIndexedAccess, IDataSourceSupportsCount, IEditableDataSource, INotifyPropertyChanged
    {
        /// <summary>
        /// When true, UpdatePropertyAtKey and RemoveItemByKey send row notifications as soon as the
        /// edit is recorded. The value is also passed to TransactionService.Commit by CommitEdits.
        /// </summary>
        private bool _isBatchingEnabled;

        /// <summary>
        /// The four collections are created once in the constructor and never replaced. While a
        /// provider is attached, each one's SyncTarget points at the provider's matching
        /// collection.
        /// </summary>
        private SortDescriptionCollection _sortDescriptions;
        private SortDescriptionCollection _groupDescriptions;
        private FilterExpressionCollection _filterExpressions;
        private SummaryDescriptionCollection _summaryDescriptions;

        /// <summary>
        /// Most members null-check this provider. With no provider, the forwarding methods do
        /// nothing, GetItemProperty returns null and IsCRUDSupported is false.
        /// </summary>
        [DontObfuscate]
        protected abstract IDataSourceDataProvider ActualBaseDataProvider { get; }

        private IDataSourceDataProvider _actualBaseDataProvider;

        /// <summary>
        /// The name constants are the keys passed to OnPropertyUpdated, raised as PropertyChanged
        /// names and matched in the PropertyUpdatedOverride switch.
        /// </summary>
        internal const string ActualBaseDataProviderPropertyName = "ActualBaseDataProvider";
        internal const string ActualSchemaPropertyName = "ActualSchema";
        private IDataSourceSchema _actualSchema;
        internal const string ActualCountPropertyName = "ActualCount";
        /// <summary>
        /// Always written through ResolveFullCount, so it holds the count this source exposes
        /// rather than the provider's raw count.
        /// </summary>
        private int _actualCount;
        internal const string FirstVisibleIndexRequestedPropertyName = "FirstVisibleIndexRequested";
        /// <summary>
        /// Together with _lastVisibleIndexRequested, this sets the range that GetStickyRows
        /// searches by default and that EnsureComparables scans for a sample row.
        /// </summary>
        private int _firstVisibleIndexRequested;
        internal const string LastVisibleIndexRequestedPropertyName = "LastVisibleIndexRequested";
        private int _lastVisibleIndexRequested;
        internal const string UpdateNotifierPropertyName = "UpdateNotifier";
        /// <summary>
        /// The downstream consumer of row notifications. Every use is null-checked, so while it is
        /// null, edits and provider changes are recorded but not announced.
        /// </summary>
        private IDataSourceUpdateNotifier _updateNotifier;
        /// <summary>
        /// Created once in the constructor and handed to every provider that is attached, so
        /// provider-side changes come back into this instance.
        /// </summary>
        private IDataSourceDataProviderUpdateNotifier _dataProviderUpdateNotifier;
        internal const string ExecutionContextPropertyName = "ExecutionContext";
        private IDataSourceExecutionContext _executionContext;

        private bool _isInitializing;

        internal const string SummaryScopePropertyName = "SummaryScope";
        private DataSourceSummaryScope _summaryScope;
        internal const string DeferAutoRefreshPropertyName = "DeferAutoRefresh";
        /// <summary>
        /// While true, QueueAutoRefresh does nothing and a queued DoRefreshInternal only clears its
        /// flag. Schema changes are then applied at once in BaseDataProvider_SchemaChanged.
        /// </summary>
        private bool _deferAutoRefresh;
        internal const string PrimaryKeyPropertyName = "PrimaryKey";
        /// <summary>
        /// The key fields the caller asked for. Setting it copies the array reference into
        /// _actualPrimaryKey through PropertyUpdatedOverride.
        /// </summary>
        private string[] _primaryKey;
        internal const string ActualPrimaryKeyPropertyName = "ActualPrimaryKey";
        /// <summary>
        /// The key fields in effect. It comes from PrimaryKey when that is set, or from the
        /// schema's key during RefreshInternal while PrimaryKey is null. It must be non-null for
        /// any CRUD operation.
        /// </summary>
        private string[] _actualPrimaryKey;
        internal const string PropertiesRequestedPropertyName = "PropertiesRequested";
        private string[] _propertiesRequested;
        internal const string SchemaIncludedPropertiesPropertyName = "SchemaIncludedProperties";
        private string[] _schemaIncludedProperties;
        internal const string NotifyUsingSourceIndexesPropertyName = "NotifyUsingSourceIndexes";
        private bool _notifyUsingSourceIndexes;

        /// <summary>
        /// Set when the provider reports a new schema. RefreshInternal clears it after
        /// RefreshInternalOverride and raises SchemaChanged once for it.
        /// </summary>
        private bool _schemaDirty;

        /// <summary>
        /// Keeps DoRefreshInternal from being enqueued more than once. QueueAutoRefresh sets it,
        /// and DoRefreshInternal clears it before it calls RefreshInternal.
        /// </summary>
        internal bool _autoRefreshQueued;

        internal const string SectionHeaderDisplayModePropertyName = "SectionHeaderDisplayMode";
        private DataSourceSectionHeaderDisplayMode _sectionHeaderDisplayMode;
        internal const string IsSectionCollapsablePropertyName = "IsSectionCollapsable";
        /// <summary>
        /// Collapsable, expanded by default, content visible, section headers, shifted rows and
        /// summary rows start true. The other section flags start false.
        /// </summary>
        private bool _isSectionCollapsable = true;
        /// <summary>
        /// Has no name constant, and its setter raises no change notification.
        /// </summary>
        private bool _isSectionExpandedDefault = true;
        internal const string IncludeSummaryRowsInSectionPropertyName = "IncludeSummaryRowsInSection";
        private bool _includeSummaryRowsInSection;
        internal const string IsSectionSummaryRowsAtBottomPropertyName = "IsSectionSummaryRowsAtBottom";
        private bool _isSectionSummaryRowsAtBottom;
        internal const string IsSectionHeaderNormalRowPropertyName = "IsSectionHeaderNormalRow";
        private bool _isSectionHeaderNormalRow;
        internal const string IsSectionContentVisiblePropertyName = "IsSectionContentVisible";
        private bool _isSectionContentVisible = true;
        internal const string ShouldEmitSectionHeadersPropertyName = "ShouldEmitSectionHeaders";
        private bool _shouldEmitSectionHeaders = true;
        private bool _shouldEmitSectionFooters;
        internal const string ShouldEmitSectionFootersPropertyName = "ShouldEmitSectionFooters";
        internal const string ShouldEmitShiftedRowsPropertyName = "ShouldEmitShiftedRows";
        private bool _shouldEmitShiftedRows = true;
        internal const string ShouldEmitSummaryRowsPropertyName = "ShouldEmitSummaryRows";
        private bool _shouldEmitSummaryRows = true;

        /// <summary>
        /// Set by a provider schema change. EnsureComparables clears it only after it finds a
        /// normal row to sample.
        /// </summary>
        protected bool _comparablesDirty;
        /// <summary>
        /// One entry per schema property, in schema order, telling whether the sampled value's type
        /// implements IComparable.
        /// </summary>
        protected bool[] _schemaComparables;

        public BaseDataSource()
        {
            // The notifier is created before anything else, so it already exists when any provider
            // is attached later.
            _dataProviderUpdateNotifier = new DefaultDataSourceDataProviderUpdateNotifier(this);

            _sortDescriptions = new SortDescriptionCollection();
            _groupDescriptions = new SortDescriptionCollection();
            _summaryDescriptions = new SummaryDescriptionCollection();
            // Each listener forwards a collection change to a virtual On...Changed hook, which by
            // default queues an auto refresh.
            _sortDescriptions.AddListener(SortDescriptions_CollectionChanged);
            _groupDescriptions.AddListener(GroupDescriptions_CollectionChanged);
            _summaryDescriptions.AddListener(SummaryDescriptions_CollectionChanged);

            _filterExpressions = new FilterExpressionCollection();
            _filterExpressions.AddListener(FilterExpressions_CollectionChanged);

            // The service gets Merge to fold one update container into another, Clone to copy a
            // container, and a comparer that decides when two transaction IDs name the same row.
            TransactionService = new TransactionService(Merge,Clone,new TransactionKeyEqualityComparer());
            // Subscribed here so that commits and redos performed by the service re-render the
            // affected rows.
            TransactionService.StateChanged += OnTransactionServiceStateChanged;
        }
        
        /// <summary>
        /// Assigned only in the constructor. IsCRUDSupported still null-checks it before any
        /// editing path uses it.
        /// </summary>
        protected TransactionService TransactionService { get; private set; }

        /// <summary>
        /// Re-renders the first row touched by a Commit or Redo event, and that row's shifted copy,
        /// then always passes the event on to OnTransactionEvent.
        /// </summary>
        [UnownedAttribute]
        private void OnTransactionServiceStateChanged(TransactionEvent eventType, object eventData)
        {
            // Any other event type skips the row notifications but still reaches
            // OnTransactionEvent at the end.
            if (eventType == TransactionEvent.Commit || eventType == TransactionEvent.Redo)
            {
                if (UpdateNotifier != null)
                {
                    // A commit sends its aggregated changes, a redo its history. Only the first
                    // change decides which row is refreshed; the remaining ones raise no row
                    // notification from here.
                    TransactionState firstChange = (eventData as TransactionCommit)?.Changes[0];
                    // When eventData is not a TransactionCommit, firstChange is null and the
                    // payload is cast to TransactionHistory. A payload of any other type makes
                    // this cast throw.
                    Transaction firstTransaction = firstChange != null
                        ? new Transaction { ID = firstChange.ID, Type = firstChange.TransactionType }
                        : ((TransactionHistory)eventData).Transactions[0];
                    // Add transactions store the new item itself as the ID rather than a key
                    // array, so only updates and deletes are looked up by index.
                    if (firstTransaction.Type == TransactionType.Update
                        || firstTransaction.Type == TransactionType.Delete)
                    {
                        object[] transactionKey = (object[])firstTransaction.ID;
                        // -1 means the row has no index in this source, for example because the
                        // base IndexOfKey always returns -1. In that case nothing is re-sent.
                        int rowIndex = this.IndexOfKey(transactionKey);
                        if (rowIndex > -1)
                        {
                            object item = this.GetItemAtIndex(rowIndex);
                            // Passing the same object as old and new value asks the consumer to
                            // redraw the row without replacing it.
                            UpdateNotifier.NotifySetItem(rowIndex, item, item);
                            // A pinned row also appears among the sticky rows as a ShiftedRow
                            // whose TargetRow refers to the same item. Matching is by reference,
                            // and the loop stops at the first match.
                            int[] pinnedRows = this.GetStickyRows();
                            if (pinnedRows != null)
                            {
                                for (int i = 0; i < pinnedRows.Length; i++)
                                {
                                    int pinnedRow = pinnedRows[i];
                                    DataSourceSpecialRow pinnedRowData = this.GetItemAtIndex(pinnedRow) as DataSourceSpecialRow;
                                    if (pinnedRowData != null && pinnedRowData.RowType == DataSourceRowType.ShiftedRow && pinnedRowData.TargetRow == item)
                                    {
                                        UpdateNotifier.NotifySetItem(pinnedRow, pinnedRowData, pinnedRowData);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs for every event type, after any row notifications, so a derived class sees the
            // rows already refreshed.
            this.OnTransactionEvent(eventType, eventData);
        }

        /// <summary>
        /// Hook for derived classes. It receives the raw event type and payload from
        /// TransactionService. The base version does nothing.
        /// </summary>
        protected virtual void OnTransactionEvent(TransactionEvent eventType, object eventData)
        {
            // no-op
        }


        /// <summary>
        /// Gate for every editing and edit-query method. When it fails they do nothing or return
        /// -1, false or an empty array. IsReadOnly can flip it at any time without raising a
        /// notification.
        /// </summary>
        protected virtual bool IsCRUDSupported()
        {
            return !this.IsReadOnly && this.ActualPrimaryKey != null && this.ActualBaseDataProvider != null && this.TransactionService != null;
        }

        /// <summary>
        /// Overlays the right container onto the left one in place, and the right side wins on
        /// shared names. Example: left {Name:"A", Age:3} merged with right {Age:4} leaves left as
        /// {Name:"A", Age:4}. If either side is null, it does nothing.
        /// </summary>
        [WeakAttribute]
        private void Merge(object left, object right)
        {
            if (left != null && right != null)
            {
                Dictionary<string, object> toContainer = (Dictionary<string, object>)left;
                Dictionary<string, object> fromContainer = (Dictionary<string, object>)right;

                foreach (var kvp in fromContainer)
                {
                    // Either branch leaves toContainer holding the incoming value under this name.
                    if (toContainer.ContainsKey(kvp.Key))
                    {
                        toContainer[kvp.Key] = kvp.Value;
                    }
                    else
                    {
                        toContainer.Add(kvp.Key, kvp.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Makes a shallow copy of an update container. The names and value references are copied
        /// into a new dictionary, so a mutable value object stays shared between the two. A null
        /// source returns null.
        /// </summary>
        [WeakAttribute]
        [JAVAClientName("cloneWithSource")][KotlinClientName("cloneWithSource")]
        private object Clone(object source)
        {
            if (source != null)
            {
                Dictionary<string, object> transactionContainer = (Dictionary<string, object>)source;
                
                Dictionary<string, object> newContainer = new Dictionary<string, object>();
                foreach (var kvp in transactionContainer)
                {
                    newContainer.Add(kvp.Key, kvp.Value);
                }
                return newContainer;
            }
            return null;
        }

        /// <summary>
        /// A plain flag with no change notification. Setting it true makes IsCRUDSupported false,
        /// which turns every edit method into a no-op.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// A plain virtual flag. Changing it raises no PropertyChanged and queues no refresh.
        /// </summary>
        public virtual bool IsBatchingEnabled
        {
            get
            {
                return _isBatchingEnabled;
            }
            set
            {
                _isBatchingEnabled = value;
            }
        }

        /// <summary>
        /// Reads the service directly without the IsCRUDSupported check, so it reports the
        /// service's undo state even while IsReadOnly is set.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return this.TransactionService.CanUndo;
            }
        }

        public bool CanRedo
        {
            get
            {
                return this.TransactionService.CanRedo;
            }
        }

        /// <summary>
        /// True when the service reports at least one aggregated change for commit ID -1. Like
        /// CanUndo, it skips the IsCRUDSupported check.
        /// </summary>
        public bool CanCommit
        {
            get
            {
                return this.TransactionService.GetAggregatedChanges(-1).Length > 0;
            }
        }
        
        /// <summary>
        /// Records a one-property edit and returns its transaction ID, or -1 when CRUD is
        /// unsupported. The key may be a one-element array holding a shifted row; it is replaced by
        /// the target row's key. Row notifications are sent here only for batched or pending edits.
        /// </summary>
        public virtual int UpdatePropertyAtKey([MutableParameter] object[] key, string propertyPath, object value,bool isPending = false)
        {
            if (this.IsCRUDSupported())
            {
                DataSourceSpecialRow shiftedRow = null;
                // This repeats ResolveKey inline because the shifted row itself is still needed
                // later to refresh its pinned copy.
                if ((key.Length == 1) && key[0] is DataSourceSpecialRow)
                {
                    DataSourceSpecialRow sr = (DataSourceSpecialRow)key[0];
                    if (sr.RowType == DataSourceRowType.ShiftedRow)
                    {
                        shiftedRow = sr;

                        // Allocates one slot per key field. For example, with ActualPrimaryKey
                        // ["Id","Region"] the target row's two values fill a two-element array
                        // through GetPrimaryKeyValue.
                        if (this.ActualPrimaryKey != null)
                        {
                            key = new object[this.ActualPrimaryKey.Length];
                            this.GetPrimaryKeyValue(shiftedRow.TargetRow, key);
                        }
                        else
                        {
                            key = new object[] { shiftedRow.TargetRow };
                        }
                    }
                }
                
                // Each call carries only the one edited property. Containers for the same row can
                // later be combined through the Merge delegate given to the service.
                Dictionary<string, object> container = new Dictionary<string, object>();
                container.Add(propertyPath, value);

                Transaction data = new Transaction();
                data.ID = key;
                data.Value = container;
                data.Type = TransactionType.Update;
                // A pending edit stays in the service's pending store until
                // AcceptPendingTransaction or RejectPendingTransaction is called with the returned
                // ID.
                this.TransactionService.Add(data, isPending);

                // When neither batching nor pending applies, nothing is announced here. The
                // consumer learns of the edit only through a later commit or transaction event.
                if ((this.IsBatchingEnabled || isPending) && this.UpdateNotifier != null)
                {
                    // The key now names the target row, so this index points at the normal row,
                    // not at its shifted copy.
                    int activeIndex = this.IndexOfKey(key);
                    if (activeIndex > -1)
                    {
                        object item = this.GetItemAtIndex(activeIndex);
                        UpdateNotifier.NotifySetItem(activeIndex, item, item);
                    }

                    // This runs even when activeIndex is -1. The base IsRowPinned returns false
                    // for every row.
                    if (this.IsRowPinned(activeIndex))
                    {
                        int pinnedRow = -1;
                        // An edit made through a shifted row finds that row's index directly.
                        // Otherwise the sticky rows are scanned, and the first ShiftedRow among
                        // them is taken without its TargetRow being compared.
                        if (shiftedRow != null)
                        {
                            pinnedRow = this.IndexOfItem(shiftedRow);
                        }
                        else
                        {
                            int[] pinnedRows = this.GetStickyRows();
                            if (pinnedRows != null)
                            {
                                for (int i = 0; i < pinnedRows.Length; i++)
                                {
                                    DataSourceSpecialRow testShiftedRow = this.GetItemAtIndex(pinnedRows[i]) as DataSourceSpecialRow;
                                    if (testShiftedRow != null && testShiftedRow.RowType == DataSourceRowType.ShiftedRow)
                                    {
                                        shiftedRow = testShiftedRow;
                                        pinnedRow = pinnedRows[i];
                                        break;
                                    }

                                }
                            }
                        }                        
                        if (pinnedRow > -1)
                        {
                            UpdateNotifier.NotifySetItem(pinnedRow, shiftedRow, shiftedRow);
                        }
                    }
                }
                // Read after Add, so the caller can later accept, reject or attach an error to
                // this transaction by its ID.
                return data.TransactionID;
            }
            return -1;
        }

        /// <summary>
        /// Records a Delete for the row. The key is resolved from a shifted row the same way as in
        /// UpdatePropertyAtKey. Deletes are never pending here, so only IsBatchingEnabled decides
        /// whether rows are re-sent right away.
        /// </summary>
        public virtual void RemoveItemByKey([MutableParameter] object[] key)
        {
            if (this.IsCRUDSupported())
            {
                DataSourceSpecialRow shiftedRow = null;
                if ((key.Length == 1) && key[0] is DataSourceSpecialRow)
                {                    
                    DataSourceSpecialRow sr = (DataSourceSpecialRow)key[0];
                    if (sr.RowType == DataSourceRowType.ShiftedRow)
                    {
                        shiftedRow = sr;

                        if (this.ActualPrimaryKey != null)
                        {
                            key = new object[this.ActualPrimaryKey.Length];
                            this.GetPrimaryKeyValue(shiftedRow.TargetRow, key);
                        }
                        else
                        {
                            key = new object[] { shiftedRow.TargetRow };
                        }
                    }
                }

                Transaction data = new Transaction();
                data.ID = key;
                data.Type = TransactionType.Delete;
                this.TransactionService.Add(data,false);

                // The deleted row is re-sent, not removed, so the consumer can draw it in its
                // pending-delete state until a commit.
                if (this.IsBatchingEnabled && this.UpdateNotifier != null)
                {
                    int activeIndex = this.IndexOfKey(key);
                    if (activeIndex > -1)
                    {
                        object item = this.GetItemAtIndex(activeIndex);
                        UpdateNotifier.NotifySetItem(activeIndex, item, item);
                    }

                    if (this.IsRowPinned(activeIndex))
                    {
                        int pinnedRow = -1;
                        if (shiftedRow != null)
                        {
                            pinnedRow = this.IndexOfItem(shiftedRow);
                        }
                        else
                        {                            
                            int[] pinnedRows = this.GetStickyRows();
                            if (pinnedRows != null)
                            {
                                for (int i = 0; i < pinnedRows.Length; i++)
                                {
                                    DataSourceSpecialRow testShiftedRow = this.GetItemAtIndex(pinnedRows[i]) as DataSourceSpecialRow;
                                    if (testShiftedRow != null && testShiftedRow.RowType == DataSourceRowType.ShiftedRow)
                                    {
                                        shiftedRow = testShiftedRow;
                                        pinnedRow = pinnedRows[i];
                                        break;
                                    }
                                }
                            }
                        }
                        if (pinnedRow > -1)
                        {
                            UpdateNotifier.NotifySetItem(pinnedRow,shiftedRow, shiftedRow);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Turns an item into the key that RemoveItemByKey expects. A special row is wrapped as-is
        /// so RemoveItemByKey can resolve a shifted row. With an empty key-field array, the item
        /// itself becomes the one-element key. Otherwise the key field values are read from the
        /// item.
        /// </summary>
        public void RemoveItem(object item)
        {
            if (this.IsCRUDSupported())
            {
                object[] key;
                if (item is DataSourceSpecialRow)
                {
                    key = new object[] { item };
                }
                else if (this.ActualPrimaryKey == null ||this.ActualPrimaryKey.Length < 1)
                {
                    key = new object[] { item };
                }
                else
                {
                    // Example: with ActualPrimaryKey ["Id"] and an item whose Id is 7, the key
                    // becomes {7}.
                    key = new object[this.ActualPrimaryKey.Length];
                    this.GetPrimaryKeyValue(item, key);
                }
                this.RemoveItemByKey(key);
            }
        }

        [BlazorSuppressWidgetMember]
        public void AddItem(object item)
        {
            if (this.IsCRUDSupported())
            {
                if (item is DataSourceSpecialRow)
                {
                    // sections or shifted rows cannot Add
                    return;
                }

                Transaction data = new Transaction();
                data.ID = new object[] { item };
                data.Type = TransactionType.Add;
                this.TransactionService.Add(data,false);
            }
        }

        /// <summary>
        /// An unknown or already-resolved ID is ignored. Saving sends no row notification from
        /// here.
        /// </summary>
        public void AcceptPendingTransaction(int transactionID)
        {
            if (this.IsCRUDSupported() && this.TransactionService.GetPendingTransaction(transactionID) != null)
            {
                this.TransactionService.SavePendingTransaction(transactionID);
            }
        }

        /// <summary>
        /// Drops a pending transaction and re-sends its row, and the matching shifted copy, so the
        /// consumer stops showing the rejected value. Adds are skipped because their ID holds the
        /// item rather than a key.
        /// </summary>
        public void RejectPendingTransaction(int transactionID)
        {
            if (this.IsCRUDSupported() )
            {
                Transaction t = TransactionService.GetPendingTransaction(transactionID);
                if (t != null)
                {
                    this.TransactionService.ClearPending(transactionID);
                    if (UpdateNotifier != null && t.Type != TransactionType.Add)
                    {
                        object[] key = (object[])t.ID;
                        int activeIndex = this.IndexOfKey(key);
                        if (activeIndex > -1)
                        {
                            object item = this.GetItemAtIndex(activeIndex);
                            UpdateNotifier.NotifySetItem(activeIndex, item, item);
                        
                            int[] pinnedRows = this.GetStickyRows();
                            if (pinnedRows != null)
                            {
                                for (int i = 0; i < pinnedRows.Length; i++)
                                {                                    
                                    DataSourceSpecialRow shiftedRow = this.GetItemAtIndex(pinnedRows[i]) as DataSourceSpecialRow;
                                    if (shiftedRow != null && shiftedRow.RowType == DataSourceRowType.ShiftedRow && shiftedRow.TargetRow == item)
                                    {
                                        UpdateNotifier.NotifySetItem(pinnedRows[i], shiftedRow, shiftedRow);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits the service's transactions and returns the commit ID from
        /// TransactionService.Commit, or -1 when CRUD is unsupported.
        /// </summary>
        public int CommitEdits(bool isPending)
        {
            if (this.IsCRUDSupported())
            {
                // Counted before Commit runs, so the test below looks at the pending state that
                // existed going in.
                bool hadChanges = TransactionService.GetPendingTransactions().Length > 0;
                int tID = TransactionService.Commit(isPending,this.IsBatchingEnabled);
                // A result of -1 while pending transactions existed leads to one full clear
                // notification rather than per-row ones.
                if (tID == -1 & hadChanges && UpdateNotifier != null)
                {
                    UpdateNotifier.NotifyClearItems();
                }
                return tID;
            }
            return -1;
        }

        public void CancelEdits()
        {
            if (this.IsCRUDSupported())
            {
                // we don't use reject to avoid individual notifications for each row.
                TransactionService.Clear(true);
                if (this.UpdateNotifier != null)
                {
                    this.UpdateNotifier.NotifyClearItems();
                }
            }
        }
        /// <summary>
        /// Accepts a pending commit and then re-sends each non-Add row it touched that has an
        /// index. Shifted copies are not refreshed here, and unknown commit IDs are ignored.
        /// </summary>
        public void AcceptPendingCommit(int commitID)
        {
            if (this.IsCRUDSupported())
            {
                TransactionCommit commit = this.TransactionService.GetPendingCommit(commitID);
                if (commit != null)
                {
                    // The commit's changes were read before this call, so they stay available for
                    // the notification loop after the service accepts the commit.
                    this.TransactionService.AcceptCommit(commitID);

                    if (UpdateNotifier != null)
                    {
                        for (int i = 0;i < commit.Changes.Length;i++)
                        {
                            if (commit.Changes[i].TransactionType != TransactionType.Add)
                            {
                                object[] data = (object[])commit.Changes[i].ID;
                                int activeIndex = this.IndexOfKey(data);
                                if (activeIndex > -1)
                                {
                                    object item = this.GetItemAtIndex(activeIndex);
                                    UpdateNotifier.NotifySetItem(activeIndex,item, item);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AcceptPendingCommit, but rejects the commit so the rows fall back to their prior
        /// values before they are re-sent.
        /// </summary>
        public void RejectPendingCommit(int commitID)
        {
            if (this.IsCRUDSupported())
            {
                TransactionCommit commit = this.TransactionService.GetPendingCommit(commitID);
                if (commit != null)
                {
                    this.TransactionService.RejectCommit(commitID);

                    if (UpdateNotifier != null)
                    {
                        for (int i = 0;i < commit.Changes.Length;i++)
                        {
                            if (commit.Changes[i].TransactionType != TransactionType.Add)
                            {
                                object[] data = (object[])commit.Changes[i].ID;
                                int activeIndex = this.IndexOfKey(data);
                                if (activeIndex > -1)
                                {
                                    object item = this.GetItemAtIndex(activeIndex);
                                    UpdateNotifier.NotifySetItem(activeIndex,item, item);
                                }
                            }
                        }
                    }
                }
            }
        }        

        /// <summary>
        /// Sends no row notifications of its own. OnTransactionServiceStateChanged has no branch
        /// for undo, so rows are only refreshed if the service or a derived class reacts.
        /// </summary>
        public void Undo()
        {
            if (this.IsCRUDSupported())
            {
                this.TransactionService.Undo();
            }
        }

        /// <summary>
        /// Any Redo event the service raises is handled by OnTransactionServiceStateChanged, which
        /// re-renders the first redone row.
        /// </summary>
        public void Redo()
        {
            if (this.IsCRUDSupported())
            {
                this.TransactionService.Redo();
            }
        }
        /// <summary>
        /// Reports whether propertyPath is edited for the row. It looks at the service's current
        /// state, then the pending state, then the latest pending commit, and returns true at the
        /// first container that holds the name. Deletes and adds carry no container, so they never
        /// match.
        /// </summary>
        public bool HasEdit([MutableParameter] object[] key, string propertyPath)
        {
            if (this.IsCRUDSupported())
            {
                key = this.ResolveKey(key);

                TransactionState state = this.TransactionService.GetState(key);
                if (state != null)
                {
                    Dictionary<string, object> container = state.Value as Dictionary<string, object>;
                    if (container != null && container.ContainsKey(propertyPath))
                    {
                        return true;
                    }
                }
                state = this.TransactionService.GetPendingState(key);
                if (state != null)
                {
                    Dictionary<string, object> container = state.Value as Dictionary<string, object>;
                    if (container != null && container.ContainsKey(propertyPath))
                    {
                        return true;
                    }
                }
                state = this.TransactionService.GetLatestStateFromPendingCommits(key);
                if (state != null)
                {
                    Dictionary<string, object> container = state.Value as Dictionary<string, object>;
                    if (container != null && container.ContainsKey(propertyPath))
                    {
                        return true;
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// Same three-store lookup as HasEdit, but it tests the transaction type instead of a
        /// property name.
        /// </summary>
        public bool HasDelete([MutableParameter] object[] key)
        {
            if (this.IsCRUDSupported() )
            {
                key = this.ResolveKey(key);
                
                TransactionState state = this.TransactionService.GetState(key);
                if (state != null && state.TransactionType == TransactionType.Delete)
                {
                    return true;
                }
                
                state = this.TransactionService.GetPendingState(key);
                if (state != null && state.TransactionType == TransactionType.Delete)
                {
                    return true;
                }

                state = this.TransactionService.GetLatestStateFromPendingCommits(key);
                if (state != null && state.TransactionType == TransactionType.Delete)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The item itself is the lookup ID, matching how AddItem stores it. Only the current and
        /// pending states are checked, not pending commits.
        /// </summary>
        public bool HasAdd( object item)
        {
            if (this.IsCRUDSupported() )
            {
                TransactionState state = this.TransactionService.GetState(item);
                if (state != null && state.TransactionType == TransactionType.Add)
                {
                    return true;
                }
                state = this.TransactionService.GetPendingState(item);
                if (state != null && state.TransactionType == TransactionType.Add)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the service's aggregated states into public results. Adds report the added object.
        /// Deletes report the live row if it has an index, else the key array. Updates report
        /// parallel Keys and Values arrays plus the item from GetItemFromKey, or the key array when
        /// that returns null.
        /// </summary>
        public DataSourceAggregatedResult[] GetAggregatedChanges(int commitID)
        {
            if (this.IsCRUDSupported())
            {
                TransactionState[] tStates = this.TransactionService.GetAggregatedChanges(commitID);

                List<DataSourceAggregatedResult> returnVal = new List<DataSourceAggregatedResult>();

                for (int i = 0; i < tStates.Length; i++)
                {
                    object[] key = (object[])tStates[i].ID;
                    DataSourceAggregatedResult result = new DataSourceAggregatedResult();
                    if (tStates[i].TransactionType == TransactionType.Add)
                    {
                        result.TransactionType = TransactionType.Add;
                        result.Item = key[0];
                    }
                    else if (tStates[i].TransactionType == TransactionType.Delete)
                    {
                        result.TransactionType = TransactionType.Delete;
                        int actualIndex = this.IndexOfKey(key);
                        if (actualIndex > -1)
                        {
                            result.Item = this.GetItemAtIndex(actualIndex);
                        }
                        else
                        {
                            result.Item = key;
                        }

                    }
                    else if (tStates[i].TransactionType == TransactionType.Update)
                    {
                        result.TransactionType = TransactionType.Update;

                        // Example: a container {Name:"B", Age:4} yields Keys and Values arrays of
                        // length two, with each name at the same index as its value.
                        Dictionary<string, object> updateEntries = (Dictionary<string, object>)tStates[i].Value;
                        result.Keys = new string[updateEntries.Count];
                        result.Values = new object[updateEntries.Count];
                        int index = 0;
                        foreach (var entry in updateEntries)
                        {
                            result.Keys[index] = entry.Key;
                            result.Values[index] = entry.Value;
                            index++;
                        }
                        object item = this.GetItemFromKey(key);
                        if (item != null)
                        {
                            result.Item = item;
                        }
                        else
                        {
                            result.Item = key;
                        }

                    }
                    returnVal.Add(result);
                }
                return returnVal.ToArray();
            }
            // Returns an empty array rather than null when CRUD is unsupported, so callers can
            // iterate the result without a null check.
            return new DataSourceAggregatedResult[0];
        }

        /// <summary>
        /// Neither this method nor IsPendingCommit checks IsCRUDSupported. They answer straight
        /// from the service.
        /// </summary>
        public bool IsPendingTransaction(int transactionID)
        {
            return this.TransactionService.GetPendingTransaction(transactionID) != null;
        }

        public bool IsPendingCommit(int commitID)
        {
            return this.TransactionService.GetPendingCommit(commitID) != null;
        }

        /// <summary>
        /// Stores the message on a pending transaction and re-sends its row so the consumer can
        /// show the error. Transactions that are not pending are ignored, and shifted copies are
        /// not refreshed.
        /// </summary>
        public void SetTransactionError(int transactionID, string message)
        {
            Transaction t = this.TransactionService.GetPendingTransaction(transactionID);
            if (t != null)
            {
                t.Error = message;
                if (UpdateNotifier != null)
                {
                    object[] key = (object[])t.ID;
                    int activeIndex = this.IndexOfKey(key);
                    if (activeIndex > -1)
                    {
                        object item = this.GetItemAtIndex(activeIndex);
                        UpdateNotifier.NotifySetItem(activeIndex, item, item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the error of the first pending Update for the row that touches propertyPath, or
        /// null. The type test comes before the cast, so the Value of a Delete or Add is never cast
        /// to a dictionary.
        /// </summary>
        public string GetTransactionErrorByKey([MutableParameter] object[] key, string propertyPath)
        {
            key = this.ResolveKey(key);

            Transaction[] transactions = this.TransactionService.GetPendingTransactions(key);

            for (int i = 0; i < transactions.Length; i++)
            {
                if (transactions[i].Error != null && transactions[i].Type == TransactionType.Update && ((Dictionary<string,object>)transactions[i].Value).ContainsKey(propertyPath))
                {
                    return transactions[i].Error;
                }
            }
            return null;
        }

        /// <summary>
        /// Null covers both an unknown or non-pending ID and a pending transaction with no error.
        /// </summary>
        public string GetTransactionErrorByID(int transactionID)
        {
            Transaction transaction = this.TransactionService.GetPendingTransaction(transactionID);
            if (transaction != null)
            {
                return transaction.Error;
            }
            return null;
        }

        /// <summary>
        /// Like GetTransactionErrorByKey, but it returns the first matching pending Update's ID
        /// whether or not it has an error, and -1 when there is none.
        /// </summary>
        public int GetTransactionID([MutableParameter] object[] key, string propertyPath)
        {
            key = this.ResolveKey(key);

            Transaction[] transactions = this.TransactionService.GetPendingTransactions(key);

            for (int i = 0; i < transactions.Length; i++)
            {
                if (transactions[i].Type == TransactionType.Update && ((Dictionary<string,object>)transactions[i].Value).ContainsKey(propertyPath))
                {
                    return transactions[i].TransactionID;
                }
            }
            return -1;
        }

        /// <summary>
        /// Rewrites a one-element key that holds a ShiftedRow into the key of that row's target.
        /// Any other key comes back unchanged. A new array is assigned to the parameter, so the
        /// caller's array is not modified.
        /// </summary>
        private object[] ResolveKey([MutableParameter] object[] key)
        {
            if (key.Length == 1 && key[0] is DataSourceSpecialRow)
            {
                DataSourceSpecialRow sr = (DataSourceSpecialRow)key[0];
                if (sr.RowType == DataSourceRowType.ShiftedRow)
                {
                    // Example: with ActualPrimaryKey ["Id"] and a shifted row whose target has Id
                    // 3, {shiftedRow} becomes {3}.
                    if (this.ActualPrimaryKey != null)
                    {
                        key = new object[this.ActualPrimaryKey.Length];
                        this.GetPrimaryKeyValue(sr.TargetRow, key);
                    }
                    else
                    {
                        key = new object[] { sr.TargetRow };
                    }
                }
            }
            return key;
        }

        public event DataSourceDataCommittedHandler DataCommitted;

        /// <summary>
        /// Raises DataCommitted for derived classes, which pass the commit ID and its aggregated
        /// results.
        /// </summary>
        protected void NotifyCommitCompleted(int commitID, DataSourceAggregatedResult[] changes)
        {
            if (DataCommitted != null)
            {
                DataCommitted(this, new DataSourceDataCommittedEventArgs(commitID, changes));
            }
        }

        internal static string GetString(string key)
        {
            return null;
        }

        /// <summary>
        /// The four collection handlers only forward the event arguments to their virtual hooks, so
        /// derived classes change behaviour by overriding the hooks.
        /// </summary>
        [UnownedAttribute]
        private void SortDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnSortDescriptionsChanged(e);
        }

        [UnownedAttribute]
        private void GroupDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnGroupDescriptionsChanged(e);
        }

        [UnownedAttribute]
        private void SummaryDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnSummaryDescriptionsChanged(e);
        }

        [UnownedAttribute]
        private void FilterExpressions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnFilterExpressionsChanged(e);
        }

        [DontObfuscate]
        protected virtual void OnSortDescriptionsChanged(NotifyCollectionChangedEventArgs args)
        {
            this.QueueAutoRefresh();
        }

        /// <summary>
        /// Does nothing unless IsGroupingSupported, which is false in this class, so by default
        /// group changes neither update HasGroups nor queue a refresh.
        /// </summary>
        [DontObfuscate]
        protected virtual void OnGroupDescriptionsChanged(NotifyCollectionChangedEventArgs args)
        {
            if (this.IsGroupingSupported)
            {
                // GroupDescriptions is created in the constructor. HasGroups is true as soon as it
                // holds at least one description.
                if (this.GroupDescriptions != null && this.GroupDescriptions.All.Count > 0)
                {
                    this.HasGroups = true;
                }
                else
                {
                    this.HasGroups = false;
                }
                this.QueueAutoRefresh();
            }
        }

        [DontObfuscate]
        protected virtual void OnSummaryDescriptionsChanged(NotifyCollectionChangedEventArgs args)
        {
            this.QueueAutoRefresh();
        }

        protected bool HasGroups { get; set; }

        [DontObfuscate]
        protected virtual void OnFilterExpressionsChanged(NotifyCollectionChangedEventArgs args)
        {
            this.QueueAutoRefresh();
        }

        /// <summary>
        /// Raises RowExpansionChanged with the row index and the old and new expansion state.
        /// </summary>
        [DontObfuscate]
        internal virtual void OnRowExpansionChanged(int rowIndex, bool oldState, bool newState)
        {
            if (this.RowExpansionChanged != null)
            {
                this.RowExpansionChanged(this, new DataSourceRowExpansionChangedEventArgs(rowIndex, oldState, newState));
            }
        }

        public virtual bool IsPlaceholderItem(int index)
        {
            return false;
        }

        protected internal object ExternalObject { get; set; }

        [DontObfuscate]
        protected internal IExternalDataSource ExternalDataSource { get; set; }

        /// <summary>
        /// Exposes the protected provider publicly without any checks.
        /// </summary>
        public IDataSourceDataProvider ResolvedDataProvider
        {
            get
            {
                return this.ActualBaseDataProvider;
            }
        }

        /// <summary>
        /// The setter is internal and notifies only when the reference changes. RefreshInternal and
        /// a deferred schema change set it.
        /// </summary>
        [JsonAPISuppressWidgetMember]
        public IDataSourceSchema ActualSchema
        {
            get
            {
                return _actualSchema;
            }
            internal set
            {
                IDataSourceSchema oldValue = _actualSchema;
                _actualSchema = value;
                if (oldValue != _actualSchema)
                {
                    OnPropertyUpdated(ActualSchemaPropertyName, oldValue, _actualSchema);
                }
            }
        }

        /// <summary>
        /// Set from ResolveFullCount whenever the provider's count is pulled: on refresh, on each
        /// item change and on a deferred schema change.
        /// </summary>
        public int ActualCount
        {
            get
            {
                return _actualCount;
            }
            internal set
            {
                int oldValue = _actualCount;
                _actualCount = value;
                if (oldValue != _actualCount)
                {
                    OnPropertyUpdated(ActualCountPropertyName, oldValue, _actualCount);
                }
            }
        }

        /// <summary>
        /// The consumer writes the visible range here. A change to either end reaches
        /// OnRequestedVisibleRangeChanged, which does nothing in this class.
        /// </summary>
        [JAVASuppressWidgetMember]
        public int FirstVisibleIndexRequested
        {
            get
            {
               return _firstVisibleIndexRequested;
            }
            set
            {
                int oldValue = _firstVisibleIndexRequested;
                _firstVisibleIndexRequested = value;
                if (oldValue != _firstVisibleIndexRequested)
                {
                    OnPropertyUpdated(FirstVisibleIndexRequestedPropertyName, oldValue, _firstVisibleIndexRequested);
                }
            }
        }

        [JAVASuppressWidgetMember]
        public int LastVisibleIndexRequested
        {
            get
            {
               return _lastVisibleIndexRequested;
            }
            set
            {
                int oldValue = _lastVisibleIndexRequested;
                _lastVisibleIndexRequested = value;
                if (oldValue != _lastVisibleIndexRequested)
                {
                    OnPropertyUpdated(LastVisibleIndexRequestedPropertyName, oldValue, _lastVisibleIndexRequested);
                }
            }
        }

        /// <summary>
        /// Replacing it only raises PropertyChanged. The old notifier is not told anything.
        /// </summary>
        [JAVASuppressWidgetMember]
        [JsonAPISuppressWidgetMember]
        public IDataSourceUpdateNotifier UpdateNotifier
        {
            get
            {
                return _updateNotifier;
            }
            set
            {
                IDataSourceUpdateNotifier oldValue = _updateNotifier;
                _updateNotifier = value;
                if (oldValue != _updateNotifier)
                {
                    OnPropertyUpdated(UpdateNotifierPropertyName, oldValue, _updateNotifier);
                }
            }
        }

        public virtual object GetItemAtIndex(int index)
        {
            return null;
        }

        public virtual object GetItemFromKey(object[] key)
        {
            return null;
        }

        /// <summary>
        /// Special rows are answered by GetSpecialRowItemValue. Other items are read through the
        /// provider. Without a provider, every item gives null.
        /// </summary>
        public virtual object GetItemProperty(object item, string propertyName)
        {
            if (this.ActualBaseDataProvider != null)
            {
                if (item is DataSourceSpecialRow)
                {
                    return GetSpecialRowItemValue((DataSourceSpecialRow)item, propertyName);
                }
                else
                {
                    return this.ActualBaseDataProvider.GetItemValue(item, propertyName);    
                }
            }
            return null;
        }

        /// <summary>
        /// A shifted row shows its target row's edited value when a transaction holds one, and
        /// otherwise the target's own value. Other special rows answer from their section values.
        /// </summary>
        [DontObfuscate]
        protected internal object GetSpecialRowItemValue(DataSourceSpecialRow item, string valueName)
        {
            if (item.RowType == DataSourceRowType.ShiftedRow)
            {
                if (this.IsCRUDSupported())
                {
                    object transactionValue = this.GetItemPropertyFromTransactions(item.TargetRow, valueName);

                    // A stored edit value of null cannot be told apart from no edit here, so the
                    // target's source value is shown in that case.
                    if (transactionValue != null)
                    {
                        return transactionValue;
                    }
                }
                // This recurses through GetItemProperty, which reads the target through the
                // provider unless the target is itself a special row.
                return this.GetItemProperty(item.TargetRow, valueName);
            }
            else
            {
                return item.GetSectionValue(valueName);
            }
        }

        /// <summary>
        /// Finds an item's edited value for valueName. It checks the current state, the pending
        /// state and the latest pending commit, and the first Update container holding the name
        /// wins. It does not check IsCRUDSupported itself, so callers must do so before it touches
        /// TransactionService.
        /// </summary>
        protected object GetItemPropertyFromTransactions(object item, string valueName)
        {
            object[] key;
            // With no key fields the item itself is the key, matching how RemoveItem builds keys.
            if (this.ActualPrimaryKey == null ||this.ActualPrimaryKey.Length < 1)
            {
                key = new object[] { item };
            }
            else
            {
                key = new object[this.ActualPrimaryKey.Length];
                this.GetPrimaryKeyValue(item, key);
            }

            TransactionState state = this.TransactionService.GetState(key);
            if (state != null)
            {
                if (state.TransactionType == TransactionType.Update)
                {
                    Dictionary<string, object> container = (Dictionary<string, object>)state.Value;
                    if (container.ContainsKey(valueName))
                    {
                        return container[valueName];
                    }
                }
            }
            state = this.TransactionService.GetPendingState(key);
            if (state != null)
            {
                if (state.TransactionType == TransactionType.Update)
                {
                    Dictionary<string, object> container = (Dictionary<string, object>)state.Value;
                    if (container.ContainsKey(valueName))
                    {
                        return container[valueName];
                    }
                }
            }
            state = this.TransactionService.GetLatestStateFromPendingCommits(key);
            if (state != null)
            {
                if (state.TransactionType == TransactionType.Update)
                {
                    Dictionary<string, object> container = (Dictionary<string, object>)state.Value;
                    if (container.ContainsKey(valueName))
                    {
                        return container[valueName];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same lookup as GetItemPropertyFromTransactions but reports presence, so an edit
        /// that stored null still counts as an edit.
        /// </summary>
        protected bool DoesItemPropertyHaveTransaction(object item, string valueName)
        {
            object[] key;
            if (this.ActualPrimaryKey == null ||this.ActualPrimaryKey.Length < 1)
            {
                key = new object[] { item };
            }
            else
            {
                key = new object[this.ActualPrimaryKey.Length];
                this.GetPrimaryKeyValue(item, key);
            }

            TransactionState state = this.TransactionService.GetState(key);
            if (state != null)
            {
                if (state.TransactionType == TransactionType.Update)
                {
                    Dictionary<string, object> container = (Dictionary<string, object>)state.Value;
                    if (container.ContainsKey(valueName))
                    {
                        return true;
                    }
                }
            }
            state = this.TransactionService.GetPendingState(key);
            if (state != null)
            {
                if (state.TransactionType == TransactionType.Update)
                {
                    Dictionary<string, object> container = (Dictionary<string, object>)state.Value;
                    if (container.ContainsKey(valueName))
                    {
                        return true;
                    }
                }
            }
            state = this.TransactionService.GetLatestStateFromPendingCommits(key);
            if (state != null)
            {
                if (state.TransactionType == TransactionType.Update)
                {
                    Dictionary<string, object> container = (Dictionary<string, object>)state.Value;
                    if (container.ContainsKey(valueName))
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        public virtual object GetItemPropertyAtIndex(int index, string valueName)
        {
            return null;
        }

        [SuppressWidgetMember]
        public virtual bool FullSectionInformationWillForceLoad
        {
            get
            {
                return false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged listeners hear about the change first and receive only the name. The
        /// internal reactions in PropertyUpdatedOverride then run with the old and new values.
        /// </summary>
        [DontObfuscate]
        protected void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }

        /// <summary>
        /// Reacts to each named change: it forwards settings to the provider, derives
        /// ActualPrimaryKey and queues refreshes. Names not listed here only raise PropertyChanged.
        /// </summary>
        [DontObfuscate]
        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            switch (propertyName)
            {
                case PrimaryKeyPropertyName:
                    // This re-enters OnPropertyUpdated under ActualPrimaryKeyPropertyName when the
                    // reference differs, which then reaches OnActualPrimaryKeyChanged.
                    this.ActualPrimaryKey = this.PrimaryKey;
                    break;
                case ActualPrimaryKeyPropertyName:
                    this.OnActualPrimaryKeyChanged((string[])oldValue, (string[])newValue);
                    break;
                case ExecutionContextPropertyName:
                    if (this.ActualBaseDataProvider != null)
                    {
                        // Forwards the context whenever it changes, including a change to null,
                        // unlike the setter's own guarded forwarding.
                        this.ActualBaseDataProvider.ExecutionContext = this.ExecutionContext;
                    }
                    this.QueueAutoRefresh();
                    break;
                case FirstVisibleIndexRequestedPropertyName:
                case LastVisibleIndexRequestedPropertyName:
                    this.OnRequestedVisibleRangeChanged();
                    break;
                // No setter in this class raises this name. Reporting a provider change under it
                // is what rewires the provider in OnActualDataProviderChanged.
                case "ActualDataProvider":
                    this.OnActualDataProviderChanged(oldValue, newValue);
                    break;
                case DeferAutoRefreshPropertyName:
                    if (this.ActualBaseDataProvider != null)
                    {
                        this.ActualBaseDataProvider.DeferAutoRefresh = this.DeferAutoRefresh;
                    }
                    // Turning deferral off catches up with a refresh. Turning it on queues
                    // nothing.
                    if (!(bool)newValue)
                    {
                        this.QueueAutoRefresh();
                    }
                    break;
                case PropertiesRequestedPropertyName:
                    if (this.ActualBaseDataProvider != null)
                    {
                        this.ActualBaseDataProvider.PropertiesRequested = this.PropertiesRequested;
                    }
                    // Raises PropertiesRequestedChanged, the same event
                    // OnPropertiesRequestedChanged raises.
                    this.NotifyPropertiesRequestedChanged();
                    break;
                case SchemaIncludedPropertiesPropertyName:
                    if (this.ActualBaseDataProvider != null)
                    {
                        this.ActualBaseDataProvider.SchemaIncludedProperties = this.SchemaIncludedProperties;
                    }
                    break;
                // These section settings only queue a refresh. IsSectionHeaderNormalRow and
                // ShouldEmitSummaryRows are not listed, so their changes raise PropertyChanged
                // alone.
                case SectionHeaderDisplayModePropertyName:
                case IsSectionCollapsablePropertyName:
                case IncludeSummaryRowsInSectionPropertyName:
                case IsSectionSummaryRowsAtBottomPropertyName:
                case IsSectionContentVisiblePropertyName:
                case ShouldEmitSectionHeadersPropertyName:
                case ShouldEmitSectionFootersPropertyName:
                case ShouldEmitShiftedRowsPropertyName:
                    this.QueueAutoRefresh();
                    break;
                case SummaryScopePropertyName:
                    if (this.ActualBaseDataProvider != null)
                    {
                        this.ActualBaseDataProvider.SummaryScope = this.SummaryScope;
                    }
                    this.QueueAutoRefresh();
                    break;
            }
        }

        /// <summary>
        /// Passes the old and new key arrays to the virtual hook, which is empty in this class.
        /// </summary>
        [DontObfuscate]
        protected void OnActualPrimaryKeyChanged(string[] oldValue, string[] newValue)
        {
            this.OnActualPrimaryKeyChangedOverrride(oldValue, newValue);
        }

        [DontObfuscate]
        protected virtual void OnActualPrimaryKeyChangedOverrride(string[] oldValue, string[] newValue)
        {
        }

        [SuppressWidgetMember]
        public virtual bool IsVirtual
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Always the notifier created in the constructor. OnActualDataProviderChanged attaches it
        /// to each new provider.
        /// </summary>
        [DontObfuscate]
        protected IDataSourceDataProviderUpdateNotifier DataProviderUpdateNotifier
        {
            get
            {
                return _dataProviderUpdateNotifier;
            }
        }

        /// <summary>
        /// Moves every link from the old provider to the new one: update notifier, schema event,
        /// execution context, source-index flag, collection sync targets, requested properties,
        /// schema properties and summary scope. It ends by queuing a refresh. Either argument may
        /// be null.
        /// </summary>
        [DontObfuscate]
        protected void OnActualDataProviderChanged(object oldValue, object newValue)
        {
            IDataSourceDataProvider oldProvider = (IDataSourceDataProvider)oldValue;
            IDataSourceDataProvider newProvider = (IDataSourceDataProvider)newValue;
            if (oldProvider != null)
            {
                // The old provider loses the notifier before the new one receives it, so changes
                // from the old provider stop reaching this instance.
                oldProvider.UpdateNotifier = null;
            }
            if (newProvider != null)
            {
                newProvider.UpdateNotifier = _dataProviderUpdateNotifier;
            }
            if (oldProvider != null)
            {
                oldProvider.SchemaChanged -= BaseDataProvider_SchemaChanged;
            }
            if (newProvider != null)
            {
                newProvider.SchemaChanged += BaseDataProvider_SchemaChanged;
                newProvider.ExecutionContext = this.ExecutionContext;
                this.NotifyUsingSourceIndexes = this.ActualBaseDataProvider.NotifyUsingSourceIndexes;
            }
            else
            {
                this.NotifyUsingSourceIndexes = false;
            }
            if (oldProvider != null)
            {
                // Sync targets are cleared first so the collections stop mirroring into the old
                // provider before they point at the new one.
                this.SortDescriptions.SyncTarget = null;
                this.GroupDescriptions.SyncTarget = null;
                this.FilterExpressions.SyncTarget = null;
                this.SummaryDescriptions.SyncTarget = null;
            }
            if (newProvider != null)
            {
                this.SortDescriptions.SyncTarget = newProvider.SortDescriptions;
                this.GroupDescriptions.SyncTarget = newProvider.GroupDescriptions;
                this.FilterExpressions.SyncTarget = newProvider.FilterExpressions;
                this.SummaryDescriptions.SyncTarget = newProvider.SummaryDescriptions;
                // PropertiesRequested is pushed only when set, leaving the provider's own value
                // otherwise. SchemaIncludedProperties and SummaryScope are pushed even when null
                // or default.
                if (this.PropertiesRequested != null)
                {
                    newProvider.PropertiesRequested = this.PropertiesRequested;
                }
                newProvider.SchemaIncludedProperties = this.SchemaIncludedProperties;
                newProvider.SummaryScope = this.SummaryScope;
            }
            this.QueueAutoRefresh();
        }

        [DontObfuscate]
        protected virtual void OnRequestedVisibleRangeChanged()
        {
        }

        /// <summary>
        /// The provider receives the new context here only if it has none. When the value actually
        /// changes, PropertyUpdatedOverride then forwards it unconditionally and queues a refresh.
        /// </summary>
        [JsonAPISuppressWidgetMember]
        public IDataSourceExecutionContext ExecutionContext
        {
            get
            {
                return _executionContext;
            }
            set
            {
                IDataSourceExecutionContext oldValue = _executionContext;
                _executionContext = value;
                if (_executionContext != null && ActualBaseDataProvider != null && ActualBaseDataProvider.ExecutionContext == null)
                {
                    ActualBaseDataProvider.ExecutionContext = value;
                }
                if (_executionContext != oldValue)
                {
                    OnPropertyUpdated(ExecutionContextPropertyName, oldValue, _executionContext);
                }
            }
        }

        public event DataSourceSchemaChangedHandler SchemaChanged;

        public event DataSourceRowExpansionChangedHandler RowExpansionChanged;

        public event DataSourceRootSummariesChangedHandler RootSummariesChanged;

        /// <summary>
        /// Raises RootSummariesChanged with empty arguments, for derived classes to call.
        /// </summary>
        protected void OnRootSummariesChanged()
        {
            if (RootSummariesChanged != null)
            {
                RootSummariesChanged(this, new DataSourceRootSummariesChangedEventArgs());
            }
        }

        public event DataSourcePropertiesRequestedChangedHandler PropertiesRequestedChanged;

        protected void OnPropertiesRequestedChanged()
        {
            if (PropertiesRequestedChanged != null)
            {
                PropertiesRequestedChanged(this, new DataSourcePropertiesRequestedChangedEventArgs());
            }
        }

        /// <summary>
        /// Initialization is possible only once both an execution context and a provider exist.
        /// </summary>
        [DontObfuscate]
        protected virtual bool CanInitialize()
        {
            if (_executionContext != null && ActualBaseDataProvider != null)
            {
                return true;
            }
            return false;
        }

        [DontObfuscate]
        protected bool IsInitializing
        {
            get
            {
                return _isInitializing;
            }
        }

        /// <summary>
        /// False here. Derived classes that can sort or filter override these flags.
        /// </summary>
        [SuppressWidgetMember]
        public virtual bool IsSortingSupported
        {
            get
            {
                return false;
            }
        }

        [SuppressWidgetMember]
        public virtual bool IsFilteringSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The getter always returns the same instance, so callers may keep it and add or remove
        /// descriptions, each of which queues a refresh.
        /// </summary>
        [SuppressWidgetMember]
        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return _sortDescriptions;
            }
        }

        [SuppressWidgetMember]
        public SortDescriptionCollection GroupDescriptions
        {
            get
            {
                return _groupDescriptions;
            }
        }

        [SuppressWidgetMember]
        public FilterExpressionCollection FilterExpressions
        {
            get
            {
                return _filterExpressions;
            }
        }

        [SuppressWidgetMember]
        public SummaryDescriptionCollection SummaryDescriptions
        {
            get
            {
                return _summaryDescriptions;
            }
        }

        [SuppressWidgetMember]
        public DataSourceSummaryScope SummaryScope
        {
            get
            {
                return _summaryScope;
            }
            set
            {
                DataSourceSummaryScope oldValue = _summaryScope;
                _summaryScope = value;
                if (_summaryScope != oldValue)
                {
                    OnPropertyUpdated(SummaryScopePropertyName, oldValue, _summaryScope);
                }
            }
        }

        [JAVASuppressWidgetMember]
        public bool DeferAutoRefresh
        {
            get
            {
                return _deferAutoRefresh;
            }
            set
            {
                bool oldValue = _deferAutoRefresh;
                _deferAutoRefresh = value;
                if (_deferAutoRefresh != oldValue)
                {
                    OnPropertyUpdated(DeferAutoRefreshPropertyName, oldValue, _deferAutoRefresh);
                }
            }
        }

        /// <summary>
        /// Change detection compares references, so editing the array's contents in place and
        /// assigning it again raises nothing.
        /// </summary>
        [JAVASuppressWidgetMember]
        public string[] PrimaryKey
        {
            get
            {
                return _primaryKey;
            }
            set
            {
                string[] oldValue = _primaryKey;
                _primaryKey = value;
                if (_primaryKey != oldValue)
                {
                    OnPropertyUpdated(PrimaryKeyPropertyName, oldValue, _primaryKey);
                }
            }
        }

        /// <summary>
        /// Only this class and its assembly set it, directly in RefreshInternal or through
        /// PrimaryKey.
        /// </summary>
        [SuppressWidgetMember]
        public string[] ActualPrimaryKey
        {
            get
            {
                return _actualPrimaryKey;
            }
            internal set
            {
                string[] oldValue = _actualPrimaryKey;
                _actualPrimaryKey = value;
                if (_actualPrimaryKey != oldValue)
                {
                    OnPropertyUpdated(ActualPrimaryKeyPropertyName, oldValue, _actualPrimaryKey);
                }
            }
        }

        [JAVASuppressWidgetMember]
        public string[] PropertiesRequested
        {
            get
            {
                return _propertiesRequested;
            }
            set
            {
                string[] oldValue = _propertiesRequested;
                _propertiesRequested = value;
                if (_propertiesRequested != oldValue)
                {
                    OnPropertyUpdated(PropertiesRequestedPropertyName, oldValue, _propertiesRequested);
                }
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
                string[] oldValue = _schemaIncludedProperties;
                _schemaIncludedProperties = value;
                if (_schemaIncludedProperties != oldValue)
                {
                    OnPropertyUpdated(SchemaIncludedPropertiesPropertyName, oldValue, _schemaIncludedProperties);
                }
            }
        }

        /// <summary>
        /// Copied from the provider when one is attached and reset to false when the provider is
        /// removed.
        /// </summary>
        [SuppressWidgetMember]
        public bool NotifyUsingSourceIndexes
        {
            get
            {
                return _notifyUsingSourceIndexes;
            }
            internal set
            {
                bool oldValue = _notifyUsingSourceIndexes;
                _notifyUsingSourceIndexes = value;
                if (_notifyUsingSourceIndexes != oldValue)
                {
                    OnPropertyUpdated(NotifyUsingSourceIndexesPropertyName, oldValue, _notifyUsingSourceIndexes);
                }
            }
        }

        [SuppressWidgetMember]
        public virtual bool IsItemIndexLookupSupported
        {
            get
            {
                return false;
            }
        }

        [SuppressWidgetMember]
        public virtual bool IsKeyIndexLookupSupported
        {
            get
            {
                return false;
            }
        }

        [DontObfuscate]
        protected virtual void InitializeOverride()
        {
        }
        /// <summary>
        /// Maps the provider's count to the count this source exposes. It returns the count
        /// unchanged here. Every place that stores ActualCount from a provider count goes through
        /// it.
        /// </summary>
        [DontObfuscate]
        protected virtual int ResolveFullCount(int count)
        {
            return count;
        }

        /// <summary>
        /// Marks schema and comparables dirty and queues a refresh. While deferred,
        /// QueueAutoRefresh returns early, so the new schema and count are applied and announced at
        /// once. _schemaDirty stays set, so the next RefreshInternal raises SchemaChanged again.
        /// </summary>
        [WeakAttribute]
        private void BaseDataProvider_SchemaChanged(object sender, DataSourceDataProviderSchemaChangedEventArgs args)
        {
            _schemaDirty = true;
            _comparablesDirty = true;
            QueueAutoRefresh();
            if (this.DeferAutoRefresh)
            {
                this.ActualSchema = args.Schema;
                this.ActualCount = this.ResolveFullCount(args.Count);
                this.NotifySchemaChanged();
            }
        }
        /// <summary>
        /// Sends the schema and count currently stored, so ActualSchema and ActualCount must be
        /// updated before it is called.
        /// </summary>
        private void NotifySchemaChanged()
        {
            if (SchemaChanged != null)
            {
                SchemaChanged(this, new DataSourceSchemaChangedEventArgs(ActualSchema, ActualCount));
            }
        }
        private void NotifyPropertiesRequestedChanged()
        {
            if (PropertiesRequestedChanged != null)
            {
                PropertiesRequestedChanged(this, new DataSourcePropertiesRequestedChangedEventArgs());
            }
        }

        /// <summary>
        /// Entry point for a provider-side item change. The override recomputes the count, and the
        /// broadcast then tells UpdateNotifier. Derived classes can override either step, for
        /// example to translate indexes.
        /// </summary>
        [DontObfuscate]
        protected internal void OnSetItem(int index, object oldItem, object newItem)
        {
            OnSetItemOverride(index, oldItem, newItem);
        }

        [DontObfuscate]
        protected internal virtual void OnBroadcastSetItem(int index, object oldItem, object newItem)
        {
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifySetItem(index, oldItem, newItem);
            }
        }

        /// <summary>
        /// The count is refreshed before the broadcast, so a consumer that reads ActualCount in its
        /// handler already sees the new value.
        /// </summary>
        [DontObfuscate]
        protected internal virtual void OnSetItemOverride(int index, object oldItem, object newItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualCount = this.ResolveFullCount(this.ActualBaseDataProvider.ActualCount);
            }
            this.OnBroadcastSetItem(index, oldItem, newItem);
        }

        /// <summary>
        /// Clear, insert and remove follow the same pattern as set: entry method, override that
        /// updates the count, then broadcast to UpdateNotifier.
        /// </summary>
        [DontObfuscate]
        protected internal void OnClearItems()
        {
            this.OnClearItemsOverride();
        }

        [DontObfuscate]
        protected internal virtual void OnBroadcastClearItems()
        {
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyClearItems();
            }
        }

        [DontObfuscate]
        protected internal virtual void OnClearItemsOverride()
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualCount = this.ResolveFullCount(this.ActualBaseDataProvider.ActualCount);
            }
            this.OnBroadcastClearItems();
        }

        [DontObfuscate]
        protected internal void OnInsertItem(int index, object newItem)
        {
            this.OnInsertItemOverride(index, newItem);
        }

        [DontObfuscate]
        protected internal virtual void OnBroadcastInsertItem(int index, object newItem)
        {
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyInsertItem(index, newItem);
            }
        }

        [DontObfuscate]
        protected internal virtual void OnInsertItemOverride(int index, object newItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualCount = this.ResolveFullCount(this.ActualBaseDataProvider.ActualCount);
            }
            this.OnBroadcastInsertItem(index, newItem);
        }

        [DontObfuscate]
        protected internal void OnRemoveItem(int index, object oldItem)
        {
            this.OnRemoveItemOverride(index, oldItem);
        }

        [DontObfuscate]
        protected internal virtual void OnBroadcastRemoveItem(int index, object oldItem)
        {
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyRemoveItem(index, oldItem);
            }
        }

        [DontObfuscate]
        protected internal virtual void OnRemoveItemOverride(int index, object oldItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualCount = this.ResolveFullCount(this.ActualBaseDataProvider.ActualCount);
            }
            this.OnBroadcastRemoveItem(index, oldItem);
        }

        /// <summary>
        /// Sends the change upstream to the provider rather than to UpdateNotifier. Without a
        /// provider, nothing happens.
        /// </summary>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifySetItem(index, oldItem, newItem);
            }
        }

        public void NotifyClearItems()
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifyClearItems();
            }
        }

        public void NotifyInsertItem(int index, object newItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifyInsertItem(index, newItem);
            }
        }

        public void NotifyRemoveItem(int index, object oldItem)
        {
            if (this.ActualBaseDataProvider != null)
            {
                this.ActualBaseDataProvider.NotifyRemoveItem(index, oldItem);
            }
        }

        /// <summary>
        /// Deferral stops everything. Otherwise the provider is asked to queue on every call, but
        /// this source enqueues DoRefreshInternal only once. Example: three quick setting changes
        /// queue the provider three times and enqueue one refresh. With no ExecutionContext nothing
        /// is enqueued and the flag stays false.
        /// </summary>
        public void QueueAutoRefresh()
        {
            if (DeferAutoRefresh)
            {
                return;
            }
            if (ActualBaseDataProvider != null)
            {
                ActualBaseDataProvider.QueueAutoRefresh();
            }
            if (_autoRefreshQueued)
            {
                return;
            }
            if (ExecutionContext != null)
            {
                _autoRefreshQueued = true;
                ExecutionContext.EnqueueAction(DoRefreshInternal);
            }
        }

        /// <summary>
        /// Runs the queued refresh. It flushes the provider first so its schema and count are
        /// current, and returns if the flag was already cleared by an earlier run or flush.
        /// </summary>
        [WeakAttribute]
        internal void DoRefreshInternal()
        {
            if (DeferAutoRefresh)
            {
                _autoRefreshQueued = false;
                return;
            }
            if (ActualBaseDataProvider != null)
            {
                ActualBaseDataProvider.FlushAutoRefresh();
            }
            if (!_autoRefreshQueued)
            {
                return;
            }
            // The flag is cleared before RefreshInternal, so a refresh requested during it
            // enqueues a new run instead of being lost.
            _autoRefreshQueued = false;
            this.RefreshInternal();
        }

        /// <summary>
        /// Pulls the provider's schema and count, then the primary key, then runs the derived
        /// refresh, and raises SchemaChanged last, once all state is updated.
        /// </summary>
        internal void RefreshInternal()
        {
            if (ActualBaseDataProvider != null)
            {
                ActualSchema = ActualBaseDataProvider.ActualSchema;
                ActualCount = this.ResolveFullCount(ActualBaseDataProvider.ActualCount);
            }
            if (this.ActualSchema != null)
            {
                // An explicit PrimaryKey always wins. The schema's key is used only while
                // PrimaryKey is null.
                if (this.PrimaryKey == null)
                {
                    this.ActualPrimaryKey = this.ActualSchema.PrimaryKey;
                }
            }
            RefreshInternalOverride();
            if (_schemaDirty)
            {
                _schemaDirty = false;
                NotifySchemaChanged();
            }
        }

        [DontObfuscate]
        protected virtual void RefreshInternalOverride()
        {
        }

        /// <summary>
        /// Runs the pending refresh immediately. When nothing is queued, only the provider is
        /// flushed.
        /// </summary>
        public void FlushAutoRefresh()
        {
            DoRefreshInternal();
        }

        /// <summary>
        /// Unlike the queued path, this ignores DeferAutoRefresh and the queued flag and always
        /// refreshes the provider and this source.
        /// </summary>
        public void Refresh()
        {
            if (ActualBaseDataProvider != null)
            {
                ActualBaseDataProvider.Refresh();
            }
            RefreshInternal();
        }

        public virtual int IndexOfItem(object item)
        {
            return -1;
        }

        [JAVASuppressWidgetMember]
        public virtual int IndexOfKey(object[] key)
        {
            return -1;
        }

        /// <summary>
        /// Fills key[i] with the item's value for the i-th key field, so key must have at least
        /// ActualPrimaryKey.Length slots. With no key fields or no provider, the array is left
        /// untouched.
        /// </summary>
        [DontObfuscate]
        protected virtual void GetPrimaryKeyValue(object item, object[] key)
        {
            string[] primaryKey = this.ActualPrimaryKey;
            if (primaryKey == null || primaryKey.Length < 1)
            {
                return;
            }
            if (this.ActualBaseDataProvider == null)
            {
                return;
            }
            for (int i = 0; i < primaryKey.Length; i++)
            {
                key[i] = this.ActualBaseDataProvider.GetItemValue(item, primaryKey[i]);
            }
        }

        public virtual DataSourceRowType GetRowType(int rowIndex)
        {
            return DataSourceRowType.Normal;
        }

        /// <summary>
        /// Returns the same value path for every row type.
        /// </summary>
        public virtual string GetMainValuePath(DataSourceRowType rowType)
        {
            return "SectionInformation";
        }

        /// <summary>
        /// Searches only the requested visible range. The base GetStickyRowsInRange returns null,
        /// which callers treat as having no sticky rows.
        /// </summary>
        public virtual int[] GetStickyRows()
        {
            return this.GetStickyRowsInRange(this.FirstVisibleIndexRequested, this.LastVisibleIndexRequested);
        }

        public virtual int[] GetStickyRowsInRange(int firstRowIndex, int lastRowIndex)
        {
            return null;
        }

        /// <summary>
        /// Section header and footer rows span the full row. Every other type does not.
        /// </summary>
        public virtual bool IsRowSpanning(DataSourceRowType rowType)
        {
            return rowType == DataSourceRowType.SectionHeader || rowType == DataSourceRowType.SectionFooter;
        }

        public virtual int GetStickyRowPriority(int row)
        {
            return -1;
        }

        public virtual bool IsExclusivelySticky(int row)
        {
            return false;
        }

        public virtual void PinRow(object[] key)
        {
        }

        public virtual void UnpinRow(object[] key)
        {
        }

        public virtual void ClearPinnedRows()
        {
        }

        /// <summary>
        /// No row counts as pinned here, so the pinned-row notification branches in the edit
        /// methods are skipped until a derived class overrides this.
        /// </summary>
        public virtual bool IsRowPinned(int row)
        {
            return false;
        }

        /// <summary>
        /// False here, which makes OnGroupDescriptionsChanged ignore every change to
        /// GroupDescriptions.
        /// </summary>
        public virtual bool IsGroupingSupported
        {
            get
            {
                return false;
            }
        }

        public virtual DataSourceSectionHeaderDisplayMode SectionHeaderDisplayMode
        {
            get
            {
                return _sectionHeaderDisplayMode;
            }
            set
            {
                DataSourceSectionHeaderDisplayMode oldValue = _sectionHeaderDisplayMode;
                _sectionHeaderDisplayMode = value;
                if (oldValue != _sectionHeaderDisplayMode)
                {
                    OnPropertyUpdated(SectionHeaderDisplayModePropertyName, oldValue, _sectionHeaderDisplayMode);
                }
            }
        }

        public virtual bool IsSectionCollapsable
        {
            get
            {
                return _isSectionCollapsable;
            }
            set
            {
                bool oldValue = _isSectionCollapsable;
                _isSectionCollapsable = value;
                if (_isSectionCollapsable != oldValue)
                {
                    OnPropertyUpdated(IsSectionCollapsablePropertyName, oldValue, _isSectionCollapsable);
                }
            }
        }

        public virtual bool IsSectionExpandedDefault
        {
            get
            {
                return _isSectionExpandedDefault;
            }
            set
            {
                _isSectionExpandedDefault = value;
            }
        }

        public virtual bool IncludeSummaryRowsInSection
        {
            get
            {
                return _includeSummaryRowsInSection;
            }
            set
            {
                bool oldValue = _includeSummaryRowsInSection;
                _includeSummaryRowsInSection = value;
                if (_includeSummaryRowsInSection != oldValue)
                {
                    OnPropertyUpdated(IncludeSummaryRowsInSectionPropertyName, oldValue, _includeSummaryRowsInSection);
                }
            }
        }

        public virtual bool IsSectionSummaryRowsAtBottom
        {
            get
            {
                return _isSectionSummaryRowsAtBottom;
            }
            set
            {
                bool oldValue = _isSectionSummaryRowsAtBottom;
                _isSectionSummaryRowsAtBottom = value;
                if (_isSectionSummaryRowsAtBottom != oldValue)
                {
                    OnPropertyUpdated(IsSectionSummaryRowsAtBottomPropertyName, oldValue, _isSectionSummaryRowsAtBottom);
                }
            }
        }

        public virtual bool IsSectionHeaderNormalRow
        {
            get
            {
                return _isSectionHeaderNormalRow;
            }
            set
            {
                bool oldValue = _isSectionHeaderNormalRow;
                _isSectionHeaderNormalRow = value;
                if (_isSectionHeaderNormalRow != oldValue)
                {
                    OnPropertyUpdated(IsSectionHeaderNormalRowPropertyName, oldValue, _isSectionHeaderNormalRow);
                }
            }
        }

        public virtual bool IsSectionContentVisible
        {
            get
            {
                return _isSectionContentVisible;
            }
            set
            {
                bool oldValue = _isSectionContentVisible;
                _isSectionContentVisible = value;
                if (_isSectionContentVisible != oldValue)
                {
                    OnPropertyUpdated(IsSectionContentVisiblePropertyName, oldValue, _isSectionContentVisible);
                }
            }
        }

        public bool ShouldEmitSectionHeaders
        {
            get
            {
                return _shouldEmitSectionHeaders;
            }
            set
            {
                bool oldValue = _shouldEmitSectionHeaders;
                _shouldEmitSectionHeaders = value;
                if (_shouldEmitSectionHeaders != oldValue)
                {
                    OnPropertyUpdated(ShouldEmitSectionHeadersPropertyName, oldValue, _shouldEmitSectionHeaders);
                }
            }
        }

        public bool ShouldEmitSectionFooters
        {
            get
            {
                return _shouldEmitSectionFooters;
            }
            set
            {
                bool oldValue = _shouldEmitSectionFooters;
                _shouldEmitSectionFooters = value;
                if (_shouldEmitSectionFooters != oldValue)
                {
                    OnPropertyUpdated(ShouldEmitSectionFootersPropertyName, oldValue, _shouldEmitSectionFooters);
                }
            }
        }

        public bool ShouldEmitShiftedRows
        {
            get
            {
                return _shouldEmitShiftedRows;
            }
            set
            {
                bool oldValue = _shouldEmitShiftedRows;
                _shouldEmitShiftedRows = value;
                if (_shouldEmitShiftedRows != oldValue)
                {
                    OnPropertyUpdated(ShouldEmitShiftedRowsPropertyName, oldValue, _shouldEmitShiftedRows);
                }
            }
        }

        public bool ShouldEmitSummaryRows
        {
            get
            {
                return _shouldEmitSummaryRows;
            }
            set
            {
                bool oldValue = _shouldEmitSummaryRows;
                _shouldEmitSummaryRows = value;
                if (_shouldEmitSummaryRows != oldValue)
                {
                    OnPropertyUpdated(ShouldEmitSummaryRowsPropertyName, oldValue, _shouldEmitSummaryRows);
                }
            }
        }

        /// <summary>
        /// Samples one normal row to fill _schemaComparables. It starts at the first requested
        /// visible index and skips special rows until it reaches the last requested index. Example:
        /// first 10, last 12, rows 10 and 11 are headers and row 12 is normal, so row 12 is
        /// sampled. If row 12 were special too, the flag would stay dirty.
        /// </summary>
        [DontObfuscate]
        protected virtual void EnsureComparables(IDataSourceSchema schema)
        {
            if (_comparablesDirty &&  ActualCount > 0 && ActualBaseDataProvider != null)
            {
                object item = null;
                int i = this.FirstVisibleIndexRequested;
                item = GetItemAtIndex(i);
                while (item is DataSourceSpecialRow && i < this.LastVisibleIndexRequested)
                {
                    i++;
                    item = GetItemAtIndex(i);
                }

                if (item != null && !(item is DataSourceSpecialRow))
                {
                    _schemaComparables = this.GetComparables(schema, item);
                    _comparablesDirty = false;
                }
            }
        }

        /// <summary>
        /// Reads each schema property from the sample item. An entry is true when the value's
        /// runtime type implements IComparable, for example an int or a string. A null value leaves
        /// false.
        /// </summary>
        protected bool[] GetComparables(IDataSourceSchema schema, object item)
        {
            bool[] result = new bool[schema.PropertyNames.Length];
            for (int i = 0; i < schema.PropertyNames.Length; i++)
            {
                object val = ActualBaseDataProvider.GetItemValue(item, schema.PropertyNames[i]);
                if (val != null)
                {
                    Type compType = typeof(IComparable);
                    result[i] = compType.IsAssignableFrom(val.GetType());
                    if (!result[i])
                    {
                        result[i] = compType.IsAssignableFrom(Nullable.GetUnderlyingType(val.GetType()));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Asks the provider directly, without the null check that most other members make.
        /// </summary>
        public virtual DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath)
        {
            return this.ActualBaseDataProvider.ResolveSchemaPropertyType(propertyPath);
        }

        /// <summary>
        /// Expansion state is not stored here: setting does nothing and every row reads as
        /// expanded.
        /// </summary>
        public virtual void SetIsRowExpandedAtIndex(int rowIndex, bool isExpanded)
        {
        }

        public virtual bool GetIsRowExpandedAtIndex(int rowIndex)
        {
            return true;
        }

        public virtual int GetRowLevel(int rowIndex)
        {
            return 0;
        }

        public virtual int GetRootSummaryRowCount()
        {
            return 0;
        }

        public virtual ISummaryResult[] GetRootSummaryResults()
        {
            return null;
        }

        public virtual ISummaryResult[][] GetSectionSummaryResults(int sectionIndex)
        {
            return null;
        }

        #region IDataSource
        /// <summary>
        /// The base returns null. Derived classes produce the copy and can call CloneProperties to
        /// carry settings over.
        /// </summary>
        [TestWrapperSuppressWidgetMember]
        public virtual IDataSource Clone()
        {
            return null;
        }

        /// <summary>
        /// Copies settings to another BaseDataSource and ignores any other implementation. Each
        /// assignment goes through a setter, so the target raises change notifications and queues
        /// refreshes. DeferAutoRefresh, IsReadOnly and IsBatchingEnabled keep the target's values.
        /// </summary>
        public virtual void CloneProperties(IDataSource dataSource)
        {
            BaseDataSource ds = dataSource as BaseDataSource;
            if (ds != null)
            {
                // Copied first, so the refreshes queued by the following assignments already have
                // a context to be enqueued on.
                ds.ExecutionContext = this.ExecutionContext;
                ds.IncludeSummaryRowsInSection = this.IncludeSummaryRowsInSection;
                ds.IsSectionCollapsable = this.IsSectionCollapsable;
                ds.IsSectionExpandedDefault = this.IsSectionExpandedDefault;
                ds.IsSectionHeaderNormalRow = this.IsSectionHeaderNormalRow;
                ds.IsSectionSummaryRowsAtBottom = this.IsSectionSummaryRowsAtBottom;
                ds.IsSectionContentVisible = this.IsSectionContentVisible;
                // The key array is shared by reference, not copied.
                ds.PrimaryKey = this.PrimaryKey;
                ds.PropertiesRequested = this.PropertiesRequested;
                ds.SchemaIncludedProperties = this.SchemaIncludedProperties;
                ds.SectionHeaderDisplayMode = this.SectionHeaderDisplayMode;
                ds.ShouldEmitSectionFooters = this.ShouldEmitSectionFooters;
                ds.ShouldEmitSectionHeaders = this.ShouldEmitSectionHeaders;
                ds.ShouldEmitShiftedRows = this.ShouldEmitShiftedRows;
                ds.SummaryScope = this.SummaryScope;

                // Descriptions are appended to whatever the target already holds, and the same
                // description objects end up in both sources.
                for (int i = 0; i < this.GroupDescriptions.All.Count; i++)
                {
                    ds.GroupDescriptions.Add(this.GroupDescriptions.All[i]);
                }
                for (int i = 0; i < this.SortDescriptions.All.Count; i++)
                {
                    ds.SortDescriptions.Add(this.SortDescriptions.All[i]);
                }

                for (int i = 0; i < this.FilterExpressions.All.Count; i++)
                {
                    ds.FilterExpressions.Add(this.FilterExpressions.All[i]);
                }

                for (int i = 0; i < this.SummaryDescriptions.All.Count; i++)
                {
                    ds.SummaryDescriptions.Add(this.SummaryDescriptions.All[i]);
                }
            }
        }

        /// <summary>
        /// Reports the count as last resolved, which may lag the provider until the next refresh or
        /// item notification.
        /// </summary>
        public virtual int GetRowCount()
        {
            return this.ActualCount;
        }
        #endregion
    }
}
