namespace BRASATEC
{
    /// <summary>
    /// The multi-key dictionary as the older parts (226, 240) name it, with its key depth.
    /// </summary>
    public class MultikeyDictionary<TKey, TValue> : BRASATEC.Shared.SpecializedCollections.MultiKeyDictionary<TKey, TValue>
    {
        public MultikeyDictionary(int depth) : base(depth) { }
    }
}
