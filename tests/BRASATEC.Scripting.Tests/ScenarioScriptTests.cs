/*
 * Tests the scenario cell specification language. Plain level names, lists, ranges and
 * "="-prefixed functions evaluate to one value or a list, an optional default and an expression
 * type, while malformed specs yield an error message. The syntax helper splits a function's
 * signature around the argument being typed. Levels supplies the named level values that specs may
 * refer to.
 */
using System.Collections.Generic;
using System.Globalization;
using BRASATEC.Analysis.ScenarioScript.Core;
using Xunit;

namespace BRASATEC.Scripting.Tests
{
    public class ScenarioScriptTests
    {
        /// <summary>
        /// N/A maps to double.Epsilon, the same value the evaluator gives the N/A literal when no
        /// levels are passed at all.
        /// </summary>
        private static Dictionary<string, double> Levels() => new Dictionary<string, double>
        {
            { "N/A", double.Epsilon }, { "Low", 1 }, { "Mid", 2 }, { "High", 3 },
        };

        /// <summary>
        /// One value comes back in Value and several in Values, which the assertion below merges.
        /// "3-1" gives 1, 2, 3 ascending though written high to low. RANGE(1, 2, 0.25, 2) steps by
        /// 0.25 with default 2, and PERCENTRANGE(200, 10) gives 200 less and plus 10 percent.
        /// </summary>
        [Theory]
        [InlineData("N/A", null, new[] { double.Epsilon }, null)]
        [InlineData("Low, High", null, new[] { 1.0, 3.0 }, null)]
        [InlineData("3-1", null, new[] { 1.0, 2.0, 3.0 }, null)]
        [InlineData("=RANGE(Low, High)", null, new[] { 1.0, 2.0, 3.0 }, null)]
        [InlineData("=RANGE(1, 2, 0.25, 2)", null, new[] { 1.0, 1.25, 1.5, 1.75, 2.0 }, 2.0)]
        [InlineData("=PERCENTRANGE(200, 10), DEFAULTVALUE(3)", null, new[] { 180.0, 200.0, 220.0 }, 3.0)]
        [InlineData("=SOLVEFORSHARE(0.3)", ScenarioScriptExpressionResult.SolverExpressionType, new[] { 0.3 }, null)]
        public void B06_CellSpecEvaluatesToValuesAndDefault(string spec, string expressionType, double[] values, double? defaultValue)
        {
            var result = ScenarioScriptExpressionEvaluator.Evaluate(spec, Levels(), CultureInfo.InvariantCulture);

            Assert.Null(result.Error);
            Assert.Equal(expressionType ?? ScenarioScriptExpressionResult.RangeExpressionType, result.ExpressionType);
            Assert.Equal(values, result.Value.HasValue ? new[] { result.Value.Value } : result.Values);
            Assert.Equal(defaultValue, result.Default);
        }

        [Fact]
        public void B06_NotAvailableLiteralAndSeparatorsOfTheLocale()
        {
            var german = new CultureInfo("de-DE");

            Assert.Equal(double.Epsilon, ScenarioScriptExpressionEvaluator.Evaluate("N/A", new Dictionary<string, double>(), german).Value);
            // Under de-DE the comma is the decimal mark, so list items are separated by ";".
            Assert.Equal(new[] { 1.5, 2.5 }, ScenarioScriptExpressionEvaluator.Evaluate("1,5; 2,5", new Dictionary<string, double>(), german).Values);
        }

        [Fact]
        public void B06_DerangedDrawsFromTheLevelValues()
        {
            var result = ScenarioScriptExpressionEvaluator.Evaluate("=DERANGED(5)", Levels(), CultureInfo.InvariantCulture);

            Assert.Null(result.Error);
            // Only the membership of each value in the levels is checked, not which values come
            // back or in what order.
            Assert.All(result.Values, v => Assert.Contains(v, Levels().Values));
        }

        /// <summary>
        /// Messages are compared in full, including the double space in the unrecognized-name
        /// message.
        /// </summary>
        [Theory]
        [InlineData("=RANGE(1)", "The Range function requires at least 2 arguments.")]
        [InlineData("=RANGE(3, 1)", "The Range function requires that the minimum is less than the maximum.")]
        [InlineData("=SOLVEFORSHARE(1), RANGE(1, 2)", "The SolveForShare function cannot be used with any other functions.")]
        [InlineData("=FOO(1)", "The function 'FOO' does not exist.")]
        [InlineData("RANGE(1, 2)", "'RANGE(1, 2)' could not be recognized.  Function names must be preceded by '='.")]
        [InlineData("=RANGE(1, 2", "The formula '=RANGE(1, 2' has a missing closing paren.")]
        public void B06_InvalidSpecGivesError(string spec, string error)
        {
            Assert.Equal(error, ScenarioScriptExpressionEvaluator.Evaluate(spec, Levels(), CultureInfo.InvariantCulture).Error);
        }

        /// <summary>
        /// Each case gives the signature text before the current argument, the current argument's
        /// name and the text after it. After "=RANGE(1, " the current argument is end. When no
        /// argument is current, as with a partly typed name or more arguments than the signature
        /// has, the whole signature fills the first part and the other two are null.
        /// </summary>
        [Theory]
        [InlineData("=RANGE(1, ", "=RANGE(start, ", "end", ", [increment], [default])")]
        [InlineData("=DEFAULTVALUE(", "=DEFAULTVALUE(", "value", ")")]
        [InlineData("=SOLVE", "=SOLVEFORSHARE(value)", null, null)]
        [InlineData("=RANGE(1, 2, 3, 4, 5", "=RANGE(start, end, [increment], [default])", null, null)]
        public void B07_HelperHighlightsTheArgumentBeingTyped(string typed, string before, string current, string after)
        {
            var parts = ScenarioScriptSyntaxHighlighting.GetHelperHighlighting(ScenarioScriptSyntaxHighlighting.HelperTexts, typed, null, Levels(), new CultureInfo("en-US"));

            Assert.Equal(new[] { before, current, after }, parts);
        }
    }
}
