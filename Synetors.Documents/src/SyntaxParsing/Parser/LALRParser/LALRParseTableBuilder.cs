using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
    #region TermList

    /// <summary>
    /// The TermList is a list of TermBases. Since there can be multiple terms that follow a Symbol 
    /// (for example when there is a terminal that follows a set of populated non-terminals that all
    /// resolve to empty nodes, we keep track of the Lists of terms that follow a particular non-
    /// terminal as a List of Lists. When new terms are added to the chain, and the appropriate
    /// length of each list is known we Clone() the list some number of times corresponding to
    /// the number of alternatives for that term and add them to resulting list. This process 
    /// continues through the chains until the termBase in question is a terminal.
    /// </summary>
    internal class TermList : List<TermBase>
    {
        internal TermList()
            : base()
        {
        }

        /// <summary>
        /// Appends the same term instance to the end of every list in place, so all alternatives
        /// grow together; an empty outer list is left unchanged. Each list must end in a Symbol,
        /// unless a terminal is being added to a list that holds only one element.
        /// </summary>
        internal static void AddTerm( List<TermList> termList, TermBase term )
        {
            foreach ( TermList outerList in termList )
            {
                Debug.Assert( outerList.Count > 0 );
                Debug.Assert( outerList[outerList.Count - 1] is Symbol ||
                              ( term is TerminalSymbol && outerList.Count == 1 ) );
                outerList.Add( term );
            }
        }

        /// <summary>
        /// Shallow copy: the new list shares the TermBase references with the source, so only the
        /// list structure is independent.
        /// </summary>
        private static TermList Clone( TermList source )
        {
            // Allocate the return node list
            TermList returnList = new TermList();

            // Add all the original source nodes to the clone
            returnList.AddRange( source );

            return returnList;
        }

        /// <summary>
        /// Each copy is an independent clone of the whole outer list, so the copies can be extended
        /// separately and merged back later. A copies value of 0 yields an empty list, and a
        /// negative value fails when the capacity is set.
        /// </summary>
        internal static List<List<TermList>> Clone( List<TermList> source, int copies )
        {
            List<List<TermList>> list = new List<List<TermList>>( copies );
            for ( int i = 0; i < copies; i++ )
            {
                // This call resolves to the List<TermList> overload, so every copy is a new outer
                // list of new inner lists.
                list.Add( TermList.Clone( source ) );
            }
            return list;
        }

        internal static List<TermList> Clone( List<TermList> source )
        {
            return CloneUpTo( source, null );
        }

        /// <summary>
        /// upTo is an inclusive index. Null, or a value past the end, clones every list. An empty
        /// source gives an empty result, because the loop bound is -1.
        /// </summary>
        internal static List<TermList> CloneUpTo( List<TermList> source, int? upTo )
        {
            int maxIndexCurrent = source.Count - 1;
            int to = upTo.HasValue && upTo.Value <= maxIndexCurrent ? upTo.Value : maxIndexCurrent;
            var list = new List<TermList>( to + 1 );
            for ( int i = 0; i <= to; i++ )
            {
                var termList = source[i];
                // Cloned lists must be non-empty and end in a Symbol, the same state AddTerm
                // expects before it appends.
                Debug.Assert( termList.Count > 0 );
                Debug.Assert( termList[termList.Count - 1] is Symbol );
                list.Add( TermList.Clone( termList ) );
            }
            return list;
        }

        /// <summary>
        /// Flattens every copy into the destination in order, so the destination ends up holding
        /// all alternatives side by side.
        /// </summary>
        internal static void Merge( List<TermList> list, List<List<TermList>> copies )
        {
            foreach ( List<TermList> outerTermList in copies )
            {
                TermList.Merge( list, outerTermList );
            }
        }

        /// <summary>
        /// Adds the source lists by reference, so later changes to them are also seen through the
        /// destination.
        /// </summary>
        internal static void Merge( List<TermList> destination, List<TermList> source )
        {
            destination.AddRange( source );
        }

        /// <summary>
        /// The production receives the same term references, in order.
        /// </summary>
        internal static Production ToProduction( TermList terms )
        {
            var p = new Production();
            p.AddRange( terms );
            return p;
        }
    }

    #endregion //TermList

    #region Conflict

    /// <summary>
    /// A Conflict occurs when we analyze a grammar and there are multiple actions that can
    /// occur for a particular NonTerminalSymbol and TerminalSymbol input combination.
    /// </summary>
    internal class Conflict
    {
        /// <summary>
        /// Item is kept for reporting only; it does not take part in Equals or GetHashCode.
        /// </summary>
        private NonTerminalSymbol nonTerminal;
        private TerminalSymbol terminal;
        private LALRParserGenerator.State state;
        private ParseAction conflictingAction;
        private LALRParserGenerator.LRItem item;

        internal Conflict( NonTerminalSymbol nonTerminal, TerminalSymbol terminal, LALRParserGenerator.State state,
                          ParseAction conflictingAction, LALRParserGenerator.LRItem item )
        {
            this.nonTerminal = nonTerminal;
            this.terminal = terminal;
            this.state = state;
            this.conflictingAction = conflictingAction;
            this.item = item;
        }

        /// <summary>
        /// Returns the non terminal symbol where the conflict occured.
        /// </summary>
        public NonTerminalSymbol NonTerminalSymbol
        {
            get { return this.nonTerminal; }
        }

        /// <summary>
        /// Returns the terminal for the conflict.
        /// </summary>
        public TerminalSymbol TerminalSymbol
        {
            get { return this.terminal; }
        }

        /// <summary>
        /// Index of the State for the conflict.
        /// </summary>
        public int StateIndex
        {
            get { return this.state.Index; }
        }

        /// <summary>
        /// Returns the state for the conflict.
        /// </summary>
        internal LALRParserGenerator.State State
        {
            get { return this.state; }
        }

        internal LALRParserGenerator.LRItem Item
        {
            get { return this.item; }
        }

        /// <summary>
        /// Returns the ParseAction that is added to the parse table by the user that caused the conflict.
        /// </summary>
        internal ParseAction ConflictingAction
        {
            get { return this.conflictingAction; }
        }

        public override string ToString()
        {
            // A null terminal is shown as an empty name, so conflicts without a terminal can still
            // be printed.
            string terminal = this.TerminalSymbol != null ? this.TerminalSymbol.Name : string.Empty;
            return string.Format( "State[{0}]; NonTerminalSymbol '{1}'; TerminalSymbol '{2}'", this.state.Index, this.NonTerminalSymbol.Name, terminal );
        }

        /// <summary>
        /// Identity is the non-terminal id, the terminal id, the encoded action and the state
        /// index. Item is not compared, and a null terminal counts as id 0 on both sides.
        /// </summary>
        public override bool Equals( object obj )
        {
            var conflict = obj as Conflict;
            if ( conflict == null )
                return false;

            var nonTerminalIdAsShort = conflict.NonTerminalSymbol.IdAsShort;
            var nonTerminalIdAsShort2 = this.NonTerminalSymbol.IdAsShort;

            var terminalAsShort = conflict.TerminalSymbol != null ? conflict.TerminalSymbol.IdAsShort : (ushort)0;
            var terminalAsShort2 = this.TerminalSymbol != null ? this.TerminalSymbol.IdAsShort : (ushort)0;

            var conflicting = ParseAction.ToULong( conflict.conflictingAction );
            var conflicting2 = ParseAction.ToULong( this.conflictingAction );

            var stateIndex = conflict.State.Index;
            var stateIndex2 = this.State.Index;

            return nonTerminalIdAsShort2 == nonTerminalIdAsShort &&
                    terminalAsShort2 == terminalAsShort &&
                    conflicting2 == conflicting &&
                    stateIndex2 == stateIndex;
        }

        public override int GetHashCode()
        {
            // Mixes the same parts Equals compares, so conflicts that compare equal also hash
            // equally; a null terminal again counts as 0.
            ulong actionAsLong = ParseAction.ToULong( this.conflictingAction );
            int actionRHS = (int)( actionAsLong & 0xFFFFFFFF );
            int actionLHS = (int)( actionAsLong & 0xFFFFFFFF00000000 );
            int terminalId = this.terminal != null ? this.terminal.Id : 0;
            return this.nonTerminal.Id ^ terminalId ^ actionRHS ^ actionLHS ^ this.state.Index;
        }
    }

    #endregion //Conflict

    #region LALRParseTable

    /// <summary>
    /// Generated by the compiler, this object contains ParseState objects storing both
    /// the Shift and Reduce actions for all of the Terminal and NonTerminal symbols.
    /// </summary>
    internal class LALRParseTable
    {
        private ParseState[] states;
        private AmbiguousParseAction[] ambiguousActions;
        private int[] productionLookup;

        internal LALRParseTable( ParseState[] states, int[] productionLookup, AmbiguousParseAction[] ambiguousActions )
        {
            this.states = states;
            this.productionLookup = productionLookup;
            this.ambiguousActions = ambiguousActions;
        }

        /// <summary>
        /// Returns the parse states for all the available tokens.
        /// </summary>
        public ParseState[] States
        {
            get { return this.states; }
        }

        public AmbiguousParseAction[] AmbiguousActions
        {
            get { return this.ambiguousActions; }
        }

        public int[] ProductionLookup
        {
            get { return this.productionLookup; }
        }

        /// <summary>
        /// Returns the NonTerminalSymbol that is defined by the production at the specified zero-based
        /// index.
        /// </summary>
        /// <param name="index">The zero-based index.</param>
        /// <param name="nonTerminals">The collection of NonTerminalSymbolss.</param>
        /// <returns>The NonTerminalSymbols at the specified index.</returns>
        public NonTerminalSymbol FromProductionIndex( int index, NonTerminalSymbolsCollection nonTerminals )
        {
            ushort symbolCount = 0;
            return FromProductionIndex( index, nonTerminals, out symbolCount );
        }

        public NonTerminalSymbol FromProductionIndex( int index, NonTerminalSymbolsCollection nonTerminals, out ushort symbolCount )
        {
            ushort nonTerminalId = this.FromProductionIndex( index, out symbolCount );
            return nonTerminals[nonTerminalId];
        }

        /// <summary>
        /// An index at or past the end of the lookup returns id 0 with symbolCount 0 instead of
        /// throwing.
        /// </summary>
        public ushort FromProductionIndex( int index, out ushort symbolCount )
        {
            symbolCount = 0;

            if ( index >= this.productionLookup.Length )
            {
                Utilities.DebugFail( "Bad index" );
                return 0;
            }

            ushort nonTerminalId = 0;

            // The result of casting -1 to an unsigned int is 0xFFFFFFFF, so the
            // value is reinterpreted rather than converted with overflow checks.
            uint data = (uint)this.productionLookup[index];

            FromProductionLookup( data, out nonTerminalId, out symbolCount );
            return nonTerminalId;
        }

        /// <summary>
        /// Unpacks one lookup entry: the high 16 bits hold the symbol count and the low 16 bits
        /// hold the non-terminal id, masked by LOWORD_BITS. For example, 0x00030005 gives a
        /// symbolCount of 3 and low bits of 5.
        /// </summary>
        internal static void FromProductionLookup( uint data, out ushort nonTerminalId, out ushort symbolCount )
        {
            symbolCount = (ushort)( data >> 16 );
            ushort loWord = (ushort)( data & LALRParserGenerator.LOWORD_BITS );
            nonTerminalId = loWord;
        }

        /// <summary>
        /// A missing table or an out-of-range index returns Empty rather than throwing, so callers
        /// should check IsEmpty.
        /// </summary>
        internal AmbiguousParseAction AmbiguousActionFromIndex( ushort index )
        {
            if ( this.ambiguousActions == null || index >= this.ambiguousActions.Length )
            {
                Utilities.DebugFail( "Bad index passed to AmbiguousActionFromIndex" );
                return AmbiguousParseAction.Empty;
            }

            return this.ambiguousActions[index];
        }

        /// <summary>
        /// Inverse of FromProductionLookup: the count is shifted into the high word and the id goes
        /// into the low word. An id of 5 with a count of 3 packs to 0x30000 | 5 = 0x00030005.
        /// Counts above 0xFFFF do not survive the round trip, because the unpacking keeps only 16
        /// bits.
        /// </summary>
        internal static uint ToProductionLookup( ushort nonTerminalId, int symbolCount )
        {
            uint retValue = (uint)( symbolCount << 16 );
            retValue |= (uint)( nonTerminalId & LALRParserGenerator.LOWORD_BITS );
            return retValue;
        }

        /// <summary>
        /// Returns the parse state in the parse tables at the specified index.
        /// </summary>
        public ParseState this[int index]
        {
            get { return this.states[index]; }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }

    #endregion //LALRParseTable

    #region ParseState

    /// <summary>
    /// Contains both the action and the new parse state for the specified
    /// parse state and terminal symbol. A parse table will have one ParseState
    /// per parse state. If there isn't an action for a particular parse state 
    /// and incoming terminal symbol, we leave that terminal symbol out of the 
    /// list of shift/reduce productions for that particular parser state.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public struct ParseState
    {
        private SymbolLALRParseTableBase table;

        /// <summary>
        /// Both constructors hand off storage to SymbolLALRParseTableBase.Create, so the layout of
        /// the table is decided there.
        /// </summary>
        internal ParseState( Dictionary<Symbol, ParseAction> table )
        {
            this.table = SymbolLALRParseTableBase.Create( table );
        }

        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public ParseState( short[] symbolIds, long[] actions )
        {
            this.table = SymbolLALRParseTableBase.Create( symbolIds, actions );
        }

        internal SymbolLALRParseTableBase Actions
        {
            get { return this.table; }
        }

        internal bool CanReduce
        {
            get { return this.GetReduceAction() != null; }
        }

        /// <summary>
        /// Returns the first reduce action in the order of Actions.List. Any other reduce actions
        /// in the state are ignored, and null means the state has no reduce action.
        /// </summary>
        internal ParseAction? GetReduceAction()
        {
            foreach ( var kvp in this.Actions.List )
            {
                if ( kvp.Value.ActionType == ActionType.Reduce )
                    return kvp.Value;
            }

            return null;
        }

        public override string ToString()
        {
            return base.ToString();
        }

        internal void ToString( StringBuilder sb, Grammar grammar, LALRParseTable actionTable )
        {
            this.table.ToString( sb, grammar, actionTable );
        }
    }

    #endregion //ParseState

    #region AmbiguousParseAction

    [EditorBrowsable( EditorBrowsableState.Advanced )]
    [Browsable( false )]
    public struct AmbiguousParseAction
    {
        private ParseAction[] list;
        private int indexOfShift;

        /// <summary>
        /// Each long is reinterpreted as a ulong packed action. Only the first shift is remembered
        /// in indexOfShift; later shifts are still kept in the list.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        [Browsable( false )]
        public AmbiguousParseAction( long[] actions )
        {
            this.list = new ParseAction[actions.Length];
            // -1 marks the case where no shift has been found yet.
            this.indexOfShift = -1;

            for ( int i = 0, count = actions.Length; i < count; i++ )
            {
                ParseAction action = ParseAction.FromULong( (ulong)actions[i] );
                if ( action.ActionType == ActionType.Shift )
                {
                    if ( this.indexOfShift >= 0 )
                    {
                        Utilities.DebugFail( "There should only be one shift action in each list of ambiguous actions." );
                    }
                    else
                    {
                        this.indexOfShift = i;
                    }
                }

                this.list[i] = action;
            }
        }

        /// <summary>
        /// Default struct: list is null, so Actions is null, while Count and IsEmpty report 0 and
        /// true.
        /// </summary>
        internal static AmbiguousParseAction Empty { get { return new AmbiguousParseAction(); } }

        internal IEnumerable<ParseAction> Actions
        {
            get { return this.list; }
        }

        internal ParseAction? ShiftAction
        {
            get
            {
                return this.indexOfShift < 0 ? null : (ParseAction?)this.list[this.indexOfShift];
            }
        }

        /// <summary>
        /// Handles the null list of a default or Empty value.
        /// </summary>
        internal int Count
        {
            get { return this.list == null ? 0 : this.list.Length; }
        }

        internal bool IsEmpty
        {
            get { return this.list == null || this.list.Length == 0; }
        }
    } 

    #endregion //AmbiguousParseAction
}
