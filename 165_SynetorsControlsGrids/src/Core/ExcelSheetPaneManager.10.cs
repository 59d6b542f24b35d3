using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Collections.Specialized;

using Synetors;
using Synetors.Collections;
using Synetors.Documents.Excel;
using Synetors.Windows;
using Synetors.Windows.Reporting;
using Synetors.Windows.Helpers;
using System.Windows;
using System.Diagnostics;
using Synetors.AttachedProperties;
using System.Windows.Controls;
using Synetors.Windows.Controls.Events;
using Synetors.Controls.Menus;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Synetors.Controls.Grids.Primitives;
using Synetors.Shared;

namespace Synetors.Controls.Grids.Core
{
	#region ExcelSheetPaneManager

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {

		#region Private Members

		#region Operations

		/// <summary>
		/// Regions are processed in order, and lastOffset carries the end of the frozen items into
		/// the unfrozen region. firstUnfrozenIndex is the item just after the last frozen one, or 0
		/// when nothing is frozen.
		/// </summary>
		private void InitializeScrollInfo(IEnumerable<SpreadsheetScrollRegion> items,
			double usedRangeExtent,
			double defaultItemExtent,
			Func<int, WorksheetItemPosition> getItemPosFromIndex,
			Func<long, WorksheetItemPosition> getItemPosFromOffset,
			Func<double, long> getItemPosUnitsFromPixels,
			int maxItemIndex,
			double availableExtentPlusHeader,
			out int firstUnfrozenIndex)
		{
			double lastOffset = 0d;
			firstUnfrozenIndex = 0;

			foreach (SpreadsheetScrollRegion scrollRegion in items)
			{
				SpreadsheetScrollInfo scrollInfo = scrollRegion.ScrollInfo;

				bool isRangeChangeSuspended = scrollInfo.IsRangeChangeSuspended;

				// changing the min/max causes the scrollbar to reevaluate the offsets
				if (isRangeChangeSuspended == false)
				{
					double physicalScrollOffset = scrollInfo.Offset;
					double previouslyUsedOffset = physicalScrollOffset;
					double viewport = scrollInfo.Viewport;

					// on zoom changes, ActualExtent already incorporates the zoom level, 
					// which we don't want when laying out the pane using the rows and columns
					double potentialViewport = getItemPosUnitsFromPixels.Invoke(scrollRegion.ActualExtent / _zoomLevel);
					double actualViewport = potentialViewport;

					double maxPageStart;

					// VSTFS Bug 196769 - use almost 1:1 pixel/row scrolling if the first pane wouldn't fully fit instead of just a single pixel view
					if (scrollInfo.UsePixelLevelScrolling)
					{
						// the item we start with is not the item which starts at the visible area.
						// get the value of the item which starts at the visible area
						var currentIndex = getItemPosFromIndex.Invoke(scrollRegion.StartIndex);
						// In pixel-level scrolling the offset includes the part of the start item
						// already scrolled out of view, so the thumb can rest partway through an
						// item.
						physicalScrollOffset = currentIndex.Offset + getItemPosUnitsFromPixels.Invoke(scrollRegion.StartIndexOutOfViewExtent);
					}
					else if (isRangeChangeSuspended == false)
					{
						physicalScrollOffset = getItemPosFromIndex.Invoke(scrollRegion.StartIndex).Offset;

						if (scrollRegion.IsFrozen == false)
						{
							// This is the item that holds the page end, lastOffset plus the
							// viewport rounded to whole units.
							var startPos = getItemPosFromOffset.Invoke((long)MathUtilities.MidpointRoundingAwayFromZero(lastOffset + potentialViewport));
							var endOffset = startPos.End;

							// check if we're at the end of the viewarea. This can happen when
							// - the end of the visible area coincidentally is the start of the next row/column
							if (startPos.Index < maxItemIndex - 1 && CoreUtilities.AreClose(endOffset, potentialViewport))
							{
								startPos = getItemPosFromOffset.Invoke(startPos.Index + 1);
							}

							// The viewport is stretched to the end of the item under the page end,
							// so a partly shown last item still counts as reachable. Example:
							// lastOffset 0, viewport 300, and an item covering offset 300 that
							// ends at 320 give 320.
							actualViewport = endOffset - lastOffset;
						}
					}

					// The scroll maximum is measured from lastOffset, not from zero. It covers
					// whichever reaches farther, the used range or the current page end, so
					// scrolling past the used range is not clamped back, and it never falls below
					// the pane's own viewport. Example: usedRangeExtent 1000, offset 200, viewport
					// 300, lastOffset 50 gives max(1000, 500) - 50 = 950.
					maxPageStart = Math.Max(actualViewport, Math.Max(usedRangeExtent, physicalScrollOffset + potentialViewport) - lastOffset);

					if (scrollRegion.IsFrozen)
					{
						// A frozen region must have at least one item position. Last() throws on
						// an empty sequence.
						WorksheetItemPosition lastVisiblePos = scrollRegion.ItemPositions.Last();

						firstUnfrozenIndex = lastVisiblePos.Index + 1;
						lastOffset = lastVisiblePos.End;
					}
					else
					{
						// Page-start snapping is skipped when the region is scrolled past its
						// start and the maximum already runs beyond the used range. In that case
						// the maximum set above is kept as it is.
						if (!(physicalScrollOffset > lastOffset && maxPageStart + lastOffset > usedRangeExtent))
						{
							// cache the end of the page and try to reuse
							// the last representation if the extent hasn't changed
							PageStartScrollCache pageStartCache = scrollRegion.CurrentScrollPageCache;

							// compare the new calculated extent to the one from the prevoiusly calculated
							// page start. if they're the same, we can reuse our page start calculation
							double calculatedExtent = maxPageStart + lastOffset - potentialViewport;
							// The cache is reused only when both the extent and the viewport match
							// exactly. A change in either one rebuilds it.
							if (pageStartCache != null &&
								pageStartCache.CalculatedExtent == calculatedExtent &&
								pageStartCache.Viewport == potentialViewport)
							{
								maxPageStart = pageStartCache.LastPageStart;
							}
							else
							{
								var maxPagePos = getItemPosFromOffset.Invoke((long)MathUtilities.MidpointRoundingAwayFromZero(calculatedExtent));
								int lastPageStartIndex = maxPagePos.Index;

								// If the last page start falls inside an item, the page starts
								// with the next item.
								if (calculatedExtent > maxPagePos.Offset)
									++lastPageStartIndex;

								// The maximum is widened by however far the item that holds the
								// last page start runs past that start, so the last page can begin
								// on an item boundary. Example: 950 with the item ending at 720
								// and calculatedExtent 700 gives 970.
								double maxScrollExtent = maxPageStart + maxPagePos.End - calculatedExtent;

								scrollRegion.CurrentScrollPageCache = new PageStartScrollCache(potentialViewport, calculatedExtent, maxScrollExtent, lastPageStartIndex);
								maxPageStart = maxScrollExtent;
							}
						}

						// Minimum is the end of the frozen items, so an unfrozen region can never
						// scroll back under a frozen one. Minimum and SmallChange are set before
						// Initialize applies the viewport, maximum and offset.
						scrollInfo.Minimum = lastOffset;
						scrollInfo.SmallChange = defaultItemExtent;
					}

					scrollInfo.Initialize(potentialViewport, maxPageStart, physicalScrollOffset);

					// disable this when not needed so that the scroll location can be maintained
					if (GetFlag(InternalFlags.SkipNextScrollSnapshot) == false)
					{
						// The midpoint snapshot is refreshed only when the offset moved or the
						// available extent changed. The zoom code reads it to keep the view
						// centred, so an unchanged snapshot must be left alone.
						if (!CoreUtilities.AreClose(previouslyUsedOffset, scrollInfo.Offset) || !CoreUtilities.AreClose(availableExtentPlusHeader, scrollRegion.CachedScrollMidpointExtent))
						{
							// Example: offset 400 and viewport 300 give a midpoint of 550.
							scrollRegion.CachedScrollMidpoint = scrollInfo.Offset + scrollInfo.Viewport / 2d;

							// if the viewport doesn't change then our cached center will still be accurate without
							// invalidating it.
							scrollRegion.CachedScrollMidpointExtent = availableExtentPlusHeader;
						}
					}
				}
			}
		}

		private void InitializeMaxRangeAddress()
		{
			Workbook w = _worksheet.Workbook;
			// The address uses inclusive last indices, hence the minus one.
			_maxRangeAddress = new SpreadsheetCellRange(0, 0, w.MaxRowCount - 1, (short)w.MaxColumnCount - 1);
		}

		private void InvalidateScrollCache(IEnumerable<SpreadsheetScrollRegion> items)
		{
			foreach (SpreadsheetScrollRegion item in items)
			{
				// Clearing both caches forces the next scroll setup to recompute the page starts.
				item.CurrentScrollPageCache = item.MaxScrollPageCache = null;
			}
		}

		private static bool IsExcelOffsetChanged(ChangeInfo change)
		{
			ExcelChangeAction actionType = change.ChangeType;

			if (actionType == ExcelChangeAction.RuntimeOptionsChanged)
			{
				string propertyName = change.Name;

				// Only these four first-visible properties count as offset changes. The names are
				// compared ordinally.
				if (string.Equals(propertyName, "FirstColumnInLeftPane", StringComparison.Ordinal) ||
					string.Equals(propertyName, "FirstRowInTopPane", StringComparison.Ordinal) ||
					string.Equals(propertyName, "FirstColumnInRightPane", StringComparison.Ordinal) ||
					string.Equals(propertyName, "FirstRowInBottomPane", StringComparison.Ordinal))
				{
					return true;
				}
			}

			return false;
		}

		private bool IsHyperlinkForeground(WorksheetCellFormatData format)
		{
			WorkbookBuiltInStyle builtInStyle = format.StyleResolved as WorkbookBuiltInStyle;
			if (builtInStyle != null && builtInStyle.Type == BuiltInStyleType.Hyperlink)
			{
				WorkbookColorInfo foreColor = format.FontColorInfoResolved;
				WorkbookColorInfo styleColor = builtInStyle.StyleFormatInternal.FontColorInfoResolved;
				// The colours match either when they are equal or when they resolve to the same
				// colour in this workbook.
				if (foreColor == styleColor)
					return true;

				Workbook w = _worksheet.Workbook;
				if (foreColor.GetResolvedColorInternal(w, true, true) == styleColor.GetResolvedColorInternal(w, true, true))
					return true;
			}

			return false;
		}

		private static bool IsScrollBarVisible(ScrollBars sb, bool isVertical)
		{
			switch (sb)
			{
				default:
				// Any value that is not listed shows both scroll bars.
				case Synetors.Documents.Excel.ScrollBars.Both:
					return true;
				case Synetors.Documents.Excel.ScrollBars.None:
					return false;
				case Synetors.Documents.Excel.ScrollBars.Horizontal:
					return isVertical == false;
				case Synetors.Documents.Excel.ScrollBars.Vertical:
					return isVertical == true;
			}
		}

		private bool IsUnlocked(int rowIndex, int columnIndex)
		{
			WorksheetRow row = _worksheet.Rows.GetIfCreated(rowIndex);
			WorksheetCellFormatData cf = _worksheet.GetCellFormatElementReadOnly(row, (short)columnIndex);
			// Only an explicit False counts as unlocked. A Default value is treated as locked.
			return cf.LockedResolved == ExcelDefaultableBoolean.False;
		}

		private bool IsUnlocked(WorksheetRow row, short columnIndex)
		{
			WorksheetCellFormatData cf = _worksheet.GetCellFormatElementReadOnly(row, columnIndex);
			return cf.LockedResolved == ExcelDefaultableBoolean.False;
		}

		private static bool IsUnlocked(Worksheet ws, SpreadsheetSelection selection, LockedEditRangeInfoForOperation lockedRangeInfo = null)
		{
			if (ws.IsProtected == false)
				return true;

			int startColumn = 0;
			int endColumn = ws.Columns.MaxCount - 1;
			LockedEditRangeInfoForWorksheet wsRangeInfo = (lockedRangeInfo != null) ? lockedRangeInfo.GetWorksheetInfo(ws) : null;

			foreach (Range<int> range in selection.SelectedRows)
			{
				if (IsUnlocked(ws, range.Start, startColumn, range.End, endColumn, wsRangeInfo) == false)
					return false;
			}

			// When every row and every column is selected, the whole-row pass above has already
			// covered the sheet.
			if (selection.AreAllColumnsSelected == false || selection.AreAllRowsSelected == false)
			{
				if (selection.SelectedColumns.Count > 0)
				{
					int startRow = 0;
					int endRow = ws.Rows.MaxCount - 1;

					foreach (Range<int> range in selection.SelectedColumns)
					{
						if (IsUnlocked(ws, startRow, range.Start, endRow, range.End, wsRangeInfo) == false)
							return false;
					}
				}

				// Cell ranges are checked only when there are no whole rows or columns, or the
				// selection is mixed. Ranges that are whole rows or columns were checked above. An
				// empty selection returns true.
				if ((selection.SelectedColumns.Count == 0 && selection.SelectedRows.Count == 0) || selection.HasMixedCellSelection)
				{
					foreach (SpreadsheetCellRange cellRange in selection.CellRanges)
					{
						if (selection.IsColumnSelection(cellRange) == false &&
							selection.IsRowSelection(cellRange) == false &&
							IsUnlocked(ws, cellRange.FirstRow, cellRange.FirstColumn, cellRange.LastRow, cellRange.LastColumn, wsRangeInfo) == false)
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Only allocated rows are walked. Gaps between them are recorded as unallocated row
		/// blocks, and those are checked against the column block formats afterwards. A locked
		/// portion fails unless the locked edit range info can unlock it; without that info, any
		/// locked portion fails.
		/// </summary>
		internal static bool IsUnlocked(Worksheet ws, int startRow, int startColumn, int endRow, int endColumn, LockedEditRangeInfoForWorksheet lockedRangeInfo)
		{
			if (ws.IsProtected == false)
				return true;

			int nextStartRow = startRow;
			bool allRowsNotPresent = false;

			var lockedRangeInfoForCellRange = LockedEditRangeInfoForCellRange.Create(lockedRangeInfo, startRow, startColumn, endRow, endColumn);
			var rows = ws.Rows.GetItemsInRange(startRow, endRow);
			foreach (WorksheetRow row in rows)
			{
				int rowIndex = row.Index;
				if (nextStartRow != rowIndex)
				{
					if (lockedRangeInfoForCellRange != null)
						lockedRangeInfoForCellRange.AddUnallocatedRowBlock(nextStartRow, rowIndex - 1);

					allRowsNotPresent = true;
					nextStartRow = rowIndex + 1;
				}
				else
				{
					++nextStartRow;
				}

				int nextColumn = startColumn;
				bool hasFormat = row.HasCellFormat;
				// Columns without cell data take the row format when the row has one, and
				// otherwise their column block format.
				bool rowLocked = hasFormat && row.CellFormatInternal.Element.LockedResolved == ExcelDefaultableBoolean.True;

				foreach (CellDataContext cellData in row.GetCellsWithData(startColumn, endColumn))
				{
					// Cells returned here are expected to carry a format. Any that do not are
					// skipped.
					Debug.Assert(cellData.HasFormat);

					if (cellData.HasFormat)
					{
						// The columns between the previous cell with data and this one fall back
						// to the row format or the column block format.
						if (nextColumn != cellData.ColumnIndex)
						{
							// apply first format to fill the remaining cells with a possibly unspecified row format.
							if (hasFormat)
							{
								if (rowLocked && (lockedRangeInfoForCellRange == null || !lockedRangeInfoForCellRange.CanUnlock(row, nextColumn, cellData.ColumnIndex - 1)))
									return false;
							}
							else
							{
								for (int col = nextColumn, count = cellData.ColumnIndex; col < count; ++col)
								{
									WorksheetColumnBlock block = ws.GetColumnBlock((short)col);
									if (block.CellFormat.LockedResolved == ExcelDefaultableBoolean.True)
									{
										if (lockedRangeInfoForCellRange == null || !lockedRangeInfoForCellRange.CanUnlock(row, Math.Max(col, block.FirstColumnIndex), Math.Min(cellData.ColumnIndex - 1, block.LastColumnIndex)))
											return false;
									}

									// The loop jumps to the block's last column, so each block is
									// checked once. The checked span is clamped to the gap.
									col = block.LastColumnIndex;
								}
							}
						}

						if (cellData.CellFormatData.LockedResolved == ExcelDefaultableBoolean.True)
						{
							// An explicitly locked cell passes only if an edit range can unlock
							// it.
							if (lockedRangeInfoForCellRange == null || !lockedRangeInfoForCellRange.CanUnlockCell(rowIndex, cellData.ColumnIndex))
								return false;
						}

						nextColumn = cellData.ColumnIndex + 1;
					}
				}

				// These are the trailing columns after the last cell with data, up to endColumn
				// inclusive.
				if (nextColumn <= endColumn)
				{
					if (hasFormat)
					{
						if (rowLocked && (lockedRangeInfoForCellRange == null || !lockedRangeInfoForCellRange.CanUnlock(row, nextColumn, endColumn)))
							return false;
					}
					else
					{
						for (int col = nextColumn, count = endColumn; col <= count; ++col)
						{
							WorksheetColumnBlock block = ws.GetColumnBlock((short)col);
							if (block.CellFormat.LockedResolved == ExcelDefaultableBoolean.True)
							{
								if (lockedRangeInfoForCellRange == null || !lockedRangeInfoForCellRange.CanUnlock(row, Math.Max(nextColumn, block.FirstColumnIndex), Math.Min(endColumn, block.LastColumnIndex)))
									return false;
							}

							col = block.LastColumnIndex;
						}
					}
				}

			}

			// the rows after the last allocated row up to the end row were not present
			if (nextStartRow != endRow + 1)
			{
				if (lockedRangeInfoForCellRange != null)
					lockedRangeInfoForCellRange.AddUnallocatedRowBlock(nextStartRow, endRow);

				allRowsNotPresent = true;
			}

			// The walk starts at the block that holds startColumn and stops at the block that
			// covers endColumn.
			if (allRowsNotPresent)
			{
				// k.. this means not every row was in the range so we need to check the layout of the column blocks to see if any of the 
				// column blocks might be locked in the defined range
				int firstBlockIndex = ws.GetColumnBlockIndex((short)startColumn);
				List<WorksheetColumnBlock> columnBlocks = ws.ColumnBlocks;
				WorksheetColumnBlock columnBlockForEndColumn = columnBlocks[firstBlockIndex];
				for (int i = firstBlockIndex; i < columnBlocks.Count; i++)
				{
					columnBlockForEndColumn = columnBlocks[i];

					if (columnBlockForEndColumn.CellFormat.LockedResolved == ExcelDefaultableBoolean.True)
					{
						if (lockedRangeInfoForCellRange == null || !lockedRangeInfoForCellRange.CanUnlockColumnBlock(Math.Max(startColumn, columnBlockForEndColumn.FirstColumnIndex), Math.Min(endColumn, columnBlockForEndColumn.LastColumnIndex)))
							return false;
					}

					if (columnBlockForEndColumn.LastColumnIndex >= endColumn)
						break;
				}
			}

			return true;
		}

		#region MeasureItems

		private void MeasureItems(IEnumerable<SpreadsheetScrollRegion> items,
			double availableExtent,
			double splitterExtent,
			int maxItemIndex,
			Func<int, long, int, IList<WorksheetItemPosition>> getMethod,
			Func<long, double> getPixelsFromItemPosValue,
			Func<double, long> getItemPosUnitsFromPixels,
			Func<int, int?> getPreviousVisibleItem,
			Func<int, int?> getNextVisibleItem)
		{
			//  Initialize the Start/EndIndex properties in the pane objects
			//  which determine which rows and columns are visible in each
			//  pane and also specify the row height/column width to display.
			//  When all the panes are done being initialized, that row height/column width
			//  are essentially ratioed proportionate to any remaining available space to fit
			//  in the pane.
			//
			SpreadsheetScrollRegion firstItem = items.First();
			// items must not be empty, because First() and Last() throw. With a single region,
			// first and last are the same and it receives all the space.
			SpreadsheetScrollRegion lastItem = items.Last();

			if (firstItem != lastItem)
			{
				double splitterOffset = 0d;

				// add the splitter increment to the first pane
				if (splitterExtent > 0d && firstItem.IsFrozen == false)
				{
					double preferred = firstItem.PreferredExtentResolved;

					// When the space left after the first pane is narrower than the splitter, the
					// first pane takes all of it and the last pane ends up with zero. Example:
					// available 500, preferred 495, splitter 8 gives an offset of 5, the first
					// pane gets 500 and the last pane gets 0.
					if (availableExtent > preferred && availableExtent - preferred < splitterExtent)
						splitterOffset = availableExtent - preferred;
				}

				InitializePositions(firstItem, availableExtent, splitterOffset, getMethod, getItemPosUnitsFromPixels, getPreviousVisibleItem, getNextVisibleItem, maxItemIndex);

				if (firstItem.IsFrozen == true)
				{
					// TFS# 170862 - The rest of the panes need to adjust the headers displayed to match
					// the (potentially) different sizes of frozen columns. We need to change these sizes
					// so that the second pane knows how much room it has left. Rule: If StartIndexOutOfViewExtent > 0
					// the ActuaLExtent of this frozen pane should differ from the accumulated Extent of it
					// so that the header displays correctly at the second pane
					firstItem.PreferredExtent = (getPixelsFromItemPosValue.Invoke((long)firstItem.ItemPositions.Sum(p => p.Extent)) - firstItem.StartIndexOutOfViewExtent) * _zoomLevel;
				}

				firstItem.ActualExtent = Math.Min(firstItem.PreferredExtentResolved + splitterOffset, availableExtent);
				availableExtent -= firstItem.ActualExtent;

				UpdateEndIndexOutOfViewExtent(firstItem, getPixelsFromItemPosValue);

				if (firstItem.IsFrozen == false)
					firstItem.EndIndex = firstItem.ItemPositions.Count == 0 ? firstItem.StartIndex : firstItem.ItemPositions.Last().Index;
				else
					// If the end index isn't the fully viewable one then we need to adjust the offset but do not
					// cap the offset to available extent since that could show negative offsets for lower rows which may include
					// a merged cell region
					firstItem.EndIndexOutOfViewExtent = 0;

				// The splitter is taken out only after the first pane has its share. This can make
				// the value negative, which is clamped below.
				availableExtent -= splitterExtent;
			}

			if (availableExtent < 0d)
				availableExtent = 0d;

			// set the start/end index
			lastItem.PreferredExtent = availableExtent;
			InitializePositions(lastItem, availableExtent, 0d, getMethod, getItemPosUnitsFromPixels, getPreviousVisibleItem, getNextVisibleItem, maxItemIndex);
			lastItem.ActualExtent = availableExtent;
			// An empty position list leaves EndIndex equal to StartIndex.
			lastItem.EndIndex = lastItem.ItemPositions.Count == 0 ? lastItem.StartIndex : lastItem.ItemPositions.Last().Index;

			UpdateEndIndexOutOfViewExtent(lastItem, getPixelsFromItemPosValue);
		}

		#endregion // MeasureItems

		#region MergeWithActiveSelectionRange

		/// <summary>
		/// Merges the specified target cell with the active selection range.
		/// </summary>
		private bool MergeWithActiveSelectionRange(SpreadsheetCell targetCell)
		{
			SpreadsheetCellRange currentRange = ActivePane.Selection.GetActiveCellRange();

			SpreadsheetCellRange targetRange = this.GetCellRange(targetCell.Row, targetCell.Column);
			currentRange = currentRange.Union(targetRange);

			currentRange = this.ExtendRangeForMergedCells(currentRange);
			return ReplaceActiveSelectionRange(currentRange);
		}

		#endregion // MergeWithActiveSelectionRange

		#region OnPrivateObjectPropertyChanged

		private void OnPrivateObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			// Only collection changes coming from the tab collection are handled, and only a
			// multi-tab selection queues a selection update.
			if (extraInfo is NotifyCollectionChangedEventArgs && sender is IEnumerable<SpreadsheetTabInfo>)
			{
				// the tab manager's tabs changed so sync the active pane's selection with its active tab
				if (_tabManager.SelectedTabs.Count > 1)
				{
					QueueInvalidation(InternalFlags.NeedsExcelSelectionUpdate);
				}
			}
		}

		#endregion // OnPrivateObjectPropertyChanged

		/// <summary>
		/// Calls to this method, including evaluation of their arguments, are compiled out unless
		/// OUTPUT_LAYOUT is defined. Formatting happens only when arguments are given.
		/// </summary>
		[Conditional("OUTPUT_LAYOUT")]
		private void OutputLayout(string message, params object[] args)
		{
			if (args != null && args.Length > 0)
				message = string.Format(message, args);
		}

		private bool PrepareForSplitChange()
		{
			// process pending changes in order to refresh our row/column extent maintenance
			ProcessPendingChanges(false);

			if (GetFlag(InternalFlags.HasPaneSettingsChanged))
				InitializeRowsAndColumns();

			// there is nothing to split without rows or columns
			if (this.Rows.Count == 0 || this.Columns.Count == 0)
				return false;

			return true;
		}

		#region ProcessPendingChanges

		private void ProcessPendingChanges(bool verifyIfZoomChanges = true)
		{
			// This is a reentrancy guard. The finally block clears it even if processing throws.
			if (GetFlag(InternalFlags.ProcessingPendingChanges))
				return;

			try
			{
				SetFlag(InternalFlags.ProcessingPendingChanges, true);

				ProcessPendingChangesImpl();
			}
			finally
			{
				SetFlag(InternalFlags.ProcessingPendingChanges, false);
			}

			// if a pending change occurs while processing pending changes (can happen when we shut the spreadsheet down)
			// we want to verify again since just about every action can cause our _actions to dirty the view state
			if (ProcessPendingZoomChange() && verifyIfZoomChanges == true)
			{
				ProcessPendingChanges(false);
			}

			// if there's a dirty pending change but nothing flagged for us, cleanup
			SetFlag(InternalFlags.HasPendingChangeNotifications, _pendingChangeActions != ChangeActions.None);
		}

		private void ProcessPendingChangesImpl()
		{
			// The actions are snapshotted and cleared before they are dispatched. Anything queued
			// by the handlers below stays pending for the next pass instead of being lost.
			ChangeActions actions = _pendingChangeActions;
			_pendingChangeActions = ChangeActions.None;

			if (actions != ChangeActions.None)
			{
				if ((actions & ChangeActions.ClearCellInfos) == ChangeActions.ClearCellInfos)
				{
					_cachedCellInfos.Clear();
					_cachedMergedInfos.Clear();
				}

				if ((actions & ChangeActions.DirtyUsedRange) == ChangeActions.DirtyUsedRange)
					QueueInvalidation(InternalFlags.HasUsedRangeChanged);

				if ((actions & ChangeActions.DirtyActiveCell) == ChangeActions.DirtyActiveCell)
					QueueInvalidation(InternalFlags.HasActiveCellChanged);

				if ((actions & ChangeActions.HeaderSettings) == ChangeActions.HeaderSettings)
					QueueInvalidation(InternalFlags.HasHeaderPropertiesChanged);

				if ((actions & ChangeActions.DirtyRangeSizes) == ChangeActions.DirtyRangeSizes)
					SetFlag(InternalFlags.HasRangeSizesChanged, true);

				if ((actions & ChangeActions.DirtyPaneSettings) == ChangeActions.DirtyPaneSettings)
					SetFlag(InternalFlags.HasPaneSettingsChanged, true);

				if ((actions & ChangeActions.ZoomChanged) == ChangeActions.ZoomChanged)
					SetFlag(InternalFlags.HasZoomChanged, true);

				if ((actions & ChangeActions.StyleChanged) == ChangeActions.StyleChanged)
					QueueInvalidation(InternalFlags.HasHeaderPropertiesChanged);

				if ((actions & ChangeActions.RedrawShapes) == ChangeActions.RedrawShapes)
					SetFlag(InternalFlags.RedrawShapes, true);

				if ((actions & ChangeActions.ValidationRulesChanged) == ChangeActions.ValidationRulesChanged)
					SetFlag(InternalFlags.VerifyActiveCellInputMessage | InternalFlags.HasValidationRulesChanged, true);

				if ((actions & ChangeActions.UpdateCachedProperties) == ChangeActions.UpdateCachedProperties)
					UpdateCachedProperties();

				if ((actions & ChangeActions.SelectUnlockedCell) == ChangeActions.SelectUnlockedCell)
					EnforceUnlockedCellSelectionMode();

				// We should only update the layout if necessary.
				if ((actions & ChangeActions.DirtyLayout) == ChangeActions.DirtyLayout)
					IsLayoutDirty = true;
			}
		}

		private bool ProcessPendingZoomChange()
		{
			bool zoomChanged = GetFlag(InternalFlags.HasZoomChanged);
			if (zoomChanged)
				ProcessPendingZoomChangeImpl();

			// Selection zoom lasts for one pass only. It is cleared whether or not a zoom was
			// processed.
			SetFlag(InternalFlags.IsSelectionZoom, false);
			return zoomChanged;
		}

		private void ProcessPendingZoomChangeImpl()
		{
			// The flag is cleared first, so a zoom change queued while this runs is picked up by
			// the next pass.
			SetFlag(InternalFlags.HasZoomChanged, false);

			//  Get the width/height remaining to be allocated for the panes
			double remainingHeight = _availableSize.Height;
			double remainingWidth = _availableSize.Width;

			// Determine how much of the total available height should be given
			// to the panes that are scalable.
			WorksheetDisplayOptions displayOptions = _worksheet.DisplayOptions;
			// This holds the difference between the new magnification and the current zoom, not
			// the zoom itself. Example: 150% while ZoomLevel is 1.0 gives 0.5. Headers and frozen
			// panes are reduced by their extent times this difference.
			double zoomLevel = _worksheet.DisplayOptions.MagnificationInNormalView / 100d - this.ZoomLevel;

			// will triger height and width change of header columns of all panes.
			remainingHeight -= ColumnHeaderAreaExtent * zoomLevel;
			remainingWidth -= RowHeaderAreaExtent * zoomLevel;

			foreach (SpreadsheetRowScrollRegion rowItem in this.Rows)
			{
				// skip frozen panes and panes that don't have an active selection (no columns or rows)
				if (rowItem.IsFrozen == false && rowItem.ActiveSelection != null)
				{
					SpreadsheetSelection activeSelection = rowItem.ActiveSelection;
					SpreadsheetCellRange cellRange = activeSelection.GetCellRangeUnion(true);
					SpreadsheetCell activeCell = activeSelection.ActiveCell;

					// if the active cell is within the selected item, ensure it remains visible.
					bool isActiveItemVisible = rowItem.StartIndex <= activeCell.Row && activeCell.Row <= rowItem.EndIndex && cellRange.Contains(activeCell);

					// Pane space is divided by the new magnification to get unzoomed pixels, and
					// is never negative. Example: 400 px at 200% gives 200.
					double availableExtent = Math.Max(Math.Min(remainingHeight, rowItem.ActualExtent) / (displayOptions.MagnificationInNormalView / 100d), 0d);

					// get half of the visible extent
					WorksheetItemPosition startPosition;
					if (GetFlag(InternalFlags.IsSelectionZoom))
					{
						if (isActiveItemVisible)
							startPosition = _worksheet.GetRowPosition(rowItem.StartIndex);
						else
							startPosition = _worksheet.GetRowPosition(cellRange.FirstRow);
					}
					else
					{
						// The new first row is chosen so the cached midpoint stays in the centre
						// of the pane. It is clamped at offset 0.
						long halfOfThePane = Math.Max((long)(rowItem.CachedScrollMidpoint) - GetItemPosUnitFromRowPixels(availableExtent / 2d), 0);

						startPosition = _worksheet.GetRowPositionFromOffset(halfOfThePane);

						// If that start point is past the middle of its row, the pane starts on
						// the next row, unless this is already the last row.
						if (halfOfThePane > startPosition.Offset + startPosition.Extent / 2 && startPosition.Index < _maxRangeAddress.LastRow)
						{
							startPosition = _worksheet.GetRowPositionFromOffset(startPosition.End + 1);
						}
					}

					int firstRow = startPosition.Index;

					if (isActiveItemVisible)
					{
						// if the first selected item is different (and less) than what we wanted now, just use that
						if (cellRange.FirstRow < firstRow)
						{
							firstRow = cellRange.FirstRow;
							startPosition = _worksheet.GetRowPosition(firstRow);
						}
						// if the first is different and greater, make sure the last is visible
						else if (cellRange.FirstRow > firstRow)
						{
							long endOffsetInPane = startPosition.Offset + GetItemPosUnitFromRowPixels(availableExtent);
							WorksheetItemPosition endPosition = _worksheet.GetRowPositionFromOffset(endOffsetInPane);

							// If the pane end cuts through a row, the previous row is taken as the
							// last fully visible one, as long as it is not the start row.
							if (endOffsetInPane < endPosition.End && endPosition.Index > startPosition.Index)
							{
								endPosition = _worksheet.GetRowPositionFromOffset(endPosition.Offset - 1);
							}

							// if the last row is not in view, adjust the first position to include it
							if (cellRange.LastRow > endPosition.Index)
							{
								endPosition = _worksheet.GetRowPosition(cellRange.LastRow);

								// get the position at which the last row would fit
								long startOffset = Math.Max(endPosition.End - GetItemPosUnitFromRowPixels(availableExtent), 0);
								startPosition = _worksheet.GetRowPositionFromOffset(startOffset);

								// If the computed start lands inside a row, the pane starts on the
								// next row so the target row fits completely.
								if (startPosition.Offset < startOffset)
									startPosition = _worksheet.GetRowPositionFromOffset(startPosition.End + 1);

								firstRow = startPosition.Index;
							}
						}

						// and finally if the active row is different (less) than our initial first or last then make that
						// the first visible in the pane
						if (activeCell.Row < firstRow)
						{
							firstRow = activeCell.Row;
						}
						else if (activeCell.Row > firstRow)
						{
							long endOffsetInPane = startPosition.Offset + GetItemPosUnitFromRowPixels(availableExtent);
							WorksheetItemPosition endPosition = _worksheet.GetRowPositionFromOffset(endOffsetInPane);

							if (endPosition.End < endOffsetInPane && endPosition.Index > startPosition.Index)
							{
								endPosition = _worksheet.GetRowPositionFromOffset(endPosition.Offset - 1);
							}

							if (activeCell.Row > endPosition.Index)
							{
								// get the position the active row would be shown at
								long startOffset = Math.Max(endPosition.End - GetItemPosUnitFromRowPixels(availableExtent), 0);
								startPosition = _worksheet.GetRowPositionFromOffset(startOffset);

								if (startPosition.Offset < startOffset)
									startPosition = _worksheet.GetRowPositionFromOffset(startPosition.End + 1);

								firstRow = startPosition.Index;
							}
						}
					}

					// The first row region always writes the unfrozen top pane setting. The second
					// region writes the bottom pane setting of the frozen or unfrozen settings,
					// depending on whether the first region is frozen.
					if (rowItem == this.Rows[0])
					{
						displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = firstRow;
					}
					else if (this.Rows[0].IsFrozen)
					{
						displayOptions.FrozenPaneSettings.FirstRowInBottomPane = firstRow;
					}
					else
					{
						displayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = firstRow;
					}
				}

				// subtract the row height
				remainingHeight -= rowItem.ActualExtent;

				// A frozen pane grows with the zoom, so its growth is taken from the space left
				// for the following panes.
				if (rowItem.IsFrozen)
					remainingHeight -= rowItem.ActualExtent * zoomLevel;
			}

			foreach (SpreadsheetColumnScrollRegion columnItem in this.Columns)
			{
				// skip frozen panes and panes that don't have an active selection (no columns or rows)
				if (columnItem.IsFrozen == false && columnItem.ActiveSelection != null)
				{
					SpreadsheetSelection activeSelection = columnItem.ActiveSelection;
					SpreadsheetCellRange cellRange = activeSelection.GetCellRangeUnion(true);
					SpreadsheetCell activeCell = activeSelection.ActiveCell;

					// if the active cell is within the selected item, ensure it remains visible.
					bool isActiveItemVisible = columnItem.StartIndex <= activeCell.Column && activeCell.Column <= columnItem.EndIndex && cellRange.Contains(activeCell);

					double availableExtent = Math.Max(Math.Min(remainingWidth, columnItem.ActualExtent) / (displayOptions.MagnificationInNormalView / 100d), 0d);

					// get half of the visible extent
					WorksheetItemPosition startPosition;
					if (GetFlag(InternalFlags.IsSelectionZoom))
					{
						if (isActiveItemVisible)
							startPosition = _worksheet.GetColumnPosition(columnItem.StartIndex);
						else
							startPosition = _worksheet.GetColumnPosition(cellRange.FirstColumn);
					}
					else
					{
						long halfOfThePane = Math.Max((long)(columnItem.CachedScrollMidpoint) - GetItemPosUnitFromColumnPixels(availableExtent / 2d), 0);

						startPosition = _worksheet.GetColumnPositionFromOffset((int)halfOfThePane);

						if (halfOfThePane > startPosition.Offset + startPosition.Extent / 2 && startPosition.Index < _maxRangeAddress.LastColumn)
						{
							startPosition = _worksheet.GetColumnPositionFromOffset((int)startPosition.End + 1);
						}
					}

					int firstColumn = startPosition.Index;

					if (isActiveItemVisible)
					{
						// if the first selected item is different (and less) than what we wanted now, just use that
						if (cellRange.FirstColumn < firstColumn)
						{
							firstColumn = cellRange.FirstColumn;
							startPosition = _worksheet.GetColumnPosition(firstColumn);
						}
						// if the first is different and greater, make sure the last is visible
						else if (cellRange.FirstColumn > firstColumn)
						{
							long endOffsetInPane = startPosition.Offset + GetItemPosUnitFromColumnPixels(availableExtent);
							WorksheetItemPosition endPosition = _worksheet.GetColumnPositionFromOffset((int)endOffsetInPane);

							if (endOffsetInPane < endPosition.End && endPosition.Index > firstColumn)
							{
								endPosition = _worksheet.GetColumnPositionFromOffset((int)endPosition.Offset - 1);
							}

							// if the last column is not in view, adjust the first position to include it
							if (cellRange.LastColumn > endPosition.Index)
							{
								// get the position at which the last column would fit
								endPosition = _worksheet.GetColumnPosition(cellRange.LastColumn);

								long startOffset = Math.Max(endPosition.End - GetItemPosUnitFromColumnPixels(availableExtent), 0);
								startPosition = _worksheet.GetColumnPositionFromOffset((int)startOffset);

								if (startPosition.Offset < startOffset)
									startPosition = _worksheet.GetColumnPositionFromOffset((int)startPosition.End + 1);

								firstColumn = startPosition.Index;
							}
						}

						// and finally if the active column is different (less) than our initial first or last then make that
						// the first visible in the pane
						if (activeCell.Column < firstColumn)
						{
							firstColumn = activeCell.Column;
						}
						else if (activeCell.Column > firstColumn)
						{
							long endOffsetInPane = startPosition.Offset + GetItemPosUnitFromColumnPixels(availableExtent);
							WorksheetItemPosition endPosition = _worksheet.GetColumnPositionFromOffset((int)endOffsetInPane);

							if (endPosition.End < endOffsetInPane && endPosition.Index > startPosition.Index)
							{
								endPosition = _worksheet.GetColumnPositionFromOffset((int)endPosition.Offset - 1);
							}

							if (activeCell.Column > endPosition.Index)
							{
								long startOffset = Math.Max(endPosition.End - GetItemPosUnitFromColumnPixels(availableExtent), 0);
								startPosition = _worksheet.GetColumnPositionFromOffset((int)startOffset);

								if (startPosition.Offset < startOffset)
									startPosition = _worksheet.GetColumnPositionFromOffset((int)startPosition.End + 1);

								firstColumn = startPosition.Index;
							}
						}
					}

					if (columnItem == this.Columns[0])
					{
						displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = firstColumn;
					}
					else if (this.Columns[0].IsFrozen)
					{
						displayOptions.FrozenPaneSettings.FirstColumnInRightPane = firstColumn;
					}
					else
					{
						displayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = firstColumn;
					}
				}

				// subtract the column width
				remainingWidth -= columnItem.ActualExtent;

				if (columnItem.IsFrozen)
					remainingWidth -= columnItem.ActualExtent * zoomLevel;
			}

			if (GetFlag(InternalFlags.IsSelectionZoom) == false)
			{
				// Because the btwn calculation is basically creating a new partial snapshot we
				// do need to skip the next regular snapshot.
				//
				SetFlag(InternalFlags.SkipNextScrollSnapshot, true);
			}

			return;
		}

		/// <summary>
		/// No async verification is started while the state is already being verified.
		/// </summary>
		internal void QueueAsyncVerification()
		{
			if (GetFlag(InternalFlags.IsVerifyingState) == false)
				_deferredOperation.StartAsyncOperation();
		}

		#endregion // ProcessPendingChanges

		#endregion Operations

		#endregion Private Members
	}

	#endregion ExcelSheetPaneManager
}
