/*
 * Carries per-cell drawing data: the fill, the left and top border line style and colour, four
 * integer offsets and the diagonal border settings. Only the left and top borders are stored here.
 */
using Synetors.Documents.Excel;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetCellRenderInfo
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

		#region TopOffset
		internal int TopOffset;
		#endregion //TopOffset

		#region BottomOffset
		internal int BottomOffset;
		#endregion //BottomOffset

		#region LeftOffset
		internal int LeftOffset;
		#endregion //LeftOffset

		#region RightOffset
		internal int RightOffset;
		#endregion //RightOffset

		#region DiagonalBorders
		internal CellBorderLineStyle DiagonalBorderStyle;
		internal Color DiagonalBorderColor;
		internal CellDiagonalBorder DiagonalBorders;
		#endregion //DiagonalBorders
		
		#region CreateDefault
		/// <summary>
		/// A new instance starts with a null Background, zero offsets and the default enum values
		/// for styles and diagonals. Only the three colours are set, to Utilities.ColorEmpty
		/// instead of the default Color value.
		/// </summary>
		public static SpreadsheetCellRenderInfo CreateDefault()
		{
			SpreadsheetCellRenderInfo cri = new SpreadsheetCellRenderInfo();
			cri.DiagonalBorderColor = cri.LeftBorderColor = cri.TopBorderColor = Synetors.Documents.Excel.Utilities.ColorEmpty;
			return cri;
		} 
		#endregion // CreateDefault
	}
}
