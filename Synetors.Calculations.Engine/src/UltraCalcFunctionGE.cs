/*
 * Implements >= with exactly two arguments. The right operand is popped first and errors pass
 * through, the left operand's first; otherwise the result is true when
 * CalculationValue.CompareTo(left, right) is zero or positive.
 */
using System;

namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionGE : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue value1 = numberStack.Pop();
            CalculationValue value2 = numberStack.Pop();

            if (value2.IsError)
                return new CalculationValue(value2.ToErrorValue());

            if (value1.IsError)
                return new CalculationValue(value1.ToErrorValue());

            return new CalculationValue( CalculationValue.CompareTo( value2, value1 ) >= 0 );
        }

        public override string Name
        {
            get { return ">="; }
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
