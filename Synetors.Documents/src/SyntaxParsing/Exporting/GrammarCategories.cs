using System;

namespace Synetors.SyntaxParsing.Exporting
{
    /// <summary>Categories of elements that are defined in a parsing grammar file.</summary>
    [Flags]
    public enum GrammarCategories
    {
        /// <summary>None of the parsing grammar elements.</summary>
        None = 0,

        /// <summary>.CGT language properties.</summary>
        GrammarProperties = 1,

        /// <summary>Terminal grammar symbols.</summary>
        TerminalSymbolDeclarations = 2,

        /// <summary>Non-terminal grammar symbols.</summary>
        NonTerminalSymbolDeclarations = 4,

        /// <summary>Scanner (Lexer) states.</summary>
        LexerStateDeclarations = 8,

        /// <summary>All of the parsing grammar elements.</summary>
        All = GrammarProperties | TerminalSymbolDeclarations | NonTerminalSymbolDeclarations | LexerStateDeclarations,
    }
}
