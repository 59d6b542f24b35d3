/*
 * Delegate for legend text content changes; its WFWidget attribute carries the alternate name
 * DataChartLegendTextContentChangedEventHandler.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[XamWidget]
	[UwpWidget]
	[WFWidget("DataChartLegendTextContentChangedEventHandler")]
	public delegate void LegendTextContentChangedEventHandler(object sender, LegendTextContentChangedEventArgs e);
}
