/*
 * Static helpers for the syntax editor. They cover tab expansion, clamping text locations and
 * snapshot points to a snapshot, caret-style navigation by word and token, inserting and replacing
 * text with caret restore on undo, and size fallback. Each navigation method creates its own
 * scanner over the given snapshot, so calls share no mutable state; the only static field is a
 * compiled regex that is only matched against. GetAdjacentTokenOrWordLocation drives the scanner
 * and falls back to SeekToNextWordStop and AdjustCurrentOffset, using TokenFilterNoWhitespace to
 * skip whitespace tokens. EnsureTextLocationIsValid falls back to GetLastValidTextLocation and is
 * reused when offsetting by lines.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Synetors.Documents;
using Word = Synetors.Documents.Word;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Synetors.Controls.Editors.Primitives;
using Synetors.Documents.Tagging;
using Synetors.SyntaxParsing;
using ProofRead = Synetors.ProofReading;
using Synetors.Controls.Editors;
using Synetors.Undo;
using Synetors.SyntaxParsing.LanguageInfo;
using System.Windows.Documents;
using Synetors.Controls.Menus;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// The syntax editor utilities class.
	/// </summary>
	internal class SyntaxEditorUtilities
	{
		#region ExpandTabs

        /// <summary>
        /// The regex finds the first non-whitespace character, which bounds the leading indentation
        /// when only initial tabs are expanded. It is shared by all threads.
        /// </summary>
        private static Regex s_regex = Utilities.CreateRegexCompiled(@"[^\s]");

		/// <summary>
		/// This function replaces tabs with the specified number of spaces.
		/// </summary>
		/// <param name="sourceText"></param>
		/// <param name="startCharPos">
		/// Since we determine the replacement spaces based on the actual position of tabs in a
		/// line of text, we need to know where the text starts.
		/// </param>
		/// <returns></returns>
		internal static string ExpandTabs( string sourceText, int startCharPos, int tabSize, bool initialTabsOnly )
		{
            int pos = 0;

            // The capacity is only an initial guess; the builder still grows if many tabs expand.
            StringBuilder result = new StringBuilder(sourceText.Length + (3 * tabSize));

            // By default every tab before the end of the text is expanded; with initialTabsOnly
            // this bound shrinks to the indentation.
            int end = sourceText.Length;

            if (initialTabsOnly)
            {
                // If the text is all whitespace there is no match, so end stays at the full length
                // and every tab is expanded.
                var match = s_regex.Match(sourceText);
                if (match.Success)
                    end = match.Index;
            }

            while(pos<sourceText.Length)
            {
                int tabLocation = sourceText.IndexOf("\t", pos);
                // A tab at or past end lies after the indentation and is copied unchanged with the
                // rest of the text.
                if (tabLocation == -1 || tabLocation >= end)
                {
                    result.Append(sourceText.Substring(pos));
                    break;
                }

                result.Append(sourceText, pos, tabLocation - pos);

                // result.Length counts already expanded columns, so each tab pads to the next tab
                // stop. Example: tabSize 4, startCharPos 0, "ab\tc" gives 4 - 2 % 4 = 2 spaces,
                // "ab  c"; a tab already on a stop gets a full 4.
                int spacesToInsert = tabSize - ((startCharPos + result.Length)%tabSize);
                string replace = "".PadRight(spacesToInsert);
                result.Append(replace);

                // Resume after the tab; the text between tabs is appended in one step on the next
                // pass.
                pos = tabLocation + 1;
            }

            return result.ToString();
		}

		#endregion ExpandTabs

		#region EnsureTextLocationIsValid

		/// <summary>
		/// Returns the closest valid <see cref="TextLocation"/> based on the specified snapshot and location.
		/// </summary>
		internal static TextLocation EnsureTextLocationIsValid(TextDocumentSnapshot snapshot, TextLocation location)
		{
			// determine if the location's character position is past the last character on the line
			// and normalize to the last acceptable character position
			if(location.Line < snapshot.LineCount)
			{
				// Only lines that exist are normalized here; a line index beyond the snapshot is
				// caught by the validity check below.
				SnapshotLineInfo lineInfo = snapshot.LineFromIndex(location.Line);
				Token lineBreakToken = lineInfo.GetTokenAtIndex(lineInfo.TokenCount-1);

				// A trailing line-break token is excluded so the character cannot fall inside it.
				// Example: a line of length 10 ending in a 2-character break gives endPosition 8,
				// and character 12 becomes 8.
				int endPosition = lineBreakToken.TerminalSymbol.IsNewLine ? lineInfo.Length - lineBreakToken.Length : lineInfo.Length; 

				if(location.Character >= endPosition)
				{
					// normalize the location
					location = new TextLocation(location.Line, Math.Max(0, endPosition));
				}
			}
			
			// verify that the location refers to a valid snapshot location

			bool isValidLocation = true;

			// A line past the last line, or a line plus character that runs beyond the snapshot
			// length, makes the location invalid and yields the end of the document.
			if(location.Line > snapshot.LineCount - 1)
				// line index is out of lines this snapshot
				isValidLocation = false;
			else
			{
				// verify we do not overflow the length of the snapshot
				int locationSum = snapshot.LineFromIndex(location.Line).OverallOffset + location.Character;

				// we only care if the sum goes past the snapshot length
				if(locationSum > snapshot.Length)
				    isValidLocation = false;
			}

			if (!isValidLocation)
			{
				// default return value is the last location in snapshot

				return GetLastValidTextLocation(snapshot);
			}
			
			return location;
		}

		#endregion // EnsureTextLocationIsValid	

		#region GetAdjacentTokenOrWordLocation
		/// <summary>
		/// Retrieves the location of the snapshot token or word that is adjacent to the specified location.  Location is expected
		/// to be a valid location, so validate the location before passing it to this function
		/// </summary>
		internal static TextLocation GetAdjacentTokenOrWordLocation(TextDocumentSnapshot snapshot, TextLocation location, bool lookForward)
		{
			TextDocumentSnapshotScanner scanner = snapshot.CreateScanner();
			// The location is expected to be valid already; the scanner starts at its absolute
			// offset.
			scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

			// Set when a forward seek lands on the end of the current word or token; the offset is
			// then moved one more character, clamped to the snapshot length.
			bool needsAdjustment = false;

			// save these off so we can compare and potentially move to next word / token

			int beginSelectionOffset = scanner.CurrentOffset;
			SnapshotLineInfo? nullableLineInfo = scanner.CurrentLine;

			// handle special case when selection starts at the first character of a line other
			// than line index 0 and we look backward

			if (nullableLineInfo != null && nullableLineInfo.Value.LineIndex > 0 && false == lookForward)
			{
				// Backward from the very start of a line stops at the end of the previous line and
				// returns at once, skipping the token logic.
				if (beginSelectionOffset == nullableLineInfo.Value.OverallOffset)
				{
					// if this is the first index on the line, just stop at the previous line
					// so the user does not have to press the same key twice to stop at prev word

					scanner.SeekToLine(LineScanType.PreviousLine);
					
					// move to EOL
					scanner.CurrentOffset += scanner.CurrentLine.TextLength;

                    return snapshot.LocationFromOffset(scanner.CurrentOffset);
				}
			}

			// Zero-width tokens are skipped up to the end of the stream so the edge tests below
			// measure a token that covers text.
			Token? nextToken = scanner.CurrentToken;

			// skip past tokens that do not consume any text
			while (nextToken.Value.TerminalSymbol.ConsumesText == false &&
				nextToken.Value.IsEndOfStream == false)
			{
				scanner.SeekToToken(TokenScanType.NextToken, null);
				nextToken = scanner.CurrentToken;
			}

			// determine whether the start offset sits on the edge of the token in the direction we move
			bool isAtTokenEdge = nextToken.HasValue == false;

			// Going forward, a one-character token skips the edge test, so it is treated as not at
			// an edge and handled by the branch that moves to the end of the current token.
			// Example: a token at offset 10 of length 4 has its forward edge at 13 and its
			// backward edge at 10.
			if (isAtTokenEdge == false && (lookForward == false || nextToken.Value.Length > 1))
			{
				if (lookForward)
					isAtTokenEdge = beginSelectionOffset == nextToken.Value.OverallOffset + nextToken.Value.Length - 1;
				else
					isAtTokenEdge = beginSelectionOffset == nextToken.Value.OverallOffset;
			}

			if (isAtTokenEdge)
			{
				// At an edge, move to the neighbouring token, skipping whitespace via the filter.
				scanner.SeekToToken(lookForward ? TokenScanType.NextToken : TokenScanType.PreviousToken, TokenFilterNoWhitespace);

				// when moving backward onto another line, stop at the start of an indented line first
				bool stopAtLineStart = false;

				// Only backward moves that did not start at the line's first character can trigger
				// the stop at the start of an indented line.
				if (nullableLineInfo.HasValue && false == lookForward &&
					beginSelectionOffset > nullableLineInfo.Value.OverallOffset)
				{
					SnapshotLineInfo? currentLine = scanner.CurrentLine;

					// If the seek left the starting line and that line has a nonzero indent, the
					// result is the start of that line rather than a token on another line.
					if (currentLine != nullableLineInfo)
						stopAtLineStart = nullableLineInfo.Value.GetIndent() > 0;
				}

				if (stopAtLineStart)
				{
					scanner.CurrentOffset = nullableLineInfo.Value.OverallOffset;
				}
				else
				{
					nextToken = scanner.CurrentToken;

					if (nextToken.HasValue)
					{
						if (nextToken.Value.HasWords)
						{
							// The token has words but the scanner is not on one, so the stop is
							// recomputed from the original location.
							if (scanner.CurrentWord.HasValue == false)
							{
								SeekToNextWordStop(scanner, location, lookForward);
							}
							else
							{
								// If the token seek moved the scanner only a little (under 2
								// forward, under 3 backward), the move continues to the word
								// boundary. Example: starting at 20 forward and landing at 21
								// gives a distance of 1, so it seeks to the end of the word;
								// otherwise the token seek position is kept.
								int maxDistance = lookForward ? 2 : 3;

								if (Math.Abs(scanner.CurrentOffset - beginSelectionOffset) < maxDistance)
								{
									scanner.SeekToWord(lookForward ? WordScanType.EndOfCurrentWord : WordScanType.StartOfCurrentWord);
									needsAdjustment = lookForward;
								}
							}
						}
						else
						{
							// A token without words is crossed as a whole.
							scanner.SeekToToken(lookForward ? TokenScanType.EndOfCurrentToken : TokenScanType.StartOfCurrentToken, null);
							needsAdjustment = lookForward;
						}
					}
				}
			}
			else if (nextToken.HasValue)
			{
				// Not at a token edge: the same edge test is applied to the word under the
				// scanner.
				if (nextToken.Value.HasWords)
				{
					Word? currentWord = scanner.CurrentWord;

					// determine whether the start offset sits on the edge of the word in the direction we move
					bool isAtWordEdge = currentWord.HasValue == false;

					// As with tokens, forward moves over one-character words skip the edge test
					// and go to the end of the current word.
					if (isAtWordEdge == false && (lookForward == false || currentWord.Value.Span.Length > 1))
					{
						if (lookForward)
							isAtWordEdge = beginSelectionOffset == (int)(currentWord.Value.Span.End - 1);
						else
							isAtWordEdge = beginSelectionOffset == (int)currentWord.Value.Span.Start;
					}

					if (isAtWordEdge)
					{
						// At a word edge the next stop is searched from the original location.
						SeekToNextWordStop(scanner, location, lookForward);
					}
					else
					{
						scanner.SeekToWord(lookForward ? WordScanType.EndOfCurrentWord : WordScanType.StartOfCurrentWord);
						needsAdjustment = lookForward;
					}
				}
				else
				{
					scanner.SeekToToken(lookForward ? TokenScanType.EndOfCurrentToken : TokenScanType.StartOfCurrentToken, null);
					needsAdjustment = lookForward;
				}
			}

			if (needsAdjustment)
				AdjustCurrentOffset(scanner, 1);

			// The final offset is converted back to a line and character location in the same
			// snapshot.
			return snapshot.LocationFromOffset(scanner.CurrentOffset);
		}
		#endregion // GetAdjacentTokenOrWordLocation

		#region SeekToNextWordStop

		/// <summary>
		/// Picks the nearest word or non-whitespace token beside the original location and puts the
		/// scanner on its far or near boundary. If neither exists, it moves one character.
		/// </summary>
		private static void SeekToNextWordStop(TextDocumentSnapshotScanner scanner, TextLocation location, bool lookForward)
		{
			// Any offset reached by earlier seeks is discarded; peeks are made from the caller's
			// location.
			scanner.CurrentOffset = scanner.Snapshot.OffsetFromLocation(location);

			Word? adjacentWord;
			Token? adjacentToken;

			if (lookForward)
			{
				adjacentWord = scanner.PeekNextWord();
				adjacentToken = scanner.PeekNextToken(TokenFilterNoWhitespace);
			}
			else
			{
				adjacentWord = scanner.PeekPreviousWord();
				adjacentToken = scanner.PeekPreviousToken(TokenFilterNoWhitespace);
			}

			// determine whether the adjacent word comes before the adjacent token
			bool useWord = false;

			// The word wins when it begins before the token (forward) or ends after the token's
			// start (backward), or when there is no token.
			if (adjacentWord.HasValue)
			{
				if (adjacentToken.HasValue)
				{
					if (lookForward)
						useWord = (int)adjacentWord.Value.Span.Start < adjacentToken.Value.OverallOffset;
					else
						useWord = (int)adjacentWord.Value.Span.End > adjacentToken.Value.OverallOffset;
				}
				else
				{
					useWord = true;
				}
			}

			// Forward stops at the word's end and backward at its start.
			if (useWord)
			{
				if (lookForward)
					scanner.CurrentOffset = (int)adjacentWord.Value.Span.End;
				else
					scanner.CurrentOffset = (int)adjacentWord.Value.Span.Start;

				return;
			}

			if (adjacentToken.HasValue)
			{
				bool useWholeToken = false;

				// These language elements are always crossed whole; any other element is split
				// into its words.
				switch (adjacentToken.Value.TerminalSymbol.LanguageElement)
				{
					case LanguageElement.Keyword:
					case LanguageElement.Operator:
					case LanguageElement.Punctuator:
					case LanguageElement.NumericLiteral:
					case LanguageElement.CharacterLiteral:
					case LanguageElement.BooleanLiteral:
					case LanguageElement.NullLiteral:
					case LanguageElement.RealLiteral:
					case LanguageElement.PreprocessorDirective:
					case LanguageElement.Delimiter:
					case LanguageElement.Symbol:
						useWholeToken = true;
						break;
				}

				if (useWholeToken == false)
				{
					TokenWord[] words = adjacentToken.Value.GetWords();

					if (words.Length > 0)
					{
						// Forward uses the token's first word, backward its last.
						int wordIndex = lookForward ? 0 : words.Length - 1;
						int wordStart = adjacentToken.Value.OverallOffset + words[wordIndex].RelativeOffset;
						int wordEnd = wordStart + words[wordIndex].Length;

						// Forward stops at the first word's start if text precedes it in the
						// token, else at its end. Example: a token at 100 whose first word has
						// relative offset 0 and length 3 gives 103; with offset 2 it gives 102.
						// Backward stops at the last word's end if text follows it, else at its
						// start.
						if (lookForward)
							scanner.CurrentOffset = words[wordIndex].RelativeOffset > 0 ? wordStart : wordEnd;
						else
							scanner.CurrentOffset = wordEnd < adjacentToken.Value.OverallEnd ? wordEnd : wordStart;

						return;
					}
				}

				// Whole tokens, and tokens with no words, move to the span's end or start.
				if (lookForward)
					scanner.CurrentOffset = adjacentToken.Value.Span.End;
				else
					scanner.CurrentOffset = adjacentToken.Value.Span.Start;

				return;
			}

			// With nothing adjacent, step a single character in the direction of travel.
			AdjustCurrentOffset(scanner, lookForward ? 1 : -1);
		}

		#endregion // SeekToNextWordStop

		#region AdjustCurrentOffset

		/// <summary>
		/// Moves the scanner offset by delta. Positive moves are clamped to 0 through the snapshot
		/// length; negative moves are clamped only at 0.
		/// </summary>
		private static void AdjustCurrentOffset(TextDocumentSnapshotScanner scanner, int delta)
		{
			if (delta > 0)
				scanner.CurrentOffset = Math.Max(Math.Min(scanner.CurrentOffset + delta, scanner.Snapshot.Length), 0);
			else
				scanner.CurrentOffset = Math.Max(scanner.CurrentOffset + delta, 0);
		}

		#endregion // AdjustCurrentOffset

		#region GetLocationOfFirstNonWhitespaceTokenOnLine

		/// <summary>
		/// Returns the line start when the line begins with non-whitespace or contains only
		/// whitespace; otherwise it returns the location of the first non-whitespace token.
		/// </summary>
		internal static TextLocation GetLocationOfFirstNonWhitespaceTokenOnLine(TextDocumentSnapshot snapshot, int lineIndex)
		{
			TextDocumentSnapshotScanner scanner = snapshot.CreateScanner();
			TextLocation lineStart = new TextLocation(lineIndex, 0);
			scanner.CurrentOffset = snapshot.OffsetFromLocation(lineStart);

			if (scanner.CurrentToken.TerminalSymbol.IsWhitespace == false)
				return lineStart;

			scanner.SeekToToken(TokenScanType.NextToken, TokenFilterNoWhitespace);

			// The filtered seek can run past this line on a whitespace-only line, hence the line
			// comparison below.
			TextLocation tokenLocation = snapshot.LocationFromOffset(scanner.CurrentOffset);

			// only use the token if it is still on the same line
			if (tokenLocation.Line == lineStart.Line)
				return tokenLocation;

			return lineStart;
		}

		#endregion // GetLocationOfFirstNonWhitespaceTokenOnLine

		#region GetSpanOfWordOrTokenAtLocation

		/// <summary>
		/// A word under the location wins over its token; with neither, an empty span at the offset
		/// is returned.
		/// </summary>
		internal static TextSpan GetSpanOfWordOrTokenAtLocation(TextDocumentSnapshot snapshot, TextLocation location)
		{
			TextDocumentSnapshotScanner scanner = snapshot.CreateScanner();
			scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

			Word? word = scanner.CurrentWord;

			if (word.HasValue)
				return word.Value.Span.TextSpan;

			Token? token = scanner.CurrentToken;

			if (token.HasValue)
				return token.Value.Span;

			return new TextSpan(scanner.CurrentOffset, 0);
		}

		#endregion // GetSpanOfWordOrTokenAtLocation

		#region GetTokenAtLocation

		internal static Token? GetTokenAtLocation(TextDocumentSnapshot snapshot, TextLocation location)
		{
			TextDocumentSnapshotScanner scanner = snapshot.CreateScanner();
			scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

			return scanner.CurrentToken;
		}

		#endregion // GetTokenAtLocation

		#region GetWordAtLocation

		internal static Word? GetWordAtLocation(TextDocumentSnapshot snapshot, TextLocation location)
		{
			TextDocumentSnapshotScanner scanner = snapshot.CreateScanner();
			scanner.CurrentOffset = snapshot.OffsetFromLocation(location);

			return scanner.CurrentWord;
		}

		#endregion // GetWordAtLocation

		#region TokenFilterNoWhitespace

		/// <summary>
		/// Accepts tokens that are not whitespace and either consume text or mark the end of the
		/// stream, so filtered seeks can stop at the document end.
		/// </summary>
		private static bool TokenFilterNoWhitespace(Token token)
		{
			return token.TerminalSymbol.IsWhitespace == false &&
				(token.TerminalSymbol.ConsumesText || token.IsEndOfStream);
		}

		#endregion // TokenFilterNoWhitespace

		#region GetLastValidTextLocation

		internal static TextLocation GetLastValidTextLocation(TextDocumentSnapshot snapshot)
		{
			int lastLineIndex = snapshot.LineCount - 1;
			SnapshotLineInfo lastLine = snapshot.LineFromIndex(lastLineIndex);

			// The character index is the distance from the last line's start to the snapshot end,
			// which is the final caret position in the document.
			return new TextLocation(lastLineIndex, snapshot.Length - lastLine.OverallOffset);
		}

		#endregion // GetLastValidTextLocation

		#region SnapshotPoint helpers

		/// <summary>
		/// The points may come in either order; the text always starts at the smaller position.
		/// Example: positions 12 and 5 give GetText(5, 7). Equal points give an empty string.
		/// </summary>
		internal static string GetTextBetweenSnapshotPoints(TextDocumentSnapshot snapshot, SnapshotPoint snapshotPoint1, SnapshotPoint snapshotPoint2)
		{
			int length = GetLengthBetweenSnapshotPoints(snapshotPoint1, snapshotPoint2);

			if (length == 0)
				return string.Empty;

			if (IsFirstSnapshotPointAfterSecondSnapshotPoint(snapshotPoint1, snapshotPoint2))
				return snapshot.GetText(snapshotPoint2.Position, length);

			return snapshot.GetText(snapshotPoint1.Position, length);
		}

		internal static int GetLengthBetweenSnapshotPoints(SnapshotPoint snapshotPoint1, SnapshotPoint snapshotPoint2)
		{
			return Math.Abs(snapshotPoint1.Position - snapshotPoint2.Position);
		}

		internal static SnapshotPoint NewSnapshotPointFromOldSnapshotPointAddingCharacters(TextDocumentSnapshot snapshot, SnapshotPoint oldSnapshotPoint, int charactersToAdd)
		{
			// The new position is not clamped; EnsureSnapshotPointIsValid can bring it into range.
			return new SnapshotPoint(snapshot, oldSnapshotPoint.Position + charactersToAdd);
		}

		internal static SnapshotPoint SnapshotPointFromTextLocationAddingLines(TextDocumentSnapshot snapshot, TextLocation location, int linesToAdd)
		{
			TextLocation validLocation = EnsureTextLocationIsValid(snapshot, new TextLocation(Math.Max(0, location.Line + linesToAdd), location.Character));

			return SnapshotPoint.FromTextLocation(validLocation, snapshot);
		}

		internal static bool IsFirstTextLocationAfterSecondTextLocation(TextDocumentSnapshot snapshot, TextLocation location1, TextLocation location2)
		{
			SnapshotPoint snapshotPoint1 = SnapshotPoint.FromTextLocation(location1, snapshot);
			SnapshotPoint snapshotPoint2 = SnapshotPoint.FromTextLocation(location2, snapshot);

			return IsFirstSnapshotPointAfterSecondSnapshotPoint(snapshotPoint1, snapshotPoint2);
		}

		internal static bool IsFirstSnapshotPointAfterSecondSnapshotPoint(SnapshotPoint firstSnapshotPoint, SnapshotPoint secondSnapshotPoint)
		{
			// Strictly greater, so equal positions return false.
			return firstSnapshotPoint.Position > secondSnapshotPoint.Position;
		}

		internal static SnapshotPoint EnsureSnapshotPointIsValid(SnapshotPoint snapshotPoint)
		{
			int position = snapshotPoint.Position;

			// Clamps the position to 0 through the snapshot length, keeping the same snapshot.
			if (position < 0)
				position = 0;
			else if (position > snapshotPoint.Snapshot.Length)
				position = snapshotPoint.Snapshot.Length;

			return new SnapshotPoint(snapshotPoint.Snapshot, position);
		}

		#endregion // SnapshotPoint helpers

		#region GetString

		internal static string GetString(string name)
		{
			return SR.GetString(name);
		}

		internal static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		#endregion // GetString

		#region GetDocumentViewForElement

		internal static DocumentViewBase GetDocumentViewForElement(FrameworkElement element)
		{
			// Walks the visual ancestors for the presenter and throws InvalidOperationException,
			// naming the element's type, when none is found.
			EditorDocumentViewPresenter presenter = PresentationUtilities.GetVisualAncestor<EditorDocumentViewPresenter>(element, null, null);

			if (presenter == null)
				throw new InvalidOperationException(GetString("LE_EditorDocumentViewPresenterNotFound", element.GetType().Name));

			return presenter.DocumentView;
		}

		#endregion // GetDocumentViewForElement

		#region InsertTextHelper

		internal static void InsertTextHelper(EditorDocumentView documentView, TextDocument document, SnapshotPoint caretSnapshotPoint, string text, int offset)
		{
			// The caret point is captured before the edit so that undoing the insert can restore
			// it.
			SnapshotPoint originalCaretPoint = caretSnapshotPoint;

			// Both layout requests are made before the edit so they apply to the layout that
			// follows it.
			documentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();
			documentView.MakeCaretPositionPreferredAfterNextLayout();

			bool inserted = document.Insert(offset, text);

			if (inserted)
			{
				// The newest undo item is taken as the unit created by this insert; if it is
				// missing or of another type, no caret restore is attached.
				TextDocumentUndoUnit undoUnit = document.UndoManager.TopUndoHistoryItem != null
					? document.UndoManager.TopUndoHistoryItem.Unit as TextDocumentUndoUnit
					: null;

				// restore the caret when the change is undone
				if (undoUnit != null && undoUnit.ExecuteAction == null)
				{
					// An existing ExecuteAction is never overwritten; only a unit without one gets
					// the caret-restoring callback.
					UndoCallbackHelper callbackHelper = new UndoCallbackHelper(originalCaretPoint.GetTextLocation(), documentView);
					undoUnit.ExecuteAction = new Action<TextDocumentUndoUnit, UndoExecuteContext>(callbackHelper.OnUndoExecuted);
				}

				// Zero is passed as the replaced length, marking this commit as a pure insertion.
				document.OnInsertReplaceCommitted(text, offset, 0);
			}
		}

		#endregion // InsertTextHelper

		#region LogDebuggerError

		internal static void LogDebuggerError(int level, string category, string message)
		{
			// Messages are written only while a debugger is attached and logging.
			if (Debugger.IsAttached && Debugger.IsLogging())
				Debugger.Log(level, category, message);
		}

		#endregion // LogDebuggerError

		#region ReplaceTextHelper

		internal static void ReplaceTextHelper(EditorDocumentView documentView, TextDocument document, SnapshotPoint caretSnapshotPoint, string text, int offset, int length)
		{
			// keep the replaced range within the snapshot
			if (offset + length > documentView.CurrentSnapshot.Length)
			{
				// A range past the end is cut back. Example: a snapshot length of 50 with offset
				// 45 and length 10 gives length 5; an offset at the very end gives 0 and nothing
				// is replaced.
				length = documentView.CurrentSnapshot.Length - offset;

				if (length == 0)
					return;
			}

			// never replace only part of a line break
			Token token = document.CurrentSnapshot.TokenFromOffset(offset);

			// A line-break token is replaced whole. Example: length 1 on a 2-character break grows
			// to 2.
			if (token.TerminalSymbol.IsNewLine && length < token.Length)
				length = token.Length;

			// As with inserts, the pre-edit caret is kept for restoring on undo.
			SnapshotPoint originalCaretPoint = caretSnapshotPoint;

			documentView.VerifyLineWithCaretIsFullyInViewAfterNextLayout();
			documentView.MakeCaretPositionPreferredAfterNextLayout();

			bool replaced = document.Replace(text, offset, length);

			if (replaced)
			{
				TextDocumentUndoUnit undoUnit = document.UndoManager.TopUndoHistoryItem.Unit as TextDocumentUndoUnit;

				// restore the caret when the change is undone
				if (undoUnit != null && undoUnit.ExecuteAction == null)
				{
					UndoCallbackHelper callbackHelper = new UndoCallbackHelper(originalCaretPoint.GetTextLocation(), documentView);
					undoUnit.ExecuteAction = new Action<TextDocumentUndoUnit, UndoExecuteContext>(callbackHelper.OnUndoExecuted);
				}

				// The clamped and possibly widened length is what gets reported as replaced.
				document.OnInsertReplaceCommitted(text, offset, length);
			}
		}

		#endregion // ReplaceTextHelper

		#region GetNonNanSize

		internal static Size GetNonNanSize(Size preferredSize, Size defaultSize)
		{
			// The default size must be finite in both dimensions, since it is the fallback for
			// non-finite preferred values.
			CoreUtilities.ValidateIsNotInfinity(defaultSize.Width);
			CoreUtilities.ValidateIsNotNan(defaultSize.Width);
			CoreUtilities.ValidateIsNotInfinity(defaultSize.Height);
			CoreUtilities.ValidateIsNotNan(defaultSize.Height);

			double width = 0d;
			double height = 0d;

			// Each dimension falls back on its own, and infinity is replaced as well as NaN.
			// Example: preferred (NaN, 20) with default (100, 50) gives (100, 20).
			if (double.IsNaN(preferredSize.Width) || double.IsInfinity(preferredSize.Width))
				width = defaultSize.Width;
			else
				width = preferredSize.Width;

			if (double.IsNaN(preferredSize.Height) || double.IsInfinity(preferredSize.Height))
				height = defaultSize.Height;
			else
				height = preferredSize.Height;

			return new Size(width, height);
		}

		#endregion // GetNonNanSize
	}
}
