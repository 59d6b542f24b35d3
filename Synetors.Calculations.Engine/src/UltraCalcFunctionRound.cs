/*
 * Implements round with a number, a digit count and an optional rounding style of 0 or 1. Evaluate
 * pops the arguments in reverse order, checks for errors and conversion failures, and passes the
 * number through RoundToExcelDisplayValue. It then delegates to the static Round overloads. The
 * two-argument overload uses style 0, and the three-argument one picks a rounding path from the
 * style and the sign and size of the digit count.
 */
namespace Synetors.Calculations.Engine
{
	#region UltraCalcFunctionRound

	internal class UltraCalcFunctionRound : BuiltInFunctionBase
	{
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            CalculationValue roundStyleVal = null;
            if (argumentCount == 3)
                roundStyleVal = numberStack.Pop();
            CalculationValue numDigitVal = numberStack.Pop();
            CalculationValue numberVal = numberStack.Pop();

            // Errors are checked digit count first, then number, then style, so when several
            // arguments are errors the digit count's error is the one returned.
            if (numDigitVal.IsError)
                return new CalculationValue(numDigitVal.ToErrorValue());

            if (numberVal.IsError)
                return new CalculationValue(numberVal.ToErrorValue());

            if (roundStyleVal != null && roundStyleVal.IsError)
                return new CalculationValue(roundStyleVal.ToErrorValue());

            double numberArg;
            if (!numberVal.ToDouble(out numberArg))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            double numDigitArg;
            if (!numDigitVal.ToDouble(out numDigitArg))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

            numberArg = MathUtilities.RoundToExcelDisplayValue(numberArg);

            double roundStyle = 0;

            if (roundStyleVal != null)
            {
                if (!roundStyleVal.ToDouble(out roundStyle))
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));

                // The style is truncated to an int before the range check, so 1.9 is accepted as
                // style 1 and -0.5 as style 0, while 2 gives a Num error.
                if ((int)roundStyle < 0 || (int)roundStyle > 1)
                    return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Num));
            }

            // The digit count is truncated toward zero in the same way, so round(x, 1.7) rounds to
            // one digit.
            return new CalculationValue(
                Round(numberArg, (int)numDigitArg, (int)roundStyle));

		}

		public override string Name
		{
			get { return "round"; }
		}

		public override int MinArgs
		{
			get { return 2; }
		}

		public override int MaxArgs
		{
			get { return 3; }
		}

        internal static double Round(double number, int power)
        {
            return Round(number, power, 0);
        }
        internal static double Round(double number, int power, int roundStyle)
        {
            // Style 0 with a non-negative count goes to MidpointRoundingAwayFromZero. Every other
            // combination falls through to the scaling or Math.Round paths below.
            if (0 == roundStyle && power >= 0)
                return MathUtilities.MidpointRoundingAwayFromZero(number, power);
            // Other styles use Math.Round, which rounds halves to even and accepts only 0 to 15
            // digits, so other counts are scaled by hand; a negative count does so in either style.
            if (power < 0)
            {
                // For a count of -2, scale is 100, so 1250 becomes 12.5 and passes through
                // RoundToExcelDisplayValue. It is then rounded at zero digits in the same style
                // and multiplied by 100 again.
                double scale = System.Math.Pow(10, -power);
                return Round(MathUtilities.RoundToExcelDisplayValue(number / scale), 0, roundStyle) * scale;
            }
            // Counts from 0 to 15 go straight to Math.Round, which rejects larger counts, so here
            // style 1 rounds halves to even.
            if (power <= 15)
                return System.Math.Round(number, power);
            else
            {
                // Beyond 15 digits the number is multiplied by 10^power, rounded to a whole number
                // and divided back. A count of 20 therefore scales by 1e20 first.
                double powerVal = System.Math.Pow(10, power);
                return System.Math.Round(MathUtilities.RoundToExcelDisplayValue(number * powerVal)) / powerVal;
            }
        }
	}
	#endregion UltraCalcFunctionRound
}
