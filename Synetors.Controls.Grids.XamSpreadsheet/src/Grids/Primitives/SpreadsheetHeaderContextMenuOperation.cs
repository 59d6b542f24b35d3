/*
 * Header counterpart of the pane context-menu operation: pressing the mouse over a row or column
 * header shows the spreadsheet's context menu at the point relative to that header's scroll
 * region. Both auto-scroll flags are false, so dragging past the header never starts the scroll
 * timers, and releasing the mouse does nothing.
 */
using Synetors.Controls.Primitives;
using System.Windows;
using System.Windows.Input;
using Synetors.Collections;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetHeaderContextMenuOperation : SpreadsheetHeaderMouseOperation
    {
        #region Properties

        #region Overrides

        protected override bool AllowScrollColumns
        {
            get { return false; }
        }

        protected override bool AllowScrollRows
        {
            get { return false; }
        }

        #region Cursor

        public override SpreadsheetCursor Cursor
        {
            get { return SpreadsheetCursor.SelectMode; }
        }

        #endregion // Cursor

        #endregion // Overrides

        #endregion // Properties

        #region Methods

        #region Overrides

        #region OnMouseDownOverride

        protected override bool OnMouseDownOverride(InputProxy input)
        {
            SpreadsheetSelection selection = this.View.ActiveSelection;

            // The cast requires the active selection to be a XamSpreadsheetSelection; a null
            // Control skips the menu.
            var spreadsheet = ((XamSpreadsheetSelection)selection).Control;
            if (null != spreadsheet)
            {
                Point pt = input.GetRelativePoint();
                spreadsheet.ShowContextMenu(this.View, pt);
            }

            return false;
        }

        #endregion // OnMouseDownOverride

        #region OnMouseUpOverride

        protected override void OnMouseUpOverride(InputProxy input)
        {
        }

        #endregion // OnMouseUpOverride

        #endregion // Overrides

        #endregion // Methods
    }
}
