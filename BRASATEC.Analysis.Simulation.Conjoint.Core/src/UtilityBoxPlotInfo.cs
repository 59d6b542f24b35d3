/*
 * Builds box plots of rescaled utilities for every segment, attribute and level. It reads each
 * respondent once, storing rescaled utilities in a utility-by-respondent matrix and segment
 * membership in a segment-by-respondent matrix of 0/1 bytes. It then walks the model in utility
 * order and builds each box plot from one utility row, filtered to a segment's respondents. Keys
 * are segment, attribute label and level label. Single-coefficient attributes use an empty level
 * label, and the none parameter uses empty attribute and level labels.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.BoxPlots;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	public static class UtilityBoxPlotInfo
	{
		public static async Task<MultiKeyDictionary<string, BoxPlot>> CreateAsync(IConjointUtilityProvider utilities, CancellationToken cancellationToken,
			ConjointUtilityScalingMethod rescalemethod, IAttributeTable parentattinfo = null, ISegmentationProvider segments = null)
		{
			// Without a segmentation provider, a default one is used.
			if (segments == null)
				segments = new DefaultSegmentProvider();

			int utilityCount = utilities.UtilityCount;
			int respCount = utilities.RespondentCount;

			var model = utilities.Model;
			if (parentattinfo != null)
			{
				// The merged model drives both the rescaling and the labels used as keys below.
				model = parentattinfo.MergeModels(model);
			}

			bool none = utilities.ContainsNoneParameter;

			var segmentLabels = await segments.GetSegmentLabelsAsync(cancellationToken).ConfigureAwait(false);

			var boxplots = new MultiKeyDictionary<string, BoxPlot>(maxDepth: 3);

			using (var rescaledutilities = MemoryMappedMatrix<double>.Create(utilityCount, respCount))
			using (var include = MemoryMappedMatrix<byte>.Create(segmentLabels.Count, respCount))
			{
				var respIds = (await utilities.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false)).AsArray();

				// Loops RespondentCount times over the returned IDs, so the provider must yield at
				// least that many.
				for (int r = 0; r < respCount; r++)
				{
					var respUt = await utilities.GetUtilitiesAsync(respIds[r], cancellationToken).ConfigureAwait(false);

					var rescaledrespUt = ConjointUtilityRescaler.Rescale(rescalemethod, model, none, respUt.Utilities);
					for (int k = 0; k < utilityCount; k++)
					{
						rescaledutilities[k, r] = rescaledrespUt[k];
					}

					var membership = await segments.GetRespSegmentsAsync(respUt.ID, cancellationToken).ConfigureAwait(false);
					for (int s = 0; s < membership.Length; s++)
					{
						include[s, r] = (byte)((membership[s]) ? 1 : 0);
					}
				}

				int u = 0;
				// u advances one row per level for effect- and dummy-coded attributes and one row
				// for the others; attributes coded None match no case and consume no row.
				for (int a = 0; a < model.Count; a++)
				{
					string attribLabel = model[a].Label;

					var method = model.AttributeCodingMethods[a];
					switch (method)
					{
						case AttributeCodingMethod.Effect:
						case AttributeCodingMethod.DummyCoded:
							for (int l = 0; l < model[a].Count; l++)
							{
								string levelLabel = model[a][l].Label;

								double[] utilinfo = rescaledutilities.GetRow(u++);

								for (int s = 0; s < segmentLabels.Count; s++)
								{
									// Bytes are turned into flags so the Where below keeps
									// respondent i only when that respondent belongs to segment s.
									var includes = (from b in include.GetRow(s) select (b == 1)).ToArray();
									boxplots[segmentLabels[s], attribLabel, levelLabel] = new BoxPlot(utilinfo.Where((v, i) => includes[i]));
								}
							}
							break;
						case AttributeCodingMethod.Counted:
						case AttributeCodingMethod.Linear:
						case AttributeCodingMethod.Quadratic:
							{
								double[] utilinfo = rescaledutilities.GetRow(u++);

								for (int s = 0; s < segmentLabels.Count; s++)
								{
									var includes = (from b in include.GetRow(s) select (b == 1)).ToArray();
									boxplots[segmentLabels[s], attribLabel, string.Empty] = new BoxPlot(utilinfo.Where((v, i) => includes[i]));
								}
							}
							break;
					}
				}

				if (none)
				{
					// The none utility is the row after all attribute rows: an effect-coded
					// attribute with 3 levels plus a linear one fill rows 0 to 3, so none is row
					// 4.
					double[] respUt = rescaledutilities.GetRow(u);

					for (int s = 0; s < segmentLabels.Count; s++)
					{
						var includes = (from b in include.GetRow(s) select (b == 1)).ToArray();
						boxplots[segmentLabels[s], string.Empty, string.Empty] = new BoxPlot(respUt.Where((v, i) => includes[i]));
					}
				}
			}

			return boxplots;
		}
	}
}
