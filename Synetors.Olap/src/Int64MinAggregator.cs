using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int64 min aggregator.
    /// </summary>
	public class Int64MinAggregator : Aggregator<Int64>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int64, Int64> Evaluate(IAggregationResult<Int64, Int64> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
			// Int64.MaxValue is returned unchanged when items is empty.
			Int64 min = Int64.MaxValue;

			foreach (object item in items)
			{
                // Requires a boxed Int64. Null or another type throws.
                Int64 value = (Int64)aggregateable.GetValue(item);
				min = Math.Min(min, value);
			}

            // oldResult is ignored. The result is recomputed.
            return new SingleResult<Int64>(min);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int64, Int64> Evaluate(IAggregationResult<Int64, Int64> oldResult, Int64 value)
        {
            // The first value becomes the running minimum.
            if (oldResult == null)
                return new SingleResult<Int64>(value);

            // Mutates oldResult in place.
            oldResult.Value = Math.Min(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
