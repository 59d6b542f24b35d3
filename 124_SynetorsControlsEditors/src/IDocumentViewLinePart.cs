using System.Windows;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Represents a group of characters that share the same appearance.
    /// </summary>
    public interface IDocumentViewLinePart
    {
        /// <summary>
        /// Gets a value indicating the type of the line part.
        /// </summary>
        DocumentViewLinePartType PartType { get; }

        /// <summary>
        /// Gets the bounding box of the line part, in absolute coordinates.
        /// </summary>
        Rect Bounds { get; }

        /// <summary>
        /// Gets a string value containing the text of all visible characters this line part represents.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets the appearance of the visible characters this line part represents.
        /// </summary>
        TextDocumentAppearance Appearance { get; }
    }
}
