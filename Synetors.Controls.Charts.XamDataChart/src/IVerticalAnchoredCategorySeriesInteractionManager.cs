/*
 * Defines helpers for vertical category series that turn a world point into an exact item index or
 * a marker bounding box.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
	[System.Runtime.CompilerServices.ObfuscationPrefix("e$")]
	internal interface IVerticalAnchoredCategorySeriesInteractionManager
	{
		Rect GetSeriesValueMarkerBoundingBox(Series target, List<Point> markers, Point world,
			Func<int, Rect> getMarkerBoundingBox);

		double GetExactItemIndex(Series target, Point world);
	}
}
