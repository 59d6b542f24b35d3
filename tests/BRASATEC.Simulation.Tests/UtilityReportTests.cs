using System.Linq;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using Xunit;

namespace BRASATEC.Simulation.Tests
{
    public class UtilityReportTests
    {
        [Fact]
        public void B21_HistogramsBoxPlotsAndAveragesDescribeTheLevelUtilities()
        {
            // Brand A has utility 1 for respondent 1 and 0 for respondent 2; respondent 2 is alone
            // in segment R2.
            var utilities = Fixture.TwoRespondents();
            var segments = new OneSegmentPerRespondent("2");

            var boxplots = UtilityBoxPlotInfo.CreateAsync(utilities, CancellationToken.None, ConjointUtilityScalingMethod.Raw, null, segments).Result;
            var brandA = boxplots[Fixture.Total, "Brand", "A"];
            Assert.Equal((0.0, 0.5, 1.0), (brandA.Minimum, brandA.Median, brandA.Maximum));
            Assert.Equal(0.0, boxplots["R2", "Brand", "A"].Median);

            var report = AverageUtilityReportInfo.CreateAsync(utilities, CancellationToken.None, null, segments).Result;
            // The PowerPoint utility and importance charts take these labels as their series.
            Assert.Equal(new[] { "Total", "R2" }, report.SegmentLabels);
            report.SegmentedUtilityReports["Total"].GetAverageUtilities(ConjointUtilityScalingMethod.Raw, out var averages, out _);
            Assert.Equal(new[] { 0.5, 1.0, 1.0, 0.0, -1.0 }, averages);

            using (var histograms = UtilityHistogramInfo.CreateAsync(utilities, CancellationToken.None, null, segments).Result)
            {
                // Two bins, 0 to 0.5 and 0.5 to 1: one respondent in each, and in R2 only the first.
                var sets = histograms.CreateFixedCountAsync(false, 2, CancellationToken.None).Result;
                var total = sets[Fixture.Total].AttributeHistograms.First(h => h.Attribute == 0 && h.Level == 0).Histogram;
                var r2 = sets["R2"].AttributeHistograms.First(h => h.Attribute == 0 && h.Level == 0).Histogram;
                Assert.Equal(new[] { 1.0, 1.0 }, total.Values.Values.Single());
                Assert.Equal(new[] { 1.0, 0.0 }, r2.Values.Values.Single());
            }
        }

        [Fact]
        public void B21_AMatrixRowAcrossTwoPagesIsReadWhole()
        {
            // Rows of three doubles (24 bytes): the last row starts 8 bytes before the 32 MB page
            // boundary.
            const int last = 33554432 / 24;
            using (var matrix = MemoryMappedMatrix<double>.Create(last + 1, 3))
            {
                for (int c = 0; c < 3; c++)
                {
                    matrix[last, c] = c + 1;
                }

                Assert.Equal(new[] { 1.0, 2, 3 }, matrix.GetRow(last));
            }
        }
    }
}
