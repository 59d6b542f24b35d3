using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Describes the orientation of the <see cref="XamLinearGauge"/> or <see cref="LinearGraph"/>.
    /// </summary>
    [DontHide]
	[XamiOSEnumName("IGOrientation")]
    public enum LinearScaleOrientation
    {
        /// <summary>
        /// Linear scale gauge lies horizontal, with scale oriented from left to right.
        /// </summary>
        Horizontal,

        /// <summary>
        /// Linear scale gauge lies vertical, with scale oriented from bottom to top.
        /// </summary>
        Vertical
    }
}
