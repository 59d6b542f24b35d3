using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int16 max aggregator.
    /// </summary>
	public class Int16MaxAggregator : Aggregator<Int16>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int16, Int16> Evaluate(IAggregationResult<Int16, Int16> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Starting at Int16.MinValue means any real value replaces it. With no items, the
            // result is Int16.MinValue itself and not an empty result.
            Int16 max = Int16.MinValue;

            foreach (object item in items)
            {
                // The unboxing cast requires GetValue to return a boxed Int16. A null or a boxed
                // value of another numeric type throws at this cast.
                Int16 value = (Int16)aggregateable.GetValue(item);
				max = Math.Max(max, value);
            }

            // The old result is not consulted. This overload always recomputes the maximum from
            // the full item set.
            return new SingleResult<Int16>(max);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int16, Int16> Evaluate(IAggregationResult<Int16, Int16> oldResult, Int16 value)
        {
            // The first accumulated value becomes the result as is, with no comparison against
            // MinValue.
            if (oldResult == null)
                return new SingleResult<Int16>(value);
            
            // Mutates the passed result in place and returns the same instance, so the caller's
            // reference stays current.
            oldResult.Value = Math.Max(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
