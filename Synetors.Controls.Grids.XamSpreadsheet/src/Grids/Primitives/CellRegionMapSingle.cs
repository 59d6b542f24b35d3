/*
 * Maps relative positions onto one worksheet region, wrapping by its width and height. The width,
 * the height and the one-element row, column and region arrays are computed once in the
 * constructor. Every property read returns the same array instance, so a change made by one caller
 * is seen by later readers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives {
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "The workbook type need to have access to the grid infrastructure.")]
	internal class CellRegionMapSingle : CellRegionMapBase {
		private readonly WorksheetRegionAddress _source;
		private readonly int _sourceWidth;
		private readonly int _sourceHeight;
		private readonly Range<int>[] _sourceRows;
		private readonly Range<short>[] _sourceColumns;
		private readonly WorksheetRegionAddress[] _sources;

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Maintainability acceptable.")]
		internal CellRegionMapSingle(WorksheetRegionAddress source) {
			this._source = source;
			this._sourceWidth = source.Width;
			this._sourceHeight = source.Height;
			this._sourceRows = new Range<int>[] { new Range<int>(source.FirstRowIndex, source.LastRowIndex) };
			this._sourceColumns = new Range<short>[] { new Range<short>(source.FirstColumnIndex, source.LastColumnIndex) };
			this._sources = new WorksheetRegionAddress[] { source };
		}

		/// <summary>
		/// Checks the single region directly instead of looping like the base class does.
		/// </summary>
		internal override bool DoesSourceContain(WorksheetRegionAddress address) { return this._source.Contains(address); }
		/// <summary>
		/// Example: a region that starts at column 2 with width 3 maps relative column 7 to 2 + 7 %
		/// 3 = 3.
		/// </summary>
		public override int GetColumn(int relativeColumn) { return this._source.FirstColumnIndex + relativeColumn % this._sourceWidth; }
		public override int GetRow(int relativeRow) { return this._source.FirstRowIndex + relativeRow % this._sourceHeight; }

		public override WorksheetRegionAddress GetSourceRegion(int srcRowIndex, short srcColIndex) {
			if (this._source.Contains(srcRowIndex, srcColIndex))
				return this._source;
			else return WorksheetRegionAddress.InvalidReference;
		}

		public override Range<short>[] SourceColumns { get { return this._sourceColumns; } }
		public override Range<int>[] SourceRows { get { return this._sourceRows; } }
		public override WorksheetRegionAddress[] SourceRegions { get { return this._sources; } }
		public override int SourceWidth { get { return this._sourceWidth; } }
		public override int SourceHeight { get { return this._sourceHeight; } }

		/// <summary>
		/// This is already a single region, so it is its own union.
		/// </summary>
		internal override CellRegionMapBase ToUnion() { return this; }
	}
}
