/*
 * Implements mod with two arguments, popped divisor first, then dividend. An error in the dividend
 * is reported before one in the divisor. A non-numeric argument gives a Num error and a zero
 * divisor gives a Div error. A nonzero remainder is then moved to the sign of the divisor.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionMod

	internal class UltraCalcFunctionMod : BuiltInFunctionBase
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
            // doubleArg1 receives the divisor from val2 and doubleArg2 the dividend from val1, so
            // the roles are the reverse of the numbering.
            if (!val2.ToDouble(out doubleArg1) || !val1.ToDouble(out doubleArg2))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            if (doubleArg1 == 0) 

                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));                

			// C# % keeps the dividend's sign, so mod(-7, 3) starts here as -1 and the adjustment
			// below adds 3 to give 2. In the same way mod(7, -3) goes from 1 to -2.
			double result = doubleArg2 % doubleArg1;

			// if the result and divisor are of opposite sign...
			int signOfResultRelativeToDivisor = System.Math.Sign(result);
			if (signOfResultRelativeToDivisor != 0 && signOfResultRelativeToDivisor != System.Math.Sign(doubleArg1))
			{
                // ...shift the result by one divisor so it takes the divisor's sign...
                result += doubleArg1;
			}

			// ...and return the updated value.
			return new CalculationValue(result);
            

		}

		public override string Name
		{
			get { return "mod"; }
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
	#endregion UltraCalcFunctionMod
}
