namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides information about where an EditorDocumentViewMargin can be placed
    /// </summary>
    public enum EditorDocumentViewMarginLocation
    {
        /// <summary>
        /// Positioned on the left top of the EditorDocumentView
        /// </summary>
        Left,

        /// <summary>
        /// Positioned on the top of the EditorDocumentView
        /// </summary>
        Top,

        /// <summary>
        /// Positioned on the right side of the EditorDocumentView
        /// </summary>
        Right,

        /// <summary>
        /// Positioned on the bottom of the EditorDocumentView
        /// </summary>
        Bottom 
    }
}
