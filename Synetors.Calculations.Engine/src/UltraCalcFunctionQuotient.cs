/*
 * Implements quotient with two arguments, popped divisor first, then dividend. Non-numeric input
 * gives a Num error and a zero divisor a Div error.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionQuotient

	internal class UltraCalcFunctionQuotient : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val2 = numberStack.Pop();
			CalculationValue val1 = numberStack.Pop();

			if (val1.IsError)
				return new CalculationValue(val1.ToErrorValue());

			if (val2.IsError)
				return new CalculationValue(val2.ToErrorValue());

			double doubleArg1, doubleArg2;
            if (!val2.ToDouble(out doubleArg1) || !val1.ToDouble(out doubleArg2))            
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));         

			// Past this check, subtracting the remainder leaves an exact multiple of the divisor,
			// so the division yields the integer part truncated toward zero. quotient(7, 2) is (7
			// - 1) / 2 = 3, and quotient(-7, 2) is (-7 + 1) / 2 = -3.
			if (doubleArg1 == 0)
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));          

			// This is the way the quotient function is evaluated in Excel.
			//
			return new CalculationValue((doubleArg2 - doubleArg2 % doubleArg1) / doubleArg1);
		}

		public override string Name
		{
			get { return "quotient"; }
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
	#endregion UltraCalcFunctionQuotient
}
