/*
 * A marker term that points at a span of other terms in the same production by start and end
 * indices, both inclusive. It has no symbol of its own, so lookups follow the indices.
 */
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal class Repetition : TermBase
	{
		#region Member variables

		private int start = -1;
		private int end = -1;

		#endregion

		#region Constructors

		internal Repetition(int start, int end)
		{
			this.start = start;
			this.end = end;
		}

		#endregion // Constructors

		#region Public methods

		public override string ToString()
		{
			return string.Format("[Rep({0}, {1})]", this.start, this.end);
		}

		#endregion // Public methods

		#region Public properties

		#region Start

		public int Start
		{
			get { return this.start; }
		}

		#endregion // Start

		#region End

		public int End
		{
			get { return this.end; }
		}

		#endregion // End

		#endregion // Public properties

		#region Public methods

		#region GetStartSymbol

		public Symbol GetStartSymbol(Production production)
		{
			return this.GetSymbol(production, true);
		}

		#endregion // GetStartSymbol

		#region GetEndSymbol

		public Symbol GetEndSymbol(Production production)
		{
			return this.GetSymbol(production, false);
		}

		#endregion // GetEndSymbol

		#region GetSymbol

		/// <summary>
		/// Starts at the start or end index. While the term there has no symbol (a nested
		/// Repetition), it jumps to that repetition's start, until a symbol is found.
		/// </summary>
		public Symbol GetSymbol(Production production, bool start)
		{
			Symbol result = null;

			int look = start ? this.start : this.end;
			while (result == null)
			{
				TermBase term = production[look];
				result = term.Symbol;

				if (result == null)
				{
					Repetition repetition = term as Repetition;
					look = repetition.start;
				}
			}

			return result;
		}

		#endregion // GetSymbol

		#region GetTerms

		/// <summary>
		/// Yields the terms from Start to End inclusive, leaving out Epsilon terms.
		/// </summary>
		public IEnumerable<TermBase> GetTerms(Production production)
		{
			for (int i = this.Start; i <= this.End; i++)
			{
				TermBase term = production[i];

				if (term is Epsilon)
					continue;

				yield return term;
			}
		}

		#endregion // GetTerms

		#endregion // Public methods

		#region Overrides

		/// <summary>
		/// XOR can collide: (1, 2) and (2, 1) both give 3. Equals still tells them apart.
		/// </summary>
		public override int GetHashCode()
		{
			return this.start ^ this.end;
		}

		public override bool Equals(object obj)
		{
			Repetition r = obj as Repetition;
			return r != null && this.start == r.start && this.end == r.end;
		}

		#endregion // Overrides

	}
}
