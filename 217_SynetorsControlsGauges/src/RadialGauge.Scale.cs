namespace Synetors.Controls.Gauges {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Markup;
    using System.ComponentModel;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public class BackingFrame
        {
            public BackingFrame()
            {

            }
        #region Properties
            /// <summary>
            /// Gets or sets the brush with which to fill the interior
            /// portion of this range indicator.
            /// </summary>
            public Brush Brush { get; set; }
            /// <summary>
            /// Gets or sets the brush with which to color the outline
            /// of this range indicator.
            /// </summary>
            /// <remarks>
            /// This property sets the outline of this range element.
            /// To adjust the thickness of this outline, see <see cref="StrokeThickness"/>.
            /// </remarks>
            /// <seealso cref="StrokeThickness"/>
            /// <seealso cref="RadialGaugeRange.StrokeThickness"/>
            public Brush Outline { get; set; }
            /// <summary>
            /// Gets or sets the thickness in pixels of the shader path that
            /// will bet rendered around this range indicator.
            /// </summary>
            public double StrokeThickness { get; set; }
            /// <summary>
            /// Gets or sets the start angle of this range bar.
            /// </summary>
            /// <seealso cref="EndAngle"/>
            public double StartAngle { get; set; }
            /// <summary>
            /// Gets or sets the end angle of this range bar.
            /// </summary>
            /// <seealso cref="StartAngle"/>
            public double EndAngle { get; set; }
            /// <summary>
            /// Gets or sets the oversweep value, in radians, that will be added
            /// to this range.
            /// </summary>
            /// <remarks>
            /// This is the amount of radians that a range shader will extend past
            /// the start and end angles of the range, simulating the appearance of the shader wrapping a small round corner 
            /// to provide visual continuity between the start and end angle points.
            /// </remarks>
            /// <seealso cref="RadialGaugeRange.Oversweep"/>
            public double Oversweep { get; set; }
            /// <summary>
            /// Gets or sets an extent from 0 to 1 from the center of this gauge to the
            /// outer edge of the scale where this radius will be drawn.
            /// </summary>
            public double OuterExtent { get; set; }
            /// <summary>
            /// Gets or sets an extent from 0 to 1 from the center of this gauge to the
            /// inner edge of the scale where this radius will be drawn.
            /// </summary>
            public double InnerExtent { get; set; }
            /// <summary>
            /// Gets or sets the corner radius in pixels of this grabber.
            /// This is the radius at which the corners of this bar
            /// will be rounded.
            /// </summary>
            public double CornerRadius { get; set; }
        #endregion // Properties

        #region Methods
            /// <summary>
            /// Initializes the state of this radial gauge range with respect to the given
            /// previous and next radial gauge state at <paramref name="p"/> 
            /// where 0 is previous and 1 is next.
            /// </summary>
            /// <param name="p">The progress values used to animate the gauge.</param>
            /// <param name="previous">The current visible range state.</param>
            /// <param name="next">The target for the range to animate toward.</param>
            public void Interpolate(double p, BackingFrame previous, BackingFrame next)
            {
                // Every numeric member is blended linearly, so p = 0 gives previous and p = 1
                // gives next. p outside [0, 1] extrapolates. Brushes are blended in HSL space by
                // BrushUtil.
                this.StrokeThickness = previous.StrokeThickness + (next.StrokeThickness - previous.StrokeThickness) * p;
                this.Brush = BrushUtil.GetInterpolation(previous.Brush, p, next.Brush, Synetors.InterpolationMode.HSL);
                this.Outline = BrushUtil.GetInterpolation(previous.Outline, p, next.Outline, Synetors.InterpolationMode.HSL);
                this.StartAngle = previous.StartAngle + (next.StartAngle - previous.StartAngle) * p;
                this.EndAngle = previous.EndAngle + (next.EndAngle - previous.EndAngle) * p;

                this.OuterExtent = previous.OuterExtent + (next.OuterExtent - previous.OuterExtent) * p;
                this.InnerExtent = previous.InnerExtent + (next.InnerExtent - previous.InnerExtent) * p;
                this.CornerRadius = previous.CornerRadius + (next.CornerRadius - previous.CornerRadius) * p;
                this.Oversweep = previous.Oversweep + (next.Oversweep - previous.Oversweep) * p;
            }
            /// <summary>
            /// This builds a full circle of radius radius * OuterExtent as two half-circle arcs,
            /// right point to left and back. A single ArcSegment whose start and end points
            /// coincide draws nothing, so the circle is split. InnerExtent, CornerRadius and the
            /// angles are ignored here.
            /// </summary>
            private void DoCircle(PathFigure pf, double radius, double centerX, double centerY)
            {
                pf.StartPoint = new Point(radius * OuterExtent + centerX, 0 + centerY);
                ArcSegment seg = new ArcSegment()
                {
                    Point = new Point(-1 * radius * OuterExtent + centerX, 0 + centerY),
                    IsLargeArc = false,
                    SweepDirection = SweepDirection.Clockwise,
                    Size = new Size(radius * this.OuterExtent, radius * this.OuterExtent)
                };
                ArcSegment seg2 = new ArcSegment()
                {
                    Point = new Point(radius * OuterExtent + centerX, 0 + centerY),
                    IsLargeArc = false,
                    SweepDirection = SweepDirection.Clockwise,
                    Size = new Size(radius * OuterExtent, radius * this.OuterExtent)
                };

                pf.Segments.Add(seg);
                pf.Segments.Add(seg2);
                pf.IsClosed = true;
            }
            /// <summary>
            /// Gets the PathGeometry of this BackingFrame.
            /// </summary>
            /// <param name="radius"></param>
            /// <param name="centerX"></param>
            /// <param name="centerY"></param>
            /// <returns></returns>
            public PathGeometry GetPathGeometry(double radius, double centerX, double centerY)
            {
                // This builds the backing outline. It is a full circle when the angles are equal
                // or the oversweep-widened span exceeds a full turn; otherwise it is a rounded
                // band from DoFitted.
                PathGeometry geo = new PathGeometry();
                PathFigure shaderFigure = new PathFigure();

                // edge case when start angle and end angle are equal - an entire circle should be drawn.
                if (this.StartAngle == this.EndAngle)
                {
                    DoCircle(shaderFigure, radius, centerX, centerY);

                }
                else
                {
                    double outerRadius = radius * OuterExtent,
                        innerRadius = radius * InnerExtent,
                        startAngle = StartAngle,
                        endAngle = EndAngle,
                        oversweep = this.Oversweep;

                    // The span tested below includes oversweep on both ends. For example, start 0,
                    // end 6.2 and oversweep 0.1 give 6.3 - (-0.1) = 6.4, which is more than 2*pi,
                    // so a circle is drawn.
                    startAngle = startAngle - oversweep;

                    if (endAngle + oversweep - startAngle > 2 * Math.PI)
                    {
                        DoCircle(shaderFigure, radius, centerX, centerY);

                    }
                    else
                    {
                        DoFitted(shaderFigure, radius, centerX, centerY);
                    }
                }

                    // IsClosed is also set by DoCircle, but set here so the fitted shape is closed
                    // too.
                    shaderFigure.IsClosed = true;
                    geo.Figures.Add(shaderFigure);
                    return geo;
                }
            /// <summary>
            /// This compares values with an absolute tolerance of 1e-05, so it is meant for pixel
            /// coordinates, not for values scaled far below one.
            /// </summary>
            private bool CloseEnough(double value1, double value2)
            {
                return (Math.Abs(value1 - value2) < 1e-05);
            }

            private void DoFitted(PathFigure pf, double radius, double centerX, double centerY)
            {
                double outerRadius = radius * OuterExtent,
                    innerRadius = radius * InnerExtent,
                    startAngle = StartAngle,
                    endAngle = EndAngle,
                    oversweep = this.Oversweep;

                double originalStartAngle = startAngle;
                double originalEndAngle = endAngle;

                startAngle = startAngle - oversweep;
                endAngle = endAngle + oversweep;

                // Both ends of the band use the oversweep-widened angles. Points built from these
                // are scaled by a radius, so the sin and cos values are unit-circle directions,
                // not pixel positions.
                double startYInner = Math.Sin(startAngle), // this is in normalized space, so a 45 degree angle has sin = cos = 0.7 while a 45 degree angle in screen space
                    startXInner = Math.Cos(startAngle), // would have sin = cos = sqrt(screenDimensionX*screenDimensionY)
                    endYInner = Math.Sin(endAngle),
                    endXInner = Math.Cos(endAngle);

                double cornerRadius = this.CornerRadius;

                double ceiledOuterRadius = radius * OuterExtent,
                    ceiledInnerRadius = radius * InnerExtent;

                // Each rounded corner needs a diameter no larger than the band between the inner
                // and outer radii, so the corner radius is clamped to half that band. With an
                // outer radius of 100, an inner radius of 80 and a corner radius of 15, the corner
                // becomes 10.
                if (cornerRadius * 2 > ((ceiledOuterRadius) - ceiledInnerRadius))
                {
                    cornerRadius = ((ceiledOuterRadius) - ceiledInnerRadius) / 2;
                }

                // This is the angle, seen from the center, that one rounded corner takes up along
                // the rim. It is based on the full radius, not the outer radius. With radius 100
                // and corner 10 it is atan(10 / 90), about 0.111 rad.
                double offsetAngle = Math.Atan(cornerRadius / (radius - cornerRadius));

                // This is the radius of the line through the corner centers. The figure starts
                // here and the end corner returns here.
                double maxWidth = ceiledOuterRadius - cornerRadius;

                double startYOuter = Math.Sin(startAngle - offsetAngle);
                double startYOuterNext = Math.Sin(startAngle + offsetAngle);
                double startXOuter = Math.Cos(startAngle - offsetAngle);
                double startXOuterNext = Math.Cos(startAngle + offsetAngle);

                double endYOuter = Math.Sin(endAngle - offsetAngle);
                double endYOuterNext = Math.Sin(endAngle + offsetAngle);
                double endXOuter = Math.Cos(endAngle - offsetAngle);
                double endXOuterNext = Math.Cos(endAngle + offsetAngle);

                // These directions use the angles before oversweep. They give the true start and
                // end radial lines of the range, which are used below to find where the ends meet
                // the inner ring.
                double realStartY = Math.Sin(originalStartAngle);
                double realEndY = Math.Sin(originalEndAngle);
                double realStartX = Math.Cos(originalStartAngle);
                double realEndX = Math.Cos(originalEndAngle);

                // The start point sits on the corner-center radius at the start angle. The first
                // segment then curves from here out onto the outer rim.
                pf.StartPoint = new Point(startXInner * maxWidth + centerX, startYInner * maxWidth + centerY);

                // This is the start corner: a small arc of the corner radius, from the
                // corner-center radius out to the outer rim at startAngle + offsetAngle. It is a
                // large arc only if the corner spans more than half a turn.
                ArcSegment seg = new ArcSegment()
                {
                    Point = new Point(startXOuterNext * ceiledOuterRadius + centerX, startYOuterNext * ceiledOuterRadius + centerY),
                    IsLargeArc = (offsetAngle * 2) > Math.PI,
                    SweepDirection = SweepDirection.Clockwise,
                    Size = new Size(cornerRadius, cornerRadius)
                };

                // This runs along the outer rim between the two corners. It is a large arc when
                // the span left after removing both corner angles exceeds pi. Without that flag,
                // spans over a half turn would be drawn the short way around.
                ArcSegment outerArc = new ArcSegment()
                {
                    Point = new Point(endXOuter * ceiledOuterRadius + centerX, endYOuter * ceiledOuterRadius + centerY),
                    IsLargeArc = (endAngle - offsetAngle) - (startAngle + offsetAngle) > Math.PI,
                    SweepDirection = SweepDirection.Clockwise,
                    Size = new Size(ceiledOuterRadius, ceiledOuterRadius)
                };

                // This is the end corner, mirroring the start one. It curves from the outer rim
                // back down to the corner-center radius at the end angle.
                ArcSegment endSeg = new ArcSegment()
                {
                    Point = new Point(endXInner * maxWidth + centerX, endYInner * maxWidth + centerY),
                    IsLargeArc = (offsetAngle * 2) > Math.PI,
                    SweepDirection = SweepDirection.Clockwise,
                    Size = new Size(cornerRadius, cornerRadius)
                };

                Point p = new Point(realEndX * ceiledOuterRadius + centerX, realEndY * ceiledOuterRadius + centerY),
                    p2 = new Point(realEndX * ceiledInnerRadius + centerX, realEndY * ceiledInnerRadius + centerY);
                Point s = new Point(endXOuter * ceiledOuterRadius + centerX, endYOuter * ceiledOuterRadius + centerY),
                    s2 = new Point(endXOuter * ceiledInnerRadius + centerX, endYOuter * ceiledInnerRadius + centerY);
                Point t = new Point(endXInner * ceiledOuterRadius + centerX, endYInner * ceiledOuterRadius + centerY),
                    t2 = new Point(endXInner * ceiledInnerRadius + centerX, endYInner * ceiledInnerRadius + centerY);

                // intx defaults to t.Y for the case where the true end radial line is vertical and
                // has no finite slope.
                double intx = t.Y, inty = t.X;

                // This uses the slope of the true end radial line (through p and p2), laid through
                // t. It gives the y of that parallel line where x equals the center x.
                if ((p.X - p2.X) != 0)
                {
                    intx = ((((p.Y - p2.Y) / (p.X - p2.X)) * (centerX - t.X)) + t.Y);
                }
                // s2 and t together define the line that is cut against the inner circle below.
                s2 = new Point(centerX, intx);
                // If s2 lands on t, the two points would not define a line. p2 is used as the
                // second point instead.
                if (CloseEnough(s2.X, t.X) && CloseEnough(s2.Y, t.Y))
                {
                    s2 = p2;
                }
                // This finds where the line through s2 and t crosses the inner circle around the
                // center. It is the end-side candidate for where the band meets the inner ring.
                Tuple<Point, Point> pat = GeometryUtil.GetCircleIntersection(s2, t, new Point(centerX, centerY), ceiledInnerRadius);

                Point mn = new Point(realStartX * ceiledOuterRadius + centerX, realStartY * ceiledOuterRadius + centerY);
                Point mn2 = new Point(realStartX * ceiledInnerRadius + centerX, realStartY * ceiledInnerRadius + centerY);

                Point z = new Point(startXInner * ceiledOuterRadius + centerX, startYInner * ceiledOuterRadius + centerY);
                Point z2 = new Point(startXInner * ceiledInnerRadius + centerX, startYInner * ceiledInnerRadius + centerY);


                // This is the start-side version of the step above. The line through z parallel to
                // the true start radial line is placed at x equal to the center x. When that
                // radial line is vertical, z2 stays at z.
                double inty2 = z.Y, intx2 = z.X;

                if ((mn.X - mn2.X) != 0)
                {
                    intx2 = centerX;
                    inty2 = ((((mn.Y - mn2.Y) / (mn.X - mn2.X)) * (centerX - z.X)) + z.Y);
                }
                z2 = new Point(intx2, inty2);

                // If z2 coincides with z, the line is undefined, so mn2 stands in as the second
                // point.
                if ((CloseEnough(z2.X, z.X) && CloseEnough(z2.Y, z.Y)))
                {
                    // doesn't matter later point will be replaced.
                    z2 = mn2;
                }


                // This is the start-side crossing with the inner circle, used as the inner end of
                // the rounded shape.
                Tuple<Point, Point> mnt = GeometryUtil.GetCircleIntersection(z2, z, new Point(centerX, centerY), ceiledInnerRadius);


                Point patSharedPoint = pat.Item1;

                // The rounded outline is built only when all four intersection coordinates are
                // real numbers. Any NaN falls through to the outer-arc-only outline at the bottom.
                // The assignments inside the condition just step patSharedPoint through each point
                // in turn.
                if (!Double.IsNaN(patSharedPoint.X) && !Double.IsNaN(patSharedPoint.Y)
                    && !Double.IsNaN((patSharedPoint = pat.Item2).X) && !Double.IsNaN(patSharedPoint.Y)
                    && !Double.IsNaN((patSharedPoint = mnt.Item1).X) && !Double.IsNaN(patSharedPoint.Y)
                    && !Double.IsNaN((patSharedPoint = mnt.Item2).X) && !Double.IsNaN(patSharedPoint.Y))
                {
                    // Squared distances are enough here because they are only compared, never
                    // measured, so no square root is needed.
                    double patItem1Distance = Math.Pow(pat.Item1.X - t.X, 2) + Math.Pow(pat.Item1.Y - t.Y, 2),
                        patItem2Distance = Math.Pow(pat.Item2.X - t.X, 2) + Math.Pow(pat.Item2.Y - t.Y, 2),
                        mnItem1Distance = Math.Pow(mnt.Item1.X - z.X, 2) + Math.Pow(mnt.Item1.Y - z.Y, 2),
                        mnItem2Distance = Math.Pow(mnt.Item2.X - z.X, 2) + Math.Pow(mnt.Item2.Y - z.Y, 2);

                    // Of the two crossings on the end side, the one nearer t is kept. The same is
                    // done on the start side against z.
                    double xInt = patItem1Distance < patItem2Distance ? pat.Item1.X : pat.Item2.X,
                        yInt = patItem1Distance < patItem2Distance ? pat.Item1.Y : pat.Item2.Y;

                    double xInnerInt = mnItem1Distance < mnItem2Distance ? mnt.Item1.X : mnt.Item2.X,
                        yInnerInt = mnItem1Distance < mnItem2Distance ? mnt.Item1.Y : mnt.Item2.Y;

                    Point outerPoint = new Point(xInt, yInt);
                    Point innerPoint = new Point(xInnerInt, yInnerInt);

                    double distanceOnInner = Math.Pow(innerPoint.X - t.X, 2) + Math.Pow(innerPoint.Y - t.Y, 2);
                    double distanceOnOuter = Math.Pow(outerPoint.X - t.X, 2) + Math.Pow(outerPoint.Y - t.Y, 2);

                    // The full rounded band is drawn only when the end-side crossing is closer to
                    // t than the start-side crossing. Otherwise the shape falls back to the
                    // outer-arc-only outline below.
                    if (distanceOnOuter < distanceOnInner)
                    {
                        // if the end shortly will cross the inner ring
                        // limit the distance to the inner ring

                        pf.Segments.Add(seg);
                        // Segment order matters: start corner, outer rim, end corner. Each
                        // ArcSegment begins where the previous one ends.
                        pf.Segments.Add(outerArc);
                        pf.Segments.Add(endSeg);

                        LineSegment ls = new LineSegment()
                        {
                            Point = outerPoint
                        };

                        // This straight line goes from the end corner to the inner-ring crossing
                        // on the end side.
                        pf.Segments.Add(ls);

                        // innerAngle is taken to outerPoint and outerAngle to innerPoint. The
                        // inner arc runs between them.
                        double innerAngle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), outerPoint), outerAngle = GeometryUtil.GetAngleTo(new Point(centerX, centerY), innerPoint);

                        // This unwraps the second angle so it is never below the first. The
                        // difference then lies in [0, 2*pi) and can decide IsLargeArc.
                        while (outerAngle < innerAngle)
                        {
                            outerAngle += 2 * Math.PI;
                        }

                        // This runs clockwise along the inner ring, at the inner radius, back to
                        // the start-side crossing.
                        ArcSegment nws = new ArcSegment()
                        {
                            Point = innerPoint,
                            IsLargeArc = (outerAngle - innerAngle) > Math.PI,
                            SweepDirection = SweepDirection.Clockwise,
                            Size = new Size(ceiledInnerRadius, ceiledInnerRadius)
                        };

                        pf.Segments.Add(nws);

                        // This closes back onto the original start point on the corner-center
                        // radius.
                        LineSegment fourth = new LineSegment()
                        {
                            Point = new Point(startXInner * maxWidth + centerX, startYInner * maxWidth + centerY)
                        };
                        pf.Segments.Add(fourth);
                    }
                    else
                    {
                        // The start point is overwritten, so the corner start set above does not
                        // apply in this branch. The outline is only the outer rim arc plus a line
                        // back to its start.
                        pf.StartPoint = new Point(startXInner * ceiledOuterRadius + centerX, startYInner * ceiledOuterRadius + centerY);
                        pf.Segments.Add(outerArc);
                        LineSegment fourth = new LineSegment()
                        {
                            Point = new Point(startXInner * ceiledOuterRadius + centerX, startYInner * ceiledOuterRadius + centerY)
                        };
                        pf.Segments.Add(fourth);
                    }
                }
                else
                {
                    pf.StartPoint = new Point(startXInner * ceiledOuterRadius + centerX, startYInner * ceiledOuterRadius + centerY);
                    pf.Segments.Add(outerArc);
                    LineSegment fourth = new LineSegment()
                    {
                        Point = new Point(startXInner * ceiledOuterRadius + centerX, startYInner * ceiledOuterRadius + centerY)
                    };
                    pf.Segments.Add(fourth);
                }
            }
        #endregion // Methods
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class RadialGaugeScaleFrame
        {
            public RadialGaugeScaleFrame()
            {
                // Every array starts empty rather than null, because InterpolateArray and
                // InterpolateStringArray read .Length on all their inputs. A new frame can
                // therefore be interpolated at once.
                this.Ranges = new List<RadialGaugeRangeFrame>();
                this.TickAngles = new double[0];
                this.MinorTickAngles = new double[0];
                this.LabelAngles = new double[0];
                this.Labels = new string[0];
                this.LabelWidths = new double[0];
                this.LabelHeights = new double[0];
                this.LabelXOffsets = new double[0];
                this.LabelYOffsets = new double[0];
            }
        #region Properties
            /// <summary>
            /// Gets or sets the angles, in Radians. For each major tick line.
            /// </summary>
            public double[] TickAngles { get; set; }
            /// <summary>
            /// Gets or sets the angles, in Radians. For each minor tick line.
            /// </summary>
            public double[] MinorTickAngles { get; set; }
            /// <summary>
            /// Gets or sets the angles, in Radians. For each label.
            /// </summary>
            public double[] LabelAngles { get; set; }
            /// <summary>
            /// Gets or sets the labels to use for each tick.
            /// </summary>
            public string[] Labels { get; set; }
            /// <summary>
            /// Gets or sets a value per label for the width in pixels of each label.
            /// </summary>
            public double[] LabelWidths { get; set; }
            /// <summary>
            /// Gets or sets a value per label for the height in pixels of each label.
            /// </summary>
            public double[] LabelHeights { get; set; }
            /// <summary>
            /// Gets or sets a value per label for the x offset in pixels of each label.
            /// </summary>
            public double[] LabelXOffsets { get; set; }
            /// <summary>
            /// Gets or sets a value per label for the y offset in pixels of each label.
            /// </summary>
            public double[] LabelYOffsets { get; set; }
            /// <summary>
            /// Gets or sets the start edge of the truncated scale element in relation
            /// to the pixels of this gauge. Where 1 is the outer edge of the gauge and 0
            /// is the center of the gauge.
            /// </summary>
            public double ScaleStartExtent { get; set; }
            /// <summary>
            /// Gets or sets the end edge of the truncated scale element in relation
            /// to the pixels of this gauge. Where 1 is the outer edge of the gauge and 0
            /// is the center of the gauge.
            /// </summary>
            public double ScaleEndExtent { get; set; }
            public double LabelExtent { get; set; }
            /// <summary>
            /// Gets or sets an offset where the tick line will start in relation to the pixels of this gauge.
            /// Where 1 is the outer edge of the gauge and 0 is the center of the gauge.
            /// </summary>
            public double TickStartExtent { get; set; }
            /// <summary>
            /// Gets or sets an offset where the tick line will end in relation to the pixels of this gauge.
            /// Where 1 is the outer edge of the gauge and 0 is the center of the gauge.
            /// </summary>
            public double TickEndExtent { get; set; }
            /// <summary>
            /// Gets or sets an offset where the minor tick line will start in relation to the pixels of this gauge.
            /// Where 1 is the outer edge of the gauge and 0 is the center of the gauge.
            /// </summary>
            public double MinorTickStartExtent { get; set; }
            /// <summary>
            /// Gets or sets an offset where the minor tick line will end in relation to the pixels of this gauge.
            /// Where 1 is the outer edge of the gauge and 0 is the center of the gauge.
            /// </summary>
            public double MinorTickEndExtent { get; set; }
            /// <summary>
            /// Gets or sets the start angle, in Radians. When the tick marks are being drawn, when tickAngle == ScaleStartAngle 
            /// a tick will be drawn at offset ScaleStartExtent, likewise when tick angle == ScaleEndAngle
            /// a tick will be drawn at offset ScaleEndExtent. Tick angle values between ScaleStartAngle and ScaleEndAngle will 
            /// have their position interpolated.
            /// </summary>
            /// <seealso cref="ScaleEndAngle"/>
            /// <seealso cref="ScaleEndExtent"/>
            /// <seealso cref="ScaleStartExtent"/>
            public double ScaleStartAngle { get; set; }
            /// <summary>
            /// Gets or sets the end angle, in Radians. When the tick marks are being drawn, when tickAngle == ScaleEndAngle
            /// a tick will be drawn at offset ScaleEndExtent, likewise when tick angle == ScaleStartAngle
            /// a tick will be drawn at offset ScaleStartExtent. Tick angle values between ScaleStartAngle and ScaleEndAngle will 
            /// have their position interpolated.
            /// </summary>
            /// <seealso cref="ScaleStartAngle"/>
            /// <seealso cref="ScaleEndExtent"/>
            /// <seealso cref="ScaleStartExtent"/>
            public double ScaleEndAngle { get; set; }
            /// <summary>
            /// Gets or sets the brush to fill the ticks of the Scale.
            /// </summary>
            public Brush TickBrush { get; set; }
            /// <summary>
            /// Gets or sets the thickness of the ticks of the Scale.
            /// </summary>
            public double TickStrokeThickness { get; set; }
            /// <summary>
            /// Gets or sets the thickness of the Minor ticks of the Scale.
            /// </summary>
            public double MinorTickStrokeThickness { get; set; }
            /// <summary>
            /// Gets or sets the brush to fill the Minor ticks of the Scale.
            /// </summary>
            public Brush MinorTickBrush { get; set; }
            /// <summary>
            /// Gets or sets the brush to fill the background of the scale.
            /// The scale is that part of the gauge which is a band
            /// between the start and end extents and the start and end angles
            /// that indiates the limits of the values of the gauge.
            /// </summary>
            /// <seealso cref="ScaleStartAngle"/>
            /// <seealso cref="ScaleEndAngle"/>
            /// <seealso cref="ScaleStartExtent"/>
            /// <seealso cref="ScaleEndExtent"/>
            public Brush ScaleBrush { get; set; }
            /// <summary>
            /// Gets or sets the brush to fill the labels of the Tick labels
            /// of the Scale.
            /// </summary>
            public Brush FontBrush { get; set; }
            /// <summary>
            /// Gets or sets the oversweep value, in radians, that will be added
            /// to this scale.
            /// </summary>
            /// <remarks>
            /// This is the amount of radians that a scale will extend past
            /// the start and end angles of the scale, simulating the appearance of the shader wrapping a small round corner 
            /// to provide visual continuity between the start and end angle points.
            /// </remarks>
            /// <seealso cref="RadialGaugeScale.Oversweep"/>
            public double ScaleOversweep { get; set; }
            /// <summary>
            /// Gets or sets all the Ranges that should be painted on the Scale
            /// </summary>
            public List<RadialGaugeRangeFrame> Ranges { get; set; }
        #endregion // Properties

        #region Methods.
            /// <summary>
            /// This blends two arrays that may differ in length. The result has the longer length.
            /// Shared indices are blended pairwise. Extra indices are blended against the last
            /// element of the shorter array, or against 0 if it is empty. For example, prev [0, 1,
            /// 2] and next [10] at p = 0.5 give [5, 5.5, 6].
            /// </summary>
            private double[] InterpolateArray(double p, double[] dest, double[] prev, double[] next)
            {
                int max = Math.Max(prev.Length, next.Length);
                int min = Math.Min(prev.Length, next.Length);

                // The existing dest array is reused when its length already fits, which avoids a
                // new allocation on every frame.
                if (dest.Length != max)
                    dest = new double[max];

                double lastPrev = 0;

                if (prev.Length != 0)
                    lastPrev = prev[prev.Length - 1];

                double lastNext = 0;

                if (next.Length != 0)
                    lastNext = next[next.Length - 1];

                // This flag is true when prev is the longer array. Extra entries then move from
                // their own prev values toward next's last value.
                bool hasMoreNext = prev.Length > next.Length;

                for (int i = 0; i < min; i++)
                {
                    dest[i] = prev[i] + (next[i] - prev[i]) * p;
                }

                for (int i = min; i < max; i++)
                {
                    double prevRef, nextRef;

                    if (hasMoreNext)
                    {
                        prevRef = prev[i];
                        nextRef = lastNext;
                    }
                    else
                    {
                        prevRef = lastPrev;
                        nextRef = next[i];
                    }

                    dest[i] = prevRef + (nextRef - prevRef) * p;
                }

                return dest;
            }

            /// <summary>
            /// Strings cannot be blended, so shared indices take next at once, whatever p is. Extra
            /// indices take the longer array's own entry or the shorter array's last entry,
            /// preferring the one standing for next unless it is null. With prev ["a", "b"] and
            /// next empty, the result stays ["a", "b"].
            /// </summary>
            private string[] InterpolateStringArray(double p, string[] dest, string[] prev, string[] next)
            {
                int max = Math.Max(prev.Length, next.Length);
                int min = Math.Min(prev.Length, next.Length);

                if (dest.Length != max)
                    dest = new string[max];

                string lastPrev = null;

                if (prev.Length != 0)
                    lastPrev = prev[prev.Length - 1];

                string lastNext = null;

                if (next.Length != 0)
                    lastNext = next[next.Length - 1];

                bool hasMoreNext = prev.Length > next.Length;

                for (int i = 0; i < min; i++)
                {
                    dest[i] = next[i];
                }

                for (int i = min; i < max; i++)
                {
                    string prevRef, nextRef;

                    if (hasMoreNext)
                    {
                        prevRef = prev[i];
                        nextRef = lastNext;
                    }
                    else
                    {
                        prevRef = lastPrev;
                        nextRef = next[i];
                    }

                    if (nextRef != null)
                    {
                        dest[i] = nextRef;
                    }
                    else
                    {
                        dest[i] = prevRef;
                    }
                }

                return dest;
            }
            /// <summary>
            /// Initializes the state of this radial gauge with respect to the given
            /// previous and next radial gauge state at <paramref name="p"/> 
            /// where 0 is previous and 1 is next.
            /// </summary>
            /// <param name="p">The progress values used to animate the gauge.</param>
            /// <param name="previous">The current visible gauge state.</param>
            /// <param name="next">The target for the gauge to animate toward.</param>
            public void Interpolate(double p, RadialGaugeScaleFrame previous, RadialGaugeScaleFrame next)
            {
                this.ScaleBrush = BrushUtil.GetInterpolation(previous.ScaleBrush, p, next.ScaleBrush, Synetors.InterpolationMode.HSL);
                this.TickBrush = BrushUtil.GetInterpolation(previous.TickBrush, p, next.TickBrush, Synetors.InterpolationMode.HSL);
                this.MinorTickBrush = BrushUtil.GetInterpolation(previous.MinorTickBrush, p, next.MinorTickBrush, Synetors.InterpolationMode.HSL);

                // When both font brushes are null, the result is set to null directly and
                // BrushUtil is not called.
                if (previous.FontBrush != null || next.FontBrush != null)
                {
                    this.FontBrush = BrushUtil.GetInterpolation(previous.FontBrush, p, next.FontBrush, Synetors.InterpolationMode.HSL);
                }
                else
                {
                    this.FontBrush = null;
                }

                this.ScaleStartExtent = previous.ScaleStartExtent + (next.ScaleStartExtent - previous.ScaleStartExtent) * p;
                this.ScaleEndExtent = previous.ScaleEndExtent + (next.ScaleEndExtent - previous.ScaleEndExtent) * p;

                this.ScaleStartAngle = previous.ScaleStartAngle + (next.ScaleStartAngle - previous.ScaleStartAngle) * p;
                this.ScaleEndAngle = previous.ScaleEndAngle + (next.ScaleEndAngle - previous.ScaleEndAngle) * p;
                this.ScaleOversweep = previous.ScaleOversweep + (next.ScaleOversweep - previous.ScaleOversweep) * p;
                this.LabelExtent = previous.LabelExtent + (next.LabelExtent - previous.LabelExtent) * p;
                this.TickStartExtent = previous.TickStartExtent + (next.TickStartExtent - previous.TickStartExtent) * p;
                this.TickEndExtent = previous.TickEndExtent + (next.TickEndExtent - previous.TickEndExtent) * p;
                this.MinorTickStartExtent = previous.MinorTickStartExtent + (next.MinorTickStartExtent - previous.MinorTickStartExtent) * p;
                this.MinorTickEndExtent = previous.MinorTickEndExtent + (next.MinorTickEndExtent - previous.MinorTickEndExtent) * p;
                this.TickStrokeThickness = previous.TickStrokeThickness + (next.TickStrokeThickness - previous.TickStrokeThickness) * p;
                this.MinorTickStrokeThickness = previous.MinorTickStrokeThickness + (next.MinorTickStrokeThickness - previous.MinorTickStrokeThickness) * p;

                // Ticks, labels and their sizes and offsets are each padded separately. If the
                // arrays of one frame differ in length, the results differ in length too.
                this.TickAngles = this.InterpolateArray(p, this.TickAngles, previous.TickAngles, next.TickAngles);
                this.MinorTickAngles = this.InterpolateArray(p, this.MinorTickAngles, previous.MinorTickAngles, next.MinorTickAngles);
                this.LabelAngles = this.InterpolateArray(p, this.LabelAngles, previous.LabelAngles, next.LabelAngles);

                this.LabelWidths = this.InterpolateArray(p, this.LabelWidths, previous.LabelWidths, next.LabelWidths);
                this.LabelHeights = this.InterpolateArray(p, this.LabelHeights, previous.LabelHeights, next.LabelHeights);
                this.LabelXOffsets = this.InterpolateArray(p, this.LabelXOffsets, previous.LabelXOffsets, next.LabelXOffsets);
                this.LabelYOffsets = this.InterpolateArray(p, this.LabelYOffsets, previous.LabelYOffsets, next.LabelYOffsets);

                // Label text changes all at once rather than fading.
                this.Labels = this.InterpolateStringArray(p, this.Labels, previous.Labels, next.Labels);

                this.InterpolateRanges(p, this.Ranges, previous.Ranges, next.Ranges);
            }

            /// <summary>
            /// The range lists are matched and blended by InterpolationUtil. New range frames are
            /// created when more are needed.
            /// </summary>
            private void InterpolateRanges(double p, List<RadialGaugeRangeFrame> interpolatedRanges, List<RadialGaugeRangeFrame> previousRanges, List<RadialGaugeRangeFrame> nextRanges)
            {
                InterpolationUtil.InterpolateValues<RadialGaugeRangeFrame>(
                interpolatedRanges,
                p,
                previousRanges,
                nextRanges,
                () =>
                {
                    return new RadialGaugeRangeFrame();
                },
                (double prog, double max, RadialGaugeRangeFrame dest, RadialGaugeRangeFrame from) =>
                {
                    return RadialGaugeRangeFrame.Interpolate(prog, max, dest, from);
                });
            }
        #endregion // Methods
        }
}
