/*
 * List of alternative productions that grows by appending a term to every alternative, by merging
 * other lists, or by being replicated several times.
 */
using System.Collections.Generic;

namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	internal class ProductionList : List<Production>
	{
		#region Constructors

		internal ProductionList(int capacity)
			:base(capacity)
		{
		}

		#endregion // Constructors

		#region Create

		/// <summary>
		/// Builds count copies of source, cloning each production, and replaces starts with its
		/// entries repeated once per copy so the two stay parallel. Example: two productions, count
		/// 3 and starts [5, 7] give three lists and starts [5, 7, 5, 7, 5, 7]; a null starts stays
		/// null.
		/// </summary>
		internal static void Create(ProductionList source, int count, ref List<int> starts, out List<ProductionList> productions)
		{
			productions = new List<ProductionList>(count);
			List<int> newStarts = null;

			if (starts != null)
				newStarts = new List<int>(source.Count * count);

			for (int i = 0; i < count; i++)
			{
				ProductionList clone = new ProductionList(source.Count);
				productions.Add(clone);

				for (int z = 0; z < source.Count; z++)
				{
					Production production = source[z];
					clone.Add(production.Clone());

					if (starts != null)
						newStarts.Add(starts[z]);
				}
			}

			starts = newStarts;
		}

		#endregion // Create

		#region Constructors

		internal ProductionList(IEnumerable<TermList> terms)
		{
			foreach (TermList list in terms)
				this.Add(TermList.ToProduction(list));
		}

		#endregion // Constructors

		#region AddTerm

		/// <summary>
		/// Appends term to every alternative, first creating one empty production if there are
		/// none.
		/// </summary>
		internal void AddTerm(TermBase term)
		{
			if (this.Count == 0)
				this.Add(new Production());

			foreach (Production production in this)
				production.AddTerm(term);
		}

		#endregion

		#region Merge

		internal void Merge(IEnumerable<ProductionList> source, bool clear)
		{
			if (clear)
				this.Clear();

			foreach (ProductionList srcProds in source)
				this.Merge(srcProds);
		}

		/// <summary>
		/// Adds the same Production objects, not clones, so later changes to them are shared.
		/// </summary>
		internal void Merge(ProductionList source)
		{
			this.AddRange(source);
		}

		#endregion // Merge
	}
}
