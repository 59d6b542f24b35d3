using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Synetors.Controls.Grids.Core
{
	/// <summary>
	/// Manages one or more <see cref="SpreadsheetPane"/>s.
	/// </summary>
	internal partial class ExcelSheetPaneManager
		: Synetors.PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
		#region Methods

		#region Channel Methods

		#region ToggleSplit

		internal void ToggleSplit(bool freeze)
		{
			// Ensure that certain operations aren't in progress that can be
			// affected by the splitting of the worksheet.
			if (this.PrepareForSplitChange() == false)
				return;

			Synetors.Documents.Excel.WorksheetDisplayOptions displayOptions = _worksheet.DisplayOptions;
			Synetors.Documents.Excel.FrozenPaneSettings fps = displayOptions.FrozenPaneSettings;
			Synetors.Documents.Excel.UnfrozenPaneSettings ups = displayOptions.UnfrozenPaneSettings;

			bool hasVerticalSplit = this.Rows.Count > 1;
			bool hasHorizontalSplit = this.Columns.Count > 1;
			bool hasSplit = hasHorizontalSplit || hasVerticalSplit;

			bool currentlyFrozen = displayOptions.PanesAreFrozen && hasSplit;
			bool currentlyNotFrozen = !currentlyFrozen && hasSplit;

			bool clearActivePane = false;

			if (freeze)
			{
				// The first visible row and column are stored before any branch runs, so every
				// branch keeps the top-left pane's scroll position.
				ups.FirstColumnInLeftPane = this.Columns[0].StartIndex;
				ups.FirstRowInTopPane = this.Rows[0].StartIndex;

				// freeze true on panes that are already frozen acts as a toggle and removes the
				// freeze. Whether the split survives depends on KeepSplitIfRemoveFreeze.
				if (currentlyFrozen)
				{
					// We will use a special flag to indicate whether to remove the split
					// completely when removing the freeze, or whether the split should be
					// kept in place so the existing panes switch from being frozen to being
					// unfrozen, maintaining the same scroll position in each pane.
					if (fps.KeepSplitIfRemoveFreeze)
					{
						// If we are keeping the split when we remove the freeze, we need to
						// convert the existing split from being logical to its real pixel value.
						// Pixel values for a split in the Excel file format are stored in
						// TWIP values, so that's what we need to get.
						fps.KeepSplitIfRemoveFreeze = false;

						if (hasVerticalSplit)
						{
							// The unfrozen split height includes the column header area, so it is
							// measured from the top of the view rather than from the first row.
							// Pixels are converted to twips before storing.
							ups.TopPaneHeight = this.ConvertPixelsToTwips(
								this.ColumnHeaderAreaExtent +
								this.Rows[0].ActualExtent);

							ups.FirstRowInBottomPane = this.Rows[1].StartIndex;
						}
						else
						{
							ups.TopPaneHeight = 0;
						}

						if (hasHorizontalSplit)
						{
							ups.LeftPaneWidth = this.ConvertPixelsToTwips(
								this.RowHeaderAreaExtent +
								this.Columns[0].ActualExtent);

							ups.FirstColumnInRightPane = this.Columns[1].StartIndex;
						}
						else
						{
							ups.LeftPaneWidth = 0;
						}
					}
					else
					{
						// We are removing the freeze and the split, which means
						// setting the panes back to zero.
						ups.LeftPaneWidth = 0;
						ups.TopPaneHeight = 0;
						clearActivePane = true;
					}
					displayOptions.PanesAreFrozen = false;
				}
				else if (currentlyNotFrozen)
				{
					if (hasHorizontalSplit)
					{
						// FrozenColumns = last column within viewable extent
						int frozenColumns = this.Columns[0].EndIndex - this.Columns[0].StartIndex;

						// A partly visible last column still counts as frozen when less than half
						// of it is clipped. For example, a 64 px column with 20 px out of view
						// gives 20 < 32, so it is counted. A pane with start equal to end always
						// freezes one column.
						if (frozenColumns == 0 ||
							this.Columns[0].EndIndexOutOfViewExtent <
							(this.GetPixelsFromColumnItemPosUnits(
							this.Columns[0].ItemPositions.Last().Extent) / 2.0))
						{
							frozenColumns++;
						}

						fps.FrozenColumns = frozenColumns;
						fps.FirstColumnInRightPane = this.Columns[1].StartIndex;
					}
					else
					{
						fps.FrozenColumns = 0;
					}

					if (hasVerticalSplit)
					{
						// FrozenRows = last row within viewable extent
						int frozenRows = this.Rows[0].EndIndex - this.Rows[0].StartIndex;

						// Same rule as for columns. The last row counts when less than half its
						// height is out of view, and a zero-length pane freezes one row.
						if (frozenRows == 0 ||
							this.Rows[0].EndIndexOutOfViewExtent <
							(this.GetPixelsFromRowItemPosUnits(
							this.Rows[0].ItemPositions.Last().Extent) / 2.0))
						{
							frozenRows++;
						}

						fps.FrozenRows = frozenRows;
						fps.FirstRowInBottomPane = this.Rows[1].StartIndex;
					}
					else
					{
						fps.FrozenRows = 0;
					}

					// Setting this flag means a later unfreeze keeps the split where it is instead
					// of removing it.
					fps.KeepSplitIfRemoveFreeze = true;
					displayOptions.PanesAreFrozen = true;
				}
				else
				{
					// Get the row and column indexes.
					SpreadsheetCell splitCell = this.GetCellForActiveCellSplit();
					// Freeze counts are measured from the first visible row and column and clamped
					// at zero. For example, first visible column 5 and active cell column 8 give 3
					// frozen columns. If both counts are 0, nothing is frozen and the options stay
					// unchanged.
					int frozenColumns = Math.Max(splitCell.Column - this.Columns[0].StartIndex, 0);
					int frozenRows = Math.Max(splitCell.Row - this.Rows[0].StartIndex, 0);

					if (frozenColumns > 0 || frozenRows > 0)
					{
						fps.FrozenRows = frozenRows;
						fps.FrozenColumns = frozenColumns;
						fps.FirstRowInBottomPane = splitCell.Row;
						fps.FirstColumnInRightPane = splitCell.Column;
						displayOptions.PanesAreFrozen = true;
					}
				}
			}
			else
			{
				if (currentlyFrozen)
				{
					// If unfreezing, and the user freezes the panes instead of removing
					// the split, use the meta flag so they are kept as panes when they
					// freezes them again.
					fps.KeepSplitIfRemoveFreeze = true;
					// Unfreezing is done by setting the keep-split flag and re-entering with
					// freeze true, so the frozen branch above turns the frozen panes into unfrozen
					// splits at the same positions. The recursion ends there because that branch
					// never calls back.
					this.ToggleSplit(true);
				}
				else if (currentlyNotFrozen)
				{
					// We are removing the split, which means
					// setting the panes back to zero.
					ups.FirstColumnInLeftPane = this.Columns[0].StartIndex;
					ups.FirstRowInTopPane = this.Rows[0].StartIndex;
					ups.LeftPaneWidth = 0;
					ups.TopPaneHeight = 0;
					clearActivePane = true;
				}
				else
				{
					// Get the row and column indexes.
					SpreadsheetCell splitCell = this.GetCellForActiveCellSplit();
					// Offsets are relative to the first visible row and column. A zero offset
					// leaves that pane size at 0, meaning no split on that axis.
					long columnPos = _worksheet.GetColumnPosition(splitCell.Column).Offset -
						_worksheet.GetColumnPosition(this.Columns[0].StartIndex).Offset;

					long rowPos = _worksheet.GetRowPosition(splitCell.Row).Offset -
						_worksheet.GetRowPosition(this.Rows[0].StartIndex).Offset;

					ups.FirstColumnInLeftPane = this.Columns[0].StartIndex;
					ups.FirstRowInTopPane = this.Rows[0].StartIndex;

					if (rowPos > 0)
						ups.FirstRowInBottomPane = splitCell.Row;
					if (columnPos > 0)
						ups.FirstColumnInRightPane = splitCell.Column;

					double zoomLevel = this.ZoomLevel;
					// The column offset is converted from character 256ths to twips and scaled by
					// the zoom. Then the row header width is added so the split sits at the active
					// cell's left edge on screen.
					ups.LeftPaneWidth = columnPos > 0
						? (int)Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(_worksheet.ConvertFromCharacter256thsIntHorizontal((int)columnPos, Documents.Excel.WorksheetColumnWidthUnit.Twip, true) * zoomLevel) + this.ConvertPixelsToTwips(this.RowHeaderAreaExtent)
						: 0;
						
					// The row offset is scaled by the zoom and used as twips without unit
					// conversion. The column header height is then added.
					ups.TopPaneHeight = rowPos > 0
						? (int)Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(rowPos * zoomLevel) + this.ConvertPixelsToTwips(this.ColumnHeaderAreaExtent)
						: 0;
				}
			}

			// Change the active pane to the pane that the selection is a
			// part of.
			if (clearActivePane)
			{
				// This only applies when one pane remains and the active pane is not already
				// TopLeft. The active pane's selection is relabelled as TopLeft. Any existing
				// TopLeft selection is removed first, so no two pane selections share a location.
				Documents.Excel.DisplayOptions displayOptions2 = displayOptions as Documents.Excel.DisplayOptions;

				if (displayOptions2 != null && displayOptions2.ActivePane != Synetors.Documents.Excel.PaneLocation.TopLeft)
				{
					Synetors.Documents.Excel.WorksheetPaneSelection pSelection =
						displayOptions2.Selection.GetSelection(displayOptions2.ActivePane);

					if (pSelection != null)
					{
						// Remove the TopLeft pane selection, as it is no longer needed since this
						// is the only pane that exists now.
						Synetors.Documents.Excel.WorksheetPaneSelection tlSelection =
							displayOptions2.Selection.GetSelection(Documents.Excel.PaneLocation.TopLeft);

						if (tlSelection != null)
							displayOptions2.Selection.PaneSelections.Remove(tlSelection);

						pSelection.Location = Synetors.Documents.Excel.PaneLocation.TopLeft;
					}
				}
			}
		}

		#endregion // ToggleSplit

		#region VerifyActivePane

		internal void VerifyActivePane( bool verifySelection = true )
		{
			// With no panes there is no active pane, and selection is not verified.
			if (this.Panes.Count <= 0)
			{
				this.ActivePane = null;
				return;
			}

			this.ActivePane = this.GetPaneToActivate(null);

			if ( verifySelection && this.ActivePane != null )
				this.ActivePane.Selection.Verify( );
		}

		#endregion // VerifyActivePane

		#region VerifyBeforeMeasure

		internal void VerifyBeforeMeasure()
		{
			this.VerifyState();
		}

		#endregion // VerifyBeforeMeasure

		#region VerifyCanEditInactiveSelectedTabs

		internal bool VerifyCanEditInactiveSelectedTabs(LockedEditRangeInfoForOperation lockedOperationInfo, IList<SpreadsheetCellRange> ranges, bool canCancel, out SpreadsheetOperationResult result)
		{
			// The check only runs with lockedOperationInfo and more than one selected tab. Only
			// protected sheets other than this manager's worksheet are checked.
			if (lockedOperationInfo != null && _tabManager.SelectedTabs.Count > 1)
			{
				LockedEditRangeInfoForWorksheet info;
				foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
				{
					if (tabInfo.Worksheet != _worksheet && tabInfo.Worksheet.IsProtected)
					{
						info = lockedOperationInfo.GetWorksheetInfo(tabInfo.Worksheet);
						foreach (SpreadsheetCellRange range in ranges)
						{
							if (!this.IsUnlocked(tabInfo.Worksheet, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn, info))
							{
								// The first locked range ends the check. The prompt's return value
								// decides between Cancelled and Error.
								if (_onPrompt.Invoke(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, canCancel)))
								{
									result = SpreadsheetOperationResult.Cancelled;
								}
								else
								{
									result = SpreadsheetOperationResult.Error;
								}

								return false;
							}
						}
					}
				}
			}

			result = SpreadsheetOperationResult.Success;
			return true;
		}
		#endregion // VerifyCanEditInactiveSelectedTabs

		#region VerifyCanPaste(IList<Documents.Excel.Worksheet>, IList<Documents.Excel.WorksheetRegionAddress>, bool)
		
		internal bool VerifyCanPaste(
			IList<Documents.Excel.Worksheet> targetWorksheets,
			IList<Documents.Excel.WorksheetRegionAddress> targetRanges,
			bool canPromptForPassword)
		{
			bool? selectedTabsProtected = this.AreSelectedTabsProtected();
			// A null result is treated like true, so only a definite false skips the protection
			// check.
			if (selectedTabsProtected != false)
			{
				bool hasChangesToPerform = true;
				ProtectedActionResult result = this.CanPerformProtectedAction(
					targetWorksheets, targetRanges, false, hasChangesToPerform
					, canPromptForPassword);

				// If the protection was changed AND a password was requested.
				// Perform check again.
				if (result == ProtectedActionResult.ReverifyProtection)
				{
					// The second check passes false for canPromptForPassword, so the user is asked
					// for a password at most once per paste.
					result = this.CanPerformProtectedAction(
						targetWorksheets, targetRanges, false, hasChangesToPerform,
						false);
				}

				// Paste is allowed only on ContinueWithoutValidation. ReverifyProtection,
				// SkipOperation and anything else return false.
				return result == ProtectedActionResult.ContinueWithoutValidation;
			}

			return true;
		}

		#endregion // VerifyCanPaste(IList<Documents.Excel.Worksheet>, IList<Documents.Excel.WorksheetRegionAddress>, bool)

		#region VerifyClearContentsOfSelectionIsAllowed

		internal bool VerifyClearContentsOfSelectionIsAllowed()
		{
			if (this.AreSelectedTabsProtected() is bool &&
				(bool)this.AreSelectedTabsProtected() == false)
				return true;

			SpreadsheetPane activePane = this.ActivePane;
			if (activePane == null)
				return false;
			SpreadsheetSelection selection = activePane.ActiveSelection;

			ProtectedActionResult result = this.CanPerformProtectedAction(selection, false);

			// If the protection was changed AND a password was requested.
			// Perform check again.
			if (result == ProtectedActionResult.ReverifyProtection)
			{
				// The recheck never prompts for a password again.
				result = this.CanPerformProtectedAction(selection, false, canPromptForPassword: false);
			}

			return result == ProtectedActionResult.ContinueWithoutValidation;
		}

		#endregion // VerifyClearContentsOfSelectionIsAllowed

		#region VerifyCutIsAllowed

		internal bool VerifyCutIsAllowed()
		{
			if (this.AreSelectedTabsProtected() is bool &&
				((bool)this.AreSelectedTabsProtected()) == false)
				return true;

			SpreadsheetPane activePane = this.ActivePane;
			if (activePane == null)
				return false;
			SpreadsheetSelection selection = activePane.ActiveSelection;

			// Cut only checks for unlocked cells and never asks for a password. Any locked cell
			// shows the prompt and blocks the cut.
			return this.CanPerformProtectedAction(selection, useUnlockedCellsOnly: true) != ProtectedActionResult.SkipOperation;
		}
		#endregion // VerifyCutIsAllowed

		#region Zoom

		internal void Zoom(SpreadsheetZoomOperation zoom)
		{
			switch (zoom)
			{
				case SpreadsheetZoomOperation.ZoomIn:
					int magIn = this._worksheet.DisplayOptions.MagnificationInNormalView + 10;
					// Zoom in moves up to the next multiple of ten, capped at 400. For example,
					// 100 becomes 110, 105 becomes 110, and 395 becomes 400.
					magIn = Math.Min((magIn - magIn % 10), 400);
					// Every selected sheet gets the value derived from this worksheet's
					// magnification, not from its own.
					foreach (SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs)
						tabInfo.Worksheet.DisplayOptions.MagnificationInNormalView = 
							magIn;
					break;
				case SpreadsheetZoomOperation.ZoomOut:
					// Subtracting 1 first makes a value already on a multiple of ten drop a full
					// step, while other values snap to the ten below. For example, 100 becomes 90,
					// 95 becomes 90, and 10 becomes 10 because of the floor.
					int magOut = this._worksheet.DisplayOptions.MagnificationInNormalView - 1;
					magOut = Math.Max((magOut - magOut % 10), 10);
					foreach (SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs)
						tabInfo.Worksheet.DisplayOptions.MagnificationInNormalView =
							magOut;
					break;
				case SpreadsheetZoomOperation.ZoomTo100:
					this.SetFlag(InternalFlags.IsSelectionZoom, true);
					foreach (SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs)
						tabInfo.Worksheet.DisplayOptions.MagnificationInNormalView = 100;
					break;
				case SpreadsheetZoomOperation.ZoomToSelection:
					this.ZoomToSelection(false);
					break;
			}
		}

		#endregion // Zoom

		#endregion // Channel Methods

		#region Private Methods

		#region ActivateNextOrPreviousPane

		private void ActivateNextOrPreviousPane( bool next )
		{
			this.ActivePane = this.GetPaneToActivate(next);
		}

		#endregion // ActivateNextOrPreviousPane

		#region AdjustBorderForLeftRight

		/// <summary>
		/// r and c must be at least 1 because the cells above and to the left are read and written.
		/// A thickness of 3 is the only value treated as thick.
		/// </summary>
		private static void AdjustBorderForLeftRight(bool left, SpreadsheetCellRenderInfoArray renderInfo, int r, int c)
		{
			int thicknessVert = Math.Max(
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r - 1, c].LeftBorderStyle),
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].LeftBorderStyle));

			int thicknessHorz = Math.Max(
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c - 1].TopBorderStyle),
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].TopBorderStyle));

			if (left)
			{
				// Nothing extra needed for thin or dashed/dotted borders. For a thick/medium
				// left border, we need to put the right border of this cell one unit to the
				// left and the left border of the next cell two units to the right. Otherwise,
				// they would be invalidated and not erased when something else is rendered.
				if (thicknessVert == 3)
				{
					renderInfo[r, c - 1].RightOffset = -1;
					renderInfo[r, c].LeftOffset = 1;
				}
			}
			else
			{
				// For a thick left border, we want the amount to be -1 for thin top/bottom
				// borders, and -2 for thick top/bottom borders, because rows have an adjacent
				// left border of thickness 1. For anything else, -2 and 2 work because the 
				// left border takes up one pixel, so adding 2 will make both the actual left
				// border and the top/bottom border be invalidated and subsequently erased.
				int amount = thicknessVert <= 1 ? -1 : -2;
				renderInfo[r, c].LeftOffset = amount;
				renderInfo[r, c - 1].RightOffset = -amount;
			}

			// This will always go whats beyond the thickness we expanded to compensate because the
			// negative offsets above intersect on the border.
			renderInfo[r - 1, c].BottomOffset = thicknessHorz == 1 ? 1 : 2;

			// For thick top/bottom, we need to modify the render area to include that beyond
			// what we did with offsets based on the left border's thickness.
			if (thicknessHorz == 3)
			{
				renderInfo[r, c].TopOffset = 1;
			}
		}

		#endregion // AdjustBorderForLeftRight

		#region AdjustBorderForTopBottom

		private static void AdjustBorderForTopBottom(bool top, SpreadsheetCellRenderInfoArray renderInfo, int r, int c)
		{
			int thicknessVert = Math.Max(
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r - 1, c].LeftBorderStyle),
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].LeftBorderStyle));

			int thicknessHorz = Math.Max(
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c - 1].TopBorderStyle),
				SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].TopBorderStyle));

			if (top)
			{
				// Nothing extra needed for thin or dashed/dotted borders. For a thick/medium
				// left border, we need to put the right border of this cell one unit to the
				// left and the left border of the next cell two units to the right. Otherwise,
				// they would be invalidated and not erased when something else is rendered.
				if (thicknessHorz == 3)
				{
					renderInfo[r - 1, c].BottomOffset = -1;
					renderInfo[r, c].TopOffset = 1;
				}
			}
			else
			{
				// For a thick left border, we want the amount to be -1 for thin top/bottom
				// borders, and -2 for thick top/bottom borders, because rows have an adjacent
				// left border of thickness 1. For anything else, -2 and 2 work because the 
				// left border takes up one pixel, so adding 2 will make both the actual left
				// border and the top/bottom border be invalidated and subsequently erased.
				int amount = thicknessHorz <= 1 ? -1 : -2;
				renderInfo[r, c].TopOffset = amount;
				renderInfo[r - 1, c].BottomOffset = -amount;
			}

			// This will always go whats beyond the thickness we expanded to compensate because the
			// negative offsets above intersect on the border.
			renderInfo[r, c - 1].RightOffset = thicknessVert == 1 ? 1 : 2;

			// For thick top/bottom, we need to modify the render area to include that beyond
			// what we did with offsets based on the left border's thickness.
			if (thicknessVert == 3)
			{
				renderInfo[r, c].LeftOffset = 1;
			}
		}

		#endregion // AdjustBorderForTopBottom

		#region AssertIsTabSelected

		/// <summary>
		/// Calls are removed entirely from non-DEBUG builds.
		/// </summary>
		[Conditional("DEBUG")]
		private void AssertIsTabSelected()
		{
			Debug.Assert(this._tabManager.SelectedTabs.Any(t => t.Worksheet == this._worksheet)
				, "Unexpected to not have current worksheet as 'IsSelected'");
		}

		#endregion // AssertIsTabSelected

		#region AutoSizeColumns

		private void AutoSizeColumns(SpreadsheetCellRange[] ranges, bool mayHaveOverlappingRanges)
		{
			// The text metrics provider is disposed after all selected sheets are measured. One
			// measurement context is shared across them.
			using (Synetors.Documents.Excel.TextMetricsProviderBase textMetrics = CreateDisplayTextMetricsProvider())
			{
				var autoFitContext = new Synetors.Documents.Excel.CellSizeMeasurementContext(this._worksheet.Workbook, textMetrics);

				foreach ( SpreadsheetTabInfo tabInfo in this._tabManager.SelectedTabs)
				{
					Synetors.Documents.Excel.Worksheet excelWorksheet = tabInfo.Worksheet;

					var autoFitWidthMap = new Dictionary<int, int>();

					// With one range or none there is nothing to overlap, so widths are set
					// directly.
					if (ranges.Length <= 1)
						mayHaveOverlappingRanges = false;

					foreach (var range in ranges)
					{
						for (int c = range.FirstColumn; c <= range.LastColumn; c++)
						{
							Documents.Excel.WorksheetColumn column = excelWorksheet.Columns[c];
							// A null width leaves the column unchanged, including its hidden
							// state.
							int? calculatedWidth = column.CalculateAutoFitWidth(
								range.FirstRow,
								range.LastRow,
								autoFitContext);

							if (calculatedWidth != null)
							{
								int width = calculatedWidth.Value;

								// Can't set the width multiple times for cells where ranges overlap,
								// so collect them in a dictionary and set them after the ranges loop.
								if (mayHaveOverlappingRanges)
								{
									int existingWidth;
									if (autoFitWidthMap.TryGetValue(c, out existingWidth))
										width = Math.Max(existingWidth, width);

									autoFitWidthMap[c] = width;
								}
								else
								{
									// Auto-fitting a column unhides it.
									column.Hidden = false;
									column.Width = width;
								}
							}
						}
					}

					if (mayHaveOverlappingRanges)
					{
						foreach (var pair in autoFitWidthMap)
						{
							Documents.Excel.WorksheetColumn column = excelWorksheet.Columns[pair.Key];
							column.Hidden = false;
							column.Width = pair.Value;
						}					
					}
				}
			}
		}

		#endregion // AutoSizeColumns

		#region CalculateUsedRange

		private SpreadsheetCellRange CalculateUsedRange()
		{
			SpreadsheetCellRange usedRange = this.GetUsedRange(true, 1, 1);

			return usedRange;
		}

		#endregion // CalculateUsedRange

		#region CanPerformProtectedAction

		private ProtectedActionResult CanPerformProtectedAction(
			SpreadsheetSelection selection, bool useUnlockedCellsOnly, bool hasChangesToPerform = true,
			bool canPromptForPassword = true)
		{
			// With useUnlockedCellsOnly, no locked-range info is gathered and any locked cell
			// fails. Otherwise the info collects the ranges that need unlocking.
			LockedEditRangeInfoForOperation lockedRangeOperationInfo = useUnlockedCellsOnly ? (LockedEditRangeInfoForOperation)null : new LockedEditRangeInfoForOperation();
			bool isUnlocked = true;
			foreach (SpreadsheetTabInfo info in _tabManager.SelectedTabs)
			{
				// The loop stops at the first selected sheet that is locked, so later sheets are
				// not examined.
				if (!(isUnlocked = this.IsUnlocked(info.Worksheet, selection, lockedRangeOperationInfo)))
					break;
			} 

			if (useUnlockedCellsOnly)
			{
				if (isUnlocked)
					return ProtectedActionResult.ContinueWithoutValidation;

				_onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, lockedRangeOperationInfo, false));
				return ProtectedActionResult.SkipOperation;
			}

			return this.CanPerformProtectedAction(lockedRangeOperationInfo, hasChangesToPerform, canPromptForPassword);
		}

		private ProtectedActionResult CanPerformProtectedAction(
			IList<Documents.Excel.Worksheet> worksheets,
			IList<Documents.Excel.WorksheetRegionAddress> ranges,
			bool useUnlockedCellsOnly, bool hasChangesToPerform = true,
			bool canPromptForPassword = true)
		{
			LockedEditRangeInfoForOperation lockedRangeOperationInfo = useUnlockedCellsOnly ? (LockedEditRangeInfoForOperation)null : new LockedEditRangeInfoForOperation();
			LockedEditRangeInfoForWorksheet lockedRangeWsInfo;
			bool isUnlocked = true;
			foreach (Synetors.Documents.Excel.Worksheet worksheet in worksheets)
			{
				lockedRangeWsInfo = lockedRangeOperationInfo != null ?
					lockedRangeOperationInfo.GetWorksheetInfo(worksheet) : null;

				foreach (Synetors.Documents.Excel.WorksheetRegionAddress address in ranges)
				{
					if (!(isUnlocked = this.IsUnlocked(worksheet
						, address.FirstRowIndex, address.FirstColumnIndex
						, address.LastRowIndex, address.LastColumnIndex
						, lockedRangeWsInfo)))
						break;
				} 
				if (!isUnlocked)
					break;
			}

			if (useUnlockedCellsOnly)
			{
				if (isUnlocked)
					return ProtectedActionResult.ContinueWithoutValidation;

				_onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, lockedRangeOperationInfo, false));
				return ProtectedActionResult.SkipOperation;
			}

			return this.CanPerformProtectedAction(lockedRangeOperationInfo, hasChangesToPerform, canPromptForPassword);
		}

		private ProtectedActionResult CanPerformProtectedAction(
			LockedEditRangeInfoForOperation lockedRangeInfo, bool hasChangesToPerform = true,
			bool canPromptForPassword = true)
		{
			SpreadsheetUserPromptTrigger trigger;
			// lockedRangeInfo must not be null. The other overloads only reach this one when
			// useUnlockedCellsOnly is false, where they always create it.
			if (!lockedRangeInfo.CanPerformOperation())
			{
				if (lockedRangeInfo.GetRangesToUnlock(false).Count > 0)
					trigger = SpreadsheetUserPromptTrigger.NoSingleAllowedEditRange;
				else
					trigger = SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange;
			}
			else
			{
				// If no changes need to be performed and then the locked edit ranges haven't
				// changed, skip the method.
				if (!hasChangesToPerform && lockedRangeInfo.GetRangesToUnlock(false).Count == 0)
					return ProtectedActionResult.SkipOperation;

				List<Synetors.Documents.Excel.WorksheetProtectedRange> currentRangesToUnlock =
					lockedRangeInfo.GetRangesToUnlock(true);

				// If there are no more ranges to unlock, then the editability of everything
				// has been taken care of and the selection methods can go on to check editability
				// by calling the IsUnlocked() method for every cell/selection. This situation
				// will indicate that a range to unlock (or a matching password) was specified
				// and that those ranges cover all locked cells.
				if (currentRangesToUnlock.Count == 0)
					return ProtectedActionResult.ContinueWithoutValidation;

				Func<LockedEditRangeInfoForOperation, bool> pwReqdAction = this.OwnerState.PasswordNeededAction;

				if (canPromptForPassword && pwReqdAction != null)
				{
					if (!pwReqdAction(lockedRangeInfo))
						return ProtectedActionResult.SkipOperation;

					List<Synetors.Documents.Excel.WorksheetProtectedRange> newRangesToUnlock =
						lockedRangeInfo.GetRangesToUnlock(true);

					if (currentRangesToUnlock.Count == newRangesToUnlock.Count)
					{
						// The password was not accepted. Prompt the user telling them this protection
						// must be unprotected before an action can be performed.
						trigger = SpreadsheetUserPromptTrigger.NoSingleAllowedEditRange;
					}
					else
					{
						if (newRangesToUnlock.Count == 0)
							return ProtectedActionResult.ContinueWithoutValidation;

						// A password was accepted and some ranges were unlocked, but not
						// matching the selection.
						return ProtectedActionResult.ReverifyProtection;
					}
				}
				else
				{
					trigger = SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange;
				}
			}

			_onPrompt(new SpreadsheetUserPromptInfo(trigger, null, null, lockedRangeInfo, false));
			return ProtectedActionResult.SkipOperation;
		}

		#endregion // CanPerformProtectedAction

		#region CheckCellsWithDataForCol

		/// <summary>
		/// column changes only when some cell in firstRow..lastRow of colToCheck has a value. The
		/// scan stops at the first one.
		/// </summary>
		private void CheckCellsWithDataForCol(int colToCheck, ref int column, int firstRow, int lastRow)
		{
			for (int tempRow = firstRow; tempRow <= lastRow; tempRow++)
			{
				if (this.DoesCellHaveValue(tempRow, colToCheck))
				{
					column = colToCheck;
					break;
				}
			}
		}

		#endregion // CheckCellsWithDataForCol

		#region CheckCellsWithDataForMergedCells

		private void CheckCellsWithDataForMergedCells(
			ref int firstRow, ref int firstCol, ref int lastRow, ref int lastCol,
			int? rowIndexBefore, int? colIndexBefore, int? rowIndexAfter, int? colIndexAfter)
		{
			Dictionary<Documents.Excel.WorksheetCellAddress, Documents.Excel.WorksheetMergedCellsRegion> dict =
				_worksheet.CellOwnedAssociatedMergedCellsRegions;

			Documents.Excel.WorksheetCellAddress mcraAddress;

			Documents.Excel.WorksheetMergedCellsRegion mcra;

			// Check the corners of the merged cells regions.
			if (firstCol > colIndexBefore)
			{
				// Check (upper left) cell a.
				if (rowIndexBefore != null)
				{
					mcraAddress = new Documents.Excel.WorksheetCellAddress(
						rowIndexBefore.Value, (short)colIndexBefore.Value);

					if (dict.TryGetValue(mcraAddress, out mcra) && DoesCellHaveValue(mcra))
					{
						firstRow = rowIndexBefore.Value;
						firstCol = colIndexBefore.Value;
					}
				}

				// Check (lower left) cell c.
				if (rowIndexAfter != null)
				{
					mcraAddress = new Documents.Excel.WorksheetCellAddress(
						rowIndexAfter.Value, (short)colIndexBefore.Value);

					if (dict.TryGetValue(mcraAddress, out mcra) && DoesCellHaveValue(mcra))
					{
						lastRow = rowIndexAfter.Value;
						firstCol = colIndexBefore.Value;
					}
				}
			}

			if (lastCol < colIndexAfter)
			{
				// Check (upper right) cell b.
				if (rowIndexBefore != null)
				{
					mcraAddress = new Documents.Excel.WorksheetCellAddress(
						rowIndexBefore.Value, (short)colIndexAfter.Value);

					if (dict.TryGetValue(mcraAddress, out mcra) && DoesCellHaveValue(mcra))
					{
						firstRow = rowIndexBefore.Value;
						lastCol = colIndexAfter.Value;
					}
				}

				// Check (lower right) cell d.
				if (rowIndexAfter != null)
				{
					mcraAddress = new Documents.Excel.WorksheetCellAddress(
						rowIndexAfter.Value, (short)colIndexAfter.Value);

					if (dict.TryGetValue(mcraAddress, out mcra) && DoesCellHaveValue(mcra))
					{
						lastRow = rowIndexAfter.Value;
						lastCol = colIndexAfter.Value;
					}
				}
			}

			// Set the extension values for checking for edges.
			int newTop = firstRow;
			int newLeft = firstCol;
			int newBottom = lastRow;
			int newRight = lastCol;

			// Check top row.
			if (firstRow == rowIndexBefore)
			{
				for (short tempCol = (short)firstCol;
					tempCol < lastCol;
					tempCol++)
				{
					if (dict.TryGetValue(
						new Documents.Excel.WorksheetCellAddress(firstRow, tempCol),
						out mcra))
					{
						Documents.Excel.WorksheetRegionAddress mergedRange = mcra.Address;

						if (DoesCellHaveValue(mcra))
						{
							if (mergedRange.FirstColumnIndex < firstCol)
								newLeft = mergedRange.FirstColumnIndex;
							if (mergedRange.LastColumnIndex > lastCol)
								newRight = mergedRange.LastColumnIndex;
							if (mergedRange.FirstRowIndex < firstRow)
								newTop = mergedRange.FirstRowIndex;
						}

						// The scan jumps to the merged region's last column so each merged region
						// is examined once. The loop increment then moves past it.
						tempCol = mergedRange.LastColumnIndex;
					}
				}
			}

			// Check bottom row.
			if (lastRow == rowIndexAfter)
			{
				for (short tempCol = (short)firstCol;
					tempCol < lastCol;
					tempCol++)
				{
					if (dict.TryGetValue(
						new Documents.Excel.WorksheetCellAddress(lastRow, tempCol),
						out mcra))
					{
						Documents.Excel.WorksheetRegionAddress mergedRange = mcra.Address;

						if (DoesCellHaveValue(mcra))
						{
							if (mergedRange.FirstColumnIndex < firstCol)
								newLeft = mergedRange.FirstColumnIndex;
							if (mergedRange.LastColumnIndex > lastCol)
								newRight = mergedRange.LastColumnIndex;
							if (mergedRange.LastRowIndex > lastRow)
								newBottom = mergedRange.LastRowIndex;
						}

						tempCol = mergedRange.LastColumnIndex;
					}
				}
			}

			// Check left column.
			if (firstCol == colIndexBefore)
			{
				for (int tempRow = firstRow;
					tempRow < lastRow;
					tempRow++)
				{
					if (dict.TryGetValue(
						new Documents.Excel.WorksheetCellAddress(tempRow, (short)firstCol),
						out mcra))
					{
						Documents.Excel.WorksheetRegionAddress mergedRange = mcra.Address;

						if (DoesCellHaveValue(mcra))
						{
							if (mergedRange.FirstRowIndex < firstRow)
								newTop = mergedRange.FirstRowIndex;
							if (mergedRange.LastRowIndex > lastRow)
								newBottom = mergedRange.LastRowIndex;
							if (mergedRange.FirstColumnIndex < firstCol)
								newLeft = mergedRange.FirstColumnIndex;
						}

						// The scan jumps past the merged region's last row so the same region is
						// not looked up again.
						tempRow = mergedRange.LastRowIndex;
					}
				}
			}

			// Check right column.
			if (lastCol == colIndexAfter)
			{
				for (int tempRow = firstRow;
					tempRow < lastRow;
					tempRow++)
				{
					if (dict.TryGetValue(
						new Documents.Excel.WorksheetCellAddress(tempRow, (short)lastCol),
						out mcra))
					{
						Documents.Excel.WorksheetRegionAddress mergedRange = mcra.Address;

						if (DoesCellHaveValue(mcra))
						{
							if (mergedRange.FirstRowIndex < firstRow)
								newTop = mergedRange.FirstRowIndex;
							if (mergedRange.LastRowIndex > lastRow)
								newBottom = mergedRange.LastRowIndex;
							if (mergedRange.LastColumnIndex > lastCol)
								newRight = mergedRange.LastColumnIndex;
						}

						tempRow = mergedRange.LastRowIndex;
					}
				}
			}

			// If any extension values reached the surrounding rows or columns, also check
			// for edges of the merged cell region from which the values were found.
			if (newTop <= rowIndexBefore ||
				newBottom >= rowIndexAfter ||
				newLeft <= colIndexBefore ||
				newRight >= colIndexAfter)
			{
				Documents.Excel.WorksheetRegionAddress extended =
					new Documents.Excel.WorksheetRegionAddress(
						newTop, newBottom, (short)newLeft, (short)newRight);

				_worksheet.ExtendRegionForMergedCells(ref extended, null);

				newTop = extended.FirstRowIndex;
				newLeft = extended.FirstColumnIndex;
				newBottom = extended.LastRowIndex;
				newRight = extended.LastColumnIndex;
			}

			firstRow = newTop;
			firstCol = newLeft;
			lastRow = newBottom;
			lastCol = newRight;
		}

		#endregion // CheckCellsWithDataForMergedCells

		#region CheckCellsWithDataForRow

		private void CheckCellsWithDataForRow(int rowToCheck, ref int row, ref int firstCol, ref int lastCol,
			Documents.Excel.WorksheetRowCollection rows, int? colBefore, int? colAfter)
		{
			// Rows that were never created are skipped and leave the ref values unchanged.
			if (rows.GetIfCreated(rowToCheck) != null)
			{
				if (colBefore != null &&
					DoesCellHaveValue(rowToCheck, colBefore.Value))
				{
					row = rowToCheck;
					firstCol = colBefore.Value;
				}

				if (colAfter != null &&
					DoesCellHaveValue(rowToCheck, colAfter.Value))
				{
					row = rowToCheck;
					lastCol = colAfter.Value;
				}

				// The inner columns are scanned only when neither neighbouring column held a value
				// in this row.
				if (row != rowToCheck)
				{
					for (int col = firstCol; col <= lastCol; col++)
					{
						if (DoesCellHaveValue(rowToCheck, col))
						{
							row = rowToCheck;
							break;
						}
					}
				}
			}
		}

		#endregion // CheckCellsWithDataForRow

		#region ConvertPixelsToTwips

		private int ConvertPixelsToTwips(double pixels)
		{
			if (this.OwnerState.UsesLogicalPixels)
				return SpreadsheetUtilities.ConvertLogicalPixelsToTwips(pixels);

			// Midpoints round away from zero, so 14.5 twips becomes 15.
			return (int)Documents.Excel.MathUtilities.MidpointRoundingAwayFromZero(Documents.Excel.Workbook.ConvertPixelsToTwips(this._worksheet.Workbook, pixels, false));
		}

		#endregion // ConvertPixelsToTwips

		#region ConvertTwipsToPixels

		private double ConvertTwipsToPixels(double twips, bool vertical)
		{
			if (this.OwnerState.UsesLogicalPixels)
				return SpreadsheetUtilities.ConvertTwipsToLogicalPixels(twips);

			// vertical only matters on this path. The logical-pixel conversion ignores it.
			return Documents.Excel.Workbook.ConvertTwipsToPixels(this._worksheet.Workbook, twips, vertical, false);
		}

		#endregion // ConvertTwipsToPixels

		#region CreateDisplayTextMetricsProvider

		private Documents.Excel.TextMetricsProviderBase CreateDisplayTextMetricsProvider()
		{
			if ( this.OwnerState.RenderCache != null )
				return this.OwnerState.RenderCache.CreateDisplayTextMetricsProvider();

			return Documents.Excel.Workbook.CreateDefaultTextMetricsProvider(this._worksheet.Workbook);
		}

		#endregion // CreateDisplayTextMetricsProvider

		#region CreateInternalFlagNamesMap

		/// <summary>
		/// Builds one entry per enum value, mapping it to its ToString name.
		/// </summary>
		private static Dictionary<InternalFlags, string> CreateInternalFlagNamesMap()
		{
			Dictionary<InternalFlags, string> map = new Dictionary<InternalFlags, string>();

			foreach ( InternalFlags flag in Synetors.CoreUtilities.GetEnumValues<InternalFlags>() )
				map[  flag ] = flag.ToString();

			return map;
		}

		#endregion // CreateInternalFlagNamesMap
		
		#endregion // Private Methods

		#endregion // Methods
	}
}
