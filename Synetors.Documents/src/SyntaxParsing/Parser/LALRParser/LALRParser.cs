using Synetors.Documents;
using Synetors.SyntaxParsing.Debugging;
using Synetors.SyntaxParsing.Internal;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	/// <summary>
	/// The default parser of a language: an LALR(1) table, taken from the language's generated
	/// data (GetLALRParseTableData) or else compiled from its grammar, driven by a GLR parse
	/// (GLRParseHelper) that follows every action of an ambiguous table entry and repairs syntax
	/// errors.
	/// </summary>
	internal class LALRParser : ParserBase
	{
		#region Member Variables

		private readonly LanguageBase _language;
		private LALRParseTable _parseTable;
		private ProductionTable _productionTable;
		private FirstTerminalsTable _firstTerminalsTable;

		/// <summary>
		/// The context handed to the language while deciding which nodes stay in the tree.
		/// </summary>
		internal ParseContext context;

		#endregion //Member Variables

		#region Constructor

		internal LALRParser(LanguageBase language)
		{
			_language = language;
		}

		#endregion //Constructor

		#region Properties

		internal LanguageBase Language
		{
			get { return _language; }
		}

		internal Grammar Grammar
		{
			get { return _language.Grammar; }
		}

		internal LALRParseTable ParseTable
		{
			get
			{
				if (_parseTable == null)
				{
					Grammar grammar = this.Grammar;
					ParseState[] states;
					int[] productionLookup;
					AmbiguousParseAction[] ambiguities;

					if (!grammar.IsCompiled && _language.GetLALRParseTableData(out states, out productionLookup, out ambiguities))
						grammar.CreateParseTable(states, productionLookup, ambiguities);

					_parseTable = grammar.LALRParseTable;
				}

				return _parseTable;
			}
		}

		internal ProductionTable ProductionTable
		{
			get
			{
				if (_productionTable == null)
					_productionTable = new ProductionTable(this.Grammar);

				return _productionTable;
			}
		}

		internal FirstTerminalsTable FirstTerminalsTable
		{
			get
			{
				if (_firstTerminalsTable == null)
					_firstTerminalsTable = new FirstTerminalsTable(this.Grammar, this.ProductionTable);

				return _firstTerminalsTable;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Whether the parser reads the token (trivia is skipped).
		/// </summary>
		internal bool IsSignificant(Token token)
		{
			return token.IsSignificant;
		}

		/// <summary>
		/// A start-symbol node holding only the end of stream.
		/// </summary>
		internal NonTerminalSyntaxNode CreateEmptyRootNode(LanguageBase language)
		{
			Grammar grammar = language.Grammar;
			ISyntaxNode endOfStream = TerminalSyntaxNode.Create(LexerToken.CreateEndOfStreamToken(language), 0, 0);

			return NonTerminalSyntaxNode.Create(new ISyntaxNode[] { endOfStream }, grammar.StartSymbol.IdAsShort, 0, false);
		}

		internal override SyntaxTree Parse(TextDocumentSnapshot snapshot, SyntaxTree previousTree)
		{
			return this.Parse(snapshot, null);
		}

		/// <summary>
		/// Parses the whole snapshot; the tracer, when given, records every action taken.
		/// </summary>
		internal SyntaxTree Parse(TextDocumentSnapshot snapshot, LALRParseStackTracer tracer)
		{
			// The production table comes first: it sets the grammar's augmented start symbol,
			// which the parse relies on when the table was read from generated data.
			ProductionTable productionTable = this.ProductionTable;
			LALRParseTable parseTable = this.ParseTable;

			TextDocumentSnapshotScanner scanner = snapshot.CreateScanner();
			if (!this.IsSignificant(scanner.CurrentToken))
				scanner.SeekToToken(TokenScanType.NextTokenStart, this.IsSignificant);

			this.context = null;
			GLRParseHelper helper = new GLRParseHelper(this, _language, scanner, tracer);
			NonTerminalSyntaxNode root = helper.Parse();

			return new SyntaxTree(snapshot, SyntaxNode.CreateRootNode(snapshot, root));
		}

		#endregion //Methods
	}
}
