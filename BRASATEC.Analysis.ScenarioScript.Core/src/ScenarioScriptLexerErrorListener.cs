using Antlr4.Runtime;


namespace BRASATEC.Analysis.ScenarioScript.Core
{
  /// <summary>
  /// Any lexer error aborts at once with a message telling the user to prefix functions with '='.
  /// </summary>
  internal class ScenarioScriptLexerErrorListener: IAntlrErrorListener<int>
  { public void SyntaxError(IRecognizer recognizer, int offendingsymbol, int line, int charpositioninline, string msg, RecognitionException ex)
    { throw new ScenarioScriptException($"'{ex.InputStream}' could not be recognized as a label, value or function.  Function names must be preceded by '='.", charpositioninline);
    }
  }
}
