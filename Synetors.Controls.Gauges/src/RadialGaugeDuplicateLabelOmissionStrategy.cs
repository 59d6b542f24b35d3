using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the behavior of the XamRadialGauge when the combination of LabelInterval and ScaleStartAngle and ScaleEndAngle creates duplicate label placement.
    /// </summary>
    [DontHide]
	[XamiOSEnumName("IGGaugeDuplicateLabelOmissionStrategy")]
    public enum RadialGaugeDuplicateLabelOmissionStrategy
    {
        /// <summary>
        /// Omits the last label if there is a conflict.
        /// </summary>
        OmitLast,
        /// <summary>
        /// Omits the first label if there is a conflict.
        /// </summary>
        OmitFirst,
        /// <summary>
        /// Omits neither label if there is a conflict.
        /// </summary>
        OmitNeither,
        /// <summary>
        /// Omits both labels if there is a conflict.
        /// </summary>
        OmitBoth
    }
}
