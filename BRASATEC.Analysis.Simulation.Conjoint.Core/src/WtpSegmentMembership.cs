/*
 * Groups respondent IDs by segment and summarises each segment's weights. ComputeMembershipAsync
 * must run first. It loads the labels, lists each segment's member IDs with their weights, and
 * stores the member count, weight sum and effective sample size for each segment. The other
 * methods only read those results and fail on null fields if called earlier. A respondent can join
 * several segments, and the lookups by label throw KeyNotFoundException for an unknown label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Weighting;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	internal class WtpSegmentMembership
	{
		private readonly IConjointUtilityProvider _conjointUtilityProvider;
		private readonly ISegmentationProvider _segmentationProvider;
		private readonly IRespondentWeightingProvider _weightingProvider;

		private IList<string> _segmentLabels;
		private Dictionary<string, List<string>> _membership;
		private Dictionary<string, (int N, double SumWt, double ESS)> _segmentWeights;

		public WtpSegmentMembership(IConjointUtilityProvider conjointUtilityProvider, ISegmentationProvider segmentationProvider, IRespondentWeightingProvider weightingProvider)
		{
			_conjointUtilityProvider = conjointUtilityProvider;
			_segmentationProvider = segmentationProvider;
			_weightingProvider = weightingProvider;
		}

		public async Task ComputeMembershipAsync(CancellationToken cancellationToken)
		{
			_segmentLabels = await _segmentationProvider.GetSegmentLabelsAsync(cancellationToken).ConfigureAwait(false);

			// Every label gets a list up front, so segments without members still report a count
			// of 0.
			_membership = new Dictionary<string, List<string>>();
			var memberWeights = new Dictionary<string, List<double>>();
			foreach (var segmentLabel in _segmentLabels)
			{
				_membership[segmentLabel] = new List<string>();
				memberWeights[segmentLabel] = new List<double>();
			}

			var respondentIds = await _conjointUtilityProvider.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false);

			foreach (var id in respondentIds)
			{
				var membership = await _segmentationProvider.GetRespSegmentsAsync(id, cancellationToken).ConfigureAwait(false);

				double? weight = await _weightingProvider.GetWeightAsync(id, cancellationToken).ConfigureAwait(false);

				// Flag i belongs to _segmentLabels[i], so a membership array longer than the label
				// list throws.
				for (int i = 0; i < membership.Length; i++)
				{
					if (membership[i])
					{
						var label = _segmentLabels[i];

						_membership[label].Add(id);
						// A missing weight counts as 1: weights 2, none and 0.5 give an N of 3 and
						// a SumWt of 3.5.
						memberWeights[label].Add(weight ?? 1D);
					}
				}
			}

			_segmentWeights = new Dictionary<string, (int N, double SumWt, double ESS)>();
			foreach (var label in _segmentLabels)
			{
				var n = memberWeights[label].Count;
				var sw = memberWeights[label].Sum();
				// The effective sample size is computed from the same weight list, including the
				// defaulted 1s.
				var ess = StatisticalFunctions.EffectiveSampleSize(memberWeights[label]);

				_segmentWeights[label] = (n, sw, ess);
			}
		}

		public bool ContainsAnyMembers(string segmentLabel)
		{
			return _membership[segmentLabel].Any();
		}

		public IList<string> GetSegmentMembers(string segmentLabel)
		{
			// Returns the stored list itself, so any change the caller makes alters this segment's
			// membership.
			return _membership[segmentLabel];
		}

		public IDictionary<string, int> GetCountsPerSegment()
		{
			return _segmentWeights.ToDictionary(k => k.Key, v => v.Value.N);
		}

		public IDictionary<string, double> GetWeightedCountsPerSegment()
		{
			return _segmentWeights.ToDictionary(k => k.Key, v => v.Value.SumWt);
		}

		public IDictionary<string, double> GetEffectiveSampleSizePerSegment()
		{
			return _segmentWeights.ToDictionary(k => k.Key, v => v.Value.ESS);
		}
	}
}
