using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Provides information used when aligning a linear gauge tick label.
    /// </summary>
    public class AlignLinearGraphLabelEventArgs : FormatLinearGraphLabelEventArgs
    {
        /// <summary>
        /// Gets the width
        /// </summary>
        [DontObfuscate]
        [ClientName("width")]
        public double Width;
        /// <summary>
        /// Gets the height
        /// </summary>
        [ClientName("height")]
        [DontObfuscate]
        public double Height;
        /// <summary>
        /// Gets or sets the x offset
        /// </summary>
        [DontObfuscate]
        [ClientName("offsetX")]
        public double OffsetX;
        /// <summary>
        /// Gets or sets the y offset
        /// </summary>
        [DontObfuscate]
        [ClientName("offsetY")]
        public double OffsetY;
    }
}
