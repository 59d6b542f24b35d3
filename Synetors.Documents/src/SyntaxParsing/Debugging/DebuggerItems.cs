using System.Collections.Generic;
using System.Text;
using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.Debugging
{
	#region Production

	/// <summary>
	/// A production of the parse table as the debugger shows it: its non-terminal and symbols.
	/// </summary>
	internal class Production
	{
		private readonly Parser.LALRParser.Production _production;
		private readonly NonTerminalSymbol _nonTerminalSymbol;

		internal Production(Parser.LALRParser.Production production, NonTerminalSymbol nonTerminalSymbol)
		{
			_production = production;
			_nonTerminalSymbol = nonTerminalSymbol;
		}

		public override string ToString()
		{
			return _production.ToString(_nonTerminalSymbol);
		}
	}

	#endregion //Production

	#region LRItem

	/// <summary>
	/// An item of a state: a production with the position reached in it.
	/// </summary>
	internal class LRItem
	{
		private readonly LALRParseTable _parseTable;
		private readonly ProductionTable _productionTable;
		private readonly int _stateIndex;
		private readonly LALRParserGenerator.LRItem _internalItem;
		private readonly ParseAction _action;

		internal LRItem(LALRParseTable parseTable, ProductionTable productionTable, int stateIndex, LALRParserGenerator.LRItem internalItem, ParseAction action)
		{
			_parseTable = parseTable;
			_productionTable = productionTable;
			_stateIndex = stateIndex;
			_internalItem = internalItem;
			_action = action;
		}

		internal LALRParserGenerator.LRItem InternalItem { get { return _internalItem; } }

		/// <summary>
		/// The state holding the item; toState is the state reached by moving past the next symbol.
		/// </summary>
		internal State GetState(LALRParserDebugger debugger, out State toState)
		{
			toState = null;

			if (_action.ActionType == ActionType.Shift || _action.ActionType == ActionType.GoTo)
				toState = debugger[_action.Index];

			return debugger[_stateIndex];
		}

		public override string ToString()
		{
			return _internalItem.ToString();
		}
	}

	#endregion //LRItem

	#region ParseStateAction

	/// <summary>
	/// What a state does on a symbol.
	/// </summary>
	internal class ParseStateAction
	{
		private readonly LALRParserDebugger _debugger;
		private readonly Symbol _symbol;
		private readonly ParseAction _action;

		internal ParseStateAction(LALRParserDebugger debugger, Symbol symbol, ParseAction action)
		{
			_debugger = debugger;
			_symbol = symbol;
			_action = action;
		}

		internal ParseAction InternalAction { get { return _action; } }

		public Symbol Symbol { get { return _symbol; } }

		public override string ToString()
		{
			return string.Format("{0} on '{1}': {2}", _action.ActionType, _symbol != null ? _symbol.Name : string.Empty, _action.Index);
		}
	}

	/// <summary>
	/// Orders actions by symbol id.
	/// </summary>
	internal class ParseStateActionComparer : IComparer<ParseStateAction>
	{
		public int Compare(ParseStateAction x, ParseStateAction y)
		{
			int xId = x.Symbol != null ? x.Symbol.Id : 0;
			int yId = y.Symbol != null ? y.Symbol.Id : 0;
			return xId.CompareTo(yId);
		}
	}

	#endregion //ParseStateAction

	#region ParseActionConflict

	/// <summary>
	/// Two actions the table generator found for the same state and terminal.
	/// </summary>
	internal class ParseActionConflict
	{
		private readonly LALRParserDebugger _debugger;
		private readonly Conflict _conflict;

		internal ParseActionConflict(LALRParserDebugger debugger, Conflict conflict)
		{
			_debugger = debugger;
			_conflict = conflict;
		}

		public override string ToString()
		{
			return _conflict.ToString();
		}
	}

	#endregion //ParseActionConflict
}
