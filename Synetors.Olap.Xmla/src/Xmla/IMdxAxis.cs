using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents an axis element in a query.
    /// </summary>
    public interface IMdxAxis : IMdxExpression
    {
        /// <summary>
        /// Provides all sets within axis.
        /// </summary>
        IEnumerable<IMdxSet> GetMdxSets();

        /// <summary>
        /// Add a set.
        /// </summary>
        /// <param name="mdxSet">set to add.</param>
        void AddSet(IMdxSet mdxSet);

        /// <summary>
        /// Assign or retrieve index this axis that identifies it within
        /// a collection.
        /// </summary>
        int AxisIndex { get; set; }
    }
}
