using System;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace Synetors.SyntaxParsing.Ebnf
{
    #region StatementTokenType Enum

    /// <summary>
    /// Defines names that describe a <see cref="StatementTokenType"/> token's value.
    /// </summary>
    public enum StatementTokenType
    {
        /// <summary>
        /// Value is unknown or does not match another StatementTokenType value.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        None,

        /// <summary>
        /// Value represents a terminal symbol (e.g. a literal or a regular expression).
        /// </summary>
        TerminalSymbol,

        /// <summary>
        /// Value represents a non-terminal symbol (e.g. a rule).
        /// </summary>
        NonTerminalSymbol,

        /// <summary>
        /// Value represents a block comment.
        /// </summary>
        CommentBlock,

        /// <summary>
        /// Value represents a line comment.
        /// </summary>
        CommentLine,
        
        /// <summary>
        /// Value represents a special sequence or an Xml tag.
        /// </summary>
        SpecialSequence,

        /// <summary>
        /// Value represents a non-terminal symbol's name (to the left of an assignment operator).
        /// </summary>
        NonTerminalSymbolDeclaration,

        /// <summary>
        /// Value represents a terminal symbol's name (to the left of an assignment operator).
        /// </summary>
        TerminalSymbolDeclaration,

        /// <summary>
        /// Value represents a lexer state declaration.
        /// </summary>
        LexerStateDeclaration,

        /// <summary>
        /// Value represents an alternation operator.
        /// </summary>
        AlternationOperator,

        /// <summary>
        /// Value represents a concatenation operator.
        /// </summary>
        ConcatenationOperator,

        /// <summary>
        /// Value represents a conjunction operator.
        /// </summary>
        ConjunctionOperator,

        /// <summary>
        /// Value represents a negation operator.
        /// </summary>
        NegationOperator,

        /// <summary>
        /// Value represents a syntax factor.
        /// </summary>
        SyntacticFactor,

        /// <summary>
        /// Value represents a group of rules.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        Group,

        /// <summary>
        /// Value represents an optional group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        OptionalGroup,

        /// <summary>
        /// Value represents a repetition group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        RepetitionGroup,

        /// <summary>
        /// Value represents an alternation group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        AlternationGroup,

        /// <summary>
        /// Value represents a concatenation group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        ConcatenationGroup,

        /// <summary>
        /// Value represents a conjunction group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        ConjunctionGroup,

        /// <summary>
        /// Value represents a negation group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]    
        NegationGroup,

        /// <summary>
        /// Value represents an assignment operator token.
        /// </summary>
        Assignment,

        /// <summary>
        /// Value represents an end of statement token.
        /// </summary>
        EndOfStatement,

        /// <summary>
        /// Value represents a whitespace token.
        /// </summary>
        Whitespace,

        /// <summary>
        /// Value represents a literal string.
        /// </summary>
        LiteralString,

        /// <summary>
        /// Value represents a block symbol (e.g. parenthesis).
        /// </summary>
        BlockSymbol,

        /// <summary>
        /// Value represents an error.
        /// </summary>
        Error,

        /// <summary>
        /// Value represents an Xml tag.
        /// </summary>
        XmlTag,

        /// <summary>
        /// Value represents an Xml value.
        /// </summary>
        XmlValue,

        /// <summary>
        /// Value represents a special sequence symbol.
        /// </summary>
        SpecialSequenceSymbol,

        /// <summary>
        /// Value represents a special sequence identifier.
        /// </summary>
        SpecialSequenceIdentifier,

    }
    #endregion //StatementTokenType Enum
}
