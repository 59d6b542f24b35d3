/*
 * Holds the animatable shape and style of a linear graph needle: scalar extents, width, angle,
 * value, brushes and ten MorphSegment pieces. Interpolate builds a fresh frame from two keyframes
 * by blending each scalar linearly and handing each segment pair to
 * MorphSegment.InterpolateSegment. GetPathGeometry then passes the segments through RenderSegment
 * in a fixed order, carrying the returned point from one piece to the next. The result is an
 * outline figure plus an optional cutout figure.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.ComponentModel;

namespace Synetors.Controls.Gauges
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class LinearGraphNeedleFrame
	{
		/// <summary>
		/// Every segment exists from construction, so Interpolate and GetPathGeometry call into
		/// them without null checks.
		/// </summary>
		public LinearGraphNeedleFrame()
		{
			this.InnerBase = new MorphSegment();
			this.InnerPoint = new MorphSegment();
			this.Feature = new MorphSegment();
			this.OuterPoint = new MorphSegment();
			this.OuterBase = new MorphSegment();
			this.OuterPointUnderside = new MorphSegment();
			this.FeatureUnderside = new MorphSegment();
			this.InnerPointUnderside = new MorphSegment();
			this.Cutout = new MorphSegment();
			this.CutoutUnderside = new MorphSegment();
		}

		
		public double NeedleStartExtent { get; set; }

		
		public double NeedleEndExtent { get; set; }

		public double NeedleWidth { get; set; }

		public double NeedleValue { get; set; }

		public double NeedleAngle { get; set; }

		
		public Brush NeedleBrush { get; set; }

		
		public Brush NeedleOutline { get; set; }


		public double NeedleStrokeThickness { get; set; }

		public MorphSegment InnerBase { get; set; }

		public MorphSegment InnerPoint { get; set; }

		public MorphSegment Feature { get; set; }

		public MorphSegment OuterPoint { get; set; }

		public MorphSegment OuterBase { get; set; }

		public MorphSegment OuterPointUnderside { get; set; }

		public MorphSegment FeatureUnderside { get; set; }

		public MorphSegment InnerPointUnderside { get; set; }

		public MorphSegment Cutout { get; set; }

		public MorphSegment CutoutUnderside { get; set; }

		/// <summary>
		/// Returns the linear interpolation of the two provided LinearGraphNeedleFrame objects.
		/// </summary>
		/// <param name="p">The interpolation factor:
		/// 0 = min, 1 = max.</param>
		/// <param name="q">The reverse interpolation factor, equal to 1 - p:
		/// 0 = max, 1 = min.</param>
		/// <param name="min">The first input.</param>
		/// <param name="max">The second input.</param>
		public static LinearGraphNeedleFrame Interpolate(double p, double q, LinearGraphNeedleFrame min, LinearGraphNeedleFrame max)
		{
			// A new frame is built instead of overwriting either input. Its constructor supplies
			// the ten segments that the calls below fill in.
			LinearGraphNeedleFrame result = new LinearGraphNeedleFrame();
			// Each scalar is min + (max − min) × p. For example, NeedleWidth 4 and 10 at p 0.5
			// gives 7.
			result.NeedleStartExtent = min.NeedleStartExtent + (max.NeedleStartExtent - min.NeedleStartExtent) * p;
			result.NeedleEndExtent = min.NeedleEndExtent + (max.NeedleEndExtent - min.NeedleEndExtent) * p;
			result.NeedleWidth = min.NeedleWidth + (max.NeedleWidth - min.NeedleWidth) * p;
			result.NeedleAngle = min.NeedleAngle + (max.NeedleAngle - min.NeedleAngle) * p;
			result.NeedleValue = min.NeedleValue + (max.NeedleValue - min.NeedleValue) * p;

			result.NeedleBrush = BrushUtil.GetInterpolation(min.NeedleBrush, p, max.NeedleBrush);
			result.NeedleOutline = BrushUtil.GetInterpolation(min.NeedleOutline, p, max.NeedleOutline);
			result.NeedleStrokeThickness = min.NeedleStrokeThickness + (max.NeedleStrokeThickness - min.NeedleStrokeThickness) * p;
			
			// Segments are blended into the result's own MorphSegment instances, pairing min and
			// max pieces by name.
			result.InnerBase.InterpolateSegment(p, min.InnerBase, max.InnerBase);
			result.InnerPoint.InterpolateSegment(p, min.InnerPoint, max.InnerPoint);
			result.Feature.InterpolateSegment(p, min.Feature, max.Feature);
			result.OuterPoint.InterpolateSegment(p, min.OuterPoint, max.OuterPoint);
			result.OuterBase.InterpolateSegment(p, min.OuterBase, max.OuterBase);
			result.OuterPointUnderside.InterpolateSegment(p, min.OuterPointUnderside, max.OuterPointUnderside);
			result.FeatureUnderside.InterpolateSegment(p, min.FeatureUnderside, max.FeatureUnderside);
			result.InnerPointUnderside.InterpolateSegment(p, min.InnerPointUnderside, max.InnerPointUnderside);
			result.Cutout.InterpolateSegment(p, min.Cutout, max.Cutout);
			result.CutoutUnderside.InterpolateSegment(p, min.CutoutUnderside, max.CutoutUnderside);
			
			return result;
		}

			
		/// <summary>
		/// Draws the needle outline in a fixed order. An optional cutout follows as a second figure.
		/// </summary>
		internal PathGeometry GetPathGeometry(double width, double centerX, double centerY)
		{
			PathGeometry result = new PathGeometry();

			PathFigure figure = new PathFigure();

			// Both coordinates start as NaN, before any segment has rendered. Each RenderSegment
			// call receives the point returned by the previous call and returns a new one, so the
			// call order below defines the outline.
			Point lastPoint = new Point(double.NaN, double.NaN);

			#region Morph needle
			// The first run goes outer base, outer point, feature, inner point, inner base. The
			// underside pieces then come back in reverse, inner point to outer point, and IsClosed
			// joins the last point to the start.
			lastPoint = this.OuterBase.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.OuterPoint.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.Feature.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.InnerPoint.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.InnerBase.RenderSegment(lastPoint, figure, width, centerX, centerY);

			lastPoint = this.InnerPointUnderside.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.FeatureUnderside.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.OuterPointUnderside.RenderSegment(lastPoint, figure, width, centerX, centerY);

			figure.IsClosed = true;
			result.Figures.Add(figure);
			#endregion //Morph needle

			#region Morph cutout
            

            // The cutout is a second figure in the same geometry, and it starts from the point the
            // outline left in lastPoint. Under PathGeometry's default EvenOdd fill rule, a figure
            // lying inside the outline renders as a hole.
            PathFigure cutoutFigure = new PathFigure();

			// When both cutout segments have no points, no empty figure is added.
			if (this.Cutout.SegmentPoints.Count > 0 ||
				this.CutoutUnderside.SegmentPoints.Count > 0)
			{
				lastPoint = this.Cutout.RenderSegment(lastPoint, cutoutFigure, width, centerX, centerY);
				lastPoint = this.CutoutUnderside.RenderSegment(lastPoint, cutoutFigure, width, centerX, centerY);
				cutoutFigure.IsClosed = true;
				result.Figures.Add(cutoutFigure);
			}
			#endregion //Morph cutout
			
			return result;

        }
	}
}
