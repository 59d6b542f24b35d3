using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Synetors.Documents.Excel;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Grids.Core
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
		#region Methods

		#region Internal

		#region GetPaneExtentForSplitterDrop
		/// <summary>
		/// Returns the frozen pane size in twips for a splitter dropped at relativeOffset, or 0
		/// when no frozen pane should result. The offset is in zoomed content pixels past the
		/// header.
		/// </summary>
		internal int GetPaneExtentForSplitterDrop(bool isRow, double relativeOffset, double maxAvailableExtent, double headerExtent)
		{
			// Abort if the offset is within the header or beyond the available extent.
			if (relativeOffset <= 0 || relativeOffset >= maxAvailableExtent)
				return 0;

			IList<SpreadsheetScrollRegion> items = isRow ? this.RowItems : this.ColumnItems;

			// There cannot be a frozen area if there is only one row or column area.  Abort in this case.
			if (items.Count < 2)
				return 0;

			// Convert the parameter offset into the panes space by dividing by the zoom level.
			relativeOffset = relativeOffset / this.ZoomLevel;

			// Get the first items which will be either the first row or first column.
			SpreadsheetScrollRegion itemsRegion = items[0];

			WorksheetItemPosition position = itemsRegion.GetItemFromRelativeOffset(relativeOffset);

			// Get the pixel extent of the item before and after the relative offset provided in the
			// coordinate system of the scroll region.
			double previousPixelExtent = itemsRegion.GetRelativeOffset(position, true);
			double nextPixelExtent = itemsRegion.GetRelativeOffset(position, false);

			double pixelExtent;
			// The drop snaps to the nearer item boundary. With boundaries at 100 and 140 the
			// midpoint is 120, so an offset of 125 gives 140 and 115 gives 100.
			const double Halfway = 0.5;

			// If the offset is closer to the last item, use its offset as the pixel extent
			// for that row or column.
			if (relativeOffset > previousPixelExtent + (nextPixelExtent - previousPixelExtent) * Halfway)
				pixelExtent = nextPixelExtent;
			else
				// Otherwise use the previous item offset
				pixelExtent = previousPixelExtent;

			// Avoid setting 0 as the pixel extent.
			if (pixelExtent < 1 || pixelExtent >= maxAvailableExtent)
				return 0;

			// Translate the row or column offset from the pane's coordinate system to the
			// content presenter system by multiplying by the zoom level and adding the 
			// size of the headers.
			return ConvertPixelsToTwips(pixelExtent * this.ZoomLevel + headerExtent);
		}
		#endregion // GetPaneExtentForSplitterDrop

		#region GetPane

		internal SpreadsheetPane GetPane(int row, int column)
		{
			// Row-major pane index: with 2 column regions, pane (1, 0) is index 2.
			var zeroBasedIndex = row * this.Columns.Count + column;

			if(zeroBasedIndex < 0 || zeroBasedIndex >= this.Panes.Count)
				throw new ArgumentOutOfRangeException();

			return this.Panes[(int)zeroBasedIndex];
		}

		#endregion // GetPane

		#region GetPaneForCell
		internal SpreadsheetPane GetPaneForCell(SpreadsheetCell cell)
		{
			// Without frozen panes the active pane itself is returned, which may be null.
			var pane = this.ActivePane;

			if (null != pane && this.HasFrozenPanes)
			{
				// Panes are stored row-major, so this starts at the last (bottom-right) pane. A
				// cell in the frozen top rows moves one pane row up, and a cell in the frozen left
				// columns moves one pane left. With 2x2 panes, index 3 becomes 1, 2 or 0.
				var paneIndex = this.Rows.Count * this.Columns.Count - 1;

				// See if the cell being edited is in the frozen header row and adjust the 
				// index for the appropriate pane.
				if (this.Rows.Count > 1)
				{
					var rowRegion = this.Rows[0];
						
					if (rowRegion.IsFrozen && rowRegion.EndIndex >= cell.Row)
						paneIndex -= this.Columns.Count;
				}

				if (this.Columns.Count > 1)
				{
					var columnRegion = this.Columns[0];
						
					if (columnRegion.IsFrozen && columnRegion.EndIndex >= cell.Column)
						paneIndex -= 1;
				}

				pane = this.Panes[paneIndex];
			}

			return pane;
		}
		#endregion // GetPaneForCell

		#region GetPreviousCellInRange

		internal SpreadsheetCell? GetPreviousCellInRange(SpreadsheetCellRange range, SpreadsheetCell? startingCell)
		{
			int row;
			int col;

			// If the starting cell is within the range, decrement it first because
			// we are going to the previous cell.
			if (startingCell != null && range.Contains(startingCell.Value))
			{
				row = startingCell.Value.Row;
				// Starting from a merged cell, the search resumes left of the whole merged range,
				// not just left of the cell, so it does not land back in the same range.
				col = this.GetCellRange(row, startingCell.Value.Column).FirstColumn - 1;
			}
			// Otherwise, start at the very end (lower right)
			else
			{
				row = range.LastRow;
				col = range.LastColumn;
			}

			while (row >= range.FirstRow)
			{
				if (col < range.FirstColumn)
				{
					// Must decrease row first so that we get the loop exit condition
					// right, otherwise it is unnecessary to decrease the row.
					if (row > range.FirstRow)
					{
						// Wraps to the last column of the row above; on the first row the search
						// ends.
						--row;
						col = range.LastColumn;
					}
					else
						break;
				}

				// If the row is hidden, just decrease by 1
				if (_worksheet.IsRowHidden(row))
				{
					--row;
					continue;
				}
				// If the column is hidden, move to the column just to the 
				// left (first in the block - 1)
				WorksheetColumnBlock columnBlock = _worksheet.GetColumnBlock((short)col);
				if (columnBlock.Hidden)
				{
					// Skips the whole hidden column block in one step.
					col = columnBlock.FirstColumnIndex - 1;
					continue;
				}
				var cellRange = this.GetCellRange(row, col);

				var cell = cellRange.UpperLeft;

				// For multi-cell ranges, use the first visible cell of the range
				// if there is one.
				if (!cellRange.IsSingleCell)
				{
					var firstVisibleCell = this.GetFirstVisibleCell(cellRange);
					if (firstVisibleCell != null)
						cell = firstVisibleCell.Value;
				}

				// Returns only when the range's representative cell is the position being scanned.
				// Otherwise the position lies inside a merged range anchored elsewhere.
				if (cell.Column == col && cell.Row == row)
					return cell;

				// If we are in a multi-cell region on the same row, continue
				// to the next column to before the cell.
				if (cell.Row == row)
				{
					// The next pass reads the range again at the representative cell's column,
					// which then matches and is returned.
					col = cell.Column;
					continue;
				}

				// Otherwise move to the left of the range and continue.
				col = cellRange.FirstColumn - 1;
			}

			// All cells were searched and we couldn't find 
			// one to select.
			return null;
		}

		/// <summary>
		/// Returns null when no visible column lies before startingCol, including when startingCol
		/// is 0.
		/// </summary>
		internal int? GetPreviousVisibleColumn(int startingCol)
		{
			int col = startingCol - 1;

			// Decrement columns until we have a visible one to select.
			// If the column is hidden move before the first column in the block.
			while (col >= 0)
			{
				var block = _worksheet.GetColumnBlock((short)col);
				if (!block.Hidden)
					return col;

				col = block.FirstColumnIndex - 1;
			}
			return null;
		}

		/// <summary>
		/// In the default-hidden branch only rows present in the worksheet's Rows collection are
		/// tested, and the first unhidden one the enumeration yields is returned. A startingRow of
		/// 0 returns null.
		/// </summary>
		internal int? GetPreviousVisibleRow(int startingRow)
		{		
			// If all rows are hidden by default, only the rows that exist in the
			// worksheet can be visible, so search through those.
			if (_worksheet.DefaultRowHidden && startingRow > 0)
			{
				// Iterate to find the first visible row if we are using isAllRowsHiddenByDefault.
				var rows = _worksheet.Rows.GetItemsInRange(0, startingRow - 1, false);

				foreach (var row in rows)
				{
					if (!row.Hidden)
						return row.Index;
				}
			}
			else
			{
				int row = startingRow - 1;

				// Decrement rows until we have a visible one to select.
				while (row >= 0)
				{
					if (!_worksheet.IsRowHidden(row))
						return row;

					row--;
				}
			}

			return null;
		}
		#endregion // GetPreviousCellInRange

		#region GetSelectedTabProtectionState

		/// <summary>
		/// Tri-state result: true when every selected sheet allows the feature, false when none do,
		/// and null when they differ. A sheet allows it when it is unprotected or when all bits of
		/// protectionProperty are in AllowedFeatures. With a single selected tab only the active
		/// worksheet is checked.
		/// </summary>
		internal bool? GetSelectedTabProtectionState(WorksheetProtectionType protectionProperty)
		{
			bool isAllowedActiveWorkSheet = !_worksheet.IsProtected ||
					(_worksheet.Protection.AllowedFeatures & protectionProperty) == protectionProperty;

			if (this._tabManager.SelectedTabs.Count > 1)
			{
				foreach (SpreadsheetTabInfo item in this._tabManager.SelectedTabs)
				{
					Worksheet worksheet = item.Worksheet;
					bool isAllowedOtherWorkSheet = !worksheet.IsProtected ||
						(worksheet.Protection.AllowedFeatures & protectionProperty) == protectionProperty;

					if (isAllowedActiveWorkSheet != isAllowedOtherWorkSheet)
						return null;
				}
			}

			return isAllowedActiveWorkSheet;
		}
		#endregion // GetSelectedTabProtectionState

		#region GetUsedRange
		/// <summary>
		/// The result is at least minRows by minColumns, anchored at the used range's first cell;
		/// values below 1 count as 1. Used rows 5..5 with minRows 3 give rows 5..7.
		/// </summary>
		internal SpreadsheetCellRange GetUsedRange(bool includeShapes = false, int minRows = 1, int minColumns = 1)
		{
			WorksheetRegionAddress usedRegionAddress = _worksheet.GetUsedRange(
				_maxRangeAddress.FirstRow,
				_maxRangeAddress.LastRow,
				(short)_maxRangeAddress.FirstColumn,
				(short)_maxRangeAddress.LastColumn,
				includeShapes);

			if (minRows < 1) minRows = 1;
			if (minColumns < 1) minColumns = 1;

			return new SpreadsheetCellRange(
				usedRegionAddress.FirstRowIndex,
				usedRegionAddress.FirstColumnIndex,
				Math.Max(usedRegionAddress.LastRowIndex, (usedRegionAddress.FirstRowIndex + minRows) - 1),
				Math.Max(usedRegionAddress.LastColumnIndex, (usedRegionAddress.FirstColumnIndex + minColumns) - 1));
		}
		#endregion // GetUsedRange

		#region IntersectsTable
		/// <summary>
		/// Returns true on the first table-region overlap; no tables or no regions give false.
		/// </summary>
		internal static bool IntersectsTable(Worksheet worksheet, WorksheetRegionAddress[] regions)
		{
			foreach (WorksheetTable table in worksheet.Tables)
			{
				foreach (WorksheetRegionAddress ra in regions)
				{
					if (table.WholeTableAddress.IntersectsWith(ra))
						return true;
				}
			}
			return false;
		}
		#endregion // IntersectsTable

		#region HideRowsOrColumns
		internal void HideRowsOrColumns(bool hide, bool rows)
		{
			if (rows)
				this.HideRows(hide);
			else
				this.HideColumns(hide);
		}
		#endregion // HideRowsOrColumns

		#region InitializePaneSelectionFromWorksheet
		/// <summary>
		/// Seeds each pane's selection from the worksheet's stored selection. A pane with none gets
		/// a new one, stored back in the display options: the pane's top-left visible cell, widened
		/// to any merged range over it, with range 0 active.
		/// </summary>
		internal void InitializePaneSelectionFromWorksheet()
		{
			WorksheetDisplayOptions options = this._worksheet.DisplayOptions;
			options.VerifySelectionInfo();

			foreach (var pane in this.Panes)
			{
				var location = this.GetPaneLocation(pane);

				WorksheetPaneSelection wsSelection = options.Selection.GetSelection((PaneLocation)location);

				if (wsSelection == null)
				{
					wsSelection = new WorksheetPaneSelection();
					wsSelection.Location = (PaneLocation)location;
					wsSelection.ActiveCellRangesId = 0;
					int row = pane.RowScrollRegion.StartIndex;
					int column = pane.ColumnScrollRegion.StartIndex;
					wsSelection.ActiveCell = new WorksheetCellAddress(row, (short)column);

					WorksheetRegionAddress regionAddress = new WorksheetRegionAddress(row, row, (short)column, (short)column);
					_worksheet.ExtendRegionForMergedCells(ref regionAddress, null);
					wsSelection.Ranges.Add(regionAddress);

					options.Selection.PaneSelections.Add(wsSelection);
				}

				var selectionManager = pane.Selection;
				if (selectionManager.ResetSelection(
					SpreadsheetUtilities.ToSheetCellRange(wsSelection.Ranges), 
					SpreadsheetUtilities.ToSheetCell(wsSelection.ActiveCell), 
					wsSelection.ActiveCellRangesId,
					raiseEvents: false))
				{
					selectionManager.VerifyActiveCellResolved();
				}

				// Selection-changed notifications resume only after the selection was reset
				// without raising events.
				pane.SuppressSelectionChanged = false;
			}
		}
		#endregion // InitializePaneSelectionFromWorksheet
		#region InsertCells

		internal void InsertCells(bool? shiftRight)
		{
			var pane = this.ActivePane;

			if (pane == null)
				return;
			var selection = pane.Selection;

			if (selection.HasMixedCellSelection)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections,
					command: SpreadsheetCommandType.InsertColumns
				));
				return;
			}

			if (selection.HasOverlappingRanges)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections,
					command: SpreadsheetCommandType.InsertColumns
				));
				return;
			}

			// A shift direction that conflicts with whole selected rows or columns is ignored
			// without a prompt.
			if (shiftRight == true && selection.SelectedRows.Count > 0)
				return;

			if (shiftRight == false && selection.SelectedColumns.Count > 0)
				return;

			if (shiftRight == null)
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
				
				SpreadsheetCellRange range = selection.CellRanges[0];
				// The first range alone decides: a range taller than wide (3x1) shifts right, and
				// one wider than tall shifts down.
				if (range.Height > range.Width)
				{
					shiftRight = true;
				}
				else if (range.Width > range.Height)
				{
					shiftRight = false;
				}
				else
				{
					Debug.Assert(range.Height == range.Width);
	
					// For square ranges, shift the cells down if there is data below them.
					int firstColumn = range.FirstColumn;
					int lastColumn = range.LastColumn;
					// Square ranges shift down if any of their columns has data below the last
					// row, otherwise right.
					for (int column = firstColumn; column <= lastColumn; column++)
					{
						var cellWithDataInDirection = this.GetCellWithDataInDirection(range.LastRow, column, Direction.Down, null, false, true);
						if (cellWithDataInDirection != null)
						{
							shiftRight = false;
							break;
						}
					}

					// If we didn't find data going down for any of the columns, shift the cells to the right.
					if (shiftRight == null)
					{
						shiftRight = true;
					}
				}
			}

			var isProtected = this.AreSelectedTabsProtected();
			// A null result, where the selected sheets differ, is treated like protected too.
			if (isProtected != false)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}

			// The ranges are copied once so every selected sheet receives the same ranges.
			var selectionRanges = selection.CellRanges.ToArray();

			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				foreach (SpreadsheetCellRange range in selectionRanges)
					tab.Worksheet.InsertCells(range.ToWorksheetRegionAddress(),
						shiftRight == true);
			}
		}

		#endregion // InsertCells
		#region InsertColumns

		internal void InsertColumns()
		{
			var pane = this.ActivePane;

			if (pane == null)
				return;
			var selection = pane.Selection;

			if (selection.HasMixedCellSelection)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
					(SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections,
					command: SpreadsheetCommandType.InsertColumns
				));
				return;
			}

			if (selection.HasOverlappingRanges)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
					(SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections,
					command: SpreadsheetCommandType.InsertColumns
				));
				return;
			}

			bool? isProtected = this.GetSelectedTabProtectionState(WorksheetProtectionType.InsertColumns);
			// Only a uniform "allowed" proceeds; a mixed result (null) is treated like protected.
			if (isProtected != true)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}

			// Ranges are inserted in the reverse of AllColumns' order. When that order is
			// ascending, inserting at the higher index first keeps the lower ranges' indices
			// valid. A range 2..4 inserts 3 columns at 2.
			var selectedColumnsRanges = selection.AllColumns.Reverse().ToArray();
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				foreach (Range<int> range in selectedColumnsRanges)
					tab.Worksheet.Columns.Insert(range.Start, range.End - range.Start + 1);
			}
		}

		#endregion // InsertColumns
		#region InsertRows

		internal void InsertRows()
		{
			var pane = this.ActivePane;

			if (pane == null)
				return;
			var selection = pane.Selection;

			if (selection.HasMixedCellSelection)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				( SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections,
					command: SpreadsheetCommandType.InsertRows
				));
				return;
			}

			if (selection.HasOverlappingRanges)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				( SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections,
					command: SpreadsheetCommandType.InsertRows
				));
				return;
			}

			var isProtected = this.GetSelectedTabProtectionState(WorksheetProtectionType.InsertRows);
			if (isProtected != true)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}

			// Same reverse ordering as for columns.
			var selectedRowsRanges = selection.AllRows.Reverse().ToArray();

			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				foreach (Range<int> range in selectedRowsRanges)
					tab.Worksheet.Rows.Insert(range.Start, range.End - range.Start + 1);
			}
		}

		#endregion // InsertRows
		#region Invalidate

		internal void Invalidate()
		{
			this.IsLayoutDirty = true;
		}

		#endregion // Invalidate
		#region Measure

		internal Size Measure(Size availableSize)
		{
			this.VerifyRangeSizes();

			// Verify the available size
			if (availableSize.IsEmpty)
				availableSize = new Size();

			// An unbounded height is replaced by the used range's height in pixels, so the
			// returned size is never infinite.
			if (double.IsInfinity(availableSize.Height))
				availableSize.Height = this.GetPixelsFromRowItemPosUnits((long)_usedRangeSize.Height);

			if (double.IsInfinity(availableSize.Width))
				availableSize.Width = this.GetPixelsFromColumnItemPosUnits((long)_usedRangeSize.Width);

			// Layout runs only when the size changed or the layout was invalidated. Each axis
			// drops its scroll cache only if its own dimension changed.
			if (availableSize != this._availableSize || this.IsLayoutDirty)
			{
				if (availableSize.Width != _availableSize.Width)
					this.InvalidateScrollCache(this.Columns);

				if (availableSize.Height != _availableSize.Height)
					this.InvalidateScrollCache(this.Rows);

				this.VerifyBeforeMeasure();

				this.VerifyHasCellValueChanged();

				this.IsLayoutDirty = false;

				// The panes are not redefined here, so they don't change in the middle of a measure.

				// Remember the available size so we know it has already been measured if things get called again.
				this._availableSize = availableSize;

				// Measure and define the items in the horizontal direction.
				this.MeasureItems(
					this.Columns,
					availableSize.Width,
					this.SplitterWidth,
					this._worksheet.Workbook.MaxColumnCount - 1,
					this.GetColumnPositions,
					this.GetPixelsFromColumnItemPosUnits,
					this.GetItemPosUnitFromColumnPixels,
					this.GetPreviousVisibleColumn,
					this.GetNextVisibleColumn);

				// Measure and define the items in the vertical direction.
				this.MeasureItems(
					this.Rows,
					availableSize.Height,
					this.SplitterHeight,
					this._worksheet.Workbook.MaxRowCount - 1,
					this._worksheet.GetRowPositions,
					this.GetPixelsFromRowItemPosUnits,
					this.GetItemPosUnitFromRowPixels,
					this.GetPreviousVisibleRow,
					this.GetNextVisibleRow);

				this.VerifyScrollExtents();

				this.VerifyPaneInfo();

				// Each column region is paired with the first row region and each row region with
				// the first column region; this needs at least one of each.
				foreach (var column in this.Columns)
				{
					column.AdjacentRowColumn = this.Rows[0];
				}

				foreach (var row in this.Rows)
				{
					row.AdjacentRowColumn = this.Columns[0];
				}

				this.VerifyActivePane(true);

				this.UpdateExcelScrollOffsets();
			}

			return availableSize;
		}

		#endregion // Measure
		#region MergeCells

		internal void MergeCells(SpreadsheetCellMergeOperation operation)
		{
			var pane = this.ActivePane;

			if (pane == null)
				return;

			var selection = pane.Selection;
			
			if (operation == SpreadsheetCellMergeOperation.Merge
				|| operation == SpreadsheetCellMergeOperation.MergeAcross)
			{
				// Overlapping ranges stop Merge and MergeAcross without a prompt; MergeAndCenter
				// and UnMerge go on.
				if (selection.HasOverlappingRanges)
				{
					return;
				}
			}

			var isProtected = this.AreSelectedTabsProtected();
			if (isProtected != false)
			{
				this._onPrompt.Invoke(new SpreadsheetUserPromptInfo
				(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}

			// One info per selected tab, at the same index as in SelectedTabs.
			MergedCellOperationInfo[] operationsInfo = new MergedCellOperationInfo[_tabManager.SelectedTabs.Count];
			var originalRanges = selection.CellRanges.ToArray();

			var rangesToProcess = selection.CellRanges.ToArray();
			bool hasUpdatedSelection = false;
            for (int i = 0; i < operationsInfo.Length; i++)
            {
				operationsInfo[i] = new MergedCellOperationInfo(_tabManager.SelectedTabs[i].Worksheet, originalRanges);

                if (operationsInfo[i].HasUpdatedSelection)
                {
                    hasUpdatedSelection = true;
                    for (int j = 0; j < rangesToProcess.Length; j++)
                    {
                        // The selection grows to the union of each sheet's expanded ranges, so it
                        // covers merged regions on every selected sheet. This relies on each
                        // sheet's RangesToProcess lining up index for index with the original
                        // ranges.
                        rangesToProcess[j] = rangesToProcess[j].Union(operationsInfo[i].RangesToProcess[j]);
                    }
                }
            }

            if (hasUpdatedSelection)
            {
                selection.ResetSelection(rangesToProcess, selection.ActiveCell, selection.ActiveCellRangeIndex, raiseEvents: false);

				switch (operation)
				{
					case SpreadsheetCellMergeOperation.Merge:
					case SpreadsheetCellMergeOperation.MergeAcross:
					case SpreadsheetCellMergeOperation.MergeAndCenter:
						// Merges are checked again against the widened selection; a failing check
						// returns with the widened selection already applied.
						if(!this.CanPerformMerge())
							return;
						break;
				}
            }

			foreach (MergedCellOperationInfo operationInfo in operationsInfo)
			{
				Worksheet worksheet = operationInfo.Worksheet;

				var mergeCellRegions = worksheet.MergedCellsRegions;

				// Every operation first removes the merged regions that touch the selection on
				// this sheet; for UnMerge this is the whole change.
				foreach (var mergedCell in operationInfo.SelectedMergedCellRegions)
					mergeCellRegions.Remove(mergedCell);

				if (operation != SpreadsheetCellMergeOperation.UnMerge)
				{
					var cellRanges = operationInfo.RangesToProcess.Reverse();
					switch(operation)
					{
						case SpreadsheetCellMergeOperation.MergeAndCenter:
							// With existing merged regions in the selection, merge-and-center acts
							// as a toggle. Those regions were just removed above, and this return
							// leaves the whole method, so no later sheet is processed and the
							// active cell is not updated.
							if (operationInfo.SelectedMergedCellRegions.Count > 0)
								return;

							foreach (SpreadsheetCellRange range in cellRanges)
							{
								// Simply align center.
								if (range.IsSingleCell)
									worksheet.Rows[range.FirstRow].GetCellFormat(range.FirstColumn).Alignment = HorizontalCellAlignment.Center;
								else
									mergeCellRegions.Add(
										range.FirstRow,
										range.FirstColumn,
										range.LastRow,
										range.LastColumn).CellFormat.Alignment = HorizontalCellAlignment.Center;
							}
							break;
						case SpreadsheetCellMergeOperation.Merge:
							foreach (SpreadsheetCellRange range in cellRanges)
							{
								// Single-cell ranges are not merged.
								if (!range.IsSingleCell)
									mergeCellRegions.Add(range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn);
							}
							break;
						case SpreadsheetCellMergeOperation.MergeAcross:
							foreach (var range in cellRanges)
							{
								// Merge across makes one region per row and skips single-column
								// ranges: rows 2..4 over columns 1..3 give three one-row regions.
								if (range.FirstColumn != range.LastColumn)
								{
									for (int i=range.FirstRow; i<=range.LastRow; i++)
										mergeCellRegions.Add(i, range.FirstColumn, i, range.LastColumn);
								}
							}
							break;

					}
				}
			}
            
			if (hasUpdatedSelection)
			{
				var activeCell = selection.ActiveCell;
                foreach (MergedCellOperationInfo opInfo in operationsInfo)
                {
					// The active cell moves to the upper-left of its merged range on each sheet in
					// turn, so it ends at the anchor as seen on the last sheet.
					activeCell = this.GetCellRange(activeCell.Row, activeCell.Column, opInfo.Worksheet).UpperLeft;
                }

				selection.SetActiveCell(activeCell, null);
			}
		}

		#endregion // MergeCells
		#region MoveToAdjacentCell

		internal void MoveToAdjacentCell(Direction direction, SpreadsheetCellNavigationType navigationType, bool isSelection)
		{
			SpreadsheetPane activePane = this.ActivePane;
			SpreadsheetSelection activePaneSelection = activePane != null ? activePane.Selection : null;

			if (activePaneSelection != null)
			{
				var originalActiveCell = activePaneSelection.ActiveCell;
				var followingCell = originalActiveCell;

				// Get the range containing the active cell, which is what the active was moved from
				var currentRange = this.GetCellRange(originalActiveCell.Row, originalActiveCell.Column);

				// Get the whole active range in case it's bigger than the active cell's range
				var activeRange = activePaneSelection.GetActiveCellRange();

				// The range containing the active cell may actually be different because
				// we don't always know where the actual last selection was (e.g. to the right of 
				// a merged cell it could appear as if the top part is selected but really the
				// active cell / range could be below it). We always go up and to the left
				// in active cell determinations and extend up and to the left for ranges.
				bool tabOnlyUnlockedCells = !isSelection
					&& _worksheet.IsProtected
					&& _worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.TabOnlyUnlockedCells
					&& navigationType != SpreadsheetCellNavigationType.EdgeVisibleCellsWithData;

				if (isSelection)
				{
					// Extend the range with the active range perpendicular to the direction we're moving.
					if (direction == Direction.Left || direction == Direction.Right)
					{
						currentRange = new SpreadsheetCellRange(
							activeRange.FirstRow,
							currentRange.FirstColumn,
							activeRange.LastRow,
							currentRange.LastColumn);
					}
					else
					{
						currentRange = new SpreadsheetCellRange(
							currentRange.FirstRow,
							activeRange.FirstColumn,
							currentRange.LastRow,
							activeRange.LastColumn);
					}
					
					// Need to verify we have a valid/extended range, so if we're up against a merged we go off that cell then return null or it could skip merged cells.
					currentRange = this.ExtendRangeForMergedCells(currentRange);
					
					bool usePrimaryCell = 
						   navigationType == SpreadsheetCellNavigationType.EdgeVisibleCellsWithData
						|| navigationType == SpreadsheetCellNavigationType.VisibleCellsWithData;

					// When moving vertically, we need both the row of the active cell and the column of the top/bottom cell of the selection (we want to stay in the same column).
					int row = usePrimaryCell ? originalActiveCell.Row
						: (activeRange.FirstRow < originalActiveCell.Row) ? activeRange.FirstRow : activeRange.LastRow;
					int col = usePrimaryCell ? originalActiveCell.Column
						: (activeRange.FirstColumn < originalActiveCell.Column) ? activeRange.FirstColumn : activeRange.LastColumn;

					switch (direction)
					{
						case Direction.Right:
							// If the active cell's range starts at or before the active range, the
							// active cell anchors the left edge and the right edge moves.
							// Otherwise the left edge moves. The other directions mirror this.
							followingCell = (currentRange.FirstColumn <= activeRange.FirstColumn) ? new SpreadsheetCell(row, activeRange.LastColumn) : new SpreadsheetCell(row, activeRange.FirstColumn);
							break;
						case Direction.Left:
							followingCell = (currentRange.LastColumn >= activeRange.LastColumn) ? new SpreadsheetCell(row, activeRange.FirstColumn) : new SpreadsheetCell(row, activeRange.LastColumn);
							break;
						case Direction.Down:
							followingCell = (currentRange.FirstRow <= activeRange.FirstRow) ? new SpreadsheetCell(activeRange.LastRow, col) : new SpreadsheetCell(activeRange.FirstRow, col);
							break;
						case Direction.Up:
							followingCell = (currentRange.LastRow >= activeRange.LastRow) ? new SpreadsheetCell(activeRange.FirstRow, col) : new SpreadsheetCell(activeRange.LastRow, col);
							break;
						// Any other direction leaves the selection unchanged.
						default:
							return;
					}
				}
				SpreadsheetCell? nextCell = this.GetAdjacentCell(followingCell, direction, navigationType, tabOnlyUnlockedCells, null, false);

				// If we didn't find a cell to move to use the current one.
				SpreadsheetCell newActiveCell = nextCell ?? followingCell;

				if (!isSelection)
				{
					this.SetActiveCellAndSelection(newActiveCell, true);
				}
				else
				{
					ReplaceActiveSelectionRangeInDirection(direction, originalActiveCell, activeRange, newActiveCell);
				}
			}
		}
		#endregion // MoveToAdjacentCell
		#region MoveToAdjacentPage

		internal void MoveToAdjacentPage(Direction direction, bool isSelection)
		{
			// Make sure the layout is current before paging.
			if (_availableSize.IsEmpty == false)
			{
				// Brings the layout up to date so StartIndex reflects the current view before the
				// offset is taken.
				this.Measure(_availableSize);
			}

			SpreadsheetPane activePane = this.ActivePane;

			if (activePane != null)
			{
				SpreadsheetSelection activePaneSelection = activePane.Selection;
				SpreadsheetCell originalActiveCell = activePaneSelection.ActiveCell;
				Size previouseAvailableSize = this.PreviousAvailableSize;
				// Nothing happens until a measure has recorded a previous size.
				if (previouseAvailableSize.IsEmpty == false)
				{
					// The start row or column
					SpreadsheetCellRange activeCellRange = activePaneSelection.GetActiveCellRange();

					SpreadsheetScrollRegion scrollRegion;
					int initialIndex;

					if (direction == Direction.Up || direction == Direction.Down)
					{
						scrollRegion = activePane.RowScrollRegion;
						initialIndex = originalActiveCell.Row;
					}
					else
					{
						scrollRegion = activePane.ColumnScrollRegion;
						initialIndex = originalActiveCell.Column;
					}

					if (isSelection)
					{
						SpreadsheetCellRange currentRange = this.GetCellRange(originalActiveCell.Row, originalActiveCell.Column);

						switch (direction)
						{
							case Direction.Up:
								initialIndex = activeCellRange.LastRow;
								break;
							case Direction.Down:
								// When extending downward, paging starts from whichever ends
								// lower: the active range or the merged range around the active
								// cell.
								initialIndex = Math.Max(activeCellRange.LastRow, currentRange.LastRow);
								break;
							case Direction.Left:
								initialIndex = activeCellRange.LastColumn;
								break;
							case Direction.Right:
								initialIndex = Math.Max(activeCellRange.LastColumn, currentRange.LastColumn);
								break;
						}
					}

					// Offset of the active row or column from the start of the view, kept across
					// the page scroll. With StartIndex 10 and index 14 the offset is 4. If the
					// scroll moves StartIndex to 30, the new index is 34, then clamped to the
					// visible range.
					int firstVisibleIndex = initialIndex - scrollRegion.StartIndex;

					this.ScrollPage(direction);

					// ScrollPage verifies positions and not the scroll cache so measure should be enough.
					this.Measure(previouseAvailableSize);

					int nextActiveIndex = scrollRegion.StartIndex + firstVisibleIndex;

					// The starting point can be hidden so verify we didn't go past the start
					// of the visible area.
					if (nextActiveIndex < scrollRegion.StartIndex)
						nextActiveIndex = scrollRegion.StartIndex;
					else if (nextActiveIndex > scrollRegion.EndIndex)
						nextActiveIndex = scrollRegion.EndIndex;

					// To keep things consistent and simple, use the current row or column
					// and attempt to shift it the page area.
					SpreadsheetCell nextCell;
					if (direction == Direction.Up || direction == Direction.Down)
						nextCell = new SpreadsheetCell(nextActiveIndex, originalActiveCell.Column);
					else
						nextCell = new SpreadsheetCell(originalActiveCell.Row, nextActiveIndex);

					if (!isSelection)
						this.SetActiveCellAndSelection(nextCell, true);
					else
					{
						ReplaceActiveSelectionRangeInDirection(direction, originalActiveCell, activeCellRange, nextCell);
					}
				}
			}
		}
		#endregion // MoveToAdjacentPage

		#region MoveToCellInView
		internal void MoveToCellInView(bool first, bool isSelection)
		{
			SpreadsheetPane activePane = this.ActivePane;

			if (activePane != null)
			{
				// Partly visible rows and columns count as in view.
				Range<int> columnRange = activePane.ColumnScrollRegion.GetItemRange(computePartialItems: true);
				Range<int> rowRange = activePane.RowScrollRegion.GetItemRange(computePartialItems: true);

				SpreadsheetCellRange visibleRange = new SpreadsheetCellRange(
					rowRange.Start,
					columnRange.Start,
					rowRange.End,
					columnRange.End);

				SpreadsheetCell? nextActiveCell = first ? this.GetFirstVisibleCell(visibleRange) : this.GetLastVisibleCell(visibleRange);

				if (nextActiveCell != null)
				{
					if (!isSelection)
						this.SetActiveCellAndSelection(nextActiveCell.Value, true);
					else
						this.MergeWithActiveSelectionRange(nextActiveCell.Value);
				}
			}
		}
		#endregion // MoveToCellInView

		#region MoveToFirstCellInRow
		internal void MoveToFirstCellInRow(bool isSelection, bool scrollableOnly)
		{
			int firstIndex = 0;

			// When scrollableOnly is set and frozen columns exist, the move lands on the first
			// visible column right of them.
			if (scrollableOnly && this.HasFrozenPanes)
			{
				var firstColumnScrollRegion = this.Columns.FirstOrDefault();

				if (firstColumnScrollRegion != null 
					&& firstColumnScrollRegion.IsFrozen)
					firstIndex = firstColumnScrollRegion.EndIndex + 1;
			}

			var columnIndex = this.GetFirstVisibleColumn(firstIndex, this.Worksheet.Columns.MaxCount - 1, this._worksheet);

			if (columnIndex != null)
			{
				// The active row is kept; this dereferences ActivePane, so an active pane must
				// exist.
				var nextActiveCell = new SpreadsheetCell(this.ActivePane.Selection.ActiveCell.Row, columnIndex.Value);

				if (!isSelection)
					this.SetActiveCellAndSelection(nextActiveCell, true);
				else
					this.ReplaceActiveSelectionRangeInDirection(Direction.Left,
						this.ActivePane.Selection.ActiveCell,
						this.ActivePane.Selection.GetActiveCellRange(),
						nextActiveCell);
			}
		}
		#endregion // MoveToFirstCellInRow

		#endregion // Internal

		#endregion //Methods
	}
}
