using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the possible shapes for the pivot of a <see cref="XamRadialGauge"/>.
    /// </summary>
    [DontHide]
	[XamiOSEnumName("IGGaugePivotShape")]
    public enum RadialGaugePivotShape
    {
        /// <summary>
        /// Specifies no pivot for the <see cref="XamRadialGauge"/>.
        /// </summary>
        None,

        /// <summary>
        /// Displays a circle as the pivot of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Circle,

        /// <summary>
        /// Displays a circle as the pivot of the <see cref="XamRadialGauge"/> with a transparent center.
        /// </summary>
        CircleWithHole,

        /// <summary>
        /// Displays a circle as the pivot of the <see cref="XamRadialGauge"/> that is always on top of the gauge.
        /// </summary>
        CircleOverlay,

        /// <summary>
        /// Displays a circle as the pivot of the <see cref="XamRadialGauge"/> that is always on top of the gauge with a transparent center.
        /// </summary>
        CircleOverlayWithHole,

        /// <summary>
        /// Displays a circle as the pivot of the <see cref="XamRadialGauge"/> that is always below the rest of the gauge.
        /// </summary>
        CircleUnderlay,

        /// <summary>
        /// Displays a circle as the pivot of the <see cref="XamRadialGauge"/> that is always below the rest of the gauge with a transparent center.
        /// </summary>
        CircleUnderlayWithHole,
    }
}
