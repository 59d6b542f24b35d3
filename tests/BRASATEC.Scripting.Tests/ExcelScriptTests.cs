/*
 * Checks the spreadsheet-style formula evaluator. Share() and RespCount() read reserved variable
 * names, other names read the given variables without regard to case, and syntax or unknown-name
 * errors come back in the result's Error text instead of being thrown.
 */
using System.Collections.Generic;
using System.Globalization;
using BRASATEC.Analysis.ExcelScript.Core;
using Xunit;

namespace BRASATEC.Scripting.Tests
{
    public class ExcelScriptTests
    {
        [Fact]
        public void B05_FormulaWithShareRespCountArithmeticAndFunctionEvaluates()
        {
            var variables = new Dictionary<string, double>
            {
                { ExcelScriptVariableSymbol.RESERVED_SHARE_VALUE, 0.25 },
                { ExcelScriptVariableSymbol.RESERVED_RESP_COUNT_VALUE, 200 },
                { "Price", 4 },
            };

            // 0.25 * 200 = 50 and Max(4, 2) ^ 2 = 16, so the result is 50 + 16 - 1 = 65.
            var result = ExcelScriptExpressionEvaluator.Evaluate("Share() * RespCount() + Max(Price, 2) ^ 2 - 1", variables, CultureInfo.InvariantCulture);

            Assert.True(result.HasValue, result.Error);
            Assert.Equal(0.25 * 200 + 16 - 1, result.Value, 9);
        }

        [Theory]
        [InlineData("Share() * (2 + 3")]
        [InlineData("2 + * 3")]
        [InlineData("2 $ 3")]
        public void B05_FormulaWithSyntaxErrorIsReported(string formula)
        {
            var result = ExcelScriptExpressionEvaluator.Evaluate(formula, new Dictionary<string, double> { { "Reserved_Share_Value", 1 } }, CultureInfo.InvariantCulture);

            Assert.False(result.HasValue);
            Assert.False(string.IsNullOrEmpty(result.Error));
        }

        /// <summary>
        /// 2 * 3 ^ 2 = 18 puts ^ above *, -2 ^ 2 = -4 applies ^ before negation, and 10 - 4 - 3 = 3
        /// groups left to right. Comparisons give 1 or 0, so the sum is 2. "rate" finds Rate. Under
        /// de-DE the comma is the decimal mark and ";" separates arguments, so Sum(1,5; 2) * 2 = 7.
        /// </summary>
        [Theory]
        [InlineData("2 + 3 * 4", "", 14)]
        [InlineData("2 * 3 ^ 2", "", 18)]
        [InlineData("-2 ^ 2", "", -4)]
        [InlineData("10 - 4 - 3", "", 3)]
        [InlineData("7 % 4 + 1", "", 4)]
        [InlineData("(1 < 2) + (3 = 3) + (1 <> 1)", "", 2)]
        [InlineData("If(Rate >= 2, Rate / 4, 0)", "", 0.5)]
        [InlineData("rate", "", 2)]
        [InlineData("Sum(1,5; 2) * 2", "de-DE", 7)]
        [InlineData("1,5", "de-DE", 1.5)]
        public void B05_OperatorsFollowUsualPrecedenceAndScriptLocale(string formula, string culture, double expected)
        {
            var result = ExcelScriptExpressionEvaluator.Evaluate(formula, new Dictionary<string, double> { { "Rate", 2 } }, new CultureInfo(culture));

            Assert.True(result.HasValue, result.Error);
            Assert.Equal(expected, result.Value, 9);
        }

        [Fact]
        public void B05_UnknownVariableInsideExpressionIsReportedByName()
        {
            var result = ExcelScriptExpressionEvaluator.Evaluate("Cost * 2", new Dictionary<string, double>(), CultureInfo.InvariantCulture);

            Assert.False(result.HasValue);
            // The message names the variable exactly as written in the formula.
            Assert.Equal("Cost is not a recognized variable.", result.Error);
        }
    }
}
