/*
 * Outcome of a spreadsheet operation: error, cancelled, or success.
 */
namespace Synetors.Controls.Grids
{
	internal enum SpreadsheetOperationResult
	{
		Error,
		Cancelled,
		Success,
	}
}
