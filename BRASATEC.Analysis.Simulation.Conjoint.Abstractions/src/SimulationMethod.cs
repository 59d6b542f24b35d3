/*
 * Lists the simulation methods with their display names, plus alias names that map onto the same
 * underlying values.
 */
using System.ComponentModel;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    /// <summary>
    /// Description text is the name users see; keep it when renaming members.
    /// </summary>
    public enum SimulationMethod {
        [Description( "Randomized First Choice" )]
        RandomizedFirstChoice,
        [Description( "Share of Preference" )]
        ShareOfPreference,
        [Description( "First Choice" )]
        FirstChoice,
        [Description( "Purchase Likelihood" )]
        PurchaseLikelihood,
        [Description( "Total Utility" )]
        TotalUtility,
        /// <summary>
        /// Aliases reuse earlier values, so RFC equals RandomizedFirstChoice (0), and both
        /// ShareOfChoice and FirstChoiceReferenceMethod equal FirstChoice (2).
        /// </summary>
        RFC = RandomizedFirstChoice,
        Share_Of_Preference = ShareOfPreference,
        ShareOfChoice = FirstChoice,
        FirstChoiceReferenceMethod = FirstChoice,
        PurchaseLikelihoodReferenceMethod = PurchaseLikelihood
    }
}
