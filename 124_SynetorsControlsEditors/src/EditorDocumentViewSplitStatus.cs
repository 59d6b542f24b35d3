namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Defines possible states for an <see cref="EditorDocumentView"/>.
    /// </summary>
    public enum EditorDocumentViewSplitStatus
    {
        /// <summary>
        /// The <see cref="EditorDocumentView"/> is maximized with no splits.
        /// </summary>
        NotSplit,

        /// <summary>
        /// The <see cref="EditorDocumentView"/> is maximized with a vertical split.
        /// </summary>
        SplitVertically,

        /// <summary>
        /// The <see cref="EditorDocumentView"/> is maximzed with a horizontal split.
        /// </summary>
        SplitHorizontally
    }
}
