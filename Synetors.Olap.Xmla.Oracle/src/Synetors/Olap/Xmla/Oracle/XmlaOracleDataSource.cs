using System.Linq;
using Synetors.Olap.Data;
using Synetors.Olap.Data.Base;
using System.ComponentModel;
using Synetors.Olap;


namespace Synetors.Olap.Xmla.Oracle
{
    // Controls retrieving data from the Oracle database.
    public class XmlaOracleDataSource : XmlaDataSource
    {
        #region Constructors

        public XmlaOracleDataSource()
        {
        }

        /// <param name="provider">The underlying data provider.</param>
        public XmlaOracleDataSource(IDataProvider provider)
            : base(provider)
        {
        }

        #endregion // Constructors

        #region Base Overrides

        /// <summary>
        /// Assumes DataProvider is an XmlaDataProvider; the cast throws otherwise. The command
        /// comes from the container registered by XmlaOracleConnection.
        /// </summary>
        protected override XmlaCommand GetXmlaCommand()
        {
            return OlapContainer<XmlaOracleCommand>.Instance.Resolve(((XmlaDataProvider)this.DataProvider).Connection);
        }

        /// <summary>
        /// Replaces the base handling. The measure group is always forced to all groups, whatever
        /// the loaded groups are.
        /// </summary>
        protected override void OnMeasureGroupsLoaded(AsyncCompletedEventArgs e)
        {
            // measure group should be set in order to use queries that return metadata
            // for Oracle it is not possible to choose a specific measure group so it is set to MeasureGroup.AllMeasureGroup
            this.MeasureGroup = Data.Base.MeasureGroup.AllMeasureGroup;
        } // OnMeasureGroupsLoaded

        #endregion // Base Overrides
    }
}
