/*
 * Turns a RadialGaugeNeedleParameters set into the point lists of a RadialGaugeNeedleFrame.
 * PrepareNeedle copies brushes and strokes, then picks a needle builder by NeedleShape and
 * afterwards a pivot circle builder by CapShape. Every shape except None goes through
 * PrepareNeedleHelper, which traces the needle outline as a chain of segments running along the
 * upper edge from base to tip and back along the mirrored underside. Geometry is read from
 * GetNeedleParameters, which returns a fresh clone with defaults filled in and widths halved, so
 * the helpers can change it without touching Parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Class that is used to prepare the data transfer type of the needle painter.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class RadialGaugeNeedlePreparer
	{
		/// <summary>
		/// The needle parameters used for preparing the needle data.
		/// </summary>
		public RadialGaugeNeedleParameters Parameters { get; set; }

		/// <summary>
		/// Prepares the needle data on the frame fed in.
		/// </summary>
		/// <param name="frame">The frame to fill with the needle data.</param>
		public void PrepareNeedle(RadialGaugeNeedleFrame frame)
		{
			// Brushes and stroke thicknesses come straight from Parameters, while all geometry is
			// read later through GetNeedleParameters, which fills NaN values with shape defaults.
			RadialGaugeNeedleParameters p = this.Parameters;

			frame.NeedleBrush = p.NeedleBrush;
			frame.NeedleOutline = p.NeedleOutline;
			frame.CapBrush = p.CapFill;
			frame.CapOutline = p.CapOutline;

			frame.NeedleStrokeThickness = p.NeedleStrokeThickness;
			frame.CapStrokeThickness = p.CapStrokeThickness;

			// Each needle builder starts with ResetFrame, which also clears the pivot circle
			// segments, so this switch has to run before the cap switch below or the circles would
			// be wiped.
			switch (p.NeedleShape)
			{
				case RadialGaugeNeedleShape.None:
					this.PrepareNoneNeedle(frame);
					break;
				case RadialGaugeNeedleShape.Rectangle:
					this.PrepareRectangleNeedle(frame);
					break;
				case RadialGaugeNeedleShape.Triangle:
					this.PrepareTriangleNeedle(frame);
					break;
				case RadialGaugeNeedleShape.Trapezoid:
					this.PrepareTrapezoidNeedle(frame);
					break;
				case RadialGaugeNeedleShape.RectangleWithBulb:
					this.PrepareRectangleWithBulbNeedle(frame);
					break;
				case RadialGaugeNeedleShape.Needle:
					this.PrepareNeedleNeedle(frame);
					break;
				case RadialGaugeNeedleShape.NeedleWithBulb:
					this.PrepareNeedleWithBulbNeedle(frame);
					break;
				case RadialGaugeNeedleShape.TrapezoidWithBulb:
					this.PrepareTrapezoidWithbulbNeedle(frame);
					break;
				case RadialGaugeNeedleShape.TriangleWithBulb:
					this.PrepareTriangleWithBulbNeedle(frame);
					break;
			}

			// Circle and CircleWithHole are not listed here; PrepareNeedleHelper folds those caps
			// into the needle outline itself.
			switch (p.CapShape)
			{
				case RadialGaugePivotShape.CircleOverlay:
					this.PrepareCircle(frame, true, false);
					break;
				case RadialGaugePivotShape.CircleUnderlay:
					this.PrepareCircle(frame, false, false);
					break;
				case RadialGaugePivotShape.CircleOverlayWithHole:
					this.PrepareCircle(frame, true, true);
					break;
				case RadialGaugePivotShape.CircleUnderlayWithHole:
					this.PrepareCircle(frame, false, true);
					break;
			}
		}

		/// <summary>
		/// Writes a standalone pivot circle of radius CapWidth centred on the origin into either
		/// the overlay or the underlay segments, split into two arcs between (+r, 0) and (-r, 0).
		/// It only appends points, so it relies on ResetFrame having cleared the segments earlier
		/// in PrepareNeedle.
		/// </summary>
		private void PrepareCircle(RadialGaugeNeedleFrame frame, bool isOverlay, bool hasCutout)
		{
			RadialGaugeNeedleParameters p = this.GetNeedleParameters();

			double width = p.CapWidth;
			double t = p.CapPos;
			double innerWidth = p.CapInnerWidth;

			MorphSegment seg = frame.CircleUnderlay;

			if (isOverlay)
				seg = frame.CircleOverlay;

			// First half of the circle: an arc from (+r, 0) to (-r, 0); the second segment below
			// returns from (-r, 0) to (+r, 0) to close it.
			List<Point> pts = seg.SegmentPoints;
			seg.IsArcPhase = true;
			seg.IsClockwise = true;
			seg.IsLargeArc = false;
			seg.ArcRadius = width;
			pts.Add(new Point(0 + width, 0));
			pts.Add(new Point(0 - width, 0));

			seg = frame.CircleUnderlayUnderside;
			if (isOverlay) seg = frame.CircleOverlayUnderside;
			pts = seg.SegmentPoints;
			seg.IsArcPhase = true;
			seg.IsClockwise = true;
			seg.IsLargeArc = true;
			seg.ArcRadius = width;
			pts.Add(new Point(0 - width, 0));
			pts.Add(new Point(0 + width, 0));

			// The hole is a second circle of radius CapInnerWidth, built the same way but with
			// IsClockwise false, so it runs in the opposite direction to the outer circle.
			if (hasCutout)
			{
				seg = frame.CircleUnderlayCutout;
				if (isOverlay) seg = frame.CircleOverlayCutout;
				pts = seg.SegmentPoints;
				seg.IsArcPhase = true;
				seg.IsClockwise = false;
				seg.IsLargeArc = false;
				seg.ArcRadius = innerWidth;
				pts.Add(new Point(0 + innerWidth, 0));
				pts.Add(new Point(0 - innerWidth, 0));

				seg = frame.CircleUnderlayCutoutUnderside;
				if (isOverlay) seg = frame.CircleOverlayCutoutUnderside;
				pts = seg.SegmentPoints;
				seg.IsArcPhase = true;
				seg.IsClockwise = false;
				seg.IsLargeArc = true;
				seg.ArcRadius = innerWidth;
				pts.Add(new Point(0 - innerWidth, 0));
				pts.Add(new Point(0 + innerWidth, 0));
			}
		}

		private void PrepareTriangleWithBulbNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, false, true, false, true);
		}

		private void PrepareTrapezoidWithbulbNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, false, false, true, true);

		}

		private void PrepareTrapezoidNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, false, false, true, false);
		}

		private void PrepareTriangleNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, false, true, false, false);
		}

		private void PrepareNeedleWithBulbNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, false, false, false, true);
		}

		/// <summary>
		/// Linear interpolation along the line through (startX, startY) and (endX, endY); t is not
		/// clamped, so points outside the span are extrapolated. Example: (0, 0.05) to (0.4, 0.03)
		/// at currX 0.2 gives t 0.5 and 0.04.
		/// </summary>
		private double GetYValue(double startX, double startY, double endX, double endY, double currX)
		{
			double t = 0;

			// A vertical line has no single value, so the start value is returned instead of
			// dividing by zero.
			if (endX == startX)
			{
				t = 0;
			}
			else
			{
				t = (currX - startX) / (endX - startX);
			}

			return startY + (endY - startY) * t;
		}

		/// <summary>
		/// Builds the sixteen outline segments, each with two points where a segment's first point
		/// repeats the previous segment's last. Points use X for position along the needle and Y
		/// for half-width above the axis; the underside repeats the upper edge with Y negated. The
		/// four flags select shape rules: rectangle, triangle, trapezoid, and whether a bulb may be
		/// drawn at the base feature.
		/// </summary>
		private void PrepareNeedleHelper(RadialGaugeNeedleFrame frame, bool isRectangle, bool isTriangle, bool isTrapezoid, bool withBulb)
		{
			// Segments are appended to, never replaced, so they must be emptied first.
			this.ResetFrame(frame);

			// A fresh clone, so the shape overrides below do not leak into Parameters or into
			// PrepareCircle's own copy.
			RadialGaugeNeedleParameters params2d = this.GetNeedleParameters();
			frame.NeedleStartExtent = params2d.MinExtent;
			frame.NeedleEndExtent = params2d.MaxExtent;

			// NeedleWidth is the largest half-width among needle, cap and both features, skipping
			// NaN; it is taken before the shape overrides below change the feature values.
			frame.NeedleWidth = 0;

			if (!double.IsNaN(params2d.MaxWidth))
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, params2d.MaxWidth);

			if (!double.IsNaN(params2d.CapWidth))
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, params2d.CapWidth);

			if (!double.IsNaN(params2d.PointFeatureWidth))
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, params2d.PointFeatureWidth);

			if (!double.IsNaN(params2d.BaseFeatureWidth))
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, params2d.BaseFeatureWidth);

			// A triangle's point feature sits at the tip with zero width, so the upper edge
			// narrows steadily to the tip.
			if (isTriangle)
			{
				params2d.PointFeatureExtent = params2d.MaxExtent;
				params2d.PointFeatureWidth = 0;
			}

			// A trapezoid keeps MaxWidth all the way to the tip instead of narrowing to zero.
			if (isTrapezoid)
			{
				params2d.PointFeatureExtent = params2d.MaxExtent;
				params2d.PointFeatureWidth = params2d.MaxWidth;
			}

			// A rectangle uses the larger of the two widths at both ends, so the edge is parallel
			// to the axis.
			if (isRectangle)
			{
				double widths = Math.Max(params2d.MinWidth, params2d.MaxWidth);
				params2d.MinWidth = widths;
				params2d.MaxWidth = widths;

				params2d.PointFeatureExtent = params2d.MaxExtent;
				params2d.PointFeatureWidth = params2d.MaxWidth;
			}

			if (double.IsNaN(params2d.PointFeatureExtent))
				params2d.PointFeatureExtent = params2d.MaxExtent;

			// Only these two cap shapes are merged into the outline here; the overlay and underlay
			// shapes are drawn separately by PrepareCircle.
			bool hasCircleCap = params2d.CapShape == RadialGaugePivotShape.Circle
					|| params2d.CapShape == RadialGaugePivotShape.CircleWithHole;

			double width1 = params2d.MinWidth;
			double width2 = params2d.MaxWidth;

			// Shapes other than trapezoid and rectangle close to zero width at the tip in
			// FeatureToPoint.
			if (!isTrapezoid && !isRectangle)
				width2 = 0;

			double pointWidth = params2d.PointFeatureWidth;
			double capWidth = params2d.CapWidth;

			double lX = params2d.MinExtent;
			double rX = params2d.MaxExtent;
			double cX = params2d.BaseFeatureExtent;
			double cX2 = params2d.PointFeatureExtent;

			double cW = params2d.BaseFeatureWidth;

			if (double.IsNaN(cX2)) cX2 = rX;
			if (double.IsNaN(cX)) cX = lX;

			double capInner = params2d.CapInnerWidth;
			double capPos = params2d.CapPos;

			double capRightX = capPos;
			double capLeftX = capPos;
			// Without a circle cap, both cap points sit at CapPos on the upper edge line, so the
			// Cap segment collapses to a single point.
			double capLeftY = GetYValue(lX, width1, cX2, pointWidth, capPos);
			double capRightY = capLeftY;

			bool hasCutout = params2d.CapShape == RadialGaugePivotShape.CircleWithHole;

			if (hasCircleCap)
			{
				// Finds where the upper edge line from (lX, width1) to (cX2, pointWidth) crosses
				// the cap circle at the origin; any NaN coordinate in the result is treated as no
				// crossing and the cap is dropped.
				Tuple<Point, Point> p = GeometryUtil.GetCircleIntersection(new Point(lX, width1), new Point(cX2, pointWidth), new Point(0, 0), capWidth);

				if (double.IsNaN(p.Item1.X)
					|| double.IsNaN(p.Item1.Y)
					|| double.IsNaN(p.Item2.X)
					|| double.IsNaN(p.Item2.Y)
					)
				{
					hasCircleCap = false;
				}
				else
				{
					Point left = p.Item1;
					Point right = p.Item2;
					capLeftX = left.X;
					capRightX = right.X;
					capLeftY = left.Y;
					capRightY = right.Y;

					// Orders the two crossings so the left one has the smaller X, because the
					// outline is traced from base to tip.
					if (capLeftX > capRightX)
					{
						double temp = capLeftX;
						capLeftX = capRightX;
						capRightX = temp;

						temp = capLeftY;
						capLeftY = capRightY;
						capRightY = temp;
					}
				}
			}

			// The outcome of this block decides whether the Cutout segments receive the inner hole
			// circle near the end of this method.
			if (hasCutout)
			{
				Tuple<Point, Point> p = GeometryUtil.GetCircleIntersection(new Point(lX, width1), new Point(cX2, pointWidth), new Point(0, 0), capInner);

				if (double.IsNaN(p.Item1.X) 
					|| double.IsNaN(p.Item1.Y)
					|| double.IsNaN(p.Item2.X)
					|| double.IsNaN(p.Item2.Y)
					|| hasCircleCap
					)
				{
					hasCutout = true;
				}
				else
				{
					hasCutout = false;
				}
			}

			// If the needle lies wholly before or after the cap, the cap is dropped and both cap
			// points collapse to the base position.
			if (lX > capRightX || rX < capLeftX)
			{
				hasCircleCap = false;
				capLeftX = lX;
				capRightX = lX;
			}

			bool writeLeftPoint = false;
			bool writeRightPoint = false;

			// When the base or tip falls inside the cap circle, that end is drawn as an arc around
			// the cap instead of a flat edge.
			if (hasCircleCap && lX >= capLeftX)
				writeLeftPoint = true;

			if (hasCircleCap && rX <= capRightX)
				writeRightPoint = true;

			// The base feature is kept no further along than the cap's left crossing, and the
			// point feature no nearer than its right crossing.
			if (double.IsNaN(cX) || cX > capLeftX)
				cX = capLeftX;

			if (cX2 < capRightX)
				cX2 = capRightX;

			bool writeCapPointBase = withBulb;

			double bulbRadius = capWidth;
			double capCylinderRadius = capWidth;

			// The base bulb is only drawn when a circle of radius cW at cX ends before the cap
			// starts.
			if (cX + cW > capLeftX)
				writeCapPointBase = false;

			double bulb1X = cX;
			double bulb1Y = width1;
			double bulb2X = cX;
			double bulb2Y = width1;

			double ncpX = capLeftX;
			double ncpY = capLeftY;

			double bulbRX = capRightX;

			if (writeCapPointBase)
			{
				// Crossings of the upper edge line with the bulb circle centred at (cX, 0); a NaN
				// coordinate cancels the bulb.
				Tuple<Point, Point> p = GeometryUtil.GetCircleIntersection(new Point(lX, width1), new Point(cX2, pointWidth), new Point(cX, 0), cW);

				if (double.IsNaN(p.Item1.X)
					|| double.IsNaN(p.Item1.Y)
					|| double.IsNaN(p.Item2.X)
					|| double.IsNaN(p.Item2.Y)
					)
				{
					writeCapPointBase = false;
				}
				else
				{
					writeCapPointBase = true;
					bulb1X = p.Item1.X;
					bulb1Y = p.Item1.Y;
					bulb2X = p.Item2.X;
					bulb2Y = p.Item2.Y;

					if (bulb1X > bulb2X)
					{
						double temp = bulb1X;
						bulb1X = bulb2X;
						bulb2X = temp;

						temp = bulb1Y;
						bulb1Y = bulb2Y;
						bulb2Y = temp;
					}
				}
			}

			// A cap arc already closing the base takes precedence over the bulb.
			if (writeLeftPoint)
				writeCapPointBase = false;

			// If the base starts inside the bulb, the base end becomes a bulb arc of radius cW
			// starting from the bulb's left crossing.
			if (writeCapPointBase && lX >= bulb1X)
			{
				writeLeftPoint = true;
				bulbRadius = cW;
				ncpX = (bulb1X);
				ncpY = (bulb1Y);
			}

			// If the tip ends inside the bulb, the tip is closed at the bulb's right crossing
			// using radius cW.
			if (writeCapPointBase && rX <= bulb2X)
			{
				writeRightPoint = true;
				bulbRX = bulb2X;
				capCylinderRadius = cW;
				capCylinderRadius = cW;
			}

			// currY carries the position along the needle (the Point's X) and currX the half-width
			// (the Point's Y) as the outline is walked.
			double currY = lX;

			MorphSegment seg = frame.Base;
			List<Point> pts = seg.SegmentPoints;

			double currX;

			currX = width1;

			// The base end becomes a counter-clockwise arc; lX and width1 move to the arc start so
			// the interpolations below begin from there.
			if (writeLeftPoint)
			{
				currY = ncpX;
				seg.IsArcPhase = true;
				seg.IsLargeArc = false;
				seg.IsClockwise = false;
				seg.ArcRadius = bulbRadius;
				cX = ncpX;
				lX = ncpX;
				currX = ncpY;
				width1 = ncpY;
				hasCircleCap = false;
			}

			if (writeRightPoint)
			{
				cX2 = bulbRX;
				rX = bulbRX;
				hasCircleCap = false;
			}

			// Decides whether the Cap segments are drawn as arcs of radius capWidth or as straight
			// lines.
			bool hasArcCap = writeLeftPoint | writeRightPoint | hasCircleCap;

			// The base end runs from the lower edge (-width) up to the upper edge (+width).
			pts.Add(new Point(currY, -1 * currX));
			pts.Add(new Point(currY, currX));

			seg = frame.BaseToFeature;
			pts = seg.SegmentPoints;

			pts.Add(new Point(currY, currX));
			currY = bulb1X;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, currX));

			// With a bulb the base feature becomes an arc between the two bulb crossings; without
			// one bulb1X and bulb2X both equal cX, so the segment is a single point.
			seg = frame.BaseFeature;
			pts = seg.SegmentPoints;
			if (writeCapPointBase)
			{
				seg.IsArcPhase = true;
				seg.IsLargeArc = false;
				seg.IsClockwise = false;
				seg.ArcRadius = cW;
			}
			pts.Add(new Point(currY, currX));

			currY = bulb2X;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, currX));

			// Each upper edge point takes its half-width from the same line, (lX, width1) to (cX2,
			// pointWidth), so the edge stays straight through the cap and features.
			seg = frame.FeatureToCap;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, currX));
			currY = capLeftX;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, currX));

			seg = frame.Cap;
			pts = seg.SegmentPoints;
			if (hasArcCap)
			{
				seg.IsArcPhase = true;
				seg.IsLargeArc = false;
				seg.IsClockwise = false;
				seg.ArcRadius = capWidth;
			}
			pts.Add(new Point(currY, currX));

			currY = capRightX;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, currX));

			seg = frame.CapToFeature;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, currX));
			currY = cX2;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, currX));

			// The point feature holds two identical points, keeping the segment present with zero
			// length.
			seg = frame.PointFeature;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, currX));
			pts.Add(new Point(currY, currX));

			seg = frame.FeatureToPoint;
			pts = seg.SegmentPoints;

			pts.Add(new Point(currY, currX));
			currY = rX;
			// From the point feature to the tip the width follows a second line, ending at width2
			// (zero unless trapezoid or rectangle).
			currX = GetYValue(cX2, pointWidth, rX, width2, currY);
			pts.Add(new Point(currY, currX));

			seg = frame.Point;
			pts = seg.SegmentPoints;

			// A tip inside the cap or bulb closes with an arc from the upper to the lower edge;
			// otherwise it is a straight edge at rX.
			if (writeRightPoint)
			{
				currY = bulbRX;
				seg.IsArcPhase = true;
				seg.IsLargeArc = false;
				seg.IsClockwise = false;
				seg.ArcRadius = capCylinderRadius;
			}
			pts.Add(new Point(currY, currX));
			pts.Add(new Point(currY, -1 * currX));

			// The underside retraces the upper edge from tip back to base with Y negated, so the
			// outline is symmetric about the axis.
			seg = frame.PointToFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, -1 * currX));
			currY = cX2;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, -1 * currX));

			seg = frame.PointFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, -1 * currX));
			pts.Add(new Point(currY, -1 * currX));

			seg = frame.FeatureToCapUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, -1 * currX));
			currY = capRightX;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, -1 * currX));

			seg = frame.CapUnderside;
			pts = seg.SegmentPoints;
			if (hasArcCap)
			{
				seg.IsArcPhase = true;
				seg.IsLargeArc = false;
				seg.IsClockwise = false;
				seg.ArcRadius = capWidth;
			}
			pts.Add(new Point(currY, -1 * currX));

			currY = capLeftX;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, -1 * currX));

			seg = frame.CapToFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, -1 * currX));
			currY = bulb2X;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, -1 * currX));

			seg = frame.BaseFeatureUnderside;
			pts = seg.SegmentPoints;
			if (writeCapPointBase)
			{
				seg.IsArcPhase = true;
				seg.IsLargeArc = false;
				seg.IsClockwise = false;
				seg.ArcRadius = cW;
			}

			pts.Add(new Point(currY, -1 * currX));

			currY = bulb1X;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, -1 * currX));

			seg = frame.FeatureToBaseUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(currY, -1 * currX));

			currY = lX;
			currX = GetYValue(lX, width1, cX2, pointWidth, currY);
			pts.Add(new Point(currY, -1 * currX));

			// The hole is only added when the cap is drawn as arcs; it is a circle of radius
			// capInner at the origin split into two arcs like the pivot circles.
			seg = frame.Cutout;
			pts = seg.SegmentPoints;
			if (hasCutout && hasArcCap)
			{
				seg.IsArcPhase = true;
				seg.IsClockwise = true;
				seg.IsLargeArc = false;
				seg.ArcRadius = capInner;
				pts.Add(new Point(0 + capInner, 0));
				pts.Add(new Point(0 - capInner, 0));
			}

			seg = frame.CutoutUnderside;
			pts = seg.SegmentPoints;
			if (hasCutout && hasArcCap)
			{
				seg.IsArcPhase = true;
				seg.IsClockwise = true;
				seg.IsLargeArc = true;
				seg.ArcRadius = capInner;
				pts.Add(new Point(0 - capInner, 0));
				pts.Add(new Point(0 + capInner, 0));
			}
			return;
		}

		private void PrepareNeedleNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, false, false, false, false);
		}

		private void PrepareRectangleWithBulbNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, true, false, false, true);
		}

		/// <summary>
		/// Returns a clone of Parameters with NaN fields replaced by defaults that depend on
		/// NeedleShape, extents and cap widths ordered, and widths halved. Example for Needle with
		/// all NaN: extents 0 to 0.48, point feature at 0.4, no base feature, CapWidth 0.075,
		/// MinWidth and MaxWidth 0.05, PointFeatureWidth 0.03, BaseFeatureWidth 0.07, CapPos 0.
		/// </summary>
		private RadialGaugeNeedleParameters GetNeedleParameters()
		{
			RadialGaugeNeedleParameters originalParams = this.Parameters;
			RadialGaugeNeedleParameters newParams = this.Parameters.Clone();

			// Defaults in full widths and extents; shapes not listed in the switch keep these
			// unchanged.
			double trapezoidBaseStart = 0.0;
			double trapezoidBaseEnd = 0.48;

			double trapezoidPointStart = double.NaN;
			double trapezoidPointEnd = double.NaN;
			double capWidth = 0.15;

			double minWidth = 0.1;
			double maxWidth = 0.1;
			double capInnerWidth = 0.1;

			double baseBulbWidth = 0.14;
			double pointBulbWidth = 0.06;

			switch (originalParams.NeedleShape)
			{
				case RadialGaugeNeedleShape.Needle:
					trapezoidPointEnd = 0.4;
					break;
				case RadialGaugeNeedleShape.Trapezoid:
					minWidth = 0.06;
					maxWidth = 0.02;
					break;
				case RadialGaugeNeedleShape.NeedleWithBulb:
					trapezoidPointEnd = 0.4;
					trapezoidBaseStart = -0.3;
					trapezoidPointStart = -0.2;
					baseBulbWidth = 0.14;
					break;
				case RadialGaugeNeedleShape.RectangleWithBulb:
					trapezoidBaseStart = -0.3;
					trapezoidPointStart = -0.2;
					baseBulbWidth = 0.14;
					break;
				case RadialGaugeNeedleShape.TrapezoidWithBulb:
					maxWidth = 0.06;
					trapezoidBaseStart = -0.3;
					trapezoidPointStart = -0.2;
					baseBulbWidth = 0.14;
					break;
				case RadialGaugeNeedleShape.TriangleWithBulb:
					trapezoidBaseStart = -0.3;
					trapezoidPointStart = -0.2;
					baseBulbWidth = 0.14;
					break;
			}

			double min = originalParams.MinExtent;
			double max = originalParams.MaxExtent;

			bool isCircle = originalParams.CapShape == RadialGaugePivotShape.Circle
				|| originalParams.CapShape == RadialGaugePivotShape.CircleWithHole;

			// Missing extents take the shape's defaults, then min and max are swapped if given in
			// reverse.
			if (double.IsNaN(min))
				min = trapezoidBaseStart;
			if (double.IsNaN(max))
				max = trapezoidBaseEnd;

			double maxMax = Math.Max(min, max);
			double minMin = Math.Min(min, max);

			min = minMin;
			max = maxMax;

			double min2D = originalParams.MinWidth;
			double max2D = originalParams.MaxWidth;

			if (double.IsNaN(min2D))
				min2D = minWidth;
			if (double.IsNaN(max2D))
				max2D = maxWidth;

			double cWidth = originalParams.CapWidth;
			double cInner = originalParams.CapInnerWidth;

			if (double.IsNaN(cWidth))
				cWidth = capWidth;
			if (double.IsNaN(cInner))
				cInner = capInnerWidth;

			// The inner hole width is forced to be no larger than the cap width.
			double maxWidthCalc = Math.Max(cWidth, cInner);
			double minWidthCalc = Math.Min(cWidth, cInner);

			cWidth = maxWidthCalc;
			cInner = minWidthCalc;

			double bFeatureX = originalParams.BaseFeatureExtent;
			double pFeatureX = originalParams.PointFeatureExtent;

			if (double.IsNaN(bFeatureX))
				bFeatureX = trapezoidPointStart;

			// The base feature is dropped if it lies before the needle start, or ahead of the
			// pivot while the needle starts at or behind it; it is clamped to max.
			if (!double.IsNaN(bFeatureX))
			{
				if (bFeatureX < min)
					bFeatureX = double.NaN;
				if (bFeatureX > 0 && min <= 0)
					bFeatureX = double.NaN;
				if (bFeatureX > max)
					bFeatureX = max;
			}

			if (double.IsNaN(pFeatureX))
				pFeatureX = trapezoidPointEnd;

			// The point feature is dropped if past the tip, or behind the pivot while the needle
			// reaches it; it is clamped to min.
			if (!double.IsNaN(pFeatureX))
			{
				if (pFeatureX > max)
					pFeatureX = double.NaN;
				if (pFeatureX < 0 && max >= 0)
					pFeatureX = double.NaN;
				if (pFeatureX < min)
					pFeatureX = min;
			}

			// The cap sits at the pivot (0) when the needle range contains it; otherwise it moves
			// to min, for example min 0.2 gives CapPos 0.2.
			double capPosition = 0;

			if (min > 0)
				capPosition = min;

			if (max < 0)
				capPosition = min;

			if (cWidth <= 0)
				cWidth = 0;

			double bw = originalParams.BaseFeatureWidth;
			double pw = originalParams.PointFeatureWidth;

			if (double.IsNaN(bw))
				bw = baseBulbWidth;
			if (double.IsNaN(pw))
				pw = pointBulbWidth;

			// Widths are halved because the outline is mirrored above and below the axis, so each
			// side uses half.
			newParams.CapWidth = (double)((double)cWidth / 2f);
			newParams.CapInnerWidth = (double)((double)cInner / 2f);

			newParams.BaseFeatureExtent = bFeatureX;
			newParams.PointFeatureExtent = pFeatureX;

			newParams.MinExtent = min;
			newParams.MaxExtent = max;

			newParams.CapPos = capPosition;

			newParams.MinWidth = ((double)min2D / 2f);
			newParams.MaxWidth = ((double)max2D / 2f);
			newParams.PointFeatureWidth = ((double)pw / 2f);
			newParams.BaseFeatureWidth = ((double)bw / 2f);

			return newParams;
		}


		private void PrepareRectangleNeedle(RadialGaugeNeedleFrame frame)
		{
			this.PrepareNeedleHelper(frame, true, false, false, false);
		}

		/// <summary>
		/// Empties every segment the preparer writes, including the pivot circle segments, so it
		/// must run before any circle is written.
		/// </summary>
		private void ResetFrame(RadialGaugeNeedleFrame frame)
		{
			frame.Base.Reset();
			frame.BaseToFeature.Reset();
			frame.BaseFeature.Reset();
			frame.FeatureToCap.Reset();
			frame.Cap.Reset();
			frame.CapToFeature.Reset();
			frame.PointFeature.Reset();
			frame.FeatureToPoint.Reset();
			frame.Point.Reset();
			frame.PointToFeatureUnderside.Reset();
			frame.PointFeatureUnderside.Reset();
			frame.FeatureToCapUnderside.Reset();
			frame.CapUnderside.Reset();
			frame.CapToFeatureUnderside.Reset();
			frame.BaseFeatureUnderside.Reset();
			frame.FeatureToBaseUnderside.Reset();
			frame.Cutout.Reset();
			frame.CutoutUnderside.Reset();
			frame.CircleOverlay.Reset();
			frame.CircleOverlayUnderside.Reset();
			frame.CircleUnderlay.Reset();
			frame.CircleUnderlayUnderside.Reset();
			frame.CircleOverlayCutout.Reset();
			frame.CircleOverlayCutoutUnderside.Reset();
			frame.CircleUnderlayCutout.Reset();
			frame.CircleUnderlayCutoutUnderside.Reset();
		}

		/// <summary>
		/// Fills the same sixteen outline segments as PrepareNeedleHelper, each with two points,
		/// but every point is at the origin, giving a zero-size needle with the same segment layout
		/// and no cutout.
		/// </summary>
		private void PrepareNoneNeedle(RadialGaugeNeedleFrame frame)
		{
			this.ResetFrame(frame);

			int leftEnd = 0;
			int base_LH_BaseFeatureLeftPoint = 0;
			int point_RH_PointFeatureRightPoint = 0;
			int rightEnd = 0;
			int cutout_Base_CapLeft = (int)(0 - 0f);
			int cutout_Point_CapRight = (int)(0 + 0f);
			double base_RH_BaseFeatureLeftPoint = 0;
			int base_TopTop = 0;

			List<Point> pts;
			MorphSegment seg;

			seg = frame.Base;
			pts = seg.SegmentPoints;
			pts.Add(new Point(leftEnd, base_TopTop));
			pts.Add(new Point(leftEnd, base_RH_BaseFeatureLeftPoint));

			seg = frame.BaseToFeature;
			pts = seg.SegmentPoints;
			pts.Add(new Point(leftEnd, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_RH_BaseFeatureLeftPoint));

			seg = frame.BaseFeature;
			pts = seg.SegmentPoints;
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_RH_BaseFeatureLeftPoint));

			double CapPoints_Extra = cutout_Base_CapLeft;
			double CapPoints_Extra2 = cutout_Point_CapRight;

			seg = frame.FeatureToCap;
			pts = seg.SegmentPoints;
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(CapPoints_Extra, base_RH_BaseFeatureLeftPoint));

			seg = frame.Cap;
			pts = seg.SegmentPoints;
			pts.Add(new Point(CapPoints_Extra, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(CapPoints_Extra2, base_RH_BaseFeatureLeftPoint));

			seg = frame.CapToFeature;
			pts = seg.SegmentPoints;
			pts.Add(new Point(CapPoints_Extra2, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_RH_BaseFeatureLeftPoint));

			seg = frame.PointFeature;
			pts = seg.SegmentPoints;
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_RH_BaseFeatureLeftPoint));

			seg = frame.FeatureToPoint;
			pts = seg.SegmentPoints;
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(rightEnd, base_RH_BaseFeatureLeftPoint));

			seg = frame.Point;
			pts = seg.SegmentPoints;
			pts.Add(new Point(rightEnd, base_RH_BaseFeatureLeftPoint));
			pts.Add(new Point(rightEnd, base_TopTop));

			seg = frame.PointToFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(rightEnd, base_TopTop));
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_TopTop));

			seg = frame.PointFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_TopTop));
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_TopTop));

			seg = frame.FeatureToCapUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(point_RH_PointFeatureRightPoint, base_TopTop));
			pts.Add(new Point(CapPoints_Extra2, base_TopTop));

			seg = frame.CapUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(CapPoints_Extra2, base_TopTop));
			pts.Add(new Point(CapPoints_Extra, base_TopTop));

			seg = frame.CapToFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(CapPoints_Extra, base_TopTop));
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_TopTop));

			seg = frame.BaseFeatureUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_TopTop));
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_TopTop));

			seg = frame.FeatureToBaseUnderside;
			pts = seg.SegmentPoints;
			pts.Add(new Point(base_LH_BaseFeatureLeftPoint, base_TopTop));
			pts.Add(new Point(leftEnd, base_TopTop));
		}
	}
}
