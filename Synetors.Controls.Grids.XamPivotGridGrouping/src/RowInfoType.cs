/*
 * Distinguishes an ordinary data row from a group-by row.
 */
using Synetors.Olap;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
    public enum RowInfoType
    {
        DataRow,
        GroupByRow
    }


}
