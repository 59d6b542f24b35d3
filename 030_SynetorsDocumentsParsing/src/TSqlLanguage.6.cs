#pragma warning disable 1591
using System.CodeDom.Compiler;

namespace Synetors.Documents.Parsing {
#line 91 "TSql-LanguageDefinition.xml"
public sealed partial class TSqlLanguage : LanguageBase
{

#line default
#line hidden
#line 36 "TSql-LanguageDefinition.xml"
/// <summary>
/// Being static, the class cannot be instantiated and holds only the constants below. Because it is
/// nested, outside code reaches an entry as TSqlLanguage.SymbolNames followed by the member name.
/// The #line directive above it maps the class header to its own line of
/// TSql-LanguageDefinition.xml, separate from the line used for the enclosing TSqlLanguage
/// declaration. After the opening brace, #line default followed by #line hidden restores normal
/// numbering and keeps the debugger from stepping through lines that no later directive maps.
/// </summary>
public static class SymbolNames
{
#line default
#line hidden
#line 38 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// Each entry follows the pattern set here: the string value is exactly the identifier, so
        /// nameof(SymbolNames.AbsentKeyword) and SymbolNames.AbsentKeyword both yield
        /// "AbsentKeyword". Keep that match when an entry is renamed. Changing only the identifier
        /// or only the literal leaves the two disagreeing, and code that builds or compares symbol
        /// names from text would then miss the entry.
        /// </summary>
        public const string AbsentKeyword = "AbsentKeyword";
#line default
#line hidden
#line 39 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// Entries are sorted by a case-insensitive comparison of their names, so "Absent" comes
        /// before "Acp" because b precedes c. A new constant should go where that comparison places
        /// it, so a reader scanning for a name can find it, or see that it is not there, by
        /// position alone.
        /// </summary>
        public const string AcpKeyword = "AcpKeyword";
#line default
#line hidden
#line 40 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// A class cannot declare two members with the same identifier, and each value here equals
        /// its identifier, so no two constants share a value. That lets them serve as distinct case
        /// labels in one switch statement without a duplicate-label error. Adding an entry whose
        /// literal copies another's would end that guarantee.
        /// </summary>
        public const string AddExpression = "AddExpression";
#line default
#line hidden
#line 41 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// Names that share a stem stay separate symbols. AddExpression and AddKeyword hold
        /// different strings, so an equality test against one is false for the other, and code that
        /// wants to accept both must test both.
        /// </summary>
        public const string AddKeyword = "AddKeyword";
#line default
#line hidden
#line 42 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// These values are public const rather than static readonly, so they are copied into
        /// calling assemblies when those assemblies are compiled. A change to a literal here
        /// therefore takes effect elsewhere only after the callers are rebuilt; an assembly built
        /// earlier keeps comparing against the old text.
        /// </summary>
        public const string AdhocDataSource = "AdhocDataSource";
#line default
#line hidden
#line 43 "TSql-LanguageDefinition.xml"
        public const string AdhocTableSource = "AdhocTableSource";
#line default
#line hidden
#line 44 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// String equality through == is ordinal and case-sensitive. SymbolNames.AllExpression
        /// equals "AllExpression" but not "allexpression", so any text compared against these
        /// constants must use the same letter case as the literals, even though the list itself is
        /// sorted without regard to case.
        /// </summary>
        public const string AllExpression = "AllExpression";
#line default
#line hidden
#line 45 "TSql-LanguageDefinition.xml"
        public const string AllKeyword = "AllKeyword";
#line default
#line hidden
#line 46 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// AllKeyword sorts before AllowPageLocksKeyword because, after the shared "All", k
        /// precedes o. A shared prefix alone does not decide the order; the first differing letter
        /// does, and that is the letter to compare when placing a new entry.
        /// </summary>
        public const string AllowPageLocksKeyword = "AllowPageLocksKeyword";
#line default
#line hidden
#line 47 "TSql-LanguageDefinition.xml"
        public const string AllowRowLocksKeyword = "AllowRowLocksKeyword";
#line default
#line hidden
#line 48 "TSql-LanguageDefinition.xml"
        public const string AlterKeyword = "AlterKeyword";
#line default
#line hidden
#line 49 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// AmpersandEqualsToken precedes AmpersandToken because, after "Ampersand", e comes before
        /// t. The same rule places AsteriskEqualsToken, BarEqualsToken, CaretEqualsToken,
        /// MinusEqualsToken, PercentEqualsToken, PlusEqualsToken and SlashEqualsToken ahead of
        /// their single-operator partners further down.
        /// </summary>
        public const string AmpersandEqualsToken = "AmpersandEqualsToken";
#line default
#line hidden
#line 50 "TSql-LanguageDefinition.xml"
        public const string AmpersandToken = "AmpersandToken";
#line default
#line hidden
#line 51 "TSql-LanguageDefinition.xml"
        public const string AndExpression = "AndExpression";
#line default
#line hidden
#line 52 "TSql-LanguageDefinition.xml"
        public const string AndKeyword = "AndKeyword";
#line default
#line hidden
#line 53 "TSql-LanguageDefinition.xml"
        public const string AnyExpression = "AnyExpression";
#line default
#line hidden
#line 54 "TSql-LanguageDefinition.xml"
        public const string AnyKeyword = "AnyKeyword";
#line default
#line hidden
#line 55 "TSql-LanguageDefinition.xml"
        public const string ApplyKeyword = "ApplyKeyword";
#line default
#line hidden
#line 56 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// Argument carries no suffix, unlike most of its neighbours. Nothing in this class treats
        /// suffixes specially, since each entry is only a name and its equal string, so a suffix is
        /// a naming habit and not something the code checks.
        /// </summary>
        public const string Argument = "Argument";
#line default
#line hidden
#line 57 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// The case-insensitive order shows here. AscKeyword sits before AsKeyword because c
        /// precedes k, whereas an ordinal comparison would reverse them, since uppercase K has code
        /// 0x4B and lowercase c has 0x63. Re-sorting the list with a plain ordinal sort would move
        /// pairs like this one.
        /// </summary>
        public const string AscKeyword = "AscKeyword";
#line default
#line hidden
#line 58 "TSql-LanguageDefinition.xml"
        public const string AsKeyword = "AsKeyword";
#line default
#line hidden
#line 59 "TSql-LanguageDefinition.xml"
        public const string AssignmentSetClause = "AssignmentSetClause";
#line default
#line hidden
#line 60 "TSql-LanguageDefinition.xml"
        public const string AsteriskEqualsToken = "AsteriskEqualsToken";
#line default
#line hidden
#line 61 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// AsteriskToken follows AsteriskEqualsToken because e precedes t after "Asterisk".
        /// AuthorizationKeyword comes next because "Ast" precedes "Aut" at s versus u.
        /// </summary>
        public const string AsteriskToken = "AsteriskToken";
#line default
#line hidden
#line 62 "TSql-LanguageDefinition.xml"
        public const string AuthorizationKeyword = "AuthorizationKeyword";
#line default
#line hidden
#line 63 "TSql-LanguageDefinition.xml"
        public const string AutoKeyword = "AutoKeyword";
#line default
#line hidden
#line 64 "TSql-LanguageDefinition.xml"
        public const string AvgKeyword = "AvgKeyword";
#line default
#line hidden
#line 65 "TSql-LanguageDefinition.xml"
        public const string BackupKeyword = "BackupKeyword";
#line default
#line hidden
#line 66 "TSql-LanguageDefinition.xml"
        public const string BarEqualsToken = "BarEqualsToken";
#line default
#line hidden
#line 67 "TSql-LanguageDefinition.xml"
        public const string BarToken = "BarToken";
#line default
#line hidden
#line 68 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// Digits may appear inside an identifier but not first, so Base64Keyword is a valid name
        /// and its literal keeps the digits. It sorts after BarToken and before
        /// BeginEndBlockStatement: "Bar" against "Bas" differs at r versus s, and "Bas" against
        /// "Beg" at a versus e.
        /// </summary>
        public const string Base64Keyword = "Base64Keyword";
#line default
#line hidden
#line 69 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// BeginEndBlockStatement and BeginKeyword are separate entries, and matching one never
        /// matches the other. The longer name comes first because e precedes k after "Begin".
        /// </summary>
        public const string BeginEndBlockStatement = "BeginEndBlockStatement";
#line default
#line hidden
#line 70 "TSql-LanguageDefinition.xml"
        public const string BeginKeyword = "BeginKeyword";
#line default
#line hidden
#line 71 "TSql-LanguageDefinition.xml"
        public const string BetweenExpression = "BetweenExpression";
#line default
#line hidden
#line 72 "TSql-LanguageDefinition.xml"
        public const string BetweenKeyword = "BetweenKeyword";
#line default
#line hidden
#line 73 "TSql-LanguageDefinition.xml"
        public const string BigintKeyword = "BigintKeyword";
#line default
#line hidden
#line 74 "TSql-LanguageDefinition.xml"
        public const string BinaryKeyword = "BinaryKeyword";
#line default
#line hidden
#line 75 "TSql-LanguageDefinition.xml"
        public const string BitKeyword = "BitKeyword";
#line default
#line hidden
#line 76 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// The four bitwise expression names differ only after "Bitwise", and And, Not, Or and Xor
        /// already run in alphabetical order, so they need no special placement.
        /// BitwiseNotExpression stays a distinct value from NotExpression further down.
        /// </summary>
        public const string BitwiseAndExpression = "BitwiseAndExpression";
#line default
#line hidden
#line 77 "TSql-LanguageDefinition.xml"
        public const string BitwiseNotExpression = "BitwiseNotExpression";
#line default
#line hidden
#line 78 "TSql-LanguageDefinition.xml"
        public const string BitwiseOrExpression = "BitwiseOrExpression";
#line default
#line hidden
#line 79 "TSql-LanguageDefinition.xml"
        public const string BitwiseXorExpression = "BitwiseXorExpression";
#line default
#line hidden
#line 80 "TSql-LanguageDefinition.xml"
        public const string BreakKeyword = "BreakKeyword";
#line default
#line hidden
#line 81 "TSql-LanguageDefinition.xml"
        public const string BrowseForClause = "BrowseForClause";
#line default
#line hidden
#line 82 "TSql-LanguageDefinition.xml"
        public const string BrowseKeyword = "BrowseKeyword";
#line default
#line hidden
#line 83 "TSql-LanguageDefinition.xml"
        public const string BulkKeyword = "BulkKeyword";
#line default
#line hidden
#line 84 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// BulkOpenRowset is distinct from OpenRowSetKeyword and from the OpenRowset-prefixed
        /// entries later on. Each holds its own literal, so text matching one of these never
        /// matches another.
        /// </summary>
        public const string BulkOpenRowset = "BulkOpenRowset";
#line default
#line hidden
#line 85 "TSql-LanguageDefinition.xml"
        public const string ByKeyword = "ByKeyword";
#line default
#line hidden
#line 86 "TSql-LanguageDefinition.xml"
        public const string CallerKeyword = "CallerKeyword";
#line default
#line hidden
#line 87 "TSql-LanguageDefinition.xml"
        public const string CaretEqualsToken = "CaretEqualsToken";
#line default
#line hidden
#line 88 "TSql-LanguageDefinition.xml"
        public const string CaretToken = "CaretToken";
#line default
#line hidden
#line 89 "TSql-LanguageDefinition.xml"
        public const string CascadeKeyword = "CascadeKeyword";
#line default
#line hidden
#line 90 "TSql-LanguageDefinition.xml"
        public const string CaseKeyword = "CaseKeyword";
#line default
#line hidden
#line 91 "TSql-LanguageDefinition.xml"
        public const string CastKeyword = "CastKeyword";
#line default
#line hidden
#line 92 "TSql-LanguageDefinition.xml"
        public const string CharKeyword = "CharKeyword";
#line default
#line hidden
#line 93 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// CheckConstraint, CheckKeyword and CheckpointKeyword run in that order because the
        /// letters after "Check" are c, k and p. With prefixes this close, a misplaced insertion is
        /// easy to miss.
        /// </summary>
        public const string CheckConstraint = "CheckConstraint";
#line default
#line hidden
#line 94 "TSql-LanguageDefinition.xml"
        public const string CheckKeyword = "CheckKeyword";
#line default
#line hidden
#line 95 "TSql-LanguageDefinition.xml"
        public const string CheckpointKeyword = "CheckpointKeyword";
#line default
#line hidden
#line 96 "TSql-LanguageDefinition.xml"
        public const string CloseKeyword = "CloseKeyword";
#line default
#line hidden
#line 97 "TSql-LanguageDefinition.xml"
        public const string CloseParenToken = "CloseParenToken";
#line default
#line hidden
#line 98 "TSql-LanguageDefinition.xml"
        public const string ClusteredKeyword = "ClusteredKeyword";
#line default
#line hidden
#line 99 "TSql-LanguageDefinition.xml"
        public const string CoalesceKeyword = "CoalesceKeyword";
#line default
#line hidden
#line 100 "TSql-LanguageDefinition.xml"
        public const string CodePageKeyword = "CodePageKeyword";
#line default
#line hidden
#line 101 "TSql-LanguageDefinition.xml"
        public const string CollateKeyword = "CollateKeyword";
#line default
#line hidden
#line 102 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ColonColonToken follows CollateKeyword because the fourth letters are l and o. It
        /// precedes ColumnAlias because n comes before u when "Colon" is compared with "Colum".
        /// </summary>
        public const string ColonColonToken = "ColonColonToken";
#line default
#line hidden
#line 103 "TSql-LanguageDefinition.xml"
        public const string ColumnAlias = "ColumnAlias";
#line default
#line hidden
#line 104 "TSql-LanguageDefinition.xml"
        public const string ColumnAliasList = "ColumnAliasList";
#line default
#line hidden
#line 105 "TSql-LanguageDefinition.xml"
        public const string ColumnConstraints = "ColumnConstraints";
#line default
#line hidden
#line 106 "TSql-LanguageDefinition.xml"
        public const string ColumnDefinition = "ColumnDefinition";
#line default
#line hidden
#line 107 "TSql-LanguageDefinition.xml"
        public const string ColumnKeyword = "ColumnKeyword";
#line default
#line hidden
#line 108 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// CommaToken follows ColumnKeyword, since "Col" precedes "Com". It comes before
        /// CommitKeyword because a precedes i after "Comm".
        /// </summary>
        public const string CommaToken = "CommaToken";
#line default
#line hidden
#line 109 "TSql-LanguageDefinition.xml"
        public const string CommitKeyword = "CommitKeyword";
#line default
#line hidden
#line 110 "TSql-LanguageDefinition.xml"
        public const string CommonTableExpression = "CommonTableExpression";
#line default
#line hidden
#line 111 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// A long name such as CompositeGroupingSpecification costs nothing at run time beyond the
        /// string itself. As constants, these entries can appear in switch case labels and
        /// attribute arguments, which static readonly fields could not.
        /// </summary>
        public const string CompositeGroupingSpecification = "CompositeGroupingSpecification";
#line default
#line hidden
#line 112 "TSql-LanguageDefinition.xml"
        public const string CompressionPartitionRange = "CompressionPartitionRange";
#line default
#line hidden
#line 113 "TSql-LanguageDefinition.xml"
        public const string CompressionPartitionsClause = "CompressionPartitionsClause";
#line default
#line hidden
#line 114 "TSql-LanguageDefinition.xml"
        public const string ComputeKeyword = "ComputeKeyword";
#line default
#line hidden
#line 115 "TSql-LanguageDefinition.xml"
        public const string ConcatKeyword = "ConcatKeyword";
#line default
#line hidden
#line 116 "TSql-LanguageDefinition.xml"
        public const string ConstraintKeyword = "ConstraintKeyword";
#line default
#line hidden
#line 117 "TSql-LanguageDefinition.xml"
        public const string ContainsKeyword = "ContainsKeyword";
#line default
#line hidden
#line 118 "TSql-LanguageDefinition.xml"
        public const string ContainsTableKeyword = "ContainsTableKeyword";
#line default
#line hidden
#line 119 "TSql-LanguageDefinition.xml"
        public const string ContentKeyword = "ContentKeyword";
#line default
#line hidden
#line 120 "TSql-LanguageDefinition.xml"
        public const string ContinueKeyword = "ContinueKeyword";
#line default
#line hidden
#line 121 "TSql-LanguageDefinition.xml"
        public const string ConvertKeyword = "ConvertKeyword";
#line default
#line hidden
#line 122 "TSql-LanguageDefinition.xml"
        public const string CountKeyword = "CountKeyword";
#line default
#line hidden
#line 123 "TSql-LanguageDefinition.xml"
        public const string CreateKeyword = "CreateKeyword";
#line default
#line hidden
#line 124 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// CreateKeyword comes before CreateProcedureStatement because k precedes p after "Create".
        /// Whether a keyword name leads its statement or expression partner depends only on that
        /// next letter: DeleteKeyword precedes DeleteStatement, while ElseClause precedes
        /// ElseKeyword.
        /// </summary>
        public const string CreateProcedureStatement = "CreateProcedureStatement";
#line default
#line hidden
#line 125 "TSql-LanguageDefinition.xml"
        public const string CrossKeyword = "CrossKeyword";
#line default
#line hidden
#line 126 "TSql-LanguageDefinition.xml"
        public const string CubeGroupingSpecification = "CubeGroupingSpecification";
#line default
#line hidden
#line 127 "TSql-LanguageDefinition.xml"
        public const string CubeKeyword = "CubeKeyword";
#line default
#line hidden
#line 128 "TSql-LanguageDefinition.xml"
        public const string CurrencyLiteralToken = "CurrencyLiteralToken";
#line default
#line hidden
#line 129 "TSql-LanguageDefinition.xml"
        public const string CurrentDateKeyword = "CurrentDateKeyword";
#line default
#line hidden
#line 130 "TSql-LanguageDefinition.xml"
        public const string CurrentKeyword = "CurrentKeyword";
#line default
#line hidden
#line 131 "TSql-LanguageDefinition.xml"
        public const string CurrentTimeKeyword = "CurrentTimeKeyword";
#line default
#line hidden
#line 132 "TSql-LanguageDefinition.xml"
        public const string CurrentTimestampKeyword = "CurrentTimestampKeyword";
#line default
#line hidden
#line 133 "TSql-LanguageDefinition.xml"
        public const string CurrentUserKeyword = "CurrentUserKeyword";
#line default
#line hidden
#line 134 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// CursorId sorts ahead of CursorKeyword because i precedes k. Its literal keeps the
        /// lowercase d, and since == is case-sensitive, "CursorID" would not equal it.
        /// </summary>
        public const string CursorId = "CursorId";
#line default
#line hidden
#line 135 "TSql-LanguageDefinition.xml"
        public const string CursorKeyword = "CursorKeyword";
#line default
#line hidden
#line 136 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// DatabaseKeyword before DataCompressionKeyword is another case-insensitive result, since
        /// b precedes c when case is ignored. An ordinal sort would put uppercase C (0x43) ahead of
        /// lowercase b (0x62) and swap them.
        /// </summary>
        public const string DatabaseKeyword = "DatabaseKeyword";
#line default
#line hidden
#line 137 "TSql-LanguageDefinition.xml"
        public const string DataCompressionKeyword = "DataCompressionKeyword";
#line default
#line hidden
#line 138 "TSql-LanguageDefinition.xml"
        public const string DataCompressionOption = "DataCompressionOption";
#line default
#line hidden
#line 139 "TSql-LanguageDefinition.xml"
        public const string DataModificationTopRowFilter = "DataModificationTopRowFilter";
#line default
#line hidden
#line 140 "TSql-LanguageDefinition.xml"
        public const string DataModificationWhereClause = "DataModificationWhereClause";
#line default
#line hidden
#line 141 "TSql-LanguageDefinition.xml"
        public const string DateKeyword = "DateKeyword";
#line default
#line hidden
#line 142 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// Datetime2Keyword precedes DatetimeKeyword because the digit 2 (0x32) sorts before the
        /// letter k. The three datetime names then run 2, Keyword, Offset, and each literal matches
        /// only its own exact spelling.
        /// </summary>
        public const string Datetime2Keyword = "Datetime2Keyword";
#line default
#line hidden
#line 143 "TSql-LanguageDefinition.xml"
        public const string DatetimeKeyword = "DatetimeKeyword";
#line default
#line hidden
#line 144 "TSql-LanguageDefinition.xml"
        public const string DatetimeOffsetKeyword = "DatetimeOffsetKeyword";
#line default
#line hidden
#line 145 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// DbccKeyword follows DatetimeOffsetKeyword and precedes DeallocateKeyword, because in the
        /// second position b sorts after a and before e.
        /// </summary>
        public const string DbccKeyword = "DbccKeyword";
#line default
#line hidden
#line 146 "TSql-LanguageDefinition.xml"
        public const string DeallocateKeyword = "DeallocateKeyword";
#line default
#line hidden
#line 147 "TSql-LanguageDefinition.xml"
        public const string DecimalKeyword = "DecimalKeyword";
#line default
#line hidden
#line 148 "TSql-LanguageDefinition.xml"
        public const string DeclareKeyword = "DeclareKeyword";
#line default
#line hidden
#line 149 "TSql-LanguageDefinition.xml"
        public const string DeclareTableBody = "DeclareTableBody";
#line default
#line hidden
#line 150 "TSql-LanguageDefinition.xml"
        public const string DeclareTableStatement = "DeclareTableStatement";
#line default
#line hidden
#line 151 "TSql-LanguageDefinition.xml"
        public const string DeclareVariableElement = "DeclareVariableElement";
#line default
#line hidden
#line 152 "TSql-LanguageDefinition.xml"
        public const string DeclareVariableStatement = "DeclareVariableStatement";
#line default
#line hidden
#line 153 "TSql-LanguageDefinition.xml"
        public const string DefaultKeyword = "DefaultKeyword";
#line default
#line hidden
#line 154 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// DeletedKeyword comes before DeleteKeyword because d precedes k after "Delete", and
        /// DeleteStatement follows DeleteKeyword because k precedes s. An ordinal sort would put
        /// DeleteKeyword first, since uppercase K sorts before lowercase d.
        /// </summary>
        public const string DeletedKeyword = "DeletedKeyword";
#line default
#line hidden
#line 155 "TSql-LanguageDefinition.xml"
        public const string DeleteKeyword = "DeleteKeyword";
#line default
#line hidden
#line 156 "TSql-LanguageDefinition.xml"
        public const string DeleteStatement = "DeleteStatement";
#line default
#line hidden
#line 157 "TSql-LanguageDefinition.xml"
        public const string DenyKeyword = "DenyKeyword";
#line default
#line hidden
#line 158 "TSql-LanguageDefinition.xml"
        public const string DescKeyword = "DescKeyword";
#line default
#line hidden
#line 159 "TSql-LanguageDefinition.xml"
        public const string DiskKeyword = "DiskKeyword";
#line default
#line hidden
#line 160 "TSql-LanguageDefinition.xml"
        public const string DistinctKeyword = "DistinctKeyword";
#line default
#line hidden
#line 161 "TSql-LanguageDefinition.xml"
        public const string DistributedKeyword = "DistributedKeyword";
#line default
#line hidden
#line 162 "TSql-LanguageDefinition.xml"
        public const string DivideExpression = "DivideExpression";
#line default
#line hidden
#line 163 "TSql-LanguageDefinition.xml"
        public const string DocumentKeyword = "DocumentKeyword";
#line default
#line hidden
#line 164 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// DollarSignIdentityKeyword and DollarSignRowGuidKeyword are separate from IdentityKeyword
        /// and RowGuidColKeyword later on. Equality with one never implies equality with another,
        /// so code that accepts several of them must name each one.
        /// </summary>
        public const string DollarSignIdentityKeyword = "DollarSignIdentityKeyword";
#line default
#line hidden
#line 165 "TSql-LanguageDefinition.xml"
        public const string DollarSignRowGuidKeyword = "DollarSignRowGuidKeyword";
#line default
#line hidden
#line 166 "TSql-LanguageDefinition.xml"
        public const string DotToken = "DotToken";
#line default
#line hidden
#line 167 "TSql-LanguageDefinition.xml"
        public const string DoubleKeyword = "DoubleKeyword";
#line default
#line hidden
#line 168 "TSql-LanguageDefinition.xml"
        public const string DropDefaultStatement = "DropDefaultStatement";
#line default
#line hidden
#line 169 "TSql-LanguageDefinition.xml"
        public const string DropExistingKeyword = "DropExistingKeyword";
#line default
#line hidden
#line 170 "TSql-LanguageDefinition.xml"
        public const string DropKeyword = "DropKeyword";
#line default
#line hidden
#line 171 "TSql-LanguageDefinition.xml"
        public const string DropProcedureStatement = "DropProcedureStatement";
#line default
#line hidden
#line 172 "TSql-LanguageDefinition.xml"
        public const string DropTableStatement = "DropTableStatement";
#line default
#line hidden
#line 173 "TSql-LanguageDefinition.xml"
        public const string DumpKeyword = "DumpKeyword";
#line default
#line hidden
#line 174 "TSql-LanguageDefinition.xml"
        public const string DynamicKeyword = "DynamicKeyword";
#line default
#line hidden
#line 175 "TSql-LanguageDefinition.xml"
        public const string ElementsKeyword = "ElementsKeyword";
#line default
#line hidden
#line 176 "TSql-LanguageDefinition.xml"
        public const string ElseClause = "ElseClause";
#line default
#line hidden
#line 177 "TSql-LanguageDefinition.xml"
        public const string ElseKeyword = "ElseKeyword";
#line default
#line hidden
#line 178 "TSql-LanguageDefinition.xml"
        public const string EncryptionKeyword = "EncryptionKeyword";
#line default
#line hidden
#line 179 "TSql-LanguageDefinition.xml"
        public const string EndKeyword = "EndKeyword";
#line default
#line hidden
#line 180 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// EndOfStreamToken sits after EndKeyword because k precedes o. Like every entry it is
        /// plain text, and nothing in this class marks it as special beyond its name.
        /// </summary>
        public const string EndOfStreamToken = "EndOfStreamToken";
#line default
#line hidden
#line 181 "TSql-LanguageDefinition.xml"
        public const string EqualsExpression = "EqualsExpression";
#line default
#line hidden
#line 182 "TSql-LanguageDefinition.xml"
        public const string EqualsToken = "EqualsToken";
#line default
#line hidden
#line 183 "TSql-LanguageDefinition.xml"
        public const string ErrlvlKeyword = "ErrlvlKeyword";
#line default
#line hidden
#line 184 "TSql-LanguageDefinition.xml"
        public const string ErrorFileKeyword = "ErrorFileKeyword";
#line default
#line hidden
#line 185 "TSql-LanguageDefinition.xml"
        public const string EscapeKeyword = "EscapeKeyword";
#line default
#line hidden
#line 186 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ExceptKeyword and ExceptQueryExpression share a stem but hold different literals. Their
        /// order comes from k preceding q after "Except".
        /// </summary>
        public const string ExceptKeyword = "ExceptKeyword";
#line default
#line hidden
#line 187 "TSql-LanguageDefinition.xml"
        public const string ExceptQueryExpression = "ExceptQueryExpression";
#line default
#line hidden
#line 188 "TSql-LanguageDefinition.xml"
        public const string ExclamationEqualsToken = "ExclamationEqualsToken";
#line default
#line hidden
#line 189 "TSql-LanguageDefinition.xml"
        public const string ExclamationGreaterThanToken = "ExclamationGreaterThanToken";
#line default
#line hidden
#line 190 "TSql-LanguageDefinition.xml"
        public const string ExclamationLessThanToken = "ExclamationLessThanToken";
#line default
#line hidden
#line 191 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ExecKeyword and ExecuteKeyword are separate constants with different values, so text
        /// equal to one never equals the other. ExecuteAsClause falls between them: after "Exec", k
        /// precedes u, and within "Execute", A precedes K.
        /// </summary>
        public const string ExecKeyword = "ExecKeyword";
#line default
#line hidden
#line 192 "TSql-LanguageDefinition.xml"
        public const string ExecuteAsClause = "ExecuteAsClause";
#line default
#line hidden
#line 193 "TSql-LanguageDefinition.xml"
        public const string ExecuteKeyword = "ExecuteKeyword";
#line default
#line hidden
#line 194 "TSql-LanguageDefinition.xml"
        public const string ExistsExpression = "ExistsExpression";
#line default
#line hidden
#line 195 "TSql-LanguageDefinition.xml"
        public const string ExistsKeyword = "ExistsKeyword";
#line default
#line hidden
#line 196 "TSql-LanguageDefinition.xml"
        public const string ExitKeyword = "ExitKeyword";
#line default
#line hidden
#line 197 "TSql-LanguageDefinition.xml"
        public const string ExpandKeyword = "ExpandKeyword";
#line default
#line hidden
#line 198 "TSql-LanguageDefinition.xml"
        public const string ExplicitKeyword = "ExplicitKeyword";
#line default
#line hidden
#line 199 "TSql-LanguageDefinition.xml"
        public const string ExpressionCallTarget = "ExpressionCallTarget";
#line default
#line hidden
#line 200 "TSql-LanguageDefinition.xml"
        public const string ExpressionGroupingSpecification = "ExpressionGroupingSpecification";
#line default
#line hidden
#line 201 "TSql-LanguageDefinition.xml"
        public const string ExpressionName = "ExpressionName";
#line default
#line hidden
#line 202 "TSql-LanguageDefinition.xml"
        public const string ExpressionWithSortOrder = "ExpressionWithSortOrder";
#line default
#line hidden
#line 203 "TSql-LanguageDefinition.xml"
        public const string ExternalKeyword = "ExternalKeyword";
#line default
#line hidden
#line 204 "TSql-LanguageDefinition.xml"
        public const string FalseKeyword = "FalseKeyword";
#line default
#line hidden
#line 205 "TSql-LanguageDefinition.xml"
        public const string FastFirstRowKeyword = "FastFirstRowKeyword";
#line default
#line hidden
#line 206 "TSql-LanguageDefinition.xml"
        public const string FastForwardKeyword = "FastForwardKeyword";
#line default
#line hidden
#line 207 "TSql-LanguageDefinition.xml"
        public const string FastKeyword = "FastKeyword";
#line default
#line hidden
#line 208 "TSql-LanguageDefinition.xml"
        public const string FetchKeyword = "FetchKeyword";
#line default
#line hidden
#line 209 "TSql-LanguageDefinition.xml"
        public const string FileKeyword = "FileKeyword";
#line default
#line hidden
#line 210 "TSql-LanguageDefinition.xml"
        public const string FillFactorKeyword = "FillFactorKeyword";
#line default
#line hidden
#line 211 "TSql-LanguageDefinition.xml"
        public const string FirstRowKeyword = "FirstRowKeyword";
#line default
#line hidden
#line 212 "TSql-LanguageDefinition.xml"
        public const string FloatKeyword = "FloatKeyword";
#line default
#line hidden
#line 213 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ForcedKeyword precedes ForceKeyword because d comes before k after "Force", and
        /// ForceSeekKeyword follows with s. ForeignKeyword and ForKeyword close the run, since
        /// "Fore" against "ForK" differs at e versus k.
        /// </summary>
        public const string ForcedKeyword = "ForcedKeyword";
#line default
#line hidden
#line 214 "TSql-LanguageDefinition.xml"
        public const string ForceKeyword = "ForceKeyword";
#line default
#line hidden
#line 215 "TSql-LanguageDefinition.xml"
        public const string ForceSeekKeyword = "ForceSeekKeyword";
#line default
#line hidden
#line 216 "TSql-LanguageDefinition.xml"
        public const string ForeignKeyword = "ForeignKeyword";
#line default
#line hidden
#line 217 "TSql-LanguageDefinition.xml"
        public const string ForKeyword = "ForKeyword";
#line default
#line hidden
#line 218 "TSql-LanguageDefinition.xml"
        public const string FormatFileKeyword = "FormatFileKeyword";
#line default
#line hidden
#line 219 "TSql-LanguageDefinition.xml"
        public const string FormsOfKeyword = "FormsOfKeyword";
#line default
#line hidden
#line 220 "TSql-LanguageDefinition.xml"
        public const string ForwardOnlyKeyword = "ForwardOnlyKeyword";
#line default
#line hidden
#line 221 "TSql-LanguageDefinition.xml"
        public const string FreeTextKeyword = "FreeTextKeyword";
#line default
#line hidden
#line 222 "TSql-LanguageDefinition.xml"
        public const string FreeTextTableKeyword = "FreeTextTableKeyword";
#line default
#line hidden
#line 223 "TSql-LanguageDefinition.xml"
        public const string FromKeyword = "FromKeyword";
#line default
#line hidden
#line 224 "TSql-LanguageDefinition.xml"
        public const string FullKeyword = "FullKeyword";
#line default
#line hidden
#line 225 "TSql-LanguageDefinition.xml"
        public const string FullTextColumns = "FullTextColumns";
#line default
#line hidden
#line 226 "TSql-LanguageDefinition.xml"
        public const string FullTextPredicate = "FullTextPredicate";
#line default
#line hidden
#line 227 "TSql-LanguageDefinition.xml"
        public const string FunctionCall = "FunctionCall";
#line default
#line hidden
#line 228 "TSql-LanguageDefinition.xml"
        public const string FunctionCallSetClause = "FunctionCallSetClause";
#line default
#line hidden
#line 229 "TSql-LanguageDefinition.xml"
        public const string FunctionKeyword = "FunctionKeyword";
#line default
#line hidden
#line 230 "TSql-LanguageDefinition.xml"
        public const string GetdateKeyword = "GetdateKeyword";
#line default
#line hidden
#line 231 "TSql-LanguageDefinition.xml"
        public const string GlobalKeyword = "GlobalKeyword";
#line default
#line hidden
#line 232 "TSql-LanguageDefinition.xml"
        public const string GoKeyword = "GoKeyword";
#line default
#line hidden
#line 233 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// GoKeyword and GoStatement differ at k versus s. GotoKeyword follows them because "GoS"
        /// precedes "Got" at s versus t.
        /// </summary>
        public const string GoStatement = "GoStatement";
#line default
#line hidden
#line 234 "TSql-LanguageDefinition.xml"
        public const string GotoKeyword = "GotoKeyword";
#line default
#line hidden
#line 235 "TSql-LanguageDefinition.xml"
        public const string GrantKeyword = "GrantKeyword";
#line default
#line hidden
#line 236 "TSql-LanguageDefinition.xml"
        public const string GreaterThanEqualsToken = "GreaterThanEqualsToken";
#line default
#line hidden
#line 237 "TSql-LanguageDefinition.xml"
        public const string GreaterThanExpression = "GreaterThanExpression";
#line default
#line hidden
#line 238 "TSql-LanguageDefinition.xml"
        public const string GreaterThanOrEqualExpression = "GreaterThanOrEqualExpression";
#line default
#line hidden
#line 239 "TSql-LanguageDefinition.xml"
        public const string GreaterThanToken = "GreaterThanToken";
#line default
#line hidden
#line 240 "TSql-LanguageDefinition.xml"
        public const string GroupByClause = "GroupByClause";
#line default
#line hidden
#line 241 "TSql-LanguageDefinition.xml"
        public const string GroupingKeyword = "GroupingKeyword";
#line default
#line hidden
#line 242 "TSql-LanguageDefinition.xml"
        public const string GroupingSetsGroupingSpecification = "GroupingSetsGroupingSpecification";
#line default
#line hidden
#line 243 "TSql-LanguageDefinition.xml"
        public const string GroupKeyword = "GroupKeyword";
#line default
#line hidden
#line 244 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// HashIdentifierToken comes before HashKeyword because i precedes k. Both are ordinary
        /// entries, and nothing in this class links them to IdentifierToken below.
        /// </summary>
        public const string HashIdentifierToken = "HashIdentifierToken";
#line default
#line hidden
#line 245 "TSql-LanguageDefinition.xml"
        public const string HashKeyword = "HashKeyword";
#line default
#line hidden
#line 246 "TSql-LanguageDefinition.xml"
        public const string HavingClause = "HavingClause";
#line default
#line hidden
#line 247 "TSql-LanguageDefinition.xml"
        public const string HavingKeyword = "HavingKeyword";
#line default
#line hidden
#line 248 "TSql-LanguageDefinition.xml"
        public const string HierarchyidKeyword = "HierarchyidKeyword";
#line default
#line hidden
#line 249 "TSql-LanguageDefinition.xml"
        public const string HintKeyword = "HintKeyword";
#line default
#line hidden
#line 250 "TSql-LanguageDefinition.xml"
        public const string HoldLockKeyword = "HoldLockKeyword";
#line default
#line hidden
#line 251 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// IdentifiersCallTarget before IdentifierToken again reflects case-insensitive order:
        /// after "Identifier", s precedes t. An ordinal sort would let uppercase T (0x54) win over
        /// lowercase s (0x73) and reverse them.
        /// </summary>
        public const string IdentifiersCallTarget = "IdentifiersCallTarget";
#line default
#line hidden
#line 252 "TSql-LanguageDefinition.xml"
        public const string IdentifierToken = "IdentifierToken";
#line default
#line hidden
#line 253 "TSql-LanguageDefinition.xml"
        public const string IdentityColKeyword = "IdentityColKeyword";
#line default
#line hidden
#line 254 "TSql-LanguageDefinition.xml"
        public const string IdentityInsertKeyword = "IdentityInsertKeyword";
#line default
#line hidden
#line 255 "TSql-LanguageDefinition.xml"
        public const string IdentityKeyword = "IdentityKeyword";
#line default
#line hidden
#line 256 "TSql-LanguageDefinition.xml"
        public const string IfKeyword = "IfKeyword";
#line default
#line hidden
#line 257 "TSql-LanguageDefinition.xml"
        public const string IfStatement = "IfStatement";
#line default
#line hidden
#line 258 "TSql-LanguageDefinition.xml"
        public const string IgnoreConstraintsKeyword = "IgnoreConstraintsKeyword";
#line default
#line hidden
#line 259 "TSql-LanguageDefinition.xml"
        public const string IgnoreDupKeyKeyword = "IgnoreDupKeyKeyword";
#line default
#line hidden
#line 260 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// IgnoreNonClusteredColumnStoreIndexKeyword is among the longest names here, but length
        /// has no effect on how it sorts or compares. Its place after IgnoreDupKeyKeyword comes
        /// from n following d.
        /// </summary>
        public const string IgnoreNonClusteredColumnStoreIndexKeyword = "IgnoreNonClusteredColumnStoreIndexKeyword";
#line default
#line hidden
#line 261 "TSql-LanguageDefinition.xml"
        public const string IgnoreTriggersKeyword = "IgnoreTriggersKeyword";
#line default
#line hidden
#line 262 "TSql-LanguageDefinition.xml"
        public const string ImageKeyword = "ImageKeyword";
#line default
#line hidden
#line 263 "TSql-LanguageDefinition.xml"
        public const string InColumns = "InColumns";
#line default
#line hidden
#line 264 "TSql-LanguageDefinition.xml"
        public const string IndexExpressionOption = "IndexExpressionOption";
#line default
#line hidden
#line 265 "TSql-LanguageDefinition.xml"
        public const string IndexKeyword = "IndexKeyword";
#line default
#line hidden
#line 266 "TSql-LanguageDefinition.xml"
        public const string IndexStateOption = "IndexStateOption";
#line default
#line hidden
#line 267 "TSql-LanguageDefinition.xml"
        public const string IndexTableHint = "IndexTableHint";
#line default
#line hidden
#line 268 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// InExpression follows IndexTableHint because "Ind" precedes "Ine". It sits before
        /// InflectionalKeyword, InKeyword and InnerKeyword, whose third letters f, k and n all come
        /// after e. Short stems like "In" make this area easy to misorder.
        /// </summary>
        public const string InExpression = "InExpression";
#line default
#line hidden
#line 269 "TSql-LanguageDefinition.xml"
        public const string InflectionalKeyword = "InflectionalKeyword";
#line default
#line hidden
#line 270 "TSql-LanguageDefinition.xml"
        public const string InKeyword = "InKeyword";
#line default
#line hidden
#line 271 "TSql-LanguageDefinition.xml"
        public const string InnerKeyword = "InnerKeyword";
#line default
#line hidden
#line 272 "TSql-LanguageDefinition.xml"
        public const string InsertColumnList = "InsertColumnList";
#line default
#line hidden
#line 273 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// InsertedKeyword comes before InsertKeyword for the same reason DeletedKeyword precedes
        /// DeleteKeyword: d precedes k once case is ignored.
        /// </summary>
        public const string InsertedKeyword = "InsertedKeyword";
#line default
#line hidden
#line 274 "TSql-LanguageDefinition.xml"
        public const string InsertKeyword = "InsertKeyword";
#line default
#line hidden
#line 275 "TSql-LanguageDefinition.xml"
        public const string InsertStatement = "InsertStatement";
#line default
#line hidden
#line 276 "TSql-LanguageDefinition.xml"
        public const string IntersectKeyword = "IntersectKeyword";
#line default
#line hidden
#line 277 "TSql-LanguageDefinition.xml"
        public const string IntersectQueryExpression = "IntersectQueryExpression";
#line default
#line hidden
#line 278 "TSql-LanguageDefinition.xml"
        public const string IntKeyword = "IntKeyword";
#line default
#line hidden
#line 279 "TSql-LanguageDefinition.xml"
        public const string IntoClause = "IntoClause";
#line default
#line hidden
#line 280 "TSql-LanguageDefinition.xml"
        public const string IntoKeyword = "IntoKeyword";
#line default
#line hidden
#line 281 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// IsAboutKeyword leads the group of names starting with "Is". IsKeyword,
        /// IsNotNullExpression and IsNullExpression follow, ordered by a, k and n, and the last two
        /// by o before u.
        /// </summary>
        public const string IsAboutKeyword = "IsAboutKeyword";
#line default
#line hidden
#line 282 "TSql-LanguageDefinition.xml"
        public const string IsKeyword = "IsKeyword";
#line default
#line hidden
#line 283 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// IsNotNullExpression and IsNullExpression differ by one word but are distinct values. A
        /// check for one does not accept the other, so code handling both must list both.
        /// </summary>
        public const string IsNotNullExpression = "IsNotNullExpression";
#line default
#line hidden
#line 284 "TSql-LanguageDefinition.xml"
        public const string IsNullExpression = "IsNullExpression";
#line default
#line hidden
#line 285 "TSql-LanguageDefinition.xml"
        public const string JoinKeyword = "JoinKeyword";
#line default
#line hidden
#line 286 "TSql-LanguageDefinition.xml"
        public const string JoinParenthesis = "JoinParenthesis";
#line default
#line hidden
#line 287 "TSql-LanguageDefinition.xml"
        public const string KeepDefaultsKeyword = "KeepDefaultsKeyword";
#line default
#line hidden
#line 288 "TSql-LanguageDefinition.xml"
        public const string KeepFixedKeyword = "KeepFixedKeyword";
#line default
#line hidden
#line 289 "TSql-LanguageDefinition.xml"
        public const string KeepIdentityKeyword = "KeepIdentityKeyword";
#line default
#line hidden
#line 290 "TSql-LanguageDefinition.xml"
        public const string KeepKeyword = "KeepKeyword";
#line default
#line hidden
#line 291 "TSql-LanguageDefinition.xml"
        public const string KeyKeyword = "KeyKeyword";
#line default
#line hidden
#line 292 "TSql-LanguageDefinition.xml"
        public const string KeysetKeyword = "KeysetKeyword";
#line default
#line hidden
#line 293 "TSql-LanguageDefinition.xml"
        public const string KillKeyword = "KillKeyword";
#line default
#line hidden
#line 294 "TSql-LanguageDefinition.xml"
        public const string LanguageKeyword = "LanguageKeyword";
#line default
#line hidden
#line 295 "TSql-LanguageDefinition.xml"
        public const string LastRowKeyword = "LastRowKeyword";
#line default
#line hidden
#line 296 "TSql-LanguageDefinition.xml"
        public const string LeftKeyword = "LeftKeyword";
#line default
#line hidden
#line 297 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// LessThanEqualsToken, LessThanGreaterThanToken and LessThanToken are ordered by e, g and
        /// t after "LessThan". LessThanExpression and LessThanOrEqualExpression are interleaved
        /// among them by the same rule.
        /// </summary>
        public const string LessThanEqualsToken = "LessThanEqualsToken";
#line default
#line hidden
#line 298 "TSql-LanguageDefinition.xml"
        public const string LessThanExpression = "LessThanExpression";
#line default
#line hidden
#line 299 "TSql-LanguageDefinition.xml"
        public const string LessThanGreaterThanToken = "LessThanGreaterThanToken";
#line default
#line hidden
#line 300 "TSql-LanguageDefinition.xml"
        public const string LessThanOrEqualExpression = "LessThanOrEqualExpression";
#line default
#line hidden
#line 301 "TSql-LanguageDefinition.xml"
        public const string LessThanToken = "LessThanToken";
#line default
#line hidden
#line 302 "TSql-LanguageDefinition.xml"
        public const string LikeExpression = "LikeExpression";
#line default
#line hidden
#line 303 "TSql-LanguageDefinition.xml"
        public const string LikeKeyword = "LikeKeyword";
#line default
#line hidden
#line 304 "TSql-LanguageDefinition.xml"
        public const string LineNoKeyword = "LineNoKeyword";
#line default
#line hidden
#line 305 "TSql-LanguageDefinition.xml"
        public const string LoadKeyword = "LoadKeyword";
#line default
#line hidden
#line 306 "TSql-LanguageDefinition.xml"
        public const string LoopKeyword = "LoopKeyword";
#line default
#line hidden
#line 307 "TSql-LanguageDefinition.xml"
        public const string MaxDopKeyword = "MaxDopKeyword";
#line default
#line hidden
#line 308 "TSql-LanguageDefinition.xml"
        public const string MaxErrorsKeyword = "MaxErrorsKeyword";
#line default
#line hidden
#line 309 "TSql-LanguageDefinition.xml"
        public const string MaxKeyword = "MaxKeyword";
#line default
#line hidden
#line 310 "TSql-LanguageDefinition.xml"
        public const string MaxRecursionKeyword = "MaxRecursionKeyword";
#line default
#line hidden
#line 311 "TSql-LanguageDefinition.xml"
        public const string MergeKeyword = "MergeKeyword";
#line default
#line hidden
#line 312 "TSql-LanguageDefinition.xml"
        public const string MethodSpecifier = "MethodSpecifier";
#line default
#line hidden
#line 313 "TSql-LanguageDefinition.xml"
        public const string MinKeyword = "MinKeyword";
#line default
#line hidden
#line 314 "TSql-LanguageDefinition.xml"
        public const string MinusEqualsToken = "MinusEqualsToken";
#line default
#line hidden
#line 315 "TSql-LanguageDefinition.xml"
        public const string MinusToken = "MinusToken";
#line default
#line hidden
#line 316 "TSql-LanguageDefinition.xml"
        public const string ModuloExpression = "ModuloExpression";
#line default
#line hidden
#line 317 "TSql-LanguageDefinition.xml"
        public const string MoneyKeyword = "MoneyKeyword";
#line default
#line hidden
#line 318 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// The four MultilineComment names differ only in their last word and run Asterisk,
        /// Content, End, Start in alphabetical order. Each literal is distinct, and nothing here
        /// groups them beyond the shared prefix.
        /// </summary>
        public const string MultilineCommentAsteriskContent = "MultilineCommentAsteriskContent";
#line default
#line hidden
#line 319 "TSql-LanguageDefinition.xml"
        public const string MultilineCommentContent = "MultilineCommentContent";
#line default
#line hidden
#line 320 "TSql-LanguageDefinition.xml"
        public const string MultilineCommentEnd = "MultilineCommentEnd";
#line default
#line hidden
#line 321 "TSql-LanguageDefinition.xml"
        public const string MultilineCommentStart = "MultilineCommentStart";
#line default
#line hidden
#line 322 "TSql-LanguageDefinition.xml"
        public const string MultiplyExpression = "MultiplyExpression";
#line default
#line hidden
#line 323 "TSql-LanguageDefinition.xml"
        public const string NameKeyword = "NameKeyword";
#line default
#line hidden
#line 324 "TSql-LanguageDefinition.xml"
        public const string NationalKeyword = "NationalKeyword";
#line default
#line hidden
#line 325 "TSql-LanguageDefinition.xml"
        public const string NcharKeyword = "NcharKeyword";
#line default
#line hidden
#line 326 "TSql-LanguageDefinition.xml"
        public const string NegateExpression = "NegateExpression";
#line default
#line hidden
#line 327 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// NewLineToken sits after NegateExpression (g before w) and before NoCheckKeyword (e
        /// before o). Matching it by text requires the capital L in its literal.
        /// </summary>
        public const string NewLineToken = "NewLineToken";
#line default
#line hidden
#line 328 "TSql-LanguageDefinition.xml"
        public const string NoCheckKeyword = "NoCheckKeyword";
#line default
#line hidden
#line 329 "TSql-LanguageDefinition.xml"
        public const string NoExpandKeyword = "NoExpandKeyword";
#line default
#line hidden
#line 330 "TSql-LanguageDefinition.xml"
        public const string NoLockKeyword = "NoLockKeyword";
#line default
#line hidden
#line 331 "TSql-LanguageDefinition.xml"
        public const string NonClusteredKeyword = "NonClusteredKeyword";
#line default
#line hidden
#line 332 "TSql-LanguageDefinition.xml"
        public const string NoneKeyword = "NoneKeyword";
#line default
#line hidden
#line 333 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// NotBetweenExpression and the other Not-prefixed expression names are separate from
        /// BetweenExpression, InExpression, LikeExpression and their other positive partners. No
        /// constant is derived from another, so each form exists only because it is declared.
        /// </summary>
        public const string NotBetweenExpression = "NotBetweenExpression";
#line default
#line hidden
#line 334 "TSql-LanguageDefinition.xml"
        public const string NotEqualsExpression = "NotEqualsExpression";
#line default
#line hidden
#line 335 "TSql-LanguageDefinition.xml"
        public const string NotExpression = "NotExpression";
#line default
#line hidden
#line 336 "TSql-LanguageDefinition.xml"
        public const string NotGreaterThanExpression = "NotGreaterThanExpression";
#line default
#line hidden
#line 337 "TSql-LanguageDefinition.xml"
        public const string NotInExpression = "NotInExpression";
#line default
#line hidden
#line 338 "TSql-LanguageDefinition.xml"
        public const string NotKeyword = "NotKeyword";
#line default
#line hidden
#line 339 "TSql-LanguageDefinition.xml"
        public const string NotLessThanExpression = "NotLessThanExpression";
#line default
#line hidden
#line 340 "TSql-LanguageDefinition.xml"
        public const string NotLikeExpression = "NotLikeExpression";
#line default
#line hidden
#line 341 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// NoWaitKeyword follows NotLikeExpression because "Not" against "NoW" differs at t versus
        /// w. It precedes NtextKeyword because o precedes t.
        /// </summary>
        public const string NoWaitKeyword = "NoWaitKeyword";
#line default
#line hidden
#line 342 "TSql-LanguageDefinition.xml"
        public const string NtextKeyword = "NtextKeyword";
#line default
#line hidden
#line 343 "TSql-LanguageDefinition.xml"
        public const string NullableConstraint = "NullableConstraint";
#line default
#line hidden
#line 344 "TSql-LanguageDefinition.xml"
        public const string NullIfKeyword = "NullIfKeyword";
#line default
#line hidden
#line 345 "TSql-LanguageDefinition.xml"
        public const string NullKeyword = "NullKeyword";
#line default
#line hidden
#line 346 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// The three numeric literal token names differ at Decimal, Hexadecimal and Integer, in the
        /// order d, h, i. NumericKeyword follows them because k comes after all three letters.
        /// </summary>
        public const string NumericDecimalLiteralToken = "NumericDecimalLiteralToken";
#line default
#line hidden
#line 347 "TSql-LanguageDefinition.xml"
        public const string NumericHexadecimalLiteralToken = "NumericHexadecimalLiteralToken";
#line default
#line hidden
#line 348 "TSql-LanguageDefinition.xml"
        public const string NumericIntegerLiteralToken = "NumericIntegerLiteralToken";
#line default
#line hidden
#line 349 "TSql-LanguageDefinition.xml"
        public const string NumericKeyword = "NumericKeyword";
#line default
#line hidden
#line 350 "TSql-LanguageDefinition.xml"
        public const string NvarcharKeyword = "NvarcharKeyword";
#line default
#line hidden
#line 351 "TSql-LanguageDefinition.xml"
        public const string OemKeyword = "OemKeyword";
#line default
#line hidden
#line 352 "TSql-LanguageDefinition.xml"
        public const string OffKeyword = "OffKeyword";
#line default
#line hidden
#line 353 "TSql-LanguageDefinition.xml"
        public const string OffsetsKeyword = "OffsetsKeyword";
#line default
#line hidden
#line 354 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// OfKeyword sorts after OffKeyword and OffsetsKeyword. Comparing "Off" with "OfK", the
        /// third letters are f and k, so the shorter stem lands later.
        /// </summary>
        public const string OfKeyword = "OfKeyword";
#line default
#line hidden
#line 355 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// OnKeyword precedes OnlineKeyword and OnlyKeyword because k comes before l. "Onli"
        /// against "Only" then differs at i versus y.
        /// </summary>
        public const string OnKeyword = "OnKeyword";
#line default
#line hidden
#line 356 "TSql-LanguageDefinition.xml"
        public const string OnlineKeyword = "OnlineKeyword";
#line default
#line hidden
#line 357 "TSql-LanguageDefinition.xml"
        public const string OnlyKeyword = "OnlyKeyword";
#line default
#line hidden
#line 358 "TSql-LanguageDefinition.xml"
        public const string OpenDataSourceKeyword = "OpenDataSourceKeyword";
#line default
#line hidden
#line 359 "TSql-LanguageDefinition.xml"
        public const string OpenKeyword = "OpenKeyword";
#line default
#line hidden
#line 360 "TSql-LanguageDefinition.xml"
        public const string OpenParenToken = "OpenParenToken";
#line default
#line hidden
#line 361 "TSql-LanguageDefinition.xml"
        public const string OpenQueryKeyword = "OpenQueryKeyword";
#line default
#line hidden
#line 362 "TSql-LanguageDefinition.xml"
        public const string OpenQueryTableSource = "OpenQueryTableSource";
#line default
#line hidden
#line 363 "TSql-LanguageDefinition.xml"
        public const string OpenRowsetDataModificationTarget = "OpenRowsetDataModificationTarget";
#line default
#line hidden
#line 364 "TSql-LanguageDefinition.xml"
        public const string OpenRowsetDataSource = "OpenRowsetDataSource";
#line default
#line hidden
#line 365 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// OpenRowSetKeyword keeps a capital S, while neighbouring OpenRowset names use a lowercase
        /// s. Its position among them follows case-insensitive order, with k between d and p, but
        /// == stays case-sensitive, so "OpenRowsetKeyword" with a small s does not equal this
        /// constant.
        /// </summary>
        public const string OpenRowSetKeyword = "OpenRowSetKeyword";
#line default
#line hidden
#line 366 "TSql-LanguageDefinition.xml"
        public const string OpenRowsetProvider = "OpenRowsetProvider";
#line default
#line hidden
#line 367 "TSql-LanguageDefinition.xml"
        public const string OpenRowsetQuery = "OpenRowsetQuery";
#line default
#line hidden
#line 368 "TSql-LanguageDefinition.xml"
        public const string OpenRowsetTableSource = "OpenRowsetTableSource";
#line default
#line hidden
#line 369 "TSql-LanguageDefinition.xml"
        public const string OpenXmlKeyword = "OpenXmlKeyword";
#line default
#line hidden
#line 370 "TSql-LanguageDefinition.xml"
        public const string OpenXmlTableSource = "OpenXmlTableSource";
#line default
#line hidden
#line 371 "TSql-LanguageDefinition.xml"
        public const string OptimisticKeyword = "OptimisticKeyword";
#line default
#line hidden
#line 372 "TSql-LanguageDefinition.xml"
        public const string OptimizeForOptimizerHint = "OptimizeForOptimizerHint";
#line default
#line hidden
#line 373 "TSql-LanguageDefinition.xml"
        public const string OptimizeKeyword = "OptimizeKeyword";
#line default
#line hidden
#line 374 "TSql-LanguageDefinition.xml"
        public const string OptionClause = "OptionClause";
#line default
#line hidden
#line 375 "TSql-LanguageDefinition.xml"
        public const string OptionKeyword = "OptionKeyword";
#line default
#line hidden
#line 376 "TSql-LanguageDefinition.xml"
        public const string OrderByClause = "OrderByClause";
#line default
#line hidden
#line 377 "TSql-LanguageDefinition.xml"
        public const string OrderKeyword = "OrderKeyword";
#line default
#line hidden
#line 378 "TSql-LanguageDefinition.xml"
        public const string OrExpression = "OrExpression";
#line default
#line hidden
#line 379 "TSql-LanguageDefinition.xml"
        public const string OrKeyword = "OrKeyword";
#line default
#line hidden
#line 380 "TSql-LanguageDefinition.xml"
        public const string OuterKeyword = "OuterKeyword";
#line default
#line hidden
#line 381 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// OutKeyword lands after OuterKeyword and before OutputClause, because after "Out", e
        /// precedes k and k precedes p.
        /// </summary>
        public const string OutKeyword = "OutKeyword";
#line default
#line hidden
#line 382 "TSql-LanguageDefinition.xml"
        public const string OutputClause = "OutputClause";
#line default
#line hidden
#line 383 "TSql-LanguageDefinition.xml"
        public const string OutputKeyword = "OutputKeyword";
#line default
#line hidden
#line 384 "TSql-LanguageDefinition.xml"
        public const string OverKeyword = "OverKeyword";
#line default
#line hidden
#line 385 "TSql-LanguageDefinition.xml"
        public const string OwnerKeyword = "OwnerKeyword";
#line default
#line hidden
#line 386 "TSql-LanguageDefinition.xml"
        public const string PadIndexKeyword = "PadIndexKeyword";
#line default
#line hidden
#line 387 "TSql-LanguageDefinition.xml"
        public const string PageKeyword = "PageKeyword";
#line default
#line hidden
#line 388 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// PagLockKeyword follows PageKeyword because e precedes l after "Pag". Its literal is a
        /// separate spelling from RowLockKeyword and TabLockKeyword and matches nothing but itself.
        /// </summary>
        public const string PagLockKeyword = "PagLockKeyword";
#line default
#line hidden
#line 389 "TSql-LanguageDefinition.xml"
        public const string ParameterizationKeyword = "ParameterizationKeyword";
#line default
#line hidden
#line 390 "TSql-LanguageDefinition.xml"
        public const string ParenthesisExpression = "ParenthesisExpression";
#line default
#line hidden
#line 391 "TSql-LanguageDefinition.xml"
        public const string PartitionsKeyword = "PartitionsKeyword";
#line default
#line hidden
#line 392 "TSql-LanguageDefinition.xml"
        public const string PathKeyword = "PathKeyword";
#line default
#line hidden
#line 393 "TSql-LanguageDefinition.xml"
        public const string PercentEqualsToken = "PercentEqualsToken";
#line default
#line hidden
#line 394 "TSql-LanguageDefinition.xml"
        public const string PercentKeyword = "PercentKeyword";
#line default
#line hidden
#line 395 "TSql-LanguageDefinition.xml"
        public const string PercentToken = "PercentToken";
#line default
#line hidden
#line 396 "TSql-LanguageDefinition.xml"
        public const string PivotColumn = "PivotColumn";
#line default
#line hidden
#line 397 "TSql-LanguageDefinition.xml"
        public const string PivotedTableSource = "PivotedTableSource";
#line default
#line hidden
#line 398 "TSql-LanguageDefinition.xml"
        public const string PivotKeyword = "PivotKeyword";
#line default
#line hidden
#line 399 "TSql-LanguageDefinition.xml"
        public const string PlanKeyword = "PlanKeyword";
#line default
#line hidden
#line 400 "TSql-LanguageDefinition.xml"
        public const string PlusEqualsToken = "PlusEqualsToken";
#line default
#line hidden
#line 401 "TSql-LanguageDefinition.xml"
        public const string PlusExpression = "PlusExpression";
#line default
#line hidden
#line 402 "TSql-LanguageDefinition.xml"
        public const string PlusToken = "PlusToken";
#line default
#line hidden
#line 403 "TSql-LanguageDefinition.xml"
        public const string PrecisionKeyword = "PrecisionKeyword";
#line default
#line hidden
#line 404 "TSql-LanguageDefinition.xml"
        public const string PrimaryKeyword = "PrimaryKeyword";
#line default
#line hidden
#line 405 "TSql-LanguageDefinition.xml"
        public const string PrintKeyword = "PrintKeyword";
#line default
#line hidden
#line 406 "TSql-LanguageDefinition.xml"
        public const string PrintStatement = "PrintStatement";
#line default
#line hidden
#line 407 "TSql-LanguageDefinition.xml"
        public const string ProcedureKeyword = "ProcedureKeyword";
#line default
#line hidden
#line 408 "TSql-LanguageDefinition.xml"
        public const string ProcedureOption = "ProcedureOption";
#line default
#line hidden
#line 409 "TSql-LanguageDefinition.xml"
        public const string ProcedureOptionsClause = "ProcedureOptionsClause";
#line default
#line hidden
#line 410 "TSql-LanguageDefinition.xml"
        public const string ProcedureParameter = "ProcedureParameter";
#line default
#line hidden
#line 411 "TSql-LanguageDefinition.xml"
        public const string ProcedureReference = "ProcedureReference";
#line default
#line hidden
#line 412 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ProcKeyword and ProcedureKeyword are distinct constants with distinct values.
        /// ProcKeyword comes after the whole Procedure group because "Proce" precedes "ProcK" at e
        /// versus k.
        /// </summary>
        public const string ProcKeyword = "ProcKeyword";
#line default
#line hidden
#line 413 "TSql-LanguageDefinition.xml"
        public const string PropertyFieldOrMethod = "PropertyFieldOrMethod";
#line default
#line hidden
#line 414 "TSql-LanguageDefinition.xml"
        public const string PropertyKeyword = "PropertyKeyword";
#line default
#line hidden
#line 415 "TSql-LanguageDefinition.xml"
        public const string PublicKeyword = "PublicKeyword";
#line default
#line hidden
#line 416 "TSql-LanguageDefinition.xml"
        public const string QualifiedJoin = "QualifiedJoin";
#line default
#line hidden
#line 417 "TSql-LanguageDefinition.xml"
        public const string QueryDerivedTable = "QueryDerivedTable";
#line default
#line hidden
#line 418 "TSql-LanguageDefinition.xml"
        public const string QueryExpression = "QueryExpression";
#line default
#line hidden
#line 419 "TSql-LanguageDefinition.xml"
        public const string QueryParenthesis = "QueryParenthesis";
#line default
#line hidden
#line 420 "TSql-LanguageDefinition.xml"
        public const string QuerySpecification = "QuerySpecification";
#line default
#line hidden
#line 421 "TSql-LanguageDefinition.xml"
        public const string RaiseErrorKeyword = "RaiseErrorKeyword";
#line default
#line hidden
#line 422 "TSql-LanguageDefinition.xml"
        public const string RawKeyword = "RawKeyword";
#line default
#line hidden
#line 423 "TSql-LanguageDefinition.xml"
        public const string ReadCommittedKeyword = "ReadCommittedKeyword";
#line default
#line hidden
#line 424 "TSql-LanguageDefinition.xml"
        public const string ReadCommittedLockKeyword = "ReadCommittedLockKeyword";
#line default
#line hidden
#line 425 "TSql-LanguageDefinition.xml"
        public const string ReadKeyword = "ReadKeyword";
#line default
#line hidden
#line 426 "TSql-LanguageDefinition.xml"
        public const string ReadOnlyForClause = "ReadOnlyForClause";
#line default
#line hidden
#line 427 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ReadOnlyKeyword and ReadUnderscoreOnlyKeyword further down are separate entries.
        /// Equality with one is never equality with the other, so code that treats them alike has
        /// to check each.
        /// </summary>
        public const string ReadOnlyKeyword = "ReadOnlyKeyword";
#line default
#line hidden
#line 428 "TSql-LanguageDefinition.xml"
        public const string ReadPastKeyword = "ReadPastKeyword";
#line default
#line hidden
#line 429 "TSql-LanguageDefinition.xml"
        public const string ReadTextKeyword = "ReadTextKeyword";
#line default
#line hidden
#line 430 "TSql-LanguageDefinition.xml"
        public const string ReadUncommittedKeyword = "ReadUncommittedKeyword";
#line default
#line hidden
#line 431 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ReadUnderscoreOnlyKeyword follows ReadUncommittedKeyword because "ReadUnc" precedes
        /// "ReadUnd" at c versus d.
        /// </summary>
        public const string ReadUnderscoreOnlyKeyword = "ReadUnderscoreOnlyKeyword";
#line default
#line hidden
#line 432 "TSql-LanguageDefinition.xml"
        public const string RealKeyword = "RealKeyword";
#line default
#line hidden
#line 433 "TSql-LanguageDefinition.xml"
        public const string RecompileKeyword = "RecompileKeyword";
#line default
#line hidden
#line 434 "TSql-LanguageDefinition.xml"
        public const string ReconfigureKeyword = "ReconfigureKeyword";
#line default
#line hidden
#line 435 "TSql-LanguageDefinition.xml"
        public const string ReferencesKeyword = "ReferencesKeyword";
#line default
#line hidden
#line 436 "TSql-LanguageDefinition.xml"
        public const string RemoteKeyword = "RemoteKeyword";
#line default
#line hidden
#line 437 "TSql-LanguageDefinition.xml"
        public const string RepeatableKeyword = "RepeatableKeyword";
#line default
#line hidden
#line 438 "TSql-LanguageDefinition.xml"
        public const string RepeatableReadKeyword = "RepeatableReadKeyword";
#line default
#line hidden
#line 439 "TSql-LanguageDefinition.xml"
        public const string RepeatSeedClause = "RepeatSeedClause";
#line default
#line hidden
#line 440 "TSql-LanguageDefinition.xml"
        public const string ReplicationKeyword = "ReplicationKeyword";
#line default
#line hidden
#line 441 "TSql-LanguageDefinition.xml"
        public const string RestoreKeyword = "RestoreKeyword";
#line default
#line hidden
#line 442 "TSql-LanguageDefinition.xml"
        public const string RestrictKeyword = "RestrictKeyword";
#line default
#line hidden
#line 443 "TSql-LanguageDefinition.xml"
        public const string ReturnKeyword = "ReturnKeyword";
#line default
#line hidden
#line 444 "TSql-LanguageDefinition.xml"
        public const string RevertKeyword = "RevertKeyword";
#line default
#line hidden
#line 445 "TSql-LanguageDefinition.xml"
        public const string RevokeKeyword = "RevokeKeyword";
#line default
#line hidden
#line 446 "TSql-LanguageDefinition.xml"
        public const string RightKeyword = "RightKeyword";
#line default
#line hidden
#line 447 "TSql-LanguageDefinition.xml"
        public const string RobustKeyword = "RobustKeyword";
#line default
#line hidden
#line 448 "TSql-LanguageDefinition.xml"
        public const string RollbackKeyword = "RollbackKeyword";
#line default
#line hidden
#line 449 "TSql-LanguageDefinition.xml"
        public const string RollupGroupingSpecification = "RollupGroupingSpecification";
#line default
#line hidden
#line 450 "TSql-LanguageDefinition.xml"
        public const string RollupKeyword = "RollupKeyword";
#line default
#line hidden
#line 451 "TSql-LanguageDefinition.xml"
        public const string RootKeyword = "RootKeyword";
#line default
#line hidden
#line 452 "TSql-LanguageDefinition.xml"
        public const string RowCountKeyword = "RowCountKeyword";
#line default
#line hidden
#line 453 "TSql-LanguageDefinition.xml"
        public const string RowGuidColKeyword = "RowGuidColKeyword";
#line default
#line hidden
#line 454 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// The Row names run RowCount, RowGuidCol, Row, RowLock, Rows, RowsPerBatch and RowValue,
        /// ordered by c, g, k, l, s and v after "Row". RowKeyword falls in the middle because its
        /// next letter is k.
        /// </summary>
        public const string RowKeyword = "RowKeyword";
#line default
#line hidden
#line 455 "TSql-LanguageDefinition.xml"
        public const string RowLockKeyword = "RowLockKeyword";
#line default
#line hidden
#line 456 "TSql-LanguageDefinition.xml"
        public const string RowsKeyword = "RowsKeyword";
#line default
#line hidden
#line 457 "TSql-LanguageDefinition.xml"
        public const string RowsPerBatchKeyword = "RowsPerBatchKeyword";
#line default
#line hidden
#line 458 "TSql-LanguageDefinition.xml"
        public const string RowValue = "RowValue";
#line default
#line hidden
#line 459 "TSql-LanguageDefinition.xml"
        public const string RuleKeyword = "RuleKeyword";
#line default
#line hidden
#line 460 "TSql-LanguageDefinition.xml"
        public const string SampleNumberClause = "SampleNumberClause";
#line default
#line hidden
#line 461 "TSql-LanguageDefinition.xml"
        public const string SaveKeyword = "SaveKeyword";
#line default
#line hidden
#line 462 "TSql-LanguageDefinition.xml"
        public const string SchemaDeclarationItem = "SchemaDeclarationItem";
#line default
#line hidden
#line 463 "TSql-LanguageDefinition.xml"
        public const string SchemaKeyword = "SchemaKeyword";
#line default
#line hidden
#line 464 "TSql-LanguageDefinition.xml"
        public const string SchemaObjectDataModificationTarget = "SchemaObjectDataModificationTarget";
#line default
#line hidden
#line 465 "TSql-LanguageDefinition.xml"
        public const string SchemaObjectName = "SchemaObjectName";
#line default
#line hidden
#line 466 "TSql-LanguageDefinition.xml"
        public const string SchemaObjectTableSource = "SchemaObjectTableSource";
#line default
#line hidden
#line 467 "TSql-LanguageDefinition.xml"
        public const string ScrollKeyword = "ScrollKeyword";
#line default
#line hidden
#line 468 "TSql-LanguageDefinition.xml"
        public const string ScrollLocksKeyword = "ScrollLocksKeyword";
#line default
#line hidden
#line 469 "TSql-LanguageDefinition.xml"
        public const string SecurityAuditKeyword = "SecurityAuditKeyword";
#line default
#line hidden
#line 470 "TSql-LanguageDefinition.xml"
        public const string SelectColumn = "SelectColumn";
#line default
#line hidden
#line 471 "TSql-LanguageDefinition.xml"
        public const string SelectKeyword = "SelectKeyword";
#line default
#line hidden
#line 472 "TSql-LanguageDefinition.xml"
        public const string SelectStatement = "SelectStatement";
#line default
#line hidden
#line 473 "TSql-LanguageDefinition.xml"
        public const string SelfKeyword = "SelfKeyword";
#line default
#line hidden
#line 474 "TSql-LanguageDefinition.xml"
        public const string SemanticKeyphraseTableKeyword = "SemanticKeyphraseTableKeyword";
#line default
#line hidden
#line 475 "TSql-LanguageDefinition.xml"
        public const string SemanticSimilarityDetailsTableKeyword = "SemanticSimilarityDetailsTableKeyword";
#line default
#line hidden
#line 476 "TSql-LanguageDefinition.xml"
        public const string SemanticSimilarityTableKeyword = "SemanticSimilarityTableKeyword";
#line default
#line hidden
#line 477 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// SemicolonToken follows the three Semantic names because "Sema" precedes "Semi". It
        /// precedes SerializableKeyword at m versus r.
        /// </summary>
        public const string SemicolonToken = "SemicolonToken";
#line default
#line hidden
#line 478 "TSql-LanguageDefinition.xml"
        public const string SerializableKeyword = "SerializableKeyword";
#line default
#line hidden
#line 479 "TSql-LanguageDefinition.xml"
        public const string SessionUserKeyword = "SessionUserKeyword";
#line default
#line hidden
#line 480 "TSql-LanguageDefinition.xml"
        public const string SetKeyword = "SetKeyword";
#line default
#line hidden
#line 481 "TSql-LanguageDefinition.xml"
        public const string SetLocalVariableStatement = "SetLocalVariableStatement";
#line default
#line hidden
#line 482 "TSql-LanguageDefinition.xml"
        public const string SetsKeyword = "SetsKeyword";
#line default
#line hidden
#line 483 "TSql-LanguageDefinition.xml"
        public const string SetUserKeyword = "SetUserKeyword";
#line default
#line hidden
#line 484 "TSql-LanguageDefinition.xml"
        public const string ShutdownKeyword = "ShutdownKeyword";
#line default
#line hidden
#line 485 "TSql-LanguageDefinition.xml"
        public const string SimpleBulkInsertOption = "SimpleBulkInsertOption";
#line default
#line hidden
#line 486 "TSql-LanguageDefinition.xml"
        public const string SimpleKeyword = "SimpleKeyword";
#line default
#line hidden
#line 487 "TSql-LanguageDefinition.xml"
        public const string SimpleOptimizerHint = "SimpleOptimizerHint";
#line default
#line hidden
#line 488 "TSql-LanguageDefinition.xml"
        public const string SimpleTableHint = "SimpleTableHint";
#line default
#line hidden
        /// <summary>
        /// SingleBlobKeyword has no #line directive of its own. It follows #line default and #line
        /// hidden, so the debugger steps over it and diagnostics on it are not mapped to a line of
        /// TSql-LanguageDefinition.xml. The mapped numbering around it continues with no slot for
        /// it.
        /// </summary>
        public const string SingleBlobKeyword = "SingleBlobKeyword";
        /// <summary>
        /// SingleClobKeyword is in the same unmapped, hidden state as the entry before it. It sorts
        /// after SingleBlobKeyword because c follows b.
        /// </summary>
        public const string SingleClobKeyword = "SingleClobKeyword";
#line 489 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// SingleLineComment sits between the unmapped Single entries but has its own #line
        /// directive, so it is the only one of the four Single names mapped to the definition file.
        /// In case-insensitive order, l falls between c and n.
        /// </summary>
        public const string SingleLineComment = "SingleLineComment";
#line default
#line hidden
        /// <summary>
        /// SingleNclobKeyword is again unmapped and hidden. It comes last of the Single names
        /// because n follows l, and SlashEqualsToken after it resumes the mapped sequence.
        /// </summary>
        public const string SingleNclobKeyword = "SingleNclobKeyword";
#line 490 "TSql-LanguageDefinition.xml"
        public const string SlashEqualsToken = "SlashEqualsToken";
#line default
#line hidden
#line 491 "TSql-LanguageDefinition.xml"
        public const string SlashToken = "SlashToken";
#line default
#line hidden
#line 492 "TSql-LanguageDefinition.xml"
        public const string SmallDatetimeKeyword = "SmallDatetimeKeyword";
#line default
#line hidden
#line 493 "TSql-LanguageDefinition.xml"
        public const string SmallintKeyword = "SmallintKeyword";
#line default
#line hidden
#line 494 "TSql-LanguageDefinition.xml"
        public const string SmallmoneyKeyword = "SmallmoneyKeyword";
#line default
#line hidden
#line 495 "TSql-LanguageDefinition.xml"
        public const string SomeExpression = "SomeExpression";
#line default
#line hidden
#line 496 "TSql-LanguageDefinition.xml"
        public const string SomeKeyword = "SomeKeyword";
#line default
#line hidden
#line 497 "TSql-LanguageDefinition.xml"
        public const string SortInTempDBKeyword = "SortInTempDBKeyword";
#line default
#line hidden
#line 498 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// SqlDataType and SqlvariantKeyword are ordered by d before v after "Sql". The lowercase v
        /// in the second literal is part of its exact value.
        /// </summary>
        public const string SqlDataType = "SqlDataType";
#line default
#line hidden
#line 499 "TSql-LanguageDefinition.xml"
        public const string SqlvariantKeyword = "SqlvariantKeyword";
#line default
#line hidden
#line 500 "TSql-LanguageDefinition.xml"
        public const string StatementList = "StatementList";
#line default
#line hidden
#line 501 "TSql-LanguageDefinition.xml"
        public const string StaticKeyword = "StaticKeyword";
#line default
#line hidden
#line 502 "TSql-LanguageDefinition.xml"
        public const string StatisticsKeyword = "StatisticsKeyword";
#line default
#line hidden
#line 503 "TSql-LanguageDefinition.xml"
        public const string StatisticsNoRecomputeKeyword = "StatisticsNoRecomputeKeyword";
#line default
#line hidden
#line 504 "TSql-LanguageDefinition.xml"
        public const string StdevKeyword = "StdevKeyword";
#line default
#line hidden
#line 505 "TSql-LanguageDefinition.xml"
        public const string StdevpKeyword = "StdevpKeyword";
#line default
#line hidden
#line 506 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// StringLiteral and the eight StringLiteral-prefixed names after it are all distinct
        /// values. StringLiteral comes first because it is a prefix of all of them, and a string
        /// that is a prefix of another sorts first.
        /// </summary>
        public const string StringLiteral = "StringLiteral";
#line default
#line hidden
#line 507 "TSql-LanguageDefinition.xml"
        public const string StringLiteralContent = "StringLiteralContent";
#line default
#line hidden
#line 508 "TSql-LanguageDefinition.xml"
        public const string StringLiteralDoubleQuoteContent = "StringLiteralDoubleQuoteContent";
#line default
#line hidden
#line 509 "TSql-LanguageDefinition.xml"
        public const string StringLiteralDoubleQuoteEnd = "StringLiteralDoubleQuoteEnd";
#line default
#line hidden
#line 510 "TSql-LanguageDefinition.xml"
        public const string StringLiteralDoubleQuoteStart = "StringLiteralDoubleQuoteStart";
#line default
#line hidden
#line 511 "TSql-LanguageDefinition.xml"
        public const string StringLiteralDoubleQuoteToken = "StringLiteralDoubleQuoteToken";
#line default
#line hidden
#line 512 "TSql-LanguageDefinition.xml"
        public const string StringLiteralEnd = "StringLiteralEnd";
#line default
#line hidden
#line 513 "TSql-LanguageDefinition.xml"
        public const string StringLiteralStart = "StringLiteralStart";
#line default
#line hidden
#line 514 "TSql-LanguageDefinition.xml"
        public const string StringLiteralToken = "StringLiteralToken";
#line default
#line hidden
#line 515 "TSql-LanguageDefinition.xml"
        public const string Subquery = "Subquery";
#line default
#line hidden
#line 516 "TSql-LanguageDefinition.xml"
        public const string SubtractExpression = "SubtractExpression";
#line default
#line hidden
#line 517 "TSql-LanguageDefinition.xml"
        public const string SumKeyword = "SumKeyword";
#line default
#line hidden
#line 518 "TSql-LanguageDefinition.xml"
        public const string SystemKeyword = "SystemKeyword";
#line default
#line hidden
#line 519 "TSql-LanguageDefinition.xml"
        public const string SystemUserKeyword = "SystemUserKeyword";
#line default
#line hidden
#line 520 "TSql-LanguageDefinition.xml"
        public const string TableAlias = "TableAlias";
#line default
#line hidden
#line 521 "TSql-LanguageDefinition.xml"
        public const string TableHintsOptimizerHint = "TableHintsOptimizerHint";
#line default
#line hidden
#line 522 "TSql-LanguageDefinition.xml"
        public const string TableKeyword = "TableKeyword";
#line default
#line hidden
#line 523 "TSql-LanguageDefinition.xml"
        public const string TableSampleClause = "TableSampleClause";
#line default
#line hidden
#line 524 "TSql-LanguageDefinition.xml"
        public const string TableSampleKeyword = "TableSampleKeyword";
#line default
#line hidden
#line 525 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// TabLockKeyword follows TableSampleKeyword because "Table" against "TabLo" differs at e
        /// versus o. TabLockxKeyword follows it because k precedes x, and the lowercase x in that
        /// literal must be matched exactly.
        /// </summary>
        public const string TabLockKeyword = "TabLockKeyword";
#line default
#line hidden
#line 526 "TSql-LanguageDefinition.xml"
        public const string TabLockxKeyword = "TabLockxKeyword";
#line default
#line hidden
#line 527 "TSql-LanguageDefinition.xml"
        public const string TextKeyword = "TextKeyword";
#line default
#line hidden
#line 528 "TSql-LanguageDefinition.xml"
        public const string TextSizeKeyword = "TextSizeKeyword";
#line default
#line hidden
#line 529 "TSql-LanguageDefinition.xml"
        public const string ThenKeyword = "ThenKeyword";
#line default
#line hidden
#line 530 "TSql-LanguageDefinition.xml"
        public const string ThesaurusKeyword = "ThesaurusKeyword";
#line default
#line hidden
#line 531 "TSql-LanguageDefinition.xml"
        public const string TiesKeyword = "TiesKeyword";
#line default
#line hidden
#line 532 "TSql-LanguageDefinition.xml"
        public const string TildeToken = "TildeToken";
#line default
#line hidden
#line 533 "TSql-LanguageDefinition.xml"
        public const string TimeKeyword = "TimeKeyword";
#line default
#line hidden
#line 534 "TSql-LanguageDefinition.xml"
        public const string TimestampKeyword = "TimestampKeyword";
#line default
#line hidden
#line 535 "TSql-LanguageDefinition.xml"
        public const string TinyintKeyword = "TinyintKeyword";
#line default
#line hidden
#line 536 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// ToKeyword follows TinyintKeyword because i precedes o. It precedes TopKeyword and
        /// TopRowFilter because k precedes p, and those two are then ordered by k before r.
        /// </summary>
        public const string ToKeyword = "ToKeyword";
#line default
#line hidden
#line 537 "TSql-LanguageDefinition.xml"
        public const string TopKeyword = "TopKeyword";
#line default
#line hidden
#line 538 "TSql-LanguageDefinition.xml"
        public const string TopRowFilter = "TopRowFilter";
#line default
#line hidden
#line 539 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// TranKeyword and TransactionKeyword are distinct values. TranKeyword sorts first because
        /// k precedes s after "Tran".
        /// </summary>
        public const string TranKeyword = "TranKeyword";
#line default
#line hidden
#line 540 "TSql-LanguageDefinition.xml"
        public const string TransactionKeyword = "TransactionKeyword";
#line default
#line hidden
#line 541 "TSql-LanguageDefinition.xml"
        public const string TriggerKeyword = "TriggerKeyword";
#line default
#line hidden
#line 542 "TSql-LanguageDefinition.xml"
        public const string TrueKeyword = "TrueKeyword";
#line default
#line hidden
#line 543 "TSql-LanguageDefinition.xml"
        public const string TruncateKeyword = "TruncateKeyword";
#line default
#line hidden
#line 544 "TSql-LanguageDefinition.xml"
        public const string TryConvertKeyword = "TryConvertKeyword";
#line default
#line hidden
#line 545 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// TSEqualKeyword follows TryConvertKeyword because, ignoring case, r precedes s. An
        /// ordinal sort would place it much earlier, since uppercase S (0x53) sorts before
        /// lowercase r (0x72); the same holds for the TSql names after it.
        /// </summary>
        public const string TSEqualKeyword = "TSEqualKeyword";
#line default
#line hidden
#line 546 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// TSqlBatch precedes TSqlScript by b versus s. Both come after TSEqualKeyword because e
        /// precedes q.
        /// </summary>
        public const string TSqlBatch = "TSqlBatch";
#line default
#line hidden
#line 547 "TSql-LanguageDefinition.xml"
        public const string TSqlScript = "TSqlScript";
#line default
#line hidden
#line 548 "TSql-LanguageDefinition.xml"
        public const string TypeKeyword = "TypeKeyword";
#line default
#line hidden
#line 549 "TSql-LanguageDefinition.xml"
        public const string TypeWarningKeyword = "TypeWarningKeyword";
#line default
#line hidden
#line 550 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// UnionAllQueryExpression, UnionKeyword and UnionQueryExpression run a, k, q after
        /// "Union". The two query expression names are distinct values, so accepting one does not
        /// accept the other.
        /// </summary>
        public const string UnionAllQueryExpression = "UnionAllQueryExpression";
#line default
#line hidden
#line 551 "TSql-LanguageDefinition.xml"
        public const string UnionKeyword = "UnionKeyword";
#line default
#line hidden
#line 552 "TSql-LanguageDefinition.xml"
        public const string UnionQueryExpression = "UnionQueryExpression";
#line default
#line hidden
#line 553 "TSql-LanguageDefinition.xml"
        public const string UniqueConstraint = "UniqueConstraint";
#line default
#line hidden
#line 554 "TSql-LanguageDefinition.xml"
        public const string UniqueIdentifierKeyword = "UniqueIdentifierKeyword";
#line default
#line hidden
#line 555 "TSql-LanguageDefinition.xml"
        public const string UniqueKeyword = "UniqueKeyword";
#line default
#line hidden
#line 556 "TSql-LanguageDefinition.xml"
        public const string UniqueRowFilter = "UniqueRowFilter";
#line default
#line hidden
#line 557 "TSql-LanguageDefinition.xml"
        public const string UnknownKeyword = "UnknownKeyword";
#line default
#line hidden
#line 558 "TSql-LanguageDefinition.xml"
        public const string UnpivotedTableSource = "UnpivotedTableSource";
#line default
#line hidden
#line 559 "TSql-LanguageDefinition.xml"
        public const string UnpivotKeyword = "UnpivotKeyword";
#line default
#line hidden
#line 560 "TSql-LanguageDefinition.xml"
        public const string UnqualifiedJoin = "UnqualifiedJoin";
#line default
#line hidden
#line 561 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// UnrecognizedToken is an ordinary entry like the rest, and this class attaches no
        /// behaviour to it. It sits after UnqualifiedJoin because q precedes r.
        /// </summary>
        public const string UnrecognizedToken = "UnrecognizedToken";
#line default
#line hidden
#line 562 "TSql-LanguageDefinition.xml"
        public const string UpdateForClause = "UpdateForClause";
#line default
#line hidden
#line 563 "TSql-LanguageDefinition.xml"
        public const string UpdateKeyword = "UpdateKeyword";
#line default
#line hidden
#line 564 "TSql-LanguageDefinition.xml"
        public const string UpdateStatement = "UpdateStatement";
#line default
#line hidden
#line 565 "TSql-LanguageDefinition.xml"
        public const string UpdateTextKeyword = "UpdateTextKeyword";
#line default
#line hidden
#line 566 "TSql-LanguageDefinition.xml"
        public const string UpdlockKeyword = "UpdlockKeyword";
#line default
#line hidden
#line 567 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// The Use names interleave with the User names: UseKeyword, then UserDataType and the
        /// UserDefinedType entries, then UserKeyword, then UseStatement. This follows because
        /// "UseK" precedes "User" and "User" precedes "UseS".
        /// </summary>
        public const string UseKeyword = "UseKeyword";
#line default
#line hidden
#line 568 "TSql-LanguageDefinition.xml"
        public const string UserDataType = "UserDataType";
#line default
#line hidden
#line 569 "TSql-LanguageDefinition.xml"
        public const string UserDefinedTypeCallTarget = "UserDefinedTypeCallTarget";
#line default
#line hidden
#line 570 "TSql-LanguageDefinition.xml"
        public const string UserDefinedTypePropertyAccess = "UserDefinedTypePropertyAccess";
#line default
#line hidden
#line 571 "TSql-LanguageDefinition.xml"
        public const string UserKeyword = "UserKeyword";
#line default
#line hidden
#line 572 "TSql-LanguageDefinition.xml"
        public const string UseStatement = "UseStatement";
#line default
#line hidden
#line 573 "TSql-LanguageDefinition.xml"
        public const string ValueColumn = "ValueColumn";
#line default
#line hidden
#line 574 "TSql-LanguageDefinition.xml"
        public const string ValuesExpression = "ValuesExpression";
#line default
#line hidden
#line 575 "TSql-LanguageDefinition.xml"
        public const string ValuesInsertSource = "ValuesInsertSource";
#line default
#line hidden
#line 576 "TSql-LanguageDefinition.xml"
        public const string ValuesKeyword = "ValuesKeyword";
#line default
#line hidden
#line 577 "TSql-LanguageDefinition.xml"
        public const string VarbinaryKeyword = "VarbinaryKeyword";
#line default
#line hidden
#line 578 "TSql-LanguageDefinition.xml"
        public const string VarcharKeyword = "VarcharKeyword";
#line default
#line hidden
#line 579 "TSql-LanguageDefinition.xml"
        public const string VariableDataModificationTarget = "VariableDataModificationTarget";
#line default
#line hidden
#line 580 "TSql-LanguageDefinition.xml"
        public const string VariableFunctionCall = "VariableFunctionCall";
#line default
#line hidden
#line 581 "TSql-LanguageDefinition.xml"
        public const string VariableTableSource = "VariableTableSource";
#line default
#line hidden
#line 582 "TSql-LanguageDefinition.xml"
        public const string VariableToken = "VariableToken";
#line default
#line hidden
#line 583 "TSql-LanguageDefinition.xml"
        public const string VariableValuePair = "VariableValuePair";
#line default
#line hidden
#line 584 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// VarKeyword comes after VariableValuePair, since "Vari" against "VarK" differs at i
        /// versus k. VarpKeyword and VaryingKeyword follow with p and y.
        /// </summary>
        public const string VarKeyword = "VarKeyword";
#line default
#line hidden
#line 585 "TSql-LanguageDefinition.xml"
        public const string VarpKeyword = "VarpKeyword";
#line default
#line hidden
#line 586 "TSql-LanguageDefinition.xml"
        public const string VaryingKeyword = "VaryingKeyword";
#line default
#line hidden
#line 587 "TSql-LanguageDefinition.xml"
        public const string ViewKeyword = "ViewKeyword";
#line default
#line hidden
#line 588 "TSql-LanguageDefinition.xml"
        public const string ViewsKeyword = "ViewsKeyword";
#line default
#line hidden
#line 589 "TSql-LanguageDefinition.xml"
        public const string WaitForKeyword = "WaitForKeyword";
#line default
#line hidden
#line 590 "TSql-LanguageDefinition.xml"
        public const string WeightKeyword = "WeightKeyword";
#line default
#line hidden
#line 591 "TSql-LanguageDefinition.xml"
        public const string WhenKeyword = "WhenKeyword";
#line default
#line hidden
#line 592 "TSql-LanguageDefinition.xml"
        public const string WhereClause = "WhereClause";
#line default
#line hidden
#line 593 "TSql-LanguageDefinition.xml"
        public const string WhereKeyword = "WhereKeyword";
#line default
#line hidden
#line 594 "TSql-LanguageDefinition.xml"
        public const string WhileKeyword = "WhileKeyword";
#line default
#line hidden
#line 595 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// WhitespaceToken follows WhileKeyword because l precedes t after "Whi". It precedes
        /// WithCommonTableExpressions because h precedes i after "W".
        /// </summary>
        public const string WhitespaceToken = "WhitespaceToken";
#line default
#line hidden
#line 596 "TSql-LanguageDefinition.xml"
        public const string WithCommonTableExpressions = "WithCommonTableExpressions";
#line default
#line hidden
#line 597 "TSql-LanguageDefinition.xml"
        public const string WithinKeyword = "WithinKeyword";
#line default
#line hidden
#line 598 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// WithinKeyword precedes WithKeyword because i precedes k after "With".
        /// WithTableHintsClause follows at t.
        /// </summary>
        public const string WithKeyword = "WithKeyword";
#line default
#line hidden
#line 599 "TSql-LanguageDefinition.xml"
        public const string WithTableHintsClause = "WithTableHintsClause";
#line default
#line hidden
#line 600 "TSql-LanguageDefinition.xml"
        public const string WriteKeyword = "WriteKeyword";
#line default
#line hidden
#line 601 "TSql-LanguageDefinition.xml"
        public const string WriteTextKeyword = "WriteTextKeyword";
#line default
#line hidden
#line 602 "TSql-LanguageDefinition.xml"
        /// <summary>
        /// XLockKeyword precedes the Xml names because l comes before m. Here ordinal and
        /// case-insensitive order agree, since uppercase L (0x4C) also sorts before lowercase m
        /// (0x6D).
        /// </summary>
        public const string XLockKeyword = "XLockKeyword";
#line default
#line hidden
#line 603 "TSql-LanguageDefinition.xml"
        public const string XmlDataKeyword = "XmlDataKeyword";
#line default
#line hidden
#line 604 "TSql-LanguageDefinition.xml"
        public const string XmlDataType = "XmlDataType";
#line default
#line hidden
#line 605 "TSql-LanguageDefinition.xml"
        public const string XmlForClause = "XmlForClause";
#line default
#line hidden
#line 606 "TSql-LanguageDefinition.xml"
        public const string XmlKeyword = "XmlKeyword";
#line default
#line hidden
#line 607 "TSql-LanguageDefinition.xml"
        public const string XmlSchemaKeyword = "XmlSchemaKeyword";
#line default
#line hidden
#line 608 "TSql-LanguageDefinition.xml"
        public const string XsinilKeyword = "XsinilKeyword";
#line default
#line hidden
#line 609 "TSql-LanguageDefinition.xml"
} // End of class
#line default
#line hidden
#line default
#line hidden
} // EndOfSemanticWrapper
#pragma warning restore 1591
} // End of namespace

#line default
#line hidden
