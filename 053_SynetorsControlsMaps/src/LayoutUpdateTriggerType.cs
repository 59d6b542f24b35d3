namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Specifies the types of observed changes in the graph in terms of layout manager updates initiation.
    /// </summary>
    internal enum LayoutUpdateTriggerType
    {
        /// <summary>
        /// No layout update is triggered.
        /// </summary>
        None,

        /// <summary>
        /// Graph structure has changed.
        /// </summary>
        GraphStructureChanged,

        /// <summary>
        /// Node expansion state has changed.
        /// </summary>
        NodeExpansionChanged,
    }
}
