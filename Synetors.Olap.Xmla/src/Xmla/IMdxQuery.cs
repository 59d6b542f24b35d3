using System.Linq;
using Synetors.Olap.Data;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents an MDX query with all necessary parts to 
    /// retrieve data from a multidimensional data source.
    /// </summary>
    public interface IMdxQuery
    {
        /// <summary>
        /// Row axis.
        /// </summary>
        IMdxAxis RowAxis { get; }

        /// <summary>
        /// Column axis.
        /// </summary>
        IMdxAxis ColumnAxis { get; }

        /// <summary>
        /// Slicer axis.
        /// </summary>
        IMdxAxis SlicerAxis { get; }

        /// <summary>
        /// Cube associated with this query.
        /// </summary>
        ICube Cube { get; }   
 
        /// <summary>
        /// MDX Query settings.
        /// </summary>
        MdxSettings MdxSettings { get; }

        /// <summary>
        /// Gets calculated members cache that is maintained
        /// by the query object.
        /// </summary>
        MdxCalculatedMembersCache CalculatedMembersCache { get; }
    }
}
