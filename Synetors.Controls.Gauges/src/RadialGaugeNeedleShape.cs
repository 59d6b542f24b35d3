using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the possible shapes for the needle of a <see cref="XamRadialGauge"/>.
    /// </summary>
    [DontHide]
	[XamiOSEnumName("IGGaugeNeedleShape")]
    public enum RadialGaugeNeedleShape
    {
        /// <summary>
        /// Hides needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        None,

        /// <summary>
        /// Displays a rectangle as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Rectangle,

        /// <summary>
        /// Displays a triangle as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Triangle,

        /// <summary>
        /// Displays a thin triangle as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Needle,

        /// <summary>
        /// Display a trapezoid as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Trapezoid,

        /// <summary>
        /// Displays the RectangleWithBulb shape as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        RectangleWithBulb,

        /// <summary>
        /// Displays the TriangleWithBulb shape as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        TriangleWithBulb,

        /// <summary>
        /// Displays the NeedleWithBulb shape as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        NeedleWithBulb,

        /// <summary>
        /// Displays the TrapezoidWithBulb shape as the needle of the <see cref="XamRadialGauge"/>.
        /// </summary>
        TrapezoidWithBulb
    }
}
