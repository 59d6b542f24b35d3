using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int16 max aggregator.
    /// </summary>
	public class NullableInt16MaxAggregator : Aggregator<Int16?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int16?, Int16?> Evaluate(IAggregationResult<Int16?, Int16?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Stays null unless at least one non-null value is found, so an all-null or empty
            // input gives a null maximum instead of Int16.MinValue.
            Int16? max = null;
            // Working accumulator. It is copied into max only when hasItem is set.
            Int16 maxValue = Int16.MinValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // GetValue may return null or a boxed Int16. Other boxed types throw at this cast.
                Int16? value = (Int16?)aggregateable.GetValue(item);

                // Null values are skipped. Example: null, 5, null, 2 gives 5.
                if (value != null)
                {
					maxValue = Math.Max(maxValue, value.Value);
                    hasItem = true;
                }
            }

            // Distinguishes "no data" from a real Int16.MinValue value.
            if (hasItem)
                max = maxValue;

            // Only this overload is defined here. oldResult is not read.
            return new SingleResult<Int16?>(max);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int16?, Int16?> Evaluate(IAggregationResult<Int16?, Int16?> oldResult, Int16? value)
        {
            if (oldResult == null)
                return new SingleResult<Int16?>(value);

            // A null value leaves the running maximum unchanged; a null maximum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value > oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
