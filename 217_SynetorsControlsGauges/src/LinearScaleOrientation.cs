namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Enum <see cref="LinearScaleOrientation"/> values for orientations.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamiOSEnumName("IGOrientation")]
    public enum LinearScaleOrientation
    {
        /// <summary>
        /// An orientation of horizontal.
        /// </summary>
        Horizontal = 0,

        /// <summary>
        /// An orientation of vertical.
        /// </summary>
        Vertical = 1
    }
}
