/*
 * Returns the numeric UTF-16 code of the first character of the argument's text, passing errors
 * through.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionCode : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			CalculationValue strValue = numberStack.Pop();
			if ( strValue.IsError )
				return new CalculationValue( strValue.ToErrorValue() );
 
			string s = strValue.ToString();
			// Null or empty text has no first character, so 0 is returned instead of indexing into
			// it.
			if ( s == null || s.Length == 0 )
				return new CalculationValue( 0 );

			return new CalculationValue( (int)s[ 0 ] );
		}

		public	override string	Name
		{
			get
			{
				return "code";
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
