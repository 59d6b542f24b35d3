/*
 * Returns the day-of-week number of a date under one of three numbering schemes chosen by the
 * optional second argument; any other scheme gives a Num error.
 */
using System; 





namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionWeekDay : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			int returnTypeArg = ( argumentCount == 2 ? numberStack.Pop().ToInt32() : 1 );
 			DateTime date = numberStack.Pop().ToDateTime().Date;

			if ( date <= new DateTime( 1900, 3, 1 ) )
				date = date.AddDays( -1 );

			DayOfWeek dotNetDay = date.DayOfWeek;

			int rank;
			// .NET numbers Sunday 0 to Saturday 6, and rank is added to that. Type 1 gives Sunday
			// 1 to Saturday 7, and type 2 gives Monday 1 to Sunday 7 (Sunday 0 + 7). Type 3 gives
			// Monday 0 to Sunday 6 (Monday 1 - 1, Sunday 0 + 6).
			switch ( returnTypeArg )
			{
				case 1:
					rank = 1;
					break;
				case 2:
					rank = ( dotNetDay == DayOfWeek.Sunday ? 7 : 0 );
					break;
				case 3:
					rank = ( dotNetDay == DayOfWeek.Sunday ? 6 : -1 );
					break;
				default:
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );
			}
			int day = (int) dotNetDay;
			day += rank;
			return new CalculationValue( day );
		}
		

		public	override string	Name
		{
			get
			{
				return "weekday";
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
				return 2; 
			}
		}
	}
}
