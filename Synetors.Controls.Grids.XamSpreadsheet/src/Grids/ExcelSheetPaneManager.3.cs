/*
 * Carries out the pane manager's layout, pane lookup, selection navigation and structural edits
 * for a worksheet shown in split or frozen panes. Panes are held in one row-major list with
 * Rows.Count × Columns.Count entries, and the row and column scroll regions map pixel offsets to
 * item indexes. The editing commands read the active pane's selection and check protection on
 * every selected tab through _tabManager. They report refusals through _onPrompt and then apply
 * the change to each selected tab's worksheet. Measure rebuilds the scroll regions only when the
 * size changes or the layout is marked dirty, and page navigation calls ScrollPage and then
 * Measure before it picks the new active cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors.Controls.Grids.Primitives;
using System.Collections;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region Internal

        /// <summary>
        /// Turns a splitter drop position into a pane size in twips, snapped to the nearest item
        /// boundary. It returns 0 when no split should be made: the offset is at or beyond either
        /// end, there are fewer than two scroll regions, or the snapped boundary is under one pixel
        /// or past the available extent. Example: at ZoomLevel 2 a drop at 150 gives 75 unzoomed.
        /// If the item there has boundaries 60 (true) and 80 (false), 75 is past the midpoint 70,
        /// so 80 is used. 80 × 2 = 160 pixels plus the header extent is then converted.
        /// </summary>
        internal int GetPaneExtentForSplitterDrop(
          bool isRow,
          double relativeOffset,
          double maxAvailableExtent,
          double headerExtent)
        {
            if (relativeOffset <= 0.0 || relativeOffset >= maxAvailableExtent)
              return 0;
            IList<SpreadsheetScrollRegion> spreadsheetScrollRegionList = (IList<SpreadsheetScrollRegion>) (isRow ? this.RowItems : this.ColumnItems);
            if (spreadsheetScrollRegionList.Count < 2)
              return 0;
            // Item offsets are in unzoomed pixels, so the zoom is divided out here and multiplied
            // back in below.
            double num1 = relativeOffset / this.ZoomLevel;
            SpreadsheetScrollRegion spreadsheetScrollRegion = spreadsheetScrollRegionList[0];
            WorksheetItemPosition itemFromRelativeOffset = spreadsheetScrollRegion.GetItemFromRelativeOffset(num1);
            double relativeOffset1 = spreadsheetScrollRegion.GetRelativeOffset(itemFromRelativeOffset, true);
            double relativeOffset2 = spreadsheetScrollRegion.GetRelativeOffset(itemFromRelativeOffset, false);
            // Picks the boundary on whichever side of the item's midpoint the drop landed, so a
            // split never cuts through an item.
            double num2 = num1 > relativeOffset1 + (relativeOffset2 - relativeOffset1) / 2.0 ? relativeOffset2 : relativeOffset1;
            if (num2 < 1.0 || num2 * this.ZoomLevel >= maxAvailableExtent)
              return 0;
            // The header extent is added back because the offset was measured from the end of the
            // headers, while the stored value includes them.
            double convert = num2 * this.ZoomLevel + headerExtent;
            return SpreadsheetUtilities.ConvertLogicalPixelsToTwips(convert);
        }

        /// <summary>
        /// Panes are stored row-major. With 2 pane columns, pane (1, 0) is at index 1 × 2 + 0 = 2.
        /// </summary>
        internal SpreadsheetPane GetPane(int row, int column)
        {
            int num = row * this.Columns.Count + column;
            if (num < 0 || num >= this.Panes.Count)
              throw new ArgumentOutOfRangeException();
            return this.Panes[num];
        }

        /// <summary>
        /// Without frozen panes this returns the active pane, which may be null. With frozen panes
        /// it starts at the last (bottom-right, scrollable) pane. It moves up one pane row when the
        /// cell lies in the frozen top rows and left one pane when it lies in the frozen left
        /// columns. Example: with 2×2 panes and a cell inside both frozen areas, 3 − 2 − 1 = 0, the
        /// top-left pane.
        /// </summary>
        internal SpreadsheetPane GetPaneForCell(SpreadsheetCell cell)
        {
            SpreadsheetPane source1 = this.ActivePane;
            if (source1 != null && this.HasFrozenPanes)
            {
                int num = this.Rows.Count * this.Columns.Count - 1;
                if (this.Rows.Count > 1 && this.Rows[0].IsFrozen && (int)this.Rows[0].EndIndex >= cell.Row)
                  num -= this.Columns.Count;
                if (this.Columns.Count > 1 && this.Columns[0].IsFrozen && (int)this.Columns[0].EndIndex >= cell.Column)
                  --num;
                source1 = this.Panes[num];
            }
            return source1;
        }

        /// <summary>
        /// Walks the range backwards, right to left and then bottom to top, and returns the cell
        /// before startingCell. It skips hidden rows and hidden column blocks and treats each
        /// merged region as one stop at its anchor cell. The result is null when nothing earlier
        /// remains. When startingCell is null or outside the range, the search starts at the
        /// range's bottom-right cell, so that cell itself can be returned.
        /// </summary>
        internal SpreadsheetCell? GetPreviousCellInRange(
          SpreadsheetCellRange range,
          SpreadsheetCell? startingCell)
        {
            int num;
            int column;
            if (startingCell.HasValue && range.Contains(startingCell.Value))
            {
                SpreadsheetCell spreadsheetCell = startingCell.Value;
                num = spreadsheetCell.Row;
                // Starts just left of the whole merged region that holds the starting cell, so the
                // search cannot land back inside that same region.
                column = this.GetCellRange(num, startingCell.Value.Column).FirstColumn - 1;
            }
            else
            {
                num = range.LastRow;
                column = range.LastColumn;
            }
            while (num >= range.FirstRow)
            {
                // Once the row is exhausted, the walk wraps to the last column of the row above,
                // or stops at the first row.
                if (column < range.FirstColumn)
                {
                    if (num > range.FirstRow)
                    {
                        --num;
                        column = range.LastColumn;
                    }
                    else
                        break;
                }
                else if (this._worksheet.IsRowHidden(num))
                    --num;
                else
                {
                    WorksheetColumnBlock block = this._worksheet.GetColumnBlock((short)column);
                    if (block.Hidden)
                        column = block.FirstColumnIndex - 1;
                    else
                    {
                        SpreadsheetCellRange cellRange = this.GetCellRange(num, column);
                        SpreadsheetCell spreadsheetCell = cellRange.UpperLeft;
                        // A merged region is represented by its first visible cell when it has
                        // one, and by its upper-left cell otherwise.
                        if (!cellRange.IsSingleCell)
                        {
                            SpreadsheetCell? firstVisibleCell = this.GetFirstVisibleCell(cellRange);
                            if (firstVisibleCell.HasValue)
                                spreadsheetCell = firstVisibleCell.Value;
                        }
                        // A cell is returned only when the scan sits exactly on the region's
                        // representative cell.
                        if (spreadsheetCell.Column == column && spreadsheetCell.Row == num)
                            return new SpreadsheetCell?(spreadsheetCell);
                        // If the representative is in this row, the next pass jumps to its column
                        // and returns it. Otherwise the region's anchor is in another row, so the
                        // whole region is skipped to the left.
                        if (spreadsheetCell.Row == num)
                            column = spreadsheetCell.Column;
                        else
                            column = cellRange.FirstColumn - 1;
                    }
                }
            }
            return new SpreadsheetCell?();
        }

        /// <summary>
        /// Scans left from the column before startingCol, skipping whole hidden column blocks. It
        /// returns null when every column to the left is hidden, or when startingCol is 0.
        /// </summary>
        internal int? GetPreviousVisibleColumn(int startingCol)
        {
            int firstColumnIndex = startingCol - 1;
            while (firstColumnIndex >= 0)
            {
                WorksheetColumnBlock block = this._worksheet.GetColumnBlock((short)firstColumnIndex);
                if (!block.Hidden)
                    return new int?(firstColumnIndex);
                firstColumnIndex = block.FirstColumnIndex - 1;
            }
            return new int?();
        }

        /// <summary>
        /// Returns the nearest unhidden row above startingRow, or null. When rows are hidden by
        /// default, only the rows that exist in the Rows collection between 0 and startingRow − 1
        /// are examined, instead of testing every index. It returns the first unhidden one that
        /// GetItemsInRange yields.
        /// </summary>
        internal int? GetPreviousVisibleRow(int startingRow)
        {
            if (this._worksheet.DefaultRowHidden && startingRow > 0)
            {
                foreach (WorksheetRow itemsInRange in ((WorksheetItemCollection<WorksheetRow>)this._worksheet.Rows).GetItemsInRange(0, startingRow - 1, false))
                {
                    if (!itemsInRange.Hidden)
                        return new int?(itemsInRange.Index);
                }
            }
            else
            {
                for (int index = startingRow - 1; index >= 0; --index)
                {
                    if (!this._worksheet.IsRowHidden(index))
                        return new int?(index);
                }
            }
            return new int?();
        }

        /// <summary>
        /// Returns a three-way answer for whether a protected feature is allowed. It gives true
        /// when the feature is allowed on every selected tab and false when it is denied on all of
        /// them. It gives null when the tabs disagree. A sheet allows the feature when it is
        /// unprotected or when every bit of protectionProperty is set in AllowedFeatures.
        /// </summary>
        internal bool? GetSelectedTabProtectionState(
          WorksheetProtectionType protectionProperty)
        {
            bool flag = !this._worksheet.IsProtected || (this._worksheet.Protection.AllowedFeatures & protectionProperty) == protectionProperty;
            if (this._tabManager.SelectedTabs.Count > 1)
            {
                foreach (SpreadsheetTabInfo selectedTab in (IEnumerable<SpreadsheetTabInfo>)this._tabManager.SelectedTabs)
                {
                    Worksheet worksheet = selectedTab.Worksheet;
                    bool flag2 = !worksheet.IsProtected || (worksheet.Protection.AllowedFeatures & protectionProperty) == protectionProperty;
                    if (flag2 != flag)
                        return new bool?();
                }
            }
            return new bool?(flag);
        }

        /// <summary>
        /// Returns the worksheet's used range, limited to _maxRangeAddress and grown so that it
        /// spans at least minRows × minColumns from its first row and column. Values below 1 are
        /// treated as 1. Example: used rows 3..4 with minRows 5 give a last row of max(4, 3 + 5 −
        /// 1) = 7.
        /// </summary>
        internal SpreadsheetCellRange GetUsedRange(
          bool includeShapes = false,
          int minRows = 1,
          int minColumns = 1)
        {
            WorksheetRegionAddress worksheetRegionAddress = this._worksheet.GetUsedRange(this._maxRangeAddress.FirstRow, this._maxRangeAddress.LastRow, (short)this._maxRangeAddress.FirstColumn, (short)this._maxRangeAddress.LastColumn, includeShapes);
            if (minRows < 1)
                minRows = 1;
            if (minColumns < 1)
                minColumns = 1;
            return new SpreadsheetCellRange(worksheetRegionAddress.FirstRowIndex, (int)worksheetRegionAddress.FirstColumnIndex, Math.Max(worksheetRegionAddress.LastRowIndex, worksheetRegionAddress.FirstRowIndex + minRows - 1), Math.Max((int)worksheetRegionAddress.LastColumnIndex, worksheetRegionAddress.FirstColumnIndex + minColumns - 1));
        }

        /// <summary>
        /// Returns true as soon as any table's whole address overlaps any of the regions. It
        /// returns false when the sheet has no tables or the array is empty.
        /// </summary>
        internal static bool IntersectsTable(
          Worksheet worksheet,
          WorksheetRegionAddress[] regions)
        {
            foreach (WorksheetTable table in (IEnumerable<WorksheetTable>)worksheet.Tables)
            {
                foreach (WorksheetRegionAddress region in regions)
                {
                    if (table.WholeTableAddress.IntersectsWith(region))
                        return true;
                }
            }
            return false;
        }

        internal void HideRowsOrColumns(bool hide, bool rows)
        {
            if (rows)
            {
                this.HideRows(hide);
            }
            else
            {
                this.HideColumns(hide);
            }
        }

        /// <summary>
        /// Copies each pane's stored selection from the worksheet display options into the pane's
        /// selection object. Where a pane has no stored selection, it first creates and stores a
        /// default one. Because the default is added to PaneSelections, a later save of the display
        /// options holds a selection for every pane. VerifySelectionInfo runs before the loop so
        /// that the stored selection data is checked before it is read.
        /// </summary>
        internal void InitializePaneSelectionFromWorksheet()
        {
            WorksheetDisplayOptions displayOptions = this._worksheet.DisplayOptions;
            displayOptions.VerifySelectionInfo();
            foreach (SpreadsheetPane panes in (IEnumerable<SpreadsheetPane>)this.Panes)
            {
                // The Value calls below expect GetPaneLocation to return a location for every pane
                // in Panes.
                PaneLocation? paneLocation = this.GetPaneLocation(panes);
                WorksheetPaneSelection selection1 = displayOptions.Selection.GetSelection(paneLocation.Value);
                if (selection1 == null)
                {
                    selection1 = new WorksheetPaneSelection();
                    selection1.Location = paneLocation.Value;
                    selection1.ActiveCellRangesId = 0;
                    // The default selection is the top-left cell currently scrolled into view in
                    // that pane, grown to cover any merged region that contains it.
                    int startIndex = panes.RowScrollRegion.StartIndex;
                    int columnIndex = panes.ColumnScrollRegion.StartIndex;
                    selection1.ActiveCell = new WorksheetCellAddress(startIndex, (short)columnIndex);
                    WorksheetRegionAddress address = new WorksheetRegionAddress(startIndex, startIndex, (short)columnIndex, (short)columnIndex);
                    this._worksheet.ExtendRegionForMergedCells(ref address, (HashSet<WorksheetMergedCellsRegion>)null);
                    selection1.Ranges.Add(address);
                    displayOptions.Selection.PaneSelections.Add(selection1);
                }
                if (panes.Selection.ResetSelection(SpreadsheetUtilities.ToSheetCellRange((IEnumerable<WorksheetRegionAddress>)selection1.Ranges), SpreadsheetUtilities.ToSheetCell(selection1.ActiveCell), selection1.ActiveCellRangesId, false))
                    panes.Selection.VerifyActiveCellResolved();
                // Selection-change notification for the pane is turned back on only after its
                // selection has been loaded.
                panes.SuppressSelectionChanged = false;
            }
        }

        /// <summary>
        /// Inserts blank cells at each selected range. shiftRight true shifts the existing cells
        /// right, false shifts them down, and null lets the selection decide. A selection of whole
        /// rows or whole columns is sent to InsertRows or InsertColumns when shiftRight is null.
        /// When shiftRight conflicts with such a selection (right with whole rows, down with whole
        /// columns), the method does nothing and shows no prompt.
        /// </summary>
        internal void InsertCells(bool? shiftRight)
        {
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            if (spreadsheetPane == null)
                return;
            SpreadsheetSelection selection = spreadsheetPane.Selection;
            if (selection.HasMixedCellSelection)
            {
                // A mixed selection only prompts. There is no return here, but every later step
                // sits in the else branch, so nothing is inserted.
                this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, commandType: new SpreadsheetCommandType?(SpreadsheetCommandType.InsertColumns)));
            }
            else
            {
                if (selection.HasOverlappingRanges)
                {
                    this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, commandType: new SpreadsheetCommandType?(SpreadsheetCommandType.InsertColumns)));
                    return;
                }
                bool? nullable1;
                if (shiftRight.GetValueOrDefault() && shiftRight.HasValue && selection.SelectedRows.Count > 0)
                    return;
                nullable1 = shiftRight;
                if (!nullable1.GetValueOrDefault() && nullable1.HasValue && selection.SelectedColumns.Count > 0)
                    return;
                if (!shiftRight.HasValue)
                {
                    if (selection.SelectedRows.Count > 0)
                    {
                        this.InsertRows();
                        return;
                    }
                    if (selection.SelectedColumns.Count > 0)
                    {
                        this.InsertColumns();
                        return;
                    }
                    // The direction is chosen from the shape of the first range only. Example: 3
                    // rows × 1 column is taller than wide, so the cells shift right. 1 row × 3
                    // columns shifts them down.
                    SpreadsheetCellRange cellRange = selection.CellRanges[0];
                    if (cellRange.Height > cellRange.Width)
                    {
                        shiftRight = new bool?(true);
                    }
                    else
                    {
                        if (cellRange.Width > cellRange.Height)
                        {
                            shiftRight = new bool?(false);
                        }
                        else
                        {
                            // For a square range, the cells shift down if any column of the range
                            // has data below its last row, and shift right otherwise.
                            for (int column = cellRange.FirstColumn; column <= cellRange.LastColumn; ++column)
                            {
                                SpreadsheetCell? cellWithDataInDirection = this.GetCellWithDataInDirection(cellRange.LastRow, column, Direction.Down, new SpreadsheetCellRange?(), false, true);
                                if (cellWithDataInDirection.HasValue)
                                {
                                    shiftRight = new bool?(false);
                                    break;
                                }
                            }
                            if (!shiftRight.HasValue)
                            {
                                shiftRight = new bool?(true);
                            }
                        }
                    }
                }
                bool? nullable2 = this.AreSelectedTabsProtected();
                // AreSelectedTabsProtected returning null (the tabs disagree) is treated the same
                // as protected.
                if (nullable2.GetValueOrDefault() || !nullable2.HasValue)
                {
                    this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                }
                else
                {
                    // The ranges are copied before the loop, so every selected tab receives the
                    // same set of ranges.
                    SpreadsheetCellRange[] array = selection.CellRanges.ToArray<SpreadsheetCellRange>();
                    foreach (SpreadsheetTabInfo selectedTab in (IEnumerable<SpreadsheetTabInfo>)this._tabManager.SelectedTabs)
                    {
                        foreach (SpreadsheetCellRange range in array)
                        {
                            Worksheet worksheet = selectedTab.Worksheet;
                            WorksheetRegionAddress regionAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(range);
                            nullable1 = shiftRight;
                            int num = nullable1.GetValueOrDefault() && nullable1.HasValue ? 1 : 0;
                            worksheet.InsertCells(regionAddress, num != 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts whole columns for every column run in the selection, on every selected tab. A
        /// mixed or overlapping selection is refused with a prompt. The insert also needs the
        /// InsertColumns permission on all selected tabs, so a false or mixed (null) protection
        /// state prompts instead.
        /// </summary>
        internal void InsertColumns()
        {
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            if (spreadsheetPane == null)
                return;
            SpreadsheetSelection selection = spreadsheetPane.Selection;
            if (selection.HasMixedCellSelection)
                this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, commandType: new SpreadsheetCommandType?(SpreadsheetCommandType.InsertColumns)));
            else if (selection.HasOverlappingRanges)
            {
                this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, commandType: new SpreadsheetCommandType?(SpreadsheetCommandType.InsertColumns)));
            }
            else
            {
                bool? protectionState = this.GetSelectedTabProtectionState(WorksheetProtectionType.InsertColumns);
                if (!protectionState.GetValueOrDefault() || !protectionState.HasValue)
                {
                    this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                }
                else
                {
                    // The runs are applied last to first, with End − Start + 1 columns each; a run
                    // 2..4 inserts 3 columns at 2. If AllColumns lists runs left to right, no
                    // insertion then moves the start of a run still waiting to be processed.
                    Range<int>[] array = selection.AllColumns.Reverse<Range<int>>().ToArray<Range<int>>();
                    foreach (SpreadsheetTabInfo selectedTab in (IEnumerable<SpreadsheetTabInfo>)this._tabManager.SelectedTabs)
                    {
                        foreach (Range<int> range in array)
                            selectedTab.Worksheet.Columns.Insert(range.Start, range.End - range.Start + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as InsertColumns, but on the row runs of the selection and with the
        /// InsertRows permission.
        /// </summary>
        internal void InsertRows()
        {
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            if (spreadsheetPane == null)
                return;
            SpreadsheetSelection selection = spreadsheetPane.Selection;
            if (selection.HasMixedCellSelection)
                this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, commandType: new SpreadsheetCommandType?(SpreadsheetCommandType.InsertRows)));
            else if (selection.HasOverlappingRanges)
            {
                this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, commandType: new SpreadsheetCommandType?(SpreadsheetCommandType.InsertRows)));
            }
            else
            {
                bool? protectionState = this.GetSelectedTabProtectionState(WorksheetProtectionType.InsertRows);
                if (!protectionState.GetValueOrDefault() || !protectionState.HasValue)
                {
                    this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                }
                else
                {
                    // The row runs are inserted last to first, each with End − Start + 1 rows.
                    // This keeps the earlier row starts where they are, in the same way as for
                    // columns.
                    Range<int>[] array = selection.AllRows.Reverse<Range<int>>().ToArray<Range<int>>();
                    foreach (SpreadsheetTabInfo selectedTab in (IEnumerable<SpreadsheetTabInfo>)this._tabManager.SelectedTabs)
                    {
                        foreach (Range<int> range in array)
                            selectedTab.Worksheet.Rows.Insert(range.Start, range.End - range.Start + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the dirty flag so that the next Measure call rebuilds the layout even when it is
        /// given the same size.
        /// </summary>
        internal void Invalidate()
        {
            this.IsLayoutDirty = true;
        }

        /// <summary>
        /// Lays out the scroll regions for the given size and returns the size that was actually
        /// used. An empty size becomes 0×0, and an infinite dimension is replaced by the used
        /// range's extent in pixels. The expensive steps run only when the size differs from the
        /// last one or IsLayoutDirty is set. They then clear the flag and store the size that later
        /// calls compare against.
        /// </summary>
        internal Size Measure(Size availableSize)
        {
            // VerifyRangeSizes runs first because _usedRangeSize is read just below to replace
            // infinite dimensions.
            this.VerifyRangeSizes();
            if (availableSize.IsEmpty)
                availableSize = new Size();
            if (double.IsInfinity(availableSize.Height))
                availableSize.Height = this.GetPixelsFromRowItemPosUnits((long)this._usedRangeSize.Height);
            if (double.IsInfinity(availableSize.Width))
                availableSize.Width = this.GetPixelsFromColumnItemPosUnits((long)this._usedRangeSize.Width);
            if (availableSize != this._availableSize || this.IsLayoutDirty)
            {
                // Each axis's scroll cache is thrown away only when that axis's size changed.
                if (availableSize.Width != this._availableSize.Width)
                    this.InvalidateScrollCache(this.Columns);
                if (availableSize.Height != this._availableSize.Height)
                    this.InvalidateScrollCache(this.Rows);
                this.VerifyBeforeMeasure();
                this.VerifyHasCellValueChanged();
                this.IsLayoutDirty = false;
                this._availableSize = availableSize;
                // Columns and rows are measured by the same generic routine. Each axis passes its
                // own position lookup, unit conversions and visible-neighbour helpers, with the
                // highest index being the workbook maximum − 1.
                this.MeasureItems<SpreadsheetColumnScrollRegion, WorksheetColumn>(this.Columns, availableSize.Width, this.SplitterWidth, this._worksheet.Workbook.MaxColumnCount - 1, new Func<int, long, int, IList<WorksheetItemPosition>>(this.GetColumnPositions), new Func<long, double>(this.GetPixelsFromColumnItemPosUnits), new Func<double, long>(this.GetItemPosUnitFromColumnPixels), new Func<int, int?>(this.GetPreviousVisibleColumn), new Func<int, int?>(this.GetNextVisibleColumn));
                this.MeasureItems<SpreadsheetRowScrollRegion, WorksheetRow>(this.Rows, availableSize.Height, this.SplitterHeight, this._worksheet.Workbook.MaxRowCount - 1, new Func<int, long, int, IList<WorksheetItemPosition>>(this._worksheet.GetRowPositions), new Func<long, double>(this.GetPixelsFromRowItemPosUnits), new Func<double, long>(this.GetItemPosUnitFromRowPixels), new Func<int, int?>(this.GetPreviousVisibleRow), new Func<int, int?>(this.GetNextVisibleRow));
                this.VerifyScrollExtents();
                this.VerifyPaneInfo();
                // Every column region is linked to the first row region and every row region to
                // the first column region. The link is made after VerifyPaneInfo has settled the
                // regions.
                foreach (SpreadsheetColumnScrollRegion column in (IEnumerable)this.Columns)
                    column.AdjacentRowColumn = (SpreadsheetScrollRegion)this.Rows[0];
                foreach (SpreadsheetRowScrollRegion row in (IEnumerable)this.Rows)
                    row.AdjacentRowColumn = (SpreadsheetScrollRegion)this.Columns[0];
                this.VerifyActivePane(true);
                this.UpdateExcelScrollOffsets();
            }
            return availableSize;
        }

        /// <summary>
        /// Merges, merges across or unmerges the selected ranges on every selected tab. It first
        /// grows the selection where a tab's MergedCellOperationInfo reports that the selection had
        /// to change. Existing merged regions under the selection are always removed first, so
        /// Unmerge is just that step alone. A merge of overlapping ranges is ignored without a
        /// prompt, and a protected or mixed protection state prompts.
        /// </summary>
        internal void MergeCells(SpreadsheetCellMergeOperation operation)
        {
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            if (spreadsheetPane == null)
                return;
            SpreadsheetSelection selection = spreadsheetPane.Selection;
            SpreadsheetCellMergeOperation cellMergeOperation = operation;
            if ((cellMergeOperation == SpreadsheetCellMergeOperation.Merge || cellMergeOperation == SpreadsheetCellMergeOperation.MergeAcross) && selection.HasOverlappingRanges)
                return;
            bool? protectionState = this.AreSelectedTabsProtected();
            if (protectionState.GetValueOrDefault() || !protectionState.HasValue)
            {
                this._onPrompt((SpreadsheetUserPromptInfo) new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
            }
            else
            {
                ExcelSheetPaneManager.MergedCellOperationInfo[] operationInfoArray = new ExcelSheetPaneManager.MergedCellOperationInfo[this._tabManager.SelectedTabs.Count];
                SpreadsheetCellRange[] rangesToUnion = selection.CellRanges.ToArray<SpreadsheetCellRange>();
                SpreadsheetCellRange[] cellRangeArray1 = selection.CellRanges.ToArray<SpreadsheetCellRange>();
                bool flag1 = false;
                for (int index1 = 0; index1 < operationInfoArray.Length; ++index1)
                {
                    operationInfoArray[index1] = new ExcelSheetPaneManager.MergedCellOperationInfo(this._tabManager.SelectedTabs[index1].Worksheet, rangesToUnion);
                    if (operationInfoArray[index1].HasUpdatedSelection)
                    {
                        flag1 = true;
                        // Each selection range is joined with the range at the same index in
                        // RangesToProcess, so both arrays must line up by index.
                        for (int index2 = 0; index2 < cellRangeArray1.Length; ++index2)
                            cellRangeArray1[index2] = cellRangeArray1[index2].Union(operationInfoArray[index1].RangesToProcess[index2]);
                    }
                }
                if (flag1)
                {
                    selection.ResetSelection(cellRangeArray1, selection.ActiveCell, selection.ActiveCellRangeIndex, false);
                    // After the selection has been grown, a merge is abandoned if CanPerformMerge
                    // rejects it. This happens before any tab is changed.
                    if ((operation == SpreadsheetCellMergeOperation.Merge || operation == SpreadsheetCellMergeOperation.MergeAcross || operation == SpreadsheetCellMergeOperation.MergeAndCenter) && !this.CanPerformMerge())
                        return;
                }
                foreach (ExcelSheetPaneManager.MergedCellOperationInfo operationInfo in operationInfoArray)
                {
                    Worksheet worksheet = operationInfo.Worksheet;
                    WorksheetMergedCellsRegionCollection regionCollection = worksheet.MergedCellsRegions;
                    foreach (WorksheetMergedCellsRegion selectedMergedCellRegion in (IEnumerable<WorksheetMergedCellsRegion>)operationInfo.SelectedMergedCellRegions)
                        regionCollection.Remove(selectedMergedCellRegion);
                    if (operation != SpreadsheetCellMergeOperation.Unmerge)
                    {
                        // The ranges are processed in reverse order of RangesToProcess.
                        IEnumerable<SpreadsheetCellRange> spreadsheetCellRanges = operationInfo.RangesToProcess.Reverse<SpreadsheetCellRange>();
                        switch (operation)
                        {
                            case SpreadsheetCellMergeOperation.Merge:
                                foreach (SpreadsheetCellRange spreadsheetCellRange in spreadsheetCellRanges)
                                {
                                    if (!spreadsheetCellRange.IsSingleCell)
                                        regionCollection.Add(spreadsheetCellRange.FirstRow, spreadsheetCellRange.FirstColumn, spreadsheetCellRange.LastRow, spreadsheetCellRange.LastColumn);
                                }
                                continue;
                            case SpreadsheetCellMergeOperation.MergeAcross:
                                foreach (SpreadsheetCellRange cellRange in spreadsheetCellRanges)
                                {
                                    if (cellRange.FirstColumn != cellRange.LastColumn)
                                    {
                                        // MergeAcross makes one region per row. Example: rows 2..4
                                        // across columns 1..3 become three one-row regions.
                                        // Single-column ranges are skipped.
                                        for (int firstRow = cellRange.FirstRow; firstRow <= cellRange.LastRow; ++firstRow)
                                            regionCollection.Add(firstRow, cellRange.FirstColumn, firstRow, cellRange.LastColumn);
                                    }
                                }
                                continue;
                            case SpreadsheetCellMergeOperation.MergeAndCenter:
                                // This return leaves the whole method, so the remaining tabs and
                                // the active-cell update below are skipped for this tab and all
                                // later tabs.
                                if (operationInfo.SelectedMergedCellRegions.Count > 0)
                                    return;
                                foreach (SpreadsheetCellRange spreadsheetCellRange in spreadsheetCellRanges)
                                {
                                    // A single cell is only centred. A larger range becomes one
                                    // merged region whose format is centred.
                                    if (spreadsheetCellRange.IsSingleCell)
                                        worksheet.Rows[spreadsheetCellRange.FirstRow].GetCellFormat(spreadsheetCellRange.FirstColumn).Alignment = HorizontalCellAlignment.Center;
                                    else
                                        regionCollection.Add(spreadsheetCellRange.FirstRow, spreadsheetCellRange.FirstColumn, spreadsheetCellRange.LastRow, spreadsheetCellRange.LastColumn).CellFormat.Alignment = HorizontalCellAlignment.Center;
                                }
                                continue;
                            default:
                                continue;
                        }
                    }
                }
                if (!flag1)
                    return;
                // When the selection was grown, the active cell is moved to the upper-left of the
                // merged range that now holds it, checked against each tab's worksheet in turn.
                SpreadsheetCell spreadsheetCell = selection.ActiveCell;
                foreach (ExcelSheetPaneManager.MergedCellOperationInfo operationInfo in operationInfoArray)
                {
                    SpreadsheetCellRange cellRange = this.GetCellRange(spreadsheetCell.Row, spreadsheetCell.Column, operationInfo.Worksheet);
                    spreadsheetCell = cellRange.UpperLeft;
                }
                selection.SetActiveCell(spreadsheetCell, new int?());
            }
        }

        /// <summary>
        /// Moves the active cell, or the far edge of the selection when isSelection is set, one
        /// step in the given direction using the given navigation type. When GetAdjacentCell finds
        /// nothing, the start cell is used, so the selection is still rebuilt. Merged cells are
        /// ignored only for plain moves on a sheet that is protected in unlocked-cells-only mode,
        /// and not for EdgeVisibleCellsWithData.
        /// </summary>
        internal void MoveToAdjacentCell(
          Direction direction,
          SpreadsheetCellNavigationType navigationType,
          bool isSelection)
        {
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            SpreadsheetSelection spreadsheetSelection = spreadsheetPane != null ? spreadsheetPane.Selection : (SpreadsheetSelection)null;
            if (spreadsheetSelection == null)
                return;
            SpreadsheetCell activeCell = spreadsheetSelection.ActiveCell;
            SpreadsheetCell cell = activeCell;
            SpreadsheetCellRange cellRange = this.GetCellRange(activeCell.Row, activeCell.Column);
            SpreadsheetCellRange range = spreadsheetSelection.GetActiveCellRange();
            bool ignoreMergedCells = !isSelection && this._worksheet.IsProtected && (this._worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.UnlockedCells && navigationType != SpreadsheetCellNavigationType.EdgeVisibleCellsWithData);
            if (isSelection)
            {
                // The active cell's merged block is stretched across the whole selection on the
                // other axis. It is then grown to cover any merged cells it cuts, so the test
                // below can tell which side of the selection the active cell sits on.
                cellRange = direction == Direction.Left || direction == Direction.Right ? new SpreadsheetCellRange(range.FirstRow, cellRange.FirstColumn, range.LastRow, cellRange.LastColumn) : new SpreadsheetCellRange(cellRange.FirstRow, range.FirstColumn, cellRange.LastRow, range.LastColumn);
                cellRange = this.ExtendRangeForMergedCells(cellRange);
                // For the data-jump navigation types, the cross-axis position stays at the active
                // cell. For the others it moves to the selection edge away from the active cell.
                bool flag = navigationType == SpreadsheetCellNavigationType.EdgeVisibleCellsWithData || navigationType == SpreadsheetCellNavigationType.VisibleCellsWithData;
                int row = flag ? activeCell.Row : (range.FirstRow < activeCell.Row ? range.FirstRow : range.LastRow);
                int column = flag ? activeCell.Column : (range.FirstColumn < activeCell.Column ? range.FirstColumn : range.LastColumn);
                switch (direction)
                {
                    case Direction.Left:
                        // Left from columns 2..5 with the active cell at 5 starts at column 2,
                        // which extends the selection to 1. With the active cell at 2 it starts at
                        // 5, which shrinks the selection to 2..4. The other three directions
                        // mirror this.
                        cell = cellRange.LastColumn >= range.LastColumn ? new SpreadsheetCell(row, range.FirstColumn) : new SpreadsheetCell(row, range.LastColumn);
                        break;
                    case Direction.Up:
                        cell = cellRange.LastRow >= range.LastRow ? new SpreadsheetCell(range.FirstRow, column) : new SpreadsheetCell(range.LastRow, column);
                        break;
                    case Direction.Right:
                        cell = cellRange.FirstColumn <= range.FirstColumn ? new SpreadsheetCell(row, range.LastColumn) : new SpreadsheetCell(row, range.FirstColumn);
                        break;
                    case Direction.Down:
                        cell = cellRange.FirstRow <= range.FirstRow ? new SpreadsheetCell(range.LastRow, column) : new SpreadsheetCell(range.FirstRow, column);
                        break;
                    default:
                        return;
                }
            }
            SpreadsheetCell? adjacentCell = this.GetAdjacentCell(cell, direction, navigationType, ignoreMergedCells, new SpreadsheetCellRange?(), false);
            SpreadsheetCell spreadsheetCell = adjacentCell.HasValue ? adjacentCell.GetValueOrDefault() : cell;
            if (!isSelection)
            {
                this.SetActiveCellAndSelection(spreadsheetCell, true);
            }
            else
            {
                this.ReplaceActiveSelectionRangeInDirection(direction, activeCell, range, spreadsheetCell);
            }
        }

        /// <summary>
        /// Scrolls the active pane by a page and keeps the tracked cell at the same offset from the
        /// top or left of the view. The result is clamped to the items that are visible after the
        /// scroll. Example: with the view starting at row 10 and the cell at row 15, the offset is
        /// 5. If the view then starts at 40, row 45 is chosen, or EndIndex if that is smaller.
        /// Nothing happens without an active pane or a non-empty PreviousAvailableSize.
        /// </summary>
        internal void MoveToAdjacentPage(Direction direction, bool isSelection)
        {
            // The layout is measured first so that StartIndex reflects the current size before the
            // offset is taken.
            if (!this._availableSize.IsEmpty)
                this.Measure(this._availableSize);
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            if (spreadsheetPane == null)
                return;
            SpreadsheetSelection selection = spreadsheetPane.Selection;
            SpreadsheetCell activeCell = selection.ActiveCell;
            Size previousAvailableSize = this.PreviousAvailableSize;
            if (previousAvailableSize.IsEmpty)
                return;
            SpreadsheetCellRange range = selection.GetActiveCellRange();
            SpreadsheetScrollRegion spreadsheetScrollRegion;
            int num1;
            switch (direction)
            {
                case Direction.Left:
                case Direction.Right:
                    spreadsheetScrollRegion = (SpreadsheetScrollRegion)spreadsheetPane.ColumnScrollRegion;
                    num1 = activeCell.Column;
                    break;
                default:
                    spreadsheetScrollRegion = (SpreadsheetScrollRegion)spreadsheetPane.RowScrollRegion;
                    num1 = activeCell.Row;
                    break;
            }
            if (isSelection)
            {
                SpreadsheetCellRange cellRange = this.GetCellRange(activeCell.Row, activeCell.Column);
                switch (direction)
                {
                    case Direction.Left:
                        num1 = range.LastColumn;
                        break;
                    case Direction.Up:
                        num1 = range.LastRow;
                        break;
                    case Direction.Right:
                        num1 = Math.Max(range.LastColumn, cellRange.LastColumn);
                        break;
                    case Direction.Down:
                        num1 = Math.Max(range.LastRow, cellRange.LastRow);
                        break;
                }
            }
            int num2 = num1 - spreadsheetScrollRegion.StartIndex;
            this.ScrollPage(direction);
            // The layout is measured again after ScrollPage so that StartIndex and EndIndex
            // describe the new page before the clamp.
            this.Measure(previousAvailableSize);
            int newActiveCellRelativeIndex = spreadsheetScrollRegion.StartIndex + num2;
            if (newActiveCellRelativeIndex < spreadsheetScrollRegion.StartIndex)
                newActiveCellRelativeIndex = spreadsheetScrollRegion.StartIndex;
            else if (newActiveCellRelativeIndex > spreadsheetScrollRegion.EndIndex)
                newActiveCellRelativeIndex = spreadsheetScrollRegion.EndIndex;
            SpreadsheetCell newActiveCell;
            switch (direction)
            {
                case Direction.Left:
                case Direction.Right:
                    newActiveCell = new SpreadsheetCell(activeCell.Row, newActiveCellRelativeIndex);
                    break;
                default:
                    newActiveCell = new SpreadsheetCell(newActiveCellRelativeIndex, activeCell.Column);
                    break;
            }
            if (!isSelection)
            {
                this.SetActiveCellAndSelection(newActiveCell, true);
            }
            else
            {
                this.ReplaceActiveSelectionRangeInDirection(direction, activeCell, range, newActiveCell);
            }
        }

        /// <summary>
        /// Moves to the first or last visible cell within the items currently in view in the active
        /// pane. When extending, it merges that cell into the active selection range. If no visible
        /// cell is in view, nothing changes.
        /// </summary>
        internal void MoveToCellInView(bool first, bool isSelection)
        {
            SpreadsheetPane spreadsheetPane = this.ActivePane;
            if (spreadsheetPane == null)
                return;
            Range<int> itemRange1 = spreadsheetPane.ColumnScrollRegion.GetItemRange(true);
            Range<int> itemRange2 = spreadsheetPane.RowScrollRegion.GetItemRange(true);
            SpreadsheetCellRange range = new SpreadsheetCellRange(itemRange2.Start, itemRange1.Start, itemRange2.End, itemRange1.End);
            SpreadsheetCell? nullable = first ? this.GetFirstVisibleCell(range) : this.GetLastVisibleCell(range);
            if (!nullable.HasValue)
                return;
            if (!isSelection)
            {
                this.SetActiveCellAndSelection(nullable.Value, true);
            }
            else
            {
                this.MergeWithActiveSelectionRange(nullable.Value);
            }
        }

        /// <summary>
        /// Moves to the first visible column of the active cell's row. With scrollableOnly and
        /// frozen panes, the search starts just past the frozen first column region, so frozen
        /// columns are skipped. If every column from the start to the last possible column is
        /// hidden, nothing changes.
        /// </summary>
        internal void MoveToFirstCellInRow(bool isSelection, bool scrollableOnly)
        {
            int startingCol = 0;
            if (scrollableOnly && this.HasFrozenPanes)
            {
                SpreadsheetColumnScrollRegion spreadsheetColumnScrollRegion = this.Columns.FirstOrDefault<SpreadsheetColumnScrollRegion>();
                if (spreadsheetColumnScrollRegion != null && spreadsheetColumnScrollRegion.IsFrozen)
                    startingCol = (int)spreadsheetColumnScrollRegion.EndIndex + 1;
            }
            int? nullable = this.GetFirstVisibleColumn(startingCol, ((WorksheetItemCollection<WorksheetColumn>)this.Worksheet.Columns).MaxCount - 1, this._worksheet);
            if (!nullable.HasValue)
                return;
            SpreadsheetCell newActiveCell = new SpreadsheetCell(this.ActivePane.Selection.ActiveCell.Row, nullable.Value);
            if (!isSelection)
            {
                this.SetActiveCellAndSelection(newActiveCell, true);
            }
            else
            {
                // Extending to the row start is treated as a move to the left from the active
                // cell.
                this.ReplaceActiveSelectionRangeInDirection(Direction.Left, this.ActivePane.Selection.ActiveCell, this.ActivePane.Selection.GetActiveCellRange(), newActiveCell);
            }
        }

        #endregion Internal

        #endregion Methods
    }
}
