/*
 * Computes binomial coefficients, with or without repetition, for combin and for the other
 * functions here that call Combinations. Evaluate pops two counts and checks them. Combinations
 * uses direct factorials up to 170 and otherwise calls LargeCombinations, which builds the value
 * step by step using two per-thread stacks that it clears on every call.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
    /// <MetaDataID>{b73a6311-ebfb-49ff-9580-780fcf67bced}</MetaDataID>
	internal class UltraCalcFunctionCombin : BuiltInFunctionBase
	{
		/// <summary>
		/// ThreadStatic gives each thread its own stacks, so concurrent calls never share partial
		/// work; each thread starts with null and creates its stacks on first use.
		/// </summary>
		[ThreadStatic]
		static Stack<int> _tempKs;
		[ThreadStatic]
		static Stack<int> _tempNs;

		#region Evaluate

        /// <MetaDataID>{f2ef0885-8734-4524-acca-dd38933f7f6a}</MetaDataID>
        protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			decimal dec1 = v1.ToDecimal( );

			v1 = numberStack.Pop( );
			if ( v1.IsError )
				return new CalculationValue( v1.ToErrorValue( ) );
			decimal dec2 = v1.ToDecimal( );

			int numberChosen = ( int ) dec1;
			int number = ( int ) dec2;

			// The negative checks use the decimals before truncation, so -0.5 is rejected even
			// though it would truncate to 0.
			if ( dec2 < 0 || dec1 < 0 || number < numberChosen )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double result = Combinations( number, numberChosen, false );

			if ( double.IsNaN( result ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			return new CalculationValue( result );
		}

		#endregion //Evaluate

		#region Combinations

        /// <MetaDataID>{7e7dfa38-c340-438f-8dd3-49b015419e5e}</MetaDataID>
        internal static double Combinations( int number, int numberChosen, bool withRepetitions )
		{
			if ( withRepetitions ) number = number + numberChosen - 1;
			// 170! is the largest factorial a double can hold, so values up to that size are
			// computed directly: C(5, 2) = 120 / (2 × 6) = 10.
			if ( number <= 170 )
			{
				double number_fact = UltraCalcFunctionFact.Factorial( number, 1 );
				double numberChosen_fact = UltraCalcFunctionFact.Factorial( numberChosen, 1 );
				double numberMinusNumberChosen_fact = UltraCalcFunctionFact.Factorial( number - numberChosen, 1 );

				return number_fact / ( numberChosen_fact * numberMinusNumberChosen_fact );
			}
			else
			{
				return LargeCombinations( number, numberChosen );
			}
		}

		/// <summary>
		/// C(n, k)
		/// Formula: C(n, k) = n! / ( (n -k)! * k! )
		/// </summary>
		/// <param name="n"></param>
		/// <param name="k"></param>
		/// <returns></returns>
		static double LargeCombinations( int n, int k )
		{
			// Using the following equation from http://en.wikipedia.org/wiki/Combination#Number_of_k-combinations
			// C(n, 0) := 1
			// for k > n/2,  C(n, k) := C(n, n-k)
			// for 1 <= k <= n/2,    C(n, k) := ((n - k + 1) / k) * C(n, k - 1)

			if ( k > n ) return double.NaN;

			if ( _tempKs == null )
				_tempKs = new Stack<int>( );
			else
				_tempKs.Clear( );

			if ( _tempNs == null )
				_tempNs = new Stack<int>( );
			else
				_tempNs.Clear( );

			double result = 1.0;

			// Applies symmetry and records each (k, n) pair until k reaches 0. For C(6, 4), k
			// becomes 2, then the pairs (2, 6) and (1, 5) are pushed.
			while ( k > 0 )
			{
				if ( k > n / 2 )
				{
					k = n - k;
					continue;
				}

				_tempKs.Push( k );
				_tempNs.Push( n );

				n--;
				k--;
				continue;
			}

			while ( _tempNs.Count > 0 )
			{
				int tempN = _tempNs.Pop( );
				int tempK = _tempKs.Pop( );

				// The smallest n is popped first, so after each step result is itself a binomial
				// coefficient: 5 × 1 / 1 = 5, then 6 × 5 / 2 = 15 = C(6, 4).
				result = tempN * result / tempK;
			}

			return result;
		}

		#endregion //Combinations

		#region Name

        /// <MetaDataID>{0774ca55-1323-4d1b-a987-cf8900feaea9}</MetaDataID>
        public override string Name
		{
			get { return "combin"; }
		}

		#endregion //Name

		#region MinArgs

        /// <MetaDataID>{9b356f4d-92bc-4865-aea2-29df2c5e580a}</MetaDataID>
        public override int MinArgs
		{
			get { return 2; }
		}

		#endregion //MinArgs

		#region MaxArgs

        /// <MetaDataID>{8c989709-80bd-4fe4-abb7-a7c4dd56a9d6}</MetaDataID>
        public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion //MaxArgs
	}
}
