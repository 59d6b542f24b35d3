/*
 * Decides whether a set of named text values satisfies a script logic expression. Each value
 * becomes a number when it parses under the given locale and stays a string otherwise. The
 * resulting symbol table is then evaluated against the logic under a fixed, restricted evaluator
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRASATEC.Shared.CalvaVel.Abstractions;
using BRASATEC.Shared.CalvaVel.Evaluator;

namespace BRASATEC.Analysis.CalvaVelExtensions
{
    public static class ScriptLogicEvaluator
    {
        public static bool IsMatch(this IDictionary<String, String> demographics, String logic, CultureInfo locale)
        {
            SymbolValueTable variableValuePairs = new SymbolValueTable();
            foreach (String demographic in demographics.Keys)
            {
                // We need to guess what type we DISPLAY in the demogrpahics table as
                // that is what the user will expect to use in their scripts.
                Double doubleValue;
                // NumberStyles.Number accepts signs, group separators and decimals for the locale,
                // so "1,234.5" gives 1234.5 under en-US, while "1,5" gives 1.5 under de-DE.
                if (Double.TryParse(demographics[demographic], NumberStyles.Number, locale, out doubleValue))
                {
                    variableValuePairs.AddVariableValue(demographic, doubleValue);
                }
                else
                {
                    // Values that fail numeric parsing, including empty ones, are kept as their
                    // raw text.
                    variableValuePairs.AddVariableValue(demographic, demographics[demographic]);
                }
            }

            LogicEvaluator logicEvaluator = new LogicEvaluator(variableValuePairs, new Configuration(), locale);
            return logicEvaluator.Evaluate(logic);
        }

        /// <summary>
        /// Properties without an initializer read false, so only expanded variable names are
        /// switched on.
        /// </summary>
        private class Configuration : ICalvaVelConfiguration
        {
            public bool EnableUnverifiedPerl { get; }
            public bool EnableFunctionCalls { get; }
            public bool EnableIfStatements { get; }
            public bool EnableHtmlBlocks { get; }
            public bool EnableExpandedVariableNames { get; } = true;
            public OperatorToken EnabledUnaryOperators { get; } = OperatorToken.NegationOperator | OperatorToken.BooleanNotOperator | OperatorToken.AbsOperator;
            /// <summary>
            /// Because &amp; binds tighter than |, this is NotEmpty combined with All minus the
            /// three unary operators.
            /// </summary>
            public OperatorToken EnabledBinaryOperators { get; } = OperatorToken.NotEmpty | OperatorToken.All & ~OperatorToken.NegationOperator & ~OperatorToken.BooleanNotOperator & ~OperatorToken.AbsOperator;
        }
    }
}
