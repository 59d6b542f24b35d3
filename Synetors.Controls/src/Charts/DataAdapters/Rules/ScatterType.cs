/*
 * Lists scatter kinds; Unknown is pinned to zero, the enum's default value.
 */
namespace Synetors.Controls.Charts.DataAdapters.Rules
{
	internal enum ScatterType
	{
		Unknown = 0,
		Polyline,
		Polygon,
		Point,
		BreakEven 
	}
}
