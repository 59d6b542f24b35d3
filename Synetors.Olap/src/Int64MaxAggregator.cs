using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int64 max aggregator.
    /// </summary>
	public class Int64MaxAggregator : Aggregator<Int64>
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
            // With no items the result is Int64.MinValue. Callers cannot tell this apart from a
            // real minimum value.
            Int64 max = Int64.MinValue;

            foreach (object item in items)
            {
                // Requires a boxed Int64 from GetValue. Null or another boxed type throws.
                Int64 value = (Int64)aggregateable.GetValue(item);
				max = Math.Max(max, value);
            }

            // Built only from the current items. oldResult is not merged in.
            return new SingleResult<Int64>(max);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int64, Int64> Evaluate(IAggregationResult<Int64, Int64> oldResult, Int64 value)
        {
            // Seeds the running maximum with the first value.
            if (oldResult == null)
                return new SingleResult<Int64>(value);
            
            // Changes oldResult in place, so the returned object is the one passed in.
            oldResult.Value = Math.Max(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
