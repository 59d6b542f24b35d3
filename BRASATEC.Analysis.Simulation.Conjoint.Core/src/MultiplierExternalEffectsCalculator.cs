/*
 * Applies multiplier external effects: the configured multipliers scale the aggregate shares, and
 * when product awareness is enabled, a product-awareness calculator also adjusts each respondent's
 * shares.
 */
using System;
using System.Linq;
using System.Threading;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class MultiplierExternalEffectsCalculator : IExternalEffectsCalculator
    {
        private readonly ExternalEffectsSettings _settings;
        private readonly double[] _adjustments;
        private readonly ProductAwarenessExternalEffectsCalculator _awareness;

        public MultiplierExternalEffectsCalculator(ExternalEffectsSettings settings)
        {
            _settings = settings;

            if (_settings.MultiplierAdjustments != null)
            {
                // Negative multipliers are rejected when the calculator is built, before any
                // simulation runs.
                if (settings.MultiplierAdjustments.Any(x => x < 0))
                    throw new Exception("External Effects using a multiplier method cannot use a negative value for an adjustment.");

                _adjustments = _settings.MultiplierAdjustments;
            }
            else
            {
                // When no multipliers are configured, an empty array is passed to ApplyMultiplier.
                _adjustments = new double[0];
            }

            if (_settings.UseProductAwareness)
            {
                _awareness = new ProductAwarenessExternalEffectsCalculator(_settings);
            }
        }

        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            sharebucket.ApplyMultiplier(_adjustments);
        }

        public void ApplyIndividualAdjustment(string id, ref double[] shares, CancellationToken cancellationToken)
        {
            // Without product awareness, individual shares pass through unchanged.
            if (_awareness != null)
                _awareness.ApplyIndividualAdjustment(id, ref shares, cancellationToken);
        }
    }
}
