using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    ///  Helper class for lists and arrays
    /// </summary>
	[TSClientName("ArrayExtension"), KotlinClientName("ArrayExtension")]
    public static class ArrayUtil
    {
        /// <summary>
        /// Shuffles a list in random order using the Fisher-Yates shuffle algorithm.
        /// </summary>
        /// <typeparam name="T">The type of elements in the list.</typeparam>
        /// <param name="list">The list to shuffle.</param>
		public static void Shuffle<T>(this IList<T> list)
		{
			// A null list is ignored. Lists of zero or one item make no swaps, since the loop
			// needs i > 0.
			if (list != null)
			{
				System.Random rand = new Random();

                for (int i = list.Count - 1; i > 0; i--)
                {
                    // m ranges over 0..i inclusive, so an item may stay where it is. That choice
                    // keeps every ordering equally likely.
                    int m = rand.Next(i + 1);
                    T tmp = list[i];
                    list[i] = list[m];
                    list[m] = tmp;
                }
            }
		}

        /// <summary>
        /// Sorts the elements in the specified list using the quicksort algorithm.
        /// </summary>
        /// <param name="list">The list whose items will be sorted using the quicksort algorithm.</param>
        /// <param name="comparison">The comparison function used to sort the items in the list.</param>
        public static void QuickSort(IList list, Func<object, object, int> comparison)
        {
            // An empty list gives high = -1, so nothing happens. Sorting is in place and not
            // stable.
            QuickSort(list, 0, list.Count - 1, comparison);
        }

        private static void QuickSort(IList list, int low, int high, 
            Func<object, object, int> comparison)
        {
            if (low < high)
            {
                int pi = Partition(list, low, high, comparison);

                QuickSort(list, low, pi - 1, comparison);  // Before pi
                QuickSort(list, pi + 1, high, comparison); // After pi
            }
        }

        /// <summary>
        /// Lomuto partition: the last item is the pivot, items comparing less than or equal to it
        /// are swapped to the front, and the pivot is then placed at i. For [3,1,2] the pivot 2
        /// ends at index 1, giving [1,2,3], and 1 is returned.
        /// </summary>
        private static int Partition([MutableParameter] IList list, int low, int high,
            Func<object, object, int> comparison)
        {
            var pivot = list[high]; 
            int i = low; 
            for (int j = low; j < high; j++)
            {
                int result = comparison(list[j], pivot);
                if (result <= 0) 
                {
                    var temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                    i++;
                }
            }

            var temp1 = list[i];
            list[i] = list[high];
            list[high] = temp1;

            return i;
        }

        /// <summary>
        /// Gets the index in the collection where a value would be inserted to maintain order.
        /// </summary>
        /// <typeparam name="T">The type of the values in the list.</typeparam>
        /// <param name="collection">The list to search.</param>
        /// <param name="value">The value to insert.</param>
        /// <returns>index in the list where the value should be inserted.</returns>
        public static int InsertionIndex<T>(this IList<T> collection, T value) where T : IComparable
        {
            // Binary search over the half-open range [bottom, top). -1 only means "not decided
            // yet", because every set result is at least 0. The collection must already be sorted
            // ascending by CompareTo.
            int result = -1;
            int bottom = 0;
            int top = collection.Count;

            while (result == -1)
            {
                if (top <= bottom)
                    result = bottom;
                else
                {
                    int middle = (bottom + top) / 2;

                    // On an equal match this returns the index of some matching item, not
                    // necessarily the first or last of a run of duplicates. Inserting 4 into
                    // [1,3,5] gives 2.
                    switch (Math.Sign(value.CompareTo(collection[middle])))
                    {
                        case 0:
                            result = middle;
                            break;

                        case -1:
                            top = middle;
                            break;

                        case 1:
                            bottom = middle + 1;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the index in the collection where a value would be inserted to maintain order using a specified comparison callback function.
        /// </summary>
        /// <typeparam name="T">The type of the values in the list.</typeparam>
        /// <param name="collection">The list to search.</param>
        /// <param name="comparison">The callback function to be used for comparison.</param>
        /// <param name="value">The value to insert.</param>
        /// <returns>index in the list where the value should be inserted.</returns>
		public static int InsertionIndex<T>(this IList<T> collection, Comparison<T> comparison, T value)
		{
			int result = -1;
			int bottom = 0;
			int top = collection.Count;

			while (result == -1)
			{
				if (top <= bottom)
					result = bottom;
				else
				{
					int middle = (bottom + top) / 2;

					// Math.Sign folds comparison results of any magnitude into -1, 0 or 1 for the
					// switch.
					switch (Math.Sign(comparison(value, collection[middle])))
					{
						case 0:
							result = middle;
							break;

						case -1:
							top = middle;
							break;

						case 1:
							bottom = middle + 1;
							break;
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Permution from n Choose k.
        /// </summary>
        /// <typeparam name="T">The type of elements in the list.</typeparam>
        /// <param name="list">The list to permute.</param>
        /// <param name="count">The number of elements in each permution.</param>
        /// <returns>An enumberable of the permuted lists.</returns>
		public static IEnumerable<IEnumerable<T>> Permute<T>(this IEnumerable<T> list, int count)
		{
			// Base case: choosing zero items yields exactly one empty sequence.
			if (count == 0)
			{
				yield return new T[] { };
				yield break;
			}

			foreach (var element in list)
			{
				// Except has set semantics, so it drops every item equal to element and also
				// collapses duplicates in the rest. Lists with repeated values therefore yield
				// fewer sequences. Distinct items yield n!/(n-k)! ordered selections.
				var rest = list.Except(new T[] { element });

				foreach (var x in rest.Permute(count - 1))
					yield return new T[] { element }.Concat<T>(x);
			}
		}


        /// <summary>
        /// Performs Array.BinarySearch lookup but using a callback
        /// </summary>
		public static int BinarySearch<T>(this IList<T> list, Func<T, int> comparisonFunction)
		{
			// A negative callback result means the target lies before the item. On a miss this
			// returns the bitwise complement of the insertion point, as Array.BinarySearch does:
			// an insertion point of 2 is returned as -3.
			int minimumIndex = 0;
			int maximumIndex = list.Count - 1;

			while (minimumIndex <= maximumIndex)
			{
				// Adding half the span to the minimum keeps the midpoint from overflowing, as min
				// + max could.
				int medianIndex = minimumIndex + ((maximumIndex - minimumIndex) >> 1);
				int lookupResult = comparisonFunction(list[medianIndex]);

				if (lookupResult < 0)
					maximumIndex = medianIndex - 1;
				else if (lookupResult > 0)
					minimumIndex = medianIndex + 1;
				else
					return medianIndex;
			}
			return ~minimumIndex;
		}

        /// <summary>
        /// Performs Array.BinarySearch lookup but using a callback
        /// </summary>
		public static int BinarySearch<T>(this IIndexedPool<T> list, Func<T, int> comparisonFunction)
		{
			// Same algorithm as the IList overload; keep the two in step.
			int minimumIndex = 0;
			int maximumIndex = list.Count - 1;

			while (minimumIndex <= maximumIndex)
			{
				int medianIndex = minimumIndex + ((maximumIndex - minimumIndex) >> 1);
				int lookupResult = comparisonFunction(list[medianIndex]);

				if (lookupResult < 0)
					maximumIndex = medianIndex - 1;
				else if (lookupResult > 0)
					minimumIndex = medianIndex + 1;
				else
					return medianIndex;
			}
			return ~minimumIndex;
		}


		/// <summary>
		/// Gets the element of the list specified or get the element in the list based on the index being used as an offset from 0 if the index is larger than the list size
		/// </summary>
		/// <typeparam name="T">The type of elements in the list.</typeparam>
		/// <param name="list">The list</param>
		/// <param name="index">The offset index</param>
		public static T GetModulus<T>(this IList<T> list, int index) {
			// Null or empty lists return the default value before the modulus, which would
			// otherwise divide by zero.
			if (list == null) {
				return default(T);
			}

			if (list.Count == 0) {
				return default(T);
			}

			// With 3 items, index 7 maps to 1.
			return list[index % list.Count];
		}

		/// <summary>
		/// Gets the element of the list specified or get the element in the list based on the index being used as an offset from 0 if the index is larger than the list size
		/// </summary>
		/// <param name="list">The list</param>
		/// <param name="index">The offset index</param>
		public static object GetModulusObject(this IList list, int index) {
			if (list == null) {
				return null;
			}

			if (list.Count == 0) {
				return null;
			}

			return list[index % list.Count];
		}
	}
}
