/*
 * Chooses a default IAggregator for a data type and an aggregation kind, and holds one shared
 * empty aggregateable. GetDefaultAggregator dispatches on the aggregation kind to one of four
 * type-specific factories, or builds a CountAggregator directly. All four factories use the same
 * lookup order. The TypeCode switch handles Int16, Int32, Int64, Double and Decimal. Explicit type
 * checks then cover Single and the nullable variants, and any other type falls back to an Int32
 * aggregator. Each factory call returns a new aggregator instance.
 */
using System;

namespace Synetors.Olap
{
	#region CA1053_StaticHolderTypesShouldNotHaveConstructors

	/// <summary>
	/// Provides methods that facilitate access to the total aggregation algorithms.
	/// </summary>
	public static class AggregationHelper
	{
		#endregion CA1053_StaticHolderTypesShouldNotHaveConstructors

		/// <summary>
		/// Created once and kept for the life of the program; the property hands this same instance
		/// to every caller, so setting its Aggregator property changes it for all of them.
		/// </summary>
		private static EmptyAggregateable _emptyAggregateable = new EmptyAggregateable();

		/// <summary>
		/// Gets an instance of the empty aggregatable
		/// </summary>
		public static EmptyAggregateable EmptyAggregateable
		{
			// Returns the shared instance each time, so callers see one EmptyAggregateable and its
			// single EmptyAggregator unless someone replaces it.
			get { return _emptyAggregateable; }
		}

        /// <summary>
        /// Gets the default aggregator based on the specified data type and aggregator type.
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="aggregatorType"></param>
        /// <returns></returns>
		public static IAggregator GetDefaultAggregator(Type dataType, AggregatorType aggregatorType)
		{
            // Sum, Min, Max and Average depend on the data type, so each goes through its matching
            // factory, which also decides the fallback for unsupported types.
            switch (aggregatorType)
            {
                case AggregatorType.Sum:
                    return GetDefaultSumAggregator(dataType);
                case AggregatorType.Min:
                    return GetDefaultMinAggregator(dataType);
                case AggregatorType.Max:
                    return GetDefaultMaxAggregator(dataType);
                case AggregatorType.Count:
                    // Count has no type-specific variant here, so dataType is ignored and a plain
                    // new CountAggregator is built on every call.
                    return new CountAggregator();
                case AggregatorType.Average:
                    return GetDefaultAverageAggregator(dataType);
                default:
                    // Any AggregatorType value outside the five handled cases gives null, so
                    // callers must check the result before using it.
                    return null;
            }
		}

        /// <summary>
        /// Gets the default sum aggregator for the specified data type.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static IAggregator GetDefaultSumAggregator(Type dataType)
        {
            // Type.GetTypeCode reports Object for nullable types such as Int32? and Empty for a
            // null dataType, so neither reaches the primitive cases; both are resolved in the
            // default branch.
            TypeCode code = Type.GetTypeCode(dataType);

            switch (code)
            {
                case TypeCode.Int16: return new Int16SumAggregator();
                case TypeCode.Int32: return new Int32SumAggregator();
                case TypeCode.Int64: return new Int64SumAggregator();
                case TypeCode.Double: return new DoubleSumAggregator();
                case TypeCode.Decimal: return new DecimalSumAggregator();
                default:
                    // Single has its own TypeCode but is not among the switch cases, so it is
                    // matched here by type. Example: typeof(Int64?) gives TypeCode.Object, fails
                    // the Single, Int16? and Int32? checks, matches Int64? and returns
                    // NullableInt64SumAggregator; typeof(Byte) matches nothing and gets
                    // Int32SumAggregator.
                    if (dataType == typeof(Single))
                        return new FloatSumAggregator();
                    else if (dataType == typeof(Int16?))
                        return new NullableInt16SumAggregator();
                    else if (dataType == typeof(Int32?))
                        return new NullableInt32SumAggregator();
                    else if (dataType == typeof(Int64?))
                        return new NullableInt64SumAggregator();
                    else if (dataType == typeof(Double?))
                        return new NullableDoubleSumAggregator();
                    else if (dataType == typeof(Decimal?))
                        return new NullableDecimalSumAggregator();
                    else if (dataType == typeof(Single?))
                        return new NullableFloatSumAggregator();
                    else
                        return new Int32SumAggregator();
            }
        }

        /// <summary>
        /// Gets the default min aggregator for the specified data type.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static IAggregator GetDefaultMinAggregator(Type dataType)
        {
            // Follows the same type mapping and Int32 fallback as the sum factory, producing min
            // aggregators instead.
            TypeCode code = Type.GetTypeCode(dataType);

            switch (code)
            {
                case TypeCode.Int16: return new Int16MinAggregator();
                case TypeCode.Int32: return new Int32MinAggregator();
                case TypeCode.Int64: return new Int64MinAggregator();
                case TypeCode.Double: return new DoubleMinAggregator();
                case TypeCode.Decimal: return new DecimalMinAggregator();
                default:
                    if (dataType == typeof(Single))
                        return new FloatMinAggregator();
                    else if (dataType == typeof(Int16?))
                        return new NullableInt16MinAggregator();
                    else if (dataType == typeof(Int32?))
                        return new NullableInt32MinAggregator();
                    else if (dataType == typeof(Int64?))
                        return new NullableInt64MinAggregator();
                    else if (dataType == typeof(Double?))
                        return new NullableDoubleMinAggregator();
                    else if (dataType == typeof(Decimal?))
                        return new NullableDecimalMinAggregator();
                    else if (dataType == typeof(Single?))
                        return new NullableFloatMinAggregator();
                    else
                        return new Int32MinAggregator();
            }
        }

        /// <summary>
        /// Gets the default max aggregator for the specified data type.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static IAggregator GetDefaultMaxAggregator(Type dataType)
        {
            // Follows the same type mapping and Int32 fallback as the sum factory, producing max
            // aggregators instead.
            TypeCode code = Type.GetTypeCode(dataType);

            switch (code)
            {
                case TypeCode.Int16: return new Int16MaxAggregator();
                case TypeCode.Int32: return new Int32MaxAggregator();
                case TypeCode.Int64: return new Int64MaxAggregator();
                case TypeCode.Double: return new DoubleMaxAggregator();
                case TypeCode.Decimal: return new DecimalMaxAggregator();
                default:
                    if (dataType == typeof(Single))
                        return new FloatMaxAggregator();
                    else if (dataType == typeof(Int16?))
                        return new NullableInt16MaxAggregator();
                    else if (dataType == typeof(Int32?))
                        return new NullableInt32MaxAggregator();
                    else if (dataType == typeof(Int64?))
                        return new NullableInt64MaxAggregator();
                    else if (dataType == typeof(Double?))
                        return new NullableDoubleMaxAggregator();
                    else if (dataType == typeof(Decimal?))
                        return new NullableDecimalMaxAggregator();
                    else if (dataType == typeof(Single?))
                        return new NullableFloatMaxAggregator();
                    else
                        return new Int32MaxAggregator();
            }
        }

        /// <summary>
        /// Gets the default average aggregator for the specified data type.
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static IAggregator GetDefaultAverageAggregator(Type dataType)
        {
            // Follows the same type mapping as the other factories. A type outside the list, such
            // as String or a null dataType, gets Int32AverageAggregator.
            TypeCode code = Type.GetTypeCode(dataType);

            switch (code)
            {
                case TypeCode.Int16: return new Int16AverageAggregator();
                case TypeCode.Int32: return new Int32AverageAggregator();
                case TypeCode.Int64: return new Int64AverageAggregator();
                case TypeCode.Double: return new DoubleAverageAggregator();
                case TypeCode.Decimal: return new DecimalAverageAggregator();
                default:
                    if (dataType == typeof(Single))
                        return new FloatAverageAggregator();
                    else if (dataType == typeof(Int16?))
                        return new NullableInt16AverageAggregator();
                    else if (dataType == typeof(Int32?))
                        return new NullableInt32AverageAggregator();
                    else if (dataType == typeof(Int64?))
                        return new NullableInt64AverageAggregator();
                    else if (dataType == typeof(Double?))
                        return new NullableDoubleAverageAggregator();
                    else if (dataType == typeof(Decimal?))
                        return new NullableDecimalAverageAggregator();
                    else if (dataType == typeof(Single?))
                        return new NullableFloatAverageAggregator();
                    else
                        return new Int32AverageAggregator();
            }
        }
	}
}
