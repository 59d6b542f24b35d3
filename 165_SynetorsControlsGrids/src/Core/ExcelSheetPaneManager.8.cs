/*
 * Part of a pane manager that reads a worksheet to support a grid view: it finds which
 * neighbouring cell values spill into a column, caches merged-cell and render-format data, grows
 * or shrinks keyboard selections, locates and cycles panes, jumps to tables, hides rows or
 * columns, and converts worksheet units to pixels. Most methods only read the shared `_worksheet`,
 * but several hold state across calls. `_cachedMergedInfos` is checked against
 * `_cellValueChangedVersion`. `InitializeDpi` sets `_pixelSizeX` and `_pixelSizeY`, which the
 * pixel conversions depend on, so it must run before them.
 */
namespace Synetors.Controls.Grids.Core
{
    #region Namespaces

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Windows;
    using Synetors.Collections;
    using Synetors.Documents.Excel;
    using Synetors.Documents.Excel.FormulaUtilities;
    using Synetors.Undo;
    using System.Globalization;

    #endregion // Namespaces

    /// <summary>
    /// Manager of <see cref="SpreadsheetPane"/>s
    /// </summary>
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region GetLeadingOrTrailingValueInfo
        /// <summary>
        /// Looks outward from `indexOfEdgeColumn` for the nearest cell with a value whose text can
        /// reach that column, skipping hidden columns. When `leading` is true it searches toward
        /// lower indexes, because the last argument of `GetNextOrPreviousCellWithValue` is false
        /// there. It returns null if there is no such cell, if the cell lies outside
        /// `_maxRangeAddress`, or if its format or alignment keeps its text inside its own cell.
        /// </summary>
        private SpreadsheetCellValueInfo GetLeadingOrTrailingValueInfo(bool leading, WorksheetRow row, short indexOfEdgeColumn)
        {
            short currentColumnIndex = indexOfEdgeColumn;

            // Keeps stepping while the found column is hidden, because a value in a hidden column
            // is never drawn and cannot spill into view.
            do
            {
                short? nextIndex = row.GetNextOrPreviousCellWithValue(currentColumnIndex, !leading);

                if (nextIndex == null)
                    return null;

                currentColumnIndex = nextIndex.Value;

            }
            while (this._worksheet.GetColumnBlock(currentColumnIndex).Hidden);

            // We need to check the visible bounds of the worksheet.
            if (leading)
            {
                // A leading cell left of the first column in the allowed range, or a trailing cell
                // right of the last one, is outside what may be shown, so it gives no result.
                if (currentColumnIndex < this._maxRangeAddress.FirstColumn)
                    return null;
            }
            else
            {
                if (currentColumnIndex > this._maxRangeAddress.LastColumn)
                    return null;
            }

            SpreadsheetCellValueInfo info = GetCellInfo(row, currentColumnIndex, false, true);

            // The first `GetCellInfo` lookup passes false as its third argument. When that gives
            // null, the checks below decide whether the cell may still spill over before a second
            // lookup passes true.
            if (info == null)
            {
                // A value inside a merged region stays within that region, so it cannot overflow
                // into the edge column.
                if (this._worksheet.GetCellAssociatedMergedCellsRegion(row.Index, currentColumnIndex) != null)
                    return null;

                WorksheetCellFormatData cellFormat = this.GetCellFormatElementReadOnly(row, row.Index, currentColumnIndex);

                if (cellFormat.ComputedWrapText)
                    return null;

                HorizontalCellAlignment horizontalAlignment = cellFormat.AlignmentResolved;

                if (cellFormat.ComputedShrinkToFit)
                    return null;

                // General alignment depends on the value itself, so it is resolved here before the
                // switch. An alignment that stays unresolved, or any value not listed in the
                // switch, falls through to the second lookup.
                if (horizontalAlignment == HorizontalCellAlignment.General)
                    horizontalAlignment = SpreadsheetUtilities.GetGeneralAlignment(row.GetCellValue(currentColumnIndex), cellFormat, this._worksheet.Workbook);

                // Use a switch for better performance.
                switch (horizontalAlignment)
                {
                    case HorizontalCellAlignment.Justify:
                    case HorizontalCellAlignment.Distributed:
                        return null;

                    // Fill and Left text grows toward higher columns, so only a leading cell, one
                    // to the left of the edge, can reach the edge. Right text grows toward lower
                    // columns, so it counts only for a trailing cell.
                    case HorizontalCellAlignment.Fill:
                        if (!leading)
                            return null;
                        break;

                    case HorizontalCellAlignment.Left:
                        if (!leading)
                            return null;
                        break;

                    case HorizontalCellAlignment.Right:
                        if (leading)
                            return null;
                        break;
                }

                // Reached only when the cell passed every check above. The lookup is repeated with
                // the third argument true.
                info = GetCellInfo(row, currentColumnIndex, true, true);
            }

            // Columns can be clipped when there are merged cells, so we need ot be able to return null in those cases.
            if ((leading && info.ValueEndColumnIndex < indexOfEdgeColumn) ||
                (!leading && info.ValueStartColumnIndex > indexOfEdgeColumn))
            {
                // The value's span must reach back to the edge column. For example, a leading
                // value spanning columns 2 to 4, with the edge at 6, would be clipped before it
                // arrives, so null is returned.
                return null;
            }

            return info;
        }
        #endregion // GetLeadingOrTrailingValueInfo

        #region GetMergedCellInfo

        /// <summary>
        /// Returns value info for the merged region that contains the cell, or null when the cell
        /// is not merged. The info is built once per region and kept in `_cachedMergedInfos`.
        /// </summary>
        private SpreadsheetCellValueInfo GetMergedCellInfo(int rowIndex, short columnIndex)
        {
            WorksheetMergedCellsRegion mergedRegion = this._worksheet.GetCellAssociatedMergedCellsRegion(rowIndex, columnIndex);
            if (mergedRegion != null)
            {
                // We cannot iterate over the merged regions. We need to create a cache where the merger info can be temporarily stored.
                SpreadsheetCellValueInfo cachedInfo;
                if (!this._cachedMergedInfos.TryGetValue(mergedRegion, out cachedInfo))
                {
                    this._cachedMergedInfos[mergedRegion] = cachedInfo = SpreadsheetUtilities.CreateCellInfo(mergedRegion);
                }
                else if (cachedInfo.CellValueVersion != this._cellValueChangedVersion)
                {
                    cachedInfo.CellValueVersion = this._cellValueChangedVersion;

                    // Compares the cached value with the current value of the cell that holds the
                    // region's value. The entry is rebuilt only when they differ; otherwise the
                    // stamped entry is reused.
                    if (cachedInfo.Value != cachedInfo.RowWithValue.GetCellValueInternal(cachedInfo.ColumnIndexForValue))
                    {
                        this._cachedMergedInfos[mergedRegion] = cachedInfo = SpreadsheetUtilities.CreateCellInfo(mergedRegion);
                    }
                }

                return cachedInfo;
            }

            return null;
        }
        #endregion // GetMergedCellInfo

        #region GetNewSelectionRange
        /// <summary>
        /// Works out the selection after extending it toward `targetCell` in `direction`, such as a
        /// shift-arrow move. The bound on the active cell's side is kept and the far bound moves to
        /// the target. `directionToBringIntoView` reports which way the view should scroll.
        /// </summary>
        private SpreadsheetCellRange GetNewSelectionRange(Direction direction, SpreadsheetCell activeCell, SpreadsheetCellRange selectedRange, SpreadsheetCell targetCell, out Direction directionToBringIntoView)
        {
            SpreadsheetCellRange activeCellRange = this.GetCellRange(activeCell.Row, activeCell.Column);
            SpreadsheetCellRange targetCellRange = this.GetCellRange(targetCell.Row, targetCell.Column);

            SpreadsheetCellRange newRange;
            bool shouldFlip;

            // Defaults to the requested direction. It is reversed below only when the range
            // shrinks.
            directionToBringIntoView = direction;

            switch (direction)
            {
                // Moving left, the left bound becomes the lower of the selection and the target,
                // and the right bound covers the active cell or the target. Rows are kept from the
                // selection. Example: active column 5, selection 5–8, target 7 gives 5–7. Its
                // first column, 5, is not below 5, so the range shrinks and `shouldFlip` is true.
                case Direction.Left:
                newRange = new SpreadsheetCellRange(
                    selectedRange.FirstRow,
                    Math.Min(selectedRange.FirstColumn, targetCellRange.FirstColumn),
                    selectedRange.LastRow,
                    Math.Max(activeCellRange.LastColumn, targetCellRange.LastColumn));

                shouldFlip = (newRange.FirstColumn >= selectedRange.FirstColumn);

                break;

                case Direction.Right:
                // Any direction other than Left, Up or Down is treated as Right.
                default:
                newRange = new SpreadsheetCellRange(
                    selectedRange.FirstRow,
                    Math.Min(activeCellRange.FirstColumn, targetCellRange.FirstColumn),
                    selectedRange.LastRow,
                    Math.Max(selectedRange.LastColumn, targetCellRange.LastColumn));

                // Moving right shrinks the selection when its right bound does not grow. Example:
                // selection 2–5 with the active cell at 5 and a target at 3 gives 3–5. Its last
                // column, 5, is not above 5, so this is a flip.
                shouldFlip = (newRange.LastColumn <= selectedRange.LastColumn);

                break;

                // Up and Down mirror Left and Right on rows and keep the selection's columns
                // unchanged.
                case Direction.Up:
                newRange = new SpreadsheetCellRange(
                    Math.Min(selectedRange.FirstRow, targetCellRange.FirstRow),
                    selectedRange.FirstColumn,
                    Math.Max(activeCellRange.LastRow, targetCellRange.LastRow),
                    selectedRange.LastColumn);

                shouldFlip = (newRange.FirstRow >= selectedRange.FirstRow);

                break;

                case Direction.Down:
                newRange = new SpreadsheetCellRange(
                    Math.Min(activeCellRange.FirstRow, targetCellRange.FirstRow),
                    selectedRange.FirstColumn,
                    Math.Max(selectedRange.LastRow, targetCellRange.LastRow),
                    selectedRange.LastColumn);

                shouldFlip = (newRange.LastRow <= selectedRange.LastRow);

                break;
            }

            // A shrinking range is first cut back so it does not cut through merged cells. It is
            // then joined with the active cell's range so the active cell stays selected.
            if (shouldFlip)
            {
                newRange = ReduceRangeForIntersectingMergedCells(newRange);
                newRange = newRange.Union(this.GetCellRange(activeCell.Row, activeCell.Column));

                // Since the range will be smaller than the specified range, we need to re-adjust the viewport
                // by using the opposite direction since it won't go past the edge of the worksheet.
                directionToBringIntoView = SpreadsheetUtilities.FlipDirection(direction);
            }
            else
            {
                // A growing range is widened so every merged region it touches is fully included.
                newRange = ExtendRangeForMergedCells(newRange);
            }

            return newRange;
        }
        #endregion // GetNewSelectionRange

        #region GetPane
        /// <summary>
        /// Maps a corner to a pane by scroll-region index, using the last row and column regions
        /// for the bottom and right sides. With a single row region, `Rows.Count - 1` is 0, so
        /// BottomLeft resolves to the same pane as TopLeft.
        /// </summary>
        private SpreadsheetPane GetPane(PaneLocation location)
        {
            if (this.Panes.Count == 0)
                return null;

            switch (location)
            {
                case PaneLocation.BottomRight:
                    return this.GetPane(this.Rows.Count - 1, this.Columns.Count - 1);

                case PaneLocation.TopRight:
                    return this.GetPane(0, this.Columns.Count - 1);

                case PaneLocation.BottomLeft:
                    return this.GetPane(this.Rows.Count - 1, 0);

                case PaneLocation.TopLeft:
                default:
                    return this.GetPane(0, 0);
            }
        }
        #endregion // GetPane

        #region GetPaneLocation
        /// <summary>
        /// Works out a pane's corner from the positions of its scroll regions. Only index 1 counts
        /// as bottom or right. Index 0, and -1 for a region not in the lists, both count as top or
        /// left.
        /// </summary>
        private PaneLocation? GetPaneLocation(SpreadsheetPane pane)
        {
            if (pane == null)
                return null;

            int rowIndex = this.Rows.IndexOf(pane.RowScrollRegion);
            int columnIndex = this.Columns.IndexOf(pane.ColumnScrollRegion);

            if (rowIndex == 1)
                return columnIndex == 1 ? PaneLocation.BottomRight : PaneLocation.BottomLeft;

            if (columnIndex == 1)
                return PaneLocation.TopRight;

            return PaneLocation.TopLeft;
        }
        #endregion // GetPaneLocation

        #region GetPaneToActivate
        /// <summary>
        /// Chooses the pane that should become active. The worksheet display options' `ActivePane`
        /// wins when it maps to a pane other than the current one. Otherwise the choice depends on
        /// frozen panes, the pane count and `next`. When `next` is null, the current index is kept.
        /// </summary>
        private SpreadsheetPane GetPaneToActivate(bool? next)
        {
            int paneCount = this.Panes.Count;

            if (paneCount == 0)
                return null;

            // Runs before `ActivePane` is read so the display options' selection data is up to
            // date.
            this._worksheet.DisplayOptions.VerifySelectionInfo();

            SpreadsheetPane pane = this.GetPane(this._worksheet.DisplayOptions.ActivePane);

            if (pane != null && pane != this.ActivePane)
                return pane;

            int index = this.Panes.IndexOf(this.ActivePane);

            if (this._worksheet.DisplayOptions.PanesAreFrozen)
            {
                // With frozen panes, the last pane is always chosen, whatever `next` says.
                index = paneCount - 1;
            }
            else if (index < 0 || paneCount == 1)
            {
                index = 0;
            }
            else if (next.HasValue)
            {
                // With two panes, the index toggles between 0 and 1. With four, the tables map the
                // index forward as 0→1, 1→3, 2→0, 3→2, and backward as 0→2, 1→0, 2→3, 3→1, so one
                // direction undoes the other. The table covers indexes 0 to 3.
                if (paneCount == 2)
                    index = index != 0 ? 0 : 1;
                else
                    index = (next.Value ? new int[] { 1, 3, 0, 2 } : new int[] { 2, 0, 3, 1 })[index];
            }

            return this.Panes[index];
        }
        #endregion // GetPaneToActivate

        #region GetShapeColumnPosition
        /// <summary>
        /// Turns a column index and a percentage into the cell, `offsetInCell`, into a horizontal
        /// position. The percentage is clamped to 0–100. Example: Offset 1000, Extent 500 and 50%
        /// give 1000 + 250 = 1250 before conversion.
        /// </summary>
        private double GetShapeColumnPosition(short index, double offsetInCell)
        {
            // find the offset from the beginning of the worksheet to the beginning of the cell
            WorksheetItemPosition position = this._worksheet.GetColumnPosition((int)index);

            // establish the offset into the cell
            int offsetFromCell;
            // Values at or below 0 pin to the cell's start and values at or above 100 pin to its
            // end. In-between results are truncated to int before conversion.
            if (offsetInCell <= 0)
                offsetFromCell = (int)position.Offset;
            else if (offsetInCell >= 100.0)
                offsetFromCell = (int)position.End;
            else
                offsetFromCell = (int)(position.Offset + (position.Extent * offsetInCell / 100.0));

            // convert the offset from character 256ths to twips
            return this._worksheet.ConvertFromCharacter256thsIntHorizontal(offsetFromCell, WorksheetColumnWidthUnit.Twip, false);
        }
        #endregion // GetShapeColumnPosition

        #region GetShapeRowPosition
        /// <summary>
        /// Row counterpart of `GetShapeColumnPosition`, using the same clamped percentage. The row
        /// position is returned as is, with no unit conversion or truncation.
        /// </summary>
        private double GetShapeRowPosition(int index, double offsetInCell)
        {
            WorksheetItemPosition position = this._worksheet.GetRowPosition(index);  

            // establish the offset into the cell
            if (offsetInCell <= 0)
                return position.Offset;
            else if (offsetInCell >= 100.0)
                return position.End;
            else
                return position.Offset + (position.Extent * offsetInCell / 100.0);
        }
        #endregion // GetShapeRowPosition

        #region GetUnlockedCellSelectionModePendingAction
        /// <summary>
        /// Returns `SelectUnlockedCell` only when the worksheet is protected, selection is limited
        /// to unlocked cells and the active pane's active cell cannot be selected. Otherwise,
        /// including when there is no active pane or selection, it returns `None`.
        /// </summary>
        private ChangeActions GetUnlockedCellSelectionModePendingAction()
        {
            if (_worksheet.IsProtected && _worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.UnlockedCells)
            {
                SpreadsheetPane activePane = this.ActivePane;
                SpreadsheetSelection selection = activePane != null ? activePane.Selection : null;

                if (selection != null && !this.CanSelect(selection.ActiveCell))
                    return ChangeActions.SelectUnlockedCell;
            }

            return ChangeActions.None;
        }
        #endregion // GetUnlockedCellSelectionModePendingAction

        #region GetVisibleColumns
        /// <summary>
        /// Returns the positions of columns from `startIndex` covering `extent`. The extent is cast
        /// to int for columns, while the row version passes it through as long.
        /// </summary>
        private IList<WorksheetItemPosition> GetVisibleColumns(int startIndex, long extent)
        {
            return _worksheet.GetColumnPositions(startIndex, (int)extent, int.MaxValue);
        }
        #endregion // GetVisibleColumns

        #region GetVisibleRows
        private IList<WorksheetItemPosition> GetVisibleRows(int startIndex, long extent)
        {
            return _worksheet.GetRowPositions(startIndex, extent, int.MaxValue);
        }
        #endregion // GetVisibleRows

        #region HideColumns
        /// <summary>
        /// Hides or unhides the active pane's selected column ranges on every selected tab's
        /// worksheet. If the protection check does not return true, the user is prompted and
        /// nothing changes. A null result also counts as not allowed.
        /// </summary>
        private void HideColumns(bool hide)
        {
            IList<Range<int>> ranges = this.ActivePane.Selection.AllColumns;
            if (this.GetSelectedTabProtectionState(WorksheetProtectionType.FormatColumns) != true)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }

            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                Worksheet worksheet = tab.Worksheet;

                foreach (Range<int> range in ranges)
                {
                    // Ranges are inclusive, so 3..5 gives a count of 3.
                    int count = range.End - range.Start + 1;
                    if (hide)
                        worksheet.HideColumns(range.Start, count);
                    else
                        worksheet.UnhideColumns(range.Start, count);
                }
            }
        }
        #endregion // HideColumns

        #region HideRows
        /// <summary>
        /// Row counterpart of `HideColumns`. Unlike that method, it reads `selection.AllRows`
        /// inside the loop for each tab, not once up front.
        /// </summary>
        private void HideRows(bool hide)
        {
            SpreadsheetSelection selection = this.ActivePane.Selection;
            if (this.GetSelectedTabProtectionState(WorksheetProtectionType.FormatRows) != true)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }

            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                Worksheet worksheet = tab.Worksheet;

                foreach (Range<int> range in selection.AllRows)
                {
                    int count = range.End - range.Start + 1;
                    if (hide)
                        worksheet.HideRows(range.Start, count);
                    else
                        worksheet.UnhideRows(range.Start, count);
                }
            }
        }
        #endregion // HideRows
        
        #region GetNextTableRangeInDirection

        /// <summary>
        /// Finds the nearest table in `direction` from the cell and returns the span of its visible
        /// columns, for Left or Right, or its visible rows, for Up or Down. It returns null when no
        /// table qualifies. `isBottom` is true for Right and Down, the directions toward higher
        /// indexes.
        /// </summary>
        private Range<int>? GetNextTableRangeInDirection(int row, int column, Direction direction, SpreadsheetCellRange maxRange)
        {
            bool isLeftOrRight = (direction == Direction.Left || direction == Direction.Right);
            bool isBottom = !(direction == Direction.Left || direction == Direction.Up);
            Range<int>? result = null;
            int minDistance = int.MaxValue;

            foreach (WorksheetTable table in _worksheet.Tables)
            {
                WorksheetRegionAddress tableRange = table.WholeTableAddress;

                // The table must span the current row, lie past the current column in the
                // direction of travel and overlap `maxRange` on that side.
                if (isLeftOrRight)
                {
                    // Check whether the table range contains the target row, is to the left of the starting column, and is after 
                    // the first used column. It must also be before the last used column if we are heading right.
                    if (tableRange.FirstRowIndex <= row && tableRange.LastRowIndex >= row &&
                            (isBottom || tableRange.FirstColumnIndex < column) &&
                            (!isBottom || tableRange.LastColumnIndex > column) &&
                            (isBottom || tableRange.LastColumnIndex >= maxRange.FirstColumn) &&
                            (!isBottom || tableRange.FirstColumnIndex <= maxRange.LastColumn))
                    {                        
                        // Check whether the table has any visible rows in the range we need
                        int? firstVisibleColumn = GetFirstVisibleColumn(tableRange.FirstColumnIndex, tableRange.LastColumnIndex, _worksheet);

                        if (firstVisibleColumn != null)
                        {
                            // Verify the table will move us at least one column. If going left, the table should start before our current column.
                            if (!isBottom && firstVisibleColumn >= column)
                            {
                                // Going left, a table whose first visible column is not before the
                                // current column would not move the selection, so it is skipped.
                                continue;
                            }

                            // Going right, the distance is the gap to the table's first column.
                            // Going left, it is the gap from the table's last column. A table that
                            // already contains the cell gives a negative distance. Example: column
                            // 5, table 3–9, going right gives -2, which beats any table further
                            // ahead. With equal distances, the table found first is kept.
                            int distance = !isBottom ? column - tableRange.LastColumnIndex : tableRange.FirstColumnIndex - column;

                            if (distance < minDistance)
                            {
                                // Get the last visible column in the range, but if going right, it should not end
                                // before our current column.
                                int? lastVisibleColumn = GetLastVisibleColumn(firstVisibleColumn.Value, tableRange.LastColumnIndex);
                                
                                // This should just keep going.
                                if (isBottom && lastVisibleColumn <= column)
                                {
                                    // Going right, a table whose visible columns end at or before
                                    // the current column cannot move the selection forward.
                                    continue;
                                }

                                minDistance = distance;
                                result = new Range<int>(firstVisibleColumn.Value, lastVisibleColumn.Value);
                            }
                        }
                    }
                }
                else
                {
                    // Check whether the table range contains the target column, is above the starting row, and is after 
                    // the first used row. It must also be before the last used row if we are heading down.
                    if (tableRange.FirstColumnIndex <= column && tableRange.LastColumnIndex >= column &&
                            (isBottom || tableRange.FirstRowIndex < row) &&
                            (!isBottom || tableRange.LastRowIndex > row) &&
                            (isBottom || tableRange.LastRowIndex >= maxRange.FirstRow) &&
                            (!isBottom || tableRange.FirstRowIndex <= maxRange.LastRow))
                    {
                        // Check whether the table has any visible rows in the range we need
                        int? firstVisibleRow = GetFirstVisibleRow(tableRange.FirstRowIndex, tableRange.LastRowIndex, _worksheet);

                        if (firstVisibleRow != null)
                        {
                            // Verify the table will move us at least one row. If going up, the table should start above our current row.
                            if (!isBottom && firstVisibleRow >= row)
                            {
                                continue;
                            }

                            // Row distance is measured as in the column branch, so a table
                            // containing the current row scores below those further away.
                            int distance = !isBottom ? row - tableRange.LastRowIndex : tableRange.FirstRowIndex - row;

                            if (distance < minDistance)
                            {
                                // Get the last visible row in the range, but if going down, it should not end
                                // before our current row.
                                int? lastVisibleRow = GetLastVisibleRow(firstVisibleRow.Value, tableRange.LastRowIndex);

                                // This should just keep going.
                                if (isBottom && lastVisibleRow <= row)
                                {
                                    continue;
                                }

                                minDistance = distance;
                                result = new Range<int>(firstVisibleRow.Value, lastVisibleRow.Value);
                            }
                        }
                    }
                }
            }

            // Holds the span of the closest qualifying table, or null if none passed the checks.
            return result;
        }

        #endregion //GetNextTableRangeInDirection

        #region GetPixelsFromColumnItemPosUnits

        /// <summary>
        /// Converts column position units to pixels through the worksheet's pixel conversion, then
        /// scales by `_pixelSizeX`. The sign is removed before conversion and put back afterwards,
        /// so the conversion only sees a non-negative amount.
        /// </summary>
        private double GetPixelsFromColumnItemPosUnits(long units)
        {
            bool isNegative = units < 0;
            double value = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)Math.Abs(units), WorksheetColumnWidthUnit.Pixel, false);
            value *= this._pixelSizeX;

            if (isNegative)
                value = -value;

            return value;
        }
        #endregion // GetPixelsFromColumnItemPosUnits

        #region GetPixelsFromRowItemPosUnits

        /// <summary>
        /// Treats row position units as twips and converts them with `ConvertTwipsToPixels`. The
        /// sign is handled outside the conversion, as in the column version, so -300 converts as
        /// 300 and is then negated.
        /// </summary>
        private double GetPixelsFromRowItemPosUnits(long units)
        {
            bool isNegative = units < 0;
            if (isNegative)
                units = -units;

            double value = this.ConvertTwipsToPixels(units, true);

            if (isNegative)
                value = -value;

            return value;
        }
        #endregion // GetPixelsFromRowItemPosUnits

        #region GetPreviousClippingColumn
        /// <summary>
        /// Returns the lowest column, not below `minIndex`, that a value at `edgeIndex` can reach
        /// going left. The walk stops at the previous value cell, at a merged cell or, when
        /// `alignmentToMatch` is given, at a cell with another alignment. Example: edge 10,
        /// previous value at 6, `minIndex` 0 gives 7; a merged cell at 8 during the scan gives 9.
        /// </summary>
        private short GetPreviousClippingColumn(short edgeIndex, WorksheetRow row, int minIndex, HorizontalCellAlignment? alignmentToMatch = null)
        {
            short? previousIndex = edgeIndex;

            // Finds the nearest earlier cell with a value, skipping those in hidden columns. The
            // walk ends once it drops below `minIndex`.
            do
            {
                previousIndex = row.GetNextOrPreviousCellWithValue(previousIndex.Value, false);

                if (previousIndex == null)
                    break;

            } while (_worksheet.GetColumnBlock(previousIndex.Value).Hidden && previousIndex >= minIndex);

            // The column after the blocking value cell becomes the limit, but never below
            // `minIndex`. With no earlier value, the limit is `minIndex`.
            int resultIndex;
            if (previousIndex != null)
                resultIndex = Math.Max(previousIndex.Value + 1, minIndex);
            else
            {
                resultIndex = minIndex;
            }
            
            for (short i = (short)(edgeIndex - 1), minI = (short)resultIndex; i >= minI; i--)
            {
                if (_worksheet.GetCellAssociatedMergedCellsRegion(row.Index, i) != null)
                {
                    resultIndex = i + 1;
                    break;
                }

                WorksheetColumnBlock column = _worksheet.GetColumnBlock(i);

                if (column.Hidden)
                {
                    // Jumps to the first column of the hidden block, so the loop's decrement
                    // continues just left of the whole block, not column by column.
                    i = column.FirstColumnIndex;
                    continue;
                }

                if (alignmentToMatch != null)
                {
                    // Reads the cell's own `Alignment`, not a resolved one, when comparing against
                    // `alignmentToMatch`.
                    HorizontalCellAlignment alignment = row.GetCellFormatInternal(i).Alignment;

                    if (alignment != alignmentToMatch.Value)
                    {
                        resultIndex = i + 1;
                        break;
                    }
                }
            }

            return (short)resultIndex;
        }
        #endregion // GetPreviousClippingColumn

        #region GetRangeSize
        /// <summary>
        /// Measures from the start of the first column and row to the end of the last, so the
        /// result includes the sizes of everything between. An empty range gives `Size.Empty`.
        /// </summary>
        private Size GetRangeSize(SpreadsheetCellRange range)
        {
            if (range.IsEmpty)
                return Size.Empty;

            WorksheetItemPosition cellColumnPosition = this._worksheet.GetColumnPosition(range.FirstColumn);
            WorksheetItemPosition rectColumnPosition = this._worksheet.GetColumnPosition(range.LastColumn);
            double width = rectColumnPosition.End - cellColumnPosition.Offset;

            WorksheetItemPosition cellRowPosition = this._worksheet.GetRowPosition(range.FirstRow);
            WorksheetItemPosition rectRowPosition = this._worksheet.GetRowPosition(range.LastRow);
            double height = rectRowPosition.End - cellRowPosition.Offset;

            return new Size(width, height);
        }
        #endregion // GetRangeSize
        
        #region GetResolvedCellSelectionMode

        /// <summary>
        /// An unprotected worksheet allows selecting every cell. A protected one uses its
        /// protection's selection mode.
        /// </summary>
        private WorksheetProtectedSelectionMode GetResolvedCellSelectionMode()
        {
            if (_worksheet.IsProtected)
            {
                return _worksheet.Protection.SelectionMode;
            }

            return WorksheetProtectedSelectionMode.All;
        }

        #endregion //GetResolvedCellSelectionMode

        #region GetResolvedRenderFormat

        /// <summary>
        /// Resolves the background and border parts of a cell format that rendering needs, building
        /// each result once per format in the caller's `cache` dictionary.
        /// </summary>
        private SpreadsheetResolvedRenderFormat GetResolvedRenderFormat(WorksheetCellFormatData format, Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat> cache)
        {
            SpreadsheetResolvedRenderFormat renderFormat;

            if (!cache.TryGetValue(format, out renderFormat))
            {
                renderFormat = new SpreadsheetResolvedRenderFormat();

                // Background
                renderFormat.Background = format.FillResolved;
                // An empty fill is stored as null so renderers can skip drawing a background.
                // Other fills are resolved against the workbook.
                if (SpreadsheetUtilities.IsEmptyFill(renderFormat.Background))
                    renderFormat.Background = null;
                else
                    renderFormat.Background = renderFormat.Background.ToResolvedColorFill(_worksheet.Workbook);


                // DiagonalBorders
                renderFormat.DiagonalBorders = SpreadsheetUtilities.ToCellDiagonalBorder((DiagonalBorders)format.GetResolvedValue(CellFormatValue.DiagonalBorders, null));

                // Diagonal style and color are resolved only when a diagonal is present. Otherwise
                // the color is set to `ColorEmpty` and the style is left unset.
                if (renderFormat.DiagonalBorders != CellDiagonalBorder.None)
                {
                    // DiagonalBorderStyle
                    renderFormat.DiagonalBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.DiagonalBorderStyle, null);

                    // DiagonalBorderColor
                    renderFormat.DiagonalBorderColor = ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.DiagonalBorderColor, null)).GetResolvedColor(this._worksheet.Workbook);
                }
                else
                {
                    renderFormat.DiagonalBorderColor = Utilities.ColorEmpty;
                }


                // LeftBorder
                renderFormat.LeftBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.LeftBorderStyle, null);
                // Each edge resolves its color only when its style is not None. A missing border
                // gets `ColorEmpty`, so the workbook color lookup is skipped for it.
                renderFormat.LeftBorderColor = renderFormat.LeftBorderStyle == CellBorderLineStyle.None ? Utilities.ColorEmpty : 
                    ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.LeftBorderColor, null)).GetResolvedColor(this._worksheet.Workbook);


                // TopBorder
                renderFormat.TopBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.TopBorderStyle, null);
                renderFormat.TopBorderColor = renderFormat.TopBorderStyle == CellBorderLineStyle.None ? Utilities.ColorEmpty : 
                    ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.TopBorderColor, null)).GetResolvedColor(this._worksheet.Workbook);


                // RightBorder
                renderFormat.RightBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.RightBorderStyle, null);
                renderFormat.RightBorderColor = renderFormat.RightBorderStyle == CellBorderLineStyle.None ? Utilities.ColorEmpty :
                    ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.RightBorderColor, null)).GetResolvedColor(this._worksheet.Workbook);


                // BottomBorder
                renderFormat.BottomBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.BottomBorderStyle, null);
                renderFormat.BottomBorderColor = renderFormat.BottomBorderStyle == CellBorderLineStyle.None ? Utilities.ColorEmpty :
                    ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.BottomBorderColor, null)).GetResolvedColor(this._worksheet.Workbook);
                // Stored only after every field is filled, so the cache never holds a half-built
                // entry.
                cache[format] = renderFormat;
            }

            return renderFormat;

        }
        #endregion //GetResolvedRenderFormat

        #region GetRowHeaderTextA1

        /// <summary>
        /// Builds the A1-style row label through `CellAddress.GetRowString`.
        /// </summary>
        private string GetRowHeaderTextA1(int index)
        {
            return CellAddress.GetRowString(index, true, 1048576, -1, false, CellReferenceMode.A1);
        }

        #endregion //GetRowHeaderTextA1

        #region GetRowHeaderTextR1C1
        private string GetRowHeaderTextR1C1(int index)
        {
            // R1C1 row labels are the zero-based index plus one, so index 0 gives "1". The
            // invariant culture keeps digits the same across locales.
            return (index + 1).ToString(CultureInfo.InvariantCulture);
        }
        #endregion // GetRowHeaderTextR1C1

        #region InitializeDpi

        /// <summary>
        /// Reads the workbook's horizontal and vertical screen dpi. The pixel scale factors are set
        /// from them for later pixel conversions.
        /// </summary>
        private void InitializeDpi()
        {
            this._dpiX = Workbook.GetScreenDpi(this._worksheet.Workbook, false);
            this._dpiY = Workbook.GetScreenDpi(this._worksheet.Workbook, true);

            // When we do use logical pixels, we need to scale them to a 96dpi scale.
            if (this.OwnerState.UsesLogicalPixels)
            {
                // With logical pixels, the factor is 96 divided by the screen dpi, so it is 1 at
                // 96 dpi and smaller at higher dpi. Without logical pixels, both factors are 1.
                this._pixelSizeX = 96 / this._dpiX;
                this._pixelSizeY = 96 / this._dpiY;
                return;
            }

            this._pixelSizeX = this._pixelSizeY = 1;
        }
        #endregion // InitializeDpi

        #region InitializeFormatter

        /// <summary>
        /// Looks up the format of the cell at the info's start row and column, then calls the
        /// fuller overload, passing true as its last argument.
        /// </summary>
        private SpreadsheetCellValueInfo InitializeFormatter(SpreadsheetCellValueInfo info, bool? hasVisitedHyperlink)
        {
            WorksheetCellFormatData cellFormat = this.GetCellFormatElementReadOnly(info.RowWithValue, info.StartRowIndex, info.StartColumnIndex);
            return InitializeFormatter(info, hasVisitedHyperlink, cellFormat, true);
        }
        #endregion // InitializeFormatter
    }
}
