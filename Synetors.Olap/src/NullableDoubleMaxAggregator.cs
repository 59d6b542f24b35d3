using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents double max aggregator.
    /// </summary>
	public class NullableDoubleMaxAggregator : Aggregator<Double?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Double?, Double?> Evaluate(IAggregationResult<Double?, Double?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Null unless at least one non-null double is found.
            Double? max = null;
            Double maxValue = Double.MinValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Double only.
                Double? value = (Double?)aggregateable.GetValue(item);

                // Skipped nulls do not affect the result. A NaN value does, because Math.Max
                // propagates NaN.
                if (value != null)
                {
					maxValue = Math.Max(maxValue, value.Value);
                    hasItem = true;
                }
            }

            // Separates "no values" from a genuine maximum equal to Double.MinValue.
            if (hasItem)
                max = maxValue;

            // Built from the items only. oldResult is ignored.
            return new SingleResult<Double?>(max);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Double?, Double?> Evaluate(IAggregationResult<Double?, Double?> oldResult, Double? value)
        {
            if (oldResult == null)
                return new SingleResult<Double?>(value);

            // A null value leaves the running maximum unchanged; a null maximum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value > oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
