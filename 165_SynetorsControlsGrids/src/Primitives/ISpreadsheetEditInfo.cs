/*
 * Exposes a workbook and fixed-decimal entry settings, an on/off flag and a place count.
 */
namespace Synetors.Controls.Grids.Primitives
{
	internal interface ISpreadsheetEditInfo
	{
		Synetors.Documents.Excel.Workbook Workbook { get; } 
		bool IsFixedDecimalEnabled { get; }
		int FixedDecimalPlaceCount { get; }
	}
}
