/*
 * Turns a mouse press in a worksheet pane into a request to enter cell edit mode: the press
 * position, relative to the view, is passed to the owning spreadsheet control, while scrolling
 * stays off, the select-mode cursor is shown and the release does nothing.
 */
using System.Windows.Input;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetEnterEditModeOperation : SpreadsheetPaneMouseOperation
    {
        #region Base Class Overrides

        #region AllowScrollColumns
        protected override bool AllowScrollColumns
        {
            get
            {
                // we don't allow any scrolling
                return false;
            }
        }
        #endregion // AllowScrollColumns

        #region AllowScrollRows
        protected override bool AllowScrollRows
        {
            get
            {
                // we don't allow any scrolling
                return false;
            }
        }
        #endregion // AllowScrollRows

        #region Cursor
        public override SpreadsheetCursor Cursor
        {
            get
            {
                return SpreadsheetCursor.SelectMode;
            }
        }
        #endregion // Cursor

        #region OnMouseDownOverride
        protected override bool OnMouseDownOverride(Synetors.Controls.Primitives.InputProxy input)
        {
            // The control is reached through the row scroll region's active selection, which must
            // be a XamSpreadsheetSelection or this cast throws InvalidCastException.
            XamSpreadsheet spreadsheet = ((XamSpreadsheetSelection)this.View.RowScrollRegion.ActiveSelection).Control;

            // When the selection has no control the press does nothing, and false is still
            // returned.
            if (null != spreadsheet)
                spreadsheet.EnterEditModeForDoubleClick(input.GetRelativePoint(), this.View);

            // don't capture the mouse
            return false;
        }
        #endregion // OnMouseDownOverride

        #region OnMouseUpOverride
        /// <summary>
        /// Invoked when the left mouse button is released.
        /// </summary>
        protected override void OnMouseUpOverride(Synetors.Controls.Primitives.InputProxy input)
        {

        }
        #endregion // OnMouseUpOverride
        #endregion // Base Class Overrides
    }
}
