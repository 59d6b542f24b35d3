using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int16 min aggregator.
    /// </summary>
	public class Int16MinAggregator : Aggregator<Int16>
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
			// Starting at Int16.MaxValue means any real value replaces it. An empty input returns
			// Int16.MaxValue.
			Int16 min = Int16.MaxValue;

			foreach (object item in items)
			{
                // Requires a boxed Int16. Null or another boxed type throws.
                Int16 value = (Int16)aggregateable.GetValue(item);
				min = Math.Min(min, value);
			}

            // Recomputed from the items. oldResult is ignored.
            return new SingleResult<Int16>(min);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int16, Int16> Evaluate(IAggregationResult<Int16, Int16> oldResult, Int16 value)
        {
            // The first value becomes the running minimum as is.
            if (oldResult == null)
                return new SingleResult<Int16>(value);

            // Updated in place. The same result instance is returned.
            oldResult.Value = Math.Min(oldResult.Value, value);

			return oldResult;
        }

		#endregion // Evaluate
	}
}
