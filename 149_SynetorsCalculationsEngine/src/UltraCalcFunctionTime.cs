using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the TIME function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the time as a number of ticks.</para>
	/// <para class="body">This function takes three parameters.</para>
	/// <para class="body">The first parameter is the number of hours.</para>
	/// <para class="body">The second parameter is the number of minutes.</para>
	/// <para class="body">The third parameter is the number of seconds.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionTime : BuiltInFunctionBase
	{
		#region UltraCalcFunctionTime

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for TIME.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Stack order is reversed: seconds, minutes, then hours.
			CalculationValue secondValue	= numberStack.Pop();
			CalculationValue minuteValue	= numberStack.Pop();
			CalculationValue hourValue		= numberStack.Pop();

			// Errors are returned in argument order so the first failing argument is reported.
			if ( hourValue.IsError )	return hourValue;
			if ( minuteValue.IsError)	return minuteValue;
			if ( secondValue.IsError)	return secondValue;

			int second = secondValue.ToInt32();
			int minute = minuteValue.ToInt32();
			int hour   = hourValue.ToInt32();

			// Each part is limited to 32767, matching the spreadsheet's accepted range; negatives
			// give the number error.
			int maximum = 32767;

			if ( second < 0 || minute < 0 || hour < 0 || maximum < second || maximum < minute || maximum < hour )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			
			// Overflow carries upward and whole days are dropped. Example: 0h 0m 3725s becomes 1h
			// 2m 5s; 25 hours becomes 1.
			minute += (second / 60);
			second %= 60;
			hour += (minute / 60);
			minute %= 60;
			hour %= 24;

			DateTime dt = new DateTime(1, 1, 1, hour, minute, second);

			// The result is ticks from the start of day one, not a fraction of a day.
			return new CalculationValue(dt.Ticks);
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "time"; } }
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

		#endregion //UltraCalcFunctionTime
	}
}
