/*
 * Resamples respondents with replacement from a candidate list and serves their utilities under
 * new sequential IDs. Every other property is forwarded to the wrapped provider. GenerateSample
 * must run before the respondent reads, because it fills the map from each new ID ("1" to "n") to
 * a drawn candidate, and both GetRespondentIdsAsync and GetUtilitiesAsync read that map. Until
 * then the sample is empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Utilities.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	internal interface IBootstrapSampleProvider : IConjointUtilityProvider
	{
		void GenerateSample(int randomSeed, IList<string> candidates);
	}

	internal class BootstrapSampleProvider : IBootstrapSampleProvider
	{
		private readonly IConjointUtilityProvider _conjointUtilityProvider;
		/// <summary>
		/// Maps each sample ID to the underlying respondent ID, so a respondent drawn twice appears
		/// under two keys.
		/// </summary>
		private readonly Dictionary<string, string> _respondentIndices;

		public BootstrapSampleProvider(IConjointUtilityProvider conjointUtilityProvider)
		{
			_conjointUtilityProvider = conjointUtilityProvider;
			_respondentIndices = new Dictionary<string, string>();
		}

		public UtilityType UtilityType => _conjointUtilityProvider.UtilityType;
		public int RespondentCount => _respondentIndices.Count;
		public int UtilityCount => _conjointUtilityProvider.UtilityCount;

		public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken)
		{
			// Rebuilds the same "1" to "n" keys that GenerateSample adds, without reading the
			// dictionary keys.
			return Task.FromResult(from x in Enumerable.Range(1, _respondentIndices.Count) select x.ToString());
		}

		public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken)
		{
			// An ID not in the current sample throws KeyNotFoundException from the dictionary
			// lookup.
			return _conjointUtilityProvider.GetUtilitiesAsync(_respondentIndices[id], cancellationToken);
		}

		public BRASATEC.Data.Conjoint.Attributes.Abstractions.IAttributeModel Model => _conjointUtilityProvider.Model;
		public bool ContainsNoneParameter => _conjointUtilityProvider.ContainsNoneParameter;

		public void GenerateSample(int randomSeed, IList<string> candidates)
		{
			var random = new Random(randomSeed);

			// Clearing lets the method be called again; without it Add would throw on the reused
			// key "1".
			_respondentIndices.Clear();

			for (int i = 0; i < candidates.Count; i++)
			{
				// Draws with replacement: with candidates A, B, C and draws 2, 0, 2 the sample is
				// 1→C, 2→A, 3→C, and the same seed and list give the same draw.
				int index = random.Next(candidates.Count);

				_respondentIndices.Add($"{i + 1}", candidates[index]);
			}
			Trace.WriteLine($"New bootstrap sample (seed={randomSeed}), containing respondents: {string.Join(",", _respondentIndices.Values)}");
		}

		internal IDictionary<string, string> RespondentIndices => _respondentIndices;
	}

}
