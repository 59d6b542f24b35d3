/*
 * Computes the corner points and arc radii of a ring-shaped chart slice, in viewport coordinates.
 * GetSliceCoords finds where the two angles cross the inner and outer radii in world space. It
 * then maps each point and both radii to the viewport through ViewportUtils. GetRoundedSliceCoords
 * calls it twice, once with the sweep narrowed and once with the radii inset, and merges the two
 * results into one object that also marks where each rounded corner begins and ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace Synetors.Controls.Charts
{
    internal class SliceCoords
    {
        /// <summary>
        /// GetSliceCoords sets A, B, C and D to the inner-start, outer-start, outer-end and
        /// inner-end points; GetRoundedSliceCoords replaces B and D with points from an inset
        /// slice.
        /// </summary>
        public System.Windows.Point A
        {
            get;
            set;
        }
        public System.Windows.Point B
        {
            get;
            set;
        }
        public System.Windows.Point C
        {
            get;
            set;
        }
        public System.Windows.Point D
        {
            get;
            set;
        }
        /// <summary>
        /// The 2-suffixed points are set only by GetRoundedSliceCoords; otherwise they keep the
        /// default point (0,0).
        /// </summary>
        public System.Windows.Point A2
        {
            get;
            set;
        }
        public System.Windows.Point B2
        {
            get;
            set;
        }
        public System.Windows.Point C2
        {
            get;
            set;
        }
        public System.Windows.Point D2
        {
            get;
            set;
        }
        /// <summary>
        /// True when the sweep exceeds pi radians.
        /// </summary>
        public bool IsLargeArc
        {
            get;
            set;
        }
        /// <summary>
        /// Radii in viewport units, held as separate X and Y lengths because each axis is
        /// transformed on its own.
        /// </summary>
        public System.Windows.Size OuterSize
        {
            get;
            set;
        }
        public System.Windows.Size InnerSize
        {
            get;
            set;
        }
        /// <summary>
        /// Set only by GetRoundedSliceCoords, as the viewport-sized corner radii after any
        /// clamping.
        /// </summary>
        public System.Windows.Size CornerSize
        {
            get;
            set;
        }
        /// <summary>
        /// Angles are in radians, and their order does not matter because min and max are taken.
        /// Zero is the inner radius in world units.
        /// </summary>
        public static SliceCoords GetSliceCoords(System.Windows.Rect windowRect, System.Windows.Rect viewportRect, System.Windows.Rect effectiveViewportRect, double startAngle, double endAngle, double zero, double radius, System.Windows.Point center)
        {
            double minAngle = Math.Min(startAngle, endAngle);
            double maxAngle = Math.Max(startAngle, endAngle);
            double minCos = Math.Cos(minAngle);
            double minSin = Math.Sin(minAngle);
            // A negative zero gives an inner radius of 0, so A and D both land on the center.
            double innerRadius = Math.Max(0.0, zero);
            double outerRadius = radius;
            double innerStartX = center.X + minCos * innerRadius;
            double innerStartY = center.Y + minSin * innerRadius;
            double outerStartX = center.X + minCos * outerRadius;
            double outerStartY = center.Y + minSin * outerRadius;
            double maxCos = Math.Cos(maxAngle);
            double maxSin = Math.Sin(maxAngle);
            double innerEndX = center.X + maxCos * innerRadius;
            double innerEndY = center.Y + maxSin * innerRadius;
            double outerEndX = center.X + maxCos * outerRadius;
            double outerEndY = center.Y + maxSin * outerRadius;
            // Points are built in world space first, so the transform can scale X and Y
            // differently.
            innerStartX = ViewportUtils.TransformXToViewport(innerStartX, windowRect, viewportRect, effectiveViewportRect);
            innerStartY = ViewportUtils.TransformYToViewport(innerStartY, windowRect, viewportRect, effectiveViewportRect);
            outerStartX = ViewportUtils.TransformXToViewport(outerStartX, windowRect, viewportRect, effectiveViewportRect);
            outerStartY = ViewportUtils.TransformYToViewport(outerStartY, windowRect, viewportRect, effectiveViewportRect);
            innerEndX = ViewportUtils.TransformXToViewport(innerEndX, windowRect, viewportRect, effectiveViewportRect);
            innerEndY = ViewportUtils.TransformYToViewport(innerEndY, windowRect, viewportRect, effectiveViewportRect);
            outerEndX = ViewportUtils.TransformXToViewport(outerEndX, windowRect, viewportRect, effectiveViewportRect);
            outerEndY = ViewportUtils.TransformYToViewport(outerEndY, windowRect, viewportRect, effectiveViewportRect);
            System.Windows.Point innerStart = new System.Windows.Point(innerStartX, innerStartY);
            System.Windows.Point outerStart = new System.Windows.Point(outerStartX, outerStartY);
            System.Windows.Point outerEnd = new System.Windows.Point(outerEndX, outerEndY);
            System.Windows.Point innerEnd = new System.Windows.Point(innerEndX, innerEndY);
            double outerRadiusX = ViewportUtils.TransformXToRadiusLength(outerRadius, windowRect, viewportRect, effectiveViewportRect);
            double outerRadiusY = ViewportUtils.TransformYToRadiusLength(outerRadius, windowRect, viewportRect, effectiveViewportRect);
            double innerRadiusX = ViewportUtils.TransformXToRadiusLength(innerRadius, windowRect, viewportRect, effectiveViewportRect);
            double innerRadiusY = ViewportUtils.TransformYToRadiusLength(innerRadius, windowRect, viewportRect, effectiveViewportRect);
            // For example, angles 0 and 4 give a sweep of 4, which is greater than pi, so
            // IsLargeArc is true.
            return new SliceCoords
            {
                A = innerStart,
                B = outerStart,
                C = outerEnd,
                D = innerEnd,
                IsLargeArc = (maxAngle - minAngle > 3.1415926535897931),
                OuterSize = new System.Windows.Size(outerRadiusX, outerRadiusY),
                InnerSize = new System.Windows.Size(innerRadiusX, innerRadiusY)
            };
        }
        internal static SliceCoords GetRoundedSliceCoords(System.Windows.Rect windowRect, System.Windows.Rect viewportRect, System.Windows.Rect effectiveViewportRect, double startAngle, double endAngle, double zero, double radius, System.Windows.Point center, double radiusX, double radiusY)
        {
            // radiusY arrives in viewport units and is turned back into a world length using the X
            // transform.
            double cornerRadius = ViewportUtils.TransformXFromRadiusLength(radiusY, windowRect, viewportRect, effectiveViewportRect);
            double thickness = radius - zero;
            if (thickness < 0.0)
            {
                return null;
            }
            // Callers must handle null, which is returned when the ring is thinner than 2 viewport
            // units or has a negative thickness.
            if (ViewportUtils.TransformXToRadiusLength(thickness, windowRect, viewportRect, effectiveViewportRect) < 2.0)
            {
                return null;
            }
            // With radius 100 and zero 40, thickness is 60, so a corner radius of 50 is clamped to
            // 30, and radiusY is recomputed to match.
            if (cornerRadius * 2.0 > thickness)
            {
                cornerRadius = thickness / 2.0;
                radiusY = ViewportUtils.TransformXToRadiusLength(cornerRadius, windowRect, viewportRect, effectiveViewportRect);
            }
            // The corner angle is the angle that radiusX, as a world length, subtends at radius
            // minus cornerRadius. For example, atan(10/70) is about 0.142.
            double cornerAngle = Math.Atan(ViewportUtils.TransformXFromRadiusLength(radiusX, windowRect, viewportRect, effectiveViewportRect) / (radius - cornerRadius));
            // If the sweep is only 0.2, then 0.284 is greater than 0.2, so the angle becomes 0.1
            // and radiusX is recomputed from its tangent.
            if (cornerAngle * 2.0 > Math.Abs(endAngle - startAngle))
            {
                cornerAngle = Math.Abs(endAngle - startAngle) / 2.0;
                radiusX = ViewportUtils.TransformXToRadiusLength(Math.Tan(cornerAngle) * (radius - cornerRadius), windowRect, viewportRect, effectiveViewportRect);
            }
            // The outer slice keeps the full radii over the narrowed sweep. The inner slice keeps
            // the full sweep over radii inset by cornerRadius, with the inner inset scaled by
            // zero/radius; for example, 40 + 30*0.4 gives 52.
            SliceCoords outerSlice = SliceCoords.GetSliceCoords(windowRect, viewportRect, effectiveViewportRect, startAngle + cornerAngle, endAngle - cornerAngle, zero, radius, center);
            SliceCoords innerSlice = SliceCoords.GetSliceCoords(windowRect, viewportRect, effectiveViewportRect, startAngle, endAngle, zero + cornerRadius * (zero / radius), radius - cornerRadius, center);
            // B2 and D2 must copy the narrowed points before B and D are overwritten with the
            // inset slice's points.
            outerSlice.B2 = outerSlice.B;
            outerSlice.D2 = outerSlice.D;
            outerSlice.A2 = innerSlice.A;
            outerSlice.B = innerSlice.B;
            outerSlice.C2 = innerSlice.C;
            outerSlice.D = innerSlice.D;
            outerSlice.CornerSize = new System.Windows.Size(radiusX, radiusY);
            return outerSlice;
        }
    }
}
