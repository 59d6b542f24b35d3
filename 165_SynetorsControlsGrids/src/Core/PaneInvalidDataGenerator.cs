/*
 * Draws the invalid-data layer of a spreadsheet pane. The provider creates a generator for a pane,
 * and the generator's Render walks the pane's invalid-cell bit array and draws an ellipse around
 * each flagged cell, or one ellipse around a whole merged block. Cell positions come from the
 * pane's row and column scroll regions, and the pen thickness follows the row zoom.
 * OnSubObjectPropertyChanged decides which changes make the layer redraw: scroll offset, the
 * invalid-cell array and resources.
 */
using System;
using System.Windows;
using Synetors.Collections;
using Synetors.Documents.Excel;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
    internal class SpreadsheetPaneInvalidDataGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
    {
        /// <summary>
        /// Returns a new generator on every call, tied to the given pane and the predefined
        /// InvalidData layer.
        /// </summary>
        public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
        {
            return new SpreadsheetPaneInvalidDataGenerator(sheetPane, PredefinedSpreadsheetLayers.InvalidData);
        }
    }

    internal class SpreadsheetPaneInvalidDataGenerator : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
    {
        private class InvalidDataRenderer : SpreadsheetPaneInvalidDataGenerator.SpreadsheetRenderer
        {
            internal InvalidDataRenderer(SpreadsheetPaneInvalidDataGenerator owner)
                : base(owner)
            {

            }
        }

        private IPropertyChangeListener _listener;

        #region Overrides

        /// <summary>
        /// Gives the base generator a renderer that adds nothing to SpreadsheetRenderer; the
        /// drawing for this layer is in Render below.
        /// </summary>
        protected override Renderer CreateRenderer()
        {
            return new InvalidDataRenderer(this);
        }

        protected override RenderLayerType LayerType
        {
            get { return RenderLayerType.Foreground; }
        }

        /// <summary>
        /// Uses the render cache of the pane's owner rather than keeping one per layer.
        /// </summary>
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
            MDBitArray invalidCellArray = pane.InvalidCellArray;
            MDList<SpreadsheetCellValueInfo> cellValueArray = pane.CellValueArray;
            SpreadsheetColumnScrollRegion cols = pane.ColumnScrollRegion;
            SpreadsheetRowScrollRegion rows = pane.RowScrollRegion;
            // Each array holds item boundaries, one more entry than there are items. The loops
            // below treat index k as the span between entries k - 1 and k. With five entries,
            // numRows is 4 and rows 1 to 4 are checked.
            double[]
                rowOffsets = rows.GetRelativeItemPositions(true, false),
                colOffsets = cols.GetRelativeItemPositions(true, false);

            int
                numRows = rowOffsets.Length - 1,
                numCols = colOffsets.Length - 1;

            double rowZoom = rows.ZoomLevel;

            // With fewer than two boundaries in either direction there is no cell span, so nothing
            // is drawn.
            if (numRows > 0 && numCols > 0)
            {
                SpreadsheetResourceId resourceId = SpreadsheetResourceId.InvalidDataBorder;

                double x = -elementDpiOffset.X,
                    y = -elementDpiOffset.Y;

                // Medium pen width at the column DPI, multiplied by the row zoom so the ring
                // scales with the sheet.
                double thickness = SpreadsheetUtilities.GetPenThickness(CellBorderPen.Medium, cols.DpiX) * rowZoom;


                for (int row = 1; row <= numRows; row++)
                {
                    // Rows with no flagged bit are skipped without visiting their columns.
                    if(invalidCellArray.HasRow(row))
                    {
                        // Looked up once per row; when the row has no value info, every cell in it
                        // is treated as unmerged.
                        bool hasCellValueRow = cellValueArray.HasRow(row);
                        for (int col = 1; col <= numCols; col++)
                        {
                            if (invalidCellArray[row, col])
                            {
                                double left, right, top, bottom;

                                SpreadsheetCellValueInfo cellValue = hasCellValueRow ? cellValueArray[row, col] : null;

                                if (cellValue != null && cellValue.IsMergedCell)
                                {
                                    // if the cell is the primary cell of the merge, draw the border
                                    // around all of the cells in the merge group.
                                    // if we're not on the primary cell, skip this cell.
                                    bool primaryCell =
                                        !(
                                            (row > 1 && cellValueArray[row - 1, col] == cellValue)
                                            || (col > 1 && cellValueArray[row, col - 1] == cellValue)
                                        );


                                    // Only the top-left cell of a block passes, since every other
                                    // member has the same entry above it or to its left.
                                    if (!primaryCell)
                                        continue;

                                    // Merged bounds come from the merge's start and end indices
                                    // rather than the offset array, so the whole block is outlined
                                    // from its first cell. These offsets are multiplied by the
                                    // zoom, unlike the array values in the other branch.
                                    left = cols.GetRelativeOffset((int)cellValue.StartColumnIndex, true) * rowZoom + renderRect.X;
                                    right = cols.GetRelativeOffset((int)cellValue.EndColumnIndex, false) * rowZoom + renderRect.X;
                                    top = rows.GetRelativeOffset(cellValue.StartRowIndex, true) * rowZoom + renderRect.Y;
                                    bottom = rows.GetRelativeOffset(cellValue.EndRowIndex, false) * rowZoom + renderRect.Y;
                                }
                                else
                                {
                                    left = colOffsets[col - 1] + renderRect.X;
                                    right = colOffsets[col] + renderRect.X;
                                    top = rowOffsets[row - 1] + renderRect.Y;
                                    bottom = rowOffsets[row] + renderRect.Y;
                                }   
                                
                                // Left and top move one unit outward before snapping so the ring
                                // starts just outside the cell; right and bottom snap as they are.
                                // All four are then shifted by the element's DPI offset.
                                left = dpi.SnapUp(left - 1) - x;
                                top = dpi.SnapUp(top - 1) - y;
                                right = dpi.SnapUp(right) - x;
                                bottom = dpi.SnapUp(bottom) - y;

                                // The ellipse overhangs the box by 5 units left and right and by 2
                                // above and below. For a box with left 99, right 164, top 19 and
                                // bottom 40, it is drawn at 94, 17 with width 75 and height 25.
                                g.DrawEllipse(thickness, resourceId, cols.DpiX, left - 5, top - 2, right - left + 10, bottom - top + 4);
                            }
                        }
                    }

                }
            }

        }


        /// <summary>
        /// Redraws for a scroll-info change reported with no property name or as Offset, a new
        /// InvalidCellArray on the pane, a new ResourceProvider on a scroll region, or a new
        /// ResourceVersion from a resource provider. Any other change leaves the rendered layer as
        /// it is.
        /// </summary>
        void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidate = false;
            if (sender is SpreadsheetScrollInfo)
            {
                if (String.IsNullOrEmpty(property)
                    || property == "Offset")
                {
                    invalidate = true;
                }
            }
            else if (sender is SpreadsheetPane && property == "InvalidCellArray")
            {
                invalidate = true;
            }
            else if (sender is SpreadsheetScrollRegion)
            {
                switch (property)
                {
                    case "ResourceProvider":
                        invalidate = true;
                        break;
                        
                }
            }
            else if(sender is ISpreadsheetResourceProvider)
            {
                if (property == "ResourceVersion")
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
        static void OnSubObjectPropertyChanged(SpreadsheetPaneInvalidDataGenerator panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // Overrides
    }
}
