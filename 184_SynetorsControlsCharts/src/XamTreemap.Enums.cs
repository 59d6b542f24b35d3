namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Specifies whether the <see cref="Synetors.Controls.Charts.XamTreemap"/> maps intermediate and leaf node values to plot the layout.
    /// </summary>
    public enum MappingMode
    {
        /// <summary>
        /// Specifies that the <see cref="Synetors.Controls.Charts.XamTreemap"/> maps leaf notes only.
        /// </summary>
        LeafNodesOnly,

        /// <summary>
        /// Specifies that the <see cref="Synetors.Controls.Charts.XamTreemap"/> maps both branch and leaf nodes.
        /// </summary>
        AllNodes
    }

}
