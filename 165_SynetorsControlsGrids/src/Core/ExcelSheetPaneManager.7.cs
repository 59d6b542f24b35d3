using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Media;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
		#region Methods

		#region DoesAdjacentCellMatchCriteria

		/// <summary>
		/// Checks whether a cell can be a stopping point. It must lie in maxRange, be unlocked when
		/// unlockedOnly is set, and sit in a visible column for horizontal moves or a visible row
		/// for vertical ones. With data navigation it also needs a value, or for edge navigation it
		/// may be inside a table instead.
		/// </summary>
		private bool DoesAdjacentCellMatchCriteria(SpreadsheetCell cell, bool isHorizontalNavigation, SpreadsheetCellNavigationType navigationType, bool unlockedOnly, SpreadsheetCellRange maxRange)
		{
			// Although the cell being passed in should already be within the max range, we shouldn't
			// assume that when doing the navigation within and across the used range boundary.
			//
			if (!maxRange.Contains(cell))
				return false;

			if (unlockedOnly && !this.IsUnlocked(cell.Row, cell.Column))
				return false;

			// hidden columns/rows are skipped
			if (isHorizontalNavigation)
			{
				if (!GetFirstVisibleColumn(cell.Column, cell.Column, _worksheet).HasValue)
					return false;
			}
			else
			{
				if (!GetFirstVisibleRow(cell.Row, cell.Row, _worksheet).HasValue)
					return false;
			}

			// only stop at a cell that has data
			switch (navigationType)
			{
				case SpreadsheetCellNavigationType.VisibleCellsWithData:
				{
					return DoesCellHaveValue(cell.Row, cell.Column);
				}
				case SpreadsheetCellNavigationType.EdgeVisibleCellsWithData:
				{
					// Edge navigation also stops on empty cells inside a table, so a move can land
					// on the edge of a table even where the cells are blank.
					return DoesCellHaveValue(cell.Row, cell.Column) || GetContainingTable(cell.Row, cell.Column) != null;
				}
				case SpreadsheetCellNavigationType.VisibleCells:
					// all visible cells are fine
					return true;
			}

			return true;
		}

		#endregion //DoesAdjacentCellMatchCriteria

		#region EnforceUnlockedCellSelectionMode

		private void EnforceUnlockedCellSelectionMode()
		{
			// Only acts when the pending action is to select an unlocked cell. A move Right that
			// does not extend the selection (as Enter does in this mode) sends the active cell on.
			if (this.GetUnlockedCellSelectionModePendingAction() == ChangeActions.SelectUnlockedCell)
			{
				// We cannot assume we have an active pane here.
				//
				var activePane = this.ActivePane;
				// The assert flags the case during debugging, but the null check below keeps
				// release builds working when there is no active pane.
				Debug.Assert(activePane != null);

				// We must call this if the active cell is positioned over a locked cell or if the selection
				// is over a locked cell. We cannot assume we have an active selection here.
				//
				SpreadsheetSelection selection = activePane != null ? activePane.Selection : null;
				if(selection != null)
					this.MoveToAdjacentCell(Direction.Right, SpreadsheetCellNavigationType.VisibleCells, false);
			}
		}

		#endregion //EnforceUnlockedCellSelectionMode

		#region EnumerateFormats

		/// <summary>
		/// Calls formatCallback with every distinct format that can apply to cells in the inclusive
		/// range: formatted cells, row formats that fill gaps, and column block formats for gaps
		/// and rows never created. A format may be reported more than once. Returns false as soon
		/// as the callback returns false, otherwise true.
		/// </summary>
		private static bool EnumerateFormats(Worksheet ws, int startRow, int startColumn, int endRow, int endColumn, Func<WorksheetCellFormatData, bool> formatCallback)
		{
			int nextRow = startRow;

			bool mightBeMissingRows = false;
			foreach (WorksheetRow row in ws.Rows.GetItemsInRange(startRow, endRow))
			{
				int rowIndex = row.Index;
				// A row index that jumps ahead means rows in between were never created and so use
				// the column block formats. The flag records this so those formats are reported
				// once after the loop.
				if (nextRow != rowIndex)
					mightBeMissingRows = true;
				else
					++nextRow;

				int nextColumn = startColumn;

				bool rowHasCellFormat = row.HasCellFormat;
				bool didUseRowFormat = false;

				foreach (CellDataContext cdc in row.GetCellsWithData(startColumn, endColumn))
				{
					if (cdc.HasFormat)
					{
						// A gap before this cell means those columns have no cell format of their
						// own. They take the row format if the row has one, otherwise the format
						// of their column block.
						if (nextColumn != cdc.ColumnIndex)
						{
							if (rowHasCellFormat)
								didUseRowFormat = true;
							else
							{
								// the default format is used. walk the column blocks so that we don't
								// enumerate columns that share the same format.
								//
								for (int c = nextColumn, endC = cdc.ColumnIndex; c < endC; c++)
								{
									WorksheetColumnBlock block = ws.GetColumnBlock((short)c);
									if (!formatCallback(block.CellFormat))
										return false;

									// Jumping c to the block's last column makes the loop's c++
									// land on the first column of the next block, so each column
									// block is reported once no matter how many columns it spans.
									// For example, if columns 3 to 9 share one block, a gap
									// starting at column 3 reports that block once and continues
									// from column 10.
									c = block.LastColumnIndex; // force incrementation to occur by end of for
								}
							}
						}

						if (!formatCallback(cdc.CellFormatData))
							return false;

						nextColumn = cdc.ColumnIndex + 1;
					}
				}

				// Columns after the last formatted cell, up to endColumn, fill in the same way as
				// a gap.
				if (nextColumn <= endColumn)
				{
					if (rowHasCellFormat)
						didUseRowFormat = true;
					else
					{
						for (int c = nextColumn; c <= endColumn; c++)
						{
							WorksheetColumnBlock block = ws.GetColumnBlock((short)c);
							if (!formatCallback(block.CellFormat))
								return false;
							// Same block skip as above: after reporting a block, continue from the
							// column just past it so columns sharing a format are not reported
							// again.
							c = block.LastColumnIndex; // force incrementation to occur by end of for
						}
					}
				}

				// if we used the row format for the range of cells then we need to tell the callback about it
				// mainly because the row wasn't included in the cell format data context
				if (didUseRowFormat)
				{
					if (!formatCallback(row.CellFormatInternal.Element))
						return false;
				}
			} // foreach (WorksheetRow row in ws.Rows.GetItemsInRange(startRow, endRow))
			// Rows missing at the end of the range are caught here: if the last created row was
			// before endRow, nextRow stops short of endRow + 1. An empty row collection also lands
			// here, so the column block formats are still reported.
			if (nextRow != endRow + 1)
				mightBeMissingRows = true;

			// Missing rows can share one set of formats, so each column block touching
			// [startColumn, endColumn] is reported once rather than once per missing row.
			if (mightBeMissingRows)
			{
				// the default format is used. walk the column blocks so that we don't 
				// enumerate columns that share the same format.
				//
				int startBlockIndex = ws.GetColumnBlockIndex((short)startColumn);
				List<WorksheetColumnBlock> blocks = ws.ColumnBlocks;

				WorksheetColumnBlock block = blocks[startBlockIndex];

				for (int i = startBlockIndex; i < blocks.Count; i++)
				{
					block = blocks[i];

					if (!formatCallback(block.CellFormat))
						return false;

					// Stop once a block reaches endColumn; later blocks lie outside the requested
					// columns.
					if (block.LastColumnIndex >= endColumn)
						break;
				}
			}

			return true;
		}

		#endregion //EnumerateFormats	

		#region ExtendRangeForMergedCells

		internal static SpreadsheetCellRange ExtendRangeForMergedCells(Worksheet worksheet, SpreadsheetCellRange range, HashSet<WorksheetMergedCellsRegion> intersectingRegions = null)
		{
			// The range is extended through the worksheet region type so that every merged region
			// it touches is fully included. Regions crossed are added to intersectingRegions when
			// a set is given.
			WorksheetRegionAddress address = range.ToWorksheetRegionAddress();
			worksheet.ExtendRegionForMergedCells(ref address, intersectingRegions);
			return address.ToSheetCellRange();
		}

		#endregion //ExtendRangeForMergedCells
    
        #region GetAdjacentCell

        // The navigationRange is the bounds of the navigation. If we already searched from the 
        // startingCell to a given range we should incorporate that range so that subsequent 
        // attempts to find the cell look in a different range.
        //
        private SpreadsheetCell? GetAdjacentCell(SpreadsheetCell startingCell, Direction direction, SpreadsheetCellNavigationType navigationType, bool unlockedOnly, SpreadsheetCellRange? navigationRange = null, bool considerStartingCell = false)
        {
            SpreadsheetCellRange? maxRange = null;

            if (navigationRange.HasValue)
            {
                maxRange = navigationRange;
            }
            else if (unlockedOnly)
            {
                this.VerifyUsedRange();

                // Use the max selectable cell address if we are selecting unlocked cells.
                //
                bool isSelectingAll = _worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.AllCells;

                // When every cell can be selected, the search starts at A1. Otherwise it covers
                // the used range grown by one row and one column, so the cell just past the used
                // data can still be reached.
                maxRange = new SpreadsheetCellRange(isSelectingAll ? 0 : _actualUsedRangeAddress.FirstRow,
                    isSelectingAll ? 0 : _actualUsedRangeAddress.FirstColumn,
                    _actualUsedRangeAddress.LastRow + (isSelectingAll ? 0 : 1),
                    _actualUsedRangeAddress.LastColumn + (isSelectingAll ? 0 : 1));
            } // else if (unlockedOnly)

            // Without a bound the search range is just the starting cell. That range is only used
            // for the containment checks, and those run only when unlockedOnly is set.
            SpreadsheetCellRange searchRange = maxRange ?? new SpreadsheetCellRange(startingCell.Row, startingCell.Column);

            // we're interested in whether the navigation is horizontal or vertical
            bool isHorizontal = direction == Direction.Left || direction == Direction.Right;

            if (considerStartingCell && DoesAdjacentCellMatchCriteria(startingCell, isHorizontal, navigationType, unlockedOnly, searchRange))
                return startingCell;

            SpreadsheetCell? cell;

            // Only in unlocked-only mode does this loop run more than once. When a search runs off
            // the end of a row or column it wraps to the next visible row or column, returning to
            // the start of the range if no bound was given. It stops with null once the wrap would
            // come back to the starting position.
            do
            {
                cell = GetAdjacentCellImpl(startingCell, direction, navigationType, maxRange, unlockedOnly);

                // if we found one out of the unlocked range then we need to keep looking
                if (cell.HasValue && unlockedOnly && !searchRange.Contains(cell.Value))
                    cell = null;

                if (cell.HasValue || !unlockedOnly)
                    break;

                switch (direction)
                {
                    case Direction.Right:
                        {
                            // check for the next visible row after the current one in the max range
                            int? vis = GetFirstVisibleRow(startingCell.Row + 1, searchRange.LastRow, _worksheet);

                            // if we weren't able to find one and the max wasn't specified then start from the top
                            if (!vis.HasValue && !navigationRange.HasValue)
                                vis = GetFirstVisibleRow(searchRange.FirstRow, startingCell.Row, _worksheet);

                            // if we couldn't find any visible row or the only visible row is our starting row
                            // and we are already on the start column then we are the end of the search
                            if (!vis.HasValue || (vis.Value == startingCell.Row && startingCell.Column <= searchRange.FirstColumn))
                                return null;

                            // start at the first column of the current row
                            startingCell = new SpreadsheetCell(vis.Value, searchRange.FirstColumn);
                            break;
                        }
                    case Direction.Left:
                        {
                            // check for the previous visible row before the current one in the max range
                            int? vis = GetLastVisibleRow(searchRange.FirstRow, startingCell.Row - 1);

                            // if we weren't able to find one and the max wasn't specified then start from the end
                            if (!vis.HasValue && !navigationRange.HasValue)
                                vis = GetLastVisibleRow(startingCell.Row, searchRange.LastRow);

                            // if we couldn't find any visible row or the only visible row is our starting row
                            // and we are already on the start/end column then we are the end of the search
                            if (!vis.HasValue || (vis.Value == startingCell.Row && startingCell.Column >= searchRange.LastColumn))
                                return null;

                            // start at the last column of the row
                            startingCell = new SpreadsheetCell(vis.Value, searchRange.LastColumn);
                            break;
                        }
                    case Direction.Down:
                        {
                            // check for the next visible column after the current one in the max range
                            int? vis = GetFirstVisibleColumn(startingCell.Column + 1, searchRange.LastColumn, _worksheet);

                            // if we weren't able to find one and the max wasn't specified then start from the start
                            if (!vis.HasValue && !navigationRange.HasValue)
                                vis = GetFirstVisibleColumn(searchRange.FirstColumn, startingCell.Column, _worksheet);

                            // if we couldn't find any visible column or the only visible column is our starting column
                            // and we are already on the start row then we are the end of the search
                            if (!vis.HasValue || (vis.Value == startingCell.Column && startingCell.Row <= searchRange.FirstRow))
                                return null;

                            // start at the first row of the column
                            startingCell = new SpreadsheetCell(searchRange.FirstRow, vis.Value);
                            break;
                        }
                    case Direction.Up:
                        {
                            // check for the previous visible column before the current one in the max range
                            int? vis = GetLastVisibleColumn(searchRange.FirstColumn, startingCell.Column - 1);

                            // if we weren't able to find one and the max wasn't specified then start from the end
                            if (!vis.HasValue && !navigationRange.HasValue)
                                vis = GetLastVisibleColumn(startingCell.Column, searchRange.LastColumn);

                            // if we couldn't find any visible column or the only visible column is our starting column
                            // and we are already on the last row then we are the end of the search
                            if (!vis.HasValue || (vis.Value == startingCell.Column && startingCell.Row >= searchRange.LastRow))
                                return null;

                            // start at the last row of the column
                            startingCell = new SpreadsheetCell(searchRange.LastRow, vis.Value);
                            break;
                        }
                }


                // check whether the adjusted cell already meets the criteria
                if (DoesAdjacentCellMatchCriteria(startingCell, isHorizontal, navigationType, true, searchRange))
                    return startingCell;
            }
            while (unlockedOnly);

            return cell;
        }

        private SpreadsheetCell? GetAdjacentCellImpl(SpreadsheetCell startingCell, Direction direction, SpreadsheetCellNavigationType navigationType, SpreadsheetCellRange? maxRange, bool unlockedOnly)
        {
            SpreadsheetCell? nextCell;
            switch (navigationType)
            {
                case SpreadsheetCellNavigationType.VisibleCells:
                default:
                    // going to next visible cell is fine as long as it is in the extended used range
                    nextCell = GetCellInDirection(startingCell.Row, startingCell.Column, direction, maxRange, false, unlockedOnly);
                    break;
                case SpreadsheetCellNavigationType.VisibleCellsWithData:
                    // The final argument is the opposite of unlockedOnly, so a data search limited
                    // to unlocked cells uses the other mode of that argument.
                    nextCell = GetCellWithDataInDirection(startingCell.Row, startingCell.Column, direction, maxRange, unlockedOnly, !unlockedOnly);
                    break;
                case SpreadsheetCellNavigationType.EdgeVisibleCellsWithData:
                    {
                        WorksheetTable startingTable = this.GetContainingTable(startingCell.Row, startingCell.Column);

                        // If we are on an empty cell outside of a table then we need to navigate to the next cell
                        // with data in the specified direction.
                        //
                        if (DoesCellHaveValue(startingCell.Row, startingCell.Column) == false && startingTable == null)
                        {
                            nextCell = GetCellWithDataInDirection(startingCell.Row, startingCell.Column, direction, maxRange, unlockedOnly, true);
                        }
                        else
                        {
                            // get the next cell
                            nextCell = GetCellInDirection(startingCell.Row, startingCell.Column, direction, maxRange, true, unlockedOnly);
                            // if we are unable to navigate any further then return null
                            if (nextCell == null)
                                break;

                            int curRow = nextCell.Value.Row;
                            int curCol = nextCell.Value.Column;

                            WorksheetTable nextTable = GetContainingTable(curRow, curCol);

                            // If the next cell is empty and is not within the starting table then we stop on it
                            // when it is within another table and otherwise move on to the next cell with data.
                            if (DoesCellHaveValue(curRow, curCol) == false && (startingTable != nextTable || startingTable == null))
                            {
                                if (nextTable == null)
                                {
                                    // get the next cell with data
                                    nextCell = GetCellWithDataInDirection(curRow, curCol, direction, maxRange, unlockedOnly, true);
                                }
                            }
                            else
                            {
                                // otherwise keep looking until we get to the first cell that runs beyond the max bounds or
                                // we've reached the end of the table.
                                bool curCellHasValue = false;
                                // Walk while cells stay in the starting table, stopping before the
                                // first cell that leaves the table, is empty, or is out of bounds.
                                // With no starting table the loop keeps going while cells have
                                // values, so it stops on the last filled cell of the block.
                                do
                                {
                                    // get the next cell in direction
                                    nextCell = GetCellInDirection(curRow, curCol, direction, maxRange, true, unlockedOnly);
                                    if (nextCell == null)
                                        break;

                                    nextTable = GetContainingTable(nextCell.Value.Row, nextCell.Value.Column);

                                    // if the next table is different then stop here since the last cell had data. otherwise
                                    // if it is the last in the table or if there was data stop on this cell
                                    if (startingTable != nextTable)
                                        break;

                                    curCellHasValue = DoesCellHaveValue(nextCell.Value.Row, nextCell.Value.Column);

                                    if (curCellHasValue == false && (startingTable != nextTable || startingTable == null))
                                        break;

                                    // update the cur row/col
                                    curRow = nextCell.Value.Row;
                                    curCol = nextCell.Value.Column;
                                }
                                while (curCellHasValue || startingTable != null);

                                // return the last available cell
                                nextCell = new SpreadsheetCell(curRow, curCol);
                            }
                        }
                    }
                    break;
            }

            return nextCell;
        }

        #endregion //GetAdjacentCell

        #region GetAdjacentVisibleColumn

        private int? GetAdjacentVisibleColumn(int startIndex, bool next)
		{
			if (!next)
				return this.GetPreviousVisibleColumn(startIndex);

			return GetNextVisibleColumn(startIndex);
		}

        #endregion //GetAdjacentVisibleColumn

        #region GetAdjacentVisibleRow

        private int? GetAdjacentVisibleRow(int startIndex, bool next)
		{
			if (!next)
				return this.GetPreviousVisibleRow(startIndex);

			return GetNextVisibleRow(startIndex);
		}

        #endregion //GetAdjacentVisibleRow	
    
		#region GetCellForActiveCellSplit

		private SpreadsheetCell GetCellForActiveCellSplit()
		{
			// determine the cell at which the pane should be split
			SpreadsheetCell cell = this.ActivePane.Selection.ActiveCell;
			int horCell = cell.Column;
			int vertCell = cell.Row;

			// The pane is split at the active cell, unless that cell is the pane's top-left cell
			// or lies outside the visible columns or rows. In those cases the split moves to the
			// cell at the middle of the viewport on the affected axis.
			bool columnMatchesTopPane = horCell == this.Columns[0].StartIndex && vertCell == this.Rows[0].StartIndex;
			bool activeCellNotInViewColumns = horCell < this.Columns[0].StartIndex || horCell > this.Columns[0].EndIndex;
			bool activeCellNotInViewRows = vertCell < this.Rows[0].StartIndex || vertCell > this.Rows[0].EndIndex;
			if (columnMatchesTopPane || activeCellNotInViewColumns || activeCellNotInViewRows)
			{
				// if the active column is out of view or the active cell is the top left cell of the pane
				if (activeCellNotInViewColumns || columnMatchesTopPane || (activeCellNotInViewRows && horCell != this.Columns[0].StartIndex))
				{
					// we are going to use the midpoint between the left visible edge and the right visible edge,
					// and we will use the cell under that horizontal point
					double relativeSplitOffset = this.Columns[0].ScrollInfo.Offset + this.Columns[0].ScrollInfo.Viewport / 2.0;
					long offset = (long)Synetors.Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(relativeSplitOffset);
					Synetors.Documents.Excel.WorksheetItemPosition colPosition = GetColumnPositionFromOffset(offset);
					// If the midpoint falls in the right half of a column, the split moves to the
					// next column, so it snaps to the nearer column edge.
					if (offset > colPosition.Offset + colPosition.Extent / 2)
						colPosition = GetColumnPositionFromOffset(colPosition.End + 1);
					horCell = colPosition.Index;
				}
				// if the active row is out of view or the active cell is the top left cell of the pane
				if (activeCellNotInViewRows || columnMatchesTopPane || (activeCellNotInViewColumns && vertCell != this.Rows[0].StartIndex))
				{
					// we'll use the midpoint between the top visible edge and the bototm visible edge, and we
					// will use the cell under that vertical point
					double relativeSplitOffset = this.Rows[0].ScrollInfo.Offset + this.Rows[0].ScrollInfo.Viewport / 2.0;
					long offset = (long)Synetors.Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(relativeSplitOffset);
					WorksheetItemPosition rowPosition = _worksheet.GetRowPositionFromOffset(offset);
					// The same snapping applies to rows: a midpoint past the middle of a row
					// selects the following row.
					if (offset > rowPosition.Offset + rowPosition.Extent / 2)
						rowPosition = _worksheet.GetRowPositionFromOffset(rowPosition.End + 1);
					vertCell = rowPosition.Index;
				}
			}
			return new SpreadsheetCell(vertCell, horCell);
		}

		#endregion //GetCellForActiveCellSplit	
    
		#region GetCellFormatElementReadOnly

		private WorksheetCellFormatData GetCellFormatElementReadOnly(WorksheetRow row, int rowIndex, int column)
		{
            WorksheetCellFormatData format;

			// The cache is keyed by a reused mutable key. Only table formats are stored, so a
			// plain cell format is fetched again each time. Once the key is stored in the
			// dictionary it must not be changed, which is why the field is cleared then.
			if (_cachedFormats != null)
			{
				// get the key
				SpreadsheetCellClass key = _cachedCellFormatsKey;
				if (key == null)
					_cachedCellFormatsKey = key = new SpreadsheetCellClass();

				key.Row = rowIndex;
				key.Column = column;

				// see if we've already filled it in
				if (!_cachedFormats.TryGetValue(key, out format))
				{
					format = _worksheet.GetCellFormatElementReadOnly(row, (short)column);
                    WorksheetCellFormatData tableFormat = _worksheet.GetTableCellFormatElementReadOnly(format, rowIndex, (short)column);

                    if (tableFormat != null)
                    {
                        _cachedFormats[key] = format = tableFormat;
                        // the key is now stored in the cache so a new one must be created next time
                        _cachedCellFormatsKey = null;
                    }
				}
			}
			else
			{
				format = _worksheet.GetCellFormatElementReadOnly(row, (short)column);
                // A table format, when there is one, takes priority over the cell's own format.
                format = _worksheet.GetTableCellFormatElementReadOnly(format, rowIndex, (short)column) ?? format;
			}

            return format;
		}

		#endregion //GetCellFormatElementReadOnly	

        #region GetCellInfo

        private SpreadsheetCellValueInfo GetCellInfo(WorksheetRow row, short columnIndex, bool createIfNull = true, bool verifyFormatter = true)
        {
            SpreadsheetCellValueInfo info = null;

            // first see if we have a value in our cache and this checking of the cache is also used
            // so that when the user is using the CVC, we will not create new info infos. see BeginEdit

            SpreadsheetCell cell = new SpreadsheetCell(row.Index, columnIndex);

            // Cached infos are reused for recycled cells. They are rebuilt when the value version
            // is older or the stored value differs from the row's current value.
            if (!_cachedCellInfos.TryGetValue(cell, out info) && createIfNull)
            {
                // create one and add it to the cache
                _cachedCellInfos[cell] = info = SpreadsheetUtilities.CreateCellInfo(row, columnIndex);

                info.CellValueVersion = _cellValueChangedVersion;
            }
            else if (info != null)
            {
                // We have to track whether the cell value has changed since the cells are
                // in a recycled cache.
                //
                if (info.CellValueVersion < _cellValueChangedVersion ||
                    info.Value != info.RowWithValue.GetCellValueInternal(info.StartColumnIndex))
                {
                    info.CellValueVersion = _cellValueChangedVersion;

                    // Fill and center across selection depend upon the available width which the
                    // cache cannot rely upon. The only way we can rely upon the cache is if the next
                    // clipping column is the same.
                    //
                    if (info.HorizontalAlignment == HorizontalCellAlignment.Fill || info.HorizontalAlignment == HorizontalCellAlignment.CenterAcrossSelection)
                    {
                        // A Fill or CenterAcrossSelection layout can be kept only if the next
                        // clipping column is still the same. Otherwise the info is created again.
                        if ( info.EndColumnIndex !=
                            info.RowWithValue.GetNextClippingColumn(info.ColumnIndexForValue, _maxRangeAddress.LastColumn, info.HorizontalAlignment))
                        {
                            _cachedCellInfos[cell] = info = SpreadsheetUtilities.CreateCellInfo(row, columnIndex);
                            info.CellValueVersion = _cellValueChangedVersion;
                        }
                    }
                }
            }

            // determine whether we need to use a formatter to display the value
            if (info != null && verifyFormatter)
                this.VerifyFormatterInfo(info);

            return info;
        }

        #endregion //GetCellInfo

        #region GetChangeSelectionLockedStateTrigger

        // Determines if the selection contains an invalid array formula or parts of a table.
        //
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger()
        {
            var activePane = this.ActivePane;
            var selection = activePane != null ? activePane.Selection : null;
            SpreadsheetUserPromptTrigger? result = null;

            // Only the first and last rows and columns of each range are scanned, and only created
            // rows. An array or data-table formula crossing the selection must have a cell on one
            // of those edges. Returns the first prompt trigger found, or null.
            if (selection != null)
            {
                // the selection could be for any set of tabs
                foreach (SpreadsheetTabInfo sti in _tabManager.SelectedTabs)
                {
                    var ws = sti.Worksheet;

                    // check each cell range in the selection
                    foreach (SpreadsheetCellRange cr in selection.CellRanges)
                    {
                        // convert to a region address for ease of use
                        var range = cr.ToWorksheetRegionAddress();

                        // check for array formulas and table cell formulas located along the edges. this should at
                        // least keep the perf from being too bad
                        var trigger = result = GetChangeSelectionLockedStateTrigger(ws, cr.FirstRow, range);
                        if (trigger != null)
                            return trigger;

                        // With a single row, the last row is the first row, which has already been
                        // checked.
                        if (cr.Height > 1)
                        {
                            trigger = result = GetChangeSelectionLockedStateTrigger(ws, cr.LastRow, range);

                            if (trigger != null)
                                return trigger;
                        }

                        bool compareEndColumn = cr.Width > 1;
                        // now go through all of the rows in the range
                        foreach (WorksheetRow row in ws.Rows.GetItemsInRange(cr.FirstRow, cr.LastRow))
                        {
                            // check the first and last column
                            trigger = result = GetChangeSelectionLockedStateTrigger(row, cr.FirstColumn, range);

                            if (trigger != null)
                                return trigger;

                            if (compareEndColumn)
                            {
                                trigger = result = GetChangeSelectionLockedStateTrigger(row, cr.LastColumn, range);

                                if (trigger != null)
                                    return trigger;
                            }
                        }
                    }
                }
            }

            return result;
        }

        // Determines if a row of the selection contains an invalid array formula or parts of a table.
        //
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(Worksheet ws, int rowIndex, WorksheetRegionAddress range)
        {
            WorksheetRow row = ws.Rows.GetIfCreated(rowIndex);

            if (row != null)
            {
                // enumerate the cells with data within the range
                foreach (CellDataContext cdc in row.GetCellsWithData((int)range.FirstColumnIndex, (int)range.LastColumnIndex))
                {
                    var trigger = GetChangeSelectionLockedStateTrigger(row, cdc, range);
                    if (trigger != null)
                        return trigger;
                }
            }

            return null;
        }

        // Determines if a cell of the selection contains an invalid array formula or parts of a table.
        //
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(WorksheetRow row, int columnIndex, WorksheetRegionAddress range)
        {
            object value = row.GetCellValueRaw((short)columnIndex);
            return GetChangeSelectionLockedStateTrigger(value, range);
        }

        // Determines if a cell value is an invalid array formula or part of a table.
        //
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(object cellValueRaw, WorksheetRegionAddress range)
        {
            var arrayInfo = cellValueRaw as ArrayInteriorFormula;
            if (arrayInfo != null)
            {
                // if any part of the array formula is not within the range then the user cannot change the
                // locked state of the cell
                if (range.Contains(arrayInfo.ArrayFormula.CellRange.Address) == false)
                {
                    return SpreadsheetUserPromptTrigger.InvalidArrayFormulaLockedState;
                }
            }
            else
            {
                var tfInfo = cellValueRaw as DataTableInteriorFormula;

                // and a similar rule applies for table formulas
                if (tfInfo != null && range.Contains(tfInfo.DataTable.InteriorCells.Address) == false)
                {
                    return SpreadsheetUserPromptTrigger.ChangePartOfDataTable;
                }
            }

            return null;
        }

        // Determines if a cell with data contains an invalid array formula or parts of a table.
        //
        private SpreadsheetUserPromptTrigger? GetChangeSelectionLockedStateTrigger(WorksheetRow row, CellDataContext cdc, WorksheetRegionAddress range)
        {
            SpreadsheetUserPromptTrigger? trigger = null;

            // Values that aren't the result of a calc engine calculation are skipped as we can never have a 
            // descendant if we didn't get the value from the calc engine.
            //
            if (cdc.HasValue && cdc.CellBlock.DoesCellUseCalculations(cdc.DataType, cdc.CellValue))
            {
                object rawValue = cdc.CellBlock.GetCellValueRaw(row, cdc.ColumnIndex, null, cdc.DataType, cdc.CellValue);
                trigger = GetChangeSelectionLockedStateTrigger(rawValue, range);                    
            }

            return trigger;
        }

        #endregion //GetChangeSelectionLockedStateTrigger	

        #region GetColumnHeaderTextA1

        private string GetColumnHeaderTextA1(int index)
		{
			return Synetors.Documents.Excel.FormulaUtilities.CellAddress.GetColumnString(index, true);
		}

        #endregion //GetColumnHeaderTextA1

        #region GetColumnHeaderTextR1C1

        private string GetColumnHeaderTextR1C1(int index)
		{
			// R1C1 headers are 1-based, so column index 0 shows as "1".
			return (index + 1).ToString(CultureInfo.InvariantCulture);
		}

        #endregion //GetColumnHeaderTextR1C1	
    
        #region GetColumnPositionFromOffset

        private WorksheetItemPosition GetColumnPositionFromOffset(long offset)
		{
			// The offset is clamped to [0, int.MaxValue] before narrowing to int, so a negative or
			// very large offset maps to the first or last position rather than wrapping.
			int offsetInt = (int)Math.Max(Math.Min(offset, int.MaxValue), 0);
			return _worksheet.GetColumnPositionFromOffset(offsetInt);
		}

        #endregion //GetColumnPositionFromOffset
        
        #region GetColumnPositions

        internal IList<WorksheetItemPosition> GetColumnPositions(int startIndex, long availableExtent, int maxIndex = int.MaxValue)
		{
			return _worksheet.GetColumnPositions(startIndex, (int)Math.Min(availableExtent, int.MaxValue), maxIndex);
		}

		#endregion //GetColumnPositions	
    
        #region GetContainingTable

        private WorksheetTable GetContainingTable(int row, int column)
        {
            return _worksheet.GetCellAssociatedTableInternal(row, (short)column);
        }

        #endregion //GetContainingTable	
    
        #region GetItemPosUnitFromColumnPixels

        private long GetItemPosUnitFromColumnPixels(double pixels)
		{
			// Pixel amounts are divided by the pixel scale before conversion, so column widths are
			// in units of 1/256 of a character.
			pixels *= 1 / _pixelSizeX;
			return _worksheet.ConvertToCharacter256thsIntHorizontal(pixels, WorksheetColumnWidthUnit.Pixel, false);

		}

		#endregion //GetItemPosUnitFromColumnPixels

		#region GetItemPosUnitFromRowPixels

		private long GetItemPosUnitFromRowPixels(double pixels)
		{
			pixels *= 1 / _pixelSizeY;

			// Row heights are measured in twips, rounded to the nearest whole twip with halves
			// away from zero.
			return (long)(Synetors.Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(
				Workbook.ConvertPixelsToTwips(_worksheet.Workbook, pixels, true)));
		}

		#endregion //GetItemPosUnitFromRowPixels

        #region GetFirstIntersectingTable

		private WorksheetTable GetFirstIntersectingTable(WorksheetRegionAddress range)
		{
			foreach (WorksheetTable table in _worksheet.Tables)
			{
				if (table.WholeTableAddress.IntersectsWith(range))
					return table;
			}

			return null;
		}

		#endregion //GetFirstIntersectingTable

		#region GetFlag

		private bool GetFlag(InternalFlags flag)
		{
			return (_flags & flag) != 0;
		}

		#endregion //GetFlag

		#region GetFormattedText

		private SpreadsheetText GetFormattedText(
			SpreadsheetCellValueInfo info, 
			double availableWidth,
			IGTextAlignment textAlignment,
			WorksheetCellFormatData format,
			bool canUseFormatForegroundBrush,
			FontUnderlineStyle underlineStyle,
			bool isVisitedHyperlink)
		{
			// The available width is only used when wrapping or filling the cell.
			//
			if (!info.ComputedWrapText && info.HorizontalAlignment != HorizontalCellAlignment.Fill)
				availableWidth = 0; // metrics provider will determine width

			var renderCache = this.OwnerState.RenderCache;
			SpreadsheetText spreadsheetText;

			if (TextMetricsProviderBase.ShouldAddUnderlineHeight(underlineStyle))
			{				
				var underlineOffset = (ushort)renderCache.GetUnderlineHeight(format, 1 / _pixelSizeY);

				info.UnderlineInfo = AccountingUnderlineInfo.Create(underlineOffset, underlineStyle == FontUnderlineStyle.SingleAccounting, _worksheet, info.Value, format);
				
				using (var metricsProvider = renderCache.GetOrCreateDisplayTextMetricsProvider())
				{
					// We need to remove the size of the underline from the text area we get back to ensure that the 
					// text will align statically with some used and unused cells immediately after. If we did not
					// do this, the text would position it at different vertical positions in those cells.
					//
					info.ValueHeightForUnderline = metricsProvider.MeasureText(format, "Wj").Height - underlineOffset;
				}
			}
			else
				info.UnderlineInfo = null;

			Color followedHyperlinkColor = Synetors.Documents.Excel.Utilities.ColorEmpty;
			string text;

			if (info.Value is FormattedString)
			{
				info.DisplaysHashes = false;
				info.IsInvalidDateTime = false;

				if (isVisitedHyperlink)
					followedHyperlinkColor = SpreadsheetUtilities.GetFollowedHyperlinkColor(_worksheet.Workbook);

				FormattedString fs = info.Value as FormattedString;
				spreadsheetText = renderCache.CreateSpreadsheetText(fs, format, availableWidth, textAlignment, info.ComputedWrapText,
					isVisitedHyperlink, this.ZoomLevel, followedHyperlinkColor);

				// With no followed-hyperlink colour, the foreground is the first run's resolved
				// font colour.
				if (Synetors.Documents.Excel.Utilities.ColorIsEmpty(followedHyperlinkColor))
					followedHyperlinkColor = Synetors.Documents.Excel.Utilities.ToNative(new FormattedStringFontResolved(fs.GetFont(0), format).ColorInfo.GetResolvedColorInternal(_worksheet.Workbook, true, true));
			}
			else
			{
				GetCellTextParameters parameters = new GetCellTextParameters(info.ColumnIndexForValue)
				{
					TextFormatMode = TextFormatMode.AsDisplayed,
					PreventTextFormattingTypes = PreventTextFormattingTypes.None,
					MetricsProviderFactory = renderCache.GetOrCreateDisplayTextMetricsProvider,
				};

				GetCellTextResult result = info.RowWithValue.GetCellTextInternal(parameters);
				text = result.Text;

				// Marks a date-formatted number that cannot be turned into a valid date.
				info.IsInvalidDateTime = !double.IsNaN(result.NumericValue) && result.IsFormattedAsDate && !Synetors.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToDateTime(_worksheet.Workbook, result.NumericValue, true, false).HasValue;

				// We should strip carriage returns and new lines if we are not wrapping the text.
				//
				if (!info.ComputedWrapText)
					text = SpreadsheetUtilities.StripCarriageReturns(text);

				info.DisplaysHashes = SpreadsheetUtilities.AreAllHashes(text);

				// A colour from the number format takes precedence over the followed-hyperlink
				// colour, but only when the format's foreground brush may be used.
				if (result.Color != null && canUseFormatForegroundBrush)
					followedHyperlinkColor = SpreadsheetUtilities.GetFormatColor(result.Color, _worksheet.Workbook.Palette);
				else if (isVisitedHyperlink && this.IsHyperlinkForeground(format))
					followedHyperlinkColor = SpreadsheetUtilities.GetFollowedHyperlinkColor(_worksheet.Workbook);

				spreadsheetText = renderCache.CreateSpreadsheetText(text, format, availableWidth,
					textAlignment, info.ComputedWrapText, isVisitedHyperlink, this.ZoomLevel, followedHyperlinkColor);

				if (Synetors.Documents.Excel.Utilities.ColorIsEmpty(followedHyperlinkColor))
					followedHyperlinkColor = Synetors.Documents.Excel.Utilities.ToNative(format.FontColorInfoResolved.GetResolvedColorInternal(_worksheet.Workbook, true, true));
			}

			// Foreground is always set: to the followed-hyperlink colour, the number format's
			// colour, or the resolved font colour.
			info.Foreground = followedHyperlinkColor;

			return spreadsheetText;
		}

		#endregion //GetFormattedText

		#region GetHasVisitedHyperlink

		private bool? GetHasVisitedHyperlink(WorksheetHyperlink hyperlink)
		{
			// Null means there is no hyperlink, which is different from a link that has not been
			// visited.
			if (hyperlink == null)
				return null;

			return hyperlink.GetIsVisitedResolved();
		}

		#endregion //GetHasVisitedHyperlink 
		#endregion //Methods
	} // ExcelSheetPaneManager
}
