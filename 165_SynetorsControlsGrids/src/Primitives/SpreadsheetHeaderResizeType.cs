/*
 * Kinds of header action: resize, unhide, or autosize.
 */
namespace Synetors.Controls.Grids.Primitives
{
	internal enum SpreadsheetHeaderResizeType
	{
		Resize,
		Unhide,
		AutoSize,
	}
}
