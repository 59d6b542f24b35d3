/*
 * Thrown by CellRegionMapMany when the source regions do not line up as a grid.
 */
using System;

namespace Synetors.Controls.Grids.Primitives {
	internal class InvalidMultipleRangeSelection : Exception {
		public InvalidMultipleRangeSelection() : base() { }
	}
}
