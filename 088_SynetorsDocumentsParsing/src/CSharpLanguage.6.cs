/*
 * Declares a nested static class of 393 public string constants, each holding exactly the text of
 * its own identifier, so other code can refer to the symbol names of a C# grammar through
 * compile-time names instead of retyping string literals. The class has no methods, no fields
 * other than these constants, no mutable state and no required order of calls. Because the
 * constants are compile-time values, they can be used anywhere a constant expression is required,
 * such as case labels of a switch over a string or arguments to an attribute. Identifiers in one
 * class are unique and each value equals its identifier, so no two entries share a value.
 */
using System;

namespace Synetors.Documents.Parsing
{
    /// <summary>
    /// Represents the C# language for a syntax parser.
    /// </summary>
    public sealed partial class CSharpLanguage : LanguageBase
    {
        #region SymbolNames

        /// <summary>
        /// Contains names of symbols in the CSharp language.
        /// </summary>
        public static class SymbolNames
        {
            /// <summary>
            /// Each constant's value is the same text as its identifier, so AbstractKeyword holds
            /// "AbstractKeyword". As with every C# const, the value is copied into each place that
            /// uses it when that code is compiled, so a changed value only reaches code in other
            /// assemblies after they are rebuilt.
            /// </summary>
            public const string AbstractKeyword = "AbstractKeyword";
            public const string AccessorList = "AccessorList";
            public const string AddAccessorDeclaration = "AddAccessorDeclaration";
            /// <summary>
            /// Entries run in alphabetical order that ignores letter case, and a new name needs to
            /// go where that order puts it. For example, AddAssignExpression comes before
            /// AddExpression because after the shared "Add" the letter 'A' sorts before 'E'.
            /// </summary>
            public const string AddAssignExpression = "AddAssignExpression";
            public const string AddExpression = "AddExpression";
            public const string AddKeyword = "AddKeyword";
            /// <summary>
            /// AddressOfExpression follows AddKeyword: after "Add" the letters 'K' and 'r' compare
            /// as 'k' and 'r' when case is ignored, and 'k' comes first.
            /// </summary>
            public const string AddressOfExpression = "AddressOfExpression";
            public const string AliasKeyword = "AliasKeyword";
            public const string AliasQualifiedName = "AliasQualifiedName";
            /// <summary>
            /// The three Ampersand names sort with the longest one first because the comparison
            /// stops at the first differing letter. After "Ampersand", the 'A' of
            /// "AmpersandAmpersandToken" sorts before the 'E' of "AmpersandEqualsToken", and both
            /// sort before the 'T' of "AmpersandToken".
            /// </summary>
            public const string AmpersandAmpersandToken = "AmpersandAmpersandToken";
            public const string AmpersandEqualsToken = "AmpersandEqualsToken";
            public const string AmpersandToken = "AmpersandToken";
            public const string AndAssignExpression = "AndAssignExpression";
            /// <summary>
            /// Since string literals in C# are interned, two uses of the same constant refer to one
            /// string instance. A string built at run time with the same characters is equal in
            /// value but not necessarily the same instance, so comparisons against these names need
            /// value equality.
            /// </summary>
            public const string AnonymousMethodExpression = "AnonymousMethodExpression";
            public const string AnonymousObjectCreationExpression = "AnonymousObjectCreationExpression";
            public const string AnonymousObjectMemberDeclarator = "AnonymousObjectMemberDeclarator";
            public const string Argument = "Argument";
            public const string ArgumentList = "ArgumentList";
            public const string ArrayCreationExpression = "ArrayCreationExpression";
            public const string ArrayInitializerExpression = "ArrayInitializerExpression";
            public const string ArrayRankSpecifier = "ArrayRankSpecifier";
            public const string ArrayType = "ArrayType";
            /// <summary>
            /// This pair shows that the order ignores case. In "AscendingKeyword" and
            /// "AsExpression" the first differing characters are 'c' and 'E'. Ordinal comparison
            /// would put 'E' (69) before 'c' (99), but read as 'c' and 'e' the Ascending names sort
            /// first, as they do here.
            /// </summary>
            public const string AscendingKeyword = "AscendingKeyword";
            public const string AscendingOrdering = "AscendingOrdering";
            public const string AsExpression = "AsExpression";
            public const string AsKeyword = "AsKeyword";
            public const string AssemblyKeyword = "AssemblyKeyword";
            public const string AssignExpression = "AssignExpression";
            public const string AsteriskEqualsToken = "AsteriskEqualsToken";
            public const string AsteriskToken = "AsteriskToken";
            /// <summary>
            /// Five entries start with "Attribute", so code that tests a name with
            /// StartsWith("Attribute") matches all of them. Matching one symbol needs the whole
            /// constant.
            /// </summary>
            public const string Attribute = "Attribute";
            public const string AttributeArgument = "AttributeArgument";
            public const string AttributeArgumentList = "AttributeArgumentList";
            public const string AttributeDeclaration = "AttributeDeclaration";
            public const string AttributeTargetSpecifier = "AttributeTargetSpecifier";
            /// <summary>
            /// The Bar group repeats the Ampersand pattern: BarBarToken, then BarEqualsToken, then
            /// BarToken, decided by the letter after "Bar".
            /// </summary>
            public const string BarBarToken = "BarBarToken";
            public const string BarEqualsToken = "BarEqualsToken";
            public const string BarToken = "BarToken";
            public const string BaseConstructorInitializer = "BaseConstructorInitializer";
            public const string BaseExpression = "BaseExpression";
            public const string BaseKeyword = "BaseKeyword";
            public const string BaseList = "BaseList";
            public const string BitwiseAndExpression = "BitwiseAndExpression";
            public const string BitwiseNotExpression = "BitwiseNotExpression";
            public const string BitwiseOrExpression = "BitwiseOrExpression";
            /// <summary>
            /// Block is one of several entries with no suffix. A test based on the ending of a
            /// name, such as EndsWith("Statement"), does not match it.
            /// </summary>
            public const string Block = "Block";
            public const string BoolKeyword = "BoolKeyword";
            public const string BracketedArgumentList = "BracketedArgumentList";
            public const string BracketedParameterList = "BracketedParameterList";
            public const string BreakKeyword = "BreakKeyword";
            public const string BreakStatement = "BreakStatement";
            public const string ByKeyword = "ByKeyword";
            public const string ByteKeyword = "ByteKeyword";
            /// <summary>
            /// CaretEqualsToken comes before CaretToken because 'E' sorts before 'T' after the
            /// shared "Caret".
            /// </summary>
            public const string CaretEqualsToken = "CaretEqualsToken";
            public const string CaretToken = "CaretToken";
            public const string CaseKeyword = "CaseKeyword";
            public const string CaseSwitchLabel = "CaseSwitchLabel";
            public const string CastExpression = "CastExpression";
            public const string CatchDeclaration = "CatchDeclaration";
            public const string CatchKeyword = "CatchKeyword";
            /// <summary>
            /// The five CharacterLiteral names are distinct strings that share one prefix.
            /// StartsWith("CharacterLiteral") matches every one of them, and each value equals only
            /// itself. Content comes first here because 'C' sorts before 'E', 'E' before 'S', and
            /// 'S' before 'T'.
            /// </summary>
            public const string CharacterLiteralContent = "CharacterLiteralContent";
            public const string CharacterLiteralEnd = "CharacterLiteralEnd";
            public const string CharacterLiteralExpression = "CharacterLiteralExpression";
            public const string CharacterLiteralStart = "CharacterLiteralStart";
            public const string CharacterLiteralToken = "CharacterLiteralToken";
            /// <summary>
            /// CharKeyword comes after the CharacterLiteral entries because the 'K' of "CharK"
            /// sorts after the 'a' of "Chara" when case is ignored.
            /// </summary>
            public const string CharKeyword = "CharKeyword";
            public const string CheckedExpression = "CheckedExpression";
            public const string CheckedKeyword = "CheckedKeyword";
            public const string CheckedStatement = "CheckedStatement";
            public const string ClassConstraint = "ClassConstraint";
            public const string ClassDeclaration = "ClassDeclaration";
            public const string ClassKeyword = "ClassKeyword";
            /// <summary>
            /// Three entries start with "Close" and their order follows the next letter: Brace,
            /// then Bracket, then Paren. Brace comes before Bracket because 'e' sorts before 'k' at
            /// the sixth letter after "Close".
            /// </summary>
            public const string CloseBraceToken = "CloseBraceToken";
            public const string CloseBracketToken = "CloseBracketToken";
            public const string CloseParenToken = "CloseParenToken";
            public const string CoalesceExpression = "CoalesceExpression";
            public const string CollectionInitializerExpression = "CollectionInitializerExpression";
            public const string ColonColonToken = "ColonColonToken";
            public const string ColonToken = "ColonToken";
            public const string CommaToken = "CommaToken";
            /// <summary>
            /// CompilationUnit has no suffix, like Block and Argument, and is placed only by its
            /// letters: "Com" sorts after "Col" because 'm' follows 'l'.
            /// </summary>
            public const string CompilationUnit = "CompilationUnit";
            public const string ConditionalExpression = "ConditionalExpression";
            public const string ConstantDeclaration = "ConstantDeclaration";
            public const string ConstantDeclarator = "ConstantDeclarator";
            /// <summary>
            /// ConstKeyword comes after ConstantDeclarator because after "Const" the 'K' counts as
            /// 'k' and sorts after 'a'.
            /// </summary>
            public const string ConstKeyword = "ConstKeyword";
            public const string ConstructorConstraint = "ConstructorConstraint";
            public const string ConstructorDeclaration = "ConstructorDeclaration";
            public const string ContinueKeyword = "ContinueKeyword";
            public const string ContinueStatement = "ContinueStatement";
            public const string DecimalKeyword = "DecimalKeyword";
            public const string DefaultExpression = "DefaultExpression";
            public const string DefaultKeyword = "DefaultKeyword";
            /// <summary>
            /// DefaultKeyword and DefaultSwitchLabel sit beside DefaultExpression. All three start
            /// with "Default", so a prefix test on "Default" cannot tell them apart.
            /// </summary>
            public const string DefaultSwitchLabel = "DefaultSwitchLabel";
            public const string DelegateDeclaration = "DelegateDeclaration";
            public const string DelegateKeyword = "DelegateKeyword";
            public const string DescendingKeyword = "DescendingKeyword";
            public const string DescendingOrdering = "DescendingOrdering";
            public const string DestructorDeclaration = "DestructorDeclaration";
            public const string DivideAssignExpression = "DivideAssignExpression";
            public const string DivideExpression = "DivideExpression";
            /// <summary>
            /// DocumentationCommentStartToken comes before DoKeyword, another sign that case is
            /// ignored. After "Do", 'c' sorts before the 'K' of "DoKeyword" once both are
            /// lowercase.
            /// </summary>
            public const string DocumentationCommentStartToken = "DocumentationCommentStartToken";
            public const string DoKeyword = "DoKeyword";
            public const string DoStatement = "DoStatement";
            public const string DotToken = "DotToken";
            public const string DoubleKeyword = "DoubleKeyword";
            public const string DynamicKeyword = "DynamicKeyword";
            public const string ElementAccessExpression = "ElementAccessExpression";
            public const string ElseClause = "ElseClause";
            public const string ElseKeyword = "ElseKeyword";
            public const string EmptyStatement = "EmptyStatement";
            /// <summary>
            /// EndOfStreamToken sorts after EmptyStatement because 'n' follows 'm' at the second
            /// letter.
            /// </summary>
            public const string EndOfStreamToken = "EndOfStreamToken";
            public const string EnumBase = "EnumBase";
            public const string EnumDeclaration = "EnumDeclaration";
            public const string EnumKeyword = "EnumKeyword";
            public const string EnumMemberDeclaration = "EnumMemberDeclaration";
            /// <summary>
            /// Among the five names that start with "Equals", EqualsEqualsToken comes first and
            /// EqualsToken last. The letters after "Equals" are 'E', 'E', 'G', 'K' and 'T', and the
            /// tie between the two 'E' entries is broken by "Equals" against "ssion".
            /// </summary>
            public const string EqualsEqualsToken = "EqualsEqualsToken";
            public const string EqualsExpression = "EqualsExpression";
            public const string EqualsGreaterThanToken = "EqualsGreaterThanToken";
            public const string EqualsKeyword = "EqualsKeyword";
            public const string EqualsToken = "EqualsToken";
            public const string EventAccessorList = "EventAccessorList";
            public const string EventDeclaration = "EventDeclaration";
            public const string EventFieldDeclaration = "EventFieldDeclaration";
            public const string EventKeyword = "EventKeyword";
            /// <summary>
            /// ExclamationEqualsToken comes before ExclamationToken by the same rule as the
            /// Ampersand and Bar groups.
            /// </summary>
            public const string ExclamationEqualsToken = "ExclamationEqualsToken";
            public const string ExclamationToken = "ExclamationToken";
            public const string ExclusiveOrAssignExpression = "ExclusiveOrAssignExpression";
            public const string ExclusiveOrExpression = "ExclusiveOrExpression";
            public const string ExplicitInterfaceSpecifier = "ExplicitInterfaceSpecifier";
            public const string ExplicitKeyword = "ExplicitKeyword";
            public const string ExplicitParameterList = "ExplicitParameterList";
            public const string ExpressionStatement = "ExpressionStatement";
            public const string ExternAliasDirective = "ExternAliasDirective";
            public const string ExternKeyword = "ExternKeyword";
            public const string FalseKeyword = "FalseKeyword";
            public const string FalseLiteralExpression = "FalseLiteralExpression";
            public const string FieldDeclaration = "FieldDeclaration";
            public const string FieldKeyword = "FieldKeyword";
            public const string FinallyClause = "FinallyClause";
            public const string FinallyKeyword = "FinallyKeyword";
            /// <summary>
            /// The five Fixed names share their first letters, so a prefix test on "Fixed" matches
            /// all of them, including FixedKeyword.
            /// </summary>
            public const string FixedKeyword = "FixedKeyword";
            public const string FixedPointerDeclarator = "FixedPointerDeclarator";
            public const string FixedSizeBufferDeclaration = "FixedSizeBufferDeclaration";
            public const string FixedSizeBufferDeclarator = "FixedSizeBufferDeclarator";
            public const string FixedStatement = "FixedStatement";
            public const string FloatKeyword = "FloatKeyword";
            public const string ForEachKeyword = "ForEachKeyword";
            public const string ForEachStatement = "ForEachStatement";
            public const string ForKeyword = "ForKeyword";
            public const string ForStatement = "ForStatement";
            public const string FromClause = "FromClause";
            public const string FromKeyword = "FromKeyword";
            /// <summary>
            /// GeneralCatchClause and SpecificCatchClause both end in "CatchClause" but sit far
            /// apart in the list, since the order depends only on the first letters.
            /// </summary>
            public const string GeneralCatchClause = "GeneralCatchClause";
            public const string GenericDimensionSpecifier = "GenericDimensionSpecifier";
            public const string GenericName = "GenericName";
            public const string GetAccessorDeclaration = "GetAccessorDeclaration";
            public const string GetKeyword = "GetKeyword";
            public const string GlobalAttributeDeclaration = "GlobalAttributeDeclaration";
            public const string GlobalAttributeTargetSpecifier = "GlobalAttributeTargetSpecifier";
            public const string GotoCaseStatement = "GotoCaseStatement";
            public const string GotoDefaultStatement = "GotoDefaultStatement";
            public const string GotoKeyword = "GotoKeyword";
            public const string GotoStatement = "GotoStatement";
            /// <summary>
            /// The GreaterThan entries mix tokens and expressions. GreaterThanEqualsToken comes
            /// first because 'E' sorts before 'G', 'O' and 'T' at the letter after "GreaterThan".
            /// </summary>
            public const string GreaterThanEqualsToken = "GreaterThanEqualsToken";
            public const string GreaterThanExpression = "GreaterThanExpression";
            public const string GreaterThanGreaterThanEqualsToken = "GreaterThanGreaterThanEqualsToken";
            public const string GreaterThanOrEqualExpression = "GreaterThanOrEqualExpression";
            public const string GreaterThanToken = "GreaterThanToken";
            public const string GroupClause = "GroupClause";
            public const string GroupKeyword = "GroupKeyword";
            /// <summary>
            /// IdentifierCSK is used as it stands and holds exactly "IdentifierCSK". It sorts
            /// before IdentifierName because 'C' comes before 'N'.
            /// </summary>
            public const string IdentifierCSK = "IdentifierCSK";
            public const string IdentifierName = "IdentifierName";
            public const string IdentifierToken = "IdentifierToken";
            public const string IfKeyword = "IfKeyword";
            public const string IfStatement = "IfStatement";
            public const string ImplicitKeyword = "ImplicitKeyword";
            public const string ImplicitParameterList = "ImplicitParameterList";
            public const string IncompleteMember = "IncompleteMember";
            public const string IndexerDeclaration = "IndexerDeclaration";
            /// <summary>
            /// InKeyword follows IndexerDeclaration and comes before IntegerLiteralToken. Ignoring
            /// case, "inK" sorts after "ind" because 'k' follows 'd', and before "int" because 'k'
            /// precedes 't'.
            /// </summary>
            public const string InKeyword = "InKeyword";
            public const string IntegerLiteralToken = "IntegerLiteralToken";
            /// <summary>
            /// The nine Interface names, running through InterfaceSetAccessorDeclaration, are
            /// separate strings from the matching names without the prefix. For example,
            /// InterfacePropertyDeclaration and PropertyDeclaration never compare equal.
            /// </summary>
            public const string InterfaceAccessorList = "InterfaceAccessorList";
            public const string InterfaceDeclaration = "InterfaceDeclaration";
            public const string InterfaceEventDeclaration = "InterfaceEventDeclaration";
            public const string InterfaceGetAccessorDeclaration = "InterfaceGetAccessorDeclaration";
            public const string InterfaceIncompleteMember = "InterfaceIncompleteMember";
            public const string InterfaceIndexerDeclaration = "InterfaceIndexerDeclaration";
            public const string InterfaceKeyword = "InterfaceKeyword";
            public const string InterfaceMethodDeclaration = "InterfaceMethodDeclaration";
            public const string InterfacePropertyDeclaration = "InterfacePropertyDeclaration";
            public const string InterfaceSetAccessorDeclaration = "InterfaceSetAccessorDeclaration";
            public const string InternalKeyword = "InternalKeyword";
            public const string IntKeyword = "IntKeyword";
            public const string IntoKeyword = "IntoKeyword";
            public const string InvocationExpression = "InvocationExpression";
            public const string IsExpression = "IsExpression";
            public const string IsKeyword = "IsKeyword";
            public const string JoinClause = "JoinClause";
            public const string JoinIntoClause = "JoinIntoClause";
            public const string JoinKeyword = "JoinKeyword";
            public const string LabeledStatement = "LabeledStatement";
            public const string LeftShiftAssignExpression = "LeftShiftAssignExpression";
            public const string LeftShiftExpression = "LeftShiftExpression";
            /// <summary>
            /// LessThanEqualsToken comes before LessThanExpression because 'q' sorts before 'x'
            /// after "LessThanE". LessThanLessThanEqualsToken comes before LessThanLessThanToken by
            /// the same rule as the Ampersand group.
            /// </summary>
            public const string LessThanEqualsToken = "LessThanEqualsToken";
            public const string LessThanExpression = "LessThanExpression";
            public const string LessThanLessThanEqualsToken = "LessThanLessThanEqualsToken";
            public const string LessThanLessThanToken = "LessThanLessThanToken";
            public const string LessThanOrEqualExpression = "LessThanOrEqualExpression";
            public const string LessThanToken = "LessThanToken";
            public const string LetClause = "LetClause";
            public const string LetKeyword = "LetKeyword";
            public const string LocalConstantDeclaration = "LocalConstantDeclaration";
            public const string LocalDeclarationStatement = "LocalDeclarationStatement";
            public const string LocalVariableDeclaration = "LocalVariableDeclaration";
            public const string LocalVariableDeclarator = "LocalVariableDeclarator";
            /// <summary>
            /// LockKeyword and LockStatement come after LocalVariableDeclarator because 'k' follows
            /// 'a' at the fourth letter.
            /// </summary>
            public const string LockKeyword = "LockKeyword";
            public const string LockStatement = "LockStatement";
            public const string LogicalAndExpression = "LogicalAndExpression";
            public const string LogicalNotExpression = "LogicalNotExpression";
            public const string LogicalOrExpression = "LogicalOrExpression";
            public const string LongKeyword = "LongKeyword";
            public const string MemberAccessExpression = "MemberAccessExpression";
            public const string MemberInitializerExpression = "MemberInitializerExpression";
            public const string MethodDeclaration = "MethodDeclaration";
            public const string MethodKeyword = "MethodKeyword";
            public const string MinusEqualsToken = "MinusEqualsToken";
            public const string MinusGreaterThanToken = "MinusGreaterThanToken";
            public const string MinusMinusToken = "MinusMinusToken";
            public const string MinusToken = "MinusToken";
            public const string ModuleKeyword = "ModuleKeyword";
            public const string ModuloAssignExpression = "ModuloAssignExpression";
            public const string ModuloExpression = "ModuloExpression";
            /// <summary>
            /// The four MultilineComment entries sort Asterisk, Content, End, Start by the letter
            /// after the shared prefix. A test with StartsWith("MultilineComment") matches all
            /// four.
            /// </summary>
            public const string MultilineCommentAsteriskContent = "MultilineCommentAsteriskContent";
            public const string MultilineCommentContent = "MultilineCommentContent";
            public const string MultilineCommentEnd = "MultilineCommentEnd";
            public const string MultilineCommentStart = "MultilineCommentStart";
            public const string MultiplyAssignExpression = "MultiplyAssignExpression";
            public const string MultiplyExpression = "MultiplyExpression";
            /// <summary>
            /// NameColon, NamedAttributeArgument and NameEquals show the order working letter by
            /// letter: after "Name", 'C' is compared as 'c', which precedes 'd', which precedes
            /// 'e'.
            /// </summary>
            public const string NameColon = "NameColon";
            public const string NamedAttributeArgument = "NamedAttributeArgument";
            public const string NameEquals = "NameEquals";
            public const string NamespaceDeclaration = "NamespaceDeclaration";
            public const string NamespaceKeyword = "NamespaceKeyword";
            public const string NegateExpression = "NegateExpression";
            public const string NewKeyword = "NewKeyword";
            /// <summary>
            /// NewLineToken and WhitespaceToken are spread through the list like the other names.
            /// Their place depends only on their letters.
            /// </summary>
            public const string NewLineToken = "NewLineToken";
            public const string NotEqualsExpression = "NotEqualsExpression";
            public const string NullableType = "NullableType";
            public const string NullKeyword = "NullKeyword";
            public const string NullLiteralExpression = "NullLiteralExpression";
            public const string NumericLiteralExpression = "NumericLiteralExpression";
            public const string ObjectCreationExpression = "ObjectCreationExpression";
            public const string ObjectInitializerExpression = "ObjectInitializerExpression";
            public const string ObjectKeyword = "ObjectKeyword";
            public const string OnKeyword = "OnKeyword";
            public const string OpenBraceToken = "OpenBraceToken";
            public const string OpenBracketToken = "OpenBracketToken";
            public const string OpenParenToken = "OpenParenToken";
            /// <summary>
            /// OperatorDeclaration and OperatorKeyword come before OrAssignExpression because 'p'
            /// sorts before 'r' at the second letter.
            /// </summary>
            public const string OperatorDeclaration = "OperatorDeclaration";
            public const string OperatorKeyword = "OperatorKeyword";
            public const string OrAssignExpression = "OrAssignExpression";
            public const string OrderByClause = "OrderByClause";
            public const string OrderByKeyword = "OrderByKeyword";
            public const string OutKeyword = "OutKeyword";
            public const string OverrideKeyword = "OverrideKeyword";
            /// <summary>
            /// Parameter comes before ParameterArray because a string that is a prefix of another
            /// sorts first.
            /// </summary>
            public const string Parameter = "Parameter";
            public const string ParameterArray = "ParameterArray";
            public const string ParameterList = "ParameterList";
            /// <summary>
            /// ParamKeyword comes after ParameterList and before ParamsKeyword. Ignoring case,
            /// after "Param" the 'e' sorts before the 'k' of "ParamK", and 'k' sorts before 's'.
            /// </summary>
            public const string ParamKeyword = "ParamKeyword";
            public const string ParamsKeyword = "ParamsKeyword";
            public const string ParenthesizedExpression = "ParenthesizedExpression";
            public const string ParenthesizedLambdaExpression = "ParenthesizedLambdaExpression";
            public const string PartialKeyword = "PartialKeyword";
            public const string PercentEqualsToken = "PercentEqualsToken";
            public const string PercentToken = "PercentToken";
            public const string PlusEqualsToken = "PlusEqualsToken";
            public const string PlusExpression = "PlusExpression";
            public const string PlusPlusToken = "PlusPlusToken";
            public const string PlusToken = "PlusToken";
            /// <summary>
            /// The two Pointer expressions and PointerType start alike, so code that tells them
            /// apart needs the whole string, not a prefix.
            /// </summary>
            public const string PointerIndirectionExpression = "PointerIndirectionExpression";
            public const string PointerMemberAccessExpression = "PointerMemberAccessExpression";
            public const string PointerType = "PointerType";
            public const string PostDecrementExpression = "PostDecrementExpression";
            public const string PostIncrementExpression = "PostIncrementExpression";
            public const string PreDecrementExpression = "PreDecrementExpression";
            public const string PredefinedType = "PredefinedType";
            public const string PreIncrementExpression = "PreIncrementExpression";
            /// <summary>
            /// PreprocessorDirectiveContent and PreprocessorStartToken come after
            /// PreIncrementExpression because "Prep" sorts after "PreI" ('p' follows 'i').
            /// </summary>
            public const string PreprocessorDirectiveContent = "PreprocessorDirectiveContent";
            public const string PreprocessorStartToken = "PreprocessorStartToken";
            public const string PrivateKeyword = "PrivateKeyword";
            public const string PropertyDeclaration = "PropertyDeclaration";
            public const string PropertyKeyword = "PropertyKeyword";
            public const string ProtectedKeyword = "ProtectedKeyword";
            public const string PublicKeyword = "PublicKeyword";
            /// <summary>
            /// QualifiedName comes before QualifiedNamespaceName because it is a prefix of the
            /// longer name.
            /// </summary>
            public const string QualifiedName = "QualifiedName";
            public const string QualifiedNamespaceName = "QualifiedNamespaceName";
            public const string QueryBody = "QueryBody";
            public const string QueryContinuation = "QueryContinuation";
            public const string QueryExpression = "QueryExpression";
            public const string QuestionQuestionToken = "QuestionQuestionToken";
            public const string QuestionToken = "QuestionToken";
            public const string ReadOnlyKeyword = "ReadOnlyKeyword";
            /// <summary>
            /// ReadOnlyKeyword and RealLiteralToken are ordered by their fourth letters, 'd' before
            /// 'l'.
            /// </summary>
            public const string RealLiteralToken = "RealLiteralToken";
            public const string RefKeyword = "RefKeyword";
            public const string RemoveAccessorDeclaration = "RemoveAccessorDeclaration";
            public const string RemoveKeyword = "RemoveKeyword";
            public const string ReturnKeyword = "ReturnKeyword";
            public const string ReturnStatement = "ReturnStatement";
            public const string RightShiftAssignExpression = "RightShiftAssignExpression";
            public const string RightShiftExpression = "RightShiftExpression";
            /// <summary>
            /// SByteKeyword comes after RightShiftExpression and before SealedKeyword. Its capital
            /// 'B' is compared as 'b', which precedes the 'e' of "Se".
            /// </summary>
            public const string SByteKeyword = "SByteKeyword";
            public const string SealedKeyword = "SealedKeyword";
            public const string SelectClause = "SelectClause";
            public const string SelectKeyword = "SelectKeyword";
            public const string SemicolonToken = "SemicolonToken";
            public const string SetAccessorDeclaration = "SetAccessorDeclaration";
            public const string SetKeyword = "SetKeyword";
            public const string ShortKeyword = "ShortKeyword";
            public const string SimpleLambdaExpression = "SimpleLambdaExpression";
            /// <summary>
            /// SingleLineComment has no Token suffix, unlike most short lexical names here. A test
            /// of the form EndsWith("Token") does not match it.
            /// </summary>
            public const string SingleLineComment = "SingleLineComment";
            public const string SizeOfExpression = "SizeOfExpression";
            public const string SizeOfKeyword = "SizeOfKeyword";
            public const string SlashEqualsToken = "SlashEqualsToken";
            public const string SlashToken = "SlashToken";
            public const string SpecificCatchClause = "SpecificCatchClause";
            /// <summary>
            /// StackAllocArrayCreationExpression comes before StackAllocKeyword because 'A' sorts
            /// before 'K' after "StackAlloc".
            /// </summary>
            public const string StackAllocArrayCreationExpression = "StackAllocArrayCreationExpression";
            public const string StackAllocKeyword = "StackAllocKeyword";
            public const string StaticKeyword = "StaticKeyword";
            public const string StringKeyword = "StringKeyword";
            /// <summary>
            /// The five StringLiteral names follow the CharacterLiteral pattern, and all five start
            /// with "StringLiteral". They differ from the VerbatimStringLiteral names, which start
            /// with a different prefix.
            /// </summary>
            public const string StringLiteralContent = "StringLiteralContent";
            public const string StringLiteralEnd = "StringLiteralEnd";
            public const string StringLiteralExpression = "StringLiteralExpression";
            public const string StringLiteralStart = "StringLiteralStart";
            public const string StringLiteralToken = "StringLiteralToken";
            public const string StructDeclaration = "StructDeclaration";
            public const string StructKeyword = "StructKeyword";
            public const string SubtractAssignExpression = "SubtractAssignExpression";
            public const string SubtractExpression = "SubtractExpression";
            public const string SwitchKeyword = "SwitchKeyword";
            public const string SwitchSection = "SwitchSection";
            public const string SwitchStatement = "SwitchStatement";
            /// <summary>
            /// ThisConstructorInitializer, ThisExpression and ThisKeyword are ordered by the letter
            /// after "This": 'C', then 'E', then 'K'.
            /// </summary>
            public const string ThisConstructorInitializer = "ThisConstructorInitializer";
            public const string ThisExpression = "ThisExpression";
            public const string ThisKeyword = "ThisKeyword";
            public const string ThrowKeyword = "ThrowKeyword";
            public const string ThrowStatement = "ThrowStatement";
            public const string TildeToken = "TildeToken";
            public const string TrueKeyword = "TrueKeyword";
            public const string TrueLiteralExpression = "TrueLiteralExpression";
            public const string TryKeyword = "TryKeyword";
            public const string TryStatement = "TryStatement";
            /// <summary>
            /// TypeArgumentList comes before TypeKeyword, TypeOfExpression and TypeParameter,
            /// following the order 'a', 'k', 'o', 'p' of the letter after "Type".
            /// </summary>
            public const string TypeArgumentList = "TypeArgumentList";
            public const string TypeKeyword = "TypeKeyword";
            public const string TypeOfExpression = "TypeOfExpression";
            public const string TypeOfKeyword = "TypeOfKeyword";
            public const string TypeParameter = "TypeParameter";
            public const string TypeParameterConstraintClause = "TypeParameterConstraintClause";
            public const string TypeParameterList = "TypeParameterList";
            /// <summary>
            /// UIntKeyword, ULongKeyword and UnboundGenericName sort by their second letters, read
            /// as 'i', 'l' and 'n'. UShortKeyword appears later, after UnsafeStatement, because its
            /// 'S' counts as 's', which follows 'n'.
            /// </summary>
            public const string UIntKeyword = "UIntKeyword";
            public const string ULongKeyword = "ULongKeyword";
            public const string UnboundGenericName = "UnboundGenericName";
            public const string UncheckedExpression = "UncheckedExpression";
            public const string UncheckedKeyword = "UncheckedKeyword";
            public const string UncheckedStatement = "UncheckedStatement";
            public const string UnrecognizedToken = "UnrecognizedToken";
            public const string UnsafeKeyword = "UnsafeKeyword";
            public const string UnsafeStatement = "UnsafeStatement";
            public const string UShortKeyword = "UShortKeyword";
            /// <summary>
            /// UsingDirective, UsingKeyword and UsingStatement share "Using", so a prefix test
            /// cannot separate them.
            /// </summary>
            public const string UsingDirective = "UsingDirective";
            public const string UsingKeyword = "UsingKeyword";
            public const string UsingStatement = "UsingStatement";
            /// <summary>
            /// VariableDeclarator and VariantTypeParameter split at the sixth letter, 'b' before
            /// 't'. VarKeyword follows both because its fourth letter, 'K', sorts after the 'i' of
            /// "Vari".
            /// </summary>
            public const string VariableDeclarator = "VariableDeclarator";
            public const string VariantTypeParameter = "VariantTypeParameter";
            public const string VariantTypeParameterList = "VariantTypeParameterList";
            public const string VarKeyword = "VarKeyword";
            /// <summary>
            /// The four VerbatimStringLiteral names sort Content, End, Start, Token, as in the
            /// other literal groups.
            /// </summary>
            public const string VerbatimStringLiteralContent = "VerbatimStringLiteralContent";
            public const string VerbatimStringLiteralEnd = "VerbatimStringLiteralEnd";
            public const string VerbatimStringLiteralStart = "VerbatimStringLiteralStart";
            public const string VerbatimStringLiteralToken = "VerbatimStringLiteralToken";
            public const string VirtualKeyword = "VirtualKeyword";
            public const string VoidKeyword = "VoidKeyword";
            public const string VolatileKeyword = "VolatileKeyword";
            public const string WhereClause = "WhereClause";
            public const string WhereKeyword = "WhereKeyword";
            public const string WhileKeyword = "WhileKeyword";
            public const string WhileStatement = "WhileStatement";
            /// <summary>
            /// WhitespaceToken comes after WhileStatement because at the fourth letter 't' follows
            /// 'l'.
            /// </summary>
            public const string WhitespaceToken = "WhitespaceToken";
            public const string XmlTagEndToken = "XmlTagEndToken";
            public const string XmlTagStartToken = "XmlTagStartToken";
            public const string XmlTextLiteralToken = "XmlTextLiteralToken";
            public const string YieldBreakStatement = "YieldBreakStatement";
            public const string YieldKeyword = "YieldKeyword";
            /// <summary>
            /// YieldReturnStatement is the last of the 393 entries. A new name that sorts after it
            /// goes below this line, and any other new name goes where the case-ignoring order
            /// places it.
            /// </summary>
            public const string YieldReturnStatement = "YieldReturnStatement";
        }

        #endregion // SymbolNames
    }
}
