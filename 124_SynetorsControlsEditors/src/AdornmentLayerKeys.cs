using Synetors.Controls.Editors.Primitives;

namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides default keys for built-in layers.
    /// </summary>
    public class AdornmentLayerKeys
    {
        #region Constants

        /// <summary>
        /// Key for background behind actual text. Used e.g. for white space rendering.
        /// </summary>
        public const string TextBackgroundLayer = "TextBackground";

        /// <summary>
        /// Key for selection.
        /// </summary>
        public const string SelectionLayer = "Selection";

        /// <summary>
        /// Key for syntax error lines.
        /// </summary>
        public const string SyntaxErrorLayer = "SyntaxError";

        /// <summary>
        /// Key for text renderers.
        /// </summary>
        public const string TextForegroundLayer = "TextForeground";

        /// <summary>
        /// Key for caret.
        /// </summary>
        public const string CaretLayer = "Caret";

        #endregion Constants
    }
}
