/*
 * Maps axis values to horizontal pixel positions and back for the spherical Mercator map, where
 * the horizontal direction stays linear. A value is normalized against the cached minimum and
 * range, optionally mirrored, and then placed in pixels through the window rectangle (the visible
 * fraction of the world, in 0–1 units) and the viewport rectangle. When an effective viewport is
 * present, the whole range is first laid into it through a unit rectangle, and the window offset
 * and zoom are applied afterwards; otherwise the window maps straight onto the viewport. The batch
 * method repeats the single-value math inline and writes results back into the list.
 */
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Maps.Utilities;
using Synetors.Controls.Charts;
using Synetors.Controls.Maps;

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
    public class SphericalMercatorHorizontalScaler : Synetors.Controls.Charts.HorizontalLinearScaler
	{
        /// <summary>
        /// Unit rectangle passed as the window so the general window-to-viewport formula reduces to
        /// placing a 0–1 fraction inside the effective viewport.
        /// </summary>
        System.Windows.Rect _unitRect = new System.Windows.Rect(0, 0, 1, 1);

		#region Methods

        #region GetUnscaledValue
        public override double GetUnscaledValue(double scaledValue, ScalerParams p)
		{
			if (!p.EffectiveViewportRect.IsEmpty)
			{
                // Undoes the final window step of GetScaledValue: with window left 0.25, width 0.5
                // and viewport width 800, a scaled 400 becomes 400 × 0.5 + 0.25 × 800 = 400 in
                // effective-viewport pixels, which the unit-rectangle mapping then turns back into
                // a data value.
                double value = scaledValue * p.WindowRect.Width + p.WindowRect.Left * p.ViewportRect.Width;
                return GetUnscaledValue(value, _unitRect, p.EffectiveViewportRect, p.IsInverted);
			}

			// Without an effective viewport the window maps directly onto the viewport, the
			// reverse of the plain branch of GetScaledValue.
			return GetUnscaledValue(scaledValue, p.WindowRect, p.ViewportRect, p.IsInverted);
        }
        #endregion // GetUnscaledValue

        #region GetScaledValue
        public override double GetScaledValue(double unscaledValue, ScalerParams p)
		{
			if (!p.EffectiveViewportRect.IsEmpty)
			{
				// Worked example: minimum −180 and maximum 180 normalize a value of 0 to 0.5; an
				// effective viewport at left 0, width 800 puts it at 400; window left 0.25, width
				// 0.5 with viewport width 800 gives (400 − 200) / 0.5 = 400.
				return (GetScaledValue(unscaledValue, _unitRect, p.EffectiveViewportRect, p.IsInverted) - p.WindowRect.Left * p.ViewportRect.Width) / p.WindowRect.Width;
			}

			return GetScaledValue(unscaledValue, p.WindowRect, p.ViewportRect, p.IsInverted);
        }
        #endregion // GetScaledValue

        /// <summary>
        /// Returns the list as a double array when it is one, so the batch loop can index the array
        /// directly; any other list type yields null and the loop falls back to the IList indexer.
        /// </summary>
        private double[] AsArray(IList<double> values_)
        {
            if (values_ is double[])
                return (double[])values_;

            return null;
        }
        #region GetScaledValueList
        /// <summary>
        /// Converts count values starting at startIndex in place, overwriting each data value with
        /// its pixel position; entries outside that span are left as they are. Rectangles, range
        /// and minimum are copied into locals once so the loop does not read properties per item.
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
            // plain window-to-viewport formula.
            bool e = !effectiveViewportRect.IsEmpty;

            // TFS51693
            // Inlined.
            double actualRange = this.ActualRange;
            double actualMinimumValue = this.CachedActualMinimumValue;
            double effLeft = effectiveViewportRect.Left;
            double effWidth = effectiveViewportRect.Width;
            double wndLeft = windowRect.Left;
            double wndWidth = windowRect.Width;
            double vwpLeft = viewportRect.Left;
            double vwpWidth = viewportRect.Width;
            double _unitRect_Left = _unitRect.Left;
            double _unitRect_Width = _unitRect.Width;

            // TFS51693
            double[] arr = AsArray(unscaledValues);
            bool fastAccess = false;
            if (arr != null)
                fastAccess = true;

            // Indices run from startIndex to startIndex + count − 1; a count of zero leaves the
            // list unchanged.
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
                    // Inlined the inner method and cache the static instances as local vars.
                    double gsv = (unscaledValue - actualMinimumValue) / actualRange;
                    // Mirroring the 0–1 fraction with 1 − fraction flips the axis direction when
                    // it is inverted.
                    if (isInverted)
                        gsv = 1 - gsv;

                    // Because the unit rectangle has left 0 and width 1, this reduces to effLeft +
                    // effWidth × fraction.
                    gsv = effLeft + effWidth * (gsv - _unitRect_Left) / _unitRect_Width;
                    // Applies the window offset and zoom, matching the single-value
                    // GetScaledValue.
                    gsv = (gsv - wndLeft * vwpWidth) / wndWidth;

                    // TFS51693
                    if (fastAccess)
                        arr[i] = gsv;
                    else
                        unscaledValues[i] = gsv;
                }
                else
                {
                    // TFS51693
                    // Inlined the inner method and cache the static instances as local vars.
                    double gsv = (unscaledValue - actualMinimumValue) / actualRange;
                    if (isInverted) gsv = 1 - gsv;

                    // Worked example: with viewport left 0, width 800 and window left 0.25, width
                    // 0.5, a normalized 0.5 lands at 800 × (0.5 − 0.25) / 0.5 = 400.
                    gsv = vwpLeft + vwpWidth * (gsv - wndLeft) / wndWidth;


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
        /// Ignores the minimum and maximum passed in and takes the axis's own MinimumValue and
        /// MaximumValue unchanged, so the range is exactly what the axis specifies.
        /// </summary>
        public override void CalculateRange(NumericAxisBase target, double minimumValue, double maximumValue, out double actualMinimumValue, out double actualMaximumValue)
        {
            actualMinimumValue = target.MinimumValue;
            actualMaximumValue = target.MaximumValue;
        } 
        #endregion // CalculateRange

		#region Private Methods

		private double GetUnscaledValue(double scaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
		{
			// Inverts the window-to-viewport mapping: the pixel offset from the viewport's left
			// edge, scaled by window width over viewport width, plus the window's left gives the
			// 0–1 world fraction.
			double unscaledValue = windowRect.Left + windowRect.Width * (scaledValue - viewportRect.Left) / (viewportRect.Width);

			if (isInverted)
				unscaledValue = 1 - unscaledValue;

            // Scales the world fraction back out to a data value; for example 0.5 with minimum
            // −180 and range 360 gives 0.
            return CachedActualMinimumValue + unscaledValue * ActualRange;
		}

		private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
		{
			// Normalizes the value to a 0–1 fraction of the axis range before the window and
			// viewport are applied.
			double scaledValue = (unscaledValue - CachedActualMinimumValue) / ActualRange;

			if (isInverted)
				scaledValue = 1 - scaledValue;

			return (viewportRect.Left + viewportRect.Width * (scaledValue - windowRect.Left) / windowRect.Width);
		}

		private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, bool isInverted)
		{
			double scaledValue = (unscaledValue - CachedActualMinimumValue) / ActualRange;

			if (isInverted)
				scaledValue = 1 - scaledValue;
			
			return (viewportRect.Left + viewportRect.Width * (scaledValue - windowRect.Left) / windowRect.Width);
		}
		#endregion // Private Methods

		#endregion // Methods
	}
}
