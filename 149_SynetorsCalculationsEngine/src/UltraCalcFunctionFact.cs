/*
 * Computes factorials and double factorials as doubles through the shared Factorial(number, step)
 * loop. Both functions pop one argument, pass on errors, give #NUM! for negatives and truncate to
 * int. An infinite result, a factorial too large for a double, also becomes #NUM!.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionFact : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue argument = numberStack.Pop();
			if (argument.IsError)
				return new CalculationValue(argument.ToErrorValue());

			decimal decimalNum = argument.ToDecimal();
			if (decimalNum < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			// Fractions are dropped, e.g. 4.7 is taken as 4.
			int number = (int)decimalNum;

			double result = Factorial(number);
			if (double.IsInfinity(result))
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			return new CalculationValue(result);
		}


		public override string Name
		{
			get { return "fact"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}

		#region Internals
		internal static double Factorial(int number)
		{
			return Factorial(number, 1);
		}

		/// <summary>
		/// Multiplies number, number-step, and so on while the factor is above 1, e.g. 5 with step
		/// 2 gives 5*3=15 and 6 gives 6*4*2=48; 0 is raised to 1 so 0! and 0!! give 1.
		/// </summary>
		internal static double Factorial(int number, int step)
		{
			if (number == 0)
				number = 1;
			double result = 1;
			for (int i = number; i > 1; i -= step)
			{
				result *= i;
			}
			return result;
		}
		#endregion
	}

	internal class UltraCalcFunctionFactDouble : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue argument = numberStack.Pop();
			if (argument.IsError)
				return new CalculationValue(argument.ToErrorValue());

			decimal decimalNum = argument.ToDecimal();
			if (decimalNum < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			int number = (int)decimalNum;

			// Step 2 makes this the double factorial, e.g. 7 gives 7*5*3=105.
			double result = UltraCalcFunctionFact.Factorial(number, 2);
			if (double.IsInfinity(result))
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			return new CalculationValue(result);
		}
		public override string Name
		{
			get { return "factdouble"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 1; }
		}
	}
}
