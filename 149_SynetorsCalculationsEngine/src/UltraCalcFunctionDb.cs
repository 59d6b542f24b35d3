using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the DB function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function will return the declining balance depreciation of an asset.</para>
	/// <para class="body">This function takes four or five parameters.</para>
	/// <para class="body">The first parameter is the cost of the asset.</para>
	/// <para class="body">The second parameter is the salvage value at the end of the life of the asset.</para>
	/// <para class="body">The third parameter is the amortization life.</para>
	/// <para class="body">The fourth parameter is the matchup period - in years - for the depreciation.</para>
	/// <para class="body">The optional fifth parameter is the number of months in the first year whose value should be between 1 and 12.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionDB : BuiltInFunctionBase
	{
		#region UltraCalcFunctionDB

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for DB.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// The optional month count defaults to a full first year of 12 months; it is only on
			// the stack when a fifth argument was given.
			int month = 12;

			if ( argumentCount > 4 )
				month = numberStack.Pop().ToInt32();

			// Period and month are truncated to integers, while life stays fractional so the rate
			// root uses the exact value.
			int period = numberStack.Pop().ToInt32();

			if ( period <= 0 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double life;

			if ( false == numberStack.Pop().ToDouble(out life) || life <= 0 )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			double salvage, cost;

			if ( false == numberStack.Pop().ToDouble(out salvage)	||
				false == numberStack.Pop().ToDouble(out cost) )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			// Fixed rate is rounded to three decimals before use, as the spreadsheet does.
			// Example: cost 1000000, salvage 100000, life 6 gives 1 - 0.1^(1/6) = 0.319 after
			// rounding.
			double rate = Math.Round(1 - (Math.Pow(salvage / cost, 1 / life)), 3);

			// A partial first year pushes the last partial year into period life + 1, which is
			// only allowed when the first year had fewer than 12 months.
			if ( period > life + 1 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			else if ( period == life + 1 && month == 12 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double result = 0, tempTotal = 0, assetValue = cost;

			// Each period depreciates the balance left after the earlier ones, so the loop must
			// run from period 1 up to the requested one; only the last result is returned.
			for ( int i = 1; i <= period; i++ )
			{
				// The first year is prorated by its months, and the extra year life + 1 takes the
				// remaining 12 - month months.
				if ( i == 1 )
					result = assetValue * rate * ( month / 12.0 );
				else if ( i == life + 1 && month < 12 )
					result = assetValue * rate * ( 12 - month ) / 12.0;
				else
					result = assetValue * rate;

				// tempTotal accumulates the running total but is not read afterwards.
				tempTotal += result;
				assetValue -= result;
			}

			return new CalculationValue(result);
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string Name
		{
			get	{ return "db"; }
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

		#endregion //UltraCalcFunctionDB
	}
}
