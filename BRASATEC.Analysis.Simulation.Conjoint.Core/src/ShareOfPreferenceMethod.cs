/*
 * Computes share-of-preference shares for each respondent. Utilities are scaled by the exponent,
 * adjusted by the external-effects calculator, exponentiated and normalized. An optional mode
 * keeps only the top distinct utility levels. Initialize must run before AdjustShares and
 * FinalProcessing, because it stores the exponent, builds the external-effects calculator and
 * picks the share handler. FinalProcessing applies the calculator's aggregate adjustment to every
 * bucket.
 */
using BRASATEC.Extensions.Core;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Mathematics.Core.Statistics;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Diagnostics.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class ShareOfPreferenceMethod : ISimulationMethod
    {
        private const string NanExceptionMessage = "An error has occurred in computing the shares.  The absolute magnitude of the product utilities is outside the capability of this simulator.  This may have been caused by an extreme 'Exponent' setting, or by part worths or linear terms with unexpectedly large scaling.  The computation for this scenario will be halted.  Please contact Contoso Analytics for more information.";

        public SimulationMethod Type => SimulationMethod.ShareOfPreference;
        private readonly IAttributeModel _model;
        private readonly bool _noneoption;
        private readonly ConjointScenarioSettings _settings;
        private double _exponent = 1.0;
        private IExternalEffectsCalculator _externaleffects;
        private ShareAdjustmentHandler _adjustmentHandler;

        private delegate void ShareAdjustmentHandler(string id, double weight, ref double[] shares, CancellationToken cancellationToken);

        public ShareOfPreferenceMethod(IConjointExerciseSimulationInfo exercise, IAttributeModel model, bool estimatenone, ConjointScenarioSettings settings)
        {
            _model = model;
            // The none option counts only when the exercise has a none parameter and none
            // estimation is requested. The non-short-circuit & gives the same result as && for
            // these bools.
            _noneoption = (exercise.NoneParameter) & (estimatenone);
            _settings = settings;
        }

        public void Initialize(double[][] options, double[][] codedoptions, int recordcount, double exponent, bool individualresults)
        {
            _exponent = exponent;
            _externaleffects = ExternalEffectsCalculatorFactory.Create(_settings.ExternalEffectsSettings, options.Length, _model, _noneoption, Type);

            // The top-N handler is used only when the product limit is enabled and is smaller than
            // the number of coded options. A limit of 3 with 5 options uses top-N; a limit of 5
            // with 5 options keeps every option, so the normal handler is used.
            if (_settings.SoPSettings.UseProductLimit)
            {
                if (_settings.SoPSettings.ProductLimit < codedoptions.Length)
                {
                    _adjustmentHandler = AdjustSharesTopN;
                }
                else
                {
                    _adjustmentHandler = AdjustSharesNormal;
                }
            }
            else
            {
                _adjustmentHandler = AdjustSharesNormal;
            }
        }

        /// <summary>
        /// Applies exponent scaling and the individual external adjustment, then a softmax. For
        /// example, utilities {1, 0} with exponent 2 become {2, 0}, then {7.389, 1}, then shares
        /// {0.881, 0.119}. The caller's array reference is replaced through ref.
        /// </summary>
        private void AdjustSharesNormal(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
        {
            shares = shares.Multiply(_exponent);
            _externaleffects.ApplyIndividualAdjustment(id, ref shares, cancellationToken);

            double share_denom = 0.0;
            for (int o = 0; o < shares.Length; o++)
            {
                shares[o] = Math.Exp(shares[o]);
                share_denom += shares[o];
            }
            // If every exponential underflows to 0, the denominator is 0, so each option gets an
            // equal 1/n share instead of a division by zero.
            if (share_denom > 0)
            {
                for (int csh = 0; csh < shares.Length; csh++)
                {
                    shares[csh] = shares[csh] / share_denom;
                }
            }
            else
            {
                for (int csh = 0; csh < shares.Length; csh++)
                {
                    shares[csh] = 1d / (double)shares.Length;
                }
            }
            // A utility near 800 gives an infinite exponential, and infinity divided by infinity
            // is NaN. That case is logged and stops the scenario with an OverflowException.
            if (shares.Any(s => double.IsNaN(s)))
            {
                Trace.WriteLine($"shares: {id}, {weight}, {MatrixDiagnostics.FormatString(shares)}");
                throw new OverflowException(NanExceptionMessage);
            }
        }

        /// <summary>
        /// Ranks the adjusted utilities in descending order and collects the distinct values, as
        /// judged by AlmostEquals, among the first ProductLimit entries. The kept levels are
        /// exponentiated and normalized. Each option matching a level gets that level's value
        /// divided by the number of options sharing it, and all other options get 0. For example,
        /// utilities {3, 3, 1, 0} with limit 2 keep only level 3, so the two tied options split it
        /// and the option with utility 1 gets nothing.
        /// </summary>
        private void AdjustSharesTopN(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
        {
            shares = shares.Multiply(_exponent);
            _externaleffects.ApplyIndividualAdjustment(id, ref shares, cancellationToken);
            var ordered = shares.Select((shar, indx) => new { Share = shar, Index = indx }).OrderByDescending(x => x.Share).ToList();
            var indices = ordered.Select(p => p.Index).ToArray();
            var orderedshares = ordered.Select(p => p.Share).ToArray();
            var temp = new List<double>();
            for (int i = 0; i < _settings.SoPSettings.ProductLimit; i++)
            {
                var save = true;
                for (int j = 0; j < temp.Count; j++)
                {
                    if (orderedshares[i].AlmostEquals(temp[j]))
                    {
                        save = false;
                    }
                }
                if (save)
                {
                    temp.Add(orderedshares[i]);
                }

            }
            var topn = temp.ToArray();
            var top2 = AnalysisFunctions.Normalize(topn.Exp());
            for (int i = 0; i < orderedshares.Length; i++)
            {
                var index = Extensions.Core.CollektionExtensions.IndexOf(topn, x => x.AlmostEquals(orderedshares[i])); ;
                if (index > -1)
                {
                    shares[indices[i]] = top2[index] / orderedshares.Where(x => x.AlmostEquals(orderedshares[i])).Count();
                }
                else
                {
                    shares[indices[i]] = 0;
                }
            }
            shares = AnalysisFunctions.Normalize(shares);

            if (shares.Any(s => double.IsNaN(s)))
            {
                Trace.WriteLine($"shares: {id}, {weight}, {MatrixDiagnostics.FormatString(shares)}");
                throw new OverflowException(NanExceptionMessage);
            }
        }

        /// <summary>
        /// Calls the handler chosen in Initialize; calling it earlier fails because the handler is
        /// still null.
        /// </summary>
        public void AdjustShares(string id, double weight, ref double[] shares, CancellationToken cancellationToken)
        {
            _adjustmentHandler(id, weight, ref shares, cancellationToken);
        }

        /// <summary>
        /// Each bucket is adjusted in place through ref; summaryinfo is not used.
        /// </summary>
        public void FinalProcessing(ref SimulationShareInfo[] buckets, ref Dictionary<string, object> summaryinfo)
        {
            for (int a = 0; a < buckets.Length; a++)
            {
                _externaleffects.ApplyAggregateAdjustment(ref buckets[a]);
            }
        }
    }
}
