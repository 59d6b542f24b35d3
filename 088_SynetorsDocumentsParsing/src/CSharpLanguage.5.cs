/*
 * Supplies the C#-specific behavior that the generic parsing and editing framework calls into. A
 * nested indent provider decides which keyword and brace tokens open or close indentation blocks,
 * with special handling for the trailing `while` of a `do` loop. The grammar gets its name, its
 * whitespace pattern and its start symbol. Grammar symbol names map to localized error aliases,
 * first by exact name and then by suffix. Parse errors for a few symbols have their first
 * diagnostic replaced by a more specific message. `InitializeDefaultServices` runs the base
 * registrations and then adds the indent provider.
 */
namespace Synetors.Documents.Parsing
{
	using System;
	using Synetors.Documents.Parsing.CST;
	using Synetors.Documents.Parsing.AST;
	using SR = global::SR;
	using System.Windows;
	using System.Windows.Markup;
	public sealed partial class CSharpLanguage : LanguageBase
	{
		private static object _syncLock = new object();

		/// <summary>
		/// Overrides the indentation hooks for C#. Blocks are delimited by braces, many keywords
		/// open a block, jump keywords close the implicit block of a switch section, and the
		/// semicolon that ends a `do ... while (...);` counts as an end of block.
		/// </summary>
		private class CSharpIndentProvider : Synetors.Documents.IndentProvider
		{
			/// <summary>
			/// True only while `DoesTokenBeginIndentBlock` asks `GetPreviousCodeBlockKeyword`
			/// whether a `while` belongs to a `do`. During that lookup, any nested evaluation of a
			/// `while` returns true at once instead of starting the same lookup again.
			/// </summary>
			private bool _insideDoWhileCheck;

			/// <summary>
			/// Only keyword tokens can begin a block; anything else falls through to false. Most
			/// block keywords answer unconditionally, while `case`, `default`, `else` and `while`
			/// depend on their neighbouring tokens.
			/// </summary>
			protected override bool DoesTokenBeginIndentBlock(Token token, Synetors.Documents.SnapshotLineInfo line)
			{
				if (token.TerminalSymbol.LanguageElement == LanguageElement.Keyword)
				{
					switch (token.Text)
					{
						case "class":
						case "enum":
						case "interface":
						case "namespace":
						case "struct":
						case "add":
						case "catch":
						case "do":
						case "if":
						case "fixed":
						case "finally":
						case "for":
						case "foreach":
						case "get":
						case "lock":
						case "remove":
						case "set":
						case "try":
						case "using":
						{
							return true;
						}

						// In `goto case 1;` or `goto default;` the keyword is a jump target, not a
						// switch label, so it opens no block.
						case "case":
						case "default":
						{
							return GetPreviousTokenKeywordOnLine(line, token) != "goto";
						}

						// In `else if (...)` the `if` opens the block, so the `else` does not open
						// a second one.
						case "else":
						{
							return GetNextTokenKeywordOnLine(line, token) != "if";
						}

						// A `while` opens a block unless it is the tail of a do-loop. For `do {
						// x++; } while (x < 3);` the token before `while` is `}`, the enclosing
						// block keyword found is `do`, and the result is false.
						case "while":
						{
							if (_insideDoWhileCheck)
							{
								return true;
							}

							// Passing no filter asks for the nearest significant token before the
							// `while`.
							global::System.Nullable<Token> prevToken = base.GetPreviousSignificantToken(line, token, null);
							// With nothing before it, for example a `while` at the very start of
							// the text, the keyword must begin a loop.
							if (false == prevToken.HasValue)
							{
								return true;
							}
							else if (prevToken.Value.TerminalSymbol.LanguageElement != LanguageElement.Punctuator || "}" != prevToken.Value.Text)
							{
								return true;
							}
							else
							{
								// The finally block clears the flag even if the lookup throws, so
								// later `while` evaluations do not keep short-circuiting to true.
								this._insideDoWhileCheck = true;
								try
								{
									return this.GetPreviousCodeBlockKeyword(line, token.OverallOffset) != "do";
								}
								finally
								{
									this._insideDoWhileCheck = false;
								}
							}
						}
					}
				}

				return false;
			}

			/// <summary>
			/// Every begin token may own an unbraced single-line body, except `case` and `default`.
			/// Those two return true only in the `goto case` / `goto default` form, which is not a
			/// label at all.
			/// </summary>
			protected override bool DoesBeginTokenSupportSingleLineBlocks(Token token, Synetors.Documents.SnapshotLineInfo line)
			{
				if (token.TerminalSymbol.LanguageElement == LanguageElement.Keyword)
				{
					switch (token.Text)
					{
						case "case":
						case "default":
						{
							return GetPreviousTokenKeywordOnLine(line, token) == "goto";
						}
					}
				}

				return true;
			}

			/// <summary>
			/// The jump keywords `break`, `return`, `goto` and `throw` close the implicit
			/// indentation of a switch section. A `case` or `default` after `goto` also closes it,
			/// because it is part of the same jump statement.
			/// </summary>
			protected override bool DoesTokenEndImplicitIndentBlock(Token token, Synetors.Documents.SnapshotLineInfo line)
			{
				if (token.TerminalSymbol.LanguageElement == LanguageElement.Keyword)
				{
					switch (token.Text)
					{
						case "break":
						case "return":
						case "goto":
						case "throw":
						{
							return true;
						}

						case "case":
						case "default":
						{
							return "goto" == GetPreviousTokenKeywordOnLine(line, token);
						}
					}
				}

				return false;
			}

			protected override char BeginBlockPunctuation
			{
				get
				{
					return '{';
				}
			}

			protected override char EndBlockPunctuation
			{
				get
				{
					return '}';
				}
			}

			/// <summary>
			/// Both the classification and the text are checked, so only a real punctuator token
			/// with text `{` matches.
			/// </summary>
			protected override bool IsBeginBlockPunctuation(Token token)
			{
				return LanguageElement.Punctuator == token.TerminalSymbol.LanguageElement && "{" == token.Text;
			}

			protected override bool IsEndBlockPunctuation(Token token)
			{
				return LanguageElement.Punctuator == token.TerminalSymbol.LanguageElement && "}" == token.Text;
			}

			/// <summary>
			/// Exact, case-sensitive comparison, so only token text equal to `#endregion` is
			/// recognized.
			/// </summary>
			protected override bool IsEndRegionTokenText(string text)
			{
				return text == "#endregion";
			}

			/// <summary>
			/// Returns true for a closing brace, or for a `;` that ends the `while (...)` tail of a
			/// do-loop. It walks backwards from the semicolon to find the `while` and then reuses
			/// `DoesTokenBeginIndentBlock` to tell a do-loop tail from an ordinary loop header.
			/// </summary>
			protected override bool IsEndOfBlock(Synetors.Documents.SnapshotLineInfo line, Token token)
			{
				if (IsEndBlockPunctuation(token))
				{
					return true;
				}

				TerminalSymbol symbol = token.TerminalSymbol;
				if (symbol.LanguageElement != LanguageElement.Punctuator)
				{
					return false;
				}

				if (token.Text != ";")
				{
					return false;
				}

				// we need to check if the following sequence exists: ...}.$ }while( EXPR );
				// once having reached an opening '{' we fail to match.
				// to match, once we getting closing ')' we decrement openParenCount.
				// to match, once we getting opening '(' we increment openParenCount.
				// we should have openParenCount equal to zero. at that time we must have parensFound = true

				bool parensFound = false;
				// Walking backwards, `)` decrements and `(` increments, so balanced parentheses
				// bring the count back to zero. For `} while (f(a));` the steps from `;` are `)`
				// -1, `)` -2, `(` -1, `(` 0, and then the keyword `while` is reached at zero.
				int openParenCount = 0;
				// The predicate returns true to stop the search at the current token. Braces stop
				// it immediately, and a keyword stops it only when the parentheses are balanced,
				// so a keyword inside the condition is passed over. It updates the captured
				// `parensFound`, `openParenCount` and `symbol` as it goes.
				global::System.Nullable<Token> whileToken = base.GetPreviousSignificantToken(line, token, (t) =>
					{
						symbol = t.TerminalSymbol;

						switch (symbol.LanguageElement)
						{
							case LanguageElement.Keyword:
								return openParenCount == 0;
							case LanguageElement.Punctuator:

								string text = t.Text;
								switch (text)
								{
									case "{":
									case "}":

										return true;
									case "(":

										parensFound = true;
										openParenCount++;
										break;
									case ")":

										parensFound = true;
										openParenCount--;
										break;
								}
								break;

						}

						return false;
					});

				// Fails when nothing was found, when the walk stopped at a brace inside unbalanced
				// parentheses, or when no parentheses were seen at all. For example, `return x;`
				// stops at `return` with no parentheses and yields false.
				if (false == whileToken.HasValue ||
					openParenCount != 0 ||
					false == parensFound)
				{
					return false;
				}

				// The token where the walk stopped must be the keyword `while`. `lock (o) x++;`
				// stops at `lock` with balanced parentheses and is rejected here.
				symbol = whileToken.Value.TerminalSymbol;
				if (symbol.LanguageElement != LanguageElement.Keyword ||
					whileToken.Value.Text != "while")
				{
					return false;
				}

				// if the statement begins an indent block than it is not really the closing statement but 
				// rather occurrence of the keyword while as a part of another statement ("do ... while")
				Synetors.Documents.SnapshotLineInfo elementLine = line.Snapshot.LineFromOffset(whileToken.Value.OverallOffset);
				// Uses the line that contains the `while`, which may differ from the line of the
				// semicolon. A `while` that opens its own loop is a statement header, not the end
				// of a do-loop.
				return !DoesTokenBeginIndentBlock(whileToken.Value, elementLine);
			}

			protected override bool IsRegionTokenText(string text)
			{
				// Like the end-region check, this requires the token text to equal `#region`
				// exactly.
				return text == "#region";
			}

			/// <summary>
			/// These two characters tell the base provider how preprocessor lines begin and how
			/// statements end in C#.
			/// </summary>
			protected override char PreProcessorPrefix
			{
				get
				{
					return '#';
				}
			}

			protected override char StatementCompletionPunctuation
			{
				get
				{
					return ';';
				}
			}
		}

		/// <summary>
		/// The whitespace pattern matches only runs of spaces and tabs; line breaks are not part of
		/// it. The start symbol is set by its resolved id rather than by its name.
		/// </summary>
		private static void InitializeGrammarProperties(Grammar grammar)
		{
			grammar.Name = "C# Language Definition (Synetors)";
			grammar.WhitespacePattern = "[ \\t]+";
			grammar.SetStartSymbolResolvedId(539);
		}

		internal static string GetString(string name)
		{
			// Forwards null as the argument array to the overload below.
			return GetString(name, null);
		}

		internal static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		/// <summary>
		/// Maps a grammar symbol to the localized name used for it in error messages, or returns
		/// null when the symbol has no alias. A null symbol triggers a debug failure and yields
		/// null. Exact names are checked first, so `StackAllocArrayCreationExpression` maps to the
		/// type-member alias even though it ends in `Expression`. Only names absent from the switch
		/// reach the suffix rules at the end.
		/// </summary>
		protected internal override string GetErrorAlias(Symbol symbol)
		{
			if (null == symbol)
			{
				Utilities.DebugFail("The specified symbol should not be null.");

				return null;
			}

			string name = symbol.Name;
			switch (name)
			{
				case "AccessorList":
				case "GetAccessorDeclaration":
				case "InterfaceAccessorList":
				case "InterfaceGetAccessorDeclaration":
				case "InterfaceSetAccessorDeclaration":
				case "SetAccessorDeclaration":
				{
					return GetString("ErrorAlias_PropertyAccessor");
				}

				case "_anonymousFunctionBody":
				case "_assignment":
				case "_attributeArgument":
				case "_defaultArgument":
				case "_forCondition":
				case "_forInitializer":
				case "_forIterator":
				case "_initializerValue":
				case "_localVariableInitializer":
				case "_memberDeclaratorList":
				case "_memberInitializerExpressionList":
				case "_ordering":
				case "_orderings":
				case "_primaryNoArrayCreationExpressionUnsafe":
				case "_resourceAcquisition":
				case "_statementExpressionList":
				case "_unaryExpressionUnsafe":
				case "_variableInitializer":
				case "AnonymousObjectMemberDeclarator":
				case "AscendingOrdering":
				case "AttributeArgument":
				case "CatchDeclaration":
				case "CharacterLiteralContent":
				case "CharacterLiteralToken":
				case "DescendingOrdering":
				case "FixedPointerDeclarator":
				case "LocalVariableDeclarator":
				case "NamedAttributeArgument":
				case "StringLiteralContent":
				case "StringLiteralToken":
				case "VerbatimStringLiteralContent":
				case "VerbatimStringLiteralToken":
				{
					return GetString("ErrorAlias_Expression");
				}

				case "_anonymousObjectInitializer":
				{
					return GetString("ErrorAlias_ObjectCreationExpression");
				}

				case "_arguments":
				case "_argumentValue":
				case "Argument":
				{
					return GetString("ErrorAlias_ArgumentExpression");
				}

				case "ArrayRankSpecifier":
				{
					return GetString("ErrorAlias_ArrayRankSpecifiers");
				}

				case "_attributeList":
				case "_attributesOptional":
				case "Attribute":
				case "AttributeDeclaration":
				case "GlobalAttributeDeclaration":
				{
					return GetString("ErrorAlias_Attribute");
				}

				case "_attributeTarget":
				case "_globalAttributeTarget":
				case "AttributeTargetSpecifier":
				case "GlobalAttributeTargetSpecifier":
				{
					return GetString("ErrorAlias_AttributeTarget");
				}

				case "_binaryOperatorDeclarator":
				case "_classMemberDeclaration":
				case "_constructorDeclarator":
				case "_conversionOperatorDeclarator":
				case "_enumMemberDeclarations":
				case "_eventDeclaration":
				case "_interfaceMemberDeclaration":
				case "_localVariableInitializerUnsafe":
				case "_methodHeader":
				case "_operatorDeclarator":
				case "_structMemberDeclaration":
				case "_structMemberDeclarationUnsafe":
				case "ConstantDeclaration":
				case "ConstructorDeclaration":
				case "DestructorDeclaration":
				case "EnumMemberDeclaration":
				case "EventDeclaration":
				case "EventFieldDeclaration":
				case "FieldDeclaration":
				case "FixedSizeBufferDeclaration":
				case "FixedSizeBufferDeclarator":
				case "IndexerDeclaration":
				case "InterfaceEventDeclaration":
				case "InterfaceIndexerDeclaration":
				case "InterfaceMethodDeclaration":
				case "InterfacePropertyDeclaration":
				case "MethodDeclaration":
				case "OperatorDeclaration":
				case "PropertyDeclaration":
				case "StackAllocArrayCreationExpression":
				{
					return GetString("ErrorAlias_TypeMember");
				}

				case "_catchClauses":
				case "_specificCatchClauses":
				case "FinallyClause":
				case "GeneralCatchClause":
				case "SpecificCatchClause":
				{
					return GetString("ErrorAlias_CatchOrFinally");
				}

				case "_classBody":
				case "_enumBody":
				case "_interfaceBody":
				case "_structBody":
				{
					return GetString("ErrorAlias_TypeBody");
				}

				case "_constantDeclarators":
				case "ConstantDeclarator":
				{
					return GetString("ErrorAlias_ConstantDeclaration");
				}

				case "_constructorInitializer":
				case "BaseConstructorInitializer":
				case "ThisConstructorInitializer":
				{
					return GetString("ErrorAlias_ConstructorInitialization");
				}

				case "_explicitParameter":
				case "_formalParameterList":
				case "Parameter":
				case "ParameterArray":
				{
					return GetString("ErrorAlias_ParameterDeclaration");
				}

				case "_explicitParameterModifier":
				case "_parameterModifier":
				{
					return GetString("ErrorAlias_RefOrOut");
				}

				case "_parenthesizedAnonymousFunctionSignature":
				case "ExplicitParameterList":
				case "ImplicitParameterList":
				case "ParameterList":
				{
					return GetString("ErrorAlias_ParameterList");
				}

				case "_externAliasDirectives":
				case "_usingAliasDirective":
				case "_usingDirectives":
				case "_usingNamespaceDirective":
				case "ExternAliasDirective":
				case "UsingDirective":
				{
					return GetString("ErrorAlias_ExternOrUsing");
				}

				case "AddAccessorDeclaration":
				case "EventAccessorList":
				case "RemoveAccessorDeclaration":
				{
					return GetString("ErrorAlias_EventAccessor");
				}

				case "_identifierResolved":
				case "_typeParameters":
				case "_unboundGenericNameBase":
				case "_unboundGenericNameSingle":
				case "ConstructorConstraint":
				case "IdentifierCSK":
				case "IdentifierToken":
				case "TypeParameter":
				case "VariantTypeParameter":
				{
					return GetString("ErrorAlias_Identifier");
				}

				case "_integralType":
				case "_nonArrayType":
				case "_primaryConstraint":
				case "_secondaryConstraints":
				case "_type":
				case "_typeUnsafe":
				case "ArrayType":
				case "BoolKeyword":
				case "ByteKeyword":
				case "CharKeyword":
				case "ClassConstraint":
				case "DecimalKeyword":
				case "DoubleKeyword":
				case "DynamicKeyword":
				case "ExplicitInterfaceSpecifier":
				case "FloatKeyword":
				case "IntKeyword":
				case "LongKeyword":
				case "NullableType":
				case "ObjectKeyword":
				case "PointerType":
				case "PredefinedType":
				case "SByteKeyword":
				case "ShortKeyword":
				case "StringKeyword":
				case "UIntKeyword":
				case "ULongKeyword":
				case "UShortKeyword":
				{
					return GetString("ErrorAlias_Type");
				}

				case "_labeledStatementColon":
				{
					return GetString("ErrorAlias_Colon");
				}

				case "_modifier":
				case "_modifiersOptional":
				{
					return GetString("ErrorAlias_Modifier");
				}

				case "_rightShift":
				{
					return GetString("ErrorAlias_RightShift");
				}

				case "_rightShiftAssignment":
				{
					return GetString("ErrorAlias_RightShiftEquals");
				}

				case "_namespaceBody":
				{
					return GetString("ErrorAlias_NamespaceBody");
				}

				case "_namespaceMemberDeclaration":
				case "_typeDeclaration":
				case "EnumDeclaration":
				case "EnumKeyword":
				case "ClassDeclaration":
				case "ClassKeyword":
				case "DelegateDeclaration":
				case "DelegateKeyword":
				case "InterfaceDeclaration":
				case "InterfaceKeyword":
				case "NamespaceDeclaration":
				case "NamespaceKeyword":
				case "StructDeclaration":
				case "StructKeyword":
				{
					return GetString("ErrorAlias_TypeOrNamespaceDeclaration");
				}

				case "_overloadableOperator":
				{
					return GetString("ErrorAlias_Operator");
				}

				case "ArgumentList":
				case "AttributeArgumentList":
				{
					return GetString("ErrorAlias_MethodArguments");
				}

				case "_queryBodyClause":
				case "FromClause":
				case "LetClause":
				case "WhereClause":
				case "JoinClause":
				case "JoinIntoClause":
				case "OrderByClause":
				case "QueryContinuation":
				{
					return GetString("ErrorAlias_QueryBodyClause");
				}

				case "_selectOrGroupClause":
				case "SelectClause":
				case "GroupClause":
				case "QueryBody":
				{
					return GetString("ErrorAlias_SelectOrGroupClause");
				}

				case "_embeddedStatementUnsafe":
				case "_statementList":
				case "LocalConstantDeclaration":
				{
					return GetString("ErrorAlias_Statement");
				}

				case "_switchLabel":
				case "_switchLabels":
				case "CaseSwitchLabel":
				case "DefaultSwitchLabel":
				case "SwitchSection":
				{
					return GetString("ErrorAlias_CaseLabel");
				}

				case "_typeParameterConstraints":
				case "_typeParameterConstraintsClauses":
				case "TypeParameterConstraintClause":
				{
					return GetString("ErrorAlias_TypeParameterConstraints");
				}

				case "_varianceAnnotation":
				{
					return GetString("ErrorAlias_InOrOut");
				}

				case "_variableDeclarators":
				case "VariableDeclarator":
				{
					return GetString("ErrorAlias_VariableDeclaration");
				}

				case "TypeParameterList":
				case "VariantTypeParameterList":
				{
					return GetString("ErrorAlias_GenericTypeParameters");
				}

				case "BaseList":
				case "EnumBase":
				{
					return GetString("ErrorAlias_BaseType");
				}

				case "Block":
				case "_typeMemberBody":
				{
					return GetString("ErrorAlias_Block");
				}

				case "BracketedArgumentList":
				{
					return GetString("ErrorAlias_ArrayArguments");
				}

				case "BracketedParameterList":
				{
					return GetString("ErrorAlias_IndexerParameters");
				}

				case "ElseClause":
				{
					return GetString("ErrorAlias_ElseClause");
				}

				case "GenericDimensionSpecifier":
				{
					return GetString("ErrorAlias_GenericDimensions");
				}

				case "LocalVariableDeclaration":
				{
					return GetString("ErrorAlias_VariableDeclaration");
				}

				case "NameColon":
				{
					return GetString("ErrorAlias_ArgumentName");
				}

				case "NameEquals":
				{
					return GetString("ErrorAlias_ArgumentName");
				}

				case "IntegerLiteralToken":
				case "RealLiteralToken":
				{
					return GetString("ErrorAlias_Assignment");
				}

				case "TypeArgumentList":
				{
					return GetString("ErrorAlias_GenericTypeArguments");
				}

				// Comments, documentation XML, preprocessor content, incomplete members and
				// unrecognized tokens deliberately get no alias, and they return before the suffix
				// rules are tried.
				case "CompilationUnit":
				case "DocumentationCommentStartToken":
				case "XmlTextLiteralToken":
				case "XmlTagEndToken":
				case "XmlTagStartToken":
				case "IncompleteMember":
				case "InterfaceIncompleteMember":
				case "MultilineCommentAsteriskContent":
				case "MultilineCommentContent":
				case "MultilineCommentEnd":
				case "MultilineCommentStart":
				case "PreprocessorDirectiveContent":
				case "PreprocessorStartToken":
				case "SingleLineComment":
				case "UnrecognizedToken":
				{
					return null;
				}

			}

			// These suffix checks ignore case under the invariant culture. For example,
			// `ForStatement` is not listed above, so it falls through to the `Statement` rule and
			// gets the statement alias.
			if (name.EndsWith("Expression", StringComparison.InvariantCultureIgnoreCase) ||
				name.EndsWith("Literal", StringComparison.InvariantCultureIgnoreCase))
			{
				return GetString("ErrorAlias_Expression");
			}

			if (name.EndsWith("Statement", StringComparison.InvariantCultureIgnoreCase))
			{
				return GetString("ErrorAlias_Statement");
			}

			// Unlike the checks above, this one is case-sensitive, so `QualifiedName` matches but
			// a name ending in `name` does not.
			if (name.EndsWith("Name"))
			{
				return GetString("ErrorAlias_Identifier");
			}

			return null;
		}

		/// <summary>
		/// The base services are registered first. Each call then registers a fresh
		/// `CSharpIndentProvider`, so its do-while flag is not shared with other instances.
		/// </summary>
		protected internal override void InitializeDefaultServices()
		{
			base.InitializeDefaultServices();
			this.ServicesManager.RegisterService<Synetors.Documents.IIndentServiceProvider>(new CSharpIndentProvider());
		}

		/// <summary>
		/// Rewrites the error for a few specific grammar situations. The first diagnostic supplies
		/// the span and severity of the replacement. When a message is chosen, all existing errors,
		/// including any beyond the first, are replaced by that single diagnostic; otherwise the
		/// errors are left untouched.
		/// </summary>
		protected internal override void OnError(ParseErrorContext context)
		{
			if (0 == context.Errors.Count)
			{
				return;
			}

			Diagnostic diagnostic = context.Errors[0];

			string message = null;

			// The cast yields null when the symbol is not a nonterminal, which sends those symbols
			// to the else branch.
			NonTerminalSymbol nonterminal = context.Symbol as NonTerminalSymbol;
			if (null != nonterminal && nonterminal.IsError)
			{
				switch (context.Symbol.Name)
				{
					case "IncompleteMember":
					{
						message = GetString("ErrorMessage_IncompleteMember");
						break;
					}

					case "InterfaceIncompleteMember":
					{
						message = GetString("ErrorMessage_InterfaceIncompleteMember");
						break;
					}

					// An error nonterminal without a specific message leaves `message` null, so
					// the original diagnostics are kept.
					default:
					{
						Utilities.DebugFail("Unknown error symbol: " + context.Symbol.Name);
						break;
					}
				}
			}
			else
			{
				switch (context.Symbol.Name)
				{
					// Only a missing colon after a label is reworded, as an invalid statement;
					// other errors on this symbol keep their original text.
					case "_labeledStatementColon":
					{
						if (false == context.IsMissing)
						{
							break;
						}

						message = GetString("ErrorMessage_InvalidStatement");
						break;
					}

					// A skipped identifier means the parser discarded it as unexpected; a missing
					// identifier keeps the original message.
					case "IdentifierToken":
					{
						if (false == context.IsSkipped)
						{
							break;
						}

						message = GetString("ErrorMessage_UnexpectedIdentifier");
						break;
					}

					case "QueryBody":
					{
						if (context.IsMissing)
						{
							message = GetString("ErrorMessage_QueryBodyMissing");
						}
						break;
					}
				}
			}

			if (null != message)
			{
				// Clearing before adding guarantees the context ends up holding exactly one
				// diagnostic.
				context.Errors.Clear();
				context.Errors.Add(new Diagnostic(diagnostic.RelativeSpan, message, diagnostic.Severity));
			}
		}

		/// <summary>
		/// Adds no C#-specific handling and defers entirely to the base implementation.
		/// </summary>
		protected internal override void OnGlobalAmbiguityDetected(GlobalAmbiguityContext context)
		{
			base.OnGlobalAmbiguityDetected(context);
		}
	}
}
