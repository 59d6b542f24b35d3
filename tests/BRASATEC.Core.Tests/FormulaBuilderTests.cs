/*
 * Checks that FormulaBuilder, whose locale is static state set by SetLocale, writes column names,
 * absolute references and SUM formulas with the chosen culture's decimal and list separators.
 */
using System.Globalization;
using BRASATEC.Analysis.Simulation.Conjoint.ExcelSimulator;
using Xunit;

namespace BRASATEC.Core.Tests
{
    public class FormulaBuilderTests
    {
        [Fact]
        public void B22_FormulaTextUsesTheCulturesListAndDecimalSeparators()
        {
            try
            {
                FormulaBuilder.SetLocale(CultureInfo.InvariantCulture);
                // ColumnName is zero-based: 0 is A, 25 is Z, 26 is AA and 27 is AB.
                Assert.Equal("AB", FormulaBuilder.ColumnName(27));
                // Row 2 and column 1 give $B$3, so both indexes are zero-based, and the two true
                // flags make both parts absolute.
                Assert.Equal("=SUM(1.5,$B$3)", FormulaBuilder.Sum(1.5, FormulaBuilder.CellReference(2, 1, true, true)).Build());

                var german = CultureInfo.GetCultureInfo("de-DE");
                FormulaBuilder.SetLocale(german);
                Assert.Equal("=SUM(1,5" + german.TextInfo.ListSeparator + "2)", FormulaBuilder.Sum(1.5, 2).Build());
                Assert.NotEqual(german.NumberFormat.NumberGroupSeparator, german.TextInfo.ListSeparator);
            }
            finally
            {
                // The locale is shared, so it is reset here for any later test.
                FormulaBuilder.SetLocale(CultureInfo.InvariantCulture);
            }
        }
    }
}
