#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Synetors.Documents;
using Synetors.SyntaxParsing.Parser;
using Synetors.SyntaxParsing.Internal;
using System.Text;

#endregion

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	/// <summary>
	/// Holds the LR stack as a flat list of syntax nodes; each node's ParseData holds the state it
	/// was pushed from, so the state after any pop is recovered from the new top node rather than
	/// kept in a separate state stack.
	/// </summary>
	internal class ParseStack
	{
		private LALRParser parser;

		// Tracks the index of the error node or nodes (if more than one, they're chained together) 
		// followed by a count of how many there are.
		private Stack<UShortPair> errorNodes;

		private List<ISyntaxNode> list = new List<ISyntaxNode>();

		// The state info does not belong to any symbol on the stack.
		// Instead it belongs to a potential transition at the node 
		// that is before the parse artifacts currently on the stack.
		private ushort currentStateId;
		private ushort currentSymbolId;

		// track how many times we make the exact call to HandleError().
		private int consecutiveErrorCount;

		internal ParseStack(LALRParser parser)
		{
			this.parser = parser;
		}

		/// <summary>
		/// Prepare the element stack to continue a biased-incremental parse.
		/// </summary>
		/// <param name="tree">The SyntaxTree.</param>
		/// <param name="change">The change being made.</param>
		/// <param name="newSnapshot">The new document snapshot.</param>
		/// <param name="charPos">Returns the char position where this change begins.</param>
		/// <param name="lastToken">The last token.</param>
		internal void InitializeFrom(SyntaxTree tree, TextChange change, TextDocumentSnapshot newSnapshot, out int charPos, out Token? lastToken)
		{
			charPos = change.Offset;

			TerminalSyntaxNode terminalNode = null;
			int delta = change.LengthDelta;

			// RecreateStack moves charPos forward past the terminal node, so charPos is the resume
			// position against the new text once this returns.
			RecreateStack(tree, newSnapshot, delta, ref charPos, out lastToken, out terminalNode);

			// The current state is the target of the transition taken on the last terminal node,
			// which lets the parse continue as if every node before the edit had just been
			// shifted.
			var parseData = GetParseData(parser.ParseTable, terminalNode);
			currentStateId = parseData.ToState;
		}

		private void NormalizeCharPos(SyntaxTree tree, TextDocumentSnapshot newSnapshot, int delta, ref int charPos)
		{
			// If the offset at charPos is a whitespace token, move backwards to a 
			// non-whitespace token before calling GetNodesBeforeEditPoint since 
			// all nodes get lumped into a bunch of whitespace nodes at the end.
			// This can happen if you hit backspace after whitespace.
			//
			if (charPos == 0)
				return;

			TextDocumentSnapshot oldSnapshot = tree.Snapshot;

			Token oldToken = oldSnapshot.TokenFromOffset(charPos - 1);
			Token newToken = newSnapshot.TokenFromOffset(charPos - 1);

			// Only when the token before the edit starts at the same offset in both snapshots is
			// charPos pulled back, first to that token's start and then one more character,
			// clamped at zero.
			if (oldToken.OverallOffset == newToken.OverallOffset)
			{
				charPos = oldToken.OverallOffset;
				charPos = Math.Max(0, charPos - 1);

				var tokens = oldSnapshot.GetTokens(
					charPos,
					parser.IsSignificant,
					true);

				// Only the first significant token from the pulled-back offset is needed, so the
				// loop stops after one item; if there is none, charPos keeps the value it was
				// given above.
				foreach (Token newOffsetToken in tokens)
				{
					charPos = newOffsetToken.OverallOffset;
					break;
				}
			}
		}

		private void RecreateStack(SyntaxTree tree, TextDocumentSnapshot newSnapshot, int delta, ref int charPos, out Token? lastToken, out TerminalSyntaxNode terminalNode)
		{
			// This has to run before the terminal lookup, since the lookup and the node collection
			// both use the normalized offset against the old tree.
			NormalizeCharPos(tree, newSnapshot, delta, ref charPos);

			// If the parse was not done incrementally, we would push symbols onto the stack
			// until we reach the symbol that comes before the charPos.  Since the parse was
			// already done, instead of doing it again, we can extract the elements from 
			// the parse tree which already define what state the stack should be in.
			//

			SyntaxNode theNode = tree.TerminalNodeFromOffset(charPos, true);

			terminalNode = theNode.NodeInternal as TerminalSyntaxNode;

			// The list is replaced on the next line, so clearing it here only releases the old
			// contents.
			list.Clear();

			// We want the nodes before the terminal node
			list = GetNodesBeforeEditPoint(parser.ParseTable, tree, charPos);

			// add the terminal node after the collected nodes unless it is already the last one.
			if (list.Count == 0 || list[list.Count - 1] != terminalNode)
				list.Add(terminalNode);

			// also, return the last token used so we only need to seek in one direction
			lastToken = tree.Snapshot.TokenFromOffset(charPos);

			// we need to set the charpos here since we used it against the old parse tree and
			// all nodes were taken from the parse tree, so we need to set this up for subsequent
			// use against the new parse tree.
			charPos += terminalNode.Length;
		}

		/// <summary>
		/// Will walk up and down the node tree to collect the nodes to the left of charPos.  We need this
		/// both for the error handling and for incremental parsing.
		/// </summary>
		private static List<ISyntaxNode> GetNodesBeforeEditPoint(LALRParseTable parseTable, SyntaxTree tree, int charPos)
		{
			List<ISyntaxNode> list = new List<ISyntaxNode>();
			int currentStart = 0;
			int currentEnd = 0;

			GetNodesBeforeEditPoint(parseTable, tree.RootNode, charPos, list, ref currentStart, ref currentEnd);

			return list;
		}

		/// <summary>
		/// Walks children in order and adds whole nodes that end strictly before charPos, going
		/// down only into nodes that cross it; currentEnd is shared by ref across recursion so a
		/// child that starts inside a node already collected is skipped.
		/// </summary>
		private static void GetNodesBeforeEditPoint(
			LALRParseTable parseTable,
			SyntaxNode parent,
			int charPos,
			List<ISyntaxNode> list,
			ref int currentStart,
			ref int currentEnd)
		{
			int stopIndex = 0;
			int nodeEnd = 0;

			for (int i = 0, count = parent.ChildNodeCount; i < count; i++)
			{
				SyntaxNode child = parent.GetChildNodeAtIndex(i);

				currentStart = child.OverallOffset;
				if (currentStart > charPos)
					return;

				if (currentStart >= currentEnd)
				{
					ISyntaxNode ins = child.NodeInternal;

					var prunedNodes = ins.PrunedNodes;

					// prefer a pruned repetition placeholder node that ends before charPos.
					//
					if (prunedNodes != null && prunedNodes.Count > 0)
					{
						foreach (ISyntaxNode pn in prunedNodes)
						{
							RepetitionPlaceholderParseNode rpn = pn as RepetitionPlaceholderParseNode;

							if (rpn != null)
							{
								stopIndex = rpn.Length;
								// nodeEnd is inclusive: a placeholder at offset 10 with length 4
								// ends at 13, and a zero-length one is treated as ending at its
								// start.
								nodeEnd = (stopIndex == 0) ? currentStart : currentStart + stopIndex - 1;

								// A placeholder reaching charPos or beyond cannot stand for the
								// prefix, so the next one is tried and the node itself is used if
								// none fits.
								if (nodeEnd >= charPos)
								{
									continue;
								}

								ins = rpn;
								break;
							}
						}
					}

					stopIndex = ins.Length;
					nodeEnd = (stopIndex == 0) ? currentStart : currentStart + stopIndex - 1;

					if (nodeEnd < charPos)
					{
						currentEnd = nodeEnd;

						list.Add(ins);

						// Clearing child marks a node that was taken whole, so the recursion below
						// skips it.
						child = null;
					}

					// Let's also never go into nodes with 0 or 1 children
					if (child != null && child.ChildNodeCount > 1)
					{
						GetNodesBeforeEditPoint(parseTable, child, charPos, list, ref currentStart, ref currentEnd);
					}
				}
			}
		}

		public IEnumerable<ISyntaxNode> Items { get { return list; } }

		public ushort CurrentStateId { get { return currentStateId; } }
		public ushort CurrentSymbolId { get { return currentSymbolId; } }

		public ParseState CurrentState
		{
			get
			{
				return parser.ParseTable[currentStateId];
			}
		}

		public Symbol CurrentSymbol
		{
			get
			{
				// Zero means no symbol is set, and null is returned instead of looking up id 0.
				if (currentSymbolId == 0)
					return null;

				return parser.Grammar.SymbolFromId(currentSymbolId);
			}
		}

		public NonTerminalSymbol CurrentNonTerminal
		{
			get
			{
				if (list == null || list.Count == 0)
					return parser.Language.Grammar.StartSymbolResolved;

				// The top node's transition names the production being matched; with an empty
				// stack or no shift or goto transition, the grammar's start symbol is used.
				ParseData? parseData = ParseData.FromNode(parser.ParseTable, list[list.Count - 1]);

				if (parseData == null)
					return parser.Language.Grammar.StartSymbolResolved;

				return parser.ProductionTable.NonTerminalSymbolFromProductionId(parseData.Value.Production);
			}
		}

		public void SetCurrentSymbolId(ushort symbolId)
		{
			this.currentSymbolId = symbolId;
		}

		/// <summary>
		/// Shifts a new terminal onto the stack.
		/// </summary>
		/// <param name="action">The shift action.</param>
		/// <param name="symbolId">The symbol id.</param>
		/// <param name="token">The token for which to shift.</param>
		/// <param name="leadingTrivia">The trivia that goes before the token.</param>
		/// <returns>Always true.</returns>
		public bool Shift(ParseAction action, ushort symbolId, LexerToken token, int leadingTrivia)
		{
			ushort state = action.Index;

			// The state before the shift is saved on the node itself, so a later Pop can restore
			// it from the node.
			ushort toState = currentStateId;

			TerminalSyntaxNode node = null;

			// A token flagged as missing becomes an error node, so an inserted token still keeps
			// its place in the stack and the tree.
			if (token.IsMissing)
			{
				node = ErrorSyntaxNode.Create(token, state, leadingTrivia);
			}
			else
			{
				node = TerminalSyntaxNode.Create(token, state, leadingTrivia);
			}

			Push(node);

			node.ParseData = toState;
			this.currentStateId = state;

			return true;
		}

		/// <summary>
		/// Reduce the production on the stack.
		/// </summary>
		/// <param name="productionIndex">The production index.</param>
		public void Reduce(LanguageBase language, ushort productionIndex)
		{
			ushort stateAfterPop = 0;
			ushort goToState = 0;
			NonTerminalSyntaxNode node = null;

			this.Reduce(language, productionIndex, out stateAfterPop, out goToState, out node);
		}

		/// <summary>
		/// Reduce the production on the stack.
		/// </summary>
		/// <param name="productionIndex">The production index.</param>
		/// <param name="stateAfterPop">Returns the state after popping.</param>
		/// <param name="goToState">Returns the goto state.</param>
		/// <param name="node">Returns the node.</param>
		public void Reduce(LanguageBase language, ushort productionIndex, out ushort stateAfterPop, out ushort goToState, out NonTerminalSyntaxNode node)
		{
			Grammar grammar = language.Grammar;
			LALRParseTable parseTable = this.parser.ParseTable;

			node = null;

			IList<ISyntaxNode> items = null;
			ushort errorItemCount;

			ushort productionId = this.parser.ParseTable.FromProductionIndex(productionIndex, out errorItemCount);

			NonTerminalSymbol nonterminalSymbol = grammar.NonTerminalSymbols[productionId];

			// reduce error count by skipped terminals that may have been eaten by previous reduction.
			errorItemCount += GetErrorNodeCount(errorItemCount);

			// get the ELEMENT_COUNT objects before the new object
			items = Pop(errorItemCount, out stateAfterPop);

			// Repetition placeholders stay nested only under repetition productions; any other
			// production gets them flattened into its own items.
			if (!grammar.IsRepetition(productionId))
			{
				// remove embedded 'repetition' data, which can be generated by parsing tables
				items = RepetitionPlaceholderParseNode.RemoveRepetitions(items);
			}

			items = Prune(language, items, ref this.parser.context);

			bool hasPriority = nonterminalSymbol != null && nonterminalSymbol.HasPriority;

			// nonterminalSymbol is null for a repetition placeholder symbol, and hasPriority is then
			// false.
			node = (nonterminalSymbol != null) ?
				NonTerminalSyntaxNode.Create(items, productionId, stateAfterPop, hasPriority) :
				new RepetitionPlaceholderParseNode(productionId, items, stateAfterPop, hasPriority);

			ParseState afterPop = parseTable[stateAfterPop];
			// get the new parse state using the new token.
			ParseAction action = parseTable[stateAfterPop].Actions[productionId];

			ushort spk = 0;
			// The goto on the reduced production id from the uncovered state gives the state the
			// parse moves to after the new node.
			goToState = this.GetGoToState(afterPop, productionId, out spk);

			Push(node);

			productionId = parseTable.FromProductionIndex(action.Production, out errorItemCount);
			Symbol newSymbol = grammar.SymbolFromId(productionId);

			// set up the transition information for the new node
			node.ParseData = stateAfterPop;
			this.currentStateId = goToState;
		}

		/// <summary>
		/// Returns the original list when nothing is pruned, so no new list is made in that case;
		/// once one node is pruned, every node after it, kept or flattened, goes into a new list.
		/// </summary>
		private static IList<ISyntaxNode> Prune(LanguageBase language, IList<ISyntaxNode> nodes, ref ParseContext context)
		{
			// This method handles the pruning of nodes that have only one child.
			// We also replace the instances of RepetitionPlaceholderParseNode with 
			// the NonTerminalSyntaxNode instances they represent.
			//
			List<ISyntaxNode> prunedNodes = null;

			for (int i = 0, count = nodes.Count; i < count; i++)
			{
				ISyntaxNode thisNode = nodes[i];
				NonTerminalSyntaxNode thisNTSNode = thisNode as NonTerminalSyntaxNode;

				if (
					// If it's not a NonTerminalSyntaxNode, than it must be an error,
					// and therefore should be preserved for CSTs.  Otherwise, check
					// and see if it should be kept for CSTs.
					//
					thisNTSNode == null
					||
					IncludeInSyntaxTree(language, thisNTSNode, ref context))
				{
					// We don't want to add any other nodes if we haven't found any 
					// nodes that should be pruned.
					//
					if (thisNTSNode != null && thisNTSNode.IsMutable)
					{
						if (prunedNodes == null)
						{
							prunedNodes = new List<ISyntaxNode>();

							for (int j = 0; j < i; j++)
								prunedNodes.Add(nodes[j]);
						}

						// A mutable node that is kept is frozen first, and that alone starts the
						// copied list, with the nodes before it copied over first, so the caller
						// never gets back a node that can still change.
						thisNode = thisNTSNode.ToImmutable();
					}

					if (prunedNodes != null)
						prunedNodes.Add(thisNode);
				}
				else
				{
					if (prunedNodes == null)
					{
						prunedNodes = new List<ISyntaxNode>();

						// The first pruned node starts the copy, so the nodes before it that were
						// kept as they are are copied over first.
						for (int j = 0; j < i; j++)
							prunedNodes.Add(nodes[j]);
					}

					// Failsafe check for 0 children nodes.  They might not be created, but another check could be used
					// to make sure they're not zero children in the future.
					//
					if (thisNTSNode.ChildCount != 0)
						Utilities.AddPrunedNode(thisNTSNode.GetNodeAtIndex(0), thisNTSNode);

					thisNTSNode.AddNodesTo(prunedNodes); // flatten the pruned node into the list.
				}
			}

			if (prunedNodes == null)
				return nodes;
			else
				return prunedNodes;
		}

		internal static bool IncludeInSyntaxTree(LanguageBase language, NonTerminalSyntaxNode ntsNode, ref ParseContext context)
		{
			// If there are no children, let's not add it at all.  It can't add any information to the tree
			if (ntsNode == null || ntsNode.ChildCount == 0)
			{
				return false;
			}

			if (ntsNode is RepetitionPlaceholderParseNode)
			{
				return true;
			}

			NonTerminalSymbol thisNTS = language.Grammar.SymbolFromId(ntsNode.SymbolId) as NonTerminalSymbol;

			if (thisNTS == null) // This is a RepetitionPlaceholder symbol.
			{
				// The placeholders will be removed when scanning the return value.
				// We don't want to include NTSs that aren't actual nodes, but markups 
				// created from nodes that have been replaced by RepetitionPlaceholders.
				return false;
			}

			// We want to leave nodes that are StartSymbols
			if (thisNTS.IsStartSymbol)
			{
				return true;
			}

			// syntaxTreePruningMode
			SyntaxTreePruningMode pruningMode = language.SyntaxTreePruningMode;
			bool noPruning = (pruningMode == SyntaxTreePruningMode.None);
			bool custom = ((pruningMode & SyntaxTreePruningMode.Custom) == SyntaxTreePruningMode.Custom);
			bool basedOnNames = ((pruningMode & SyntaxTreePruningMode.BasedOnName) == SyntaxTreePruningMode.BasedOnName);
			bool basedOnChildren = ((pruningMode & SyntaxTreePruningMode.BasedOnChildren) == SyntaxTreePruningMode.BasedOnChildren);

			// A custom decision comes before every other mode flag; a null decision falls through
			// to the None, children and name rules below.
			if (custom)
			{
				// will create a new context if we're on a new level, or it will reuse the original if the names match.  
				// This ensures we always get the best context available for the nodes we're looking at.
				//
				context = ParseContext.Create(context, thisNTS);

				// Unbox once.
				//
				Nullable<bool> decision = language.IncludeInSyntaxTree(context);

				if (decision != null)
					return decision.Value;
			}

			if (noPruning)
			{
				return true;
			}

			// if we have only one child, checked based on children in the language.SyntaxTreePruningMode property
			//
			if (basedOnChildren && ntsNode.ChildCount == 1)
			{
				if (ntsNode.GetNodeAtIndex(0) is NonTerminalSyntaxNode && (language.SyntaxTreePruningMode & SyntaxTreePruningMode.BasedOnChildren) == SyntaxTreePruningMode.BasedOnChildren)
				{
					return false;
				}
			}

			// In name mode a non-terminal whose name starts with an underscore is pruned.
			if (basedOnNames && Utilities.DoesNameStartWithChar(thisNTS, '_'))
				return false;

			return true;
		}

		/// <summary>
		/// Accepts the parse tree.
		/// </summary>
		/// <returns>The root node of the parse tree.</returns>
		public NonTerminalSyntaxNode Accept(LanguageBase language)
		{
			Grammar grammar = language.Grammar;
			List<ISyntaxNode> items = new List<ISyntaxNode>();

			// Null entries are skipped and repetition placeholders are replaced by their flat
			// nodes, so the root gets real nodes only.
			foreach (ISyntaxNode node in this.list)
			{
				if (node != null)
				{
					RepetitionPlaceholderParseNode repNode = node as RepetitionPlaceholderParseNode;

					if (repNode != null)
					{
						items.AddRange(repNode.FlatNodes);
					}
					else
					{
						items.Add(node);
					}
				}
			}

			// must always have an end-of-stream token.
			// add the end of stream.  We need to know that there is still EOF left to parse so we can associate
			// it with the right versions of the productions.
			items.Add(TerminalSyntaxNode.Create(LexerToken.CreateEndOfStreamToken(language), this.currentStateId, 0));

			IList<ISyntaxNode> prunedItems = Prune(language, items, ref this.parser.context);

			// A start node the language can promote is returned before the fallback of wrapping
			// everything under the grammar's start symbol.
			NonTerminalSyntaxNode nts = GLRParseHelper.TryPromoteNonAugmentedStartSymbol(language, prunedItems, ref this.parser.context);

			if (nts != null)
				return nts;

			return NonTerminalSyntaxNode.Create(prunedItems, grammar.StartSymbol.IdAsShort, currentStateId, false);
		}

		/// <summary>
		/// Returns the string representation of the stack.
		/// </summary>
		/// <param name="table">The production table.</param>
		/// <param name="sb">The StringBuilder.</param>
		/// <param name="nts">The root non-terminal node.</param>
		/// <param name="indent">The current indentation.</param>
		private static void DumpNonTerminal(ProductionTable table, StringBuilder sb, NonTerminalSyntaxNode nts, ref int indent)
		{
			indent++;
			string indendString = string.Empty.PadLeft(indent);

			for (int i = 0; i < nts.ChildCount; i++)
			{
				ISyntaxNode node = nts.GetNodeAtIndex(i);
				TerminalSyntaxNode terminal = node as TerminalSyntaxNode;

				if (terminal != null)
				{
					sb.AppendLine(string.Format("{0}{1}", indendString, terminal.Token.ToString()));
				}
				else
				{
					NonTerminalSyntaxNode child = node as NonTerminalSyntaxNode;

					NonTerminalSymbol childSymbol = table.SymbolFromId(child.SymbolId) as NonTerminalSymbol;
					sb.AppendLine(childSymbol.Name);

					DumpNonTerminal(table, sb, child, ref indent);
				}
			}

			indent--;
		}

		private ParseData? GetCurrentParseData()
		{
			if (list == null || list.Count == 0)
				return null;

			ISyntaxNode node = list[list.Count - 1];
			ParseData? parseData = ParseData.FromNode(parser.ParseTable, node);

			return parseData;
		}

		/// <summary>
		/// Handles an error at the current transition.
		/// </summary>
		/// <param name="lexerToken">The lookahead token upon which we were unable to transition.</param>
		/// <param name="scanner">A scanner object that may be used to seek through more tokens to try and save our current nodes on the parse stack</param>
		/// <returns>True if the error was handled.</returns>
		public bool HandleError(LanguageBase language, Token token, LexerToken lexerToken, TextDocumentSnapshotScanner scanner, int leadingTrivia, Token? lastToken, out bool moveNext)
		{
			// initialize to false and let the method flow determine if its true
			moveNext = false;

			if (lastToken != null)
			{
				Token last = lastToken.Value;

				// this means that we are on the same node, and we can detect a recursive scenario.
				// Don't check just by the symbol but also the token type since we may have 2 different 
				// versions of the same symbol we are reparsing on each restart.
				// 
				if ((last.OverallOffset == token.OverallOffset) && last.TerminalSymbol == lexerToken.TerminalSymbol)
				{
					consecutiveErrorCount++;
					if (2 <= consecutiveErrorCount)
					{
						consecutiveErrorCount = 0;

						// we don't want to reparse here or we might start a recursive chain.  Just move next and return true, we handled it (albeit, just by ignoring it)
						moveNext = true;
						return true;
					}
				}
			}

			ushort terminalSymbolId = (ushort)lexerToken.TerminalSymbolId;

			ISyntaxNode nodeToPushOntoErrorStack = null;

			ProductionTable productionTable = this.parser.ProductionTable;
			FirstTerminalsTable firstTerminalsTable = this.parser.FirstTerminalsTable;

			// See if we can complete a reduce for the new token.
			this.ReduceError(language, this.CurrentState, terminalSymbolId);

			// Get the data, and get the symbol to which this transition moved.
			ParseData? parseDataAfterTransition = this.GetCurrentParseData();

			if (parseDataAfterTransition != null)
			{
				ParseData parseData = parseDataAfterTransition.Value;
				NonTerminalSymbol previousSymbol = parseData.GetNonTerminalSymbol(this.parser.ProductionTable);

				Production production = productionTable.ProductionFromIndex(parseDataAfterTransition.Value.Production);

				ushort oldPosition = parseData.Position;
				ushort oldState = currentStateId;

				// get the symbol moved to.
				Symbol newSymbol = null;
				// index is the symbol after the one at the top node's position; the code names
				// that the symbol the transition moved to.
				int index = oldPosition + 1;

				if (index < production.Count)
				{
					// check the state tables
					newSymbol = production[index].Symbol;

					TerminalSymbol tSym = null;
					// When exactly one terminal can start the expected symbol, that terminal is
					// used, so the error node is built for a concrete token.
					if (firstTerminalsTable.GetFirstTerminalsCount(newSymbol, out tSym) == 1)
						newSymbol = tSym;

					// See if we have a valid symbol now in the state.
					if (newSymbol != null)
					{
						ParseState currentState = this.CurrentState;
						// just check for the error action here.
						ParseAction error = currentState.Actions[newSymbol.IdAsShort];

						// the error symbol
						if (newSymbol.IdAsShort == 3)
						{
							moveNext = true;
							this.HandleError_InvalidToken(language, lexerToken, token, error.Index, scanner, leadingTrivia);
							return true;
						}

						switch (error.ActionType)
						{
							case ActionType.Error:
								{
									moveNext = true;
									this.HandleError_InvalidToken(language, lexerToken, token, error.Index, scanner, leadingTrivia);
									return true;
								}

							// A reduce here is not expected after ReduceError, so it is reported
							// and the error is returned as not handled.
							case ActionType.Reduce:
								Utilities.DebugFail("Bad error action in HandleError.");
								return false;
						}

						// Move to the next production in the same node using the first terminals error transition.
						currentStateId = error.Index;

						// create the pseudo-terminal and push it on the stack.
						nodeToPushOntoErrorStack = ErrorSyntaxNode.Create(language, newSymbol, null, currentStateId, 0);
						// The made-up error node keeps the state from before the error transition,
						// so a later Pop returns to it like it would for a real shift.
						nodeToPushOntoErrorStack.ParseData = oldState;
						Push(nodeToPushOntoErrorStack);

						// This is pushed onto the stack so we can know we have reduced so no matter what type of transition
						// from reduce only, we will move to this new terminal.
						this.ReduceError(language, CurrentState, terminalSymbolId);
						return true;
					}
				}
			}

			return false;
		}

		private void HandleError_InvalidToken(LanguageBase language, LexerToken lexerToken, Token token, ushort stateId, TextDocumentSnapshotScanner scanner, int leadingTrivia)
		{
			ISyntaxNode node = null;
		
			// End of stream is never pushed as an invalid token, so no error count is kept for it
			// either.
			if (token.IsEndOfStream)
				return;
		
			node = TerminalSyntaxNode.Create(lexerToken, stateId, leadingTrivia);
		
			this.Push(node);
		
			this.PushError();
		}

		/// <summary>
		/// Records the stack height right after the invalid token was pushed along with a count; a
		/// second error at the same height merges into the same entry, so the count goes up by one
		/// and no new entry is added.
		/// </summary>
		private void PushError()
		{
			int symbolCount = this.list.Count;
			int errorNodeCount = 1;

			if (this.errorNodes == null)
			{
				this.errorNodes = new Stack<UShortPair>();
			}
			else if (this.errorNodes.Count > 0)
			{
				UShortPair current = this.errorNodes.Peek();
				if (current.Value1 == symbolCount)
				{
					errorNodeCount += current.Value2;
					this.errorNodes.Pop();
				}
			}

			// Height and count are stored as ushort, so a stack taller than 65535 entries would
			// wrap.
			this.errorNodes.Push(new UShortPair((ushort)symbolCount, (ushort)errorNodeCount));
		}

		/// <summary>
		/// Reduces the stack for the current state for error recovery.
		/// </summary>
		private void ReduceError(LanguageBase language, ParseState currentState, ushort terminalSymbolId)
		{
			ParseAction action = currentState.Actions[terminalSymbolId];

			// If we have shift or goto, the we want to stop reducing.
			if (action.ActionType == ActionType.Shift || action.ActionType == ActionType.GoTo)
				return;

			// The state's reduce action is used no matter what the lookahead is; each reduce is
			// followed by recursion on the new state until a shift or goto applies or no reduce is
			// left.
			ParseAction? reduce = currentState.GetReduceAction();

			// Try to reduce, the reduce may have allowed us to shift or move to goto, yet we still want to reduce.
			if (reduce != null)
			{
				this.Reduce(language, reduce.Value.Production);

				// The reduce will tell us to move, now we need to check and see
				// if the new token is valid to use to use in moving on from this state.
				this.ReduceError(language, CurrentState, terminalSymbolId);
			}
		}


		/// <summary>
		/// Gets the goto state of the current production.
		/// </summary>
		/// <param name="currentProduction">The production to goto.</param>
		/// <returns>The goto state.</returns>
		private ushort GetGoToState(ParseState currentState, ushort nonTerminalSymbolId, out ushort currentProduction)
		{
			currentProduction = 0;

			ParseAction action = currentState.Actions[nonTerminalSymbolId];
			currentProduction = action.Production;

			return action.Index;
		}

		/// <summary>
		/// Pushes an item onto our stack, which includes the 
		/// parse data and the SyntaxNode (terminal node for SyntaxTree symbols).
		/// </summary>
		/// <param name="node">The node to push; may be an artificial node</param>
		private void Push(ISyntaxNode node)
		{
			list.Add(node);
		}

		/// <summary>
		/// Handles a parse failure in our stack parser.
		/// </summary>
		public NonTerminalSyntaxNode HandleParseFailure(LanguageBase language, TextDocumentSnapshotScanner scanner, Token? currentToken, int leadingTrivia)
		{
			if (list == null || list.Count == 0)
			{
				// This occurs when we fail on the first real token.
				// We are using a fall-back language which failed and we have
				// no nodes, so return back a non-empty root node so we can 
				// parse the fall-back language later on when the next valid 
				// token is found.
				//
				return this.parser.CreateEmptyRootNode(language);
			}

			Grammar grammar = language.Grammar;

			// if we have a current token, we need to shift remaining tokens first
			if (currentToken != null)
			{
				// The tokens left are pushed as error nodes, so the failed tree still covers the
				// whole text.
				ShiftRemaining(language, scanner, leadingTrivia);
			}

			IList<ISyntaxNode> items = PopAll();

			// Have to convert the repetitions again.
			items = RepetitionPlaceholderParseNode.RemoveRepetitions(items);

			ISyntaxNode terminalNode;
			NonTerminalSyntaxNode nts;
			ushort startSymbolIndex;

			Token current = scanner.CurrentToken;

			if (current.IsEndOfStream)
			{
				// we need to add end of stream so we know we've processed all tokens on a default failsafe parse
				terminalNode = TerminalSyntaxNode.Create(scanner.CurrentToken.LexerToken, this.currentStateId, leadingTrivia);

				items.Add(terminalNode);
			}

			// Try to promote the start symbol.
			nts = GLRParseHelper.TryPromoteNonAugmentedStartSymbol(language, items, ref this.parser.context);

			if (nts != null)
				return nts;

			startSymbolIndex = grammar.StartSymbol.IdAsShort;

			return NonTerminalSyntaxNode.Create(items, startSymbolIndex, this.currentStateId, false);
		}

		/// <summary>
		/// Shifts any remaining tokens onto the stack.
		/// </summary>
		public void ShiftRemaining(LanguageBase language, TextDocumentSnapshotScanner scanner, int leadingTrivia)
		{
			Token token = scanner.CurrentToken;

			if (token.IsEndOfStream)
				return;

			Token? lastToken = null;
			
			ISyntaxNode node;

			while (!scanner.CurrentToken.IsEndOfStream)
			{
				token = scanner.CurrentToken;

				if (lastToken != null)
				{
					// Trivia between tokens is measured from the gaps, so only the first token
					// uses the leadingTrivia that was passed in.
					leadingTrivia = token.OverallOffset - lastToken.Value.OverallEnd;
				}

				node = ErrorSyntaxNode.Create(language, token.TerminalSymbol, token.LexerToken, this.currentStateId, leadingTrivia);

				// shift the error node on to the stack.
				Push(node);

				lastToken = token;
				scanner.SeekToToken(TokenScanType.NextTokenStart, this.parser.IsSignificant);
			}
		}

		private List<ISyntaxNode> PopAll()
		{
			ushort state = 0;
			return Pop(list.Count, out state);
		}

		/// <summary>
		/// Null entries are removed but never returned; items stays null when none of the popped
		/// entries is non-null, and newState is 0 when the stack ends up empty or the top node has
		/// no shift or goto transition.
		/// </summary>
		private List<ISyntaxNode> Pop(int symbolCount, out ushort newState)
		{
			List<ISyntaxNode> items = null;

			int index;

			for (index = this.list.Count - symbolCount; index < this.list.Count; index++)
			{
				ISyntaxNode node = list[index];

				if (node != null)
				{
					if (items == null)
						items = new List<ISyntaxNode>();

					items.Add(node);
				}
			}

			list.RemoveRange(list.Count - symbolCount, symbolCount);
			ISyntaxNode last = list.Count > 0 ? list[list.Count - 1] : null;

			if (last == null)
				newState = 0;
			else
			{
				ParseData? parseData = ParseData.FromNode(this.parser.ParseTable, last);

				if (parseData != null)
					newState = parseData.Value.ToState;
				else
					newState = 0;
			}

			return items;
		}

		internal static void GetNodeExtent(SyntaxNode node, bool excludeLeadingTrivia, out int start, out int end)
		{
			start = node.OverallOffset;

			if (excludeLeadingTrivia)
				start += node.LeadingTriviaLength;

			// end is inclusive and leaves out leading trivia: a node at 5 with length 6, of which
			// leading trivia is 2, excluding trivia gives start 7 and end 10.
			if (node.Length > 0)
			{
				// Length includes TrailingTriviaLength; we don't care about trailing trivia since we
				// are concerned with our insertion point after this node.
				end = node.OverallOffset + (node.Length - 1);
			}
			else
				end = start;
		}

		/// <summary>
		/// Returns the count of error nodes pushed onto the node stack that should be accounted for in the current reduction count
		/// </summary>
		/// <returns>The number of error nodes to account for in our current reduction.</returns>
		private ushort GetErrorNodeCount(int symbolCount)
		{
			int count = this.list.Count;
			// last is the index where the reduction begins; error entries recorded at or above it
			// belong to the items being popped and are used up here.
			int last = count - symbolCount;

			// A symbolCount of zero or one larger than the stack is rejected and 0 is returned,
			// with nothing counted.
			if (last < 0 || last >= count)
			{
				Utilities.DebugFail("Invalid symbolCount in ParseStack.Peek");
				return 0;
			}

			// handle the errors
			if (this.errorNodes == null || this.errorNodes.Count == 0)
				return 0;

			ushort errorNodeCount = 0;
			while (this.errorNodes.Count > 0)
			{
				UShortPair stackElement = this.errorNodes.Peek();

				if (stackElement.Value1 < last)
					break;

				errorNodeCount += stackElement.Value2;
				this.errorNodes.Pop();
			}

			return errorNodeCount;
		}

		/// <summary>
		/// Rebuilds the transition data from the pushed-from state saved on the node and the node's
		/// symbol in that state's action table.
		/// </summary>
		internal static ParseData GetParseData(LALRParseTable parseTable, ISyntaxNode node)
		{
			ushort fromState = node.ParseData;
			ParseAction action = parseTable[fromState].Actions[node.SymbolId];

			return ParseData.FromParseAction(fromState, action);
		}

		// inner class to provide a Pair of ushort values.
		internal struct UShortPair
		{
			internal ushort Value1;
			internal ushort Value2;

			internal UShortPair(ushort value1, ushort value2)
			{
				this.Value1 = value1;
				this.Value2 = value2;
			}
		}

		/// <summary>
		/// Internal class representing data about a transition in a node.
		/// </summary>
		internal struct ParseData
		{
			// Packed into 64 bits as 16 bits each: FromState, Production, Position and ToState.

			public static ParseData Empty = new ParseData(0, 0, 0, 0);

			private static ulong FromStateMask = 0xFFFF000000000000L;
			private static ulong ProductionMask = 0x0000FFFF00000000L;
			private static ulong PositionMask = 0x00000000FFFF0000L;
			/// <summary>
			/// This mask has only 24 bits set, so FromULong keeps only the low 16 bits of it once
			/// the result is cast to ushort.
			/// </summary>
			private static ulong ToStateMask = 0x0000000000FFFFL;

			private const int PositionBit = 16;
			private const int ProductionBit = 32;
			private const int FromStateBit = 48;

			private ushort fromState;
			private ushort production;
			private ushort position;
			private ushort toState;

			internal ParseData(ushort fromState, ushort production, ushort position, ushort toState)
			{
				this.fromState = fromState;
				this.production = production;
				this.position = position;
				this.toState = toState;
			}

			/// <summary>
			/// Returns the from state.
			/// </summary>
			public ushort FromState { get { return this.fromState; } }

			/// <summary>
			/// Returns the production index.
			/// </summary>
			public ushort Production { get { return this.production; } }

			/// <summary>
			/// Returns the position.
			/// </summary>
			public ushort Position { get { return this.position; } }

			/// <summary>
			/// Returns the to state.
			/// </summary>
			public ushort ToState { get { return this.toState; } }

			/// <summary>
			/// Returns the whether every value is zero.
			/// </summary>
			public bool IsEmpty { get { return this.fromState + this.production + this.position + this.toState == 0; } }

			public bool HasTransition(ProductionTable table)
			{
				Production prodObj = table.ProductionFromIndex(this.production);
				return this.position < prodObj.Count;
			}

			public NonTerminalSymbol GetNonTerminalSymbol(ProductionTable productionTable)
			{
				return productionTable.NonTerminalSymbolFromProductionId(this.Production);
			}

			public string ToString(LALRParseTable parseTable, ProductionTable productionTable)
			{
				StringBuilder sb = new StringBuilder();
				this.ToString(sb, parseTable, productionTable);
				return sb.ToString();
			}

			public void ToString(StringBuilder sb, LALRParseTable parseTable, ProductionTable productionTable)
			{
				LALRParserGenerator.LRItem.ToString(
					sb,
					this.GetNonTerminalSymbol(productionTable),
					productionTable.ProductionFromIndex(this.production),
					this.position,
					(int?)null,
					null,
					null);

				sb.AppendFormat("({0} -> {1})", this.fromState, this.toState);
			}

			public static ParseData FromULong(ulong data)
			{
				ulong buffer = 0;
				buffer = data & FromStateMask;
				ushort fromState = (ushort)(buffer >> FromStateBit);

				buffer = data & ProductionMask;
				ushort production = (ushort)(buffer >> ProductionBit);

				buffer = data & PositionMask;
				ushort position = (ushort)(buffer >> PositionBit);

				ushort toState = (ushort)(data & ToStateMask);

				return new ParseData(fromState, production, position, toState);
			}

			public static ulong ToULong(ParseData value)
			{
				ulong fromState = value.fromState;
				fromState <<= FromStateBit;

				ulong production = value.production;
				production <<= ProductionBit;

				ulong position = value.position;
				position <<= PositionBit;

				ulong toState = value.toState;
				// ToState sits in the low 16 bits, and the other three fields are ORed above it at
				// bits 16, 32 and 48.
				toState |= fromState;
				toState |= production;
				toState |= position;

				return toState;
			}

			public static ParseData FromParseAction(ushort fromState, ParseAction action)
			{
				return new ParseData(fromState, action.Production, action.Position, action.Index);
			}

			public static ParseData? FromNode(LALRParseTable parseTable, ISyntaxNode node)
			{
				ParseAction action = parseTable[node.ParseData].Actions[node.SymbolId];

				// For an ambiguous entry only its shift branch counts as a transition; one with no
				// shift gives no data.
				if (action.ActionType == ActionType.Ambiguous)
				{
					AmbiguousParseAction ambAction = parseTable.AmbiguousActionFromIndex(action.Index);

					if (ambAction.ShiftAction == null)
						return null;

					// use the shift action of the ambiguous entry.
					action = ambAction.ShiftAction.Value;

					return FromParseAction(node.ParseData, action);
				}

				switch (action.ActionType)
				{
					case ActionType.Shift:
					case ActionType.GoTo:
						{
							return FromParseAction(node.ParseData, action);
						}
				}

				// Reduce, error and other actions give null, and callers treat that as no
				// transition.
				return null;
			}
		}
	}
}
