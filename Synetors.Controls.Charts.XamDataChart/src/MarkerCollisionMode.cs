/*
 * Chooses point or rectangle marker collision; Point is zero and therefore the default.
 */
namespace Synetors.Controls.Charts
{
	enum MarkerCollisionMode
	{
		Point = 0,
		Rectangle = 1,
	}
}
