/*
 * Implements unary plus with exactly one argument. The operand is returned as popped, errors
 * included and with no numeric conversion; only a reference is swapped for a new value built from
 * its resolved value.
 */
namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionUnaryPlus : BuiltInFunctionBase
    {
        protected override CalculationValue Evaluate(CalculationNumberStack numberStack, int argumentCount )
        {
            CalculationValue val = numberStack.Pop();

            // if its a reference replace the reference with the value
            // (i.e. discard the reference)
            if (val.IsReference)
                val = new CalculationValue( val.GetResolvedValue() );

            return val;
        }

        public override string Name
        {
            get { return "+()"; }
        }

        public override int MinArgs
        {
            get { return 1; }
        }

        public override int MaxArgs
        {
            get { return 1; }
        }
    }
}
