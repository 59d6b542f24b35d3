/*
 * Exercises the simulator's model classes below its windows against files written to a temporary
 * folder, mostly a project built by HbuProjectCreator from the shared utility text. Each test
 * builds its input and drives the view model or manager the program uses. It then checks what
 * comes back through a save and reopen, an XML round trip, a write-back into the source object or
 * a simulation run. Permissions are checked through their indexer, which can give a different
 * level from the one stored.
 */
using System.Globalization;
using System.Linq;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;
using BRASATEC.Extensions.Core;
using BRASATEC.Files.Archive;
using BRASATEC.Windows.Simulation.Conjoint;
using Xunit;
using ConditionalPriceInfo = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ConditionalPriceInfo;
using ScenarioOption = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ScenarioOption;
using ProhibitedCombination = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ProhibitedCombination;
using ObjectiveFunction = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ObjectiveFunction;
using SearchAlgorithm = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SearchAlgorithm;
using SimulationMethod = BRASATEC.Analysis.Simulation.Conjoint.Abstractions.SimulationMethod;
using SegmentationProvider = BRASATEC.Windows.Simulation.Conjoint.SegmentationProvider;
using ProjectXml = BRASATEC.Data.XmlSerializers.Core;

namespace BRASATEC.Simulator.Tests
{
    /// <summary>
    /// The program's (240) model below its windows: the project file's utility runs, conditional
    /// prices, prohibitions, the average-utility report and a package's permissions.
    /// (SimulatorArchive itself does not load under Mono: its project information,
    /// SimArchiveProjectInfo_v130, holds a System.Windows.Media.Color.)
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// A second utility file in the same legacy text format as ProjectDataTests.Hbu, loaded as
        /// run B so the archive holds two runs with different content.
        /// </summary>
        private const string Second = "2 1 5 1 1\n3 2\n1 0\n0 -1\n" +
            "1 1 Brand A\n1 2 Brand B\n1 3 Brand C\n2 1 Price\nNONE\n" +
            "201 900 0 5 -1\n1 0 -1 -2 0\n";

        [Fact]
        public void P05_ProjectFileKeepsItsUtilityRunsThroughSaveAndOpen()
        {
            using (var folder = new TempFolder())
            {
                var file = folder.File("project.sim");
                // The exercise info starts with no runs and the manager records each added run in
                // it; the same object is passed again after reopening, so the run entries are
                // still in hand.
                var exercise = new SimArchiveProjectInfo_v130.SimArchiveExerciseInfo { UtilityRuns = new SimArchiveUtilityRunInfo[0] };
                using (var archive = BRASATECArchive.Create(file))
                {
                    var runs = new SimulatorArchive.UtilityRunManagerSource(archive, exercise);
                    runs.Add(LegacyUtilityFileDataProvider.Open(folder.File("a.hbu", ProjectDataTests.Hbu)), "A");
                    runs.Add(LegacyUtilityFileDataProvider.Open(folder.File("b.hbu", Second)), "B");
                    // B is selected before saving, so removing it later also shows what happens to
                    // the selection.
                    runs.SelectedUtilityRun = "B";
                    archive.Save();
                }

                using (var archive = BRASATECArchive.Open(file))
                {
                    var runs = new SimulatorArchive.UtilityRunManagerSource(archive, exercise);
                    Assert.Equal(new[] { "A", "B" }, runs.RunLabels);
                    using (var run = runs.GetRun("A"))
                    {
                        // Respondent 102's utilities from run A come back unchanged after the
                        // reopen.
                        Assert.Equal(new[] { -0.5, 1, -0.5, -0.5, 0.25 }, ((IIndividualUtilities)run).GetRespondent("102").Utilities);
                    }

                    // Run B's archive entry is captured before removal, so the following lines can
                    // check that the file itself leaves the archive.
                    var stored = exercise.UtilityRuns[1].File;
                    runs.Remove("B");
                    // Removing the selected run moves the selection to the remaining run, A; the
                    // removed label then gives null from GetRun.
                    Assert.Equal("A", runs.SelectedUtilityRun);
                    Assert.DoesNotContain(stored, archive.FileList);
                    Assert.Null(runs.GetRun("B"));
                }
            }
        }

        [Fact]
        public void P13_ConditionalPriceEditsGoBackToTheExerciseTable()
        {
            // Brand has three levels and price two; the level tuples below number levels from 1,
            // with 0 for N/A.
            var attributes = AttributeModel.Create(new[] { 3, 2 }, levelLabels: new[] { new[] { "A", "B", "C" }, new[] { "Low", "High" } });
            var local = new ConditionalPriceInfo();
            // One table for price attribute 1 over participating attributes 0 and 1, with (A, Low)
            // at 10 and (A, High) at 12.
            local.AddTable(1, new[] { 0, 1 }, new[] { new[] { 1, 1 }, new[] { 1, 2 } }, new[] { 10.0, 12 }, new[] { "$10", "$12" });
            // The table is disabled before the view model reads it, and the last assertion checks
            // that the flag survives the write-back.
            local.SetTableEnabled(0, false);

            var vm = ConditionalPricingViewModel.Create(null, local, attributes, CultureInfo.InvariantCulture, false);
            var table = vm.PricingTables.Single();
            // Brand varies slowest, price fastest, and each brand but the price has N/A: 4 x 2 rows.
            Assert.Equal(8, table.ConditionalPriceRows.Count);
            // Row 1 is (A, High): rows run through brand 1, 2, 3, then N/A, each with price 1 then
            // 2, so row 3 is (B, High) and row 6 is (N/A, Low).
            Assert.Equal("12", table.ConditionalPriceRows[1]["Value"]);
            Assert.False(vm.IsDirty);
            // Row 3 gets only a value and row 6 only a displayed text; either edit sets IsDirty.
            table.ConditionalPriceRows[3]["Value"] = "15";
            table.ConditionalPriceRows[6]["Displayed Text"] = "n/a";
            Assert.True(vm.IsDirty);

            // Only rows holding a value or a text are written back, in row order: the two original
            // prices, then (B, High) as tuple {2, 2} and (N/A, Low) as tuple {0, 1}.
            vm.FromViewModel(null, local);
            local.GetTable(0, out int price, out int[] participating, out int[][] tuples, out double[] values, out string[] labels);
            Assert.Equal(1, price);
            Assert.Equal(new[] { 0, 1 }, participating);
            Assert.Equal(new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 2, 2 }, new[] { 0, 1 } }, tuples);
            // A row with text and no value stores NaN, and a row with a value but no text stores
            // an empty label.
            Assert.Equal(new[] { 10.0, 12, 15, double.NaN }, values);
            Assert.Equal(new[] { "$10", "$12", "", "n/a" }, labels);
            Assert.False(local.IsTableEnabled(0));
        }

        [Theory]
        [InlineData("Brand B", false)]
        [InlineData("Brand C", true)]
        public void P14_AProhibitedCombinationStopsTheScenario(string brand, bool simulated)
        {
            using (var folder = new TempFolder())
            {
                var exercise = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu));
                var prohibitions = (ProhibitionsManager)exercise.LocalProhibitionInfo;
                // Attributes and levels are numbered from 1: Brand B with the high price.
                prohibitions.AddProhibition(Prohibition((1, 2), (2, 2)));
                // Brand C on its own is added second and then removed by its zero-based index 1,
                // leaving only Brand B with the high price.
                prohibitions.AddProhibition(Prohibition((1, 3)));
                prohibitions.RemoveProhibition(1);
                // A write and read through the project XML serializer must keep the remaining
                // prohibition's pairs.
                var stored = ProjectXml.XmlSerializer<ProhibitionsManager>.ReadFromString(ProjectXml.XmlSerializer<ProhibitionsManager>.WriteToString(prohibitions));
                Assert.Equal(2, stored.GetProhibition(0).Concepts[0][1].Attribute);

                // Price "2" with Brand B hits the remaining prohibition and the run fails. Brand C
                // at the same price is allowed once its prohibition is removed, so that run
                // succeeds.
                var scenario = new ConjointScenario { Label = "S", Options = new[] { new ScenarioOption { Label = "P", Variables = new[] { brand, "2" } } } };
                using (var run = exercise.UtilityManager.GetRun(0))
                {
                    var result = new ScenarioAnalysis().Run(scenario, run, 1, exercise, new DefaultSegmentProvider(), new DefaultRespondentWeightingProvider(), CultureInfo.InvariantCulture, null, null);
                    Assert.Equal(simulated, result.Success);
                }
            }
        }

        /// <summary>
        /// A grid search over the segments picked on the Home tab, with the provider the scenario
        /// builds from them: the search scores the whole sample, and the results show it as
        /// "Total" and the respondents in no picked segment as "Other". The Home tab
        /// (ScenarioViewModel.LoadSegmentAndWeightInfo, which does not load under Mono) offers the
        /// CSV's Str variables as segments with their categories to tick, and its Decimal ones as
        /// weights.
        /// </summary>
        [Fact]
        public void P11_SearchRunsOverThePickedSegments()
        {
            using (var folder = new TempFolder())
            {
                var demographics = CSVDemographicProvider.Open(folder.File("demo.csv", ProjectDataTests.Csv), CultureInfo.InvariantCulture);
                var exercise = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu), null, demographics);
                // Single throws unless there is exactly one Decimal and one Str variable, so the
                // CSV must hold one of each.
                Assert.Equal("Income", demographics.DemographicVariables.Single(v => v.VariableType == VariableDataType.Decimal).Label);
                var segment = demographics.DemographicVariables.Single(v => v.VariableType == VariableDataType.Str);
                // The picked-segment tree as the Home tab holds it: a parent named after the
                // variable with one child per category, all ticked here.
                var age = new SegmentsViewModel(null) { Name = segment.Label };
                foreach (var category in segment.Categories)
                {
                    age.SubCategories.Add(new SegmentsViewModel(age) { Name = category.Label, IsChecked = true });
                }
                // P1 may take brand A or B and P2 is fixed at brand C, both at price 1, so the
                // grid varies only P1's brand.
                var scenario = new ConjointScenario { Label = "S", Options = new[]
                {
                    new ScenarioOption { Label = "P1", Variables = new[] { "Brand A, Brand B", "1" } },
                    new ScenarioOption { Label = "P2", Variables = new[] { "Brand C", "1" } }
                } };
                scenario.Settings.SearchSettings.SearchAlgorithm = SearchAlgorithm.Grid;
                // One grid replication, scored on share alone.
                scenario.Settings.SearchSettings.GridReplications = 1;
                scenario.Settings.SearchSettings.Objectives = new[] { ObjectiveFunction.Share };
                using (var run = exercise.UtilityManager.GetRun(0))
                {
                    var result = new ScenarioAnalysis().Run(scenario, run, 1, exercise, new SegmentationProvider(demographics, new[] { age }), new DefaultRespondentWeightingProvider(), CultureInfo.InvariantCulture, null, null);
                    Assert.True(result.Success, result.ErrorMessage);
                    // Both categories are ticked, so each gets its own label between Total and
                    // Other.
                    Assert.Equal(new[] { "Total", "30", "41", "Other" }, result.SegmentLabels);
                }
            }
        }

        /// <summary>
        /// Duplicating a scenario copies its segment picks (ScenarioViewModel.Clone, through
        /// SegmentsViewModel.Clone); a segment with one of its two categories picked still splits
        /// the copy's results.
        /// </summary>
        [Fact]
        public void P07_DuplicateKeepsAPartlyPickedSegment()
        {
            using (var folder = new TempFolder())
            {
                var demographics = CSVDemographicProvider.Open(folder.File("demo.csv", ProjectDataTests.Csv), CultureInfo.InvariantCulture);
                var segment = demographics.DemographicVariables.Single(v => v.VariableType == VariableDataType.Str);
                var age = new SegmentsViewModel(null) { Name = segment.Label };
                foreach (var category in segment.Categories)
                {
                    age.SubCategories.Add(new SegmentsViewModel(age) { Name = category.Label });
                }
                // Only category 41 is ticked; 30 stays unpicked.
                age.SubCategories.Single(c => c.Name == "41").IsChecked = true;

                // The provider is built from the clone, not the original, so the labels show what
                // Clone carried over.
                var copy = new SegmentationProvider(demographics, new[] { age.Clone() });
                Assert.Equal(new[] { SegmentationProviderConstants.TotalColumnLabel, "41", SegmentationProviderConstants.OtherColumnLabel }, copy.SegmentLabels);
            }
        }

        [Fact]
        public void P10_SearchSettingsSaveWithTheResultLimitOffAndNoNumber()
        {
            using (var folder = new TempFolder())
            {
                var exercise = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu));
                var scenario = new ConjointScenario { Label = "S", Options = new[] { new ScenarioOption { Label = "P", Variables = new[] { "Brand A", "1" } } } };
                var search = SearchSettingsViewModel.Create(exercise, scenario, CultureInfo.InvariantCulture, false);
                // The limit off with an empty number is the case under test: FromViewModel writes
                // the view model back into the scenario's settings and keeps the limit off.
                search.LimitResults = false;
                search.NumberLimit = "";
                search.FromViewModel(scenario.Settings.SearchSettings);
                Assert.False(scenario.Settings.SearchSettings.LimitResults);
            }
        }

        [Fact]
        public void P10_ReportMetricsMoveDownNeedsASelectedRow()
        {
            var metrics = ReportingMetricsViewModel.Create(new[] { ObjectiveFunction.Share }, SimulationMethod.ShareOfPreference, true, false);
            var first = metrics.Objectives[0];
            // -1 means no row is selected.
            metrics.SelectedIndex = -1;
            Assert.False(metrics.MoveDownCommand.CanExecute(null));
            // Executing the command anyway must leave the order untouched.
            metrics.MoveDownCommand.Execute(null);
            Assert.Same(first, metrics.Objectives[0]);
        }

        [Fact]
        public void P18_UtilityReportAveragesUtilitiesAndImportances()
        {
            using (var folder = new TempFolder())
            {
                var exercise = HbuProjectCreator.Create(folder.File("run.hbu", ProjectDataTests.Hbu));
                // Built from the run labelled "run", with default permissions.
                var report = UtilityReportViewModel.Create(exercise, null, "run", new SimulatorPermissionsManager());

                Assert.Equal(2, report.RespondentCount);
                // The price attribute has one row under its own label, matching its single
                // coefficient, followed by the none utility.
                Assert.Equal(new[] { "Brand A", "Brand B", "Brand C", exercise.AttributeInfo.GetAttributeLabel(1), "None" }, report.Utilities.Select(r => (string)r["Level"]));
                // Averages over the two respondents, in the same order as the labels.
                Assert.Equal(new[] { 0, 0.375, -0.375, -1, 0.5 }, report.Utilities.Select(r => (double)r["Average Utility"]));
                // Respondent 101: brand range 0.75, price 1.5 x (2 - 1); 102: 1.5 and 0.5.
                Assert.Equal((1 / 3.0 + 0.75) / 2 * 100, (double)report.Importances[0]["Importance"], 9);
                // Price importance is each respondent's complement of brand: 1.5 / 2.25 = 2/3 for
                // 101 and 0.5 / 2 = 0.25 for 102. That averages to about 45.83, against 54.17 for
                // brand.
                Assert.Equal((2 / 3.0 + 0.25) / 2 * 100, (double)report.Importances[1]["Importance"], 9);
            }
        }

        [Fact]
        public void P21_PackageKeepsThePermissionsChosenInTheWizard()
        {
            // The wizard's choices, as CreateSimPackage turns them into the package's permissions.
            var permissions = new SimulatorPermissionsManager();
            // FromDescription maps the wizard's display texts to levels: "Read-only" to ReadOnly
            // and "No" to No.
            permissions[SimulatorPermission.Prohibitions] = "Read-only".FromDescription<PermissionLevel>();
            permissions[SimulatorPermission.ExcelReport] = "No".FromDescription<PermissionLevel>();
            // Set as Yes, ProjectData reads back as Full after the round trip and copy.
            permissions[SimulatorPermission.ProjectData] = PermissionLevel.Yes;

            // Round-trips through the project XML serializer; the copy constructor then builds the
            // package's manager from the result.
            var stored = ProjectXml.XmlSerializer<SimulatorPermissionsManager>.ReadFromString(ProjectXml.XmlSerializer<SimulatorPermissionsManager>.WriteToString(permissions));
            var package = new SimulatorPermissionsManager(stored);
            Assert.Equal(PermissionLevel.ReadOnly, package[SimulatorPermission.Prohibitions]);
            Assert.Equal(PermissionLevel.No, package[SimulatorPermission.ExcelReport]);
            Assert.Equal(PermissionLevel.Full, package[SimulatorPermission.ProjectData]);
            // A permission never set reads as No.
            Assert.Equal(PermissionLevel.No, package[SimulatorPermission.ClientSimulations]);
        }

        [Fact]
        public void P21_LoadedPermissionsCannotOpenNewProjectsOrClientSimulations()
        {
            // The loaded settings ask for Yes on NewProject and ClientSimulations, yet the indexer
            // gives No for both; a stored No on UtilityReport stays No.
            var loaded = new SimulatorPermissionsManager
            {
                Settings = new[]
                {
                    new SimulatorPermissionsManager.Setting { Permission = SimulatorPermission.NewProject, Level = PermissionLevel.Yes },
                    new SimulatorPermissionsManager.Setting { Permission = SimulatorPermission.ClientSimulations, Level = PermissionLevel.Yes },
                    new SimulatorPermissionsManager.Setting { Permission = SimulatorPermission.UtilityReport, Level = PermissionLevel.No }
                }
            };
            Assert.Equal(PermissionLevel.No, loaded[SimulatorPermission.NewProject]);
            Assert.Equal(PermissionLevel.No, loaded[SimulatorPermission.ClientSimulations]);
            Assert.Equal(PermissionLevel.No, loaded[SimulatorPermission.UtilityReport]);

            // Copied from another ISimulatorPermissions, NewProject and ClientSimulations still
            // read No whatever the source gives, while UtilityReport takes the source's Yes.
            var copy = new SimulatorPermissionsManager(new Widest());
            Assert.Equal(PermissionLevel.No, copy[SimulatorPermission.NewProject]);
            Assert.Equal(PermissionLevel.No, copy[SimulatorPermission.ClientSimulations]);
            Assert.Equal(PermissionLevel.Yes, copy[SimulatorPermission.UtilityReport]);
        }

        /// <summary>
        /// Builds a prohibition with a single concept made of the given attribute-level pairs,
        /// numbered from 1.
        /// </summary>
        private static ProhibitedCombination Prohibition(params (int attribute, int level)[] pairs) => new ProhibitedCombination
        {
            Concepts = new[] { pairs.Select(p => new ProhibitedCombination.AttributeLevelPair { Attribute = p.attribute, Level = p.level }).ToArray() }
        };

        /// <summary>
        /// Permissions from another source (an older package) that allow everything.
        /// </summary>
        private class Widest : ISimulatorPermissions
        {
            private readonly SimulatorPermissionsManager levels = new SimulatorPermissionsManager();
            /// <summary>
            /// No permission is fixed.
            /// </summary>
            public System.Collections.Generic.IEnumerable<SimulatorPermission> FixedPermissions => new SimulatorPermission[0];
            /// <summary>
            /// Answers each permission with the first of its allowed levels as a fresh manager
            /// lists them; for UtilityReport that is Yes.
            /// </summary>
            public PermissionLevel this[SimulatorPermission permission] => levels.GetAllowedLevels(permission).First();
            public System.Collections.Generic.IEnumerable<PermissionLevel> GetAllowedLevels(SimulatorPermission permission) => levels.GetAllowedLevels(permission);
        }
    }
}
