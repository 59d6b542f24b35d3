/*
 * Reasons a workbook load can fail, mostly mismatches between source and target worksheets or
 * ranges.
 */
namespace Synetors.Controls.Grids.Primitives
{
	internal enum WorkbookSerializationLoadError
	{
		WorksheetCountMismatch,
		MultipleSourceAndTargetRanges,
		CellRangeMismatch,
		MissingSelectionInfo,
		TablesWithMultipleWorksheets,
		IntersectsMergedCell,
		MultipleTargetRanges
	}
}
