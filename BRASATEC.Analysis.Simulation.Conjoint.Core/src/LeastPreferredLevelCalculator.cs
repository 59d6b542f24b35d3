/*
 * Finds, for each attribute, the level value that respondents like least. It first averages the
 * exponentiated utilities over all respondents, turning effect-coded levels into shares within
 * their attribute, and then reads those averages to choose one level per attribute. Both passes
 * walk the utility vector in attribute order with the same counter u. None-coded attributes take
 * no slot, linear, quadratic and counted attributes take one, effect-coded attributes take one per
 * level, and dummy-coded attributes throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Mathematics;
using BRASATEC.Analysis.Mathematics.Core;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	/// <summary>
	/// Attributes coded None get no entry, so the keys can skip attribute indexes.
	/// </summary>
	internal class LeastPreferredLevelInfo
	{
		// <attributeindex, levelvalue>
		public IDictionary<int, double> LeastPreferredLevels { get; set; }
	}

	internal interface ILeastPreferredLevelCalculator
	{
		Task<LeastPreferredLevelInfo> CalculateAsync(CancellationToken cancellationToken);
	}

	internal class LeastPreferredLevelCalculator : ILeastPreferredLevelCalculator
	{
		private readonly IConjointUtilityProvider _conjointUtilityProvider;
		private readonly IAttributeModel _attributeModel;

		public LeastPreferredLevelCalculator(IConjointUtilityProvider conjointUtilityProvider,
			IAttributeModel attributeModel)
		{
			// Only the provider is checked here; a null provider throws ArgumentNullException.
			_conjointUtilityProvider = conjointUtilityProvider ?? throw new ArgumentNullException(nameof(conjointUtilityProvider));
			_attributeModel = attributeModel;
		}

		public async Task<LeastPreferredLevelInfo> CalculateAsync(CancellationToken cancellationToken)
		{
			var expUtilityAverage = await CalculateNormalizedExpUtilityAveragesAsync(cancellationToken).ConfigureAwait(false);

			return FindLeastPreferredLevelInfo(expUtilityAverage);
		}

		private async Task<double[]> CalculateNormalizedExpUtilityAveragesAsync(CancellationToken cancellationToken)
		{
			var respondentIds = await _conjointUtilityProvider.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false);

			// Holds one running total per utility; the totals are divided by the respondent count
			// at the end.
			var expUtilityAverage = new double[_conjointUtilityProvider.UtilityCount];

			foreach (var respId in respondentIds)
			{
				var respUtilities = (await _conjointUtilityProvider.GetUtilitiesAsync(respId, cancellationToken).ConfigureAwait(false)).Utilities;

				var expUtilities = MathFunctions.Exp(respUtilities).AsArray();

				int u = 0;
				for (int a = 0; a < _attributeModel.Count; a++)
				{
					switch (_attributeModel.AttributeCodingMethods[a])
					{
						case AttributeCodingMethod.None:
							continue; // no utility calculated for None
						case AttributeCodingMethod.Linear: // constant still counts as a utility
						case AttributeCodingMethod.Quadratic: // constant still counts as a utility
						case AttributeCodingMethod.Counted: // constant still counts as a utility
							// A single coefficient is added as its plain exp, without normalising.
							expUtilityAverage[u] += expUtilities[u];
							u += 1;
							break;
						case AttributeCodingMethod.Effect:
							// Dividing each level's exp by this sum gives that level's share of
							// the attribute: utilities 0 and ln 3 give exps 1 and 3, a sum of 4,
							// and shares 0.25 and 0.75.
							double sum = expUtilities.Skip(u).Take(_attributeModel[a].Count).Sum();
							for (int l = 0; l < _attributeModel[a].Count; l++)
							{
								expUtilityAverage[u + l] += expUtilities[u + l] / sum;
							}
							u += _attributeModel[a].Count;
							break;
						case AttributeCodingMethod.DummyCoded:
							throw new NotImplementedException("Piecewise coding is not supported at this time");
					}
				}
			}

			// The ID sequence is counted again here; with no respondents every total stays 0 and
			// each average becomes NaN.
			return expUtilityAverage.Select(x => x / respondentIds.Count()).ToArray();
		}

		private LeastPreferredLevelInfo FindLeastPreferredLevelInfo(double[] expUtilityAverage)
		{
			var leastPreferredLevelInfo = new LeastPreferredLevelInfo
			{
				LeastPreferredLevels = new Dictionary<int, double>()
			};

			int u = 0;
			for (int a = 0; a < _attributeModel.Count; a++)
			{
				switch (_attributeModel.AttributeCodingMethods[a])
				{
					case AttributeCodingMethod.None:
						continue; // no utility calculated for None
					case AttributeCodingMethod.Linear: // constant still counts as a utility
					case AttributeCodingMethod.Quadratic: // constant still counts as a utility
					case AttributeCodingMethod.Counted: // constant still counts as a utility
						{
							// An average exp above 1 means the slope is mostly positive, so the
							// first (lowest) level is least liked; otherwise the last level is.
							if (expUtilityAverage[u] > 1D)
							{
								leastPreferredLevelInfo.LeastPreferredLevels[a] = _attributeModel[a][0].Value;
							}
							else
							{
								int lastIndex = _attributeModel[a].Count - 1;
								leastPreferredLevelInfo.LeastPreferredLevels[a] = _attributeModel[a][lastIndex].Value;
							}
							u++;
						}
						break;
					case AttributeCodingMethod.Effect:
						{
							// The minimum and its position are taken within this attribute's
							// slice, so min_u is already a level index: shares 0.25 and 0.75 give
							// min_u 0 and the first level's value.
							var min_avg = expUtilityAverage.Skip(u).Take(_attributeModel[a].Count).Min();
							int min_u = expUtilityAverage.Skip(u).Take(_attributeModel[a].Count).IndexOf(x => x == min_avg);
							leastPreferredLevelInfo.LeastPreferredLevels[a] = _attributeModel[a][min_u].Value;
							u += _attributeModel[a].Count;
						}
						break;
					case AttributeCodingMethod.DummyCoded:
						throw new NotImplementedException("Piecewise coding is not supported at this time");
				}
			}

			return leastPreferredLevelInfo;
		}
	}
}
