namespace Synetors.Controls.Charts

{
	/// <summary>
	/// Defines when legend items for empty values are displayed in the legend.
	/// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    public enum LegendEmptyValuesMode
	{
		/// <summary>
		/// Legend items for empty values will never be shown in the legend
		/// </summary>
		AlwaysHidden,

		/// <summary>
		/// Legend items for empty values will always be shown in the legend.
		/// </summary>
		AlwaysVisible,

		/// <summary>
		/// Legend items for empty values will only be shown when there is no others category.
		/// </summary>
		ShowWhenNoOthersCategory
    }
}
