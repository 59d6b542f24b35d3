using System;
using Synetors;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// A circle
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class CircleCollisionGeometry : CollisionGeometry
    {
        private double _centerX;
        private double _centerY;
        private double _radius;

        /// <summary>
        /// The type of this geometry.
        /// </summary>
        public override CollisionGeometryType Type
        {
            // Reports Box, not a circle-specific type.
            get { return CollisionGeometryType.Box; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CircleCollisionGeometry"/> class.
        /// </summary>
        /// <param name="centerX">The center X.</param>
        /// <param name="centerY">The center Y.</param>
        /// <param name="radius">The radius.</param>
        public CircleCollisionGeometry(double centerX, double centerY, double radius)
        {
            _centerX = centerX;
            _centerY = centerY;
            _radius = radius;
        }

        private CollisionRect _box = CollisionRect.Empty;

        /// <summary>
        /// Gets the ones axis aligned bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public override CollisionRect BoundingBox
        {
            get
            {
                if (_box.IsEmpty == true)
                {
                    // Square around the circle; for example center (50,50) and radius 10 give
                    // (40,40,20,20).
                    _box = new CollisionRect(_centerX - _radius, _centerY - _radius, _radius + _radius, _radius + _radius);
                }

                return _box;
            }
        }

        /// <summary>
        /// Determines whether the specified box collides with this instance.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns></returns>
        protected override bool CollidesWithCore(CollisionRect box)
        {
            // The corners are tested first, then the point of the box nearest to the center,
            // which also covers a box that overlaps the circle with no corner inside it.
            Point topLeft = new Point(box.Left, box.Top);
            Point topRight = new Point(box.Right, box.Top);
            Point bottomRight = new Point(box.Right, box.Bottom);
            Point bottomLeft = new Point(box.Left, box.Bottom);

            Point center = new Point(_centerX, _centerY);
            double radius = _radius;
            Point nearest = new Point(Math.Max(box.Left, Math.Min(_centerX, box.Right)), Math.Max(box.Top, Math.Min(_centerY, box.Bottom)));

            if (GeometryUtil.IsInsideCircle(topLeft, center, radius) || GeometryUtil.IsInsideCircle(topRight, center, radius) || GeometryUtil.IsInsideCircle(bottomRight, center, radius) || GeometryUtil.IsInsideCircle(bottomLeft, center, radius) || GeometryUtil.IsInsideCircle(nearest, center, radius))
            {
                return true;
            }
            
            return false;
        }
    }
}
