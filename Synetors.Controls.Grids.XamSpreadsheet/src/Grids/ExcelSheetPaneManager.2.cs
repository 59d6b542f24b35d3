using System;
using System.Linq;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// This class manages panes for all tabs in the spreadsheet. Each pane, by default, is
    /// tied to the active tab's sheet.
    /// </summary>
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region CanPerformMerge
        /// <summary>
        /// Merging is refused when any selected range overlaps any table on any selected tab. With
        /// no active pane this returns true.
        /// </summary>
        internal bool CanPerformMerge()
        {
            SpreadsheetPane pane = ActivePane;
            if (pane != null)
            {
                foreach (SpreadsheetCellRange range in pane.Selection.CellRanges)
                {
                    WorksheetRegionAddress address = SpreadsheetUtilities.ToWorksheetRegionAddress(range);

                    foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
                    {
                        foreach (WorksheetTable table in tabInfo.Worksheet.Tables)
                        {
                            if (address.IntersectsWith(table.WholeTableAddress))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }
        #endregion //CanPerformMerge

        #region CanRemoveHyperlinks
        /// <summary>
        /// This performs a dry run of RemoveHyperlinks: the true argument only checks whether
        /// removal would be allowed, and nothing is changed.
        /// </summary>
        internal bool CanRemoveHyperlinks(bool removeHyperlinkStyle, LockedEditRangeInfoForOperation lockedRangeInfo = null)
        {
            bool hyperlinkStyleRemoved;
            return RemoveHyperlinks(removeHyperlinkStyle, true, out hyperlinkStyleRemoved, lockedRangeInfo, false);
        }
        #endregion //CanRemoveHyperlinks

        #region CanSelect
        internal bool CanSelect(SpreadsheetCell cell)
        {
            // When the sheet is unprotected, or the mode allows all cells, anything can be
            // selected. Only the UnlockedCellsOnly mode looks at locked state.
            if (_worksheet.IsProtected)
            {
                switch (_worksheet.Protection.SelectionMode)
                {
                    case WorksheetProtectedSelectionMode.None:
                        return false;
                    case WorksheetProtectedSelectionMode.UnlockedCellsOnly:
                        if (this.IsUnlocked(cell.Row, cell.Column) == false)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        internal bool CanSelect(SpreadsheetCellRange range)
        {
            if (_worksheet.IsProtected)
            {
                switch (_worksheet.Protection.SelectionMode)
                {
                    case WorksheetProtectedSelectionMode.None:
                        return false;
                    case WorksheetProtectedSelectionMode.UnlockedCellsOnly:
                        // Every cell in the range must be unlocked. The null argument means no
                        // extra locked-edit-range info is considered.
                        if (IsUnlocked(_worksheet, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn, null) == false)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }
        #endregion //CanSelect

        internal void CellInNextSelectionRange(bool next)
        {
            SpreadsheetPane pane = ActivePane;

            if (pane != null)
            {
                SpreadsheetSelection selection = pane.Selection;

                int increment = next ? 1 : -1;
                int cellRangeCount = selection.CellRanges.Count;
                // Adding cellRangeCount before the modulo keeps the index non-negative when moving
                // back from the first range, e.g. 3 ranges, active index 0, previous: (0 - 1 + 3)
                // % 3 = 2. An empty CellRanges collection would divide by zero, so callers must
                // have at least one range.
                int index = (selection.ActiveCellRangeIndex + increment + cellRangeCount) % cellRangeCount;
                SpreadsheetCellRange cellRange = selection.CellRanges[index];

                // The active cell only moves when the target range's upper-left cell may be
                // selected under the sheet's protection selection mode; otherwise the active range
                // stays where it is.
                if (CanSelect(cellRange.UpperLeft))
                {
                    selection.SetActiveCell(cellRange.UpperLeft, index);
                }
            }
        }

        #region Indent
        internal void ChangeIndent(bool increase)
        {
            bool? state = GetSelectedTabProtectionState(WorksheetProtectionType.FormatCells);
            // This fails when the state is false or null. A null state, where the selected tabs
            // disagree or it can't be resolved, is treated the same as protected.
            if (!state.GetValueOrDefault() || !state.HasValue)
            {
                // If we couldn't determine whether FormatCells protection was on, then just exit.
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                return;
            }

            ExcelSheetPaneManager.IndentHelper.ChangeIndent(this, increase);
        }
        #endregion Indent

        #region ClearCellContents
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal SpreadsheetOperationResult ClearCellContents(SpreadsheetUserPromptTrigger promptTrigger, bool canCancel, SpreadsheetCellRange[] ranges = null
            , LockedEditRangeInfoForOperation lockedRangeInfoForActiveWorksheet = null)
        {
            // With no explicit ranges, the active pane's selection is used. With no pane either,
            // nothing is done and Success is still returned.
            if (ranges == null)
            {
                var pane = ActivePane;
                if (pane != null && ranges == null)
                {
                    ranges = pane.Selection.CellRanges.ToArray();
                }
            }

            if (ranges != null)
            {
                // If there are any merge regions in the ranges, then prompt so the user 
                // can correct this.
                if (DoesSelectionIntersectMergedCells(true, true))
                {
                    return SpreadsheetOperationResult.Cancelled;
                }

                List<WorksheetRegion> regions = new List<WorksheetRegion>();
                foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
                {
                    regions.AddRange(SpreadsheetUtilities.GetWorksheetRegions(tabInfo.Worksheet, ranges));
                }

                WorksheetRegion[] regionsArray = regions.ToArray();

                HashSet<IRegionBlockingValue> blockingRegions = new HashSet<IRegionBlockingValue>();
                try
                {
                    // Any blocking value, such as array formula or data table content, that
                    // straddles the regions' edges makes this throw. That is reported through the
                    // prompt instead of clearing part of it.
                    Utilities.VerifyBlockedRegions(regionsArray, blockingRegions);
                }
                catch (Exception e)
                {
                    bool cancelled = _onPrompt(new SpreadsheetUserPromptInfo(promptTrigger, error: e, canCancel: canCancel));
                    if (cancelled)
                        return SpreadsheetOperationResult.Cancelled;

                    return SpreadsheetOperationResult.Error;
                }

                bool someLockedCellsNotModified = false;

                // Blocking values found inside the regions are removed before the per-cell
                // clearing. On the protected active sheet with locked-range info, any whose area
                // isn't fully unlocked are left and only counted as not modified.
                foreach (IRegionBlockingValue tableContentsHolder in blockingRegions)
                {
                    // If the worksheet is protected and we're removing data from the active worksheet,
                    // and the user has specified that they want to unlock locked cells,
                    // then verify the range we're removing values from for the worksheet.
                    if (lockedRangeInfoForActiveWorksheet != null)
                    {
                        var worksheet = tableContentsHolder.BlockedRegion.Worksheet;
                        if (worksheet.IsProtected 
                            && worksheet == _worksheet)
                        {
                            LockedEditRangeInfoForWorksheet lockedRangeInfo = lockedRangeInfoForActiveWorksheet.GetWorksheetInfo(worksheet);
                            WorksheetRegionAddress blockedAddress = tableContentsHolder.BlockedRegion.Address;
                            if (!IsUnlocked(worksheet, blockedAddress.FirstRowIndex, blockedAddress.FirstColumnIndex, blockedAddress.LastRowIndex, blockedAddress.LastColumnIndex, lockedRangeInfo))
                            {
                                someLockedCellsNotModified = true;
                                continue;
                            }
                        }
                    }

                    tableContentsHolder.RemoveFromRegion();
                }

                WorksheetRegionAddress[] addresses =
                    new WorksheetRegionAddress[ranges.Length];
                for (int i = 0; i < addresses.Length; i++)
                {
                    addresses[i] = SpreadsheetUtilities.ToWorksheetRegionAddress(ranges[i]);
                }

                // During an edit error the clearing must happen even with several tabs selected,
                // so that trigger is excluded from the multi-tab table check.
                bool isMultiTabSelected = _tabManager.SelectedTabs.Count > 1 && promptTrigger != SpreadsheetUserPromptTrigger.EditError;

                foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
                {
                    Worksheet worksheet = tabInfo.Worksheet;

                    // Do not perform this operation if multiple tabs are selected and any of them intersect tables, because errors could occur.
                    // However, if the operation is in response to an edit error in the grid, we do need to perform the operation because
                    // we have already done the work of figuring out that we are typing in a blank table, which requires splitting the added
                    // range if it intersects tables or merged cells.
                    if (isMultiTabSelected && IntersectsTable(worksheet, addresses))
                    {
                        _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.IntersectsTablesDuringOperationWithMultipleTabsSelected, null, null, worksheet, canCancel));
                        continue;
                    }

                    // Locked cells are only tracked when this is the protected active worksheet.
                    LockedEditRangeInfoForWorksheet lockedRangeInfoForWorksheet = worksheet.IsProtected && worksheet == _worksheet && lockedRangeInfoForActiveWorksheet != null ? lockedRangeInfoForActiveWorksheet.GetWorksheetInfo(worksheet) : null;
                    WorksheetTableCollection tables = worksheet.Tables;
                    // Tables are walked from the end because RemoveAt shifts the later indexes. A
                    // table is removed only when one selected region fully contains its whole
                    // address.
                    for (int i = tables.Count - 1; i >= 0; i--)
                    {
                        WorksheetTable table = tables[i];
                        WorksheetRegionAddress address = table.WholeTableAddress;
                        for (int j = 0; j < regionsArray.Length; j++)
                        {
                            if (regionsArray[j].Address.Contains(address))
                            {
                                tables.RemoveAt(i, false);
                                break;
                            }
                        }
                    }

                    bool oldPreventChanges = worksheet.PreventImplicitSetCellValueChanges;
                    // Implicit changes from setting a cell value are suppressed while cells are
                    // nulled out. The finally block restores the previous flag even if clearing
                    // throws.
                    worksheet.PreventImplicitSetCellValueChanges = true;

                    try
                    {
                        var rows = worksheet.Rows;

                        foreach (SpreadsheetCellRange range in ranges)
                        {
                            LockedEditRangeInfoForCellRange lockedRangeInfoForRange = lockedRangeInfoForWorksheet != null ? LockedEditRangeInfoForCellRange.Create(lockedRangeInfoForWorksheet, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn) : null;

                            foreach (WorksheetRow row in rows.GetItemsInRange(range.FirstRow, range.LastRow))
                            {
                                int rowIndex = row.Index;
                                for (int i = range.FirstColumn; i <= range.LastColumn; i++)
                                {
                                    SpreadsheetCellRange cellRange = GetCellRange(rowIndex, i, worksheet);
                                    SpreadsheetCell cell = cellRange.UpperLeft;
                                    if (!cellRange.IsSingleCell)
                                    {
                                        SpreadsheetCell? firstVisibleCell = GetFirstVisibleCell(cellRange, worksheet);
                                        if (firstVisibleCell.HasValue)
                                        {
                                            cell = firstVisibleCell.Value;
                                        }
                                    }

                                    // A merged region reports its upper-left cell, or its first
                                    // visible cell. The value is cleared only when that cell lies
                                    // in the current row at or right of the current column, so
                                    // each merged region is written once. Otherwise the loop jumps
                                    // to the region's last column to skip the rest of it.
                                    if (cell.Row == rowIndex && cell.Column >= i)
                                    {
                                        if (lockedRangeInfoForRange != null)
                                        {
                                            WorksheetCellFormatData cellFormat = worksheet.GetCellFormatElementReadOnly(row, (short)cell.Column);
                                            // A cell is skipped only when its resolved format is
                                            // locked and no unlocked edit range covers it. Skipped
                                            // cells trigger a single prompt after all tabs are
                                            // processed.
                                            if (cellFormat.LockedResolved == ExcelDefaultableBoolean.True && lockedRangeInfoForRange.IsUnlocked(rowIndex, cell.Column) == false)
                                            {
                                                someLockedCellsNotModified = true;
                                                continue;
                                            }
                                        }

                                        row.SetCellValue(cell.Column, null);
                                    }
                                    else
                                    {
                                        // Any merged columns after the one being looked at are
                                        // skipped, so a value is never cleared twice or reached
                                        // through a non-anchor cell of the region.
                                        i = cellRange.LastColumn;
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        worksheet.PreventImplicitSetCellValueChanges = oldPreventChanges;
                    }

                    // If there are hyperlinks in the range, then also attempt to 
                    // remove them.
                    bool hyperlinkStyleRemoved;
                    // Hyperlinks over the cleared ranges are removed without removing the
                    // hyperlink style.
                    RemoveHyperlinks(false, false, out hyperlinkStyleRemoved, worksheet, ranges);
                }

                if (someLockedCellsNotModified)
                {
                    _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                }
            }

            return SpreadsheetOperationResult.Success;
        }
        #endregion //ClearCellContents

        #region ClearFormats
        internal void ClearFormats(bool verifyNotIntersectingMergedCells, bool verifyCanClearFormats, bool canPromptForPassword = true)
        {
            SpreadsheetPane pane = ActivePane;
            if (pane == null)
                return;

            HashSet<WorksheetMergedCellsRegion> regionsToExpandSelectionFor = new HashSet<WorksheetMergedCellsRegion>();
            // Merged regions the selection partly covers are gathered first. If the selection had
            // to be widened, the method stops here. Otherwise the regions collected, if any, are
            // unmerged before formats are cleared, once the protection check lets the clear go ahead.
            if (DoesSelectionIntersectMergedCells(true, verifyNotIntersectingMergedCells, regionsToExpandSelectionFor))
                return;

            SpreadsheetSelection selection = pane.Selection;

            #region VerifyCanClearFormats
            if (verifyCanClearFormats)
            {
                // If any sheets are formatCells protected, then check whether the action can be performed.
                bool? state = GetSelectedTabProtectionState(WorksheetProtectionType.FormatCells);
                // Same rule as ChangeIndent: false or undetermined protection state goes through
                // CanPerformProtectedAction.
                if (!state.GetValueOrDefault() || !state.HasValue)
                {
                    // The canPromptForPassword param is passed so we don't end up in an infinite loop.
                    // Call CanPerformProtectedAction to see if the action can be performed 
                    switch (this.CanPerformProtectedAction( selection, false, true, canPromptForPassword: canPromptForPassword))
                    {
                        case ProtectedActionResult.SkipOperation:
                            return;
                        case ProtectedActionResult.ReverifyProtection:
                            // The recursive retry passes canPromptForPassword false, so a second
                            // ReverifyProtection can't prompt again and recurse without end.
                            ClearFormats(verifyNotIntersectingMergedCells, true, canPromptForPassword: false);
                            return;
                    }
                }
            }
            #endregion //VerifyCanClearFormats

            foreach(WorksheetMergedCellsRegion region in regionsToExpandSelectionFor)
            {
                region.Worksheet.MergedCellsRegions.Remove(region);
            }

            // Every cleared cell is reset to the workbook's Normal style with no format options of
            // its own. Formats equal to it are treated as already clear.
            WorkbookStyle wbStyle = _worksheet.Workbook.Styles.GetBuiltInStyle(BuiltInStyleType.Normal);
            WorksheetCellFormatData defaultFormat = wbStyle.StyleFormatInternal;

            foreach (SpreadsheetTabInfo spreadsheetTabInfo in _tabManager.SelectedTabs)
            {
                Worksheet worksheet = spreadsheetTabInfo.Worksheet;

                WorksheetRowCollection rows = worksheet.Rows;
                foreach (SpreadsheetCellRange range in selection.CellRanges)
                {
                    bool isRowSelection = selection.IsRowSelection(range);     // If the range is the same width as the sheet
                    bool isColumnSelection = selection.IsColumnSelection(range);    // If the range is the same height as the sheet
                    bool hasFormattedColumns = false;

                    // If any column in the range has formatting of its own, make sure all the rows in the range exist, so the
                    // column formatting can be cleared from the cells in those rows.
                    if (isColumnSelection == false)
                    {
                        for (int i = range.FirstColumn; i <= range.LastColumn; i++)
                        {
                            WorksheetColumnBlock columnBlock = worksheet.GetColumnBlock((short)i);
                            if (columnBlock.CellFormat != defaultFormat)
                            {
                                hasFormattedColumns = true;
                                for (int j = range.FirstRow; j <= range.LastRow; j++)
                                {
                                    // Indexing the collection creates the row; the local variable
                                    // is not used for anything else.
                                    WorksheetRow createdRow = rows[j];
                                }
                                break;
                            }
                        }
                    }

                    foreach (WorksheetRow row in rows.GetItemsInRange(range.FirstRow, range.LastRow))
                    {
                        int rowIndex = row.Index;

                        // If this is not a row selection and the row has its own non-default format, clear the format
                        // of every column of the range in the row.
                        if (isRowSelection == false && row.HasCellFormat && row.CellFormatInternal.Element != defaultFormat)
                        {
                            for (int columnIndex = range.FirstColumn; columnIndex <= range.LastColumn; columnIndex++)
                            {
                                WorksheetRowCellFormatInfo cellFormatInfo = row.GetCellFormatInternal((short)columnIndex);
                                cellFormatInfo.FormatOptions = WorksheetCellFormatOptions.None;
                                cellFormatInfo.Style = wbStyle;
                            }
                        }
                        else
                        {
                            // Otherwise, we need to handle the cell formats by specific columns, since each individual column may or may not
                            // have formatting applied, and the rows that do usually do not have formatting for all columns.

                            // A WorksheetColumnBlock represents a group of columns with identical formatting. It's LastColumnIndex is
                            // the last column in the group.
                            WorksheetColumnBlock columnBlock = null;
                            int currentColumnIndex = range.FirstColumn;

                            // Loop over all the cells in the range, skipping to the ones that already have formatting or data. All the
                            // other cells can be ignored, since they either do not have formatting on their column, or their formatting is the
                            // same as in the row, so they will already have the resulting formatting we need.
                            foreach (CellDataContext cellData in row.GetCellsWithData(range.FirstColumn, range.LastColumn))
                            {
                                // If some columns in a selection which does not cover entire columns have formatting, and the next cell with
                                // data is not right after the current column index, we need to handle setting the new formatting in all the
                                // columns between where we are and the next cell index.
                                if (hasFormattedColumns && isColumnSelection == false && currentColumnIndex != cellData.ColumnIndex)
                                {
                                    for (; currentColumnIndex < cellData.ColumnIndex; currentColumnIndex++)
                                    {
                                        // If we haven't yet found a WorksheetColumnBlock, or this is the last column in the found column block,
                                        // find the next column block. Find it using "GetColumnBlock" so any column blocks which didn't
                                        // exist before are created.
                                        if (columnBlock == null || currentColumnIndex > columnBlock.LastColumnIndex)
                                        {
                                            columnBlock = worksheet.GetColumnBlock((short)currentColumnIndex);

                                            // If the block has the default format, then the cells in it don't really have formatting,
                                            // and we can just skip to the last column in the block.
                                            if (columnBlock.CellFormat == defaultFormat)
                                            {
                                                // The loop's increment then moves past the block, so
                                                // a default-format block costs one lookup rather
                                                // than one per column.
                                                currentColumnIndex = columnBlock.LastColumnIndex;
                                                continue;
                                            }
                                        }

                                        WorksheetRowCellFormatInfo cellFormatInfo = row.GetCellFormatInternal((short)currentColumnIndex);
                                        cellFormatInfo.FormatOptions = WorksheetCellFormatOptions.None;
                                        cellFormatInfo.Style = wbStyle;
                                    }
                                }

                                // If the cell has formatting, we need to set the format from the style, to remove all formatting.
                                if (cellData.HasFormat && cellData.CellFormatData != defaultFormat)
                                {
                                    WorksheetRowCellFormatInfo cellFormatInfo = row.GetCellFormatInternal(cellData.ColumnIndex);
                                    cellFormatInfo.FormatOptions = WorksheetCellFormatOptions.None;
                                    cellFormatInfo.Style = wbStyle;
                                }

                                // The next gap scan starts just after the data cell handled here.
                                currentColumnIndex = cellData.ColumnIndex + 1;
                            }

                            // If some columns in a selection which does not cover entire columns have formatting, we need to handle
                            // all the remaining columns in the selection which had formats applied.
                            if (hasFormattedColumns && isColumnSelection == false)
                            {
                                for (; currentColumnIndex <= range.LastColumn; currentColumnIndex++)
                                {
                                    if (columnBlock == null || currentColumnIndex > columnBlock.LastColumnIndex)
                                    {
                                        columnBlock = worksheet.GetColumnBlock((short)currentColumnIndex);

                                        // If the block has the default format, then the cells in it don't really have formatting,
                                        // and we can just skip to the last column in the block.
                                        if (columnBlock.CellFormat == defaultFormat)
                                        {
                                            currentColumnIndex = columnBlock.LastColumnIndex;
                                            continue;
                                        }
                                    }

                                    WorksheetRowCellFormatInfo cellFormatInfo = row.GetCellFormatInternal((short)currentColumnIndex);
                                    cellFormatInfo.Style = wbStyle;
                                    cellFormatInfo.FormatOptions = WorksheetCellFormatOptions.None;
                                }
                            }
                        }
                    }
                }

                // A fresh cell format is used as the source of reset values. Whole selected rows
                // get every value but Style reset from it, and whole selected columns only their
                // indent.
                WorksheetCellFormatData resetIndentFormat = new WorksheetCellFormatData(worksheet.Workbook, WorksheetCellFormatType.CellFormat);
                foreach (Range<int> selectedRow in selection.SelectedRows)
                {
                    foreach (WorksheetRow row in rows.GetItemsInRange(selectedRow.Start, selectedRow.End))
                    {
                        if(row.HasCellFormat)
                            row.CellFormatInternal.SetFormatting(resetIndentFormat, ~CellFormatValueChangedOptions.Style);
                    }
                }

                var defaultCellFormatEl = worksheet.Workbook.CellFormats.DefaultElement;
                foreach (Range<int> selectedColumns in selection.SelectedColumns)
                {
                    // The column block will not be the same for every value in the range, so we need to keep track of how many were checked at once.
                    for (int i = selectedColumns.Start; i <= selectedColumns.End; i++)
                    {
                        WorksheetColumnBlock columnBlock = worksheet.GetColumnBlock((short)i);
                        if (columnBlock.CellFormat != null && !defaultCellFormatEl.EqualsInternal(columnBlock.CellFormat))
                        {
                            // Columns are reset only up to the end of the selection or of the
                            // block, whichever comes first. Then the outer index jumps to the
                            // block's end, so the next iteration starts on a new block.
                            int columnEnd = Math.Min(selectedColumns.End, (int)columnBlock.LastColumnIndex);
                            for (int j = i; j <= columnEnd; j++)
                                worksheet.Columns[j].CellFormatInternal.SetFormatting(resetIndentFormat, CellFormatValueChangedOptions.Indent);
                        }

                        // There is no reason to get the column block again in the next iteration.
                        i = columnBlock.LastColumnIndex;
                    }
                }
            }
        }
        #endregion //ClearFormats

        #region CreateCellEditInfo
        internal SpreadsheetCellEditInfo CreateCellEditInfo(SpreadsheetCell cell)
        {
            // The blank part of the spreadsheet will always belong the worksheet in the upper-left tab, so we will always use it.
            Worksheet worksheet = _worksheet;

            SpreadsheetCellValueInfo cellInfo;

            var region = worksheet.GetCellAssociatedMergedCellsRegion(cell.Row, (short)cell.Column);
            WorksheetCellFormatData cellFormat;
            if (region == null)
            {
                WorksheetRow row = worksheet.Rows[cell.Row];
                cellFormat = GetCellFormatElementReadOnly(row, cell.Row, (short)cell.Column);
                cellInfo = SpreadsheetUtilities.CreateCellInfo(row, (short)cell.Column);
            }
            else
            {
                cellFormat = GetCellFormatElementReadOnly(
                    worksheet.Rows.GetIfCreated(region.FirstRow), // Get the row prior to calling GetCellFormatInternal, so we don't pick up unwanted indents.
                    region.FirstRow, 
                    region.FirstColumnInternal);
                cellInfo = SpreadsheetUtilities.CreateCellInfo(region);
            }

            // In order to support hyperlinks for all worksheets in a grid, it is easier to get the cell hyperlink and determine the
            // visited state here, and then pass that along.
            WorksheetHyperlink hyperlink = worksheet.GetCellHyperlink(cellInfo.RowWithValue, cellInfo.StartRowIndex, cellInfo.StartColumnIndex);
            bool? hasVisitedHyperlink = this.GetHasVisitedHyperlink(hyperlink);

            this.InitializeFormatter(cellInfo, hasVisitedHyperlink, cellFormat, false);

            return new SpreadsheetCellEditInfo
            {
                ValueInfo = cellInfo,
                Format = cellFormat,
                IsVisitedHyperlink = hasVisitedHyperlink ?? false
            };
        }
        #endregion //CreateCellEditInfo

        #region DoesCellHaveValue
        internal bool DoesCellHaveValue(int row, int column)
        {
            WorksheetRow rowObject = _worksheet.Rows.GetIfCreated(row);
            if (rowObject != null)
            {
                WorksheetCellBlock cellBlock = rowObject.TryGetCellBlock((short)column);
                // A missing row or cell block means the cell has no value, and no row is created
                // by asking.
                if (cellBlock != null && cellBlock.DoesCellHaveValue((short)column))
                    return true;
            }

            return false;
        }

        private bool DoesCellHaveValue(WorksheetMergedCellsRegion region)
        {
            WorksheetRegionAddress address = region.Address;
            return this.DoesCellHaveValue(address.FirstRowIndex, address.FirstColumnIndex);
        }
        #endregion //DoesCellHaveValue

        #region DeleteCells
        internal void DeleteCells(bool? shiftLeft)
        {
            SpreadsheetPane pane = ActivePane;
            if (pane == null)
                return;

            SpreadsheetSelection selection = pane.Selection;

            if (selection.HasMixedCellSelection)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, null, null, SpreadsheetCommandType.DeleteRows));
                return;
            }

            if (selection.HasOverlappingRanges)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, null, null, SpreadsheetCommandType.DeleteRows));
                return;
            }

            // A requested direction is dropped silently when it clashes with whole-row or
            // whole-column selections: left with selected rows, up with selected columns.
            if (shiftLeft == true && selection.SelectedRows.Count > 0)
                return;

            if (shiftLeft == false && selection.SelectedColumns.Count > 0)
                return;

            if (shiftLeft == null)
            {
                if (selection.SelectedRows.Count > 0)
                {
                    // With a null direction, whole rows are deleted first, then any whole columns.
                    // Cell shifting is not done in that case.
                    this.DeleteRows();
                    if (selection.SelectedColumns.Count > 0)
                        this.DeleteColumns();

                    return;
                }

                if (selection.SelectedColumns.Count > 0)
                {
                    this.DeleteColumns();
                    return;
                }

                #region Magically Find Direction

                // Only the first range decides the direction. A tall range shifts left, a wide one
                // shifts up. For a square range, e.g. 2x2, it shifts up if any column has data
                // below the range, and left otherwise.
                SpreadsheetCellRange range = selection.CellRanges[0];
                if (range.Height > range.Width)
                {
                    // If the user selected a cell range with more rows than columns, shift left.
                    shiftLeft = true;
                }
                else if (range.Width > range.Height)
                {
                    // If the user selected a cell range with more columns than rows, shift up.
                    shiftLeft = false;
                }
                else
                {
                    // If the user has selected a range with an equal amount of columns and rows, then
                    // just check to see if any cells below the range have data. If they do,
                    // then shift up.
                    for (int i = range.FirstColumn; i <= range.LastColumn; i++)
                    {
                        var address = GetCellWithDataInDirection(range.LastRow, i, Direction.Down, null, false, true);
                        if (address != null)
                        {
                            shiftLeft = false;
                            break;
                        }
                    }

                    // If the user has no values in any cell below the selected range, just default to shift left.
                    if (shiftLeft == null)
                        shiftLeft = true;
                }

                #endregion Magically Find Direction
            }

            // Any answer but false, including an undetermined one, blocks the deletion.
            if (AreSelectedTabsProtected() != false)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                return;
            }

            bool shiftLeftNotNull = shiftLeft.Value;

            // Cache the cell ranges before looping so we can avoid allocating multiple objects every loop.
            SpreadsheetCellRange[] selectedRanges = selection.CellRanges.ToArray();

            foreach (SpreadsheetTabInfo spreadsheetTabInfo in _tabManager.SelectedTabs)
            {
                foreach (SpreadsheetCellRange cellRange in selectedRanges)
                {
                    Worksheet worksheet = spreadsheetTabInfo.Worksheet;
                    WorksheetRegionAddress address = SpreadsheetUtilities.ToWorksheetRegionAddress(cellRange);

                    // This parameter cannot be nullable here - it gets unboxed for no reason.
                    worksheet.DeleteCells(address, shiftLeftNotNull);
                }
            }
        }
        #endregion //DeleteCells

        #region DeleteColumns
        internal void DeleteColumns()
        {
            SpreadsheetPane pane = ActivePane;
            if (pane == null)
                return;

            SpreadsheetSelection selection = pane.Selection;

            if (selection.HasMixedCellSelection)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, null, null, SpreadsheetCommandType.DeleteColumns));
                return;
            }

            if (selection.HasOverlappingRanges)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, null, null, SpreadsheetCommandType.DeleteColumns));
                return;
            }

            // Verify that the sheet is not protected before proceeding.
            bool? state = this.GetSelectedTabProtectionState(WorksheetProtectionType.DeleteColumns);
            if (!state.GetValueOrDefault() || !state.HasValue)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                return;
            }

            // Column ranges are removed from last to first, so removing one never moves the
            // indexes of ranges not yet removed.
            var columnsToDelete = selection.AllColumns.Reverse().ToArray();
            
            // Verify that the selection is all unlocked.
            foreach (SpreadsheetTabInfo spreadsheetTabInfo in _tabManager.SelectedTabs)
            {
                // Every selected tab is checked before anything is deleted, so either all tabs
                // change or none do.
                if (!IsUnlocked(spreadsheetTabInfo.Worksheet, selection))
                {
                    _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.DeletingLockedColumnCells));
                    return;
                }
            }

            foreach (SpreadsheetTabInfo spreadsheetTabInfo in _tabManager.SelectedTabs)
            {
                foreach (Range<int> r in columnsToDelete)
                {
                    spreadsheetTabInfo.Worksheet.Columns.Remove(r.Start, (r.End - r.Start) + 1);
                }
            }
        }
        #endregion //DeleteColumns

        #region DeleteRows
        internal void DeleteRows()
        {
            SpreadsheetPane pane = ActivePane;
            if (pane == null)
                return;

            SpreadsheetSelection selection = pane.Selection;

            if (selection.HasMixedCellSelection)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, null, null, SpreadsheetCommandType.DeleteRows));
                return;
            }

            if (selection.HasOverlappingRanges)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, null, null, SpreadsheetCommandType.DeleteRows));
                return;
            }

            // Verify that the sheet is not protected before proceeding.
            bool? state = this.GetSelectedTabProtectionState(WorksheetProtectionType.DeleteRows);
            if (!state.GetValueOrDefault() || !state.HasValue)
            {
                _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                return;
            }

            // Row ranges are removed bottom-up for the same reason as columns: earlier removals
            // would shift later indexes.
            var rowsToDelete = selection.AllRows.Reverse().ToArray();

            // Verify that the selection is all unlocked.
            foreach (SpreadsheetTabInfo spreadsheetTabInfo in _tabManager.SelectedTabs)
            {
                if (!IsUnlocked(spreadsheetTabInfo.Worksheet, selection))
                {
                    _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.DeletingLockedRowCells));
                    return;
                }
            }

            foreach (SpreadsheetTabInfo spreadsheetTabInfo in _tabManager.SelectedTabs)
            {
                foreach (Range<int> r in rowsToDelete)
                {
                    spreadsheetTabInfo.Worksheet.Rows.Remove(r.Start, (r.End - r.Start) + 1);
                }
            }
        }
        #endregion //DeleteRows

        #region Dispose

        internal void Dispose()
        {
            // Pending deferred work is canceled and its flags cleared before listeners are
            // removed, so nothing runs against a manager being torn down.
            _deferredOperation.CancelPendingOperation();
            _pendingChangeActions = ChangeActions.None;

            SpreadsheetUtilities.RemoveListener(_tabManager.SelectedTabs, _privateListener);

            if (_resourceProvider != null)
                SpreadsheetUtilities.RemoveListener(_resourceProvider, this);
        }
        #endregion //Dispose

        #region DoesSelectionIntersectMergedCells

        // The intersectingRegions parameter optionally returns the intersecting merged regions from the selection, in case we want to
        // remove them from the worksheet after this check. We can save time by not looping over the merged regions again.
        internal bool DoesSelectionIntersectMergedCells(bool updateSelectionIfExtended, bool prompt, HashSet<WorksheetMergedCellsRegion> intersectingRegions = null)
        {
            SpreadsheetPane pane = ActivePane;
            if (pane != null)
            {
                SpreadsheetSelection selection = pane.Selection;

                WorksheetRegionAddress[] addresses = new WorksheetRegionAddress[selection.CellRanges.Count];
                for (int i = 0; i < selection.CellRanges.Count; i++)
                {
                    addresses[i] = SpreadsheetUtilities.ToWorksheetRegionAddress(selection.CellRanges[i]);
                }

                bool extended = false;

                foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
                {
                    Worksheet worksheet = tabInfo.Worksheet;

                    for (int i = 0; i < addresses.Length; i++)
                    {
                        WorksheetRegionAddress originalAddress = addresses[i];

                        // Each address is widened in place to cover every merged region it
                        // touches. The intersecting regions are gathered into the set passed in
                        // when one is given.
                        worksheet.ExtendRegionForMergedCells(ref addresses[i], intersectingRegions);

                        if (addresses[i] != originalAddress)
                        {
                            extended = true;

                            // Without a selection update, the first widening is enough to answer,
                            // so both loops stop early. This means intersectingRegions may then be
                            // incomplete.
                            if (updateSelectionIfExtended == false)
                                break;
                        }
                    }

                    if (extended && updateSelectionIfExtended == false)
                        break;
                }

                if (extended)
                {
                    if (updateSelectionIfExtended)
                    {
                        SpreadsheetCell currentCell = selection.ActiveCell;
                        // The widened addresses become the new selection. The active cell and the
                        // active range index are kept.
                        selection.ResetSelection(SpreadsheetUtilities.ToSheetCellRange(addresses), currentCell, selection.ActiveCellRangeIndex, false);

                        // Since we are doing a reset of the excel selection, we need to sync up the panes here.
                        this.UpdateExcelSelectionFromPanes();
                    }

                    if (prompt)
                        _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.IntersectsMergedCells));

                    return true;
                }
            }

            return false;
        }
        #endregion //DoesSelectionIntersectMergedCells
    }
}
