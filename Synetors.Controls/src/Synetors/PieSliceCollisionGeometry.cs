using System;
using Synetors;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// A slice of a pie chart.  The angles are specified in clockwise radians and the 0 degree point is at 3 o'clock.  This means a pie would start show its first slice 
    /// at -90 degrees. 
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class PieSliceCollisionGeometry : CollisionGeometry
    {
        /// <summary>
        /// Angles are in radians, clockwise from 3 o'clock, as noted on the class.
        /// </summary>
        private double _centerX;
        private double _centerY;
        private double _radius;
        private double _startAngle;
        private double _endAngle;
        private double _innerRadius;

        /// <summary>
        /// Gets the type of the geometry.
        /// </summary>
        /// <value>The type.</value>
        public override CollisionGeometryType Type
        {
            get { return CollisionGeometryType.PieSlice; }
        }

        /// <summary>
        /// Gets the center X.
        /// </summary>
        /// <value>The center X.</value>
        public double CenterX
        {
            get {
                return _centerX;
            }
        }

        /// <summary>
        /// Gets the center Y.
        /// </summary>
        /// <value>The center Y.</value>
        public double CenterY
        {
            get {
                return _centerY;
            }
        }

        /// <summary>
        /// Gets the radius.
        /// </summary>
        /// <value>The radius.</value>
        public double Radius
        {
            get
            {
                return _radius;
            }
        }

        /// <summary>
        /// Gets the start angle.
        /// </summary>
        /// <value>The start angle.</value>
        public double StartAngle
        {
            get
            {
                return _startAngle;
            }
        }
        /// <summary>
        /// Gets the end angle.
        /// </summary>
        /// <value>The end angle.</value>
        public double EndAngle
        {
            get
            {
                return _endAngle;
            }
        }

        private CollisionRect _box = CollisionRect.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PieSliceCollisionGeometry"/> class.
        /// </summary>
        /// <param name="centerX">The center X.</param>
        /// <param name="centerY">The center Y.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="innerRadius">The inner radius.</param>
        /// <param name="startAngle">The start angle in radians.</param>
        /// <param name="endAngle">The end angle in radians.</param>
        public PieSliceCollisionGeometry(double centerX, double centerY, double radius, double innerRadius, double startAngle, double endAngle)
        {
            _centerX = centerX;
            _centerY = centerY;
            _startAngle = startAngle; 
            _endAngle = endAngle;
            _radius = radius;
            _innerRadius = innerRadius;
        }

        /// <summary>
        /// Gets the bounding box.
        /// </summary>
        /// <value>The bounding box.</value>
        public override CollisionRect BoundingBox
        {
            get
            {
                if (_box.IsEmpty == true)
                {
                    // Bounds use only the outer radius; the inner radius does not shrink the box.
                    Rect boundingBox = GeometryUtil.GetPieSliceBounds(new Point(_centerX, _centerY), _startAngle, _endAngle, _radius);
                    _box = new CollisionRect(boundingBox);
                }

                return _box;
            }
        }

        /// <summary>
        /// Gets the inner radius.
        /// </summary>
        /// <value>The inner radius.</value>
        public double InnerRadius
        { 
            get
            {
                return _innerRadius;
            }
        }

        /// <summary>
        /// Determines whether the specified box collides with this instance.
        /// </summary>
        /// <param name="box">The box.</param>
        /// <returns></returns>
        protected override bool CollidesWithCore(CollisionRect box)
        {
            // Corner-only test, like the circle: a box crossing the slice with no corner inside it
            // is missed here, and CollidesWithCoreHeavy covers that case.
            Point topLeft = new Point(box.Left, box.Top);
            Point topRight = new Point(box.Right, box.Top);
            Point bottomRight = new Point(box.Right, box.Bottom);
            Point bottomLeft = new Point(box.Left, box.Bottom);
            
            Point center = new Point(_centerX, _centerY);

            double radius = _radius;
            double innerRadius = _innerRadius;

            if (GeometryUtil.PieSliceContainsPoint(topLeft, center, _startAngle, _endAngle, radius, innerRadius)
                || GeometryUtil.PieSliceContainsPoint(topRight, center, _startAngle, _endAngle, radius, innerRadius)
                || GeometryUtil.PieSliceContainsPoint(bottomRight, center, _startAngle, _endAngle, radius, innerRadius)
                || GeometryUtil.PieSliceContainsPoint(bottomLeft, center, _startAngle, _endAngle, radius, innerRadius)
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This version is slower but fully accurate and can be tried as a last resort.
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public bool CollidesWithHeavy(CollisionRect box)
        {
            if (BoundingBox.IntersectsWith(box) == false)
            {
                return false;
            }

            return CollidesWithCoreHeavy(box);
        }


        /// <summary>
        /// This version is slower but fully accurate and can be tried as a last resort.
        /// </summary>
        /// <param name="box"></param>
        /// <returns></returns>
        public bool CollidesWithCoreHeavy(CollisionRect box)
        {
            // The cheap corner test runs first and settles most overlapping boxes.
            if (CollidesWithCore(box))
            {
                return true;
            }

            Point topLeft = new Point(box.Left, box.Top);
            Point topRight = new Point(box.Right, box.Top);
            Point bottomRight = new Point(box.Right, box.Bottom);
            Point bottomLeft = new Point(box.Left, box.Bottom);
            
            // Point on the inner arc at the middle angle; with an inner radius of 0 this is the
            // pie center.
            Point middlePoint = new Point(_centerX + _innerRadius * Math.Cos((_endAngle + _startAngle) / 2), _centerY + _innerRadius * Math.Sin((_endAngle + _startAngle) / 2));

            // Strict comparisons, so a middle point exactly on a box edge is not counted here.
            if (middlePoint.X < box.Right && middlePoint.X > box.Left && middlePoint.Y < box.Bottom && middlePoint.Y > box.Top)
            {
                return true;
            }

            // Box edges crossing the outer arc within the slice's angle range.
            if (CheckLineForCollision(topLeft, topRight, _radius) || CheckLineForCollision(topLeft, bottomLeft, _radius) || CheckLineForCollision(bottomRight, topRight, _radius) || CheckLineForCollision(bottomLeft, bottomRight, _radius))
            {
                return true;
            }

            // Box edges crossing the inner arc, for donut slices.
            if (CheckLineForCollision(topLeft, topRight, _innerRadius) || CheckLineForCollision(topLeft, bottomLeft, _innerRadius) || CheckLineForCollision(bottomRight, topRight, _innerRadius) || CheckLineForCollision(bottomLeft, bottomRight, _innerRadius))
            {
                return true;
            }


            // The two straight radial edges of the slice run from the inner to the outer radius at
            // the start and end angles.
            double cosStart = Math.Cos(_startAngle);
            double sinStart = Math.Sin(_startAngle);
            double cosEnd = Math.Cos(_endAngle);
            double sinEnd = Math.Sin(_endAngle);

            Point startInner = new Point(_centerX + _innerRadius * cosStart, _centerY + _innerRadius * sinStart);
            Point startOuter = new Point(_centerX + _radius * cosStart, _centerY + _radius * sinStart);


            Point endInner = new Point(_centerX + _innerRadius * cosEnd, _centerY + _innerRadius * sinEnd);
            Point endOuter = new Point(_centerX + _radius * cosEnd, _centerY + _radius * sinEnd);

            // Any box edge crossing the start radial edge.
            if (GeometryUtil.AreLinesIntersecting(startInner, startOuter, topLeft, topRight)
                || GeometryUtil.AreLinesIntersecting(startInner, startOuter, topLeft, bottomLeft)
                || GeometryUtil.AreLinesIntersecting(startInner, startOuter, bottomRight, topRight)
                || GeometryUtil.AreLinesIntersecting(startInner, startOuter, bottomLeft, bottomRight)
                )
            {
                return true;
            }

            if (GeometryUtil.AreLinesIntersecting(endInner, endOuter, topLeft, topRight)
                || GeometryUtil.AreLinesIntersecting(endInner, endOuter, topLeft, bottomLeft)
                || GeometryUtil.AreLinesIntersecting(endInner, endOuter, bottomRight, topRight)
                || GeometryUtil.AreLinesIntersecting(endInner, endOuter, bottomLeft, bottomRight)
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True if the segment meets the circle of the given radius at a point whose angle lies
        /// within the slice.
        /// </summary>
        private bool CheckLineForCollision(Point tl, Point tr, double radius)
        {            
            //find the set of intersection points between this line and the inner circle of the pie slice
            Point p1, p2;
            // The count is 0, 1 or 2; p2 is only meaningful when the count is greater than 1.
            int intersectionCount = GeometryUtil.FindLineCircleCollisions(_centerX, _centerY, radius, tl, tr, out p1, out p2);
            Point center = new Point(_centerX, _centerY);

            //if the inner line intersects the circle in only one place, it's easy
            if (intersectionCount > 0 && GeometryUtil.ContainsAngle(GeometryUtil.GetAngleTo(center, p1), _startAngle, _endAngle))
            {
                return true;
            }

            //if the inner line intersects the circle in only two places
            if (intersectionCount > 1 && GeometryUtil.ContainsAngle(GeometryUtil.GetAngleTo(center, p2), _startAngle, _endAngle))
            {
                return true;
            }

            return false;
        }
    }
}
