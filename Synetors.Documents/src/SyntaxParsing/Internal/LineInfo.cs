/*
 * Holds the lexer tokens of one line and answers character, offset, index and symbol queries over
 * them. Create picks a subclass by token count: one to eight tokens go into separate fields, and
 * any other count goes into an array that stores each token's precomputed start offset. Offset
 * lookups walk the tokens from the first, subtracting each token's length until the offset falls
 * inside one. A zero-length end-of-stream token in last place lets offset 0 resolve on an empty
 * line. LineInfoPlaceholder reports only a length until its _lineInfo is set, after which
 * ItemToUse yields that line instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.SyntaxParsing.Internal
{
	#region LineInfoInternal class
	/// <summary>
	/// Subclasses differ only in how they store tokens; the indexer, GetCharacter, GetTokenAtOffset
	/// and the symbol searches all work through TokenCount and the GetTokenAtIndex overloads.
	/// </summary>
	internal abstract class LineInfoInternal : ILineInfo, IThreadSafeArrayItem<ILineInfo>
	{
		/// <summary>
		/// Each implementation returns the token at index and, as tokenOffsetInLine, the summed
		/// length of all earlier tokens in the line; an index outside the token range throws
		/// IndexOutOfRangeException.
		/// </summary>
		public abstract LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine);

		/// <summary>
		/// With a private constructor only the nested classes can derive, so Create and
		/// CreateEmptyLine are the only ways to get an instance.
		/// </summary>
		private LineInfoInternal() { }

		/// <summary>
		/// A list of 1 to 8 tokens fills a fixed-field subclass, and any other count, including an
		/// empty list, builds LineInfoWithMoreTokens. The tokens are copied out, so later edits to
		/// the list do not change the line.
		/// </summary>
		internal static LineInfoInternal Create(List<LexerToken> tokens)
		{
			switch (tokens.Count)
			{
				case 1:
					return new LineInfoWithOneToken(tokens[0]);
				case 2:
					return new LineInfoWithTwoTokens(tokens[0], tokens[1]);
				case 3:
					return new LineInfoWithThreeTokens(tokens[0], tokens[1], tokens[2]);
				case 4:
					return new LineInfoWithFourTokens(tokens[0], tokens[1], tokens[2], tokens[3]);
				case 5:
					return new LineInfoWithFiveTokens(tokens[0], tokens[1], tokens[2], tokens[3], tokens[4]);
				case 6:
					return new LineInfoWithSixTokens(tokens[0], tokens[1], tokens[2], tokens[3], tokens[4], tokens[5]);
				case 7:
					return new LineInfoWithSevenTokens(tokens[0], tokens[1], tokens[2], tokens[3], tokens[4], tokens[5], tokens[6]);
				case 8:
					return new LineInfoWithEightTokens(tokens[0], tokens[1], tokens[2], tokens[3], tokens[4], tokens[5], tokens[6], tokens[7]);
				default:
					return new LineInfoWithMoreTokens(tokens.ToArray());
			}
		}

		/// <summary>
		/// The range check against TokenCount comes first, so an invalid index throws
		/// IndexOutOfRangeException here before any subclass is reached.
		/// </summary>
		internal LexerToken this[int index]
		{
			get
			{
				int tokenCount = this.TokenCount;
				if (index < 0 || index >= tokenCount)
					throw new System.IndexOutOfRangeException();

				// In the fixed-field subclasses this goes through the out overload, which computes
				// an offset only to discard it.
				return this.GetTokenAtIndex(index);
			}
		}

		/// <summary>
		/// Every nested subclass overrides Length and TokenCount, so these zero defaults are not
		/// seen through Create.
		/// </summary>
		public virtual int Length
		{
			get { return 0; }
		}

		public virtual int TokenCount
		{
			get { return 0; }
		}

		/// <summary>
		/// Walks the tokens and subtracts each length from offset until it falls inside one.
		/// Example with token lengths 3 and 2 and offset 4: the first token is skipped (3 &gt; 4
		/// fails) and offset becomes 1. The second token then matches (2 &gt; 1), so the result is
		/// its Text[1].
		/// </summary>
		public char GetCharacter(int offset)
		{
			if (offset >= 0)
			{
				int index = 0, tokenCount = this.TokenCount;

				while (index < tokenCount)
				{
					LexerToken lToken = this[index];

					int tokenLength = lToken.Length;

					if (tokenLength > offset)
						return lToken.Text[offset];

					// A trailing zero-length end-of-stream token makes offset 0 valid. An empty
					// line from CreateEmptyLine therefore yields '\0' at offset 0 instead of
					// throwing.
					if (index == tokenCount - 1 && offset == 0 && tokenLength == 0 && lToken.IsEndOfStream)
						return '\0';						

					offset -= tokenLength;
					++index;
				}
				
			}

			// Reached for a negative offset, or for an offset at or past the end of the tokens
			// when the end-of-stream case above does not apply.
			throw new ArgumentOutOfRangeException("offset");
		}

		public virtual LexerToken GetTokenAtIndex(int index)
		{
			int tokenOffsetInLine;
			return this.GetTokenAtIndex(index, out tokenOffsetInLine);
		}

		public LexerToken GetTokenAtOffset(int offset, bool includeZeroLengthTokens)
		{
			int tokenOffsetInLine;
			return this.GetTokenAtOffset(offset, includeZeroLengthTokens, out tokenOffsetInLine);
		}

		public LexerToken GetTokenAtOffset(int offset, bool includeZeroLengthTokens, out int tokenOffsetInLine)
		{
			int tokenIndex = -1;
			return this.GetTokenAtOffset(offset, includeZeroLengthTokens, out tokenOffsetInLine, out tokenIndex);
		}

		/// <summary>
		/// Returns the token covering offset, its index, and its start offset within the line.
		/// Example with token lengths 2, 0 and 3 and offset 2: the first token is skipped, leaving
		/// offset 0 and tokenOffsetInLine 2. With includeZeroLengthTokens the empty token at index
		/// 1 is returned. Without it the search moves on to index 2, whose start offset is still 2.
		/// </summary>
		internal LexerToken GetTokenAtOffset(int offset, bool includeZeroLengthTokens, out int tokenOffsetInLine, out int index)
		{
			index = -1;
			tokenOffsetInLine = 0;

			if (offset >= 0)
			{
				int tokenIndex = 0, tokenCount = this.TokenCount;
				while (tokenIndex < tokenCount)
				{
					LexerToken lToken = this[tokenIndex];

					int tokenLength = lToken.Length;
					// The zero-length rule only matches once the remaining offset is exactly 0,
					// which is where an empty token sits between its neighbours. The branch after
					// it accepts a trailing end-of-stream token even when includeZeroLengthTokens
					// is false.
					if (tokenLength > offset || (includeZeroLengthTokens && tokenLength == 0 && offset == 0))
					{
						index = tokenIndex;
						return lToken;
					}
					else if (tokenIndex == tokenCount - 1 && offset == 0 && tokenLength == 0 && lToken.IsEndOfStream)
					{
						index = tokenIndex;
						return lToken;
					}

					// tokenOffsetInLine accumulates the lengths of the skipped tokens, so on
					// return it holds the start of the found token.
					offset -= lToken.Length;
					tokenOffsetInLine += lToken.Length;

					++tokenIndex;
				}
			}

			throw new ArgumentOutOfRangeException("offset");
		}

		/// <summary>
		/// The line holds a single zero-length end-of-stream token. GetTokenAtOffset(0, ...)
		/// therefore returns that token whatever includeZeroLengthTokens is, and GetCharacter(0)
		/// returns '\0'.
		/// </summary>
		internal static LineInfoInternal CreateEmptyLine(LanguageBase language)
		{
			LexerToken zeroLengthToken = LexerToken.CreateEndOfStreamToken(language);
			return new LineInfoWithOneToken(zeroLengthToken);
		}

		/// <summary>
		/// A null state yields null. Otherwise the state's enter symbol is searched from the first
		/// token forward, so the earliest match wins.
		/// </summary>
		internal Nullable<LexerToken> GetEnterSymbolToken(LexerState lexerState)
		{
			if (lexerState == null)
				return null;

			return this.GetSymbolToken(lexerState, lexerState.EnterSymbol, false);
		}

		/// <summary>
		/// The exit symbol is searched from the last token backward, so the latest match in the
		/// line wins.
		/// </summary>
		internal Nullable<LexerToken> GetExitSymbolToken(LexerState lexerState)
		{
			if (lexerState == null)
				return null;

			return this.GetSymbolToken(lexerState, lexerState.ExitSymbol, true);
		}

		internal Nullable<LexerToken> GetSymbolToken(LexerState lexerState, TerminalSymbol symbol)
		{
			return this.GetSymbolToken(lexerState, symbol, false);
		}

		/// <summary>
		/// Finds a token whose lexer state id equals lexerState.Id (0 when lexerState is null) and
		/// whose terminal symbol id equals symbol.Id. It returns null for a null symbol or when no
		/// token matches, including on a line with no tokens.
		/// </summary>
		private Nullable<LexerToken> GetSymbolToken(LexerState lexerState, TerminalSymbol symbol, bool reverseIterate)
		{
			if (symbol == null)
				return null;

			// start holds the step (+1 or -1), startIndex holds the lexer state id to match, and
			// endIndex is the first index visited: the last token when reversing, otherwise 0.
			int start = reverseIterate ? -1 : 1;
			int startIndex = lexerState != null ? lexerState.Id : 0;
			int end = this.TokenCount;
			int endIndex = reverseIterate ? end - 1 : 0;

			for (int i = endIndex; reverseIterate ? i >= 0 : i < end; i += start)
			{
				LexerToken foundToken = this.GetTokenAtIndex(i);

				int lexerStateId = foundToken.LexerStateId;

				if (lexerStateId == startIndex && foundToken.TerminalSymbolId == symbol.Id)
				{
					return foundToken;
				}
			}

			return null;
		}

		#region Explicit Implementation

		#region ILineInfo Members

		/// <summary>
		/// A line object counts as exactly one line and one array item, and it is its own item to
		/// use.
		/// </summary>
		int ILineInfo.LineCount
		{
			get { return 1; }
		}

		#endregion

		#region IThreadSafeArrayItem<ILineInfo> Members

		int IThreadSafeArrayItem<ILineInfo>.ItemCount
		{
			get { return 1; }
		}

		ILineInfo IThreadSafeArrayItem<ILineInfo>.ItemToUse
		{
			get { return this; }
		}

		#endregion

		#endregion

		#region LineInfoWithOneToken nested class
		/// <summary>
		/// Single-token storage: the only valid index is 0, and its offset in the line is 0.
		/// </summary>
		private class LineInfoWithOneToken : LineInfoInternal
		{
			private LexerToken _token;

			internal LineInfoWithOneToken(LexerToken token)
			{
				this._token = token;
			}

			public override int Length
			{
				get { return this._token.Length; }
			}

			public override int TokenCount
			{
				get { return 1; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				if (index != 0)
					throw new IndexOutOfRangeException("index");

				tokenOffsetInLine = 0;
				return this._token;
			}
		} 
		#endregion // LineInfoWithOneToken

		#region LineInfoWithTwoTokens nested class

		private class LineInfoWithTwoTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;

			internal LineInfoWithTwoTokens(LexerToken token1, LexerToken token2)
			{
				this._token1 = token1;
				this._token2 = token2;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length; }
			}

			public override int TokenCount
			{
				get { return 2; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						// The second token starts where the first ends, so its offset equals the
						// first token's length.
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithTwoTokens

		#region LineInfoWithThreeTokens nested class

		private class LineInfoWithThreeTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;
			private LexerToken _token3;

			internal LineInfoWithThreeTokens(LexerToken token1, LexerToken token2, LexerToken token3)
			{
				this._token1 = token1;
				this._token2 = token2;
				this._token3 = token3;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length + this._token3.Length; }
			}

			public override int TokenCount
			{
				get { return 3; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					case 2:
						// Each case sums the lengths of the preceding tokens on every call.
						// Example with token lengths 2 and 5: the third token starts at offset 7.
						tokenOffsetInLine = this._token1.Length + this._token2.Length;
						return this._token3;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithThreeTokens

		#region LineInfoWithFourTokens nested class

		private class LineInfoWithFourTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;
			private LexerToken _token3;
			private LexerToken _token4;

			internal LineInfoWithFourTokens(LexerToken token1, LexerToken token2, LexerToken token3, LexerToken token4)
			{
				this._token1 = token1;
				this._token2 = token2;
				this._token3 = token3;
				this._token4 = token4;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length; }
			}

			public override int TokenCount
			{
				get { return 4; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					case 2:
						tokenOffsetInLine = this._token1.Length + this._token2.Length;
						return this._token3;
					case 3:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length;
						return this._token4;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithFourTokens

		#region LineInfoWithFiveTokens nested class

		private class LineInfoWithFiveTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;
			private LexerToken _token3;
			private LexerToken _token4;
			private LexerToken _token5;

			internal LineInfoWithFiveTokens(LexerToken token1, LexerToken token2, LexerToken token3, LexerToken token4, LexerToken token5)
			{
				this._token1 = token1;
				this._token2 = token2;
				this._token3 = token3;
				this._token4 = token4;
				this._token5 = token5;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length; }
			}

			public override int TokenCount
			{
				get { return 5; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					case 2:
						tokenOffsetInLine = this._token1.Length + this._token2.Length;
						return this._token3;
					case 3:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length;
						return this._token4;
					case 4:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length;
						return this._token5;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithFiveTokens

		#region LineInfoWithEightTokens nested class

		/// <summary>
		/// The eight-token case follows the same pattern. Index k costs k length additions per
		/// call, which the array-backed class avoids by storing offsets.
		/// </summary>
		private class LineInfoWithEightTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;
			private LexerToken _token3;
			private LexerToken _token4;
			private LexerToken _token5;
			private LexerToken _token6;
			private LexerToken _token7;
			private LexerToken _token8;

			internal LineInfoWithEightTokens(LexerToken token1, LexerToken token2, LexerToken token3, LexerToken token4, LexerToken token5, LexerToken token6, LexerToken token7, LexerToken token8)
			{
				this._token1 = token1;
				this._token2 = token2;
				this._token3 = token3;
				this._token4 = token4;
				this._token5 = token5;
				this._token6 = token6;
				this._token7 = token7;
				this._token8 = token8;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length + this._token6.Length + this._token7.Length + this._token8.Length; }
			}

			public override int TokenCount
			{
				get { return 8; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					case 2:
						tokenOffsetInLine = this._token1.Length + this._token2.Length;
						return this._token3;
					case 3:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length;
						return this._token4;
					case 4:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length;
						return this._token5;
					case 5:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length;
						return this._token6;
					case 6:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length + this._token6.Length;
						return this._token7;
					case 7:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length + this._token6.Length + this._token7.Length;
						return this._token8;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithEightTokens

		#region LineInfoWithSixTokens nested class

		private class LineInfoWithSixTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;
			private LexerToken _token3;
			private LexerToken _token4;
			private LexerToken _token5;
			private LexerToken _token6;

			internal LineInfoWithSixTokens(LexerToken token1, LexerToken token2, LexerToken token3, LexerToken token4, LexerToken token5, LexerToken token6)
			{
				this._token1 = token1;
				this._token2 = token2;
				this._token3 = token3;
				this._token4 = token4;
				this._token5 = token5;
				this._token6 = token6;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length + this._token6.Length; }
			}

			public override int TokenCount
			{
				get { return 6; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					case 2:
						tokenOffsetInLine = this._token1.Length + this._token2.Length;
						return this._token3;
					case 3:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length;
						return this._token4;
					case 4:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length;
						return this._token5;
					case 5:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length;
						return this._token6;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithSixTokens

		#region LineInfoWithSevenTokens nested class

		private class LineInfoWithSevenTokens : LineInfoInternal
		{
			private LexerToken _token1;
			private LexerToken _token2;
			private LexerToken _token3;
			private LexerToken _token4;
			private LexerToken _token5;
			private LexerToken _token6;
			private LexerToken _token7;

			internal LineInfoWithSevenTokens(LexerToken token1, LexerToken token2, LexerToken token3, LexerToken token4, LexerToken token5, LexerToken token6, LexerToken token7)
			{
				this._token1 = token1;
				this._token2 = token2;
				this._token3 = token3;
				this._token4 = token4;
				this._token5 = token5;
				this._token6 = token6;
				this._token7 = token7;
			}

			public override int Length
			{
				get { return this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length + this._token6.Length + this._token7.Length; }
			}

			public override int TokenCount
			{
				get { return 7; }
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				switch (index)
				{
					case 0:
						tokenOffsetInLine = 0;
						return this._token1;
					case 1:
						tokenOffsetInLine = this._token1.Length;
						return this._token2;
					case 2:
						tokenOffsetInLine = this._token1.Length + this._token2.Length;
						return this._token3;
					case 3:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length;
						return this._token4;
					case 4:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length;
						return this._token5;
					case 5:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length;
						return this._token6;
					case 6:
						tokenOffsetInLine = this._token1.Length + this._token2.Length + this._token3.Length + this._token4.Length + this._token5.Length + this._token6.Length;
						return this._token7;
					default:
						throw new IndexOutOfRangeException("index");
				}
			}
		}
		#endregion // LineInfoWithSevenTokens

		#region LineInfoWithMoreTokens nested class
		/// <summary>
		/// Used for zero tokens or more than eight. Offsets are computed once in the constructor,
		/// so lookup by index costs no summing.
		/// </summary>
		private class LineInfoWithMoreTokens : LineInfoInternal
		{
			private struct LexerTokenOffsetPair
			{
				public readonly int OffsetInLine;
				public readonly LexerToken Token;

				public LexerTokenOffsetPair(LexerToken token, int offsetInLine)
				{
					this.OffsetInLine = offsetInLine;
					this.Token = token;
				}
			}

			/// <summary>
			/// Each entry pairs a token with its start offset; _length is the total of all token
			/// lengths.
			/// </summary>
			private LexerTokenOffsetPair[] _tokens;
			private int _length;

			/// <summary>
			/// Example with token lengths 4, 1 and 6: the stored offsets are 0, 4 and 5, and
			/// _length ends at 11. An empty array gives TokenCount 0 and Length 0.
			/// </summary>
			internal LineInfoWithMoreTokens(LexerToken[] tokens)
			{
				int tokenCount = tokens.Length;
				LexerTokenOffsetPair[] pairs = new LexerTokenOffsetPair[tokenCount];

				for (int i = 0, count = tokens.Length; i < count; i++)
				{
					LexerToken lToken = tokens[i];

					// _length starts at its default of 0 and serves as the running offset. It is
					// read before the current token's length is added, so each pair records its
					// own start.
					pairs[i] = new LexerTokenOffsetPair(lToken, _length);
					this._length += lToken.Length;
				}

				this._tokens = pairs;
			}

			public override int Length
			{
				get { return this._length; }
			}

			public override int TokenCount
			{
				get { return this._tokens.Length; }
			}

			/// <summary>
			/// Overrides the base forwarding so the indexer and the offset walks read the token
			/// directly and skip the offset out parameter.
			/// </summary>
			public override LexerToken GetTokenAtIndex(int index)
			{
				if (index < 0 || index >= this.TokenCount)
					throw new IndexOutOfRangeException("index");

				return _tokens[index].Token;
			}

			public override LexerToken GetTokenAtIndex(int index, out int tokenOffsetInLine)
			{
				if (index < 0 || index >= this.TokenCount)
					throw new IndexOutOfRangeException("index");

				LexerTokenOffsetPair pair = _tokens[index];
				tokenOffsetInLine = pair.OffsetInLine;
				return pair.Token;
			}
		}
		#endregion // LineInfoWithMoreTokens
	} 
	#endregion // LineInfoInternal class

	#region LineInfoPlaceholder class
	/// <summary>
	/// Stands in for a line whose tokens are not yet known, reporting a fixed length until
	/// _lineInfo is assigned.
	/// </summary>
	internal class LineInfoPlaceholder : ILineInfo, IThreadSafeArrayItem<ILineInfo>
	{
		private int _length;
		/// <summary>
		/// While _lineInfo is null, token queries return empty defaults. Once it is set, they
		/// forward to it.
		/// </summary>
		internal LineInfoInternal _lineInfo;
		internal LineInfoPlaceholder(int length)
		{
			this._length = length;
		}

		/// <summary>
		/// Always the constructor's value, even after _lineInfo is set; Length is not taken from
		/// the real line.
		/// </summary>
		public int Length
		{
			get { return _length; }
		}

		public int LineCount
		{
			get { return 1; }
		}

		public int TokenCount
		{
			get { return _lineInfo == null ? 0 : _lineInfo.TokenCount; }
		}

		public char GetCharacter(int offset)
		{
			// Without a real line every offset, including a negative one, yields a space rather
			// than an exception.
			return _lineInfo == null ? ' ' : _lineInfo.GetCharacter(offset);			
		}

		public LexerToken GetTokenAtIndex(int index)
		{
			// A default LexerToken is returned for any index while no real line is attached, so
			// callers do not get an exception.
			return _lineInfo == null ? new LexerToken() : _lineInfo.GetTokenAtIndex(index);
		}

		public LexerToken GetTokenAtOffset(int charOffset, bool includeZeroLengthTokens)
		{
			return _lineInfo == null ? new LexerToken() : _lineInfo.GetTokenAtOffset(charOffset, includeZeroLengthTokens);
		}

		public int ItemCount
		{
			get { return 1; }
		}

		public ILineInfo ItemToUse
		{
			// Returns the attached real line once _lineInfo is set, otherwise the placeholder
			// itself.
			get { return (_lineInfo == null) ? (ILineInfo)this : (ILineInfo)_lineInfo; }
		}
	}
    #endregion // LineInfoPlaceholder class
}
