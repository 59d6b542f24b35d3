/*
 * Covers share accounting and exercise-level constraints. Weighted shares, standard errors and
 * nets come from SimulationShareInfo. Pricing and conditional price tables round-trip through XML
 * and feed revenue and price-level mapping. Prohibitions and alternative-specific rules turn into
 * warnings or errors depending on an exercise setting, and prohibition impact and multi-concept
 * prohibitions are checked. Two private helpers build prohibitions from (attribute, level) pairs;
 * in these pairs, attributes and levels count from 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Data.XmlSerializers.Core;
using BRASATEC.Shared.OperationResult;
using Xunit;

namespace BRASATEC.Simulation.Tests
{
    public class ConstraintsAndTablesTests
    {
        [Fact]
        public void B12_WeightedSharesAndStandardErrors()
        {
            // Weights 1 and 3: share (0.2 + 3 * 0.6) / 4 = 0.5. Variance (Σwx² - (Σwx)²/Σw) /
            // (Σw - Σw²/Σw) = (1.12 - 1) / (4 - 2.5) = 0.08, over the effective sample size 16/10:
            // standard error √0.05.
            var info = SimulationShareInfo.Create(2, DefaultNettedShareInfo.FromDictionary(new Dictionary<string, int[]> { { "Net", new[] { 0 } } }));
            info.Add(new[] { 0.2, 0.8 }, 1);
            info.Add(new[] { 0.6, 0.4 }, 3);

            Assert.Equal(new[] { 0.5, 0.5 }, info.Shares.Select(s => Math.Round(s, 12)));
            Assert.Equal(Math.Sqrt(0.05), info.StandardErrors[0], 12);
            // The second option's shares are 1 minus the first's (0.8 and 0.4), and a variance is
            // unchanged by that flip, so its error is also √0.05.
            Assert.Equal(Math.Sqrt(0.05), info.StandardErrors[1], 12);
            // A net of the first option alone has that option's share and error.
            double share = 0, error = 0;
            info.GetNetShareResult("Net", ref share, ref error);
            Assert.Equal((0.5, Math.Round(Math.Sqrt(0.05), 12)), (Math.Round(share, 12), Math.Round(error, 12)));
        }

        [Fact]
        public void B12_NeutralMultipliersLeaveTheNettedErrorUnchanged()
        {
            // Same data as the test above, so the net error can be compared directly with √0.05.
            var info = SimulationShareInfo.Create(2, DefaultNettedShareInfo.FromDictionary(new Dictionary<string, int[]> { { "Net", new[] { 0 } } }));
            info.Add(new[] { 0.2, 0.8 }, 1);
            info.Add(new[] { 0.6, 0.4 }, 3);
            // Multipliers of 1 leave every share as it is, and the net's error must not change
            // either.
            info.ApplyMultiplier(new[] { 1.0, 1.0 });

            double share = 0, error = 0;
            info.GetNetShareResult("Net", ref share, ref error);
            Assert.Equal(Math.Sqrt(0.05), error, 12);
        }

        [Fact]
        public void B13_PricingAndConditionalPriceTablesKeepTheirValuesThroughXml()
        {
            var table = new PricingTable("Brand cost", new[] { 0 }, PricingTable.NAValue, Fixture.Model());
            // Only level 2 gets a value; level 1 is left unset.
            table.SetValue(new[] { 2 }, "5");
            var read = XmlSerializer<PricingTable>.ReadFromString(XmlSerializer<PricingTable>.WriteToString(table));

            // After the round trip, the test expects type Cost and a count of 2; the unset level
            // reads back as an empty string.
            Assert.Equal((PricingTableType.Cost, 2, "5", ""), (read.Type, read.Count, read.GetValue(new[] { 2 }), read.GetValue(new[] { 1 })));

            // Brand/price tuples (1,1) and (2,1) are priced 10 and 15; the indexer returns label
            // and price by tuple.
            var conditional = new ConditionalPriceTable(1, new[] { 0, 1 }, new[] { new[] { 1, 1 }, new[] { 2, 1 } }, new[] { "A low", "B low" }, new[] { 10.0, 15.0 });
            var readConditional = XmlSerializer<ConditionalPriceTable>.ReadFromString(XmlSerializer<ConditionalPriceTable>.WriteToString(conditional));

            Assert.Equal(("B low", 15.0), readConditional[new[] { 2, 1 }]);
            Assert.Equal(new[] { 0, 1 }, readConditional.ParticipatingAttributes);

            // A price table gives each price level its price: P1 at 20 with half the choices
            // earns 10 per unit of market.
            var exercise = new Exercise();
            var prices = new PricingTable("Price", new[] { 1 }, PricingTable.NAValue, exercise.AttributeInfo);
            // The price table is keyed on attribute index 1 and gives level 2 a price of 20.
            // Revenue is half the market times 20, which is 10.
            prices.SetValue(new[] { 2 }, "20");
            ((PricingInfo)exercise.PricingInfo).Add(prices);
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            // Revenue must be listed among the report objectives, or the result has no revenue
            // entry to read.
            scenario.Settings.ReportObjectives = new[] { ObjectiveFunction.Share, ObjectiveFunction.Revenue };
            var result = Fixture.Run(scenario, Fixture.TwoRespondents(), exercise);
            Assert.Equal(10, result.Results["Total", "P1"][ObjectiveFunction.Revenue].Value);
        }

        [Fact]
        public void B13_ConditionalPricesMapEachBrandsPricesOntoThePriceLevels()
        {
            // Brand B costs 15, 25 or 35 at the three price levels, so B at 25 is simulated at the
            // middle level: the shares of preference of A and B at 20 (B14).
            var exercise = new Exercise();
            exercise.ConditionalPriceInfo.Add(new ConditionalPriceTable(1, new[] { 0, 1 },
                new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 3 } },
                new[] { "A 10", "A 20", "A 30", "B 15", "B 25", "B 35" }, new[] { 10.0, 20, 30, 15, 25, 35 }));
            // Prices are given as numbers: A at 20 and B at 25 both resolve to the middle price
            // level.
            var scenario = Fixture.Scenario(SimulationMethod.ShareOfPreference, ("P1", "A", "20"), ("P2", "B", "25"));

            Assert.Equal(new[] { 0.42513, 0.57487 }, Fixture.Shares(Fixture.Run(scenario, Fixture.TwoRespondents(), exercise)).Select(s => Math.Round(s, 5)));
        }

        [Fact]
        public void B13_ADisabledConditionalPriceTableIsPassedOver()
        {
            // A disabled table listed first names B's prices too, "B 25" at 150: the enabled one
            // of the B13 case above prices it at 25, the middle level.
            var exercise = new Exercise();
            var tuples = new[] { new[] { 1, 1 }, new[] { 1, 2 }, new[] { 1, 3 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 3 } };
            exercise.ConditionalPriceInfo.Add(new ConditionalPriceTable(1, new[] { 0, 1 }, tuples,
                new[] { "A 100", "A 200", "A 300", "B 25", "B 250", "B 350" }, new[] { 100.0, 200, 300, 150, 250, 350 }) { Enabled = false });
            exercise.ConditionalPriceInfo.Add(new ConditionalPriceTable(1, new[] { 0, 1 }, tuples,
                new[] { "A 10", "A 20", "A 30", "B 15", "B 25", "B 35" }, new[] { 10.0, 20, 30, 15, 25, 35 }));
            // Here P2's price is given by the label "B 25" rather than by a number.
            var scenario = Fixture.Scenario(SimulationMethod.ShareOfPreference, ("P1", "A", "20"), ("P2", "B", "B 25"));

            Assert.Equal(new[] { 0.42513, 0.57487 }, Fixture.Shares(Fixture.Run(scenario, Fixture.TwoRespondents(), exercise)).Select(s => Math.Round(s, 5)));
        }

        /// <summary>
        /// Four cases: a prohibition or an alternative-specific rule, each with the error setting
        /// off or on. With the setting on, the run fails and the message is in ErrorMessage; with
        /// it off, the run succeeds and the message is among the warnings.
        /// </summary>
        [Theory]
        [InlineData(false, false, true, "prohibited combinations")]
        [InlineData(false, true, false, "prohibited combinations")]
        [InlineData(true, false, true, "alternative-specific rules")]
        [InlineData(true, true, false, "alternative-specific rules")]
        public void B14_ConstrainedProductWarnsOrFailsAsTheExerciseSays(bool altSpecRule, bool showError, bool success, string message)
        {
            // Brand B may not be offered at the high price; or, under the rule, price applies to
            // brand A only.
            var exercise = new Exercise();
            if (altSpecRule)
            {
                var rule = new AlternativeSpecificRule { PrimaryAttribute = 1 };
                // For brand level 1, attribute 2 (price) applies, so the high price on brand B
                // breaks the rule.
                rule.ConditionalAttsByLevel[1] = new SortedSet<int> { 2 };
                exercise.DesignConstraintInfo.AlternativeSpecificRuleInfo.Add(rule);
            }
            else
            {
                // Brand level 2 together with price level 3, the product P2 offers below.
                exercise.DesignConstraintInfo.ProhibitionInfo.Add(Prohibition((1, 2), (2, 3)));
            }
            // The setting is stored as text, the bool's "True" or "False".
            exercise.AdditionalSettings["ShowErrorForProhibitions"] = showError.ToString();
            var scenario = Fixture.Scenario(SimulationMethod.FirstChoice, ("P1", "A", "Mid"), ("P2", "B", "High"));
            var result = Fixture.Run(scenario, Fixture.TwoRespondents(), exercise);

            Assert.Equal(success, result.Success);
            Assert.Contains(message, success ? string.Join(" ", result.Warnings) : result.ErrorMessage);
        }

        [Fact]
        public void B20_ProhibitionImpactCountsTheProhibitedProfiles()
        {
            // Of the 2 x 3 profiles, B at 30 is prohibited.
            var exercise = new Exercise();
            exercise.DesignConstraintInfo.ProhibitionInfo.Add(Prohibition((1, 2), (2, 3)));
            var analysis = new ProhibitionImpactAnalysis(exercise.AttributeInfo, new DesignConstraintsManager(exercise));
            var result = analysis.PerformAnalysis(null, CancellationToken.None);

            Assert.Equal(OperationResultStatus.Success, result.Status);
            // 2 brands × 3 prices give 6 profiles, of which only B at the high level is
            // prohibited.
            Assert.Equal((6L, 1L), (result.Model.TotalCombinations, result.Model.ProhibitedCombinations));
        }

        [Fact]
        public void B14_EachConceptOfAProhibitionNeedsAProductOfItsOwn()
        {
            // Two B products: prohibited where both concepts are brand B, not where the second
            // concept is A at 30.
            var options = new[] { new[] { 2.0, 20 }, new[] { 2.0, 10 } };
            Assert.Equal(DesignConstraintViolationResultStatus.Prohibited, IsProhibited(options, new[] { (1, 2) }, new[] { (1, 2) }));
            // The second concept needs brand A at price level 3, and no product matches it.
            Assert.Equal(DesignConstraintViolationResultStatus.NotProhibited, IsProhibited(options, new[] { (1, 2) }, new[] { (1, 1), (2, 3) }));
        }

        /// <summary>
        /// Each argument is one concept's pairs. The helper takes the single concept that
        /// Prohibition builds from each and joins them into one prohibition with several concepts,
        /// then checks the given products against it.
        /// </summary>
        private static DesignConstraintViolationResultStatus IsProhibited(double[][] options, params (int attribute, int level)[][] concepts)
        {
            var exercise = new Exercise();
            exercise.DesignConstraintInfo.ProhibitionInfo.Add(new ProhibitedCombination { Concepts = concepts.Select(c => Prohibition(c).Concepts[0]).ToArray() });
            return new DesignConstraintsManager(exercise).IsProhibited(options).Status;
        }

        /// <summary>
        /// Builds a prohibition with a single concept holding all the given (attribute, level)
        /// pairs.
        /// </summary>
        private static ProhibitedCombination Prohibition(params (int attribute, int level)[] pairs) => new ProhibitedCombination
        {
            Concepts = new[] { pairs.Select(p => new ProhibitedCombination.AttributeLevelPair { Attribute = p.attribute, Level = p.level }).ToArray() }
        };
    }
}
