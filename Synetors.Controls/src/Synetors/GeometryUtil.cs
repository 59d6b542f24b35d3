using System;
using System.Windows;

namespace Synetors
{
	/// <summary>
	/// Angle and radius helpers. MathUtil converts between degrees and radians.
	/// </summary>
	public static class MathUtil
	{
		public static double Degrees(double radians)
		{
			return radians * 180.0 / Math.PI;
		}

		public static double Radians(double degrees)
		{
			return degrees * Math.PI / 180.0;
		}

		public static double Hypot(double x, double y)
		{
			return Math.Sqrt(x * x + y * y);
		}
	}

	public static class CoreGeometryUtil
	{
		/// <summary>
		/// The same direction as an angle in degrees, within [0, 360).
		/// </summary>
		public static double SimplifyAngle(double angle)
		{
			angle = angle % 360.0;
			if (angle < 0)
			{
				angle += 360.0;
			}
			return angle;
		}
	}

	/// <summary>
	/// Plane geometry of the label collision code. Angles run clockwise from 3 o'clock (y points
	/// down); FindRadialPoint and SimplifyAngle take degrees, the pie-slice helpers radians.
	/// </summary>
	public static class GeometryUtil
	{
		public static double SimplifyAngle(double angle)
		{
			return CoreGeometryUtil.SimplifyAngle(angle);
		}

		/// <summary>
		/// The point at the given distance from center in the direction of angle (degrees).
		/// </summary>
		public static Point FindRadialPoint(Point center, double angle, double radius)
		{
			double radians = MathUtil.Radians(angle);
			return new Point(center.X + radius * Math.Cos(radians), center.Y + radius * Math.Sin(radians));
		}

		/// <summary>
		/// The direction from one point to another, in radians within (-pi, pi].
		/// </summary>
		public static double GetAngleTo(Point from, Point to)
		{
			return Math.Atan2(to.Y - from.Y, to.X - from.X);
		}

		public static bool IsInsideCircle(Point point, Point center, double radius)
		{
			return MathUtil.Hypot(point.X - center.X, point.Y - center.Y) <= radius;
		}

		/// <summary>
		/// Whether angle (radians) lies on the clockwise sweep from startAngle to endAngle.
		/// </summary>
		public static bool ContainsAngle(double angle, double startAngle, double endAngle)
		{
			double sweep = endAngle - startAngle;
			if (Math.Abs(sweep) >= 2 * Math.PI)
			{
				return true;
			}
			double fromStart = Normalize(angle - startAngle);
			return fromStart <= Normalize(sweep);
		}

		private static double Normalize(double radians)
		{
			radians = radians % (2 * Math.PI);
			return radians < 0 ? radians + 2 * Math.PI : radians;
		}

		/// <summary>
		/// Whether the point lies in the ring sector between the two radii and the two angles
		/// (radians).
		/// </summary>
		public static bool PieSliceContainsPoint(Point point, Point center, double startAngle, double endAngle, double radius, double innerRadius)
		{
			double distance = MathUtil.Hypot(point.X - center.X, point.Y - center.Y);
			if (distance > radius || distance < innerRadius)
			{
				return false;
			}
			return distance == 0 || ContainsAngle(GetAngleTo(center, point), startAngle, endAngle);
		}

		/// <summary>
		/// The bounding box of a pie slice (angles in radians): its center, the two arc ends and
		/// every axis direction the arc passes.
		/// </summary>
		public static Rect GetPieSliceBounds(Point center, double startAngle, double endAngle, double radius)
		{
			Rect bounds = new Rect(center, center);
			bounds.Union(new Point(center.X + radius * Math.Cos(startAngle), center.Y + radius * Math.Sin(startAngle)));
			bounds.Union(new Point(center.X + radius * Math.Cos(endAngle), center.Y + radius * Math.Sin(endAngle)));
			for (int quarter = 0; quarter < 4; quarter++)
			{
				double axis = quarter * Math.PI / 2;
				if (ContainsAngle(axis, startAngle, endAngle))
				{
					bounds.Union(new Point(center.X + radius * Math.Cos(axis), center.Y + radius * Math.Sin(axis)));
				}
			}
			return bounds;
		}

		/// <summary>
		/// Whether the segments a1-a2 and b1-b2 cross or touch.
		/// </summary>
		public static bool AreLinesIntersecting(Point a1, Point a2, Point b1, Point b2)
		{
			double d1 = Cross(b1, b2, a1);
			double d2 = Cross(b1, b2, a2);
			double d3 = Cross(a1, a2, b1);
			double d4 = Cross(a1, a2, b2);
			if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
			{
				return true;
			}
			return (d1 == 0 && OnSegment(b1, b2, a1)) || (d2 == 0 && OnSegment(b1, b2, a2)) ||
				(d3 == 0 && OnSegment(a1, a2, b1)) || (d4 == 0 && OnSegment(a1, a2, b2));
		}

		private static double Cross(Point origin, Point end, Point p)
		{
			return (end.X - origin.X) * (p.Y - origin.Y) - (end.Y - origin.Y) * (p.X - origin.X);
		}

		private static bool OnSegment(Point s1, Point s2, Point p)
		{
			return Math.Min(s1.X, s2.X) <= p.X && p.X <= Math.Max(s1.X, s2.X) && Math.Min(s1.Y, s2.Y) <= p.Y && p.Y <= Math.Max(s1.Y, s2.Y);
		}

		/// <summary>
		/// The points where the segment p1-p2 meets the circle; returns how many (0, 1 or 2),
		/// the first in intersection1.
		/// </summary>
		public static int FindLineCircleCollisions(double centerX, double centerY, double radius, Point p1, Point p2, out Point intersection1, out Point intersection2)
		{
			intersection1 = new Point(double.NaN, double.NaN);
			intersection2 = new Point(double.NaN, double.NaN);
			double dx = p2.X - p1.X;
			double dy = p2.Y - p1.Y;
			double fx = p1.X - centerX;
			double fy = p1.Y - centerY;
			double a = dx * dx + dy * dy;
			double b = 2 * (fx * dx + fy * dy);
			double c = fx * fx + fy * fy - radius * radius;
			double discriminant = b * b - 4 * a * c;
			if (a == 0 || discriminant < 0)
			{
				return 0;
			}
			double root = Math.Sqrt(discriminant);
			int count = 0;
			foreach (double t in new double[] { (-b - root) / (2 * a), (-b + root) / (2 * a) })
			{
				if (t < 0 || t > 1 || (count == 1 && discriminant == 0))
				{
					continue;
				}
				Point hit = new Point(p1.X + t * dx, p1.Y + t * dy);
				if (count == 0)
				{
					intersection1 = hit;
				}
				else
				{
					intersection2 = hit;
				}
				count++;
			}
			return count;
		}
	}
}
