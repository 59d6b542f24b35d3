/*
 * A token for a constant whose value is held as a CalculationValue.
 */
namespace Synetors.Calculations.Engine
{
    internal interface IUltraCalcValueToken : IUltraCalcFormulaToken
    {
        CalculationValue Value { get; }
    }
}
