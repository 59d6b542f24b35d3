/*
 * Column commands: sort ascending, toggle sort, sort descending, or remove sorting.
 */
namespace Synetors.Controls.Grids
{
    public enum PivotColumnCommandType
    {
        SortAscending,
        SortToggle,
        SortDescending,
        Unsort
    }
}
