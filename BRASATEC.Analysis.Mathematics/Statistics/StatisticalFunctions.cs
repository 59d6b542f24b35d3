using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.Mathematics.Statistics
{
    public static class StatisticalFunctions
    {
        /// <summary>
        /// The middle value, or the mean of the two middle values for an even count.
        /// </summary>
        public static double Median(IEnumerable<double> values)
        {
            var sorted = values.OrderBy(v => v).ToArray();
            if (sorted.Length == 0)
                throw new InvalidOperationException("The median of no values is undefined.");

            int middle = sorted.Length / 2;
            return sorted.Length % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2;
        }

        /// <summary>
        /// Kish's effective sample size of a set of weights, (Σw)² / Σw²: equal weights give their
        /// count.
        /// </summary>
        public static double EffectiveSampleSize(this IEnumerable<double> weights)
        {
            double sum = 0, sumOfSquares = 0;
            foreach (double w in weights)
            {
                sum += w;
                sumOfSquares += w * w;
            }

            return sumOfSquares == 0 ? 0 : sum * sum / sumOfSquares;
        }
    }
}
