namespace Synetors.Olap
{
	/// <summary>
	/// An aggregatable which does nothing and returns no values.
	/// </summary>
	public class EmptyAggregateable : IAggregateable
	{
		/// <summary>
		/// Pairs the empty aggregateable with an empty aggregator, so aggregating through it always
		/// yields the shared empty result.
		/// </summary>
		public EmptyAggregateable()
		{
			this.Aggregator = new EmptyAggregator();
		}

		#region IAggregateable Members

		#region Aggregator

		/// <summary>
		/// Hidden from property browsers. It can still be set, which replaces the empty aggregator.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public IAggregator Aggregator { get; set; }

		#endregion Aggregator

		#region GetValue

        /// <summary>
        /// Returns null for every instance. Aggregators over non-nullable types throw when they
        /// unbox this, while nullable ones treat it as no value.
        /// </summary>
        public object GetValue(object instance)
        {
            return null;
        }

		#endregion GetValue

		#endregion // IAggregateable Members
	}
}
