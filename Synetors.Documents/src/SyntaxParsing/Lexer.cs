/*
 * Splits source text into tokens and groups them into lines for a grammar-driven language,
 * tracking the current lexer state, which can nest through parent and child states. Initialize
 * compiles the grammar and sorts its terminal symbols into lookup tables: symbols owned by a lexer
 * state, reserved keywords indexed by their first three characters, literal and lookahead-prefixed
 * symbols keyed by first character, other pattern symbols, non-consuming symbols and the
 * Unrecognized catch-all. Tokenize drives the scan by calling GetNextToken repeatedly; that call
 * advances a shared character position and may enter, switch or leave a lexer state. Match is the
 * common test behind every candidate: a literal or regular-expression comparison anchored at the
 * position, followed by the symbol's optional boundary pattern.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Synetors.SyntaxParsing.Internal;
using System.Text.RegularExpressions;
using System.Collections;

namespace Synetors.SyntaxParsing
{
    /// <summary>
    /// Holds the lookup tables built once per language in Initialize; the boundary regex cache and
    /// the first-character index of lexer states are filled later, on first use.
    /// </summary>
    internal class Lexer
    {
        // Private Members
        private LanguageBase language;
        /// <summary>
        /// Boundary regexes keyed by resolved pattern text, created on first request in
        /// GetBoundaryRegex, so symbols sharing a pattern share one Regex.
        /// </summary>
        private Dictionary<string, Regex> boundaryPatterns;
        /// <summary>
        /// Terminals not tied to any lexer state, bucketed by the character they must start with: a
        /// literal's first character or a regular expression's first lookahead character.
        /// CharComparer makes the keys case-insensitive, so 'A' and 'a' share one bucket and each
        /// symbol's own comparison decides the match.
        /// </summary>
        private Dictionary<char, List<TerminalSymbol>> startsWithLiteral;
        /// <summary>
        /// Regular-expression terminals with no lookahead, which may start with any character and
        /// are tried last among the ordinary candidates.
        /// </summary>
        private List<TerminalSymbol> startsWithPattern;
        /// <summary>
        /// Terminals whose language element is Unrecognized; null until one is found. GetNextToken
        /// tries them only after everything else has failed.
        /// </summary>
        private List<TerminalSymbol> unrecognized;
        /// <summary>
        /// Terminals that do not consume text; null until one is found. HandleNonConsuming matches
        /// them and attaches them as zero-width tokens.
        /// </summary>
        private List<TerminalSymbol> nonConsuming;
        /// <summary>
        /// Lexer states indexed by the first lookahead character of their enter symbol; built
        /// lazily through the LexerStatesByFirstChar property.
        /// </summary>
        private Dictionary<char, List<LexerState>> lexerStatesByFirstChar;
        /// <summary>
        /// Index of reserved literal keywords of three or more characters, consulted first when no
        /// lexer state is open.
        /// </summary>
        private KeywordComparer keywordComparer;

        // Maps each terminal symbol to the lexer states that use it (as enter symbol,
        // exit symbol or one of the state's symbols).
        private Dictionary<TerminalSymbol, HashSet<LexerState>> lexerStatesByTerminalSymbol;

        // Constructor
        internal Lexer(LanguageBase language)
        {
            // Initialize throws ArgumentNullException for a null language, so a Lexer never exists
            // without its tables.
            this.Initialize(language);
        }

        // Properties
        internal LanguageBase Language
        {
            get { return this.language; }
        }

        /// <summary>
        /// Builds the index on the first read; later reads return the cached dictionary, so it
        /// reflects the grammar's states as they were at that first access.
        /// </summary>
        private Dictionary<char, List<LexerState>> LexerStatesByFirstChar
        {
            get
            {
                if (this.lexerStatesByFirstChar == null)
                    this.CacheLexerStatesByFirstChar();

                return this.lexerStatesByFirstChar;
            }
        }

        internal Grammar Grammar
        {
            get { return this.language.Grammar; }
        }

        private List<TerminalSymbol> StartsWithPattern
        {
            get
            {
                return this.startsWithPattern;
            }
        }

        private Dictionary<char, List<TerminalSymbol>> StartsWithLiteral
        {
            get
            {
                return this.startsWithLiteral;
            }
        }

        // List of newline chars for use in tokenizing a line.
        internal static char[] NewlineChars { get { return new char[] { '\r', '\n' }; } }

        /// <summary>
        /// Records that ls uses ts. A null symbol, such as a state with no exit symbol, is ignored,
        /// and a state added twice for the same symbol is kept once by the HashSet.
        /// </summary>
        private static void AddTerminalAndLexerState(Dictionary<TerminalSymbol, HashSet<LexerState>> table, TerminalSymbol ts, LexerState ls)
        {
            if (ts == null)
                return;

            HashSet<LexerState> table2 = null;
            if (!table.TryGetValue(ts, out table2))
            {
                table2 = new HashSet<LexerState>();
                table.Add(ts, table2);
            }

            table2.Add(ls);
        }

        private bool DoesLexerStateContainTerminalSymbol(TerminalSymbol ts, LexerState ls)
        {
            if (ts == null) return false;

            HashSet<LexerState> table = null;
            this.lexerStatesByTerminalSymbol.TryGetValue(ts, out table);

            if (table == null && ls == null)
                return true;

            return table.Contains(ls);
        }

        // Private Methods
        private void Initialize(LanguageBase language)
        {
            // Parameter Validation
            if (language == null)
                throw new ArgumentNullException("language");

            this.language = language;

            Grammar grammar = language.Grammar;
            // The grammar is compiled before its lexer states and terminal symbols are read below.
            grammar.Compile(false);

            this.keywordComparer = new KeywordComparer(grammar);

            this.startsWithLiteral = new Dictionary<char, List<TerminalSymbol>>(new CharComparer());
            this.startsWithPattern = new List<TerminalSymbol>();

            LexerStatesCollection lexerStates = this.Grammar.LexerStates;

            // The terminal count is only a capacity hint; the table ends up with one entry per
            // symbol that some state uses.
            lexerStatesByTerminalSymbol = new Dictionary<TerminalSymbol, HashSet<LexerState>>(this.Grammar.TerminalSymbols.Count);
            // First pass: each state is initialized with this lexer, then its enter symbol, exit
            // symbol and symbol list are recorded, so GetNextTokenHelper can tell which states may
            // produce each terminal.
            foreach (LexerState ls in lexerStates)
            {
                ls.Initialize(this);

                TerminalSymbol ts = ls.EnterSymbol;
                TerminalSymbol t2 = ls.ExitSymbol;

                AddTerminalAndLexerState(lexerStatesByTerminalSymbol, ts, ls);
                AddTerminalAndLexerState(lexerStatesByTerminalSymbol, t2, ls);

                List<TerminalSymbol> symbols = ls.SymbolList;

                foreach (TerminalSymbol t in symbols)
                {
                    AddTerminalAndLexerState(lexerStatesByTerminalSymbol, t, ls);
                }
            }

            // Parents are verified in a second pass, after every state in the collection has been
            // initialized.
            foreach (LexerState ls in lexerStates)
                ls.VerifyParent(lexerStates);

            TerminalSymbolsCollection terminals = this.Grammar.TerminalSymbols;
            foreach (TerminalSymbol ts in terminals)
            {
                // Terminals used by a lexer state are left to that state's own matching and are
                // added to none of the tables below.
                if (lexerStatesByTerminalSymbol.ContainsKey(ts))
                    continue;

                // If we encountered a reserved keyword, it too can be identified w/o
                // specific compare since that is also handled by the KeywordComparer.
                if (this.keywordComparer.Contains(ts))
                    continue;

                string value = ts.Value;
                // A symbol with an empty Value lands in no table, so GetNextToken never tries it
                // outside a lexer state.
                if (value.Length == 0)
                    continue;

                // The order of these checks matters: a non-consuming symbol goes to nonConsuming
                // even when its element is Unrecognized, and only consuming Unrecognized symbols
                // reach the fallback list.
                if (!ts.ConsumesText)
                {
                    if (this.nonConsuming == null)
                        this.nonConsuming = new List<TerminalSymbol>();

                    this.nonConsuming.Add(ts);
                    continue;
                }

                // Unrecognized are just characters to consume and should be consumed
                // after all other possibilities have been exhausted.
                if (LanguageElement.Unrecognized == ts.LanguageElement)
                {
                    if (this.unrecognized == null)
                        this.unrecognized = new List<TerminalSymbol>(1);

                    this.unrecognized.Add(ts);
                    continue;
                }

                char c = value[0];

                TerminalSymbolComparison comp = ts.Comparison;

                char? startsWithCharacter = null;

                switch (comp)
                {
                    // A regex is bucketed by its lookahead's first character when it has one; for
                    // example, a lookahead of "//" files it under '/'. The value's first character
                    // read above is not used for regexes.
                    case TerminalSymbolComparison.RegularExpression:
                        string look = ts.Lookahead;
                        startsWithCharacter = string.IsNullOrEmpty(look) ? (char?)null : look[0];
                        break;
                    default:
                        startsWithCharacter = c;
                        break;
                }

                // With no known starting character, the symbol has to be tried at every position
                // through startsWithPattern.
                if (!startsWithCharacter.HasValue)
                {
                    this.startsWithPattern.Add(ts);
                    continue;
                }

                // Symbols sharing a starting character keep grammar order inside their bucket, and
                // GetNextTokenHelper takes the first of them that matches.
                List<TerminalSymbol> symbols;
                if (!this.startsWithLiteral.TryGetValue(startsWithCharacter.Value, out symbols))
                {
                    symbols = new List<TerminalSymbol>();
                    this.startsWithLiteral.Add(startsWithCharacter.Value, symbols);
                }

                symbols.Add(ts);
            }
        }

        /// <summary>
        /// Tokenizes lexerInfo.Input from CharPos into line objects appended to CreatedLines, then
        /// writes the final position and the open lexer state back through Update so a later call
        /// can continue. Each pass of the loop reads one token, buffers it and turns the buffer
        /// into a line at each newline token or at end of input.
        /// </summary>
        internal virtual void Tokenize(LexerInfo lexerInfo)
        {
            // The method works on local copies; charPos and lexerState reach lexerInfo again only
            // through Update at the end.
            string input = lexerInfo.Input;
            int charPos = lexerInfo.CharPos;
            List<ILineInfo> createdLines = lexerInfo.CreatedLines;
            int maxLines = lexerInfo.MaxLines;
            List<LexerToken> beforeTokens = lexerInfo.BeforeTokens;
            LexerState lexerState = lexerInfo.LexerState;
            bool includeEOS = lexerInfo.IncludeEOS;
            int nextUnconsumed = lexerInfo.NextUnconsumed;

            // When we have the before tokens, we want to get the last
            // one to see if we should resume in an open lexer state
            // in case we were called to retokenize an incomplete lexer 
            // state.
            if (lexerState == null)
            {
                // With no explicit state, the state is taken from the last before-token, so a line
                // retokenized inside a state that was never closed resumes in that state.
                if (beforeTokens != null && beforeTokens.Count > 0)
                {
                    LexerToken lastBeforeToken = beforeTokens[beforeTokens.Count - 1];
                    // Only ids of 1 or more are looked up as lexer states; smaller ids leave
                    // lexerState null.
                    if (lastBeforeToken.LexerStateId >= 1)
                    {
                        TerminalSymbol lastTerminalSymbol = this.Grammar.TerminalSymbols[lastBeforeToken.TerminalSymbolId];
                        lexerState = this.Grammar.LexerStates[lastBeforeToken.LexerStateId];

                        // if the last before token is the lexer
                        // states exit symbol, we are not resuming
                        if (lastTerminalSymbol == lexerState.ExitSymbol)
                            lexerState = null;
                    }
                }
            }

            // The buffer starts with the before-tokens, so they open the first line created.
            List<LexerToken> tokenBuffer = new List<LexerToken>();
            if (beforeTokens != null)
                tokenBuffer.AddRange(beforeTokens);

            LexerToken nextToken = LexerToken.Empty;
            Nullable<LexerToken> eosToken = null;

            string whitespacePattern = this.Grammar.WhitespacePattern;
            TerminalSymbol whitespaceSymbol = this.Grammar.WhitespaceSymbol;
            TerminalSymbol newLineSymbol = this.Grammar.NewLineSymbol;

            bool endOfStream = false;

            // maxLines of 0 or less means no limit; otherwise the loop stops once CreatedLines
            // holds that many lines, counting any it already held when the call began.
            do
            {
                // stop once the requested number of lines has been created
                if (maxLines > 0 && createdLines.Count == maxLines)
                    break;

                bool isAtEnd = charPos >= input.Length;

                // If we are not at the end and just consumed a unrecognized chunk of text 
                // then attempt to attach any non consuming symbols to the previous token.
                if (!isAtEnd && charPos >= nextUnconsumed)
                {
                    // Non-consuming symbols are tried only once charPos has reached
                    // nextUnconsumed. After a match, nextUnconsumed points past the matched
                    // extent, so the same zero-width token is not attached again while tokens
                    // inside that extent are read; with no match it equals charPos and the check
                    // runs again at the next position.
                    this.HandleNonConsuming(input, charPos, lexerState, tokenBuffer, out nextUnconsumed);
                }

                // GetNextToken advances charPos past the token, may enter, switch or leave
                // lexerState, and may return through eosToken a missing token that belongs before
                // nextToken.
                nextToken = this.GetNextToken(input, ref charPos, ref lexerState, whitespacePattern, whitespaceSymbol, newLineSymbol, out eosToken);

                endOfStream = nextToken.IsEndOfStream;

                if (endOfStream)
                {
                    // At end of input with a state still open and no missing token already
                    // produced, the state is closed: a missing exit token is synthesized unless
                    // the state ends on a newline, and lexerState is cleared so Update does not
                    // report it as open. This happens only when includeEOS is set.
                    if (includeEOS && lexerState != null && !eosToken.HasValue)
                    {
                        // close the open lexer state with a missing exit symbol
                        if (!lexerState.ExitOnNewLine)
                            eosToken = this.CreateMissingToken(lexerState.ExitSymbol, lexerState, language);

                        lexerState = null;
                    }
                }

                // A missing token, whether from the state's own Match or from the step above, is
                // buffered ahead of the token that follows it.
                if (eosToken.HasValue)
                {
                    tokenBuffer.Add(eosToken.Value);
                }

                // The end of stream token is only added when requested
                if (!endOfStream || includeEOS)
                {
                    // With includeEOS false the end-of-stream token is dropped, and so is the
                    // non-consuming check that would precede it.
                    if (endOfStream)
                        // In case we hit EOS, let's make sure we take into account any
                        // non-consuming symbols that come before the EOS symbol.
                        this.HandleNonConsuming(input, charPos, lexerState, tokenBuffer, out nextUnconsumed);

                    tokenBuffer.Add(nextToken);
                }

                // A line ends at each newline token and at end of input. Example: for "a\n"
                // without includeEOS, the newline closes the first line, and the following
                // end-of-stream pass finds an empty buffer, so the loop stops without adding an
                // empty line.
                if (nextToken.IsNewLine || endOfStream)
                {
                    // No need to create a lineInfo if we are at the end of
                    // the stream and have nothing buffered which can occur
                    // if the second to last iteration tokenized the newline
                    // for the previous line.
                    if (endOfStream && tokenBuffer.Count == 0 && !includeEOS)
                        break;

                    // if we are on a newline token, create the associated 
                    // LineInfo object
                    LineInfoInternal lineInfo = LineInfoInternal.Create(tokenBuffer);
                    createdLines.Add(lineInfo);

                    tokenBuffer.Clear();
                }
            } while (!endOfStream && !nextToken.IsEmpty);

            // The loop also ends on an empty token. Update receives the position after the last
            // token read and the state still open, which the next call resumes from.
            lexerInfo.Update(createdLines, charPos, lexerState);
        }

        // Handles those tokens that occur 'before' an unrecognized section of text.
        private void HandleNonConsuming(string input, int charPos, LexerState currentLexerState, List<LexerToken> tokenList, out int nextUnconsumed)
        {
            // Tries the non-consuming symbols at charPos and appends the first match to tokenList,
            // except for a line terminator directly after a line-continuation token, which is
            // dropped.
            LexerToken consumed = this.MatchWithoutConsuming(input, charPos, currentLexerState, out nextUnconsumed);

            if (!consumed.IsEmpty)
            {
                bool shouldAdd = true;

                // a line terminator that directly follows a line continuation
                // is not added
                if (consumed.TerminalSymbol.LanguageElement == LanguageElement.LineTerminator)
                {
                    // Only the last buffered token is checked, so a continuation further back does
                    // not suppress the terminator.
                    LexerToken lastToken = GetLastToken(tokenList);

                    if (!lastToken.IsEmpty && lastToken.TerminalSymbol.LanguageElement == LanguageElement.LineContinuation)
                        shouldAdd = false;
                }

                if (shouldAdd)
                {
                    tokenList.Add(consumed);
                    return;
                }

                // we're going to skip adding this even though we have calced the next
                // unconsumed to come after this one so that overlapping tokens don't result
                //
                nextUnconsumed = charPos;
            }
        }

        // Supports the case sensitivity on keywords which also needs to
        // know the ignorecase state of the comparison.
        internal bool StartsWith(string value, string input, TerminalSymbolComparison comparison, int charPos)
        {
            // LiteralIgnoreCase maps to an ignore-case comparison; every other value,
            // RegularExpression included, compares characters exactly.
            StringComparison sc = comparison == TerminalSymbolComparison.LiteralIgnoreCase
                ? StringComparison.InvariantCultureIgnoreCase
                : StringComparison.InvariantCulture;

            return StartsWith(value, input, sc, charPos);
        }

        internal bool StartsWith(string value, string input, int charPos)
        {
            return StartsWith(value, input, StringComparison.InvariantCulture, charPos);
        }

        /// <summary>
        /// Compares value against input at charPos character by character without creating a
        /// substring. Despite the culture names, the comparison is ordinal, with a
        /// lowercase-invariant retry per character in the ignore-case modes. An empty value matches
        /// whenever charPos is no greater than input.Length.
        /// </summary>
        internal static bool StartsWith(string value, string input, StringComparison comparison, int charPos)
        {
            // generally matches string.StartsWith except that it 
            // takes a starting index.
            //
            int index = charPos, length = value.Length;
            int maxInput = input.Length - charPos;

            // Too little input is left: value "while" at charPos 8 of a 10-character input has
            // maxInput 2, less than 5, so the result is false without reading past the end.
            if (length > maxInput)
                return false;

            // Any of the three ignore-case values selects the lowering loop; all others, such as
            // Ordinal or InvariantCulture, take the exact loop.
            switch (comparison)
            {
                case StringComparison.InvariantCultureIgnoreCase:
                case StringComparison.CurrentCultureIgnoreCase:
                case StringComparison.OrdinalIgnoreCase:
                    for (int i = 0; i < length; i++)
                    {
                        int inputPos = index + i;
                        char valueChar, inputChar;
                        valueChar = value[i];
                        inputChar = input[inputPos];

                        // if they don't match, try lowercase versions
                        if (valueChar != inputChar)
                        {
                            // Lowering happens only after an exact mismatch: 'W' against 'w' both
                            // become 'w' and match, while 'x' against 'y' stay different and fail.
                            valueChar = char.ToLowerInvariant(valueChar);
                            inputChar = char.ToLowerInvariant(inputChar);

                            if (valueChar != inputChar)
                                return false;
                        }
                    }
                    break;
                default:
                    for (int i = 0; i < length; i++)
                    {
                        int inputPos = index + i;
                        if (value[i] != input[inputPos])
                            return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// True when value holds a carriage return or a line feed.
        /// </summary>
        internal static bool ContainsNewline(string value)
        {
            return Contains(value, NewlineChars);
        }

        internal static bool Contains(string value, char[] chars)
        {
			return Contains(value, chars, false);
        }

		/// <summary>
		/// Returns true as soon as any character of value equals any character of chars; an empty
		/// value or empty chars gives false. With ignoreCase, both sides are compared after
		/// char.ToLowerInvariant.
		/// </summary>
		internal static bool Contains(string value, char[] chars, bool ignoreCase)
		{
			foreach (char value_char in value)
			{
				foreach(char param_char in chars)
				{
					if (ignoreCase)
					{
						if (char.ToLowerInvariant(value_char) != char.ToLowerInvariant(param_char))
							continue;
					}
					else
					{
						if (value_char != param_char)
							continue;
					}

					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Returns a zero-width token for the first non-consuming symbol, in the order Initialize
        /// collected them, whose IsMatch succeeds at charPos. nextPos receives charPos plus the
        /// matched length, or charPos itself when nothing matches or there are no such symbols.
        /// </summary>
        private LexerToken MatchWithoutConsuming(string input, int charPos, LexerState currentLexerState, out int nextPos)
        {
            nextPos = charPos;

            if (this.nonConsuming == null || this.nonConsuming.Count == 0)
                return LexerToken.Empty;

            foreach (TerminalSymbol ts in this.nonConsuming)
            {
                int length = 0;
                if (ts.IsMatch(input, charPos, out length))
                {
					// before we return, make sure we keep track of where the next lexer
					// state resides as that should be used as the new base
					nextPos = charPos + length;
                    // The token carries no text and no lexer state.
                    return LexerToken.CreateToken(null, ts, this.Language);
                }
            }

            return LexerToken.Empty;
        }

        private LexerToken ParseWhitespace(string input, int charPos, LexerState currentLexerState, string whitespacePattern, TerminalSymbol whitespaceSymbol, out int length)
        {
            // An empty whitespace pattern disables whitespace tokens; the symbol is then never
            // tried.
            if (whitespacePattern.Length == 0)
            {
                length = 0;
                return LexerToken.Empty;
            }

            return this.ParseHelper(input, charPos, whitespaceSymbol, currentLexerState, out length);
        }

        /// <summary>
        /// Unlike whitespace, the newline symbol is tried with no pattern check first; Match
        /// returns false for a null symbol.
        /// </summary>
        private LexerToken ParseNewLine(string input, int charPos, LexerState currentLexerState, TerminalSymbol newLineSymbol, out int length)
        {
            return this.ParseHelper(input, charPos, newLineSymbol, currentLexerState, out length);
        }

        /// <summary>
        /// Returns an empty token with length 0 when ts does not match at charPos; otherwise
        /// returns a token of the matched length, tagged with currentLexerState.
        /// </summary>
        private LexerToken ParseHelper(string input, int charPos, TerminalSymbol ts, LexerState currentLexerState, out int length)
        {
            LexerToken parsedToken = LexerToken.Empty;

            if (this.Match(input, charPos, ts, out length))
            {
                parsedToken = this.CreateToken(input, charPos, length, ts, currentLexerState, language);
            }

            return parsedToken;
        }

        /// <summary>
        /// Reads one token at charPos and advances charPos by its length. Candidates are tried in a
        /// fixed order: newline and whitespace outside a state, entry into a state or the open
        /// state's own matching, keywords, first-character literals, patterns, newline and
        /// whitespace inside a state, and finally Unrecognized symbols.
        /// </summary>
        internal LexerToken GetNextToken(string input, ref int charPos, ref LexerState currentLexerState, 
            string whitespacePattern, TerminalSymbol whitespaceSymbol, TerminalSymbol newLineSymbol,
            out Nullable<LexerToken> missingToken)
        {
            missingToken = null;

            LexerToken filler = LexerToken.Empty;

            // At or past the end, a zero-length end-of-stream token is returned and charPos stays
            // put; Tokenize stops on this token.
            if (charPos >= input.Length)
                return CreateToken(input, input.Length, 0, this.Grammar.EndOfStreamSymbol, currentLexerState, language);

            int texLength = 0;

            try
            {
                if (currentLexerState == null)
                {
                    // Outside a state, newline is tried before whitespace, so a position both
                    // could match yields a newline token, which Tokenize uses to end a line.
                    filler = this.ParseNewLine(input, charPos, currentLexerState, newLineSymbol, out texLength);
                    if (!filler.IsEmpty)
                        return filler;

                    filler = this.ParseWhitespace(input, charPos, currentLexerState, whitespacePattern, whitespaceSymbol, out texLength);
                    if (!filler.IsEmpty)
                        return filler;
                }

                if (!filler.IsEmpty)
                    return filler;

                TerminalSymbol ts = null;
                List<TerminalSymbol> symbols = null;

                // The character at charPos selects the candidate buckets below; it is in range
                // because of the end check above.
                char charToCheck = input[charPos];

                bool lastLexerState = false;

                if (currentLexerState == null)
                {
                    // Only states whose Parent is null can be entered from here. When one is
                    // found, ts, texLength and lastLexerState hold what that state's Match
                    // returned; otherwise they are null, 0 and false.
                    LexerState startingLexerState =
                        this.GetLexerState(null, charToCheck, input, charPos, out ts, out texLength, out lastLexerState);

                    if (startingLexerState != null)
                        currentLexerState = startingLexerState;
                }
                else
                {
                    // Now, see if one of the child lexer states starts here
                    bool matchedChild = false;
                    IEnumerable<LexerState> childStates;

                    // A child state whose CanMatch accepts the current character takes over before
                    // Match runs. The first accepting child in enumeration order wins, and
                    // matchedChild tells Match that a child was just entered.
                    if (currentLexerState.HasChildren(out childStates))
                    {
                        foreach (LexerState lexerState in childStates)
                        {
                            if (lexerState.CanMatch(this, charToCheck, input, charPos))
                            {
                                currentLexerState = lexerState;
                                matchedChild = true;
                                break;
                            }
                        }
                    }

                    currentLexerState.Match(this, input, charPos,
                        matchedChild, out ts, out texLength, out lastLexerState, out missingToken);
                }

                // we know we matched something, so just return that
                // as the current token
                LexerState oldLexerState = currentLexerState;
                // When the match closes the state, the lexer returns to the parent, or to no state
                // for a top-level one. oldLexerState keeps the state the token was read in, so an
                // exit token is still tagged with the state it closes.
                if (lastLexerState)
                    currentLexerState = currentLexerState != null ? currentLexerState.Parent : null;

                // We want to check for length greater than zero because terminals
                // that don't consume text will always 'match'. In this case the 
                // text under the charPos is considered unrecognized.
                //
                if (ts != null && texLength > 0)
                {
                    return CreateToken(input, charPos, texLength, ts, oldLexerState, language);
                }

                // If we are not in a lexer state then we should match on the terminal regardless of what
                // language element it represents as we basically need to consume any error text outside
                // of a lexer state
                //
                if (currentLexerState == null)
                {
                	// try to prioritize any keyword matches that match at the same
					// location - use the hash to check to see if any symbols exists
					// first
					//
					if (texLength == 0 && this.keywordComparer.TryGetTerminals(input, charPos, out symbols))
						this.GetNextTokenHelper(currentLexerState, input, charPos, symbols, ref texLength, ref ts);

					// After the keyword candidates, the bucket for the current character is tried,
					// found case-insensitively, then the start-anywhere patterns. Each step runs
					// only while texLength is 0, so the first step that matches decides the token:
					// if keyword "class" and literal "c" both match, the keyword step has already
					// set texLength and ts, and the literal is never checked.
					if (texLength == 0 && this.StartsWithLiteral.TryGetValue(charToCheck, out symbols))
						this.GetNextTokenHelper(currentLexerState, input, charPos, symbols, ref texLength, ref ts);

					if (texLength == 0)
					    this.GetNextTokenHelper(currentLexerState, input, charPos, this.startsWithPattern, ref texLength, ref ts);
                }

                // Inside a state, the newline and whitespace checks come last, after the state's
                // own symbols have had a chance to match those characters.
                if (texLength == 0 && currentLexerState != null)
                {
                    // we might be tokenizing an already lexed line in which case
                    // we should try to tokenize as whitespace now
                    filler = this.ParseNewLine(input, charPos, currentLexerState, newLineSymbol, out texLength);
                    if (!filler.IsEmpty)
                        return filler;


                    filler = this.ParseWhitespace(input, charPos, currentLexerState, whitespacePattern, whitespaceSymbol, out texLength);
                    if (!filler.IsEmpty)
                        return filler;
                }

                // Unrecognized symbols are the last resort. texLength is reset so that
                // GetNextTokenHelper accepts any match of at least one character.
                if (texLength == 0 || ts == null)
                {
                    // we didn't match anything...
                    // Before we leave, let's see if we have the unrecognized
                    // level which should capture all text
                    if (this.unrecognized != null)
                    {
                        texLength = 0;
                        GetNextTokenHelper(currentLexerState, input, charPos, unrecognized, ref texLength, ref ts);
                    }
                }

                if (texLength > 0 && ts != null)
                {
                    // This token is created without a lexer state, even when one is open.
                    filler = this.CreateToken(input, charPos, texLength, ts, language);
                }

                // With nothing matched, an exception is thrown; the position given in the message
                // is the charPos the call started at.
                if (filler.IsEmpty)
                {
                    string invalid = Utilities.ParseToNextWhitespace(input);
                    throw new Exception(Utilities.GetString("Lexer_Exception_UnrecognizedContent", charPos, invalid));
                }

                return filler;
            }
            finally
            {
                // Every return inside the try leaves charPos just past the returned token, since
                // texLength holds that token's length at that point.
                charPos = charPos + texLength;
            }
        }

        /// <summary>
        /// Scans terminals in list order and stops at the first symbol whose match is longer than
        /// the incoming length; later symbols are not compared, so list order decides between
        /// overlapping matches. The result comes back through length and terminal, which stay
        /// unchanged when nothing qualifies.
        /// </summary>
        private void GetNextTokenHelper(LexerState currentLexerState, string input, int charPos, List<TerminalSymbol> terminals, ref int length, ref TerminalSymbol terminal)
        {
            if (terminals == null || terminals.Count == 0)
                return;

            int i = 0, count = terminals.Count;
            for (; i < count; i++)
            {
                TerminalSymbol ts = terminals[i];

                HashSet<LexerState> table = null;
                lexerStatesByTerminalSymbol.TryGetValue(ts, out table);

                // A symbol used by no lexer state is allowed only when no state is open; a symbol
                // used by some state is allowed only when the open state is one of its users.
                // Unrecognized symbols skip this filter. For example, with no state open, a
                // keyword that also appears in a state's symbols is skipped here.
                if (!((table != null || currentLexerState == null) && (table == null || table.Contains(currentLexerState)))
                    && ts.LanguageElement != LanguageElement.Unrecognized)
                {
                    continue;
                }

                // If the terminal symbol has a lookahead then let's make sure it matches
                // the lookahead before evaluating it since we can save some cycles.
                //
                string look = ts.GetLookahead(true);

                // The lookahead is a cheap prefix test that always ignores case, done before the
                // full Match.
                if (!string.IsNullOrEmpty(look) && !StartsWith(look, input, StringComparison.InvariantCultureIgnoreCase, charPos))
                    continue;

                int curLength = 0;
                if (this.Match(input, charPos, ts, out curLength))
                {
                    if (curLength > length)
                    {
                        length = curLength;
                        terminal = ts;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Finds a lexer state whose parent is currentLexerState and whose Match succeeds at
        /// charPos, returning the first such state in index order along with its terminal, length
        /// and last flag. Returns null, with terminal null and length 0, when none matches.
        /// </summary>
        private LexerState GetLexerState(LexerState currentLexerState, char firstChar, string input, int charPos, out TerminalSymbol terminal, out int length, out bool last)
        {
            terminal = null;
            length = 0;
            last = false;

            List<LexerState> states;

            // Only states filed under firstChar are considered, so a state whose enter symbol has
            // no lookahead is never found this way. The default char comparer makes this lookup
            // case-sensitive.
            if (this.LexerStatesByFirstChar.TryGetValue(firstChar, out states))
            {
                foreach (LexerState state in states)
                {
                    if (state.Parent != currentLexerState)
                        continue;

                    if (!state.CanMatch(this, firstChar, input, charPos))
                        continue;

                    // Passes true for the same entering flag that GetNextToken sets when it enters
                    // a child state.
                    if (state.Match(this, input, charPos, true, out terminal, out length, out last))
                        return state;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the first-character index from every state in the grammar's collection,
        /// descending into children through the recursive overload.
        /// </summary>
        private void CacheLexerStatesByFirstChar()
        {
            this.lexerStatesByFirstChar = new Dictionary<char, List<LexerState>>();

            LexerStatesCollection states = this.Grammar.LexerStates;

            foreach (LexerState ls in states)
            {
                CacheLexerStatesByFirstChar(ls);
            }
        }

        private void CacheLexerStatesByFirstChar(LexerState ls)
        {
            TerminalSymbol ts = ls.EnterSymbol;

            if (ts != null)
            {
                // Only the first character of the enter symbol's lookahead is used as the key; a
                // lookahead of "<!--" files the state under '<'.
                string lookahead = ts.GetLookahead(false);

                if (!string.IsNullOrEmpty(lookahead))
                {
                    char newChar = lookahead[0];

                    List<LexerState> states;

                    if (!this.lexerStatesByFirstChar.TryGetValue(newChar, out states))
                    {
                        states = new List<LexerState>();
                        this.lexerStatesByFirstChar.Add(newChar, states);
                    }

                    states.Add(ls);
                }
            }

            IEnumerable<LexerState> childStates;

            // Children are indexed as well, so GetLexerState can find them when called with their
            // parent; the Parent check there keeps them from being entered at the top level.
            if (ls.HasChildren(out childStates))
            {
                foreach (LexerState child in childStates)
                {
                    this.CacheLexerStatesByFirstChar(child);
                }
            }
        }

        /// <summary>
        /// Regex.Match with a start index searches from charPos onward, so a hit may begin later;
        /// callers compare Index with charPos.
        /// </summary>
        public Match Match(Regex regex, string input, int charPos)
        {
            return regex.Match(input, charPos);
        }

        /// <summary>
        /// Returns whether terminalSymbol matches starting exactly at charPos, and gives the
        /// matched length. Returns false with length 0 for a null symbol, a comparison other than
        /// the three handled, a regex match that is empty or starts later, or a failed boundary
        /// check.
        /// </summary>
        internal bool Match(string input, int charPos, TerminalSymbol terminalSymbol, out int length)
        {
            length = 0;

            if (terminalSymbol == null)
                return false;

            // Only used when the terminal uses a regular expression.
            Match match = null;

            // Literal terminals are compared manually which is faster than
            // using a regular expression.
            //
            TerminalSymbolComparison comparison = terminalSymbol.Comparison;
            bool didMatch = false;

            switch (comparison)
            {
                case TerminalSymbolComparison.Literal:
                case TerminalSymbolComparison.LiteralIgnoreCase:
                    {
                        string val = terminalSymbol.Value;
                        StringComparison comp = comparison == TerminalSymbolComparison.Literal
                            ? StringComparison.InvariantCulture
                            : StringComparison.InvariantCultureIgnoreCase;

                        if (StartsWith(val, input, comp, charPos))
                        {
                            length = val.Length;
                            didMatch = true;
                        }
                        break;
                    }
                case TerminalSymbolComparison.RegularExpression:
                    // Zero-length regex matches are rejected, so a regex that can match empty
                    // still needs at least one character to count.
                    match = this.Match(terminalSymbol.Expression, input, charPos);

                    // the match must start at the current position
                    if (match != null && match.Success && match.Length > 0 && match.Index == charPos)
                    {
                        length = match.Length;
                        didMatch = true;
                    }
                    break;
            }

            // The boundary pattern must match right after the matched text.
			if (didMatch)
			{
				// Example: literal "for" at charPos 0 of "for x" matches with length 3, and the
				// boundary regex must then match starting at index 3. When the match ends at the
				// end of input, boundaryPos equals input.Length and the boundary is not checked,
				// so "for" on its own still matches.
				Regex boundaryExpression = this.GetBoundaryRegex(terminalSymbol);
				if (boundaryExpression != null)
				{
					int boundaryPos = charPos + length;

					if (boundaryPos < input.Length)
					{
						// The boundary uses the same anchoring as the regex above: a boundary
						// found further on does not count, while a zero-length boundary match at
						// boundaryPos does.
						match = this.Match(boundaryExpression, input, boundaryPos);

						if (!match.Success || match.Index != boundaryPos)
							didMatch = false;
					}
				}
			}

            return didMatch;
        }

        // This private method resolves child expressions
        // in the boundary patterns.
        private Regex GetBoundaryRegex(TerminalSymbol terminalSymbol)
        {
            // Returns null when the symbol has no resolved boundary pattern; otherwise returns one
            // compiled Regex per distinct pattern string, created on first use and reused
            // afterwards.
            if (terminalSymbol == null)
                return null;

            string pattern = terminalSymbol.BoundaryPatternResolved;

            if (string.IsNullOrEmpty(pattern))
                return null;

            // Create hash if we don't have one already
            if (this.boundaryPatterns == null)
                this.boundaryPatterns = new Dictionary<string, Regex>();

            // We don't want to create these over and over again, so cache 
            // them here
            Regex regex = null;

            if (this.boundaryPatterns.TryGetValue(pattern, out regex))
                return regex;

            // This is the first encounter.  Compile/Cache it.
			regex = Utilities.CreateRegexCompiled(pattern);
			this.boundaryPatterns.Add(pattern, regex);

            return regex;
        }

        internal string Substring(string input, int start, int length)
        {
            return this.Substring(input, start, length, true);
        }

        /// <summary>
        /// Returns input.Substring(start, length) when the range lies inside input, and an empty
        /// string when length is 0 or less, start is past the last index, or the range runs past
        /// the end.
        /// </summary>
        internal string Substring(string input, int start, int length, bool assert)
        {
            // Validates the arguments since not all callers pass a valid range.
            // An empty string is returned for an invalid range.
            //
            assert = false;

            if (length <= 0)
                return string.Empty;

            int maxIndex = input.Length - 1;

            if (start > maxIndex)
            {
                if (assert)
                    Utilities.DebugFail(string.Format("Bad start in Lexer.Substring: {0} was specified but the largest valid index is {1}.", start, maxIndex));

                return string.Empty;
            }

            // end is the last index taken: start 1 and length 3 in "abcd" give end 3, within
            // maxIndex 3; in "abc" maxIndex is 2, so the same call returns an empty string.
            int end = start + (length - 1);

            if (end > maxIndex)
            {
                if (assert)
                    Utilities.DebugFail(string.Format("Bad length in Lexer.Substring: {0} was specified but the total length is only {1}.", length, maxIndex + 1));

                return string.Empty;
            }


            // unconditionally return the substring otherwise
            return input.Substring(start, length);
        }

        /// <summary>
        /// Overload for tokens that carry no lexer state.
        /// </summary>
        private LexerToken CreateToken(string input, int charPos, int length, TerminalSymbol terminalSymbol, LanguageBase language)
        {
            return CreateToken(input, charPos, length, terminalSymbol, null, language);
        }

        /// <summary>
        /// The text comes from GetTokenText, so tokens for literal symbols get null text here.
        /// </summary>
        private LexerToken CreateToken(string input, int charPos, int length, TerminalSymbol terminalSymbol, LexerState lexerState, LanguageBase language)
        {
            string text = this.GetTokenText(terminalSymbol, input, charPos, length);

            LexerToken token = LexerToken.CreateToken(text, terminalSymbol, language, lexerState);

            return token;
        }

        /// <summary>
        /// Tokenize uses this to close a state still open at end of input.
        /// </summary>
        internal LexerToken CreateMissingToken(TerminalSymbol terminalSymbol, LexerState lexerState, LanguageBase language)
        {
            return LexerToken.CreateMissingToken(terminalSymbol, lexerState, language);
        }

        /// <summary>
        /// Literal and ignore-case literal symbols get null text; other comparisons copy the
        /// matched slice, and a zero length gives an empty string.
        /// </summary>
        private string GetTokenText(TerminalSymbol terminalSymbol, string input, int charPos, int length)
        {
            string text = null;

            switch (terminalSymbol.Comparison)
            {
                case TerminalSymbolComparison.Literal:
                case TerminalSymbolComparison.LiteralIgnoreCase:
                    break;
                default:
                    text = length == 0 ? string.Empty : this.Substring(input, charPos, length);
                    break;
            }

            return text;
        }

        /// <summary>
        /// Returns LexerToken.Empty for a null or empty list, so callers check IsEmpty before
        /// reading TerminalSymbol.
        /// </summary>
        private static LexerToken GetLastToken(List<LexerToken> list)
        {
            if (list == null || list.Count == 0)
                return LexerToken.Empty;

            return list[list.Count - 1];
        }

        #region CharComparer
        /// <summary>
        /// Treats two chars as equal when their upper-invariant forms match, and hashes that same
        /// form so equal keys share one bucket; used for the startsWithLiteral keys.
        /// </summary>
        private class CharComparer : EqualityComparer<char>
        {
            public override bool Equals(char x, char y)
            {
                return char.ToUpperInvariant(x) == char.ToUpperInvariant(y);
            }

            public override int GetHashCode(char obj)
            {
                return char.ToUpperInvariant(obj).GetHashCode();
            }
        }
        #endregion // CharComparer

        #region KeywordComparer
        // Finds the reserved keywords that may match at a position using
        // their first three characters.
        //
        private class KeywordComparer
        {
            /// <summary>
            /// Number of leading characters in a key. Keywords shorter than this are left out and
            /// reach startsWithLiteral through Lexer.Initialize instead.
            /// </summary>
            private const int DEPTH = 3;
            /// <summary>
            /// True when any indexed keyword is LiteralIgnoreCase; every key and every lookup is
            /// then lowercased, including those for exact-case keywords.
            /// </summary>
            private bool ignoreCase;
            /// <summary>
            /// Keyword lists by three-character prefix, each ordered longest first; null when no
            /// keyword qualifies.
            /// </summary>
            private Dictionary<TripleChar, List<TerminalSymbol>> table;
            /// <summary>
            /// Buffer reused by GetChars across lookups and allocated on the first one.
            /// </summary>
            private char[] chars;
            /// <summary>
            /// The indexed keywords, used by Contains; null when there are none.
            /// </summary>
            private HashSet<TerminalSymbol> contents;

            public KeywordComparer(Grammar grammar)
            {
                this.Initialize(grammar);
            }

            // initializes this instance
            private void Initialize(Grammar grammar)
            {
                // Resets the fields, so an instance with no qualifying keywords reports Enabled
                // false and Contains false.
                this.ignoreCase = false;
                this.table = null;
                this.contents = null;

                List<TerminalSymbol> keywords = new List<TerminalSymbol>();

                // Only literal keywords are used since the table holds the first 3
                // characters of the exact term.
                // 
                TerminalSymbolsCollection terminals = grammar.TerminalSymbols;
                foreach (TerminalSymbol ts in terminals)
                {
                    if (ts.LanguageElement != LanguageElement.ReservedKeyword)
                        continue;

                    switch (ts.Comparison)
                    {
                        case TerminalSymbolComparison.RegularExpression:
                            continue;
                        case TerminalSymbolComparison.LiteralIgnoreCase:
                            this.ignoreCase = true;
                            break;
                    }

                    // "if" has length 2 and is skipped, while "for" is indexed under
                    // ('f','o','r').
                    if (ts.Value.Length < DEPTH)
                        continue;

                    keywords.Add(ts);
                }

                if (keywords.Count == 0)
                    return;

                // contents is built before sorting; a HashSet does not depend on the order.
                this.contents = new HashSet<TerminalSymbol>(keywords);

                // plus we want to make sure that we we match the longest one
                // since we could have keywords with prefixes of other names
                keywords.Sort(new TerminalSymbolComparer());

                // now create our table
                this.table = new Dictionary<TripleChar, List<TerminalSymbol>>(new TripleCharComparer());

                // Sorted order is kept inside each list, so "interface" precedes "int" under
                // ('i','n','t'), and GetNextTokenHelper, which takes the first match, tries the
                // longer keyword first.
                foreach (TerminalSymbol value in keywords)
                {
                    TripleChar key = GetKey(value, this.ignoreCase);

                    List<TerminalSymbol> list = new List<TerminalSymbol>();
                    if (!this.table.TryGetValue(key, out list))
                    {
                        list = new List<TerminalSymbol>();
                        this.table.Add(key, list);
                    }

                    list.Add(value);
                }
            }



            // indicates whether we have keywords to check for
            public bool Enabled
            {
                get { return this.table != null; }
            }

            // indicates whether we are ignoring case in our comparison
            public bool IgnoreCase
            {
                get { return this.ignoreCase; }
            }

            // called to inquire if this instance contains a particular terminal symbol
            public bool Contains(TerminalSymbol terminal)
            {
                // False when there are no indexed keywords.
                if (this.contents != null)
                    return this.contents.Contains(terminal);

                return false;
            }

            // gets the 'triplechar' key for the provided terminal
            private static TripleChar GetKey(TerminalSymbol terminal, bool ignoreCase)
            {
                // Builds the key from the first DEPTH characters, lowercased when ignoreCase is
                // set. The loop stops early for shorter values and leaves '\0' in the remaining
                // slots, though Initialize indexes only values at least DEPTH long.
                string value = terminal.Value;
                int length = value.Length;

                char[] chars = new char[DEPTH];

                for (int i = 0; i < length; i++)
                {
                    if (i == DEPTH)
                        break;

                    char temp = value[i];

                    if (ignoreCase)
                        temp = char.ToLowerInvariant(temp);

                    chars[i] = temp;
                }

                return new TripleChar(chars);
            }

            /// <summary>
            /// Reads the three characters at start into the reused buffer, using '\0' for positions
            /// past the end so a lookup near the end of input does not read beyond it, and
            /// lowercases them when ignoreCase is set. For example, "if" at start 0 gives
            /// ('i','f','\0').
            /// </summary>
            private static TripleChar GetChars(string s, int start, bool ignoreCase, ref char[] chars)
            {
                int len = DEPTH;
                if (chars == null)
                    chars = new char[len];

                int sLength = s.Length;
                // j runs from start to start + 2, and index maps it to buffer slots 0 to 2.
                for (int i = start + (len - 1), j = start; j <= i; j++)
                {
                    int index = j - start;

                    // we're intentionally avoiding the substring call here for
                    // optimization on what should hopefully be the minority case of
                    // looking within the off boundary area of the string 
                    char temp = j >= sLength ? '\0' : s[j];

                    if (ignoreCase)
                        temp = char.ToLowerInvariant(temp);

                    chars[index] = temp;
                }

                return new TripleChar(chars);
            }

            /// <summary>
            /// Returns the keyword list whose prefix equals the three characters at charPos,
            /// longest first, or false with null when the table is empty or no prefix matches. Only
            /// the prefix is checked; each keyword is still matched in full afterwards.
            /// </summary>
            public bool TryGetTerminals(string input, int charPos, out List<TerminalSymbol> terminals)
            {
                terminals = null;

                if (this.table == null)
                    return false;

                TripleChar chars = GetChars(input, charPos, this.ignoreCase, ref this.chars);

                return this.table.TryGetValue(chars, out terminals);
            }

            private class TerminalSymbolComparer : IComparer<TerminalSymbol>
            {
                #region IComparer<TerminalSymbol> Members

                /// <summary>
                /// Orders longer values first and breaks ties by ascending Id; a null on either
                /// side counts as equal. For example, lengths 9 and 3 give -1, which puts the
                /// 9-character value first.
                /// </summary>
                int IComparer<TerminalSymbol>.Compare(TerminalSymbol x, TerminalSymbol y)
                {
                    if (x == null || y == null)
                        return 0;

                    int xLen = x.Value.Length;
                    int yLen = y.Value.Length;

                    int compare = xLen > yLen ? -1 : yLen > xLen ? 1 : 0;

                    if (compare == 0)
                    {
                        int xid = x.Id;
                        int yid = y.Id;

                        compare = xid < yid ? -1 : yid < xid ? 1 : 0;
                    }

                    return compare;
                }

                #endregion
            }
        }

        /// <summary>
        /// Fixed three-character key for the keyword table. Equality and hashing both go through
        /// TripleCharComparer, so the struct and the comparer agree.
        /// </summary>
        internal struct TripleChar : IEquatable<TripleChar>
        {
            internal char _char1;
            internal char _char2;
            internal char _char3;

            /// <summary>
            /// Reads the first three array elements, so the array needs at least three.
            /// </summary>
            internal TripleChar(char[] chars) : this(chars[0], chars[1], chars[2])
            {
            }

            internal TripleChar(char char1, char char2, char char3)
            {
                _char1 = char1;
                _char2 = char2;
                _char3 = char3;
            }

            public override int GetHashCode()
            {
                return TripleCharComparer.GetHashCodeHelper(this);
            }

            /// <summary>
            /// Only another boxed TripleChar can be equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                return (obj is TripleChar && this == (TripleChar)obj);
            }

            public static bool operator ==(TripleChar tripleChar1, TripleChar tripleChar2)
            {
                return TripleCharComparer.EqualsHelper(tripleChar1, tripleChar2);
            }

            public static bool operator !=(TripleChar tripleChar1, TripleChar tripleChar2)
            {
                return !(tripleChar1 == tripleChar2);
            }

            bool IEquatable<TripleChar>.Equals(TripleChar other)
            {
                return this == other;
            }

            private char[] ToCharArray()
            {
                return new char[] { this._char1, this._char2, this._char3 };
            }

            /// <summary>
            /// Shows the three characters as a string, including any '\0' padding.
            /// </summary>
            public override string ToString()
            {
                return new string(this.ToCharArray());
            }
        }

        // We don't need an ignorecase comparer for this bc the chars are
        // lowered manually when ignoring case.
        internal class TripleCharComparer : IEqualityComparer<TripleChar>
        {
            public bool Equals(TripleChar x, TripleChar y)
            {
                return TripleCharComparer.EqualsHelper(x, y);
            }


            /// <summary>
            /// Compares position by position, so ('a','b','c') and ('c','b','a') differ.
            /// </summary>
            internal static bool EqualsHelper(TripleChar x, TripleChar y)
            {
                return x._char3 == y._char3 && x._char2 == y._char2 && x._char1 == y._char1;
            }

            public int GetHashCode(TripleChar obj)
            {
                return TripleCharComparer.GetHashCodeHelper(obj);
            }

            internal static int GetHashCodeHelper(TripleChar obj)
            {
                // Shift binds tighter than ^, so each character is placed in its own byte range:
                // ('a','b','c') hashes to 0x61 ^ 0x6200 ^ 0x630000 = 0x636261. Characters above
                // 0xFF overlap neighbouring bytes, which affects only how hashes spread, not
                // equality.
                return obj._char1 ^ obj._char2 << 8 ^ obj._char3 << 16;
            }
        }
        #endregion //KeywordComparer
    }
}
