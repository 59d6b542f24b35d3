using System;
using Synetors;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;


namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Base class for panels of the <see cref="PivotGridControl"/>.
	/// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
	public abstract class PivotPanelBase : Panel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotPanelBase"/> class.
		/// </summary>
		protected PivotPanelBase()
		{
			// Holds cells the recycling manager would not take back, so the next arrange pass can
			// hide them.
			this.NonReleasedCells = new Collection<PivotGridCellBase>();
		}


		/// <summary>
		/// Gets or sets the grid associated with the panel.
		/// </summary>
		internal virtual XamPivotGrid Grid { get; set; }

		/// <summary>
		/// Gets the collection of the cells which were not released in the last <see cref="ArrangeOverride"/> call.
		/// </summary>
		protected readonly Collection<PivotGridCellBase> NonReleasedCells;

		#region ReleaseCells
		/// <summary>
		/// Releases all child cells.
		/// </summary>
		public virtual void ReleaseCells()
		{
		}
		#endregion //ReleaseCells

		internal void InternalCellMouseEnter(PivotGridCellBase cell)
		{

			this.OnCellMouseOver(cell);
		}

		internal void InternalCellMouseLeave(PivotGridCellBase mouseOverCell)
		{
			this.OnCellMouseLeave(mouseOverCell);
		}

		#region Arrange/Render

		/// <summary>
		/// Implements arrange process.
		/// </summary>
		/// <param name="finalSize"></param>
		/// <returns></returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Hide recently available elements
			List<FrameworkElement> availableElements = RecyclingManager.Manager.GetRecentlyAvailableElements((Panel)this, false);
			foreach (FrameworkElement item in availableElements)
			{
                // Recycled elements are arranged off-screen at zero size rather than removed, so
                // they stay in the panel and can be reused.
                item.Arrange(new Rect(-1000, -1000, 0, 0));
			}

			// Hide non-released cells
			foreach (PivotGridCellBase item in this.NonReleasedCells)
			{
				if (item.Control != null)
				{
					item.Control.Arrange(new Rect(-1000, -1000, 0, 0));
				}
			}
			// Emptied after hiding, so each arrange pass hides only the cells released since the
			// previous pass.
			this.NonReleasedCells.Clear();

			return base.ArrangeOverride(finalSize);
		}

		#region RenderCell

		/// <summary>
		/// Renders single cell.
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="availableWidth"></param>
		/// <param name="availableHeight"></param>
		/// <returns></returns>
		protected virtual Size RenderCell(PivotGridCellBase cell, double availableWidth, double availableHeight)
		{
			if (cell == null)
			{
				throw new ArgumentNullException("cell");
			}

			// Attach control
			if (cell.Control == null)
			{
				RecyclingManager.Manager.AttachElement(cell, this);
				if (cell.Control == null)
				{
					// Thrown when the recycling manager attaches no control, so callers never
					// measure a cell without one.
					throw new InvalidOperationException("Cannot create control for the cell.");
				}
			}
			else
			{
				// For some reason if we just reassigned the CellControl for the existing control (from the recycling manager) 
				// the style wasn’t re-evaluated so let's just make sure that it is always applied if it’s not null
				cell.ApplyStyle();
			}

			// Measure control
			double width = double.IsInfinity(availableWidth) ? 10000 : availableWidth;
			// Infinite space is replaced by 10000 in each direction so the final Measure has a
			// finite size.
			double height = double.IsInfinity(availableHeight) ? 10000 : availableHeight;

			// The explicit size is set to a throwaway value of 1, or 2 when the stored value is
			// already 1, so the property really changes. Both values are restored below.
			double storedHeight = cell.Control.Height;
			// do not cause the layout system to re-run measure again
			cell.Control.Height = Math.Abs(storedHeight - 1) < .001 ? 2 : 1;
			double storedWidth = cell.Control.Width;
			// do not cause the layout system to re-run measure again
			cell.Control.Width = Math.Abs(storedWidth - 1) < .001 ? 2 : 1;

			Size currentMeasure = new Size(width, height);

			cell.Control.InvalidateMeasure();
			// A small first measure at the temporary size lets state and content be prepared
			// before the real measure.
			cell.Control.Measure(new Size(10, 10));

            cell.EnsureCurrentState();

            // calculate content once manually to avoid 2 measure passes
            cell.Control.EnsureContent();

			// do not cause the layout system to re-run measure again
			cell.Control.Height = storedHeight;
			// Restoring the stored sizes before the second measure means the returned DesiredSize
			// reflects the real sizing.
			cell.Control.Width = storedWidth;

			cell.Control.InvalidateMeasure();
			cell.Control.Measure(currentMeasure);

			return cell.Control.DesiredSize;
		}
		#endregion //RenderCell

		#region ReleaseCell

		/// <summary>
		/// Releases cell.
		/// </summary>
		/// <param name="cell"></param>
		protected virtual void ReleaseCell(PivotGridCellBase cell)
		{
			// A cell that is not released still has a visible control, so it is queued for
			// ArrangeOverride to hide off-screen.
			if (RecyclingManager.Manager.ReleaseElement(cell, this) == false)
			{
				// Add cell to the NonReleasedCells collection
				this.NonReleasedCells.Add(cell);
			}
		}
		#endregion //ReleaseCell
		#endregion //Arrange/Render	

		#region OnCellMouseLeave

		/// <summary>
		/// Called when mouse leaves pivot cell.
		/// </summary>
		/// <param name="cell"></param>
		protected virtual void OnCellMouseLeave(PivotGridCellBase cell)
		{

		}

		#endregion //OnCellMouseLeave

		#region OnCellMouseOver

		/// <summary>
		/// Called when mouse enters pivot cell.
		/// </summary>
		/// <param name="cell"></param>
		protected virtual void OnCellMouseOver(PivotGridCellBase cell)
		{
		}

		#endregion //OnCellMouseOver
	}
}
