using System;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Arguments provided for the <see cref="XamSpreadsheet.SelectionChangedEvent"/>.
    /// </summary>
    public class SpreadsheetSelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the pane; handlers read the new selection from it.
        /// </summary>
        private SpreadsheetPane _pane;

        internal SpreadsheetSelectionChangedEventArgs(SpreadsheetPane pane)
        {
            _pane = pane;
        }

        /// <summary>
        /// Gets the pane that has selection that has changed.
        /// </summary>
        public SpreadsheetPane Pane
        {
            get { return _pane; }
        }
    }
}
