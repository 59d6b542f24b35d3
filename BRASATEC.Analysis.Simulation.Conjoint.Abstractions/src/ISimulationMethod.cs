/*
 * A pluggable share simulation method. Initialize is given option values, coded options, the
 * record count, an exponent and whether individual results are kept. AdjustShares changes one
 * respondent's shares by reference using a weight, and FinalProcessing completes the share buckets
 * and summary information.
 */
using System.Collections.Generic;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface ISimulationMethod {
        SimulationMethod Type { get;}
        void Initialize( double[][] options, double[][] codedoptions, int recordcount, double exponent, bool individualresults );
        void AdjustShares( string id, double weight, ref double[] shares, CancellationToken cancellationToken );
        void FinalProcessing( ref SimulationShareInfo[] buckets, ref Dictionary<string, object> summaryinfo );
    }
}
