/*
 * Converts gauge values to angles in radians on an arc, and converts angles back to values. The
 * constructor replaces a NaN or infinite start angle with 135 degrees and a NaN or infinite end
 * angle with 45 degrees. It converts both to radians and normalizes them so the stored start is
 * not above the stored end. Scale and Unscale interpolate linearly between the two stored angles,
 * reversing the fraction for counterclockwise sweeps.
 */
using System;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class RadialGaugeScaler
    {
        private double _scaleStartAngle;
        private double _scaleEndAngle;
        private double _minimumValue;
        private double _maximumValue;
        private SweepDirection _scaleSweepDirection;

        private double _startAngle;
        public double StartAngle { get { return _startAngle; } }
        private double _endAngle;
        public double EndAngle { get { return _endAngle; } }

        public RadialGaugeScaler( double minimumValue, double maximumValue, double scaleStartAngle, double scaleEndAngle, SweepDirection scaleSweepDirection )
        {
            _scaleStartAngle = scaleStartAngle;
            _scaleEndAngle = scaleEndAngle;
            if ( Double.IsNaN( _scaleStartAngle ) || Double.IsInfinity( _scaleStartAngle ) )
            {
                _scaleStartAngle = 135;
            }
            if ( Double.IsNaN( _scaleEndAngle ) || Double.IsInfinity( _scaleEndAngle ) )
            {
                _scaleEndAngle = 45;
            }
            _scaleSweepDirection = scaleSweepDirection;
            _minimumValue = minimumValue;
            _maximumValue = maximumValue;
            
            // The start angle's radians are held in scaleEndAngle_Radians and passed first, so
            // NormalizeAngles still receives start then end.
            var scaleEndAngle_Radians = MathUtil.Radians(_scaleStartAngle);
            var scaleStartAngle_Radians = MathUtil.Radians(_scaleEndAngle);

            var normalizedAngles = NormalizeAngles(scaleEndAngle_Radians, scaleStartAngle_Radians, _scaleSweepDirection);

            this._startAngle = normalizedAngles.Item1;
            this._endAngle = normalizedAngles.Item2;
        }

        /// <summary>
        /// For 135° and 45°, clockwise lifts the end by a full turn, giving (2.356, 7.069), a 270°
        /// sweep. Counterclockwise needs no lift and swaps to (0.785, 2.356), a 90° sweep. A single
        /// lift is enough only when the inputs lie within a turn of each other.
        /// </summary>
        public static Tuple<double,double> NormalizeAngles( double startAngle, double endAngle, SweepDirection sweepDirection)
        {
            // if sweep angle is 12 o'clock to 6 o'clock clockwise, then that's 180 degrees
            if ( sweepDirection == SweepDirection.Clockwise && endAngle < startAngle )
            {
                endAngle += MathUtil.PIx2;
            }
            // if sweep angle is 12 o'clock to 6 o'clock CCW, then that's 180 degrees
            if ( sweepDirection == SweepDirection.Counterclockwise && startAngle < endAngle )
            {
                startAngle += MathUtil.PIx2;
            }
            if (sweepDirection == SweepDirection.Counterclockwise)
            {
                var temp = startAngle;
                startAngle = endAngle;
                endAngle = temp;
            }

            return new Tuple<double, double>(startAngle, endAngle);
        }


        /// <summary>
        /// Values are not clamped, so out-of-range values land past the arc ends. Equal minimum and
        /// maximum give fraction 0, which avoids a division by zero. For clockwise 135° to 45°,
        /// range 0 to 100 and value 50, theta = 2.356 + 4.712 × 0.5 = 4.712.
        /// </summary>
        public double Scale( double value )
        {
            var unitValue = double.NaN;
	        if ( _minimumValue == _maximumValue )
	        {
		        unitValue = 0;
	        } 
	        else 
	        {
		        unitValue = ( value - _minimumValue ) / ( _maximumValue - _minimumValue );
	        }
	        if ( _scaleSweepDirection == SweepDirection.Counterclockwise)
	        {
		        unitValue = 1 - unitValue;
	        }
            var theta = _startAngle + ( ((_endAngle) - _startAngle) * unitValue );
            return theta;
        }

        /// <summary>
        /// Inverts Scale; if the two stored angles are equal, the division yields NaN or infinity.
        /// </summary>
        internal double Unscale(double angle)
        {

            var unitValue = (angle - _startAngle) / (_endAngle - _startAngle);
            if (_scaleSweepDirection == SweepDirection.Counterclockwise)
            {
                unitValue = 1 - unitValue;
            }

            var value = _minimumValue + ((_maximumValue - _minimumValue) * unitValue);
            return value;
        }
    }
}
