/*
 * Rebuilds the render data each spreadsheet pane needs for its visible rows and columns: which
 * cell value object covers each slot, the hyperlink and invalid-value marks, fills and borders,
 * and the shapes in view. The pane stage works on grids with one extra slot before and after the
 * visible rows and columns, so merged cells and overflowing text that start or end just outside
 * the view can still be placed. Its stages run in a fixed order, because each one reads what the
 * earlier ones wrote into the shared grids. Other methods refresh cached range sizes, rebuild
 * scroll extents, set scroll bar visibility, and turn a scroll offset into a starting item index.
 * Instance flags carry requests between calls and are cleared once the request has been handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel;
using System.Windows;
using Synetors.Collections;
using Synetors.Documents.Excel.PivotTables;
using Synetors.Collections.Services;

namespace Synetors.Controls.Grids.Core
{
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        /// <summary>
        /// Grid slot [i, j] maps to worksheet row rowIndices[i] and column colIndices[j]. Slot 0
        /// and the last slot on each axis hold the neighbouring row or column, or -1 when there is
        /// none. Example: a pane showing rows 5..9 has rpCount 5 and IElementCount 7, with
        /// rowIndices [4,5,6,7,8,9,10] when both neighbours exist. The pen and brush checked first
        /// are assigned to every pane at the end of the loop.
        /// </summary>
        private void VerifyPaneInfoImpl()
        {
            // The pen and brush are checked once, before the pane loop, so every pane receives the
            // same _gridlinePen and _backgroundBrush.
            this.VerifyGridlinePen();
            this.VerifyBackgroundBrush();
            // Cleared once for all panes, so after the loop it holds the formula cells found in
            // every pane's view.
            _cellsInViewWithCalculations.Clear();

            Workbook workbook = _worksheet.Workbook;
            // A null workbook leaves hideObjects false, so shapes are still processed.
            bool hideObjects = workbook != null && workbook.WindowOptions.ObjectDisplayStyle == ObjectDisplayStyle.HideAll;
            // The redraw request is read and then cleared straight away, so one pass consumes it.
            // It is cleared even when objects are hidden and redrawShapes stays false.
            bool redrawShapes = !hideObjects && this.GetFlag(InternalFlags.RedrawShapes);
            this.SetFlag(InternalFlags.RedrawShapes, false);

            foreach (SpreadsheetPane pane in this.Panes)
            {
                ObservableCollectionExtended<SpreadsheetCellValueInfo> cellValuesInternal = pane.CellValuesInternal;
                // The collection stays in update mode until EndUpdate near the end of the loop
                // body, so observers see only the rebuilt list. This holds even when the pane has
                // no rows or columns.
                cellValuesInternal.BeginUpdate();
                cellValuesInternal.Clear();

                ObservableCollectionExtended<WorksheetItemPosition> columnPositions = pane.ColumnScrollRegion.ItemPositions;
                ObservableCollectionExtended<WorksheetItemPosition> rowPositions = pane.RowScrollRegion.ItemPositions;
                int rpCount = rowPositions.Count;
                int cpCount = columnPositions.Count;
                // account for "virtual" leading and trailing merged cells
                int JElementCount = cpCount + 2;
                // Two extra slots per axis: index 0 is the row or column just before the view and
                // index count + 1 is the one just after it.
                int IElementCount = rpCount + 2;

                MDList<SpreadsheetCellValueInfo> cellValueArray = pane.CellValueArray;
                // Existing grids are reused and resized through Initialize; new ones are created
                // only when the pane has none. Either way they are stored back on the pane after
                // the cell work, which is the only place newly created grids reach the pane.
                if (cellValueArray == null)
                {
                    cellValueArray = new MDList<SpreadsheetCellValueInfo>(IElementCount, JElementCount);
                }
                else
                {
                    cellValueArray.Initialize(IElementCount, JElementCount);
                }

                MDList<WorksheetHyperlink> hyperlinkArray = pane.HyperlinkArray;
                if (hyperlinkArray == null)
                {
                    hyperlinkArray = new MDList<WorksheetHyperlink>(IElementCount, JElementCount);
                }
                else
                {
                    hyperlinkArray.Initialize(IElementCount, JElementCount);
                }

                MDBitArray invalidCellArray = pane.InvalidCellArray;
                if (invalidCellArray == null)
                {
                    invalidCellArray = new MDBitArray(IElementCount, JElementCount);
                }
                else
                {
                    invalidCellArray.Initialize(IElementCount, JElementCount);
                }

                // With no visible rows or columns the grids are only sized, then stored. No cell,
                // border or shape work runs, and the shapes collection keeps its previous
                // contents.
                if (cpCount > 0 && rpCount > 0)
                {
                    WorksheetCellBlock cellBlock = null;
                    WorksheetItemPosition c0Pos = columnPositions[0];
                    WorksheetItemPosition cnPos = columnPositions[cpCount - 1];
                    WorksheetItemPosition? startCellPos;
                    // A positive offset means a column lies before the first visible one. The
                    // lookup at Offset - 1 finds the column that ends just before it. Example:
                    // first visible offset 1000 gives the column containing offset 999.
                    if (c0Pos.Offset > 0)
                    {
                        startCellPos = this.GetColumnPositionFromOffset(c0Pos.Offset - 1);
                    }
                    else
                    {
                        startCellPos = null;
                    }
                    WorksheetItemPosition? endCellPos;
                    // A trailing neighbour exists only when the last visible column is not the
                    // last column of _maxRangeAddress. The column starting at cnPos.End is the
                    // next one to the right.
                    if (cnPos.Index < _maxRangeAddress.LastColumn)
                    {
                        endCellPos = this.GetColumnPositionFromOffset(cnPos.End);
                    }
                    else
                    {
                        endCellPos = null;
                    }

                    WorksheetItemPosition r0Pos = rowPositions[0];
                    WorksheetItemPosition rnPos = rowPositions[rpCount - 1];
                    WorksheetItemPosition? startRowPos;
                    // Same neighbour rule as for columns, but the lookup goes through the
                    // worksheet's row positions.
                    if (r0Pos.Offset > 0)
                    {
                        startRowPos = _worksheet.GetRowPositionFromOffset(r0Pos.Offset - 1);
                    }
                    else
                    {
                        startRowPos = null;
                    }
                    WorksheetItemPosition? endRowPos;
                    if (rnPos.Index < _maxRangeAddress.LastRow)
                    {
                        endRowPos = _worksheet.GetRowPositionFromOffset(rnPos.End);
                    }
                    else
                    {
                        endRowPos = null;
                    }

                    // Column indices are stored as short and -1 marks a missing neighbour. Every
                    // later loop skips negative entries. Example: visible columns 0,1,2 with more
                    // columns after them gives [-1,0,1,2,3].
                    short[] colIndices = new short[JElementCount];
                    if (startCellPos.HasValue)
                    {
                        colIndices[0] = (short)startCellPos.Value.Index;
                    }
                    else
                    {
                        colIndices[0] = -1;
                    }

                    for (int j = 0; j < cpCount; j++)
                    {
                        colIndices[j + 1] = (short)columnPositions[j].Index;
                    }

                    if (endCellPos.HasValue)
                    {
                        colIndices[cpCount + 1] = (short)endCellPos.Value.Index;
                    }
                    else
                    {
                        colIndices[cpCount + 1] = -1;
                    }

                    int[] rowIndices = new int[IElementCount];
                    if (startRowPos.HasValue)
                    {
                        rowIndices[0] = startRowPos.Value.Index;
                    }
                    else
                    {
                        rowIndices[0] = -1;
                    }

                    for (int i = 0; i < rpCount; i++)
                    {
                        rowIndices[i + 1] = rowPositions[i].Index;
                    }

                    if (endRowPos.HasValue)
                    {
                        rowIndices[rpCount + 1] = endRowPos.Value.Index;
                    }
                    else
                    {
                        rowIndices[rpCount + 1] = -1;
                    }

                    // initialize hyperlinks
                    WorksheetHyperlinkCollection worksheetHyperlinkCollection = _worksheet.Hyperlinks;
                    // The region covers only the visible rows and columns, not the neighbour
                    // slots. Hyperlinks reach those slots only through the merged-cell pass below.
                    WorksheetRegionAddress paneRegionAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(new SpreadsheetCellRange(r0Pos.Index, c0Pos.Index, rnPos.Index, cnPos.Index));
                    // A slot is written only while it is still null, and the loop runs from the
                    // last hyperlink to the first. So where source regions overlap, the hyperlink
                    // with the highest index in the collection wins.
                    for (int h = worksheetHyperlinkCollection.Count - 1; h >= 0; h--)
                    {
                        WorksheetHyperlink hyperlinkInView = worksheetHyperlinkCollection[h];
                        WorksheetRegionAddress hyperlinkSourceRegion = hyperlinkInView.SourceRegion.Address;
                        if (hyperlinkSourceRegion.IntersectsWith(paneRegionAddress))
                        {
                            // A negative result means none of the hyperlink's rows are in view.
                            // Otherwise the result is a visible position index, which is shifted
                            // by one below to skip the leading slot.
                            int startHyperlinkRowIndex = pane.RowScrollRegion.GetStartingItemPositionIndexFromActualIndex(hyperlinkSourceRegion.FirstRowIndex, hyperlinkSourceRegion.LastRowIndex);
                            if (startHyperlinkRowIndex >= 0)
                            {
                                // rowIndex in first loop is the beginning with 2 ignored items for the left and right unknown cells
                                int startHyperlinkColIndex = pane.ColumnScrollRegion.GetStartingItemPositionIndexFromActualIndex(hyperlinkSourceRegion.FirstColumnIndex, hyperlinkSourceRegion.LastColumnIndex);
                                if (startHyperlinkColIndex >= 0)
                                {
                                    // Only visible rows are scanned, and the scan stops at the
                                    // first row past the region. This relies on rowIndices rising
                                    // from slot to slot.
                                    for (int rowIndex = startHyperlinkRowIndex + 1; rowIndex < IElementCount - 1; rowIndex++)
                                    {
                                        if (rowIndices[rowIndex] > hyperlinkSourceRegion.LastRowIndex)
                                        {
                                            break;
                                        }

                                        // The column scan likewise stays inside the visible
                                        // columns and stops after the region's last column.
                                        for (int j = startHyperlinkColIndex + 1; j < JElementCount - 1; j++)
                                        {
                                            if (colIndices[j] > hyperlinkSourceRegion.LastColumnIndex)
                                            {
                                                break;
                                            }

                                            if (hyperlinkArray[rowIndex, j] == null)
                                            {
                                                hyperlinkArray[rowIndex, j] = hyperlinkInView;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // mark cells with invalid values
                    List<WorksheetCell> cellsWithInvalidValueCircles = _worksheet.CellsWithInvalidValueCircles;
                    for (int i = 0, count = cellsWithInvalidValueCircles.Count; i < count; i++)
                    {
                        WorksheetCell cell = cellsWithInvalidValueCircles[i];
                        // Only cells inside the visible region are marked, so the position lookups
                        // below return visible positions. The +1 then shifts them into the padded
                        // grid.
                        if (paneRegionAddress.Contains(cell.RowIndex, cell.ColumnIndexInternal))
                        {
                            int rowIndex = pane.RowScrollRegion.GetItemPositionIndexFromActualIndex(cell.RowIndex);
                            int colIndex = pane.ColumnScrollRegion.GetItemPositionIndexFromActualIndex(cell.ColumnIndex);
                            invalidCellArray[rowIndex + 1, colIndex + 1] = true;
                        }
                    }
                    // no need to initialize shapes - since we have to recalculate the shapes collection in full 
                    // for the view we might as well just recalculate each shape's render data within our loop below

                    for (int i = 0; i < IElementCount; i++)
                    {
                        int actualRowIndex = rowIndices[i];
                        if (actualRowIndex < 0)
                        {
                            continue;
                        }

                        WorksheetRow row = _worksheet.Rows.GetIfCreated(actualRowIndex);

                        // test for rows with custom cells within the associated merged cells
                        if (row == null && !_worksheet.HasCellOwnedAssociatedMergedCellsRegions)
                        {
                            continue;
                        }

                        WorksheetCellBlock.CellValue value;
                        WorksheetCellBlock.DataType dataType;
                        for (int j = 0; j < JElementCount; j++)
                        {
                            short actualColIndex = colIndices[j];
                            // Neighbour slots with no column are skipped, as are slots already
                            // filled by a merged cell from an earlier row or column.
                            if (actualColIndex < 0 || cellValueArray[i, j] != null)
                            {
                                continue;
                            }

                            // find if there is a merged cell for the given cell
                            SpreadsheetCellValueInfo spreadsheetCellValueInfo = this.GetMergedCellInfo(actualRowIndex, actualColIndex);
                            // Merged path: the value is read from RowWithValue at
                            // ColumnIndexForValue, which may lie outside this slot. A formula cell
                            // is recorded at the merged cell's start row and value column. A
                            // hyperlink already in this slot from the collection takes precedence
                            // over a formula hyperlink.
                            if (spreadsheetCellValueInfo != null)
                            {
                                WorksheetHyperlink mergedCellHyperlink = hyperlinkArray[i, j];
                                short valueColIndex = spreadsheetCellValueInfo.ColumnIndexForValue;
                                cellBlock = spreadsheetCellValueInfo.RowWithValue.TryGetCellBlock(valueColIndex);
                                if (cellBlock != null && cellBlock.DoesCellHaveValue(valueColIndex, out dataType, out value) && cellBlock.DoesCellUseCalculations(dataType, value))
                                {
                                    _cellsInViewWithCalculations.Add(new SpreadsheetCell(spreadsheetCellValueInfo.StartRowIndex, valueColIndex));

                                    // determine if the cell has a hyperlink
                                    if (mergedCellHyperlink == null)
                                    {
                                        mergedCellHyperlink = spreadsheetCellValueInfo.RowWithValue.GetCellFormulaHyperlink(valueColIndex);
                                    }
                                }

                                // Formatter info is refreshed with the visited state of whichever
                                // hyperlink was chosen. The helper is given the value null when
                                // neither source supplied one.
                                this.VerifyFormatterInfo(spreadsheetCellValueInfo, this.GetHasVisitedHyperlink(mergedCellHyperlink));

                                // find the visible extent of the merged cell
                                int mergedEndJ = j + 1;
                                while (mergedEndJ < JElementCount && colIndices[mergedEndJ] <= spreadsheetCellValueInfo.EndColumnIndex && colIndices[mergedEndJ] >= 0)
                                {
                                    mergedEndJ++;
                                }

                                int mergedEndI = i + 1;
                                while (mergedEndI < IElementCount && rowIndices[mergedEndI] <= spreadsheetCellValueInfo.EndRowIndex && rowIndices[mergedEndI] >= 0)
                                {
                                    mergedEndI++;
                                }

                                // put the merged cell info reference in each of its visible indices
                                for (int mi = i; mi < mergedEndI; mi++)
                                {
                                    for (int mj = j; mj < mergedEndJ; mj++)
                                    {
                                        cellValueArray[mi, mj] = spreadsheetCellValueInfo;
                                    }
                                }

                                // The merged cell's hyperlink fills only empty slots, so
                                // collection hyperlinks already placed there are kept.
                                if (mergedCellHyperlink != null)
                                {
                                    for (int mi = i; mi < mergedEndI; mi++)
                                    {
                                        for (int mj = j; mj < mergedEndJ; mj++)
                                        {
                                            if (hyperlinkArray[mi, mj] == null)
                                            {
                                                hyperlinkArray[mi, mj] = mergedCellHyperlink;
                                            }
                                        }
                                    }
                                }

                                // Setting j to mergedEndJ - 1 lets the loop increment resume at
                                // the first column after the merged cell.
                                if (mergedEndJ < JElementCount)
                                {
                                    // continue with the cell after the merged cell
                                    j = mergedEndJ - 1;
                                }
                                else
                                {
                                    // When the merged cell starts at slot 0 and reaches the last
                                    // slot, the rows it spans are already complete. The outer loop
                                    // then resumes at mergedEndI. Setting j to JElementCount ends
                                    // the column loop in either case.
                                    if (j == 0)
                                    {
                                        // the merged cell covers the whole row so skip the rows it spans
                                        i = mergedEndI - 1;
                                    }

                                    j = JElementCount;
                                }
                            }
                            else if (row != null && i > 0 && i <= rpCount)
                            {
                                cellBlock = row.TryGetCellBlock(actualColIndex);
                                if (cellBlock != null && cellBlock.DoesCellHaveValue(actualColIndex, out dataType, out value))
                                {
                                    WorksheetHyperlink hyperlinkInView = null;
                                    if (cellBlock.DoesCellUseCalculations(dataType, value))
                                    {
                                        _cellsInViewWithCalculations.Add(new SpreadsheetCell(actualRowIndex, actualColIndex));

                                        // determine if the cell has a hyperlink
                                        if (hyperlinkArray[i, j] == null)
                                        {
                                            hyperlinkInView = row.GetCellFormulaHyperlink(actualColIndex);
                                        }
                                    }

                                    spreadsheetCellValueInfo = this.GetCellInfo(row, actualColIndex, true, false);
                                    cellValueArray[i, j] = spreadsheetCellValueInfo;
                                    // The visited state comes from the collection hyperlink, or
                                    // else from the formula hyperlink. The formula hyperlink is
                                    // stored only after this call.
                                    this.VerifyFormatterInfo(spreadsheetCellValueInfo, this.GetHasVisitedHyperlink(hyperlinkArray[i, j] ?? hyperlinkInView));

                                    if (hyperlinkInView != null)
                                    {
                                        hyperlinkArray[i, j] = hyperlinkInView;
                                    }
                                }
                            }
                        } // end iterating colIndices
                    } // end iterating rowPositions

                    // perform another loop for cells without values  -- we need to initialize with companion cells (for cell borders)
                    for (int i = 1; i <= rpCount; i++)
                    {
                        WorksheetRow row = _worksheet.Rows.GetIfCreated(rowIndices[i]);

                        if (row == null)
                        {
                            continue;
                        }

                        // The result is written to slot 0 whatever that slot held, and it may be
                        // null.
                        if (cellValueArray[i, 1] == null)
                        {
                            // merged cell check--merged cell uses logical column index
                            cellValueArray[i, 0] = this.GetLeadingOrTrailingValueInfo(true, row, (short)c0Pos.Index);
                        }

                        // The trailing lookup runs only when a column exists after the view.
                        if (cellValueArray[i, cpCount] == null && endCellPos.HasValue)
                        {
                            cellValueArray[i, cpCount + 1] = this.GetLeadingOrTrailingValueInfo(false, row, (short)cnPos.Index);
                        }
                    }

                    // sets up the reference objects
                    for (int i = 1; i <= rpCount; i++)
                    {
                        for (int j = 0; j < JElementCount; j++)
                        {
                            SpreadsheetCellValueInfo spreadsheetCellValueInfo = cellValueArray[i, j];
                            if (spreadsheetCellValueInfo == null)
                            {
                                continue;
                            }

                            if ((j > 0 && cellValueArray[i, j - 1] == spreadsheetCellValueInfo) ||
                                (i > 1 && cellValueArray[i - 1, j] == spreadsheetCellValueInfo))
                            {
                                continue;
                            }

                            cellValuesInternal.Add(spreadsheetCellValueInfo);
                        }
                    }

                    // extended merged cells - we put the info reference in its other respective indices
                    for (int i = 1; i < IElementCount; i++)
                    {
                        // left to right
                        for (int j = 0; j < JElementCount; j++)
                        {
                            // columns
                            SpreadsheetCellValueInfo cellValueInfo = cellValueArray[i, j];

                            if (cellValueInfo == null)
                            {
                                continue;
                            }

                            // Example: the leading column 1 has text running to column 4, the
                            // visible columns are 2..5, and column 3 has its own value. Only slot
                            // 1 (column 2) is filled before the scan stops.
                            if (j == 0)
                            {
                                //reached Leading Cell --> assigning all other cells until you get to a cell with value
                                short endPosition = cellValueInfo.ClipEndColumnIndex ?? cellValueInfo.ValueEndColumnIndex;
                                for (int jj = 1; jj <= cpCount; jj++)
                                {
                                    if ((columnPositions[jj - 1].Index > endPosition) || cellValueArray[i, jj] != null)
                                    {
                                        break;
                                    }

                                    cellValueArray[i, jj] = cellValueInfo;
                                }
                            }
                            else if (j == cpCount + 1)
                            {
                                // if it's the end cell --> need to fill spots to the left until you hit a real cell value (or the start)
                                short startPosition = cellValueInfo.ClipStartColumnIndex ?? cellValueInfo.ValueStartColumnIndex;
                                for (int jj = j - 1; jj > 0; jj--)
                                {
                                    if ((columnPositions[jj - 1].Index < startPosition) || cellValueArray[i, jj] != null)
                                    {
                                        break;
                                    }

                                    cellValueArray[i, jj] = cellValueInfo;
                                }
                            }
                            else // the cell is in the middle
                            {
                                // A middle slot with a null Value does not spread; one with a
                                // value spreads left and then right across empty slots.
                                if (cellValueInfo.Value == null)
                                {
                                    // if value == null sheet cell is pre-init
                                    // do nothing
                                }
                                else
                                {
                                    // going left then right to fill  in gaps
                                    // once we get to a cell with a value or the end of the viewable cells then return
                                    // merged cell goes outside the view so some of these spot need to be filled in with this merged cell
                                    short startColumnIndex = cellValueInfo.ClipStartColumnIndex ?? cellValueInfo.ValueStartColumnIndex;
                                    for (int jj = j - 1; jj > 0; jj--)
                                    {
                                        if (((columnPositions[jj - 1].Index < startColumnIndex)) || cellValueArray[i, jj] != null)
                                        {
                                            break;
                                        }

                                        cellValueArray[i, jj] = cellValueInfo;
                                    }

                                    short endColumnIndex = cellValueInfo.ClipEndColumnIndex ?? cellValueInfo.ValueEndColumnIndex;
                                    for (int jj = j + 1; jj <= cpCount; jj++)
                                    {
                                        if ((columnPositions[jj - 1].Index > endColumnIndex) || cellValueArray[i, jj] != null)
                                        {
                                            break;
                                        }

                                        cellValueArray[i, jj] = cellValueInfo;
                                    }
                                }
                            }
                        }
                    }

                    // initialize cell fills/borders
                    SpreadsheetCellRenderInfoArray cellFillArray = pane.CellFillArray;
                    if (cellFillArray == null)
                    {
                        cellFillArray = new SpreadsheetCellRenderInfoArray(IElementCount, JElementCount);
                    }
                    else
                    {
                        cellFillArray.Initialize(IElementCount, JElementCount);
                    }

                    pane.CellFillArray = cellFillArray;

                    // initialize loop variables
                    WorksheetRow prevRow = null;
                    // Resolved formats are cached per pane, keyed by format data with the given
                    // comparer. Identical formats are then resolved only once during the border
                    // and fill work.
                    Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat> calculatedRenderFormats = new Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat>(WorksheetCellFormatDataEqualityComparer.Instance);
                    for (int i = 0; i < IElementCount; i++)
                    {
                        int actualRowIndex = rowIndices[i];

                        // get the row at the specified index
                        WorksheetRow row = actualRowIndex >= 0 ? _worksheet.Rows.GetIfCreated(actualRowIndex) : null;

                        for (int j = 0; j < JElementCount; j++)
                        {
                            bool skipCell = false;

                            SpreadsheetCellValueInfo cellValue = cellValueArray[i, j];
                            bool isMergedCell = cellValue != null && cellValue.IsMergedCell;
                            short actualColIndex = colIndices[j];

                            // initialize "local" variables
                            SpreadsheetResolvedRenderFormat resolvedRenderFormat = null;
                            if (actualRowIndex >= 0)
                            {
                                // get the cell fill and initialize it to array //
                                if (isMergedCell)
                                {
                                    SpreadsheetCellValueInfo mergedCellInfo = cellValueArray[i, j];
                                    if (i > 0 && mergedCellInfo == cellValueArray[i - 1, j])
                                    {
                                        // get the fill for the cell
                                        cellFillArray.CopyFill(i - 1, j, i, j);
                                        skipCell = true;
                                    }
                                    else if (j > 0 && mergedCellInfo == cellValueArray[i, j - 1])
                                    {
                                        // get the fill for the cell
                                        cellFillArray.CopyFill(i, j - 1, i, j);
                                        skipCell = true;
                                    }
                                    else
                                    {
                                        int mergedCellStartRowIndex = mergedCellInfo.StartRowIndex;
                                        short mergedCellColIndex = mergedCellInfo.ColumnIndexForValue;
                                        // The current row object is reused when the merged cell
                                        // starts on this row, which avoids a second row lookup.
                                        WorksheetRow mergedCellRow = mergedCellStartRowIndex == actualRowIndex ? row : _worksheet.Rows.GetIfCreated(mergedCellStartRowIndex);
                                        WorksheetCellFormatElement mergedCellFormatElement = this.GetCellFormatElementReadOnly(mergedCellRow, mergedCellStartRowIndex, mergedCellColIndex);
                                        resolvedRenderFormat = this.GetResolvedRenderFormat(mergedCellFormatElement, calculatedRenderFormats);
                                    }
                                }

                                // Background and diagonal borders are set only for slots that have
                                // a column and did not copy a fill.
                                if (skipCell == false && actualColIndex >= 0)
                                {
                                    if (resolvedRenderFormat == null)
                                    {
                                        WorksheetCellFormatElement formatElement = this.GetCellFormatElementReadOnly(row, actualRowIndex, actualColIndex);
                                        resolvedRenderFormat = this.GetResolvedRenderFormat(formatElement, calculatedRenderFormats);
                                    }

                                    cellFillArray.SetBackground(i, j, resolvedRenderFormat.Background);

                                    // set the diagonal borders..
                                    CellDiagonalBorder diagonalBorders = resolvedRenderFormat.DiagonalBorders;
                                    if (diagonalBorders != CellDiagonalBorder.None)
                                    {
                                        cellFillArray.SetDiagonalBorders(i, j, diagonalBorders, resolvedRenderFormat.DiagonalBorderStyle, resolvedRenderFormat.DiagonalBorderColor);
                                    }
                                }

                                if (j > 0)
                                {
                                    // we do not need to check for leading and trailing columns since we know
                                    // that no matter what--the first one will not be set and the last one
                                    // will only be set if i==j
                                    if (actualColIndex < 0)
                                    {
                                        WorksheetCellFormatElement mergedCellFormatElement = this.GetCellFormatElementReadOnly(row, actualRowIndex, colIndices[j - 1]);
                                        SpreadsheetResolvedRenderFormat renderFormat = this.GetResolvedRenderFormat(mergedCellFormatElement, calculatedRenderFormats);

                                        cellFillArray.SetLeftBorder(i, j, renderFormat.RightBorderStyle, renderFormat.RightBorderColor);
                                    }
                                    else
                                    {
                                        // for merged cells we only want to initialize the left border if the first logical column index is also the same
                                        // for normal cells we only want to do this if the previous cell is different
                                        if (!isMergedCell || actualColIndex == cellValue.StartColumnIndex)
                                        {
                                            if (cellValue == null || cellValue != cellValueArray[i, j - 1])
                                            {
                                                this.UpdateLeftBorder(cellFillArray, i, j, row, actualRowIndex, colIndices[j - 1], row, actualRowIndex, actualColIndex, calculatedRenderFormats);
                                            }
                                        }
                                    }
                                }

                                // Top borders follow the same rule by row. prevRow is whatever row
                                // object the previous iteration used, which may be null.
                                if (i > 0 && ((!isMergedCell || actualRowIndex == cellValue.StartRowIndex) && colIndices[j] >= 0))
                                {
                                    // for merged cells we only want to initialize the top border if the first logical row index is also the same
                                    // for normal cells we only want to do this if the previous row is different
                                    UpdateTopBorder(cellFillArray, i, j, row, actualRowIndex, colIndices[j], prevRow, rowIndices[i - 1], colIndices[j], calculatedRenderFormats);
                                }
                            }
                            else
                            {
                                // A slot with no row and i > 0 is the trailing neighbour row. It
                                // takes the previous row's bottom border as its top border.
                                if (i > 0 && actualColIndex >= 0)
                                {
                                    WorksheetCellFormatElement mergedCellFormatElement = this.GetCellFormatElementReadOnly(prevRow, rowIndices[i - 1], actualColIndex);
                                    SpreadsheetResolvedRenderFormat renderFormat = this.GetResolvedRenderFormat(mergedCellFormatElement, calculatedRenderFormats);

                                    cellFillArray.SetTopBorder(i, j, renderFormat.BottomBorderStyle, renderFormat.BottomBorderColor);
                                }
                            }
                        }

                        prevRow = row;
                    }

                    // Clean up / finalize the box borders
                    for (int i = 1; i < IElementCount; i++)
                    {
                        if (rowIndices[i] == 0)
                        {
                            continue; // skip the first row of the worksheet
                        }

                        for (int j = 1; j < JElementCount; j++)
                        {
                            if (colIndices[j] == 0)
                            {
                                continue;
                            }

                            CellBorderLineStyle leftBorderStyle = cellFillArray[i, j].LeftBorderStyle;
                            CellBorderLineStyle leftBorderStyleNext = cellFillArray[i - 1, j].LeftBorderStyle;
                            CellBorderLineStyle topBorderStyle = cellFillArray[i, j - 1].TopBorderStyle;
                            CellBorderLineStyle topBorderStyleNext = cellFillArray[i, j].TopBorderStyle;

                            bool isHorizontal;
                            bool adjustFirst;

                            // all are the same
                            if (leftBorderStyle == leftBorderStyleNext && topBorderStyle == topBorderStyleNext && leftBorderStyleNext == topBorderStyle)
                            {
                                if (leftBorderStyle == CellBorderLineStyle.None)
                                {
                                    continue; // nothing to adjust
                                }

                                isHorizontal = adjustFirst = true;
                            }
                            else
                            {
                                int countDouble = 0;
                                if (leftBorderStyle == CellBorderLineStyle.Double)
                                {
                                    countDouble++;
                                }

                                if (topBorderStyle == CellBorderLineStyle.Double)
                                {
                                    countDouble++;
                                }

                                if (topBorderStyleNext == CellBorderLineStyle.Double)
                                {
                                    countDouble++;
                                }

                                if (leftBorderStyleNext == CellBorderLineStyle.Double)
                                {
                                    countDouble++;
                                }

                                // With several doubles, the first in this order decides: left
                                // horizontal, upper vertical, lower vertical, then right
                                // horizontal. adjustFirst is true for the left or upper segment
                                // throughout.
                                if (countDouble > 1)
                                {
                                    if (topBorderStyle == CellBorderLineStyle.Double)
                                    {
                                        adjustFirst = isHorizontal = true; // provided there is a corresponding double on right
                                    }
                                    else if (leftBorderStyleNext == CellBorderLineStyle.Double)
                                    {
                                        isHorizontal = false;
                                        adjustFirst = true;
                                    }
                                    else if (leftBorderStyle == CellBorderLineStyle.Double)
                                    {
                                        adjustFirst = isHorizontal = false;
                                    }
                                    else
                                    {
                                        adjustFirst = false;
                                        isHorizontal = true;
                                    }
                                }
                                else if (countDouble == 1)
                                {
                                    // A single vertical double wins only when both horizontal
                                    // segments are None. Otherwise the horizontal side wins, with
                                    // the heavier segment chosen and ties going to the left one.
                                    if (leftBorderStyle == CellBorderLineStyle.Double || leftBorderStyleNext == CellBorderLineStyle.Double)
                                    {
                                        if (topBorderStyle == CellBorderLineStyle.None && topBorderStyleNext == CellBorderLineStyle.None)
                                        {
                                            isHorizontal = false;
                                            adjustFirst = leftBorderStyle == CellBorderLineStyle.None || leftBorderStyleNext != CellBorderLineStyle.None;
                                        }
                                        else
                                        {
                                            int weightTop = SpreadsheetUtilities.GetBorderWeight(topBorderStyle);
                                            int weightTopNext = SpreadsheetUtilities.GetBorderWeight(topBorderStyleNext);
                                            isHorizontal = true;
                                            adjustFirst = weightTop >= weightTopNext;
                                        }
                                    }
                                    else
                                    {
                                        // A single horizontal double mirrors that: it wins only
                                        // when both vertical segments are None, and otherwise the
                                        // heavier vertical wins, with ties going to the upper one.
                                        if (leftBorderStyle == CellBorderLineStyle.None && leftBorderStyleNext == CellBorderLineStyle.None)
                                        {
                                            isHorizontal = true;
                                            adjustFirst = topBorderStyleNext == CellBorderLineStyle.None || topBorderStyle != CellBorderLineStyle.None;
                                        }
                                        else
                                        {
                                            int weightLeftNext = SpreadsheetUtilities.GetBorderWeight(leftBorderStyleNext);
                                            int weightLeft = SpreadsheetUtilities.GetBorderWeight(leftBorderStyle);
                                            isHorizontal = false;
                                            adjustFirst = weightLeftNext >= weightLeft;
                                        }
                                    }
                                }
                                else
                                {
                                    int weightTop = SpreadsheetUtilities.GetBorderWeight(topBorderStyle);
                                    int weightTopNext = SpreadsheetUtilities.GetBorderWeight(topBorderStyleNext);
                                    int weightLeftNext = SpreadsheetUtilities.GetBorderWeight(leftBorderStyleNext);
                                    int weightLeft = SpreadsheetUtilities.GetBorderWeight(leftBorderStyle);

                                    // With no doubles, the heavier horizontal and the heavier
                                    // vertical are compared, and horizontal wins ties. Example:
                                    // left top weight 2, right top 1, upper left 1, lower left 2
                                    // give horizontal, using the left segment.
                                    bool isHorizFirst = weightTop >= weightTopNext;
                                    bool isHorizSecond = weightLeftNext >= weightLeft;

                                    isHorizontal = (isHorizFirst ? weightTop : weightTopNext) >= (isHorizSecond ? weightLeftNext : weightLeft);
                                    adjustFirst = isHorizontal ? isHorizFirst : isHorizSecond;
                                }
                            }

                            if (isHorizontal)
                            {
                                this.AdjustBorderForLeftRight(adjustFirst, cellFillArray, i, j);
                            }
                            else
                            {
                                this.AdjustBorderForTopBottom(adjustFirst, cellFillArray, i, j);
                            }
                        }
                    }

                    // initialize shapes
                    ObservableCollectionExtended<SpreadsheetShape> shapes = pane.ShapesInternal;
                    // Existing render objects are mapped by their worksheet shape so the shapes
                    // still in view keep their instances. When a redraw was requested, every one
                    // gets its DrawVersion raised first. Shapes that are not added again below are
                    // dropped by the Clear.
                    Dictionary<WorksheetShape, SpreadsheetShape> shapesRenderDataMap = new Dictionary<WorksheetShape, SpreadsheetShape>();
                    shapes.BeginUpdate();
                    foreach (SpreadsheetShape shape in shapes)
                    {
                        shapesRenderDataMap[shape.Shape] = shape;

                        if (redrawShapes)
                        {
                            shape.DrawVersion++;
                        }
                    }

                    shapes.Clear();
                    if (!hideObjects && _worksheet.Shapes.Count > 0)
                    {
                        // The view bounds are widened by 30 on each side. Row offsets are used as
                        // they are, while column offsets are converted with
                        // WorksheetColumnWidthUnit.Twip.
                        double topBottomBorders = 30; // account for both bottom worksheet borders and top worksheet borders
                        double topBorder = rowPositions[0].Offset - topBottomBorders;
                        double bottomBorder = rnPos.End + topBottomBorders;

                        double leftRightBorders = 30; // account for both left cell borders and right cell borders
                        double leftBorder = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)columnPositions[0].Offset, WorksheetColumnWidthUnit.Twip, false) - leftRightBorders;
                        double rightBorder = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)cnPos.End, WorksheetColumnWidthUnit.Twip, false) + leftRightBorders;
                        foreach (WorksheetShape newShape in _worksheet.Shapes)
                        {
                            if (!SpreadsheetUtilities.CanRenderShape(newShape))
                            {
                                continue;
                            }

                            // Note: above we make the calculation taking the specified rowBorders and colBorders into account, 
                            // however below we're not going to put that into our calculation..
                            double outlineOverflow = SpreadsheetUtilities.GetShapeOutlineOverflowInTwips(newShape);
                            // Shape bounds come from the anchor cells plus the anchor position
                            // inside each cell. They are widened by the outline overflow, in
                            // twips.
                            double newShapeMinX = GetShapeColumnPosition(newShape.TopLeftCornerCellInternal.ColumnIndex, newShape.TopLeftCornerPosition.X) - outlineOverflow;
                            double newShapeMaxX = GetShapeColumnPosition(newShape.BottomRightCornerCellInternal.ColumnIndex, newShape.BottomRightCornerPosition.X) + outlineOverflow;
                            double newShapeMinY = GetShapeRowPosition(newShape.TopLeftCornerCellInternal.RowIndex, newShape.TopLeftCornerPosition.Y) - outlineOverflow;
                            double newShapeMaxY = GetShapeRowPosition(newShape.BottomRightCornerCellInternal.RowIndex, newShape.BottomRightCornerPosition.Y) + outlineOverflow;

                            // The shape is within range and located in a visible cell
                            SpreadsheetShape spreadsheetShape;
                            // check rotation
                            if (newShape.Rotation % 90 != 0)
                            {
                                // since we're dealing with specific values like weird angles, a shape can be rotated 90 degrees and be oriented 
                                // differently than another thats needs to be rotated 90 but is labeled a 360 degree shape
                                bool swapWidthHeight = Utilities.IsRotatedShapeAngle((float)newShape.Rotation);

                                _rotationHelper.Initialize(newShapeMinX, newShapeMinY, newShapeMaxX, newShapeMaxY, newShape.Rotation, swapWidthHeight);
                                if (_rotationHelper.IsOutOfView(leftBorder, topBorder, rightBorder, bottomBorder))
                                {
                                    continue; // The shape is out of range and not in a visible cell
                                }
                            }
                            else
                            {
                                // A shape is skipped only when it lies wholly left, right, above
                                // or below the widened view.
                                if ((newShapeMaxX < leftBorder || newShapeMinX > rightBorder) || (newShapeMaxY < topBorder || newShapeMinY > bottomBorder))
                                {
                                    continue; // The shape is out of range and not in a visible cell
                                }
                            }

                            // Reusing the earlier object keeps its state, including a raised
                            // DrawVersion. A new object is created only for shapes not shown
                            // before.
                            if (!shapesRenderDataMap.TryGetValue(newShape, out spreadsheetShape))
                            {
                                spreadsheetShape = new SpreadsheetShape(newShape);
                            }

                            shapes.Add(spreadsheetShape);
                        }
                    }

                    shapes.EndUpdate();
                }

                // set panes
                pane.CellValueArray = cellValueArray;
                pane.HyperlinkArray = hyperlinkArray;
                pane.InvalidCellArray = invalidCellArray;
                cellValuesInternal.EndUpdate();
                pane.GridlinePen = _gridlinePen;
                pane.Background = _backgroundBrush;
            }
        }
        /// <summary>
        /// Used, scroll and max range sizes are recomputed only when the change flag is set. The
        /// flag is cleared before they are computed.
        /// </summary>
        private void VerifyRangeSizes()
        {
            this.VerifyUsedRange();
            if (this.GetFlag(InternalFlags.HasRangeSizesChanged))
            {
                this.SetFlag(InternalFlags.HasRangeSizesChanged, false);

                _usedRangeSize = this.GetRangeSize(_usedRangeAddress);
                _scrollRangeSize = this.GetRangeSize(_scrollRangeAddress);
                _maxRangeSize = this.GetRangeSize(_maxRangeAddress);
            }
        }
        /// <summary>
        /// Range sizes are refreshed first because both scroll setups read _usedRangeSize. The
        /// earlier IsInitializingScrollInfo value is saved and restored in finally, so a nested
        /// call keeps the outer state. SkipNextScrollSnapshot is always cleared, even when setup
        /// throws.
        /// </summary>
        private void VerifyScrollExtents()
        {
            VerifyRangeSizes();
            bool initializingScrollInfo = this.GetFlag(InternalFlags.IsInitializingScrollInfo);
            SetFlag(InternalFlags.IsInitializingScrollInfo, true);
            try
            {
                // The column viewport is the available width plus the row header area. The call
                // also outputs the first unfrozen column index.
                this.InitializeScrollInfo(
                    Columns,
                    _usedRangeSize.Width,
                    _worksheet.DefaultColumnWidth,
                    this._worksheet.GetColumnPosition,
                    this.GetColumnPositionFromOffset,
                    this.GetItemPosUnitFromColumnPixels,
                    _worksheet.Workbook.MaxColumnCount,
                    _availableSize.Width + RowHeaderAreaExtent,
                    out _firstUnfrozenColumnIndex);

                // Rows mirror columns but use the worksheet's row lookups. The viewport is the
                // available height plus the column header area.
                this.InitializeScrollInfo(
                    Rows,
                    _usedRangeSize.Height,
                    _worksheet.DefaultRowHeight,
                    this._worksheet.GetRowPosition,
                    this._worksheet.GetRowPositionFromOffset,
                    this.GetItemPosUnitFromRowPixels,
                    _worksheet.Workbook.MaxRowCount,
                    _availableSize.Height + ColumnHeaderAreaExtent,
                    out _firstUnfrozenRowIndex);
            }
            finally
            {
                this.SetFlag(InternalFlags.IsInitializingScrollInfo, initializingScrollInfo);
                this.SetFlag(InternalFlags.SkipNextScrollSnapshot, false);
            }
        }
        /// <summary>
        /// Without a workbook the method returns and leaves both properties unchanged. Otherwise
        /// the two properties are updated on every call, but region scroll bars change only while
        /// HasScrollBarChanged is set. That flag is cleared here, and each region is set to Auto or
        /// Collapsed.
        /// </summary>
        private void VerifyScrollBarVisibility()
        {
            Workbook workbook = _worksheet.Workbook;
            if (workbook == null)
            {
                return;
            }

            ScrollBars scrollBars = workbook.WindowOptions.ScrollBars;
            this.HasHorizontalScrollBar = IsScrollBarVisible(scrollBars, false);
            this.HasVerticalScrollBar = IsScrollBarVisible(scrollBars, true);

            if (this.GetFlag(InternalFlags.HasScrollBarChanged))
            {
                this.SetFlag(InternalFlags.HasScrollBarChanged, false);

                var horizontalVisibility = this.HasHorizontalScrollBar
                    ? Synetors.Controls.Primitives.ScrollInfoBarVisibility.Auto
                    : Synetors.Controls.Primitives.ScrollInfoBarVisibility.Collapsed;
                var verticalVisibility = this.HasVerticalScrollBar
                    ? Synetors.Controls.Primitives.ScrollInfoBarVisibility.Auto
                    : Synetors.Controls.Primitives.ScrollInfoBarVisibility.Collapsed;
                foreach (SpreadsheetColumnScrollRegion columnRegion in this.Columns)
                {
                    columnRegion.ScrollInfo.ScrollBarVisibility = horizontalVisibility;
                }

                foreach (SpreadsheetRowScrollRegion rowRegion in this.Rows)
                {
                    rowRegion.ScrollInfo.ScrollBarVisibility = verticalVisibility;
                }
            }
        }
        /// <summary>
        /// Negative offsets are clamped to 0, and the item at the offset is found after midpoint
        /// rounding. Pixel scrolling starts at that item and keeps the part already scrolled past
        /// as a pixel extent. Item scrolling snaps to the nearer item edge. Example: an item at
        /// 1000 with extent 300 gives its own index for 1100, and the next index for 1200, capped
        /// at maxIndex - 1. The clamped offset is returned, not the snapped one.
        /// </summary>
        private double VerifyScrollRange(SpreadsheetScrollRegion item, double newOffset, int maxIndex, Func<long, WorksheetItemPosition> getPosition)
        {
            if (newOffset < 0)
            {
                newOffset = 0;
            }

            // The lookup rounds the offset, while the pixel remainder below truncates it.
            WorksheetItemPosition pos = getPosition((long)MathUtilities.MidpointRoundingAwayFromZero(newOffset));
            int startIndex;
            double startIndexOutOfViewExtent;
            if (item.ScrollInfo.UsePixelLevelScrolling)
            {
                startIndex = pos.Index;
                startIndexOutOfViewExtent = item.ConvertItemUnitsToPixels((long)newOffset - pos.Offset);
            }
            else
            {
                startIndex = (int)Math.Min(newOffset < pos.Offset + (pos.Extent / 2) ? pos.Index : pos.Index + 1L, (long)maxIndex - 1L);
                startIndexOutOfViewExtent = 0;
            }

            item.StartIndex = startIndex;
            item.StartIndexOutOfViewExtent = startIndexOutOfViewExtent;
            // Marks layout dirty so the new start index is applied on the next layout pass.
            IsLayoutDirty = true;
            return newOffset;
        }
        /// <summary>
        /// Column version of VerifyScrollRange: it caps at the workbook's column count and uses the
        /// manager's column position lookup.
        /// </summary>
        private double VerifyColumnScrollRange(SpreadsheetScrollRegion item, double newOffset)
        {
            return this.VerifyScrollRange(item, newOffset, _worksheet.Workbook.MaxColumnCount, this.GetColumnPositionFromOffset);
        }
    }
}
