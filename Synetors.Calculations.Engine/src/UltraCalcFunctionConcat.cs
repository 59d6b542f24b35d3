/*
 * Implements the & operator with exactly two arguments. The right operand is popped first; an
 * error in either operand is returned, the left one's when both are errors, and otherwise the two
 * ToString results are joined left then right, so "ab" & "cd" gives "abcd".
 */
namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionConcat : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue value1 = numberStack.Pop();
            CalculationValue value2 = numberStack.Pop();

            if (value2.IsError)
                return new CalculationValue(value2.ToErrorValue());

            if (value1.IsError)
                return new CalculationValue(value1.ToErrorValue());

            string str1 = value1.ToString();
            // we have to pop the args backwards
            return new CalculationValue(value2.ToString() + str1);
        }

        public override string Name
        {
            get { return "&"; }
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
