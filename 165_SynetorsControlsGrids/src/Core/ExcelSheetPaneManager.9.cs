/*
 * Lays out the value of one spreadsheet cell for drawing, and builds the row and column scroll
 * regions and panes that show a worksheet. InitializeFormatter takes a cell's value info and
 * resolved format and picks the alignment, indents and padding. It measures the text through
 * GetFormattedText and records which columns the text covers and where it must be clipped.
 * InitializeRowsAndColumns rebuilds the row and column regions from the worksheet's frozen or
 * unfrozen pane settings, reusing old region objects by position, and creates one pane per row and
 * column region pair. InitializeHeaderProperties only pushes header visibility, header font, zoom
 * and selection mode onto the regions that already exist, and InitializePositions fills one
 * region's visible item positions through delegates supplied by the caller. All of them read the
 * shared worksheet, zoom level, cached normal-style font and internal flags.
 */
namespace Synetors.Controls.Grids.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Synetors.Controls.Primitives;
    using Synetors.Documents.Excel;
    using Synetors.Collections;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        #region Methods

        #region Private Methods

        #region InitializeFormatter

        /// <summary>
        /// Fills the layout fields of info and returns the same object. A non-null
        /// hasVisitedHyperlink marks the cell as having a hyperlink, and only a true value requests
        /// visited styling. StartColumnIndex and EndColumnIndex hold the cell's own span, which is
        /// widened for Fill and CenterAcrossSelection. ValueStartColumnIndex and
        /// ValueEndColumnIndex hold where the text actually lands, and ClipStartColumnIndex and
        /// ClipEndColumnIndex hold where that text must be cut.
        /// </summary>
        private SpreadsheetCellValueInfo InitializeFormatter(
            SpreadsheetCellValueInfo info,
            bool? hasVisitedHyperlink,
            WorksheetCellFormatData format,
            bool canUseFormatForegroundBrush = true)
        {
            // In formula view, the cell value is the fallback whenever GetCellFormula returns
            // null, so cells without a formula still show their value.
            if (this._showFormulasInCells)
            {
                info.Value = info.RowWithValue.GetCellFormula((int)info.ColumnIndexForValue)
                    ?? info.RowWithValue.GetCellValue((int)info.ColumnIndexForValue);
            }
            else
            {
                info.Value = info.RowWithValue.GetCellValue((int)info.ColumnIndexForValue);
            }
            // General is not a final alignment. It is resolved from the value, the format and the
            // workbook before any step below looks at the alignment.
            HorizontalCellAlignment horizontalAlignment = format.AlignmentResolved;
            if (horizontalAlignment == HorizontalCellAlignment.General)
            {
                horizontalAlignment = SpreadsheetUtilities.GetGeneralAlignment(
                    info.Value, format, this._worksheet.Workbook);
            }
            info.HorizontalAlignment = horizontalAlignment;
            // The four indents hold format indent levels at this point. Left and right are scaled
            // by the sheet's indent width further down, while top and bottom are used unscaled for
            // the row height check at the end.
            info.BottomIndent = (short)format.ComputedBottomIndent;
            info.LeftIndent = (short)format.ComputedLeftIndent;
            info.RightIndent = (short)format.ComputedRightIndent;
            info.TopIndent = (short)format.ComputedTopIndent;
            info.Rotation = (short)format.ComputedRotation;
            info.ShrinkToFit = format.ComputedShrinkToFit;
            info.VerticalAlignment = format.ComputedVerticalAlignment;
            // ComputedWrapText drives the padding and clipping below. WrapText is true only when
            // the format explicitly resolves wrapping to True.
            var computedWrapText = format.ComputedWrapText;
            info.ComputedWrapText = computedWrapText;
            info.WrapText = format.WrapTextResolved == ExcelDefaultableBoolean.True;

            // Fill repeats the text across the cell, so a FormattedString is reduced to its plain
            // string and its run formatting is dropped.
            if (horizontalAlignment == HorizontalCellAlignment.Fill)
            {
                if (info.Value is FormattedString)
                {
                    info.Value = ((FormattedString)info.Value).UnformattedString;
                }
            }

            // The value span starts equal to the cell span. Later steps widen it for Fill and
            // CenterAcrossSelection, or move one end when text overflows.
            info.ValueStartColumnIndex = info.StartColumnIndex;
            info.ValueEndColumnIndex = info.EndColumnIndex;
            info.HasHyperlink = hasVisitedHyperlink.HasValue;
            // In formula view, a non-null value that is not a string is forced to Left. Fill is
            // also forced to Left. A string or null value keeps any other alignment. This runs
            // after the Fill check above, so a FormattedString was already flattened if the format
            // said Fill.
            if (this._showFormulasInCells)
            {
                if (info.Value != null && !(info.Value is string))
                {
                    horizontalAlignment = HorizontalCellAlignment.Left;
                }
                else if (horizontalAlignment == HorizontalCellAlignment.Fill)
                {
                    horizontalAlignment = HorizontalCellAlignment.Left;
                }
                info.HorizontalAlignment = horizontalAlignment;
            }

            // Only an unmerged cell with Fill or CenterAcrossSelection gets its end column pushed
            // out to the next clipping column in its row. The search is bounded by the last column
            // of _maxRangeAddress. Merged cells keep their own span.
            if (!info.IsMergedCell)
            {
                switch (info.HorizontalAlignment)
                {
                    case HorizontalCellAlignment.Fill:
                    case HorizontalCellAlignment.CenterAcrossSelection:
                        // Update end column when filling or centering across the selection to account for cell clipping
                        info.EndColumnIndex = info.RowWithValue.GetNextClippingColumn(
                            info.ColumnIndexForValue,
                            this._maxRangeAddress.LastColumn,
                            info.HorizontalAlignment); 
                        info.ValueEndColumnIndex = info.EndColumnIndex;
                        break;
                }
            }

            // endColPos stays equal to startColPos for a single-column value. It is replaced below
            // when the value spans several columns, and the Right and Center clipping branches
            // read its End as the right edge.
            WorksheetItemPosition startColPos = this._worksheet.GetColumnPosition((int)info.ValueStartColumnIndex);
            WorksheetItemPosition endColPos = startColPos;

            // Indent levels become widths by multiplying with the sheet indent width. For example,
            // level 2 with an IndentWidth of 9 gives 18. The results are cast to short.
            int sheetIndent = this._worksheet.IndentWidth;
            info.LeftIndent = (short)(info.LeftIndent * sheetIndent);
            info.RightIndent = (short)(info.RightIndent * sheetIndent);

            // Before apply indents, save the resolved indent values in case we need to use them later
            short leftIndent = info.LeftIndent;
            // These scaled indents, taken before padding is added, are the baseline the
            // Distributed wrap step uses to give space back.
            short rightIndent = info.RightIndent;

            // Padding is split so the left side gets the floor half and the right side gets the
            // rest; a padding of 5 gives 2 left and 3 right. Wrapped text is padded on both sides.
            // Otherwise only the side the text is anchored to is padded, and Center gets no
            // padding at all.
            int paddingWidth = this._worksheet.GetColumnWidthPadding();
            int padLeft = paddingWidth / 2;
            if (computedWrapText)
            {
                info.LeftIndent += (short)padLeft;
                info.RightIndent += (short)(paddingWidth - padLeft);
            }
            else
            {
                switch (info.HorizontalAlignment)
                {
                    case HorizontalCellAlignment.Left:
                    case HorizontalCellAlignment.Fill:
                        info.LeftIndent += (short)padLeft;
                        break;
                    case HorizontalCellAlignment.Right:
                        info.RightIndent += (short)(paddingWidth - padLeft);
                        break;
                    case HorizontalCellAlignment.Justify:
                    case HorizontalCellAlignment.Distributed:
                        info.LeftIndent += (short)padLeft;
                        info.RightIndent += (short)(paddingWidth - padLeft);
                        break;
                }
            }

            // Available width is the pixel extent of the value span minus both indents, which now
            // include padding. A single column uses its own extent. A multi-column span runs from
            // the start column's offset to the end column's End.
            double colWidth;
            if (info.ValueEndColumnIndex == info.ValueStartColumnIndex)
            {
                colWidth = GetPixelsFromColumnItemPosUnits(startColPos.Extent) - (info.LeftIndent + info.RightIndent);
            }
            else
            {
                endColPos = this._worksheet.GetColumnPosition((int)info.ValueEndColumnIndex);
                long startColOffset = startColPos.Offset;
                long endItemPosUnits = endColPos.End - startColOffset;
                colWidth = GetPixelsFromColumnItemPosUnits(endItemPosUnits) - (info.LeftIndent + info.RightIndent);
            }

            colWidth -= this._pixelSizeX; // Subtract x-axis border that's drawn on every cell

            // Make sure we have non-zero size so we can compute an FTS even when we don't have room to display content
            double unlimitedWidth = colWidth;
            if (colWidth < 1)
            {
                colWidth = 1;
            }

            // The text is laid out at colWidth with the alignment mapped to the text alignment
            // type. The last argument is true only when hasVisitedHyperlink is true; both null and
            // false pass false.
            IGTextAlignment baseAlignment = SpreadsheetUtilities.ToIGTextAlignment(info.HorizontalAlignment);
            SpreadsheetText formattedText = GetFormattedText( 
                info,
                colWidth,
                baseAlignment,
                format,
                canUseFormatForegroundBrush,
                format.FontUnderlineStyleResolved,
                hasVisitedHyperlink.HasValue && hasVisitedHyperlink.Value ? true : false);


            info.FormattedText = formattedText;

            // For wrapped Distributed text wider than the room, the extra width is split in half
            // across the two sides. Each indent is lowered by how much its pre-padding value
            // exceeds its half, and it is never raised. For example, unlimitedWidth 40 with
            // indents 10 and 10 and a text width of 50 gives an extra width of 10 and halves of 5.
            // Each indent then drops by 5.
            if (info.ComputedWrapText && info.HorizontalAlignment == HorizontalCellAlignment.Distributed)
            {
                // Distriubte any extra space to indents before doing clipping computation, since, with wrapping, we can support it.
                if (colWidth < formattedText.Width)
                {
                    double extraWidth = unlimitedWidth + leftIndent + rightIndent - formattedText.Width;
                    short distributeLeftIndent = (short)(extraWidth / 2);
                    short distributeRightIndent = (short)(extraWidth - distributeLeftIndent);

                    // Distribute extra space to indents
                    info.LeftIndent -= (short)Math.Max(leftIndent - distributeLeftIndent, 0);
                    info.RightIndent -= (short)Math.Max(rightIndent - distributeRightIndent, 0);
                }
            }

            // A null clip index means that side is not cut. In the normal view, wrapped or
            // shrink-to-fit text leaves both sides null, and each alignment case below sets only
            // the sides where overflowing text meets a boundary.
            info.ClipStartColumnIndex = info.ClipEndColumnIndex = null;
            if (this._showFormulasInCells)
            {
                // Set clip column indices to indicate to outside content that we can't let it over-clip
                info.ClipStartColumnIndex = info.ValueStartColumnIndex;
                info.ClipEndColumnIndex = info.ValueEndColumnIndex;
            }
            else if (!info.ComputedWrapText && !info.ShrinkToFit)
            {
                // Localize clipped columns only if we're not using wrapped or shrink-to-fit text.
                switch (info.HorizontalAlignment)
                {
                    // Filled text that is wider than its span is clipped at both ends of the value
                    // span.
                    case HorizontalCellAlignment.Fill:
                        if (colWidth < formattedText.Width)
                        {
                            info.ClipStartColumnIndex = info.ValueStartColumnIndex;
                            info.ClipEndColumnIndex = info.ValueEndColumnIndex;
                        }
                        break;
                    // Left-aligned text that overflows runs right from the start offset plus the
                    // left indent. The column containing the text's end offset becomes
                    // ValueEndColumnIndex.
                    case HorizontalCellAlignment.Left:
                        if (colWidth < formattedText.Width)
                        {
                            long textWidthItemPosUnits = GetItemPosUnitFromColumnPixels(formattedText.Width);
                            WorksheetItemPosition colPos = GetColumnPositionFromOffset(startColPos.Offset + GetItemPosUnitFromColumnPixels(info.LeftIndent) + textWidthItemPosUnits);
                            info.ValueEndColumnIndex = (short)colPos.Index;

                            // Localize clipped columns due to exceeding merged cell range.
                            if (info.IsMergedCell)
                            {
                                if (info.ValueEndColumnIndex > info.EndColumnIndex)
                                {
                                    info.ClipEndColumnIndex = info.EndColumnIndex;
                                }
                            }
                            else
                            {
                                // For an unmerged cell, the row is searched from the cell's end
                                // column up to the value's end column. A clipping column found
                                // before the value end becomes the clip point.
                                var nextClippingColumn = info.RowWithValue.GetNextClippingColumn(info.EndColumnIndex, (int)info.ValueEndColumnIndex, null);
                                if (nextClippingColumn < info.ValueEndColumnIndex)
                                {
                                    info.ClipEndColumnIndex = nextClippingColumn;
                                }
                            }

                        }
                        break;
                    // Right-aligned text that overflows grows left from the end column's edge
                    // minus the right indent. Math.Max keeps the offset from going below the sheet
                    // start, and the column found there becomes ValueStartColumnIndex.
                    case HorizontalCellAlignment.Right:
                        if (colWidth < formattedText.Width)
                        {
                            long textWidthItemPosUnits = GetItemPosUnitFromColumnPixels(formattedText.Width);
                            long endColLocalizedOffset = endColPos.End - GetItemPosUnitFromColumnPixels(info.RightIndent);

                            WorksheetItemPosition colPos = GetColumnPositionFromOffset(Math.Max(endColLocalizedOffset - textWidthItemPosUnits, 0));
                            info.ValueStartColumnIndex = (short)colPos.Index;

                            // Localize clipped columns due to exceeding merged cell range.
                            if (info.IsMergedCell)
                            {
                                if (info.ValueStartColumnIndex < info.StartColumnIndex)
                                {
                                    info.ClipStartColumnIndex = info.StartColumnIndex;
                                }
                            }
                            else
                            {
                                // The backward search runs from the cell's start column toward the
                                // value start. A clipping column found after the value start
                                // becomes the clip start.
                                var previousClipColumn = GetPreviousClippingColumn(
                                    info.StartColumnIndex,
                                    info.RowWithValue,
                                    info.ValueStartColumnIndex,
                                    null);
                                if (previousClipColumn > info.ValueStartColumnIndex)
                                {
                                    info.ClipStartColumnIndex = previousClipColumn;
                                }
                            }
                        }
                        break;
                    // Centered text that overflows is placed around the midpoint of the indented
                    // span, with half the text width on each side. For example, an indented span
                    // from 100 to 300 units with text 400 units wide has its center at 200. Text
                    // then starts at max(0, 0) = 0 and ends at 400, and those offsets are mapped
                    // back to column indices.
                    case HorizontalCellAlignment.Center:
                    case HorizontalCellAlignment.CenterAcrossSelection:
                        if (colWidth < formattedText.Width)
                        {
                            long textWidthItemPosUnits = GetItemPosUnitFromColumnPixels(formattedText.Width);
                            long endColLocalizedOffset = endColPos.End - GetItemPosUnitFromColumnPixels(info.RightIndent);
                            long startColLocalizedOffset = startColPos.Offset + GetItemPosUnitFromColumnPixels(info.LeftIndent);
                            long centerOffset = startColLocalizedOffset + (endColLocalizedOffset - startColLocalizedOffset) / 2;

                            WorksheetItemPosition colPos = GetColumnPositionFromOffset(Math.Max(centerOffset - textWidthItemPosUnits / 2, 0));
                            info.ValueStartColumnIndex = (short)colPos.Index;

                            colPos = GetColumnPositionFromOffset(centerOffset + textWidthItemPosUnits / 2);
                            info.ValueEndColumnIndex = (short)colPos.Index;

                            // Localize clipped columns due to exceeding merged cell range.
                            if (info.IsMergedCell)
                            {
                                if (info.ValueEndColumnIndex > info.EndColumnIndex)
                                {
                                    info.ClipEndColumnIndex = info.EndColumnIndex;
                                }
                                if (info.ValueStartColumnIndex < info.StartColumnIndex)
                                {
                                    info.ClipStartColumnIndex = info.StartColumnIndex;
                                }
                            }
                            else
                            {
                                var nextClippingColumn = info.RowWithValue.GetNextClippingColumn(info.EndColumnIndex, (int)info.ValueEndColumnIndex, null);
                                if (nextClippingColumn < info.ValueEndColumnIndex)
                                {
                                    info.ClipEndColumnIndex = nextClippingColumn;
                                }

                                var previousClipColumn = GetPreviousClippingColumn(
                                    info.StartColumnIndex,
                                    info.RowWithValue,
                                    info.ValueStartColumnIndex,
                                    null);
                                if (previousClipColumn > info.ValueStartColumnIndex)
                                {
                                    info.ClipStartColumnIndex = previousClipColumn;
                                }
                            }
                        }
                        break;
                }
            }


            // The row span's pixel height minus the top and bottom indents is clamped at zero.
            // ClipRows is set when the laid-out text is taller than that height.
            WorksheetItemPosition startRowPos = this._worksheet.GetRowPosition(info.StartRowIndex);
            WorksheetItemPosition endRowPos = info.StartRowIndex != info.EndRowIndex
                ? this._worksheet.GetRowPosition(info.EndRowIndex)
                : startRowPos;
            long rowItemPosUnits = endRowPos.End - startRowPos.Offset;

            double rowHeight = GetPixelsFromRowItemPosUnits(rowItemPosUnits) - (info.TopIndent + info.BottomIndent);
            if (rowHeight < 0)
            {
                rowHeight = 0;
            }

            info.ClipRows = rowHeight < formattedText.Height;

            return info;
        }
        #endregion //InitializeFormatter

        #region InitializeHeaderProperties

        /// <summary>
        /// Refreshes header settings on the existing regions without rebuilding them, and clears
        /// the flag that requested it. The zoom level is the magnification divided by 100, so 150
        /// becomes 1.5.
        /// </summary>
        private void InitializeHeaderProperties()
        {
            this.SetFlag(InternalFlags.HasHeaderPropertiesChanged, false);

            // Get current display options
            WorksheetDisplayOptions options = this._worksheet.DisplayOptions;

            // Cache whether or not to show headers
            bool showHeaders = options.ShowRowAndColumnHeaders;

            // Store the zoom factor
            this.ZoomLevel = this._worksheet.DisplayOptions.MagnificationInNormalView / 100.0;

            // Update font in case it changed
            Workbook workbook = this._worksheet.Workbook;
            // The font snapshot is rebuilt from the workbook's normal style and stored in
            // _normalStyleFont, which InitializeRowsAndColumns also writes.
            WorkbookFontSnapshot normalFont = this._normalStyleFont = this._normalStyleFont.Create(workbook.Styles.NormalStyle.StyleFormatInternal);

            // Get resolved selection type
            WorksheetProtectedSelectionMode selectionMode = this.GetResolvedCellSelectionMode();

            // Update the properties on all the row items followed by the column items.
            for (int i = 0; i < 2; i++)
            {
                // Pass 0 walks the row regions and pass 1 walks the column regions.
                foreach (SpreadsheetScrollRegion item in 0 == i ? this.RowItems : this.ColumnItems)
                {
                    item.AreHeadersVisible = showHeaders;
                    item.HeaderFont = normalFont;
                    item.ZoomLevel = this.ZoomLevel;
                    item.SelectionMode = selectionMode;
                }
            }
        }

        #endregion //InitializeHeaderProperties

        #region InitializePositions

        /// <summary>
        /// Works out which items are visible in one region and stores their positions on it.
        /// getMethod returns positions from the region's start index, limited by a maximum extent
        /// in item units and by an end index. getItemPosUnits converts pixels to those units, and
        /// the two visible-item delegates find the neighbours just outside the list.
        /// </summary>
        private void InitializePositions(
            SpreadsheetScrollRegion item,
            double maximumAvailableExtent,
            double extraExtent,
            Func<int, long, int, IList<WorksheetItemPosition>> getMethod,
            Func<double, long> getItemPosUnits,
            Func<int, int?> getPreviousVisibleItem,
            Func<int, int?> getNextVisibleItem,
            int maxItemIndex)
        {
            // Get the maximum amount of the extent to fill; when we fit all the rest of the items, we'll make this unlimited.
            double maxExtent;

            // Get the maximum item position that should appear; if we're filling the region then this is the max item index.
            int endIndex;

            // Handle the item as a frozen item.
            if (item.IsFrozen)
            {
                maxExtent = double.MaxValue;
                endIndex = item.EndIndex;
            }

            // Otherwise handle the item as a resizable item.
            else
            {
                maxExtent = item.PreferredExtentResolved + extraExtent;
                endIndex = maxItemIndex;
            }

            // Bound the max extent by the available size.
            if (maxExtent > maximumAvailableExtent)
            {
                maxExtent = maximumAvailableExtent;
            }

            // Add any out of view extent to account for pixel offset.
            if (maxExtent != double.MaxValue)
            {
                // The scrolled-off part of the first item is added at screen scale, then the total
                // is divided by the zoom to get unzoomed pixels. For example, 500 available, 10
                // out of view and a zoom of 2 give (500 + 20) / 2 = 260.
                maxExtent += item.StartIndexOutOfViewExtent * this._zoomLevel;

                maxExtent /= this._zoomLevel;
            }

            // Get the method to get the item positions for the max extent.
            long maxExtentUnits = getItemPosUnits(maxExtent);

            // Get the item positions for the item.
            IList<WorksheetItemPosition> positions = getMethod(item.StartIndex, maxExtentUnits, endIndex);

            // Get the previous and next visible item being careful to not throw if there are no visible items.
            item.PreviousVisibleItemIndex = positions != null && positions.Count > 0 && positions[0].Index != 0 ? getPreviousVisibleItem(positions[0].Index) : null;
            item.NextVisibleItemIndex = positions != null && positions.Count > 0 && positions[positions.Count - 1].Index != maxItemIndex ? getNextVisibleItem(positions[positions.Count - 1].Index) : null;

            // See if the collection has been updated so we can throw a property changed notification
            // that this collection has changed.
            if (!CoreUtilities.AreEqual(item.ItemPositions, positions))
            {
                item.ItemPositions.ReInitialize(positions);
            }
        }
        #endregion //InitializePositions

        #region InitializeRowsAndColumns

        /// <summary>
        /// Rebuilds every row and column scroll region and every pane from the worksheet's display
        /// options. Each axis gets two regions when its pane settings have a split and one region
        /// otherwise. The first of two regions is the top or left pane, and the last region always
        /// fills the remaining space.
        /// </summary>
        private void InitializeRowsAndColumns()
        {
            this.SetFlag(InternalFlags.HasPaneSettingsChanged, false);
            this.SetFlag(InternalFlags.HasHeaderPropertiesChanged, false);
            this.SetFlag(InternalFlags.VerifyActiveCellPane, true);

            // Cache current values
            Worksheet worksheet = this._worksheet;
            Workbook workbook = worksheet.Workbook;
            WorksheetDisplayOptions options = worksheet.DisplayOptions;
            bool frozen = options.PanesAreFrozen;
            FrozenPaneSettings frozenSettings = options.FrozenPaneSettings;
            UnfrozenPaneSettings unfrozenSettings = options.UnfrozenPaneSettings;
            var paneSettings = frozen ? (PaneSettingsBase)frozenSettings : unfrozenSettings;

            int rowItemCount = paneSettings.HasHorizontalSplit ? 2 : 1;
            int colItemCount = paneSettings.HasVerticalSplit ? 2 : 1;

            SpreadsheetPane currentActivePane = this.ActivePane;
            bool showHeaders = options.ShowRowAndColumnHeaders;

            // Maximum row and column indexes
            int maxRowIndex = worksheet.Rows.MaxCount - 1;
            int maxColumnIndex = worksheet.Columns.MaxCount - 1;

            ObservableCollectionExtended<SpreadsheetRowScrollRegion> rows = this.RowsSource;
            ObservableCollectionExtended<SpreadsheetColumnScrollRegion> columns = this.ColumnsSource;
            ObservableCollectionExtended<SpreadsheetPane> panes = this.PanesSource;

            // First, we want to prevent all the collections from reacting to our changes; this also freezes the
            // selected pane and cell from changes.
            rows.BeginUpdate();
            columns.BeginUpdate();
            panes.BeginUpdate();

            // Store the zoom factor
            this.ZoomLevel = options.MagnificationInNormalView / 100.0;

            // Cache the address and font
            bool useR1C1 = workbook.CellReferenceMode == CellReferenceMode.R1C1;
            WorkbookFontSnapshot normalFont = this._normalStyleFont = this._normalStyleFont.Create(workbook.Styles.NormalStyle.StyleFormatInternal);

            // Get resolved selection type
            WorksheetProtectedSelectionMode selectionMode = this.GetResolvedCellSelectionMode();

            // Everything after BeginUpdate is guarded so that the finally block always restores
            // notifications, sets the refresh flags and records the frozen state, even when setup
            // throws.
            try
            {
                // Reset the collection of rows that we're displaying.
                Queue<SpreadsheetRowScrollRegion> removedRows = new Queue<SpreadsheetRowScrollRegion>();
                foreach (SpreadsheetRowScrollRegion row in rows)
                {
                    removedRows.Enqueue(row);
                }

                rows.Clear();
                for (int rowItemIndex = 0; rowItemIndex < rowItemCount; rowItemIndex++)
                {
                    SpreadsheetRowScrollRegion rowScrollRegion = removedRows.Count > 0 ? removedRows.Dequeue() : new SpreadsheetRowScrollRegion();
                    rowScrollRegion.ScrollInfo.ScrollCallback = this.ScrollRows;
                    rowScrollRegion.ScrollInfo.VerifyRangeCallback = this.VerifyRowScrollRange;
                    rowScrollRegion.ConvertItemUnitsToPixels = this.GetPixelsFromRowItemPosUnits;
                    rowScrollRegion.ConvertPixelsToItemUnits = this.GetItemPosUnitFromRowPixels;
                    rowScrollRegion.GetItemPosition = worksheet.GetRowPosition;
                    rowScrollRegion.GetItemPositionFromOffset = worksheet.GetRowPositionFromOffset;;
                    rowScrollRegion.GetVisibleItemPositions = this.GetVisibleRows;
                    rowScrollRegion.SetItemExtent = this.ResizeRow;
                    rowScrollRegion.SetItemExtentForMany = this.ResizeRows;
                    rowScrollRegion.SetItemExtentForAll = (size) => this.ResizeAllRows(size);
                    // Header text follows the workbook reference mode, using R1C1 labels or A1
                    // labels.
                    rowScrollRegion.GetHeaderText = (useR1C1 ? this.GetRowHeaderTextR1C1 : (Func<int, string>)this.GetRowHeaderTextA1);
                    rowScrollRegion.ZoomLevel = this.ZoomLevel;
                    rowScrollRegion.DpiY = this._dpiY;
                    rowScrollRegion.DpiX = this._dpiX;
                    rowScrollRegion.PixelSizeX = this._pixelSizeX;
                    rowScrollRegion.PixelSizeY = this._pixelSizeY;
                    rowScrollRegion.ResourceProvider = ResourceProvider;
                    rowScrollRegion.MaxItemIndex = maxRowIndex;
                    rowScrollRegion.MaxItemExtent = 8192;
                    rowScrollRegion.HeaderFont = normalFont;
                    rowScrollRegion.SheetPaneOwner = this;
                    rowScrollRegion.AreHeadersVisible = showHeaders;
                    rowScrollRegion.SelectionMode = selectionMode;
                    rows.Add(rowScrollRegion);
                }

                // With a split, the first region is frozen and FixedOnScreen when panes are
                // frozen, and ResizableOnScreen otherwise. A frozen region ends FrozenRows - 1
                // rows after its start, clamped to the last row; a start of 0 with 3 frozen rows
                // ends at 2. An unfrozen region takes its preferred height from TopPaneHeight in
                // twips.
                if (rowItemCount > 1)
                {
                    var rowScrollRegion = rows[0];
                    rowScrollRegion.SizingMode = (frozen) ? SpreadsheetPaneRowColumnSizingMode.FixedOnScreen : SpreadsheetPaneRowColumnSizingMode.ResizableOnScreen;
                    rowScrollRegion.IsFrozen = frozen;
                    rowScrollRegion.StartIndex = Math.Min(unfrozenSettings.FirstRowInTopPane, maxRowIndex);

                    if (frozen)
                    {
                        rowScrollRegion.EndIndex = Math.Min(rowScrollRegion.StartIndex + frozenSettings.FrozenRows - 1, maxRowIndex);
                    }
                    else
                    {
                        rowScrollRegion.PreferredExtent = ConvertTwipsToPixels(unfrozenSettings.TopPaneHeight, true);
                    }
                }

                // The last region always fills and is never frozen. With one region it starts at
                // FirstRowInTopPane, and with two it starts at the pane settings'
                // FirstRowInBottomPane, clamped to the last row.
                var lastRowScrollRegion = rows.Last();
                lastRowScrollRegion.SizingMode = SpreadsheetPaneRowColumnSizingMode.Fill;
                lastRowScrollRegion.IsFrozen = false;
                lastRowScrollRegion.StartIndex = Math.Min(rowItemCount == 1 ? unfrozenSettings.FirstRowInTopPane : paneSettings.FirstRowInBottomPane, maxRowIndex);

                // When frozen, the scrolling region must begin after the frozen rows. For example,
                // a frozen end of 2 with a bottom start of 1 moves the start to 3.
                if ((rowItemCount > 1) && (frozen) && (lastRowScrollRegion.StartIndex <= rows[0].EndIndex))
                {
                    lastRowScrollRegion.StartIndex = rows[0].EndIndex + 1;
                }

                // Reset the collection of columns that we're displaying.
                Queue<SpreadsheetColumnScrollRegion> removedColumns = new Queue<SpreadsheetColumnScrollRegion>();
                foreach (SpreadsheetColumnScrollRegion column in columns)
                {
                    removedColumns.Enqueue(column);
                }

                columns.Clear();
                for (int columnItemIndex = 0; columnItemIndex < colItemCount; columnItemIndex++)
                {
                    SpreadsheetColumnScrollRegion columnScrollRegion = removedColumns.Count > 0 ? removedColumns.Dequeue() : new SpreadsheetColumnScrollRegion();
                    columnScrollRegion.ScrollInfo.ScrollCallback = this.ScrollColumns;
                    columnScrollRegion.ScrollInfo.VerifyRangeCallback = this.VerifyColumnScrollRange;
                    columnScrollRegion.ConvertItemUnitsToPixels = this.GetPixelsFromColumnItemPosUnits;
                    columnScrollRegion.ConvertPixelsToItemUnits = this.GetItemPosUnitFromColumnPixels;
                    columnScrollRegion.GetItemPosition = worksheet.GetColumnPosition;
                    columnScrollRegion.GetItemPositionFromOffset = this.GetColumnPositionFromOffset;
                    columnScrollRegion.GetVisibleItemPositions = this.GetVisibleColumns;
                    columnScrollRegion.SetItemExtent = this.ResizeColumn;
                    columnScrollRegion.SetItemExtentForMany = this.ResizeColumns;
                    columnScrollRegion.SetItemExtentForAll = (size) => this.ResizeAllColumns(size);
                    columnScrollRegion.GetHeaderText = (useR1C1 ? this.GetColumnHeaderTextR1C1 : (Func<int, string>)this.GetColumnHeaderTextA1);
                    columnScrollRegion.ZoomLevel = this.ZoomLevel;
                    columnScrollRegion.DpiY = this._dpiY;
                    columnScrollRegion.DpiX = this._dpiX;
                    columnScrollRegion.PixelSizeX = this._pixelSizeX;
                    columnScrollRegion.PixelSizeY = this._pixelSizeY;
                    columnScrollRegion.ResourceProvider = ResourceProvider;
                    columnScrollRegion.MaxItemIndex = maxColumnIndex;
                    columnScrollRegion.MaxItemExtent = 65535;
                    columnScrollRegion.HeaderFont = normalFont;
                    columnScrollRegion.SheetPaneOwner = this;
                    columnScrollRegion.AreHeadersVisible = showHeaders;
                    columnScrollRegion.SelectionMode = selectionMode;
                    columns.Add(columnScrollRegion);
                }

                if (colItemCount > 1)
                {
                    var columnScrollRegion = columns[0];
                    columnScrollRegion.SizingMode = (frozen) ? SpreadsheetPaneRowColumnSizingMode.FixedOnScreen : SpreadsheetPaneRowColumnSizingMode.ResizableOnScreen;
                    columnScrollRegion.IsFrozen = frozen;
                    columnScrollRegion.StartIndex = Math.Min(unfrozenSettings.FirstColumnInLeftPane, maxColumnIndex);

                    if (frozen)
                    {
                        columnScrollRegion.EndIndex = Math.Min(columnScrollRegion.StartIndex + frozenSettings.FrozenColumns - 1, maxColumnIndex);
                    }
                    else
                    {
                        columnScrollRegion.PreferredExtent = ConvertTwipsToPixels(unfrozenSettings.LeftPaneWidth, false);
                    }
                }

                var lastColumnScrollRegion = columns.Last();
                lastColumnScrollRegion.SizingMode = SpreadsheetPaneRowColumnSizingMode.Fill;
                lastColumnScrollRegion.IsFrozen = false;
                lastColumnScrollRegion.StartIndex = Math.Min(colItemCount == 1 ? unfrozenSettings.FirstColumnInLeftPane : paneSettings.FirstColumnInRightPane, maxColumnIndex);

                // When frozen, the scrolling column region must begin after the frozen columns, as
                // with rows.
                if ((colItemCount > 1) && (frozen) && (lastColumnScrollRegion.StartIndex <= columns[0].EndIndex))
                {
                    lastColumnScrollRegion.StartIndex = columns[0].EndIndex + 1;
                }

                // One pane is made for each row and column region pair, row by row. A previous
                // pane is reused only when it is bound to the same two region objects, and new
                // panes are built around those regions, the selection factory and this manager.
                SpreadsheetPane[] removedPanes = panes.ToArray();
                panes.Clear();
                for (int rowItemIndex = 0; rowItemIndex < rows.Count; rowItemIndex++)
                {
                    SpreadsheetRowScrollRegion rowPaneItem = rows[rowItemIndex];

                    for (int columnItemIndex = 0; columnItemIndex < columns.Count; columnItemIndex++)
                    {
                        SpreadsheetColumnScrollRegion columnPaneItem = columns[columnItemIndex];

                        // Find a pane that we can reuse
                        SpreadsheetPane spreadsheetPane = null;
                        foreach (SpreadsheetPane removedPane in removedPanes)
                        {
                            if ((removedPane.RowScrollRegion == rowPaneItem) && (removedPane.ColumnScrollRegion == columnPaneItem))
                            {
                                spreadsheetPane = removedPane;
                                break;
                            }
                        }

                        if (spreadsheetPane == null)
                        {
                            spreadsheetPane = new SpreadsheetPane(rowPaneItem, columns[columnItemIndex], this._selectionFactory, this);
                        }

                        // Each pane's selection is limited to the rows and columns of
                        // _maxRangeAddress.
                        var spreadsheetSelection = spreadsheetPane.Selection;
                        spreadsheetSelection.AvailableColumnRange = new Range<int>(_maxRangeAddress.FirstColumn, _maxRangeAddress.LastColumn);
                        spreadsheetSelection.AvailableRowRange = new Range<int>(_maxRangeAddress.FirstRow, _maxRangeAddress.LastRow);
                        panes.Add(spreadsheetPane);
                    }
                }

                // Initialize the selection in each of the panes.
                InitializePaneSelectionFromWorksheet();

                // Attempt to retain the previous pane.
                if (currentActivePane != null)
                {
                    SpreadsheetPane activePane = this.GetPaneToActivate(null);
                    if (activePane != currentActivePane)
                    {
                        SpreadsheetSelection currentSelection = currentActivePane.Selection;
                        SpreadsheetSelection selection = activePane.Selection;
                        selection.ResetSelection(
                            currentSelection.CellRanges.ToArray(),
                            currentSelection.ActiveCell,
                            currentSelection.ActiveCellRangeIndex,
                            false);
                    }
                }
            }
            finally
            {
                // Make sure the scroll bars get updated.
                SetFlag(InternalFlags.HasScrollBarChanged, true);

                // Make sure the resource provider gets updated.
                SetFlag(InternalFlags.HasResourceProviderChanged, true);

                // Update the active panes
                this.VerifyActiveSelection();

                // Reset the update mode on the collections so they will throw notifications when they change.
                rows.EndUpdate();
                columns.EndUpdate();
                panes.EndUpdate();

                // Always update the frozen pane value after its set to ensure it gets set if an exception is raised after this call.
                SetNotificationFlag(InternalFlags.HasFrozenPanes, frozen);
            }
        }
        #endregion //InitializeRowsAndColumns

        #endregion //Private Methods

        #endregion //Methods
    }
}
