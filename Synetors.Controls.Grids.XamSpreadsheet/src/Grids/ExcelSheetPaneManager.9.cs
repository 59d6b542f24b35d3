/*
 * Implements several private helpers of the spreadsheet pane manager. HideRows hides or unhides
 * the row ranges selected in the active pane on every selected tab, but only after a protection
 * check. InitializeFormatter builds the display details for one cell value: alignment, indents,
 * available width, formatted text, and which columns or rows the text overflows into or is clipped
 * at. InitializeHeaderProperties copies the worksheet's header, zoom, font and selection settings
 * onto every row and column scroll region. InitializePositions works out how far a scroll region
 * can reach and loads its visible item positions through caller-supplied delegates, so the same
 * code serves rows and columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using System.Windows;
using EDW = Synetors.Documents.Excel.ExcelDefaultableBoolean;

namespace Synetors.Controls.Grids
{
    internal partial class ExcelSheetPaneManager : Synetors.PropertyChangeNotifierExtended, Synetors.Controls.Grids.Primitives.ISpreadsheetPaneOwner
    {
        #region Methods (6)

            #region Private (6)

            /// <summary>
            /// Hides rows when hide is true and unhides them otherwise. The row ranges come from
            /// the active pane's selection only, and the same ranges are applied to the worksheet
            /// of each selected tab.
            /// </summary>
            private void HideRows(bool hide)
            {
                SpreadsheetPane activePane = ActivePane;
                SpreadsheetSelection selection = activePane.Selection;

                // A null or false result shows the InvalidProtectedWorksheetChange prompt and
                // returns before any worksheet is touched. Only a true result lets the change go
                // ahead.
                bool? workSheetProtectionState = GetSelectedTabProtectionState(WorksheetProtectionType.FormatRows);
                if (workSheetProtectionState == null || !workSheetProtectionState.Value)
                {
                    _onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                    return;
                }

                foreach (SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
                {
                    Worksheet worksheet = tab.Worksheet;

                    foreach (Range<int> range in selection.AllRows)
                    {
                        // Range ends are inclusive, so a range from 3 to 5 gives a count of 3
                        // rows.
                        int count = range.End - range.Start + 1;

                        if (hide)
                            worksheet.HideRows(range.Start, count);
                        else
                            worksheet.UnhideRows(range.Start, count);
                    }
                }
            }

            /// <summary>
            /// Stores the workbook's screen DPI: the horizontal value is read with false and the
            /// vertical value with true.
            /// </summary>
            void InitializeDpi()
            {
                _dpiX = Synetors.Documents.Excel.Workbook.GetScreenDpi(this._worksheet.Workbook, false);
                _dpiY = Synetors.Documents.Excel.Workbook.GetScreenDpi(this._worksheet.Workbook, true);
            }

            /// <summary>
            /// Reads the read-only format of the cell at the info's start row and column, then
            /// hands off to the full overload.
            /// </summary>
            SpreadsheetCellValueInfo InitializeFormatter(SpreadsheetCellValueInfo info, bool? hasVisitedHyperlink)
            {
                WorksheetCellFormatData format = this.GetCellFormatElementReadOnly(info.RowWithValue, info.StartRowIndex, info.StartColumnIndex);
                return this.InitializeFormatter(info, hasVisitedHyperlink, format);
            }

            /// <summary>
            /// Fills info in place and returns it. Indents are read in indent levels, scaled to
            /// pixels, then padded. The method measures the pixel width across the value's columns
            /// and lays out the text in that width. If the text does not fit, it moves the value's
            /// start or end column and may set clip columns. Last, it sets ClipRows from the
            /// vertical fit.
            /// </summary>
            SpreadsheetCellValueInfo InitializeFormatter(SpreadsheetCellValueInfo info, bool? hasVisitedHyperlink,
                WorksheetCellFormatData format,
                bool canUseFormatForegroundBrush = true)
            {
                // In formula view, a cell's formula is shown. A cell with no formula (a null
                // result) falls back to its value.
                if (this._showFormulasInCells)
                    info.Value = info.RowWithValue.GetCellFormula(info.ColumnIndexForValue) ?? info.RowWithValue.GetCellValue(info.ColumnIndexForValue);
                else
                    info.Value = info.RowWithValue.GetCellValue(info.ColumnIndexForValue);

                HorizontalCellAlignment horizontalAlignment = format.AlignmentResolved;

                if (horizontalAlignment == HorizontalCellAlignment.General)
                {
                    // Get actual general alignment given the cell data
                    horizontalAlignment = SpreadsheetUtilities.GetGeneralAlignment(info.Value, format, this._worksheet.Workbook);
                }

                info.HorizontalAlignment = horizontalAlignment;
                // The indents are still in indent levels here. Left and right are scaled by the
                // worksheet's IndentWidth further down, but top and bottom are not.
                info.BottomIndent = (short)format.ComputedBottomIndent;
                info.LeftIndent = (short)format.ComputedLeftIndent;
                info.RightIndent = (short)format.ComputedRightIndent;
                info.TopIndent = (short)format.ComputedTopIndent;
                info.Rotation = (short)format.ComputedRotation;
                info.ShrinkToFit = format.ComputedShrinkToFit;
                info.VerticalAlignment = format.ComputedVerticalAlignment;
                info.ComputedWrapText = format.ComputedWrapText;
                info.WrapText = format.WrapTextResolved == EDW.True;

                info.ValueStartColumnIndex = info.StartColumnIndex;
                info.ValueEndColumnIndex = info.EndColumnIndex;
                // Any non-null value marks the cell as having a hyperlink, whether visited or not.
                // Only true is later passed on as visited styling.
                info.HasHyperlink = hasVisitedHyperlink != null;

                // Formula view shows every non-string value left-aligned, and turns Fill into
                // Left. Both the local and info copies are updated, so the later switches see the
                // same alignment.
                if (this._showFormulasInCells)
                {
                    if (info.Value != null && !(info.Value is string))
                        horizontalAlignment = HorizontalCellAlignment.Left;
                    else if (horizontalAlignment == HorizontalCellAlignment.Fill)
                        horizontalAlignment = HorizontalCellAlignment.Left;

                    info.HorizontalAlignment = horizontalAlignment;
                }

                double horizontalExtent;
                // Both positions start as the value's first column. targetPosition is moved to the
                // last value column only when the value spans several columns.
                WorksheetItemPosition targetPosition, startPosition = (targetPosition = this._worksheet.GetColumnPosition(info.ValueStartColumnIndex));

                // Unmerged Fill and CenterAcrossSelection cells widen their span to the next
                // clipping column, up to the sheet's last column. This lets the text use the
                // neighbouring columns.
                if (!info.IsMergedCell &&
                    (horizontalAlignment == HorizontalCellAlignment.Fill || horizontalAlignment == HorizontalCellAlignment.CenterAcrossSelection))
                {
                    info.EndColumnIndex = info.RowWithValue.GetNextClippingColumn(info.ColumnIndexForValue, this._maxRangeAddress.LastColumn, info.HorizontalAlignment);
                    info.ValueEndColumnIndex = info.EndColumnIndex;
                }

                // Converts indent levels to pixels. For example, 2 levels with an IndentWidth of 9
                // give 18.
                int indentWidth = this._worksheet.IndentWidth;
                info.LeftIndent *= (short)indentWidth;
                info.RightIndent *= (short)indentWidth;

                // These are the scaled indents before padding is added. The Distributed
                // redistribution below uses them.
                short leftIndent = info.LeftIndent;
                short rightIndent = info.RightIndent;

                // The padding is split unevenly, with the odd unit on the right. A padding of 5
                // gives 2 on the left and 3 on the right. Wrapped text always gets both sides.
                // Otherwise the alignment decides, and Center, CenterAcrossSelection and General
                // get no padding.
                int columnWidthPadding = this._worksheet.GetColumnWidthPadding();
                int columnWidthHalfPadding = columnWidthPadding / 2;

                if (info.ComputedWrapText)
                {
                    info.LeftIndent += (short)columnWidthHalfPadding;
                    info.RightIndent += (short)(columnWidthPadding - columnWidthHalfPadding);
                }
                else
                {
                    switch (horizontalAlignment)
                    {
                        case HorizontalCellAlignment.Left:
                        case HorizontalCellAlignment.Fill:
                            info.LeftIndent += (short)columnWidthHalfPadding;
                            break;
                        case HorizontalCellAlignment.Right:
                            info.RightIndent += (short)(columnWidthPadding - columnWidthHalfPadding);
                            break;
                        case HorizontalCellAlignment.Justify:
                        case HorizontalCellAlignment.Distributed:
                            info.LeftIndent += (short)columnWidthHalfPadding;
                            info.RightIndent += (short)(columnWidthPadding - columnWidthHalfPadding);
                            break;
                    }
                }

                // For one column, the usable width is that column's extent. For several columns,
                // it runs from the first column's offset to the last column's end. In both cases
                // the width is converted to pixels and the left and right indents are subtracted.
                if (info.ValueEndColumnIndex == info.ValueStartColumnIndex)
                    horizontalExtent = this.GetPixelsFromColumnItemPosUnits(targetPosition.Extent) - (info.LeftIndent + info.RightIndent);
                else
                {
                    targetPosition = this._worksheet.GetColumnPosition(info.ValueEndColumnIndex);
                    long length = targetPosition.End - startPosition.Offset;
                    horizontalExtent = this.GetPixelsFromColumnItemPosUnits(length) - (info.LeftIndent + info.RightIndent);
                }

                // Keeps the unclamped width, which may be zero or negative, for the Distributed
                // calculation.
                double totalIndent = horizontalExtent;

                // Clamped so text layout always gets at least 1 pixel of width.
                if (horizontalExtent < 1)
                    horizontalExtent = 1;

                IGTextAlignment textAlignment;

                // Maps the cell alignment to the text alignment. General and any unlisted value
                // map to Left, and CenterAcrossSelection maps to Center.
                switch (info.HorizontalAlignment)
                {
                    case HorizontalCellAlignment.General:
                    default:
                        textAlignment = IGTextAlignment.Left;
                        break;
                    case HorizontalCellAlignment.Right:
                        textAlignment = IGTextAlignment.Right;
                        break;
                    case HorizontalCellAlignment.Left:
                        textAlignment = IGTextAlignment.Left;
                        break;
                    case HorizontalCellAlignment.Center:
                        textAlignment = IGTextAlignment.Center;
                        break;
                    case HorizontalCellAlignment.Fill:
                        textAlignment = IGTextAlignment.Fill;
                        break;
                    case HorizontalCellAlignment.Justify:
                        textAlignment = IGTextAlignment.Justify;
                        break;
                    case HorizontalCellAlignment.CenterAcrossSelection:
                        textAlignment = IGTextAlignment.Center;
                        break;
                    case HorizontalCellAlignment.Distributed:
                        textAlignment = IGTextAlignment.Distributed;
                        break;
                }

                SpreadsheetText formattedText = this.GetFormattedText(info, horizontalExtent, textAlignment, format, canUseFormatForegroundBrush, format.FontUnderlineStyleResolved, hasVisitedHyperlink == true);
                info.FormattedText = formattedText;

                // Worked example: a 105px column with 10px indents on each side and a padding of 5
                // gives LeftIndent 12, RightIndent 13 and a width of 80. If the text is 90px,
                // extra = 80+20-90 = 10, so 5 goes before and 5 after. LeftIndent becomes 12-5 = 7
                // and RightIndent becomes 13-5 = 8.
                if (info.ComputedWrapText &&
                    info.HorizontalAlignment == HorizontalCellAlignment.Distributed
                    && horizontalExtent < formattedText.Width)
                {
                    // take the extra space and put some before, some after...
                    double extra = totalIndent + (leftIndent + rightIndent) - formattedText.Width;
                    short beforeExtra = (short)(extra / 2.0);
                    short afterExtra = (short)(extra - beforeExtra);

                    info.LeftIndent -= (short)Math.Max(leftIndent - beforeExtra, 0);
                    info.RightIndent -= (short)Math.Max(rightIndent - afterExtra, 0);
                }

                // Null clip columns mean the text is not clipped horizontally.
                info.ClipStartColumnIndex = info.ClipEndColumnIndex = null;

                if (this._showFormulasInCells)
                {
                    // Clip if showing formulas
                    info.ClipStartColumnIndex = info.ValueStartColumnIndex;
                    info.ClipEndColumnIndex = info.ValueEndColumnIndex;
                }
                else if (!info.ComputedWrapText && !info.ShrinkToFit)
                {
                    switch (info.HorizontalAlignment)
                    {
                        case HorizontalCellAlignment.Fill:
                            if (horizontalExtent < formattedText.Width)
                            {
                                info.ClipStartColumnIndex = info.ValueStartColumnIndex;
                                info.ClipEndColumnIndex = info.ValueEndColumnIndex;
                            }
                            break;
                        // Left-aligned text that is too wide overflows to the right. Its end
                        // column is the one containing start offset + left indent + text width,
                        // all in item-position units.
                        case HorizontalCellAlignment.Left:
                            if (horizontalExtent < formattedText.Width)
                            {
                                long formattedTextPixelPos = GetItemPosUnitFromColumnPixels(formattedText.Width);
                                info.ValueEndColumnIndex = (short)this.GetColumnPositionFromOffset(startPosition.Offset + GetItemPosUnitFromColumnPixels(info.LeftIndent) + formattedTextPixelPos).Index;

                                if (info.IsMergedCell)
                                {
                                    // Clip merged cells right away
                                    if (info.ValueEndColumnIndex > info.EndColumnIndex)
                                        info.ClipEndColumnIndex = info.EndColumnIndex;
                                }
                                else
                                {
                                    // An unmerged cell looks for a clipping column between its end
                                    // column and the overflow end. If one comes before the
                                    // overflow end, the text is clipped there.
                                    short nextClippingColumn = info.RowWithValue.GetNextClippingColumn(info.EndColumnIndex, info.ValueEndColumnIndex, (HorizontalCellAlignment?)null);
                                    if (nextClippingColumn < info.ValueEndColumnIndex)
                                        info.ClipEndColumnIndex = nextClippingColumn;
                                }
                            }
                            break;
                        // Right-aligned text overflows to the left. Its start column is found by
                        // stepping back the text width from the last column's end minus the right
                        // indent, never below offset 0.
                        case HorizontalCellAlignment.Right:
                            if (horizontalExtent < formattedText.Width)
                            {
                                long formattedTextPixelPos = GetItemPosUnitFromColumnPixels(formattedText.Width);
                                long endOffset = targetPosition.End - GetItemPosUnitFromColumnPixels(info.RightIndent);
                                info.ValueStartColumnIndex = (short)this.GetColumnPositionFromOffset(Math.Max(endOffset - formattedTextPixelPos, 0)).Index;

                                if (info.IsMergedCell)
                                {
                                    // Clip merged cells right away
                                    if (info.ValueStartColumnIndex < info.StartColumnIndex)
                                        info.ClipStartColumnIndex = info.StartColumnIndex;
                                }
                                else
                                {
                                    // If a clipping column lies after the overflow start, the text
                                    // is clipped there instead of reaching further left.
                                    short prevClippingColumn = this.GetPreviousClippingColumn(info.StartColumnIndex, info.RowWithValue, info.ValueStartColumnIndex, (HorizontalCellAlignment?)null);
                                    if (prevClippingColumn > info.ValueStartColumnIndex)
                                        info.ClipStartColumnIndex = prevClippingColumn;
                                }
                            }
                            break;
                        // Centered text spreads evenly from the midpoint of the indented area.
                        // Half the text width is taken on each side of the midpoint, and the left
                        // side is floored at offset 0. Each side is then clipped like the left and
                        // right cases.
                        case HorizontalCellAlignment.Center:
                        case HorizontalCellAlignment.CenterAcrossSelection:
                            if (horizontalExtent < formattedText.Width)
                            {
                                long formattedTextPixelPos = GetItemPosUnitFromColumnPixels(formattedText.Width);
                                long endOffset = targetPosition.End - GetItemPosUnitFromColumnPixels(info.RightIndent);
                                long startOffset = startPosition.Offset + GetItemPosUnitFromColumnPixels(info.LeftIndent);
                                long mid = startOffset + (endOffset - startOffset) / 2;

                                info.ValueStartColumnIndex = (short)this.GetColumnPositionFromOffset(Math.Max(mid - formattedTextPixelPos / 2, 0)).Index;
                                info.ValueEndColumnIndex = (short)this.GetColumnPositionFromOffset(mid + formattedTextPixelPos / 2).Index;

                                if (info.IsMergedCell)
                                {
                                    // Clip merged cells right away
                                    if (info.ValueEndColumnIndex > info.EndColumnIndex)
                                        info.ClipEndColumnIndex = info.EndColumnIndex;
                                    if (info.ValueStartColumnIndex < info.StartColumnIndex)
                                        info.ClipStartColumnIndex = info.StartColumnIndex;
                                }
                                else
                                {
                                    short nextClippingColumn = info.RowWithValue.GetNextClippingColumn(info.EndColumnIndex, info.ValueEndColumnIndex, (HorizontalCellAlignment?)null);
                                    if (nextClippingColumn < info.ValueEndColumnIndex)
                                        info.ClipEndColumnIndex = nextClippingColumn;

                                    short prevClippingColumn = this.GetPreviousClippingColumn(info.StartColumnIndex, info.RowWithValue, info.ValueStartColumnIndex, (HorizontalCellAlignment?)null);
                                    if (prevClippingColumn > info.ValueStartColumnIndex)
                                        info.ClipStartColumnIndex = prevClippingColumn;
                                }
                            }
                            break;
                    }
                }

                // The vertical fit uses the height from the top of the start row to the bottom of
                // the end row. The top and bottom indents are subtracted, and the result is
                // floored at 0. ClipRows is set when the text is taller than that height.
                WorksheetItemPosition topPosition = this._worksheet.GetRowPosition(info.StartRowIndex);
                WorksheetItemPosition bottomPosition = info.StartRowIndex != info.EndRowIndex ? this._worksheet.GetRowPosition(info.EndRowIndex) : topPosition;

                long verticalExtent = bottomPosition.End - topPosition.Offset;

                double pixelTotalIndent = Math.Max(this.GetPixelsFromRowItemPosUnits(verticalExtent) - (info.TopIndent + info.BottomIndent), 0);

                info.ClipRows = pixelTotalIndent < formattedText.Height;

                return info;
            }

            /// <summary>
            /// Clears the header-changed flag first, then pushes the same header visibility, zoom,
            /// font and selection mode onto every row and column region.
            /// </summary>
            void InitializeHeaderProperties()
            {
                this.SetFlag(InternalFlags.HasHeaderPropertiesChanged, false);

                bool headersVisible = this._worksheet.DisplayOptions.ShowRowAndColumnHeaders;
                // Magnification is stored as a percentage, so 150 gives a zoom of 1.5.
                this.ZoomLevel = this._worksheet.DisplayOptions.MagnificationInNormalView / 100.0;

                Workbook workbook = this._worksheet.Workbook;
                // The normal style's font snapshot is cached in a field and shared by all regions.
                WorkbookFontSnapshot normalStyleFont = this._normalStyleFont = this._normalStyleFont.Create(workbook.Styles.NormalStyle.StyleFormatInternal);
                WorksheetProtectedSelectionMode selectionMode = this.GetResolvedCellSelectionMode();

                foreach (SpreadsheetScrollRegion region in RowItems)
                {
                    region.AreHeadersVisible = headersVisible;
                    region.HeaderFont = normalStyleFont;
                    region.ZoomLevel = ZoomLevel;
                    region.SelectionMode = selectionMode;
                }

                foreach (SpreadsheetScrollRegion region in ColumnItems)
                {
                    region.AreHeadersVisible = headersVisible;
                    region.HeaderFont = normalStyleFont;
                    region.ZoomLevel = ZoomLevel;
                    region.SelectionMode = selectionMode;
                }
            }

            /// <summary>
            /// getMethod receives the start index, the maximum extent in item-position units and
            /// the last allowed index. Its result is stored in the region along with the
            /// neighbouring visible item on each side.
            /// </summary>
            void InitializePositions(SpreadsheetScrollRegion item,
                double maximumAvailableExtent,
                double extraExtent,
                Func<int, long, int, IList<WorksheetItemPosition>> getMethod, 
                Func<double, long> getItemPosUnits,
                Func<int, int?> getPreviousVisibleItem, 
                Func<int, int?> getNextVisibleItem,
                int maxItemIndex)
            {
                double maxByPreferredExtent;
                int lastItemPossible;
                // A frozen region has no extent limit of its own but stops at its EndIndex. An
                // unfrozen region may use its preferred extent plus extraExtent and run up to
                // maxItemIndex.
                if (item.IsFrozen)
                {
                    maxByPreferredExtent = double.MaxValue;
                    lastItemPossible = item.EndIndex;
                }
                else
                {
                    maxByPreferredExtent = item.PreferredExtentResolved + extraExtent;
                    lastItemPossible = maxItemIndex;
                }

                if (maxByPreferredExtent > maximumAvailableExtent)
                    maxByPreferredExtent = maximumAvailableExtent;

                // Turns a screen extent into an unzoomed extent, adding back the part of the start
                // item that is scrolled out of view. For example, an extent of 300 with 20 out of
                // view at zoom 2 gives (300+40)/2 = 170. The limit stays unscaled only while it is
                // still double.MaxValue.
                if (maxByPreferredExtent != double.MaxValue)
                {
                    maxByPreferredExtent += item.StartIndexOutOfViewExtent * this._zoomLevel;
                    maxByPreferredExtent /= this._zoomLevel;
                }

                long maxPreferredExtent = getItemPosUnits(maxByPreferredExtent);
                IList<WorksheetItemPosition> positions = getMethod(item.StartIndex, maxPreferredExtent, lastItemPossible);
                // Neighbours are looked up only when positions are returned. The previous item is
                // skipped when the first position is index 0, and the next item is skipped when
                // the last position is maxItemIndex. In those cases the value is null.
                int? previousIndex = positions != null && positions.Count > 0 && positions[0].Index != 0 ? getPreviousVisibleItem(positions[0].Index) : null;
                int? nextIndex = positions != null && positions.Count > 0 && positions[positions.Count - 1].Index != maxItemIndex ? getNextVisibleItem(positions[positions.Count - 1].Index) : null;

                item.PreviousVisibleItemIndex = previousIndex;
                item.NextVisibleItemIndex = nextIndex;

                item.ItemPositions.ReInitialize(positions);
            }
            #endregion // Private
        #endregion // Methods
    }
}
