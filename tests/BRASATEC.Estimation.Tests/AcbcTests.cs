/*
 * Tests the ACBC analysis path on synthetic data whose answers follow known part-worths.
 * Respondents choose among three concepts by a seeded logit draw, or by best utility.
 * ACBCBuildFileWriter writes them to a build file in a TempFolder. That file is read back, or fed
 * to logit, monotone regression or the deficiency test, and the estimates are checked against the
 * known level order. Other tests cover a hand-written build file, build-your-own coding, the
 * interaction search, none-utility calibration and choice-file export. All share the two-attribute
 * Model and the Respondents generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.ACBC;
using BRASATEC.Analysis.HB;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using Xunit;

namespace BRASATEC.Estimation.Tests
{
    public class AcbcTests
    {
        /// <summary>
        /// Fixed settings shared by the logit and monotone regression tests; one object serves both
        /// interfaces.
        /// </summary>
        private class Settings : ILogitSettings, IMonotoneRegressionSettings
        {
            public LogitReportDetail ReportDetail => LogitReportDetail.Standard;
            public double StepValue => 1;
            public int MaxIterations => 50;
            public double ConvergenceLimit => 1e-6;
            public IEnumerable<Constraint> Constraints => null;
            public bool ReportRespondentInfo => false;
            public double InferiorExtrapPct => 0;
            public double UnavailableUtility => 0;
            public bool UseQuadraticFit => false;
            public int ReplicationCount => 1;
            public int MaxSteps => 50;
            public double GradientScaleFactor => 1;
            public int RandomSeed => 5;
        }

        /// <summary>
        /// Part-worths of two three-level attributes: Brand level 2 is best, Color level 3 worst.
        /// </summary>
        private static readonly double[][] PartWorths = { new[] { 0.5, 1.5, -2 }, new[] { 1.0, 0, -1 } };

        /// <summary>
        /// Two categorical three-level attributes, Brand and Color, in the shape PartWorths is
        /// indexed by.
        /// </summary>
        private static IAttributeModel Model()
        {
            return AttributeModel.Create(new[] { 3, 3 }, new[] { "Brand", "Color" }, new[] { AttributeCodingMethod.Categorical, AttributeCodingMethod.Categorical });
        }

        /// <summary>
        /// Respondents answering standard tasks of three concepts by the logit rule; a constant
        /// Color makes the design deficient.
        /// </summary>
        private static List<Respondent> Respondents(int count, bool constantColor = false, bool best = false, Func<int, int, double> utility = null)
        {
            // Levels are 1-based, hence the minus one. For example Brand 2 with Color 3 gives 1.5
            // + (−1) = 0.5.
            utility = utility ?? ((brand, color) => PartWorths[0][brand - 1] + PartWorths[1][color - 1]);
            // One seeded Random serves all respondents in order, so every run produces the same
            // choices.
            var random = new Random(3);
            return Enumerable.Range(1, count).Select(id =>
            {
                // Six flags, one per level of the two three-level attributes.
                var respondent = new Respondent { ID = id.ToString(), IncludedLevels = Enumerable.Repeat(true, 6).ToArray() };
                for (int t = 0; t < 8; t++)
                {
                    var concepts = new double[3, 2];
                    for (int c = 0; c < 3; c++)
                    {
                        // Brands rotate, so each task shows all three. In task 1, concepts 0 to 2
                        // get brands 2, 3 and 1.
                        concepts[c, 0] = (t + c) % 3 + 1;
                        // Offsets 0, 2 and 4 are distinct mod 3, so the three concepts also show
                        // three different colors. With constantColor every concept is Color 1.
                        concepts[c, 1] = constantColor ? 1 : (id + 2 * c + t) % 3 + 1;
                    }

                    // Weights are exp(utility), so a concept's choice probability is its weight
                    // over the sum.
                    var weights = Enumerable.Range(0, 3).Select(c => Math.Exp(utility((int)concepts[c, 0], (int)concepts[c, 1]))).ToArray();
                    // A uniform draw on [0, sum) picks a concept. With weights 1, 2, 3 and u =
                    // 2.5: 2.5 − 1 = 1.5 > 0 moves to concept 1, then 1.5 − 2 < 0 stops there. The
                    // chosen < 2 guard keeps the index inside the array.
                    double u = random.NextDouble() * weights.Sum();
                    int chosen = 0;
                    while ((u -= weights[chosen]) > 0 && chosen < 2)
                        chosen++;
                    // The draw above still happens when best is set, so the random sequence is the
                    // same in both modes. Only the answer becomes the highest-utility concept.
                    if (best)
                        chosen = Array.IndexOf(weights, weights.Max());
                    var responses = new double[3];
                    // Exactly one concept is marked as chosen per task.
                    responses[chosen] = 1;
                    respondent.AddTask(new Task { Concepts = concepts, Responses = responses });
                }

                return respondent;
            }).ToList();
        }

        private static void WriteBuildFile(string file, IEnumerable<Respondent> respondents, EstimationMethod method = EstimationMethod.HB)
        {
            var model = Model();
            using (var writer = ACBCBuildFileWriter.Create(file, model, new[] { OmittedLevelOption.NoLevelsOmitted, OmittedLevelOption.NoLevelsOmitted }, -1, new int[0], 1, false, method, null))
            {
                // AddRespondent appends its messages to results, which serve as the failure
                // message of the assertion.
                string results = string.Empty;
                foreach (var respondent in respondents)
                    Assert.True(writer.AddRespondent(respondent, ref results), results);
                int built = 0, tasks = 0, variables = 0;
                Assert.Equal(ACBCBuildFileWriter.BuildResult.Success, writer.EndBuild(false, ref built, ref tasks, ref variables, ref results));
                // The build holds 4 variables for HB and 6, one per level, for monotone
                // regression.
                Assert.Equal(method == EstimationMethod.MonotoneRegression ? 6 : 4, variables);
            }
        }

        [Fact]
        public void B43_BuildFileIsReadBackAsWritten()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("study.bld");
                var respondents = Respondents(3);
                WriteBuildFile(file, respondents);

                using (var reader = ACBCBuildFileReader.Open(file))
                {
                    IAttributeModel model = new AttributeModel();
                    var omissions = new List<OmittedLevelOption>();
                    // Start values that differ from the expected ones, so the assertions prove
                    // ReadProjectData overwrote them.
                    bool screener = true;
                    int summed = 0;
                    reader.ReadProjectData(ref model, ref omissions, ref screener, ref summed);
                    Assert.Equal(new[] { "Brand", "Color" }, new[] { model.GetAttributeLabel(0), model.GetAttributeLabel(1) });
                    Assert.Equal(new[] { 1.0, 2, 3 }, model.GetAttributeLevelValues(1));
                    Assert.Equal(AttributeCodingMethod.Categorical, model.GetAttributeCodingMethod(0));
                    Assert.False(screener);
                    Assert.Equal(-1, summed);
                    Assert.Equal(3, reader.NumRespondents);

                    BuildRespondent built = null;
                    // Index 2 is the third respondent, whose ID is "3" because IDs start at 1.
                    reader.GetRespondent(2, ref built);
                    string warnings = string.Empty;
                    // The same respondent is built in memory with a fresh model and the HB
                    // settings used when writing, so X and Y compare the file's contents with a
                    // direct build.
                    var expected = respondents[2].ToBuildResp(Model(), omissions, VariableCodingMethod.Binary, -1, null, 1, false, EstimationMethod.HB, ref warnings);
                    Assert.Equal("3", built.ID);
                    Assert.Equal(expected.Tasks.Select(t => t.X), built.Tasks.Select(t => t.X));
                    Assert.Equal(expected.Tasks.Select(t => t.Y), built.Tasks.Select(t => t.Y));
                }
            }
        }

        [Fact]
        public void B43_OriginalBuildFileKeepsBothLevelsOfALevelConstraint()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("original.bld");
                using (var writer = new System.IO.BinaryWriter(System.IO.File.Create(file)))
                {
                    // Header (version 0x10000, respondent data at 32), then one respondent with
                    // the level constraint "attribute 1: level 2 over level 3" and no tasks.
                    writer.Write(System.Text.Encoding.ASCII.GetBytes("ACBCBILD"));
                    writer.Write(new uint[] { 0x10000, 0, 32, 0, 0, 0 }.SelectMany(BitConverter.GetBytes).ToArray());
                    writer.Write(System.Text.Encoding.ASCII.GetBytes("RESPDATA"));
                    writer.Write(0);
                    writer.Write(1);
                    writer.Write(7);
                    writer.Write(1.0);
                    foreach (short value in new short[] { 1, 0, 1, 2, 3 })
                        writer.Write(value);
                    writer.Write(0);
                }

                using (var reader = ACBCBuildFileReader.Open(file))
                {
                    BuildRespondent built = null;
                    reader.GetRespondent(0, ref built);
                    // Both levels of the constraint, not just one, have to survive the read.
                    Assert.Equal(new[] { 1, 2, 3 }, new[] { built.Constraints[0].Attribute, built.Constraints[0].Level1, built.Constraints[0].Level2 });
                }
            }
        }

        [Fact]
        public void B43_BuildYourOwnTaskCodesLinearLevelValues()
        {
            var model = AttributeModel.Create(new[] { 3 }, new[] { "Size" }, new[] { AttributeCodingMethod.Linear });
            var respondent = new Respondent { ID = "1", IncludedLevels = new[] { true, true, true } };
            // A build-your-own task with a single concept at Size level 2.
            respondent.AddTask(new Task { Type = TaskType.BYO, Concepts = new double[,] { { 2 } }, Responses = new double[] { 1 } });
            string warnings = string.Empty;

            var task = respondent.ToBuildResp(model, new[] { OmittedLevelOption.NoLevelsOmitted }, VariableCodingMethod.Binary, -1, null, 1, false, EstimationMethod.HB, ref warnings).Tasks.Single();

            // The task is coded as a choice among all three levels. Under linear coding, X holds
            // each level's value 1, 2 and 3, and Y marks level 2.
            Assert.Equal(new[] { new[] { 1.0 }, new[] { 2.0 }, new[] { 3.0 } }, task.X);
            Assert.Equal(new[] { 0.0, 1, 0 }, task.Y);
        }

        [Fact]
        public void B44_LogitOnTheBuildFileRecoversThePartWorthOrder()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("study.bld");
                // Sixty respondents of eight tasks each give logit enough choices to recover the
                // order.
                WriteBuildFile(file, Respondents(60));
                double[] utilities = null, errors = null;
                Dictionary<string, double> stats = null;
                string warnings = string.Empty;

                var result = Logit.Estimate(file, new Settings(), new QuietProgress(), new ReportGridData(), ref utilities, ref errors, ref stats, ref warnings);

                Assert.Equal(LogitResult.Success, result);
                var brand = utilities.Take(3).ToArray();
                var color = utilities.Skip(3).ToArray();
                // The Brand utilities are zero-centred.
                Assert.Equal(0, brand.Sum(), 10);
                // Sorting indices by descending utility gives best to worst. Brand part-worths
                // 0.5, 1.5 and −2 give 1, 0, 2; Color's 1, 0 and −1 give 0, 1, 2.
                Assert.Equal(new[] { 1, 0, 2 }, Enumerable.Range(0, 3).OrderBy(l => -brand[l]));
                Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).OrderBy(l => -color[l]));
                Assert.True(stats["PctCert"] > 0);
            }
        }

        [Fact]
        public void B45_MonotoneRegressionOrdersEachRespondentsLevels()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("study.bld");
                // Deterministic best choices give each respondent's levels a strict order.
                WriteBuildFile(file, Respondents(2, best: true), EstimationMethod.MonotoneRegression);
                IMonotoneRegressionUtilities utilities = null;
                string results = string.Empty;

                var result = MonotoneRegression.Estimate(file, new Settings(), new QuietProgress(), ref utilities, ref results);

                Assert.Equal(EstimationResult.OK, result);
                Assert.Equal(2, utilities.RespondentCount);
                string id = null;
                double fit = 0;
                double[] values = null;
                // Index 1 is the second respondent, ID "2".
                utilities.GetUtilities(1, ref id, ref fit, ref values);
                Assert.Equal("2", id);
                Assert.Equal(6, values.Length);
                // Values 0–2 are Brand and 3–5 are Color. Each must follow PartWorths: Brand 2 > 1
                // > 3 and Color 1 > 2 > 3.
                Assert.True(values[1] > values[0] && values[0] > values[2], string.Join(" ", values));
                Assert.True(values[3] > values[4] && values[4] > values[5], string.Join(" ", values));
            }
        }

        /// <summary>
        /// Records each report's title and p-value and each chart, and never cancels.
        /// </summary>
        private class SearchProgress : IInteractionSearchProgress
        {
            public List<Tuple<string, double>> Reports { get; } = new List<Tuple<string, double>>();
            public List<InteractionSearchChart> Charts { get; } = new List<InteractionSearchChart>();
            public void ShowProgress() { }
            public void AddMessage(string strText, double dProgress) { }
            public void AddReport(string strTitle, int iNumParameters, double dLogLikelihood, double dChiSq, double dPValue, double dPctCert, ReportGridData reportgrid) => Reports.Add(Tuple.Create(strTitle, dPValue));
            public void AddChart(InteractionSearchChart chart) => Charts.Add(chart);
            public bool CheckForCancel() => false;
        }

        [Fact]
        public void B46_SearchFindsTheInteractionOfTwoLinearAttributes()
        {
            var model = AttributeModel.Create(new[] { 3, 3 }, new[] { "Size", "Speed" }, new[] { AttributeCodingMethod.Linear, AttributeCodingMethod.Linear });
            var progress = new SearchProgress();

            // This utility has no main effects, only an interaction: Size and Speed both 3 give
            // 1.5, Size 3 with Speed 1 gives −1.5, and Size 2 gives 0. Size and Speed take the
            // Brand and Color columns of the generated concepts.
            InteractionSearch.Search(Respondents(40, utility: (size, speed) => 1.5 * (size - 2) * (speed - 2)), model,
                new[] { OmittedLevelOption.NoLevelsOmitted, OmittedLevelOption.NoLevelsOmitted }, -1, null, 0.05, progress);

            Assert.Equal(new[] { "Main Effects", "+ Size x Speed" }, progress.Reports.Select(r => r.Item1));
            // Adding the interaction must be clearly significant.
            Assert.InRange(progress.Reports[1].Item2, 0, 0.001);
            var chart = Assert.Single(progress.Charts);
            Assert.Equal(new[] { 3, 3 }, new[] { chart.Effects.GetLength(0), chart.Effects.GetLength(1) });
            // The signs follow the utility: levels (1,1) and (3,3) give 1.5, while (1,3) and (3,1)
            // give −1.5.
            Assert.True(chart.Effects[0, 0] > chart.Effects[0, 2] && chart.Effects[2, 2] > chart.Effects[2, 0]);
        }

        [Fact]
        public void B47_NoneUtilityLandsOnTheThreshold()
        {
            double fit = 0;
            // Responses rise by 2 per utility point: the threshold 3 is reached at utility 1.5.
            double none = UtilityCalibrate.Calibrate(new[] { 0.0, 1, 2, 3 }, new[] { 0.0, 2, 4, 6 }, 3, ref fit);
            Assert.Equal(1.5, none, 10);
            // Fit is 1 because the four points lie exactly on a line.
            Assert.Equal(1, fit, 10);
            Assert.Equal(4, UtilityCalibrate.Calibrate(new[] { 0.0, 3 }, new[] { 1.0, 1 }, 3, ref fit));
        }

        [Fact]
        public void B49_ChoicesExportAsAChoiceFile()
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("acbc.cho"), results = string.Empty;
                var respondent = new Respondent { ID = "7", IncludedLevels = Enumerable.Repeat(true, 6).ToArray() };
                // Two concepts with levels (1,3) and (2,1); the second is chosen.
                respondent.AddTask(new Task { Concepts = new double[,] { { 1, 3 }, { 2, 1 } }, Responses = new double[] { 0, 1 } });
                var unanswered = new Respondent { ID = "8", IncludedLevels = respondent.IncludedLevels };
                // No concept is chosen here, so AddRespondent refuses this respondent and the file
                // holds only respondent 7's lines.
                unanswered.AddTask(new Task { Concepts = new double[,] { { 1, 3 }, { 2, 1 } }, Responses = new double[] { 0, 0 } });

                using (var export = ChoiceFileExport.Create(file, Model(), new[] { OmittedLevelOption.NoLevelsOmitted, OmittedLevelOption.NoLevelsOmitted }, -1, 1, new int[0], 1, false))
                {
                    Assert.True(export.AddRespondent(respondent, ref results), results);
                    Assert.False(export.AddRespondent(unanswered, ref results));
                }

                // Read after the using block so the export has been disposed.
                Assert.Equal(new[] { "7 0 2 1 0", "2 1", " 1 3", " 2 1", "2 99" }, System.IO.File.ReadAllLines(file));
            }
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void B48_DesignWithoutColorVariationIsDeficient(bool constantColor, bool deficient)
        {
            using (var folder = new TempFolder())
            {
                string file = folder.File("study.bld");
                // With constantColor the Color attribute never varies, which the deficiency test
                // must detect.
                WriteBuildFile(file, Respondents(5, constantColor));
                Assert.Equal(deficient, DeficiencyTest.Run(file, 4));
            }
        }
    }
}
