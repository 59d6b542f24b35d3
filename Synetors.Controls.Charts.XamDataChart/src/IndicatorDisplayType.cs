/*
 * Lists the three ways an indicator series can be drawn: line, area or column.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum IndicatorDisplayType 
	{
		Line,
		Area,
		Column
	}
}
