/*
 * Builds weighted per-segment accumulations of conjoint utilities from respondent records.
 * CreateAsync supplies default segmentation and weighting when none are given, and merges the
 * model with a parent attribute table if one is passed. It then creates one
 * ConjointUtilityRescaler per segment label. Next it reads each respondent's utilities, resolves a
 * weight, and adds the record to every segment the respondent belongs to. Instances come only from
 * CreateAsync, since the constructor is private.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    ///     Average utilities and importances for each segment
    /// </summary>
    public class AverageUtilityReportInfo
    {
        /// <summary>
        /// Keyed by the label returned from FixSegmentLabel, not the raw provider label; each
        /// rescaler holds the weighted records of one segment.
        /// </summary>
        private readonly Dictionary<string, ConjointUtilityRescaler> _segments;

        private AverageUtilityReportInfo()
        {
            _segments = new Dictionary<string, ConjointUtilityRescaler>();
        }

        public IEnumerable<string> SegmentLabels
        {
            get { return _segments.Keys; }
        }

        /// <summary>
        /// Hands out the live dictionary rather than a copy, so changes made through it also show
        /// in SegmentLabels.
        /// </summary>
        public IDictionary<string, ConjointUtilityRescaler> SegmentedUtilityReports
        {
            get { return _segments; }
        }

        public static async Task<AverageUtilityReportInfo> CreateAsync(IConjointUtilityProvider utilities,
            CancellationToken cancellationToken, IAttributeTable parentattinfo = null,
            ISegmentationProvider segments = null, IRespondentWeightingProvider weighting = null)
        {
            segments = segments ?? new DefaultSegmentProvider();
            weighting = weighting ?? new DefaultRespondentWeightingProvider();

            var report = new AverageUtilityReportInfo();
            var model = utilities.Model;

            if (parentattinfo != null)
            {
                model = parentattinfo.MergeModels(model);
            }

            // The provider's whole-sample and rest segments are kept under their display names,
            // as in simulation results.
            var providerLabels = await segments.GetSegmentLabelsAsync(cancellationToken).ConfigureAwait(false);
            var segmentLabels = providerLabels.Select(l => SegmentationProviderConstants.FixSegmentLabel(l, providerLabels)).ToList();

            foreach (var label in segmentLabels)
            {
                // Every segment gets a rescaler even if no respondent falls in it. If two provider
                // labels fix to the same string, the later rescaler replaces the earlier one, and
                // both segment indexes then feed that single rescaler.
                report._segments[label] = new ConjointUtilityRescaler(model, utilities.ContainsNoneParameter, null);
            }

            // The loop below indexes this array up to RespondentCount, so it must hold at least
            // that many ids.
            var respIds = (await utilities.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false)).AsArray();

            for (var r = 0; r < utilities.RespondentCount; r++)
            {
                var record = await utilities.GetUtilitiesAsync(respIds[r], cancellationToken).ConfigureAwait(false);

                double weight = 1;
                // For UtilityRunRespondentWeighting the weight stored on the utility record is
                // used and the provider is not queried. For other providers a null result keeps
                // the default weight of 1.
                if (weighting is UtilityRunRespondentWeighting)
                {
                    weight = record.Weight;
                }
                else
                {
                    var weightval = await weighting.GetWeightAsync(record.ID, cancellationToken).ConfigureAwait(false);
                    if (weightval.HasValue)
                        weight = weightval.Value;
                }

                // Zero is accepted, and the record is still added with weight 0.
                if (weight < 0)
                    throw new System.Exception(string.Format(
                        "Respondent '{0}' has a weight less than zero ({1}).  Negative weights are not allowed.",
                        record.ID, weight));

                var respSegments = await segments.GetRespSegmentsAsync(record.ID, cancellationToken).ConfigureAwait(false);

                // The flags follow the order of the provider's labels. For example, flags [true,
                // false, true] add the record to the first and third segments only.
                for (var s = 0; s < segmentLabels.Count; s++)
                {
                    if (respSegments[s])
                        report._segments[segmentLabels[s]].AddRecord(record.Utilities, weight);
                }
            }

            return report;
        }
    }
}
