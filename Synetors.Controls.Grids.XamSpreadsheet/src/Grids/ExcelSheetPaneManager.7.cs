/*
 * Finds the cell to move to from a starting cell and also handles several lookups that share the
 * worksheet state. GetAdjacentCell chooses the search range, uses GetAdjacentCellImpl for each
 * step and tests candidates with DoesAdjacentCellMatchCriteria. When only unlocked cells may be
 * chosen, it wraps row by row or column by column inside the range. EnumerateFormats reports every
 * cell, row and column-block format in a region, and two caches hold formats and cell value infos
 * (_cachedFormats, and _cachedCellInfos, which is checked against _cellValueChangedVersion). The
 * GetChangeSelectionLockedStateTrigger overloads check whether a selection covers only part of an
 * array formula or a data table, and small helpers convert pixels, offsets and indexes to
 * worksheet units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {

        #region Members

        /// <summary>
        /// Maps each value returned by CoreUtilities.GetEnumValues to its ToString name. An indexer
        /// assignment is used instead of Add, so a value returned twice overwrites its entry and
        /// does not throw.
        /// </summary>
        private static Dictionary<InternalFlags, string> CreateInternalFlagNamesMap()
        {
            Dictionary<InternalFlags, string> map = new Dictionary<InternalFlags, string>();

            foreach (InternalFlags flag in CoreUtilities.GetEnumValues<InternalFlags>())
                map[flag] = flag.ToString();

            return map;
        }

        /// <summary>
        /// Returns false for a cell outside maxRange, for a locked cell when unlockedOnly is set,
        /// or for a cell on a hidden line. It then applies the navigation type:
        /// VisibleCellsWithData needs a value, EdgeVisibleCellsWithData accepts a value or
        /// membership in a table, and VisibleCells or any other type accepts the cell.
        /// </summary>
        private bool DoesAdjacentCellMatchCriteria(SpreadsheetCell cell, bool isHorizontalNavigation, SpreadsheetCellNavigationType navigationType,
            bool unlockedOnly, SpreadsheetCellRange maxRange)
        {
            if (!maxRange.Contains(cell))
                return false;

            if (unlockedOnly && !this.IsUnlocked(cell.Row, cell.Column))
                return false;

            // Only the axis of movement is tested for visibility. Horizontal moves test the column
            // and vertical moves test the row, so a cell in a hidden row can still pass during
            // horizontal navigation.
            if (isHorizontalNavigation)
            {
                if (!this.GetFirstVisibleColumn(cell.Column, cell.Column, _worksheet).HasValue)
                    return false;
            }
            else
            {
                if (!this.GetFirstVisibleRow(cell.Row, cell.Row, _worksheet).HasValue)
                    return false;
            }

            switch (navigationType)
            {
                case SpreadsheetCellNavigationType.VisibleCellsWithData:
                    return DoesCellHaveValue(cell.Row, cell.Column);
                case SpreadsheetCellNavigationType.EdgeVisibleCellsWithData:
                    // Empty cells inside a table count here, which matches GetAdjacentCellImpl's
                    // edge navigation, where table membership counts the same as having data.
                    return DoesCellHaveValue(cell.Row, cell.Column) || this.GetContainingTable(cell.Row, cell.Column) != null;
                case SpreadsheetCellNavigationType.VisibleCells:
                default:
                    return true;
            }
        }

        /// <summary>
        /// Acts only when the pending unlocked-selection action is SelectUnlockedCell and the
        /// active pane exists and has a selection. The correction itself is left to a rightward
        /// move over visible cells.
        /// </summary>
        private void EnforceUnlockedCellSelectionMode()
        {
            if (this.GetUnlockedCellSelectionModePendingAction() == ChangeActions.SelectUnlockedCell)
            {
                var pane = this.ActivePane;
                var selection = pane != null ? pane.Selection : null;

                if (selection != null)
                {
                    //This will enforce unlocked selection
                    this.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.VisibleCells, false);
                }
            }
        }

        // Calls the specified callback for every format within the range. Returns whether
        // the enumeration completed (true) or was cancelled (false).
        private static bool EnumerateFormats(Worksheet ws, int startRow, int startColumn, int endRow, int endColumn, Func<WorksheetCellFormatData, bool> formatCallback)
        {
            int columnBlockIndex = 0;

            // This tracks the index of the next row to be processed.
            int nextRowIndex = startRow;

            // This tracks whether we did not enumerate over _all_ rows, so there is missing formatting
            // info for some rows that we need to figure out the format info for via their column info.
            // When a row is found that doesn't match nextRowIndex, this will be set to true.
            bool isEnumeratingColumns = false;

            // Only rows returned by GetItemsInRange are visited. nextRowIndex advances only while
            // each visited row has exactly that index. With startRow 0 and rows 0, 1 and 3, it
            // stops at 2, and row 3 sets isEnumeratingColumns.
            foreach (WorksheetRow row in ws.Rows.GetItemsInRange(startRow, endRow))
            {
                int nextColumnIndex;

                int rowIndex = row.Index;

                if (nextRowIndex != rowIndex)
                    isEnumeratingColumns = true;
                else
                    ++nextRowIndex;

                // This tracks the index of the next column to be processed.
                nextColumnIndex = startColumn;

                bool hasRowFormat = row.HasCellFormat;
                bool colInfoFormatUsed = false;

                // nextColumnIndex advances only past cells that have a format. A data cell without
                // a format is treated as part of a gap and takes the row or column-block format.
                foreach (CellDataContext cdc in row.GetCellsWithData(startColumn, endColumn))
                {
                    if (cdc.HasFormat)
                    {
                        if (nextColumnIndex != cdc.ColumnIndex)
                        {
                            if (hasRowFormat)
                            {
                                colInfoFormatUsed = true;
                            }
                            else
                            {
                                // Fill the gap from nextColumnIndex to cdc.ColumnIndex with colInfo formats
                                for (int j = nextColumnIndex; j < cdc.ColumnIndex; ++j)
                                {
                                    WorksheetColumnBlock cb = ws.GetColumnBlock((short)j);

                                    if (!formatCallback(cb.CellFormat))
                                        return false;

                                    j = cb.LastColumnIndex;
                                }
                            }
                        }

                        // The cell's format comes after the formats of the gap before it, so
                        // callbacks within a row follow column order.
                        if (!formatCallback(cdc.CellFormatData))
                            return false;

                        nextColumnIndex = cdc.ColumnIndex + 1;

                    }
                }

                // Columns after the last formatted cell, up to endColumn, form a trailing gap. It
                // is filled the same way as a gap between cells.
                if (nextColumnIndex <= endColumn)
                {
                    if (hasRowFormat)
                    {
                        colInfoFormatUsed = true;
                    }
                    else
                    {
                        for (int j = nextColumnIndex; j <= endColumn; ++j)
                        {
                            WorksheetColumnBlock cb = ws.GetColumnBlock((short)j);

                            if (!formatCallback(cb.CellFormat))
                                return false;

                            j = cb.LastColumnIndex;
                        }
                    }
                }

                // The row format is reported at most once per row, after its cells, and only if
                // some gap in that row relied on it.
                if (colInfoFormatUsed && !formatCallback(row.CellFormatInternal.Element))
                    return false;
            }

            // nextRowIndex reaches endRow + 1 only if every row from startRow to endRow was
            // visited in sequence. For example, startRow 5, endRow 7 with rows 5, 6 and 7 gives 8.
            // Any other value, including an empty enumeration, means some cells use column
            // formats.
            if (nextRowIndex != endRow + 1)
                isEnumeratingColumns = true;

            if (isEnumeratingColumns)
            {
                // There were some missing rows, so we need to look at the columns' formats as well.
                WorksheetColumnBlock columnBlock = ws.GetColumnBlock((short)startColumn, ref columnBlockIndex);
                List<WorksheetColumnBlock> blocks = ws.ColumnBlocks;
                for (int i = columnBlockIndex; i < blocks.Count; ++i)
                {
                    columnBlock = blocks[i];

                    if (!formatCallback(columnBlock.CellFormat))
                        return false;

                    if (columnBlock.LastColumnIndex >= endColumn)
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Converts the range to a worksheet region address and lets the worksheet grow it to cover
        /// the merged regions it touches, optionally collecting them into intersectingRegions. It
        /// then converts the result back to a sheet range.
        /// </summary>
        private static SpreadsheetCellRange ExtendRangeForMergedCells(Worksheet worksheet, SpreadsheetCellRange range, HashSet<WorksheetMergedCellsRegion> intersectingRegions = null)
		{
			WorksheetRegionAddress rangeAsWorksheetRegionAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(range);
			worksheet.ExtendRegionForMergedCells(ref rangeAsWorksheetRegionAddress, intersectingRegions);
			return SpreadsheetUtilities.ToSheetCellRange(rangeAsWorksheetRegionAddress);
		}

        /// <summary>
        /// An explicit navigationRange always wins. Otherwise unlockedOnly derives a range from the
        /// used range, and with neither the search has no range. Without unlockedOnly the loop body
        /// runs once and returns the result of GetAdjacentCellImpl directly. With unlockedOnly it
        /// keeps wrapping until a matching cell is found or the search comes back to where it
        /// began.
        /// </summary>
        private SpreadsheetCell? GetAdjacentCell(SpreadsheetCell startingCell, Direction direction, SpreadsheetCellNavigationType navigationType, bool unlockedOnly,
            SpreadsheetCellRange? navigationRange = null, bool considerStartingCell = false)
        {
            SpreadsheetCellRange? range = null;

            if (navigationRange != null)
                range = navigationRange;
            else if (unlockedOnly)
            {
                // Must run before _actualUsedRangeAddress is read on the next lines.
                this.VerifyUsedRange();

                // When protection allows selecting all cells, the range runs from row and column 0
                // to the last used row and column. Otherwise it is the used range plus one extra
                // row and column. For a used range of rows 1-4 and columns 1-3, the first case
                // gives rows 0-4 and columns 0-3, and the second gives rows 1-5 and columns 1-4.
                bool workAroundWorksheetProtectionLimitation = _worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.AllCells;

                range = new SpreadsheetCellRange(
                    workAroundWorksheetProtectionLimitation ? 0 : _actualUsedRangeAddress.FirstRow,
                    workAroundWorksheetProtectionLimitation ? 0 : _actualUsedRangeAddress.FirstColumn,
                    _actualUsedRangeAddress.LastRow + (workAroundWorksheetProtectionLimitation ? 0 : 1),
                    _actualUsedRangeAddress.LastColumn + (workAroundWorksheetProtectionLimitation ? 0 : 1));
            }

            // With no range, effectiveRange is only the starting cell, so the considerStartingCell
            // check can accept nothing else.
            var effectiveRange = range != null ? range.GetValueOrDefault() : new SpreadsheetCellRange(startingCell.Row, startingCell.Column);

            bool isHorizontalNavigation = direction == Direction.Left || direction == Direction.Right;

            if (considerStartingCell && this.DoesAdjacentCellMatchCriteria(startingCell, isHorizontalNavigation, 
                navigationType, unlockedOnly, effectiveRange))
                return startingCell;

            // startingCell moves on every wrap, while this copy stays fixed and serves as the stop
            // point for detecting a full circle.
            SpreadsheetCell originalStartingCell = startingCell;

            do
            {
                // The possibly null range is passed here instead of effectiveRange, so without
                // unlockedOnly the step itself is not limited to the starting cell.
                SpreadsheetCell? adjacentCell = this.GetAdjacentCellImpl(startingCell, direction, navigationType, range, unlockedOnly);

                if (adjacentCell != null)
                {
                    // With unlockedOnly, a step result outside effectiveRange is discarded so that
                    // the search wraps instead.
                    if (unlockedOnly)
                        if (!effectiveRange.Contains(adjacentCell.Value))
                            adjacentCell = null;
                }

                // If we can't find an available cell within the range, wrap around to the next row or column of the range
                if (adjacentCell == null && unlockedOnly)
                {
                    // Right continues at the first column of the next visible row, and Left at the
                    // last column of the previous visible row. Down and Up do the same with
                    // columns and rows. When no further line exists and no navigationRange was
                    // given, the lookup restarts from the other end of the range. With an explicit
                    // range the search ends.
                    switch (direction)
                    {
                        case Direction.Right:
                            int? minRow = this.GetFirstVisibleRow(startingCell.Row + 1, effectiveRange.LastRow, _worksheet);

                            if (minRow == null && navigationRange == null)
                                minRow = this.GetFirstVisibleRow(effectiveRange.FirstRow, startingCell.Row, _worksheet);

                            // Returns null once the row it started in has been searched from the
                            // first column. Without this, a sheet with no matching cell would loop
                            // forever.
                            if (minRow == null || (minRow == originalStartingCell.Row && originalStartingCell.Column <= effectiveRange.FirstColumn)
                                || (startingCell.Row == originalStartingCell.Row && startingCell.Column < originalStartingCell.Column))
                                return null;

                            // For example, with rows 0-5, a start at (2,1) and no match, the
                            // search wraps through rows 3, 4 and 5, restarts at rows 0 and 1, then
                            // lands on (2,0). The next wrap from (2,0) is in the start row left of
                            // column 1, so it returns null.
                            startingCell = new SpreadsheetCell(minRow.Value, effectiveRange.FirstColumn);
                            break;

                        case Direction.Left:
                            int? maxRow = this.GetLastVisibleRow(effectiveRange.FirstRow, startingCell.Row - 1);

                            if (maxRow == null && navigationRange == null)
                                maxRow = this.GetLastVisibleRow(startingCell.Row, effectiveRange.LastRow);

                            // Mirrors the Right case. It stops when the wrap would re-enter the
                            // start row after a start already at the last column, or when the cell
                            // wrapped from lies in the start row beyond the starting column.
                            if (maxRow == null || (maxRow == originalStartingCell.Row && originalStartingCell.Column >= effectiveRange.LastColumn)
                                || (startingCell.Row == originalStartingCell.Row && startingCell.Column > originalStartingCell.Column))
                                return null;

                            startingCell = new SpreadsheetCell(maxRow.Value, effectiveRange.LastColumn);
                            break;

                        case Direction.Down:
                            int? minColumn = this.GetFirstVisibleColumn(startingCell.Column + 1, effectiveRange.LastColumn, _worksheet);

                            if (minColumn == null && navigationRange == null)
                                minColumn = this.GetFirstVisibleColumn(effectiveRange.FirstColumn, startingCell.Column, _worksheet);

                            // The same full-circle test as for rows, with columns and rows swapped
                            // for vertical movement.
                            if (minColumn == null || (minColumn == originalStartingCell.Column && originalStartingCell.Row <= effectiveRange.FirstRow)
                                || (startingCell.Column == originalStartingCell.Column && startingCell.Row < originalStartingCell.Row))
                                return null;

                            startingCell = new SpreadsheetCell(effectiveRange.FirstRow, minColumn.Value);
                            break;

                        case Direction.Up:
                            int? maxColumn = this.GetLastVisibleColumn(effectiveRange.FirstColumn, startingCell.Column - 1);

                            if (maxColumn == null && navigationRange == null)
                                maxColumn = this.GetLastVisibleColumn(startingCell.Column, effectiveRange.LastColumn);

                            if (maxColumn == null || (maxColumn == originalStartingCell.Column && originalStartingCell.Row >= effectiveRange.LastRow)
                                || (startingCell.Column == originalStartingCell.Column && startingCell.Row > originalStartingCell.Row))
                                return null;

                            startingCell = new SpreadsheetCell(effectiveRange.LastRow, maxColumn.Value);
                            break;
                    }

                    // The wrapped-to cell is tested here because it becomes the starting point of
                    // the next step rather than a result of one. unlockedOnly is passed as true
                    // because this path runs only in that mode.
                    if (this.DoesAdjacentCellMatchCriteria(startingCell, isHorizontalNavigation, navigationType, true, effectiveRange))
                        return startingCell;
                }
                else
                    return adjacentCell;
            } while (unlockedOnly);

            return null;
        }

        /// <summary>
        /// VisibleCells moves one visible cell. VisibleCellsWithData jumps to the next cell with
        /// data. EdgeVisibleCellsWithData jumps to the next data cell when the start is empty and
        /// outside any table. Otherwise it steps once, and if that cell is empty and not in the
        /// same table, it returns the cell when it is in a table or jumps on to the next data cell.
        /// In the remaining cases it walks on and returns the last cell of the run.
        /// </summary>
        private SpreadsheetCell? GetAdjacentCellImpl(
            SpreadsheetCell startingCell,
            Direction direction,
            SpreadsheetCellNavigationType navigationType, 
            SpreadsheetCellRange? maxRange,
            bool unlockedOnly)
        {
            switch (navigationType)
            {
                case SpreadsheetCellNavigationType.VisibleCells:
                default:
                    return GetCellInDirection(startingCell.Row, startingCell.Column, direction, maxRange, false, unlockedOnly);
                case SpreadsheetCellNavigationType.VisibleCellsWithData:
                    return GetCellWithDataInDirection(startingCell.Row, startingCell.Column, direction, maxRange, unlockedOnly, !unlockedOnly);
                case SpreadsheetCellNavigationType.EdgeVisibleCellsWithData:
                        WorksheetTable table = this.GetContainingTable(startingCell.Row, startingCell.Column);

                        if (!DoesCellHaveValue(startingCell.Row, startingCell.Column) && table == null)
                            return GetCellWithDataInDirection(startingCell.Row, startingCell.Column, direction, maxRange, unlockedOnly, true);

                        SpreadsheetCell? nextCell = GetCellInDirection(startingCell.Row, startingCell.Column, direction, maxRange, true, unlockedOnly);

                        if (nextCell == null)
                            return null;

                        int rowIndex = nextCell.Value.Row;
                        int columnIndex = nextCell.Value.Column;
                        WorksheetTable nextTable = this.GetContainingTable(rowIndex, columnIndex);

                        if (!DoesCellHaveValue(rowIndex, columnIndex))
                        {
                            if (table != nextTable || table == null)
                            {
                                if (nextTable != null)
                                    return nextCell;
                                 
                                return GetCellWithDataInDirection(rowIndex, columnIndex, direction, maxRange, unlockedOnly, true);
                            }
                        }

                        // Get last filled cell, table-wise
                        bool valuePresent = false;
                        do
                        {
                            // For example, with values in columns 2-5 and a start at column 2
                            // moving right, the walk passes 3, 4 and 5. Column 6 is empty and
                            // outside any table, so it breaks and (row, 5) is returned.
                            nextCell = GetCellInDirection(rowIndex, columnIndex, direction, maxRange, true, unlockedOnly);
                            if (nextCell == null)
                                break;

                            nextTable = this.GetContainingTable(nextCell.Value.Row, nextCell.Value.Column);
                            // Entering or leaving a table ends the run, so the walk never crosses
                            // a table boundary.
                            if (table != nextTable)
                                break;

                            valuePresent = DoesCellHaveValue(nextCell.Value.Row, nextCell.Value.Column);

                            // table equals nextTable here, so the test reduces to an empty cell
                            // outside any table. Inside a table, empty cells keep the walk going,
                            // so it stops at the table's edge.
                            if (!valuePresent && (table != nextTable || table == null))
                                break;

                            rowIndex = nextCell.Value.Row;
                            columnIndex = nextCell.Value.Column;
                        } while (true);

                    return new SpreadsheetCell(rowIndex, columnIndex);
            }
        }

        private int? GetAdjacentVisibleColumn(int startIndex, bool next)
        {
            if (next == false)
                return this.GetPreviousVisibleColumn(startIndex);
            else
                return this.GetNextVisibleColumn(startIndex);
        }

        private int? GetAdjacentVisibleRow(int startIndex, bool next)
        {
            if (next == false)
                return this.GetPreviousVisibleRow(startIndex);
            else
                return this.GetNextVisibleRow(startIndex);
        }

        /// <summary>
        /// This method will determine a new cell for the ActiveCell when splitting the worksheet panes.
        /// The new cells is based on the visible range of the area without frozen panes, currently visible cells, and the active cell.
        /// </summary>
        private SpreadsheetCell GetCellForActiveCellSplit()
        {
            SpreadsheetCell activeCell = this.ActivePane.Selection.ActiveCell;
            int column = activeCell.Column;
            int row = activeCell.Row;

            // Cell has not been navigated.
            bool isDefaultLocation = (column == this.Columns[0].StartIndex && row == this.Rows[0].StartIndex);

            // Cell is not within the visible columns.
            bool changeColumn = column < this.Columns[0].StartIndex || column > this.Columns[0].EndIndex;

            // Cell is not within the visible rows.
            bool changeRow = row < this.Rows[0].StartIndex || row > this.Rows[0].EndIndex;

            if (isDefaultLocation || changeColumn || changeRow)
            {

                // If we need to find a new column, then change the column if it does not reflect the current column (origin column)
                // If we need to find a new row, then always change the column.
                // the default virtual pane that does not have any frozen panes will have one column and one row.
                if (changeColumn || isDefaultLocation || (changeRow && column != this.Columns[0].StartIndex))
                {
                    // The offset of the middle of the scrollable viewport.
                    long offset = (long)MathUtilities.MidpointRoundingAwayFromZero(Columns[0].ScrollInfo.Offset + Columns[0].ScrollInfo.Viewport / 2d);

                    // This is the initial position so we can get the index.
                    WorksheetItemPosition columnPosition = this.GetColumnPositionFromOffset(offset);

                    // Now look for the midpoint in that column.
                    if (offset > columnPosition.Offset + columnPosition.Extent / 2)
                    {
                        // Now if it is past the middle point then increment the column by one and it is the one we want.
                        columnPosition = this.GetColumnPositionFromOffset(columnPosition.End + 1);
                    }

                    // For example, with Offset 1000 and Viewport 500 the midpoint is 1250. For a
                    // column spanning 1200..1400 (Extent 200), 1250 is not past 1300, so that
                    // column is kept. For a column spanning 1000..1300, 1250 is past 1150, so the
                    // column after End is used.
                    column = columnPosition.Index;
                }

                // If we need to find a new row, then change the row if it does not reflect the current row (origin row)
                // If we need to find a new column, then always change the row.
                // the default virtual pane that does not have any frozen panes will have one column and one row.
                if (changeRow || isDefaultLocation || (changeColumn && row != Rows[0].StartIndex))
                {
                    // The offset of the middle of the scrollable viewport.
                    long offset = (long)MathUtilities.MidpointRoundingAwayFromZero(Rows[0].ScrollInfo.Offset + Rows[0].ScrollInfo.Viewport / 2d);


                    // This is the initial position so we can get the index.
                    WorksheetItemPosition rowPosition = _worksheet.GetRowPositionFromOffset(offset);

                    // Now look for the midpoint in that row.
                    if (offset > rowPosition.Offset + rowPosition.Extent / 2)
                    {
                        // Now if it is past the middle point then increment the row by one and it is the one we want.
                        rowPosition = _worksheet.GetRowPositionFromOffset(rowPosition.End + 1);
                    }

                    row = rowPosition.Index;
                }

                return new SpreadsheetCell(row, column);
            }
            else
            {
                return activeCell;
            }
        }

        /// <summary>
        /// With _cachedFormats present, a miss asks the worksheet and stores the result only when
        /// the worksheet reports it as cacheable. With no cache, every call goes to the worksheet.
        /// </summary>
        private WorksheetCellFormatData GetCellFormatElementReadOnly(WorksheetRow row, int rowIndex, int column)
        {
            WorksheetCellFormatData element;

            if (_cachedFormats != null)
            {
                SpreadsheetCell cell = new SpreadsheetCell(rowIndex, column);

                if (_cachedFormats.TryGetValue(cell, out element) == false)
                {
                    bool cached;
                    element = _worksheet.GetCellFormatElementReadOnly(row, rowIndex, (short)column, out cached, true);
                    if (cached)
                        _cachedFormats[cell] = element;
                }
            }
            else
            {
                bool cached;
                element = _worksheet.GetCellFormatElementReadOnly(row, rowIndex, (short)column, out cached, true);
            }

            return element;
        }

        /// <summary>
        /// Keyed by row index and column. With createIfNull false, a missing entry returns null and
        /// nothing is created. A cached entry whose version is older than _cellValueChangedVersion,
        /// or whose value no longer equals the row's current value, is updated to the current
        /// version. The formatter is then verified unless verifyFormatter is false.
        /// </summary>
        private SpreadsheetCellValueInfo GetCellInfo(WorksheetRow row, short columnIndex, bool createIfNull = true, bool verifyFormatter = true)
        {
            SpreadsheetCellValueInfo ci = null;
            SpreadsheetCell key = new SpreadsheetCell(row.Index, columnIndex);

            if (_cachedCellInfos.TryGetValue(key, out ci) == false && createIfNull != false)
            {
                _cachedCellInfos[key] = ci = SpreadsheetUtilities.CreateCellInfo(row, columnIndex);
                ci.CellValueVersion = _cellValueChangedVersion;
            }
            else if (ci != null)
            {
                // When editing a cell, the cellInfo will get updated with the EditingValue. If the editor is exited without
                // comiting a new value then the StopEditing method will set the _cellValueChangedVersion equal to the editing cell.
                // This way the next time we try to retrieve the cellInfo the edit value is discarded.
                if (ci.CellValueVersion < _cellValueChangedVersion || ci.Value != ci.RowWithValue.GetCellValueInternal(ci.StartColumnIndex))
                {
                    ci.CellValueVersion = _cellValueChangedVersion;

                    if (ci.HorizontalAlignment == HorizontalCellAlignment.Fill || ci.HorizontalAlignment == HorizontalCellAlignment.CenterAcrossSelection)
                    {
                        // Fill and CenterAcrossSelection spread text up to a clipping column,
                        // which can move when neighbouring cells change. If the stored end column
                        // no longer matches, the info is rebuilt instead of only being given the
                        // new version.
                        if (ci.EndColumnIndex != ci.RowWithValue.GetNextClippingColumn(ci.ColumnIndexForValue, _maxRangeAddress.LastColumn, ci.HorizontalAlignment))
                        {
                            _cachedCellInfos[key] = ci = SpreadsheetUtilities.CreateCellInfo(row, columnIndex);
                            ci.CellValueVersion = _cellValueChangedVersion;
                        }
                    }
                }
            }

            if (ci != null)
            {
                if (verifyFormatter)
                {
                    this.VerifyFormatterInfo(ci);
                }
            }
            return ci;
        }

        /// <summary>
        /// For each selected tab's worksheet and each range of the active selection, only the
        /// border cells are checked. A region that lies only partly inside the range must touch the
        /// range's border, so this is enough. The first trigger found is returned, otherwise null.
        /// </summary>
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger()
        {
            SpreadsheetUserPromptTrigger? trigger = null;


            SpreadsheetPane pane = this.ActivePane;
            SpreadsheetSelection selection = pane != null ? pane.Selection : null;

            if (selection != null)
            {
                foreach (var tabInfo in _tabManager.SelectedTabs)
                {
                    Worksheet worksheet = tabInfo.Worksheet;

                    foreach (SpreadsheetCellRange range in selection.CellRanges)
                    {
                        WorksheetRegionAddress rangeAsWorksheetRegionAddress = 
                            SpreadsheetUtilities.ToWorksheetRegionAddress(range);

                        if ((trigger = this.GetChangeSelectionLockedStateTrigger(worksheet, range.FirstRow, rangeAsWorksheetRegionAddress)) != null)
                            return trigger;

                        // A range one row high would check the same row twice, so the last row is
                        // checked only when Height exceeds 1. checkColumns does the same for
                        // Width.
                        if (range.Height > 1)
                        {
                            if ((trigger = this.GetChangeSelectionLockedStateTrigger(worksheet, range.LastRow, rangeAsWorksheetRegionAddress)) != null)
                                return trigger;
                        }

                        bool checkColumns = range.Width > 1;

                        // Only created rows are visited. Each one checks the raw values at the
                        // range's first and last columns.
                        foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(range.FirstRow, range.LastRow))
                        {
                            if ((trigger = this.GetChangeSelectionLockedStateTrigger(row, range.FirstColumn, rangeAsWorksheetRegionAddress)) != null)
                                return trigger;

                            if (checkColumns)
                            {
                                if ((trigger = this.GetChangeSelectionLockedStateTrigger(row, range.LastColumn, rangeAsWorksheetRegionAddress)) != null)
                                    return trigger;
                            }
                        }
                    }
                }
            }

            return trigger;
        }

        /// <summary>
        /// A row that was never created has no cells to check and yields null. Otherwise only cells
        /// with data between the range's first and last columns are examined.
        /// </summary>
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(Worksheet ws, int rowIndex, WorksheetRegionAddress range)
        {
            WorksheetRow row = ws.Rows.GetIfCreated(rowIndex);
            if (null != row)
            {
                foreach (CellDataContext cdc in row.GetCellsWithData(range.FirstColumnIndex, range.LastColumnIndex))
                {
                    var trigger = GetChangeSelectionLockedStateTrigger(row, cdc, range);
                    if (trigger != null)
                        return trigger;
                }
            }

            return null;
        }

        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(WorksheetRow row, int columnIndex, WorksheetRegionAddress range)
        {
            object cellValueRaw = row.GetCellValueRaw((short)columnIndex);

            return this.GetChangeSelectionLockedStateTrigger(cellValueRaw, range);
        }

        /// <summary>
        /// An array interior cell yields InvalidArrayFormulaLockedState when its array formula's
        /// range is not contained in range. A data table interior cell yields ChangePartOfDataTable
        /// when the table's interior cells are not contained. Any other value yields null.
        /// </summary>
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(object cellValueRaw, WorksheetRegionAddress range)
        {
            ArrayInteriorFormula arrayTest = cellValueRaw as ArrayInteriorFormula;
            if (null != arrayTest)
            {
                if (!range.Contains(arrayTest.ArrayFormula.CellRange.Address))
                {
                    return SpreadsheetUserPromptTrigger.InvalidArrayFormulaLockedState;
                }
            }
            else
            {
                DataTableInteriorFormula dataTableCell = cellValueRaw as DataTableInteriorFormula;
                if (null != dataTableCell && !range.Contains(dataTableCell.DataTable.InteriorCells.Address))
                {
                    return SpreadsheetUserPromptTrigger.ChangePartOfDataTable;
                }
            }

            return null;
        }

        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(WorksheetRow row, CellDataContext cdc, WorksheetRegionAddress range)
        {
            // The raw value is fetched only for cells that have a value the cell block reports as
            // using calculations.
            if (cdc.HasValue && cdc.CellBlock.DoesCellUseCalculations(cdc.DataType, cdc.CellValue))
            {
                object cellValueRaw = cdc.CellBlock.GetCellValueRaw(row, cdc.ColumnIndex, null, cdc.DataType, cdc.CellValue);

                var trigger = GetChangeSelectionLockedStateTrigger(cellValueRaw, range);
                if (trigger != null)
                    return trigger;
            }

            return null;
        }

        private string GetColumnHeaderTextA1(int index)
        {
            return FormulaUtilities.CellAddress.GetColumnString(index, true, 16384, -1, false, CellReferenceMode.A1);
        }

        private string GetColumnHeaderTextR1C1(int index)
        {
            // R1C1 headers are 1-based, so index 0 shows "1". The invariant culture keeps the
            // digits the same under every locale.
            return (index + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private WorksheetItemPosition GetColumnPositionFromOffset(long offset)
        {
            // Clamps the long offset into 0..Int32.MaxValue before the int cast. For example, -5
            // becomes 0 and 3000000000 becomes 2147483647.
            int clamped = (int)Math.Max(Math.Min(offset, Int32.MaxValue), 0);

            return _worksheet.GetColumnPositionFromOffset(clamped);
        }

        internal IList<WorksheetItemPosition> GetColumnPositions(int startIndex, long availableExtent, int maxIndex = int.MaxValue)
        {
            // availableExtent is capped at int.MaxValue for the worksheet call. By default
            // maxIndex sets no limit.
            return _worksheet.GetColumnPositions(startIndex, (int)Math.Min(availableExtent, int.MaxValue), maxIndex);
        }

        private WorksheetTable GetContainingTable(int row, int column)
        {
            return _worksheet.GetCellAssociatedTableInternal(row, (short)column);
        }

        private long GetItemPosUnitFromColumnPixels(double pixels)
        {
            // Pixels are scaled by _dpiX / 96 before conversion, so at 144 DPI, 10 pixels become
            // 15.
            pixels = pixels * (_dpiX / 96);
            return _worksheet.ConvertToCharacter256thsIntHorizontal(pixels, WorksheetColumnWidthUnit.Pixel, false);
        }

        private long GetItemPosUnitFromRowPixels(double pixels)
        {
            pixels = pixels * (_dpiY / 96);
            // Scaled by _dpiY / 96, converted to twips and rounded with midpoints away from zero,
            // so 2.5 becomes 3.
            return (long)MathUtilities.MidpointRoundingAwayFromZero(Workbook.ConvertPixelsToTwips(_worksheet.Workbook, pixels, true));
        }

        private WorksheetTable GetFirstIntersectingTable(WorksheetRegionAddress range)
        {
            // Returns the first table in _worksheet.Tables order whose whole address intersects
            // range, or null if none does.
            foreach (WorksheetTable table in _worksheet.Tables)
            {
                WorksheetRegionAddress tableRange = table.WholeTableAddress;
                if (tableRange.IntersectsWith(range))
                    return table;
            }

            return null;
        }

        private bool GetFlag(InternalFlags flag)
        {
            // True when any bit of flag is set in _flags, so for a combined flag value a single
            // matching bit is enough.
            return 0 != (_flags & flag);
        }
        #endregion //Members
    }
}
