/*
 * Selects how markers are chosen automatically. CircleSmart has the value zero, so an unset field
 * of this type holds it. The other values name indexed or smart schemes or one fixed shape.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	[JAVADontHide]
	[SwiftWidget]
	[KotlinWidget]
	[XamWidget]
	[UwpWidget]
	[HybridJavaWidget]
	[WFWidget]
	public enum MarkerAutomaticBehavior
	{
		CircleSmart = 0,
		None = 1,
		SmartIndexed = 2,
		Indexed = 3,
		Circle = 4,
		Triangle = 5,
		Pyramid = 6,
		Square = 7,
		Diamond = 8,
		Pentagon = 9,
		Hexagon = 10,
		Tetragram = 11,
		Pentagram = 12,
		Hexagram = 13,
		Checkmark = 14
	}
}
