using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents decimal max aggregator.
    /// </summary>
	public class NullableDecimalMaxAggregator : Aggregator<Decimal?>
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
            // Null unless at least one non-null decimal appears.
            Decimal? max = null;
            Decimal maxValue = Decimal.MinValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Decimal. Other boxed types throw.
                Decimal? value = (Decimal?)aggregateable.GetValue(item);

                // Nulls are ignored. Example: 1.5, null, 2.25 gives 2.25.
                if (value != null)
                {
					maxValue = Math.Max(maxValue, value.Value);
                    hasItem = true;
                }
            }

            // An all-null or empty input reports null, not Decimal.MinValue.
            if (hasItem)
                max = maxValue;

            // oldResult is not used by this overload.
            return new SingleResult<Decimal?>(max);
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

            // A null value leaves the running maximum unchanged; a null maximum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value > oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
