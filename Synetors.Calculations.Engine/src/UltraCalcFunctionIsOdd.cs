/*
 * Returns whether the floor of a number is odd, passing errors through and giving a Num error for
 * non-numeric input.
 */
using System;





namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionIsOdd : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue val = numberStack.Pop();

			if ( val.IsError )
				return new CalculationValue( val.ToErrorValue() );
				

			double num;
			if ( false == val.ToDouble( out num ) )
				return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			num = Math.Floor( num );

			// C#'s % keeps the sign of the dividend, so negative odd numbers give -1, as in -3 %
			// 2. Flooring first means -2.5 becomes -3, which counts as odd.
			int remainder = (int)( num % 2 );

			return new CalculationValue( ( 1 == remainder ) || ( -1 == remainder ) );
		}
		
 
		public	override string	Name
		{
			get
            {
				return "isodd";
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
