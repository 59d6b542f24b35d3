/*
 * Supplies the grammar settings and the error-reporting names for the Transact-SQL language
 * definition. InitializeGrammarProperties sets the grammar's display name, its whitespace pattern
 * and its start symbol. GetErrorAlias maps a grammar symbol's name to a short category, such as
 * statement, expression or table source, for use in error reporting. It first matches exact names,
 * then applies a suffix rule, and otherwise returns null. GetString forwards resource lookups to
 * SR, and every alias except the statement one is fetched through it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Synetors.Documents.Parsing
{
	public sealed partial class TSqlLanguage : LanguageBase
	{
		/// <summary>
		/// Static setup that only writes properties on the given grammar, so it can run on any
		/// Grammar instance before use. It does not check grammar for null.
		/// </summary>
		private static void InitializeGrammarProperties(
			Grammar grammar)
		{
			// language properties
			grammar.Name = "Transact-SQL Language Definition (Synetors)";
			// The pattern matches runs of spaces and tabs only. Line breaks are outside this
			// pattern, so they are not skipped as part of ordinary whitespace here.
			grammar.WhitespacePattern = "[ \\t]+";
			// Parsing starts from the symbol with this resolved id. The id has to match the
			// numbering used by the rest of the grammar definition, so renumbering symbols
			// elsewhere means updating this value.
			grammar.SetStartSymbolResolvedId(731);
		}
		/// <summary>
		/// Turns a grammar symbol into the category name used in error messages, or null when the
		/// symbol has no category. Many helper symbols whose names start with an underscore share
		/// the alias of the public construct they belong to, so an error reports the construct
		/// rather than the internal rule.
		/// </summary>
		protected internal override string GetErrorAlias(
			Symbol symbol)
		{
			// A null symbol triggers a debug failure and then yields null, so release callers get
			// no alias instead of an exception.
			if (symbol == null)
			{
				Synetors.Documents.Utilities.DebugFail("The specified symbol should not be null.");
				return null;
			}

			// The switch compares names exactly and is case sensitive. For example,
			// "SelectStatement" matches, but "selectstatement" falls through to the suffix test
			// below. That test fails too, so the result is null.
			switch (symbol.Name)
			{
					// Script, batch, statement, block and procedure-level symbols all collapse
					// into one category.
					case "TSqlScript":
					case "TSqlBatch":
					case "_statement":
					case "_statementExpression":
					case "UseStatement":
					case "PrintStatement":
					case "BeginEndBlockStatement":
					case "IfStatement":
					case "_createProceduceStatement":
					case "_createProceduceStatementWithSemicolon":
					case "CreateProcedureStatement":
					case "DropProcedureStatement":
					case "DropTableStatement":
					case "DeclareVariableStatement":
					case "DeclareTableStatement":
					case "SetLocalVariableStatement":
					case "InsertStatement":
					case "DeleteStatement":
					case "UpdateStatement":
					case "DropDefaultStatement":
					case "GoStatement":
					case "_ifNoElseStatement":
					case "_ifWithElseStatement":
					case "ElseClause":
					case "StatementList":
					case "MethodSpecifier":
						// This alias is a literal string, not a resource lookup, so it is not
						// localized the way the other categories are.
						return "Statement";

					// Every query form, including the set operators and parenthesized queries, is
					// reported as a query expression.
					case "SelectStatement":
					case "_selectStatementContent":
					case "QueryParenthesis":
					case "QueryExpression":
					case "UnionQueryExpression":
					case "UnionAllQueryExpression":
					case "ExceptQueryExpression":
					case "IntersectQueryExpression":
						return GetString("ErrorAlias_QueryExpression");

					case "WithCommonTableExpressions":
						return GetString("ErrorAlias_With");

					case "UniqueRowFilter":
						return GetString("ErrorAlias_AllOrDistinct");

					case "TopRowFilter":
						return GetString("ErrorAlias_Top");

					case "IntoClause":
						return GetString("ErrorAlias_Into");

					case "WhereClause":
						return GetString("ErrorAlias_Where");

					case "GroupByClause":
						return GetString("ErrorAlias_GroupBy");

					case "HavingClause":
						return GetString("ErrorAlias_Having");

					case "OrderByClause":
						return GetString("ErrorAlias_OrderBy");

					case "CommonTableExpression":
						return GetString("ErrorAlias_CommonTableExpression");

					// Each clause of a query has its own alias here, so an error can name the
					// clause where parsing failed.
					case "_selectList":
						return GetString("ErrorAlias_SelectList");

					case "_computeContent":
					case "_computeSubClause":
						return GetString("ErrorAlias_ComputeSubClause");

					// The shared helper symbol and each specific FOR clause variant report the
					// same FOR category.
					case "_forClause":
					case "BrowseForClause":
					case "ReadOnlyForClause":
					case "UpdateForClause":
					case "XmlForClause":
						return GetString("ErrorAlias_For");

					case "_xml":
						return GetString("ErrorAlias_Xml");

					case "QuerySpecification":
					case "_querySpecificationQualifiers":
					case "_primaryQuery":
						return GetString("ErrorAlias_QuerySpecification");

					// Identifiers, names, aliases, arguments, targets and column lists are grouped
					// under a single name category.
					case "ExpressionName":
					case "ColumnAlias":
					case "ColumnAliasList":
					case "TableAlias":
					case "_schemObjectNamePortion":
					case "_schemaObjectNameList":
					case "SchemaObjectName":
					case "_oneOrMoreDotSeparatedIdentifierTokens":
					case "_oneOrMoreCommaSeparatedIdentifierTokens":
					case "FullTextColumns":
					case "_oneOrMoreCommaSeparatedArguments":
					case "Argument":
					case "_functionName":
					case "_callTarget":
					case "IdentifiersCallTarget":
					case "UserDefinedTypeCallTarget":
					case "UserDefinedTypePropertyAccess":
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
					case "_insertStatementSuffix":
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
						return GetString("ErrorAlias_Name");

					case "_tableTypeDefinition":
					case "_tableTypeDefinitionSubClause":
						return GetString("ErrorAlias_TableTypeDefinition");

					case "ColumnDefinition":
						return GetString("ErrorAlias_ColumnDefinition");

					// The general constraint helper and each specific column constraint share one
					// alias.
					case "ColumnConstraints":
					case "_columnConstraint":
					case "NullableConstraint":
					case "CheckConstraint":
					case "UniqueConstraint":
					case "_uniqueConstraintWithClause":
						return GetString("ErrorAlias_ColumnConstraints");

					case "QualifiedJoin":
					case "UnqualifiedJoin":
					case "JoinParenthesis":
						return GetString("ErrorAlias_Join");

					case "_joinType":
						return GetString("ErrorAlias_JoinType");

					case "_joinHint":
					case "_optimizerHint":
					case "SimpleOptimizerHint":
					case "OptimizeForOptimizerHint":
					case "TableHintsOptimizerHint":
						return GetString("ErrorAlias_Hint");

					case "PropertyFieldOrMethod":
						return GetString("ErrorAlias_PropertyFieldOrMethod");

					case "_procedureKeywordResolved":
						return GetString("ErrorAlias_ProcedureOrProc");

					case "ExecuteAsClause":
						return GetString("ErrorAlias_ExecuteClause");

					case "_procedureParameters":
					case "_procedureParameterList":
					case "ProcedureParameter":
						return GetString("ErrorAlias_Parameter");

					case "OutputClause":
						return GetString("ErrorAlias_OutputClause");

					case "OptionClause":
						return GetString("ErrorAlias_OptionClause");

					case "_updateSetSubClause":
						return GetString("ErrorAlias_SetClause");

					case "_currentOfSubClause":
						return GetString("ErrorAlias_CurrentOf");

					case "CursorId":
					case "_cursorClause":
						return GetString("ErrorAlias_Cursor");

					// Rowset, ad hoc, OPENQUERY/OPENXML, derived, variable, pivoted and insert
					// sources are all reported as a table source.
					case "OpenRowsetDataModificationTarget":
					case "_rowsetTableSource":
					case "AdhocTableSource":
					case "AdhocDataSource":
					case "OpenQueryTableSource":
					case "OpenRowsetTableSource":
					case "OpenRowsetDataSource":
					case "BulkOpenRowset":
					case "OpenXmlTableSource":
					case "_primaryTableSource":
					case "SchemaObjectTableSource":
					case "QueryDerivedTable":
					case "VariableTableSource":
					case "_complexTableSource":
					case "PivotedTableSource":
					case "UnpivotedTableSource":
					case "_tableSource":
					case "_insertSource":
					case "_optionalFromTableSourceSubClause":
						return GetString("ErrorAlias_TableSource");

					case "ValuesInsertSource":
					case "RowValue":
					case "_insertValue":
						return GetString("ErrorAlias_Values");

					case "TableSampleClause":
						return GetString("ErrorAlias_TableSampleClause");

					case "SampleNumberClause":
						return GetString("ErrorAlias_SampleNumber");

					case "RepeatSeedClause":
						return GetString("ErrorAlias_Repeatable");

					case "DataCompressionOption":
						return GetString("ErrorAlias_DataCompression");

					case "IndexExpressionOption":
						return GetString("ErrorAlias_FillFactor");

					case "CompressionPartitionsClause":
						return GetString("ErrorAlias_OnPartitions");

					case "_tableConstraint":
						return GetString("ErrorAlias_TableConstraint");

					case "_tableHint":
					case "IndexTableHint":
					case "SimpleTableHint":
					case "WithTableHintsClause":
						return GetString("ErrorAlias_TableHint");

					// Bulk, procedure, XML, index and SET-flag options all map to one generic
					// option category.
					case "_bulkOptionsSubClause":
					case "SimpleBulkInsertOption":
					case "ProcedureOptionsClause":
					case "ProcedureOption":
					case "_commonDirectives":
					case "_xmlElementsSubClause":
					case "_indexOption":
					case "IndexStateOption":
					case "_indexStateType":
					case "_setLocalVariableFlags1":
					case "_setLocalVariableFlags2":
					case "_setLocalVariableFlags3":
						return GetString("ErrorAlias_Option");

					// Literal tokens and the helper symbols holding quoted values, such as paths,
					// names and connection parts, are reported as a constant or literal.
					case "_constant":
					case "_numericConstant":
					case "StringLiteral":
					case "StringLiteralDoubleQuoteToken":
					case "StringLiteralToken":
					case "_dataSource":
					case "_userId":
					case "_password":
					case "_providerString":
					case "_dataFile":
					case "_formatFilePath":
					case "_queryString":
					case "_fileName":
					case "_codePage":
					case "_xmlPath":
					case "_xmlElementName":
					case "_namespaceUri":
					case "_collationName":
						return GetString("ErrorAlias_ConstantOrLiteral");

					case "_indexValue":
						return GetString("ErrorAlias_NumericValueOrIdentifier");

					// These symbols take a numeric value only, unlike _indexValue above, which
					// also accepts an identifier.
					case "_semicolonNumberClause":
					case "_offset":
					case "_length":
					case "_seed":
					case "_increment":
						return GetString("ErrorAlias_NumericValue");

					case "_identifierResolved":
						return GetString("ErrorAlias_Identifier");

					case "_assignmentOperator":
						return GetString("ErrorAlias_Operator");

					case "_dataType":
					case "SqlDataType":
					case "XmlDataType":
					case "UserDataType":
					case "_colType":
						return GetString("ErrorAlias_DataType");

					// All operator levels, from primary and unary through AND/OR, plus predicates
					// and grouping specifications, are reported as an expression. Listing them
					// explicitly also covers names such as "_notExpression" that the suffix rule
					// would catch anyway.
					case "_primaryExpression":
					case "ParenthesisExpression":
					case "Subquery":
					case "_unaryExpression":
					case "PlusExpression":
					case "NegateExpression":
					case "BitwiseNotExpression":
					case "_multiplyExpression":
					case "MultiplyExpression":
					case "DivideExpression":
					case "ModuloExpression":
					case "_addExpression":
					case "AddExpression":
					case "SubtractExpression":
					case "BitwiseAndExpression":
					case "BitwiseOrExpression":
					case "BitwiseXorExpression":
					case "_subqueryExpression":
					case "AllExpression":
					case "AnyExpression":
					case "SomeExpression":
					case "ExistsExpression":
					case "_relationalExpression":
					case "EqualsExpression":
					case "NotEqualsExpression":
					case "GreaterThanExpression":
					case "GreaterThanOrEqualExpression":
					case "LessThanExpression":
					case "LessThanOrEqualExpression":
					case "NotGreaterThanExpression":
					case "NotLessThanExpression":
					case "BetweenExpression":
					case "NotBetweenExpression":
					case "InExpression":
					case "NotInExpression":
					case "_inPredicateContents":
					case "ValuesExpression":
					case "LikeExpression":
					case "NotLikeExpression":
					case "IsNullExpression":
					case "IsNotNullExpression":
					case "_notExpression":
					case "NotExpression":
					case "_andExpression":
					case "AndExpression":
					case "_orExpression":
					case "OrExpression":
					case "_expression":
					case "_nonLogicalExpression":
					case "_oneOrMoreExpressions":
					case "ExpressionGroupingSpecification":
					case "RollupGroupingSpecification":
					case "CubeGroupingSpecification":
					case "_compositeElementList":
					case "CompositeGroupingSpecification":
					case "GroupingSetsGroupingSpecification":
					case "DataModificationTopRowFilter":
					case "DataModificationWhereClause":
					case "ExpressionWithSortOrder":
					case "CompressionPartitionRange":
						return GetString("ErrorAlias_Expression");

					// Direct, scalar, aggregate, cast and variable method calls, plus SET clauses
					// made of a function call, count as functions.
					case "FunctionCall":
					case "_scalarFunction":
					case "_aggregateFunction":
					case "_castFunction":
					case "VariableFunctionCall":
					case "FunctionCallSetClause":
						return GetString("ErrorAlias_Function");

					case "FullTextPredicate":
						return GetString("ErrorAlias_Predicate");

					case "_procedureSuffixTSql":
					case "_procedureSuffixClr":
						return GetString("ErrorAlias_AsProcedureBody");

					// Raw token, comment and string-part symbols explicitly get no alias. None of
					// these names ends with "Expression" or "Literal", so the result is the same
					// null that the final return would give.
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
						return null;
			}

			// Fallback for names that are not listed above. Any name ending in "Expression" or
			// "Literal", compared without regard to case, counts as an expression. For example, an
			// unlisted "CaseExpression" or "FooLITERAL" would return the expression alias.
			if ( symbol.Name.EndsWith("Expression", StringComparison.InvariantCultureIgnoreCase) ||
				symbol.Name.EndsWith("Literal", StringComparison.InvariantCultureIgnoreCase) )
			{
				return GetString("ErrorAlias_Expression");
			}

			// Any symbol that matches neither a listed name nor a suffix gets no alias.
			return null;
		}

		/// <summary>
		/// Adds no handling of its own and passes the ambiguity context straight to the base
		/// implementation.
		/// </summary>
		protected internal override void OnGlobalAmbiguityDetected(
			GlobalAmbiguityContext context)
		{
			base.OnGlobalAmbiguityDetected(context);
		}
		private static object _syncLock = new object();
		/// <summary>
		/// Passing a bare null to the params overload binds it as the array itself, so args is null
		/// rather than an array holding one null.
		/// </summary>
		internal static string GetString(string name)
		{
			return GetString(name, null);
		}

		/// <summary>
		/// Resolves the named resource through SR, with args as the formatting arguments. Every
		/// resource-based error alias above comes through here.
		/// </summary>
		internal static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}
	}
}
