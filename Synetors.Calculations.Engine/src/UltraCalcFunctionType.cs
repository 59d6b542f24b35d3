namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Defines the TYPE function.
	/// </summary>
	/// <remarks>
	/// <para class="body">This function returns the data type of a given value.</para>
	/// <para class="body">This function takes one parameter.</para>
	/// <para class="body">The single parameter is the value.</para>
	/// <para class="body">Supported by Excel.</para>
	/// </remarks>
	internal class UltraCalcFunctionType : BuiltInFunctionBase
	{
		#region UltraCalcFunctionType
		
		#region Evaluate

		/// <summary>
		/// Performs the function evaluation for TYPE.
		/// </summary>
		protected override CalculationValue Evaluate( CalculationNumberStack numberStack,
			int argumentCount )
		{
			int result;

			CalculationValue arg = numberStack.Pop();

			// Checks run in this order, so an error wins over any other kind. Codes: 16 error, 4
			// boolean, 2 text, 1 number.
			if ( arg.IsError )
				result = 16;
			else if ( arg.IsBoolean )
				result = 4;
			else if ( arg.IsString )
				result = 2;
			else
			{
				double d;
				// Any value that is not a number, text, boolean or error gives the value error.
				if (!arg.ToDouble(out d))
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

				result = 1;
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
		public override string Name	{ get { return "type"; } }
		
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
		
		#endregion //UltraCalcFunctionType
	}
}
