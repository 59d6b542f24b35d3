/*
 * Adds fixed per-option utility adjustments, then passes the adjusted values to the multistore
 * simulator, whose output replaces the respondent's values. The aggregate step leaves shares
 * unchanged.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class UtilityPlusMultistoreExternalEffectsCalculator : IExternalEffectsCalculator
    {
        private readonly ExternalEffectsSettings _settings;
        private readonly double[] _adjustments;
        private readonly MultiStoreSimulator _sim;

        /// <summary>
        /// Create runs before the adjustments are read and may throw on mismatched store settings.
        /// A missing adjustment array becomes empty, and awareness flags go to the simulator only
        /// when UseProductAwareness is set.
        /// </summary>
        public UtilityPlusMultistoreExternalEffectsCalculator(ExternalEffectsSettings settings, int optioncount, IAttributeModel model, bool noneoption, SimulationMethod method)
        {
            _settings = settings;
            _sim = MultiStoreSimulator.Create(_settings.MultiStoreSettings, optioncount, model, noneoption, settings.UseProductAwareness ? settings.RespondentProductAwareness : null, method);
            if (_settings.UtilityAdjustments != null)
            {
                _adjustments = _settings.UtilityAdjustments;
            }
            else
            {
                _adjustments = new double[] { };
            }
        }

        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            //nothing to do
        }

        /// <summary>
        /// The addition writes into the caller's array before the simulator runs, so the simulator
        /// sees the shifted utilities. Options past the end of the adjustment array reach it
        /// unchanged, and the reference is then replaced with the simulator's output.
        /// </summary>
        public void ApplyIndividualAdjustment(string id, ref double[] shares, CancellationToken cancellationToken)
        {
            for (var i = 0; i < shares.Length && i < _adjustments.Length; i++)
            {
                shares[i] += _adjustments[i];
            }
            shares = _sim.Simulate(id, shares, cancellationToken);
        }
    }
}
