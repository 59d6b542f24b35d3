using Synetors.Controls.DataSource.Transactions;

namespace Synetors.Controls.DataSource.Implementation
{
    /// <summary>
    /// Event arguments for the start of a data source batch.
    /// </summary>
    public class DataSourceBatchStartedEventArgs
    {
        /// <summary>
        /// Gets the changes contained in the batch.
        /// </summary>
        public TransactionState[] Changes { get; private set; }

        /// <summary>
        /// The array is kept as given, not copied, so later changes to it show through Changes.
        /// </summary>
        public DataSourceBatchStartedEventArgs(TransactionState[] changes)
        {
            // Null is accepted here without a check, so handlers must be ready for Changes to be
            // null.
            Changes = changes;
        }
    }
}
