using System;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	#region ProductionTable

	/// <summary>
	/// The grammar's rules flattened into numbered productions (LALRParserGenerator.CreateProductions),
	/// including the generated repetition non-terminals and the augmented start symbol. Productions
	/// are numbered in the order of Table, so the same grammar always gets the same numbers, which
	/// is what lets a generated parse table be read back against a table built at run time.
	/// </summary>
	internal class ProductionTable
	{
		private readonly Grammar _grammar;
		private readonly Dictionary<NonTerminalSymbol, NonTerminal> _table;
		private readonly List<Production> _productions = new List<Production>();
		private readonly List<NonTerminalSymbol> _productionOwners = new List<NonTerminalSymbol>();
		private readonly Dictionary<ushort, Symbol> _symbolsById = new Dictionary<ushort, Symbol>();

		internal ProductionTable(Grammar grammar)
		{
			_grammar = grammar;
			grammar.GenerateIdentifiers();

			_table = LALRParserGenerator.CreateProductions(grammar);

			foreach (KeyValuePair<NonTerminalSymbol, NonTerminal> pair in _table)
			{
				foreach (Production production in pair.Value.Productions)
				{
					production.SetIndex(_productions.Count);
					_productions.Add(production);
					_productionOwners.Add(pair.Key);
				}
			}

			foreach (Symbol symbol in grammar.AllSymbols)
				_symbolsById[symbol.IdAsShort] = symbol;

			foreach (NonTerminalSymbol nts in _table.Keys)
				_symbolsById[nts.IdAsShort] = nts;
		}

		internal Grammar Grammar
		{
			get { return _grammar; }
		}

		internal Dictionary<NonTerminalSymbol, NonTerminal> Table
		{
			get { return _table; }
		}

		internal NonTerminal this[NonTerminalSymbol nonTerminalSymbol]
		{
			get { return _table[nonTerminalSymbol]; }
		}

		/// <summary>
		/// The grammar's non-terminals plus the repetition and augmented start symbols.
		/// </summary>
		internal IEnumerable<NonTerminalSymbol> NonTerminalSymbols
		{
			get { return _table.Keys; }
		}

		/// <summary>
		/// The terminals (end of stream included) followed by every non-terminal of the table.
		/// </summary>
		internal IEnumerable<Symbol> AllSymbols
		{
			get
			{
				foreach (TerminalSymbol ts in _grammar.TerminalSymbols)
					yield return ts;

				yield return _grammar.EndOfStreamSymbol;

				foreach (NonTerminalSymbol nts in _table.Keys)
					yield return nts;
			}
		}

		internal IEnumerable<Production> Productions
		{
			get { return _productions; }
		}

		internal int ProductionCount
		{
			get { return _productions.Count; }
		}

		internal Production ProductionFromIndex(int productionIndex)
		{
			return _productions[productionIndex];
		}

		internal NonTerminalSymbol NonTerminalSymbolFromProductionId(int productionIndex)
		{
			return _productionOwners[productionIndex];
		}

		internal List<ushort> GetProductionIdsForNonTerminal(ushort nonTerminalId)
		{
			List<ushort> ids = new List<ushort>();

			for (int i = 0; i < _productionOwners.Count; i++)
			{
				if (_productionOwners[i].IdAsShort == nonTerminalId)
					ids.Add((ushort)i);
			}

			return ids;
		}

		/// <summary>
		/// Any symbol of the table by id, repetition symbols included; epsilon for 0.
		/// </summary>
		internal Symbol SymbolFromId(int symbolId)
		{
			Symbol symbol;
			if (_symbolsById.TryGetValue((ushort)symbolId, out symbol))
				return symbol;

			return _grammar.SymbolFromId((ushort)symbolId);
		}

		/// <summary>
		/// One entry per production: the symbols it pops in the high word and its non-terminal's
		/// id in the low word (LALRParseTable.ToProductionLookup).
		/// </summary>
		internal int[] CreateProductionLookup()
		{
			int[] lookup = new int[_productions.Count];

			for (int i = 0; i < lookup.Length; i++)
				lookup[i] = (int)LALRParseTable.ToProductionLookup(_productionOwners[i].IdAsShort, _productions[i].SymbolCount);

			return lookup;
		}
	}

	#endregion //ProductionTable

	#region FirstTerminalsTable

	/// <summary>
	/// The terminals each non-terminal of a production table can begin with.
	/// </summary>
	internal class FirstTerminalsTable
	{
		private readonly Dictionary<NonTerminalSymbol, HashSet<TerminalSymbol>> _firstTerminals;

		internal FirstTerminalsTable(Grammar grammar, ProductionTable productionTable)
		{
			LALRParserGenerator.ComputeFirstSets(productionTable, out _firstTerminals);
		}

		internal Dictionary<NonTerminalSymbol, HashSet<TerminalSymbol>> FirstTerminals
		{
			get { return _firstTerminals; }
		}

		/// <summary>
		/// A terminal begins only with itself; an unknown symbol begins with nothing.
		/// </summary>
		internal IEnumerable<TerminalSymbol> GetFirstTerminals(Symbol symbol)
		{
			TerminalSymbol terminal = symbol as TerminalSymbol;
			if (terminal != null)
				return new TerminalSymbol[] { terminal };

			HashSet<TerminalSymbol> set;
			NonTerminalSymbol nonTerminal = symbol as NonTerminalSymbol;
			if (nonTerminal != null && _firstTerminals.TryGetValue(nonTerminal, out set))
				return set;

			return new TerminalSymbol[0];
		}

		/// <summary>
		/// How many terminals the symbol can begin with; when exactly one, it is returned.
		/// </summary>
		internal int GetFirstTerminalsCount(Symbol symbol, out TerminalSymbol terminal)
		{
			terminal = null;
			int count = 0;

			foreach (TerminalSymbol ts in this.GetFirstTerminals(symbol))
			{
				terminal = count == 0 ? ts : null;
				count++;
			}

			return count;
		}
	}

	#endregion //FirstTerminalsTable
}
