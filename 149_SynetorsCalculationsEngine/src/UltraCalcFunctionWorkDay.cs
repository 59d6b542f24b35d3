/*
 * Finds the date a given number of working days before or after a start date, skipping Saturdays,
 * Sundays and an optional holiday list. Evaluate first pops the holiday arguments and turns them
 * into a set through GetHolidayList, which networkdays also uses. It then pops the day count and
 * the start date and walks one calendar day at a time in the count's direction until enough
 * working days have passed.
 */
using System;
using System.Collections.Generic;




namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionWorkDay : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack, int argumentCount )
		{
			// The holidays are the optional third argument, so they are on top of the stack; with
			// two arguments the count asked for is zero.
			CalculationValue[] holidayRefs = GetArguments( numberStack, argumentCount - 2, true );
			Dictionary<DateTime, object> holidays;

            

			CalculationValue errorValue;
			bool result = UltraCalcFunctionWorkDay.GetHolidayList( holidayRefs, out holidays, out errorValue);
			
			if ( result == false)
				return errorValue; 

			int count = numberStack.Pop().ToInt32();
			DateTime startDate = numberStack.Pop().ToDateTime().Date;

			DateTime tempDate = startDate;
			
			int countToFind = Math.Abs( count );
			int foundWorkDay = 0;
			int dayIncrement;

			// if count is 0, just return the start date.
			if ( count != 0 ) 
			{
                dayIncrement = count < 0 ? -1 : 1;

				// The start date itself is never counted: from a Friday with count 1 the walk
				// passes Saturday and Sunday and stops on Monday.
				do
				{
					tempDate = tempDate.AddDays( dayIncrement );
					foundWorkDay += IsWorkDay( tempDate, holidays ) ? 1 : 0;
				} while ( foundWorkDay < countToFind );
			}
			
			
			
			return new CalculationValue( tempDate );
		}

		/// <summary>
		/// Only the third parameter, the holiday list, may be given as a range of several values.
		/// </summary>
		public override bool CanParameterBeEnumerable( int parameterIndex )
		{
 			return 2 == parameterIndex;
		}

		private bool IsWorkDay( DateTime workDay, Dictionary<DateTime, object> holidays )
		{
			if ( IsWeekend( workDay ) )
				return false;
			if ( holidays != null && holidays.ContainsKey( workDay ) )
				return false;
			return true;
		}

		public	override string	Name
		{
			get
			{
				return "workday";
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

		/// <summary>
		/// Returns false with the first error value found among the holidays. Weekend holidays are
		/// dropped because IsWorkDay already excludes weekends, and duplicates are stored once,
		/// using the dictionary as a set with null values. An empty list yields a null set, which
		/// IsWorkDay treats as having no holidays.
		/// </summary>
		internal static bool GetHolidayList( CalculationValue[] holidayRefs, out Dictionary<DateTime, object> holidays, out CalculationValue errorValue )
		{
			if ( holidayRefs.Length > 0 )
			{
				holidays = new Dictionary<DateTime, object>( holidayRefs.Length );

				foreach ( CalculationValue holidayRef in holidayRefs )
				{
					if ( holidayRef.IsError )
					{
						errorValue = new CalculationValue( holidayRef.ToErrorValue() );
						return false;
					}
					
					DateTime holidayDate = holidayRef.ToDateTime().Date;
					if ( !IsWeekend( holidayDate ) && !holidays.ContainsKey( holidayDate ) )
						holidays.Add( holidayDate, null );
				}
			}
			else
			{
				holidays = null;
			}

			errorValue = null;
			return true;
		}

		internal static bool IsWeekend( DateTime date )
		{
			return IsWeekend( date.DayOfWeek );
		}

        internal static bool IsWeekend(DayOfWeek dayOfWeek)
        {
            return dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday;
        }
	}
}
