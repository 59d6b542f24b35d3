/*
 * Handles part of a spreadsheet pane manager: editing commands such as hyperlink removal and row
 * and column resizing, scrolling, selection changes, and upkeep of cached drawing state. Hyperlink
 * and resize commands loop over every selected tab's worksheet, not just the displayed one.
 * Scrolling turns a scroll amount into a new start index for a scroll region, and ScrollItemsImpl
 * clamps it, using a cached last-page start. A shared _flags bit set records pending work and
 * re-entrancy, and UpdateExcelScrollOffsets and UpdateExcelSelectionFromPanes copy pane scroll and
 * selection state back into the worksheet's display options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;
using Math = System.Math;


namespace Synetors.Controls.Grids.Core
{

	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
		#region Methods

		#region QueueInvalidation

		
		/// <summary>
		/// Sets the flag and queues one asynchronous verification only if some bit of the flag is
		/// still clear, so repeated requests before verification runs do not queue more work.
		/// </summary>
		private void QueueInvalidation(InternalFlags flag)
		{
			if ((this._flags & flag) != flag)
			{
				this.SetFlag(flag, true);
				this.QueueAsyncVerification();
			}
		}

		#endregion // QueueInvalidation

		#region RemoveHyperlinks

		/// <summary>
		/// Hyperlinks are removed from, or tested on, the current selection's ranges in every
		/// selected tab. In test mode, sheets that are protected without AllowInsertingHyperlinks
		/// are skipped, and the first sheet that has hyperlinks returns the IsUnlocked check
		/// instead. With testUnlockedEvenIfNoHyperlinks, the first sheet checked returns that
		/// check. Otherwise the out value and the result are overwritten per tab, so they show the
		/// last tab processed.
		/// </summary>
		private bool RemoveHyperlinks(bool removeHyperlinkStyle, bool testOnly, out bool hasHyperlinks,
			LockedEditRangeInfoForOperation lockedRangeInfo, bool testUnlockedEvenIfNoHyperlinks = false)
		{
			SpreadsheetPane pane = this.ActivePane;
			SpreadsheetSelection selection = pane != null ? pane.Selection : null;
			hasHyperlinks = false;
			if (selection != null)
			{
				foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
				{
					Worksheet worksheet = tab.Worksheet;
					if (testOnly && (worksheet.IsProtected && !worksheet.Protection.AllowInsertingHyperlinks))
						continue;

					RemoveHyperlinks(removeHyperlinkStyle, testOnly, out hasHyperlinks, worksheet, selection.CellRanges);
					if (testOnly && (hasHyperlinks || testUnlockedEvenIfNoHyperlinks))
					{
						return IsUnlocked(worksheet, selection, lockedRangeInfo);
					}				
				}
			}

			return hasHyperlinks;
		}

		/// <summary>
		/// A hyperlink matches when the selected region contains its source region or its source
		/// contains the region. Partial overlap does not match: selection A1:C3 matches a link on
		/// B2, and B2 matches a link on A1:C3, but A1:B2 does not match a link on B2:C3.
		/// </summary>
		internal static void RemoveHyperlinks(bool removeHyperlinkStyle, bool testOnly, out bool hasHyperlinks, Worksheet ws, IList<SpreadsheetCellRange> ranges)
		{
			hasHyperlinks = false;
			if (ws.HasHyperlinks)
			{
				foreach (SpreadsheetCellRange range in ranges)
				{
					WorksheetRegionAddress regionAddress = range.ToWorksheetRegionAddress();
					// Walks the list backwards so that removing entry i leaves the indexes of the
					// entries not yet visited unchanged.
					for (int i = ws.Hyperlinks.Count - 1; i >= 0; i--)
					{
						WorksheetRegionAddress hyperlinkSourceAddress = ws.Hyperlinks[i].SourceRegion.Address;
						if (regionAddress.Contains(hyperlinkSourceAddress) || hyperlinkSourceAddress.Contains(regionAddress))
						{
							hasHyperlinks = true;
							// In test mode the first match is enough, and nothing is removed.
							if (testOnly)
								return;

							ws.Hyperlinks.RemoveAtHelper(i, removeHyperlinkStyle);
						}
					}
				}
			}
		}
		#endregion // RemoveHyperlinks

		#region ReplaceActiveSelectionRange

		/// <summary>
		/// Replaces the current active selection range with the specified range.
		/// </summary>
		private bool ReplaceActiveSelectionRange(SpreadsheetCellRange range)
		{
			// Returns false when there is no selection, CanSelect rejects the range, or the
			// selection refuses the replacement. The current active cell is passed along
			// unchanged.
			SpreadsheetSelection selection = this.ActivePane.Selection;
            if (selection != null && CanSelect(range))
                if (selection.ReplaceActiveCellRange(range, selection.ActiveCell))
					return true;

			return false;
		}
		#endregion //ReplaceActiveSelectionRange

		#region ReplaceActiveSelectionRangeInDirection

		/// <summary>
		/// Replaces the current active selection range in the given direction.
		/// </summary>
		/// <param name="targetCell">The cell that the new selection range should extend to.</param>
		private void ReplaceActiveSelectionRangeInDirection(Direction direction, SpreadsheetCell activeCell, SpreadsheetCellRange selectedRange, SpreadsheetCell targetCell)
		{
			Direction resultDirection;
			// GetNewSelectionRange also reports the direction whose edge should be scrolled into
			// view. That direction may differ from the requested one.
			SpreadsheetCellRange cellRange = this.GetNewSelectionRange(direction, activeCell, selectedRange, targetCell, out resultDirection);
			this.ReplaceActiveSelectionRange(cellRange);
			this.BringDirectionInView(resultDirection, cellRange);
		}

		#endregion // ReplaceActiveSelectionRangeInDirection

		#region ResetUsedRange

		private void ResetUsedRange()
		{
			_actualUsedRangeAddress = _usedRangeAddress = SpreadsheetCellRange.Empty;
		}
		#endregion // ResetUsedRange

		#region ResizeAllColumns

		/// <summary>
		/// newExtent selects the mode. Zero hides every column up to Columns.MaxCount. A negative
		/// value auto-fits only the columns in the used range, bounded by _maxRangeAddress. A
		/// positive value becomes DefaultColumnWidth, and every existing column is unhidden with
		/// its Width set to -1.
		/// </summary>
		private void ResizeAllColumns(int newExtent)
		{
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				var worksheet = tab.Worksheet;
				var columns = worksheet.Columns;

				if (newExtent == 0)
				{
					for (int i = 0, maxCount = columns.MaxCount; i < maxCount; i++)
						columns[i].Hidden = true;
				}
				else
				{
					if (newExtent < 0)
					{
						using (var provider = this.CreateDisplayTextMetricsProvider())
						{
							var measureContext = new CellSizeMeasurementContext(worksheet.Workbook, provider);
							var maxRange = _maxRangeAddress;
							// The used range is limited to the maximum range address. Column
							// bounds are cast to short as GetUsedRange requires.
							var usedRange = worksheet.GetUsedRange(maxRange.FirstRow, maxRange.LastRow, (short)maxRange.FirstColumn, (short)maxRange.LastColumn);
							for (int i = usedRange.FirstColumnIndex; i <= usedRange.LastColumnIndex; i++)
							{
								var column = columns[i];
								// A null auto-fit result keeps the column's current width.
								column.Width = column.CalculateAutoFitWidth(usedRange.FirstRowIndex, usedRange.LastRowIndex, measureContext) ?? column.Width;
							}
						}
					}
					else
					{
						worksheet.DefaultColumnWidth = newExtent;
						foreach (var column in columns.GetAllItemsEnumerator())
						{
							column.Hidden = false;
							column.Width = -1;
						}
					}
				}
			}
		}

		#endregion // ResizeAllColumns

		#region ResizeAllRows

		/// <summary>
		/// Zero hides rows by setting DefaultRowHidden and hiding each existing row. Any other
		/// value, negative included, unhides rows and sets both the default height and each
		/// existing row's height to newExtent.
		/// </summary>
		private void ResizeAllRows(int newExtent)
		{
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				var worksheet = tab.Worksheet;
				
				if (newExtent == 0)
				{
					worksheet.DefaultRowHidden = true;
					foreach (var row in worksheet.Rows)
					{
						row.Hidden = true;
					}
					continue;
				}
				else
				{
					worksheet.DefaultRowHidden = false;
					worksheet.DefaultRowHeight = newExtent;
					foreach (var row in worksheet.Rows)
					{
						row.Hidden = false;
						row.Height = newExtent;
					}
				}
			}
		}

		#endregion // ResizeAllRows

		#region ResizeColumn

		/// <summary>
		/// Applied to the same column index in each selected tab. Zero hides the column. A negative
		/// extent auto-fits over rows 0 to Rows.MaxCount. When auto-fit gives no width, that tab's
		/// column is left as it was, including its Hidden state.
		/// </summary>
		private void ResizeColumn(int newExtent, int index)
		{
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				int extent = newExtent;
				var worksheet = tab.Worksheet;
				var column = worksheet.Columns[index];

				if (extent == 0)
				{
					column.Hidden = true;
					continue;
				}
				
				if (extent < 0)
				{
					int? width;
					using (var provider = this.CreateDisplayTextMetricsProvider())
						width = column.CalculateAutoFitWidth(0, worksheet.Rows.MaxCount, new CellSizeMeasurementContext(worksheet.Workbook, provider));

					if (width == null)
						continue;

					extent = width.Value;
				}

				column.Hidden = false;
				column.Width = extent;
			}
		}
		#endregion //ResizeColumn

		#region ResizeColumns

		/// <summary>
		/// Ranges are inclusive, so a range of 2 to 4 touches columns 2, 3 and 4. A negative extent
		/// sends the whole batch to AutoSizeColumns as cell ranges spanning every row of
		/// _maxRangeAddress, so the per-column loop below is not used.
		/// </summary>
		private void ResizeColumns( int newExtent, Range<int>[] ranges )
		{
			if ( newExtent < 0 )
			{
				SpreadsheetCellRange[] cellRanges = new SpreadsheetCellRange[ ranges.Length ];

				for ( int i = 0; i < ranges.Length; i++ )
				{
					cellRanges[ i ] = new SpreadsheetCellRange( _maxRangeAddress.FirstRow, ranges[ i ].Start, _maxRangeAddress.LastRow, ranges[ i ].End );
				}

				this.AutoSizeColumns( cellRanges, false );

				return;
			}

			foreach ( Range<int> range in ranges )
			{
				for ( int index = range.Start; index <= range.End;	index++ )
				{
						this.ResizeColumn( newExtent, index );

				}
			}
		}
		#endregion // ResizeColumns

		#region ResizeRow

		/// <summary>
		/// Unlike ResizeColumn, there is no auto-fit branch. Zero hides the row in every selected
		/// tab, and any other value unhides it and uses newExtent as its height.
		/// </summary>
		private void ResizeRow( int newExtent, int index )
		{
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				WorksheetRow wsRow = tab.Worksheet.Rows[index];

				if (newExtent == 0)
				{
					wsRow.Hidden = true;
					continue;
				}

				wsRow.Hidden = false;
				wsRow.Height = newExtent;
			}
		}
		#endregion //ResizeRow

		#region ResizeRows

		/// <summary>
		/// Each inclusive range is expanded index by index into ResizeRow calls.
		/// </summary>
		private void ResizeRows( int newExtent, Range<int>[] ranges )
		{
			foreach ( Range<int> range in ranges )
			{
				for ( int index = range.Start;
					  index <= range.End;
					  index++ )
				{
					this.ResizeRow( newExtent, index );
				}
			}
		}
		#endregion // ResizeRows

		#region ScrollItems

		/// <summary>
		/// Turns a scroll amount into a proposed start index, then leaves clamping and the
		/// last-page limit to ScrollItemsImpl. Unsupported amounts return false without changing
		/// the region.
		/// </summary>
		private bool ScrollItems(
			SpreadsheetScrollRegion item, 
			ScrollInfoAmount scrollAmount, 
			double currentOffset,
			int firstUnfrozenIndex,
			int maxItemCount,
			double maxRangeExtent,
			Func<int, bool, int?> getAdjacentVisibleItem,
			Func<long, WorksheetItemPosition> getItemPosFromOffset,
			Func<int, WorksheetItemPosition> getItemPosFromIndex)
		{
			int newIndex = item.StartIndex;
			int changeAmount;
			WorksheetItemPosition itemPos;
			double fitOffset;
			WorksheetItemPosition newItem;
			switch (scrollAmount)
			{
				case ScrollInfoAmount.SmallIncrement:
					// Steps to the next visible item, skipping hidden ones. If none is found the
					// start index stays the same, and the other small step works the same way
					// backwards.
					newIndex = getAdjacentVisibleItem(item.StartIndex, true) ?? item.StartIndex;						
					break;
				case ScrollInfoAmount.SmallDecrement:
					newIndex = getAdjacentVisibleItem(item.StartIndex, false) ?? item.StartIndex;
					break;
				case ScrollInfoAmount.LargeIncrement:
					// A page forward moves by the number of items shown. If the last item is
					// partly cut off and more than one item is shown, it moves one less so that
					// item becomes the new first. Example: items 10 to 19 with 19 cut off give
					// changeAmount 9, and the next visible item after 18 becomes the start.
					changeAmount = item.EndIndex - item.StartIndex + 1;
					if (!item.EndIndexOutOfViewExtent.AreClose(0) && item.EndIndex != item.StartIndex)
						--changeAmount;
					newIndex = getAdjacentVisibleItem(item.StartIndex + changeAmount - 1, true) ?? (item.StartIndex + changeAmount);
					break;
				case ScrollInfoAmount.LargeDecrement:
					// A page back picks an item to end at the bottom of the viewport. If the view
					// is aligned exactly to the start item and not at the minimum, the previous
					// item is used. Example: items 20 wide and viewport 100, with start 10 aligned
					// at offset 200, use item 9 ending at 200. fitOffset is then 100, which gives
					// start index 5.
					itemPos = getItemPosFromIndex(item.StartIndex);
					if (item.ScrollInfo.Offset.AreClose(itemPos.Offset) && item.ScrollInfo.Offset.GreaterThan(item.ScrollInfo.Minimum))
						itemPos = getItemPosFromIndex(item.StartIndex - 1);

					fitOffset = Math.Max(itemPos.End - item.ScrollInfo.Viewport, item.ScrollInfo.Minimum);
					newItem = getItemPosFromOffset((long)fitOffset.MidpointRoundingAwayFromZero());
					// If the item at fitOffset begins before it, that item would be cut off, so
					// the next item is used instead, but never StartIndex or beyond.
					if (fitOffset.GreaterThan(newItem.Offset))
						newItem = getItemPosFromIndex(Math.Min(newItem.Index + 1, item.StartIndex - 1));

					newIndex = newItem.Index;
					break;
				default:
					return false;
			}

			return ScrollItemsImpl(item, newIndex, firstUnfrozenIndex, maxItemCount, maxRangeExtent, getItemPosFromOffset, getItemPosFromIndex);
		}

		private bool ScrollItemsImpl(
			SpreadsheetScrollRegion item,
			int newIndex,
			int firstUnfrozenIndex,
			int maxItemCount,
			double maxRangeExtent,
			Func<long, WorksheetItemPosition> getItemPosFromOffset,
			Func<int, WorksheetItemPosition> getItemPosFromIndex)
		{
			// The new start index is always shown from its leading edge, so any partial offset is
			// cleared.
			item.StartIndexOutOfViewExtent = 0;

			if (newIndex < 0)
				newIndex = firstUnfrozenIndex;
			else
			{				
				// Clamps to the range from firstUnfrozenIndex to maxItemCount minus 1. A negative
				// request jumps straight to the first unfrozen item.
				newIndex = Math.Max(Math.Min(newIndex, maxItemCount - 1), firstUnfrozenIndex);
				if (newIndex != item.StartIndex)
				{
					// A cache is generated when the scroll offset attempts to move past the end (since when that occurs,
					// only 1 page of data is visible). A starting offset+index is calculated and the start index is
					// clamped within that range, which gives a more reliable and smooth scroll response.

					PageStartScrollCache scrollCache = item.MaxScrollPageCache;
					SpreadsheetScrollInfo si = item.ScrollInfo;
					// The cache is rebuilt only when missing or when the viewport or total extent
					// has changed. It is created only if the requested item lies within the last
					// viewport's worth of extent, and is dropped otherwise.
					if (scrollCache == null || scrollCache.Viewport != si.Viewport ||
						scrollCache.CalculatedExtent != maxRangeExtent)
					{
						if (getItemPosFromIndex(newIndex).Offset >= maxRangeExtent - si.Viewport)
						{
							// Example: extent 1000, viewport 300 and items 30 wide give fitOffset
							// 700. The item there starts at 690, so minIndex becomes 24 and
							// fitOffset becomes 720, the end of item 23. With items 20 wide, item
							// 35 starts exactly at 700 and minIndex stays 35.
							double fitOffset = maxRangeExtent - si.Viewport;
							WorksheetItemPosition newItem = getItemPosFromOffset((long)fitOffset.MidpointRoundingAwayFromZero());

							int minIndex = newItem.Index;
							if (newItem.Offset < fitOffset)
							{
								++minIndex;
								fitOffset = newItem.End;
							}

							item.MaxScrollPageCache = scrollCache = 
								new PageStartScrollCache(si.Viewport, maxRangeExtent, fitOffset, minIndex);
						}
						else
							item.MaxScrollPageCache = scrollCache = null;
					}

					// No start index past the cached page start is allowed, so the last page is
					// never scrolled past its first full item.
					if (scrollCache != null)
					{
						if (newIndex > scrollCache.ItemIndex)
							newIndex = scrollCache.ItemIndex;
					}
				}
			}

			item.StartIndex = newIndex;
			return true;
		}

		private bool ScrollColumns(SpreadsheetScrollRegion item, ScrollInfoAmount scrollAmount, double currentOffset)
		{
			// Supplies the column bounds, the width of _maxRangeSize as the total extent, and
			// column lookups. ScrollRows below does the same with row counterparts and the height.
			return this.ScrollItems(
				item, scrollAmount, currentOffset, _firstUnfrozenColumnIndex, _worksheet.Workbook.MaxColumnCount, _maxRangeSize.Width,
				this.GetAdjacentVisibleColumn, this.GetColumnPositionFromOffset, _worksheet.GetColumnPosition);
		}

		private bool ScrollRows(SpreadsheetScrollRegion item, ScrollInfoAmount scrollAmount, double currentOffset)
		{
			return ScrollItems(
				item, scrollAmount, currentOffset, _firstUnfrozenRowIndex, _worksheet.Workbook.MaxRowCount, _maxRangeSize.Height,
				this.GetAdjacentVisibleRow, _worksheet.GetRowPositionFromOffset, _worksheet.GetRowPosition);
		}
		#endregion // ScrollItems

		#region SetActiveCellAndSelection

		/// <summary>
		/// Updates the selection and active cell with the given cell.
		/// </summary>
		private void SetActiveCellAndSelection(SpreadsheetCell newActiveCell, bool honorAddToSelection = true)
		{
			// By default only the new active cell's own range is brought into view.
			SetActiveCellAndSelection(newActiveCell, honorAddToSelection, GetCellRange(newActiveCell.Row, newActiveCell.Column));
		}

		private void SetActiveCellAndSelection(SpreadsheetCell newActiveCell, bool honorAddToSelection, SpreadsheetCellRange? rangeToBringIntoView)
		{
			SpreadsheetPane pane = this.ActivePane;
			SpreadsheetSelection selection = pane != null ? pane.Selection : null;
            if (selection != null && CanSelect(newActiveCell))
			{
				// In add-to-selection mode, the first call makes a new range, and
				// HasCreatedRangeForAddToSelection makes later calls replace that range rather
				// than add more. Outside that mode the selection is reset to the single cell.
				bool addToSelection = selection.CellSelectionMode == SpreadsheetCellSelectionMode.AddToSelection;

				bool success = true;
				if (addToSelection)
				{
					if (honorAddToSelection && !selection.HasCreatedRangeForAddToSelection)
					{
						// If the user pressed shift/ctrl TAB, we just create one range that they can extend.
						//
						selection.HasCreatedRangeForAddToSelection = true;
						success = selection.AddActiveCellRange(newActiveCell);
					}
					else
					{
						success = selection.ReplaceActiveCellRange(newActiveCell);
					}
				}
				else
					success = selection.ResetSelection(newActiveCell);

				// Scrolls only when the selection change succeeded and a range was given, so a
				// null range means no scrolling.
				if (success && rangeToBringIntoView != null)
				{
					this.EnsureIsInView(null, rangeToBringIntoView.Value, true);
				}
			}
		}
		#endregion // SetActiveCellAndSelection

		#region SetNotificationFlag

		/// <summary>
		/// Unlike SetFlag, this raises a property change, using the name from _internalFlagNames
		/// for the flag, and only when the bits really changed. The result tells the caller whether
		/// a change happened.
		/// </summary>
		private bool SetNotificationFlag(InternalFlags flag, bool set)
		{
			InternalFlags newFlags = this._flags;

			if (set)
				newFlags |= flag;
			else
				newFlags = (InternalFlags)((int)newFlags & ~(int)flag);

			if (newFlags == this._flags)
				return false;

			this._flags = newFlags;
			this.OnPropertyChanged(_internalFlagNames[flag]);

			return true;
		}
		#endregion // SetNotificationFlag

		#region SetFlag

		/// <summary>
		/// Changes the bits silently and unconditionally. Clearing masks with the int complement of
		/// the flag.
		/// </summary>
		private void SetFlag(InternalFlags flag, bool set)
		{
			if (set)
				this._flags |= flag;
			else
				this._flags = (InternalFlags)((int)this._flags & ~(int)flag);
		}
		#endregion // SetFlag

		#region UpdateCachedProperties

		/// <summary>
		/// Copies the worksheet's formula display setting into a field and its validation input
		/// message position through the ActiveCellInputMessagePosition property setter.
		/// </summary>
		private void UpdateCachedProperties()
		{
			this._showFormulasInCells = _worksheet.DisplayOptions.ShowFormulasInCells;
			this.ActiveCellInputMessagePosition = _worksheet.ValidationInputMessagePosition;
		}

		#endregion // UpdateCachedProperties

		#region UpdateEndIndexOutOfViewExtent

		private void UpdateEndIndexOutOfViewExtent(SpreadsheetScrollRegion item, Func<long, double> getItemPosPixels)
		{
            // Frozen regions and regions with no laid-out items have nothing hidden past their
            // end.
            if (item.IsFrozen || item.ItemPositions.Count == 0)
            {
				item.EndIndexOutOfViewExtent = 0;
				return;
			}

			WorksheetItemPosition lastItemPos = item.ItemPositions.Last();
			// Hidden length past the viewport equals the last item's end minus the sum of the
			// hidden part of the first item, the first item's start and the unzoomed viewport
			// (ActualExtent divided by _zoomLevel). Example: end 500, start 100, nothing hidden,
			// extent 360 at zoom 1.2 gives 500 − 400 = 100. Shorter content clamps to 0.
			var extentVisible =
				getItemPosPixels(lastItemPos.End) - (item.StartIndexOutOfViewExtent + getItemPosPixels(item.ItemPositions[0].Offset) + item.ActualExtent / _zoomLevel);
			item.EndIndexOutOfViewExtent = Math.Max(extentVisible, 0d);
		}
		#endregion // UpdateEndIndexOutOfViewExtent

		#region UpdateExcelScrollOffsets

		private void UpdateExcelScrollOffsets()
		{
			var displayOpts = _worksheet.DisplayOptions;
			var unfrozenSettings = displayOpts.UnfrozenPaneSettings;
			var frozenSettings = displayOpts.FrozenPaneSettings;

			// The left and top start indexes always go to the unfrozen settings. The second
			// region's start goes to whichever settings match the current frozen state.
			PaneSettingsBase settings = displayOpts.PanesAreFrozen ? frozenSettings : (PaneSettingsBase)unfrozenSettings;

			// The previous flag value is restored in finally, so a nested call neither clears the
			// flag too early nor leaves it set after an exception.
			bool wasUpdatingExcelScrollOffsets = GetFlag(InternalFlags.IsUpdatingExcelScrollOffsets);

			try
			{
				this.SetFlag(InternalFlags.IsUpdatingExcelScrollOffsets, true);

				if (this.Columns.Count > 0)
				{
					unfrozenSettings.FirstColumnInLeftPane = this.Columns[0].StartIndex;

					if (this.Columns.Count > 1)
						settings.FirstColumnInRightPane = this.Columns[1].StartIndex;				
				}

				if (this.Rows.Count > 0)
				{
					unfrozenSettings.FirstRowInTopPane = this.Rows[0].StartIndex;

					if (this.Rows.Count > 1)
						settings.FirstRowInBottomPane = this.Rows[1].StartIndex;					
				}
			}
			finally
			{
				this.SetFlag(InternalFlags.IsUpdatingExcelScrollOffsets, wasUpdatingExcelScrollOffsets);
			}
		}
		#endregion // UpdateExcelScrollOffsets

		#region UpdateExcelSelectionFromPanes

		private void UpdateExcelSelectionFromPanes()
		{
			// Runs only when a selection update is pending. The flag is cleared first, so a second
			// call does nothing until the flag is set again.
			if (GetFlag(InternalFlags.NeedsExcelSelectionUpdate))
			{
				SetFlag(InternalFlags.NeedsExcelSelectionUpdate, false);
				var displayOpts = _worksheet.DisplayOptions;
				PaneLocation? activeExcelPane = GetPaneLocation(this.ActivePane);
				if (activeExcelPane != null)
					displayOpts.ActivePane = activeExcelPane.Value;

				var paneSelections = displayOpts.Selection.PaneSelections;
				// The worksheet's pane selection list is trimmed or padded with new entries to
				// match the pane count, so the panes and their entries pair up by index below.
				if (paneSelections.Count != this.Panes.Count)
				{
					while (paneSelections.Count > this.Panes.Count)
						paneSelections.RemoveAt(paneSelections.Count - 1);
					while (paneSelections.Count < this.Panes.Count)
						paneSelections.Add(new WorksheetPaneSelection());
				}

				WorksheetPaneSelection activeWorksheetPaneSelection = null;

				for (int i = 0; i < this.Panes.Count; i++)
				{
					var pane = this.Panes[i];
					var selection = pane.Selection;
					var paneSelection = paneSelections[i];
					if (pane == this.ActivePane)
						activeWorksheetPaneSelection = paneSelection;

					// Assumes GetPaneLocation gives a value for every pane in Panes, because
					// .Value is taken directly.
					paneSelection.Location = GetPaneLocation(pane).Value;
					paneSelection.ActiveCell = selection.ActiveCell.ToWorksheetCellAddress();
					paneSelection.ActiveCellRangesId = selection.ActiveCellRangeIndex;
					var selectedRanges = selection.CellRanges;
					var worksheetRanges = paneSelection.Ranges;
					worksheetRanges.Clear();
					foreach (var range in selectedRanges)
					{
						worksheetRanges.Add(range.ToWorksheetRegionAddress());
					}
				}

				// The active pane's selection is copied into every pane selection of the other
				// selected tabs, after VerifySelectionInfo prepares each tab's selection info.
				if (activeWorksheetPaneSelection != null)
				{
					foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
					{
						var tabWorksheet = tab.Worksheet;
						if (tabWorksheet != _worksheet)
						{
							var tabDisplayOpts = tabWorksheet.DisplayOptions;
							var tabSelection = tabDisplayOpts.Selection;
							tabDisplayOpts.VerifySelectionInfo();
							foreach (var tabPaneSelection in tabSelection.PaneSelections)
							{
								tabPaneSelection.InitializeFrom(activeWorksheetPaneSelection);
							}
						}
					}
				}
			}
		}
		#endregion // UpdateExcelSelectionFromPanes

		#region UpdateLeftBorder

		/// <summary>
		/// A shared edge takes the left border of this cell or the right border of the cell before
		/// it. ShouldUseOtherBorderLineStyle decides which wins, and the color follows the winning
		/// style. A negative colIndexBefore means there is no cell before, so only this cell's own
		/// border is used. resolvedFormatCache is shared across calls to avoid resolving the same
		/// format twice.
		/// </summary>
		private void UpdateLeftBorder(SpreadsheetCellRenderInfoArray renderInfo, int targetRow, int targetCol, WorksheetRow rowBefore, int rowForColumnBefore, short colIndexBefore, WorksheetRow row, int rowIndex, short colIndex, Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat> resolvedFormatCache)
		{
			SpreadsheetResolvedRenderFormat resolvedFormat = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(row, rowIndex, colIndex), resolvedFormatCache);
			CellBorderLineStyle newBorderStyle = resolvedFormat.LeftBorderStyle;
			Color color = resolvedFormat.LeftBorderColor;
			if (colIndexBefore >= 0)
			{
				var resolvedFormatBefore = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowBefore, rowForColumnBefore, colIndexBefore), resolvedFormatCache);
				CellBorderLineStyle rightBorder = resolvedFormatBefore.RightBorderStyle;

				if (SpreadsheetUtilities.ShouldUseOtherBorderLineStyle(newBorderStyle, rightBorder))
				{
					newBorderStyle = rightBorder;
					color = resolvedFormatBefore.RightBorderColor;
				}
			}

			renderInfo.SetLeftBorder(targetRow, targetCol, newBorderStyle, color);
		}
		#endregion //UpdateLeftBorder

		#region UpdateTopBorder

		/// <summary>
		/// Same rule as UpdateLeftBorder for the edge between this cell's top border and the bottom
		/// border of the cell above. A negative rowBeforeIndex means there is no row above.
		/// </summary>
		private void UpdateTopBorder(SpreadsheetCellRenderInfoArray renderInfo, int targetRow, int targetCol, WorksheetRow row, int rowIndex, short colIndex, WorksheetRow rowBefore, int rowBeforeIndex, short colIndexAbove, Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat> resolvedFormatCache)
		{
			SpreadsheetResolvedRenderFormat resolvedFormat = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(row, rowIndex, colIndex), resolvedFormatCache);
			CellBorderLineStyle newBorderStyle = resolvedFormat.TopBorderStyle;
			Color color = resolvedFormat.TopBorderColor;
			if (rowBeforeIndex >= 0)
			{
				var resolvedFormatBefore = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowBefore, rowBeforeIndex, colIndexAbove), resolvedFormatCache);
				CellBorderLineStyle bottomBorder = resolvedFormatBefore.BottomBorderStyle;

				if (SpreadsheetUtilities.ShouldUseOtherBorderLineStyle(newBorderStyle, bottomBorder))
				{
					newBorderStyle = bottomBorder;
					color = resolvedFormatBefore.BottomBorderColor;
				}
			}

			renderInfo.SetTopBorder(targetRow, targetCol, newBorderStyle, color);
		}
		#endregion //UpdateTopBorder

		#region VerifyActiveSelection

		private void VerifyActiveSelection()
		{
			// Every row and column scroll region gets the active pane's selection, or null when
			// there is no active pane, before that selection is verified.
			SpreadsheetSelection selection = this.ActivePane != null ? this.ActivePane.Selection : null;
			foreach (SpreadsheetColumnScrollRegion col in this.Columns)
				col.ActiveSelection = selection;

			foreach (SpreadsheetRowScrollRegion row in this.Rows)
				row.ActiveSelection = selection;

			if (selection != null)
				selection.Verify();
		}
		#endregion // VerifyActiveSelection

		#region VerifyBackgroundBrush

		private void VerifyBackgroundBrush()
		{
			var bitmap = this._worksheet.ImageBackground;
			// The brush is rebuilt only when the worksheet's image differs from the one recorded
			// last time. The weak reference holds onto that image without keeping it alive.
			if (_originalImageBackground.GetWeakReferenceTargetSafe() != bitmap)
			{
				this._originalImageBackground = bitmap != null ? new WeakReference(bitmap) : null;
				this._backgroundBrush = new SpreadsheetImageBackground(bitmap, this._worksheet.PreferredImageBackgroundFormat);
			}
		}
		#endregion // VerifyBackgroundBrush

		#region VerifyFormatterInfo

		private void VerifyFormatterInfo(SpreadsheetCellValueInfo info)
		{
			// Formats only cells that have a value and no formatted text yet. The cell's hyperlink
			// is looked up to supply its visited state, while the overload below takes that state
			// from the caller and skips the lookup.
			if (info != null && info.Value != null && info.FormattedText == null)
			{
				WorksheetHyperlink hyperlink = _worksheet.GetCellHyperlink(info.RowWithValue, info.StartRowIndex, info.StartColumnIndex);
				this.InitializeFormatter(info, GetHasVisitedHyperlink(hyperlink));
			}
		}

		private void VerifyFormatterInfo(SpreadsheetCellValueInfo info, bool? hasVisitedWorksheetHyperlink)
		{
			if (info != null && info.Value != null && info.FormattedText == null)
				this.InitializeFormatter(info, hasVisitedWorksheetHyperlink);
		}

		#endregion // VerifyFormatterInfo

		#region VerifyGridlinePen

		private void VerifyGridlinePen()
		{
			var wsDisplayOptions = this._worksheet.DisplayOptions;
			// Hiding gridlines drops the pen. Otherwise an existing pen is kept as is, and a new
			// one is made only when none exists, with a null color when automatic color is on.
			if (!wsDisplayOptions.ShowGridlines)
			{
				this._gridlinePen = null;
				return;
			}

			if (this._gridlinePen == null)
			{
				var gridlineColor = wsDisplayOptions.UseAutomaticGridlineColor ? (Color?)null : wsDisplayOptions.GridlineColor;
				this._gridlinePen = new SpreadsheetGridLinePen(gridlineColor);
			}
		}
		#endregion // VerifyGridlinePen

		#region VerifyHasCellValueChanged

		private void VerifyHasCellValueChanged()
		{
			// For each tracked cell with a calculation, its value is read, and the version counter
			// is incremented. The flag is cleared whether or not it was set.
			if ( this.GetFlag( InternalFlags.HadCellValueChanged ) )
			{
				foreach (var cell in this._cellsInViewWithCalculations)
				{
					// Calling GetCellValue puts the cell in the calculation graph; just calling GetFormula
					// did not appear to do this.
					_worksheet.Rows[cell.Row].GetCellValue(cell.Column);
				}

				_cellValueChangedVersion++;
			}

			this.SetFlag( InternalFlags.HadCellValueChanged, false ); 
		}
		#endregion //VerifyHasCellValueChanged

		#region VerifyPaneInfo

		private void VerifyPaneInfo()
		{
			// A fresh format cache lives only for this pass. The IsVerifyPaneInfo flag is saved
			// and restored for nested calls, and BeginMeasure is paired with EndMeasure. The
			// finally block restores both and drops the cache even if VerifyPaneInfoImpl throws.
			this._cachedFormats = new Dictionary<SpreadsheetCellClass, WorksheetCellFormatData>();
			bool alreadyCalculating = this.GetFlag( InternalFlags.IsVerifyPaneInfo );
			SpreadsheetRenderCache renderCache = this.OwnerState.RenderCache;

			this.SetFlag( InternalFlags.IsVerifyPaneInfo, true );
			renderCache.BeginMeasure();

			try
			{
				this.VerifyPaneInfoImpl();
			}
			finally
			{
				renderCache.EndMeasure();
				this.SetFlag( InternalFlags.IsVerifyPaneInfo, alreadyCalculating );
				this._cachedFormats = null;
			}
		}
		#endregion // VerifyPaneInfo

		#endregion // Methods

	}
}
