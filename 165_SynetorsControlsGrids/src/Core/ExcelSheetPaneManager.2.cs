using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Synetors.Collections;
using Synetors.Documents.Excel;
using Synetors.Shared;

//CLASSGEN:[ICustomTypeDescriptor]
namespace Synetors.Controls.Grids.Core
{
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region Public Methods

        #region EnsureIsInView
        /// <summary>
        /// Scrolls the specified new cell into view.
        /// </summary>
        /// <param name="pane">The spreadsheet pane to use as the reference for determining what is in view.</param>
        /// <param name="newCellRange">Cell being newly selected</param>
        /// <param name="ignorePartiallyVisibleItems">Should partially visible items be considered as in-view</param>
        /// <returns><c>false</c> if there is no pane to use; otherwise <c>true</c>.</returns>
        internal bool EnsureIsInView(    SpreadsheetPane pane
                                        , SpreadsheetCellRange newCellRange
                                        , bool ignorePartiallyVisibleItems)
        {
            // Both axes get a range here, so the cell range's rows and columns are each checked
            // against the view.
            return this.EnsureIsInView(pane, new Range<int>(newCellRange.FirstRow, newCellRange.LastRow),
                new Range<int>(newCellRange.FirstColumn, newCellRange.LastColumn), ignorePartiallyVisibleItems);
        }

        /// <summary>
        /// Scrolls the row/column range specified into view.
        /// </summary>
        /// <param name="pane">The spreadsheet pane to use as the reference for determining what is in view.</param>
        /// <param name="rowRange">Either a range of rows to consider as a group for making the item in view or <c>null</c>.</param>
        /// <param name="colRange">Either a range of columns to consider as a group for making the item in view or <c>null</c>.</param>
        /// <param name="ignorePartiallyVisibleItems">Should partially visible items be considered as in-view</param>
        /// <returns><c>false</c> if there is no pane to use; otherwise <c>true</c>.</returns>
        internal bool EnsureIsInView(    SpreadsheetPane pane
                                        , Range<int>? rowRange
                                        , Range<int>? colRange
                                        , bool ignorePartiallyVisibleItems)
        {
            // A null pane falls back to ActivePane. false is returned only when there is no active
            // pane either.
            if (pane == null)
            {
                pane = this.ActivePane;
                if (pane == null) { return false; }
            }

            // validate the column range
            if (colRange != null)
            {
                Range<int> range = colRange.Value;
                // Limits the ends to MaxCount - 1 and then to at least 0 before the width and
                // scroll calculations use them.
                range = range.Min(_worksheet.Columns.MaxCount - 1);
                colRange = range.Max(0);
            }

            // validate rows
            if (rowRange != null)
            {
                Range<int> range = rowRange.Value;
                // Same bounding for rows, against Rows.MaxCount - 1.
                range = range.Min(_worksheet.Rows.MaxCount - 1);
                rowRange = range.Max(0);
            }

            // resolve the indices to use based on passed in ranges and pane settings
            int firstColIndexToUse = colRange != null ? colRange.Value.Start : pane.VisibleRange.FirstColumn;
            // An axis with no range takes its first and last indices from the pane's visible
            // range.
            int colIndexToUse = colRange != null ? colRange.Value.End : pane.VisibleRange.LastColumn;
            int firstRowIndexToUse = rowRange != null ? rowRange.Value.Start : pane.VisibleRange.FirstRow;
            int rowIndexToUse = rowRange != null ? rowRange.Value.End : pane.VisibleRange.LastRow;

            // A partial overlap returns only the shared part. Comparing it with the full range
            // below tells whether the range is completely in view.
            Range<int>? inViewColRangeToConsider = colRange != null ? this.GetInViewItemRange(pane.ColumnScrollRegion, colRange.Value, ignorePartiallyVisibleItems) : null;
            Range<int>? inViewRowRangeToConsider = rowRange != null ? this.GetInViewItemRange(pane.RowScrollRegion, rowRange.Value, ignorePartiallyVisibleItems) : null;
            // Scrolling is considered only when, on an axis that was given a range, the in-view
            // part differs from the whole range. An axis passed as null never starts a scroll by
            // itself. When every given range is fully in view, the scroll position is left alone.
            if (   ( colRange != null && !(inViewColRangeToConsider != null && colRange.Value.Equals(inViewColRangeToConsider.Value)) )
                || ( rowRange != null && !(inViewRowRangeToConsider != null && rowRange.Value.Equals(inViewRowRangeToConsider.Value)) )
                )
            {
                float firstColArrangePos = 0;
                float firstRowArrangePos = 0;
                float lastColArrangePos = 0;
                float lastRowArrangePos = 0;

                SpreadsheetCellRange visibleRange = pane.VisibleRange;
                int desiredFirstCol;
                // Each axis has three outcomes. If the range starts before the view, its first
                // column goes to the leading edge. If it ends past the view, it is pinned to the
                // far edge when it fits, or started at the leading edge when it does not.
                // Otherwise the current first column stays. With no range on this axis the visible
                // range's own columns are used, so only a one-column view can meet the first two
                // tests.
                if ( (null == inViewColRangeToConsider && colIndexToUse <= visibleRange.FirstColumn ) // current behavior
                    || (inViewColRangeToConsider != null && firstColIndexToUse < inViewColRangeToConsider.Value.Start ) )
                {
                    desiredFirstCol = firstColIndexToUse;
                    firstColArrangePos = 0;
                    lastColArrangePos = 0;
                }
                else if ((null == inViewColRangeToConsider && firstColIndexToUse >= visibleRange.LastColumn ) // current behavior
                        || (inViewColRangeToConsider != null && colIndexToUse > inViewColRangeToConsider.Value.End) )
                {
                    // minimize the scrolling to the closest we can.
                    double amountToShowPortionOfColumnInequality = _worksheet.GetColumnWidthInPixels(firstColIndexToUse, colIndexToUse, false);
                    // Converts the pixel width of the whole span into the scroll region's item
                    // position units, so it can be compared with ScrollInfo.Viewport.
                    double amountToShowPortionOfColumnInequalityInviewPortPos = this.GetItemPosUnitFromColumnPixels(amountToShowPortionOfColumnInequality);

                    // A span wider than the viewport cannot be shown whole. Its first column is
                    // placed at the leading edge instead of pinning its last column to the far
                    // edge.
                    if (amountToShowPortionOfColumnInequalityInviewPortPos > pane.ColumnScrollRegion.ScrollInfo.Viewport)
                    {
                        // in this case, there's not enough room to show the inequality portion completely. so show
                        // from the beginning of the inequality.
                        desiredFirstCol = firstColIndexToUse;
                        firstColArrangePos = 0;
                        lastColArrangePos = 0;
                    }
                    else
                    {
                        // in this case, we can show the inequality portion on the far right. so set lastArrangePos
                        // to 1 which will basically pin the cell to the right or left edge.
                        desiredFirstCol = colIndexToUse;

                        // the cells will be forced to either show at far right or far left... not sure which since
                        // we're scrolling to show the specified cell range.
                        firstColArrangePos = lastColArrangePos = 1;
                    }
                }
                else
                {
                    // the start.. end of range is in view
                    desiredFirstCol = visibleRange.FirstColumn;
                    firstColArrangePos = lastColArrangePos = 0;
                }

                int desiredFirstRow;
                // The row axis follows the same three cases as the column axis: start before the
                // view, end past it, or already in view.
                if ( (null == inViewRowRangeToConsider && rowIndexToUse <= visibleRange.FirstRow) // current behavior
                    || (inViewRowRangeToConsider != null && firstRowIndexToUse < inViewRowRangeToConsider.Value.Start) )
                {
                    desiredFirstRow = firstRowIndexToUse;
                    firstRowArrangePos = 0;
                    lastRowArrangePos = 0;
                }
                else if ((null == inViewRowRangeToConsider && firstRowIndexToUse >= visibleRange.LastRow) // current behavior
                        || (inViewRowRangeToConsider != null && rowIndexToUse > inViewRowRangeToConsider.Value.End) )
                {
                    // minimize the scrolling to the closest we can.
                    double amountToShowPortionOfRowInequality = _worksheet.GetRowHeightInPixels(firstRowIndexToUse, rowIndexToUse, false);
                    // Converts the pixel height of the whole span into item position units, so it
                    // can be compared with the row viewport.
                    double amountToShowPortionOfRowInequalityInviewPortPos = this.GetItemPosUnitFromRowPixels(amountToShowPortionOfRowInequality);

                    // A span taller than the viewport cannot be shown whole, so its first row goes
                    // to the top instead.
                    if (amountToShowPortionOfRowInequalityInviewPortPos > pane.RowScrollRegion.ScrollInfo.Viewport)
                    {
                        // in this case, there's not enough room to show the inequality portion completely. so show
                        // from the beginning of the inequality.
                        desiredFirstRow = firstRowIndexToUse;
                        firstRowArrangePos = 0;
                        lastRowArrangePos = 0;
                    }
                    else
                    {
                        // in this case, we can show the inequality portion on the bottom far. so set lastArrangePos
                        // to 1 which will basically pin the cell to the top or bottom edge.
                        desiredFirstRow = rowIndexToUse;

                        // the cells will be forced to either show at far bottom or far top... not sure which since
                        // we're scrolling to show the specified cell range.
                        firstRowArrangePos = lastRowArrangePos = 1;
                    }
                }
                else
                {
                    // the start.. end of range is in view
                    desiredFirstRow = visibleRange.FirstRow;
                    firstRowArrangePos = lastRowArrangePos = 0;
                }

                // With frozen panes an axis is left unscrolled when the pane's own region on that
                // axis is frozen, or when the target would land inside the frozen leading region
                // (Rows[0] or Columns[0] frozen and ending at or past the target). Count > 1
                // requires a region after the frozen one. If neither axis then moves,
                // BringIntoView is skipped. Without frozen panes it is called even when the first
                // row and column are unchanged.
                if (this.HasFrozenPanes)
                {
                    // if this is a frozen pane, then skip scrolling so that the frozen panes stay where they are and only those items beyond the freeze are scrolled
                    if (pane.RowScrollRegion.IsFrozen || (this.Rows.Count > 1 && this.Rows[0].IsFrozen && this.Rows[0].EndIndex >= desiredFirstRow))
                    {
                        desiredFirstRow = visibleRange.FirstRow;
                        firstRowArrangePos = lastRowArrangePos = 0;
                    }

                    if (pane.ColumnScrollRegion.IsFrozen || (this.Columns.Count > 1 && this.Columns[0].IsFrozen && this.Columns[0].EndIndex >= desiredFirstCol))
                    {
                        desiredFirstCol = visibleRange.FirstColumn;
                        firstColArrangePos = lastColArrangePos = 0;
                    }

                    // if no scrolling will be done, then cancel this whole operation
                    if (desiredFirstRow == visibleRange.FirstRow && desiredFirstCol == visibleRange.FirstColumn)
                        return true;
                }

                // adjust the scroll info to show the desired cell at the desired alignment
                this.BringIntoView(pane, new SpreadsheetCell(desiredFirstRow, desiredFirstCol), firstColArrangePos, lastColArrangePos, firstRowArrangePos, lastRowArrangePos);

                return true;
            }
            // Once a pane is available the result is always true, whether or not any scrolling was
            // done.
            return true;
        }
        #endregion //EnsureIsInView

        #region ExtendRangeForMergedCells
        /// <summary>
        /// Expands the given range to ensure that any merged cells partially contained in the originally given range are now completely contained.
        /// </summary>
        /// <param name="range">Initial range</param>
        /// <returns>Range that now completely contains any merged cells initially contained in the original range.</returns>
        public SpreadsheetCellRange ExtendRangeForMergedCells(SpreadsheetCellRange range)
        {
            // Passes no seen set, unlike GetAllCells, which shares one across its ranges.
            return ExtendRangeForMergedCells(_worksheet, range, null);
        }
        #endregion //ExtendRangeForMergedCells

        #region Freeze
        internal void Freeze(int rows, int columns)
        {
            // If PrepareForSplitChange returns false, none of the freeze settings are changed.
            if (!this.PrepareForSplitChange())
                return;

            WorksheetDisplayOptions displayOptions = _worksheet.DisplayOptions;
            FrozenPaneSettings paneSettings = displayOptions.FrozenPaneSettings;

            paneSettings.FrozenColumns = columns;
            paneSettings.FrozenRows = rows;

            // Split positions are offsets from the first index of the leading row and column
            // regions. For example, with Columns[0].StartIndex at 10 and columns at 3, the right
            // pane starts at column 13.
            paneSettings.FirstColumnInRightPane = this.Columns[0].StartIndex + columns;
            paneSettings.FirstRowInBottomPane = this.Rows[0].StartIndex + rows;

            // PanesAreFrozen is switched on only after the counts and the first indices of the
            // right and bottom panes are set.
            displayOptions.PanesAreFrozen = true;
        } 
        #endregion //Freeze

        #region GetAdjacentCellsWithData
        internal SpreadsheetCellRange GetAdjacentCellsWithData(SpreadsheetCellRange range)
        {
            // start with the original size
            int firstRow, firstCol, lastRow, lastCol;
            firstRow = range.FirstRow;
            firstCol = range.FirstColumn;
            lastRow = range.LastRow;
            lastCol = range.LastColumn;

            WorksheetRowCollection rows = _worksheet.Rows;

            // Each pass looks one visible row or column beyond every edge. The loop repeats until
            // a pass leaves no edge sitting on the neighbour index it just examined. For example,
            // starting at rows 5 to 5 with data reaching up to row 3, one pass can move firstRow
            // to 4 and the next to 3.
            while (true)
            {
                // get the prev and next visible cells
                int? rowPrev = GetPreviousVisibleRow(firstRow);
                // colPrev and colNext are taken before the row checks. If those checks already
                // moved firstCol or lastCol onto them, the column checks below are skipped.
                int? colPrev = GetPreviousVisibleColumn(firstCol);
                int? rowNext = GetNextVisibleRow(lastRow);
                int? colNext = GetNextVisibleColumn(lastCol);

                // move the first row up and left/right to fit any cells which are on the same row up
                if (rowPrev != null)
                    CheckCellsWithDataForRow(rowPrev.Value, ref firstRow, ref firstCol, ref lastCol, rows, colPrev, colNext);

                // move the last row down and left/right fit any cells on the next row
                if (rowNext != null)
                    CheckCellsWithDataForRow(rowNext.Value, ref lastRow, ref firstCol, ref lastCol, rows, colPrev, colNext);

                // move the first col left and up/down to fit any cells in the col to the left
                if (colPrev != null && colPrev != firstCol)
                    CheckCellsWithDataForCol(colPrev.Value, ref firstCol, firstRow, lastRow);

                // move the last col right and up/down to fit any cells in the col to the right
                if (colNext != null && colNext != lastCol)
                    CheckCellsWithDataForCol(colNext.Value, ref lastCol, firstRow, lastRow);

                // extend dimensions to include adjacent merged cells
                CheckCellsWithDataForMergedCells(ref firstRow, ref firstCol, ref lastRow, ref lastCol, rowPrev, colPrev, rowNext, colNext);

                // if we haven't changed anything, return the new range
                if (firstRow != rowPrev && lastRow != rowNext && firstCol != colPrev && lastCol != colNext)
                {
                    // A null neighbour never equals an edge, so a range touching the sheet border
                    // can still finish.
                    return new SpreadsheetCellRange(firstRow, firstCol, lastRow, lastCol);
                }
            }
        }
        #endregion //GetAdjacentCellsWithData

        #region GetAllCells
        /// <summary>
        /// Runs lazily. rangeInitializer and the merged-region lookups happen only as enumeration
        /// reaches each range, and the seen set lasts for one enumeration. Cells come column by
        /// column, top to bottom within a column. Only merged regions are de-duplicated across
        /// ranges; an ordinary cell inside two overlapping ranges is yielded twice.
        /// </summary>
        internal static IEnumerable<SpreadsheetCell> GetAllCells(Worksheet ws, IEnumerable<SpreadsheetCellRange> ranges, Action<SpreadsheetCellRange> rangeInitializer = null)
        {
            // Keep track of the merged cell regions that we've seen...
            HashSet<WorksheetMergedCellsRegion> seenMergedCellRegions = new HashSet<WorksheetMergedCellsRegion>();

            foreach (SpreadsheetCellRange range in ranges)
            {
                // Allow caller to setup the range.
                if (rangeInitializer != null)
                    rangeInitializer.Invoke(range);

                // Figure out if this range partially overlaps any merged cell regions that we've already provided.
                SpreadsheetCellRange newRange = ExtendRangeForMergedCells(ws, range, seenMergedCellRegions);

                // Iterate through each cell in the range, skipping the top-left cell of each merged cell region.
                for (int col = newRange.FirstColumn; col <= newRange.LastColumn; col++)
                {
                    WorksheetColumnBlock block = ws.GetColumnBlock((short)col);

                    // Skip the column if it's hidden or outside our maximum column range.
                    if (block.Hidden || col >= _MAX_COLUMNCOUNT)
                        continue;

                    // Rows past MaxCount and hidden rows are skipped. The MaxCount test comes
                    // first, so Rows is not indexed beyond it.
                    for (int row = newRange.FirstRow; row <= newRange.LastRow; row++)
                    {
                        // Skip the rows if it's hidden or outside our maximum row range.
                        if (ws.Rows.MaxCount <= row || ws.Rows[row].Hidden)
                            continue;

                        WorksheetMergedCellsRegion region = ws.GetCellAssociatedMergedCellsRegion(row, (short)col);
                        // A merged region is marked seen at the first of its visible cells
                        // visited. It is yielded as region.Cell only if that cell is its top-left,
                        // and every later cell of the region is skipped.
                        if (region != null)
                        {
                            // If we've already seen this merged cell region, then continue.
                            if (!seenMergedCellRegions.Add(region))
                                continue;

                            // Check to see if we're in TL cell of this merged region
                            if (region.Address.FirstRowIndex != row || region.Address.FirstColumnIndex != col)
                                continue;

                            yield return region.Cell;
                        }
                        else
                            yield return new SpreadsheetCell(row, col);
                    }
                }
            }
        }
        #endregion //GetAllCells

        #region GetAvailableRange
        internal SpreadsheetCellRange GetAvailableRange()
        {
            // These are the bounds that GetCellInDirection and GetCellWithDataInDirection
            // intersect with any maxRange.
            return _maxRangeAddress;
        }
        #endregion //GetAvailableRange

        #region GetCellAboveInRange
        /// <summary>
        /// Scans column by column from the right, bottom to top within each column, skipping hidden
        /// rows and hidden column blocks. A merged region is reported as its first visible cell,
        /// and only while scanning that cell's column.
        /// </summary>
        internal SpreadsheetCell? GetCellAboveInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
        {
            int startingRow;
            int startingColumn;

            if (startingCell != null && range.Contains(startingCell.Value))
            {
                startingColumn = startingCell.Value.Column;
                SpreadsheetCellRange mergedRange = this.GetCellRange(startingCell.Value.Row, startingColumn);

                // A starting cell inside the range resumes just above its merged region, so
                // repeated calls walk upward without returning the same region again.
                startingRow = mergedRange.FirstRow - 1;
            }
            else
            {
                startingRow = range.LastRow;
                startingColumn = range.LastColumn;
            }

            // locate any cells with values in the passed in draw region
            while (startingColumn >= range.FirstColumn)
            {
                if (startingRow < range.FirstRow)
                {
                    if (startingColumn > range.FirstColumn)
                    {
                        startingColumn--;
                        startingRow = range.LastRow;

                        continue; // check other columns
                    }
                    else
                        break; // no cells found on screen.  
                }

                if (_worksheet.IsRowHidden(startingRow))
                {
                    startingRow--;
                    continue;
                }

                // check column hidden and adjust to the preceeding column if so
                WorksheetColumnBlock annotationColBlock = _worksheet.GetColumnBlock((short)(startingColumn));
                if (annotationColBlock.Hidden)
                {
                    // Jumps to the column before the whole hidden block in one step.
                    startingColumn = annotationColBlock.FirstColumnIndex - 1;
                    continue;
                }

                // check if cell is in merged cells range
                SpreadsheetCellRange mergedRange = this.GetCellRange(startingRow, startingColumn);
                SpreadsheetCell cellAddress = mergedRange.UpperLeft;
                if (!mergedRange.IsSingleCell)
                {
                    SpreadsheetCell? mergedCellAddress = this.GetFirstVisibleCell(mergedRange);
                    if (mergedCellAddress != null)
                    {
                        cellAddress = mergedCellAddress.Value;
                    }
                }

                if (cellAddress.Column == startingColumn && cellAddress.Row == startingRow)
                    return cellAddress; // cell has value

                // With B2:B5 merged (rows 1 to 4, column 1) and the scan at row 4, the first
                // visible cell is (1, 1). The scan jumps to row 1 and returns it on the next pass.
                // With A2:C5 merged and the scan in column 2, that cell lies in column 0, so the
                // scan jumps to row 0, above the region.
                if (cellAddress.Column == startingColumn) // if a merged range isn't visible in range start a next one above the range top border
                    startingRow = cellAddress.Row;
                else
                    startingRow = mergedRange.FirstRow - 1;

                continue;
            }
            return null; // no cells found in the draw region.
        }
        #endregion //GetCellAboveInRange

        #region GetCellBackground
        internal Synetors.Documents.Excel.CellFill GetCellBackground(SpreadsheetCell cell)
        {
            Synetors.Documents.Excel.CellFill fill = GetCellFormatElementReadOnly(
                _worksheet.Rows.GetIfCreated(cell.Row),
                cell.Row,
                (short)cell.Column
            ).FillResolved;

            // An empty fill is reported as null.
            if (!SpreadsheetUtilities.IsEmptyFill(fill))
                return fill;

            return null;
        }
        #endregion //GetCellBackground

        #region GetCellBelowInRange
        /// <summary>
        /// Scans column by column from the left, top to bottom within each column. A merged region
        /// is returned as its first visible cell only when that cell is at or below the current row
        /// and at or right of the current column. Otherwise the scan continues below the region.
        /// </summary>
        internal SpreadsheetCell? GetCellBelowInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
        {
            int startingRow;
            int startingColumn;

            if (startingCell != null && range.Contains(startingCell.Value))
            {
                startingColumn = startingCell.Value.Column;
                SpreadsheetCellRange mergedRange = this.GetCellRange(startingCell.Value.Row, startingColumn);

                // A starting cell inside the range resumes just below its merged region.
                startingRow = mergedRange.LastRow + 1;
            }
            else
            {
                startingRow = range.FirstRow;
                startingColumn = range.FirstColumn;
            }

            // locate any cells with values in the passed in draw region
            while (startingColumn <= range.LastColumn)
            {
                if (startingRow > range.LastRow)
                {
                    if (startingColumn < range.LastColumn)
                    {
                        startingColumn++;
                        startingRow = range.FirstRow;

                        continue; // check other columns
                    }
                    else
                        break; // no cells found on screen.  
                }

                if (_worksheet.IsRowHidden(startingRow))
                {
                    startingRow++;
                    continue;
                }

                // check column hidden and adjust to the following column if so
                WorksheetColumnBlock annotationColBlock = _worksheet.GetColumnBlock((short)(startingColumn));
                if (annotationColBlock.Hidden)
                {
                    // Jumps past the whole hidden block in one step.
                    startingColumn = annotationColBlock.LastColumnIndex + 1;
                    continue;
                }

                // check if cell is in merged cells range
                SpreadsheetCellRange mergedRange = this.GetCellRange(startingRow, startingColumn);
                SpreadsheetCell cellAddress = mergedRange.UpperLeft;
                if (!mergedRange.IsSingleCell)
                {
                    SpreadsheetCell? mergedCellAddress = this.GetFirstVisibleCell(mergedRange);
                    if (mergedCellAddress != null)
                    {
                        cellAddress = mergedCellAddress.Value;
                    }
                }

                if (cellAddress.Row >= startingRow && cellAddress.Column >= startingColumn)
                    return cellAddress; // cell has value

                // advance to the next row
                startingRow = mergedRange.LastRow + 1;

                continue;
            }
            return null; // no cells found in the draw region.
        }
        #endregion // GetCellBelowInRange

        #region GetCellInDirection
        /// <summary>
        /// Returns the next cell in the specified direction from the specified row and column
        /// </summary>
        /// <param name="row">The row to start searching from.</param>
        /// <param name="column">The column to start searching from</param>
        /// <param name="direction">The direction to search in.</param>
        /// <param name="maxRange">The maximum range to search. <c>null</c> is full range.</param>
        /// <param name="skipStartingMergeCellCheck"><c>true</c> to not consider the start cell to be part of a merged region.</param>
        /// <param name="unlockedOnly">Limits results to unlocked cells</param>
        /// <returns></returns>
        internal SpreadsheetCell? GetCellInDirection(   int row
                                                        , int column
                                                        , Direction direction
                                                        , SpreadsheetCellRange? maxRange = null
                                                        , bool skipStartingMergeCellCheck = false
                                                        , bool unlockedOnly = false)
        {
            // The search is bounded by the intersection of the available range and maxRange.
            SpreadsheetCellRange range = _maxRangeAddress;

            if ( maxRange != null )
            {
                range = range.Intersect( maxRange.Value );
            }
            
            // Cells inside the start cell's merged region are stepped over, so a move leaves that
            // region entirely. skipStartingMergeCellCheck limits this region to the start cell
            // alone.
            SpreadsheetCellRange region = skipStartingMergeCellCheck ? new SpreadsheetCellRange(row, column) : this.GetCellRange(row, column);
            switch( direction )
            {
                case Direction.Left:
                {
                    while (true)
                    {
                        column--;

                        // Reaching the edge returns null even when the only cells left are hidden,
                        // locked or inside the start region.
                        if (column < range.FirstColumn)
                            return null;

                        WorksheetColumnBlock block = _worksheet.GetColumnBlock((short)column);

                        if (block.Hidden)
                        {
                            // column is set to the block's first index and then decremented at the
                            // top of the loop, so it lands on the column just left of the hidden
                            // block.
                            column = block.FirstColumnIndex;
                            continue;
                        }

                        if (region.Contains(row, column))
                            continue;

                        if (unlockedOnly && !this.IsUnlocked(row, column))
                            continue;

                        break;
                    }

                    break;
                }
                case Direction.Right:
                {
                    while (true)
                    {
                        column++;
                        if (column > range.LastColumn)
                            return null;

                        WorksheetColumnBlock block = _worksheet.GetColumnBlock((short)column);

                        if (block.Hidden)
                        {
                            // column is set to the block's last index and then incremented, so it
                            // lands on the column just right of the hidden block.
                            column = block.LastColumnIndex;
                            continue;
                        }
                        
                        if (region.Contains(row, column))
                            continue;
                        
                        if (unlockedOnly && !this.IsUnlocked(row, column))
                            continue;

                        break;
                    }
                    
                    break;
                }
                case Direction.Up:
                {
                    while (true)
                    {
                        row--;
                        if (row < range.FirstRow)
                            return null;

                        // Hidden rows are stepped over one at a time.
                        if (_worksheet.IsRowHidden(row))
                            continue;

                        if (region.Contains(row, column))
                            continue;

                        if (unlockedOnly && !this.IsUnlocked(row, column))
                            continue;

                        break;
                    }

                    break;
                }
                case Direction.Down:
                {
                    do
                    {
                        row++;
                        if (row > range.LastRow)
                            return null;
                    }
                    while (_worksheet.IsRowHidden(row) || region.Contains(row, column) || (unlockedOnly && !this.IsUnlocked(row, column)));

                    break;
                }
            }

            // The result is not moved to the top-left of a merged region it lands in.
            return new SpreadsheetCell(row, column);
        }
        #endregion //GetCellInDirection

        #region GetCellRange
        /// <summary>
        /// Returns the range of cells starting at the given cell that are to be considered a unit for operations concerning merged cells.
        /// </summary>
        /// <param name="cell">Cell that could potentially be part of a merged region</param>
        /// <returns>Range of cells starting with the given cell that must be considered as a unit.</returns>
        public SpreadsheetCellRange GetCellRange(SpreadsheetCell cell)
        {
            return this.GetCellRange(cell.Row, cell.Column);
        }

        /// <summary>
        /// Returns the range of cells starting at the specified row and column position
        /// that are to be considered a unit for operations concerning merged cells.
        /// </summary>
        /// <param name="row">Zero-based row position in the grid</param>
        /// <param name="column">Zero-based column position in the grid</param>
        /// <returns>Range of cells starting at the given position that must be considered as a unit.</returns>
        internal SpreadsheetCellRange GetCellRange(int row, int column)
        {
            return GetCellRange(row, column, _worksheet);
        }

        /// <summary>
        /// Any cell of a merged region yields the whole region, whichever cell is passed. An
        /// unmerged cell yields a one-cell range.
        /// </summary>
        internal static SpreadsheetCellRange GetCellRange(int row, int column, Worksheet worksheet)
        {
            WorksheetMergedCellsRegion mergedRegion = worksheet.GetCellAssociatedMergedCellsRegion(row, (short)column);

            if (mergedRegion == null)
            {
                return new SpreadsheetCellRange(row, column);
            }

            WorksheetRegionAddress mergedRegionAddress = mergedRegion.Address;
            return new SpreadsheetCellRange((int)mergedRegionAddress.FirstRowIndex, (int)mergedRegionAddress.FirstColumnIndex, (int)mergedRegionAddress.LastRowIndex, (int)mergedRegionAddress.LastColumnIndex);
        }
        #endregion // GetCellRange

        #region GetCellValue
        internal object GetCellValue(SpreadsheetCell cell)
        {
            WorksheetRow row = _worksheet.Rows.GetIfCreated(cell.Row);
            object value = null;

            if (row != null)
            {
                // A formula takes priority over the cell's value. null is returned when there is
                // no row object or the cell holds neither.
                value = row.GetCellFormula(cell.Column);

                if (value == null)
                    value = row.GetCellValue(cell.Column);
            }

            return value;
        }
        #endregion // GetCellValue

        #region GetCellWithDataInDirection
        internal SpreadsheetCell? GetCellWithDataInDirection(
            int row,
            int column,
            Direction direction,
            SpreadsheetCellRange? maxRange = null,
            bool unlockedOnly = false,
            bool fallbackToLastVisible = true)
        {
            // Bounded the same way as GetCellInDirection: the available range intersected with
            // maxRange.
            SpreadsheetCellRange range = _maxRangeAddress;
            if (maxRange != null)
                range = range.Intersect(maxRange.Value);

            switch (direction)
            {
                case Direction.Left:
                case Direction.Right:
                {
                    bool searchLeft = direction == Direction.Left;
                    WorksheetRow worksheetRow = _worksheet.Rows.GetIfCreated(row);
                    int? firstDataColumn = null;

                    // Without a row object the data scan is skipped, and only tables and the
                    // fallback edge can give a result.
                    if (worksheetRow != null)
                    {
                        do
                        {
                            short? nextDataColumn = worksheetRow.GetNextOrPreviousCellWithValue((short)column, !searchLeft);

                            // If there are no more cells with data to the left or right of the column we started at, stop
                            // searching for cells with data.
                            if (nextDataColumn == null)
                                break;

                            // If we are moving to the left and the next column with data is before the range we should be
                            // searching, stop searching for cells with data.
                            if (searchLeft && nextDataColumn < range.FirstColumn)
                                break;

                            // If we are moving to the right and the next column with data is after the range we should be
                            // searching, stop searching for cells with data.
                            if (!searchLeft && nextDataColumn > range.LastColumn)
                                break;

                            // If the next column is hidden or we are looking for unlocked cells and this column is locked,
                            // we need to continue searching from a further column.
                            if (_worksheet.GetColumnBlock((short)nextDataColumn).Hidden ||
                                unlockedOnly && !this.IsUnlocked(worksheetRow, (short)nextDataColumn))
                            {
                                // This column should not be considered as the first column with data, so start looking
                                // from it on the next iteration.
                                column = (int)nextDataColumn;
                                // This continue jumps to the while test. firstDataColumn is still
                                // null there, so the search resumes from the hidden or locked
                                // column just skipped instead of ending.
                                continue;
                            }

                            firstDataColumn = nextDataColumn;
                        }
                        while (firstDataColumn == null);
                    }

                    // If we haven't found a cell with data (or the cell is more than 1 column away) then
                    // we need to check for CellRanges in the worksheet.
                    if (!firstDataColumn.HasValue || System.Math.Abs(firstDataColumn.Value - column) > 1)
                    {
                        // column may already have been moved onto skipped hidden or locked data
                        // cells, so the distance test above and the table search here both measure
                        // from the last such cell, not from the column passed in. A data cell
                        // exactly one column away skips the table search entirely.
                        SpreadsheetCellRange testRange = !firstDataColumn.HasValue
                                                         ? range
                                                         : new SpreadsheetCellRange(range.FirstRow, searchLeft ? Math.Max(firstDataColumn.Value - 1, range.FirstColumn) : range.FirstColumn,
                                                                                    range.LastRow, !searchLeft ? Math.Min(firstDataColumn.Value - 1, range.LastColumn) : range.LastColumn);
                        Range<int>? firstCellRange = GetNextTableRangeInDirection(row, column, direction, testRange);

                        if (firstCellRange.HasValue)
                        {
                            // If we're in a table range we jump to the edge of the table instead. In case we're already at the
                            // edge (or right before it if looking for locked cells), we jump through it into the grid.
                            if (firstCellRange.Value.ContainsInclusive(column))
                                firstDataColumn = searchLeft ? column - 1 : column + 1;
                            else
                            {
                                // When both a table edge and a data cell lie ahead, the nearer one
                                // wins: Max when moving left, Min when moving right. For example,
                                // moving right from column 2 with data in column 10 and a table
                                // spanning columns 5 to 8 gives Min(5, 10) = 5.
                                firstDataColumn = firstDataColumn != null
                                                      ? searchLeft ? Math.Max(firstCellRange.Value.End, firstDataColumn.Value) : Math.Min(firstCellRange.Value.Start, firstDataColumn.Value)
                                                      : searchLeft ? firstCellRange.Value.End : firstCellRange.Value.Start;
                            }
                        }
                    }

                    // With no data or table ahead, the move lands on the outermost visible,
                    // eligible column of the range in the direction of travel, which may be the
                    // starting column itself. With fallbackToLastVisible false, null is returned
                    // instead.
                    if (firstDataColumn == null)
                    {
                        if (fallbackToLastVisible == false)
                            return null;

                        // If there are no cells with data after the given column in the given row, we go to the edge
                        // of the range.                        
                        if (searchLeft)
                        {
                            for (int columnIndex = range.FirstColumn; columnIndex <= range.LastColumn;)
                            {
                                WorksheetColumnBlock columnBlock = _worksheet.GetColumnBlock((short)columnIndex);

                                if (columnBlock.Hidden)
                                {
                                    columnIndex = columnBlock.LastColumnIndex + 1;
                                    continue;
                                }

                                if (unlockedOnly && !this.IsUnlocked(row, columnIndex))
                                {
                                    columnIndex++;
                                    continue;
                                }

                                firstDataColumn = columnIndex;
                                break;
                            }

                            if (firstDataColumn == null)
                                return null;
                        }
                        else
                        {
                            for (int columnIndex = range.LastColumn; columnIndex >= range.FirstColumn;)
                            {
                                WorksheetColumnBlock columnBlock = _worksheet.GetColumnBlock((short)columnIndex);

                                if (columnBlock.Hidden)
                                {
                                    columnIndex = columnBlock.FirstColumnIndex - 1;
                                    continue;
                                }

                                if (unlockedOnly && !this.IsUnlocked(row, columnIndex))
                                {
                                    columnIndex--;
                                    continue;
                                }

                                firstDataColumn = columnIndex;
                                break;
                            }

                            if (firstDataColumn == null)
                                return null;
                        }
                    }

                    column = firstDataColumn.Value;
                    break;
                }

                case Direction.Up:
                case Direction.Down:
                {
                    bool searchUp = direction == Direction.Up;
                    int? firstDataRow = null;

                    do
                    {
                        // Same search as the left and right case, over rows. Here row itself is
                        // advanced past skipped hidden or locked data rows.
                        int? nextDataRow = _worksheet.Rows.GetNextOrPreviousCellWithValue(row, (short)column, !searchUp);

                        // If there are no more cells with data above or below the row we started at, stop searching for
                        // cells with data.
                        if (nextDataRow == null)
                            break;

                        // If we are moving up and the next row with data is before the range we should be searching, stop
                        // searching for cells with data.
                        if (searchUp && nextDataRow < range.FirstRow)
                            break;

                        // If we are moving down and the next row with data is after the range we should be searching, stop
                        // searching for cells with data.
                        if (!searchUp && nextDataRow > range.LastRow)
                            break;

                        // If the next row is hidden or we are looking for unlocked cells and this row is locked,
                        // we need to continue searching from a further row.
                        if (_worksheet.IsRowHidden((int)nextDataRow) ||
                            unlockedOnly && !this.IsUnlocked((int)nextDataRow, column))
                        {
                            // This row should not be considered as the first row with data, so start looking
                            // from it on the next iteration.
                            row = nextDataRow.Value;
                            // As with columns, continue reaches the while test with firstDataRow
                            // still null, so the search resumes from the skipped row.
                            continue;
                        }

                        firstDataRow = nextDataRow;
                    }
                    while (firstDataRow == null);

                    // If we haven't found a cell with data (or the cell is more than 1 row away) then
                    // we need to check for CellRanges in the worksheet.
                    if (!firstDataRow.HasValue || System.Math.Abs(firstDataRow.Value - row) > 1)
                    {
                        // row may already have been moved onto skipped hidden or locked data rows,
                        // so the distance test and the table search measure from there. A data row
                        // exactly one row away skips the table search.
                        SpreadsheetCellRange testRange = !firstDataRow.HasValue
                                                         ? range
                                                         : new SpreadsheetCellRange(searchUp ? Math.Max(firstDataRow.Value - 1, range.FirstRow) : range.FirstRow, range.FirstColumn,
                                                                                    !searchUp ? Math.Min(firstDataRow.Value - 1, range.LastRow) : range.LastRow, range.LastColumn);
                        Range<int>? firstCellRange = GetNextTableRangeInDirection(row, column, direction, testRange);

                        if (firstCellRange.HasValue)
                        {
                            // If we're in a table range we jump to the edge of the table instead. In case we're already at the
                            // edge (or right before it if looking for locked cells), we jump through it into the grid.
                            if (firstCellRange.Value.ContainsInclusive(row))
                                firstDataRow = searchUp ? row - 1 : row + 1;
                            else
                            {
                                // The nearer of the table edge and the data row wins: Max when
                                // moving up, Min when moving down. For example, moving down from
                                // row 0 with data in row 20 and a table spanning rows 4 to 9 gives
                                // Min(4, 20) = 4.
                                firstDataRow = firstDataRow != null
                                                   ? searchUp ? Math.Max(firstCellRange.Value.End, firstDataRow.Value) : Math.Min(firstCellRange.Value.Start, firstDataRow.Value)
                                                   : searchUp ? firstCellRange.Value.End : firstCellRange.Value.Start;
                            }
                        }
                    }

                    // If there are no cells with data after the given row in the given column, we go to the edge
                    // of the range.  
                    if (firstDataRow == null)
                    {
                        // With fallbackToLastVisible false, null is returned. Otherwise the move
                        // lands on the outermost visible, eligible row of the range in the
                        // direction of travel.
                        if (fallbackToLastVisible == false)
                            return null;

                        if (searchUp)
                        {
                            for (int rowIndex = range.FirstRow; rowIndex <= range.LastRow;)
                            {
                                if (!_worksheet.IsRowHidden(rowIndex) && (!unlockedOnly || this.IsUnlocked(rowIndex, column)))
                                {
                                    firstDataRow = rowIndex;
                                    break;
                                }

                                rowIndex++;
                            }

                            if (firstDataRow == null)
                                return null;
                        }
                        else
                        {
                            for (int rowIndex = range.LastRow; rowIndex >= range.FirstRow;)
                            {
                                if (!_worksheet.IsRowHidden(rowIndex) && (!unlockedOnly || this.IsUnlocked(rowIndex, column)))
                                {
                                    firstDataRow = rowIndex;
                                    break;
                                }

                                rowIndex--;
                            }

                            if (firstDataRow == null)
                                return null;
                        }
                    }

                    row = firstDataRow.Value;
                    break;
                }
            }

            return new SpreadsheetCell(row, column);
        }
        #endregion //GetCellWithDataInDirection

        #region GetFirstVisibleCell
        internal SpreadsheetCell? GetFirstVisibleCell(SpreadsheetCellRange range)
        {
            return GetFirstVisibleCell(range, _worksheet);
        }

        internal static SpreadsheetCell? GetFirstVisibleCell(SpreadsheetCellRange range, Worksheet worksheet)
        {
            // Columns and rows are tested independently. The result is null if every column or
            // every row of the range is hidden. Columns are checked first, so all-hidden columns
            // skip the row scan.
            int? firstVisibleColumn = GetFirstVisibleColumn(range.FirstColumn, range.LastColumn, worksheet);

            if (firstVisibleColumn == null)
                return null;

            int? firstVisibleRow = GetFirstVisibleRow(range.FirstRow, range.LastRow, worksheet);

            if (firstVisibleRow == null)
                return null;

            return new SpreadsheetCell(firstVisibleRow.Value, firstVisibleColumn.Value);
        }
        #endregion //GetFirstVisibleCell

        #region GetFirstVisibleColumn
        //EventHelperGen:[exclude]
        internal static int? GetFirstVisibleColumn(int firstColumn, int lastColumn, Worksheet worksheet)
        {
            // Hidden columns are skipped a whole block at a time. An empty range (firstColumn >
            // lastColumn) returns null.
            for (int currentColumn = firstColumn; currentColumn <= lastColumn; )
            {
                WorksheetColumnBlock columnBlock = worksheet.GetColumnBlock((short)currentColumn);

                if (!columnBlock.Hidden)
                    return currentColumn;

                currentColumn = columnBlock.LastColumnIndex + 1;
            }

            return null;
        }
        #endregion //GetFirstVisibleColumn

        #region GetFirstVisibleRow
        //EventHelperGen:[exclude]
        internal static int? GetFirstVisibleRow(int firstRow, int lastRow, Worksheet worksheet)
        {
			if (firstRow <= lastRow)
			{
				for (int currentRow = firstRow; currentRow <= lastRow; currentRow++)
				{
                    if (!worksheet.IsRowHidden(currentRow))
						return currentRow;
				}
			}

            return null;
        }
        #endregion //GetFirstVisibleRow

        #region GetInViewItemRange
		internal Range<int>? GetInViewItemRange(SpreadsheetScrollRegion scrollRegion, Range<int> itemRange, bool ignorePartiallyVisibleItems)
        {
            return scrollRegion.GetItemRange(ignorePartiallyVisibleItems).GetInclusiveIntersection(itemRange);
        }
        #endregion //GetInViewItemRange

        #region GetLastVisibleColumn
        /// <summary>
        /// Returns the last column from the index range that is visible.
        /// </summary>
        /// <param name="firstColumn">First column index of the range to check.</param>
        /// <param name="lastColumn">Last column index of the range to check.</param>
        /// <returns>Null if there are no visible columns. Otherwise returns the column index of the last visile column.</returns>
        //EventHelperGen:[exclude]
        internal int? GetLastVisibleColumn(int firstColumn, int lastColumn)
        {
            // Walks backwards a whole hidden block at a time.
            for (int columnIndex = lastColumn; columnIndex >= firstColumn; )
            {
                WorksheetColumnBlock columnBlock = _worksheet.GetColumnBlock((short)columnIndex);
                if (!columnBlock.Hidden)
                    return columnIndex;

                columnIndex = columnBlock.FirstColumnIndex - 1;
            }

            return null;
        }
        #endregion //GetLastVisibleColumn

        #region GetLastVisibleCell
        /// <summary>
        /// Returns the last column and row in a range.
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        internal SpreadsheetCell? GetLastVisibleCell(SpreadsheetCellRange range)
        {
            // Same rules as GetFirstVisibleCell, from the far end: null if every column or every
            // row is hidden.
            int? lastVisibleColumn = this.GetLastVisibleColumn(range.FirstColumn, range.LastColumn);

            if (lastVisibleColumn == null)
                return null;

            int? lastVisibleRow = this.GetLastVisibleRow(range.FirstRow, range.LastRow);

            if (lastVisibleRow == null)
                return null;

            return new SpreadsheetCell((int)lastVisibleRow, (int)lastVisibleColumn);
        }
        #endregion //GetLastVisibleCell

        #region GetLastVisibleRow
        //EventHelperGen:[exclude]
        internal int? GetLastVisibleRow(int firstRow, int lastRow)
        {
            for (int currentRow = lastRow; currentRow >= firstRow; currentRow--)
            {
                if (!_worksheet.IsRowHidden(currentRow))
                    return currentRow;
            }

            return null;
        }
        #endregion //GetLastVisibleRow

        #region GetNextCellInRange
        /// <summary>
        /// Row-major scan, left to right within each row. A merged region is returned as its first
        /// visible cell only on that cell's row and at or after the current column. Otherwise the
        /// scan moves past the region's last column.
        /// </summary>
        public SpreadsheetCell? GetNextCellInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
        {
            int startingRow;
            int startingColumn;
            if (startingCell != null && range.Contains(startingCell.Value))
            {
                startingRow = startingCell.Value.Row;
                SpreadsheetCellRange mergedRange = this.GetCellRange(startingRow, startingCell.Value.Column);

                // A starting cell inside the range resumes just right of its merged region.
                startingColumn = mergedRange.LastColumn + 1;
            }
            else
            {
                startingRow = range.FirstRow;
                startingColumn = range.FirstColumn;
            }

            // locate any cells with values in the passed in draw region
            while (startingRow <= range.LastRow)
            {
                if (startingColumn > range.LastColumn)
                {
                    if (startingRow < range.LastRow)
                    {
                        startingRow++;
                        startingColumn = range.FirstColumn;

                        continue; // check next row
                    }
                    else
                        break; // no cells found on screen.  
                }

                if (_worksheet.IsRowHidden(startingRow))
                {
                    startingRow++;
                    continue;
                }

                // check column hidden and adjust to the following column if so
                WorksheetColumnBlock annotationColBlock = _worksheet.GetColumnBlock((short)(startingColumn));
                if (annotationColBlock.Hidden)
                {
                    startingColumn = annotationColBlock.LastColumnIndex + 1;
                    continue;
                }

                // check if cell is in merged cells range
                SpreadsheetCellRange mergedRange = this.GetCellRange(startingRow, startingColumn);
                SpreadsheetCell cellAddress = mergedRange.UpperLeft;
                if (!mergedRange.IsSingleCell)
                {
                    SpreadsheetCell? mergedCellAddress = this.GetFirstVisibleCell(mergedRange);
                    if (mergedCellAddress != null)
                    {
                        cellAddress = mergedCellAddress.Value;
                    }
                }

                if (cellAddress.Row == startingRow && cellAddress.Column >= startingColumn)
                    return cellAddress; // cell has value

                startingColumn = mergedRange.LastColumn + 1;

                continue;
            }

            return null; // no cells found in the draw region.
        }
        #endregion //GetNextCellInRange

        #region GetNextVisibleColumn
        /// <summary>
        /// Returns the next unhidden column, null if there are none.
        /// </summary>
        /// <param name="startingCol">The column to start searching from.</param>
        /// <returns></returns>
        //EventHelperGen:[exclude]
        internal int? GetNextVisibleColumn(int startingCol)
        {
            // The last column index the worksheet allows.
            int lastColumn = _worksheet.Columns.MaxCount - 1;

            return this.GetNextVisibleColumn(startingCol, lastColumn);
        }

        /// <summary>
        /// Returns the next visible column, null if there are none.
        /// </summary>
        /// <param name="startingCol">The zero-based column index in the Worksheet Columns collection to start searching from.</param>
        /// <param name="lastCol">The maximum zero-based column index in the Worksheet Column collection to search.</param>
        /// <returns></returns>
        internal int? GetNextVisibleColumn(int startingCol, int lastCol)
        {
            // The search starts after startingCol, so that column is never returned. The result is
            // null when startingCol is already at or past lastCol.
            for (int currentColumn = startingCol + 1; currentColumn <= lastCol; )
            {
                WorksheetColumnBlock columnBlock = _worksheet.GetColumnBlock((short)currentColumn);

                if (!columnBlock.Hidden)
                    return currentColumn;

                // Hidden columns are skipped a whole block at a time.
                currentColumn = columnBlock.LastColumnIndex + 1;
            }

            return null;
        }
        #endregion //GetNextVisibleColumn

        #region GetNextVisibleRow
        //EventHelperGen:[exclude]
        internal int? GetNextVisibleRow(int startingRow)
        {
            int rowCount = _worksheet.Rows.MaxCount;
            // With DefaultRowHidden set, only rows yielded by GetItemsInRange are checked, and any
            // row not yielded is treated as hidden. Otherwise every index is tested with
            // IsRowHidden.
            if (_worksheet.DefaultRowHidden && startingRow + 1 < rowCount)
            {
                foreach (WorksheetRow currentRow in _worksheet.Rows.GetItemsInRange(startingRow + 1, rowCount))
                {
					if (!currentRow.Hidden)
                        return currentRow.Index;
                }
            }
            else
            {
                for (int currentRow = startingRow + 1; currentRow < rowCount; currentRow++)
                {
                    if (!_worksheet.IsRowHidden(currentRow))
                        return currentRow;
                }
            }

            return null;
        }
        #endregion // GetNextVisibleRow
        #endregion //Public Methods

        #endregion //Methods
    }
}
