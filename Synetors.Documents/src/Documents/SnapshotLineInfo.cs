using Synetors.SyntaxParsing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Documents
{
    /// <summary>
    /// Read-only structure that describes a single line as it appears in a <see cref="TextDocumentSnapshot"/>.
    /// </summary>
    public struct SnapshotLineInfo : IEquatable<SnapshotLineInfo>
    {
        #region Private members
        /// <summary>
        /// The snapshot is not compared by equality or hashing; two instances are equal whenever
        /// their LineInfo values are equal.
        /// </summary>
        private TextDocumentSnapshot _snapshot;
        private LineInfo _lineInfo;
        #endregion //Private members

        #region Constructor

        internal SnapshotLineInfo(TextDocumentSnapshot snapshot, LineInfo lineInfo)
        {
            _snapshot = snapshot;
            _lineInfo = lineInfo;
        }
        #endregion

        #region Base class overrides

        #region Equals
        /// <summary>
        /// Overridden <see cref="Object.Equals(System.Object)"/> method.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        public override bool Equals(Object obj)
        {
            // Equality and hashing both use only _lineInfo, so they stay consistent with each
            // other.
            return obj is SnapshotLineInfo && this == (SnapshotLineInfo)obj;
        }
        #endregion //Equals

        #region GetHashCode
        /// <summary>
        /// Overridden <see cref="Object.GetHashCode"/> method.
        /// </summary>
        public override int GetHashCode()
        {
            return _lineInfo.GetHashCode();
        }
        #endregion //GetHashCode

        #region operator ==
        /// <summary>
        /// Returns a value indicating whether the two objects are equal.
        /// </summary>
        /// <param name="line1">First object to test.</param>
        /// <param name="line2">Second object to test.</param>
        public static bool operator ==(SnapshotLineInfo line1, SnapshotLineInfo line2)
        {
            return line1._lineInfo == line2._lineInfo;
        }
        #endregion //operator ==

        #region operator !=
        /// <summary>
        /// Returns a value indicating whether the two objects are not equal.
        /// </summary>
        /// <param name="line1">First object to test.</param>
        /// <param name="line2">Second object to test.</param>
        public static bool operator !=(SnapshotLineInfo line1, SnapshotLineInfo line2)
        {
            return !(line1 == line2);
        }
        #endregion //operator !=
        #endregion //Base class overrides

        #region ToString
        /// <summary>
        /// Overridden <see cref="Object.ToString"/> method.
        /// </summary>
        /// <returns>A string representation of the object.</returns>
        public override string ToString()
        {
            // Version can be null, and then "???" is shown in place of the number.
            return string.Format("Line info for snapshot version# {0}, line index {1}: {2}",
                _snapshot.Version != null
                    ? _snapshot.Version.VersionNumber.ToString()
                    : "???",
                this.LineIndex,
                this.GetText(false));
        }
        #endregion //ToString

        #region Length
        /// <summary>
        /// Returns the length of the line in the associated snapshot including the terminating <see cref="LineInfo.LineTerminator"/>.
        /// </summary>
        public int Length { get { return _lineInfo.Length; } }
        #endregion //Length

        #region LineIndex
        /// <summary>
        /// Returns the zero based line index including hidden lines.
        /// </summary>
        public int LineIndex { get { return _lineInfo.LineIndex; } }
        #endregion //LineIndex

        #region LineNumber
        /// <summary>
        /// Returns the zero based line number of visible lines.
        /// </summary>
        public int LineNumber { get { return _lineInfo.LineNumber; } }
        #endregion //LineNumber

        #region OverallOffset
        /// <summary>
        /// Returns the offset in the snapshot of the start of the <see cref="LineInfo"/>.
        /// </summary>
        public int OverallOffset { get { return _lineInfo.OverallOffset; } }
        #endregion //OverallOffset

        #region Snapshot
        /// <summary>
        /// Returns the snapshot associated with this <see cref="SnapshotLineInfo"/>.
        /// </summary>
        public TextDocumentSnapshot Snapshot { get { return _snapshot; } }
        #endregion //Snapshot

        #region TextLength
        /// <summary>
        /// Returns the total number of text characters in the line.
        /// </summary>
        public int TextLength { get { return _lineInfo.TextLength; } }
        #endregion //TextLength

        #region TokenCount
        /// <summary>
        /// Returns the number of tokens that comprise the <see cref="SnapshotLineInfo"/>.
        /// </summary>
        public int TokenCount { get { return _lineInfo.TokenCount; } }
        #endregion //TokenCount

        #region Public Methods

        #region Contains
        /// <summary>
        /// Returns true if the specified token is contained in the line.
        /// </summary>
        /// <param name="token">Token to test.</param>
        /// <returns>True if the token is contained in the line; otherwise, false.</returns>
        public bool Contains(Token token)
        {
            // IndexOf returns -1 for a token that is not on the line.
            return this.IndexOf(token) >= 0;
        }
        #endregion //Contains

        #region GetCharacter

        /// <summary>
        /// Returns the character at the specified offset.
        /// </summary>
        /// <param name="charOffset">Character offset.</param>
        /// <returns>Character at the specified offset.</returns>
        public char GetCharacter(int charOffset)
        {
            return _lineInfo.GetCharacter(charOffset);
        }
        #endregion //GetCharacter

        #region GetIndent

        /// <summary>
        /// Returns the number of columns the line is indented. Tabs are taken into account.
        /// </summary>
        /// <returns>Number of columns this line is indented.</returns>
        public int GetIndent()
        {
            var t = this.GetText(false);
            // Empty and null text count as indent 0 without asking the document for its tab
            // extent.
            if (string.IsNullOrEmpty(t))
                return 0;

            // Get the document tabExtent
            // and pass that to CalculateIndentColumn
            int tabExtent = _snapshot.Document.TabExtent;

            // Tab stops depend on the document's TabExtent, so the same text can give different
            // columns in different documents.
            return TextDocumentUtilities.CalculateIndentColumn(t, tabExtent);
        }
        #endregion //GetIndent

        #region GetText

        /// <summary>
        /// Returns the text represented by the snapshot line
        /// </summary>
        /// <param name="includeLineFeed">true vs. false indicates whether the line break chacters(s) are included in the returned string.</param>
        public string GetText(bool includeLineFeed)
        {
            return _lineInfo.GetText(includeLineFeed);
        }
        #endregion //GetText

        #region GetTokenAtIndex

        /// <summary>
        /// Returns the token at the specified index.
        /// </summary>
        /// <param name="tokenIndex">Index of the token.</param>
        /// <returns><see cref="Token"/> at the specified index.</returns>
        public Token GetTokenAtIndex(int tokenIndex)
        {
            return _lineInfo.GetTokenAtIndex(tokenIndex);
        }
        #endregion //GetTokenAtIndex

        #region GetTokenAtOffset
        /// <summary>
        /// Returns the token (if any) that contains the character
        /// </summary>
        /// <param name="charOffset">Location within the line to check</param>
        /// <param name="includeZeroLengthTokens">True if zero length tokens should be included. Defaults to <b>false</b>.</param>
        /// <returns>Token at the specified offset.</returns>
        public Token GetTokenAtOffset(int charOffset, bool includeZeroLengthTokens = false)
        {
            return _lineInfo.GetTokenAtOffset(charOffset, includeZeroLengthTokens);
        }
        #endregion //GetTokenAtOffset

        #region IndexOf
        /// <summary>
        /// Returns the index of the specified token in the line.
        /// </summary>
        /// <param name="token"><see cref="Token"/> to test.</param>
        /// <returns>Index of the specified token or -1 if the token is not in the line.</returns>
        public int IndexOf(Token token)
        {
            return _lineInfo.IndexOf(token);
        }
        #endregion //IndexOf

        #region IsSameAs

        /// <summary>
        /// Returns <b>true</b> if the two <see cref="SnapshotLineInfo"/> instances represent the same snapshot line.
        /// </summary>
        /// <remarks>
        /// <para class="remarks">You can use this method to determine if a line at the same position between 
        /// two snapshots has changed.</para>
        /// </remarks>
        /// <param name="snapshotLineInfo"><see cref="SnapshotLineInfo"/> to compare.</param>
        public bool IsSameAs(SnapshotLineInfo snapshotLineInfo)
        {
            return snapshotLineInfo._lineInfo.IsSameAs(_lineInfo);
        }
        #endregion //IsSameAs

        #endregion //Public Methods

        #region Internal/Private methods

        #region GetFirstNonWhitespaceToken

        internal Token? GetFirstNonWhitespaceToken()
        {
            // Skips whitespace, newlines and tokens that consume no text, such as zero-length
            // tokens.
            return GetFirstToken(token => !token.IsWhitespaceOrNewLine && token.TerminalSymbol.ConsumesText);
        }
        #endregion //GetFirstNonWhitespaceToken

        #region GetFirstSignificantToken

        internal Token? GetFirstSignificantToken()
        {
            return GetFirstToken(token => token.IsSignificant && token.TerminalSymbol.ConsumesText);
        }
        #endregion //GetFirstSignificantToken

        #region GetFirstToken

        /// <summary>
        /// Returns the first token that passes the test in an optional filter.
        /// </summary>
        internal Token? GetFirstToken(Func<Token, bool> filter)
        {
            // A null filter returns the very first token.
            return GetFirstLastToken(true, filter);
        }
        #endregion //GetFirstToken

        #region GetLastNonWhitespaceToken

        internal Token? GetLastNonWhitespaceToken()
        {
            return GetLastToken(token => !token.IsWhitespaceOrNewLine && token.TerminalSymbol.ConsumesText);
        }
        #endregion //GetLastNonWhitespaceToken

        #region GetLastSignificantToken

        internal Token? GetLastSignificantToken()
        {
            return GetLastToken(token => token.IsSignificant && token.TerminalSymbol.ConsumesText);
        }
        #endregion //GetLastSignificantToken

        #region GetLastToken

        /// <summary>
        /// Returns the last token that passes the test in an optional filter.
        /// </summary>
        internal Token? GetLastToken(Func<Token, bool> filter)
        {
            return GetFirstLastToken(false, filter);
        }
        #endregion //GetLastToken

        #region GetLeadingWhitespaceLength

        internal int GetLeadingWhitespaceLength()
        {
            return GetLeadingOrTrailingWhitespaceLength(true);
        }
        #endregion //GetLeadingWhitespaceLength

        #region GetTokens

        internal IEnumerable<Token> GetTokens(Func<Token, bool> filter = null, bool enumerateBackwards = false)
        {
            return new TokenEnumerable(this, filter, enumerateBackwards);
        }
        #endregion //GetTokens

        #region GetTrailingWhitespaceLength

        internal int GetTrailingWhitespaceLength()
        {
            return GetLeadingOrTrailingWhitespaceLength(false);
        }
        #endregion //GetTrailingWhitespaceLength

        #region GetTrimmedLength

        internal int GetTrimmedLength()
        {
            // The total is clamped at 0 so the result is never negative, even if the leading and
            // trailing lengths overlap.
            return Math.Max(this.TextLength - (this.GetLeadingWhitespaceLength()
                                             + this.GetTrailingWhitespaceLength()), 
                            0);
        }
        #endregion //GetTrimmedLength

        #region GetFirstLastToken

        /// <summary>
        /// One loop serves both directions: forwards uses indexes 0..count-1, backwards uses
        /// count-1..0. For an empty line, startIndex equals endIndex (0 or -1), so the loop does
        /// not run and the result is null.
        /// </summary>
        private Token? GetFirstLastToken(bool isFirst, Func<Token, bool> filter)
        {
            int tokenCount = this.TokenCount;

            int startIndex = isFirst ? 0 : tokenCount - 1;
            int endIndex = isFirst ? tokenCount : -1;
            int increment = isFirst ? 1 : -1;

            for (int i = startIndex; i != endIndex; i += increment)
            {
                Token token = this.GetTokenAtIndex(i);

                if (filter != null)
                {
                    if (filter(token))
                        return token;
                }
                else
                    return token;
            }

            return null;
        }
        #endregion //GetFirstLastToken

        #region GetLeadingOrTrailingWhitespaceLength

        private int GetLeadingOrTrailingWhitespaceLength(bool leading)
        {
            int tokenCount = this.TokenCount;

            int startIndex  = leading ? 0 : tokenCount - 1;
            int endIndex    = leading ? tokenCount : -1;
            int increment   = leading ? 1 : -1;

            int retVal = 0;

            int i = startIndex;
            for (; i != endIndex; i += increment)
            {
                Token token = this.GetTokenAtIndex(i);

                if (token.TerminalSymbol.IsWhitespace)
                    retVal += token.Length;
                else
                {
                    // Newlines and zero-length tokens do not stop the scan. Only a token with real
                    // text ends the whitespace run.
                    if (token.TerminalSymbol.ConsumesText && !token.IsNewLine)
                        break;                    
                }
            }

            // if we went to the end then the whole line was whitespace
            if (i == endIndex)
            {
                // On a line that is all whitespace, the whole run is counted as leading and
                // trailing is reported as 0, so GetTrimmedLength subtracts it only once.
                if (!leading)
                    return 0;
            }
                
            return retVal;
        }
        #endregion //GetLeadingOrTrailingWhitespaceLength

        #endregion //Internal/Private methods

        #region TokenEnumerable Class
        private class TokenEnumerable : IEnumerable<Token>
        {
            private SnapshotLineInfo _lineInfo;
            private Func<Token, bool> _filter;
            bool _enumerateBackwards;

            internal TokenEnumerable(SnapshotLineInfo lineInfo, Func<Token, bool> filter, bool enumerateBackwards)
            {
                _lineInfo = lineInfo;
                _filter = filter;
                _enumerateBackwards = enumerateBackwards;
            }

            public IEnumerator<Token> GetEnumerator()
            {
                return new TokenEnumerator(_lineInfo, _filter, _enumerateBackwards);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
        }
        #endregion //TokenEnumerable Class

        #region TokenEnumerator Class
        /// <summary>
        /// Each enumerator snapshots TokenCount at construction; the line is a read-only snapshot
        /// view, so the count cannot change during enumeration.
        /// </summary>
        private class TokenEnumerator : IEnumerator<Token>
        {
            private SnapshotLineInfo _lineInfo;
            private bool _enumerateBackwards;
            private Func<Token, bool> _filter;

            Token _currentToken;
            int _currentTokenIndex;
            int _tokenCount;
            bool _eofReached;

            internal TokenEnumerator(SnapshotLineInfo lineInfo, Func<Token, bool> filter, bool enumerateBackwards)
            {
                _lineInfo = lineInfo;
                _filter = filter;
                _enumerateBackwards = enumerateBackwards;
                _tokenCount = lineInfo.TokenCount;

                this.Reset();
            }

            #region IEnumerator<Token> Members

            public Token Current
            {
                get
                {
                    // Before the first MoveNext the index is at -1 or at count, so reading Current
                    // throws.
                    if (_eofReached ||
                        _currentTokenIndex < 0 ||
                        _currentTokenIndex >= _tokenCount)
                    {
                        throw new InvalidOperationException(Synetors.SyntaxParsing.Utilities.GetString("EnumeratorPassedEnd"));
                    }

                    return _currentToken;
                }
            }

            #endregion
            
            #region IDisposable Members

            public void Dispose()
            {
            }
            #endregion

            #region IEnumerator Members
            object IEnumerator.Current
            {
                get
                {
                    return this.Current;
                }
            }

            public bool MoveNext()
            {
                // A second MoveNext after the end throws instead of returning false again.
                if (_eofReached)
                    throw new InvalidOperationException("Enumerator has passed end of tokens");

                // Moves one step, then keeps stepping while the filter rejects the token. The
                // break sets _eofReached so the return value reports whether a match was found.
                do
                {
                    if (_enumerateBackwards)
                    {
                        _currentTokenIndex--;

                        if (_currentTokenIndex < 0)
                        {
                            _eofReached = true;
                            break;
                        }
                    }
                    else
                    {
                        _currentTokenIndex++;

                        if (_currentTokenIndex >= _tokenCount)
                        {
                            _eofReached = true;
                            break;
                        }
                    }

                    _currentToken = _lineInfo.GetTokenAtIndex(_currentTokenIndex);

                } while (_filter != null && !_filter(_currentToken));

                return !_eofReached;
            }

            public void Reset()
            {
                // Starts one step outside the range in the chosen direction, so the first MoveNext
                // lands on index count-1 or 0.
                if (_enumerateBackwards)
                    _currentTokenIndex = _tokenCount;
                else
                    _currentTokenIndex = -1;

                _eofReached = false;
            }
            #endregion
        }
        #endregion //TokenEnumerator Class

        #region IEquatable<SnapshotLineInfo> Members

        bool IEquatable<SnapshotLineInfo>.Equals(SnapshotLineInfo other)
        {
            return this == other;
        }

        #endregion // IEquatable<SnapshotLineInfo> Members
    }

}
