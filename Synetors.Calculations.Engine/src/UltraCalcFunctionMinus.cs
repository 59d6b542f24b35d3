/*
 * Implements binary - by passing the left and right operands, already checked for errors by the
 * base, to Subtract.
 */
namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionMinus : UltraCalcBinaryOperatorBase
    {
        protected override CalculationValue Evaluate( CalculationValue left, CalculationValue right )
        {
            return Subtract( left, right );
        }

        public override string Name
        {
            get { return "-"; }
        }
    }
}
