/*
 * Rounds a number down to a given count of digits, where the count sets the scale 10^digits: 2
 * digits scales by 100 and -1 digit scales by 0.1. The value is scaled up, passed through
 * RoundToExcelDisplayValue, truncated, scaled back and passed through RoundToExcelDisplayValue
 * again.
 */
using System;

namespace Synetors.Calculations.Engine
{
    
    internal class UltraCalcFunctionRoundDown : BuiltInFunctionBase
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

            int shiftIndex = digitToRound;

            // A negative digit count gives a fraction, so truncation then acts to the left of the
            // decimal point.
            double shiftMultiplier = Math.Pow(10, shiftIndex);

            numberToRound *= shiftMultiplier;


            numberToRound = MathUtilities.RoundToExcelDisplayValue(numberToRound);

            numberToRound = MathUtilities.Truncate(numberToRound);

            numberToRound /= shiftMultiplier;

            numberToRound = MathUtilities.RoundToExcelDisplayValue(numberToRound);
            // Negative zero equals 0 in this comparison, so the assignment turns any -0 into plain
            // 0.
            if (0 == numberToRound)
                numberToRound = 0;

            return new CalculationValue(numberToRound);
        }

        public override string Name
        {
            get { return "rounddown"; }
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
