using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


namespace Synetors.Olap
{
    /// <summary>
    /// Represents Int16 min aggregator.
    /// </summary>
	public class NullableInt16MinAggregator : Aggregator<Int16?>
	{
		#region Evaluate

        /// <summary>
        /// Evaluates
        /// </summary>
        /// <param name="oldResult">The old aggregation result.</param>
        /// <param name="aggregateable">The aggregateable.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
		public override IAggregationResult<Int16?, Int16?> Evaluate(IAggregationResult<Int16?, Int16?> oldResult, 
            IAggregateable aggregateable, IEnumerable items)
		{
            // Stays null unless a non-null value is seen, so empty or all-null input yields null.
            Int16? min = null;
            Int16 minValue = Int16.MaxValue;
            bool hasItem = false;

            foreach (object item in items)
            {
                // Accepts null or a boxed Int16 only.
                Int16? value = (Int16?)aggregateable.GetValue(item);

                // Nulls are skipped. Example: null, 4, -3 gives -3.
                if (value != null)
                {
					minValue = Math.Min(minValue, value.Value);
                    hasItem = true;
                }
            }

            // Keeps an all-null input from reporting Int16.MaxValue.
            if (hasItem)
                min = minValue;

            // oldResult is not consulted.
            return new SingleResult<Int16?>(min);
		}


        /// <summary>
        /// Evaluates.
        /// </summary>
        /// <param name="oldResult">The old result.</param>
        /// <param name="value">The value which to accumulate.</param>
        /// <returns>The aggregation result.</returns>
        public override IAggregationResult<Int16?, Int16?> Evaluate(IAggregationResult<Int16?, Int16?> oldResult, Int16? value)
        {
            if (oldResult == null)
                return new SingleResult<Int16?>(value);

            // A null value leaves the running minimum unchanged; a null minimum takes the first value.
            if (value != null && (oldResult.Value == null || value.Value < oldResult.Value.Value))
                oldResult.Value = value;

            return oldResult;
        }

		#endregion // Evaluate
	}
}
