/*
 * Edge being resized: none, top, right, bottom or left.
 */
namespace Synetors.Controls.Grids
{
    public enum ResizingDirection
    {
        None,
        Top,
        Right,
        Bottom,
        Left,
    }
}
