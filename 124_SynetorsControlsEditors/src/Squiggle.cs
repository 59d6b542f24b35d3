/*
 * Draws a wavy underline: a Grid that holds one Polyline whose vertices zigzag left to right
 * across a given pixel length. The constructor builds the polyline, and UpdateSquiggle reshapes
 * that same polyline in place. Both paths go through UpdatePolyline, which sets the stroke and
 * rebuilds the point list from the length, the height and the zigzag step size.
 */
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;

namespace Synetors.Controls.Editors
{
    /// <summary>Represents an element that is unique to rendering a squiggle. </summary>
    internal class Squiggle : System.Windows.Controls.Grid
    {
        /// <summary>Initializes a new instance of the <see cref="T:Synetors.Controls.Editors.Squiggle" /> class.</summary>
        internal Squiggle(double length, double height = 5, double size = 2, System.Windows.Media.Brush brush = null)
        {
            Polyline p = new Polyline();

            UpdatePolyline(p, length, height, size, brush);

            Children.Add(p);
            Height = height;
            // A non-null Transparent background lets the whole grid area take mouse hit tests, not
            // just the thin stroke.
            Background = System.Windows.Media.Brushes.Transparent;
        }

        /// <summary>Updates the currently visible squiggle element with the specified attributes.</summary>
        internal void UpdateSquiggle(double length, double height = 5, double size = 2, System.Windows.Media.Brush brush = null)
        {
            // Children[0] is the polyline added by the constructor; the grid gets no other
            // children.
            UpdatePolyline(Children[0] as Polyline, length, height, size, brush);
        }

        /// <summary>Updates the specified polyline with the specified attributes.</summary>
        private void UpdatePolyline(Polyline polyLine, double length, double height = 5, double size = 2, System.Windows.Media.Brush brush = null)
        {
            polyLine.StrokeThickness = 0.8;
            polyLine.StrokeEndLineCap = System.Windows.Media.PenLineCap.Square;
            polyLine.StrokeStartLineCap = System.Windows.Media.PenLineCap.Square;
            polyLine.StrokeLineJoin = System.Windows.Media.PenLineJoin.Round;
            polyLine.StrokeMiterLimit = 10;
            // A null brush falls back to red.
            polyLine.Stroke = brush == null ? System.Windows.Media.Brushes.Red : brush;

            System.Windows.Media.PointCollection pc = new System.Windows.Media.PointCollection();

            // The line starts at the origin, and each later vertex sits half a step above or below
            // it.
            pc.Add(new Point(0, 0));

            bool flip = true;
            // The first peak is half a step in. For example, length 5 and size 2 give pos 1, then
            // the points (1,-1) and (3,1) before the remaining length reaches 0.
            double pos = size * 0.5;

            length -= pos;

            while (length > 0)
            {
                double part = size;

                // The last part is clipped to whatever length remains, so the loop always ends
                // with length at or below zero.
                if (length < size)
                    part = length;

                if (flip)
                    pc.Add(new Point(pos, -(size * 0.5)));
                else
                    pc.Add(new Point(pos, size * 0.5));

                // Alternating the flag switches between the upper and lower vertex on each pass.
                flip = !flip;
                length -= part;
                pos += part;
            }

            polyLine.Points = pc;
            polyLine.HorizontalAlignment = HorizontalAlignment.Left;
            polyLine.VerticalAlignment = VerticalAlignment.Top;
        }
    }
}
