/*
 * Checks and carries out edits on the selection in an Excel-like grid control. The edits are
 * inserting, deleting, merging, clearing contents and formats, removing hyperlinks, moving between
 * ranges and circling invalid data, and each one honours worksheet protection, merged cells and
 * tables. Most operations read the active pane's selection and then apply the change to every
 * worksheet in the tab manager's selected tabs, so one edit reaches each grouped sheet. When an
 * edit is refused, a SpreadsheetUserPromptInfo goes through the _onPrompt callback. The
 * IsLayoutDirty flag is raised when validation circles change. DoesSelectionIntersectMergedCells
 * is used as a guard by the clear operations and may widen the selection before they return.
 */
namespace Synetors.Controls.Grids.Core
{
    using System;
    using Synetors;
    using Synetors.Collections;
    using Synetors.Documents.Excel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Synetors.Documents.Excel.FormulaUtilities;

    /// <summary>
    /// Combines all information about an Excel sheet with one or more panes.
    /// </summary>
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region CanInsertOrDeleteCells
        /// <summary>
        /// Answers whether the selection permits inserting (isInsert true) or deleting cells. On an
        /// unprotected sheet the answer is always true. On a protected sheet the selection must be
        /// whole rows or whole columns, with no mixed or overlapping ranges, and the matching Allow
        /// flag on the protection must be set.
        /// </summary>
        internal bool CanInsertOrDeleteCells(bool isInsert)
        {
            if (_worksheet.IsProtected)
            {
                SpreadsheetPane activePane = this.ActivePane;
                if (activePane == null)
                    return false;

                SpreadsheetSelection selection = activePane.ActiveSelection;
                if (selection.SelectedColumns.Count == 0 && selection.SelectedRows.Count == 0)
                    return false;

                if (selection.HasMixedCellSelection)
                    return false;

                if (selection.HasOverlappingRanges)
                    return false;

                WorksheetProtection protection = _worksheet.Protection;

                // Selected columns take precedence: if both columns and rows are selected, only
                // the column flags are consulted, so rows are checked only when no columns are
                // selected.
                if (selection.SelectedColumns.Count > 0)
                {
                    if (isInsert ? !protection.AllowInsertingColumns : !protection.AllowDeletingColumns)
                        return false;
                }
                else
                {
                    if (isInsert ? !protection.AllowInsertingRows : !protection.AllowDeletingRows)
                        return false;
                }
            }

            return true;
        }
        #endregion //CanInsertOrDeleteCells

        #region CanPerformMerge
        /// <summary>
        /// Returns false as soon as any selection range touches any table on any selected tab,
        /// because merging cannot overlap a table. With no active pane, or no intersections, it
        /// returns true.
        /// </summary>
        internal bool CanPerformMerge()
        {
            SpreadsheetPane activePane = ActivePane;
            if (activePane != null)
            {
                foreach (SpreadsheetCellRange cellRange in activePane.Selection.CellRanges)
                {
                    WorksheetRegionAddress address = SpreadsheetUtilities.ToWorksheetRegionAddress(cellRange);

                    foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
                    {
                        foreach (WorksheetTable table in tab.Worksheet.Tables)
                        {
                            if (address.IntersectsWith(table.WholeTableAddress))
                                return false;
                        }
                    }
                }
            }

            return true;
        }
        #endregion //CanPerformMerge

        #region CanRemoveHyperlinks
        /// <summary>
        /// Reuses RemoveHyperlinks with true as its second argument and false as its last,
        /// returning that call's result; the out flag about styled hyperlinks is discarded.
        /// </summary>
        internal bool CanRemoveHyperlinks(bool removeHyperlinkStyle, LockedEditRangeInfoForOperation lockedRangeInfo = null)
        {
            bool anyHyperlinksWithStyleRemoved;
            return this.RemoveHyperlinks(removeHyperlinkStyle, true, out anyHyperlinksWithStyleRemoved, lockedRangeInfo, false);
        }
        #endregion //CanRemoveHyperlinks

		#region CanSelect
		/// <summary>
		/// A cell is selectable on an unprotected sheet, and on a protected sheet unless the
		/// selection mode forbids it: mode None blocks every cell, and mode Unlocked allows only
		/// cells that IsUnlocked reports as unlocked. Any other mode falls through to true.
		/// </summary>
		internal bool CanSelect(SpreadsheetCell cell)
		{
			if (this._worksheet.IsProtected)
			{
				switch (this._worksheet.Protection.SelectionMode)
				{
					case WorksheetProtectedSelectionMode.Unlocked:
						if (this.IsUnlocked(cell.Row, cell.Column) == false)
							return false;

						break;
						
					case WorksheetProtectedSelectionMode.None:
						return false;
				}
			}

			return true;
		}
		#endregion //CanSelect

		#region CanSelect (CellRange)
		/// <summary>
		/// Same rule as the single-cell overload, but in Unlocked mode the whole rectangle from
		/// FirstRow/FirstColumn to LastRow/LastColumn is tested on the worksheet, so one locked
		/// cell inside the range makes it unselectable.
		/// </summary>
		internal bool CanSelect(SpreadsheetCellRange range)
		{
			if (this._worksheet.IsProtected)
			{
				switch (this._worksheet.Protection.SelectionMode)
				{
					case WorksheetProtectedSelectionMode.Unlocked:
						// we need to check if the range is locked instead of simply 
						// checking the first cell
						if (!IsUnlocked(this._worksheet, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn))
							return false;
						break;
						
					case WorksheetProtectedSelectionMode.None:
						return false;
				}
			}

			return true;
		}
		#endregion //CanSelect (CellRange)

        #region CellInNextSelectionRange
        /// <summary>
        /// Moves the active cell to the next selection range.
        /// </summary>
        /// <param name="next">If true move next, otherwise move previous.</param>
        internal void CellInNextSelectionRange(bool next)
        {
            SpreadsheetPane activePane = this.ActivePane;
            if (activePane != null)
            {
                SpreadsheetSelection selection = activePane.Selection;
                // Adding rangeCount before taking the modulo keeps the index non-negative when
                // stepping backwards and wraps at both ends. With 3 ranges and active index 0,
                // previous gives (0 - 1 + 3) % 3 = 2, and next from index 2 gives (2 + 1 + 3) % 3
                // = 0.
                int direction = next ? +1 : -1;
                int rangeCount = selection.CellRanges.Count;
                int index = (selection.ActiveCellRangeIndex + direction + rangeCount) % rangeCount;
                SpreadsheetCellRange cellRange = selection.CellRanges[index];

                // The active cell moves only if the target range's upper-left cell passes
                // CanSelect; otherwise the call silently leaves the active cell where it was.
                if (CanSelect(cellRange.UpperLeft))
                    selection.SetActiveCell(cellRange.UpperLeft, index);
            }
        }
        #endregion //CellInNextSelectionRange

        #region ChangeIndent
        internal void ChangeIndent(bool increase)
        {
			// We should not allow indenting on protected sheets.
			//
			bool? isProtected = this.GetSelectedTabProtectionState(WorksheetProtectionType.FormattingCells);
			
			// Any state other than true, whether false or null, stops the indent change and shows
			// the protected-worksheet prompt. IndentHelper only runs when every selected tab
			// yields true for FormattingCells.
			if (isProtected != true)
			{
				this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
				return;
			}

            IndentHelper.ChangeIndent(this, increase);
        }
        #endregion //ChangeIndent

        #region CircleInvalidData
        internal void CircleInvalidData()
        {
            // The count is taken before re-circling so the layout is marked dirty whenever circles
            // existed before or exist after. Only when both counts are zero is a redraw skipped.
            int previousCount = this._worksheet.CellsWithInvalidValueCircles.Count;

            this._worksheet.CircleCellsWithInvalidData();

            if (previousCount != 0 || this._worksheet.CellsWithInvalidValueCircles.Count != 0)
            {
                this.IsLayoutDirty = true;
            }
        }
        #endregion //CircleInvalidData

        #region ClearCellContents

        /// <summary>
        /// Clears values in the given ranges, or in the active pane's selection when ranges is
        /// null, across all selected tabs. It returns Cancelled when merged cells intersect or the
        /// user cancels a blocked-region prompt, and Error when a blocked region is declined.
        /// Otherwise it returns Success, even if some locked cells were skipped.
        /// </summary>
        internal SpreadsheetOperationResult ClearCellContents(SpreadsheetUserPromptTrigger promptTrigger, bool canCancel, SpreadsheetCellRange[] ranges = null, LockedEditRangeInfoForOperation lockedRangeInfoForActiveWorksheet = null)
        {
            if (ranges == null)
            {
                SpreadsheetPane activePane = this.ActivePane;
                if (activePane != null && ranges == null)
                    ranges = activePane.Selection.CellRanges.ToArray();
            }

            if (ranges != null)
            {
                // Passing true for both arguments widens the selection to cover the merged cells
                // and shows the IntersectsMergedCells prompt before cancelling.
                if (this.DoesSelectionIntersectMergedCells(true, true))
                    return SpreadsheetOperationResult.Cancelled;

                // check if Blocked
                List<WorksheetRegion> blockedRegions = new List<WorksheetRegion>();

                // We need to consider the selection(s) in all selected tabs when verifying
                // the operation.
                //
                foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
                    blockedRegions.AddRange(SpreadsheetUtilities.GetWorksheetRegions(tab.Worksheet, ranges));

                WorksheetRegion[] worksheetRegions = blockedRegions.ToArray();

                HashSet<IRegionBlockingValue> storedBlockingValues = new HashSet<IRegionBlockingValue>();
                
                try
                {
                    // VerifyBlockedRegions fills storedBlockingValues with the values that block
                    // these regions. It throws if the regions cannot be cleared, and the exception
                    // is handed to the prompt.
                    Synetors.Documents.Excel.Utilities.VerifyBlockedRegions(worksheetRegions, storedBlockingValues);
                }
                catch (Exception ex)
                {
					// A true prompt result means the user cancelled; any other answer ends the
					// operation with Error, and no values are cleared in either case.
					if (_onPrompt(new SpreadsheetUserPromptInfo(promptTrigger, null, ex, null, canCancel)))
						return SpreadsheetOperationResult.Cancelled;
					
					return SpreadsheetOperationResult.Error;
                }

                bool blockedByProtectedRegions = false;

                foreach (IRegionBlockingValue blockingValue in storedBlockingValues)
                {
					// We may need to skip protected cells.
					//
					if (lockedRangeInfoForActiveWorksheet != null)
					{
						Worksheet worksheet = blockingValue.BlockedRegion.Worksheet;

						// Only the active worksheet, and only when it is protected, has its locked
						// cells honoured here. A blocking value whose region has locked cells is
						// left in place and the protection prompt is scheduled for the end.
						if (worksheet.IsProtected && worksheet == this._worksheet)
						{
							LockedEditRangeInfoForWorksheet info = lockedRangeInfoForActiveWorksheet.GetWorksheetInfo(worksheet);

							WorksheetRegionAddress address = blockingValue.BlockedRegion.Address;
							if (!this.IsUnlocked(worksheet, address.FirstRowIndex, address.FirstColumnIndex, address.LastRowIndex, address.LastColumnIndex, info))
							{
								blockedByProtectedRegions = true;
								continue;
							}
						}
					}

                    // Blocking values are removed before any cell is cleared, so the later
                    // SetCellValue(null) calls are not rejected by them.
                    blockingValue.RemoveFromRegion();
                }

                WorksheetRegionAddress[] addresses = new WorksheetRegionAddress[ranges.Length];
                for (int i = 0; i < addresses.Length; i++)
                    addresses[i] = SpreadsheetUtilities.ToWorksheetRegionAddress(ranges[i]);

				// We only need to check for intersecting tables when we have multiple selected tabs and
				// when we are not causing an edit error.
				//
				bool checkForIntersectingTables = _tabManager.SelectedTabs.Count > 1 && promptTrigger != SpreadsheetUserPromptTrigger.EditError;
				
				// We should clear the selection for all selected tabs, not just the active worksheet.
				//
				foreach (SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs)
				{
                    Worksheet worksheet = tabInfo.Worksheet;

					// When grouped tabs are cleared and a table is hit, that one worksheet is
					// skipped after a ClearingTableCollisionPreventsOperation prompt, and the loop
					// moves on to the next tab.
					if (checkForIntersectingTables && IntersectsTable(worksheet, addresses))
					{
						this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.ClearingTableCollisionPreventsOperation, null, null, worksheet, canCancel));
						continue;
					}

					// Locked-range information applies only to the protected active worksheet;
					// other selected tabs get null and are cleared without lock checks.
					LockedEditRangeInfoForWorksheet worksheetInfo = (
						worksheet.IsProtected &&
						worksheet == this._worksheet && 
						lockedRangeInfoForActiveWorksheet != null) ?
						lockedRangeInfoForActiveWorksheet.GetWorksheetInfo(worksheet) : null;

					WorksheetTableCollection tables = worksheet.Tables;

						// remove any tables in any worksheet where it intersects
						for (int i = tables.Count - 1; i >= 0; i--)
						{
							// Tables are walked from the last index down so that RemoveAt does not
							// shift tables not yet visited. A table is removed only when a cleared
							// region contains its whole address, not when it merely overlaps it.
							WorksheetRegionAddress tableWholeAddress = tables[i].WholeTableAddress;

							for (int k = 0; k < worksheetRegions.Length; k++)
							{
								if (worksheetRegions[k].Address.Contains(tableWholeAddress))
								{
									tables.RemoveAt(i, false);
									break;
								}
							}
						}

						#region try
						{
							bool wasPreventingChanges = worksheet.PreventImplicitSetCellValueChanges;
							// Implicit value changes are suppressed while cells are nulled, and
							// the previous setting is restored in the finally block even if
							// clearing throws.
							worksheet.PreventImplicitSetCellValueChanges = true;

							try
							{
								WorksheetItemCollection<WorksheetRow> rows = worksheet.Rows;
                                
								foreach (SpreadsheetCellRange cellRange in ranges)
								{
									LockedEditRangeInfoForCellRange lockedInfo = worksheetInfo != null ?
										   LockedEditRangeInfoForCellRange.Create(worksheetInfo, cellRange.FirstRow, cellRange.FirstColumn, cellRange.LastRow, cellRange.LastColumn) : null;

									// Only get the rows for this group of cells.
									foreach (WorksheetRow row in rows.GetItemsInRange(cellRange.FirstRow, cellRange.LastRow))
									{
										int rowIndex = row.Index;

										for (int col2 = cellRange.FirstColumn; col2 <= cellRange.LastColumn; col2++)
										{
											// GetCellRange yields the merged range containing the
											// cell, or a single-cell range. For a merged range,
											// the cell that actually holds the value is its
											// upper-left cell, or the first visible cell when one
											// exists.
											SpreadsheetCellRange range = this.GetCellRange(rowIndex, col2, worksheet);
											SpreadsheetCell cellToClear = range.UpperLeft;

											if (!range.IsSingleCell)
											{
												SpreadsheetCell? firstVisibleCell = this.GetFirstVisibleCell(range, worksheet);

												if (firstVisibleCell != null)
													cellToClear = firstVisibleCell.Value;
											}

											// Each merged range is cleared exactly once, on the
											// row holding its value cell. For merged B2:D3 (rows
											// 1-2, columns 1-3), row 1 at col2 = 1 clears B2; at
											// col2 = 2 the value cell lies to the left, so col2
											// jumps to 3 and the loop's increment moves it to 4.
											// Row 2 never matches, so it jumps the same way.
											if (cellToClear.Row == rowIndex && cellToClear.Column >= col2)
											{
												// We need to ensure we can clear the cells.
												//
												if (lockedInfo != null && worksheet.GetCellFormatElementReadOnly(row, (short)cellToClear.Column).LockedResolved == ExcelDefaultableBoolean.True &&
													lockedInfo.IsUnlocked(rowIndex, cellToClear.Column) == false)
												{
													blockedByProtectedRegions = true;
													continue;
												}
												else
												{
													row.SetCellValue(cellToClear.Column, null);
												}
											}
											else
											{
												col2 = range.LastColumn;
											}
										}
									}
								}
							}
							finally
							{
								worksheet.PreventImplicitSetCellValueChanges = wasPreventingChanges;
							}
						}
						#endregion //try

						bool anyHyperlinksWithStyleRemoved;
						// Hyperlinks over the cleared ranges are removed per worksheet, with false
						// as the first argument so hyperlink styling is left on the cells.
						this.RemoveHyperlinks(false, false, out anyHyperlinksWithStyleRemoved, worksheet, (IList<SpreadsheetCellRange>)ranges);
				}

				// The protection prompt is shown at most once, after every tab has been processed,
				// however many locked cells or blocking values were skipped.
				if (blockedByProtectedRegions)
				{
					this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
				}
            }

            return SpreadsheetOperationResult.Success;
        }
        #endregion //ClearCellContents

        #region ClearFormats

        /// <summary>
        /// Clears the formatting from the cells in the current selection.
        /// </summary>
        /// <param name="verifyNotIntersectingMergedCells">
        /// True to verify the selection does not intersect merged cells
        /// </param>
        /// <param name="verifyCanClearFormats">
        /// True to verify that the formatting can be cleared. This will be false when the operation was delayed
        /// until a password for a protected worksheet is provided.
        /// </param>
        internal void ClearFormats(bool verifyNotIntersectingMergedCells, bool verifyCanClearFormats, bool canPromptForPassword = true)
        {
            // Nothing happens without an active pane. The protection check can defer to a password
            // prompt and then re-enter this method.
            SpreadsheetPane activePane = this.ActivePane;
            if (activePane == null)
                return;

            HashSet<WorksheetMergedCellsRegion> mergedRegions = new HashSet<WorksheetMergedCellsRegion>();

            // When the selection hits merged cells it is widened and the method returns without
            // clearing, so the user sees the extended selection first. The prompt is shown only if
            // verifyNotIntersectingMergedCells is true. mergedRegions collects the merged regions
            // found during the check.
            if (this.DoesSelectionIntersectMergedCells(updateSelectionIfExtended: true, 
                prompt: verifyNotIntersectingMergedCells, 
                intersectingRegions: mergedRegions))
            {
                return;
            }

            SpreadsheetSelection selection = activePane.Selection;
            if (verifyCanClearFormats)
            {
                bool? isProtected = this.GetSelectedTabProtectionState(WorksheetProtectionType.FormattingCells);

                if(isProtected != true)
                {
                    // SkipOperation ends the clear. ReverifyProtection re-runs the method with
                    // canPromptForPassword false, so the user cannot be prompted a second time.
                    // Any other result falls through and the formats are cleared.
                    switch (this.CanPerformProtectedAction(selection, false, true, canPromptForPassword))
                    {
                        case Synetors.Controls.Grids.Core.ExcelSheetPaneManager.ProtectedActionResult.SkipOperation:
                            return;
                        case Synetors.Controls.Grids.Core.ExcelSheetPaneManager.ProtectedActionResult.ReverifyProtection:
                            // The user entered the password, since the protection state may have changed once the sheet
                            // was unprotected, we'll re-check.
                            this.ClearFormats(verifyNotIntersectingMergedCells, true, false);
                            return;
                    }
                }
            }

            // Merged regions found in the selection are unmerged before formats are cleared, once
            // the protection check lets the clear go ahead.
            foreach (WorksheetMergedCellsRegion mergedRegion in mergedRegions)
                mergedRegion.Worksheet.MergedCellsRegions.Remove(mergedRegion);

            // Formats are cleared by assigning the workbook's built-in Normal style with no format
            // options. Comparisons against normalStyle.StyleFormatInternal are by reference, which
            // is how already-normal formats are detected and skipped.
            WorkbookStyle normalStyle = this._worksheet.Workbook.Styles.GetBuiltInStyle(BuiltInStyleType.Normal);

			// Consider all the selected tabs.
			//
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				Worksheet worksheet = tab.Worksheet;

				#region Row Loop
                WorksheetItemCollection<WorksheetRow> rows = worksheet.Rows;

				foreach (SpreadsheetCellRange range in selection.CellRanges)
				{
					// Row and column selections are handled here for individual cells and then
					// again in the Row Selections and Column Selections blocks, which reset the
					// row and column formats themselves.
					bool isRowSelection = selection.IsRowSelection(range);
					bool isColumnSelection = selection.IsColumnSelection(range);

					// When there are column blocks with specific formatting, the rows
					// need to be initialized.
					//
					bool rowsNeedInit = false;

					if(!isColumnSelection)
					{
						for (int j = range.FirstColumn; j <= range.LastColumn; j++)
						{
							// The first column in the range whose column block carries a
							// non-Normal format sets rowsNeedInit, and the scan stops there.
							if (!object.ReferenceEquals(
								worksheet.GetColumnBlock((short)j).CellFormat,
								normalStyle.StyleFormatInternal))
							{
								rowsNeedInit = true;

								for (int i = range.FirstRow; i <= range.LastRow; i++)
								{
									// Reading each row through the Rows indexer, rather than
									// GetIfCreated, makes every row in the range available to the
									// following GetItemsInRange loop. GetType only discards the
									// result.
									worksheet.Rows[i].GetType();
								}

								break;
							}
						}
					}

                    // Only get the rows for this group of cells.
                    foreach (WorksheetRow row in rows.GetItemsInRange(range.FirstRow, range.LastRow))
					{
                        // A row with its own non-Normal format gets every column in the range
                        // reset, not just its cells with data. The cell-by-cell pass below is then
                        // skipped for that row.
                        if (!isRowSelection && row.HasCellFormat && !object.ReferenceEquals(row.CellFormatInternal.Element, normalStyle.StyleFormatInternal))
                        {
                            for (int col = range.FirstColumn; col <= range.LastColumn; col++)
                            {
                                WorksheetCellFormat format2 = row.GetCellFormatInternal((short)col);
                                format2.FormatOptions = WorksheetCellFormatOptions.None;
                                format2.Style = normalStyle;
                            }

                            continue;
                        }

                        WorksheetColumnBlock block = null;
                        int column = range.FirstColumn;

                        foreach (CellDataContext cell in row.GetCellsWithData(range.FirstColumn, range.LastColumn))
                        {
                            // The gaps between data cells still inherit formatting from column
                            // blocks, so they are given explicit Normal cell formats too. This
                            // only happens when some column block in the range is non-Normal and
                            // the range is not a whole-column selection.
                            if (rowsNeedInit && !isColumnSelection && column != cell.ColumnIndex)
                            {
                                for (; column < cell.ColumnIndex; column++)
                                {
                                    if (block == null || column > block.LastColumnIndex)
                                    {
                                        block = worksheet.GetColumnBlock((short)column);

                                        // A column block already using the Normal format needs no
                                        // work, so column jumps to the block's last index and the
                                        // loop increment moves to the next block. For a Normal
                                        // block covering columns 3-10, column goes 3 → 10 → 11.
                                        if (object.ReferenceEquals(block.CellFormat, normalStyle.StyleFormatInternal))
                                        {
                                            column = block.LastColumnIndex;
                                            continue;
                                        }
                                    }

                                    WorksheetCellFormat format2 = row.GetCellFormatInternal((short)column);
                                    format2.FormatOptions = WorksheetCellFormatOptions.None;
                                    format2.Style = normalStyle;
                                }
                            }

                            // Data cells are reset only if they carry a format other than Normal.
                            if (cell.HasFormat && !object.ReferenceEquals(cell.CellFormatData, normalStyle.StyleFormatInternal))
                            {
                                WorksheetCellFormat cellFormat = row.GetCellFormatInternal(cell.ColumnIndex);
                                cellFormat.FormatOptions = WorksheetCellFormatOptions.None;
                                cellFormat.Style = normalStyle;
                            }

                            // column tracks the first column not yet handled, so the next gap
                            // starts just after this data cell.
                            column = cell.ColumnIndex + 1;
                        }

                        // After the last data cell, the remaining columns up to range.LastColumn
                        // are filled the same way, skipping Normal column blocks a whole block at
                        // a time.
                        if (rowsNeedInit && !isColumnSelection)
                        {
                            for (; column <= range.LastColumn; column++)
                            {
                                if (block == null || column > block.LastColumnIndex)
                                {
                                    block = worksheet.GetColumnBlock((short)column);

                                    if (object.ReferenceEquals(block.CellFormat, normalStyle.StyleFormatInternal))
                                    {
                                        column = block.LastColumnIndex;
                                        continue;
                                    }
                                }

                                WorksheetCellFormat format2 = row.GetCellFormatInternal((short)column);
                                format2.Style = normalStyle;
                                format2.FormatOptions = WorksheetCellFormatOptions.None;
                            }
                        }
					}
				}
				#endregion //Row Loop

				#region Row Selections

				// We also need to reset the formats of the rows that are selected by the user.
				WorksheetCellFormatData defaultCellFormat = new WorksheetCellFormatData(worksheet.Workbook, WorksheetCellFormatType.CellFormat);

				foreach (Range<int> rowRange in selection.SelectedRows)
				{
                    foreach (WorksheetRow row in rows.GetItemsInRange(rowRange.Start, rowRange.End))
                    {
                        // The options mask is every CellFormatValueChangedOptions flag except the
                        // two synchronisation-prevention flags, so style and cell synchronisation
                        // still take place when the row format is reset. Rows without their own
                        // format are left alone.
                        if (row.HasCellFormat)
                            row.CellFormatInternal.SetFormatting(defaultCellFormat, ~(CellFormatValueChangedOptions.PreventCellToStyleSyncronization | CellFormatValueChangedOptions.PreventStyleToCellSyncronization));
                    }

				}

				#endregion //Row Selections

				#region Column Selections

				// Columns are compared against the workbook's default cell format element, not
				// against Normal, to decide whether a column block needs resetting.
				WorksheetCellFormatData defaultElement = worksheet.Workbook.CellFormats.DefaultElement;

				foreach (Range<int> columnRange in selection.SelectedColumns)
				{
					for (int col = columnRange.Start; col <= columnRange.End; col++)
					{
						WorksheetColumnBlock block = worksheet.GetColumnBlock((short)col);

						if (block.CellFormat != null && !defaultElement.EqualsInternal(block.CellFormat))
						{
							// Only the part of the block inside the selected column range is
							// reset. Selecting columns 2-4 inside a formatted block spanning 0-9
							// resets columns 2, 3 and 4.
							int lastColumn = Math.Min(columnRange.End, (int)block.LastColumnIndex);

							for (int k = col; k <= lastColumn; k++)
								worksheet.Columns[k].CellFormatInternal.SetFormatting(defaultCellFormat, CellFormatValueChangedOptions.UpdateCellsInColumn);
						}

						// Jumping to the block's last column lets the loop increment move straight
						// to the next block. In the 0-9 example col becomes 9, then 10, which ends
						// a 2-4 range.
						col = block.LastColumnIndex;
					}
				}

				#endregion //Column Selections
			}
        }

        #endregion //ClearFormats

        #region ClearValidationCircles
        internal void ClearValidationCircles()
        {
            // The layout is dirtied only when circles were actually removed.
            if (this._worksheet.CellsWithInvalidValueCircles.Count > 0)
            {
                this._worksheet.CellsWithInvalidValueCircles.Clear();
                this.IsLayoutDirty = true;
            }
        }
        #endregion //ClearValidationCircles

        #region CreateCellEditInfo
        internal SpreadsheetCellEditInfo CreateCellEditInfo(SpreadsheetCell cell)
        {
            // A cell inside a merged region is edited as that region: its format comes from the
            // region's first cell, and its value info is built from the region rather than from
            // the individual cell.
            WorksheetMergedCellsRegion mergedCellsRegion = this._worksheet.GetCellAssociatedMergedCellsRegion(cell.Row, (short)cell.Column);

            WorksheetRow row = null;
            WorksheetCellFormatData formatData = null;

            SpreadsheetCellValueInfo formatter;
            if (null == mergedCellsRegion)
            {
                row = this._worksheet.Rows[cell.Row];

                formatData = this.GetCellFormatElementReadOnly(row, cell.Row, (short)cell.Column);
                formatter = SpreadsheetUtilities.CreateCellInfo(row, (short)cell.Column);
            }
            else
            {
                // GetIfCreated may return null when the merged region's first row does not exist
                // yet; the format lookup is given the row and column indexes as well.
                formatData = this.GetCellFormatElementReadOnly(this._worksheet.Rows.GetIfCreated(mergedCellsRegion.FirstRow), mergedCellsRegion.FirstRow, mergedCellsRegion.FirstColumnInternal);


                formatter = SpreadsheetUtilities.CreateCellInfo(mergedCellsRegion);
            }

            // The hyperlink is looked up at the formatter's start row and column, which for a
            // merged region is its first cell.
            WorksheetHyperlink link = this._worksheet.GetCellHyperlink(formatter.RowWithValue, formatter.StartRowIndex, (int)formatter.StartColumnIndex);
            bool? isHyperlinkVisited = this.GetHasVisitedHyperlink(link);

            this.InitializeFormatter(formatter, isHyperlinkVisited, formatData, false);

            // The visited state is nullable; the edit info records true only when it is exactly
            // true, and null counts as not visited.
            return new SpreadsheetCellEditInfo(formatter, formatData, isHyperlinkVisited == true);
        }
        #endregion //CreateCellEditInfo	
    
        #region DoesCellHaveValue

        /// <summary>
        /// Looks up the row and cell block without creating them, so asking about an empty cell
        /// never adds rows or blocks. Returns false when either is missing.
        /// </summary>
        internal bool DoesCellHaveValue(int row, int column)
        {
            WorksheetRow wsRow = this._worksheet.Rows.GetIfCreated(row);

            if (wsRow != null)
            {
                WorksheetCellBlock cellBlock = wsRow.TryGetCellBlock((short)column);

                if (cellBlock != null && cellBlock.DoesCellHaveValue((short)column))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns a value indcating if the first cell of the region has a cell value.
        /// </summary>
        /// <param name="region">The region to chec</param>
        /// <returns>True if a value exists. False otherwise.</returns>
        private bool DoesCellHaveValue(WorksheetMergedCellsRegion region)
        {
            // Only the merged region's first row and column are consulted, since that is where a
            // merged region's value is stored.
            WorksheetRegionAddress addr = region.Address;
            return DoesCellHaveValue(addr.FirstRowIndex, (int)addr.FirstColumnIndex);
        }
        #endregion //DoesCellHaveValue

        #region DeleteCells
        /// <summary>
        /// shiftLeft true shifts the remaining cells left, false shifts them the other way, and
        /// null lets the method choose. With null, whole-row or whole-column selections are deleted
        /// as rows and/or columns instead.
        /// </summary>
        internal void DeleteCells(bool? shiftLeft)
        {
            SpreadsheetPane activePane = this.ActivePane;
            if (activePane == null)
                return;

            SpreadsheetSelection selection = activePane.Selection;

            if (selection.HasMixedCellSelection)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, null, null, SpreadsheetCommandType.DeleteRows, false));
                return;
            }

            if (selection.HasOverlappingRanges)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, null, null, SpreadsheetCommandType.DeleteRows, false));
                return;
            }

            // An explicit direction that conflicts with a whole-row (for left) or whole-column
            // (for vertical) selection makes the call do nothing, without a prompt.
            if (shiftLeft == true && selection.SelectedRows.Count > 0)
                return;

            if (shiftLeft == false && selection.SelectedColumns.Count > 0)
                return;

            if (shiftLeft == null)
            {
                if (selection.SelectedRows.Count > 0)
                {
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

                // Only the first range decides the direction. A range taller than wide, for
                // example 5 rows by 2 columns, shifts left; one wider than tall does not.
                SpreadsheetCellRange cellRange = selection.CellRanges[0];

                if (cellRange.Height > cellRange.Width)
                {
                    shiftLeft = true;
                }
                else if (cellRange.Width > cellRange.Height)
                {
                    shiftLeft = false;
                }
                else
                {
                    // For a square range, any column with a data cell below the range's last row
                    // selects shiftLeft false, so that data moves up into place; with nothing
                    // below, the cells shift left.
                    for (int columnIndex = cellRange.FirstColumn; columnIndex <= cellRange.LastColumn; columnIndex++)
                    {
                        if (this.GetCellWithDataInDirection(cellRange.LastRow, columnIndex, Direction.Down, null, false, true).HasValue)
                        {
                            shiftLeft = false;
                            break;
                        }
                    }

                    if (shiftLeft == null)
                        shiftLeft = true;
                }
            }

            // A null or true result from AreSelectedTabsProtected blocks the deletion with the
            // protection prompt; only false lets it go ahead.
            if (this.AreSelectedTabsProtected() != false)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }

            SpreadsheetCellRange[] cellRanges = selection.CellRanges.ToArray();
            // Every range of the selection is deleted on every selected tab, in the order the
            // ranges appear in the selection.
            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                foreach (SpreadsheetCellRange cellRange in cellRanges)
                {
                    Worksheet worksheet = tab.Worksheet;
                    WorksheetRegionAddress worksheetRegionAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(cellRange);
                    worksheet.DeleteCells(worksheetRegionAddress, shiftLeft == true);
                }
            }
        }
        #endregion //DeleteCells

        #region DeleteColumns
        /// <summary>
        /// Deletes the selected columns on every selected tab. It refuses mixed or overlapping
        /// selections, selections where some tab's protection state for DeletingColumns is not
        /// true, and selections where any tab has locked cells.
        /// </summary>
        internal void DeleteColumns()
        {
            SpreadsheetPane activePane = this.ActivePane;
            if (activePane == null)
                return;

            SpreadsheetSelection selection = activePane.Selection;

            if (selection.HasMixedCellSelection)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, null, null, SpreadsheetCommandType.DeleteColumns, false));
                return;
            }

            if (selection.HasOverlappingRanges)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, null, null, SpreadsheetCommandType.DeleteColumns, false));
                return;
            }

            Range<int>[] selectedColumns;

            if (this.GetSelectedTabProtectionState(WorksheetProtectionType.DeletingColumns) != true)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }


            // The column ranges are reversed so the later ones are removed first. When AllColumns
            // lists ranges in ascending order, removing 7-8 before 2-3 keeps index 2 pointing at
            // the same column; the other way round, 7-8 would already have shifted to 5-6.
            selectedColumns = selection.AllColumns.Reverse().ToArray();

            // Consider all selected tabs.
            //
            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                // Every tab is checked before any column is removed, so a locked cell on one tab
                // cancels the deletion on all of them.
                if (!IsUnlocked(tab.Worksheet, selection))
                {
                    this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.DeletingLockedColumnCells, null, null, null, false));
                    return;
                }
            }

            // Consider all selected tabs.
            //
            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                foreach (Range<int> columnRange in selectedColumns)
                {
                    // The count is inclusive: a range from 7 to 8 removes 8 - 7 + 1 = 2 columns.
                    tab.Worksheet.Columns.Remove(columnRange.Start, columnRange.End - columnRange.Start + 1);
                }
            }
        }
        #endregion //DeleteColumns

        #region DeleteRows
        /// <summary>
        /// Row counterpart of DeleteColumns. It refuses the same selection shapes and checks
        /// DeletingRows protection and locked cells on every tab before removing anything.
        /// </summary>
        internal void DeleteRows()
        {
            SpreadsheetPane activePane = this.ActivePane;
            if (activePane == null)
                return;

            SpreadsheetSelection selection = activePane.Selection;

            if (selection.HasMixedCellSelection)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections, null, null, SpreadsheetCommandType.DeleteRows, false));
                return;
            }

            if (selection.HasOverlappingRanges)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections, null, null, SpreadsheetCommandType.DeleteRows, false));
                return;
            }

            Range<int>[] selectedRows;

            if (this.GetSelectedTabProtectionState(WorksheetProtectionType.DeletingRows) != true)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }

            // Reversed for the same reason as in DeleteColumns, so removing rows does not shift
            // the rows in ranges still waiting to be removed.
            selectedRows = selection.AllRows.Reverse().ToArray();

            // We need to verify that the row is not locked.
            //
            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                if (!IsUnlocked(tab.Worksheet, selection))
                {
                    this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.DeletingLockedRowCells, null, null, null, false));
                    return;
                }
            }

            // Consider all selected tabs.
            //
            foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
            {
                foreach (Range<int> rowRange in selectedRows)
                {
                    // An inclusive count, as for columns: a range from 4 to 6 removes 3 rows.
                    tab.Worksheet.Rows.Remove(rowRange.Start, rowRange.End - rowRange.Start + 1);
                }
            }
        }
        #endregion //DeleteRows	

    #region Dispose
        internal void Dispose()
        {
            // There may still be some async code running to update worksheet 
            // information that was cleared during the deferred operation.
            this._deferredOperation.CancelPendingOperation();
            // Pending change actions are reset after cancelling, so nothing queued runs against
            // this manager once it is disposed. The listeners are then detached from the selected
            // tabs and from the resource provider when one exists.
            this._pendingChangeActions = ChangeActions.None;

            SpreadsheetUtilities.RemoveListener(this._tabManager.SelectedTabs, this._privateListener);

            if (_resourceProvider != null)
                SpreadsheetUtilities.RemoveListener(this._resourceProvider, this);
        }
        #endregion //Dispose	

        #region DoesSelectionIntersectMergedCells

        /// <summary>
        /// Returns true when some selection range partly covers a merged region, detected by
        /// ExtendRegionForMergedCells widening that range's address. Merged regions met along the
        /// way are added to intersectingRegions when a set is supplied. With no active pane the
        /// result is false.
        /// </summary>
        internal bool DoesSelectionIntersectMergedCells(bool updateSelectionIfExtended, bool prompt, HashSet<WorksheetMergedCellsRegion> intersectingRegions = null)
        {
            SpreadsheetPane pane = this.ActivePane;

            if (pane != null)
            {
                SpreadsheetSelection selection = pane.Selection;
                WorksheetRegionAddress[] addresses = new WorksheetRegionAddress[selection.CellRanges.Count];
                for (int i = 0; i < selection.CellRanges.Count; i++)
                    addresses[i] = SpreadsheetUtilities.ToWorksheetRegionAddress(selection.CellRanges[i]);

                bool intersects = false;

                // Consider all selected tabs.
                //
                foreach (SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs)
                {
                    Worksheet worksheet = tabInfo.Worksheet;

                    for (int i = 0; i < addresses.Length; i++)
                    {
                        WorksheetRegionAddress originalAddress = addresses[i];

                        // The addresses are widened in place and carried from one tab to the next,
                        // so a range widened for the first tab's merged cells is the starting
                        // point for the next tab.
                        worksheet.ExtendRegionForMergedCells(ref addresses[i], intersectingRegions);

                        if (addresses[i] != originalAddress)
                        {
                            intersects = true;

                            // If we aren't going to update the selection, we can short
                            // circuit. We need to set the intersects flag first in this
                            // case though.
                            //
                            if (false == updateSelectionIfExtended)
                                break;
                        }
                    }

                    if (intersects && false == updateSelectionIfExtended)
                        break;
                }

                if (intersects)
                {
                    if (updateSelectionIfExtended)
                    {
                        // The selection is replaced by the widened ranges, keeping the active cell
                        // and active range index. The Excel-side selection is then synchronised
                        // from the panes.
                        selection.ResetSelection(SpreadsheetUtilities.ToSheetCellRange(addresses), selection.ActiveCell, selection.ActiveCellRangeIndex, false);
                        this.UpdateExcelSelectionFromPanes();
                    }

                    if (prompt)
                        this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.IntersectsMergedCells, null, null, null, false));

                    return true;
                }
            }

            return false;
        }
        #endregion //DoesSelectionIntersectMergedCells

        #region EnsureIsInView

        /// <summary>
        /// Ensures that the cell is visible within a pane.
        /// </summary>
        /// <param name="pane">The pane in which the cell should be verified or null in which case all panes are updated.</param>
        /// <param name="cell">The cell that should be within the visible area.</param>
        /// <param name="ignorePartiallyVisibleItems">True to vertically scroll to bring the cells that is partially within view into full view.</param>
        /// <returns>True if the cell is out of view and the panes were scrolled</returns>
        internal bool EnsureIsInView(SpreadsheetPane pane, SpreadsheetCell cell, bool ignorePartiallyVisibleItems)
        {
            // Wraps the cell as a single-cell range and defers to the range overload, which does
            // the scrolling and reports whether it happened.
            return this.EnsureIsInView(pane, new SpreadsheetCellRange(cell.Row, cell.Column), ignorePartiallyVisibleItems);
        }
        #endregion //EnsureIsInView	
    
    
    #endregion //Methods

    }
}
