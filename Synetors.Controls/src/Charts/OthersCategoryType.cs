namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes how the threshold of the others category is interpreted.
	/// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
	public enum OthersCategoryType
	{
		/// <summary>
		/// The threshold is a number.
		/// </summary>
		Number,

		/// <summary>
		/// The threshold is a percentage.
		/// </summary>
		Percent
	}
}
