using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// A settings object for the RowGroupBy Area in a XamPivotGrid.
    /// </summary>
    public class RowGroupBySettings : GroupBySettings
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RowGroupBySettings"/> class.
        /// </summary>
        public RowGroupBySettings()
            : base()
        {
        }

        #endregion //Constructor
    }
}
