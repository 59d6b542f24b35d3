using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the possible shapes for the backing panel of a <see cref="XamRadialGauge"/>.
    /// </summary>
    [DontHide]
	[XamiOSEnumName("IGGaugeBackingShape")]
    public enum RadialGaugeBackingShape
    {
        /// <summary>
        /// Outline of the frame is a circle based on the size of the scale.
        /// </summary>
        Circular = 0,

        /// <summary>
        /// Outline of the frame grows or shrinks based on the content.
        /// </summary>
        Fitted = 1
    }
}
