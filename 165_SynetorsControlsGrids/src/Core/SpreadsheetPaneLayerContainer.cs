/*
 * Decides which mouse operation a spreadsheet pane's cell area should run for the current input.
 * The constructor creates one instance of each operation, and GetMouseOperation hands back those
 * same instances on every call. It checks for a double-click that starts editing first, then a
 * right-click context menu, then cell selection within the laid-out cells.
 */
#region Using directives

using Synetors.Controls.Core;
using Synetors.Documents.Excel;

#endregion // Using directives

namespace Synetors.Controls.Grids.Core
{
    #region SpreadsheetPaneLayerContainer

    internal class SpreadsheetPaneLayerContainer : SpreadsheetLayerContainer<SpreadsheetPane>
    {
        #region Member Variables

        private SpreadsheetEnterEditModeOperation _editModeOperation;
        private SpreadsheetCellSelectionOperation _selectionOperation;
        private SpreadsheetCellContextMenuOperation _contextMenuOperation;

        #endregion // Member Variables

        #region Constructor

        internal SpreadsheetPaneLayerContainer(SpreadsheetPane pane, ISpreadsheetLayerContainerOwner owner)
            : base(pane, owner)
        {
            _editModeOperation = new SpreadsheetEnterEditModeOperation();
            _selectionOperation = new SpreadsheetCellSelectionOperation();
            _contextMenuOperation = new SpreadsheetCellContextMenuOperation();
        }

        #endregion // Constructor

        #region Control

        internal override Spreadsheet Control
        {
            get { return this.View.Selection.Spreadsheet; }
        }

        #endregion // Control

        #region GetMouseOperation

        internal override SpreadsheetMouseOperation<SpreadsheetPane> GetMouseOperation(InputProxy proxy)
        {
            // Start editing when the cells area is double-clicked.
            // 
            bool inEditMode = null != this.Control && this.Control.IsInEditMode;
            // A plain left double-click enters edit mode, but only when the control is not already
            // editing. Holding any modifier key skips this branch and falls through to selection.
            if (!inEditMode && proxy.IsInputContactPressed() && InputContactChangeType.MouseLeftButton == proxy.GetChangeType()
                && InputModifierKeys.None == proxy.GetModifierKeys() && 2 == proxy.GetInputClickCount())
                return _editModeOperation;

            if (proxy.IsInputContactPressed() && InputContactChangeType.MouseRightButton == proxy.GetChangeType())
                return _contextMenuOperation;

            // Select the cell
            System.Windows.Point point = proxy.GetRelativePoint();
            SpreadsheetPane pane = this.View;
            SpreadsheetRowScrollRegion rowSR = pane.RowScrollRegion;
            // Selection needs laid-out rows and columns, and the point must lie within the end of
            // the last row and column. The offsets are unzoomed, so they are multiplied by
            // ZoomLevel; for example, a last-column offset of 400 at zoom 1.5 accepts X up to 600.
            if (rowSR.ItemPositions.Count > 0)
            {
                SpreadsheetColumnScrollRegion colSR = pane.ColumnScrollRegion;
                if (colSR.ItemPositions.Count > 0
                    && point.X <= colSR.GetRelativeOffset(System.Linq.Enumerable.Last(colSR.ItemPositions), false) * colSR.ZoomLevel
                    && point.Y <= rowSR.GetRelativeOffset(System.Linq.Enumerable.Last(rowSR.ItemPositions), false) * rowSR.ZoomLevel)
                    return _selectionOperation;
            }

            // Empty scroll regions, or a point past the last cell, give no operation.
            return null;
        }

        #endregion // GetMouseOperation
    }

    #endregion // SpreadsheetPaneLayerContainer
}
