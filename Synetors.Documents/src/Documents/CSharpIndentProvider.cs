using System;
using Synetors.SyntaxParsing;

namespace Synetors.Documents
{
    /// <summary>
    /// Represents an indent provider for the C# language.
    /// </summary>
    internal class CSharpIndentProvider : IndentProvider
    {
        /// <summary>
        /// Gets the character that begins a statement block (&#x007B; for C#).
        /// </summary>
        protected override Char BeginBlockPunctuation
        {
            get { return '{'; }
        }

        /// <summary>
        /// Calculates whether a token begins an indent block.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// <c>true</c> if the token begins an indent block; otherwise, <c>false</c>.
        /// </returns>
        protected override bool DoesTokenBeginIndentBlock(Token token, SnapshotLineInfo line)
        {
            if (token.TerminalSymbol.LanguageElement == LanguageElement.ReservedKeyword)
            {
                switch (token.Text)
                {
                    // These keywords always open a block, whether it has braces or is an implied
                    // single statement.
                    case "add":
                    case "catch":
                    case "do":
                    case "if":
                    case "fixed":
                    case "finally":
                    case "for":
                    case "foreach":
                    case "get":
                    case "lock":
                    case "remove":
                    case "set":
                    case "try":
                    case "using":
                        {
                            return true;
                        }
                    case "case":
                    case "default":
                        {
                            // "goto case" and "goto default" are jumps, not switch labels, so they
                            // open nothing.
                            string previousToken = GetPreviousTokenKeywordOnLine(line, token);
                            return previousToken != "goto";
                        }
                    case "else":
                        {
                            // In "else if", the block is counted once, on the if.
                            string nextToken = GetNextTokenKeywordOnLine(line, token);
                            return nextToken != "if";
                        }
                    case "while":
                        {
                            // The while that closes a do loop ends a block rather than opening
                            // one.
                            string prevCodeBlock = GetPreviousCodeBlockKeyword(line, token.OverallOffset);
                            return prevCodeBlock != "do";
                        }
                }
            }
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
        protected override bool DoesBeginTokenSupportSingleLineBlocks(Token token, SnapshotLineInfo line)
        {
            if (token.TerminalSymbol.LanguageElement == LanguageElement.ReservedKeyword)
            {
                switch (token.Text)
                {
                    case "case":
                    case "default":
                        {
                            string keyword = GetPreviousTokenKeywordOnLine(line, token);
                            // Only the goto forms of case and default can stand as one-line
                            // statements. Labels cannot, and every other keyword can.
                            return keyword == "goto";
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Calculates whether a token ends an implicit indent block.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <param name="line">The line to analyze.</param>
        /// <returns>
        /// <c>true</c> if the token ends an indent block; otherwise, <c>false</c>.
        /// </returns>
        protected override bool DoesTokenEndImplicitIndentBlock(Token token, SnapshotLineInfo line)
        {
            if (token.TerminalSymbol.LanguageElement == LanguageElement.ReservedKeyword)
            {
                switch (token.Text)
                {
                    // These keywords leave the current path, so an implied block ends here.
                    case "break":
                    case "return":
                    case "goto":
                    case "throw":
                        {
                            return true;
                        }

                    case "case":
                    case "default":
                        {
                            // A "goto case" or "goto default" ends the implied block just as a
                            // plain goto does.
                            return GetPreviousTokenKeywordOnLine(line, token) == "goto";
                        }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the character that ends a statement block (&#x007D; for C#).
        /// </summary>
        protected override Char EndBlockPunctuation
        {
            get { return '}'; }
        }

        /// <summary>
        /// The text of the token that ends a C# style region (#endregion).
        /// </summary>
        protected override string EndRegionTokenText
        {
            get { return "#endregion"; }
        }

        /// <summary>
        /// Calculates whether a token is valid begin indent block punctuation.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <returns>
        /// <c>true</c> if the token is a begin indent block punctuation; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsBeginBlockPunctuation(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            // Compares the whole token text, so only a single '{' punctuation token counts.
            return (token.Text == "{");
        }

        /// <summary>
        /// Calculates whether a token is valid end indent block punctuation.
        /// </summary>
        /// <param name="token">The token to check.</param>
        /// <returns>
        /// <c>true</c> if the token is a end indent block punctuation; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsEndBlockPunctuation(Token token)
        {
            TerminalSymbol terminalSymbol = token.TerminalSymbol;
            if (terminalSymbol.LanguageElement != LanguageElement.Punctuation)
                return false;

            return (token.Text == "}");
        }

        /// <summary>
        /// Gets the statement prefix character that comes before every preprocessor construct (&#x0023; for C#).
        /// </summary>
        protected override Char PreProcessorPrefix
        {
            get { return '#'; }
        }

        /// <summary>
        /// The text of the token that designates a C# style region (#region for C#).
        /// </summary>
        protected override string RegionTokenText
        {
            get { return "#region"; }
        }

        /// <summary>
        /// Gets the character that completes a statement (&#x003B; for C#).
        /// </summary>
        protected override Char StatementCompletionPunctuation
        {
            // Defining ';' turns on the implied one-line block handling in the base provider.
            get { return ';'; }
        }
    }
}
