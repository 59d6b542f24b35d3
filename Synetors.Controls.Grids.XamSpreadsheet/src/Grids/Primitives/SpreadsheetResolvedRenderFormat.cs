/*
 * Holds a fully resolved cell format for rendering: the fill, a line style and colour for each of
 * the four sides, and the diagonal style, colour and which diagonals to draw. Unlike
 * SpreadsheetCellRenderInfo it also keeps right and bottom borders, and it has no offsets and no
 * logic.
 */
using Synetors.Documents.Excel;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetResolvedRenderFormat
	{
		#region Background
		internal CellFill Background;
		#endregion //Background

		#region LeftBorder
		internal CellBorderLineStyle LeftBorderStyle;
		internal Color LeftBorderColor;
		#endregion //LeftBorder

		#region TopBorder
		internal CellBorderLineStyle TopBorderStyle;
		internal Color TopBorderColor;
		#endregion //TopBorder

		#region RightBorder
		internal CellBorderLineStyle RightBorderStyle;
		internal Color RightBorderColor;
		#endregion //RightBorder

		#region BottomBorder
		internal CellBorderLineStyle BottomBorderStyle;
		internal Color BottomBorderColor;
		#endregion //BottomBorder

		#region DiagonalBorders
		internal CellBorderLineStyle DiagonalBorderStyle;
		internal Color DiagonalBorderColor;
		internal CellDiagonalBorder DiagonalBorders;
		#endregion //DiagonalBorders
	}
}
