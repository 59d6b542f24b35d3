using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using Xunit;

namespace BRASATEC.Simulation.Tests
{
    public class SimulationTests
    {
        [Theory]
        [InlineData(SimulationMethod.FirstChoice, 0.5, 0.5)]
        // Respondent 1: e/(e+1) = 0.73106 for A; respondent 2: 1/(1+e^2) = 0.11920; averaged.
        [InlineData(SimulationMethod.ShareOfPreference, 0.42513, 0.57487)]
        // Each product alone: 1/(1+e^-u), averaged: A (0.7311 + 0.5) / 2, B (0.5 + 0.8808) / 2.
        [InlineData(SimulationMethod.PurchaseLikelihood, 0.61553, 0.69040)]
        // Without attribute or product error each draw is a first choice.
        [InlineData(SimulationMethod.RandomizedFirstChoice, 0.5, 0.5)]
        public void B14_ScenarioSharesFollowTheSimulationMethod(SimulationMethod method, double shareA, double shareB)
        {
            var scenario = Fixture.Scenario(method, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            scenario.Settings.RFCSettings.AutoCalibrateAttributeError = false;
            scenario.Settings.RFCSettings.AttributeErrorMultiplier = 0;
            scenario.Settings.RFCSettings.ApplyProductError = false;
            scenario.Settings.RFCSettings.AttributesUsingCorrelatedError = new int[0];
            var result = Fixture.Run(scenario, Fixture.TwoRespondents());

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(new[] { shareA, shareB }, Fixture.Shares(result).Select(s => Math.Round(s, 5)));
        }
    
        [Fact]
        public void B14_WeightedSegmentsAndShareMultipliersShapeFirstChoiceShares()
        {
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            var weights = new Weights(new Dictionary<string, double> { { "1", 3 }, { "2", 1 } });
            var result = Fixture.Run(scenario, Fixture.TwoRespondents(), null, new OneSegmentPerRespondent("1", "2"), weights);

            // Respondent 1 (weight 3) takes P1, respondent 2 (weight 1) P2.
            Assert.Equal(new[] { 0.75, 0.25 }, Fixture.Shares(result));
            Assert.Equal(new[] { 1.0, 0.0 }, Fixture.Shares(result, "R1"));
            Assert.Equal(new[] { 0.0, 1.0 }, Fixture.Shares(result, "R2"));

            scenario.Settings.ExternalEffectsSettings.UseShareAdjustment = true;
            scenario.Settings.ExternalEffectsSettings.ShareAdjustmentMethod = ShareAdjustmentMethod.Multiplier;
            scenario.Settings.ExternalEffectsSettings.MultiplierAdjustments = new[] { 1.0, 3.0 };
            // 0.75 and 0.25 times 1 and 3, normalized.
            Assert.Equal(new[] { 0.5, 0.5 }, Fixture.Shares(Fixture.Run(scenario, Fixture.TwoRespondents(), null, null, weights)));

            // Respondent 1 does not know P1, so he takes P2 as well.
            scenario.Settings.ExternalEffectsSettings.UseShareAdjustment = false;
            scenario.Settings.ExternalEffectsSettings.UseProductAwareness = true;
            scenario.Settings.ExternalEffectsSettings.RespondentProductAwareness["1"] = new[] { false, true };
            Assert.Equal(new[] { 0.0, 1.0 }, Fixture.Shares(Fixture.Run(scenario, Fixture.TwoRespondents())));
        }

        [Fact]
        public void B14_ATripToAStoreWithNoProductTheRespondentKnowsBuysNothing()
        {
            // The one store stocks P1 only, and respondent 1 does not know P1: only respondent 2
            // buys, and P1.
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            var external = scenario.Settings.ExternalEffectsSettings;
            external.UseMultistore = true;
            external.MultiStoreSettings = new MultiStoreSimulatorSettings { Type = MultiStoreSimulatorSettings.DataType.Granular, TripCount = 10, StoreAvailability = new[] { new[] { true, false } }, StoreHitProbability = new[] { 1f } };
            external.UseProductAwareness = true;
            external.RespondentProductAwareness["1"] = new[] { false, true };

            Assert.Equal(0.0, Fixture.Shares(Fixture.Run(scenario, Fixture.TwoRespondents()))[1]);
        }

        [Theory]
        [InlineData(SimulationMethod.FirstChoice)]
        [InlineData(SimulationMethod.RandomizedFirstChoice)]
        public void B14_MultistoreWithoutStoreDataStillPicksOneProductPerRespondent(SimulationMethod method)
        {
            // Multistore is on but its settings hold no stores: each respondent still takes the
            // product he likes best, not its raw utility.
            var scenario = Fixture.Scenario(method, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            scenario.Settings.RFCSettings.AutoCalibrateAttributeError = false;
            scenario.Settings.RFCSettings.AttributeErrorMultiplier = 0;
            scenario.Settings.RFCSettings.ApplyProductError = false;
            scenario.Settings.RFCSettings.AttributesUsingCorrelatedError = new int[0];
            scenario.Settings.ExternalEffectsSettings.UseMultistore = true;

            Assert.Equal(new[] { 0.5, 0.5 }, Fixture.Shares(Fixture.Run(scenario, Fixture.TwoRespondents())));
        }

        /// <summary>
        /// The program reads the whole sample as "Total" (results grid, Excel and PowerPoint
        /// reports); a real segment called "Total" keeps its name beside "Total [Auto]".
        /// </summary>
        [Fact]
        public void B14_ResultsShowTheWholeSampleAsTotal()
        {
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            var result = Fixture.Run(scenario, Fixture.TwoRespondents(), null, new DefaultSegmentProvider());
            Assert.Equal(new[] { "Total" }, result.SegmentLabels);
            Assert.Equal(2, result.SegmentCounts["Total"]);
            Assert.Equal(new[] { 0.5, 0.5 }, result.GetSimulationResultsBySegment("Total").Select(r => r.Value));

            result = Fixture.Run(scenario, Fixture.TwoRespondents(), null, new OneSegmentPerRespondent("1") { Label = id => "Total" });
            Assert.Equal(new[] { "Total [Auto]", "Total" }, result.SegmentLabels);
            Assert.Equal(new[] { 0.5, 0.5 }, Fixture.Shares(result, "Total [Auto]"));
            Assert.Equal(new[] { 1.0, 0.0 }, Fixture.Shares(result, "Total"));
        }

        [Fact]
        public void B15_SolverFindsThePriceThatReachesTheTargetShare()
        {
            // Two A products under share of preference split evenly when both cost 20.
            var scenario = Fixture.Scenario(SimulationMethod.ShareOfPreference, ("P1", "A", "=SOLVEFORSHARE(50)"), ("P2", "A", "Mid"));
            var result = Fixture.Run(scenario, Fixture.TwoRespondents());

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(20, result.SolverValue, 3);
            Assert.Equal(0.5, Fixture.Shares(result)[0], 4);
        }

        [Fact]
        public void B16_ADefaultOutsideTheBrandsPricesIsReplacedInEveryRun()
        {
            // B costs 15, 25 or 35, so P2's default 10 lies outside B's prices though it is a price
            // level: while P1's price varies, P2 is held at 20, its lowest value that B has.
            var exercise = new Exercise();
            exercise.ConditionalPriceInfo.Add(new ConditionalPriceTable(1, new[] { 0, 1 },
                new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 3 } },
                new[] { "A 10", "A 20", "A 30", "B 15", "B 25", "B 35" }, new[] { 10.0, 20, 30, 15, 25, 35 }));
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "=RANGE(10, 30, 10, 20)"), ("P2", "B", "=RANGE(10, 30, 10, 10)"));
            scenario.Settings.SearchSettings.SearchAlgorithm = SearchAlgorithm.Sensitivity;
            var result = Fixture.Run(scenario, Fixture.TwoRespondents(), exercise);

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(new[] { 20.0, 20, 20 }, Enumerable.Range(0, 3).Select(i => result.GetSensitivityRunInfo(i).DefaultValues.Single(v => v.Option == 1).Value));
        }

        [Theory]
        // Each range varied alone (3 + 3), both stepping together (3), every combination (9). With
        // P2 at its default 20, P1 at 30 ties for respondent 1 (0 against 0): P1 gets 0.25.
        [InlineData(SensitivityMethod.Sequential, 6, new[] { 0.5, 0.5, 0.25 })]
        [InlineData(SensitivityMethod.Parallel, 3, new[] { 0.5, 0.5, 0.5 })]
        // P1 at 10 against P2 at 10, 20, 30: respondent 2 ties (1 against 1) when P2 costs 30.
        [InlineData(SensitivityMethod.Exhaustive, 9, new[] { 0.5, 0.5, 0.75 })]
        public void B16_SensitivitySimulatesEachSetOfRangeValues(SensitivityMethod method, int runs, double[] firstShares)
        {
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "Low, Mid, High"), ("P2", "B", "=RANGE(10, 30, 10, 20)"));
            scenario.Settings.SearchSettings.SearchAlgorithm = SearchAlgorithm.Sensitivity;
            scenario.Settings.SearchSettings.SensitivityMethod = method;
            var result = Fixture.Run(scenario, Fixture.TwoRespondents());

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(runs, result.SensitivityResultCount);
            Assert.Equal(firstShares, Enumerable.Range(0, 3).Select(i => result.GetSensitivityObjectivesBySegment(i, "Total")[0]));
        }
    }
}
