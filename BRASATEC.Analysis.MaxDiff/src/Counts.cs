/*
 * Accumulates weighted MaxDiff counts over respondents: how often each item was shown and picked
 * as best or worst, and how often each dual-response and direct-binary anchor answer was given.
 * Create sizes every array by item count and seeds the dual-anchor table. AddRespondent is then
 * called once per respondent, and the proportion properties and getters read the running totals at
 * any point. The best and worst proportions are recomputed on every get from the shown and
 * selected arrays.
 */
using System;
using System.Collections.Generic;

using BRASATEC.Lib;

namespace BRASATEC.Analysis.MaxDiff
{
    public class Counts
    {
        public int ItemCount { get; private set; }
        public AnchorMethod AnchorMethod { get; private set; }
        public MaxDiffIncludedResponses Responses { get; private set; }
        public int TotalRespondents { get; private set; }
        public double RespondentWeightSum { get; private set; }
        public int TotalSets { get; private set; }

        public double[] BestShownCounts { get; private set; }
        public double[] BestSelectedCounts { get; private set; }
        /// <summary>
        /// Selected weight over shown weight per item; an item shown with weight 4 and picked with
        /// weight 1.5 gives 0.375. Items never shown keep ArithmeticErrorValue instead of dividing
        /// by zero.
        /// </summary>
        public double[] BestProportions
        {
            get
            {
                double[] ret = new double[ItemCount];
                ret.Initialize(ArithmeticErrorValue);
                for (int i = 0; i < ItemCount; i++)
                    if (BestShownCounts[i] > 0)
                        ret[i] = BestSelectedCounts[i] / BestShownCounts[i];
                return ret;
            }
        }

        public double[] WorstShownCounts { get; private set; }
        public double[] WorstSelectedCounts { get; private set; }
        /// <summary>
        /// Worst picks over worst showings per item, with the same ArithmeticErrorValue fallback
        /// for items never shown in a worst set.
        /// </summary>
        public double[] WorstProportions
        {
            get
            {
                double[] ret = new double[ItemCount];
                ret.Initialize(ArithmeticErrorValue);
                for (int i = 0; i < ItemCount; i++)
                    if (WorstShownCounts[i] > 0)
                        ret[i] = WorstSelectedCounts[i] / WorstShownCounts[i];
                return ret;
            }
        }

        /// <summary>
        /// Seeded with all four answers in Create so the += in AddRespondent finds each key;
        /// reading a missing key would throw.
        /// </summary>
        Dictionary<DualAnchorResponse, double> dicDualAnchorCounts = new Dictionary<DualAnchorResponse, double>();
        /// <summary>
        /// One row per item, with columns 0, 1 and 2 holding the Unknown, GreaterThan and LessThan
        /// weight.
        /// </summary>
        double[,] aadBinaryAnchorCounts;

        public const double ArithmeticErrorValue = -1;

        private Counts() { }
        /// <summary>
        /// Establishes the instance for use.
        /// </summary>
        /// <param name="itemcount"></param>
        /// <param name="anchor"></param>
        /// <param name="responses"></param>
        /// <returns></returns>
        public static Counts Create(int itemcount, AnchorMethod anchor, MaxDiffIncludedResponses responses)
        {
            return new Counts
            {
                ItemCount = itemcount,
                AnchorMethod = anchor,
                Responses = responses,
                BestShownCounts = new double[itemcount],
                WorstShownCounts = new double[itemcount],
                BestSelectedCounts = new double[itemcount],
                WorstSelectedCounts = new double[itemcount],
                dicDualAnchorCounts =
                {
                    [DualAnchorResponse.Missing] = 0,
                    [DualAnchorResponse.AllAreImportant] = 0,
                    [DualAnchorResponse.SomeAreImportant] = 0,
                    [DualAnchorResponse.NoneAreImportant] = 0
                },
                aadBinaryAnchorCounts = new double[itemcount, 3]
            };
        }
        
        public void AddRespondent(Respondent resp)
        {
            // Checked before any total changes, so a rejected respondent leaves every count
            // untouched.
            if(resp.Tasks.Length == 0)
                throw new Exception("The respondent has no tasks");
            TotalRespondents += 1;
            // Respondent and set totals are plain counts, while every other total adds
            // resp.Weight; a respondent of weight 2 shown item 3 in two best sets adds 4 to
            // BestShownCounts[3].
            RespondentWeightSum += resp.Weight;

            foreach (var tsk in resp.Tasks)
            {
                if(Responses != MaxDiffIncludedResponses.Worst && tsk.Best != -1)
                    AddBestSet(tsk.Items, tsk.Best, resp.Weight);
                if (Responses != MaxDiffIncludedResponses.Best && tsk.Worst != -1)
                    AddWorstSet(tsk.Items, tsk.Worst, resp.Weight);

                if (this.AnchorMethod == AnchorMethod.DualResponse ||
                    this.AnchorMethod == AnchorMethod.Both)
                    dicDualAnchorCounts[tsk.AnchorResponse] += resp.Weight;

                TotalSets += 1;
            }

            if (this.AnchorMethod == AnchorMethod.DirectBinary || 
                this.AnchorMethod == AnchorMethod.Both)
            {
                // ItemAnchorResponses must be non-null and hold at least ItemCount entries, or
                // indexing throws.
                for (int i = 0; i < ItemCount; i++)
                {
                    switch (resp.ItemAnchorResponses[i])
                    {
                        case BinaryAnchorResponse.Unknown: aadBinaryAnchorCounts[i, 0] += resp.Weight; break;
                        case BinaryAnchorResponse.GreaterThan: aadBinaryAnchorCounts[i, 1] += resp.Weight; break;
                        case BinaryAnchorResponse.LessThan: aadBinaryAnchorCounts[i, 2] += resp.Weight; break;
                    }
                }
            }

        }
        /// <summary>
        /// Returns the **weighted** count of a particular dual-anchor response.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public double GetDualResponseAnchorCount(DualAnchorResponse response)
        {
            return dicDualAnchorCounts[response];
        }
        /// <summary>
        /// Returns the **weighted** count of a particular direct-binary anchor response.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public double GetBinaryAnchorCount(int item, BinaryAnchorResponse response)
        {
            // item must lie between 0 and ItemCount - 1; the column chosen for each answer matches
            // the layout used in AddRespondent.
            switch (response)
            {
                case BinaryAnchorResponse.Unknown: return aadBinaryAnchorCounts[item, 0];
                case BinaryAnchorResponse.GreaterThan: return aadBinaryAnchorCounts[item, 1];
                case BinaryAnchorResponse.LessThan: return aadBinaryAnchorCounts[item, 2];
                default: throw new Exception("Unknown binary anchor response");
            }
        }

        private void AddBestSet(IEnumerable<int> items, int best, double weight = 1)
        {
            foreach (var i in items)
            {
                // Each shown index and the chosen one must lie in 0..ItemCount-1, or the method
                // throws.
                if (i < 0 || i >= ItemCount)
                    throw new Exception("There was an invalid item index encountered during the counts procedure.");
                BestShownCounts[i] += weight;
            }

            if (best < 0 || best >= ItemCount)
                throw new Exception("There was an invalid item index encountered during the counts procedure.");
            BestSelectedCounts[best] += weight;
        }
        /// <summary>
        /// Mirrors AddBestSet for the worst totals, with the same range checks.
        /// </summary>
        private void AddWorstSet(IEnumerable<int> items, int worst, double weight = 1)
        {
            foreach (var i in items)
            {
                if (i < 0 || i >= ItemCount)
                    throw new Exception("There was an invalid item index encountered during the counts procedure.");
                WorstShownCounts[i] += weight;
            }

            if (worst < 0 || worst >= ItemCount)
                throw new Exception("There was an invalid item index encountered during the counts procedure.");
            WorstSelectedCounts[worst] += weight;
        }
    }
}
