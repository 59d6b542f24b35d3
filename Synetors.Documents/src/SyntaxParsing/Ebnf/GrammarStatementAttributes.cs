namespace Synetors.SyntaxParsing.Ebnf
{
    using Synetors.SyntaxParsing.Internal;
    using System;

    #region GrammarStatementAttributes enum

    /// <summary>
    /// Defines flags that specify attributes of a grammar statement.
    /// </summary>
    /// <seealso cref="GrammarStatement.Attributes"/>
    [Flags]
    enum GrammarStatementAttributes
    {
        /// <summary>
        /// Specifies that the grammar statement has none of the attributes of this enumeration.
        /// </summary>
        None = 0x00,
        
        /// <summary>
        /// Specifies that the specified special sequence is an xml tag.
        /// </summary>
        XmlSpecialSequence = 0x01,

        /// <summary>
        /// Specifies that the statement does not contain an assignment operator between the TerminalSymbolDeclaration and the statement's evaluation tokens.
        /// </summary>
        MissingAssignmentOperator = 0x20,

        /// <summary>
        /// Specifies that the statement is missing an opening declaration (either TerminalSymbolDeclaration or NonTerminalSymbolDeclaration).
        /// </summary>
        MissingDeclaration = 0x40,

        /// <summary>
        /// Speciifies that the statement does not contain any evaluation tokens to the right of the assignment operator.
        /// </summary>
        MissingRightHandSide = 0x80,

        /// <summary>
        /// Specifies that multiple assignment operator tokens were identified within the same statement.
        /// </summary>
        DuplicateAssignmentOperator = 0x100,

        /// <summary>
        /// Specifies that a statement is syntactically insignificant (e.g. comment or whitespace).
        /// </summary>
        IsInsignificant = 0x200,

        /// <summary>
        /// Specifies that the factory object has been recycled.
        /// </summary>
        WasRecycled = 0x400,

        /// <summary>
        /// Specifies that the modification tokens contain an error.
        /// </summary>
        HasErrors = 0x800,

        /// <summary>
        /// Specifies that the statement has no name to associate to its definition.
        /// </summary>
        HasUnnamedTerminals = 0x1000,
    }

    #endregion //GrammarStatementAttributes enum
}
