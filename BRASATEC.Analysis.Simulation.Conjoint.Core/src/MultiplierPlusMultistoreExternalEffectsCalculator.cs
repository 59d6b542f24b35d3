/*
 * Wraps the multistore simulator as an external-effects calculator that also carries multiplier
 * adjustments. Respondent-level calls replace the values with the simulator's output, and
 * aggregate calls pass the multipliers to the share bucket's ApplyMultiplier.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System;
using System.Linq;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class MultiplierPlusMultistoreExternalEffectsCalculator : IExternalEffectsCalculator
    {
        private readonly ExternalEffectsSettings _settings;
        private readonly double[] _adjustments;
        private readonly MultiStoreSimulator _sim;
        /// <summary>
        /// The simulator is created first, so its settings checks can throw before the multipliers
        /// are checked. Negative multipliers are rejected and a missing array becomes empty.
        /// Awareness flags reach the simulator only when UseProductAwareness is set.
        /// </summary>
        public MultiplierPlusMultistoreExternalEffectsCalculator(ExternalEffectsSettings settings, int optioncount, IAttributeModel model, bool noneoption, SimulationMethod method)
        {
            _settings = settings;
            _sim = MultiStoreSimulator.Create(_settings.MultiStoreSettings, optioncount, model, noneoption, settings.UseProductAwareness ? settings.RespondentProductAwareness : null, method);
            if (_settings.MultiplierAdjustments != null)
            {
                if (_settings.MultiplierAdjustments.Any(x => x < 0))
                {
                    throw new Exception("External Effects using a multiplier method cannot use a negative value for an adjustment.");
                }
                _adjustments = _settings.MultiplierAdjustments;
            }
            else
            {
                _adjustments = new double[] { };
            }
        }
        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            sharebucket.ApplyMultiplier(_adjustments);
        }

        /// <summary>
        /// The incoming values serve as the simulator's option utilities, and the reference is
        /// replaced with its result.
        /// </summary>
        public void ApplyIndividualAdjustment(string id, ref double[] shares, System.Threading.CancellationToken cancellationToken)
        {
            shares = _sim.Simulate(id, shares, cancellationToken);
        }
    }
}
