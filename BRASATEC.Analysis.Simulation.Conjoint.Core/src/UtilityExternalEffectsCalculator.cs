/*
 * Adds fixed per-option utility adjustments to each respondent's values in place. It then
 * optionally masks unaware options through a ProductAwarenessExternalEffectsCalculator, and it
 * leaves aggregate results alone.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class UtilityExternalEffectsCalculator : IExternalEffectsCalculator
    {
        private readonly ExternalEffectsSettings _settings;
        private readonly double[] _adjustments;
        private readonly ProductAwarenessExternalEffectsCalculator _awareness;
        /// <summary>
        /// A missing adjustment array becomes empty, so no values change. The awareness helper
        /// exists only when UseProductAwareness is set, and ApplyIndividualAdjustment skips masking
        /// when it is null.
        /// </summary>
        public UtilityExternalEffectsCalculator(ExternalEffectsSettings settings)
        {
            _settings = settings;
            if (_settings.UtilityAdjustments != null)
            {
                _adjustments = _settings.UtilityAdjustments;
            }
            else
            {
                _adjustments = new double[] { };
            }
            if (_settings.UseProductAwareness)
            {
                _awareness = new ProductAwarenessExternalEffectsCalculator(_settings);
            }
        }
        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            //nothing to do
        }

        /// <summary>
        /// Adds over the shorter of the two arrays, so options past the adjustments get none.
        /// Masking runs after the addition and overwrites with int.MinValue, so a masked option
        /// ends there whatever its adjustment.
        /// </summary>
        public void ApplyIndividualAdjustment(string id, ref double[] shares, System.Threading.CancellationToken cancellationToken)
        {
            for (var i = 0; i < shares.Length && i < _adjustments.Length; i++)
            {
                shares[i] += _adjustments[i];
            }
            if (_awareness != null)
            {
                _awareness.ApplyIndividualAdjustment(id, ref shares, cancellationToken);
            }
        }
    }
}
