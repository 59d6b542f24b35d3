/*
 * Records the last syntax error the parser reports so that the caller can check, after parsing,
 * whether an error occurred and at which column. Each error also writes the rule stack and
 * position to the trace output.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using System.Diagnostics;
using System.Linq;

namespace BRASATEC.Analysis.ExcelScript.Core
{
	internal class ExcelScriptErrorListener : BaseErrorListener
	{
		public string ErrorMessage { get; private set; }
		public int ErrorCharacterIndex { get; private set; }

		/// <summary>
		/// Only a non-empty message counts as an error, so an error reported with an empty message
		/// leaves this false.
		/// </summary>
		public bool DidParseError => !string.IsNullOrEmpty(ErrorMessage);

		public override void SyntaxError(
			IRecognizer recognizer,
			IToken offendingsymbol, int line, int charpositioninline, string msg, RecognitionException ex)
		{
			var stack = ((Parser)recognizer).GetRuleInvocationStack();
			Trace.WriteLine("rule stack: " + stack.Reverse());
			Trace.WriteLine("line " + line + ":" + charpositioninline + " at " + offendingsymbol + ": " + msg);

			// Each call overwrites the previous values, so only the last reported error is kept.
			ErrorCharacterIndex = charpositioninline;
			ErrorMessage = msg;
		}
	}
}
