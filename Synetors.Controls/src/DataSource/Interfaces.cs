namespace Synetors.Controls.DataSource
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using Synetors.Controls.DataSource.Transactions;

    /// <summary>
    /// An interface defining the virtual data provider, a composite interface for the local/remote data access methods.
    /// This simply aggregates the event handling methods and virtual items interface.
    /// </summary>
    [DontHide]
    [TSWidget]
    public interface IDataSourceVirtualDataProvider : IDataSourceDataProvider, ISupportsDataChangeNotifications, IDataSourceSupportsCount
    {
        /// <summary>
        /// Adds a request to the page candidates.
        /// </summary>
        /// <param name="pageIndex">Page index to add to the refresh queue</param>
        /// <param name="priority">The priority of the candidate; low means it doesn't need to be there so remove it after finishing all the non-low page queue</param>
        void AddPageRequest(int pageIndex, DataSourcePageRequestPriority priority);

        /// <summary>
        /// Removes a request from the page candidates.
        /// </summary>
        /// <param name="pageIndex">Page to remove from candidates.</param>
        void RemovePageRequest(int pageIndex);

        /// <summary>
        /// Clears all requests from the page candidates list.
        /// </summary>
        void RemoveAllPageRequests();

        /// <summary>
        /// Unregisters the virtual items provider from a provider.
        /// </summary>
        void Close();

        /// <summary>
        /// A callback that's receiving the defered items which were requested.
        /// </summary>
        DataSourcePageLoadedCallback PageLoaded { get; set; }

        /// <summary>
        /// The page size requested for page changes
        /// </summary>
        Int32 PageSizeRequested { get; set; }

        /// <summary>
        /// Sends the collected transaction states to the provider as one batch request; the outcome
        /// is reported through BatchCompleted rather than by a return value.
        /// </summary>
        void CreateBatchRequest(TransactionState[] changes);

        /// <summary>
        /// Invoked when a batch started by CreateBatchRequest finishes, so callers must set it
        /// before creating a batch if they need the result.
        /// </summary>
        DataSourceBatchCompletedCallback BatchCompleted { get; set; }
    }

    /// <summary>
    /// An event handler used for notifying the provider pages have been requested
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="args">Event arguments.</param>
    [Widget]
    public delegate void PageRequestedEventHandler(object sender, PageRequestedEventArgs args);
    /// <summary>
    /// Internal page request signature: the request id and page index identify which page is asked
    /// for, and the completion source lets the requester await the page asynchronously instead of
    /// blocking.
    /// </summary>
    internal delegate void PageRequestedCallback(Int32 requestId, Int32 pageIndex, Int32 pageSize, System.Threading.Tasks.TaskCompletionSource<object> completionSource);

    /// <summary>
    /// An event handler which notifies the provider that it is used in a chart context.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="args">Event arguments.</param>
    [WpfIgnoreWidget]
    [DontHide]
    [Widget]
    public delegate void ProvideCalculatorEventHandler(object sender, ProvideCalculatorEventArgs args);

    /// <summary>
    /// A data source interface which is editable.
    /// </summary>
    [DontHide]
    [TSWidget]
    public interface IEditableDataSource
    {
        /// <summary>
        /// If true, UpdatePropertyAtKey, AddItem, RemoveItem(ByKey) and CommitEdits will throw.
        /// </summary>
        bool IsReadOnly { get; set; }

        /// <summary>
        /// Returns whether batching is enabled or not.
        /// </summary>
        bool IsBatchingEnabled { get; set; }

        /// <summary>
        /// Whether undo operations are possible.
        /// </summary>
        bool CanUndo { get; }

        /// <summary>
        /// Whether redo operations are possible.
        /// </summary>
        bool CanRedo { get; }

        /// <summary>
        /// Can the pending commits be committed?
        /// </summary>
        bool CanCommit { get; }

        /// <summary>
        /// Performs an update at a given key, throwing if inapplicable.
        /// </summary>
        /// <param name="key">The key used to match the item uniquely.</param>
        /// <param name="propertyPath">A property path. May default to an empty string, which means update the whole item.</param>
        /// <param name="value">The attempted value to set.</param>
        /// <param name="isPending">Whether to create a pending update, which is excluded from the main transaction stack.</param>
        int UpdatePropertyAtKey(object[] key, string propertyPath, object value, bool isPending = false);

        /// <summary>
        /// Removes an item by its key.
        /// </summary>
        /// <param name="key">The key used to match the item uniquely.</param>
        void RemoveItemByKey(object[] key);

        /// <summary>
        /// Removes a specific item instance.
        /// </summary>
        /// <param name="item">The item to remove.</param>
        void RemoveItem(object item);

        /// <summary>
        /// Adds a specific item instance.
        /// </summary>
        /// <param name="item">The item to add.</param>
        void AddItem(object item);

        /// <summary>
        /// Accept a pending transaction, removing it from the pending list and allowing it to be committed.
        /// </summary>
        void AcceptPendingTransaction(int transactionID);

        /// <summary>
        /// Reject an pending transaction, removing it from the pending list.
        /// </summary>
        void RejectPendingTransaction(int transactionID);

        /// <summary>
        /// Commit transactions to the underlying data source's data store.
        /// </summary>
        /// <param name="isPending">Whether this is a pending commit, and the transactions involved should be kept separately to the main transaction list.</param>
        int CommitEdits(bool isPending = false);

        /// <summary>
        /// Cancel any pending transactions.
        /// </summary>
        void CancelEdits();

        /// <summary>
        /// Accept a pending commit, removing it from the pending list and allowing it to be committed.
        /// </summary>
        void AcceptPendingCommit(int commitID);

        /// <summary>
        /// Reject a pending commit, returning it to the main transaction list to be committed or not, later.
        /// </summary>
        void RejectPendingCommit(int commitID);

        /// <summary>
        /// Undo the current transaction being pointed to, if possible. It may need to be reapplied.
        /// </summary>
        void Undo();

        /// <summary>
        /// Redo the current transaction being pointed to, if possible. The transaction must be undone first.
        /// </summary>
        void Redo();

        /// <summary>
        /// Whether an edit exists for a particular item and property.
        /// </summary>
        /// <param name="key">The key of the item in question.</param>
        /// <param name="propertyPath">The property in question, or the empty string for the whole item.</param>
        bool HasEdit(object[] key, string propertyPath);

        /// <summary>
        /// Whether an item has been removed.
        /// </summary>
        /// <param name="key">The key of the item in question.</param>
        bool HasDelete(object[] key);

        /// <summary>
        /// Whether an item has been added.
        /// </summary>
        /// <param name="item">The item instance in question.</param>
        bool HasAdd(object item);

        /// <summary>
        /// Gets the edited properties and their new values after the supplied commit ID (or all if none is provided).
        /// </summary>
        /// <param name="commitID">The ID of a commit, returned before. The edits that happened on or after this ID are returned.</param>
        DataSourceAggregatedResult[] GetAggregatedChanges(int commitID = -1);

        /// <summary>
        /// Whether a transaction has a specified ID.
        /// </summary>
        /// <param name="transactionID">ID to find in the transaction queue</param>
        bool IsPendingTransaction(int transactionID);

        /// <summary>
        /// Whether a transaction update pending commit has a specified ID.
        /// </summary>
        /// <param name="commitID">ID to find in the transaction queue</param>
        bool IsPendingCommit(int commitID);

        /// <summary>
        /// Set an error on a transaction identified by its ID.
        /// </summary>
        /// <param name="transactionID">The ID of the transaction.</param>
        /// <param name="message">The error message to set. Specify as null to clear it.</param>
        void SetTransactionError(int transactionID, string message);

        /// <summary>
        /// Gets an error message, if the error exists.
        /// </summary>
        /// <param name="key">The key of the item.</param>
        /// <param name="propertyPath">The property path of the dirty transaction.</param>
        string GetTransactionErrorByKey(object[] key, string propertyPath);

        /// <summary>
        /// Gets an error message, if the error exists.
        /// </summary>
        /// <param name="transactionID">The ID of the transaction.</param>
        string GetTransactionErrorByID(int transactionID);

        /// <summary>
        /// Returns the transaction ID of a possibly dirty transaction.
        /// </summary>
        /// <param name="key">The item key by which to compare.</param>
        /// <param name="propertyPath">The property path of the dirty transaction.</param>
        int GetTransactionID(object[] key, string propertyPath);

        /// <summary>
        /// Fired when a data source has committed data.
        /// </summary>
        event DataSourceDataCommittedHandler DataCommitted;
    }

    /// <summary>
    /// Notifications a data provider receives when the items of its underlying data change.
    /// </summary>
    [DontHide]
    [TSWidget]
    public interface ISupportsDataChangeNotifications
    {
        /// <summary>
        /// Notifies that an item was replaced at the given index.
        /// </summary>
        void NotifySetItem(int index, object oldItem, object newItem);

        /// <summary>
        /// Notifies that all items were cleared.
        /// </summary>
        void NotifyClearItems();

        /// <summary>
        /// Notifies that an item was inserted at the given index.
        /// </summary>
        void NotifyInsertItem(int index, object newItem);

        /// <summary>
        /// Notifies that an item was removed from the given index.
        /// </summary>
        void NotifyRemoveItem(int index, object oldItem);
    }

    /// <summary>
    /// Notifications a data provider receives when the expansion state of a row changes.
    /// </summary>
    [DontHide]
    [TSWidget]
    public interface ISupportsExpansionChangeNotifications
    {
        /// <summary>
        /// Notifies that the expansion state of the row at the given index changed.
        /// </summary>
        void NotifyRowExpansionChanged(int index, bool oldState, bool newState);
    }
}
