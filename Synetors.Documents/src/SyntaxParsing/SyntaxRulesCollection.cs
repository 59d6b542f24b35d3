using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Synetors.SyntaxParsing
{
	#region SyntaxRulesCollection class

	/// <summary>
	/// Syntax rules collection class.
	/// </summary>
	
	public class SyntaxRulesCollection : IEnumerable<SyntaxRuleBase>
	{
		#region Member variables

		/// <summary>
		/// May be null for a top-level collection. Every mutation then skips the change
		/// notification and the parse-in-progress check.
		/// </summary>
		private SyntaxRule parentRule;
        private List<SyntaxRuleBase> list = new List<SyntaxRuleBase>();
        #endregion Member variables

        #region Constructor
        internal SyntaxRulesCollection(SyntaxRule parentRule)
		{                   
			this.parentRule = parentRule;
		}
		#endregion Constructor

		#region Internal methods

		/// <summary>
		/// Lets a collection be re-homed under another rule without rebuilding its list.
		/// </summary>
		internal void SetParentRule(SyntaxRule value)
		{
			this.parentRule = value;
		}

		#endregion Internal methods

		#region Properties

		#region Public Properties

		#region Indexer(s)
		
		public SyntaxRuleBase this [ int index ]
		{
			get { return this.list[ index ]; }
		}
		
		#endregion //Indexer(s)

		#region ParentRule

		internal SyntaxRule ParentRule
		{
			get { return this.parentRule; }
		}
		
		#endregion //ParentRule

		#region Count
		
		public int Count	
		{ 
			get { return this.list.Count; } 
		}
		
		#endregion //Count

		#endregion //Public properties

		#region Internal Properties
		
		#region List

		internal List<SyntaxRuleBase> List
		{
			get { return this.list; }
		}
		
		#endregion //List

		#endregion //Internal Properties 

		#endregion Properties

		#region Methods

		#region Public Methods

		#region IndexOf
		
		/// <summary>
		/// Returns the index of the first occurrence of the <see cref="NonTerminalRule"/>
		/// whose <see cref="NonTerminalRule.NonTerminalSymbol"/> equals the specified one.
		/// </summary>
		/// <param name="nonTerminalSymbol">The object whose <see cref="Symbol.Equals(object)"/> is used to compare this to the elements in the collection.</param>
		/// <returns>0-based index or -1 if there isn't one found.</returns>
		public int IndexOf( NonTerminalSymbol nonTerminalSymbol )
		{
			return this.IndexOfHelper( nonTerminalSymbol );
		}

		/// <summary>
		/// Returns the index of the first occurrence of the <see cref="TerminalRule"/>
		/// whose <see cref="TerminalRule.TerminalSymbol"/> equals the specified one.
		/// </summary>
		/// <param name="terminalSymbol">The object whose <see cref="Symbol.Equals(object)"/> is used to compare this to the elements in the collection.</param>
		/// <returns>0-based index or -1 if there isn't one found.</returns>
		public int IndexOf( TerminalSymbol terminalSymbol )
		{
			return this.IndexOfHelper( terminalSymbol );
		}
		
		/// <summary>
		/// Comparison is by reference (==), not Symbol.Equals, despite what the public docs say.
		/// Only terminal and non-terminal rules can match. Structural rules are skipped.
		/// </summary>
		private int IndexOfHelper( Symbol symbol )
		{
            for ( int i = 0; i < this.list.Count; i++ )
			{
                SyntaxRuleBase rule = this.list[ i ];

				if ( rule.IsTerminal && rule._TerminalSymbol == symbol )
					return i;

				if ( rule.IsNonTerminal && rule._NonTerminalSymbol == symbol )
					return i; 				
			}

			return -1;
		}
		#endregion //IndexOf

		#region Add...


		/// <summary>
		/// Creates and adds a new <see cref="AlternationRule"/>.
		/// </summary>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public AlternationRule AddAlternationRule()
		{
			var rule = new AlternationRule( this );

			this.AddHelper( rule );
			return rule;
		}
		
		/// <summary>
		/// Creates and adds a new <see cref="ConcatenationRule"/>.
		/// </summary>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public ConcatenationRule AddConcatenationRule()
		{
			var rule = new ConcatenationRule( this );

			this.AddHelper( rule );
			return rule;
		}
		
		/// <summary>
		/// Creates and adds a new <see cref="NegationRule"/>.
		/// </summary>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		internal NegationRule AddNegationRule()
		{
			var rule = new NegationRule( this );

			this.AddHelper( rule );

			return rule;
		}
		
		/// <summary>
		/// Creates and adds a new <see cref="OptionalRule"/>.
		/// </summary>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public OptionalRule AddOptionalRule()
		{
			var rule = new OptionalRule( this );

			this.AddHelper( rule );
			
			return rule;
		}
		
		/// <overloads>
		/// Creates and adds a new <see cref="RepetitionRule"/>.
		/// </overloads>
		/// <summary>
		/// Creates and adds a new <see cref="RepetitionRule"/> using the specified minimum and 
		/// maximum number of repetitions.
		/// </summary>
		/// <param name="repetitions">Number of times the child rules are repeated.</param>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public RepetitionRule AddRepetitionRule(int repetitions)
		{
			return this.AddRepetitionRule( repetitions, repetitions );
		}
		
		/// <summary>
		/// Creates and adds a new <see cref="RepetitionRule"/>.
		/// </summary>
		/// <remarks>If the specified minimum is within the bounds of permitted values but
		/// the maximum is null, the maximum value will be the same as the minimum value.</remarks>
		/// <param name="minimumOccurrences">The minimum occurrences.</param>
		/// <param name="maximumOccurrences">The maximum occurrences.</param>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public RepetitionRule AddRepetitionRule(int minimumOccurrences, int? maximumOccurrences)
		{
			// The owning collection is passed as null here and then set by AddHelper via
			// InitParentCollection. This differs from the other Add methods but ends in the same
			// state.
			var rule = new RepetitionRule( null, minimumOccurrences, maximumOccurrences );

			this.AddHelper( rule );
			
			return rule;
		}

		internal ConjunctionRule AddConjunctionRule()
		{
			var rule = new ConjunctionRule( this );

			this.AddHelper( rule );

			return rule;
		}
		
		/// <summary>
		/// Creates and adds a new <see cref="TerminalRule"/>
		/// whose <see cref="TerminalRule.TerminalSymbol"/> is the specified object.
		/// </summary>
		/// <param name="terminalSymbol">Terminal symbol object.</param>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public TerminalRule AddTerminalRule( TerminalSymbol terminalSymbol )
		{
			var rule = new TerminalRule( this, terminalSymbol );

			this.AddHelper( rule ); 
 
			return rule;
		}
		
		/// <summary>
		/// Creates and adds a new <see cref="NonTerminalRule"/>
		/// whose <see cref="NonTerminalRule.NonTerminalSymbol"/> is the specified object.
		/// </summary>
		/// <param name="nonTerminalSymbol">Non-terminal symbol object.</param>
		/// <returns>The newly added rule.</returns>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public NonTerminalRule AddNonTerminalRule( NonTerminalSymbol nonTerminalSymbol )
		{
			// As with repetition, the parent collection is attached afterwards by AddHelper.
			var rule = new NonTerminalRule( null, nonTerminalSymbol );

			this.AddHelper( rule );

			return rule;
		}
		
		internal void AddHelper(SyntaxRuleBase rule)
		{
			this.AddHelper( rule, true );
		}

		/// <summary>
		/// verify=false skips both the parse-in-progress check and the ancestry cycle check.
		/// Callers use it when the tree is known to be consistent.
		/// </summary>
		internal void AddHelper(SyntaxRuleBase rule, bool verify)
		{
			if ( verify )
				this.VerifyNotInAnalyze();

			// The parent must be attached before VerifyAncestry, because that check walks
			// rule.Parent through this collection.
			rule.InitParentCollection( this );
			if ( verify )
				this.VerifyAncestry( rule as SyntaxRule );

			this.list.Add( rule );

			if ( this.parentRule != null )
				this.parentRule.OnRulesCollectionChanged(); 
		}
		
		private void VerifyAncestry(SyntaxRule rule)
		{
			if ( rule == null )
				return;

			// Walks up from the new rule's parent and throws if the same rule appears as its own
			// ancestor. This stops a cycle in the rule tree.
			for ( SyntaxRule parentRule = rule.Parent; parentRule != null; parentRule = parentRule.Parent )
			{
				if ( rule.Equals( parentRule ) )
				{ 
					throw new Exception( Utilities.GetString( "SyntaxRulesCollection_Exception_RuleEqualsParent" ) ); 
				}
			}
		}
		
		#endregion //Add... 

		#region Clear
		
		/// <summary>
		/// Removes all objects from the collection.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// If parsing is in progress.
		/// </exception>
		public void Clear()
		{
            this.VerifyNotInAnalyze();

			this.list.Clear();

			if ( this.parentRule != null )
				this.parentRule.OnRulesCollectionChanged(); 
		}
		
		#endregion //Clear

		#region Remove
		
        /// <summary>
        /// Removes the specified syntax rule from the collection.
        /// </summary>
        /// <param name="rule">Syntax rule to remove.</param>
        /// <exception cref="InvalidOperationException">
        /// If parsing is in progress.
        /// </exception>
        public void Remove( SyntaxRule rule )
		{
            this.VerifyNotInAnalyze();

			this.list.Remove( rule );

			if ( this.parentRule != null )
				this.parentRule.OnRulesCollectionChanged(); 
			
		}
		#endregion //Remove

		#region ToString
		
		/// <summary>
		/// Returns the Count property value.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Format( "Count = {0}", this.list != null ? this.list.Count : 0 );
		}
		#endregion //ToString

		#endregion //Public methods

		#region Internal Methods

		#region Recursive analysis of terminal/non-terminal symbol rules

		internal void Recurse( TerminalRuleHandler tsHandler, NonTerminalRuleHandler ntsHandler )
		{
			this.Recurse( null, tsHandler, ntsHandler );
		}

		/// <summary>
		/// The starting symbol, when not null, is pre-marked so that references back to it are
		/// reported but not descended into again.
		/// </summary>
		internal void Recurse( NonTerminalSymbol nonTerminalSymbol, TerminalRuleHandler tsHandler, NonTerminalRuleHandler ntsHandler )
		{
			bool keepGoing = true;
			var alreadyProcessed = new Dictionary<NonTerminalSymbol, object>();
			if ( nonTerminalSymbol != null )
				alreadyProcessed.Add( nonTerminalSymbol, null );

			this.Recurse( this, alreadyProcessed, ref keepGoing, tsHandler, ntsHandler );
		}

		/// <summary>
		/// Depth-first walk calling tsHandler for terminal rules and ntsHandler for non-terminal
		/// rules. Either handler returning false stops the whole walk, including outer levels,
		/// through the shared ref flag.
		/// </summary>
		private void Recurse( SyntaxRulesCollection rules, Dictionary<NonTerminalSymbol, object> alreadyProcessed, ref bool keepGoing, TerminalRuleHandler tsHandler, NonTerminalRuleHandler ntsHandler )
		{
			foreach ( SyntaxRuleBase rulesChild in rules )
			{
				if ( !keepGoing )
					break;

				var ruleSelf = rulesChild as SyntaxRule;
				var rule = rulesChild as TerminalRule;
				var nts = rulesChild as NonTerminalRule;
				var circularReference = false;

				if ( rule != null )
				{
					keepGoing = tsHandler( rule );
				}
				else if ( nts != null )
				{
					var symbol = nts.NonTerminalSymbol;

					// A non-terminal seen before is still passed to the handler, but its children
					// are not walked again. This keeps recursive grammars from looping forever.
					if ( alreadyProcessed.ContainsKey( symbol ) )
						circularReference = true;
					else
						alreadyProcessed.Add( symbol, null );

					keepGoing = ntsHandler( nts );
				}

				if ( !keepGoing )
					return;

				if ( !circularReference && ruleSelf != null && ruleSelf.HasRules )
					this.Recurse( ruleSelf.Rules, alreadyProcessed, ref keepGoing, tsHandler, ntsHandler );
			}
		}

		#endregion //Recursive analysis of terminal/non-terminal symbol rules

		#region VerifyRuleTree

		/// <summary>
		/// Order matters only for which exception surfaces first. All three checks throw on the
		/// first problem found.
		/// </summary>
		internal static void VerifyRuleTree( Grammar grammar, NonTerminalRule startRule )
		{
			VerifyForTerminalSymbols( startRule );
			VerifyNegationRules( startRule.Rules );
			VerifyConjunctionRules( startRule.Rules );
		}

		#region VerifyConjunctionRules

		/// <summary>
		/// Non-throwing wrapper. It reports the first non-terminal whose rules break the
		/// conjunction constraints and stops there. Both outputs are null when every symbol passes.
		/// </summary>
		internal static void VerifyConjunctionRules( NonTerminalSymbolsCollection nonTerminalSymbols, out NonTerminalSymbol offender, out InvalidDescendantOfConjunctionRuleException exception )
		{
			offender = null;
			exception = null;

			foreach ( NonTerminalSymbol nts in nonTerminalSymbols )
			{
				try
				{
					VerifyConjunctionRules( nts.Rules );
				}
				catch ( InvalidDescendantOfConjunctionRuleException ex )
				{
					offender = nts;
					exception = ex;
					return;
				}
			}
		}

        /// <summary>
		/// Throws a special exception if a <see cref="SyntaxRule"/> is encountered in the new collection
		/// that has disallowed rule hierarchy. 
        /// </summary>
        /// <param name="rules">Rules to verify.</param>
        private static void VerifyConjunctionRules( SyntaxRulesCollection rules )
		{
			InvalidDescendantOfConjunctionRuleException exception = null;

			for ( int i = 0, count = rules.Count; i < count; i++ )
			{
                SyntaxRuleBase rulesChild = rules[i];
				SyntaxRule child = rulesChild as SyntaxRule;
				var conjunctionRule = rulesChild as ConjunctionRule;

				if ( conjunctionRule != null )
				{
					ConjunctionRule.VerifyDescendantChain( conjunctionRule, out exception );
                    if (exception != null)
                    {
                        throw exception;
                    }
                }

                // Does not descend through NonTerminalRule references, so each non-terminal's own
                // rules must be verified separately, as the collection overload does.
                if ( child != null && !(child is NonTerminalRule) && child.HasRules )
					VerifyConjunctionRules( child.Rules );
			} 
		}

		

		#endregion

		#region VerifyForTerminalSymbols

		/// <summary>
		/// Throws if any reachable structural rule has no child rules, since such a rule can never
		/// reach a terminal. A null start rule is accepted silently.
		/// </summary>
		private static void VerifyForTerminalSymbols( NonTerminalRule startRule )
		{
			if ( startRule == null )
				return;

			var alreadyProcessed = new Dictionary<NonTerminalSymbol, object>();
			SyntaxRulesCollection rules = startRule.Rules;
			MissingTerminalRuleException exception = null;

			VerifyForTerminalSymbols( rules, alreadyProcessed, ref exception );

			if ( exception != null )
				throw exception;
		}
		private static void VerifyForTerminalSymbols( SyntaxRulesCollection rules, Dictionary<NonTerminalSymbol, object> alreadyProcessed, ref MissingTerminalRuleException exception )
		{
			for ( int i = 0, count = rules.Count; i < count; i++ )
			{
				var child = rules[ i ] as SyntaxRule;
				var nts = child as NonTerminalRule;

				if ( nts != null )
				{
					var nonTerminalSymbol = nts.NonTerminalSymbol;

					// Each non-terminal is checked only once. This also stops infinite recursion
					// on recursive grammars.
					if ( alreadyProcessed.ContainsKey( nonTerminalSymbol ) )
						continue;

					alreadyProcessed.Add( nonTerminalSymbol, null );
				}

				if ( child != null )
				{
					// Every SyntaxRule, including a NonTerminalRule, must have child rules.
					// TerminalRules are not SyntaxRules and are the leaves that end this check.
					if ( !child.HasRules )
					{ 
						exception = new MissingTerminalRuleException( child );
						return;
					}

					VerifyForTerminalSymbols( child.Rules, alreadyProcessed, ref exception );
				}

				if ( exception != null )
					return;
			}
		} 
		#endregion

		#region VerifyNegationRules

		/// <summary>
		/// Same shape as the conjunction wrapper: the first offending non-terminal and its
		/// exception, or both null.
		/// </summary>
		internal static void VerifyNegationRules( NonTerminalSymbolsCollection nonTerminalSymbols,  out NonTerminalSymbol offender, out NegationRuleIsFirstDescendantException exception )
		{
			offender = null;
			exception = null;

			foreach ( NonTerminalSymbol nts in nonTerminalSymbols )
			{
				try
				{
					VerifyNegationRules( nts.Rules );
				}
				catch ( NegationRuleIsFirstDescendantException ex )
				{
					offender = nts;
					exception = ex;
					return;
				}
			}
		}

        /// <summary>
		/// Throws an exception if the <see cref="NegationRule"/> is the first descendant of another rule.
        /// </summary>
        /// <param name="rules">Rules to verify.</param>
        private static void VerifyNegationRules( SyntaxRulesCollection rules )
		{
			// walk through siblings
			for ( int i = 0, count = rules.Count; i < count; i++ )
			{
                SyntaxRuleBase rulesChild = rules[i];

				// A negation cannot be the first child of any collection, at any depth below a
				// non-terminal, until another NonTerminalRule is reached.
				if ( i == 0 && rulesChild is NegationRule )
				{
					throw new NegationRuleIsFirstDescendantException( rules.ParentRule, rulesChild as NegationRule );
				}

				SyntaxRule child = rulesChild as SyntaxRule;

                if ( child != null && !(child is NonTerminalRule) && child.HasRules )
					VerifyNegationRules( child.Rules );
			}
		}
		#endregion //VerifyNegationRules

		#endregion //VerifyRuleTree

		#region Private Methods

		/// <summary>
		/// Throws if the owning grammar is parsing. Collections with no reachable NonTerminalRule
		/// ancestor are never blocked.
		/// </summary>
		private void VerifyNotInAnalyze()
		{
			NonTerminalSymbol nts = this.GetParentNonTerminalSymbol();
			var grammar = nts != null ? nts.Grammar : null;
			if ( grammar != null && grammar.IsInParse )
				throw new Exception( Utilities.GetString( "Collection_Exception_ParseInProgress" ) );
		}

		private NonTerminalSymbol GetParentNonTerminalSymbol()
		{
			// Starts at the owning rule itself, so a collection directly under a NonTerminalRule
			// finds that rule's symbol.
			for ( SyntaxRuleBase rule = this.parentRule; rule != null; rule = rule.Parent )
			{
				var nts = rule as NonTerminalRule;
				if ( nts != null )
					return nts._NonTerminalSymbol;
			}

			return null;
		}
		
		private static bool IsInDictionary( SyntaxRule rule, Dictionary<NonTerminalRule, object> dictionary )
		{
			if ( dictionary == null )
				return false;

			var child = rule as NonTerminalRule;

			return child != null && dictionary.ContainsKey( child );
		}

		#endregion //Private Methods

		#region Internal static methods

		/// <summary>
		/// Collects non-terminals referenced from this symbol's rules without going into them. Only
		/// the first level of non-terminal references is included, and duplicates are collapsed.
		/// </summary>
		internal static IEnumerable<NonTerminalSymbol> GetImmediateDescendants( NonTerminalSymbol nonTerminalSymbol )
		{
			var table = new Dictionary<NonTerminalSymbol, object>();
			GetImmediateDescendants( nonTerminalSymbol.Rules, table );
			return table.Keys;
		}

		private static void GetImmediateDescendants( SyntaxRulesCollection rules, Dictionary<NonTerminalSymbol, object> table )
		{
			foreach ( SyntaxRuleBase child in rules )
			{
				var rule = child as SyntaxRule;
				var nts = rule as NonTerminalRule;

				if ( nts != null )
				{
					var nonTerminalSymbol = nts.NonTerminalSymbol;

					if ( !table.ContainsKey( nonTerminalSymbol ) )
						table.Add( nonTerminalSymbol, null );
				}
				else if ( rule != null && rule.HasRules )
					GetImmediateDescendants( rule.Rules, table );
			}
		}
		
		/// <summary>
		/// Builds a transitive descendant set for every symbol. table.Add throws if the caller's
		/// table already holds one of them.
		/// </summary>
		internal static void GetDescendantNonTerminals( NonTerminalSymbolsCollection nonTerminalSymbols, Dictionary<NonTerminalSymbol, Dictionary<NonTerminalSymbol, object>> table )
		{
			var values = nonTerminalSymbols.Table.Values;
			foreach ( NonTerminalSymbol nts in values )
			{
				var descendants = new Dictionary<NonTerminalSymbol, object>();
				GetDescendantNonTerminals( nts, descendants );
				table.Add( nts, descendants );
			}
		}

		internal static void GetDescendantNonTerminals( NonTerminalSymbol nonTerminalSymbol, Dictionary<NonTerminalSymbol, object> table )
		{
			var alreadyProcessed = new Dictionary<NonTerminalSymbol, object>();
			var list = new List<Symbol>();

			GetDescendants( nonTerminalSymbol, alreadyProcessed, nonTerminalSymbol.Rules, list, false );

			foreach ( var symbol in list )
			{
				var nts = symbol as NonTerminalSymbol;

				if ( !table.ContainsKey( nts ) )
					table.Add( nts, null );
			}
		}

		/// <summary>
		/// Starts from the symbol's own rule as ancestor. Terminals are gathered only when asked
		/// for, and the walk never stops early.
		/// </summary>
		internal static void GetDescendants( NonTerminalSymbol nonTerminalSymbol, Dictionary<NonTerminalSymbol, object> alreadyProcessed, SyntaxRulesCollection rules, List<Symbol> list, bool includeTerminalSymbols )
		{
			GetDescendants( nonTerminalSymbol.NonTerminalRule, alreadyProcessed, rules, list, null, includeTerminalSymbols, false );
		}

		/// <summary>
		/// Depth-first walk that records non-terminals reached through any path, each once. It also
		/// records every visited rule in ruleList in pre-order, including ones under already-seen
		/// non-terminals' siblings. stopAtFirstTerminalSymbol only ends the current collection's
		/// loop, not outer levels.
		/// </summary>
		internal static void GetDescendants( SyntaxRule ancestor, Dictionary<NonTerminalSymbol, object> alreadyProcessed, SyntaxRulesCollection rules, List<Symbol> list, List<SyntaxRuleBase> ruleList, bool includeTerminalSymbols, bool stopAtFirstTerminalSymbol )
		{
			var ancestorNts = ancestor._NonTerminalSymbol;
			NonTerminalRule nts = null;

			for ( int i = 0, count = rules.Count; i < count; i++ )
			{
				SyntaxRuleBase child = rules[ i ];
				SyntaxRule rule = child as SyntaxRule;

				if ( ruleList != null )
					ruleList.Add( child );

				// Non-SyntaxRules are terminal rules here. They are only collected when requested
				// and are never descended into.
				if ( rule == null )
				{
					if ( includeTerminalSymbols )
					{
						if ( list != null )
							list.Add( child._TerminalSymbol );

						if ( stopAtFirstTerminalSymbol )
							break;
					}

					continue;
				}

				nts = rule as NonTerminalRule;

				if ( nts != null )
				{
					var circularReference = alreadyProcessed.ContainsKey( nts.NonTerminalSymbol );

					// Already-seen non-terminals are skipped before being added, so the later
					// circularReference checks are always false.
					if ( circularReference )
						continue;

					alreadyProcessed.Add( nts.NonTerminalSymbol, null );

					if ( circularReference && ancestorNts != null && nts.NonTerminalSymbol.Equals( ancestorNts ) )
						continue;

					if ( !circularReference && list != null )
						list.Add( nts.NonTerminalSymbol );
				}

				if ( rule != null && rule.HasRules )
					GetDescendants( ancestor, alreadyProcessed, rule.Rules, list, ruleList, includeTerminalSymbols, stopAtFirstTerminalSymbol );
			}
		}

		#endregion //Internal static methods

		#endregion //Internal Methods

		#endregion //Methods

		#region IEnumerable<SyntaxRule> Interface members

		IEnumerator<SyntaxRuleBase> IEnumerable<SyntaxRuleBase>.GetEnumerator()
		{
			// Cast of List's struct enumerator to the interface, so it is boxed once per
			// enumeration.
			return (IEnumerator<SyntaxRuleBase>)this.list.GetEnumerator();
		}

		#endregion //IEnumerable<SyntaxRule> Interface members

		#region IEnumerable Interface members

		#region GetEnumerator()
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
		
		#endregion //GetEnumerator()

		#endregion //IEnumerable Interface members
	}
	#endregion //SyntaxRulesCollection class
}
