using System.Linq;
using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// An interface for collecting Filters info to be used for HierarchizedAttributesRequest.
    /// </summary>
    public interface IMdxExtendedFilterInfo : IMdxFilterInfo
    {
        /// <summary>
        /// All elements from all filters.
        /// </summary>
        IList<IMdxElement> FilterElements { get; set; }
    }
}
