/*
 * Implements / by passing the left and right operands, already checked for errors by the base, to
 * Divide.
 */
namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionDivide : UltraCalcBinaryOperatorBase
    {
        protected override CalculationValue Evaluate( CalculationValue left, CalculationValue right )
        {
            return Divide( left, right );
        }

        public override string Name
        {
            get { return "/"; }
        }
    }
}
