using System;
using Synetors;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors
{
    /// <summary>
    /// Base FOR collisions
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class CollisionGeometry
    {
        /// <summary>
        /// The type of this geometry.
        /// </summary>
        public abstract CollisionGeometryType Type { get; }

        /// <summary>
        /// Gets the ones axis aligned bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public abstract CollisionRect BoundingBox { get; }

        /// <summary>
        /// Determines whether the specified box collides with this instance.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns></returns>
        protected abstract bool CollidesWithCore(CollisionRect box);

        /// <summary>
        /// Determines whether the specified box collides with this instance.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns></returns>
        internal bool CollidesWithInternal(Rect box)
        {
            // Converts the WPF rectangle and goes through the same bounding-box prefilter as the
            // public overload.
            return CollidesWith(new CollisionRect(box));
        }

        /// <summary>
        /// Collideses the with.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns></returns>
        public bool CollidesWith(CollisionRect box)
        {
            // Cheap bounding-box rejection first, so the subclass test only runs for boxes that
            // could touch.
            if (BoundingBox.IntersectsWith(box) == false)
            {
                return false;
            }

            return CollidesWithCore(box);
        }

        /// <summary>
        /// Collideses the point.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public bool CollidesWithPoint(double x, double y)
        {
            // A zero-size rectangle stands for the point, so the subclass box test can be reused.
            CollisionRect rect = new CollisionRect(x, y, 0.0, 0.0);
            
            // IntersectsWith uses strict comparisons, so a point lying exactly on the bounding-box
            // edge is rejected here.
            if (BoundingBox.IntersectsWith(rect) == false)
            {
                return false;
            }

            return CollidesWithCore(rect);
        }
    }
}
