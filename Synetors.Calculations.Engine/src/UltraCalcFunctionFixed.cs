/*
 * Formats a number as text with a fixed count of decimals, two by default. Thousands separators
 * follow the culture unless the third argument is true. Optional arguments are popped last-first,
 * then a custom .NET format string is built and applied with the stack's culture.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionFixed : BuiltInFunctionBase
	{
		
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			double number = 0;
			int decimals = 2;
			bool noCommas = false;
			System.Text.StringBuilder builder = new System.Text.StringBuilder( 100 );

			if ( 2 < argumentCount )
			{
				CalculationValue noCommasVal = numberStack.Pop();
				if ( noCommasVal.IsError )
					return new CalculationValue( noCommasVal.ToErrorValue() );
				noCommas = noCommasVal.ToBoolean();
			}
			if ( 1 < argumentCount )
			{
				CalculationValue decimalsVal = numberStack.Pop();
				if ( decimalsVal.IsError )
					return new CalculationValue( decimalsVal.ToErrorValue() );
				decimals = decimalsVal.ToInt();
			}

			CalculationValue numValue = numberStack.Pop();
			if ( numValue.IsError )
				return new CalculationValue( numValue.ToErrorValue() );
			number = numValue.ToDouble();

			// One placeholder per character of decimal.MaxValue written out in full; only the last
			// is 0, so at least one integer digit is always printed, such as the 0 in 0.50.
			int digits = MathUtilities.DecimalToStringNonScientific( decimal.MaxValue, numberStack.Culture ).Length;
			for ( int i = 0; i < digits; i++ )
			{
				if ( i == digits - 1 )
					builder.Append( "0" );
				else
					builder.Append( "#" );
			}

			if ( noCommas == false )
			{
				for ( int i = builder.Length - 4; i > 0; i -= 3 )
					builder.Insert( i, "," );
			}

			// Positive decimals add a point and that many zeros, and the format does the rounding:
			// with 2, 1234.567 prints as 1,234.57 in a culture using comma groups and a point. For
			// zero or fewer the format has no fraction part, so the value is rounded first through
			// UltraCalcFunctionRound.Round.
			if ( 0 < decimals )
			{
				builder.Append( "." );
				for ( int i = decimals; 0 < i; i-- )
					builder.Append( "0" );
			}
			else
				number = UltraCalcFunctionRound.Round( number, decimals );

			string result = number.ToString( builder.ToString(), numberStack.Culture );
			if ( result == null ||
				result.Length == 0 )
				result = "0";

			return new CalculationValue( result );
		}

		
		public	override string	Name
		{
			get
			{
				return "fixed";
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
				return 3; 
			}
		}
	}
}
