using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents decimal min aggregator.
    /// </summary>
	public class NullableDecimalMinAggregator : Aggregator<Decimal?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Decimal?, Decimal?> Evaluate(IAggregationResult<Decimal?, Decimal?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Null unless a non-null decimal appears.
            Decimal? min = null;
            Decimal minValue = Decimal.MaxValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Decimal.
                Decimal? value = (Decimal?)aggregateable.GetValue(item);

                // Nulls are skipped. Example: 3.0, null, 1.2 gives 1.2.
                if (value != null)
                {
					minValue = Math.Min(minValue, value.Value);
                    hasItem = true;
                }
            }

            // An all-null input reports null, not Decimal.MaxValue.
            if (hasItem)
                min = minValue;

            // oldResult is unused.
            return new SingleResult<Decimal?>(min);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Decimal?, Decimal?> Evaluate(IAggregationResult<Decimal?, Decimal?> oldResult, Decimal? value)
        {
            if (oldResult == null)
                return new SingleResult<Decimal?>(value);

            // A null value leaves the running minimum unchanged; a null minimum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value < oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
