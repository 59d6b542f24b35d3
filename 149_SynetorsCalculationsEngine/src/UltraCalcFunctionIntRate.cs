using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the INTRATE function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function will returns the interest rate for a fully invested security.</para>
	/// <para class="body">This function takes four or five parameters.</para>
	/// <para class="body">The first parameter is the settlement date of the security.</para>
	/// <para class="body">The second parameter is the maturity date of the security.</para>
	/// <para class="body">The third parameter is the redemption amount per 100 of face value.</para>
	/// <para class="body">The fourth parameter is the amount paid per 100 of face value.</para>
	/// <para class="body">The optional fifth parameter is the day-count basis.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionIntRate : BuiltInFunctionBase
	{
		#region UltraCalcFunctionIntRate

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for INTRATE.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// [1] Check the parameters. TO make this eaiser we will convert some values to specific types.
			double basis = 0.0;
			// Day-count basis is optional and defaults to 0; it is popped first because it is the
			// last argument.
			if ( argumentCount > 4 && ( false == numberStack.Pop().ToDouble(out basis) ) )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			// Only bases 0 to 4 are accepted; a fractional basis such as 1.5 passes this check but
			// matches no branch below and is treated like 3.
			if ( basis < 0 || basis > 4 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double redem, pr;
			if ( false == numberStack.Pop().ToDouble(out redem) ||
				false == numberStack.Pop().ToDouble(out pr) )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}
			
			// Both amounts must be positive; a zero price would otherwise divide by zero in the
			// result.
			if ( pr <= 0 || redem <= 0 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			
			// The maturity date is popped before settlement because it is the later argument.
			CalculationValue mValue = numberStack.Pop();
			DateTime matDate = mValue.ToDateTime();

			CalculationValue sValue = numberStack.Pop();
			DateTime sDate = sValue.ToDateTime();

			// Settlement must precede maturity, which also guarantees a non-zero day count in the
			// result.
			if ( sDate >= matDate )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double days, daysInYear;
			// Bases 0 and 4 count days on a 360-day calendar, US and European method respectively,
			// and use a 360-day year.
			if ( basis == 0 || basis == 4 )
			{
				CalculationValue daysValue = UltraCalcFunctionDays360.EvaluateHelper(sDate, matDate, basis == 4 ? true : false);
				if ( false == daysValue.ToDouble(out days) )
				{
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
				}

				daysInYear = 360;
			}
			else
			{
				// Actual-day bases count calendar days and differ only in the year length used.
				if ( basis == 1 )	
					daysInYear = 365.2422;
				else if ( basis  == 2 )
					daysInYear = 360;
				else
					daysInYear = 365;

				days = matDate.Subtract(sDate).Days;
			}

			// Simple annualised return. Example: price 1000000, redemption 1014420, basis 2 over
			// 94 days gives 0.01442 * 360 / 94 = 0.0552.
			return new CalculationValue( ( ( ( redem - pr ) / pr ) * ( daysInYear / days ) ) );
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name
		{
			get	{ return "intrate"; }
		}
		#endregion Name

		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MinArgs
		{
			get { return 4; }
		}
		#endregion MinArgs

		#region MaxArgs

		/// <summary>
		/// Returns the maximum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MaxArgs
		{
			get { return 5; }
		}
		#endregion MaxArgs

		#endregion //UltraCalcFunctionIntRate
	}
}
