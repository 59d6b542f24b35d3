/*
 * Maps positions relative to one or more worksheet source regions back to absolute worksheet rows
 * and columns, wrapping positions that run past the source size. Subclasses supply the mapping and
 * the region, row and column layout. The base class offers linear region lookups over
 * SourceRegions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives {
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The workbook type need to have access to the grid infrastructure.")]
	internal abstract class CellRegionMapBase {
		internal abstract CellRegionMapBase ToUnion();

		/// <summary>
		/// Returns true as soon as one source region contains the whole address, and false when the
		/// region list is empty.
		/// </summary>
		internal virtual bool DoesSourceContain(WorksheetRegionAddress address) {
			foreach (var region in this.SourceRegions) {
				if (region.Contains(address)) return true;
			}

			return false;
		}

		public abstract int GetColumn(int relativeColumn);
		public abstract int GetRow(int relativeRow);

		/// <summary>
		/// Returns the first source region that holds the cell, or InvalidReference when none does.
		/// </summary>
		public virtual WorksheetRegionAddress GetSourceRegion(int srcRowIndex, short srcColIndex) {
			foreach (var region in this.SourceRegions) {
				if (region.Contains(srcRowIndex, srcColIndex)) return region;
			}

			return WorksheetRegionAddress.InvalidReference;
		}

		public abstract Range<short>[] SourceColumns { get; }
		public abstract Range<int>[] SourceRows { get; }
		public abstract WorksheetRegionAddress[] SourceRegions { get; }
		public abstract int SourceWidth { get; }
		public abstract int SourceHeight { get; }
	}
}
