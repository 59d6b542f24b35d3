using System;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines DATEVALUE function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function converts a date in the form of text to a DateTime value.</para>
	/// <para class="body">This function takes one parameter.</para>
	/// <para class="body">The only parameter is the Date specified as text.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionDateValue : BuiltInFunctionBase
	{
		#region UltraCalcFunctionDateValue

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for DATEVALUE.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			// Text is parsed with the value's own culture, so the same string may yield different
			// dates under different cultures.
			CalculationValue	value = numberStack.Pop();
			DateTime			result;

			// Any text that does not parse becomes the value error rather than throwing.
			if ( value.ToDateTimeHelper(value.Culture, out result) == false )
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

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
		public override string	Name	{ get { return "datevalue"; } }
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

		#endregion //UltraCalcFunctionDateValue
	}
}
