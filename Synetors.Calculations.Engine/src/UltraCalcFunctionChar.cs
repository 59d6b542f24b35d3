/*
 * Returns the character whose UTF-16 code is the integer argument, passing argument errors through
 * unchanged.
 */
using System; 






namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionChar : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue numValue = numberStack.Pop();
			if ( numValue.IsError )
				return new CalculationValue( numValue.ToErrorValue() );

			int i = numValue.ToInt32();
			// Convert.ToChar accepts only 0 through 65535, the range of one UTF-16 code unit.
			return new CalculationValue( Convert.ToChar( i ) );
		}
		

		public	override string	Name
		{
			get
			{
				return "char";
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
