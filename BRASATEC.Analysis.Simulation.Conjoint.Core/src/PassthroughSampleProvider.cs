/*
 * Implements the sampling interface without resampling. GenerateSample ignores the seed and keeps
 * the candidate list, which then serves as the respondent ID list, and utilities are fetched from
 * the wrapped provider under the same IDs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	internal class PassthroughSampleProvider : IBootstrapSampleProvider
	{
		private readonly IConjointUtilityProvider _conjointUtilityProvider;
		/// <summary>
		/// Holds the candidate list itself, not a copy; it stays null until GenerateSample runs, so
		/// an earlier GetRespondentIdsAsync yields null.
		/// </summary>
		private IList<string> _respondentIds;

		public PassthroughSampleProvider(IConjointUtilityProvider conjointUtilityProvider)
		{
			_conjointUtilityProvider = conjointUtilityProvider;
		}

		public UtilityType UtilityType => _conjointUtilityProvider.UtilityType;
		/// <summary>
		/// Reports the wrapped provider's count, which need not equal the number of candidates
		/// passed to GenerateSample.
		/// </summary>
		public int RespondentCount => _conjointUtilityProvider.RespondentCount;
		public int UtilityCount => _conjointUtilityProvider.UtilityCount;
		public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken)
		{
			return Task.FromResult((IEnumerable<string>)_respondentIds);
		}

		public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken)
		{
			return _conjointUtilityProvider.GetUtilitiesAsync(id, cancellationToken);
		}

		public IAttributeModel Model => _conjointUtilityProvider.Model;
		public bool ContainsNoneParameter => _conjointUtilityProvider.ContainsNoneParameter;

		public void GenerateSample(int _, IList<string> candidates)
		{
			Trace.WriteLine("Using pass-through without bootstrap sampling");
			_respondentIds = candidates;
		}
	}
}
