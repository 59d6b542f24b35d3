using System.ComponentModel;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    /// <summary>
    /// A flags enum: its values are powers of two, so objectives can be combined, for example Share
    /// | Profit equals 5.
    /// </summary>
    [System.Flags]
    public enum ObjectiveFunction {
        [Description( "Share" )]
        Share = 1,
        [Description( "Revenue" )]
        Revenue = 2,
        [Description( "Profit" )]
        Profit = 4,
        [Description( "Cost" )]
        Cost = 8,
        [Description( "Volume" )]
        Volume = 16,
        /// <summary>
        /// Aliases share the underlying value, so PSV, ProductCost, OutcomeCosts and Duration all
        /// equal Cost (8) and cannot be told apart once stored.
        /// </summary>
        PercentPreferring = Share,
        Likelihood = Share,
        PSV = Cost,
        ProductCost = Cost,
        OutcomeCosts = Cost,
        Duration = Cost,
        VolumeThreshold = Volume
    }
}
