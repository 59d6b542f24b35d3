using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Mathematics;

namespace BRASATEC
{
    public static class Statistics
    {
        /// <summary>
        /// The sample standard deviation (n - 1 in the denominator); 0 for fewer than two values.
        /// </summary>
        public static double StdDev(IEnumerable<double> values)
        {
            var list = values.ToList();
            if (list.Count < 2)
                return 0;

            double mean = list.Average();
            return Math.Sqrt(list.Sum(v => (v - mean) * (v - mean)) / (list.Count - 1));
        }

        /// <summary>
        /// The upper-tail probability P(X > chiSquared) of a chi-squared variable with the given
        /// degrees of freedom, e.g. the p-value of a likelihood-ratio test.
        /// </summary>
        public static double ChiSquaredC(double chiSquared, double degreesOfFreedom)
        {
            return SpecialFunctions.RegularizedUpperIncompleteGamma(degreesOfFreedom / 2, chiSquared / 2);
        }
    }
}
