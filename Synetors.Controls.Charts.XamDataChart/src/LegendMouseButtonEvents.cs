/*
 * Delegate for legend mouse button events; its WFWidget attribute carries the alternate name
 * DataChartLegendMouseButtonEventHandler.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XamWidget]
	[UwpWidget]
	[WFWidget("DataChartLegendMouseButtonEventHandler")]
	public delegate void LegendMouseButtonEventHandler(object sender, LegendMouseButtonEventArgs e);
}
