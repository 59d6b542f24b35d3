using System.Collections.Generic;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents an extended filter data about
    /// all filter elements.
    /// </summary>
    public interface IMdxExtendedFilterInfo : IMdxFilterInfo
    {
        /// <summary>
        /// A list of filter elements for axis analysis and MDX expression building.
        /// </summary>
        IList<IMdxElement> FilterElements { get; set; }
    }
}
