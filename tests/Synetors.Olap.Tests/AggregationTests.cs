/*
 * Checks running aggregators. Each Evaluate call takes the previous result, null before the first
 * value, and returns the updated one. The nullable sum, maximum and minimum pass over null values.
 */
using Synetors.Olap;
using Xunit;

namespace Synetors.Olap.Tests
{
    public class AggregationTests
    {
        [Fact]
        public void S33_RunningAverageFollowsEachValue()
        {
            var aggregator = new Int32AverageAggregator();
            // The average of 2, 4 and 9 is 15 / 3 = 5, compared as a decimal.
            var result = aggregator.Evaluate(null, 2);
            result = aggregator.Evaluate(result, 4);
            result = aggregator.Evaluate(result, 9);
            Assert.Equal(5m, result.Value);
        }

        [Fact]
        public void S33_NullableRunningSumSkipsNulls()
        {
            var aggregator = new NullableInt32SumAggregator();
            // Nulls are skipped, leaving 4 + 3 = 7.
            var result = aggregator.Evaluate(null, (int?)null);
            result = aggregator.Evaluate(result, 4);
            result = aggregator.Evaluate(result, (int?)null);
            result = aggregator.Evaluate(result, 3);
            Assert.Equal(7, result.Value);
        }

        [Theory]
        [InlineData(true, 9.0)]
        [InlineData(false, 2.0)]
        public void S33_NullableRunningMaxAndMinSkipNulls(bool max, double expected)
        {
            Aggregator<double?> aggregator = max ? (Aggregator<double?>)new NullableDoubleMaxAggregator() : new NullableDoubleMinAggregator();
            IAggregationResult<double?, double?> result = null;
            // Over these values the maximum is 9 and the minimum 2, with the nulls ignored.
            foreach (double? value in new double?[] { null, 5, 2, null, 9 })
            {
                result = aggregator.Evaluate(result, value);
            }
            Assert.Equal(expected, result.Value);
        }
    }
}
