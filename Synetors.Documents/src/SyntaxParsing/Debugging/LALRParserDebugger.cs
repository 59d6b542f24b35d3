/*
 * Wraps a language's generated LALR parse table in debugging views: lazily built State objects,
 * productions, parse actions, conflicts and state-to-state transitions. The constructor generates
 * grammar ids, builds the production and first-terminal tables, and loads the parse table data
 * from the language; everything else reads from those three tables. State objects, the production
 * list, the conflict array and three reverse transition dictionaries are filled on first use and
 * then cached, so later calls see the same instances. Parse hands the input to a stack tracer that
 * records each parse step, and the static GetProductions lists a grammar's productions by
 * nonterminal without needing a debugger instance.
 */
using System;
using System.Collections.Generic;
using Synetors.SyntaxParsing.Parser;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.Debugging
{
    internal class LALRParserDebugger
    {
        #region Member Variables

        /// <summary>
        /// Built from the grammar after ids are generated; it maps numeric ids to symbols and
        /// productions and backs the State, Production and transition lookups here.
        /// </summary>
        private ProductionTable productionTable;
        /// <summary>
        /// Takes productionTable as an input, so it is constructed after it.
        /// </summary>
        private FirstTerminalsTable firstTerminalsTable;

        /// <summary>
        /// Sized to the parse table's state count in the constructor; each slot stays null until
        /// the indexer first creates that State.
        /// </summary>
        private State[] states;
        private Production[] productions;
        private LanguageBase language;
        /// <summary>
        /// Only read here: ConflictCount and Conflicts treat a null list as no conflicts.
        /// </summary>
        private List<Conflict> internalConflicts;
        /// <summary>
        /// Cache for Conflicts, built once from internalConflicts.
        /// </summary>
        private ParseActionConflict[] conflicts;
        private LALRParseTable parseTable;

        #endregion Member Variables

        #region Constructor

        public LALRParserDebugger(LanguageBase language)
        {
            if (language == null)
                throw new ArgumentNullException("language");

            if (language.SupportsParsing == false)
                throw new Exception(Utilities.GetString("LALRParserDebugger_Exception_LanguageDoesNotSupportParsing", language.ToString()));

            this.language = language;

            Grammar grammar = language.Grammar;

            // Generates identifiers before the tables are built, because the production table and
            // the lookups in this class address symbols by their numeric ids (IdAsShort).
            grammar.GenerateIdentifiers();

            this.productionTable = new Synetors.SyntaxParsing.Parser.LALRParser.ProductionTable(grammar);
            this.firstTerminalsTable = new Synetors.SyntaxParsing.Parser.LALRParser.FirstTerminalsTable(grammar, this.productionTable);

            // These locals shadow the fields of the same name; they only receive the out values
            // from the language and are passed on to the parse table.
            ParseState[] states = null;
            int[] ambiguousActionTerminalIds = null;
            AmbiguousParseAction[] ambiguousActions = null;

            language.GetLALRParseTableData(out states, out ambiguousActionTerminalIds, out ambiguousActions);

            this.parseTable = new LALRParseTable(states, ambiguousActionTerminalIds, ambiguousActions);

            // Only allocates the slots; no State is created until the indexer asks for it.
            this.states = new State[states.Length];
        }

        #endregion Constructor

        #region Public Properties

        #region Language

        /// <summary>
        /// Returns the language associated with this debugger.
        /// </summary>
        public LanguageBase Language
        {
            get { return this.language; }
        }

        #endregion Language

        #region Grammar

        /// <summary>
        /// Gets the grammar associated with this debugger.
        /// </summary>
        public Grammar Grammar
        {
            get { return this.language.Grammar; }
        }

        #endregion Grammar

        #region Indexer
        /// <summary>
        /// Returns the <see cref="State"/> with the corresponding index.
        /// </summary>
        public State this[int index]
        {
            get
            {
                // Sizes the cache from the parse table's states if it is null; the constructor
                // normally has already done this.
                if(this.states == null)
                    this.states = new State[this.InternalStates.Length];

                // Valid indices run from 0 to StateCount - 1; with 5 states, index 5 or -1 throws.
                if (index < 0 || index >= this.states.Length)
                    throw new IndexOutOfRangeException();

                State state = this.states[index];

                // Creates the State on first request and caches it, so repeated calls for the same
                // index return the same object.
                if (state == null)
                {
                    state = new State(this.productionTable, this.parseTable, index);

                    this.states[index] = state;
                }

                return state;
            }
        }
        #endregion Indexer

        #region ParseTable

        internal LALRParseTable ParseTable
        {
            get { return this.parseTable; }
        }

        #endregion ParseTable

        #region ProductionTable

        internal ProductionTable ProductionTable
        {
            get { return this.productionTable; }
        }

        #endregion ProductionTable

        #region StateCount

        /// <summary>
        /// Returns the total number of states.
        /// </summary>
        public int StateCount
        {
            // Equals the number of parse states loaded in the constructor.
            get { return this.states.Length; }
        }

        #endregion StateCount

        #region Internal Properties

        private ParseState[] InternalStates { get { return this.parseTable.States; } }

        private AmbiguousParseAction[] AmbiguousActions { get { return this.parseTable.AmbiguousActions;} }

        #endregion Internal Properties

        #endregion Public Properties

        #region Public Methods

        #region ConflictCount

        /// <summary>
        /// Returns the number of conflicts that occured when generating the parse table.
        /// </summary>
        public int ConflictCount
        {
            get 
            {
                // Zero when no conflict list has been set.
                if (this.internalConflicts != null)
                    return this.internalConflicts.Count;

                return 0;
            }
        }

        /// <summary>
        /// Returns a collection of all the conflicts that occured when generating the parse table.
        /// </summary>
        public ParseActionConflict[] Conflicts
        {
            get 
            {
                // Built once: each internal conflict is wrapped with a reference back to this
                // debugger, and the resulting array is returned on every later call.
                if (this.conflicts == null)
                {
                    List<ParseActionConflict> conflicts = new List<ParseActionConflict>(this.ConflictCount);

                    if (this.internalConflicts != null)
                    {
                        foreach (Conflict internalConflict in this.internalConflicts)
                        {
                            ParseActionConflict conflict = new ParseActionConflict(this, internalConflict);

                            conflicts.Add(conflict);
                        }
                    }

                    this.conflicts = conflicts.ToArray();
                }

                return this.conflicts;
            }
        }

        #endregion ConflictCount

        #region Productions

        public Production[] Productions
        {
            get 
            {
                // Built once in the order the production table enumerates its productions;
                // ProductionFromItem indexes this array by production Index, so that order has to
                // match the indices.
                if (this.productions == null)
                {
                    List<Production> productions = new List<Production>();

                    foreach (Synetors.SyntaxParsing.Parser.LALRParser.Production production in this.productionTable.Productions)
                    {
                        // Pairs each production with its left-hand nonterminal.
                        NonTerminalSymbol nonTerminalSymbol = this.productionTable.NonTerminalSymbolFromProductionId(production.Index);

                        productions.Add(new Production(production, nonTerminalSymbol));
                    }

                    this.productions = productions.ToArray();
                }

                return this.productions;
            }
        }

        #endregion Productions

        #region GetParseActions

        /// <summary>
        /// Returns a collection of all the possible parse actions in the state.
        /// </summary>
        public IEnumerable<ParseStateAction> GetParseActions(State state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            // The state builds and caches its sorted action list on the first call.
            return state.GetActions(this);
        }

        #endregion GetParseActions

        #region GetTransition

        /// <summary>
        /// Symbol id to the set of state indices reached by a shift or goto on that symbol,
        /// gathered across all states.
        /// </summary>
        private Dictionary<ushort, HashSet<ushort>> symbolToStatesTable;

        /// <summary>
        /// Target state index to the set of states that have a shift or goto into it.
        /// </summary>
        private Dictionary<ushort, HashSet<ushort>> stateFromStatesTable;

        /// <summary>
        /// Target state index to the first symbol id found leading into it.
        /// </summary>
        private Dictionary<ushort, ushort> stateFromSymbolTable;

        public Symbol GetTransition(State state)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            this.PopulateTransitionTables();

            // State 0 is the start state and has no incoming symbol, so it yields null; a state
            // that no action leads into also yields null because it has no entry.
            if (state.Index == 0 || this.symbolToStatesTable == null)
                return null;

            Symbol symbol = null;
            ushort symbolId = 0;
            if (this.stateFromSymbolTable.TryGetValue((ushort)state.Index, out symbolId))
                symbol = this.productionTable.SymbolFromId(symbolId);

            return symbol;
        }

        /// <summary>
        /// Gets the state that will be the next state after performing the given symbol action on the given state.
        /// </summary>
        /// <param name="state">The state to test</param>
        /// <param name="symbol">The symbol to test</param>
        /// <returns>Returns the state that will be the next state.</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The if statements are performance optimization and other methods could not be called for perf. reasons.")]
        public State GetTransition(State state, Symbol symbol)
        {
            if (state == null)
                throw new ArgumentNullException("state");

            if (symbol == null)
                throw new ArgumentNullException("symbol");

            // Reads the action for the symbol from this state's row of the parse table.
            ParseState parseState = this.parseTable[state.Index];
            ParseAction action = parseState.Actions[symbol.IdAsShort];

            int? nextStateIndex = null;
            // Shift and goto name the target state directly; an ambiguous entry is followed only
            // through its shift alternative, so a conflict without a shift, a reduce, or any other
            // action type leaves nextStateIndex null.
            switch (action.ActionType)
            {
                case ActionType.Shift:
                case ActionType.GoTo:
                    nextStateIndex = (int)action.Index;
                    break;

                case ActionType.Ambiguous:
                    AmbiguousParseAction ambiguousAction = this.parseTable.AmbiguousActions[action.Index];

                    ParseAction? shiftAction = ambiguousAction.ShiftAction;
                    if (shiftAction.HasValue)
                        nextStateIndex = (int)shiftAction.Value.Index;
                    break;
            }            

            if (nextStateIndex.HasValue == false)
                return null;

            // Goes through the indexer so the returned State is the cached instance.
            return this[nextStateIndex.Value];
        }

        /// <summary>
        /// Gets the state that will be the next state after progressing this item.
        /// </summary>
        public State GetTransition(LRItem item)
        {
            State toState;
            // The item works out its own target state using this debugger.
            item.GetState(this, out toState);
            return toState;
        }

        /// <summary>
        /// Returns a list of states that can be gotten to by the given symbol.
        /// </summary>
        public IEnumerable<State> GetTransitions(Symbol symbol)
        {
            // Builds the reverse tables on the first call; later calls reuse them.
            this.PopulateTransitionTables();

            if (this.symbolToStatesTable == null)
                yield break;

            HashSet<ushort> stateIndices = null;
            // Symbols that appear only in non-transition actions map to an empty set, and symbols
            // with no action anywhere have no key; both give an empty sequence.
            if (this.symbolToStatesTable.TryGetValue(symbol.IdAsShort, out stateIndices) == false)
                yield break;

            foreach (ushort stateIndex in stateIndices)
                yield return this[stateIndex];
        }

        /// <summary>
        /// Gets a list of states that can either be entered by scanning a symbol from within the given state or from its action.
        /// </summary>
        public IEnumerable<State> GetTransitions(State state)
        {
            // The start state and null both yield nothing; because this is an iterator, this check
            // and the table build run only when enumeration begins.
            if (state == null || state.Index == 0)
                yield break;

            this.PopulateTransitionTables();

            if (this.stateFromStatesTable == null)
                yield break;

            HashSet<ushort> stateIndices = null;
            if (this.stateFromStatesTable.TryGetValue((ushort)state.Index, out stateIndices) == false)
                yield break;

            // Yields every state with a shift or goto into this one, in hash set order.
            foreach (ushort stateIndex in stateIndices)
                yield return this[stateIndex];
        }        

        #endregion GetTransition

        #region ProductionFromItem

        /// <summary>
        /// Returns the production associated with this item.
        /// </summary>
        public Production ProductionFromItem(LRItem item)
        {
            Synetors.SyntaxParsing.Parser.LALRParser.Production internalProduction = item.InternalItem.Production;

            // Relies on Productions being ordered by production Index.
            return this.Productions[internalProduction.Index];
        }

        #endregion ProductionFromItem

        #region StateFromItem

        /// <summary>
        /// Returns the item that was transitioned to, if any.
        /// </summary>
        public State StateFromItem(LRItem item)
        {
            State toState = null;
            // Discards the target state and returns only GetState's result.
            return this.StateFromItem(item, out toState);
        }

        /// <summary>
        /// Returns the state the given item points to, if it has been progressed.
        /// </summary>
        public State StateFromItem(LRItem item, out State toState)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            toState = null;

            // LRItem.GetState fills toState and supplies the return value.
            return item.GetState(this, out toState);
        }

        #endregion StateFromItem

        #region Parse

        public LALRParseStackItem[] Parse(string input)
        {
            int timeElapsed = 0;
            SyntaxNode rootNode;

            // Convenience overload that discards the syntax tree and timing.
            return this.Parse(input, out rootNode, out timeElapsed);
        }

        public LALRParseStackItem[] Parse(string input, out SyntaxNode rootNode, out int timeElapsed)
        {
            rootNode = null;
            timeElapsed = 0;

            LALRParseStackTracer tracer = new LALRParseStackTracer(this);

            // Environment.TickCount counts milliseconds, so timeElapsed is the wall-clock parse
            // time in milliseconds; the unchecked int subtraction still gives the right difference
            // if the counter wraps once during the parse.
            int ticks = Environment.TickCount;

            // The tracer runs the parse, returns the recorded stack items and sets rootNode to the
            // tree it built.
            LALRParseStackItem[] stackItems = tracer.Parse(input, out rootNode);

            timeElapsed = Environment.TickCount - ticks;

            return stackItems;
        }

        #endregion Parse

        #endregion Public Methods

        #region Internal Properties

        #region FirstTerminalsTable

        internal FirstTerminalsTable FirstTerminalsTable
        {
            get { return this.firstTerminalsTable; }
        }

        #endregion FirstTerminalsTable

        #region ActionsFromAmbiguousAction

        public IEnumerable<ParseStateAction> ActionsFromAmbiguousAction(ParseStateAction ambiguousAction)
        {
            Synetors.SyntaxParsing.Parser.LALRParser.ParseAction internalAction = ambiguousAction.InternalAction;

            // A non-ambiguous action, or a table with no ambiguous entries, yields nothing; as an
            // iterator, this check runs only when enumeration starts.
            if (internalAction.ActionType != ActionType.Ambiguous ||
                this.AmbiguousActions == null ||
                this.AmbiguousActions.Length == 0)
            {
                yield break;
            }

            AmbiguousParseAction internalAmbiguousAction = this.AmbiguousActions[internalAction.Index];

            // Each alternative is wrapped with the original action's symbol, since all
            // alternatives belong to the same table cell.
            foreach (var alternateParseAction in internalAmbiguousAction.Actions)
            {
                ParseStateAction action = new ParseStateAction(this, ambiguousAction.Symbol, alternateParseAction);

                yield return action;
            }
        }

        #endregion ActionsFromAmbiguousAction

        #endregion Internal Properties

        #region Private Methods

        #region PopulateTransitionTables

        private void PopulateTransitionTables()
        {
            // Each step returns at once if its table already exists, so repeated calls cost only
            // two null checks.
            PopulateTransitionTable_Symbols();
            PopulateTransitionTable_States();
        }

        #region PopulateTransitionTable_Symbols

        private void PopulateTransitionTable_Symbols()
        {
            if (this.symbolToStatesTable != null)
                return;

            this.symbolToStatesTable = new Dictionary<ushort, HashSet<ushort>>();

            var states = this.parseTable.States;
            for (int requestedStateIndex = 0, stateCount = states.Length; requestedStateIndex < stateCount; requestedStateIndex++)
            {
                var state = states[requestedStateIndex];

                foreach (var keyValuePair in state.Actions.List)
                {
                    HashSet<ushort> stateIndices = null;
                    // A key is added for every action, including those that lead nowhere, so a
                    // symbol can end up with an empty set.
                    if (this.symbolToStatesTable.TryGetValue(keyValuePair.Key, out stateIndices) == false)
                    {
                        stateIndices = new HashSet<ushort>();
                        this.symbolToStatesTable.Add(keyValuePair.Key, stateIndices);
                    }

                    var parseAction = keyValuePair.Value;

                    switch (parseAction.ActionType)
                    {
                        case ActionType.Shift:
                        case ActionType.GoTo:                            
                            stateIndices.Add(parseAction.Index);                            
                            break;
                       
                        // Ambiguous entries contribute only their shift alternative's target.
                        case ActionType.Ambiguous:
                            AmbiguousParseAction ambiguousAction = this.parseTable.AmbiguousActions[parseAction.Index];
                            ParseAction? shiftAction = ambiguousAction.ShiftAction;
                            if (shiftAction.HasValue)
                                stateIndices.Add(shiftAction.Value.Index);
                            break;
                    }
                }
            }
        }

        #endregion // PopulateTransitionTable_Symbols

        #region PopulateTransitionTable_States

        private void PopulateTransitionTable_States()
        {
            // Both dictionaries are created together here, so a non-null stateFromStatesTable
            // means stateFromSymbolTable exists as well.
            if (this.stateFromStatesTable != null)
                return;

            this.stateFromStatesTable = new Dictionary<ushort, HashSet<ushort>>();
            this.stateFromSymbolTable = new Dictionary<ushort, ushort>();
            for (int requestedStateIndex = 0, stateCount = InternalStates.Length; requestedStateIndex < stateCount; requestedStateIndex++)
            {
                ParseState state = InternalStates[requestedStateIndex];

                foreach (KeyValuePair<ushort, ParseAction> keyValuePair in state.Actions.List)
                {
                    ParseAction parseAction = keyValuePair.Value;
                    ushort? nextStateIndex = null;

                    switch (parseAction.ActionType)
                    {
                        case ActionType.Shift:
                        case ActionType.GoTo:
                            nextStateIndex = parseAction.Index;
                            break;

                        case ActionType.Ambiguous:
                            AmbiguousParseAction ambiguousAction = this.parseTable.AmbiguousActions[parseAction.Index];
                            ParseAction? shiftAction = ambiguousAction.ShiftAction;
                            if (shiftAction.HasValue)
                                nextStateIndex = shiftAction.Value.Index;
                            break;
                    }

                    if (nextStateIndex.HasValue)
                    {
                        HashSet<ushort> originatingStateIndices = null;
                        if (this.stateFromStatesTable.TryGetValue(nextStateIndex.Value, out originatingStateIndices) == false)
                        {
                            originatingStateIndices = new HashSet<ushort>();
                            this.stateFromStatesTable.Add(nextStateIndex.Value, originatingStateIndices);
                        }
                        // State indices are stored as ushort, the same width the parse actions
                        // use.
                        originatingStateIndices.Add((ushort)requestedStateIndex);

                        ushort stateIndex = 0;
                        // Keeps the first symbol seen for a target state and ignores later ones;
                        // if states 3 and 7 both shift into state 9, state 3 is scanned first, so
                        // state 9 maps to state 3's symbol.
                        if (this.stateFromSymbolTable.TryGetValue(nextStateIndex.Value, out stateIndex) == false)
                            this.stateFromSymbolTable.Add(nextStateIndex.Value, keyValuePair.Key);
                    }
                }
            }
        }

        #endregion // PopulateTransitionTable_States

        #endregion // PopulateTransitionTables

        #endregion Private Methods

        #region Static Methods

        #region GetProductions

        private class SymbolNameComparer : IComparer<Symbol>
        {
            #region IComparer<Symbol> Members

            /// <summary>
            /// Orders symbols by Name; a null on either side compares as equal.
            /// </summary>
            int IComparer<Symbol>.Compare(Symbol x, Symbol y)
            {
                if (x == null || y == null)
                    return 0;
                return x.Name.CompareTo(y.Name);
            }

            #endregion IComparer<Symbol> Members
        }

        public static IDictionary<NonTerminalSymbol, IEnumerable<IEnumerable<Symbol>>> GetProductions(LanguageBase language)
        {
            if (language == null)
                throw new ArgumentNullException("language");

            // Symbol ids have to exist before the production table is built, since it is keyed by
            // them.
            language.GenerateSymbolIds();

            ProductionTable productionTable = new ProductionTable(language.Grammar);

            Dictionary<NonTerminalSymbol, IEnumerable<IEnumerable<Symbol>>> productions = new Dictionary<NonTerminalSymbol, IEnumerable<IEnumerable<Symbol>>>();

            List<NonTerminalSymbol> nonTerminalSymbols = new List<NonTerminalSymbol>(productionTable.NonTerminalSymbols);
            // Nonterminals are sorted before insertion, so entries are added start symbol first
            // and repetition nonterminals last.
            nonTerminalSymbols.Sort(new NonTerminalSymbolNameComparer());
            foreach (NonTerminalSymbol nonTerminalSymbol in nonTerminalSymbols)
                productions.Add(nonTerminalSymbol, GetProductions(productionTable, nonTerminalSymbol));

            return productions;
        }

        private class NonTerminalSymbolNameComparer : IComparer<NonTerminalSymbol>
        {
            #region IComparer<NonTerminalSymbol> Members

            /// <summary>
            /// Puts the start symbol before all others, then non-repetition before repetition
            /// nonterminals, then compares names with underscores removed; a null on either side
            /// compares as equal.
            /// </summary>
            int IComparer<NonTerminalSymbol>.Compare(NonTerminalSymbol x, NonTerminalSymbol y)
            {
                if (x == null || y == null)
                    return 0;

                bool xIsStartSymbol = x.IsStartSymbol;
                bool yIsStartSymbol = y.IsStartSymbol;
                if (xIsStartSymbol != yIsStartSymbol)
                {
                    // When only x is the start symbol, -1 sorts x first; when only y is, 1 sorts y
                    // first.
                    if(xIsStartSymbol == false)
                        return 1;

                    return -1;
                }

                bool xIsRepetition = x.IsRepetition;
                bool yIsRepetition = y.IsRepetition;
                if (xIsRepetition != yIsRepetition)
                {
                    if(xIsRepetition == false)
                        return -1;

                    return 1;
                }

                // Removing underscores makes, for example, "expr_list" and "exprlist" compare as
                // equal.
                string xName = x.Name.Replace("_", string.Empty);
                string yName = y.Name.Replace("_", string.Empty);
                return xName.CompareTo(yName);
            }

            #endregion IComparer<NonTerminalSymbol> Members
        }

        private static IEnumerable<IEnumerable<Symbol>> GetProductions(ProductionTable productionTable, NonTerminalSymbol nonTerminalSymbol)
        {
            // Stands in for an empty production in the returned lists.
            TerminalSymbol epsilon = productionTable.Grammar.EpsilonSymbol;

            List<List<Symbol>> productions = new List<List<Symbol>>();

            List<ushort> productionIds = productionTable.GetProductionIdsForNonTerminal(nonTerminalSymbol.IdAsShort);
            // Alternatives are listed in ascending production id order.
            productionIds.Sort();

            foreach (ushort productionId in productionIds)
            {
                Synetors.SyntaxParsing.Parser.LALRParser.Production production = productionTable.ProductionFromIndex(productionId);

                List<Symbol> symbols = new List<Symbol>();
                int count = production.Count;

                for (int i = 0; i < count; i++)
                {
                    TermBase term = production[i];
                    Symbol symbol = term.Symbol;

                    // Terms without a symbol are skipped.
                    if (symbol != null)
                        symbols.Add(symbol);
                }

                // A production with no terms becomes a one-element list holding epsilon, so an
                // empty alternative stays visible; a production with terms but no symbols gives an
                // empty list instead.
                if (count == 0)
                    symbols.Add(epsilon);

                productions.Add(symbols);
            }

            return productions;
        }

        #endregion GetProductions

        #endregion Static Methods
    }
}
