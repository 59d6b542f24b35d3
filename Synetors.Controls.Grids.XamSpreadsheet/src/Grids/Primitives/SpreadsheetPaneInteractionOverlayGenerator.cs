/*
 * Draws the resize indicator lines over a spreadsheet pane while a row or column is being resized.
 * The constructor attaches one listener to the pane and both scroll regions, and property changes
 * flow into OnSubObjectPropertyChanged, which invalidates the nested OverlayRenderer.
 * MeasureOverride creates the renderer and its clip geometry on first use, so it must run before
 * ArrangeOverride, which dereferences both. OnRender records in _hasVisuals whether a resize was
 * in progress, and scroll offset changes and pixel converter callbacks redraw only while that flag
 * is set. OnUnloaded removes the renderer and detaches the listener from the same three objects.
 */
using System.Collections.Generic;
using Synetors.Controls.Primitives;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetPaneInteractionOverlayGenerator : LayerContentGenerator<SpreadsheetPane>
    {
        #region Constants

        #endregion
        #region Fields

        /// <summary>
        /// One listener shared by the pane and both scroll regions; OnUnloaded must remove this
        /// same instance from each of them.
        /// </summary>
        IPropertyChangeListener _listener;
        OverlayRenderer _renderer;
        RectangleGeometry _clipGeometry;
        /// <summary>
        /// Written by OverlayRenderer.OnRender: true when the last render found an item being
        /// resized. The handler and the pixel converter callback read it to skip redraws when
        /// nothing is drawn.
        /// </summary>
        bool _hasVisuals;

        #endregion
        #region Constructor

        public SpreadsheetPaneInteractionOverlayGenerator(SpreadsheetPane pane, ElementLayerInfo layerInfo)
            : base(pane, layerInfo)
        {
            // cache the context and listen for changes so we can redraw as needed
            _listener =
                new PropertyChangeListener<SpreadsheetPaneInteractionOverlayGenerator>(
                    this,
                    OnSubObjectPropertyChanged,
                    false);

            // The objects subscribed here must match the three that OnUnloaded unsubscribes, or
            // the listener stays attached after unload.
            SpreadsheetUtilities.AddListener(pane, _listener, trackPropertyChangedEventManagerItems: true);
            SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion, _listener, trackPropertyChangedEventManagerItems: true);
            SpreadsheetUtilities.AddListener(pane.RowScrollRegion, _listener, trackPropertyChangedEventManagerItems: true);
        }

        #endregion
        #region Base class overrides

        /// <summary>
        /// Requires MeasureOverride to have run, since it creates _renderer and _clipGeometry. The
        /// renderer is arranged at the full final size and clipped to that same rectangle, so
        /// indicator lines never paint outside the pane.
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

            _clipGeometry.Rect = actualRect;

            return finalRect;
        }

        internal protected override Size MeasureOverride(Size availableSize)
        {
            // Created once; later measures reuse the renderer, and ArrangeOverride only updates
            // the clip's Rect.
            if (null == _renderer)
            {
                _renderer = new OverlayRenderer(this);
                Panel.Children.Add(_renderer);

                _renderer.Clip = _clipGeometry = new RectangleGeometry();
            }

            _renderer.Measure(availableSize);

            // Reports a zero desired size, so the layer asks for no space of its own and takes
            // whatever arrange gives it.
            return new Size();
        }

        protected override void OnUnloaded()
        {
            if (null != _renderer)
                Panel.Children.Remove(_renderer);

            var control = this.Control;

            if (null != control)
            {
                SpreadsheetUtilities.RemoveListener(control, _listener);
                SpreadsheetUtilities.RemoveListener(control.ColumnScrollRegion, _listener);
                SpreadsheetUtilities.RemoveListener(control.RowScrollRegion, _listener);
            }
        }

        #endregion
        #region Private methods
        /// <summary>
        /// Scroll offset changes, or changes with an empty property name, repaint only while lines
        /// are showing, so ordinary scrolling costs no redraw. Changes to ItemBeingResized or
        /// ItemBeingResizedRelativeEdge on a scroll region always repaint, which is how the lines
        /// appear when a resize starts and vanish when it ends. Other properties are ignored.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            var invalidateVisual = false;

            if (sender is SpreadsheetScrollInfo)
            {
                if (string.IsNullOrEmpty(property) || property == "Offset")
                {
                    invalidateVisual = _hasVisuals;
                }
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                switch (property)
                {
                    case "ItemBeingResized":
                    case "ItemBeingResizedRelativeEdge":

                        invalidateVisual = true;
                        break;
                }
            }

            // The renderer is null until the first measure.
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
        private static void OnSubObjectPropertyChanged(SpreadsheetPaneInteractionOverlayGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion
        #region OverlayRenderer class

        /// <summary>
        /// Non-hit-testable element that draws one line at the resized item's edge and a second at
        /// ItemBeingResizedRelativeEdge when that value is not NaN.
        /// </summary>
        private class OverlayRenderer : UIElement
        {
            readonly SpreadsheetPaneInteractionOverlayGenerator _owner;

            internal readonly ElementPixelConverter PixelConverter;

            internal OverlayRenderer(SpreadsheetPaneInteractionOverlayGenerator owner)
            {
                _owner = owner;

                // Pixel changes reported by the converter repaint only while lines are showing.
                PixelConverter = new ElementPixelConverter(this, InvalidateIfNeeded);

                // Keeps the overlay out of hit testing so mouse input reaches the elements beneath
                // it.
                IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext dc)
            {
                var control = _owner.Control;

                var columnRegion = control.ColumnScrollRegion;
                var rowRegion = control.RowScrollRegion;

                // The column region is checked first, so if both regions report an item being
                // resized the column indicator wins; with neither, nothing is drawn.
                SpreadsheetScrollRegion region = null != columnRegion.ItemBeingResized
                                                    ? columnRegion
                                                    : rowRegion.ItemBeingResized != null
                                                        ? rowRegion
                                                        : null;

                // Set before drawing so the handler's next decision reflects this render.
                _owner._hasVisuals = null != region;

                if (null != region)
                {
                    var pixelConverter = this.PixelConverter;

                    // The converter must be verified before LastWindowOffset and SnapUp are used.
                    if (!pixelConverter.IsInitialized)
                    {
                        pixelConverter.Verify();
                    }

                    // Stored negated and subtracted below, so every coordinate ends up shifted by
                    // +LastWindowOffset after snapping.
                    var offsetX = -pixelConverter.LastWindowOffset.X;
                    var offsetY = -pixelConverter.LastWindowOffset.Y;

                    // A row region yields a horizontal line spanning the width; a column region
                    // yields a vertical line spanning the height.
                    var isHoriz = region is SpreadsheetRowScrollRegion;

                    double zoomFactor = region.ZoomLevel;

                    // Passes the same true flag the selection layer uses for a range's starting
                    // edge, scaled by the zoom level so it matches rendered coordinates.
                    var relativeOffset = region.GetRelativeOffset((int)region.ItemBeingResized, true) * zoomFactor;

                    double x = 0;
                    double y = 0;

                    {
                        // The line starts as a diagonal from the origin to the full render size;
                        // one coordinate pair is overwritten below, collapsing it to a horizontal
                        // or vertical line at the resize edge.
                        var renderSize = this.RenderSize;
                        double width = renderSize.Width;
                        double height = renderSize.Height;

                        x = pixelConverter.SnapUp(x) - offsetX;
                        y = pixelConverter.SnapUp(y) - offsetY;
                        width = pixelConverter.SnapUp(width) - offsetX;
                        height = pixelConverter.SnapUp(height) - offsetY;

                        SpreadsheetResourceId resourceId = isHoriz ? SpreadsheetResourceId.ResizeIndicatorVertical : SpreadsheetResourceId.ResizeIndicatorHorizontal;

                        var brush = (Brush)region.ResourceProvider[resourceId];
                        
                        var renderCache = _owner.Control.Owner.RenderCache;

                        var pen = renderCache.ToPen(CellBorderPen.Thin, brush, region.DpiX);

                        // Subtracting half the pen thickness puts the stroke just before the
                        // snapped edge: with a 1-unit pen and an edge at 40, the centre is at 39.5
                        // and the stroke covers 39 to 40.
                        var penThickness = pen.Thickness / 2;

                        if (isHoriz)
                        {
                            // Both ends get the same y, so the line runs across the full width.
                            y = height = pixelConverter.SnapUp(relativeOffset) - offsetY - penThickness;
                        }
                        else
                        {
                            x = width = pixelConverter.SnapUp(relativeOffset) - offsetX - penThickness;
                        }

                        dc.DrawLine(pen, new Point(x, y), new Point(width, height));

                        // NaN means there is no second edge, and only the first line is drawn.
                        double relativeResizeLocation = region.ItemBeingResizedRelativeEdge;
                        if (false == double.IsNaN(relativeResizeLocation))
                        {
                            relativeResizeLocation *= zoomFactor;

                            if (isHoriz)
                            {
                                y = height = pixelConverter.SnapUp(relativeResizeLocation) - offsetY - penThickness;
                            }
                            else
                            {
                                x = width = pixelConverter.SnapUp(relativeResizeLocation) - offsetX - penThickness;
                            }

                            dc.DrawLine(pen, new Point(x, y), new Point(width, height));
                        }
                    }
                }

                base.OnRender(dc);
            }

            private void InvalidateIfNeeded()
            {
                if (_owner._hasVisuals)
                {
                    InvalidateVisual();
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Creates one overlay generator per pane on the predefined InteractionOverlay layer.
    /// </summary>
    internal class SpreadsheetPaneInteractionOverlayGeneratorProvider
        : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneInteractionOverlayGenerator(sheetPane, PredefinedSpreadsheetLayers.InteractionOverlay);
        }
    }
}
