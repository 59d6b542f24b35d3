/*
 * Turns the first lexer error into an ExcelScriptException that names the offending character and
 * its column. Throwing stops tokenising at that point.
 */
using Antlr4.Runtime;

namespace BRASATEC.Analysis.ExcelScript.Core
{
    internal class ExcelScriptLexerErrorListener : IAntlrErrorListener<int>
    {
        #region IAntlrErrorListener implementation
        public void SyntaxError(IRecognizer recognizer, int offendingsymbol, int line, int charpositioninline, string msg, RecognitionException ex)
        {
            var input = ex.InputStream.ToString();
            // Uses the reported column as an index into the full input text to pick out the
            // rejected character.
            var character = input[charpositioninline];

            throw new ExcelScriptException(
                string.Format("'{0}' is invalid.", character),
                charpositioninline);
        }
        #endregion
    }
}
