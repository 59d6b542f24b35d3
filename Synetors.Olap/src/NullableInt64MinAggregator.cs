using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int64 min aggregator.
    /// </summary>
	public class NullableInt64MinAggregator : Aggregator<Int64?>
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
            // Null unless some non-null value is present.
            Int64? min = null;
            Int64 minValue = Int64.MaxValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Int64.
                Int64? value = (Int64?)aggregateable.GetValue(item);

                // Nulls are skipped.
                if (value != null)
                {
					minValue = Math.Min(minValue, value.Value);
                    hasItem = true;
                }
            }

            // An all-null or empty input stays null instead of Int64.MaxValue.
            if (hasItem)
                min = minValue;

            // oldResult is not read.
            return new SingleResult<Int64?>(min);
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

            // A null value leaves the running minimum unchanged; a null minimum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value < oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
