/*
 * Read-only description of what is needed to draw one spreadsheet cell: its background fill,
 * styled and colored left, top and diagonal borders, which diagonals are drawn, and four integer
 * edge offsets.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls.Grids;
using Synetors.CoreUtilities;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	internal interface ISpreadsheetCellRenderInfo
	{
		Brush Background { get; }
		CellBorderLineStyle LeftBorderStyle { get; }
		Color LeftBorderColor { get; }
		CellBorderLineStyle TopBorderStyle { get; }
		Color TopBorderColor { get; }
		int TopOffset { get; }
		int BottomOffset { get; }
		int LeftOffset { get; }
		int RightOffset { get; }
		CellBorderLineStyle DiagonalBorderStyle { get; }
		Color DiagonalBorderColor { get; }
		CellDiagonalBorder DiagonalBorders { get; }
	}
}
