/*
 * Describes an axis that orders items by value. SortedIndices gives that order, and the methods
 * map between sorted positions, unscaled values and the first and last visible indexes.
 */
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
	[System.Runtime.CompilerServices.ObfuscationPrefix("i$")]
	internal interface ISortingAxis
	{
		List<int> SortedIndices { get; }

		int GetFirstVisibleIndex(Rect windowRect, Rect viewportRect, Rect effectiveViewport, Rect contentViewport);

		int GetLastVisibleIndex(Rect windowRect, Rect viewportRect, Rect effectiveViewport, Rect contentViewport);

		double GetUnscaledValueAt(int index);

		int GetIndexClosestToUnscaledValue(double unscaledValue);

		double GetExactUnsortedIndexClosestToUnscaledValue(double unscaledValue);

		void NotifyDataChanged();

		bool IsDateTime { get; }

		void EnsureActualMinimumAndMaximum();
	}
}
