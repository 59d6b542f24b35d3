using System.Collections.Concurrent;
using System.Collections.Generic;

namespace BRASATEC.Shared.SpecializedCollections
{
    /// <summary>
    /// A thread-safe dictionary keyed by arrays, compared with the given array comparer.
    /// </summary>
    public class MultiKeyConcurrentDictionary<TKey, TValue> : ConcurrentDictionary<TKey[], TValue>
    {
        public MultiKeyConcurrentDictionary(IEqualityComparer<TKey[]> comparer) : base(comparer) { }
    }
}
