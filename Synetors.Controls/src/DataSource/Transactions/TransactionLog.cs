using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource.Transactions
{
    /// <summary>
    /// Events on the <see cref="TransactionService <T>"/>.
    /// </summary>    
    [Widget]
    [DontHide]
    public enum TransactionEvent
    {
        /// <summary>
        /// The pointer was moved forward by one.
        /// </summary>
        Undo,
        /// <summary>
        /// The pointer was moved backwards by one.
        /// </summary>
        Redo,
        /// <summary>
        /// The list was cleared of all remaining transactions.
        /// </summary>
        Clear,
        /// <summary>
        /// A new transaction was added.
        /// </summary>
        Add,
        /// <summary>
        /// A transaction has finished being appended.
        /// </summary>
        End,        
        /// <summary>
        /// Some transactions have been committed.
        /// </summary>
        Commit
    }

    /// <summary>
    /// Types of transactions.
    /// </summary>
    [Widget]
    [DontHide]
    public enum TransactionType
    {
        /// <summary>Add</summary>
        Add,
        /// <summary>Update</summary>
        Update,
        /// <summary>Delete</summary>
        [TSClientName("Delete")]
        Delete
    }

    /// <summary>
    /// The pending states of the transaction.
    /// </summary>
    [Widget]
    [DontHide]
    public enum TransactionPendingState
    {
        /// <summary>Pending</summary>
        Pending,
        /// <summary>Accept</summary>
        Accept,
        /// <summary>Reject</summary>
        Reject
    }
    
    /// <summary>
    /// A delegate signature for a transaction state change handler.
    /// </summary>
    /// <param name="eventType">The event type.</param>
    /// <param name="eventData">The data object associated with it.</param>
    public delegate void TransactionServiceStateChanged(TransactionEvent eventType, object eventData);
}
