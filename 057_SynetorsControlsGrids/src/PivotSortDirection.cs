/*
 * Sort state: none, ascending or descending.
 */
namespace Synetors.Controls.Grids
{
    public enum PivotSortDirection
    {
        None,
        Ascending,
        Descending,
    }
}
