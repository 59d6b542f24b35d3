/*
 * Carries the input text and the progress of one lexing pass: the position reached, a line limit,
 * the lines produced, the tokens around a changed range, the lexer state at that position and the
 * index of the next token to hand out. The constructors and Initialize set all of it at once,
 * Update records progress after a pass, and the properties expose it. Only NextUnconsumed and the
 * line limit can be changed on their own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;




using Synetors.SyntaxParsing.Internal;



using System;
using Synetors.SyntaxParsing.Ebnf;



namespace Synetors.SyntaxParsing
{
	internal class LexerInfo
	{
		#region Member Variables

		private string _input;
		private int _charPos;						// Where lexer was.
		private int _maxLines;						// Max num of lines to process.
		private List<ILineInfo> _createdLines;		// Array of lines created.
		private List<LexerToken> _beforeTokens;		// Tokens that surround an affected range.
		private LexerState _lexerState;				// Lexer state where char pos is.
		private int _nextUnconsumed;				// The next token to leak.
		private bool _includeEOS = true;
		
		#endregion // Member Variables

        #region Constructors

        /// <summary>
        /// Starts at character 0 with no lexer state, no surrounding tokens, a line limit of 0 and
        /// the end-of-stream flag on.
        /// </summary>
        internal LexerInfo(string input) 
		: this(input, 0, 0, null, null, true, 0)
        { }
        internal LexerInfo(string input, int maxLines) 
		: this(input, 0, maxLines, null, null, true, 0)
        { }
        /// <summary>
        /// Every constructor ends up here, so one Initialize call sets every field.
        /// </summary>
        internal LexerInfo(string input, int charPos, int maxLines, List<LexerToken> beforeTokens, LexerState lexerState, bool includeEOS, int nextUnconsumed)
        {
            Initialize(input, charPos, includeEOS, nextUnconsumed, lexerState, maxLines, beforeTokens);
        }

        #endregion // Constructors

        #region Internal Methods

        internal void InitializeMaxLines(int maxLines)
		{
			_maxLines = maxLines;
		}
		
        internal void Update(List<ILineInfo> createdLines, int charPos, LexerState lexerState) 
        {
            _createdLines = createdLines;
            _charPos = charPos;
            _lexerState = lexerState;
        }

        /// <summary>
        /// Also lets an existing object be reused: it clears any created lines, so the next
        /// CreatedLines read returns a fresh empty list rather than lines from an earlier pass.
        /// </summary>
        internal void Initialize(string input, int charPos, bool includeEOS,
                                 int nextUnconsumed = 0, LexerState lexerState = null, int maxLines = 0, List<LexerToken> beforeTokens = null)
        {
            _input = input;
            _charPos = charPos;
            _maxLines = maxLines;
            _createdLines = null;
            _beforeTokens = beforeTokens;
            _lexerState = lexerState;
            _includeEOS = includeEOS;
			_nextUnconsumed = nextUnconsumed;
        }

        #endregion // Internal Methods
	
        #region Public Properties
        
        public string Input
		{
			get { return _input; }
		}

		public int CharPos
		{
			get { return _charPos; }
		}
		
		public int MaxLines
		{
			get { return _maxLines; }
		}

		/// <summary>
		/// Built on first read, so callers can add lines without a null check. Update may replace
		/// it with a caller's list, including null, and a null list is rebuilt empty here.
		/// </summary>
		public List<ILineInfo> CreatedLines
		{
			get 
			{ 
				if (_createdLines == null)
				{
					_createdLines = new List<ILineInfo>();
				}
				return _createdLines; 
			}
		}

		public List<LexerToken> BeforeTokens
		{
			get { return _beforeTokens; }
		}

		public LexerState LexerState
		{
			get { return _lexerState; }
		}

		public bool IncludeEOS
		{
			get { return _includeEOS; }
		}

		public int NextUnconsumed
		{
			get { return _nextUnconsumed; }
			set { _nextUnconsumed = value; }
		}

		#endregion // Public Properties
	}
}
