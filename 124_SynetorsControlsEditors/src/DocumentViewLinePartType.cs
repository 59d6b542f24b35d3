namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Enumerates the various types of <see cref="IDocumentViewLinePart">document view line parts</see>.
    /// </summary>
    public enum DocumentViewLinePartType
    {
        /// <summary>
        /// Specifies a line part containing visible characters.
        /// </summary>
        Text,

        /// <summary>
        /// Specifies a line part containing whitespace.
        /// </summary>
        Whitespace
    }
}
