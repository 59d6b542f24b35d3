namespace Synetors.Controls.Charts

{
	/// <summary>
	/// Contains values that describes the various options available to customize the appearance of a <see cref="ISeriesLegendItem"/>.
	/// </summary>
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.DartWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
    public enum LegendItemBadgeMode
	{
		/// <summary>
		/// Simple representation of the series with its colors and thickness.
		/// </summary>
        Simplified,
		/// <summary>
		/// Full detail appearance matching the brush and markers of the series.
		/// </summary>
        MatchSeries
    }
}
