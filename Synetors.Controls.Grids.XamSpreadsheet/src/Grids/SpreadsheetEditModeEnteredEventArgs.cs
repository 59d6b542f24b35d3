using System;

namespace Synetors.Controls.Grids
{
    /// <summary>
	/// Arguments provided for the <see cref="XamSpreadsheet.EditModeEnteredEvent"/>.
    /// </summary>
    public class SpreadsheetEditModeEnteredEventArgs : EventArgs
    {
        /// <summary>
        /// Arguments for after edit mode has begun; there is nothing to cancel here.
        /// </summary>
        SpreadsheetCell _cell;

        internal SpreadsheetEditModeEnteredEventArgs(SpreadsheetCell cell)
        {
            _cell = cell;
        }

        /// <summary>
        /// Returns the current cell.
        /// </summary>
        public SpreadsheetCell Cell

        {
            get { return _cell; }
        }
    }
}
