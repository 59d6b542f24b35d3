/*
 * Geometry helpers for point lists used as polygons: two point-in-polygon tests, a rectangle
 * overlap test, clipping to a window, centroid, signed area, area and winding direction. Polygons
 * are closed implicitly. Every loop pairs each vertex with its predecessor, starting with the
 * last, so the edge back to the first point is always included. Area, centroid and sweep direction
 * all build on the same shoelace sum.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Maps
{
    internal static class PolygonUtil
    {
        /// <summary>
        /// Determines whether the point is inside the polygon. The points need not form a closed contour.
        /// Further info here: http://en.wikipedia.org/wiki/Point_in_polygon
        /// </summary>
        /// <param name="points">collection of points forming a polygon.</param>
        /// <param name="pt">input point</param>
        /// <returns>true if the given point is inside of this polygon, false otherwise</returns>
        public static bool PolygonContainsPoint(this IList<Point> points, Point pt)
        {
            if (points == null)
                return false;
            int pointCount = points.Count;

            // special case: this polygon is not even a triangle yet, fail early
            if (pointCount < 3)
                return false;


            // A ray is cast from pt toward +X, and the flag flips for each edge it crosses.
            // Example with the square (0,0),(1,0),(1,1),(0,1) and pt (0.5,0.5): only the left and
            // right edges straddle y=0.5. They are crossed at x=0 and x=1, and only x=1 lies right
            // of 0.5, so one flip gives true.
            bool isInside = false;

            // ray casting algorithm
            for (int i = 0, j = pointCount - 1; i < pointCount; j = i++)
            {
                Point pi = points[i];
                // An edge counts only when exactly one end is strictly above pt.Y. That also means
                // the two Y values differ, so the division below never divides by zero.
                if ((pi.Y > pt.Y) != (points[j].Y > pt.Y))
                {
                    // Compares pt.X with the X at which the edge meets the horizontal line through
                    // pt, found by linear interpolation from points[i].
                    if ((pt.X < (points[j].X - points[i].X) * (pt.Y - points[i].Y) / (points[j].Y - points[i].Y) + points[i].X))
                        isInside = !isInside;
                }
            }

            return isInside;
        }


        /// <summary>
        /// Determines whether or not two rectangles intersect.
        /// <para><remarks>Touching rectangles are considered to intersect as well.</remarks></para>
        /// </summary>
        internal static bool RectIntersectsRect(Rect a, Rect b)
        {
            // Each side test is strict, so rectangles that share only an edge or a corner still
            // report true.
            return !(
                b.Right < a.Left
                || b.Left > a.Right
                || b.Bottom < a.Top
                || b.Top > a.Bottom);
        }

        /// <summary>
        /// An empty polygonRect skips the bounds pre-check. A point on a vertex, on a horizontal
        /// edge or on a vertical edge counts as held, and any other point is decided by ray
        /// casting.
        /// </summary>
        internal static bool PolygonHoldsPoint(IList<Point> points, Point point, Rect polygonRect)
        {
            // this method only likes counterclockwise polygons

            if (!polygonRect.IsEmpty)
            {
                // The enlarged copy of the bounds lets points lying right at the outline reach the
                // exact tests below.
                Rect inflated = polygonRect.GetInflated(0.1, 0.1); // for fault-tolerancy
                if (!inflated.Contains(point))
                    return false;
            }

            bool inside = false;

            for (int n = 0, m = points.Count - 1; n < points.Count; m = n++)
            {
                if (point == points[n] || point == points[m])
                {
                    inside = true;
                    break;
                }

                // A point on a horizontal edge, between its end Xs inclusive, is held. The ray
                // cast below never counts such edges, because neither end is strictly above the
                // other.
                if (points[n].Y == points[m].Y
                    && points[n].Y == point.Y
                    && point.X >= Math.Min(points[n].X, points[m].X)
                    && point.X <= Math.Max(points[n].X, points[m].X))
                {
                    inside = true;
                    break;
                }

                if (points[n].X == points[m].X
                    && points[n].X == point.X
                    && point.Y >= Math.Min(points[n].Y, points[m].Y)
                    && point.Y <= Math.Max(points[n].Y, points[m].Y))
                {
                    inside = true;
                    break;
                }

                // check for intersection of test ray with edge
                if (points[n].X >= point.X || points[m].X >= point.X)
                {
                    if ((points[n].Y > point.Y) != (points[m].Y > point.Y))
                    {
                        // Example: for edge (0,0)-(2,4) and point (0.2,1), the slope is 2 and the
                        // crossing is at x = 1/2 + 0 = 0.5. That is right of 0.2, so the flag
                        // flips.
                        double slope = (points[m].Y - points[n].Y) / (points[m].X - points[n].X);
                        double intersect_x = (point.Y - points[n].Y) / slope + points[n].X;
                        if (intersect_x > point.X)
                            inside = !inside;
                    }
                }
            }


            return inside;
        }

        public static void ClipPolygonTo(this IList<Point> points, IList<Point> list, Rect window)
        {
            points.ClipPolygonTo(list, points.GetBounds(), window);
        }

        /// <summary>
        /// Every vertex is fed, in order, to a polygon-mode Clipper (the true argument) that writes
        /// into list. With an empty rect, the whole window is passed. Otherwise, only the window
        /// sides that rect reaches past get a coordinate, and the rest get NaN. Example: rect
        /// (0,0,10,10) against window (2,-5,20,20) passes left 2 and NaN for top, right and bottom.
        /// </summary>
        public static void ClipPolygonTo(this IList<Point> points, IList<Point> list, Rect rect, Rect window)
        {
            Clipper clipper;
            if (rect.IsEmpty)
            {
                clipper = new Clipper(window, true) { Target = list };
            }
            else
            {
                double left = (rect.Left < window.Left) ? window.Left : double.NaN;
                double top = (rect.Top < window.Top) ? window.Top : double.NaN;
                double right = (rect.Right > window.Right) ? window.Right : double.NaN;
                double bottom = (rect.Bottom > window.Bottom) ? window.Bottom : double.NaN;
                clipper = new Clipper(left, bottom, right, top, true) { Target = list };
            }
            foreach (Point point in points)
                clipper.Add(point);
            clipper.Target = null;
        }

        /// <summary>
        /// A collects twice the signed area, so Cx/(3A) equals Cx/(6·area). For the square
        /// (0,0),(2,0),(2,2),(0,2), A is 8 and Cx and Cy are 24, giving (1,1). Collinear, empty or
        /// under-three-point input gives A = 0 and falls back to GetCentroid.
        /// </summary>
        public static Point GetPolygonCentroid(this IList<Point> points)
        {
            int N = points.Count;
            double A = 0.0, Cx = 0.0, Cy = 0.0;

            for (int i = N - 1, j = 0; j < N; i = j++)
            {
                double k = points[i].X * points[j].Y - points[j].X * points[i].Y;
                A += k;
                Cx += (points[j].X + points[i].X) * k;
                Cy += (points[j].Y + points[i].Y) * k;
            }
            if (A != 0.0)
            {
                return new Point(Cx / (3 * A), Cy / (3 * A));
            }
            else
            {
                return points.GetCentroid();
            }
        }

        /// <summary>
        /// Returns twice the signed area. Each step multiplies the previous vertex's X by the
        /// current Y minus the Y two vertices back. The unit square (0,0),(1,0),(1,1),(0,1) sums
        /// 0+0+1+1 = 2. Fewer than three points give 0.
        /// </summary>
        public static double GetPolygonSignedArea(this IList<Point> C)
        {
            int N = C.Count;
            double A = 0.0;

            if (N > 2)
            {
                int n = N - 2;
                int m = N - 1;
                for (int p = 0; p < N; p++)
                {
                    A = A + (C[m].X * (C[p].Y - C[n].Y));
                    n = m;
                    m = p;
                }
            }

            return A;
        }

        public static double GetPolygonArea(this IList<Point> C)
        {
            // Halves the doubled signed area and drops its sign.
            return Math.Abs(.5D * GetPolygonSignedArea(C));
        }

        public static SweepDirection GetPolygonSweepDirection(this IList<Point> C)
        {
            // A negative sum maps to Clockwise. Zero (degenerate input) and positive sums map to
            // Counterclockwise.
            if (GetPolygonSignedArea(C) < 0D)
                return SweepDirection.Clockwise;
            else
                return SweepDirection.Counterclockwise;
        }
    }
}
