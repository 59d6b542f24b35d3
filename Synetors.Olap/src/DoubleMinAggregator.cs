using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents double min aggregator.
    /// </summary>
	public class DoubleMinAggregator : Aggregator<Double>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Double, Double> Evaluate(IAggregationResult<Double, Double> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
			// Double.MaxValue is the largest finite double, not positive infinity. It is returned
			// for an empty input.
			Double min = Double.MaxValue;

			foreach (object item in items)
			{
                // Requires a boxed Double. Null or another type throws.
                Double value = (Double)aggregateable.GetValue(item);
				// Math.Min propagates NaN, so one NaN item makes the result NaN.
				min = Math.Min(min, value);
			}

            // A fresh result built from the items.
            return new SingleResult<Double>(min);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Double, Double> Evaluate(IAggregationResult<Double, Double> oldResult, 
            Double value)
        {
            // The first value starts the running minimum, NaN included.
            if (oldResult == null)
                return new SingleResult<Double>(value);
            
            // Updated in place. A NaN on either side makes the stored result NaN.
            oldResult.Value = Math.Min(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
