using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int32 min aggregator.
    /// </summary>
	public class NullableInt32MinAggregator : Aggregator<Int32?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int32?, Int32?> Evaluate(IAggregationResult<Int32?, Int32?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Null unless a non-null value exists among the items.
            Int32? min = null;
            Int32 minValue = Int32.MaxValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Int32 only.
                Int32? value = (Int32?)aggregateable.GetValue(item);

                // Only non-null values take part in the minimum.
                if (value != null)
                {
					minValue = Math.Min(minValue, value.Value);
                    hasItem = true;
                }
            }

            // Separates "no values" from a genuine Int32.MaxValue.
            if (hasItem)
                min = minValue;

            // oldResult is unused.
            return new SingleResult<Int32?>(min);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int32?, Int32?> Evaluate(IAggregationResult<Int32?, Int32?> oldResult, Int32? value)
        {
            if (oldResult == null)
                return new SingleResult<Int32?>(value);

            // A null value leaves the running minimum unchanged; a null minimum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value < oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
