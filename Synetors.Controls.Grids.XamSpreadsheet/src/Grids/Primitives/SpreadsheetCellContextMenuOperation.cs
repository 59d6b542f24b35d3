/*
 * Shows the spreadsheet's context menu when the mouse is pressed over a pane, at the press point
 * relative to that pane. Both auto-scroll flags are false, so the base class stops and discards
 * its drag-scroll timers instead of starting them, and the cursor stays in select mode.
 */
using Synetors.Controls.Primitives;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using Synetors.Collections;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetCellContextMenuOperation : SpreadsheetPaneMouseOperation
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
            // onmousedown, display the context menu
            SpreadsheetSelection selection = this.View.ActiveSelection;

            // The cast requires the active selection to be a XamSpreadsheetSelection; its Control
            // is the spreadsheet that shows the menu, and a null Control means no menu is shown.
            var spreadsheet = ((XamSpreadsheetSelection)selection).Control;

            if (null != spreadsheet)
            {
                Point pt = input.GetRelativePoint();
                spreadsheet.ShowContextMenu(this.View, pt);
            }

            // Returns false whether or not the menu was shown.
            return false;
        }

        #endregion // OnMouseDownOverride

        #region OnMouseUpOverride

        /// <summary>
        /// The menu opened on the press, so release has nothing to do.
        /// </summary>
        protected override void OnMouseUpOverride(InputProxy input)
        {
        }

        #endregion // OnMouseUpOverride

        #endregion // Overrides

        #endregion // Methods
    }
}
