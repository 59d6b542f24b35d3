/*
 * Computes the inverse hyperbolic tangent as half of ln((1 + x) / (1 - x)), after passing argument
 * errors through and turning non-numeric input into a Num error.
 */
using System;


namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionATanh : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue val = numberStack.Pop();

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue() );

			double num;
			if ( false == val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			
			double result;
			// At exactly 1 or -1 the formula would divide by zero, so the matching infinity is
			// returned directly.
			if ( 1.0 == num )
				result = double.PositiveInfinity;
			else if ( -1.0 == num )
				result = double.NegativeInfinity;
			else
				result = Math.Log( ( 1.0 + num ) / ( 1.0 - num ) ) / 2.0;

			return new CalculationValue( result );
		}
		
		public	override string	Name
		{
			get
			{
				return "atanh";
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
				return 1; 
			}
		}
	}
}
