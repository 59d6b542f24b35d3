namespace Synetors.Controls.Gauges
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Synetors;

    /// <summary>
    /// Represents one segment within a morph path. The segment may have back up tween
    /// points to pad the number of points to match another segment when the morph path
    /// points are being manipulated and changed from one state to another.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]	// hide for non-WPF theme assemblies
	public class MorphSegment
	{
		/// <summary>
		/// The segment points used to represent the state of that part of the path.
		/// </summary>
        public List<Point> SegmentPoints;

		/// <summary>
		/// The backup tween points used to provide back ups points for segments to give
		/// them the same number of segments as other segments so that the morph interpolation
		/// can iterate instead of branching.
		/// </summary>
        public List<Point> TweenPoints;

		/// <summary>
		/// Indicates whether this is an arc segment.
		/// </summary>
		public bool IsArcPhase;

		/// <summary>
		/// The radius of the arc segment, relative to the radius it is rendered with.
		/// </summary>
		public double ArcRadius;

		/// <summary>
		/// Indicates whether segment mutated into tweening points.
		/// </summary>
		public bool IsTween;

		/// <summary>
		/// Indicates whether tween points have been generated.
		/// </summary>
		public bool HasTweenPoints;

		/// <summary>
		/// Indicates whether the first arc should be the large arc. (360 if false).
		/// </summary>
		public bool IsLargeArc;

		/// <summary>
		/// Indicates whether the arc is clockwise.
		/// </summary>
		public bool IsClockwise;

		/// <summary>
		/// Constructs a new MorphSegment
		/// </summary>
		public MorphSegment()
		{
			this.SegmentPoints = new List<Point>();
			this.TweenPoints = new List<Point>();
		}

        #region GenerateTween

        /// <summary>
        /// The otherArc argument is not read. The arc uses this segment's own ArcRadius.
        /// </summary>
        internal void GenerateTween(double otherArc)
        {
			// There are always 20 points, whether the segment is a line or an arc. This fixed
			// count is what lets two tweened segments interpolate point by point.
			TweenPoints.Clear();

			// create equidistant tweening points
			int steps = 20;

			if (this.IsArcPhase)
			{
				// approximate arc using straight points
				// first or the points are relative
				Point sp = new Point(0, 0);
				Point ep = new Point(0, 0);

				// A segment with a single point would throw on index 1. An empty segment makes
				// tweens from the origin.
				if (this.SegmentPoints.Count > 0)
				{
					sp = this.SegmentPoints[0];
					ep = this.SegmentPoints[1];
				}

				// The sweep flag is inverted when passed here; the center computation expects the
				// opposite orientation.
				Point centerPoint = GeometryUtil.GetCenterFromArcSegment(sp, ep, this.ArcRadius, !this.IsClockwise, this.IsLargeArc);

                double startAngle = GeometryUtil.GetAngleTo(centerPoint, sp);
                double endAngle = GeometryUtil.GetAngleTo(centerPoint, ep);

				// normalize the angle since it only accepts parameter within -pi values
				while (endAngle < startAngle && this.IsClockwise)
				{
                    // The end angle is moved by full turns so the sweep goes in the segment's
                    // direction. Example: clockwise from 3 to -3 radians becomes 3 to about 3.28.
                    endAngle += 2 * Math.PI;
				}
                while (endAngle > startAngle && !this.IsClockwise)
				{
                    endAngle -= 2 * Math.PI;
				}

				double angle = 0;
				
				// The end point itself is never emitted: x runs 0 to 19, so the last ratio is
				// 0.95.
				for (int x = 0; x < steps; x++)
				{
					var xrat = x / ((double)steps);
					
					// get the angle of the arc segment end point
					if (this.IsClockwise)
						angle = startAngle + (endAngle - startAngle) * xrat;
					else
						angle = startAngle - (startAngle - endAngle) * xrat;

					// The points are in the same relative units as SegmentPoints; RenderSegment
					// scales them by the gauge radius afterwards.
					TweenPoints.Add(new Point(centerPoint.X + Math.Cos(angle) * this.ArcRadius, centerPoint.Y + Math.Sin(angle) * this.ArcRadius));
				}
			}
			else
			{
				Point sp = new Point(0, 0);
				Point ep = new Point(0, 0);

				if (this.SegmentPoints.Count > 0)
				{
					sp = this.SegmentPoints[0];
					ep = this.SegmentPoints[1];
				}

				double x1 = sp.X, y1 = sp.Y, x2 = ep.X, y2 = ep.Y;

				for (int x = 0; x < steps; x++)
				{
					var xrat = x / ((double)steps);
					// Evenly spaced points along the line. With 20 steps the spacing is a
					// twentieth of the way from start to end.
					TweenPoints.Add(new Point(x1 + (x2 - x1) * xrat, y1 + (y2 - y1) * xrat));
				}
			}

			this.HasTweenPoints = true;
		}
        #endregion //GenerateTween

        #region RenderSegment
		/// <summary>
		/// Converts the relative segment into geometry to be used for the path.
		/// </summary>
        public Point RenderSegment(ref Point lastPoint, PathFigure pf, double radius, double centerX, double centerY)
        {
			// create the geometry segments and add it to the figure
            PathSegment segment = null;
			// Coordinates are relative. Each point is mapped to center + radius * value, so (1, 0)
			// with radius 100 and center (150, 150) lands at (250, 150).
			MorphSegment currentSegment = this;

                List<Point> points = currentSegment.SegmentPoints;
                int count = points.Count;

				// An empty segment adds nothing to the figure and passes lastPoint through
				// unchanged.
				if (count == 0)
					return lastPoint;

				// Update the start point of the path to account for the gauge radius and center
				if (pf.Segments.Count == 0)
				{
                    Point start = points[0];
                    // Only the first segment of a figure sets its start point; later segments
                    // continue from where the previous one ended.
                    pf.StartPoint = new Point(centerX + radius * start.X, centerY + radius * start.Y);
                }

			// For arc phase we need two points
            if (currentSegment.IsArcPhase)
            {
				// An arc segment with a single point is still added to the figure as an arc with
				// default values.
                ArcSegment arc = new ArcSegment();
                segment = arc;
				if (count > 1)
				{
                    Point point = points[1];
                    arc.Point = new Point(centerX + radius * point.X, centerY + radius * point.Y);
                    arc.IsLargeArc = currentSegment.IsLargeArc;
                    arc.SweepDirection = currentSegment.IsClockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
                    arc.Size = new Size(currentSegment.ArcRadius * radius, currentSegment.ArcRadius * radius);
                    lastPoint = arc.Point;
                }
            }
            else
            {
                PolyLineSegment poly = new PolyLineSegment();
                segment = poly;

				if (count > 1)
				{
					// For line phase we need may have many. The first point is the 
					// start point, so we will generate from every subsequence point
					// It is assumed that the first point is identical to the current location
					// of the end point of the previous segment in the figure
                    Point p;
                    PointCollection lines = poly.Points;
                    // Point 0 is skipped because it is expected to match the previous segment's
                    // end point.
                    for (int x = 1; x < count; x++)
                    {
                        p = points[x];
                        lines.Add(new Point(centerX + radius * p.X, centerY + radius * p.Y));
                    }

					// Assign the last point to the last point value so that we can pass
                    // it to the next
                    lastPoint = poly.Points[poly.Points.Count - 1];
                }
            }

			// Finally add the segment to the figure
            pf.Segments.Add(segment);
            return lastPoint;
        }
        #endregion //RenderSegment

        #region InterpolateSegment
        /// <summary>
		/// Interpolates the points between the previous and the next segment.
		/// </summary>
		/// <param name="p">0..1 percentage of the interpolation progress</param>
		/// <param name="previous">Previous segment</param>
		/// <param name="next">Next segment</param>
        public void InterpolateSegment(double p, MorphSegment previous, MorphSegment next)
        {
            // revert to native tweening if the back up tween points don't match
            // this means that the control doesn't know about the morph path
            List<Point> previousPoints = previous.SegmentPoints;
            bool updatedPrevious = false;
            List<Point> nextPoints = next.SegmentPoints;
            bool updatedNext = false;

			// If both sides are empty, this segment keeps its current state and points.
			if (previousPoints.Count == 0 && nextPoints.Count == 0)
				return;

            this.IsArcPhase = false;
            this.IsTween = false;
			this.HasTweenPoints = false;
			this.IsLargeArc = false;
			this.IsClockwise = false;

			if (previous.IsTween)
				updatedPrevious = true;
			if (next.IsTween)
				updatedNext = true;

			// If the segments differ in kind, direction or arc size, or either is already a tween,
			// both are compared through their 20-point tweens, so the point counts match.
			if (previous.IsArcPhase != next.IsArcPhase || previous.IsTween || next.IsTween || 
				previous.IsLargeArc != next.IsLargeArc || previous.IsClockwise != next.IsClockwise)
			{
				updatedPrevious = true;
				updatedNext = true;
				this.IsTween = true;
			}

			// update the tween array if needed to pad the segment points array to equalize with other segment
			if (updatedPrevious && !previous.IsTween)
			{
				if (!previous.HasTweenPoints)
					previous.GenerateTween(next.ArcRadius);
				previousPoints = previous.TweenPoints;
			}
			if (updatedNext && !next.IsTween)
			{
				if (!next.HasTweenPoints)
					next.GenerateTween(previous.ArcRadius);
				nextPoints = next.TweenPoints;
			}

			if (previous.IsTween)
				previousPoints = previous.TweenPoints;

			if (next.IsTween)
				nextPoints = next.TweenPoints;

            // clear out the tween array in case we had tweened it previously
			// if in the middle of tweening a tween array, it gets stale
			this.TweenPoints.Clear();

			// if both segments are arcs, we are in arc mode
			if (previous.IsArcPhase && next.IsArcPhase)
				this.IsArcPhase = true;

            // The interpolation fills this.SegmentPoints at progress p between the two lists.
            InterpolationUtil.InterpolatePoints(this.SegmentPoints, p, previousPoints, nextPoints);
            
            // if we are tweening, then cache the segment points for our tween point array
            if (this.IsTween)
            {
                // The tween points are copied so that a later morph starting from this halfway
                // state has 20 points to interpolate from.
                foreach (var point in this.SegmentPoints)
                    this.TweenPoints.Add(new Point(point.X, point.Y));

                this.HasTweenPoints = true;
            }

            // Use booleans from previous point, but only when tweening a full path segment
            // It should already be false if in the middle of a tween
            if (previous.IsLargeArc == next.IsLargeArc)
                this.IsLargeArc = next.IsLargeArc;
            if (previous.IsClockwise == next.IsClockwise)
                this.IsClockwise = next.IsClockwise;

            // Compute the actual arc radius if in the arc phase
            if (this.IsArcPhase)
                this.ArcRadius = previous.ArcRadius + (next.ArcRadius - previous.ArcRadius) * p;
        }
        #endregion //InterpolateSegment

        #region Reset
        /// <summary>
        /// Resets all the properties and clears out the segment points and tween arrays. This is used to reuse
        /// the same segment object instance when morphing to another geometry transformed path.
        /// </summary>
        internal void Reset()
        {
            this.SegmentPoints.Clear();
            this.TweenPoints.Clear();

            this.IsTween = false;
            this.HasTweenPoints = false;
            // IsLargeArc, IsClockwise and ArcRadius are not reset; InterpolateSegment overwrites
            // the flags itself.
            this.IsArcPhase = false;
        }

        #endregion //Reset
    }
}
