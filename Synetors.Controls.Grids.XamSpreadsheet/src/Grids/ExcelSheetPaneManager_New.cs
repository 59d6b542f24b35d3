/*
 * Navigates and scrolls a worksheet pane. It scrolls a pane so a target range becomes visible,
 * freezes panes, grows a range to take in adjacent data, and walks cells in a range or in a
 * direction. The code shares the worksheet in _worksheet, the navigable bounds in
 * _maxRangeAddress, the active pane, and the pane Rows and Columns collections. Most walkers skip
 * hidden rows and hidden column blocks. They treat a merged region as one cell: GetCellRange
 * resolves the region, and GetFirstVisibleCell picks its anchor. Directional moves are clamped to
 * _maxRangeAddress, optionally intersected with a caller range.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.FormulaUtilities;
using Synetors.Documents.Excel.Serialization.OpenXml.Implementation;
using Synetors.Documents.Excel.UndoActions;
using Synetors.Windows.Controls;
using Synetors.Windows.Text;
using Synetors.Windows.Utilities;

using CFR = Synetors.Documents.Excel.ConditionalFormatting.Rules;
using Controls = Synetors.Controls.Grids.Primitives;
using OpenXmlM = Synetors.Documents.Excel.Serialization.OpenXml.Model;

namespace Synetors.Controls.Grids
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
        #region Methods

        #region Public Methods

        #region EnsureIsInView

        /// <summary>
        /// Wraps the single cell in a one-cell range and delegates, so a cell and a range follow
        /// the same scrolling rules.
        /// </summary>
        internal bool EnsureIsInView(SpreadsheetPane pane, SpreadsheetCell cell, bool ignorePartiallyVisibleItems)
        {
            return this.EnsureIsInView(pane, new SpreadsheetCellRange(cell.Row, cell.Column), ignorePartiallyVisibleItems);
        }

        /// <summary>
        /// Returns false only when no pane is passed and there is no active pane. Otherwise it
        /// returns true, whether or not it scrolled. For each axis it intersects the target with
        /// the items the scroll region reports as in view. It scrolls only when an axis has no
        /// overlap or the overlap misses either end of the target.
        /// </summary>
        internal bool EnsureIsInView(SpreadsheetPane pane, SpreadsheetCellRange newCellRange, bool ignorePartiallyVisibleItems)
        {
            // A null pane means the caller wants the active pane.
            if (pane is null)
            {
                pane = this.ActivePane;
                if (pane is null)
                    return false;
            }

            // The flag is forwarded to the scroll region, so partially shown edge items can be
            // left out of the in-view range. A null result means the target shares no columns (or
            // rows) with the view.
            Range<int>? inViewColRange = this.GetInViewItemRange(pane.ColumnScrollRegion, new Range<int>(newCellRange.FirstColumn, newCellRange.LastColumn), ignorePartiallyVisibleItems);
            Range<int>? inViewRowRange = this.GetInViewItemRange(pane.RowScrollRegion, new Range<int>(newCellRange.FirstRow, newCellRange.LastRow), ignorePartiallyVisibleItems);
            // Example: target columns 3–6 with columns 0–4 in view gives an overlap of 3–4.
            // LastColumn 6 is greater than 4, so the pane must scroll. A target already fully
            // inside the view falls through and returns true untouched.
            if (!inViewColRange.HasValue ||
                !inViewRowRange.HasValue ||
                newCellRange.FirstColumn < inViewColRange.Value.Start ||
                newCellRange.LastColumn > inViewColRange.Value.End ||
                newCellRange.FirstRow < inViewRowRange.Value.Start ||
                newCellRange.LastRow > inViewRowRange.Value.End)
            {
                // All four proportions start at 0. Each branch sets them alongside the anchor
                // column or row that is passed to BringIntoView.
                float asProportion = 0;

                float newCellVerticalTopOfViewProportion;
                float newCellVerticalBottomOfViewRangeProportion;
                float newCellHorizontalLeftOfViewRangeProportion;
                float newCellHorizontalRightOfViewRangeProportion;
                newCellHorizontalRightOfViewRangeProportion = newCellHorizontalLeftOfViewRangeProportion = newCellVerticalBottomOfViewRangeProportion = newCellVerticalTopOfViewProportion = asProportion;

                int newCellLeftColumn, newCellTopRow;

                // Captured once so the branches below can fall back to the current first visible
                // column or row, which leaves that axis unscrolled.
                SpreadsheetCellRange visibleRange = pane.VisibleRange;

                // The target lies to the left of the view. Either it does not overlap and ends at
                // or before the first visible column, or the overlap starts after its first
                // column. Anchoring on the first column with proportion 0 brings its left edge in.
                if (!inViewColRange.HasValue && (newCellRange.LastColumn <= visibleRange.FirstColumn) ||
                    inViewColRange.HasValue && (newCellRange.FirstColumn < inViewColRange.Value.Start))
                {
                    newCellLeftColumn = newCellRange.FirstColumn;
                    newCellHorizontalLeftOfViewRangeProportion = 0;
                    newCellHorizontalRightOfViewRangeProportion = 0;
                }
                else if (!inViewColRange.HasValue && (newCellRange.FirstColumn >= visibleRange.LastColumn) ||
                        inViewColRange.HasValue && (newCellRange.LastColumn > inViewColRange.Value.End))
                {
                    // The target sticks out past the right edge. Its total pixel width is
                    // converted to scroll units so it can be compared with the viewport.
                    double columnWidthInPixels = this._worksheet.GetColumnWidthInPixels(newCellRange.FirstColumn, newCellRange.LastColumn, false);
                    long itemPosUnits = this.GetItemPosUnitFromColumnPixels(columnWidthInPixels);
                    // If the target is wider than the viewport it cannot fit, so its first column
                    // is anchored with proportion 0. That shows its left edge rather than its
                    // right.
                    if (itemPosUnits > pane.ColumnScrollRegion.ScrollInfo.Viewport)
                    {
                        newCellLeftColumn = newCellRange.FirstColumn;
                        newCellHorizontalLeftOfViewRangeProportion = 0;
                        newCellHorizontalRightOfViewRangeProportion = 0;
                    }
                    else
                    {
                        // The target fits, so its last column is anchored with proportion 1, which
                        // scrolls just far enough to reveal its right end.
                        newCellLeftColumn = newCellRange.LastColumn;
                        newCellHorizontalRightOfViewRangeProportion = newCellHorizontalLeftOfViewRangeProportion = 1;
                    }
                }
                else
                {
                    // Horizontally the target already fits, or it matches neither side test.
                    // Keeping the current first column and proportion 0 leaves the horizontal
                    // position as it is.
                    newCellLeftColumn = visibleRange.FirstColumn;
                    newCellHorizontalRightOfViewRangeProportion = newCellHorizontalLeftOfViewRangeProportion = 0;
                }

                // Mirrors the column logic for rows. A target above the view anchors its first row
                // with proportion 0.
                if (!inViewRowRange.HasValue && (newCellRange.LastRow <= visibleRange.FirstRow) ||
                    inViewRowRange.HasValue && (newCellRange.FirstRow < inViewRowRange.Value.Start))
                {
                    newCellTopRow = newCellRange.FirstRow;
                    newCellVerticalTopOfViewProportion = 0;
                    newCellVerticalBottomOfViewRangeProportion = 0;
                }
                else if (!inViewRowRange.HasValue && (newCellRange.FirstRow >= visibleRange.LastRow) ||
                    inViewRowRange.HasValue && (newCellRange.LastRow > inViewRowRange.Value.End))
                {
                    // The target extends below the view. Its total pixel height in scroll units
                    // decides whether it can fit in the viewport.
                    double rowHeightInPixels = this._worksheet.GetRowHeightInPixels(newCellRange.FirstRow, newCellRange.LastRow, false);
                    long itemPosUnits = this.GetItemPosUnitFromRowPixels(rowHeightInPixels);
                    // Taller than the viewport: anchor the first row so the top of the target
                    // shows.
                    if (itemPosUnits > pane.RowScrollRegion.ScrollInfo.Viewport)
                    {
                        newCellTopRow = newCellRange.FirstRow;
                        newCellVerticalTopOfViewProportion = 0;
                        newCellVerticalBottomOfViewRangeProportion = 0;
                    }
                    else
                    {
                        // Fits: anchor the last row with proportion 1 so the pane scrolls just
                        // enough to show its bottom.
                        newCellTopRow = newCellRange.LastRow;
                        newCellVerticalBottomOfViewRangeProportion = newCellVerticalTopOfViewProportion = 1;
                    }
                }
                else
                {
                    // Vertically the target needs no scrolling, so the current first visible row
                    // is kept.
                    newCellTopRow = visibleRange.FirstRow;
                    newCellVerticalBottomOfViewRangeProportion = newCellVerticalTopOfViewProportion = 0;
                }

                // With frozen panes, an anchor that falls inside the frozen leading block is
                // already on screen in that block. Scrolling to it would be pointless, so that
                // axis is reset to the current position.
                if (this.HasFrozenPanes)
                {
                    // Rows[0] is the leading row pane. The check needs more than one pane, a
                    // frozen first pane, and an anchor row at or before that pane's EndIndex.
                    if (this.Rows.Count > 1 && this.Rows[0].IsFrozen && this.Rows[0].EndIndex >= newCellTopRow)
                    {
                        newCellTopRow = visibleRange.FirstRow;
                        newCellVerticalBottomOfViewRangeProportion = newCellVerticalTopOfViewProportion = 0;
                    }

                    // Same reset for columns, when the anchor column falls inside the frozen
                    // leading column pane.
                    if (this.Columns.Count > 1 && this.Columns[0].IsFrozen && this.Columns[0].EndIndex >= newCellLeftColumn)
                    {
                        newCellLeftColumn = visibleRange.FirstColumn;
                        newCellHorizontalRightOfViewRangeProportion = newCellHorizontalLeftOfViewRangeProportion = 0;
                    }

                    // If both axes ended up at the current first visible row and column, there is
                    // nothing to scroll. This early exit only applies when panes are frozen.
                    if (newCellTopRow == visibleRange.FirstRow && newCellLeftColumn == visibleRange.FirstColumn)
                        return true;
                }

                // Note the argument order BringIntoView expects: horizontal right and left
                // proportions first, then vertical bottom and top, after the anchor cell.
                this.BringIntoView(pane, new SpreadsheetCell(newCellTopRow, newCellLeftColumn), newCellHorizontalRightOfViewRangeProportion, newCellHorizontalLeftOfViewRangeProportion, newCellVerticalBottomOfViewRangeProportion, newCellVerticalTopOfViewProportion);
            }

            return true;
        }

        #endregion EnsureIsInView


        #region ExtendRangeForMergedCells

        /// <summary>
        /// Instance convenience that runs the static overload against this manager's worksheet,
        /// with null for its last argument.
        /// </summary>
        public SpreadsheetCellRange ExtendRangeForMergedCells(SpreadsheetCellRange range)
        {
            return ExtendRangeForMergedCells(this._worksheet, range, null);
        }


        #endregion ExtendRangeForMergedCells



        #region Freeze

        /// <summary>
        /// Does nothing unless PrepareForSplitChange succeeds. The counts are stored as given. The
        /// first index of the right and bottom panes is offset from the StartIndex of the leading
        /// pane. Example: Columns[0].StartIndex 5 and columns 2 give FirstColumnInRightPane 7.
        /// </summary>
        internal void Freeze(int rows, int columns)
        {
            if (!this.PrepareForSplitChange())
                return;

            WorksheetDisplayOptions displayOptions = this._worksheet.DisplayOptions;
            FrozenPaneSettings paneSettings = displayOptions.FrozenPaneSettings;

            paneSettings.FrozenColumns = columns;
            paneSettings.FrozenRows = rows;
            paneSettings.FirstColumnInRightPane = this.Columns[0].StartIndex + columns;
            paneSettings.FirstRowInBottomPane = this.Rows[0].StartIndex + rows;
           
            // Set after the pane settings are filled in, so the frozen state is turned on with the
            // new counts and indexes already in place.
            displayOptions.PanesAreFrozen = true;
        }

        #endregion Freeze



        #region GetAdjacentCellsWithData

        /// <summary>
        /// Grows the range outward on all four sides, pass after pass, until a pass leaves the
        /// bounds unchanged. Each pass finds the nearest visible neighbour row above and below and
        /// the nearest visible neighbour column left and right. The CheckCellsWithData helpers get
        /// the bounds by reference and may move a bound onto that neighbour. Merged regions are
        /// checked last. The loop stops once no bound equals its neighbour index; a missing (null)
        /// neighbour never matches.
        /// </summary>
        internal SpreadsheetCellRange GetAdjacentCellsWithData(SpreadsheetCellRange range)
        {
            int newFirstRow = range.FirstRow;
            int newFirstColumn = range.FirstColumn;
            int newLastRow = range.LastRow;
            int newLastColumn = range.LastColumn;

            // Fetched once and passed to the row checks so they can look up row data directly.
            WorksheetRowCollection rows = this._worksheet.Rows;
            while (true)
            {
                // Get the first non-hidden row above and to the left of the current range and check
                // for cells with data above the range until we hit an empty row.
                int? ci_newFirstRow = this.GetPreviousVisibleRow(newFirstRow);
                // Both neighbour columns come from the bounds at the start of the pass. They are
                // also passed to the row checks as limits, so a row check can widen the range by
                // one column at a time.
                int? columnToLeft_forLeftCheck = this.GetPreviousVisibleColumn(newFirstColumn);                
                int? columnToRight_forLeftCheck = this.GetNextVisibleColumn(newLastColumn);

                // A null neighbour means there is no visible row above, so that side is not
                // checked.
                if (ci_newFirstRow != null)
                    this.CheckCellsWithDataForRow(ci_newFirstRow.Value, ref newFirstRow, ref newFirstColumn, ref newLastColumn, rows, columnToLeft_forLeftCheck, columnToRight_forLeftCheck);

                // Get the first non-hidden row below and to the left of the current range and check
                // for cells with data below the range until we hit an empty row.
                int? ci_newLastRow = this.GetNextVisibleRow(newLastRow);

                // The bottom check is given newLastRow by reference, so only the lower bound can
                // grow from here.
                if (ci_newLastRow != null)
                    this.CheckCellsWithDataForRow(ci_newLastRow.Value, ref newLastRow, ref newFirstColumn, ref newLastColumn, rows, columnToLeft_forLeftCheck, columnToRight_forLeftCheck);

                // Get the first non-hidden column to the left and top/bottom of the current range 
                // and check for cells with data to the left of the range until we hit an empty column.
                if (columnToLeft_forLeftCheck.HasValue && columnToLeft_forLeftCheck != newFirstColumn)
                    this.CheckCellsWithDataForCol(columnToLeft_forLeftCheck.Value, ref newFirstColumn, newFirstRow, newLastRow);

                // Get the first non-hidden column to the right and top/bottom of the current range   
                // and check for cells with data to the right of the range until we hit an empty column.
                if (columnToRight_forLeftCheck.HasValue && columnToRight_forLeftCheck != newLastColumn)
                    this.CheckCellsWithDataForCol(columnToRight_forLeftCheck.Value, ref newLastColumn, newFirstRow, newLastRow);

                // Check for merged cells that extends past the cells above     
                this.CheckCellsWithDataForMergedCells(ref newFirstRow, ref newFirstColumn, ref newLastRow, ref newLastColumn, ci_newFirstRow, columnToLeft_forLeftCheck, ci_newLastRow, columnToRight_forLeftCheck);

                // If the check didn't extend the bounds of the range stop checking.
                if (newFirstRow != ci_newFirstRow && newLastRow != ci_newLastRow && newFirstColumn != columnToLeft_forLeftCheck && newLastColumn != columnToRight_forLeftCheck)
                    break;
            }

            // The bounds are put back together in first-row, first-column, last-row, last-column
            // order.
            return new SpreadsheetCellRange(newFirstRow, newFirstColumn, newLastRow, newLastColumn);
        }


        #endregion GetAdjacentCellsWithData

        #region GetAllCells


        /// <summary>
        /// Lazy iterator over the given ranges. It yields each single cell, and for a merged region
        /// its first visible cell, or its upper-left cell if none is visible. A region's cells are
        /// skipped when reached from a later row or column. Because it is deferred,
        /// rangeInitializer runs for each range only when the enumeration reaches that range.
        /// </summary>
        internal static IEnumerable<SpreadsheetCell> GetAllCells(Worksheet ws, IEnumerable<SpreadsheetCellRange> ranges, Action<SpreadsheetCellRange> rangeInitializer = null)
        {
            foreach (SpreadsheetCellRange range in ranges)
            {
                // Added in case we need to initialize some cached
                // information before we start modifying the worksheet.
                if (rangeInitializer != null)
                    rangeInitializer(range);

                // Visits the range row by row, left to right, with the column index adjusted below
                // to jump over merged regions.
                for (int r = range.FirstRow; r <= range.LastRow; r++)
                {
                    for (int c = range.FirstColumn; c <= range.LastColumn; c++)
                    {
                        // Resolves the merged region that holds (r, c). For an unmerged cell this
                        // is a one-cell range whose UpperLeft is the cell itself.
                        SpreadsheetCellRange mergedCell = GetCellRange(r, c, ws);
                        SpreadsheetCell cellStart = mergedCell.UpperLeft;
                        if (!mergedCell.IsSingleCell)
                        {
                            var firstVisible = GetFirstVisibleCell(mergedCell, ws);
                            if (firstVisible != null)
                                cellStart = firstVisible.Value;
                        }
                        // Yields only when the anchor is on the current row at or to the right of
                        // c. Example: region rows 1–2, columns 1–3. At (1,1) the anchor (1,1) is
                        // yielded. At (1,2) the anchor column 1 is less than 2, so the rest of the
                        // region is skipped. On row 2 the anchor row 1 differs, so that row of the
                        // region is skipped as well.
                        if (cellStart.Row == r && cellStart.Column >= c)
                            yield return cellStart;
                        else
                        {
                            // Moves c to the region's last column. The loop's c++ then steps past
                            // the region.
                            c = mergedCell.LastColumn;
                        }
                    }
                }
            }
        }






        #endregion GetAllCells

        #region GetAvailableRange

        /// <summary>
        /// Returns the bounds that the directional moves below use as their outer limit.
        /// </summary>
        internal SpreadsheetCellRange GetAvailableRange()
        {
            return this._maxRangeAddress;
        }

        #endregion GetAvailableRange

        #region GetCellAboveInRange

        /// <summary>
        /// Walks backward in column-major order: up a column, then to the bottom of the column on
        /// its left. It starts above the merged region that holds startingCell. If startingCell is
        /// null or outside the range, it starts at the bottom-right corner. Hidden rows and hidden
        /// column blocks are skipped. A merged region is returned only at its anchor. Returns null
        /// when the range is used up.
        /// </summary>
        internal SpreadsheetCell? GetCellAboveInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
        {
            int row;
            int col;
            if (startingCell != null && range.Contains(startingCell.Value))
            {
                col = startingCell.Value.Column;
                // Uses the merged region's FirstRow minus 1, so a start inside a tall merged cell
                // moves above the whole region, not just one row.
                row = this.GetCellRange(startingCell.Value.Row, col).FirstRow - 1;
            }
            else
            {
                row = range.LastRow;
                col = range.LastColumn;
            }

            while (true)
            {
                // Reached when a hidden column block to the left runs past the range's first
                // column.
                if (col < range.FirstColumn)
                {
                    break;
                }

                // Past the top of the column: wrap to the bottom of the previous column, or stop
                // if this was the first column.
                if (row < range.FirstRow)
                {
                    if (col <= range.FirstColumn)
                    {
                        break;
                    }

                    --col;
                    row = range.LastRow;
                    continue;
                }

                else if (this._worksheet.IsRowHidden(row))
                {
                    --row;
                    continue;
                }

                else
                {
                    // The column index is cast to short for the block lookup. A hidden block is
                    // skipped whole by moving to the column just before its first index.
                    WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)col);
                    if (columnBlock.Hidden)
                    {
                        col = columnBlock.FirstColumnIndex - 1;
                        continue;
                    }

                    SpreadsheetCellRange mergedRange = this.GetCellRange(row, col);
                    SpreadsheetCell topLeftCell = mergedRange.UpperLeft;
                    // A merged region's anchor is its first visible cell, so a region whose first
                    // row or column is hidden is still reached at a visible position.
                    if (!mergedRange.IsSingleCell)
                    {
                        SpreadsheetCell? lastVisible = this.GetFirstVisibleCell(mergedRange);
                        if (lastVisible != null)
                           topLeftCell = lastVisible.Value;
                    }
                    // Only the anchor position itself is returned. Any other cell of a merged
                    // region redirects the walk below.
                    if (topLeftCell.Column == col && topLeftCell.Row == row)
                    {
                        return topLeftCell;
                    }

                    // If the anchor is in this column, the walk jumps up to the anchor's row, and
                    // the next pass returns it. If the anchor is in a column to the left, the walk
                    // jumps above the region. Example: region rows 0–2, columns 0–1, reached at
                    // (2,1): the anchor column is 0, so the row becomes -1 and the walk wraps to
                    // column 0.
                    if (topLeftCell.Column == col)
                    {
                        row = topLeftCell.Row;
                    }
                    else
                    {
                        row = mergedRange.FirstRow - 1;
                    }

                    continue;
                }
            }
            return null;
        }


        #endregion GetCellAboveInRange

        #region GetCellBackground

        /// <summary>
        /// The row may be null when it was never created. It is still passed along with the row and
        /// column indexes so the read-only format lookup can resolve the cell's format. An empty
        /// resolved fill is reported as null, meaning no background.
        /// </summary>
        internal CellFill GetCellBackground(SpreadsheetCell cell)
        {
            WorksheetRow row = this._worksheet.Rows.GetIfCreated(cell.Row);
            WorksheetCellFormatData formatData = this.GetCellFormatElementReadOnly(row, cell.Row, (short)cell.Column);

            CellFill fillResolved = formatData.FillResolved;
            if (!SpreadsheetUtilities.IsEmptyFill(fillResolved))
            {
                return fillResolved;
            }
            return null;
        }


        #endregion GetCellBackground

        #region GetCellBelowInRange

        /// <summary>
        /// Forward mirror of GetCellAboveInRange: down a column, then to the top of the next column
        /// on the right. It starts below the merged region that holds startingCell, or at the
        /// top-left corner if there is no usable start. Returns null when the range is used up.
        /// </summary>
        internal SpreadsheetCell? GetCellBelowInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
        {
            int row;
            int col;

            if (startingCell != null && range.Contains(startingCell.Value))
            {                
                col = startingCell.Value.Column;
                // LastRow plus 1 moves below the whole merged region holding the start cell.
                row = this.GetCellRange(startingCell.Value.Row, col).LastRow + 1;
            }
            else
            {
                row = range.FirstRow;
                col = range.FirstColumn;
            }

            while (true)
            {
                if (col > range.LastColumn)
                {
                    break;
                }

                // Past the bottom: wrap to the top of the next column, or stop when the last
                // column is done.
                if (row > range.LastRow)
                {
                    if (col >= range.LastColumn)
                    {
                        break;
                    }

                    ++col;
                    row = range.FirstRow;
                    continue;
                }
                else if (this._worksheet.IsRowHidden(row))
                {
                    ++row;
                    continue;
                }

                // A hidden block is skipped whole by moving to the column after its last index.
                WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)col);
                if (columnBlock.Hidden)
                {
                    col = columnBlock.LastColumnIndex + 1;
                    continue;
                }

                SpreadsheetCellRange mergedRange = this.GetCellRange(row, col);
                SpreadsheetCell topLeftCell = mergedRange.UpperLeft;
                if (!mergedRange.IsSingleCell)
                {
                    SpreadsheetCell? lastVisible = this.GetFirstVisibleCell(mergedRange);
                    if (lastVisible != null)
                        topLeftCell = lastVisible.Value;
                }
                // Unlike the upward walk, any anchor at or below the current row and at or right
                // of the current column is returned. A region first met at its anchor column is
                // returned directly.
                if (topLeftCell.Row >= row && topLeftCell.Column >= col)
                {
                    return topLeftCell;
                }

                // Otherwise the anchor lies above or to the left, so the walk resumes under the
                // region.
                row = mergedRange.LastRow + 1;
                continue;
            }
            return null;
        }


        #endregion GetCellBelowInRange

        #region GetCellInDirection

        /// <summary>
        /// Moves one visible cell in the given direction. Cells inside the starting merged region
        /// are skipped, and so are locked cells when unlockedOnly is set. Movement is bounded by
        /// _maxRangeAddress, intersected with maxRange when given. Returns null when the bound is
        /// crossed. The returned cell is a plain position and is not resolved to its own merged
        /// anchor.
        /// </summary>
        internal SpreadsheetCell? GetCellInDirection(int row, int column, Direction direction, SpreadsheetCellRange? maxRange = null, bool skipStartingMergeCellCheck = false, bool unlockedOnly = false)
        {
            SpreadsheetCellRange maxCellRange = this._maxRangeAddress;
            if (maxRange != null)
                maxCellRange = maxCellRange.Intersect(maxRange.Value);

            // With skipStartingMergeCellCheck the start is treated as a single cell, so a move
            // from inside a merged region goes only one step instead of leaving the region.
            SpreadsheetCellRange mergedCellRange = skipStartingMergeCellCheck ? new SpreadsheetCellRange(row, column) : this.GetCellRange(row, column);

            switch (direction)
            {
                case Direction.Left:
                    while (true)
                    {
                        --column;
                        if (column < maxCellRange.FirstColumn)
                        {
                            return null;
                        }

                        WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)column);
                        if (columnBlock.Hidden)
                        {
                            // Setting the column to the block's first index lets the next
                            // decrement step past the whole hidden block.
                            column = columnBlock.FirstColumnIndex;
                        }
                        else if (!mergedCellRange.Contains(row, column))
                        {
                            // A locked cell is passed over and the scan keeps going in the same
                            // direction.
                            if (unlockedOnly && !this.IsUnlocked(row, column))
                                continue;

                            break;
                        }
                    }
                    break;
                case Direction.Right:
                    while (true)
                    {
                        ++column;
                        if (column > maxCellRange.LastColumn)
                        {
                            return null;
                        }

                        WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)column);
                        if (columnBlock.Hidden)
                        {
                            // Setting the column to the block's last index lets the next increment
                            // step past the whole hidden block.
                            column = columnBlock.LastColumnIndex;
                        }
                        else if (!mergedCellRange.Contains(row, column))
                        {
                            if (unlockedOnly && !this.IsUnlocked(row, column))
                                continue;

                            break;
                        }
                    }
                    break;
                case Direction.Up:
                    while (true)
                    {
                        --row;
                        if (row < maxCellRange.FirstRow)
                        {
                            return null;
                        }

                        // Rows are tested one index at a time. There is no block skip as there is
                        // for columns.
                        if (!this._worksheet.IsRowHidden(row) && !mergedCellRange.Contains(row, column))
                        {
                            if (unlockedOnly && !this.IsUnlocked(row, column))
                                continue;

                            break;
                        }
                    }
                    break;
                case Direction.Down:
                    while (true)
                    {
                        ++row;
                        if (row > maxCellRange.LastRow)
                        {
                            return null;
                        }
                        else if (this._worksheet.IsRowHidden(row))
                        {
                            // Hidden rows are skipped before the merge and lock tests.
                            continue;
                        }
                        else if (!mergedCellRange.Contains(row, column))
                        {
                            if (unlockedOnly && !this.IsUnlocked(row, column))
                                continue;

                            break;
                        }
                    }
                    break;
            }
            return new SpreadsheetCell(row, column);
        }


        #endregion GetCellInDirection

        #region GetCellRange

        /// <summary>
        /// Returns the merged region that contains the cell, or a one-cell range when the cell is
        /// not merged.
        /// </summary>
        public SpreadsheetCellRange GetCellRange(SpreadsheetCell cell)
        {
            return this.GetCellRange(cell.Row, cell.Column);
        }

        internal SpreadsheetCellRange GetCellRange(int row, int column)
        {
            return GetCellRange(row, column, this._worksheet);
        }

        /// <summary>
        /// Static so callers without a manager instance, such as GetAllCells, can resolve merged
        /// regions against any worksheet.
        /// </summary>
        internal static SpreadsheetCellRange GetCellRange(int row, int column, Worksheet worksheet)
        {
            WorksheetMergedCellsRegion worksheetMergedCellsRegion = worksheet.GetCellAssociatedMergedCellsRegion(row, (short)column);
            if (worksheetMergedCellsRegion == null)
            {
                return new SpreadsheetCellRange(row, column);
            }

            WorksheetRegionAddress address = worksheetMergedCellsRegion.Address;
            return new SpreadsheetCellRange(address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex);
        }


        #endregion GetCellRange

        #region GetCellValue

        /// <summary>
        /// Returns null when the row was never created. A formula takes precedence over the stored
        /// value, so formula cells report their formula object.
        /// </summary>
        internal object GetCellValue(SpreadsheetCell cell)
        {
            WorksheetRow row = this._worksheet.Rows.GetIfCreated(cell.Row);
            object value = null;
            if (row != null)
            {
                value = row.GetCellFormula(cell.Column);
                if (value == null)
                    value = row.GetCellValue(cell.Column);
            }
            return value;
        }


        #endregion GetCellValue

        #region GetCellWithDataInDirection

        /// <summary>
        /// Jumps to the next cell with a value in the direction, skipping hidden columns or rows
        /// and, with unlockedOnly, locked cells. When no data is found, or the data is not right
        /// next to the start, table ranges between the start and the data are also considered. If
        /// nothing is found, it falls back to the farthest usable visible cell at the edge of the
        /// bounds, unless fallbackToLastVisible is false. Only the coordinate along the direction
        /// of travel changes.
        /// </summary>
        internal SpreadsheetCell? GetCellWithDataInDirection(int row, int column, Direction direction, SpreadsheetCellRange? maxRange = null, bool unlockedOnly = false, bool fallbackToLastVisible=true)
        {          
            SpreadsheetCellRange maxCellRange = this._maxRangeAddress;
            if (maxRange != null)
                maxCellRange = maxCellRange.Intersect(maxRange.Value);

            switch (direction)
            {
                case Direction.Left:
                case Direction.Right:
                    {
                        bool decrementColumnm = (direction == Direction.Left);
                        WorksheetRow worksheetRow = this._worksheet.Rows.GetIfCreated(row);
                        int? dataColumn = null;
                        if (worksheetRow != null)
                        {
                            do
                            {
                                // The second argument is true when searching forward, so Right
                                // searches toward higher columns and Left toward lower ones.
                                short? dataColumnShort = worksheetRow.GetNextOrPreviousCellWithValue((short)column, !decrementColumnm);
                                if (dataColumnShort == null)
                                    break;

                                // Data beyond the navigable bounds is treated as none found.
                                if (decrementColumnm && dataColumnShort < maxCellRange.FirstColumn)
                                    break;
                                if (!decrementColumnm && dataColumnShort > maxCellRange.LastColumn)
                                    break;

                                // A hit in a hidden column, or a locked hit when unlockedOnly is
                                // set, becomes the new search origin so the next call finds the
                                // data beyond it.
                                if (this._worksheet.GetColumnBlock(dataColumnShort.Value).Hidden || (unlockedOnly && !this.IsUnlocked(worksheetRow, dataColumnShort.Value)))
                                {
                                    column = dataColumnShort.Value;
                                    // We need to get the next column with data.
                                    continue;
                                }

                                dataColumn = dataColumnShort;
                            } while (dataColumn == null);
                        }

                        // A gap of more than one column, or no data at all, means the jump might
                        // stop at a table edge first. The search range for tables is narrowed
                        // using the found data column and clamped to the bounds.
                        if (dataColumn == null || Math.Abs(dataColumn.Value - column) > 1)
                        {
                            SpreadsheetCellRange range = dataColumn == null ? maxCellRange : new SpreadsheetCellRange(
                                maxCellRange.FirstRow,
                                decrementColumnm ? Math.Max(dataColumn.Value - 1, maxCellRange.FirstColumn) : maxCellRange.FirstColumn,
                                maxCellRange.LastRow,
                                !decrementColumnm ? Math.Min(dataColumn.Value - 1, maxCellRange.LastColumn) : maxCellRange.LastColumn);

                            Range<int>? tblRange = GetNextTableRangeInDirection(row, column, direction, range);

                            if (tblRange != null)
                            {
                                // If the start is inside the table, the move is a single step.
                                // Otherwise the nearer of the table edge and the data column wins.
                                // Example: moving Right from column 2 with data at 10 and a table
                                // spanning 5–8 gives Math.Min(5, 10) = 5.
                                if (tblRange.Value.ContainsInclusive(column))
                                    dataColumn = decrementColumnm ? column - 1 : column + 1;
                                else if (dataColumn != null)
                                    dataColumn = decrementColumnm ? Math.Max(tblRange.Value.End, dataColumn.Value) : Math.Min(tblRange.Value.Start, dataColumn.Value);
                                else
                                    dataColumn = decrementColumnm ? tblRange.Value.End : tblRange.Value.Start;
                            }
                        }

                        if (dataColumn == null)
                        {
                            // With fallback disabled, finding nothing means no move.
                            if (!fallbackToLastVisible)
                                return null;

                            if (decrementColumnm)
                            {
                                // There were no cells with data or non-default formatting
                                // Go through all the columns to find the first visible one.
                                int curCol = maxCellRange.FirstColumn;
                                // Moving Left with nothing found lands on the leftmost usable
                                // column. The scan starts at the left bound, skips hidden blocks
                                // whole and, with unlockedOnly, locked cells.
                                do
                                {
                                    WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)curCol);
                                    if (columnBlock.Hidden)
                                    {
                                        curCol = columnBlock.LastColumnIndex + 1;
                                        continue;
                                    }

                                    if (!unlockedOnly || this.IsUnlocked(row, curCol))
                                        break;

                                    curCol++;
                                    continue;
                                } while (curCol <= maxCellRange.LastColumn);

                                // Every column in the bounds was hidden or locked.
                                if (curCol > maxCellRange.LastColumn)
                                    return null;

                                dataColumn = curCol;
                            }
                            else
                            {
                                // There were no cells with data or non-default formatting
                                // Go through all the columns to find the first visible one.
                                int curCol = maxCellRange.LastColumn;
                                // Moving Right with nothing found lands on the rightmost usable
                                // column, scanning leftward from the right bound.
                                do
                                {
                                    WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)curCol);
                                    if (columnBlock.Hidden)
                                    {
                                        curCol = columnBlock.FirstColumnIndex - 1;
                                        continue;
                                    }

                                    if (!unlockedOnly || this.IsUnlocked(row, curCol))
                                        break;

                                    curCol--;
                                    continue;
                                } while (curCol >= maxCellRange.FirstColumn);

                                if (curCol < maxCellRange.FirstColumn)
                                    return null;

                                dataColumn = curCol;
                            }
                        }
                        column = dataColumn.Value;
                    }
                    break;
                case Direction.Up:
                case Direction.Down:
                    {                       
                        bool decrementRow = direction == Direction.Up;
                        int? dataRow = null;

                        do
                        {
                            // The search is down the given column. The last argument is true when
                            // searching downward.
                            int? dataRowTest = this._worksheet.Rows.GetNextOrPreviousCellWithValue(row, (short)column, !decrementRow);
                            if (dataRowTest == null)
                                break;
                                                        
                            if (decrementRow && dataRowTest < maxCellRange.FirstRow)
                                  break;
                            if (!decrementRow && dataRowTest > maxCellRange.LastRow)                            
                                  break;                            

                            // A hidden or locked hit becomes the new search origin so the next
                            // call looks past it.
                            if (this._worksheet.IsRowHidden(dataRowTest.Value) || (unlockedOnly && !this.IsUnlocked(dataRowTest.Value, column)))
                            {
                                row = dataRowTest.Value;
                                // We need to get the next row with data.
                                continue;
                            }

                            dataRow = dataRowTest;
                            // A usable row was found, so the loop exits right away.
                            break;
                        } while (dataRow == null);

                        // The same table-edge check as for columns. A gap over one row, or no
                        // data, lets a table boundary between the start and the data stop the jump
                        // first.
                        if (dataRow == null || Math.Abs(dataRow.Value - row) > 1)
                        {
                            SpreadsheetCellRange range = dataRow == null ? maxCellRange : new SpreadsheetCellRange(
                                decrementRow ? Math.Max(dataRow.Value - 1, maxCellRange.FirstRow) : maxCellRange.FirstRow,
                                maxCellRange.FirstColumn,
                                !decrementRow ? Math.Min(dataRow.Value - 1, maxCellRange.LastRow) : maxCellRange.LastRow,
                                maxCellRange.LastColumn);

                            Range<int>? tblRange = GetNextTableRangeInDirection(row, column, direction, range);

                            if (tblRange != null)
                            {
                                // Inside a table the move is one row. Otherwise the nearer of the
                                // table edge and the data row is used.
                                if (tblRange.Value.ContainsInclusive(row))
                                    dataRow = decrementRow ? row - 1 : row + 1;
                                else if (dataRow != null)
                                    dataRow = decrementRow ? Math.Max(tblRange.Value.End, dataRow.Value) : Math.Min(tblRange.Value.Start, dataRow.Value);
                                else
                                    dataRow = decrementRow ? tblRange.Value.End : tblRange.Value.Start;
                            }
                        }

                        if (dataRow == null)
                        {
                            if (!fallbackToLastVisible)
                                return null;

                            if (decrementRow)
                            {
                                // There were no cells with data or non-default formatting
                                // Go through all the rows to find the first visible one.
                                int curRow = maxCellRange.FirstRow;
                                // Moving Up with nothing found lands on the topmost visible and,
                                // if required, unlocked row. Rows are scanned one by one from the
                                // top bound.
                                do
                                {
                                    if (!this._worksheet.IsRowHidden(curRow) && (!unlockedOnly || this.IsUnlocked(curRow, column)))
                                        break;

                                    curRow++;
                                    continue;
                                } while (curRow <= maxCellRange.LastRow);

                                if (curRow > maxCellRange.LastRow)
                                    return null;

                                dataRow = curRow;
                            }
                            else
                            {
                                // There were no cells with data or non-default formatting
                                // Go through all the rows to find the first visible one.
                                int curRow = maxCellRange.LastRow;
                                // Moving Down with nothing found lands on the bottommost usable
                                // row, scanning upward from the bottom bound.
                                do
                                {
                                    if (!this._worksheet.IsRowHidden(curRow) && (!unlockedOnly || this.IsUnlocked(curRow, column)))
                                        break;

                                    curRow--;
                                    continue;
                                } while (curRow >= maxCellRange.FirstRow);

                                if (curRow < maxCellRange.FirstRow)
                                    return null;

                                dataRow = curRow;
                            }
                        }

                        row = dataRow.Value;
                        break;
                    }
            }
            // For horizontal moves the row is unchanged and for vertical moves the column is
            // unchanged.
            return new SpreadsheetCell(row, column);
        }


        #endregion GetCellWithDataInDirection

        #region GetFirstVisibleCell

        internal SpreadsheetCell? GetFirstVisibleCell(SpreadsheetCellRange range)
        {
            return GetFirstVisibleCell(range, this._worksheet);
        }

        /// <summary>
        /// The first visible column and the first visible row are found on their own and then
        /// combined. Returns null if every column or every row in the range is hidden.
        /// </summary>
        internal static SpreadsheetCell? GetFirstVisibleCell(SpreadsheetCellRange range, Worksheet worksheet)
        {
            int? firstVisibleColumn = GetFirstVisibleColumn(range.FirstColumn, range.LastColumn, worksheet);
            if (firstVisibleColumn == null)
                return null;
            int? firstVisibleRow = GetFirstVisibleRow(range.FirstRow, range.LastRow, worksheet);
            if (firstVisibleRow == null)
                return null;
            return new SpreadsheetCell(firstVisibleRow.Value, firstVisibleColumn.Value);
        }

        #endregion GetFirstVisibleCell

        #region GetFirstVisibleColumn

        /// <summary>
        /// Walks by column block, so a run of hidden columns is skipped in one step.
        /// </summary>
        internal static int? GetFirstVisibleColumn(int firstColumn, int lastColumn, Worksheet worksheet)
        {
            int columnIndex = firstColumn;
            while (columnIndex <= lastColumn)
            {
                WorksheetColumnBlock columnBlock = worksheet.GetColumnBlock((short)columnIndex);
                if (!columnBlock.Hidden)
                {
                    return columnIndex;
                }
                columnIndex = columnBlock.LastColumnIndex + 1;
            }
            return null;
        }

        #endregion GetFirstVisibleColumn

        #region GetFirstVisibleRow

        /// <summary>
        /// Rows are checked one index at a time. An inverted range returns null.
        /// </summary>
        internal static int? GetFirstVisibleRow(int firstRow, int lastRow, Worksheet worksheet)
        {
            if (firstRow <= lastRow)
            {
                for (int rowIndex = firstRow; rowIndex <= lastRow; rowIndex++)
                {
                    if (!worksheet.IsRowHidden(rowIndex))
                    {
                        return rowIndex;
                    }
                }
            }
            return null;
        }

        #endregion GetFirstVisibleRow

        #region GetInViewItemRange

        /// <summary>
        /// Asks the scroll region which items it shows, using the flag for partially shown ones,
        /// and intersects that with itemRange.
        /// </summary>
        internal Range<int>? GetInViewItemRange(SpreadsheetScrollRegion scrollRegion, Range<int> itemRange, bool ignorePartiallyVisibleItems)
        {
            Range<int>? itemsInView = scrollRegion.GetItemRange(ignorePartiallyVisibleItems);

            return itemsInView.GetInclusiveIntersection(itemRange);
        }

        #endregion GetInViewItemRange

        #region GetLastVisibleColumn

        /// <summary>
        /// Reverse of GetFirstVisibleColumn. A hidden block is skipped by moving to the column
        /// before its first index.
        /// </summary>
        internal int? GetLastVisibleColumn(int firstColumn, int lastColumn)
        {
            int columnIndex = lastColumn;
            while (columnIndex >= firstColumn)
            {
                WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)columnIndex);
                if (!columnBlock.Hidden)
                {
                    return columnIndex;
                }
                columnIndex = columnBlock.FirstColumnIndex - 1;
            }
            return null;
        }

        #endregion GetLastVisibleColumn

        #region GetLastVisibleCell

        /// <summary>
        /// As with the first-visible version, the last visible column and the last visible row are
        /// found on their own, so the result may not be a cell either range combination was meant
        /// to pair.
        /// </summary>
        internal SpreadsheetCell? GetLastVisibleCell(SpreadsheetCellRange range)
        {
            int? lastVisibleColumn = this.GetLastVisibleColumn(range.FirstColumn, range.LastColumn);
            if (lastVisibleColumn == null)
                return null;
            int? lastVisibleRow = this.GetLastVisibleRow(range.FirstRow, range.LastRow);
            if (lastVisibleRow == null)
                return null;
            return new SpreadsheetCell(lastVisibleRow.Value, lastVisibleColumn.Value);
        }

        #endregion GetLastVisibleCell

        #region GetLastVisibleRow

        /// <summary>
        /// Scans from lastRow down and returns null if all rows from firstRow to lastRow are
        /// hidden.
        /// </summary>
        internal int? GetLastVisibleRow(int firstRow, int lastRow)
        {
            for (int rowIndex = lastRow; rowIndex >= firstRow; rowIndex--)
            {
                if (!this._worksheet.IsRowHidden(rowIndex))
                {
                    return rowIndex;
                }
            }
            return null;
        }


        #endregion GetLastVisibleRow

        #region GetNextCellInRange

        /// <summary>
        /// Walks forward in row-major order: left to right, then down to the next row. It starts
        /// right after the merged region that holds startingCell, or at the top-left when there is
        /// no usable start. Hidden rows and column blocks are skipped. A merged region is returned
        /// at its anchor. Returns null when the range is used up.
        /// </summary>
        public SpreadsheetCell? GetNextCellInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
        {
            int row;
            int col;
            if (startingCell != null && range.Contains(startingCell.Value))
            {
                row = startingCell.Value.Row;
                // LastColumn plus 1 moves past the whole merged region that holds the start cell.
                col = this.GetCellRange(row, startingCell.Value.Column).LastColumn + 1;
            }
            else
            {
                row = range.FirstRow;
                col = range.FirstColumn;
            }

            while (true)
            {
                if (row > range.LastRow)
                {
                    break;
                }

                // Past the last column: move to the start of the next row, or stop when this was
                // the last row.
                if (col > range.LastColumn)
                {
                    if (row >= range.LastRow)
                    {
                        break;
                    }
                    ++row;
                    col = range.FirstColumn;
                    continue;
                }
                else if (this._worksheet.IsRowHidden(row))
                {
                    ++row;
                    continue;
                }

                WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)col);
                if (columnBlock.Hidden)
                {
                    col = columnBlock.LastColumnIndex + 1;
                    continue;
                }

                SpreadsheetCellRange mergedRange = this.GetCellRange(row, col);
                SpreadsheetCell topLeftCell = mergedRange.UpperLeft;
                if (!mergedRange.IsSingleCell)
                {
                    SpreadsheetCell? firstVisible = this.GetFirstVisibleCell(mergedRange);
                    if (firstVisible != null)
                        topLeftCell = firstVisible.Value;
                }

                // The anchor is returned when it is on the current row at or right of the current
                // column. Anchors on earlier rows, or to the left, mean the region was already
                // passed.
                if (topLeftCell.Row == row && topLeftCell.Column >= col)
                {
                    return topLeftCell;
                }

                // Resumes to the right of the merged region.
                col = mergedRange.LastColumn + 1;
                continue;
            }

            return null;
        }


        #endregion GetNextCellInRange

        #region GetNextVisibleColumn

        /// <summary>
        /// Searches up to the last valid column index, MaxCount minus 1.
        /// </summary>
        internal int? GetNextVisibleColumn(int startingCol)
        {
            int endingCol = this._worksheet.Columns.MaxCount - 1;
            return this.GetNextVisibleColumn(startingCol, endingCol);
        }

        /// <summary>
        /// The search is exclusive of startingCol and inclusive of lastCol. It skips hidden column
        /// blocks whole and returns null when none is visible.
        /// </summary>
        internal int? GetNextVisibleColumn(int startingCol, int lastCol)
        {
            int col = startingCol + 1;

            while (col <= lastCol)
            {
                WorksheetColumnBlock columnBlock = this._worksheet.GetColumnBlock((short)col);
                if (!columnBlock.Hidden)
                {
                    return col;
                }
                else 
                {
                    col = columnBlock.LastColumnIndex + 1;
                    continue;
                }
            }

            return null;
        }


        #endregion GetNextVisibleColumn

        #region GetNextVisibleRow

        /// <summary>
        /// MaxCount is used as an exclusive bound here, so the search covers every row after
        /// startingRow.
        /// </summary>
        internal int? GetNextVisibleRow(int startingRow)
        {
            int endingRow = this._worksheet.Rows.MaxCount;

            // When rows are hidden by default, only the row objects returned for the range are
            // checked for Hidden, instead of testing every index up to MaxCount.
            if (this._worksheet.DefaultRowHidden && startingRow + 1 < endingRow)
            {
                foreach (WorksheetRow row in this._worksheet.Rows.GetItemsInRange(startingRow + 1, endingRow))
                {
                    if (!row.Hidden)
                        return row.Index;
                }
            }
            else
            {
                // Otherwise each following row index is tested in turn until a visible one is
                // found.
                for (int r = startingRow + 1; r < endingRow; r++)
                {
                    if (!this._worksheet.IsRowHidden(r))
                    {
                       return r;
                    }
                }
            }

            return null;
        }


        #endregion GetNextVisibleRow

        #endregion Public Methods

        #endregion Methods
	}
}
