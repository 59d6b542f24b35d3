/*
 * Implements the ^ operator with exactly two arguments. After error pass-through, both operands
 * must convert to double or a Value error results; the result is Math.Pow(left, right), so 2 ^ 3
 * pops 3 into d1 and 2 into d2 and gives 8. NaN and infinity from Math.Pow are returned as
 * numbers.
 */
using System;

namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionExpon : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue value1 = numberStack.Pop();
            CalculationValue value2 = numberStack.Pop();

            if (value2.IsError)
                return new CalculationValue(value2.ToErrorValue());

            if (value1.IsError)
                return new CalculationValue(value1.ToErrorValue());

            double d2, d1;
            if (!value1.ToDouble(out d1) || !value2.ToDouble(out d2))
                return new CalculationValue(new CalculationErrorValue(CalculationErrorCode.Value));

            return new CalculationValue(Math.Pow(d2, d1));
        }

        public override string Name
        {
            get { return "^"; }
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
