/*
 * Leaves aggregate and respondent-level values unchanged: the calculator for runs with no external
 * adjustment.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class NoneExternalEffectsCalculator : IExternalEffectsCalculator
    {
        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            //nothing applied to aggregate
        }

        public void ApplyIndividualAdjustment(string id, ref double[] shares, CancellationToken cancellationToken)
        {
            //nothing applied to individuals
        }
    }
}
