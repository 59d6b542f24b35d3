using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Synetors.Controls.Charts
{
	internal class PolarAxes
	{
		#region Members

		/// <summary>
		/// Polar positions are built around the middle of the unit square before viewport
		/// transforms are applied.
		/// </summary>
		Point center = new Point(.5, .5);
		#endregion // Members

		#region Constructor
		public PolarAxes(NumericRadiusAxis radiusAxis, NumericAngleAxis angleAxis)
		{
			RadiusAxis = radiusAxis;
			AngleAxis = angleAxis;
		}
		#endregion // Constructor

		#region Properties
		public NumericRadiusAxis RadiusAxis { get; set; }

		public NumericAngleAxis AngleAxis { get; set; }
		#endregion // Properties

		#region Public Methods

		#region GetXValue
		/// <summary>
		/// Returns the value for the angle in X
		/// </summary>
		/// <param name="angle">Angle value</param>
		/// <param name="radius">Angle Radius</param>
		/// <param name="windowRect">WindowRect of axis, normally lateral axis</param>
		/// <param name="viewportRect">ViewportRect of axis, normally lateral axis</param>
		/// <param name="effectiveViewport">Effective Viewport of axis, normally lateral axis</param>
		/// <param name="cosStrategy">Return new anlge value - center.X + radius * cosStrategy(angle)</param>
		public double GetXValue(double angle, double radius, Rect windowRect, Rect viewportRect, Rect effectiveViewport, Func<double,double> cosStrategy)
		{
			// The caller supplies the cosine function; centre plus radius times its result gives
			// the unit-space X.
			double scaledX = center.X + radius * cosStrategy(angle);
			return ViewportUtils.TransformXToViewport(scaledX, windowRect, viewportRect, effectiveViewport);
		}
		#endregion // GetXValue

		#region GetScaledPoint
		/// <summary>
		/// Returns the point from the angle and radius values
		/// </summary>
		/// <param name="angleValue">Angle in axis</param>
		/// <param name="radiusValue">Radius in axis</param>
		/// <param name="windowRect">WindowRect for both axis</param>
		/// <param name="viewportRect">ViewportRect for both axis</param>
		/// <param name="effectiveViewportRect">Effective Viewport for both axis</param>
		/// <param name="angleLogarithmic">If the angle axis is logarithmic</param>
		/// <param name="angleInverted">If the angle axis is inverted</param>
		/// <param name="radiusLogarithmic">If the radius axis is logarithmic</param>
		/// <param name="radiusInverted">If the radius axis is inverted</param>
		/// <param name="radiusExtentScale">The RadiusAxis' ActualRadiusExtentScale.</param>
		/// <param name="innerRadiusExtentScale">The RadiusAxis' ActualInnerRadiusExtentScale</param>
		public Point GetScaledPoint(double angleValue, double radiusValue, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, bool angleLogarithmic, bool angleInverted, bool radiusLogarithmic, bool radiusInverted, double radiusExtentScale, double innerRadiusExtentScale)
		{
			double angle = this.AngleAxis.GetScaledAngle(angleValue, angleLogarithmic, angleInverted);
			double radius = this.RadiusAxis.GetScaledValue(radiusValue, radiusLogarithmic, radiusInverted, radiusExtentScale, innerRadiusExtentScale);
			double centerX = center.X;
			double centerY = center.Y;
			// Math.Cos and Math.Sin expect radians, so GetScaledAngle must return radians.
			double scaledX = centerX + radius * Math.Cos(angle);
			double scaledY = centerY + radius * Math.Sin(angle);
			double transformedX = ViewportUtils.TransformXToViewport(scaledX, windowRect, viewportRect, effectiveViewportRect);
			scaledY = ViewportUtils.TransformYToViewport(scaledY, windowRect, viewportRect, effectiveViewportRect);
			return new Point(transformedX,scaledY);
		}
		#endregion // GetScaledPoint

		#region GetScaledPoints
		/// <summary>
		/// This method scales the points in the chart adapting them to the chart view port and window.
		/// </summary>
		/// <param name="points">Receives the scaled points</param>
		/// <param name="angleColumn">Angle values in axis</param>
		/// <param name="radiusColumn">Radius values in axis</param>
		/// <param name="windowRect">WindowRect for both axis</param>
		/// <param name="viewportRect">ViewportRect for both axis</param>
		/// <param name="effectiveViewportRect">Effective Viewport for both axis</param>
		/// <param name="cosStrategy">Returns the cosine factor for the item index and scaled angle</param>
		/// <param name="sinStrategy">Returns the sine factor for the item index and scaled angle</param>
		/// <param name="excludeOutOfRange">Whether out of range values should be excluded</param>
		public void GetScaledPoints(IList<Point> points, IList<double> angleColumn, IList<double> radiusColumn, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, Func<int,double,double> cosStrategy, Func<int, double, double> sinStrategy, bool excludeOutOfRange)
		{
			// Only pairs present in both columns are scaled; a null column gives zero points,
			// leaving the list empty after the clear below.
			int radiusItemsCount = Math.Min(angleColumn != null ? angleColumn.Count : 0, radiusColumn != null ? radiusColumn.Count : 0);

			// The caller's list is reused, so it is emptied first; otherwise points from an
			// earlier pass would stay in front of the new ones.
			points.Clear();

			double angle;
			double radius;
			double centerX = center.X;
			double centerY = center.Y;
			double scaledX, scaledY;

			// The bounds are ordered with Min/Max so the range test still holds when an axis
			// reports its actual minimum above its actual maximum.
			double minAngle = Math.Min(this.AngleAxis.ActualMinimumValue, this.AngleAxis.ActualMaximumValue);
			double maxAngle = Math.Max(this.AngleAxis.ActualMinimumValue, this.AngleAxis.ActualMaximumValue);
			double minRadius = Math.Min(this.RadiusAxis.ActualMaximumValue, this.RadiusAxis.ActualMinimumValue);
			double maxRadius = Math.Max(this.RadiusAxis.ActualMaximumValue, this.RadiusAxis.ActualMinimumValue);
			bool angleLogarithmic = this.AngleAxis.IsReallyLogarithmic;
			bool angleInverted = this.AngleAxis.IsInverted;
			bool radiusLogarithmic = this.RadiusAxis.IsReallyLogarithmic;
			bool radiusInverted = this.RadiusAxis.IsInverted;
			double radiusExtentScale = this.RadiusAxis.ActualRadiusExtentScale;
			double innerRadiusExtentScale = this.RadiusAxis.ActualInnerRadiusExtentScale;
			var windowMinMax = NumericScaler.UnitRect;
			for (int i = 0; i < radiusItemsCount; i++)
			{
				// A point is scaled when both values lie inside the axis ranges, or when either
				// value is NaN. NaN is let through so it reaches the scaling step rather than
				// being range-tested, since every comparison with NaN is false.
				if (
						(angleColumn[i] <= maxAngle
						&& angleColumn[i] >= minAngle 
						&& radiusColumn[i] <= maxRadius
						&& radiusColumn[i] >= minRadius) 
						|| (double.IsNaN(angleColumn[i]) || double.IsNaN(radiusColumn[i])))
				{
					angle = this.AngleAxis.GetScaledAngle(angleColumn[i], angleLogarithmic, angleInverted);
					radius = RadiusAxis.GetScaledValue(radiusColumn[i], radiusLogarithmic, radiusInverted, radiusExtentScale, innerRadiusExtentScale);
					scaledX = centerX + radius * cosStrategy(i, angle);
					scaledY = centerY + radius * sinStrategy(i, angle);
					// The value is placed into the effective viewport, made relative to the
					// viewport again, and only then zoomed by the window, so the plot stays inside
					// the effective area.
					if (!effectiveViewportRect.IsEmpty)
					{
						// Transform scaled X to Unscaled coordinate system
						double unscaledEffectiveViewportX = effectiveViewportRect.Left + effectiveViewportRect.Width * (scaledX - windowMinMax.Left) / windowMinMax.Width;

						// Transform unscaled X to viewport coordinates using simplified logic
						double unscaledViewportX = (unscaledEffectiveViewportX - viewportRect.Left) / viewportRect.Width;

						// Apply window scaling to get final coordinates
						scaledX = viewportRect.Left + viewportRect.Width * (unscaledViewportX - windowRect.Left) / windowRect.Width;
					}
					else
					{
						// With no effective viewport the window zoom is applied directly, e.g.
						// viewport Left 0, Width 400, window Left 0.25, Width 0.5, scaledX 0.5
						// gives 400 * 0.25 / 0.5 = 200.
						scaledX = viewportRect.Left + viewportRect.Width * (scaledX - windowRect.Left) / windowRect.Width;
					}
					if (!effectiveViewportRect.IsEmpty)
					{
						// Transform scaled Y to Unscaled coordinate system
						double unscaledEffectiveViewportY = effectiveViewportRect.Top + effectiveViewportRect.Height * (scaledY - windowMinMax.Top) / windowMinMax.Height;

						// Transform unscaled Y to viewport coordinates using simplified logic
						double unscaledViewportY = (unscaledEffectiveViewportY - viewportRect.Top) / viewportRect.Height;

						// Apply window scaling to get final coordinates
						scaledY = viewportRect.Top + viewportRect.Height * (unscaledViewportY - windowRect.Top) / windowRect.Height;
					}
					else
					{
						scaledY = viewportRect.Top + viewportRect.Height * (scaledY - windowRect.Top) / windowRect.Height;
					}

					Point logicalPosition = new Point(scaledX, scaledY);
					points.Add(logicalPosition);
				}
				else
				{
					// Out-of-range items still get an entry, so the output index always matches
					// the input index and the series shows a gap there.
					points.Add(new Point(double.NaN, double.NaN));
				}
			}
		}
		#endregion // GetScaledPoints

		#region GetUnscaledValues


		/// <summary>
		/// Inverse of GetScaledPoint: takes a screen position back to unit space, then to a polar
		/// angle and radius relative to the centre.
		/// </summary>
		public void GetUnscaledValues(double scaledXValue, double scaledYValue, Rect windowRect, Rect viewportRect, Rect effectiveViewport, out double unscaledAngle, out double unscaledRadius)
		{
			double x = ViewportUtils.TransformXFromViewport(scaledXValue, windowRect, viewportRect, effectiveViewport);
			double y = ViewportUtils.TransformYFromViewport(scaledYValue, windowRect, viewportRect, effectiveViewport);

			// At the exact centre this is 0, so the division below gives NaN and Acos returns NaN
			// for the angle.
			double scaledRadius = Math.Sqrt(Math.Pow(x - center.X, 2) + Math.Pow(y - center.Y, 2));

			// Acos of the normalized X offset yields the angle in radians,
			// limited to the range between 0 and Pi.
			double scaledAngle = Math.Acos(((x - center.X) / scaledRadius));
			// Acos only yields 0 to Pi, so the sign of the Y offset picks the other half. For
			// example, an X offset of 0 and a Y offset of -0.2 give Acos(0) = Pi/2, which becomes
			// 3Pi/2, and Sin(3Pi/2) = -1 matches the offset.
			if ((y - center.Y) < 0)
			{
				// for a negative value of y subtract angle from 2* Pi and reverse the angle

				scaledAngle = (2 * Math.PI) - scaledAngle;
			}
			unscaledAngle = this.AngleAxis.GetUnscaledAngle(scaledAngle);

			unscaledRadius = this.RadiusAxis.GetUnscaledValue(scaledRadius);
		}
		#endregion // GetUnscaledValues
		#region GetYValue
		/// <summary>
		/// Returns the value for the angle in Y
		/// </summary>
		/// <param name="angle">Angle value</param>
		/// <param name="radius">Angle Radius</param>
		/// <param name="windowRect">WindowRect of axis, normally lateral axis</param>
		/// <param name="viewportRect">ViewportRect of axis, normally lateral axis</param>
		/// <param name="effectiveViewport">Effective Viewport of axis, normally lateral axis</param>
		/// <param name="sinStrategy">Return new angle value -  center.Y + radius *sinStrategy</param>
		public double GetYValue(double angle, double radius, Rect windowRect, Rect viewportRect, Rect effectiveViewport, Func<double,double>  sinStrategy)
		{
			double scaledY = center.Y + radius * sinStrategy(angle);
			return ViewportUtils.TransformYToViewport(scaledY, windowRect, viewportRect, effectiveViewport);
		}
		#endregion // GetYValue
		#endregion // Public Methods
	}
}
