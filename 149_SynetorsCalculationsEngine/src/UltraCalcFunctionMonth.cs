using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the MONTH function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the month from the specified DateTime value.</para>
	/// <para class="body">This function takes one parameter.</para>
	/// <para class="body">The single parameter is the DateTime value you wish to get the month from.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionMonth : BuiltInFunctionBase
	{
		#region UltraCalcFunctionMonth

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for MONTH.
		/// </summary>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack,
			int argumentCount)
		{
			CalculationValue dateValue = numberStack.Pop();

			if (dateValue.IsError)
				return new CalculationValue(dateValue.ToErrorValue());

			double d;
			// Empty input or serial zero gives month 1, matching the spreadsheet's day-zero date
			// in January.
			if (dateValue.IsNull || dateValue.ToDouble(out d) && d == 0)
				return new CalculationValue(1);

			DateTime date = dateValue.ToDateTime();

			// We don't want to use ToDouble and then come up with the nearest date.
			// Consider a value of 0.99999. 99.99% of the day has passed. We should
			// return 2, not 1. Similarly for date - using ToDouble it would compute
			// it to the nearest date so we may return the day for the wrong date.
			//
			return new CalculationValue(date.Month);
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string Name { get { return "month"; } }
		#endregion Name

		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
		/// </remarks>
		public override int MinArgs { get { return 1; } }
		#endregion MinArgs

		#region MaxArgs

		/// <summary>
		/// Returns the maximum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
		/// </remarks>
		public override int MaxArgs { get { return 1; } }
		#endregion MaxArgs

		#endregion //UltraCalcFunctionMonth
	}
}
