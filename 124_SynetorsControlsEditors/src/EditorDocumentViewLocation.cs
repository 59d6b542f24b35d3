namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the location values that a <see cref="EditorDocumentView"/> can be in relative to another.
    /// </summary>
    public enum EditorDocumentViewLocation
    {
        /// <summary>
        /// Specifies that the <see cref="EditorDocumentView"/> is located between two other <see cref="EditorDocumentView">EditorDocumentViews</see>.
        /// </summary>
        Center,

        /// <summary>
        /// Specifies that the <see cref="EditorDocumentView"/> is located on top of or to the left of another <see cref="EditorDocumentView"/>.
        /// </summary>
        UpperOrLeft,

        /// <summary>
        /// Specifies that the <see cref="EditorDocumentView"/> is located below of or to the right of another <see cref="EditorDocumentView"/>.
        /// </summary>
        LowerOrRight
    }

}
