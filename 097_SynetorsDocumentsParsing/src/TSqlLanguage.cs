/*
 * Fills a grammar's nonterminal symbol table for T-SQL. Each production name is registered under a
 * fixed integer id, some symbols then get per-symbol flags, and a few symbols are told to skip
 * error recovery for specific symbols. Registration comes first because the closing block fetches
 * symbols back by name, both through the collection indexer and through grammar.SymbolFromName.
 * Two of the names resolved there, WithCommonTableExpressions and _computeContent, are added
 * earlier in the same method. The token and keyword names resolved at the end are not added here,
 * so the method relies on the grammar already holding them.
 */
using Synetors.Documents.Parsing.SymbolTable;
#pragma warning disable 0168
#pragma warning disable 1591


namespace Synetors.Documents.Parsing
{
    using Resources = Synetors.Documents.Parsing.Utility.Resources;

    public sealed partial class TSqlLanguage : LanguageBase
    {

        /// <summary>
        /// Works on the grammar passed in and returns nothing, so the results are visible only
        /// through grammar.NonTerminalSymbols afterwards. As a static method it keeps no state of
        /// its own beyond that grammar.
        /// </summary>
        private static void CreateNonTerminalSymbols(Grammar grammar)
        {
        	// The collection is cached in a local so that every Add and the later indexer lookups
        	// work on one collection reference taken from the grammar.
        	NonTerminalSymbolCollection nonTerminalSymbols = grammar.NonTerminalSymbols;
        	// Ids are explicit and not consecutive. TSqlScript takes 408, TSqlBatch jumps to 411
        	// and GoStatement to 413. An id is therefore never derived from a symbol's position in
        	// this list, and a new entry must be given its id explicitly.
        	nonTerminalSymbols.Add("TSqlScript", 408);
        	// Add returns the new symbol. The result is kept in a local only when a flag is set
        	// right after, as with PreventPruning here; plain registrations discard it.
        	NonTerminalSymbol val_TSqlBatch = nonTerminalSymbols.Add("TSqlBatch", 411);
        	val_TSqlBatch.PreventPruning = true;
        	nonTerminalSymbols.Add("GoStatement", 413);
        	nonTerminalSymbols.Add("_statement", 414);
        	nonTerminalSymbols.Add("_statementExpression", 415);
        	nonTerminalSymbols.Add("_createProceduceStatement", 416);
        	// HasPriority is set on this semicolon variant only. The _createProceduceStatement
        	// entry just above (416) is not flagged here, so the flag separates the two forms.
        	NonTerminalSymbol val__createProceduceStatementWithSemicolon = nonTerminalSymbols.Add("_createProceduceStatementWithSemicolon", 417);
        	val__createProceduceStatementWithSemicolon.HasPriority = true;
        	nonTerminalSymbols.Add("UseStatement", 418);
        	nonTerminalSymbols.Add("PrintStatement", 419);
        	nonTerminalSymbols.Add("BeginEndBlockStatement", 420);
        	nonTerminalSymbols.Add("StatementList", 421);
        	nonTerminalSymbols.Add("ExpressionName", 422);
        	nonTerminalSymbols.Add("ColumnAlias", 423);
        	nonTerminalSymbols.Add("ColumnAliasList", 424);
        	nonTerminalSymbols.Add("_schemaObjectNameList", 426);
        	nonTerminalSymbols.Add("SchemaObjectName", 428);
        	nonTerminalSymbols.Add("_schemObjectNamePortion", 429);
        	nonTerminalSymbols.Add("_oneOrMoreDotSeparatedIdentifierTokens", 430);
        	nonTerminalSymbols.Add("_oneOrMoreCommaSeparatedIdentifierTokens", 432);
        	nonTerminalSymbols.Add("_constant", 434);
        	nonTerminalSymbols.Add("_numericConstant", 435);
        	nonTerminalSymbols.Add("StringLiteral", 436);
        	nonTerminalSymbols.Add("StringLiteralDoubleQuoteToken", 437);
        	nonTerminalSymbols.Add("StringLiteralToken", 438);
        	nonTerminalSymbols.Add("_identifierResolved", 439);
        	nonTerminalSymbols.Add("_assignmentOperator", 440);
        	// _dataType is marked to suppress ambiguity warnings, while the following SqlDataType
        	// is given priority instead. The flags sit on different symbol objects, so changing
        	// one leaves the other as it is.
        	NonTerminalSymbol val__dataType = nonTerminalSymbols.Add("_dataType", 441);
        	val__dataType.SuppressAmbiguityWarnings = true;
        	// SqlDataType (442) is one of three symbols in this method that get HasPriority. The
        	// other two are the semicolon procedure variant and _ifNoElseStatement.
        	NonTerminalSymbol val_SqlDataType = nonTerminalSymbols.Add("SqlDataType", 442);
        	val_SqlDataType.HasPriority = true;
        	nonTerminalSymbols.Add("XmlDataType", 443);
        	// UserDataType (444) is flagged PreventPruning, while XmlDataType (443), registered
        	// just before it, is left with no flag.
        	NonTerminalSymbol val_UserDataType = nonTerminalSymbols.Add("UserDataType", 444);
        	val_UserDataType.PreventPruning = true;
        	nonTerminalSymbols.Add("_primaryExpression", 445);
        	nonTerminalSymbols.Add("ParenthesisExpression", 446);
        	nonTerminalSymbols.Add("Subquery", 447);
        	nonTerminalSymbols.Add("_unaryExpression", 448);
        	nonTerminalSymbols.Add("PlusExpression", 449);
        	nonTerminalSymbols.Add("NegateExpression", 450);
        	nonTerminalSymbols.Add("BitwiseNotExpression", 451);
        	nonTerminalSymbols.Add("_multiplyExpression", 452);
        	nonTerminalSymbols.Add("MultiplyExpression", 453);
        	nonTerminalSymbols.Add("DivideExpression", 454);
        	nonTerminalSymbols.Add("ModuloExpression", 455);
        	nonTerminalSymbols.Add("_addExpression", 456);
        	nonTerminalSymbols.Add("AddExpression", 457);
        	nonTerminalSymbols.Add("SubtractExpression", 458);
        	nonTerminalSymbols.Add("BitwiseAndExpression", 459);
        	nonTerminalSymbols.Add("BitwiseOrExpression", 460);
        	nonTerminalSymbols.Add("BitwiseXorExpression", 461);
        	nonTerminalSymbols.Add("_subqueryExpression", 462);
        	nonTerminalSymbols.Add("AllExpression", 463);
        	nonTerminalSymbols.Add("AnyExpression", 464);
        	nonTerminalSymbols.Add("SomeExpression", 465);
        	nonTerminalSymbols.Add("_relationalExpression", 466);
        	nonTerminalSymbols.Add("ExistsExpression", 467);
        	nonTerminalSymbols.Add("EqualsExpression", 468);
        	nonTerminalSymbols.Add("NotEqualsExpression", 469);
        	nonTerminalSymbols.Add("GreaterThanExpression", 470);
        	nonTerminalSymbols.Add("GreaterThanOrEqualExpression", 471);
        	nonTerminalSymbols.Add("LessThanExpression", 472);
        	nonTerminalSymbols.Add("LessThanOrEqualExpression", 473);
        	nonTerminalSymbols.Add("NotGreaterThanExpression", 474);
        	nonTerminalSymbols.Add("NotLessThanExpression", 475);
        	nonTerminalSymbols.Add("BetweenExpression", 476);
        	nonTerminalSymbols.Add("NotBetweenExpression", 477);
        	nonTerminalSymbols.Add("InExpression", 478);
        	nonTerminalSymbols.Add("NotInExpression", 479);
        	nonTerminalSymbols.Add("_inPredicateContents", 480);
        	nonTerminalSymbols.Add("ValuesExpression", 481);
        	nonTerminalSymbols.Add("LikeExpression", 483);
        	nonTerminalSymbols.Add("NotLikeExpression", 484);
        	nonTerminalSymbols.Add("IsNullExpression", 485);
        	nonTerminalSymbols.Add("IsNotNullExpression", 486);
        	nonTerminalSymbols.Add("_notExpression", 487);
        	nonTerminalSymbols.Add("NotExpression", 488);
        	nonTerminalSymbols.Add("_andExpression", 489);
        	nonTerminalSymbols.Add("AndExpression", 490);
        	nonTerminalSymbols.Add("_orExpression", 491);
        	nonTerminalSymbols.Add("OrExpression", 492);
        	nonTerminalSymbols.Add("_expression", 493);
        	nonTerminalSymbols.Add("_logicalExpression", 494);
        	nonTerminalSymbols.Add("_nonLogicalExpression", 495);
        	nonTerminalSymbols.Add("_oneOrMoreExpressions", 496);
        	nonTerminalSymbols.Add("FullTextPredicate", 498);
        	nonTerminalSymbols.Add("FullTextColumns", 499);
        	nonTerminalSymbols.Add("FunctionCall", 501);
        	nonTerminalSymbols.Add("_oneOrMoreCommaSeparatedArguments", 502);
        	// Argument is one of many PreventPruning symbols. These are scattered through the list
        	// rather than grouped, so searching for the property name is the reliable way to find
        	// each flagged symbol.
        	NonTerminalSymbol val_Argument = nonTerminalSymbols.Add("Argument", 504);
        	val_Argument.PreventPruning = true;
        	nonTerminalSymbols.Add("_functionName", 505);
        	nonTerminalSymbols.Add("_callTarget", 506);
        	// IdentifiersCallTarget (507) and ExpressionCallTarget (510) are flagged
        	// PreventPruning. UserDefinedTypeCallTarget and UserDefinedTypePropertyAccess,
        	// registered between them, are not.
        	NonTerminalSymbol val_IdentifiersCallTarget = nonTerminalSymbols.Add("IdentifiersCallTarget", 507);
        	val_IdentifiersCallTarget.PreventPruning = true;
        	nonTerminalSymbols.Add("UserDefinedTypeCallTarget", 508);
        	nonTerminalSymbols.Add("UserDefinedTypePropertyAccess", 509);
        	NonTerminalSymbol val_ExpressionCallTarget = nonTerminalSymbols.Add("ExpressionCallTarget", 510);
        	val_ExpressionCallTarget.PreventPruning = true;
        	nonTerminalSymbols.Add("_scalarFunction", 511);
        	nonTerminalSymbols.Add("_aggregateFunction", 512);
        	nonTerminalSymbols.Add("_castFunction", 513);
        	NonTerminalSymbol val_OpenRowsetDataModificationTarget = nonTerminalSymbols.Add("OpenRowsetDataModificationTarget", 514);
        	val_OpenRowsetDataModificationTarget.PreventPruning = true;
        	nonTerminalSymbols.Add("_rowsetTableSource", 515);
        	nonTerminalSymbols.Add("AdhocTableSource", 516);
        	nonTerminalSymbols.Add("AdhocDataSource", 517);
        	nonTerminalSymbols.Add("_providerName", 518);
        	nonTerminalSymbols.Add("OpenQueryTableSource", 519);
        	nonTerminalSymbols.Add("_linkedServerName", 520);
        	nonTerminalSymbols.Add("OpenRowsetTableSource", 521);
        	// OpenRowsetProvider, OpenRowsetDataSource and OpenRowsetQuery (522–524) are each
        	// flagged through their own local. A flag set on one symbol object does not carry over
        	// to the next Add.
        	NonTerminalSymbol val_OpenRowsetProvider = nonTerminalSymbols.Add("OpenRowsetProvider", 522);
        	val_OpenRowsetProvider.PreventPruning = true;
        	NonTerminalSymbol val_OpenRowsetDataSource = nonTerminalSymbols.Add("OpenRowsetDataSource", 523);
        	val_OpenRowsetDataSource.PreventPruning = true;
        	NonTerminalSymbol val_OpenRowsetQuery = nonTerminalSymbols.Add("OpenRowsetQuery", 524);
        	val_OpenRowsetQuery.PreventPruning = true;
        	nonTerminalSymbols.Add("BulkOpenRowset", 525);
        	nonTerminalSymbols.Add("_bulkOptionsSubClause", 526);
        	nonTerminalSymbols.Add("SimpleBulkInsertOption", 528);
        	nonTerminalSymbols.Add("_bulkOptionsOrderSubClause", 530);
        	// OpenXmlTableSource and _primaryTableSource (546) use SuppressAmbiguityWarnings
        	// rather than PreventPruning. No symbol in this method receives both of those flags.
        	NonTerminalSymbol val_OpenXmlTableSource = nonTerminalSymbols.Add("OpenXmlTableSource", 531);
        	val_OpenXmlTableSource.SuppressAmbiguityWarnings = true;
        	nonTerminalSymbols.Add("_schemaDeclaration", 532);
        	nonTerminalSymbols.Add("SchemaDeclarationItem", 534);
        	nonTerminalSymbols.Add("_colType", 535);
        	nonTerminalSymbols.Add("_dataSource", 536);
        	nonTerminalSymbols.Add("_userId", 537);
        	nonTerminalSymbols.Add("_password", 538);
        	nonTerminalSymbols.Add("_providerString", 539);
        	nonTerminalSymbols.Add("_dataFile", 540);
        	nonTerminalSymbols.Add("_formatFilePath", 541);
        	nonTerminalSymbols.Add("_queryString", 542);
        	nonTerminalSymbols.Add("_fileName", 543);
        	nonTerminalSymbols.Add("_codePage", 544);
        	nonTerminalSymbols.Add("_xmlPath", 545);
        	NonTerminalSymbol val__primaryTableSource = nonTerminalSymbols.Add("_primaryTableSource", 546);
        	val__primaryTableSource.SuppressAmbiguityWarnings = true;
        	NonTerminalSymbol val_SchemaObjectTableSource = nonTerminalSymbols.Add("SchemaObjectTableSource", 547);
        	val_SchemaObjectTableSource.PreventPruning = true;
        	nonTerminalSymbols.Add("_schemaObjectTableSourceSuffix", 548);
        	nonTerminalSymbols.Add("QueryDerivedTable", 549);
        	nonTerminalSymbols.Add("VariableTableSource", 550);
        	nonTerminalSymbols.Add("VariableFunctionCall", 551);
        	nonTerminalSymbols.Add("_tableAliasClause", 552);
        	nonTerminalSymbols.Add("TableAlias", 553);
        	nonTerminalSymbols.Add("_complexTableSource", 554);
        	nonTerminalSymbols.Add("PivotedTableSource", 555);
        	nonTerminalSymbols.Add("_pivotClause", 556);
        	NonTerminalSymbol val_PivotColumn = nonTerminalSymbols.Add("PivotColumn", 557);
        	val_PivotColumn.PreventPruning = true;
        	nonTerminalSymbols.Add("InColumns", 558);
        	nonTerminalSymbols.Add("UnpivotedTableSource", 559);
        	nonTerminalSymbols.Add("_unpivotClause", 560);
        	NonTerminalSymbol val_ValueColumn = nonTerminalSymbols.Add("ValueColumn", 561);
        	val_ValueColumn.PreventPruning = true;
        	nonTerminalSymbols.Add("QualifiedJoin", 562);
        	nonTerminalSymbols.Add("UnqualifiedJoin", 563);
        	nonTerminalSymbols.Add("JoinParenthesis", 564);
        	nonTerminalSymbols.Add("_tableSource", 565);
        	nonTerminalSymbols.Add("_joinType", 566);
        	nonTerminalSymbols.Add("_joinHint", 567);
        	nonTerminalSymbols.Add("TableSampleClause", 568);
        	nonTerminalSymbols.Add("SampleNumberClause", 569);
        	nonTerminalSymbols.Add("RepeatSeedClause", 570);
        	nonTerminalSymbols.Add("_tableHint", 571);
        	nonTerminalSymbols.Add("IndexTableHint", 572);
        	nonTerminalSymbols.Add("SimpleTableHint", 574);
        	nonTerminalSymbols.Add("WithTableHintsClause", 575);
        	nonTerminalSymbols.Add("_indexValue", 577);
        	nonTerminalSymbols.Add("_groupBySpec", 578);
        	nonTerminalSymbols.Add("_groupByItem", 580);
        	nonTerminalSymbols.Add("_nonGroupingSetsGroupByItem", 581);
        	NonTerminalSymbol val_ExpressionGroupingSpecification = nonTerminalSymbols.Add("ExpressionGroupingSpecification", 582);
        	val_ExpressionGroupingSpecification.PreventPruning = true;
        	nonTerminalSymbols.Add("RollupGroupingSpecification", 583);
        	nonTerminalSymbols.Add("CubeGroupingSpecification", 584);
        	nonTerminalSymbols.Add("_compositeElementList", 585);
        	nonTerminalSymbols.Add("CompositeGroupingSpecification", 587);
        	nonTerminalSymbols.Add("GroupingSetsGroupingSpecification", 589);
        	nonTerminalSymbols.Add("IfStatement", 591);
        	// _ifNoElseStatement is the only symbol here given two flags, HasPriority and
        	// SuppressAmbiguityWarnings, both set on the same local before the next Add.
        	// _ifWithElseStatement (593), right after it, gets neither.
        	NonTerminalSymbol val__ifNoElseStatement = nonTerminalSymbols.Add("_ifNoElseStatement", 592);
        	val__ifNoElseStatement.HasPriority = true;
        	val__ifNoElseStatement.SuppressAmbiguityWarnings = true;
        	nonTerminalSymbols.Add("_ifWithElseStatement", 593);
        	nonTerminalSymbols.Add("ElseClause", 594);
        	nonTerminalSymbols.Add("DropProcedureStatement", 595);
        	nonTerminalSymbols.Add("DropTableStatement", 596);
        	nonTerminalSymbols.Add("CreateProcedureStatement", 597);
        	nonTerminalSymbols.Add("_procedureSuffixTSql", 598);
        	nonTerminalSymbols.Add("_procedureSuffixClr", 599);
        	nonTerminalSymbols.Add("_procedureKeywordResolved", 600);
        	nonTerminalSymbols.Add("_procedureParameterList", 601);
        	nonTerminalSymbols.Add("_procedureParameters", 602);
        	NonTerminalSymbol val_ProcedureReference = nonTerminalSymbols.Add("ProcedureReference", 604);
        	val_ProcedureReference.PreventPruning = true;
        	nonTerminalSymbols.Add("_semicolonNumberClause", 605);
        	nonTerminalSymbols.Add("MethodSpecifier", 606);
        	nonTerminalSymbols.Add("ProcedureParameter", 607);
        	nonTerminalSymbols.Add("ProcedureOptionsClause", 608);
        	NonTerminalSymbol val_ProcedureOption = nonTerminalSymbols.Add("ProcedureOption", 610);
        	val_ProcedureOption.PreventPruning = true;
        	nonTerminalSymbols.Add("ExecuteAsClause", 611);
        	nonTerminalSymbols.Add("InsertStatement", 612);
        	nonTerminalSymbols.Add("_insertStatementSuffix", 613);
        	nonTerminalSymbols.Add("InsertColumnList", 614);
        	// OutputClause suppresses ambiguity warnings. InsertStatement, DeleteStatement and
        	// UpdateStatement get no flag during registration and are adjusted only in the
        	// error-recovery block at the end.
        	NonTerminalSymbol val_OutputClause = nonTerminalSymbols.Add("OutputClause", 615);
        	val_OutputClause.SuppressAmbiguityWarnings = true;
        	nonTerminalSymbols.Add("_insertSource", 616);
        	nonTerminalSymbols.Add("ValuesInsertSource", 617);
        	nonTerminalSymbols.Add("RowValue", 619);
        	nonTerminalSymbols.Add("_insertValue", 621);
        	nonTerminalSymbols.Add("DeleteStatement", 622);
        	nonTerminalSymbols.Add("UpdateStatement", 623);
        	nonTerminalSymbols.Add("DataModificationTopRowFilter", 624);
        	nonTerminalSymbols.Add("_dataModificationTarget", 625);
        	nonTerminalSymbols.Add("VariableDataModificationTarget", 626);
        	NonTerminalSymbol val_SchemaObjectDataModificationTarget = nonTerminalSymbols.Add("SchemaObjectDataModificationTarget", 627);
        	val_SchemaObjectDataModificationTarget.PreventPruning = true;
        	nonTerminalSymbols.Add("_updateSetSubClause", 628);
        	nonTerminalSymbols.Add("_updateSetColumnOptionsSubClause", 630);
        	nonTerminalSymbols.Add("AssignmentSetClause", 631);
        	NonTerminalSymbol val_FunctionCallSetClause = nonTerminalSymbols.Add("FunctionCallSetClause", 632);
        	val_FunctionCallSetClause.PreventPruning = true;
        	nonTerminalSymbols.Add("_offset", 633);
        	nonTerminalSymbols.Add("_length", 634);
        	nonTerminalSymbols.Add("_optionalFromTableSourceSubClause", 635);
        	nonTerminalSymbols.Add("DataModificationWhereClause", 637);
        	nonTerminalSymbols.Add("_currentOfSubClause", 638);
        	NonTerminalSymbol val_CursorId = nonTerminalSymbols.Add("CursorId", 639);
        	val_CursorId.PreventPruning = true;
        	nonTerminalSymbols.Add("OptionClause", 640);
        	nonTerminalSymbols.Add("_optimizerHint", 642);
        	nonTerminalSymbols.Add("SimpleOptimizerHint", 643);
        	nonTerminalSymbols.Add("OptimizeForOptimizerHint", 644);
        	nonTerminalSymbols.Add("VariableValuePair", 646);
        	nonTerminalSymbols.Add("TableHintsOptimizerHint", 648);
        	// SelectStatement is flagged through val_SelectStatement here. The same name is
        	// fetched again near the end, which is why that second local carries a trailing
        	// underscore.
        	NonTerminalSymbol val_SelectStatement = nonTerminalSymbols.Add("SelectStatement", 650);
        	val_SelectStatement.PreventPruning = true;
        	nonTerminalSymbols.Add("_selectStatementContent", 651);
        	nonTerminalSymbols.Add("WithCommonTableExpressions", 652);
        	nonTerminalSymbols.Add("CommonTableExpression", 654);
        	nonTerminalSymbols.Add("QuerySpecification", 655);
        	nonTerminalSymbols.Add("_querySpecificationQualifiers", 656);
        	nonTerminalSymbols.Add("UniqueRowFilter", 658);
        	nonTerminalSymbols.Add("TopRowFilter", 659);
        	nonTerminalSymbols.Add("IntoClause", 660);
        	nonTerminalSymbols.Add("WhereClause", 661);
        	nonTerminalSymbols.Add("GroupByClause", 662);
        	nonTerminalSymbols.Add("HavingClause", 663);
        	nonTerminalSymbols.Add("_selectList", 664);
        	// SelectColumn skips from _selectList at 664 to 666, and _aliasableSelectColumn then
        	// takes 669. The skipped ids are not assigned anywhere in this method.
        	NonTerminalSymbol val_SelectColumn = nonTerminalSymbols.Add("SelectColumn", 666);
        	val_SelectColumn.PreventPruning = true;
        	nonTerminalSymbols.Add("_aliasableSelectColumn", 669);
        	nonTerminalSymbols.Add("PropertyFieldOrMethod", 670);
        	nonTerminalSymbols.Add("_primaryQuery", 671);
        	nonTerminalSymbols.Add("QueryParenthesis", 672);
        	nonTerminalSymbols.Add("OrderByClause", 673);
        	NonTerminalSymbol val_ExpressionWithSortOrder = nonTerminalSymbols.Add("ExpressionWithSortOrder", 675);
        	val_ExpressionWithSortOrder.PreventPruning = true;
        	nonTerminalSymbols.Add("QueryExpression", 676);
        	nonTerminalSymbols.Add("UnionQueryExpression", 677);
        	nonTerminalSymbols.Add("UnionAllQueryExpression", 678);
        	nonTerminalSymbols.Add("ExceptQueryExpression", 679);
        	nonTerminalSymbols.Add("IntersectQueryExpression", 680);
        	nonTerminalSymbols.Add("_computeContent", 681);
        	nonTerminalSymbols.Add("_computeSubClause", 683);
        	nonTerminalSymbols.Add("_forClause", 684);
        	nonTerminalSymbols.Add("BrowseForClause", 685);
        	nonTerminalSymbols.Add("ReadOnlyForClause", 686);
        	nonTerminalSymbols.Add("UpdateForClause", 687);
        	nonTerminalSymbols.Add("XmlForClause", 688);
        	nonTerminalSymbols.Add("_xml", 689);
        	nonTerminalSymbols.Add("_xmlElementName", 690);
        	nonTerminalSymbols.Add("_namespaceUri", 691);
        	nonTerminalSymbols.Add("_commonDirectives", 692);
        	nonTerminalSymbols.Add("_xmlElementsSubClause", 693);
        	nonTerminalSymbols.Add("DeclareVariableStatement", 694);
        	nonTerminalSymbols.Add("DeclareVariableElement", 696);
        	nonTerminalSymbols.Add("DeclareTableStatement", 697);
        	nonTerminalSymbols.Add("DeclareTableBody", 698);
        	nonTerminalSymbols.Add("_tableTypeDefinition", 699);
        	nonTerminalSymbols.Add("_tableTypeDefinitionSubClause", 701);
        	nonTerminalSymbols.Add("ColumnDefinition", 702);
        	nonTerminalSymbols.Add("ColumnConstraints", 703);
        	nonTerminalSymbols.Add("_columnConstraint", 705);
        	nonTerminalSymbols.Add("NullableConstraint", 706);
        	nonTerminalSymbols.Add("CheckConstraint", 707);
        	nonTerminalSymbols.Add("UniqueConstraint", 708);
        	nonTerminalSymbols.Add("_uniqueConstraintWithClause", 709);
        	nonTerminalSymbols.Add("_indexOption", 711);
        	nonTerminalSymbols.Add("IndexStateOption", 712);
        	nonTerminalSymbols.Add("_indexStateType", 713);
        	nonTerminalSymbols.Add("DataCompressionOption", 714);
        	nonTerminalSymbols.Add("CompressionPartitionsClause", 715);
        	// CompressionPartitionRange (717) is the last symbol flagged during registration; the
        	// entries from 718 up to 728 are plain adds.
        	NonTerminalSymbol val_CompressionPartitionRange = nonTerminalSymbols.Add("CompressionPartitionRange", 717);
        	val_CompressionPartitionRange.PreventPruning = true;
        	nonTerminalSymbols.Add("IndexExpressionOption", 718);
        	nonTerminalSymbols.Add("_tableConstraint", 719);
        	nonTerminalSymbols.Add("_collationName", 720);
        	nonTerminalSymbols.Add("_seed", 721);
        	nonTerminalSymbols.Add("_increment", 722);
        	nonTerminalSymbols.Add("SetLocalVariableStatement", 723);
        	nonTerminalSymbols.Add("_cursorClause", 724);
        	nonTerminalSymbols.Add("_setLocalVariableFlags1", 725);
        	nonTerminalSymbols.Add("_setLocalVariableFlags2", 726);
        	nonTerminalSymbols.Add("_setLocalVariableFlags3", 727);
        	// DropDefaultStatement, id 728, ends the registration phase. Every by-name lookup
        	// below depends on its name having been added above this point.
        	nonTerminalSymbols.Add("DropDefaultStatement", 728);
        	// Second phase: the indexer fetches an already registered symbol by its exact name
        	// string. Renaming an entry above therefore means renaming it here too, or the lookup
        	// no longer matches.
        	NonTerminalSymbol val_GoStatement = nonTerminalSymbols["GoStatement"];
        	// GoStatement gets two suppressions, one per call. Both names passed to SymbolFromName
        	// here, NumericIntegerLiteralToken and SemicolonToken, are not registered in this
        	// method, so the grammar must already hold them.
        	val_GoStatement.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("NumericIntegerLiteralToken"));
        	val_GoStatement.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
        	// InsertStatement, DeleteStatement, UpdateStatement and SelectStatement each suppress
        	// error recovery for the same symbol, WithCommonTableExpressions, registered above
        	// with id 652. The four calls are independent, so covering another statement kind
        	// takes one more lookup and call of the same shape.
        	NonTerminalSymbol val_InsertStatement = nonTerminalSymbols["InsertStatement"];
        	val_InsertStatement.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("WithCommonTableExpressions"));
        	NonTerminalSymbol val_DeleteStatement = nonTerminalSymbols["DeleteStatement"];
        	val_DeleteStatement.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("WithCommonTableExpressions"));
        	NonTerminalSymbol val_UpdateStatement = nonTerminalSymbols["UpdateStatement"];
        	val_UpdateStatement.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("WithCommonTableExpressions"));
        	// A separate local name is needed because val_SelectStatement already exists in this
        	// scope from the PreventPruning step.
        	NonTerminalSymbol val_SelectStatement_ = nonTerminalSymbols["SelectStatement"];
        	val_SelectStatement_.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("WithCommonTableExpressions"));
        	// Here both sides are nonterminals from this method: _selectStatementContent (651)
        	// suppresses recovery for _computeContent (681). The target symbol's id is higher than
        	// the owner's, so id order does not constrain these pairings; only registration before
        	// this block does.
        	NonTerminalSymbol val__selectStatementContent = nonTerminalSymbols["_selectStatementContent"];
        	val__selectStatementContent.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_computeContent"));
        	// TopRowFilter's suppression uses TiesKeyword, another name not added here. As with
        	// the GoStatement calls, it is resolved through the grammar rather than the
        	// nonterminal collection, so it depends on that name already being present.
        	NonTerminalSymbol val_TopRowFilter = nonTerminalSymbols["TopRowFilter"];
        	val_TopRowFilter.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("TiesKeyword"));
        }

    }
}
#pragma warning restore 1591
#pragma warning restore 0168
