/*
 * Switches a worksheet's panes between split, frozen and unsplit states, writing the result into
 * the worksheet's display options. Keeps and queries the active pane. Checks sheet protection
 * before paste, clear, cut and edits to other selected tabs. Changes magnification on every
 * selected tab, sets border overlap offsets in render arrays, and auto-fits columns. Grows a data
 * region to cover merged cells that hold values. The three CanPerformProtectedAction overloads
 * share one flow: the first two collect lock information over sheets and ranges, and the third
 * decides whether to continue, skip or ask the caller to check again after a password prompt.
 */
namespace Synetors.Controls.Grids {
    using Synetors.Controls.Grids.Primitives;
    using Synetors.Documents.Excel;
    using Synetors.Undo;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner {
        internal void ToggleSplit(bool freeze) {
            // If the pane state cannot be prepared for a change, the toggle does nothing at all.
            if(!this.PrepareForSplitChange())
                return;

            var displayOptions = this._worksheet.DisplayOptions;
            var frozenPaneSettings = displayOptions.FrozenPaneSettings;
            // The unfrozen settings hold the plain split layout. The frozen settings hold the
            // frozen layout. Which one the view uses depends on PanesAreFrozen.
            var pageSettings = displayOptions.UnfrozenPaneSettings;
            // More than one row band means the view is divided into top and bottom panes. More
            // than one column band means left and right panes. These flags describe the current
            // layout, not the one being requested.
            bool splitVertically = this.Rows.Count > 1;
            bool splitHorizontally = this.Columns.Count > 1;
            bool split = splitHorizontally || splitVertically;
            // Exactly one of three states applies: frozen panes (unsplit), an unfrozen split
            // (freeze_), or a single pane (neither flag).
            bool unsplit = displayOptions.PanesAreFrozen && split;
            bool freeze_ = !unsplit && split;
            bool needActualPaneChange = false;
            // With freeze true, the method acts as a freeze toggle. Frozen panes are released, an
            // existing split is frozen in place, and a single pane is frozen at the active cell.
            if(freeze) {
                // Recording the first visible row and column of the top-left pane first means the
                // unfrozen layout keeps the current scroll position whichever branch follows.
                pageSettings.FirstColumnInLeftPane = this.Columns[0].StartIndex;
                pageSettings.FirstRowInTopPane = this.Rows[0].StartIndex;
                if(unsplit) {
                    // This flag is set when a freeze was made from a split, or by the unsplit path
                    // below. In that case the frozen panes become an unfrozen split of the same
                    // size, and the flag is cleared so it applies only once.
                    if(frozenPaneSettings.KeepSplitIfRemoveFreeze) {
                        frozenPaneSettings.KeepSplitIfRemoveFreeze = false;
                        if(splitVertically) {
                            // The unfrozen pane height is measured from the sheet's top edge. It
                            // therefore includes the column header plus the first row band, and is
                            // converted to twips. The split bar then lands where the frozen
                            // boundary was.
                            pageSettings.TopPaneHeight = SpreadsheetUtilities.ConvertLogicalPixelsToTwips(this.ColumnHeaderAreaExtent + this.Rows[0].ActualExtent);
                            pageSettings.FirstRowInBottomPane = this.Rows[1].StartIndex;
                        }
                        else {
                            pageSettings.TopPaneHeight = 0;
                        }
                        if(splitHorizontally) {
                            pageSettings.LeftPaneWidth = SpreadsheetUtilities.ConvertLogicalPixelsToTwips(this.RowHeaderAreaExtent + this.Columns[0].ActualExtent);
                            pageSettings.FirstColumnInRightPane = this.Columns[1].StartIndex;
                        }
                        else {
                            pageSettings.LeftPaneWidth = 0;
                        }
                    }
                    else {
                        // With no split to keep, both pane sizes go to zero. The active pane's
                        // selection is then moved to the top-left pane after the branches.
                        pageSettings.LeftPaneWidth = 0;
                        pageSettings.TopPaneHeight = 0;
                        needActualPaneChange = true;
                    }
                    displayOptions.PanesAreFrozen = false;
                }
                else if(freeze_) {
                    if(splitHorizontally) {
                        // The frozen count starts from the band's first-to-last index difference.
                        // One is added when the band holds a single column, or when less than half
                        // of its last column is scrolled out of view. For example, StartIndex 0
                        // and EndIndex 3 with a 64-pixel last column give 4 frozen columns if 20
                        // pixels are hidden, and 3 if 40 are hidden.
                        int leftColsToFreeze = this.Columns[0].EndIndex - this.Columns[0].StartIndex;
                        if(leftColsToFreeze == 0 || this.Columns[0].EndIndexOutOfViewExtent < (this.GetPixelsFromColumnItemPosUnits(this.Columns[0].ItemPositions.Last().Extent) / 2.0d))
                            leftColsToFreeze++;
                        frozenPaneSettings.FrozenColumns = leftColsToFreeze;
                        frozenPaneSettings.FirstColumnInRightPane = this.Columns[1].StartIndex;
                    }
                    else {
                        frozenPaneSettings.FrozenColumns = 0;
                    }
                    if(splitVertically) {
                        // Same rule as the columns above, applied to the top row band: a mostly
                        // visible last row counts as frozen.
                        int topRowsToFreeze = this.Rows[0].EndIndex - this.Rows[0].StartIndex;
                        if(topRowsToFreeze == 0 || this.Rows[0].EndIndexOutOfViewExtent < (this.GetPixelsFromRowItemPosUnits(this.Rows[0].ItemPositions.Last().Extent) / 2.0d))
                            topRowsToFreeze++;
                        frozenPaneSettings.FrozenRows = topRowsToFreeze;
                        frozenPaneSettings.FirstRowInBottomPane = this.Rows[1].StartIndex;
                    }
                    else {
                        frozenPaneSettings.FrozenRows = 0;
                    }
                    // Marks this freeze as made from a split, so that releasing it through
                    // ToggleSplit(false) restores the split instead of removing it.
                    frozenPaneSettings.KeepSplitIfRemoveFreeze = true;
                    displayOptions.PanesAreFrozen = true;
                }
                else {
                    // With no split, the freeze happens at the cell returned by
                    // GetCellForActiveCellSplit. Rows and columns between the first visible ones
                    // and that cell are frozen. For example, first visible column 5 and cell
                    // column 8 freeze 3 columns, and the right pane starts at column 8. If the
                    // cell is the top-left visible cell, both counts are 0 and nothing changes.
                    SpreadsheetCell cellForActiveCellSplit = this.GetCellForActiveCellSplit();
                    int cols = Math.Max(cellForActiveCellSplit.Column - this.Columns[0].StartIndex, 0);
                    int rows = Math.Max(cellForActiveCellSplit.Row - this.Rows[0].StartIndex, 0);
                    if(cols > 0 || rows > 0) {
                        frozenPaneSettings.FrozenRows = rows;
                        frozenPaneSettings.FrozenColumns = cols;
                        frozenPaneSettings.FirstRowInBottomPane = cellForActiveCellSplit.Row;
                        frozenPaneSettings.FirstColumnInRightPane = cellForActiveCellSplit.Column;
                        displayOptions.PanesAreFrozen = true;
                    }
                }
            }
            else if(unsplit) {
                // Removing the split of frozen panes is done by setting the keep-split flag and
                // running the freeze toggle again. That call takes the unfreeze branch and leaves
                // an unfrozen split of the same size. It also calls PrepareForSplitChange a second
                // time.
                frozenPaneSettings.KeepSplitIfRemoveFreeze = true;
                this.ToggleSplit(true);
            }
            else if(freeze_) {
                // An unfrozen split is removed by zeroing both pane sizes while keeping the
                // top-left scroll position.
                pageSettings.FirstColumnInLeftPane = this.Columns[0].StartIndex;
                pageSettings.FirstRowInTopPane = this.Rows[0].StartIndex;
                pageSettings.LeftPaneWidth = 0;
                pageSettings.TopPaneHeight = 0;
                needActualPaneChange = true;
            }
            else {
                // With a single pane, a new split is placed at the cell from
                // GetCellForActiveCellSplit. The distances come from the worksheet's row and
                // column position offsets between the first visible row or column and that cell. A
                // side whose distance is not positive gets no split.
                SpreadsheetCell cellForActiveCellSplit = this.GetCellForActiveCellSplit();
                var rowPosition = this._worksheet.GetRowPosition(cellForActiveCellSplit.Row);
                long rows = rowPosition.Offset - this._worksheet.GetRowPosition(this.Rows[0].StartIndex).Offset;
                var columnPosition = this._worksheet.GetColumnPosition(cellForActiveCellSplit.Column);
                long cols = columnPosition.Offset - this._worksheet.GetColumnPosition(this.Columns[0].StartIndex).Offset;
                pageSettings.FirstColumnInLeftPane = this.Columns[0].StartIndex;
                pageSettings.FirstRowInTopPane = this.Rows[0].StartIndex;
                if(rows > 0)
                    pageSettings.FirstRowInBottomPane = cellForActiveCellSplit.Row;
                if(cols > 0)
                    pageSettings.FirstColumnInRightPane = cellForActiveCellSplit.Column;
                double zoomLevel = this.ZoomLevel;
                // The column distance is converted from character 256ths to twips and scaled by
                // the zoom level, with midpoint values rounded away from zero. The row header
                // width is then added, so the width is measured from the sheet's left edge like
                // the heights above.
                pageSettings.LeftPaneWidth = cols > 0 ? (int)MathUtilities.MidpointRoundingAwayFromZero(this._worksheet.ConvertFromCharacter256thsIntHorizontal((int)cols, WorksheetColumnWidthUnit.Twip, true) * zoomLevel) + SpreadsheetUtilities.ConvertLogicalPixelsToTwips(this.RowHeaderAreaExtent) : 0;
                // The row offset difference is scaled by the zoom level, rounded the same way and
                // added to the column header height in twips. With no row distance, the height is
                // 0 and there is no top pane.
                pageSettings.TopPaneHeight = rows > 0 ? (int)MathUtilities.MidpointRoundingAwayFromZero(rows * zoomLevel) + SpreadsheetUtilities.ConvertLogicalPixelsToTwips(this.ColumnHeaderAreaExtent) : 0;
            }
            // When the split was removed and the active pane was not the top-left one, the active
            // pane's selection is moved to the top-left location. Any selection already stored
            // there is removed first, so only one selection remains for that location.
            if(needActualPaneChange && displayOptions.ActivePane != PaneLocation.TopLeft) {
                var activeSelection = displayOptions.Selection.GetSelection(displayOptions.ActivePane);
                if(activeSelection != null) {
                    var activeLowerSelection = displayOptions.Selection.GetSelection(PaneLocation.TopLeft);
                    if(activeLowerSelection != null)
                        displayOptions.Selection.PaneSelections.Remove(activeLowerSelection);
                    activeSelection.Location = PaneLocation.TopLeft;
                }
            }
        }
        /// <summary>
        /// With no panes, ActivePane is cleared. Otherwise GetPaneToActivate(null) chooses it, and
        /// its selection is verified unless the caller opts out.
        /// </summary>
        internal void VerifyActivePane(bool verifySelection = true) {
            bool okPanes = this.Panes.Count > 0;
            if(!okPanes) {
                this.ActivePane = null;
            }
            else {
                this.ActivePane = this.GetPaneToActivate(null);
            }
            if(verifySelection && this.ActivePane != null) {
                this.ActivePane.Selection.Verify();
            }
        }
        internal void VerifyBeforeMeasure() {
            this.VerifyState();
        }
        /// <summary>
        /// This check runs only when a lock-info object is given and more than one tab is selected.
        /// Each other selected worksheet that is protected is tested with the same cell ranges. The
        /// first locked range prompts the user: a true answer gives Cancelled and false gives
        /// Error, and both return false. Otherwise the result is Success and the method returns
        /// true.
        /// </summary>
        internal bool VerifyCanEditInactiveSelectedTabs(LockedEditRangeInfoForOperation lockedOperationInfo, IList<SpreadsheetCellRange> ranges, bool canCancel, out SpreadsheetOperationResult result) {
            if(lockedOperationInfo != null && this._tabManager.SelectedTabs.Count > 1) {
                foreach(var tab in this._tabManager.SelectedTabs) {
                    if(tab.Worksheet != this._worksheet && tab.Worksheet.IsProtected) {
                        var lockedInfoForWorksheet = lockedOperationInfo.GetWorksheetInfo(tab.Worksheet);
                        foreach(SpreadsheetCellRange cellRange in ranges) {
                            if(!this.IsUnlocked(tab.Worksheet, cellRange.FirstRow, cellRange.FirstColumn, cellRange.LastRow, cellRange.LastColumn, lockedInfoForWorksheet)) {
                                if(this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, canCancel)))
                                    result = SpreadsheetOperationResult.Cancelled;
                                else
                                    result = SpreadsheetOperationResult.Error;
                                return false;
                            }
                        }
                    }
                }
            }
            result = SpreadsheetOperationResult.Success;
            return true;
        }
        internal bool VerifyCanPaste(IList<Worksheet> targetWorksheets, IList<WorksheetRegionAddress> targetRanges, bool canPromptForPassword) {
            // Despite its name, the nullable result leads to the protection check when it is null
            // or true. Only a definite false skips the check and allows the paste.
            var selectedTabsNotProtected = this.AreSelectedTabsProtected();
            if(!selectedTabsNotProtected.HasValue || selectedTabsNotProtected.Value == true) {
                // If a password prompt unlocked only some ranges, the result is
                // ReverifyProtection. The check then runs once more with prompting disabled, so
                // the user is asked at most once. Only ContinueWithoutValidation allows the paste.
                var result = this.CanPerformProtectedAction(targetWorksheets, targetRanges, false, true, canPromptForPassword);
                if(result == ProtectedActionResult.ReverifyProtection)
                    result = this.CanPerformProtectedAction(targetWorksheets, targetRanges, false, true, false);
                return result == ProtectedActionResult.ContinueWithoutValidation;
            }
            else {
                return true;
            }
        }
        internal bool VerifyClearContentsOfSelectionIsAllowed() {
            var selectedTabsNotProtected = this.AreSelectedTabsProtected();
            // Only a definite false from AreSelectedTabsProtected skips the check. With no active
            // pane, there is no selection to clear and the answer is no.
            if(selectedTabsNotProtected.HasValue && !selectedTabsNotProtected.Value) {
                return true;
            }
            var pane = this.ActivePane;
            if(pane == null) {
                return false;
            }
            var sel = pane.ActiveSelection;
            var result = this.CanPerformProtectedAction(sel, false);
            // A partial unlock from the password prompt leads to one more check without prompting,
            // as in VerifyCanPaste.
            if(result == ProtectedActionResult.ReverifyProtection) {
                result = this.CanPerformProtectedAction(sel, false, true, false);
            }
            return result == ProtectedActionResult.ContinueWithoutValidation;
        }
        internal bool VerifyCutIsAllowed() {
            var selectedTabsNotProtected = this.AreSelectedTabsProtected();
            if(selectedTabsNotProtected.HasValue && !selectedTabsNotProtected.Value) {
                return true;
            }
            var pane = this.ActivePane;
            if(pane == null) {
                return false;
            }
            var sel = pane.ActiveSelection;
            // Cut requires every selected cell on every selected tab to be unlocked. In that mode
            // the check returns only ContinueWithoutValidation or SkipOperation, so this is true
            // exactly when nothing is locked.
            return this.CanPerformProtectedAction(sel, true) != ProtectedActionResult.SkipOperation;
        }
        internal void Zoom(SpreadsheetZoomOperation zoom) {
            switch(zoom) {
                case SpreadsheetZoomOperation.ZoomIn: {
                        // Zoom in adds 10, rounds down to a multiple of 10 and caps at 400. For
                        // example, 95 becomes 100 and 100 becomes 110. The value is based on this
                        // worksheet but written to every selected tab.
                        var magVal = this._worksheet.DisplayOptions.MagnificationInNormalView + 10;
                        magVal = Math.Min(magVal - magVal % 10, 400);
                        foreach(var tab in this._tabManager.SelectedTabs)
                            tab.Worksheet.DisplayOptions.MagnificationInNormalView = magVal;
                    }
                    break;
                case SpreadsheetZoomOperation.ZoomOut: {
                        // Zoom out subtracts 1, rounds down to a multiple of 10 and stops at 10.
                        // For example, 100 becomes 90, 95 becomes 90 and 10 stays 10.
                        var magVal = this._worksheet.DisplayOptions.MagnificationInNormalView - 1;
                        magVal = Math.Max(magVal - magVal % 10, 10);
                        foreach(var tab in this._tabManager.SelectedTabs)
                            tab.Worksheet.DisplayOptions.MagnificationInNormalView = magVal;
                    }
                    break;
                case SpreadsheetZoomOperation.ZoomTo100:
                    this.SetFlag(InternalFlags.IsSelectionZoom, true);
                    foreach(var tab in this._tabManager.SelectedTabs)
                        tab.Worksheet.DisplayOptions.MagnificationInNormalView = 100;
                    break;
                case SpreadsheetZoomOperation.ZoomToSelection:
                    this.ZoomToSelection(false);
                    break;
            }
        }
        /// <summary>
        /// The direction flag is passed to GetPaneToActivate to pick the pane that becomes active.
        /// </summary>
        private void ActivatePane(bool next) {
            this.ActivePane = this.GetPaneToActivate(next);
        }
        /// <summary>
        /// Reads indices r - 1 and c - 1, so r and c must both be at least 1 in the render array.
        /// It takes the thicker left border of this cell and the cell above, and the thicker top
        /// border of this cell and the cell to its left, and sets overlap offsets from them.
        /// </summary>
        private static void AdjustBorderForLeftRight(bool left, SpreadsheetCellRenderInfoArray renderInfo, int r, int c) {
            var leftBorderThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(renderInfo[r - 1, c].LeftBorderStyle), SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].LeftBorderStyle));
            var topBorderThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c - 1].TopBorderStyle), SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].TopBorderStyle));
            if(left) {
                if(leftBorderThickness == 3) {
                    renderInfo[r, c - 1].RightOffset = -1;
                    renderInfo[r, c].LeftOffset = 1;
                }
            }
            else {
                // For example, a thicker left border of 2 gives this cell a LeftOffset of -2 and
                // the left neighbour a RightOffset of 2. A thickness of 0 or 1 uses -1 and 1.
                int offset = leftBorderThickness <= 1 ? -1 : -2;
                renderInfo[r, c].LeftOffset = offset;
                renderInfo[r, c - 1].RightOffset = -offset;
            }
            // always overlap bottom border to account for the possible use of full height lines
            renderInfo[r - 1, c].BottomOffset = topBorderThickness == 1 ? 1 : 2;
            if(topBorderThickness == 3) {
                renderInfo[r, c].TopOffset = 1;
            }
        }
        /// <summary>
        /// Mirror of AdjustBorderForLeftRight for a horizontal edge. The same r - 1 and c - 1 index
        /// rule applies, and offsets go to the cell above and the cell to the left.
        /// </summary>
        private static void AdjustBorderForTopBottom(bool top, SpreadsheetCellRenderInfoArray renderInfo, int r, int c) {
            var leftBorderThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(renderInfo[r - 1, c].LeftBorderStyle), SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].LeftBorderStyle));
            var topBorderThickness = Math.Max(SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c - 1].TopBorderStyle), SpreadsheetUtilities.GetBorderThickness(renderInfo[r, c].TopBorderStyle));
            if(top) {
                if(topBorderThickness == 3) {
                    renderInfo[r - 1, c].BottomOffset = -1;
                    renderInfo[r, c].TopOffset = 1;
                }
            }
            else {
                // For example, a thicker top border of 2 gives this cell a TopOffset of -2 and the
                // cell above a BottomOffset of 2.
                int offset = topBorderThickness <= 1 ? -1 : -2;
                renderInfo[r, c].TopOffset = offset;
                renderInfo[r - 1, c].BottomOffset = -offset;
            }
            // always overlap right border to account for the possible use of full height lines
            renderInfo[r, c - 1].RightOffset = leftBorderThickness == 1 ? 1 : 2;
            if(leftBorderThickness == 3) {
                renderInfo[r, c].LeftOffset = 1;
            }
        }
        [Conditional("DEBUG")]
        private void AssertIsTabSelected() {
        }
        private void AutoSizeColumns(SpreadsheetCellRange[] ranges, bool mayHaveOverlappingRanges) {
            // One text metrics provider and measurement context serve all tabs and ranges. The
            // using block disposes the provider after the last column is measured.
            using(TextMetricsProviderBase displayTextMetricsProvider = this.CreateDisplayTextMetricsProvider()) {
                CellSizeMeasurementContext cellSizeMeasurementContext = new CellSizeMeasurementContext(this._worksheet.Workbook, displayTextMetricsProvider);
                foreach(var tab in this._tabManager.SelectedTabs) {
                    var worksheet = tab.Worksheet;
                    Dictionary<int, int> calcedWidths = new Dictionary<int, int>();
                    // With a single range nothing can overlap, so widths are applied directly
                    // instead of being collected.
                    if(ranges.Length <= 1)
                        mayHaveOverlappingRanges = false;
                    foreach(var range in ranges) {
                        for(int j = range.FirstColumn; j <= range.LastColumn; j++) {
                            var column = worksheet.Columns[j];
                            bool actual = false;
                            // A width is applied only when the call reports it through the actual
                            // flag. Columns for which none is reported keep their width and hidden
                            // state.
                            int autoWidth = column.CalculateAutoFitWidth(range.FirstRow, range.LastRow, cellSizeMeasurementContext, ref actual);
                            if(actual) {
                                // When ranges may overlap, the widest width per column is kept and
                                // applied only after all ranges are measured. A later, narrower
                                // range therefore cannot shrink a column that an earlier range
                                // widened.
                                if(mayHaveOverlappingRanges) {
                                    int currWidth;
                                    if(calcedWidths.TryGetValue(j, out currWidth))
                                        autoWidth = Math.Max(currWidth, autoWidth);
                                    calcedWidths[j] = autoWidth;
                                }
                                else {
                                    column.Hidden = false;
                                    column.Width = autoWidth;
                                }
                            }
                        }
                    }
                    if(mayHaveOverlappingRanges) {
                        foreach(var kvp in calcedWidths) {
                            var column = worksheet.Columns[kvp.Key];
                            column.Hidden = false;
                            column.Width = kvp.Value;
                        }
                    }
                }
            }
        }
        private SpreadsheetCellRange CalculateUsedRange() {
            return this.GetUsedRange(true, 1, 1);
        }
        /// <summary>
        /// In unlocked-only mode no lock information is collected. The first selected tab with a
        /// locked cell ends the loop, prompts and skips. Otherwise lock information is gathered
        /// across the selected tabs until one is not fully unlocked, and the final decision comes
        /// from that information, not from allUnlocked.
        /// </summary>
        private ProtectedActionResult CanPerformProtectedAction(SpreadsheetSelection selection, bool useUnlockedCellsOnly, bool hasChangesToPerform = true, bool canPromptForPassword = true) {
            var lockedRangeInfo = useUnlockedCellsOnly ? null : new LockedEditRangeInfoForOperation();
            bool allUnlocked = true;
            foreach(var tab in this._tabManager.SelectedTabs) {
                if(!(allUnlocked = this.IsUnlocked(tab.Worksheet, selection, lockedRangeInfo)))
                    break;
            }
            if(useUnlockedCellsOnly) {
                if(allUnlocked)
                    return ProtectedActionResult.ContinueWithoutValidation;
                else {
                    this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, expectedPasswordHash: null, workbookPassword: null, lockedOperationInfo: lockedRangeInfo, canCancel: false));
                    return ProtectedActionResult.SkipOperation;
                }
            }
            return this.CanPerformProtectedAction(lockedRangeInfo, hasChangesToPerform, canPromptForPassword);
        }
        /// <summary>
        /// Same flow as the selection overload, but every listed worksheet is tested against every
        /// listed range. Each worksheet gets its own entry in the lock information, and the loop
        /// stops at the first range that is not unlocked.
        /// </summary>
        private ProtectedActionResult CanPerformProtectedAction(IList<Worksheet> worksheets, IList<WorksheetRegionAddress> ranges, bool useUnlockedCellsOnly, bool hasChangesToPerform = true, bool canPromptForPassword = true) {
            var lockedRangeInfo = useUnlockedCellsOnly ? null : new LockedEditRangeInfoForOperation();
            bool allUnlocked = true;
            foreach(var worksheet in worksheets) {
                var lockedInfoForWorksheet = lockedRangeInfo != null ? lockedRangeInfo.GetWorksheetInfo(worksheet) : null;
                foreach(var range in ranges) {
                    if(!(allUnlocked = this.IsUnlocked(worksheet, range.FirstRowIndex, range.FirstColumnIndex, range.LastRowIndex, range.LastColumnIndex, lockedInfoForWorksheet)))
                        break;
                }
                if(!allUnlocked)
                    break;
            }
            if(useUnlockedCellsOnly) {
                if(allUnlocked)
                    return ProtectedActionResult.ContinueWithoutValidation;
                else {
                    this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, expectedPasswordHash: null, workbookPassword: null, lockedOperationInfo: lockedRangeInfo, canCancel: false));
                    return ProtectedActionResult.SkipOperation;
                }
            }
            return this.CanPerformProtectedAction(lockedRangeInfo, hasChangesToPerform, canPromptForPassword);
        }
        /// <summary>
        /// Decision table. If the operation is not allowed, the user is prompted and the operation
        /// skipped. If nothing changes and nothing needs unlocking, it is skipped silently. If
        /// nothing needs a password, it continues. Otherwise the owner's password callback decides
        /// between skip, continue and reverify.
        /// </summary>
        private ProtectedActionResult CanPerformProtectedAction(LockedEditRangeInfoForOperation lockedRangeInfo, bool hasChangesToPerform = true, bool canPromptForPassword = true) {
            bool allOperationsAllowed = lockedRangeInfo.CanPerformOperation();
            SpreadsheetUserPromptTrigger triggerType;
            if(!allOperationsAllowed) {
                // Ranges still waiting to be unlocked mean no single allowed edit range covers the
                // operation. Without such ranges, it is a plain protected-sheet change.
                if(lockedRangeInfo.GetRangesToUnlock(false).Count > 0)
                    triggerType = SpreadsheetUserPromptTrigger.NoSingleAllowedEditRange;
                else
                    triggerType = SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange;
            }
            else {
                if(!hasChangesToPerform && lockedRangeInfo.GetRangesToUnlock(false).Count == 0)
                    return ProtectedActionResult.SkipOperation;// no need to unlock ranges and there are no changes to make anyway
                var rangesToBeUnlockedBeforePrompt = lockedRangeInfo.GetRangesToUnlock(true);
                if(rangesToBeUnlockedBeforePrompt.Count == 0)
                    return ProtectedActionResult.ContinueWithoutValidation;
                var passwordNeededAction = this.OwnerState.PasswordNeededAction;
                if(canPromptForPassword && passwordNeededAction != null) {
                    // A false return from the callback is treated as cancelled. Comparing the
                    // counts of ranges to unlock before and after the callback tells its outcome:
                    // an unchanged count means nothing was unlocked and the user is prompted, zero
                    // means everything was unlocked, and anything in between asks the caller to
                    // check again.
                    bool result = passwordNeededAction(lockedRangeInfo);
                    if(!result)
                        return ProtectedActionResult.SkipOperation;
                    var rangesToBeUnlockedAfterPrompt = lockedRangeInfo.GetRangesToUnlock(true);
                    if(rangesToBeUnlockedBeforePrompt.Count == rangesToBeUnlockedAfterPrompt.Count) {
                        this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.NoSingleAllowedEditRange, expectedPasswordHash: null, workbookPassword: null, lockedOperationInfo: lockedRangeInfo, canCancel: false));
                        return ProtectedActionResult.SkipOperation;
                    }
                    else if(rangesToBeUnlockedAfterPrompt.Count == 0)
                        return ProtectedActionResult.ContinueWithoutValidation;
                    return ProtectedActionResult.ReverifyProtection;
                }
                else {
                    // Without a password callback, or when prompting is disabled, locked ranges
                    // cannot be unlocked. The operation is reported as invalid and skipped.
                    triggerType = SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange;
                }
            }
            this._onPrompt(new SpreadsheetUserPromptInfo(triggerType, expectedPasswordHash: null, workbookPassword: null, lockedOperationInfo: lockedRangeInfo, canCancel: false));
            return ProtectedActionResult.SkipOperation;
        }
        /// <summary>
        /// Sets column to colToCheck if any cell from firstRow to lastRow in that column has a
        /// value. Otherwise column keeps the value it came in with.
        /// </summary>
        private void CheckCellsWithDataForCol(int colToCheck, ref int column, int firstRow, int lastRow) {
            for(int i = firstRow; i <= lastRow; i++) {
                if(this.DoesCellHaveValue(i, colToCheck)) {
                    column = colToCheck;
                    break;
                }
            }
        }
        /// <summary>
        /// Grows a data region whose bounds come in by reference. The nullable indices name the
        /// rows and columns just outside it. Merged regions holding a value in the corner cells, or
        /// along an edge that already reaches a neighbour, widen the region. Comparisons against a
        /// null index are false, so that side is not examined.
        /// </summary>
        private void CheckCellsWithDataForMergedCells(ref int firstRow, ref int firstCol, ref int lastRow, ref int lastCol, int? rowIndexBefore, int? colIndexBefore, int? rowIndexAfter, int? colIndexAfter) {
            WorksheetMergedCellsRegion outsideBordersMergedCellRegion;
            var cellOwnedMergedCells = this._worksheet.CellOwnedAssociatedMergedCellsRegions;
            // If the region has not reached the column before it, the two corner cells in that
            // column are looked up. For example, with rows 5-8, columns 2-4, row before 4 and
            // column before 1, a merged region with a value at (4,1) moves firstRow to 4 and
            // firstCol to 1.
            if(firstCol > colIndexBefore) {
                if(rowIndexBefore != null && cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(rowIndexBefore.Value, (short)colIndexBefore.Value), out outsideBordersMergedCellRegion) && this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                    firstRow = rowIndexBefore.Value;
                    firstCol = colIndexBefore.Value;
                }
                if(rowIndexAfter != null && cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(rowIndexAfter.Value, (short)colIndexBefore.Value), out outsideBordersMergedCellRegion) && this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                    lastRow = rowIndexAfter.Value;
                    firstCol = colIndexBefore.Value;
                }
            }
            if(lastCol < colIndexAfter) {
                if(rowIndexBefore != null && cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(rowIndexBefore.Value, (short)colIndexAfter.Value), out outsideBordersMergedCellRegion) && this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                    firstRow = rowIndexBefore.Value;
                    lastCol = colIndexAfter.Value;
                }
                if(rowIndexAfter != null && cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(rowIndexAfter.Value, (short)colIndexAfter.Value), out outsideBordersMergedCellRegion) && this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                    lastRow = rowIndexAfter.Value;
                    lastCol = colIndexAfter.Value;
                }
            }
            // The edge scans below read the bounds as they stood after the corner checks. Their
            // results go to separate variables, so one scan's growth does not change another
            // scan's starting bounds.
            int newFirstRow = firstRow;
            int newFirstCol = firstCol;
            int newLastRow = lastRow;
            int newLastCol = lastCol;
            if(firstRow == rowIndexBefore) {
                for(short i = (short)firstCol; i < lastCol; i++) {
                    if(cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(firstRow, i), out outsideBordersMergedCellRegion)) {
                        var address = outsideBordersMergedCellRegion.Address;
                        if(this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                            if(address.FirstColumnIndex < firstCol) {
                                newFirstCol = address.FirstColumnIndex;
                            }
                            if(address.LastColumnIndex > lastCol) {
                                newLastCol = address.LastColumnIndex;
                            }
                            if(address.FirstRowIndex < firstRow) {
                                newFirstRow = address.FirstRowIndex;
                            }
                        }
                        // Jumping to the merged region's last column means the loop increment
                        // resumes just past it, so each merged region is examined once per scan.
                        i = address.LastColumnIndex;
                    }
                }
            }
            if(lastRow == rowIndexAfter) {
                for(short i = (short)firstCol; i < lastCol; i++) {
                    if(cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(lastRow, i), out outsideBordersMergedCellRegion)) {
                        var address = outsideBordersMergedCellRegion.Address;
                        if(this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                            if(address.FirstColumnIndex < firstCol) {
                                newFirstCol = address.FirstColumnIndex;
                            }
                            if(address.LastColumnIndex > lastCol) {
                                newLastCol = address.LastColumnIndex;
                            }
                            if(address.LastRowIndex > lastRow) {
                                newLastRow = address.LastRowIndex;
                            }
                        }
                        i = address.LastColumnIndex;
                    }
                }
            }
            if(firstCol == colIndexBefore) {
                for(int i = firstRow; i < lastRow; i++) {
                    if(cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(i, (short)firstCol), out outsideBordersMergedCellRegion)) {
                        var address = outsideBordersMergedCellRegion.Address;
                        if(this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                            if(address.FirstRowIndex < firstRow) {
                                newFirstRow = address.FirstRowIndex;
                            }
                            if(address.LastRowIndex > lastRow) {
                                newLastRow = address.LastRowIndex;
                            }
                            if(address.FirstColumnIndex < firstCol) {
                                newFirstCol = address.FirstColumnIndex;
                            }
                        }
                        i = address.LastRowIndex;
                    }
                }
            }
            if(lastCol == colIndexAfter) {
                for(int i = firstRow; i < lastRow; i++) {
                    if(cellOwnedMergedCells.TryGetValue(new WorksheetCellAddress(i, (short)lastCol), out outsideBordersMergedCellRegion)) {
                        var address = outsideBordersMergedCellRegion.Address;
                        if(this.DoesCellHaveValue(outsideBordersMergedCellRegion)) {
                            if(address.FirstRowIndex < firstRow) {
                                newFirstRow = address.FirstRowIndex;
                            }
                            if(address.LastRowIndex > lastRow) {
                                newLastRow = address.LastRowIndex;
                            }
                            if(address.LastColumnIndex > lastCol) {
                                newLastCol = address.LastColumnIndex;
                            }
                        }
                        i = address.LastRowIndex;
                    }
                }
            }
            // If any side has still not reached its neighbour index, the worksheet grows the
            // region further so it covers every merged cell crossing its edges. The final bounds
            // are then written back through the reference parameters.
            if(newFirstRow > rowIndexBefore || newLastRow < rowIndexAfter || newFirstCol > colIndexBefore || newLastCol < colIndexAfter) {
                WorksheetRegionAddress extendedAddress;
                extendedAddress = new WorksheetRegionAddress(newFirstRow, newLastRow, (short)newFirstCol, (short)newLastCol);
                this._worksheet.ExtendRegionForMergedCells(ref extendedAddress, null);
                newFirstRow = extendedAddress.FirstRowIndex;
                newFirstCol = extendedAddress.FirstColumnIndex;
                newLastRow = extendedAddress.LastRowIndex;
                newLastCol = extendedAddress.LastColumnIndex;
            }
            firstRow = newFirstRow;
            firstCol = newFirstCol;
            lastRow = newLastRow;
            lastCol = newLastCol;
        }
        /// <summary>
        /// Only rows that have already been created are examined. Values in the neighbouring
        /// columns mark the row and also widen firstCol or lastCol. The columns in between are
        /// scanned only when the row has not yet been marked.
        /// </summary>
        private void CheckCellsWithDataForRow(int rowToCheck, ref int row, ref int firstCol, ref int lastCol, WorksheetRowCollection rows, int? colBefore, int? colAfter) {
            if(rows.GetIfCreated(rowToCheck) != null) {
                if(colBefore != null && this.DoesCellHaveValue(rowToCheck, colBefore.Value)) {
                    row = rowToCheck;
                    firstCol = colBefore.Value;
                }
                if(colAfter != null && this.DoesCellHaveValue(rowToCheck, colAfter.Value)) {
                    row = rowToCheck;
                    lastCol = colAfter.Value;
                }
                if(row != rowToCheck) {
                    for(int i = firstCol; i <= lastCol; i++) {
                        if(this.DoesCellHaveValue(rowToCheck, i)) {
                            row = rowToCheck;
                            break;
                        }
                    }
                }
            }
        }
        private double ConvertTwipsToPixels(double twips, bool vertical) {
            return SpreadsheetUtilities.ConvertTwipsToLogicalPixels(twips);
        }
        /// <summary>
        /// Each call creates a new provider, and the caller owns it and must dispose it, as
        /// AutoSizeColumns does with its using block.
        /// </summary>
        private TextMetricsProviderBase CreateDisplayTextMetricsProvider() {
            return new WpfTextMetricsProvider(this._worksheet.Workbook, true);
        }
    }
}
