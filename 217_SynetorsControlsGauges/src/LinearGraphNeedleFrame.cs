/*
 * Describes a needle as placement and paint values plus ten MorphSegment pieces of outline.
 * Interpolate builds a new frame whose scalars, brushes and segments are each blended from two
 * frames at fraction p. GetPathGeometry renders seven of the pieces in a fixed order into one
 * closed figure, handing each RenderSegment call the point returned by the one before. It adds a
 * second closed figure from Cutout and CutoutUnderside only when either of them holds points.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class LinearGraphNeedleFrame
	{
		/// <summary>
		/// All ten segments exist from construction, which Interpolate, GetPathGeometry and
		/// LinearGraphNeedlePreparer rely on, since they call into them without null checks.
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

		public double NeedleStartExtent
		{
			get;
			set;
		}

		public double NeedleEndExtent
		{
			get;
			set;
		}

		public double NeedleWidth
		{
			get;
			set;
		}

		public double NeedleValue
		{
			get;
			set;
		}

		public double NeedleAngle
		{
			get;
			set;
		}

		public System.Windows.Media.Brush NeedleBrush
		{
			get;
			set;
		}

		public System.Windows.Media.Brush NeedleOutline
		{
			get;
			set;
		}

		public double NeedleStrokeThickness
		{
			get;
			set;
		}

		public MorphSegment InnerBase
		{
			get;
			set;
		}

		public MorphSegment InnerPoint
		{
			get;
			set;
		}

		public MorphSegment Feature
		{
			get;
			set;
		}

		public MorphSegment OuterPoint
		{
			get;
			set;
		}

		public MorphSegment OuterBase
		{
			get;
			set;
		}

		public MorphSegment OuterPointUnderside
		{
			get;
			set;
		}

		public MorphSegment FeatureUnderside
		{
			get;
			set;
		}

		public MorphSegment InnerPointUnderside
		{
			get;
			set;
		}

		public MorphSegment Cutout
		{
			get;
			set;
		}

		public MorphSegment CutoutUnderside
		{
			get;
			set;
		}

		/// <summary>
		/// Numeric fields follow min + (max - min) * p, so NeedleAngle 10 to 30 at p = 0.5 gives
		/// 20, and brushes blend in RGB mode. The returned frame is new, and each of its segments,
		/// made by its constructor, is then set from the matching min and max pair through
		/// InterpolateSegment.
		/// </summary>
		public static LinearGraphNeedleFrame Interpolate(double p, double q, LinearGraphNeedleFrame min, LinearGraphNeedleFrame max)
		{
			LinearGraphNeedleFrame result = new LinearGraphNeedleFrame()
			{
				NeedleStartExtent = min.NeedleStartExtent + (max.NeedleStartExtent - min.NeedleStartExtent) * p,
				NeedleEndExtent = min.NeedleEndExtent + (max.NeedleEndExtent - min.NeedleEndExtent) * p,
				NeedleWidth = min.NeedleWidth + (max.NeedleWidth - min.NeedleWidth) * p,
				NeedleAngle = min.NeedleAngle + (max.NeedleAngle - min.NeedleAngle) * p,
				NeedleValue = min.NeedleValue + (max.NeedleValue - min.NeedleValue) * p,
				NeedleBrush = min.NeedleBrush.GetInterpolation(p, max.NeedleBrush, Synetors.InterpolationMode.RGB),
				NeedleOutline = min.NeedleOutline.GetInterpolation(p, max.NeedleOutline, Synetors.InterpolationMode.RGB),
				NeedleStrokeThickness = min.NeedleStrokeThickness + (max.NeedleStrokeThickness - min.NeedleStrokeThickness) * p
			};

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
		/// lastPoint starts as NaN before the first segment, and each call gets the point the
		/// previous call returned, so the call order fixes how the outline is traced.
		/// </summary>
		internal System.Windows.Media.PathGeometry GetPathGeometry(double width, double centerX, double centerY)
		{
			System.Windows.Media.PathGeometry result = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
			System.Windows.Point lastPoint = new System.Windows.Point(double.NaN, double.NaN);

			// The order is outer base, outer point, feature, inner point, inner base, then the two
			// undersides. It matches segments 0 to 6 as LinearGraphNeedlePreparer fills them, so
			// consecutive segments share end points.
			lastPoint = this.OuterBase.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.OuterPoint.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.Feature.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.InnerPoint.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.InnerBase.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.InnerPointUnderside.RenderSegment(lastPoint, figure, width, centerX, centerY);
			lastPoint = this.FeatureUnderside.RenderSegment(lastPoint, figure, width, centerX, centerY);

			figure.IsClosed = true;
			result.Figures.Add(figure);

			// The cutout is a separate figure in the same geometry and starts from the point where
			// the main outline ended. When both cutout segments are empty, the result has only one
			// figure.
			System.Windows.Media.PathFigure cutoutFigure = new System.Windows.Media.PathFigure();
			if (this.Cutout.SegmentPoints.Count > 0 || this.CutoutUnderside.SegmentPoints.Count > 0)
			{
				lastPoint = this.Cutout.RenderSegment(lastPoint, cutoutFigure, width, centerX, centerY);
				lastPoint = this.CutoutUnderside.RenderSegment(lastPoint, cutoutFigure, width, centerX, centerY);

				cutoutFigure.IsClosed = true;
				result.Figures.Add(cutoutFigure);
			}

			return result;
		}
	}
}
