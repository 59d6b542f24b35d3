/*
 * Snaps logical coordinates to whole device pixels using a factor of logical units per device
 * pixel, which ElementPixelConverter sets from the display matrix.
 */
using System;
using System.Windows;

namespace Synetors
{
    internal class PixelConverter
    {
        private double _LogicalToDevicePixelFactor = 1.0;
        private double _HalfLogicalToDevicePixelFactor =  0.5 ;

        internal double LogicalToDevicePixelFactor
        {
            get { return this._LogicalToDevicePixelFactor; }
            set 
            {
                // Keeps the cached half factor in step with the factor; the defaults of 1.0 and
                // 0.5 fit a 1:1 display.
                this._LogicalToDevicePixelFactor = value;
                this._HalfLogicalToDevicePixelFactor = value / 2;

            }
        }

        internal double CalculateDpiOffsetAdjustment(double value, bool alwaysRoundUp = false)
        {
            // In C#, % keeps the sign of value, so negative inputs give negative remainders.
            var remainder = value % _LogicalToDevicePixelFactor;

            if ( CoreUtilities.AreClose( remainder, 0 ) )
                return 0;

            if (CoreUtilities.AreClose(Math.Abs(remainder), _LogicalToDevicePixelFactor))
                return 0;

            if ( ! alwaysRoundUp )
            {
                // Example with factor 1: 2.3 returns -0.3 (giving 2.0), 2.7 returns 0.3 (giving
                // 3.0), and -2.7 returns -0.3 (giving -3.0); an exact half rounds away from zero.
                if ( Math.Abs( remainder ) < _HalfLogicalToDevicePixelFactor )
                    return -remainder;

                return Math.Sign( remainder ) * _LogicalToDevicePixelFactor - remainder;
            }
            else
            {
                // Rounds toward positive infinity: -2.3 returns 0.3 (giving -2.0), and 2.3 returns
                // 0.7 (giving 3.0).
                if ( remainder  < 0 )
                    return -remainder;

                return _LogicalToDevicePixelFactor - remainder;
            }
        }

        internal double RoundToIntegralDevicePixel(double value, int? minValue = null)
        {
            if (null != minValue)
                return this.RoundToIntegralDevicePixel(Math.Max(value, (double)minValue));

            return this.RoundToIntegralDevicePixel(value);
        }

        internal double RoundToIntegralDevicePixel(double value)
        {
            return value + this.CalculateDpiOffsetAdjustment(value, false);
        }

        internal double SnapUp(double value)
        {
            return value + this.CalculateDpiOffsetAdjustment(value, true);
        }

        internal double Snap(double value)
        {
            return value + this.CalculateDpiOffsetAdjustment(value, false);
        }
    }
}
