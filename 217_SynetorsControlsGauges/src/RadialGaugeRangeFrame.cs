/*
 * Describes one colored band of a radial gauge and turns it into WPF geometry. The band is an arc
 * between two angles, whose inner and outer radii may each change linearly from the start angle to
 * the end angle. Interpolate builds a new frame from two others with caller-supplied weights.
 * GetPathGeometry picks a shape strategy by comparing the extents and the sweep: a full ring made
 * of half-circle arcs, true ArcSegments for constant radii, or polylines from GetRasterArc where a
 * radius varies. The outer edge is traced clockwise, a line joins it to the inner edge, and the
 * inner edge is traced back counterclockwise to close the band.
 */
using System;
using System.ComponentModel;
using System.Linq;
//A Frame is an object whose attribute values (numbers, Brushes, or MorphSegments) can be linearly interpolated with other Frames.
namespace Synetors.Controls.Gauges
{
    //A Frame is an object whose attribute values (numbers, Brushes, or MorphSegments) can be linearly interpolated with other Frames.

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class RadialGaugeRangeFrame
    {
        /// <summary>
        /// Extents are fractions of the radius passed to GetPathGeometry; for example, extent 0.8
        /// at radius 200 is a 160-unit radius. Angles are in radians, because they go straight into
        /// Math.Cos and Math.Sin.
        /// </summary>
        public double StartInnerExtent;

        public double StartOuterExtent;

        public double StartAngle;

        public double EndAngle;

        public double EndInnerExtent;

        public double EndOuterExtent;

        /// <summary>
        /// Brush, Outline and StrokeThickness are blended by Interpolate, but GetPathGeometry never
        /// reads them.
        /// </summary>
        public System.Windows.Media.Brush Brush;

        public System.Windows.Media.Brush Outline;

        public double StrokeThickness;

        /// <summary>
        /// Returns a new frame instead of modifying one. Each number becomes q * min + p * max, so
        /// q = 1 - p gives a plain linear blend; with any other q the weights do not sum to one and
        /// values are scaled.
        /// </summary>
        public static RadialGaugeRangeFrame Interpolate(double p, double q, RadialGaugeRangeFrame min, RadialGaugeRangeFrame max)
        {

            RadialGaugeRangeFrame output = new RadialGaugeRangeFrame();

            // Brushes use only p, handed to BrushUtil in RGB mode, so q has no effect on colors.
            output.Brush = Synetors.BrushUtil.GetInterpolation(min.Brush, p, max.Brush, Synetors.InterpolationMode.RGB);

            output.Outline = Synetors.BrushUtil.GetInterpolation(min.Outline, p, max.Outline, Synetors.InterpolationMode.RGB);

            // Example: p = 0.25 and q = 0.75 with StartAngle 0 in min and 2 in max gives 0.75 * 0
            // + 0.25 * 2 = 0.5.
            output.StrokeThickness = q * min.StrokeThickness + p * max.StrokeThickness;
            output.StartInnerExtent = q * min.StartInnerExtent + p * max.StartInnerExtent;

            output.StartOuterExtent = q * min.StartOuterExtent + p * max.StartOuterExtent;

            output.StartAngle = q * min.StartAngle + p * max.StartAngle;

            output.EndAngle = q * min.EndAngle + p * max.EndAngle;

            output.EndInnerExtent = q * min.EndInnerExtent + p * max.EndInnerExtent;

            output.EndOuterExtent = q * min.EndOuterExtent + p * max.EndOuterExtent;

            return output;
        }

        /// <summary>
        /// Produces either a two-figure ring or one closed band figure. Which one depends on
        /// whether each edge keeps a constant radius and whether the sweep covers a full turn.
        /// </summary>
        public System.Windows.Media.PathGeometry GetPathGeometry(double radius, double centerX, double centerY)
        {
            System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();

            System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();

            // Target spacing, in geometry units, between neighbouring polyline points on raster
            // edges.
            int resolution = 4;
            // Extent differences are compared in units of 1/radius, so an edge counts as constant
            // when its two radii differ by less than one unit after scaling. At radius 200,
            // extents 0.8 and 0.803 differ by 0.003, which is under 0.005, so the edge counts as
            // constant.
            double precision = 1.0 / radius;
            
            bool isSameRadialFormat = false;

            if(Math.Abs(StartOuterExtent - EndOuterExtent) < precision)
            {
                isSameRadialFormat = true;
            }

            bool isSameRadialFormat2 = false;

            if(Math.Abs(StartInnerExtent - EndInnerExtent) < precision)
            {
                isSameRadialFormat2 = true;
            }

            bool isCompletelyFormedCircle = false;
            // A sweep of 2π or more is treated as a full turn, whatever StartAngle is.
            if(EndAngle - StartAngle >= 2*Math.PI)
            {
                isCompletelyFormedCircle = true;
            }

            // Full ring with constant radii. Each circle is drawn as two half arcs, 0 to π and
            // then π back to 0, because one arc whose end point equals its start point would not
            // describe a circle. StartAngle is ignored here, and the circles begin at angle 0.
            if(isSameRadialFormat2 && isSameRadialFormat && isCompletelyFormedCircle)
            {
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment = this.GetArc(0, Math.PI, StartOuterExtent, radius, centerX, centerY, true );
                figure.StartPoint = PointSegment.Item1;
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment2 = this.GetArc(Math.PI, 0, StartOuterExtent, radius, centerX, centerY, true );
                
                // The inner circle is a separate figure traced counterclockwise, opposite to the
                // outer one. Under PathGeometry's default even-odd fill rule, the area inside it
                // is left unfilled.
                System.Windows.Media.PathFigure hole = new System.Windows.Media.PathFigure();

                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment3 = this.GetArc(0, Math.PI, StartInnerExtent, radius, centerX, centerY, false );
                hole.StartPoint = PointSegment3.Item1;
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment4 = this.GetArc(Math.PI, 0, StartInnerExtent, radius, centerX, centerY, false);

                figure.Segments.Add(PointSegment.Item2);
                figure.Segments.Add(PointSegment2.Item2);
                hole.Segments.Add(PointSegment3.Item2);
                hole.Segments.Add(PointSegment4.Item2);

                geometry.Figures.Add(figure);
                geometry.Figures.Add(hole);
                return geometry;
            }
            System.Windows.Media.PathSegment firstArc;

            // The constant outer radius uses StartOuterExtent, clamped at zero, for the whole
            // edge. A full turn with constant radii never reaches this point, so a full turn here
            // means a varying radius and falls to the raster branch.
            if (isSameRadialFormat && !isCompletelyFormedCircle)
            {
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment1 = this.GetArc(StartAngle, EndAngle, Math.Max(0, StartOuterExtent), radius, centerX, centerY, true);
                figure.StartPoint = PointSegment1.Item1;
                firstArc = PointSegment1.Item2;
            }
            else
            {
                // A varying outer radius, or a full turn, is approximated by a polyline whose
                // radius moves linearly from StartOuterExtent to EndOuterExtent.
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment1 = this.GetRasterArc(StartAngle, EndAngle, StartOuterExtent, EndOuterExtent, radius, centerX, centerY, true, resolution);
                figure.StartPoint = PointSegment1.Item1;
                firstArc = PointSegment1.Item2;
            }


            System.Windows.Media.PathSegment secondArc;
            System.Windows.Media.LineSegment line2;

            // The inner edge is traced counterclockwise, so its start point lies at EndAngle.
            // line2 runs from the outer edge's end at EndAngle to that point.
            if(isSameRadialFormat2 && !isCompletelyFormedCircle)
            {
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment2 = this.GetArc(StartAngle, EndAngle, Math.Max(0, StartInnerExtent), radius, centerX, centerY, false);
                secondArc = PointSegment2.Item2;
                line2 = new System.Windows.Media.LineSegment();
                line2.Point = PointSegment2.Item1;
            }
            else
            {
                Tuple<System.Windows.Point, System.Windows.Media.PathSegment> PointSegment2 = this.GetRasterArc(StartAngle, EndAngle, StartInnerExtent, EndInnerExtent, radius, centerX, centerY, false, resolution);
                secondArc = PointSegment2.Item2;
                line2 = new System.Windows.Media.LineSegment();
                line2.Point = PointSegment2.Item1;
            }

            // The segment order is outer edge, then the connecting line, then the inner edge back
            // toward StartAngle. IsClosed then draws the final line to the outer start point.
            figure.Segments.Add(firstArc);
            figure.Segments.Add(line2);
            figure.Segments.Add(secondArc);
            
            figure.IsFilled = true;
            figure.IsClosed = true;
            geometry.Figures.Add(figure);

            return geometry;

        }

        /// <summary>
        /// Approximates an arc whose radius changes linearly with angle as a PolyLineSegment. It
        /// returns the polyline's first point, to be used as a start point or line target, together
        /// with the segment. Points are produced only while startingAngle is below endingAngle. The
        /// endpoint is then always appended.
        /// </summary>
        private Tuple<System.Windows.Point, System.Windows.Media.PathSegment> GetRasterArc(double startingAngle, double endingAngle, double startExtent, double endExtent, double radius, double centerX, double centerY, bool isClockwise, double resolution)
        {

            System.Windows.Media.PolyLineSegment arc = new System.Windows.Media.PolyLineSegment();

            double startRadius = radius * startExtent;

            double endRadius = radius * endExtent;

            double largestRadius = Math.Max(Math.Abs(startRadius), Math.Abs(endRadius));

            double twiceBiggestMagnitude = largestRadius + largestRadius;

            // alpha is the angle that a chord of length resolution spans on the largest circle: 2
            // * asin(resolution / (2r)). With resolution 4 and r = 100 this is about 0.04 rad, so
            // a π sweep gives about 79 points. When resolution exceeds 2r, including r = 0, Asin
            // yields NaN and the loop emits only its first point.
            double alpha = Math.Asin(resolution / twiceBiggestMagnitude) * 2;


            System.Windows.Point point;
            double endRadiusForPoint;
            
            double radiusYStepTotal = endRadius - startRadius;
            double totalStepMagnitude = Math.Abs(endingAngle - startingAngle);
            double percentCompleted;



            System.Windows.Media.PointCollection points = arc.Points;
            if (isClockwise)
            {
                // Clockwise mode walks from startingAngle upward. percentCompleted runs from 0
                // toward 1 and blends startRadius into endRadius.
                for(double beta = startingAngle; beta < endingAngle; beta += alpha)
                {
                    percentCompleted = (beta - startingAngle) / totalStepMagnitude;

                    endRadiusForPoint = startRadius + percentCompleted * radiusYStepTotal;

                    point = new System.Windows.Point(centerX + Math.Cos(beta) * endRadiusForPoint, centerY + Math.Sin(beta) * endRadiusForPoint);

                    points.Add(point);
                } 
                // The exact end angle is added separately, because stepping by alpha rarely lands
                // on it, and without this point the edge would stop short of endRadius.
                double x = endingAngle;
                percentCompleted = (x - startingAngle) / totalStepMagnitude ;
                endRadiusForPoint = startRadius + percentCompleted * radiusYStepTotal;
                point = new System.Windows.Point(centerX + Math.Cos(x) * endRadiusForPoint, centerY + Math.Sin(x) * endRadiusForPoint);
                points.Add(point);



            }
            else
            {
                // Counterclockwise mode walks from endingAngle downward, so the first point, which
                // is returned as the start, lies at the end angle.
                for (double beta = endingAngle; beta > startingAngle; beta -= alpha)
                {
                    // percentCompleted runs from 0 down to -1 here. endRadius + (-1) * (endRadius
                    // - startRadius) gives startRadius at the starting angle.
                    percentCompleted = (beta - endingAngle)/ totalStepMagnitude;

                    
                    endRadiusForPoint = endRadius + percentCompleted * radiusYStepTotal;

                    point = new System.Windows.Point(centerX + Math.Cos(beta) * endRadiusForPoint, centerY + Math.Sin(beta) * endRadiusForPoint);

                    points.Add(point);
                }
                double x = startingAngle;
                percentCompleted = (x - endingAngle) / totalStepMagnitude;
                endRadiusForPoint = endRadius + percentCompleted * radiusYStepTotal;
                point = new System.Windows.Point(centerX + Math.Cos(x) * endRadiusForPoint, centerY + Math.Sin(x) * endRadiusForPoint);
                points.Add(point);
            }
            // points[0] is the first point emitted: the starting angle in clockwise mode and the
            // ending angle in counterclockwise mode.
            return new Tuple<System.Windows.Point, System.Windows.Media.PathSegment>(points[0], arc);

        }

        /// <summary>
        /// Builds a constant-radius ArcSegment. Clockwise arcs go from startingAngle to
        /// endingAngle. Counterclockwise arcs go the other way, from endingAngle back to
        /// startingAngle. The returned point is where the arc begins.
        /// </summary>
        private Tuple<System.Windows.Point, System.Windows.Media.PathSegment> GetArc(double startingAngle, double endingAngle, double extent, double radius , double centerX, double centerY, bool isClockwise)
        {
            double circleRadius = extent * radius;
            System.Windows.Media.ArcSegment arc = new System.Windows.Media.ArcSegment();
            arc.SweepDirection = isClockwise ? System.Windows.Media.SweepDirection.Clockwise : System.Windows.Media.SweepDirection.Counterclockwise;
            // Sweeps over π need the large-arc flag; for example, 0 to 4 rad sets it. For the
            // full-ring halves, π to 0 gives a negative difference and leaves it off.
            arc.IsLargeArc = endingAngle - startingAngle > Math.PI;
            arc.Size = new System.Windows.Size(circleRadius, circleRadius);

            // y is the arc's end angle and y2 its start angle, and the two are swapped by
            // direction so that counterclockwise arcs run from endingAngle to startingAngle.
            double y = isClockwise ? endingAngle : startingAngle;
            double y2 = isClockwise ? startingAngle : endingAngle;

            arc.Point = new System.Windows.Point(centerX + Math.Cos(y) * circleRadius, centerY + Math.Sin(y) * circleRadius);

            return new Tuple<System.Windows.Point, System.Windows.Media.PathSegment>(new System.Windows.Point(centerX + Math.Cos(y2) * circleRadius, centerY + Math.Sin(y2) * circleRadius ), arc);
        }
    }
}
