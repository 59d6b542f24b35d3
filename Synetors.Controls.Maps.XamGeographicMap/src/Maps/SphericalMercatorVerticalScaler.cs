using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	#region SphericalMercatorVerticalScaler class

	/// <summary>
	/// Scaler to be used by VerticalRange on a SphericalMercatorVerticalAxis
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// See member <see cref="SphericalMercatorVerticalAxis.VerticalRange"/>.
	/// </para>
	/// <para class="body">
	///  This type is not intended to be used directly.
	/// </para>
	/// </remarks>
    [WidgetModule("GeographicMap")]
	public class SphericalMercatorVerticalScaler : VerticalLinearScaler
	{
		const double DegreeAsRadian = 0.0174532925199432957692222222222222;
		static double _maximumValue = 85.05112878;
		static double _minimumValue = -85.05112878;

		private Rect _unitRect;
		private double _projectedMaximum;
		private double _projectedRange;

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
				double val1 = scaledValue * p.WindowRect.Height + p.WindowRect.Top * p.ViewportRect.Height;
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
				val1 = (val1 - p.WindowRect.Top * p.ViewportRect.Height) / p.WindowRect.Height;
				return val1;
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

			double actualRange = this.ActualRange, actualMinimum = this.CachedActualMinimumValue;
			double viewportTop = effectiveViewportRect.Top, viewportHeight = effectiveViewportRect.Height, windowTop = windowRect.Top, windowHeight = windowRect.Height, eWindowTop = viewportRect.Top, eWindowHeight = viewportRect.Height, unitTop = _unitRect.Top, unitHeight = _unitRect.Height;

			double[] values = AsArray(unscaledValues);
			bool isDoublearray = false;
			if (values != null)
				isDoublearray = true;

			double conversionToRadian = SphericalMercatorVerticalScaler.DegreeAsRadian;
			double radiansValue, sine, a;
			for (int i = startIndex; i < startIndex + count; i++)
			{
				if (isDoublearray)
					unscaledValue = values[i];
				else
					unscaledValue = unscaledValues[i];

				if (isFullMap)
				{
					if (unscaledValue < SphericalMercatorVerticalScaler._minimumValue)
					{
						unscaledValue = SphericalMercatorVerticalScaler._minimumValue;
					}

					if (unscaledValue > SphericalMercatorVerticalScaler._maximumValue)
					{
						unscaledValue =  SphericalMercatorVerticalScaler._maximumValue;
					}

					radiansValue = unscaledValue * conversionToRadian;
					sine = System.Math.Sin(radiansValue);
					a = 0.5 * Math.Log((1 + sine) / (1 - sine));
					double y = (this._projectedMaximum - a) * viewportHeight / this._projectedRange;
					y = viewportTop + y ;
					double val2 = (y - unitTop * viewportHeight) / unitHeight;
					val2 = (val2 - windowTop*eWindowHeight) / windowHeight;

					if (isDoublearray)
						values[i] = val2;
					else
						unscaledValues[i] = val2;
				}
				else
				{
					if (unscaledValue < _minimumValue)
					{
						unscaledValue = _minimumValue;
					}

					if (unscaledValue > _maximumValue)
					{
						unscaledValue = _maximumValue;
					}

					radiansValue = unscaledValue * conversionToRadian;
					sine = System.Math.Sin(radiansValue);
					a = 0.5 * Math.Log((1 + sine) / (1 - sine));
					double y = (this._projectedMaximum - a) * eWindowHeight / this._projectedRange;
					y = eWindowTop + y;
					y = (y - windowTop*eWindowHeight) / windowHeight;

					if (isDoublearray)
						values[i] = y;
					else
						unscaledValues[i] = y;				}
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
			actualMinimumValue = Clamp(target.MinimumValue);
			actualMaximumValue = Clamp(target.MaximumValue);
		}
		#endregion // Methods

		#region Properties	

		/// <summary>
		/// The maximum value for which results are valid
		/// </summary>
		public static double MaximumValue { get { return SphericalMercatorVerticalScaler._maximumValue; } }
		
		/// <summary>
		/// The minimum value for which results are valid
		/// </summary>
		public static double MinimumValue { get { return SphericalMercatorVerticalScaler._minimumValue; } }

		#endregion // Properties	
		#region Construction

		/// <summary>
		/// Constructs an instance of SphericalMercatorVerticalScaler
		/// </summary>
		public SphericalMercatorVerticalScaler()
		{
			_unitRect = new Rect(0, 0, 1, 1);
		}

		#endregion // Constructor

		#region Overrides
		/// <summary>
		/// Called in response to changes in a scaler.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the property that has changed or an empty string 
		/// if the scaler itself has changed.
		/// </param>
		/// <param name="oldValue">The old value of the scaler.</param>
		/// <param name="newValue">The new value of the scaler.</param>
		protected override void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			base.OnPropertyChanged(propertyName, oldValue, newValue);
			switch (propertyName)
			{
				case ("ActualMinimumValue"):
				case ("ActualMaximumValue"):
					_projectedMaximum = GetProjectedValue(CachedActualMaximumValue);
					_projectedRange = GetProjectedValue(CachedActualMaximumValue) - GetProjectedValue(CachedActualMinimumValue);
					break;
			}
		}
		#endregion // Overrides

		#region private members

		private double GetUnscaledValue(double scaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
		{
			double num1 = (scaledValue - viewportRect.Top) * windowRect.Width + windowRect.Top * viewportRect.Height;
			num1 = GetProjectedValue(this.CachedActualMaximumValue) - num1 / (viewportRect.Height / this._projectedRange);
			return GetUnprojectedValue(num1);
		}

		private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, bool isInverted)
		{
			double val1 = viewportRect.Top + GetScaledValue(unscaledValue, viewportRect.Height);
			return (val1 - windowRect.Top * viewportRect.Height) / windowRect.Width;
		}

		private double GetScaledValue(double unscaledValue, Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, bool isInverted)
		{
			double val1 = GetScaledValue(unscaledValue, effectiveViewportRect.Height);
			return (val1 - windowRect.Top * viewportRect.Height) / windowRect.Width;
		}

		private double GetScaledValue(double unscaledValue, double viewportHeight)
		{
			unscaledValue = 
				unscaledValue > _minimumValue
				? (unscaledValue < _maximumValue ? unscaledValue : _maximumValue)
				: _minimumValue;

			double value2 = GetProjectedValue(unscaledValue);

			double value1 = (this._projectedMaximum - value2) * viewportHeight / this._projectedRange;
			return value1;
		}

		/// <summary>
		/// Gets the mercator value to pass to this scaler as a unscaled value.
		/// </summary>
		/// <param name="value">A double value.</param>
		/// <returns>A double representing the value for the scaler.</returns>
		public static double GetProjectedValue(double value)
		{
			double degreesToRadians = value * DegreeAsRadian;
			double sine = System.Math.Sin(degreesToRadians);
			double a = 0.5f * Math.Log((1 + sine) / (1 - sine));
			return a;
		}

		/// <summary>
		/// Gets the unmercator value.
		/// </summary>
		/// <param name="value">A mercator value to convert</param>
		/// <returns>A double representing the unmercator value.</returns>
		public static double GetUnprojectedValue(double value)
		{
			value = System.Math.Exp(2 * value);

			return System.Math.Asin((value - 1) / (value + 1)) / DegreeAsRadian;
		}

		private double Clamp(double value)
		{
			return MathUtil.Clamp(value, _minimumValue, _maximumValue);
		}

		#endregion // private members
	}

	#endregion // SphericalMercatorVerticalScaler
}
