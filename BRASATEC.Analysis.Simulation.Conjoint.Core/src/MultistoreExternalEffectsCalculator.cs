/*
 * Applies only the multistore simulation: each respondent's values are replaced by the simulator's
 * output, and the aggregate step leaves shares unchanged.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class MultistoreExternalEffectsCalculator : IExternalEffectsCalculator
    {
        private readonly MultiStoreSimulatorSettings _settings;
        private readonly MultiStoreSimulator _sim;
        /// <summary>
        /// Create may throw on store settings that don't match optioncount. Awareness flags are
        /// passed only when UseProductAwareness is set; otherwise the simulator gets null and
        /// applies no masking.
        /// </summary>
        public MultistoreExternalEffectsCalculator(ExternalEffectsSettings settings, int optioncount, IAttributeModel model, bool noneoption, SimulationMethod method)
        {
            _settings = settings.MultiStoreSettings;
            _sim = MultiStoreSimulator.Create(_settings, optioncount, model, noneoption, settings.UseProductAwareness ? settings.RespondentProductAwareness : null, method);
        }
        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            //nothing to do
        }
        public void ApplyIndividualAdjustment(string id, ref double[] shares, CancellationToken cancellationToken)
        {
            shares = _sim.Simulate(id, shares, cancellationToken);
        }
    }
}
