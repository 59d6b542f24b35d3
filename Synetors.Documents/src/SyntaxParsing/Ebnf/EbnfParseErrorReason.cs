namespace Synetors.SyntaxParsing.Ebnf
{
    using System;
    using System.ComponentModel;

    #region EbnfParseErrorReason enum

    /// <summary>
    /// Represents the reason the grammar definition was not successfully parsed, see <see cref="EbnfParseCompleteEventArgs.Error(out EbnfParseError)"/> for a complete explanation.
    /// </summary>
    /// <seealso cref="EbnfParseError"/>
    public enum EbnfParseErrorReason
    {
        /// <summary>
        /// No parse errors have occurred.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        None = 0,

        /// <summary>
        /// Parsing failed because the specified input does not contain a grammar definition.
        /// </summary>
        EmptyGrammarDefinition = 1,

        /// <summary>
        /// Unable to identify part of the given input as a valid defining symbol, [::=] or [=].
        /// </summary>
        MissingDeclaration = 2,

        /// <summary>
        /// Attempted to create a definition using a name previously used to represent a definition.
        /// </summary>
        DuplicateIdentifier = 3,

        /// <summary>
        /// Unable to identify part of the given input as a valid grammar definition. This error can be ignored if a valid grammar rule is identified and returned.
        /// </summary>
        UnrecognizedContent = 4,

        /// <summary>
        /// Unable to identify part of the given input as a valid definition symbol (<::=, =>).
        /// </summary>
        MissingAssignmentSymbol = 5,

        /// <summary>
        /// Unable to identify part of the given input as the end of a definition optionally concluded with an semi-colon ([;]).
        /// </summary>
        MissingEndOfStatement = 6,

        /// <summary>
        /// Attempted to create a definition with multiple definition symbols (<::=, =>).
        /// </summary>
        DuplicateAssignmentSymbol = 7,

        /// <summary>
        /// Attempted to create a definition missing a concatenation, alternation, conjunction, or negation operator.
        /// </summary>
        MissingOperator = 8,

        /// <summary>
        /// Attempted to create a definition using a concatenation, alternation, conjunction, negation operator without a valid operand.
        /// </summary>
        MissingOperand = 9,

        /// <summary>
        /// Attempted to create a definition using mismatched grouping symbols (<code>{ ... }</code>, <code>[ ... ]</code>, <code>( ... )</code>).
        /// </summary>
        GroupingSymbolMismatch = 10,

        /// <summary>
        /// Attempted to create a definition using a invalid terminal symbol (either string or regular expression).
        /// </summary>
        InvalidTerminalDeclaration = 11,

        /// <summary>
        /// Attempted to create a declaration that does not match one of the three valid forms (rule, terminal, state).
        /// </summary>
        InvalidAssignment = 12,

        /// <summary>
        /// Attempted to create a definition using an undeclared referenced rule.
        /// </summary>
        UndeclaredReference = 13,

        /// <summary>
        /// Attempted create a definition that did not match one of the three valid forms (rule, terminal, state).
        /// </summary>
        InvalidDeclaration = 14,

        /// <summary>
        /// Attempted to create a definition using an invalid regular expression.
        /// </summary>
        InvalidRegularExpression = 15,

        /// <summary>
        /// Attempted to create a definition missing the expected value.
        /// </summary>
        MissingValue = 16,

        /// <summary>
        /// Attempted to create a definition missing the expected name.
        /// </summary>
        MissingName = 17,

        /// <summary>
        /// A descendant of a conjunction rule is not a terminal rule or a group of terminal rules.
        /// </summary>
        InvalidConjunctionRuleDescendant = 18,

        /// <summary>
        /// The first descendant of a negation rule is a negation rule.
        /// </summary>
        NegationRuleIsFirstDescendant = 19,

        /// <summary>
        /// The start symbol is referenced in another rule's definition but is not allowed.
        /// </summary>
        StartSymbolIsReferenced = 20,

        /// <summary>
        /// A rule was already specified as the start symbol.
        /// </summary>
        DuplicateStartSymbol = 21,

        /// <summary>
        /// A rule contains an unrecognized operator.
        /// </summary>
        InvalidOperator = 22,

        /// <summary>
        /// A grammar statement rules was not successfully concluded.
        /// </summary>
        IncompleteStatement = 23,

        /// <summary>
        /// An open literal string was found.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <p><b>Tips on Interpreting Context Data: </b>
        /// By examining the value associated with the ContextKeyParseErrorMessage key in the <see cref="EbnfParseCompleteEventArgs.Context"/>object,
        /// information about the open literal string can be retrieved. The Context object is a IServicesContext obejct and the
        /// ParseErrorMessage key will retrieve a string which will contain a regex match named Literal 
        /// that retrieves the open literal string.
        /// 
        /// Sample code to retrieve open literal string:
        /// <code><![CDATA[
        /// Match match = context.GetService("ParseErrorMessage").ToString( ) );
        /// if ( match.Success )
        /// {
        ///     Console.WriteLine( "Open Literal Found: \"{0}\"", match.Groups["Literal"] );
        /// }
        /// ]]></code></p>
        /// </remarks>
        OpenLiteralString = 24,

        /// <summary>
        /// An xml tag (syntax <![CDATA[</name>]]> or <![CDATA[<name>]]>) has no matching opening or closing tag.
        /// </summary>
        UnbalancedXmlTag = 25,

        /// <summary>
        /// An xml tag name is not recognized.
        /// </summary>
        UnrecognizedXmlTag = 26,

        /// <summary>
        /// An invalid tag value was specified.
        /// </summary>
        InvalidPropertyValue = 27,

        /// <summary>
        /// An 'Initiate' or 'Reset' Xml tag was specified in conjunction with an concatenation or alternation operator. 
        /// Trigger rules can only contain terminal rules, their modifying operators (alternation and conjunction), or groups.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <p><b>Tips on Interpreting Context Data:</b></p>
        /// <p>By examining the value associated with the ContextKeyParseErrorMessage key in the <see cref="EbnfParseCompleteEventArgs.Context"/>object,
        /// information about the invalid operator can be retrieved. The Context object is a IServicesContext obejct and the
        /// ParseErrorMessage key will retrieve a string which will contain a regex match named Literal 
        /// that retrieves the invalid operator.</p>
        /// <p>Sample code to retrieve open literal string:
        /// <code><![CDATA[
        /// Match match = context.GetService("ParseErrorMessage").ToString( ) );
        /// if ( match.Success )
        /// {
        ///     Console.WriteLine( "Invalid Operator Found: \"{0}\"", match.Groups["Literal"] );
        /// }
        /// ]]></code></p>
        /// </remarks>
        LexerStateAlreadySet = 28,

        /// <summary>
        /// Xml data was invalid.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <p><b>Tips on Interpreting Context Data: </b>
        /// By examining the value associated with the ContextKeyParseErrorMessage key in the <see cref="EbnfParseCompleteEventArgs.Context"/>object,
        /// information about the open literal string can be retrieved. The Context object is a IServicesContext obejct and the
        /// ParseErrorMessage key will retrieve a string which will contain a regex match named Literal 
        /// that retrieves the open literal string.
        /// 
        /// Sample code to retrieve open literal string:
        /// <code><![CDATA[
        /// Match match = context.GetService("ParseErrorMessage").ToString( ) );
        /// if ( match.Success )
        /// {
        ///     Console.WriteLine( "Invalid Xml Value: \"{0}\"", match.Groups["Literal"] );
        /// }
        /// ]]></code></p>
        /// </remarks>
        InvalidXml = 29
    } 
    #endregion //EbnfParseErrorReason

}
