using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors
{
    /// <summary>
    /// Bounds and centre of a list of points.
    /// </summary>
    internal static class PointCollectionUtil
    {
        /// <summary>
        /// Gets the smallest rectangle holding every point; Rect.Empty for no points.
        /// </summary>
        public static Rect GetBounds(this IList<Point> points)
        {
            if (points.Count == 0)
            {
                return Rect.Empty;
            }

            double left = double.PositiveInfinity;
            double top = double.PositiveInfinity;
            double right = double.NegativeInfinity;
            double bottom = double.NegativeInfinity;

            foreach (Point point in points)
            {
                left = Math.Min(left, point.X);
                top = Math.Min(top, point.Y);
                right = Math.Max(right, point.X);
                bottom = Math.Max(bottom, point.Y);
            }

            return new Rect(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Gets the mean of the points; NaN coordinates for no points.
        /// </summary>
        public static Point GetCentroid(this IList<Point> points)
        {
            double x = 0;
            double y = 0;

            foreach (Point point in points)
            {
                x += point.X;
                y += point.Y;
            }

            return new Point(x / points.Count, y / points.Count);
        }
    }
}
