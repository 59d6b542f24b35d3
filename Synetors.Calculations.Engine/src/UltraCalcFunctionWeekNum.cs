/*
 * Returns the week of the year that a date falls in. The partial week that opens the year counts
 * as week 1. Weeks start on Sunday for return type 1, the default, or on Monday for type 2, and
 * any other type gives #NUM.
 */
namespace Synetors.Calculations.Engine
{
	using System;

	

	internal class UltraCalcFunctionWeekNum : BuiltInFunctionBase
	{
		#region Base class overrides

		
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int returnType = argumentCount == 2
				? numberStack.Pop().ToInt32()
				: 1;

			DayOfWeek specifiedFirstDayOfWeek;

			switch (returnType)
			{
				case 1:
					specifiedFirstDayOfWeek = DayOfWeek.Sunday;
					break;

				case 2:
					specifiedFirstDayOfWeek = DayOfWeek.Monday;
					break;

				default:
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}


			DateTime date = numberStack.Pop().ToDateTime().Date;
			DateTime firstDayOfYear = new DateTime(date.Year, 1, 1);

			DateTime firstWeekDay = firstDayOfYear;
			// Finds the first day of the year that falls on the chosen weekday, at most six steps
			// after the first of the year.
			while (firstWeekDay.DayOfWeek != specifiedFirstDayOfWeek)
				firstWeekDay = firstWeekDay.AddDays(1);

			int daysBetweenFirstWeekAndDateWeek = (date - firstWeekDay).Days;

			// Integer division truncates toward zero, so dates before firstWeekDay (negative
			// counts down to -6) land in week 1.
			int weekNum = (daysBetweenFirstWeekAndDateWeek / 7) + 1;

			// When the year opens mid-week, that partial week already counts as week 1. For
			// example, if the year starts on a Wednesday and weeks start on Sunday, day 5 gives
			// 0/7+1 = 1, raised here to 2.
			if (firstDayOfYear != firstWeekDay && date >= firstWeekDay)
				weekNum++;

			return new CalculationValue(weekNum);
		}

		public override string Name
		{
			get { return "weeknum"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}

		#endregion // Base class overrides 
	}
}
