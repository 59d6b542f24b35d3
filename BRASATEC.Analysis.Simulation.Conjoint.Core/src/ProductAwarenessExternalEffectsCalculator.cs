/*
 * Masks a respondent's values by product awareness. Unaware options get int.MinValue, all others
 * keep their value, and aggregate results are left alone.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using System.Threading;
using System.Linq;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class ProductAwarenessExternalEffectsCalculator : IExternalEffectsCalculator
    {
        private readonly ExternalEffectsSettings _settings;
        public ProductAwarenessExternalEffectsCalculator(ExternalEffectsSettings settings)
        {
            _settings = settings;
        }
        public void ApplyAggregateAdjustment(ref SimulationShareInfo sharebucket)
        {
            //none
        }

        /// <summary>
        /// Respondents absent from the dictionary keep their values. Only indexes covered by both
        /// arrays are combined, so options past the end of the flags array keep the value
        /// Initialize(true) set.
        /// </summary>
        public void ApplyIndividualAdjustment(string id, ref double[] shares, CancellationToken cancellationToken)
        {
            if (_settings.RespondentProductAwareness.ContainsKey(id))
            {
                var awareness = new bool[shares.Length];
                awareness.Initialize(true);
                var prodawareness = _settings.RespondentProductAwareness[id];
                for(var i = 0; i < awareness.Length && i < prodawareness.Length; i++)
                {
                    awareness[i] = awareness[i] && prodawareness[i];
                }
                shares = shares.Select((s, i) => awareness[i] ? s : int.MinValue).ToArray();
            }
        }
    }
}
