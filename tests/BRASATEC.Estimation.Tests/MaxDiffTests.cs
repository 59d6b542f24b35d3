/*
 * Checks the MaxDiff estimators and helpers against simulated respondents whose true utilities are
 * known. Hierarchical Bayes, aggregate logit and latent class must each recover the best item, the
 * worst item or the full item order. Smaller tests pin down the counts, the score rescaling, the
 * provider's built tasks and the choice-file export. MaxDiffSimulation supplies the respondents
 * and a provider over them. Estimated utilities are passed through its WithReference before the
 * argmax, argmin or ranking is compared with the simulation's Best, Worst and Utilities.
 */
using System;
using System.IO;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.HB;
using BRASATEC.Analysis.MaxDiff;
using Xunit;

namespace BRASATEC.Estimation.Tests
{
    public class MaxDiffTests
    {
        /// <summary>
        /// Array.IndexOf returns the first match, so ties resolve to the lowest index.
        /// </summary>
        private static int ArgMax(double[] values) => Array.IndexOf(values, values.Max());

        private static int ArgMin(double[] values) => Array.IndexOf(values, values.Min());

        [Fact]
        public void B50_HierarchicalBayesRanksTheKnownBestAndWorstItems()
        {
            using (var provider = MaxDiffSimulation.Provider(MaxDiffSimulation.Respondents(40)))
            {
                IHBUtilities utilities = null;
                int iterations = 0;
                double fit = 0, rate = 0;
                string results = string.Empty;

                // Default HBSettings are used. The estimate fills the utilities, iteration count,
                // fit and rate through the ref arguments, and the test expects 200 iterations from
                // those defaults.
                var result = MaxDiffHB.Estimate(provider, new HBSettings(), null, ref utilities, ref iterations, ref fit, ref rate, ref results);

                Assert.Equal(EstimationResult.OK, result);
                Assert.Equal(200, iterations);
                // Averages each respondent's scores over the sample, so the population's best and
                // worst items can be compared with the simulation's.
                var mean = new double[provider.VariableCount];
                for (int r = 0; r < utilities.RespondentCount; r++)
                {
                    utilities.GetUtilities(r, out string id, out double rlh, out double[] scores);
                    for (int i = 0; i < scores.Length; i++)
                        mean[i] += scores[i] / utilities.RespondentCount;
                }

                var items = MaxDiffSimulation.WithReference(mean);
                Assert.Equal(MaxDiffSimulation.Best, ArgMax(items));
                Assert.Equal(MaxDiffSimulation.Worst, ArgMin(items));
                Assert.InRange(fit, 1.0 / 3, 1);
            }
        }

        [Fact]
        public void B51_AggregateLogitRecoversTheItemOrder()
        {
            using (var provider = MaxDiffSimulation.Provider(MaxDiffSimulation.Respondents(60)))
            {
                double[] utilities = null, errors = null, stats = null;
                string warnings = string.Empty;

                var result = Logit.Estimate(provider, new LogitSettings(), new QuietProgress(), new ReportGridData(), ref utilities, ref errors, ref stats, ref warnings);

                Assert.Equal(LogitResult.Success, result);
                var items = MaxDiffSimulation.WithReference(utilities);
                // Sorting indices by negated utility gives descending order. The whole ranking
                // must match, not just its two ends.
                var order = Enumerable.Range(0, items.Length).OrderBy(i => -items[i]).ToArray();
                var trueOrder = Enumerable.Range(0, items.Length).OrderBy(i => -MaxDiffSimulation.Utilities[i]).ToArray();
                Assert.Equal(trueOrder, order);
            }
        }

        [Fact]
        public void B52_LatentClassSeparatesTwoOpposedSegments()
        {
            // The second half of the sample answers as if the utilities were reversed: its best
            // pick is the first half's worst.
            var first = MaxDiffSimulation.Respondents(30, 1);
            var second = MaxDiffSimulation.Respondents(30, 2).Select(r =>
            {
                r.ID = "x" + r.ID;
                // Swapping each task's best and worst picks is what reverses this segment's
                // preferences.
                foreach (var task in r.Tasks)
                {
                    int best = task.Best;
                    task.Best = task.Worst;
                    task.Worst = best;
                }

                return r;
            });
            using (var provider = MaxDiffSimulation.Provider(first.Concat(second)))
            {
                var result = LClass.Estimate(provider, new LClassSettings(), new QuietProgress(), new ReportGridData(), out ILClassResults results);

                Assert.Equal(LClassResult.Success, result);
                // Requests the two-class solution. After WithReference, one class's best item must
                // be the true best and the other's the true worst, and each class share must lie
                // between 35% and 65%.
                results.GetSolution(2, out double[][] classes, out double[][] errors, out double[] membership);
                var bests = classes.Select(c => ArgMax(MaxDiffSimulation.WithReference(c))).OrderBy(i => i).ToArray();
                Assert.Equal(new[] { MaxDiffSimulation.Best, MaxDiffSimulation.Worst }.OrderBy(i => i), bests);
                Assert.All(membership, share => Assert.InRange(share, 0.35, 0.65));
            }
        }

        [Fact]
        public void B52_RunIllConditionedFromTheFirstIterationReportsItsOwnFit()
        {
            // Item A is never shown, so the ridge adjustment is needed on the first iteration.
            var respondents = MaxDiffSimulation.Respondents(30).Select(r => { r.Tasks = r.Tasks.Where(t => !t.Items.Contains(0)).ToArray(); return r; }).Where(r => r.Tasks.Length > 0);
            using (var provider = MaxDiffSimulation.Provider(respondents))
            {
                var report = new ReportGridData();
                LClass.Estimate(provider, new LClassSettings(), new QuietProgress(), report, out ILClassResults results);

                // Flattens every sheet's rows so the warning and the Percent Certainty row are
                // found wherever the report puts them. The second cell of that row is parsed
                // invariantly and must lie within ±50.
                var rows = report.Sheets.SelectMany(sheet => sheet.Rows).ToList();
                Assert.Contains(rows, row => row.FirstOrDefault() == "**Warning: The data are ill-conditioned.  A ridge adjustment was made.");
                Assert.InRange(double.Parse(rows.First(row => row.FirstOrDefault() == "Percent Certainty")[1], System.Globalization.CultureInfo.InvariantCulture), -50, 50);
            }
        }

        [Fact]
        public void B53_CountsGiveBestAndWorstProportions()
        {
            // Item 0 is best both times it is shown, giving 1. Item 1 is worst in one of two
            // showings, giving 0.5, and item 2 is worst in its only showing, giving 1. Item 3 is
            // shown once and never picked, so both its proportions are 0.
            var counts = Counts.Create(4, AnchorMethod.None, MaxDiffIncludedResponses.BestAndWorst);
            counts.AddRespondent(new Respondent
            {
                ID = "1",
                Tasks = new[]
                {
                    new Task { Items = new[] { 0, 1, 2 }, Best = 0, Worst = 2 },
                    new Task { Items = new[] { 0, 1, 3 }, Best = 0, Worst = 1 }
                }
            });

            Assert.Equal(new[] { 1.0, 0, 0, 0 }, counts.BestProportions);
            Assert.Equal(new[] { 0, 0.5, 1, 0 }, counts.WorstProportions);
        }

        [Fact]
        public void B54_ScoresRescaleToProbabilitiesAndIntervals()
        {
            // Two scores rescale to three probabilities summing to 100. The added third value must
            // fall between the other two.
            var probabilities = ScoreRescaler.ToProbabilityScaledScores(new[] { 1.0, -1.0 }, 3).ToArray();
            Assert.Equal(3, probabilities.Length);
            Assert.Equal(100, probabilities.Sum(), 6);
            Assert.True(probabilities[0] > probabilities[2] && probabilities[2] > probabilities[1]);

            // The scores 2 and -2 map to 50 and -50 with an added 0, so the result sums to zero
            // and spans 100.
            var interval = ScoreRescaler.ToZeroCenteredIntervalScores(new[] { 2.0, -2.0 }).ToArray();
            Assert.Equal(new[] { 50.0, -50, 0 }, interval);

            double scale = 0;
            // Each score is multiplied by scale and a 0 is appended. 3 times 100/3 gives 100, and
            // 1 gives 33.33333.
            var anchored = AnchoredScoreRescaler.ToAnchoredIntervalScores(new[] { 3.0, 1.0 }, ref scale).ToArray();
            Assert.Equal(new[] { 100.0, 33.33333, 0 }, anchored.Select(v => Math.Round(v, 5)));
            Assert.Equal(100.0 / 3, scale, 10);
        }

        [Theory]
        [InlineData(AnchorMethod.None)]
        [InlineData(AnchorMethod.DirectBinary)]
        [InlineData(AnchorMethod.DualResponse)]
        public void B55_BuiltRespondentsFitTheProvidersVariables(AnchorMethod anchor)
        {
            var respondents = MaxDiffSimulation.Respondents(2);
            foreach (var respondent in respondents)
            {
                // Six binary anchor answers are set on every respondent, and only task 0 gets a
                // dual-response anchor answer.
                respondent.ItemAnchorResponses = Enumerable.Repeat(BinaryAnchorResponse.GreaterThan, 6).ToArray();
                respondent.Tasks[0].AnchorResponse = DualAnchorResponse.AllAreImportant;
            }

            using (var provider = MaxDiffSimulation.Provider(respondents, anchor))
            {
                Assert.Equal(2, provider.RespondentCount);
                var built = provider.GetRespondent(1);
                Assert.Equal("2", built.ID);
                // Every built task's first design row has the provider's VariableCount columns.
                Assert.All(built.Tasks, task => Assert.Equal(provider.VariableCount, task.X[0].Length));
                // Without anchoring the provider builds 20 tasks. DirectBinary adds one task per
                // anchor answer (six), and DualResponse adds one.
                int tasks = 20 + (anchor == AnchorMethod.DirectBinary ? 6 : 0) + (anchor == AnchorMethod.DualResponse ? 1 : 0);
                Assert.Equal(tasks, built.Tasks.Length);
            }
        }

        [Fact]
        public void B56_ChoicesExportAsAChoiceFile()
        {
            // GetTempFileName creates the file. The finally block also removes the .att file with
            // the same base name.
            string file = Path.GetTempFileName();
            try
            {
                string results = string.Empty;
                using (var export = ChoiceFileExport.Create(file, 4, AnchorMethod.None, MaxDiffIncludedResponses.Best))
                    Assert.True(export.AddRespondent(new Respondent { ID = "7", Tasks = new[] { new Task { Items = new[] { 3, 1, 0 }, Best = 1, Worst = 0 } } }, ref results));

                var lines = File.ReadAllLines(file);
                // Items 3, 1 and 0 are coded 0 0 0, 0 1 0 and 1 0 0, so item 3, the last of the
                // four, is the all-zero row. The closing line starts with 2, the position of the
                // concept showing the best item.
                Assert.Equal(new[] { "7 0 3 1 0", "3 1", " 0 0 0", " 0 1 0", " 1 0 0", "2 99" }, lines);
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".att"));
            }
        }

        [Fact]
        public void B56_DirectBinaryExportKeepsTheLastItemsAnchorAnswer()
        {
            string file = Path.GetTempFileName();
            try
            {
                string results = string.Empty;
                var respondent = new Respondent { ID = "7", Tasks = new[] { new Task { Items = new[] { 2, 1, 0 }, Best = 1, Worst = 0 } } };
                // Only the last item's anchor answer, GreaterThan, shows up in the final task
                // checked below.
                respondent.ItemAnchorResponses = new[] { BinaryAnchorResponse.LessThan, BinaryAnchorResponse.LessThan, BinaryAnchorResponse.GreaterThan };
                using (var export = ChoiceFileExport.Create(file, 3, AnchorMethod.DirectBinary, MaxDiffIncludedResponses.Best))
                    Assert.True(export.AddRespondent(respondent, ref results), results);

                var lines = File.ReadAllLines(file);
                // The final task pairs item 2, coded 0 0 1, with an all-zero row. Its answer
                // starts with 1, the first of the two.
                Assert.Equal(new[] { "2 1", " 0 0 1", " 0 0 0", "1 99" }, lines.Skip(lines.Length - 4));
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".att"));
            }
        }

        [Fact]
        public void B56_LabelFileNamesEachColumnOfTheChoiceFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                string results = string.Empty;
                using (var export = ChoiceFileExport.Create(file, 3, AnchorMethod.DualResponse, MaxDiffIncludedResponses.Best))
                {
                    Assert.True(export.AddRespondent(new Respondent { ID = "7", Tasks = new[] { new Task { Items = new[] { 2, 1, 0 }, Best = 1, Worst = 0 } } }, ref results));
                    export.WriteAttributeFile(new[] { "A", "B", "C" });
                }

                Assert.Equal(" 0 0 1", File.ReadAllLines(file)[2]);
                // Blank lines are filtered out. Each of the three labels then appears on two
                // consecutive lines.
                Assert.Equal(new[] { "A", "A", "B", "B", "C", "C" }, File.ReadAllLines(Path.ChangeExtension(file, ".att")).Where(line => line != string.Empty));
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".att"));
            }
        }
    }
}
