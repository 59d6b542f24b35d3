using System;
using Synetors.SyntaxParsing;
using System.Linq;

namespace Synetors.Documents
{
    /// <summary>
    /// Represents an object that calculates indents for lines based on a specific syntax.
    /// </summary>
    internal class IndentProvider : IIndentServiceProvider
    {
        #region Properties

        /// <summary>
        /// Gets the character that begins a statement block (&#x007B; for C, C#, and Java).
        /// </summary>
        protected virtual Char BeginBlockPunctuation
        {
            // A zero character means "no block punctuation". With it, IsBeginBlockPunctuation
            // never matches a real one-character token, so the base provider ignores braces.
            get { return (Char)0; }
        }

        /// <summary>
        /// Gets the character that ends a statement block (&#x007D; for C, C#, and Java).
        /// </summary>
        protected virtual Char EndBlockPunctuation
        {
            get { return (Char)0; }
        }

        /// <summary>
        /// The text of the token that ends a C# style region (_endregion for VB.NET).
        /// </summary>
        protected virtual string EndRegionTokenText
        {
            // An empty text means the language has no region directives. A directive token would
            // have to have empty text to match it.
            get { return ""; }
        }

        /// <summary>
        /// Gets the statement prefix character that comes before every preprocessor construct, or '\0' if none (&#x0023; for C, C# and C++).
        /// </summary>
        protected virtual Char PreProcessorPrefix
        {
            // The zero character turns off every check for a preprocessor prefix, because those
            // checks require PreProcessorPrefix > 0.
            get { return (Char)0; }
        }

        /// <summary>
        /// The text of the token that designates a C# style region (#region for C#/C++/Java, _region for VB.NET).
        /// </summary>
        protected virtual string RegionTokenText
        {
            get { return ""; }
        }

        /// <summary>
        /// Gets the character that completes a statement (&#x003B; for C, C#, and Java).
        /// </summary>
        protected virtual Char StatementCompletionPunctuation
        {
            get { return (Char)0; }
        }

        /// <summary>
        /// Gets whether indent blocks can be implied on a single line for statements that are not blocks in this language.
        /// </summary>
        protected bool SupportsImpliedSingleLineBlocks
        {
            // Implied one-line blocks (for example an if without braces) are handled only when the
            // language defines a statement terminator. In C#, ';' turns them on.
            get { return StatementCompletionPunctuation != (Char)0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Calculates the indent for the specified line index in a <see cref="TextDocument"/>.
        /// </summary>
        /// <param name="document">The <see cref="TextDocument"/> that is requesting the indent (required to perform a parse).</param>
        /// <param name="lineIndex">The zero-based index of the line needing its indent calculated.</param>
        /// <returns>The indent for the specified line index.</returns>
        public virtual int CalculateLineIndent(TextDocument document, int lineIndex)
        {
            // Everything below reads one snapshot, so an edit made during the calculation cannot
            // mix line states.
            TextDocumentSnapshot snapshot = document.CurrentSnapshot;
            var lineToIndex = snapshot.LineFromIndex(lineIndex);
            // This is the line's current indent, used as the result when the line itself settles
            // its own indent.
            int indent = lineToIndex.GetIndent();

            // Attempt for first non-whitespace token on the line (will be null if no tokens present)
            bool isRegionDeclaration = false;
            var firstNonWhitespaceToken = lineToIndex.GetFirstNonWhitespaceToken();
            Token? lastNonWhitespaceToken = null;
            bool isLastTokenBlockEnd = false;

            if (firstNonWhitespaceToken != null)
            {
                #region Preprocessor Directives

                // Check if the first token is a preprocessor directive. #region and possibly #endregion do not expect their end blocks to be 0
                var firstNonWSToken = (Token)firstNonWhitespaceToken;
                // A directive other than #region or #endregion always goes to column 0. A region
                // directive instead follows the surrounding code.
                if (firstNonWSToken.TerminalSymbol.LanguageElement == LanguageElement.PreprocessorDirective)
                {
                    if ((IsBeginRegionToken(firstNonWhitespaceToken.Value)) || (IsEndRegionToken(firstNonWhitespaceToken.Value)))
                    {
                        isRegionDeclaration = true;
                    }
                    else
                    {
                        return 0;
                    }
                }

                #endregion

                // Get the last non-whitespace token and determine if it is a block end
                lastNonWhitespaceToken = lineToIndex.GetLastNonWhitespaceToken();
                if (!isRegionDeclaration)
                {
                    // A line ending in a block end (a keyword, or a '}' with no '{' before it on
                    // the line) keeps its own indent. If the line above opened a block, it takes
                    // that line's indent.
                    isLastTokenBlockEnd = lastNonWhitespaceToken != null && (DoesTokenEndIndentBlock(lastNonWhitespaceToken.Value, lineToIndex) || IsEndBlockPunctuationWithoutStart(lastNonWhitespaceToken.Value, lineToIndex));
                    // First handle the scenario where the first token is a block ending punctuation.
                    if (!isLastTokenBlockEnd)
                    {
                        if ((lastNonWhitespaceToken != null) && (!IsBeginBlockPunctuation(lastNonWhitespaceToken.Value) &&
                            !DoesTokenBeginIndentBlock(lastNonWhitespaceToken.Value, lineToIndex) && !IsBeginBlockPunctuation(lastNonWhitespaceToken.Value)))
                        {
                            // A line that opens nothing and does not end with the statement
                            // terminator keeps the indent it already has. A '#' first character
                            // forces column 0.
                            if ((StatementCompletionPunctuation == (Char)0) || (!IsStatementCompletePunctuation(lastNonWhitespaceToken.Value)))
                            {
                                #region Preprocessor Directives
                                if (PreProcessorPrefix > (Char)0)
                                {
                                    {
                                        Token firstToken = (Token)firstNonWhitespaceToken;
                                        if (firstToken.Length > 0)
                                        {
                                            {
                                                string firstTokenText = firstToken.Text;
                                                if (firstTokenText[0] == PreProcessorPrefix)
                                                {
                                                    indent = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                                return indent;
                            }
                        }
                        // A line that starts with a block end keeps its own indent instead of
                        // being re-measured from the line above.
                        if (DoesTokenEndIndentBlock(firstNonWhitespaceToken.Value, lineToIndex)
                            || IsEndBlockPunctuationWithoutStart(firstNonWhitespaceToken.Value, lineToIndex))
                        {
                            return indent;
                        }
                    }
                }
            }

            // Look back for a non-empty, non-preprocessor directive line
            SnapshotLineInfo? lineToCheck = (lineIndex > 0 ? GetPreviousSignificantLine(lineToIndex) : null);
            int lineIndent = 0;
            bool isFirstTokenBlockEndIndentLevelSet = false;

            if (lineToCheck != null)
            {
                lineIndent = ((SnapshotLineInfo)lineToCheck).GetIndent();

                Token? lastSignificantToken = ((SnapshotLineInfo)lineToCheck).GetLastSignificantToken();

                // When the previous line ends with '{', the new line goes one tab deeper. Example:
                // TabExtent 4 and "if (x) {" at indent 4 give 8.
                if ((lastSignificantToken != null) && (IsBeginBlockPunctuation((Token)lastSignificantToken)))
                {
                    if (isLastTokenBlockEnd)
                    {
                        return lineIndent;
                    }

                    // This flag skips the whole-line keyword pass further down, so '{' and its
                    // keyword are not counted twice.
                    isFirstTokenBlockEndIndentLevelSet = true;
                    lineIndent += document.TabExtent;
                }
                else if (SupportsImpliedSingleLineBlocks)
                {
                    // Handle the situation where the preceding line is an implied block that completes on its own.  In
                    // this case, the second line in the implied block should not indent because the block's statements
                    // are considered completed.  Separate if-else statements are necessary because the scope check is
                    // inside the IsImpliedSingleLineBlockComplete method.
                    bool isComplete = IsImpliedSingleLineBlockComplete((SnapshotLineInfo)lineToCheck, out bool isStatementCoontainedOnOneLine);
                    // If the previous line was a complete one-line implied block such as "if (a)
                    // b();", the next line keeps that indent. If the block's statement ended after
                    // spanning lines, the indent drops back one tab, never below 0.
                    if (isComplete)
                    {
                        if (isStatementCoontainedOnOneLine)
                        {
                            return lineIndent;
                        }
                        else
                        {
                            // Example: lineIndent 8 and TabExtent 4 give 4. lineIndent 2 is
                            // clamped to 0.
                            lineIndent = Math.Max(lineIndent - document.TabExtent, 0);
                        }
                    }
                }
            }

            // Prepare to measure from there; get the # of indent blocks starting on the "original" line
            int indentOffset = 0;
            #region Preprocessor Directives
            if (firstNonWhitespaceToken != null)
            {
                if (PreProcessorPrefix > (Char)0)
                {
                    {
                        Token firstToken = (Token)firstNonWhitespaceToken;
                        if (firstToken.Length > 0)
                        {
                            string firstTokenText = firstNonWhitespaceToken.Value.Text;
                            // Any directive line at this point goes to column 0. Region directives
                            // instead line up with the previous code line.
                            if (firstTokenText[0] == PreProcessorPrefix)
                            {
                                if (!isRegionDeclaration)
                                {
                                    return 0;
                                }
                                else
                                {
                                    return lineIndent;
                                }
                            }
                        }
                    }
                }

                if (SupportsImpliedSingleLineBlocks && IsBeginBlockPunctuation(firstNonWhitespaceToken.Value))
                {
                    // A '{' on its own line after a keyword that can stand alone (for example "if
                    // (x)" followed by "{") lines up with the keyword rather than adding another
                    // level. The offset of -1 cancels the level that the keyword adds below.
                    if (DoesPreviousTokenBeginIndent(lineToIndex))
                    {
                        Token? firstSignificantTokenOpt = ((SnapshotLineInfo)lineToCheck).GetFirstSignificantToken();
                        if (!(firstSignificantTokenOpt != null && IsEndBlockPunctuation((Token)firstSignificantTokenOpt)))
                        {
                            indentOffset = -1;
                        }
                    }
                }
                else
                {
                    // The 0 offset makes a keyword that opens and closes on this same line count
                    // as a net close (-1).
                    int startsInLine = GetNetNewBlockStarts(lineToIndex, 0);
                    if (startsInLine < 0)
                    {
                        // Add the count of block starts that didn't end on the previous line
                        // (but if it ends on the current line that would be bad)
                        if (lineToCheck != null)
                        {
                            int prevLineCount = GetNetNewBlockStarts((SnapshotLineInfo)lineToCheck, -1);
                            if (prevLineCount > 0)
                            {
                                // Both values are known here: startsInLine is below 0 and
                                // prevLineCount above 0. So the result of Math.Max is 0.
                                startsInLine = Math.Max(startsInLine - prevLineCount, 0);
                            }
                        }

                        // Outdent the line, which is good news for when lots of blocks have been closed elsewhere
                        int currLineOutdentL = lastNonWhitespaceToken != null ? -(GetOutdentLevel((Token)lastNonWhitespaceToken, lineToIndex) - 1) : 0;
                        // Example: TabExtent 4, lineIndent 8, startsInLine -1, outdent level 1
                        // give 8 + 4*(-1+0) = 4. The result is clamped at 0.
                        return Math.Max(lineIndent + (document.TabExtent * (startsInLine + currLineOutdentL)), 0);
                    }
                    // A line that opens its own block is not indented further by that block. Only
                    // the lines after it are.
                    if ((startsInLine > 0) && (SupportsImpliedSingleLineBlocks))
                    {
                        return lineIndent;
                    }
                }
            }
            #endregion

            // Check the entire previous line for the appropriate keyword and not for the last actual significant token
            if (!isFirstTokenBlockEndIndentLevelSet)
            {
                // This pass counts block-opening keywords anywhere on the previous non-empty line,
                // such as "if (x)" with no trailing '{'.
                lineToCheck = GetPreviousSignificantLine(lineToIndex, lineToFilter => 
                {
                    Token? firstNonWhitespaceTokenOpt = lineToFilter.GetFirstNonWhitespaceToken();
                    return firstNonWhitespaceTokenOpt != null;
                });
                if (lineToCheck != null)
                {
                    var prevLine = ((SnapshotLineInfo)lineToCheck);
                    // The -1 offset makes a keyword opening and closing on the previous line count
                    // as +1 instead.
                    int extraIndLev = GetNetNewBlockStarts(prevLine, -1);

                    // Offset the net new block into the previous block level if the first token is an end block punctuation
                    extraIndLev += indentOffset;
                    // A nonzero offset forces this path even when the total is 0 or negative, so a
                    // '{' under an open keyword can pull the line back.
                    if ((extraIndLev > 0) || (indentOffset != 0))
                        return lineIndent + (document.TabExtent * extraIndLev);
                }
            }
            return lineIndent;
        }

        /// <summary>
        /// Calculates whether a token begins an indent block.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// <c>true</c> if the token begins an indent block; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool DoesTokenBeginIndentBlock(Token token, SnapshotLineInfo line)
        {
            return false;
        }

        /// <summary>
        /// Calculates whether a token that begins a block also supports single-line block constructs.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// <c>true</c> if the token begins an indent block; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool DoesBeginTokenSupportSingleLineBlocks(Token token, SnapshotLineInfo line)
        {
            return false;
        }

        /// <summary>
        /// Calculates whether a token ends an indent block.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// <c>true</c> if the token ends an indent block; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool DoesTokenEndIndentBlock(Token token, SnapshotLineInfo line)
        {
            return false;
        }

        /// <summary>
        /// Calculates whether a token ends an implicit indent block.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// <c>true</c> if the token ends an indent block; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool DoesTokenEndImplicitIndentBlock(Token token, SnapshotLineInfo line)
        {
            return false;
        }

        /// <summary>
        /// Returns the keyword corresponding to the next token on the line starting at the specified <see cref="Token"/>.
        /// </summary>
        /// <param name="line">The line to analyze.</param>
        /// <param name="startToken">The token from which to start the search.</param>
        /// <returns>
        /// The keyword corresponding to the next token on the line starting at the specified <see cref="Token"/>.
        /// </returns>
        protected string GetNextTokenKeywordOnLine(SnapshotLineInfo line, Token startToken)
        {
            TextDocumentSnapshot snapshot = line.Snapshot;

            // The search starts one character past the end of the token. At the end of the
            // snapshot there is nothing to look at, and empty text is returned.
            int nextOffset = startToken.Span.End + 1;
            if ((nextOffset > 0) && (nextOffset < snapshot.Length))
            {
                // Only the first non-whitespace token counts. Anything that is not a keyword, or
                // lies past this line, ends the search with empty text.
                foreach (Token token in snapshot.GetTokens(nextOffset, tokenToCheck => !tokenToCheck.TerminalSymbol.IsWhitespace, false))
                {
                    // Check for token outside of line
                    if (token.OverallOffset >= line.OverallOffset + line.Length)
                        break;

                    // Ensure it's a keyword token
                    if (token.TerminalSymbol.LanguageElement != LanguageElement.ReservedKeyword)
                        break;

                    return token.Text;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the number of indents to remove based on the presence of the token.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// The number of indents to remove based on the presence of the token. By default, this method returns 1.
        /// </returns>
        protected virtual int GetOutdentLevel(Token token, SnapshotLineInfo line)
        {
            // Derived providers return more than 1 when a single token closes several levels at
            // once.
            return 1;
        }

        /// <summary>
        /// Returns the keyword corresponding to the previous token that started the current code block.
        /// </summary>
        /// <param name="line">The line to analyze.</param>
        /// <param name="overallOffset">The offset from which to start the search.</param>
        /// <returns>
        /// The keyword corresponding to the previous token that started the current code block.
        /// </returns>
        protected string GetPreviousCodeBlockKeyword(SnapshotLineInfo line, int overallOffset)
        {
            // The very start of the document has nothing before it to search.
            if ((line.LineIndex == 0) && (overallOffset == 0))
                return string.Empty;

            int openCount = 0;
            int parenCount = 0;
            int startIndentCount = 0;
            bool hasBracketAtBoundary = false;

            int offset = Math.Max(overallOffset - 1, 0);
            // This scans backward through significant tokens. The first unmatched block keyword
            // met without crossing a brace boundary is returned.
            foreach (Token token in line.Snapshot.GetTokens(offset, tokenToCheck => tokenToCheck.IsSignificant, true))
            {
                TerminalSymbol terminalSymbol = token.TerminalSymbol;
                switch (terminalSymbol.LanguageElement)
                {
                    case LanguageElement.ReservedKeyword:

                        // If this token is an indent-beginning token then increment the opening count
                        if (DoesTokenBeginIndentBlock(token, line))
                        {
                            if (!hasBracketAtBoundary)
                                startIndentCount++;

                            if (startIndentCount > 0)
                                openCount++;

                            // Reaching this point means a block-opening keyword was found after
                            // crossing a brace boundary. Empty text is returned for it.
                            if (startIndentCount == 0)
                                return token.Text;
                        }

                        // If this token is an indent-ending token then decrement the opening count
                        else if (DoesTokenEndIndentBlock(token, line))
                        {
                            openCount--;
                        }

                        break;

                    case LanguageElement.Punctuation:

                        // If this token is an indent-beginning token then increment the opening count
                        if (IsBeginBlockPunctuation(token))
                        {
                            startIndentCount++;
                            hasBracketAtBoundary = true;
                            if (startIndentCount <= 0)
                                break;

                            // An unmatched '{' before any opening keyword means the enclosing
                            // block is a brace block, so empty text is returned.
                            return string.Empty;
                        }
                        // If this token is an indent-ending token then decrement the opening count
                        if (IsEndBlockPunctuation(token))
                        {
                            hasBracketAtBoundary = true;
                            startIndentCount--;
                        }
                        // If this token is an opening parenthesis then increment the parentheses opening count
                        else if (IsOpenParen(token))
                        {
                            parenCount++;
                        }
                        // If this token is an closing parenthesis then decrement the parentheses opening count
                        else if (IsCloseParen(token))
                        {
                            parenCount--;
                        }
                        break;
                }
            }
            return string.Empty;
        }

        /// <summary>
		/// Returns the previous significant line, skipping over empty lines and preprocessor directives.
		/// </summary>
		/// <param name="line">The line to analyze.</param>
		/// <param name="lineFilter">A predicate used to validate each line, or <c>null</c> to not perform filtering.</param>
		/// <returns>
		/// The previous significant line, or <c>null</c> if not found.
		/// </returns>
		protected SnapshotLineInfo? GetPreviousSignificantLine(SnapshotLineInfo line, Func<SnapshotLineInfo, bool> lineFilter = null)
		{
			if (line.LineIndex > 0)
			{
				// Lines are walked backward from the line just above. A line counts only if its
				// first token exists and is not a preprocessor directive.
				foreach (SnapshotLineInfo lineToCheck in line.Snapshot.GetLines(line.LineIndex - 1, true))
				{
					// Check if the line has a token that is not a preprocessor directive or isn't filtered out
					Token? firstTokenToCheck = lineToCheck.GetFirstNonWhitespaceToken();
					if ((firstTokenToCheck != null) && (((Token)firstTokenToCheck).TerminalSymbol.LanguageElement != LanguageElement.PreprocessorDirective))
					{
						// The filter adds a further test but cannot bring back the blank and
						// directive lines already skipped.
						if ((lineFilter == null) || (lineFilter(lineToCheck)))
							return lineToCheck;
					}
				}
			}

			return null;
        }
        /// <summary>
		/// Returns the previous token that begins a block.
		/// </summary>
		/// <param name="line">A <see cref="SnapshotLineInfo"/> instance that holds the line information.</param>
		/// <param name="startToken">The token from which to start the analysis.</param>
		/// <returns>
		/// The previous token that begins a block; or <c>null</c> if not found.
		/// </returns>
        protected Token? GetPreviousBeginBlockToken(SnapshotLineInfo line, Token startToken)
        {
            // Measure from there; get the # of blocks starting on the "original" line
            int blockStartCount = 0;
            int offset = Math.Max(startToken.OverallOffset - 1, 0);
            // This scans backward, balancing block starts against ends. A starter met at depth 0
            // or above is the enclosing block's token.
            foreach (var token in line.Snapshot.GetTokens(offset, tokenToCheck => tokenToCheck.TerminalSymbol.IsSignificant, true))
            {
                switch (token.TerminalSymbol.LanguageElement)
                {
                    case LanguageElement.ReservedKeyword:
                        // Get the line to ensure well-formed line info for the token
                        var tokenLineInfo = line.Snapshot.LineFromOffset(token.OverallOffset);

                        // Check if the token ends the indentation block and decrement line count appropriately
                        bool doesTokenEndIndentBlock = DoesTokenEndIndentBlock(token, tokenLineInfo);
                        if (doesTokenEndIndentBlock)
                        {
                            blockStartCount--;
                        }
                        // Check if the token begins
                        else if (DoesTokenBeginIndentBlock(token, tokenLineInfo))
                        {
                            blockStartCount++;
                            if (blockStartCount >= 0)
                                return token;
                        }

                        bool doesTokenEndImplicitIndentBlock = DoesTokenEndImplicitIndentBlock(token, tokenLineInfo);
                        if (doesTokenEndImplicitIndentBlock == true)
                        {
                            // A break, return, goto or throw at depth 0 or above ends the implicit
                            // block, so no starter is reported past it.
                            if (blockStartCount >= 0)
                                return null;
                        }

                        break;

                    case LanguageElement.Punctuation:
                        // If this token is an indent-ending token then decrement the opening count
                        if (IsEndBlockPunctuation(token))
                        {
                            blockStartCount--;
                        }
                        // If this token is an indent-beginning token then increment the opening count
                        else if (IsBeginBlockPunctuation(token))
                        {
                            blockStartCount++;
                        }
                        break;

                }
            }
            return null;
        }

        /// <summary>
		/// Returns the keyword corresponding to the previous token on the line starting at the specified <see cref="Token"/>.
		/// </summary>
		/// <param name="line">A <see cref="SnapshotLineInfo"/> instance that holds the line information.</param>
		/// <param name="startToken">The token from which to start the analysis.</param>
		/// <returns>
		/// The keyword corresponding to the previous token on the line starting at the specified <see cref="Token"/>.
		/// </returns>
        protected string GetPreviousTokenKeywordOnLine(SnapshotLineInfo line, Token startToken)
        {
            int offset = Math.Max(startToken.OverallOffset - 1, 0);
            foreach (var token in line.Snapshot.GetTokens(offset, tokenToCheck => !tokenToCheck.TerminalSymbol.IsWhitespace, true))
            {
                // Check for token outside of line
                if (token.OverallOffset < line.OverallOffset)
                    break;

                // Ensure it's a keyword token
                if (token.TerminalSymbol.LanguageElement != LanguageElement.ReservedKeyword)
                    break;

                return token.Text;
            }
            return string.Empty;
        }

        /// <summary>
		/// Gets th eprevious token on the same line.
		/// </summary>
		/// <param name="line">The line to analyze.</param>
		/// <param name="startToken">The token from which to start the analysis.</param>
		/// <returns>
		/// The previous token on the same line; or <c>null</c> if not found.
		/// </returns>
        protected Token? GetPreviousTokenOnLine(SnapshotLineInfo line, Token startToken)
        {
            int offset = Math.Max(startToken.OverallOffset - 1, 0);
            foreach (var token in line.Snapshot.GetTokens(offset, tokenToCheck => !tokenToCheck.TerminalSymbol.IsWhitespace, true))
            {
                // Check for token outside of line
                if (token.OverallOffset < line.OverallOffset)
                    break;

                return token;
            }
            return null;
        }

        /// <summary>
        /// Calculates whether a token is valid begin indent block punctuation.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <returns>
        /// <c>true</c> if the token is a begin indent block punctuation; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsBeginBlockPunctuation(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            string text = token.Text;
            // Only single-character punctuation can match, so tokens such as "{{" are not block
            // starts.
            if ((text.Length == 1) && (text[0] == this.BeginBlockPunctuation))
                return true;

            return false;
        }

        /// <summary>
		/// Calculates whether a token is valid begin preprocessor region token.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <returns>
		/// <c>true</c> if the token is a begin preprocessor region token; otherwise, <c>false</c>.
		/// </returns>
        protected bool IsBeginRegionToken(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.PreprocessorDirective)
                return false;

            // This is an exact, case-sensitive comparison of the whole directive token text.
            return (token.Text == RegionTokenText);
        }

        /// <summary>
		/// Calculates whether a token is a closing parenthesis, allowing for languages with different characters.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <returns>
		/// <c>true</c> if the token is a closing parenthesis; otherwise, <c>false</c>.
		/// </returns>
        protected virtual bool IsCloseParen(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            return (token.Text == ")");
        }

        /// <summary>
		/// Calculates whether a token is valid end indent block punctuation.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <returns>
		/// <c>true</c> if the token is a end indent block punctuation; otherwise, <c>false</c>.
		/// </returns>
        protected virtual bool IsEndBlockPunctuation(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            string text = token.Text;
            if ((text.Length == 1) && (text[0] == this.EndBlockPunctuation))
                return true;

            return false;
        }

        /// <summary>
		/// Calculates whether a token is a valid preprocessor end-region token.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <returns>
		/// <c>true</c> if the token is a preprocessor end-region token; otherwise, <c>false</c>.
		/// </returns>
        protected bool IsEndRegionToken(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.PreprocessorDirective)
                return false;

            return (token.Text == EndRegionTokenText);
        }

        /// <summary>
        /// Calculates whether a token is valid statement complete punctuation.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <returns>
        /// <c>true</c> if the token is a statement complete punctuation; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsStatementCompletePunctuation(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            string text = token.Text;
            if ((text.Length == 1) && (text[0] == this.StatementCompletionPunctuation))
                return true;

            return false;
        }

        /// <summary>
        /// Calculates whether a token is an opening parenthesis, allowing for languages with different characters.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <returns>
        /// <c>true</c> if the token is an opening parenthesis; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsOpenParen(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            return (token.Text == "(");
        }

        /// <summary>
		/// Check whether the specified previous token begins a statement indent.
		/// </summary>
		/// <param name="line">The line to analyze.</param>
		/// <returns>
		/// <c>true</c> if the specified previous token begins a statement indent; otherwise, <c>false</c>.
		/// </returns>
        private bool DoesPreviousTokenBeginIndent(SnapshotLineInfo line)
        {
            // Measure from there; get the # of lines starting on the "original" line
            int openCount = 0;
            int parenCount = 0;
            int startIndentCount = 0;
            bool hasBracketAtBoundary = false;

            // The scan starts at the character just before this line, so it looks only at earlier
            // lines.
            foreach (var token in line.Snapshot.GetTokens(Math.Max(line.OverallOffset - 1, 0), tokenToCheck => tokenToCheck.IsSignificant, true))
            {
                TerminalSymbol terminalSymbol = token.TerminalSymbol;
                switch (terminalSymbol.LanguageElement)
                {
                    case LanguageElement.ReservedKeyword:
                        // Determine whether the keyword is an indent starter.  Some keywords, like 
                        // else and while, can optionally use an indent block, so they should be 
                        // excluded from the starter count.
                        if (DoesTokenBeginIndentBlock(token, line))
                        {
                            // Keywords that cannot stand alone (for example case and default) are
                            // not counted. Nothing is counted after a brace has been crossed.
                            if ((!hasBracketAtBoundary) && (DoesBeginTokenSupportSingleLineBlocks(token, line)))
                                startIndentCount++;

                            if (startIndentCount > 0)
                                openCount++;

                            return openCount > 0;
                        }

                        // If this token is an indent-ending token then decrement the opening count
                        else if (DoesTokenEndIndentBlock(token, line))
                        {
                            openCount--;
                        }

                        break;

                    case LanguageElement.Punctuation:
                        // If this token is an indent-beginning token then increment the opening count
                        if (IsBeginBlockPunctuation(token))
                        {
                            startIndentCount++;
                            hasBracketAtBoundary = true;
                            if (startIndentCount <= 0)
                                break;

                            // An unmatched '{' above means the braces already give the indent, so
                            // the keyword gets no extra level.
                            return false;
                        }
                        // If this token is an indent-ending token then decrement the opening count
                        else if (IsEndBlockPunctuation(token))
                        {
                            startIndentCount--;
                            hasBracketAtBoundary = true;
                        }
                        // If this token is an statement complete token and there is no parentheses 
                        else if (parenCount == 0 && IsStatementCompletePunctuation(token))
                        {
                            // A statement terminator outside parentheses ends the earlier
                            // statement, so no pending keyword applies.
                            return false;
                        }
                        // If this token is an opening parenthesis then increment the parentheses opening count
                        else if (IsOpenParen(token))
                        {
                            parenCount++;
                        }
                        // If this token is a closing parenthesis then decrement the parentheses opening count
                        else if (IsCloseParen(token))
                        {
                            parenCount--;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
		/// Returns the net number of indent blocks a specified line starts.
		/// </summary>
		/// <param name="line">The line to analyze.</param>
		/// <param name="lineOffset">The offset.</param>
		/// <returns>
		/// The net number of indent blocks a specified line starts.
		/// </returns>
        private int GetNetNewBlockStarts(SnapshotLineInfo line, int lineOffset)
        {
            int resultantIndentBlocks = 0;
            int parenCount = 0;

            // Example: "if (a) b();" counts if as +1 and ';' as -1, giving 0. "for (i=0; i<n;
            // i++)" gives +1, because the ';' inside the parentheses is not counted.
            foreach (var token in line.GetTokens(null, false))
            {
                TerminalSymbol terminalSymbol = token.TerminalSymbol;
                switch (terminalSymbol.LanguageElement)
                {
                    // Any directive token makes the whole line count as no block change.
                    case LanguageElement.PreprocessorDirective:

                        // Preprocessor directive lines are not valid code blocks
                        return 0;

                    case LanguageElement.Punctuation:
                        // Handle punctuation-only blocks
                        if (IsBeginBlockPunctuation(token))
                            resultantIndentBlocks++;
                        else if (IsEndBlockPunctuation(token))
                            resultantIndentBlocks--;
                        else if (parenCount == 0 && resultantIndentBlocks > 0 && IsStatementCompletePunctuation(token))
                        {
                            resultantIndentBlocks--;
                        }
                        else if (this.IsOpenParen(token))
                            parenCount++;
                        else if (this.IsCloseParen(token))
                            parenCount--;
                        break;

                    case LanguageElement.ReservedKeyword:
                        if (DoesTokenBeginIndentBlock(token, line))
                        {
                            // Check if the token ends the same line; this could happen if you wrote a one liner with a scope, like try {}
                            if (DoesTokenEndIndentBlock(token, line))
                            {
                                // The sign depends on which line is being measured: the line being
                                // indented (offset 0) or the previous line (offset -1).
                                if (lineOffset == 0)
                                    resultantIndentBlocks--;
                                else
                                    resultantIndentBlocks++;

                                return resultantIndentBlocks;
                            }

                            resultantIndentBlocks++;
                        }
                        else if (DoesTokenEndIndentBlock(token, line))
                        {
                            resultantIndentBlocks--;
                        }
                        break;
                }
            }
            return resultantIndentBlocks;
        }

        /// <summary>
		/// Returns a value indicating whether the specified token is an end block punctuation and there is no beginning block at the same line.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="line">The line to analyze.</param>
		/// <returns>
		/// <c>true</c> if the specified token is an end block punctuation without a begin block at the same line; otherwise, <c>false</c>.
		/// </returns>
        private bool IsEndBlockPunctuationWithoutStart(Token token, SnapshotLineInfo line)
        {
            if (IsEndBlockPunctuation(token))
            {
                int tokenIndex = line.IndexOf(token);
                // Only tokens to the left on the same line are checked. The nearest brace decides:
                // an earlier '{' means the '}' closes a block opened on this line.
                while (tokenIndex > 0)
                {
                    tokenIndex--;
                    Token tokenBeforeCurrent = line.GetTokenAtIndex(tokenIndex);
                    if (IsBeginBlockPunctuation(tokenBeforeCurrent))
                        return false;
                    else if (IsEndBlockPunctuation(tokenBeforeCurrent))
                        return true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
		/// Calculates whether a line contains a complete statement that creates an implied block but constains the entire 
		/// block, so no indent level is needed.  Returns <c>false</c> if the line does not meet the requirements for 
		/// this check.
		/// </summary>
		/// <param name="line">The line to analyze.</param>
		/// <param name="isStatementCoontainedOnOneLine">Whether the statement was found to be contained on one line.</param>
		/// <returns>
		/// <c>true</c> if the statement is considered complete; otherwise, <c>false</c>.
		/// </returns>
        private bool IsImpliedSingleLineBlockComplete(SnapshotLineInfo line, out bool isStatementCoontainedOnOneLine)
        {
            isStatementCoontainedOnOneLine = false;

            Token? lastSignificantToken = line.GetLastSignificantToken();
            if (lastSignificantToken == null)
                return false;

            // The count starts at -1 so that finding one block-opening keyword brings it to 0,
            // which means the block is complete.
            int nestedBlockCount = -1;
            int netParens = 0;
            // This counts even if negative, since mis-nested braces are possible; semicolon below is set to have kind of
            // the same effect
            int nestingLevel = 0;
            bool nestingChange = IsEndBlockPunctuation((Token)lastSignificantToken);
            bool hasStatementCompleteAtBoundary = false;

            if (nestingChange)
            {
                nestedBlockCount--;
                nestingLevel = -1;
            }
            else
            {
                hasStatementCompleteAtBoundary = IsStatementCompletePunctuation((Token)lastSignificantToken);
                Token? previousToken = GetPreviousTokenOnLine(line, (Token)lastSignificantToken);
                if (previousToken != null)
                {
                    // Check for the end block punctuation like } to determine if this is a continuation from an existing scope
                    if (IsEndBlockPunctuation((Token)previousToken))
                    {
                        // A statement that follows a '}' on the same line continues an existing
                        // scope and is not an implied block.
                        return false;
                    }
                    Token? previousBeginBlock = GetPreviousBeginBlockToken(line, (Token)lastSignificantToken);
                    if (previousBeginBlock != null && !DoesBeginTokenSupportSingleLineBlocks((Token)previousBeginBlock, line))
                    {
                        return false;
                    }
                }
            }

            // Make sure we have a matching brace or semicolon
            if (!nestingChange && !hasStatementCompleteAtBoundary)
                return false;

            bool indentOnNextToken = false;
            // Scanning backward from the end of the line, the nearest block keyword decides
            // whether the implied block ended on this line.
            foreach (var token in line.Snapshot.GetTokens(Math.Max(((Token)lastSignificantToken).OverallOffset - 1, 0), tokenToCheck => tokenToCheck.IsSignificant, true))
            {
                TerminalSymbol terminalSymbol = token.TerminalSymbol;
                switch (terminalSymbol.LanguageElement)
                {
                    case LanguageElement.ReservedKeyword:

                        // Determine whether the keyword is an indent starter.  Some keywords, like
                        // else and while, can optionally use an indent block, so they should be
                        // excluded from the starter count.
                        if (DoesTokenBeginIndentBlock(token, line))
                        {
                            // If a terminator comes between this keyword and the line's end, the
                            // keyword's implied block is already a separate finished statement.
                            if (indentOnNextToken && DoesBeginTokenSupportSingleLineBlocks(token, line))
                                return false;

                            nestedBlockCount++;
                            // nestedBlockCount / netParens / nestingLevel need to be zero if we will be returning true below
                            // the "indentation block" is the one line on which the parentheses appear (if any)
                            isStatementCoontainedOnOneLine = line.Contains(token);
                            // Returns true when all implied blocks are balanced, or when a
                            // trailing '}' closes the whole braced statement opened on this line.
                            return (nestedBlockCount == 0) || (nestingChange && nestingLevel == 0 && isStatementCoontainedOnOneLine);
                        }

                        // If this token is an indent-ending token then decrement the opening count
                        else if (DoesTokenEndIndentBlock(token, line))
                        {
                            nestedBlockCount--;
                        }

                        break;

                    case LanguageElement.Punctuation:

                        // If this token is an indent-beginning token then increment the opening count
                        if (IsBeginBlockPunctuation(token))
                        {
                            nestingLevel++;
                            if (nestingLevel <= 0)
                                break;

                            // An unmatched '{' means the line sits inside a brace block, not an
                            // implied one.
                            return false;
                        }
                        // If this token is an indent-ending token then decrement the opening count
                        else if (IsEndBlockPunctuation(token))
                        {
                            nestingLevel--;
                        }
                        // If this token is an statement complete token and there is no parentheses 
                        else if (netParens == 0 && IsStatementCompletePunctuation(token))
                        {
                            indentOnNextToken = true;
                        }
                        // If this token is an opening parenthesis then increment the parentheses opening count
                        else if (IsOpenParen(token))
                        {
                            netParens++;
                        }
                        // If this token is a closing parenthesis then decrement the parentheses opening count
                        else if (IsCloseParen(token))
                        {
                            netParens--;
                        }
                        break;
                }
            }
            return false;
        }
        #endregion
    }
}
