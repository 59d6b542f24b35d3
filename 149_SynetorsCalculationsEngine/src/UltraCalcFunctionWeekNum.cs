/*
 * Returns the week of the year for a date. Week 1 starts on 1 January, and each later week starts
 * on the chosen first weekday: Sunday for return type 1, the default, and Monday for 2. Any other
 * type gives a Num error.
 */
using System;




namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionWeekNum : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			int returnTypeArg = ( argumentCount == 2 ? numberStack.Pop().ToInt32() : 1 );
			DayOfWeek firstDayOfWeek;
			switch ( returnTypeArg )
			{
				case 1:
					firstDayOfWeek = DayOfWeek.Sunday;
					break;
				case 2:
					firstDayOfWeek = DayOfWeek.Monday;
					break;
				default:
					return new CalculationValue( new CalculationErrorValue( CalculationErrorCode.Num ) );

			}
			DateTime date = numberStack.Pop().ToDateTime().Date;

			DateTime yearStart = new DateTime( date.Year, 1, 1 );
			DateTime fd = yearStart;

			while (fd.DayOfWeek != firstDayOfWeek)
				fd = fd.AddDays(1);

			// fd is the first chosen weekday on or after 1 January. Integer division truncates
			// toward zero, so dates before fd give 1; with 1 January on a Wednesday and type 1, fd
			// is the 5th, the 3rd gives 1, and the 5th gives 1 + 1 = 2 below.
			int num = (int)(( date - fd).Days / 7) + 1;

			if ( ( yearStart != fd ) && ( date >= fd ) )
				num++;

			return new CalculationValue( num );
		}

		public	override string	Name
		{
			get
			{
				return "weeknum";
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
