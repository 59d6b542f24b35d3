using BRASATEC.Desktop.Client.Simulator.ExcelRFCPlugin;
using Xunit;

namespace BRASATEC.Simulation.Tests
{
    public class ExcelPluginTests
    {
        // One attribute, Brand, with levels A, B, C (values 1 to 3) and no interactions.
        private static readonly object[,] Model =
        {
            { 1, "", "", "", "", "" },
            { "", 3, "Categorical", false, true, "Brand" },
            { "", "", "A", 1.0, "", "" },
            { "", "", "B", 2.0, "", "" },
            { "", "", "C", 3.0, "", "" },
            { 0, "", "", "", "", "" },
        };

        // Ten draws without attribute or product error: each draw is a first choice.
        private static readonly object[,] Settings = { { false }, { 10 }, { false }, { 0.0 }, { false }, { 0.0 }, { false } };

        private static object Rfc(double[,] sums, double[,] include) => FunctionDefinitions.RFC("1", sums, new object[,] { { 1.0 }, { 2.0 }, { 3.0 } },
            new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }, include, Model, false, 1, 1.0, Settings);

        [Fact]
        public void B23_WorksheetFunctionsGiveTheRespondentsFirstChoiceAmongIncludedProducts()
        {
            // C has the highest sum (3) but is left out, so A (2) takes the share; only the first
            // row of the include range counts.
            var shares = (string)Rfc(new double[,] { { 2, 1, 3 } }, new double[,] { { 1, 1, 0 }, { 0, 0, 0 } });

            Assert.Equal("1,0,0", shares);
            Assert.Equal(1, FunctionDefinitions.GetShare(shares, 0));
            Assert.Equal(new[] { 0.0, 1.0, 0.0 }, FunctionDefinitions.RFCDynamicArrays("1", new double[,] { { 1, 2, 3 } }, new object[,] { { 1.0 }, { 2.0 }, { 3.0 } },
                new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }, new double[,] { { 1, 1, 0 } }, Model, false, 1, 1.0, Settings));
            Assert.Equal("The utility sums must be a single row.", FunctionDefinitions.RfcDebug("1", new double[,] { { 1, 2, 3 }, { 1, 2, 3 } },
                new object[,] { { 1.0 } }, new double[,] { { 1 } }, new double[,] { { 1 } }, Model, false, 1, 1.0, Settings));
        }
    }
}
