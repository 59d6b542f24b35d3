using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines DATE function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns a date from the specified year, month and day.</para>
	/// <para class="body">This function takes three parameters.</para>
	/// <para class="body">The first parameter provides the year - if the year is less than 1900 then 1900 will be added to the value.</para>
	/// <para class="body">The second parameter provides the month - months beyond 12 roll over into the following years.</para>
	/// <para class="body">The third parameter provides the day - days beyond the end of the month roll over into the following months.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionDate : BuiltInFunctionBase
	{
		#region UltraCalcFunctionDate

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for DATE.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Arguments come off the stack in reverse order: day, month, then year.
			CalculationValue dayValue	= numberStack.Pop();
			CalculationValue monthValue	= numberStack.Pop();
			CalculationValue yearValue	= numberStack.Pop();

			double d;

			// An incoming error is passed on unchanged, checked year first so the earliest bad
			// argument wins.
			if ( yearValue.IsError)		return yearValue;

			if ( yearValue.ToDouble(out d) == false )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			// Fractional parts are floored, so 2.9 counts as 2 and -0.5 as -1.
			int year = (int)Math.Floor(d);

			if ( monthValue.IsError)	return monthValue;

			if ( monthValue.ToDouble(out d) == false )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			int month = (int)Math.Floor(d);

			if ( dayValue.IsError )		return dayValue;

			if ( dayValue.ToDouble(out d) == false )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			int day = (int)Math.Floor(d);

			// Years below 1900 are offsets from 1900, so 108 means 2008.
			if ( year < 1900 )
				year += 1900;

			// Repeatedly carries surplus months into years and surplus days into months until the
			// day fits. Example: 2008, month 14, day 35 becomes 2009-02-35, then 2009-03-07.
			while ( true )
			{
				// Adjust the year.
				int adjMo = month - 1;

				// Floored division makes months above 12 carry forward and month 0 or negative
				// roll back into earlier years.
				int yearOffset = adjMo / 12;
				if ( adjMo % 12 < 0 )
					yearOffset--;
				if ( yearOffset != 0 )
				{
					year += yearOffset;
					month = adjMo - yearOffset * 12 + 1;
				}

				// Checked inside the loop because DaysInMonth throws for years outside 1 to 9999;
				// a year below 1900 may still grow as days carry, so it is checked after the loop.
				if ( year < 1 || year >= 10000 )
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

				int daysInMonth = DateTime.DaysInMonth(year, month);

				if ( day > daysInMonth)
				{
					day -= daysInMonth;
					month++;
				}
				else
					break;
			}

			// Still below 1900 after the offset means the year was negative, which is rejected.
			if ( year < 1900 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			if ( year >= 10000 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// Day 0 or a negative day rolls backwards from the first of the month; results before
			// 1900 are rejected.
			DateTime dtResult = new System.DateTime(year, month, 1);
			if ( day < 1 && dtResult.Subtract(new DateTime(1900, 1, 1)).TotalDays < 1 - (double)day )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			dtResult = dtResult.AddDays((double)day - 1);
			return new CalculationValue(dtResult);
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "date"; } }
		#endregion Name

		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MinArgs { get { return 3; } }
		#endregion MinArgs

		#region MaxArgs

		/// <summary>
		/// Returns the maximum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MaxArgs { get { return 3; } }
		#endregion MaxArgs

		#endregion //UltraCalcFunctionDate
	}
}
