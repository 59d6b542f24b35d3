using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Shared.CombinationEnumerator
{
    /// <summary>
    /// Enumerates every combination that takes one value from each position, the last position
    /// changing fastest: {a,b} x {1,2} gives (a,1), (a,2), (b,1), (b,2).
    /// </summary>
    public class CombinationEnumerator<T>
    {
        private readonly T[][] _values;

        private CombinationEnumerator(T[][] values)
        {
            _values = values;
        }

        public static CombinationEnumerator<T> Create(T[][] values)
        {
            return new CombinationEnumerator<T>(values.Select(v => v.ToArray()).ToArray());
        }

        /// <summary>
        /// Combinations of the 0-based indices 0..count-1 of each position (for int only).
        /// </summary>
        public static CombinationEnumerator<T> Create(int[] counts)
        {
            if (typeof(T) != typeof(int))
                throw new InvalidOperationException("Counts can only be enumerated as Int32 indices.");

            return new CombinationEnumerator<T>(counts.Select(c => Enumerable.Range(0, c).Cast<T>().ToArray()).ToArray());
        }

        public static long GetTotalCombinations(int[] counts)
        {
            return counts.Aggregate(1L, (total, c) => total * c);
        }

        public long TotalCombinations => _values.Aggregate(1L, (total, v) => total * v.Length);

        public IEnumerable<T[]> GetCombinations()
        {
            if (_values.Length == 0 || _values.Any(v => v.Length == 0))
                yield break;

            var positions = new int[_values.Length];
            while (true)
            {
                yield return positions.Select((p, i) => _values[i][p]).ToArray();

                int k = positions.Length - 1;
                while (k >= 0 && ++positions[k] == _values[k].Length)
                {
                    positions[k] = 0;
                    k--;
                }

                if (k < 0)
                    yield break;
            }
        }
    }
}
