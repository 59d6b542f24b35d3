/*
 * Registers the C# grammar's named non-terminal symbols on the grammar passed in, pairing each
 * name with a number, then adjusts parser behaviour for a few of them. The symbols are added to
 * the grammar's NonTerminalSymbols collection in groups that follow the structure of the language:
 * compilation unit, literals and names, types, expressions, queries, statements, declarations,
 * attributes and unsafe code. Flags such as PreventPruning, HasPriority, PreventBacktracking and
 * IsError are set on selected symbols through the value each Add call returns. Only after the last
 * Add does the method look symbols up by name and suppress error recovery for specific child
 * symbols, so those lookups can reach names registered anywhere above. It keeps no state of its
 * own beyond what it writes into the grammar.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Synetors.Documents.Parsing
{
    public sealed partial class CSharpLanguage : LanguageBase
    {
        /// <summary>
        /// Adds the non terminal symbols.
        /// </summary>
        /// <param name="grammar">The grammar.</param>
        private static void CreateNonTerminalSymbols(Grammar grammar)
        {
            // The collection is read once, and every registration below goes through this local,
            // so all symbols land in the grammar instance that was passed in. The numeric second
            // argument is written out by hand for each name. The numbers rise in the order of the
            // calls and skip some values, and no number appears twice in this list.
            NonTerminalSymbolCollection symbols = grammar.NonTerminalSymbols;

            // Compilation Unit
            symbols.Add("CompilationUnit", 182);
            // _externAliasDirectives and _usingDirectives are referred to again by their exact
            // strings at the end of the method. There, both CompilationUnit and _namespaceBody
            // suppress error recovery for them, so renaming either string here means changing
            // those lookups as well.
            symbols.Add("_externAliasDirectives", 185);
            symbols.Add("_usingDirectives", 187);

            // Literals and names
            symbols.Add("_literal", 189);
            // Add returns the NonTerminalSymbol it registered, which is why the result can be kept
            // in a local and flagged afterwards. CharacterLiteralExpression and
            // StringLiteralExpression get PreventPruning. Their token counterparts,
            // CharacterLiteralToken, StringLiteralToken and VerbatimStringLiteralToken, are added
            // without any flag.
            NonTerminalSymbol characterLiteralExpression = symbols.Add("CharacterLiteralExpression", 190);
            characterLiteralExpression.PreventPruning = true;
            symbols.Add("CharacterLiteralToken", 191);
            symbols.Add("FalseLiteralExpression", 192);
            symbols.Add("NullLiteralExpression", 193);
            symbols.Add("NumericLiteralExpression", 194);
            NonTerminalSymbol stringLiteralExpression = symbols.Add("StringLiteralExpression", 195);
            stringLiteralExpression.PreventPruning = true;
            symbols.Add("StringLiteralToken", 196);
            symbols.Add("VerbatimStringLiteralToken", 197);
            symbols.Add("TrueLiteralExpression", 198);
            symbols.Add("AliasQualifiedName", 199);
            symbols.Add("GenericName", 200);
            symbols.Add("IdentifierName", 201);
            symbols.Add("_identifierResolved", 202);
            symbols.Add("IdentifierCSK", 203);
            symbols.Add("QualifiedName", 204);
            symbols.Add("_simpleName", 205);
            symbols.Add("UnboundGenericName", 206);
            symbols.Add("_unboundGenericNameSingle", 207);
            symbols.Add("_unboundGenericNameBase", 208);
            symbols.Add("GenericDimensionSpecifier", 209);
            symbols.Add("_rightShift", 211);

            // Types
            symbols.Add("_type", 212);
            symbols.Add("_nonArrayType", 213);
            symbols.Add("PredefinedType", 214);
            symbols.Add("_integralType", 215);
            symbols.Add("NullableType", 216);
            // Setting the property directly on the value returned by Add has the same effect as
            // storing the symbol in a local first. HasPriority is set on exactly five symbols in
            // this method: TypeArgumentList, ObjectInitializerExpression, CastExpression,
            // _ifNoElseStatement and NamedAttributeArgument.
            symbols.Add("TypeArgumentList", 217).HasPriority = true;

            // Expressions
            symbols.Add("_primaryExpression", 219);
            symbols.Add("_primaryNoArrayCreationExpression", 220);
            symbols.Add("ArgumentList", 221);
            symbols.Add("BracketedArgumentList", 222);
            symbols.Add("_arguments", 223);
            symbols.Add("Argument", 225);
            symbols.Add("_argumentValue", 226);
            symbols.Add("NameColon", 227);
            symbols.Add("AnonymousObjectCreationExpression", 228);
            symbols.Add("_anonymousObjectInitializer", 229);
            symbols.Add("_memberDeclaratorList", 230);
            symbols.Add("AnonymousObjectMemberDeclarator", 232);
            symbols.Add("NameEquals", 233);
            symbols.Add("ArrayCreationExpression", 234);
            symbols.Add("BaseExpression", 236);
            symbols.Add("CheckedExpression", 237);
            symbols.Add("CollectionInitializerExpression", 238);
            symbols.Add("DefaultExpression", 239);
            symbols.Add("ElementAccessExpression", 240);
            symbols.Add("InvocationExpression", 241);
            symbols.Add("MemberAccessExpression", 242);
            symbols.Add("MemberInitializerExpression", 243);
            symbols.Add("_initializerValue", 244);
            symbols.Add("ObjectCreationExpression", 245);
            symbols.Add("_objectInitializerExpression", 246);
            // ObjectInitializerExpression and _objectInitializerExpression on the line above
            // differ only by the underscore prefix and the case of the first letter. They are
            // separate symbols with separate numbers, and only the one registered on this line
            // gets HasPriority. Every name lookup in this method uses the exact string, so the two
            // cannot be confused there.
            symbols.Add("ObjectInitializerExpression", 247).HasPriority = true;
            symbols.Add("_memberInitializerExpressionList", 248);
            symbols.Add("ParenthesizedExpression", 249);
            symbols.Add("PostIncrementExpression", 250);
            symbols.Add("PostDecrementExpression", 251);
            symbols.Add("ThisExpression", 252);
            symbols.Add("TypeOfExpression", 253);
            symbols.Add("UncheckedExpression", 254);
            symbols.Add("_unaryExpression", 255);
            symbols.Add("BitwiseNotExpression", 256);
            // CastExpression is the only symbol in the unary-expression group given HasPriority.
            // Its neighbours, such as LogicalNotExpression, NegateExpression and the pre-increment
            // and pre-decrement forms, are added without flags.
            symbols.Add("CastExpression", 257).HasPriority = true;
            symbols.Add("LogicalNotExpression", 258);
            symbols.Add("NegateExpression", 259);
            symbols.Add("PreDecrementExpression", 260);
            symbols.Add("PreIncrementExpression", 261);
            symbols.Add("PlusExpression", 262);
            symbols.Add("_multiplyExpression", 263);
            symbols.Add("DivideExpression", 264);
            symbols.Add("ModuloExpression", 265);
            symbols.Add("MultiplyExpression", 266);
            symbols.Add("_addExpression", 267);
            symbols.Add("AddExpression", 268);
            symbols.Add("SubtractExpression", 269);
            symbols.Add("_shiftExpression", 270);
            symbols.Add("LeftShiftExpression", 271);
            symbols.Add("RightShiftExpression", 272);
            symbols.Add("_relationalExpression", 273);
            symbols.Add("AsExpression", 274);
            symbols.Add("GreaterThanExpression", 275);
            symbols.Add("GreaterThanOrEqualExpression", 276);
            symbols.Add("IsExpression", 277);
            symbols.Add("LessThanExpression", 278);
            symbols.Add("LessThanOrEqualExpression", 279);
            symbols.Add("_equalityExpression", 280);
            symbols.Add("EqualsExpression", 281);
            symbols.Add("NotEqualsExpression", 282);
            symbols.Add("BitwiseAndExpression", 283);
            symbols.Add("ExclusiveOrExpression", 284);
            symbols.Add("BitwiseOrExpression", 285);
            symbols.Add("LogicalAndExpression", 286);
            symbols.Add("LogicalOrExpression", 287);
            symbols.Add("CoalesceExpression", 288);
            symbols.Add("ConditionalExpression", 289);
            symbols.Add("AnonymousMethodExpression", 290);
            symbols.Add("_lambdaExpression", 291);
            symbols.Add("SimpleLambdaExpression", 292);
            symbols.Add("ParenthesizedLambdaExpression", 293);
            symbols.Add("_parenthesizedAnonymousFunctionSignature", 294);
            symbols.Add("ImplicitParameterList", 295);
            symbols.Add("ExplicitParameterList", 297);
            symbols.Add("_explicitParameter", 299);
            symbols.Add("_explicitParameterModifier", 300);
            symbols.Add("_anonymousFunctionBody", 301);

            // Query Expressions
            symbols.Add("QueryExpression", 302);
            // QueryBody is flagged inline by chaining on the returned symbol. It is one of two
            // query symbols given PreventPruning, the other being AscendingOrdering a few lines
            // below.
            symbols.Add("QueryBody", 303).PreventPruning = true;
            symbols.Add("_queryBodyClause", 305);
            symbols.Add("FromClause", 306);
            symbols.Add("LetClause", 307);
            symbols.Add("WhereClause", 308);
            symbols.Add("JoinClause", 309);
            symbols.Add("JoinIntoClause", 310);
            symbols.Add("OrderByClause", 311);
            symbols.Add("_orderings", 312);
            symbols.Add("_ordering", 313);
            // AscendingOrdering is kept in a local only to set PreventPruning. DescendingOrdering
            // on the next line gets no flag, so the two ordering kinds are configured differently
            // even though they are siblings under _ordering.
            NonTerminalSymbol ascendingOrdering = symbols.Add("AscendingOrdering", 314);
            ascendingOrdering.PreventPruning = true;
            symbols.Add("DescendingOrdering", 315);
            symbols.Add("_selectOrGroupClause", 316);
            symbols.Add("SelectClause", 317);
            symbols.Add("GroupClause", 318);
            symbols.Add("QueryContinuation", 319);

            // Assignments
            symbols.Add("_assignment", 320);
            symbols.Add("AssignExpression", 321);
            symbols.Add("AddAssignExpression", 322);
            symbols.Add("SubtractAssignExpression", 323);
            symbols.Add("MultiplyAssignExpression", 324);
            symbols.Add("DivideAssignExpression", 325);
            symbols.Add("ModuloAssignExpression", 326);
            symbols.Add("AndAssignExpression", 327);
            symbols.Add("OrAssignExpression", 328);
            symbols.Add("ExclusiveOrAssignExpression", 329);
            symbols.Add("LeftShiftAssignExpression", 330);
            symbols.Add("RightShiftAssignExpression", 331);
            // _expression and _nonAssignmentExpression are registered under the Assignments
            // heading, after every assignment form, rather than with the other expression symbols.
            // Their numbers continue the assignment sequence.
            symbols.Add("_expression", 332);
            symbols.Add("_nonAssignmentExpression", 333);

            // Statements
            symbols.Add("_statement", 334);
            symbols.Add("_embeddedStatement", 335);
            symbols.Add("Block", 336);
            symbols.Add("EmptyStatement", 338);
            symbols.Add("LabeledStatement", 339);
            symbols.Add("_labeledStatementColon", 340);
            symbols.Add("LocalDeclarationStatement", 341);
            symbols.Add("LocalConstantDeclaration", 342);
            symbols.Add("LocalVariableDeclaration", 343);
            symbols.Add("LocalVariableDeclarator", 345);
            symbols.Add("_localVariableInitializer", 346);
            symbols.Add("ExpressionStatement", 347);
            symbols.Add("_statementExpression", 348);
            symbols.Add("_statementExpressionList", 349);
            symbols.Add("_selectionStatement", 351);
            symbols.Add("IfStatement", 352);
            // Of the two if forms, only _ifNoElseStatement gets HasPriority. _ifWithElseStatement
            // and ElseClause are registered without flags.
            symbols.Add("_ifNoElseStatement", 353).HasPriority = true;
            symbols.Add("_ifWithElseStatement", 354);
            symbols.Add("ElseClause", 355);
            symbols.Add("SwitchStatement", 356);
            symbols.Add("SwitchSection", 358);
            symbols.Add("_statementList", 359);
            symbols.Add("_switchLabels", 360);
            symbols.Add("_switchLabel", 361);
            symbols.Add("CaseSwitchLabel", 362);
            symbols.Add("DefaultSwitchLabel", 363);
            symbols.Add("_iterationStatement", 364);
            symbols.Add("DoStatement", 365);
            symbols.Add("ForEachStatement", 366);
            symbols.Add("ForStatement", 367);
            symbols.Add("_forInitializer", 368);
            symbols.Add("_forCondition", 369);
            symbols.Add("_forIterator", 370);
            symbols.Add("WhileStatement", 371);
            symbols.Add("_jumpStatement", 372);
            symbols.Add("BreakStatement", 373);
            symbols.Add("ContinueStatement", 374);
            symbols.Add("GotoStatement", 375);
            symbols.Add("GotoCaseStatement", 376);
            symbols.Add("GotoDefaultStatement", 377);
            symbols.Add("ReturnStatement", 378);
            symbols.Add("ThrowStatement", 379);
            symbols.Add("TryStatement", 380);
            symbols.Add("_catchClauses", 381);
            // GeneralCatchClause, SpecificCatchClause and FinallyClause, registered in this group,
            // are looked up again at the end of the method. There, each one suppresses error
            // recovery for Block.
            symbols.Add("GeneralCatchClause", 383);
            symbols.Add("SpecificCatchClause", 384);
            symbols.Add("CatchDeclaration", 385);
            symbols.Add("FinallyClause", 386);
            symbols.Add("CheckedStatement", 387);
            symbols.Add("UncheckedStatement", 388);
            symbols.Add("LockStatement", 389);
            symbols.Add("UsingStatement", 390);
            symbols.Add("_resourceAcquisition", 391);
            symbols.Add("_yieldStatement", 392);
            symbols.Add("YieldBreakStatement", 393);
            symbols.Add("YieldReturnStatement", 394);

            // External Alias Directive
            symbols.Add("ExternAliasDirective", 395);

            // Namespace Declaration
            symbols.Add("NamespaceDeclaration", 396).PreventBacktracking = true;
            // NamespaceDeclaration, added just above with PreventBacktracking, also suppresses
            // error recovery for SemicolonToken at the end of the method. _namespaceBody, added
            // here, is later held in a local so it can receive the same two directive suppressions
            // as CompilationUnit.
            symbols.Add("_namespaceBody", 397);
            symbols.Add("QualifiedNamespaceName", 398);

            // Using Directive
            symbols.Add("UsingDirective", 399);
            symbols.Add("_usingAliasDirective", 400);
            symbols.Add("_usingNamespaceDirective", 401);
            symbols.Add("_namespaceMemberDeclaration", 402);

            // Type Declaration
            symbols.Add("_typeDeclaration", 403);
            symbols.Add("BaseList", 404);

            // Modifiers
            symbols.Add("_modifiersOptional", 406);
            symbols.Add("_modifier", 408);

            // Type Parameter
            symbols.Add("TypeParameterList", 409);
            symbols.Add("TypeParameter", 411);

            // Type Parameter Constraints
            symbols.Add("TypeParameterConstraintClause", 412);
            symbols.Add("_typeParameterConstraints", 413);
            symbols.Add("_primaryConstraint", 414);
            symbols.Add("ClassConstraint", 415);
            symbols.Add("_secondaryConstraints", 416);
            symbols.Add("ConstructorConstraint", 418);

            // Class Declarations
            symbols.Add("ClassDeclaration", 419).PreventBacktracking = true;
            symbols.Add("_classBody", 421);
            symbols.Add("_classMemberDeclaration", 423);
            symbols.Add("_typeMemberBody", 424);
            // IncompleteMember is one of only two symbols in this method marked IsError, the other
            // being InterfaceIncompleteMember. Both also get PreventPruning, and both are kept in
            // locals because two properties are set on each.
            NonTerminalSymbol incompleteMember = symbols.Add("IncompleteMember", 425);
            incompleteMember.IsError = true;
            incompleteMember.PreventPruning = true;

            // Constant Declarations
            symbols.Add("ConstantDeclaration", 426);
            symbols.Add("_constantDeclarators", 427);
            symbols.Add("ConstantDeclarator", 429);

            // Field Declarations
            symbols.Add("FieldDeclaration", 430);
            symbols.Add("_variableDeclarators", 431);
            symbols.Add("VariableDeclarator", 433);
            symbols.Add("_variableInitializer", 434);

            // Method Declarations
            symbols.Add("MethodDeclaration", 435);
            symbols.Add("_methodHeader", 436);
            symbols.Add("ParameterList", 437);
            symbols.Add("_memberName", 438);
            symbols.Add("ExplicitInterfaceSpecifier", 439);
            symbols.Add("_formalParameterList", 440);
            symbols.Add("Parameter", 442);
            symbols.Add("_defaultArgument", 443);
            symbols.Add("_parameterModifier", 444);
            symbols.Add("ParameterArray", 445);

            // Property Declarations
            symbols.Add("PropertyDeclaration", 446);
            symbols.Add("AccessorList", 447);
            symbols.Add("GetAccessorDeclaration", 449);
            symbols.Add("SetAccessorDeclaration", 450);

            // Event Declarations
            symbols.Add("_eventDeclaration", 451);
            symbols.Add("EventFieldDeclaration", 452);
            symbols.Add("EventDeclaration", 453);
            symbols.Add("EventAccessorList", 454);
            symbols.Add("AddAccessorDeclaration", 456);
            symbols.Add("RemoveAccessorDeclaration", 457);

            // Indexer Declarations
            symbols.Add("IndexerDeclaration", 458);
            symbols.Add("BracketedParameterList", 459);

            // Operator Declarations
            symbols.Add("OperatorDeclaration", 460);
            symbols.Add("_operatorDeclarator", 461);
            symbols.Add("_overloadableOperator", 462);
            symbols.Add("_conversionOperatorDeclarator", 463);

            // Constructor Declarations
            symbols.Add("ConstructorDeclaration", 464);
            symbols.Add("_constructorDeclarator", 465);
            symbols.Add("_constructorInitializer", 466);
            symbols.Add("BaseConstructorInitializer", 467);
            symbols.Add("ThisConstructorInitializer", 468);

            // Destructor Declarations
            symbols.Add("DestructorDeclaration", 469);

            // Struct Declarations
            symbols.Add("StructDeclaration", 470).PreventBacktracking = true;
            symbols.Add("_structBody", 471);
            symbols.Add("_structMemberDeclaration", 473);

            // Array Types
            symbols.Add("ArrayType", 474);
            symbols.Add("ArrayRankSpecifier", 476);

            // Array Initializers
            symbols.Add("ArrayInitializerExpression", 477);
            // ArrayInitializerExpression and _arrayInitializerExpression differ only by prefix and
            // case and are registered as two distinct symbols with consecutive numbers. Neither
            // receives a flag.
            symbols.Add("_arrayInitializerExpression", 478);

            // Interface Declarations
            symbols.Add("InterfaceDeclaration", 480).PreventBacktracking = true;
            symbols.Add("VariantTypeParameterList", 481);
            symbols.Add("VariantTypeParameter", 483);
            symbols.Add("_varianceAnnotation", 484);
            symbols.Add("_interfaceBody", 485);
            symbols.Add("_interfaceMemberDeclaration", 487);
            // The interface counterpart of IncompleteMember receives the same pair of flags,
            // IsError and PreventPruning. Class bodies and interface bodies therefore each have an
            // error symbol configured the same way.
            NonTerminalSymbol interfaceIncompleteMember = symbols.Add("InterfaceIncompleteMember", 488);
            interfaceIncompleteMember.IsError = true;
            interfaceIncompleteMember.PreventPruning = true;
            symbols.Add("InterfaceMethodDeclaration", 489);
            symbols.Add("InterfacePropertyDeclaration", 490);
            symbols.Add("InterfaceAccessorList", 491);
            symbols.Add("InterfaceGetAccessorDeclaration", 493);
            symbols.Add("InterfaceSetAccessorDeclaration", 494);
            symbols.Add("InterfaceEventDeclaration", 495);
            symbols.Add("InterfaceIndexerDeclaration", 496);

            // Enum Declarations
            symbols.Add("EnumDeclaration", 497).PreventBacktracking = true;
            symbols.Add("EnumBase", 498);
            symbols.Add("_enumBody", 499);
            symbols.Add("_enumMemberDeclarations", 500);
            symbols.Add("EnumMemberDeclaration", 502);

            // Delegate Declarations
            symbols.Add("DelegateDeclaration", 503).PreventBacktracking = true;

            // Attributes
            symbols.Add("GlobalAttributeDeclaration", 504);
            symbols.Add("GlobalAttributeTargetSpecifier", 505);
            symbols.Add("_globalAttributeTarget", 506);
            symbols.Add("_attributesOptional", 507);
            symbols.Add("AttributeDeclaration", 509);
            symbols.Add("AttributeTargetSpecifier", 510);
            symbols.Add("_attributeTarget", 511);
            symbols.Add("_attributeList", 512);
            // In the attribute group, Attribute and AttributeArgument get PreventPruning inline,
            // while NamedAttributeArgument gets HasPriority instead. The remaining attribute
            // symbols carry no flag.
            symbols.Add("Attribute", 514).PreventPruning = true;
            symbols.Add("AttributeArgumentList", 515);
            symbols.Add("_attributeArgument", 517);
            symbols.Add("AttributeArgument", 518).PreventPruning = true;
            symbols.Add("NamedAttributeArgument", 519).HasPriority = true;

            // Unsafe Code
            symbols.Add("_embeddedStatementUnsafe", 520);
            // The unsafe-code group repeats several earlier names with an Unsafe suffix, such as
            // _typeUnsafe, _unaryExpressionUnsafe and _structMemberDeclarationUnsafe. Each is a
            // separate symbol with its own number, distinct from the name without the suffix.
            symbols.Add("UnsafeStatement", 521);
            symbols.Add("_typeUnsafe", 522);
            symbols.Add("PointerType", 523);
            symbols.Add("_primaryNoArrayCreationExpressionUnsafe", 524);
            symbols.Add("_unaryExpressionUnsafe", 525);
            symbols.Add("PointerIndirectionExpression", 526);
            symbols.Add("PointerMemberAccessExpression", 527);
            symbols.Add("AddressOfExpression", 528);
            symbols.Add("SizeOfExpression", 529);
            symbols.Add("FixedStatement", 530);
            symbols.Add("FixedPointerDeclarator", 532);
            symbols.Add("_structMemberDeclarationUnsafe", 533);
            symbols.Add("FixedSizeBufferDeclaration", 534);
            symbols.Add("FixedSizeBufferDeclarator", 536);
            symbols.Add("_localVariableInitializerUnsafe", 537);
            symbols.Add("StackAllocArrayCreationExpression", 538);

            // Lookups by name with the indexer run only after every Add call, so each non-terminal
            // referenced from here on, including Block and the directive lists, has already been
            // registered. The indexer returns the symbol itself, which lets it be kept in a local
            // when more than one suppression is applied to it.
            NonTerminalSymbol compilationUnit = symbols["CompilationUnit"];
            // The argument is resolved with grammar.SymbolFromName rather than the symbols
            // indexer. The same call is used for SemicolonToken below, which is not added to this
            // collection here, so that token must already be known to the grammar when this method
            // runs.
            compilationUnit.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_externAliasDirectives"));
            compilationUnit.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_usingDirectives"));
            // All three clause kinds that wrap a Block, namely the general catch, the specific
            // catch and finally, suppress error recovery for that same Block symbol.
            symbols["GeneralCatchClause"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("Block"));
            symbols["SpecificCatchClause"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("Block"));
            symbols["FinallyClause"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("Block"));
            // The SemicolonToken suppression is applied to NamespaceDeclaration, ClassDeclaration,
            // StructDeclaration, InterfaceDeclaration and EnumDeclaration. These are five of the
            // six symbols given PreventBacktracking. DelegateDeclaration has PreventBacktracking
            // but no suppression here.
            symbols["NamespaceDeclaration"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
            // _namespaceBody is held in a local because it receives two suppressions. Those are
            // the same pair, _externAliasDirectives and _usingDirectives, that CompilationUnit
            // received just above, so both the file level and namespace bodies treat these
            // directive lists alike.
            NonTerminalSymbol symbol = symbols["_namespaceBody"];
            symbol.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_externAliasDirectives"));
            symbol.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_usingDirectives"));
            // The three calls that follow repeat the NamespaceDeclaration suppression for the
            // class, struct, interface and enum declarations, each looked up by its exact name.
            symbols["ClassDeclaration"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
            symbols["StructDeclaration"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
            symbols["InterfaceDeclaration"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
            symbols["EnumDeclaration"].SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
        }
    }
}
