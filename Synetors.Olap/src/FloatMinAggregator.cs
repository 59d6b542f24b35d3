using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents float min aggregator.
    /// </summary>
	public class FloatMinAggregator : Aggregator<Single>
	{
        #region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        public override IAggregationResult<Single, Single> Evaluate(IAggregationResult<Single, Single> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
        {
            // Single.MaxValue, the largest finite float, is returned for an empty input.
            Single min = Single.MaxValue;

            foreach (object item in items)
            {
                // Requires a boxed Single. A boxed Double throws.
                Single value = (Single)aggregateable.GetValue(item);
                // A NaN item makes the minimum NaN.
                min = Math.Min(min, value);
            }

            // Built from the items only.
            return new SingleResult<Single>(min);
        }

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Single, Single> Evaluate(IAggregationResult<Single, Single> oldResult, Single value)
        {
            // The first value becomes the running minimum.
            if (oldResult == null)
                return new SingleResult<Single>(value);

            // Mutated in place, and the same reference is returned.
            oldResult.Value = Math.Min(oldResult.Value, value);

            return oldResult;
        }

        #endregion // Evaluate
	}
}
