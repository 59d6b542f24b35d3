/*
 * Returns the date reached by stepping a number of working days forward or back from a start date.
 * Saturdays, Sundays and any holidays from the optional third argument are skipped. Evaluate
 * builds the holiday set with GetHolidayList, then walks one calendar day at a time, testing each
 * with IsWorkDay, until enough working days are counted.
 */
namespace Synetors.Calculations.Engine
{
	using System;
	using System.Collections.Generic; 
	

	internal class UltraCalcFunctionWorkDay : BuiltInFunctionBase
	{
		#region Base class overrides

		
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			Dictionary<DateTime, object> holidays;
			CalculationValue calculationErrorValue;

			// Holidays are read first because they were the last arguments pushed. An error value
			// among them becomes the result.
			if (!GetHolidayList(this.GetArguments(numberStack, argumentCount - 2, true), out holidays, out calculationErrorValue))
				return calculationErrorValue;

			int daysInRange = numberStack.Pop().ToInt32();
			DateTime startDate = numberStack.Pop().ToDateTime().Date;


			int daysDisplacement  = Math.Abs(daysInRange);
			int workDays = 0;

			// With a count of zero the start date comes back unchanged, even on a weekend.
			// Otherwise a Friday start with 1 passes Saturday and Sunday and stops on Monday, and
			// -1 from a Monday stops on the previous Friday.
			if (daysInRange != 0) 
			{
				int step = daysInRange < 0 ? -1 : 1;

				do
				{
					startDate = startDate.AddDays(step);
					workDays += IsWorkDay(startDate, holidays) ? 1 : 0;
				} 
                while (workDays < daysDisplacement);
			}

			return new CalculationValue(startDate);
		}

		/// <summary>
		/// Only the holidays argument, at index 2, may be an enumerable set of values.
		/// </summary>
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return parameterIndex == 2;
		}

		public override string Name
		{
			get { return "workday"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}

		internal override int ArgCount
		{
			get { return 3; }
		}

		#endregion // Base class overrides 

		#region Methods

		

		/// <summary>
		/// Builds a date-keyed set whose values are unused nulls, or returns null when no holidays
		/// were passed, which IsWorkDay accepts. It stops at the first error value and returns
		/// false with it. Weekend dates are dropped because IsWorkDay already excludes them, and
		/// the ContainsKey check keeps duplicate dates from making Dictionary.Add throw.
		/// </summary>
		internal static bool GetHolidayList (CalculationValue[] holidayRefs, out Dictionary<DateTime, object> holidays, out CalculationValue errorValue)
		{
			if (holidayRefs.Length != 0)
			{
				holidays = new Dictionary<DateTime, object>(holidayRefs.Length);

				foreach (CalculationValue holidayRefsValue in holidayRefs)
				{
					if (holidayRefsValue.IsError)
					{
						errorValue = new CalculationValue(holidayRefsValue.ToErrorValue());
						return false;
					}

					DateTime holiday = holidayRefsValue.ToDateTime().Date;

					if (!IsWeekend(holiday))
						if (!holidays.ContainsKey(holiday))
							holidays.Add(holiday, null);
				}
											
			}
			else
                holidays = null;
			
			errorValue = null;
			return true;
		}

		internal static bool IsWeekend(DateTime date)
		{
			return IsWeekend(date.DayOfWeek);
		}

		internal static bool IsWeekend(DayOfWeek dayOfWeek)
		{
			return dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday;
		}

		/// <summary>
		/// A day counts as a working day only if it is neither Saturday, Sunday nor in the holiday
		/// set.
		/// </summary>
		private bool IsWorkDay(DateTime workDay, Dictionary<DateTime, object> holidays)
		{
			if (IsWeekend(workDay))
				return false;

			if (holidays != null)
				if (holidays.ContainsKey(workDay))
					return false;

			return true;
		}

		#endregion // Methods
	}
}
