/*
 * Evaluates a three-argument datediff function. It pops the second date, then the first date, then
 * an interval string off the number stack, and returns a Num error if either date is null.
 * Otherwise both dates become DateTime values and DateDiffInvariant hands the count to
 * CalcManagerUtilities.DateAndTimeDateDiff. That call uses week settings taken from the stack's
 * culture, and the DateInterval overload does the same for an enum interval.
 */
using System; 
using System.Globalization;





namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionDateDiff : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// Both dates are popped before the interval; a null date gives a Num error rather than
			// a default date.
			CalculationValue date2Arg = numberStack.Pop();
			CalculationValue date1Arg = numberStack.Pop();
			// The interval text is lowercased and stripped of surrounding spaces before it is
			// passed on.
			string intervalArg = numberStack.Pop().ToString().ToLower().Trim();

			if ( date2Arg.IsNull || date1Arg.IsNull )
			{
				CalculationErrorValue error = new CalculationErrorValue( CalculationErrorCode.Num );
				return new CalculationValue( error );
			}

			DateTime date2 = date2Arg.ToDateTime();
			DateTime date1 = date1Arg.ToDateTime();

			long diff = DateDiffInvariant( numberStack.Culture, intervalArg, date1, date2 );
			return new CalculationValue( diff );
		}

		/// <summary>
		/// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2, where Math.Floor alone would give
		/// -3.
		/// </summary>
		private static double Fix( double number )
		{
			if ( number >= 0 )
				return Math.Floor( number );
			
			return -Math.Floor( -number );
		}

		public	override string	Name
		{
			get
			{
				return "datediff";
			}
		}

		public	override int	MinArgs
		{
			get
			{
				// With MinArgs and MaxArgs both 3, Evaluate can pop three values without checking
				// argumentCount.
				return 3; 
			}
		}

		public	override int	MaxArgs
		{
			get
			{
				return 3; 
			}
		}

		/// <summary>
		/// Maps the culture week rule onto the week-of-year enum, with FirstDay and unknown rules
		/// using Jan1.
		/// </summary>
		internal static FirstWeekOfYear GetFirstWeekOfYear( CalendarWeekRule calendarWeekRule )
		{
			switch ( calendarWeekRule )
			{
				case CalendarWeekRule.FirstFourDayWeek:
					return ( FirstWeekOfYear.FirstFourDays );
				case CalendarWeekRule.FirstFullWeek:
					return ( FirstWeekOfYear.FirstFullWeek );
				case CalendarWeekRule.FirstDay:
				default:
					return ( FirstWeekOfYear.Jan1 );
			}
		}

		internal static long DateDiffInvariant( CultureInfo culture, string interval, DateTime date1, DateTime date2 )
		{
			// DayOfWeek counts Sunday as 0 while FirstDayOfWeek counts from 1, hence the +1.
			FirstDayOfWeek firstDayOfWeek = (FirstDayOfWeek)((int)culture.DateTimeFormat.FirstDayOfWeek + 1);
			FirstWeekOfYear firstWeekOfYear = GetFirstWeekOfYear( culture.DateTimeFormat.CalendarWeekRule );
			return CalcManagerUtilities.DateAndTimeDateDiff( interval, date1, date2, firstDayOfWeek, firstWeekOfYear );
		}

		internal static long DateDiffInvariant( CultureInfo culture, DateInterval interval, DateTime date1, DateTime date2 )
		{
			// The same shift applies here: a culture whose week starts Monday (DayOfWeek 1) yields
			// FirstDayOfWeek value 2.
			FirstDayOfWeek firstDayOfWeek = (FirstDayOfWeek)((int)culture.DateTimeFormat.FirstDayOfWeek + 1);
			FirstWeekOfYear firstWeekOfYear = GetFirstWeekOfYear( culture.DateTimeFormat.CalendarWeekRule );
			return CalcManagerUtilities.DateAndTimeDateDiff( interval, date1, date2, firstDayOfWeek, firstWeekOfYear );
		}
	}
}
