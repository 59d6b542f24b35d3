using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the DDB function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function will return the declining balance depreciation of an asset.</para>
	/// <para class="body">This function takes four or five parameters.</para>
	/// <para class="body">The first parameter is the cost of the asset.</para>
	/// <para class="body">The second parameter is the salvage value at the end of the life of the asset.</para>
	/// <para class="body">The third parameter is the amortization life.</para>
	/// <para class="body">The fourth parameter is the matchup period - in years - for the depreciation.</para>
	/// <para class="body">The optional fifth parameter is the depreciation factor.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionDDB : BuiltInFunctionBase
	{
		#region UltraCalcFunctionDDB

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for DDB.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// With no fifth argument the factor defaults to 2, giving double-declining balance.
			CalculationValue factorValue;
			if ( argumentCount > 4 )
				factorValue = numberStack.Pop();
			else
				factorValue = new CalculationValue(2.0);

			// Pops follow reverse argument order; all values are taken before validation so the
			// stack is always fully consumed.
			CalculationValue periodValue = numberStack.Pop();
			CalculationValue lifeValue   = numberStack.Pop();
			CalculationValue salvageValue= numberStack.Pop();
			CalculationValue costValue   = numberStack.Pop();

			// Empty arguments give the number error, while values that cannot convert give the
			// value error below.
			if ( factorValue.IsNull ||
				periodValue.IsNull ||
				lifeValue.IsNull ||
				salvageValue.IsNull ||
				costValue.IsNull )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));	
			}

			double factor, period, life, salvage, cost;

			if ( false == factorValue.ToDouble(out factor)		||
				false == periodValue.ToDouble(out period)		||
				false == lifeValue.ToDouble(out life)			||
				false == salvageValue.ToDouble(out salvage)		||
				false == costValue.ToDouble(out cost) )
			{
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			}

			// Book value at the start of the period: cost reduced by (1 - factor/life) per prior
			// period. Example: cost 2400, life 10, factor 2, period 2 gives 2400 * 0.8 = 1920.
			double totalDepreciation = cost * Math.Pow(1 - (factor / life), period - 1);
			// Depreciation for this period is the start value times factor/life; with the example
			// above, 1920 - 1920*0.8 = 384.
			double currentDepreciation = totalDepreciation - (totalDepreciation * (1 - (factor / life)));

			// Depreciation is capped so the book value never falls below salvage, and is zero once
			// it already has.
			if ( salvage > ( totalDepreciation - currentDepreciation ) )
			{
				if ( totalDepreciation - salvage > 0 )
					currentDepreciation = totalDepreciation - salvage;
				else
					currentDepreciation = 0;
			}
			return new CalculationValue(currentDepreciation);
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
			get	{ return "ddb"; }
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

		#endregion //UltraCalcFunctionDDB
	}
}
