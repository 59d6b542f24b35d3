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

			int number3 = number - k;
			// Computed as a running product of (n-m+i)/i for i = 1..m, where m = min(k, n-k),
			// e.g. 5,2 gives (4/1)*(5/2)=10; this avoids forming n! so large n stays finite.
			int m = k < number3 ? k : number3;
			double result = 1.0;
			for (int i = 1; i <= m; i++)
				result = result * (number - m + i) / i;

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
