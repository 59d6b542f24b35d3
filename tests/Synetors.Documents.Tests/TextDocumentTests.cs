/*
 * Tests the text document model: edits produce new immutable snapshots while older ones stay
 * readable, undo and redo replay edits, find and replace honour their criteria, and the lexer
 * tokenizes text and re-lexes it after edits. Each test builds a document from a string through
 * InitializeText, then edits it or reads CurrentSnapshot.
 */
using System.IO;
using System.Linq;
using System.Text;
using Synetors.Documents;
using Xunit;

namespace Synetors.Documents.Tests
{
    public class TextDocumentTests
    {
        private static TextDocument Document(string text)
        {
            var document = new TextDocument();
            document.InitializeText(text);
            return document;
        }

        [Fact]
        public void S01_EditsMakeNewSnapshotsAndKeepTheOldOnes()
        {
            var document = Document("alpha beta\ngamma");
            var first = document.CurrentSnapshot;

            // Inserting at 6 gives "alpha big beta\ngamma"; deleting 6 characters at 0 removes
            // "alpha "; and GAMMA replaces the 5 characters at 9, which begin just after "big
            // beta\n".
            Assert.True(document.Insert(6, "big "));
            Assert.True(document.Delete(0, 6));
            Assert.True(document.Replace("GAMMA", 9, 5));

            var last = document.CurrentSnapshot;
            Assert.Equal("big beta\nGAMMA", last.GetText());
            // GetText(true) keeps each line's terminator, so the first line ends with \n.
            Assert.Equal(new[] { "big beta\n", "GAMMA" }, last.GetLines().Select(l => l.GetText(true)));
            // The first snapshot still holds the original text after three edits.
            Assert.Equal("alpha beta\ngamma", first.GetText());

            var stream = new MemoryStream();
            document.Save(stream);
            var copy = new TextDocument();
            copy.Load(new MemoryStream(stream.ToArray()));
            Assert.Equal(last.GetText(), copy.CurrentSnapshot.GetText());
        }

        [Fact]
        public void S02_UndoAndRedoReplayEditsAndIndents()
        {
            var document = Document("one\ntwo");
            document.Insert(3, "!");
            // The indent puts a tab in front of both lines, yet a single Undo removes it, so the
            // whole indent is one undo step.
            document.IndentLines(0, 2);
            Assert.Equal("\tone!\n\ttwo", document.CurrentSnapshot.GetText());

            Assert.True(document.UndoManager.Undo());
            Assert.Equal("one!\ntwo", document.CurrentSnapshot.GetText());
            Assert.True(document.UndoManager.Undo());
            Assert.Equal("one\ntwo", document.CurrentSnapshot.GetText());
            // After two undos the history is empty.
            Assert.False(document.UndoManager.CanUndo);

            Assert.True(document.UndoManager.Redo());
            Assert.Equal("one!\ntwo", document.CurrentSnapshot.GetText());
        }

        [Fact]
        public void S02_TypingMergesIntoOneUndoStep()
        {
            // The inserts at offsets 1 and 2 are adjacent typing, so a single Undo removes both
            // "a" and "b".
            var document = Document("x");
            document.Insert(1, "a");
            document.Insert(2, "b");

            document.UndoManager.Undo();
            Assert.Equal("x", document.CurrentSnapshot.GetText());
        }

        /// <summary>
        /// With whole word and case on, only the first "cat" matches: "Cat" differs in case and
        /// "concat" is not a whole word. With both off, all three match.
        /// </summary>
        [Theory]
        [InlineData(true, true, "dog Cat concat")]
        [InlineData(false, false, "dog dog condog")]
        public void S03_ReplaceAllHonoursWholeWordAndCase(bool wholeWord, bool caseSensitive, string expected)
        {
            var document = Document("cat Cat concat");

            document.FindReplaceAll(new TextSearchCriteria("cat", wholeWord, caseSensitive), "dog");

            Assert.Equal(expected, document.CurrentSnapshot.GetText());
        }

        [Fact]
        public void S03_RegexSearchFindsSpans()
        {
            // In "a1 b22 c333", the runs of two or more digits are "22" at offset 4 and "333" at
            // offset 8.
            var found = Document("a1 b22 c333").CurrentSnapshot.FindAll(new TextSearchCriteria(false, @"\d{2,}", true));

            Assert.Equal(new[] { 4, 8 }, found.Results.Select(r => r.SpanFound.Offset));
        }

        [Fact]
        public void S03_ReplaceAllTakesAdjacentMatches()
        {
            var document = Document("aa aa");

            // Both a's of "aa" are replaced, so a match right after another match is not skipped.
            document.FindReplaceAll(new TextSearchCriteria("a"), "b");

            Assert.Equal("bb bb", document.CurrentSnapshot.GetText());
        }

        [Fact]
        public void S03_MultiLineFindWithoutAMatchFindsNothing()
        {
            var document = Document("a\nb");

            // The pattern spans a line break but is absent from the text, so no result is returned
            // and the text is left unchanged.
            Assert.Empty(document.FindReplace("x", new TextSearchCriteria("b\na"), 0).Results);
            Assert.Equal("a\nb", document.CurrentSnapshot.GetText());
        }

        [Fact]
        public void S04_LexerTokenizesAndRelexesEditedText()
        {
            var document = Document("ab, c");
            // The token stream ends with an end token, named $, whose text is empty.
            Assert.Equal(new[] { "WORD:ab", "PUNCTUATION:,", "WS: ", "WORD:c", "$:" },
                document.CurrentSnapshot.GetTokens().Select(t => t.TerminalSymbol.Name + ":" + t.Text));

            document.Insert(2, "x");

            var tokens = document.CurrentSnapshot.GetTokens().ToList();
            Assert.Equal("abx", tokens[0].Text);
            // After the insert the tokens are "abx", ",", " " and "c", so the whitespace token
            // begins at offset 4.
            Assert.Equal(4, tokens[2].OverallOffset);
        }

        [Fact]
        public void S04_LinesPastTheFirstThousandAreLexedWhenReached()
        {
            var text = new StringBuilder();
            // Each line "wN x\n" gives four tokens: a word, a space, a word and the line break.
            for (int i = 0; i < 2500; i++)
                text.Append("w" + i + " x\n");
            var snapshot = Document(text.ToString()).CurrentSnapshot;

            Assert.Equal("w2400", snapshot.TokenFromOffset(snapshot.LineFromIndex(2400).OverallOffset).Text);
            // 2500 lines of four tokens plus the end token make 10001; the trailing newline leaves
            // an empty last line, which makes 2501 lines.
            Assert.Equal(2500 * 4 + 1, snapshot.TokenCount);
            Assert.Equal(2501, snapshot.LineCount);
        }
    }
}
