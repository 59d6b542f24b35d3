using System;
using System.Linq;
using System.Text;

namespace Synetors.Documents.Parsing
{    
    /// <summary>
    /// A language object that defines how language-specific functions.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Synetors.Documents.Parsing.LanguageGenerator", "13.1.0.9000")]
    public sealed partial class VisualBasicLanguage : LanguageBase
    {
        #region Collection Initialization
        private static void InitializeGrammarProperties(Grammar grammar)
        {
            grammar.Name = "VB Language Definition";
            grammar.WhitespacePattern = @"[ \t]+";
            grammar.SetStartSymbolResolvedId(750);
        }
        #endregion

        #region Overrides

        #region GetErrorAlias

        /// <summary>
        /// Gets the alias for a symbol that can be used in error messages in place of the symbol's name.
        /// </summary>
        /// <param name="symbol">The symbol to retrieve the alias for.</param>
        /// <returns>Returns null if there is not a more friendly alias for the symbol in the current language.</returns>
        protected internal override string GetErrorAlias(Symbol symbol)
        {
            if (symbol == null)
            {
                Utilities.DebugFail("The specified symbol should not be null.");
                return null;
            }

            switch (symbol.Name)
            {
                case "_autoPropertyPrefix":
                case "_constantMemberModifiers":
                case "_declareProcedurePrefix":
                case "_localModifier":
                case "_modifier":
                case "_modifiers":
                case "_modifiersOptional":
                case "ParameterModifier":
                    return GetString("ErrorAlias_Modifier");

                case "_aggregationRangeVariableList":
                case "AggregationRangeVariable":
                    return GetString("ErrorAlias_AggregationExpression");

                case "_aliasClause":
                    return GetString("ErrorAlias_AliasName");

                case "_argument":
                case "_arguments":
                case "_nonOmittedArgument":
                case "OmittedArgument":
                case "NamedArgument":
                case "SimpleArgument":
                case "SimpleArgumentRequired":
                    return GetString("ErrorAlias_ArgumentExpression");

                case "_arrayNameModifier":
                case "_arraySizeInitializationModifier":
                case "_identifierModifiers":
                case "ArrayBoundList":
                    return GetString("ErrorAlias_NullableOrArrayModifier");


                case "_arrayRankSpecifiers":
                case "ArrayRankSpecifier":
                    return GetString("ErrorAlias_ArrayRankSpecifiers");

                case "_arrayHandlingStatement":
                case "_assignmentStatement":
                case "_branchStatement":
                case "_continueStatement":
                case "_errorHandlingStatement":
                case "_eventStatement":
                case "_exitStatement":
                case "_newExpression":
                case "_onErrorPrefix":
                case "_onErrorStatement":
                case "_primaryExpression":
                case "_simpleExpression":
                case "_statement":
                case "_statementCompleted":
                case "_statementSingleLine":
                case "_statementsSingleLine":
                case "_typeExpression":
                case "AddAssignment":
                case "AddHandlerStatement":
                case "AddressOfExpression":
                case "AssignmentStatement":
                case "CallStatement":
                case "ConcatenateAssignment":
                case "ConditionalExpression":
                case "ContinueDoStatement":
                case "ContinueForStatement":
                case "ContinueWhileStatement":
                case "DictionaryAccess":
                case "DivideAssignment":
                case "DoLoopBottomTestBlock":
                case "DoLoopForeverBlock":
                case "DoLoopTopTestBlock":
                case "ElseIfPart":
                case "ElseIfStatement":
                case "ElsePart":
                case "ElseStatement":
                case "EndStatement":
                case "EraseStatement":
                case "ErrorStatement":
                case "ExitDoStatement":
                case "ExitForStatement":
                case "ExitFunctionStatement":
                case "ExitPropertyStatement":
                case "ExitSelectStatement":
                case "ExitSubStatement":
                case "ExitTryStatement":
                case "ExitWhileStatement":
                case "ForBlock":
                case "ForEachBlock":
                case "ForEachStatement":
                case "ForStatement":
                case "GetTypeExpression":
                case "GotoStatement":
                case "IfPart":
                case "IfStatement":
                case "InstanceExpression":
                case "IntegerDivideAssignment":
                case "InvocationExpression":
                case "LabelStatement":
                case "LeftShiftAssignment":
                case "LiteralExpression":
                case "LocalDeclaration":
                case "MemberAccessExpression":
                case "MidAssignment":
                case "MultiLineIfBlock":
                case "MultiplyAssignment":
                case "OnErrorGoToLabelStatement":
                case "OnErrorGoToMinusOneStatement":
                case "OnErrorGoToZeroStatement":
                case "OnErrorResumeNextStatement":
                case "ParenthesizedExpression":
                case "PowerAssignment":
                case "RaiseEventStatement":
                case "ReDimPreserveStatement":
                case "ReDimStatement":
                case "RemoveHandlerStatement":
                case "ResumeNextStatement":
                case "ResumeStatement":
                case "ReturnStatement":
                case "RightShiftAssignment":
                case "SelectBlock":
                case "SelectStatement":
                case "SimpleNameExpression":
                case "SingleLineElsePart":
                case "SingleLineIfPart":
                case "SingleLineIfStatement":
                case "StopStatement":
                case "SyncLockBlock":
                case "SyncLockStatement":
                case "SubtractAssignment":
                case "ThrowStatement":
                case "TryBlock":
                case "TryPart":
                case "TryStatement":
                case "UsingBlock":
                case "UsingStatement":
                case "WhileBlock":
                case "WhileStatement":
                case "WithBlock":
                case "WithStatement":
                    return GetString("ErrorAlias_Statement");

                case "_attributeList":
                case "_attributes":
                case "_attributesOptional":
                case "_globalAttributeList":
                case "_globalAttributes":
                case "_globalAttributesSingleLine":
                case "Attribute":
                case "AttributeBlock":
                case "GlobalAttribute":
                case "GlobalAttributeBlock":
                    return GetString("ErrorAlias_Attribute");

                case "_bound":
                case "_bounds":
                case "RangeArgument":
                    return GetString("ErrorAlias_ArrayBoundInitialization");

                case "_caseClause":
                case "_caseClauses":
                case "_caseIsClause":
                case "CaseBlock":
                case "CaseElseBlock":
                case "CaseElseClause":
                case "CaseElseStatement":
                case "CaseEqualsClause":
                case "CaseGreaterThanClause":
                case "CaseGreaterThanOrEqualClause":
                case "CaseLessThanClause":
                case "CaseLessThanOrEqualClause":
                case "CaseNotEqualsClause":
                case "CaseRangeClause":
                case "CaseStatement":
                case "CaseValueClause":
                    return GetString("ErrorAlias_CaseStatement");

                case "_castTarget":
                    return "CObj";

                case "_classOrStructMemberDeclaration":
                case "_eventMemberDeclaration":
                case "_interfaceMemberDeclaration":
                case "_methodMemberDeclaration":
                case "_moduleMemberDeclaration":
                case "_propertyMemberDeclaration":
                case "AutoPropertyStatement":
                case "ConstantMemberDeclaration":
                case "ConstructorBlock":
                case "ConstructorStatement":
                case "DeclareFunctionStatement":
                case "DeclareSubStatement":
                case "EnumMemberDeclaration":
                case "EventBlock":
                case "EventMemberDeclaration":
                case "EventStatement":
                case "FieldDeclaration":
                case "FunctionBlock":
                case "FunctionStatement":
                case "IncompleteMember":
                case "InterfaceEventStatement":
                case "InterfaceFunctionStatement":
                case "InterfaceIncompleteMember":
                case "InterfacePropertyStatement":
                case "InterfaceSubStatement":
                case "MustOverrideFunctionStatement":
                case "MustOverridePropertyStatement":
                case "MustOverrideSubStatement":
                case "OperatorBlock":
                case "OperatorStatement":
                case "PropertyBlock":
                case "PropertyStatement":
                case "SubBlock":
                case "SubStatement":
                    return GetString("ErrorAlias_TypeMember");

                case "_charsetModifier":
                    return GetString("ErrorAlias_CharsetModifier");

                case "_collectionElement":
                case "_collectionElementList":
                case "_expressions":
                case "_joinConditionList":
                case "_nextExpressionList":
                case "_orderExpressionList":
                case "_ordering":
                case "AscendingOrdering":
                case "CharacterLiteralToken":
                case "DescendingOrdering":
                case "FunctionLambdaHeader":
                case "GetXmlNamespaceExpression":
                case "JoinCondition":
                case "MultiLineFunctionLambdaHeader":
                case "StringLiteralContent":
                case "StringLiteralToken":
                case "SubLambdaHeader":
                case "UsingResources":
                    return GetString("ErrorAlias_Expression");

                case "_collectionRangeVariableDeclarationList":
                case "_expressionRangeVariableDeclarationList":
                case "CollectionRangeVariable":
                case "ExpressionRangeVariable":
                    return GetString("ErrorAlias_QueryExpressionVariableDeclaration");

                case "_commaNewLine":
                case "_typeArityComma":
                    return ",";

                case "_compareOption":
                    return GetString("ErrorAlias_CompareOption");

                case "_constantDeclarators":
                case "_variableDeclarators":
                case "ConstantDeclarator":
                case "VariableDeclarator":
                    return GetString("ErrorAlias_VariableDeclaration");

                case "_constraint":
                case "_constraintInList":
                case "_getTypeTypeName":
                case "_nonArrayType":
                case "_simpleName":
                case "_simpleNameQualified":
                case "_simpleTypeName":
                case "_type":
                case "ArrayType":
                case "BooleanKeyword":
                case "ByteKeyword":
                case "CharKeyword":
                case "ClassConstraint":
                case "ConstraintList":
                case "DateKeyword":
                case "DecimalKeyword":
                case "DoubleKeyword":
                case "GenericName":
                case "IntegerKeyword":
                case "LongKeyword":
                case "NewConstraint":
                case "NullableType":
                case "ObjectKeyword":
                case "PredefinedType":
                case "QualifiedName":
                case "QualifiedOpenTypeName":
                case "SByteKeyword":
                case "ShortKeyword":
                case "SingleKeyword":
                case "StringKeyword":
                case "StructureConstraint":
                case "TypeArgument":
                case "TypeConstraint":
                case "UIntegerKeyword":
                case "ULongKeyword":
                case "UShortKeyword":
                    return GetString("ErrorAlias_Type");

                case "_delegateDeclaration":
                case "_namespaceMemberDeclaration":
                case "_nonModuleDeclaration":
                case "_typeDeclaration":
                case "ClassBlock":
                case "ClassStatement":
                case "DelegateFunctionStatement":
                case "DelegateSubStatement":
                case "EnumBlock":
                case "EnumStatement":
                case "InterfaceBlock":
                case "InterfaceStatement":
                case "ModuleBlock":
                case "ModuleStatement":
                case "NamespaceBlock":
                case "NamespaceStatement":
                case "StructureBlock":
                case "StructureStatement":
                    return GetString("ErrorAlias_TypeOrNamespaceDeclaration");

                case "_elseIfClause":
                    return GetString("ErrorAlias_ElseIf");

                case "_endFunctionStatementNewLine":
                    return "End Function";

                case "_endSubStatementNewLine":
                    return "End Sub";

                case "_eventAccessorDeclaration":
                case "AddHandlerAccessorStatement":
                case "AddHandlerBlock":
                case "RaiseEventHandlerAccessorStatement":
                case "RaiseEventBlock":
                case "RemoveHandlerAccessorStatement":
                case "RemoveHandlerBlock":
                    return GetString("ErrorAlias_EventAccessor");

                case "_eventHandlerSpecifier":
                case "AsNewClause":
                case "SimpleAsClause":
                    return GetString("ErrorAlias_TypeSpecifier");

                case "_fieldInitializer":
                case "_fieldInitializerList":
                case "InferredFieldInitializer":
                case "NamedFieldInitializer":
                    return GetString("ErrorAlias_FieldInitializer");

                case "_fromOrAggregateQueryOperator":
                case "_joinOrGroupJoinQueryOperator":
                case "_queryOperator":
                case "AggregateClause":
                case "DistinctClause":
                case "FromClause":
                case "GroupJoinClause":
                case "JoinClause":
                case "LetQueryOperator":
                case "OrderByClause":
                case "SkipClause":
                case "SkipWhileClause":
                case "TakeClause":
                case "TakeWhileClause":
                case "WhereClause":
                    return GetString("ErrorAlias_QueryBodyClause");

                case "_functionSignature":
                case "_subSignature":
                    return GetString("ErrorAlias_SubOrFunctionSignature");

                case "_globalAttributeTargetType":
                case "GlobalAttributeTarget":
                    return GetString("ErrorAlias_AttributeTarget");

                case "_handlesClauseItems":
                case "HandlesClauseItem":
                    return GetString("ErrorAlias_EventName");

                case "_handlesOrImplements":
                case "HandlesClause":
                    return GetString("ErrorAlias_HandlesOrImplementsClause");

                case "_identifierOrKeyword":
                case "_identifierResolved":
                case "_keyword":
                case "_loopControlVariable":
                case "_memberAccessBase":
                case "_memberAccessExpressionBase":
                case "_memberAccessTypeBase":
                case "_variableIdentifiers":
                case "IdentifierBracketedToken":
                case "IdentifierCSK":
                case "IdentifierToken":
                case "ModifiedIdentifier":
                case "Parameter":
                case "TypeParameter":
                case "XMLNamespaceName":
                    return GetString("ErrorAlias_Identifier");

                case "_implementsClauses":
                case "ImplementsClause":
                case "ImplementsStatement":
                    return GetString("ErrorAlias_ImplementsClause");

                case "_importsClause":
                case "_importsClauses":
                case "_onOff":
                case "_optionCompareStatement":
                case "_optionExplicitStatement":
                case "_optionInferStatement":
                case "_optionStrictStatement":
                case "AliasImportsClause":
                case "ImportsStatement":
                case "MembersImportsClause":
                case "OptionStatement":
                    return GetString("ErrorAlias_ImportsOrOptionStatement");

                case "_interfaceInheritsClauses":
                case "InheritsStatement":
                case "InterfaceInheritsStatement":
                    return GetString("ErrorAlias_InheritsClause");

                case "_implementsList":
                case "InterfaceMemberSpecifier":
                    return GetString("ErrorAlias_InterfaceMember");

                case "_libraryClause":
                    return GetString("ErrorAlias_LibraryName");

                case "_lineTerminatorSingleWithColons":
                case "_preferredLineTerminatorToken":
                case "_optionalLineTerminatorToken":
                case "_statementTerminators":
                case "_statementTerminatorSingle":
                case "LineTerminatorToken":
                case "StatementTerminator":
                    return GetString("ErrorAlias_EndOfStatement");

                case "_loopEndStatement":
                    return GetString("ErrorAlias_Loop");

                case "_objectCreationExpressionInitializer":
                case "CollectionInitializer":
                case "ObjectCollectionInitializer":
                case "ObjectMemberInitializer":
                    return GetString("ErrorAlias_ObjectOrCollectionInitialization");

                case "_overloadableOperator":
                    return GetString("ErrorAlias_OverloadableOperator");

                case "_parameters":
                case "ParameterList":
                    return GetString("ErrorAlias_ParameterList");

                case "_propertyAccessorDeclaration":
                case "GetAccessorStatement":
                case "SetAccessorStatement":
                case "PropertyGetBlock":
                case "PropertySetBlock":
                    return GetString("ErrorAlias_PropertyAccessor");

                case "_typeParameterConstraints":
                case "TypeParameterSingleConstraintClause":
                case "TypeParameterMultipleConstraintClause":
                    return GetString("ErrorAlias_TypeParameterConstraints");

                case "_varianceModifier":
                    return GetString("ErrorAlias_InOrOut");

                case "_whileOrUntil":
                case "UntilClause":
                case "WhileClause":
                    return GetString("ErrorAlias_WhileOrUntilClause");

                case "ArgumentList":
                    return GetString("ErrorAlias_MethodArguments");

                case "Block":
                    return GetString("ErrorAlias_Block");

                case "CatchFilterClause":
                    return GetString("ErrorAlias_CatchFilterClause");

                case "CatchPart":
                case "CatchStatement":
                case "FinallyPart":
                case "FinallyStatement":
                    return GetString("ErrorAlias_CatchOrFinallyBlock");

                case "CharacterLiteralEnd":
                    return "\"";

                case "DateLiteralToken":
                    return GetString("ErrorAlias_DateLiteral");

                case "EndAddHandlerStatement":
                case "EndClassStatement":
                case "EndConstructorStatement":
                case "EndEnumStatement":
                case "EndEventStatement":
                case "EndFunctionStatement":
                case "EndGetStatement":
                case "EndInterfaceStatement":
                case "EndIfStatement":
                case "EndModuleStatement":
                case "EndNamespaceStatement":
                case "EndOperatorStatement":
                case "EndPropertyStatement":
                case "EndRaiseEventStatement":
                case "EndRemoveHandlerStatement":
                case "EndSelectStatement":
                case "EndSetStatement":
                case "EndStructureStatement":
                case "EndSubStatement":
                case "EndSyncLockStatement":
                case "EndTryStatement":
                case "EndUsingStatement":
                case "EndWhileStatement":
                case "EndWithStatement":
                    string endStatement = symbol.Name.Substring(3, symbol.Name.Length - 12);
                    return "End " + endStatement;

                case "EqualsValue":
                    return GetString("ErrorAlias_ValueInitialization");

                case "ForStepClause":
                    return GetString("ErrorAlias_StepClause");

                case "GroupByClause":
                case "SelectClause":
                    return GetString("ErrorAlias_SelectOrGroupClause");

                case "LineContinuationToken":
                    return "_";

                case "NextLabel":
                    return GetString("ErrorAlias_Next");

                case "NextStatement":
                    return GetString("ErrorAlias_NextClause");

                case "FloatingPointLiteralToken":
                case "IntegerLiteralToken":
                    return GetString("ErrorAlias_NumericLiteral");

                case "TypeArgumentList":
                case "TypeArityList":
                    return GetString("ErrorAlias_GenericTypeArguments");

                case "TypeParameterList":
                    return GetString("ErrorAlias_GenericTypeParameters");

                case "CompilationUnit":
                case "PreprocessorEndIfToken":
                case "PreprocessorEndRegionToken":
                case "PreprocessorConstContent":
                case "PreprocessorIfContent":
                case "PreprocessorLabelContent":
                case "SingleLineComment":
                case "UnrecognizedToken":
                    // leave the name as is
                    return null;

                default:
                    if ( symbol.Name.EndsWith( "Expression", StringComparison.InvariantCultureIgnoreCase ) ||
                         symbol.Name.EndsWith( "Literal", StringComparison.InvariantCultureIgnoreCase ) )
                        return GetString( "ErrorAlias_Expression" );

                    if ( symbol.Name.EndsWith( "Name" ) )
                        return GetString( "ErrorAlias_Identifier" );

                    return null;
            }
        }
        #endregion  //GetErrorAlias
        #region InitializeDefaultServices

        /// <summary>
        /// Initializes the built-in services that this language provides.
        /// </summary>
        protected internal override void InitializeDefaultServices()
        {
            base.InitializeDefaultServices();
            this.ServicesManager.RegisterService<IIndentServiceProvider>( new VBIndentProvider() );
        }

        #endregion  //InitializeDefaultServices
        #region OnError

        /// <summary>
        /// Notifies when a parse error has been encountered during the parse.
        /// </summary>
        /// <param name="context">The context for the error.</param>
        protected internal override void OnError( ParseErrorContext context )
        {
            if ( context.Errors.Count == 0 )
                return;

            Diagnostic diagnostic = context.Errors[ 0 ];

            // Check for errors that require special processing.
            string newErrorMessage = null;
            TextSpan newRelativeSpan = diagnostic.RelativeSpan;
            NonTerminalSymbol nonTerminalSymbol = context.Symbol as NonTerminalSymbol;
            if ( nonTerminalSymbol != null && nonTerminalSymbol.IsError )
            {
                switch ( context.Symbol.Name )
                {
                    case "IncompleteMember":
                        MoveDiagnosticBeforeNewLine( context, diagnostic, out newRelativeSpan );
                        newErrorMessage = GetString( "ErrorMessage_IncompleteMember" );
                        break;

                    case "InterfaceIncompleteMember":
                        MoveDiagnosticBeforeNewLine( context, diagnostic, out newRelativeSpan );
                        newErrorMessage = GetString( "ErrorMessage_InterfaceIncompleteMember" );
                        break;

                    default:
                        Utilities.DebugFail( "Unknown error symbol: " + context.Symbol.Name );
                        break;
                }
            }
            else
            {
                switch ( context.Symbol.Name )
                {
                    case "IdentifierToken":
                        if ( context.IsSkipped )
                            newErrorMessage = GetString( "ErrorMessage_UnexpectedIdentifier" );
                        break;
                }
            }

            if ( newErrorMessage != null )
            {
                // Clear the existing error for this token and add a new one with the desired message.
                context.Errors.Clear();
                context.Errors.Add( new Diagnostic( newRelativeSpan, newErrorMessage, diagnostic.Severity ) );
            }
        }
        #endregion  //OnError
        #region OnGlobalAmbiguityDetected

        /// <summary>
        /// Notification that notifies when a subtree with a grammar inconsistency
        /// is encountered. Use this in order to choose the preferred subtree.
        /// </summary>
        /// <param name="context">The context for the global ambiguity.</param>
        protected internal override void OnGlobalAmbiguityDetected( GlobalAmbiguityContext context )
        {
            base.OnGlobalAmbiguityDetected( context );
            NonTerminalSymbol nonTerminalSymbol = context.SubTreeRoot1.Symbol as NonTerminalSymbol;
            if ( nonTerminalSymbol != null && (
                         nonTerminalSymbol.Name == "_variableDeclarators" ||
                        ( nonTerminalSymbol.IsRepetition &&
                          nonTerminalSymbol.Parent.Name == "_variableDeclarators" ) ) )
            {
                if ( context.SubTreeRoot1.ChildCount <= context.SubTreeRoot2.ChildCount )
                    context.PreferredSubTreeRoot = context.SubTreeRoot1;
                else
                    context.PreferredSubTreeRoot = context.SubTreeRoot2;
            }
        }
        #endregion //OnGlobalAmbiguityDetected
        #endregion  //Overrides

        #region Properties

        #region _syncLock

        private static object _syncLock = new object( );
        #endregion  //_syncLock

        #endregion  //Properties

        #region Methods

        #region GetString

        internal static string GetString( string name )
        {
            return GetString( name, null );
        }

        internal static string GetString( string name, params object[] args )
        {
            return global::SR.GetString( name, args );
        }

        #endregion  //GetString

        #region MoveDiagnosticBeforeNewLine

        private static void MoveDiagnosticBeforeNewLine( ParseErrorContext context, Diagnostic diagnostic, out TextSpan newRelativeSpan )
        {
            newRelativeSpan = diagnostic.RelativeSpan;
            if ( context.Span.Start > 0 )
            {
                int lookBackStart = Math.Max( 0, context.Span.Start - 2 );
                var lookBackSpan = new SnapshotSpan( context.SnapshotSpan.Snapshot, lookBackStart, context.Span.Start - lookBackStart );
                string lookBackText = lookBackSpan.GetText();
                if ( lookBackText.EndsWith( "\r\n" ) )
                {
                    if ( diagnostic.RelativeSpan.Start < 2 )
                    {
                        Utilities.DebugFail( "Error moving the diagnostic before the newline." );
                        return;
                    }

                    newRelativeSpan = new TextSpan( diagnostic.RelativeSpan.Start - 2, diagnostic.RelativeSpan.Length );
                }
                else if ( lookBackText.EndsWith( "\n" ) || lookBackText.EndsWith( "\r" ) )
                {
                    if ( diagnostic.RelativeSpan.Start < 1 )
                    {
                        Utilities.DebugFail( "Error moving the diagnostic before the newline." );
                        return;
                    }

                    newRelativeSpan = new TextSpan( diagnostic.RelativeSpan.Start - 1, diagnostic.RelativeSpan.Length );
                }
            }
        }
        #endregion  //MoveDiagnosticBeforeNewLine

        #endregion  //Methods
    }
}
