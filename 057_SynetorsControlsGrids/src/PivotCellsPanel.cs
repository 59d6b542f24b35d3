using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Synetors;
using Synetors.Controls.Grids.Primitives;


namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Base class for row panel of <see cref="PivotGridControl"/>.
	/// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
	public class PivotCellsPanel : PivotScrollPanel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotCellsPanel"/> class.
		/// </summary>
		public PivotCellsPanel()
		{
			// Refilled on every layout pass; ThrowOutUnusedCells compares against it to release
			// cells that scrolled away.
			this.VisibleCells = new List<PivotCellBase>();
		}

		/// <summary>
		/// Gets the row asociated with the panel.
		/// </summary>
		public PivotRowBase Row { get; private set; }

		internal PivotDataRow DataRow
		{
			get
			{
				return this.Row as PivotDataRow;
			}
		}

		/// <summary>
		/// Gets the collection of the visible cells.
		/// </summary>
		protected internal List<PivotCellBase> VisibleCells { get; set; }

		#region OnAttached

		/// <summary>
		/// Called when the panel is attached.
		/// </summary>
		/// <param name="row"></param>
		protected internal virtual void OnAttached(PivotRowBase row)
		{
			// A null row is ignored, so Row and Grid keep their previous values.
			if (row != null)
			{
				this.Row = row;
				this.Grid = row.GridLayout.Grid;
			}
		}
		#endregion //OnAttached

		#region OnReleased

		/// <summary>
		/// Called when the panel is released.
		/// </summary>
		protected internal virtual void OnReleased()
		{
			this.Row = null;
			// Row is cleared before the cells are released.
			this.ReleaseCells();
		}

		#endregion //OnReleased

		#region OnCellMouseLeave

		/// <summary>
		/// Called when mouse leaves pivot cell.
		/// </summary>
		/// <param name="cell"></param>
		protected override void OnCellMouseLeave(PivotGridCellBase cell)
		{
			// Row-wide hover refreshes every visible cell so the whole row changes state together;
			// otherwise only the given cell is refreshed. Row must not be null.
			if (this.Row.ResolveRowHover == PivotRowHoverType.Row)
			{
				foreach (var c in this.VisibleCells)
				{
					c.EnsureCurrentState();
				}
			}
			else
			{
				if (cell != null)
					cell.EnsureCurrentState();
			}
		}

		#endregion //OnCellMouseLeave

		#region OnCellMouseOver

		/// <summary>
		/// Called when mouse enters pivot cell.
		/// </summary>
		/// <param name="cell"></param>
		protected override void OnCellMouseOver(PivotGridCellBase cell)
		{
			// Same rule as mouse leave: with row-wide hover every visible cell is refreshed.
			if (this.Row.ResolveRowHover == PivotRowHoverType.Row)
			{
				foreach (var c in this.VisibleCells)
				{
					c.EnsureCurrentState();
				}
			}
			else
			{
				if (cell != null)
					cell.EnsureCurrentState();
			}
		}

		#endregion //OnCellMouseOver

		#region ThrowOutUnusedCells

		/// <summary>
		/// Helper method that releas all cells not in argument
		/// </summary>
		/// <param name="previousVisibleCells"></param>
		protected void ThrowOutUnusedCells(IEnumerable<PivotCellBase> previousVisibleCells)
		{

			if (null != previousVisibleCells)
			{
				// Only cells that are no longer visible and still hold a control are released.
				// Contains is a linear search on a list, so the cost grows with both counts.
				foreach (PivotCellBase cell
					in previousVisibleCells.Where((cell) => !VisibleCells.Contains(cell))
					.Where((cell) => cell.Control != null))
				{
					ReleaseCell(cell);
				}
			}
		}
		#endregion //ThrowOutUnusedCells
	}
}
