/*
 * Search algorithm choices whose Description attributes give display text. FullFactorialSearch and
 * WillingnessToPaySearch are aliases equal to Sensitivity (0) and WillingnessToPay (4).
 */
using System.ComponentModel;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public enum SearchAlgorithm {
        Sensitivity,
        [Description( "Search (Exhaustive)" )]
        Exhaustive,
        [Description( "Search (Genetic)" )]
        Genetic,
        [Description( "Search (Grid)" )]
        Grid,
        [Description( "Willingness to Pay" )]
        WillingnessToPay,
        FullFactorialSearch = Sensitivity,
        WillingnessToPaySearch = WillingnessToPay
    }
}
