namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Implementation of Excel IFERROR function.
	/// </summary>
	internal class UltraCalcFunctionIfError : BuiltInFunctionBase
	{
        #region Base Class Overrides

        /// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			// The fallback value is the last argument and is popped first.
			CalculationValue errorValue = numberStack.Pop();
			CalculationValue valueArg = numberStack.Pop();

			object value = valueArg.GetResolvedValue();
			// Only the value argument's resolved value is checked; the fallback is returned
			// unchanged, even when it is itself an error.
			if (value is CalculationErrorValue)
				return errorValue;

			return new CalculationValue(value);
		}

		/// <summary>
		/// Gets the name of this function as it would appear in a calculation reference.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return "iferror";
			}
		}

		/// <summary>
		/// Gets the minimum number of arguments/parameters that this function accepts.
		/// </summary>
		/// <value></value>
		public override int MinArgs 
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Gets the maximum number of arguments/parameters that this function accepts.
		/// </summary>
		/// <value></value>
		public override int MaxArgs
		{
			get 
			{ 
				return 2;
			}
		}

		#endregion //Base Class Overrides
	}
}
