/*
 * Rounds a number away from zero at a given count of decimal digits: the sign is set aside, the
 * magnitude is scaled by a power of ten, raised with Math.Ceiling, scaled back, and then the sign
 * is restored.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionRoundUp : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, Int32 argumentCount)
		{
			// The digit count was pushed last, so it comes off the stack before the number.
			var num1 = numberStack.Pop();

			if (num1.IsError)
				return new CalculationValue(num1.ToErrorValue());

			var num1Num = num1.ToInt();

			var num2 = numberStack.Pop();

			if (num2.IsError)
				return new CalculationValue(num2.ToErrorValue());

			var num2Num = (Double)num2.ToDouble();

			// Zero, including negative zero, counts as positive here. For -2.341 with 1 digit, x
			// is -1, 23.41 rounds up to 24, and the result is -2.4; with -2 digits, 1234 gives
			// 12.34, then 13, then 1300.
			var x = num2Num >= 0.0 ? 1 : -1;
			num2Num = Math.Abs(num2Num);

			// handle negative powers
			var p = num1Num;
			var n = Math.Pow(10, p);

			num2Num *= n;

			num2Num = MathUtilities.RoundToExcelDisplayValue(num2Num);

			// round the value up to the nearest 1
			num2Num = Math.Ceiling(num2Num);

			num2Num /= n;
			num2Num *= x;
		    
			num2Num = MathUtilities.RoundToExcelDisplayValue(num2Num);

			// avoid returning -0
			if (num2Num == 0.0)
				num2Num = 0.0;
		    
			return new CalculationValue(num2Num);
		}

		#region Base Class Overrides

		public override String Name
		{
			get
			{
				return "roundup";
			}
		}

		public override Int32 MinArgs
		{
			get
			{
				return 2;
			}
		}

		public override Int32 MaxArgs
		{
			get
			{
				return 2;
			}
		}

		#endregion //Base Class Overrides
	}
}
