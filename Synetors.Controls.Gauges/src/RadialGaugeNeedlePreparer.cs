/*
 * Turns needle settings into closed outlines made of two-point segments and arc flags in a
 * RadialGaugeNeedleFrame. PrepareNeedle copies the brushes, dispatches on NeedleShape to a shape
 * method that calls PrepareNeedleHelper with shape flags (or to PrepareNoneNeedle), then
 * dispatches on CapShape to PrepareCircle. Both geometry paths read a copy from
 * GetNeedleParameters, which fills NaN fields with shape defaults, orders and clamps the values
 * and halves widths into half-widths and radii. The needle paths reset the frame before writing
 * and PrepareCircle does not, so the needle has to be prepared before the cap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Provides a morpher definition preparation helper for the RadialGaugeNeedle.
	/// </summary>
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class RadialGaugeNeedlePreparer
	{
		/// <summary>
		/// Gets or sets the parameters used for preparing needle frames.
		/// </summary>
		public RadialGaugeNeedleParameters Parameters { get; set; }

		/// <summary>
		/// Updates the passed in needle frame based on the parameters provided.
		/// </summary>
		/// <param name="frame">The <see cref="RadialGaugeNeedleFrame"/> to prepare.</param>
		public void PrepareNeedle(RadialGaugeNeedleFrame frame)
		{
			// Parameters is dereferenced without a null check, so it must be set before this call;
			// the brush and thickness values are copied from it as given, not from the normalized
			// copy that the geometry uses.
			RadialGaugeNeedleParameters parms;
			parms = this.Parameters;

			// draw brushes
			frame.NeedleBrush = parms.NeedleBrush;
			frame.NeedleOutline = parms.NeedleOutline;
			frame.CapBrush = parms.CapFill;
			frame.CapOutline = parms.CapOutline;
			frame.NeedleStrokeThickness = parms.NeedleStrokeThickness;
			frame.CapStrokeThickness = parms.CapStrokeThickness;

			// this code paths the needle and sets the morph definition
			switch (parms.NeedleShape)
			{
				// Every shape except None goes through PrepareNeedleHelper with its own set of
				// flags, and None writes a collapsed outline. Both reset the frame first, so this
				// switch must run before the cap switch or the circle segments written there would
				// be cleared.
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

			// this code paths the pivot shape and sets the morph definition
			switch (parms.CapShape)
			{
				// Only the overlay and underlay circles get separate segments here; Circle and
				// CircleWithHole fall to default because PrepareNeedleHelper joins them into the
				// needle outline through its cap arc and cutout segments.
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
				default:
					break;
			}
		}

		/// <summary>
		/// Writes a full circle of the normalized cap radius around the pivot (0,0) as two
		/// half-circle arcs, and with hasCutout an inner circle of CapInnerWidth radius the same
		/// way. It calls GetNeedleParameters itself, so CapWidth is already halved: a CapWidth of
		/// 0.2 gives arcs of radius 0.1 ending at (0.1, 0) and (-0.1, 0). Points are appended with
		/// Add, so the segments must have been reset by the needle path first.
		/// </summary>
		private void PrepareCircle(RadialGaugeNeedleFrame frame, bool isOverlay, bool hasCutout)
		{
			RadialGaugeNeedleParameters parms;
			parms = this.GetNeedleParameters();

			double capOuterWidth;
			double capPos;
			double capInnerWidth;
			List<System.Windows.Point> points;
			MorphSegment segment;

			capOuterWidth = parms.CapWidth;
			capPos = parms.CapPos;
			capInnerWidth = parms.CapInnerWidth;

			// The underlay set is the default target and isOverlay swaps in the overlay set; the
			// same pattern picks each of the segments below.
			segment = frame.CircleUnderlay;
			if (isOverlay)
			{
				segment = frame.CircleOverlay;
			}

			// Upper half: clockwise arc from (+r, 0) to (-r, 0).
			points = segment.SegmentPoints;
			segment.IsArcPhase = true;
			segment.IsClockwise = true;
			segment.IsLargeArc = false;
			segment.ArcRadius = capOuterWidth;
			points.Add(new System.Windows.Point(0 + capOuterWidth, 0));
			points.Add(new System.Windows.Point(0 - capOuterWidth, 0));

			// The lower half starts where the upper half ended, at (-r, 0), and returns to (+r,
			// 0), closing the circle.
			segment = frame.CircleUnderlayUnderside;
			if (isOverlay)
			{
				segment = frame.CircleOverlayUnderside;
			}

			points = segment.SegmentPoints;
			segment.IsArcPhase = true;
			segment.IsClockwise = true;
			segment.IsLargeArc = true;
			segment.ArcRadius = capOuterWidth;
			points.Add(new System.Windows.Point(0 - capOuterWidth, 0));
			points.Add(new System.Windows.Point(0 + capOuterWidth, 0));

			if (hasCutout)
			{
				segment = frame.CircleUnderlayCutout;
				if (isOverlay)
				{
					segment = frame.CircleOverlayCutout;
				}

				// The cutout arcs use the inner radius and run counterclockwise, the opposite
				// direction to the outer circle.
				points = segment.SegmentPoints;
				segment.IsArcPhase = true;
				segment.IsClockwise = false;
				segment.IsLargeArc = false;
				segment.ArcRadius = capInnerWidth;
				points.Add(new System.Windows.Point(0 + capInnerWidth, 0));
				points.Add(new System.Windows.Point(0 - capInnerWidth, 0));

				segment = frame.CircleUnderlayCutoutUnderside;
				if (isOverlay)
				{
					segment = frame.CircleOverlayCutoutUnderside;
				}

				points = segment.SegmentPoints;
				segment.IsArcPhase = true;
				segment.IsClockwise = false;
				segment.IsLargeArc = true;
				segment.ArcRadius = capInnerWidth;
				points.Add(new System.Windows.Point(0 - capInnerWidth, 0));
				points.Add(new System.Windows.Point(0 + capInnerWidth, 0));
			}
		}

		/// <summary>
		/// The PrepareNeedleHelper flags are rectangle, triangle, trapezoid and bulb, in that
		/// order; this one is a triangle taper with a bulb allowed at the base feature.
		/// </summary>
		private void PrepareTriangleWithBulbNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, false, true, false, true);
		}

		private void PrepareTrapezoidWithbulbNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, false, false, true, true);
		}

		private void PrepareTrapezoidNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, false, false, true, false);
		}

		private void PrepareTriangleNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, false, true, false, false);
		}

		private void PrepareNeedleWithBulbNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, false, false, false, true);
		}

		/// <summary>
		/// Returns the y of the straight line through (startX, startY) and (endX, endY) at currX,
		/// extrapolating outside the two x values. When both x values are equal the ratio is 0 and
		/// startY is returned rather than dividing by zero. Example: (0, 0.05) to (0.4, 0.03) at
		/// currX 0.2 gives ratio 0.5 and y 0.04.
		/// </summary>
		private double GetYValue(double startX, double startY, double endX, double endY, double currX)
		{
			double slopeRatio = 0;
			if (endX == startX)
			{
				slopeRatio = 0;
			}
			else
			{
				slopeRatio = ((currX - startX) / (endX - startX));
			}

			double retVal = startY + ((endY - startY) * slopeRatio);

			return retVal;
		}

		/// <summary>
		/// Builds the needle outline with x as the extent from the pivot at 0 and y as the
		/// half-width. The upper edge runs from base to tip and the underside mirrors it at -y back
		/// to the base, each segment starting where the previous one ended. Before the point
		/// feature the edge follows the line from (MinExtent, MinWidth) to (point feature,
		/// PointFeatureWidth), after it the line to (MaxExtent, tip width); arcs replace straight
		/// pieces where the outline follows the cap circle or the bulb circle.
		/// </summary>
		private void PrepareNeedleHelper(RadialGaugeNeedleFrame frame, bool isRectangle, bool isTriangle, bool isTrapezoid, bool withBulb)
		{
			// Every segment the needle and cap paths write is reset before any point is appended
			// below.
			this.ResetFrame(frame);

			RadialGaugeNeedleParameters parms;
			// A fresh normalized copy, so the triangle, trapezoid and rectangle overrides below
			// change only this local copy, not Parameters, and PrepareCircle later reads its own
			// copy.
			parms = this.GetNeedleParameters();

			// these four members are the fully calculated values
			// used in the rest of calculations
			frame.NeedleStartExtent = parms.MinExtent;
			frame.NeedleEndExtent = parms.MaxExtent;
			// NeedleWidth is the largest of the half-widths and the cap radius, skipping NaN,
			// taken before the shape overrides below; with the defaults the cap radius 0.1 exceeds
			// MaxWidth's 0.05 and both feature half-widths.
			frame.NeedleWidth = 0;
			if (!double.IsNaN(parms.MaxWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parms.MaxWidth);
			}

			if (!double.IsNaN(parms.CapWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parms.CapWidth);
			}

			if (!double.IsNaN(parms.PointFeatureWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parms.PointFeatureWidth);
			}

			if (!double.IsNaN(parms.BaseFeatureWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parms.BaseFeatureWidth);
			}

			// Triangle: the point feature moves to the tip with zero width, so the edge narrows
			// from MinWidth to a point.
			if (isTriangle)
			{
				parms.PointFeatureExtent = parms.MaxExtent;
				parms.PointFeatureWidth = 0;
			}

			// Trapezoid: the point feature sits at the tip with MaxWidth, so the edge is one
			// straight taper from MinWidth to MaxWidth.
			if (isTrapezoid)
			{
				parms.PointFeatureExtent = parms.MaxExtent;
				parms.PointFeatureWidth = parms.MaxWidth;
			}

			// Rectangle: both widths take the larger of the two, e.g. 0.05 and 0.03 both become
			// 0.05, and the feature sits at the tip, giving parallel edges.
			if (isRectangle)
			{
				double width;
				width = Math.Max(parms.MinWidth, parms.MaxWidth);

				parms.MinWidth = width;
				parms.MaxWidth = width;
				parms.PointFeatureExtent = parms.MaxExtent;
				parms.PointFeatureWidth = parms.MaxWidth;
			}

			// Shapes whose point feature was discarded as NaN by GetNeedleParameters put it at the
			// tip.
			if (double.IsNaN(parms.PointFeatureExtent))
			{
				parms.PointFeatureExtent = parms.MaxExtent;
			}

			// Only the plain Circle shapes are joined into the needle outline; overlay and
			// underlay circles are drawn by PrepareCircle.
			bool outerCircleIntersect = parms.CapShape == RadialGaugePivotShape.Circle || parms.CapShape == RadialGaugePivotShape.CircleWithHole;

			double needleStartY = parms.MinWidth;
			double needleEndY = parms.MaxWidth;

			// Needle and triangle shapes close to a point at the tip; only trapezoid and rectangle
			// keep MaxWidth there.
			if (!isTrapezoid && !isRectangle)
			{
				needleEndY = 0;
			}

			double needleFeatureY = parms.PointFeatureWidth;
			double capOuterRadius = parms.CapWidth;

			double needleStartX = parms.MinExtent;
			double needleEndX = parms.MaxExtent;
			double baseFeatureX = parms.BaseFeatureExtent;
			double pointFeatureX = parms.PointFeatureExtent;
			double baseFeatureY = parms.BaseFeatureWidth;

			if (double.IsNaN(pointFeatureX))
			{
				pointFeatureX = needleEndX;
			}

			// A missing base feature sits at the needle base.
			if (double.IsNaN(baseFeatureX))
			{
				baseFeatureX = needleStartX;
			}

			double capInnerRadius = parms.CapInnerWidth;
			double capPos = parms.CapPos;

			// Without a circle crossing the cap collapses to the single x capPos on the edge line.
			double capStartX = capPos;
			double capEndX = capPos;
			double capY = this.GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, capPos);
			double capStartY = capY;
			double capEndY = capY;

			// find the outer circle intersection if it needs one
			// this helps the needle generate the right continuous shape
			// there are two points of intersection and we always want the left one if it exists
			bool hasOuterContinuityIntersection = outerCircleIntersect;
			// The edge line from base to point feature is intersected with the cap circle around
			// the pivot, and a NaN coordinate in either result counts as no crossing. On success
			// the crossings are sorted by x so capStartX is the left one, swapping each y together
			// with its x.
			if (hasOuterContinuityIntersection)
			{
				var intersects = GeometryUtil.GetCircleIntersection(new System.Windows.Point(needleStartX, needleStartY), new System.Windows.Point(pointFeatureX, needleFeatureY), new System.Windows.Point(0, 0), capOuterRadius);
				if (double.IsNaN(intersects.Item1.X) || double.IsNaN(intersects.Item1.Y) ||
					double.IsNaN(intersects.Item2.X) || double.IsNaN(intersects.Item2.Y))
				{
					// if there is no intersection on this circle continuity then we should just give up
					hasOuterContinuityIntersection = false;
				}
				else
				{
					capStartX = intersects.Item1.X;
					capEndX = intersects.Item2.X;

					capStartY = intersects.Item1.Y;
					capEndY = intersects.Item2.Y;

					if (capStartX > capEndX)
					{
						double temp;

						temp = capStartX;
						capStartX = capEndX;
						capEndX = temp;

						temp = capStartY;
						capStartY = capEndY;
						capEndY = temp;
					}
				}
			}

			// find the inner cutout intersection if it needs one
			// this helps the needle generate the right continuous shape
			// there are two points of intersection but we don't care
			bool hasInnerCutoutIntersection = parms.CapShape == RadialGaugePivotShape.CircleWithHole;
			// This flag starts true only for CircleWithHole. It stays true when the edge line
			// misses the inner circle or when the outer circle was crossed, and turns false only
			// when the inner circle is crossed while the outer one is not.
			if (hasInnerCutoutIntersection)
			{
				var intersects = GeometryUtil.GetCircleIntersection(new System.Windows.Point(needleStartX, needleStartY), new System.Windows.Point(pointFeatureX, needleFeatureY), new System.Windows.Point(0, 0), capInnerRadius);
				if (double.IsNaN(intersects.Item1.X) || double.IsNaN(intersects.Item1.Y) ||
					double.IsNaN(intersects.Item2.X) || double.IsNaN(intersects.Item2.Y) || hasOuterContinuityIntersection)
				{
					hasInnerCutoutIntersection = true;
				}
				else
				{
					hasInnerCutoutIntersection = false;
				}
			}

			// figure out if we actually want to draw a circle
			// we want to draw a circle if there is intersection AND our cap isn't entirely inside our needle
			if (needleStartX > capEndX || needleEndX < capStartX)
			{
				// When the needle lies wholly to one side of the cap span, no cap arc is drawn and
				// the cap collapses onto needleStartX; e.g. a needle from 0.15 with crossings at
				// -0.09 and 0.09 starts past capEndX.
				hasOuterContinuityIntersection = false;
				capStartX = needleStartX;
				capEndX = needleStartX;
			}

			bool hasStartCap = false;
			bool hasEndCap = false;
			// The base counts as a start cap when the needle begins between the cap crossings; the
			// outline then wraps the base along the circle instead of a straight end. The tip is
			// treated the same way against the right crossing.
			if (hasOuterContinuityIntersection && needleStartX >= capStartX)
			{
				hasStartCap = true;
			}

			if (hasOuterContinuityIntersection && needleEndX <= capEndX)
			{
				hasEndCap = true;
			}

			if (double.IsNaN(baseFeatureX) || baseFeatureX > capStartX)
			{
				// This clamp and the next keep baseFeatureX ≤ capStartX ≤ capEndX ≤ pointFeatureX,
				// so the chained segments below move in one direction along x.
				baseFeatureX = capStartX;
			}

			if (pointFeatureX < capEndX)
			{
				pointFeatureX = capEndX;
			}

			// We don't want to intersect on the outer arc for the needle base if there is no needle base
			bool addBaseArc = withBulb;
			double rightIntersectCircleRadius = capOuterRadius;
			double pointIntersectCircleRadius = capOuterRadius;
			// The bulb is a circle centred at (baseFeatureX, 0) with radius baseFeatureY and is
			// dropped when its right edge passes the cap start. Example: centre -0.2 and radius
			// 0.07 reach -0.13, so with capStartX at -0.09 the bulb is kept.
			if (baseFeatureX + baseFeatureY > capStartX)
			{
				addBaseArc = false;
			}

			double baseArcStartX = baseFeatureX;
			double baseArcStartY = needleStartY;
			double baseArcEndX = baseFeatureX;
			double baseArcEndY = needleStartY;

			// figure out the right side
			double rightStartX = capStartX;
			double rightStartY = capStartY;
			double rightEndX = capEndX;

			// The edge line is intersected with the bulb circle just as with the cap circle,
			// sorted by x; a failed intersection drops the bulb.
			if (addBaseArc)
			{
				var baseIntersects = GeometryUtil.GetCircleIntersection(new System.Windows.Point(needleStartX, needleStartY), new System.Windows.Point(pointFeatureX, needleFeatureY), new System.Windows.Point(baseFeatureX, 0), baseFeatureY);
				if (double.IsNaN(baseIntersects.Item1.X) || double.IsNaN(baseIntersects.Item1.Y) ||
					double.IsNaN(baseIntersects.Item2.X) || double.IsNaN(baseIntersects.Item2.Y))
				{
					// we can't intersect for some reason, so we shouldn't do anything
					addBaseArc = false;
				}
				else
				{
					addBaseArc = true;
					baseArcStartX = baseIntersects.Item1.X;
					baseArcStartY = baseIntersects.Item1.Y;

					baseArcEndX = baseIntersects.Item2.X;
					baseArcEndY = baseIntersects.Item2.Y;

					if (baseArcStartX > baseArcEndX)
					{
						double temp;

						temp = baseArcStartX;
						baseArcStartX = baseArcEndX;
						baseArcEndX = temp;

						temp = baseArcStartY;
						baseArcStartY = baseArcEndY;
						baseArcEndY = temp;
					}
				}
			}

			// A base already wrapped by the cap circle takes no bulb arc.
			if (hasStartCap)
			{
				addBaseArc = false;
			}

			// When the needle base or tip lies between the bulb crossings, the bulb circle
			// replaces the cap circle for that end: its radius and crossing are used for the Base
			// or Point arc.
			if (addBaseArc && needleStartX >= baseArcStartX)
			{
				hasStartCap = true;
				rightIntersectCircleRadius = baseFeatureY;
				rightStartX = baseArcStartX;
				rightStartY = baseArcStartY;
			}

			if (addBaseArc && needleEndX <= baseArcEndX)
			{
				hasEndCap = true;
				pointIntersectCircleRadius = baseFeatureY;
				pointIntersectCircleRadius = baseFeatureY;
				rightEndX = baseArcEndX;
			}

			// setup the base segment
			double yVal;
			double edgeY;
			MorphSegment segment;
			List<System.Windows.Point> points;

			// yVal carries the x of the running point through the chain below and edgeY its
			// half-width. Base runs from the mirrored point up to the upper edge, as a straight
			// end or, with a start cap, as an arc.
			yVal = needleStartX;
			segment = frame.Base;
			points = segment.SegmentPoints;
			edgeY = needleStartY;
			if (hasStartCap)
			{
				yVal = rightStartX;
				segment.IsArcPhase = true;
				segment.IsLargeArc = false;
				segment.IsClockwise = false;
				segment.ArcRadius = rightIntersectCircleRadius;
				// With a start cap the needle start moves to the crossing, so every later
				// GetYValue call interpolates from that point; clearing
				// hasOuterContinuityIntersection leaves drawCapArc set through hasStartCap.
				baseFeatureX = rightStartX;
				needleStartX = rightStartX;
				edgeY = rightStartY;
				needleStartY = rightStartY;
				hasOuterContinuityIntersection = false;
			}

			if (hasEndCap)
			{
				// With an end cap the tip and point feature move to the right crossing so the last
				// edge pieces end on the circle.
				pointFeatureX = rightEndX;
				needleEndX = rightEndX;
				hasOuterContinuityIntersection = false;
			}

			// Cap and CapUnderside become arcs of the cap radius whenever either end cap was set
			// or the edge crossed the cap circle.
			bool drawCapArc = hasStartCap || hasEndCap || hasOuterContinuityIntersection;

			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the base to feature segment
			segment = frame.BaseToFeature;
			// Each segment repeats the previous end point as its first point, so the pieces join
			// without gaps.
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, edgeY));
			yVal = baseArcStartX;
			// Points before the point feature lie on the line from the needle start to the point
			// feature.
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the base feature segment
			segment = frame.BaseFeature;
			points = segment.SegmentPoints;
			// With a bulb, the piece between its two crossings becomes an arc of the bulb radius;
			// when no bulb crossing was found both ends stay at baseFeatureX and the piece has no
			// length.
			if (addBaseArc)
			{
				segment.IsArcPhase = true;
				segment.IsLargeArc = false;
				segment.IsClockwise = false;
				segment.ArcRadius = baseFeatureY;
			}
			points.Add(new System.Windows.Point(yVal, edgeY));
			yVal = baseArcEndX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the feature to cap segment
			segment = frame.FeatureToCap;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, edgeY));
			yVal = capStartX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the cap segment
			segment = frame.Cap;
			points = segment.SegmentPoints;
			// The cap piece spans the two cap crossings, or has zero length when the cap collapsed
			// to one x.
			if (drawCapArc)
			{
				segment.IsArcPhase = true;
				segment.IsLargeArc = false;
				segment.IsClockwise = false;
				segment.ArcRadius = capOuterRadius;
			}
			points.Add(new System.Windows.Point(yVal, edgeY));
			yVal = capEndX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the cap to feature segment
			segment = frame.CapToFeature;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, edgeY));
			yVal = pointFeatureX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the point feature segment
			segment = frame.PointFeature;
			// PointFeature holds two equal points, a zero-length piece at the point feature;
			// PointFeatureUnderside does the same on the lower side.
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, edgeY));
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the point feature to end segment
			segment = frame.FeatureToPoint;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, edgeY));
			yVal = needleEndX;
			// Past the point feature the edge follows the second line, from (pointFeatureX,
			// PointFeatureWidth) to the tip width, which is 0 for needle and triangle shapes.
			edgeY = GetYValue(pointFeatureX, needleFeatureY, needleEndX, needleEndY, yVal);
			points.Add(new System.Windows.Point(yVal, edgeY));

			// setup the point segment
			segment = frame.Point;
			points = segment.SegmentPoints;
			// With an end cap the tip is an arc of the cap or bulb radius from the upper edge down
			// to its mirror; otherwise it is a straight end.
			if (hasEndCap)
			{
				yVal = rightEndX;
				segment.IsArcPhase = true;
				segment.IsLargeArc = false;
				segment.IsClockwise = false;
				segment.ArcRadius = pointIntersectCircleRadius;
			}
			points.Add(new System.Windows.Point(yVal, edgeY));
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the point circular transition
			segment = frame.PointToFeatureUnderside;
			// The underside walks back from tip to base through the same x values with y negated,
			// ending at (needleStartX, -edgeY), where Base began.
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			yVal = pointFeatureX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the point feature underside segment
			segment = frame.PointFeatureUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the cap end underside segment
			segment = frame.FeatureToCapUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			yVal = capEndX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the cap underside segment
			segment = frame.CapUnderside;
			points = segment.SegmentPoints;
			if (drawCapArc)
			{
				segment.IsArcPhase = true;
				segment.IsLargeArc = false;
				segment.IsClockwise = false;
				segment.ArcRadius = capOuterRadius;
			}
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			yVal = capStartX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the cap start segment underside
			segment = frame.CapToFeatureUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			yVal = baseArcEndX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the base feature segment underside
			segment = frame.BaseFeatureUnderside;
			points = segment.SegmentPoints;
			if (addBaseArc)
			{
				segment.IsArcPhase = true;
				segment.IsLargeArc = false;
				segment.IsClockwise = false;
				segment.ArcRadius = baseFeatureY;
			}
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			yVal = baseArcStartX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// setup the needle base feature segment underside
			segment = frame.FeatureToBaseUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));
			yVal = needleStartX;
			edgeY = GetYValue(needleStartX, needleStartY, pointFeatureX, needleFeatureY, yVal);
			points.Add(new System.Windows.Point(yVal, -1 * edgeY));

			// The inner cutout is a full circle of the inner radius around the pivot, written only
			// when the cutout flag is set and a cap arc is drawn; otherwise both cutout segments
			// get no points here.
			segment = frame.Cutout;
			points = segment.SegmentPoints;
			// draw the cutout circle
			if (hasInnerCutoutIntersection)
			{
				// should we still be drawing the curve?
				if (drawCapArc)
				{
					segment.IsArcPhase = true;
					segment.IsClockwise = true;
					segment.IsLargeArc = false;
					segment.ArcRadius = capInnerRadius;
					points.Add(new System.Windows.Point(0 + capInnerRadius, 0));
					points.Add(new System.Windows.Point(0 - capInnerRadius, 0));
				}
			}

			// draw the cutout circle underside
			segment = frame.CutoutUnderside;
			points = segment.SegmentPoints;
			if (hasInnerCutoutIntersection)
			{
				if (drawCapArc)
				{
					segment.IsArcPhase = true;
					segment.IsClockwise = true;
					segment.IsLargeArc = true;
					segment.ArcRadius = capInnerRadius;
					points.Add(new System.Windows.Point(0 - capInnerRadius, 0));
					points.Add(new System.Windows.Point(0 + capInnerRadius, 0));
				}
			}
		}

		/// <summary>
		/// No shape flags: the edges follow the point feature line and close to a point at the tip.
		/// </summary>
		private void PrepareNeedleNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, false, false, false, false);
		}

		/// <summary>
		/// Rectangle with bulb: parallel edges plus the bulb arc at the base feature when it fits.
		/// </summary>
		private void PrepareRectangleWithBulbNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, true, false, false, true);
		}

		/// <summary>
		/// Returns a normalized clone and leaves Parameters unchanged. NaN in a field means unset
		/// and takes a shape-dependent default; extents and cap widths are put in order, feature
		/// extents are checked against the needle range, and all widths are halved at the end so
		/// callers work in half-widths and radii.
		/// </summary>
		private RadialGaugeNeedleParameters GetNeedleParameters()
		{
			// next thing to do is to pass this all into the drawing
			RadialGaugeNeedleParameters origParms;
			origParms = this.Parameters;

			// don't change this instance, just the return value copy...
			RadialGaugeNeedleParameters parms;
			// Clone copies every field, brushes as the same references; only the numeric fields
			// are overwritten below.
			parms = this.Parameters.Clone();

			double defaultRadialMinExtent = 0;
			double defaultRadialMaxExtent = 0.48d;
			double defaultBaseFeatureExtent = double.NaN;
			double defaultPointFeatureExtent = double.NaN;
			double defaultCapOuterWidth = 0.2d;
			double defaultMinWidth = 0.1d;
			double defaultMaxWidth = 0.1d;
			double defaultNeedleCapInnerWidth = 0.1d;
			double defaultPointFeatureWidth = 0.14d;
			double defaultBaseFeatureWidth = 0.06d;
			// Needle shapes put the point feature at 0.4, trapezoids use a narrower tip, and bulb
			// shapes start at -0.3, behind the pivot, with the base feature at -0.2.
			switch (origParms.NeedleShape)
			{
				case RadialGaugeNeedleShape.Needle:
					defaultPointFeatureExtent = 0.4d;
					break;
				case RadialGaugeNeedleShape.Trapezoid:
					defaultMaxWidth = 0.06;
					break;
				case RadialGaugeNeedleShape.NeedleWithBulb:
					defaultPointFeatureExtent = 0.4d;
					defaultRadialMinExtent = -0.3;
					defaultBaseFeatureExtent = -0.2d;

					defaultPointFeatureWidth = 0.14d;
					break;
				case RadialGaugeNeedleShape.RectangleWithBulb:
					defaultRadialMinExtent = -0.3;
					defaultBaseFeatureExtent = -0.2;

					defaultPointFeatureWidth = 0.14d;
					break;
				case RadialGaugeNeedleShape.TrapezoidWithBulb:
					defaultMaxWidth = 0.06;
					defaultRadialMinExtent = -0.3;
					defaultBaseFeatureExtent = -0.2;

					defaultPointFeatureWidth = 0.14d;
					break;
				case RadialGaugeNeedleShape.TriangleWithBulb:
					defaultRadialMinExtent = -0.3;
					defaultBaseFeatureExtent = -0.2d;

					defaultPointFeatureWidth = 0.14d;
					break;
				default:
					break;
			}

			double minExtent;
			double maxExtent;
			minExtent = origParms.MinExtent;
			maxExtent = origParms.MaxExtent;

			if (double.IsNaN(minExtent))
			{
				minExtent = defaultRadialMinExtent;
			}

			if (double.IsNaN(maxExtent))
			{
				maxExtent = defaultRadialMaxExtent;
			}

			// Extents given backwards are swapped, e.g. 0.48 and 0 become 0 and 0.48.
			var minMinExtent = Math.Min(minExtent, maxExtent);
			var minMaxExtent = Math.Max(minExtent, maxExtent);
			minExtent = minMinExtent;
			maxExtent = minMaxExtent;

			double minWidth;
			double maxWidth;
			double capWidth;
			double capInnerWidth;

			minWidth = origParms.MinWidth;
			if (double.IsNaN(minWidth))
			{
				minWidth = defaultMinWidth;
			}

			maxWidth = origParms.MaxWidth;
			if (double.IsNaN(maxWidth))
			{
				maxWidth = defaultMaxWidth;
			}

			capWidth = origParms.CapWidth;
			capInnerWidth = origParms.CapInnerWidth;

			if (double.IsNaN(capWidth))
			{
				capWidth = defaultCapOuterWidth;
			}

			if (double.IsNaN(capInnerWidth))
			{
				capInnerWidth = defaultNeedleCapInnerWidth;
			}

			// The outer cap width is kept at least as large as the inner, e.g. 0.1 outer and 0.2
			// inner become 0.2 and 0.1.
			double minCapWidth = Math.Max(capWidth, capInnerWidth);
			double maxCapInnerWidth = Math.Min(capWidth, capInnerWidth);
			capWidth = minCapWidth;
			capInnerWidth = maxCapInnerWidth;

			double baseFeatureExtent = origParms.BaseFeatureExtent;

			if (double.IsNaN(baseFeatureExtent))
			{
				baseFeatureExtent = defaultBaseFeatureExtent;
			}

			// A base feature becomes NaN when it lies before the needle start, or on the positive
			// side while the needle starts at or behind the pivot; past the tip it is clamped to
			// maxExtent. Example: with minExtent -0.3, a base feature at 0.1 becomes NaN and one
			// at -0.2 is kept.
			if (!double.IsNaN(baseFeatureExtent))
			{
				if (baseFeatureExtent < minExtent)
				{
					baseFeatureExtent = double.NaN;
				}
				else if (baseFeatureExtent > 0 && minExtent <= 0)
				{
					baseFeatureExtent = double.NaN;
				}
				else if (baseFeatureExtent > maxExtent)
				{
					baseFeatureExtent = maxExtent;
				}
			}

			double pointFeatureExtent = origParms.PointFeatureExtent;
			if (double.IsNaN(pointFeatureExtent))
			{
				pointFeatureExtent = defaultPointFeatureExtent;
			}

			// The point feature gets the mirrored checks: NaN beyond the tip or on the negative
			// side while the tip is at or past the pivot, otherwise raised to minExtent. With
			// maxExtent 0.48, 0.5 and -0.1 both become NaN and 0.4 is kept.
			if (!double.IsNaN(pointFeatureExtent))
			{
				if (pointFeatureExtent > maxExtent)
				{
					pointFeatureExtent = double.NaN;
				}
				else if (pointFeatureExtent < 0 && maxExtent >= 0)
				{
					pointFeatureExtent = double.NaN;
				}
				else if (pointFeatureExtent < minExtent)
				{
					pointFeatureExtent = minExtent;
				}
			}

			// CapPos is 0 for a needle spanning the pivot and minExtent when it lies wholly on one
			// side: extents 0.1 to 0.48 give 0.1, -0.5 to -0.1 give -0.5.
			double capY = 0;
			if (minExtent > 0)
			{
				capY = minExtent;
			}

			if (maxExtent < 0)
			{
				capY = minExtent;
			}

			// capWidth is already at least capInnerWidth here; a zero or negative outer width
			// becomes 0.
			if (capWidth <= 0)
			{
				capWidth = 0;
			}

			double baseFeatureWidth = origParms.BaseFeatureWidth;
			double pointFeatureWidth = origParms.PointFeatureWidth;

			// Missing feature widths fall back to the shape defaults set above.
			if (double.IsNaN(baseFeatureWidth))
			{
				baseFeatureWidth = defaultPointFeatureWidth;
			}

			if (double.IsNaN(pointFeatureWidth))
			{
				pointFeatureWidth = defaultBaseFeatureWidth;
			}

			// Widths are stored halved: a CapWidth of 0.2 becomes radius 0.1 and a MinWidth of 0.1
			// a half-width of 0.05, the units PrepareNeedleHelper and PrepareCircle draw with.
			// Extents are not halved.
			parms.CapWidth = capWidth / 2;
			parms.CapInnerWidth = capInnerWidth / 2;
			parms.BaseFeatureExtent = baseFeatureExtent;
			parms.PointFeatureExtent = pointFeatureExtent;
			parms.MinExtent = minExtent;
			parms.MaxExtent = maxExtent;
			parms.CapPos = capY;
			parms.MinWidth = minWidth / 2;
			parms.MaxWidth = maxWidth / 2;

			parms.PointFeatureWidth = pointFeatureWidth / 2;
			parms.BaseFeatureWidth = baseFeatureWidth / 2;

			return parms;
		}

		private void PrepareRectangleNeedle(RadialGaugeNeedleFrame frame)
		{
			PrepareNeedleHelper(frame, true, false, false, false);
		}

		/// <summary>
		/// Resets every segment either geometry path writes, circle segments included;
		/// PrepareNeedleHelper and PrepareNoneNeedle call it but PrepareCircle does not, which is
		/// why the cap is prepared after the needle.
		/// </summary>
		private void ResetFrame(RadialGaugeNeedleFrame frame)
		{
			// set up empty shape morph parameters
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
		/// Writes the same two-points-per-segment chain as PrepareNeedleHelper, but every
		/// coordinate is 0, so the frame keeps the full segment layout with a needle of no size; no
		/// arc flags are set here.
		/// </summary>
		private void PrepareNoneNeedle(RadialGaugeNeedleFrame frame)
		{
			this.ResetFrame(frame);

			int needleBase;
			int needleEnd;
			int capEnd;
			int baseFeatureX;
			int startingPoint;
			double yVal;
			int capStart;
			MorphSegment segment;
			List<System.Windows.Point> points;

			needleBase = 0;
			needleEnd = 0;
			capEnd = 0;
			baseFeatureX = 0;
			startingPoint = 0;
			yVal = 0;
			capStart = 0;

			segment = frame.Base;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleBase, startingPoint));
			points.Add(new System.Windows.Point(needleBase, yVal));

			segment = frame.BaseToFeature;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleBase, yVal));
			points.Add(new System.Windows.Point(needleEnd, yVal));

			segment = frame.BaseFeature;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleEnd, yVal));
			points.Add(new System.Windows.Point(needleEnd, yVal));

			segment = frame.FeatureToCap;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleEnd, yVal));
			points.Add(new System.Windows.Point(capStart, yVal));

			segment = frame.Cap;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(capStart, yVal));
			points.Add(new System.Windows.Point(capEnd, yVal));

			segment = frame.CapToFeature;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(capEnd, yVal));
			points.Add(new System.Windows.Point(baseFeatureX, yVal));

			segment = frame.PointFeature;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(baseFeatureX, yVal));
			points.Add(new System.Windows.Point(baseFeatureX, yVal));

			segment = frame.FeatureToPoint;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(baseFeatureX, yVal));
			points.Add(new System.Windows.Point(needleEnd, yVal));

			segment = frame.Point;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleEnd, yVal));
			points.Add(new System.Windows.Point(needleEnd, startingPoint));

			segment = frame.PointToFeatureUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleEnd, startingPoint));
			points.Add(new System.Windows.Point(baseFeatureX, startingPoint));

			segment = frame.PointFeatureUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(baseFeatureX, startingPoint));
			points.Add(new System.Windows.Point(baseFeatureX, startingPoint));

			segment = frame.FeatureToCapUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(baseFeatureX, startingPoint));
			points.Add(new System.Windows.Point(capEnd, startingPoint));

			segment = frame.CapUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(capEnd, startingPoint));
			points.Add(new System.Windows.Point(capStart, startingPoint));

			segment = frame.CapToFeatureUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(capStart, startingPoint));
			points.Add(new System.Windows.Point(needleEnd, startingPoint));

			segment = frame.BaseFeatureUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleEnd, startingPoint));
			points.Add(new System.Windows.Point(needleEnd, startingPoint));

			segment = frame.FeatureToBaseUnderside;
			points = segment.SegmentPoints;
			points.Add(new System.Windows.Point(needleEnd, startingPoint));
			points.Add(new System.Windows.Point(needleBase, startingPoint));
		}
	}
}
