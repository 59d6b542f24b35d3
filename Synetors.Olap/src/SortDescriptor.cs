using Synetors.Olap.Data;

namespace Synetors.Olap
{
    /// <summary>
    /// Defines a tuple and its sort direction tuple combination.
    /// </summary>
    public class SortDescriptor
    {
        /// <summary>
        /// Gets and sets the sort direction.
        /// </summary>
        public SortDirection SortDirection { get; set; }

        /// <summary>
        /// Gets and sets the tuple.
        /// </summary>
        public ITuple Tuple { get; set; }
    }
}
