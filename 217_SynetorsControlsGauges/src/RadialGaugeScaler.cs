using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RadialGaugeScaler 
	{
		#region Members

		double _scaleStartAngle;
		double _scaleEndAngle;
		double _minimumValue;
		double _maximumValue;

		System.Windows.Media.SweepDirection _scaleSweepDirection;
		double _startAngle;
		double _endAngle;

		#endregion // Members

		#region Constructor

		public RadialGaugeScaler(double minimumValue, double maximumValue, double scaleStartAngle, double scaleEndAngle, System.Windows.Media.SweepDirection scaleSweepDirection)
		{
			this._scaleStartAngle = scaleStartAngle;
			this._scaleEndAngle = scaleEndAngle;

			if (double.IsNaN(this._scaleStartAngle) || double.IsInfinity(this._scaleStartAngle))
				this._scaleStartAngle = 135;

			if (double.IsNaN(this._scaleEndAngle) || double.IsInfinity(this._scaleEndAngle))
				this._scaleEndAngle = 45;

			this._scaleSweepDirection = scaleSweepDirection;

			// Included the min/max val in this class so we can
			// handle cases where they are the same.
			//
			this._minimumValue = minimumValue;
			this._maximumValue = maximumValue;


			double startAngle = MathUtil.Radians(this._scaleStartAngle);
			double endAngle = MathUtil.Radians(this._scaleEndAngle);

			// Normalizing gives a start angle no greater than the end angle in both directions, so
			// Scale and Unscale can interpolate from _startAngle to _endAngle without checking for
			// a wrap.
			var angles = RadialGaugeScaler.NormalizeAngles(startAngle, endAngle, this._scaleSweepDirection);
			this._startAngle = angles.Item1;
			this._endAngle = angles.Item2;
		}

		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Returns the angle in radians at which the scale starts.
		/// </summary>
		public double StartAngle
		{
			get
			{
				return _startAngle;
			}
		}

		/// <summary>
		/// Returns the angle in radians at which the scale ends.
		/// </summary>
		public double EndAngle
		{
			get
			{
				return _endAngle;
			}
		}

		#endregion // Public Properties

		#region Public Methods

		// For reverse scenarios, the angles may not be normalized as we expect.
		//
		public static Tuple<double, double> NormalizeAngles([SwiftMutableParameterAttribute] double startAngle, [SwiftMutableParameterAttribute] double endAngle, SweepDirection sweepDirection)
		{
			// A clockwise arc that crosses zero gets a full turn added to its end. For example,
			// start 2.0 and end 1.0 give end 1.0 + 2π ≈ 7.28.
			if (sweepDirection == SweepDirection.Clockwise &&
				endAngle < startAngle)
			{
				endAngle += 2 * Math.PI;
			}

			if (sweepDirection == SweepDirection.Counterclockwise &&
				startAngle < endAngle)
			{
				startAngle += 2 * Math.PI;
			}

			// Swapping means the returned start is always the smaller angle. Callers must flip the
			// fraction for counterclockwise arcs.
			if (sweepDirection == SweepDirection.Counterclockwise)
			{
				double temp = startAngle;
				startAngle = endAngle;
				endAngle = temp;
			}

			return new Tuple<double,double>(startAngle, endAngle);
		}

		/// <summary>
		/// Converts a value along the scale to its angle.
		/// </summary>
		/// <param name="value">A value along the scale</param>
		/// <returns>An angle in radians where start angle is the angle at the minimum value and end angle is the angle at the maximum value.</returns>
		public double Scale(double value)
		{
			double scaledValue = double.NaN;

			// If the min and max vals are the same we can't divide by their difference.
			//
			if (this._minimumValue == this._maximumValue)
				scaledValue = 0;
			else
			{
				scaledValue = (value - this._minimumValue) / (this._maximumValue - this._minimumValue);
			}

			// This undoes the swap done in NormalizeAngles, so the minimum still lands on the
			// configured start angle.
			if (this._scaleSweepDirection == SweepDirection.Counterclockwise)
				scaledValue = 1 - scaledValue;

			return _startAngle + (_endAngle - _startAngle) * scaledValue;
		}
		#endregion // Public Methods

		#region Internal Methods

		// .Unscale(…), which converts an angle based on the scaler back into the corresponding value.
		internal double Unscale(double angle)
		{
			double scaledValue = (angle - _startAngle) / (_endAngle - _startAngle);

			// This mirrors Scale, so Unscale(Scale(v)) returns v whenever the minimum differs from
			// the maximum.
			if (_scaleSweepDirection == SweepDirection.Counterclockwise)
				scaledValue = 1 - scaledValue;

			return _minimumValue + (_maximumValue - _minimumValue) * scaledValue;
		}


		#endregion
	}
}
