/*
 * Two orderings for (width, position) tuples of the longest-lines cache: by measured width alone,
 * ascending, or by document position with width breaking ties.
 */
using System;
using System.Collections.Generic;
using Synetors.Documents;

namespace Synetors.Controls.Editors {
	internal class LongestLinesLengthComparer : IComparer<Tuple<double, SnapshotPoint>> {

		int IComparer<Tuple<double, SnapshotPoint>>.Compare(Tuple<double, SnapshotPoint> x, Tuple<double, SnapshotPoint> y) {
			return x.Item1.CompareTo(y.Item1);
		}
	}

	internal class LongestLinesPositionComparer : IComparer<Tuple<double, SnapshotPoint>> {

		int IComparer<Tuple<double, SnapshotPoint>>.Compare(Tuple<double, SnapshotPoint> x, Tuple<double, SnapshotPoint> y) {
			if (x.Item2.Position == y.Item2.Position) {
				return x.Item1.CompareTo(y.Item1);
			} else {
				// Returns the position difference, so earlier positions sort first; for example,
				// 10 against 25 gives -15.
				return x.Item2.Position - y.Item2.Position;
			}
		}
	}
}
