/*
 * Debugging view of one LALR parse state, identified by its index in the parse table. The
 * constructor rebuilds the state's LR items from its shift and goto actions, each of which records
 * a production and a dot position. The full list of actions is built and sorted only when
 * GetActions is first called with a debugger, then cached. GoToState reads the parse table
 * directly to find the target for one symbol.
 */
using System.Collections.Generic;
using Synetors.SyntaxParsing.Parser;
using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.Debugging
{
	internal class State
	{
		#region Member Variables

        private ParseState parseState;
        private List<LRItem> items;
		private List<ParseStateAction> actions;

        private int index;

		#endregion

		#region Constructor

		internal State(ProductionTable productionTable, LALRParseTable parseTable, int index)
		{
			// The index is both the row in the parse table and the key used by
			// LALRParserDebugger's State cache.
			this.index = index;

            ParseState parseState = parseTable[index];

            this.parseState = parseState;

            this.items = new List<LRItem>();

            IEnumerable<KeyValuePair<ushort, ParseAction>> actions = parseState.Actions.List;
            
            foreach (KeyValuePair<ushort, ParseAction> keyValuePair in actions)
            {
                ParseAction action = keyValuePair.Value;

                // Only shift and goto actions produce items; other action types are skipped, so a
                // state whose actions are all of other types has no items.
                if (action.ActionType != Synetors.SyntaxParsing.Parser.LALRParser.ActionType.Shift &&
                    action.ActionType != Synetors.SyntaxParsing.Parser.LALRParser.ActionType.GoTo)
                    continue;

                Symbol dotSymbol = productionTable.SymbolFromId(keyValuePair.Key);

                // The action carries the production id and dot position (action.Position) needed
                // to rebuild the item.
                ushort productionIndex = action.Production;
                Synetors.SyntaxParsing.Parser.LALRParser.Production internalProduction = productionTable.ProductionFromIndex(productionIndex);
                NonTerminalSymbol nonTerminalSymbol = productionTable.NonTerminalSymbolFromProductionId(productionIndex);
                Synetors.SyntaxParsing.Parser.LALRParser.NonTerminal nonTerminal = new Synetors.SyntaxParsing.Parser.LALRParser.NonTerminal(nonTerminalSymbol);

                Synetors.SyntaxParsing.Parser.LALRParser.LALRParserGenerator.LRItem internalItem = Synetors.SyntaxParsing.Parser.LALRParser.LALRParserGenerator.LRItem.Create(nonTerminal, internalProduction, action.Position);
                // The wrapper keeps this state's index and the originating action so the item can
                // later resolve the state it leads to.
                LRItem item = new LRItem(parseTable, productionTable, this.index, internalItem, action);

                this.items.Add(item);
            }
		}

        #endregion

        #region Internal Properties

        internal Synetors.SyntaxParsing.Parser.LALRParser.ParseState InternalParseState
        {
            get { return this.parseState; }
        }

        #endregion

        #region Public Properties

        #region IsInitialState

        /// <summary>
        /// State 0 is the parser's start state.
        /// </summary>
        public bool IsInitialState { get { return this.index == 0; } }

        #endregion IsInitialState

        #region Index

        /// <summary>
        /// Gets the index of the state.
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
        }

        #endregion Index

        #region Items

        public IEnumerable<LRItem> Items
        {
            get { return this.items; }
        }

        #endregion Items

        #endregion Public Properties

        #region Group Spaceing
        #region Internal Methods

        #region Actions

        internal IEnumerable<ParseStateAction> GetActions(LALRParserDebugger debugger)
        {
            // Built once on the first call; a debugger passed on a later call is not used, because
            // the cached list is returned.
            if (this.actions == null)
            {
                this.actions = new List<ParseStateAction>();

                ParseState state = this.InternalParseState;

                IEnumerable<KeyValuePair<ushort, ParseAction>> actions = state.Actions.List;

                foreach (KeyValuePair<ushort, ParseAction> keyValuePair in actions)
                {
                    Symbol symbol = debugger.ProductionTable.SymbolFromId(keyValuePair.Key);
                    this.actions.Add(new ParseStateAction(debugger, symbol, keyValuePair.Value));
                }

                // Sorted with ParseStateActionComparer so callers see that order rather than the
                // table's order.
                this.actions.Sort(new ParseStateActionComparer());
            }

            return this.actions;
        }

        #endregion Actions

        #region GoToState

        internal int? GoToState(Symbol symbol, LALRParseTable parseTable)
        {
            ParseState parseState = parseTable[this.index];
            ParseAction parseAction = parseState.Actions[symbol.IdAsShort];

            // Returns null for anything but a shift or goto; unlike
            // LALRParserDebugger.GetTransition, an ambiguous entry's shift alternative is not
            // followed.
            if (parseAction.ActionType != Synetors.SyntaxParsing.Parser.LALRParser.ActionType.Shift &&
                parseAction.ActionType != Synetors.SyntaxParsing.Parser.LALRParser.ActionType.GoTo)
            {
                return null;
            }

            return (int)parseAction.Index;
        }

        #endregion GoToState

        #endregion Internal Methods
        #endregion Group Spaceing
        #region Overrides

        #region ToString

        public override string ToString()
        {
            // Formats as "State[n]"; for index 4 this gives "State[4]".
            return string.Format("State[{0}]", this.Index);
        }

        #endregion ToString

        #endregion Overrides
    }
}
