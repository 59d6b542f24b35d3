namespace Synetors.SyntaxParsing
{
    using System;
    using System.ComponentModel;

    #region Delegates

    /// <summary>
    /// Handles the completion of a grammar definition parse.
    /// </summary>
    public delegate void EbnfParseCompleteHandler( object sender, EbnfParseCompleteEventArgs e );

    /// <summary>
    /// Handles the progress of a grammar definition parse.
    /// </summary>
    public delegate void EbnfParsingHandler( object sender, EbnfParsingEventArgs e );

    #endregion //Delegates

    #region IParseError

    /// <summary>
    /// Describes an error found while parsing.
    /// </summary>
    [Browsable( false )]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    public interface IParseError
    {
        /// <summary>
        /// Returns the character position of the error.
        /// </summary>
        int CharacterPosition { get; }

        /// <summary>
        /// Returns the text associated with the error.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Returns the description of the error.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Returns the line number of the error.
        /// </summary>
        int LineNumber { get; }

        /// <summary>
        /// Returns the column of the error.
        /// </summary>
        int Column { get; }
    }

    #endregion //IParseError

    #region ITextChange

    /// <summary>
    /// Offset gives the position of the change. OldText and NewText hold the text before and after
    /// it.
    /// </summary>
    internal interface ITextChange
    {
        string NewText { get; }
        string OldText { get; }
        int Offset { get; }
        TextChangeType ChangeType { get; }
    }

    #endregion //ITextChange

    #region LanguageElement

    /// <summary>
    /// Defines the elements a language is made of.
    /// </summary>
    public enum LanguageElement
    {
        /// <summary>
        /// Values are numbered explicitly, so keep them stable. EndOfStream is hidden from
        /// designers and from IntelliSense.
        /// </summary>
        Undefined = 0,
        None = Undefined,
        Comment = 1,
        NewLine = 2,
        Whitespace = 3,
        ReservedKeyword = 4,
        ContextSensitiveKeyword = 5,
        Identifier = 6,
        StringLiteral = 7,
        NumericLiteral = 8,
        DateLiteral = 9,
        Operator = 10,
        Punctuation = 11,
        PreprocessorDirective = 12,
        PreprocessorDirectiveText = 13,
        LineContinuation = 14,
        Unrecognized = 15,
        DocCommentStart = 16,
        DocCommentText = 17,
        DocCommentTag = 18,
        LineTerminator = 19,
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        EndOfStream = 20,
    }

    #endregion //LanguageElement

    #region NewLineSequence

    /// <summary>
    /// Defines the character sequences that end a line.
    /// </summary>
    public enum NewLineSequence
    {
        /// <summary>
        /// EnvironmentNewLine is 0, the default. NewLineSequenceToString maps both it and
        /// CarriageReturnAndLineFeed to Environment.NewLine.
        /// </summary>
        EnvironmentNewLine = 0,
        None = EnvironmentNewLine,
        LineFeed = 1,
        CarriageReturn = 2,
        CarriageReturnAndLineFeed = 3,
    }

    #endregion //NewLineSequence

    #region ParseResult

    /// <summary>
    /// Defines the results of a parse.
    /// </summary>
    public enum ParseResult
    {
        /// <summary>
        /// Utilities.ToParseResult produces only Success, Invalid and NoParseBoundary.
        /// </summary>
        Success = 0,
        Invalid = 1,
        NoParseBoundary = 2,
        Negation = 3,
        UnrecognizedContent = 4,
        EndOfStream = 5,
    }

    #endregion //ParseResult

    #region ParseStatus

    internal enum ParseStatus
    {
        Undefined = 0,
        Success = 1,
        FailureWithCorrection = 2,
        Failure = 3,
        Complete = 4,
    }

    #endregion //ParseStatus

    #region SyntaxNodeFilterAction

    /// <summary>
    /// Defines the actions taken for a syntax node while it is filtered.
    /// </summary>
    public enum SyntaxNodeFilterAction
    {
        SkipNode = 0,
        SkipNodeAndItsDescendants = 1,
        ReturnNodeButSkipDescendants = 2,
        ReturnNodeAndItsDescendants = 3,
    }

    #endregion //SyntaxNodeFilterAction

    #region SyntaxRuleType

    /// <summary>
    /// Defines the kinds of syntax rules.
    /// </summary>
    public enum SyntaxRuleType
    {
        None = 0,
        Undefined = None,
        Terminal = 1,
        NonTerminal = 2,
        Alternation = 3,
        Concatenation = 4,
        /// <summary>
        /// Conjunction and Negation are hidden from IntelliSense but keep their explicit values.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        Conjunction = 5,
        Optional = 6,
        Repetition = 7,
        [EditorBrowsable( EditorBrowsableState.Never )]
        Negation = 8,
    }

    #endregion //SyntaxRuleType

    #region SyntaxTreePruningMode

    /// <summary>
    /// Defines flags that specify how the syntax tree is pruned.
    /// </summary>
    [Flags]
    public enum SyntaxTreePruningMode
    {
        /// <summary>
        /// This is a flags enum, so members combine with | and each one must stay a single bit.
        /// </summary>
        None = 0,
        BasedOnChildren = 1,
        BasedOnName = 2,
        Custom = 4,
    }

    #endregion //SyntaxTreePruningMode

    #region TerminalSymbolComparison

    /// <summary>
    /// Defines how a terminal symbol is compared with the input.
    /// </summary>
    public enum TerminalSymbolComparison
    {
        Literal = 0,
        Same = Literal,
        LiteralIgnoreCase = 1,
        RegularExpression = 2,
    }

    #endregion //TerminalSymbolComparison

    #region TerminalSymbolParseResult

    internal enum TerminalSymbolParseResult
    {
        /// <summary>
        /// ToBoolean treats NoMatch and MatchWithoutBoundary as failure and every other value as a
        /// match.
        /// </summary>
        ExactMatch = 0,
        CaseInsensitiveMatch = 1,
        PatternMatch = 2,
        NoMatch = 3,
        MatchWithoutBoundary = 4,
    }

    #endregion //TerminalSymbolParseResult

    #region TextChangeType

    internal enum TextChangeType
    {
        /// <summary>
        /// Insert is 0, the default for an unset value.
        /// </summary>
        Insert = 0,
        Delete = 1,
        Replace = 2,
    }

    #endregion //TextChangeType
}
