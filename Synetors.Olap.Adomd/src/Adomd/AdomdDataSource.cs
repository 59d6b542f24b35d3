using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows;

using Synetors;
using Synetors.Olap;
using Synetors.Olap.Data;
using Microsoft.AnalysisServices.AdomdClient;
using System.Security;


namespace Synetors.Olap.Adomd
{
    /// <summary>
    /// Represents a data source specific to Adomd query execution.
    /// </summary>
	[global::System.Security.SecuritySafeCritical]
    public class AdomdDataSource : Synetors.Olap.Xmla.XmlaDataSource
    {
        #region Constructors

        /// <summary>
        /// Occurs when the <see cref="AdomdDataSource" /> constructor is called.
        /// </summary>
        public AdomdDataSource(IDataProvider provider) : base(provider)
        {

        }

        /// <summary>
        /// Occurs when the <see cref="AdomdDataSource" /> constructor is called.
        /// </summary>
        public AdomdDataSource()
            : base()
        {

        }

        #endregion Constructors

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Updates the reference state of the slicer items by executing the slicer state query through Adomd.
        /// </summary>
        /// <returns>bool value indicating success or failure</returns>
		[global::System.Security.SecuritySafeCritical]
        protected override bool UpdateSlicerReferenceState(IPivotDataSlicer target)
        {
            string query = this.GetSlicerStateQuery(target);

            // An empty query means no slicer state can be computed, so every item is cleared of
            // exclusion rather than left with a stale state, and false reports that nothing ran.
            if (string.IsNullOrEmpty(query))
            {
                foreach (IPivotDataSlicerItem item in target.Items)
                {
                    item.FilterSource.IsReferenceExcluded = false;
                }
                return false;
            }

            // The cast assumes the connection settings are AdomdConnectionSettings; any other
            // settings type throws here.
            using (var conn = new Microsoft.AnalysisServices.AdomdClient.AdomdConnection(((AdomdConnectionSettings)this.ConnectionSettings).ConnectionString))
            {
                conn.Open();
                //Opening the connection

                var cmd = new Microsoft.AnalysisServices.AdomdClient.AdomdCommand(query, conn);
                // The command is executed on the open connection, so it must run inside this using
                // block before the connection is disposed.
                CellSet cellSetresult = cmd.ExecuteCellSet();

                // accepting the results in a Cell Set
                Axis columns = cellSetresult.Axes[1];
                // accessing the second axis of the result.
                int positonIndex = 0;
                // Positions are walked in order, and positonIndex keeps the cell column aligned
                // with the current position.
                foreach (Position position in columns.Positions)
                {
                    // getting the suitable Member
                    IPivotDataSlicerItem item = target.Items.Where((si) => { return si.FilterSource.Member.UniqueName == position.Members[0].UniqueName; }).FirstOrDefault();
                    // An item is excluded only when its cell value parses to exactly zero; a null
                    // value or non-numeric text throws instead.
                    bool exclude = double.Parse(cellSetresult.Cells[1, positonIndex].Value.ToString()) == 0;
                    // The item is null when no slicer item matches the member's unique name, and
                    // that null is passed on.
                    this.UpdateSlicerItemReferenceState(item, exclude);
                    positonIndex++;
                }

                return true;
            }

        }

        #endregion Protected Methods

        #endregion Methods
    }
}
