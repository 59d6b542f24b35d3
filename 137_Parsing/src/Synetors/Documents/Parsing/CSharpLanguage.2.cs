/*
 * Registers the named nonterminal symbols of a C# grammar on a Grammar object, pairing each name
 * with a number, and then changes how some of them behave. One static method does all the work in
 * two passes that must run in this order. The first pass adds every symbol to the grammar's
 * nonterminal collection and sets flags on a few of the symbols Add returns. The second pass looks
 * some symbols up again by name and calls SuppressErrorRecoveryForSymbol on them. The name strings
 * are the only link between the passes, and nothing is returned: the effect is the changes made to
 * the grammar passed in.
 */
namespace Synetors.Documents.Parsing
{
	using System;


	/// <summary>
	/// a language class which can be used to parse CSharp text
	/// </summary>
	public sealed partial class CSharpLanguage : LanguageBase
	{
		/// <summary>
		/// Fills grammar.NonTerminalSymbols in place, so the caller supplies the Grammar and keeps
		/// it. Each registration passes a name string and a number. The numbers rise from 182 to
		/// 538 in the order written, but not one by one: 182 is followed by 185, and 209 by 211, so
		/// some values in that range are never passed here. The method is static and takes the
		/// grammar as a parameter, so it keeps no state of its own between calls.
		/// </summary>
		static private void CreateNonTerminalSymbols(Grammar grammar)
		{
			// The collection is read once into a local, so every Add below targets the same
			// object. The indexer lookups at the end read from it too, which is why they can find
			// symbols added earlier in this method.
			NonTerminalSymbolCollection nonTerminalSymbols = grammar.NonTerminalSymbols;

			// CompilationUnit is the first name added and also the first one looked up again at
			// the end, where error recovery is suppressed for two other symbols registered here.
			nonTerminalSymbols.Add( "CompilationUnit", 182 );
			nonTerminalSymbols.Add( "_externAliasDirectives", 185 );
			nonTerminalSymbols.Add( "_usingDirectives", 187 );
			nonTerminalSymbols.Add( "_literal", 189 );
			// Add hands back the NonTerminalSymbol for the name just added, so flags can be set at
			// once through a local instead of a second lookup. Eight symbols get PreventPruning in
			// this method: the character and string literal expressions, QueryBody,
			// AscendingOrdering, the two incomplete-member symbols, Attribute and
			// AttributeArgument.
			NonTerminalSymbol charLit = nonTerminalSymbols.Add( "CharacterLiteralExpression", 190 );
			charLit.PreventPruning = true;
			nonTerminalSymbols.Add( "CharacterLiteralToken", 191 );
			nonTerminalSymbols.Add( "FalseLiteralExpression", 192 );
			nonTerminalSymbols.Add( "NullLiteralExpression", 193 );
			nonTerminalSymbols.Add( "NumericLiteralExpression", 194 );
			// The string literal expression gets the same PreventPruning setting as the character
			// literal expression above, while StringLiteralToken and VerbatimStringLiteralToken
			// below are given no flags here.
			NonTerminalSymbol strLit = nonTerminalSymbols.Add( "StringLiteralExpression", 195 );
			strLit.PreventPruning = true;
			nonTerminalSymbols.Add( "StringLiteralToken", 196 );
			nonTerminalSymbols.Add( "VerbatimStringLiteralToken", 197 );
			nonTerminalSymbols.Add( "TrueLiteralExpression", 198 );
			nonTerminalSymbols.Add( "AliasQualifiedName", 199 );
			nonTerminalSymbols.Add( "GenericName", 200 );
			nonTerminalSymbols.Add( "IdentifierName", 201 );
			nonTerminalSymbols.Add( "_identifierResolved", 202 );
			nonTerminalSymbols.Add( "IdentifierCSK", 203 );
			nonTerminalSymbols.Add( "QualifiedName", 204 );
			nonTerminalSymbols.Add( "_simpleName", 205 );
			nonTerminalSymbols.Add( "UnboundGenericName", 206 );
			nonTerminalSymbols.Add( "_unboundGenericNameSingle", 207 );
			nonTerminalSymbols.Add( "_unboundGenericNameBase", 208 );
			nonTerminalSymbols.Add( "GenericDimensionSpecifier", 209 );
			// The number sequence skips 210 between GenericDimensionSpecifier at 209 and
			// _rightShift at 211. Gaps like this recur below, for example at 218, 224 and 231, and
			// are simply values this method never passes.
			nonTerminalSymbols.Add( "_rightShift", 211 );
			nonTerminalSymbols.Add( "_type", 212 );
			nonTerminalSymbols.Add( "_nonArrayType", 213 );
			nonTerminalSymbols.Add( "PredefinedType", 214 );
			nonTerminalSymbols.Add( "_integralType", 215 );
			nonTerminalSymbols.Add( "NullableType", 216 );
			// TypeArgumentList is the first of five symbols given HasPriority. The others are
			// ObjectInitializerExpression, CastExpression, _ifNoElseStatement and
			// NamedAttributeArgument, and no other symbol in the method sets it.
			NonTerminalSymbol typeArgList = nonTerminalSymbols.Add( "TypeArgumentList", 217 );
			typeArgList.HasPriority = true;
			nonTerminalSymbols.Add( "_primaryExpression", 219 );
			nonTerminalSymbols.Add( "_primaryNoArrayCreationExpression", 220 );
			nonTerminalSymbols.Add( "ArgumentList", 221 );
			nonTerminalSymbols.Add( "BracketedArgumentList", 222 );
			nonTerminalSymbols.Add( "_arguments", 223 );
			nonTerminalSymbols.Add( "Argument", 225 );
			nonTerminalSymbols.Add( "_argumentValue", 226 );
			nonTerminalSymbols.Add( "NameColon", 227 );
			nonTerminalSymbols.Add( "AnonymousObjectCreationExpression", 228 );
			nonTerminalSymbols.Add( "_anonymousObjectInitializer", 229 );
			nonTerminalSymbols.Add( "_memberDeclaratorList", 230 );
			nonTerminalSymbols.Add( "AnonymousObjectMemberDeclarator", 232 );
			nonTerminalSymbols.Add( "NameEquals", 233 );
			nonTerminalSymbols.Add( "ArrayCreationExpression", 234 );
			nonTerminalSymbols.Add( "BaseExpression", 236 );
			nonTerminalSymbols.Add( "CheckedExpression", 237 );
			nonTerminalSymbols.Add( "CollectionInitializerExpression", 238 );
			nonTerminalSymbols.Add( "DefaultExpression", 239 );
			nonTerminalSymbols.Add( "ElementAccessExpression", 240 );
			nonTerminalSymbols.Add( "InvocationExpression", 241 );
			nonTerminalSymbols.Add( "MemberAccessExpression", 242 );
			nonTerminalSymbols.Add( "MemberInitializerExpression", 243 );
			nonTerminalSymbols.Add( "_initializerValue", 244 );
			nonTerminalSymbols.Add( "ObjectCreationExpression", 245 );
			nonTerminalSymbols.Add( "_objectInitializerExpression", 246 );
			// _objectInitializerExpression and ObjectInitializerExpression differ only in the
			// leading underscore and the case of the first letter, and they are registered as
			// separate entries with 246 and 247. Only the second receives HasPriority, so any
			// lookup by name must use the exact spelling.
			NonTerminalSymbol objInitExpr = nonTerminalSymbols.Add( "ObjectInitializerExpression", 247 );
			objInitExpr.HasPriority = true;
			nonTerminalSymbols.Add( "_memberInitializerExpressionList", 248 );
			nonTerminalSymbols.Add( "ParenthesizedExpression", 249 );
			nonTerminalSymbols.Add( "PostIncrementExpression", 250 );
			nonTerminalSymbols.Add( "PostDecrementExpression", 251 );
			nonTerminalSymbols.Add( "ThisExpression", 252 );
			nonTerminalSymbols.Add( "TypeOfExpression", 253 );
			nonTerminalSymbols.Add( "UncheckedExpression", 254 );
			nonTerminalSymbols.Add( "_unaryExpression", 255 );
			nonTerminalSymbols.Add( "BitwiseNotExpression", 256 );
			// CastExpression is flagged with HasPriority, while the unary forms around it, such as
			// LogicalNotExpression and NegateExpression, are added with no flags.
			NonTerminalSymbol cast = nonTerminalSymbols.Add( "CastExpression", 257 );
			cast.HasPriority = true;
			nonTerminalSymbols.Add( "LogicalNotExpression", 258 );
			nonTerminalSymbols.Add( "NegateExpression", 259 );
			nonTerminalSymbols.Add( "PreDecrementExpression", 260 );
			nonTerminalSymbols.Add( "PreIncrementExpression", 261 );
			nonTerminalSymbols.Add( "PlusExpression", 262 );
			nonTerminalSymbols.Add( "_multiplyExpression", 263 );
			nonTerminalSymbols.Add( "DivideExpression", 264 );
			nonTerminalSymbols.Add( "ModuloExpression", 265 );
			nonTerminalSymbols.Add( "MultiplyExpression", 266 );
			nonTerminalSymbols.Add( "_addExpression", 267 );
			nonTerminalSymbols.Add( "AddExpression", 268 );
			nonTerminalSymbols.Add( "SubtractExpression", 269 );
			nonTerminalSymbols.Add( "_shiftExpression", 270 );
			nonTerminalSymbols.Add( "LeftShiftExpression", 271 );
			nonTerminalSymbols.Add( "RightShiftExpression", 272 );
			nonTerminalSymbols.Add( "_relationalExpression", 273 );
			nonTerminalSymbols.Add( "AsExpression", 274 );
			nonTerminalSymbols.Add( "GreaterThanExpression", 275 );
			nonTerminalSymbols.Add( "GreaterThanOrEqualExpression", 276 );
			nonTerminalSymbols.Add( "IsExpression", 277 );
			nonTerminalSymbols.Add( "LessThanExpression", 278 );
			nonTerminalSymbols.Add( "LessThanOrEqualExpression", 279 );
			nonTerminalSymbols.Add( "_equalityExpression", 280 );
			nonTerminalSymbols.Add( "EqualsExpression", 281 );
			nonTerminalSymbols.Add( "NotEqualsExpression", 282 );
			nonTerminalSymbols.Add( "BitwiseAndExpression", 283 );
			nonTerminalSymbols.Add( "ExclusiveOrExpression", 284 );
			nonTerminalSymbols.Add( "BitwiseOrExpression", 285 );
			nonTerminalSymbols.Add( "LogicalAndExpression", 286 );
			nonTerminalSymbols.Add( "LogicalOrExpression", 287 );
			nonTerminalSymbols.Add( "CoalesceExpression", 288 );
			nonTerminalSymbols.Add( "ConditionalExpression", 289 );
			nonTerminalSymbols.Add( "AnonymousMethodExpression", 290 );
			nonTerminalSymbols.Add( "_lambdaExpression", 291 );
			nonTerminalSymbols.Add( "SimpleLambdaExpression", 292 );
			nonTerminalSymbols.Add( "ParenthesizedLambdaExpression", 293 );
			nonTerminalSymbols.Add( "_parenthesizedAnonymousFunctionSignature", 294 );
			nonTerminalSymbols.Add( "ImplicitParameterList", 295 );
			nonTerminalSymbols.Add( "ExplicitParameterList", 297 );
			nonTerminalSymbols.Add( "_explicitParameter", 299 );
			nonTerminalSymbols.Add( "_explicitParameterModifier", 300 );
			nonTerminalSymbols.Add( "_anonymousFunctionBody", 301 );
			nonTerminalSymbols.Add( "QueryExpression", 302 );
			// QueryBody is given PreventPruning, while QueryExpression just before it and the
			// clause symbols after it are registered without flags.
			NonTerminalSymbol queryBody = nonTerminalSymbols.Add( "QueryBody", 303 );
			queryBody.PreventPruning = true;
			nonTerminalSymbols.Add( "_queryBodyClause", 305 );
			nonTerminalSymbols.Add( "FromClause", 306 );
			nonTerminalSymbols.Add( "LetClause", 307 );
			nonTerminalSymbols.Add( "WhereClause", 308 );
			nonTerminalSymbols.Add( "JoinClause", 309 );
			nonTerminalSymbols.Add( "JoinIntoClause", 310 );
			nonTerminalSymbols.Add( "OrderByClause", 311 );
			nonTerminalSymbols.Add( "_orderings", 312 );
			nonTerminalSymbols.Add( "_ordering", 313 );
			// AscendingOrdering is given PreventPruning. DescendingOrdering at 315 has no flag set
			// in this method.
			NonTerminalSymbol ascOrder = nonTerminalSymbols.Add( "AscendingOrdering", 314 );
			ascOrder.PreventPruning = true;
			nonTerminalSymbols.Add( "DescendingOrdering", 315 );
			nonTerminalSymbols.Add( "_selectOrGroupClause", 316 );
			nonTerminalSymbols.Add( "SelectClause", 317 );
			nonTerminalSymbols.Add( "GroupClause", 318 );
			nonTerminalSymbols.Add( "QueryContinuation", 319 );
			nonTerminalSymbols.Add( "_assignment", 320 );
			// The assignment forms from AssignExpression through RightShiftAssignExpression take
			// the consecutive values 321 to 331, and none of them is flagged.
			nonTerminalSymbols.Add( "AssignExpression", 321 );
			nonTerminalSymbols.Add( "AddAssignExpression", 322 );
			nonTerminalSymbols.Add( "SubtractAssignExpression", 323 );
			nonTerminalSymbols.Add( "MultiplyAssignExpression", 324 );
			nonTerminalSymbols.Add( "DivideAssignExpression", 325 );
			nonTerminalSymbols.Add( "ModuloAssignExpression", 326 );
			nonTerminalSymbols.Add( "AndAssignExpression", 327 );
			nonTerminalSymbols.Add( "OrAssignExpression", 328 );
			nonTerminalSymbols.Add( "ExclusiveOrAssignExpression", 329 );
			nonTerminalSymbols.Add( "LeftShiftAssignExpression", 330 );
			nonTerminalSymbols.Add( "RightShiftAssignExpression", 331 );
			nonTerminalSymbols.Add( "_expression", 332 );
			nonTerminalSymbols.Add( "_nonAssignmentExpression", 333 );
			nonTerminalSymbols.Add( "_statement", 334 );
			nonTerminalSymbols.Add( "_embeddedStatement", 335 );
			nonTerminalSymbols.Add( "Block", 336 );
			nonTerminalSymbols.Add( "EmptyStatement", 338 );
			nonTerminalSymbols.Add( "LabeledStatement", 339 );
			nonTerminalSymbols.Add( "_labeledStatementColon", 340 );
			nonTerminalSymbols.Add( "LocalDeclarationStatement", 341 );
			nonTerminalSymbols.Add( "LocalConstantDeclaration", 342 );
			nonTerminalSymbols.Add( "LocalVariableDeclaration", 343 );
			nonTerminalSymbols.Add( "LocalVariableDeclarator", 345 );
			nonTerminalSymbols.Add( "_localVariableInitializer", 346 );
			nonTerminalSymbols.Add( "ExpressionStatement", 347 );
			nonTerminalSymbols.Add( "_statementExpression", 348 );
			nonTerminalSymbols.Add( "_statementExpressionList", 349 );
			nonTerminalSymbols.Add( "_selectionStatement", 351 );
			nonTerminalSymbols.Add( "IfStatement", 352 );
			// _ifNoElseStatement is the only underscore-prefixed name given a flag in this method.
			// It gets HasPriority, while _ifWithElseStatement at 354 gets none.
			NonTerminalSymbol ifNE = nonTerminalSymbols.Add( "_ifNoElseStatement", 353 );
			ifNE.HasPriority = true;
			nonTerminalSymbols.Add( "_ifWithElseStatement", 354 );
			nonTerminalSymbols.Add( "ElseClause", 355 );
			nonTerminalSymbols.Add( "SwitchStatement", 356 );
			nonTerminalSymbols.Add( "SwitchSection", 358 );
			nonTerminalSymbols.Add( "_statementList", 359 );
			nonTerminalSymbols.Add( "_switchLabels", 360 );
			nonTerminalSymbols.Add( "_switchLabel", 361 );
			nonTerminalSymbols.Add( "CaseSwitchLabel", 362 );
			nonTerminalSymbols.Add( "DefaultSwitchLabel", 363 );
			nonTerminalSymbols.Add( "_iterationStatement", 364 );
			nonTerminalSymbols.Add( "DoStatement", 365 );
			nonTerminalSymbols.Add( "ForEachStatement", 366 );
			nonTerminalSymbols.Add( "ForStatement", 367 );
			nonTerminalSymbols.Add( "_forInitializer", 368 );
			nonTerminalSymbols.Add( "_forCondition", 369 );
			nonTerminalSymbols.Add( "_forIterator", 370 );
			nonTerminalSymbols.Add( "WhileStatement", 371 );
			nonTerminalSymbols.Add( "_jumpStatement", 372 );
			nonTerminalSymbols.Add( "BreakStatement", 373 );
			nonTerminalSymbols.Add( "ContinueStatement", 374 );
			nonTerminalSymbols.Add( "GotoStatement", 375 );
			nonTerminalSymbols.Add( "GotoCaseStatement", 376 );
			nonTerminalSymbols.Add( "GotoDefaultStatement", 377 );
			nonTerminalSymbols.Add( "ReturnStatement", 378 );
			nonTerminalSymbols.Add( "ThrowStatement", 379 );
			// TryStatement, the catch clauses and FinallyClause are all added without flags here.
			// GeneralCatchClause, SpecificCatchClause and FinallyClause are revisited in the
			// second pass below.
			nonTerminalSymbols.Add( "TryStatement", 380 );
			nonTerminalSymbols.Add( "_catchClauses", 381 );
			nonTerminalSymbols.Add( "GeneralCatchClause", 383 );
			nonTerminalSymbols.Add( "SpecificCatchClause", 384 );
			nonTerminalSymbols.Add( "CatchDeclaration", 385 );
			nonTerminalSymbols.Add( "FinallyClause", 386 );
			nonTerminalSymbols.Add( "CheckedStatement", 387 );
			nonTerminalSymbols.Add( "UncheckedStatement", 388 );
			nonTerminalSymbols.Add( "LockStatement", 389 );
			nonTerminalSymbols.Add( "UsingStatement", 390 );
			nonTerminalSymbols.Add( "_resourceAcquisition", 391 );
			nonTerminalSymbols.Add( "_yieldStatement", 392 );
			nonTerminalSymbols.Add( "YieldBreakStatement", 393 );
			nonTerminalSymbols.Add( "YieldReturnStatement", 394 );
			nonTerminalSymbols.Add( "ExternAliasDirective", 395 );
			// NamespaceDeclaration is the first of six declarations given PreventBacktracking; the
			// others are ClassDeclaration, StructDeclaration, InterfaceDeclaration,
			// EnumDeclaration and DelegateDeclaration. All of them except DelegateDeclaration are
			// looked up again in the second pass, where error recovery is suppressed for
			// SemicolonToken.
			NonTerminalSymbol nms = nonTerminalSymbols.Add( "NamespaceDeclaration", 396 );
			nms.PreventBacktracking = true;
			nonTerminalSymbols.Add( "_namespaceBody", 397 );
			nonTerminalSymbols.Add( "QualifiedNamespaceName", 398 );
			nonTerminalSymbols.Add( "UsingDirective", 399 );
			nonTerminalSymbols.Add( "_usingAliasDirective", 400 );
			nonTerminalSymbols.Add( "_usingNamespaceDirective", 401 );
			nonTerminalSymbols.Add( "_namespaceMemberDeclaration", 402 );
			nonTerminalSymbols.Add( "_typeDeclaration", 403 );
			nonTerminalSymbols.Add( "BaseList", 404 );
			nonTerminalSymbols.Add( "_modifiersOptional", 406 );
			nonTerminalSymbols.Add( "_modifier", 408 );
			nonTerminalSymbols.Add( "TypeParameterList", 409 );
			nonTerminalSymbols.Add( "TypeParameter", 411 );
			nonTerminalSymbols.Add( "TypeParameterConstraintClause", 412 );
			nonTerminalSymbols.Add( "_typeParameterConstraints", 413 );
			nonTerminalSymbols.Add( "_primaryConstraint", 414 );
			nonTerminalSymbols.Add( "ClassConstraint", 415 );
			nonTerminalSymbols.Add( "_secondaryConstraints", 416 );
			nonTerminalSymbols.Add( "ConstructorConstraint", 418 );
			// The local classDecl here and classDeclaration in the second pass are both reached by
			// the name ClassDeclaration, one through Add and the other through the indexer, so
			// both passes touch this entry.
			NonTerminalSymbol classDecl = nonTerminalSymbols.Add( "ClassDeclaration", 419 );
			classDecl.PreventBacktracking = true;
			nonTerminalSymbols.Add( "_classBody", 421 );
			nonTerminalSymbols.Add( "_classMemberDeclaration", 423 );
			nonTerminalSymbols.Add( "_typeMemberBody", 424 );
			// IncompleteMember is one of the two symbols marked IsError; InterfaceIncompleteMember
			// at 488 is the other. Both of them also get PreventPruning.
			NonTerminalSymbol incompleteMember = nonTerminalSymbols.Add( "IncompleteMember", 425 );
			incompleteMember.IsError = true;
			incompleteMember.PreventPruning = true;
			nonTerminalSymbols.Add( "ConstantDeclaration", 426 );
			nonTerminalSymbols.Add( "_constantDeclarators", 427 );
			nonTerminalSymbols.Add( "ConstantDeclarator", 429 );
			nonTerminalSymbols.Add( "FieldDeclaration", 430 );
			nonTerminalSymbols.Add( "_variableDeclarators", 431 );
			nonTerminalSymbols.Add( "VariableDeclarator", 433 );
			nonTerminalSymbols.Add( "_variableInitializer", 434 );
			nonTerminalSymbols.Add( "MethodDeclaration", 435 );
			nonTerminalSymbols.Add( "_methodHeader", 436 );
			nonTerminalSymbols.Add( "ParameterList", 437 );
			nonTerminalSymbols.Add( "_memberName", 438 );
			nonTerminalSymbols.Add( "ExplicitInterfaceSpecifier", 439 );
			nonTerminalSymbols.Add( "_formalParameterList", 440 );
			nonTerminalSymbols.Add( "Parameter", 442 );
			nonTerminalSymbols.Add( "_defaultArgument", 443 );
			nonTerminalSymbols.Add( "_parameterModifier", 444 );
			nonTerminalSymbols.Add( "ParameterArray", 445 );
			nonTerminalSymbols.Add( "PropertyDeclaration", 446 );
			nonTerminalSymbols.Add( "AccessorList", 447 );
			nonTerminalSymbols.Add( "GetAccessorDeclaration", 449 );
			nonTerminalSymbols.Add( "SetAccessorDeclaration", 450 );
			nonTerminalSymbols.Add( "_eventDeclaration", 451 );
			nonTerminalSymbols.Add( "EventFieldDeclaration", 452 );
			nonTerminalSymbols.Add( "EventDeclaration", 453 );
			nonTerminalSymbols.Add( "EventAccessorList", 454 );
			nonTerminalSymbols.Add( "AddAccessorDeclaration", 456 );
			nonTerminalSymbols.Add( "RemoveAccessorDeclaration", 457 );
			nonTerminalSymbols.Add( "IndexerDeclaration", 458 );
			nonTerminalSymbols.Add( "BracketedParameterList", 459 );
			nonTerminalSymbols.Add( "OperatorDeclaration", 460 );
			nonTerminalSymbols.Add( "_operatorDeclarator", 461 );
			nonTerminalSymbols.Add( "_overloadableOperator", 462 );
			nonTerminalSymbols.Add( "_conversionOperatorDeclarator", 463 );
			nonTerminalSymbols.Add( "ConstructorDeclaration", 464 );
			nonTerminalSymbols.Add( "_constructorDeclarator", 465 );
			nonTerminalSymbols.Add( "_constructorInitializer", 466 );
			nonTerminalSymbols.Add( "BaseConstructorInitializer", 467 );
			nonTerminalSymbols.Add( "ThisConstructorInitializer", 468 );
			nonTerminalSymbols.Add( "DestructorDeclaration", 469 );
			// StructDeclaration follows the same pattern as ClassDeclaration: PreventBacktracking
			// is set here, and SemicolonToken suppression is added in the second pass.
			NonTerminalSymbol structDecl = nonTerminalSymbols.Add( "StructDeclaration", 470 );
			structDecl.PreventBacktracking = true;
			nonTerminalSymbols.Add( "_structBody", 471 );
			nonTerminalSymbols.Add( "_structMemberDeclaration", 473 );
			nonTerminalSymbols.Add( "ArrayType", 474 );
			nonTerminalSymbols.Add( "ArrayRankSpecifier", 476 );
			nonTerminalSymbols.Add( "ArrayInitializerExpression", 477 );
			nonTerminalSymbols.Add( "_arrayInitializerExpression", 478 );
			// InterfaceDeclaration is set up the same way as the class and struct declarations,
			// with PreventBacktracking now and SemicolonToken suppression later.
			NonTerminalSymbol intrfce = nonTerminalSymbols.Add( "InterfaceDeclaration", 480 );
			intrfce.PreventBacktracking = true;
			nonTerminalSymbols.Add( "VariantTypeParameterList", 481 );
			nonTerminalSymbols.Add( "VariantTypeParameter", 483 );
			nonTerminalSymbols.Add( "_varianceAnnotation", 484 );
			nonTerminalSymbols.Add( "_interfaceBody", 485 );
			nonTerminalSymbols.Add( "_interfaceMemberDeclaration", 487 );
			// InterfaceIncompleteMember gets the same IsError and PreventPruning pair that was set
			// on IncompleteMember.
			NonTerminalSymbol intrfceIncompleteMember = nonTerminalSymbols.Add( "InterfaceIncompleteMember", 488 );
			intrfceIncompleteMember.IsError = true;
			intrfceIncompleteMember.PreventPruning = true;
			nonTerminalSymbols.Add( "InterfaceMethodDeclaration", 489 );
			nonTerminalSymbols.Add( "InterfacePropertyDeclaration", 490 );
			nonTerminalSymbols.Add( "InterfaceAccessorList", 491 );
			nonTerminalSymbols.Add( "InterfaceGetAccessorDeclaration", 493 );
			nonTerminalSymbols.Add( "InterfaceSetAccessorDeclaration", 494 );
			nonTerminalSymbols.Add( "InterfaceEventDeclaration", 495 );
			nonTerminalSymbols.Add( "InterfaceIndexerDeclaration", 496 );
			// EnumDeclaration gets the same two-step setup as the class, struct and interface
			// declarations.
			NonTerminalSymbol enm = nonTerminalSymbols.Add( "EnumDeclaration", 497 );
			enm.PreventBacktracking = true;
			nonTerminalSymbols.Add( "EnumBase", 498 );
			nonTerminalSymbols.Add( "_enumBody", 499 );
			nonTerminalSymbols.Add( "_enumMemberDeclarations", 500 );
			nonTerminalSymbols.Add( "EnumMemberDeclaration", 502 );
			// DelegateDeclaration gets PreventBacktracking but, unlike the other five declarations
			// given that flag, is not looked up again in the second pass.
			NonTerminalSymbol dele = nonTerminalSymbols.Add( "DelegateDeclaration", 503 );
			dele.PreventBacktracking = true;
			nonTerminalSymbols.Add( "GlobalAttributeDeclaration", 504 );
			nonTerminalSymbols.Add( "GlobalAttributeTargetSpecifier", 505 );
			nonTerminalSymbols.Add( "_globalAttributeTarget", 506 );
			nonTerminalSymbols.Add( "_attributesOptional", 507 );
			nonTerminalSymbols.Add( "AttributeDeclaration", 509 );
			nonTerminalSymbols.Add( "AttributeTargetSpecifier", 510 );
			nonTerminalSymbols.Add( "_attributeTarget", 511 );
			nonTerminalSymbols.Add( "_attributeList", 512 );
			// Attribute and AttributeArgument both get PreventPruning. NamedAttributeArgument,
			// added right after AttributeArgument, gets HasPriority instead and is the last symbol
			// in the method given that flag.
			NonTerminalSymbol attribute = nonTerminalSymbols.Add( "Attribute", 514 );
			attribute.PreventPruning = true;
			nonTerminalSymbols.Add( "AttributeArgumentList", 515 );
			nonTerminalSymbols.Add( "_attributeArgument", 517 );
			NonTerminalSymbol attributeArgument = nonTerminalSymbols.Add( "AttributeArgument", 518 );
			attributeArgument.PreventPruning = true;
			NonTerminalSymbol namedAttribute = nonTerminalSymbols.Add( "NamedAttributeArgument", 519 );
			namedAttribute.HasPriority = true;
			// The names ending in Unsafe, together with the pointer, fixed and stackalloc symbols,
			// take the values 520 to 538 at the end of the list, and none of them is flagged.
			nonTerminalSymbols.Add( "_embeddedStatementUnsafe", 520 );
			nonTerminalSymbols.Add( "UnsafeStatement", 521 );
			nonTerminalSymbols.Add( "_typeUnsafe", 522 );
			nonTerminalSymbols.Add( "PointerType", 523 );
			nonTerminalSymbols.Add( "_primaryNoArrayCreationExpressionUnsafe", 524 );
			nonTerminalSymbols.Add( "_unaryExpressionUnsafe", 525 );
			nonTerminalSymbols.Add( "PointerIndirectionExpression", 526 );
			nonTerminalSymbols.Add( "PointerMemberAccessExpression", 527 );
			nonTerminalSymbols.Add( "AddressOfExpression", 528 );
			nonTerminalSymbols.Add( "SizeOfExpression", 529 );
			nonTerminalSymbols.Add( "FixedStatement", 530 );
			nonTerminalSymbols.Add( "FixedPointerDeclarator", 532 );
			nonTerminalSymbols.Add( "_structMemberDeclarationUnsafe", 533 );
			nonTerminalSymbols.Add( "FixedSizeBufferDeclaration", 534 );
			nonTerminalSymbols.Add( "FixedSizeBufferDeclarator", 536 );
			nonTerminalSymbols.Add( "_localVariableInitializerUnsafe", 537 );
			nonTerminalSymbols.Add( "StackAllocArrayCreationExpression", 538 );

			// The second pass starts here. It can only run after the Add calls above, because the
			// indexer and SymbolFromName look symbols up by the names registered there. Renaming a
			// symbol above means updating the matching string here as well.
			NonTerminalSymbol compilationUnit = nonTerminalSymbols["CompilationUnit"];
			// CompilationUnit suppresses error recovery for two symbols, _externAliasDirectives
			// and _usingDirectives. _namespaceBody below receives the same pair.
			compilationUnit.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_externAliasDirectives"));
			compilationUnit.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_usingDirectives"));

			// GeneralCatchClause, SpecificCatchClause and FinallyClause each suppress error
			// recovery for Block, in three separate calls with the same argument. Block is
			// resolved through grammar.SymbolFromName rather than through the nonterminal
			// collection's indexer.
			NonTerminalSymbol genCatchClause = nonTerminalSymbols["GeneralCatchClause"];
			genCatchClause.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("Block"));

			NonTerminalSymbol specCatchClause = nonTerminalSymbols["SpecificCatchClause"];
			specCatchClause.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("Block"));

			NonTerminalSymbol finallyClause = nonTerminalSymbols["FinallyClause"];
			finallyClause.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("Block"));

			// SemicolonToken is not among the names added in this method, so this lookup relies on
			// the grammar already knowing that name through SymbolFromName when the method runs.
			// The same token is used for the four type declarations below.
			NonTerminalSymbol namespaceDeclaration = nonTerminalSymbols["NamespaceDeclaration"];
			namespaceDeclaration.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));

			// _namespaceBody is the only underscore-prefixed symbol revisited in the second pass,
			// and it is the only one besides CompilationUnit that receives two suppression calls.
			NonTerminalSymbol namespaceBody = nonTerminalSymbols["_namespaceBody"];
			namespaceBody.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_externAliasDirectives"));
			namespaceBody.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("_usingDirectives"));

			// ClassDeclaration was given PreventBacktracking in the first pass and now also
			// suppresses recovery for SemicolonToken. The struct, interface and enum declarations
			// below repeat this pairing.
			NonTerminalSymbol classDeclaration = nonTerminalSymbols["ClassDeclaration"];
			classDeclaration.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));

			NonTerminalSymbol structDeclaration = nonTerminalSymbols["StructDeclaration"];
			structDeclaration.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));

			NonTerminalSymbol interfaceDeclaration = nonTerminalSymbols["InterfaceDeclaration"];
			interfaceDeclaration.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));

			// EnumDeclaration is the last symbol changed. In all, twelve
			// SuppressErrorRecoveryForSymbol calls are made on ten symbols.
			NonTerminalSymbol enumDeclaration = nonTerminalSymbols["EnumDeclaration"];
			enumDeclaration.SuppressErrorRecoveryForSymbol(grammar.SymbolFromName("SemicolonToken"));
		}
	}
}
