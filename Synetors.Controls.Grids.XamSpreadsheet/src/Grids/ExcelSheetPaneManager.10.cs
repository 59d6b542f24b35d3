using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors;
using Synetors.Documents.Excel;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using System.Windows.Automation;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Class that manages the Excel sheet and the <see cref="XamSpreadsheet"/> panes.
    /// </summary>
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region Private Methods

        #region InitializeRowsAndColumns

        /// <summary>
        /// Rebuilds the row and column scroll regions and the panes from the worksheet's pane
        /// settings. Existing objects are reused so item containers are not recreated. There is at
        /// most a 2x2 grid of panes, and the last region in each direction fills the remaining
        /// space.
        /// </summary>
        private void InitializeRowsAndColumns()
        {
            this.SetFlag(InternalFlags.HasPaneSettingsChanged, false);
            this.SetFlag(InternalFlags.HasHeaderPropertiesChanged, false);
            this.SetFlag(InternalFlags.VerifyActiveCellPane, true);

            Worksheet sheet = this._worksheet;
            Workbook wb = sheet.Workbook;
            WorksheetDisplayOptions opt = sheet.DisplayOptions;

            #region Get PaneSettings

            bool frozenPanes = opt.PanesAreFrozen;

            var frozenPanSettings = opt.FrozenPaneSettings;
            var unfrozenPaneSettings = opt.UnfrozenPaneSettings;

            // Frozen and unfrozen settings are stored separately. Only the one in effect decides
            // the split counts and the bottom/right start index, while the top/left start always
            // comes from the unfrozen settings.
            var paneSettings = frozenPanes ? (PaneSettingsBase)frozenPanSettings : unfrozenPaneSettings;

            int rowCount = paneSettings.HasHorizontalSplit ? 2 : 1;
            int colCount = paneSettings.HasVerticalSplit ? 2 : 1;

            #endregion //Get PaneSettings

            var activePane = this.ActivePane;
            var showHeaders = opt.ShowRowAndColumnHeaders;
            var maxRowIndex = _worksheet.Rows.MaxCount - 1;
            var maxColIndex = _worksheet.Columns.MaxCount - 1;

            #region Init Rows and Columns

            var rows = this.RowsSource;
            var cols = this.ColumnsSource;
            var panes = this.PanesSource;

            // Start notification update
            rows.BeginUpdate();
            cols.BeginUpdate();
            panes.BeginUpdate();

            // Magnification is a percentage, so a value of 150 gives a ZoomLevel of 1.5.
            this.ZoomLevel = (double)opt.MagnificationInNormalView / 100d;

            bool useA1Names = wb.CellReferenceMode == CellReferenceMode.A1;

            this._normalStyleFont = this._normalStyleFont.Create(wb.Styles.NormalStyle.StyleFormatInternal);

            var selectionMode = this.GetResolvedCellSelectionMode();

            try
            {
                // reuse UIElements if we can (to avoid item containers being recreated when the row/column count changes)

                #region Rows

                var oldRows = new Queue<SpreadsheetRowScrollRegion>(rows);
                // The old regions are queued first so the loop below can hand them out again in
                // their previous order.
                rows.Clear();

                for (var r = 0; r < rowCount; r++)
                {
                    var newRow = oldRows.Count > 0 ? oldRows.Dequeue() : new SpreadsheetRowScrollRegion();

                    newRow.ScrollInfo.ScrollCallback = this.ScrollRows;
                    newRow.ScrollInfo.VerifyRangeCallback = this.VerifyRowScrollRange;
                    newRow.ConvertItemUnitsToPixels = this.GetPixelsFromRowItemPosUnits;
                    newRow.ConvertPixelsToItemUnits = this.GetItemPosUnitFromRowPixels;
                    newRow.GetItemPosition = sheet.GetRowPosition;
                    newRow.GetItemPositionFromOffset = sheet.GetRowPositionFromOffset;
                    newRow.GetVisibleItemPositions = this.GetVisibleRows;
                    newRow.SetItemExtent = this.ResizeRow;
                    newRow.SetItemExtentForMany = this.ResizeRows;
                    newRow.SetItemExtentForAll = this.ResizeAllRows;
                    newRow.GetHeaderText = useA1Names ? (Func<int, string>)this.GetRowHeaderTextA1 : this.GetRowHeaderTextR1C1;
                    newRow.ZoomLevel = this.ZoomLevel;
                    newRow.DpiY = this._dpiY;
                    newRow.DpiX = this._dpiX;
                    newRow.ResourceProvider = this.ResourceProvider;
                    newRow.MaxItemIndex = maxRowIndex;
                    // Fixed upper bounds on a single row or column extent, used by the scroll
                    // region.
                    newRow.MaxItemExtent = 8192;
                    newRow.HeaderFont = this._normalStyleFont;
                    newRow.SheetPaneOwner = this;
                    newRow.AreHeadersVisible = showHeaders;
                    newRow.SelectionMode = selectionMode;

                    rows.Add(newRow);
                }

                if (rowCount > 1)
                {
                    var topRow = rows[0];
                    topRow.SizingMode = frozenPanes ? SpreadsheetPaneRowColumnSizingMode.Frozen : SpreadsheetPaneRowColumnSizingMode.Preferred;
                    topRow.IsFrozen = frozenPanes;
                    // Clamped so a stored index beyond the sheet's limit cannot go past the last
                    // row.
                    topRow.StartIndex = Math.Min(unfrozenPaneSettings.FirstRowInTopPane, maxRowIndex);

                    if (frozenPanes)
                        topRow.EndIndex = Math.Min(topRow.StartIndex + frozenPanSettings.FrozenRows - 1, maxRowIndex);
                    else
                        topRow.PreferredExtent = ConvertTwipsToPixels(unfrozenPaneSettings.TopPaneHeight, true);
                }

                var bottomRow = rows.Last();
                bottomRow.SizingMode = SpreadsheetPaneRowColumnSizingMode.Fill;
                bottomRow.IsFrozen = false;
                // With a single row region, the only region starts where the top pane would.
                bottomRow.StartIndex = Math.Min(rowCount == 1 ? unfrozenPaneSettings.FirstRowInTopPane : paneSettings.FirstRowInBottomPane, maxRowIndex);

                // if number of rows is bigger than 1 then make sure we have at least 1 unfrozen row
                if (rowCount > 1)
                {
                    // Moves the scrolling region past the frozen rows so no row appears in both
                    // regions.
                    if (frozenPanes && bottomRow.StartIndex <= rows[0].EndIndex)
                        bottomRow.StartIndex = rows[0].EndIndex + 1;
                }

                #endregion //Rows

                #region Columns

                var oldCols = new Queue<SpreadsheetColumnScrollRegion>(cols);
                cols.Clear();

                for (var c = 0; c < colCount; c++)
                {
                    var newCol = oldCols.Count > 0 ? oldCols.Dequeue() : new SpreadsheetColumnScrollRegion();

                    newCol.ScrollInfo.ScrollCallback = this.ScrollColumns;
                    newCol.ScrollInfo.VerifyRangeCallback = this.VerifyColumnScrollRange;
                    newCol.ConvertItemUnitsToPixels = this.GetPixelsFromColumnItemPosUnits;
                    newCol.ConvertPixelsToItemUnits = this.GetItemPosUnitFromColumnPixels;
                    newCol.GetItemPosition = sheet.GetColumnPosition;
                    newCol.GetItemPositionFromOffset = this.GetColumnPositionFromOffset;
                    newCol.GetVisibleItemPositions = this.GetVisibleColumns;
                    newCol.SetItemExtent = this.ResizeColumn;
                    newCol.SetItemExtentForMany = this.ResizeColumns;
                    newCol.SetItemExtentForAll = this.ResizeAllColumns;
                    newCol.GetHeaderText = useA1Names ? (Func<int, string>)this.GetColumnHeaderTextA1 : this.GetColumnHeaderTextR1C1;
                    newCol.ZoomLevel = this.ZoomLevel;
                    newCol.DpiY = this._dpiY;
                    newCol.DpiX = this._dpiX;
                    newCol.ResourceProvider = this.ResourceProvider;
                    newCol.MaxItemIndex = maxColIndex;
                    newCol.MaxItemExtent = 65535;
                    newCol.HeaderFont = this._normalStyleFont;
                    newCol.SheetPaneOwner = this;
                    newCol.AreHeadersVisible = showHeaders;
                    newCol.SelectionMode = selectionMode;

                    cols.Add(newCol);
                }

                if (colCount > 1)
                {
                    var leftCol = cols[0];
                    leftCol.SizingMode = frozenPanes ? SpreadsheetPaneRowColumnSizingMode.Frozen : SpreadsheetPaneRowColumnSizingMode.Preferred;
                    leftCol.IsFrozen = frozenPanes;
                    leftCol.StartIndex = Math.Min(unfrozenPaneSettings.FirstColumnInLeftPane, maxColIndex);

                    if (frozenPanes)
                        leftCol.EndIndex = Math.Min(leftCol.StartIndex + frozenPanSettings.FrozenColumns - 1, maxColIndex);
                    else
                        leftCol.PreferredExtent = ConvertTwipsToPixels(unfrozenPaneSettings.LeftPaneWidth, false);
                }

                var rightCol = cols.Last();
                rightCol.SizingMode = SpreadsheetPaneRowColumnSizingMode.Fill;
                rightCol.IsFrozen = false;
                rightCol.StartIndex = Math.Min(colCount == 1 ? unfrozenPaneSettings.FirstColumnInLeftPane : paneSettings.FirstColumnInRightPane, maxColIndex);

                // if number of columns is bigger than 1 then make sure we have at least 1 unfrozen column
                if (colCount > 1)
                {
                    // Moves the scrolling region past the frozen columns so no column appears in
                    // both regions.
                    if (frozenPanes && rightCol.StartIndex <= cols[0].EndIndex)
                        rightCol.StartIndex = cols[0].EndIndex + 1;
                }

                #endregion //Columns

                #region Panes

                // reuse the pane containers that are mapped to the same Row/Column pair
                var availablePanes = panes.ToArray();
                panes.Clear();
                for (int r = 0; r < rows.Count; r++)
                {
                    var scrollRow = rows[r];
                    for (int c = 0; c < cols.Count; c++)
                    {
                        var scrollCol = cols[c];

                        SpreadsheetPane pane = null;
                        foreach (var p in availablePanes)
                        {
                            if (p.RowScrollRegion == scrollRow && p.ColumnScrollRegion == scrollCol)
                            {
                                pane = p;
                                break;
                            }
                        }

                        if (pane == null)
                        {
                            pane = new SpreadsheetPane(scrollRow, cols[c], this._selectionFactory, this);
                        }

                        // Need the pane selection to be aware of overall worksheet dimensions
                        var paneSelection = pane.Selection;
                        // Bounds selection expansion, such as selecting a whole row or column, to
                        // the workbook's limits.
                        paneSelection.AvailableColumnRange = new Range<int>(this._maxRangeAddress.FirstColumn, this._maxRangeAddress.LastColumn);
                        paneSelection.AvailableRowRange = new Range<int>(this._maxRangeAddress.FirstRow, this._maxRangeAddress.LastRow);

                        panes.Add(pane);
                    }
                }

                // Restore selection state
                this.InitializePaneSelectionFromWorksheet();

                if (activePane != null)
                {
                    var paneToActivate = this.GetPaneToActivate();
                    // Freezing or unfreezing can change which pane index becomes active. The
                    // previous active pane's selection is copied so the user keeps their
                    // selection.
                    if (paneToActivate != activePane)
                    {
                        // switch the container used to represent a pane to preserve its selection state
                        // this could happen as a result of freezing/unfreezing panes (pane index changes)
                        var previousSelectionState = activePane.Selection;

                        paneToActivate.Selection.ResetSelection(previousSelectionState.CellRanges.ToArray(), previousSelectionState.ActiveCell, previousSelectionState.ActiveCellRangeIndex, false);
                    }
                }

                #endregion //Panes
            }
            finally
            {
                // ensure the scroll bars visible are set to be recalculated after these changes
                this.SetFlag(InternalFlags.HasScrollBarChanged, true);

                this.SetFlag(InternalFlags.HasResourceProviderChanged, true);

                // Checked before EndUpdate so listeners never see an active cell that lies outside
                // the new panes.
                this.VerifyActiveSelection();

                // Notify listeners of change
                rows.EndUpdate();
                cols.EndUpdate();
                panes.EndUpdate();

                this.SetNotificationFlag(InternalFlags.HasFrozenPanes, frozenPanes);
            }

            #endregion //Init Rows and Columns
        }

        #endregion //InitializeRowsAndColumns

        #region InitializeScrollInfo

        /// <summary>
        /// Sets the viewport, maximum and offset of each scroll region in order, from top/left to
        /// bottom/right. currentOffset carries the end of the frozen region into the regions after
        /// it. firstUnfrozenIndex returns the index just past the last frozen item, or 0 when
        /// nothing is frozen.
        /// </summary>
        private void InitializeScrollInfo(IEnumerable<SpreadsheetScrollRegion> items, double usedRangeExtent, double defaultItemExtent, Func<int, WorksheetItemPosition> getItemPosFromIndex, Func<long, WorksheetItemPosition> getItemPosFromOffset, Func<double, long> getItemPosUnitsFromPixels, int maxItemIndex, double availableExtentPlusHeader, out int firstUnfrozenIndex)
        {
            double currentOffset = 0;

            firstUnfrozenIndex = 0;

            foreach (var item in items)
            {
                var scrollInfo = item.ScrollInfo;

                if (scrollInfo.IsRangeChangeSuspended)
                    continue;

                double newOffset = scrollInfo.Offset;
                double oldOffset = newOffset;

                // ActualExtent is in zoomed pixels. Dividing by the zoom gives unzoomed pixels
                // before converting to item position units.
                double newViewportExtent = item.ActualExtent / this._zoomLevel;
                double newViewportItemPosUnits = getItemPosUnitsFromPixels(newViewportExtent);
                double maximumScrollableExtent = newViewportItemPosUnits;

                // when quick navigating, we need to set the offset based on the index of the item.
                if (scrollInfo.UsePixelLevelScrolling)
                {
                    // choose the start of the item corresponding to the index of the first row/column not completely outside the viewport.
                    var startIndexPosition = getItemPosFromIndex(item.StartIndex);
                    // In pixel scrolling the offset includes the part of the first item that is
                    // scrolled out of view. This keeps fractional positions instead of snapping to
                    // the item start.
                    newOffset = startIndexPosition.Offset + getItemPosUnitsFromPixels(item.StartIndexOutOfViewExtent);
                }
                else if (!scrollInfo.IsRangeChangeSuspended)
                {
                    var startIndexPosition = getItemPosFromIndex(item.StartIndex);
                    newOffset = startIndexPosition.Offset;

                    if (!item.IsFrozen)
                    {
                        // Finds the item at the viewport's far edge, rounded to whole units, so
                        // the scrollable extent can end on an item boundary.
                        var endOffsetPosition = getItemPosFromOffset(Convert.ToInt64(Math.Round(currentOffset + newViewportItemPosUnits, MidpointRounding.AwayFromZero)));
                        var endOffsetUnits = endOffsetPosition.End;

                        if (endOffsetPosition.Index < maxItemIndex - 1 && CoreUtilities.AreClose(endOffsetUnits, newViewportItemPosUnits))
                        {
                            endOffsetPosition = getItemPosFromOffset(endOffsetPosition.Index + 1);
                        }
                        maximumScrollableExtent = endOffsetUnits - currentOffset;
                    }
                }

                // when zooming the dataset can actually shrink. instead we want to leave everything as-is
                // and not collapse rows back to their default sizes. mimic excel behavior of leaving the rows as they are
                // and displaying the blank space
                //
                maximumScrollableExtent = Math.Max(maximumScrollableExtent, Math.Max(usedRangeExtent, newOffset + newViewportItemPosUnits) - currentOffset);

                if (item.IsFrozen)
                {
                    // frozen panes don't scroll so no range is set aside nor does the UI display the data after the viewport (scroll position stays put)
                    var lastFrozenPos = item.ItemPositions.Last();

                    // A frozen region must have at least one item position, or Last() throws.
                    firstUnfrozenIndex = lastFrozenPos.Index + 1;
                    currentOffset = lastFrozenPos.End;
                }
                else
                {
                    // The page cache is skipped only when the region is scrolled past its start
                    // and the range already reaches beyond the used range.
                    if (!(newOffset > currentOffset && maximumScrollableExtent + currentOffset > usedRangeExtent))
                    {
                        // try to cache the offset based on the extent + indexes
                        //

                        // when dealing with the unfrozen rows/columns we need to first calc the adjusted maximum scrollable extent
                        // so that we can check the cache first
                        var cache = item.CurrentScrollPageCache;
                        var maximumScrollableExtentPixel = maximumScrollableExtent + currentOffset - newViewportItemPosUnits;

                        // Reuses the last computed page start when both the viewport and the
                        // calculated extent are unchanged, avoiding a costly offset lookup.
                        if (cache != null &&
                            cache.CalculatedExtent == maximumScrollableExtentPixel &&
                            cache.Viewport == newViewportItemPosUnits)
                        {
                            maximumScrollableExtent = cache.LastPageStart;
                        }
                        else
                        {
                            long bottomPixelInAllocatedRange = Convert.ToInt64(Math.Round(maximumScrollableExtentPixel, MidpointRounding.AwayFromZero));
                            var bottomItemPosition = getItemPosFromOffset(bottomPixelInAllocatedRange);
                            int potentialMaximumScrollItemIndex = bottomItemPosition.Index;
                            // A bottom pixel inside an item rather than at its start means that
                            // item is only partly reachable, so the index moves to the next item.
                            if (maximumScrollableExtentPixel > bottomItemPosition.Offset)
                            {
                                // .. if the bottompixel is not equal to the offset of the index (i.e. is within the range covered by the index),
                                // we need to add 1 to the index so it points to the index outside the range.
                                potentialMaximumScrollItemIndex += 1;
                            }

                            // Extends the maximum so the last page ends on the end of the bottom
                            // item.
                            var maximumScrollPixel = maximumScrollableExtent + bottomItemPosition.End - maximumScrollableExtentPixel;

                            item.CurrentScrollPageCache = new PageStartScrollCache(
                                newViewportItemPosUnits,
                                maximumScrollableExtentPixel,
                                maximumScrollPixel,
                                potentialMaximumScrollItemIndex);

                            maximumScrollableExtent = maximumScrollPixel;
                        }
                    }

                    // The scroll minimum for an unfrozen region is where the frozen region ends,
                    // so it cannot scroll into the frozen items.
                    scrollInfo.Minimum = currentOffset;
                    scrollInfo.SmallChange = defaultItemExtent;
                }

                scrollInfo.Initialize(newViewportItemPosUnits, maximumScrollableExtent, newOffset);

                // if we didn't alter the size of the view then we don't want to change the scroll position
                // fixes the problem when the scroll offset is at a fractional value (from normal scrolling)
                // and the pixel position gets resnapped to an item position which is rounded
                if (!this.GetFlag(InternalFlags.SkipNextScrollSnapshot))
                {
                    if (!CoreUtilities.AreClose(oldOffset, scrollInfo.Offset) || !CoreUtilities.AreClose(availableExtentPlusHeader, item.CachedScrollMidpointExtent))
                    {
                        // Stores the middle of the viewport in scroll units. For example, an
                        // offset of 100 with a viewport of 40 gives 120.
                        item.CachedScrollMidpoint = scrollInfo.Offset + scrollInfo.Viewport / 2;
                        item.CachedScrollMidpointExtent = availableExtentPlusHeader;
                    }
                }
            }
        }

        #endregion //InitializeScrollInfo

        #region InitializeMaxRangeAddress

        private void InitializeMaxRangeAddress()
        {
            var wb = _worksheet.Workbook;
            // Row and column bounds are zero-based and inclusive, taken from the workbook's
            // limits.
            this._maxRangeAddress = new SpreadsheetCellRange(0, 0, wb.MaxRowCount - 1, (short)wb.MaxColumnCount - 1);
        }

        #endregion //InitializeMaxRangeAddress

        #region InvalidateScrollCache

        /// <summary>
        /// Drops both page caches. They hold extents that become stale when item sizes or the
        /// viewport change.
        /// </summary>
        private void InvalidateScrollCache(IEnumerable<SpreadsheetScrollRegion> items)
        {
            foreach (var item in items)
            {
                item.CurrentScrollPageCache = null;
                item.MaxScrollPageCache = null;
            }
        }

        #endregion //InvalidateScrollCache

        #region IsExcelOffsetChanged

        /// <summary>
        /// Only changes to the first-visible row or column names count as a scroll position change.
        /// Any other worksheet change returns false.
        /// </summary>
        private static bool IsExcelOffsetChanged(ChangeInfo change)
        {
            // changes to the row/column offsets indicates the scroll position changed
            //
            switch (change.ChangeType)
            {
                case ExcelChangeAction.Worksheet:
                    switch (change.Name)
                    {
                        case "FirstColumnInLeftPane":
                        case "FirstRowInTopPane":
                        case "FirstColumnInRightPane":
                        case "FirstRowInBottomPane":
                            return true;
                    }
                    break;
            }

            return false;
        }

        #endregion //IsExcelOffsetChanged

        #region IsHyperlinkForeground

        /// <summary>
        /// Returns true for cells using the built-in Hyperlink style whose font color, stored or
        /// resolved, matches that style's own color. Derived styles are not walked.
        /// </summary>
        private bool IsHyperlinkForeground(WorksheetCellFormatData format)
        {
            var bs = format.StyleResolved as WorkbookBuiltInStyle;

            if (bs != null && bs.Type == BuiltInStyleType.Hyperlink)
            {
                var effectiveColorInfo = format.FontColorInfoResolved;
                var defaultColorInfo = bs.StyleFormatInternal.FontColorInfoResolved;

                // assume this is using the hyperlink color - in reality we'd have to walk the style chain to see if this
                // was some derived style and then compare against the style's built-in hyperlink style
                //
                if (effectiveColorInfo == defaultColorInfo)
                    return true;

                var wb = this._worksheet.Workbook;

                // resolve an actual color to see if there is any effect
                if (effectiveColorInfo.GetResolvedColorInternal(wb, true, true) == defaultColorInfo.GetResolvedColorInternal(wb, true, true))
                    return true;
            }

            return false;
        }

        #endregion //IsHyperlinkForeground

        #region IsScrollBarVisible

        private static bool IsScrollBarVisible(ScrollBars sb, bool isVertical)
        {
            switch (sb)
            {
                // Any unknown value falls through to Both, so both bars are shown.
                default:
                case ScrollBars.Both: return true;
                case ScrollBars.None: return false;
                case ScrollBars.Horizontal: return !isVertical;
                case ScrollBars.Vertical: return isVertical;
            }
        }

        #endregion //IsScrollBarVisible

        #region IsUnlocked

        /// <summary>
        /// Falls back to the row collection's default format when the row was never created, so a
        /// null row is expected here.
        /// </summary>
        private bool IsUnlocked(int rowIndex, int columnIndex)
        {
            // in the event of a nonexistent row this should get default format from rows collection
            var row = _worksheet.Rows.GetIfCreated(rowIndex);

            var f = this._worksheet.GetCellFormatElementReadOnly(row, (short)columnIndex);
            return (f.LockedResolved == ExcelDefaultableBoolean.False);
        }

        private bool IsUnlocked(WorksheetRow row, short columnIndex)
        {
            var f = this._worksheet.GetCellFormatElementReadOnly(row, columnIndex);
            return (f.LockedResolved == ExcelDefaultableBoolean.False);
        }

        /// <summary>
        /// Checks each selected row range across all columns, then each selected column range
        /// across all rows, then plain cell ranges. Any locked cell that cannot be unlocked fails
        /// the whole selection.
        /// </summary>
        private static bool IsUnlocked(Worksheet ws, SpreadsheetSelection selection, LockedEditRangeInfoForOperation lockedRangeInfo = null)
        {
            if (ws.IsProtected)
            {
                // endCol is MaxCount - 1, as is endRow below. Each range
                // helper is given these as inclusive ends.
                int startCol = 0, endCol = ws.Columns.MaxCount - 1;
                LockedEditRangeInfoForWorksheet lockedWorksheetInfo = lockedRangeInfo != null ? lockedRangeInfo.GetWorksheetInfo(ws) : null;

                foreach (Range<int> rowRange in selection.SelectedRows)
                {
                    if (!IsUnlocked(ws, rowRange.Start, startCol, rowRange.End, endCol, lockedWorksheetInfo))
                        return false;
                }

                // if we've selected every row and column there is no need to run through all of the rows/columns to see if they are locked
                //
                if (!selection.AreAllColumnsSelected || !selection.AreAllRowsSelected)
                {
                    if (selection.SelectedColumns.Count > 0)
                    {
                        int startRow = 0, endRow = ws.Rows.MaxCount - 1;
                        foreach (Range<int> columnRange in selection.SelectedColumns)
                        {
                            if (!IsUnlocked(ws, startRow, columnRange.Start, endRow, columnRange.End, lockedWorksheetInfo))
                                return false;
                        }
                    }

                    // the cell ranges only need to be checked when there are no column/row selections or when
                    // the selection mixes cell ranges with row/column selections
                    if ((selection.SelectedColumns.Count == 0 && selection.SelectedRows.Count == 0) || selection.HasMixedCellSelection)
                    {
                        foreach (SpreadsheetCellRange range in selection.CellRanges)
                        {
                            // Ranges that are whole-row or whole-column selections were checked in
                            // the loops above, so only plain cell ranges are tested here.
                            if (!selection.IsColumnSelection(range) && !selection.IsRowSelection(range))
                            {
                                if (!IsUnlocked(ws, range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn, lockedWorksheetInfo))
                                    return false;
                            }
                        }
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// Returns true only when every cell in rows startRow..endRow and columns
        /// startColumn..endColumn (all inclusive) is unlocked, or can be unlocked through the
        /// locked edit range info. An unprotected sheet always passes.
        /// </summary>
        internal static bool IsUnlocked(Worksheet ws, int startRow, int startColumn, int endRow, int endColumn, LockedEditRangeInfoForWorksheet lockedRangeInfo)
        {
            if (!ws.IsProtected)
                return true;

            // Tracks the next row index expected when rows are contiguous. If an allocated row
            // skips ahead of it, the rows in between are unallocated and fall back to the column
            // block formats.
            int expectedRowAfterUnallocated = startRow;
            bool hasUnallocated = false;

            LockedEditRangeInfoForCellRange localRangeInfo = LockedEditRangeInfoForCellRange.Create(lockedRangeInfo, startRow, startColumn, endRow, endColumn);

            // check the existing rows by using the block of contiguous columns for each row to check if any 
            // are unlocked
            //
            foreach (WorksheetRow row in ws.Rows.GetItemsInRange(startRow, endRow))
            {
                int rowIndex = row.Index;

                // A gap before this allocated row means rows
                // expectedRowAfterUnallocated..rowIndex-1 have no row object. The counter then
                // moves past this row, so later gaps are registered from the right start.
                if (expectedRowAfterUnallocated != rowIndex)
                {
                    // any rows that are not allocated should be checked to see if they are covered by any
                    // locked edit ranges
                    if (localRangeInfo != null)
                        localRangeInfo.AddUnallocatedRowBlock(expectedRowAfterUnallocated, rowIndex - 1);

                    // mark so we go through the column blocks
                    hasUnallocated = true;
                    expectedRowAfterUnallocated = rowIndex + 1;
                }
                else
                {
                    expectedRowAfterUnallocated++;
                }


                // Holds the first column not yet covered by a formatted cell in this row. Each gap
                // from here up to the next formatted cell is checked by row format or column
                // blocks.
                int endOfPreviousSegment = startColumn;

                bool isRowAllocated = row.HasCellFormat;
                // A row with its own format overrides the column formats for cells that have no
                // format of their own.
                bool doesRowUseLocked = isRowAllocated &&
                    row.CellFormatInternal.Element.LockedResolved == ExcelDefaultableBoolean.True;

                #region Cell Checking
                foreach (CellDataContext cell in row.GetCellsWithData(startColumn, endColumn))
                {
                    // Cells without their own format are covered by the gap checks, so only
                    // formatted cells move the segment start.
                    if (!cell.HasFormat)
                        continue;

                    // check the cells between the previous formatted cell and this one
                    if (endOfPreviousSegment != cell.ColumnIndex)
                    {
                        if (isRowAllocated)
                        {
                            // the row format applies to the cells in between
                            if (doesRowUseLocked && (localRangeInfo == null || !localRangeInfo.CanUnlock(row, endOfPreviousSegment, cell.ColumnIndex - 1)))
                                return false;
                        }
                        else
                        {
                            // Walks whole column blocks rather than single columns. Setting c to
                            // the block's last index, plus the loop increment, jumps to the next
                            // block. For example, a block covering columns 3..10 is checked once
                            // when c is 3, and c then resumes at 11.
                            for (int c = endOfPreviousSegment; c < cell.ColumnIndex; c++)
                            {
                                var colBlock = ws.GetColumnBlock((short)c);

                                if (colBlock.CellFormat.LockedResolved == ExcelDefaultableBoolean.True)
                                {
                                    // Clamps the block to the gap being checked, so only the cells
                                    // between the previous formatted cell and this one are tested.
                                    if (localRangeInfo == null || !localRangeInfo.CanUnlock(row, Math.Max(c, colBlock.FirstColumnIndex), Math.Min(cell.ColumnIndex - 1, colBlock.LastColumnIndex)))
                                    {
                                        return false;
                                    }
                                }

                                c = colBlock.LastColumnIndex;
                            }
                        }
                    }

                    if (cell.CellFormatData.LockedResolved == ExcelDefaultableBoolean.True)
                    {
                        if (localRangeInfo == null || !localRangeInfo.CanUnlockCell(rowIndex, cell.ColumnIndex))
                            return false;
                    }

                    // The next gap starts just past this cell. If the next formatted cell is
                    // adjacent, the gap test finds no gap to check.
                    endOfPreviousSegment = cell.ColumnIndex + 1;
                }
                #endregion //Cell Checking

                // check the cells after the last formatted cell
                if (endOfPreviousSegment <= endColumn)
                {
                    #region Column Segment Checking
                    if (isRowAllocated)
                    {
                        if (doesRowUseLocked && (localRangeInfo == null || !localRangeInfo.CanUnlock(row, endOfPreviousSegment, endColumn)))
                            return false;
                    }
                    else
                    {
                        // Uses the same block-skipping walk as above, clamped to endColumn.
                        for (int c = endOfPreviousSegment; c <= endColumn; c++)
                        {
                            var colBlock = ws.GetColumnBlock((short)c);

                            if (colBlock.CellFormat.LockedResolved == ExcelDefaultableBoolean.True)
                            {
                                if (localRangeInfo == null || !localRangeInfo.CanUnlock(row, Math.Max(endOfPreviousSegment, colBlock.FirstColumnIndex), Math.Min(endColumn, colBlock.LastColumnIndex)))
                                {
                                    return false;
                                }
                            }

                            c = colBlock.LastColumnIndex;
                        }
                    }
                    #endregion //Column Segment Checking
                }
            }

            // If we did not iterate over all the rows in our range (and or never iterated over any) checks the column blocks to see if they
            // are unlocked. This handles when all the rows in range are unallocated and the rows that are unallocated.
            if (expectedRowAfterUnallocated != endRow + 1)
            {
                if (localRangeInfo != null)
                    localRangeInfo.AddUnallocatedRowBlock(expectedRowAfterUnallocated, endRow);

                hasUnallocated = true;
            }

            // Unallocated rows take their format only from the column blocks. Every block that
            // touches startColumn..endColumn is checked once for all such rows.
            if (hasUnallocated)
            {
                int startPosition = 0;
                // startPosition receives the index of the block holding startColumn, so the walk
                // below starts from that block.
                var colBlock = ws.GetColumnBlock((short)startColumn, ref startPosition);
                var blocks = ws.ColumnBlocks;

                for (int i = startPosition; i < blocks.Count; i++)
                {
                    colBlock = blocks[i];

                    if (colBlock.CellFormat.LockedResolved == ExcelDefaultableBoolean.True)
                    {
                        if (localRangeInfo == null || !localRangeInfo.CanUnlockColumnBlock(Math.Max(startColumn, colBlock.FirstColumnIndex), Math.Min(endColumn, colBlock.LastColumnIndex)))
                        {
                            return false;
                        }
                    }

                    // Blocks are visited in order. Once a block reaches endColumn, no later block
                    // can overlap the range.
                    if (colBlock.LastColumnIndex >= endColumn)
                        break;
                }
            }

            return true;
        }

        #endregion //IsUnlocked

        #region LogicalToScreenPixels

        private double LogicalToScreenPixels(double logicalPixels)
        {
            // WPF logical units are 1/96 inch. For example, at 144 DPI, 10 logical pixels become
            // 15 screen pixels.
            return logicalPixels * (_dpiX / 96);
        }

        #endregion //LogicalToScreenPixels

        #region MeasureItems

        /// <summary>
        /// Sizes the top/left region first and gives the rest, minus the splitter, to the
        /// bottom/right fill region. With a single region, topLeft and bottomRight are the same
        /// object and take all the space.
        /// </summary>
        private void MeasureItems(IEnumerable<SpreadsheetScrollRegion> items, double availableExtent, double splitterExtent, int maxItemIndex, Func<int, long, int, IList<WorksheetItemPosition>> getMethod, Func<long, double> getPixelsFromItemPosValue, Func<double, long> getItemPosUnitsFromPixels, Func<int, int?> getPreviousVisibleItem, Func<int, int?> getNextVisibleItem)
        {
            // as part of the measuring we need to adjust  the preferred size of the frozen pane
            var topLeft = items.First();
            var bottomRight = items.Last();

            if (topLeft != bottomRight)
            {
                // Give the Hidden extent to the topLeft row if topLeft not frozen
                var hiddenExtent = 0d;
                if (splitterExtent > 0 && !topLeft.IsFrozen)
                {
                    var preferred = topLeft.PreferredExtentResolved;
                    // If the leftover space next to the preferred size is smaller than the
                    // splitter, it goes to the top/left region instead of leaving a gap thinner
                    // than the splitter.
                    if (availableExtent > preferred && availableExtent - preferred < splitterExtent)
                        hiddenExtent = availableExtent - preferred;
                }
                InitializePositions(topLeft, availableExtent, hiddenExtent, getMethod, getItemPosUnitsFromPixels, getPreviousVisibleItem, getNextVisibleItem, maxItemIndex);

                if (topLeft.IsFrozen)
                {
                    // A frozen region's preferred size is the unzoomed extent of its items, minus
                    // the part scrolled out of view, scaled by the zoom.
                    topLeft.PreferredExtent = (getPixelsFromItemPosValue((long)topLeft.ItemPositions.Sum(p => p.Extent)) - topLeft.StartIndexOutOfViewExtent) * _zoomLevel;
                }

                topLeft.ActualExtent = Math.Min(topLeft.PreferredExtentResolved + hiddenExtent, availableExtent);
                availableExtent -= topLeft.ActualExtent;

                UpdateEndIndexOutOfViewExtent(topLeft, getPixelsFromItemPosValue);

                if (!topLeft.IsFrozen)
                {
                    topLeft.EndIndex = topLeft.ItemPositions.Count == 0 ? topLeft.StartIndex : topLeft.ItemPositions.Last().Index;
                }
                else
                {
                    topLeft.EndIndexOutOfViewExtent = 0;
                    // no changes should be applied to start/end indexes of a frozen sizing mode
                }

                availableExtent -= splitterExtent;
            }

            // Clamped so the fill region is never given a negative extent when the space is
            // smaller than the splitter.
            if (availableExtent < 0)
                availableExtent = 0;

            bottomRight.PreferredExtent = availableExtent;
            InitializePositions(bottomRight, availableExtent, 0, getMethod, getItemPosUnitsFromPixels, getPreviousVisibleItem, getNextVisibleItem, maxItemIndex);

            bottomRight.ActualExtent = availableExtent;
            bottomRight.EndIndex = bottomRight.ItemPositions.Count == 0 ? bottomRight.StartIndex : bottomRight.ItemPositions.Last().Index;

            UpdateEndIndexOutOfViewExtent(bottomRight, getPixelsFromItemPosValue);
        }

        #endregion //MeasureItems

        #region MergeWithActiveSelectionRange
        
        /// <summary>
        /// Grows the active range to include the target cell and any merged cells it touches. The
        /// result comes from ReplaceActiveSelectionRange.
        /// </summary>
        private bool MergeWithActiveSelectionRange(SpreadsheetCell targetCell)
        {
            var selection = this.ActivePane.Selection;

            // in excel, the cell area outlined white is the part of the selection 
            // that will be merged when holding down ctrl
            var baseRange = selection.GetActiveCellRange();

            // merge currently selected cell with the selection range
            var targetCellRange = this.GetCellRange(targetCell.Row, targetCell.Column);

            // The selection is always updated to include merged cells. We should do 
            // the same thing for the additional selection we're adding here.
            baseRange = baseRange.Union(targetCellRange);
            baseRange = this.ExtendRangeForMergedCells(baseRange);

            return this.ReplaceActiveSelectionRange(baseRange);
        }

        #endregion //MergeWithActiveSelectionRange

        #endregion //Private Methods

        #endregion //Methods
    } 
}
