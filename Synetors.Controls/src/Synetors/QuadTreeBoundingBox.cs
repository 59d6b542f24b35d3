/*
 * Axis-aligned box kept as a center and half extents, used both as the region of each quadtree
 * node and as the items stored in it; Data carries an [Unowned] payload. FromRect and ToRect
 * convert to and from left, top, width, height form.
 */
using System;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors
{
    internal class QuadTreeBoundingBox
    {
        public QuadTreeBoundingBox()
        {
        }

        public double CenterX;

        public double CenterY;

        public double HalfWidth;

        public double HalfHeight;

        [Unowned]
        public object Data;

        /// <summary>
        /// Edges that merely touch count as intersecting: A spanning 0 to 2 and B spanning 2 to 4
        /// on X pass every test, because each rejecting comparison is strict.
        /// </summary>
        public bool Intersect(QuadTreeBoundingBox other)
        {
            if (CenterX + HalfWidth < other.CenterX - other.HalfWidth
              || CenterY + HalfHeight < other.CenterY - other.HalfHeight
              || CenterX - HalfWidth > other.CenterX + other.HalfWidth
              || CenterY - HalfHeight > other.CenterY + other.HalfHeight
              )
                return false;
            return true;
        }

        /// <summary>
        /// Multiplies the overlap width by the overlap height: for A spanning 0..4 and B spanning
        /// 2..6 on both axes the overlap is 2 by 2, giving 4.
        /// </summary>
        public double InsersectionArea(QuadTreeBoundingBox testBox)
        {
            double x11 = this.CenterX - this.HalfWidth;
            double y11 = this.CenterY - this.HalfHeight;
            double x12 = this.CenterX + this.HalfWidth;
            double y12 = this.CenterY + this.HalfHeight;

            double x21 = testBox.CenterX - testBox.HalfWidth;
            double y21 = testBox.CenterY - testBox.HalfHeight;
            double x22 = testBox.CenterX + testBox.HalfWidth;
            double y22 = testBox.CenterY + testBox.HalfHeight;

            double x0 = Math.Max(x11, x21);
            double x3 = Math.Min(x12, x22);
            double y0 = Math.Max(y11, y21);
            double y3 = Math.Min(y12, y22);
            double width = (x3 - x0);
            double height = (y3 - y0);
            return (width * height);
        }

        /// <summary>
        /// Rect (10, 20, 40, 30) becomes center (30, 35) with half width 20 and half height 15.
        /// </summary>
        public static QuadTreeBoundingBox FromRect(Rect boundingBox)
        {
            return new QuadTreeBoundingBox()
            {                
                CenterX = boundingBox.Left + boundingBox.Width / 2.0,
                CenterY = boundingBox.Top + boundingBox.Height / 2.0,
                HalfHeight = boundingBox.Height / 2.0,
                HalfWidth = boundingBox.Width / 2.0
            };
        }

        public static QuadTreeBoundingBox FromRect(CollisionRect boundingBox)
        {
            return new QuadTreeBoundingBox()
            {
                CenterX = boundingBox.Left + boundingBox.Width / 2.0,
                CenterY = boundingBox.Top + boundingBox.Height / 2.0,
                HalfHeight = boundingBox.Height / 2.0,
                HalfWidth = boundingBox.Width / 2.0
            };
        }

		internal Rect ToRect()
		{
			return new Rect(CenterX - HalfWidth, CenterY - HalfHeight, HalfWidth + HalfWidth, HalfHeight + HalfHeight);
		}
    }
}
