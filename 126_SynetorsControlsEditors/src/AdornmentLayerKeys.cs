namespace Synetors.Controls.Editors
{
    #region Using Directives

    using Synetors.Controls.Editors.Primitives;

    #endregion // Using Directives

    /// <summary>
    /// Collection of layer keys used by <see cref="XamSyntaxEditor"/>.
    /// </summary>
    public class AdornmentLayerKeys
    {
        #region Member Variables

        /// <summary>
        /// Key for the TextBackground layer.
        /// </summary>
        /// <seealso cref="AdornmentLayerInfo.TextBackground"/>
        public const string TextBackgroundLayer = "TextBackground";

        /// <summary>
        /// Key for the Selection layer.
        /// </summary>
        /// <seealso cref="AdornmentLayerInfo.Selection"/>
        public const string SelectionLayer = "Selection";

        /// <summary>
        /// Key for the SyntaxError layer.
        /// </summary>
        /// <seealso cref="AdornmentLayerInfo.SyntaxError"/>
        public const string SyntaxErrorLayer = "SyntaxError";

        /// <summary>
        /// Key for the TextForeground layer.
        /// </summary>
        /// <seealso cref="AdornmentLayerInfo.TextForeground"/>
        public const string TextForegroundLayer = "TextForeground";

        /// <summary>
        /// Key for the Caret layer.
        /// </summary>
        /// <seealso cref="AdornmentLayerInfo.Caret"/>
        public const string CaretLayer = "Caret";

        #endregion // Member Variables
    }
}
