using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int64 max aggregator.
    /// </summary>
	public class NullableInt64MaxAggregator : Aggregator<Int64?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int64?, Int64?> Evaluate(IAggregationResult<Int64?, Int64?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Null result unless a non-null value exists among the items.
            Int64? max = null;
            Int64 maxValue = Int64.MinValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Int64. Any other boxed type throws.
                Int64? value = (Int64?)aggregateable.GetValue(item);

                // Only non-null values are compared and counted as present.
                if (value != null)
                {
					maxValue = Math.Max(maxValue, value.Value);
                    hasItem = true;
                }
            }

            // Keeps an all-null input reporting null instead of Int64.MinValue.
            if (hasItem)
                max = maxValue;

            // oldResult is not consulted.
            return new SingleResult<Int64?>(max);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int64?, Int64?> Evaluate(IAggregationResult<Int64?, Int64?> oldResult, Int64? value)
        {
            if (oldResult == null)
                return new SingleResult<Int64?>(value);

            // A null value leaves the running maximum unchanged; a null maximum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value > oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
