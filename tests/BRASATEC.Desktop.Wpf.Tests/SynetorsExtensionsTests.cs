/*
 * Checks that chart data collections turn values marked Percentage into shares of their column
 * total and leave Number values unchanged.
 */
using System.Linq;
using BRASATEC.Desktop.Wpf.SynetorsExtensions;
using Xunit;

namespace BRASATEC.Desktop.Wpf.Tests
{
    public class SynetorsExtensionsTests
    {
        [Fact]
        public void P29_ChartDataCollectionsNormalisePercentagesPerColumn()
        {
            var numeric = new NumericChartDataCollection(
                new[] { 1.0, 3.0 }, new[] { 2.0, 6.0 },
                new[] { new[] { 1.0, 10.0 }, new[] { 3.0, 30.0 } },
                ChartValueType.Number, ChartValueType.Percentage,
                new[] { ChartValueType.Percentage, ChartValueType.Number },
                new[] { "a", "b" });
            var categorical = new CategoricalChartDataCollection(ChartValueType.Percentage, new[] { "a", "b" }, new[] { 1.0, 3.0 });

            // X is marked Number, so 1 and 3 are kept.
            Assert.Equal(new[] { 1.0, 3.0 }, numeric.Select(p => p.X));
            // Y is marked Percentage: 2 and 6 sum to 8, giving 0.25 and 0.75.
            Assert.Equal(new[] { 0.25, 0.75 }, numeric.Select(p => p.Y));
            // The first extra column is a percentage (1 and 3 give 0.25 and 0.75); the second is a
            // number and keeps 30.
            Assert.Equal(new[] { 0.75, 30.0 }, numeric[1].OtherValues);
            Assert.Equal("b", numeric[1].Label);
            // The categorical values 1 and 3 become 0.25 and 0.75 in the same way.
            Assert.Equal(new[] { 0.25, 0.75 }, categorical.Select(c => c.Value));
        }
    }
}
