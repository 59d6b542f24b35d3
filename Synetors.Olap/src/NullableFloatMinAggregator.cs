/*
 * Computes the minimum of nullable float values read from each item through the aggregateable,
 * skipping nulls; the result is null when no item supplies a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents float min aggregator.
    /// </summary>
	public class NullableFloatMinAggregator : Aggregator<Single?>
	{
        #region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        public override IAggregationResult<Single?, Single?> Evaluate(IAggregationResult<Single?, Single?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
        {
            Single? min = null;
            // Seeded with Single.MaxValue so non-null values replace it through Math.Min; for
            // values null, 3.5, 2 the result is 2.
            Single minValue = Single.MaxValue;
            // Records whether any non-null value was seen, so an empty or all-null sequence yields
            // null rather than Single.MaxValue.
            bool hasItem = false;

            foreach (object item in items)
            {
                // A null from GetValue becomes a null Single?; a boxed value of any other type
                // makes this unboxing throw InvalidCastException.
                Single? value = (Single?)aggregateable.GetValue(item);

                if (value != null)
                {
					minValue = Math.Min(minValue, value.Value);
                    hasItem = true;
                }
            }

            if (hasItem)
                min = minValue;

            return new SingleResult<Single?>(min);
        }

        #endregion // Evaluate
	}
}
