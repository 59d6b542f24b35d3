/*
 * Base for two-operand arithmetic operators, fixed at exactly two arguments. Evaluate pops the
 * right operand then the left, returns the left operand's error first when both are errors, and
 * otherwise passes the pair to the subclass in written order.
 */
namespace Synetors.Calculations.Engine
{
    abstract class UltraCalcBinaryOperatorBase : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue value1 = numberStack.Pop();
            CalculationValue value2 = numberStack.Pop();

            if (value2.IsError)
                return new CalculationValue(value2.ToErrorValue());

            if (value1.IsError)
                return new CalculationValue(value1.ToErrorValue());

            return Evaluate(value2, value1);
        }

        protected abstract CalculationValue Evaluate( CalculationValue left, CalculationValue right );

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
