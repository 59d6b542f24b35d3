/*
 * TermCollection keeps a set of terms in a list ordered by ascending symbol id, holding at most
 * one term per id. Find is a binary search that returns either the index of a match or the
 * complement of the insertion point. AddTerm, RemoveTerm and AddTerms all use that result to keep
 * the list ordered. AddTerms and AddTerm return true only when something new was inserted.
 * Enumeration yields the terms in id order, and OverlapsWith compares two collections by their ids
 * alone.
 */
namespace Synetors.SyntaxParsing.Parser.LALRParser
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal static partial class LALRParserGenerator
	{
		#region Nested Types

		#region TermCollection

		internal class TermCollection : IEnumerable<TermBase>
		{
			#region Nested Types

			/// <summary>
			/// Holds the id read from SymbolId at the moment the term was added; all ordering and
			/// lookup go by this stored id.
			/// </summary>
			private struct TermCache
			{
				public int Id;
				public TermBase Term;

				public TermCache(int id, TermBase term)
				{
					this.Id = id;
					this.Term = term;
				}
			}
			#endregion // Nested Types

			#region Member Variables

			/// <summary>
			/// Sorted by TermCache.Id with no repeated ids; every mutator relies on this ordering.
			/// </summary>
			private List<TermCache> terms = new List<TermCache>();

			#endregion // Member Variables

			#region IEnumerable<TermBase> Members

			IEnumerator<TermBase> IEnumerable<TermBase>.GetEnumerator()
			{
				for (int i = 0, count = this.Count; i < count; i++)
					yield return this.terms[i].Term;
			}

			#endregion // IEnumerable<TermBase> Members

			#region IEnumerable Members

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<TermBase>)this).GetEnumerator();
			}

			#endregion // IEnumerable Members

			#region Methods

			public bool AddTerm(TermBase term)
			{
				var symbolId = term.SymbolId;
				var foundIndex = this.Find(symbolId);

				// A negative result means the id is absent; its complement is where to insert it,
				// e.g. ~(-3) = 2.
				if (foundIndex < 0)
				{
					////
					// Maintain the sorted order by inserting in the right place
					this.terms.Insert(~foundIndex, new TermCache(symbolId, term));
					return true;
				}

				return false;
			}

			/// <summary>
			/// Example: this holds ids [2,5] and other holds [3,5,9]; 3 is inserted before 5, the 5
			/// matches and is skipped, and 9 is appended in the tail loop, giving [2,3,5,9] and
			/// true.
			/// </summary>
			public bool AddTerms(TermCollection otherCache)
			{
				////
				// Both lists are sorted by id, so merge them in a single pass.

				var otherTerms = otherCache.terms;
				var otherTermsCount = otherTerms.Count;

				if (otherTermsCount == 0)
					return false;

				var count = this.terms.Count;

				var trackList = this.terms;
				var currentSize = count;
				var almostCurrentSize = currentSize;

				var loopIdx = 0;
				var contender = otherTerms[loopIdx];

				// Begins at the first contender's slot, so existing entries with smaller ids are
				// never compared.
				var startIndex = this.Find(contender.Id);
				if (startIndex < 0)
				{
					startIndex = ~startIndex;
				}

				while (startIndex < trackList.Count)
				{
					var thisItem = trackList[startIndex];

					var remainder = contender.Id - thisItem.Id;

					// Zero means the id is already present, so only the contender advances; a
					// negative value means the contender belongs before thisItem.
					if (remainder <= 0)
					{
						if (remainder < 0)
						{
							trackList.Insert(startIndex, contender);
							currentSize += 1;
						}

						// Leaves as soon as every contender is placed; the size comparison tells
						// whether any insert happened.
						if (otherTermsCount <= (++loopIdx))
							return almostCurrentSize != currentSize;

						contender = otherTerms[loopIdx];
					}

					startIndex += 1;
				}

				////
				// Case of contenders which are greater than anything currently in list
				while (loopIdx < otherTermsCount)
				{
					// Every contender still left has a larger id than any existing entry, so
					// appending keeps the order.
					trackList.Add(otherTerms[loopIdx]);
					currentSize += 1;

					loopIdx += 1;
				}

				return almostCurrentSize != currentSize;
			}

			public bool RemoveTerm(TermBase term)
			{
				var symbolId = term.SymbolId;
				var foundIndex = this.Find(symbolId);

				////
				// Returns back the index where the item would exist if it existed,
				// so the index is -1, or -1 - N where we have to do
				// ~result to see where it exists (or where it would exist)
				if (foundIndex < 0)
				{
					return false;
				}

				this.terms.RemoveAt(foundIndex);
				return true;
			}

			/// <summary>
			/// Example: searching for 7 in [2,5,9] narrows low to 2 and returns ~2 = -3.
			/// </summary>
			private int Find(int id)
			{
				int low = 0;
				int high = this.terms.Count - 1;
				while (low <= high)
				{
					var middle = low + (high - low) / 2;
					var compareResult = this.terms[middle].Id - id;
					if (compareResult == 0)
					{
						return middle;
					}

					////
					// <0 means the item is greater to the left,
					if (compareResult < 0)
					{
						low = middle + 1;
						continue;
					}

					high = middle - 1;
				}

				return ~low;
			}

			/// <summary>
			/// Returns true only for equal counts with the same ids in the same order, which means
			/// equal id sets because both lists are sorted; the term instances are not compared.
			/// </summary>
			public bool OverlapsWith(TermCollection otherCache)
			{
				var count = this.Count;
				if (count != otherCache.Count)
				{
					return false;
				}

				for (int i = 0; i < count; i++)
				{
					if (this.terms[i].Id != otherCache.terms[i].Id)
					{
						return false;
					}
				}

				return true;
			}

			#endregion // Methods

			#region Properties

			public int Count { get { return this.terms.Count; } }

			#endregion // Properties
		}

		#endregion // TermCollection
		#endregion // Nested Types
	}
}
