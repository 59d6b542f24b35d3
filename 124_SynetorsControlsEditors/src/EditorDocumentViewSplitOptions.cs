namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Defines possible ways in which an <see cref="EditorDocumentView"/> can be split.
    /// </summary>
    public enum EditorDocumentViewSplitOptions
    {
        /// <summary>
        /// New <see cref="EditorDocumentView">EditorDocumentViews</see> may only be created by splitting a document vertically.
        /// </summary>
        AllowVerticalSplitsOnly,

        /// <summary>
        /// New <see cref="EditorDocumentView">EditorDocumentViews</see> may only be created by splitting a document horizontally.
        /// </summary>
        AllowHorizontalSplitsOnly,

        /// <summary>
        /// New <see cref="EditorDocumentView">EditorDocumentViews</see> may be created through either a vertical or horizontal split.
        /// </summary>
        AllowVerticalAndHorizontalSplits,

        /// <summary>
        /// No additional <see cref="EditorDocumentView">EditorDocumentViews</see> may be created by splitting, i.e. only one <see cref="EditorDocumentView"/> per editor.
        /// </summary>
        SplittingNotAllowed
    }
}
