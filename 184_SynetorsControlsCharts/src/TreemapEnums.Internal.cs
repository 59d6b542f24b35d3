/*
 * Declares four internal display states that a treemap node can take.
 */
namespace Synetors.Controls.Charts
{
    internal enum TreemapNodeDisplayMode
    {
        UIElement,
        Image,
        TooSmall,
        TooDeep
    }
}
