namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the SYD function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function will return the sum-of-years digits depreciation of an asset.</para>
	/// <para class="body">This function takes four parameters.</para>
	/// <para class="body">The first parameter is the cost of the asset.</para>
	/// <para class="body">The second parameter is the salvage value at the end of the life of the asset.</para>
	/// <para class="body">The third parameter is the amortization life.</para>
	/// <para class="body">The fourth parameter is the matchup period - in years - for the depreciation.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionSYD : BuiltInFunctionBase
	{
		#region UltraCalcFunctionSYD

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for SYD.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Arguments come off the stack in reverse order, so the last formula argument (period)
			// is popped first and cost last. Period is truncated to an integer by ToInt32 before
			// the range check.
			int period = numberStack.Pop().ToInt32();

			if ( period <= 0 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// Life must be at least 1; besides matching the spreadsheet rule, this keeps the
			// divisor life * (life + 1) from being zero.
			int life = numberStack.Pop().ToInt32();

			if ( life <= 0 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double salvage, cost;

			if ( false == numberStack.Pop().ToDouble(out salvage)	||
				false == numberStack.Pop().ToDouble(out cost)	)
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			// Sum-of-years digits: the remaining-life weight (life - period + 1) over the digit
			// sum life*(life+1)/2. Example: cost 30000, salvage 7500, life 10, period 1 gives
			// 22500 * 10 * 2 / 110 = 4090.91.
			double result = ( cost - salvage )
				* ( life - period + 1 ) * 2
				/ ( life * ( life + 1 ) );

			// A period beyond life is not rejected here, so it yields zero or a negative amount
			// rather than an error.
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
		public override string	Name
		{
			get	{ return "syd"; }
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
			get { return 4; }
		}
		#endregion MaxArgs

		#endregion //UltraCalcFunctionSYD
	}
}
