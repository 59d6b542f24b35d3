/*
 * Implements binary + by passing the left and right operands, already checked for errors by the
 * base, to CalculationFunction.Add.
 */
namespace Synetors.Calculations.Engine
{
    class UltraCalcFunctionPlus : UltraCalcBinaryOperatorBase
    {
        protected override CalculationValue Evaluate( CalculationValue left, CalculationValue right )
        {
            return CalculationFunction.Add( left, right );
        }

        public override string Name
        {
            get { return "+";}
        }
    }
}
