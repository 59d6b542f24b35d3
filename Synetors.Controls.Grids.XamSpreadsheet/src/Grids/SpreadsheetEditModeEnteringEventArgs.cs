namespace Synetors.Controls.Grids
{
    /// <summary>
	/// Arguments provided for the <see cref="XamSpreadsheet.EditModeEnteringEvent"/>.
    /// </summary>
    public class SpreadsheetEditModeEnteringEventArgs : CancellableEventArgs
    {
        /// <summary>
        /// Setting Cancel from the base class keeps the cell out of edit mode.
        /// </summary>
        SpreadsheetCell _cell;

        internal SpreadsheetEditModeEnteringEventArgs(SpreadsheetCell cell)
        {
            _cell = cell;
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
