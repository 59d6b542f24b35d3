using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.MaxDiff
{
    /// <summary>
    /// Static class for functions used to rescale anchored MaxDiff scores
    /// </summary>
    public static class AnchoredScoreRescaler
    {
        /// <summary>
        /// Convenience overload for callers that do not need the scale factor.
        /// </summary>
        public static IEnumerable<double> ToAnchoredIntervalScores(IEnumerable<double> scores, bool bAddAnchor = true)
        {
            var dScale = 0.0;
            return ToAnchoredIntervalScores(scores, ref dScale, bAddAnchor);
        }

        /// <summary>
        /// Returns the passed anchored scores as interval utility averages with the anchor at 0
        /// </summary>
        /// <param name="scores">The score list to rescale</param>
        /// <param name="scalefactor">A passed reference that will be set to the scale factior used to create the interval scores</param>
        /// <param name="bAddAnchor">If set a dummy item will be added to the utilty scoring set that has a value of 0</param>
        /// <returns>The rescaled score space interval scores</returns>
        public static IEnumerable<double> ToAnchoredIntervalScores(IEnumerable<double> scores, ref double scalefactor, bool bAddAnchor = true)
        {
            // Unlike the zero-centred version, no centring is applied, so the anchor keeps the
            // value 0 and the scores keep their sign.
            var lstScores = scores.ToList();
            if(bAddAnchor)
            {
                lstScores.Add(0);
            }

            // An empty list with bAddAnchor false throws here.
            var dMax = lstScores.Max();
            var dMin = lstScores.Min();

            // No equal-range guard exists: when all scores are equal this divides by zero and
            // yields infinity or NaN.
            double dScale = 100 / (dMax - dMin);
            // Reported to the caller so other values, such as confidence bounds, can be put on the
            // same scale.
            scalefactor = dScale;

            // Scaled by the same factor, so the range of the returned scores is exactly 100.
            return lstScores.Select(s => s * dScale);
        }

        /// <summary>
        /// Returns the passed anchored scores as probability averages that sum to 100
        /// Note: anchored scores range from -inf to +inf
        /// </summary>
        /// <param name="scores">The score list to rescale</param>
        /// <param name="bAddAnchor">If set a dummy item will be added to the utilty scoring set that has a value of 0</param>
        /// <returns>The rescaled score space probability scores</returns>
        public static IEnumerable<double> ToProbabilityScaledScores(IEnumerable<double> scores, int itemsperset, bool bAddAnchor = true)
        {
            var lstScores = scores.ToList();
            if(bAddAnchor)
            {
                lstScores.Add(0);
            }

            // Not centred, so a very large score overflows exp to infinity and gives NaN.
            return lstScores.Select(s => Math.Exp(s))
                            .Select(s => s / (s + itemsperset - 1))
                            .Select(s => s * 100 * itemsperset);
        }
    }
}
