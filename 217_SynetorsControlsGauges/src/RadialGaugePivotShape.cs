namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Enum <see cref="RadialGaugePivotShape"/> values for predefined needle pivots.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamiOSEnumName("IGGaugePivotShape")]
    public enum RadialGaugePivotShape
    {
        /// <summary>
        /// No pivot.
        /// </summary>
        None = 0,

        /// <summary>
        /// Needle Pivot is a circle
        /// </summary>
        Circle = 1,

        /// <summary>
        /// Needle Pivot is a Circle With Hole
        /// </summary>
        CircleWithHole = 2,

        /// <summary>
        /// Needle Pivot is a simple circle displayed above the needle.
        /// </summary>
        CircleOverlay = 3,

        /// <summary>
        /// Needle Pivot is a simple circle displayed above the needle including a hole in the center.
        /// </summary>
        CircleOverlayWithHole = 4,

        /// <summary>
        /// Needle Pivot is a simple circle displayed below the needle.
        /// </summary>
        CircleUnderlay = 5,

        /// <summary>
        /// Needle Pivot is a simple circle displayed below the needle including a hole in the center.
        /// </summary>
        CircleUnderlayWithHole = 6
    }
}
