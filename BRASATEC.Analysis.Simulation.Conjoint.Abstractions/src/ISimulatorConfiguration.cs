/*
 * Supplies the maximum degree of parallelism available to the simulator.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface ISimulatorConfiguration {
        int MaxDegreeOfParallelism { get; }
    }
}
