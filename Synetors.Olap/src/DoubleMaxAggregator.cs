using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents double max aggregator.
    /// </summary>
	public class DoubleMaxAggregator : Aggregator<Double>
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
            // Double.MinValue is the most negative finite double, not negative infinity. An empty
            // input returns that finite number.
            Double max = Double.MinValue;

            foreach (object item in items)
            {
                // GetValue must return a boxed Double. Boxed Single or integer values throw when
                // unboxed.
                Double value = (Double)aggregateable.GetValue(item);
				// Math.Max returns NaN if either argument is NaN, so one NaN item makes the whole
				// result NaN.
				max = Math.Max(max, value);
            }

            // Always a fresh result, independent of oldResult.
            return new SingleResult<Double>(max);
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
            // The first value starts the running maximum as is, including NaN or infinities.
            if (oldResult == null)
                return new SingleResult<Double>(value);
            
            // Updates in place. A NaN value, or a NaN already stored, makes the stored result NaN.
            oldResult.Value = Math.Max(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
