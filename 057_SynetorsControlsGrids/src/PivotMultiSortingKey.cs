/*
 * Modifier key for multiple sorting: Control or Shift.
 */
namespace Synetors.Controls.Grids
{
    public enum PivotMultiSortingKey
    {
        Control,

        Shift,
    }
}
