/*
 * Paints a pane's image background into a single DrawingVisual held by a VisualContainer that the
 * generator adds to its panel. ArrangeOverride redraws the visual only when the brush changes or
 * the arranged size grows past the drawn size. Scrolling does not redraw; it shifts the visual by
 * the scroll offset modulo one tile so the pattern follows the sheet, and clips where the last
 * item ends. Listeners on both scroll infos and the pane call InvalidateArrange, because all of
 * this work happens in arrange. MeasureOverride must run first to create the container and the
 * clip.
 */
namespace Synetors.Controls.Grids.Primitives
{
    #region Using directives.

using Synetors.Controls.Primitives;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

    #endregion // Using directives.

    #region Internal Classes.

        #region SpreadsheetPaneBackgroundGenerator (class).

    internal class SpreadsheetPaneBackgroundGenerator : LayerContentGenerator<SpreadsheetPane>
    {
        #region Fields.

        private Synetors.IPropertyChangeListener _listener;
        private RectangleGeometry _clipGeometry;
        private VisualContainer _visualContainer;
        /// <summary>
        /// _brush is the brush last drawn, compared by reference. _visualRenderSize is the size it
        /// was drawn for, and _brushSize is one tile's absolute size, or empty when unknown.
        /// </summary>
        private Brush _brush;
        private DrawingVisual _visual;
        private Size _visualRenderSize;
        private Size _brushSize;

        #endregion // Fields.

        #region Constructor.

        public SpreadsheetPaneBackgroundGenerator(SpreadsheetPane pane,ElementLayerInfo layerInfo)
            : base(pane, layerInfo)
        {
            _listener = new Synetors.PropertyChangeListener<SpreadsheetPaneBackgroundGenerator>(this, OnSubObjectPropertyChanged, false);

            SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion.ScrollInfo, _listener, true);
            SpreadsheetUtilities.AddListener(pane.RowScrollRegion.ScrollInfo, _listener, true);
            SpreadsheetUtilities.AddListener(pane, _listener, true);
        }

        #endregion // Constructor.

        #region Methods.

            #region Public.

        #endregion // Public.

            #region Internal.

        #endregion // Internal.

            #region Protected.

        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            Rect result = new Rect(0, 0, finalSize.Width, finalSize.Height);
            SpreadsheetPane control = this.Control;
            SpreadsheetImageBackground imageBackground = control.Background;
            Brush background = imageBackground != null ? imageBackground.ToBrush(control.ColumnScrollRegion.DpiX, control.ColumnScrollRegion.DpiY) : null;
            
            // Redraws when the brush reference differs or the new size exceeds the drawn size in
            // either dimension, and shrinking reuses the old drawing. For example, a drawing made
            // at 800x600 is redrawn when arranged at 800x700.
            if (background != _brush || (background != null && (finalSize.Width > this._visualRenderSize.Width || finalSize.Height > this._visualRenderSize.Height)))
            {
                this._brush = background;
                // Without a background, the visual is dropped and the sizes reset, so a later
                // brush starts from nothing.
                if (background == null)
                {
                    if (this._visual != null)
                    {
                        this._visualContainer.Visuals.Remove(this._visual);
                        this._visual = null;
                        this._visualRenderSize = this._brushSize = this._visualRenderSize = new Size();
                    }
                }
                else
                {
                    this._visualRenderSize = finalSize;
                    if (this._visual == null)
                    {
                        this._visual = new DrawingVisual();
                        this._visualContainer.Visuals.Add(this._visual);
                    }

                    TileBrush tileBrush = _brush as TileBrush;
                    // Tile size comes from an absolute Viewbox first, then an absolute Viewport.
                    // Relative units or a non-tile brush give an empty size, which turns off the
                    // scroll shift below.
                    if (tileBrush == null)
                        _brushSize = new Size();
                    else if (tileBrush.ViewboxUnits == BrushMappingMode.Absolute)
                        _brushSize = tileBrush.Viewbox.Size;
                    else if (tileBrush.ViewportUnits == BrushMappingMode.Absolute)
                        _brushSize = tileBrush.Viewport.Size;
                    else
                        _brushSize = new Size();

                    // One extra tile is drawn in each direction, so shifting the visual by up to
                    // one tile never exposes an undrawn edge.
                    using (var drawingContext = this._visual.RenderOpen())
                    {
                        // Always render it for a bit greater of a surface to accomodate for scrolling.
                        drawingContext.DrawRectangle(_brush, null, new Rect(0, 0, finalSize.Width + _brushSize.Width, finalSize.Height + _brushSize.Height));
                    }
                }
            }

            if (_visual != null)
            {
                Rect clipRect = result;

                // Handle scrolling as well.
                if ( _brushSize.Width > 0 && _brushSize.Height > 0 )
                {
                    var columnScrollRegion = control.ColumnScrollRegion;
                    var rowScrollRegion = control.RowScrollRegion;
                    // Converts one tile from pixels (divided by zoom) to item units, reduces the
                    // scroll offset modulo that, then converts back and scales by zoom. For
                    // example, with a 100-unit tile and an offset of 250, the visual moves by the
                    // pixel width of 50 units.
                    long columnSize = columnScrollRegion.ConvertPixelsToItemUnits( _brushSize.Width / columnScrollRegion.ZoomLevel );
                    long rowSize = rowScrollRegion.ConvertPixelsToItemUnits( _brushSize.Height / rowScrollRegion.ZoomLevel );
                    double columnOffset = columnScrollRegion.ScrollInfo.Offset % columnSize;
                    double rowOffset = rowScrollRegion.ScrollInfo.Offset % rowSize;

                    columnOffset = columnScrollRegion.ConvertItemUnitsToPixels( (long)columnOffset ) * columnScrollRegion.ZoomLevel;
                    rowOffset = rowScrollRegion.ConvertItemUnitsToPixels( (long)rowOffset ) * rowScrollRegion.ZoomLevel;

                    // The negative offset moves the pattern against the scroll, and it wraps back
                    // every tile.
                    _visual.Offset = new Vector( -columnOffset, -rowOffset );


                    double offset;

                    // When the last item ends before the arranged edge, the clip shrinks so the
                    // background stops there. For example, a right edge of 800 with the last item
                    // ending at 650 gives a width of 650.
                    if ( columnScrollRegion.ItemPositions.Count > 0 )
                    {
                        offset = columnScrollRegion.GetRelativeOffset( columnScrollRegion.ItemPositions.Last( ), false )
                            * columnScrollRegion.ZoomLevel;

                        if ( offset < clipRect.Right )
                            clipRect.Width -= clipRect.Right - offset;
                    }

                    if ( rowScrollRegion.ItemPositions.Count > 0 )
                    {
                        offset = rowScrollRegion.GetRelativeOffset( rowScrollRegion.ItemPositions.Last( ), false )
                            * rowScrollRegion.ZoomLevel;

                        if ( offset < clipRect.Bottom )
                            clipRect.Height -= clipRect.Bottom - offset;
                    }
                }

                _clipGeometry.Rect = clipRect;
            }

            _visualContainer.Arrange(result);


            return result;
        }

        /// <summary>
        /// Creates the container and clip on the first measure only, and ArrangeOverride depends on
        /// both. The empty size returned means the layer claims no space.
        /// </summary>
        protected internal override Size MeasureOverride(Size availableSize)
        {
            if (_visualContainer == null)
            {
                this._visualContainer = new VisualContainer();
                this.Panel.Children.Add(_visualContainer);
                this._clipGeometry = new RectangleGeometry();
                _visualContainer.Clip = _clipGeometry;
            }

            _visualContainer.Measure(availableSize);

            return new Size();
        }

        /// <summary>
        /// Removes the container and detaches from the same three sources the constructor attached
        /// to.
        /// </summary>
        protected override void OnUnloaded()
        {
            if (_visualContainer != null)
                this.Panel.Children.Remove(_visualContainer);

            if (this.Control != null)
            {
                SpreadsheetUtilities.RemoveListener(this.Control.ColumnScrollRegion.ScrollInfo, _listener);
                SpreadsheetUtilities.RemoveListener(this.Control.RowScrollRegion.ScrollInfo, _listener);
                SpreadsheetUtilities.RemoveListener(this.Control, _listener);
            }
        }
            #endregion // Protected.

            #region Private.

        /// <summary>
        /// Only scroll offsets (or an unnamed change) and the pane's Background matter here, and
        /// both need a new arrange, not a new measure.
        /// </summary>
        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidate = false;
            if (sender is SpreadsheetScrollInfo)
            {
                if (string.IsNullOrEmpty(property) || (property == "Offset"))
                {
                    invalidate = true;
                }

            } 
            else 
            {
                if (sender is SpreadsheetPane && property == "Background")
                {
                    invalidate = true;
                }
            }

            if (invalidate)
            {
                this.InvalidateArrange();
            }
        }

        /// <summary>
        /// Static forwarder that receives the owning generator first and calls its instance
        /// handler.
        /// </summary>
        private static void OnSubObjectPropertyChanged(SpreadsheetPaneBackgroundGenerator panel, object sender, string property, Object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }


            #endregion // Private.

        #endregion // Methods.
    }

        #endregion // SpreadsheetPaneBackgroundGenerator (class).

        #region SpreadsheetPaneBackgroundGeneratorProvider (class).

    /// <summary>
    /// Creates one background generator for each pane passed in, bound to the Background layer
    /// info.
    /// </summary>
    internal class SpreadsheetPaneBackgroundGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        #region Methods.

            #region Public.

        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneBackgroundGenerator(sheetPane, PredefinedSpreadsheetLayers.Background);
        }

            #endregion // Public.

        #endregion
    }

        #endregion // SpreadsheetPaneBackgroundGeneratorProvider (class).

    #endregion // Internal Classes.
}
