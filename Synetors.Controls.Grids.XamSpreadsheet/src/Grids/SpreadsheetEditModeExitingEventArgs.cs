namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Arguments provided for the <see cref="XamSpreadsheet.EditModeExitingEvent"/>.
    /// </summary>
    public class SpreadsheetEditModeExitingEventArgs : CancellableEventArgs
    {
        /// <summary>
        /// Only AcceptChanges can be changed by a handler; the cell and CanCancel are fixed at
        /// construction.
        /// </summary>
        SpreadsheetCell _cell;
        bool _canCancel;

        bool _acceptChanges;

        /// <summary>
        /// The constructor takes acceptChanges before canCancel, unlike the field order, so callers
        /// must keep that argument order.
        /// </summary>
        internal SpreadsheetEditModeExitingEventArgs(SpreadsheetCell cell, bool acceptChanges, bool canCancel)
        {
            _cell = cell;
            _canCancel = canCancel;
            _acceptChanges = acceptChanges;
        }

        /// <summary>
        /// Gets or sets a value indicating whether changes should be kept.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if keeping the changes; <c>false</c> if discarding them.
        /// </returns>
        public bool AcceptChanges
        {
            get { return _acceptChanges; }
            // A handler can turn a commit into a discard, or the other way round.
            set
            {
                _acceptChanges = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it is permissible to cancel the edits.
        /// </summary>
        public bool CanCancel
        {
            get { return _canCancel; }
        }

        /// <summary>
        /// Gets the current cell.
        /// </summary>
        public SpreadsheetCell Cell
        {
            get { return _cell; }
        }
    }
}
