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
    public enum LegendItemBadgeShape
	{
        /// <summary>
        /// Item will match the <see cref="LegendItemBadgeShape"/> of the series and render an appropriate graphic badge.
        /// </summary>
        Automatic,
		/// <summary>
		/// Item will have a <see cref="LegendItemBadgeShape.Circle"/> badge
		/// </summary>
        Circle,
		/// <summary>
		/// Item will have a <see cref="LegendItemBadgeShape.Line"/> badge
		/// </summary>
        Line,
		/// <summary>
		/// Item will have a <see cref="LegendItemBadgeShape.Square"/> badge
		/// </summary>
        Square,
		/// <summary>
		/// Item will have an <see cref="LegendItemBadgeShape.Marker"/>
		/// </summary>
        Marker,
        /// <summary>
		/// Item will have a <see cref="LegendItemBadgeShape.Bar"/> badge
		/// </summary>
        Bar,
        /// <summary>
		/// Item will have a <see cref="LegendItemBadgeShape.Column"/> badge
		/// </summary>
        Column,
        /// <summary>
        /// Item will have a <see cref="LegendItemBadgeShape.Hidden"/> badge (i.e. it will be hidden)
        /// </summary>
        Hidden
    }
}
