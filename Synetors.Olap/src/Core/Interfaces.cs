using System.Collections.Generic;

namespace Synetors.Olap.Core
{
    /// <summary>
    /// A data source whose members can be sorted.
    /// </summary>
    public interface ISortableOlapDatasource
    {
    }

    /// <summary>
    /// A position on a result axis: the ordered items (members) that make it up.
    /// </summary>
    public interface IPosition<TKey, TSortKey>
    {
        IPositionItem<TKey, TSortKey> this[int itemIndex] { get; }

        int ItemsCount { get; }

        bool IsEmpty { get; }

        IEnumerable<IPositionItem<TKey, TSortKey>> GetItems();

        int IndexOf(IPositionItem<TKey, TSortKey> positionItem);
    }

    /// <summary>
    /// One item of a position, found by its key and ordered by its sort key.
    /// </summary>
    public interface IPositionItem<TKey, TSortKey>
    {
        TKey Key { get; }

        TSortKey SortKey { get; }

        string Caption { get; }

        int Ordinal { get; }

        IPosition<TKey, TSortKey> Position { get; }
    }

    /// <summary>
    /// A position item that stands in a hierarchy under a parent.
    /// </summary>
    public interface IHierarchicalPositionItem<TKey, TSortKey> : IPositionItem<TKey, TSortKey>
    {
        TKey HierarchyKey { get; }

        TKey ParentKey { get; }

        int Depth { get; }

        bool IsExpandable { get; }
    }

    /// <summary>
    /// A connection to a server.
    /// </summary>
    public interface IConnection
    {
    }
}
