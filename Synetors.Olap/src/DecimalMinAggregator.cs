using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents decimal min aggregator.
    /// </summary>
	public class DecimalMinAggregator : Aggregator<Decimal>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Decimal, Decimal> Evaluate(IAggregationResult<Decimal, Decimal> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // An empty input returns Decimal.MaxValue.
            Decimal min = Decimal.MaxValue;

            foreach (object item in items)
            {
                // Requires a boxed Decimal. Null or another type throws.
                Decimal value = (Decimal)aggregateable.GetValue(item);
				min = Math.Min(min, value);
            }

            // Recomputed from the items alone.
            return new SingleResult<Decimal>(min);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Decimal, Decimal> Evaluate(IAggregationResult<Decimal, Decimal> oldResult, 
            Decimal value)
        {
            // The first value seeds the running minimum.
            if (oldResult == null)
                return new SingleResult<Decimal>(value);

            // Writes the smaller value back into the same result object.
            oldResult.Value = Math.Min(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
