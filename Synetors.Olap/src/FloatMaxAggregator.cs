using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents float max aggregator.
    /// </summary>
	public class FloatMaxAggregator : Aggregator<Single>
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
            // Single.MinValue is the most negative finite float. It is returned unchanged when
            // items is empty.
            Single max = Single.MinValue;

            foreach (object item in items)
            {
                // GetValue must return a boxed Single. A boxed Double throws when unboxed, even
                // though its value would fit.
                Single value = (Single)aggregateable.GetValue(item);
                // Math.Max propagates NaN, so a single NaN item yields NaN.
                max = Math.Max(max, value);
            }

            // A fresh result built from the items only.
            return new SingleResult<Single>(max);
        }

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Single, Single> Evaluate(IAggregationResult<Single, Single> oldResult, Single value)
        {
            // The first value becomes the running maximum directly.
            if (oldResult == null)
                return new SingleResult<Single>(value);

            // Mutated in place, and the same reference is returned.
            oldResult.Value = Math.Max(oldResult.Value, value);

            return oldResult;
        }

        #endregion // Evaluate
	}
}
