/*
 * Distinguishes a plain recalculation from adding a reference to the recalc chain.
 */
namespace Synetors.Calculations.Engine
{
    public enum CalculationEngineAction
    {
        Recalc,
        AddReferenceToRecalcChain
    }
}
