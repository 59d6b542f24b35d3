/*
 * Paints a spreadsheet pane's cell selection: for each selected range a fill, an inner border and
 * an outer border, with the active cell cut out of the fill, plus a drag handle when exactly one
 * range is selected. One listener is attached to the pane, both scroll regions and the row
 * region's ActiveSelection, which is tracked in _selection and re-targeted whenever
 * ActiveSelection changes. OnSubObjectPropertyChanged only decides whether to invalidate;
 * SelectionRenderer.OnRender recomputes every rectangle from the scroll regions, the zoom level
 * and the pixel converter on each render. MeasureOverride creates the renderer and clip lazily and
 * must precede ArrangeOverride; OnUnloaded disposes the converter and detaches every subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Primitives;
using System.Windows;
using System.Windows.Media;
using System.Collections.Specialized;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetPaneSelectionGenerator : LayerContentGenerator<SpreadsheetPane>
    {
        #region Constants

        #endregion
        #region Fields

        IPropertyChangeListener _listener;
        SelectionRenderer _renderer;
        RectangleGeometry _clipGeometry;
        /// <summary>
        /// The selection object the listener is currently attached to, or null. It is kept so the
        /// listener can follow the row region's ActiveSelection when that is replaced, and so it
        /// can be removed on unload.
        /// </summary>
        SpreadsheetSelection _selection;

        #endregion
        #region Constructor

        public SpreadsheetPaneSelectionGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
            : base(pane, layerInfo)
        {
            // cache the context and listen for changes so we can redraw as needed
            _listener =
                new PropertyChangeListener<SpreadsheetPaneSelectionGenerator>(
                    this,
                    OnSubObjectPropertyChanged,
                    false);

            SpreadsheetUtilities.AddListener(pane, _listener, trackPropertyChangedEventManagerItems: true);
            SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion, _listener, trackPropertyChangedEventManagerItems: true);
            SpreadsheetUtilities.AddListener(pane.RowScrollRegion, _listener, trackPropertyChangedEventManagerItems: true);

            // Passed by ref so the helper can store the selection it tracks; the ActiveSelection
            // case in the handler calls it again with the new value.
            PropertyChangeListenerList.ManageListenerHelper(
                ref _selection,
                pane.RowScrollRegion.ActiveSelection,
                _listener,
                trackPropertyChangedEventManagerItems: true);
        }

        #endregion
        #region Base Class Overrides

        /// <summary>
        /// Requires MeasureOverride to have created _renderer and _clipGeometry.
        /// </summary>
        internal protected override Rect ArrangeOverride(Size finalSize)
        {
            var finalRect = new Rect(
                0,
                0,
                finalSize.Width,
                finalSize.Height);

            var actualRect = new Rect(
                0,
                0,
                finalSize.Width,
                finalSize.Height);

            _renderer.Arrange(actualRect);

            var pane = Control;
            // 96 divided by the DPI is one device pixel in WPF units, for example 96/144 ≈ 0.667
            // at 144 DPI. The clip's origin moves up and left by one device pixel while its size
            // grows by the same amount, so its right and bottom stay at the pane's size. Only the
            // top and left edges gain room, for borders that OnRender pulls one pixel outward.
            var deviceOffset = 96d / pane.ColumnScrollRegion.DpiX;
            var logicalOffset = 96d / pane.RowScrollRegion.DpiY;

            _clipGeometry.Rect = new Rect(-deviceOffset, -logicalOffset, finalSize.Width + deviceOffset, finalSize.Height + logicalOffset);

            return finalRect;
        }

        internal protected override Size MeasureOverride(Size availableSize)
        {
            if (null == _renderer)
            {
                _renderer = new SelectionRenderer(this);
                Panel.Children.Add(_renderer);

                _renderer.Clip = _clipGeometry = new RectangleGeometry();
            }

            _renderer.Measure(availableSize);

            return new Size();
        }

        /// <summary>
        /// The converter is disposed before the renderer is removed from the panel.
        /// </summary>
        protected override void OnUnloaded()
        {
            if (null != _renderer)
            {
                _renderer.PixelConverter.Dispose();
                Panel.Children.Remove(_renderer);
            }

            var control = this.Control;

            if (null != control)
            {
                SpreadsheetUtilities.RemoveListener(control, _listener);
                SpreadsheetUtilities.RemoveListener(control.ColumnScrollRegion, _listener);
                SpreadsheetUtilities.RemoveListener(control.RowScrollRegion, _listener);

                // A selection listener exists only if an ActiveSelection was tracked.
                if (null != _selection)
                {
                    SpreadsheetUtilities.RemoveListener(_selection, _listener);
                }
            }
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Branches are tested in order, so a collection-change notification is handled only by the
        /// collection branch, whatever its sender. Scroll offset changes always repaint here. Cell
        /// range collection changes count only while the row region has an active selection, and
        /// WorksheetItemPosition collection changes always count. Of the scroll region
        /// notifications only the row region's are acted on, and of the selection notifications
        /// only ActiveCellAsRange from the current active selection.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidateVisual = false;

            if (sender is SpreadsheetScrollInfo)
            {
                if (string.IsNullOrEmpty(property) || property == "Offset")
                {
                    invalidateVisual = true;
                }
            }
            else if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (sender is IEnumerable<SpreadsheetCellRange> && Control.RowScrollRegion.ActiveSelection != null)
                {
                    invalidateVisual = true;
                }
                else if( sender is IEnumerable<WorksheetItemPosition> )
                {
                    invalidateVisual = true;
                }
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                if (this.Control.RowScrollRegion == sender)
                {
                    switch (property)
                    {
                        case "ActiveSelection":

                            // Re-runs the helper with the new ActiveSelection so that _selection
                            // follows it and the sender check in the SpreadsheetSelection branch
                            // matches the object now being heard.
                            PropertyChangeListenerList.ManageListenerHelper(
                                ref _selection,
                                this.Control.RowScrollRegion.ActiveSelection,
                                _listener,
                                trackPropertyChangedEventManagerItems: true);

                            invalidateVisual = true;
                            break;

                        case "SelectionMode":
                        case "ResourceProvider":     // this changing impacts the selection overlay

                            invalidateVisual = true;
                            break;
                    }
                }
            }
            else if (sender is SpreadsheetSelection)
            {
                if (sender == this.Control.RowScrollRegion.ActiveSelection && property == "ActiveCellAsRange")
                {
                    invalidateVisual = true;
                }
            }
            // When the resources version changes, we need to redraw the selection because the brushes could be coming from an old, frozen provider resource.
            else if (sender is SpreadsheetResourceProvider && property == "ResourceVersion")
            {
                invalidateVisual = true;
            }

            // The renderer is null before the first measure.
            if (invalidateVisual && null != _renderer)
            {
                _renderer.InvalidateVisual();
            }
        }
        #endregion
        #region Static members

        /// <summary>
        /// Static form taking the generator as its first argument; it only forwards to the instance
        /// handler.
        /// </summary>
        private static void OnSubObjectPropertyChanged(SpreadsheetPaneSelectionGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion
        #region SelectionRenderer class

        /// <summary>
        /// Non-hit-testable element whose OnRender draws all selection visuals into one drawing
        /// context.
        /// </summary>
        private class SelectionRenderer : UIElement
        {
            readonly SpreadsheetPaneSelectionGenerator _owner;

            internal readonly ElementPixelConverter PixelConverter;

            internal SelectionRenderer(SpreadsheetPaneSelectionGenerator owner)
            {
                _owner = owner;

                // Every pixel change reported by the converter repaints, whether or not anything
                // is selected.
                PixelConverter = new ElementPixelConverter(this, InvalidateVisual);

                IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext dc)
            {
                var pane = _owner.Control;

                // Falls back to the pane's Selection when there is no active selection.
                var activeSelection =
                    pane.ActiveSelection ??
                    pane.Selection;

                var ranges = activeSelection.CellRanges;
                var rangeCount = ranges.Count;

                // Nothing is drawn when there are no ranges or when the column region's selection
                // mode is NoCells.
                if (rangeCount > 0 && pane.ColumnScrollRegion.SelectionMode != WorksheetProtectedSelectionMode.NoCells)
                {
                    var colRegion = pane.ColumnScrollRegion;
                    var rowRegion = pane.RowScrollRegion;
                    var zoomFactor = rowRegion.ZoomLevel;

                    var pixelConverter = PixelConverter;
                    var visibleRange = pane.VisibleRange;
                    var isSingle = rangeCount == 1;
                    var resourceProvider = colRegion.ResourceProvider;
                    var selectionDragBorder = (Brush)resourceProvider[SpreadsheetResourceId.CellSelectionDragBorderInHeader];
                    // && binds tighter than ||, so this is true either for a single range whose
                    // header drag brush is a solid colour with zero alpha, or for any range count
                    // when that brush has zero opacity.
                    var isInvisibleLongPress = 
                        isSingle && 
                        selectionDragBorder is System.Windows.Media.SolidColorBrush && ((System.Windows.Media.SolidColorBrush)selectionDragBorder).Color.A == 0 || 
                        selectionDragBorder != null && selectionDragBorder.Opacity == 0;

                    var renderCache = pane.Owner.RenderCache;
                    // A single range gets a thick drag border pen, using the invisible variant in
                    // the long-press case; several ranges share a thin outer border pen.
                    var outerPen = isSingle ? renderCache.ToPen(
                        isInvisibleLongPress
                        ? CellBorderPen.ThinThickInvisibleMultiSelect
                        : CellBorderPen.ThinThick, 
                        (Brush)resourceProvider[SpreadsheetResourceId.CellSelectionDragBorder],
                        colRegion.DpiX) : renderCache.ToPen(CellBorderPen.Thin, (Brush)resourceProvider[SpreadsheetResourceId.CellSelectionOuterBorder], colRegion.DpiX);
                    var innerPen = renderCache.ToPen(CellBorderPen.Thin, (Brush)resourceProvider[SpreadsheetResourceId.CellSelectionInnerBorder], colRegion.DpiX);
                    var fillBrush = (Brush)resourceProvider[SpreadsheetResourceId.CellSelectionFill];
                    // Half the outer pen thickness; it drives innerOffset below.
                    var edgeOffset = outerPen.Thickness / 2;

                    // first do some measurements for the handle in some cases
                    if( !pixelConverter.IsInitialized )
                    {
                        pixelConverter.Verify();
                    }

                    // Used as a one-pixel step: with a factor of 1, halfPixel is 0.5, doublePixel
                    // 2, triplePixel 3 and the inner border inset 1.5.
                    var logicalToDevicePixelFactor = pixelConverter.LogicalToDevicePixelFactor;

                    var halfPixel = logicalToDevicePixelFactor / 2;
                    var doublePixel = logicalToDevicePixelFactor * 2;
                    var triplePixel = logicalToDevicePixelFactor * 3;
                    var invisibleMultiSelectOuterBorderOffset = logicalToDevicePixelFactor + halfPixel;

                    var windowOffsetX = -pixelConverter.LastWindowOffset.X;
                    var windowOffsetY = -pixelConverter.LastWindowOffset.Y;

                    // Widens the visible range to the items 10 rendered units beyond each side,
                    // divided by zoom to get unzoomed offsets (at zoom 2 that is 5). Ranges just
                    // off screen then still get the borders and handles that reach into view. Min
                    // and Max keep the range from shrinking.
                    visibleRange = new SpreadsheetCellRange(
                        Math.Min(visibleRange.FirstRow, rowRegion.GetItemFromRelativeOffset(-10 / zoomFactor).Index),
                        Math.Min(visibleRange.FirstColumn, colRegion.GetItemFromRelativeOffset(-10 / zoomFactor).Index),
                        Math.Max(visibleRange.LastRow, rowRegion.GetItemFromRelativeOffset((this.RenderSize.Height + 10) / zoomFactor).Index),
                        Math.Max(visibleRange.LastColumn, colRegion.GetItemFromRelativeOffset((this.RenderSize.Width + 10) / zoomFactor).Index));

                    // Inset of the outer rectangle from each side: edgeOffset/3 for the invisible
                    // long-press case, 0 for a single range, and the full half thickness for
                    // several ranges. In the last case a 1-unit pen (inset 0.5) lies wholly inside
                    // the range.
                    double innerOffset;

                    if (isInvisibleLongPress)
                        innerOffset = edgeOffset / 3;
                    else if (isSingle)
                        innerOffset = 0;
                    else
                        innerOffset = edgeOffset;

                    for (int i = 0; i < rangeCount; i++)
                    {
                        var cellRange = ranges[i];
                        // Each range is clipped to the widened visible range; fully hidden ranges
                        // are skipped.
                        cellRange = cellRange.Intersect(visibleRange);
                        if (cellRange.IsEmpty)
                        {
                            continue;
                        }

                        // Leading offsets use the first item with true and trailing offsets use
                        // the last item with false; both are scaled by zoom into rendered units.
                        var x = colRegion.GetRelativeOffset(cellRange.FirstColumn, true) * zoomFactor;
                        var x2 = colRegion.GetRelativeOffset(cellRange.LastColumn, false) * zoomFactor;
                        var y = rowRegion.GetRelativeOffset(cellRange.FirstRow, true) * zoomFactor;
                        var y2 = rowRegion.GetRelativeOffset(cellRange.LastRow, false) * zoomFactor;

                        // When the headers are hidden, the selection is drawn around every cell and it gets cutoff because it goes into the header
                        // area. Poi pusht eh selection rect one more pixel to compensate.
                        if (false == isInvisibleLongPress &&
                            i == activeSelection.ActiveCellRangeIndex &&
                            false == colRegion.AreHeadersVisible)
                        {
                            if (cellRange.FirstRow == rowRegion.StartIndex)
                                y += logicalToDevicePixelFactor;

                            if (cellRange.FirstColumn == colRegion.StartIndex)
                                x += logicalToDevicePixelFactor;
                        }

                        // Snapped to device pixels, then shifted by +LastWindowOffset because the
                        // offsets are stored negated.
                        x = pixelConverter.SnapUp(x) - windowOffsetX;
                        x2 = pixelConverter.SnapUp(x2) - windowOffsetX;
                        y = pixelConverter.SnapUp(y) - windowOffsetY;
                        y2 = pixelConverter.SnapUp(y2) - windowOffsetY;

                        // The top and left edges move one pixel out so the border covers the grid
                        // line before the range; the widened clip keeps this visible at the pane
                        // edge.
                        x -= logicalToDevicePixelFactor; 
                        y -= logicalToDevicePixelFactor; 

                        var outerWidth = x2 - x;
                        var outerHeight = y2 - y;

                        // Fill and inner border need more than two pixels in each direction;
                        // thinner ranges get only the outer rectangle. The fill is inset two
                        // pixels per side: with x 10, x2 50 and a factor of 1, outerWidth is 40
                        // and the fill spans 12 to 48.
                        if (outerWidth > doublePixel && outerHeight > doublePixel)
                        {
                            var fillRect = new Rect(
                                x + doublePixel,
                                y + doublePixel,
                                Math.Max(outerWidth - doublePixel * 2, 0),
                                Math.Max(outerHeight - doublePixel * 2, 0));

                            // Only the range holding the active cell cuts it out of the fill.
                            if (i == activeSelection.ActiveCellRangeIndex)
                            {
                                var activeCellRange = activeSelection.ActiveCellAsRange;

                                // exclude the active cell from the fill
                                var exclude = cellRange.Intersect(activeCellRange);
                                // Empty when the active cell lies outside this clipped range, in
                                // which case the plain fill below is used.
                                if (false == exclude.IsEmpty)
                                {
                                    var excludeX = colRegion.GetRelativeOffset(exclude.FirstColumn, true) * zoomFactor;
                                    var excludeX2 = colRegion.GetRelativeOffset(exclude.LastColumn, false) * zoomFactor;
                                    var excludeY = rowRegion.GetRelativeOffset(exclude.FirstRow, true) * zoomFactor;
                                    var excludeY2 = rowRegion.GetRelativeOffset(exclude.LastRow, false) * zoomFactor;

                                    // we're expanding by 1 pixel so the inside edge of the single thin inner border doesn't get draw with
                                    // the fill brush, or we could get a 1 pixel line of the fill brush
                                    excludeY2 -= logicalToDevicePixelFactor;
                                    excludeX2 -= logicalToDevicePixelFactor;

                                    // Same snapping and window shift as the range edges, applied
                                    // after the right and bottom were pulled in one pixel.
                                    excludeX = pixelConverter.SnapUp(excludeX) - windowOffsetX;
                                    excludeX2 = pixelConverter.SnapUp(excludeX2) - windowOffsetX;
                                    excludeY = pixelConverter.SnapUp(excludeY) - windowOffsetY;
                                    excludeY2 = pixelConverter.SnapUp(excludeY2) - windowOffsetY;

                                    // Applies the same hidden-header nudge as the range so the
                                    // cut-out lines up with it.
                                    if (false == isInvisibleLongPress &&
                                        i == activeSelection.ActiveCellRangeIndex &&
                                        false == colRegion.AreHeadersVisible)
                                    {
                                        if (exclude.FirstRow == rowRegion.StartIndex)
                                            excludeY += logicalToDevicePixelFactor;

                                        if (exclude.FirstColumn == colRegion.StartIndex)
                                            excludeX += logicalToDevicePixelFactor;
                                    }

                                    var excludeRect = new Rect(
                                        excludeX,
                                        excludeY,
                                        Math.Max(excludeX2 - excludeX, 0),
                                        Math.Max(excludeY2 - excludeY, 0));

                                    // Clipped to the fill; if they do not overlap the result is
                                    // Rect.Empty and is not added below.
                                    excludeRect.Intersect(fillRect);

                                    // A GeometryGroup fills with the even-odd rule by default, so
                                    // nothing is painted where the two rectangles overlap and the
                                    // active cell shows through as a hole.
                                    var exceludeAreaGeometry = new GeometryGroup();
                                    exceludeAreaGeometry.Children.Add(new RectangleGeometry(fillRect));

                                    // only exclude if the excluded rectangle is non empty.
                                    if(!excludeRect.IsEmpty)
                                    {
                                        exceludeAreaGeometry.Children.Add(new RectangleGeometry(excludeRect));
                                    }

                                    exceludeAreaGeometry.Freeze();
                                    
                                    dc.DrawGeometry(fillBrush, null, exceludeAreaGeometry);

                                    // With several ranges the active cell also gets its own thin
                                    // border, inset 1.5 pixels and shrunk by three.
                                    if (false == isSingle)
                                    {
                                        // draw the border around the active cell
                                        dc.DrawRectangle(null, renderCache.ToPen(CellBorderPen.Thin, (Brush)resourceProvider[SpreadsheetResourceId.MultiSelectActiveCellBorder], colRegion.DpiX), new Rect(excludeX + invisibleMultiSelectOuterBorderOffset, excludeY + invisibleMultiSelectOuterBorderOffset, Math.Max(excludeX2 - excludeX - triplePixel, 0), Math.Max(excludeY2 - excludeY - triplePixel, 0)));
                                    }

                                    // Cleared so the plain fill below does not paint over the
                                    // hole.
                                    fillRect = Rect.Empty;
                                }
                            }

                            if (false == fillRect.IsEmpty)
                            {
                                dc.DrawRectangle(fillBrush, null, fillRect);
                            }

                            // Inset 1.5 pixels and narrowed by three: with x 10 and outerWidth 40
                            // at a factor of 1 the rectangle spans 11.5 to 48.5.
                            var innerRect = new Rect(
                                x + invisibleMultiSelectOuterBorderOffset,
                                y + invisibleMultiSelectOuterBorderOffset,
                                Math.Max(outerWidth - triplePixel, 0),
                                Math.Max(outerHeight - triplePixel, 0));

                            dc.DrawRectangle(null, innerPen, innerRect);
                        }

                        // Drawn for every visible range, including ranges too small for a fill.
                        var outerRect = new Rect(
                            x + innerOffset,
                            y + innerOffset,
                            Math.Max(outerWidth - innerOffset * 2, 0),
                            Math.Max(outerHeight - innerOffset * 2, 0));

                        dc.DrawRectangle(null, outerPen, outerRect);

                        // when there is a single selection, draw the handle
                        if (isSingle)
                        {
                            var handleBorderPen = renderCache.ToPen(CellBorderPen.Thin, (Brush)resourceProvider[SpreadsheetResourceId.CellSelectionHandleBorder], colRegion.DpiX);

                            // The handle is a 5-pixel square starting three pixels before the
                            // corner edge, so it straddles that edge: with x2 50 and a factor of 1
                            // it spans 47 to 52. Each case draws two border lines on the handle's
                            // sides that face the selection interior.
                            Rect handleRect;

                            // Tests ranges[0] before clipping, so a whole-row selection is
                            // detected even when only part of it is visible. Because this test
                            // runs first, a selection of the entire sheet gets the bottom-left
                            // handle.
                            if (ranges[0].FirstColumn == 0 && ranges[0].LastColumn == colRegion.MaxItemIndex)
                            {
                                // whole rows selection
                                // draw the handle on the left side of the bottom row
                                handleRect = new Rect(x, y2 - triplePixel, 5 * logicalToDevicePixelFactor, 5 * logicalToDevicePixelFactor);

                                dc.DrawLine(handleBorderPen, new Point(handleRect.Right + halfPixel, handleRect.Y - logicalToDevicePixelFactor), new Point(handleRect.Right + halfPixel, handleRect.Bottom));
                                dc.DrawLine(handleBorderPen, new Point(handleRect.X - logicalToDevicePixelFactor, handleRect.Y - halfPixel), new Point(handleRect.Right, handleRect.Y - halfPixel));
                            }
                            else if (ranges[0].FirstRow == 0 && ranges[0].LastRow == rowRegion.MaxItemIndex)
                            {
                                // whole columns selection
                                // draw the handle on the top row of the right most column
                                handleRect = new Rect(x2 - triplePixel, y, 5 * logicalToDevicePixelFactor, 5 * logicalToDevicePixelFactor);

                                dc.DrawLine(handleBorderPen, new Point(handleRect.X - halfPixel, handleRect.Y - logicalToDevicePixelFactor), new Point(handleRect.X - halfPixel, handleRect.Bottom));
                                dc.DrawLine(handleBorderPen, new Point(handleRect.X - logicalToDevicePixelFactor, handleRect.Bottom + halfPixel), new Point(handleRect.Right, handleRect.Bottom + halfPixel));
                            }
                            else
                            {
                                // draw the handle on the bottom right corner
                                handleRect = new Rect(x2 - triplePixel, y2 - triplePixel, 5 * logicalToDevicePixelFactor, 5 * logicalToDevicePixelFactor);

                                dc.DrawLine(handleBorderPen, new Point(handleRect.X - logicalToDevicePixelFactor, handleRect.Y - halfPixel), new Point(handleRect.Right, handleRect.Y - halfPixel));
                                dc.DrawLine(handleBorderPen, new Point(handleRect.X - halfPixel, handleRect.Y - logicalToDevicePixelFactor), new Point(handleRect.X - halfPixel, handleRect.Bottom));
                            }

                            // Filled after its border lines are drawn.
                            dc.DrawRectangle((Brush)resourceProvider[SpreadsheetResourceId.CellSelectionHandleFill], null, handleRect);
                        }
                    }
                }

                base.OnRender(dc);
            }
        }

        #endregion
    }

    /// <summary>
    /// Creates one selection generator per pane on the predefined Selection layer.
    /// </summary>
    internal class SpreadsheetPaneSelectionGeneratorProvider
        : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneSelectionGenerator(sheetPane, PredefinedSpreadsheetLayers.Selection);
        }
    }
}
