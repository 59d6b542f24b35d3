using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Cells panel for a group row. Every group cell is laid over the whole panel area.
	/// </summary>
	public class PivotGroupByRowCellsPanel : PivotCellsPanel
	{
        public PivotGroupByRowCellsPanel()
        {
        }
        #region Base class overrides

        #region Arrange/Measure Override

        /// <summary>
        /// Positions child elements and determines a size for a Canvas panel control.
        /// </summary>
        /// <param name="finalSize"> The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // The base arrange runs first, even when there is no row.
            base.ArrangeOverride(finalSize);

            if (this.Row == null)
            {
                return new Size(0, 0);
            }

            foreach (PivotGroupByCell cell in this.VisibleCells)
            {
                
                // All group cells share the origin and the full final size, so they overlap one
                // another.
                Point point = new Point(0, 0);
                Rect rectangle = new Rect(point, finalSize);
                cell.Control.Arrange(rectangle);
            }

            return finalSize;
        }

        /// <summary>
        /// Measures the child elements of a <see cref="Panel"/> control in anticipation of arranging them during the <see cref="M:System.Windows.Controls.Panel.ArrangeOverride(System.Windows.Size)"/> pass.
        /// </summary>
        /// <param name="availableSize">Representing an upper limit from which the desired size can be determined.</param>
        /// <returns>Indicates the desired size of the <see cref="T:System.Windows.Controls.Grid"/> control and its children.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.Row == null)
            {
                return new Size(0, 0);
            }

            PivotGroupByRow pGBRow = this.Row as PivotGroupByRow;

            // Snapshots the previously visible cells so that those not shown again can be recycled
            // after the new set is built.
            List<PivotCellBase> cells = new List<PivotCellBase>(this.VisibleCells);

            this.VisibleCells.Clear();

            Size size = new Size(0, 0);

            foreach (PivotGroupByCell cell in pGBRow.GroupCells)
            {
                // Only the size of the last group cell is kept, so it alone decides the row height
                // and the returned size.
                size = this.RenderCell(cell, availableSize.Width, availableSize.Height);

                this.VisibleCells.Add(cell);
            }

            // Must run after VisibleCells is rebuilt so that only cells left out of the new set
            // get released.
            this.ThrowOutUnusedCells(cells);

            this.Row.HeightInternal = size.Height;

            return size;
        }

        #endregion // Arrange/Measure Override

        #region ReleaseCells

        /// <summary>
        /// Releases the <see cref="PivotGridCellBase"/> instances back into cache.
        /// </summary>
        public override void ReleaseCells()
        {
            // Every visible cell goes back to the cache, and the list is emptied so that no
            // released cell stays referenced.
            foreach (PivotCellBase cell in this.VisibleCells)
            {
                this.ReleaseCell(cell as PivotGridCellBase);
            }

            this.VisibleCells.Clear();
        }
        #endregion // ReleaseCells
        #endregion // Base class overrides
	}
}
