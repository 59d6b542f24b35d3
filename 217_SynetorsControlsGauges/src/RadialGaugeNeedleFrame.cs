/*
 * Holds one keyframe of a gauge needle and builds its WPF geometry. The frame carries scalar and
 * brush needle settings plus twenty-six MorphSegment shape pieces. Interpolate overwrites every
 * value on this instance with a blend of two other frames. The three geometry methods then chain
 * each segment's RenderSegment calls, passing the returned point from one call to the next. The
 * result is a closed needle outline with an optional cutout, plus separate underlay and overlay
 * circle shapes. The segments' order in each chain decides the path drawn, so rendering order must
 * stay in step with the outline's layout.
 */
using System.ComponentModel;
//A Frame is an object whose attribute values (numbers, Brushes, or MorphSegments) can be linearly interpolated with other Frames.
namespace Synetors.Controls.Gauges
{
    //A Frame is an object whose attribute values (numbers, Brushes, or MorphSegments) can be linearly interpolated with other Frames.

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class RadialGaugeNeedleFrame
    {
        /// <summary>
        /// Allocates every segment up front, because Interpolate and the geometry methods call into
        /// each one without null checks; replacing a segment through its setter with null would
        /// make those calls fail.
        /// </summary>
        public RadialGaugeNeedleFrame()
        {
        
        this.BaseToFeature = new MorphSegment();

        this.BaseFeature = new MorphSegment();

        this.FeatureToCap = new MorphSegment();

        this.Cap = new MorphSegment();

        this.CapToFeature = new MorphSegment();

        this.PointFeature = new MorphSegment();

        this.FeatureToPoint = new MorphSegment();

        this.Point = new MorphSegment();

        this.PointToFeatureUnderside = new MorphSegment();

        this.PointFeatureUnderside = new MorphSegment();

        this.FeatureToCapUnderside = new MorphSegment();

        this.CapUnderside = new MorphSegment();

        this.CapToFeatureUnderside = new MorphSegment();

        this.BaseFeatureUnderside = new MorphSegment();

        this.FeatureToBaseUnderside = new MorphSegment();

        this.Base = new MorphSegment();

        this.Cutout = new MorphSegment();

        this.CutoutUnderside = new MorphSegment();

        this.CircleOverlay = new MorphSegment();

        this.CircleOverlayUnderside  = new MorphSegment();

        this.CircleUnderlay = new MorphSegment();

        this.CircleUnderlayUnderside = new MorphSegment();

        this.CircleOverlayCutout = new MorphSegment();

        this.CircleOverlayCutoutUnderside = new MorphSegment();

        this.CircleUnderlayCutout = new MorphSegment();

        this.CircleUnderlayCutoutUnderside = new MorphSegment();
        }


        /// <summary>
        /// The scalar and brush members below are only blended by Interpolate; none of the geometry
        /// methods in this class read them, so they reach the drawing some other way.
        /// </summary>
        public double NeedleStartExtent { get; set; }

        public double NeedleEndExtent { get; set; }

        public double NeedleWidth { get; set; }

        public double NeedleAngle { get; set; }

        public System.Windows.Media.Brush NeedleBrush { get; set; }

        public System.Windows.Media.Brush NeedleOutline { get; set; }

        public double CapStrokeThickness { get; set; }

        public double NeedleStrokeThickness { get; set; }

        public System.Windows.Media.Brush CapOutline { get; set; }

        public System.Windows.Media.Brush CapBrush { get; set; }


        /// <summary>
        /// The sixteen segments from BaseToFeature through Base are declared in the same order in
        /// which GetPathGeometry renders them into the main needle outline.
        /// </summary>
        public MorphSegment BaseToFeature {get;set;}

        public MorphSegment BaseFeature {get;set;}

        public MorphSegment FeatureToCap {get;set;}

        public MorphSegment Cap {get;set;}

        public MorphSegment CapToFeature {get;set;}

        public MorphSegment PointFeature {get;set;}

        public MorphSegment FeatureToPoint {get;set;}

        public MorphSegment Point {get;set;}

        public MorphSegment PointToFeatureUnderside {get;set;}

        public MorphSegment PointFeatureUnderside {get;set;}

        public MorphSegment FeatureToCapUnderside {get;set;}

        public MorphSegment CapUnderside {get;set;}

        public MorphSegment CapToFeatureUnderside {get;set;}

        public MorphSegment BaseFeatureUnderside {get;set;}

        public MorphSegment FeatureToBaseUnderside {get;set;}

        public MorphSegment Base {get;set;}

        /// <summary>
        /// Cutout and CutoutUnderside together form a second figure inside the needle geometry, and
        /// it is drawn only when either holds points.
        /// </summary>
        public MorphSegment Cutout {get;set;}

        public MorphSegment CutoutUnderside {get;set;}

        /// <summary>
        /// The eight Circle segments are used only by GetUnderlayPathGeometry and
        /// GetOverlayPathGeometry, in pairs of a top part and an underside part.
        /// </summary>
        public MorphSegment CircleOverlay {get;set;}

        public MorphSegment CircleOverlayUnderside {get;set;}

        public MorphSegment CircleUnderlay {get;set;}

        public MorphSegment CircleUnderlayUnderside {get;set;}

        public MorphSegment CircleOverlayCutout {get;set;}

        public MorphSegment CircleOverlayCutoutUnderside {get;set;}

        public MorphSegment CircleUnderlayCutout {get;set;}

        public MorphSegment CircleUnderlayCutoutUnderside {get;set;}

        /// <summary>
        /// Blends in place, so this frame is the output and previous and next are only read. Each
        /// number is previous + (next - previous) * p: NeedleAngle 0.5 to 1.5 at p = 0.25 gives 0.5
        /// + 1.0 * 0.25 = 0.75. p = 0 reproduces previous and p = 1 reproduces next. Nothing clamps
        /// p, so values outside 0 to 1 extrapolate the numeric members. Each line reads only its
        /// own member, so passing this frame as previous or next still blends each number
        /// correctly.
        /// </summary>
        public void Interpolate(double p, RadialGaugeNeedleFrame previous, RadialGaugeNeedleFrame next)
        {
            this.NeedleStartExtent = previous.NeedleStartExtent + (next.NeedleStartExtent - previous.NeedleStartExtent) * p;
            this.NeedleEndExtent = previous.NeedleEndExtent + (next.NeedleEndExtent - previous.NeedleEndExtent) * p;
            this.NeedleWidth = previous.NeedleWidth + (next.NeedleWidth - previous.NeedleWidth) * p;
            this.NeedleAngle = previous.NeedleAngle + (next.NeedleAngle - previous.NeedleAngle) * p;
            // Brushes are blended by BrushUtil in RGB mode with the same p, rather than by the
            // arithmetic used for the numbers.
            this.NeedleBrush = Synetors.BrushUtil.GetInterpolation(previous.NeedleBrush, p, next.NeedleBrush, Synetors.InterpolationMode.RGB);
            this.NeedleOutline = Synetors.BrushUtil.GetInterpolation(previous.NeedleOutline, p, next.NeedleOutline, Synetors.InterpolationMode.RGB);
            this.NeedleStrokeThickness = previous.NeedleStrokeThickness + (next.NeedleStrokeThickness - previous.NeedleStrokeThickness) * p;
            this.CapStrokeThickness = previous.CapStrokeThickness + (next.CapStrokeThickness - previous.CapStrokeThickness) * p;
            this.CapBrush = Synetors.BrushUtil.GetInterpolation(previous.CapBrush, p, next.CapBrush, Synetors.InterpolationMode.RGB);
            this.CapOutline = Synetors.BrushUtil.GetInterpolation(previous.CapOutline, p, next.CapOutline, Synetors.InterpolationMode.RGB);
            
            // Each segment blends with its counterpart of the same name in both frames, so
            // previous and next need all twenty-six segments allocated, as the constructor
            // ensures.
            this.BaseToFeature.InterpolateSegment(p, previous.BaseToFeature, next.BaseToFeature);

            this.BaseFeature.InterpolateSegment(p, previous.BaseFeature, next.BaseFeature);

            this.FeatureToCap.InterpolateSegment(p, previous.FeatureToCap, next.FeatureToCap);

            this.Cap.InterpolateSegment(p, previous.Cap, next.Cap);

            this.CapToFeature.InterpolateSegment(p, previous.CapToFeature, next.CapToFeature);

            this.PointFeature.InterpolateSegment(p, previous.PointFeature, next.PointFeature);

            this.FeatureToPoint.InterpolateSegment(p, previous.FeatureToPoint, next.FeatureToPoint);

            this.Point.InterpolateSegment(p, previous.Point, next.Point);

            this.PointToFeatureUnderside.InterpolateSegment(p, previous.PointToFeatureUnderside, next.PointToFeatureUnderside);

            this.PointFeatureUnderside.InterpolateSegment(p, previous.PointFeatureUnderside, next.PointFeatureUnderside);

            this.FeatureToCapUnderside.InterpolateSegment(p, previous.FeatureToCapUnderside, next.FeatureToCapUnderside);

            this.CapUnderside.InterpolateSegment(p, previous.CapUnderside, next.CapUnderside);

            this.CapToFeatureUnderside.InterpolateSegment(p, previous.CapToFeatureUnderside, next.CapToFeatureUnderside);

            this.BaseFeatureUnderside.InterpolateSegment(p, previous.BaseFeatureUnderside, next.BaseFeatureUnderside);

            this.FeatureToBaseUnderside.InterpolateSegment(p, previous.FeatureToBaseUnderside, next.FeatureToBaseUnderside);

            this.Base.InterpolateSegment(p, previous.Base, next.Base);

            this.Cutout.InterpolateSegment(p, previous.Cutout, next.Cutout);

            this.CutoutUnderside.InterpolateSegment(p, previous.CutoutUnderside, next.CutoutUnderside);

            this.CircleOverlay.InterpolateSegment(p, previous.CircleOverlay, next.CircleOverlay);

            this.CircleOverlayUnderside.InterpolateSegment(p, previous.CircleOverlayUnderside, next.CircleOverlayUnderside);

            this.CircleUnderlay.InterpolateSegment(p, previous.CircleUnderlay, next.CircleUnderlay);

            this.CircleUnderlayUnderside.InterpolateSegment(p, previous.CircleUnderlayUnderside, next.CircleUnderlayUnderside);

            this.CircleOverlayCutout.InterpolateSegment(p, previous.CircleOverlayCutout, next.CircleOverlayCutout);

            this.CircleOverlayCutoutUnderside.InterpolateSegment(p, previous.CircleOverlayCutoutUnderside, next.CircleOverlayCutoutUnderside);

            this.CircleUnderlayCutout.InterpolateSegment(p, previous.CircleUnderlayCutout, next.CircleUnderlayCutout);

            this.CircleUnderlayCutoutUnderside.InterpolateSegment(p, previous.CircleUnderlayCutoutUnderside, next.CircleUnderlayCutoutUnderside);
        }

        /// <summary>
        /// Builds the main needle shape as one closed figure from the sixteen outline segments. A
        /// second closed figure is added for the cutout only when it has points. radius, centerX
        /// and centerY pass unchanged to every RenderSegment call.
        /// </summary>
        internal System.Windows.Media.PathGeometry GetPathGeometry(double radius, double centerX, double centerY)
        {
            System.Windows.Media.PathGeometry geometry = new System.Windows.Media.PathGeometry();

            System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
            // The starting point is (NaN, NaN). Each RenderSegment call receives the point the
            // previous call returned and returns its own, so the segments join end to end in call
            // order.
            System.Windows.Point point = new System.Windows.Point(double.NaN, double.NaN);

            point = this.BaseToFeature.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.BaseFeature.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.FeatureToCap.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.Cap.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.CapToFeature.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.PointFeature.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.FeatureToPoint.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.Point.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.PointToFeatureUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.PointFeatureUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.FeatureToCapUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.CapUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.CapToFeatureUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.BaseFeatureUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.FeatureToBaseUnderside.RenderSegment(point, figure, radius, centerX, centerY);
            point = this.Base.RenderSegment(point, figure, radius, centerX, centerY);

            // Closing the figure joins the point left by Base back to the figure's start.
            figure.IsClosed = true;
            geometry.Figures.Add(figure);

            // The cutout figure is built separately so that it forms its own closed contour within
            // the same PathGeometry.
            System.Windows.Media.PathFigure figure2 = new System.Windows.Media.PathFigure();

            // When both cutout segments are empty, no second figure is added, so the geometry then
            // holds only the outline. The point left by Base is passed on into the cutout chain.
            if(this.Cutout.SegmentPoints.Count > 0 || this.CutoutUnderside.SegmentPoints.Count > 0)
            {
            point = this.Cutout.RenderSegment(point, figure2, radius, centerX, centerY);
            point = this.CutoutUnderside.RenderSegment(point, figure2, radius, centerX, centerY);

            figure2.IsClosed = true;
            geometry.Figures.Add(figure2);
            }

            return geometry;

        }

        /// <summary>
        /// Returns zero, one or two figures. The underlay circle pair forms the first figure and
        /// the underlay cutout pair forms the second. Each figure is skipped when both of its
        /// segments have no points.
        /// </summary>
        internal System.Windows.Media.PathGeometry GetUnderlayPathGeometry(double radius, double centerX, double centerY)
        {
            System.Windows.Media.PathGeometry Geometry = new System.Windows.Media.PathGeometry();

            System.Windows.Media.PathFigure Figure = new System.Windows.Media.PathFigure();
            System.Windows.Point point = new System.Windows.Point(double.NaN, double.NaN);

            // The underside segment is rendered right after its top counterpart, so the pair
            // traces one closed contour.
            if(this.CircleUnderlay.SegmentPoints.Count > 0 || this.CircleUnderlayUnderside.SegmentPoints.Count > 0)
            {
            point = this.CircleUnderlay.RenderSegment(point, Figure, radius, centerX, centerY);
            point = this.CircleUnderlayUnderside.RenderSegment(point, Figure, radius, centerX, centerY);

            Figure.IsClosed = true;
            Geometry.Figures.Add(Figure);
            }

            System.Windows.Media.PathFigure Figure2 = new System.Windows.Media.PathFigure();

            // The point carried in here is whatever the underlay circle chain returned, or the
            // initial NaN point if that chain was skipped.
            if( this.CircleUnderlayCutout.SegmentPoints.Count > 0 || this.CircleUnderlayCutoutUnderside.SegmentPoints.Count > 0)
            {
            point = this.CircleUnderlayCutout.RenderSegment(point, Figure2, radius, centerX, centerY);
            point = this.CircleUnderlayCutoutUnderside.RenderSegment(point, Figure2, radius, centerX, centerY);

            Figure2.IsClosed = true;
            Geometry.Figures.Add(Figure2);
            }

            return Geometry;


        }

        /// <summary>
        /// Uses the same two-figure pattern as GetUnderlayPathGeometry, applied to the four overlay
        /// circle segments.
        /// </summary>
        internal System.Windows.Media.PathGeometry GetOverlayPathGeometry(double radius, double centerX, double centerY)
        {
            System.Windows.Media.PathGeometry Geometry = new System.Windows.Media.PathGeometry();

            System.Windows.Media.PathFigure Figure = new System.Windows.Media.PathFigure();
            System.Windows.Point point = new System.Windows.Point(double.NaN, double.NaN);

            if(this.CircleOverlay.SegmentPoints.Count > 0 || this.CircleOverlayUnderside.SegmentPoints.Count > 0)
            {
            point = this.CircleOverlay.RenderSegment(point, Figure, radius, centerX, centerY);
            point = this.CircleOverlayUnderside.RenderSegment(point, Figure, radius, centerX, centerY);

            Figure.IsClosed = true;
            Geometry.Figures.Add(Figure);
            }

            System.Windows.Media.PathFigure Figure2 = new System.Windows.Media.PathFigure();

            // As with the underlay, the overlay cutout gets its own closed figure only when one of
            // its two segments has points.
            if( this.CircleOverlayCutout.SegmentPoints.Count > 0 || this.CircleOverlayCutoutUnderside.SegmentPoints.Count > 0)
            {
            point = this.CircleOverlayCutout.RenderSegment(point, Figure2, radius, centerX, centerY);
            point = this.CircleOverlayCutoutUnderside.RenderSegment(point, Figure2, radius, centerX, centerY);

            Figure2.IsClosed = true;
            Geometry.Figures.Add(Figure2);
            }
            return Geometry;

        }
    }
}
