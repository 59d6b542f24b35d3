namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes what is shown in the labels of radial slices.
	/// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
	public enum RadialLabelMode
	{
		/// <summary>
		/// The label content is chosen automatically.
		/// </summary>
		Auto,

		/// <summary>
		/// The label shows its normal content.
		/// </summary>
		Normal,

		/// <summary>
		/// The label shows the value.
		/// </summary>
		Value,

		/// <summary>
		/// The label shows the percentage.
		/// </summary>
		Percentage,

		/// <summary>
		/// The label shows the value and the percentage.
		/// </summary>
		ValueAndPercentage,

		/// <summary>
		/// The label shows the label text.
		/// </summary>
		Label,

		/// <summary>
		/// The label shows the label text and the value.
		/// </summary>
		LabelAndValue,

		/// <summary>
		/// The label shows the label text and the percentage.
		/// </summary>
		LabelAndPercentage,

		/// <summary>
		/// The label shows the label text, the value and the percentage.
		/// </summary>
		LabelAndValueAndPercentage
	}
}
