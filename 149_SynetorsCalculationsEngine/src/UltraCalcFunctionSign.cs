/*
 * Returns -1, 1 or 0 for a negative, positive or zero argument, and passes the error of an error
 * argument through.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionSign : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, Int32 argumentCount)
		{
			var number = numberStack.Pop();

			if (number.IsError)
				return new CalculationValue(number.ToErrorValue());

			var n = number.ToDouble();
			// NaN fails both comparisons below and falls to the zero branch, as does negative
			// zero.
			var result = 0.0;

			if (n < 0)
			{
				result = -1.0;
			}
			else if (n > 0)
			{
				result = 1.0;
			}
			else
			{
				result = 0.0;
			}

			return new CalculationValue(result);
		}

		#region Base Class Overrides

		public override String Name
		{
			get
			{
				return "sign";
			}
		}

		public override Int32 MinArgs
		{
			get
			{
				return 1;
			}
		}

		public override Int32 MaxArgs
		{
			get
			{
				return 1;
			}
		}

		#endregion //Base Class Overrides
	}
}
