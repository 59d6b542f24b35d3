namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionPower

	internal class UltraCalcFunctionPower : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val2 = numberStack.Pop();
			CalculationValue val1 = numberStack.Pop();

			if (val1.IsError)
				return new CalculationValue(val1.ToErrorValue());

			if (val2.IsError)
				return new CalculationValue(val2.ToErrorValue());

			double base1, power;
            if (!val2.ToDouble(out power) || !val1.ToDouble(out base1))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

			// A zero base is handled before Math.Pow, which would return 1 for 0^0 and positive
			// infinity for 0^-1. Here power(0, 0) gives a Num error and power(0, -1) a Div error,
			// while a positive exponent still reaches Math.Pow and gives 0.
			if (base1 == 0)
			{
				if (power == 0)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
				
				// division with 0
				if (power < 0)                    
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));
				
			}

			return new CalculationValue(System.Math.Pow(base1, power));
		}

		public override string Name
		{
			get { return "power"; }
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
	#endregion UltraCalcFunctionPower
}
