using System.Collections.Generic;
using Synetors.Documents;
using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.Debugging
{
	/// <summary>
	/// One step of a traced parse: the state the parser was in, the symbol it looked at, the
	/// token read and the action the table gave.
	/// </summary>
	internal class LALRParseStackItem
	{
		internal LALRParseStackItem(State state, Symbol symbol, NonTerminalSymbol nonTerminalSymbol, Token token, ParseStateAction action)
		{
			this.State = state;
			this.Symbol = symbol;
			this.NonTerminalSymbol = nonTerminalSymbol;
			this.Token = token;
			this.Action = action;
		}

		public State State { get; private set; }

		public Symbol Symbol { get; private set; }

		/// <summary>
		/// The non-terminal whose production the parser was in.
		/// </summary>
		public NonTerminalSymbol NonTerminalSymbol { get; private set; }

		public Token Token { get; private set; }

		public ParseStateAction Action { get; private set; }

		public override string ToString()
		{
			return string.Format("{0}: {1}", this.State, this.Action);
		}
	}

	/// <summary>
	/// Runs the language's parser over a text and records every action it takes.
	/// </summary>
	internal class LALRParseStackTracer
	{
		private readonly LALRParserDebugger _debugger;
		private readonly List<LALRParseStackItem> _items = new List<LALRParseStackItem>();

		internal LALRParseStackTracer(LALRParserDebugger debugger)
		{
			_debugger = debugger;
		}

		internal LALRParseStackItem[] Parse(string input, out SyntaxNode rootNode)
		{
			_items.Clear();

			TextDocument document = new TextDocument();
			document.Language = _debugger.Language;
			document.InitializeText(input);

			LALRParser parser = new LALRParser(_debugger.Language);
			SyntaxTree tree = parser.Parse(document.CurrentSnapshot, this);
			rootNode = tree.RootNode;

			return _items.ToArray();
		}

		internal void Add(ushort stateId, Symbol symbol, NonTerminalSymbol nonTerminalSymbol, Token token, ParseAction action)
		{
			_items.Add(new LALRParseStackItem(_debugger[stateId], symbol, nonTerminalSymbol, token, new ParseStateAction(_debugger, symbol, action)));
		}
	}
}
