/*
 * Paints the selection layer of a spreadsheet pane. For every selected range that meets the
 * visible area, it fills the interior, draws an inner border and an outer selection border, and
 * keeps the active cell out of the fill; for a single range it also adds a handle at one corner.
 * The selection drawn is the pane's ActiveSelection when there is one, and its Selection
 * otherwise. Pen, resource and border inset depend on how many ranges there are and on whether the
 * header drag border resource is transparent. The property-change handler keeps a listener on the
 * row scroll region's active selection so changes to its active cell redraw the layer.
 */
using System;
using System.Windows;
using Synetors.Documents.Excel;
using System.Collections.Generic;
using Synetors.Controls.Primitives;
using System.Collections.Specialized;

namespace Synetors.Controls.Grids.Core
{
    internal class SpreadsheetPaneSelectionGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        /// <summary>
        /// Returns a new selection generator for the pane on every call, bound to the Selection
        /// layer.
        /// </summary>
        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneSelectionGenerator(sheetPane, PredefinedSpreadsheetLayers.Selection);
        }
    }

    internal class SpreadsheetPaneSelectionGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
    {
        private class SelectionRenderer : SpreadsheetPaneSelectionGenerator.SpreadsheetRenderer
        {
            internal SelectionRenderer(SpreadsheetPaneSelectionGenerator owner) : base(owner) { }
        }

        private IPropertyChangeListener _listener;

        /// <summary>
        /// The active selection the listener is currently attached to; replaced when the row scroll
        /// region reports a new ActiveSelection.
        /// </summary>
        private SpreadsheetSelection _selection;

        /// <summary>
        /// Moves the left and top of the clip out by one device pixel in 96-DPI units and grows the
        /// width and height by the same amount, so the right and bottom edges stay where they were.
        /// At 144 DPI both amounts are 96 / 144, about 0.67; this leaves room for the strokes that
        /// start half a step before the range's left and top.
        /// </summary>
        protected override Rect AdjustRectForClip(Rect elementRect)
        {
            double
                dpiX = (96d / base.Control.ColumnScrollRegion.DpiX),
                dpiY = (96d / base.Control.RowScrollRegion.DpiY);

            elementRect.X -= dpiX;
            elementRect.Width += dpiX;
            elementRect.Y -= dpiY;
            elementRect.Height += dpiY;

            return elementRect;
        }

        #region Overrides

        protected override Renderer CreateRenderer()
        {
            return new SelectionRenderer(this);
        }

        protected override RenderLayerType LayerType
        {
            // Drawn as a background layer, unlike the invalid-data and resize layers, which are
            // foreground.
            get { return RenderLayerType.Background; }
        }

        protected override SpreadsheetRenderCache RenderCache
        {
            get
            {
                return this.Control.Owner.RenderCache;
            }
        }

        protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset)
        {
            SpreadsheetPane pane = this.Control;
            SpreadsheetSelection sel = pane.ActiveSelection ?? pane.Selection;

            // Every range in the list is drawn, not only the active one; the range at
            // ActiveCellRangeIndex gets the active-cell handling.
            IList<SpreadsheetCellRange> selections = sel.CellRanges;

            int numRanges = selections.Count;

            // Nothing is drawn when there are no ranges or when the column region's selection mode
            // allows no cells.
            if (numRanges > 0 
                && pane.ColumnScrollRegion.SelectionMode != WorksheetProtectedSelectionMode.NoCells)
            {
                SpreadsheetColumnScrollRegion cols = pane.ColumnScrollRegion;
                SpreadsheetRowScrollRegion rows = pane.RowScrollRegion;
                // Row zoom scales every offset taken from either scroll region below, columns
                // included.
                double zoom = rows.ZoomLevel;

                SpreadsheetCellRange visibleRange = pane.VisibleRange;

                bool isSingleRange = numRanges == 1;

                SpreadsheetResourceId selectionResourceId;
                // specialized case where the column or row headers have the full range selected,
                // and the current border theme uses a transparent fill. In this case, we draw
                // a single border around us, instead of one selection border around each cell.
                bool hasOptimizedHeaderHighlight = isSingleRange && cols.SheetPaneOwner.RenderCache.IsTransparentResource(SpreadsheetResourceId.CellSelectionDragBorderInHeader);
                // Pen choice: one range gives Medium, or Thick in the header case; several ranges
                // give Dashed.
                CellBorderPen selectionBorderPen = isSingleRange
                    ? (hasOptimizedHeaderHighlight ? CellBorderPen.Thick : CellBorderPen.Medium)
                    : CellBorderPen.Dashed;
                    

                // A single range uses the normal selection border resource; several ranges use the
                // interim one.
                selectionResourceId = isSingleRange
                                          ? SpreadsheetResourceId.CellSelectionBorder
                                          : SpreadsheetResourceId.CellSelectionInterimBorder;
                

                SpreadsheetResourceId
                    innerBorderId = SpreadsheetResourceId.CellSelectionInnerBorder,
                    selectionFillId = SpreadsheetResourceId.CellSelectionFill;

                // Half the outer pen's width at the column DPI; the header and multi-range cases
                // use it to inset the outer border.
                double penOffset = SpreadsheetUtilities.GetPenThickness(selectionBorderPen, cols.DpiX) / 2;

                // Every inset below is a multiple of LogicalToDevicePixelFactor. With a factor of
                // 1, quarterPixel is 0.5, doublePixel 2, triplePixel 3 and threeFourthsPixel 1.5.
                double
                    halfPixel = dpi.LogicalToDevicePixelFactor,
                    quarterPixel = halfPixel / 2,
                    doublePixel = halfPixel * 2,
                    triplePixel = halfPixel * 3,
                    threeFourthsPixel = halfPixel + quarterPixel,                // useful so we do not have to calculate it multiple times in the loop.
                    x = -elementDpiOffset.X,
                    y = -elementDpiOffset.Y;

                // extend the range by 10 units each way to ensure that the overall
                // visual bounds are entirely covered by cell ranges.
                visibleRange =
                    new SpreadsheetCellRange(
                        Math.Min(visibleRange.FirstRow, rows.GetItemFromRelativeOffset(-10 / zoom).Index),
                        Math.Min(visibleRange.FirstColumn, cols.GetItemFromRelativeOffset(-10 / zoom).Index),
                        Math.Max(visibleRange.LastRow, rows.GetItemFromRelativeOffset((renderRect.Height + 10) / zoom).Index),
                        Math.Max(visibleRange.LastColumn, cols.GetItemFromRelativeOffset((renderRect.Width + 10) / zoom).Index));

                // Inset of the outer border from the range edges: a third of the half pen width in
                // the header case, none for a single range, and the full half width for several
                // ranges so the dashed line lies inside the cells. A dashed pen 2 units wide gives
                // an inset of 1 on each side, so the border is 2 units narrower and shorter than
                // the range.
                double selectionBorderOffset;

                if (hasOptimizedHeaderHighlight)
                    selectionBorderOffset = penOffset / 3;
                else if (isSingleRange)
                    selectionBorderOffset = 0;
                else
                    selectionBorderOffset = penOffset;

                for (int i = 0; i < numRanges; i++)
                {
                    SpreadsheetCellRange range = selections[i];
                    // Clipping to the widened visible range keeps coordinates near the pane even
                    // for very large selections; a range that lies wholly outside becomes empty
                    // and is skipped.
                    range = range.Intersect(visibleRange);
                    if (!range.IsEmpty)
                    {
                        double
                            left = cols.GetRelativeOffset(range.FirstColumn, true) * zoom + renderRect.X,
                            right = cols.GetRelativeOffset(range.LastColumn, false) * zoom + renderRect.X,
                            top = rows.GetRelativeOffset(range.FirstRow, true) * zoom + renderRect.Y,
                            bottom = rows.GetRelativeOffset(range.LastRow, false) * zoom + renderRect.Y;


                        // When headers are hidden, the active range's top or left edge moves in by
                        // halfPixel if it lies on the region's first row or column. This is not
                        // done in the header case.
                        if (!hasOptimizedHeaderHighlight && i == sel.ActiveCellRangeIndex && !cols.AreHeadersVisible)
                        {
                            if (range.FirstRow == rows.StartIndex)
                                top += halfPixel;
                            if (range.FirstColumn == cols.StartIndex)
                                left += halfPixel;
                        }

                        // Each edge is snapped to device pixels and then shifted by the element's
                        // DPI offset.
                        left = dpi.SnapUp(left) - x;
                        right = dpi.SnapUp(right) - x;
                        top = dpi.SnapUp(top) - y;
                        bottom = dpi.SnapUp(bottom) - y;
                        // Left and top move out by halfPixel, so the outer rectangle starts half a
                        // step before the range's first cell.
                        left -= halfPixel;
                        top -= halfPixel;
                        double 
                            width = right-left,
                            height = bottom-top;
                        Rect innerHighlightRect;
                        
                        // A range no larger than doublePixel in either direction gets only the
                        // outer border: no fill, inner border or active-cell cutout.
                        if (width > doublePixel
                            && height > doublePixel)
                        {
                            // The fill area is inset by doublePixel on every side. At a factor of
                            // 1, a 64 by 20 box gives a 60 by 16 fill starting at left + 2, top +
                            // 2.
                            innerHighlightRect = new Rect(
                                left + doublePixel,
                                top + doublePixel,
                                Math.Max(width - doublePixel * 2, 0),
                                Math.Max(height - doublePixel * 2, 0));

                            // check to see if this range contains the active cell
                            if (i == sel.ActiveCellRangeIndex)
                            {
                                // if it does, account for the space that it's going to need
                                // so that it doesn't get drawn over by the inner highlight.
                                SpreadsheetCellRange activeCellRange = sel.ActiveCellAsRange;

                                // If the active cell lies outside the clipped range, the
                                // intersection is empty and the fill area is left for the general
                                // fill further down.
                                SpreadsheetCellRange activeCellRangeVisibleIntersect = range.Intersect(activeCellRange);

                                if (!activeCellRangeVisibleIntersect.IsEmpty)
                                {
                                    double
                                        activeCellLeft = cols.GetRelativeOffset(activeCellRangeVisibleIntersect.FirstColumn, true) * zoom + renderRect.X,
                                        activeCellRight = cols.GetRelativeOffset(activeCellRangeVisibleIntersect.LastColumn, false) * zoom + renderRect.X,
                                        activeCellTop = rows.GetRelativeOffset(activeCellRangeVisibleIntersect.FirstRow, true) * zoom + renderRect.Y,
                                        activeCellBottom = rows.GetRelativeOffset(activeCellRangeVisibleIntersect.LastRow, false) * zoom + renderRect.Y;

                                    // Right and bottom are pulled in by halfPixel before snapping;
                                    // left and top get the same header-hidden adjustment as the
                                    // range itself.
                                    activeCellBottom -= halfPixel;
                                    activeCellRight -= halfPixel;

                                    activeCellLeft = dpi.SnapUp(activeCellLeft) - x;
                                    activeCellRight = dpi.SnapUp(activeCellRight) - x;
                                    activeCellTop = dpi.SnapUp(activeCellTop) - y;
                                    activeCellBottom = dpi.SnapUp(activeCellBottom) - y;

                                    if (!hasOptimizedHeaderHighlight && i == sel.ActiveCellRangeIndex &&
                                        !cols.AreHeadersVisible)
                                    {
                                        if (activeCellRangeVisibleIntersect.FirstRow == rows.StartIndex)
                                            activeCellTop += halfPixel;
                                        if (activeCellRangeVisibleIntersect.FirstColumn == cols.StartIndex)
                                            activeCellLeft += halfPixel;
                                    }

                                    // Negative sizes clamp to 0.
                                    Rect activeCellRect = new Rect(
                                        activeCellLeft,
                                        activeCellTop,
                                        Math.Max(activeCellRight - activeCellLeft, 0),
                                        Math.Max(activeCellBottom - activeCellTop, 0)
                                    );
                                    // The cutout is trimmed to the fill area, so it only counts
                                    // where it overlaps the fill.
                                    activeCellRect.Intersect(innerHighlightRect);


                                    // An active cell that does not overlap the fill area leaves
                                    // the whole area filled.
                                    if (activeCellRect.IsEmpty)
                                    {
                                        // fill the inner area with the selection fill resource
                                        g.FillRectangle(
                                            selectionFillId,
                                            innerHighlightRect.X,
                                            innerHighlightRect.Y,
                                            innerHighlightRect.Width,
                                            innerHighlightRect.Height);
                                    }
                                    else
                                    {
                                        // fill the inner area, but not the active cell, with the selection fill resource
                                        g.FillRectangle(
                                            selectionFillId,
                                            innerHighlightRect.X,
                                            innerHighlightRect.Y,
                                            innerHighlightRect.Width,
                                            innerHighlightRect.Height,
                                            activeCellRect.X,
                                            activeCellRect.Y,
                                            activeCellRect.Width,
                                            activeCellRect.Height
                                        );
                                    }

                                    // Only with several ranges does the active cell get its own
                                    // thin border, inset by threeFourthsPixel and shrunk by
                                    // triplePixel.
                                    if (!isSingleRange)
                                    {
                                        g.DrawRectangle(CellBorderPen.Thin, SpreadsheetResourceId.MultiSelectActiveCellBorder, cols.DpiX,
                                            activeCellLeft + threeFourthsPixel, activeCellTop + threeFourthsPixel,
                                            Math.Max(activeCellRight - activeCellLeft - triplePixel, 0),
                                            Math.Max(activeCellBottom - activeCellTop - triplePixel, 0));
                                    }

                                    // once we take the active cell into account, we're done. just
                                    // set it to empty so we don't get drawn.
                                    innerHighlightRect = Rect.Empty;
                                }
                            }

                            // Reached with a non-empty fill area when this range is not the active
                            // one, or when its active cell lies outside it; the active-cell branch
                            // has already filled and emptied the area.
                            if (!innerHighlightRect.IsEmpty)
                            {
                                // fill the inner area with the selection fill resource
                                g.FillRectangle(
                                    selectionFillId,
                                    innerHighlightRect.X,
                                    innerHighlightRect.Y,
                                    innerHighlightRect.Width,
                                    innerHighlightRect.Height
                                );
                            }

                            // Thin inner border, 1.5 units in from the range at a factor of 1 and
                            // 3 units smaller, so it sits inside the outer border.
                            g.DrawRectangle(
                                CellBorderPen.Thin,
                                innerBorderId,
                                cols.DpiX,
                                left + threeFourthsPixel, top + threeFourthsPixel,
                                Math.Max(width - triplePixel, 0),
                                Math.Max(height - triplePixel, 0)
                            );

                        }

                        // The outer border is drawn for every visible range, including ranges too
                        // small for a fill.
                        g.DrawRectangle(
                            selectionBorderPen,
                            selectionResourceId,
                            cols.DpiX,
                            left + selectionBorderOffset, top + selectionBorderOffset,
                            Math.Max(width - selectionBorderOffset * 2, 0),
                            Math.Max(height - selectionBorderOffset * 2, 0)
                        );

                        // The handle is only drawn when there is exactly one range.
                        if (isSingleRange)
                        {
                            SpreadsheetResourceId
                                handleBorderId = SpreadsheetResourceId.CellSelectionHandleBorder,
                                handleFillId = SpreadsheetResourceId.CellSelectionHandleFill;

                            // The handle is 5 * halfPixel square and starts triplePixel before the
                            // corner, so it straddles the outer border with three halfPixel steps
                            // inside and two outside.
                            Rect resizeHandleRect;

                            // Placement is decided from the unclipped first range. The full-row
                            // test (first column 0 through MaxItemIndex) comes first, so a
                            // selection covering every row and column also gets the bottom-left
                            // handle.
                            if (selections[0].FirstColumn == 0 && selections[0].LastColumn == cols.MaxItemIndex)
                            {
                                // range selects the entire row, so the resize handle should be in the bottom-left.
                                resizeHandleRect = new Rect(
                                    left,
                                    bottom - triplePixel,
                                    5 * halfPixel,
                                    5 * halfPixel
                                );

                                // The two lines frame the handle's sides that face into the
                                // selection, a quarter step outside the handle.
                                g.DrawLine(CellBorderPen.Thin,
                                                    handleBorderId, cols.DpiX,
                                                    resizeHandleRect.Right + quarterPixel, resizeHandleRect.Y - halfPixel,
                                                    resizeHandleRect.Right + quarterPixel, resizeHandleRect.Bottom);

                                g.DrawLine(CellBorderPen.Thin,
                                                   handleBorderId, cols.DpiX,
                                                   resizeHandleRect.X - halfPixel, resizeHandleRect.Y - quarterPixel,
                                                   resizeHandleRect.Right, resizeHandleRect.Y - quarterPixel);
                            }
                            else if (selections[0].FirstRow == 0 && selections[0].LastRow == rows.MaxItemIndex)
                            {
                                // range selects the entire column, so the resize handle should be in the top-right.
                                resizeHandleRect = new Rect(
                                    right - triplePixel,
                                    top,
                                    5 * halfPixel,
                                    5 * halfPixel
                                );

                                g.DrawLine(CellBorderPen.Thin,
                                                   handleBorderId, cols.DpiX,
                                                   resizeHandleRect.X - quarterPixel, resizeHandleRect.Y - halfPixel,
                                                   resizeHandleRect.X - quarterPixel, resizeHandleRect.Bottom);

                                g.DrawLine(CellBorderPen.Thin,
                                                        handleBorderId, cols.DpiX,
                                                        resizeHandleRect.X - halfPixel, resizeHandleRect.Bottom + quarterPixel,
                                                        resizeHandleRect.Right, resizeHandleRect.Bottom + quarterPixel);
                            }
                            else
                            {
                                // normal single range selection, so just put the handle in the lower-right corner.
                                resizeHandleRect = new Rect(
                                    right - triplePixel,
                                    bottom - triplePixel,
                                    5 * halfPixel,
                                    5 * halfPixel
                                );

                                g.DrawLine(CellBorderPen.Thin,
                                                        handleBorderId, cols.DpiX,
                                                        resizeHandleRect.X - halfPixel, resizeHandleRect.Y - quarterPixel,
                                                        resizeHandleRect.Right, resizeHandleRect.Y - quarterPixel);

                                g.DrawLine(CellBorderPen.Thin,
                                                        handleBorderId, cols.DpiX,
                                                        resizeHandleRect.X - quarterPixel, resizeHandleRect.Y - halfPixel,
                                                        resizeHandleRect.X - quarterPixel, resizeHandleRect.Bottom);
                            }

                            // The handle fill is painted after its two lines.
                            g.FillRectangle(
                                handleFillId,
                                resizeHandleRect.X,
                                resizeHandleRect.Y,
                                resizeHandleRect.Width,
                                resizeHandleRect.Height
                            );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Redraws on scroll offset changes, on collection changes to cell-range lists while the
        /// row scroll region has an active selection, and on collection changes to item-position
        /// lists. It also redraws on ActiveSelection, SelectionMode or ResourceProvider changes
        /// reported by the pane's own row scroll region, on ActiveCellAsRange of that region's
        /// active selection, and on a new ResourceVersion. Events from other scroll regions fall
        /// through without a redraw.
        /// </summary>
        void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidate = false;
            if (sender is SpreadsheetScrollInfo)
            {
                if (String.IsNullOrEmpty(property) || property == "Offset")
                {
                    invalidate = true;
                }
            }
            else if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                // Cell-range list changes are ignored while there is no active selection.
                if (sender is IEnumerable<SpreadsheetCellRange> && base.Control.RowScrollRegion.ActiveSelection != null)
                {
                    invalidate = true;
                }
                else if (sender is IEnumerable<WorksheetItemPosition>)
                {
                    invalidate = true;
                }
            }
            else
            {
                if (sender is SpreadsheetScrollRegion)
                {
                    // Only the pane's row scroll region is listened to for these properties.
                    if (this.Control.RowScrollRegion == sender)
                    {
                        switch (property)
                        {
                            case "ActiveSelection":
                                // Re-points _selection and its listener at the region's new active
                                // selection, so that selection's ActiveCellAsRange changes are
                                // heard.
                                PropertyChangeListenerList.ManageListenerHelper<SpreadsheetSelection>(ref this._selection, base.Control.RowScrollRegion.ActiveSelection, this._listener, true);
                                invalidate = true;
                                break;
                            case "SelectionMode":
                                invalidate = true;
                                break;
                            case "ResourceProvider":
                                // the raw border theme might have changed, so we need to check to see if the state of 
                                // the transparency on the fill changed
                                invalidate = true;
                                break;
                               
                        }
                    }
                }
                else if(sender is SpreadsheetSelection)
                {
                    // A selection that is no longer the active one does not cause a redraw.
                    if (sender == base.Control.RowScrollRegion.ActiveSelection)
                    {
                        if (property == "ActiveCellAsRange")
                        {
                            invalidate = true;
                        }
                    }
                }
                else
                {
                    if (sender is ISpreadsheetResourceProvider)
                    {
                        if (property == "ResourceVersion")
                        {
                            invalidate = true;
                        }
                    }
                }
            }
            
            if (invalidate)
            {
                this.InvalidateRender();
            }
        }

        static void OnSubObjectPropertyChanged(SpreadsheetPaneSelectionGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // Overrides
    }
}
