/*
 * Fits external-effect adjustments and a scenario exponent so that simulated shares hit given
 * targets. The multiplier and utility adjustments are computed for a two-product
 * share-of-preference scenario; the fitted utility adjustments are then written into the
 * scenario's settings and the rerun is checked. The exponent is fitted for randomized first choice
 * and fed back the same way.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using Xunit;

namespace BRASATEC.Simulation.Tests
{
    public class AdjustmentTests
    {
        [Fact]
        public void B19_ShareAdjustmentsBringSharesToTheirTargets()
        {
            // Share of preference gives 0.42513 and 0.57487; the targets are even.
            var scenario = Fixture.Scenario(SimulationMethod.ShareOfPreference, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            var utilities = Fixture.TwoRespondents();
            var exercise = new Exercise();
            // Targets of 1 and 1 are treated as even shares of 0.5 each.
            var targets = new[] { 1.0, 1.0 };

            var multipliers = ExternalEffectAdjustmentCalculator.ComputeMultiplierAdjustmentAsync(targets, false, scenario, utilities, 1, exercise, null,
                CultureInfo.InvariantCulture, new Configuration(), CancellationToken.None).Result;
            // Each multiplier is target share over simulated share, rounded to 4 places before
            // comparing.
            Assert.Equal(new[] { 0.5 / 0.42513, 0.5 / 0.57487 }.Select(m => System.Math.Round(m, 4)), multipliers.Select(m => System.Math.Round(m, 4)));

            var fitted = ExternalEffectAdjustmentCalculator.ComputeUtilityAdjustmentAsync(targets, false, scenario, utilities, 1, exercise, null,
                CultureInfo.InvariantCulture, new Configuration(), null, CancellationToken.None).Result;
            Assert.True(fitted.Converged);
            scenario.Settings.ExternalEffectsSettings.UseShareAdjustment = true;
            scenario.Settings.ExternalEffectsSettings.ShareAdjustmentMethod = ShareAdjustmentMethod.Utility;
            scenario.Settings.ExternalEffectsSettings.UtilityAdjustments = fitted.Adjustments;
            // All three settings must be set before rerunning, or the fitted adjustments would not
            // reach the simulation.
            Assert.All(Fixture.Shares(Fixture.Run(scenario, utilities, exercise)), s => Assert.Equal(0.5, s, 4));
        }
    
        [Fact]
        public void B19_ExponentIsFittedSoRandomizedFirstChoiceHitsTheTargets()
        {
            // One respondent prefers A; a smaller exponent lets the random error give B more of
            // the draws, and the fitted one gives it a quarter.
            var utilities = new Utilities(Fixture.Model(), false, ("1", new[] { 1.0, 0, 1, 0, -1 }));
            var scenario = Fixture.Scenario(SimulationMethod.RandomizedFirstChoice, ("P1", "A", "Mid"), ("P2", "B", "Mid"));
            // Automatic iteration counting is turned off and 200 draws are set per respondent, so
            // the fitted exponent and the rerun use the same draw count.
            scenario.Settings.RFCSettings.AutoComputeIterations = false;
            scenario.Settings.RFCSettings.IterationsPerRespondent = 200;
            // One target row per scenario: 0.75 for P1 and 0.25 for P2. The fitted value is stored
            // as the scenario's exponent for the rerun.
            scenario.Settings.Exponent = ExponentCalculator.ComputeExponentAdjustmentAsync(new[] { new[] { 0.75, 0.25 } }, false, new IConjointScenario[] { scenario },
                utilities, new Exercise(), CultureInfo.InvariantCulture, new Configuration()).Result;

            Assert.InRange(scenario.Settings.Exponent, 0.01, 100);
            // Randomized draws make the share approximate, so it is checked to 2 places only.
            Assert.Equal(0.75, Fixture.Shares(Fixture.Run(scenario, utilities))[0], 2);
        }
    }
}
