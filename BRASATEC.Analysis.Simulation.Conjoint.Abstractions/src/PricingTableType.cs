/*
 * Kinds of pricing table. The lowercase names are aliases with the same values, for example costs
 * equals Cost (0).
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public enum PricingTableType {
        Cost = 0,
        IncrementalPrice = 1,
        costs = Cost,
        incremental = IncrementalPrice
    }
}
