/*
 * Chooses whether hovering an element runs nothing or a default storyboard.
 */
namespace Synetors.Controls.Maps
{
    public enum MapElementHoverBehavior
    {
        None,
        DefaultStoryboard
    }
}
