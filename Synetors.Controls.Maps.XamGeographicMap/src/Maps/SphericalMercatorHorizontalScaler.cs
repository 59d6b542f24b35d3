using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	#region SphericalMercatorHorizontalScaler class

	/// <summary>
	/// Scaler to be used by HorizontalRange on a HorizontalNumericAxis
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// See member <see cref="HorizontalNumericAxis.HorizontalRange"/>.
	/// </para>
	/// <para class="body">
	///  This type is not intended to be used directly.
	/// </para>
	/// </remarks>
    [WidgetModule("GeographicMap")]
	public class SphericalMercatorHorizontalScaler : HorizontalLinearScaler
	{
		private Rect _unitRect;

		#region Construction

		/// <summary>
		/// Constructs an instance of SphericalMercatorHorizontalScaler
		/// </summary>
		public SphericalMercatorHorizontalScaler()
		{
			_unitRect = new Rect(0, 0, 1, 1);
		}

		#endregion // Constructor

		#region Methods

		/// <summary>
		/// Gets the unscaled value that corresponds to the scaled value.
		/// </summary>
		/// <param name="scaledValue">Scaled value to evaluate.</param>
		/// <param name="p">Scaling parameters.</param>
		/// <returns>The unscaled value that corresponds to the scaled value.</returns>
		public override double GetUnscaledValue(double scaledValue, ScalerParams p)
		{
			Rect effectiveViewportRect = p.EffectiveViewportRect;

			if (!effectiveViewportRect.IsEmpty)
			{
				double val1 = scaledValue * p.WindowRect.Width + p.WindowRect.Left * p.ViewportRect.Width;
				double val2 = GetUnscaledValue(val1, _unitRect, p.EffectiveViewportRect, p.IsInverted);
				return val2;
			}

			return this.GetUnscaledValue(scaledValue, p.WindowRect, p.ViewportRect, p.IsInverted);
		}

		/// <summary>
		/// Gets the scaled value that corresponds to the unscaled value.
		/// </summary>
		/// <param name="unscaledValue">Unscaled value to evaluate.</param>
		/// <param name="p">Scaling parameters.</param>
		/// <returns>The scaled value that corresponds to the unscaled value.</returns>
		public override double GetScaledValue(double unscaledValue, ScalerParams p)
		{
			Rect effectiveViewportRect = p.EffectiveViewportRect;

			if (!effectiveViewportRect.IsEmpty)
			{
				double val1 = this.GetScaledValue(unscaledValue, _unitRect, p.EffectiveViewportRect, p.IsInverted);
				double val2 = (val1 - p.WindowRect.Left * p.ViewportRect.Width) / p.WindowRect.Width;
				return val2;
			}
			return this.GetScaledValue(unscaledValue, p.WindowRect, p.ViewportRect, p.IsInverted);
		}

		private double[] AsArray(IList<double> values_)
		{
#if !NET20
			if (values_ is double[])
				return (double[])values_;
#endif
			return null;
		}

        /// <summary>
        /// Converts the specified collection of unscaled values to a corresponding collection of scaled values.
        /// </summary>
        /// <param name="unscaledValues">The collection of unscaled values.</param>
        /// <param name="startIndex">The starting index.</param>
        /// <param name="count">The number of elements.</param>
        /// <param name="p">The ScalerParams.</param>
		public override void GetScaledValueList(IList<double> unscaledValues, int startIndex, int count, ScalerParams p)
		{
			double unscaledValue;
			Rect windowRect = p.WindowRect;
			Rect viewportRect = p.ViewportRect;
			Rect effectiveViewportRect = p.EffectiveViewportRect;
			bool isInverted = p.IsInverted;
			bool isFullMap = !effectiveViewportRect.IsEmpty;

			double actualRange = ActualRange, actualMinimum = CachedActualMinimumValue;
			double viewportLeft = effectiveViewportRect.Left, viewportWidth = effectiveViewportRect.Width, windowLeft = windowRect.Left, windowWidth = windowRect.Width, eWindowLeft = viewportRect.Left, eWindowWidth = viewportRect.Width, unitLeft = _unitRect.Left, unitWidth = _unitRect.Width;

			double[] values = AsArray(unscaledValues);
			bool isDoublearray = false;
			if (values != null)
				isDoublearray = true;

			for (int i = startIndex; i < startIndex + count; i++)
			{
				if (isDoublearray)
					unscaledValue = values[i];
				else
					unscaledValue = unscaledValues[i];

				if (isFullMap)
				{
					double scaledValue = (unscaledValue - actualMinimum) / actualRange;
					if (isInverted)
						scaledValue = 1 - scaledValue;
					scaledValue = viewportLeft + viewportWidth * (scaledValue - unitLeft) / unitWidth;
					double val2 = (scaledValue - windowLeft * eWindowWidth) / windowWidth;

					if (isDoublearray)
						values[i] = val2;
					else
						unscaledValues[i] = val2;
				}
				else
				{
					double scaledValue = (unscaledValue - actualMinimum) / actualRange;
					if (isInverted)
						scaledValue = 1 - scaledValue;
					scaledValue = eWindowLeft + eWindowWidth * (scaledValue - windowLeft) / windowWidth;

					if (isDoublearray)
						values[i] = scaledValue;
					else
						unscaledValues[i] = scaledValue;				}
			}
		}

		/// <summary>
		/// Computes the actual range of an axis
		/// </summary>
		/// <param name="target">The NumericAxisBase for which to calculate the actual range.</param>
		/// <param name="minimumValue">The unclamped minimum value of the resolved range.</param>
		/// <param name="maximumValue">The unclamped maximum value of the resolved range.</param>
		/// <param name="actualMinimumValue">When overridden in a derived class, receives the clamped minimum value of the resolved range.</param>
		/// <param name="actualMaximumValue">When overridden in a derived class, receives the clamped maximum value of the resolved range.</param>
		public override void CalculateRange(NumericAxisBase target, double minimumValue, double maximumValue, out double actualMinimumValue, out double actualMaximumValue)
		{
			actualMinimumValue = target.MinimumValue;
			actualMaximumValue = target.MaximumValue;
		}

		#region private members

		private double GetUnscaledValue(double scaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
		{
			double val1 = windowRect.Left + windowRect.Width * (scaledValue - viewportRect.Left) / viewportRect.Width;

			if (isInverted)
				val1 = 1 - val1;

			return (CachedActualMinimumValue + val1 * ActualRange);
		}

		private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
		{
			double val1 = (unscaledValue - CachedActualMinimumValue) / ActualRange;

			if (isInverted)
				val1 = 1 - val1;

			return viewportRect.Left + viewportRect.Width * (val1 - windowRect.Left) / windowRect.Width;
		}

		private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, bool isInverted)
		{
			double val1 = (unscaledValue - CachedActualMinimumValue) / ActualRange;

			if (isInverted)
				val1 = 1 - val1;

			return viewportRect.Left + viewportRect.Width * (val1 - windowRect.Left) / windowRect.Width;
		}

		#endregion // private members
		#endregion // Method
	}

	#endregion // SphericalMercatorHorizontalScaler
}
