/*
 * Checks the analysis helpers against hand-worked numbers: box-plot five-number summaries,
 * histogram binning and counting, vector distances, sparse matrix storage and density, logit
 * fitted shares, and confidence intervals built from a standard error. Each test builds its inputs
 * inline and compares against constants, so a changed formula shows up as a single failing
 * assertion.
 */
using System.Linq;
using BRASATEC.Analysis.BoxPlots;
using BRASATEC.Analysis.Histograms;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using Xunit;

namespace BRASATEC.Shared.Tests
{
    public class AnalysisHelperTests
    {
        /// <summary>
        /// The input arrays are unsorted, so BoxPlot has to order the values itself. The expected
        /// quartiles are fixed per case and compared to 10 decimal places.
        /// </summary>
        [Theory]
        [InlineData(new[] { 9.0, 1, 5 }, 3, 5, 7)]
        [InlineData(new[] { 4.0, 1, 3, 2, 5 }, 1.5, 3, 4.5)]
        public void B01_BoxPlotGivesTheFiveNumberSummary(double[] values, double q1, double median, double q3)
        {
            var plot = new BoxPlot(values);

            Assert.Equal(values.Min(), plot.Minimum);
            Assert.Equal(values.Max(), plot.Maximum);
            Assert.Equal(q1, plot.FirstQuartile, 10);
            Assert.Equal(median, plot.Median, 10);
            Assert.Equal(q3, plot.ThirdQuartile, 10);
        }

        [Fact]
        public void B02_HistogramBinsCountValuesIntoSeries()
        {
            // Four equal bins over 0 to 8 have a width of 2, so their upper edges are 2, 4, 6 and
            // 8.
            var bins = Histogram.ComputeBins(4, 0, 8);
            Assert.Equal(new[] { 2.0, 4, 6, 8 }, bins.Select(b => b.Max));

            var histogram = new Histogram(bins, new[] { "a", "b", "c", "d" }, "all");
            // Upper edges are inclusive: 0.5 and 2 fall in the first bin, 3 in the second, none in
            // the third, and 7.9 and 8 in the last, giving counts 2, 1, 0 and 2.
            histogram.AddValuesToSeries("all", new[] { 0.5, 2, 3, 7.9, 8 });
            Assert.Equal(new[] { 2.0, 1, 0, 2 }, histogram.Values["all"]);

            // With width 10, the range 3 to 27 is widened to multiples of the width, from 0 to 30.
            var fixedWidth = Histogram.ComputeFixedWidthBins(3, 27, 10);
            Assert.Equal(0, fixedWidth[0].Min);
            Assert.Equal(30, fixedWidth.Last().Max);
        }

        /// <summary>
        /// Edges snap outward to multiples of the width. So 5..25 becomes 0..30, which is 3 bins,
        /// and -7..12 becomes -10..15, which is 5 bins.
        /// </summary>
        [Theory]
        [InlineData(5, 25, 10, 3)]
        [InlineData(-7, 12, 5, 5)]
        public void B02_FixedWidthBinsAllHaveTheRequestedWidth(double min, double max, double width, int count)
        {
            var bins = Histogram.ComputeFixedWidthBins(min, max, width);

            Assert.Equal(count, bins.Length);
            Assert.All(bins, b => Assert.Equal(width, b.Max - b.Min, 10));
        }

        [Fact]
        public void B03_DistancesSparseStorageAndDensity()
        {
            // A 3-4-5 triangle: the straight-line distance is 5 and the summed axis distance is 3
            // + 4 = 7.
            Assert.Equal(5, new[] { 0.0, 0 }.EuclideanDistance(new[] { 3.0, 4 }), 10);
            Assert.Equal(7, new[] { 0.0, 0 }.ManhattanDistance(new[] { 3.0, 4 }), 10);

            var dense = new[] { new[] { 0.0, 1.5 }, new[] { 0.0, 0 } };
            var sparse = new SparseFloatMatrix(dense);
            Assert.Equal(2, sparse.RowCount);
            Assert.Equal(1.5, sparse[0, 1]);
            Assert.Equal(dense, sparse.ToDense());
            Assert.Equal(new[] { 0.0, 2, 0 }, new SparseFloatVector(new[] { 0.0, 2, 0 }).ToDense());
            // One non-zero entry out of four cells gives a density of 0.25.
            Assert.Equal(0.25, dense.ComputeDensity(), 10);
        }

        [Fact]
        public void B04_FittedSharesAndConfidenceIntervalsFromStandardErrors()
        {
            var design = new[] { new[] { 1.0, 0 }, new[] { 0.0, 1 } };
            // An identity design with coefficients 0 and ln 3 gives exponentials 1 and 3, which
            // normalise to shares of 1/4 and 3/4.
            var shares = design.ComputeYHat(new[] { 0.0, System.Math.Log(3) });
            Assert.Equal(0.25, shares[0], 10);
            Assert.Equal(0.75, shares[1], 10);

            // t(0.975, 9 df) = 2.2622
            var interval = ConfidenceIntervalFunctions.FromStandardError(10, 1, 10);
            Assert.Equal(10 - 2.2622, interval.LowerLimit, 3);
            Assert.Equal(10 + 2.2622, interval.UpperLimit, 3);

            // Limits are clamped to the allowed range.
            var clamped = ConfidenceIntervalFunctions.FromStandardError(0.5, 1, 1000, 0, 1, ConfidenceIntervalPercentage.P0_99);
            Assert.Equal(0, clamped.LowerLimit);
            Assert.Equal(1, clamped.UpperLimit);
        }
    }
}
