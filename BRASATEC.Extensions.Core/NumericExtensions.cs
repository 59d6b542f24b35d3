using System;
using System.Globalization;

namespace BRASATEC.Extensions.Core
{
    public static class NumericExtensions
    {
        /// <summary>
        /// True when the two values differ by no more than the tolerance.
        /// </summary>
        public static bool AlmostEquals(this double value, double other, double tolerance = 1e-10)
        {
            if (value.Equals(other))
                return true;

            return Math.Abs(value - other) <= tolerance;
        }

        /// <summary>
        /// True when the value lies between the two bounds, both included, in either order.
        /// </summary>
        public static bool IsBetween(this double value, double bound1, double bound2)
        {
            return value >= Math.Min(bound1, bound2) && value <= Math.Max(bound1, bound2);
        }

        /// <summary>
        /// False for NaN and the infinities.
        /// </summary>
        public static bool IsValid(this double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>
        /// Clamps the value to the range from min to max.
        /// </summary>
        public static double Bound(this double value, double min, double max)
        {
            return value < min ? min : value > max ? max : value;
        }

        /// <summary>
        /// The largest multiple of step not above the value: 23.Floor(10) is 20.
        /// </summary>
        public static double Floor(this double value, double step)
        {
            return Math.Floor(value / step) * step;
        }

        /// <summary>
        /// The smallest multiple of step not below the value: 27.Ceiling(10) is 30.
        /// </summary>
        public static double Ceiling(this double value, double step)
        {
            return Math.Ceiling(value / step) * step;
        }

        /// <summary>
        /// The number of decimal places the value needs: 2.25 gives 2, 10 gives 0.
        /// </summary>
        public static int GetPrecision(this double value)
        {
            string text = Math.Abs(value).ToString("R", CultureInfo.InvariantCulture);
            int exponent = 0;
            int e = text.IndexOfAny(new[] { 'E', 'e' });
            if (e >= 0)
            {
                exponent = int.Parse(text.Substring(e + 1), CultureInfo.InvariantCulture);
                text = text.Substring(0, e);
            }

            int dot = text.IndexOf('.');
            int decimals = dot < 0 ? 0 : text.Length - dot - 1;
            return Math.Max(0, decimals - exponent);
        }
    }
}
