/*
 * Stores render info for a rows-by-columns block of cells in an MDList, allocating an entry only
 * when a cell receives a non-default value. Reading an empty slot returns one shared default
 * instance. Each setter returns early when it would write a default-like value (None style, null
 * fill, zero offset, None diagonal) into an empty slot. Otherwise it goes through Get, which
 * creates the entry on first write.
 */
using Synetors.Collections;
using System.Windows.Media;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetCellRenderInfoArray
	{
		#region Member Variables

		private Synetors.Collections.MDList<SpreadsheetCellRenderInfo> _items;

		/// <summary>
		/// Every empty slot shares this instance through the indexer, so it must not be changed: a
		/// change would appear in all cells that have no entry of their own.
		/// </summary>
		private static SpreadsheetCellRenderInfo _default = SpreadsheetCellRenderInfo.CreateDefault();

		#endregion // Member Variables

		#region Constructor

		public SpreadsheetCellRenderInfoArray(int rows, int columns)
		{
			this.Initialize(rows, columns);
		}
		
		#endregion // Constructor

		#region Properties

		#region ColumnCount
		public int ColumnCount
		{
			get { return _items.ColumnCount; }
		}
		#endregion // ColumnCount	
    
		#region RowCount
		public int RowCount
		{
			get { return _items.RowCount; }
		}
		#endregion // RowCount	

		#endregion // Properties

		#region Indexers

		#region this[int, int]
		public SpreadsheetCellRenderInfo this[int row, int column]
		{
			get 
			{ 
				// For an empty slot this returns the shared default, not a new object. Callers
				// should treat the result as read-only and make changes through the setters.
				return _items[row, column] ?? _default; 
			}
		} 
		#endregion // this[int, int]

		#endregion // Indexers

		#region Methods

		#region CopyFill
		/// <summary>
		/// Copies fill and diagonal settings only; the target's borders and offsets stay as they
		/// are. When both slots are empty nothing happens. Otherwise both entries are allocated, so
		/// an empty source gives the target a fresh default's fill and diagonal values.
		/// </summary>
		public void CopyFill(int srcRow, int srcColumn, int targetRow, int targetColumn)
		{
			if (null == _items[srcRow, srcColumn] && null == _items[targetRow, targetColumn])
				return;

			var src = this.Get(srcRow, srcColumn);
			var target = this.Get(targetRow, targetColumn);
			target.Background = src.Background;
			target.DiagonalBorders = src.DiagonalBorders;
			target.DiagonalBorderStyle = src.DiagonalBorderStyle;
			target.DiagonalBorderColor = src.DiagonalBorderColor;
		} 
		#endregion // CopyFill 

		#region Initialize
		/// <summary>
		/// The first call creates the MDList; later calls pass the new size to the existing list's
		/// Initialize instead of replacing the list.
		/// </summary>
		public void Initialize(int rows, int columns)
		{
			if (null == _items)
				_items = new MDList<SpreadsheetCellRenderInfo>(rows, columns);
			else
				_items.Initialize(rows, columns);
		}
		#endregion // Initialize

		#region SetTopBorder
		public void SetTopBorder(int row, int column, CellBorderLineStyle style, Color color)
		{
			// Only the style decides the skip. A None style on an empty slot is dropped whatever
			// the colour, while None on an existing entry is written so that it clears the border.
			if (style == CellBorderLineStyle.None && null == _items[row, column])
				return;

			var info = this.Get(row, column);
			info.TopBorderStyle = style;
			info.TopBorderColor = color;
		} 
		#endregion // SetTopBorder
    
		#region SetLeftBorder
		public void SetLeftBorder(int row, int column, CellBorderLineStyle style, Color color)
		{
			if (style == CellBorderLineStyle.None && null == _items[row, column])
				return;

			var info = this.Get(row, column);
			info.LeftBorderStyle = style;
			info.LeftBorderColor = color;
		} 
		#endregion // SetLeftBorder

		#region SetBackground
		public void SetBackground(int row, int column, CellFill fill)
		{
			if (null == fill && null == _items[row, column])
				return;

			this.Get(row, column).Background = fill;
		} 
		#endregion // SetBackground

		#region SetDiagonalBorders
		public void SetDiagonalBorders(int row, int column, CellDiagonalBorder borders, CellBorderLineStyle style, Color color)
		{
			if (borders == CellDiagonalBorder.None && null == _items[row, column])
				return;

			var info = this.Get(row, column);
			info.DiagonalBorders = borders;
			info.DiagonalBorderStyle = style;
			info.DiagonalBorderColor = color;
		}
		#endregion // SetDiagonalBorders

		#region SetLeftOffset
		/// <summary>
		/// The four offset setters share one rule: zero on an empty slot is skipped, and any other
		/// value, negatives included, allocates the entry.
		/// </summary>
		public void SetLeftOffset(int row, int column, int value)
		{
			if (value == 0 && null == _items[row, column])
				return;

			this.Get(row, column).LeftOffset = value;
		} 
		#endregion // SetLeftOffset

		#region SetRightOffset
		public void SetRightOffset(int row, int column, int value)
		{
			if (value == 0 && null == _items[row, column])
				return;

			this.Get(row, column).RightOffset = value;
		} 
		#endregion // SetRightOffset

		#region SetTopOffset
		public void SetTopOffset(int row, int column, int value)
		{
			if (value == 0 && null == _items[row, column])
				return;

			this.Get(row, column).TopOffset = value;
		} 
		#endregion // SetTopOffset

		#region SetBottomOffset
		public void SetBottomOffset(int row, int column, int value)
		{
			if (value == 0 && null == _items[row, column])
				return;

			this.Get(row, column).BottomOffset = value;
		} 
		#endregion // SetBottomOffset

		#region Get
		/// <summary>
		/// Creates the entry lazily with CreateDefault and stores it back, so later reads and
		/// writes see the same object.
		/// </summary>
		private SpreadsheetCellRenderInfo Get(int row, int column)
		{
			var info = _items[row, column];
			if (null == info)
				_items[row, column] = info = SpreadsheetCellRenderInfo.CreateDefault();

			return info;
		}
		#endregion // Get

		#endregion // Methods
	}
}
