using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synetors.SyntaxParsing.Parser.LALRParser;
using Synetors.SyntaxParsing.Internal;
using Synetors.SyntaxParsing.Parser;
using System.ComponentModel;
using Synetors.Collections;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// A base class for representing a language and supporting lexing using that language.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>LanguageBase</b> class provides the central point of access and caching for information associated with a given language. It is the base class for representing a given language and it is for that class that you will need to derive a class in order to implement support for a language. </para>
	/// <para class="body">
	/// The <b>LanguageBase</b> class stores the language grammar and creates the lexer and parser that use it. </para>
	/// </remarks>
	public abstract class LanguageBase
	{
		#region Member Variables

		private Grammar _grammar;
		private Lexer lexer;
		private Parser.ParserBase _parser;

		static ushort _LastLanguageId = 0;
		static WeakDictionary<ushort, LanguageBase> _LanguageIdMap = new WeakDictionary<ushort, LanguageBase>( false, true );
		ushort? _id;
		private ServicesManager _servicesManager;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// The protected constructor for a <see cref="LanguageBase"/> object.
		/// </summary>
		/// <param name="grammar"></param>
		protected LanguageBase( Grammar grammar )
		{
			if ( null == grammar )
				throw new ArgumentNullException( "grammar" );

			_grammar = grammar;
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		/// <summary>
		/// Gets an instance of a <see cref="ServicesManager"/> that allows for hosting of <see cref="ILanguageService"/> instances.
		/// </summary>
		public ServicesManager ServicesManager
		{
			// Double-checked creation under a lock on this instance, so concurrent callers share
			// one ServicesManager.
			get
			{
				if ( null == _servicesManager )
				{
					lock ( this )
					{
						if ( null == _servicesManager )
							_servicesManager = new ServicesManager();
					}
				}
				return _servicesManager;
			} 
		}

		#endregion // Public Properties

		#region Protected/Internal Properties

		/// <summary>
		/// Returns the Grammar object for the language.
		/// </summary>
		protected internal Grammar Grammar
		{
			get { return _grammar; }
		}

		internal ushort Id
		{
			get
			{
				// Ids are assigned once per instance under the map lock and never change
				// afterwards. The map holds the instance weakly, so this id can be reused by a
				// later language only after this instance is collected and the map compacted.
				if ( false == _id.HasValue )
				{
					lock ( _LanguageIdMap )
					{
						// only create a new id if it's still not set (i.e. multiple threads could've been waiting
						// for the lock and another may've done it already
						if ( false == _id.HasValue )
						{
							// acccount for the 65535 limit
							bool compactedMap = false;
							// The map holds at most 65535 live entries because one of the 65536
							// ushort values is always skipped when searching. A full map is
							// compacted first to drop collected languages, and only a map that is
							// still full after that throws.
							if ( _LanguageIdMap.Count == ushort.MaxValue )
							{
								// compact and recheck to make sure we can add
								_LanguageIdMap.Compact( true );
								if ( _LanguageIdMap.Count == ushort.MaxValue )
									throw new InvalidOperationException( "Exceede limit oof 64k instances of a LanguageBase derived class" );

								// we compacted so we can skip additional compaction checks
								compactedMap = true;
							}

							// loop until we have a unique value. This should always get hit 
							// the first time but we need to account for the fact that
							// we may have hit ushort.MaxValue and start over skipping any currently
							// assigned value
							ushort lid = _LastLanguageId;
							bool firstTime = true;
							do
							{
								// After 65535 the counter wraps to 0 and the search continues
								// through the low ids, skipping any that are still held in the
								// map.
								if ( lid == ushort.MaxValue )
								{
									lid = 0;
								}
								else
									lid++;

								// A second pass means the first candidate was taken. The map is
								// then compacted once so that ids of collected languages become
								// free. Because firstTime is only cleared inside this block and
								// starts out true, this block is not reached as the loop stands.
								if ( false == firstTime && false == compactedMap )
								{
									_LanguageIdMap.Compact( true );
									compactedMap = true;

									firstTime = false;
								}

							} while ( _LanguageIdMap.ContainsKey( lid ) );

							// _id is set before the map entry is added. Callers outside the lock
							// that see HasValue as true skip the lock, so the entry may not be
							// visible to them yet.
							_id = lid;

							// store the instance so we can lookup when loading op models from disk
							_LanguageIdMap.Add( lid, this );

							// so we don't have to iterate from 0 (and skip all ids currently in use) 
							// store the last assigned value.
							_LastLanguageId = lid;
						}
					}
				}

				return _id.Value;
			}
		}

		/// <summary>
		/// Created lazily on first use with no lock, so two threads racing here may each build a
		/// Lexer, and only the last one assigned is kept. Derived classes may override to supply
		/// their own lexer.
		/// </summary>
		internal virtual Lexer Lexer
		{
			get
			{
				if ( null == lexer )
					lexer = new Lexer( this );

				return lexer; 
			} 
		}
		
		/// <summary>
		/// Created lazily with no lock, like Lexer. The default is an LALR parser built over this
		/// language.
		/// </summary>
		internal virtual Parser.ParserBase Parser
		{
			get
			{
				if ( _parser == null )
					_parser = new LALRParser( this );

				return _parser;
			}
		}

		#endregion // Protected/Internal Properties

		#region Advanced Public Properties

		/// <summary>
		/// Gets a unique identifier for the language.
		/// </summary>
		/// <remarks>
		/// <para class="note">
		/// <b>Note:</b> The returned value will be used when serializing the <see cref="SyntaxTreeNode"/> instances to uniquely identify the language. So this value should never change between serialization and deserialization.
		/// </para>
		/// </remarks>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected internal virtual Guid Guid
		{
			// The default Guid.Empty does not tell languages apart. Languages whose syntax trees
			// are serialized need to override this with a stable value.
			get { return Guid.Empty; }
		}

		/// <summary>
		/// Gets the mode in which the <see cref="SyntaxTreePruner"/> will prune parse tree nodes to create the final syntax tree.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Parse tree nodes that are pruned before adding to the final syntax tree do not have a corresponding <see cref="SyntaxTreeNode"/> instance.
		/// If <see cref="EditorInfo"/> information is requested for just such a node, the information will be returned for the closest sibling before the node or for the parent if there is no such sibling
		/// </para>
		/// </remarks>
		protected internal virtual SyntaxTreePruningMode SyntaxTreePruningMode
		{
			get { return SyntaxTreePruningMode.BasedOnChildren | SyntaxTreePruningMode.BasedOnName; }
		}

		#endregion // Advanced Public Properties

		#endregion // Properties

		#region Methods

		#region Internal/Private Methods

		#region CreateTokenLineBuffer

		internal TokenLineBufferInternal CreateTokenLineBuffer( string input )
		{
			return TokenLineBufferInternal.Create( this, input );
		}

		#endregion // CreateTokenLineBuffer

		#region CreateLines

		/// <summary>
		/// charPos and lexerState go in as the starting point and come back as the position and
		/// state where lexing stopped, so a caller can resume from there.
		/// </summary>
		internal List<ILineInfo> CreateLines( string input, ref int charPos, bool includeEOS, int nextUnconsumed, ref LexerState lexerState )
		{
			LexerInfo lexerInfo = new LexerInfo( input, charPos, 0, null, lexerState, includeEOS, nextUnconsumed );
			this.CreateLines( lexerInfo );

			lexerState = lexerInfo.LexerState;
			charPos = lexerInfo.CharPos;

			return lexerInfo.CreatedLines;
		}

		internal List<ILineInfo> CreateLines( LexerInfo lexerInfo )
		{
			this.Grammar.CreateLines( this, lexerInfo );

			return lexerInfo.CreatedLines;
		}

		#endregion // CreateLines

		#region GetLanguageFromId

		/// <summary>
		/// Returns null when no language holds the id, including when its owner has been collected.
		/// </summary>
		internal static LanguageBase GetLanguageFromId( ushort id )
		{
			LanguageBase language;

			lock ( _LanguageIdMap )
			{
				_LanguageIdMap.TryGetValue( id, out language );
			}

			return language;
		}

		#endregion // GetLanguageFromId

		#region TryReuseToken

		internal bool TryReuseToken( LexerToken oldToken, int tokenIndex, string newText, LineInfo oldLine, out ILineInfo newLine )
		{
			return this.Grammar.TryReuseToken( this, oldToken, tokenIndex, newText, oldLine, out newLine );
		}

		#endregion // TryReuseToken

		#endregion // Internal/Private Methods

		#region Advanced Public Methods

		#region TryGetLALRParseTableData

		/// <summary>
		/// Returns whether to use cached, code generated parse table data or not
		/// </summary>
		/// <param name="states">Returns the parse state table.</param>
		/// <param name="productionLookup">Returns the mapping of symbol ids to production rule indices.</param>
		/// <param name="ambiguities">Returns the list of ambiguous actions if any..</param>
		/// <returns>True if the we should use the returned parse table data; otherwise false.</returns>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected internal virtual bool GetLALRParseTableData( out ParseState[] states, out int[] productionLookup, out AmbiguousParseAction[] ambiguities )
		{
			// The out values are null and the method returns false, so table data is not taken
			// from here. Overrides that return true must fill all three.
			states = null;
			productionLookup = null;
			ambiguities = null;

			return false;
		}

		#endregion // TryGetLALRParseTableData

		#region GenerateSymbolIds

		/// <summary>
		/// Compiles the grammar so that its symbol ids are generated.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		[Browsable( false )]
		protected internal void GenerateSymbolIds()
		{
			// Conflicts found during compilation are discarded. Only the side effect of assigning
			// symbol ids is wanted.
			HashSet<Conflict> confictSet = null;
			_grammar.Compile( false, out confictSet );
		}

		#endregion // GenerateSymbolIds

		#endregion // Advanced Public Methods

		#region Protected/Internal Methods

		/// <summary>
		/// Called to determine whether the language supports parsing or not. If the language returns false then any attempt to parse code using the language will result in an exception being thrown.
		/// </summary>
		protected internal virtual bool SupportsParsing
		{
			get { return true; }
		}


		/// <summary>
		/// Called after each non-terminal node in the raw parse tree is reduced to give implementations a chance to determine explicitly whether a given node should be included in the final syntax tree.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// All nodes that contain terminal symbols in their production will be included in the final syntax tree.
		/// </para>
		/// <para class="body">
		/// If the implementation returns a true/false value, that value will be used to determine whether the node is to be included in the final syntax tree or not. If the implementation returns null, then the default algorithms will determine whether or not to include the node.
		/// </para>
		/// </remarks>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		protected internal virtual bool? IncludeInSyntaxTree( ParseContext context )
		{
			// this guarantees its the root node
			var symbol = context.NonTerminalSymbol;
			// The start symbol is always kept so the syntax tree has a root. Returning null leaves
			// every other node to the pruning defaults.
			if ( null != symbol && symbol.IsStartSymbol )
				return true;

			// default
			return null;
		}


		/// <summary>
		/// Returns the corresponding name of the symbol as it should appear in a syntax error message.
		/// </summary>
		protected internal virtual string GetErrorAlias( Symbol symbol )
		{
			TerminalSymbol terminal = symbol as TerminalSymbol;
			// The terminal cast is tried first, and the non-terminal cast runs only when the
			// symbol is not a terminal.
			NonTerminalSymbol nonTerminal = terminal == null ? symbol as NonTerminalSymbol : null;

			if ( null != nonTerminal )
			{
				return nonTerminal.Name;
			}
			else if ( null != terminal )
			{
				// end of stream token
				if ( terminal.IsEndOfStream )
					return Utilities.GetString( "SyntaxError_EndOfStream" );

				// if its not a regex the value itself can be shown
				if ( terminal.Comparison != TerminalSymbolComparison.RegularExpression )
					return terminal.Value;
				
				// either return the language element value or the terminal symbol's name

				return default(LanguageElement) != terminal.LanguageElement
					? terminal.LanguageElement.ToString()
					: terminal.Name;
			}

			// Reached for a null symbol or one that is neither terminal nor non-terminal.
			return null;
		}

		#endregion // Protected/Internal Methods

		#region Base Overrides

		/// <summary>
		/// Returns the name of the language.
		/// </summary>
		public override string ToString()
		{
			// _grammar is never null after construction, but a grammar without a name falls back
			// to the type name.
			string name = _grammar != null ? _grammar.Name : null;

			return string.IsNullOrEmpty( name )
				? base.ToString()
				: name;
		}
 
		#endregion // Base Overrides

		#endregion // Methods
	}

	/// <summary>
	/// Event args provided when the grammar notifies a listener that the grammar is about to be initialized and when it has been initialized.
	/// </summary>
	public class EbnfParsingEventArgs : EventArgs
	{
		private string ebnf;

		internal EbnfParsingEventArgs( string ebnf )
		{
			this.ebnf = ebnf;
		}

		/// <summary>
		/// Returns/Sets the actual EBNF source when initializing the grammar.
		/// </summary>
		public string Ebnf
		{
			get { return this.ebnf; }
			// The setter lets a listener replace the EBNF source before the grammar is
			// initialized.
			set { this.ebnf = value; }
		}
	}
	
	/// <summary>
	/// Event args provided once the grammar has completed initialization.
	/// </summary>
	public class EbnfParseCompleteEventArgs : EventArgs
	{
		private Grammar grammar;

		internal EbnfParseCompleteEventArgs( Grammar grammar )
		{
			this.grammar = grammar;
		}

		/// <summary>
		/// Returns the grammar that has just been initialized.
		/// </summary>
		public Grammar Grammar
		{
			get { return this.grammar; }
		}
	}


}
