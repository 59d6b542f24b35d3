/*
 * Truncates a number to a given count of decimal digits by scaling it with a power of ten,
 * truncating the scaled value and scaling back, with MathUtilities.RoundToExcelDisplayValue
 * applied before the truncation and again after the division.
 */
using System;

namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionRoundDown : BuiltInFunctionBase
	{
		/// <summary>
		/// Evaluates the function
		/// </summary>
		/// <param name="numberStack">The number stack.</param>
		/// <param name="argumentCount">The argument count.</param>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, Int32 argumentCount)
		{
			// The digit count is the second argument but sits on top of the stack, so it is popped
			// before the number itself.
			var num1 = numberStack.Pop();

			if (num1.IsError)
				return new CalculationValue(num1.ToErrorValue());

			var num1Num = num1.ToInt();

			var num2 = numberStack.Pop();

			if (num2.IsError)
				return new CalculationValue(num2.ToErrorValue());

			var num2Num = num2.ToDouble();

			var p = num1Num;
			// For 3.14159 with 2 digits, n is 100, the scaled 314.159 truncates to 314 and divides
			// back to 3.14; a digit count of -1 makes n 0.1, so 1234 becomes 1230.
			var n = Math.Pow(10, p);

			num2Num *= n;

			num2Num = MathUtilities.RoundToExcelDisplayValue(num2Num);
			num2Num = MathUtilities.Truncate(num2Num);
			num2Num /= n;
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
				return "rounddown";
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
