/*
 * Maps latitudes in degrees to vertical pixel positions and back using the spherical Mercator
 * projection, so spacing grows toward the poles instead of staying linear. Latitudes are clamped
 * to ±85.05112878, projected with 0.5 × ln((1 + sin φ)/(1 − sin φ)), and measured downward from
 * the projected maximum, so the upper end of the range sits at the top. The projected maximum and
 * projected range are cached whenever the axis's actual minimum or maximum changes, and the
 * forward conversions read those cached fields. As in the horizontal scaler, an effective
 * viewport, when present, receives the whole range through a unit rectangle before the window
 * offset and zoom are applied.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps.Utilities;
using System.Windows;
using Synetors;

#region Documentation
/*************************************
 * 
 * Spherical Mercator scale algorithm
 * 
 *************************************/
#endregion // Documentation

namespace Synetors.Controls.Maps
{
    [System.Runtime.CompilerServices.WidgetModuleAttribute("GeographicMap")]
    public class SphericalMercatorVerticalScaler : Synetors.Controls.Charts.VerticalLinearScaler
    {
        /// <summary>
        /// Unit rectangle passed as the window so the general formula reduces to placing the range
        /// inside the effective viewport.
        /// </summary>
        System.Windows.Rect _unitRect = new System.Windows.Rect(0, 0, 1, 1);
        /// <summary>
        /// Projected value of the cached actual maximum; a latitude's distance below it in
        /// projected units is what gets scaled to pixels. This and the range field hold their
        /// default zero until OnPropertyChanged first sees an ActualMinimumValue or
        /// ActualMaximumValue change.
        /// </summary>
        private double _projectedMaximum;
        /// <summary>
        /// Projected maximum minus projected minimum, the divisor that maps projected distances
        /// onto the viewport height.
        /// </summary>
        private double _projectedRange;
        /// <summary>
        /// Latitude limits that the forward conversions and CalculateRange clamp to; projecting
        /// 85.05112878 gives about 3.1416, so the full clamped range spans about 6.2832 projected
        /// units.
        /// </summary>
        private static double _maximumValue = 85.05112878;
        private static double _minimumValue = -85.05112878;

		public static double MaximumValue { get { return SphericalMercatorVerticalScaler._maximumValue; } }
		public static double MinimumValue { get { return SphericalMercatorVerticalScaler._minimumValue; } }

        /// <summary>
        /// π / 180, multiplied in to turn degrees into radians for Math.Sin and divided out in
        /// GetUnprojectedValue.
        /// </summary>
        private const double DegreeAsRadian = 0.0174532925199432958;

        #region Methods

        #region GetUnscaledValue
        public override double GetUnscaledValue(double scaledValue, ScalerParams p)
        {
            if (!p.EffectiveViewportRect.IsEmpty)
            {
                // Undoes the window step of GetScaledValue, turning a window-relative position
                // back into a pixel position inside the effective viewport before the projection
                // is inverted.
                double value = scaledValue * p.WindowRect.Height + p.WindowRect.Top * p.ViewportRect.Height;
                return GetUnscaledValue(value, _unitRect, p.EffectiveViewportRect, p.IsInverted);
            }

            return GetUnscaledValue(scaledValue, p.WindowRect, p.ViewportRect, p.IsInverted);
        }
        #endregion // GetUnscaledValue

        #region GetScaledValue
        public override double GetScaledValue(double unscaledValue, ScalerParams p)
        {
            if (!p.EffectiveViewportRect.IsEmpty)
            {
                // The inner call places the latitude within the effective viewport through the
                // unit rectangle; the subtraction and division then apply the window's top offset
                // and zoom.
                return (GetScaledValue(unscaledValue, _unitRect, p.EffectiveViewportRect, p.IsInverted) - p.WindowRect.Top * p.ViewportRect.Height) / p.WindowRect.Height;
            }

            return GetScaledValue(unscaledValue, p.WindowRect, p.ViewportRect, p.IsInverted);
        }
        #endregion // GetScaledValue

        /// <summary>
        /// Returns the list as a double array when it is one so the loop can index it directly;
        /// otherwise null, and the IList indexer is used.
        /// </summary>
        private double[] AsArray(IList<double> values_)
        {
            if (values_ is double[])
                return (double[])values_;

            return null;
        }
        #region GetScaledValueList
        /// <summary>
        /// Overwrites count values from startIndex in place with pixel positions, inlining the
        /// clamp, projection and window math of the single-value path so each item needs only
        /// Math.Sin and Math.Log.
        /// </summary>
        public override void GetScaledValueList(IList<double> unscaledValues, int startIndex, int count, ScalerParams p)
        {
            double unscaledValue;

            // TFS51693
            System.Windows.Rect windowRect = p.WindowRect;
            System.Windows.Rect viewportRect = p.ViewportRect;
            System.Windows.Rect effectiveViewportRect = p.EffectiveViewportRect;
            bool isInverted = p.IsInverted;

            // Chooses once, for the whole batch, between the effective-viewport formula and the
            // plain viewport formula.
            bool e = !effectiveViewportRect.IsEmpty;

            // TFS51693
            // Grab more in-line.
            double actualRange = this.ActualRange;
            double actualMinimumValue = this.CachedActualMinimumValue;
            double effectiveTop = effectiveViewportRect.Top;
            double effectiveHeight = effectiveViewportRect.Height;
            double windowTop = windowRect.Top;
            double windowHeight = windowRect.Height;
            double viewportTop = viewportRect.Top;
            double viewportHeight = viewportRect.Height;
            double _unitRect_Top = _unitRect.Top;
            double _unitRect_Height = _unitRect.Height;

            // TFS51693
            double[] arr = AsArray(unscaledValues);
            bool fastAccess = false;
            if (arr != null)
                fastAccess = true;

            double toRadian = SphericalMercatorVerticalScaler.DegreeAsRadian;
            double s, l, gsv;
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // TFS51693
                // null check is removed for each item.
                if (fastAccess)
                    unscaledValue = arr[i];
                else
                    unscaledValue = unscaledValues[i];

                if (e)
                {
                    // TFS51693
                    unscaledValue = unscaledValue < _minimumValue ? _minimumValue : unscaledValue > _maximumValue ? _maximumValue : unscaledValue;
                    // Clamping first keeps the sine away from ±1, where (1 − s) or (1 + s) would
                    // reach zero and the logarithm would become infinite.
                    s = Math.Sin(unscaledValue * toRadian);
                    l = 0.5 * Math.Log((1d + s) / (1d - s));
                    // Worked example: over the full clamped range, latitude 0 projects to 0, so
                    // with an effective height of 800 the offset is (3.1416 − 0) × 800 / 6.2832 =
                    // 400, the middle.
                    gsv = (_projectedMaximum - l) * effectiveHeight / _projectedRange;
                    gsv = effectiveTop + gsv;
                    // With the unit rectangle's top 0 and height 1 this reduces to (gsv −
                    // windowTop × viewportHeight) / windowHeight.
                    gsv = ((gsv - _unitRect_Top * effectiveHeight) / _unitRect_Height - windowTop * viewportHeight) / windowHeight;

                    // TFS51693
                    if (fastAccess)
                        arr[i] = gsv;
                    else
                        unscaledValues[i] = gsv;
                }
                else
                {
                    // TFS51693
                    unscaledValue = unscaledValue < _minimumValue ? _minimumValue : unscaledValue > _maximumValue ? _maximumValue : unscaledValue;
                    s = Math.Sin(unscaledValue * toRadian);
                    l = 0.5 * Math.Log((1d + s) / (1d - s));
                    // Same projection measured against the plain viewport height; latitude
                    // 85.05112878 gives l equal to the projected maximum and an offset of 0, the
                    // top edge.
                    gsv = (_projectedMaximum - l) * viewportHeight  / _projectedRange;
                    gsv = viewportTop + gsv;
                    gsv = (gsv - windowTop * viewportHeight) / windowHeight;

                    // TFS51693
                    if (fastAccess)
                        arr[i] = gsv;
                    else
                        unscaledValues[i] = gsv;
                }
            }
        }
        #endregion // GetScaledValueList

        #region CalculateRange 
        /// <summary>
        /// Ignores the passed minimum and maximum and clamps the axis's own limits to the latitude
        /// bounds, so a setting of −90 to 90 becomes −85.05112878 to 85.05112878.
        /// </summary>
        public override void CalculateRange(NumericAxisBase target, double minimumValue, double maximumValue, out double actualMinimumValue, out double actualMaximumValue)
        {
            actualMinimumValue = Clamp(target.MinimumValue);
            actualMaximumValue = Clamp(target.MaximumValue);
        }
        #endregion // CalculateRange

        /// <summary>
        /// Refreshes the cached projection values whenever the actual range changes; the forward
        /// conversions read only these fields, so they must be current before any scaling.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            base.OnPropertyChanged(propertyName, oldValue, newValue);

            if (propertyName == "ActualMinimumValue" || propertyName == "ActualMaximumValue")
            {
                this._projectedMaximum = GetProjectedValue(this.CachedActualMaximumValue);
                this._projectedRange = GetProjectedValue(CachedActualMaximumValue) - GetProjectedValue(CachedActualMinimumValue);
            }
        }

        #region Private Methods

        private double GetUnscaledValue(double scaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
        {
            // Converts the incoming pixel position into a distance below the top of the whole map,
            // the reverse of the window step.
            double value = (scaledValue - viewportRect.Top) * windowRect.Width + windowRect.Top * viewportRect.Height;

            // Turns that pixel distance into projected units and subtracts it from the projected
            // maximum; 400 pixels on an 800-pixel height with range 6.2832 gives 3.1416 − 3.1416 =
            // 0, which unprojects to latitude 0.
            value = GetProjectedValue(CachedActualMaximumValue) - value / (viewportRect.Height / this._projectedRange);

            return GetUnprojectedValue(value);
        }

        private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
        {
            // Adds the viewport's top to the projected pixel offset and then removes the window's
            // top offset.
            return (viewportRect.Top + GetScaledValue(unscaledValue, viewportRect.Height) - windowRect.Top * viewportRect.Height) / windowRect.Width;            
        }

        private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, bool isInverted)
        {
            return (GetScaledValue(unscaledValue, effectiveViewportRect.Height) - windowRect.Top * viewportRect.Height) / windowRect.Width;
        }

        /// <summary>
        /// Shared forward step: clamps the latitude, projects it and returns its pixel distance
        /// below the top for the given height.
        /// </summary>
        private double GetScaledValue(double unscaledValue, double viewportHeight)
        {
            // Nested conditional acting as a clamp: values at or below the minimum become the
            // minimum and values at or above the maximum become the maximum.
            unscaledValue = unscaledValue > _minimumValue ? unscaledValue < _maximumValue ? unscaledValue : _maximumValue : _minimumValue;
            var value = GetProjectedValue(unscaledValue);

            return (_projectedMaximum - value) * viewportHeight / this._projectedRange;
        }

        /// <summary>
        /// Mercator projection of a latitude in degrees; 0 maps to 0 and the result is odd, so −30
        /// maps to minus the value for 30, while unclamped ±90 give ±infinity.
        /// </summary>
        public static double GetProjectedValue(double value)
        {
            double sinValue = Math.Sin(value * DegreeAsRadian);

            return 0.5 * Math.Log((1 + sinValue) / (1 - sinValue));
        }

        /// <summary>
        /// Inverse of GetProjectedValue: with e^(2y), the ratio (e^(2y) − 1)/(e^(2y) + 1) equals
        /// the sine of the latitude, whose arcsine is converted back to degrees; 0 returns 0.
        /// </summary>
        public static double GetUnprojectedValue(double value)
        {
            value = Math.Exp(2 * value);

            return Math.Asin((value - 1) / (value + 1)) / DegreeAsRadian;
        }
		/// <summary>
		/// Clamps to the static latitude limits, the same bounds used by the forward conversions.
		/// </summary>
		private double Clamp(double value)
		{
			return MathUtil.Clamp(value, MinimumValue, MaximumValue);
		}
		#endregion // Private Methods

        #endregion // Methods

        #region Constructors

        public SphericalMercatorVerticalScaler()
        {
            
        }
        #endregion // Constructors
	}
}
