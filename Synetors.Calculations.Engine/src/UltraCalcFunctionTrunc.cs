/*
 * Implements trunc with a number and an optional digit count, which is popped first because it was
 * pushed last. The number is scaled by 10^digits, cut toward zero and scaled back. Without a
 * count, digits stays 0 and the power is 1.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionTrunc

	internal class UltraCalcFunctionTrunc : BuiltInFunctionBase
	{
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			int digits = 0;
			if( argumentCount == 2 )
			{
				CalculationValue digitsVal = numberStack.Pop();
				if (digitsVal.IsError)
					return new CalculationValue(digitsVal.ToErrorValue());

				// The digit count may be negative: trunc(1234, -2) uses power 0.01, so 12.34 is
				// cut to 12 and divided back to 1200.
				digits = digitsVal.ToInt32();
			}

			CalculationValue val = numberStack.Pop();
			if (val.IsError)
				return new CalculationValue(val.ToErrorValue());

			double doubleArg;
			if (!val.ToDouble(out doubleArg))

				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

			double power = System.Math.Pow(10, digits);

			// Positive values are floored and negative ones ceilinged, so trunc(-2.7) gives -2.
			// trunc(3.456, 2) scales to about 345.6, cuts to 345 and returns 3.45.
			double doubleVal = doubleArg * power;
			// truncates a number to an integer without rounding.
			doubleVal = (doubleVal >= 0) ? System.Math.Floor(doubleVal) : System.Math.Ceiling(doubleVal);
			doubleVal = doubleVal / power;
			return new CalculationValue(doubleVal );
		}

		public override string Name
		{
			get { return "trunc"; }
		}

		public override int MinArgs
		{
			get { return 1; }
		}

		public override int MaxArgs
		{
			get { return 2; }
		}
	}
	#endregion UltraCalcFunctionTrunc
}
