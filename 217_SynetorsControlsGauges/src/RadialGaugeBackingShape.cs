namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Encapsulates values for indicating background rendering methods.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamiOSEnumName("IGGaugeBackingShape")]
    public enum RadialGaugeBackingShape
    {
        /// <summary>
        /// The backing size is determined by the gauge size, but that backing shape is a circle.
        /// </summary>
        Circular = 0,

        /// <summary>
        /// The backing size is determined by the span of the scale, and the backing shape is also determined by scale.
        /// </summary>
        Fitted = 1
    }
}
