/*
 * Maps relative positions onto several worksheet regions that must form a grid. Regions in a grid
 * row share row extents, and regions in a grid column share column extents. Grid rows and grid
 * columns follow each other without overlapping, though gaps between them are allowed. The
 * constructor sorts and validates the regions, then stores one width per grid column and one
 * height per grid row. GetColumn and GetRow wrap a position by the total size and walk those
 * extents to find the region and the offset inside it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives {
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The workbook type need to have access to the grid infrastructure.")]
	internal class CellRegionMapMany : CellRegionMapBase, IComparer<WorksheetRegionAddress> {
		/// <summary>
		/// Sorted copy of the caller's array, in row-major grid order, so index i sits in grid row
		/// i / column count and grid column i % column count.
		/// </summary>
		private readonly WorksheetRegionAddress[] _sources;
		/// <summary>
		/// Width of each grid column, taken from the top grid row; _rowHeights holds the height of
		/// each grid row, taken from the first region in that row.
		/// </summary>
		private readonly int[] _columnWidths;
		private readonly int[] _rowHeights;
		private readonly int _unionWidth;
		private readonly int _unionHeight;
		private readonly Range<int>[] _sourceRows;
		private readonly Range<short>[] _sourceColumns;

		[SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Known limitation.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Known limitation.")]
		internal CellRegionMapMany(WorksheetRegionAddress[] sources) {
			if (null == sources)
				throw new ArgumentNullException();
			if (sources.Length < 2)
				throw new ArgumentException();

			this._sources = new WorksheetRegionAddress[sources.Length];
			sources.CopyTo(this._sources, 0);

			// Sorts by first row, then by first column, using the Compare implementation below.
			Array.Sort(this._sources, this);

			// The regions that share the top row give the number of grid columns, and the total
			// must be a multiple of it. For example, 5 regions with 2 in the top row throw.
			int nsources = 0;
			int firstRow = this._sources[0].FirstRowIndex;
			int i;
			for (i = 0; i < this._sources.Length; i++) {
				if (this._sources[i].FirstRowIndex != firstRow) break;
				nsources++;
			}
			if (this._sources.Length % nsources != 0) throw new InvalidMultipleRangeSelection();

			int ci;
			for (i = 0; i < sources.Length; i++) {
				ci = i % nsources;

				// Below the top grid row, a region must match the column span of the top-row
				// region in the same grid column.
				if (i != ci) {
					if (this._sources[i].FirstColumnIndex != this._sources[ci].FirstColumnIndex || this._sources[i].LastColumnIndex != this._sources[ci].LastColumnIndex)
						throw new InvalidMultipleRangeSelection();
				}
				else {
					// In the top grid row, each region must start to the right of the previous
					// region's last column.
					if (i > 0 && this._sources[i].FirstColumnIndex <= this._sources[i - 1].LastColumnIndex)
						throw new InvalidMultipleRangeSelection();
				}

				// Within a grid row, a region must match the previous region's row span. The first
				// region of a new grid row must start below the previous region, which ends the
				// previous grid row.
				if (i % nsources != 0) {
					if (this._sources[i].FirstRowIndex != this._sources[i - 1].FirstRowIndex || this._sources[i].LastRowIndex != this._sources[i - 1].LastRowIndex) {
						throw new InvalidMultipleRangeSelection();
					}
				}
				else {
					if (i > 0 && this._sources[i].FirstRowIndex <= this._sources[i - 1].LastRowIndex)
						throw new InvalidMultipleRangeSelection();
				}
			}

			// Example: A1:B2, D1:D2, A5:B6, D5:D6 give widths [2,1] and heights [2,2], so
			// SourceWidth is 3 and SourceHeight is 4.
			var nrows = this._sources.Length / nsources;

			this._columnWidths = new int[nsources];
			this._sourceColumns = new Range<short>[nsources]; // for GetColumn visible column widths
			for (ci = 0; ci < nsources; ci++) {
				var csh = this._sources[ci];
				this._columnWidths[ci] = csh.Width;
				this._sourceColumns[ci] = new Range<short>(csh.FirstColumnIndex, csh.LastColumnIndex);
			}

			this._rowHeights = new int[nrows];
			this._sourceRows = new Range<int>[nrows]; // for GetRow visible row heights
			for (var ri = 0; ri < nrows; ri++) {
				var rsh = this._sources[ri * nsources];
				this._rowHeights[ri] = rsh.Height;
				this._sourceRows[ri] = new Range<int>(rsh.FirstRowIndex, rsh.LastRowIndex);
			}

			this._unionWidth = Sum(this._columnWidths);
			this._unionHeight = Sum(this._rowHeights);
		}

		/// <summary>
		/// With widths [2,1] and first columns 0 and 3, relativeColumn 5 wraps to 2. That passes
		/// the first column (2) and lands at offset 0 of the second, giving column 3.
		/// </summary>
		public override int GetColumn(int relativeColumn) {
			var h = relativeColumn % this._unionWidth;
			int offsetInSource;

			var sourceIndex = GetIndex(
				this._columnWidths, // this is why the addresses have to be sorted first
				h,
				out offsetInSource);
			return (int)this._sources[sourceIndex].FirstColumnIndex + offsetInSource; // adding the source's starting column
		}

		public override int GetRow(int relativeRow) {
			var h = relativeRow % this._unionHeight;
			int offsetInSource;

			var sourceIndex = GetIndex(
				this._rowHeights, // this is why the addresses have to be sorted first
				h,
				out offsetInSource);
			// The index is a grid row, so it is scaled by the column count to reach the first
			// region of that row.
			return (int)this._sources[sourceIndex * this._columnWidths.Length].FirstRowIndex + offsetInSource; // adding the source's starting row
		}

		public override Range<short>[] SourceColumns { get { return this._sourceColumns; } }
		public override Range<int>[] SourceRows { get { return this._sourceRows; } }
		public override WorksheetRegionAddress[] SourceRegions { get { return this._sources; } }
		public override int SourceWidth { get { return this._unionWidth; } }
		public override int SourceHeight { get { return this._unionHeight; } }

		/// <summary>
		/// Builds the bounding region from the top row's start to the bottom row's end, and from
		/// the left column's start to the right column's end, including any gaps between grid
		/// cells.
		/// </summary>
		internal override CellRegionMapBase ToUnion() {
			var addr = new WorksheetRegionAddress(this._sourceRows[0].Start, this._sourceRows.Last().End, this._sourceColumns[0].Start, this._sourceColumns.Last().End);
			return new CellRegionMapSingle(addr);
		}

		#region Nonpublic Methods
		#region GetIndex

		/// <summary>
		/// Subtracts each extent in turn until the remaining value falls inside one, then returns
		/// that extent's index and the remainder as the offset. Callers pass values already reduced
		/// modulo the total, so for non-negative positions one extent matches.
		/// </summary>
		static int GetIndex(int[] extents, int extent, out int offsetInSource) {
			for (var i = 0; i < extents.Length; i++) {
				if (extent < extents[i]) {
					offsetInSource = extent;
					return i;
				}
				else {
					extent -= extents[i];
				}
			}

			offsetInSource = 0;
			return 0; // unreachable...
		}

		#endregion // GetIndex
		#region Sum

		static int Sum(int[] extents) {
			var sum = 0;
			for (var i = 0; i < extents.Length; i++) {
				sum += extents[i];
			}
			return sum;
		}

		#endregion // Sum
		#endregion // Nonpublic Methods

		#region IComparer<WorksheetRegionAddress> Members

		/// <summary>
		/// Orders regions by first row, then by first column; the constructor's Array.Sort uses
		/// this comparison.
		/// </summary>
		int IComparer<WorksheetRegionAddress>.Compare(WorksheetRegionAddress x, WorksheetRegionAddress y) {
			var firstRow = x.FirstRowIndex.CompareTo(y.FirstRowIndex); // first sort by row
			if (firstRow == 0)
				return x.FirstColumnIndex.CompareTo(y.FirstColumnIndex); // then sort by column
			else return firstRow;
		}

		#endregion // IComparer<WorksheetRegionAddress> Members
	}
}
