/*
 * Draws the background fill behind each row or column header of a spreadsheet scroll region. The
 * generator creates one BackgroundRenderer on its first measure, adds it to the layer panel, and
 * gives it a clip geometry that arrange widens by one unit on the leading side of the scroll axis.
 * A listener on the region invalidates the renderer when the scroll offset, item positions,
 * selection, hot tracking or resources change. OnRender then reads the region's item positions and
 * header states to choose one brush per header. Unloading disposes the renderer's pixel converter,
 * removes the renderer from the panel and detaches the listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetHeaderBackgroundGenerator : LayerContentGenerator<SpreadsheetScrollRegion>
    {
        /// <summary>
        /// Kept as a field so OnUnloaded can remove the same listener instance that the constructor
        /// attached.
        /// </summary>
        private IPropertyChangeListener _listener;

        public SpreadsheetHeaderBackgroundGenerator(SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo)
            : base(rowOrColumn, layerInfo)
        {
            _listener = new PropertyChangeListener<SpreadsheetHeaderBackgroundGenerator>(this, OnSubObjectPropertyChanged, false);
            // Once attached, change notifications from the region reach OnSubObjectPropertyChanged
            // until OnUnloaded removes the listener.
            SpreadsheetUtilities.AddListener(rowOrColumn, _listener, true);
        }

        /// <summary>
        /// Depends on MeasureOverride having run first, because that is where _renderer and
        /// _clipGeometry are created.
        /// </summary>
        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            Rect clip = new Rect(0, 0, finalSize.Width, finalSize.Height);
            Rect contentRect = new Rect(0, 0, finalSize.Width, finalSize.Height);
            _renderer.Arrange(contentRect);

            bool isColumnRegion = this.Control is SpreadsheetColumnScrollRegion;

            // need to extend the clip to allow the shadows on the header cells to be clipped 
            double cW = 96 / this.Control.DpiX;
            // With DpiX at 96, cW is 1; with DpiX at 120, cW is 0.8.
            double cH = 96 / this.Control.DpiY;
            // Only the scroll axis is widened. For a column region with a final size of 500x20 and
            // cW = 1, the clip is (-1, 0, 501, 20). A row region instead extends upward by cH.
            _clipGeometry.Rect = new Rect(isColumnRegion ? -cW : 0, isColumnRegion ? 0 : -cH, finalSize.Width + (isColumnRegion ? cW : 0), finalSize.Height + (isColumnRegion ? 0 : cH));

            return clip;
        }
        private BackgroundRenderer _renderer;
        /// <summary>
        /// The renderer's Clip points to this same object, so ArrangeOverride can change its Rect
        /// without assigning the clip again.
        /// </summary>
        RectangleGeometry _clipGeometry;
        /// <summary>
        /// Returns an empty size, so this layer content asks for no space of its own.
        /// </summary>
        protected internal override Size MeasureOverride(Size availableSize)
        {
            if (_renderer == null)
            {
                _renderer = new BackgroundRenderer(this);
                this.Panel.Children.Add(_renderer);

                // The chained assignment stores the geometry in the field and also sets it as the
                // renderer's clip.
                _renderer.Clip = _clipGeometry = new RectangleGeometry();
            }

            _renderer.Measure(availableSize);
            return new Size();
        }

        /// <summary>
        /// Both the disposal and the removal are skipped if measure never ran. The listener is
        /// removed only while Control is still set.
        /// </summary>
        protected override void OnUnloaded()
        {
            // dispose of the element pixel converter
            if (_renderer != null)
            {
                _renderer.PixelConverter.Dispose();
                this.Panel.Children.Remove(_renderer);
            }
            if (this.Control != null)
                SpreadsheetUtilities.RemoveListener(this.Control, _listener);
        }

        /// <summary>
        /// Collects every trigger into one flag so the renderer is invalidated at most once per
        /// notification. An empty or null property name from scroll info counts as a possible
        /// offset change.
        /// </summary>
        void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            var invalidateRendererVisual = false;

            if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
            {
                invalidateRendererVisual = true;
            }
            else if (extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
            {
                // When the item positions change, need to change the brushes used to draw the header backgrounds.
                if (sender == this.Control.ActualItemPositions || sender is IList<Range<int>>)
                    invalidateRendererVisual = true;
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                // When the Active Selection is changed -OR- The mouse result-ing in the HitTested Header, need to update
                // because the Active Cell in a column/row has to render differently from non-active one. Also, the Hot tracked Header may change.
                switch (property)
                {
                    case "ActiveSelection":
                    case "HotTrackedIndex":
                    case "ActualItemPositions":
                    case "SelectionMode":
                    case "ResourceProvider":
                        invalidateRendererVisual = true;
                        break;
                }
            }
            else if (sender is SpreadsheetResourceProvider && property == "ResourceVersion")
            {
                invalidateRendererVisual = true;
            }

            // Before the first measure there is no renderer, and the notification is ignored.
            if (invalidateRendererVisual && _renderer != null)
                _renderer.InvalidateVisual();
        }

        /// <summary>
        /// Receives the owning generator as its first argument and forwards the call to the
        /// instance handler.
        /// </summary>
        private static void OnSubObjectPropertyChanged(SpreadsheetHeaderBackgroundGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }


        /// <summary>
        /// Ignores hit testing and paints one rectangle per header in a single OnRender pass.
        /// </summary>
        private class BackgroundRenderer : UIElement
        {
            private readonly SpreadsheetHeaderBackgroundGenerator _owner;

            internal readonly ElementPixelConverter PixelConverter;

            internal BackgroundRenderer(SpreadsheetHeaderBackgroundGenerator owner)
            {
                _owner = owner;

                // The converter receives InvalidateVisual as a callback, so it can trigger a
                // redraw of this element.
                this.PixelConverter = new ElementPixelConverter(this, this.InvalidateVisual);

                this.IsHitTestVisible = false;
            }

            protected override void OnRender(System.Windows.Media.DrawingContext dc)
            {
                SpreadsheetScrollRegion region = _owner.Control;
                // The array holds boundaries, so n headers need n + 1 entries. For [0, 20, 40,
                // 60], count is 3. An empty array makes count -1, and the loop draws nothing.
                double[] itemPositions = region.GetRelativeItemPositions(true, true);

                int count = itemPositions.Length - 1;

                var con = this.PixelConverter;
                var resProvider = region.ResourceProvider;

                Brush backgroundBrush, backgroundWithSelectionBrush, selectedBackgroundBrush, hotTrackedBackgroundBrush;

                if (region is SpreadsheetRowScrollRegion)
                {
                    backgroundBrush = (Brush)resProvider[SpreadsheetResourceId.RowHeaderBackground];
                    backgroundWithSelectionBrush = (Brush)resProvider[SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground];
                    selectedBackgroundBrush = (Brush)resProvider[SpreadsheetResourceId.RowHeaderSelectedBackground];
                    hotTrackedBackgroundBrush = (Brush)resProvider[SpreadsheetResourceId.RowHeaderHotTrackBackground];
                }
                else
                {
                    backgroundBrush = (Brush)resProvider[SpreadsheetResourceId.ColumnHeaderBackground];
                    backgroundWithSelectionBrush = (Brush)resProvider[SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground];
                    selectedBackgroundBrush = (Brush)resProvider[SpreadsheetResourceId.ColumnHeaderSelectedBackground];
                    hotTrackedBackgroundBrush = (Brush)resProvider[SpreadsheetResourceId.ColumnHeaderHotTrackBackground];
                }


                // The converter is verified before its factor and window offset are read below.
                if (!con.IsInitialized)
                    con.Verify();

                double elementDeviceFactor = con.LogicalToDevicePixelFactor;
                double offsetX = -con.LastWindowOffset.X;
                double offsetY = -con.LastWindowOffset.Y;

                bool isRowRegion = region is SpreadsheetRowScrollRegion;

                double cellStart = 0;
                double top = 0;
                double right = RenderSize.Width - elementDeviceFactor / 2;
                // These cross-axis extents cover the full render size less half a factor. Inside
                // the loop, only the scroll-axis pair is replaced for each item.
                double bottom = RenderSize.Height - elementDeviceFactor / 2;

                // Read once per render. When there is no visible selection and no hot-tracked
                // header, the per-header state lookup is skipped and every header gets the plain
                // background.
                bool hasSelection = region.HasAnyVisibleSelection();
                var actualItemPositions = region.ActualItemPositions;
                var hotTrackedIndex = region.HotTrackedIndex;

                cellStart = con.SnapUp(cellStart) - offsetX;
                right = con.SnapUp(right) - offsetX;
                top = con.SnapUp(top) - offsetY;
                bottom = con.SnapUp(bottom) - offsetY;

                for (int i = 0; i < count; i++)
                {
                    double start = itemPositions[i];
                    // Each fill stops one factor short of the next boundary. With factor 1 and
                    // positions [0, 20, 40], the items span 0 to 19 and 20 to 39 before snapping
                    // and offset.
                    double end = itemPositions[i + 1] - elementDeviceFactor;

                    if (isRowRegion)
                    {
                        top = con.SnapUp(start) - offsetY;
                        bottom = con.SnapUp(end) - offsetY;
                    }
                    else
                    {
                        cellStart = con.SnapUp(start) - offsetX;
                        right = con.SnapUp(end) - offsetX;
                    }

                    var brush = backgroundBrush;

                    if (hasSelection || hotTrackedIndex.HasValue)
                    {
                        // Assumes ActualItemPositions[i] matches boundary i. States without a case
                        // keep the default background brush.
                        switch (region.GetHeaderState(actualItemPositions[i].Index))
                        {
                            case SpreadsheetHeaderState.IsSelected: brush = selectedBackgroundBrush; break;
                            case SpreadsheetHeaderState.IsHotTracked:
                            case SpreadsheetHeaderState.IsHotTrackedSelected:
                                {
                                    brush = hotTrackedBackgroundBrush;
                                    break;
                                }
                            case SpreadsheetHeaderState.HasCellsWithSelection: brush = backgroundWithSelectionBrush; break;
                        }
                    }

                    // Clamped to zero when the snapped end falls before the snapped start, because
                    // Rect does not accept a negative size.
                    double width = Math.Max(right - cellStart, 0);
                    double height = Math.Max(bottom - top, 0);

                    // draw a rectangle for the header item
                    Rect itemRect = new Rect(cellStart, top, width, height);

                    dc.DrawRectangle(brush, null, itemRect);
                }

                base.OnRender(dc);
            }
        }
    }
}
