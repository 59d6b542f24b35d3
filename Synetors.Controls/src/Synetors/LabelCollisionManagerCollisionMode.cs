/*
 * Internal enum of eight distinct collision modes; Wise is an alias of SimulatedAnnealing, and
 * both have value 0.
 */
namespace Synetors;

internal enum LabelCollisionManagerCollisionMode
{
    SimulatedAnnealing,
    Greedy,
    GreedyCenterOfMass,
    RadialBestFit,
    RadialInsideStart,
    RadialInsideEnd,
    RadialOutsideEnd,
    RadialCenter,
    Wise = SimulatedAnnealing
}
