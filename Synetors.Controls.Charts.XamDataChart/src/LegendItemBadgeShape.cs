namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Enumeration constant that determines how a legend shows badges.
    /// </summary>
    /// <seealso cref="XamDataLegend.LegendItemBadgeShape"/>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.HybridJavaWidget]
    public enum LegendItemBadgeShape
    {
        /// <summary>
        /// Automatically chooses the correct badge shape based on the series type of the outer series.
        ///  If there is no outer series, then a circular badge is selected.
        /// </summary>
        Automatic,

        /// <summary>
        /// Legend badges are circularly shaped
        /// </summary>
        Circle,

        /// <summary>
        /// Legend badges are in the shape of a line
        /// </summary>
        Line,

        /// <summary>
        /// Legend badges are in the shape of a square.
        /// </summary>
        Square,

        /// <summary>
        /// Legend badges are in the shape of the marker for the series.
        /// </summary>
        Marker,

        /// <summary>
        /// Legend badges are in the shape of a bar.
        /// </summary>
        Bar,

        /// <summary>
        /// Legend badges are in the shape of a column.
        /// </summary>
        Column,

        /// <summary>
        /// No Badges will be shown.
        /// </summary>
        Hidden
    }
}
