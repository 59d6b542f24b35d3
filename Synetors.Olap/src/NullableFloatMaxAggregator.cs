using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents float max aggregator.
    /// </summary>
	public class NullableFloatMaxAggregator : Aggregator<Single?>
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
            // Null unless a non-null float is present.
            Single? max = null;
            Single maxValue = Single.MinValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Single. A boxed Double throws.
                Single? value = (Single?)aggregateable.GetValue(item);

                // Null entries are skipped. A NaN entry turns the maximum into NaN.
                if (value != null)
                {
					maxValue = Math.Max(maxValue, value.Value);
                    hasItem = true;
                }
            }

            // Only set when something contributed, so an empty input stays null.
            if (hasItem)
                max = maxValue;

            // oldResult is not read.
            return new SingleResult<Single?>(max);
        }


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Single?, Single?> Evaluate(IAggregationResult<Single?, Single?> oldResult, Single? value)
        {
            if (oldResult == null)
                return new SingleResult<Single?>(value);

            // A null value leaves the running maximum unchanged; a null maximum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value > oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

        #endregion // Evaluate
	}
}
