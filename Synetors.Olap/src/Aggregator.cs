using System.Collections.Generic;
using System.Collections;

namespace Synetors.Olap
{
	/// <summary>
	/// Base class for aggregators.
	/// </summary>
	public abstract class Aggregator<T> : IAggregator<T>
	{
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
        public abstract IAggregationResult<T, T> Evaluate(IAggregationResult<T, T> oldResult, IAggregateable aggregateable, IEnumerable items);

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the result extended with specified value.</returns>
        public abstract IAggregationResult<T, T> Evaluate(IAggregationResult<T, T> oldResult, T value);

		/// <summary>
		/// Re-evaluates aggregation result on given collection.
		/// </summary>
		/// <param name="oldResult">Old result to extend</param>
		/// <param name="aggregateable">Data to evaluate.</param>
		/// <param name="items">Datasource</param>
        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
		{
			// A result of a different type becomes null through the as-cast and the derived
			// Evaluate starts fresh.
			return this.Evaluate(oldResult as IAggregationResult<T,T>, aggregateable, items);
		}

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the result extended with specified value.</returns>
        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
			// The value is hard-cast to T, so a mismatched type throws InvalidCastException.
			return this.Evaluate(oldResult as IAggregationResult<T,T>, (T)value);
        }
	}

    /// <summary>
    /// Сlass implements aggregator returning count of input argument items.
    /// </summary>
    public class CountAggregator : Aggregator<long>
    {
        /// <summary>
        /// Re-evaluates aggregation result on given collection.
        /// </summary>
        /// <param name="oldResult">Old result to extend</param>
        /// <param name="aggregateable">Data to evaluate.</param>
        /// <param name="items">Datasource</param>
        /// <returns>Returns aggregation result with extended Value.</returns>
        public override IAggregationResult<long, long> Evaluate(IAggregationResult<long, long> oldResult, IAggregateable aggregateable, IEnumerable items)
        {
            // Items are counted including null values, and aggregateable and oldResult are not
            // used.
            long count = 0;

            foreach (var item in items)
            {
                count++;
            }

            // Always a new result; prior counts are not carried over.
            return new SingleResult<long>(count);
        }


        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns aggregation result with extended Value.</returns>
        public override IAggregationResult<long, long> Evaluate(IAggregationResult<long, long> oldResult, long value)
        {
            if (oldResult == null)
            {
                // The value itself is ignored; each call counts one more item.
                return new SingleResult<long>(1);
            }

            // Mutates and returns the same result object.
            oldResult.Value++;

            return oldResult;
        }
    }
}
