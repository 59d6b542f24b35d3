/*
 * Builds part of the T-SQL language definition, covering grammar setup, error-message aliases and
 * string-resource lookup. InitializeGrammarProperties writes the display name, the whitespace
 * pattern and the start symbol onto a grammar object passed in. GetErrorAlias maps each grammar
 * symbol name to a shorter, readable label for parser error messages. Most labels are fetched
 * through the GetString helpers, which forward to the global SR resource accessor. The
 * global-ambiguity hook only delegates to the base class.
 */
using System;
using System.Text;

#pragma warning disable 0659

namespace Synetors.Documents.Parsing
{
	#region TSqlLanguage Class

	/// <summary>
	/// Language definition for <a href="http://msdn.microsoft.com/en-us/library/aa237901(SQL.80).aspx"><b>Transact-SQL language</b></a> based on <a href="http://msdn2.microsoft.com/en-us/library/ms365349.aspx"><b>SQL Server 2005 Language Reference: SQL Statement Index</b></a>
	/// <em><a href="http://msdn.microsoft.com/en-us/library/ms130214.aspx">TSql compatibility level</a> = <strong>90</strong></em> if not indicated otherwise.<br />
	/// <a href="http://msdn.microsoft.com/en-us/library/ms007375.aspx"><b>Transact-SQL . Writing Reserved Words as SQL Identifiers</b></a><br />
	/// <b>IdentifierReservedWord = ADMIN | ALL | ANY | APPLICATION | ASYMMETRIC | AUTHORIZATION | 
	/// BIGINT | BIT | CATALOG | CHAPTER | CLASS | COLUMNS | CONTAINS | CONTAINSTABLE | COUNT | CURRENT_DATE | CURRENT_TIME | CURRENT_TIMESTAMP | 
	/// CURRENT_USER | DATA | DATE | DATETIME | DATETIME2 | DATETIMEOFFSET |  DAY | DECIMAL | DEFAULT_SCHEMA | DESCRIPTOR | DYNAMIC | EXTERNAL | 
	/// FORCESEEK | FORMS | FORWARD_ONLY | FREETEXT | FREETEXTTABLE | FULLSCAN | GLOBAL | GO | HIERARCHYID | HOLDLOCK | HOUR | IF | IMAGE | INT | 
	/// LOCAL | LOGIN | MAX | MIN | MINUTE | MIRROR | MONEY | MONTH | NAME | NCHAR | NOCOUNT | NOCHECK | NTEXT | NVARCHAR | OF | OFF | 
	/// OFFSETS | OLD_PASSWORD | OUT | OUTPUT | PAGLOCK | PERIOD | PIV | POINT | PRECISION | PRIMARY |PROCESS | PROC | PROCEDURE | PUBLIC | RANGE | 
	/// RCFILE | RC | READCOMMITTED | READCOMMITTEDLOCK | READPAST | READUNCOMMITTED | READWRITE | REAL | READTEXT | RELATIVE | RESTORE | RESULT | 
	/// REPEATABLE | ROW | ROWGUIDCOL | ROWLOCK | RTRIM | SCHEMA | SERVER | SERVERPROPERTY | SERIALIZABLE | SESSIONPROPERTY | SMALLINT | 
	/// SNAPSHOT | SPACE | STATISTICS | TABLOCK | TABLOCKX | TEXT | TEXTIMAGE_ON | TIMESTAMP | TINYINT| UNKNOWN | UPDLOCK | UPDATETEXT | USER | 
	/// VALUE | VARBINARY | VARCHAR | WITHIN | WORK | WRITE | WRITETEXT | XLOCK | XML | YEAR</b>
	/// </summary>
	public sealed partial class TSqlLanguage : LanguageBase
	{
		#region Methods

		#region InitializeGrammarProperties

		/// <summary>
		/// Mutates the grammar it is given and returns nothing, so the settings only take effect on
		/// the instance the caller passes in. It keeps no reference to that grammar.
		/// </summary>
		private static void InitializeGrammarProperties( Grammar grammar )
		{
			// This display name is a literal string, not a resource lookup, so it is not localized
			// like the error aliases further down.
			grammar.Name = "Transact-SQL Language Definition (Synetors)";
			// The pattern matches one or more spaces or tabs only. Carriage returns and line feeds
			// are not matched by it, so line breaks are not treated as whitespace through this
			// setting.
			grammar.WhitespacePattern = @"[ \t]+";
			// The start symbol is chosen by its resolved numeric id rather than by name, so this
			// value has to stay in step with the ids the grammar assigns to its symbols.
			grammar.SetStartSymbolResolvedId( 730 );
		}

		#endregion //InitializeGrammarProperties

		#region GetErrorAlias

		/// <summary>
		/// Returns an the replacement value indicated for this symbol when it is reported in error messages.
		/// </summary>
		/// <param name="symbol">The symbol to investigate.</param>
		/// <returns>The replacement string for the specified symbol.</returns>
		/// <remarks>
		/// <para class="body">
		/// This method is called whenever a parser error is added to the <see cref="System.CodeDom.Compiler.CompilerErrorCollection"/>.
		/// It gives the current parser a chance to replace the token name with a more readable or pertinent alias.
		/// </para>
		/// <para class="note">
		/// Note: this method may be overridden on a parser by parser basis and may not reflect the latest changes to the grammar. Check the regen.xml file
		/// to determine if the method of populating the ErrorAlias is still dynamic.
		/// </para>
		/// </remarks>
		protected internal override string GetErrorAlias( Symbol symbol )
		{
			// A null symbol is reported through DebugFail and then yields null, the same result as
			// a symbol with no alias, so the caller gets no exception from this path.
			if ( symbol == null )
			{
				Synetors.Documents.Utilities.DebugFail( "The specified symbol should not be null." );
				return null;
			}

			// Only the symbol's Name is consulted; two symbols with equal names always receive the
			// same alias.
			string name = symbol.Name;
			

			// A C# switch on a string compares ordinally and case-sensitively, so each case must
			// match the symbol name exactly. Cases are grouped so that many grammar symbols share
			// one alias, and an explicit case always wins over the suffix rule in the default
			// branch.
			switch (name)
			{
				// identified nonterminals - SqlParser
				//
				case "TSqlScript" :
				case "TSqlBatch" :
				case "_statement" :
				case "_statementExpression" :
				case "UseStatement" :
				case "PrintStatement" :
				case "BeginEndBlockStatement" :
				case "IfStatement" :
				case "_createProceduceStatement" :
				case "_createProceduceStatementWithSemicolon" :
				case "CreateProcedureStatement" :
				case "DropProcedureStatement" :
				case "DropTableStatement" :
				case "DeclareVariableStatement" :
				case "DeclareTableStatement" :
				case "SetLocalVariableStatement" :
				case "InsertStatement" :
				case "DeleteStatement" :
				case "UpdateStatement" :
				case "DropDefaultStatement" :
				case "GoStatement" :
				case "_ifNoElseStatement" :
				case "_ifWithElseStatement" :
				case "ElseClause" :
				case "StatementList" :
				case "MethodSpecifier" :
				// Unlike every other group, statements get the fixed English word "Statement"
				// instead of a resource string, so this alias does not change with the resource
				// culture.
				return "Statement";

				case "SelectStatement" :
				case "_selectStatementContent":
				case "QueryParenthesis":
				case "QueryExpression" :
				case "UnionQueryExpression" :
				case "UnionAllQueryExpression" :
				case "ExceptQueryExpression" :
				case "IntersectQueryExpression" :
				// Select statements, parenthesized queries and the union, except and intersect
				// forms all share one query-expression alias, so an error anywhere in a query's
				// outer shape reads the same.
				return GetString("ErrorAlias_QueryExpression");

				case "WithCommonTableExpressions":
				return GetString("ErrorAlias_With");

				case "UniqueRowFilter" :
				return GetString("ErrorAlias_AllOrDistinct");
				
				case "TopRowFilter" :
				return GetString("ErrorAlias_Top");

				case "IntoClause" :
				return GetString("ErrorAlias_Into");

				case "WhereClause" :
				return GetString("ErrorAlias_Where");

				case "GroupByClause" :
				return GetString("ErrorAlias_GroupBy");

				case "HavingClause" :
				return GetString("ErrorAlias_Having");

				case "OrderByClause" :
				return GetString("ErrorAlias_OrderBy");

				case "CommonTableExpression" :
				return GetString("ErrorAlias_CommonTableExpression");

				case "_selectList" :
				return GetString("ErrorAlias_SelectList");

				case "_computeContent" :
				case "_computeSubClause" :
				return GetString("ErrorAlias_ComputeSubClause");

				case "_forClause":
				case "BrowseForClause":
				case "ReadOnlyForClause":
				case "UpdateForClause":
				case "XmlForClause":
				return GetString("ErrorAlias_For");

				case "_xml" :
				return GetString("ErrorAlias_Xml");

				case "QuerySpecification" :
				case "_querySpecificationQualifiers" :
				case "_primaryQuery":
				return GetString("ErrorAlias_QuerySpecification");

				case "ExpressionName" :
				case "ColumnAlias":
				case "ColumnAliasList":
				case "TableAlias":
				case "_schemObjectNamePortion":
				case "_schemaObjectNameList":
				case "SchemaObjectName":
				case "_oneOrMoreDotSeparatedIdentifierTokens":
				case "_oneOrMoreCommaSeparatedIdentifierTokens":
				case "FullTextColumns" :
				case "_oneOrMoreCommaSeparatedArguments":
				case "Argument":
				case "_functionName":
				case "_callTarget":
				case "IdentifiersCallTarget":
				case "UserDefinedTypeCallTarget" :
				case "UserDefinedTypePropertyAccess" :
				case "ExpressionCallTarget":
				case "_providerName":
				case "_linkedServerName":
				case "OpenRowsetProvider":
				case "OpenRowsetQuery":
				case "_bulkOptionsOrderSubClause":
				case "_schemaDeclaration":
				case "SchemaDeclarationItem":
				case "_schemaObjectTableSourceSuffix":
				case "_tableAliasClause":
				case "PivotColumn":
				case "InColumns":
				case "_pivotClause":
				case "_unpivotClause":
				case "ValueColumn":
				case "_groupBySpec":
				case "_groupByItem":
				case "_nonGroupingSetsGroupByItem":
				case "ProcedureReference":
				case "_insertStatementSuffix" :
				case "InsertColumnList":
				case "_dateModificationTarget":
				case "VariableDataModificationTarget":
				case "SchemaObjectDataModificationTarget":
				case "AssignmentSetClause":
				case "VariableValuePair":
				case "SelectColumn":
				case "_aliasableSelectColumn":
				case "DeclareVariableElement":
				case "DeclareTableBody":
				case "_dataModificationTarget":
				case "_updateSetColumnOptionsSubClause":
				// Everything that names something collapses to the single Name alias. This covers
				// column and table aliases, dotted and comma-separated identifier lists, call
				// targets, pivot columns, insert column lists and data-modification targets.
				return GetString("ErrorAlias_Name");

				case "_tableTypeDefinition":
				case "_tableTypeDefinitionSubClause":
				return GetString("ErrorAlias_TableTypeDefinition");

				case "ColumnDefinition":
				return GetString("ErrorAlias_ColumnDefinition");

				case "ColumnConstraints":
				case "_columnConstraint":
				case "NullableConstraint":
				case "CheckConstraint":
				case "UniqueConstraint":
				case "_uniqueConstraintWithClause":
				return GetString("ErrorAlias_ColumnConstraints");

				case "QualifiedJoin" :
				case "UnqualifiedJoin" :
				case "JoinParenthesis" :
				return GetString("ErrorAlias_Join");

				case "_joinType" :
				return GetString("ErrorAlias_JoinType");

				case "_joinHint" :
				case "_optimizerHint":
				case "SimpleOptimizerHint":
				case "OptimizeForOptimizerHint":
				case "TableHintsOptimizerHint":
				return GetString("ErrorAlias_Hint");

				case "PropertyFieldOrMethod" :
				return GetString("ErrorAlias_PropertyFieldOrMethod");

				case "_procedureKeywordResolved":
				return GetString("ErrorAlias_ProcedureOrProc");

				case "ExecuteAsClause":
				return GetString("ErrorAlias_ExecuteClause");

				case "_procedureParameters" :
				case "_procedureParameterList":
				case "ProcedureParameter":
				return GetString("ErrorAlias_Parameter");

				case "OutputClause":
				return GetString("ErrorAlias_OutputClause");

				case "OptionClause" :
				return GetString("ErrorAlias_OptionClause");

				case "_updateSetSubClause" :
				return GetString("ErrorAlias_SetClause");

				case "_currentOfSubClause" :
				return GetString("ErrorAlias_CurrentOf");

				case "CursorId" :
				case "_cursorClause":
				return GetString("ErrorAlias_Cursor");

				case "OpenRowsetDataModificationTarget" :
				case "_rowsetTableSource" :
				case "AdhocTableSource" :
				case "AdhocDataSource" :
				case "OpenQueryTableSource" :
				case "OpenRowsetTableSource" :
				case "OpenRowsetDataSource" :
				case "BulkOpenRowset" :
				case "OpenXmlTableSource" :
				case "_primaryTableSource" :
				case "SchemaObjectTableSource" :
				case "QueryDerivedTable" :
				case "VariableTableSource" :
				case "_complexTableSource" :
				case "PivotedTableSource" :
				case "UnpivotedTableSource" :
				case "_tableSource" :
				case "_insertSource" :
				case "_optionalFromTableSourceSubClause" :
				// All table-source forms share one alias, including ad hoc and OPENROWSET sources,
				// derived tables, table variables and pivoted sources, as well as insert sources
				// and the optional FROM sub-clause.
				return GetString("ErrorAlias_TableSource");
					
				case "ValuesInsertSource":
				case "RowValue":
				case "_insertValue":
				return GetString("ErrorAlias_Values");

				case "TableSampleClause" :
				return GetString("ErrorAlias_TableSampleClause");

				case "SampleNumberClause" :
				return GetString("ErrorAlias_SampleNumber");

				case "RepeatSeedClause" :
				return GetString("ErrorAlias_Repeatable");

				case "DataCompressionOption" :
				return GetString("ErrorAlias_DataCompression");

				case "IndexExpressionOption" :
				return GetString("ErrorAlias_FillFactor");

				case "CompressionPartitionsClause" :
				return GetString("ErrorAlias_OnPartitions");

				case "_tableConstraint":
				return GetString("ErrorAlias_TableConstraint");

				case "_tableHint":
				case "IndexTableHint":
				case "SimpleTableHint":
				case "WithTableHintsClause":
				return GetString("ErrorAlias_TableHint");

				
				case "_bulkOptionsSubClause":
				case "SimpleBulkInsertOption":
				case "ProcedureOptionsClause":
				case "ProcedureOption":
				case "_commonDirectives":
				case "_xmlElementsSubClause" :
				case "_indexOption" :
				case "IndexStateOption" :
				case "_indexStateType" :
				case "_setLocalVariableFlags1" :
				case "_setLocalVariableFlags2" :
				case "_setLocalVariableFlags3" :
				// Bulk, procedure, XML, index and SET-flag options are grouped under one generic
				// Option alias rather than each getting its own label.
				return GetString("ErrorAlias_Option");

				// SqlLexer terminals
				//
				case "_constant" :
				case "_numericConstant" :
				case "StringLiteral" :
				case "StringLiteralDoubleQuoteToken" :
				case "StringLiteralToken" :
				case "_dataSource" :
				case "_userId" :
				case "_password" :
				case "_providerString" :
				case "_dataFile" :
				case "_formatFilePath" :
				case "_queryString" :
				case "_fileName" :
				case "_codePage" :
				case "_xmlPath" :
				case "_xmlElementName" :
				case "_namespaceUri" :
				case "_collationName" :
				// Besides true literals, named string-valued pieces such as data source, user id,
				// password, file paths, XML paths and collation names are reported as a constant
				// or literal.
				return GetString("ErrorAlias_ConstantOrLiteral");

				case "_indexValue" :
				// An index value is the only symbol described as accepting either a number or an
				// identifier.
				return GetString("ErrorAlias_NumericValueOrIdentifier");

				case "_semicolonNumberClause" :
				case "_offset" :
				case "_length" :
				case "_seed" :
				case "_increment" :
				// These symbols take a number only, so their alias differs from the _indexValue
				// case just above.
				return GetString("ErrorAlias_NumericValue");

				case "_identifierResolved":
				return GetString("ErrorAlias_Identifier");

				case "_assignmentOperator":
				return GetString("ErrorAlias_Operator");

				case "_dataType" :
				case "SqlDataType" :
				case "XmlDataType" :
				case "UserDataType" :
				case "_colType" :
				// Built-in, XML and user-defined data types and column types all report as one
				// data-type alias.
				return GetString("ErrorAlias_DataType");

				
				// expressions
				case "_primaryExpression" :
				case "ParenthesisExpression" :
				case "Subquery" :
				case "_unaryExpression" :
				case "PlusExpression" :
				case "NegateExpression" :
				case "BitwiseNotExpression" :
				case "_multiplyExpression" :
				case "MultiplyExpression" :
				case "DivideExpression" :
				case "ModuloExpression" :
				case "_addExpression" :
				case "AddExpression" :
				case "SubtractExpression" :
				case "BitwiseAndExpression" :
				case "BitwiseOrExpression" :
				case "BitwiseXorExpression" :
				case "_subqueryExpression" :
				case "AllExpression" :
				case "AnyExpression" :
				case "SomeExpression" :
				case "ExistsExpression" :
				case "_relationalExpression" :
				case "EqualsExpression" :
				case "NotEqualsExpression" :
				case "GreaterThanExpression" :
				case "GreaterThanOrEqualExpression" :
				case "LessThanExpression" :
				case "LessThanOrEqualExpression" :
				case "NotGreaterThanExpression" :
				case "NotLessThanExpression" :
				case "BetweenExpression" :
				case "NotBetweenExpression" :
				case "InExpression" :
				case "NotInExpression" :
				case "_inPredicateContents" :
				case "ValuesExpression" :
				case "LikeExpression" :
				case "NotLikeExpression" :
				case "IsNullExpression" :
				case "IsNotNullExpression" :
				case "_notExpression" :
				case "NotExpression" :
				case "_andExpression" :
				case "AndExpression" :
				case "_orExpression" :
				case "OrExpression" :
				case "_expression" :
				case "_nonLogicalExpression" :
				case "_oneOrMoreExpressions" :
				case "ExpressionGroupingSpecification" :
				case "RollupGroupingSpecification" :
				case "CubeGroupingSpecification" :
				case "_compositeElementList" :
				case "CompositeGroupingSpecification" :
				case "GroupingSetsGroupingSpecification" :
				case "DataModificationTopRowFilter" :
				case "DataModificationWhereClause":
				case "ExpressionWithSortOrder" :
				case "CompressionPartitionRange" :
				// Operator expressions are listed here even though most end in "Expression" and
				// would also reach the same alias through the default branch. The explicit list
				// matters for names without that suffix, such as Subquery, _inPredicateContents,
				// ExpressionWithSortOrder and CompressionPartitionRange.
				return GetString("ErrorAlias_Expression");

				case "FunctionCall" :
				case "_scalarFunction":
				case "_aggregateFunction":
				case "_castFunction":
				case "VariableFunctionCall" :
				case "FunctionCallSetClause" :
				// Function calls of every kind, including the scalar, aggregate and cast forms,
				// variable method calls and function-call SET clauses, share one alias.
				return GetString("ErrorAlias_Function");

				case "FullTextPredicate" :
				return GetString("ErrorAlias_Predicate");

				case "_procedureSuffixTSql" :
				case "_procedureSuffixClr" :
				// Both the T-SQL and the CLR procedure-body suffixes are reported with the same
				// "as procedure body" alias.
				return GetString("ErrorAlias_AsProcedureBody");

				// ignored terminals
				//
				case "CurrencyLiteralToken":
				case "HashIdentifierToken":
				case "IdentifierToken":
				case "MultilineCommentAsteriskContent":
				case "MultilineCommentContent":
				case "NumericDecimalLiteralToken":
				case "NumericIntegerLiteralToken":
				case "NumericHexadecimalLiteralToken":
				case "SingleLineComment":
				case "StringLiteralContent":
				case "StringLiteralDoubleQuoteContent":
				case "StringLiteralEnd":
				case "StringLiteralStart":
				case "VariableToken":
				// Raw lexer tokens, comment pieces and string-literal fragments get null, the same
				// answer as an unknown name. Listing them here keeps them away from the default
				// suffix rule. Without this, a name such as StringLiteralContent would not match
				// "Literal" anyway, but the list makes the intent exact.
				return null;

				default:
				{
					// The suffix test is case-insensitive under the invariant culture. For
					// example, an unlisted "CaseExpression" or "NullLiteral" both get the
					// Expression alias, and "_fooliteral" does too. "StringLiteral" never reaches
					// this test because its explicit case above returns ConstantOrLiteral first.
					if (name.EndsWith("Expression", StringComparison.InvariantCultureIgnoreCase) || name.EndsWith("Literal", StringComparison.InvariantCultureIgnoreCase))
					{
						return GetString("ErrorAlias_Expression");
					}
					// Any other unlisted name yields null, as do the ignored terminals and a null
					// symbol.
					return null;
				}
			}
		}

		#endregion //GetErrorAlias

		#region OnGlobalAmbiguityDetected

		/// <summary>
		/// Called when a global ambiguity is detected within the parse tree.
		/// </summary>
		protected internal override void OnGlobalAmbiguityDetected( GlobalAmbiguityContext context )
		{
			// This override adds no behaviour; ambiguity handling is exactly the base class's, and
			// the method only gives the language a place to intercept it.
			base.OnGlobalAmbiguityDetected( context );
		}

		#endregion //OnGlobalAmbiguityDetected

		#endregion // Methods
		
		#region SR

		/// <summary>
		/// Passing a null literal where a params object[] is expected binds as a null array, not as
		/// an array holding one null. The resource accessor therefore receives args == null for
		/// plain lookups.
		/// </summary>
		internal static string GetString(string name)
		{
			return TSqlLanguage.GetString(name, null);
		}
		/// <summary>
		/// All resource text used by the error aliases flows through here to the global SR
		/// accessor. What happens for a missing key or mismatched format arguments is decided
		/// there, not in this class.
		/// </summary>
		internal static string GetString(string name, params object[] args)
		{
			 return global::SR.GetString(name, args);
		}
		/// <summary>
		/// A single lock object is created once with the type's static initialization and shared by
		/// every TSqlLanguage instance.
		/// </summary>
		private static object _syncLock = new object();
		#endregion //SR

		
	} // TSqlLanguage

	#endregion //TSqlLanguage Class
}
