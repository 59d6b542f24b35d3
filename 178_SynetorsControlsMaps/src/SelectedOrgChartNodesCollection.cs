namespace Synetors.Controls.Maps
{
    using Synetors.Controls;

    /// <summary>
    /// A collection representing the selected nodes within the XamOrgChart.
    /// </summary>
    public class SelectedOrgChartNodesCollection : SelectedCollectionBase<OrgChartNode>
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="orgChart">The XamOrgChart this collection belong to.</param>
        public SelectedOrgChartNodesCollection(XamOrgChart orgChart)
        {
            // A null chart is accepted and makes the collection work without notification.
            this.OrgChart = orgChart;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Returns the XamOrgChart this selected items collection belongs to.
        /// </summary>
        public XamOrgChart OrgChart
        {
            get;
            protected internal set;
        }

        #endregion Properties

        #region Override Methods

        /// <summary>
        /// Returns a new instance of a Selected Nodes collection.
        /// </summary>
        protected override SelectedCollectionBase<OrgChartNode> CreateNewInstance()
        {
            // The copy is bound to the same chart, so it keeps reporting additions and selection
            // changes like the original.
            return new SelectedOrgChartNodesCollection(this.OrgChart);
        }

        /// <summary>
        /// see SelectedItemsCollectionBase AddItem Summary
        /// </summary>
        /// <param name="index">see SelectedItemsCollectionBase AddItem Summary</param>
        /// <param name="item">see SelectedItemsCollectionBase AddItem Summary</param>
        protected override void AddItem(int index, OrgChartNode item)
        {
            // With a chart, the node goes through the normal add path; without one, it is added
            // silently and no notification is raised.
            if (this.OrgChart != null)
            {
                base.AddItem(index, item);
            }
            else
            {
                base.AddItemSilently(index, item);
            }
        }

        /// <summary>
        /// Called when our selection collection has changed.
        /// </summary>
        /// <param name="oldCollection">The old collection.</param>
        /// <param name="newCollection">the new collection.</param>
        protected override void OnSelectionChanged(
            SelectedCollectionBase<OrgChartNode> oldCollection,
            SelectedCollectionBase<OrgChartNode> newCollection)
        {
            // A collection without a chart has no one to notify, so selection changes are dropped.
            if (this.OrgChart != null)
            {
                // Both casts assume the base class passes instances created by CreateNewInstance,
                // so old and new are always this type; any other SelectedCollectionBase subclass
                // would throw InvalidCastException here.
                this.OrgChart.OnSelectedNodesCollectionChanged(
                    (SelectedOrgChartNodesCollection)oldCollection,
                    (SelectedOrgChartNodesCollection)newCollection);
            }
        }
        #endregion Override Methods

    }
}
