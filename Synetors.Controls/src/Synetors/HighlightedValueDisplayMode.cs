using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// Enumeration that specifies the display style of highlighted value display.
    /// </summary>
    [Widget]
    [DontObfuscate]
    [DontHide]
    public enum HighlightedValueDisplayMode
    {
        /// <summary>
        /// Highlighted value display's mode is set automatically, based on the user interface of XamDataChart.
        /// </summary>
        Auto,

        /// <summary>
        /// No highlighted value layer is displayed.
        /// </summary>
        Hidden,

        /// <summary>
        /// Highlighted value display is set to overlay mode. Highlighted value display is displayed each time
        /// user hovers over XamDataChart. This is the default behavior.
        /// </summary>
        Overlay
    }
}
