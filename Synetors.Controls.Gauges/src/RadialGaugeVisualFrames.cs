/*
 * Holds per-frame geometry for a radial gauge, blends two frames into a third at a fraction p, and
 * turns the result into WPF path geometry. Shapes are built from MorphSegment pieces whose points
 * are in units of the gauge radius. A frame's Interpolate calls InterpolateSegment on each piece
 * with the matching pieces of the two source frames, and the GetPathGeometry methods later scale
 * and offset those points into figures. When two source pieces differ in kind or in arc flags,
 * both are resampled into cached 20-point tweens so they can be blended point by point. Range
 * bands are blended with separate weights and drawn either as true arcs or as sampled polylines
 * whose radius varies along the sweep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Gauges.Primitives;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// One piece of an outline: either an arc from SegmentPoints[0] to SegmentPoints[1] with
    /// ArcRadius and the two arc flags, or a polyline through all SegmentPoints. TweenPoints caches
    /// a 20-point sampling of the same shape, built once by GenerateTween and reused until Reset
    /// clears HasTweenPoints, so changing SegmentPoints without calling Reset leaves the old
    /// samples in place.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MorphSegment
    {
        public MorphSegment()
        {
            SegmentPoints = new List<Point>();
            TweenPoints = new List<Point>();
        }

        /// <summary>
        /// Points in units of the gauge radius relative to the gauge centre; RenderSegment
        /// multiplies them by the radius. Arcs read only the first two points, polylines read all
        /// of them.
        /// </summary>
        public List<Point> SegmentPoints;
        /// <summary>
        /// Sampled points along the shape, used when blending with a piece of another kind; for a
        /// blended tween result they are a copy of its SegmentPoints.
        /// </summary>
        public List<Point> TweenPoints;
        /// <summary>
        /// When true the piece is drawn as an ArcSegment and tweened by sampling the arc; otherwise
        /// it is drawn and tweened as a polyline.
        /// </summary>
        public bool IsArcPhase;
        /// <summary>
        /// Arc radius in the same radius units as the points; it is scaled by the gauge radius when
        /// rendered.
        /// </summary>
        public double ArcRadius;
        /// <summary>
        /// Marks a piece produced by blending mismatched pieces; its TweenPoints already hold
        /// point-by-point samples, so later blends read them instead of regenerating.
        /// </summary>
        public bool IsTween;
        /// <summary>
        /// Cache flag for TweenPoints; InterpolateSegment calls GenerateTween only while it is
        /// false.
        /// </summary>
        public bool HasTweenPoints;
        public bool IsLargeArc;
        public bool IsClockwise;

        /// <summary>
        /// Samples the segment into 20 points at fractions 0, 0.05, ... 0.95 of the way along it;
        /// the end point itself is not added. Empty SegmentPoints give 20 copies of the origin. For
        /// a line from (0,0) to (1,0) the x values run 0, 0.05, ..., 0.95.
        /// </summary>
        internal void GenerateTween(double otherArc)
        {
            TweenPoints.Clear();
            int steps = 20;
            if (IsArcPhase)
            {
                Point start;
                Point end;
                if (SegmentPoints.Count == 0)
                {
                    start = new Point(0, 0);
                    end = new Point(0, 0);
                }
                else
                {
                    start = SegmentPoints[0];
                    end = SegmentPoints[1];
                }
                // The centre is recovered from the two endpoints, the radius and the flags; the
                // clockwise flag is passed negated.
                Point center = GeometryUtil.GetCenterFromArcSegment(start, end, ArcRadius, !IsClockwise, IsLargeArc);

                double startingAngle = GeometryUtil.GetAngleTo(center, start);
                double endingAngle = GeometryUtil.GetAngleTo(center, end);

                // Unwraps the end angle so the sweep runs the way the arc turns: clockwise arcs
                // need end at or above start, counterclockwise arcs end at or below start. For
                // example, clockwise with start 5 rad and end 1 rad, end becomes 1 + 2π ≈ 7.28, a
                // sweep of about 2.28 rad; without this the samples would go the other way round
                // the circle.
                while (IsClockwise && endingAngle < startingAngle)
                {
                    endingAngle += 2 * Math.PI;
                }
                while (!IsClockwise && endingAngle > startingAngle)
                {
                    endingAngle -= 2 * Math.PI;
                }

                double angle = 0;
                for (int i = 0; i < steps; i++)
                {
                    double p = (double)i / (double)steps;
                    // Both branches work out to start + (end - start) * p; with the unwrapped end
                    // this moves forward for clockwise arcs and backward otherwise.
                    if (IsClockwise)
                    {
                        angle = startingAngle + ((endingAngle - startingAngle) * p);
                    }
                    else
                    {
                        angle = startingAngle - ((startingAngle - endingAngle) * p);
                    }
                    // Samples sit at ArcRadius around the recovered centre, in the same radius
                    // units as SegmentPoints.
                    TweenPoints.Add(new Point(center.X + Math.Cos(angle) * ArcRadius,
                        center.Y + Math.Sin(angle) * ArcRadius));
                }
            }
            else
            {
                Point start;
                Point end;
                if (SegmentPoints.Count == 0)
                {
                    start = new Point(0, 0);
                    end = new Point(0, 0);
                }
                else
                {
                    start = SegmentPoints[0];
                    end = SegmentPoints[1];
                }

                double startX = start.X;
                double startY = start.Y;
                double endX = end.X;
                double endY = end.Y;

                for (int i = 0; i < steps; i++)
                {
                    double p = (double)i / (double)steps;
                    TweenPoints.Add(new Point(startX + (endX - startX) * p, startY + (endY - startY) * p));
                }
            }
            // Marks the cache filled so InterpolateSegment will not resample this segment until
            // Reset clears the flag.
            HasTweenPoints = true;
        }

        /// <summary>
        /// Appends this piece to pf with each point mapped to (centerX + radius * x, centerY +
        /// radius * y), and returns the last point drawn, or lastPoint unchanged when nothing moved
        /// the pen. For example radius 100, centre (150, 150) and point (0.5, -1) map to (200, 50).
        /// An empty piece adds nothing, so callers can chain pieces that are absent in a frame.
        /// </summary>
        public Point RenderSegment(Point lastPoint, PathFigure pf, double radius, double centerX, double centerY)
        {
            var points = this.SegmentPoints;
            int pointCount = points.Count;
            if (pointCount == 0)
            {
                return lastPoint;
            }
            PathSegment seg = null;
            // Only the first piece added to a figure sets its start point; later pieces continue
            // from wherever the previous segment ended, which is why a polyline skips points[0].
            if (pf.Segments.Count == 0)
            {
                Point first = points[0];
                pf.StartPoint = new Point(centerX + (radius * first.X), centerY + (radius * first.Y));
            }
            if (this.IsArcPhase)
            {
                // An arc with a single point is still added to the figure as an arc with default
                // values.
                ArcSegment a = new ArcSegment();
                seg = a;
                if (pointCount > 1)
                {
                    Point end = points[1];
                    a.Point = new Point(centerX + (radius * end.X), centerY + (radius * end.Y));
                    a.IsLargeArc = this.IsLargeArc;
                    a.SweepDirection = (this.IsClockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise);
                    // ArcRadius is in radius units, so it is scaled like the points to give the
                    // pixel size of a circular arc.
                    a.Size = new Size(ArcRadius * radius, ArcRadius * radius);
                    lastPoint = a.Point;
                }
            }
            else
            {
                PolyLineSegment l = new PolyLineSegment();
                seg = l;
                if (pointCount > 1)
                {
                    PointCollection pc = l.Points;
                    // Starts at index 1 because points[0] is the pen position, either set as the
                    // figure's start above or reached by the previous segment.
                    for (int i = 1; i < pointCount; i++)
                    {
                        Point p = points[i];
                        pc.Add(new Point(centerX + (radius * p.X), centerY + (radius * p.Y)));
                    }
                    lastPoint = l.Points[l.Points.Count - 1];
                }
            }
            pf.Segments.Add(seg);
            return lastPoint;
        }

        /// <summary>
        /// Sets this piece to the blend of previous and next at fraction p, where 0 gives previous
        /// and 1 gives next. Pieces of the same kind with matching flags blend their SegmentPoints
        /// directly; otherwise both sides are swapped for their 20-point tween samples, the result
        /// is marked IsTween, and its blended points are copied into its own TweenPoints so it can
        /// be blended again later. This fills the tween caches of previous and next as a side
        /// effect.
        /// </summary>
        public void InterpolateSegment(double p, MorphSegment previous, MorphSegment next)
        {
            MorphSegment result = this;

            List<Point> previousPoints = previous.SegmentPoints;
            bool needsTweenPrevious = false;
            List<Point> nextPoints = next.SegmentPoints;
            bool needsTweenNext = false;

            //both previous and next are empty, so bail early
            if (previousPoints.Count == 0 && nextPoints.Count == 0)
            {
                // When both sides are empty, this piece keeps the points and flags it last held.
                return;
            }

            // Flags start false so that any flag on which previous and next disagree stays false
            // in the result.
            result.IsArcPhase = false;
            result.IsTween = false;
            result.HasTweenPoints = false;
            result.IsLargeArc = false;
            result.IsClockwise = false;

            if (previous.IsTween)
            {
                needsTweenPrevious = true;
            }
            if (next.IsTween)
            {
                needsTweenNext = true;
            }
            //if(arc status doesn't match OR either is a tween OR arc directions dont match OR clockwise flags mismatch... tween both

            if (previous.IsArcPhase != next.IsArcPhase
                || previous.IsTween
                || next.IsTween
                || previous.IsLargeArc != next.IsLargeArc
                || previous.IsClockwise != next.IsClockwise)
            {
                needsTweenPrevious = true;
                needsTweenNext = true;
                result.IsTween = true;
            }
            // Tween pieces are excluded here because their TweenPoints already hold blended
            // samples, and GenerateTween would replace them with a resampling of only their first
            // two points.
            if (needsTweenPrevious && !previous.IsTween)
            {
                if (!previous.HasTweenPoints)
                {
                    previous.GenerateTween(next.ArcRadius);
                }
                previousPoints = previous.TweenPoints;
            }
            if (needsTweenNext && !next.IsTween)
            {
                if (!next.HasTweenPoints)
                {
                    next.GenerateTween(previous.ArcRadius);
                }
                nextPoints = next.TweenPoints;
            }
            if (previous.IsTween)
            {
                previousPoints = previous.TweenPoints;
            }
            if (next.IsTween)
            {
                nextPoints = next.TweenPoints;
            }
            // Cleared before the blend so a result that is not a tween carries no samples from an
            // earlier call.
            result.TweenPoints.Clear();
            if (previous.IsArcPhase && next.IsArcPhase)
            {
                result.IsArcPhase = true;
            }
            // The blended points go into this piece's SegmentPoints; InterpolatePoints receives
            // the target list, p and both source lists.
            InterpolationUtil.InterpolatePoints(result.SegmentPoints, p, previousPoints, nextPoints);
            if (result.IsTween)
            {
                int pointCount = result.SegmentPoints.Count;
                {
                    for (int i = 0; i < pointCount; i++)
                    {
                        Point newPoint = result.SegmentPoints[i];
                        result.TweenPoints.Add(new Point(newPoint.X, newPoint.Y));
                    }
                }
                result.HasTweenPoints = true;
            }
            // Flags are copied only when both sides agree; a disagreement has already forced the
            // tween path above and left the flag false.
            if (previous.IsLargeArc == next.IsLargeArc)
            {
                result.IsLargeArc = next.IsLargeArc;
            }
            if (previous.IsClockwise == next.IsClockwise)
            {
                result.IsClockwise = next.IsClockwise;
            }
            if (result.IsArcPhase)
            {
                // Only arcs need a radius; for example 0.8 blended toward 1.0 at p = 0.25 gives
                // 0.85.
                result.ArcRadius = previous.ArcRadius + ((next.ArcRadius - previous.ArcRadius) * p);
            }
        }

        /// <summary>
        /// Empties both point lists and clears the cache flag so the next blend regenerates tween
        /// samples; IsLargeArc, IsClockwise and ArcRadius keep their values.
        /// </summary>
        internal void Reset()
        {
            SegmentPoints.Clear();
            TweenPoints.Clear();
            IsTween = false;
            HasTweenPoints = false;
            IsArcPhase = false;
        }
    }

    /// <summary>
    /// Bundles the needle, scale and backing frames with a radius multiplier; Interpolate blends
    /// each part at the same p.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RadialGaugeFrame
    {
        public RadialGaugeFrame()
        {
            NeedleFrame = new RadialGaugeNeedleFrame();
            ScaleFrame = new RadialGaugeScaleFrame();
            BackingFrame = new BackingFrame();
        }

        public RadialGaugeNeedleFrame NeedleFrame { get; set; }

        public RadialGaugeScaleFrame ScaleFrame { get; set; }

        public BackingFrame BackingFrame{ get; set; }

        public double RadiusMultiplier { get; set; }

        public void Interpolate(double p, RadialGaugeFrame previous, RadialGaugeFrame next)
        {
            // Linear blend: a multiplier going from 1.0 to 1.2 at p = 0.5 gives 1.1.
            RadiusMultiplier = previous.RadiusMultiplier + ((next.RadiusMultiplier - previous.RadiusMultiplier) * p);
            NeedleFrame.Interpolate(p, previous.NeedleFrame, next.NeedleFrame);
            ScaleFrame.Interpolate(p, previous.ScaleFrame, next.ScaleFrame);
            BackingFrame.Interpolate(p, previous.BackingFrame, next.BackingFrame);
        }
    }

    /// <summary>
    /// Needle shape as a closed outline of sixteen pieces plus an optional cutout, and circular
    /// underlay and overlay shapes each with an optional cutout, together with scalar sizes, the
    /// needle angle and brushes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RadialGaugeNeedleFrame
    {
        public RadialGaugeNeedleFrame()
        {
            BaseToFeature = new MorphSegment();
            BaseFeature = new MorphSegment();
            FeatureToCap = new MorphSegment();
            Cap = new MorphSegment();
            CapToFeature = new MorphSegment();
            PointFeature = new MorphSegment();
            FeatureToPoint = new MorphSegment();
            Point = new MorphSegment();
            PointToFeatureUnderside = new MorphSegment();
            PointFeatureUnderside = new MorphSegment();
            FeatureToCapUnderside = new MorphSegment();
            CapUnderside = new MorphSegment();
            CapToFeatureUnderside = new MorphSegment();
            BaseFeatureUnderside = new MorphSegment();
            FeatureToBaseUnderside = new MorphSegment();
            Base = new MorphSegment();
            Cutout = new MorphSegment();
            CutoutUnderside = new MorphSegment();
            CircleOverlay = new MorphSegment();
            CircleOverlayUnderside = new MorphSegment();
            CircleUnderlay = new MorphSegment();
            CircleUnderlayUnderside = new MorphSegment();
            CircleOverlayCutout = new MorphSegment();
            CircleOverlayCutoutUnderside = new MorphSegment();
            CircleUnderlayCutout = new MorphSegment();
            CircleUnderlayCutoutUnderside = new MorphSegment();
        }

        public double NeedleStartExtent { get; set; }
        public double NeedleEndExtent { get; set; }
        public double NeedleWidth { get; set; }
        public double NeedleAngle { get; set; }
        public Brush NeedleBrush { get; set; }
        public Brush NeedleOutline { get; set; }
        public double CapStrokeThickness { get; set; }
        public double NeedleStrokeThickness { get; set; }
        public Brush CapOutline { get; set; }
        public Brush CapBrush { get; set; }
        public MorphSegment BaseToFeature { get; set; }
        public MorphSegment BaseFeature { get; set; }
        public MorphSegment FeatureToCap { get; set; }
        public MorphSegment Cap { get; set; }
        public MorphSegment CapToFeature { get; set; }
        public MorphSegment PointFeature { get; set; }
        public MorphSegment FeatureToPoint { get; set; }
        public MorphSegment Point { get; set; }
        public MorphSegment PointToFeatureUnderside { get; set; }
        public MorphSegment PointFeatureUnderside { get; set; }
        public MorphSegment FeatureToCapUnderside { get; set; }
        public MorphSegment CapUnderside { get; set; }
        public MorphSegment CapToFeatureUnderside { get; set; }
        public MorphSegment BaseFeatureUnderside { get; set; }
        public MorphSegment FeatureToBaseUnderside { get; set; }
        public MorphSegment Base { get; set; }
        public MorphSegment Cutout { get; set; }
        public MorphSegment CutoutUnderside { get; set; }
        public MorphSegment CircleOverlay { get; set; }
        public MorphSegment CircleOverlayUnderside { get; set; }
        public MorphSegment CircleUnderlay { get; set; }
        public MorphSegment CircleUnderlayUnderside { get; set; }
        public MorphSegment CircleOverlayCutout { get; set; }
        public MorphSegment CircleOverlayCutoutUnderside { get; set; }
        public MorphSegment CircleUnderlayCutout { get; set; }
        public MorphSegment CircleUnderlayCutoutUnderside { get; set; }
        
        /// <summary>
        /// Blends every scalar linearly and every brush through BrushUtil in RGB mode, then blends
        /// each piece against the same-named pieces of previous and next, all at the same p.
        /// </summary>
        public void Interpolate(double p, RadialGaugeNeedleFrame previous, RadialGaugeNeedleFrame next)
        {
            NeedleStartExtent = previous.NeedleStartExtent + ((next.NeedleStartExtent - previous.NeedleStartExtent) * p);
            NeedleEndExtent = previous.NeedleEndExtent + ((next.NeedleEndExtent - previous.NeedleEndExtent) * p);
            NeedleWidth = previous.NeedleWidth + ((next.NeedleWidth - previous.NeedleWidth) * p);
            // The angle is blended as a plain number, so a blend between values on either side of
            // a wrap point moves through the values between them rather than across the wrap.
            NeedleAngle = previous.NeedleAngle + ((next.NeedleAngle - previous.NeedleAngle) * p);
            NeedleBrush = BrushUtil.GetInterpolation(previous.NeedleBrush, p, next.NeedleBrush, InterpolationMode.RGB);
            NeedleOutline = BrushUtil.GetInterpolation(previous.NeedleOutline, p, next.NeedleOutline, InterpolationMode.RGB);
            NeedleStrokeThickness = previous.NeedleStrokeThickness + ((next.NeedleStrokeThickness - previous.NeedleStrokeThickness) * p);
            CapStrokeThickness = previous.CapStrokeThickness + ((next.CapStrokeThickness - previous.CapStrokeThickness) * p);
            CapBrush = BrushUtil.GetInterpolation(previous.CapBrush, p, next.CapBrush, InterpolationMode.RGB);
            CapOutline = BrushUtil.GetInterpolation(previous.CapOutline, p, next.CapOutline, InterpolationMode.RGB);
           
            BaseToFeature.InterpolateSegment(p, previous.BaseToFeature, next.BaseToFeature);
            BaseFeature.InterpolateSegment(p, previous.BaseFeature, next.BaseFeature);
            FeatureToCap.InterpolateSegment(p, previous.FeatureToCap, next.FeatureToCap);
            Cap.InterpolateSegment(p, previous.Cap, next.Cap);
            CapToFeature.InterpolateSegment(p, previous.CapToFeature, next.CapToFeature);
            PointFeature.InterpolateSegment(p, previous.PointFeature, next.PointFeature);
            FeatureToPoint.InterpolateSegment(p, previous.FeatureToPoint, next.FeatureToPoint);
            Point.InterpolateSegment(p, previous.Point, next.Point);
            PointToFeatureUnderside.InterpolateSegment(p, previous.PointToFeatureUnderside, next.PointToFeatureUnderside);
            PointFeatureUnderside.InterpolateSegment(p, previous.PointFeatureUnderside, next.PointFeatureUnderside);
            FeatureToCapUnderside.InterpolateSegment(p, previous.FeatureToCapUnderside, next.FeatureToCapUnderside);
            CapUnderside.InterpolateSegment(p, previous.CapUnderside, next.CapUnderside);
            CapToFeatureUnderside.InterpolateSegment(p, previous.CapToFeatureUnderside, next.CapToFeatureUnderside);
            BaseFeatureUnderside.InterpolateSegment(p, previous.BaseFeatureUnderside, next.BaseFeatureUnderside);
            FeatureToBaseUnderside.InterpolateSegment(p, previous.FeatureToBaseUnderside, next.FeatureToBaseUnderside);
            Base.InterpolateSegment(p, previous.Base, next.Base);
            Cutout.InterpolateSegment(p, previous.Cutout, next.Cutout);
            CutoutUnderside.InterpolateSegment(p, previous.CutoutUnderside, next.CutoutUnderside);
            CircleOverlay.InterpolateSegment(p, previous.CircleOverlay, next.CircleOverlay);
            CircleOverlayUnderside.InterpolateSegment(p, previous.CircleOverlayUnderside, next.CircleOverlayUnderside);
            CircleUnderlay.InterpolateSegment(p, previous.CircleUnderlay, next.CircleUnderlay);
            CircleUnderlayUnderside.InterpolateSegment(p, previous.CircleUnderlayUnderside, next.CircleUnderlayUnderside);
            CircleOverlayCutout.InterpolateSegment(p, previous.CircleOverlayCutout, next.CircleOverlayCutout);
            CircleOverlayCutoutUnderside.InterpolateSegment(p, previous.CircleOverlayCutoutUnderside, next.CircleOverlayCutoutUnderside);
            CircleUnderlayCutout.InterpolateSegment(p, previous.CircleUnderlayCutout, next.CircleUnderlayCutout);
            CircleUnderlayCutoutUnderside.InterpolateSegment(p, previous.CircleUnderlayCutoutUnderside, next.CircleUnderlayCutoutUnderside);
        }

        /// <summary>
        /// Traces the sixteen outline pieces in order into one closed figure, each starting where
        /// the previous ended, so the order of these calls defines the outline. Empty pieces are
        /// skipped by RenderSegment. When either cutout piece has points, they form a second closed
        /// figure; under PathGeometry's default EvenOdd fill rule a figure lying inside the outline
        /// is left unfilled.
        /// </summary>
        internal PathGeometry GetPathGeometry(double radius, double centerX, double centerY)
        {
            PathGeometry pg = new PathGeometry();
            PathFigure pf = new PathFigure();
            // NaN stands for no point drawn yet; RenderSegment hands it back unchanged from empty
            // pieces.
            Point lastPoint = new Point(double.NaN, double.NaN);
            
            lastPoint = BaseToFeature.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = BaseFeature.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = FeatureToCap.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = Cap.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = CapToFeature.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = PointFeature.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = FeatureToPoint.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = Point.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = PointToFeatureUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = PointFeatureUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = FeatureToCapUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = CapUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = CapToFeatureUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = BaseFeatureUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = FeatureToBaseUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
            lastPoint = Base.RenderSegment(lastPoint, pf, radius, centerX, centerY);

            pf.IsClosed = true;
            pg.Figures.Add(pf);

            PathFigure cutoutFigure = new PathFigure();
            // The cutout figure starts with no segments, so Cutout's first point becomes its own
            // start point rather than continuing from the needle outline.
            if (Cutout.SegmentPoints.Count > 0 || CutoutUnderside.SegmentPoints.Count > 0)
            {
                lastPoint = Cutout.RenderSegment(lastPoint, cutoutFigure, radius, centerX, centerY);
                lastPoint = CutoutUnderside.RenderSegment(lastPoint, cutoutFigure, radius, centerX, centerY);

                cutoutFigure.IsClosed = true;
                pg.Figures.Add(cutoutFigure);
            }
            return pg;
        }


        /// <summary>
        /// Builds the underlay circle from its two pieces and its cutout from two more, adding each
        /// figure only when one of its pieces has points; with none, the geometry has no figures.
        /// </summary>
        internal PathGeometry GetUnderlayPathGeometry(double radius, double centerX, double centerY)
        {
            PathGeometry pg = new PathGeometry();
            Point lastPoint = new Point(double.NaN, double.NaN);

            PathFigure pf = new PathFigure();

            if (CircleUnderlay.SegmentPoints.Count > 0 || CircleUnderlayUnderside.SegmentPoints.Count > 0)
            {
                lastPoint = CircleUnderlay.RenderSegment(lastPoint, pf, radius, centerX, centerY);
                lastPoint = CircleUnderlayUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
                pf.IsClosed = true;
                pg.Figures.Add(pf);
            }

            PathFigure cutoutFigure = new PathFigure();
            if (CircleUnderlayCutout.SegmentPoints.Count > 0 || CircleUnderlayCutoutUnderside.SegmentPoints.Count > 0)
            {
                lastPoint = CircleUnderlayCutout.RenderSegment(lastPoint, cutoutFigure, radius, centerX, centerY);
                lastPoint = CircleUnderlayCutoutUnderside.RenderSegment(lastPoint, cutoutFigure, radius, centerX, centerY);

                cutoutFigure.IsClosed = true;
                pg.Figures.Add(cutoutFigure);
            }
            
            return pg;
        }


        /// <summary>
        /// Same construction as the underlay geometry, using the overlay pieces.
        /// </summary>
        internal PathGeometry GetOverlayPathGeometry(double radius, double centerX, double centerY)
        {
            PathGeometry pg = new PathGeometry();
            Point lastPoint = new Point(double.NaN, double.NaN);
            
            PathFigure pf = new PathFigure();

            if (CircleOverlay.SegmentPoints.Count > 0 || CircleOverlayUnderside.SegmentPoints.Count > 0)
            {
                lastPoint = CircleOverlay.RenderSegment(lastPoint, pf, radius, centerX, centerY);
                lastPoint = CircleOverlayUnderside.RenderSegment(lastPoint, pf, radius, centerX, centerY);
                pf.IsClosed = true;
                pg.Figures.Add(pf);
            }

            PathFigure cutoutFigure = new PathFigure();
            if (CircleOverlayCutout.SegmentPoints.Count > 0 || CircleOverlayCutoutUnderside.SegmentPoints.Count > 0)
            {
                lastPoint = CircleOverlayCutout.RenderSegment(lastPoint, cutoutFigure, radius, centerX, centerY);
                lastPoint = CircleOverlayCutoutUnderside.RenderSegment(lastPoint, cutoutFigure, radius, centerX, centerY);

                cutoutFigure.IsClosed = true;
                pg.Figures.Add(cutoutFigure);
            }

            return pg;
        }
    }

    /// <summary>
    /// A band between two angles in radians whose inner and outer edges can each change extent from
    /// the start angle to the end angle; extents are in units of the gauge radius.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RadialGaugeRangeFrame
    {
        public double StartInnerExtent;
        public double StartOuterExtent;
        public double StartAngle;
        public double EndAngle;
        public double EndInnerExtent;
        public double EndOuterExtent;
        public Brush Brush;
        public Brush Outline;
        public double StrokeThickness;

        /// <summary>
        /// Builds a new frame rather than modifying one. Brushes use p alone, while every number is
        /// q * min + p * max, so the two agree only when q is 1 - p. For example p = 0.25, q = 0.75
        /// and StartAngle values 0 and 2 give 0.5.
        /// </summary>
        public static RadialGaugeRangeFrame Interpolate(double p, double q, RadialGaugeRangeFrame min, RadialGaugeRangeFrame max)
        {
            return new RadialGaugeRangeFrame()
            {
                Brush = BrushUtil.GetInterpolation(min.Brush, p, max.Brush, InterpolationMode.RGB),
                Outline = BrushUtil.GetInterpolation(min.Outline, p, max.Outline, InterpolationMode.RGB),
                StrokeThickness = (q * min.StrokeThickness) + (p * max.StrokeThickness),
                StartInnerExtent = (q * min.StartInnerExtent) + (p * max.StartInnerExtent),
                StartOuterExtent = (q * min.StartOuterExtent) + (p * max.StartOuterExtent),
                StartAngle = (q * min.StartAngle) + (p * max.StartAngle),
                EndAngle = (q * min.EndAngle) + (p * max.EndAngle),
                EndInnerExtent = (q * min.EndInnerExtent) + (p * max.EndInnerExtent),
                EndOuterExtent = (q * min.EndOuterExtent) + (p * max.EndOuterExtent)
            };
        }
        
        /// <summary>
        /// Outlines the band as one closed figure: the outer edge from start to end angle, a line
        /// inward at the end angle, then the inner edge back to the start angle, with closing
        /// drawing the line back out. An edge whose extent is the same at both ends is a true arc;
        /// one that changes is a polyline sampled every few pixels. A band of at least 2π with
        /// constant edges becomes a ring instead.
        /// </summary>
        public PathGeometry GetPathGeometry(double radius, double centerX, double centerY)
        {
            // default resolution (in "px in local space") is 4   

            PathGeometry result = new PathGeometry();         
            PathFigure figure = new PathFigure();
            int res = 4; //resolution can be 4
            // Extents are fractions of the radius, so 1 / radius is one pixel in those units; at
            // radius 200, any extent difference under 0.005 counts as constant.
            double halfPx = 1.0 / radius;

            bool IsOuterExtentCoincident = false;
            if (Math.Abs(StartOuterExtent - EndOuterExtent) < halfPx)
                IsOuterExtentCoincident = true;

            bool IsInnerExtentCoincident = false;
            if (Math.Abs(StartInnerExtent - EndInnerExtent) < halfPx)
                IsInnerExtentCoincident = true;

            bool IsFullCircle = false;
            if (EndAngle - StartAngle >= 2 * Math.PI)
                IsFullCircle = true;
            
		
            // handle special "ring" cases
            if (IsInnerExtentCoincident && IsOuterExtentCoincident && IsFullCircle)
            {
                // both arcs at both extents
                Tuple<Point, PathSegment> Outer1 = GetArc(0, Math.PI, StartOuterExtent, radius, centerX, centerY, true);
                // Each circle is two half arcs, 0 to π and π back to 0, because one ArcSegment
                // whose end equals its start draws nothing. The outer and inner circles are
                // separate figures, so with the default EvenOdd fill the inner circle is a hole.
                figure.StartPoint = Outer1.Item1;
                Tuple<Point, PathSegment> Outer2 = GetArc(Math.PI, 0, StartOuterExtent, radius, centerX, centerY, true);

                PathFigure figureInner = new PathFigure();
                // both arcs at both extents
                Tuple<Point, PathSegment> Inner1 = GetArc(0, Math.PI, StartInnerExtent, radius, centerX, centerY, false);
                figureInner.StartPoint = Inner1.Item1;
                Tuple<Point, PathSegment> Inner2 = GetArc(Math.PI, 0, StartInnerExtent, radius, centerX, centerY, false);

                figure.Segments.Add(Outer1.Item2);
                figure.Segments.Add(Outer2.Item2);

                figureInner.Segments.Add(Inner1.Item2);
                figureInner.Segments.Add(Inner2.Item2);

                result.Figures.Add(figure);
                result.Figures.Add(figureInner);

                return result;
            }
		
		
            PathSegment firstSegment = null;
            if (IsOuterExtentCoincident)
            {
                // only one arc at start/outer extent
                Tuple<Point, PathSegment> Start = GetArc(StartAngle, EndAngle, StartOuterExtent, radius, centerX, centerY, true);
                figure.StartPoint = Start.Item1;
                firstSegment = Start.Item2;
            }
            else
            {
                // else there must be at least 2 arcs at start/outer extent
                Tuple<Point, PathSegment> ArcCounter = GetRasterArc(StartAngle, EndAngle, StartOuterExtent, EndOuterExtent, radius, centerX, centerY, true, res);
                figure.StartPoint = ArcCounter.Item1;
                firstSegment = ArcCounter.Item2;
            }
	
            // handle end cap, only one arc at inner start extent
            PathSegment endingSegment = null;
            // The line joins the outer edge's end to the inner edge's first point, which GetArc
            // and GetRasterArc return as Item1.
            LineSegment endCapLine = new LineSegment();
            if (IsInnerExtentCoincident)
            {
                Tuple<Point, PathSegment> End = GetArc(StartAngle, EndAngle, StartInnerExtent, radius, centerX, centerY, false);
                endingSegment = End.Item2;
                endCapLine.Point = End.Item1;
            }
            else
            {
                Tuple<Point, PathSegment> Arc = GetRasterArc(StartAngle, EndAngle, StartInnerExtent, EndInnerExtent, radius, centerX, centerY, false, res);
                endingSegment = Arc.Item2;
                endCapLine.Point = Arc.Item1;
            }
            // Order matters: outer edge, the line inward, then the inner edge, which runs
            // counterclockwise and so ends at the start angle; IsClosed supplies the last line
            // back to the outer start.
            figure.Segments.Add(firstSegment);
            figure.Segments.Add(endCapLine);
            figure.Segments.Add(endingSegment);
            figure.IsFilled = true;
            figure.IsClosed = true;
            result.Figures.Add(figure);
		
            return result;
        }

        /// <summary>
        /// Approximates an edge whose distance from the centre changes linearly with angle, from
        /// startExtent at startingAngle to endExtent at endingAngle. The angle step gives a chord
        /// of resolution pixels at the larger radius: radius 100 with extents 0.8 and 1 gives 2 *
        /// asin(4 / 200) ≈ 0.04 rad. Clockwise samples run from start to end angle, otherwise from
        /// end to start, and Item1 is the first sample.
        /// </summary>
        private Tuple<Point, PathSegment> GetRasterArc(double startingAngle,
                                                   double endingAngle,
                                                   double startExtent,
                                                   double endExtent,
                                                   double radius,
                                                   double centerX,
                                                   double centerY,
                                                   bool isClockwise,
                                                   double resolution)
        {
            PolyLineSegment segment = new PolyLineSegment();
            // minExtent and maxExtent are the start and end extents in pixels; either may be the
            // larger.
            double minExtent = radius * startExtent;
            double maxExtent = radius * endExtent;
            double maxOfMax = Math.Max(minExtent, maxExtent);
            double rad = maxOfMax + maxOfMax;
            double angleIncrement = Math.Asin(resolution / rad) * 2;
            Point point;

            double extentWidth = maxExtent - minExtent;
            double rangeWidth = Math.Abs(endingAngle - startingAngle);
            PointCollection pc = segment.Points;
            if (isClockwise == true)
            {
                double angle = startingAngle;
                double percent;
                double extentRadius;
                // do all but last
                while (angle < endingAngle)
                {
                    percent = (angle - startingAngle) / (rangeWidth);
                    extentRadius = minExtent + percent * extentWidth;
                    point = new Point(centerX + Math.Cos(angle) * extentRadius, centerY + Math.Sin(angle) * extentRadius);
                    pc.Add(point);
                    angle += angleIncrement;
                }
                // The loop can stop short of endingAngle, so the end point is added at the exact
                // angle; it may lie very close to the last loop sample.
                angle = endingAngle;
                //do last
                percent = (angle - startingAngle) / (rangeWidth);
                extentRadius = minExtent + percent * extentWidth;
                point = new Point(centerX + Math.Cos(angle) * extentRadius, centerY + Math.Sin(angle) * extentRadius);
                pc.Add(point);
            }
            else
            {
                double angle = endingAngle;
                double percent;
                double extentRadius;
                // This branch walks from endingAngle down to startingAngle. Its fraction is still
                // measured from startingAngle, so each angle gets the same extent as clockwise.
                while (angle > startingAngle)
                {
                    percent = (angle - startingAngle) / (rangeWidth);
                    extentRadius = minExtent + percent * extentWidth;
                    point = new Point(centerX + Math.Cos(angle) * extentRadius, centerY + Math.Sin(angle) * extentRadius);
                    pc.Add(point);
                    angle -= angleIncrement;
                }
                angle = startingAngle;
                percent = (angle - startingAngle) / (rangeWidth);
                extentRadius = minExtent + percent * extentWidth;
                point = new Point(centerX + Math.Cos(angle) * extentRadius, centerY + Math.Sin(angle) * extentRadius);
                pc.Add(point);
            }

            return new Tuple<Point, PathSegment>(pc[0], segment);
        }

        /// <summary>
        /// Makes one circular arc of extent * radius pixels between two angles. Clockwise arcs
        /// start at startingAngle and end at endingAngle; counterclockwise arcs run from
        /// endingAngle to startingAngle. Item1 is the point the arc starts from, where the caller
        /// must place the pen, and the segment holds the end point; IsLargeArc is set when the
        /// sweep exceeds π.
        /// </summary>
        private Tuple<Point, PathSegment> GetArc(double startingAngle,
                                               double endingAngle,
                                               double extent,
                                               double radius,
                                               double centerX,
                                               double centerY,
                                               bool isClockwise)
        {
            double extentRadius = extent * radius;
            ArcSegment segment = new ArcSegment();
            segment.SweepDirection = (isClockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise);
            segment.IsLargeArc = endingAngle - startingAngle > Math.PI;
            segment.Size = new Size(extentRadius, extentRadius);
            double angle = isClockwise ? endingAngle : startingAngle;
            double nextAngle = isClockwise ? startingAngle : endingAngle;
            segment.Point = new Point(centerX + Math.Cos(angle) * extentRadius, centerY + Math.Sin(angle) * extentRadius);
            Point lastPoint = new Point(centerX + Math.Cos(nextAngle) * extentRadius, centerY + Math.Sin(nextAngle) * extentRadius);
            return new Tuple<Point, PathSegment>(lastPoint, segment);            
        }
    }
}
