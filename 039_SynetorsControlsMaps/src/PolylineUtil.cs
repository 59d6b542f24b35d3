/*
 * Polyline helpers: clipping an open point sequence to a window, and measuring length as the sum
 * of the distances between consecutive points.
 */
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Maps
{
    internal static class PolylineUtil
    {
        /// <summary>
        /// Sets up the window exactly like the polygon clipper, but passes false as the Clipper's
        /// mode flag.
        /// </summary>
        public static void ClipPolylineTo(this IList<Point> points, IList<Point> list, Rect rect, Rect window)
        {
            Clipper clipper;
            if (rect.IsEmpty)
            {
                clipper = new Clipper(window, false) { Target = list };
            }
            else
            {
                double left = (rect.Left < window.Left) ? window.Left : double.NaN;
                double top = (rect.Top < window.Top) ? window.Top : double.NaN;
                double right = (rect.Right > window.Right) ? window.Right : double.NaN;
                double bottom = (rect.Bottom > window.Bottom) ? window.Bottom : double.NaN;
                clipper = new Clipper(left, bottom, right, top, false) { Target = list };
            }
            foreach (Point point in points)
                clipper.Add(point);
            clipper.Target = null;
        }

        public static double GetPolylineLength(this IList<Point> points)
        {
            double len = 0;
            // Fewer than two points means no segments, so the length is 0.
            for (int i = 1; i < points.Count; i++)
            {
                len += MathUtil.Hypot(points[i].X - points[i - 1].X, points[i].Y - points[i - 1].Y);
            }
            return len;
        }

        /// <summary>
        /// For early exit we don't need the full length of 'this'.
        /// </summary>
        public static bool PolylineLengthExceeds(this IList<Point> points, double len)
        {
            double d = 0;
            for (int i = 1; i < points.Count; i++)
            {
                d += MathUtil.Hypot(points[i].X - points[i - 1].X, points[i].Y - points[i - 1].Y);
                // Returns at the first prefix longer than len. A total exactly equal to len is not
                // exceeding it and returns false.
                if (d > len)
                    return true;
            }
            return false;
        }
    }
}
