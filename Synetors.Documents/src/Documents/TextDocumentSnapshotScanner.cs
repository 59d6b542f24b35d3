namespace Synetors.Documents
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Synetors.SyntaxParsing;

    /// <summary>
    /// Represents a scanner that can be used to enumerate the characters of a <see cref="TextDocumentSnapshot"/> instance. Unlike a typical enumerator, this
    /// scanner provides access to both the characters of a document and the syntax-related properties of the characters that the scanner is currently pointing at.
    /// </summary>
    /// <seealso cref="TextDocumentSnapshot.GetScanner(int)"/>
    public class TextDocumentSnapshotScanner
    {
        #region Private Variables

        /// <summary>
        /// The thread that created the scanner; Verify throws InvalidOperationException whenever
        /// any other thread touches the instance, so a scanner can never be shared across threads.
        /// </summary>
        private Thread _thread;
        private TextDocumentSnapshot _snapshot;
        private int _offset;
        /// <summary>
        /// Offset at which CurrentWord was last resolved. It starts at -1 so the first read always
        /// computes a word, because a valid offset is never negative.
        /// </summary>
        private int _currentTokenWordLastOffsetCheck = -1;
        /// <summary>
        /// Cached line, token and word for the current offset. They are filled lazily by their
        /// properties and cleared by the CurrentOffset setter once the new offset falls outside
        /// them.
        /// </summary>
        private SnapshotLineInfo? _currentLine;
        private Token? _currentToken;
        private Word? _currentWord;
        /// <summary>
        /// Word table of _currentTokenWordSource, with _currentTokenWordIndex pointing into it, or
        /// -1 when the offset is not inside any of its words.
        /// </summary>
        private TokenWord[] _currentTokenWords;
        private Token _currentTokenWordSource;
        private int _currentTokenWordIndex;
        /// <summary>
        /// Enumerators are kept between calls so that repeated SeekTo or Peek calls in the same
        /// direction continue from where they stopped instead of restarting a scan. Each one is
        /// checked against the current item before reuse and disposed when it no longer matches.
        /// </summary>
        private IEnumerator<SnapshotLineInfo> _forwardLineEnumerator;
        private IEnumerator<Token> _forwardTokenEnumerator;
        private IEnumerator<Word> _forwardWordEnumerator;
        private IEnumerator<SnapshotLineInfo> _backwardLineEnumerator;
        private IEnumerator<Token> _backwardTokenEnumerator;
        private IEnumerator<Word> _backwardWordEnumerator;

        #endregion Private Variables

        #region Constructor

        /// <summary>
        /// Internal construction binds the scanner to the given snapshot and to the calling thread;
        /// a null snapshot is rejected here so Verify can treat a null snapshot as the disposed
        /// state.
        /// </summary>
        internal TextDocumentSnapshotScanner(TextDocumentSnapshot snapshot)
        {
            if (snapshot == null)
            {
                throw new ArgumentNullException("snapshot");
            }

            _snapshot = snapshot;
            _thread = Thread.CurrentThread;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets the character at the scanner's current offset.
        /// </summary>
        /// <value>The character at the scanner's current offset.</value>
        /// <seealso cref="CurrentOffset"/>
        /// <seealso cref="TextDocumentSnapshot.Length"/>
        /// <remarks>
        /// <p class="body">This property allows you to access the character at the scanner's current offset, and is a key mechanism for enumerating the
        /// characters of a document. Often, it will be used with the <see cref="CurrentOffset"/> property of the scanner instance to enumerate the document
        /// and do some processing at each character.</p>
        /// <p class="body">The scanner's current offset is initially set to 0 and represents the first character of the document.</p>
        /// <p class="body">You can set the scanner's current offset to an arbitrary position to avoid enumerating the document linearly, or use one of the
        /// <b>SeekTo</b> methods to change the scanner's current offset to an item such as the start of a line at a specific index, a token
        /// or a word.</p>
        /// </remarks>
        public char CurrentCharacter
        {
            get
            {
                this.Verify();
                // No range check here: at an offset equal to the snapshot length the result
                // depends entirely on the buffer's GetCharacter.
                return _snapshot.TokenLineBuffer.GetCharacter(_offset);
            }
        }

        /// <summary>
        /// Gets the line at the scanner's current offset.
        /// </summary>
        /// <value>A structure containing information about the line.</value>
        /// <seealso cref="CurrentOffset"/>
        /// <seealso cref="TextDocumentSnapshot.TokenLineBuffer"/>
        /// <remarks>
        /// <p class="body">This property allows access to the line at the scanner's current offset. Often, it will be used with the <see cref="CurrentOffset"/> property
        /// of the scanner instance to enumerate the document and do some processing at each line.</p>
        /// <p class="body">The scanner's current offset is initially set to 0 and represents the first line of the document.</p>
        /// <p class="body">You can set the scanner's current offset to an arbitrary position to avoid enumerating the document linearly, or use one of the
        /// <b>SeekTo</b> methods to change the scanner's current offset to an item such as the start of a line at a specific index, a token
        /// or a word.</p>
        /// </remarks>
        public SnapshotLineInfo CurrentLine
        {
            get
            {
                this.Verify();
                // The line is computed only once per offset range; the CurrentOffset setter
                // invalidates it when the new offset leaves the cached line.
                if (!_currentLine.HasValue)
                {
                    _currentLine = this.GetLineAtOffset(_offset);
                }

                return _currentLine.Value;
            }
        }

        /// <summary>
        /// Gets or sets the current offset within the snapshot.
        /// </summary>
        /// <value>A zero-based character offset that identifies the item of interest. This initial value is 0.</value>
        /// <exception cref="System.ArgumentOutOfRangeException"><i>value</i> is negative or greater than <see cref="TextDocumentSnapshot.Length"/>.</exception>
        public int CurrentOffset
        {
            get { return _offset; }
            set
            {
                this.Verify();
                // Assigning the same offset is a no-op, so it neither throws when the scanner is
                // locked nor drops any cache.
                if (value != _offset)
                {
                    this.VerifyNotLocked();
                    // Length itself is accepted as a valid position, one past the last character,
                    // so a scan can rest at the end of the document.
                    if (value < 0 || value > _snapshot.Length)
                    {
                        throw new ArgumentOutOfRangeException("CurrentOffset");
                    }

                    _offset = value;

                    // Clear cached properties that are no longer valid...
                    int lineOffset;
                    // lineOffset only matters when a line is cached; the 0 fallback is never
                    // compared against anything.
                    if (_currentLine.HasValue)
                    {
                        SnapshotLineInfo line = _currentLine.Value;
                        lineOffset = line.OverallOffset;
                    }
                    else
                    {
                        lineOffset = 0;
                    }

                    if (_currentLine.HasValue)
                    {
                        // The line is kept when its start is at or before the offset and the
                        // offset lies before the line's end. For example, a line at 10 with length
                        // 5 stays cached for offsets 10 through 14 and is dropped at 15.
                        if (lineOffset > _offset || (lineOffset + _currentLine.Value.Length) <= _offset)
                        {
                            _currentLine = null;
                        }
                    }

                    if (_currentToken.HasValue)
                    {
                        Token tkn = _currentToken.Value;
                        int tokenOffset = tkn.OverallOffset;
                        // The token always starts after the new offset in this case, so it can
                        // never be current, and no other checks are needed.
                        if (tokenOffset > _offset)
                        {
                            _currentToken = null;
                            return;
                        }

                        // The cached token is dropped once the offset has moved past its span.
                        // For a token at 20 with length 4, the token is cleared at offset 24 and
                        // kept at 23.
                        if ((tokenOffset + tkn.Length) <= _offset)
                        {
                            _currentToken = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the token at the scanner's current offset.
        /// </summary>
        /// <value>An instance of <see cref="Token"/>, which identifies the token.</value>
        /// <exception cref="System.InvalidOperationException">The scanner is accessed from a thread other than the one that created it.</exception>
        /// <seealso cref="CurrentOffset"/>
        /// <seealso cref="TextDocumentSnapshot.GetTokens(int, Func{Token, bool}, bool)"/>
        /// <remarks>
        /// <p class="body">This property allows access to the token at the scanner's current offset. Often, it will be used with the <see cref="CurrentOffset"/> property
        /// of the scanner instance when enumerating the document and doing some processing as the tokens are encountered.</p>
        /// </remarks>
        public Token CurrentToken
        {
            get
            {
                this.Verify();
                if (!_currentToken.HasValue)
                {
                    // A token is looked up relative to its line, so the line has to be resolved
                    // first. For example, offset 57 on a line starting at 50 asks the line for
                    // relative offset 7.
                    SnapshotLineInfo line = this.CurrentLine;
                    int relativeOffset = _offset - line.OverallOffset;
                    _currentToken = line.GetTokenAtOffset(relativeOffset, true);
                }

                return _currentToken.Value;
            }
        }

        /// <summary>
        /// Gets the word at the scanner's current offset.
        /// </summary>
        /// <value>An instance of <see cref="Word"/> or null if there is no word at the current offset.</value>
        /// <exception cref="System.InvalidOperationException">The scanner is accessed from a thread other than the one that created it.</exception>
        /// <seealso cref="CurrentOffset"/>
        /// <remarks>
        /// <p class="body">This property allows access to the word at the scanner's current offset. Often, it will be used with the <see cref="CurrentOffset"/> property
        /// of the scanner instance when enumerating the document and processing words as they are encountered.</p>
        /// <p class="body">The words are taken from the <see cref="Token.GetWords()">words</see> of the token at the scanner's current offset.</p>
        /// </remarks>
        public Word? CurrentWord
        {
            get
            {
                this.Verify();
                // Repeated reads at the same offset return the cached word, which can be null,
                // without touching the token.
                if (_currentTokenWordLastOffsetCheck == _offset)
                {
                    return _currentWord;
                }

                _currentTokenWordLastOffsetCheck = _offset;

                Token? currentToken = this.CurrentToken;
                if (currentToken.HasValue)
                {
                    Token tkn = currentToken.Value;

                    // A new token replaces the word table. For the same token, the cached word
                    // index is reused while the offset still lies within that word.
                    if (tkn != _currentTokenWordSource)
                    {
                        _currentTokenWordSource = tkn;
                        _currentTokenWords = tkn.GetWords();
                        _currentTokenWordIndex = -1;
                    }
                    else
                    {
                        if (this.VerifyCachedWord() == true)
                            return _currentWord;

                        _currentTokenWordIndex = -1;
                    }

                    _currentWord = null;
                    // A negative index means the offset sits between words inside the token, for
                    // example on whitespace, and the result is then null.
                    _currentTokenWordIndex = TextDocumentSnapshot.GetWordIndexFromOffset(tkn, _currentTokenWords, _offset);

                    if (_currentTokenWordIndex >= 0)
                    {
                        _currentWord = _snapshot.CreateWordAtIndex(tkn, _currentTokenWords, _currentTokenWordIndex);
                    }
                }
                else
                {
                    _currentWord = null;
                }

                return _currentWord;
            }
        }

        /// <summary>
        /// Gets a reference to the snapshot.
        /// </summary>
        /// <value>An instance of <see cref="TextDocumentSnapshot"/>.</value>
        public TextDocumentSnapshot Snapshot
        {
            get { return _snapshot; }
        }
        #endregion Properties

        #region Internal Properties
        internal bool IsLocked { get; set; }
        #endregion Internal Properties

        #region Methods

        #region Public Methods
        /// <summary>
        /// Peeks at the next token of the snapshot but does not change the scanner's current offset.
        /// </summary>
        /// <returns>An instance of <see cref="Token"/> or null if there are no more tokens in the snapshot.</returns>
        /// <param name="filter">An optional predicate that can be used to look for a specific token that meets certain criteria.</param>
        /// <remarks>
        /// <p class="body">This method lets you peek at the next token without affecting the <see cref="CurrentOffset"/> of the scanner instance.
        /// This is useful if you want to look at the next tokens without modifying the state of the scanner instance.</p>
        /// <p class="body">An <i>optional</i> predicate may be specified that can be used to restrict the tokens returned to only those that meet
        /// certain criteria. If no predicate is used, then the token following the token at the scanner's current offset will be returned.</p>
        /// </remarks>
        public Token? PeekNextToken(Func<Token, bool> filter = null)
        {
            // An empty document has no neighbouring tokens or words, so all Peek methods return
            // null before any token lookup happens.
            if (_snapshot.Length == 0)
            {
                return null;
            }
            return this.PeekTokenHelper(false, filter);
        }

        /// <summary>
        /// Peeks at the next word of the snapshot but does not change the scanner's current offset.
        /// </summary>
        /// <returns>An instance of <see cref="Word"/> or null if there are no more words in the snapshot.</returns>
        /// <remarks>
        /// <p class="body">This method lets you peek at the next word of the snapshot without affecting the <see cref="CurrentOffset"/> of the scanner instance.
        /// This is useful if you want to look at the next word without modifying the state of the scanner instance.</p>
        /// </remarks>
        public Word? PeekNextWord()
        {
            if (_snapshot.Length == 0)
            {
                return null;
            }
            return this.PeekWordHelper(false);
        }

        /// <summary>
        /// Peeks at the previous token of the snapshot but does not change the scanner's current offset.
        /// </summary>
        /// <returns>An instance of <see cref="Token"/> or null if there are no previous tokens in the snapshot.</returns>
        /// <param name="filter">An optional predicate that can be used to look for a specific token that meets certain criteria.</param>
        /// <remarks>
        /// <p class="body">This method lets you peek at the previous token of the snapshot without affecting the <see cref="CurrentOffset"/> of the scanner instance.
        /// This is useful if you want to look at the previous token without modifying the state of the scanner instance.</p>
        /// <p class="body">An <i>optional</i> predicate may be specified that can be used to restrict the tokens returned to only those that meet
        /// certain criteria. If no predicate is used, then the token preceding the token at the scanner's current offset will be returned.</p>
        /// </remarks>
        public Token? PeekPreviousToken(Func<Token, bool> filter = null)
        {
            if (_snapshot.Length == 0)
            {
                return null;
            }
            return this.PeekTokenHelper(true, filter);
        }

        /// <summary>
        /// Peeks at the previous word of the snapshot but does not change the scanner's current offset.
        /// </summary>
        /// <returns>An instance of <see cref="Word"/> or null if there are no previous words in the snapshot.</returns>
        /// <remarks>
        /// <p class="body">This method lets you peek at the previous word of the snapshot without affecting the <see cref="CurrentOffset"/> of the scanner instance.
        /// This is useful if you want to look at the previous word without modifying the state of the scanner instance.</p>
        /// </remarks>
        public Word? PeekPreviousWord()
        {
            if (_snapshot.Length == 0)
            {
                return null;
            }
            return this.PeekWordHelper(true);
        }

        /// <summary>
        /// Sets the scanner's current offset to the end of the document.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use this method to set the scanner's current offset to the last character in the document.</p>
        /// </remarks>
        public void SeekToEnd()
        {
            this.Verify();
            this.VerifyNotLocked();
            // The end is the last character (Length - 1), not Length, and it is clamped to 0 so an
            // empty document does not produce -1.
            this.CurrentOffset = Math.Max(_snapshot.Length - 1, 0);
        }

        /// <summary>
        /// Sets the scanner's current offset to the start of the line at the specified index.
        /// </summary>
        /// <param name="lineIndex">A zero-based index that indicates the line at which to set the current offset.</param>
        /// <returns>True if the offset was set properly; otherwise false if the <i>lineIndex</i> isn't valid.</returns>
        /// <remarks>
        /// <p class="body">Use this method to set the scanner's current offset to the start of a line at a specific index.</p>
        /// </remarks>
        public bool SeekToLine(int lineIndex)
        {
            this.Verify();
            this.VerifyNotLocked();
            // Out-of-range indexes return false rather than throwing, in keeping with the other
            // SeekTo methods.
            if (lineIndex < 0 || lineIndex >= _snapshot.LineCount)
            {
                return false;
            }

            LineInfo line = _snapshot.TokenLineBuffer.GetLineAtIndex(lineIndex);
            this.CurrentOffset = line.OverallOffset;
            return true;
        }

        /// <summary>
        /// Sets the scanner's current offset to the start or end of a line relative to the current one.
        /// </summary>
        /// <param name="scanType">A <b>LineScanType</b> enumeration that describes what line to position relative to the current one.</param>
        /// <returns>True if the offset was set properly; otherwise false if the <i>scanType</i> isn't valid or the line requested doesn't exist.</returns>
        /// <remarks>
        /// <p class="body">Use this method to set the scanner's current offset to a line relative to the scanner's current offset.</p>
        /// <p class="body">A <i>scanType</i> of <b>CurrentLineEnd</b>, <b>NextLineEnd</b> or <b>PreviousLineEnd</b> will set the <b>CurrentOffset</b> of the scanner
        /// to the last character in the line. For a line without characters this will simply set the <i>CurrentOffset</i> to the line's start offset.</p>
        /// <p class="body">A <i>scanType</i> of <b>CurrentLineStart</b>, <b>NextLineStart</b>, <b>PreviousLineStart</b> will set the <b>CurrentOffset</b>
        /// of the scanner to the start of the specified line.</p>
        /// </remarks>
        public bool SeekToLine(LineScanType scanType)
        {
            this.Verify();
            this.VerifyNotLocked();

            // An empty document always fails here, even for CurrentLineStart, so this method never
            // moves in that case.
            if (_snapshot.Length == 0)
            {
                return false;
            }
            SnapshotLineInfo currentLine = this.CurrentLine;

            switch (scanType)
            {
                case LineScanType.CurrentLineEnd:
                    // Moves to the line's last character; for an empty line, Math.Max keeps it at
                    // the line start. For example, a line at 30 with length 6 ends at 35.
                    this.CurrentOffset = currentLine.OverallOffset + Math.Max(currentLine.Length - 1, 0);
                    return true;

                case LineScanType.CurrentLineStart:
                    this.CurrentOffset = currentLine.OverallOffset;
                    return true;

                case LineScanType.NextLineEnd:
                case LineScanType.NextLineStart:
                    {
                        int currentLength = currentLine.Length;
                        int currentOffset = currentLine.OverallOffset;

                        // The current line reaches the end of the document, so there is no
                        // following line to enumerate.
                        if ((currentOffset + currentLength) >= _snapshot.Length)
                        {
                            // Current line is last line, lets see if that has any tokens

                            if (currentLine.Length == 0)
                            {
                                // No tokens or length so it must be last line in file...
                                return false;
                            }

                            // The last token decides the result. If it is the end-of-stream token,
                            // there is nothing past it, so the method fails; otherwise the offset
                            // moves to Length.
                            Token lastToken = currentLine.GetTokenAtIndex(currentLine.TokenCount - 1);

                            if (lastToken.IsEndOfStream)
                            {
                                return false;
                            }

                            // Line has a length so assume it must be at end of file...
                            this.CurrentOffset = _snapshot.Length;
                            return true;
                        }

                        // Didn't move to a new line yet so check to see if we have an enumerator
                        if (_forwardLineEnumerator != null)
                        {
                            // Reusing the enumerator requires that its Current still be the line
                            // the scanner is on. Any other seek in between breaks that, and the
                            // enumerator is then rebuilt.
                            SnapshotLineInfo enumLine = _forwardLineEnumerator.Current;

                            // Make sure it's the right line...
                            if (enumLine != currentLine)
                            {
                                // Line didn't match so we got the wrong enumerator for the task...whatever user is doing they
                                // are switching up the scanner operations so just abort everything for now
                                this.DisposeForwardLineEnumerator();
                            }
                        }

                        // Do we have an enumerator yet?
                        if (_forwardLineEnumerator == null)
                        {
                            // No enumerator yet so create one and move forward to the first line which should be our start line...
                            _forwardLineEnumerator = _snapshot.GetLines(currentLine.LineIndex, false).GetEnumerator();
                            // The first MoveNext yields the start line itself, so a second
                            // MoveNext is needed to reach the next line.
                            if (_forwardLineEnumerator.MoveNext() == false)
                            {
                                this.DisposeForwardLineEnumerator();
                                return false; // no lines since we should always have 1 even when snapshot has 0 total length
                            }
                        }

                        // Move to the next line and store it
                        if (_forwardLineEnumerator.MoveNext() == false)
                        {
                            this.DisposeForwardLineEnumerator();
                            return false; // no more lines?
                        }

                        // The line is cached before CurrentOffset is set, so the setter's range
                        // check keeps it instead of recomputing it from the offset.
                        _currentLine = _forwardLineEnumerator.Current;
                        if (scanType == LineScanType.NextLineEnd)
                        {
                            this.CurrentOffset = _currentLine.Value.OverallOffset + Math.Max(_currentLine.Value.Length - 1, 0);
                        }
                        else
                        {
                            this.CurrentOffset = _currentLine.Value.OverallOffset;
                        }
                        return true;
                    }

                case LineScanType.PreviousLineEnd:
                case LineScanType.PreviousLineStart:
                    // Only the first line starts at offset 0, so no earlier line exists.
                    if (currentLine.OverallOffset == 0)
                    {
                        // At start offset, so nothing more to move to.
                        return false;
                    }

                    // Didn't move to a new line yet so check to see if we have an enumerator
                    if (_backwardLineEnumerator != null)
                    {
                        SnapshotLineInfo enumLine = _backwardLineEnumerator.Current;

                        // Make sure it's the right line...
                        if (enumLine != currentLine)
                        {
                            // Line didn't match so we got the wrong enumerator for the task...whatever user is doing they
                            // are switching up the scanner operations so just abort everything for now
                            this.DisposeBackwardLineEnumerator();
                        }
                    }

                    // Do we have an enumerator yet?
                    if (_backwardLineEnumerator == null)
                    {
                        // No enumerator yet so create one and move forward to the first line which should be our start line...
                        _backwardLineEnumerator = _snapshot.GetLines(currentLine.LineIndex, true).GetEnumerator();
                        // As in the forward case, the first MoveNext yields the start line and the
                        // following MoveNext reaches the line before it.
                        if (_backwardLineEnumerator.MoveNext() == false)
                        {
                            this.DisposeBackwardLineEnumerator();
                            return false; // no lines since we should always have 1 even when snapshot has 0 total length
                        }
                    }

                    // Move to the next line and store it
                    if (_backwardLineEnumerator.MoveNext() == false)
                    {
                        this.DisposeBackwardLineEnumerator();
                        return false; // no more lines?
                    }

                    // The line is cached before the offset changes so the setter keeps it.
                    _currentLine = _backwardLineEnumerator.Current;
                    if (scanType == LineScanType.PreviousLineEnd)
                    {
                        this.CurrentOffset = _currentLine.Value.OverallOffset + Math.Max(_currentLine.Value.Length - 1, 0);
                    }
                    else
                    {
                        this.CurrentOffset = _currentLine.Value.OverallOffset;
                    }
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets the scanner's current offset to the first character of the document.
        /// </summary>
        /// <remarks>
        /// <p class="body">Use this method to set the scanner's current offset to the first character in the document.</p>
        /// </remarks>
        public void SeekToStart()
        {
            this.Verify();
            this.VerifyNotLocked();
            this.CurrentOffset = 0;
        }

        /// <summary>
        /// Sets the scanner's current offset to the start or end of one of the snapshot's tokens.
        /// </summary>
        /// <param name="scanType">An enumeration that identifies whether to scan forward or backward and whether to return the start or end of the token.</param>
        /// <param name="filter">An optional predicate that can be used to look for a specific token that meets certain criteria.</param>
        /// <returns><b>True</b> if the offset was set properly; otherwise <b>false</b> if the <i>scanType</i> isn't valid or there is no next or
        /// previous token based upon what was specified or, if a <i>filter</i> was specified, we could not match the token.</returns>
        /// <remarks>
        /// <p class="body">A <i>scanType</i> of <b>CurrentTokenEnd</b>, <b>NextTokenEnd</b> or <b>PreviousTokenEnd</b> will set the <b>CurrentOffset</b> of the scanner to the
        /// last character in the token.</p>
        /// <p class="body">A <i>scanType</i> of <b>CurrentTokenStart</b>, <b>NextTokenStart</b> or <b>PreviousTokenStart</b> will set the <b>CurrentOffset</b>
        /// of the scanner to the start of the specified token.</p>
        /// <p class="body">An <i>optional</i> predicate may be specified that can be used to restrict the <see cref="SeekToToken"/> operation to only those tokens
        /// that meets certain criteria. If no predicate is used then the next or previous token relative to the scanner's current offset is always used.</p>
        /// <p class="note"><b>Note: </b>If a <i>scanType</i> of <b>CurrentTokenEnd</b> or <b>CurrentTokenStart</b> is used, then no <i>filter</i> can also be
        /// specified and a <b>System.InvalidOperationException</b> will be thrown if you attempt to do so.</p>
        /// </remarks>
        public bool SeekToToken(TokenScanType scanType, Func<Token, bool> filter = null)
        {
            this.Verify();
            this.VerifyNotLocked();

            Token? searchToken = null;
            Token currentToken;
            IEnumerator<Token> tokenEnumerator = null;

            switch (scanType)
            {
                // For some operations, a search is unneeded...
                case TokenScanType.CurrentTokenEnd:
                case TokenScanType.CurrentTokenStart:
                    // Current-token seeks do no search, so a filter would be silently meaningless;
                    // it is rejected instead.
                    if (filter != null)
                    {
                        throw new InvalidOperationException("Can't supply filter with SeekToToken 'CurrentTokenStart' or 'CurrentTokenEnd'");
                    }

                    searchToken = this.CurrentToken;
                    // A zero-length token leaves the offset where it is and still reports success.
                    if (searchToken.Value.Length == 0)
                    {
                        // Token is EndOfStream which has zero length so not much they can do...
                        return true;
                    }

                    if (scanType == TokenScanType.CurrentTokenStart)
                    {
                        this.CurrentOffset = searchToken.Value.OverallOffset;
                    }
                    else
                    {
                        // Current token end...
                        this.CurrentOffset = searchToken.Value.OverallOffset + Math.Max(searchToken.Value.Length - 1, 0);
                    }
                    return true;

                // For the next/previous operations we must search...
                default:
                    if (_snapshot.Length == 0)
                    {
                        return false;
                    }

                    // Get current token and start offset
                    currentToken = this.CurrentToken;
                    SnapshotLineInfo line = this.CurrentLine;

                    switch (scanType)
                    {
                        case TokenScanType.NextTokenEnd:
                        case TokenScanType.NextTokenStart:
                            {
                                // Didn't find yet so check to see if we have an enumerator
                                if (_forwardTokenEnumerator != null)
                                {
                                    Token enumToken = _forwardTokenEnumerator.Current;

                                    // Make sure it's the right token...
                                    if (enumToken != currentToken)
                                    {
                                        // Token didn't match so we got the wrong enumerator for the task...whatever user is doing they
                                        // are switching up the scanner operations so just abort everything for now
                                        this.DisposeForwardTokenEnumerator();
                                    }
                                }

                                // Do we have an enumerator yet?
                                if (_forwardTokenEnumerator == null)
                                {
                                    // No enumerator yet so create one and move forward to the first token which should be our start token...
                                    _forwardTokenEnumerator = _snapshot.GetTokens(currentToken.OverallOffset, null, false).GetEnumerator();
                                    // The first MoveNext yields the current token itself, and the
                                    // loop below advances past it.
                                    if (_forwardTokenEnumerator.MoveNext() == false)
                                    {
                                        this.DisposeForwardTokenEnumerator();
                                        return false; // no tokens since we should always have 1 even when snapshot has 0 total length
                                    }
                                }
                                tokenEnumerator = _forwardTokenEnumerator;
                                break;
                            }

                        case TokenScanType.PreviousTokenEnd:
                        case TokenScanType.PreviousTokenStart:
                            {
                                // Didn't find yet so check to see if we have an enumerator
                                if (_backwardTokenEnumerator != null)
                                {
                                    Token enumToken = _backwardTokenEnumerator.Current;

                                    // Make sure it's the right token...
                                    if (enumToken != currentToken)
                                    {
                                        // Token didn't match so we got the wrong enumerator for the task...whatever user is doing they
                                        // are switching up the scanner operations so just abort everything for now
                                        this.DisposeBackwardTokenEnumerator();
                                    }
                                }

                                // Do we have an enumerator yet?
                                if (_backwardTokenEnumerator == null)
                                {
                                    // No enumerator yet so create one and move forward to the first token which should be our start token...
                                    _backwardTokenEnumerator = _snapshot.GetTokens(currentToken.OverallOffset, null, true).GetEnumerator();
                                    if (_backwardTokenEnumerator.MoveNext() == false)
                                    {
                                        this.DisposeBackwardTokenEnumerator();
                                        return false; // no tokens since we should always have 1 even when snapshot has 0 total length
                                    }
                                }
                                tokenEnumerator = _backwardTokenEnumerator;
                                break;
                            }
                    }

                    // Every token rejected by the filter is consumed from the shared enumerator,
                    // so the enumerator stays positioned on the matched token for the next call.
                    while (tokenEnumerator.MoveNext())
                    {
                        searchToken = tokenEnumerator.Current;
                        if (searchToken.HasValue == false)
                        {
                            return false;
                        }

                        if (filter != null && filter(searchToken.Value) == false)
                        {
                            // Didn't match the filter so keep going...
                            searchToken = null;
                            continue;
                        }

                        // We set the current token since it's used inside the loop...
                        _currentToken = searchToken;
                        switch (scanType)
                        {
                            case TokenScanType.NextTokenStart:
                            case TokenScanType.PreviousTokenStart:
                                this.CurrentOffset = searchToken.Value.OverallOffset;
                                return true;

                            case TokenScanType.NextTokenEnd:
                            case TokenScanType.PreviousTokenEnd:
                                this.CurrentOffset = searchToken.Value.OverallOffset + Math.Max(searchToken.Value.Length - 1, 0);
                                return true;
                        }
                    }
                    break;
            }

            // Failed to find it...
            if (scanType == TokenScanType.NextTokenStart || scanType == TokenScanType.NextTokenEnd)
            {
                this.DisposeForwardTokenEnumerator();
            }
            else
            {
                this.DisposeBackwardTokenEnumerator();
            }

            return false;
        }

        /// <summary>
        /// Sets the scanner's current offset to the start or end of one of the snapshot's words.
        /// </summary>
        /// <param name="scanType">An enumeration that identifies whether to scan forward or backward and whether to return the start or end of the word.</param>
        /// <returns>True if the offset was set properly; otherwise false if the <i>scanType</i> isn't valid or there is no next or previous word
        /// based upon what was specified.</returns>
        public bool SeekToWord(WordScanType scanType)
        {
            this.Verify();
            this.VerifyNotLocked();

            // The word seeks depend on the current token's word table, which reading CurrentWord
            // fills in along with _currentTokenWordIndex.
            Token? thisToken = this.CurrentToken;
            if (!thisToken.HasValue)
            {
                return false;
            }
            Word? thisWord = this.CurrentWord;

            // For some operations, a search is unneeded...
            switch (scanType)
            {
                case WordScanType.CurrentWordEnd:
                case WordScanType.CurrentWordStart:
                    // The offset is not inside a word of the current token, so no current word
                    // boundary exists.
                    if (_currentTokenWordIndex < 0)
                    {
                        return false;
                    }

                    TokenWord currentTokenWord = _currentTokenWords[_currentTokenWordIndex];

                    if (scanType == WordScanType.CurrentWordStart)
                    {
                        this.CurrentOffset = thisToken.Value.OverallOffset + currentTokenWord.RelativeOffset;
                    }
                    else
                    {
                        // Current word end...
                        this.CurrentOffset = thisToken.Value.OverallOffset + currentTokenWord.RelativeOffset + Math.Max(currentTokenWord.Length - 1, 0);
                    }
                    return true;

                // For the next/previous operations we must search...
                default:
                    {
                        bool enumerateBackwards;
                        bool returnLast;

                        switch (scanType)
                        {
                            case WordScanType.NextWordStart:
                                enumerateBackwards = false;
                                returnLast = false;
                                break;

                            case WordScanType.NextWordEnd:
                                enumerateBackwards = false;
                                returnLast = true;
                                break;

                            case WordScanType.PreviousWordEnd:
                                enumerateBackwards = true;
                                returnLast = true;
                                break;

                            // Any unrecognised scan type is treated as PreviousWordStart.
                            case WordScanType.PreviousWordStart:
                            default:
                                enumerateBackwards = true;
                                returnLast = false;
                                break;
                        }

                        // The loop runs at most once; it only serves to test whether a
                        // neighbouring word exists.
                        while ((thisWord = this.PeekWordHelper(enumerateBackwards)).HasValue)
                        {
                            SnapshotSpan span = thisWord.Value.Span;

                            if (returnLast)
                            {
                                // Span.End is exclusive, so the last character is End - 1.
                                this.CurrentOffset = (int)(span.End - 1);
                            }
                            else
                            {
                                this.CurrentOffset = (int)span.Start;
                            }

                            // Success is decided by re-resolving the word at the new offset, not
                            // by the peeked word alone.
                            thisWord = this.CurrentWord;
                            return (thisWord != null);
                        }
                    }
                    return false;
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Builds a word from the cached word table of the current token; the caller must make sure
        /// _currentTokenWords belongs to that token.
        /// </summary>
        private Word? CreateWordAtIndex(int index)
        {
            Token? currentToken = this.CurrentToken;
            if (!currentToken.HasValue)
            {
                return null;
            }

            return _snapshot.CreateWordAtIndex(currentToken.Value, _currentTokenWords, index);
        }

        private void DisposeBackwardLineEnumerator()
        {
            if (_backwardLineEnumerator != null)
            {
                _backwardLineEnumerator.Dispose();
                _backwardLineEnumerator = null;
            }
        }

        private void DisposeBackwardTokenEnumerator()
        {
            if (_backwardTokenEnumerator != null)
            {
                _backwardTokenEnumerator.Dispose();
                _backwardTokenEnumerator = null;
            }
        }

        private void DisposeBackwardWordEnumerator()
        {
            if (_backwardWordEnumerator != null)
            {
                _backwardWordEnumerator.Dispose();
                _backwardWordEnumerator = null;
            }
        }

        private void DisposeForwardLineEnumerator()
        {
            if (_forwardLineEnumerator != null)
            {
                _forwardLineEnumerator.Dispose();
                _forwardLineEnumerator = null;
            }
        }

        private void DisposeForwardTokenEnumerator()
        {
            if (_forwardTokenEnumerator != null)
            {
                _forwardTokenEnumerator.Dispose();
                _forwardTokenEnumerator = null;
            }
        }

        private void DisposeForwardWordEnumerator()
        {
            if (_forwardWordEnumerator != null)
            {
                _forwardWordEnumerator.Dispose();
                _forwardWordEnumerator = null;
            }
        }

        /// <summary>
        /// Always returns a value; the nullable type only matches the _currentLine cache.
        /// </summary>
        private SnapshotLineInfo? GetLineAtOffset(int offset)
        {
            return new SnapshotLineInfo(_snapshot, _snapshot.TokenLineBuffer.GetLineAtOffset(offset));
        }

        /// <summary>
        /// Returns the nearest token in the given direction that differs from the current token and
        /// passes the filter, without moving the scanner. A new enumeration is started on every
        /// call.
        /// </summary>
        private Token? PeekTokenHelper(bool enumerateBackwards, Func<Token, bool> filter)
        {
            this.Verify();
            Token currentToken = this.CurrentToken;

            if (enumerateBackwards)
            {
                // A token starting at offset 0 has nothing before it.
                if (currentToken.OverallOffset == 0)
                {
                    return null;
                }
            }
            else if ((currentToken.OverallOffset + Math.Max(_currentToken.Value.Length, 1)) == _snapshot.Length)
            {
                return null;
            }

            // The current token is excluded by the predicate, so the first token yielded is always
            // a neighbour and not the token under the offset.
            foreach (Token token in _snapshot.GetTokens(CurrentOffset, tkn => ((tkn != currentToken) && (filter == null || filter(tkn))), enumerateBackwards))
            {
                return token;
            }
            return null;
        }

        /// <summary>
        /// Looks first for a sibling word within the current token, and only then enumerates words
        /// in neighbouring tokens. The scanner's offset is not moved.
        /// </summary>
        private Word? PeekWordHelper(bool enumerateBackwards)
        {
            this.Verify();

            Token? currentToken = this.CurrentToken;
            if (!currentToken.HasValue)
            {
                return null;
            }

            Word? word = this.CurrentWord;

            // see if we can find a sibling word that is not visible via enumeration
            int nextWordIndex = -1;
            // When the offset is between words, the nearest word on the requested side is searched
            // for instead of stepping from a word index.
            if (!word.HasValue)
            {
                if (_currentTokenWords != null && _currentTokenWords.Length > 0)
                {
                    nextWordIndex = TextDocumentSnapshot.GetSiblingWordIndexFromOffset(currentToken.Value, _currentTokenWords, _offset, enumerateBackwards);
                }
            }
            else
            {
                nextWordIndex = TextDocumentSnapshot.GetNextWordIndex(_currentTokenWords, _currentTokenWordIndex, enumerateBackwards);
            }

            if (nextWordIndex >= 0)
            {
                word = this.CreateWordAtIndex(nextWordIndex);
                if (word.HasValue)
                {
                    return word;
                }
            }

            // If we get here, it means that we couldn't find a sibling word within the
            // current token, so let's look at token enumeration.
            int startOffset;
            // The search starts just outside the current token: its end going forward, or one
            // character before its start going backward.
            if (enumerateBackwards == false)
            {
                startOffset = _currentToken.Value.OverallOffset + currentToken.Value.Length;
            }
            else
            {
                startOffset = _currentToken.Value.OverallOffset - 1;
            }

            // The start offset is outside 0 through Length - 1, so no word can exist in that
            // direction.
            if (startOffset < 0 || startOffset > _snapshot.Length - 1)
            {
                return null;
            }

            IEnumerator<Word> wordEnumerator = null;

            if (enumerateBackwards)
            {
                if (_backwardWordEnumerator != null)
                {
                    Word? enumWord = _backwardWordEnumerator.Current;
                    SnapshotSpan span = enumWord.Value.Span;

                    int enumSpanStart = (int)span.Start;

                    // if the scanner has traveled too much backward outside of the bounds
                    // of the current enumerator, we'll rebuild it.
                    if (enumSpanStart <= startOffset || enumSpanStart > (startOffset + 200))
                    {
                        this.DisposeBackwardWordEnumerator();
                    }
                }

                if (_backwardWordEnumerator == null)
                {
                    _backwardWordEnumerator = _snapshot.GetWords(startOffset, null, enumerateBackwards).GetEnumerator();
                }
                wordEnumerator = _backwardWordEnumerator;
            }
            else
            {
                if (_forwardWordEnumerator != null)
                {
                    Word? enumWord = _forwardWordEnumerator.Current;

                    SnapshotSpan span = enumWord.Value.Span;
                    int enumSpanEnd = (int)span.End;
                    // if the scanner has traveled too much forward outside of the bounds
                    // of the current enumerator, we'll rebuild it.
                    if (enumSpanEnd >= startOffset || (enumSpanEnd + 200) < startOffset)
                    {
                        this.DisposeForwardWordEnumerator();
                    }
                }

                // see if we can move towards the next word ...
                if (_forwardWordEnumerator == null)
                {
                    _forwardWordEnumerator = _snapshot.GetWords(startOffset, null, enumerateBackwards).GetEnumerator();
                }
                wordEnumerator = _forwardWordEnumerator;
            }

            // Words that lie on the wrong side of startOffset are skipped. A backward word
            // qualifies when its last character is at or before startOffset, and a forward word
            // when its start is at or after it.
            while (wordEnumerator.MoveNext())
            {
                Word w = wordEnumerator.Current;

                if (enumerateBackwards)
                {
                    SnapshotSpan span = w.Span;
                    if ((int)(span.End - 1) <= startOffset)
                    {
                        return w;
                    }
                }
                else
                {
                    if ((int)w.Span.Start >= startOffset)
                    {
                        return w;
                    }
                }
            }

            // The enumerator is exhausted at this point, so it is dropped and the next call starts
            // fresh.
            if (enumerateBackwards)
            {
                this.DisposeBackwardWordEnumerator();
            }
            else
            {
                this.DisposeForwardWordEnumerator();
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the cached word index still covers _offset. For example, a token
        /// at 10 with a word at relative offset 2 and length 3 covers offsets 12 through 14. On a
        /// miss, the cached word and index are reset.
        /// </summary>
        private bool VerifyCachedWord()
        {
            if (_currentTokenWordIndex >= 0)
            {
                Token? currentToken = this.CurrentToken;
                if (!currentToken.HasValue)
                {
                    _currentWord = null;
                    _currentTokenWordIndex = -1;
                    return false;
                }

                TokenWord currentTokenWord = _currentTokenWords[_currentTokenWordIndex];
                int offset = currentToken.Value.OverallOffset + currentTokenWord.RelativeOffset;

                if ((offset > _offset) || ((offset + currentTokenWord.Length) <= _offset))
                {
                    _currentWord = null;
                    _currentTokenWordIndex = -1;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null snapshot is treated as disposed. Access from any thread other than the creating
        /// one is refused.
        /// </summary>
        private void Verify()
        {
            if (_snapshot == null)
            {
                throw new System.InvalidOperationException(TextDocumentUtilities.GetString("ObjectAlreadyDisposed"));
            }

            if (_thread != Thread.CurrentThread)
            {
                throw new System.InvalidOperationException(TextDocumentUtilities.GetString("ThreadAccessError", this.GetType().Name));
            }
        }

        /// <summary>
        /// A locked scanner allows reads but rejects every operation that would move the offset.
        /// </summary>
        private void VerifyNotLocked()
        {
            if (this.IsLocked)
            {
                throw new System.InvalidOperationException(TextDocumentUtilities.GetString("ScannerIsLocked"));
            }
        }
        #endregion Private Methods
        #endregion Methods
    } // TextDocumentSnapshotScanner
}
