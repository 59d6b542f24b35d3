using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Globalization;

namespace Synetors.Olap
{
	/// <summary>
	/// AverageAggregator&lt;T&gt; is a converter from a collection of scalar values 
	/// of type T (assosieted with aggregateable) to the average of these values.
	/// </summary>
	/// <typeparam name="T">
	/// Type of scalar fact (short, int, long, decimal, float, double, etc.)
	/// </typeparam>
	public abstract class AverageAggregator<T> : IAggregator<decimal?, AverageValue<T>, T>
	{
		/// <summary>
		/// Jast a function from (fact, sum) to sum.
		/// </summary>
		/// <param name="value1">Value to add.</param>
		/// <param name="value2">Current sum.</param>
		/// <returns>value1 + value2 or default, if any of the args is null.</returns>
		public abstract decimal? Sum(T value1, decimal? value2);

        #region IAggregator<T>

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// If oldResult is null then creates new result and returns new result.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the extended result (oldResult)</returns>
        public IAggregationResult<decimal?, AverageValue<T>> Evaluate(IAggregationResult<decimal?, AverageValue<T>> oldResult, T value)
        {
            AverageValue<T> sumValue;
            if (oldResult == null)
            {
                sumValue = new AverageValue<T>();
                sumValue.IncreaseWith(value, Sum);

                // A fresh result is built only for the first value; later values mutate the cached
                // AverageValue in place.
                return new AverageResult<T>(sumValue.Result, sumValue);
            }
            else
            {
                AverageValue<T> averageValue = oldResult.Cache;
                // The cached value is changed in place and the same result object is returned
                // with its Value brought up to date.
                averageValue.IncreaseWith(value, Sum);
                oldResult.Value = averageValue.Result;
                return oldResult;
            } 
        }

        /// <summary>
        /// Re-evaluates aggregation result on given value.
        /// </summary>
        /// <param name="oldResult">Old result to extend.</param>
        /// <param name="value">Value to extend the result on.</param>
        /// <returns>Returns the extended result (oldResult)</returns>
        public IAggregationResult Evaluate(IAggregationResult oldResult, object value)
        {
            // A wrong result type becomes null through the as-cast and starts a new result; a
            // value of the wrong type throws InvalidCastException.
            return Evaluate(oldResult as IAggregationResult<decimal?, AverageValue<T>>, (T)value);
        }

        #endregion //IAggregator<T> implementation

        #region IAggregator implementation


        /// <summary>
		/// Identity
		/// </summary>
		public string Identity { get; set; }


        /// <summary>
        /// Re-evaluates aggregation result on given collection.
        /// </summary>
        /// <param name="oldResult">Old result to extend</param>
        /// <param name="aggregateable">Data to evaluate.</param>
        /// <param name="items">Datasource</param>
        public IAggregationResult<decimal?, AverageValue<T>> Evaluate(IAggregationResult<decimal?, AverageValue<T>> oldResult, IAggregateable aggregateable, System.Collections.IEnumerable items)
        {
            // oldResult is ignored: the average is always rebuilt from the full item set.
            AverageValue<T> averageValue = new AverageValue<T>();

            object itemValue;
			foreach (object item in items)
			{
                itemValue = aggregateable.GetValue(item);

                // Nulls are skipped, so they count neither in the sum nor in the divisor.
                if (itemValue != null)
				    averageValue.IncreaseWith((T)itemValue, Sum);
			}

            return new AverageResult<T>(averageValue.Result, averageValue);
        }

		/// <summary>
		/// Re-evaluates aggregation result on given collection.
		/// </summary>
		/// <param name="oldResult">Old result to extend</param>
		/// <param name="aggregateable">Data to evaluate.</param>
		/// <param name="items">Datasource</param>
		public IAggregationResult Evaluate(IAggregationResult oldResult, IAggregateable aggregateable, IEnumerable items)
		{
            // Uses a hard cast, so a result of another type throws InvalidCastException instead of
            // being treated as null.
            return this.Evaluate((IAggregationResult<decimal?, AverageValue<T>>)oldResult, aggregateable, items);
		}

        #endregion //IAggregator implementation
		
	}

	/// <summary>
	/// Class for Int16 Avarage.
	/// </summary>
	public class Int16AverageAggregator : AverageAggregator<Int16>
	{
		/// <summary>
		/// Returns sum of Int16 and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Int16 value1, decimal? value2)
		{
			// A null running sum means this is the first value; it becomes the starting sum.
			if (value2 == null)
			{
				return (decimal)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Int32 Avarage.
	/// </summary>
	public class Int32AverageAggregator : AverageAggregator<Int32>
	{
		/// <summary>
		/// Returns sum of Int32 and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Int32 value1, decimal? value2)
		{
			if (value2 == null)
			{
				return (decimal)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Int64 Avarage.
	/// </summary>
	public class Int64AverageAggregator : AverageAggregator<Int64>
	{
		/// <summary>
		/// Returns sum of Int64 and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Int64 value1, decimal? value2)
		{
			if (value2 == null)
			{
				return (decimal)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Double Avarage.
	/// </summary>
	public class DoubleAverageAggregator : AverageAggregator<Double>
	{
		/// <summary>
		/// Returns sum of Double and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Double value1, decimal? value2)
		{
			if (value2 == null)
			{
				// Casting a double to decimal throws OverflowException for NaN, infinities or
				// magnitudes outside decimal's range.
				return (decimal)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Float Avarage.
	/// </summary>
	public class FloatAverageAggregator : AverageAggregator<float>
	{
		/// <summary>
		/// Returns sum of Float and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(float value1, decimal? value2)
		{
			if (value2 == null)
			{
				return (decimal)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Decimal Avarage.
	/// </summary>
	public class DecimalAverageAggregator : AverageAggregator<decimal>
	{
		/// <summary>
		/// Returns sum of Decimal and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(decimal value1, decimal? value2)
		{
			if (value2 == null)
			{
				return value1;
			}

			return value1 + value2;
		}
	}

	/// <summary>
	/// Class for Nullable&lt;Int16&gt; Avarage.
	/// </summary>
	public class NullableInt16AverageAggregator : AverageAggregator<Int16?>
	{
		/// <summary>
		/// Returns sum of Nullable&lt;Int16&gt; and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Int16? value1, decimal? value2)
		{
			// A null input leaves the sum unchanged, but IncreaseWith still counts it toward the
			// divisor.
			if (value1 == null)
			{
				return value2;
			}

			if (value2 == null)
			{
				return (decimal?)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Nullable&lt;Int32&gt; Avarage.
	/// </summary>
	public class NullableInt32AverageAggregator : AverageAggregator<Int32?>
	{
		/// <summary>
		/// Returns sum of Nullable&lt;Int32&gt; and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Int32? value1, decimal? value2)
		{
			if (value1 == null)
			{
				return value2;
			}

			if (value2 == null)
			{
				return (decimal?)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Nullable&lt;Int64&gt; Avarage.
	/// </summary>
	public class NullableInt64AverageAggregator : AverageAggregator<Int64?>
	{
		/// <summary>
		/// Returns sum of Nullable&lt;Int64&gt; and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(Int64? value1, decimal? value2)
		{
			if (value1 == null)
			{
				return value2;
			}

			if (value2 == null)
			{
				return (decimal?)value1;
			}

			return (decimal)value1 + value2;
		}
	}

	/// <summary>
	/// Class for Nullable&lt;Double&gt; Avarage.
	/// </summary>
	public class NullableDoubleAverageAggregator : AverageAggregator<double?>
	{
		/// <summary>
		/// Returns sum of Nullable&lt;Double&gt; and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(double? value1, decimal? value2)
		{
			if (value1 == null)
			{
				return value2;
			}

			if (value2 == null)
			{
				return (decimal?)value1.Value;
			}

			return (decimal)value1.Value + value2;
		}
	}

	/// <summary>
	/// Class for Nullable&lt;Float&gt; Avarage.
	/// </summary>
	public class NullableFloatAverageAggregator : AverageAggregator<float?>
	{
		/// <summary>
		/// Returns sum of Nullable&lt;Float&gt; and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(float? value1, decimal? value2)
		{
			if (value1 == null)
			{
				return value2;
			}

			if (value2 == null)
			{
				return (decimal?)value1.Value;
			}

			return (decimal)value1.Value + value2;
		}
	}

	/// <summary>
	/// Class for Nullable&lt;Decimal&gt; Avarage.
	/// </summary>
	public class NullableDecimalAverageAggregator : AverageAggregator<decimal?>
	{
		/// <summary>
		/// Returns sum of Nullable&lt;Decimal&gt; and decimal? params.
		/// </summary>
		/// <param name="value1">First value.</param>
		/// <param name="value2">Second value.</param>
		/// <returns>Sum of params.</returns>
		public override decimal? Sum(decimal? value1, decimal? value2)
		{
			if (value1 == null)
			{
				return value2;
			}

			if (value2 == null)
			{
				return value1;
			}

			return value1 + value2;
		}
	}

	/// <summary>
	/// AverageValue value class. 
	/// </summary>
	public class AverageValue
	{
        /// <summary>
        /// Starts true so Result returns 0 before any value is added rather than dividing by zero.
        /// </summary>
        private bool _isResultUpdated = true;

        #region Sum
        private object _sum;

        /// <summary>
        /// Sum value.
        /// </summary>
        public object Sum { get { return _sum; } }
        #endregion //Sum

        #region ItemsCount
        private int _itemsCount;

        /// <summary>
        /// Number of calculated with.
        /// </summary>
        public int ItemsCount { get { return _itemsCount; } }
        #endregion //ItemsCount



		#region Result
		private double _result;

		/// <summary>
		/// Result.
		/// </summary>
		public double Result 
        {
			get
			{
                if (!_isResultUpdated)
                {
                    _result = Convert.ToDouble(_sum, CultureInfo.InvariantCulture) / _itemsCount;
                    _isResultUpdated = true;
                }
                
                return _result; 
            }
		}
		#endregion //Result

		/// <summary>
		/// Implicit double converter.
		/// </summary>
		/// <param name="averageValue">AverageValue to convert.</param>
		/// <returns>faverageValue.Result</returns>
		public static implicit operator double(AverageValue averageValue)
		{
			return averageValue.Result;
		}

        /// <summary>
        /// Inrease sum and items number with given value.
        /// </summary>
        /// <param name="value">Value to increase by.</param>
        /// <param name="sumMethod">Method to use.</param>
        public void IncreaseWith(object value, Func<object, object, object> sumMethod)
        {
            // The sum method receives the previous sum, which is null on the first call.
            _sum = sumMethod(value, _sum);
            _itemsCount++;

            _isResultUpdated = false;
        }
        /// <summary>
        /// Determines whether the specified System.Object is equal to the current AverageValue.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current AverageValue.</param>
        /// <returns>true if the specified object is equal to the current AverageValue; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            AverageValue avgValue = obj as AverageValue;

            if (avgValue == null)
            {
                return false;
            }

            // Equality compares computed averages only, so 2/1 equals 4/2.
            return avgValue.Result == this.Result;
        }


        /// <summary>
        /// Returns a hash code for the current AverageValue instance.
        /// </summary>
        /// <returns>A hash code for the current AverageValue instance.</returns>
        public override int GetHashCode()
        {
            // Uses the cached field without refreshing it, so the hash can be stale after
            // IncreaseWith while Equals uses the recomputed Result.
            return _result.GetHashCode();
        }
	}

    /// <summary>
    /// Average value.
    /// </summary>
    /// <typeparam name="T">Type of values.</typeparam>
    public class AverageValue<T>
    {
        //decimal (currently computed Avg value) will be Sum \ ItemsNumber
        private decimal? _sum;
        private int _itemsCount;
        private decimal _result;
        private bool _isDirty;

        #region Sum
        /// <summary>
        /// Sum Value.
        /// </summary>
        public decimal? Sum { get { return _sum; } }
        #endregion //Sum

        #region Result
        /// <summary>
        /// Result of Average.
        /// </summary>
        public virtual decimal? Result
		{
			get
			{
                // No value summed yet, or only nulls, gives a null average rather than zero.
                if (!this._sum.HasValue)
                {
                    return null;
                }

                if (this._isDirty)
                {
                    // Recomputed only after a change. Example: sum 7 over 2 items gives 3.5.
                    this._result = Convert.ToDecimal(this._sum, CultureInfo.InvariantCulture) / this._itemsCount;

                    this._isDirty = false;
                }

                return this._result;
			}
		}
		#endregion //Result

        #region ItemsCount
        /// <summary>
        /// Count of items.
        /// </summary>
        public int ItemsCount { get { return this._itemsCount; } }
        #endregion //ItemsCount

        /// <summary>
        /// Implicit decimal converter.
        /// </summary>
        /// <param name="averageValue">AverageValue to convert.</param>
        /// <returns>faverageValue.Result</returns>
        public static implicit operator decimal?(AverageValue<T> averageValue)
        {
            return averageValue.Result;
        }

        /// <summary>
        /// Increase sum and items number with given value.
        /// </summary>
        /// <param name="value">Value to increase by.</param>
        /// <param name="sumMethod">Method to use.</param>
        public virtual void IncreaseWith(T value, Func<T, decimal?, decimal?> sumMethod)
        {
            this._sum = sumMethod(value, this._sum);
            this._itemsCount++;

            this._isDirty = true;
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current AverageValue.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current AverageValue.</param>
        /// <returns>true if the specified object is equal to the current AverageValue; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            AverageValue<T> avgValue = obj as AverageValue<T>;

            if (avgValue == null)
            {
                return false;
            }

            // Both-null and equal-value cases are covered by the second comparison alone, since
            // lifted == treats two nulls as equal.
            return (((avgValue.Result == null && this.Result == null) || (avgValue.Result == this.Result)));
        }


        /// <summary>
        /// Returns a hash code for the current AverageValue instance.
        /// </summary>
        /// <returns>A hash code for the current AverageValue instance.</returns>
        public override int GetHashCode()
        {
            // Hashes the cached field, which stays 0 until Result has been read once.
            return _result.GetHashCode();
        }
    }
}
