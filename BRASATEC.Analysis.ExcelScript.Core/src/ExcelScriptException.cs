using Antlr4.Runtime;
using Antlr4.Runtime.Tree;
using System;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    /// <summary>
    /// Represents an error that occurs while parsing an ExcelScript string.
    /// </summary>
    internal class ExcelScriptException : Exception
    {
        public static readonly string NotExpressionTypeCheckResultTypeMessage =
            "A valid expression was expected.";
        public static readonly string NotExpressionListTypeCheckResultTypeMessage =
            "A valid expression list was expected.";
        public static readonly string TypeCheckResultIsEmptyMessage =
            "Not able to determine the data type of the expression.";


        /// <summary>
        /// All four positions are -1 when no parser rule context is available.
        /// </summary>
        public int StartLine { get; }

        public int StartColumn { get; }

        public int StopLine { get; }

        public int StopColumn { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelScriptException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="tree">The parse tree node at which the error occurred.</param>
        public ExcelScriptException(string message, IParseTree tree, Exception ex)
            : base(message, ex)
        {
            ParserRuleContext context = tree as ParserRuleContext;

            if (context != null)
            {
                StartLine = context.Start.Line;
                // StartIndex and StopIndex are character offsets into the whole input, not columns
                // within a line.
                StartColumn = context.Start.StartIndex;
                StopLine = context.Stop.Line;
                StopColumn = context.Stop.StopIndex;
            }
            else
            {
                StartLine = -1;
                StartColumn = -1;
                StopLine = -1;
                StopColumn = -1;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelScriptException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="tree">The parse tree node at which the error occurred.</param>
        public ExcelScriptException(string message, IParseTree tree)
            : this(message, tree, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelScriptException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="startcolumn">The start column.</param>
        public ExcelScriptException(string message, int startcolumn)
            : base(message)
        {
            // Lexer and parser errors have only a character position, so a single-line formula is
            // assumed and the start and stop points coincide.
            StartLine = 1;
            StartColumn = startcolumn;
            StopLine = 1;
            StopColumn = startcolumn;
        }
    }
}
