using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int32 max aggregator.
    /// </summary>
	public class Int32MaxAggregator : Aggregator<Int32>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int32, Int32> Evaluate(IAggregationResult<Int32, Int32> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
			// With no items the result is Int32.MinValue. Example: items 3, 9, 4 give 9.
			Int32 max = Int32.MinValue;

            foreach (object item in items)
            {
                // GetValue must return a boxed Int32. A boxed Int16 or Int64 throws
                // InvalidCastException when unboxed here.
                Int32 value = (Int32)aggregateable.GetValue(item);
				max = Math.Max(max, value);
            }

            // Recomputes from all items and ignores oldResult.
            return new SingleResult<Int32>(max);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int32, Int32> Evaluate(IAggregationResult<Int32, Int32> oldResult, Int32 value)
        {
            // A null old result means nothing has been accumulated yet, so the value alone is the
            // maximum.
            if (oldResult == null)
                return new SingleResult<Int32>(value);

            // Updates the existing result object in place instead of allocating a new one.
            oldResult.Value = Math.Max(oldResult.Value, value);

            return oldResult;
        }
		#endregion // Evaluate
	}
}
