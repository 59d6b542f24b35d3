namespace Synetors.Controls.Maps
{
    /// <summary>
    /// The Highlight behaviour relies on the map's highlighting properties.
    /// </summary>
    public enum ElementHoverAction
    {
        // element does not have hover behavior.
        None,
        // element does have a hover behavior that highlights the element
        // by changing its fill and outline according to the map's highlighting properties.
        Highlight,
    }
}
