using System;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Olap
{
	/// <summary>
	/// Represents generic cache for counting the number of items. Item must support equal operator.
	/// </summary>
	/// <typeparam name="T">Type of the item.</typeparam>
	public class TopCountCache<T>
	{
		/// <summary>
		/// Gets the top item frequently added to the cache.
		/// </summary>
		public T TopItem
		{
			// Throws InvalidOperationException from Max when no item has been added, because Max
			// over an empty dictionary has no result.
			get
			{
                // Finds the highest count first, then returns the first key that reaches it.
                int max = _itemsCache.Max(kvp => kvp.Value);

				// When several items share the highest count, the winner is whichever the
				// dictionary enumerates first. Dictionary gives no ordering guarantee, so ties are
				// not tied to insertion order. Example: A, B, A, B gives counts of 2 and 2, and
				// either key may come back.
				return _itemsCache.Where(kvp => kvp.Value == max).First().Key;
			}
		}

		/// <summary>
		/// Maps each distinct item to the number of times AddCount saw it. Equality follows the
		/// default comparer of T.
		/// </summary>
		private IDictionary<T, int> _itemsCache = new Dictionary<T, int>();

		/// <summary>
		/// Adds the item to the inner cache.
		/// </summary>
		/// <param name="item">The item to be counted.</param>
		public void AddCount(T item)
		{
            // Skips null references, since Dictionary rejects null keys. For a nullable value
            // type, an empty value boxes to null, so the `as ValueType` test also yields null and
            // such values are skipped too.
            if (item as ValueType == null && item == null)
                return;

            // The first occurrence starts at 1, and later occurrences increment the stored count.
            if (!_itemsCache.ContainsKey(item))
            {
                _itemsCache.Add(item, 1);
            }
            else
			    _itemsCache[item] = _itemsCache[item] + 1;

		}
	}
}
