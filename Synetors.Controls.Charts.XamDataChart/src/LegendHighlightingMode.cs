/*
 * Selects legend highlighting: Auto, None, or MatchSeries to follow the series' own highlighting.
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
	public enum LegendHighlightingMode
	{
		Auto = 0,
		None = 1,
		MatchSeries = 2,
	}
}
