using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// How the marker fill is chosen.
	/// </summary>
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	public enum MarkerFillMode
	{
		// Summary:
		//     Represents automatic marker fill.
		Auto = 0,
		// Summary:
		//     Represents normal marker fill.
		Normal = 1,
		// Summary:
		//     Represents a marker fill that matches the marker outline.
		MatchMarkerOutline = 2
	}
}
