/*
 * Identifies a pivot area; DeleteArea marks drops that remove items.
 */
namespace Synetors.Controls.Grids
{
    public enum PivotPartType
    {
        None,
        Columns,
        Rows,
        Filters,
        Measures,
        DeleteArea
    }
}
