using System;
using System.Text;
using System.Collections.Generic;
using Synetors.SyntaxParsing.Internal;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// An immutable struct which contains token information for a single line of text.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Represents a single line of source code text. Use this object to query information from a specific line of source code.
    /// </para>
    /// </remarks>
    public struct LineInfo : IEquatable<LineInfo>
    {
        #region Private Members

        /// <summary>
        /// Shared line data; equality and hashing depend on this and the buffer only.
        /// </summary>
        private LineInfoInternal _lineInfoInternal;
        private TokenLineBufferInternal _tokenLineBuffer;
        /// <summary>
        /// Absolute offset of the line's first char; token offsets are made absolute by adding it.
        /// </summary>
        private int _charOffset;
        private int _lineIndex;

        internal LineInfo(LineInfoInternal lineInfoInternal, TokenLineBufferInternal tokenLineBuffer, int charOffset, int lineIndex)
        {
            _lineInfoInternal = lineInfoInternal;
            _tokenLineBuffer = tokenLineBuffer;
            _charOffset = charOffset;
            _lineIndex = lineIndex;
        }

        #endregion //Private Members

        #region Public Methods

        /// <summary>
        /// Used to compare two LineInfo structs.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is LineInfo))
                return false;

            return this == (LineInfo)obj;
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Consistent with ==: equal LineInfos always share the same internal line.
            return _lineInfoInternal.GetHashCode();
        }

        /// <summary>
        /// Compares 2 LineInfos.
        /// </summary>
        public static bool operator ==(LineInfo line1, LineInfo line2)
        {
            // Char offset and line index are not compared.
            return line1._lineInfoInternal == line2._lineInfoInternal && line1._tokenLineBuffer == line2._tokenLineBuffer;
        }

        /// <summary>
        /// Compares 2 LineInfos.
        /// </summary>
        public static bool operator !=(LineInfo line1, LineInfo line2)
        {
            return !(line1 == line2);
        }

        /// <summary>
        /// Overridden. Returns a string which represents this LineInfo.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Line info for version# {0}, line index {1}: {2}", _tokenLineBuffer.Version, this.LineIndex, this.GetText(false));
        }

        #endregion //Public Methods

        #region Public Properties

        /// <summary>
        /// Gets the count of unicode characters in the line.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This includes the line feed if they exist.
        /// </para>
        /// </remarks>
        public int Length
        {
            get { return _lineInfoInternal.Length; }
        }

        /// <summary>
        /// Returns the zero-based line index within the source code of the LineInfo. 
        /// </summary>
        public int LineIndex
        {
            get { return _lineIndex; }
        }

        /// <summary>
        /// Returns the 1-based line number within the source code of the LineInfo. 
        /// </summary>
        public int LineNumber
        {
            get { return this.LineIndex + 1; }
        }

        /// <summary>
        /// Returns the offset of this LineInfo starting from the first character in the source code.
        /// </summary>
        public int OverallOffset
        {
            get { return _charOffset; }
        }

        /// <summary>
        /// Returns the number of <see cref="Token"/>s in the LineInfo. 
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This count includes missing tokens and zero length tokens.
        /// </para>
        /// </remarks>
        public int TokenCount
        {
            get { return _lineInfoInternal.TokenCount; }
        }

        /// <summary>
        /// Returns the count of unicode characters in the line, minus the line feed, if they exist.
        /// </summary>
        public int TextLength
        {
            get
            {
                // Assumes at least one token; on an empty line .Value throws
                // InvalidOperationException.
                var lastToken = this.LastToken.Value;
                if (lastToken.TerminalSymbol.LanguageElement == LanguageElement.NewLine)
                    return this.Length - lastToken.Length;
                return this.Length;
            }
        }

        internal Token? FirstToken
        {
            get { return this.TokenCount == 0 ? (Token?)null : this.GetTokenAtIndex(0); }
        }

        internal Token? LastToken
        {
            get { return this.TokenCount == 0 ? (Token?)null : this.GetTokenAtIndex(this.TokenCount - 1); }
        }

        internal LineInfoInternal LineInfoInternal
        {
            get { return _lineInfoInternal; }
        }

        internal int LastCharacterOffset
        {
            // Example: OverallOffset 100 and TextLength 3 give 102. With TextLength 0 the result
            // is OverallOffset - 1.
            get { return this.OverallOffset + (this.TextLength - 1);}
        }

        #endregion //Public Properties	

        #region Public Methods (returning character)

        /// <summary>
        /// Returns the character at the specified character offset in the line.
        /// </summary>
        /// <param name="charOffset">The zero-based character index in this LineInfo.</param>
        /// <returns>The character.</returns>
        public char GetCharacter(int charOffset)
        {
            // Valid range is [0, Length). Length includes the line feed, so its chars can be read
            // here.
            if (charOffset < 0 || charOffset >= this.Length)
                throw new ArgumentOutOfRangeException("charOffset");

            return _lineInfoInternal.GetCharacter(charOffset);
        }

        #endregion //Public Methods (returning character)

        #region Public Methods (returning string)

        /// <summary>
        /// Returns the text of the entire line of source code, including the line feed if requested.
        /// </summary>
        /// <param name="includeLineFeed">Whether the line feed is included in the returned text.</param>
        public string GetText(bool includeLineFeed)
        {
            StringBuilder sb = new StringBuilder();
            this.GetText(includeLineFeed, sb);
            return sb.ToString();
        }

        #endregion //Public Methods (returning string)

        #region Internal Methods (returning string)

        internal void GetText(bool includeLineFeed, StringBuilder sb)
        {
            // Empty tokens are skipped. End of stream stops the text, and a newline token ends the
            // line whether or not its text is appended. Tokens after either are never appended.
            for (int j = 0, countj = _lineInfoInternal.TokenCount; j < countj; j++)
            {
                LexerToken lexerToken = _lineInfoInternal.GetTokenAtIndex(j);
                if (lexerToken.IsEmpty)
                    continue;

                if (lexerToken.IsEndOfStream)
                    break;

                if (lexerToken.IsNewLine)
                {
                    if (includeLineFeed)
                        sb.Append(lexerToken.Text);
                    break;
                }
                sb.Append(lexerToken.Text);
            }
        }

        #endregion //Internal Methods (returning string)

        #region Internal Methods (returning LexerTokens)

        internal IEnumerable<LexerToken> GetLexerTokens()
        {
            return this.GetLexerTokens(false);
        }

        internal IEnumerable<LexerToken> GetLexerTokens(bool includeMissing)
        {
            for (int i = 0, count = _lineInfoInternal.TokenCount; i < count; i++)
            {
                LexerToken lexerToken = _lineInfoInternal.GetTokenAtIndex(i);
                // Missing tokens are skipped unless requested. Enumeration is lazy and reads the
                // internal line at iteration time.
                if (!includeMissing && lexerToken.IsMissing)
                    continue;

                yield return lexerToken;
            }
        }

        #endregion //Internal Methods (returning LexerTokens)

        #region Public Methods (returning Token)

        /// <summary>
        /// Returns the token at the specified token index in the line.
        /// </summary>
        /// <param name="tokenIndex">The zero-based token index.</param>
        public Token GetTokenAtIndex(int tokenIndex)
        {
            int tokenCharOffset;
            LexerToken lexerToken = _lineInfoInternal.GetTokenAtIndex(tokenIndex, out tokenCharOffset);
            // Line-relative offset becomes absolute. Example: a line at 100 with the token at 4
            // gives 104.
            return new Token(lexerToken, _tokenLineBuffer.Language, _charOffset + tokenCharOffset);
        }

        /// <summary>
        /// Returns the token at the specified character offset in the line.
        /// </summary>
        /// <param name="charOffset">Character offset in this LineInfo.</param>
        /// <param name="includeZeroLengthTokens">Whether to return a zero length token even though <paramref name="charOffset"/> falls
        /// at its edges. Example, if there's a zero length indent token at char offset 0, then at char offset
        /// 0 this parameter determines whether the indent token or the actual token with length > 0 is returned.
        /// </param>
        public Token GetTokenAtOffset(int charOffset, bool includeZeroLengthTokens = false)
        {
            int index = -1;
            return this.GetTokenAtOffset(charOffset, includeZeroLengthTokens, out index);
        }

        internal Token GetTokenAtOffset(int charOffset, bool includeZeroLengthTokens, out int index)
        {
            index = -1;

            // Equivalent to charOffset > Length, so charOffset == Length (end of line) is
            // accepted. Valid range is [0, Length].
            if (charOffset < 0 || charOffset > 0 && charOffset > this.Length)
                throw new ArgumentOutOfRangeException("charOffset");

            int tokenCharOffset;
            LexerToken lexerToken = _lineInfoInternal.GetTokenAtOffset(charOffset, includeZeroLengthTokens, out tokenCharOffset, out index);
            return new Token(lexerToken, _tokenLineBuffer.Language, _charOffset + tokenCharOffset);
        }

        #endregion //Public Methods (returning Token)

        #region Public Methods (returning index)

        /// <summary>
        /// Returns the token index of the specified token within this LineInfo. If the token is not found, returns -1.
        /// </summary>
        /// <param name="token">Token whose index is desired.</param>
        public int IndexOf(Token token)
        {
			// Linear scan that builds a Token per index and compares with Token.Equals.
			for (int i = 0, count = this.TokenCount; i < count; i++)
			{
				if (this.GetTokenAtIndex(i).Equals(token))
					return i;
			}
			return -1;
		}

        #endregion //Public Methods (returning index)

        #region Public Methods (returning other)

        /// <summary>
        /// Determines whether two line objects are the same line version and line index.
        /// </summary>
        /// <param name="lineInfo">another line info object to test.</param>
        /// <returns>True if line objects are the same version and same line index.</returns>
        public bool IsSameAs(LineInfo lineInfo)
        {
            // Only reference identity of the internal line counts. The buffer, offset and line
            // index are not compared.
            return object.ReferenceEquals(lineInfo._lineInfoInternal, _lineInfoInternal);
        }

        #endregion //Public Methods (returning other)

        #region Internal Methods (returning LexerToken)

        internal LexerToken? GetEnterSymbolToken(LexerState lexerState)
        {
            return _lineInfoInternal.GetEnterSymbolToken(lexerState);
        }

        internal LexerToken? GetExitSymbolToken(LexerState lexerState)
        {
            return _lineInfoInternal.GetExitSymbolToken(lexerState);
        }

        #endregion //Internal Methods (returning LexerToken)

        #region Internal Methods (returning Token)

        internal Token? GetPreviousSignificantToken(Token? startAt)
        {
            return this.GetPreviousToken(startAt, false, true);
        }

        internal Token? GetPreviousToken(Token? startAt, bool includeInsignificant, bool includeZeroLengthTokens)
        {
            return this.GetNextPreviousTokenHelper(startAt, false, includeInsignificant, includeZeroLengthTokens);
        }

        internal Token? GetNextSignificantToken(Token? startAt)
        {
            return this.GetNextToken(startAt, true, false, true);
        }

        internal Token? GetNextToken(Token? startAt, bool next, bool includeInsignificant, bool includeZeroLengthTokens)
        {
            return this.GetNextPreviousTokenHelper(startAt, true, includeInsignificant, includeZeroLengthTokens);
        }

        private Token? GetNextPreviousTokenHelper(Token? startAt, bool next, bool includeInsignificant, bool includeZeroLengthTokens)
        {
            int tokenCount = this.TokenCount;
            // Without startAt, the scan covers the whole line from the start (next) or the end
            // (previous).
            int tokenIndex = next ? 0 : tokenCount - 1;
            Token? result = null;

            int lineCharacterOffset = this.OverallOffset;

            if (startAt != null)
            {
                Token startAtToken = startAt.Value;

                // startAt's absolute offset is made line-relative. It must fall within [0, Length]
                // of this line, or GetTokenAtOffset throws.
                int charOffset = startAtToken.OverallOffset - lineCharacterOffset;

                // includeZeroLengthTokens decides whether a zero-length token at that offset
                // counts as startAt's position.
                this.GetTokenAtOffset(charOffset, includeZeroLengthTokens,
                    out tokenIndex);
            }

            // The token at startAt itself is excluded: the scan begins one index after it (next)
            // or one before it (previous).
            int startWith = next ? startAt == null ? 0 : tokenIndex + 1 : startAt == null ? tokenCount - 1 : tokenIndex - 1;

            if (next)
            {
                while (startWith < tokenCount)
                {
                    result = this.GetTokenAtIndex(startWith);

                    if (includeInsignificant)
                        break;

                    if (result.Value.IsSignificant)
                        break;

                    // Cleared so that running off the end returns null rather than the last
                    // insignificant token.
                    result = null;
                    startWith++;
                }
            }
            else
            {
                while (startWith >= 0)
                {
                    result = this.GetTokenAtIndex(startWith);

                    if (includeInsignificant || result.Value.IsSignificant)
                        break;

                    result = null;
                    startWith--;
                }
            }
            // Null when the line has no tokens or none qualify in the scan direction.
            return result;
        }

        #endregion //Internal Methods (returning Token)

        #region Internal Methods (returning other)

        internal bool HasSignificantTokens(out LexerState lexerState,
            int? start = null, int? end = null)
        {
            // Stays null whenever false is returned.
            lexerState = null;

            int lastTokenIndex = this.TokenCount - 1;
            int startInt = start == null ? 0 : (int)start;
            // A null or negative end means the last token. Example: start -3 and end 99 on 5
            // tokens scan 0..4 after clamping.
            int endInt = end == null || (int)end < 0 ? lastTokenIndex : (int)end;

            startInt = Math.Max(startInt, 0);
            endInt = Math.Min(endInt, lastTokenIndex);

            // Only the first significant token in the range is used.
            for (int i = startInt; i <= endInt; ++i)
            {
                var token = this.GetTokenAtIndex(i);

                if (token.IsSignificant)
                {
                    lexerState = token.LexerState;

                    if (lexerState != null)
                    {
                        // When that token is its state's enter symbol, the parent state is
                        // reported instead.
                        if (lexerState.EnterSymbol == token.TerminalSymbol)
                            lexerState = lexerState.Parent;
                    }
                    return true;
                }
            }

            return false;
        }

        #endregion //Internal Methods (returning other)

        #region IEquatable<LineInfo> Members

        bool IEquatable<LineInfo>.Equals(LineInfo other)
        {
            return this == other;
        }

        #endregion
    }
}
