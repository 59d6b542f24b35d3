using System;
using System.Windows;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Object that manages the rows to be displayed in the row headers area
	/// </summary>
	public class PivotRowsManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotRowsManager"/> class.
		/// </summary>
		/// <param name="grid">The grid whose rows are managed.</param>
		public PivotRowsManager(XamPivotGrid grid)
		{
			this.Grid = grid;
		}

		#region Methods
		/// <summary>
		/// Initializes this instance.
		/// </summary>
		protected internal virtual void Initialize()
		{
			// Both branches end in Clear; the base Clear does nothing.
			if (this.Grid.AllowSuperCompactLayout)
				this.Init();

			this.Clear();
		}

		private void Init()
		{
			this.Clear();
		}
		#endregion // Methods

		#region Row access

		#region GetRow

		/// <summary>
		/// Returns the row for the specified index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public virtual PivotRowBase GetRow(int index)
		{
			var row = this.Grid.GridLayout.Rows[index];
			// The row's visible index is set on every lookup to the index it was fetched with.
			row.VisibleIndex = index;

			return row;
		}

		#endregion // GetRow 

		#region GetRowInfo

		/// <summary>
		/// Returns the header infos for the given row
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public virtual object GetRowInfo(PivotRowBase row)
		{
			// The base manager has no header infos for rows.
			return null;
		}

		#endregion // GetRowInfo

		#region GetRowVisibleIndex

		/// <summary>
		/// Returns the index of the given row in the TotalRowsCount
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public virtual int GetRowVisibleIndex(PivotRowBase row)
		{
			return row.Index;
		}

		#endregion // GetRowVisibleIndex

		#endregion // Row access

		#region Properties

		#region Grid

		/// <summary>
		/// Just a shortcut to get the grid
		/// </summary>
		public XamPivotGrid Grid
		{
			get;
			set;
		}
		#endregion // Grid

		#region RowsCount

		/// <summary>
		/// Gets the number of rows.
		/// </summary>
		public virtual int RowsCount
		{
			get
			{
				// Both branches return the data row count.
				if (this.Grid.AllowSuperCompactLayout && this.Grid.DataSource != null)
					return this.Grid.DataRows.Count;

				return this.Grid.DataRows.Count;
			}
		}

		#endregion // RowsCount

		#endregion // Properties

		#region Methods
		/// <summary>
		/// Clears this instance.
		/// </summary>
		public virtual void Clear() { }

		#region SwitchRow

		/// <summary>
		/// Switches the given row. The base implementation does nothing.
		/// </summary>
		/// <param name="pivotRowBase">The pivot row base.</param>
		public virtual void SwitchRow(PivotRowBase pivotRowBase) { }

		#endregion // SwitchRow 

		#endregion // Methods
	}
}
