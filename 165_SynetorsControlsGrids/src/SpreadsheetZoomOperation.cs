/*
 * Zoom commands: in, out, to the selection, or to 100.
 */
namespace Synetors.Controls.Grids
{
	internal enum SpreadsheetZoomOperation
	{
		ZoomIn,
		ZoomOut,
		ZoomToSelection,
		ZoomTo100
	}
}
