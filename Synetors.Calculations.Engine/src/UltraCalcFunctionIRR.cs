/*
 * Finds the internal rate of return of a series of cash flows by Newton's method on x = 1 + rate.
 * It starts from 0.1 or the optional guess and takes at most 20 steps. Each step evaluates the
 * cash-flow polynomial and its derivative in one pass and moves x by their ratio. Fewer than two
 * numeric flows, flows without both signs, or x collapsing toward zero give a Num error.
 */
using System;
using System.Collections.Generic;




namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionIRR : BuiltInFunctionBase
	{
		
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			double CALCIRR_EPS = 0.0000001;
			double num = 0.1;
			bool hasGuess = false;

			// the 2nd argument is the guess
			if ( 2 <= argumentCount )
			{
				hasGuess = true;
				CalculationValue guess = numberStack.Pop();
				if ( false == guess.ToDouble( out num ) )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

				// A guess within the tolerance of zero is replaced by the default 0.1.
				if ( Math.Abs( num ) < CALCIRR_EPS )
					num = 0.1;
			}

			num = num + 1.0;

			List<CalculationValue> args = new List<CalculationValue>( argumentCount );
			// Every argument except the guess is gathered as a cash flow; non-numeric entries are
			// skipped inside the loop.
			this.GetArgumentsInOrder( args, numberStack, argumentCount - ( hasGuess ? 1 : 0 ), false );

			double p	 = 0;
			double sum	 = 0;
			double val	 = 0;
			
			for ( int iter = 0; iter < 20; iter++ )
			{
				bool firstVal   = true;
				int  count		= 0;
				bool posVal		= false;
				bool negVal		= false;
				
				// Loop through cashflow periods
				for ( int i=0, count2 = args.Count; i < count2; i++)
				{
					// Skip non-numbers
					CalculationValue calcVal = args[ i ];
					if ( false == calcVal.ToDouble( out val ) )
						continue;

					if (val < 0.0 )
						negVal = true;
					else if (val > 0.0 )
						posVal = true;

					count++;

					// Horner's scheme: p ends as v0·x^n + ... + vn and sum as its derivative. For
					// flows -100 and 110, p = 110 - 100x and sum = -100; at x = 1.1 p is 0, so the
					// first step converges and returns the rate 0.1.
					if ( firstVal )
					{
						p		 = val;
						sum		 = 0;
						firstVal = false;
					}
					else
					{
						sum = p + sum*num;
						p   = val + p*num;
					}
				}
				
				// error if cashflow contained no numbers or had no variation in signs
				if ( count < 2 || false == negVal || false == posVal )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

				// See if the estimate is near the true answer to the desired tolerance.
				double ratio = p/sum;
				// Newton step x - p/sum; once the step is under 1e-7 the rate x - 1 is returned.
				num -= ratio;

				if ( Math.Abs( ratio ) < CALCIRR_EPS )
					return new CalculationValue( num - 1.0 );

				// Divergence check
				if ( Math.Abs( num ) < CALCIRR_EPS )
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}
			
			// Not found in specified number of iterations.
			return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
		}

		/// <summary>
		/// Only the first parameter may be a range of cash flows; any later argument is the guess.
		/// </summary>
		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
 			return 0 == parameterIndex;
		}

		public	override string	Name
		{
			get
			{
				return "irr";
			}
		}

		
		public	override int	MinArgs
		{
			get
			{
				return 1;
			}
		}

		
		public	override int	MaxArgs
		{
			get
			{
				return int.MaxValue;
			}
		}
	}
}
