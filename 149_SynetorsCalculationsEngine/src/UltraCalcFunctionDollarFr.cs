/*
 * Converts dollar prices between a decimal form and a fractional form, where the digits after the
 * point hold a numerator over a given denominator. Both functions pop the denominator first,
 * because it is the second argument. They truncate it to an int and give #NUM! for a negative and
 * #DIV/0! for zero. The price's whole part is kept, and only its fraction is scaled by the
 * denominator and by the power of ten from CalculateBase, which both directions use.
 */
namespace Synetors.Calculations.Engine
{
	using System;



	internal class UltraCalcFunctionDollarFr : BuiltInFunctionBase
	{
		#region Base member overrides
		#region Evaluate
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue arg1 = numberStack.Pop();
			if (arg1.IsError)
				return new CalculationValue(arg1.ToErrorValue());
			decimal decimalNum = arg1.ToDecimal();
			if (decimalNum < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			// Truncation happens before the zero test, so a denominator such as 0.5 also gives
			// #DIV/0!.
			int fraction = (int)decimalNum;
			if (fraction == 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

			arg1 = numberStack.Pop();
			if (arg1.IsError)
				return new CalculationValue(arg1.ToErrorValue());
			double doubleNum = arg1.ToDouble();
			
			double integer = MathUtilities.Truncate(doubleNum);
			double decimalVal = doubleNum - integer;

			decimalVal *= fraction;

			// The fraction times the denominator becomes a numerator written after the point, e.g.
			// 1.125 with 16 gives 0.125*16=2, and 2/100 gives 1.02.
			double result = CalculateBase(fraction);
			
			decimalVal /= result;

			doubleNum = integer + decimalVal;

			CalculationValue resultCalc = new CalculationValue(doubleNum);
			return resultCalc;
		}

		/// <summary>
		/// Rounds log10 of the denominator to get a power of ten, and multiplies by 10 once more if
		/// that is still smaller, e.g. for 16, log10 1.2 rounds to 1, and 10 is below 16, so 100; 4
		/// gives 10.
		/// </summary>
		internal static double CalculateBase(int denominator)
		{
			double stage = Math.Log10(denominator);
			double roundedStage = Math.Round(stage);
			double result = Math.Pow(10, roundedStage);
			if (result < denominator)
				result *= 10;
			double roundedResult = Math.Round(result, 0);
			return roundedResult;
		}
		#endregion	//Evaluate

		#region Name
		public override string Name
		{ get { return "dollarfr"; } }
		#endregion	//Name

		#region MinArgs
		public override int MinArgs
		{ get { return 2; } }
		#endregion	//MinArgs

		#region MaxArgs
		public override int MaxArgs
		{ get { return 2; } }
		#endregion	//MaxArgs
		#endregion
	}

	internal class UltraCalcFunctionDollarDe : BuiltInFunctionBase
	{
		#region Base member overrides

		#region Evaluate
		protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
		{
			CalculationValue arg1 = numberStack.Pop();
			if (arg1.IsError)
				return new CalculationValue(arg1.ToErrorValue());
			decimal decimalNum = arg1.ToDecimal();
			if (decimalNum < 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
			int fraction = (int)decimalNum;
			if (fraction == 0)
				return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Div));

			arg1 = numberStack.Pop();
			if (arg1.IsError)
				return new CalculationValue(arg1.ToErrorValue());
			double doubleNum = arg1.ToDouble();
			
			double integer = MathUtilities.Truncate(doubleNum);
			double decimalVal = doubleNum - integer;

			// Reverses dollarfr, e.g. 1.02 with 16 gives 0.02/16*100 = 0.125, so 1.125.
			decimalVal /= fraction;

			double result = UltraCalcFunctionDollarFr.CalculateBase(fraction);
			
			decimalVal *= result;

			doubleNum = integer + decimalVal;

			CalculationValue resultCalc = new CalculationValue(doubleNum);
			return resultCalc;
		}
		#endregion	//Evaluate

		#region Name
		public override string Name
		{ get { return "dollarde"; } }
		#endregion	//Name

		#region MinArgs
		public override int MinArgs
		{ get { return 2; } }
		#endregion	//MinArgs

		#region MaxArgs
		public override int MaxArgs
		{ get { return 2; } }
		#endregion	//MaxArgs

		#endregion	//Base member overrides
	}
}
