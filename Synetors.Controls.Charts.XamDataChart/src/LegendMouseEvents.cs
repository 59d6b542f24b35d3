/*
 * Delegate for legend mouse events; its WFWidget attribute carries the alternate name
 * DataChartLegendMouseEventHandler.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XamWidget]
	[UwpWidget]
	[WFWidget("DataChartLegendMouseEventHandler")]
	public delegate void LegendMouseEventHandler(object sender, LegendMouseEventArgs e);
}
