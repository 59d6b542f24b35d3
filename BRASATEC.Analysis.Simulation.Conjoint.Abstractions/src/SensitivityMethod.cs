/*
 * Ways to run a sensitivity analysis, with implicit values Sequential 0, Parallel 1 and Exhaustive
 * 2.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public enum SensitivityMethod {
        Sequential,
        Parallel,
        Exhaustive
    }
}
