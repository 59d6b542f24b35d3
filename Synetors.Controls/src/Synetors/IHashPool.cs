/*
 * Pool whose items can also be read by key through an indexer.
 */
namespace Synetors
{
    public interface IHashPool<TKey, TValue> : IPool<TValue>
    {
        TValue this[TKey key] { get; }
    }

}
