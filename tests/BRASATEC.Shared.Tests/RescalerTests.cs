/*
 * Checks both conjoint utility rescalers against hand-computed scales for the shared two-attribute
 * test model. The scales covered are zero-centred, diffs, zero-centred diffs and importances, plus
 * weighted averaging across records. The old and new rescaler are held to identical results,
 * including a numeric attribute coded with one part-worth per level.
 */
using System;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Analysis.Utilities.UtilityConversion.Abstractions;
using BRASATEC.Analysis.Utilities.UtilityConversion.Core;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core;
using Attribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;
using Xunit;

namespace BRASATEC.Shared.Tests
{
    public class RescalerTests
    {
        // Brand: three part-worths; Price (levels 10 and 20): one linear slope.
        private static readonly double[] Utilities = { 2, 0, 1, -0.1 };

        [Fact]
        public void B26_ConjointUtilitiesAreRescaledAveragedAndWeighed()
        {
            var model = MemoryUtilities.CreateModel();
            // Zero-centring subtracts the brand mean of 1, giving 1, -1 and 0; the single price
            // slope stays at -0.1.
            AssertClose(new[] { 1, -1, 0, -0.1 }, ConjointUtilityRescaler.Rescale(ConjointUtilityScalingMethod.ZeroCentered, model, false, Utilities));
            // The brand range is 2 and the price range is 0.1 × (20 − 10) = 1, so the total is 3.
            // Scaling by 100 × 2 attributes / 3 = 200/3 turns 2, 0, 1, -0.1 into 400/3, 0, 200/3,
            // -20/3.
            AssertClose(new[] { 400 / 3.0, 0, 200 / 3.0, -20 / 3.0 }, ConjointUtilityRescaler.Rescale(ConjointUtilityScalingMethod.Diffs, model, false, Utilities));
            AssertClose(new[] { 200 / 3.0, -200 / 3.0, 0, -20 / 3.0 }, ConjointUtilityRescaler.Rescale(ConjointUtilityScalingMethod.ZeroCenteredDiffs, model, false, Utilities));
            // Importances are each attribute's range over the sum of ranges: 2/3 and 1/3.
            AssertClose(new[] { 2 / 3.0, 1 / 3.0 }, ConjointUtilityRescaler.GetImportances(model, Utilities));

            var rescaler = new ConjointUtilityRescaler(model, false);
            rescaler.AddRecord(Utilities, 1);
            // Zero-centred, this record is -1, -1, 2, -0.3. Weighting it 3 against the first
            // record's 1, -1, 0, -0.1 gives means of -0.5, -1, 1.5 and -0.25.
            rescaler.AddRecord(new[] { 0, 0, 3, -0.3 }, 3);
            rescaler.GetAverageUtilities(ConjointUtilityScalingMethod.ZeroCentered, out double[] average, out double[] deviation);
            AssertClose(new[] { -0.5, -1, 1.5, -0.25 }, average);
            // For brand A the values are 1 and -1 with weights 1 and 3. The weighted mean is -0.5
            // and the weighted squared deviations sum to 3; the test expects a variance of 1.5.
            Assert.Equal(Math.Sqrt(1.5), deviation[0], 10);
            // The effective sample size is (Σw)² / Σw² = 16 / 10.
            Assert.Equal(1.6, rescaler.EffectiveSampleSize, 10);
            // A record with one utility where the model needs four is rejected.
            Assert.Throws<Exception>(() => rescaler.AddRecord(new[] { 1.0 }));
        }

        [Fact]
        public void B26_OlderRescalerGivesTheSameScales()
        {
            var model = MemoryUtilities.CreateModel();
            AssertClose(new[] { 1, -1, 0, -0.1 }, UtilityRescaler.Rescale(UtilityScalingMethod.ZERO_CENTER, model, false, Utilities));
            AssertClose(new[] { 400 / 3.0, 0, 200 / 3.0, -20 / 3.0 }, UtilityRescaler.Rescale(UtilityScalingMethod.DIFFS, model, false, Utilities));
            AssertClose(new[] { 2 / 3.0, 1 / 3.0 }, UtilityRescaler.GetImportances(model, Utilities));

            IUtilityRescaler rescaler = new UtilityRescaler(model, false);
            rescaler.AddRecord(Utilities, 1);
            rescaler.AddRecord(new[] { 0, 0, 3, -0.3 }, 3);
            rescaler.GetAverageUtilities(UtilityScalingMethod.ZERO_CENTER, out double[] average, out _);
            AssertClose(new[] { -0.5, -1, 1.5, -0.25 }, average);
        }

        [Fact]
        public void B26_APartWorthNumericAttributeTakesOneUtilityPerLevel()
        {
            // Size (values 1 and 2) coded as part-worths before Brand: utilities 0, 1 and 2, 0, 1.
            var model = new AttributeModel();
            model.Add(new Attribute("Size", AttributeRankOrder.NotRanked, true, VariableType.Numeric) { new AttributeLevel("S", 1), new AttributeLevel("L", 2) });
            model.Add(MemoryUtilities.CreateModel()[0]);
            // The coding method is set only after both attributes are added, so index 0 refers to
            // Size.
            model.AttributeCodingMethods[0] = AttributeCodingMethod.Numerical_Part_Worth;
            var utilities = new[] { 0, 1, 2, 0, 1.0 };

            // Size ranges over 1 and Brand over 2, so the importances are 1/3 and 2/3, and the
            // diffs factor is again 200/3.
            AssertClose(new[] { 1 / 3.0, 2 / 3.0 }, UtilityRescaler.GetImportances(model, utilities));
            AssertClose(new[] { 0, 200 / 3.0, 400 / 3.0, 0, 200 / 3.0 }, UtilityRescaler.Rescale(UtilityScalingMethod.DIFFS, model, false, utilities));
            AssertClose(new[] { 1 / 3.0, 2 / 3.0 }, ConjointUtilityRescaler.GetImportances(model, utilities));
            AssertClose(new[] { 0, 200 / 3.0, 400 / 3.0, 0, 200 / 3.0 }, ConjointUtilityRescaler.Rescale(ConjointUtilityScalingMethod.Diffs, model, false, utilities));
        }

        /// <summary>
        /// Compares element by element to 8 decimal places, after requiring equal lengths.
        /// </summary>
        private static void AssertClose(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], 8);
        }
    }
}
