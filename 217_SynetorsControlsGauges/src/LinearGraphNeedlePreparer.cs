/*
 * Builds the outline of a needle frame from the Parameters property, which must be set before
 * PrepareNeedle. The steps run in order: reset all ten segments of the frame, resolve NaN
 * parameters into defaults and shape-specific values, and record the extents and width on the
 * frame. It then lays out eight points around the needle and gives each of seven segments the two
 * consecutive points that bound it.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Gauges
{
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class LinearGraphNeedlePreparer
	{
		public LinearGraphNeedleParameters Parameters
		{
			get;
			set;
		}

		public void PrepareNeedle(LinearGraphNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame);
		}

		private void PrepareNeedleHelper(LinearGraphNeedleFrame frame)
		{
			// Every segment is reset before new points are appended, including Cutout and
			// CutoutUnderside, which this preparer adds no points to.
			this.ResetFrame(frame);
			LinearGraphNeedleParameters parameters = this.GetNeedleParameters();

			// NeedleStartExtent/Height and NeedleEndExtent/Height are assigned extents
			frame.NeedleStartExtent = parameters.OuterExtent;
			frame.NeedleEndExtent = parameters.InnerExtent;
			// NeedleWidth starts at 0 and becomes the larger of the two base widths, skipping any
			// that are NaN; outer 6 and inner 3 give 6.
			frame.NeedleWidth = 0;

			if (!Double.IsNaN(parameters.OuterBaseWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parameters.OuterBaseWidth);
			}

			if (!Double.IsNaN(parameters.InnerBaseWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parameters.InnerBaseWidth);
			}

			// Seven segments share eight points: segment i runs from point i to point i + 1.
			// FeatureUnderside therefore ends at point 7, and the closed figure joins that back to
			// point 0.
			int segmentLength = 7;
			MorphSegment[] segments = new MorphSegment[segmentLength];
			Point[] segmentPoints = new Point[segmentLength + 1];

			this.PrepareSegmentsAndPoints(frame, segments, segmentPoints, parameters);

			for (int i = 0; i < segmentLength; i++)
			{
				List<Point> seg = segments[i].SegmentPoints;
				seg.Add(segmentPoints[i]);
				seg.Add(segmentPoints[i + 1]);
			}
		}

		/// <summary>
		/// Points are in needle-local units: one coordinate is an extent fraction along the
		/// needle's length, and the other is a width offset whose sign picks the side. The path
		/// crosses the outer base from -width to +width, runs along the positive side to the inner
		/// base, crosses it, and returns along the negative side.
		/// </summary>
		private void PrepareSegmentsAndPoints(LinearGraphNeedleFrame frame, MorphSegment[] segments, Point[] segmentPoints, LinearGraphNeedleParameters p)
		{
			double innerExtent = p.InnerExtent;
			double outerExtent = p.OuterExtent;
			double innerPointExtent = p.InnerPointExtent;
			double outerPointExtent = p.OuterPointExtent;
			// Vertical puts width on x and extent on y, and flips each extent to 1 - extent, so an
			// OuterExtent of 0.85 lands at 0.15.
			if (p.ScaleOrientation == LinearScaleOrientation.Vertical)
			{
				// in the vertical context, the width is the axis of length value measurement.
				innerExtent = 1 - innerExtent;
				outerExtent = 1 - outerExtent;
				innerPointExtent = 1 - innerPointExtent;
				outerPointExtent = 1 - outerPointExtent;

				segments[0] = frame.OuterBase;
				segments[1] = frame.OuterPoint;
				segments[2] = frame.Feature;
				segments[3] = frame.InnerPoint;
				segments[4] = frame.InnerBase;
				segments[5] = frame.InnerPointUnderside;
				segments[6] = frame.FeatureUnderside;

				segmentPoints[0] = new Point(-1.0 * p.OuterBaseWidth, outerExtent);
				segmentPoints[1] = new Point(p.OuterBaseWidth, outerExtent);
				segmentPoints[2] = new Point(p.OuterPointWidth, outerPointExtent);
				segmentPoints[3] = new Point(p.InnerPointWidth, innerPointExtent);
				segmentPoints[4] = new Point(p.InnerBaseWidth, innerExtent);
				segmentPoints[5] = new Point(-1.0 * p.InnerBaseWidth, innerExtent);
				segmentPoints[6] = new Point(-1.0 * p.InnerPointWidth, innerPointExtent);
				segmentPoints[7] = new Point(-1.0 * p.OuterPointWidth, outerPointExtent);
			}
			else
			{
				// in the horizontal context the height is the axis of length value measurement.
				segments[0] = frame.OuterBase;
				segments[1] = frame.OuterPoint;
				segments[2] = frame.Feature;
				segments[3] = frame.InnerPoint;
				segments[4] = frame.InnerBase;
				segments[5] = frame.InnerPointUnderside;
				segments[6] = frame.FeatureUnderside;

				// Horizontal swaps the axes: the unflipped extent goes on x and the width on y.
				segmentPoints[0] = new Point(outerExtent, -1.0 * p.OuterBaseWidth);
				segmentPoints[1] = new Point(outerExtent, p.OuterBaseWidth);
				segmentPoints[2] = new Point(outerPointExtent, p.OuterPointWidth);
				segmentPoints[3] = new Point(innerPointExtent, p.InnerPointWidth);
				segmentPoints[4] = new Point(innerExtent, p.InnerBaseWidth);
				segmentPoints[5] = new Point(innerExtent, -1.0 * p.InnerBaseWidth);
				segmentPoints[6] = new Point(innerPointExtent, -1.0 * p.InnerPointWidth);
				segmentPoints[7] = new Point(outerPointExtent, -1.0 * p.OuterPointWidth);
			}
		}

		/// <summary>
		/// Fills each NaN field of Parameters with a default, then reshapes the widths and point
		/// extents by NeedleShape, assigns the results to p and returns it. With every field NaN, a
		/// Needle shape and DefaultWidth 4, the result is extents 0.25 and 0.85, an inner point
		/// extent of 0.45, an inner base width of 0 and all other widths 4, so the needle tapers to
		/// a point at the inner end.
		/// </summary>
		private LinearGraphNeedleParameters GetNeedleParameters()
		{
			LinearGraphNeedleParameters p = this.Parameters;

			// private default constants
			double defaultOuterExtent = 0.85;
			double defaultInnerExtent = 0.25;
			double defaultInnerPointOffset = 0.45;
			double width = p.DefaultWidth;
			double defaultInnerBaseMultiplier = 0.5;

			// inherited parameters
			double startValueExtent = p.InnerExtent;
			double endValueExtent = p.OuterExtent;
			double initialPointExtent = p.InnerPointExtent;
			double endPointExtent = p.OuterPointExtent;
			double initialBaseWidth = p.InnerBaseWidth;
			double endBaseWidth = p.OuterBaseWidth;
			double initialPointWidth = p.InnerPointWidth;
			double endPointWidth = p.OuterPointWidth;

			// Default height values. Outer height is the same unless it's a needle
			// General rule is that if you specify the extent or width, you get a perfect rect,
			// unless you specify a point, in which case that point overrides and gives you a needle shape.
			if (Double.IsNaN(startValueExtent))
			{
				startValueExtent = defaultInnerExtent;
			}

			if (Double.IsNaN(endValueExtent))
			{
				endValueExtent = defaultOuterExtent;
			}

			if (Double.IsNaN(initialPointExtent))
			{
				// Only Needle gets its own inner point offset; other shapes start with the inner
				// point at the default inner extent.
				if (p.NeedleShape == LinearGraphNeedleShape.Needle)
				{
					initialPointExtent = defaultInnerPointOffset;
				}
				else
				{
					initialPointExtent = defaultInnerExtent;
				}
			}

			if (Double.IsNaN(endPointExtent))
			{
				endPointExtent = defaultOuterExtent;
			}

			// Default width values.
			if (Double.IsNaN(endBaseWidth))
			{
				endBaseWidth = width;
			}

			if (Double.IsNaN(initialBaseWidth))
			{
				// Trapezoid defaults its inner base to half the outer base, so 4 gives 2.
				if (p.NeedleShape == LinearGraphNeedleShape.Trapezoid)
				{
					initialBaseWidth = endBaseWidth * defaultInnerBaseMultiplier;
				}
				else
				{
					initialBaseWidth = width;
				}
			}

			if (Double.IsNaN(initialPointWidth))
			{
				initialPointWidth = width;
			}

			if (Double.IsNaN(endPointWidth))
			{
				endPointWidth = width;
			}

			// Shape specific overrides
			switch (p.NeedleShape)
			{
				case LinearGraphNeedleShape.Rectangle:
				case LinearGraphNeedleShape.Triangle:
				case LinearGraphNeedleShape.Trapezoid:
					endPointExtent = endValueExtent;
					initialPointExtent = startValueExtent;
					break;
			}

			if (p.NeedleShape == LinearGraphNeedleShape.Needle)
			{
				initialBaseWidth = 0;
				initialPointWidth = endBaseWidth;
				endPointWidth = endBaseWidth;
				endPointExtent = endValueExtent;
			}

			// Triangle narrows its inner end to zero and keeps the outer point as wide as the
			// outer base.
			if (p.NeedleShape == LinearGraphNeedleShape.Triangle)
			{
				initialBaseWidth = 0;
				initialPointWidth = 0;
				endPointWidth = endBaseWidth;
			}

			if (p.NeedleShape == LinearGraphNeedleShape.Trapezoid)
			{
				initialPointWidth = initialBaseWidth;
				endPointWidth = endBaseWidth;
			}

			// Rectangle widens every width to the larger base width, so inner 2 and outer 5 give 5
			// everywhere.
			if (p.NeedleShape == LinearGraphNeedleShape.Rectangle)
			{
				double c = Math.Max(initialBaseWidth, endBaseWidth);
				initialBaseWidth = c;
				endBaseWidth = c;
				initialPointWidth = c;
				endPointWidth = c;
			}

			p.InnerExtent = startValueExtent;
			p.OuterExtent = endValueExtent;
			p.InnerPointExtent = initialPointExtent;
			p.OuterPointExtent = endPointExtent;
			p.InnerBaseWidth = initialBaseWidth;
			p.OuterBaseWidth = endBaseWidth;
			p.InnerPointWidth = initialPointWidth;
			p.OuterPointWidth = endPointWidth;

			return p;
		}

		private void ResetFrame(LinearGraphNeedleFrame frame)
		{
			frame.InnerBase.Reset();
			frame.InnerPoint.Reset();
			frame.Feature.Reset();
			frame.OuterPoint.Reset();
			frame.OuterBase.Reset();
			frame.OuterPointUnderside.Reset();
			frame.FeatureUnderside.Reset();
			frame.InnerPointUnderside.Reset();
			frame.Cutout.Reset();
			frame.CutoutUnderside.Reset();
		}
	}
}
