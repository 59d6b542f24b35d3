using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.DataSource.Transactions
{
    /// <summary>
    /// Collects transactions while pending and keeps one merged state per item ID. Undo, redo and
    /// commit are left to subclasses.
    /// </summary>
    public abstract class BaseTransactionService
    {
        #region Members

        private bool _isPending;
        private List<Transaction> _pendingTransactions = new List<Transaction>();
        /// <summary>
        /// Keyed by item ID. Keys are matched by the comparer passed in, or by default equality
        /// when none is given.
        /// </summary>
        private Dictionary<object, TransactionState> _pendingStates;

        #endregion Members

        #region Constants

        protected const string IsEnabledPropertyName = "IsEnabled";

        #endregion Constants

        #region Constructor

        protected BaseTransactionService(Action<object, object> merge, Func<object, object> clone, IEqualityComparer<object> equalityComparer)
        {
            // Clone is required because a new state stores a clone of the first value. Merge is
            // required here even though UpdateState can cope with a null Merge set later.
            if (merge == null || clone == null)
                throw new ArgumentNullException();

            this.Merge = merge;
            this.Clone = clone;

            if (equalityComparer != null)
                this._pendingStates = new Dictionary<object, TransactionState>(equalityComparer);
            else
                this._pendingStates = new Dictionary<object, TransactionState>();
        }

        #endregion Constructor

        #region Properties

        #region Public

        #region IsEnabled

        /// <summary>
        /// Returns whether the last change can be undone.
        /// </summary>
        /// <returns>True if the last change can be undone and False otherwise</returns>
        public virtual bool CanUndo
        {
            // Undo and redo are not supported in the base class.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns whether the last undone change can be redone.
        /// </summary>
        /// <returns>True if the last undone change can be redone and False otherwise</returns>
        public virtual bool CanRedo
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets/Sets the current usage state
        /// </summary>
        public virtual bool IsEnabled
        {
            get
            {
                return _isPending;
            }
            // The setter does nothing, so only StartPending and EndPending change the value this
            // getter reports.
            set
            {
            }
        }

        #endregion //IsEnabled 

        #region Merge

        /// <summary>
        /// Gets/Sets the merge method
        /// </summary>
        public Action<object, object> Merge
        {
            get;
            set;
        }

        #endregion Merge

        #region Clone

        /// <summary>
        /// Gets/Sets the clone method
        /// </summary>
        public Func<object, object> Clone
        {
            get;
            set;
        }

        #endregion //Clone

        #endregion //Public

        #region Protected

        #region IsPending

        /// <summary>
        /// A flag indicating whether we are currently in a pending scoop with regard to the usage.
        /// </summary>
        protected bool IsPending
        {
            get
            {
                return _isPending;
            }
            set
            {
                _isPending = value;
            }
        }

        #endregion //IsPending

        #region PendingTransactions

        /// <summary>
        /// Provides access to the list of pending transactions.
        /// </summary>
        protected List<Transaction> PendingTransactions
        {
            get
            {
                return this._pendingTransactions;
            }
        }

        #endregion //PendingTransactions

        #region PendingStates

        /// <summary>
        /// A list of all the states pending for any of the data operations.
        /// </summary>
        protected Dictionary<object, TransactionState> PendingStates
        {
            get
            {
                return _pendingStates;
            }
        }

        #endregion //PendingStates

        #endregion //Protected

        #endregion //Properties

        #region Events

        #region StateChanged

        /// <summary>
        /// Occurs when state of the transaction service is changed for one or more items.
        /// </summary>
        public event TransactionServiceStateChanged StateChanged;

        #endregion //StateChanged

        #endregion //Events

        #region Methods

        #region Protected

        #region UpdateState

        protected virtual void UpdateState(Dictionary<object, TransactionState> states, Transaction transaction)
        {
            // Later transactions for the same item are merged into its existing state, so one item
            // has one state. The state keeps the type of the first transaction.
            if (states.ContainsKey(transaction.ID))
            {
                // Merge receives the state's stored Value as the target.
                if (this.Merge != null)
                    this.Merge(states[transaction.ID].Value, transaction.Value);
                else
                    states[transaction.ID].Value = transaction.Value;
            }
            else
            {
                // Cloned so that later merges into the state do not change the first transaction's
                // value.
                states.Add(transaction.ID, new TransactionState(transaction.ID, transaction.Type, this.Clone(transaction.Value)));
            }
        }

        #endregion //UpdateState

        #region OnStateChanged

        protected void OnStateChanged(TransactionEvent eventType, object eventData)
        {
            if (this.StateChanged != null)
                this.StateChanged(eventType, eventData);
        }

        #endregion //OnStateChanged

        #region OnPropertyChanged

        protected virtual void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
        }

        #endregion //OnPropertyChanged

        #endregion //Protected

        #region Public

        #region Add

        /// <summary>
        /// Adds the specified transaction to the data source.
        /// </summary>
        /// <param name="transaction">The transaction to add.</param>
        /// <param name="isPending">A flag indicating if the transaction is pending.</param>
        public virtual void Add(Transaction transaction, bool isPending = false )
        {
            // Outside a pending scope transactions are dropped entirely, and the isPending
            // argument is not consulted.
            if (this.IsPending)
            {
                this.UpdateState(this.PendingStates, transaction);
                this.PendingTransactions.Add(transaction);
            }
        }

        #endregion //Add

        #region Clear

        /// <summary>
        /// Clears the the transaction log.
        /// </summary>
        /// <param name="clearPendingTransactions">True if the pending transactions should be removed.</param>
        /// <param name="id">The id of the transactions to clear, if null, all transactions will be cleared</param>
        public virtual void Clear(bool clearPendingTransactions, object id = null)
        {
            // When the flag is false nothing is cleared; id is not used.
            if (clearPendingTransactions)
            {
                this._pendingStates.Clear();
                this._pendingTransactions.Clear();
            }   
        }

        #endregion //Clear

        #region GetState

        /// <summary>
        /// Returns the merged state for the transactions made against the specified item.
        /// </summary>
        /// <param name="id">The id of the transactions.</param>
        /// <returns>The current state for the specified ID.</returns>
        public virtual TransactionState GetState(object id)
        {
            // Returns null for an item with no pending changes.
            if (this.PendingStates.Count > 0 && this.PendingStates.ContainsKey(id))
                return this.PendingStates[id];

            return null;
        }

        #endregion //GetState

        #region StartPending

        /// <summary>
        /// Begins a scope for the changes being tracked.
        /// </summary>
        public void StartPending()
        {
            this._isPending = true;
        }

        #endregion //StartPending

        #region EndPending

        /// <summary>
        /// Ends the current scope for the changes being tracked.
        /// </summary>
        public virtual void EndPending(bool save)
        {
            // Ending the scope discards all pending work whatever the save argument is.
            _isPending = false;
            ClearPending(-1);
        }

        #endregion //EndPending

        #region ClearPending

        /// <summary>
        /// Clears the states related to the specified transaction.
        /// </summary>
        /// <param name="transactionID">The ID of the transaction for which to clear the states.</param>
        public virtual void ClearPending(int transactionID = -1)
        {
            // -1 or any negative value clears everything. A non-negative ID removes only the first
            // transaction with that ID.
            if (transactionID > -1)
            {
                for (int i = 0; i < this.PendingTransactions.Count; i++)
                {
                    if (this.PendingTransactions[i].TransactionID == transactionID)
                    {
                        this.PendingTransactions.RemoveAt(i);
                        // States are rebuilt from the remaining transactions in their original
                        // order, because a merged state cannot be un-merged one transaction at a
                        // time.
                        this.PendingStates.Clear();

                        for (int j = 0; j < this.PendingTransactions.Count; j++)
                            this.UpdateState(this.PendingStates, this.PendingTransactions[j]);

                        break;
                    }
                }

                return;
            }
            this._pendingStates.Clear();
            this._pendingTransactions.Clear();
        }

        #endregion //ClearPending

        #region GetPendingTransaction

        /// <summary>
        /// Returns the pending transaction with the specified ID.
        /// </summary>
        /// <param name="transactionID">The ID of the transaction for which to return the pending state.</param>
        /// <returns>The pending transaction with the specified ID or null.</returns>
        public virtual Transaction GetPendingTransaction(int transactionID)
        {
            for (int i = 0; i < this.PendingTransactions.Count; i++)
            {
                if (this.PendingTransactions[i].TransactionID == transactionID)
                    return this.PendingTransactions[i];
            }

            return null;
        }

        #endregion //GetPendingTransaction

        #region GetPendingCommit

        /// <summary>
        /// Returns a pending commit with the specified ID.
        /// </summary>
        /// <param name="commitID">The ID of the commit.</param>
        /// <returns>The pending commit with the specified ID.</returns>
        public virtual TransactionCommit GetPendingCommit(int commitID)
        {
            return null;
        }

        #endregion //GetPendingCommit

        #region Commit

        /// <summary>
        /// Commits the current transaction log.
        /// </summary>
        /// <param name="isPending">If true, the commit with remain in pending mode. Additional calls to <see cref="AcceptCommit"/> or <see cref="RejectCommit"/> should be made to end the pending state for the commit.</param>
        /// <param name="clearPendingTransactions"></param>
        /// <returns>The ID of the commit.</returns>
        public virtual int Commit(bool isPending, bool clearPendingTransactions)
        {
            return -1;
        }

        #endregion //Commit

        #region AcceptCommit

        /// <summary>
        /// Accepts the changes in the commit with the specified ID.
        /// </summary>
        /// <param name="commitID">The ID of the commit.</param>
        public virtual void AcceptCommit(int commitID)
        {
        }

        #endregion //AcceptCommit

        #region RejectCommit

        /// <summary>
        /// Rejects the changes in the commit with the specified ID.
        /// </summary>
        /// <param name="commitID">The ID of the commit.</param>
        public virtual void RejectCommit(int commitID)
        { 
        }

        #endregion //RejectCommit

        #region Undo

        /// <summary>
        /// Undoes the last change.
        /// </summary>
        public virtual void Undo()
        {
        }

        #endregion //Undo

        #region Redo

        /// <summary>
        /// Redoes the last change.
        /// </summary>
        public virtual void Redo()
        {
        }
        #endregion //Redo

        #region GetAggregatedChanges

        /// <summary>
        /// Returns an array representing the changed in the scope based on the commit ID.
        /// </summary>
        /// <returns>An array of <see cref="TransactionState"/> objects representing the changes.</returns>
        /// <param name="commitID">The ID of the commit for which to return the pending transactions or -1 to return the latest changes.</param>
        public virtual TransactionState[] GetAggregatedChanges(int commitID = -1 )
        {
            List<TransactionState> list = new List<TransactionState>();
            foreach (KeyValuePair<object, TransactionState> item in this.PendingStates)
                list.Add(item.Value);

            return list.ToArray();
        }

        #endregion //GetAggregatedChanges

        #region GetPendingTransactions

        /// <summary>
        /// Returns the pending transactions for the specified ID.
        /// </summary>
        /// <param name="id">The object ID.</param>
        /// <returns>An array of the transactions for the specified ID</returns>
        public virtual Transaction[] GetPendingTransactions(object id = null)
        {
            if (id != null)
            {
                List<Transaction> trans = new List<Transaction>();
                for (int i = 0; i < this.PendingTransactions.Count; i++)
                {
                    // Compares IDs with the service's comparer, the same one that keys the states.
                    if (this._pendingStates.Comparer.Equals(this.PendingTransactions[i].ID, id))
                        trans.Add(this.PendingTransactions[i]);
                }

                return trans.ToArray();
            }

            // A copy is returned, so callers cannot change the internal list.
            return this.PendingTransactions.ToArray();
        }

        #endregion //GetPendingTransactions

        #region GetPendingErrors

        /// <summary>
        /// Returns the transactions with an error.
        /// </summary>
        /// <returns>An array of the transactions with errors.</returns>
        public virtual Transaction[] GetPendingErrors()
        {
            List<Transaction> trans = new List<Transaction>();
            for (int i = 0; i < this.PendingTransactions.Count; i++)
            {
                // A transaction counts as failed only when Error has non-whitespace text.
                if (!string.IsNullOrWhiteSpace(this.PendingTransactions[i].Error))
                    trans.Add(this.PendingTransactions[i]);
            }

            return trans.ToArray();
        }

        #endregion //GetPendingErrors

        #endregion //Public

        #endregion //Methods
    }
}
