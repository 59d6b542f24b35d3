using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Provides data for the <see cref="XamRadialGauge.AlignLabel"/> event.
    /// </summary>
    public class AlignRadialGaugeLabelEventArgs : FormatRadialGaugeLabelEventArgs
    {
		/// <summary>
		/// The width of the <see cref="TextBlock"/> that represents the scale label.
		/// </summary>
		[ClientName("width")]
		[DontObfuscate]
        public double Width;

        /// <summary>
        /// The height of the <see cref="TextBlock"/> that represents the scale label.
        /// </summary>
		[ClientName("height")]
		[DontObfuscate]
		public double Height;

        /// <summary>
        /// The final horizontal location on the <see cref="XamRadialGauge"/> for the scale label, relative to the left of the scale label.
        /// </summary>
		[ClientName("offsetX")]
		[DontObfuscate]
        public double OffsetX;

        /// <summary>
        /// The final vertical location on the <see cref="XamRadialGauge"/> for the scale label, relative to the top of the scale label.
        /// </summary>
		[DontObfuscate]
		[ClientName("offsetY")]
		public double OffsetY;
    }
}
