using System.Linq;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using Xunit;

namespace BRASATEC.Simulation.Tests
{
    public class SearchTests
    {
        [Theory]
        [InlineData(SearchAlgorithm.Exhaustive, 1)]
        [InlineData(SearchAlgorithm.Genetic, 1)]
        [InlineData(SearchAlgorithm.Genetic, 2)]
        [InlineData(SearchAlgorithm.Grid, 1)]
        public void B18_SearchFindsTheProductBothRespondentsChoose(SearchAlgorithm algorithm, int objectives)
        {
            // P1 may be either brand at any price against P2 (A at 20): at A and 10 both
            // respondents choose P1 (2 against 1, 1 against 0), so its share is 1.
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A, B", "Low, Mid, High"), ("P2", "A", "Mid"));
            var search = scenario.Settings.SearchSettings;
            search.SearchAlgorithm = algorithm;
            search.Objectives = new[] { ObjectiveFunction.Share, ObjectiveFunction.Volume }.Take(objectives).ToArray();
            search.PopulationSize = 4;
            search.MaxGenerations = 3;
            // The targeted start simulates with randomized first choice; few draws keep it quick.
            scenario.Settings.RFCSettings.AutoComputeIterations = false;
            scenario.Settings.RFCSettings.IterationsPerRespondent = 50;
            var result = Fixture.Run(scenario, Fixture.TwoRespondents());

            Assert.True(result.Success, result.ErrorMessage);
            if (algorithm == SearchAlgorithm.Exhaustive)
            {
                Assert.Equal(6, result.SearchResultCount);
            }
            var best = result.GetSortedSearchResults("Total", search.Objectives, new Configuration()).First();
            Assert.Equal(1.0, best.ObjectiveScores["Total"][0]);
            Assert.Equal(new[] { 1.0, 10.0 }, best.OptionVariableValues.OrderBy(v => v.Variable).Select(v => v.Value));
        }

        [Fact]
        public void B18_AResultListWithALimitKeepsTheBestResults()
        {
            using (var list = SearchResultList.Create(new[] { ObjectiveFunction.Share }, 0, 2, new[] { "Total" }))
            {
                foreach (var share in new[] { 0.5, 0.9, 0.7 })
                {
                    list.Add(new SearchResultList.SearchResultListItem { ObjectiveScores = { ["Total"] = new[] { share } } });
                }

                Assert.Equal(new[] { 0.9, 0.7 }, list.Select(item => item.ObjectiveScores["Total"][0]));
            }
        }

        [Fact]
        public void B18_GeneticSearchOverTwoProductsStartsFromRespondentClusters()
        {
            // With two dynamic products the targeted start clusters the respondents, one cluster
            // per product; together the products can take every choice from P3.
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A, B", "Low, Mid, High"), ("P2", "A, B", "Mid, High"), ("P3", "A", "Mid"));
            var search = scenario.Settings.SearchSettings;
            search.SearchAlgorithm = SearchAlgorithm.Genetic;
            search.PopulationSize = 6;
            search.MaxGenerations = 3;
            scenario.Settings.RFCSettings.AutoComputeIterations = false;
            scenario.Settings.RFCSettings.IterationsPerRespondent = 50;
            var result = Fixture.Run(scenario, Fixture.TwoRespondents());

            Assert.True(result.Success, result.ErrorMessage);
            Assert.Equal(1.0, result.GetSortedSearchResults("Total", search.Objectives, new Configuration()).First().ObjectiveScores["Total"][0]);
        }

        [Fact]
        public void B18_HypervolumeCountsEveryPointOfAThreeObjectiveFront()
        {
            // Boxes 3x1x2, 2x3x1 and 1x2x3 from the origin: 6 each, 2 for each pair's overlap and
            // 1 shared by all three, so together 18 - 6 + 1 = 13.
            var points = new[] { new[] { 3.0, 1, 2 }, new[] { 2.0, 3, 1 }, new[] { 1.0, 2, 3 } };

            Assert.Equal(13, HyperVolumeCalculator.HSOAlgorithm.Compute(points), 9);
        }

        [Fact]
        public void B17_WillingnessToPayIsThePriceRiseThatKeepsTheShare()
        {
            // Brand B is worth one utility unit, as much as one price step of 10: against P2 (A at
            // 20) P1 keeps its share at B for 20 what it has at A (least preferred) for 10.
            var utilities = new Utilities(Fixture.Model(), false, ("1", new[] { 0.0, 1, 1, 0, -1 }));
            var scenario = Fixture.Scenario(SimulationMethod.ShareOfPreference, ("P1", "A, B", "Low"), ("P2", "A", "Mid"));
            scenario.Settings.SearchSettings.SearchAlgorithm = SearchAlgorithm.WillingnessToPay;
            var result = Fixture.Run(scenario, utilities);

            Assert.True(result.Success, result.ErrorMessage);
            var wtp = Assert.Single(result.WillingnessToPayInfo);
            Assert.Equal((0, 1.0, 2.0), (wtp.Attribute, wtp.ReferenceValue, wtp.LevelValue));
            Assert.Equal(10, wtp.WtpAverage, 3);
            Assert.Equal(0, wtp.ExtrapolationPct);
        }

        [Fact]
        public void B17_ALinearPriceWithANegativeSlopeHasItsHighestPriceLeastPreferred()
        {
            // Price (10, 20, 30) is linear with a slope of -0.1: the lowest price is liked best.
            var model = Fixture.Model();
            model.AttributeCodingMethods[1] = AttributeCodingMethod.Linear;
            var utilities = new Utilities(model, false, ("1", new[] { 0.0, 1, -0.1 }));
            var info = new LeastPreferredLevelCalculator(utilities, model).CalculateAsync(CancellationToken.None).Result;

            Assert.Equal(30, info.LeastPreferredLevels[1]);
        }
    }
}
