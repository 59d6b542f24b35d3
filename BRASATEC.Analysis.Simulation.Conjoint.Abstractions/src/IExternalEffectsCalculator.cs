/*
 * Applies external adjustments to simulated shares, either to an aggregate share bucket or to one
 * respondent's share array. Both are passed by reference, so an implementation may replace them.
 */
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IExternalEffectsCalculator {
        void ApplyAggregateAdjustment( ref SimulationShareInfo sharebucket );

        void ApplyIndividualAdjustment( string id, ref double[] shares, CancellationToken cancellationToken );
    }
}
