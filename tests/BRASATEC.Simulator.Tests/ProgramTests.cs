/*
 * Tests the simulator's logic below its windows with xUnit: an older exercise record upgraded by
 * an explicit cast, an in-memory demographic provider edited in place, a formula hint, a
 * netted-shares dialog model, and a paused action queue that later runs two conjoint scenarios.
 * The scenario test takes its inputs from the private Exercise, Utilities and Meter classes at the
 * end. Those classes get their attribute table from BrandPrice, which builds a new Brand/Price
 * table on each call, so no two users share one instance.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Shared.SpecializedCollections;
using Xunit;
using OlderAttribute = BRASATEC.Data.Conjoint.Attribute;
using IAttributeModel = BRASATEC.Data.Conjoint.Attributes.Abstractions.IAttributeModel;
using IConjointExerciseInfo = BRASATEC.Analysis.Simulation.Conjoint.IConjointExerciseInfo;
using IUtilityRunManager = BRASATEC.Analysis.Simulation.Conjoint.IUtilityRunManager;

namespace BRASATEC.Simulator.Tests
{
    /// <summary>
    /// The program's (240) own logic below its windows: the project upgrade, the in-memory
    /// demographics, and a scenario simulated on the queue through the engine.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void P06_OlderExerciseUpgradesWithItsTablesTasksProhibitionsAndSettings()
        {
            // The source fills every part the upgrade must carry: a conditional price table, a
            // holdout task, a prohibition, one scenario and two boolean settings.
            var source = new SimArchiveProjectInfo_v120.SimArchiveExerciseInfo
            {
                Label = "E",
                AttributeInfo = BrandPrice(),
                ConditionalPriceInfo = new ConditionalPriceInfo(),
                PricingInfo = new PricingInfo(),
                HoldoutTasks = new HoldoutTaskInfo(),
                Prohibitions = new ProhibitionsManager(),
                Scenarios = new[] { new ConjointScenario { Label = "S", Options = new[] { new ScenarioOption { Label = "P", Variables = new[] { "A", "10" } } } } },
                ShareExponent = true,
                ShareSoPSettings = false
            };
            // Adds one table with price attribute 1 over attributes 0 and 1, with two values and
            // two labels; the asserts below read it back from index 0.
            source.ConditionalPriceInfo.AddTable(1, new[] { 0, 1 }, new[] { new[] { 1, 1 }, new[] { 2, 1 } }, new[] { 10.0, 12.0 }, new[] { "$10", "$12" });
            // The table is disabled so that the upgrade is also checked for keeping the enabled
            // flag, not just the table contents.
            source.ConditionalPriceInfo.SetTableEnabled(0, false);
            source.HoldoutTasks.AddTask("H", true, new[] { new[] { "A", "10" } }, new[] { 1.0 }, false, 0);
            source.Prohibitions.AddProhibition(new ProhibitedCombination { Concepts = new[] { new[] { new ProhibitedCombination.AttributeLevelPair { Attribute = 0, Level = 1 } } } });

            // The cast produces the newer exercise form; each assert below checks that one part of
            // the source survived it.
            var upgraded = (SimArchiveProjectInfo_v130.SimArchiveExerciseInfo)source;

            upgraded.ConditionalPriceInfo.GetTable(0, out int price, out int[] attributes, out int[][] tuples, out double[] values, out string[] labels);
            Assert.Equal(1, price);
            Assert.Equal(new[] { 0, 1 }, attributes);
            Assert.Equal(new[] { 10.0, 12.0 }, values);
            Assert.Equal(new[] { "$10", "$12" }, labels);
            Assert.False(upgraded.ConditionalPriceInfo.IsTableEnabled(0));
            Assert.Equal("H", upgraded.HoldoutTasks.Single().Label);
            Assert.Equal(1, upgraded.Prohibitions.GetProhibition(0).Concepts[0][0].Level);
            // The scenario must come back as a new object with equal variables, so the upgraded
            // exercise does not share scenarios with the source.
            Assert.NotSame(source.Scenarios[0], upgraded.Scenarios[0]);
            Assert.Equal(new[] { "A", "10" }, upgraded.Scenarios[0].Options[0].Variables);
            // The boolean properties end up as strings in AdditionalSettings, so true is read back
            // as "True" and false as "False".
            Assert.Equal("True", upgraded.AdditionalSettings["ShareExponent"]);
            Assert.Equal("False", upgraded.AdditionalSettings["ShareSoPSettings"]);
            Assert.Equal(2, upgraded.AttributeInfo.AttributeCount);
        }

        [Fact]
        public void P16_DemographicsKeepRespondentValuesThroughRenamesAndRemovals()
        {
            // The provider starts with a single variable, Age, and two respondents are set against
            // it.
            var provider = BasicDemographicProvider.CreateNew(new[] { new DemographicVariable { Label = "Age" } });
            provider.SetRespondent("1", new Dictionary<string, string> { { "Age", "30" } });
            provider.SetRespondent("2", new Dictionary<string, string> { { "Age", "40" } });

            // Adding Region, renaming Age and respondent 1, and removing respondent 2 happen
            // before any assert, so all of them must compose.
            provider.AddVariable(new DemographicVariable { Label = "Region" });
            provider.RenameVariable("Age", "Years");
            provider.RenameRespondent("1", "10");
            provider.RemoveRespondent("2");

            Assert.Equal(new[] { "10" }, provider.RespondentIDs);
            Assert.Equal("30", provider.GetRespondent("10")["Years"]);
            // A variable added after the respondents exist gives each of them an empty string for
            // it, not a missing key.
            Assert.Equal(string.Empty, provider.GetRespondent("10")["Region"]);
            // The renamed variable keeps its first position and the added one follows it.
            Assert.Equal(new[] { "Years", "Region" }, provider.DemographicVariables.Select(v => v.Label));
            // The old respondent ID no longer resolves and yields null rather than throwing.
            Assert.Null(provider.GetRespondent("1"));

            provider.RemoveVariable("Region");
            // Removing a variable also drops its key from each respondent's value dictionary.
            Assert.False(provider.GetRespondent("10").ContainsKey("Region"));
        }

        [Fact]
        public void P08_FormulaHintWithMoreArgumentsThanTheHelperTakesShowsTheHelper()
        {
            // The text gives RANGE five arguments, one more than its four parameters: start, end
            // and the optional increment and default.
            var parts = BRASATEC.Windows.Simulation.Conjoint.FormulaHelpers.GetHelperHighlighting(
                BRASATEC.Windows.Simulation.Conjoint.FormulaHelpers.HelperTexts, "=RANGE(1, 2, 3, 4, 5", null, new Dictionary<string, double>(), new CultureInfo("en-US"));

            // The expected parts are the full signature first and null for the other two.
            Assert.Equal(new[] { "=RANGE(start, end, [increment], [default])", null, null }, parts);
        }

        [Fact]
        public void P10_NettedSharesRenamedToTheSameLabelCannotBeSaved()
        {
            var shares = new Dictionary<string, string[]> { { "X", new[] { "P1", "P2" } }, { "Y", new[] { "P3", "P4" } } };
            // The two groups start with distinct labels, X and Y, so saving is allowed.
            var vm = BRASATEC.Windows.Simulation.Conjoint.NettedSharesViewModel.Create(new[] { "P1", "P2", "P3", "P4" }, shares, false);
            Assert.True(vm.CloseWindowSaveCommand.CanExecute(null));

            // Renaming an entry to X, a label already in use, must disable the save command.
            vm.NettedShareCollection[1].Label = "X";
            Assert.False(vm.CloseWindowSaveCommand.CanExecute(null));
        }

        [Fact]
        public void P09_ScenariosQueuedWhilePausedRunThroughTheEngineWhenReleased()
        {
            // The exercise, utilities and meter are the private classes below; results is filled
            // by the queued actions.
            var exercise = new Exercise();
            var utilities = new Utilities();
            var results = new List<SimulationResult>();
            var meter = new Meter();
            var done = new ManualResetEventSlim();
            using (var queue = new AsyncActionQueue())
            {
                // The queue is paused before anything is enqueued, so the empty check below shows
                // that queued work waits for the release.
                queue.PauseQueue();
                foreach (var method in new[] { SimulationMethod.ShareOfPreference, SimulationMethod.FirstChoice })
                {
                    // The scenario is declared inside the loop body, so each queued lambda
                    // captures its own scenario and method.
                    var scenario = new ConjointScenario { Label = method.ToString() };
                    scenario.Settings.SimulationMethod = method;
                    // Both scenarios have the same two options, so the two runs differ only in
                    // simulation method.
                    scenario.Options = new[] { new ScenarioOption { Label = "A low", Variables = new[] { "A", "10" } }, new ScenarioOption { Label = "B high", Variables = new[] { "B", "30" } } };
                    queue.Enqueue(() => results.Add(new ScenarioAnalysis().Run(scenario, utilities, 1, exercise, new DefaultSegmentProvider(), new DefaultRespondentWeightingProvider(),
                        CultureInfo.InvariantCulture, meter, null)));
                }
                Assert.Empty(results);
                // done.Set is passed as the callback and the wait allows 60 seconds; the results
                // list is read only after that signal.
                queue.ReleaseQueue(done.Set);
                Assert.True(done.Wait(60000));
            }

            // One respondent: utilities A=1, B=0, price 10=1, 30=-1, so A low scores 2 and B high -1.
            double[] logit = results[0].GetSimulationObjectivesBySegment(results[0].SegmentLabels.First());
            // Share of preference is a logit over the option scores: e^2 / (e^2 + e^-1) = e^3 /
            // (e^3 + 1) ≈ 20.086 / 21.086 ≈ 0.9526, compared to six places.
            Assert.Equal(System.Math.Exp(2) / (System.Math.Exp(2) + System.Math.Exp(-1)), logit[0], 6);
            // First choice gives the option that scores 2 a share of 1 and the one that scores -1
            // a share of 0. The test reads index 0 as the share-of-preference run and index 1 as
            // the first-choice run, so it expects the queue to run actions in enqueue order.
            Assert.Equal(new[] { 1.0, 0.0 }, results[1].GetSimulationObjectivesBySegment(results[1].SegmentLabels.First()).Take(2));
            // Each Run is expected to call Begin and End on the meter once, giving two of each.
            Assert.Equal(2, meter.Begun);
            Assert.Equal(2, meter.Ended);
        }

        /// <summary>
        /// Builds an integer Brand attribute with levels A=1 and B=2 and a continuous Price
        /// attribute with levels 10, 20 and 30. The price labels are written with the invariant
        /// culture, so they match the "10" and "30" used in scenario variables whatever the
        /// machine's culture.
        /// </summary>
        private static AttributeTable BrandPrice()
        {
            var table = new AttributeTable();
            var brand = new OlderAttribute("Brand", VariableDataType.Integer, AttributeRankOrder.None, false);
            brand.AddLevel(new AttributeLevel { Label = "A", Value = 1 });
            brand.AddLevel(new AttributeLevel { Label = "B", Value = 2 });
            var price = new OlderAttribute("Price", VariableDataType.Continuous, AttributeRankOrder.None, true);
            foreach (var v in new[] { 10.0, 20, 30 })
                price.AddLevel(new AttributeLevel { Label = v.ToString(CultureInfo.InvariantCulture), Value = v });
            table.AddAttribute(brand);
            table.AddAttribute(price);
            return table;
        }

        /// <summary>
        /// An exercise whose non-Local condition, holdout, prohibition and utility-manager
        /// properties return null, while the Local ones hold empty instances.
        /// </summary>
        private class Exercise : IConjointExerciseInfo
        {
            public string ExerciseLabel => "E";
            public IAttributeInfo AttributeInfo { get; } = BrandPrice();
            public bool NoneParameter => false;
            public IConditionalPriceInfo ConditionalPriceInfo => null;
            public IConditionalPriceInfo LocalConditionalPriceInfo { get; } = new ConditionalPriceInfo();
            public IPricingInfo PricingInfo { get; } = new PricingInfo();
            public IHoldoutTaskInfo HoldoutTaskInfo => null;
            public IHoldoutTaskInfo LocalHoldoutTaskInfo { get; } = new HoldoutTaskInfo();
            public IProhibitedCombinationInfo ProhibitionInfo => null;
            public IProhibitedCombinationInfo LocalProhibitionInfo { get; } = new ProhibitionsManager();
            public IUtilityRunManager UtilityManager => null;
            public IEnumerable<ConjointScenario> Scenarios { get; set; }
            public SerializableDictionary<string, string> AdditionalSettings { get; } = new SerializableDictionary<string, string>();
        }

        private class Utilities : IConjointUtilityProvider
        {
            /// <summary>
            /// The model is built from a fresh BrandPrice table converted by ToAttributeTable and
            /// then cast to IAttributeModel.
            /// </summary>
            public IAttributeModel Model { get; } = (IAttributeModel)BrandPrice().ToAttributeTable();
            public bool ContainsNoneParameter => false;
            public UtilityType UtilityType => UtilityType.Individual;
            public int UtilityCount => 5;
            public int RespondentCount => 1;
            /// <summary>
            /// Exactly one respondent ID, "1", matching RespondentCount.
            /// </summary>
            public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken) => Task.FromResult<IEnumerable<string>>(new[] { "1" });
            /// <summary>
            /// Whatever ID is asked for, the same five utilities come back under that ID.
            /// </summary>
            public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken = default) =>
                Task.FromResult(new UtilityRecord { ID = id, Utilities = new[] { 1.0, 0, 1, 0, -1 } });
        }

        private class Meter : IProgressMeter
        {
            /// <summary>
            /// These are public fields rather than properties because Interlocked.Increment needs
            /// them by ref. The increments are atomic, so counts stay right if runs call the meter
            /// from queue threads.
            /// </summary>
            public int Begun, Ended;
            public void Begin() => Interlocked.Increment(ref Begun);
            public void End() => Interlocked.Increment(ref Ended);
            public void EnableVisualProgress(bool bEnable) { }
            public bool EnableCancel(bool bEnable) => false;
            public void SetParameters(int iMin, int iMax, int iIncrement = 1) { }
            public void SetPosition(int iPosition, string strMsg = "") { }
            public void IncrementPosition(string strMsg = "") { }
            /// <summary>
            /// CheckForCancel always answers false, so no run is cancelled through this meter.
            /// </summary>
            public bool CheckForCancel() => false;
        }
    }
}
