/*
 * Runs a first-choice simulation in which each respondent's option scores pass through an
 * external-effects calculator and then, in the usual case, the top-scoring option takes the whole
 * share, split evenly on ties. Initialize must run first, because it builds the calculator that
 * AdjustShares and FinalProcessing both use.
 */
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    class FirstChoiceMethod : ISimulationMethod
    {
        private readonly IAttributeModel _model;
        private readonly bool _noneoption;
        private readonly ConjointScenarioSettings _settings;
        private IExternalEffectsCalculator _externaleffects;

        public FirstChoiceMethod(IConjointExerciseSimulationInfo exercise
            , IAttributeModel model
            , bool estimatenone
            , ConjointScenarioSettings settings)
        {
            _model = model;
            // The none option counts only when the exercise has a none parameter and the caller
            // asks for it.
            _noneoption = exercise.NoneParameter && estimatenone;
            _settings = settings;
        }

        public SimulationMethod Type { get; } = SimulationMethod.FirstChoice;


        public void Initialize(double[][] options, double[][] codedoptions, int recordcount, double exponent, bool individualresults)
        {
            _externaleffects = ExternalEffectsCalculatorFactory.Create(_settings.ExternalEffectsSettings, options.Length, _model, _noneoption, Type);
        }

        public void AdjustShares(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
        {
            _externaleffects.ApplyIndividualAdjustment(id, ref shares, cancellationToken);

            // When multistore is on and has info, the adjusted shares are kept as they are, with
            // no winner-take-all step.
            if (!(_settings.ExternalEffectsSettings.UseMultistore && _settings.ExternalEffectsSettings.MultiStoreSettings.HasInfo))
            {
                double max = shares.Max();
                int count = shares.Count(s => s == max);

                for (int i = 0; i < shares.Length; i++)
                {
                    // Exact equality: for {2, 5, 5}, max is 5 and count is 2, giving {0, 0.5,
                    // 0.5}.
                    shares[i] = shares[i] == max ? 1.0 / count : 0;
                }
            }
        }

        public void FinalProcessing(ref SimulationShareInfo[] buckets, ref Dictionary<string, object> summaryinfo)
        {
            for (int i = 0; i < buckets.Length; i++)
            {
                _externaleffects.ApplyAggregateAdjustment(ref buckets[i]);
            }
        }
    }
}
