namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionCombin : BuiltInFunctionBase
	{
		/// <summary>
		/// The first pop is k (the second argument), the second is n.
		/// </summary>
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue argument = numberStack.Pop();
			if (argument.IsError)
				return new CalculationValue(argument.ToErrorValue());
			decimal decimalNum = argument.ToDecimal();

			argument = numberStack.Pop();
			if (argument.IsError)
				return new CalculationValue(argument.ToErrorValue());
			decimal n = argument.ToDecimal();

			int k = (int)decimalNum;
			int number = (int)n;

			// Raw decimals are tested for sign so values such as -0.5, which truncate to 0, still
			// give #NUM!.
			if (n < 0 || decimalNum < 0 || number < k)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double result1 = UltraCalcFunctionFact.Factorial(number);
			double result2 = UltraCalcFunctionFact.Factorial(k);
			int number3 = number - k;
			double result3 = UltraCalcFunctionFact.Factorial(number3);
			// Computed as n!/(k!(n-k)!) in double, e.g. 5,2 gives 120/(2*6)=10; large n overflows
			// to infinity and the division then yields NaN or infinity instead of #NUM!.
			double result = result1 / (result2 * result3);

			CalculationValue resultCalc = new CalculationValue(result);
			return resultCalc;
		}


		public override string Name
		{
			get { return "combin"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}
	}
}
