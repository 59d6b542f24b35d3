using System;

namespace BRASATEC.Analysis.Mathematics
{
    /// <summary>
    /// Critical values of Student's t distribution for two-sided confidence intervals.
    /// </summary>
    public static class StudentsTTable
    {
        /// <summary>
        /// The t value that leaves (1 - level) / 2 in the upper tail with n - 1 degrees of freedom
        /// (n the effective sample size, which may be fractional). Below two observations there is
        /// no interval, and the value is infinite.
        /// </summary>
        public static double GetCriticalValue(ConfidenceIntervalPercentage confidenceInterval, double effectiveSampleSize)
        {
            double degreesOfFreedom = effectiveSampleSize - 1;
            if (!(degreesOfFreedom > 0))
                return double.PositiveInfinity;

            double upperTail = (1 - GetLevel(confidenceInterval)) / 2;

            // The upper-tail probability falls as t grows, so bisect on it.
            double low = 0, high = 1;
            while (UpperTail(high, degreesOfFreedom) > upperTail)
                high *= 2;
            for (int i = 0; i < 200 && high - low > 1e-12; i++)
            {
                double middle = (low + high) / 2;
                if (UpperTail(middle, degreesOfFreedom) > upperTail)
                    low = middle;
                else
                    high = middle;
            }

            return (low + high) / 2;
        }

        public static double GetLevel(ConfidenceIntervalPercentage confidenceInterval)
        {
            switch (confidenceInterval)
            {
                case ConfidenceIntervalPercentage.P0_90:
                    return 0.90;
                case ConfidenceIntervalPercentage.P0_99:
                    return 0.99;
                default:
                    return 0.95;
            }
        }

        /// <summary>
        /// P(T > t) for t >= 0: half the regularized incomplete beta I(df / (df + t²); df/2, 1/2).
        /// </summary>
        private static double UpperTail(double t, double degreesOfFreedom)
        {
            return 0.5 * SpecialFunctions.RegularizedIncompleteBeta(degreesOfFreedom / 2, 0.5, degreesOfFreedom / (degreesOfFreedom + t * t));
        }
    }
}
