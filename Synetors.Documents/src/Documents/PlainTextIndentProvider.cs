using Synetors.SyntaxParsing;

namespace Synetors.Documents
{
    /// <summary>
    /// Represents an indent provider for a plain text document, which indents each line as indented in the previous line.
    /// </summary>
    internal class PlainTextIndentProvider : IndentProvider
    {
        /// <summary>
        /// Calculates the indent for the specified line index in a <see cref="TextDocument"/>.
        /// </summary>
        /// <param name="document">The <see cref="TextDocument"/> that is requesting the indent (required to perform a parse).</param>
        /// <param name="lineIndex">The zero-based index of the line needing its indent calculated.</param>
        /// <returns>The indent for the specified line index.</returns>
        public override int CalculateLineIndent(TextDocument document, int lineIndex)
        {
            TextDocumentSnapshot snapshot = document.CurrentSnapshot;
            SnapshotLineInfo lineToIndex = snapshot.LineFromIndex(lineIndex);
            // Plain text has no block rules: a line with text keeps its own indent, and an empty
            // new line takes the current indent of the previous line as it stands.
            if (lineIndex > 0 && string.IsNullOrWhiteSpace(lineToIndex.GetText(false)))
                lineToIndex = snapshot.LineFromIndex(lineIndex - 1);
            return lineToIndex.GetIndent();
        }
    }
}
