using System;
using System.Linq;
using System.Text;
using Synetors.Documents;
using Synetors.Documents.Parsing;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Globalization;
using Coll = System.Collections;

namespace Synetors.Controls.Editors
{
    internal static class SyntaxEditorUtilities
    {
        /// <summary>
        /// Each thread gets its own lazily built regex, so the instance is never shared between
        /// threads and needs no lock.
        /// </summary>
        [ThreadStatic]
        private static Regex s_regex;

        /// <summary>
        /// Matches any single non-whitespace character; the first match gives the index of the
        /// first visible character in a string.
        /// </summary>
        private static Regex CompiledRegex
        {
            get
            {
                if (s_regex == null)
                    s_regex = Documents.Utilities.CreateRegexCompiled(@"[^\s]", System.Text.RegularExpressions.RegexOptions.None);

                return s_regex;
            }
        }
        #region ExpandTabs
        /// <summary>
        /// Replaces each tab with enough spaces to reach the next tab stop, counting columns from
        /// startCharPos. With tabSize 4 and startCharPos 0, "a\tb" becomes "a" plus 3 spaces plus
        /// "b", because the tab starts at column 1 and stops at column 4. A tabSize of zero throws
        /// on the modulo once a tab is found.
        /// </summary>
        internal static string ExpandTabs(string sourceText, int startCharPos, int tabSize, bool initialTabsOnly)
        {
            int curPos = 0;
            int curCharPos = 0;
            // The capacity is only a starting guess of room for about three tabs; the builder
            // grows if more are needed.
            StringBuilder sb = new StringBuilder(sourceText.Length + 3 * tabSize);

            int originalCharPos = sourceText.Length;

            if (true == initialTabsOnly)
            {
                // The first-visible-character index found here limits expansion to the tabs
                // before it.
                Match matchNonWhiteSpace = CompiledRegex.Match(sourceText);
                if (true == matchNonWhiteSpace.Success)
                {
                    int posOfFirstVisibleChar = matchNonWhiteSpace.Index;
                    originalCharPos = posOfFirstVisibleChar;
                }
            }

            while (curPos < sourceText.Length)
            {
                int foundPos = sourceText.IndexOf("\t", curPos);

                if (-1 == foundPos || foundPos >= originalCharPos)
                {
                    sb.Append(sourceText.Substring(curPos));
                    break;
                }

                sb.Append(sourceText, curPos, foundPos - curPos);
                // curCharPos counts output columns, not source characters, so earlier tab widths
                // are included when the next tab stop is worked out.
                curCharPos += foundPos - curPos;

                // The result is always between 1 and tabSize, so a tab already on a stop still
                // takes a full tabSize of spaces. With startCharPos 2, curCharPos 5 and tabSize 4,
                // (7 % 4) is 3, which gives a span of 1.
                int tabSpan = tabSize - ((startCharPos + curCharPos) % tabSize);

                string tabExpansion = "";
                tabExpansion = tabExpansion.PadRight(tabSpan);
                sb.Append(tabExpansion);
                curCharPos += tabSpan;
                // Skip past the tab itself; curPos indexes the source string while curCharPos
                // tracks display columns.
                curPos = foundPos + 1;
            }

            return sb.ToString();
        }
        #endregion ExpandTabs
        #region EnsureTextLocationIsValid
        /// <summary>
        /// Ensures that the specified text location is valid.
        /// </summary>
        /// <param name="snapshot">The snapshot to which the location refers.</param>
        /// <param name="location">The location to validate</param>
        /// <returns>If the <paramref name="location"/> is valid returns the <paramref name="location"/> value; otherwise an adjusted value that references the last text location.</returns>
        /// <remarks>
        /// <para>This method validates that the <see cref="TextLocation.Line"/> is less than the <see cref="TextDocumentSnapshot.LineCount"/> and the computed offset of the <paramref name="location"/> is valid for the <paramref name="snapshot"/>.</para>
        /// <para>If the <paramref name="location"/> refers to a position on a valid line but with a character that exceeds the character acount on that line, the <paramref name="location"/> is normalized to the actual number of characters available on that line.</para>
        /// </remarks>
        internal static TextLocation EnsureTextLocationIsValid(TextDocumentSnapshot snapshot, TextLocation location)
        {
            // first check that the line is valid
            if (location.Line < snapshot.LineCount)
            {
                // The line is in range here, so its length can be read to clamp the character.
                SnapshotLineInfo line = snapshot.LineFromIndex(location.Line);

                // the snapshot tells us the count of all characters in the line which includes
                // the new line characters
                var lastToken = line.GetTokenAtIndex(line.TokenCount - 1, true);
                // The last token on a line carries the line's newline characters, so subtracting
                // them leaves the visible length. For "abc\r\n" that is 5 - 2 = 3.
                int lineLengthExcludingNewLineCharacters = line.Length - lastToken.LexerToken.NewLineCharCount;

                // A character at or past the end of the visible text is moved to the end of the
                // line, so a location can never point inside or after the line break.
                if (location.Character >= lineLengthExcludingNewLineCharacters)
                    location = new TextLocation(location.Line, Math.Max(0, lineLengthExcludingNewLineCharacters));
            }

            // now check the offset
            bool isLocationValid = true;

            // if the line is not in the snapshot then we obviously have a problem...
            if (location.Line > snapshot.LineCount - 1)
                isLocationValid = false;

            else
            {
                // compute the offset
                int offset = snapshot.LineFromIndex(location.Line).OverallOffset + location.Character;

                // An offset equal to Length is allowed, since the position after the last
                // character is still valid.
                if (offset > snapshot.Length)
                    isLocationValid = false;
            }

            // An invalid location is never thrown on; it falls back to the end of the document.
            if (false == isLocationValid)
                return SyntaxEditorUtilities.GetLastValidTextLocation(snapshot);

            return location;
        }
        #endregion EnsureTextLocationIsValid	
        #region GetAdjacentTokenOrWordLocation

        /// <summary>
        /// Finds where Ctrl+Left or Ctrl+Right should land. The scan stops at the end or start of
        /// the line, when it crosses between word and punctuation, or when it reaches the boundary
        /// of another token of the same kind, so the newline is never included.
        /// </summary>
        internal static TextLocation GetAdjacentTokenOrWordLocation(TextDocumentSnapshot snapshot, TextLocation location, bool lookForward)
        {
            // In both directions i is set before the loop runs, so it holds the landing offset
            // whether the loop ends by break or by running out.
            int cursorOffset = snapshot.OffsetFromLocation(location);

            int i;
            if (true == lookForward)
            {
                int docLength = snapshot.Length;

                // if we're at the end of the document don't bother looking for the next word
                if (cursorOffset == docLength)
                    return location;

                // This type is updated as the scan moves, so each step compares a character with
                // the one just before it, not with the starting character.
                CharacterType typeOfCharAdjacentToStartingPoint = SyntaxEditorUtilities.GetCharacterType(snapshot.GetCharacterToRightOfCursor(cursorOffset));

                // If the loop never breaks, i ends at docLength, which is the end of the document.
                for (i = cursorOffset + 1; i < docLength; ++i)
                {
                    CharacterType typeScanningCurrentChar = SyntaxEditorUtilities.GetCharacterType(snapshot.GetCharacterToRightOfCursor(i));
                    var line = snapshot.LineFromOffset(i);

                    // "the last offset" in the line as a word/punct; when we got to newline we found 
                    // a token to the right that is either word or punctuation, yet the token from our
                    // starting point was a word or punctuation so we break and ensure we don't 
                    // cross from word<->punctuation
                    //
                    // this ensures that we don't include the newline; once we're at the end of the line
                    // we're at the first possible position
                    if (line.OverallOffset + line.TextLength == i
                        || (typeScanningCurrentChar != typeOfCharAdjacentToStartingPoint && IsWordOrPunctuation(typeScanningCurrentChar)))
                        break;

                    // This check comes after the above check since otherwise, where e.g. we
                    // had 2 tokens of the same unit consisting of word chars, we'd stop at the every 
                    // first char after the initial position.
                    //
                    if (IsWordOrPunctuation(typeScanningCurrentChar) && IsWordOrPunctuation(typeOfCharAdjacentToStartingPoint))
                    {
                        // Two neighbouring tokens of the same character type, for example two
                        // adjacent identifiers, are still split at the start of the second token.
                        Token currTokenAsPotentialStartingPoint = snapshot.GetTokenToRightOfCursor(i);

                        if (currTokenAsPotentialStartingPoint.OverallOffset == i)
                            break;
                    }

                    // cursorOffset is set but never read again after the loop.
                    cursorOffset = i;
                    typeOfCharAdjacentToStartingPoint = typeScanningCurrentChar;
                }
            }
            else
            {
                if (cursorOffset == 0)
                    return location;

                // Going backward, the character looked at is the one before each offset, so offset
                // i refers to the character at i - 1.
                CharacterType typeOfCharAdjacentToStartingPoint = SyntaxEditorUtilities.GetCharacterType(snapshot.GetCharacterToLeftOfCursor(cursorOffset));

                // The loop stops above 0, so if it never breaks the result is offset 0, the start
                // of the document.
                for (i = cursorOffset - 1; i > 0; --i)
                {
                    // Unlike the forward scan, the crossing test below checks the type of the
                    // previous character, so moving out of a word or punctuation run into
                    // whitespace also stops.
                    CharacterType typeScanningCurrentChar = SyntaxEditorUtilities.GetCharacterType(snapshot.GetCharacterToLeftOfCursor(i));

                    // "the first offset" in the line as a word/punct or a line break - when we got to 
                    // chars are not consecutive or are a newline
                    // we found a token to the left that is either word or punctuation, yet the token from 
                    // our previous position was a word or punctuation so we break and ensure we don't 
                    // cross from word<->punctuation or going beyond the start of the line
                    // this ensures that we don't include the newline of the previous line; 
                    // once we're at the start of the current line we're at the first possible position
                    if (snapshot.LineFromOffset(i).OverallOffset == i
                        || (typeScanningCurrentChar != typeOfCharAdjacentToStartingPoint && IsWordOrPunctuation(typeOfCharAdjacentToStartingPoint)))
                        break;

                    // This check comes after the above check since otherwise, where e.g. we
                    // had 2 tokens of the same unit consisting of word chars, we'd stop at the every 
                    // first char after the initial position.
                    //
                    // Special case where the current token is not first token on the line and there's a token
                    // to the left that is a word/punct and the prev of our location is a word/punct. 
                    // We don't want to split tokens in that case.
                    //
                    if (IsWordOrPunctuation(typeOfCharAdjacentToStartingPoint) && IsWordOrPunctuation(typeScanningCurrentChar))
                    {
                        // The token ending exactly at i means i sits between two tokens, so the
                        // scan stops there instead of merging them.
                        Token currTokenAsPotentialStartingPoint = snapshot.GetTokenToLeftOfCursor(i);

                        if (currTokenAsPotentialStartingPoint.OverallEnd == i)
                            break;
                    }

                    cursorOffset = i;
                    typeOfCharAdjacentToStartingPoint = typeScanningCurrentChar;
                }
            }

            // The offset is turned back into a line and character in the same snapshot.
            return snapshot.LocationFromOffset(i);
        }
        #endregion GetAdjacentTokenOrWordLocation
        #region GetLocationOfFirstNonWhitespaceTokenOnLine

        internal static Synetors.Documents.Parsing.TextLocation GetLocationOfFirstNonWhitespaceTokenOnLine(TextDocumentSnapshot snapshot, int lineIndex)
        {
            // A new scanner is made on each call, so no position is shared between calls.
            TextDocumentSnapshotScanner scanner = snapshot.CreateScanner(true);

            TextLocation textLoc = new TextLocation(lineIndex, 0);

            // move to the first token in the line
            scanner.CurrentOffset = snapshot.OffsetFromLocation(textLoc);

            // A line that does not start with whitespace is returned at character 0 without
            // seeking.
            if (scanner.CurrentToken.TerminalSymbol.LanguageElement != LanguageElement.Whitespace)
                return textLoc;

            // look foward for the next non-whitespace token
            scanner.SeekToToken(TokenScanType.Next, TokenFilterNoWhitespace);

            // get the location where it was found
            var newLoc = snapshot.LocationFromOffset(scanner.CurrentOffset);

            // make sure the result is on the same line and not on another line - consider a multi-line 
            // comment as an example
            if (newLoc.Line == textLoc.Line)
                return newLoc;

            // return the first character of the line if the location we found was on another line.
            return textLoc;
        }
        #endregion GetLocationOfFirstNonWhitespaceTokenOnLine

        #region GetSpanOfWordOrTokenAtLocation

        /// <summary>
        /// Returns the <see cref="TextSpan"/> for the <see cref="Word"/> or <see cref="Token"/> at the specified location.
        /// </summary>
        /// <param name="snapshot"><see cref="TextDocumentSnapshot"/> for which to compute the span.</param>
        /// <param name="location">The location within the document.</param>
        /// <returns>
        /// <para>Returns the <see cref="TextSpan"/> for the <see cref="Word"/>, <see cref="Token"/> at the given location.</para>
        /// </returns>
        internal static Synetors.Documents.Parsing.TextSpan GetSpanOfWordOrTokenAtLocation(TextDocumentSnapshot snapshot, Synetors.Documents.Parsing.TextLocation location)
        {
            // Select Word (Ctrl+W):

            //            Word(s) Selected            While the Expected selection should be :
            //            SomeDocument.ABC()          (Only) ABC
            //            SomeDocument.###			(Only) ###
            //            SomeDocument.123			(Only) 123

            TextDocumentSnapshotScanner scanner = snapshot.CreateScanner(true);

            // Word is tried before Token, so in "SomeDocument.ABC()" a position inside ABC selects
            // only ABC, not the whole member access.
            scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

            Word? currentWord = scanner.CurrentWord;
            if (currentWord.HasValue)
                return currentWord.Value.Span.TextSpan;

            Token? currentToken = scanner.CurrentToken;
            if (currentToken.HasValue)
                return currentToken.Value.Span;

            // EOF?
            return new Synetors.Documents.Parsing.TextSpan(scanner.CurrentOffset, 0);
        }
        #endregion GetSpanOfWordOrTokenAtLocation

        #region GetTokenAtLocation

        /// <summary>
        /// Returns null when no token is at the location, for example at the end of the document.
        /// </summary>
        internal static Token? GetTokenAtLocation(TextDocumentSnapshot snapshot, TextLocation location)
        {
            TextDocumentSnapshotScanner scanner = snapshot.CreateScanner(true);

            scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

            return scanner.CurrentToken;
        }
        #endregion GetTokenAtLocation

        #region GetWordAtLocation

        /// <summary>
        /// Returns null when the location is not inside a word.
        /// </summary>
        internal static Word? GetWordAtLocation(TextDocumentSnapshot snapshot, TextLocation location)
        {
            TextDocumentSnapshotScanner scanner = snapshot.CreateScanner(true);

            scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

            return scanner.CurrentWord;
        }
        #endregion GetWordAtLocation	
        #region TokenFilterNoWhitespace

        /// <summary>
        /// Used as the seek filter so whitespace tokens are skipped.
        /// </summary>
        private static bool
        TokenFilterNoWhitespace(Token token)
        {
            return token.TerminalSymbol.LanguageElement != LanguageElement.Whitespace;
        }
        #endregion TokenFilterNoWhitespace	
        #region GetLastValidTextLocation
        /// <summary>
        /// Gets the last valid text location in the editor.
        /// </summary>
        /// <remarks>
        /// <para>This method uses the last line and the length of that line as a way of identifying the last valid text location.</para>
        /// </remarks>
        /// <returns>The last valid text location.</returns>
        internal static TextLocation GetLastValidTextLocation(TextDocumentSnapshot snapshot)
        {
            // This assumes the snapshot always has at least one line; a LineCount of zero would
            // give index -1.
            int lastLine = snapshot.LineCount - 1;
            SnapshotLineInfo lastLineInfo = snapshot.LineFromIndex(lastLine);
            // The character is counted from the start of the last line to the end of the document,
            // so it includes anything that follows the last line break.
            TextLocation lastValidLocation = new TextLocation(lastLine, snapshot.Length - lastLineInfo.OverallOffset);

            return lastValidLocation;
        }
        #endregion GetLastValidTextLocation	
        #region GetTextBetweenSnapshotPoints

        /// <summary>
        /// The two points may be given in either order; the text always starts at the smaller
        /// position.
        /// </summary>
        internal static string GetTextBetweenSnapshotPoints(TextDocumentSnapshot snapshot, SnapshotPoint snapshotPoint1, SnapshotPoint snapshotPoint2)
        {
            int lengthBetweenSnapshotPoints = GetLengthBetweenSnapshotPoints(snapshotPoint1, snapshotPoint2);

            if (0 == lengthBetweenSnapshotPoints)
                return String.Empty;

            if (true == IsFirstSnapshotPointAfterSecondSnapshotPoint(snapshotPoint1, snapshotPoint2))
                return snapshot.GetText(snapshotPoint2.Position, lengthBetweenSnapshotPoints);
            else
                return snapshot.GetText(snapshotPoint1.Position, lengthBetweenSnapshotPoints);
        }
        #endregion GetTextBetweenSnapshotPoints	
        #region GetLengthBetweenSnapshotPoints

        /// <summary>
        /// This counts characters between positions, not lines or display columns, and it is never
        /// negative.
        /// </summary>
        internal static int GetLengthBetweenSnapshotPoints(SnapshotPoint snapshotPoint1, SnapshotPoint snapshotPoint2)
        {
            // Yes, this is super simple right now, but we made a method for it just in case
            // someone else (in the future) wants to be smarter about this.  If we all agree
            // that this is unfriendly towards other-langauge-support, we can make this smarter.
            return Math.Abs(snapshotPoint1.Position - snapshotPoint2.Position);
        }
        #endregion GetLengthBetweenSnapshotPoints	
        #region NewSnapshotPointFromOldSnapshotPointAddingCharacters

        /// <summary>
        /// The position is not clamped; a result outside the snapshot has to be checked by the
        /// caller, for example with EnsureSnapshotPointIsValid.
        /// </summary>
        internal static SnapshotPoint NewSnapshotPointFromOldSnapshotPointAddingCharacters(TextDocumentSnapshot snapshot, SnapshotPoint oldSnapshotPoint, int charactersToAdd)
        {
            return new SnapshotPoint(snapshot, oldSnapshotPoint.Position + charactersToAdd);
        }
        #endregion NewSnapshotPointFromOldSnapshotPointAddingCharacters	
        #region SnapshotPointFromTextLocationAddingLines

        /// <summary>
        /// Creates a new <see cref="SnapshotPoint"/> value from the specified <paramref name="location"/> adding the lines specified by <paramref name="linesToAdd"/>.
        /// </summary>
        /// <param name="snapshot">The snapshot which holds the location.</param>
        /// <param name="location">The location of the snapshot point.</param>
        /// <param name="linesToAdd">The number of lines to add.</param>
        /// <returns>A <see cref="SnapshotPoint"/> value that represents the translation of the specified location moving the number of <paramref name="linesToAdd"/>.</returns>
        internal static SnapshotPoint SnapshotPointFromTextLocationAddingLines(TextDocumentSnapshot snapshot, TextLocation location, int linesToAdd)
        {
            // A negative line is clamped to 0 first, then any line or character past the end is
            // pulled back by EnsureTextLocationIsValid.
            TextLocation validTextLocation = EnsureTextLocationIsValid(snapshot, new TextLocation(Math.Max(0, location.Line + linesToAdd), location.Character));
            return SnapshotPoint.FromTextLocation(validTextLocation, snapshot);
        }
        #endregion SnapshotPointFromTextLocationAddingLines	
        #region IsFirstTextLocationAfterSecondTextLocation

        internal static bool
        IsFirstTextLocationAfterSecondTextLocation(TextDocumentSnapshot snapshot, TextLocation location1, TextLocation location2)
        {
            SnapshotPoint snapshotPoint1 = SnapshotPoint.FromTextLocation(location1, snapshot);
            SnapshotPoint snapshotPoint2 = SnapshotPoint.FromTextLocation(location2, snapshot);

            return IsFirstSnapshotPointAfterSecondSnapshotPoint(snapshotPoint1, snapshotPoint2);
        }
        #endregion IsFirstTextLocationAfterSecondTextLocation	
        #region IsFirstSnapshotPointAfterSecondSnapshotPoint

        /// <summary>
        /// Equal positions return false, so "after" is strict.
        /// </summary>
        internal static bool IsFirstSnapshotPointAfterSecondSnapshotPoint(SnapshotPoint firstSnapshotPoint, SnapshotPoint secondSnapshotPoint)
        {
            if (firstSnapshotPoint.Position > secondSnapshotPoint.Position)
                return true;

            // we covered the greater than case so we can return false here.
            return false;
        }
        #endregion IsFirstSnapshotPointAfterSecondSnapshotPoint
        #region GetString

        /// <summary>
        /// Provides a helper for retrieving a localized resource string.
        /// </summary>
        /// <param name="name">The name of the resource to retrieve.  May not be null.</param>
        /// <returns>The localized name specified by the <paramref name="name"/> param if found, otherwise <c>null</c>.</returns>
        internal static string GetString(string name)
        {
            // Returns null when the resource is not found.
            return SR.GetString(name);
        }

        internal static string GetString(string name, params object[] args)
        {
            return SR.GetString(name, args);
        }
        #endregion GetString	
        #region GetDocumentViewForElement

        /// <summary>
        /// Walks up the visual tree; an element that is not hosted inside an
        /// EditorDocumentViewPresenter throws instead of returning null.
        /// </summary>
        internal static DocumentViewBase GetDocumentViewForElement(FrameworkElement element)
        {
            Primitives.EditorDocumentViewPresenter presenter = PresentationUtilities.GetVisualAncestor<Primitives.EditorDocumentViewPresenter>(element, null, null);

            if (null == presenter)
                throw new InvalidOperationException(SyntaxEditorUtilities.GetString("LE_EditorDocumentViewPresenterNotFound", element.GetType().Name));

            return presenter.DocumentView;
        }
        #endregion GetDocumentViewForElement	
        #region InsertTextHelper

        /// <summary>
        /// Helper method for inserting the passed-in text at a given offset within our TextDocument.
        /// This version is designed to preserve the current caretPosition as close as is possible after
        /// the insert occurs, but waits until the entire operation is done to do it.  It does so by
        /// knowing the SnapshotPoint before any edit occurs.  Then it uses CaretMoverHelper.CalculateDestination
        /// to determine what the resulting caret position should be after the insert.  Finally, it lets
        /// the document UndoManager callbacks actually set the resulting caret position after the edit
        /// is calculated.
        /// </summary>
        /// <param name="text">The text to insert at the passed-in offset.</param>
        /// <param name="offset">The insertion point (in terms of offset from the beginning of the document).</param>
        internal static void InsertTextHelper(EditorDocumentView documentView, TextDocument document, SnapshotPoint caretSnapshotPoint, string text, int offset)
        {
            // The caret is captured before the edit, because the snapshot changes once Insert
            // runs.
            SnapshotPoint pointBeforeInsert = caretSnapshotPoint;

            // Ensure that (i) the line with the caret is still in view and (ii) the
            // caret in the line remains in the same position after the insert

            // Note: do yucky hack alert, need to delay this just long enough that 
            //       the appropriate stuff is in place when informational data
            //       recalculation is done as a result of the document insert.
            //
            documentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();
            // Both requests are queued before the edit so they apply on the layout that follows
            // it; after the edit would be too late.
            documentView.MakeCaretPositionPreferredAfterNextLayout();

            // insert the given text at the caret
            bool success = document.Insert(offset, text);

            if (true == success)
            {
                // The top history item is only this edit's unit when Insert recorded one; it can
                // be null or of another unit type.
                TextDocumentUndoUnit textDocumentUndoUnit = document.UndoManager.TopUndoHistoryItem != null ? document.UndoManager.TopUndoHistoryItem.Unit as TextDocumentUndoUnit : null;

                // An ExecuteAction that is already set is kept, so only the first callback
                // attached to a unit takes effect.
                if (null != textDocumentUndoUnit && null == textDocumentUndoUnit.ExecuteAction)
                {
                    // On undo the callback returns the caret to where it was before the insert.
                    UndoCallbackHelper undoCallbackHelper = new UndoCallbackHelper(pointBeforeInsert.GetTextLocation(), documentView);
                    textDocumentUndoUnit.ExecuteAction = undoCallbackHelper.OnUndoExecuted;
                }

                // Only called when Insert succeeded, so listeners never see an edit that did not
                // happen.
                document.OnInsertReplaceCommitted(text, offset);
            }
        }
        #endregion InsertTextHelper	
        #region LogDebuggerError

        /// <summary>
        /// Logging happens only when a debugger is attached and listening, so this costs nothing
        /// otherwise.
        /// </summary>
        internal static void LogDebuggerError(int level, string category, string message)
        {
            if (Debugger.IsAttached && Debugger.IsLogging())
                Debugger.Log(level, category, message);
        }
        #endregion  LogDebuggerError

        /// <summary>
        /// Helper method for replacing text in our TextDocument. This version is designed to preserve the current 
        /// caretPosition as close as is possible after the edit occurs, but waits until the entire operation is 
        /// done to do it. It does so by knowing the SnapshotPoint before any edit occurs. Then it uses 
        /// CaretMoverHelper.CalculateDestination
        /// to determine what the resulting caret position should be after the edit. Finally, it lets
        /// the document UndoManager callbacks actually set the resulting caret position after the edit
        /// is calculated.
        /// </summary>
        /// <param name="text">The text to insert at the passed-in offset.</param>
        /// <param name="offset">The replacement text insertion point (in terms of offset from the beginning of the document).</param>
        /// <param name="length">The length of text to be replaced.</param>
        internal static void ReplaceTextHelper(
            EditorDocumentView documentView, TextDocument document, SnapshotPoint caretSnapshotPoint, string text, int offset, int length)
        {
            // The range is clipped so it never runs past the end of the document. An offset
            // already at the end with length 0 does not hit this branch and still goes on to
            // Replace.
            int docLength = documentView.CurrentSnapshot.Length;

            // don't allow an edit outside the bounds of the document
            //
            if (offset + length > docLength)
            {
                length = docLength - offset;

                // a replace at the end of the document would do nothing in this case
                if (0 == length)
                    return;
            }

            // If offset falls between the characters of a multi-character newline such as "\r\n",
            // it is moved back to the start of that newline and the length grows to match, so a
            // line break is never split.
            var line = document.CurrentSnapshot.LineFromOffset(offset);
            int charCountInLineBeforeInsertionPoint = offset - line.OverallOffset;

            int columnStart;
            int tokenOffset;
            var token = line.LineInfo.LineInfoInternal.GetTokenAtOffset(charCountInLineBeforeInsertionPoint, out tokenOffset, out columnStart);
            if (token.NewLineCharCount > 0)
            {
                // Here tokenOffset is the token's start within the line. For a token "ab\r\n" at
                // line start, endOfLine is 4 and startOfNewLineChars is 2, so an offset of 3 moves
                // back to 2 with one extra character added to the length.
                int endOfLine = line.OverallOffset + tokenOffset + token.Length;
                int startOfNewLineChars = endOfLine - token.NewLineCharCount;

                while (offset > startOfNewLineChars && offset < endOfLine)
                {
                    --offset;
                    ++length;
                }
            }

            // the end of the range to be replaced can split newlines as well
            int lastDeletedCharacterIndex = offset + length;
            line = document.CurrentSnapshot.LineFromOffset(lastDeletedCharacterIndex);

            int lastAffectedCharCountInLine = lastDeletedCharacterIndex - line.OverallOffset;

            // The out arguments are passed in the opposite order from the earlier call, so here
            // columnStart holds the token's start within the line.
            token = line.LineInfo.LineInfoInternal.GetTokenAtOffset(lastAffectedCharCountInLine, out columnStart, out tokenOffset);

            if (token.NewLineCharCount > 0)
            {
                // Despite the names, newLineOffsetStart is where the token ends and
                // newLineOffsetEnd is where its newline characters begin. An end position inside
                // that range is pushed forward to the token's end.
                int newLineOffsetStart = line.OverallOffset + columnStart + token.Length;
                int newLineOffsetEnd = newLineOffsetStart - token.NewLineCharCount;

                for (; newLineOffsetEnd < lastDeletedCharacterIndex && lastDeletedCharacterIndex < newLineOffsetStart; ++lastDeletedCharacterIndex)
                    ++length;
            }

            // The caret is captured before the replace, for the undo callback.
            SnapshotPoint pointBeforeReplacement = caretSnapshotPoint;

            // Ensure that (i) the line with the caret is still in view and (ii) the
            // caret in the line remains in the same position after the insert
            //
            // Note: do yucky hack alert, need to delay this just long enough that 
            //       the appropriate stuff is in place when informational data
            //       recalculation is done as a result of the document replace.
            //
            documentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();
            // As with insert, these are queued before the edit so they take effect on the layout
            // after it.
            documentView.MakeCaretPositionPreferredAfterNextLayout();

            // replace the given text at the caret
            bool success = document.Replace(text, offset, length);

            // The history item is null-checked here before it is used, unlike the insert path,
            // which tests it inline.
            if (true == success && null != document.UndoManager.TopUndoHistoryItem)
            {
                TextDocumentUndoUnit textDocumentUndoUnit = document.UndoManager.TopUndoHistoryItem.Unit as TextDocumentUndoUnit;

                if (null != textDocumentUndoUnit)
                {
                    if (null == textDocumentUndoUnit.ExecuteAction)
                    {
                        UndoCallbackHelper undoCallbackHelper = new UndoCallbackHelper(pointBeforeReplacement.GetTextLocation(), documentView);
                        textDocumentUndoUnit.ExecuteAction = undoCallbackHelper.OnUndoExecuted;
                    }
                }

                // The offset passed on is the adjusted one, which may differ from the caller's
                // offset after newline snapping.
                document.OnInsertReplaceCommitted(text, offset);
            }
        }

        /// <summary>
        /// The default size has to be finite and real or a validation call fails; the preferred
        /// size only has to be finite in each dimension and falls back per dimension, so a NaN
        /// width with a valid height keeps that height.
        /// </summary>
        internal static Size GetNonNanSize(Size preferredSize, Size defaultSize)
        {
            CoreUtilities.ValidateIsNotInfinity(defaultSize.Width);
            CoreUtilities.ValidateIsNotNan(defaultSize.Width);
            CoreUtilities.ValidateIsNotInfinity(defaultSize.Height);
            CoreUtilities.ValidateIsNotNan(defaultSize.Height);

            Double width = 0;
            Double height = 0;

            if (Double.IsNaN(preferredSize.Width) || Double.IsInfinity(preferredSize.Width))
                width = defaultSize.Width;
            else
                width = preferredSize.Width;

            if (Double.IsNaN(preferredSize.Height) || Double.IsInfinity(preferredSize.Height))
                height = defaultSize.Height;
            else
                height = preferredSize.Height;

            return new Size(width, height);
        }

        /// <summary>
        /// Clamps the position into the range 0 to Length of the point's own snapshot; a point
        /// already in range is returned as a new value with the same position.
        /// </summary>
        internal static SnapshotPoint EnsureSnapshotPointIsValid(SnapshotPoint snapshotPoint)
        {
            int position = snapshotPoint.Position;

            if (position < 0)
                position = 0;
            else if (position > snapshotPoint.Snapshot.Length)
                position = snapshotPoint.Snapshot.Length;

            return new SnapshotPoint(snapshotPoint.Snapshot, position);
        }

        /// <summary>
        /// Display columns are 1-based, and each tab moves to the next tab stop. With tabSize 4,
        /// "\tx" at character 2 gives column 6: the tab takes column 1 to 5, then x adds one.
        /// </summary>
        internal static int GetDisplayColumnFromTextLocation(TextDocumentSnapshot snapshot, TextLocation textLocation, int tabSize)
        {
            TextLocation validatedLocation = SyntaxEditorUtilities.EnsureTextLocationIsValid(snapshot, textLocation);

            SnapshotLineInfo line = snapshot.LineFromIndex(validatedLocation.Line);
            // The text is read without newline characters, so the count stops at the visible end
            // of the line.
            string currentLineText = line.GetText(false);

            int displayColumn = 1;

            for (int j = 0; j < currentLineText.Length; j++)
            {
                // we want to go from 'j' to 'pt.Character'.  We want to count t as as many positions as the tab takes up
                if (j >= validatedLocation.Character)
                    break;

                if ('\t' != currentLineText[j])
                    ++displayColumn;
                else
                    displayColumn += tabSize - (displayColumn - 1) % tabSize;
            }

            return displayColumn;
        }
        /// <summary>
        /// Sorts a character into one of the classes the word-navigation scan compares. Underscore
        /// is listed before the Unicode lookup so it counts as a word character, as in identifiers,
        /// even though its category is ConnectorPunctuation.
        /// </summary>
        private static CharacterType GetCharacterType(char character)
        {
            switch (character)
            {
                case '\n':
                case '\r':
                    return CharacterType.Newline;
                case '\t':
                case ' ':
                    return CharacterType.Whitespace;
                case '_':
                    return CharacterType.Word;
                default:
                    UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(character);

                    switch (category)
                    {
                        case UnicodeCategory.NonSpacingMark:
                        case UnicodeCategory.EnclosingMark:
                        case UnicodeCategory.ParagraphSeparator:
                        case UnicodeCategory.Control:
                        case UnicodeCategory.Format:
                        case UnicodeCategory.PrivateUse:
                        case UnicodeCategory.ConnectorPunctuation:
                        case UnicodeCategory.DashPunctuation:
                        case UnicodeCategory.OpenPunctuation:
                        case UnicodeCategory.ClosePunctuation:
                        case UnicodeCategory.InitialQuotePunctuation:
                        case UnicodeCategory.FinalQuotePunctuation:
                        case UnicodeCategory.OtherPunctuation:
                        case UnicodeCategory.MathSymbol:
                        case UnicodeCategory.CurrencySymbol:
                        case UnicodeCategory.ModifierSymbol:
                        case UnicodeCategory.OtherSymbol:
                        case UnicodeCategory.OtherNotAssigned:
                            return CharacterType.Punctuation;
                        case UnicodeCategory.LineSeparator:
                            return CharacterType.Newline;
                        case UnicodeCategory.SpacingCombiningMark:
                        case UnicodeCategory.SpaceSeparator:
                            return CharacterType.Whitespace;
                        case UnicodeCategory.UppercaseLetter:
                        case UnicodeCategory.LowercaseLetter:
                        case UnicodeCategory.TitlecaseLetter:
                        case UnicodeCategory.ModifierLetter:
                        case UnicodeCategory.OtherLetter:
                        case UnicodeCategory.DecimalDigitNumber:
                        case UnicodeCategory.LetterNumber:
                        case UnicodeCategory.OtherNumber:
                        // Surrogate halves count as Word, so a character outside the basic plane
                        // is not split into separate punctuation stops.
                        case UnicodeCategory.Surrogate:
                            return CharacterType.Word;
                        default:
                            // This branch is not reached for any current UnicodeCategory value; it
                            // reports in debug builds and treats the character as a word.
                            Documents.Utilities.DebugFail("Unknown UnicodeCategory: " + category);
                            return CharacterType.Word;
                    }
            }
        }

        private enum CharacterType
        {
            Whitespace,
            Word,
            Punctuation,
            Newline
        }

        private static bool IsWordOrPunctuation(CharacterType type)
        {
            return type == CharacterType.Punctuation || type == CharacterType.Word;
        }

        /// <summary>
        /// The character at the offset itself, which sits just after the caret.
        /// </summary>
        public static char GetCharacterToRightOfCursor(this TextDocumentSnapshot snapshot, int cursorOffset)
        {
            return snapshot.TokenLineBuffer.GetCharacter(cursorOffset);
        }

        public static char GetCharacterToLeftOfCursor(this TextDocumentSnapshot snapshot, int cursorOffset)
        {
            // The caret at offset 0 has no character to its left; callers check offset 0 before
            // calling this.
            return snapshot.TokenLineBuffer.GetCharacter(cursorOffset - 1);
        }

        public static Token GetTokenToRightOfCursor(this TextDocumentSnapshot snapshot, int cursorOffset)
        {
            return snapshot.TokenLineBuffer.TokenFromOffset(cursorOffset, false);
        }

        public static Token GetTokenToLeftOfCursor(this TextDocumentSnapshot snapshot, int cursorOffset)
        {
            // Returns the token that holds the character just before the caret, so at a token
            // boundary this gives the earlier token.
            return snapshot.TokenLineBuffer.TokenFromOffset(cursorOffset - 1, false);
        }

        public static bool ContainsOnlyNewLineChars(this Token token)
        {
            // A token made only of line-break characters, such as the last token on an otherwise
            // empty line.
            return token.LexerToken.NewLineCharCount == token.Length;
        }
    }
}
