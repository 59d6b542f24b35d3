using System;

namespace Synetors
{
    /// <summary>
    /// Small numeric helpers shared by the map code.
    /// </summary>
    internal static class MathUtil
    {
        /// <summary>
        /// Limits value to the range [min, max].
        /// </summary>
        public static double Clamp(double value, double min, double max)
        {
            return Math.Min(max, Math.Max(min, value));
        }

        /// <summary>
        /// Converts degrees to radians.
        /// </summary>
        public static double Radians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Converts radians to degrees.
        /// </summary>
        public static double Degrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Length of the hypotenuse of a right triangle with legs x and y.
        /// </summary>
        public static double Hypot(double x, double y)
        {
            return Math.Sqrt(x * x + y * y);
        }
    }
}
