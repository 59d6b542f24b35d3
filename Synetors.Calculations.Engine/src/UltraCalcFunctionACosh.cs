/*
 * Computes the inverse hyperbolic cosine as ln(x + sqrt(x² - 1)). Argument errors are passed
 * through. Non-numeric values and values below 1, where the square root would be of a negative
 * number, give a Num error; x = 1 gives ln 1 = 0.
 */
using System;


namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionACosh : BuiltInFunctionBase
	{
		
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue val = numberStack.Pop();

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue() );

			double num;
			if ( false == val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			if ( num < 1.0 )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double result = Math.Log( num + Math.Sqrt( ( num * num ) - 1.0 ) );
			return new CalculationValue( result );
		}
		
		public	override string	Name
		{
			get
			{
				return "acosh";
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
