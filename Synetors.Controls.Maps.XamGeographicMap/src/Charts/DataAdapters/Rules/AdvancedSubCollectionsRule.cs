namespace Synetors.Controls.Charts.DataAdapters.Rules
{
   using Synetors;
   using System.Runtime.CompilerServices;
   using Synetors.Controls.Charts;
   using Synetors.Controls.Maps;

    /// <summary>
    /// Analyzes data made of nested collections and runs the rules again on each sub-collection.
    /// </summary>
    [DontHide]
	[DontObfuscate]
    public class AdvancedSubCollectionsRule : IDataSeriesAdapterRule
    {
        #region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedSubCollectionsRule"/> class.
		/// </summary>
        public AdvancedSubCollectionsRule()
        {
            this.Priority = 0;
            this.CollectionTransformationThreshold = 50;
        }
		#endregion

		#region Public Properties
		/// <summary>
        /// Gets or sets the <see cref="Priority"/> of the rule with regards to other rules in the <see cref="DataSeriesAdapter.Rules"/> collection.
        /// </summary>
		public int Priority { get; set; }
        /// <summary>
        /// Gets or sets the largest number of items a source may have for its sub-collections to be analyzed.
        /// </summary>
        public int CollectionTransformationThreshold { get; set; }
		#endregion

		#region Public Methods
		#region IDataSeriesAdapterRule Members

        /// <summary>
        /// Performs the series recommendation operation on a the context of data beign analyzed.
        /// </summary>
		/// <param name="context">Series adapter context for the anlysis.</param>        
		public void Evaluate( DataSeriesAdapterRunContext context )
        {
            var source = context.GetCurrentDataSource();
            if( source == null ) { return; }
            // Sources with more items than the threshold, or with no items, are left to the other
            // rules.
            if (source.ActualCount == 0 || source.ActualCount > this.CollectionTransformationThreshold)
            {
                return;
            }

            var item = source.GetItemAtIndex(0);
            // Only the first item decides whether the source is nested. After that, items that are
            // not collections are skipped rather than stopping the loop.
            if (context.Analyzer.IsCollection(item)) {
                for (int x = 0; x < source.ActualCount; x++)
	            {
		            var o = source.GetItemAtIndex(x);
                    if (context.Analyzer.IsCollection(o))
                    {
                        // "[x]" names the item by its index in this source, so series found inside
                        // it can be bound back to it.
                        context.RecurseRules(o, "[" + x + "]", false);
                    }
	            }   
            }
        }

		// The series come from the rules run on each sub-collection, which give their own labels.
		public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context) { return null; }
		public string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context) { return null; }
		public string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context) { return null; }
		#endregion
		#endregion
    }
}
