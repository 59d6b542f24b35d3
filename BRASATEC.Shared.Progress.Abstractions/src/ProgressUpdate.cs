namespace BRASATEC.Shared.Progress.Abstractions {
    /// <summary>
    /// Update about the progress of a long-running task.
    /// </summary>
    public class ProgressUpdate {
        /// <summary>
        /// The status to display to the user.
        /// </summary>
        public string Status { get; }
        /// <summary>
        /// The percentage completed, from 0 to 1, to display in the progress bar.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// The task the status belongs to, shown before the status when set.
        /// </summary>
        public string Task { get; set; }

        /// <summary>
        /// Create a progress update.
        /// </summary>
        /// <param name="value">The percentage completed, from 0 to 1.</param>
        /// <param name="status">The status text to display.</param>
        public ProgressUpdate(double value, string status = null) {
            // Stored exactly as given, with no clamping: a value outside 0 to 1, or NaN, reaches
            // the progress bar unchanged.
            Value = value;
            // A null status becomes empty text, so readers never need a null check before display.
            Status = status ?? string.Empty;
        }
    }
}
