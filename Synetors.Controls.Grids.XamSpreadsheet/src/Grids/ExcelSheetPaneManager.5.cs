/*
 * Runs the spreadsheet's keyboard and command operations for the active pane: scrolling, selection
 * commands, cell formatting and borders, display options and split snapping. Scrolling and
 * selection work on ActivePane and its Selection. Selection changes go through CanSelect before
 * they touch the selection. Formatting and border methods first check protection, reporting a
 * refusal through _onPrompt, then apply the change to every selected tab. For each range they pick
 * a whole-column, whole-row or per-cell path by comparing it with GetAvailableRange.
 * Display-option setters write the same value into the DisplayOptions of each selected tab.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Utilities;
using System.Linq;
using System.Windows;
using Synetors.Controls.Primitives;
using Synetors.Controls.Grids;
using Synetors.CalcEngine;
namespace Synetors.Controls.Grids
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
		#region Methods

		#region Public Methods

		#region ScrollItem

		/// <summary>
		/// Scrolls the active pane by one small step from its current offset: Left and Right move
		/// the column region, Up and Down move the row region. Without an active pane nothing
		/// happens.
		/// </summary>
		internal void ScrollItem(Direction direction)
		{
			SpreadsheetPane pane = this.ActivePane;
			if (pane == null)
			{
				return;
			}

			switch (direction)
			{
				case Direction.Left:
					this.ScrollColumns(pane.ColumnScrollRegion, ScrollInfoAmount.SmallDecrement, pane.ColumnScrollRegion.ScrollInfo.Offset);
					break;
				case Direction.Up:
					this.ScrollRows(pane.RowScrollRegion, ScrollInfoAmount.SmallDecrement, pane.RowScrollRegion.ScrollInfo.Offset);
					break;
				case Direction.Right:
					this.ScrollColumns(pane.ColumnScrollRegion, ScrollInfoAmount.SmallIncrement, pane.ColumnScrollRegion.ScrollInfo.Offset);
					break;
				case Direction.Down:
					this.ScrollRows(pane.RowScrollRegion, ScrollInfoAmount.SmallIncrement, pane.RowScrollRegion.ScrollInfo.Offset);
					break;
			}
		}

		#endregion //ScrollItem

		#region ScrollPage

		/// <summary>
		/// Works like ScrollItem but scrolls by a large (page) step instead of a small one.
		/// </summary>
		internal void ScrollPage(Direction direction)
		{
			SpreadsheetPane pane = this.ActivePane;
			if (pane == null)
			{
				return;
			}

			switch (direction)
			{
				case Direction.Left:
					this.ScrollColumns(pane.ColumnScrollRegion, ScrollInfoAmount.LargeDecrement, pane.ColumnScrollRegion.ScrollInfo.Offset);
					break;
				case Direction.Up:
					this.ScrollRows(pane.RowScrollRegion, ScrollInfoAmount.LargeDecrement, pane.RowScrollRegion.ScrollInfo.Offset);
					break;
				case Direction.Right:
					this.ScrollColumns(pane.ColumnScrollRegion, ScrollInfoAmount.LargeIncrement, pane.ColumnScrollRegion.ScrollInfo.Offset);
					break;
				case Direction.Down:
					this.ScrollRows(pane.RowScrollRegion, ScrollInfoAmount.LargeIncrement, pane.RowScrollRegion.ScrollInfo.Offset);
					break;
			}
		}

		#endregion //ScrollPage	
		#region SelectActiveCellOnly

		/// <summary>
		/// Clears the selection's cell ranges only when CanSelect accepts the active cell;
		/// otherwise the selection is left unchanged. Without an active pane nothing happens.
		/// </summary>
		internal void SelectActiveCellOnly()
		{
			SpreadsheetPane pane = this.ActivePane;
			if (pane == null)
			{
				return;
			}

			SpreadsheetSelection selection = pane.Selection;
			SpreadsheetCell activeCell = selection.ActiveCell;
			if (this.CanSelect(activeCell))
				selection.ClearCellRanges();
		}

		#endregion

		#region SelectAllCells

		/// <summary>
		/// Replaces the active selection range with the whole range returned by GetAvailableRange.
		/// </summary>
		internal void SelectAllCells()
		{
			SpreadsheetCellRange range = this.GetAvailableRange();
			this.ReplaceActiveSelectionRange(range);
		}

		#endregion //SelectAllCells	

		#region SelectCurrentArray



		/// <summary>
		/// Selects the block covered by the array formula in the active cell, using the formula's
		/// blocked region. Returns true whenever the active cell holds an array formula, even when
		/// CanSelect refuses the range and the selection stays as it was. Returns false when there
		/// is no active pane or no array formula.
		/// </summary>
		internal bool SelectCurrentArray()
		{
			SpreadsheetPane activePane = this.ActivePane;
			if (activePane == null)
				return false;

			SpreadsheetSelection selection = activePane.Selection;
			SpreadsheetCell activeCell = selection.ActiveCell;
			// A row that was never created holds no cell formulas, so the method returns false
			// without creating it.
			WorksheetRow rowIfCreated = _worksheet.Rows.GetIfCreated(activeCell.Row);
			if (rowIfCreated != null)
			{
				ArrayFormula arrayFormula = rowIfCreated.GetCellFormula(activeCell.Column) as ArrayFormula;
				if (arrayFormula != null)
				{
					WorksheetRegion region = ((Synetors.Documents.Excel.IRegionBlockingValue)arrayFormula).BlockedRegion;

					SpreadsheetCellRange range = SpreadsheetUtilities.ToSheetCellRange(region.Address);
					if (this.CanSelect(range))
						selection.ResetSelection(range, activeCell, false);
					return true;
				}
			}
			return false;
		}

		#endregion //SelectCurrentArray	

		#region SelectCurrentRegion



		/// <summary>
		/// Widens the selection one step on each call, the way a "select current region" command
		/// does. Example: with a table whose data area lies strictly inside the whole table and a
		/// single selected cell inside the data, the first call selects the data area. The second
		/// call starts from a range equal to the data area, so it selects the whole table. The
		/// third call starts from a range equal to the table, so it selects the whole sheet. With
		/// no intersecting table, the block of adjacent cells with data around the active cell is
		/// used instead.
		/// </summary>
		internal void SelectCurrentRegion()
		{
			SpreadsheetPane pane = this.ActivePane;
			if (pane == null)
			{
				return;
			}

			SpreadsheetSelection selection = pane.Selection;
			SpreadsheetCell activeCell = selection.ActiveCell;
			SpreadsheetCellRange single = this.GetCellRange(activeCell.Row, activeCell.Column);
			var oldRange = selection.GetActiveCellRange();

			bool forceFauxTableSelection = false;
			var oldAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(oldRange);
			SpreadsheetCellRange newRange = SpreadsheetCellRange.Empty;
			WorksheetTable validTable = GetFirstIntersectingTable(oldAddress);
			if (validTable != null)
			{
				var tableAddr = validTable.WholeTableAddress;
				// A selection that already equals the table, or only partly overlaps it, jumps
				// straight to the whole available range.
				if (tableAddr == oldAddress || !tableAddr.Contains(oldAddress))
				{
					forceFauxTableSelection = true;
				}
				else
				{
					WorksheetRegion dataArea = validTable.DataAreaRegion;
					// A table without a data area has nothing between the current range and the
					// whole table, so the whole sheet is used.
					if (dataArea == null)
					{
						forceFauxTableSelection = true;
					}
					else
					{
						var dataAddr = dataArea.Address;
						// Only a range strictly inside the data area grows to the data area; a
						// range equal to it, or reaching outside it, grows to the whole table.
						if (dataAddr.Contains(oldAddress) && dataAddr != oldAddress)
						{
							newRange = SpreadsheetUtilities.ToSheetCellRange(dataAddr);
						}
						else
						{
							newRange = SpreadsheetUtilities.ToSheetCellRange(tableAddr);
						}
					}
				}
			}

			if (forceFauxTableSelection)
				newRange = this.GetAvailableRange();
			else if (newRange.IsEmpty)
			{
				// The data block found around the active cell is kept only when it is larger than
				// the cell, contains the current range and differs from it. Otherwise a repeated
				// call would select the same range again, so the whole sheet is used.
				newRange = GetAdjacentCellsWithData(single);
				if (single == newRange ||
					!newRange.Contains(oldRange) ||
					oldRange == newRange)
				{
					newRange = this.GetAvailableRange();
				}
			}

			// activeCell is passed along so the active cell stays where it was inside the new
			// range.
			if (this.CanSelect(newRange))
				selection.ReplaceActiveCellRange(newRange, activeCell, true);
		}

		#endregion //SelectCurrentRegion	

		#region SelectRowsOrColumns



		/// <summary>
		/// Expands the active range to whole rows (rows true) or whole columns (rows false),
		/// clipped in steps to a table that contains it. Example for columns: table rows 0-9, data
		/// rows 1-9, selection rows 2-3 in columns 1-2. The first call yields rows 1-9 in columns
		/// 1-2. The second call starts from rows equal to the data span, so it yields rows 0-9. The
		/// third call starts from rows equal to the table span, so it yields full columns.
		/// </summary>
		internal void SelectRowsOrColumns(bool rows)
		{
			var selection = this.ActivePane.Selection;
			var oldRange = selection.GetActiveCellRange();

			SpreadsheetCellRange newRange = this.GetAvailableRange();
			var oldAddress = SpreadsheetUtilities.ToWorksheetRegionAddress(oldRange);
			WorksheetTable validTable = this.GetFirstIntersectingTable(oldAddress);
			if (validTable != null)
			{
				var tableAddress = validTable.WholeTableAddress;
				if (tableAddress.Contains(oldAddress))
				{
					Range<int> tableSpecs;
					Range<int> oldRangeSpecs;
					// Selecting columns clips the row span and selecting rows clips the column
					// span, so the comparison uses the opposite axis.
					if (!rows)
					{
						tableSpecs = new Range<int>(tableAddress.FirstRowIndex, tableAddress.LastRowIndex);
						oldRangeSpecs = new Range<int>(oldAddress.FirstRowIndex, oldAddress.LastRowIndex);
					}
					else
					{
						tableSpecs = new Range<int>(tableAddress.FirstColumnIndex, tableAddress.LastColumnIndex);
						oldRangeSpecs = new Range<int>(oldAddress.FirstColumnIndex, oldAddress.LastColumnIndex);
					}

					// When the old span already equals the table span, newRange stays the full
					// available range and the result spans the whole sheet on that axis.
					if (!tableSpecs.Equals(oldRangeSpecs))
					{
						Range<int> dataSpecs;
						WorksheetRegion dataArea = validTable.DataAreaRegion;
						if (dataArea != null)
						{
							var dataAddress = dataArea.Address;
							if (!rows)
								dataSpecs = new Range<int>(dataAddress.FirstRowIndex, dataAddress.LastRowIndex);
							else
								dataSpecs = new Range<int>(dataAddress.FirstColumnIndex, dataAddress.LastColumnIndex);

							Range<int> targetSpecs;
							// A span reaching outside the data area, or equal to it, moves up to
							// the table span; only a span strictly inside the data area moves to
							// the data span.
							if (oldRangeSpecs.Start < dataSpecs.Start ||
								oldRangeSpecs.End > dataSpecs.End ||
								oldRangeSpecs.Equals(dataSpecs))
							{
								targetSpecs = tableSpecs;
							}
							else
							{
								targetSpecs = dataSpecs;
							}

							if (!rows)
								newRange = new SpreadsheetCellRange(targetSpecs.Start, newRange.FirstColumn, targetSpecs.End, newRange.LastColumn);
							else
								newRange = new SpreadsheetCellRange(newRange.FirstRow, targetSpecs.Start, newRange.LastRow, targetSpecs.End);
						}
					}
				}
			}

			// The old range keeps its own extent on the selected axis and takes newRange's extent
			// on the other axis.
			if (rows)
				oldRange = new SpreadsheetCellRange(oldRange.FirstRow, newRange.FirstColumn, oldRange.LastRow, newRange.LastColumn);
			else
				oldRange = new SpreadsheetCellRange(newRange.FirstRow, oldRange.FirstColumn, newRange.LastRow, oldRange.LastColumn);

			// Merged cells cut by the new edges would leave a partial merge selected, so the range
			// is first grown to include them.
			oldRange = this.ExtendRangeForMergedCells(oldRange);
			if (this.CanSelect(oldRange))
				selection.ReplaceActiveCellRange(oldRange, selection.ActiveCell, true);
		}

		#endregion //SelectRowsOrColumns	

		#region SelectVisibleCellsOnly



		/// <summary>
		/// Splits each selected range into the rectangles made of its visible rows and visible
		/// columns, and replaces the selection with them. Ranges with no visible column add
		/// nothing. When no rectangle results at all, the selection is left unchanged.
		/// </summary>
		internal void SelectVisibleCellsOnly()
		{
			SpreadsheetPane pane = this.ActivePane;
			if (pane == null)
			{
				return;
			}

			SpreadsheetSelection selection = pane.Selection;
			SpreadsheetCellRange[] currentRanges = selection.CellRanges.ToArray();
			List<SpreadsheetCellRange> newRanges = new List<SpreadsheetCellRange>();
			List<Range<int>> visibleColRanges = new List<Range<int>>();
			int oldActiveRangeIndex = selection.ActiveCellRangeIndex;
			SpreadsheetCell oldActiveCell = selection.ActiveCell;
			int newActiveRangeIndex = -1;
			for (int i = 0; i < currentRanges.Length; i++)
			{
				SpreadsheetCellRange range = currentRanges[i];
				WorksheetColumnBlock columnBlock;

				visibleColRanges.Clear();

				int? visibleFirstCol = null;
				int? visibleLastCol = null;
				// Columns come in blocks with one hidden state each. A visible block opens or
				// extends the current band, clamped to the range. A hidden block closes the band
				// and jumps to the block's end. Example: range columns 0-5 with blocks 0-1
				// visible, 2-3 hidden and 4-10 visible gives bands 0-1 and 4-5.
				for (short col = (short)range.FirstColumn; col <= range.LastColumn; col++)
				{
					columnBlock = _worksheet.GetColumnBlock(col);
					if (!columnBlock.Hidden)
					{
						int blockFirstCol = columnBlock.FirstColumnIndex;
						int blockLastCol = columnBlock.LastColumnIndex;
						if (visibleFirstCol == null)
						{
							visibleFirstCol = Math.Max(blockFirstCol, range.FirstColumn);
						}
						// Every visible column moves the band's end forward; the start is fixed by
						// the first visible column found.
						visibleLastCol = Math.Min(blockLastCol, range.LastColumn);

						continue;
					}

					if (visibleFirstCol.HasValue)
					{
						// Hidden columns beyond the first hidden column will not trigger any
						// branches of code so we needn't increment the column index
						visibleColRanges.Add(new Range<int>(visibleFirstCol.Value, visibleLastCol.Value));
						visibleFirstCol = visibleLastCol = null;
					}
					// The loop's increment then lands on the first column after the hidden block.
					col = columnBlock.LastColumnIndex;
				} //loop over columns

				if (visibleFirstCol.HasValue)
				{
					visibleColRanges.Add(new Range<int>(visibleFirstCol.Value, visibleLastCol.Value));
				}

				if (visibleColRanges.Count == 0)
					continue;

				int firstRow = range.FirstRow;
				int lastRow = range.LastRow;
				// Each pass of the loop below builds one band of consecutive visible rows,
				// starting at the first visible row, and crosses it with every visible column
				// band.
				int? firstVisibleRow = GetFirstVisibleRow(firstRow, lastRow, _worksheet);
				bool defaultRowHidden = _worksheet.DefaultRowHidden;
				WorksheetRowCollection rows = _worksheet.Rows;
				while (firstVisibleRow != null)
				{
					int? currentLastVisibleRow = null;

					//the row after our first visible row. if we are past our range then there is no row left to search.
					int subsequentRow = firstVisibleRow.Value + 1;
					// A visible row at the last row of the range has no row after it to search,
					// so it forms a band on its own.
					if (subsequentRow <= lastRow)
					{
						// search for next hidden row after the first visible row to see if we have a visible range.
						foreach (WorksheetRow visibleRow in rows.GetItemsInRange(firstVisibleRow.Value + 1, lastRow))
						{
							// When rows are hidden by default, a hidden row met here ends the
							// search without setting an end, so the band is the single first
							// visible row. Otherwise the band ends just before the hidden row.
							if (visibleRow.Hidden)
							{
								if (defaultRowHidden)
									break;
								else
								{
									currentLastVisibleRow = visibleRow.Index - 1;
									break;
								}
							}
							else
							{
								// When rows are visible by default, each visible row met extends
								// the band. When rows are hidden by default, the band grows only
								// while row indexes are consecutive, so a gap ends it.
								if (!defaultRowHidden)
									currentLastVisibleRow = visibleRow.Index;
								else
								{
									if (visibleRow.Index != (currentLastVisibleRow ?? firstVisibleRow.Value) + 1)
										break;
									currentLastVisibleRow = visibleRow.Index;
								}
							}
						}
					}
					// With nothing found in the search, a default-hidden sheet gives a one-row
					// band and a default-visible sheet runs the band to the range's last row.
					if (currentLastVisibleRow == null)
					{
						if (defaultRowHidden)
						{
							currentLastVisibleRow = firstVisibleRow;
						}
						else
							currentLastVisibleRow = lastRow;
					}
					for (int c = 0; c < visibleColRanges.Count; c++)
					{
						Range<int> visibleColRange = visibleColRanges[c];
						newRanges.Add(new SpreadsheetCellRange(firstVisibleRow.Value, visibleColRange.Start, currentLastVisibleRow.Value, visibleColRange.End));
						// Only rectangles cut from the previously active range can hold the old
						// active cell; the one that does becomes the new active range.
						if (i == oldActiveRangeIndex)
						{
							SpreadsheetCellRange cr = newRanges[newRanges.Count - 1];
							if (cr.Contains(oldActiveCell))
								newActiveRangeIndex = newRanges.Count - 1;
						}
					}

					// The next search starts two rows past the band's end, passing over the row
					// right after it.
					firstVisibleRow = GetFirstVisibleRow(currentLastVisibleRow.Value + 2, lastRow, _worksheet);
				} //while visible rows
			} // loop for each range within current selection

			if (newRanges.Count > 0)
			{
				// When no rectangle holds the old active cell, the first rectangle becomes active
				// with its upper-left cell as the active cell.
				if (newActiveRangeIndex < 0)
				{
					newActiveRangeIndex = 0;
					oldActiveCell = newRanges[0].UpperLeft;
				}
				selection.ResetSelection(newRanges.ToArray(), oldActiveCell, newActiveRangeIndex, true);
			}
		} // SelectVisibleCellsOnly method

		#endregion //SelectVisibleCellsOnly	

		#region SetBorders

		/// <summary>
		/// Applies the requested border flags with one color and style to each range on every
		/// selected tab. Whole-column ranges write to column formats and whole-row ranges write to
		/// row formats. Other ranges write to each cell, so only the flags for a cell's position in
		/// the range apply to it.
		/// </summary>
		internal void SetBorders(IEnumerable<SpreadsheetCellRange> ranges, SpreadsheetCellRangeBorders borders, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle)
		{
			// A null or false protection state both refuse the change; the user is prompted and no
			// tab is touched.
			if (this.GetSelectedTabProtectionState(WorksheetProtectionType.Contents) != true)
			{
				_onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}
			SpreadsheetCellRange availableRange = this.GetAvailableRange();
			var setBorderHelper = new SetBorderHelper(borders, borderColor, borderStyle);
			bool hasDiagonalBorders = 0 != (borders & (SpreadsheetCellRangeBorders.DiagonalDown | SpreadsheetCellRangeBorders.DiagonalUp));
			bool isNoBorder = borderStyle == CellBorderLineStyle.None;
			foreach (SpreadsheetTabInfo info in _tabManager.SelectedTabs)
			{
				Worksheet worksheet = info.Worksheet;
				SpreadsheetCellRange[] range = new SpreadsheetCellRange[1];
				foreach (SpreadsheetCellRange cellRange in ranges)
				{
					range[0] = cellRange;

					WorksheetRegionAddress address = cellRange.ToWorksheetRegionAddress();
					// A range covering all available rows counts as a column selection. This test
					// comes first, so a whole-sheet range takes the column path.
					if (cellRange.FirstRow <= availableRange.FirstRow && cellRange.LastRow >= availableRange.LastRow)
					{
						WorksheetColumnCollection columns = worksheet.Columns;
						//Column range selection
						//is full selection case
						if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
						{
							// Setting top and bottom on every column format gives each row
							// boundary inside the columns a line.
							for (int col = cellRange.FirstColumn; col <= cellRange.LastColumn; col++)
							{
								setBorderHelper.SetTopAndBottom(columns[col].CellFormat);
							}
						}

						if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
						{
							for (int col = cellRange.FirstColumn + 1; col <= cellRange.LastColumn; col++)
							{
								setBorderHelper.SetLeft(columns[col].CellFormat);
							}
						}

						if ((borders & SpreadsheetCellRangeBorders.LeftBorder) == SpreadsheetCellRangeBorders.LeftBorder)
						{
							setBorderHelper.SetLeft(columns[cellRange.FirstColumn].CellFormat);
						}

						if ((borders & SpreadsheetCellRangeBorders.RightBorder) == SpreadsheetCellRangeBorders.RightBorder)
						{
							setBorderHelper.SetRight(columns[cellRange.LastColumn].CellFormat);
						}

						// Merged regions wider than one column and lying fully inside the range
						// get their borders from SetMergedCellBorders. One-column merges are
						// skipped here because the column formats already cover them.
						foreach (WorksheetMergedCellsRegion mergedCellRegion in worksheet.MergedCellsRegions)
						{
							if (mergedCellRegion.Width == 1 || !address.Contains(mergedCellRegion.Address))
							{
								continue;
							}

							setBorderHelper.SetMergedCellBorders(mergedCellRegion, address, false, true);
						}

						if (hasDiagonalBorders)
						{
							for (int col = cellRange.FirstColumn; col <= cellRange.LastColumn; col++)
							{
								setBorderHelper.SetDiagonal(columns[col].CellFormatInternal);
							}
							short firstCol = (short)cellRange.FirstColumn;
							short lastCol = (short)cellRange.LastColumn;
							foreach (WorksheetRow row in worksheet.Rows)
							{
								// Rows with their own format get the diagonal written into each
								// covered cell. This happens when a border is being set or the row
								// already resolves a diagonal. Other rows pass only the cells
								// reported by GetCellFormatForCellsInRange to
								// SetDiagonalOnRowCell.
								if (row.HasCellFormat && (false == isNoBorder || row.CellFormatInternal.Element.DiagonalBordersResolved != DiagonalBorders.None))
								{
									for (int col = cellRange.FirstColumn; col <= cellRange.LastColumn; col++)
									{
										setBorderHelper.SetDiagonal(row.GetCellFormatInternal((short)col));
									}
								}
								else
								{
									row.GetCellFormatForCellsInRange(firstCol, lastCol, setBorderHelper.SetDiagonalOnRowCell);
								}
							}
						}
					}//if full colSel
					else
					{
						//Row range selection
						bool isRowSelFull = cellRange.FirstColumn <= availableRange.FirstColumn && cellRange.LastColumn >= availableRange.LastColumn;

						var rows = worksheet.Rows;

						// A range covering all available columns uses row formats in the same way
						// as the column path above, with the roles of rows and columns swapped.
						if (isRowSelFull)
						{
							if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
							{
								for (int row = cellRange.FirstRow + 1; row <= cellRange.LastRow; row++)
								{
									setBorderHelper.SetTop(rows[row].CellFormat);
								}
							}

							if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
							{
								for (int row = cellRange.FirstRow; row <= cellRange.LastRow; row++)
								{
									setBorderHelper.SetLeftAndRight(rows[row].CellFormat);
								}
							}

							if ((borders & SpreadsheetCellRangeBorders.TopBorder) == SpreadsheetCellRangeBorders.TopBorder)
							{
								setBorderHelper.SetTop(rows[cellRange.FirstRow].CellFormat);
							}

							if ((borders & SpreadsheetCellRangeBorders.BottomBorder) == SpreadsheetCellRangeBorders.BottomBorder)
							{
								setBorderHelper.SetBottom(rows[cellRange.LastRow].CellFormat);
							}

							foreach (WorksheetMergedCellsRegion mergedRegion in worksheet.MergedCellsRegions)
							{
								if (mergedRegion.Height == 1 || !address.Contains(mergedRegion.Address))
								{
									continue;
								}
								setBorderHelper.SetMergedCellBorders(mergedRegion, address, true, false);
							}

							if (hasDiagonalBorders)
							{
								// Diagonals reach every cell format the row reports from column 0
								// up to the column count.
								short lastCol = (short)worksheet.Columns.MaxCount;
								for (int rowIndex = cellRange.FirstRow; rowIndex <= cellRange.LastRow; rowIndex++)
								{
									WorksheetRow row = rows[rowIndex];
									setBorderHelper.SetDiagonal(row.CellFormatInternal);
									row.GetCellFormatForCellsInRange(0, lastCol, setBorderHelper.SetDiagonalOnRowCell);
								}
							}
						}
						else
						{
							//every cell is a special case
							for (int rowIndex = cellRange.FirstRow; rowIndex <= cellRange.LastRow; rowIndex++)
							{
								// Example for a two-row range with only InsideHorizontal set:
								// first-row cells get a bottom line and second-row cells get a top
								// line, while the outer edges stay unchanged.
								WorksheetRow row = rows[rowIndex];
								for (int col = cellRange.FirstColumn; col <= cellRange.LastColumn; col++)
								{
									WorksheetMergedCellsRegion mergedRegion = row.GetCellAssociatedMergedCellsRegion(col);
									if (mergedRegion == null)
									{
										WorksheetCellFormatProxy proxy = row.GetCellFormatInternal((short)col);
										if (rowIndex == cellRange.FirstRow)
										{
											if ((borders & SpreadsheetCellRangeBorders.TopBorder) == SpreadsheetCellRangeBorders.TopBorder)
											{
												setBorderHelper.SetTop(proxy);
											}
										}
										else if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
										{
											setBorderHelper.SetTop(proxy);
										}

										if (cellRange.LastRow == rowIndex)
										{
											if ((borders & SpreadsheetCellRangeBorders.BottomBorder) == SpreadsheetCellRangeBorders.BottomBorder)
											{
												setBorderHelper.SetBottom(proxy);
											}
										}
										else if ((borders & SpreadsheetCellRangeBorders.InsideHorizontal) == SpreadsheetCellRangeBorders.InsideHorizontal)
										{
											setBorderHelper.SetBottom(proxy);
										}

										if (col == cellRange.FirstColumn)
										{
											if ((borders & SpreadsheetCellRangeBorders.LeftBorder) == SpreadsheetCellRangeBorders.LeftBorder)
											{
												setBorderHelper.SetLeft(proxy);
											}
										}
										else if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
										{
											setBorderHelper.SetLeft(proxy);
										}

										if (cellRange.LastColumn == col)
										{
											if ((borders & SpreadsheetCellRangeBorders.RightBorder) == SpreadsheetCellRangeBorders.RightBorder)
											{
												setBorderHelper.SetRight(proxy);
											}
										}
										else if ((borders & SpreadsheetCellRangeBorders.InsideVertical) == SpreadsheetCellRangeBorders.InsideVertical)
										{
											setBorderHelper.SetRight(proxy);
										}

										if (hasDiagonalBorders)
										{
											setBorderHelper.SetDiagonal(proxy);
										}
									}
									else if (address.Contains(mergedRegion.Address) && rowIndex == mergedRegion.FirstRow)
									{
										// A merged region is handled once, at its first row, and
										// only when it lies fully inside the range. Merges that
										// stick out of the range get no borders.
										setBorderHelper.SetMergedCellBorders(mergedRegion, address, true, true);

										if (hasDiagonalBorders)
										{
											setBorderHelper.SetDiagonal(mergedRegion.CellFormatInternal);
										}

										// Skips the rest of the merged region's columns in this
										// row; the loop's increment moves past it.
										col = mergedRegion.LastColumn;
									}
								}
							}//for each row selection	
						}
					}//else	
				}//for each range
			}
		}
		#endregion //SetBorders	

		#region SetCellFormatting

		/// <summary>
		/// Calls setter with newValue on the format of every cell covered by ranges on each
		/// selected tab. Changes to the Locked property first go through a locked-state check that
		/// can refuse the change with a prompt. The protection check follows, and either refusal
		/// stops before any tab is changed.
		/// </summary>
		internal void SetCellFormatting<T>(T newValue, Action<WorksheetCellFormatProxy, T> setter, IEnumerable<SpreadsheetCellRange> ranges, CellFormatValue property, bool ensureProcessCellsOnlyOnce = false)
		{
			SpreadsheetCellRange availableRange = this.GetAvailableRange();

			if ((CellFormatValue.Locked & property) == CellFormatValue.Locked)
			{
				var trigger = this.GetChangeSelectionLockedStateTrigger();
				if (trigger != null)
				{
					_onPrompt(new SpreadsheetUserPromptInfo(trigger.Value));
					return;
				}
			}
			if (this.GetSelectedTabProtectionState(WorksheetProtectionType.Contents) != true)
			{
				_onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
				return;
			}
			foreach (SpreadsheetTabInfo info in _tabManager.SelectedTabs)
			{
				Worksheet worksheet = info.Worksheet;

				// The set is created anew for each tab and is used only on the per-cell path. It
				// makes overlapping ranges on one tab format a shared cell once.
				HashSet<long> modifiedCells = ensureProcessCellsOnlyOnce ? new HashSet<long>() : null;
				foreach (SpreadsheetCellRange range in ranges)
				{
					WorksheetRegionAddress address = range.ToWorksheetRegionAddress();
					// Full-column ranges set each column format plus merged regions wider than one
					// column that lie inside the range. Full-row ranges do the same with row
					// formats and merged regions taller than one row.
					if (range.FirstRow <= availableRange.FirstRow && range.LastRow >= availableRange.LastRow)
					{
						//column selection then
						WorksheetColumnCollection columns = worksheet.Columns;
						for (int col = range.FirstColumn; col <= range.LastColumn; col++)
						{
							setter(columns[col].CellFormatInternal, newValue);
						}
						foreach (WorksheetMergedCellsRegion mergedCellRegion in worksheet.MergedCellsRegions)
						{
							if (mergedCellRegion.Width == 1 || !address.Contains(mergedCellRegion.Address))
								continue;

							setter(mergedCellRegion.CellFormatInternal, newValue);
						}
					}
					else if (range.FirstColumn <= availableRange.FirstColumn && range.LastColumn >= availableRange.LastColumn)
					{
						var rows = worksheet.Rows;
						//row selection then
						for (int row = range.FirstRow; row <= range.LastRow; row++)
						{
							setter(rows[row].CellFormatInternal, newValue);
						}
						foreach (WorksheetMergedCellsRegion mergedCellRegion in worksheet.MergedCellsRegions)
						{
							if (mergedCellRegion.Height == 1 || !address.Contains(mergedCellRegion.Address))
								continue;

							setter(mergedCellRegion.CellFormatInternal, newValue);
						}
					}
					else
					{
						// cell selection
						var rows = worksheet.Rows;
						for (int row = range.FirstRow; row <= range.LastRow; row++)
						{
							WorksheetRow sheetRow = rows[row];
							for (int col = range.FirstColumn; col <= range.LastColumn; col++)
							{
								// The key packs the row into the upper 32 bits and the column into
								// the lower ones. Example: row 3, column 5 gives 12884901893.
								if (modifiedCells == null || modifiedCells.Add(((long)sheetRow.Index << 32) + col))
								{
									WorksheetMergedCellsRegion mergedRegion = sheetRow.GetCellAssociatedMergedCellsRegion(col);
									// Cells of a merged region that sticks out of the range are
									// left unformatted, so a merge never ends up partly formatted.
									if (mergedRegion == null || address.Contains(mergedRegion.Address))
									{
										setter(sheetRow.GetCellFormatInternal((short)col), newValue);
									}
								}
							}

						}
					}
				}

			}
		}
		#endregion //SetCellFormatting	

		#region SetZoom

		/// <summary>
		/// Writes the zoom level unchanged into every selected tab; no range check is made here.
		/// </summary>
		internal void SetZoom(int zoomLevel)
		{

			foreach (SpreadsheetTabInfo info in _tabManager.SelectedTabs)
			{
				info.Worksheet.DisplayOptions.MagnificationInNormalView = zoomLevel;
			}

		}

		#endregion //SetZoom	

		#region SetShowGridlines

		internal void SetShowGridlines(bool showGridlines)
		{

			foreach (SpreadsheetTabInfo info in _tabManager.SelectedTabs)
			{
				info.Worksheet.DisplayOptions.ShowGridlines = showGridlines;
			}

		}

		#endregion //SetShowGridlines	

		#region SetShowHeaders

		internal void SetShowHeaders(bool showHeaders)
		{
			foreach (SpreadsheetTabInfo info in _tabManager.SelectedTabs)
			{
				info.Worksheet.DisplayOptions.ShowRowAndColumnHeaders = showHeaders;
			}
		}

		#endregion //SetShowHeaders	

		#region SnapSplit

		/// <summary>
		/// Only with unfrozen split panes, moves the split so the last row or column in the top or
		/// left pane is either fully shown or fully hidden. A pane with zero size is left alone.
		/// </summary>
		internal void SnapSplit(bool snapRowSplit, bool snapColumnSplit)
		{
			if (this.HasFrozenPanes == false)
			{
				var unfrozen = _worksheet.DisplayOptions.UnfrozenPaneSettings;
				if (this.PrepareForSplitChange())
				{
					// Measuring first makes the out-of-view extents reflect the current layout.
					this.Measure(_availableSize);

					if (snapRowSplit && unfrozen.TopPaneHeight > 0)
					{
						//Display paint units are twip based while extent units are in pixels,
						//2 conversions conversions involved here.
						var itemProv = this.Rows[0];
						var endIndexOutOfViewExtent = itemProv.EndIndexOutOfViewExtent;
						// A nonzero out-of-view extent means the pane's last item is cut off by
						// that many pixels.
						if (false == endIndexOutOfViewExtent.AreClose(0))
						{
							WorksheetItemPosition rowPosItem = this.Rows[0].ItemPositions.Last();
							double itemLastPixel = this.GetPixelsFromRowItemPosUnits(rowPosItem.Extent);
							// Example: the last row is 20 pixels and 6 are out of view. Since 6 is
							// less than half of 20, the pane grows by 6 pixels and shows the row
							// fully. With 15 out of view, the change is 15 - 20 = -5, so the pane
							// shrinks and drops the row. The pixel result is converted to twips
							// before it is added.
							double pixelsWithoutLastRowItem = endIndexOutOfViewExtent < itemLastPixel / 2 ? endIndexOutOfViewExtent : endIndexOutOfViewExtent - itemLastPixel;
							unfrozen.TopPaneHeight += SpreadsheetUtilities.ConvertLogicalPixelsToTwips(pixelsWithoutLastRowItem);
						}
					}
					if (snapColumnSplit && unfrozen.LeftPaneWidth > 0)
					{
						var itemProv = this.Columns[0];
						var endIndexOutOfViewExtent = itemProv.EndIndexOutOfViewExtent;
						if (false == endIndexOutOfViewExtent.AreClose(0))
						{
							WorksheetItemPosition colPosItem = this.Columns[0].ItemPositions.Last();
							var itemLastPixel = this.GetPixelsFromColumnItemPosUnits(colPosItem.Extent);
							double pixelsWithoutLastColItem = endIndexOutOfViewExtent < itemLastPixel / 2 ? endIndexOutOfViewExtent : endIndexOutOfViewExtent - itemLastPixel;
							unfrozen.LeftPaneWidth += SpreadsheetUtilities.ConvertLogicalPixelsToTwips(pixelsWithoutLastColItem);
						}
					}
				}
			}
		}

		#endregion //SnapSplit	

		#region ToggleShowFormulaInCells

		/// <summary>
		/// The new state is taken from the current worksheet and written to all selected tabs, so
		/// tabs that differed before end up matching.
		/// </summary>
		internal void ToggleShowFormulaInCells()
		{

			bool isFormulaShown = !_worksheet.DisplayOptions.ShowFormulasInCells;

			foreach (var info in _tabManager.SelectedTabs)
			{
				info.Worksheet.DisplayOptions.ShowFormulasInCells = isFormulaShown;
			}
		}

		#endregion //ToggleShowFormulaInCells	
		
		#endregion //Public Methods	

		#endregion //Methods
	}
}
