/*
 * An ordered list of terms forming one alternative of a nonterminal in the LALR generator. Its
 * helpers find the symbol before or after a position, treating Repetition terms as references to a
 * span of the same production indexed by Start and End. GetLookaheads turns the term after a
 * position into terminals using precomputed first-terminal sets.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal class Production : List<TermBase>
	{
		#region Member variables

		/// <summary>
		/// HasRepetition and GetRepetition report repetitions only while this is non-null.
		/// </summary>
		private Production epsilonProduction;
		private UInt16 index;

		#endregion // Member variables

		#region Clone

		/// <summary>
		/// Shallow copy: the new list holds the same term objects, and index and epsilonProduction
		/// are not copied, so a clone has Index 0 and HasRepetition false.
		/// </summary>
		internal Production Clone()
		{
			Production clone = new Production();

			foreach (TermBase term in this)
				clone.Add(term);

			return clone;
		}

		#endregion // Clone

		#region GetRepetition

		/// <summary>
		/// Returns the first Repetition term with its position and the symbol of the term just
		/// before it. It returns null with index -1 when there is no repetition or HasRepetition is
		/// false.
		/// </summary>
		internal Repetition GetRepetition(out Symbol preceding, out int index)
		{
			index = -1;
			Repetition repetition = null;
			preceding = null;

			int count = this.Count - 1;
			if (this.epsilonProduction == null)
				return null;

			for (int i = 0; i <= count; i++)
			{
				TermBase term = this[i];
				repetition = term as Repetition;

				if (repetition != null)
				{
					index = i;
					preceding = this[i - 1].Symbol;
					break;
				}
			}

			return repetition;
		}

		#endregion // GetRepetition

		#region Index

		public UInt16 Index { get { return this.index; } }

		#endregion // Index

		#region AddTerms

		internal void AddTerms(IEnumerable<TermBase> terms)
		{
			this.AddRange(terms);
		}

		#endregion // AddTerms

		#region AddTerm

		internal void AddTerm(TermBase term)
		{
			this.Add(term);
		}

		#endregion // AddTerm

		#region InsertTerm

		internal void InsertTerm(int index, TermBase term)
		{
			this.Insert(index, term);
		}

		#endregion // InsertTerm

		#region GetFromSymbol

		/// <summary>
		/// Gives the symbol of the term before index, or null at position 0. If that term is a
		/// Repetition, the term at its End is used instead. Example: for [a, b, Rep(1,1), c], index
		/// 3 yields b's symbol.
		/// </summary>
		internal Symbol GetFromSymbol(int index)
		{
			TermBase term = this[index];
			if (term is Repetition)
			{
				Utilities.DebugFail("Don't call this method on Repetitions.");
				return null;
			}

			if (index == 0)
				return null;

			term = this[index - 1];
			Repetition repetition = term as Repetition;

			if (repetition != null)
				term = this[repetition.End];

			return term.Symbol;
		}

		#endregion // GetFromSymbol

		#region GetToSymbol

		internal Symbol GetToSymbol(int index)
		{
			TermBase term = this.GetToTerm(index, true);
			if (term == null)
				return null;

			return term.Symbol;
		}

		#endregion // GetToSymbol

		#region GetToTerm

		/// <summary>
		/// Mirror of GetFromSymbol: returns the term after index, or null at the last position, and
		/// for a following Repetition returns the term at its Start. assert decides whether a
		/// Repetition at index raises a debug failure.
		/// </summary>
		internal TermBase GetToTerm(int index, bool assert)
		{
			TermBase term = this[index];
			if (term is Repetition )
			{
				if (assert)
					Utilities.DebugFail("Don't call this method on Repetitions.");

				return null;
			}

			int count = this.Count - 1;
			if (index == count)
				return null;

			term = this[index + 1];
			Repetition repetition = term as Repetition;

			if (repetition != null)
				term = this[repetition.Start];

			return term;
		}

		#endregion // GetToTerm

		#region GetLookaheads

		/// <summary>
		/// position is that of the current term, and the term after it supplies the lookaheads. A
		/// terminal gives itself, a nonterminal gives its set from firstTerminals, and a Repetition
		/// is read through its Start term. Example: for [a, B, c], position 0 gives B's first
		/// terminals, position 1 gives [c], and position 2 returns null.
		/// </summary>
		public List<TerminalSymbol> GetLookaheads(int position, Dictionary<NonTerminalSymbol, HashSet<TerminalSymbol>> firstTerminals)
		{
			if (firstTerminals == null)
			{
				Utilities.DebugFail("Don't call this method unless you have first terminals to pass in.");
				return null;
			}

			int length = this.Count;

			position++;

			if (position >= length)
			{
				// We are at the end of the production so we need to look for
				// an action for the following symbol.
				//
				return null;
			}

			Symbol symbol = null;
			TermBase term = this[position];
			Repetition repetition = term as Repetition;

			if (repetition != null)
				symbol = this[repetition.Start].Symbol;
			else
				symbol = term.Symbol;

			TerminalSymbol terminalSymbol = symbol as TerminalSymbol;
			NonTerminalSymbol nonTerminalSymbol = terminalSymbol == null ? symbol as NonTerminalSymbol : null;

			List<TerminalSymbol> lookaheads = new List<TerminalSymbol>();

			if (terminalSymbol != null)
			{
				lookaheads.Add(terminalSymbol);
			}
			else
			{
				HashSet<TerminalSymbol> firstTerminalsForNonTerminal = firstTerminals[nonTerminalSymbol];
				lookaheads.AddRange(firstTerminalsForNonTerminal);
			}

			return lookaheads;
		}

		#endregion // GetLookaheads

		#region HasRepetition

		internal bool HasRepetition
		{
			get { return null != this.epsilonProduction; }
		}

		#endregion // HasRepetition

		#region IsEpsilon

		public bool IsEpsilon
		{
			get
			{
				return (Count == 1 && this[0] is Epsilon) ||
					(Count == 2 && this[0] is Epsilon && this[1].IsEndOfStream);
			}
		}

		#endregion // IsEpsilon

		#region SymbolCount

		/// <summary>
		/// Counts every term except Epsilon, so Repetition and end-of-stream terms are included.
		/// </summary>
		internal UInt16 SymbolCount
		{
			get
			{
				UInt16 count = 0;

				foreach (TermBase term in this)
					if (!(term is Epsilon))
						count++;

				return count;
			}
		}

		#endregion // SymbolCount

		#region LastTerm

		internal TermBase LastTerm
		{
			get { return this.Count == 0 ? null : this[Count - 1]; }
		}

		#endregion // LastTerm

		#region FirstTerm

		internal TermBase FirstTerm
		{
			get { return this.Count == 0 ? null : this[0]; }
		}

		#endregion // FirstTerm

		#region SetIndex

		internal void SetIndex(int value)
		{
			this.index = (UInt16)value;
		}

		#endregion // SetIndex

		#region ToString

		internal string ToString(NonTerminalSymbol nts)
		{
			StringBuilder sb = new StringBuilder();
			LALRParserGenerator.LRItem.ToString(sb, nts, this, -1, (int?)null, null);
			return sb.ToString();
		}

		#endregion // ToString
	}
}
