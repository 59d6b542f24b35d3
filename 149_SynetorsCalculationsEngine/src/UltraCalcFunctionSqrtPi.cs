/*
 * Returns the square root of pi times its argument, or a #NUM! error for a negative argument.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionSqrtPi : BuiltInFunctionBase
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

			var num = number.ToDouble();

			if (num < 0)
			    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// For 1 the result is about 1.7725 and for 4 about 3.5449, while 0 gives 0. The
			// negative check above keeps Math.Sqrt from ever seeing a value it would turn into
			// NaN.
			var result = Math.Sqrt(Math.PI * num);
			return new CalculationValue(result);
		}

		#region Base Class Overrides

		public override String Name
		{
			get
			{
				return "sqrtpi";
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
