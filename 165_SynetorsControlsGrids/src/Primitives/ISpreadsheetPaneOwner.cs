/*
 * Contract for an owner of spreadsheet panes: it reports and activates the active pane, decides
 * whether cells, ranges and panes may be selected or activated, maps cells and scroll-region pairs
 * to ranges and panes, and verifies scroll positions.
 */
namespace Synetors.Controls.Grids.Primitives
{
	internal interface ISpreadsheetPaneOwner
	{
		SpreadsheetPane ActivePane { get; }
		bool ActivatePane( SpreadsheetPane pane );
		bool CanActivatePane( SpreadsheetPane pane );
		bool CanSelect( SpreadsheetCell cell );
		bool CanSelect( SpreadsheetCellRange range );
		SpreadsheetCellRange ExtendRangeForMergedCells( SpreadsheetCellRange range );
		SpreadsheetCellRange GetCellRange( SpreadsheetCell cell );
		SpreadsheetPane GetPane( SpreadsheetRowScrollRegion rowScrollRegion, SpreadsheetColumnScrollRegion columnScrollRegion );
		void VerifyScrollPositions();

		SpreadsheetOwnerState SpreadsheetOwnerState { get; }
		SpreadsheetRenderCache RenderCache { get; }
	}
}
