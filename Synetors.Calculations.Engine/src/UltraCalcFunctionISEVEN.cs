using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the ISEVEN function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns TRUE if a specified number is an even number.</para>
	/// <para class="body">This function takes one parameter.</para>
	/// <para class="body">The first parameter is the number you wish to determine evenness for.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionIsEven : BuiltInFunctionBase
	{
		#region UltraCalcFunctionIsEven

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for ISEVEN.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			CalculationValue value = numberStack.Pop();

			// Errors propagate; values that cannot convert give the number error.
			if ( value.IsError ) 
				return new CalculationValue(value.ToErrorValue());

			double d;
			if ( false == value.ToDouble(out d) )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// Flooring first drops the fraction, so 2.5 counts as even and -1.5 floors to -2, also
			// even.
			d = Math.Floor(d);
			return new CalculationValue(d % 2 == 0);
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "iseven"; } }
		#endregion Name

		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MinArgs	{ get { return 1; } }
		#endregion MinArgs

		#region MaxArgs

		/// <summary>
		/// Returns the maximum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MaxArgs	{ get { return 1; } }
		#endregion MaxArgs

		#endregion //UltraCalcFunctionIsEven
	}
}
