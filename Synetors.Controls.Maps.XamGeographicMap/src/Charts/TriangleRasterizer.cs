/*
 * Fills triangles into an integer pixel buffer row by row and colors each pixel by running a
 * linearly interpolated vertex value through a ColorScale. For every pixel it colors, it also
 * writes the triangle's index plus one into a hit buffer that the caller supplies. Calls must run
 * in order: construct, RasterizeTriangle for each triangle, then PostRasterize once to copy the
 * buffer into the bitmap. Pixels whose color has zero alpha are never written, so they keep their
 * earlier content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace Synetors.Controls.Charts
{
    internal class TriangleRasterizer
    {
        internal TriangleRasterizer(WriteableBitmap bitmap, ColorScale colorScale, double defaultMinimum, double defaultMaximum, IFastItemColumn<double> colorColumn)
        {
            if(bitmap == null || colorScale == null || colorColumn == null)
            {
                // Scale, column and bitmap are all needed, so null is rejected here at
                // construction rather than later during rasterizing.
                throw new ArgumentNullException();
            }
            this.Bitmap = bitmap;
            this.ColorScale = colorScale;
            this.ColorColumn = colorColumn;
            _defaultMinimum = defaultMinimum;
            _defaultMaximum = defaultMaximum;
            // There is one int per pixel, row-major, matching the Bgra32 layout that PostRasterize
            // writes.
            PixelData = new int[bitmap.PixelHeight * bitmap.PixelWidth];
        }

        internal WriteableBitmap Bitmap { get; set; }
        private double _defaultMinimum;
        private double _defaultMaximum;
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
        private ColorScale _colorScale;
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
        private System.Collections.Generic.IList<double> _colorColumn;
        private System.Collections.Generic.IList<double> ColorColumn {
            get {
                return this._colorColumn;
            }
            set {
                this._colorColumn = value;
            }
        }

        class PointAndValue { internal Point Point { get; set; } internal double Value { get; set; } }
        internal void RasterizeTriangle(int index, int[] indexBuffer, Point p0, Point p1, Point p2, double value0, double value1, double value2)
        {
            int imageWidth = this.Bitmap.PixelWidth;
            int imageHeight = this.Bitmap.PixelHeight;

            // These three compare-and-swap steps sort the vertices by Y so that p0 is on top and
            // p2 at the bottom, and each value moves with its point.
            if (p1.Y > p2.Y)
            {
                Point tmp = p1;
                p1 = p2;
                p2 = tmp;
                double tmpV = value1;
                value1 = value2;
                value2 = tmpV;
            }
            if (p0.Y > p2.Y)
            {
                Point tmp = p0;
                p0 = p2;
                p2 = tmp;
                double tmpV = value0;
                value0 = value2;
                value2 = tmpV;
            }
            if (p0.Y > p1.Y)
            {
                Point tmp = p0;
                p0 = p1;
                p1 = tmp;
                double tmpV = value0;
                value0 = value1;
                value1 = tmpV;
            }
            /////////////////////////////
            // Scan Top to Middle
            /////////////////////////////
            int topY;
            int midY;
            int botY;
            topY = (int)Math.Round(p0.Y);
            midY = (int)Math.Round(p1.Y);
            botY = (int)Math.Round(p2.Y);
            // A triangle whose top and bottom round to the same row covers no scan line, and
            // returning here also avoids dividing by a zero height.
            if (botY == topY)
                return;

            // A missing value at any vertex would spread NaN through the interpolation, so the
            // whole triangle is skipped.
            if (double.IsNaN(value0) || double.IsNaN(value1) || double.IsNaN(value2))
                return;
            // A triangle wholly above or below the bitmap covers no row of it.
            if (botY < 0 || topY > imageHeight - 1)
                return;
            // The sign of the 2D cross product shows on which side the middle vertex lies, and so
            // which edge gives each row's left end.
            bool pointsAreOrdered = (p1.X - p0.X) * (p2.Y - p0.Y) - (p2.X - p0.X) * (p1.Y - p0.Y) >= 0;
            int start1 = (int)Math.Max(0, topY);
            int end1 = (int)Math.Min(imageHeight - 1, midY);
            for (int y = start1; y < end1; y++)
            {
                // In the top half, one end of each row follows edge p0 to p1 and the other follows
                // the long edge p0 to p2. For example, with topY 10, midY 20 and botY 30, row 15
                // gives u1 = 0.5 and u2 = 0.25.
                double u1 = ((double)(y - topY)) / ((double)(midY - topY));
                double t1x = p0.X + u1 * (p1.X - p0.X);
                double v1 = (value0 + u1 * (value1 - value0));

                double u2 = ((double)(y - topY)) / ((double)(botY - topY));
                double t2x = p0.X + u2 * (p2.X - p0.X);
                double v2 = (value0 + u2 * (value2 - value0));

                if (pointsAreOrdered)
                {
                    this.RasterizeLine(index, indexBuffer, y,
                        (int)(Math.Round(t2x)), (int)(Math.Round(t1x)),
                        v2, v1);
                }
                else
                {
                    this.RasterizeLine(index, indexBuffer, y,
                        (int)(Math.Round(t1x)), (int)(Math.Round(t2x)),
                        v1, v2);
                }
            }
            /////////////////////////////
            // Scan Middle to Bottom
            /////////////////////////////
            int start = (int)Math.Min(imageHeight - 1, (int)Math.Max(0, midY));
            int end = (int)Math.Min(imageHeight - 1, botY);
            double u = 0;
            double lowerX1 = p1.X + u * (p2.X - p1.X);
            double lowerV1 = value1 + u * (value2 - value1);
            int y2 = start;
            double fullSpan = botY - topY;
            double w = (y2 - topY) / fullSpan;
            double lowerX2 = p0.X + w * (p2.X - p0.X);
            double lowerV2 = value0 + w * (value2 - value0);
            // This is a do-while, so the starting row is always drawn, even when start already
            // equals end.
            do
            {
                if (pointsAreOrdered)
                {
                    this.RasterizeLine(index, indexBuffer, y2,
                        (int)(Math.Round(lowerX2)), (int)(Math.Round(lowerX1)),
                        lowerV2, lowerV1);
                }
                else
                {
                    this.RasterizeLine(index, indexBuffer, y2,
                        (int)(Math.Round(lowerX1)), (int)(Math.Round(lowerX2)),
                        lowerV1, lowerV2);
                }
                y2++;
                u = ((double)(y2 - midY)) / ((double)(botY - midY));
                lowerX1 = p1.X + u * (p2.X - p1.X);
                lowerV1 = value1 + u * (value2 - value1);
                w = (y2 - topY) / fullSpan;
                lowerX2 = p0.X + w * (p2.X - p0.X);
                lowerV2 = value0 + w * (value2 - value0);
            } while (y2 < end);
        }

        private void RasterizeLine(
            int index,
            int[] indexBuffer,
            int y,
            int x0,
            int x1,
            double value0,
            double value1)
        {
            int width = this.Bitmap.PixelWidth;
            int x0_;
            int x1_;
            // Only the drawn span is clamped to the bitmap. The value is still interpolated across
            // the unclamped span, so clipping does not shift colors: with x0 = -10, x1 = 10 and
            // values 0 to 20, pixel 0 gets 10.
            x0_ = x0 > 0 ? x0 : 0;
            x1_ = x1 < width - 1 ? x1 : width - 1;
            double vDif = value1 - value0;
            double inverseX = 1.0 / (((double)(x1) - (double)(x0)));
            System.Collections.Generic.IList<double> colorBuffer = this._colorColumn;
            double defaultMaximum = this._defaultMaximum;
            double defaultMinimum = this._defaultMinimum;
            int iiBase = y * width;
            for (int i = x0_; i <= x1_; i++)
            {
                double value = (double)(value0 + vDif * ((double)(i - x0)) * (double)(inverseX));
                System.Windows.Media.Color colorValue = this._colorScale.GetColor(value, defaultMinimum, defaultMaximum, colorBuffer);
                // Transparent results are skipped entirely, so they leave neither a pixel nor a
                // hit index behind.
                if (colorValue.A != 0)
                {
                    this.PixelData[y * width + i] = Synetors.ColorUtil.ColorToInt(colorValue);
                    // The stored value is the index plus one, so 0 can keep meaning that no
                    // triangle covers the pixel.
                    indexBuffer[iiBase + i] = index+1;
                }
            }
        }
        public void PostRasterize()
        {
            WriteableBitmap writeableBitmap = this.Bitmap;
            writeableBitmap.Lock();
            
            // The whole buffer is written in one call; the stride is 4 bytes times the pixel
            // width, since each int is one Bgra32 pixel.
            writeableBitmap.WritePixels(new Int32Rect(0, 0, writeableBitmap.PixelWidth, writeableBitmap.PixelHeight), this.PixelData, 4 * writeableBitmap.PixelWidth, 0);
            writeableBitmap.Unlock();
        
        }
        internal int[] PixelData;
        private void SetPixel(int position, Color color)
        {
           
        }
        private void SetPixel(int x, int y, Color color)
        {
        }
    }
}
