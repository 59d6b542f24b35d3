using System.Collections.Generic;

namespace Synetors.Olap.Data.Base
{
    /// <summary>
    /// The committed selection state of a filter member and the listeners that follow it.
    /// </summary>
    public interface IFilterSource
    {
        bool? IsSelected { get; set; }

        bool IsReferenceExcluded { get; set; }

        IList<object> FilterSourceListeners { get; }

        void AddFilterSourceListener(object listener);

        void RemoveFilterSourceListener(object listener);
    }

    /// <summary>
    /// A member seen as a node of its hierarchy's tree.
    /// </summary>
    public interface ICoreMember : ICoreOlapElement
    {
        string HierarchyUniqueName { get; }

        int LevelDepth { get; }

        IEnumerable<ICoreMember> GetChildren();

        string UniqueName { get; }

        bool IsExpanded { get; set; }

        bool? IsSelected { get; set; }
    }

    /// <summary>
    /// Pending changes that are committed or rolled back together.
    /// </summary>
    public interface ISupportTransactions
    {
        void CommitChanges();

        void RollbackChanges();

        bool HasPendingChanges { get; }
    }
}
