/*
 * Tests the script language's type checker, logic evaluator, expression-tree builder and
 * respondent logic matcher. CreateBuilder declares the symbols a script may use: Age as a number,
 * Name as a string, Q as a loop variable and Max as a function of two decimals. DictionaryLogic
 * turns each identifier into a dictionary indexer read on the lambda parameter, and each function
 * call into the Math method of the same name. Type checking needs no parameter, but Build does,
 * since its tree reads identifiers through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using BRASATEC.Analysis.CalvaVelExtensions;
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Shared.CalvaVel.Core;
using BRASATEC.Shared.CalvaVel.Evaluator;
using Xunit;

namespace BRASATEC.Scripting.Tests
{
    public class CalvaVelTests
    {
        /// <summary>
        /// Turns off unverified Perl, HTML blocks and expanded variable names, and allows every
        /// operator; function calls can be switched off per builder.
        /// </summary>
        private class Configuration : ICalvaVelConfiguration
        {
            public bool EnableUnverifiedPerl => false;
            public bool EnableFunctionCalls { get; set; } = true;
            public bool EnableIfStatements => true;
            public bool EnableHtmlBlocks => false;
            public bool EnableExpandedVariableNames => false;
            public OperatorToken EnabledUnaryOperators => OperatorToken.All;
            public OperatorToken EnabledBinaryOperators => OperatorToken.All;
        }

        private class DictionaryLogic : IExpressionBuilderLogic
        {
            public bool NullableValueTypes => false;

            /// <summary>
            /// Reads the dictionary's Item indexer with the identifier name as key, so a key
            /// missing at run time throws as a dictionary lookup does.
            /// </summary>
            public Expression IdentifierToExpressionTree(string identifierName, CalvaVelType valueType, ParameterExpression parameter)
                => Expression.Property(parameter, "Item", Expression.Constant(identifierName));

            /// <summary>
            /// Calls the static Math method named by the script with the built arguments, so Max
            /// becomes Math.Max.
            /// </summary>
            public Expression FunctionCallToExpressionTree(string functionName, ISet<CalvaVelType>[] argumentTypes, Expression[] expressions)
                => Expression.Call(typeof(Math), functionName, null, expressions);
        }

        private static ExpressionBuilder CreateBuilder(ParameterExpression parameter = null, bool functionCalls = true)
        {
            var symbols = new SymbolTable
            {
                FunctionSymbolTable = new Dictionary<string, ISet<TypeCheckFunctionSymbol>>(TokenUtilities.StringComparer)
                {
                    { "Max", new HashSet<TypeCheckFunctionSymbol> { new TypeCheckFunctionSymbol("Max", CalvaVelType.Decimal, new[] { CalvaVelType.Decimal, CalvaVelType.Decimal }) } },
                },
            };
            symbols.AddVariableSymbol(new VariableDeclaration("Age", CalvaVelType.Number));
            symbols.AddVariableSymbol(new VariableDeclaration("Name", CalvaVelType.String));
            // With this declaration, Q.2 is accepted and Q.4 is rejected, as the tests below show.
            symbols.AddVariableSymbol(new LoopVariableDeclaration("Q", new[] { 3 }, CalvaVelType.Decimal));
            return new ExpressionBuilder(new DictionaryLogic(), parameter, symbols, new Configuration { EnableFunctionCalls = functionCalls });
        }

        [Fact]
        public void B08_ScriptTypeIsTheTypeOfItsLastStatement()
        {
            // The first line is numeric, yet the result carries one type, String, which comes from
            // the statements that follow it.
            var script = "Age * 2 + Max(Q.2, 1)\nif Age > 30 {\n  \"older\"\n} else if Age > 20 {\n  Name & \"!\"\n}\nelse { \"young\" }";

            var result = CreateBuilder().TypeCheck(script);

            Assert.Equal(CalvaVelType.String, Assert.Single(result.Types));
        }

        /// <summary>
        /// Type errors (a number compared with text, text multiplied, an undeclared name, an index
        /// outside Q) throw TypeCheckException; a dangling operator gives ParseException; an
        /// unknown character surfaces as AggregateException.
        /// </summary>
        [Theory]
        [InlineData("Age > \"x\"", typeof(TypeCheckException))]
        [InlineData("Name * 2", typeof(TypeCheckException))]
        [InlineData("Height > 1", typeof(TypeCheckException))]
        [InlineData("Q.4 > 1", typeof(TypeCheckException))]
        [InlineData("Age +", typeof(ParseException))]
        [InlineData("Age $ 2", typeof(AggregateException))]
        public void B08_InvalidScriptIsRejected(string script, Type exceptionType)
        {
            Assert.Throws(exceptionType, () => CreateBuilder().TypeCheck(script));
        }

        [Fact]
        public void B08_DisabledFunctionCallIsRejected()
        {
            var e = Assert.Throws<TypeCheckException>(() => CreateBuilder(functionCalls: false).TypeCheck("Max(Age, 1) > 2"));

            // Column 1 is the first character of the Max call, so the region points at the call
            // and columns count from 1.
            Assert.Equal(1, e.Region.StartColumn);
        }

        [Fact]
        public void B08_ErrorOnALaterLineConvertsToTheRangeOfItsText()
        {
            var script = "Age > 1\nName * 2";
            var e = Assert.Throws<TypeCheckException>(() => CreateBuilder().TypeCheck(script));

            // ConvertToRange turns the line and column region into offsets in the whole text with
            // "\n" as the separator; Stop is inclusive, hence the +1: "Name * 2" runs from offset
            // 8 to 15.
            var range = e.Region.ConvertToRange(script, "\n");

            Assert.Equal("Name * 2", script.Substring(range.Start, range.Stop - range.Start + 1));
        }

        [Fact]
        public void B08_EndOfInputHasAFriendlyName()
        {
            Assert.Equal("<EOF>", TokenUtilities.GetTokenFriendlyName(new Antlr4.Runtime.CommonToken(Antlr4.Runtime.TokenConstants.Eof)));
        }

        /// <summary>
        /// With Age 42 and Region North: 2 ^ 3 ^ 2 = 512 needs ^ to group right to left (2^9), and
        /// Not covers the whole comparison Region = "North". 7 mod 4 is 3, so &lt;&gt; 3 is false,
        /// and Age &lt;= 41 Or Age != 42 is false because both sides are.
        /// </summary>
        [Theory]
        [InlineData("Age > 30 And Region = \"North\"", true)]
        [InlineData("Age > 30 And Not Region = \"North\"", false)]
        [InlineData("-Age < 0 or false", true)]
        [InlineData("-Age < 0 And Age > 30", true)]
        [InlineData("1 + 2 * 3 - 4 / 2 = 5", true)]
        [InlineData("2 ^ 3 ^ 2 = 512", true)]
        [InlineData("7 mod 4 <> 3", false)]
        [InlineData("Region & \"ern\" >= \"Northern\"", true)]
        [InlineData("Age <= 41 Or Age != 42", false)]
        public void B09_LogicScriptEvaluatesAgainstVariableValues(string script, bool expected)
        {
            var values = new SymbolValueTable();
            values.AddVariableValue("Age", 42);
            values.AddVariableValue("Region", "North");

            Assert.Equal(expected, new LogicEvaluator(values, new Configuration()).Evaluate(script));
        }

        [Fact]
        public void B09_NonBooleanLogicIsRejected()
        {
            var values = new SymbolValueTable();
            values.AddVariableValue("Age", 42);

            Assert.Throws<TypeCheckException>(() => new LogicEvaluator(values, new Configuration()).Evaluate("Age + 1"));
        }

        [Fact]
        public void B10_ExpressionCompilesIntoTreeReadingIdentifiersThroughParameter()
        {
            // The built tree reads identifiers from this dictionary parameter through
            // DictionaryLogic.
            var parameter = Expression.Parameter(typeof(Dictionary<string, double>), "respondent");
            var builder = CreateBuilder(parameter);

            var block = builder.Build("Age * 2 > 50 And Not Age = 40");
            var match = Expression.Lambda<Func<Dictionary<string, double>, bool>>(block, parameter).Compile();

            // Age appears twice in the script but is listed once.
            Assert.Equal(new[] { "Age" }, builder.IdentifierNames);
            // Age 30 gives 60 > 50 and 30 is not 40, so the result is true; Age 20 gives 40 > 50,
            // which fails.
            Assert.True(match(new Dictionary<string, double> { { "Age", 30 } }));
            Assert.False(match(new Dictionary<string, double> { { "Age", 20 } }));
        }

        [Fact]
        public void B10_FunctionCallIsBuiltByTheBuilderLogic()
        {
            var parameter = Expression.Parameter(typeof(Dictionary<string, double>), "respondent");

            var block = CreateBuilder(parameter).Build("Max(Age, 40) = 40");
            var match = Expression.Lambda<Func<Dictionary<string, double>, bool>>(block, parameter).Compile();

            // Math.Max(30, 40) = 40 holds; Math.Max(50, 40) is 50, so it does not.
            Assert.True(match(new Dictionary<string, double> { { "Age", 30 } }));
            Assert.False(match(new Dictionary<string, double> { { "Age", 50 } }));
        }

        /// <summary>
        /// Answers arrive as strings and are read in the given culture: "30,5" under de-DE is 30.5,
        /// greater than 30,25, while 30.5 under en-US is not greater than 30.75. A region of 2
        /// compares as a number and North as text.
        /// </summary>
        [Theory]
        [InlineData("42", "2", "en-US", "Age > 30 And Region = 2", true)]
        [InlineData("25", "2", "en-US", "Age > 30 And Region = 2", false)]
        [InlineData("42", "North", "en-US", "Age > 30 And Region = \"North\"", true)]
        [InlineData("30,5", "2", "de-DE", "Age > 30,25 And Region = 2", true)]
        [InlineData("30.5", "2", "en-US", "Age > 30.75", false)]
        public void B11_RespondentDemographicsMatchLogic(string age, string region, string culture, string logic, bool expected)
        {
            var demographics = new Dictionary<string, string> { { "Age", age }, { "Region", region } };

            Assert.Equal(expected, ScriptLogicEvaluator.IsMatch(demographics, logic, new CultureInfo(culture)));
        }

        [Fact]
        public void B11_LogicUsingDisabledFeatureIsRejected()
        {
            var demographics = new Dictionary<string, string> { { "Age", "42" } };

            // The matcher's own configuration disables the feature this script uses, so type
            // checking rejects it.
            Assert.Throws<TypeCheckException>(() => ScriptLogicEvaluator.IsMatch(demographics, "if(Age > 30, true, false)", CultureInfo.InvariantCulture));
        }
    }
}
