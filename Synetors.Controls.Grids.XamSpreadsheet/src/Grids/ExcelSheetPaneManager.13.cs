/*
 * Rebuilds what each spreadsheet pane draws for the rows and columns it shows, and keeps the
 * pane's scroll state in step with the worksheet. For each pane, VerifyPaneInfoImpl fills a grid
 * of cell value infos and hyperlinks that has one extra slot on each side of the visible items. It
 * then spreads overflowing text into empty neighbours, resolves fills and borders and settles
 * which border wins where four border segments meet. Last, it rebuilds the pane's shape list,
 * reusing existing shape wrappers. The scroll helpers refresh range sizes before they set up
 * scroll info, push scroll bar visibility to every scroll region, and turn a requested scroll
 * offset into a start index and a partly hidden extent. Work is gated by InternalFlags bits that
 * each method reads and clears.
 */
namespace Synetors.Controls.Grids
{
    using System;
    using System.Collections.Generic;
    using Synetors.Collections;
    using Synetors.Controls.Grids.Primitives;
    using Synetors.Controls.Primitives;
    using Synetors.Documents.Excel;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Other Methods

        /// <summary>
        /// Runs its passes in a fixed order for every pane: hyperlinks, cell values,
        /// leading/trailing overflow, the unique value list, overflow spreading, fills and borders,
        /// corner resolution, then shapes. Each pass reads slots written by the earlier ones, so
        /// reordering them changes what is drawn.
        /// </summary>
        private void VerifyPaneInfoImpl()
        {
            this.VerifyGridlinePen();
            this.VerifyBackgroundBrush();
            // This list is cleared once per call and then filled by every pane in the loop below,
            // so it ends up holding the calculated cells visible in all panes together.
            this._cellsInViewWithCalculations.Clear();

            Workbook workbook = this._worksheet.Workbook;
            // Glass view is true when the workbook hides all objects. A workbook of null counts as
            // not glass view.
            bool isGlassView = workbook != null && workbook.WindowOptions.ObjectDisplayStyle == ObjectDisplayStyle.HideAll;
            // The redraw request is read and then cleared at once, so it is used up by this pass
            // even when glass view stops it from being applied to any shape.
            bool redrawShapes = !isGlassView && this.GetFlag(InternalFlags.RedrawShapes);
            this.SetFlag(InternalFlags.RedrawShapes, false);

            // Each pane is processed on its own. A pane with no visible rows or columns still gets
            // freshly initialized arrays and an empty value list, but its shape list is left as it
            // was.
            foreach (SpreadsheetPane pane in this.Panes)
            {
                var cellValues = pane.CellValuesInternal;
                // BeginUpdate batches change notifications on the value list until the EndUpdate
                // near the end of the pane's processing.
                cellValues.BeginUpdate();
                cellValues.Clear();

                ObservableCollectionExtended<WorksheetItemPosition> worksheetColumns = pane
                    .ColumnScrollRegion
                    .ItemPositions;
                ObservableCollectionExtended<WorksheetItemPosition> worksheetRows    = pane
                    .RowScrollRegion
                    .ItemPositions;

                int rowCount = worksheetRows.Count;
                int columnCount = worksheetColumns.Count;
                // The grids are indexed [row slot, column slot], with two more slots than visible
                // items. Slot 0 holds the item just before the view, slot count+1 the item just
                // after it, and slots 1..count the visible items. For example, 5 visible columns
                // give a width of 7, with visible columns in slots 1 to 5.
                int cellArrayLength1 = columnCount + 2;
                int cellArrayLength0 = rowCount + 2;

                // Existing arrays are re-initialized to the new size rather than reallocated. They
                // are stored back on the pane at the end of the pane's processing.
                MDList<SpreadsheetCellValueInfo> cellInfo = pane.CellValueArray;
                if (cellInfo == null)
                    cellInfo = new MDList<SpreadsheetCellValueInfo>(cellArrayLength0, cellArrayLength1);
                else
                    cellInfo.Initialize(cellArrayLength0, cellArrayLength1);

                MDList<WorksheetHyperlink> hyperlinkArray = pane.HyperlinkArray;
                if (hyperlinkArray == null)
                    hyperlinkArray = new MDList<WorksheetHyperlink>(cellArrayLength0, cellArrayLength1);
                else
                    hyperlinkArray.Initialize(cellArrayLength0, cellArrayLength1);

                // Everything up to the shape rebuild needs at least one visible row and column,
                // because it reads the first and last item positions.
                if (columnCount > 0 && rowCount > 0)
                {
                    WorksheetCellBlock cellBlock;

                    WorksheetItemPosition startColumnPosition = worksheetColumns[0];
                    WorksheetItemPosition endColumnPosition = worksheetColumns[columnCount - 1];
                    // The leading column is the one that contains the offset one unit before the
                    // view starts. It is null when the view starts at offset 0, which leaves slot
                    // 0 marked -1.
                    WorksheetItemPosition? nullableLeadingColumnPosition = startColumnPosition.Offset > 0L
                        ? new WorksheetItemPosition?(this.GetColumnPositionFromOffset(startColumnPosition.Offset - 1L))
                        : null;

                    // The trailing column starts at the end offset of the last visible column. It
                    // is null when that column is already the last column of the max range.
                    WorksheetItemPosition? nullableTrailingColumnPosition = endColumnPosition.Index < this._maxRangeAddress.LastColumn
                        ? new WorksheetItemPosition?(this.GetColumnPositionFromOffset(endColumnPosition.End))
                        : null;

                    WorksheetItemPosition startRowPosition = worksheetRows[0];
                    WorksheetItemPosition endRowPosition = worksheetRows[rowCount - 1];
                    WorksheetItemPosition? nullableLeadingRowPosition = startRowPosition.Offset > 0L
                        ? new WorksheetItemPosition?(this._worksheet.GetRowPositionFromOffset(startRowPosition.Offset - 1L))
                        : null;

                    WorksheetItemPosition? nullableTrailingRowPosition = endRowPosition.Index < this._maxRangeAddress.LastRow
                        ? new WorksheetItemPosition?(this._worksheet.GetRowPositionFromOffset(endRowPosition.End))
                        : null;

                    // The index tables map each slot to a worksheet column or row, with -1 for a
                    // margin slot that has no item. Later passes test for "< 0" to skip those
                    // slots.
                    short[] columnIndices = new short[cellArrayLength1];
                    columnIndices[0] = nullableLeadingColumnPosition != null
                        ? (short)nullableLeadingColumnPosition.Value.Index
                        : (short) -1;

                    for (int i = 0; i < columnCount; i++)
                        columnIndices[i + 1] = (short)worksheetColumns[i].Index;

                    columnIndices[columnCount + 1] = nullableTrailingColumnPosition != null
                        ? (short)nullableTrailingColumnPosition.Value.Index
                        : (short)-1;

                    int[] rowIndices = new int[cellArrayLength0];
                    rowIndices[0] = nullableLeadingRowPosition != null
                        ? nullableLeadingRowPosition.Value.Index
                        : -1;

                    for (int i = 0; i < rowCount; i++)
                        rowIndices[i + 1] = worksheetRows[i].Index;

                    rowIndices[rowCount + 1] = nullableTrailingRowPosition != null
                        ? nullableTrailingRowPosition.Value.Index
                        : -1;

                    WorksheetHyperlinkCollection visibleHyperlinks = this._worksheet.Hyperlinks;
                    // Only the visible items form this region; margin slots are not matched
                    // against hyperlinks.
                    WorksheetRegionAddress stationaryRegionAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(new SpreadsheetCellRange(
                        startRowPosition.Index, startColumnPosition.Index, endRowPosition.Index, endColumnPosition.Index));

                    // The collection is walked from the end, and a hyperlink only fills slots that
                    // are still null. Where hyperlinks overlap, the one later in the collection
                    // therefore wins.
                    for (int i = visibleHyperlinks.Count - 1; i >= 0; i--)
                    {
                        WorksheetHyperlink hyperlink = visibleHyperlinks[i];
                        WorksheetRegionAddress regionAddress = hyperlink.SourceRegion.Address;
                        if (regionAddress.IntersectsWith(stationaryRegionAddress))
                        {
                            // This gives the position within the scroll region of the first
                            // visible item inside the hyperlink's range, or a negative value when
                            // there is none. Adding 1 below turns it into a grid slot.
                            int startingRowIndex = pane.RowScrollRegion.GetStartingItemPositionIndexFromActualIndex(regionAddress.FirstRowIndex, regionAddress.LastRowIndex);
                            if (startingRowIndex >= 0)
                            {
                                int startingColumnIndex = pane.ColumnScrollRegion.GetStartingItemPositionIndexFromActualIndex(regionAddress.FirstColumnIndex, regionAddress.LastColumnIndex);
                                if (startingColumnIndex >= 0)
                                {
                                    // The loops cover only the visible slots. They stop at the
                                    // first row or column past the hyperlink region, which relies
                                    // on slot indices rising from left to right and from top to
                                    // bottom.
                                    for (int y = startingRowIndex + 1; y < cellArrayLength0 - 1; y++)
                                    {
                                        if (rowIndices[y] > regionAddress.LastRowIndex)
                                            break;

                                        for (int x = startingColumnIndex + 1; x < cellArrayLength1 - 1; x++)
                                        {
                                            if (columnIndices[x] > regionAddress.LastColumnIndex)
                                                break;

                                            if (hyperlinkArray[y, x] == null)
                                                hyperlinkArray[y, x] = hyperlink;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // This pass covers the margin slots too, so merged regions and values that
                    // start just outside the view are known to the overflow and border passes.
                    for (int iRow = 0; iRow < cellArrayLength0; iRow++)
                    {
                        int rowIndex = rowIndices[iRow];
                        if (rowIndex >= 0)
                        {
                            WorksheetRow rowData = this._worksheet.Rows.GetIfCreated(rowIndex);
                            // Rows that were never created are still scanned when the sheet has
                            // merged regions owned by cells, because such a region can cover a row
                            // that holds no data.
                            if (rowData != null || this._worksheet.HasCellOwnedAssociatedMergedCellsRegions)
                            {
                                for (int iColumn = 0; iColumn < cellArrayLength1; iColumn++)
                                {
                                    short columnIndex = columnIndices[iColumn];
                                    // Slots already filled by an earlier merged span are skipped,
                                    // so each merged region is resolved once at its top-left
                                    // visible slot.
                                    if (columnIndex >= 0 && cellInfo[iRow, iColumn] == null)
                                    {
                                        SpreadsheetCellValueInfo cellValueInfo = this.GetMergedCellInfo(rowIndex, columnIndex);
                                        if (cellValueInfo != null)
                                        {
                                            WorksheetHyperlink hyperlink = hyperlinkArray[iRow, iColumn];
                                            // For a merged region, the value and any formula come
                                            // from the row that holds the merged value. The
                                            // calculated cell is recorded at the region's start
                                            // row, not at the slot's row.
                                            cellBlock = cellValueInfo.RowWithValue.TryGetCellBlock(columnIndex);
                                            if (cellBlock != null)
                                            {
                                                WorksheetCellBlock.DataType cellValueType2;
                                                WorksheetCellBlock.CellValue cellTypeData;
                                                if (cellBlock.DoesCellHaveValue(columnIndex, out cellValueType2, out cellTypeData)
                                                    && cellBlock.DoesCellUseCalculations(cellValueType2, cellTypeData))
                                                {
                                                    this._cellsInViewWithCalculations.Add(new SpreadsheetCell(cellValueInfo.StartRowIndex, columnIndex));
                                                    if (hyperlink == null)
                                                        hyperlink = cellValueInfo.RowWithValue.GetCellFormulaHyperlink(columnIndex);
                                                }
                                            }

                                            // The formatter is told whether the hyperlink of the
                                            // region, whether explicit or taken from a formula,
                                            // has been visited.
                                            this.VerifyFormatterInfo(cellValueInfo, GetHasVisitedHyperlink(hyperlink));
                                            // These scans find the exclusive end slot of the
                                            // merged span in each direction and stop at a -1
                                            // margin. For example, with a region ending at column
                                            // 7, visible columns 5–8 in slots 1–4, and iColumn at
                                            // 1, the scan stops at slot 4, so slots 1–3 are
                                            // filled.
                                            int startColumnIndex = iColumn + 1;
                                            for (; startColumnIndex < cellArrayLength1 &&
                                                columnIndices[startColumnIndex] <= cellValueInfo.EndColumnIndex &&
                                                columnIndices[startColumnIndex] >= 0; startColumnIndex++)
                                            {
                                            }

                                            int startRowIndex = iRow + 1;
                                            for (; startRowIndex < cellArrayLength0 &&
                                                rowIndices[startRowIndex] <= cellValueInfo.EndRowIndex &&
                                                rowIndices[startRowIndex] >= 0; startRowIndex++)
                                            {
                                            }

                                            for (int y = iRow; y < startRowIndex; y++)
                                            {
                                                for (int x = iColumn; x < startColumnIndex; x++)
                                                    cellInfo[y, x] = cellValueInfo;
                                            }

                                            // The region's hyperlink only goes into slots that are
                                            // still empty, so hyperlinks from the collection that
                                            // were already placed are kept.
                                            if (hyperlink != null)
                                            {
                                                for (int y = iRow; y < startRowIndex; y++)
                                                {
                                                    for (int x = iColumn; x < startColumnIndex; x++)
                                                    {
                                                        if (hyperlinkArray[y, x] == null)
                                                            hyperlinkArray[y, x] = hyperlink;
                                                    }
                                                }
                                            }

                                            // When columns remain after the span, the loop jumps
                                            // past it. When the span began at slot 0 and reaches
                                            // the last slot, the rows it covers are skipped by
                                            // setting iRow, and the row scan ends. In either other
                                            // case only the current row's scan ends.
                                            if (startColumnIndex < cellArrayLength1)
                                                iColumn = startColumnIndex - 1;
                                            else if (iColumn == 0)
                                            {
                                                iRow = startRowIndex - 1;
                                                iColumn = cellArrayLength1;
                                            }
                                            else
                                                iColumn = cellArrayLength1;
                                        }
                                        else if (rowData != null && iRow > 0 && iRow <= rowCount)
                                        {
                                            // Ordinary cells are read only for visible rows that
                                            // have created data. Margin rows get merged spans
                                            // only, while the margin columns of visible rows can
                                            // still receive ordinary cells.
                                            cellBlock = rowData.TryGetCellBlock(columnIndex);
                                            if (cellBlock != null)
                                            {
                                                WorksheetCellBlock.DataType cellValueType;
                                                WorksheetCellBlock.CellValue cellTypeData;

                                                // Only cells with a value get an info. Empty cells
                                                // stay null so that overflowing text can spread into
                                                // them later.
                                                if (cellBlock.DoesCellHaveValue(columnIndex, out cellValueType, out cellTypeData))
                                                {
                                                    WorksheetHyperlink implicitHyperlink = null;
                                                    if (cellBlock.DoesCellUseCalculations(cellValueType, cellTypeData))
                                                    {
                                                        // A hyperlink derived from the formula is looked up
                                                        // only when no hyperlink from the collection covers
                                                        // the slot, so those hyperlinks take precedence.
                                                        this._cellsInViewWithCalculations.Add(new SpreadsheetCell(rowIndex, columnIndex));
                                                        if (hyperlinkArray[iRow, iColumn] == null)
                                                            implicitHyperlink = rowData.GetCellFormulaHyperlink(columnIndex);
                                                    }

                                                    cellInfo[iRow, iColumn] = cellValueInfo = this.GetCellInfo(rowData, columnIndex, true, false);
                                                    this.VerifyFormatterInfo(cellValueInfo, GetHasVisitedHyperlink(hyperlinkArray[iRow, iColumn] ?? implicitHyperlink));
                                                    // The formula hyperlink is stored only after the
                                                    // formatter check, which already saw it through the
                                                    // null-coalescing argument.
                                                    if (implicitHyperlink != null)
                                                        hyperlinkArray[iRow, iColumn] = implicitHyperlink;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // For each visible row with data, this pass supplies the margin columns with
                    // values that may overflow into view from outside it.
                    for (int iRow = 1; iRow <= rowCount; iRow++)
                    {
                        WorksheetRow rowData = this._worksheet.Rows.GetIfCreated(rowIndices[iRow]);
                        if (rowData != null)
                        {
                            // Slot 0 is overwritten with a leading info computed from the first
                            // visible column, but only when that column's first slot is empty in
                            // this row.
                            if (cellInfo[iRow, 1] == null)
                                cellInfo[iRow, 0] = this.GetLeadingOrTrailingValueInfo(true, rowData, (short)startColumnPosition.Index);

                            // The trailing info is computed only when a trailing column exists and
                            // the last visible slot in the row is empty.
                            if (cellInfo[iRow, columnCount] == null && nullableTrailingColumnPosition != null)
                                cellInfo[iRow, columnCount + 1] = this.GetLeadingOrTrailingValueInfo(false, rowData, (short)endColumnPosition.Index);
                        }
                    }

                    // Each distinct info is added to the pane's value list once, at its top-left
                    // slot. A slot is skipped when it holds the same info as the slot to its left
                    // or the slot above it. For example, a merged info that fills slots [1..3,
                    // 2..4] is added only at [1, 2].
                    for (int iRow = 1; iRow <= rowCount; iRow++)
                    {
                        for (int iColumn = 0; iColumn < cellArrayLength1; iColumn++)
                        {
                            SpreadsheetCellValueInfo cellValueInfo = cellInfo[iRow, iColumn];
                            if (cellValueInfo != null)
                            {
                                if (iColumn <= 0 || cellInfo[iRow, iColumn - 1] != cellValueInfo)
                                {
                                    if (iRow <= 1 || cellInfo[iRow - 1, iColumn] != cellValueInfo)
                                        cellValues.Add(cellValueInfo);
                                }
                            }
                        }
                    }

                    // Overflowing text is spread into empty neighbour slots after the value list
                    // is built, so the spread slots add no new entries to it. Spreading stops at
                    // the first filled slot or at the first column past the clip or value bound.
                    for (int iRow = 1; iRow < cellArrayLength0; iRow++)
                    {
                        for (int iColumn = 0; iColumn < cellArrayLength1; iColumn++)
                        {
                            SpreadsheetCellValueInfo cellValueInfo = cellInfo[iRow, iColumn];
                            if (cellValueInfo != null)
                            {
                                if (iColumn == 0)
                                {
                                    // A leading value spreads rightward from slot 1 up to its clip
                                    // end column, or its value end column when no clip is set.
                                    short columnIndex = cellValueInfo.ClipEndColumnIndex ?? cellValueInfo.ValueEndColumnIndex;
                                    for (int nc = 1; nc <= columnCount; nc++)
                                    {
                                        if (worksheetColumns[nc - 1].Index > columnIndex || cellInfo[iRow, nc] != null)
                                            break;

                                        cellInfo[iRow, nc] = cellValueInfo;
                                    }
                                }
                                else if (iColumn == columnCount + 1)
                                {
                                    // A trailing value spreads leftward from the last visible slot
                                    // down to its clip start or value start column.
                                    short columnIndex = cellValueInfo.ClipStartColumnIndex ?? cellValueInfo.ValueStartColumnIndex;
                                    for (int pc = iColumn - 1; pc > 0; pc--)
                                    {
                                        if (worksheetColumns[pc - 1].Index < columnIndex || cellInfo[iRow, pc] != null)
                                            break;

                                        cellInfo[iRow, pc] = cellValueInfo;
                                    }
                                }
                                else if (cellValueInfo.Value != null)
                                {
                                    // A visible value spreads both ways. For example, a value in
                                    // column C whose value end is column E, with D and E empty,
                                    // also fills the slots for D and E, unless a clip bound stops
                                    // it sooner.
                                    short columnIndex = cellValueInfo.ClipStartColumnIndex ?? cellValueInfo.ValueStartColumnIndex;
                                    for (int pc = iColumn - 1; pc > 0; pc--)
                                    {
                                        if (worksheetColumns[pc - 1].Index < columnIndex || cellInfo[iRow, pc] != null)
                                            break;

                                        cellInfo[iRow, pc] = cellValueInfo;
                                    }

                                    // The same variable is reused for the right-hand bound after
                                    // the left-hand spread is done.
                                    columnIndex = cellValueInfo.ClipEndColumnIndex ?? cellValueInfo.ValueEndColumnIndex;
                                    for (int nc = iColumn + 1; nc <= columnCount; nc++)
                                    {
                                        if (worksheetColumns[nc - 1].Index > columnIndex || cellInfo[iRow, nc] != null)
                                            break;

                                        cellInfo[iRow, nc] = cellValueInfo;
                                    }
                                }
                            }
                        }
                    }

                    // Now to determine the borders for each cell
                    SpreadsheetCellRenderInfoArray cellRenderInfoArray = pane.CellFillArray;
                    // The fill array is reused when the pane already has one, and it is stored on
                    // the pane before any of its slots are written.
                    if (cellRenderInfoArray == null)
                        cellRenderInfoArray = new SpreadsheetCellRenderInfoArray(cellArrayLength0, cellArrayLength1);
                    else
                        cellRenderInfoArray.Initialize(cellArrayLength0, cellArrayLength1);

                    pane.CellFillArray = cellRenderInfoArray;

                    // This holds the created row data of the previous slot row, which
                    // UpdateTopBorder and the empty-row branch compare against. It is updated at
                    // the end of each row.
                    WorksheetRow previousRowData = null;

                    // This dictionary caches the resolved format element values for a given Cell Format.
                    // This allows us to avoid resolving the same format element value from the main cell
                    // elements multiple times, which is slow, and we also know that all the Border info 
                    // is all static, cached values inside the WorksheetCellFormatData, so we can't modify
                    // them incorrectly.
                    //
                    // Note: It is crucial that we don't CLEAR out the dictionary entries once they no
                    // longer apply as a valid format in the current row of cells. This is because those
                    // entries may be applicable to a future row.
                    var resolvedFormatCache = new Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat>();

                    // Fills and borders are computed for every slot, margins included, so that
                    // borders shared with cells just outside the view can be resolved.
                    for (int iRow = 0; iRow < cellArrayLength0; iRow++)
                    {
                        int rowIndex = rowIndices[iRow];
                        WorksheetRow rowData = rowIndex >= 0 ? this._worksheet.Rows.GetIfCreated(rowIndex) : null;

                        for (int iColumn = 0; iColumn < cellArrayLength1; iColumn++)
                        {
                            // This is set when the fill was copied from a neighbour in the same
                            // merged region. The background and diagonal borders are then not
                            // resolved again for this slot.
                            bool shouldCopySubsequent = false;
                            SpreadsheetCellValueInfo valueInfo = cellInfo[iRow, iColumn];

                            bool isMergedCell = valueInfo != null && valueInfo.IsMergedCell;
                            short columnIndex = columnIndices[iColumn];
                            SpreadsheetResolvedRenderFormat resolvedCellFormat = null;
                            if (rowIndex >= 0)
                            {
                                if (isMergedCell)
                                {
                                    SpreadsheetCellValueInfo currentMergedCell = cellInfo[iRow, iColumn];
                                    // Inside a merged region, a slot copies the fill from the slot
                                    // above when the region continues from there, and otherwise
                                    // from the slot to its left. Only the region's top-left
                                    // visible slot resolves the format, and it takes it from the
                                    // cell that holds the merged value.
                                    if (iRow > 0 && currentMergedCell == cellInfo[iRow - 1, iColumn])
                                    {
                                        // Definitely copy the fill
                                        cellRenderInfoArray.CopyFill(iRow - 1, iColumn, iRow, iColumn);

                                        shouldCopySubsequent = true;
                                    }
                                    else if (iColumn > 0 && currentMergedCell == cellInfo[iRow, iColumn - 1])
                                    {
                                        cellRenderInfoArray.CopyFill(iRow, iColumn - 1, iRow, iColumn);

                                        shouldCopySubsequent = true;
                                    }
                                    else
                                    {
                                        int startRow = currentMergedCell.StartRowIndex;
                                        short startColumn = currentMergedCell.ColumnIndexForValue;
                                        // The current row data is reused when the value sits in
                                        // this row, which saves a second lookup.
                                        WorksheetRow rowWithValue = startRow == rowIndex
                                            ? rowData
                                            : this._worksheet.Rows.GetIfCreated(startRow);

                                        resolvedCellFormat = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowWithValue, startRow, startColumn), resolvedFormatCache);
                                    }
                                }

                                if (!shouldCopySubsequent && columnIndex >= 0)
                                {
                                    // When the format was not already resolved from a merged value
                                    // cell, it comes from this slot's own cell through the shared
                                    // cache.
                                    if (resolvedCellFormat == null)
                                        resolvedCellFormat = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowData, rowIndex, columnIndex), resolvedFormatCache);

                                    // Now we have the applied format element available
                                    cellRenderInfoArray.SetBackground(iRow, iColumn, resolvedCellFormat.Background);

                                    // Set any dional border data
                                    var diagonalBorders = resolvedCellFormat.DiagonalBorders;
                                    // Diagonal borders are set only when the format has some;
                                    // otherwise the slot keeps the state that Initialize gave it.
                                    if (diagonalBorders != CellDiagonalBorder.None)
                                        cellRenderInfoArray.SetDiagonalBorders(iRow, iColumn, diagonalBorders, resolvedCellFormat.DiagonalBorderStyle, resolvedCellFormat.DiagonalBorderColor);
                                }

                                // Left borders are handled from column slot 1 onward, because slot
                                // 0 has no left neighbour in the grid.
                                if (iColumn > 0)
                                {
                                    // A -1 column past slot 0 can only be the trailing slot with
                                    // no column. Its left border mirrors the right border of the
                                    // column before it.
                                    if (columnIndex < 0)
                                    {
                                        // This is a completely empty column header preceded by a filled one. We are still rendering this, so we need to
                                        // copy the border from the adjacent column header
                                        SpreadsheetResolvedRenderFormat adjacentCellFormat = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowData, rowIndex, columnIndices[iColumn - 1]), resolvedFormatCache); // We know it has a value, since it had a different value info and it is not after the end
                                        cellRenderInfoArray.SetLeftBorder(iRow, iColumn, adjacentCellFormat.RightBorderStyle, adjacentCellFormat.RightBorderColor);
                                    }
                                    else if (!isMergedCell || columnIndex == valueInfo.StartColumnIndex)
                                    {
                                        // When the same info fills both this slot and the one to
                                        // its left, no left border is computed between them. This
                                        // is the case for text that has spread across empty cells.
                                        bool match = valueInfo != null && valueInfo == cellInfo[iRow, iColumn - 1];
                                        if (!match)
                                            this.UpdateLeftBorder(cellRenderInfoArray, iRow, iColumn, rowData, rowIndex, columnIndices[iColumn - 1], rowData, rowIndex, columnIndex, resolvedFormatCache);
                                    }
                                }

                                // Top borders are computed only at the first row of a merged
                                // region, or for cells that are not merged, and only for slots
                                // that map to a real column.
                                if (iRow > 0 &&
                                    (!isMergedCell || rowIndex == valueInfo.StartRowIndex) &&
                                    columnIndices[iColumn] >= 0)
                                    this.UpdateTopBorder(cellRenderInfoArray, iRow, iColumn, rowData, rowIndex, columnIndices[iColumn], previousRowData, rowIndices[iRow - 1], columnIndices[iColumn], resolvedFormatCache);
                            }
                            else if (iRow > 0 && columnIndex >= 0)
                            {
                                // Completely empty row header with a preceding one being rendered. We don't care about borders since the row header
                                // doesn't render them. We do need to copy the top border from the adjacent row header above it.
                                // We're just getting the top border from the adjacent cell -- so flip the perspective around
                                SpreadsheetResolvedRenderFormat previousCellFormat = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(previousRowData, rowIndices[iRow - 1], columnIndex), resolvedFormatCache);
                                // A negative row index past slot 0 can only be the trailing row
                                // slot with no row. Its top border mirrors the bottom border of
                                // the row above.
                                cellRenderInfoArray.SetTopBorder(iRow, iColumn, previousCellFormat.BottomBorderStyle, previousCellFormat.BottomBorderColor);
                            }
                        }

                        previousRowData = rowData;
                    }

                    // Now that we've determined the border sections that are relevant for each assumed border,
                    // determine where the borders shared between 2 cells should go
                    for (int iRow = 1; iRow < cellArrayLength0; iRow++)
                    {
                        // The first worksheet row and column are skipped, because their top-left
                        // corners lie on the sheet edge with no cell above or to the left.
                        if (rowIndices[iRow] == 0)
                            continue;

                        for (int iColumn = 1; iColumn < cellArrayLength1; iColumn++)
                        {
                            if (columnIndices[iColumn] == 0)
                                continue;

                            // We only start work if there is actually a border to render, otherwise, we just
                            // wasted some iterations
                            CellBorderLineStyle leftBorderStyle = cellRenderInfoArray[iRow, iColumn].LeftBorderStyle;
                            // Four border segments meet at the top-left corner of slot [iRow,
                            // iColumn]: leftBorderStyle lies below the corner,
                            // aboveRightBorderStyle lies above it, topBorderStyle lies to its
                            // left, and lefttBorderStyle lies to its right.
                            CellBorderLineStyle aboveRightBorderStyle = cellRenderInfoArray[iRow - 1, iColumn].LeftBorderStyle;
                            CellBorderLineStyle topBorderStyle = cellRenderInfoArray[iRow, iColumn - 1].TopBorderStyle;
                            CellBorderLineStyle lefttBorderStyle = cellRenderInfoArray[iRow, iColumn].TopBorderStyle;

                            bool keepLeft;
                            bool keepFirst;

                            if (leftBorderStyle == aboveRightBorderStyle &&
                                topBorderStyle == lefttBorderStyle &&
                                aboveRightBorderStyle == topBorderStyle)
                            {
                                // When all four segments match, nothing is adjusted if they are
                                // all None. Otherwise the horizontal pair is kept with the left
                                // segment first.
                                if (topBorderStyle == CellBorderLineStyle.None)
                                    continue;

                                keepLeft = keepFirst = true;
                            }
                            else
                            {
                                // First, we need to determine if any double lines are involved - since those
                                // ones automatically win out because they are by far the thickest. Then, we
                                // can simply compare the line styles
                                int styleCount = 0;

                                // Double lines are counted first, because any double line decides
                                // the outcome before weights are compared.
                                if (leftBorderStyle == CellBorderLineStyle.Double)
                                    styleCount++;
                                if (topBorderStyle == CellBorderLineStyle.Double)
                                    styleCount++;
                                if (lefttBorderStyle == CellBorderLineStyle.Double)
                                    styleCount++;
                                if (aboveRightBorderStyle == CellBorderLineStyle.Double)
                                    styleCount++;

                                // With two or more double segments, the first double found wins in
                                // this order: left of the corner, above it, below it. The
                                // left-of-corner segment wins keepLeft and keepFirst, the above
                                // segment sets keepFirst only, and the below segment sets neither.
                                if (styleCount > 1)
                                {
                                    // When both the top and left borders are doubled, we need to determine
                                    // a match, so assume the left
                                    if (topBorderStyle == CellBorderLineStyle.Double)
                                        keepFirst = keepLeft = true;
                                    else if (aboveRightBorderStyle == CellBorderLineStyle.Double)
                                    {
                                        keepFirst = true;
                                        keepLeft = false;
                                    }
                                    else if (leftBorderStyle == CellBorderLineStyle.Double)
                                        keepFirst = keepLeft = false;
                                    else
                                    {
                                        keepFirst = false;
                                        keepLeft = true;
                                    }
                                }
                                else if (styleCount == 1)
                                {
                                    // With one double line, the case splits on whether the double
                                    // is vertical, meaning above or below the corner, or
                                    // horizontal.
                                    if (leftBorderStyle == CellBorderLineStyle.Double || aboveRightBorderStyle == CellBorderLineStyle.Double)
                                    {
                                        if (topBorderStyle == CellBorderLineStyle.None && lefttBorderStyle == CellBorderLineStyle.None)
                                        {
                                            keepLeft = false;
                                            // With no horizontal segments, the vertical pair is
                                            // kept. keepFirst is true when the segment below is
                                            // None, and otherwise when the segment above exists.
                                            keepFirst = leftBorderStyle == CellBorderLineStyle.None ? true : aboveRightBorderStyle != CellBorderLineStyle.None;
                                        }
                                        else
                                        {
                                            // Must be the top so we render the left because otherwise we're just rendering a top CL
                                            int topWeight = SpreadsheetUtilities.GetBorderWeight(topBorderStyle);
                                            // When a horizontal segment is present next to a
                                            // vertical double, the horizontal pair is kept. The
                                            // left segment wins ties because of ">=".
                                            int lefttWeight = SpreadsheetUtilities.GetBorderWeight(lefttBorderStyle);
                                            keepLeft = true;
                                            keepFirst = topWeight >= lefttWeight;
                                        }
                                    }
                                    else
                                    {
                                        if (leftBorderStyle == CellBorderLineStyle.None && aboveRightBorderStyle == CellBorderLineStyle.None)
                                        {
                                            keepLeft = true;
                                            // With no vertical segments, the horizontal pair is
                                            // kept. keepFirst is true when the right segment is
                                            // None, and otherwise when the left segment exists.
                                            keepFirst = lefttBorderStyle == CellBorderLineStyle.None ? true : topBorderStyle != CellBorderLineStyle.None;
                                        }
                                        else
                                        {
                                            // Must be the left so we render the top because otherwise we're just rendering a left CR
                                            int leftWeight = SpreadsheetUtilities.GetBorderWeight(aboveRightBorderStyle);
                                            int rightWeight = SpreadsheetUtilities.GetBorderWeight(leftBorderStyle);
                                            keepLeft = false;
                                            // When a vertical segment is present next to a
                                            // horizontal double, the vertical pair is kept. The
                                            // segment above wins ties.
                                            keepFirst = leftWeight >= rightWeight;
                                        }
                                    }
                                }
                                else
                                {
                                    // Now, we can just do the comparison between each border style to determine which "wins"
                                    int topWeight = SpreadsheetUtilities.GetBorderWeight(topBorderStyle);
                                    // Without double lines, the heavier segment in each pair wins,
                                    // with ties going to the left and upper segments. The
                                    // horizontal winner is kept when it weighs at least as much as
                                    // the vertical winner.
                                    int lefttWeight = SpreadsheetUtilities.GetBorderWeight(lefttBorderStyle);

                                    int leftWeight = SpreadsheetUtilities.GetBorderWeight(aboveRightBorderStyle);
                                    int rightWeight = SpreadsheetUtilities.GetBorderWeight(leftBorderStyle);

                                    bool keepTopLeft = topWeight >= lefttWeight;
                                    bool keepLeftRight = leftWeight >= rightWeight;

                                    int keepWeight = keepTopLeft ? topWeight : lefttWeight;

                                    // For example, with horizontal weights 2 (left) and 1 (right)
                                    // and vertical weights 1 (above) and 3 (below), the horizontal
                                    // winner weighs 2 against 3. So keepLeft is false, and
                                    // keepFirst takes keepLeftRight, which is false, so the
                                    // segment below wins.
                                    keepLeft = keepWeight >= (keepLeftRight ? leftWeight : rightWeight);
                                    keepFirst = keepLeft
                                        ? keepTopLeft
                                        : keepLeftRight;
                                }
                            }

                            // keepLeft picks which adjust call gets the corner:
                            // AdjustBorderForLeftRight when the horizontal pair wins,
                            // AdjustBorderForTopBottom when the vertical pair wins. keepFirst
                            // tells it which segment of that pair won.
                            if (keepLeft)
                                this.AdjustBorderForLeftRight(keepFirst, cellRenderInfoArray, iRow, iColumn);
                            else
                                this.AdjustBorderForTopBottom(keepFirst, cellRenderInfoArray, iRow, iColumn);
                        }
                    }

                    ObservableCollectionExtended<SpreadsheetShape> shapesInternal = pane.ShapesInternal;

                    // Existing wrappers are mapped by their worksheet shape, so a shape still in
                    // view keeps its wrapper object. Wrappers of shapes no longer in view are
                    // dropped when the list is cleared.
                    Dictionary<WorksheetShape, ExcelSpreadsheetShape> existingShapes = new Dictionary<WorksheetShape, ExcelSpreadsheetShape>();

                    shapesInternal.BeginUpdate();
                    foreach (ExcelSpreadsheetShape excelShape in shapesInternal)
                    {
                        existingShapes[excelShape.Shape] = excelShape;
                        // Wrappers that exist get their DrawVersion bumped when a redraw was
                        // requested. This happens before filtering, so it also covers wrappers
                        // that are about to be dropped.
                        if (redrawShapes)
                            excelShape.DrawVersion++;
                    }

                    shapesInternal.Clear();

                    // We only display shapes when the window display style is Normal
                    if (!isGlassView && this._worksheet.Shapes.Count > 0)
                    {
                        // The view bounds are padded by 30 on each side before shapes are tested
                        // against them. Row offsets are used as they are, while column offsets are
                        // converted to twips first.
                        double startRowPositionOffset = worksheetRows[0].Offset - 30d;
                        double endRowPositionOffset = endRowPosition.End + 30d;

                        double startColPosOffset = this._worksheet.ConvertFromCharacter256thsIntHorizontal((int)worksheetColumns[0].Offset, WorksheetColumnWidthUnit.Twip, false) - 30d;
                        double endColumnPosOffset = this._worksheet.ConvertFromCharacter256thsIntHorizontal((int)endColumnPosition.End, WorksheetColumnWidthUnit.Twip, false) + 30d;

                        foreach (WorksheetShape shape in this._worksheet.Shapes)
                        {
                            if (SpreadsheetUtilities.CanRenderShape(shape))
                            {
                                // Each shape's bounds are widened by its outline overflow, so a
                                // thick outline that reaches into view still counts as visible.
                                double shapeExtent = SpreadsheetUtilities.GetShapeOutlineOverflowInTwips(shape);

                                double left = this.GetShapeColumnPosition(shape.TopLeftCornerCellInternal.ColumnIndex, shape.TopLeftCornerPosition.X) - shapeExtent;
                                double right = this.GetShapeColumnPosition(shape.BottomRightCornerCellInternal.ColumnIndex, shape.BottomRightCornerPosition.X) + shapeExtent;
                                double top = this.GetShapeRowPosition(shape.TopLeftCornerCellInternal.RowIndex, shape.TopLeftCornerPosition.Y) - shapeExtent;
                                double bottom = this.GetShapeRowPosition(shape.BottomRightCornerCellInternal.RowIndex, shape.BottomRightCornerPosition.Y) + shapeExtent;

                                // Pretty expensive operation, but let's see if we can trim a bit out by making sure it is actually
                                // part of the viewable bounds
                                if (shape.Rotation % 90f != 0f)
                                {
                                    // A rotation that is not a multiple of 90 degrees goes through
                                    // the rotation helper's test. The helper is a shared field
                                    // that is re-initialized for each shape. Other rotations use a
                                    // plain bounds overlap test.
                                    bool isBoundDimensionsSwapped = Utilities.IsRotatedShapeAngle(shape.Rotation);
                                    this._rotationHelper.Initialize(left, top, right, bottom, shape.Rotation, isBoundDimensionsSwapped);
                                    if (this._rotationHelper.IsOutOfView(startColPosOffset, startRowPositionOffset, endColumnPosOffset, endRowPositionOffset))
                                        continue; // no intersection
                                }
                                else
                                {
                                    if (right < startColPosOffset || left > endColumnPosOffset || bottom < startRowPositionOffset || top > endRowPositionOffset)
                                        continue;
                                }

                                ExcelSpreadsheetShape excelShape;
                                if (!existingShapes.TryGetValue(shape, out excelShape))
                                    excelShape = new ExcelSpreadsheetShape(shape);

                                shapesInternal.Add(excelShape);
                            }
                        }
                    }

                    // EndUpdate pairs with the BeginUpdate above, and both run only when the pane
                    // has visible rows and columns.
                    shapesInternal.EndUpdate();
                }

                // The arrays are stored back on the pane because they may have just been created.
                // EndUpdate then releases the batched notifications for the value list.
                pane.CellValueArray = cellInfo;
                pane.HyperlinkArray = hyperlinkArray;
                cellValues.EndUpdate();

                pane.GridlinePen = this._gridlinePen;
                pane.Background = this._backgroundBrush;
            }

        }

        /// <summary>
        /// Refreshes the used range first, then recomputes the cached sizes of the used, scroll and
        /// max ranges only when the changed flag is set. The flag is cleared before the sizes are
        /// computed.
        /// </summary>
        private void VerifyRangeSizes()
        {
            this.VerifyUsedRange();

            if (this.GetFlag(InternalFlags.HasRangeSizesChanged))
            {
                this.SetFlag(InternalFlags.HasRangeSizesChanged, false);
                this._usedRangeSize = this.GetRangeSize(this._usedRangeAddress);
                this._scrollRangeSize = this.GetRangeSize(this._scrollRangeAddress);
                this._maxRangeSize = this.GetRangeSize(this._maxRangeAddress);
            }
        }

        /// <summary>
        /// Sets up scroll info for the column regions and then the row regions, with fresh range
        /// sizes. Each viewport extent adds the header area of the other axis: width plus the row
        /// header area, and height plus the column header area. The first unfrozen indexes come
        /// back through out parameters. The initializing flag is raised for the duration, and in
        /// finally it is restored to its earlier value and the skip-snapshot flag is cleared, even
        /// when setup throws.
        /// </summary>
        private void VerifyScrollExtents()
        {
            this.VerifyRangeSizes();

            var isInitializingScrollInfo = this.GetFlag(InternalFlags.IsInitializingScrollInfo);
            this.SetFlag(InternalFlags.IsInitializingScrollInfo, true);
            try
            {
                this.InitializeScrollInfo(
                    this.Columns,
                    this._usedRangeSize.Width,
                    this._worksheet.DefaultColumnWidth,
                    this._worksheet.GetColumnPosition,
                    this.GetColumnPositionFromOffset,
                    this.GetItemPosUnitFromColumnPixels,
                    this._worksheet.Workbook.MaxColumnCount,
                    this._availableSize.Width + this.RowHeaderAreaExtent,
                    out this._firstUnfrozenColumnIndex);

                this.InitializeScrollInfo(
                    this.Rows,
                    this._usedRangeSize.Height,
                    this._worksheet.DefaultRowHeight,
                    this._worksheet.GetRowPosition,
                    this._worksheet.GetRowPositionFromOffset,
                    this.GetItemPosUnitFromRowPixels,
                    this._worksheet.Workbook.MaxRowCount,
                    this._availableSize.Height + this.ColumnHeaderAreaExtent,
                    out this._firstUnfrozenRowIndex);
            }
            finally
            {
                this.SetFlag(InternalFlags.IsInitializingScrollInfo, isInitializingScrollInfo);
                this.SetFlag(InternalFlags.SkipNextScrollSnapshot, false);
            }
        }

        /// <summary>
        /// Returns without changes when the worksheet has no workbook. Otherwise
        /// HasHorizontalScrollBar and HasVerticalScrollBar are recomputed on every call from the
        /// workbook's scroll bar setting. The result is pushed to each column and row scroll region
        /// only when the changed flag is set, and that flag is cleared first.
        /// </summary>
        private void VerifyScrollBarVisibility()
        {
            Workbook workbook = this._worksheet.Workbook;
            if (workbook == null)
                return;

            var visibility = workbook.WindowOptions.ScrollBars;
            this.HasHorizontalScrollBar = this.IsScrollBarVisible(visibility, false);
            this.HasVerticalScrollBar = this.IsScrollBarVisible(visibility, true);

            // The actual scroll bars should reflect this information asa long as it wasn't the result of the
            // user hiding it
            if (this.GetFlag(InternalFlags.HasScrollBarChanged))
            {
                this.SetFlag(InternalFlags.HasScrollBarChanged, false);

                ScrollInfoBarVisibility horizontal = this.HasHorizontalScrollBar ? ScrollInfoBarVisibility.Visible : ScrollInfoBarVisibility.Hidden;
                ScrollInfoBarVisibility vertical = this.HasVerticalScrollBar ? ScrollInfoBarVisibility.Visible : ScrollInfoBarVisibility.Hidden;

                foreach (SpreadsheetColumnScrollRegion column in this.Columns)
                    column.ScrollInfo.ScrollBarVisibility = horizontal;

                foreach (SpreadsheetRowScrollRegion row in this.Rows)
                    row.ScrollInfo.ScrollBarVisibility = vertical;
            }
        }

        /// <summary>
        /// The item is looked up at the offset rounded away from zero. With pixel-level scrolling,
        /// that item becomes the start, and the part of it above or left of the offset is converted
        /// to pixels as the hidden extent. Otherwise the offset snaps to the nearest item boundary,
        /// capped at maxIndex - 1, with no hidden extent. For example, an item at offset 100 with
        /// extent 40 gives its own index for 115, which is below the midpoint 120, and the next
        /// index for 125. The layout is marked dirty, and newOffset is returned unchanged.
        /// </summary>
        private double VerifyScrollRange(SpreadsheetScrollRegion item, double newOffset, int maxIndex, Func<long, WorksheetItemPosition> getPosition)
        {
            WorksheetItemPosition position = getPosition.Invoke((long)Math.Round(newOffset, MidpointRounding.AwayFromZero));
            int startIndex;
            double startIndexOutOfView;
            if (item.ScrollInfo.UsePixelLevelScrolling)
            {
                startIndex = position.Index;
                startIndexOutOfView = item.ConvertItemUnitsToPixels.Invoke((long)newOffset - position.Offset);
            }
            else
            {
                startIndex = Math.Min(newOffset < position.Offset + position.Extent / 2
                    ? position.Index
                    : position.Index + 1, maxIndex - 1);
                startIndexOutOfView = 0;
            }

            item.StartIndex = startIndex;
            item.StartIndexOutOfViewExtent = startIndexOutOfView;
            this.IsLayoutDirty = true;
            return newOffset;
        }

        /// <summary>
        /// Passes the workbook's max column count and the column offset lookup to the shared scroll
        /// range logic.
        /// </summary>
        private double VerifyColumnScrollRange(SpreadsheetScrollRegion item, double newOffset)
        {
            return this.VerifyScrollRange(item, newOffset, this._worksheet.Workbook.MaxColumnCount, this.GetColumnPositionFromOffset);
        }

        /// <summary>
        /// Passes the workbook's max row count and the worksheet's row offset lookup to the shared
        /// scroll range logic.
        /// </summary>
        private double VerifyRowScrollRange(SpreadsheetScrollRegion item, double newOffset)
        {
            return this.VerifyScrollRange(item, newOffset, this._worksheet.Workbook.MaxRowCount, this._worksheet.GetRowPositionFromOffset);
        }

        #endregion Other Methods
    }
}
