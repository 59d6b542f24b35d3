namespace Synetors.Controls.Inputs
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// An icon drawn from an SVG path with a fill.
    /// </summary>
    internal interface IIcon
    {
        /// <summary>
        /// The brush used to fill the icon.
        /// </summary>
        System.Windows.Media.Brush Fill
        {
            // Settable so the icon can be recolored without changing its path.
            get;
            set;
        }

        /// <summary>
        /// The SVG path data of the icon.
        /// </summary>
        [ClientName("svgPath")]
        string SVGPath
        {
            // Holds the SVG path geometry string that the icon draws.
            get;
            set;
        }
    }

    /// <summary>
    /// An event handler for key events.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="args">Event arguments.</param>
    [XamWidget]
    [UwpWidget]
    [WpfWidget]
    public delegate void KeyEventHandler(object sender, KeyEventArgs args);

    /// <summary>
    /// The mouse button involved in an interaction.
    /// </summary>
    [JAVADontHide]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [HybridJavaWidget]
    public enum MouseButton
    {
        /// <summary>
        /// Left button.
        /// </summary>
        Left,
        /// <summary>
        /// Middle button.
        /// </summary>
        Middle,
        /// <summary>
        /// Right button.
        /// </summary>
        Right,
        /// <summary>
        /// Unknown button.
        /// </summary>
        Unkown,
    }
}
