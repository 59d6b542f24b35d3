using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows;

using Synetors;
using Synetors.Framework;
using Synetors.Collections;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A class that will rasterize triangles in the area where they all lie. Doesn't do any triangulation.
    /// 
    /// These triangles are not indexed - they all have their own points. Takes a color
    /// to draw with.
    /// </summary>
    internal class TriangleRasterizer
    {
        #region Members
        internal int[] PixelData;

        #endregion //Members

        #region Constructor

        /// <summary>
        /// A constructor for the rasterizer.
        /// </summary>
        /// <param name="bitmap">The WriteableBitmap to write into, where the triangles will be rasterized.</param>
        /// <param name="colorScale">The Color Scale to use for rending the triangle mesh.</param>
        /// <param name="defaultMinimum">The default minimum of the range to be used in the scale. Used in conjunction with the <paramref name="colorColumn"/>.</param>
        /// <param name="defaultMaximum">The default maximum of the range to be used in the scale. Used in conjunction with the <paramref name="colorColumn"/>.</param>
        /// <param name="colorColumn">The data column for the Color values. This is used for determining the color in the scale which will be used for rendering.</param>
        internal TriangleRasterizer(WriteableBitmap bitmap, ColorScale colorScale, double defaultMinimum, double defaultMaximum, IFastItemColumn<double> colorColumn)
        {
            // All three dependencies are needed by RasterizeLine for every pixel, so missing ones
            // fail here instead of during drawing.
            if (bitmap == null || colorScale == null || colorColumn == null)
                throw new ArgumentNullException();

            this.Bitmap = bitmap;
            this.ColorScale = colorScale;
            this.ColorColumn = colorColumn;
            this._defaultMinimum = defaultMinimum;
            this._defaultMaximum = defaultMaximum;
            // Pixels are staged in this array, one int per pixel in row-major order, and are only
            // pushed to the bitmap by PostRasterize.
            this.PixelData = new int[bitmap.PixelHeight * bitmap.PixelWidth];
        }

        #endregion //Constructor

        #region Public Properties

        #region Bitmap
        /// <summary>
        /// A writable bitmap to target - hopefully it's already null masked in the surface area, it wont follow any of the triangles.
        /// </summary>
        internal WriteableBitmap Bitmap { get; set; } 
        #endregion //Bitmap

        #endregion //Public Properties

        #region Non Public Properties

        #region DefaultMinimum

        private double _defaultMinimum;
        /// <summary>
        /// Gets/sets the DefaultMinimum used for determining the color from the scale. This is applied to each computed value from the <see cref="ColorColumn"/>.
        /// </summary>
        private double DefaultMinimum
        {
            get
            {
                return this._defaultMinimum;
            }
            set
            {
                this._defaultMinimum = value;
            }
        }
		#endregion

        #region DefaultMaximum

        private double _defaultMaximum;
        /// <summary>
        /// Gets/sets the DefaultMaximum used for determining the color from the scale. This is applied to each computed value from the <see cref="ColorColumn"/>.
        /// </summary>
        private double DefaultMaximum
        {
            get
            {
                return this._defaultMaximum;
            }
            set
            {
                this._defaultMaximum = value;
            }
        }
		#endregion

        #region ColorScale

        private ColorScale _colorScale;
        /// <summary>
        /// Gets/sets the ColorScale to use for determining the actual color used for painting each of the triangles as we rasterize.
        /// </summary>
        private ColorScale ColorScale
        {
            get
            {
                return this._colorScale;
            }
            set
            {
                this._colorScale = value;
            }
        }
		#endregion

        #region ColorColumn

        private IList<double> _colorColumn;
        /// <summary>
        /// Get/sets the ColorColumn to use for determining the color Values.
        /// </summary>
        private IList<double> ColorColumn
        {
            get
            {
                return this._colorColumn;
            }
            set
            {
                this._colorColumn = value;
            }
        }
		#endregion

        #endregion //Non Public Properties

        #region Methods

        #region RasterizeTriangle
        /// <summary>
        /// Will rasterize a single triangle onto the bitmap. Since we are dealing with an interpolated scale
        /// we need the values that the three displayed vertices of the triangles have. We expect that the three
        /// values will have already been converted into the unit coordinate space - so from (0,inf) to (0,1).
        /// </summary>
        internal void RasterizeTriangle(int index, int[] indexBuffer, Point p0, Point p1, Point p2, double value0, double value1, double value2)
        {
            // local copies
            int pixelsY = this.Bitmap.PixelHeight;
            // sort then so they go in a comfortable order
            if (p1.Y > p2.Y)
            {
                // swap points positions
                Point temp = p1;
                // The three sorts leave the vertices ordered by Y, so p0 is the top, p1 the middle
                // and p2 the bottom, with each value following its point.
                p1 = p2;
                p2 = temp;
                // and map values with the same order
                double val = value1;
                value1 = value2;
                value2 = val;
            }
            if (p0.Y > p2.Y)
            {
                Point temp = p0;
                p0 = p2;
                p2 = temp;
                double val = value0;
                value0 = value2;
                value2 = val;
            }
            if (p0.Y > p1.Y)
            {
                Point temp = p0;
                p0 = p1;
                p1 = temp;
                double val = value0;
                value0 = value1;
                value1 = val;
            }

            // the interpolation step is different according to which is the longest edge, and which is the middle
            int noAffectYStart = (int)System.Math.Round(p0.Y);
            int midY = (int)System.Math.Round(p1.Y);
            int noAffectYEnd = (int)System.Math.Round(p2.Y);
            // A triangle that rounds to a single row is skipped; this also keeps the division by
            // the long edge height away from zero.
            if (noAffectYEnd == noAffectYStart)
                return; // too thin? just skip the whole thing
            if (noAffectYEnd < 0 || noAffectYStart > pixelsY - 1)
                return; // wholly outside the bitmap's rows
            // skip triangles with missing values
            if (Double.IsNaN(value0) || Double.IsNaN(value1) || Double.IsNaN(value2))
                return; // won't bother rasterizing one incorrectly

            // is it the long edge?
            // sets the direction of interpolation on the short edges
            bool direction = (p1.X - p0.X) * (p2.Y - p0.Y) - (p2.X - p0.X) * (p1.Y - p0.Y) >= 0;

            // loop through the first part
            int fromPixelY = System.Math.Max(0, noAffectYStart);
            int toPixelY = System.Math.Min(pixelsY - 1, midY);
            // The upper half covers rows from the top vertex up to, but not including, the middle
            // row, interpolating along edges p0-p1 and p0-p2. When the top and middle vertices
            // round to the same row, the loop does not run, so its division by zero never happens.
            for (int row = fromPixelY; row < toPixelY; row++, fromPixelY++)
            {
                double progY1 = (double)(row - noAffectYStart) / (double)(midY - noAffectYStart);
                // interpolate the x values for the left and right of the line
                double ax0 = p0.X + progY1 * (p1.X - p0.X);
                double val0x0 = value0 + progY1 * (value1 - value0);
                double progY2 = (double)(row - noAffectYStart) / (double)(noAffectYEnd - noAffectYStart);
                double bx0 = p0.X + progY2 * (p2.X - p0.X);
                double val0x1 = value0 + progY2 * (value2 - value0);
                // call the rasterization method
                if (direction)
                {
                    // Floor on the left edge and ceiling on the right widen each span by up to a
                    // pixel, which helps close gaps between neighbouring triangles.
                    this.RasterizeLine(index, indexBuffer, row, (int)System.Math.Floor(bx0), (int)System.Math.Ceiling(ax0), val0x1, val0x0);
                }
                else
                {
                    this.RasterizeLine(index, indexBuffer, row, (int)System.Math.Floor(ax0), (int)System.Math.Ceiling(bx0), val0x0, val0x1);
                }
            }


            // loop through the second part
            int clampToPixel = System.Math.Min(pixelsY - 1, System.Math.Max(0, midY));
            // The lower half starts at the middle row clamped into the bitmap and runs along edges
            // p1-p2 and p0-p2.
            int clampEndPixel = System.Math.Min(pixelsY - 1, (int)noAffectYEnd);
            double progY = 0;
            double x0part2 = p1.X + progY * (p2.X - p1.X);
            double v0part2 = value1 + progY * (value2 - value1);
            int secondPartRow = clampToPixel;
            double longEdgeHeight = noAffectYEnd - noAffectYStart;
            double longEdgeProgY = (secondPartRow - noAffectYStart) / longEdgeHeight;
            double bx1 = p0.X + longEdgeProgY * (p2.X - p0.X);
            double val1x1 = value0 + longEdgeProgY * (value2 - value0);
            // A do-while always draws at least the middle row, even when the middle and bottom
            // vertices share a row.
            do
            {
                // second part
                if (direction)
                {
                    this.RasterizeLine(index, indexBuffer, secondPartRow, (int)System.Math.Floor(bx1), (int)System.Math.Ceiling(x0part2), val1x1, v0part2);
                }
                else
                {
                    this.RasterizeLine(index, indexBuffer, secondPartRow, (int)System.Math.Floor(x0part2), (int)System.Math.Ceiling(bx1), v0part2, val1x1);
                }

                secondPartRow++;
                // When midY equals noAffectYEnd this divides by zero, but the loop condition ends
                // the loop before the result is used.
                progY = (double)(secondPartRow - midY) / (double)(noAffectYEnd - midY);
                x0part2 = p1.X + progY * (p2.X - p1.X);
                v0part2 = value1 + progY * (value2 - value1);
                longEdgeProgY = (secondPartRow - noAffectYStart) / longEdgeHeight;
                bx1 = p0.X + longEdgeProgY * (p2.X - p0.X);
                val1x1 = value0 + longEdgeProgY * (value2 - value0);
            }
            while (secondPartRow < clampEndPixel);
        }

        /// <summary>
        /// At a certain row, interpolate values across the points, and draw pixels along the way.
        /// </summary>
        /// <param name="index">Index of the rasterized item.</param>
        /// <param name="indexBuffer">The buffer receiving the item index for each drawn pixel.</param>
        /// <param name="y">The y position of this line.</param>
        /// <param name="x0">Where it starts on the x axis.</param>
        /// <param name="x1">Where it ends on the x axis.</param>
        /// <param name="value0">The first value.</param>
        /// <param name="value1">The second value.</param>
        private void RasterizeLine(int index, int[] indexBuffer, int y, int x0, int x1, double value0, double value1)
        {
            // sort the variables out
            int pixelsPerRow = Bitmap.PixelWidth;
            int xStart = x0 > 0 ? x0 : 0;
            // The span is clipped to the bitmap width, but interpolation still uses the unclipped
            // x0 and x1 so colors stay consistent at the edges.
            int xEnd = x1 < pixelsPerRow - 1 ? x1 : pixelsPerRow - 1;
            double valDiff = value1 - value0;
            // When x0 equals x1 this is infinity; the single pixel then multiplies 0 by infinity
            // and gets a NaN value.
            double deltaNormalizer = 1.0 / (x1 - x0);
            // do the interpolation
            IList<double> colorData = this._colorColumn;
            double colMin = this._defaultMinimum;
            double colMax = this._defaultMaximum;
            ColorScale scale = this._colorScale;
            int indexRow = y * pixelsPerRow;
            for (int x = xStart; x <= xEnd; x++)
            {
                double interp = value0 + valDiff * (x - x0) * deltaNormalizer;
                Color texture = scale.GetColor(interp, colMin, colMax, colorData);
                // Pixels whose color is fully transparent are not written and are not registered
                // in the index buffer, so hit testing also ignores them.
                if (texture.A != 0)
                {
                    int[] pixelData = PixelData;
                    pixelData[y * pixelsPerRow + x] = ColorUtil.ColorToInt(texture);
                    // Stored as index plus one so that 0 stays free to mean no item.
                    indexBuffer[indexRow + x] = index + 1;
                }
            }
        }

        /// <summary>
        /// Call this function at the end of all the rasterizations to draw the bitmap data onto the writableBitmap.
        /// </summary>
        public void PostRasterize()
        {
            WriteableBitmap bitmap = this.Bitmap;
            bitmap.Lock();
            // either way, need to write it back down
            bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), PixelData, 4 * bitmap.PixelWidth, 0);
            bitmap.Unlock();
        }
        #endregion //RasterizeTriangle

        #region Private Methods

        #region SetPixel
        /// <summary>
        /// Placeholder for setting a pixel directly on the bitmap; does nothing.
        /// </summary>
        private void SetPixel(int position, Color color)
        {
        }

        /// <summary>
        /// Placeholder for setting a pixel directly on the bitmap; does nothing.
        /// </summary>
        private void SetPixel(int x, int y, Color color)
        {
        }
        #endregion //SetPixel

        #endregion //Private Methods

        #endregion //Methods

        #region PointAndValue
        private class PointAndValue
        {
            #region Public Properties

            #region Point
            internal Point Point { get; set; }
            #endregion //Point

            #region Value
            internal double Value { get; set; }
            #endregion //Value

            #endregion //Public Properties
        } 
        #endregion //PointAndValue  
    }
}
