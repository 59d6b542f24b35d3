namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the possible ways a document view could interpret a string
    /// </summary>
    public enum EditorDocumentViewTextUpdateMode
    {
        /// <summary>
        /// Append the text to the end of the string without affecting the existing text.
        /// </summary>
        Insert,

        /// <summary>
        /// Replace the text from the location where the update is applied.
        /// </summary>
        Overwrite
    }
}
