/*
 * Computes the inverse hyperbolic sine as ln(x + sqrt(x² + 1)), passing argument errors through
 * and giving a Num error for non-numeric input. There is no range check because x² + 1 is never
 * below 1; x = 0 gives ln 1 = 0.
 */
using System;






namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionASinh : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue val = numberStack.Pop();

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue() );

			double num;
			if ( false == val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			double result = Math.Log( num + Math.Sqrt( ( num * num ) + 1.0 ) );
			return new CalculationValue( result );
		}
		
		public	override string	Name
		{
			get
			{
				return "asinh";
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
