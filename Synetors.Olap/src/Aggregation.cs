using System;
using System.Collections;
using System.Collections.Generic;
using Synetors.Olap;
using System.Linq;
namespace Synetors.Olap
{
	#region Singles

	/// <summary>
	/// Represents a calculator for minimum open value.
	/// </summary>
	public class FloatMinAggregator : Aggregator<float>
	{
		#region Methods

		
		#region Public
		
		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<float, float> Evaluate(IAggregationResult<float, float> oldResult,
									IAggregateable aggregateable, IEnumerable items)
		{
			// Starting from float.MaxValue, an empty items sequence yields float.MaxValue rather
			// than an empty result.
			float value = float.MaxValue;
			// oldResult is not read here; the minimum is rebuilt from items alone.
			foreach (var item in items)
			{
				// The unboxing cast requires each boxed value to be exactly a float; a boxed
				// double or int throws InvalidCastException.
				float current = (float)aggregateable.GetValue( item );
				// Math.Min returns NaN if either argument is NaN, so one NaN item makes the whole
				// result NaN.
				value = Math.Min( value, current );
			}
			return new SingleResult<float>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<float, float> Evaluate(IAggregationResult<float, float> oldResult, float value)
		{
			// The first value seeds the result, so no sentinel such as float.MaxValue is needed on
			// the incremental path.
			if (oldResult == null)
				return new SingleResult<float>(value);

			// The existing result object is updated in place and returned, so callers holding it
			// see the new minimum.
			oldResult.Value = Math.Min( oldResult.Value, value );
			return oldResult;
		}
		#endregion // Public

		#endregion // Methods
	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Single}"/>
	/// </summary>
	public class NullableFloatMinAggregator : Aggregator<Nullable<float>>
	{
		#region Methods

		#region Public
		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<float>, Nullable<float>> Evaluate(
			IAggregationResult<Nullable<float>, Nullable<float>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// This stays null unless at least one non-null item is seen, so an all-null or empty
			// group yields null.
			Nullable<float> value = null;

			// The float.MaxValue start is only used while valueFound is true, so it never leaks
			// into the result.
			float min = float.MaxValue;
			bool valueFound = false;
			foreach (var item in items)
			{
				// A null boxed value unboxes to a null Nullable<float>; a boxed value of any type
				// other than float throws.
				Nullable<float> current = (Nullable<float>)aggregateable.GetValue( item );
				if (current != null)
				{
					min = Math.Min( min, (float)(current.Value) );
					valueFound = true;
				}
			}

			if (valueFound)
				value = min;

			return new SingleResult<Nullable<float>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<float>, Nullable<float>> Evaluate(
			IAggregationResult<Nullable<float>, Nullable<float>> oldResult, Nullable<float> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<float>>(value);

			// A null value leaves the old minimum unchanged, and a null old minimum is replaced by
			// the first non-null value. For example, old 3 and value 2 gives 2; old null and value
			// 5 gives 5.
			if (value != null && (oldResult.Value == null || value.Value < oldResult.Value.Value))
				oldResult.Value = value;

			return oldResult;
		}
		#endregion // Public

		#endregion // Methods

	}

	#endregion // Singles

	#region Int16-s

	/// <summary>
	/// Represents a calculator for summing the open value.
	/// </summary>
	public class Int16SumAggregator : Aggregator<System.Int16>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<System.Int16, System.Int16> Evaluate(
			IAggregationResult<System.Int16, System.Int16> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// An empty items sequence yields 0. Int16 addition wraps on overflow in an unchecked
			// context, for example 32767 + 1 gives -32768.
			Int16 sum = 0;
			foreach (var item in items)
			{
				// The unboxing cast requires each boxed value to be exactly an Int16.
				System.Int16 current = (System.Int16)aggregateable.GetValue( item );
				// The compound assignment converts the int result of the addition back to Int16,
				// which is why no explicit cast is needed.
				sum += current;
			}

			return new SingleResult<System.Int16>( sum );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<System.Int16, System.Int16> Evaluate(IAggregationResult<Int16, Int16> oldResult, Int16 value)
		{
			// The first value seeds the running total.
			if (oldResult == null)
				return new SingleResult<System.Int16>(value);

			// The shared result object is mutated in place.
			oldResult.Value += value;

			return oldResult;
		}
		#endregion // Public

		#endregion // Methods

	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Int16}"/>
	/// </summary>
	public class NullableInt16SumAggregator : Aggregator<Nullable<System.Int16>>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<System.Int16>, Nullable<System.Int16>> Evaluate(
			IAggregationResult<Nullable<System.Int16>, Nullable<System.Int16>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// Null items are skipped, and the sum stays null only when no item has a value.
			Nullable<System.Int16> value = null;
			foreach (var item in items)
			{
				Nullable<System.Int16> current = (Nullable<System.Int16>)aggregateable.GetValue( item );
				if (current != null)
				{
					// The first non-null item replaces the null start, because adding to a null
					// Nullable would keep it null.
					if (value == null)
						value = current.Value;
					else
						value += current.Value;
				}
			}

			return new SingleResult<Nullable<System.Int16>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<System.Int16>, Nullable<System.Int16>> Evaluate(IAggregationResult<Nullable<Int16>, Nullable<Int16>> oldResult, Nullable<Int16> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<System.Int16>>(value);

			// A null value leaves the running total unchanged, and a null total takes the first value.
			if (oldResult.Value == null) oldResult.Value = value;
			else if (value != null) oldResult.Value += value;

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}

	#endregion // Int16-s

	#region Int32-s

	/// <summary>
	/// Represents a calculator for summing the open value.
	/// </summary>
	public class Int32SumAggregator : Aggregator<Int32>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Int32, Int32> Evaluate(IAggregationResult<Int32, Int32> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// An empty group sums to 0. Int32 overflow wraps in an unchecked context.
			Int32 sum = 0;
			foreach (var item in items)
			{
				// Each boxed value must be exactly an Int32 for the unboxing cast to succeed.
				Int32 current = (Int32)aggregateable.GetValue( item );
				sum += current;
			}
			return new SingleResult<Int32>( sum );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Int32, Int32> Evaluate(IAggregationResult<Int32, Int32> oldResult, Int32 value)
		{
			// The first value seeds the running total.
			if (oldResult == null)
				return new SingleResult<Int32>(value);

			// The shared result object is mutated in place.
			oldResult.Value += value;

			return oldResult;
		}
		#endregion // Public

		#endregion // Methods

	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Int32}"/>
	/// </summary>
	public class NullableInt32SumAggregator : Aggregator<Nullable<Int32>>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<Int32>, Nullable<Int32>> Evaluate(
			IAggregationResult<Nullable<Int32>, Nullable<Int32>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// The result stays null only when every item is null or there are no items.
			Nullable<Int32> value = null;
			foreach (var item in items)
			{
				Nullable<Int32> current = (Nullable<Int32>)aggregateable.GetValue( item );
				if (current != null)
				{
					// The null start is replaced rather than added to, because null + x is null.
					if (value == null)
						value = current.Value;
					else
						value += current.Value;
				}
			}

			return new SingleResult<Nullable<Int32>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<Int32>, Nullable<Int32>> Evaluate(IAggregationResult<Nullable<Int32>, Nullable<Int32>> oldResult, Nullable<Int32> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<Int32>>(value);

			// A null value leaves the running total unchanged, and a null total takes the first value.
			if (oldResult.Value == null) oldResult.Value = value;
			else if (value != null) oldResult.Value += value;

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}

	#endregion // Int32-s

	#region Int64-s

	/// <summary>
	/// Represents a calculator for summing the open value.
	/// </summary>
	public class Int64SumAggregator : Aggregator<Int64>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Int64, Int64> Evaluate(IAggregationResult<Int64, Int64> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// An empty group sums to 0. Int64 overflow wraps in an unchecked context.
			Int64 sum = 0;
			foreach (var item in items)
			{
				// Each boxed value must be exactly an Int64; a boxed Int32 throws
				// InvalidCastException.
				Int64 current = (Int64)aggregateable.GetValue( item );
				sum += current;
			}
			return new SingleResult<Int64>( sum );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Int64, Int64> Evaluate(IAggregationResult<Int64, Int64> oldResult, Int64 value)
		{
			// The first value seeds the running total.
			if (oldResult == null)
				return new SingleResult<Int64>(value);

			// The shared result object is mutated in place.
			oldResult.Value += value;


			return oldResult;
		}


		#endregion // Public

		#endregion // Methods

	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Int64}"/>
	/// </summary>
	public class NullableInt64SumAggregator : Aggregator<Nullable<Int64>>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<Int64>, Nullable<Int64>> Evaluate(
			IAggregationResult<Nullable<Int64>, Nullable<Int64>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// The result stays null only when no non-null item exists.
			Nullable<Int64> value = null;
			foreach (var item in items)
			{

				Nullable<Int64> current = (Nullable<Int64>)aggregateable.GetValue( item );
				if (current != null)
				{
					// The null start is replaced rather than added to, because null + x is null.
					if (value == null)
						value = current.Value;
					else
						value += current.Value;
				}
			}

			return new SingleResult<Nullable<Int64>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<Int64>, Nullable<Int64>> Evaluate(IAggregationResult<Nullable<Int64>, Nullable<Int64>> oldResult, Nullable<Int64> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<Int64>>(value);

			// A null value leaves the running total unchanged, and a null total takes the first value.
			if (oldResult.Value == null) oldResult.Value = value;
			else if (value != null) oldResult.Value += value;

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}

	#endregion // Int64-s

	#region Doubles-s

	/// <summary>
	/// Represents a calculator for summing the open value.
	/// </summary>
	public class DoubleSumAggregator : Aggregator<double>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<double, double> Evaluate(IAggregationResult<double, double> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// An empty group sums to 0.0. Overflow goes to infinity and a NaN item makes the sum
			// NaN; neither throws.
			double sum = 0;
			foreach (var item in items)
			{
				// Each boxed value must be exactly a double; a boxed float throws
				// InvalidCastException.
				double current = (double)aggregateable.GetValue( item );
				sum += current;
			}
			return new SingleResult<double>( sum );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<double, double> Evaluate(IAggregationResult<double, double> oldResult, double value)
		{
			// The first value seeds the running total.
			if (oldResult == null)
				return new SingleResult<double>(value);

			// The shared result object is mutated in place.
			oldResult.Value += value;

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Double}"/>
	/// </summary>
	public class NullableDoubleSumAggregator : Aggregator<Nullable<double>>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<double>, Nullable<double>> Evaluate(
			IAggregationResult<Nullable<double>, Nullable<double>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// The result stays null only when no non-null item exists.
			Nullable<double> value = null;
			foreach (var item in items)
			{
				Nullable<double> current = (Nullable<double>)aggregateable.GetValue( item );
				if (current != null)
				{
					// The null start is replaced rather than added to, because null + x is null.
					if (value == null)
						value = current.Value;
					else
						value += current.Value;
				}
			}

			return new SingleResult<Nullable<double>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<double>, Nullable<double>> Evaluate(IAggregationResult<Nullable<double>, Nullable<double>> oldResult, Nullable<double> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<double>>(value);

			// A null value leaves the running total unchanged, and a null total takes the first value.
			if (oldResult.Value == null) oldResult.Value = value;
			else if (value != null) oldResult.Value += value;

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}
	

	#endregion // Double-s

	#region Decimal-s

	/// <summary>
	/// Represents a calculator for summing the open value.
	/// </summary>
	public class DecimalSumAggregator : Aggregator<decimal>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<decimal, decimal> Evaluate(IAggregationResult<decimal, decimal> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// An empty group sums to 0m.
			decimal sum = 0;
			foreach (var item in items)
			{
				decimal current = (decimal)aggregateable.GetValue( item );
				// Decimal addition throws OverflowException on overflow whether or not the context
				// is checked.
				checked { sum += current; } 
			}
			return new SingleResult<decimal>( sum );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<decimal, decimal> Evaluate(IAggregationResult<decimal, decimal> oldResult, decimal value)
		{
			// The first value seeds the running total.
			if (oldResult == null)
				return new SingleResult<decimal>(value);

			// This throws OverflowException when the total leaves the decimal range, leaving
			// oldResult unchanged.
			checked { oldResult.Value += value; }
			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Decimal}"/>
	/// </summary>
	public class NullableDecimalSumAggregator : Aggregator<Nullable<decimal>>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<decimal>, Nullable<decimal>> Evaluate(
			IAggregationResult<Nullable<decimal>, Nullable<decimal>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// The result stays null only when no non-null item exists.
			Nullable<decimal> value = null;
			foreach (var item in items)
			{
				Nullable<decimal> current = (Nullable<decimal>)aggregateable.GetValue( item );
				if (current != null)
				{
					// The null start is replaced rather than added to, because null + x is null.
					if (value == null)
						value = current.Value;
					else
						checked { value += current.Value; }
				}
			}

			return new SingleResult<Nullable<decimal>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<decimal>, Nullable<decimal>> Evaluate(IAggregationResult<Nullable<decimal>, Nullable<decimal>> oldResult, Nullable<decimal> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<decimal>>(value);

			// A null value leaves the running total unchanged; an out-of-range total throws OverflowException.
			if (oldResult.Value == null) oldResult.Value = value;
			else if (value != null) checked { oldResult.Value += value; }

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}

	#endregion // Decimal-s

	#region Float-s

	/// <summary>
	/// Represents a calculator for summing the open value.
	/// </summary>
	public class FloatSumAggregator : Aggregator<float>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<float, float> Evaluate(IAggregationResult<float, float> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// An empty group sums to 0. Float addition loses precision with large counts and never
			// throws.
			float sum = 0;
			foreach (var item in items)
			{
				// Each boxed value must be exactly a float.
				float current = (float)aggregateable.GetValue( item );
				sum += current;
			}
			return new SingleResult<float>( sum );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<float, float> Evaluate(IAggregationResult<float, float> oldResult, float value)
		{
			// The first value seeds the running total.
			if (oldResult == null)
				return new SingleResult<float>(value);

			// The shared result object is mutated in place.
			oldResult.Value += value;

			return oldResult;
		}
		#endregion // Public

		#endregion // Methods

	}

	/// <summary>
	///    Aggregates values of type <see cref="Nullable{Single}"/>
	/// </summary>
	public class NullableFloatSumAggregator : Aggregator<Nullable<float>>
	{
		#region Methods

		#region Public

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="aggregateable">The aggregateable object.</param>
		/// <param name="items">The items to iterate.</param>
		public override IAggregationResult<Nullable<float>, Nullable<float>> Evaluate(
			IAggregationResult<Nullable<float>, Nullable<float>> oldResult,
										IAggregateable aggregateable, IEnumerable items)
		{
			// The result stays null only when no non-null item exists.
			Nullable<float> value = null;
			foreach (var item in items)
			{
				Nullable<float> current = (Nullable<float>)aggregateable.GetValue( item );
				if (current != null)
				{
					// The null start is replaced rather than added to, because null + x is null.
					if (value == null)
						value = current.Value;
					else
						value += current.Value;
				}
			}

			return new SingleResult<Nullable<float>>( value );
		}

		/// <summary>
		/// Performs aggregation for a group of values.
		/// </summary>
		/// <param name="oldResult">The old result.</param>
		/// <param name="value">The value to consider.</param>
		public override IAggregationResult<Nullable<float>, Nullable<float>> Evaluate(IAggregationResult<Nullable<float>, Nullable<float>> oldResult, Nullable<float> value)
		{
			if (oldResult == null)
				return new SingleResult<Nullable<float>>(value);

			// A null value leaves the running total unchanged, and a null total takes the first value.
			if (oldResult.Value == null) oldResult.Value = value;
			else if (value != null) oldResult.Value += value;

			return oldResult;
		}

		#endregion // Public

		#endregion // Methods

	}
	

	#endregion // Float-s

}
