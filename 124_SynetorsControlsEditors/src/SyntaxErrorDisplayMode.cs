namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the modes in which errors can be displayed.
    /// </summary>
    public enum SyntaxErrorDisplayMode
    {
        /// <summary>
        /// Default. Specifies that errors should always be displayed.
        /// </summary>
        Always,

        /// <summary>
        /// Specifies that errors should never be displayed.
        /// </summary>
        Never,

        /// <summary>
        /// Specifies that errors should only be displayed for editable documents.
        /// </summary>
        EditableDocumentsOnly
    }
}
