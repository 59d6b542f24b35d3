/*
 * Pool that exposes its items by integer index, together with a Count.
 */
namespace Synetors
{
    public interface IIndexedPool<T> : IPool<T>
    {
        T this[int index] { get; }
        int Count { get; }
    }

}
