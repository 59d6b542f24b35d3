/*
 * Computes the multinomial coefficient, the factorial of the arguments' sum divided by the product
 * of their factorials, e.g. 2,3 gives 5!/(2!*3!)=120/12=10.
 */
namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionMultinomial : BuiltInFunctionBase
	{
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue[] arguments = this.GetArguments(numberStack, argumentCount, true);

			int sum = 0;
			double div = 1;
			for (int i = 0; i < arguments.Length; i++)
			{
				CalculationValue argument = arguments[i];
				if (argument.IsError)
					return new CalculationValue(argument.ToErrorValue());
				// Each argument is converted with ToInt, and the loop ends at the first error,
				// which is passed on, or the first negative, which gives #NUM!.
				int num = argument.ToInt();
				if (num < 0)
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
				sum += num;
				div *= UltraCalcFunctionFact.Factorial(num);
			}

			double factResult = UltraCalcFunctionFact.Factorial(sum);

			double result = factResult / div;

			return new CalculationValue(result);
		}


		public override string Name
		{
			get { return "multinomial"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}
	}
}
