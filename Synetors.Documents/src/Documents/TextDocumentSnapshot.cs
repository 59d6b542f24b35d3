using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.Internal;
namespace Synetors.Documents
{
	/// <summary>
	/// Represents a back upto 2GB of text. Provides access to the 'logical' document, preformed and cached parsing analysis tokens 
	/// based on TextMate grammers (e.g.: keywords, identifiers, etc.) and 'physical' representations of the document in the form of query-able
	/// lines of information (e.g.: <see cref="SnapshotLineInfo.LineIndex"/>, <see cref="SnapshotLineInfo.LineString"/>; <see cref="SnapshotLineInfo.OverallOffset"/>; 
	/// and <see cref="SnapshotLineInfo.OverallEndOffset"/>.
	/// </summary>
	public class TextDocumentSnapshot
	{
		#region Members

		TextDocument						_document;
		TextDocumentVersion					_version;
		TokenLineBufferInternal _tokenLineBuffer;
		#endregion //Members

		#region Constructor
		internal TextDocumentSnapshot(TextDocument document, TokenLineBufferInternal tokenLineBuffer, bool isCalledFromChange)
		{
			this._document = document;
			this._tokenLineBuffer = tokenLineBuffer;
			// A snapshot created by a change gets its version later through InitializeVersion,
			// which links it to the previous snapshot's version. Only an initial snapshot starts
			// at version 1 with no predecessor.
			if (!isCalledFromChange)
			{
				this._version = new TextDocumentVersion(1, this);
				this._version.InitializeSnapshot(null);
			}
		}
		#endregion //Constructor

		#region Public Methods

		#region CreateScanner

		/// <summary>
		/// Creates a text document scanner that is bound to this current snapshot, meaning that for the lifetime of the 
		/// scanner it will remain in sync with the snapshot contents.
		/// </summary>
		/// <returns>A TextDocumentSnapshotScanner instance that is tied to this snapshot.</returns>
		public TextDocumentSnapshotScanner CreateScanner()
		{
			return new TextDocumentSnapshotScanner(this);
		}
		#endregion //CreateScanner

		#region Find
		/// <summary>
		/// Finds the search results within the current snapshot (top-level document text only).
		/// </summary>
		public TextSearchResultInfo Find(TextSearchCriteria criteria, int startOffset, bool wrapIfNotFound = false, TextSpan? spanToSearch = null)
		{
			// A null span means the whole text, from 0 to Length.
			spanToSearch = spanToSearch.GetValueOrDefault(new TextSpan(0, this.Length));
			return criteria.Find(this, spanToSearch.Value, startOffset, wrapIfNotFound);
		}
		#endregion //Find

		#region FindAll
		/// <summary>
		/// Finds all the search results within the current snapshot (top-level document text only).
		/// </summary>
		/// <remarks>For performance reasons, unlike the <see cref="Find"/> method, this does NOT provide search start info for the results returned.</remarks>
		public TextSearchResultInfo FindAll(TextSearchCriteria criteria, TextSpan? spanToSearch = null)
		{
			spanToSearch = spanToSearch.GetValueOrDefault(new TextSpan(0, this.Length));
			return criteria.FindAll(this, spanToSearch.Value);
		}
		#endregion //FindAll

		#region GetLines
		/// <summary>
		/// Enumerates lines within the snapshot text.
		/// </summary>
		public IEnumerable<SnapshotLineInfo> GetLines(int startLineIndex = 0, bool enumerateBackwards = false)
		{
			return new LineEnumerable(this, startLineIndex, enumerateBackwards);
		}
		#endregion //GetLines	

		#region GetText

		/// <summary>
		/// Gets the text of the current device document within the current snapshot.
		/// </summary>
		/// <returns>The text of the device document within the snapshot.</returns>
		public string GetText()
		{
			return this.GetText(0);
		}

		/// <summary>
		/// Gets the text of the current device document within the current snapshot starting at the specified offset.
		/// </summary>
		/// <param name="start">A zero-based logical offset of the desired start of the text.</param>
		/// <returns>The text of the device document within the snapshot.</returns>
		public string GetText(int start)
		{
			// The start is not clamped here. A start greater than Length gives a negative length,
			// which is passed straight to the buffer.
			int length = this.Length - start;
			return GetText(start, length);
		}

		/// <summary>
		/// Gets the text of the current device document within the current snapshot starting at the specified offset and spanning the specified length.
		/// </summary>
		/// <param name="start">A zero-based logical offset of the desired start of the text.</param>
		/// <param name="length">The number of characters to return.</param>
		/// <returns>The text of the device document within the snapshot.</returns>
		public string GetText(int start, int length)
		{
			return this._tokenLineBuffer.GetText(start, length);
		}

		/// <summary>
		/// Gets the text of the current device document within the current snapshot spanned by the <see cref="TextSpan"/>.
		/// </summary>
		/// <param name="span">A <see cref="TextSpan"></see> which specifies the range of text to get.</param>
		/// <returns>The text of the device document within the snapshot.</returns>
		public string GetText(TextSpan span)
		{
			return this._tokenLineBuffer.GetText(span.Offset, span.Length);
		}
		#endregion //GetText	
    
		#region GetTokens
		/// <summary>
		/// Returns the enumeration of tokens contained in the specified span.
		/// </summary>
		/// <param name="span">The span for which to search.</param>
		/// <param name="filter">An optional filter used by the caller to filter the matching results.</param>
		public IEnumerable<Token> GetTokens(TextSpan span, Func<Token, bool> filter = null, bool enumerateBackwards = false)
		{
			return this._tokenLineBuffer.Tokens(span, filter, enumerateBackwards);
		}

		/// <summary>
		/// Returns the enumeration of tokens contained in the specified span.
		/// </summary>
		/// <param name="span">The span for which to search.</param>
		/// <param name="filter">An optional filter used by the caller to filter the matching results.</param>
		public IEnumerable<Token> GetTokens(SnapshotSpan span, Func<Token, bool> filter = null, bool enumerateBackwards = false)
		{
			TextSpan textSpan = new TextSpan(span.Offset, span.Length);
			return this.GetTokens(textSpan, filter, enumerateBackwards);
		}

		/// <summary>
		/// Returns the enumeration of tokens starting at the specified overall text offset within the current snapshot document.
		/// </summary>
		/// <param name="startOffset">The overall offset from which to begin enumerating tokens.</param>
		/// <param name="filter">An optional filter used by the caller to filter the matching results.</param>
		public IEnumerable<Token> GetTokens(int startOffset = 0, Func<Token, bool> filter = null, bool enumerateBackwards = false)
		{
			return this._tokenLineBuffer.Tokens(startOffset, filter, enumerateBackwards);
		}
		#endregion //GetTokens	
    
		#region IsCompatibleWith
		/// <summary>
		/// Determines if the current snapshot can be used interchangeably with another <see cref="TextDocumentSnapshot"/>.
		/// </summary>
		/// <param name="other">The other snapshot to compare against this.</param>
		/// <returns>True if the other snapshot is compatible with this one and thus can be used interchangeably 
		/// with this one; otherwise false.</returns>
		public bool IsCompatibleWith(TextDocumentSnapshot other)
		{
			// We can't compare the token buffer version because the snapshot from the change 
			// event will be a different token buffer.
			return this._document == other._document &&
				this._tokenLineBuffer.BufferId == other._tokenLineBuffer.BufferId;
		}
		#endregion //IsCompatibleWith
    
		#region LineFromIndex
		/// <summary>
		/// Gets a line from a line number.
		/// </summary>
		public SnapshotLineInfo LineFromIndex(int index)
		{
			if (index < 0 || index >= this.LineCount)
				throw new ArgumentOutOfRangeException("index");

			LineInfo lineInfo = this._tokenLineBuffer.GetLineAtIndex(index);

			return new SnapshotLineInfo(this, lineInfo);
		}
    	#endregion //LineFromIndex	
    
    	#region LineFromOffset
		/// <summary>
		/// Gets the line from a buffer position.
		/// </summary>
		public SnapshotLineInfo LineFromOffset(int offset)
		{
			// Offset equal to Length is allowed, so the position just after the last character
			// maps to the last line.
			if (offset < 0 || offset > this._tokenLineBuffer.Length)
				throw new ArgumentOutOfRangeException("offset");
			
			LineInfo lineInfo = this._tokenLineBuffer.GetLineAtOffset(offset);
			
			return new SnapshotLineInfo(this, lineInfo);
		}
		#endregion //LineFromOffset	
    
		#region LineIndexFromOffset
		/// <summary>
		/// Finds the specified line from a character position within this <see cref="TextDocumentSnapshot"/>.
		/// </summary>
		/// <param name="offset">The buffer offset of the desired line.</param>
		/// <returns>The line number corresponding to the character position.</returns>
		public int LineIndexFromOffset(int offset)
		{
			return this._tokenLineBuffer.LineIndexFromOffset(offset);
		}
		#endregion //LineIndexFromOffset	
    
		#region LocationFromOffset
		/// <summary>
		/// Returns a location from a buffer offset.
		/// </summary>
		public TextLocation LocationFromOffset(int offset)
		{
			// Out-of-range offsets are clamped rather than rejected, unlike LineFromOffset.
			// Example: with Length 50, offset 80 is treated as 50.
			if (offset < 0)
				offset = 0;

			if (offset > this.Length)
				offset = this.Length;

			var line = this.LineFromOffset(offset);

			// The column is the distance from the line's start. Example: a line starting at 40
			// with offset 47 gives column 7.
			return new TextLocation(line.LineIndex, offset - line.OverallOffset);
		}
		#endregion //LocationFromOffset	
    
		#region OffsetFromLocation
		/// <summary>
		/// Returns a buffer offset from a location.
		/// </summary>
		public int OffsetFromLocation(TextLocation location)
		{
			// The column is not checked against the line length, so a large Character can give an
			// offset on a later line. An invalid line index throws from LineFromIndex.
			return this.LineFromIndex(location.Line).OverallOffset + location.Character;
		}
		#endregion //OffsetFromLocation	
    
		#region TokenFromOffset
		/// <summary>
		/// Gets the token at the specififed buffer offset.
		/// </summary>
		public Token TokenFromOffset(int offset)
		{
			SnapshotLineInfo line = this.LineFromOffset(offset);

			// Converts to a line-relative offset because the line looks tokens up by their
			// position inside the line.
			return line.GetTokenAtOffset(offset - line.OverallOffset, false);
		}
		#endregion //TokenFromOffset	
    
		#region WordFromOffset
		/// <summary>
		/// Gets a <see cref="Word"/> object whose span encompasses the specified offset.
		/// </summary>
		/// <param name="offset">An absolute location within the current snapshot.</param>
		/// <returns>A Word that represents the word (if any) that starts at, ends at or surrounds the specified location.</returns>
		/// <remarks>
		/// <para class="body">
		/// This method will locate the token at the specified location. From there it will locate the token word whose 
		/// span includes the specified offset.
		/// </para>
		/// </remarks>
		public Word? WordFromOffset(int offset)
		{
			Token token = this.TokenFromOffset(offset);
			TokenWord[] words = token.GetWords();
			int index = GetWordIndexFromOffset(token, words, offset);

			// -1 means the offset is not inside any word of the token, including the gap just
			// after a word.
			if (index < 0)
				return null;

			TokenWord tokenWord = words[index];
			SnapshotSpan span = new SnapshotSpan(this, new TextSpan(token.OverallOffset + tokenWord.RelativeOffset, tokenWord.Length));
			return new Word(span, tokenWord.Text);
		}
		#endregion //WordFromOffset	
    
		#region TokenLineBuffer

		internal TokenLineBufferInternal TokenLineBuffer
		{
			get
			{
				return this._tokenLineBuffer;
			}
		} 
		#endregion //TokenLineBuffer	

		#endregion //Public Methods

		#region Private Methods

		#region CreateWordAtIndex
		internal Word? CreateWordAtIndex(Token token, TokenWord[] tokenWords, int index)
		{
			// Returns null rather than throwing for a null array or an out-of-range index, so
			// MoveNext can treat "no word" the same as "no more words in this token".
			if (tokenWords == null || index < 0 || index >= tokenWords.Length)
				return null;

			var word = tokenWords[index];
			int offset = token.OverallOffset + word.RelativeOffset;
			int length = word.Length;

			return new Word(new SnapshotSpan(this, offset, length), word.Text);
		}
		#endregion //CreateWordAtIndex	

		#region GetNextWordIndex
		internal static int GetNextWordIndex(TokenWord[] tokenWords, int index, bool enumerateBackwards)
		{
			// Returns -1 past either end, and callers treat that as "move to the next token".
			// Backwards, an index equal to Length steps to Length - 1, the last word, which
			// MoveNext uses to start a new token.
			if (enumerateBackwards)
			{
				if (index > 0)
					return index - 1;

				return -1;
			}
			else
			{
				// Forward from -1 this gives 0, the first word, which MoveNext uses to start a new
				// token. An empty array returns -1 here.
				if (index < tokenWords.Length - 1)
					return index + 1;

				return -1;
			}
		}
		#endregion //GetNextWordIndex	
    
		#region GetSiblingWordIndexFromOffset
		/// <summary>
		/// If the offset was not within one of the words within a token, this method is used to try 
		/// and determine an adjacent token word based on the enumeration direction and the offset.
		/// </summary>
		internal static int GetSiblingWordIndexFromOffset(Token token, TokenWord[] tokenWords, int offset, bool enumeratebackwards)
		{
			if (tokenWords == null || tokenWords.Length == 0)
				return -1;

			// If we are moving backwards then we want to find the first that ends before the offset, 
			// but after which there is no other not after the offset. If we are moving forward then 
			// we want to return the first one that is after the offset.
			int count = tokenWords.Length;
			// Backwards enumeration scans words from first to last and keeps the last one that
			// ends at or before the offset; forward scans from last to first and keeps the last
			// one seen that starts after the offset. Either way the result is the word nearest the
			// offset in the direction of travel, or -1 when none qualifies.
			int step = enumeratebackwards ? 1 : -1;
			int index = enumeratebackwards ? 0 : count - 1;
			int endIndex = enumeratebackwards ? count : - 1;
			int tokenOffset = token.OverallOffset;
			int bestMatch = -1;

			// determine what to do on point of reference
			while (index != endIndex)
			{
				TokenWord word = tokenWords[index];
				int wordStart = tokenOffset + word.RelativeOffset;

				if (enumeratebackwards)
				{
					int wordEnd = wordStart + word.Length;

					// A word ending exactly at the offset still counts as before it, because
					// wordEnd is exclusive. Example: a word at 10 with length 3 ends at 13, so it
					// qualifies for offset 13 but not for offset 12.
					if (wordEnd > offset)
						break;

					bestMatch = index;
				}
				else
				{
					// Words are assumed ordered by RelativeOffset, so once a word starting at or
					// before the offset is reached, every earlier word does too and the scan can
					// stop.
					if (wordStart <= offset)
						break;

					bestMatch = index;
				}

				index += step;
			}

			return bestMatch;
		}
		#endregion //GetSiblingWordIndexFromOffset	
    
		#region GetWordIndexFromOffset
		internal static int GetWordIndexFromOffset(Token token, TokenWord[] tokenWords, int offset)
		{
			if (tokenWords == null || tokenWords.Length == 0)
				return -1;

			int length = tokenWords.Length;
			int tokenOffset = token.OverallOffset;

			for (int i = 0; i < length; i++)
			{
				TokenWord word = tokenWords[i];
				int wordStart = tokenOffset + word.RelativeOffset;
				
				// if the start of the word is after the offset then there's no sense
				// in continuing
				if (wordStart > offset)
					break;

				int wordLength = word.Length;

				// A match needs start <= offset < start + length. An offset sitting just past a
				// word's last character belongs to no word, so the caller falls back to
				// GetSiblingWordIndexFromOffset.
				if (wordStart <= offset && wordStart + wordLength > offset)
					return i;
			}

			return -1;
		}
		#endregion //GetWordIndexFromOffset	
    
		#region GetWords
		internal IEnumerable<Word> GetWords(TextSpan span, Func<Token, bool> filter = null, bool enumerateBackwards = false)
		{
			return new WordEnumerable(this, span, filter, enumerateBackwards);
		}
		#endregion //GetWords	
    
		#region GetWords
		internal IEnumerable<Word> GetWords(SnapshotSpan span, Func<Token, bool> filter = null, bool enumerateBackwards = false)
		{
			TextSpan textSpan = new TextSpan(span.Offset, span.Length);
			return this.GetWords(textSpan, filter, enumerateBackwards);
		}

		internal IEnumerable<Word> GetWords(int startOffset = 0, Func<Token, bool> filter = null, bool enumerateBackwards = false)
		{
			// we should probably do this even when the start offset is 0, but really we can't 
			// anticipate what the caller  wants to do so I'm not going to take perf burden for 
			// them. if caller cares to enumerate words backwards and a start offset was not 
			// provide then the caller should use the overload providing a SnapshotSpan
			TextSpan span = enumerateBackwards
				? new TextSpan(0, startOffset + 1)
				: new TextSpan(startOffset, Math.Max(this._tokenLineBuffer.Length - startOffset, 0));

			return this.GetWords(span, filter, enumerateBackwards);
		}
		#endregion //GetWords	
    
		#region GetWordSpan
		internal static TextSpan GetWordSpan(Token token, TokenWord tokenWord)
		{
			return new TextSpan(token.OverallOffset + tokenWord.RelativeOffset, tokenWord.Length);
		} 
		#endregion //GetWordSpan	

		#region InitializeVersion
		internal void InitializeVersion(TextDocumentSnapshot oldSnapshot, TextChangeSource changeSource, IList<TextChange> changes)
		{
			TextDocumentVersion oldVersion = oldSnapshot.Version;
			// Version numbers go up by one per change. Linking through SetNextVersion lets the old
			// version reach the new one along with the change source and the list of changes.
			int next = oldVersion.VersionNumber + 1;
			_version = new TextDocumentVersion(next, this);

			oldVersion.SetNextVersion(_version, changeSource, changes);
		}
		#endregion //InitializeVersion	
    
		#region IsPredecessor
		internal bool IsPredecessor(TextDocumentSnapshot successor)
		{
			// Compares the token buffer Version, not the TextDocumentVersion, so ordering holds
			// only between snapshots sharing a BufferId.
			return this._document == successor._document &&
				this._tokenLineBuffer.BufferId == successor._tokenLineBuffer.BufferId &&
				this._tokenLineBuffer.Version < successor._tokenLineBuffer.Version;
		}
		#endregion //IsPredecessor	
    
		#region IsSuccesor
		internal bool IsSuccesor(TextDocumentSnapshot predecessor)
		{
			return this._document == predecessor._document &&
				this._tokenLineBuffer.BufferId == predecessor._tokenLineBuffer.BufferId &&
				this._tokenLineBuffer.Version > predecessor._tokenLineBuffer.Version;
		}
		#endregion //IsSuccesor	

		#endregion //Private Methods

		#region Properties

		#region Document
		/// <summary>
		/// Returns the device document that this snapshot represents.
		/// </summary>
		public TextDocument Document
		{
			get { return this._document; }
		} 
		#endregion // Document

		#region this[int position]
		/// <summary>
		/// Returns the character at the specified buffer position within the snapshot.
		/// </summary>
		public char this[int position]
		{
			get
			{
				return this._tokenLineBuffer.GetCharacter(position);
			}
		}
		#endregion // this[int position]

		#region Length
		/// <summary>
		/// Returns the length of the snapshot.
		/// </summary>
		public int Length
		{
			get
			{
				return this._tokenLineBuffer.Length;
			}
		}
		#endregion //Length	
    
		#region LineCount
		/// <summary>
		/// Returns the total number of lines within the snapshot.
		/// </summary>
		public int LineCount
		{
			get
			{
				return this._tokenLineBuffer.LineCount;
			}
		}
		#endregion //LineCount	
    
    #region TokenCount
        /// <summary>
        /// Returns the total number of tokens within the snpashot included the hidden EOF and WhiteSpaceAtEOL tokens.
        /// </summary>
        public int TokenCount
        {
            get
            {
                return this._tokenLineBuffer.TokenCount;
            }
        }
    #endregion //TokenCount	
        
		#region Version
		/// <summary>
		/// Returns accessor to the version which encapsulates the document at the same point in time in the form of a stateless snapshot.<br />
		/// </summary>
		public TextDocumentVersion Version
		{
			get
			{
				return this._version;
			}
		} 
		#endregion //Version	

		#region LastLine
		internal LineInfo? LastLine
		{
			get { return this._tokenLineBuffer.LastLine; }
		} 
		#endregion //LastLine	
    
		#region LastToken
		internal Token? LastToken
		{
			get
			{
				LineInfo? line = this.LastLine;

				// Returns null when the buffer reports no last line.
				return line == null
					? null
					: line.Value.LastToken;
			}
		} 
		#endregion //LastToken
		#endregion //Properties

		#region Nested Class - LineEnumerable
		private class LineEnumerable : IEnumerable<SnapshotLineInfo>
		{
			#region Member Variables

			private readonly TextDocumentSnapshot			_snapshot;
			private readonly IEnumerable<LineInfo>			_lineInfoEnumerable;

			#endregion //Member Variables

			#region Constructor

			internal LineEnumerable(TextDocumentSnapshot snapshot, int startLineIndex, bool enumerateBackwards)
			{
				this._snapshot = snapshot;
				_lineInfoEnumerable = snapshot._tokenLineBuffer.Lines(startLineIndex, enumerateBackwards);
			}

			#endregion //Constructor

			#region IEnumerable<SnapshotLineInfo> Members

			public IEnumerator<SnapshotLineInfo> GetEnumerator()
			{
				return new LineEnumerator(this._snapshot, this._lineInfoEnumerable.GetEnumerator());
			}

			#endregion IEnumerable<SnapshotLineInfo> Members

			#region IEnumerable Members

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}

			#endregion IEnumerable Members
		}
		#endregion // LineEnumerable

		#region Nested Class - LineEnumerator
		private class LineEnumerator : IEnumerator<SnapshotLineInfo>
		{
			#region Member Variables

			private readonly TextDocumentSnapshot			_snapshot;
			private IEnumerator<LineInfo>					_lineInfoEnumerator;
			#endregion //Member Variables

			#region Constructor
			internal LineEnumerator(TextDocumentSnapshot snapshot, IEnumerator<LineInfo> lineInfoEnumerator)
			{
				this._snapshot = snapshot;
				this._lineInfoEnumerator = lineInfoEnumerator;
			}
			#endregion //Constructor

			#region IEnumerator<SnapshotLineInfo> Members

			public SnapshotLineInfo Current
			{
				// A new SnapshotLineInfo is built on each read, tied to this snapshot.
				get { return new SnapshotLineInfo(this._snapshot, this._lineInfoEnumerator.Current); }
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				if (this._lineInfoEnumerator != null)
				{
					// Setting the enumerator to null makes Dispose safe to call more than once.
					// MoveNext after Dispose throws a NullReferenceException here instead of the
					// ObjectAlreadyDisposed message.
					this._lineInfoEnumerator.Dispose();
					this._lineInfoEnumerator = null;
				}
			}

			#endregion

			#region IEnumerator Members
			object System.Collections.IEnumerator.Current
			{
				get { return this.Current; }
			}

			public bool MoveNext()
			{
				return this._lineInfoEnumerator.MoveNext();
			}

			public void Reset()
			{
				this._lineInfoEnumerator.Reset();
			}
			#endregion //IEnumerator Members
		}
		#endregion //LineEnumerator

		#region Nested Class - WordEnumerable
		private class WordEnumerable : IEnumerable<Word>
		{
			#region Member Variables

			private readonly TextDocumentSnapshot				_snapshot;
			private readonly TextSpan							_span;
			private readonly Func<Token, bool>					_filter;
			private readonly bool								_enumerateBackwards;
			private readonly IEnumerable<Token>					_tokenEnumerable;

			#endregion //Member Variables

			#region Constructor
			internal WordEnumerable(TextDocumentSnapshot snapshot, TextSpan span, Func<Token, bool> filter, bool enumerateBackwards)
			{
				this._snapshot = snapshot;
				this._span = span;
				this._filter = filter;
				this._enumerateBackwards = enumerateBackwards;
				
				// we'll select out tokens out that don't have words rather than filtering out when we enumerate over tokens
				this._tokenEnumerable = snapshot._tokenLineBuffer.Tokens(span, TokenFilter, enumerateBackwards);
			}
			#endregion //Constructor

			#region Methods

			#region TokenFilter
			private bool TokenFilter(Token token)
			{
				// skip tokens without words, then apply the filter
				if (!token.HasWords)
					return false;

				// A null caller filter accepts every token that has words.
				return _filter == null || _filter(token);
			} 
			#endregion //TokenFilter	
		
			#endregion //Methods

			#region IEnumerable<Word> Members

			public IEnumerator<Word> GetEnumerator()
			{
				return new WordEnumerator(_snapshot, _span, _filter, _enumerateBackwards, this._tokenEnumerable.GetEnumerator());
			}

			#endregion //IEnumerable<Word> Members

			#region IEnumerable Members
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return this.GetEnumerator();
			}
			#endregion //IEnumerable Members
		}
		#endregion //WordEnumerable

		#region Nested Class - WordEnumerator
		private class WordEnumerator : IEnumerator<Word>
		{
			#region Member Variables
			
			private readonly TextDocumentSnapshot				_snapshot;
			private readonly TextSpan							_span;
			private Word?										_currentWord;
			private Token?										_currentToken;
			private TokenWord[]									_currentTokenWords;
			private int											_currentTokenWordIndex;
			private readonly Func<Token, bool>					_filter;
			private bool										_moveNextCalled;
			private bool										_eofReached;
			private readonly bool								_enumerateBackwards;
			private bool										_isCurrentTokenCompletelyInSpan;

			private IEnumerator<Token>							_tokenEnumerator;
			#endregion //Member Variables

			#region Constructor
			internal WordEnumerator(TextDocumentSnapshot snapshot, TextSpan span, Func<Token, bool> filter, bool enumerateBackwards, IEnumerator<Token> tokenEnumerator)
			{
				this._snapshot = snapshot;
				this._span = span;
				this._filter = filter;
				this._enumerateBackwards = enumerateBackwards;
				this._tokenEnumerator = tokenEnumerator;

				// initialize our enumeration state
				this.Reset();
			}
			#endregion //Constructor
      
			#region Methods
			#region GetNextToken
			private bool GetNextToken()
			{
				if (_tokenEnumerator.MoveNext() ==  false)
				{
					_eofReached = true;
					return false;
				}

				_currentToken = _tokenEnumerator.Current;
				_currentTokenWords = _currentToken.Value.GetWords();
				_isCurrentTokenCompletelyInSpan = _span.Contains(_currentToken.Value.Span);

				return true;
			} 
			#endregion //GetNextToken	
    
			#region VerifyDisposed
			private void VerifyDisposed()
			{
				// Make sure we haven't been disposed.
				if (_tokenEnumerator == null)
					throw new InvalidOperationException(TextDocumentUtilities.GetString("ObjectAlreadyDisposed"));
			}
			#endregion //VerifyDisposed	
    		#endregion //Methods

			#region Properties
			public Word Current
			{
				get 
				{
					// Reading Current before the first MoveNext, or after the tokens ran out,
					// throws instead of returning a stale word.
					if (this._moveNextCalled == false || this._eofReached)
						throw new InvalidOperationException(TextDocumentUtilities.GetString("EnumeratorNotinitialized"));

					VerifyDisposed();
					return this._currentWord.Value; 
				}
			}
			#endregion //Properties

			#region IDisposable

			public void Dispose()
			{
				this._currentToken = null;
				this._currentTokenWords = null;
				_currentWord = null;

				if (_tokenEnumerator != null)
				{
					_tokenEnumerator.Dispose();
					_tokenEnumerator = null;
				}
			}
			#endregion //IDisposable

			#region IEnumerator Members

			object System.Collections.IEnumerator.Current { get { return this.Current; } }

			public bool MoveNext()
			{
				VerifyDisposed();

				if (_eofReached)
					throw new InvalidOperationException("Enumerator has passed end of words");

				if (_moveNextCalled == false)
				{
					_moveNextCalled = true;

					// get the first one
					if (!GetNextToken())
						return false;

					// figure out the best start offset (within our span, within the token.span) from where we should 
					// start looking at words within the token
					int startOffset;

					// Enumeration begins at the edge of the first token that lies inside the span.
					// Backwards, both End - 1 and the token's last character are inclusive
					// positions. Example: span 0..20 (End 20) and a token at 15 with length 10
					// give Min(19, 24) = 19.
					if (this._enumerateBackwards)
						startOffset = Math.Min(this._span.End - 1, _currentToken.Value.OverallOffset + _currentToken.Value.Length - 1);
					else
						startOffset = Math.Max(this._span.Start, _currentToken.Value.OverallOffset);

					// first see if the start offset is within a word
					_currentTokenWordIndex = GetWordIndexFromOffset(_currentToken.Value, _currentTokenWords, startOffset);

					// if the start wasn't within a word, see if there is a sibling word at that point
					if (_currentTokenWordIndex < 0)
						_currentTokenWordIndex = GetSiblingWordIndexFromOffset(_currentToken.Value, _currentTokenWords, startOffset, _enumerateBackwards);

					// we have our start point (within the token)
					while (_currentWord == null && _currentTokenWordIndex >= 0)
					{
						if (_isCurrentTokenCompletelyInSpan || _span.IntersectsWith(GetWordSpan(_currentToken.Value, _currentTokenWords[_currentTokenWordIndex])))
						{
							_currentWord = _snapshot.CreateWordAtIndex(_currentToken.Value, _currentTokenWords, _currentTokenWordIndex);
							// On the first call the word is produced here, so the code after this
							// block only runs for second and later calls, or when the first token
							// gave no word.
							return true;
						}

						// this word is not in the span so keep looking for some more (bases on direction)
						_currentTokenWordIndex = GetNextWordIndex(_currentTokenWords, _currentTokenWordIndex, _enumerateBackwards);
					}
				}

				// unset the current
				_currentWord = null;

				while (_currentWord == null && _currentToken != null)
				{
					// -1 means the current token's words are used up. The index is then set one
					// step outside the array so that the GetNextWordIndex call below lands on the
					// first word (forward) or the last word (backwards) of the new token.
					if (_currentTokenWordIndex < 0)
					{
						// get the next token
						if (!GetNextToken())
							return false;

						// based on the enumeration direction set the start index to the last word
						// or to the first word. the index will be the forward or backward adjusted
						// when we move to the next word index since we support both directions
						if (this._enumerateBackwards)
							_currentTokenWordIndex = _currentTokenWords.Length;
						else
							_currentTokenWordIndex = -1;
					}

					// keep goingn until there are new words
					_currentTokenWordIndex = GetNextWordIndex(_currentTokenWords, _currentTokenWordIndex, _enumerateBackwards);

					if (_currentTokenWordIndex >= 0)
					{
						// if the token isn't completely in span then make sure the word intersects it
						if (_isCurrentTokenCompletelyInSpan == false && _span.IntersectsWith(GetWordSpan(_currentToken.Value, _currentTokenWords[_currentTokenWordIndex])) == false)
							break;
										
						// if we got a new word then break out
						_currentWord = _snapshot.CreateWordAtIndex(_currentToken.Value, _currentTokenWords, _currentTokenWordIndex);
						break;
					}
				}

				// False here means either the tokens ran out, with _eofReached set so a further
				// MoveNext throws, or the partial-span cutoff was hit.
				return _currentWord != null;
			}

			public void Reset()
			{
				VerifyDisposed();

				// Resets the underlying token enumerator first, so that the next MoveNext repeats
				// the first-token positioning logic.
				this._tokenEnumerator.Reset();
				_moveNextCalled = false;
				_eofReached = false;
				_currentToken = null;
				_currentTokenWords = null;
				this._currentWord = null;
			}

			#endregion
		}
		#endregion //WordEnumerator
	}
}
