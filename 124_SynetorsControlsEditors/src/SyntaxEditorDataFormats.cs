namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the standard strings for use in <see cref="SyntaxEditorDataObject"/> objects.
    /// </summary>
    public enum SyntaxEditorDataFormats
    {
        /// <summary>
        /// Indicates plain text data.
        /// </summary>
        Text
    }
}
