using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Specifies the possible location for positioning the labels of the YAxis.
	/// </summary>
	[DontHide]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum YAxisLabelLocation
	{
		/// <summary>
		/// Positions the labels outside of the plot area and to the left of it.
		/// </summary>
		OutsideLeft,

		/// <summary>
		/// Positions the labels outside of the plot area and to the right of it.
		/// </summary>
		OutsideRight,

		/// <summary>
		/// Positions the labels inside of the plot area, on its left.
		/// </summary>
		InsideLeft,

		/// <summary>
		/// Positions the labels inside of the plot area, on its right.
		/// </summary>
		InsideRight,

		/// <summary>
		/// Places the labels at the location chosen by the chart, usually favoring positioning them inside the plot area and preventing any overlapping.
		/// </summary>
		Auto
	}
}
