namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the SLN function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function will return the straight-line depreciation of an asset.</para>
	/// <para class="body">This function takes three parameters.</para>
	/// <para class="body">The first parameter is the cost of the asset.</para>
	/// <para class="body">The second parameter is the salvage value at the end of the life of the asset.</para>
	/// <para class="body">The third parameter is the amortization life.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionSLN : BuiltInFunctionBase
	{
		#region UltraCalcFunctionSLN

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for SLN.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Pops run in reverse argument order: life, then salvage, then cost. Only a zero life
			// is an error; a negative life gives a negative depreciation instead.
			double life;
			if ( false == numberStack.Pop().ToDouble(out life) )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// A zero life returns the divide error rather than letting the division produce
			// infinity.
			if ( life == 0 )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

			double salvage, cost;
			if ( false == numberStack.Pop().ToDouble(out salvage)	||
				false == numberStack.Pop().ToDouble(out cost) )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			}

			// Straight-line amount per period. Example: cost 30000, salvage 7500, life 10 gives
			// 2250.
			return new CalculationValue((cost - salvage) / life);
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
			get	{ return "sln"; }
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
			get { return 3; }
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
			get { return 3; }
		}
		#endregion MaxArgs

		#endregion //UltraCalcFunctionSLN
	}
}
