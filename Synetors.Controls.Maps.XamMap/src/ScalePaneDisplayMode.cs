/*
 * Chooses whether the scale pane draws its scale as a line or a bar.
 */
namespace Synetors.Controls.Maps
{
    public enum ScalePaneDisplayMode
    {
        Line,
        Bar
    }
}
