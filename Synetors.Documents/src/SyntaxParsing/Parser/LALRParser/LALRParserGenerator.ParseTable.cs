namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal static partial class LALRParserGenerator
	{
		#region Nested Types

		#region LALRParseTableGenerator

		internal static class LALRParseTableGenerator
		{
			#region Methods

			#region Public Methods

			internal static LALRParseTable CreateLALRParseTable(
				ProductionTable productionTable,
				FirstTerminalsTable firstAndFollowTable,
				IList<State> states,
				percentCompleteHandler pc,
				out HashSet<Conflict> conflicts,
			bool allowConflicts = true)
			{
				ParseState[] statesFinal = null;

				List<AmbiguousParseAction> ambiguousActions = null;
				int[] table = null;

				conflicts = null;

				var grammar = productionTable.Grammar;

				var productions = productionTable.Table.Values;
				var nonTermSymbols = productionTable.Table.Keys;

				#region ProductionTable: Major Caching/Caching Prep

				// The production lookup array is passed unchanged into the final table.
				table = productionTable.CreateProductionLookup();
				#endregion // ProductionTable: Major Caching/Caching Prep

				#region Computing 'Cache'
				var actions = new List<Dictionary<Symbol, ParseAction>>();

				////
				// Add a new action collection per state; this begins the process
				// of reliably figuring out when parse actions have to be merged
				Dictionary<Symbol, ParseAction> buflet = null;
				foreach (var state in states)
				{
					buflet = new Dictionary<Symbol, ParseAction>();
					actions.Add(buflet);
				}

				////
				// Populate cache with shifts - especially for "ambiguous" cases - prior to the rest of the actions
				foreach (var state in states)
				{
					// This relies on ReIndex having made each Index equal to the state's position
					// in the list.
					buflet = actions[state.Index];

					state.PopulateTransitionActions(buflet);
				}

				foreach (var state in states)
				{
					buflet = actions[state.Index];

					////
					// When conflicts are allowed, the reduce actions are collected first so that
					// overlapping actions can be combined into ambiguous actions afterwards.
					List<System.Tuple<TerminalSymbol, ParseAction>> bufletList = null;
					if (allowConflicts)
					{
						bufletList = new List<System.Tuple<TerminalSymbol, ParseAction>>();
					}

					foreach (var item in state.EndStateItems)
					{
						////
						// These are 'null'; doesn't have anywhere to go, so ignore
						if (item.Production.IsEpsilon)
						{
							continue;
						}

						var nonTerminalSymbol = item.NonTerminal.NonTerminalSymbol;
						var isStartSymbol = nonTerminalSymbol.IsStartSymbolResolved;

						var lookaheads = item.GetLookaheads();
						if (isStartSymbol)
						{
							////
							// We can pre-optimize if we are dealing with the start symbol - it's
							// always ACCEPT.  No need to analyze/cache anything else; it
							// already is legally impossible to have any conflicts on this path
							buflet.Add(grammar.EndOfStreamSymbol, ParseAction.CreateAccept(state.Index));
						}
						else
						{
							foreach (var lookahead in lookaheads)
							{
								if (allowConflicts)
								{
									var testThis = ParseAction.CreateReduce(nonTerminalSymbol, item.Production.Index);
									bufletList.Add(new Tuple<TerminalSymbol, ParseAction>(lookahead, testThis));
								}
								else if (buflet.ContainsKey(lookahead))
								{
									////
									// A lookahead that is one of the nonterminal's first terminals can be an
									// expected overlap; otherwise (or for repetitions) it is logged as a conflict.
									if (nonTerminalSymbol is RepetitionNonTerminalSymbol
										|| !firstAndFollowTable.FirstTerminals[nonTerminalSymbol].Contains(lookahead))
									{
										var conflictingAction = buflet[lookahead];

										LogConflict(nonTerminalSymbol, lookahead, state, conflictingAction, item, ref conflicts);
									}
								}
								else
								{
									var actionForNonTerminalItem = ParseAction.CreateReduce(nonTerminalSymbol, item.Production.Index);
									buflet.Add(lookahead, actionForNonTerminalItem);
								}
							}
						}
					}

					if (bufletList != null && bufletList.Count != 0)
					{
						// A lone reduce on a free terminal is added directly with no ambiguity.
						if (bufletList.Count == 1 && !buflet.ContainsKey(bufletList[0].Item1))
						{
							buflet.Add(bufletList[0].Item1, bufletList[0].Item2);
						}
						else
						{
							////
							// Group all actions by terminal; a terminal with more than one action
							// gets an ambiguous action.
							var actionsByTerminal = new Dictionary<TerminalSymbol, List<long>>();

							foreach (var pair in bufletList)
							{
								var terminal = pair.Item1;
								var reduceAction = pair.Item2;
								ParseAction? existingAction = null;
								List<long> terminalActions = null;

								if (!actionsByTerminal.TryGetValue(terminal, out terminalActions))
								{
									terminalActions = new List<long>();
									actionsByTerminal.Add(terminal, terminalActions);
								}

								// An existing shift or goto is taken out and becomes the first
								// candidate of the ambiguous list. It is then removed, so it is
								// counted once even when several reduces share the terminal.
								if (buflet.ContainsKey(terminal))
								{
									existingAction = buflet[terminal];
									buflet.Remove(terminal);
								}

								if (existingAction.HasValue)
								{
									terminalActions.Add((long)ParseAction.ToULong(existingAction.Value));
								}

								terminalActions.Add((long)ParseAction.ToULong(reduceAction));
							}

							foreach (var kv in actionsByTerminal)
							{
								// A terminal with exactly one collected action gets a plain action
								// again.
								if (kv.Value.Count == 1)
								{
									buflet.Add(kv.Key, ParseAction.FromULong((ulong)kv.Value[0]));
								}
								else
								{
									var ambiguousAction = new AmbiguousParseAction(kv.Value.ToArray());

									if (ambiguousActions == null)
									{
										ambiguousActions = new List<AmbiguousParseAction>(actionsByTerminal.Count);
									}

									var ambiguousIndex = ambiguousActions.Count;
									ambiguousActions.Add(ambiguousAction);

									// The ambiguous action stores an index into the shared list;
									// the cast limits this to 65535 entries.
									var ambiguousParseAction = ParseAction.CreateAmbiguous((ushort)ambiguousIndex);
									buflet.Add(kv.Key, ambiguousParseAction);
								}
							}
						}
					}
				}
				#endregion // Computing 'Cache'

				#region Derive Final Data Set From Cache
				////
				// Now that we've saved off data into a flexible cache, let's generate the final output
				// and return things back.
				var finalParseState = new List<ParseState>(actions.Count);
				// Final states keep the same order as the action list, which follows state Index.
				foreach (var act in actions)
				{
					var ps = new ParseState(act);
					finalParseState.Add(ps);
				}
				statesFinal = finalParseState.ToArray();

				// A null ambiguity array means the table has no ambiguous actions.
				return new LALRParseTable(statesFinal, table, ambiguousActions == null ? null : ambiguousActions.ToArray());
				#endregion // Derive Final Data Set From Cache
			}

			private static void LogConflict(
				NonTerminalSymbol nonTerminal,
				TerminalSymbol terminal,
				State state,
				ParseAction conflictingAction,
				LRItem item,
				ref HashSet<Conflict> conflicts)
			{
				if (conflicts == null)
					conflicts = new HashSet<Conflict>();

				var iterationStateInstance = new Conflict(nonTerminal, terminal, state, conflictingAction, item);

				// Conflict equality decides which entries are duplicates.
				if (conflicts.Contains(iterationStateInstance) == false)
				{
					conflicts.Add(iterationStateInstance);
				}
			}
			#endregion // Public Methods

			#endregion // Methods
		}

		#endregion // LALRParseTableGenerator
		#endregion
	}
}
