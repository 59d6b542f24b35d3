/*
 * Pairs a grammar NonTerminalSymbol with the LALR productions generated for it and answers
 * structural questions over them. These are: which terminals can start it, whether a given
 * nonterminal can end it, whether one terminal alone forms a production, and whether it has an
 * empty alternative. Enumeration goes through Productions, so an instance with no productions
 * yields an empty, lazily created list. Equality and hashing use only the symbol, so two instances
 * for the same symbol are interchangeable as dictionary keys.
 */
using System.Collections;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
    internal class NonTerminal : TermBase, IEnumerable<Production>
	{
		#region Member variables

		private NonTerminalSymbol nonTerminalSymbol;
		private ProductionList productions;

		#endregion // Member variables

		#region Constructors

		internal NonTerminal(NonTerminalSymbol nts)
			:this(nts, null)
		{
		}

		internal NonTerminal(NonTerminalSymbol nts, ProductionList productions)
		{
			this.nonTerminalSymbol = nts;
			this.productions = productions;
		}

		#endregion // Constructors

		#region Internal properties

		#region NonTerminalSymbol

		internal NonTerminalSymbol NonTerminalSymbol
		{
			get { return this.nonTerminalSymbol; }
		}

		#endregion // NonTerminalSymbol

		#region Productions

		internal ProductionList Productions
		{
			get
			{
				if (this.productions == null)
					this.productions = new ProductionList(0);

				return this.productions;
			}
			set { this.productions = value; }
		}

		#endregion // Productions

		#endregion // Internal properties

		#region Public methods

		#region ToString

		public override string ToString()
		{
			return this.NonTerminalSymbol.Name;
		}

		#endregion // ToString

		#endregion // Public methods

		#region Internal methods

		#region GetFirstTerminals

		/// <summary>
		/// Seeds the visited set with this symbol, so a production that starts with this same
		/// nonterminal is not expanded again.
		/// </summary>
		internal HashSet<TerminalSymbol> GetFirstTerminals(Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals, HashSet<TerminalSymbol> set)
		{
            HashSet<NonTerminalSymbol> ntsHash = new HashSet<NonTerminalSymbol>();
			ntsHash.Add(this.nonTerminalSymbol);
			return GetFirstTerminals(nonTerminals, set, ntsHash);
		}

        /// <summary>
        /// Adds to set the terminal at position 0 of each production. For a leading nonterminal, it
        /// recurses into that symbol's productions taken from nonTerminals, which must contain
        /// every such symbol. Visited symbols stay in stack for the whole walk, so each is expanded
        /// once and left recursion terminates. A leading Repetition has no symbol and adds nothing,
        /// while a leading Epsilon adds the grammar's epsilon terminal. Example: A → B x | y with B
        /// → z gives {z, y}.
        /// </summary>
        internal HashSet<TerminalSymbol> GetFirstTerminals(Dictionary<NonTerminalSymbol, NonTerminal> nonTerminals, HashSet<TerminalSymbol> set, HashSet<NonTerminalSymbol> stack)
		{
			foreach (Production production in this)
			{
				if (production.Count == 0)
					continue;

				TermBase term = production[0];
				Symbol symbol = term.Symbol;
				TerminalSymbol ts = symbol as TerminalSymbol;
				NonTerminalSymbol nts = ts == null ? symbol as NonTerminalSymbol : null;

				if (ts != null && !set.Contains(ts))
				{
					set.Add(ts);
				}
				else if (nts != null && !stack.Contains(nts))
				{
					stack.Add(nts);
					NonTerminal nt = nonTerminals[nts];
					nt.GetFirstTerminals(nonTerminals, set, stack);
				}
			}

			return set;
		}

		#endregion // GetFirstTerminals

		#region Symbol

		internal override Symbol Symbol
		{
			get { return this.nonTerminalSymbol; }
		}

		#endregion // Symbol

		#region FirstNonEpsilonProduction

		/// <summary>
		/// Returns the first production that is not epsilon, not empty and not a single term whose
		/// symbol id is 3, or null if none qualifies.
		/// </summary>
		public Production FirstNonEpsilonProduction
		{
			get
			{
				foreach (Production production in this.productions)
				{
					// Skip epsilon and empty productions.
					if (production.IsEpsilon || production.Count == 0)
						continue;

					if (production.Count == 1 && production[0].Symbol.IdAsShort == 3)
						continue;

					return production;
				}

				return null;
			}
		}

		#endregion // FirstNonEpsilonProduction

		#region IsLastTerm

		internal bool IsLastTerm(NonTerminal derivation)
		{
            HashSet<NonTerminal> stack = new HashSet<NonTerminal>();
			return this.IsLastTerm(derivation, stack);
		}

        /// <summary>
        /// Scans each production from its last term leftwards, skipping end-of-stream, Repetition
        /// and Epsilon terms. A terminal ends that production's scan and a match returns true. A
        /// nonterminal that is neither this nor has an epsilon alternative is asked recursively and
        /// decides the production. A nonterminal that is this or may be empty is passed over, so
        /// the scan moves to the term before it. Example: for A → x B C with C → ε | y, C is passed
        /// over and B matches.
        /// </summary>
        internal bool IsLastTerm(NonTerminal derivation, HashSet<NonTerminal> stack)
		{
			// Each nonterminal is expanded at most once per walk, which ends cycles.
			if (stack.Contains(this))
				return false;

			stack.Add(this);

			foreach (Production production in this)
			{
				if (production.Count == 0) 
					continue;

				for (int i = production.Count - 1; i >= 0; i--)
				{
					TermBase term = production[i];

					if (term.IsEndOfStream ||
						term is Repetition ||
						term is Epsilon)
						continue;

					NonTerminal nonTerminal = term as NonTerminal;

					if (nonTerminal == null)
						break;

					if (nonTerminal == derivation)
						return true;

					if (nonTerminal != this && !nonTerminal.HasEpsilonFirstTerm)
					{
						if (!nonTerminal.IsLastTerm(derivation, stack))
							break;

						return true;
					}
				}
			}

			return false;
		}

		#endregion // IsLastTerm

		#region IsOnlyTerm

		/// <summary>
		/// True when some production consists of exactly one Terminal for ts.
		/// </summary>
		internal bool IsOnlyTerm(TerminalSymbol ts)
		{
			foreach (Production production in this)
			{
				if (production.Count != 1)
					continue;

				Terminal terminal = production[0] as Terminal;

				if (terminal != null && terminal.TerminalSymbol == ts)
					return true;
			}

			return false;
		}

		#endregion // IsOnlyTerm

		#region HasEpsilonFirstTerm

		/// <summary>
		/// Only a production made of a single Epsilon counts; the Epsilon-plus-end-of-stream form
		/// that Production.IsEpsilon also accepts does not.
		/// </summary>
		internal bool HasEpsilonFirstTerm
		{
			get
			{
				foreach (Production production in this)
				{
					if (production.Count == 1 && production[0] is Epsilon)
						return true;
				}

				return false;
			}
		}

		#endregion // HasEpsilonFirstTerm

		#region IsRepetition

		internal bool IsRepetition
		{
			get { return this.NonTerminalSymbol is RepetitionNonTerminalSymbol; }
		}

		#endregion // IsRepetition

		#endregion // Internal methods

		#region IEnumerable<Production> Members

		IEnumerator<Production> IEnumerable<Production>.GetEnumerator()
		{
			foreach (Production production in this.Productions)
			{
				yield return production;
			}
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<Production>)this).GetEnumerator();
		}

		#endregion

		#region Overrides

		public override int GetHashCode()
		{
			return this.nonTerminalSymbol.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			NonTerminal nt = obj as NonTerminal;
			return nt != null && this.nonTerminalSymbol == nt.nonTerminalSymbol;
		}

		#endregion // Overrides

	}
}
