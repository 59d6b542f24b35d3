namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Enum <see cref="RadialGaugeNeedleShape"/> values for predefined needle shape.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamiOSEnumName("IGGaugeNeedleShape")]
    public enum RadialGaugeNeedleShape
    {
        /// <summary>
        /// No needle is shown.
        /// </summary>
        None = 0,

        /// <summary>
        /// Simple rectangle-style needle without bulb graphic.
        /// </summary>
        Rectangle = 1,

        /// <summary>
        /// Simple triangle-style needle without bulb graphic.
        /// </summary>
        Triangle = 2,

        /// <summary>
        /// Simple needle point-style graphic without a bulb or large pivot.
        /// </summary>
        Needle = 3,

        /// <summary>
        /// A needle with a wide pivot joint and no needle bulb.
        /// </summary>
        Trapezoid = 4,

        /// <summary>
        /// A needle that ends in a circular (globular) shape.
        /// </summary>
        RectangleWithBulb = 5,

        /// <summary>
        /// A needle that ends in a circular (globular) shape.
        /// </summary>
        TriangleWithBulb = 6,

        /// <summary>
        /// A needle that ends in a circular (globular) shape.
        /// </summary>
        NeedleWithBulb = 7,

        /// <summary>
        /// A needle that ends in a circular (globular) shape and has a wide pivot joint.
        /// </summary>
        TrapezoidWithBulb = 8
    }
}
