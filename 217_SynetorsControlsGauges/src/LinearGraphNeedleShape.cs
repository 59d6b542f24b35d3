namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Enum <see cref="LinearGraphNeedleShape"/> values for predefined needle shape.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public enum LinearGraphNeedleShape
    {
        /// <summary>
        /// Use a custom needle shape.
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Rectangle needle shape.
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
        Trapezoid = 4
    }
}
