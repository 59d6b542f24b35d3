namespace Synetors.Calculations.Engine
{
	internal class UltraCalcFunctionLcm : BuiltInFunctionBase
	{
		public override bool CanParameterBeEnumerable(int parameterIndex)
		{
			return true;
		}

		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue[] arguments = this.GetArguments(numberStack, argumentCount, true);

			// Values are converted by ToInt and negatives give #NUM!; error values are passed on.
			if (arguments[0].IsError)
				return new CalculationValue(arguments[0].ToErrorValue());
			int num1 = arguments[0].ToInt();
			if (num1 < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			if (arguments.Length == 1)
				return new CalculationValue(num1);

			for (int i = 1; i < arguments.Length; i++)
			{
				CalculationValue argument = arguments[i];
				if (argument.IsError)
					return new CalculationValue(argument.ToErrorValue());
				int num2 = argument.ToInt();
				if (num2 < 0)
					return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
				num1 = LCM(num1, num2);
			}

			return new CalculationValue(num1);
		}


		public override string Name
		{
			get { return "lcm"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return int.MaxValue; }
		}

		#region Internals
		internal static int LCM(int num1, int num2)
		{
			// Without this the GCD of 0 and 0 is 0 and the division below would throw.
			if (num1 == 0 && num2 == 0)
				return 0;
			// One operand is divided by the GCD before multiplying, and a result beyond the int
			// range raises an overflow, which gives #NUM!, e.g. 4,6 gives 4/2*6=12.
			return checked((num1 / UltraCalcFunctionGcd.GCD(num1, num2)) * num2);
		}
		#endregion
	}
}
