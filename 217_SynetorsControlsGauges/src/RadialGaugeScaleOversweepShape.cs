namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Enum <see cref="RadialGaugeScaleOversweepShape"/> values for RadialGaugeScaleOversweepShape.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamiOSEnumName("IGGaugeScaleOversweepShape")]
    public enum RadialGaugeScaleOversweepShape
    {
        /// <summary>
        /// Automatically detect sweep shape when using an oversweep range.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// A circular sweep shape.
        /// </summary>
        Circular = 1,

        /// <summary>
        /// A Fitted (Fixed) sweep shape.
        /// </summary>
        Fitted = 2
    }
}
