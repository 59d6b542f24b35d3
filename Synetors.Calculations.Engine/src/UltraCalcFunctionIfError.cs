/*
 * Returns the second argument when the first resolves to an error value, and otherwise the first
 * argument's resolved value in a new CalculationValue.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionIfError : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount)
        {
            // The fallback is the last argument, so it comes off the stack first.
            CalculationValue defaultCase = numberStack.Pop();
            object checkValue = numberStack.Pop().GetResolvedValue();
            if (checkValue is CalculationErrorValue)
                return defaultCase;
            return new CalculationValue(checkValue);
        }

        public override string Name
        {
            get { return "iferror"; }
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
