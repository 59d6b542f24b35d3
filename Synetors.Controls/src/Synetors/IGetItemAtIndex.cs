namespace Synetors;

/// <summary>
/// Provides indexer access to objects.
/// </summary>
public interface IGetItemAtIndex
{
    /// <summary>
    /// Gets an object by its position in the collection.
    /// </summary>
    object GetItem(int index);
}
