namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the possible shapes for the oversweep area (outside the scale area) of a <see cref="XamRadialGauge"/>.
    /// </summary>
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.XamiOSEnumName("IGGaugeScaleOversweepShape")]
	public enum RadialGaugeScaleOversweepShape
    {
        /// <summary>
        /// Automatically calculates the fit-to-shape for the oversweep area.
        /// </summary>
        Auto,

        /// <summary>
        /// Displays a circle as the outline shape of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Circular,

        /// <summary>
        /// Displays an ellipse as the outline shape of the <see cref="XamRadialGauge"/>.
        /// </summary>
        Fitted
    }
}
