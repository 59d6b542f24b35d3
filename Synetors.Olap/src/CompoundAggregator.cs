using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Synetors.Olap
{
	/// <summary>
	/// PercentOfTotalAggregator.
	/// </summary>
	public class PercentOfTotalAggregator : ICompoundAggregator
	{
		#region Parts

		private List<IAggregator> _parts = new List<IAggregator>();

		/// <summary>
		/// Computing parts.
		/// </summary>
		public List<IAggregator> Parts
		{
			get
			{
				return _parts;
			}
		}

		#endregion //Parts

		#region ICompoundAggregator Members
		
		/// <summary>
		/// Identity.
		/// </summary>
		public string Identity
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary> 
		/// Evaluates the result. 
		/// </summary> 
		public IAggregationResult Evaluate(IList<IAggregationResult> totalsCache, IList<IAggregationResult> cellsCache)
		{
            int partsCount = Parts.Count;
            // Exactly one part with exactly one total and one cell result is required; anything
            // else throws.
            if (partsCount != 1 || partsCount != totalsCache.Count || partsCount != cellsCache.Count)
            {
                throw new InvalidOperationException();
            }

			// Percent is just (T/U)x100
			IAggregationResult totalResult = totalsCache[0];
			IAggregationResult cellResult = cellsCache[0];

			double total1Value = totalResult == null ? 0 : Convert.ToDouble(totalResult.Value);
			double total2Value = cellResult == null ? 0 : Convert.ToDouble(cellResult.Value);

			// A zero or missing total gives infinity or NaN, not an exception. Example: cell 25,
			// total 200 gives 12.5.
			double percent = (total2Value / total1Value) * 100;

			return new SingleResult<double>(percent);
		}
		#endregion

        #region IAggregator Members

        private DoubleSumAggregator _aggregator = new DoubleSumAggregator();

        IAggregationResult IAggregator.Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
        {
            return this._aggregator.Evaluate(oldResult, aggregateable, items);
        }

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the extended result (oldResult)</returns>
        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            // The value is unboxed as double, so a boxed int or decimal throws
            // InvalidCastException.
            return this._aggregator.Evaluate(oldResult as IAggregationResult<double, double>, (double)value);
        }

        #endregion

	}

	/// <summary>
	/// AverageOfChildrenAggregator.
	/// </summary>
	public class AverageOfChildrenAggregator : ICompoundAggregator
	{
		#region Parts

		private List<IAggregator> _parts = new List<IAggregator>();

		/// <summary>
		/// Computing parts.
		/// </summary>
		public List<IAggregator> Parts
		{
			get
			{
				return _parts;
			}
		}

		#endregion //Parts

		#region CallsCount
	    /// <summary>
	    /// Counts child cells seen since the last total; this state persists between calls, so
	    /// results depend on call order.
	    /// </summary>
	    private int _callsCount;
		#endregion //CallsCount

		#region ICompoundAggregator Members
		
		/// <summary>
		/// Identity.
		/// </summary>
		public string Identity
		{
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Evaluates the result.
		/// </summary>
		public IAggregationResult Evaluate(IList<IAggregationResult> totalsCache, IList<IAggregationResult> cellsCache)
		{
            int partsCount = Parts.Count;
            if (partsCount != 1 || partsCount != totalsCache.Count || partsCount != cellsCache.Count)
            {
                throw new InvalidOperationException();
            }

			IAggregationResult totalResult = totalsCache[0];
			IAggregationResult cellResult = cellsCache[0];

			// Unboxing requires the value to be exactly an int; any other boxed type throws
			// InvalidCastException.
			int total1Value = totalResult == null ? 0 : (int)totalResult.Value;
			int total2Value = cellResult == null ? 0 : (int)cellResult.Value;

            
            // A cell differing from the total is treated as a child: it is counted and returned
            // unchanged.
            if (total1Value != total2Value)
            {
                if (cellResult != null)
                {
                    _callsCount++;
                }

                return cellResult;    
            }


            double average;

            // Example: total 30 after 3 child cells gives average 10; the counter is reset for the
            // next group.
            if (_callsCount > 0)
            {
                average = (double)total1Value / (double)_callsCount;
                _callsCount = 0;
            }
            else
            {
                // With no children seen, the total itself is the average.
                average = total1Value;
            }

            AverageValue<double> averageValue = new AverageValue<double>();

            // A single-item AverageValue is used only to wrap the already computed average in an
            // AverageResult.
            averageValue.IncreaseWith(average, this.Sum);

            return new AverageResult<double>(averageValue.Result, averageValue);

		}

        #endregion


        #region IAggregator Members

        /// <summary>
        /// Re-evaluates aggregation result on given collection.
        /// </summary>
        /// <param name="oldResult">Old result to extend</param>
        /// <param name="aggregateable">Data to evaluate.</param>
        /// <param name="items">Datasource</param>
        public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the extended result (oldResult)</returns>
        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            throw new NotSupportedException();
        }

        #endregion

        private decimal? Sum(double value, decimal? sum)
        {
            if (sum == null)
            {
                return (decimal)value;
            }

            return (decimal)value + sum;
        }
    }
}
