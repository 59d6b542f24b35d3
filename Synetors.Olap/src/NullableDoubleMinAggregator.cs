using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents double min aggregator.
    /// </summary>
	public class NullableDoubleMinAggregator : Aggregator<Double?>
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
            // Null unless a non-null double is found.
            Double? min = null;
            Double minValue = Double.MaxValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Double only.
                Double? value = (Double?)aggregateable.GetValue(item);

                // Nulls are ignored. A NaN value still propagates through Math.Min.
                if (value != null)
                {
					minValue = Math.Min(minValue, value.Value);
                    hasItem = true;
                }
            }

            // Keeps no-data input reporting null instead of Double.MaxValue.
            if (hasItem)
                min = minValue;

            // oldResult is not consulted.
            return new SingleResult<Double?>(min);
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

            // A null value leaves the running minimum unchanged; a null minimum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value < oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
