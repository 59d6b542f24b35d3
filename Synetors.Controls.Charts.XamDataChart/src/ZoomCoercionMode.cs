using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Specifies the constraint mode used when calculating a valid zoom window.
	/// </summary>
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum ZoomCoercionMode
	{
		/// <summary>
		/// Auto determines value based on whether axis is category axis type
		/// </summary>
		Auto = 0,

		/// <summary>
		/// AxisConstrained constrains the zoom window proportion and position based on the axis visible items and markers limits
		/// </summary>
		AxisConstrained = 1,

		/// <summary>
		/// Unconstrained allows the zoom to determine a zoom window based only on general chart constraints like minimum window size
		/// </summary>
		Unconstrained = 2,
	}
}
