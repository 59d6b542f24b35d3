/*
 * Shared helpers that built-in functions use to pop and check arguments, gather numbers into
 * pooled lists, count values, choose argument flags and compute basic statistics. The fixed-arity
 * helpers pop operands off the number stack, report the first argument's error ahead of later
 * ones, optionally reject booleans, and pass the doubles to a callback in written order. The
 * Calculate overloads borrow a per-thread list, let CalcArgumentHelper.AddValues fill it, run the
 * function only when AddValues returns null, and return the list to the pool. The averaging and
 * spread helpers divide as plain doubles, so zero counts give NaN or Infinity rather than an error
 * value.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    internal static class CalcFunctionUtilities
	{

		#region Public Methods


		#region CalculateOneNumber

		internal static CalculationValue CalculateOneNumber( CalculationNumberStack numberStack, bool allowBoolean, Func<double, CalculationValue> callback )
		{
			CalculationValue value1 = numberStack.Pop();
			if ( value1.IsError )
				return new CalculationValue( value1.ToErrorValue() );

			if ( ! allowBoolean && value1.IsBoolean )
				return new CalculationValue( new CalculationErrorValue(CalculationErrorCode.Value ) );

			double d1;
			if ( ! value1.ToDouble(out d1) )
				return new CalculationValue( new CalculationErrorValue(CalculationErrorCode.Value ) );

			return callback(d1);
		}

		#endregion //CalculateOneNumber

		#region CalculateTwoNumbers

		/// <summary>
		/// The stack is last-in first-out, so value1 is the second argument and value2 the first.
		/// For f(8, 2), value1 is 2 and value2 is 8, and the callback receives (8, 2); when both
		/// are errors the first argument's error wins.
		/// </summary>
		internal static CalculationValue CalculateTwoNumbers( CalculationNumberStack numberStack, bool allowBoolean, Func<double, double, CalculationValue> callback )
		{
			CalculationValue value1 = numberStack.Pop();
			CalculationValue value2 = numberStack.Pop();

			if ( value2.IsError )
				return new CalculationValue( value2.ToErrorValue() );

			if ( value1.IsError )
				return new CalculationValue( value1.ToErrorValue() );

			if ( ! allowBoolean )
			{
				if ( value2.IsBoolean || value1.IsBoolean )
					return new CalculationValue( new CalculationErrorValue(CalculationErrorCode.Value ) );
			}

			double d1;
			double d2;

			// d1 comes from the first argument and d2 from the second; the || stops at the first
			// failed conversion.
			if ( ! value2.ToDouble(out d1) || ! value1.ToDouble(out d2) )
				return new CalculationValue( new CalculationErrorValue(CalculationErrorCode.Value ) );

			return callback(d1, d2);
		}

		#endregion //CalculateTwoNumbers

		#region CalculateThreeNumbers

		/// <summary>
		/// Same pop order extended to three: value3 is the first argument, so error checks and
		/// callback parameters run first to last.
		/// </summary>
		internal static CalculationValue CalculateThreeNumbers( CalculationNumberStack numberStack, bool allowBoolean, Func<double, double, double, CalculationValue> callback )
		{
			CalculationValue value1 = numberStack.Pop();
			CalculationValue value2 = numberStack.Pop();
			CalculationValue value3 = numberStack.Pop();

			if ( value3.IsError )
				return new CalculationValue( value3.ToErrorValue() );

			if ( value2.IsError )
				return new CalculationValue( value2.ToErrorValue() );

			if ( value1.IsError )
				return new CalculationValue( value1.ToErrorValue() );

			if ( ! allowBoolean )
			{
				if ( value3.IsBoolean || value2.IsBoolean || value1.IsBoolean )
					return new CalculationValue( new CalculationErrorValue(CalculationErrorCode.Value ) );
			}

			double d1;
			double d2;
			double d3;

			if ( ! value3.ToDouble(out d1) || ! value2.ToDouble(out d2) || ! value1.ToDouble(out d3) )
				return new CalculationValue( new CalculationErrorValue(CalculationErrorCode.Value ) );

			return callback(d1, d2, d3);
		}

		#endregion //CalculateThreeNumbers

		#region GetValueList

		/// <summary>
		/// Per-thread pool of reusable value lists; the field starts null on every thread, hence
		/// the lazy creation in both methods below.
		/// </summary>
		[ThreadStatic]
		static List<List<CalculationValue>> _cachedValueList;

		/// <summary>
		/// Takes the most recently cached list from the end so RemoveAt shifts nothing.
		/// preferredCapacity applies only when the pool is empty; a reused list keeps its earlier
		/// capacity.
		/// </summary>
		internal static List<CalculationValue> GetValueList( int preferredCapacity )
		{
			// initialize the instance variable
			if ( null == _cachedValueList )
				_cachedValueList = new List<List<CalculationValue>>( 10 );

            List<CalculationValue> list;

            if ( _cachedValueList.Count > 0 )
            {
                int index = _cachedValueList.Count - 1;
                list = _cachedValueList[index];

                _cachedValueList.RemoveAt( index );
            }
            else
                list = new List<CalculationValue>( preferredCapacity );

            return list;
		}

		/// <summary>
		/// Clears and pools the list while fewer than 10 are held; past that the list is neither
		/// cleared nor kept. The caller must stop using the list after this call, since a later
		/// GetValueList may hand it out again.
		/// </summary>
		internal static void CacheValueList( List<CalculationValue> list )
		{
			// initialize the instance variable
			if ( null == _cachedValueList )
				_cachedValueList = new List<List<CalculationValue>>( 10 );

            if ( _cachedValueList.Count < 10 )
            {
                list.Clear();
                _cachedValueList.Add( list );
            }
		}

		#endregion //GetValueList

		#region GetDoubleList

		/// <summary>
		/// Per-thread pool of double lists, lazily created, taken from the end and capped at 10
		/// like the value-list pool.
		/// </summary>
		[ThreadStatic]
		static List<List<double>> _cachedDoubleList;

		internal static List<double> GetDoubleList( int preferredCapacity )
		{
			// initialize the instance variable
			if ( null == _cachedDoubleList )
				_cachedDoubleList = new List<List<double>>( 10 );

            List<double> list;

            if ( _cachedDoubleList.Count > 0 )
            {
                int index = _cachedDoubleList.Count - 1;
                list = _cachedDoubleList[index];

                _cachedDoubleList.RemoveAt( index );
            }
            else
                list = new List<double>( preferredCapacity );

            return list;
		}

		internal static void CacheDoubleList( List<double> list )
		{
			// initialize the instance variable
			if ( null == _cachedDoubleList )
				_cachedDoubleList = new List<List<double>>( 10 );

            if ( _cachedDoubleList.Count < 10 )
            {
                list.Clear();
                _cachedDoubleList.Add( list );
            }
		}

		#endregion //GetDoubleList

		#region Calculate

		/// <summary>
		/// A null result from AddValues lets the function run on the collected doubles; any
		/// non-null result is returned as is and the function is skipped. The list goes back to the
		/// pool before returning, so the function must not keep a reference to it.
		/// </summary>
		internal static CalculationValue Calculate( IList<CalculationValue> values, 
													CalcArgumentFlags flags, 
													Func<List<double>, CalculationValue> function )
		{
            List<double> doublesList = GetDoubleList( values.Count );

			CalculationValue result = CalcArgumentHelper.AddValues( values, flags, doublesList.Add);

			if ( null == result )
				result = function( doublesList );

			CacheDoubleList( doublesList );

			return result;
		}

        /// <summary>
        /// Stack variant: AddValues consumes argumentCount stack entries, and the finally block
        /// returns the borrowed list to the pool even when AddValues or the function throws.
        /// </summary>
        internal static CalculationValue Calculate( CalculationNumberStack numberStack,
                                                    int argumentCount, 
													CalcArgumentFlags flags, 
													Func<List<double>, CalculationValue> function )
        {
			CalculationValue result;

            List<double> doublesList = GetDoubleList( argumentCount );

            try
            {
                result = CalculateItems( numberStack, argumentCount, flags, doublesList.Add);

                if ( null == result )
                    result = function( doublesList );
            }
            finally
            {
                CacheDoubleList( doublesList );
            }

            return result;
        }

		internal static CalculationValue CalculateItems( CalculationNumberStack numberStack, 
														 int argumentCount, 
														 CalcArgumentFlags flags, 
														 Action<double> itemCallback )
		{
			return CalcArgumentHelper.AddValues( numberStack, argumentCount, flags, itemCallback );
		}

		internal static CalculationValue CalculateItems( IList<CalculationValue> values, 
														 CalcArgumentFlags flags, 
														 Action<double> itemCallback )
		{
			return CalcArgumentHelper.AddValues( values, flags, itemCallback );
		}

		#endregion //Calculate
        
		#region Count

		/// <summary>
		/// Counts the doubles AddValues passes to the lambda, so which values count is set by
		/// flags; a non-null AddValues result replaces the count.
		/// </summary>
		internal static CalculationValue Count( IList<CalculationValue> values, CalcArgumentFlags flags )
		{
			int count = 0;

			CalculationValue result = CalcArgumentHelper.AddValues( values, flags, ( double d ) => { count++; } );

			if ( null == result )
				result = new CalculationValue(count);

			return result;
		}

		internal static CalculationValue Count( CalculationNumberStack numberStack, int argumentCount, CalcArgumentFlags flags  )
		{
			int count = 0;

			CalculationValue result = CalcArgumentHelper.AddValues(numberStack, argumentCount, flags,
				delegate(double d)
				{
					count++;
				});

			if ( null == result )
				result = new CalculationValue(count);

			return result;
		}

        #endregion //Count

        #region GetCountOrAvgArgumentFlags

        /// <summary>
        /// Counting text and booleans (includeTextAndBooleans) skips empty reference values and
        /// expands references. Otherwise empty references, text and booleans are skipped.
        /// </summary>
        internal static CalcArgumentFlags GetCountArgumentFlags( CalculationNumberStack numberStack, bool includeTextAndBooleans, bool skipHiddenColumns, bool skipHiddenRows )
        {
            CalcArgumentFlags flags = includeTextAndBooleans
                ? CalcArgumentFlags.ManualFlags | CalcArgumentFlags.SkipEmptyReferenceValues | CalcArgumentFlags.IncludeTextValues | CalcArgumentFlags.IncludeBooleanValues | CalcArgumentFlags.ExpandReferences
                : CalcArgumentFlags.TreatEmptyReferenceAsNoValue | CalcArgumentFlags.SkipEmptyReferenceValues | CalcArgumentFlags.DeterminePresenceOfEmptyArrayValues | CalcArgumentFlags.ManualFlags | CalcArgumentFlags.SkipTextValues | CalcArgumentFlags.SkipBooleanValues;

            return GetArgumentFlags( flags, numberStack, skipHiddenColumns, skipHiddenRows );
        }

        /// <summary>
        /// Both branches expand references and treat an empty reference as no value; they differ
        /// only in including or skipping text and booleans.
        /// </summary>
        internal static CalcArgumentFlags GetCalculateArgumentFlags( CalculationNumberStack numberStack, bool includeTextAndBooleans, bool skipHiddenColumns, bool skipHiddenRows )
        {
            CalcArgumentFlags flags = includeTextAndBooleans
                ? CalcArgumentFlags.ManualFlags | CalcArgumentFlags.ExpandReferences | CalcArgumentFlags.TreatEmptyReferenceAsNoValue | CalcArgumentFlags.IncludeBooleanValues | CalcArgumentFlags.IncludeTextValues
                : CalcArgumentFlags.ManualFlags | CalcArgumentFlags.ExpandReferences | CalcArgumentFlags.TreatEmptyReferenceAsNoValue | CalcArgumentFlags.SkipTextValues | CalcArgumentFlags.SkipBooleanValues;

            return GetArgumentFlags( flags, numberStack, skipHiddenColumns, skipHiddenRows );
        }

        private static CalcArgumentFlags GetArgumentFlags( CalcArgumentFlags flags, CalculationNumberStack numberStack, bool skipHiddenColumns, bool skipHiddenRows )
        {
            if ( skipHiddenColumns )
				flags |= CalcArgumentFlags.SkipHiddenColumns;

			if ( skipHiddenRows )
				flags |= CalcArgumentFlags.SkipHiddenRows;

            return flags;
        }

        #endregion //GetCountOrAvgArgumentFlags

		#region Average

		/// <summary>
		/// Empty input divides 0 by 0 and returns NaN; {2, 4, 9} sums to 15 and gives 5.
		/// </summary>
		internal static double Average( List<double> values )
		{
			double sum = 0;

			for ( int i = 0, count = values.Count; i < count; i++ )
			{
				sum += values[i];
			}

			return sum / values.Count;
		}

		#endregion //Average

		#region DevSq

		/// <summary>
		/// Sum of squared deviations from the mean: {2, 4, 9} has mean 5, deviations -3, -1 and 4,
		/// and squares 9 + 1 + 16 = 26.
		/// </summary>
		internal static double DevSq( List<double> values )
		{
			double sum = Sum( values );
			double mean = Mean( values.Count, sum );

			return DevSq( values, mean );
		}

		internal static double DevSq( List<double> values, double mean )
		{
			double result = 0;

			for ( int i = 0, count = values.Count; i < count; i++ )
			{
				double diff = values[i] - mean;
				result += diff * diff;
			}

			return result;
		}

		#endregion //DevSq

        #region Mean

		internal static double Mean( int count, double sum )
		{
			return sum / count;
		}

		#endregion //Mean

		#region NormalPdf 

		/// <summary>
		/// Computes exp(-(x - mean)^2 / (2 * stDev^2)) / (stDev * sqrt(2 * PI)); the -.5 factor
		/// supplies the 2 in the exponent.
		/// </summary>
		internal static double NormalPdf( double x, double mean, double stDev )
		{
			return Math.Exp( -.5 * ( x - mean ) * ( x - mean ) / ( stDev * stDev ) ) / ( SqrtTwoPI * stDev );
		}

		#endregion //NormalPdf
        
		#region Product

		/// <summary>
		/// An empty list returns 0, not 1; otherwise the values are multiplied starting from 1.
		/// </summary>
		internal static double Product( List<double> values )
		{
			if ( values.Count == 0 )
				return 0;

			double product = 1;

			for ( int i = 0, count = values.Count; i < count; i++ )
			{
				product *= values[i];
			}

			return product;
		}

		#endregion //Product

		#region StandardNormalPdf

		internal static double StandardNormalPdf( double x )
		{
			return Math.Exp( -.5 * x * x ) / SqrtTwoPI ;
		}

		#endregion //StandardNormalPdf

		#region StDev

		/// <summary>
		/// Square root of devSq over n, or n - 1 for a sample. Example: devSq 26 from 3 values
		/// gives sqrt(13), about 3.606, as a sample and sqrt(26 / 3), about 2.944, for a
		/// population; one value as a sample gives 0 / 0, NaN.
		/// </summary>
		internal static double StDev( double devSq, int valueCount, bool isSamplePopulation )
		{
			int count = valueCount;

			if ( isSamplePopulation )
				count--;

			return Math.Sqrt( devSq / count );
		}

		#endregion //StDev

        #region Sum

		internal static double Sum( List<double> values )
		{
			double sum = 0;

			for ( int i = 0, count = values.Count; i < count; i++ )
			{
				sum += values[i];
			}

			return sum;
		}

        #endregion //Sum

        #region Var

		/// <summary>
		/// DevSq over n, or n - 1 for a sample, which is StDev without the root; {2, 4, 9} gives 26
		/// / 2 = 13 as a sample.
		/// </summary>
		internal static double Var( List<double> values, bool isSamplePopulation )
		{
			double devSq = DevSq( values );

			int count = values.Count;
			if ( isSamplePopulation )
				count--;

			return devSq / count;
		}

        #endregion //Var

        #endregion //Public Methods


        /// <summary>
        /// SqrtTwoPI is static readonly because Math.Sqrt can't appear in a const; it is computed
        /// once for NormalPdf and StandardNormalPdf.
        /// </summary>
        internal const double TwoPI = 2 * Math.PI;
        internal readonly static double SqrtTwoPI = Math.Sqrt(TwoPI);
	}
}
