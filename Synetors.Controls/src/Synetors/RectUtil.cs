/*
 * Extension helpers on WPF Rect for centers, areas, distances, overlap, inflating, rounding,
 * normalizing, corners and rotation. Many methods test IsEmpty first and return a fixed answer,
 * since Rect.Empty carries infinite sizes that would spoil the arithmetic. Rect is a struct, so
 * methods that assign X, Y, Width or Height change their own copy and return it, leaving the
 * caller's value as is. Rect-to-rect distance is built on a private point-to-rect squared
 * distance. RotateAboutCenter uses GetCenter and, for general angles, RotateAboutPoint with
 * GetCorners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors
{
    public static class RectUtil
    {
        /// <summary>
        /// An empty rect has no center, so both coordinates come back NaN instead of being computed
        /// from infinite edges.
        /// </summary>
        public static Point GetCenter(this Rect rect)
        {
            if (rect.IsEmpty)
            {
                return new Point(double.NaN, double.NaN);
            }
            else
            {
                return new Point(0.5 * (rect.Left + rect.Right), 0.5 * (rect.Bottom + rect.Top));
            }
        }

        /// <summary>
        /// Empty counts as zero area rather than the product of its infinite sizes.
        /// </summary>
        public static double GetArea(this Rect rect)
        {
            if (rect.IsEmpty)
            {
                return 0;
            }
            else
            {
                return rect.Width * rect.Height;
            }
        }

        /// <summary>
        /// Rect.Empty has negative infinite width, which the Rect constructor rejects, so it is
        /// returned as is.
        /// </summary>
        public static Rect Duplicate(this Rect rect)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            else
            {
                return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
            }
        }

        /// <summary>
        /// Returns where the ray from the rect's center toward anchor crosses the border, or anchor
        /// itself when it lies inside. Example: rect (0,0,10,10) and anchor (20,5) give center
        /// (5,5) and direction (15,0). Then a = -1/3 and b = 5, which lies between Top and Bottom,
        /// and a is not positive, so the result is (10,5) on the right edge.
        /// </summary>
        public static Point GetLeader(this Rect rect, Point anchor)
        {
            if (rect.Contains(anchor))
            {
                return anchor;
            }
            var c = new Point(rect.Left + (0.5 * rect.Width), rect.Top + (0.5 * rect.Height));
            var d = new Point(anchor.X - c.X, anchor.Y - c.Y);
            var a = double.NaN;
            var b = double.NaN;
            if (d.X != 0)
            {
                // a is the ray parameter at the left edge's line and b the y there; a positive a
                // means the anchor lies to the left, otherwise the hit is mirrored through the
                // center onto the right edge.
                a = (rect.Left - c.X) / d.X;
                b = c.Y + (a * d.Y);
                if (b > rect.Top && b < rect.Bottom)
                {
                    if (!(a > 0))
                    {
                        return new Point(rect.Right, (c.Y - (a * d.Y)));
                    }
                    else
                    {
                        return new Point(rect.Left, b);
                    }
                }
            }

            // The ray did not leave through a side, so the same test runs against the top edge,
            // mirrored onto the bottom when a is not positive.
            a = (rect.Top - c.Y) / d.Y;
            b = (c.X + (a * d.X));
            if (!(a > 0))
            {
                return new Point(c.X - (a * d.X), rect.Bottom);
            }
            else
            {
                return new Point(b, rect.Top);
            }
        }

        /// <summary>
        /// An empty rect gives NaN here, while the rect-to-rect overload gives positive infinity.
        /// </summary>
        public static double GetDistanceSquared(this Rect rect, Point pt)
        {
            if (rect.IsEmpty)
            {
                return double.NaN;
            }
            return (rect.GetDistanceSquared(pt.X, pt.Y));
        }

        /// <summary>
        /// 0 when the rects overlap, else the smallest squared distance from any of the eight
        /// corners to the other rect. Each further
        /// check runs only while the distance is still above 0, since 0 cannot be improved.
        /// </summary>
        public static double GetDistanceSquared(this Rect rect, Rect rc)
        {
            if (rect.IsEmpty)
            {
                return double.PositiveInfinity;
            }
            if (rect.IntersectsWith(rc))
            {
                return 0;
            }
            var distance = rect.GetDistanceSquared(rc.Left, rc.Top);

            if (distance > 0)
            {
                distance = Math.Min(distance, rect.GetDistanceSquared(rc.Left, rc.Bottom));
            }

            if (distance > 0)
            {
                distance = Math.Min(distance, rect.GetDistanceSquared(rc.Right, rc.Bottom));
            }

            if (distance > 0)
            {
                distance = Math.Min(distance, rect.GetDistanceSquared(rc.Right, rc.Top));
            }

            if (distance > 0)
            {
                distance = Math.Min(distance, rc.GetDistanceSquared(rect.Left, rect.Top));
            }

            if (distance > 0)
            {
                distance = Math.Min(distance, rc.GetDistanceSquared(rect.Left, rect.Bottom));
            }

            if (distance > 0)
            {
                distance = Math.Min(distance, rc.GetDistanceSquared(rect.Right, rect.Bottom));
            }

            if (distance > 0)
            {
                distance = Math.Min(distance, rc.GetDistanceSquared(rect.Right, rect.Top));
            }

            return distance;
        }

        /// <summary>
        /// Squared distance from (X, Y) to the nearest point of rc, 0 when the point is inside.
        /// Example: rect (0,0,10,10) and point (13,4): dx = 13 and x = 130 ≥ 100, so dx becomes 3;
        /// dy = 4 and y = 40 &lt; 100, so dy becomes 0; the result is 9.
        /// </summary>
        static double GetDistanceSquared(this Rect rc, double X, double Y)
        {
            var dx = X - rc.Left;
            var dy = Y - rc.Top;
            var x = rc.Width * dx;
            var y = rc.Height * dy;

            if (x > 0)
            {
                var b = rc.Width * rc.Width;
                if (x < b)
                {
                    // x < b means 0 < dx < Width, and subtracting (x / b) * Width removes all of
                    // dx, so a point within the horizontal span adds nothing; left of the rect dx
                    // stays negative.
                    dx -= (x / b) * rc.Width;
                }
                else
                {
                    dx -= rc.Width;
                }
            }

            if (y > 0)
            {
                var b = rc.Height * rc.Height;
                if (y < b)
                {
                    dy -= (y / b) * rc.Height;
                }
                else
                {
                    dy -= rc.Height;
                }
            }

            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Edges may coincide, and an empty rect on either side makes the answer false.
        /// </summary>
        public static bool Contains(this Rect rect, Rect rc)
        {
            if (rect.IsEmpty || rc.IsEmpty)
            {
                return false;
            }

            if (rect.Left > rc.Left)
            {
                return false;
            }


            if (rect.Right < rc.Right)
            {
                return false;
            }


            if (rect.Top > rc.Top)
            {
                return false;
            }

            if (rect.Bottom < rc.Bottom)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Touching edges count as intersecting, since only strictly separated edges return false.
        /// </summary>
        public static bool IntersectsWith(this Rect rect, Rect rc)
        {
            if (rect.IsEmpty || rc.IsEmpty)
            {
                return false;
            }

            if (rect.Right < rc.Left)
            {
                return false;
            }


            if (rect.Left > rc.Right)
            {
                return false;
            }


            if (rect.Top > rc.Bottom)
            {
                return false;
            }

            if (rect.Bottom < rc.Top)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overlap width l and height t are the nearer far edge minus the farther near edge;
        /// touching or disjoint rects give 0. Example: (0,0,10,10) and (5,5,10,10) give l = 5 and t
        /// = 5, so the area is 25.
        /// </summary>
        public static double IntersectionArea(this Rect rect, Rect rc)
        {
            if (rect.IsEmpty || rc.IsEmpty)
            {
                return 0d;
            }
            var l = Math.Min(rect.Right, rc.Right) - Math.Max(rect.Left, rc.Left);
            if (l <= 0d)
            {
                return 0d;
            }
            var t = Math.Min(rect.Bottom, rc.Bottom) - Math.Max(rect.Top, rc.Top);
            if (t <= 0d)
            {
                return 0d;
            }
            return l * t;
        }


        /// <summary>
        /// A negative amount shrinks the rect but clamps its size at 0 instead of inverting it.
        /// </summary>
        public static Rect GetInflated(this Rect rect, double width, double height)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            return new Rect(rect.X - width, rect.Y - height, Math.Max(0, rect.Width + (2.0 * width)), Math.Max(0, rect.Height + (2.0 * height)));
        }

        /// <summary>
        /// Sizes are clamped to at least 1, unlike the Thickness and GetInflated variants that
        /// clamp at 0: width 4 inflated by dx = -3 gives -2, stored as 1.
        /// </summary>
        public static Rect InflateBy(Rect rect, double dx, double dy)
        {
            rect.X -= dx;
            rect.Y -= dy;

            var a = rect.Width + (2 * dx);
            var b = rect.Height + (2 * dy);

            rect.Width = a > 1 ? a : 1;
            rect.Height = b > 1 ? b : 1;

            return rect;
        }


        public static Rect Inflate(this Rect rect, double dx, double dy)
        {
            rect.X -= dx;
            rect.Y -= dy;

            var a = rect.Width + (2 * dx);
            var b = rect.Height + (2 * dy);

            rect.Width = a > 1 ? a : 1;
            rect.Height = b > 1 ? b : 1;

            return rect;
        }

        public static Rect Inflate(this Rect rect, double thickness)
        {
            var x1 = rect.X - thickness;
            var y1 = rect.Y - thickness;

            var w1 = rect.Width + thickness + thickness;
            var h1 = rect.Height + thickness + thickness;
            var w2 = w1 > 0 ? w1 : 0;
            var h2 = h1 > 0 ? h1 : 0;

            return new Rect(x1, y1, w2, h2);
        }

        /// <summary>
        /// X moves by Left and Y by Top, while each size grows by the sum of its two opposite
        /// sides, clamped at 0.
        /// </summary>
        public static Rect Inflate(this Rect rect, Thickness thickness)
        {
            rect.X -= thickness.Left;
            rect.Y -= thickness.Top;

            var a = rect.Width + (thickness.Left + thickness.Right);
            var b = rect.Height + (thickness.Top + thickness.Bottom);

            rect.Width = a > 0 ? a : 0;
            rect.Height = b > 0 ? b : 0;

            return rect;
        }


        public static Rect InflateBy(Rect rect, Thickness thickness)
        {
            rect.X -= thickness.Left;
            rect.Y -= thickness.Top;

            var a = rect.Width + (thickness.Left + thickness.Right);
            var b = rect.Height + (thickness.Top + thickness.Bottom);

            rect.Width = a > 0 ? a : 0;
            rect.Height = b > 0 ? b : 0;

            return rect;
        }

        /// <summary>
        /// Example: (0,0,10,10) deflated by 3 on every side gives (3,3,4,4); a thickness larger
        /// than the rect leaves zero size at the shifted origin.
        /// </summary>
        public static Rect Deflate(this Rect rect, Thickness thickness)
        {
            rect.X += thickness.Left;
            rect.Y += thickness.Top;

            var a = rect.Width - thickness.Left - thickness.Right;
            var b = rect.Height - thickness.Top - thickness.Bottom;

            rect.Width = a > 0 ? a : 0;
            rect.Height = b > 0 ? b : 0;

            return rect;
        }


        /// <summary>
        /// Math.Round sends halves to the even neighbour, so 2.5 becomes 2 and 3.5 becomes 4; width
        /// and height are rounded on their own, not from rounded edges.
        /// </summary>
        public static Rect Round(this Rect rect)
        {
            rect.X = Math.Round(rect.X);
            rect.Y = Math.Round(rect.Y);
            rect.Width = Math.Round(rect.Width);
            rect.Height = Math.Round(rect.Height);

            return rect;
        }

        /// <summary>
        /// Tests for the all-zero rect, which is not the same as Rect.Empty.
        /// </summary>
        public static bool IsNull(this Rect rect)
        {
            return (rect.X == 0 && rect.Y == 0 && rect.Width == 0 && rect.Height == 0);
        }

        public static Size Size(this Rect rect)
        {
            return new Size(rect.Width, rect.Height);
        }

        public static Rect Normalize(this Rect current, Rect rect)
        {
            return Normalize(current, rect.Size());
        }

        /// <summary>
        /// Expresses the rect as fractions of size: (50,25,100,50) over 200 by 100 gives
        /// (0.25,0.25,0.5,0.5).
        /// </summary>
        public static Rect Normalize(this Rect current, Size size)
        {
            var rc = current;
            rc.X = current.X / size.Width;
            rc.Y = current.Y / size.Height;
            rc.Width = current.Width / size.Width;
            rc.Height = current.Height / size.Height;
            return rc;
        }

        public static Point GetTopLeft(this Rect rect)
        {
            return new Point(rect.X, rect.Y);
        }
        public static Point GetTopRight(this Rect rect)
        {
            return new Point(rect.X + rect.Width, rect.Y);
        }
        public static Point GetBottomLeft(this Rect rect)
        {
            return new Point(rect.X, rect.Y + rect.Height);
        }
        public static Point GetBottomRight(this Rect rect)
        {
            return new Point(rect.X + rect.Width, rect.Y + rect.Height);
        }

        /// <summary>
        /// Corners follow the outline: top-left, top-right, bottom-right, bottom-left.
        /// </summary>
        public static System.Collections.Generic.List<Point> GetCorners(this Rect rect)
        {
            return new System.Collections.Generic.List<Point>(new Point[]{
                rect.GetTopLeft(),
                rect.GetTopRight(),
                rect.GetBottomRight(),
                rect.GetBottomLeft() });
        }

        /// <summary>
        /// After CoreGeometryUtil.SimplifyAngle, 0 and 180 keep the same bounds. 90 and 270 swap
        /// width and height about the center, so (0,0,10,4) with center (5,2) becomes (3,-3,4,10).
        /// Other angles use the bounding box of the rotated corners.
        /// </summary>
        public static Rect RotateAboutCenter(this Rect rect, double angle)
        {
            angle = CoreGeometryUtil.SimplifyAngle(angle);
            if (angle == 0 || angle == 180)
            {
                return new Rect(rect.Left, rect.Top, rect.Width, rect.Height);
            }
            var center = rect.GetCenter();
            if (angle == 90 || angle == 270)
            {
                var r2w = rect.Height / 2;
                var h2w = rect.Width / 2;
                return new Rect(center.X - r2w, center.Y - h2w, rect.Height, rect.Width);
            }
            return rect.RotateAboutPoint(center.X, center.Y, angle);
        }

        /// <summary>
        /// Each corner is rotated about (x, y) by the cos/sin formulas, and the axis-aligned box
        /// around the results is returned, which can be larger than the rect. With c = 0 and s = 1,
        /// corner (2,0) about (0,0) maps to (0,2).
        /// </summary>
        public static Rect RotateAboutPoint(this Rect rect, double x, double y, double angle)
        {
            var corners = rect.GetCorners();
            var radians = MathUtil.Radians(angle);
            var c = System.Math.Cos(radians);
            var s = System.Math.Sin(radians);
            var minY = double.MaxValue;
            var minX = double.MaxValue;
            var maxX = double.MinValue;
            var maxY = double.MinValue;
            Point pt;
            for (int i = 0; i < corners.Count; i++)
            {
                pt = corners[i];
                var x1 = (c * (pt.X - x)) - (s * (pt.Y - y)) + x;
                var y1 = (s * (pt.X - x)) + (c * (pt.Y - y)) + y;
                minY = System.Math.Min(minY, y1);
                minX = System.Math.Min(minX, x1);
                maxX = System.Math.Max(maxX, x1);
                maxY = System.Math.Max(maxY, y1);
            }

            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }


    }
}
