using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.IO;

using Synetors.SyntaxParsing;
using Synetors.SyntaxParsing.Parser.LALRParser;
using Synetors.SyntaxParsing.CodeGeneration;
using Synetors.SyntaxParsing.Internal;
using Synetors.SyntaxParsing.Ebnf;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// Class which represents a language's grammar and provides methods to directly create
	/// Abstract Syntax Trees (ASTs).
	/// </summary>
	public class Grammar
	{
		#region Constants

		/// <summary>
		/// The regular expression that represents the default <see cref="WhitespaceSymbol"/>.
		/// </summary>
		public const string DefaultWhitespacePattern = @"[ \t]+";
		internal const string DefaultWordPattern = @"[\w]+";

		/// <summary>
		/// The regular expression that represents the default <see cref="NewLineSymbol"/>.
		/// </summary>
		public const string NewLinePattern = @"\n|\r\n|\r";

		/// <summary>
		/// The constant string '$'
		/// </summary>
		public const string EndOfStreamSymbolName = @"$";

		/// <summary>
		/// The default new line sequence.
		/// </summary>
		public const NewLineSequence DefaultNewLineSequence = NewLineSequence.EnvironmentNewLine;

		#endregion //Constants

		#region Members

		private System.ComponentModel.EventHandlerList events;
		private NonTerminalSymbol startSymbol;
		private NonTerminalSymbolsCollection nonTerminalSymbols;
		private TerminalSymbol whitespaceSymbol;
		private TerminalSymbol newLineSymbol;
		private TerminalSymbol endOfStreamSymbol,
								epsilonSymbol;
		private TerminalSymbolsCollection terminalSymbols;

		private bool isInParse;

		private NewLineSequence newLineSequence;

		private string whitespacePattern = DefaultWhitespacePattern;
		private string name;
		private Dictionary<string, string> lexerStateStartSymbolTable;

		private LexerStatesCollection lexerStates;

		/// <summary>
		/// Starts at int.MinValue so that bumps take a long time to wrap. Callers compare versions
		/// to detect any property change.
		/// </summary>
		private int version = int.MinValue;

		private Dictionary<ushort, Symbol> symbolIdTable;
		private Dictionary<ushort, LexerState> lexerStateIdTable;

		private Regex regexWord;
		private LALRParseTable parseTable;
		private bool isCompiling;

		private NonTerminalSymbol augmentedStartSymbol;

		#endregion //Members

		#region Constructor

		/// <summary>
		/// Constructor. 
		/// </summary>
		public Grammar()
		{
			this.nonTerminalSymbols = new NonTerminalSymbolsCollection( this );

			// these always have to be there, so just create them initially
			this.epsilonSymbol = TerminalSymbol.CreateEpsilonSymbol( this );
		}

		#endregion //Constructor	
        
		#region Properties

		#region Public

		#region StartSymbol

		/// <summary>
		/// The start symbol of the grammar. This member is optional and defaults to null.
		/// When this member is null, the parser will start with the first <see cref="NonTerminalSymbol"/> in the grammar.
		/// </summary>
		public NonTerminalSymbol StartSymbol
		{
			get { return this.startSymbol; }
			set
			{
				this.startSymbol = value;

				this.BumpVersion();
			}
		}

		/// <summary>
		/// The augmented start symbol, once set, overrides the public StartSymbol for table
		/// building and id checks.
		/// </summary>
		internal NonTerminalSymbol StartSymbolResolved
		{
			get { return this.augmentedStartSymbol ?? this.StartSymbol; }
			set { this.augmentedStartSymbol = value; }
		}

		#endregion //StartSymbol

		#region TerminalSymbols

		/// <summary>
		/// Gets a reference to the collection of <see cref="TerminalSymbol"/>s that make up the terminals in the grammar.
		/// </summary>
		public TerminalSymbolsCollection TerminalSymbols
		{
			get
			{
				if ( this.terminalSymbols == null )
					this.terminalSymbols = new TerminalSymbolsCollection( this );

				return this.terminalSymbols;
			}
		}

		#endregion //TerminalSymbols

		#region NonTerminalSymbols


		/// <summary>
		/// Gets a reference to the collection of <see cref="NonTerminalSymbol"/>s that make up the non-terminals in the grammar.
		/// </summary>
		public NonTerminalSymbolsCollection NonTerminalSymbols
		{
			get
			{
				// we always have to have this as a placeholder for new GrammarRules
				return this.nonTerminalSymbols;
			}
		}

		#endregion //NonTerminalSymbols

		#region WhitespacePattern

		/// <summary>
		/// A string which contains a regular expression that represents whitespace. Modification of this 
		/// pattern will automatically result in the change being reflected in the <see cref="WhitespaceSymbol"/>.
		/// </summary>
		public string WhitespacePattern 
		{
			get 
			{ 
				if ( this.whitespacePattern != null )
					return this.whitespacePattern;
				else
					return string.Empty;
			}

			set 
			{ 
				// Changing the pattern drops the cached whitespace symbol, so the next
				// WhitespaceSymbol read rebuilds it from the new pattern. A null or empty pattern
				// skips regex validation.
				if ( value != this.whitespacePattern )
				{
                    if ( !string.IsNullOrEmpty(value) )
                        Utilities.VerifyRegex(value, Utilities.GetString("TerminalSymbol_BadRegex", value));

					this.whitespacePattern = value;
					this.whitespaceSymbol = null;

					this.BumpVersion();
				}
			} 
		}

		internal bool ShouldSerializeWhitespacePattern
		{
			// Whitespace is serialized only when it differs from the default. A null pattern
			// therefore counts as changed.
			get { return false == string.Equals(this.whitespacePattern, Grammar.DefaultWhitespacePattern); }
		}

		/// <summary>
		/// Resets the property to its default so that it will no longer be serialized.
		/// </summary>
		public void ResetWhitespacePattern()
		{
			// Unlike the setter, this neither drops the cached whitespace symbol nor bumps the
			// version.
			this.whitespacePattern = DefaultWhitespacePattern;
		}
        #endregion //WhitespacePattern

        #region WhitespaceSymbol

        /// <summary>
        /// Returns a <see cref="TerminalSymbol" /> that represents the symbol for whitespace in the language.
        /// </summary>
        public TerminalSymbol WhitespaceSymbol
        {
            get
            {
				if ( this.whitespaceSymbol == null )
					this.whitespaceSymbol = TerminalSymbol.CreateWhitespaceSymbol( this );

				return this.whitespaceSymbol; 
            }
        }

		/// <summary>
		/// The symbol name of the built-in whitespace symbol. The value specified for a whitespace symbol 
		/// name must not conflict with the name of any other <see cref="TerminalSymbol"/>.
		/// </summary>
		public string WhitespaceSymbolName
		{ 
			get 
			{
				TerminalSymbol symbol = this.WhitespaceSymbol;

				if ( false == symbol.IsExplicitlyNamed )
					return string.Empty;

				return symbol.Name; 
			} 
			set 
			{ 
				TerminalSymbol symbol = this.WhitespaceSymbol;
				symbol.SetName( value, true );
			} 
		}
        #endregion //WhitespaceSymbol	
    
		#region NewLineSequence

		/// <summary>
		/// Gets/sets the <see cref="NewLineSequence"/> specifies how new lines should be delimited.
		/// </summary>
		public NewLineSequence NewLineSequence
		{
			get { return this.newLineSequence; }
			set 
			{ 
				this.newLineSequence = value;

				this.BumpVersion();
			}
		}

		internal bool ShouldSerializeNewLine
		{
			get { return this.newLineSequence != NewLineSequence.EnvironmentNewLine; }
		}

		internal string NewLine
		{
			get 
			{
				return Utilities.NewLineSequenceToString( this.NewLineSequence );
			}
		}

		internal Regex RegexNewline
		{
			get
			{
				return this.NewLineSymbol.Expression;
			}
		}

		#endregion //NewLineSequence

		#region Name
		/// <summary>
		/// Gets/sets the name of the language. The name might be useful to identify the language returned from a <see cref="LanguageProvider"/>.
		/// </summary>
		public string Name
		{
			get
			{
				if (false == string.IsNullOrEmpty(this.name))
					return this.name;

				return string.Empty;
			}
			set
			{
				this.name = value;
			}
		} 
		#endregion //Name

		#endregion //Public

		#region Internal

		#region Version
		internal int Version
		{
			get { return this.version; }
		} 
		#endregion //Version

		#region LexerStateStartSymbolTable
		internal Dictionary<string, string> LexerStateStartSymbolTable
		{
			get
			{
				if ( this.lexerStateStartSymbolTable == null )
					this.lexerStateStartSymbolTable = new Dictionary<string, string>();

				return this.lexerStateStartSymbolTable;
			}
		} 
		#endregion //LexerStateStartSymbolTable	
    
		#region EndOfStreamSymbol
		/// <summary>
		/// Returns a <see cref="TerminalSymbol"/> that represents the special symbol which represents the end of the stream being parsed.
		/// </summary>
		public TerminalSymbol EndOfStreamSymbol
		{
			get 
			{
				// we always have to have this as a placeholder for new GrammarRules
				if ( this.endOfStreamSymbol == null )
					this.endOfStreamSymbol = TerminalSymbol.CreateEndOfStreamSymbol( this );
				
				return this.endOfStreamSymbol; 
			}
		} 
		#endregion //EndOfStreamSymbol	

		#region EpsilonSymbol
		internal TerminalSymbol EpsilonSymbol
		{
			get { return this.epsilonSymbol; }
		} 
		#endregion //EpsilonSymbol	
    
		#region NewLineSymbol
		/// <summary>
		/// Returns a <see cref="TerminalSymbol" /> that represents a new line in the language defintion.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> The syntax editor and source code editor make use of this symbol for various reasons, such as automatic indentation. For this reason it is highly recommended that you provide a <see cref="NewLineSymbol"/> in the language definition.</para>
		/// </remarks>
		public TerminalSymbol NewLineSymbol
		{
			get 
			{
				if ( this.newLineSymbol == null )
					this.newLineSymbol = TerminalSymbol.CreateNewLineSymbol( this );
				
				return this.newLineSymbol;
			}
		}

		/// <summary>
		/// The symbol name of the built-in new line symbol. The value specified for a new line symbol 
		/// name must not conflict with the name of any other <see cref="TerminalSymbol"/>.
		/// </summary>
		public string NewLineSymbolName
		{ 
			get 
			{ 
				TerminalSymbol symbol = this.NewLineSymbol;

				if ( false == symbol.IsExplicitlyNamed )
					return string.Empty;

				return symbol.Name;
			} 
			set 
			{
				TerminalSymbol symbol = this.NewLineSymbol;
				symbol.SetName( value, true );
			} 
		}


		#endregion //NewLineSymbol	
    
		#region LexerStates
		/// <summary>
		/// The collection of <see cref="LexerState"/> elements associated with the <see cref="Grammar"/>.
		/// </summary>
		public LexerStatesCollection LexerStates
		{
			get 
			{ 
				if ( this.lexerStates == null )
					this.lexerStates = new LexerStatesCollection( this );

				return this.lexerStates; 
			}
		}

		internal Dictionary<string, LexerState> LexerStateTable
		{
			get { return this.LexerStates.Table; }
		}

		/// <summary>
		/// Returns whether the <see cref="Grammar"/> has any <see cref="LexerState"/> elements.
		/// </summary>
		public bool HasLexerStates
		{
			get { return this.lexerStates != null && this.lexerStates.Count > 0; }
		} 
		#endregion //LexerStates	

		#region IsCompiled
		
		internal bool IsCompiled
		{
			get { return this.parseTable != null; }
		} 
		#endregion //IsCompiled	

		#region LALRParseTable
		
		internal LALRParseTable LALRParseTable
		{
			get 
			{
				if ( this.parseTable == null )
				{
					// this causes the parse table to be created/retrieved if it hasn't already
					this.Compile();
				}
				
				return this.parseTable; 
			}
		}


		/// <summary>
		/// Refuses, and keeps any existing table, when either the states or the production lookup
		/// is null or empty.
		/// </summary>
		internal bool CreateParseTable( ParseState[] states, int[] productionLookup, AmbiguousParseAction[] ambiguities )
		{
			if ( null == states
				|| states.Length == 0 )
				return false;

			if ( null == productionLookup
				|| productionLookup.Length == 0 )
				return false;

			this.parseTable = new LALRParseTable( states, productionLookup, ambiguities );

			return true;
		}
		#endregion //LALRParseTable

		#region SymbolIdTable
		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		internal Dictionary<ushort, Symbol> SymbolIdTable
		{
			get
			{
				if ( this.symbolIdTable == null )
				{
					TerminalSymbolsCollection terminals = this.TerminalSymbols;
					NonTerminalSymbolsCollection nonTerminals = this.NonTerminalSymbols;

					// add 3 for built-in symbols (whitespace, eof, newline)
					int numSymbols = terminals.Count + nonTerminals.Count + 3;

					this.symbolIdTable = new Dictionary<ushort, Symbol>( numSymbols );
				}

				return this.symbolIdTable;
			}
		} 
		#endregion //SymbolIdTable

		#region LexerStateIdTable
		internal Dictionary<ushort, LexerState> LexerStateIdTable
		{
			get
			{
				if ( this.lexerStateIdTable == null )
					this.lexerStateIdTable = new Dictionary<ushort, LexerState>( this.lexerStates != null ? this.lexerStates.Count : 0 );

				return this.lexerStateIdTable;
			}
		} 
		#endregion //LexerStateIdTable	
    
		#region AllSymbols
		/// <summary>
		/// Whitespace and new line are not yielded here; only end of stream is added to the
		/// collection members.
		/// </summary>
		internal IEnumerable<Symbol> AllSymbols
		{
			get
			{
				TerminalSymbolsCollection terminals = this.TerminalSymbols;
				NonTerminalSymbolsCollection nonTerminals = this.NonTerminalSymbols;

                foreach ( TerminalSymbol ts in terminals)
					yield return ts;

				yield return this.EndOfStreamSymbol;

				foreach ( NonTerminalSymbol nts in nonTerminals )
					yield return nts;
			}
		} 
		#endregion //AllSymbols

		#region RegexWord
		
		internal Regex RegexWord
		{
			get 
			{
				if ( this.regexWord == null )
					this.regexWord = Utilities.CreateRegexCompiled( DefaultWordPattern );

				return this.regexWord; 
			}
		} 
		#endregion //RegexWord

		#endregion //Internal

		#region Private

		#region EventList
		private EventHandlerList EventList
		{
			get
			{
				if ( this.events == null )
					this.events = new System.ComponentModel.EventHandlerList();

				return this.events;
			}
		} 
		#endregion //EventList

		#endregion //Private

		#endregion //Properties

		#region Methods

		#region Public

		#region Compile
		
		/// <summary>
		/// Always reports true. Any conflicts are written into a local builder that is then
		/// dropped, so a table is kept even when conflicts were found.
		/// </summary>
		internal bool Compile()
		{
			HashSet<Conflict> conflicts = null;
			// Compiling with conflicts allowed still assigns the table, so later edits through
			// OnRulesCollectionChanged throw.
			this.parseTable = this.Compile( true, out conflicts );

			if ( conflicts != null )
			{
				StringBuilder sb = new StringBuilder();

				sb.AppendLine( string.Format( "{0} shift/reduce conflicts were encountered:", conflicts.Count ) );
				sb.AppendLine();

				LALRParserGenerator.WriteConflicts( conflicts, sb );
			}

			return true;
		}

		internal LALRParseTable Compile( bool createParseTable )
		{
			HashSet<Conflict> conflicts;
			return this.Compile( createParseTable, out conflicts );
		}
		/// <summary>
		/// Returns the cached table if one exists. While a compile is running, a nested call
		/// returns null instead of recursing, and the finally block clears that flag even when
		/// generation throws.
		/// </summary>
		internal LALRParseTable Compile( bool createParseTable, out HashSet<Conflict> conflicts )
		{
			conflicts = null;
			if ( this.parseTable != null )
				return this.parseTable;

			if ( this.isCompiling )
				return null;

			try
			{
				this.isCompiling = true;

				// generate the ids for all symbols
				this.GenerateIdentifiers();

				// build up our parse table if necessary
				if ( createParseTable )
				{
					LanguageGenerationParams param = new LanguageGenerationParams( this, "Custom", null, true );
					this.parseTable = CreateLALRParseTable( param );
				}

				return this.parseTable;
			}
			finally
			{
				this.isCompiling = false;
			}
		}

		/// <summary>
		/// Runs at most once per compile: the id table being non-empty is taken to mean ids were
		/// already assigned. Reset clears that table, so ids are regenerated after a Reset.
		/// </summary>
		internal void GenerateIdentifiers()
		{
			// if we've already compiled then there's no reason to generate ids again
			if ( this.symbolIdTable != null && this.symbolIdTable.Count > 0 )
				return;
			
			TerminalSymbolsCollection terminals = this.TerminalSymbols;
			NonTerminalSymbolsCollection nonTerminals = this.NonTerminalSymbols;

			// create ids for our terminals symbols (and the built-in terminals on the grammar). 
			ushort id = this.terminalSymbols.Compile();

			id++;

			// create id's for our non-terminals
			this.nonTerminalSymbols.Compile( id );

			Dictionary<ushort, Symbol> bySymbolId = this.SymbolIdTable;
			bySymbolId.Clear();

			// add our predefined symbols
			bySymbolId.Add( 1, this.WhitespaceSymbol );
			bySymbolId.Add( 2, this.NewLineSymbol );
			bySymbolId.Add( 3, this.EndOfStreamSymbol );

			// add our terminal symbols
			foreach ( TerminalSymbol ts in terminals )
				bySymbolId.Add( ts.IdAsShort, ts );

			// add our non-terminals
			foreach ( NonTerminalSymbol nts in nonTerminals )
				bySymbolId.Add( nts.IdAsShort, nts );

			// generate the lexer state ids
			if ( null != this.lexerStates )
			{
				// Lexer state ids are numbered separately from symbol ids and start again at 1.
				id = 1;
				this.lexerStates.Compile( id );

				Dictionary<ushort, LexerState> lexerStateByColumnId = this.LexerStateIdTable;
				lexerStateByColumnId.Clear();

				foreach ( LexerState ls in this.lexerStates )
					lexerStateByColumnId.Add( ls.IdAsShort, ls );
			}
		}

		internal static LALRParseTable CreateLALRParseTable( LanguageGenerationParams parameters )
		{
			HashSet<Conflict> conflicts = null;
			return CreateLALRParseTable( parameters, Guid.Empty, null, out conflicts );
		}
		/// <summary>
		/// The progress callback gets a rising percentage: 2 after productions, 5 after first sets,
		/// 5 to 95 while states are built, then 96, 98 and 99. Whenever the handler sets cancel,
		/// null is returned and nothing is stored.
		/// </summary>
		internal static LALRParseTable CreateLALRParseTable( LanguageGenerationParams parameters, Guid guid, LALRParserGenerator.percentCompleteHandler pc, out HashSet<Conflict> conflicts )
		{
			conflicts = null;

			Grammar grammar = parameters.Grammar;

			grammar.GenerateIdentifiers();

			int percentComplete = 0;

			LanguageBase language = new Language( grammar );

			ProductionTable productionTable = new ProductionTable( grammar );

			// check for user canceled
			bool cancel = false;

			percentComplete = 2;
			if ( null != pc )
				pc( percentComplete, out cancel );

			if ( cancel )
				return null;

			FirstTerminalsTable firstTerminalsTable = new FirstTerminalsTable( grammar, productionTable );
			

			percentComplete = 5;
			if ( null != pc )
				pc( percentComplete, out cancel );

			if ( cancel )
				return null;

			// The 5 and 95 arguments give the percentage band the state builder reports within.
			IList<LALRParserGenerator.State> states = LALRParserGenerator.CreateStates( productionTable, pc, 5, 95, false );
			
			percentComplete = 96;
			if ( null != pc )
				pc( percentComplete, out cancel );

			if ( cancel )
				return null;

			LALRParseTable parseTable = LALRParserGenerator.LALRParseTableGenerator.CreateLALRParseTable( productionTable, firstTerminalsTable, states, pc, out conflicts, parameters.AllowConflicts );


			percentComplete = 98;
			if ( null != pc )
				pc( percentComplete, out cancel );

			if ( cancel )
				return null;

			if ( null != pc )
				pc( 99, out cancel );

			if ( cancel )
				return null;

			return parseTable;

		}


		/// <summary>
		/// Only ids are generated here, not a parse table, so tokenizing does not need a full
		/// compile. Empty input with no earlier tokens still yields one empty line, so callers
		/// always get at least one line.
		/// </summary>
		internal List<ILineInfo> CreateLines( LanguageBase language, LexerInfo info )
		{
			this.Compile( false );

			if ( string.IsNullOrEmpty( info.Input )
				&& ( info.BeforeTokens == null || info.BeforeTokens.Count == 0 ) )
			{
				LineInfoInternal line = LineInfoInternal.CreateEmptyLine( language );

				List<ILineInfo> coll = new List<ILineInfo>( 1 );
				coll.Add( line );

				info.Update( coll, 0, null );

				return coll;
			}

			Lexer lexer = language.Lexer;

			if ( null != lexer )
				lexer.Tokenize( info );

			return info.CreatedLines;
		}

		/// <summary>
		/// Retokenizes the edited text of a single token. The old line is reused only if the new
		/// text lexes as exactly one error-free token that covers the whole string and keeps the
		/// same terminal symbol and lexer state. Any other result returns false, and the caller
		/// must relex the line.
		/// </summary>
		internal bool TryReuseToken( LanguageBase language, LexerToken oldToken, int tokenIndex, string newText, LineInfo oldLine, out ILineInfo newLine )
		{
			newLine = null;
			if ( string.IsNullOrEmpty( newText ) )
				return false;

			Lexer lexer = language.Lexer;

			if ( null == lexer )
				return false;

			TerminalSymbol symbol;

			LexerState lexerState;

			if (!Token.CanModify(oldToken, this, out symbol, out lexerState))
				return false;

			if (lexerState != null)
			{
				// if the token is already an entry/exit, then we can't modify it - the token would simply
				// end up being removed
				if (symbol == lexerState.EnterSymbol || symbol == lexerState.ExitSymbol)
					return false;
			}


			string whitespace = this.WhitespacePattern;
			TerminalSymbol whitespaceSymbol = this.WhitespaceSymbol;
			TerminalSymbol newLineSymbol = this.NewLineSymbol;

			LexerToken newToken;

			LexerToken? error;
			error = null;

			int index = 0;
			newToken = lexer.GetNextToken(newText, ref index, ref lexerState, whitespace, whitespaceSymbol, newLineSymbol, out error);

			// if the new token wasn't parsed, or it parsed as an error, or it didn't use the entire string then 
			// we are out of luck.
			if ( error.HasValue || newToken.Length != newText.Length )
				return false;

			if ( newToken.TerminalSymbolId == oldToken.TerminalSymbolId && newToken.LexerStateId == oldToken.LexerStateId )
			{
				// we can create a new line using the precise same term symbols as the original.
				List<LexerToken> lines = new List<LexerToken>( oldLine.TokenCount );

				// Copies every token of the old line, putting the new token at tokenIndex, so the
				// token count and order stay the same.
				for ( int i = 0, count = oldLine.TokenCount; i < count; i++ )
				{
					Token token = oldLine.GetTokenAtIndex( i );
					LexerToken lexerToken = token.LexerToken;

					if ( i == tokenIndex )
						lines.Add( newToken );
					else
						lines.Add( lexerToken );
				}

				newLine = LineInfoInternal.Create( lines );
				return true;
			}

			return false;
		}
		#endregion //Compile

		#region IsInParse
		
		internal bool IsInParse 
		{
			get { return this.isInParse; } 
		} 
		#endregion //IsInParse	

		#region ToString

		/// <summary>
		/// Returns the string representation of the object
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if (string.IsNullOrEmpty(this.name))
				return this.GetType().Name;

			return this.name;
		}
		#endregion //ToString	

		

		#endregion //Public

		#region Internal

		#region VerifyRegex
		
		internal static Regex VerifyRegex( string value )
		{
			string error = Utilities.GetString( "TerminalSymbol_BadRegex", value );
			return Utilities.VerifyRegex( value, error );
		} 
		#endregion //VerifyRegex

		#region GetLineNumber

		internal int GetLineNumber( string input, out int column )
		{
			return Utilities.GetLineNumber( input, this.NewLine, out column );
		}

		internal static int GetLineNumber( string input, string newLine, out int column )
		{
			return Utilities.GetLineNumber( input, newLine, out column );
		}
		#endregion //GetLineNumber

		#endregion //Internal

		#region Private

		#region BumpVersion

		private void BumpVersion()
		{
			this.version++;
		}
		#endregion //BumpVersion
		
		#region Reset()
		
		/// <summary>
		/// Sets the whitespace pattern to null rather than the default, so WhitespacePattern reads
		/// as empty until it is set again. The cached symbols are dropped so they are rebuilt
		/// against the new settings.
		/// </summary>
		internal void Reset()
		{
			this.parseTable = null;

			if ( this.nonTerminalSymbols != null )
				this.nonTerminalSymbols.Clear();

			if ( this.terminalSymbols != null )
				this.terminalSymbols.Clear();

			if ( this.lexerStates != null )
				this.lexerStates.Clear();

			if ( this.lexerStateStartSymbolTable != null )
				this.lexerStateStartSymbolTable.Clear();

			if ( this.symbolIdTable != null )
				this.symbolIdTable.Clear();

			if ( this.lexerStateIdTable != null )
				this.lexerStateIdTable.Clear();

			this.newLineSequence = NewLineSequence.EnvironmentNewLine;
			this.startSymbol = null;
			this.whitespacePattern = null;
			this.whitespaceSymbol = null;
			this.newLineSymbol = null;
			this.name = null;
		} 
		#endregion //Reset
    
		#endregion //Private

		#endregion //Methods

		#region Import

		#region Methods

		#region Public

		#region InitializeFrom

		/// <summary>
		/// Modifies the Grammar using the specified grammar as a model.
		/// </summary>
		/// <param name="source">The Grammar to be cloned</param>
		public void InitializeFrom( Grammar source )
		{
			if ( null == source )
				return;

			// The grammar is cleared first, so anything not copied from the source is lost.
			this.Reset();

			this.whitespacePattern = source.whitespacePattern;

			if ( null != source.whitespaceSymbol
				&& source.WhitespaceSymbol.IsExplicitlyNamed )
			{
				// Names are copied only when the source set them explicitly. Otherwise the
				// built-in defaults stay.
				this.WhitespaceSymbol.SetName( source.WhitespaceSymbol.Name );
			}

			if ( null != source.newLineSymbol
				&& source.NewLineSymbol.IsExplicitlyNamed )
			{
				this.NewLineSymbol.SetName( source.NewLineSymbol.Name );
			}

			TerminalSymbolsCollection.InitializeFrom( source.terminalSymbols, this );
			NonTerminalSymbolsCollection.InitializeFrom( source.nonTerminalSymbols, this );

			if ( null != source.lexerStates
				&& source.lexerStates.Count > 0 )
			{
				LexerState.Copy( source.lexerStates.Table, this );
			}

			if ( null != source.lexerStateStartSymbolTable
				&& source.lexerStateStartSymbolTable.Count > 0 )
			{
				LexerState.Copy( source.lexerStateStartSymbolTable, this );
			}

			this.newLineSequence = source.newLineSequence;
			// The start symbol is looked up by name in the newly copied non-terminals, so it
			// refers to this grammar's instance and not the source's.
			this.startSymbol = ( null != source.startSymbol ) ? this.nonTerminalSymbols[ source.StartSymbol.Name ] : null;
			this.name = source.name;

			this.BumpVersion();
		}
		
		#endregion //InitializeFrom

		#region FromEbnf

		/// <summary>
		/// Modifies the Grammar using the info retrieved from a file containing a definition expressed in EBNF form.
		/// </summary>
		/// <param name="filename">The name of the file containing a definition expressed in EBNF form.</param>
		/// <param name="encoding">The <see cref="Encoding"/> of the file containing a definition expressed in EBNF form. If null, Encoding.Default will be used.</param>
		/// <returns>A <see cref="EbnfParseResult"/> indicating the success or failure of the import operation.</returns>
		/// <seealso cref="FromEbnf(string)"/>
		public EbnfParseResult FromEbnf(string filename, Encoding encoding)
		{
			EbnfParser importer = new EbnfParser();
			return this.FromEbnf(filename, importer, encoding);
		}

		/// <summary>
		/// Modifies the Grammar using the info retrieved from a file containing a definition expressed in EBNF form.
		/// </summary>
		/// <param name="filename">The name of the file containing a definition expressed in EBNF form.</param>
		/// <param name="ebnfParser">The <see cref="EbnfParser"/> that is to manage the parsing and semantic processing of the data in the file.</param>
		/// <param name="encoding">The <see cref="Encoding"/> of the file containing a definition expressed in EBNF form. If null, Encoding.Default will be used.</param>
		/// <returns>A <see cref="EbnfParseResult"/> indicating the success or failure of the import operation.</returns>
		/// <seealso cref="FromEbnf(string)"/>
		public EbnfParseResult FromEbnf(string filename, EbnfParser ebnfParser, Encoding encoding)
		{
			if (ebnfParser == null)
				throw new ArgumentNullException();

			string input = Grammar.TextFromFile(filename, encoding);
			return this.ImportHelper(ebnfParser, input);
		} 
		#endregion //FromEbnf
    
		#region FromEbnf

		/// <summary>
		/// Modifies the Grammar using the info contained in a string containing a definition expressed in EBNF form.
		/// </summary>
		/// <param name="ebnf">A string containing a definition expressed in EBNF form.</param>
		/// <returns>A <see cref="EbnfParseResult"/> indicating the success or failure of the import operation.</returns>
		/// <exception cref="ArgumentNullException"/>
		/// <seealso cref="FromEbnf(string,EbnfParser,Encoding)"/>
		public EbnfParseResult FromEbnf(string ebnf)
		{
			EbnfParser importer = new EbnfParser();
			return this.FromEbnf(ebnf, importer);
		}

		/// <summary>
		/// Modifies the Grammar using the info contained in a string containing a definition expressed in EBNF form.
		/// </summary>
		/// <param name="ebnf">A string containing a definition expressed in EBNF form.</param>
		/// <param name="ebnfParser">The <see cref="EbnfParser"/> that is to manage the parsing and semantic processing of the data in the file.</param>
		/// <returns>A <see cref="EbnfParseResult"/> indicating the success or failure of the import operation.</returns>
		/// <exception cref="ArgumentNullException"/>
		/// <seealso cref="FromEbnf(string,EbnfParser,Encoding)"/>
		/// <seealso cref="FromEbnf(string)"/>
		public EbnfParseResult FromEbnf(string ebnf, EbnfParser ebnfParser)
		{
			if (ebnfParser == null)
				throw new ArgumentNullException();

			return this.ImportHelper(ebnfParser, ebnf);
		} 
		#endregion //FromEbnf

		#endregion //Public

		#region Private

		#region ImportHelper

		/// <summary>
		/// Empty input returns a failed result without raising events or touching the grammar.
		/// </summary>
		private EbnfParseResult ImportHelper(EbnfParser ebnfParser, string ebnf)
		{
			EbnfParseResult parseResult = null;

			if (string.IsNullOrEmpty(ebnf))
			{
				parseResult = new EbnfParseResult(new List<EbnfParseError> { new EbnfParseError(ebnfParser, 0, EbnfParseErrorReason.EmptyGrammarDefinition, string.Empty) });
				return parseResult;
			}

			EbnfParsingEventArgs args = null;
			// A parsing handler may swap the EBNF text; the result is used only when a listener
			// ran.
			if ( this.RaiseEbnfParsing( ref ebnf, out args ) )
				ebnf = args.Ebnf;

			parseResult = ebnfParser.Parse( ebnf );

			if ( parseResult.Success )
				this.RaiseEbnfParseComplete( ebnfParser.Grammar );

			// The grammar is overwritten from the parser's grammar even when the parse failed, so
			// a failed import can leave a partial grammar.
			this.InitializeFrom( ebnfParser.Grammar );

			return parseResult;
		}
		#endregion //ImportHelper

		#region TextFromFile
		/// <summary>
		/// A missing file throws FileNotFoundException directly. Other read failures are wrapped
		/// with the file name. A null encoding falls back to Encoding.Default.
		/// </summary>
		private static string TextFromFile(string filename, Encoding encoding)
		{
			// check for file existence
			if ( false == File.Exists( filename ) )
				throw new FileNotFoundException();

			try
			{
				// return the Ebnf file as a string
				return File.ReadAllText( filename, encoding ?? Encoding.Default );
			}
			catch ( Exception exception )
			{
				throw new Exception( Utilities.GetString( "Grammar_Import_InvalidFile", filename ), exception );
			}
		} 
		#endregion //TextFromFile
    
		#endregion //Private

		#endregion //Methods

		#endregion //Import

		#region Events

		#region EbnfParsing

		private static readonly object EventKey_EbnfParsing = new object();

		/// <summary>
		/// Occurs when Grammar is created or modified from an Ebnf definition, and the definition is about to be parsed.
		/// </summary>
		/// <remarks>
		/// <para>Leaving the event unhandled will not impact the parse operation. This event is only useful when you wish to modify the Ebnf definition before it is parsed.</para>
		/// </remarks>
		/// <seealso cref="EbnfParseComplete"/>
		/// <seealso cref="EbnfParsingEventArgs"/>
		public event EbnfParsingHandler EbnfParsing
		{
			add { this.EventList.AddHandler( Grammar.EventKey_EbnfParsing, value ); }
			remove { this.EventList.RemoveHandler( Grammar.EventKey_EbnfParsing, value ); }
		}

		/// <summary>
		/// Provides a way to raise the <see cref="EbnfParsing"/> event from from a derived class.
		/// </summary>
		/// <param name="e">A EbnfParsingEventArgs containing extra information about the event</param>
		protected internal virtual void OnEbnfParsing( EbnfParsingEventArgs e )
		{
			EbnfParsingHandler eventHandler = this.EventList[ Grammar.EventKey_EbnfParsing ] as EbnfParsingHandler;
			if ( null != eventHandler )
				eventHandler( this, e );
		}

		/// <summary>
		/// The event args are built only when a handler is registered, so a caller can tell from
		/// the return value whether args holds a possibly edited definition.
		/// </summary>
		internal bool RaiseEbnfParsing( ref string grammarDefinition, out EbnfParsingEventArgs args )
		{
			//Always set output parameters even if we return false
			args = null;

			//If we don't have the event no need to call it.
			if ( this.HasListeners( EventKey_EbnfParsing ) )
			{
				args = new EbnfParsingEventArgs( grammarDefinition );
				this.OnEbnfParsing( args );

				return true;
			}

			return false;
		}
		#endregion //EbnfParsing

		#region EbnfParseComplete

		private static readonly object EventKey_EbnfParseComplete = new object();

		/// <summary>
		/// Occurs when Grammar is created or modified from an Ebnf definition, and the the 
		/// process completes.
		/// </summary>
		/// <remarks>
		/// <para>The remaining initialization of the Ebnf target cannot occur until this event has completed processing.</para>
		/// </remarks>
		/// <seealso cref="EbnfParsing"/>
		/// <seealso cref="EbnfParseResult"/>
		public event EbnfParseCompleteHandler EbnfParseComplete
		{
			add	{ this.EventList.AddHandler( Grammar.EventKey_EbnfParseComplete, value ); }
			remove { this.EventList.RemoveHandler( Grammar.EventKey_EbnfParseComplete, value ); }
		}

		/// <summary>
		/// Provides a way to raise the <see cref="EbnfParseComplete"/> event from from a derived class.
		/// </summary>
		/// <param name="e">A EbnfParseCompleteEventArgs containing extra information about the event</param>
		protected internal virtual void OnEbnfParseComplete( EbnfParseCompleteEventArgs e )
		{
            
			EbnfParseCompleteHandler eventHandler = this.EventList[Grammar.EventKey_EbnfParseComplete] as EbnfParseCompleteHandler;
			if ( null != eventHandler )
				eventHandler( this, e );
		}

		internal bool RaiseEbnfParseComplete( Grammar grammar )
		{
			EbnfParseCompleteEventArgs args = null;
			return this.RaiseEbnfParseComplete( grammar, out args );
		}

		internal bool RaiseEbnfParseComplete( Grammar grammar, out EbnfParseCompleteEventArgs args )
		{
			//Always set output parameters even if we return false
			args = null;

			//If we don't have the event no need to call it.
			if ( this.HasListeners( EventKey_EbnfParseComplete ) )
			{
				args = new EbnfParseCompleteEventArgs( grammar );
				this.OnEbnfParseComplete( args );

				return true;
			}

			return false;
		}
		#endregion //EbnfParseComplete

		#region HasListeners
		internal bool HasListeners( object eventId )
		{
			// Checks listeners without creating the event list, so a grammar with no subscribers
			// never allocates one.
			return this.events != null && null != this.events[eventId];
		} 
		#endregion //HasListeners

		#endregion //Events
        
		#region Parsing

		#region Methods

		#region Internal

		#region OnRulesCollectionChanged

		/// <summary>
		/// Rules are frozen once a parse table exists. Editing them would leave the table out of
		/// step with the grammar.
		/// </summary>
		internal void OnRulesCollectionChanged()
		{
			if ( this.IsCompiled )
				throw new Exception( Utilities.GetString( "Grammar_Exception_CannotModify" ) );

			this.BumpVersion();
		}
		#endregion // OnRulesCollectionChanged

		#region SymbolFromId

		/// <summary>
		/// Maps an id back to its symbol: ids at or above the non-terminal collection's first id
		/// are non-terminals, any other non-zero id is a terminal, and zero falls through to the
		/// epsilon symbol.
		/// </summary>
		internal Symbol SymbolFromId( ushort symbolId )
		{
			if ( symbolId >= this.nonTerminalSymbols.FirstId )
				return this.nonTerminalSymbols[ symbolId ];

			if ( symbolId > 0 )
				return this.terminalSymbols[ symbolId ];

			return this.EpsilonSymbol;
		}
		#endregion //SymbolFromId

		#region IsRepetition

		/// <summary>
		/// Ids past the non-terminals' last id are treated as repetitions, except the augmented
		/// start symbol, which also sits past that range but is not one.
		/// </summary>
		internal bool IsRepetition( ushort id )
		{
			if ( id <= this.NonTerminalSymbols.ActualLastId )
				return false;

			if ( this.augmentedStartSymbol != null && id == this.augmentedStartSymbol.IdAsShort )
				return false;

			return true;
		}
		#endregion //IsRepetition

		#endregion //Internal

		#region Private

		#region InitializeFrom

		internal void InitializeFrom(EbnfParser importer, List<XmlValueToken> tokens, Dictionary<string, object> exclusions)
		{
			object eo;
			string text, qualifiedName;
			NonTerminalSymbol nonTerminalSymbol;

			foreach (XmlValueToken item in tokens)
			{
				eo = null;
				text = item.UnescapedText;
				// Element names are compared in lower case with the "grammar." prefix removed, so
				// a nested Grammar.Name and a bare Name match the same case.
				qualifiedName = item.FullyQualifiedElementName.ToLower();

				qualifiedName = qualifiedName.Replace("grammar.", string.Empty);

				if (null == exclusions || false == exclusions.ContainsKey(qualifiedName))
				{
					switch (qualifiedName)
					{
						case "name":
							this.name = text;
							break;

						case "startsymbol":

							nonTerminalSymbol = null;
							// An undeclared start symbol is logged and skipped. On success the
							// token text is rewritten with the resolved name.
							if (this.NonTerminalSymbols.Exists(text, out nonTerminalSymbol))
							{
								this.startSymbol = nonTerminalSymbol;
								item.Text = this.startSymbol.Name;
							}
							else
							{
								importer.LogError(item.Statement, item.CharacterPosition, EbnfParseErrorReason.UndeclaredReference, item.Text);
								continue;
							}

							break;

						case "whitespacesymbolname":
							this.WhitespaceSymbolName = text;
							break;

						case "whitespacepattern":
							this.WhitespacePattern = text;
							break;

						case "newlinesymbolname":
							this.NewLineSymbolName = text;
							break;

						case "newlinesequence":
							// A value that is not a NewLineSequence name, compared without case,
							// is logged and the current sequence is kept.
							eo = Utilities.ParseEnumIgnoreCase(typeof(NewLineSequence), text);
							if (null == eo)
							{
								importer.LogError(item.Statement, item.CharacterPosition, EbnfParseErrorReason.InvalidPropertyValue, item.Text);
								continue;
							}

							this.NewLineSequence = (NewLineSequence)eo;

							break;
					}
				}
			}
		}

		internal void InitializeTerminalSymbols(EbnfParser importer, SpecialSequence specialSequence, List<StatementToken> tokens)
		{
			TerminalSymbolsCollection terminals = this.TerminalSymbols;
			terminals.InitializeFrom(importer, specialSequence, tokens);
		}

		internal void InitializeLexerStates(EbnfParser importer, SpecialSequence specialSequence, List<StatementToken> tokens)
		{
			GrammarStatement statement = specialSequence.Statement;

			// initializing a LexerState will add them to the shared table (if not already initialized). 
			// start by clearing the table.
			this.LexerStateTable.Clear();
			this.LexerStateStartSymbolTable.Clear();

			for (int i = tokens.Count - 1; i >= 0; i--)
			{
				LexerState.CreateLexerState(importer, specialSequence, tokens);
			}
			

			// verify that the xml elements are lexer states
			for (int cur = 0, count = tokens.Count; cur < count; cur++)
			{
				XmlTagToken token = tokens[cur] as XmlTagToken;

				if (null != token)
				{
					string elementName = token.ElementName;

					if (false == Utilities.EqualsIgnoreCase(elementName, "lexerstate")
						&& false == Utilities.EqualsIgnoreCase(elementName, "lexerstates"))
					{
						importer.LogError(statement, token.CharacterPosition, EbnfParseErrorReason.UnrecognizedXmlTag, token.Text);
					}
				}
			}
		}
		#endregion //InitializeFrom

		#endregion //Private
		#endregion // Methods

		#endregion  // Parsing

		#region Nested Types

		internal class Language : LanguageBase
		{
			internal Language( Grammar grammar )
				: base( grammar )
			{
			}
		}
		#endregion //Nested Types
	}

}
