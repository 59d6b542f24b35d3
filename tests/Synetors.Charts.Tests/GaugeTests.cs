/*
 * Checks LinearGraphScaler mapping in both directions, and checks that gauge visual data
 * serializes numbers with a decimal point whatever the current culture.
 */
using System.Globalization;
using Synetors.Controls.Gauges;
using Synetors.Controls.Gauges.VisualData;
using Xunit;

namespace Synetors.Charts.Tests
{
    public class GaugeTests
    {
        [Fact]
        public void S113_LinearScalerMapsValuesToTheExtentAndBack()
        {
            // Maps 0..100 onto 0..300, a factor of 3: 33.333 gives 99.999 and is expected as 100,
            // and 150 unscales to 50.
            var scaler = new LinearGraphScaler(0, 100, 0, 300, false);
            Assert.Equal(100, scaler.Scale(33.333));
            Assert.Equal(50, scaler.Unscale(150));

            // The inverted scaler runs from 300 down: 0 maps to 300, and 225 unscales to (300 -
            // 225) / 3 = 25.
            var inverted = new LinearGraphScaler(0, 100, 0, 300, true);
            Assert.Equal(300, inverted.Scale(0));
            Assert.Equal(25, inverted.Unscale(225));
        }

        [Fact]
        public void S112_TooltipItemsSerializeDecimalPointsUnderACommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // pt-BR writes 72.5 as "72,5", so this catches serialization that follows the current
            // culture. The finally block restores the culture even when an assertion fails.
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                Assert.Equal("{ value: 72.5, type: 'targetValue'}", new BulletGraphTargetValueVisualData { Value = 72.5 }.Serialize());
                Assert.Equal("{ value: 60.25, type: 'value'}", new ValueVisualData { Value = 60.25 }.Serialize());
                Assert.Equal("{ value: 0.5, type: 'needle'}", new LinearNeedleVisualData { Value = 0.5 }.Serialize());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
