/*
 * Helpers for the spreadsheet pane manager that turn worksheet cells into render-ready text and
 * formats, and that answer layout, selection and navigation questions for the panes. Cell text is
 * built by GetFormattedText, which also records several display flags on the
 * SpreadsheetCellValueInfo it is given. Overflow is decided by GetLeadingOrTrailingValueInfo and
 * GetPreviousClippingColumn, which search a row for neighbouring values that may spill across a
 * column edge. Merged-region infos and resolved render formats are memoized, the first in
 * _cachedMergedInfos checked against _cellValueChangedVersion, the second in a cache the caller
 * passes in. Other helpers extend selections, map panes to corners, choose the pane to activate,
 * find table ranges to jump to and convert sheet units to logical pixels scaled by _dpiX.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;

namespace Synetors.Controls.Grids
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
	{
        #region Methods
        
        #region Private Methods
        
        #region GetFormattedText
        /// <summary>
        /// Returns the laid-out text and run properties for one cell. Callers must also read info
        /// afterwards, because UnderlineInfo, DisplaysHashes, IsInvalidDateTime and ForegroundBrush
        /// are overwritten on it. Rich FormattedString values are laid out run by run. Any other
        /// value is first turned into its displayed text by the row, and that text is then laid out
        /// with the cell format's font.
        /// </summary>
        private SpreadsheetText GetFormattedText(SpreadsheetCellValueInfo info, double availableWidth, IGTextAlignment textAlignment,
            WorksheetCellFormatData format, bool canUseFormatForegroundBrush, FontUnderlineStyle underlineStyle, bool isVisitedHyperlink)
        {
            IGFormattedText fText;
            IGTextRunProperties txtRunProperties;
            Brush fClr;
            double actualTextWidth;
            TextWrapping textWrapping;
            // The layout width is limited to availableWidth only when the text wraps or the
            // alignment is Fill. For a 50-pixel, non-wrapping, Left-aligned cell, 0 is passed
            // instead of 50.
            actualTextWidth = info.ComputedWrapText ||
                info.HorizontalAlignment == HorizontalCellAlignment.Fill ? availableWidth : 0;
            textWrapping = info.ComputedWrapText ? TextWrapping.Wrap : TextWrapping.NoWrap;

            // Rich text never gets the hash or invalid-date flags, so both are cleared here. The
            // plain-text branch computes them from the formatted result instead.
            if (info.Value is FormattedString)
            {
                if (TextMetricsProviderBase.ShouldAddUnderlineHeight(underlineStyle))
                {
                    Brush fgBrush = null;
                    // Underline height is measured from run properties built from the cell
                    // format's font. The brush that this call returns through fgBrush is not used.
                    var txtRunProps = _renderCache.GetTextRunProperties(new ResolvedWorksheetCellFormatDataFont(format), ref fgBrush);
                    // The DPI ratio scales the measurement; at 144 dpi it is 1.5. The ushort cast
                    // truncates any fractional height.
                    ushort underlineHeight = (ushort)WpfTextMetricsProvider.GetUnderlineHeight(txtRunProps, _dpiY / 96);
                    info.UnderlineInfo = AccountingUnderlineInfo.Create(underlineHeight, underlineStyle == FontUnderlineStyle.SingleAccounting, _worksheet, info.Value, format);
                }
                else
                {
                    info.UnderlineInfo = null;
                }

                info.DisplaysHashes = false;
                info.IsInvalidDateTime = false;

                var fs = info.Value as FormattedString;
                // Visited hyperlinks draw their runs with the followed-hyperlink brush factory,
                // and all other rich text uses the ordinary cached brush factory.
                var clrFac = isVisitedHyperlink ? WorkbookBrushFactory.CachedSolidColorBrushForFollowedHyperlinks : WorkbookBrushFactory.CachedSolidColorBrush;
                // The flag passed is the inverse of ComputedWrapText. That is the same condition
                // under which the plain-text branch strips carriage returns.
                var src = new FormattedStringTextSource(fs, format, !info.ComputedWrapText, clrFac);
                // The paragraph's default run properties come from the font of the first
                // character, index 0, resolved against the cell format.
                var fontResolved = new FormattedStringFontResolved(fs.GetFont(0), format);
                if (isVisitedHyperlink)
                    fClr = SpreadsheetUtilities.CreateFollowedHyperlinkBrush(this._worksheet.Workbook);
                else
                    fClr = null;
                // fClr is passed by ref, so the brush later stored in info.ForegroundBrush is
                // whatever GetTextRunProperties leaves in it, not necessarily the value set just
                // above.
                txtRunProperties = _renderCache.GetTextRunProperties(fontResolved, ref fClr);
                var parProps = new IGTextParagraphProperties(FlowDirection.LeftToRight, txtRunProperties, textWrapping, textAlignment);
                // The full length of the text source is handed over, so every run of the
                // FormattedString is laid out.
                fText = new MultilineFormattedText(
                    src,
                    txtRunProperties,
                    parProps,
                    actualTextWidth,
                    src.Length);                
            }
            else
            {
                // need to text format the data
                GetCellTextParameters gctParams = new GetCellTextParameters(info.ColumnIndexForValue);
                // AsDisplayed with no prevented formatting types asks for the same text the cell
                // shows, with its number format applied.
                gctParams.TextFormatMode = TextFormatMode.AsDisplayed;
                gctParams.PreventTextFormattingTypes = PreventTextFormattingTypes.None;
                // The provider is supplied as a delegate, and each call of it creates a new
                // WpfTextMetricsProvider over this workbook.
                gctParams.MetricsProviderFactory = () => new WpfTextMetricsProvider(_worksheet.Workbook, true);
                GetCellTextResult result = info.RowWithValue.GetCellTextInternal(gctParams);
                string displayValue = result.Text;

                // Set only when all three hold: the result carries a numeric value (not NaN), it
                // was formatted by a date/time section, and ExcelDateToDateTime returns null for
                // that number.
                info.IsInvalidDateTime = !double.IsNaN(result.NumericValue) && result.FormattedAs == ValueFormatter.SectionType.DATETIME &&
                    ExcelCalcValue.ExcelDateToDateTime(_worksheet.Workbook, result.NumericValue, true, false) == null;
                

                // Line breaks are stripped before the hash check below, so that check sees the
                // single-line text that will be drawn.
                if (!info.ComputedWrapText)
                {
                    // if the cell's wraptext value is not set, we should ignore line breaks
                    displayValue = SpreadsheetUtilities.StripCarriageReturns(displayValue);
                }

                // Records whether the final display text consists entirely of hash characters.
                info.DisplaysHashes = SpreadsheetUtilities.AreAllHashes(displayValue);
                // The brush is chosen in priority order. The number format's colour wins when
                // canUseFormatForegroundBrush allows it. Otherwise a visited hyperlink whose
                // format uses the hyperlink foreground gets the followed-hyperlink brush.
                // Otherwise fClr stays null.
                if (result.Color != null && canUseFormatForegroundBrush)
                    fClr = SpreadsheetUtilities.GetFormatColorBrush(result.Color, _worksheet.Workbook.Palette);
                else if (isVisitedHyperlink && this.IsHyperlinkForeground(format))
                    fClr = SpreadsheetUtilities.CreateFollowedHyperlinkBrush(this._worksheet.Workbook);
                else
                    fClr = null;

                // Run properties are resolved before the underline check because the underline
                // height below is measured from them. In this branch they come from the cell
                // format's font, not from a rich-text run.
                txtRunProperties = this._renderCache.GetTextRunProperties(new ResolvedWorksheetCellFormatDataFont(format), ref fClr);
                if (TextMetricsProviderBase.ShouldAddUnderlineHeight(underlineStyle))
                {
                    ushort underlineHeight = (ushort)WpfTextMetricsProvider.GetUnderlineHeight(txtRunProperties, _dpiY / 96);
                    info.UnderlineInfo = AccountingUnderlineInfo.Create(underlineHeight, underlineStyle == FontUnderlineStyle.SingleAccounting, _worksheet, info.Value, format);
                }
                else
                {
                    info.UnderlineInfo = null;
                }
                // Plain text goes through the render cache's GetFormattedText. Rich text instead
                // gets a new MultilineFormattedText on every call.
                fText = _renderCache.GetFormattedText(
                    displayValue,
                    actualTextWidth,
                    textAlignment,
                    textWrapping,
                    txtRunProperties);
            }
            // The brush is stored after GetTextRunProperties may have replaced it through the ref
            // parameter.
            info.ForegroundBrush = fClr;

            return new SpreadsheetText(fText, txtRunProperties);
        
        }
        #endregion // GetFormattedText

        #region GetHasVisitedHyperlink
        /// <summary>
        /// Three-state result: null when the cell has no hyperlink, otherwise the hyperlink's
        /// resolved visited state.
        /// </summary>
        private bool? GetHasVisitedHyperlink(WorksheetHyperlink hyperlink)
        {
            if (hyperlink == null)
                return null;
            else
                return hyperlink.GetIsVisitedResolved();
        }
        #endregion // GetHasVisitedHyperlink
            
        #region GetLeadingOrTrailingValueInfo

        /// <summary>
        /// Finds the nearest visible cell with a value before the edge column (leading) or after it
        /// (trailing) whose text overflows far enough to reach that edge. Returns null when there
        /// is no such cell, when the cell lies outside _maxRangeAddress, or when its format or
        /// merging stops the overflow.
        /// </summary>
        private SpreadsheetCellValueInfo GetLeadingOrTrailingValueInfo(bool leading, WorksheetRow row, short indexOfEdgeColumn)
        {
            short currentColumn = indexOfEdgeColumn;
            short? columnIndex;
            // A false second argument searches toward lower columns, so leading searches left and
            // trailing searches right. Hidden columns are stepped over by searching again from the
            // hidden one, and a null result ends the search.
            do
            {
                columnIndex = row.GetNextOrPreviousCellWithValue(currentColumn, !leading);
                if (columnIndex == null)
                    return null;

                currentColumn = columnIndex.Value;
            }
            while (this._worksheet.GetColumnBlock(currentColumn).Hidden);

            // ignore the value if it is outside of the allowed range
            if (leading && currentColumn < this._maxRangeAddress.FirstColumn)
                return null;

            if (!leading && currentColumn > this._maxRangeAddress.LastColumn)
                return null;

            // First asks for the cell info with the third argument false. Only when that yields
            // null are the overflow-blocking conditions below checked before asking again with
            // true.
            SpreadsheetCellValueInfo cInfo = this.GetCellInfo(row, columnIndex.Value, false, true);

            if (cInfo == null)
            {
                // the cell we found doesn't have any value

                // first check for it being part of a merged region
                if (this._worksheet.GetCellAssociatedMergedCellsRegion(row.Index, columnIndex.Value) != null)
                    return null;

                WorksheetCellFormatData format = this.GetCellFormatElementReadOnly(row, row.Index, columnIndex.Value);
                // Wrapped and shrink-to-fit text never overflows into neighbouring columns, so
                // such cells give no result.
                if (format.ComputedWrapText)
                    return null;

                bool shrinkToFit = format.ComputedShrinkToFit;
                if (shrinkToFit)
                    return null;

                HorizontalCellAlignment displayAlignment = format.AlignmentResolved;
                // General alignment is replaced by the alignment that the cell's value and format
                // imply, so the switch below sees a concrete alignment.
                if (displayAlignment == HorizontalCellAlignment.General)
                    displayAlignment = SpreadsheetUtilities.GetGeneralAlignment(
                        row.GetCellValue(columnIndex.Value), format, this._worksheet.Workbook);
                // A leading cell (to the left) is kept for Left, Fill, Center and other unlisted
                // alignments, but not for Right. A trailing cell is kept for Right, Center and
                // other unlisted ones, but not for Left or Fill. Justify and Distributed are never
                // kept.
                switch (displayAlignment)
                {
                    case HorizontalCellAlignment.Justify:
                    case HorizontalCellAlignment.Distributed:
                        return null;
                    case HorizontalCellAlignment.Fill:
                        if (!leading) return null;
                        break;
                    case HorizontalCellAlignment.Right:
                        if (leading) return null;
                        break;
                    case HorizontalCellAlignment.Left:
                        if (!leading) return null;
                        break;
                }

                cInfo = this.GetCellInfo(row, columnIndex.Value, true, true);
            }

            // Rejects values that stop short of the edge. For example, a leading value found at
            // column 2 whose overflow ends at column 4 cannot reach edge column 6, so the method
            // returns null.
            if ((leading && cInfo.ValueEndColumnIndex < indexOfEdgeColumn) ||
                (!leading && cInfo.ValueStartColumnIndex > indexOfEdgeColumn))
                return null;

            return cInfo;
        }
        #endregion // GetLeadingOrTrailingValueInfo

        #region GetMergedCellInfo

        /// <summary>
        /// Returns the cached value info for the merged region containing the cell, creating and
        /// caching it on first use. Returns null when the cell is not merged.
        /// </summary>
        private SpreadsheetCellValueInfo GetMergedCellInfo(int rowIndex, short columnIndex)
        {
            WorksheetMergedCellsRegion mergedRegion =
                this._worksheet.GetCellAssociatedMergedCellsRegion(rowIndex, columnIndex);

            if (mergedRegion != null)
            {
                SpreadsheetCellValueInfo cellInfo;
                if (!_cachedMergedInfos.TryGetValue(mergedRegion, out cellInfo))
                    _cachedMergedInfos[mergedRegion] = cellInfo = SpreadsheetUtilities.CreateCellInfo(mergedRegion);

                // A value version counter is incremented whenever a cell value change notification is signaled
                // from the underlying Worksheet object. If the merged cell info is still in the cache but the
                // counter has changed, check whether the value has changed and if it has, recreate the cached
                // cell info so that the updated value is displayed.
                else if (cellInfo.CellValueVersion != _cellValueChangedVersion)
                {
                    // The version is stamped before the value comparison, so later calls skip the
                    // comparison until _cellValueChangedVersion moves again.
                    cellInfo.CellValueVersion = _cellValueChangedVersion;
                    if (cellInfo.Value != cellInfo.RowWithValue.GetCellValueInternal(cellInfo.ColumnIndexForValue))
                        _cachedMergedInfos[mergedRegion] = cellInfo = SpreadsheetUtilities.CreateCellInfo(mergedRegion);
                }

                return cellInfo;
            }

            return null;
        }

        #endregion // GetMergedCellInfo

        #region GetNewSelectionRange

        /// <summary>
        /// Extends or shrinks the selection toward targetCell while keeping the active cell's range
        /// as the fixed anchor on the opposite side. Also reports which way the view should scroll.
        /// </summary>
        private SpreadsheetCellRange GetNewSelectionRange(Direction direction, SpreadsheetCell activeCell,
            SpreadsheetCellRange selectedRange, SpreadsheetCell targetCell, out Direction directionToBringIntoView)
        {
            // get the ranges for the active cell and the target
            SpreadsheetCellRange activeRange = this.GetCellRange(activeCell.Row, activeCell.Column);
            SpreadsheetCellRange newRange = this.GetCellRange(targetCell.Row, targetCell.Column);

            bool shrinking;

            directionToBringIntoView = direction;

            switch (direction)
            {
                // Moving left takes the further-left of the selection and target as the new first
                // column, and caps the right side at the further-right of the active range and
                // target. Example: selection 3-6, active 3, target 5 gives 3-5, which counts as
                // shrinking.
                case Direction.Left:
                    newRange = new SpreadsheetCellRange(
                        selectedRange.FirstRow,
                        Math.Min(selectedRange.FirstColumn, newRange.FirstColumn),
                        selectedRange.LastRow,
                        Math.Max(activeRange.LastColumn, newRange.LastColumn));
                    shrinking = newRange.FirstColumn >= selectedRange.FirstColumn;
                    break;
                case Direction.Right:
                // Any direction not listed, including Right, uses the rightward rule. It mirrors
                // Left: the active range bounds the left side, and the right side grows to cover
                // the target.
                default:
                    newRange = new SpreadsheetCellRange(
                        selectedRange.FirstRow,
                        Math.Min(activeRange.FirstColumn, newRange.FirstColumn),
                        selectedRange.LastRow,
                        Math.Max(selectedRange.LastColumn, newRange.LastColumn));
                    shrinking = newRange.LastColumn <= selectedRange.LastColumn;
                    break;
                // Vertical moves apply the same rule to rows and keep the selection's columns
                // unchanged.
                case Direction.Up:
                    newRange = new SpreadsheetCellRange(
                        Math.Min(selectedRange.FirstRow, newRange.FirstRow),
                        selectedRange.FirstColumn,
                        Math.Max(activeRange.LastRow, newRange.LastRow),
                        selectedRange.LastColumn);
                    shrinking = newRange.FirstRow >= selectedRange.FirstRow;
                    break;
                case Direction.Down:
                    newRange = new SpreadsheetCellRange(
                        Math.Min(activeRange.FirstRow, newRange.FirstRow),
                        selectedRange.FirstColumn,
                        Math.Max(selectedRange.LastRow, newRange.LastRow),
                        selectedRange.LastColumn);
                    shrinking = newRange.LastRow <= selectedRange.LastRow;
                    break;
            }

            // When the selection shrinks, the view is brought in on the opposite side, so the
            // direction is flipped. In the example above, Left becomes Right.
            if (shrinking)
            {
                // we might have to shrink on our other sides because of popping back out of merged areas,
                // so reduce first, then ensure the active cell's range is still included
                newRange = ReduceRangeForIntersectingMergedCells(newRange);
                // The union restores the active cell's range in case the merged-cell reduction cut
                // into it.
                newRange = newRange.Union(GetCellRange(activeCell.Row, activeCell.Column));
                directionToBringIntoView = SpreadsheetUtilities.FlipDirection(direction);
            }
            else
            {
                // A growing selection is widened to fully cover any merged regions it partly
                // overlaps.
                newRange = ExtendRangeForMergedCells(newRange);
            }

            return newRange;
        }

        #endregion // GetNewSelectionRange

        #region GetPane
        /// <summary>
        /// Maps a corner to the pane grid formed by the row scroll regions (Rows) and column scroll
        /// regions (Columns). With a single row region, Count - 1 is 0, so the bottom corners
        /// resolve to the top row of panes.
        /// </summary>
        private SpreadsheetPane GetPane(PaneLocation location)
        {
            if (this.Panes.Count == 0)
                return null;

            switch (location)
            {
                case PaneLocation.TopLeft:
                    return GetPane(0, 0);
                case PaneLocation.TopRight:
                    return GetPane(0, this.Columns.Count - 1);
                case PaneLocation.BottomLeft:
                    return GetPane(this.Rows.Count - 1, 0);
                case PaneLocation.BottomRight:
                    return GetPane(this.Rows.Count - 1, this.Columns.Count - 1);
            }

            // Any PaneLocation value not handled above falls back to the top-left pane.
            return GetPane(0, 0);
        }
        #endregion // GetPane

        #region GetPaneLocation
        /// <summary>
        /// Only index 1 counts as bottom or right. Index 0, and -1 when a region is not in the
        /// collection, both count as top or left.
        /// </summary>
        private PaneLocation? GetPaneLocation(SpreadsheetPane pane)
        {
            if (pane == null)
                return null;

            int row = this.Rows.IndexOf(pane.RowScrollRegion);
            int column = this.Columns.IndexOf(pane.ColumnScrollRegion);

            if (row == 1)
                return column == 1 ? PaneLocation.BottomRight : PaneLocation.BottomLeft;
            else if (column == 1)
                return PaneLocation.TopRight;
            else
                return PaneLocation.TopLeft;
        }
        #endregion // GetPaneLocation

        #region GetPaneToActivate

        /// <summary>
        /// Picks the pane to activate, in this order. First comes the worksheet's own ActivePane
        /// when it differs from the current one. Then the last pane when panes are frozen. Then
        /// pane 0 when no pane is active or only one exists. Otherwise the current pane is stepped
        /// forward or back, and a null next keeps the current index.
        /// </summary>
        private SpreadsheetPane GetPaneToActivate(bool? next)
        {
            int paneCount = this.Panes.Count;
            if (paneCount == 0)
                return null;

            // Selection info is verified before DisplayOptions.ActivePane is read, so the pane it
            // names is checked first.
            _worksheet.DisplayOptions.VerifySelectionInfo();
            SpreadsheetPane activePane = this.GetPane(_worksheet.DisplayOptions.ActivePane);
            if (activePane != null && activePane != this.ActivePane)
                return activePane;

            int activePaneIndex = Panes.IndexOf(ActivePane);
            if (_worksheet.DisplayOptions.PanesAreFrozen)
                activePaneIndex = paneCount - 1;
            else if (activePaneIndex < 0 || paneCount == 1)
                activePaneIndex = 0;
            else if (next != null)
            {
                // With two panes, both directions simply toggle between index 0 and index 1.
                if (paneCount == 2)
                    activePaneIndex = activePaneIndex == 0 ? 1 : 0;
                else
                {
                    // activate next pane in clockwise order for 'next' = true, appreoximately; counterclockwise for 'next' == false
                    int[] paneIndicesByStep = next.Value
                        ? new int[] { 1, 3, 0, 2 }
                        : new int[] { 2, 0, 3, 1 };
                    // Each array maps the current index to the next one. With next true the
                    // sequence is 0→1→3→2→0, and with next false it is the reverse, 0→2→3→1→0.
                    activePaneIndex = paneIndicesByStep[activePaneIndex];
                }
            } 
            
            return this.Panes[activePaneIndex];            
        }

        #endregion // GetPaneToActivate

        #region GetPixelsFromColumnItemPosUnits
        /// <summary>
        /// Converts 256ths of a character to logical pixels.
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        private double GetPixelsFromColumnItemPosUnits(long units)
        {
            // The sign is removed before conversion and restored afterwards, since only the
            // magnitude is converted. The magnitude is cast to int.
            bool negative = units < 0;

            // convert to non-native row metric, but not to twips - pixel conversion is possible directly.
            double pixels = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)Math.Abs(units), WorksheetColumnWidthUnit.Pixel, false);

            // convert from AB-measured pixels to our DPI (in case these differ--but only on WPF, not on Silverlight)
            pixels *= 96 / _dpiX;

            if (negative)
                pixels = -pixels;

            return pixels;
        }
        #endregion // GetPixelsFromColumnItemPosUnits

        #region GetPixelsFromRowItemPosUnits
        /// <summary>
        /// Converts twips to logical pixels.
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        private double GetPixelsFromRowItemPosUnits(long units)
        {
            // Same sign handling as the column conversion: only the magnitude is passed to the
            // twips conversion.
            bool negative = units < 0;
            double pixels = SpreadsheetUtilities.ConvertTwipsToLogicalPixels(Math.Abs(units));

            if (negative)
                pixels = -pixels;

            return pixels;
        }
        #endregion // GetPixelsFromRowItemPosUnits

        #region GetPreviousClippingColumn
        /// <summary>
        /// Returns the lowest column index that text ending at edgeIndex may extend back to. It
        /// stops just past the nearest visible previous value, a merged cell, or a cell whose
        /// format Alignment differs from alignmentToMatch. The result is never below minIndex.
        /// </summary>
        private short GetPreviousClippingColumn(
            short edgeIndex,
            WorksheetRow row,
            int minIndex, HorizontalCellAlignment? alignmentToMatch = null)
        {
            short? columnIndex = edgeIndex;

            // Steps back over hidden cells with values. The lifted comparison is false once no
            // previous value exists, which leaves columnIndex null and minIndex unchanged.
            while ((columnIndex = row.GetNextOrPreviousCellWithValue(columnIndex.Value, false)) >= minIndex &&
                    this._worksheet.GetColumnBlock(columnIndex.Value).Hidden)
                continue;

            // Example: edge 8, nearest visible previous value in column 3, minIndex 0 gives
            // minIndex 4, so the scan below covers columns 7 down to 4.
            if (columnIndex != null)
                minIndex = Math.Max(columnIndex.Value + 1, minIndex);

            for (int i = edgeIndex - 1, ii = minIndex; i >= ii; i--)
            {
                // look for a merged cell region
                if (_worksheet.GetCellAssociatedMergedCellsRegion(row.Index, (short)i) != null)
                {
                    minIndex = i + 1;
                    break;
                }

                WorksheetColumnBlock colBlock = _worksheet.GetColumnBlock((short)i);
                if (colBlock.Hidden)
                {
                    // Jumps to the first column of the hidden block; the loop's decrement then
                    // lands on the column just before the block.
                    i = (int)colBlock.FirstColumnIndex;
                    continue;
                }

                // The alignment check runs only when alignmentToMatch is given. It compares the
                // cell format's Alignment property as stored.
                if (alignmentToMatch != null &&
                    row.GetCellFormatInternal((short)i).Alignment != alignmentToMatch.GetValueOrDefault())
                {
                    minIndex = i + 1;
                    break;
                }
            }

            return (short)minIndex;
        }
        #endregion // GetPreviousClippingColumn

        #region GetRangeSize
        /// <summary>
        /// Returns the combined width and height of the columns and rows the range covers. An empty
        /// range gives Size.Empty.
        /// </summary>
        private Size GetRangeSize(SpreadsheetCellRange range)
        {
            if (range.IsEmpty)
                return Size.Empty;

            WorksheetItemPosition colFirst = _worksheet.GetColumnPosition(range.FirstColumn);
            WorksheetItemPosition colLast = _worksheet.GetColumnPosition(range.LastColumn);

            // Offsets and End values are cumulative from the sheet origin. Subtracting
            // colFirst.Offset here gives the size of the range alone, wherever it starts.
            double width = colLast.End - colFirst.Offset;

            WorksheetItemPosition rowFirst = _worksheet.GetRowPosition(range.FirstRow);
            WorksheetItemPosition rowLast = _worksheet.GetRowPosition(range.LastRow);

            double height = rowLast.End - rowFirst.Offset;

            return new Size(width, height);
        }
        #endregion // GetRangeSize

        #region GetResolvedCellSelectionMode

        /// <summary>
        /// Protection settings only apply while the sheet is protected. An unprotected sheet always
        /// reports AllSelectable.
        /// </summary>
        private WorksheetProtectedSelectionMode GetResolvedCellSelectionMode()
        {
            if (!_worksheet.IsProtected)
                return WorksheetProtectedSelectionMode.AllSelectable;

            return _worksheet.Protection.SelectionMode;
        }

        #endregion // GetResolvedCellSelectionMode

        #region GetResolvedRenderFormat
        /// <summary>
        /// Resolves, once per distinct format, the fill, diagonal borders and four edge borders
        /// used for drawing, and memoizes the result in the caller-supplied cache. A cached entry
        /// is returned as is, so later changes to the format are not reflected.
        /// </summary>
        private SpreadsheetResolvedRenderFormat GetResolvedRenderFormat(
            WorksheetCellFormatData format,
            Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat> cache)
        {
            SpreadsheetResolvedRenderFormat resolvedFormat;
            if (!cache.TryGetValue(format, out resolvedFormat))
            {
                resolvedFormat = new SpreadsheetResolvedRenderFormat();

                resolvedFormat.Background = format.FillResolved;

                // An empty fill is stored as null, not resolved. Any other fill is converted with
                // ToResolvedColorFill against this workbook.
                if (SpreadsheetUtilities.IsEmptyFill(resolvedFormat.Background))
                    resolvedFormat.Background = null;
                else
                    resolvedFormat.Background = resolvedFormat.Background.ToResolvedColorFill(this._worksheet.Workbook);

                resolvedFormat.DiagonalBorders = SpreadsheetUtilities.ToCellDiagonalBorder(
                    (DiagonalBorders)format.GetResolvedValue(CellFormatValue.DiagonalBorders));

                // The diagonal style and colour are read only when some diagonal is drawn. With no
                // diagonal, only the colour is set, to ColorEmpty, and the style keeps the value
                // the new object started with.
                if (resolvedFormat.DiagonalBorders != CellDiagonalBorder.None)
                {
                    resolvedFormat.DiagonalBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.DiagonalBorderStyle);
                    resolvedFormat.DiagonalBorderColor = ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.DiagonalBorderColor)).GetResolvedColor(this._worksheet.Workbook);
                }
                else
                    resolvedFormat.DiagonalBorderColor = Utilities.ColorEmpty;

                resolvedFormat.LeftBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.LeftBorderStyle);
                // color should never be set if the line is not set
                resolvedFormat.LeftBorderColor = resolvedFormat.LeftBorderStyle == CellBorderLineStyle.None
                    ? Utilities.ColorEmpty
                    : ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.LeftBorderColor)).GetResolvedColor(this._worksheet.Workbook);

                resolvedFormat.TopBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.TopBorderStyle);
                // color should never be set if the line is not set
                resolvedFormat.TopBorderColor = resolvedFormat.TopBorderStyle == CellBorderLineStyle.None
                    ? Utilities.ColorEmpty
                    : ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.TopBorderColor)).GetResolvedColor(this._worksheet.Workbook);

                resolvedFormat.RightBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.RightBorderStyle);
                // color should never be set if the line is not set
                resolvedFormat.RightBorderColor = resolvedFormat.RightBorderStyle == CellBorderLineStyle.None
                    ? Utilities.ColorEmpty
                    : ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.RightBorderColor)).GetResolvedColor(this._worksheet.Workbook);

                resolvedFormat.BottomBorderStyle = (CellBorderLineStyle)format.GetResolvedValue(CellFormatValue.BottomBorderStyle);
                // color should never be set if the line is not set
                resolvedFormat.BottomBorderColor = resolvedFormat.BottomBorderStyle == CellBorderLineStyle.None
                    ? Utilities.ColorEmpty
                    : ((WorkbookColorInfo)format.GetResolvedValue(CellFormatValue.BottomBorderColor)).GetResolvedColor(this._worksheet.Workbook);


				// The entry is stored only after every property has been filled in.
				cache[format] = resolvedFormat;


			}

            return resolvedFormat;
        }
        #endregion // GetResolvedRenderFormat

        #region GetRowHeaderTextA1

        /// <summary>
        /// Builds the A1 row label through the formula utilities, passing 1048576 as a fixed row
        /// limit.
        /// </summary>
        private string GetRowHeaderTextA1(int index)
        {
            return Synetors.Documents.Excel.FormulaUtilities.CellAddress.GetRowString(index, true, 1048576,
                -1, false, CellReferenceMode.A1);
        }
        #endregion // GetRowHeaderTextA1

        #region GetRowHeaderTextR1C1

        private string GetRowHeaderTextR1C1(int index)
        {
            // R1C1 row labels are the zero-based index plus one, so index 0 gives "1". The
            // invariant culture keeps the digits culture-independent.
            return (index + 1).ToString(CultureInfo.InvariantCulture);
        }
        #endregion // GetRowHeaderTextR1C1

        #region GetNextTableRangeInDirection

        /// <summary>
        /// Among the worksheet's tables, returns the visible span (columns for horizontal moves,
        /// rows for vertical ones) of the nearest table lying beyond the given cell in the
        /// direction of travel. The table must also overlap maxRange on that side. Returns null
        /// when no table qualifies.
        /// </summary>
        private Range<int>? GetNextTableRangeInDirection(int row, int column, Direction direction, SpreadsheetCellRange maxRange)
        {
            // check in direction (left or right)
            bool horizontal = direction == Direction.Left || direction == Direction.Right;
            bool decreasing = direction == Direction.Left || direction == Direction.Up;

            Range<int>? bestRange = null;
            int bestDistance = int.MaxValue;

            // check each table to find a best match
            foreach (WorksheetTable table in this._worksheet.Tables)
            {
                WorksheetRegionAddress tableAddress = table.WholeTableAddress;
                if (horizontal)
                {
                    // first, determine whether the range has an origin that we're moving toward and contains the active cell row
                    if (tableAddress.FirstRowIndex <= row && tableAddress.LastRowIndex >= row &&
                        (decreasing && tableAddress.FirstColumnIndex < column || !decreasing && tableAddress.LastColumnIndex > column) &&
                        (!decreasing || tableAddress.LastColumnIndex >= maxRange.FirstColumn) &&
                        (decreasing || tableAddress.FirstColumnIndex <= maxRange.LastColumn))
                    {
                        // Need to use table range adjusted
                        // for any visible columns within the range.
                        int? first = GetFirstVisibleColumn(
                            tableAddress.FirstColumnIndex,
                            tableAddress.LastColumnIndex,
                            this._worksheet);


                        if (first != null)
                        {
                            // Ensure that the visible range is farther than the
                            // start column in the direction being checked so we don't end back up at the
                            // same spot, which leads to improper behavior and stack overflow.
                            if (decreasing && first >= column)
                                continue;

                            // Distance is measured to the table's near edge. Moving left from
                            // column 10 to a table at columns 2-5 gives 10 - 5 = 5. Moving right
                            // from column 10 to a table at columns 14-20 gives 4.
                            int distance = decreasing ? column - tableAddress.LastColumnIndex : tableAddress.FirstColumnIndex - column;

                            // overall distance from current location
                            if (distance < bestDistance)
                            {
                                // The visible end is looked up only for a candidate that beats the
                                // current best distance.
                                int? last = GetLastVisibleColumn(first.Value, tableAddress.LastColumnIndex);

                                // Ensure that the visible range is farther than the
                                // start column in the direction being checked so we don't end back up at the
                                // same spot, which leads to improper behavior and stack overflow.
                                if (!decreasing && last <= column)
                                    continue;

                                bestDistance = distance;
                                bestRange = new Range<int>(first.Value, last.Value);
                            }
                        }
                    }
                }
                else if (tableAddress.FirstColumnIndex <= column && tableAddress.LastColumnIndex >= column)
                {
                    // first find a table that overlaps the active cell columns
                    if ((!decreasing || tableAddress.FirstRowIndex < row) &&
                        (decreasing || tableAddress.LastRowIndex > row) &&
                        (decreasing && tableAddress.LastRowIndex >= maxRange.FirstRow || !decreasing && tableAddress.FirstRowIndex <= maxRange.LastRow))
                    {
                        // Need to use table range adjusted
                        // for any visible rows within the range.
                        int? first = GetFirstVisibleRow(
                            tableAddress.FirstRowIndex,
                            tableAddress.LastRowIndex,
                            this._worksheet);

                        if (first != null)
                        {
                            // Ensure that the visible range is farther than the
                            // start row in the direction being checked so we don't end back up at the
                            // same spot, which leads to improper behavior and stack overflow.
                            if (decreasing && first >= row)
                                continue;


                            // then whether it's closer in Y
                            int distance = decreasing ? row - tableAddress.LastRowIndex : tableAddress.FirstRowIndex - row;

                            if (distance < bestDistance)
                            {
                                int? last = GetLastVisibleRow(first.Value, tableAddress.LastRowIndex);

                                // Ensure that the visible range is farther than the
                                // start row in the direction being checked so we don't end back up at the
                                // same spot, which leads to improper behavior and stack overflow.
                                if (!decreasing && last <= row)
                                    continue;


                                bestDistance = distance;
                                bestRange = new Range<int>(first.Value, last.Value);
                            }
                        }
                    }
                }
            }

            return bestRange;
        }

        #endregion // GetNextTableRangeInDirection

        #region GetShapeColumnPosition

        /// <summary>
        /// Interpolates a point inside the column, where offsetInCell is a percentage clamped to 0
        /// and 100. Example: Offset 100, Extent 64, offset 25 gives 116. The value is truncated to
        /// int and converted with ConvertFromCharacter256thsIntHorizontal using the Twip unit.
        /// </summary>
        private double GetShapeColumnPosition(short index, double offsetInCell)
        {
            WorksheetItemPosition columnPosition = _worksheet.GetColumnPosition(index);

            int posInPixels;
            if (offsetInCell <= 0)
                posInPixels = (int)columnPosition.Offset;
            else if (offsetInCell >= 100)
                posInPixels = (int)columnPosition.End;
            else
                posInPixels = (int)(columnPosition.Offset + columnPosition.Extent * offsetInCell / 100);

            return _worksheet.ConvertFromCharacter256thsIntHorizontal(posInPixels, WorksheetColumnWidthUnit.Twip, false);
        }

        #endregion // GetShapeColumnPosition

        #region GetShapeRowPosition

        /// <summary>
        /// Row counterpart of the column interpolation with the same clamping, but it returns the
        /// row position directly, without truncation or unit conversion.
        /// </summary>
        private double GetShapeRowPosition(int index, double offsetInCell)
        {
            WorksheetItemPosition rowPosition = _worksheet.GetRowPosition(index);

            if (offsetInCell <= 0)
                return rowPosition.Offset;
            else if (offsetInCell >= 100)
                return rowPosition.End;
            else
                return rowPosition.Offset + (rowPosition.Extent * offsetInCell / 100);
        }

        #endregion // GetShapeRowPosition

        #region GetUnlockedCellSelectionModePendingAction

        /// <summary>
        /// Reports SelectUnlockedCell only when the sheet is protected in UnlockedCells mode and
        /// the active pane's active cell cannot be selected. Every other case reports None.
        /// </summary>
        private ChangeActions GetUnlockedCellSelectionModePendingAction()
        {
            if (this._worksheet.IsProtected && _worksheet.Protection.SelectionMode == WorksheetProtectedSelectionMode.UnlockedCells)
            {
                var activePane = this.ActivePane;
                var selection = activePane != null ? activePane.Selection : null;
                if (selection != null)
                {
                    if (false == this.CanSelect(selection.ActiveCell))
                        return ChangeActions.SelectUnlockedCell;
                }
            }

            return ChangeActions.None;
        }

        #endregion // GetUnlockedCellSelectionModePendingAction

        #region GetVisibleColumns

        /// <summary>
        /// Returns the positions of the columns from startIndex that fit within extent. The extent
        /// is narrowed to int here, while the row version passes it as long.
        /// </summary>
        private IList<WorksheetItemPosition> GetVisibleColumns(int startIndex, long extent)
        {
            return _worksheet.GetColumnPositions(startIndex, (int)extent, int.MaxValue);
        }
        #endregion // GetVisibleColumns

        #region GetVisibleRows

        private IList<WorksheetItemPosition> GetVisibleRows(int startIndex, long extent)
        {
            return _worksheet.GetRowPositions(startIndex, extent, int.MaxValue);
        }
        #endregion // GetVisibleRows

        #region HideColumns
        /// <summary>
        /// Hides or unhides every column range selected in the active pane, on each selected tab's
        /// worksheet, not only the active one.
        /// </summary>
        private void HideColumns(bool hide)
        {
            SpreadsheetPane pane = this.ActivePane;
            SpreadsheetSelection selection = pane.Selection;
            IList<Range<int>> allColumns = selection.AllColumns;

            // abort unless formatting columns is allowed for the selected worksheets
            if (this.GetSelectedTabProtectionState(WorksheetProtectionType.FormatColumns) != true)
            {
                this._onPrompt(new SpreadsheetUserPromptInfo(SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange, null, null, null, false));
                return;
            }

			Worksheet sheet;
			int visibleExtent;
			foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs)
			{
				sheet = tab.Worksheet;

				foreach (Range<int> columnRange in allColumns)
				{
					// Ranges are inclusive, so Start 2 and End 4 give a count of 3 columns.
					visibleExtent = columnRange.End - columnRange.Start + 1;
					if (hide)
						sheet.HideColumns(columnRange.Start, visibleExtent);
					else
						sheet.UnhideColumns(columnRange.Start, visibleExtent);
				}
			}

		}
        #endregion // HideColumns
        #endregion // Private Methods
        #endregion // Methods
    } 
}
