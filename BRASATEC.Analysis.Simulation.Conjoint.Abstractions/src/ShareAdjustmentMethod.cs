/*
 * How shares are adjusted. The Summed names are aliases equal to Multiplier (0) and Utility (1).
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public enum ShareAdjustmentMethod {
        Multiplier,
        Utility,
        SummedMultiplier = Multiplier,
        SummedUtility = Utility
    }
}
