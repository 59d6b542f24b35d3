using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int32 min aggregator.
    /// </summary>
	public class Int32MinAggregator : Aggregator<Int32>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int32, Int32> Evaluate(IAggregationResult<Int32, Int32> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
			// An empty input returns Int32.MaxValue. Example: 8, 2, 5 gives 2.
			Int32 min = Int32.MaxValue;

			foreach (object item in items)
			{
                // Requires a boxed Int32. Null throws.
                Int32 value = (Int32)aggregateable.GetValue(item);
				min = Math.Min(min, value);
			}

            // Built from the items only.
            return new SingleResult<Int32>(min);
		}

        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int32, Int32> Evaluate(IAggregationResult<Int32, Int32> oldResult, Int32 value)
        {
            // The first value seeds the running minimum.
            if (oldResult == null)
                return new SingleResult<Int32>(value);

            // Writes back into the existing result object.
            oldResult.Value = Math.Min(oldResult.Value, value);

            return oldResult;
        }

		#endregion // Evaluate
	}
}
