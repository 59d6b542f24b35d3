/*
 * Lists whether an axis is hidden: None, or Clue.
 */
namespace Synetors.Controls.Grids
{
    public enum HiddenAxis
    {
        None,
        Clue
    }
}
