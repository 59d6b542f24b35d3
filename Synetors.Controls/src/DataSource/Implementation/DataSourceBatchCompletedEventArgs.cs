namespace Synetors.Controls.DataSource.Implementation
{
    /// <summary>
    /// Event arguments for the completion of a data source batch.
    /// </summary>
    public class DataSourceBatchCompletedEventArgs
    {
        /// <summary>
        /// Gets whether the batch succeeded.
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Gets the messages reported for the batch.
        /// </summary>
        public string[] Messages { get; private set; }

        /// <summary>
        /// Messages are kept as given and may be null or empty whether or not the batch succeeded.
        /// </summary>
        public DataSourceBatchCompletedEventArgs(bool success, string[] messages)
        {
            // Success and Messages are set once here and are read-only after construction.
            Success = success;
            Messages = messages;
        }
    }
}
