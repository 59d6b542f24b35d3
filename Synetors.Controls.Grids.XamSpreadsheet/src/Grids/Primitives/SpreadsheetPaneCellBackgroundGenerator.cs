/*
 * Paints the fill colours of a spreadsheet pane's visible cells as one non hit-testable child
 * element. The generator registers one listener on the pane and on the row and column scroll
 * infos, and turns fill or offset changes into a repaint of that element. The renderer and its
 * clip are created on the first measure, arranged to the layer's size, and removed with all
 * listeners on unload. On render it walks the visible grid, draws each merged cell once over its
 * whole extent, snaps every edge to device pixels and trims edges shared with neighbouring fills
 * so adjacent colours meet without overlapping.
 */
namespace Synetors.Controls.Grids.Primitives
{
#region Using directives.

using System; 
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Collections;
using Synetors.Controls.Primitives;

#endregion // Using directives.

    #region Internal Classes.

        #region SpreadsheetPaneCellBackgroundGenerator (class).

    /// <summary>
    /// Paints cell fill colours for a pane, drawing each merged cell once over its full bounds.
    /// </summary>
    internal class SpreadsheetPaneCellBackgroundGenerator : LayerContentGenerator<SpreadsheetPane>
    {
        #region Fields.

        /// <summary>
        /// One listener instance serves all three registrations, so OnUnloaded must pass this same
        /// object to RemoveListener for each source.
        /// </summary>
        private Synetors.IPropertyChangeListener _listener;
        private BackgroundRenderer _renderer;
        /// <summary>
        /// Stays null until the first MeasureOverride and is resized to the element's bounds on
        /// each arrange.
        /// </summary>
        private RectangleGeometry _clipGeometry;
        #endregion // Fields.

        #region Constructor.

        public SpreadsheetPaneCellBackgroundGenerator(SpreadsheetPane pane, Synetors.Controls.Primitives.ElementLayerInfo layerInfo)
            : base(pane, layerInfo)
        {
            _listener = new Synetors.PropertyChangeListener<SpreadsheetPaneCellBackgroundGenerator>(this, OnSubObjectPropertyChanged, false);

            // The pane reports CellFillArray replacements, and the two scroll infos report Offset
            // changes so the fills follow scrolling.
            SpreadsheetUtilities.AddListener(pane, _listener, true);
            SpreadsheetUtilities.AddListener(pane.ColumnScrollRegion.ScrollInfo, _listener, true);
            SpreadsheetUtilities.AddListener(pane.RowScrollRegion.ScrollInfo, _listener, true);
        }

        #endregion // Constructor.

        #region Methods.

            #region Public.

        #endregion // Public.

            #region Internal.

        #endregion // Internal.

            #region Protected.

        /// <summary>
        /// Assumes MeasureOverride has already run; before that _renderer and _clipGeometry are
        /// null.
        /// </summary>
        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            Rect result = new Rect(0, 0, finalSize.Width, finalSize.Height);

            Rect rectangle = new Rect(0, 0, finalSize.Width, finalSize.Height);
            _renderer.Arrange(rectangle);

            // The clip matches the element, so fills stretched one pixel left or up are cut off at
            // the pane edge.
            _clipGeometry.Rect = rectangle;

            return result;
        }

        /// <summary>
        /// The renderer and its clip geometry are built once, on the first measure, and added to
        /// the layer's panel. An empty size is returned, so the layer asks for no space of its own.
        /// </summary>
        protected internal override Size MeasureOverride(Size availableSize)
        {
            if (_renderer == null)
            {
                _renderer = new BackgroundRenderer(this);
                this.Panel.Children.Add(_renderer);
                _renderer.Clip = _clipGeometry = new RectangleGeometry();
            }

            _renderer.Measure(availableSize);

            return new Size();
        }

        /// <summary>
        /// Disposing the pixel converter releases its callback into the renderer's
        /// InvalidateVisual; the three removals mirror the three AddListener calls in the
        /// constructor.
        /// </summary>
        protected override void OnUnloaded()
        {
            if (_renderer != null)
            {
                _renderer.PixelConverter.Dispose();
                this.Panel.Children.Remove(_renderer);
            }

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
        /// Only an unnamed or Offset change on a scroll info, or a CellFillArray change on the
        /// pane, triggers a repaint. Notifications that arrive before the first measure find no
        /// renderer and are dropped, but the first render reads the current state anyway.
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
                if (sender is SpreadsheetPane && property == "CellFillArray")
                {
                    invalidate = true;
                }
            }

            if (invalidate && _renderer != null)
            {
                _renderer.InvalidateVisual();
            }
        }

        /// <summary>
        /// Static forwarder with the signature the PropertyChangeListener expects; the generator
        /// instance arrives as the first argument.
        /// </summary>
        private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellBackgroundGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #region BackgroundRenderer (Class).

        /// <summary>
        /// Non hit-testable element that draws the fills, snapping every edge to device pixels.
        /// </summary>
        private class BackgroundRenderer : UIElement
        {
            #region Fields.

            private readonly SpreadsheetPaneCellBackgroundGenerator _owner;
            internal readonly Synetors.Controls.Primitives.ElementPixelConverter PixelConverter;
            #endregion // Fields.

            #region Constructor.

            internal BackgroundRenderer(SpreadsheetPaneCellBackgroundGenerator owner)
            {
                _owner = owner;
                // The converter is handed InvalidateVisual so it can ask for a repaint itself; it
                // is disposed by the owner on unload.
                this.PixelConverter = new Synetors.Controls.Primitives.ElementPixelConverter(this, this.InvalidateVisual);

                this.IsHitTestVisible = false;
            }

            #endregion // Constructor.

            #region Methods.

                #region Protected.

            /// <summary>
            /// Cell (r, c) spans rowPositions[r - 1] to rowPositions[r] and columnPositions[c - 1]
            /// to columnPositions[c]. For example, rowPositions [0, 20, 40] gives rowCount 2, and
            /// row 2 spans 20 to 40.
            /// </summary>
            protected override void OnRender(DrawingContext dc)
            {
                var pane = _owner.Control;
                var cellFillArray = pane.CellFillArray;
                var cellValueArray = pane.CellValueArray;
                var columnScrollRegion = pane.ColumnScrollRegion;
                var rowScrollRegion = pane.RowScrollRegion;
                // Position arrays hold item edges, so n + 1 entries describe n items; the fill and
                // value arrays are indexed from 1 to match.
                double[] rowPositions = rowScrollRegion.GetRelativeItemPositions(true, false);
                double[] columnPositions = columnScrollRegion.GetRelativeItemPositions(true, false);

                // An array with zero or one entry gives a count of zero or less, and the guard
                // below then skips all drawing.
                int rowCount = rowPositions.Length - 1;
                int colCount = columnPositions.Length - 1;
                double factor = rowScrollRegion.ZoomLevel;
                var pixelConverter = this.PixelConverter;

                // Verify must run before LogicalToDevicePixelFactor and LastWindowOffset are read.
                if (!pixelConverter.IsInitialized)
                    pixelConverter.Verify();

                if (rowCount > 0 && colCount > 0)
                {
                    var factor2 = pixelConverter.LogicalToDevicePixelFactor;
                    var xOffset = -pixelConverter.LastWindowOffset.X;
                    var yOffset = -pixelConverter.LastWindowOffset.Y;

                    // Rows and columns start at 1 because index r covers the span from positions[r
                    // - 1] to positions[r].
                    for (int r = 1; r <= rowCount; r++)
                    {
                        // Rows with no value data are treated as holding only unmerged cells, so
                        // the per-cell lookup is skipped for them.
                        bool hasValueRow = cellValueArray.HasRow(r);
                        for (int c = 1; c <= colCount; c++)
                        {
                            // A null Background draws nothing here and also never causes a
                            // neighbour's edge to be trimmed.
                            if (cellFillArray[r, c].Background != null)
                            {
                                double left;
                                double right;
                                double top;
                                double bottom;

                                // If this cell participates in a merged cell then get the bounds of the merged cell.
                                SpreadsheetCellValueInfo valueInfo = hasValueRow ? cellValueArray[r, c] : null;
                                if (valueInfo != null && valueInfo.IsMergedCell)
                                {
                                    // A merged cell is drawn only from its top-left visible cell.
                                    // Any cell whose neighbour above or to the left shares the
                                    // same value info has already been covered and is skipped.
                                    if (r > 1 && object.ReferenceEquals(cellValueArray[r - 1, c], valueInfo) ||
                                        c > 1 && object.ReferenceEquals(cellValueArray[r, c - 1], valueInfo))
                                    {
                                        continue;
                                    }

                                    // Merged bounds come from the region offsets, so they can
                                    // extend past the visible items when the merge is partly
                                    // scrolled out.
                                    left = columnScrollRegion.GetRelativeOffset((int)valueInfo.StartColumnIndex, true) * factor;
                                    // The end edge is requested with false and the start edge with
                                    // true; column indexes are cast to int while row indexes are
                                    // passed as they are.
                                    right = columnScrollRegion.GetRelativeOffset((int)valueInfo.EndColumnIndex, false) * factor;
                                    top = rowScrollRegion.GetRelativeOffset(valueInfo.StartRowIndex, true) * factor;
                                    bottom = rowScrollRegion.GetRelativeOffset(valueInfo.EndRowIndex, false) * factor;
                                }
                                else
                                {
                                    // Unmerged cells take their edges straight from the position
                                    // arrays, with no zoom factor applied, unlike the merged path
                                    // above.
                                    left = columnPositions[c - 1];
                                    right = columnPositions[c];
                                    top = rowPositions[r - 1];
                                    bottom = rowPositions[r];
                                }

                                // Snapping yields device-aligned window coordinates; subtracting
                                // the window offset maps them back into this element's space.
                                left = pixelConverter.SnapUp(left) - xOffset;
                                right = pixelConverter.SnapUp(right) - xOffset;
                                top = pixelConverter.SnapUp(top) - yOffset;
                                bottom = pixelConverter.SnapUp(bottom) - yOffset;

                                // Each fill is extended one pixel left and up to cover the
                                // gridline before it.
                                left -= factor2;
                                top -= factor2;
                                

                                // Merged cells keep their full extent; trimming against neighbours
                                // applies only to single cells. Example with two filled cells side
                                // by side: cell 1's right edge becomes snapped position[1] minus
                                // one device pixel, and cell 2's left edge is pulled back by the
                                // same pixel, so the two fills meet exactly on that line.
                                bool mergedCell = null != valueInfo && valueInfo.IsMergedCell;
                                if (!mergedCell)
                                {
                                    // Where the next cell is also filled, this edge is pulled back
                                    // one pixel, so neighbouring fills do not overlap on the
                                    // shared gridline.
                                    if (r != rowCount && cellFillArray[r + 1, c].Background != null)
                                        bottom -= factor2;

                                    // On the last visible row or column no neighbour is looked up,
                                    // so the index never runs past the arrays.
                                    if (c != colCount && cellFillArray[r, c + 1].Background != null)
                                        right -= factor2;
                                }

                                // Widths and heights are clamped to zero because Rect throws on
                                // negative sizes, which trimming could produce for very narrow
                                // cells.
                                Rect area = new Rect(left, top, Math.Max(right - left, 0), Math.Max(bottom - top, 0));

                                // The fill value is converted to a brush through the owner's
                                // render cache.
                                Brush drawBrush = pane.Owner.RenderCache.ToBrush(cellFillArray[r, c].Background);
                                dc.DrawRectangle(drawBrush, null, area);
                            }
                        }
                    }
                }

                // Called on both paths, including when there is nothing to draw.
                base.OnRender(dc);
            }

                #endregion // Protected.
            #endregion // Methods.
        }
        #endregion // BackgroundRenderer (Class).

            #endregion // Private.

        #endregion // Methods.
    }

        #endregion // SpreadsheetPaneCellBackgroundGenerator (class).

        #region SpreadsheetPaneCellBackgroundGeneratorProvider (class).

    /// <summary>
    /// Creates one background generator per pane, tied to the CellBackgrounds layer, which lists
    /// Background as its only drawing dependency.
    /// </summary>
    internal class SpreadsheetPaneCellBackgroundGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        #region Methods.

            #region Public.

        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneCellBackgroundGenerator(sheetPane, PredefinedSpreadsheetLayers.CellBackgrounds);
        }

            #endregion // Public.

        #endregion // Methods.
    }

        #endregion // SpreadsheetPaneCellBackgroundGeneratorProvider (class).

    #endregion // Internal Classes.
}
