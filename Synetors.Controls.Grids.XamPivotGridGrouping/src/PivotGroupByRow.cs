using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A grouping row whose cells span the row. It has a fixed indent of 20 and a level of 1 when
    /// created.
    /// </summary>
    public class PivotGroupByRow : PivotRowBase
    {
        protected internal PivotGroupByRow(PivotGridLayout gridLayout)
            : base(gridLayout)
        {
            this.Indent = 20;
            this.Level = 1;
        }

        /// <summary>
        /// Recycling keys on this type, so group rows only ever reuse group-row cell panels.
        /// </summary>
        protected override System.Type RecyclingElementType
        {
            get { return typeof(PivotGroupByRowCellsPanel); }
        }

        protected override PivotCellsPanel CreateInstanceOfRecyclingElement()
        {
            return new PivotGroupByRowCellsPanel();
        }
        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="PivotGroupByCell"/> collection associated with this row.
        /// </summary>
        public List<PivotGroupByCell> GroupCells { get; set; }

        /// <summary>
        /// Gets the indentation value for layout for this row.
        /// </summary>
        public int Indent { get; internal set; }

        /// <summary>
        /// Gets or sets the level of this rows.
        /// </summary>
        public int Level { get; internal set; }

        /// <summary>
        /// Gets or sets the value of the hierarchy level associated with this row.
        /// </summary>
        public RowInfo RowInfo { get; set; }


        #endregion
    }
}
