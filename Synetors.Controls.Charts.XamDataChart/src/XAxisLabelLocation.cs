using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Specifies the possible locations for positioning the labels of the XAxis.
	/// </summary>
	[DontHide]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum XAxisLabelLocation
	{
		/// <summary>
		/// Positions the labels outside of the plot area and above it.
		/// </summary>
		OutsideTop,

		/// <summary>
		/// Positions the labels outside of the plot area and below it.
		/// </summary>
		OutsideBottom,

		/// <summary>
		/// Positions the labels inside of the plot area, on its top.
		/// </summary>
		InsideTop,

		/// <summary>
		/// Positions the labels inside of the plot area, on its bottom.
		/// </summary>
		InsideBottom,

		/// <summary>
		/// Places the labels at the location chosen by the chart, usually favoring positioning them inside the plot area and preventing any overlapping.
		/// </summary>
		Auto
	}
}
