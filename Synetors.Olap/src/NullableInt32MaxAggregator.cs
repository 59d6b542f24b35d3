using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int32 max aggregator.
    /// </summary>
	public class NullableInt32MaxAggregator : Aggregator<Int32?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int32?, Int32?> Evaluate(IAggregationResult<Int32?, Int32?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Null unless some non-null value was seen. Empty or all-null input yields a null
            // maximum.
            Int32? max = null;
            Int32 maxValue = Int32.MinValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Int32 only.
                Int32? value = (Int32?)aggregateable.GetValue(item);

                // Nulls do not take part. Example: 7, null, -1 gives 7.
                if (value != null)
                {
					maxValue = Math.Max(maxValue, value.Value);
                    hasItem = true;
                }
            }

            // Without this flag, an input of only nulls would report Int32.MinValue.
            if (hasItem)
                max = maxValue;

            // Computed from the items alone. oldResult is unused.
            return new SingleResult<Int32?>(max);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int32?, Int32?> Evaluate(IAggregationResult<Int32?, Int32?> oldResult, Int32? value)
        {
            if (oldResult == null)
                return new SingleResult<Int32?>(value);

            // A null value leaves the running maximum unchanged; a null maximum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value > oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
