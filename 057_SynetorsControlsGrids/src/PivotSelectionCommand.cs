/*
 * Selection commands; Select is the only value.
 */
namespace Synetors.Controls.Grids
{
    public enum PivotSelectionCommand
    {
        Select,
    }
}
