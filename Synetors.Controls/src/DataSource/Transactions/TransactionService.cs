/*
 * Records add, update and delete transactions per item ID, folds them into one net
 * TransactionState per ID, and keeps undo and redo history over groups of transactions. Each Add
 * goes either to the committed lists or, while pending, to the base class's pending lists;
 * EndPending or SavePendingTransaction later moves pending work across. Commit hands the current
 * states out, either by calling OnStateChanged with Commit at once or by holding them as a pending
 * commit until AcceptCommit or RejectCommit, and then clears. A single static counter numbers both
 * transactions and commits.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.DataSource.Transactions
{
	public class TransactionService : BaseTransactionService
	{
		/// <summary>
		/// Because this counter is static, every service instance draws from the same sequence, so
		/// transaction and commit numbers do not collide across instances.
		/// </summary>
		private static int _transactionIDTracker;

		private List<Transaction> _transactions = new List<Transaction>();

		/// <summary>
		/// Holds the net state per item ID, keyed with the supplied comparer when there is one;
		/// Commit hands this very dictionary to a TransactionCommit, which is why Clear replaces it
		/// instead of emptying it.
		/// </summary>
		private Dictionary<object, TransactionState> _states;

		private List<TransactionCommit> _pendingCommits = new List<TransactionCommit>();

		/// <summary>
		/// Index 0 is the newest entry on both stacks, and each entry groups the transactions that
		/// one step added.
		/// </summary>
		private List<TransactionHistory> _undoStack = new List<TransactionHistory>();

		private List<TransactionHistory> _redoStack = new List<TransactionHistory>();

		private IEqualityComparer<object> _equalityComparer;

		public override bool IsEnabled
		{
			get
			{
				return true;
			}
		}

		public override bool CanUndo
		{
			get
			{
				return this._undoStack.Count > 0;
			}
		}

		public override bool CanRedo
		{
			get
			{
				return this._redoStack.Count > 0;
			}
		}

		public TransactionService(Action<object, object> merge, Func<object, object> clone, IEqualityComparer<object> equalityComparer) : base(merge, clone, equalityComparer)
		{
			this._equalityComparer = equalityComparer;
			if (this._equalityComparer != null)
			{
				this._states = new Dictionary<object, TransactionState>(this._equalityComparer);
				return;
			}
			this._states = new Dictionary<object, TransactionState>();
		}

		/// <summary>
		/// Folds one transaction into states, and a first sighting stores a clone of its value.
		/// Delete after Add removes the entry, since the item never existed on net; Delete after
		/// Update keeps the ID as a Delete with no value. Update after Add or Update passes the
		/// stored and new values to Merge and keeps the earlier type, so an item that was added and
		/// then edited is still reported as Add. Every other pair leaves the state unchanged.
		/// </summary>
		protected override void UpdateState(Dictionary<object, TransactionState> states, Transaction transaction)
		{
			TransactionState transactionState = null;
			if (states.ContainsKey(transaction.ID))
			{
				transactionState = states[transaction.ID];
			}
			if (transactionState != null)
			{
				switch (transaction.Type)
				{
				case TransactionType.Delete:
					if (transactionState.TransactionType == TransactionType.Add)
					{
						states.Remove(transaction.ID);
						return;
					}
					if (transactionState.TransactionType == TransactionType.Update)
					{
						transactionState.Value = null;
						transactionState.TransactionType = TransactionType.Delete;
						return;
					}
					break;
				case TransactionType.Update:
					if (transactionState.TransactionType == TransactionType.Add || transactionState.TransactionType == TransactionType.Update)
					{
						this.Merge(transactionState.Value, transaction.Value);
						return;
					}
					break;
				default:
					return;
				}
				return;
			}
			states.Add(transaction.ID, new TransactionState(transaction.ID, transaction.Type, this.Clone(transaction.Value)));
		}

		/// <summary>
		/// Rejects an Add for an ID that already has state, and any Update or Delete after the ID
		/// was deleted; UpdateState depends on this because it ignores those pairs.
		/// </summary>
		protected void VerifyAddedTransaction(Dictionary<object, TransactionState> states, Transaction transaction)
		{
			TransactionState transactionState = null;
			if (states.ContainsKey(transaction.ID))
			{
				transactionState = states[transaction.ID];
			}
			switch (transaction.Type)
			{
			case TransactionType.Add:
				if (transactionState != null)
				{
					throw new InvalidOperationException("Cannot add this transaction. A transaction with this ID already exists.");
				}
				break;
			case TransactionType.Update:
			case TransactionType.Delete:
				if (transactionState != null && transactionState.TransactionType == TransactionType.Delete)
				{
					throw new InvalidOperationException("Cannot add this transaction. A transaction with this ID has already been deleted.");
				}
				break;
			}
		}

		protected override void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			base.OnPropertyChanged(propertyName, oldValue, newValue);
			// A change of IsEnabled drops all history and pending work.
			if (propertyName == BaseTransactionService.IsEnabledPropertyName)
			{
				this.Clear(true, null);
			}
		}

		public override void Add(Transaction transaction, bool isPending = false)
		{
			// Either the service-wide pending mode or the caller's flag sends the transaction to
			// the base class's pending lists.
			Dictionary<object, TransactionState> states = (!this.IsPending && !isPending) ? this._states : base.PendingStates;
			List<Transaction> list = (!this.IsPending && !isPending) ? this._transactions : base.PendingTransactions;
			this.VerifyAddedTransaction(states, transaction);
			this.UpdateState(states, transaction);
			list.Add(transaction);
			// The number is assigned after verification, so a transaction that fails verification
			// does not use up a number.
			transaction.TransactionID = TransactionService._transactionIDTracker++;
			// Only committed adds become an undo entry, clear redo and raise Add; pending ones
			// wait for EndPending or SavePendingTransaction.
			if (!this.IsPending && !isPending)
			{
				TransactionHistory transactionHistory = new TransactionHistory();
				transactionHistory.Transactions.Add(transaction);
				this._undoStack.Insert(0, transactionHistory);
				this._redoStack.Clear();
				this.OnStateChanged(TransactionEvent.Add, transactionHistory);
			}
		}

		public override void Clear(bool clearPendingTransactions, object id = null)
		{
			// With an ID, only that item's transactions, state and undo entries are removed, and
			// any undo entry left empty is dropped; without an ID, everything is reset.
			if (id != null)
			{
				for (int i = 0; i < this._transactions.Count; i++)
				{
					if (this.IsSameID(this._transactions[i].ID, id))
					{
						this._transactions.RemoveAt(i);
						i--;
					}
				}
				this._states.Remove(id);
				for (int j = 0; j < this._undoStack.Count; j++)
				{
					for (int k = 0; k < this._undoStack[j].Transactions.Count; k++)
					{
						if (this.IsSameID(this._undoStack[j].Transactions[k].ID, id))
						{
							this._undoStack[j].Transactions.RemoveAt(k);
							k--;
						}
					}
					if (this._undoStack[j].Transactions.Count == 0)
					{
						this._undoStack.RemoveAt(j);
						j--;
					}
				}
			}
			else
			{
				if (this._equalityComparer != null)
				{
					this._states = new Dictionary<object, TransactionState>(this._equalityComparer);
				}
				else
				{
					this._states = new Dictionary<object, TransactionState>();
				}
				this._transactions.Clear();
				this._undoStack.Clear();
			}
			// Redo history is cleared in both cases because it may refer to transactions that were
			// just removed.
			this._redoStack.Clear();
			base.Clear(clearPendingTransactions, id);
		}

		public override TransactionState GetState(object id)
		{
			Dictionary<object, TransactionState> dictionary = this.IsPending ? base.PendingStates : this._states;
			// Returns null when the ID has no state; while pending, only the pending states are
			// checked.
			if (dictionary.Count > 0 && dictionary.ContainsKey(id))
			{
				return dictionary[id];
			}
			return null;
		}

		private bool IsSameID(object a, object b)
		{
			return this._equalityComparer != null ? this._equalityComparer.Equals(a, b) : object.Equals(a, b);
		}

		public TransactionState GetPendingState(object id)
		{
			return base.GetState(id);
		}

		public TransactionState GetLatestStateFromPendingCommits(object id)
		{
			// Scans from newest to oldest, so the most recent pending commit that holds the ID
			// wins.
			for (int i = this._pendingCommits.Count - 1; i >= 0; i--)
			{
				if (this._pendingCommits[i].States.ContainsKey(id))
				{
					return this._pendingCommits[i].States[id];
				}
			}
			return null;
		}

		public override void EndPending(bool save)
		{
			this.IsPending = false;
			// When saved, all pending transactions move into the committed list and state in order
			// and form a single undo entry, so one Undo reverts them together; either way, the
			// base then ends pending mode.
			if (save)
			{
				TransactionHistory transactionHistory = new TransactionHistory();
				for (int i = 0; i < base.PendingTransactions.Count; i++)
				{
					Transaction value = base.PendingTransactions[i];
					// Read but not used; a transaction whose pending state was merged away has none.
					TransactionState transactionState;
					base.PendingStates.TryGetValue(value.ID, out transactionState);
					this._transactions.Add(value);
					this.UpdateState(this._states, value);
					transactionHistory.Transactions.Add(value);
				}
				this._undoStack.Insert(0, transactionHistory);
				this._redoStack.Clear();
			}
			base.EndPending(save);
		}

		public void SavePendingTransaction(int transactionID)
		{
			int i = 0;
			// An unknown transactionID leaves everything unchanged.
			while (i < base.PendingTransactions.Count)
			{
				Transaction transaction = base.PendingTransactions[i];
				if (transaction.TransactionID == transactionID)
				{
					this._transactions.Add(transaction);
					this.UpdateState(this._states, transaction);
					base.PendingTransactions.RemoveAt(i);
					// Pending states are rebuilt from the remaining pending transactions because
					// merged state cannot have one transaction taken out of it.
					base.PendingStates.Clear();
					for (int j = 0; j < base.PendingTransactions.Count; j++)
					{
						this.UpdateState(base.PendingStates, base.PendingTransactions[j]);
					}
					TransactionHistory transactionHistory = new TransactionHistory();
					transactionHistory.Transactions.Add(transaction);
					this._undoStack.Insert(0, transactionHistory);
					this._redoStack.Clear();
					break;
				}
				i++;
			}
		}

		public override int Commit(bool isPending, bool clearPendingTransactions)
		{
			int commitID = -1;
			// With no state, nothing is committed and -1 is returned, but the service is still
			// cleared.
			if (this._states.Count > 0)
			{
				TransactionCommit transactionCommit = new TransactionCommit();
				transactionCommit.ID = TransactionService._transactionIDTracker++;
				transactionCommit.Changes = this.GetAggregatedChanges(-1);
				transactionCommit.States = this._states;
				transactionCommit.Index = -1;
				// A pending commit records its position in the list at the time it is added and
				// waits for AcceptCommit or RejectCommit; otherwise, the Commit event is raised at
				// once.
				if (isPending)
				{
					transactionCommit.Index = this._pendingCommits.Count;
					this._pendingCommits.Add(transactionCommit);
				}
				else
				{
					this.OnStateChanged(TransactionEvent.Commit, transactionCommit);
				}
				commitID = transactionCommit.ID;
			}
			// Clear without an ID gives _states a new dictionary, so the one held by the commit
			// keeps its contents.
			this.Clear(clearPendingTransactions, null);
			return commitID;
		}

		public override void AcceptCommit(int commitID)
		{
			TransactionCommit pendingCommit = this.GetPendingCommit(commitID);
			if (pendingCommit != null)
			{
				// Accepting raises the Commit event that a pending Commit held back; RejectCommit
				// drops the commit without an event, and an unknown ID does nothing in either
				// method.
				this.OnStateChanged(TransactionEvent.Commit, pendingCommit);
				this._pendingCommits.Remove(pendingCommit);
			}
		}

		public override void RejectCommit(int commitID)
		{
			TransactionCommit pendingCommit = this.GetPendingCommit(commitID);
			if (pendingCommit != null)
			{
				this._pendingCommits.Remove(pendingCommit);
			}
		}

		public override void Undo()
		{
			if (this.CanUndo)
			{
				TransactionHistory transactionHistory = this._undoStack[0];
				this._undoStack.RemoveAt(0);
				// Removes that many transactions from the end of _transactions, matching the order
				// in which Add, EndPending, SavePendingTransaction and Redo append them.
				int index = this._transactions.Count - transactionHistory.Transactions.Count;
				this._transactions.RemoveRange(index, transactionHistory.Transactions.Count);
				this._redoStack.Insert(0, transactionHistory);
				// State is rebuilt from the remaining undo entries, oldest first, because merged
				// state cannot be reversed.
				this._states.Clear();
				for (int i = this._undoStack.Count - 1; i >= 0; i--)
				{
					for (int j = 0; j < this._undoStack[i].Transactions.Count; j++)
					{
						this.UpdateState(this._states, this._undoStack[i].Transactions[j]);
					}
				}
				this.OnStateChanged(TransactionEvent.Undo, transactionHistory);
			}
		}

		public override void Redo()
		{
			if (this.CanRedo)
			{
				TransactionHistory transactionHistory = this._redoStack[0];
				this._redoStack.RemoveAt(0);
				// Redo reapplies the entry on top of the current state rather than rebuilding it,
				// and the entry goes back onto the undo stack.
				for (int i = 0; i < transactionHistory.Transactions.Count; i++)
				{
					this.UpdateState(this._states, transactionHistory.Transactions[i]);
					this._transactions.Add(transactionHistory.Transactions[i]);
				}
				this._undoStack.Insert(0, transactionHistory);
				this.OnStateChanged(TransactionEvent.Redo, transactionHistory);
			}
		}

		public override TransactionState[] GetAggregatedChanges(int commitID = -1)
		{
			List<TransactionState> list = new List<TransactionState>();
			// A commit ID selects a pending commit's states, and an unknown one yields an empty
			// array; -1 or below gives the current states.
			if (commitID > -1)
			{
				TransactionCommit pendingCommit = this.GetPendingCommit(commitID);
				if (pendingCommit != null)
				{
					foreach (TransactionState current in pendingCommit.States.Values)
					{
						list.Add(current);
					}
				}
			}
			else
			{
				foreach (TransactionState current2 in this._states.Values)
				{
					list.Add(current2);
				}
			}
			return list.ToArray();
		}

		public override TransactionCommit GetPendingCommit(int commitID)
		{
			for (int i = 0; i < this._pendingCommits.Count; i++)
			{
				if (this._pendingCommits[i].ID == commitID)
				{
					return this._pendingCommits[i];
				}
			}
			return null;
		}

		public override Transaction[] GetPendingTransactions(object id = null)
		{
			// A null ID returns every pending transaction.
			if (id != null)
			{
				List<Transaction> list = new List<Transaction>();
				for (int i = 0; i < base.PendingTransactions.Count; i++)
				{
					// A match is reference equality or, by the comparer when one was given and by
					// object equality otherwise, an equal ID.
					if (base.PendingTransactions[i].ID == id || this.IsSameID(base.PendingTransactions[i].ID, id))
					{
						list.Add(base.PendingTransactions[i]);
					}
				}
				return list.ToArray();
			}
			return base.PendingTransactions.ToArray();
		}
	}
}
