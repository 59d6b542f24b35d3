using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Antlr4.Runtime;
using Antlr4.Runtime.Tree;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    /// <summary>
    /// Provides methods for parsing and evaluating an ExcelScript formula.
    /// </summary>
    public static class ExcelScriptExpressionEvaluator
    {
        #region Methods

        /// <summary>
        /// Parses an ExcelScript string using an error listener that will throw an exception if the formula is invalid.
        /// </summary>
        /// <param name="formula">The text to parse.</param>
        /// <param name="locale">The CultureInfo object to use with the ExcelScriptLexer.</param>
        /// <returns>A parse tree representing the formula.</returns>
        internal static IParseTree Parse(string formula, CultureInfo locale)
        {
            var inputstream = new AntlrInputStream(formula);
            var lexer = new ExcelScriptLexer(inputstream, locale);
            var tokenstream = new CommonTokenStream(lexer);
            var parser = new ExcelScriptParser(tokenstream);

            // The default console listener is removed so syntax errors are only collected and
            // turned into an ExcelScriptException below.
            parser.RemoveErrorListeners();
            var parseerrorlistener = new ExcelScriptErrorListener();
            parser.AddErrorListener(parseerrorlistener);

            var lexererrorlistener = new ExcelScriptLexerErrorListener();
            // The lexer's default listeners are kept, but this listener throws on the first bad
            // character, which stops parsing.
            lexer.AddErrorListener(lexererrorlistener);

            var tree = parser.formula();
            // A parse tree is always returned even after recovery, so the listener must be checked
            // before the tree is trusted.
            if (parseerrorlistener.DidParseError)
            {
                throw new ExcelScriptException(
                    parseerrorlistener.ErrorMessage, 
                    parseerrorlistener.ErrorCharacterIndex);
            }

            return tree;
        }

        /// <summary>
        /// Parses and evaluates the specified formula, substituting values for user-defined variables.
        /// </summary>
        /// <param name="formula">The formula to evaluate.</param>
        /// <param name="userdefinedvariables">The values to assign to variables before evaluating the formula.</param>
        /// <param name="locale">The CultureInfo object used to read numbers in the formula.</param>
        /// <returns>
        /// The value of the formula.   If the formula could not be parsed or there was an error while evaluating the formula, 
        /// the result holds the error message instead.
        /// </returns>
        public static ExcelScriptExpressionResult Evaluate(
            string formula, 
            IDictionary<string, double> userdefinedvariables,
            CultureInfo locale)
        {
            try
            {
                // Null or empty input counts as a valid formula worth 0.
                if (string.IsNullOrEmpty(formula))
                {
                    return ExcelScriptExpressionResult.Create(0.0);
                }

                var tree = Parse(formula, locale);
                // The symbol table is built from the keys only, and the visitor gets the values
                // separately.
                var visitor = new ExcelScriptEvalVisitor(
                    new ExcelScriptSymbolTable(userdefinedvariables.Keys), 
                    userdefinedvariables,
                    locale);

                var result = visitor.Visit(tree);

                // Every path that is not a double is turned into an exception, so the catch block
                // is the one place that builds error results.
                if (result is double)
                {
                    return ExcelScriptExpressionResult.Create((double)result);
                }

                if (result is string)
                {
                    throw new Exception((string)result);
                }

                throw new Exception(result?.ToString() ?? "The symbol could not be found, or the expression could not be evaluated.");
            }
            catch (Exception ex)
            {
                // just using Exception instead of ExcelScriptException
                // because Antlr will throw its own exceptions

                string message = ex.Message;

                // ANTLR's raw token-mismatch messages are replaced with a generic hint, since a
                // locale-specific decimal separator often causes them.
                if (message.StartsWith("extraneous input") ||
                    message.StartsWith("mismatched input"))
                {
                    message = $"The expression '{formula}' could not be evaluated.  Please check the expression and locale settings.";
                }

                // we don't want to stop processing in the calculation engine,
                // so don't throw exceptions for invalid user (even though valid
                // to the parser) input
                return ExcelScriptExpressionResult.Create(message);
            }
        }

        #endregion
    }

    /// <summary>
    /// Exactly one of Value and Error is meaningful: Error is set whenever HasValue is false.
    /// </summary>
    public class ExcelScriptExpressionResult
    {
        public bool HasValue { get; private set; } = false;

        public double Value { get; private set; } = 0.0;

        public string Error { get; private set; } = null;

        public static ExcelScriptExpressionResult Create(double value)
        {
            return new ExcelScriptExpressionResult { HasValue = true, Value = value, Error = null };
        }

        public static ExcelScriptExpressionResult Create(string error)
        {
            return new ExcelScriptExpressionResult { HasValue = false, Value = 0.0, Error = error };
        }
    }
}
