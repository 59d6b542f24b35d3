namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the types of difference between a view and the view is supposed to be calculated from.
    /// </summary>
    public enum EditorDocumentViewLayoutChangeType
    {
        /// <summary>
        /// Default.  There are no changes for layout purposes.  (Changes may exist in the text or view configuration without causing an actual change in layout.)
        /// </summary>
        None,

        /// <summary>
        /// A string or a line was added when the current document view was being calculated or stale items were recalculated.
        /// </summary>
        NewOrReformatted,

        /// <summary>
        /// A string or a line deletion caused this difference
        /// </summary>
        Deleted,

        /// <summary>
        /// The view was translated up or down.
        /// </summary>
        Translated,
    }
}
