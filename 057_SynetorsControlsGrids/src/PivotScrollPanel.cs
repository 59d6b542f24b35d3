using Synetors;
using System.Windows;


namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Base class for scroll panels of the <see cref="PivotGridControl"/>.
	/// </summary>
	public abstract class PivotScrollPanel : PivotPanelBase
	{
		#region Overrides

		internal override XamPivotGrid Grid
		{
			get
			{
				return base.Grid;
			}
			set
			{
				base.Grid = value;
                // The cast throws when the assigned grid does not implement IPivotScrollInfo;
                // assigning null sets ScrollInfo to null.
                this.ScrollInfo = (IPivotScrollInfo)value;
			}
		}

		#endregion //Overrides

		/// <summary>
		/// Gets or sets the flag indicating whether to measure rows in reverse order.
		/// </summary>
		internal bool IsReverseRowsMeasure
		{
			get
			{
				// These reverse-measure settings live on the grid's panel and are shared by every
				// scroll panel of that grid; they need a Grid with a GridPanel.
				return this.Grid.GridPanel.IsReverseRowsMeasure;
			}
			set
			{
				this.Grid.GridPanel.IsReverseRowsMeasure = value;
			}
		}

		/// <summary>
		/// Gets or sets the row index since which rows should be measured in reverse order.
		/// </summary>
		internal int ReverseRowStartIndex
		{
			get
			{
				return this.Grid.GridPanel.ReverseRowStartIndex;
			}
			set
			{
				this.Grid.GridPanel.ReverseRowStartIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the flag indicating whether to measure cells in reverse order.
		/// </summary>
		internal bool IsReverseCellsMeasure
		{
			get
			{
				return this.Grid.GridPanel.IsReverseCellMeasure;
			}
			set
			{
				this.Grid.GridPanel.IsReverseCellMeasure = value;
			}
		}

		/// <summary>
		/// Gets or sets the cell index since which cells should be measured in reverse order.
		/// </summary>
		internal int ReverseCellStartIndex
		{
			get
			{
				return this.Grid.GridPanel.ReverseCellStartIndex;
			}
			set
			{
				this.Grid.GridPanel.ReverseCellStartIndex = value;
			}
		}

		/// <summary>
		/// Gets the grid layout.
		/// </summary>
		internal PivotGridLayout GridLayout
		{
			get
			{
				return this.Grid.GridLayout;
			}
		}

		/// <summary>
		/// Gets the scroll information.
		/// </summary>
		protected IPivotScrollInfo ScrollInfo { get; private set; }
	}
}
