using System;
using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
	/// Arguments provided for the <see cref="XamSpreadsheet.EditModeExitedEvent"/>.
    /// </summary>
    public class SpreadsheetEditModeExitedEventArgs : EventArgs
    {
        /// <summary>
        /// Raised after editing ends, so the cell is only reported and the exit cannot be
        /// cancelled.
        /// </summary>
        private SpreadsheetCell _cell;

        internal SpreadsheetEditModeExitedEventArgs(SpreadsheetCell cell)
        {
            _cell = cell;
        }

        /// <summary>
		/// Gets the cell that is currently in edit mode.
        /// </summary>
        public SpreadsheetCell Cell
        {
            get { return _cell; }
        }
    }
}
