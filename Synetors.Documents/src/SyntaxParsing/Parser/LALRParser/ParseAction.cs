using System;
using System.Collections.Generic;
using System.Text;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	#region ParseAction

	/// <summary>
	/// One entry of a parse state. Packed into a ulong as generated language classes store it:
	/// bits 0-15 Index, bits 16-31 ActionType, bits 32-47 Production, bits 48-63 Position.
	/// Index is the target state of a shift or goto, the production of a reduce, the state of an
	/// accept and the slot of an ambiguous action; Production and Position name the LR item the
	/// shift or goto advances (for a reduce, Production is the reduced production).
	/// </summary>
	internal struct ParseAction
	{
		private readonly ushort _index;
		private readonly ActionType _actionType;
		private readonly ushort _production;
		private readonly ushort _position;

		private ParseAction(ActionType actionType, ushort index, ushort production, ushort position)
		{
			_actionType = actionType;
			_index = index;
			_production = production;
			_position = position;
		}

		internal ActionType ActionType { get { return _actionType; } }

		internal ushort Index { get { return _index; } }

		internal ushort Production { get { return _production; } }

		internal ushort Position { get { return _position; } }

		internal static ParseAction CreateShift(int stateIndex, int productionIndex, int position)
		{
			return new ParseAction(ActionType.Shift, (ushort)stateIndex, (ushort)productionIndex, (ushort)position);
		}

		internal static ParseAction CreateGoTo(int stateIndex, int productionIndex, int position)
		{
			return new ParseAction(ActionType.GoTo, (ushort)stateIndex, (ushort)productionIndex, (ushort)position);
		}

		internal static ParseAction CreateReduce(NonTerminalSymbol nonTerminalSymbol, int productionIndex)
		{
			return new ParseAction(ActionType.Reduce, (ushort)productionIndex, (ushort)productionIndex, 0);
		}

		internal static ParseAction CreateAccept(int stateIndex)
		{
			return new ParseAction(ActionType.Accept, (ushort)stateIndex, 0, 0);
		}

		internal static ParseAction CreateAmbiguous(ushort ambiguousIndex)
		{
			return new ParseAction(ActionType.Ambiguous, ambiguousIndex, 0, 0);
		}

		internal static ulong ToULong(ParseAction action)
		{
			return (ulong)action._index
				| ((ulong)action._actionType << 16)
				| ((ulong)action._production << 32)
				| ((ulong)action._position << 48);
		}

		internal static ParseAction FromULong(ulong value)
		{
			return new ParseAction(
				(ActionType)(byte)((value >> 16) & 0xFFFF),
				(ushort)(value & 0xFFFF),
				(ushort)((value >> 32) & 0xFFFF),
				(ushort)(value >> 48));
		}

		public override string ToString()
		{
			return string.Format("{0} {1} (production {2}, position {3})", _actionType, _index, _production, _position);
		}
	}

	#endregion //ParseAction

	#region SymbolLALRParseTableBase

	/// <summary>
	/// The actions of one parse state, keyed by symbol id. List keeps the order the actions were
	/// added in (the order generated code writes them); a symbol without an entry reads as the
	/// default Error action.
	/// </summary>
	internal class SymbolLALRParseTableBase
	{
		private readonly ushort[] _symbolIds;
		private readonly ParseAction[] _actions;
		private readonly Dictionary<ushort, ParseAction> _lookup;

		private SymbolLALRParseTableBase(ushort[] symbolIds, ParseAction[] actions)
		{
			_symbolIds = symbolIds;
			_actions = actions;
			_lookup = new Dictionary<ushort, ParseAction>(symbolIds.Length);

			for (int i = 0; i < symbolIds.Length; i++)
				_lookup[symbolIds[i]] = actions[i];
		}

		internal static SymbolLALRParseTableBase Create(Dictionary<Symbol, ParseAction> table)
		{
			ushort[] ids = new ushort[table.Count];
			ParseAction[] actions = new ParseAction[table.Count];
			int i = 0;

			foreach (KeyValuePair<Symbol, ParseAction> pair in table)
			{
				ids[i] = pair.Key.IdAsShort;
				actions[i++] = pair.Value;
			}

			return new SymbolLALRParseTableBase(ids, actions);
		}

		internal static SymbolLALRParseTableBase Create(short[] symbolIds, long[] actions)
		{
			ushort[] ids = new ushort[symbolIds.Length];
			ParseAction[] parseActions = new ParseAction[actions.Length];

			for (int i = 0; i < symbolIds.Length; i++)
			{
				ids[i] = (ushort)symbolIds[i];
				parseActions[i] = ParseAction.FromULong((ulong)actions[i]);
			}

			return new SymbolLALRParseTableBase(ids, parseActions);
		}

		internal ParseAction this[int symbolId]
		{
			get
			{
				ParseAction action;
				_lookup.TryGetValue((ushort)symbolId, out action);
				return action;
			}
		}

		internal IEnumerable<KeyValuePair<ushort, ParseAction>> List
		{
			get
			{
				for (int i = 0; i < _symbolIds.Length; i++)
					yield return new KeyValuePair<ushort, ParseAction>(_symbolIds[i], _actions[i]);
			}
		}

		internal void ToString(StringBuilder sb, Grammar grammar, LALRParseTable actionTable)
		{
			foreach (KeyValuePair<ushort, ParseAction> pair in this.List)
			{
				Symbol symbol = grammar.SymbolFromId(pair.Key);
				sb.AppendFormat("\t'{0}': {1}", symbol != null ? symbol.Name : pair.Key.ToString(), pair.Value);
				sb.AppendLine();
			}
		}
	}

	#endregion //SymbolLALRParseTableBase
}
