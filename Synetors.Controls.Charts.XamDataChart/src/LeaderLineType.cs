using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Shape of a leader line.
	/// </summary>
	[XamWidget]
	[UwpWidget]
	[WFWidget]
	[SwiftWidget]
	[KotlinWidget]
	[JAVADontHide]
	public enum LeaderLineType
	{
		// Summary:
		//     Represents a straight line for the leader line.
		Straight = 0,
		// Summary:
		//     Represents an arc for the leader line.
		Arc = 1,
		// Summary:
		//     Represents a spline for the leader line.
		Spline = 2
	}
}
