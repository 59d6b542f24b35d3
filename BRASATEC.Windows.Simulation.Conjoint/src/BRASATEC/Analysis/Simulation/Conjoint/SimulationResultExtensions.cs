/*
 * Looks up a value in a dictionary keyed by label arrays by scanning every pair and comparing each
 * key element by element. Get throws KeyNotFoundException naming the labels when nothing matches,
 * and GetOrDefault returns the type's default.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// Lookups in the engine's results that are keyed by several labels (e.g. segment and
    /// product).
    /// </summary>
    public static class SimulationResultExtensions
    {
        public static TValue Get<TValue>(this IDictionary<string[], TValue> results, params string[] keys)
        {
            foreach (var pair in results)
            {
                // Matching is by content and order: the labels ("Total", "A") find a key holding
                // those two strings in that order, but not ("A", "Total").
                if (pair.Key.SequenceEqual(keys))
                {
                    return pair.Value;
                }
            }
            throw new KeyNotFoundException(string.Join(", ", keys));
        }

        public static TValue GetOrDefault<TValue>(this IDictionary<string[], TValue> results, params string[] keys)
        {
            foreach (var pair in results)
            {
                if (pair.Key.SequenceEqual(keys))
                {
                    return pair.Value;
                }
            }
            return default(TValue);
        }
    }
}
