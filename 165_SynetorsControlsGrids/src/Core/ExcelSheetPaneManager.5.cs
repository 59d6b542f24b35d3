using Synetors.Controls.Primitives;
using Synetors.Documents;
using Synetors.Documents.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal partial class ExcelSheetPaneManager : Synetors.PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
		#region Methods

		#region Internal Methods

		/// <summary>
		/// Scrolls the rows and columns of the active <see cref="Worksheet"/> pane by one "page" in the specified <see cref="Direction"/>.
		/// </summary>
		/// <param name="direction">The direction to scroll everything in.</param>
		internal void ScrollPage(Direction direction)
		{
			var pane = this.ActivePane;
			if (pane == null)
				return;

			switch (direction)
			{
				case Direction.Up:
					// The current offset is the base for the page step.
					this.ScrollRows(pane.RowScrollRegion,
						ScrollInfoAmount.LargeDecrement,
						pane.RowScrollRegion.ScrollInfo.Offset);
					break;

				case Direction.Down:
					this.ScrollRows(pane.RowScrollRegion,
						ScrollInfoAmount.LargeIncrement,
						pane.RowScrollRegion.ScrollInfo.Offset);
					break;

				case Direction.Left:
					this.ScrollColumns(pane.ColumnScrollRegion,
						ScrollInfoAmount.LargeDecrement,
						pane.ColumnScrollRegion.ScrollInfo.Offset);
					break;

				case Direction.Right:
					this.ScrollColumns(pane.ColumnScrollRegion,
						ScrollInfoAmount.LargeIncrement,
						pane.ColumnScrollRegion.ScrollInfo.Offset);
					break;
			}
		}

		/// <summary>
		/// Selects the <see cref="SpreadsheetSelection.ActiveCell"/> only for all tabs.
		/// </summary>
		internal void SelectActiveCellOnly()
		{
			var pane = this.ActivePane;
			if (pane != null)
			{
				var selection = pane.Selection;

				// Clearing the ranges leaves only the active cell selected. This happens only when
				// that cell may be selected.
				if (this.CanSelect(selection.ActiveCell))
					selection.ClearCellRanges();
			}
		}

		/// <summary>
		/// Selects all the cells for all tabs.
		/// </summary>
		internal void SelectAllCells()
		{
			this.ReplaceActiveSelectionRange(this.GetAvailableRange());
		}

		/// <summary>
		/// Selects the full range of any table or array formula the <see cref="SpreadsheetSelection.ActiveCell"/> intersects for all tabs. Returns <c>true</c> if inside an area formula.
		/// </summary>
		internal bool SelectCurrentArray()
		{
			var pane = this.ActivePane;
			if (pane == null)
				return false;

			var selection = pane.Selection;
			var activeCell = selection.ActiveCell;

			var row = _worksheet.Rows.GetIfCreated(activeCell.Row);
			if (row != null)
			{
				// GetIfCreated avoids creating a row just to look it up. A row that was never
				// created has no formula.
				var arrayFormula = row.GetCellFormula(activeCell.Column) as ArrayFormula;
				if (arrayFormula != null)
				{
					var newRange = ((IRegionBlockingValue)arrayFormula).BlockedRegion.Address.ToSheetCellRange();
					if (this.CanSelect(newRange))
						selection.ResetSelection(newRange, activeCell, false);

					// True is returned for any array formula, even when the selection is refused,
					// so callers know the active cell lies inside one.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Grows the selection by an amount around the given <see cref="SpreadsheetSelection.ActiveCell"/> for all tabs.
		/// </summary>
		internal void SelectCurrentRegion()
		{
			var pane = this.ActivePane;
			if (pane == null)
				return;

			var selection = pane.Selection;
			var activeCell = selection.ActiveCell;

			
			var activeCellRange = this.GetCellRange(activeCell.Row, activeCell.Column);
			var activeCellRangeToUse = selection.GetActiveCellRange();

			bool wholeThingSelected = false;
			var activeRegionAddress = activeCellRangeToUse.ToWorksheetRegionAddress();

			SpreadsheetCellRange regionRange = SpreadsheetCellRange.Empty;
			var intersectingTable = this.GetFirstIntersectingTable(activeRegionAddress);
			if (intersectingTable != null)
			{
				var wholTableRegion = intersectingTable.WholeTableAddress;
				// A selection equal to the table, or not inside it, cannot shrink to the data
				// area, so the fallback is the whole sheet.
				if (wholTableRegion == activeRegionAddress || false == wholTableRegion.Contains(activeRegionAddress))
				{
					// the whole table is already selected or not contained by the selection? then we cant select the data area as that includes header rows or totals rows..
					wholeThingSelected = true;
				}
				else
				{
					var dataAreaRegion = intersectingTable.DataAreaRegion;
					if (dataAreaRegion == null)
					{
						wholeThingSelected = true;
					}
					else
					{
						// select the table's data area..
						var dataAreaAddress = dataAreaRegion.Address;
						// The data area is used only when the selection lies strictly inside it. A
						// selection equal to the data area grows to the whole table.
						if (dataAreaAddress.Contains(activeRegionAddress) && dataAreaAddress != activeRegionAddress)
							regionRange = dataAreaAddress.ToSheetCellRange();
						else
							regionRange = wholTableRegion.ToSheetCellRange();
					}
				}
			}

			if (wholeThingSelected)
			{
				// select the entire sheet..
				regionRange = this.GetAvailableRange();
			}
			else if (regionRange.IsEmpty)
			{
				// get the cells around the active cell until a blank cell is encountered..
				regionRange = this.GetAdjacentCellsWithData(activeCellRange);

				// we didn't move anywhere or we don't contain the current range entirely? then we didnt capture a region but instead the used region of the sheet.
				// in that case just select the whole thing
				if (activeCellRange == regionRange || regionRange.Contains(activeCellRangeToUse) == false || activeCellRangeToUse == regionRange)
					regionRange = this.GetAvailableRange();
			}

			if (this.CanSelect(regionRange))
				selection.ReplaceActiveCellRange(regionRange, activeCell, true);
		}

		/// <summary>
		/// Selects the entire rows or columns for all tabs.
		/// </summary>
		/// <param name="rows">If <c>true</c> selects the entire rows.</param>
		internal void SelectRowsOrColumns(bool rows)
		{
			var selection = this.ActivePane.Selection;

			var activeCellRange = selection.GetActiveCellRange();
			var whole = this.GetAvailableRange();

			// get the active cell range as a worksheetregionaddress
			var activeRegionAddress = activeCellRange.ToWorksheetRegionAddress();
			var intersectingTable = this.GetFirstIntersectingTable(activeRegionAddress);

			if (intersectingTable != null)
			{
				var wholTableRegion = intersectingTable.WholeTableAddress;
				if (wholTableRegion.Contains(activeRegionAddress))
				{
					Range<int> tableRange;
					Range<int> activeRange;
					if (!rows)
					{
						// columns..
						tableRange = new Range<int>( wholTableRegion.FirstRowIndex, wholTableRegion.LastRowIndex );
						activeRange = new Range<int>(activeRegionAddress.FirstRowIndex, activeRegionAddress.LastRowIndex);
					}
					else
					{
						// rows..
						tableRange = new Range<int>( wholTableRegion.FirstColumnIndex, wholTableRegion.LastColumnIndex );
						activeRange = new Range<int>(activeRegionAddress.FirstColumnIndex, activeRegionAddress.LastColumnIndex);
					}

					// if the selection in the current dimension doesn't already match the table, select the whole table..
					if (!tableRange.Equals(activeRange))
					{
						// try to snap to the data area range instead of the table's whole range..
						var dataAreaRegion = intersectingTable.DataAreaRegion;
						if (dataAreaRegion != null)
						{
							var dataAreaAddress = dataAreaRegion.Address;
							Range<int> dataAreaRange = !rows ? new Range<int>(dataAreaAddress.FirstRowIndex, dataAreaAddress.LastRowIndex) : new Range<int>(dataAreaAddress.FirstColumnIndex, dataAreaAddress.LastColumnIndex);

							// only use the data area range if the current selection was fully contained by the data area and was less than the data area..
							Range<int> tmp;
							// The data area is used only when the selection lies strictly inside
							// it. Otherwise the whole table, including header and totals rows, is
							// used.
							if (activeRange.Start >= dataAreaRange.Start && activeRange.End <= dataAreaRange.End && false == activeRange.Equals(dataAreaRange))
								tmp = dataAreaRange;
							else
								tmp = tableRange;

							if (!rows)
								whole = new SpreadsheetCellRange(tmp.Start, whole.FirstColumn, tmp.End, whole.LastColumn);
							else
								whole = new SpreadsheetCellRange(whole.FirstRow, tmp.Start, whole.LastRow, tmp.End);
						}
					}
				}
			}

			// The chosen dimension keeps the selection's own rows or columns, and the other
			// dimension spans the computed extent.
			if (rows)
				activeCellRange = new SpreadsheetCellRange(activeCellRange.FirstRow, whole.FirstColumn, activeCellRange.LastRow, whole.LastColumn);
			else
				activeCellRange = new SpreadsheetCellRange(whole.FirstRow, activeCellRange.FirstColumn, whole.LastRow, activeCellRange.LastColumn);

			// Widening to merged regions keeps the selection from cutting through a merged cell.
			activeCellRange = this.ExtendRangeForMergedCells(activeCellRange);

			if (this.CanSelect(activeCellRange))
				selection.ReplaceActiveCellRange(activeCellRange, selection.ActiveCell, true);
		}

		/// <summary>
		/// Selects all visible cells only for all tabs.
		/// </summary>
		internal void SelectVisibleCellsOnly()
		{
			var pane = this.ActivePane;
			if (pane == null)
				return;

			var selection = pane.Selection;
			var cellRanges = selection.CellRanges.ToArray();
			var newRanges = new List<SpreadsheetCellRange>();
			var horizontalRanges = new List<Range<int>>();

			var ari = selection.ActiveCellRangeIndex;
			var oldActiveCell = selection.ActiveCell;
			int validActiveCellIndex = -1;

			for ( int i = 0; i < cellRanges.Length; i++)
			{
				var range = cellRanges[i];

				int? firstCol = null, lastCol = null;

				horizontalRanges.Clear();

				for (short col = (short)range.FirstColumn; col <= range.LastColumn; col++)
				{
					var columnBlock = _worksheet.GetColumnBlock(col);
					if (columnBlock.Hidden)
					{
						if (firstCol != null)
						{
							horizontalRanges.Add(new Range<int>(firstCol.Value, lastCol.Value));
							firstCol = lastCol = null;
						}

						// Jumping to the block's last index lets the loop's col++ land on the
						// first column after the hidden block, so a wide hidden block costs one
						// step.
						col = columnBlock.LastColumnIndex;
					}
					else
					{
						if (firstCol == null)
							firstCol = Math.Max(columnBlock.FirstColumnIndex, range.FirstColumn);

						lastCol = Math.Min(columnBlock.LastColumnIndex, range.LastColumn);
					}
				}

				if (firstCol != null)
				{
					horizontalRanges.Add(new Range<int>(firstCol.Value, lastCol.Value));
				}

				if (horizontalRanges.Count == 0)
					continue;

				// A null result means the range has no visible rows left. It also ends the loop
				// below.
				var firstRow = ExcelSheetPaneManager.GetFirstVisibleRow(range.FirstRow, range.LastRow, _worksheet);

				bool defaultRowHidden = _worksheet.DefaultRowHidden;
				var rowsCollection = _worksheet.Rows;
				while (firstRow != null)
				{
					int? lastRow = null;

					if (firstRow.Value + 1 > range.LastRow)
						lastRow = firstRow;
					else
					foreach (var wsRow in rowsCollection.GetItemsInRange(firstRow.Value + 1, range.LastRow))
					{
						if (wsRow.Hidden)
						{
							if (defaultRowHidden)
								break;

							// With rows visible by default, a visible run ends just above the
							// first created row that is hidden.
							lastRow = wsRow.Index - 1;
							break;
						}

						if (defaultRowHidden == false)
							lastRow = wsRow.Index;
						else
						{
							if (lastRow == wsRow.Index - 1)
								continue;

							break;
						}
					}

					if (lastRow == null)
					{
						if (defaultRowHidden)
							lastRow = firstRow;
						else
							lastRow = range.LastRow;
					}

					// add a range for each visible column block within this run of visible rows..
					for (int j = 0; j < horizontalRanges.Count; j++)
					{
						newRanges.Add(new SpreadsheetCellRange(firstRow.Value, horizontalRanges[j].Start, lastRow.Value, horizontalRanges[j].End));

						// Only ranges split from the previously active range can take over as the
						// active range, and only the piece that holds the old active cell.
						if (i == ari)
						{
							if (newRanges[newRanges.Count - 1].Contains(oldActiveCell))
								validActiveCellIndex = newRanges.Count - 1;
						}
					}

					// When rows are visible by default, lastRow + 1 is the hidden row that ended
					// the run, so the search for the next visible row starts after it.
					firstRow = GetFirstVisibleRow(lastRow.Value + (defaultRowHidden ? 1 : 2), range.LastRow, _worksheet);
				}
			}

			if (newRanges.Count > 0)
			{
				if (validActiveCellIndex < 0)
				{
					// If the active cell is not s valid part of any range, use the first cell in the first/left range. 
					validActiveCellIndex = 0;
					oldActiveCell = newRanges[0].UpperLeft;
				}

				// The active range index points into the new list, so it must match oldActiveCell.
				// Both are replaced together when no piece holds the old active cell.
				selection.ResetSelection(newRanges.ToArray(), oldActiveCell, validActiveCellIndex, true);
			}
		}

		internal void SetBorders(IEnumerable<SpreadsheetCellRange> ranges, SpreadsheetCellRangeBorders borders, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle)
		{
			// verify that the active worksheet doesnt have a worksheet prompt..
			var protectionState = this.GetSelectedTabProtectionState(WorksheetProtectionType.Formatting);
			// A null state counts as not allowed, so an undetermined protection state also prompts
			// and leaves every tab unchanged.
			if (protectionState != true)
			{
				_onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}

			var wholeSheet = this.GetAvailableRange();

			var helper = new SetBorderHelper(borders, borderColor, borderStyle);

			bool hasDiagonal = (borders & (SpreadsheetCellRangeBorders.DiagonalDown | SpreadsheetCellRangeBorders.DiagonalUp)) != (SpreadsheetCellRangeBorders)0;
			bool removingBorders = borderStyle == CellBorderLineStyle.None;

			// go through each tab and apply the borders..
			foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
			{
				var worksheet = tab.Worksheet;

				foreach (var range in ranges)
				{
					var regionToSet = range.ToWorksheetRegionAddress();

					// A range covering every row is applied through column formats, which reach
					// the whole column without touching each cell.
					if (range.FirstRow <= wholeSheet.FirstRow && range.LastRow >= wholeSheet.LastRow)
					{
						// horizontal selection..
						var columns = worksheet.Columns;
						// Each column format applies to every row of that column, so inside
						// horizontal borders become a top and bottom on each column.
						if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
						{
							for (int i = range.FirstColumn; i <= range.LastColumn; i++)
								helper.SetTopAndBottom(columns[i].CellFormat);
						}

						if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
						{
							// Starting one column in leaves the range's left edge to the
							// LeftBorder flag, so an outer edge is never set by the inside flag.
							for (int i = range.FirstColumn + 1; i <= range.LastColumn; i++)
								helper.SetLeft(columns[i].CellFormat);
						}

						if ((borders & SpreadsheetCellRangeBorders.LeftBorder) == SpreadsheetCellRangeBorders.LeftBorder)
							helper.SetLeft(columns[range.FirstColumn].CellFormat);

						if ((borders & SpreadsheetCellRangeBorders.RightBorder) == SpreadsheetCellRangeBorders.RightBorder)
							helper.SetRight(columns[range.LastColumn].CellFormat);

						// Make any invisible cells in the merged cells areas stay the same border as Excel. As in if you just apply a border to 2 cells which are merged, 
						// it will make the cells in between visible by changing their borders and what not. That is not how Excel behaves, so let's make ours it.
						foreach (var mergedRegion in worksheet.MergedCellsRegions)
						{
							// In a column selection only merged regions spanning several columns
							// have interior edges that the column formats would expose.
							if (mergedRegion.Width <= 1)
								continue;

							if (regionToSet.Contains(mergedRegion.Address))
								helper.SetMergedCellBorders(mergedRegion, regionToSet, false, true);
						}

						if (hasDiagonal)
						{
							// special case the border modifications for diagonal..

							for (int i = range.FirstColumn; i <= range.LastColumn; i++)
								helper.SetDiagonal(columns[i].CellFormatInternal);

							// for every row in the sheet set the diagonal cell borders that fall inside this range..
							short first = (short)range.FirstColumn;
							short last = (short)range.LastColumn;
							var rows = worksheet.Rows;
							// Row formats override column formats for their cells, so rows with
							// their own format must also get the diagonal. When removing borders,
							// rows that have no diagonal are skipped.
							foreach (var row in rows)
							{
								if (row.HasCellFormat &&
									(false == removingBorders ||					// We only want to really check for the existence of a diagonal border when removing diagonal borders..
									 row.CellFormatInternal.Element.DiagonalBordersResolved != DiagonalBorders.None))	// The check for whether the diagonal border is None..
								{
									for (int i = range.FirstColumn; i <= range.LastColumn; i++)
										helper.SetDiagonal(row.GetCellFormatInternal((short)i));

									continue;
								}

								// Cells that carry their own format would hide the column
								// diagonal, so they are updated one by one.
								row.GetCellFormatForCellsInRange(first, last, helper.SetDiagonalOnRowCell);
							}
						}
					}
					else
					{
						// worksheet selection or vertical selection..
						var allColumns = range.FirstColumn <= wholeSheet.FirstColumn &&
									(range.LastColumn >= wholeSheet.LastColumn);

						var rows = worksheet.Rows;
						if (allColumns)
						{
							if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
							{
								// Starting one row down leaves the range's top edge to the
								// TopBorder flag.
								for (int i = range.FirstRow + 1; i <= range.LastRow; i++)
									helper.SetTop(rows[i].CellFormat);
							}

							if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
							{
								for (int i = range.FirstRow; i <= range.LastRow; i++)
									helper.SetLeftAndRight(rows[i].CellFormat);
							}

							if ((borders & SpreadsheetCellRangeBorders.TopBorder) == SpreadsheetCellRangeBorders.TopBorder)
								helper.SetTop(rows[range.FirstRow].CellFormat);

							if ((borders & SpreadsheetCellRangeBorders.BottomBorder) == SpreadsheetCellRangeBorders.BottomBorder)
								helper.SetBottom(rows[range.LastRow].CellFormat);

							// Make any invisible cells in the merged cells areas stay the same border as Excel. As in if you just apply a border to 2 cells which are merged, 
							// it will make the cells in between visible by changing their borders and what not. That is not how Excel behaves, so let's make ours it.
							foreach (var mergedRegion in worksheet.MergedCellsRegions)
							{
								// In a row selection only merged regions spanning several rows
								// need their interior borders kept.
								if (mergedRegion.Height <= 1)
									continue;

								if (regionToSet.Contains(mergedRegion.Address))
									helper.SetMergedCellBorders(mergedRegion, regionToSet, true, false);
							}

							if (hasDiagonal)
							{
								// special case the border modifications for diagonal..
								var columnsCount = (short)worksheet.Columns.MaxCount;
								for (int i = range.FirstRow; i <= range.LastRow; i++)
								{
									var row = rows[i];
									helper.SetDiagonal(row.CellFormatInternal);
									// Cells with their own format across all columns of the row
									// would override the row's diagonal.
									row.GetCellFormatForCellsInRange((short)0, columnsCount, helper.SetDiagonalOnRowCell);
								}
							}
						}
						else
						{
							// loop over each cell in this range..
							for (int i = range.FirstRow; i <= range.LastRow; i++)
							{
								var row = rows[i];
								for (int j = range.FirstColumn; j <= range.LastColumn; j++)
								{
									// An unmerged cell gets outer-edge flags on the range boundary
									// and inside flags elsewhere.
									var assocRegion = row.GetCellAssociatedMergedCellsRegion(j);
									if (assocRegion == null)
									{
										var cellFormat = row.GetCellFormatInternal((short)j);

										// set the top..
										if (i == range.FirstRow)
										{
											if ((borders & SpreadsheetCellRangeBorders.TopBorder) == SpreadsheetCellRangeBorders.TopBorder)
												helper.SetTop(cellFormat);
										}
										else
										{
											if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
												helper.SetTop(cellFormat);
										}

										// set the bottom..
										if (range.LastRow == i)
										{
											if ((borders & SpreadsheetCellRangeBorders.BottomBorder) == SpreadsheetCellRangeBorders.BottomBorder)
												helper.SetBottom(cellFormat);
										}
										else
										{
											if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
												helper.SetBottom(cellFormat);
										}

										// set the left..
										if (j == range.FirstColumn)
										{
											if ((borders & SpreadsheetCellRangeBorders.LeftBorder) == SpreadsheetCellRangeBorders.LeftBorder)
												helper.SetLeft(cellFormat);
										}
										else
										{
											if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
												helper.SetLeft(cellFormat);
										}

										// set the right..
										if (range.LastColumn == j)
										{
											if ((borders & SpreadsheetCellRangeBorders.RightBorder) == SpreadsheetCellRangeBorders.RightBorder)
												helper.SetRight(cellFormat);
										}
										else
										{
											if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
												helper.SetRight(cellFormat);
										}

										// set the diagonals..
										if (hasDiagonal)
											helper.SetDiagonal(cellFormat);
									}
									else if (regionToSet.Contains(assocRegion.Address) && i == assocRegion.FirstRow)
									{
										// Make any invisible cells in the merged cells areas stay the same border as Excel. As in if you just apply a border to 2 cells which are merged, 
										// it will make the cells in between visible by changing their borders and what not. That is not how Excel behaves, so let's make ours it.
										helper.SetMergedCellBorders(assocRegion, regionToSet, true, true);

										// set the diagonals..
										if (hasDiagonal)
											helper.SetDiagonal(assocRegion.CellFormatInternal);

										// continue on past the last column of this merged region..
										j = assocRegion.LastColumn;
									}
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Sets the cell formatting.
        /// </summary>
        /// <typeparam name="T">Type of the returned value.</typeparam>
        /// <param name="newValue">The new value.</param>
        /// <param name="setter">The setter.</param>
        /// <param name="ranges">The range of cells.</param>
        /// <param name="property">The property to set.</param>
        /// <param name="ensureProcessCellsOnlyOnce">if set to <c>true</c> [ensure process cells only once].</param>
		internal void SetCellFormatting<T>(T newValue, Action<WorksheetCellFormatProxy, T> setter, IEnumerable<SpreadsheetCellRange> ranges, CellFormatValue property, bool ensureProcessCellsOnlyOnce = false)
		{
			var wholeSheet = this.GetAvailableRange();

			// When the property carries this bit, the locked-state check runs before the
			// formatting-protection check, so its prompt takes priority and nothing is set.
			const int protectionStateBit = 0x100000;
			if (((int)property & protectionStateBit) == protectionStateBit)
			{
				SpreadsheetUserPromptTrigger? prompt = this.GetChangeSelectionLockedStateTrigger();
				if (prompt != null)
				{
					_onPrompt(new SpreadsheetUserPromptInfo(prompt.Value));
					return;
				}
			}

			// verify that the active worksheet doesnt have a worksheet prompt..
			var protectionState = this.GetSelectedTabProtectionState(WorksheetProtectionType.Formatting);
			if (protectionState != true)
			{
				_onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}

			// go through each tab and apply the formatting..
			foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
			{
				var worksheet = tab.Worksheet;

				// track the processed cells so that each cell is only set once..
				var hashRowColCells = ensureProcessCellsOnlyOnce ? new HashSet<long>() : null;

				foreach (var range in ranges)
				{
					var regionToSet = range.ToWorksheetRegionAddress();

					if (range.FirstRow <= wholeSheet.FirstRow && range.LastRow >= wholeSheet.LastRow)
					{
						// horizontal selection..
						var columns = worksheet.Columns;

						// Column formats reach every row, so a full-height range is set per column
						// rather than per cell.
						for (int i = range.FirstColumn; i <= range.LastColumn; i++)
							setter(columns[i].CellFormatInternal, newValue);

						foreach (var mergedRegion in worksheet.MergedCellsRegions)
						{
							if (mergedRegion.Width <= 1)
								continue;

							if (regionToSet.Contains(mergedRegion.Address))
							{
								setter(mergedRegion.CellFormatInternal, newValue);
							}
						}
					}
					else
					{
						// worksheet selection or vertical selection..
						var allColumns = range.FirstColumn <= wholeSheet.FirstColumn &&
									(range.LastColumn >= wholeSheet.LastColumn);

						var rows = worksheet.Rows;

						if (allColumns)
						{
							// Row formats reach every column, so a full-width range is set per
							// row.
							for (int i = range.FirstRow; i <= range.LastRow; i++)
								setter(rows[i].CellFormatInternal, newValue);

							foreach (var mergedRegion in worksheet.MergedCellsRegions)
							{
								if (mergedRegion.Height <= 1)
									continue;

								if (regionToSet.Contains(mergedRegion.Address))
									setter(mergedRegion.CellFormatInternal, newValue);
							}
						}
						else
						{
							// loop over each cell in this range..
							for (int i = range.FirstRow; i <= range.LastRow; i++)
							{
								var row = rows[i];

								for (int j = range.FirstColumn; j <= range.LastColumn; j++)
								{
									// The key packs the row index into the high 32 bits and the
									// column into the low 32 bits. The uint casts keep a sign bit
									// from spreading into the other half, so row 3, column 5 gives
									// 0x0000000300000005. The set is shared by all ranges of one
									// tab, so a cell covered by overlapping ranges is set only
									// once.
									if (null == hashRowColCells || hashRowColCells.Add(((long)((uint)row.Index) << 32) | (uint)j))
									{
										var assocRegion = row.GetCellAssociatedMergedCellsRegion(j);

										// skip cells of merged regions that are not fully inside the range..
										if (assocRegion == null || regionToSet.Contains(assocRegion.Address))
											setter(row.GetCellFormatInternal((short)j), newValue);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the zoom factor for the active worksheet in each selected tab.
		/// </summary>
		/// <param name="zoomLevel">The level to zoom to.</param>
		internal void SetZoom(int zoomLevel)
		{
			foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
			{
				tab.Worksheet.DisplayOptions.MagnificationInNormalView = zoomLevel;
			}
		}

		/// <summary>
		/// Sets whether the active worksheet of each selected tab has gridlines showing.
		/// </summary>
		/// <param name="showGridlines">True if gridlines should be shown.</param>
		internal void SetShowGridlines(bool showGridlines)
		{
			foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
			{
				tab.Worksheet.DisplayOptions.ShowGridlines = showGridlines;
			}
		}

		/// <summary>
		/// Sets whether the active worksheet of each selected tab has column and row headers showing.
		/// </summary>
		/// <param name="showHeaders">True if headers should be shown.</param>
		internal void SetShowHeaders(bool showHeaders)
		{
			foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
			{
				tab.Worksheet.DisplayOptions.ShowRowAndColumnHeaders = showHeaders;
			}
		}

		/// <summary>
		/// Splits the unfrozen panes in the worksheet at a neat cell boundary.
		/// </summary>
		/// <param name="snapRowSplit">Indicates whether the row split should be snapped if requested.</param>
		/// <param name="snapColumnSplit">Indicates whether the column split should be snapped if requested.</param>
		internal void SnapSplit(bool snapRowSplit, bool snapColumnSplit)
		{
			// Only unfrozen split panes are snapped. Frozen panes are left untouched.
			if (this.HasFrozenPanes)
				return;

			var panes = _worksheet.DisplayOptions.UnfrozenPaneSettings;
			if (this.PrepareForSplitChange() == false)
				return;

			// Perform measurement of distance covered by all panes
			Measure(_availableSize);

			if (snapRowSplit && panes.TopPaneHeight > 0)
			{
				// Calculate the amount of extra pixels in the top pane
				var extentOutOfView = Rows[0].EndIndexOutOfViewExtent;
				if (CoreUtilities.AreClose(extentOutOfView, 0) == false)
				{
					var position = Rows[0].ItemPositions.Last();
					var extentOfLast = GetPixelsFromRowItemPosUnits(position.Extent);

					// If the extent is more than half of the scroll item that this region is in snap to the start of the next scrollable item
					double extentToSnap = extentOutOfView < extentOfLast / 2 ? extentOutOfView : extentOutOfView - extentOfLast;

					panes.TopPaneHeight += ConvertPixelsToTwips(extentToSnap);
				}
			}

			// Perform snapping of split
			if (snapColumnSplit && panes.LeftPaneWidth > 0)
			{
				// Calculate the amount of extra pixels in the first pane
				var extentOutOfView = Columns[0].EndIndexOutOfViewExtent;
				if (CoreUtilities.AreClose(extentOutOfView, 0) == false)
				{
					var position = Columns[0].ItemPositions.Last();
					var extentOfLast = GetPixelsFromColumnItemPosUnits(position.Extent);

					// If the extent is more than half of the scroll item that this region is in snap to the start of the next scrollable item
					double extentToSnap = extentOutOfView < extentOfLast / 2 ? extentOutOfView : extentOutOfView - extentOfLast;

					panes.LeftPaneWidth += ConvertPixelsToTwips(extentToSnap);
				}
			}
		}

		internal void ToggleShowFormulaInCells()
		{
			// The new value comes from the active worksheet and is applied to every selected tab,
			// so mixed tabs all end up with the same setting.
			bool value = !_worksheet.DisplayOptions.ShowFormulasInCells;
			foreach (var tab in _tabManager.SelectedTabs)
				tab.Worksheet.DisplayOptions.ShowFormulasInCells = value;
		}

		#endregion Internal Methods

		#endregion Methods
	}
}
