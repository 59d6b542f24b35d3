/*
 * Simulates MaxDiff respondents from fixed item utilities and loads them into a DataProvider for
 * estimation tests. It also holds settings for HB, logit and latent class runs and a progress sink
 * that does nothing. Respondents draws every answer from one Random built from the seed, so the
 * same count and seed give the same data. Provider codes each respondent through Build and writes
 * it to the provider. WithReference pads a score list back to one value per label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.HB;
using BRASATEC.Analysis.MaxDiff;

namespace BRASATEC.Estimation.Tests
{
    /// <summary>
    /// MaxDiff answers simulated from known item utilities: each respondent sees sets of three
    /// items and picks best and worst by the logit rule.
    /// </summary>
    internal static class MaxDiffSimulation
    {
        /// <summary>
        /// Best is the index of the largest utility, 2.5 for C, and Worst the index of the
        /// smallest, -2 for E.
        /// </summary>
        public static readonly double[] Utilities = { 1.5, 0.5, 2.5, 0, -2, -0.5 };
        public const int Best = 2, Worst = 4, ItemsPerSet = 3;
        public static readonly string[] Labels = { "A", "B", "C", "D", "E", "F" };

        public static List<Respondent> Respondents(int count, int seed = 7)
        {
            var random = new Random(seed);
            // All 20 three-item subsets of the six items, each listed in increasing order.
            var sets = Enumerable.Range(0, 6).SelectMany(a => Enumerable.Range(a + 1, 5 - a).SelectMany(b => Enumerable.Range(b + 1, 5 - b).Select(c => new[] { a, b, c }))).ToArray();
            return Enumerable.Range(0, count).Select(r => new Respondent
            {
                ID = (r + 1).ToString(),
                Tasks = Enumerable.Range(0, 10).Select(t => sets[(r * 7 + t) % sets.Length]).Select(items =>
                {
                    // Best is drawn first with weights exp(u); worst is then drawn with exp(-u),
                    // and the chosen best is barred.
                    int best = Pick(items, 1, random, -1);
                    return new Task { Items = items, Best = best, Worst = Pick(items, -1, random, best) };
                }).ToArray()
            }).ToList();
        }

        private static int Pick(int[] items, double sign, Random random, int exclude)
        {
            // The barred item gets weight 0 and so cannot be drawn.
            var weights = items.Select(i => i == exclude ? 0 : Math.Exp(sign * Utilities[i])).ToArray();
            // Roulette draw: subtract each weight from u until it drops to 0 or below. For items
            // 0, 1, 2 picking best, the weights are about 4.48, 1.65 and 12.18 (sum 18.31); u = 10
            // falls to 5.52, then 3.87, then below 0, which picks item 2.
            double u = random.NextDouble() * weights.Sum();
            for (int i = 0; i < items.Length; i++)
                if ((u -= weights[i]) <= 0)
                    return items[i];
            // Reached only if rounding leaves u above 0 after every weight; it returns the last
            // item that is not barred.
            return items.Last(i => i != exclude);
        }

        public static DataProvider Provider(IEnumerable<Respondent> respondents, AnchorMethod anchor = AnchorMethod.None)
        {
            // Answers are coded for all six labels with both best and worst responses included.
            var build = Build.Create(Labels.Length, anchor, MaxDiffIncludedResponses.BestAndWorst);
            var provider = DataProvider.Create(Labels, ItemsPerSet, anchor);
            // Disposing the writer closes it after every respondent is added.
            using (var writer = provider.GetRespondentWriter())
                foreach (var respondent in respondents)
                    writer.Add(build.Code(respondent));
            return provider;
        }

        /// <summary>
        /// The scores with the reference item's zero appended when it has no variable.
        /// </summary>
        public static double[] WithReference(double[] scores)
        {
            // A list one short of the labels gets the reference's 0 appended as the last item.
            return scores.Length < Labels.Length ? scores.Concat(new[] { 0.0 }).ToArray() : scores;
        }
    }

    /// <summary>
    /// Small fixed settings for test HB runs: 150 burn-in iterations, 50 saved draws and seed 11.
    /// Constraints, GraphData and Covariates stay null unless a test sets them.
    /// </summary>
    internal class HBSettings : IHBSettings
    {
        public int BurnInIterations { get; set; } = 150;
        public int NumDrawsToSave { get; set; } = 50;
        public int SkipDraws { get; set; } = 1;
        public int SkipGraph { get; set; } = 10;
        public int[][] Constraints { get; set; }
        public int PriorDegreesOfFreedom { get; set; } = 5;
        public double PriorVariance { get; set; } = 1;
        public double TargetAcceptance { get; set; } = 0.3;
        public int RandomSeed { get; set; } = 11;
        public GraphData GraphData { get; set; }
        public bool UseCovariates { get; set; }
        public string[] Covariates { get; set; }
    }

    internal class LogitSettings : ILogitSettings
    {
        /// <summary>
        /// Logit runs stop after 50 iterations or at a change below 1e-6.
        /// </summary>
        public double StepValue { get; set; } = 1;
        public int MaxIterations { get; set; } = 50;
        public double ConvergenceLimit { get; set; } = 1e-6;
        public int[][] Constraints { get; set; }
        public bool DisplayCovarianceMatrix { get; set; }
    }

    internal class LClassSettings : ILClassSettings
    {
        /// <summary>
        /// Minimum and maximum groups are both 2, so only a two-group solution is requested.
        /// </summary>
        public int MinGroups { get; set; } = 2;
        public int MaxGroups { get; set; } = 2;
        public int NumReplications { get; set; } = 2;
        public int MaxIterations { get; set; } = 100;
        public double ConvergenceLimit { get; set; } = 1e-6;
        public int[][] Constraints { get; set; }
        public bool UseScaleConstraints { get; set; }
        public bool ReportStandardErrors { get; set; }
        public bool TabulateSolutions { get; set; }
        public int RandomSeed { get; set; } = 3;
    }

    /// <summary>
    /// A progress display that shows nothing and never cancels, as a caller without a window hands in.
    /// </summary>
    internal class QuietProgress : BRASATEC.Analysis.MaxDiff.ILogitProgress, ILClassProgress,
        BRASATEC.Analysis.ACBC.ILogitProgress, BRASATEC.Analysis.ACBC.IMonotoneRegressionProgress
    {
        public void ShowProgress() { }
        public void AddMessage(string strText, double dProgress) { }
        public bool CheckForCancel() { return false; }
        public void HideProgress() { }
    }
}
