/*
 * Records parser syntax errors so the caller can check DidParseError once parsing is done. Each
 * report is traced together with the parser's rule stack. The column and message are then stored,
 * and each call overwrites the previous values, so only the last error reported survives.
 */
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using System;
using System.Linq;

namespace BRASATEC.Analysis.ScenarioScript.Core
{
  internal class ScenarioScriptErrorListener: BaseErrorListener
  { public string ErrorMessage { get; private set; }

    public int ErrorCharacterIndex { get; private set; }

    /// <summary>
    /// An error counts as recorded only when a non-empty message was stored.
    /// </summary>
    public bool DidParseError { get { return !string.IsNullOrEmpty(this.ErrorMessage); } }

    public override void SyntaxError(IRecognizer recognizer, IToken offendingsymbol, int line, int charpositioninline, string msg, RecognitionException ex)
    {
      var parser = (Parser)recognizer;

      var stack = parser.GetRuleInvocationStack();

      System.Diagnostics.Trace.WriteLine("rule stack: " + stack.Reverse());

      System.Diagnostics.Trace.WriteLine("line " + line + ":" + charpositioninline + " at " + offendingsymbol + ": " + msg);

      this.ErrorCharacterIndex = charpositioninline;
      this.ErrorMessage = msg;
    }
  }
}
