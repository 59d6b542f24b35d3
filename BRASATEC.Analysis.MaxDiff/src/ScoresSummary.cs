/*
 * Collects score arrays one at a time and summarizes them per item. Averages gives each item's
 * mean, and Confidences gives a 95% interval around it. Both recompute from the stored list on
 * every read, so later additions show at once. Create fixes ItemCount, which each added array must
 * cover.
 */
using BRASATEC;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.MaxDiff
{
    public class ScoresSummary
    {
        /// <summary>
        /// Sentinel placed in results that cannot be computed from too few score sets.
        /// </summary>
        public const double ArithmeticErrorValue = Double.MinValue;

        public int ItemCount { get; private set; }

        public double[] Averages
        {
            get
            {
                // With no score sets the mean is undefined, so each item gets the sentinel instead
                // of a division by zero.
                if(lstScores.Count == 0)
                {
                    return Enumerable.Repeat(ArithmeticErrorValue, ItemCount).ToArray();
                }

                // Only the first ItemCount values of each array are read. Example: [1,3] and [3,5]
                // sum to [4,8] and average to [2,4].
                double[] adSums = new double[ItemCount];
                foreach(var scores in lstScores)
                {
                    for(int i = 0;i < ItemCount;i++)
                    {
                        adSums[i] += scores[i];
                    }
                }

                return adSums.Select(x => x / lstScores.Count).ToArray();
            }
        }

        public double[,] Confidences
        {
            get
            {
                var adConfidences = new double[ItemCount, 2];
                // The sample variance divides by count minus one, so fewer than two sets give no
                // interval.
                if(lstScores.Count <= 1)
                {
                    adConfidences.Initialize(ArithmeticErrorValue);
                }
                else
                {
                    var adAverages = Averages;
                    var adStdDevs = new double[ItemCount];
                    foreach(var scores in lstScores)
                    {
                        for(int i = 0;i < ItemCount;i++)
                        {
                            adStdDevs[i] +=  Math.Pow(scores[i] - adAverages[i], 2);
                        }
                    }

                    for(int i = 0;i < ItemCount;i++)
                    {
                        adStdDevs[i] = Math.Sqrt(adStdDevs[i] / (lstScores.Count-1)); //Sample variance
                    }

                    //Convert standard deviation to confidences at 95% by:
                    //  1.) dividing by the sqrt of the sample size
                    //  2.) multiply by 1.96 to find the 95% confidence limit
                    for(int i = 0;i < ItemCount;i++)
                    {
                        // Continuing the example, item 0 has deviation sqrt(2/1) ≈ 1.414, which
                        // becomes 1 after dividing by sqrt(2) and 1.96 after scaling, so its
                        // interval is [0.04, 3.96].
                        adStdDevs[i] /= Math.Sqrt(lstScores.Count);
                        adStdDevs[i] *= 1.96; //95% (two-tail)
                    }

                    for(int i = 0;i < ItemCount;i++)
                    {
                        adConfidences[i, 0] = adAverages[i] - adStdDevs[i];
                        adConfidences[i, 1] = adAverages[i] + adStdDevs[i];
                    }
                }

                return adConfidences;
            }
        }

        /// <summary>
        /// Holds one array per AddScores call, in call order.
        /// </summary>
        List<double[]> lstScores = new List<double[]>();

        private ScoresSummary()
        { }

        /// <summary>
        /// Only construction path, since the constructor is private.
        /// </summary>
        public static ScoresSummary Create(int itemcount)
        {
            return new ScoresSummary()
            {
                ItemCount = itemcount
            };
        }

        public void AddScores(IEnumerable<double> scores)
        {
            lstScores.Add(scores.ToArray());
        }
    }
}
