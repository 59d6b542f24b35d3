/*
 * Gathers, inside CSharpLanguage, a static table of public string constants that name the parts of
 * the C# language description: keywords, punctuation tokens, expressions, statements,
 * declarations, comment pieces and literal pieces. Every constant's value is spelled exactly like
 * its own identifier, letters and casing included, so code can name a symbol through a
 * compile-checked member instead of retyping the text. Nothing here has methods, mutable state or
 * an order of calls to respect; the class only supplies text. Because the members are const, the
 * compiler copies each value into every place that reads it, including code compiled into other
 * assemblies.
 */
namespace Synetors.Documents.Parsing
{
    /// <summary>
    /// Describes the syntactic rules of the C# language.
    /// </summary>
    public sealed partial class CSharpLanguage : LanguageBase
    {
        /// <summary>
        /// Declared static, so it cannot be instantiated or hold instance state, and callers reach
        /// an entry as CSharpLanguage.SymbolNames.Name. Since each value repeats its identifier and
        /// C# rejects two members with the same name in one class, no two entries can hold the same
        /// string. That uniqueness lasts only while the value-equals-name rule is kept for every
        /// entry.
        /// </summary>
        public static class SymbolNames
        {
            #region Symbol name constants

            /// <summary>
            /// Entries appear in alphabetical order ignoring case. For example, AscendingOrdering
            /// precedes AsExpression because "asc" sorts before "ase". A new entry belongs at its
            /// sorted place, with a quoted value spelled exactly like its identifier.
            /// </summary>
            public const string AbstractKeyword = "AbstractKeyword";
            /// <summary>
            /// A rename refactoring changes only the identifier, not the quoted text. After
            /// renaming an entry, its value must be edited by hand, or the name and value drift
            /// apart and the uniqueness argument on the class no longer covers that entry.
            /// </summary>
            public const string AccessorList = "AccessorList";
            public const string AddAccessorDeclaration = "AddAccessorDeclaration";
            /// <summary>
            /// AddAssignExpression, AddExpression and AddKeyword share a prefix but are independent
            /// strings, and no value is derived from another. A test such as StartsWith("Add")
            /// would match all three, and also AddAccessorDeclaration and AddressOfExpression.
            /// </summary>
            public const string AddAssignExpression = "AddAssignExpression";
            public const string AddExpression = "AddExpression";
            public const string AddKeyword = "AddKeyword";
            public const string AddressOfExpression = "AddressOfExpression";
            public const string AliasKeyword = "AliasKeyword";
            public const string AliasQualifiedName = "AliasQualifiedName";
            /// <summary>
            /// Multi-part names are single literal strings, not built from pieces.
            /// AmpersandAmpersandToken is its own 23-character value (9 + 9 + 5 letters) with no
            /// runtime link to AmpersandToken, so editing one leaves the other unchanged.
            /// </summary>
            public const string AmpersandAmpersandToken = "AmpersandAmpersandToken";
            public const string AmpersandEqualsToken = "AmpersandEqualsToken";
            public const string AmpersandToken = "AmpersandToken";
            public const string AndAssignExpression = "AndAssignExpression";
            public const string AnonymousMethodExpression = "AnonymousMethodExpression";
            public const string AnonymousObjectCreationExpression = "AnonymousObjectCreationExpression";
            public const string AnonymousObjectMemberDeclarator = "AnonymousObjectMemberDeclarator";
            /// <summary>
            /// Argument is a prefix of ArgumentList, yet the two are distinct values. An equality
            /// test tells them apart, while Contains("Argument") or StartsWith("Argument") would
            /// match both.
            /// </summary>
            public const string Argument = "Argument";
            public const string ArgumentList = "ArgumentList";
            public const string ArrayCreationExpression = "ArrayCreationExpression";
            public const string ArrayInitializerExpression = "ArrayInitializerExpression";
            public const string ArrayRankSpecifier = "ArrayRankSpecifier";
            public const string ArrayType = "ArrayType";
            public const string AscendingKeyword = "AscendingKeyword";
            public const string AscendingOrdering = "AscendingOrdering";
            /// <summary>
            /// String equality with == in C# is ordinal and case-sensitive. A text such as
            /// "asExpression" therefore does not equal AsExpression, so the capital letters in
            /// every value matter as much as the letters themselves.
            /// </summary>
            public const string AsExpression = "AsExpression";
            public const string AsKeyword = "AsKeyword";
            public const string AssemblyKeyword = "AssemblyKeyword";
            public const string AssignExpression = "AssignExpression";
            public const string AsteriskEqualsToken = "AsteriskEqualsToken";
            public const string AsteriskToken = "AsteriskToken";
            public const string Attribute = "Attribute";
            public const string AttributeArgument = "AttributeArgument";
            public const string AttributeArgumentList = "AttributeArgumentList";
            public const string AttributeDeclaration = "AttributeDeclaration";
            public const string AttributeTargetSpecifier = "AttributeTargetSpecifier";
            /// <summary>
            /// No entry carries a separate category field; any grouping by kind has to inspect the
            /// string itself. For example, "BarBarToken".EndsWith("Token") is true and
            /// "BitwiseOrExpression".EndsWith("Token") is false.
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
            /// Block has none of the Keyword, Token, Expression, Statement or Declaration endings,
            /// like Argument, Attribute and Parameter. A grouping built on those suffixes would
            /// place it in no group at all.
            /// </summary>
            public const string Block = "Block";
            public const string BoolKeyword = "BoolKeyword";
            public const string BracketedArgumentList = "BracketedArgumentList";
            public const string BracketedParameterList = "BracketedParameterList";
            public const string BreakKeyword = "BreakKeyword";
            public const string BreakStatement = "BreakStatement";
            public const string ByKeyword = "ByKeyword";
            public const string ByteKeyword = "ByteKeyword";
            public const string CaretEqualsToken = "CaretEqualsToken";
            public const string CaretToken = "CaretToken";
            public const string CaseKeyword = "CaseKeyword";
            public const string CaseSwitchLabel = "CaseSwitchLabel";
            public const string CastExpression = "CastExpression";
            public const string CatchDeclaration = "CatchDeclaration";
            public const string CatchKeyword = "CatchKeyword";
            /// <summary>
            /// CharacterLiteralContent, CharacterLiteralEnd, CharacterLiteralExpression,
            /// CharacterLiteralStart and CharacterLiteralToken are five separate values. Each must
            /// be referenced through its own constant, since no shared part exists at runtime.
            /// </summary>
            public const string CharacterLiteralContent = "CharacterLiteralContent";
            public const string CharacterLiteralEnd = "CharacterLiteralEnd";
            public const string CharacterLiteralExpression = "CharacterLiteralExpression";
            public const string CharacterLiteralStart = "CharacterLiteralStart";
            public const string CharacterLiteralToken = "CharacterLiteralToken";
            public const string CharKeyword = "CharKeyword";
            public const string CheckedExpression = "CheckedExpression";
            public const string CheckedKeyword = "CheckedKeyword";
            public const string CheckedStatement = "CheckedStatement";
            public const string ClassConstraint = "ClassConstraint";
            public const string ClassDeclaration = "ClassDeclaration";
            public const string ClassKeyword = "ClassKeyword";
            public const string CloseBraceToken = "CloseBraceToken";
            public const string CloseBracketToken = "CloseBracketToken";
            public const string CloseParenToken = "CloseParenToken";
            public const string CoalesceExpression = "CoalesceExpression";
            public const string CollectionInitializerExpression = "CollectionInitializerExpression";
            /// <summary>
            /// ColonColonToken is not composed from ColonToken. The two are unrelated string values
            /// that happen to share a substring.
            /// </summary>
            public const string ColonColonToken = "ColonColonToken";
            public const string ColonToken = "ColonToken";
            public const string CommaToken = "CommaToken";
            public const string CompilationUnit = "CompilationUnit";
            public const string ConditionalExpression = "ConditionalExpression";
            public const string ConstantDeclaration = "ConstantDeclaration";
            public const string ConstantDeclarator = "ConstantDeclarator";
            public const string ConstKeyword = "ConstKeyword";
            public const string ConstructorConstraint = "ConstructorConstraint";
            public const string ConstructorDeclaration = "ConstructorDeclaration";
            public const string ContinueKeyword = "ContinueKeyword";
            public const string ContinueStatement = "ContinueStatement";
            public const string DecimalKeyword = "DecimalKeyword";
            public const string DefaultExpression = "DefaultExpression";
            public const string DefaultKeyword = "DefaultKeyword";
            public const string DefaultSwitchLabel = "DefaultSwitchLabel";
            public const string DelegateDeclaration = "DelegateDeclaration";
            public const string DelegateKeyword = "DelegateKeyword";
            public const string DescendingKeyword = "DescendingKeyword";
            public const string DescendingOrdering = "DescendingOrdering";
            public const string DestructorDeclaration = "DestructorDeclaration";
            public const string DivideAssignExpression = "DivideAssignExpression";
            public const string DivideExpression = "DivideExpression";
            /// <summary>
            /// DocumentationCommentStartToken sorts before DoKeyword, DoStatement and DotToken
            /// because, ignoring case, "docu" precedes "dok", "dos" and "dot".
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
            public const string EndOfStreamToken = "EndOfStreamToken";
            public const string EnumBase = "EnumBase";
            public const string EnumDeclaration = "EnumDeclaration";
            public const string EnumKeyword = "EnumKeyword";
            public const string EnumMemberDeclaration = "EnumMemberDeclaration";
            /// <summary>
            /// EqualsEqualsToken, EqualsExpression, EqualsGreaterThanToken, EqualsKeyword and
            /// EqualsToken all start with "Equals". Only an exact comparison singles out one of
            /// them.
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
            public const string FixedKeyword = "FixedKeyword";
            public const string FixedPointerDeclarator = "FixedPointerDeclarator";
            public const string FixedSizeBufferDeclaration = "FixedSizeBufferDeclaration";
            public const string FixedSizeBufferDeclarator = "FixedSizeBufferDeclarator";
            public const string FixedStatement = "FixedStatement";
            public const string FloatKeyword = "FloatKeyword";
            /// <summary>
            /// ForEachKeyword and ForKeyword both start with "For" and end with "Keyword". A check
            /// built from that prefix and suffix matches both, so an exact comparison is needed to
            /// pick one.
            /// </summary>
            public const string ForEachKeyword = "ForEachKeyword";
            public const string ForEachStatement = "ForEachStatement";
            public const string ForKeyword = "ForKeyword";
            public const string ForStatement = "ForStatement";
            public const string FromClause = "FromClause";
            public const string FromKeyword = "FromKeyword";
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
            /// GreaterThanGreaterThanEqualsToken is one literal value. Shortening or editing
            /// GreaterThanToken or GreaterThanEqualsToken has no effect on it.
            /// </summary>
            public const string GreaterThanEqualsToken = "GreaterThanEqualsToken";
            public const string GreaterThanExpression = "GreaterThanExpression";
            public const string GreaterThanGreaterThanEqualsToken = "GreaterThanGreaterThanEqualsToken";
            public const string GreaterThanOrEqualExpression = "GreaterThanOrEqualExpression";
            public const string GreaterThanToken = "GreaterThanToken";
            public const string GroupClause = "GroupClause";
            public const string GroupKeyword = "GroupKeyword";
            /// <summary>
            /// IdentifierCSK follows the same rule as every other entry: its value is the
            /// identifier's own spelling, with the letters in the same case.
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
            public const string InKeyword = "InKeyword";
            public const string IntegerLiteralToken = "IntegerLiteralToken";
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
            /// <summary>
            /// InternalKeyword sorts before IntKeyword because, ignoring case, "inte" precedes
            /// "intk".
            /// </summary>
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
            public const string LessThanEqualsToken = "LessThanEqualsToken";
            public const string LessThanExpression = "LessThanExpression";
            /// <summary>
            /// LessThanLessThanEqualsToken and LessThanLessThanToken differ only in the middle word
            /// "Equals". Both end with "Token", so only full-string equality separates them.
            /// </summary>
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
            /// The four MultilineComment entries are independent values. Changing the spelling of
            /// one does not change the others, so related edits must be made to each line.
            /// </summary>
            public const string MultilineCommentAsteriskContent = "MultilineCommentAsteriskContent";
            public const string MultilineCommentContent = "MultilineCommentContent";
            public const string MultilineCommentEnd = "MultilineCommentEnd";
            public const string MultilineCommentStart = "MultilineCommentStart";
            public const string MultiplyAssignExpression = "MultiplyAssignExpression";
            public const string MultiplyExpression = "MultiplyExpression";
            /// <summary>
            /// NameColon, NamedAttributeArgument, NameEquals and NamespaceDeclaration follow the
            /// sort rule letter by letter after "name": c, d, e, then s.
            /// </summary>
            public const string NameColon = "NameColon";
            public const string NamedAttributeArgument = "NamedAttributeArgument";
            public const string NameEquals = "NameEquals";
            public const string NamespaceDeclaration = "NamespaceDeclaration";
            public const string NamespaceKeyword = "NamespaceKeyword";
            public const string NegateExpression = "NegateExpression";
            public const string NewKeyword = "NewKeyword";
            public const string NewLineToken = "NewLineToken";
            public const string NotEqualsExpression = "NotEqualsExpression";
            /// <summary>
            /// NullableType sorts before NullKeyword and NullLiteralExpression because, ignoring
            /// case, "nulla" precedes "nullk" and "nulll".
            /// </summary>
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
            public const string OperatorDeclaration = "OperatorDeclaration";
            public const string OperatorKeyword = "OperatorKeyword";
            public const string OrAssignExpression = "OrAssignExpression";
            public const string OrderByClause = "OrderByClause";
            public const string OrderByKeyword = "OrderByKeyword";
            public const string OutKeyword = "OutKeyword";
            public const string OverrideKeyword = "OverrideKeyword";
            public const string Parameter = "Parameter";
            public const string ParameterArray = "ParameterArray";
            public const string ParameterList = "ParameterList";
            /// <summary>
            /// ParamKeyword and ParamsKeyword differ by a single letter. Both constants exist, so
            /// swapping one for the other compiles without any error yet compares against a
            /// different string.
            /// </summary>
            public const string ParamKeyword = "ParamKeyword";
            public const string ParamsKeyword = "ParamsKeyword";
            public const string ParenthesizedExpression = "ParenthesizedExpression";
            public const string ParenthesizedLambdaExpression = "ParenthesizedLambdaExpression";
            public const string PartialKeyword = "PartialKeyword";
            public const string PercentEqualsToken = "PercentEqualsToken";
            public const string PercentToken = "PercentToken";
            public const string PlusEqualsToken = "PlusEqualsToken";
            /// <summary>
            /// PlusEqualsToken sorts before PlusExpression because "pluseq" precedes "plusex".
            /// PlusExpression and AddExpression are two different values even though the names are
            /// close in meaning.
            /// </summary>
            public const string PlusExpression = "PlusExpression";
            public const string PlusPlusToken = "PlusPlusToken";
            public const string PlusToken = "PlusToken";
            public const string PointerIndirectionExpression = "PointerIndirectionExpression";
            public const string PointerMemberAccessExpression = "PointerMemberAccessExpression";
            public const string PointerType = "PointerType";
            public const string PostDecrementExpression = "PostDecrementExpression";
            public const string PostIncrementExpression = "PostIncrementExpression";
            /// <summary>
            /// PreDecrementExpression sorts before PredefinedType because, ignoring case, "predec"
            /// precedes "predef". PreIncrementExpression then follows at "prei".
            /// </summary>
            public const string PreDecrementExpression = "PreDecrementExpression";
            public const string PredefinedType = "PredefinedType";
            public const string PreIncrementExpression = "PreIncrementExpression";
            public const string PreprocessorDirectiveContent = "PreprocessorDirectiveContent";
            public const string PreprocessorStartToken = "PreprocessorStartToken";
            public const string PrivateKeyword = "PrivateKeyword";
            public const string PropertyDeclaration = "PropertyDeclaration";
            public const string PropertyKeyword = "PropertyKeyword";
            public const string ProtectedKeyword = "ProtectedKeyword";
            public const string PublicKeyword = "PublicKeyword";
            public const string QualifiedName = "QualifiedName";
            public const string QualifiedNamespaceName = "QualifiedNamespaceName";
            public const string QueryBody = "QueryBody";
            public const string QueryContinuation = "QueryContinuation";
            public const string QueryExpression = "QueryExpression";
            public const string QuestionQuestionToken = "QuestionQuestionToken";
            public const string QuestionToken = "QuestionToken";
            public const string ReadOnlyKeyword = "ReadOnlyKeyword";
            public const string RealLiteralToken = "RealLiteralToken";
            public const string RefKeyword = "RefKeyword";
            public const string RemoveAccessorDeclaration = "RemoveAccessorDeclaration";
            public const string RemoveKeyword = "RemoveKeyword";
            public const string ReturnKeyword = "ReturnKeyword";
            public const string ReturnStatement = "ReturnStatement";
            public const string RightShiftAssignExpression = "RightShiftAssignExpression";
            public const string RightShiftExpression = "RightShiftExpression";
            /// <summary>
            /// SByteKeyword keeps both capital letters in its value, so an ordinal comparison with
            /// "SbyteKeyword" fails. It sorts before SealedKeyword because "sb" precedes "se".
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
            /// SingleLineComment ends in none of the common suffixes, so a suffix-based grouping
            /// would leave it out, as with Block.
            /// </summary>
            public const string SingleLineComment = "SingleLineComment";
            public const string SizeOfExpression = "SizeOfExpression";
            public const string SizeOfKeyword = "SizeOfKeyword";
            public const string SlashEqualsToken = "SlashEqualsToken";
            public const string SlashToken = "SlashToken";
            public const string SpecificCatchClause = "SpecificCatchClause";
            public const string StackAllocArrayCreationExpression = "StackAllocArrayCreationExpression";
            public const string StackAllocKeyword = "StackAllocKeyword";
            public const string StaticKeyword = "StaticKeyword";
            public const string StringKeyword = "StringKeyword";
            /// <summary>
            /// StartsWith("StringLiteral") matches exactly the five entries StringLiteralContent,
            /// StringLiteralEnd, StringLiteralExpression, StringLiteralStart and
            /// StringLiteralToken. Contains("StringLiteral") would also match the
            /// VerbatimStringLiteral entries further down.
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
            public const string TypeArgumentList = "TypeArgumentList";
            public const string TypeKeyword = "TypeKeyword";
            public const string TypeOfExpression = "TypeOfExpression";
            public const string TypeOfKeyword = "TypeOfKeyword";
            public const string TypeParameter = "TypeParameter";
            public const string TypeParameterConstraintClause = "TypeParameterConstraintClause";
            public const string TypeParameterList = "TypeParameterList";
            /// <summary>
            /// UIntKeyword, ULongKeyword and UnboundGenericName sort by their second letter
            /// ignoring case: i, l, n. For the same reason, UShortKeyword is placed after
            /// UnsafeStatement.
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
            public const string UsingDirective = "UsingDirective";
            public const string UsingKeyword = "UsingKeyword";
            public const string UsingStatement = "UsingStatement";
            public const string VariableDeclarator = "VariableDeclarator";
            public const string VariantTypeParameter = "VariantTypeParameter";
            public const string VariantTypeParameterList = "VariantTypeParameterList";
            public const string VarKeyword = "VarKeyword";
            /// <summary>
            /// The VerbatimStringLiteral values each contain "StringLiteral" in full. Code that
            /// finds entries by substring rather than by exact equality would group them with the
            /// plain StringLiteral entries.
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
            public const string WhitespaceToken = "WhitespaceToken";
            /// <summary>
            /// XmlTagEndToken, XmlTagStartToken and XmlTextLiteralToken are ordered by comparing
            /// "xmltage", "xmltags" and "xmlte" ignoring case.
            /// </summary>
            public const string XmlTagEndToken = "XmlTagEndToken";
            public const string XmlTagStartToken = "XmlTagStartToken";
            public const string XmlTextLiteralToken = "XmlTextLiteralToken";
            /// <summary>
            /// Removing or renaming a public constant breaks compilation of any code that names it.
            /// Changing only its quoted value compiles silently, and code already built against the
            /// old value keeps the old text until it is recompiled.
            /// </summary>
            public const string YieldBreakStatement = "YieldBreakStatement";
            public const string YieldKeyword = "YieldKeyword";
            /// <summary>
            /// YieldReturnStatement is the final entry under the sort rule. A new entry whose name
            /// sorts after it, ignoring case, goes below this line.
            /// </summary>
            public const string YieldReturnStatement = "YieldReturnStatement";
            #endregion Symbol name constants
        }
    }    
}
