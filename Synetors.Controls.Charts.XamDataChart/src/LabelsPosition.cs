using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Where data labels are placed. None means automatic placement, not hidden labels.
	/// </summary>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[JAVADontHide]
	public enum LabelsPosition
	{
		// Summary:
		//     Position labels automatically based on space available, peaks and bars
		//     values, and whether chart is being zoomed.
		None = 0,
		// Summary:
		//     Labels are centered horizontally and vertically in bars. This value is also
		//     used for pie slices.
		Center = 1,
		//
		// Summary:
		//     Labels are vertically centered within the portion of the bar closest to
		//     the center and horizontally centered in the bar. This is used to place labels
		//     with stacked bars or columns.
		InsideEnd = 2,
		//
		// Summary:
		//     Labels are vertically centered within the portion of the bar furthest from
		//     the center and horizontally centered in the bar.
		OutsideEnd = 3,
		//
		// Summary:
		//     Indicates best fit for labels.
		BestFit = 4
	}
}
