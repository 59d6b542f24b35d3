using System.Collections.Generic;
using System;




namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionNetWorkDays : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// Holidays are the arguments beyond start and end dates, popped first; an error in any
			// of them is returned.
			CalculationValue[] holidayRefs = GetArguments( numberStack, argumentCount - 2, true );

			Dictionary<DateTime, object> holidays;
			CalculationValue errorValue;
			bool result = UltraCalcFunctionWorkDay.GetHolidayList( holidayRefs, out holidays, out errorValue );
			
			if ( result == false)
				return errorValue; 

			DateTime date1;
			DateTime date2;
			int sign = 1;

			DateTime endDate = numberStack.Pop().ToDateTime();
			date1 = endDate.Date;
			date2 = numberStack.Pop().ToDateTime().Date;
			// Dates are swapped so date2 is the earlier one and the final count is negated.
			if ( date2 > date1 )
			{
				// Make sure date1 <= date2
				sign = -1;
				DateTime tmp = date2;
				date2 = date1;
				date1 = tmp;
			}

			long diff = UltraCalcFunctionDateDiff.DateDiffInvariant( numberStack.Culture, DateInterval.Day, date2, date1 );

			// A1 converts the dates to ordinal values, including the 
			// start date but excluding the end date.  However new .NET 
			// converts dates to ordinal values, including the start 
			// and end dates.  So add 1 to net working days. 
			diff++;

			if ( diff > 0 )
			{
				// Each full week loses two weekend days; 10 days from a Monday makes one week and
				// 3 extra days.
				int weeks = (int)(diff / 7);
				int mod = (int)(diff % 7);
				
				// remove weekends from calculated value
				diff -= weeks * 2;

				switch ( date2.DayOfWeek )
				{
					case DayOfWeek.Monday:
					case DayOfWeek.Tuesday:
					case DayOfWeek.Wednesday:
					case DayOfWeek.Thursday:
					case DayOfWeek.Friday:
					case DayOfWeek.Saturday:
						// if the end date is on or after a weekend,
						// remove tail end weekdays and note the
						// slight difference in .NET date diff calculation 
						// compared to A1
						int weekendDays = 8 - (int)date2.DayOfWeek;

						if ( mod >= weekendDays )
						{
							diff -= Math.Min( 2, weekendDays );
						}
						else if ( mod == ( weekendDays - 1 ) )
						{
							diff -= Math.Min( 1, weekendDays );
						}

						break;
					case DayOfWeek.Sunday:
						// dates w/ sunday end date are problematic
						// note the difference in .NET date diff calculation 
						// compared to A1
						if ( mod >= 1 )
						{
							diff--;
						}
						break;
				}

				// remove user defined holidays from calculated value
				if ( holidays != null )
				{
					foreach ( DateTime personnalHoliday in holidays.Keys )
					{
						// Holidays were de-duplicated and stripped of weekends, so each one inside
						// the range removes one day.
						if ( personnalHoliday >= date2 && personnalHoliday <= date1 )
						{
							diff--;
						}
					}
				}

				diff *= sign;
			}

			return new CalculationValue( diff );
		}

		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
 			return 2 == parameterIndex;
		}

		public	override string	Name
		{
			get
			{
				return "networkdays";
			}
		}

		public	override int	MinArgs
		{
			get
			{
				return 2; 
			}
		}

		public	override int	MaxArgs
		{
			get
			{
				return 3; 
			}
		}

		internal override int ArgCount
		{
			get
			{
 				return 3;
			}
		}
	}
}
