using System;
using System.Windows;
using System.Windows.Controls;
using Synetors;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A control for viewing and editing spreadsheet-like data.
    /// </summary>
    public partial class XamSpreadsheet : System.Windows.Controls.Control, ICommandTarget
    {
        #region Methods

        #region Private

        private bool CanExecuteCommand(SpreadsheetCommandType command, object commandParameter, long currentState, bool canQueryEditHelper = true)
        {
            // first see if there is any state that we care about that prevents the command from executing (like no IsAnyWorksheetSelected)
            bool? matches = _commands.DoesMinimumStateMatch(command, currentState);
            // A null result means the minimum state gives no verdict and the checks below decide.
            // Only an explicit false blocks the command.
            if (false == matches.GetValueOrDefault() && matches != null)
                return false;

            // next see if there is any special processing we need to do before deciding that if the command can 
            // be executed
            switch (command)
            {
                case SpreadsheetCommandType.MergeCells:
                case SpreadsheetCommandType.MergeCellsAcross:
                case SpreadsheetCommandType.MergeCellsAndCenter:
                case SpreadsheetCommandType.UnmergeCells:
                    // Do not allow merge depending on sheet state.
                    if (_sheetManager != null && !_sheetManager.CanPerformMerge())
                        return false;
                    break;
                case SpreadsheetCommandType.OpenHyperlink:
                    if ((false == this.CanOpenHyperlink()))
                        return false;
                    break;
                case SpreadsheetCommandType.RemoveHyperlinks:
                    if (_sheetManager != null && !_sheetManager.CanRemoveHyperlinks(true, null))
                        return false;
                    break;
                case SpreadsheetCommandType.Paste:
                    if (this.IsClipboardEmpty())
                        return false;
                    break;

                case SpreadsheetCommandType.InsertCells:
                case SpreadsheetCommandType.DeleteCells:
                    // Do not allow inserting/deleting columns/rows depending on state of sheet.
                    if (_sheetManager != null && !_sheetManager.CanInsertOrDeleteCells(command == SpreadsheetCommandType.InsertCells))
                        return false;
                    break;

                case SpreadsheetCommandType.DeleteWorksheets:
                    // Deleting must leave at least one visible sheet unselected, so selecting
                    // every visible sheet disables the command.
                    if (SpreadsheetUtilities.AreAllVisibleSheetsSelected(this.Workbook))
                        return false;
                    break;
            }

            // If a tab is being edited then undo/redo are not available.
            //
            if (null != _tabInEdit)
            {
                switch (command)
                {
                    case SpreadsheetCommandType.Undo:
                    case SpreadsheetCommandType.Redo:
                        return false;
                }
            }

            // see if the command can be executed in the current edit state
            // Don't always care about edit state, e.g. when just updating the command state we may not
            // care about if we are in edit mode.
            //
            if (canQueryEditHelper && this.IsInEditMode && !_editHelper.CanExecuteCommand(command))
                return false;

            // if not we've gotten all the way through
            return true;
        }

        internal bool CanResizeHeader(bool isRow)
        {
            // Without a sheet manager there is nothing to resize, so resizing is refused.
            if (_sheetManager == null)
                return false;

            // confirm that we support setting columns if the sheet is protected
            if (_sheetManager.AreSelectedTabsProtected() != false)
            {
                var type = isRow ? WorksheetProtectionType.Rows : WorksheetProtectionType.Columns;
                if (_sheetManager.GetSelectedTabProtectionState(type) != true)
                    return false;
            }

            return true;
        }
        #endregion //Private

        #region Internal

        /// <summary>
        /// Selection is refused until a sheet manager exists.
        /// </summary>
        internal bool CanSelect(SpreadsheetCellRange range)
        {
            if (_sheetManager == null)
                return false;

			return _sheetManager.CanSelect(range);
        }

        internal bool CanSelect(SpreadsheetCell cell)
        {
            if (_sheetManager == null)
                return false;

            return _sheetManager.CanSelect(cell);
        }

        /// <summary>
        /// Scrolling happens only when the active pane's visible range does not already contain the
        /// cell. The 0.5 arguments are passed for both axes.
        /// </summary>
        internal void EnsureIsInView(SpreadsheetCell cell)
        {
            var pane = this.ActivePane;
            if (pane != null)
            {
                // only perform scroll if it isn't fully in view
                if (false == pane.VisibleRange.Contains(cell))
                    this.BringIntoView(pane, cell, 0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        internal void EnterEditModeForDoubleClick(Point relativePt, SpreadsheetPane pane)
        {
            if (_sheetManager == null || false == _sheetManager.Panes.Contains(pane))
                return;

            // An inactive pane that can be activated ends the double-click here without starting
            // an edit. Only the active pane, or a pane that cannot be activated, goes on to the
            // hit test.
            if (_sheetManager.ActivePane != pane &&
                ((ISpreadsheetPaneOwner)_sheetManager).CanActivatePane(pane))
                return;
            // The row offset is taken from the point's Y and the column offset from its X, each
            // divided by its own region's zoom level, so a hit is in unzoomed sheet units. At zoom
            // 2.0, a point 100 pixels down maps to row offset 50.
            double x = relativePt.Y / pane.RowScrollRegion.ZoomLevel;
            double y = relativePt.X / pane.ColumnScrollRegion.ZoomLevel;

            // find the item under the pointer
            WorksheetItemPosition rowItem, columnItem;
            bool hitRow = pane.RowScrollRegion.TryGetItemFromRelativeOffset(x, out rowItem);
            bool hitColumn = pane.ColumnScrollRegion.TryGetItemFromRelativeOffset(y, out columnItem);

            if (false == hitRow || false == hitColumn)
                return;

            // The edit starts on the selection's active cell, not on the cell under the pointer.
            // The hit test only requires that the pointer lands on some row and some column.
            SpreadsheetCell cell = pane.ActiveSelection.ActiveCell;
            
            // A null cell value starts the edit as empty.
            bool isEmpty = this._sheetManager.GetCellValue(cell) == null;

            // The caret is placed only when BeginEdit reports that editing started.
            if (_editHelper.BeginEdit(cell, isEmpty, null, false, false))
            { 
                _editHelper.PositionCaret(relativePt, true);
            }
        }
        #endregion //Internal
        #endregion //Methods

        #region ICommandTarget

        internal bool ExecuteCommand(SpreadsheetCommandType command, object commandParameter, FrameworkElement sourceElement)
        {
            // this should only be hit when just acting on a command target regardless of
            // if the command source is (or is within) the spreadsheet. in such scenarios,
            // we don't have access to the current state of the source in order to provide
            // the current command state based on the current state so we'll just force 
            // the update.
            //
            long currentState = (long)this.GetCurrentState(command, commandParameter);
            return this.ExecuteCommand(command, commandParameter, sourceElement, currentState);
        }
        #endregion
    }
}
