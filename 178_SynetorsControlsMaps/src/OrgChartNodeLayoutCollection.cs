/*
 * Holds node layouts and passes the owning chart to each of them. Every collection change
 * reinitializes the chart when one is set. FromKey and FromTargetTypeName scan only the direct
 * items in order, return the first match, and return null when nothing matches.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
namespace Synetors.Controls.Maps
{
    public class OrgChartNodeLayoutCollection : ObservableCollection<OrgChartNodeLayout>
    {
        #region Private Variables

        private XamOrgChart _orgChart;

        #endregion // Private Variables

        #region Constructors

		public OrgChartNodeLayoutCollection()
		{
		}

        #endregion // Constructors

		#region Properties

		#region Internal Properties
		
		#region OrgChart
        /// <summary>
        /// Assigning the chart also assigns it to every layout currently in the collection, and
        /// each layout passes it on to its own children.
        /// </summary>
        internal XamOrgChart OrgChart
		{
			get
			{
				return _orgChart;
			}
			set
			{
				_orgChart = value;
                foreach ( var node in this )
				{
                    node.OrgChart = _orgChart;
				}
			}
		}
		
		#endregion // OrgChart
		#endregion // Internal Properties
		
		#endregion // Properties

        #region Methods

        #region Internal Methods

        #region OnCollectionChanged

        /// <summary>
        /// The base call raises CollectionChanged first. Then any add, remove, move, replace or
        /// reset reinitializes the chart when one is set.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);

            // Default Collection Behaviour
            if ( OrgChart != null )
                OrgChart.InitOrgChart();
        }

        #endregion // OnCollectionChanged

        #region FromKey
        /// <summary>
        /// Uses string equality, so a null key returns the first layout whose Key is null. Nested
        /// layouts are not searched.
        /// </summary>
        internal OrgChartNodeLayout FromKey(string key)
        {
            // Look for Key in the collection
            foreach (OrgChartNodeLayout layout in this)
            {
                if (layout.Key == key)
                    return layout;
            }
            return null;
        }
        #endregion // FromKey

        #region FromTargetType
        /// <summary>
        /// Same first-match scan over direct items, comparing TargetTypeName.
        /// </summary>
        internal OrgChartNodeLayout FromTargetTypeName(string targetTypeName)
        {
            // Look for TargetTypeName in the collection
            foreach (OrgChartNodeLayout layout in this)
            {
                if (layout.TargetTypeName == targetTypeName)
                    return layout;
            }
            return null;
        }
        #endregion // FromTargetType

        #endregion // Internal Methods

        #endregion // Methods
    }
}
