using System.Linq;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Specifies the area items that will be included for the currently rendered tab item.
    /// </summary>
    public enum ChooserGroupType
    {
        /// <summary>
        /// All area items from XamPivot's Row area.
        /// </summary>
        Rows,
        /// <summary>
        /// All area items from XamPivot's Column area.
        /// </summary>
        Columns,
        /// <summary>
        /// All area items from XamPivot's Filter area.
        /// </summary>
        Filters,
        /// <summary>
        /// All available measures from OLAP's datasouce
        /// </summary>
        Measures
    }
}
