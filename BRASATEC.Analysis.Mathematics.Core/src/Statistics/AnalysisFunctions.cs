/*
 * Scales, rounds and picks from lists of doubles, and chains exponentiation with normalization to
 * turn design values and utilities into shares.
 */
using BRASATEC.Extensions.Core;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.Mathematics.Core.Statistics
{
    public static class AnalysisFunctions
    {
        public static double[] Normalize(this IEnumerable<double> values)
        {
            // The array matches the IList overload, so this call does not recurse.
            return values.AsArray().Normalize();
        }

        public static double[] Normalize(this IList<double> values)
        {
            // Empty, single-element and zero-sum lists are returned as arrays without dividing.
            if (values.Count() <= 1)
            {
                return values.AsArray();
            }
            var sum = values.Sum();
            if(sum == 0)
            {
                return values.AsArray();
            }

            // For example, [1, 3] becomes [0.25, 0.75].
            return values.Select(d => d / sum).AsArray();
        }

        public static int[] Round(this IList<double> values)
        {
            // Midpoints round away from zero: 2.5 gives 3 and -2.5 gives -3.
            return values.Select(d => System.Convert.ToInt32(System.Math.Round(d, System.MidpointRounding.AwayFromZero))).ToArray();
        }

        public static int FirstChoice(this IList<double> values)
        {
            // An empty list throws here, because Max has no element to return.
            var max = values.Max();
            return values.IndexOf(x => x == max);
        }

        public static double[] ComputeYHat(this double[,] design, double[] utilities)
        {
            // Exponentiating and then normalizing makes the results sum to 1; values [0, ln 3]
            // become [1, 3] and then [0.25, 0.75].
            return MathFunctions.Exp(LinearAlgebra.Multiply(design, utilities)).Normalize();
        }

        public static double[] ComputeYHat(this double[][] design, double[] utilities)
        {
            return MathFunctions.Exp(LinearAlgebra.Multiply(design, utilities)).Normalize();
        }
    }
}
