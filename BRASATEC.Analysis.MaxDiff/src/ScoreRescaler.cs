using BRASATEC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.MaxDiff
{
    /// <summary>
    /// Static class for functions used to rescale MaxDiff scores
    /// </summary>
    public static class ScoreRescaler
    {
        /// <summary>
        /// Returns the passed logit scores zero centerd around the average
        /// Note: logit scores range from -inf to +inf
        /// </summary>
        /// <param name="scores">The score list to rescale</param>
        /// <param name="bAddReferenceItem">If set a dummy item will be added to the utilty scoring set that has a value of 0</param>
        /// <returns>The rescaled zero-centered scores</returns>
        public static IEnumerable<double> ToZeroCenteredScores(IEnumerable<double> scores, bool bAddReferenceItem = true)
        {
            // Copied to a list so the reference item can be appended without touching the caller's
            // sequence, and so the scores are enumerated only once.
            var lstScores = scores.ToList();
            if (bAddReferenceItem)
            {
                // The zero-valued reference item is part of the average and is also returned, so
                // the result has one more element than the input.
                lstScores.Add(0);
            }
            // Lazy, and Average() is recomputed for every element; an empty list with no reference
            // item throws when the result is enumerated.
            return lstScores.Select(s => s - lstScores.Average());
        }

        /// <summary>
        /// Returns the passed logit scores zero-centered and as an interval from 0-100 
        /// Note: logit scores range from -inf to +inf
        /// </summary>
        /// <param name="scores">The score list to rescale</param>
        /// <param name="bAddReferenceItem">If set a dummy item will be added to the utilty scoring set that has a value of 0</param>
        /// <returns>The rescaled logit space interval scores</returns>
        public static IEnumerable<double> ToZeroCenteredIntervalScores(IEnumerable<double> scores, bool bAddReferenceItem = true)
        {
            var lstScores = scores.ToList();
            if(bAddReferenceItem)
            {
                lstScores.Add(0);
            }

            // An empty list with no reference item throws here.
            var dMin = lstScores.Min();
            var dMax = lstScores.Max();
            var dAvg = lstScores.Average();

            var dConstant = 0.0;
            // If all scores are equal the range is zero; the constant stays 0 so every result is 0
            // rather than NaN.
            if(dMin != dMax)
            {
                // Scales so that the best minus the worst is exactly 100, e.g. scores -2, 0, 2
                // become -50, 0, 50.
                dConstant = 100 / (dMax - dMin);
            }
            // Centred on the mean, not on the minimum, so values are not confined to 0..100.
            return lstScores.Select(s => (s - dAvg) * dConstant);
        }

        /// <summary>
        /// Returns the passed logit scores as probability averages that sum to 100
        /// Note: logit scores range from -inf to +inf
        /// </summary>
        /// <param name="scores">The score list to rescale</param>
        /// <param name="bAddReferenceItem">If set a dummy item will be added to the utilty scoring set that has a value of 0</param>
        /// <returns>The rescaled logit space probability scores</returns>
        public static IEnumerable<double> ToProbabilityScaledScores(IEnumerable<double> scores, int itemsperset, bool bAddReferenceItem = true)
        {
            // The itemsperset value is used as given; it is the number of items shown in each set.
            var lstScores = scores.ToList();
            if (bAddReferenceItem)
            {
                // The reference item is included in the sum, so its share is also part of the 100.
                lstScores.Add(0);
            }

            //Center around the mean to avoid overflow issues in the exp function caused by large values
            lstScores = lstScores
                .Select(s => Math.Exp(s - lstScores.Average()))
                .Select(s => s / (s + itemsperset - 1))
                .ToList();

            // Each share is exp(s)/(exp(s)+k-1), the chance of choosing the item against k-1
            // average items; e.g. s=0 with k=4 gives 1/4.
            var dSum = lstScores.Sum();
            // Guards against a division by zero.
            if(dSum == 0)
                return lstScores;

            // Normalised so that the shares sum to 100.
            return lstScores.Select(s => s / dSum * 100);
        }
    }
}
