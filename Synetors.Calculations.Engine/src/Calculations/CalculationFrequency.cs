/*
 * Enumerates the three modes a calculation can run in: asynchronous, synchronous and manual.
 */
namespace Synetors.Calculations
{
    public enum CalculationFrequency
    {
        Asynchronous,
        Synchronous,
        Manual
    }
}
