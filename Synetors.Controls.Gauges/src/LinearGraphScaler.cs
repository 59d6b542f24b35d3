namespace Synetors.Controls.Gauges
{
	using System;
	using System.ComponentModel;

	#region LinearGraphScaler
    /// <summary>
    /// For internal use only. Scales values from a range [minimumValue, maximumValue] to another range [scaleStartValue, scaleEndValue].
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGraphScaler
	{
		#region Members
		private double _scaleStartValue;
		private double _scaleEndValue;
		private double _minimumValue;
		private double _maximumValue;
		private bool _isScaleInverted;
		private double _startValue;
		private double _endValue;

        #endregion // Members

        #region Public Methods

        #region Properties

        #region StartValue
        /// <summary>
        /// For internal use. Returns the value that corresponds to LinearGraphScaler.MinimumValue, when scaling.
        /// </summary>
        public double StartValue
        {
            get { return _startValue; }
        }
        #endregion // StartValue

        #region EndValue
        /// <summary>
        /// For internal use. Returns the value that corresponds to LinearGraphScaler.MaximumValue, when scaling.
        /// </summary>
        public double EndValue
        {
            get { return _endValue; }
        }
        #endregion // EndValue

        #endregion // Properties

        #endregion // Public Methods

        #region Constructor
        /// <summary>
        /// Constructs a LinearGraphScaler that translates all values from range [minimumValue, maximumValue] to [scaleStartValue, scaleEndValue].
        /// </summary>
        /// <param name="minimumValue">Represents the lower bound of the input range.</param>
        /// <param name="maximumValue">Represents the upper bound of the input range.</param>
        /// <param name="scaleStartValue">Represents the value to which minimumValue will be scaled.</param>
        /// <param name="scaleEndValue">Represents the value to which maximumValue will be scaled.</param>
        /// <param name="isScaleInverted">Indicates whether the scale is inverted.</param>
        public LinearGraphScaler(double minimumValue, double maximumValue, double scaleStartValue,
            double scaleEndValue, bool isScaleInverted)
        {
            this._scaleStartValue = scaleStartValue;
            this._scaleEndValue = scaleEndValue;
            this._isScaleInverted = isScaleInverted;
            this._minimumValue = minimumValue;
            this._maximumValue = maximumValue;

            this._startValue = scaleStartValue;
            this._endValue = scaleEndValue;
        }
        #endregion // Constructor

        #region Scale
        /// <summary>
        /// Scales every input value from the input range [minimumValue, maximumValue] to a linear output range [scaleStartValue, scaleEndValue].
        /// </summary>
        /// <param name="value">The actual value to be scaled.</param>
        /// <returns>Returns the value scaled between StartValue and EndValue.</returns>
        public double Scale(double value)
        {
            // relative is the input's position within [min, max], where 0 is min and 1 is max. If
            // min equals max, the division gives NaN or infinity.
            double relative = (value - this._minimumValue) / (this._maximumValue - this._minimumValue);

            // An inverted scale mirrors the fraction, so the minimum maps to scaleEndValue and the
            // maximum to scaleStartValue.
            if (this._isScaleInverted)
            {
                relative = 1 - relative;
            }

            double result = this._startValue + (this._endValue - this._startValue) * relative;
            // The result is rounded to two decimals. With min 0, max 100, start 0 and end 300, the
            // value 33.333 maps to 99.999, which rounds to 100.
            result = Math.Round(result * 100d) / 100d;

            return result;
        }
        #endregion // Scale

        #region Unscale
        internal double Unscale(double value)
        {
            // This is the reverse of Scale but without its rounding, so Unscale(Scale(v)) can
            // differ from v by the rounding error. If start equals end, the division is
            // degenerate.
            double relative = (value - this._startValue) / (this._endValue - this._startValue);

            if (this._isScaleInverted)
            {
                relative = 1 - relative;
            }

            return this._minimumValue + (this._maximumValue - this._minimumValue) * relative;
        }
        #endregion // Unscale
    } // LinearGraphScaler
	#endregion // LinearGraphScaler
} // Synetors.Controls.Gauges
