using System.Collections.Generic;

namespace Synetors.Olap
{
	/// <summary>
	/// Class which represents empty aggregator.
	/// </summary>
	public class EmptyAggregator : IAggregator
	{
        /// <summary>
        /// One shared result instance is enough because it has no state. Every Value and Cache read
        /// returns null.
        /// </summary>
        private static EmptyAggregationResult _emptyResult = new EmptyAggregationResult();

        #region IAggregator Members

        public string Identity { get; set; }

        #region Evaluate

        /// <summary>
        /// Evaluates an empty aggregation result with the specified value and the <see cref="AggregationResult"/> is an instance of the class<see cref="EmptyAggregationResult"/>.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items which to aggregate.</param>
        /// <returns>Returns an intance of <see cref="EmptyAggregationResult"/>.</returns>
		public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items)
		{
            // The old result, the aggregateable and the items are all ignored, so an empty
            // aggregation never enumerates its input.
            return _emptyResult;
		}

        /// <summary>
        /// Evaluates an empty aggregation result with the specified value.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value.</param>
        /// <returns>Returns an intance of <see cref="EmptyAggregationResult"/></returns>
		public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
		{
			// The incoming value is ignored. Repeated accumulation keeps returning the same shared
			// empty result.
			return _emptyResult;
		}

		#endregion // Evaluate

        #endregion
    }

    /// <summary>
    /// Represents an aggregation result with no cache.
    /// </summary>
    public class EmptyAggregationResult : IAggregationResult
    {
        #region IAggregationResult Members

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public object Value
        {
            get
            {
                // An empty result always reports null, which callers see as the absence of an
                // aggregated value.
                return null;
            }
        }

        /// <summary>
        /// Gets the cache.
        /// </summary>
        /// <value>The cache.</value>
        public object Cache
        {
            get
            {
                // There is no cache to carry forward, so incremental evaluation restarts from
                // nothing.
                return null;
            }
        }

        #endregion
    }
}
