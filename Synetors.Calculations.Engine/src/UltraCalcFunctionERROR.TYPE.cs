using System.Diagnostics;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the ERROR.TYPE function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns an integer based on the error contained in a specified cell.</para>
	/// <para class="body">This function takes one parameter.</para>
	/// <para class="body">The first parameter is the reference to the cell you wish to test for an error.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionErrorType : BuiltInFunctionBase
	{
		#region UltraCalcFunctionErrorType

		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for ERROR.TYPE.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			int result;

			CalculationValue value = numberStack.Pop();

			// Non-error input gives the not-available error rather than a number.
			if ( value.IsError )
			{
				CalculationErrorValue errorValue = value.ToErrorValue();
				// Each error code maps to its spreadsheet number; the codes without a case here
				// fall into the default.
				switch ( errorValue.Code )
				{
					case CalculationErrorCode.Div:
						result = 2;
						break;
					case CalculationErrorCode.Value:
						result = 3;
						break;
					case CalculationErrorCode.Reference:
						result = 4;
						break;
					case CalculationErrorCode.Num:
						result = 6;
						break;
					case CalculationErrorCode.NA:
						result = 7;
						break;
					default:
						// Any other code asserts in debug builds and returns the not-available
						// error otherwise.
						Debug.Assert( false, "Invalid error code" );
						return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA));
				}
			}
			else
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.NA));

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
		public override string	Name { get { return "errortype"; } }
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

		#endregion //UltraCalcFunctionErrorType
	}
}
