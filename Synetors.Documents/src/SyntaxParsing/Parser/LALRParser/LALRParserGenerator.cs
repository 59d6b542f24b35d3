namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	internal static partial class LALRParserGenerator
	{
		#region Methods

		#region Public Methods

		internal static void WriteFirstTerminals(
			FirstTerminalsTable table,
			StringBuilder sb)
		{
			sb.AppendLine("<FirstTerminals>");

			foreach (var kv in table.FirstTerminals)
			{
				sb.AppendLine(@"<Item>");

				var nonTerm = kv.Key;

				sb.AppendLine(String.Format(@"<NonTermId>{0}</NonTermId>", nonTerm.IdAsShort));

				foreach (var terminal in kv.Value)
				{
					sb.AppendLine(String.Format(@"<TermId>{0}</TermId>", terminal.IdAsShort));
				}

				sb.AppendLine(@"</Item>");
			}

			sb.AppendLine("</FirstTerminals>");
		}

		internal static void WriteFirstAndFollowTerminals(
			FirstTerminalsTable table,
			StringBuilder sb)
		{
			WriteTerminals("FirstTerminals:", table.FirstTerminals, sb);
			sb.AppendLine();
		}

		internal static void WriteProductions(
			ProductionTable productionTable,
			StringBuilder sb)
		{
			if (productionTable == null)
			{
				return;
			}

			sb.AppendLine("<Productions>");

			List<RepetitionNonTerminalSymbol> repetitions = null;

			foreach (var value in productionTable.Table.Values)
			{
				var rep = value.NonTerminalSymbol as RepetitionNonTerminalSymbol;
				if (rep != null)
				{
					if (repetitions == null)
					{
						repetitions = new List<RepetitionNonTerminalSymbol>();
					}

					repetitions.Add(rep);
				}
			}

			if (repetitions != null)
			{
				sb.AppendLine("<Repetitions>");

				foreach (var rep in repetitions)
				{
					sb.AppendLine("<Repetition>");
					sb.AppendLine(String.Format("<Id>{0}</Id>", rep.Id));
					sb.AppendLine(String.Format("<Name>{0}</Name>", rep.Name));
					sb.AppendLine("</Repetition>");
				}

				sb.AppendLine("</Repetitions>");
			}

			foreach (var nonTerminal in productionTable.Table.Values)
			{
				var nonTerminalSymbol = nonTerminal.NonTerminalSymbol;

				sb.AppendLine("<NonTerminal>");
				sb.AppendLine(String.Format("<Id>{0}</Id>", nonTerminalSymbol.Id));

				sb.AppendLine("<List>");
				foreach (var production in nonTerminal.Productions)
				{
					sb.AppendLine(String.Format("<Id>{0}</Id>", production.Index));

					sb.AppendLine("<Terms>");
					for (int i = 0, count = production.Count; i < count; i++)
					{
						var term = production[i];
						var symbol = term.Symbol;

						sb.AppendLine(String.Format("<Id>{0}</Id>", symbol.Id));
					}
					sb.AppendLine("</Terms>");
				}
				sb.AppendLine("</List>");

				sb.AppendLine("</NonTerminal>");
			}

			sb.AppendLine("</Productions>");
		}

		internal static void WriteSymbolIds(
			Grammar grammar,
			ProductionTable productionTable,
			StringBuilder sb)
		{
			if (grammar == null)
			{
				return;
			}

			sb.AppendLine("----------------------------------------------");
			sb.AppendLine("TerminalSymbols:");
			sb.AppendLine("----------------------------------------------");
			sb.AppendLine();

			sb.AppendFormat("{0}) \t{1}", grammar.EndOfStreamSymbol.Id, grammar.EndOfStreamSymbol);
			sb.AppendLine();

			foreach (var ts in grammar.TerminalSymbols)
			{
				sb.AppendFormat("{0}) \t{1}", ts.Id, ts.Name);
				sb.AppendLine();
			}

			sb.AppendLine("----------------------------------------------");
			sb.AppendLine("NonTerminalSymbols:");
			sb.AppendLine("----------------------------------------------");
			sb.AppendLine();

			foreach (var nts in productionTable.NonTerminalSymbols)
			{
				sb.AppendFormat("{0}) \t{1}", nts.Id, nts.Name);
				sb.AppendLine();
			}

			sb.AppendLine();
		}

		internal static void WriteStates(
			IList<State> states,
			StringBuilder sb)
		{
			if (states == null)
			{
				return;
			}

			sb.AppendLine("<States>");

			for (int i = 0, count = states.Count; i < count; i++)
			{
				var state = states[i];

				sb.AppendLine("<State>");
				sb.AppendLine(String.Format("<Id>{0}</Id>", i));

				var fromSymbol = state.FromSymbol;
				if (fromSymbol != null)
				{
					sb.AppendLine(String.Format("<FromSymbol>{0}</FromSymbol>", fromSymbol.IdAsShort));
				}

				var fromStates = state.FromStates;
				if (fromStates != null)
				{
					sb.AppendLine("<FromStates>");

					foreach (var fromState in fromStates)
					{
						sb.AppendLine(String.Format("<Id>{0}</Id>", fromState.Index));
					}

					sb.AppendLine("</FromStates>");
				}

				sb.AppendLine("<Items>");
				foreach (var lrItem in state)
				{
					WriteLRItem(lrItem, sb);
				}

				sb.AppendLine(@"</Items>");

				sb.AppendLine(@"</State>");
			}

			sb.AppendLine("</States>");
		}

		internal static void WriteLRItem(
			LRItem item,
			StringBuilder sb)
		{
			sb.AppendLine("<Item>");

			if (item.IsInitialItem)
			{
				sb.AppendLine(@"<IsInitial>1</IsInitial>");
			}

			sb.AppendLine(String.Format(@"<Pos>{0}</Pos>", item.Position));

			if (item.FromState != null)
			{
				sb.AppendLine(String.Format(@"<From>{0}</From>", item.FromState.Index));
			}

			if (item.ToState != null)
			{
				sb.AppendLine(String.Format(@"<To>{0}</To>", item.ToState.Index));
			}

			sb.AppendLine(String.Format(@"<ProdId>{0}</ProdId>", item.Production.Index));

			sb.AppendLine(String.Format(@"<NonTermId>{0}</NonTermId>", item.NonTerminal.NonTerminalSymbol.IdAsShort));

			if (item.HasLookahead())
			{
				sb.AppendLine("<Lookahead>");
				foreach (var la in item.GetLookaheads())
				{
					sb.AppendLine(String.Format("<Id>{0}</Id>", la.IdAsShort));
				}

				sb.AppendLine(@"</Lookahead>");
			}

			sb.AppendLine(@"</Item>");
		}

		internal static void WriteStateTransitions(
			ProductionTable productionTable,
			LALRParseTable table,
			List<State> states,
			StringBuilder sb)
		{
			sb.AppendLine("----------------------------------------------");
			sb.AppendLine("State transitions:");
			sb.AppendLine("----------------------------------------------");
			sb.AppendLine();

			var grammar = productionTable.Grammar;
			foreach (var state in states)
			{
				var symbolText = state.FromSymbol != null ? state.FromSymbol.Name : "?";
				sb.AppendLine(String.Format("State[{0}] (from '{1}'):", state.Index, symbolText));

				bool foundTransition = false;

				foreach (var s in productionTable.AllSymbols)
				{
					var toState = state.GoTo(s, productionTable);
					if (toState != null)
					{
						foundTransition = true;
						sb.AppendLine(String.Format("\t'{0}' -> State[{1}]", s.Name, toState.Index));
					}
				}

				if (!foundTransition)
				{
					sb.AppendLine("\tNo outgoing transitions");
				}

				sb.AppendLine();
			}
		}

		internal static void WriteLALRParseTable(
			ProductionTable productionTable,
			LALRParseTable table,
			IList<State> states,
			StringBuilder sb)
		{
			var grammar = productionTable.Grammar;

			sb.AppendLine("<ParseStates>");

			// States are written in array order, which is also their index.
			for (int i = 0; i < table.States.Length; i++)
			{
				var state = table.States[i];

				sb.AppendLine("<State>");
				sb.AppendLine(String.Format("<Id>{0}</Id>", i));

				sb.AppendLine("<Actions>");

				foreach (var kv in state.Actions.List)
				{
					sb.AppendLine("<Action>");
					sb.AppendLine(String.Format("<SymbolId>{0}</SymbolId>", kv.Key));
					sb.AppendLine(String.Format("<ActionType>{0}</ActionType>", kv.Value.ActionType));
					sb.AppendLine(String.Format("<Index>{0}</Index>", kv.Value.Index));

					var parseAction = kv.Value;
					var productionIndex = parseAction.Production;
					// Only production indexes above zero are written.
					if (productionIndex > 0)
					{
						sb.AppendLine(String.Format("<Production>{0}</Production>", productionIndex));
					}

					parseAction = kv.Value;
					var position = parseAction.Position;
					if (kv.Value.ActionType == ActionType.Shift || kv.Value.ActionType == ActionType.GoTo)
					{
						sb.AppendLine(String.Format("<Pos>{0}</Pos>", kv.Value.Position));
					}

					sb.AppendLine("</Action>");
				}

				sb.AppendLine("</Actions>");

				sb.AppendLine("</State>");
			}

			sb.AppendLine("</ParseStates>");
		}

		internal static void WriteConflicts(
			IEnumerable<Conflict> conflicts,
			StringBuilder sb)
		{
			if (conflicts == null)
			{
				return;
			}

			sb.AppendLine("<Conflicts>");

			foreach (var conflict in conflicts)
			{
				sb.AppendLine("<Conflict>");
				sb.AppendLine(String.Format("<StateId>{0}</StateId>", conflict.State.Index));
				sb.AppendLine(String.Format("<NTId>{0}</NTId>", conflict.NonTerminalSymbol.IdAsShort));

				if (conflict.TerminalSymbol != null)
				{
					sb.AppendLine(String.Format("<TId>{0}</TId>", conflict.TerminalSymbol.IdAsShort));
				}

				var action = ParseAction.ToULong(conflict.ConflictingAction);
				sb.AppendLine(String.Format("<Action>{0}</Action>", action));

				if (conflict.Item != null)
				{
					WriteLRItem(conflict.Item, sb);
				}

				sb.AppendLine("</Conflict>");
			}

			sb.AppendLine("</Conflicts>");
		}

		internal static void WriteLookaheads(
			List<State> states,
			StringBuilder sb)
		{
			if (states == null)
			{
				return;
			}

			sb.AppendLine("----------------------------------------------");
			sb.AppendLine("Lookaheads:");
			sb.AppendLine("----------------------------------------------");
			sb.AppendLine();

			foreach (var state in states)
			{
				sb.AppendLine(String.Format("State[{0}]:", state.Index));
				foreach (var item in state.EndStateItems)
				{
					sb.Append("\t");
					sb.AppendLine(item.ToString());

					if (item.HasLookahead() == false)
					{
						sb.AppendLine("\t\tNO LOOKAHEADS");
						continue;
					}

					foreach (var la in item.GetLookaheads())
					{
						sb.Append("\t\t");
						sb.AppendLine(la.Name);
					}
				}

				sb.AppendLine();
			}
		}

		internal static void WriteToStringBuilder(
			ProductionTable productionTable,
			FirstTerminalsTable firstAndFollowTable,
			IList<State> states,
			LALRParseTable actionTable,
			HashSet<Conflict> conflicts,
			Guid languageGuid,
			StringBuilder sb)
		{
			if (sb == null)
			{
				throw new ArgumentNullException("sb");
			}

			// Any previous content of the builder is discarded.
			sb.Clear();

			sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			sb.AppendLine("<root>");

			// An empty language Guid is left out of the output.
			if (languageGuid.Equals(Guid.Empty) == false)
			{
				sb.AppendLine(String.Format("<Guid>{0}</Guid>", languageGuid));
			}

			var grammar = productionTable.Grammar;

			WriteStates(states, sb);

			WriteFirstTerminals(firstAndFollowTable, sb);

			if (actionTable != null)
			{
				WriteLALRParseTable(productionTable, actionTable, states, sb);
			}

			WriteConflicts(conflicts, sb);

			sb.AppendLine("</root>");
		}

		#endregion // Public Methods

		#region Internal Methods

		internal static void ComputeFirstSets(
			ProductionTable productionTable,
			out Dictionary<NonTerminalSymbol, HashSet<TerminalSymbol>> firstTerminals)
		{
			var nonTerminalSymbols = productionTable.NonTerminalSymbols;

			firstTerminals = new Dictionary<NonTerminalSymbol, HashSet<TerminalSymbol>>();
			foreach (var nts in nonTerminalSymbols)
			{
				var firstTerms = ComputeFirstSet(productionTable, nts);
				firstTerminals.Add(nts, firstTerms);
			}
		}

		private static void WriteTerminals(
			string header,
			Dictionary<NonTerminalSymbol, HashSet<TerminalSymbol>> table,
			StringBuilder sb)
		{
			if (table == null)
			{
				return;
			}

			sb.AppendLine("----------------------------------------------");
			sb.AppendLine(header);
			sb.AppendLine("----------------------------------------------");
			sb.AppendLine();

			foreach (var kv in table)
			{
				sb.AppendLine(String.Format("{0}:", kv.Key.Name));
				foreach (var el in kv.Value)
				{
					sb.Append('\t');
					sb.AppendLine(el.Name);
				}

				sb.AppendLine();
			}
		}

		private static HashSet<TerminalSymbol> ComputeFirstSet(
			ProductionTable productionTable,
			NonTerminalSymbol nonTerminalSymbol)
		{
			var nonTerminalSymbols = productionTable.NonTerminalSymbols;

			HashSet<TerminalSymbol> firstTerms = new HashSet<TerminalSymbol>();

			var nonTerm = productionTable[nonTerminalSymbol];

			foreach (var production in nonTerm.Productions)
			{
				// Empty productions add nothing to the FIRST set.
				if (production.Count == 0)
				{
					continue;
				}

				var term = production[0];
				var symbol = term.Symbol;

				////
				// Can be either a terminal or another nonterminal
				var terminalSymbol = symbol as TerminalSymbol;
				if (terminalSymbol != null)
				{
					firstTerms.Add(terminalSymbol);
					continue;
				}

				// This delegates on the whole nonterminal rather than the leading nonterminal
				// symbol, so the result depends on GetFirstTerminals.
				nonTerm.GetFirstTerminals(productionTable.Table, firstTerms);
			}

			return firstTerms;
		}

		////
		// Rules processed:
		// Terminal (e.g. @')')
		// NonTerminal
		// Concatenation: all of them must occur in order
		// Conjunction: order doesn't matter; only once
		// Repetition: used for *, +, optional n times, repeated m..n times
		// Optional (e.g. [...])
		// Alternation (e.g. |)
		internal static Dictionary<NonTerminalSymbol, NonTerminal> CreateProductions(
			Grammar grammar)
		{
			var nonTerminalSymbols = new List<NonTerminalSymbol>();
			nonTerminalSymbols.AddRange(grammar.NonTerminalSymbols);

			// Since the grammar builder is interning these symbols any instances here
			// may actually already exist in the grammar's various tables.
			//
			Epsilon.Create(grammar);

			// Key on the parent nonterminal, perform a lookup, and if it exists then
			// increment its sequence number.  Keying on the parent is essential otherwise
			// multiple parent rules will share repetition rules.
			//
			var sequences = new Dictionary<NonTerminalSymbol, int>();
			// This value is overwritten by CreateRepetitions through its out parameter.
			ushort nextId = (ushort)(grammar.NonTerminalSymbols.ActualLastId + 1);

			Dictionary<RepetitionRule, RepetitionNonTerminalSymbol> repetitions =
				CreateRepetitions(sequences, grammar, out nextId);

			// Repetition symbols become full nonterminals with their own productions.
			nonTerminalSymbols.AddRange(repetitions.Values);

			var nonTerminals = new Dictionary<NonTerminalSymbol, NonTerminal>(nonTerminalSymbols.Count);

			// Every NonTerminal object exists before any production is built, so forward and
			// recursive references resolve through the dictionary.
			foreach (var nts in nonTerminalSymbols)
			{
				var nonTerminal = new NonTerminal(nts);
				nonTerminals.Add(nts, nonTerminal);
			}

			foreach (var nts in nonTerminalSymbols)
			{
				CreateProductions(nts, nonTerminals, repetitions);
			}

			// This runs after all productions exist, because it inspects the start symbol's
			// productions; it may add one more nonterminal using nextId.
			VerifyStartSymbol(grammar, nonTerminals, ref nextId);

			return nonTerminals;
		}

		private static void CreateProductions(
			NonTerminalSymbol nts,
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals,
			Dictionary<RepetitionRule, RepetitionNonTerminalSymbol> repetitions)
		{
			var termListCollection = new List<TermList>();
			CreateProductions(nonTerminals, repetitions, null, nts.Rules, termListCollection);

			if (nts.IsRepetition)
			{
				AddRepetitionProductions(
					nonTerminals,
					nts as RepetitionNonTerminalSymbol,
					termListCollection);
			}

			var productions = new ProductionList(termListCollection);

			var nonTerminal = nonTerminals[nts];
			nonTerminal.Productions = productions;
		}

		private static void CreateProductions(
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals,
			Dictionary<RepetitionRule, RepetitionNonTerminalSymbol> repetitions,
			SyntaxRule parent,
			SyntaxRulesCollection rules,
			List<TermList> list)
		{
			////
			// Used for an alternation, where each alternative gets its own copy
			// of what has been processed so far and they are merged at the end.
			List<List<TermList>> alternation = null;

			////
			// Similar to alternation; since optionals give us two branches, we
			// keep track of what we processed thusfar.
			List<TermList> optional = null;

			if (parent == null)
			{
				////
				// Special case - 1st beginning of rule
				list.Add(new TermList());
			}
			else
			{
				switch (parent.RuleType)
				{
					case SyntaxRuleType.Alternation:
						// Each alternative gets its own copy of the prefixes built so far; the
						// copies replace list after the loop.
						alternation = TermList.Clone(list, parent.Rules.Count);
						break;
					case SyntaxRuleType.Optional:
						optional = TermList.Clone(list);
						break;
				}
			}

			int ruleCount = rules.Count;
			for (int i = 0; i < ruleCount; i++)
			{
				var rule = rules[i];

				var alternationList = alternation != null ? alternation[i] : null;
				var current = alternationList != null ? alternationList : list;

				////
				// If it's optional, it's explicit that we must process both
				// e.g.
				//		A B C? D
				// Results in:
				//		ABD, ABCD
				List<TermList> clone = null;
				RepetitionRule opt = rule as RepetitionRule;
				if (opt != null && opt.IsOptional)
				{
					// The copy holds the prefixes without the optional element, and merging it
					// back yields both variants.
					clone = TermList.Clone(current);
				}

				////
				// AddTerms will return back true if it's something like a terminal
				// or nonterminal; otherwise, it means we may want to recurse.
				bool added = AddTerms(nonTerminals, repetitions, rule, current);

				if (added == false)
				{
					////
					// At this point, it hit something that we need to try to recurse
					var syntaxRule = rule as SyntaxRule;

					////
					// So pass back the aggregated collection and then retrieve it besides "list";
					CreateProductions(nonTerminals, repetitions, syntaxRule, syntaxRule.Rules, current);
				}
				else if (clone != null)
				{
					////
					// The sense here is that we cloned "current" before processing it if it was an optional rule,
					// so we're going to basically create the idea such that we intentionally process both cases
					TermList.Merge(current, clone);
				}
			}

			if (alternation != null)
			{
				// The original prefixes are already contained in every alternative copy, so the
				// list is replaced instead of appended to.
				list.Clear();
				TermList.Merge(list, alternation);
			}

			if (optional != null)
			{
				TermList.Merge(list, optional);
			}
		}

		private static void AddRepetitionProductions(
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals,
			RepetitionNonTerminalSymbol nts,
			List<TermList> list)
		{
			////
			// We need to clone them after-the-fact, since it doesn't know about the repetition rule in the
			// first place.
			var clones = TermList.Clone(list);
			// For each body B, a copy R B is added, so the repetition derives B, R B, R R B and so
			// on. This makes it left-recursive.
			foreach (var clone in clones)
			{
				var nonTerminal = nonTerminals[nts];
				clone.Insert(0, nonTerminal);
			}

			TermList.Merge(list, clones);
		}

		private static bool AddTerms(
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals,
			Dictionary<RepetitionRule, RepetitionNonTerminalSymbol> repetitions,
			SyntaxRuleBase rule,
			List<TermList> list)
		{
			TermBase termBase = null;

			switch (rule.RuleType)
			{
				case SyntaxRuleType.Terminal:
					termBase = new Terminal(rule._TerminalSymbol);
					break;
				case SyntaxRuleType.NonTerminal:
					termBase = nonTerminals[rule._NonTerminalSymbol];
					break;
				case SyntaxRuleType.Repetition:
					// A repetition appears in the parent as a reference to its generated
					// nonterminal, so its body is expanded separately.
					var repetitionSymbol = repetitions[rule as RepetitionRule];
					termBase = nonTerminals[repetitionSymbol];

					break;
			}

			if (termBase != null && list != null)
			{
				TermList.AddTerm(list, termBase);
			}

			return termBase != null;
		}

		private static Dictionary<RepetitionRule, RepetitionNonTerminalSymbol> CreateRepetitions(
			Dictionary<NonTerminalSymbol, int> idTable,
			Grammar grammar,
			out ushort nextId)
		{
			var repetitions = new Dictionary<RepetitionRule, RepetitionNonTerminalSymbol>();

			var nonTerminalSymbols = grammar.NonTerminalSymbols;

			foreach (var nonTerminalSymbol in nonTerminalSymbols)
			{
				////
				// I. Get all repetition rules on a per-non-terminal symbol basis
				HashSet<RepetitionRule> list = new HashSet<RepetitionRule>();
				GetRepetitions(nonTerminalSymbol.Rules, list);

				foreach (var rep in list)
				{
					var repetitionSymbol = CreateRepetitionNonTerminalSymbol(idTable, rep, nonTerminalSymbol);
					repetitions.Add(rep, repetitionSymbol);
				}
			}

			//// 
			// II. Yield temporary IDs; now that we know how large the repetition count is, we increment the values
			nextId = (ushort)(grammar.NonTerminalSymbols.ActualLastId + 1);
			foreach (var repetitionSymbol in repetitions.Values)
			{
				repetitionSymbol.SetId(nextId);
				nextId++;
			}

			////
			// Return back the repetitions
			return repetitions;
		}

		private static void GetRepetitions(
			SyntaxRulesCollection rules,
			HashSet<RepetitionRule> list)
		{
			////
			// Keep track of rules we've already passed on the first trip;
			HashSet<SyntaxRuleBase> processed = new HashSet<SyntaxRuleBase>();
			GetRepetitions(rules, list, processed);
		}

		private static void GetRepetitions(
			SyntaxRulesCollection rules,
			HashSet<RepetitionRule> list,
			HashSet<SyntaxRuleBase> processed)
		{
			foreach (var rule in rules)
			{
				// Rules are shared objects and may form cycles, so each is visited once per
				// parent.
				if (processed.Add(rule) == false)
				{
					////
					// We've already processed this rule so just skip
					continue;
				}

				var repetitionRule = rule as RepetitionRule;
				if (repetitionRule != null)
				{
					list.Add(repetitionRule);
				}

				var syntaxRule = rule as SyntaxRule;
				if (syntaxRule != null)
				{
					// Nonterminal references are not followed; their repetitions belong to the
					// referenced nonterminal.
					if (syntaxRule.RuleType != SyntaxRuleType.NonTerminal)
					{
						GetRepetitions(syntaxRule.Rules, list, processed);
					}
				}
			}
		}

		////
		// The repetition symbol is named after the parent nonterminal plus a sequence
		// number that is tracked per parent in the id table.
		private static RepetitionNonTerminalSymbol CreateRepetitionNonTerminalSymbol(
			Dictionary<NonTerminalSymbol, int> idTable,
			RepetitionRule rep,
			NonTerminalSymbol parentNonTerminal)
		{
			int sequence = 0;

			// The first repetition under a parent gets sequence 0 and later ones get 1, 2 and so
			// on.
			if (idTable.TryGetValue(parentNonTerminal, out sequence))
			{
				sequence++;

				////
				// Since we expect the sequences to be very short,
				// and since the key we've got is more-or-less read-only,
				// remove/add is the way to go here.
				idTable.Remove(parentNonTerminal);
			}

			idTable.Add(parentNonTerminal, sequence);

			var repetitionSymbol = new RepetitionNonTerminalSymbol(rep, parentNonTerminal, sequence);

			return repetitionSymbol;
		}

		////
		// If the start symbol already has the single production "nonterminal end-of-stream"
		// then nothing is done; otherwise the grammar is augmented with a new start symbol
		// deriving the original start symbol followed by end-of-stream.
		private static void VerifyStartSymbol(
			Grammar grammar,
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals,
			ref ushort nextNonTerminalId)
		{
			var terminal = grammar.EndOfStreamSymbol;

			var nonTerminal = nonTerminals[grammar.StartSymbol];

			Production production = null;

			if (nonTerminal.Productions.Count == 1)
			{
				var prod = nonTerminal.Productions[0];
				// An existing augmented form, a nonterminal followed by end-of-stream, is accepted
				// as is.
				if (prod.Count == 2 &&
					prod[0] is NonTerminal &&
					prod[1].Symbol == terminal)
				{
					return;
				}
			}

			var newStart = new NonTerminalSymbol(grammar, AugmentedStartSymbolName);

			newStart.SetId(nextNonTerminalId++);

			production = new Production();
			production.AddTerm(nonTerminal);
			production.AddTerm(new Terminal(terminal));

			nonTerminal = new NonTerminal(newStart);
			nonTerminal.Productions.Add(production);

			nonTerminals.Add(newStart, nonTerminal);

			// Later stages read StartSymbolResolved, not StartSymbol; the new start symbol derives
			// the old start symbol followed by end-of-stream.
			grammar.StartSymbolResolved = newStart;
		}

		private static void RemoveEpsilon(
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals)
		{
			foreach (var nonTerminal in nonTerminals.Values)
			{
				// Both loops run backwards so RemoveAt does not skip entries.
				for (int prodIndex = nonTerminal.Productions.Count - 1; prodIndex >= 0; prodIndex--)
				{
					var production = nonTerminal.Productions[prodIndex];

					for (int k = production.Count - 1; k >= 0; k--)
					{
						var term = production[k];
						if (term is Epsilon)
						{
							production.RemoveAt(k);
						}
					}

					// If this leaves the nonterminal in a state where the last thing it has is an empty node
					// then we remove it.
					if (production.Count == 1 && production[0].Symbol.IdAsShort == 3 /* EOS */)
					{
						nonTerminal.Productions.RemoveAt(prodIndex);
					}
				}
			}
		}

		////
		// Two cases here; a repetition, or a regular derivation.
		internal static NonTerminal DeriveSententialForm(
			NonTerminalSymbol nts,
			Dictionary<NonTerminalSymbol, NonTerminal> productionTable)
		{
			var rule = productionTable[nts];

			////
			// Keep track of the productions whereby a new
			// repetition scope began.
			List<int> starts = null;

			var productions = rule.Productions;
			DeriveSententialForm(productionTable, rule, nts.NonTerminalRule, productions, ref starts);

			return rule;
		}

		private static void DeriveSententialForm(
			Dictionary<NonTerminalSymbol, NonTerminal> productionTable,
			NonTerminal root,
			SyntaxRule parent,
			ProductionList productions,
			ref List<int> starts)
		{
			var rules = parent.Rules;
			int count = rules.Count;
			var ruleType = parent.RuleType;

			switch (ruleType)
			{
				case SyntaxRuleType.Alternation:
					DeriveSententialForm_Alternation(
						productionTable,
						root,
						parent as AlternationRule,
						productions,
						ref starts);
					break;
				case SyntaxRuleType.Optional:
				case SyntaxRuleType.Repetition:
					DeriveSententialForm_Repetition(
						productionTable,
						root,
						parent as RepetitionRuleBase,
						productions);
					break;
				case SyntaxRuleType.Concatenation:
				case SyntaxRuleType.Conjunction:
				default:
					for (int i = 0; i < count; i++)
					{
						var subRule = rules[i];
						if (AddTerm(productionTable, subRule, productions) == false)
						{
							var subSyntaxRule = subRule as SyntaxRule;
							DeriveSententialForm(
								productionTable,
								root,
								subSyntaxRule,
								productions,
								ref starts);
						}
					}
					break;
			}
			return;
		}

		private static void DeriveSententialForm_Alternation(
			Dictionary<NonTerminalSymbol, NonTerminal> productionTable,
			NonTerminal root,
			AlternationRule parent,
			ProductionList productions,
			ref List<int> starts)
		{
			var rules = parent.Rules;
			int ruleCount = rules.Count;

			////
			// These are the scratch pads for us allowing us to handle arbitrary number of rules in the section.
			// The expectation is that we're going to aggregate these all back into the main list once we're done.
			List<ProductionList> trackList = null;
			ProductionList.Create(
				productions,
				ruleCount,
				ref starts,
				out trackList);

			for (int i = 0; i < ruleCount; i++)
			{
				var subList = trackList[i];
				var rule = rules[i];

				if (AddTerm(productionTable, rule, subList) == false)
				{
					var ruleParent = rule as SyntaxRule;
					DeriveSententialForm(productionTable, root, ruleParent, subList, ref starts);
				}
			}

			productions.Merge(trackList, true);
		}

		private static void DeriveSententialForm_Repetition(
			Dictionary<NonTerminalSymbol, NonTerminal> productionTable,
			NonTerminal root,
			RepetitionRuleBase parent,
			ProductionList productions)
		{
			var isOptional = parent.IsOptional;
			var minOccurrences = parent._MinimumOccurrences;
			// A null maximum means unbounded and maps to 0, which is the case that tracks starts.
			var maxOccurrences = parent._MaximumOccurrences ?? 0;

			////
			// Known limitation: can't support something like: unary_operator{ 0 .. N }
			if (minOccurrences > 1 || maxOccurrences > 1)
			{
				Utilities.DebugFail("Repetitions other than 'zero or one', 'zero or more', and 'one or more' not implemented.");
			}

			var rules = parent.Rules;
			int ruleCount = rules.Count;

			List<ProductionList> track = null;
			List<int> starts = null;
			if (maxOccurrences == 0)
			{
				////
				// Keep track of the spans along the way.  In the list, each element contains the current
				// index at each production; we use this later to insert the repetition rule
				// at the right position.
				//
				starts = new List<int>(productions.Count);
				// Each existing production records its current length, which becomes the index
				// where the repeated span begins.
				if (productions.Count > 0)
				{
					foreach (var el in productions)
					{
						starts.Add(el.Count);
					}
				}
				else
				{
					////
					// A brand new repetition; start at 0
					starts.Add(0);
				}
			}

			if (isOptional)
			{
				////
				// First add epsilon, and then go through our track list
				List<int> derivedStarts = null;
				ProductionList.Create(
					productions,
					2,
					ref derivedStarts,
					out track);

				// Branch 0 is the empty variant: epsilon is appended to each copied production, or
				// added as a lone production when none exist yet.
				if (track[0].Count > 0)
				{
					foreach (var prod in track[0])
					{
						AddEpsilon(prod);
					}
				}
				else
				{
					AddEpsilon(track[0]);
				}
			}

			////
			// If optional, process further derivations from track[1]; if not
			// then process straight from "productions"
			var currentList = isOptional ? track[1] : productions;

			for (int i = 0; i < ruleCount; i++)
			{
				var rule = rules[i];
				if (AddTerm(productionTable, rule, currentList) == false)
				{
					var ruleParent = rule as SyntaxRule;
					DeriveSententialForm(productionTable, root, ruleParent, currentList, ref starts);
				}
			}

			////
			// Only after everything has been added here do we want to insert the repetition
			// rule that had been encountered before.
			if (starts != null)
			{
				for (int i = 0, count = currentList.Count; i < count; i++)
				{
					// Productions added past the recorded starts get no Repetition marker.
					if (i >= starts.Count)
					{
						break;
					}

					var production = currentList[i];
					// The marker records the span from the recorded start to the last term added,
					// and is appended after that span.
					var repetition = new Repetition(starts[i], production.Count - 1);
					production.AddTerm(repetition);
				}
			}

			if (isOptional)
			{
				// The empty branch and the repeated branch replace the original productions.
				productions.Merge(track, true);
			}
		}

		private static void AddEpsilon(ProductionList productionList)
		{
			productionList.AddTerm(Epsilon.Instance);
		}

		private static void AddEpsilon(Production production)
		{
			production.AddTerm(Epsilon.Instance);
		}

		private static bool AddTerm(
			Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals,
			SyntaxRuleBase rule,
			ProductionList list)
		{
			////
			// Can be a Terminal or NonTerminal
			var terminalRule = rule as TerminalRule;
			if (terminalRule != null)
			{
				list.AddTerm(new Terminal(terminalRule.TerminalSymbol));
				return true;
			}

			var nonTerminalRule = rule as NonTerminalRule;
			if (nonTerminalRule != null)
			{
				var nonTerminal = nonTerminals[nonTerminalRule.NonTerminalSymbol];
				list.AddTerm(nonTerminal);
				return true;
			}

			return false;
		}

		internal static void AddToHashSet<T>(
			HashSet<T> source,
			HashSet<T> destination)
		{
			if (destination != null)
			{
				destination.UnionWith(source);
			}
		}

		internal static void AddToHashSet<T>(
			T symbol,
			HashSet<T> hashSet)
		{
			if (hashSet != null)
			{
				hashSet.Add(symbol);
			}
		}

		internal static void AddToHashSet(
			HashSet<TerminalSymbol> source,
			HashSet<TerminalSymbol> destination)
		{
			AddToHashSet(source, destination, null);
		}

		internal static void AddToHashSet(
			IEnumerable<TerminalSymbol> source,
			HashSet<TerminalSymbol> destination)
		{
			AddToHashSet(source, destination, null);
		}

		internal static void AddToHashSet(
			IEnumerable<TerminalSymbol> source,
			HashSet<TerminalSymbol> destination,
			TerminalSymbol exclude)
		{
			foreach (var item in source)
			{
				if (exclude == null || item != exclude)
				{
					AddToHashSet(item, destination);
				}
			}
		}

		internal static void AddToHashSet(
			HashSet<TerminalSymbol> source,
			HashSet<TerminalSymbol> destination,
			TerminalSymbol exclude)
		{
			////
			// Simplify
			IEnumerable<TerminalSymbol> actualSource = source;
			AddToHashSet(actualSource, destination, exclude);
		}

		private static State CreateInitialState(
			ProductionTable productionTable)
		{
			var grammar = productionTable.Grammar;
			var start = grammar.EndOfStreamSymbol;

			var nts = productionTable[grammar.StartSymbolResolved];

			var prod = nts.FirstNonEpsilonProduction;

			// The first production of the augmented start symbol has to begin with a nonterminal.
			var firstTerm = prod != null ? prod[0] : null;
			var nonTerminalTerm = firstTerm as NonTerminal;

			////
			// Could be declared as a terminal symbol, but check first that it's not.
			var startNonTerminal = nonTerminalTerm != null ? nonTerminalTerm.NonTerminalSymbol : null;

			if (startNonTerminal == null)
			{
				// Grammars that are not augmented get a null initial state.
				Utilities.DebugFail("This is not an augmented grammar.");
				return null;
			}

			var lrItem = InitialLRItem.Create(nts, prod);

			var state = State.CreateInitialState(grammar);
			state.AddKernelItem(lrItem);

			return state;
		}

		internal static IList<State> CreateStates(
			ProductionTable productionTable,
			percentCompleteHandler pc,
			int pcRangeMin,
			int pcRangeMax,
			bool expandLookaheads)
		{
			bool cancel = false;

			var grammar = productionTable.Grammar;

			////
			// First create our starting state symbol
			var state = CreateInitialState(productionTable);

			StateCache allStates = new StateCache();
			allStates.Add(state);

			// The state count is unknown up front, so twice the production count is the first
			// guess. For example, 40 productions gives an estimate of 80 states.
			int estimatedStatesCount = productionTable.ProductionCount * 2;
			double percentCompleteBaseRange = pcRangeMax - pcRangeMin;
			Queue<State> pendingStates = new Queue<State>();
			pendingStates.Enqueue(state);

			LRItemHelper helper = new LRItemHelper();

			// Breadth-first over new states: CreateFollowStates enqueues only follow states that
			// did not match an existing state, so the loop ends once no new kernel sets appear or
			// the callback asks to cancel.
			while (pendingStates.Count != 0 && cancel == false)
			{
				helper.CreateFollowStates(
					pendingStates.Dequeue(),
					allStates,
					pendingStates,
					productionTable);

				if (pc != null)
				{
					////
					// Since we can't exactly know how many states there will be, simply
					// pick a slightly larger estimate than the # of productions.
					estimatedStatesCount = Math.Max(estimatedStatesCount, allStates.Count);
					var percentComplete = (int)(pcRangeMin + percentCompleteBaseRange * allStates.Count / estimatedStatesCount);

					pc(percentComplete, out cancel);
				}
			}

			// The initial kernel item gets end-of-stream as its lookahead before the spontaneous
			// and propagated lookaheads are computed, so that it can seed propagation into the
			// states reached from state zero.
			var initialItem = state.KernelItems.FirstOrDefault();
			if (initialItem != null)
			{
				initialItem.LookaheadTerms.AddTerm(new Terminal(grammar.EndOfStreamSymbol));
			}

			helper.InitializeItemsWithSpontaneouslyGeneratedLookaheads(allStates);

			// Lookahead propagation repeats until a full pass over every state adds nothing new;
			// each pass only grows finite term sets, so the loop always terminates.
			do { } while (helper.PropagateLookaheads(allStates));

			// Kernel items now carry their final lookaheads, so the full LR(1) closure is built
			// only at this point; building it earlier would copy incomplete lookahead sets.
			foreach (var s in allStates)
			{
				s.AddItems(helper.CreateLR1Closure(s.KernelItems));
			}

			// A cancelled run returns its partial states without re-indexing, so their indices are
			// not guaranteed to be contiguous.
			if (cancel)
			{
				return allStates;
			}

			////
			// Rearrange State indices unless we have cancelled.
			State.ReIndex(allStates);

			return allStates;
		}

		#endregion // Internal Methods

		#endregion // Methods

		#region Constants

		const string AugmentedStartSymbolName = "'Start";
		internal static uint LOWORD_BITS = (uint)(Math.Pow(2, 16) - 1);

		#endregion // Constants

		#region Nested Types

		internal delegate void percentCompleteHandler(int value, out bool cancel);

		internal class TermDescriptor
		{
			int index;
			Production production;
			NonTerminal nonTerminal;

			internal TermDescriptor(
				NonTerminal nonTerminal,
				Production production,
				int index)
			{
				this.nonTerminal = nonTerminal;
				this.production = production;
				this.index = index;
			}

			#region Properties

			internal NonTerminal Derivation
			{
				get
				{
					return this.nonTerminal;
				}
			}

			internal Production Production
			{
				get
				{
					return this.production;
				}
			}

			internal int Index
			{
				get
				{
					return this.index;
				}
			}

			#endregion // Properties

			#region Base Overrides

			public override string ToString()
			{
				return String.Format(
					"NonTerminal = {0}; Terminal = {1}",
					this.nonTerminal.NonTerminalSymbol.Name,
					this.production[this.index].Symbol.Name);
			}

			#endregion // Base Overrides
		}

		#region FirstTermsCache Class

		/// <summary>
		/// Caches the first terms that can begin each term.
		/// </summary>
		private class FirstTermsCache
		{
			private Dictionary<TermBase, TermCollection> firstTermsByTerm = new Dictionary<TermBase, TermCollection>();

			private TermCollection GetFirstTerms(TermBase term)
			{
				TermCollection firstTerms;
				if (this.firstTermsByTerm.TryGetValue(term, out firstTerms))
				{
					return firstTerms;
				}

				// add it before recursing so that recursive nonterminals terminate
				firstTerms = new TermCollection();
				this.firstTermsByTerm.Add(term, firstTerms);

				if (term is Terminal || term is Epsilon)
				{
					firstTerms.AddTerm(term);
					return firstTerms;
				}

				var nonTerminal = term as NonTerminal;
				if (nonTerminal != null)
				{
					foreach (Production production in nonTerminal.Productions)
					{
						firstTerms.AddTerms(this.GetFirstTerms(production, 0));
					}

					return firstTerms;
				}

				Utilities.DebugFail("Unknown Symbol.");
				// An unknown term is treated as nullable so that later terms still contribute.
				firstTerms.AddTerm(Epsilon.Instance);
				return firstTerms;
			}

			/// <summary>
			/// Returns the first terms of the given sequence of terms starting at the specified index.
			/// Epsilon is included only if every term in the sequence can derive epsilon.
			/// </summary>
			public TermCollection GetFirstTerms(List<TermBase> terms, int startIndex)
			{
				var firstTerms = new TermCollection();
				bool allDeriveEpsilon = true;
				var epsilon = Epsilon.Instance;

				for (int i = startIndex, count = terms.Count; i < count; i++)
				{
					var term = terms[i];
					var termFirstTerms = this.GetFirstTerms(term);
					firstTerms.AddTerms(termFirstTerms);

					// The scan stops at the first term that cannot vanish; later terms cannot
					// start the sequence.
					if (!termFirstTerms.Contains<TermBase>(epsilon))
					{
						allDeriveEpsilon = false;
						break;
					}
				}

				if (allDeriveEpsilon)
				{
					firstTerms.AddTerm(epsilon);
				}
				else
				{
					// Removal is needed because a nullable earlier term may have added epsilon
					// even though the sequence as a whole is not nullable.
					firstTerms.RemoveTerm(epsilon);
				}

				return firstTerms;
			}
		}

		#endregion // FirstTermsCache Class

		#region LRItem Class

		internal class LRItem
		{
			#region Member Variables

			private const char ARROW = '\u2192';
			private const char DOT = '\u2022';

			TermCollection lookaheadTerms;

			private readonly NonTerminal nonTerminal;
			private readonly Production production;
			private readonly int position = -1;
			private State state;
			private State toState;
			private State fromState;

			#endregion // Member Variables

			#region Constructor

			protected LRItem(NonTerminal nonTerminal, Production production, int position)
			{
				this.nonTerminal = nonTerminal;
				this.production = production;
				this.position = position;
			}

			#endregion // Constructor

			#region Methods

			#region Public Methods
	
			internal static LRItem Create(NonTerminal nonTerminal, Production production, int position)
			{
				position = AdjustPosition(production, position);

				return new LRItem(nonTerminal, production, position);
			}

			private static int AdjustPosition(Production production, int position)
			{
				////
				// If there is a repetition in the production, the position
				// needs to be at least the repetition start.
				var count = production.Count;
				// Only the first Repetition found scans forward; the dot is moved to at least its
				// Start, so an item never sits inside a repetition span.
				for (int i = count - 1, j = 0; j <= i; j++)
				{
					var repetition = production[j] as Repetition;
					if (repetition != null)
					{
						position = Math.Max(position, repetition.Start);
						break;
					}
				}

				return position;
			}

			////
			// Using an enummerable here to increase performance
			public IEnumerable<State> GetOriginStates(
				Dictionary<ushort, HashSet<ushort>> table,
				IList<State> allStates)
			{
				HashSet<ushort> states = null;

				// Keyed by production index; a missing entry yields an empty sequence, not null.
				if (table.TryGetValue(this.Production.Index, out states))
				{
					foreach (var stateIndex in states)
					{
						yield return allStates[(int)stateIndex];
					}
				}
			}

			public IEnumerable<TerminalSymbol> FindLookaheads(
				Grammar grammar,
				FirstTerminalsTable ffTable,
				IEnumerable<State> originStates,
				ref HashSet<LRItem> itemTrail)
			{
				////
				// Fast-track if it's an initial item
				if (this.IsInitialItem)
				{
					// The initial item gets its lookahead directly in CreateStates, so null here
					// means nothing extra is computed.
					return null;
				}

				HashSet<TerminalSymbol> lookaheadTerminals = null;

				var nonTerminalSymbol = this.NonTerminal.NonTerminalSymbol;

				// Only for RepetitionNonTerminalSymbol's, we do:
				var repetitionSymbol = nonTerminalSymbol as RepetitionNonTerminalSymbol;
				if (repetitionSymbol != null)
				{
					if (lookaheadTerminals == null)
					{
						lookaheadTerminals = new HashSet<TerminalSymbol>();
					}

					// A repetition can be followed by another pass of itself, so its own first
					// terminals are lookaheads too.
					AddToHashSet(ffTable.GetFirstTerminals(nonTerminalSymbol), lookaheadTerminals);

				}

				////
				// Now for each origin state, add the first terminals of the followers
				HashSet<Symbol> symbols = null;

				foreach (var originState in originStates)
				{
					originState.FindFollowers(nonTerminalSymbol, ref symbols, ref itemTrail);

					if (symbols != null)
					{
						foreach (var firstSymbol in symbols)
						{
							if (lookaheadTerminals == null)
							{
								lookaheadTerminals = new HashSet<TerminalSymbol>();
							}

							var terminal = ffTable.GetFirstTerminals(firstSymbol);
							AddToHashSet(terminal, lookaheadTerminals);
						}
					}
				}

				return lookaheadTerminals;
			}

			#endregion // Public Methods

			#endregion // Methods

			#region Properties

			public NonTerminal NonTerminal
			{
				get
				{
					return this.nonTerminal;
				}
			}

			public Production Production
			{
				get
				{
					return this.production;
				}
			}

			public int Position
			{
				get
				{
					return this.position;
				}
			}

			public State State
			{
				get
				{
					return this.state;
				}
			}

			public State FromState
			{
				get
				{
					return this.fromState;
				}
			}

			public State ToState
			{
				get
				{
					return this.toState;
				}
			}

			internal void SetState(State state)
			{
				this.state = state;
			}

			internal void SetToState(State state)
			{
				this.toState = state;
			}

			internal void SetFromState(State state)
			{
				this.fromState = state;
			}

			public Symbol SymbolBeforeDot
			{
				get
				{
					if (this.position == 0)
					{
						return null;
					}

					// Terms without a symbol are skipped when looking backwards.
					for (int i = this.position - 1; i >= 0; i--)
					{
						var symbol = this.production[i].Symbol;
						if (symbol != null)
						{
							return symbol;
						}
					}

					return null;
				}
			}

			public Symbol SymbolAfterDot
			{
				get
				{
					return GetSymbolAfterDot(false);
				}
			}

			public Symbol GetSymbolAfterDot(
				bool eos)
			{
				var newPos = 0;
				TermBase term = null;
				Repetition repetition = null;

				return GetFromSymbolForNextItem(eos, out newPos, out term, out repetition);
			}

			public TermBase TermBeforeDot
			{
				get
				{
					// Returns the raw term, which may be a Repetition or an epsilon.
					return this.position != 0 ? this.production[this.position - 1] : null;
				}
			}

			public TermBase TermAfterDot
			{
				get
				{
					var newPos = 0;
					TermBase term;
					Repetition repetition;

					var result = GetFromSymbolForNextItem(false, out newPos, out term, out repetition);

					return term;
				}
			}

			public Symbol GetSymbolAtPosition(int position)
			{
				TermBase term;
				return GetSymbolAtPosition(position, out term);
			}

			public Symbol GetSymbolAtPosition(int position, out TermBase term)
			{
				term = null;

				var count = production.Count;
				if (position < 0 || position >= count)
				{
					return null;
				}

				term = this.production[position];

				return term.Symbol;
			}

			public Symbol GetFromSymbolForNextItem(out int newPosition, out TermBase term)
			{
				Repetition repetition;
				return GetFromSymbolForNextItem(false, out newPosition, out term, out repetition);
			}

			public Symbol GetFromSymbolForNextItem(bool eos, out int newPosition, out TermBase term, out Repetition repetition)
			{
				term = null;
				repetition = null;

				var max = this.production.Count;
				newPosition = max;

				if (this.position >= max)
				{
					return null;
				}

				////
				// Three cases
				// 1) Rep
				// 2) NT
				// 3) T
				term = this.production[this.position];

				var repetitionTerm = term as Repetition;
				Symbol symbol = null;

				if (repetitionTerm == null)
				{
					newPosition = this.position + 1;
					symbol = term.Symbol;
				}
				else
				{
					repetition = repetitionTerm;
					// A Repetition term is followed by a term at position + 1, so the next item
					// skips both. The transition symbol is taken from the repetition's End index,
					// not from the Repetition term itself.
					newPosition = this.position + 2;
					symbol = this.production[repetitionTerm.End].Symbol;
				}

				////
				// End of stream is excluded unless explicitly requested.
				var terminalSymbol = symbol as TerminalSymbol;
				// Terminal id 3 is treated as end-of-stream, so by default no transition is made
				// on it.
				if (eos == false && terminalSymbol != null && terminalSymbol.Id == TerminalSymbol.EndOfStreamSymbolIdentifier)
				{
					return null;
				}

				return symbol;
			}

			public TermCollection LookaheadTerms
			{
				get
				{
					if (this.lookaheadTerms == null)
					{
						this.lookaheadTerms = new TermCollection();
					}

					return this.lookaheadTerms;
				}
			}

			public bool HasLookaheadTerms
			{
				get
				{
					return this.lookaheadTerms != null && this.lookaheadTerms.Count > 0;
				}
			}

			public bool HasLookahead()
			{
				if (this.lookaheadTerms == null ||
					this.lookaheadTerms.Count == 0)
				{
					return false;
				}

				if (this.lookaheadTerms.Count == 1 &&
					this.lookaheadTerms.Contains<TermBase>(Epsilon.Instance))
				{
					return false;
				}

				return true;
			}

			public IEnumerable<TerminalSymbol> GetLookaheads()
			{
				if (this.lookaheadTerms != null)
				{
					foreach (var term in this.lookaheadTerms)
					{
						var terminal = term.Symbol as TerminalSymbol;
						if (terminal == null)
						{
							continue;
						}

						yield return terminal;
					}
				}
			}

			public TermBase Term
			{
				get
				{
					// Position is clamped so an end-state item returns its last term.
					var index = Math.Min(this.position, this.production.Count - 1);
					return this.production[index];
				}
			}

			public bool IsStartState
			{
				get
				{
					return this.position == 0;
				}
			}

			public bool IsEndState
			{
				get
				{
					var max = this.production.Count;

					////
					// this is a position based on the composite of terminals + nonterminals
					if (this.position >= max)
					{
						return true;
					}

					////
					// there are cases where a production ended with something like eps,
					// or the End-of-Stream terminal.  When this is encountered, we treat it
					// the same as an end state.
					var tableIndex = this.position;

					// An item with its dot just before a trailing end-of-stream or epsilon counts
					// as complete, so a reduce or accept is produced there.
					if (tableIndex == max - 1)
					{
						var terminalSymbol = this.production[max - 1].Symbol as TerminalSymbol;
						if (terminalSymbol != null)
						{
							if (terminalSymbol.Id == TerminalSymbol.EndOfStreamSymbolIdentifier ||
								terminalSymbol.IsEpsilon)
							{
								return true;
							}
						}
					}

					var last = this.production[max - 1] as Repetition;

					////
					// Fringe case where a repetition could be the last symbol in the rule set.
					return last != null && this.position >= max - 1;
				}
			}

			public bool IsLastShift
			{
				get
				{
					// SymbolCount can differ from Count when a production holds Repetition terms.
					return this.position == this.production.SymbolCount - 1;
				}
			}

			public bool IsKernelItem
			{
				get
				{
					// A kernel item is the initial item or any item whose dot has moved; closure
					// items all have position 0.
					return this.IsInitialItem || this.position > 0;
				}
			}

			public virtual bool IsInitialItem
			{
				get
				{
					return false;
				}
			}

			public bool IsSameAs(LRItem item)
			{
				return this.IsSameAs(item, false);
			}

			public bool IsSameAs(LRItem item, bool checkToState)
			{
				if (item == null)
				{
					return false;
				}

				if (checkToState && this.toState != item.toState)
				{
					return false;
				}

				if (this.position == item.position &&
					this.nonTerminal == item.nonTerminal &&
					this.production == item.production)
				{
					if (this.HasLookaheadTerms == false)
					{
						return !item.HasLookaheadTerms;
					}

					if (item.HasLookaheadTerms == false)
					{
						return false;
					}

					// Lookaheads match only when the two id lists are equal in both length and
					// order, not when they merely intersect.
					return this.LookaheadTerms.OverlapsWith(item.LookaheadTerms);
				}

				return false;
			}

			public LRItem ToItemInNextState
			{
				get
				{
					// The target item is found by matching production and the symbol around the
					// dot.
					return toState != null ? toState.GetToItem(this) : null;
				}
			}

			#region Base Overrides

			public override string ToString()
			{
				var sb = new StringBuilder();
				ToString(sb);

				return sb.ToString();
			}

			internal void ToString(StringBuilder sb)
			{
				ToString(sb, this.NonTerminal.NonTerminalSymbol, this.Production, this.Position,
					this.FromState, this.ToState, this.lookaheadTerms);
			}

			internal static void ToString(
				StringBuilder sb,
				NonTerminalSymbol nts,
				Production production,
				int position,
				State fromState,
				State toState,
				TermCollection lookAheadTerms = null)
			{
				int? fromIndex = null;
				int? toIndex = null;

				if (fromState != null)
				{
					fromIndex = fromState.Index;
				}

				if (toState != null)
				{
					toIndex = toState.Index;
				}

				ToString(sb, nts, production, position, fromIndex, toIndex, lookAheadTerms);
			}

			internal static void ToString(
				StringBuilder sb,
				NonTerminalSymbol nts,
				Production production,
				int position,
				int? fromState,
				int? toState,
				TermCollection lookAheadTerms = null)
			{
				if (nts != null)
				{
					sb.Append(nts.Name);
					sb.Append(" ");
					sb.Append(ARROW.ToString());
				}

				var count = production.Count - 1;

				var foundPosition = false;
				for (int i = 0; i <= count; i++)
				{
					var gtTerm = production[i];

					////
					// Do not include repetions nor epsilon in display in production
					if (gtTerm is Repetition ||
						gtTerm is Epsilon)
					{
						continue;
					}

					sb.Append(" ");

					if (position == i)
					{
						foundPosition = true;
						sb.Append(DOT.ToString());
					}

					var m = gtTerm.Symbol != null ? gtTerm.Symbol.Name : gtTerm.ToString();

					sb.Append(m);
				}

				if (!foundPosition &&
					position >= 0)
				{
					sb.Append(DOT.ToString());
				}

				sb.Append(";");

				if (lookAheadTerms != null)
				{
					// Add a space before appending the lookaheads.
					//
					sb.Append(" ");

					foreach (var t in lookAheadTerms)
					{
						sb.Append(t.ToString());
						sb.Append(@"/");
					}

					// Drops the trailing "/" separator; with empty lookaheads this removes the
					// preceding space.
					sb.Remove(sb.Length - 1, 1);

					// Put a space at the end to keep it consistent.
					sb.Append(" ");
				}

				if (fromState.HasValue ||
					toState.HasValue)
				{
					sb.Append(" (");

					if (fromState.HasValue)
						sb.AppendFormat("from State[{0}]", fromState.Value);
					if (fromState.HasValue && toState.HasValue)
						sb.Append("; ");
					if (toState.HasValue)
						sb.AppendFormat("to State[{0}]", toState.Value);

					sb.Append(")");
				}
			}

			public override bool Equals(object obj)
			{
				LRItem thisItem = obj as LRItem;

				return thisItem != null && this.IsSameAs(thisItem);
			}

			public override int GetHashCode()
			{
				// The hash leaves out lookaheads, which is consistent with IsSameAs: equal items
				// have equal core fields.
				return this.position ^ this.nonTerminal.NonTerminalSymbol.Id ^ this.production.Index;
			}

			#endregion // Base Overrides

			#endregion // Properties

			#region LR0CoreComparer - Very Important

			////
			// Very important; used to allow us to effective duplicate prevention and also
			// as the core means by which we determine what the closure is for an item.
			internal class LR0CoreComparer : IEqualityComparer<LRItem>
			{
				private LR0CoreComparer()
				{
				}

				public bool Equals(
					LRItem x,
					LRItem y)
				{
					// Reference equality on nonterminal and production plus position is the LR(0)
					// core. State and lookaheads are deliberately excluded, so items differing
					// only in lookaheads collide.
					return x.nonTerminal == y.nonTerminal &&
						x.production == y.production &&
						x.position == y.position;
				}

				public int GetHashCode(
					LRItem obj)
				{
					return obj.nonTerminal.GetHashCode() ^ obj.production.GetHashCode() ^ obj.position.GetHashCode();
				}

				public static readonly LR0CoreComparer Instance = new LR0CoreComparer();
			}

			#endregion // LR0CoreComparer - Very Important
		}

		#endregion // LRItem Class

		#region LRItemHelper

		private class LRItemHelper
		{
			#region Private Cache Classes

			#region LRItemCache Class

			/// <summary>
			/// A class to hold cached items.
			/// </summary>
			/// <remarks>
			/// <p class="note"><b>Note:</b> This is less of a class that can be referred to 
			/// but instead the instances of this class are constructed and then the individual 
			/// properties  are accessed.  These properties will be properly populated for the 
			/// associated target item.</p>
			/// </remarks>
			private class LRItemCache
			{
				/// <summary>
				/// An empty cache instance.
				/// </summary>
				public static readonly LRItemHelper.LRItemCache Empty = new LRItemHelper.LRItemCache(null, null);

				/// <summary>
				/// The closure associated with the item.
				/// </summary>
				public List<LRItem> closure;

				/// <summary>
				/// Keeps track of all items in the closure whose look-ahead symbols are propagated
				/// from the associated item.
				/// </summary>
				public HashSet<LRItem> closurePropagationItems = new HashSet<LRItem>(LRItem.LR0CoreComparer.Instance);

				/// <summary>
				/// Transition symbols that contain items in their closure who's propagation source is the associated item.
				/// </summary>
				public Dictionary<Symbol, HashSet<LRItem>> propagationTransitionItems = new Dictionary<Symbol, HashSet<LRItem>>();

				/// <summary>
				/// Items in the closure of the associated item that contain spontaneous lookaheads.
				/// </summary>
				public Dictionary<Symbol, Dictionary<LRItem, TermCollection>> spontaneousLookaheadTransitionItems =
					new Dictionary<Symbol, Dictionary<LRItem, TermCollection>>();

				#region Constructor

				public LRItemCache(LRItem kernelItem, FirstTermsCache firstTerms)
				{
					if (kernelItem == null)
						return;

					// Can use the same item with a dummy as the lookahead since we're never using it for anything
					// else but building its closure graph.
					LRItem item = LRItem.Create(kernelItem.NonTerminal, kernelItem.Production, kernelItem.Position);

					// The dummy marks lookaheads inherited from the kernel item. Any closure item
					// still holding it afterwards receives the kernel's lookaheads through
					// propagation, not through spontaneous generation.
					item.LookaheadTerms.AddTerm(LRItemHelper.DummyTerm.Instance);

					this.closure = CreateClosure(item, firstTerms);

					// For each item in the closure, identify the transition symbol and whether or not the lookaheads
					// are propagated or spontaneously generated.
					for (int i = 0, count = this.closure.Count; i < count; i++)
					{
						LRItem closureItem = this.closure[i];
						TermCollection lookaheadTerms = closureItem.LookaheadTerms;

						// get the symbol after the dot
						int pos = 0;
						Symbol symbolAfterDot = null;

						if (!closureItem.IsEndState)
						{
							TermBase term;
							Repetition repetition;
							closureItem.GetFromSymbolForNextItem(false, out pos, out term, out repetition);

							if (term != null)
								symbolAfterDot = term.Symbol;
						}

						bool forPropagated = false;

						// If the lookaheads included the dummy then this item's lookaheads are propagated.
						if (lookaheadTerms.RemoveTerm(DummyTerm.Instance))
						{
							forPropagated = true;
							if (!this.closurePropagationItems.Add(closureItem))
								Utilities.DebugFail("We should have added this item.");
						}

						// If there was a symbol after the dot then identify the transition and add it
						// to the appropriate item mapping.
						if (symbolAfterDot != null)
						{
							// The origin item is keyed by the position after the dot symbol; under
							// LR0CoreComparer it matches the kernel item of the target state.
							LRItem originItem = LRItem.Create(closureItem.NonTerminal, closureItem.Production, pos);

							if (forPropagated)
							{
								HashSet<LRItem> items;

								if (!this.propagationTransitionItems.TryGetValue(symbolAfterDot, out items))
								{
									items = new HashSet<LRItem>(LRItem.LR0CoreComparer.Instance);
									this.propagationTransitionItems.Add(symbolAfterDot, items);
								}

								items.Add(originItem);
							}

							if (lookaheadTerms.Count != 0)
							{
								Dictionary<LRItem, TermCollection> spontaneousItems;

								if (!this.spontaneousLookaheadTransitionItems.TryGetValue(symbolAfterDot, out spontaneousItems))
								{
									spontaneousItems = new Dictionary<LRItem, TermCollection>(LRItem.LR0CoreComparer.Instance);
									this.spontaneousLookaheadTransitionItems.Add(symbolAfterDot, spontaneousItems);
								}

								TermCollection terms;

								if (!spontaneousItems.TryGetValue(originItem, out terms))
								{
									terms = new TermCollection();
									spontaneousItems.Add(originItem, terms);
								}

								terms.AddTerms(lookaheadTerms);
							}
						}
					}
				}

				/// <summary>
				/// Returns a collection of items in the closure for the given kernel item based on the first 
				/// terms that can immediately follow the kernel item.
				/// </summary>
				/// <param name="kernelItem">The kernel item from which to create the closure</param>
				/// <param name="firstTerms">The first terms cache.</param>
				/// <returns>A collection of items for the closure.</returns>
				private static List<LRItem> CreateClosure(LRItem kernelItem, FirstTermsCache firstTerms)
				{
					Epsilon epsilon = Epsilon.Instance;

					Dictionary<LRItem, LRItem> processedItems = new Dictionary<LRItem, LRItem>(LRItem.LR0CoreComparer.Instance);
					List<LRItem> closure = new List<LRItem>();
					Queue<LRItem> queue = new Queue<LRItem>();

					closure.Add(kernelItem);
					queue.Enqueue(kernelItem);
					processedItems.Add(kernelItem, kernelItem);

					TermCollection nextFirstTerms = null;

					while (queue.Count != 0)
					{
						// get the next item in the closure that is still being process 
						LRItem item = queue.Dequeue();

						// we need to know the symbol that is to the right of the position, but more importantly
						// we need to know where the next symbol begins (its index) so that we can get the first terminals
						// that can immediately follow after it.
						int index;
						TermBase term;
						Repetition repetition;
						item.GetFromSymbolForNextItem(false, out index, out term, out repetition);

						if (term != null)
						{
							var symbol = term.Symbol;
							var nonTerminalTerm = term as NonTerminal;
							if (nonTerminalTerm != null)
							{
								////
								// 1) Find the terms that can follow the current symbol; if they can
								// derive epsilon, the current lookaheads are included as well.
								nextFirstTerms = new TermCollection();

								nextFirstTerms.AddTerms(firstTerms.GetFirstTerms(item.Production, index));

								// Epsilon in the FIRST set means everything after the nonterminal
								// can vanish, so the current item's own lookaheads must follow it
								// as well.
								if (nextFirstTerms.RemoveTerm(epsilon))
								{
									nextFirstTerms.AddTerms(item.LookaheadTerms);
								}

								////
								// 2) Add the item in the closure (if it doesn't already exist) when each of
								// the target symbol's productions are visited.
								var nonTerminal = nonTerminalTerm;

								var productions = nonTerminal.Productions;
								for (int j = 0; j < productions.Count; j++)
								{
									var production = productions[j];
									LRItem testItem = LRItem.Create(nonTerminal, production, 0);

									LRItem existingItem;
									// Existing items are re-queued only when their lookaheads
									// actually grew; this is what guarantees that recursive
									// productions reach a fixpoint.
									if (processedItems.TryGetValue(testItem, out existingItem))
									{
										// Try to add the lookaheads of this item to it's existing counter part
										// and if it had to actually added something new then it has to get re-processed.
										if (existingItem.LookaheadTerms.AddTerms(nextFirstTerms))
											queue.Enqueue(existingItem);

										continue;
									}

									processedItems.Add(testItem, testItem);
									closure.Add(testItem);

									testItem.LookaheadTerms.AddTerms(nextFirstTerms);
									queue.Enqueue(testItem);
								}
							}
						}
					}

					return closure;
				}

				#endregion // Constructor
			}
			#endregion // LRItemCache Class

			#region DummyTerm Class

			/// <summary>
			/// A dummy terminal.
			/// </summary>
			private class DummyTerm : Terminal
			{
				private DummyTerm()
					:base(null)
				{
				}

				/// <summary>
				/// Returns the string representation of the instance
				/// </summary>
				/// <returns>String</returns>
				public override string ToString()
				{
					return "#";
				}

				public static readonly DummyTerm Instance = new DummyTerm();
			}
			#endregion // DummyTerm Class

			#endregion // Private Cache Classes

			/// <summary>
			/// Caches all LRItem closures.
			/// </summary>
			private Dictionary<LRItem, LRItemCache> cachedItems = new Dictionary<LRItem, LRItemCache>(LRItem.LR0CoreComparer.Instance);

			/// <summary>
			/// The cache that will be used to access the first terms of a production.
			/// </summary>	
			public FirstTermsCache firstTerms = new FirstTermsCache();

			private Dictionary<Symbol, List<Tuple<LRItem, int>>> itemsBySymbolAfterDot = 
				new Dictionary<Symbol, List<Tuple<LRItem, int>>>();

			/// <summary>
			/// Begins processing of a specific state.
			/// </summary>
			/// <param name="originState">The state that is being evaluated.</param>
			/// <param name="allStates">The state cache.</param>
			/// <param name="pendingStates">The pending queue.</param>
			/// <param name="productionTable">The production table.</param>
			public void CreateFollowStates(
				State originState, 
				StateCache allStates, 
				Queue<State> pendingStates, 
				ProductionTable productionTable)
			{
				List<LRItem> allItems = this.CreateLR0Closure(originState.KernelItems);

				// clear all the target collections that will be used to build the items based upon
				// the symbol the follows the position
				this.itemsBySymbolAfterDot.Clear();
				foreach(LRItem item in allItems)
				{
					// add the item to the collection based on the symbol that comes after the dot
					this.PopulateItemsBySymbolAfterDotMap(item);
				}

				// if the collections are empty then that means there is no transition state from the origin
				if(this.itemsBySymbolAfterDot.Count == 0)
					return;

				// iterate over the collections by symbol that occurs after the dot
				foreach(KeyValuePair<Symbol, List<Tuple<LRItem, int>>> kvp in this.itemsBySymbolAfterDot)
				{
					Symbol symbolAfterDot = kvp.Key;
					List<Tuple<LRItem, int>> itemAndPositions = kvp.Value;

					// make the next state and if there is one, proceed with its next pass through but
					// only if its not already in our cache
					State followState = State.FromItems(productionTable, originState, symbolAfterDot, itemAndPositions);

					// if the new state couldn't be created then its because the items did not have a valid symbol on tohse side
					// of the dot
					if(followState == null)
						continue;

					// Only states with the same FromSymbol and the same kernel cores are merged.
					// This merging of LR(1) cores is what makes the automaton LALR and not
					// canonical LR.
					State existingFollowState = allStates.FindExistingState(followState);

					// if we found one that we can use then track it
					if (existingFollowState != null)
					{
						existingFollowState.AddFromState(originState);

						// We need to update the LRItem.ToState for the items that were used to build this state.
						for (int i = 0; i < itemAndPositions.Count; i++)
							itemAndPositions[i].Item1.SetToState(existingFollowState);

						followState = existingFollowState;
					}
					else
					{
						pendingStates.Enqueue(followState);
						allStates.Add(followState);
					}

					// add the relationship between the originState, the particular symbolAfterDot, and the to-state.
					originState.AddTransitionState(symbolAfterDot, itemAndPositions[0].Item1, followState);
				}
			}

			/// <summary>
			/// Create the closure which is the full set of items based upon an initial set of items
			/// </summary>
			/// <param name="kernelItems">Initial items to start with</param>
			/// <returns>List of expanded items</returns>
			private List<LRItem> CreateLR0Closure(IEnumerable<LRItem> kernelItems)
			{
				List<LRItem> allLRItems = new List<LRItem>();
				// Items are compared by LR(0) core here, so lookaheads are ignored and each core
				// appears only once.
				HashSet<LRItem> checker = new HashSet<LRItem>(LRItem.LR0CoreComparer.Instance);

				// for each item, get the cache and produce the closure collection from the item.
				foreach (LRItem item in kernelItems)
				{
					LRItemCache cachedItem = this.GetItemCache(item);

					for (int i = 0, count = cachedItem.closure.Count; i < count; i++)
					{
						LRItem cacheItem = cachedItem.closure[i];
						// Fresh copies keep the cached closure items, and their lookaheads, from
						// being attached to or mutated by a state.
						LRItem testItem = LRItem.Create(cacheItem.NonTerminal, cacheItem.Production, cacheItem.Position);
							
						// add each item if it does not already exist
						if (checker.Add(testItem))
							allLRItems.Add(testItem);
					}
				}

				return allLRItems;
			}

			/// <summary>
			/// Returns the list of LR items based on a set of kernel items
			/// </summary>
			/// <param name="kernelItems">Initial items to start with</param>
			/// <returns>List of expanded LR(1) items</returns>
			public List<LRItem> CreateLR1Closure(IEnumerable<LRItem> kernelItems)
			{
				List<LRItem> allItems = new List<LRItem>();

				Dictionary<LRItem, LRItem> checker = new Dictionary<LRItem, LRItem>(LRItem.LR0CoreComparer.Instance);


				foreach (LRItem item in kernelItems)
				{
					LRItemCache cachedItem = this.GetItemCache(item);

					// for each LR(0) item in the cached closure build id
					for (int i = 0, count = cachedItem.closure.Count; i < count; i++)
					{
						LRItem cacheItem = cachedItem.closure[i];
						LRItem testItem = LRItem.Create(cacheItem.NonTerminal, cacheItem.Production, cacheItem.Position);

						// see if this item exists already
						LRItem existingItem;
						if (checker.TryGetValue(testItem, out existingItem) == false)
						{
							existingItem = testItem;
							checker.Add(existingItem, existingItem);
							allItems.Add(existingItem);
						}

						// add the lookaheads for this item
						existingItem.LookaheadTerms.AddTerms(cacheItem.LookaheadTerms);

						// if the item's lookaheads are propagated from the kernel item then add the
						// kernel item lookaheads to it
						if (cachedItem.closurePropagationItems.Contains(existingItem))
							existingItem.LookaheadTerms.AddTerms(item.LookaheadTerms);
					}
				}

				return allItems;
			}

			/// <summary>
			/// Returns the associated item cache
			/// </summary>
			/// <param name="item">The item from which to retrieve/create the cache.</param>
			/// <returns>An item cache.</returns>
			private LRItemCache GetItemCache(LRItem item)
			{
				LRItemCache cache;

				// see if it's cached - otherwise, create it and cache it
				if (this.cachedItems.TryGetValue(item, out cache) == false)
				{
					cache = new LRItemCache(item, this.firstTerms);
					this.cachedItems.Add(item, cache);
				}

				return cache;
			}

			/// <summary>
			/// Initialize the items with spontaneously generated lookaheads for the specified states. 
			/// </summary>
			public void InitializeItemsWithSpontaneouslyGeneratedLookaheads(IEnumerable<State> allStates)
			{
				foreach (State state in allStates)
				{
					// cache the kernel items from which to access the cache associated with each
					// kernel item and perhaps populate it's transition state with spontaneously generated lookaheads
					foreach (LRItem kernelItem in state.KernelItems)
					{
						// End-states won't have any spontaneously generated lookaheads and so don't even
						// bother checking.
						if (kernelItem.IsEndState)
							continue;

						LRItemCache cache = this.GetItemCache(kernelItem);

						foreach (var kvp in cache.spontaneousLookaheadTransitionItems)
						{
							Symbol symbolAfterDot = kvp.Key;
							Dictionary<LRItem, TermCollection> dicOriginItems = kvp.Value;

							// see if the state transition exists and if it does then see if there
							// are any spontaneously generated lookaheadds that should be populated directly
							State toState = state.GetTransitionState(symbolAfterDot);
							if (toState != null)
							{
								foreach (var kvpTerms in dicOriginItems)
								{
									// we need to find the kernel item that matches so we can populate 
									// its lookahead. since the origin items are stored by a LR0CoreComparer 
									// the instance won't be the same instance.
									LRItem toItem = toState.GetMatchingKernelItem(kvpTerms.Key);

									if (toItem == null)
										Utilities.DebugFail("Couldn't find the kernel item to populate with the spontaneous look-aheads.");
									else
										toItem.LookaheadTerms.AddTerms(kvpTerms.Value);
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Adds a reference to an appropriate symbol to item map.
			/// </summary>
			/// <param name="item">The item.</param>
			private void PopulateItemsBySymbolAfterDotMap(LRItem item)
			{
				if(item.IsEndState)
					return;

				int pos;
				TermBase term;
				Repetition repetition;
				item.GetFromSymbolForNextItem(false, out pos, out term, out repetition);

				if(term == null)
					return;

				Symbol symbolAfterDot = term.Symbol;
				List<Tuple<LRItem, int>> list;
				if(this.itemsBySymbolAfterDot.TryGetValue(symbolAfterDot, out list) == false)
				{
					list = new List<Tuple<LRItem, int>>();
					this.itemsBySymbolAfterDot.Add(symbolAfterDot, list);
				}

				list.Add(new Tuple<LRItem, int>(item, pos));
			}

			/// <summary>
			/// Propagates lookaheads across the states and returns back an indication as to whether any propagations
			/// occurred.
			/// </summary>
			/// <param name="allStates">Collection of allstates.</param>
			/// <returns>True if propagations occurred.</returns>
			public bool PropagateLookaheads(IEnumerable<State> allStates)
			{
				bool lookaheadsPropagated = false;

				// go through the states first and by kernel item to identify the propagations
				foreach (State state in allStates)
				{
					foreach (LRItem kernelItem in state.KernelItems)
					{
						// lookaheads are propagated through all non-end-states so if there are 
						// none to propagate then skip the item.
						if (kernelItem.IsEndState || kernelItem.HasLookaheadTerms == false)
							continue;

						LRItemCache cache = this.GetItemCache(kernelItem);

						// iterate over the items in the closure that propagate.
						foreach (var kvp in cache.propagationTransitionItems)
						{
							Symbol symbolAfterDot = kvp.Key;
							HashSet<LRItem> originItems = kvp.Value;

							// see if the targeted state exists
							State toState = state.GetTransitionState(symbolAfterDot);
							if (toState != null)
							{
								// we need to find the kernel item that matches so we can populate 
								// its lookahead. since the origin items are stored by a LR0CoreComparer 
								// the instance won't be the same instance.
								foreach (LRItem originItem in originItems)
								{
									LRItem toItem = toState.GetMatchingKernelItem(originItem);

									if (toItem == null)
										Utilities.DebugFail("Couldn't find the kernel item to populate with the propagated look-aheads.");
									else if (toItem.LookaheadTerms.AddTerms(kernelItem.LookaheadTerms))
										lookaheadsPropagated = true;
								}
							}
						}
					}
				}

				return lookaheadsPropagated;
			}
		}
		#endregion // LRItemHelper

		#region State Class and Supporting Classes

		#region State Class
		internal class State : List<LRItem>
		{
			private Symbol fromSymbol;
			private HashSet<State> fromStates;

			/// <summary>
			/// Adds a kernel item.
			/// </summary>
			/// <param name="kernelItem">The kernel item.</param>
			/// <remarks>
			/// <p class="body">When the kernel item is first being created the lookaheads must be
			/// populated by the caller.</p>
			/// </remarks>
			public void AddKernelItem(LRItem kernelItem)
			{
				this.kernelItemsByCore.Add(kernelItem, kernelItem);
			}

			/// <summary>
			/// Adds a transition state.
			/// </summary>
			/// <param name="symbolAfterDot">Defines the transition symbol.</param>
			/// <param name="originItem">The item in the origin state that was transformed to the 
			/// <paramref name="toState"/>.</param>
			/// <param name="toState">The state transitioned to.</param>
			public void AddTransitionState(Symbol symbolAfterDot, LRItem originItem, State toState)
			{
				Tuple<LRItem, State> states;
				// Only the first origin item per symbol is kept; its production and position feed
				// the shift or goto action.
				if (transitionStates.TryGetValue(symbolAfterDot, out states))
				{
					// We have already processed a transition for this symbol.
					return;
				}

				// store the item along with the state
				transitionStates.Add(symbolAfterDot, new Tuple<LRItem, State>(originItem, toState));
			}

			/// <summary>
			/// Returns the kernel item in this state that has the same lr(0) core as the specified item.
			/// </summary>
			/// <param name="lr0CoreItem">The item for which to find the item in this state.</param>
			/// <returns>An item that matches the core of the given item.</returns>
			public LRItem GetMatchingKernelItem(LRItem lr0CoreItem)
			{
				LRItem item;
				this.kernelItemsByCore.TryGetValue(lr0CoreItem, out item);
				return item;
			}

			/// <summary>
			/// Returns the state for the given symbol if there is a transition defined.
			/// </summary>
			/// <param name="symbol">The symbol for which to lookup the transition state</param>
			/// <returns>A state that exists for the given transition</returns>
			public State GetTransitionState(Symbol symbol)
			{
				Tuple<LRItem, State> states;
				// A missing transition is reported through DebugFail and then returns null;
				// callers skip null.
				if (transitionStates.TryGetValue(symbol, out states) == false)
				{
					Utilities.DebugFail("Couldn't find the goto state.");
					return null;
				}

				return states.Item2;
			}

			/// <summary>
			/// Populate the parse table action list.
			/// </summary>
			/// <param name="table">The action list.</param>
			public void PopulateTransitionActions(Dictionary<Symbol, ParseAction> table)
			{
				// go through each transition
				foreach (KeyValuePair<Symbol, Tuple<LRItem, State>> kvp in this.transitionStates)
				{
					Tuple<LRItem, State> states = kvp.Value;
					LRItem item = states.Item1;
					State state = states.Item2;

					// determined whether this should be a shift (goto terminal) or a goto (goto nonterminal)
					TerminalSymbol termSymbol = kvp.Key as TerminalSymbol;
					if (termSymbol != null)
						table.Add(kvp.Key, ParseAction.CreateShift(state.Index, item.Production.Index, item.Position));
					else
						table.Add(kvp.Key, ParseAction.CreateGoTo(state.Index, item.Production.Index, item.Position));
				}
			}

			/// <summary>
			/// Gets the kernel items
			/// </summary>
			public IEnumerable<LRItem> KernelItems
			{
				get
				{
					return this.kernelItemsByCore.Keys;
				}
			}

			/// <summary>
			/// Creates the initial state for the given grammar.
			/// </summary>
			/// <param name="grammar">The grammar.</param>
			/// <returns>The initial state.</returns>
			internal static State CreateInitialState(Grammar grammar)
			{
				// This special implementation of State zero lets us rely on it doing
				// the right thing.  Index = 0; everything else is null
				State state = State.Create(grammar.EpsilonSymbol);

				// By default the index is negative and is re-assigned when the states are 
				// being processed.
				//
				state.index = 0;

				return state;
			}

			/// <summary>
			/// Creates an instance of a State that transitions from a symbol.
			/// </summary>
			/// <param name="transitionFrom">The symbol being transitioned from.</param>
			/// <returns>A new state.</returns>
			public static State Create(Symbol transitionFrom)
			{
				return new State(transitionFrom);
			}			

			/// <summary>
			/// Creates an empty state.
			/// </summary>
			private State()
				: this(null)
			{
			}

			/// <summary>
			/// Creates a state whereby this was transitioned from a symbol
			/// </summary>
			/// <param name="fromSymbol">The symbol transitioned from.</param>
			private State(Symbol fromSymbol)
			{
				this.fromSymbol = fromSymbol;
			}

			/// <summary>
			/// Returns the states that transition to this one.
			/// </summary>
			public HashSet<State> FromStates
			{
				get { return this.fromStates; }
			}

			/// <summary>
			/// Returns the symbol transitioned from.
			/// </summary>
			public Symbol FromSymbol
			{
				get { return this.fromSymbol; }
			}

			/// <summary>
			/// If the state is ordered by index then this will return back the Index; Currently
			/// states are not ordered this way, so technically this index should be considered a hint.
			/// </summary>
			public int Index
			{
				get
				{
					return this.index;
				}
			}

			/// <summary>
			/// Returns true if all items in this state are end states; otherwise
			/// returns false.
			/// </summary>
			public bool IsEndState
			{
				get
				{
					foreach (LRItem item in this)
						if (item.IsEndState == false)
							return false;

					return true;
				}
			}

			internal HashSet<State> GetOriginStates(LRItem item)
			{
				HashSet<State> hashSet = null;
				HashSet<State> processed = new HashSet<State>();
				this.GetOriginStates(item, processed, ref hashSet);
				return hashSet;
			}

			private void GetOriginStates(LRItem item, HashSet<State> processed, ref HashSet<State> hashSet)
			{
				// The processed set stops cycles through FromStates in recursive grammars.
				if (processed.Add(this) == false)
					return;

				bool exists;
				// An origin state holds the production with the dot at 0. Only the first item of a
				// matching production is examined.
				if (IsOriginItem(this, item, out exists))
					AddToHashSet(this, ref hashSet);

				if (exists == false)
					return;

				// Check if it's an origin state for the item
				if (this.fromStates == null ||
					this.fromStates.Count == 0)
				{
					return;
				}

				foreach (var state in this.fromStates)
				{
					var isOrigin = IsOriginItem(state, item, out exists);
					if (exists == false)
						continue;

					if (isOrigin)
					{
						AddToHashSet(state, ref hashSet);
						continue;
					}

					state.GetOriginStates(item, processed, ref hashSet);
				}
			}

			private static bool IsOriginItem(State state, LRItem item, out bool exists)
			{
				exists = false;
				foreach (LRItem otherItem in state)
				{
					if (otherItem.Production != item.Production)
						continue;

					exists = true;
					return otherItem.Position == 0;
				}

				return false;
			}

			private static void AddToHashSet(State state, ref HashSet<State> hashSet)
			{
				if (hashSet == null)
					hashSet = new HashSet<State>();
				else if (hashSet.Contains(state))
					return;

				hashSet.Add(state);
			}

			public void FindFollowers(NonTerminalSymbol symbol, ref HashSet<Symbol> list, ref HashSet<LRItem> itemTrail)
			{
				var processed = new HashSet<Tuple<State, NonTerminalSymbol>>();
				FindFollowers(processed, symbol, ref list, ref itemTrail);
			}

			public void FindFollowers(HashSet<Tuple<State, NonTerminalSymbol>> processed, NonTerminalSymbol symbol, 
				ref HashSet<Symbol> list, ref HashSet<LRItem> itemTrail)
			{
				var syms = new List<NonTerminalSymbol>();
				syms.Add(symbol);

				List<NonTerminalSymbol> prevNonTerminalRepetitions = null;
				while (syms.Count > 0)
					FindFollowers(processed, ref list, ref itemTrail, ref syms, ref prevNonTerminalRepetitions);

				// Followers not found in this state are looked up in every predecessor state.
				if (prevNonTerminalRepetitions == null)
					return;

				if (this.fromStates == null)
					return;

				foreach (var s in prevNonTerminalRepetitions)
				{
					foreach (var state in this.fromStates)
					{
						state.FindFollowers(processed, s, ref list, ref itemTrail);
					}
				}
			}

			private void FindFollowers(
				HashSet<Tuple<State, NonTerminalSymbol>> processed,
				ref HashSet<Symbol> list, 
				ref HashSet<LRItem> itemTrail,
				ref List<NonTerminalSymbol> forThisState,
				ref List<NonTerminalSymbol> forPreviousState)
			{
				List<NonTerminalSymbol> local = new List<NonTerminalSymbol>(forThisState);
				forThisState.Clear();

				var i = this.Index;

				foreach (var syms in local)
				{
					var lookup = new Tuple<State, NonTerminalSymbol>(this, syms);

					// combination of "state and nonterminalsymbol" (symbolToTest) must be unique, otherwise,
					// we choose to not process--this should mean that the same route through the states that we expect
					// to be finite has already been done 
					if (processed.Add(lookup) == false)
					{
						continue;
					}

					var trail = GetTransitioningItems(syms);

					// The nonterminal has no transition here, so its followers must be sought in
					// the predecessor states.
					if (trail == null)
					{
						if (forPreviousState == null)
							forPreviousState = new List<NonTerminalSymbol>();

						forPreviousState.Add(syms);
						continue;
					}

					foreach (var item in trail)
					{
						// The symbol after the nonterminal is the follower. If there is none, the
						// nonterminal ends its production, and the followers of the enclosing
						// nonterminal apply, queued for another round in this state.
						var symbolAfterder = item.GetSymbolAtPosition(item.Position + 1);

						if (symbolAfterder != null)
						{
							AddSymbol(symbolAfterder, ref list);

							if (itemTrail != null)
							{
								itemTrail.Add(item);
							}
						}
						else
						{
							forThisState.Add(item.NonTerminal.NonTerminalSymbol);

							if (itemTrail != null)
							{
								itemTrail.Add(item);
							}
						}
					}
				}

				// Symbols that were already processed in this pass are handed to the previous states.
				if (forThisState.Count > 0)
				{
					// A nonterminal re-queued in the same round would loop forever, so it moves to
					// the predecessor list. The loop runs backwards so RemoveAt does not shift
					// unvisited entries.
					for (var j = forThisState.Count - 1; j >= 0; j--)
					{
						var el = forThisState[j];
						if (local.Contains(el))
						{
							if (forPreviousState == null)
								forPreviousState = new List<NonTerminalSymbol>();

							forPreviousState.Add(el);
							forThisState.RemoveAt(j);
						}
					}
				}
			}

			private static void AddSymbol(Symbol symbol, ref HashSet<Symbol> list)
			{
				if (list == null)
				{
					list = new HashSet<Symbol>();
				}

				list.Add(symbol);
			}

			public void AddFromState(State state)
			{
				if (this.fromStates == null)
				{
					this.fromStates = new HashSet<State>();
				}

				if (this.fromStates.Contains(state))
				{
					return;
				}

				this.fromStates.Add(state);
			}

			private void AddToHashSet(Symbol symbol, ref HashSet<Symbol> hashSet)
			{
				if (hashSet == null)
				{
					hashSet = new HashSet<Symbol>();
				}

				LALRParserGenerator.AddToHashSet<Symbol>(symbol, hashSet);
			}

			/// <summary>
			/// Returns the items that match a particular transition.
			/// </summary>
			/// <param name="transition">The symbol being transitioned to.</param>
			/// <returns>A collection of the LRItems that should be transitioned to the next state.</returns>
			public IEnumerable<LRItem> GetTransitioningItems(Symbol transition)
			{
				if (transition == null)
				{
					return null;
				}

				HashSet<LRItem> list;
				if (!this.transitioningItemsBySymbol.TryGetValue(transition, out list))
				{
					return null;
				}

				return list;
			}

			/// <summary>
			/// Returns the items marked as end state.
			/// </summary>
			public IEnumerable<LRItem> EndStateItems
			{
				get
				{
					foreach (LRItem item in this)
					{
						if(item.IsEndState)
							yield return item;
					}
				}
			}

			/// <summary>
			/// Returns the items marked as start state.
			/// </summary>
			public IEnumerable<LRItem> StartStateItems
			{
				get
				{
					foreach (LRItem item in this)
					{
						if (item.IsStartState)
							yield return item;
					}

				}
			}

			/// <summary>
			/// Adds an item to the state.
			/// </summary>
			/// <param name="item">The item to add</param>
			public void AddItem(LRItem item)
			{
				this.AddItem(item, false);
			}

			/// <summary>
			/// Adds an item to the state.
			/// </summary>
			/// <param name="item">The item to add.</param>
			/// <param name="checkToState">Whether to check the to-state when determining if the item exists.</param>
			public void AddItem(LRItem item, bool checkToState)
			{
				////
				// we can have scenarios where an item may not be added as it's
				// a duplicate.  
				if (this.ItemExists(item, 0, checkToState))
				{
					return;
				}

				this.Add(item);

				////
				// attach back-reference
				item.SetState(this);

				////
				// Store it 
				this.itemsByLR0Core[item] = item;

				////
				// store by the symbol after the position
				var symbol = item.SymbolAfterDot;

				if (symbol != null)
				{
					HashSet<LRItem> list;
					if (!this.transitioningItemsBySymbol.TryGetValue(symbol, out list))
					{
						list = new HashSet<LRItem>();
						this.transitioningItemsBySymbol.Add(symbol, list);
					}

					list.Add(item);
				}
			}

			/// <summary>
			/// Adds a collection of items.
			/// </summary>
			/// <param name="items">The collection of items to add.</param>
			public void AddItems(IEnumerable<LRItem> items)
			{
				this.AddItems(items, false);
			}

			/// <summary>
			/// Adds a collection of items.
			/// </summary>
			/// <param name="items">The collection of items to add.</param>
			/// <param name="checkToState">Whether to check the to-state when determining if the item exists.</param>
			public void AddItems(IEnumerable<LRItem> items, bool checkToState)
			{
				foreach (LRItem item in items)
				{
					this.AddItem(item, checkToState);
				}
			}

			public void RemoveItemAt(int index)
			{
				var item = this[index];

				////
				// Remove the item from all cached collections
				this.itemsByLR0Core.Remove(item);

				var symbol = item.SymbolAfterDot;

				HashSet<LRItem> transitioningItems;
				if (symbol != null && this.transitioningItemsBySymbol.TryGetValue(symbol, out transitioningItems))
				{
					transitioningItems.Remove(item);

					if (transitioningItems.Count == 0)
						this.transitioningItemsBySymbol.Remove(symbol);
				}

				this.RemoveAt(index);
			}

			public bool DoesMatch(State existingState)
			{
				var trackList = this.kernelItemsByCore.Keys;
				var trackListCount = trackList.Count;

				// Equal kernel counts plus every core present means the kernel core sets are
				// equal, and lookaheads are ignored.
				if (existingState.kernelItemsByCore.Count != trackListCount)
				{
					return false;
				}

				foreach (LRItem item in trackList)
				{
					if (existingState.kernelItemsByCore.ContainsKey(item) == false)
					{
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// Returns back true if the item exists in this state.
			/// </summary>
			/// <param name="item">The item to look for.</param>
			/// <returns>True if the item exists; otherwise returns false.</returns>
			/// <remarks>
			/// <p class="note"><b>Note:</b> This is a convenience method that delegates to <see cref="ItemExists(LRItem, int, bool)"/> 
			/// with a starting index of zero.</p>
			/// </remarks>
			public bool ItemExists(LRItem item)
			{
				return this.ItemExists(item, 0, false);
			}

			/// <summary>
			/// Returns back true if the item exists in this state.
			/// </summary>
			/// <param name="item">The item to look for.</param>
			/// <param name="startAt">The index of the item to check first.</param>
			/// <param name="checkToState">Whether to check the to-state when determining if the item exists.</param>
			/// <returns>True if the item exists; otherwise returns false.</returns>
			private bool ItemExists(LRItem item, int startAt, bool checkToState)
			{
				LRItem existingItem;
				return this.ItemExists(item, startAt, checkToState, out existingItem);
			}

			/// <summary>
			/// Returns back true if the item exists in this state.
			/// </summary>
			/// <param name="item">The item to look for.</param>
			/// <param name="startAt">The index of the item to check first.</param>
			/// <param name="checkToState">Whether to check the to-state when determining if the item exists.</param>
			/// <param name="existingItem">The existing item or null if one isn't found.</param>
			/// <returns>True if the item exists; otherwise returns false.</returns>
			private bool ItemExists(LRItem item, int startAt, bool checkToState, out LRItem existingItem)
			{
				existingItem = null;

				var count = this.Count;

				////
				// check starting at the index specified
				if (startAt >= count)
				{
					return false;
				}

				if (checkToState == false)
				{
					// The fast path ignores startAt apart from the bounds check above.
					return this.itemsByLR0Core.TryGetValue(item, out existingItem);
				}

				// First check the indicated item
				existingItem = this[startAt];
				if (existingItem.IsSameAs(item, checkToState))
				{
					return true;
				}

				// Then check the other items
				for (int i = 0; i < count; i++)
				{
					if (i == startAt)
					{
						continue;
					}

					existingItem = this[i];
					if (existingItem.IsSameAs(item, checkToState))
					{
						return true;
					}
				}

				existingItem = null;
				return false;
			}

			/// <summary>
			/// Returns the string representation.
			/// </summary>
			/// <returns>The string representation of the state.</returns>
			public override string ToString()
			{
				var sb = new StringBuilder();
				this.ToString(sb);
				return sb.ToString();
			}

			public void ToString(StringBuilder sb)
			{
				if (this.fromStates == null || this.fromSymbol == null)
				{
					sb.AppendLine(String.Format("State[{0}]:", this.index));
				}
				else
				{
					sb.Append(String.Format(
						"State[{0}]: from symbol '{1}'; ",
						this.index,
						this.fromSymbol.Name));

					sb.Append("states ");

					var first = true;
					foreach (var state in this.fromStates)
					{
						if (first)
						{
							first = false;
						}
						else
						{
							sb.Append(", ");
						}

						sb.Append(state.Index);
					}

					sb.Append(")");
					sb.AppendLine();
				}

				foreach (LRItem item in this)
				{
					sb.Append("\t");
					sb.AppendLine(item.ToString());
				}
			}

			public State GoTo(Symbol symbol, ProductionTable table)
			{
				Production p = null;
				ushort position = 0;

				return this.GoTo(symbol, table, out p, out position);
			}

			/// <summary>
			/// Returns back a state that transitions directly from this one.
			/// </summary>
			/// <param name="symbol">The transition symbol.</param>
			/// <returns>The state transitioned to or null.</returns>
			public State GoTo(Symbol symbol, ProductionTable table, out Production production, out ushort position)
			{
				production = null;
				position = 0;

				if (symbol == null)
					return null;

				foreach (LRItem item in this)
				{
					var toState = item.ToState;
					// The first item whose target state was entered on this symbol decides the
					// result; production and position come from that item.
					if (toState != null && toState.FromSymbol == symbol)
					{
						var nonTerminalSymbol = item.NonTerminal.NonTerminalSymbol;

						production = item.Production;
						position = (ushort)item.Position;

						return toState;
					}
				}

				return null;
			}

			public static State FromItems(ProductionTable productionTable, State fromState, Symbol fromSymbol, List<Tuple<LRItem, int>> itemAndPositions)
			{
				State state = State.Create(fromSymbol);
				state.AddFromState(fromState);

				for (int i = 0, count = itemAndPositions.Count; i < count; i++)
				{
					LRItem origItem = itemAndPositions[i].Item1;

					// End States can't be follow states and will have already been handled via the previous item item which was not the end state.
					if (origItem.IsEndState)
						continue;

					// get the symbold after the dot
					int pos = 0;
					TermBase term = null;
					origItem.GetFromSymbolForNextItem(out pos, out term);

					// a term must be after the dot otherwise we should have found an end state
					if (term == null)
					{
						return null;
					}

					// set the to state for the item to the new state
					origItem.SetToState(state);

					// create the item for this state.
					LRItem item = LRItem.Create(origItem.NonTerminal, origItem.Production, pos);
					item.SetFromState(fromState);

					state.AddKernelItem(item);
				}

				// A state with no kernel items would match any empty candidate, so null is
				// returned and the caller skips it.
				if (state.kernelItemsByCore.Count == 0)
				{
					Utilities.DebugFail("Something is wrong here.");
					return null;
				}

				return state;
			}

			public LRItem GetToItem(LRItem fromItem)
			{
				foreach (LRItem item in this)
				{
					if (fromItem.Production == item.Production &&
						fromItem.SymbolAfterDot == item.SymbolBeforeDot)
					{
						return item;
					}
				}

				return null;
			}

			public LRItem GetFromItem(LRItem toItem)
			{
				foreach (LRItem item in this)
				{
					if (toItem.Production == item.Production &&
						toItem.SymbolBeforeDot == item.SymbolAfterDot)
					{
						return item;
					}
				}

				return null;
			}

			////
			// Returns the first state that contains the item the given item goes to.
			public static State GetToState(LRItem fromItem, List<State> allStates)
			{
				foreach (var state in allStates)
				{
					var candidate = state.GetToItem(fromItem);
					if (candidate != null)
					{
						return state;
					}
				}

				return null;
			}

			/// <summary>
			/// Reindexes the index values for a given collection of states.
			/// </summary>
			/// <param name="states">The collection of states to re-index</param>
			public static void ReIndex(IEnumerable<State> states)
			{
				int next = 0;
				foreach (State s in states)
				{
					s.index = next;

					next++;
				}
			}
			#region Member Variables

			private int index = -1;
			private Dictionary<LRItem, LRItem> kernelItemsByCore = new Dictionary<LRItem, LRItem>(LRItem.LR0CoreComparer.Instance);
			private Dictionary<Symbol, Tuple<LRItem, State>> transitionStates = new Dictionary<Symbol, Tuple<LRItem, State>>();
			private Dictionary<Symbol, HashSet<LRItem>> transitioningItemsBySymbol = new Dictionary<Symbol, HashSet<LRItem>>();
			private Dictionary<LRItem, LRItem> itemsByLR0Core = new Dictionary<LRItem, LRItem>(LRItem.LR0CoreComparer.Instance);
			#endregion //Member Variables
		}

		#endregion // State Class

		#region StateCache Class

		/// <summary>
		/// A collection of states that provides access to the from state symbol.
		/// </summary>
		private class StateCache : IList<State>
		{
			#region Member Variables

			private List<State> _states = new List<State>();
			private Dictionary<Symbol, List<State>> _statesByFromSymbol = new Dictionary<Symbol, List<State>>();

			#endregion //Member Variables

			#region IList Members
			int IList<State>.IndexOf(State item)	{ return _states.IndexOf(item); }

			void IList<State>.Insert(int index, State item) { _states.Insert(index, item); }

			void IList<State>.RemoveAt(int index)
			{
				this.OnItemRemoving(_states[index]);
				_states.RemoveAt(index);
			}

			public State this[int index]
			{
				get
				{
					return _states[index];
				}
				set
				{
					// Replacing an entry keeps the by-symbol index in step; assigning the same
					// state again is a no-op.
					if (_states[index] == value)
						return;

					this.OnItemRemoving(_states[index]);
					this.OnItemAdding(value);
					_states[index] = value;
				}
			}

			#endregion // IList Members

			#region ICollection<State> Members

			public void Add(State item)
			{
				this.OnItemAdding(item);
				_states.Add(item);
			}

			/// <summary>
			/// Clear, Insert and the explicit enumerators bypass the by-symbol index, so after
			/// Clear or Insert that index can disagree with the list.
			/// </summary>
			void ICollection<State>.Clear() { _states.Clear(); }

			bool ICollection<State>.Contains(State item) { return _states.Contains(item); }

			void ICollection<State>.CopyTo(State[] array, int arrayIndex) {	_states.CopyTo(array, arrayIndex); }

			public int Count { get { return _states.Count; } }

			bool ICollection<State>.IsReadOnly { get { return ((ICollection<State>)_states).IsReadOnly; } }

			bool ICollection<State>.Remove(State item)
			{
				this.OnItemRemoving(item);
				return _states.Remove(item);
			}

			#endregion ICollection<State> Members

			#region IEnumerable<State> Members
			IEnumerator<State> IEnumerable<State>.GetEnumerator() { return _states.GetEnumerator(); }

			#endregion IEnumerable<State> Members

			#region IEnumerable Members
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {	return _states.GetEnumerator(); }

			#endregion // IEnumerable Members

			/// <summary>
			/// Adds the specified states to the collection.
			/// </summary>
			/// <param name="states">The states to add.</param>
			public void AddRange(IEnumerable<State> states)
			{
				foreach (State state in states)
				{
					this.Add(state);
				}
			}

			/// <summary>
			/// Returns back a state that matches the core of the kernel items of the first parameter
			/// and has the same FromSymbol.
			/// </summary>
			/// <param name="state">The state to find.</param>
			/// <returns>An existing state or null if one wasn't found.</returns>
			public State FindExistingState(State state)
			{
				List<State> states;
				// Only states entered on the same symbol can match, which limits the kernel
				// comparisons.
				if (_statesByFromSymbol.TryGetValue(state.FromSymbol, out states))
				{
					foreach (var state2 in states)
					{
						if (state.DoesMatch(state2))
						{
							return state2;
						}
					}
				}

				return null;
			}

			private void OnItemAdding(State state)
			{
				List<State> states;
				if (_statesByFromSymbol.TryGetValue(state.FromSymbol, out states) == false)
				{
					states = new List<State>();
					_statesByFromSymbol.Add(state.FromSymbol, states);
				}

				states.Add(state);
			}

			private void OnItemRemoving(State state)
			{
				List<State> states;
				if(_statesByFromSymbol.TryGetValue(state.FromSymbol, out states))
				{
					states.Remove(state);

					if(states.Count == 0)
						_statesByFromSymbol.Remove(state.FromSymbol);
				}
			}
		}

		#endregion // StateCache Class

		#endregion // State Class and Supporting Classes

		#endregion // Nested Types
	}

}
