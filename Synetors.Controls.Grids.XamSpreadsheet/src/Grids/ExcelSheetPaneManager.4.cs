/*
 * Runs keyboard and mouse navigation on the active pane's selection, turns workbook change
 * notifications into deferred work, and applies a few sheet-wide edits. The navigation methods
 * first build a candidate range: the available range, the used range, or the visible part of the
 * active selection range. They find a visible cell in it through GetFirstVisibleCell,
 * GetLastVisibleCell or the in-range stepping helpers. Then they either replace the selection with
 * SetActiveCellAndSelection, or merge the cell into the active selection range and scroll it into
 * view. NotifySheetChange and OnCellValueChanged do no work at once; they record flags in
 * _pendingChangeActions or the invalidation flags and queue an invalidation that later processing
 * consumes. Zoom and row/column size resets apply to every selected tab, while split removal and
 * navigation touch only the current worksheet.
 */
namespace Synetors.Controls.Grids
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using Synetors.Collections;
    using Synetors.Controls.Grids.Primitives;
    using Synetors.Documents.Excel;
    using Synetors.Documents.Excel.CalcEngine;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region Internal
        /// <summary>
        /// With isSelection false the selection is replaced by the first visible cell. With true
        /// that cell is merged into the active selection range, and the view scrolls only when the
        /// merge reports true. With scrollableOnly set and panes frozen, the frozen rows and
        /// columns are skipped first.
        /// </summary>
        internal void MoveToFirstCellInWorksheet(bool isSelection, bool scrollableOnly)
        {
            SpreadsheetCellRange availableRange = GetAvailableRange();
            if (scrollableOnly && HasFrozenPanes)
            {
                // Both stay 0 when the first row or column scroll region is absent or not frozen,
                // so that axis starts at the top of the available range.
                int firstColumn = 0;
                int firstRow = 0;
                SpreadsheetColumnScrollRegion columnScrollRegion = this.Columns.FirstOrDefault();
                SpreadsheetRowScrollRegion rowScrollRegion = this.Rows.FirstOrDefault();
                if (columnScrollRegion != null && columnScrollRegion.IsFrozen)
                {
                    // EndIndex is the last index inside the frozen region, so adding one gives the
                    // first scrollable index; for example, rows 0..2 frozen gives firstRow 3.
                    firstColumn = columnScrollRegion.EndIndex + 1;
                }

                if (rowScrollRegion != null && rowScrollRegion.IsFrozen)
                {
                    firstRow = rowScrollRegion.EndIndex + 1;
                }

                // Clamps the new start into the existing bounds so the range can never invert.
                // With available rows 0..10, firstRow 3 stays 3; if the frozen area reached row
                // 15, Min gives 10 and the range shrinks to the last row alone.
                availableRange = new SpreadsheetCellRange(
                    Math.Max(Math.Min(firstRow, availableRange.LastRow), availableRange.FirstRow),
                    Math.Max(Math.Min(firstColumn, availableRange.LastColumn), availableRange.FirstColumn),
                    availableRange.LastRow,
                    availableRange.LastColumn);
            }

            // A null result means the range has no visible cell, and then neither the active cell
            // nor the selection changes.
            var firstVisibleCell = GetFirstVisibleCell(availableRange);
            if (firstVisibleCell != null)
            {
                if (isSelection == false)
                {
                    SetActiveCellAndSelection(firstVisibleCell.Value, true);
                }
                else
                {
                    if (this.MergeWithActiveSelectionRange(firstVisibleCell.Value))
                    {
                        EnsureIsInView(null, firstVisibleCell.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Starts at the first or last visible cell of the padded used range and steps forward or
        /// backward until it reaches an unlocked cell. If none is found, the active cell and
        /// selection stay as they were.
        /// </summary>
        internal void MoveToFirstLastUnlockedCell(bool first)
        {
            // Runs before the cached _actualUsedRangeAddress is read below.
            VerifyUsedRange();

            // increment 1 for maxrow and maxcol.
            SpreadsheetCellRange usedRange = new SpreadsheetCellRange(
                _actualUsedRangeAddress.FirstRow,
                _actualUsedRangeAddress.FirstColumn,
                _actualUsedRangeAddress.LastRow + 1,
                _actualUsedRangeAddress.LastColumn + 1);

            // The padding widens the search by one row and one column past the used cells; for
            // example, used rows 2..5 and columns 1..3 become rows 2..6 and columns 1..4.
            var cell = first ? GetFirstVisibleCell(usedRange) : this.GetLastVisibleCell(usedRange);
            if (cell != null)
            {
                // The loop ends when an unlocked cell is found or when the stepping helper returns
                // null because the range is exhausted; each step starts from the previous cell.
                while (cell != null && !this.IsUnlocked(cell.Value.Row, cell.Value.Column))
                {
                    cell = first ? GetNextCellInRange(usedRange, cell) : GetPreviousCellInRange(usedRange, cell);
                }

                if (cell != null)
                {
                    SetActiveCellAndSelection(cell.Value, true);
                }
            }
        }

        /// <summary>
        /// Moves only the active cell, keeping the current active range index, to the first or last
        /// visible cell of the part of the active selection range that is in view. The selected
        /// ranges themselves are not changed.
        /// </summary>
        internal void MoveToFirstLastVisibleCellInSelection(bool first)
        {
            SpreadsheetCellRange visibleRange = this.ActivePane.VisibleRange;
            SpreadsheetSelection selection = this.ActivePane.Selection;
            SpreadsheetCellRange removedRange = selection.GetActiveCellRange();
            // When the active selection range lies wholly outside the visible range, the
            // intersection is empty and the method does nothing.
            removedRange = visibleRange.Intersect(removedRange);
            if (!removedRange.IsEmpty)
            {
                var cell = first ? GetFirstVisibleCell(removedRange) : this.GetLastVisibleCell(removedRange);
                // The cell must both exist and pass CanSelect; otherwise the active cell is left
                // where it was.
                if (cell != null && CanSelect(cell.Value))
                {
                    selection.SetActiveCell(cell.Value, selection.ActiveCellRangeIndex);
                }
            }
        }

        /// <summary>
        /// Finds the last visible cell of the used range, then moves to the first visible cell of
        /// the range GetCellRange reports for it, so a merged block is entered from its start. The
        /// isSelection flag has the same two modes as in MoveToFirstCellInWorksheet.
        /// </summary>
        internal void MoveToLastUsedCell(bool isSelection)
        {
            var usedRange = GetUsedRange(false, 1, 1);
            var cell = GetLastVisibleCell(usedRange);
            if (cell != null)
            {
                // For a merged cell this range covers the whole merged block, so the cell used
                // below is the block's first visible cell rather than the cell found at the
                // block's end.
                var cellRange = GetCellRange(cell.Value.Row, cell.Value.Column);
                cell = GetFirstVisibleCell(cellRange);
                if (isSelection == false)
                {
                    SetActiveCellAndSelection(cell.Value, true);
                }
                else
                {
                    if (this.MergeWithActiveSelectionRange(cell.Value))
                    {
                        EnsureIsInView(null, cell.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Moves along the active cell's row to the last visible column of the used range. In
        /// selection mode the active selection range is replaced by one stretched rightward from
        /// the active cell to the target, instead of the selection being reset.
        /// </summary>
        internal void MoveToLastUsedCellInRow(bool isSelection)
        {
            var usedRange = GetUsedRange(false, 1, 1);
            var lastCol = GetLastVisibleColumn(usedRange.FirstColumn, usedRange.LastColumn);
            var pane = this.ActivePane;
            if (lastCol != null && pane != null)
            {
                var selection = pane.Selection;
                SpreadsheetCell currentCell = selection.ActiveCell;
                SpreadsheetCellRange range = GetCellRange(currentCell.Row, lastCol.Value);
                // When the target's cell range spans several rows, as a merged block does, the
                // first visible row of that span is taken; when no row is visible, the active
                // cell's row is kept.
                var row = GetFirstVisibleRow(range.FirstRow, range.LastRow, _worksheet);
                var cell = new SpreadsheetCell(row ?? currentCell.Row, lastCol.Value);
                if (isSelection == false)
                {
                    SetActiveCellAndSelection(cell, true);
                }
                else
                {
                    ReplaceActiveSelectionRangeInDirection(Direction.Right, currentCell, selection.GetActiveCellRange(), cell);
                }
            }
        }

        /// <summary>
        /// Applies only to unfrozen splits that have a non-zero top pane height (rowSplit) or left
        /// pane width and more than one scroll region. It returns true when the last item of the
        /// first region is partly cut off, so the split would need to snap to an item edge.
        /// </summary>
        internal bool NeedsSnapSplit(bool rowSplit)
        {
            if (!this.HasFrozenPanes)
            {
                UnfrozenPaneSettings unfrozenSettings = _worksheet.DisplayOptions.UnfrozenPaneSettings;
                int pane = rowSplit ? unfrozenSettings.TopPaneHeight : unfrozenSettings.LeftPaneWidth;

                IList<SpreadsheetScrollRegion> regions = rowSplit ? this.RowItems : this.ColumnItems;
                if (pane > 0 && regions.Count > 1)
                {
                    // in a split only the visible region has a different column width
                    // so if there are other columns, the first one is the visible one.
                    SpreadsheetScrollRegion region = regions[0];
                    // This extent is compared directly against pixel sizes below, so it is treated
                    // as a pixel amount.
                    double regionOutOfView = region.EndIndexOutOfViewExtent;

                    // A cut-off of under half a pixel counts as none, and a region with no item
                    // positions has nothing to measure.
                    if (regionOutOfView < .5 || region.ItemPositions.Count == 0)
                    {
                        return false;
                    }

                    WorksheetItemPosition lastPos = region.ItemPositions.Last();
                    // Converts the last item's extent from item-position units into pixels. If the
                    // out-of-view part equals this full size within half a pixel, the item lies
                    // wholly outside the view and no snap is needed. For example, a 20 px row cut
                    // by 8 px returns true, while one cut by 20 px returns false.
                    double itemPosSizeInPixels = rowSplit ? GetPixelsFromRowItemPosUnits(lastPos.Extent) : GetPixelsFromColumnItemPosUnits(lastPos.Extent);
                    if (Math.Abs(itemPosSizeInPixels - regionOutOfView) < .5)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the active cell inside the current selection, as Tab or Enter does, wrapping from
        /// one selected range to the next. A null unlockedOnly falls back to the worksheet's
        /// protection state; PerformEnterKeyNavigation passes false explicitly.
        /// </summary>
        internal void NextCellWithinSelection(Direction direction, bool? unlockedOnly = null)
        {
            var selection = this.ActivePane.Selection;
            if (selection != null)
            {
                var ranges = selection.CellRanges;
                selection.Verify();

                SpreadsheetCell activeCell = selection.ActiveCell;
                // For a cell inside a merged block this range is the whole block, which is what
                // the single-selection test below compares against.
                SpreadsheetCellRange activeCellRange = this.GetCellRange(activeCell.Row, activeCell.Column);

                SpreadsheetCell resultCell = activeCell;
                int cellRangeIndex = selection.ActiveCellRangeIndex;

                bool unlockedOnlyValue = unlockedOnly ?? _worksheet.IsProtected;

                // single cell selected, which lies within a single cell merged region
                // simulate going right or down, scrolling will take care of the rest
                if (ranges.Count == 1 && activeCellRange.Contains(ranges[0]))
                {
                    // This branch runs when the whole selection is one range that fits inside the
                    // active cell's block. With unlocked-only navigation it steps to the next
                    // visible cell without wrapping, and keeps the active cell if there is no
                    // neighbour.
                    if (unlockedOnlyValue)
                    {
                        // get the included visible cell in the direction of the move
                        // we don't need to consider the bounds, as the only cell is already completely in the visible range
                        var nextCell = this.GetAdjacentCell(activeCell, direction, SpreadsheetCellNavigationType.VisibleCells, skipwrap: true);
                        resultCell = nextCell != null ? nextCell.Value : activeCell;
                    }
                    else
                    {
                        // Without unlocked-only navigation, the search starts from the block's
                        // edge that faces the move. For example, an active block spanning columns
                        // 1..3 moving Right starts at column 3, so the next cell found lies beyond
                        // the block and not inside it. Directions other than the four listed leave
                        // the row and column unchanged.
                        int row = activeCell.Row, column = activeCell.Column;

                        // get the adjacent outer cell of the merge region
                        switch (direction)
                        {
                            case Direction.Right:
                                column = activeCellRange.LastColumn;
                                break;
                            case Direction.Left:
                                column = activeCellRange.FirstColumn;
                                break;
                            case Direction.Down:
                                row = activeCellRange.LastRow;
                                break;
                            case Direction.Up:
                                row = activeCellRange.FirstRow;
                                break;
                        }

                        // move to the adjacent visible cell in the outer cell direction
                        var cell = this.GetCellInDirection(row, column, direction, null, false);
                        resultCell = cell != null ? cell.Value : activeCell;
                    }

                    // The selection collapses to a single-cell range at the result, and the method
                    // returns without calling EnsureIsInView.
                    this.SetActiveCellAndSelection(resultCell, false, new SpreadsheetCellRange(resultCell.Row, resultCell.Column));
                    return;
                }
                else
                {
                    // multi selection case

                    // Go in the direction from the active cell range
                    var activeCellRangeIndex = selection.ActiveCellRangeIndex;
                    int rangeCount = ranges.Count;

                    // ensure result within active range
                    // increment or decrement depending on the movement direction.
                    int rangeMovementMultiplier = direction == Direction.Left || direction == Direction.Up ? -1 : 1;
                    // The loop runs rangeCount + 1 times. It visits the active range, then each
                    // other range once, then comes back to the active range with no start cell,
                    // which gives a full wrap-around search even when only one range exists.
                    for (int i = 0; i <= rangeCount; i++)
                    {
                        // Adding rangeCount keeps the dividend non-negative, because i never
                        // exceeds rangeCount. For example, with 3 ranges, active index 0 and
                        // direction Left, i = 1 gives (-1 + 0 + 3) % 3 = 2, the last range.
                        int rangeIndex = (i * rangeMovementMultiplier + activeCellRangeIndex + rangeCount) % rangeCount;
                        SpreadsheetCellRange range = ranges[rangeIndex];
                        // Only the first pass continues from the active cell; later passes give
                        // the in-range helpers no start cell.
                        SpreadsheetCell? startCell = i == 0 ? activeCell : (SpreadsheetCell?)null;
                        SpreadsheetCell? cell = null;
                        if (unlockedOnlyValue)
                        {
                            SpreadsheetCell? cellToUse = null;
                            // On later passes the search starts from the corner where the walk
                            // enters the range: upper-left when moving Right or Down, lower-right
                            // when moving Left or Up. On the first pass cellToUse stays null and
                            // startCell holds the active cell.
                            if (i != 0)
                            {
                                switch (direction)
                                {
                                    case Direction.Right:
                                    case Direction.Down:
                                        cellToUse = range.UpperLeft;
                                        break;

                                    case Direction.Left:
                                    case Direction.Up:
                                        cellToUse = range.LowerRight;
                                        break;
                                }
                            }

                            cell = GetAdjacentCell(cellToUse ?? startCell.Value, direction, SpreadsheetCellNavigationType.VisibleCells, true, range, i != 0);
                        }
                        else
                        {
                            // Without unlocked-only navigation, the four in-range helpers each
                            // step once from startCell within the current range and return null
                            // when that range has no further cell in that direction.
                            switch (direction)
                            {
                                case Direction.Up:
                                    cell = GetCellAboveInRange(range, startCell);
                                    break;
                                case Direction.Down:
                                    cell = GetCellBelowInRange(range, startCell);
                                    break;
                                case Direction.Left:
                                    cell = GetPreviousCellInRange(range, startCell);
                                    break;
                                case Direction.Right:
                                    cell = GetNextCellInRange(range, startCell);
                                    break;
                            }
                        }

                        // found result -> stop loop
                        if (cell != null)
                        {
                            // The first cell found wins. If no pass finds one, resultCell and
                            // cellRangeIndex keep the active cell and its range index.
                            resultCell = cell.Value;
                            cellRangeIndex = rangeIndex;
                            break;
                        }
                    }

                    // CanSelect can still reject the result. The view scrolls only when
                    // SetActiveCell reports that it moved the active cell.
                    if (this.CanSelect(resultCell))
                    {
                        if (selection.SetActiveCell(resultCell, cellRangeIndex))
                        {
                            this.EnsureIsInView(null, new SpreadsheetCellRange(resultCell.Row, resultCell.Column));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a change's type and, where relevant, its property name to ChangeActions flags, ORs
        /// them into _pendingChangeActions and queues a pending-notification invalidation. Several
        /// changes before processing therefore merge into one set of actions. Unlisted names add no
        /// flags but still queue the invalidation.
        /// </summary>
        internal void NotifySheetChange<TContext, TValue>(ref TContext context, ChangeInfo<TContext, TValue> change) where TContext : IChangeInfoContext
        {
            // While the manager is updating the scroll offsets itself, changes that
            // IsExcelOffsetChanged recognises are dropped, so they queue no actions.
            if (this.GetFlag(InternalFlags.IsUpdatingExcelScrollOffsets)
                && this.IsExcelOffsetChanged(change))
            {
                return;
            }

            ChangeActions actions = ChangeActions.None;
            switch (change.ChangeType)
            {
                case ExcelChangeAction.CellFormatting:
                case ExcelChangeAction.CellFormattingOption:
                case ExcelChangeAction.DataValidation:
                case ExcelChangeAction.WorksheetIgnoredError:
                    switch (change.Name)
                    {
                        case "Alignment":
                        case "FontBold":
                        case "FontColorInfo":
                        case "FontHeight":
                        case "FontItalic":
                        case "FontName":
                        case "FontStrikeout":
                        case "FontSuperscriptSubscriptStyle":
                        case "FontUnderlineStyle":
                        case "FormatString":
                        case "Indent":
                        case "Rotation":
                        case "ShrinkToFit":
                        case "Style":
                        case "VerticalAlignment":
                        case "WrapText":
                        case "FormatOptions":
                        case "SetFormatting":
                            // These properties can change how a cell's text is laid out or shown,
                            // so both the used range and the cached cell infos are invalidated.
                            actions |= ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                            break;
                        // Locked property does not affect fonts, so we can do just the required tasks
                        case "Locked":
                            actions |= ChangeActions.DirtyUsedRange;
                            break;
                        // these don't affect metrics or font, so we can do just the required tasks
                        case "BottomBorderColorInfo":
                        case "BottomBorderStyle":
                        case "DiagonalBorderColorInfo":
                        case "DiagonalBorders":
                        case "DiagonalBorderStyle":
                        case "Fill":
                        case "LeftBorderColorInfo":
                        case "LeftBorderStyle":
                        case "RightBorderColorInfo":
                        case "RightBorderStyle":
                        case "TopBorderColorInfo":
                        case "TopBorderStyle":
                            actions |= ChangeActions.DirtyUsedRange;
                            break;
                    }
                    break;
                case ExcelChangeAction.Hyperlink:
                    switch (change.Name)
                    {
                        // these don't affect metrics
                        case "OnVisited":
                            // Both hyperlink properties only clear the cached cell infos; the used
                            // range and the sizes stay as they are.
                            actions |= ChangeActions.ClearCellInfos;
                            break;
                        case "DisplayText":
                            actions |= ChangeActions.ClearCellInfos;
                            break;
                    }
                    break;
                case ExcelChangeAction.WorksheetRow:
                case ExcelChangeAction.WorksheetRowInsert:
                case ExcelChangeAction.WorksheetRowDelete:
                    // Row inserts, deletes and row-level changes can move cell content, so both
                    // the used range and the cached cell infos are invalidated.
                    actions |= ChangeActions.DirtyUsedRange |
                               ChangeActions.ClearCellInfos;
                    break;
                case ExcelChangeAction.Worksheet:
                    actions |= ChangeActions.DirtyUsedRange |
                               ChangeActions.ClearCellInfos;
                    break;
                case ExcelChangeAction.WorksheetColumn:
                    switch (change.Name)
                    {
                        // does not include CachedStringWidth since we don't deal with that in all cases
                        case "Width":
                        case "Hidden":
                            // Width and visibility changes redo the range sizes and cell infos but
                            // leave the used range alone; other column properties queue nothing.
                            actions |= ChangeActions.ClearCellInfos | ChangeActions.DirtyRangeSizes;
                            break;
                    }
                    break;
                case ExcelChangeAction.WorksheetRowOnly:
                    switch (change.Name)
                    {
                        case "Height":
                        case "Hidden":
                            actions |= ChangeActions.ClearCellInfos | ChangeActions.DirtyRangeSizes;
                            break;
                    }
                    break;
                case ExcelChangeAction.Workbook:
                    switch (change.Name)
                    {
                        case "DefaultColumnWidth":
                        case "DefaultRowHeight":
                        case "DefaultRowHidden":
                            // Workbook-wide size defaults affect every row or column that has no
                            // explicit size, so the range sizes are recomputed.
                            actions |= ChangeActions.ClearCellInfos | ChangeActions.DirtyRangeSizes;
                            break;
                        case "ImageBackground":
                            actions |= ChangeActions.DirtyLayout;
                            break;
                        case "IsProtected":
                            // IsProtected here and SelectionMode under WorksheetProtection share
                            // the pending action GetUnlockedCellSelectionModePendingAction
                            // returns, plus a header update.
                            actions |= this.GetUnlockedCellSelectionModePendingAction() | ChangeActions.HeaderSettings;
                            break;
                    }
                    break;
                case ExcelChangeAction.WorksheetDisplayOptions:
                    switch (change.Name)
                    {
                        case "Reset":
                            // A reset of the display options can change any of these settings, so
                            // it requests the widest set of actions in this group.
                            actions |= ChangeActions.DirtyUsedRange |
                                            ChangeActions.ClearCellInfos |
                                            ChangeActions.DirtyPaneSettings |
                                            ChangeActions.HeaderSettings |
                                            ChangeActions.UpdateCachedProperties;
                            break;
                        case "ShowGridlines":
                        case "GridlineColor":
                            // Update cached gridline pen. Screen needs to update anyways for color/show gridlines changes.                            
                            _gridlinePen = null;
                            actions |= ChangeActions.DirtyLayout;
                            break;
                        case "ShowRowAndColumnHeaders":
                        case "MagnificationInNormalView":
                            // these don't affect metrics or font, so we can do just the required tasks - also the grid is updated
                            actions |= ChangeActions.DirtyLayout |
                                            ChangeActions.HeaderSettings;
                            break;
                        case "ShowZeroValues":
                        case "ShowFormulasInCells":
                            actions |= ChangeActions.DirtyUsedRange |
                                            ChangeActions.ClearCellInfos |
                                            ChangeActions.UpdateCachedProperties;
                            break;
                        // Change options - which don't quite fit with SetPrimaryPaneIsActive or SplitRowsAndColumns.
                        case "FirstColumnInRightPane":
                        case "FirstRowInBottomPane":
                        case "FirstColumnInLeftPane":
                        case "FirstRowInTopPane":
                        case "FrozenColumns":
                        case "FrozenRows":
                        case "LeftPaneWidth":
                        case "TopPaneHeight":
                        case "PanesAreFrozen":
                            // Every frozen or split pane property only rebuilds the pane settings.
                            actions |= ChangeActions.DirtyPaneSettings;
                            break;
                    }
                    break;
                case ExcelChangeAction.WorksheetSheetSplitting:
                    switch (change.Name)
                    {
                        // don't affect metrics or font
                        case "ScrollBars":
                        case "ObjectDisplayStyle":
                            actions |= ChangeActions.DirtyLayout;
                            break;
                        case "Reset":
                            actions |= ChangeActions.DirtyLayout;
                            break;
                    }
                    break;
                case ExcelChangeAction.WorksheetZoomLevel:
                    actions |= ChangeActions.ZoomChanged;
                    break;
                case ExcelChangeAction.Style:
                    actions |= ChangeActions.StyleChanged;
                    break;
                case ExcelChangeAction.WorkbookFormatting:
                    switch (change.Name)
                    {
                        // culture can affect formatting which can affect metrics
                        // The other two can affect formatting, so we should clear caches
                        case "CellReferenceMode":
                            // CellReferenceMode only rebuilds the pane settings, while the
                            // culture, date system and precision clear the cached cell infos
                            // because the formatted text can change.
                            actions |= ChangeActions.DirtyPaneSettings;
                            break;
                        case "Culture":
                        case "DateSystem":
                        case "Precision":
                            actions |= ChangeActions.ClearCellInfos;
                            break;
                    }
                    break;

                case ExcelChangeAction.Conditional:
                case ExcelChangeAction.ConditionalDifferential:
                case ExcelChangeAction.ConditionalDifferentialBorder:
                case ExcelChangeAction.ConditionalDifferentialGradient:
                case ExcelChangeAction.ConditionalGradient:
                case ExcelChangeAction.ConditionalGroup:
                    actions |= ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                    break;
                case ExcelChangeAction.WorksheetPaneActive:
                    actions |= ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos | ChangeActions.DirtyPaneSettings | ChangeActions.DirtyActiveCell;
                    break;
                case ExcelChangeAction.WorksheetActive:
                case ExcelChangeAction.WorksheetPaneInsert:
                    actions |= ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos | ChangeActions.DirtyActiveCell;
                    break;
                case ExcelChangeAction.ShapeVisibility:
                    actions |= ChangeActions.RedrawShapes;
                    break;
                case ExcelChangeAction.MergedCell:
                case ExcelChangeAction.WorkbookNameCollection:
                case ExcelChangeAction.WorkbookNameCollectionChild:
                case ExcelChangeAction.WorksheetCondFmtExCollection:
                case ExcelChangeAction.WorksheetCondFmtExRule:
                case ExcelChangeAction.WorksheetConditionalFormattingCollection:
                case ExcelChangeAction.WorksheetSparkline:
                case ExcelChangeAction.WorksheetSparklineCollection:
                case ExcelChangeAction.WorksheetSparklineGroup:
                    actions |= ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                    break;
                case ExcelChangeAction.WorksheetAutoFilter:
                    actions |= ChangeActions.ClearCellInfos;
                    break;
                case ExcelChangeAction.WorksheetProtection:
                    switch (change.Name)
                    {
                        case "SelectionMode":
                            actions |= this.GetUnlockedCellSelectionModePendingAction() | ChangeActions.HeaderSettings;
                            break;
                    }
                    break;
            }

            // The invalidation is queued even when actions is None, as for an unlisted property
            // name.
            _pendingChangeActions |= actions;
            this.QueueInvalidation(InternalFlags.HasPendingChangeNotifications);
        }

        /// <summary>
        /// Drops the cached info for the changed cell, marks the used range for recheck and dirties
        /// the layout. All of this is skipped while the IsVerifyPaneInfo flag is set. A negative
        /// row or column skips only the cache removal.
        /// </summary>
        internal void OnCellValueChanged(int row, int column)
        {
            if (!this.GetFlag(InternalFlags.IsVerifyPaneInfo))
            {
                if (row >= 0 && column >= 0)
                {
                    _cachedCellInfos.Remove(new SpreadsheetCell(row, column));
                }

                SetFlag(InternalFlags.HadCellValueChanged, true);
                this.QueueInvalidation(InternalFlags.HasUsedRangeChanged);

                this.IsLayoutDirty = true;
            }
        }


        /// <summary>
        /// Re-initialises the maximum range address first, then queues every pane, range, size and
        /// active-cell invalidation and measures again at once with the previous available size.
        /// </summary>
        internal void OnCurrentFormatChanged()
        {
            InitializeMaxRangeAddress();
            this.QueueInvalidation(InternalFlags.HasPaneSettingsChanged |
                InternalFlags.HasUsedRangeChanged |
                InternalFlags.HasRangeSizesChanged |
                InternalFlags.HasActiveCellChanged |
                InternalFlags.HadCellValueChanged);

            this.IsLayoutDirty = true;

            Measure(this.PreviousAvailableSize);
        }

        /// <summary>
        /// With zoom set, it computes the new magnification as current - delta * 5, rounded away
        /// from zero and clamped to 10..400, and returns false. For example, 100 with delta 3 gives
        /// 85, and with delta -0.5 gives 102.5, which rounds to 103. Otherwise it scrolls the
        /// active pane's row region by delta rows and returns what ScrollItemsImpl returns.
        /// </summary>
        internal bool OnMouseWheel(double delta, bool zoom)
        {
            // scrolling up or down uses the pane independent of mouse position, just needs the worksheet
            if (zoom)
            {
                // zoom uses pixel delta
                int current = _worksheet.DisplayOptions.MagnificationInNormalView;
                int newMagnification = Math.Max(10, Math.Min(400, (int)MathUtilities.MidpointRoundingAwayFromZero(current - delta * 5d)));

                // apply zoom to all tabs
                foreach (var tab in _tabManager.SelectedTabs)
                {
                    // Every selected tab gets the same value, so grouped sheets zoom together.
                    tab.Worksheet.DisplayOptions.MagnificationInNormalView = newMagnification;
                }
            }
            else
            {
                // use row scroll region
                var scrollRegion = this.ActivePane != null ? this.ActivePane.RowScrollRegion : null;
                if (scrollRegion != null)
                {
                    // The target start index is the current start plus the rounded delta. The
                    // first unfrozen row, the workbook's row limit, the maximum range height and
                    // the row-position lookups are passed as the scroll bounds.
                    return this.ScrollItemsImpl(scrollRegion, (int)MathUtilities.MidpointRoundingAwayFromZero(scrollRegion.StartIndex + delta), _firstUnfrozenRowIndex, _worksheet.Workbook.MaxRowCount, _maxRangeSize.Height, _worksheet.GetRowPositionFromOffset, _worksheet.GetRowPosition);
                }
            }

            return false;
        }

        /// <summary>
        /// On a protected sheet whose selection mode is unlocked cells only, Enter steps to the
        /// adjacent visible cell and ignores the selection. Otherwise it cycles within the
        /// selection with unlocked-only filtering turned off, whatever the protection state.
        /// </summary>
        internal void PerformEnterKeyNavigation(Direction direction)
        {
            if (this._worksheet.IsProtected && this._worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.UnlockedCellsOnly)
            {
                // just move to the next cell in the direction, skipping hidden cells
                MoveToAdjacentCell(direction, SpreadsheetCellNavigationType.VisibleCells);
            }
            else
            {
                // changed to not include unlocked cells
                NextCellWithinSelection(direction, unlockedOnly: false);
            }
        }

        /// <summary>
        /// Does nothing unless a zoom to selection was requested earlier.
        /// </summary>
        internal void ProcessPendingZoomToSelection()
        {
            if (this.HasPendingZoomToSelection)
            {
                this.ZoomToSelection(true);
            }
        }

        /// <summary>
        /// The worksheet shrinks the address in place. When it reports no valid bounds, the input
        /// range is returned unchanged rather than an empty one.
        /// </summary>
        internal SpreadsheetCellRange ReduceRangeForIntersectingMergedCells(SpreadsheetCellRange range)
        {
            WorksheetRegionAddress regionAddress = range.ToWorksheetRegionAddress();
            _worksheet.ReduceRangeForIntersectingMergedCells(ref regionAddress);

            // Return the original range if we have no valid bounds to update
            if (!regionAddress.IsValid)
                return range;
            else
                return SpreadsheetUtilities.ToSheetCellRange(regionAddress);
        }

        /// <summary>
        /// Only the three caches are emptied; pending flags and settings stay as they are.
        /// </summary>
        internal void ReleaseResources()
        {
            _cachedCellInfos.Clear();
            _cachedMergedInfos.Clear();
            _renderCache.Clear();
        }

        /// <summary>
        /// When the selected tabs are protected, or their state is mixed and
        /// AreSelectedTabsProtected returns null, removal needs delete-hyperlink permission. A
        /// first pass fills the locked-edit-range state, and CanPerformProtectedAction then decides
        /// whether to skip, check again or go on to the actual removal.
        /// </summary>
        internal void RemoveHyperlinks(bool removeHyperlinkStyle, bool canPromptForPassword = true)
        {
            // Do not apply hyperlink action with merged cells.
            // If removing hyperlink style, perform the action anyway.
            // This is because with hyperlink style removed, we remove the range as well.
            if (!removeHyperlinkStyle && this.DoesSelectionIntersectMergedCells(true, true))
            {
                return;
            }

            bool? isWorksheetProtected = AreSelectedTabsProtected();
            if (isWorksheetProtected == true || isWorksheetProtected == null)
            {
                bool? canDeleteHyperlinks = GetSelectedTabProtectionState(WorksheetProtectionType.DeleteHyperlink);
                if (canDeleteHyperlinks != true || canDeleteHyperlinks == null)
                {
                    // Any permission answer other than true, including a mixed one, prompts the
                    // user and stops.
                    _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange));
                    return;
                }

                var operationState = new LockedEditRangeInfoForOperation();
                bool canEditAllSelectedRange;
                RemoveHyperlinks(removeHyperlinkStyle, true, out canEditAllSelectedRange, operationState, true);
                var operationResult = CanPerformProtectedAction(operationState, canEditAllSelectedRange, canPromptForPassword);
                switch (operationResult)
                {
                    case ProtectedActionResult.SkipOperation:
                        return;
                    case ProtectedActionResult.ReverifyProtection:
                        // Re-entering with canPromptForPassword false runs the whole protection
                        // check again without offering a password prompt a second time.
                        RemoveHyperlinks(removeHyperlinkStyle, false);
                        return;
                }
            }

            bool unused;
            // Reached when the tabs are unprotected or the protected action was allowed; this call
            // does the actual removal.
            RemoveHyperlinks(removeHyperlinkStyle, false, out unused);
        }

        /// <summary>
        /// Clears the requested split on the current worksheet only. Frozen panes lose their frozen
        /// row or column counts, and unfrozen splits lose their top pane height or left pane width;
        /// any split not requested stays.
        /// </summary>
        internal void RemoveSplit(bool removeRowSplit, bool removeColumnSplit)
        {
            var displayOptions = _worksheet.DisplayOptions;
            if (displayOptions.PanesAreFrozen)
            {
                if (removeRowSplit)
                {
                    displayOptions.FrozenPaneSettings.FrozenRows = 0;
                }

                if (removeColumnSplit)
                {
                    displayOptions.FrozenPaneSettings.FrozenColumns = 0;
                }
            }
            else
            {
                if (removeRowSplit)
                {
                    displayOptions.UnfrozenPaneSettings.TopPaneHeight = 0;
                }

                if (removeColumnSplit)
                {
                    displayOptions.UnfrozenPaneSettings.LeftPaneWidth = 0;
                }
            }
        }

        /// <summary>
        /// Despite its parameter name, it picks either the selected columns or all columns of the
        /// active pane's selection. It sets each column in those inclusive index ranges to its
        /// sheet's default width on every selected tab. A missing pane or an empty range list
        /// changes nothing.
        /// </summary>
        internal void ResetColumnWidths(bool onlySelectedRows)
        {
            SpreadsheetPane pane = this.ActivePane;
            SpreadsheetSelection selection = pane != null ? pane.Selection : null;
            if (selection != null)
            {
                IList<Synetors.Range<int>> ranges = onlySelectedRows ? selection.SelectedColumns : selection.AllColumns;
                if (ranges.Count > 0)
                {
                    // reset column sizes
                    foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
                    {
                        Worksheet sheet = tabInfo.Worksheet;
                        // Each tab uses its own default width, so grouped sheets with different
                        // defaults each reset to their own value.
                        int defaultWidth = sheet.DefaultColumnWidth;
                        WorksheetColumnCollection columns = sheet.Columns;
                        foreach (var range in ranges)
                        {
                            for (int i = range.Start; i <= range.End; i++)
                            {
                                columns[i].Width = defaultWidth;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks either the selected rows or all rows of the active pane's selection and resets
        /// their height on every selected tab. Only rows that GetItemsInRange returns for each
        /// inclusive range are changed.
        /// </summary>
        internal void ResetRowHeights(bool onlySelectedRows)
        {
            SpreadsheetPane pane = this.ActivePane;
            SpreadsheetSelection selection = pane != null ? pane.Selection : null;
            if (selection != null)
            {
                IList<Synetors.Range<int>> ranges = onlySelectedRows ? selection.SelectedRows : selection.AllRows;
                if (ranges.Count > 0)
                {
                    // reset row sizes
                    foreach (SpreadsheetTabInfo tabInfo in _tabManager.SelectedTabs)
                    {
                        Worksheet sheet = tabInfo.Worksheet;
                        // A sheet with a custom default row height gets that height; any other
                        // sheet's rows are assigned -1.
                        int defaultHeight = sheet.HasCustomDefaultRowHeight ? sheet.DefaultRowHeight : -1;
                        foreach (var range in ranges)
                        {
                            foreach (WorksheetRow row in sheet.Rows.GetItemsInRange(range.Start, range.End))
                            {
                                row.Height = defaultHeight;
                            }
                        }
                    }
                }
            }
        }
        #endregion // Internal
        #endregion // Methods
    }
}
