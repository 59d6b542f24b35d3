/*
 * Implements * by passing the left and right operands, already checked for errors by the base, to
 * Multiply.
 */
namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionMultiply : UltraCalcBinaryOperatorBase
    {
        protected override CalculationValue Evaluate( CalculationValue left, CalculationValue right )
        {
            return Multiply( left, right );
        }

        public override string Name
        {
            get { return "*"; }
        }


    }
}
