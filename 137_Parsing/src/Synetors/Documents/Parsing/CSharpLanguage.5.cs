/*
 * Part of the C# language definition: it sets the grammar's name, whitespace pattern and start
 * rule, turns grammar symbol names into localized aliases for error text, and rewrites some parse
 * errors into clearer messages. It also registers a nested C# indent provider, which answers the
 * base IndentProvider's questions about braces, statement terminators, region directives and which
 * keywords open or close indent blocks. All user-visible text is looked up by resource key through
 * GetString. The provider keeps one flag, _insideDoWhileCheck, which makes a nested check of a
 * "while" keyword answer true at once while a do-while lookup is in progress.
 */
using System;

namespace Synetors.Documents.Parsing
{
	using Synetors;
	using Synetors.Documents.Formatting;
	using Synetors.Documents;
	using Synetors.Collections;
	using Synetors.Documents.Selection.Content;

	/// <summary>
	/// A class that contains a language definition.
	/// </summary>
	public sealed partial class CSharpLanguage : LanguageBase
	{
		#region const

		#region ALTERNATE_C_COMMENTS
		#region ALTERNATE_C_COMMENTS

        private static Object _syncLock = new Object();
        #endregion // ALTERNATE_C_COMMENTS
		#endregion // ALTERNATE_C_COMMENTS

		#endregion // const

		#region static void InitializeGrammarProperties(Grammar grammar)

		private static void InitializeGrammarProperties( Grammar grammar )
		{
			grammar.Name = "C# Language Definition (Synetors)";
			// Only runs of spaces and tabs count as whitespace here; line breaks are not matched
			// by this pattern.
			grammar.WhitespacePattern = @"[ \t]+";
			grammar.SetStartSymbolResolvedId( 539 ); // Rule: CompilationUnit
		}

		#endregion // static void InitializeGrammarProperties( Grammar grammar )
		
		#region GetErrorAlias Method

		/// <summary>
		/// Returns an alias that should be used for the specified symbol when it is mentioned in an error.
		/// </summary>
		/// <param name="symbol">The symbol whose alias is being retrieved.</param>
		/// <returns>The string alias or null if there was no alias for the specified symbol.</returns>
		protected internal override string GetErrorAlias(Symbol symbol)
		{
			// A null symbol is a caller error: it triggers a debug failure and the method returns
			// null instead of throwing.
			if ( symbol == null )
			{
				Utilities.DebugFail( "The specified symbol should not be null." );
				return null;
			}

			string symbolName = symbol.Name;
			// The exact, case-sensitive name cases are checked before the suffix rules below, so a
			// listed name always wins. For example, "StackAllocArrayCreationExpression" ends in
			// "Expression" but returns the type-member alias, and "IntegerLiteralToken" returns
			// the assignment alias.
			switch ( symbolName )
			{
				case "AccessorList":
				case "GetAccessorDeclaration":
				case "InterfaceAccessorList":
				case "InterfaceGetAccessorDeclaration":
				case "InterfaceSetAccessorDeclaration":
				case "SetAccessorDeclaration":
					return GetString( "ErrorAlias_PropertyAccessor" );

				case "_anonymousFunctionBody":
				case "_assignment":
				case "_attributeArgument":
				case "_statementExpressionList":
				case "_unaryExpressionUnsafe":
				case "AnonymousObjectMemberDeclarator":
				case "_memberDeclaratorList":
				case "_primaryNoArrayCreationExpressionUnsafe":
				case "_ordering":
				case "_orderings":
				case "AscendingOrdering":
				case "AttributeArgument":
				case "CatchDeclaration":
				case "_defaultArgument":
				case "DescendingOrdering":
				case "_forCondition":
				case "_forInitializer":
				case "_forIterator":
				case "FixedPointerDeclarator":
				case "_initializerValue":
				case "_resourceAcquisition":
				case "_localVariableInitializer":
				case "LocalVariableDeclarator":
				case "_memberInitializerExpressionList":
				case "NamedAttributeArgument":
				case "CharacterLiteralContent":
				case "CharacterLiteralToken":
				case "StringLiteralContent":
				case "StringLiteralToken":
				case "VerbatimStringLiteralContent":
				case "VerbatimStringLiteralToken":
				case "_variableInitializer":
					return GetString( "ErrorAlias_Expression" );

				case "_anonymousObjectInitializer":
					return GetString( "ErrorAlias_ObjectCreationExpression" );

				case "_arguments":
				case "_argumentValue":
				case "Argument":
					return GetString( "ErrorAlias_ArgumentExpression" );

				case "ArrayRankSpecifier":
					return GetString( "ErrorAlias_ArrayRankSpecifiers" );

				case "_attributeList":
				case "_attributesOptional":
				case "Attribute":
				case "AttributeDeclaration":
				case "GlobalAttributeDeclaration":
					return GetString( "ErrorAlias_Attribute" );

				case "_attributeTarget":
				case "_globalAttributeTarget":
				case "AttributeTargetSpecifier":
				case "GlobalAttributeTargetSpecifier":
					return GetString( "ErrorAlias_AttributeTarget" );

				case "_binaryOperatorDeclarator":
				case "_classMemberDeclaration":
				case "_constructorDeclarator":
				case "ConstantDeclaration":
				case "ConstructorDeclaration":
				case "DestructorDeclaration":
				case "_conversionOperatorDeclarator":
				case "_eventDeclaration":
				case "EventDeclaration":
				case "IndexerDeclaration":
				case "_interfaceMemberDeclaration":
				case "InterfaceEventDeclaration":
				case "InterfaceMethodDeclaration":
				case "InterfacePropertyDeclaration":
				case "_enumMemberDeclarations":
				case "EnumMemberDeclaration":
				case "EventFieldDeclaration":
				case "FieldDeclaration":
				case "_localVariableInitializerUnsafe":
				case "FixedSizeBufferDeclaration":
				case "FixedSizeBufferDeclarator":
				case "InterfaceIndexerDeclaration":
				case "_methodHeader":
				case "MethodDeclaration":
				case "_operatorDeclarator":
				case "OperatorDeclaration":
				case "PropertyDeclaration":
				case "_structMemberDeclaration":
				case "_structMemberDeclarationUnsafe":
				case "StackAllocArrayCreationExpression":
					return GetString( "ErrorAlias_TypeMember" );


				case "_catchClauses":
				case "FinallyClause":
				case "GeneralCatchClause":
				case "_specificCatchClauses":
				case "SpecificCatchClause":
					return GetString( "ErrorAlias_CatchOrFinally" );

				case "_classBody":
				case "_enumBody":
				case "_interfaceBody":
				case "_structBody":
					return GetString( "ErrorAlias_TypeBody" );

				case "_constantDeclarators":
				case "ConstantDeclarator":
					return GetString( "ErrorAlias_ConstantDeclaration" );

				case "_constructorInitializer":
				case "BaseConstructorInitializer":
				case "ThisConstructorInitializer":
					return GetString( "ErrorAlias_ConstructorInitialization" );

				case "_explicitParameter":
				case "_formalParameterList":
				case "Parameter":
				case "ParameterArray":
					return GetString( "ErrorAlias_ParameterDeclaration" );

				case "_explicitParameterModifier":
				case "_parameterModifier":
					return GetString( "ErrorAlias_RefOrOut" );
					
				case "_parenthesizedAnonymousFunctionSignature":
				case "ExplicitParameterList":
				case "ImplicitParameterList":
				case "ParameterList":
					return GetString( "ErrorAlias_ParameterList" );

				case "_externAliasDirectives":
				case "_usingAliasDirective":
				case "_usingDirectives":
				case "_usingNamespaceDirective":
				case "ExternAliasDirective":
				case "UsingDirective":
					return GetString( "ErrorAlias_ExternOrUsing" );

				case "AddAccessorDeclaration":
				case "EventAccessorList":
				case "RemoveAccessorDeclaration":
					return GetString( "ErrorAlias_EventAccessor" );

				case "_identifierResolved":
				case "_typeParameters":
				case "_unboundGenericNameBase":
				case "_unboundGenericNameSingle":
				case "ConstructorConstraint":
				case "IdentifierCSK":
				case "IdentifierToken":
				case "TypeParameter":
				case "VariantTypeParameter":
					return GetString( "ErrorAlias_Identifier" );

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
					return GetString( "ErrorAlias_Type" );

				case "_labeledStatementColon":
					return GetString( "ErrorAlias_Colon" );

				case "_modifier":
				case "_modifiersOptional":
					return GetString( "ErrorAlias_Modifier" );

				case "_rightShift":
					return GetString( "ErrorAlias_RightShift" );

				case "_rightShiftAssignment":
					return GetString( "ErrorAlias_RightShiftEquals" );

				case "_namespaceBody":
					return GetString( "ErrorAlias_NamespaceBody" );

				case "_namespaceMemberDeclaration":
				case "_typeDeclaration":
				case "ClassDeclaration":
				case "ClassKeyword":
				case "DelegateDeclaration":
				case "DelegateKeyword":
				case "EnumDeclaration":
				case "EnumKeyword":
				case "InterfaceDeclaration":
				case "InterfaceKeyword":
				case "NamespaceDeclaration":
				case "NamespaceKeyword":
				case "StructDeclaration":
				case "StructKeyword":
					return GetString( "ErrorAlias_TypeOrNamespaceDeclaration" );

				case "_overloadableOperator":
					return GetString( "ErrorAlias_Operator" );

				case "ArgumentList":
				case "AttributeArgumentList":
					return GetString( "ErrorAlias_MethodArguments" );


				case "_queryBodyClause":
				case "FromClause":
				case "LetClause":
				case "WhereClause":
				case "JoinClause":
				case "JoinIntoClause":
				case "OrderByClause":
				case "QueryContinuation":
					return GetString( "ErrorAlias_QueryBodyClause" );

				case "_selectOrGroupClause":
				case "SelectClause":
				case "GroupClause":
				case "QueryBody":
					return GetString( "ErrorAlias_SelectOrGroupClause" );

				case "_embeddedStatementUnsafe":
				case "_statementList":
				case "LocalConstantDeclaration":
					return GetString( "ErrorAlias_Statement" );

				case "_switchLabel":
				case "_switchLabels":
				case "CaseSwitchLabel":
				case "DefaultSwitchLabel":
				case "SwitchSection":
					return GetString( "ErrorAlias_CaseLabel" );

				case "_typeParameterConstraints":
				case "_typeParameterConstraintsClauses":
				case "TypeParameterConstraintClause":
					return GetString( "ErrorAlias_TypeParameterConstraints" );

				case "_varianceAnnotation":
					return GetString( "ErrorAlias_InOrOut" );

				case "_variableDeclarators":
				case "VariableDeclarator":
					return GetString( "ErrorAlias_VariableDeclaration" );

				case "TypeParameterList":
				case "VariantTypeParameterList":
					return GetString( "ErrorAlias_GenericTypeParameters" );

				case "BaseList":
				case "EnumBase":
					return GetString( "ErrorAlias_BaseType" );

				case "Block":
				case "_typeMemberBody":
					return GetString( "ErrorAlias_Block" );

				case "BracketedArgumentList":
					return GetString( "ErrorAlias_ArrayArguments" );

				case "BracketedParameterList":
					return GetString( "ErrorAlias_IndexerParameters" );

				case "ElseClause":
					return GetString( "ErrorAlias_ElseClause" );

				case "GenericDimensionSpecifier":
					return GetString( "ErrorAlias_GenericDimensions" );

				case "LocalVariableDeclaration":
					return GetString( "ErrorAlias_VariableDeclaration" );

				case "NameColon":
					return GetString( "ErrorAlias_ArgumentName" );

				case "NameEquals":
					return GetString( "ErrorAlias_ArgumentName" );

				case "IntegerLiteralToken":
				case "RealLiteralToken":
					return GetString( "ErrorAlias_Assignment" );

				case "TypeArgumentList":
					return GetString( "ErrorAlias_GenericTypeArguments" );
				
				// these elements do not need aliases.
				case "DocumentationCommentStartToken":
				case "XmlTextLiteralToken":
				case "XmlTagEndToken":
				case "XmlTagStartToken":
				case "CompilationUnit":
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
					return null;
			}

			// These are fallbacks for names not listed above, and they ignore case. An unlisted
			// "ObjectCreationExpression" or a name ending in "literal" gets the expression alias.
			// The Expression/Literal test runs before the Statement test.
			if ( symbolName.EndsWith( "Expression", StringComparison.InvariantCultureIgnoreCase ) ||
				symbolName.EndsWith( "Literal", StringComparison.InvariantCultureIgnoreCase ) )
			{
				return GetString( "ErrorAlias_Expression" );
			}

			if ( symbolName.EndsWith( "Statement", StringComparison.InvariantCultureIgnoreCase ) )
			{
				return GetString( "ErrorAlias_Statement" );
			}

			// Unlike the two checks above, this EndsWith passes no comparison argument, so it is
			// case-sensitive. "QualifiedName" matches, but a name ending in "name" does not.
			if ( symbolName.EndsWith( "Name" ) )
			{
				return GetString( "ErrorAlias_Identifier" );
			}

			// Any name not matched by a case or a suffix has no alias.
			return null;
		}

		#endregion // GetErrorAlias

		#region InitializeDefaultServices

		/// <summary>
		/// Called when <see cref="DocumentServicesManager"/> is first initialized. Provides a chance to register language-specific services implementations.
		/// </summary>
		protected internal override void InitializeDefaultServices()
		{
			// The base registrations run first; after that, the C# indent provider is registered
			// under IIndentServiceProvider.
			base.InitializeDefaultServices( );
			ServicesManager.RegisterService<IIndentServiceProvider>( new CSharpIndentProvider( ) );
		}

		#endregion // InitializeDefaultServices

		#region OnError

		/// <summary>
		/// Called when an error is encountered in the source. Derived classes can perform special handling of the error or generate a new error to be registered.
		/// </summary>
		/// <param name="context">The <see cref="ParseErrorContext"/> instance.</param>
		protected internal override void OnError( ParseErrorContext context )
		{
			DiagnosticCollection errors = context.Errors;
			// With no diagnostics there is nothing to replace, and errors[0] below would be out of
			// range.
			if ( errors.Count == 0 )
			{
				return;
			}

			// Determine whether or not to replace the original parse error with a new error.
			Diagnostic         originalDiagnostic = errors[ 0 ];
			String newErrorMessage    = null;

			NonTerminalSymbol errorSymbol      = context.Symbol as NonTerminalSymbol;
			// Error nonterminals (IsError) are the grammar's catch-all rules for broken members.
			// They always get a replacement message when known. Any other error symbol only
			// triggers a debug failure and leaves the errors untouched.
			if ( errorSymbol != null && errorSymbol.IsError )
			{
				switch ( context.Symbol.Name )
				{
					case "IncompleteMember":
						newErrorMessage= GetString( "ErrorMessage_IncompleteMember" );
						break;

					case "InterfaceIncompleteMember":
						newErrorMessage= GetString( "ErrorMessage_InterfaceIncompleteMember" );
						break;

					default:
						Utilities.DebugFail( "Unknown error symbol: " + context.Symbol.Name );
						break;
				}
			}
			else
			{
				// For ordinary symbols the message changes only for specific recovery kinds. A
				// missing labeled-statement colon or a missing query body uses IsMissing, and an
				// unexpected identifier uses IsSkipped. Any other symbol or recovery kind keeps
				// the parser's own error.
				switch ( context.Symbol.Name )
				{
					case "_labeledStatementColon":
						if ( context.IsMissing )
							newErrorMessage = GetString( "ErrorMessage_InvalidStatement" );
						break;

					case "IdentifierToken":
						if ( context.IsSkipped )
							newErrorMessage = GetString( "ErrorMessage_UnexpectedIdentifier" );
						break;

					case "QueryBody":
						if ( context.IsMissing )
							newErrorMessage = GetString( "ErrorMessage_QueryBodyMissing" );
						break;

					default:
						break;
				}
			}

			if ( newErrorMessage != null )
			{
				// The whole collection is replaced by one diagnostic, so any errors after the
				// first are dropped as well. The new diagnostic keeps the original span and
				// severity.
				errors.Clear( );
				errors.Add( new Diagnostic( originalDiagnostic.RelativeSpan, newErrorMessage, originalDiagnostic.Severity ) );
			}
		}

		#endregion // OnError

		#region OnGlobalAmbiguityDetected

		/// <summary>
		/// Called by a <see cref="ParserFactory"/> after it has processed the grammar and detected an ambiguity.
		/// </summary>
		/// <param name="context">The <see cref="GlobalAmbiguityContext"/> instance.</param>
		protected internal override void OnGlobalAmbiguityDetected( GlobalAmbiguityContext context )
		{
			// No C#-specific handling is done; this only forwards to the base implementation.
			base.OnGlobalAmbiguityDetected( context );
		}

		#endregion // OnGlobalAmbiguityDetected
		
		#region GetString

		internal static string GetString( string name )
		{
			// Passes null format arguments, so the resource string is returned through the same
			// lookup path as the formatted overload.
			return GetString( name, null );
		}

		internal static string GetString( string name, params object[] args )
		{
			// Every alias and message in this class is fetched through this resource lookup by
			// key.
			return global::SR.GetString( name, args );
		}

		#endregion // GetString

		#region CSharpIndentProvider class

		/// <summary>
		/// The base IndentProvider calls these overrides. Each keyword or punctuation decision
		/// checks the token's LanguageElement as well as its text, so equal text from another kind
		/// of token is not treated as that keyword or brace.
		/// </summary>
		class CSharpIndentProvider : Synetors.Documents.IndentProvider
		{
			#region Member Vars

			/// <summary>
			/// This flag is true only while GetPreviousCodeBlockKeyword runs for a "while" that
			/// follows "}". During that time, any call to DoesTokenBeginIndentBlock for "while"
			/// returns true at once instead of starting the same backward search again.
			/// </summary>
			private bool _insideDoWhileCheck;

			#endregion //Member Vars
			
			#region BeginBlockPunctuation

			protected override char BeginBlockPunctuation
			{
				get { return '{'; }
			}

			#endregion //BeginBlockPunctuation	
    
			#region DoesTokenBeginIndentBlock

			/// <summary>
			/// Returns true only for keyword tokens. All punctuation, identifiers and other tokens
			/// fall through to false.
			/// </summary>
			protected override bool DoesTokenBeginIndentBlock( Token token, SnapshotLineInfo line )
			{
				TerminalSymbol ts = token.TerminalSymbol;
				if ( ts.LanguageElement == LanguageElement.Keyword )
				{
					switch ( token.Text )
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
							return true;

						case "case":
						case "default":
							// "goto case 1;" and "goto default;" are jumps, not labels, so
							// case/default opens a block only when the keyword before it on the
							// line is not "goto".
							return "goto" != GetPreviousTokenKeywordOnLine( line, token );

						case "else":
							// In "else if", the "if" opens the block, so this "else" does not open
							// one itself.
							return "if" != GetNextTokenKeywordOnLine( line, token );

						case "while":
							// This is the re-entrant path taken during the do-while lookup below.
							if ( this._insideDoWhileCheck )
								return true;

							bool isEndCodeBlock = true;
							Token? previousToken = this.GetPreviousSignificantToken( line, token, null );
							// A "while" with no earlier significant token cannot close a do block,
							// so it opens one.
							if ( previousToken == null )
                                return true;
                            else if (previousToken.Value.TerminalSymbol.LanguageElement == LanguageElement.Punctuation && previousToken.Value.Text == "}")
                            {
                                // For "} while", the code checks whether the closing brace belongs
                                // to a "do". For "do { ... } while (x);" the lookup finds "do", so
                                // this "while" returns false and does not open a block. After "}"
                                // from an "if" block, it returns true. The flag is reset in
                                // finally, so an exception cannot leave it set.
                                this._insideDoWhileCheck = true;
                                try
                                {
                                    isEndCodeBlock = ("do" != this.GetPreviousCodeBlockKeyword(line, token.OverallOffset));
                                }
                                finally
                                {
                                    this._insideDoWhileCheck = false;
                                }
                            }                           
							// If the previous token is anything other than "}" (for example ";" or
							// "{"), the variable keeps its initial true.
							return  isEndCodeBlock;
					}
				}

				return false;
			}

			#endregion //DoesTokenBeginIndentBlock			
    
			#region DoesBeginTokenSupportSingleLineBlocks

			/// <summary>
			/// Every token except a case/default label allows single-line blocks. A label such as
			/// "case 1:" returns false, while "goto case 1;" returns true.
			/// </summary>
			protected override bool DoesBeginTokenSupportSingleLineBlocks( Token token, SnapshotLineInfo line )
			{
				TerminalSymbol ts = token.TerminalSymbol;

				if ( ts.LanguageElement == LanguageElement.Keyword )
				{
					switch ( token.Text )
					{					
						case "case":
						case "default":
							return "goto" == GetPreviousTokenKeywordOnLine( line, token );
						
					}
				}

				return true;
			}

			#endregion //DoesBeginTokenSupportSingleLineBlocks
    
			#region DoesTokenEndImplicitIndentBlock

			/// <summary>
			/// Jump keywords end an implicit block. A case/default keyword ends one only in a "goto
			/// case"/"goto default" jump; an ordinary label returns false.
			/// </summary>
			protected override bool DoesTokenEndImplicitIndentBlock( Token token, SnapshotLineInfo line )
			{
				TerminalSymbol ts = token.TerminalSymbol;
				if ( ts.LanguageElement == LanguageElement.Keyword )
				{
					switch ( token.Text )
					{
						case "break":
						case "return":
						case "goto":
						case "throw":
							return true;

						case "case":
						case "default":
							return "goto" == GetPreviousTokenKeywordOnLine( line, token );						
					}
				}

				return false;
			}

			#endregion //DoesTokenEndImplicitIndentBlock
    
			#region EndBlockPunctuation
			
			protected override char EndBlockPunctuation
			{
				get { return '}'; }
			}

			#endregion //EndBlockPunctuation
    
			#region IsBeginBlockPunctuation

			/// <summary>
			/// The token must be classified as punctuation and its text must be exactly "{".
			/// </summary>
			protected override bool IsBeginBlockPunctuation( Token token )
			{
				TerminalSymbol ts = token.TerminalSymbol;
				if ( ts.LanguageElement != LanguageElement.Punctuation )
					return false;

				return token.Text == "{";
			}

			#endregion //IsBeginBlockPunctuation	
    
			#region IsEndBlockPunctuation

			/// <summary>
			/// Mirrors IsBeginBlockPunctuation for "}". IsEndOfBlock also uses it.
			/// </summary>
			protected override bool IsEndBlockPunctuation( Token token )
			{
				TerminalSymbol ts = token.TerminalSymbol;
				if ( ts.LanguageElement != LanguageElement.Punctuation )
					return false;

				return token.Text == "}";
			}

			#endregion //IsEndBlockPunctuation
			
			#region IsEndRegionTokenText

			/// <summary>
			/// Plain ordinal string equality, so case and extra characters in the text must match
			/// exactly.
			/// </summary>
			protected override bool IsEndRegionTokenText( string text )
			{
				return text == "#endregion";
			}

			#endregion //IsEndRegionTokenText

			#region IsEndOfBlock

			/// <summary>
			/// A "}" always ends a block. Apart from that, only a ";" that closes a "do { } while
			/// (...)" statement counts as a block end.
			/// </summary>
			protected override bool IsEndOfBlock( SnapshotLineInfo line, Token token )
			{
				if ( IsEndBlockPunctuation( token ) )
					return true;

				TerminalSymbol ts = token.TerminalSymbol;
				if ( ts.LanguageElement != LanguageElement.Punctuation )
					return false;

				if ( token.Text != ";" )
					return false;

				bool parensFound = false;
				int openParenCount = 0;

				// The backward walk has side effects: the predicate counts parentheses in the
				// captured locals as it goes. Because the walk runs backward, ")" decrements and
				// "(" increments. It stops at a brace, or at a keyword whose parentheses are
				// balanced. For "} while (x > 0);" the count goes to -1 at ")", returns to 0 at
				// "(", and the walk stops at "while". Keywords inside the parentheses, such as a
				// cast "(int)", are passed over because the count is nonzero then.
				Token? prevToken = this.GetPreviousSignificantToken( line, token, delegate( Token t )
					{
						ts = t.TerminalSymbol;
						switch ( ts.LanguageElement )
						{
							case LanguageElement.Keyword:
								return openParenCount == 0;

							case LanguageElement.Punctuation:
								switch ( t.Text )
								{
									// Stop upon hitting the beginning of the code block that couldn't be found.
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
					} );

				// The walk can stop without finding anything, with parentheses left unbalanced, or
				// at a statement with no parentheses at all, like "return x;". In each of these
				// cases the ";" is not treated as a block end.
				if ( prevToken == null || openParenCount != 0 || !parensFound )
					return false;

				ts = prevToken.Value.TerminalSymbol;
				if ( ts.LanguageElement == LanguageElement.Keyword && prevToken.Value.Text == "while" )
				{
					// The "while" can sit on an earlier line than the ";", so its own line is
					// looked up from the snapshot before asking whether it opens a block.
					SnapshotLineInfo prevTokenLineInfo = line.Snapshot.LineFromOffset( prevToken.Value.OverallOffset );
					// A "while" that does not open a block is the tail of a do-while, so this ";"
					// ends that block. A "while" that opens its own loop returns false.
					return !DoesTokenBeginIndentBlock( prevToken.Value, prevTokenLineInfo );
				}

				return false;
			}

			#endregion //IsEndOfBlock
    
			#region IsRegionTokenText

			protected override bool IsRegionTokenText( string text )
			{
				return text == "#region";
			}

			#endregion //IsRegionTokenText

			#region PreProcessorPrefix

			/// <summary>
			/// The base provider uses this character to recognize preprocessor lines such as
			/// "#region".
			/// </summary>
			protected override char PreProcessorPrefix
			{
				get { return '#'; }
			}

			#endregion //PreProcessorPrefix			

			#region StatementCompletionPunctuation

			/// <summary>
			/// The character that terminates a statement. IsEndOfBlock also checks this character
			/// as a literal ";".
			/// </summary>
			protected override char StatementCompletionPunctuation
			{
				get { return ';'; }
			}

			#endregion //StatementCompletionPunctuation
	
		}

		#endregion // CSharpIndentProvider class
	}
}
