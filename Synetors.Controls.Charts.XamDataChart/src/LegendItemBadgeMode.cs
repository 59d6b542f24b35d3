namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Enumerates the set of possible values for determining the content of legend badges in the <see cref="XamDataLegend"/> control.
    /// </summary>
    /// <seealso cref="XamDataLegend.LegendItemBadgeMode"/>
    [System.Runtime.CompilerServices.DontHide]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.HybridJavaWidget]
    public enum LegendItemBadgeMode
    {
        /// <summary>
        /// Automatically renders the badges of the <see cref="XamDataLegend"/> to match the rendering of the series.
        /// </summary>
        MatchSeries = 1,
        /// <summary>
        /// Renders the badges of legend in a simplified fashion.
        /// </summary>
        Simplified = 0
    }
}
