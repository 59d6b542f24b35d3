using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Collections;
using Synetors.Documents;
using Synetors.Shared;

namespace Synetors.SyntaxParsing.Internal
{
	/// <summary>
	/// Implementation for the <see cref="TokenLineBuffer"/> class. This class 
	/// is thread-safe.
	/// </summary>
	internal class TokenLineBufferInternal : IThreadSafeArray<ILineInfo, LineInfo>
	{
		#region Constants

		private const int LOAD_FACTOR = 10;
		private const int MAX_LINES_TO_TOKENIZE_INITIAL = 1000;
		private const int MAX_LINES_TO_TOKENIZE_SUBSEQUENT = 5000;
		private const int EXTRA_LINES_TO_TOKENIZE = 1000;

		private static readonly string TAB_AS_STRING = new string('\t', 1);

		#endregion // Constants

		#region Private Members

		private object _bufferId;
		private TokenizeInfo _pendingTokenizeInfo;
		private LineContainer _root;
		private LanguageBase _language;		
		private int _version = 0;

		#endregion // Private Members

		#region Constructor to construct with a successor

		private TokenLineBufferInternal(LineContainer root, LanguageBase language, TokenLineBufferInternal predecessor)
		{
			this.InitializePredecessor( predecessor );
			_language = language;
			_root = root;
		}

		#endregion // Constructor to construct with a successor

		#region Constructor to construct with an initial set of lines

		internal TokenLineBufferInternal(List<ILineInfo> lines, LanguageBase language, LexerInfo info)
		{
			_bufferId = new object();
			_language = language;

			int initialLineCount = lines.Count;
			bool addZeroSizedLine = true;

			List<LineInfoPlaceholder> linePlaceHolders = null;
			string initialText = info == null ? null : info.Input;
			int initialTextLength = initialText == null ? 0 : initialText.Length;
			int currentCharPos;

			// We need to handle the specific cases where the target tokenization
			// exceeds the threshhold for the first attempt. In those cases we create
			// enough place holders to fill the rest of the text. This will allow the
			// editor to be ready to accept user input and appear responsive, while each
			// time the user scrolls we will continue to tokenize where we left off.
			//
			if (info != null && initialText != null && info.CharPos < initialTextLength)
			{
				linePlaceHolders = new List<LineInfoPlaceholder>();

				using (StringReader reader = new StringReader(initialText))
				{
					int lineCount = 0;
					// Starts one before CharPos so that adding each line's length lands on the
					// character just before its line ending. That is why the checks below look at
					// currentCharPos + 1 and + 2 rather than + 0 and + 1.
					currentCharPos = info.CharPos - 1;
					string currentLine;

					while ((currentLine = reader.ReadLine()) != null)
					{
						// Lines the lexer has already produced are skipped. Only the untokenized
						// tail gets placeholders, one per remaining line, sized from the raw text
						// so offsets stay correct before tokenization.
						if (lineCount >= initialLineCount)
						{
							int lineLength = currentLine.Length;
							int eolLength = 0;

							currentCharPos += lineLength;

							// At least two characters remain past the line text, so the next two
							// characters can be read to tell CRLF (eolLength 2) from a
							// single-character ending (eolLength 1). For example, text "ab\r\nc"
							// at the line "ab" gives eolLength 2.
							if ( currentCharPos < initialTextLength - 2 )
							{
								// Handle CRLF and LF line endings. After we run out
								// of characters, treat this as a 0 length placeholder.
								char newChar = initialText[currentCharPos + 2];
								if ( newChar == '\n' 
									&& initialText[currentCharPos + 1] == '\r' )
									eolLength = 2;
								else
									eolLength = 1;
							}
							else if ( currentCharPos < initialTextLength - 1 )
								eolLength = 1;
							else
								addZeroSizedLine = false;

							linePlaceHolders.Add(new LineInfoPlaceholder(currentLine.Length + eolLength));

							currentCharPos += eolLength;
						}
						lineCount++;
					}
				}
			}

			if (linePlaceHolders != null)
			{
				// When the text ends in a line ending, a zero-length placeholder stands for the
				// empty line after it, matching what the editor shows.
				if (addZeroSizedLine)
				{
					linePlaceHolders.Add(new LineInfoPlaceholder(0));
				}

				if (linePlaceHolders.Count > 0)
				{
					lines.AddRange(linePlaceHolders);
				}
			}

			int depthCreated = 0;
			// The tree is built over the tokenized lines followed by the placeholders. Line counts
			// and lengths are therefore complete at once, while tokens exist only for the
			// tokenized part.
			_root = new LineContainer(((IThreadSafeArray<ILineInfo, LineInfo>)this).CreateItemContainerTiers(lines, ref depthCreated));

			if (linePlaceHolders != null && linePlaceHolders.Count > 0)
			{
				// Place lines in reverse order, so we can remove them from the tail
				// each time the pending tokenization is performed (from VerifyTokensThru)
				linePlaceHolders.Reverse();

				// Lines created during the initial pass already sit in the tree. Clearing them
				// keeps TokenizeNextLines from mapping them onto placeholders again.
				info.CreatedLines.Clear();
				// The snapshot of _root.TokenCount covers only the tokenized lines.
				// VerifyTokensThruTokenIndex compares against it to decide whether more lexing is
				// needed.
				_pendingTokenizeInfo = new TokenizeInfo(info, linePlaceHolders, initialLineCount, _root.TokenCount);
			}
		}

		#endregion // Constructor to construct with an initial set of lines

		#region Properties (Internal)

        #region BufferId

        /// <summary>
        /// Retrieves an identifier for this buffer. Successors will have the same BufferId as the initial buffer.
        /// </summary>
        internal object BufferId
        {
            get { return _bufferId; }
        }

        #endregion // BufferId

        #region Language

        /// <summary>
        /// Retrieves the language this buffer is formatted to.
        /// </summary>
        internal LanguageBase Language
        {
            get { return _language;  }
        }

        #endregion // Language

        #region LineCount

        /// <summary>
        /// Retrieves the line count this buffer.
        /// </summary>
        internal int LineCount
        {
            get { return _root.LineCount; }
        }

        #endregion // LineCount

        #region Length

        /// <summary>
        /// Retrieves the length of this buffer.
        /// </summary>
        internal int Length
        {
            get { return _root.Length; }
        }

        #endregion // Length

        #region FirstLine

        /// <summary>
        /// Retrieves info for the first line in the buffer.
        /// </summary>
        internal LineInfo? FirstLine
        {
            get
            {
                if (LineCount == 0)
                    return null;

                return GetLineAtIndex(0);
            }
        }

        #endregion // FirstLine

        #region LastLine

        /// <summary>
        /// Retrieves info for the last line in the buffer.
        /// </summary>
        internal LineInfo? LastLine
        {
            get
            {
                if (LineCount == 0)
                    return null;

                // Forces all pending tokenization so the last line returned is real rather than a
                // placeholder.
                this.VerifyTokensThruEnd();

                return GetLineAtIndex(LineCount - 1);
            }
        }

        #endregion // LastLine

		#region IsTokenizationComplete

		/// <summary>
		/// Retrieves whether all lines have been tokenized.
		/// </summary>
		internal bool IsTokenizationComplete
		{
			get
			{
				return _pendingTokenizeInfo == null;
			}
		}

		#endregion // IsTokenizationComplete

        #region TokenCount

        /// <summary>
        /// Retrieves the total number of tokens in our buffer.
        /// </summary>
        internal int TokenCount
        {
            get 
			{
				// TokenCount must include every line, so any pending tokenization is finished
				// first. TokenCountVerified skips this and may report fewer tokens.
				this.VerifyTokensThruEnd();

				return _root.TokenCount;
			}
        }

		#endregion // TokenCount

		#region TokenCountVerified

		/// <summary>
		/// Retrieves the cached number of tokens.
		/// </summary>
		internal int TokenCountVerified
		{
			get
			{
				// Returns only the tokens produced so far. It never triggers lexing, so it is
				// cheap but may be below the final count.
				return _root.TokenCount;
			}
		}

		#endregion // TokenCountVerified

        #region Version

        /// <summary>
        /// Incremented when text is inserted or removed.
        /// </summary>
        internal int Version
        {
            get { return _version; }
        }

        #endregion // Version

        #endregion // Properties

        #region Methods (Internal)

        #region CreateEmpty

        /// <summary>
        /// Creates an empty TokenLineBuffer for the specified language. We do this
        /// by creating a TokenLineBuffer that starts with just a single empty 
        /// line (just an end-of-stream token).
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        internal static TokenLineBufferInternal CreateEmpty(LanguageBase language)
        {
            if (language == null)
                throw new ArgumentNullException("language");

            LineInfoInternal lineInfo = LineInfoInternal.CreateEmptyLine(language);

            List<ILineInfo> lines = new List<ILineInfo>(new ILineInfo[] { lineInfo });

            // Supply null for the LexerInfo since we most likely would have
            // supplied a LexerInfo with no data anyway. Another basic assumption
            // for this implementation is that an empty document has no content,
            // so we don't need one for this...
            //
            return new TokenLineBufferInternal(lines, language, null);
        }

        #endregion // CreateEmpty

        #region Create

        /// <summary>
        /// Factory for creating instances of this type.
        /// </summary>
        /// <param name="language"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        internal static TokenLineBufferInternal Create(LanguageBase language, string input)
        {
            // Only the first MAX_LINES_TO_TOKENIZE_INITIAL lines are lexed now. The constructor
            // adds placeholders for the rest.
            LexerInfo lexerInfo = new LexerInfo(input, MAX_LINES_TO_TOKENIZE_INITIAL);

            List<ILineInfo> lines = language.Grammar.CreateLines(language, lexerInfo);

            TokenLineBufferInternal buffer = new TokenLineBufferInternal(lines, language, lexerInfo);

            return buffer;
        }

        #endregion // Create

        #region GetCharacter

        /// <summary>
        /// Retrieves the character at the specified offset.
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        internal char GetCharacter(int offset)
        {
            if (offset < 0 || offset > _root.Length)
                throw new ArgumentOutOfRangeException("offset");

			// In case the char value is in un-tokenized input:
			//
			if (offset == _root.Length)
				return '\0';

            this.VerifyTokensThruCharOffset(offset);

            return _root.GetCharacter(offset);
        }

        #endregion // GetCharacter

        #region GetCharacterOffsetOfLine

        /// <summary>
        /// Retrieves the overall offset of the line at the specified index.
        /// </summary>
        /// <param name="lineIndex"></param>
        /// <returns></returns>
        internal int GetCharacterOffsetOfLine(int lineIndex)
        {
            if (lineIndex < 0 || lineIndex >= _root.LineCount)
                throw new ArgumentOutOfRangeException("lineIndex");

            // The line must be tokenized before its offset is read, because the tree is indexed
            // through the line's wrapper.
            this.VerifyTokensThruLineIndex(lineIndex);

            return _root.GetOffsetOfItem(lineIndex);
        }

        #endregion // GetCharacterOffsetOfLine

        #region GetLineAtIndex

        /// <summary>
        /// Retrieves the line at the specified index.
        /// </summary>
        /// <param name="lineIndex"></param>
        /// <returns></returns>
        internal LineInfo GetLineAtIndex(int lineIndex)
        {
            // We technically allow lineIndex to be equal to LineCount 
            // through the use of the Length property which allows createion of 
            // positions that are past the end of the document. In that
            // situation where lineIndex is equal to LineCount we are
            // basically asking for a null line...
            //
            if (lineIndex < 0 || lineIndex > _root.LineCount)
                throw new ArgumentOutOfRangeException("lineIndex");

            this.VerifyTokensThruLineIndex(lineIndex);

            return _root.GetItemWrapper(this, lineIndex, -1, 0, 0);
        }

        #endregion // GetLineAtIndex

        #region GetLineAtOffset

        /// <summary>
        /// Retrieves the line at the specified offset.
        /// </summary>
        /// <param name="charOffset"></param>
        /// <returns></returns>
        internal LineInfo GetLineAtOffset(int charOffset)
        {
            return this.GetLineAtOffset(charOffset, false);
        }

        /// <summary>
        /// Retrieves the line at the specified offset.
        /// </summary>
        /// <param name="charOffset"></param>
        /// <param name="nextLineIfTokenAtOffsetIsNewline"></param>
        /// <returns></returns>
        internal LineInfo GetLineAtOffset(int charOffset, bool nextLineIfTokenAtOffsetIsNewline)
        {
			// Tokenizes up to the offset before any length or line lookup, so the search below
			// does not walk into placeholder lines.
			this.VerifyTokensThruCharOffset(charOffset);

			// Special case for handling the 
			// zero length position at the end of the last line.
			int totalLength = Length;
			// Offset equal to Length is valid only when the last line ends in the end-of-stream
			// token. Otherwise it falls through to the range check and throws.
			if (charOffset == totalLength)
			{
				LineInfo? lastLineInfoCheck = LastLine;

				if (lastLineInfoCheck.HasValue)
				{
					Token? lastTokenCheck = lastLineInfoCheck.Value.LastToken;

					if (lastTokenCheck.HasValue &&
						lastTokenCheck.Value.LexerToken.IsEndOfStream)
						return lastLineInfoCheck.Value;
				}
			}

            if (charOffset < 0 || charOffset >= _root.Length)
                throw new ArgumentOutOfRangeException("charOffset");

            LineInfo lineInfo = _root.GetItemWrapper(this, -1, charOffset, 0, 0);

            // When the offset falls inside the line's last token (normally its newline), the
            // following line is returned instead. This happens only if such a line exists.
            if (nextLineIfTokenAtOffsetIsNewline)
            {
				int lineIndex = lineInfo.LineIndex;
				Token lastToken = lineInfo.GetTokenAtIndex(lineInfo.TokenCount - 1);

				int tokenOffset = lastToken.OverallOffset;
				int tokenEnd = tokenOffset + lastToken.Length;

                if (charOffset >= tokenOffset && charOffset < tokenEnd && lineIndex < LineCount - 1)
				{
					// For a multi-character newline such as CRLF, an offset on its first character
					// stays on this line. Only offsets past the start of the token, or a
					// one-character token, move to the next line.
					if ( lastToken.Length == 1 || charOffset > tokenOffset )
						lineInfo = GetLineAtIndex(lineIndex + 1);
				}
            }

            return lineInfo;
        }

		#endregion // GetLineAtOffset

		#region GetText

		/// <summary>
		/// Retrieves a string starting at start position with a specified length.
		/// </summary>
		/// <param name="start"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public string GetText(int start, int length)
		{
			if (length < 1)
				return String.Empty;

			string result = null;

			// Ensures every character through the end of the requested range is tokenized before
			// lines are read.
			this.VerifyTokensThruCharOffset(start + length);

			StringBuilder resultBuilder = null;

			// First find the single line that the starting position is contained within
			//
			int lineIndex = this.LineIndexFromOffset(start);
			Debug.Assert(lineIndex > -1);

			LineInfo currentLine = this.GetLineAtIndex(lineIndex);
			int lineStart = currentLine.OverallOffset;
			int lineLength = currentLine.Length;
			//lineStart may be positive if there are lines ahead of the start
			if ( start < lineStart + lineLength )
			{
				// Get the first line text
				result = currentLine.GetText(true);
				
                int valueStart = start - lineStart;

                if (valueStart > 0)
                    result = result.Substring(valueStart);

                // The whole range fits in the first line, so it returns without building a string.
                if (result.Length == length)
                    return result;

                if (result.Length > length)
                    return result.Substring(0, length);
			}

			// From here result holds either the tail of the first line or null. The StringBuilder
			// treats null as an empty append.
			resultBuilder = new StringBuilder(length);
			resultBuilder.Append( result );
			int remainingLength = length;
			if ( result != null )
				remainingLength -= result.Length;

			result = String.Empty;
			//Iterate the remaining lines
			foreach ( LineInfo line in this.Lines( currentLine.LineIndex + 1 ) )
			{
				//Each line in turn will be added to the resultBuilder.
				lineLength = line.Length;

				// Whole lines are appended directly into the builder. Only the final partial line
				// is built as a separate string and trimmed.
				if ( lineLength <= remainingLength ) 
				{
					line.GetText( true, resultBuilder );
					remainingLength -= lineLength;
					if (remainingLength < 1) break;
					continue;
				}
				else
				{
					result = line.GetText(true);
					//Trim the end if needed for length
					if ( lineLength > remainingLength )
						result = result.Substring( 0, remainingLength );
					resultBuilder.Append( result );
					break;
				}

			}
			return resultBuilder.ToString();
		}

		#endregion // GetText

		#region GetTokenAtIndex

		/// <summary>
		/// Retrieves the token at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		internal LexerToken GetTokenAtIndex(int index)
        {
            // Tokenizes before the range check. Otherwise _root.TokenCount would count only lexed
            // tokens, and a valid index could be rejected.
            this.VerifyTokensThruTokenIndex(index);

            if (index < 0 || index >= _root.TokenCount)
                throw new ArgumentOutOfRangeException("index");

            return _root.GetTokenAtIndex(index);
        }

        #endregion // GetTokenAtIndex

        #region GetTokenAtOffset

        /// <summary>
        /// Retrieves the token at the specified offset.
        /// </summary>
        /// <param name="charOffset"></param>
        /// <param name="includeZeroLengthTokens"></param>
        /// <returns></returns>
        internal LexerToken GetTokenAtOffset(int charOffset, bool includeZeroLengthTokens = false)
        {
            if (charOffset < 0 || charOffset > _root.Length)
                throw new ArgumentOutOfRangeException("charOffset");

			this.VerifyTokensThruCharOffset(charOffset);

            return _root.GetTokenAtOffset(charOffset, includeZeroLengthTokens);
        }

        #endregion // GetTokenAtOffset

        #region IndentLines

        /// <summary>
        /// Indents (moves right) the whitespace on the specified lines.
        /// </summary>
        /// <param name="lineIndex"></param>
        /// <param name="lineCount"></param>
        /// <param name="tabExtent"></param>
        /// <param name="replaceTabsWithSpaces"></param>
        /// <param name="lineDeltas"></param>
        /// <returns></returns>
        internal TokenLineBufferInternal IndentLines(int lineIndex, int lineCount, int tabExtent, bool replaceTabsWithSpaces, out string[] lineDeltas)
        {
            return this.IndentOutdentLinesHelper(true, lineIndex, lineCount, tabExtent, replaceTabsWithSpaces, out lineDeltas);
        }

        #endregion // IndentLines

        #region InsertLines

        /// <summary>
        /// Inserts lines of the specified text at the puts them inbefore the specified line position.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="charPos"></param>
        /// <param name="lineIndex"></param>
		/// <param name="currentLexerState"></param>
        /// <returns></returns>
        internal TokenLineBufferInternal InsertLines(string text, int charPos, int lineIndex, LexerState currentLexerState)
        {
			// Inserting at index LineCount means appending. The lexer is then told it is at end of
			// stream so it can emit the end token.
			bool endOfStream = lineIndex == this.LineCount;

			List<ILineInfo> newLines = this.Language.CreateLines(text, ref charPos, endOfStream, charPos, ref currentLexerState);

			return this.InsertLines(lineIndex, newLines.ToArray());
		}

		/// <summary>
		/// Inserts a line at the puts them inbefore the specified line position.
		/// </summary>
		/// <param name="lineIndex"></param>
		/// <param name="newLine"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal InsertLine(int lineIndex, ILineInfo newLine)
		{
			return this.InsertLines(lineIndex, new ILineInfo[] { newLine });
		}

		/// <summary>
		/// Inserts the specified lines of tokens.
		/// </summary>
		/// <param name="lineIndex"></param>
		/// <param name="newLines"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal InsertLines(int lineIndex, ILineInfo[] newLines)
		{
			if (lineIndex < 0 || lineIndex > _root.LineCount)
				throw new ArgumentOutOfRangeException("lineIndex");

			// Every edit first finishes pending tokenization. Structural edits on a tree that
			// still holds placeholders would leave TokenizeInfo's indexes and reversed placeholder
			// list out of step.
			this.VerifyTokensThruEnd();

			int overallTokenCountDelta = 0;
			LineContainer newRoot = (LineContainer)_root.InsertItems(this, lineIndex, newLines, ref overallTokenCountDelta);

			// Rebalances only when the token change is large relative to the root's children, per
			// LOAD_FACTOR, to keep lookups shallow without rebuilding on every edit.
			if (Utilities.RequiresRebalancing(overallTokenCountDelta, newRoot.ItemCount, LOAD_FACTOR))
			{
				newRoot = newRoot.CreateRebalancedRoot(this) as LineContainer;
			}

			return this.CreateNewBuffer(newRoot);
		}

		/// <summary>
		/// Inserts tokens in the specified buffer.
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="text"></param>
		internal TokenLineBufferInternal InsertText(int offset, string text)
		{
			this.VerifyTokensThruEnd();

			Grammar grammar = _language.Grammar;
			TokenLineBufferInternal newBuffer = null;

			int totalLength = this.Length;
			int totalLines = this.LineCount;

			// If the buffer is empty then there is no line at offset...
			//
			LineInfo? lineAtOffset = totalLength == 0 ? null : (LineInfo?)this.GetLineAtOffset(offset);

			if (lineAtOffset == null)
			{
				// If lineAtOffset is null, we may have no lines at all, or we 
				// may be on the last line and are inserting past the last character.
				// in this case we just create new lines based on our input text and
				// combine it with the existing tokens.
				//
				// We avoid this scenario for contiguous single lines by checking 
				// up front to see if this is an exact match for the end of the 
				// document.
				//
				newBuffer = _language.CreateTokenLineBuffer(text);
				// The new buffer shares the predecessor's BufferId and gets version + 1, just as
				// edits made through CreateNewBuffer do.
				newBuffer.InitializePredecessor(this);
			}
			else
			{
				// We can assume totalLength has at least one line and one token,
				// because we've already handled the basic buffer cases of it being
				// zero length or the insert being at the end of the buffer...
				//
				int lineAtOffsetStart = lineAtOffset.Value.OverallOffset;
				int lineIndex = lineAtOffset.Value.LineIndex;
				string lineAtOffsetText = lineAtOffset.Value.GetText(false);
				int lineAtOffsetEnd = lineAtOffsetStart + lineAtOffsetText.Length;

				int removeLinesIndexStart = lineIndex;
				LexerState initialLexerState = null;

				// Inserting only newlines at the end of a line adds fresh lines after it without
				// re-lexing the line. The lexer state is carried from the line's last token.
				if (offset == lineAtOffsetEnd && Utilities.HasOnlyNewlines(grammar, text))
				{
					// If we are at the last line and inserting text that consists
					// only of newlines then we will simply add empty lines. We do
					// however, have to account for tokens that when combined may be
					// whitespace before we add lines. This scenario is covered in unit
					// tests and only applies when the last token of the line is Whitespace...
					//
					// Special Note: It is required that we have a LexerState of the previous
					// line, so we must use the LexerState of the last tokend processed or
					// the last lines last token.
					//
					Token? tokenCheck = lineAtOffset.Value.LastToken;
					initialLexerState = tokenCheck.HasValue ? tokenCheck.Value.LexerState : null;

					// If the token is the end-of-stream token we should not treat this as
					// "caught up" tokenization; it is dealt with later in this method,
					// which incorporates the end-of-stream check.
					if ( false == tokenCheck.HasValue || false == tokenCheck.Value.IsEndOfStream )
						return this.InsertLines(text, 0, lineIndex + 1, initialLexerState);
				}

				int tokenIndex = 0;
				Token token;
				token = lineAtOffset.Value.GetTokenAtOffset(offset - lineAtOffsetStart, true, out tokenIndex);

				StringBuilder sb = new StringBuilder(text);
				// The StringBuilder becomes the full edited line text: the line prefix, then the
				// inserted text, then the line remainder. offset is reset to the line start.
				this.ProcessLineForTextInsertion(ref offset, sb, lineAtOffset.Value);

				initialLexerState = this.GetInitialLexerState(lineAtOffset.Value);

				// Note: we use a HashSet<int> to store the line indexes of the lines removed,
				// since it provides O(1) lookup times. The CreateLines call needs to 
				// be passed a list of those line indexes, so we specify HashSet<int>...
				HashSet<int> linesRemoved = new HashSet<int>();
				linesRemoved.Add(lineIndex);

				LineInfo tmpLineAtOffset = lineAtOffset.Value;
				// Prepends previous lines until one holds a significant token before the edit
				// point. This gives the re-lex enough context, and linesRemoved grows to match.
				VerifyForAdjacentSignificantToken(this, ref tmpLineAtOffset, ref offset, ref initialLexerState, tokenIndex, sb, linesRemoved);
				removeLinesIndexStart = tmpLineAtOffset.LineIndex;

				// Get the next lines...
				//
				tmpLineAtOffset = lineAtOffset.Value;
				// The same check running forward appends following lines, so tokens that may merge
				// across the edit are re-lexed together.
				VerifyNextLinesForAdjacentSignificantToken(this, ref tmpLineAtOffset, token.OverallOffset, sb, linesRemoved);

				bool endOfStream = tmpLineAtOffset.LineIndex == (this.LineCount - 1);
				newBuffer = CreateLines(_language, ref initialLexerState, sb.ToString(), linesRemoved, removeLinesIndexStart, endOfStream);
				return newBuffer;
			}

			return newBuffer;
		}

		#endregion // InsertLines

		#region LineIndexFromOffset

		/// <summary>
		/// Retrieves the line index at the specified offset.
		/// </summary>
		/// <param name="offset"></param>
		/// <returns></returns>
		public int LineIndexFromOffset(int offset)
		{
			if (offset < 0 || offset > this.Length)
				throw new ArgumentOutOfRangeException("offset");

			return this.GetLineAtOffset(offset).LineIndex;
		}

		#endregion // LineIndexFromOffset

		#region Lines (public)

		/// <summary>
		/// Returns an enumerable collection of <see cref="LineInfo"/> objects whose position in the buffer is greater
		/// than or equal to the line at the specified position.
		/// </summary>
		/// <param name="startLineIndex">Position at which the first item of the enumerable collection will be the line at that position.</param>
		/// <param name="enumerateBackwards">When true, provides line info objects to the preceding position in the document.</param>
		/// <returns>An enumerable collection of <see cref="LineInfo"/> objects.</returns>
		public IEnumerable<LineInfo> Lines(int startLineIndex = 0, bool enumerateBackwards = false)
        {
			this.VerifyTokensThruLineIndex( startLineIndex );

            return _root.GetItemEnumerable(this, startLineIndex, enumerateBackwards);
        }

        #endregion // Lines (public)

        #region OutdentLines

        /// <summary>
        /// Contracts (moves left) whitespace on the specified lines.
        /// </summary>
        /// <param name="lineIndex"></param>
        /// <param name="lineCount"></param>
        /// <param name="tabExtent"></param>
        /// <param name="replaceTabsWithSpaces"></param>
        /// <param name="lineDeltas"></param>
        /// <returns></returns>
        internal TokenLineBufferInternal OutdentLines(int lineIndex, int lineCount, int tabExtent, bool replaceTabsWithSpaces, out string[] lineDeltas)
        {
            return this.IndentOutdentLinesHelper(false, lineIndex, lineCount, tabExtent, replaceTabsWithSpaces, out lineDeltas);
        }

        #endregion // OutdentLines

		#region RemoveLines

		/// <summary>
		/// Removes the specified set of lines starting at the specified position.
		/// </summary>
		/// <param name="lineIndex"></param>
		/// <param name="linesToRemove"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal RemoveLines(int lineIndex, int linesToRemove)
        {
            if (lineIndex < 0)
                throw new ArgumentOutOfRangeException("lineIndex");

            if (linesToRemove < 0 || lineIndex + linesToRemove > _root.LineCount)
                throw new ArgumentOutOfRangeException("linesToRemove");

            this.VerifyTokensThruEnd();

            LineContainer newRoot = (LineContainer)_root.RemoveItems(this, null, 0, lineIndex, linesToRemove);

            return this.CreateNewBuffer(newRoot);
        }

        #endregion // RemoveLines

		#region RemoveText

		/// <summary>
		/// Removes text at the specified offset for the specified length.
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal RemoveText(int offset, int length)
		{
			this.VerifyTokensThruEnd();

			Grammar grammar = _language.Grammar;

			TokenLineBufferInternal newBuffer = null;

			int totalLength = this.Length;
			LanguageBase currentLanguage = this.Language;

			LineInfo firstLineOfChange = this.GetLineAtOffset(offset);
			// length - 1 addresses the last removed character. Passing true moves to the next line
			// when that character is inside a newline token, so the joined line is included.
			LineInfo lastLineOfChange = this.GetLineAtOffset(offset + (length - 1), true);

			newBuffer = this.ProcessLineForTextDeletion(offset, length, firstLineOfChange, lastLineOfChange);

			return newBuffer;
		}

		#endregion // RemoveText

        #region ReplaceLine

        /// <summary>
        /// Replaces the line at the specified position with the new one.
        /// </summary>
        /// <param name="lineIndex"></param>
        /// <param name="newLine"></param>
        /// <returns></returns>
        internal TokenLineBufferInternal ReplaceLine(int lineIndex, LineInfoInternal newLine)
        {
            if (lineIndex < 0 || lineIndex >= _root.LineCount)
                throw new ArgumentOutOfRangeException("lineIndex");

            this.VerifyTokensThruEnd();

            LineContainer newRoot = (LineContainer)_root.ReplaceItem(this, lineIndex, newLine);

            return this.CreateNewBuffer(newRoot);
        }

        #endregion // ReplaceLine

        #region TokenizeNextLines

		/// <summary>
		/// Tokenize the specified number of additional lines.
		/// </summary>
		/// <param name="linesToTokenize"></param>
		internal void TokenizeNextLines(int linesToTokenize = MAX_LINES_TO_TOKENIZE_SUBSEQUENT)
		{
			if (_pendingTokenizeInfo == null)
				return;

			lock (_bufferId)
			{
				// Recheck after locking...
				//
				if (_pendingTokenizeInfo == null)
					return;

				Lexer lexer = this.Language.Lexer;
				LexerInfo info = _pendingTokenizeInfo._lexerInfo;

				// InitializeMaxLines caps how many lines this lexer call produces. This is what
				// keeps each incremental step bounded.
				info.InitializeMaxLines(linesToTokenize);

				if (lexer != null)
				{
					lexer.Tokenize(info);

					List<ILineInfo> lines = info.CreatedLines;
					int linesCreated = lines.Count;
					int linePlaceHolderIndex;

					for (linePlaceHolderIndex = 0; linePlaceHolderIndex < linesCreated; linePlaceHolderIndex++)
					{
						// Iterate the newly created lines, and map them to the 
						// place holders. When we are done, clear out the created 
						// lines from the LexerInfo.
						//
						_pendingTokenizeInfo._linePlaceHolders[_pendingTokenizeInfo._linePlaceHolders.Count - 1 - linePlaceHolderIndex]._lineInfo = lines[linePlaceHolderIndex] as LineInfoInternal;
					}

					info.CreatedLines.Clear();

					// Recomputes cached token counts in the containers only for the range just
					// filled in. The range runs from _linesAlreadyTokenized + 1 through
					// _linesAlreadyTokenized + linesCreated.
					_root.FinalizeItems(this._pendingTokenizeInfo._linesAlreadyTokenized + 1, this._pendingTokenizeInfo._linesAlreadyTokenized + linesCreated);

					// Once every placeholder is filled, clearing the pending info marks
					// tokenization as complete, and every Verify* method becomes a no-op.
					if (_pendingTokenizeInfo._linePlaceHolders.Count == linesCreated)
					{
						_pendingTokenizeInfo = null;
					}
					else
					{
						// Drops the placeholders just filled from the tail, so the next batch
						// again starts at the end of the list.
						_pendingTokenizeInfo._linePlaceHolders.RemoveRange(_pendingTokenizeInfo._linePlaceHolders.Count - linesCreated, linesCreated);

						_pendingTokenizeInfo._linesAlreadyTokenized += linesCreated;

						_pendingTokenizeInfo._tokenCount = _root.TokenCount;
					}
				}

			}
		}

		#endregion // TokenizeNextLines

		#region Tokens

		/// <summary>
		/// Returns an enumerable collection of <see cref="Token"/> objects whose 
		/// position in the buffer overlaps the specified <see cref="TextSpan"/>.
		/// </summary>
		/// <param name="span">A <see cref="TextSpan"/> to specify the offset and length of tokens to  start with in the enumerable collection.</param>
		/// <param name="filter">Conditional method to process whether a token is provided for enumeration.</param>
		/// <param name="enumerateBackwards">When true, provides tokens preceding the specified span in the document.</param>
		/// <returns>An enumerable collection of <see cref="Token"/> objects.</returns>
		public IEnumerable<Token> Tokens(TextSpan span, Func<Token,bool> filter = null, bool enumerateBackwards = false)
        {
			this.VerifyTokensThruCharOffset(span.End);

			return _root.GetTokenEnumerable(this, span, filter, enumerateBackwards);
        }

		/// <summary>
		/// Returns an enumerable collection of <see cref="Token"/> objects whose position 
		/// in the buffer is greater than or equal to the specified starting token position.
		/// </summary>
		/// <param name="startOffset">Position at which the first item of the enumerable collection will be the token at that position.</param>
		/// <param name="filter">Conditional method to process whether a token is provided for enumeration.</param>
		/// <param name="enumerateBackwards">When true, provides tokens preceding the specified span in the document.</param>
		/// <returns>An enumerable collection of <see cref="Token"/> objects.</returns>
		public IEnumerable<Token> Tokens(int startOffset = 0, Func<Token, bool> filter = null, bool enumerateBackwards = false)
        {
			TextSpan span;
			
			if (enumerateBackwards)
				span = new TextSpan(0, startOffset);
			else
				span = new TextSpan(startOffset, Math.Max(_root.Length - startOffset, 0));

			this.VerifyTokensThruCharOffset(span.End);

            return _root.GetTokenEnumerable(this, span, filter, enumerateBackwards);

        }

        #endregion // Tokens

		#region UndoRedoIndentLines

		/// <summary>
		/// Undoes/redoes the indent the lines operation based on the values passed in.
		/// </summary>
		/// <param name="isUndoOperation"></param>
		/// <param name="lineIndex"></param>
		/// <param name="lineCount"></param>
		/// <param name="lineDeltas"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal UndoRedoIndentLines(bool isUndoOperation, int lineIndex, int lineCount, string[] lineDeltas)
		{
			return this.UndoRedoIndentOutdentLinesHelper(isUndoOperation, true, lineIndex, lineCount, lineDeltas);
		}

		#endregion // UndoRedoIndentLines

		#region UndoRedoOutdentLines

		/// <summary>
		/// Undoes/redoes the outdent the lines operation based on the values passed in.
		/// </summary>
		/// <param name="isUndoOperation"></param>
		/// <param name="lineIndex"></param>
		/// <param name="lineCount"></param>
		/// <param name="lineDeltas"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal UndoRedoOutdentLines(bool isUndoOperation, int lineIndex, int lineCount, string[] lineDeltas)
		{
			return this.UndoRedoIndentOutdentLinesHelper(isUndoOperation, false, lineIndex, lineCount, lineDeltas);
		}

		#endregion // UndoRedoOutdentLines

		#endregion // Methods

		#region Private Methods

		#region CalcNumberOfLinesToRemove

		private HashSet<int> CalcNumberOfLinesToRemove(LineInfo firstLineOfChange, LineInfo lastLineOfChange)
		{
			HashSet<int> linesRemoved = new HashSet<int>();
			for (int removedIndex = firstLineOfChange.LineIndex; removedIndex <= lastLineOfChange.LineIndex; removedIndex++)
			{
				linesRemoved.Add(removedIndex);
			}
			return linesRemoved;
		}

		#endregion // CalcNumberOfLinesToRemove

		#region CreateLines

		private TokenLineBufferInternal CreateLines(LanguageBase language, ref LexerState lexerState, string text, HashSet<int> linesRemoved, int insertAt, bool endOfStream)
        {
            // Now we need to resolve the callout problems. Change may
            // affect state for the whole document here (if removing term
            // entering state or removing elements inside callout blocks
            // like comments or strings). Incremental lexer works later.
            //

            List<ILineInfo> newLines = null;

            int currentInsert = insertAt;
            int currentPos = insertAt;

            LexerState lastLexerState = lexerState;

            while (!string.IsNullOrEmpty(text))
            {
                int charPos = 0;
                List<ILineInfo> newTextLines = language.CreateLines(text, ref charPos, endOfStream, 0, ref lexerState);

                // Reference comparison: a changed state means the edit opened or closed a
                // construct such as a comment or string. Later lines must then be re-lexed too.
                bool lexerStateChanged = lexerState != lastLexerState;

                if (newLines == null)
                    newLines = new List<ILineInfo>();

                newLines.AddRange(newTextLines);

                if (endOfStream)
                    break;

                if (lexerState != null && lexerState.ExitOnNewLine)
                {
                    // some terms are closed by a new-line like char escape
                    // which terminates after the first character has been 
                    // processed
                    //
                    if (lexerStateChanged == false && newTextLines.Count == 1 && linesRemoved.Count == 1)
                        break;

                    currentInsert += newTextLines.Count <= 1 ? 1 : newTextLines.Count - 1;
                }
                else
                {
                    // FIXED PROBLEM with List Context where the insertion would result
                    // in the previous token being appended to the new tokens inserted.
                    // Using tail token may be inacurate here since newTextLines also
                    // containt some closing callout. On the other hand such closing
                    // callout could also stand on it's one in previous lines. We need
                    // first line's state.

                    // Note: linesRemoved count seems excessive here if just one
                    // line is updated with new content without terminators involved.
                    // keeping these lines does not seem to do any harm (yet).
                    //
                    currentInsert = insertAt + linesRemoved.Count;
					LineInfo? nextLine = currentInsert < this.LineCount ? this.GetLineAtIndex(currentInsert) : (LineInfo?)null;
					var firstToken = nextLine == null ? null : nextLine.Value.FirstToken;
					LexerState firstTokenLexerState = firstToken == null ? null : firstToken.Value.LexerState;

					// Neither the new text nor the next untouched line is inside a lexer state, so
					// no re-lexing beyond the edited lines is needed.
					if (firstTokenLexerState == null && lexerState == null)
                        break;

                    lastLexerState = firstTokenLexerState;

                }

				// Designed to allow this method to run again in the event that no
				// LexerState was found and the EOF was not reached in the first run...
				//
				this.VerifyLexerStateForTextInsertion(lexerState, lastLexerState, currentInsert, linesRemoved, out text, out endOfStream);
			}

			TokenLineBufferInternal newBuffer = this;

            // Removal happens on this buffer first and insertion on the result, so insertAt still
            // refers to the same position: the lines after it have shifted up.
            if (linesRemoved.Count > 0)
                newBuffer = this.RemoveLines(currentPos, linesRemoved.Count);

            if (newLines == null)
            {
                // When the edit left no text at the end of the document, one empty line keeps the
                // buffer with at least one line holding the end-of-stream token.
                if (endOfStream)
                {
					LineInfoInternal blankLine = LineInfoInternal.CreateEmptyLine(language);
                    newLines = new List<ILineInfo>( 1 );
                    newLines.Add(blankLine);
                }
                else
                {
                    return newBuffer;
                }
            }

            return newBuffer.InsertLines(insertAt, newLines.ToArray());
		}

		#endregion // CreateLines

		#region CreateNewBuffer

		/// <summary>
		/// Factory method for creating a new TokenLineBufferInternal object based on 
		/// this one.
		/// </summary>
		/// <param name="newRoot"></param>
		private TokenLineBufferInternal CreateNewBuffer(LineContainer newRoot)
		{
			return new TokenLineBufferInternal(newRoot, _language, this);
		}

		#endregion // CreateNewBuffer

		#region GetLastTokenOnPreviousLine

		internal LexerToken? GetLastTokenOnPreviousLine(LineInfo line)
        {
            int lineIndex = line.LineIndex;

            // This happens when we are asked for token prior to position zero...
            //
            if (lineIndex == 0)
                return null;

            LineInfo tmpLine = this.GetLineAtIndex(lineIndex - 1);
			var token = tmpLine.GetTokenAtIndex(tmpLine.TokenCount - 1);

			return token.LexerToken;
        }

        #endregion // GetLastTokenOnPreviousLine

        #region GetFirstTokenOnNextLine

        internal LexerToken? GetFirstTokenOnNextLine(LineInfo line)
        {
            int lineIndex = line.LineIndex;

            if (lineIndex == this.LineCount - 1)
                return null;

            LineInfo tmpLine = this.GetLineAtIndex(lineIndex + 1);
			var token = tmpLine.GetTokenAtIndex(0);

			return token.LexerToken;

        }

        #endregion // GetFirstTokenOnNextLine

        #region GetOpenLexerState

        private LexerState GetOpenLexerState(LineInfo line)
        {
			Token? firstTokenCheck = line.FirstToken;

			if (firstTokenCheck == null)
				return null;

			Token firstToken = firstTokenCheck.Value;
			var firstTokenLexerState = firstToken.LexerState;

			if (firstTokenLexerState == null)
				return null;

			TerminalSymbol terminal = firstTokenCheck.Value.TerminalSymbol;

			// Fast track the case where the token at the beginning of the line
			// is the enter term. We don't need to bring other tokens into this logic.
			if (terminal == firstTokenLexerState.EnterSymbol)
				return null;

			return firstTokenLexerState;
        }

        private LexerState GetOpenLexerState(List<LexerToken> tokens)
        {
            var grammar = _language.Grammar;
            var terminals = grammar.TerminalSymbols;
            var lexerStates = grammar.LexerStates;

            LexerState lastState = null;

            foreach (LexerToken sym in tokens)
            {
                if (sym.LexerStateId >= 1)
                {
                    var terminal = terminals[sym.TerminalSymbolId];
                    var state = lexerStates[sym.LexerStateId];

                    if (lastState == null )
                    {
						if (terminal == state.EnterSymbol)
                        {
                            lastState = state;
                            continue;
                        }
                    }
                    else
                    {
						if (terminal == state.ExitSymbol || (terminal.IsNewLine && state.ExitOnNewLine))
                        {
                            lastState = null;
                            continue;
                        }
                    }
                }
            }

            return null;
        }

        #endregion // GetOpenLexerState

		#region GetTokenBeforeEditPoint

		private Token? GetTokenBeforeEditPoint(LineInfo line, int editPoint)
		{
			// Nothing precedes offset zero.
			if (editPoint == 0)
				return null;

			// Looks at the character just before the edit point rather than at it.
			editPoint--;

			int lineIndex = line.LineIndex;
			while (lineIndex >= 0)
            {
				int overallOffset = line.OverallOffset;

				if (editPoint < overallOffset)
				{
					lineIndex--;

					if (lineIndex < 0)
						break;

					line = this.GetLineAtIndex(lineIndex);
				}
				else
				{
					int tokenIndex = 0;
					Token token = line.GetTokenAtOffset(editPoint - overallOffset, true, out tokenIndex);

					// Adjust starting position to include zero length tokens,
					// where start position is the end of the token...
					//
					for (int i = tokenIndex; i >= 0; i++)
					{
						token = line.GetTokenAtIndex(i);
                        if (editPoint >= token.OverallOffset)
                            return token;
                    }

					if (lineIndex == 0)
						break;
					
					lineIndex--;

					line = this.GetLineAtIndex(lineIndex);
				}
            }
            
			return null;
        }

		#endregion // GetTokenBeforeEditPoint

        #region IndentOutdentLinesHelper

        private TokenLineBufferInternal IndentOutdentLinesHelper(bool isIndentOperation, int lineIndex, int lineCount, int tabExtent, bool replaceTabsWithSpaces, out string[] lineDeltas)
        {
            if (lineIndex < 0 || lineIndex >= _root.LineCount)
                throw new ArgumentOutOfRangeException("lineIndex");

            if (lineCount < 1 || (lineIndex + lineCount) > _root.LineCount)
                throw new ArgumentOutOfRangeException("lineCount");
            
            if (tabExtent < 0)
                throw new ArgumentOutOfRangeException("tabExtent");

            TokenLineBufferInternal newBuffer = this;
            
            lineDeltas = new string[lineCount];
            // A zero tab extent makes no change. lineDeltas is still allocated with empty entries
            // so callers can store it for undo.
            if (tabExtent == 0)
                return newBuffer;

            this.VerifyTokensThruEnd();

            ILineInfo[] newLines = new ILineInfo[lineCount];

            string tabString = null;
            string spaceString = new string(' ', tabExtent);

            if (isIndentOperation)
            {
                if (replaceTabsWithSpaces)
                    tabString = spaceString;
                else
                    tabString = TAB_AS_STRING;
            }

            bool lineModified = false;
            int lineIndexDelta = 0;

            List<LexerToken> newTokens = new List<LexerToken>(50);

            foreach (var lineInfo in this.Lines(lineIndex))
            {
                int tokenCount = lineInfo.TokenCount;
				Token token = lineInfo.GetTokenAtIndex(0);
				LexerToken lexerToken = token.LexerToken;
                LanguageBase language = lexerToken.Language;


                int index = 0;
                bool tokenModified = false;

                if (lexerToken.TerminalSymbol.IsWhitespace)
                {
                    index = 1;
                    tokenModified = true;

                    string whitespaceText = lexerToken.Text;

                    if (isIndentOperation)
                    {
                        if (replaceTabsWithSpaces == false)
                        {
                            lineDeltas[lineIndexDelta] = TAB_AS_STRING;
                            whitespaceText = whitespaceText + TAB_AS_STRING;
                        }
                        else
                        {
                            // Pads spaces to the next tab stop instead of a full tabExtent. For
                            // example, indent 6 with tabExtent 4 gives 6 % 4 = 2, so 2 spaces are
                            // inserted to reach column 8.
                            int currentIndentInSpaces = whitespaceText.CalculateIndentColumn(tabExtent);
                            int spaceCount = currentIndentInSpaces % tabExtent;
                            string spacesToInsert;

                            if (spaceCount == 0)
                                spacesToInsert = tabString;
                            else
                                spacesToInsert = new string(' ', tabExtent - spaceCount);

                            whitespaceText = whitespaceText + spacesToInsert;
                            lineDeltas[lineIndexDelta] = spacesToInsert;
                        }
                    }
                    // outdenting
                    else
                    {
                        // optimized fast path for -1 instance if tabs are being
                        // used where we dont want to have to iterate * tabExtent *
                        // which would be excessive for long lines
                        if (whitespaceText[whitespaceText.Length - 1] == '\t')
                        {
                            lineDeltas[lineIndexDelta] = TAB_AS_STRING;

                            if (whitespaceText.Length == 1)
                            {
                                whitespaceText = null;
                            }
                            else
                            {
                                whitespaceText = whitespaceText.Substring(0, whitespaceText.Length - 1);
                            }
                        }
                        else
                        {
                            int charsRemoved = 0;
                            // Removes up to tabExtent trailing spaces, stopping at a tab. For
                            // example, "\t   " with tabExtent 4 removes 3 spaces and leaves "\t".
                            for (int i = whitespaceText.Length - 1; i >= 0; i--)
                            {
                                if (whitespaceText[i] == '\t')
                                    break;

                                charsRemoved++;
                                if (charsRemoved == tabExtent)
                                    break;
                            }

                            if (charsRemoved == whitespaceText.Length)
                            {
                                lineDeltas[lineIndexDelta] = whitespaceText;
                                whitespaceText = null;
                            }
                            else
                            {
                                lineDeltas[lineIndexDelta] = whitespaceText.Substring(whitespaceText.Length - charsRemoved);
                                whitespaceText = whitespaceText.Substring(0, whitespaceText.Length - charsRemoved);
                            }
                        }
                    }

                    // A whitespace token emptied by outdent is dropped rather than kept as a
                    // zero-length token.
                    if ( false == string.IsNullOrEmpty(whitespaceText) )
                        newTokens.Add(LexerToken.CreateToken(whitespaceText, lexerToken.TerminalSymbol, language, lexerToken.LexerState));
                }
                else if (isIndentOperation && lexerToken.TerminalSymbol.IsNewLine == false)
                {
                    tokenModified = true;

                    newTokens.Add(LexerToken.CreateToken(tabString, language.Grammar.WhitespaceSymbol, language, lexerToken.LexerState));
                    lineDeltas[lineIndexDelta] = tabString;
                }

                if (tokenModified)
                {
                    lineModified = true;
                    for (int i = index; i < tokenCount; i++)
                    {
                        newTokens.Add(lineInfo.GetTokenAtIndex(i).LexerToken);
                    }
                    // Each recorded delta is the exact text added or removed on that line.
                    // UndoRedoIndentOutdentLinesHelper relies on this to reverse the edit.
                    newLines[lineIndexDelta] = LineInfoInternal.Create(newTokens);
                }
                else
                {
                    newLines[lineIndexDelta] = lineInfo.LineInfoInternal;
                }

                lineIndexDelta++;
                if (lineIndexDelta >= lineCount)
                    break;

                newTokens.Clear();
            }

            // If there are no changes then just return this
            // TokenLineBuffer
            //
            if (lineModified == false)
                return newBuffer;

            int overallTokenCountDelta = 0;
            LineContainer newRoot = (LineContainer)_root.ReplaceItemBlock(this, lineIndex, newLines, ref overallTokenCountDelta);

            return this.CreateNewBuffer(newRoot);
        }

        #endregion // IndentOutdentLinesHelper

        #region InitializePredecessor

        private void InitializePredecessor(TokenLineBufferInternal predecessor)
        {
			// The bufferId is shared between this instance and it's predecessors, so you can
			// figure out if tokenization is incomplete for any of them...
			//
			_bufferId = predecessor._bufferId;

			_version = predecessor._version + 1;
        }

        #endregion // InitializePredecessor

		#region ProcessLineForTextDeletion

		private TokenLineBufferInternal ProcessLineForTextDeletion(int offset, int length, LineInfo firstLineOfChange, LineInfo lastLineOfChange)
		{
			int editEnd = offset + length - 1;


			HashSet<int> linesRemoved = this.CalcNumberOfLinesToRemove(firstLineOfChange, lastLineOfChange);

			StringBuilder sb = new StringBuilder();
			NormalizeFirstLineEdit(this, firstLineOfChange, ref offset, length, sb, linesRemoved);

			if (linesRemoved.Count > 1)
			{
				AppendRemainderOfLastLine(this, lastLineOfChange, editEnd, sb, linesRemoved);
			}

			// Judged from the last changed line, since lines after it are not rebuilt.
			bool endOfStream = lastLineOfChange.LineIndex == (this.LineCount - 1);

			LexerState initialLexerState = this.GetInitialLexerState(firstLineOfChange);

			int tokenIndex = 0;
			firstLineOfChange.GetTokenAtOffset(offset - firstLineOfChange.OverallOffset, true, out tokenIndex);

			VerifyForAdjacentSignificantToken(this, ref firstLineOfChange, ref offset, ref initialLexerState, tokenIndex, sb, linesRemoved);

			return this.CreateLines(Language, ref initialLexerState, sb.ToString(), linesRemoved, firstLineOfChange.LineIndex, endOfStream);
		}

		#endregion // ProcessLineForTextDeletion

		#region ProcessLineForTextInsertion

		private void ProcessLineForTextInsertion(ref int offset, StringBuilder sb, LineInfo lineContainingChange)
        {
            LexerToken token = LexerToken.Empty;

            lineContainingChange.GetLexerTokens();

            int lineInfoStartOffset = lineContainingChange.OverallOffset;


			// Note: we use a HashSet<int> to store the line indexes of the lines removed,
			// since it provides O(1) lookup times. The CreateLines call needs to 
			// be passed a list of those line indexes, so we specify HashSet<int>...
			HashSet<int> linesRemoved = new HashSet<int>();
			linesRemoved.Add(lineContainingChange.LineIndex);

			NormalizeFirstLineEdit(this, lineContainingChange, ref offset, 0, sb, linesRemoved);
        }

        #endregion // ProcessLineForTextInsertion

        #region NormalizeFirstLineEdit

        /// <summary>
        /// Text stored in the line that contains the offset will always be appended
        /// to the end of StringBuilder. Removal/Insertion adjustement is also done here.
		/// The index of the processed line is added to the linesRemoved HashSet.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="line"></param>
        /// <param name="offset"></param>
        /// <param name="removalLength"></param>
        /// <param name="sb"></param>
		/// <param name="linesRemoved"></param>
        private static void NormalizeFirstLineEdit(TokenLineBufferInternal buffer, LineInfo line, ref int offset, int removalLength, StringBuilder sb, HashSet<int> linesRemoved)
        {
			bool isRemove = removalLength > 0;

			// Insertion edits will have a zero value for removalLength. The
			// removalLength value is checked to indicate whether text of the line
			// is skipped after the edit position, or the rest of the line is just
			// added to the StringBuilder...
			//
			string lineText = line.GetText(true);
            int lineTextLength = lineText.Length;
            int positionInLine = offset - line.OverallOffset;

            // Inserted at position 0 so any text already in the builder (the inserted text) ends
            // up between the line prefix and its remainder.
            sb.Insert(0, lineText.Substring(0, positionInLine));

			if ( isRemove )
			{
				int trailingChars = lineTextLength - positionInLine - removalLength;
				if (trailingChars > 0)
					sb.Append(lineText.Substring(positionInLine + removalLength, trailingChars));
			}
			else
			{
				if (positionInLine < lineTextLength)
					sb.Append(lineText.Substring(positionInLine));
			}

			// Track the line indexes that we have manipulated...
			if (linesRemoved != null)
				linesRemoved.Add(line.LineIndex);

			// note: by default we expect the text of our line to appear exactly the sample
			// in the StringBuilder, however you might startup a new lexer, or some other input
			// starting in the middle of a line...
			offset = line.OverallOffset;
		}

		#endregion // NormalizeFirstLineEdit

		#region AppendRemainderOfLastLine

		private static void AppendRemainderOfLastLine(TokenLineBufferInternal buffer, LineInfo line, int editEnd, StringBuilder sb, HashSet<int> linesRemoved)
		{
			int lineInfoStartOffset = line.OverallOffset;

			// We start processing a LineInfo that might be
			// an instance of a multi-line information (because 
			// of comments and strings).
			//
			string lineText = line.GetText(true);
			// The inclusive end offset, matching editEnd, which is also inclusive.
			int lineInfoEndOffset = lineInfoStartOffset + lineText.Length - 1;

			// Append the rest of the text in the line...
			int adjacentTextLength = lineInfoEndOffset - editEnd;

			if (adjacentTextLength <= 0)
				return;

			int startPosition = editEnd - lineInfoStartOffset + 1;
			if (startPosition >= 0)
			{
				string adjacentLineText = lineText.Substring(startPosition, adjacentTextLength);

				sb.Append(adjacentLineText);
			}
		}

		#endregion // AppendRemainderOfLastLine

		#region VerifyForAdjacentSignificantToken

		private static void VerifyForAdjacentSignificantToken(TokenLineBufferInternal buffer, ref LineInfo line, ref int offset, ref LexerState lexerState, int? tokenOffset, StringBuilder sb, HashSet<int> linesRemoved)
        {
			// The line offset within the document
			int lineIndex = line.LineIndex;

			if (lineIndex == 0)
				return;

			// The start index of a line within the document
			int lineStartOffset = line.OverallOffset;

			// End index of a tokens
			int tokenEndOffset = line.TokenCount - 1;

			if (tokenOffset != null)
			{
				int tokenIndex = 0;
				line.GetTokenAtOffset(offset - lineStartOffset, true, out tokenIndex);

				// Back off to allow for the "Indexer" style tokens
				// that return 0 length tokens at the beginning so the "index"
				// is a position marker and not an Object reference...
				//
				tokenEndOffset = tokenIndex - 1;
			}

			LexerState foundLexerState = null;
			if (line.HasSignificantTokens(out foundLexerState, 0, tokenEndOffset))
			{
				lexerState = foundLexerState;
				return;
			}

			lineIndex--;
			if (lineIndex < 0)
				return;

			line = buffer.GetLineAtIndex(lineIndex);
			string lineText = line.GetText(true);

			// Add the text to the beginning...
			//
			sb.Insert(0, lineText);

			// Reset the offset..
			//
			offset = line.OverallOffset;

			// Track the line indexes that we have manipulated...
			//
			if (linesRemoved != null)
				linesRemoved.Add(line.LineIndex);

			// Recursion moves up one line at a time until a significant token is found or line 0
			// is reached.
			VerifyForAdjacentSignificantToken(buffer, ref line, ref offset, ref lexerState, null, sb, linesRemoved);
		}

		#endregion // VerifyForAdjacentSignificantToken

		#region VerifyNextLinesForAdjacentSignificantToken

		private static void VerifyNextLinesForAdjacentSignificantToken(TokenLineBufferInternal buffer, ref LineInfo line, int? tokenOffset, StringBuilder sb, HashSet<int> linesRemoved)
        {
			// The line offset within the document
			int lineIndex = line.LineIndex;

			// Shouldn't happen, but just in case ;)
			//
			if (lineIndex == 0)
				return;

			// Start index of a token
			int tokenStartOffset = 0;

			if (tokenOffset != null)
			{
				// The start index of a line within the document
				int lineStartOffset = line.OverallOffset;

				int tokenIndex = 0;
				line.GetTokenAtOffset( tokenOffset.Value - lineStartOffset, true, out tokenIndex );

				// Advance to allow for the "Indexer" style tokens
				// that return 0 length tokens at the end so the "index"
				// is a position marker and not an Object reference...
				//
				// Note: 0 length tokens might never match start or end offsets
				// but this may be a limitation of the theory behind tokenization
				// and significant token checks.
				//
				tokenStartOffset = tokenIndex + 1;
			}

			LexerState foundLexerState = null;
			if (line.HasSignificantTokens(out foundLexerState, tokenStartOffset, null))
				return;

			lineIndex++;
			if (lineIndex >= buffer.LineCount)
				return;

			line = buffer.GetLineAtIndex(lineIndex);
			string lineText = line.GetText(true);

			// Add the text to the end...
			//
			sb.Append(lineText);

			// Track the line indexes that we have manipulated...
			//
			if (linesRemoved != null)
				linesRemoved.Add(line.LineIndex);

			VerifyNextLinesForAdjacentSignificantToken(buffer, ref line, null, sb, linesRemoved);
		}

		#endregion // VerifyNextLinesForAdjacentSignificantToken

		#region UndoRedoIndentOutdentLinesHelper

		/// <summary>
		/// Undoes/redoes the indent the lines or outdent lines operation based on the values passed in.
		/// </summary>
		/// <param name="isUndoOperation"></param>
		/// <param name="isIndentOperation"></param>
		/// <param name="lineIndex"></param>
		/// <param name="lineCount"></param>
		/// <param name="lineDeltas"></param>
		/// <returns></returns>
		internal TokenLineBufferInternal UndoRedoIndentOutdentLinesHelper(bool isUndoOperation, bool isIndentOperation, int lineIndex, int lineCount, string[] lineDeltas)
		{
			if (lineIndex < 0 || lineIndex >= _root.LineCount)
				throw new ArgumentOutOfRangeException("lineIndex");

			if (lineCount < 1 || (lineIndex + lineCount) > _root.LineCount)
				throw new ArgumentOutOfRangeException("lineCount");

			if (lineDeltas == null)
				throw new ArgumentNullException("lineDeltas");

			if (lineDeltas.Length != lineCount)
				throw new ArgumentOutOfRangeException("lineDeltas");

			this.VerifyTokensThruEnd();

			ILineInfo[] newLines = new ILineInfo[lineCount];

			bool lineModified = false;

			int lineIndexDelta = 0;
			// Redo of an indent and undo of an outdent both add the recorded text back. The other
			// two cases strip it from the leading whitespace.
			bool undoDeltasForIndenting = (isIndentOperation && !isUndoOperation) || (!isIndentOperation && isUndoOperation);

			List<LexerToken> newTokens = new List<LexerToken>(50);

			foreach (var lineInfo in this.Lines(lineIndex))
			{
				int tokenCount = lineInfo.TokenCount;

				bool tokenModified = false;
				int index = 0;

				string lineDelta = lineDeltas[lineIndexDelta];

				if (string.IsNullOrEmpty( lineDelta) == false)
				{
					Token firstToken = lineInfo.GetTokenAtIndex( 0 );
					LexerToken lexerToken = firstToken.LexerToken;
					LanguageBase language = lexerToken.Language;

					if (lexerToken.TerminalSymbol.IsWhitespace)
					{
						index = 1;
						tokenModified = true;

						string whitespaceText = lexerToken.Text;

						if (undoDeltasForIndenting)
						{
							whitespaceText += lineDelta;
						}
						else
						{
							// The delta is removed by length only, assuming the leading whitespace
							// still ends with the text recorded for it.
							if (lineDelta.Length >= whitespaceText.Length)
								whitespaceText = null;
							else
								whitespaceText = whitespaceText.Substring(0, whitespaceText.Length - lineDelta.Length);
						}

						if (false == string.IsNullOrEmpty(whitespaceText))
							newTokens.Add(LexerToken.CreateToken(whitespaceText, lexerToken.TerminalSymbol, language, lexerToken.LexerState));
					}
					else if (undoDeltasForIndenting)
					{
						tokenModified = true;

						newTokens.Add(LexerToken.CreateToken(lineDelta, language.Grammar.WhitespaceSymbol, language, lexerToken.LexerState));
					}
				}

				if (tokenModified)
				{
					lineModified = true;
					for (int i = index; i < tokenCount; i++)
					{
						newTokens.Add(lineInfo.GetTokenAtIndex(i).LexerToken);
					}
					newLines[lineIndexDelta] = LineInfoInternal.Create(newTokens);
				}
				else
				{
					newLines[lineIndexDelta] = lineInfo.LineInfoInternal;
				}

				lineIndexDelta++;
				if (lineIndexDelta >= lineCount)
					break;

				newTokens.Clear();
			}

			// If there are no changes then just return this
			// TokenLineBuffer
			//
			if (!lineModified)
				return this;

			int overallTokenCountDelta = 0;
			LineContainer newRoot = (LineContainer)_root.ReplaceItemBlock(this, lineIndex, newLines, ref overallTokenCountDelta);

			return this.CreateNewBuffer(newRoot);
		}

		#endregion // UndoRedoIndentOutdentLinesHelper


		#region GetInitialLexerState

		private LexerState GetInitialLexerState( LineInfo firstLineOfChange )
		{
			LexerState initialLexerState = null;

			// For now limited support for lexer state callouts we only process the
			// first line back. This would need to be changed later for more complex
			// callouts inside callouts....
			if (firstLineOfChange.LineIndex > 0)
			{
				LineInfo prevLine = this.GetLineAtIndex(firstLineOfChange.LineIndex - 1);
				Token? lastTokenCheck = prevLine.LastToken;

				if (lastTokenCheck != null)
				{
					Token lastTokenOfPrevLine = lastTokenCheck.Value;

					initialLexerState = lastTokenOfPrevLine.LexerState;

					// fix nested scopes broken by line editing.
					//
					if (initialLexerState != null)
					{
						// If the previous line ends on the token that enters or exits the state,
						// the edited line begins in the parent state instead.
						if (initialLexerState.EnterSymbol == lastTokenCheck.Value.TerminalSymbol ||
							initialLexerState.IsExitToken(lastTokenCheck.Value))
						{
							initialLexerState = initialLexerState.Parent;
						}
					}
				}
			}
			return initialLexerState;
		}

		#endregion // GetInitialLexerState

		#region VerifyLexerStateForTextInsertion

		private void VerifyLexerStateForTextInsertion(LexerState lexerState, LexerState oldLexerState, int startAtLineIndex, HashSet<int> linesRemoved, out string text, out bool endOfStream)
		{
			text = null;
			endOfStream = false;

			if (lexerState == null)
			{

				// Edits to a source file where a closing callout or end-of-callout
				// marker is removed. Event if the lexerInfo does not return
				// the lexerState instance for such a state we can open a new instance
				// of the same state.
				if (oldLexerState != null)
				{
					lexerState = oldLexerState;
				}
				else
				{
					return;
				}
			}
			else if (lexerState == oldLexerState)
			{
				return;
			}

			// This happens when we munge text in the end of the file...
			if (startAtLineIndex >= this.LineCount)
			{
				endOfStream = true;
				return;
			}

			// Inserting an opening callout like in begging of the string:
			// aaa" => "aaab"a"  (will look for end of string callout on the
			// next token on the same line).
			//
			// This is where we implement line changes using the lexer
			// states defined in the Grammar
			//
			var exitTerm = lexerState.ExitSymbol;
            bool resolved = false;

            StringBuilder extended = new StringBuilder();

            for (int i = startAtLineIndex, count = this.LineCount; i < count; i++)
            {
				if ( linesRemoved != null )
				{
					// Skip lines that were already processed
					if (linesRemoved.Contains(i))
						continue;
					// Marked before reading so the lines after the edit are removed and replaced
					// by the re-lexed text.
					linesRemoved.Add(i);
				}

                var line = this.GetLineAtIndex(i);
				int tokenCount = line.TokenCount;

                // For now we are expected to process at least the line that starts the callout
                string lineText = line.GetText(true);

				resolved = lexerState.HasExitSymbol(lineText);

				// Note: we have to add the lineText to our "text" 
				// string before we check resolved because we might be 
				// resolved on the first line and would otherwise short
				// circuit processing of the first line...
				extended.Append(lineText);

				if ( linesRemoved != null )
					linesRemoved.Add(i);

				endOfStream = (i == (count - 1));

                // Scanning stops at the first line containing the exit symbol. It runs to the last
                // line otherwise.
                if (resolved)
                    break;
            }

			text = extended.ToString();
        }

        #endregion // VerifyLexerStateForTextInsertion

        #region VerifyTokensThruCharOffset

        private void VerifyTokensThruCharOffset(int charOffset)
        {
			// If there's no pending tokenization or the offset is prior to 
			// pending lexer info character position, then we are good to go...
			//
            if (_pendingTokenizeInfo == null || _pendingTokenizeInfo._lexerInfo.CharPos > charOffset)
                return;

			lock (_bufferId)
			{
				double approxCharsPerLine;

				while (_pendingTokenizeInfo != null && charOffset >= _pendingTokenizeInfo._lexerInfo.CharPos)
				{
					// Grab a new char per line value at this top of the loop since we may add lines before
					// we distinguish more accurately for processing...
					//
					approxCharsPerLine = Math.Max(_pendingTokenizeInfo._lexerInfo.CharPos / Math.Max(_pendingTokenizeInfo._linesAlreadyTokenized, 1), 2);

					int appoxTokenizeCount = EXTRA_LINES_TO_TOKENIZE + (int)((charOffset - _pendingTokenizeInfo._lexerInfo.CharPos) / approxCharsPerLine);
					TokenizeNextLines(appoxTokenizeCount);
				}
			}
        }

        #endregion // VerifyTokensThruCharOffset

        #region VerifyTokensThruEnd

        private void VerifyTokensThruEnd()
        {
            if (_pendingTokenizeInfo != null)
                this.TokenizeNextLines(int.MaxValue);
        }

        #endregion // VerifyTokensThruEnd

        #region VerifyTokensThruLineIndex

        private void VerifyTokensThruLineIndex(int lineIndex)
        {
            // If there's no pending tokenization or the lines is prior to 
            // pending lexer info lineIndex, then we are good to go...
            //
            if (_pendingTokenizeInfo == null || _pendingTokenizeInfo._linesAlreadyTokenized >= lineIndex)
                return;

			lock (_bufferId)
			{
				// Recheck after locking...
				//
				if (_pendingTokenizeInfo == null || _pendingTokenizeInfo._linesAlreadyTokenized >= lineIndex)
					return;

				// Tokenizes EXTRA_LINES_TO_TOKENIZE beyond the requested line, so nearby lookups
				// such as scrolling do not lock again right away.
				this.TokenizeNextLines((lineIndex + EXTRA_LINES_TO_TOKENIZE) - _pendingTokenizeInfo._linesAlreadyTokenized);
            }
        }

        #endregion // VerifyTokensThruLineIndex

        #region VerifyTokensThruTokenIndex

		private void VerifyTokensThruTokenIndex(int tokenIndex)
		{
			// If there's no pending tokenization or the tokens is prior to 
			// pending tokenization placeholders count, then we are good to go...
			//
			if (_pendingTokenizeInfo == null || _pendingTokenizeInfo._tokenCount > tokenIndex)
				return;

			lock (_bufferId)
			{
				double approxTokensPerLine;

				while (_pendingTokenizeInfo != null && tokenIndex >= _pendingTokenizeInfo._tokenCount)
				{
					// Grab a new token count per line value at this top of the loop since we may add lines before
					// we distinguish more accurately for processing...
					//
					approxTokensPerLine = Math.Max(_pendingTokenizeInfo._tokenCount / Math.Max(_pendingTokenizeInfo._linesAlreadyTokenized, 1), 2);

					int appoxTokenizeCount = EXTRA_LINES_TO_TOKENIZE + (int)((tokenIndex - _pendingTokenizeInfo._tokenCount) / approxTokensPerLine);
					TokenizeNextLines(appoxTokenizeCount);
				}
			}
		}

		#endregion // VerifyTokensThruTokenIndex

		#endregion // Private Methods

		#region IThreadSafeArray<ILineInfo, LineInfo> private members

		int IThreadSafeArray<ILineInfo, LineInfo>.LoadFactor
		{
			get { return LOAD_FACTOR; }
		}

		IThreadSafeArrayItemContainer<ILineInfo, LineInfo> IThreadSafeArray<ILineInfo, LineInfo>.RootContainer
		{
			get { return _root; }
		}

		IList<ILineInfo> IThreadSafeArray<ILineInfo, LineInfo>.CreateItemContainerTiers(IList<ILineInfo> source, ref int depthCreated)
		{
			return Utilities.CreateItemContainerTiers(this, source, ref depthCreated);
		}
		ILineInfo IThreadSafeArray<ILineInfo, LineInfo>.CreateItemContainer(IList<ILineInfo> children)
		{
			return new LineContainer(children);
		}


		LineInfo IThreadSafeArray<ILineInfo, LineInfo>.CreateItemWrapper()
		{
			return new LineInfo();

		}
		LineInfo IThreadSafeArray<ILineInfo, LineInfo>.CreateItemWrapper(ILineInfo node, int overallOffset, int overallIndex)
		{
			// This will close down any remaining placeholder lines when requested.
			//
			LineInfoPlaceholder linePlaceholder = node as LineInfoPlaceholder;
			// A placeholder whose line is not yet lexed forces tokenization through it before the
			// cast below, since its ItemToUse would otherwise have no LineInfoInternal.
			if (linePlaceholder != null && linePlaceholder._lineInfo == null)
				this.VerifyTokensThruLineIndex(overallIndex + 1);

			return new LineInfo(((LineInfoInternal)node.ItemToUse), this, overallOffset, overallIndex);

		}

		#endregion // IThreadSafeArray<ILineInfo, LineInfo> private members

		#region LineContainer nested class

		/// <summary>
		/// Nested class used to represent "intermediate" containers in the rope-like data structure.
		/// </summary>
		private class LineContainer : ThreadSafeArrayItemContainer<ILineInfo, LineInfo>, ILineInfo
		{
			int _tokenCount;

			#region Constructor

			internal LineContainer(IList<ILineInfo> lines)
				: base(lines, null)
			{
				int childItemCount = lines.Count;

				for (int i = 0; i < childItemCount; i++)
				{
					ILineInfo child = lines[i];

					_tokenCount += child.TokenCount;
				}
			}

			#endregion // Constructor

			#region OnItemsFinalized

			protected override void OnItemsFinalized(int fromIndex, int thruIndex)
			{
				// Recomputed from all children, because placeholders filled by lexing change the
				// child token counts the constructor summed.
				_tokenCount = 0;

				int childItemCount = ChildCount;

				for (int i = 0; i < childItemCount; i++)
				{
					ILineInfo child = this.GetChildAtIndex(i);
					_tokenCount += child.TokenCount;
				}
			}

			#endregion // OnItemsFinalized

			#region GetCharacter

			public char GetCharacter(int offset)
			{
				int childItemCount = ChildCount;

				for (int i = 0; i < childItemCount; i++)
				{
					ILineInfo child = this.GetChildAtIndex(i);

					int childLength = child.Length;

					if (childLength > offset)
						return child.GetCharacter(offset);

					offset -= childLength;
				}

				return (char)0;
			}

			#endregion // GetCharacter

			#region GetTokenAtIndex

			public LexerToken GetTokenAtIndex(int index)
			{
				int childItemCount = ChildCount;

				for (int i = 0; i < childItemCount; i++)
				{
					ILineInfo child = this.GetChildAtIndex(i);

					int childTokenCount = child.TokenCount;

					if (childTokenCount > index)
						return child.GetTokenAtIndex(index);

					index -= childTokenCount;
				}

				return LexerToken.Empty;
			}

			#endregion // GetTokenAtIndex

			#region GetTokenAtOffset

			public LexerToken GetTokenAtOffset(int offset, bool includeZeroLengthTokens)
			{
				int childItemCount = ChildCount;

				for (int i = 0; i < childItemCount; i++)
				{
					ILineInfo child = this.GetChildAtIndex(i);

					int childLength = child.Length;

					if (childLength > offset)
						return child.GetTokenAtOffset(offset, includeZeroLengthTokens);

					offset -= childLength;
				}

				return LexerToken.Empty;
			}

			#endregion // GetTokenAtOffset

			#region GetTokenEnumerable

			internal IEnumerable<Token> GetTokenEnumerable(TokenLineBufferInternal buffer, TextSpan span, Func<Token, bool> filter, bool enumerateBackwards)
			{
				TokenEnumerable enumerable = new TokenEnumerable(buffer, span, filter, enumerateBackwards);

				return enumerable;
			}

			/// <summary>
			/// Class to wrap the tokens for enumeration
			/// </summary>
			private class TokenEnumerable : IEnumerable<Token>
			{
				private TokenLineBufferInternal _tokenLineBuffer;
				private Func<Token, bool> _filter;
				private bool _enumerateBackwards;
				private TextSpan _span;

				internal TokenEnumerable(TokenLineBufferInternal buffer, TextSpan span, Func<Token, bool> filter, bool enumerateBackwards)
				{
					_tokenLineBuffer = buffer;
					_span = span;
					_filter = filter;
					_enumerateBackwards = enumerateBackwards;
				}

				public IEnumerator<Token> GetEnumerator()
				{
					return new TokenEnumerator(_tokenLineBuffer, _span, _filter, _enumerateBackwards);
				}

				IEnumerator IEnumerable.GetEnumerator()
				{
					return this.GetEnumerator();
				}
			}

			/// <summary>
			/// Enumerator for the tokens that overlap the specified span.
			/// </summary>
			private class TokenEnumerator : IEnumerator<Token>
			{
				private TokenLineBufferInternal _tokenLineBuffer;

				// When false we advance based on index, when true we
				// reverse enumeration by offset...
				//
				private bool _enumerateBackwards;
				private Func<Token, bool> _filter;
				private TextSpan _span;

				private bool _moveNextCalled;
				private bool _eofReached;

				// State
				//
				private LineInfo _currentLine;
				private Token _currentToken;
				private int _currentTokenIndex;

				// Enumerator for the overall number of lines...
				//
				private IEnumerator<LineInfo> _lineEnumerator;

				private bool _enumeratingAllTokens;

				internal TokenEnumerator(TokenLineBufferInternal buffer, TextSpan span, Func<Token, bool> filter, bool enumerateBackwards)
				{
					_tokenLineBuffer = buffer;
					_span = span;
					_filter = filter;
					_enumerateBackwards = enumerateBackwards;

					// A span covering the whole buffer turns off the per-token intersection
					// checks, so zero-length tokens are returned as well.
					_enumeratingAllTokens = _span.Offset == 0 && _tokenLineBuffer.Length == span.Length;

					this.Reset();
				}

				private void VerifyDisposed()
				{
					if (_tokenLineBuffer == null)
						throw new InvalidOperationException(Utilities.GetString("EnumeratorDisposed"));
				}

				#region IEnumerator<Token> Members

				public Token Current
				{
					get 
					{
						if (_moveNextCalled == false || _eofReached)
							throw new InvalidOperationException(Utilities.GetString("EnumeratorPassedEnd"));

						return _currentToken; 
					}
				}

				public void Dispose()
				{
					_tokenLineBuffer = null;
					if (_lineEnumerator != null)
					{
						_lineEnumerator.Dispose();
						_lineEnumerator = null;
					}
				}

				#endregion IEnumerator<Token> Members

				#region IEnumerator Members

				object IEnumerator.Current
				{
					get { return this.Current; }
				}

				public bool MoveNext()
				{
					this.VerifyDisposed();

					if (_eofReached)
						throw new InvalidOperationException("Enumerator has passed end of tokens");

					if (_moveNextCalled == false)
					{
						_moveNextCalled = true;
						// The line enumerator starts on the current line. Advancing it once here
						// makes the next MoveNext in the loop yield the line after it.
						_lineEnumerator.MoveNext();
					}

					do
					{
						// Make sure we're not past the end of the last line...
						//
						bool advanceLine;

						if (_enumerateBackwards)
						{
							_currentTokenIndex--;
							advanceLine = _currentTokenIndex < 0;
						}
						else
						{
							_currentTokenIndex++;
							advanceLine = _currentTokenIndex >= _currentLine.TokenCount;
						}

						if (advanceLine)
						{
							if (_lineEnumerator.MoveNext() == false)
							{
								_eofReached = true;
								break;
							}

							_currentLine = _lineEnumerator.Current;

							if (_enumerateBackwards)
								_currentTokenIndex = _currentLine.TokenCount - 1;
							else
								_currentTokenIndex = 0;
						}

						_currentToken = _currentLine.GetTokenAtIndex(_currentTokenIndex);

						if (_filter != null && _filter(_currentToken) == false)
							continue;

						// Avoid further checks if we are enumerating all of the tokens.
						if (_enumeratingAllTokens)
							break;

						// see if we intersect with a non-zero length token
						TextSpan tokenSpan = _currentToken.Span;
						// Tokens that do not intersect are skipped until one passes the span's far
						// edge, which ends the enumeration.
						if (tokenSpan.IntersectsWith(_span))
							break;

						if (_enumerateBackwards)
						{
							if (_currentToken.OverallOffset < _span.Start)
							{
								_eofReached = true;
								break;
							}
						}
						else
						{
							if (_currentToken.Span.End > _span.End)
							{
								_eofReached = true;
								break;
							}
						}

					} while (true);

					return _eofReached == false;
				}

				public void Reset()
				{
					this.VerifyDisposed();

					_moveNextCalled = false;
					_eofReached = false;

					int length = _tokenLineBuffer.Length;
					int start = _span.Start;
					int end = Math.Min(Math.Max(length, 0), _span.End);
					int pos = _enumerateBackwards ? end : start;

					_currentLine = _tokenLineBuffer.GetLineAtOffset(pos);
					_lineEnumerator = _tokenLineBuffer._root.GetItemEnumerator(_tokenLineBuffer, _currentLine.LineIndex, _enumerateBackwards);

					int positionInLine = pos - _currentLine.OverallOffset;

					// Forward enumeration includes zero-length tokens at the start position.
					// Backward enumeration does not.
					Token token = _currentLine.GetTokenAtOffset(positionInLine, !_enumerateBackwards);

					_currentTokenIndex = _currentLine.IndexOf(token);

					// Increment when advancing backwards...
					//
					if (_enumerateBackwards)
						_currentTokenIndex++;
					else
						_currentTokenIndex--;
				}

				#endregion //IEnumerator Members
			}

			#endregion // GetTokenEnumerable

			#region LineCount

			public int LineCount
			{
				get { return this.ItemCount; }
			}

			#endregion // LineCount

			#region TokenCount

			public int TokenCount
			{
				get { return this._tokenCount; }
			}

			#endregion // TokenCount
		}

		#endregion // LineContainer nested class

		#region TokenizeInfo nested class

		private class TokenizeInfo
		{
			internal LexerInfo _lexerInfo;
			internal int _linesAlreadyTokenized;
			internal int _tokenCount;
			internal List<LineInfoPlaceholder> _linePlaceHolders;

			internal TokenizeInfo(LexerInfo lexerInfo, List<LineInfoPlaceholder> linePlaceHolders, int linesAlreadyTokenized, int tokenCount)
			{
				_lexerInfo = lexerInfo;
				_linePlaceHolders = linePlaceHolders;
				_linesAlreadyTokenized = linesAlreadyTokenized;
				_tokenCount = tokenCount;
			}
		}

		#endregion TokenizeInfo nested class
	}
}
