using System;
using System.Collections.Generic;
using System.Collections;

namespace Synetors.Olap
{
	/// <summary>
	/// Top count aggregator.
	/// </summary>
	/// <typeparam name="T">Type of values.</typeparam>
	public class TopCountAggregator<T> : IAggregator<T, TopCountCache<T>>
	{
		#region IAggregator<T> Members

		/// <summary>
		/// Identity
		/// </summary>
		public string Identity { get; set; }

		
        /// <summary>
		/// Re-evaluates aggregation result on given collection.
		/// </summary>
		/// <param name="oldResult">Old result to extend</param>
		/// <param name="aggregateable">Data to evaluate.</param>
		/// <param name="items">Datasource</param>
        public IAggregationResult<T, TopCountCache<T>> Evaluate(IAggregationResult<T, TopCountCache<T>> oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items)
		{
            TopCountResult<T> topCountResult = new TopCountResult<T>();

            T value;

            foreach (object item in items)
			{
                // A null value cast to a non-nullable T throws; for reference types nulls are
                // passed into the cache.
                value = (T)aggregateable.GetValue(item);
                topCountResult.Cache.AddCount(value);
			}

            // oldResult is ignored; the result is always rebuilt from all items.
            return topCountResult;
		}

		/// <summary>
		/// Re-evaluates aggregation result on given collection.
		/// </summary>
		/// <param name="oldResult">Old result to extend</param>
		/// <param name="aggregateable">Data to evaluate.</param>
		/// <param name="items">Datasource</param>
        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
        {
            // A result of a different type becomes null, which is harmless since oldResult is not
            // used.
            return this.Evaluate(oldResult as TopCountResult<T>, aggregateable, items);
        }

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the extended result (oldResult)</returns>
        public IAggregationResult<T, TopCountCache<T>> Evaluate(IAggregationResult<T, TopCountCache<T>> oldResult, T value)
        {
            // Incremental evaluation is not supported; only whole-collection evaluation works.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the extended result (oldResult)</returns>
        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            throw new NotSupportedException();
        }

        #endregion
	}

	/// <summary>
	/// Top count of string.
	/// </summary>
	public class TopCountOfStringAggregator : TopCountAggregator<string>
	{
	}
}
