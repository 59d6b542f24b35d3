using System;
using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Arguments provided for the <see cref="XamSpreadsheet.WorkbookDirtiedEvent"/>.
    /// </summary>
    public class SpreadsheetWorkbookDirtiedEventArgs : EventArgs
    {
        /// <summary>
        /// No data is carried; the event only signals that the workbook has unsaved changes.
        /// </summary>
        internal SpreadsheetWorkbookDirtiedEventArgs()
        {
        }
    }
}
