using System;
using System.Collections.Generic;

namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// UltraCalcFunctionChoose
	/// </summary>
	[OneBasedArgumentNumbering(1)]
	internal class UltraCalcFunctionChoose : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			var evaluatedArguments = new List<CalculationValue>();

			// Pops every choice, inserting each at the front so the list keeps argument order, and
			// leaves the selector, the first argument, for last.
			for(int i = 0; i < argumentCount-1; ++i)
				evaluatedArguments.Insert(0, numberStack.Pop());

			var selectorArgument = numberStack.Pop();

			if (selectorArgument.IsError)
				return new CalculationValue(selectorArgument.ToErrorValue());

			double doubleSelector;
			if (!selectorArgument.ToDouble(out doubleSelector))
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			// convert the value to an int32 by rounding down
			int intSelector = (int)Math.Floor(doubleSelector);

			// the selector must refer to one of the values
			if (intSelector < 1 || evaluatedArguments.Count < intSelector)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			// return the specified item
			return evaluatedArguments[intSelector - 1];
		}

		#region Base Class Overrides

		/// <summary>
		/// Gets the name of this function as it would appear in a calculation reference.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return "choose";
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
				return int.MaxValue;
			}
		}

		#endregion //Base Class Overrides
	}
}
