/*
 * Implements exp for one argument. An error passes through and non-numeric input gives a Value
 * error. Otherwise the result is e raised to the argument.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionExp

	internal class UltraCalcFunctionExp : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue val = numberStack.Pop();

			if (val.IsError)
				return new CalculationValue(val.ToErrorValue());

			double doubleArg;
			if (!val.ToDouble(out doubleArg))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            double result = System.Math.Exp(doubleArg);

            // Math.Exp overflows to positive infinity for arguments above about 709.78, for
            // example exp(1000). That case is reported as a Value error instead of an infinite
            // number.
            if (double.IsInfinity(result))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));
			
            return new CalculationValue(result);
		}
		
		public override string Name
		{
			get { return "exp"; }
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
	#endregion UltraCalcFunctionExp
}
