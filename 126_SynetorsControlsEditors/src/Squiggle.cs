/*
 * Draws a zig-zag underline as a Grid holding one Polyline whose points alternate above and below
 * y 0.
 */
namespace Synetors.Controls.Editors
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    internal class Squiggle : Grid
    {
        /// <summary>
        /// The grid's Height is set from height, while the wave's amplitude is half of size. A
        /// transparent background, unlike a null one, makes the whole grid area take part in hit
        /// testing.
        /// </summary>
        internal Squiggle(double length, double height = 5, double size = 2.0, Brush brush = null)
        {
            Polyline polyLine = new Polyline();
            this.UpdatePolyline(polyLine, length, height, size, brush);

            this.Children.Add(polyLine);
            this.Height = height;
            this.Background = Brushes.Transparent;
        }

        internal void UpdateSquiggle(double length, double height = 5, double size = 2.0, Brush brush = null)
        {
            // Relies on the grid's first child being the Polyline added by the constructor.
            this.UpdatePolyline(this.Children[0] as Polyline, length, height, size, brush);
        }

        private void UpdatePolyline(Polyline polyLine, double length, double height = 5, double size = 2.0, Brush brush = null)
        {
            polyLine.StrokeThickness = 0.8;
            polyLine.StrokeEndLineCap = PenLineCap.Square;
            polyLine.StrokeStartLineCap = PenLineCap.Square;
            polyLine.StrokeLineJoin = PenLineJoin.Round;
            polyLine.StrokeMiterLimit = 10.0;
            // A null brush falls back to red.
            polyLine.Stroke = null == brush ? Brushes.Red : brush;

            PointCollection points = new PointCollection();
            points.Add(new Point(0, 0));

            double curPos;
            // Trace for length 7 and size 2: the offset is 1, and the points are (0,0), (1,-1),
            // (3,1) and (5,-1), after which the remaining length reaches 0.
            double horizontalOffset = size * 0.5;
            length -= horizontalOffset;
            curPos = horizontalOffset;

            bool isUp = true;
            while (length > 0.0)
            {
                double currentWidth = size;
                if (length < size)
                {
                    currentWidth = length;
                }

                if (isUp)
                    points.Add(new Point(curPos, -horizontalOffset));
                else
                    points.Add(new Point(curPos, horizontalOffset));

                // Each step flips direction and uses up one segment width, or less for the final
                // part.
                isUp = !isUp;
                length -= currentWidth;
                curPos += currentWidth;
            }

            polyLine.Points = points;
            polyLine.HorizontalAlignment = HorizontalAlignment.Left;
            polyLine.VerticalAlignment = VerticalAlignment.Top;
        }
    }
}
