using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents decimal max aggregator.
    /// </summary>
	public class DecimalMaxAggregator : Aggregator<Decimal>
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
            // With no items the result is Decimal.MinValue, the most negative decimal.
            Decimal max = Decimal.MinValue;

            foreach (object item in items)
            {
                // GetValue must return a boxed Decimal. Double or integer values throw when
                // unboxed.
                Decimal value = (Decimal)aggregateable.GetValue(item);
				max = Math.Max(max, value);
            }

            // Recomputed over the items alone. oldResult is ignored.
            return new SingleResult<Decimal>(max);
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
            // A missing old result is replaced by a new one holding just this value.
            if (oldResult == null)
                return new SingleResult<Decimal>(value);
            
            // Writes the larger of the stored and incoming values back into the same result
            // object.
            oldResult.Value = Math.Max(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
