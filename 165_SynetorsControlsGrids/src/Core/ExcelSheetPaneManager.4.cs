/*
 * Handles keyboard, mouse and wheel navigation, scrolling, zooming and split removal for the
 * worksheet panes, and turns worksheet change notifications into deferred work. Each navigation
 * method picks a search range (the available range, the used range or the current selection) and
 * narrows it to visible, unlocked or selectable cells. It then either replaces the selection
 * through SetActiveCellAndSelection or moves within the active selection and brings the cell into
 * view. NotifySheetChange maps each change to ChangeActions flags, ORs them into
 * _pendingChangeActions and queues one invalidation, so the work runs later in one batch rather
 * than once per change. Column width, row height and zoom edits are applied to every selected tab,
 * not only the active worksheet.
 */
namespace Synetors.Controls.Grids.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Documents.Excel;
    using Synetors.Controls.Primitives;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region Internal

        /// <summary>
        /// Finds the first visible cell of the available range. When scrollableOnly is set and
        /// panes are frozen, the search starts just past the frozen rows and columns. With
        /// isSelection false the selection collapses to that cell. Otherwise the cell is merged
        /// into the active selection range, and the view scrolls only when
        /// MergeWithActiveSelectionRange returns true.
        /// </summary>
        internal void MoveToFirstCellInWorksheet(bool isSelection, bool scrollableOnly)
        {
            SpreadsheetCellRange range = GetAvailableRange();

            if (scrollableOnly && HasFrozenPanes)
            {
                // Both start at 0, so an axis whose first scroll region is not frozen keeps the
                // range's own start.
                int firstColumn = 0;
                int firstRow = 0;
                SpreadsheetColumnScrollRegion columnRegion = Columns.FirstOrDefault();
                SpreadsheetRowScrollRegion rowRegion = Rows.FirstOrDefault();

                if (columnRegion != null && columnRegion.IsFrozen)
                    firstColumn = columnRegion.EndIndex + 1;

                if (rowRegion != null && rowRegion.IsFrozen)
                    firstRow = rowRegion.EndIndex + 1;

                // The new start is clamped twice. Math.Min keeps it at or below the last row or
                // column, so the range is never inverted, and Math.Max keeps it at or above the
                // original first row or column. For example, frozen rows ending at index 2 give
                // firstRow 3; if the range covers only rows 0..1, Min(3,1)=1 and Max(1,0)=1.
                range = new SpreadsheetCellRange(
                    Math.Max(Math.Min(firstRow, range.LastRow), range.FirstRow),
                    Math.Max(Math.Min(firstColumn, range.LastColumn), range.FirstColumn),
                    range.LastRow,
                    range.LastColumn);
            }

            // A null result, meaning no visible cell in the range, leaves the selection and scroll
            // position unchanged.
            SpreadsheetCell? cell = this.GetFirstVisibleCell(range);

            if (cell != null)
            {
                if (!isSelection)
                {
                    SetActiveCellAndSelection(cell.Value, true);
                    return;
                }

                if (MergeWithActiveSelectionRange(cell.Value))
                    EnsureIsInView((SpreadsheetPane)null, cell.Value, true);
            }
        }

        /// <summary>
        /// Walks the used range forward (first) or backward (last) until it reaches a cell that
        /// IsUnlocked reports as unlocked, then makes that cell the only selection. If the walk
        /// runs off the range, nothing changes.
        /// </summary>
        internal void MoveToFirstLastUnlockedCell(bool first)
        {
            // Runs before _actualUsedRangeAddress is read, so the search bounds reflect the
            // current contents.
            VerifyUsedRange();

            // The last row and column are each one past the used address, so the search also
            // covers one extra row and one extra column beyond the used area.
            SpreadsheetCellRange range = new SpreadsheetCellRange(
                _actualUsedRangeAddress.FirstRow,
                _actualUsedRangeAddress.FirstColumn,
                _actualUsedRangeAddress.LastRow + 1,
                _actualUsedRangeAddress.LastColumn + 1);

            SpreadsheetCell? cell = first ? this.GetFirstVisibleCell(range) : GetLastVisibleCell(range);

            if (cell != null)
            {
                // The loop ends either on an unlocked cell or when the Next/Previous range walk
                // returns null at the end of the range.
                while (cell != null && !this.IsUnlocked(cell.Value.Row, cell.Value.Column))
                    cell = first ? GetNextCellInRange(range, cell) : GetPreviousCellInRange(range, cell);

                if (cell != null)
                    SetActiveCellAndSelection(cell.Value, true);
            }
        }

        /// <summary>
        /// Moves the active cell to the first or last visible cell of the active selection range
        /// without changing the selected ranges. The active range index is kept, and no scrolling
        /// is done because the candidate already lies in the pane's visible range.
        /// </summary>
        internal void MoveToFirstLastVisibleCellInSelection(bool first)
        {
            SpreadsheetCellRange visibleRange = ActivePane.VisibleRange;
            SpreadsheetSelection selection = ActivePane.Selection;
            SpreadsheetCellRange activeRange = selection.GetActiveCellRange();

            // Only the on-screen part of the active range is searched. If the active range is
            // entirely scrolled out of view, the intersection is empty and nothing changes.
            activeRange = visibleRange.Intersect(activeRange);

            if (!activeRange.IsEmpty)
            {
                SpreadsheetCell? cell = first ? this.GetFirstVisibleCell(activeRange) : GetLastVisibleCell(activeRange);

                if (cell != null && CanSelect(cell.Value))
                    selection.SetActiveCell(cell.Value, selection.ActiveCellRangeIndex);
            }
        }

        /// <summary>
        /// Targets the last visible cell of the used range. It then expands that cell to the range
        /// GetCellRange reports for it and uses that range's first visible cell, so a multi-cell
        /// range is entered at its upper-left visible cell. The isSelection branching matches
        /// MoveToFirstCellInWorksheet.
        /// </summary>
        internal void MoveToLastUsedCell(bool isSelection)
        {
            SpreadsheetCellRange usedRange = GetUsedRange(false, 1, 1);
            SpreadsheetCell? cell = GetLastVisibleCell(usedRange);

            if (cell != null)
            {
                // Expands the found cell to the whole range GetCellRange reports for it.
                SpreadsheetCellRange cellRange = this.GetCellRange(cell.Value.Row, cell.Value.Column);
                cell = this.GetFirstVisibleCell(cellRange);

                if (!isSelection)
                {
                    SetActiveCellAndSelection(cell.Value, true);
                    return;
                }

                if (MergeWithActiveSelectionRange(cell.Value))
                    EnsureIsInView((SpreadsheetPane)null, cell.Value, true);
            }
        }

        /// <summary>
        /// Jumps to the last visible used column while keeping the active cell's row. With
        /// isSelection, the active selection range is replaced by one stretched to the right from
        /// the active cell to the target.
        /// </summary>
        internal void MoveToLastUsedCellInRow(bool isSelection)
        {
            SpreadsheetCellRange usedRange = GetUsedRange(false, 1, 1);
            int? lastColumn = GetLastVisibleColumn(usedRange.FirstColumn, usedRange.LastColumn);
            SpreadsheetPane pane = ActivePane;

            if (lastColumn != null && pane != null)
            {
                SpreadsheetSelection selection = pane.Selection;
                SpreadsheetCell activeCell = selection.ActiveCell;
                SpreadsheetCellRange cellRange = this.GetCellRange(activeCell.Row, lastColumn.Value);
                // The row is taken from the first visible row of the range GetCellRange reports at
                // (active row, last column). If no row there is visible, the active cell's row is
                // used.
                int? firstRow = GetFirstVisibleRow(cellRange.FirstRow, cellRange.LastRow, _worksheet);
                SpreadsheetCell targetCell = new SpreadsheetCell(firstRow ?? activeCell.Row, lastColumn.Value);

                if (!isSelection)
                {
                    SetActiveCellAndSelection(targetCell, true);
                    return;
                }

                ReplaceActiveSelectionRangeInDirection(Direction.Right, activeCell, selection.GetActiveCellRange(), targetCell);
            }
        }

        /// <summary>
        /// Only applies to unfrozen splits. It returns true when a split exists on the requested
        /// axis, there are at least two scroll regions, and the last item of the first region is
        /// only partly cut off. Both half-pixel thresholds ignore sub-pixel differences. For
        /// example, a 20 px last row with 8 px out of view gives true. With 20 px out of view (the
        /// whole row) or 0.3 px out of view it gives false.
        /// </summary>
        internal bool NeedsSnapSplit(bool rowSplit)
        {
            if (!HasFrozenPanes)
            {
                UnfrozenPaneSettings settings = _worksheet.DisplayOptions.UnfrozenPaneSettings;
                int splitExtent = rowSplit ? settings.TopPaneHeight : settings.LeftPaneWidth;
                IList<SpreadsheetScrollRegion> regions = rowSplit ? RowItems : ColumnItems;

                if (splitExtent > 0 && regions.Count > 1)
                {
                    SpreadsheetScrollRegion firstRegion = regions[0];
                    double outOfViewExtent = firstRegion.EndIndexOutOfViewExtent;

                    // The Count check also guards the Last() call below against an empty position
                    // list.
                    if (outOfViewExtent < 0.5 || firstRegion.ItemPositions.Count == 0)
                        return false;

                    WorksheetItemPosition lastPosition = firstRegion.ItemPositions.Last();
                    double lastExtent = rowSplit
                        ? GetPixelsFromRowItemPosUnits(lastPosition.Extent)
                        : GetPixelsFromColumnItemPosUnits(lastPosition.Extent);

                    if (Math.Abs(lastExtent - outOfViewExtent) < 0.5)
                        return false;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the active cell for Enter/Tab-style navigation. If the selection is just the
        /// active cell's own range, the active cell steps out of that range and the selection
        /// collapses to the new cell. Otherwise the active cell cycles through the selected ranges
        /// while the selection itself is kept.
        /// </summary>
        internal void NextCellWithinSelection(Direction direction, bool? unlockedOnly = null)
        {
            SpreadsheetSelection selection = ActivePane.Selection;
            if (selection != null)
            {
                IList<SpreadsheetCellRange> cellRanges = selection.CellRanges;
                selection.Verify();

                SpreadsheetCell activeCell = selection.ActiveCell;
                SpreadsheetCellRange activeCellRange = GetCellRange(activeCell.Row, activeCell.Column);
                SpreadsheetCell nextCell = activeCell;
                int activeRangeIndex = selection.ActiveCellRangeIndex;

                // A null unlockedOnly falls back to whether the worksheet is protected. An
                // explicit value overrides that.
                bool useUnlockedNavigation = unlockedOnly == null ? _worksheet.IsProtected : unlockedOnly.Value;
                // True when the only selected range lies within the active cell's range, for
                // example a single selected cell.
                if (cellRanges.Count == 1 && activeCellRange.Contains(cellRanges[0]))
                {
                    SpreadsheetCell? candidate;
                    if (useUnlockedNavigation)
                    {
                        candidate = GetAdjacentCell(activeCell, direction, SpreadsheetCellNavigationType.VisibleCells, true, null, false);
                        nextCell = candidate == null ? activeCell : candidate.Value;
                    }
                    else
                    {
                        // The step starts from the far edge of the active cell's range in the
                        // direction of travel, so a multi-cell active range is stepped over rather
                        // than into. For example, with columns 2..4 and Right, the step starts
                        // from column 4.
                        int row = activeCell.Row;
                        int column = activeCell.Column;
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

                        // When there is no cell in that direction, the active cell stays where it
                        // is, but the selection is still reset to it.
                        candidate = GetCellInDirection(row, column, direction, null, false, false);
                        nextCell = candidate == null ? activeCell : candidate.Value;
                    }

                    SetActiveCellAndSelection(nextCell, false, new SpreadsheetCellRange(nextCell.Row, nextCell.Column));
                    return;
                }

                // The search starts in the active range and moves through the ranges forward
                // (Right/Down) or backward (Left/Up), wrapping around.
                int startRangeIndex = selection.ActiveCellRangeIndex;
                int count = cellRanges.Count;
                int step = (direction == Direction.Left || direction == Direction.Up) ? -1 : 1;
                // The loop runs count + 1 times, so the starting range is visited again at the
                // end. On that second visit it is searched from its edge rather than from the
                // active cell, which lets the walk wrap inside a single range.
                for (int index = 0; index <= count; ++index)
                {
                    // Adding count before the modulo keeps the index non-negative when stepping
                    // backward. For example, with count 3, start 1 and step -1, indices 0..3 give
                    // ranges 1, 0, 2, 1.
                    int rangeIndex = ((index * step) + startRangeIndex + count) % count;
                    SpreadsheetCellRange range = cellRanges[rangeIndex];
                    SpreadsheetCell? startCell = null;
                    // Only the first visit starts from the active cell. Later ranges start from
                    // null in the plain walk, or from a corner in unlocked mode.
                    if (index == 0)
                        startCell = activeCell;

                    SpreadsheetCell? nextCellInRange = null;
                    if (useUnlockedNavigation)
                    {
                        if (index != 0)
                        {
                            switch (direction)
                            {
                                case Direction.Up:
                                case Direction.Left:
                                    // Backward directions start from the lower-right corner and
                                    // forward directions from the upper-left, so each new range is
                                    // entered at the end the travel direction reaches first.
                                    startCell = range.LowerRight;
                                    break;
                                case Direction.Right:
                                case Direction.Down:
                                    startCell = range.UpperLeft;
                                    break;
                            }
                        }

                        // The search is confined to the current range, and the last argument is
                        // true for every range after the first.
                        nextCellInRange = GetAdjacentCell(startCell.Value, direction, SpreadsheetCellNavigationType.VisibleCells, true, range, index != 0);
                    }
                    else
                    {
                        switch (direction)
                        {
                            case Direction.Up:
                                nextCellInRange = GetCellAboveInRange(range, startCell);
                                break;

                            case Direction.Down:
                                nextCellInRange = GetCellBelowInRange(range, startCell);
                                break;

                            case Direction.Left:
                                nextCellInRange = GetPreviousCellInRange(range, startCell);
                                break;

                            case Direction.Right:
                                nextCellInRange = GetNextCellInRange(range, startCell);
                                break;
                        }
                    }

                    // The first range that yields a cell wins. If none does, nextCell remains the
                    // active cell and the range index is unchanged.
                    if (nextCellInRange != null)
                    {
                        nextCell = nextCellInRange.Value;
                        activeRangeIndex = rangeIndex;
                        break;
                    }
                }

                // Scrolls only when the cell is selectable and the selection accepts the new
                // active cell.
                if (CanSelect(nextCell) && selection.SetActiveCell(nextCell, activeRangeIndex))
                    EnsureIsInView((SpreadsheetPane)null, new SpreadsheetCellRange(nextCell.Row, nextCell.Column), true);
            }
        }

        /// <summary>
        /// Records which kinds of refresh a worksheet change needs. Flags from several changes are
        /// ORed together and processed later through the queued HasPendingChangeNotifications
        /// invalidation.
        /// </summary>
        internal void NotifySheetChange<TContext, TValue>(TContext context, ChangeInfo<TContext, TValue> change)
            where TContext : IChangeInfoContext
        {
            // Offset changes that arrive while IsUpdatingExcelScrollOffsets is set are dropped
            // entirely, and no invalidation is queued for them.
            if (GetFlag(InternalFlags.IsUpdatingExcelScrollOffsets) && IsExcelOffsetChanged(change))
                return;

            ChangeActions actions = ChangeActions.None;
            string name;

            // Property names are checked only for some change types. An unmatched type or name
            // leaves actions as None.
            switch (change.ChangeType)
            {
                case (ExcelChangeAction)4:
                case (ExcelChangeAction)23:
                case (ExcelChangeAction)56:
                case (ExcelChangeAction)73:
                    name = change.Name;
                    switch (name)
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
                            // These formatting properties clear the cached cell infos as well as
                            // dirtying the used range. "Locked" and the border and fill properties
                            // below dirty only the used range.
                            actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                            break;
                        case "Locked":
                            actions = ChangeActions.DirtyUsedRange;
                            break;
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
                            actions = ChangeActions.DirtyUsedRange;
                            break;
                    }
                    break;

                case (ExcelChangeAction)42:
                    name = change.Name;
                    if (name == "OnVisited" || name == "DisplayText")
                        actions = ChangeActions.ClearCellInfos;
                    break;

                case (ExcelChangeAction)12:
                case (ExcelChangeAction)43:
                case (ExcelChangeAction)44:
                    actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                    break;

                case (ExcelChangeAction)5:
                    actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                    break;

                case (ExcelChangeAction)22:
                    name = change.Name;
                    if (name == "Width" || name == "Hidden")
                        actions = ChangeActions.ClearCellInfos | ChangeActions.DirtyRangeSizes;
                    break;

                case (ExcelChangeAction)55:
                    name = change.Name;
                    if (name == "Height" || name == "Hidden")
                        actions = ChangeActions.ClearCellInfos | ChangeActions.DirtyRangeSizes;
                    break;

                case (ExcelChangeAction)78:
                    name = change.Name;
                    switch (name)
                    {
                        case "DefaultColumnWidth":
                        case "DefaultRowHeight":
                        case "DefaultRowHidden":
                            actions = ChangeActions.ClearCellInfos | ChangeActions.DirtyRangeSizes;
                            break;
                        case "ImageBackground":
                            actions = ChangeActions.DirtyLayout;
                            break;
                        case "IsProtected":
                            // A protection change and a SelectionMode change both get their action
                            // from GetUnlockedCellSelectionModePendingAction, plus a header
                            // settings refresh.
                            actions = GetUnlockedCellSelectionModePendingAction() | ChangeActions.HeaderSettings;
                            break;
                        case "ValidationInputMessagePosition":
                            actions = ChangeActions.UpdateCachedProperties;
                            break;
                    }
                    break;

                case (ExcelChangeAction)30:
                    name = change.Name;
                    switch (name)
                    {
                        case "Reset":
                            actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos | ChangeActions.DirtyPaneSettings | ChangeActions.HeaderSettings | ChangeActions.UpdateCachedProperties;
                            break;
                        case "ShowGridlines":
                        case "GridlineColor":
                            // Clearing _gridlinePen stops the cached pen from being reused with
                            // the old visibility or color.
                            _gridlinePen = null;
                            actions = ChangeActions.DirtyLayout;
                            break;
                        case "ShowRowAndColumnHeaders":
                        case "MagnificationInNormalView":
                            actions = ChangeActions.DirtyLayout | ChangeActions.HeaderSettings;
                            break;
                        case "ShowZeroValues":
                        case "ShowFormulasInCells":
                            actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos | ChangeActions.UpdateCachedProperties;
                            break;
                        case "FirstColumnInRightPane":
                        case "FirstRowInBottomPane":
                        case "FirstColumnInLeftPane":
                        case "FirstRowInTopPane":
                        case "FrozenColumns":
                        case "FrozenRows":
                        case "LeftPaneWidth":
                        case "TopPaneHeight":
                        case "PanesAreFrozen":
                            actions = ChangeActions.DirtyPaneSettings;
                            break;
                    }
                    break;

                case (ExcelChangeAction)74:
                    name = change.Name;
                    switch (name)
                    {
                        case "ScrollBars":
                        case "ObjectDisplayStyle":
                            actions = ChangeActions.DirtyLayout;
                            break;
                        case "Reset":
                            actions = ChangeActions.DirtyLayout;
                            break;
                    }
                    break;

                case (ExcelChangeAction)87:
                    actions = ChangeActions.ZoomChanged;
                    break;

                case (ExcelChangeAction)77:
                    actions = ChangeActions.StyleChanged;
                    break;

                case (ExcelChangeAction)75:
                    name = change.Name;
                    switch (name)
                    {
                        case "CellReferenceMode":
                            actions = ChangeActions.DirtyPaneSettings;
                            break;
                        case "Culture":
                        case "DateSystem":
                        case "Precision":
                            actions = ChangeActions.ClearCellInfos;
                            break;
                    }
                    break;

                case (ExcelChangeAction)81:
                case (ExcelChangeAction)82:
                case (ExcelChangeAction)83:
                case (ExcelChangeAction)84:
                case (ExcelChangeAction)85:
                case (ExcelChangeAction)86:
                    actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                    break;

                case (ExcelChangeAction)45:
                    // This is the only case that combines pane settings with an active cell
                    // refresh.
                    actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos | ChangeActions.DirtyPaneSettings | ChangeActions.DirtyActiveCell;
                    break;

                case (ExcelChangeAction)14:
                case (ExcelChangeAction)46:
                    actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos | ChangeActions.DirtyActiveCell;
                    break;

                case (ExcelChangeAction)57:
                    actions = ChangeActions.RedrawShapes;
                    break;

                case (ExcelChangeAction)17:
                case (ExcelChangeAction)21:
                case (ExcelChangeAction)58:
                case (ExcelChangeAction)59:
                case (ExcelChangeAction)61:
                case (ExcelChangeAction)63:
                case (ExcelChangeAction)64:
                case (ExcelChangeAction)65:
                case (ExcelChangeAction)66:
                case (ExcelChangeAction)67:
                case (ExcelChangeAction)72:
                    actions = ChangeActions.DirtyUsedRange | ChangeActions.ClearCellInfos;
                    break;

                case (ExcelChangeAction)60:
                    actions = ChangeActions.ClearCellInfos;
                    break;

                case (ExcelChangeAction)91:
                    name = change.Name;
                    if (name == "SelectionMode")
                        actions = GetUnlockedCellSelectionModePendingAction() | ChangeActions.HeaderSettings;
                    break;

                case (ExcelChangeAction)8:
                case (ExcelChangeAction)26:
                case (ExcelChangeAction)27:
                case (ExcelChangeAction)28:
                    actions = ChangeActions.ValidationRulesChanged;
                    break;
            }

            // The |= merges with actions still pending from earlier changes, so no earlier request
            // is lost.
            _pendingChangeActions |= actions;
            // The invalidation is queued even when actions is None.
            QueueInvalidation(InternalFlags.HasPendingChangeNotifications);
        }

        /// <summary>
        /// Ignored while IsVerifyPaneInfo is set. A negative row or column skips the cache removal
        /// but still marks the used range and layout as dirty.
        /// </summary>
        internal void OnCellValueChanged(int row, int column)
        {
            if (!GetFlag(InternalFlags.IsVerifyPaneInfo))
            {
                if (row >= 0 && column >= 0)
                    _cachedCellInfos.Remove(new SpreadsheetCell(row, column));

                SetFlag(InternalFlags.HadCellValueChanged, true);
                QueueInvalidation(InternalFlags.HasUsedRangeChanged);
                IsLayoutDirty = true;
            }
        }

        /// <summary>
        /// InitializeMaxRangeAddress runs first so that the invalidations and the synchronous
        /// Measure, which reuses the last available size, see the new limits.
        /// </summary>
        internal void OnCurrentFormatChanged()
        {
            InitializeMaxRangeAddress();
            QueueInvalidation(InternalFlags.HasPaneSettingsChanged | InternalFlags.HasUsedRangeChanged | InternalFlags.HasRangeSizesChanged | InternalFlags.HasActiveCellChanged | InternalFlags.HadCellValueChanged);
            IsLayoutDirty = true;
            Measure(PreviousAvailableSize);
        }

        /// <summary>
        /// With zoom, the new magnification is the current one minus delta × 5, rounded away from
        /// zero and clamped to 10..400. For example, 100 with delta 2 gives 90, and delta -3 gives
        /// 115. The zoom path always returns false. Otherwise the active pane's rows scroll to
        /// StartIndex + delta, rounded, and ScrollItemsImpl's result is returned.
        /// </summary>
        internal bool OnMouseWheel(double delta, bool zoom)
        {
            if (zoom)
            {
                int magnification = _worksheet.DisplayOptions.MagnificationInNormalView;
                int newMagnification = Math.Max(10, Math.Min(400, (int)MathUtilities.MidpointRoundingAwayFromZero(magnification - delta * 5d)));

                // Every selected tab gets the same magnification, not only the active worksheet.
                foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
                    tab.Worksheet.DisplayOptions.MagnificationInNormalView = newMagnification;
            }
            else
            {
                SpreadsheetRowScrollRegion rowRegion = ActivePane != null ? ActivePane.RowScrollRegion : null;

                if (rowRegion != null)
                {
                    // The target index is rounded away from zero, so a start of 10 with delta 2.5
                    // targets row 13.
                    return ScrollItemsImpl(
                        rowRegion,
                        (int)MathUtilities.MidpointRoundingAwayFromZero(rowRegion.StartIndex + delta),
                        _firstUnfrozenRowIndex,
                        _worksheet.Workbook.MaxRowCount,
                        _maxRangeSize.Height,
                        new Func<long, WorksheetItemPosition>(_worksheet.GetRowPositionFromOffset),
                        new Func<int, WorksheetItemPosition>(_worksheet.GetRowPosition));
                }
            }

            return false;
        }

        /// <summary>
        /// On a protected sheet that allows selecting only unlocked cells, Enter moves to the
        /// adjacent visible cell and ignores the selection. Otherwise it cycles within the
        /// selection with unlockedOnly forced to false, overriding the protection default in
        /// NextCellWithinSelection.
        /// </summary>
        internal void PerformEnterKeyNavigation(Direction direction)
        {
            if (_worksheet.IsProtected && _worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.UnlockedCells)
            {
                MoveToAdjacentCell(direction, SpreadsheetCellNavigationType.VisibleCells, false);
                return;
            }

            NextCellWithinSelection(direction, false);
        }

        internal void ProcessPendingZoomToSelection()
        {
            if (HasPendingZoomToSelection)
                ZoomToSelection(true);
        }

        /// <summary>
        /// The range is converted to a worksheet address, reduced by the worksheet with respect to
        /// intersecting merged cells, and converted back. If the reduced address is invalid, the
        /// original range is returned unchanged.
        /// </summary>
        internal SpreadsheetCellRange ReduceRangeForIntersectingMergedCells(SpreadsheetCellRange range)
        {
            WorksheetRegionAddress address = SpreadsheetUtilities.ToWorksheetRegionAddress(range);
            _worksheet.ReduceRangeForIntersectingMergedCells(ref address);

            if (!address.IsValid)
                return range;

            return SpreadsheetUtilities.ToSheetCellRange(address);
        }

        /// <summary>
        /// Empties the cell info cache, the merged info cache and the shared render cache.
        /// </summary>
        internal void ReleaseResources()
        {
            _cachedCellInfos.Clear();
            _cachedMergedInfos.Clear();
            OwnerState.RenderCache.Clear();
        }

        /// <summary>
        /// Unless removeHyperlinkStyle is set, the method does nothing when the selection
        /// intersects merged cells. On protected tabs it first makes a trial pass that only
        /// collects lock information, then CanPerformProtectedAction decides whether to skip,
        /// restart or go ahead with the real pass.
        /// </summary>
        internal void RemoveHyperlinks(bool removeHyperlinkStyle, bool canPromptForPassword = true)
        {
            if (!removeHyperlinkStyle && DoesSelectionIntersectMergedCells(true, true, null))
                return;

            bool hasLockedCells;
            bool? isProtected = AreSelectedTabsProtected();

            // A null result takes the protected path, just as true does. Only a definite false
            // skips the checks.
            if (isProtected != false)
            {
                bool? isAllowed = GetSelectedTabProtectionState((WorksheetProtectionType)128);

                // Anything other than an explicit true shows the invalid protected change prompt
                // and cancels.
                if (isAllowed != true)
                {
                    _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                    return;
                }

                LockedEditRangeInfoForOperation lockedEditRangeInfo = new LockedEditRangeInfoForOperation();
                bool hasLockedCellsInSelection;
                // Trial pass: the true argument and the collected LockedEditRangeInfoForOperation
                // feed the protection decision below.
                this.RemoveHyperlinks(removeHyperlinkStyle, true, out hasLockedCellsInSelection, lockedEditRangeInfo, true);

                switch (CanPerformProtectedAction(lockedEditRangeInfo, hasLockedCellsInSelection, canPromptForPassword))
                {
                    case ProtectedActionResult.SkipOperation:
                        return;
                    case ProtectedActionResult.ReverifyProtection:
                        // The method restarts with password prompting turned off, so the repeated
                        // checks cannot prompt again.
                        this.RemoveHyperlinks(removeHyperlinkStyle, false);
                        return;
                }
            }

            // The real removal, reached when the sheet is unprotected or the protected action was
            // allowed.
            this.RemoveHyperlinks(removeHyperlinkStyle, false, out hasLockedCells, null, false);
        }

        /// <summary>
        /// Only writes display options. Frozen panes are removed by zeroing the frozen row or
        /// column counts, and unfrozen splits by zeroing the pane size. These property names are
        /// among those NotifySheetChange maps to DirtyPaneSettings.
        /// </summary>
        internal void RemoveSplit(bool removeRowSplit, bool removeColumnSplit)
        {
            WorksheetDisplayOptions displayOptions = _worksheet.DisplayOptions;

            if (displayOptions.PanesAreFrozen)
            {
                if (removeRowSplit)
                    displayOptions.FrozenPaneSettings.FrozenRows = 0;

                if (removeColumnSplit)
                    displayOptions.FrozenPaneSettings.FrozenColumns = 0;
            }
            else
            {
                if (removeRowSplit)
                    displayOptions.UnfrozenPaneSettings.TopPaneHeight = 0;

                if (removeColumnSplit)
                    displayOptions.UnfrozenPaneSettings.LeftPaneWidth = 0;
            }
        }

        /// <summary>
        /// Sets each column in the chosen ranges to its worksheet's DefaultColumnWidth, for every
        /// selected tab. The flag chooses between the selection's SelectedColumns and AllColumns.
        /// Range bounds are inclusive at both ends.
        /// </summary>
        internal void ResetColumnWidths(bool onlySelectedRows)
        {
            SpreadsheetPane pane = ActivePane;
            SpreadsheetSelection selection = pane != null ? pane.Selection : null;

            if (selection != null)
            {
                IList<Range<int>> columnRanges = onlySelectedRows ? selection.SelectedColumns : selection.AllColumns;

                if (columnRanges.Count > 0)
                {
                    foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
                    {
                        Worksheet worksheet = tab.Worksheet;
                        int defaultWidth = worksheet.DefaultColumnWidth;
                        WorksheetColumnCollection columns = worksheet.Columns;

                        foreach (Range<int> columnRange in columnRanges)
                        {
                            for (int column = columnRange.Start; column <= columnRange.End; column++)
                                columns[column].Width = defaultWidth;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every selected tab, sets the chosen rows to the worksheet's custom default height,
        /// or to -1 when no custom default exists. The flag chooses between SelectedRows and
        /// AllRows.
        /// </summary>
        internal void ResetRowHeights(bool onlySelectedRows)
        {
            SpreadsheetPane pane = ActivePane;
            SpreadsheetSelection selection = pane != null ? pane.Selection : null;

            if (selection != null)
            {
                IList<Range<int>> rowRanges = onlySelectedRows ? selection.SelectedRows : selection.AllRows;

                if (rowRanges.Count > 0)
                {
                    foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
                    {
                        Worksheet worksheet = tab.Worksheet;
                        int height = worksheet.HasCustomDefaultRowHeight ? worksheet.DefaultRowHeight : -1;

                        foreach (Range<int> rowRange in rowRanges)
                        {
                            // Only the rows returned by GetItemsInRange are touched, not every
                            // index from Start to End.
                            foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(rowRange.Start, rowRange.End))
                                row.Height = height;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the active pane by one small step along the axis matching the direction,
        /// starting from the region's current offset. Nothing happens when there is no active pane.
        /// </summary>
        internal void ScrollItem(Direction direction)
        {
            SpreadsheetPane pane = ActivePane;

            if (pane != null)
            {
                switch (direction)
                {
                    case Direction.Up:
                        ScrollRows(pane.RowScrollRegion, ScrollInfoAmount.SmallDecrement, pane.RowScrollRegion.ScrollInfo.Offset);
                        break;
                    case Direction.Down:
                        ScrollRows(pane.RowScrollRegion, ScrollInfoAmount.SmallIncrement, pane.RowScrollRegion.ScrollInfo.Offset);
                        break;
                    case Direction.Left:
                        ScrollColumns(pane.ColumnScrollRegion, ScrollInfoAmount.SmallDecrement, pane.ColumnScrollRegion.ScrollInfo.Offset);
                        break;
                    case Direction.Right:
                        ScrollColumns(pane.ColumnScrollRegion, ScrollInfoAmount.SmallIncrement, pane.ColumnScrollRegion.ScrollInfo.Offset);
                        break;
                }
            }
        }

        #endregion // Internal

        #endregion // Methods
    }
}
