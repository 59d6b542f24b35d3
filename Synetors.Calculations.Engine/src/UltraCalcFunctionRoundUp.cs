/*
 * Rounds a number away from zero to a given count of digits. The sign is set aside and the
 * magnitude is scaled by 10^digits, passed through RoundToExcelDisplayValue, raised with
 * Math.Ceiling, scaled back and given its sign again. For example, -2.31 with 1 digit becomes
 * 23.1, then 24, then 2.4 and finally -2.4.
 */
using System;

namespace Synetors.Calculations.Engine
{
    
    internal class UltraCalcFunctionRoundUp : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The digit count is the last argument, so it is popped before the number.
            CalculationValue digitsValue = numberStack.Pop();
            if (digitsValue.IsError)
                return new CalculationValue(digitsValue.ToErrorValue());

            int digitToRound = digitsValue.ToInt();

            CalculationValue numberToRoundValue = numberStack.Pop();
            if (numberToRoundValue.IsError)
                return new CalculationValue(numberToRoundValue.ToErrorValue());

            double numberToRound = numberToRoundValue.ToDouble();

            // Zero counts as positive. Taking the ceiling of the magnitude makes negatives move
            // away from zero, whereas Math.Ceiling on a negative value would move it toward zero.
            int sign = numberToRound >= 0 ? 1 : -1;

            numberToRound = Math.Abs(numberToRound);

            int shiftIndex = digitToRound;

            double shiftMultiplier = Math.Pow(10, shiftIndex);

            numberToRound *= shiftMultiplier;

            numberToRound = MathUtilities.RoundToExcelDisplayValue(numberToRound);

            numberToRound = Math.Ceiling(numberToRound);

            numberToRound /= shiftMultiplier;

            numberToRound *= sign;


            numberToRound = MathUtilities.RoundToExcelDisplayValue(numberToRound);
            // A tiny negative input whose magnitude rounds to 0 ends up as 0 times -1, which is
            // -0; this assignment makes it plain 0.
            if (0 == numberToRound)
                numberToRound = 0;

            return new CalculationValue(numberToRound);				
        }

        public override string Name
        {
            get { return "roundup"; }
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
