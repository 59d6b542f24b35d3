/*
 * Draws the preview lines shown while a row or column is being resized. Render asks the column
 * scroll region, and then the row scroll region, for an item being resized. It draws one line
 * across the pane at that item's start edge and, once a drag position is known, a second line
 * where the dragged edge now is. _hasVisuals records whether the last Render drew anything, so
 * scroll changes only cause a redraw while a preview is on screen; changes to the resize
 * properties always do.
 */
using System;
using System.Windows;
using Synetors.Collections;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
    internal class SpreadsheetPaneInteractionOverlayGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        /// <summary>
        /// Returns a new overlay generator for the pane on every call, bound to the
        /// InteractionOverlay layer.
        /// </summary>
        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneInteractionOverlayGenerator(sheetPane, PredefinedSpreadsheetLayers.InteractionOverlay);
        }
    }
    
    internal class SpreadsheetPaneInteractionOverlayGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
    {
        private class OverlayRenderer : SpreadsheetPaneInteractionOverlayGenerator.SpreadsheetRenderer
        {
            internal OverlayRenderer(SpreadsheetPaneInteractionOverlayGenerator owner)
                : base(owner)
            {

            }
        }


        private IPropertyChangeListener _listener;

        /// <summary>
        /// Set by Render; true only when a column or row resize was in progress at the last render.
        /// </summary>
        bool _hasVisuals;
        #region Overrides

        protected override Renderer CreateRenderer()
        {
            return new OverlayRenderer(this);
        }

        protected override RenderLayerType LayerType
        {
            get { return RenderLayerType.Foreground; }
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
            SpreadsheetColumnScrollRegion cols = pane.ColumnScrollRegion;
            SpreadsheetRowScrollRegion rows = pane.RowScrollRegion;
            SpreadsheetScrollRegion scrollRegion;
            // get the scroll region being resized. 
            int? itemInResize = cols.ItemBeingResized;

            // A column resize takes priority. The row region is only asked when no column is being
            // resized, and with neither, the layer draws nothing.
            if (itemInResize != null)
                scrollRegion = cols;
            else
            {
                itemInResize = rows.ItemBeingResized;
                scrollRegion = itemInResize != null ? rows : null;
            }

            this._hasVisuals = scrollRegion != null;

            if (scrollRegion != null)
            {
                double x = -elementDpiOffset.X,
                        y = -elementDpiOffset.Y;

                // Sets the orientation: a row border becomes a horizontal line and a column border
                // a vertical one.
                bool isRowBorder = scrollRegion is SpreadsheetRowScrollRegion;
                double zoom = scrollRegion.ZoomLevel;
                // the start position of the border being dragged
                double currentOffset = scrollRegion.GetRelativeOffset(scrollRegion.ItemBeingResized.Value, true) * zoom;
                

                // calculate the positions for the border edge line
                double left = renderRect.X,
                    top = renderRect.Y,
                    right = renderRect.Right,
                    bottom = renderRect.Bottom,
                    dpiX = scrollRegion.DpiX;

                // Starts from the full render rectangle so the line spans the whole pane across
                // the resize direction; one pair of these coordinates is overwritten below.
                left = dpi.SnapUp(left) - x;
                top = dpi.SnapUp(top) - y;
                right = dpi.SnapUp(right) - x;
                bottom = dpi.SnapUp(bottom) - y;

                SpreadsheetResourceId resource = isRowBorder ? SpreadsheetResourceId.RowOffsetPreview: SpreadsheetResourceId.ColOffsetPreview;
                CellBorderPen pen = CellBorderPen.Thin;
                // Half a thin pen's width, subtracted from the line position to centre the stroke
                // on the border.
                double thickness = SpreadsheetUtilities.GetPenThickness(pen, dpiX) / 2;

                if (isRowBorder)
                {
                    // For rows, both y values collapse to the border position. A relative offset
                    // of 40 at zoom 1.5 puts the line at the snapped value of 60 + renderRect.Y,
                    // less the DPI offset and the half thickness.
                    top = bottom = dpi.SnapUp(currentOffset + renderRect.Y) - y -thickness;
                }
                else
                {
                    // For columns, both x values collapse to the border, giving a vertical line
                    // from the top to the bottom of the render area.
                    left = right = dpi.SnapUp(currentOffset + renderRect.X) - x - thickness;
                } 
                g.DrawLine(pen, resource, dpiX, left, top, right, bottom);
                    
                // get the current edge being dragged
                double itemInResizeEdge = scrollRegion.ItemBeingResizedRelativeEdge;

                // the edge is `NaN` if there's no drag (changing cursors). If someone 
                // puts their mouse down but doesnt actually drag, just return and don't
                // render anything.
                if (!double.IsNaN(itemInResizeEdge))
                {
                    // The drag edge is scaled by the same zoom as the start edge, so both lines
                    // share one coordinate space.
                    itemInResizeEdge *= zoom;

                    // same as the pervious, just at the lines new edge position now.
                    if (isRowBorder)
                    {
                        top = bottom = dpi.SnapUp(itemInResizeEdge + renderRect.Y) - y - thickness;
                    }
                    else
                    {
                        left = right = dpi.SnapUp(itemInResizeEdge + renderRect.X) - x - thickness;
                    }
                    // Same pen and resource as the first line, so the start edge and the drag edge
                    // are drawn alike.
                    g.DrawLine(pen, resource, dpiX, left, top, right, bottom);
                }
            }
        }

        /// <summary>
        /// Scroll offset changes only redraw when a preview was drawn last time. Changes to
        /// ItemBeingResized or ItemBeingResizedRelativeEdge on any scroll region always redraw,
        /// which is how the lines appear, follow the drag and go away.
        /// </summary>
        void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidate = false;
            if (sender is SpreadsheetScrollInfo)
            {
                if (String.IsNullOrEmpty(property)
                    || property == "Offset")
                {
                    if (this._hasVisuals)
                        invalidate = true;
                }
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                if (property == "ItemBeingResized"
                    || property == "ItemBeingResizedRelativeEdge")
                {
                    invalidate = true;
                }
            }
            if (invalidate)
            {
                this.InvalidateRender();
            }
        }

        /// <summary>
        /// Static form that takes the generator first and forwards to its instance handler.
        /// </summary>
        static void OnSubObjectPropertyChanged(SpreadsheetPaneInteractionOverlayGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // Overrides
    }
}
