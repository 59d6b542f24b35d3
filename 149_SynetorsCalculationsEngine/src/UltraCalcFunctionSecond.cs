using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the SECOND function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the second from the specified DateTime value.</para>
	/// <para class="body">This function takes one parameter.</para>
	/// <para class="body">The single parameter is the DateTime value you wish to get the second from.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionSecond : BuiltInFunctionBase
	{
		#region UltraCalcFunctionSecond

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for SECOND.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			CalculationValue dateValue = numberStack.Pop();
			if (dateValue.IsError)
				return new CalculationValue(dateValue.ToErrorValue());

			double d;
			// Empty input or serial zero returns second 0 directly instead of converting to a
			// date.
			if (dateValue.IsNull || dateValue.ToDouble(out d) && d == 0)
				return new CalculationValue(0);

			return new CalculationValue(dateValue.ToDateTime().Second);
		}
		#endregion //Evaluate

		#region Name

		/// <summary>
		/// Returns the name of the function.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the name of this function that must be used in formulas.</para>
		/// </remarks>
		public override string	Name	{ get { return "second"; } }
		#endregion Name

		#region MinArgs

		/// <summary>
		/// Returns the minimum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the minimum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MinArgs { get { return 1; } }
		#endregion MinArgs

		#region MaxArgs

		/// <summary>
		/// Returns the maximum number of arguments that the function requires.
		/// </summary>
		/// <remarks>
		/// <para	class="body">This property returns the maximum number of arguments that the function requires.</para>
		/// </remarks>
		public override int	MaxArgs { get { return 1; } }
		#endregion MaxArgs

		#endregion //UltraCalcFunctionSecond
	}
}
