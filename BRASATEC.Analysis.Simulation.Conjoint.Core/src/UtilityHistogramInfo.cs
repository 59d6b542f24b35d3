using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Xml.Serialization;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core;
using BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Analysis.Histograms;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
	/// <summary>
	///     Represents a collection of utility histograms to be rendered using box plots.
	/// </summary>
	public class UtilityHistogramInfo : IDisposable
	{
		/// <summary>
		///     Has the value indicating whether the utility run has a none parameter or not.
		/// </summary>
		private bool _none;

		/// <summary>
		///     Has the value indicating the AttributeModel used to interpret the individual utilities.
		/// </summary>
		private IAttributeModel _model;

		/// <summary>
		///     Has the utility provider the histograms are built from.
		/// </summary>
		private IConjointUtilityProvider _utilities;

		//Include matrix, with rows equal to segments and columns that equal to respondents number.
		private MemoryMappedMatrix<byte> _include;

		//weights array, with one weight per respondent.
		private double[] _weights;

		/// <summary>
		///     Has the names of each of the segments defined within the <see cref="ISegmentationProvider" /> used to construct
		///     this object.
		/// </summary>
		private string[] _segmentlabels;

		/// <summary>
		/// Private so that instances come only from CreateAsync, which fills the include matrix,
		/// weights and labels before any histogram method can run.
		/// </summary>
		private UtilityHistogramInfo()
		{
		}

		/// <summary>
		/// Releases the include matrix if the caller never called Dispose; Dispose handles a repeat
		/// call.
		/// </summary>
		~UtilityHistogramInfo()
		{
			Dispose();
		}

		/// <summary>
		///     Asynchronously creates a new <see cref="UtilityHistogramInfo" /> instance from the specified utility set and
		///     histogram set specifications.
		/// </summary>
		/// <param name="utilities">The conjoint utility provider.</param>
		/// <param name="cancellationToken">A cancellation token for the asynchronous operation.</param>
		/// <param name="parentattinfo">
		///     Optional attribute table whose model is merged with the model of <paramref name="utilities" />.
		/// </param>
		/// <param name="segments">
		///     The <see cref="ISegmentationProvider" /> used to determine the segments to create histograms for
		///     plus the respondents to create the histograms from.  null passes a default provider.
		/// </param>
		/// <param name="weighting">The <see cref="IRespondentWeightingProvider" /> implementation to use for the operation.</param>
		/// <returns>Returns a task that has the requested statistics object as its return value.</returns>
		public static async Task<UtilityHistogramInfo> CreateAsync(
			[NotNull] IConjointUtilityProvider utilities,
			CancellationToken cancellationToken,
			IAttributeTable parentattinfo = null,
			ISegmentationProvider segments = null,
			IRespondentWeightingProvider weighting = null)
		{
			// Null providers are replaced by defaults, so every later call has a provider to use.
			if (segments == null)
				segments = new DefaultSegmentProvider();
			if (weighting == null)
				weighting = new DefaultRespondentWeightingProvider();

			UtilityHistogramInfo histinfo = new UtilityHistogramInfo();

			// The histogram loops read utility rows in this model's attribute and level order. A
			// merged model has to keep the layout of the utility records.
			if (parentattinfo == null)
				histinfo._model = utilities.Model;
			else
				histinfo._model = parentattinfo.MergeModels(utilities.Model);

			// Passed to the rescaler, and decides whether the extra last row gets its own
			// histogram.
			histinfo._none = utilities.ContainsNoneParameter;

			histinfo._segmentlabels = (await segments.GetSegmentLabelsAsync(cancellationToken).ConfigureAwait(false)).AsArray();
			histinfo._utilities = utilities;

			// create the include matrix for each of the segments
			int respirange = utilities.RespondentCount;
			// Row s, column r is 1 when respondent r belongs to segment s, and 0 otherwise.
			histinfo._include = MemoryMappedMatrix<byte>.Create(histinfo._segmentlabels.Length, respirange);
			histinfo._weights = new double[respirange];
			var respIds = (await utilities.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false)).AsArray();
			// Column r of the include matrix and index r of the weights follow the order of
			// respIds. The id list must hold at least RespondentCount entries.
			for (int r = 0; r < respirange; ++r)
			{
				var urec = await utilities.GetUtilitiesAsync(respIds[r], cancellationToken).ConfigureAwait(false);
				bool[] segs = await segments.GetRespSegmentsAsync(urec.ID, cancellationToken).ConfigureAwait(false);
				// Only as many rows are written as the provider returns flags. The flag count is
				// not checked against the label count.
				for (int s = 0; s < segs.Length; ++s)
					histinfo._include[s, r] = (byte)(segs[s] ? 1 : 0);

				// get the respondent's weight (if there is any) so the segment-level histogram can be weighted properly
				double weight = 1d;
				// With this provider the weight is read from the utility record instead of asking
				// the provider.
				if (weighting is UtilityRunRespondentWeighting)
					weight = urec.Weight;
				else
				{
					double? w = await weighting.GetWeightAsync(urec.ID, cancellationToken).ConfigureAwait(false);
					// A null weight leaves the respondent at weight 1.
					if (w != null)
						weight = w.Value;
				}
				// A zero weight is accepted: the respondent stays in the segment but adds nothing
				// to the weighted counts.
				if (weight < 0)
					throw new Exception(String.Format("Respondent '{0}' has a weight less than zero ({1}).  Negative weights are not allowed.", urec.ID, weight));

				histinfo._weights[r] = weight;
			}

			return histinfo;
		}

		/// <summary>
		///     Asynchronously create a <see cref="SegmentHistogramSet" /> for each segment using
		///     the <see cref="HistogramBinCreationMethod.Automatic" /> method to calculate the number of bins in each histogram.
		/// </summary>
		/// <remarks><para>
		///     <paramref name="alignattributes" /> aligns the bins for all histograms within a given attribute so
		///     that the bins accross all histograms are the same.  This might be useful, for example, is one wishes
		///     to render box plot for attribute level utilities accross a set of segments.
		///     </para></remarks>
		/// <param name="alignattributes">A flag for whether or not to align the histogram bins within each of the attributes.</param>
		/// <param name="rescalemethod">Indicates how to rescale the utilities during the statistics computation.</param>
		/// <param name="cancellationToken">A cancellation token for the asynchronous operation.</param>
		/// <returns>Returns the <see cref="SegmentHistogramSet" />.</returns>
		public async Task<Dictionary<string, SegmentHistogramSet>> CreateAutomaticAsync(
			bool alignattributes,
			CancellationToken cancellationToken,
			ConjointUtilityScalingMethod rescalemethod = ConjointUtilityScalingMethod.None)
		{
			if (alignattributes)
				return await CreateAlignedAsync(rescalemethod, HistogramBinCreationMethod.Automatic, cancellationToken).ConfigureAwait(false);

			return await CreateBasicAsync(rescalemethod, HistogramBinCreationMethod.Automatic, cancellationToken).ConfigureAwait(false);
		}

		/// <summary>
		///     Asynchronously create a <see cref="SegmentHistogramSet" /> for each segment using
		///     the <see cref="HistogramBinCreationMethod.FixedWidth" /> method to calculate the number of bins in each histogram.
		/// </summary>
		/// <remarks><para>
		///     <paramref name="alignattributes" /> aligns the bins for all histograms within a given attribute so
		///     that the bins accross all histograms are the same.  This might be useful, for example, is one wishes
		///     to render box plot for attribute level utilities accross a set of segments.
		///     </para></remarks>
		/// <param name="alignattributes">A flag for whether or not to align the histogram bins within each of the attributes.</param>
		/// <param name="binwidth">The requested width of each histogram bin.</param>
		/// <param name="rescalemethod">Indicates how to rescale the utilities during the statistics computation.</param>
		/// <param name="cancellationToken">A cancellation token for the asynchronous operation.</param>
		/// <returns>Returns the <see cref="SegmentHistogramSet" />.</returns>
		public async Task<Dictionary<string, SegmentHistogramSet>> CreateFixedWidthAsync(
			bool alignattributes,
			double binwidth,
			CancellationToken cancellationToken,
			ConjointUtilityScalingMethod rescalemethod = ConjointUtilityScalingMethod.None)
		{
			if (alignattributes)
				return await CreateAlignedAsync(rescalemethod, HistogramBinCreationMethod.FixedWidth, cancellationToken, binwidth).ConfigureAwait(false);

			return await CreateBasicAsync(rescalemethod, HistogramBinCreationMethod.FixedWidth, cancellationToken, binwidth).ConfigureAwait(false);
		}

		/// <summary>
		///     Asynchronously create a <see cref="SegmentHistogramSet" /> for each segment using
		///     the <see cref="HistogramBinCreationMethod.FixedCount" /> method to calculate the number of bins in each histogram.
		/// </summary>
		/// <remarks><para>
		///     <paramref name="alignattributes" /> aligns the bins for all histograms within a given attribute so
		///     that the bins accross all histograms are the same.  This might be useful, for example, is one wishes
		///     to render box plot for attribute level utilities accross a set of segments.
		///     </para></remarks>
		/// <param name="alignattributes">A flag for whether or not to align the histogram bins within each of the attributes.</param>
		/// <param name="bincount">The minimum count of the bins requested for each histogram.</param>
		/// <param name="rescalemethod">Indicates how to rescale the utilities during the statistics computation.</param>
		/// <param name="cancellationToken">A cancellation token for the asynchronous operation.</param>
		/// <returns>Returns the <see cref="SegmentHistogramSet" />.</returns>
		public async Task<Dictionary<string, SegmentHistogramSet>> CreateFixedCountAsync(
			bool alignattributes,
			int bincount,
			CancellationToken cancellationToken,
			ConjointUtilityScalingMethod rescalemethod = ConjointUtilityScalingMethod.None)
		{
			if (alignattributes)
				return await CreateAlignedAsync(rescalemethod, HistogramBinCreationMethod.FixedCount, cancellationToken, null, bincount).ConfigureAwait(false);

			return await CreateBasicAsync(rescalemethod, HistogramBinCreationMethod.FixedCount, cancellationToken, null, bincount).ConfigureAwait(false);
		}

		/// <summary>
		///     Asynchronously generates a collection of histograms based on the specified model and set of Utilities.
		/// </summary>
		/// <param name="rescalemethod">
		///     Indicates how to rescale the utilities during the statistics computation.
		/// </param>
		/// <param name="binmethod">
		///     Indicates which <see cref="HistogramBinCreationMethod" /> to use to create bins.
		/// </param>
		/// <param name="cancellationToken">
		///     The cancellation token.
		/// </param>
		/// <param name="binwidth">
		///     The bin width.
		/// </param>
		/// <param name="bincount">
		///     The requested number of bins to make.
		/// </param>
		/// <returns>
		///     Dictionary of histograms per segment for all attributes present in <see cref="ISegmentationProvider" />.
		/// </returns>
		/// <seealso cref="HistogramBinCreationMethod" />
		private async Task<Dictionary<string, SegmentHistogramSet>> CreateBasicAsync(
			ConjointUtilityScalingMethod rescalemethod,
			HistogramBinCreationMethod binmethod,
			CancellationToken cancellationToken,
			double? binwidth = null,
			int? bincount = null)
		{
			// Sets are keyed by segment label. With duplicate labels the later set replaces the
			// earlier one, and the histograms of both segments are added to that one set.
			var histset = new Dictionary<string, SegmentHistogramSet>();

			// create a bunch of sets (one per segment)
			foreach (string segment in _segmentlabels)
				histset[segment] = new SegmentHistogramSet { Segment = segment };

			// we need to know the number of respondents and utilities for our work and can just assume it's what's   
			// appropriately supported by the model (subclass) we're using
			int utilitycount = _utilities.UtilityCount;
			int respcount = _utilities.RespondentCount;
			// The index r must follow the same respondent order used to fill _include and _weights
			// in CreateAsync. Otherwise values are paired with another respondent's segment flags
			// and weight.
			var respIds = (await _utilities.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false)).AsArray();

			// Rows are utilities and columns are respondents. GetRow therefore returns one utility
			// for every respondent, and its index matches the respondent column of the include
			// matrix and the index into _weights.
			using (var rescaledutilities = MemoryMappedMatrix<double>.Create(utilitycount, respcount))
			{      
				// rescale all of the utilities on the same copy of the data
				for (int r = 0; r < respcount; ++r)
				{
					var urec = await _utilities.GetUtilitiesAsync(respIds[r], cancellationToken).ConfigureAwait(false);

					// The result must hold at least UtilityCount values in model order. The loop
					// below copies exactly that many.
					var utils = ConjointUtilityRescaler.Rescale(rescalemethod, _model, _none, urec.Utilities);

					for (int u = 0; u < utilitycount; ++u)
						rescaledutilities[u, r] = utils[u];
				}

				// Walks the rescaled utility rows in model order. Each level of a Standard or
				// PriceAsPredictor attribute takes one row, and each None, Quantity or Price
				// attribute takes one row. The none parameter takes the row after all of them.
				// Example: a 3-level attribute, a 4-level attribute, a Price attribute and a none
				// parameter use rows 0-2, 3-6, 7 and 8. A coding method not listed in the switch
				// does not advance the counter, so later attributes read earlier rows.
				int itemcount = 0;
				// Create and store a histogram for each of the attribute levels/none if necessary
				for (int a = 0; a < _model.Count; ++a)
				{
					AttributeCodingMethod method = _model.AttributeCodingMethods[a];

					switch (method)
					{
						// Loop through all the segments and create a histogram set for them, point in this section is to create 
						// 1 histogram per segment, per attribute level/none

						case AttributeCodingMethod.Standard:
						case AttributeCodingMethod.PriceAsPredictor:
							int n = _model[a].Count;

							for (int i = 0; i < n; ++i)
							{
								string id = _model[a][i].Label;

								double[] u = rescaledutilities.GetRow(itemcount);

								// Bins are computed once from all respondents and shared by every
								// segment, so the segment histograms of one level have the same
								// edges. Automatic sizing uses the total respondent count, not the
								// segment size.
								HistogramBin[] bins = null;
								// A bin method other than these three leaves the bins null, and
								// the Select in the Histogram constructor then throws.
								switch (binmethod)
								{
									case HistogramBinCreationMethod.Automatic:
										// Enumerable.Min and Max throw InvalidOperationException
										// on an empty row, so zero respondents fails here.
										bins = Histogram.ComputeBins(u.Count(), u.Min(), u.Max());
										break;
									case HistogramBinCreationMethod.FixedWidth:
										// binwidth is set only by CreateFixedWidthAsync. Reaching
										// this case without it throws InvalidOperationException.
										bins = Histogram.ComputeFixedWidthBins(u.Min(), u.Max(), binwidth.Value);
										break;
									case HistogramBinCreationMethod.FixedCount:
										// bincount is set only by CreateFixedCountAsync. Reaching
										// this case without it throws InvalidOperationException.
										bins = Histogram.ComputeFixedCountBins(u.Min(), u.Max(), bincount.Value);
										break;
								}

								for (int segix = 0; segix < _segmentlabels.Length; ++segix)
								{
									// If we didn't need to align the histograms, we just create them normally
									var hist = new Histogram(
										bins,
										bins.Select(b => String.Format("{0:F2} to {1:F2}", b.Min, b.Max)),
										id);

									// The same mask filters values and weights by respondent index
									// below, which keeps each value paired with its own weight. A
									// segment with no members gives a histogram with no values.
									bool[] includes = _include.GetRow(segix).Select(b => b == 1).ToArray();

									hist.AddValuesToSeries(
										id,
										u.Where((v, r) => includes[r]),
										_weights.Where((v, r) => includes[r]));

									// Level is the level index here because each level has its own
									// histogram in the unaligned layout.
									histset[_segmentlabels[segix]].Add(new AttributeHistogram { Attribute = a, Level = i, Histogram = hist });
								}

								++itemcount;
							}
							break;

						case AttributeCodingMethod.None:
						case AttributeCodingMethod.Quantity:
						case AttributeCodingMethod.Price:
							// These attributes have a single utility row, so Level is -1 and the
							// histogram is labelled with the attribute itself.
							string id_ = _model[a].Label;

							double[] u_ = rescaledutilities.GetRow(itemcount);

							HistogramBin[] bins_ = null;
							switch (binmethod)
							{
								case HistogramBinCreationMethod.Automatic:
									bins_ = Histogram.ComputeBins(u_.Count(), u_.Min(), u_.Max());
									break;
								case HistogramBinCreationMethod.FixedWidth:
									bins_ = Histogram.ComputeFixedWidthBins(u_.Min(), u_.Max(), binwidth.Value);
									break;
								case HistogramBinCreationMethod.FixedCount:
									bins_ = Histogram.ComputeFixedCountBins(u_.Min(), u_.Max(), bincount.Value);
									break;
							}

							for (int segix = 0; segix < _segmentlabels.Length; ++segix)
							{
								var hist = new Histogram(
									bins_,
									bins_.Select(b => String.Format("{0:F2} to {1:F2}", b.Min, b.Max)),
									id_);

								bool[] includes = _include.GetRow(segix).Select(b => b == 1).ToArray();

								hist.AddValuesToSeries(
										id_,
										u_.Where((v, i) => includes[i]),
										_weights.Where((v, i) => includes[i]));

								histset[_segmentlabels[segix]].Add(new AttributeHistogram { Attribute = a, Level = -1, Histogram = hist });
							}
							++itemcount;
							break;
					}
				}

				// Create a histogram for the last utility which is the none present parameter if it exists
				if (_none)
				{
					// The none parameter is always the row after every attribute row. Attribute -1
					// in the stored entry marks it.
					double[] u = rescaledutilities.GetRow(itemcount);

					HistogramBin[] acc = null;
					switch (binmethod)
					{
						case HistogramBinCreationMethod.Automatic:
							acc = Histogram.ComputeBins(u.Count(), u.Min(), u.Max());
							break;
						case HistogramBinCreationMethod.FixedWidth:
							acc = Histogram.ComputeFixedWidthBins(u.Min(), u.Max(), binwidth.Value);
							break;
						case HistogramBinCreationMethod.FixedCount:
							acc = Histogram.ComputeFixedCountBins(u.Min(), u.Max(), bincount.Value);
							break;
					}

					for (int segix = 0; segix < _segmentlabels.Length; ++segix)
					{
						var att = new Histogram(
							acc,
							acc.Select(b => String.Format("{0:F2} to {1:F2}", b.Min, b.Max)),
							"None");

						bool[] includes = _include.GetRow(segix).Select(b=>b==1).ToArray();

						att.AddValuesToSeries(
									"None",
									u.Where((v, i) => includes[i]),
									_weights.Where((v, i) => includes[i]));

						histset[_segmentlabels[segix]].Add(new AttributeHistogram { Attribute = -1, Level = -1, Histogram = att });
					}
				}
			}

			return histset;
		}

		/// <summary>
		///     Asynchronously generates a collection of histograms based on the specified model and set of Utilities.
		/// </summary>
		/// <param name="rescalemethod">
		///     Indicates how to rescale the utilities during the statistics computation.
		/// </param>
		/// <param name="binmethod">
		///     Indicates which <see cref="HistogramBinCreationMethod" /> to use to create bins.
		/// </param>
		/// <param name="cancellationToken">
		///     The cancellation token.
		/// </param>
		/// <param name="binwidth">
		///     The bin width.
		/// </param>
		/// <param name="bincount">
		///     The requested number of bins to make.
		/// </param>
		/// <returns>
		///     Dictionary of histograms per segment for all attributes present in <see cref="ISegmentationProvider" />.
		/// </returns>
		/// <seealso cref="HistogramBinCreationMethod" />
		private async Task<Dictionary<string, SegmentHistogramSet>> CreateAlignedAsync(
			ConjointUtilityScalingMethod rescalemethod,
			HistogramBinCreationMethod binmethod,
			CancellationToken cancellationToken,
			double? binwidth = null,
			int? bincount = null)
		{
			// The binning is aligned across a given attribute so that the histograms of all of its levels
			// have comparable bins and frequencies.

			var histset = new Dictionary<string, SegmentHistogramSet>();

			// create a bunch of sets (one per segment)
			foreach (string segment in _segmentlabels)
				histset[segment] = new SegmentHistogramSet { Segment = segment };

			// we need to know the number of respondents and utilities for our work and can just assume it's what's   
			// appropriately supported by the model (subclass) we're using
			int utilitycount = _utilities.UtilityCount;
			int respcount = _utilities.RespondentCount;
			var respids = (await _utilities.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false)).AsArray();

			using (var rescaledutilities = MemoryMappedMatrix<double>.Create(utilitycount, respcount))
			{
				for (int r = 0; r < respcount; ++r)
				{
					var urec = await _utilities.GetUtilitiesAsync(respids[r], cancellationToken).ConfigureAwait(false);

					var utils = ConjointUtilityRescaler.Rescale(rescalemethod, _model, _none, urec.Utilities);

					for (int u = 0; u < utilitycount; ++u)
						rescaledutilities[u, r] = utils[u];
				}

				// Create and store a histogram for each of the attribute levels
				int itemcount = 0;
				for (int a = 0; a < _model.Count; ++a)
				{
					AttributeCodingMethod method = _model.AttributeCodingMethods[a];

					switch (method)
					{
						// Loop through all the segments and create a histogram set for them
						case AttributeCodingMethod.Standard:
						case AttributeCodingMethod.PriceAsPredictor:
							{
								int lvlcount = _model[a].Count;

								// Grab out all the sets of utilities for each level in the attribute.  Once we have them, find the minimum of the minimums
								// and the maximum of the maximums. 
								var u = new double[lvlcount][];
								// These are sentinels that the first level's Min and Max replace.
								// Example: levels spanning -1.2 to 0.5 and -0.3 to 2.1 give min
								// -1.2 and max 2.1, and both levels are binned over that shared
								// range.
								double min = int.MaxValue, max = int.MinValue;
								for (int i = 0; i < lvlcount; ++i)
								{
									u[i] = rescaledutilities.GetRow(itemcount);
									min = Math.Min(min, u[i].Min());
									max = Math.Max(max, u[i].Max());

									++itemcount;
								}


								// With the new min and max for an attribute across all its level, create bins for the histogram
								HistogramBin[] bins = null;
								switch (binmethod)
								{
									case HistogramBinCreationMethod.Automatic:
										// The count comes from level 0 and equals the respondent
										// count. An attribute with no levels throws here.
										bins = Histogram.ComputeBins(u[0].Count(), min, max);
										break;
									case HistogramBinCreationMethod.FixedWidth:
										bins = Histogram.ComputeFixedWidthBins(min, max, binwidth.Value);
										break;
									case HistogramBinCreationMethod.FixedCount:
										bins = Histogram.ComputeFixedCountBins(min, max, bincount.Value);
										break;
								}

								for (int segix = 0; segix < _segmentlabels.Length; ++segix)
								{
									// In the aligned layout each attribute gets one histogram
									// holding one series per level. Level is therefore -1 when it
									// is stored.
									var hist = new Histogram(
										bins,
										bins.Select(b => String.Format("{0:F2} to {1:F2}", b.Min, b.Max)),
										_model[a].GetLevelLabels().ToArray());

									bool[] includes = _include.GetRow(segix).Select(b => b == 1).ToArray();

									for (int i = 0; i < lvlcount; ++i)
										hist.AddValuesToSeries(
											_model[a][i].Label,
											u[i].Where((v, r) => includes[r]),
											_weights.Where((v, r) => includes[r]));

									histset[_segmentlabels[segix]].Add(new AttributeHistogram { Attribute = a, Level = -1, Histogram = hist });
								}
							}
							break;

						case AttributeCodingMethod.None:
						case AttributeCodingMethod.Quantity:
						case AttributeCodingMethod.Price:
							{
								string id_ = _model[a].Label;

								// A single-row attribute has nothing to align with, so its bins
								// use its own range, as in the unaligned layout.
								double[] u_ = rescaledutilities.GetRow(itemcount);

								HistogramBin[] bins_ = null;
								switch (binmethod)
								{
									case HistogramBinCreationMethod.Automatic:
										bins_ = Histogram.ComputeBins(u_.Count(), u_.Min(), u_.Max());
										break;
									case HistogramBinCreationMethod.FixedWidth:
										bins_ = Histogram.ComputeFixedWidthBins(u_.Min(), u_.Max(), binwidth.Value);
										break;
									case HistogramBinCreationMethod.FixedCount:
										bins_ = Histogram.ComputeFixedCountBins(u_.Min(), u_.Max(), bincount.Value);
										break;
								}

								for (int segix = 0; segix < _segmentlabels.Length; ++segix)
								{
									var hist = new Histogram(
										bins_,
										bins_.Select(b => String.Format("{0:F2} to {1:F2}", b.Min, b.Max)),
										id_);

									bool[] includes = _include.GetRow(segix).Select(b => b == 1).ToArray();

									hist.AddValuesToSeries(
											id_,
											u_.Where((v, i) => includes[i]),
											_weights.Where((v, i) => includes[i]));

									histset[_segmentlabels[segix]].Add(new AttributeHistogram { Attribute = a, Level = -1, Histogram = hist });
								}
								++itemcount;
							}
							break;
					}
				}

				// Create the histogram for the none present parameter
				if (_none)
				{
					double[] u = rescaledutilities.GetRow(itemcount);

					HistogramBin[] acc = null;
					switch (binmethod)
					{
						case HistogramBinCreationMethod.Automatic:
							acc = Histogram.ComputeBins(u.Count(), u.Min(), u.Max());
							break;
						case HistogramBinCreationMethod.FixedWidth:
							acc = Histogram.ComputeFixedWidthBins(u.Min(), u.Max(), binwidth.Value);
							break;
						case HistogramBinCreationMethod.FixedCount:
							acc = Histogram.ComputeFixedCountBins(u.Min(), u.Max(), bincount.Value);
							break;
					}

					for (int segix = 0; segix < _segmentlabels.Length; ++segix)
					{
						var att = new Histogram(
							acc,
							acc.Select(b => String.Format("{0:F2} to {1:F2}", b.Min, b.Max)),
							"None");

						bool[] includes = _include.GetRow(segix).Select(b => b == 1).ToArray();

						att.AddValuesToSeries(
									"None",
									u.Where((v, i) => includes[i]),
									_weights.Where((v, i) => includes[i]));

						histset[_segmentlabels[segix]].Add(new AttributeHistogram { Attribute = -1, Level = -1, Histogram = att });
					}
				}
			}

			return histset;
		}

		/// <summary>
		///     Represents the histogram of a single attribute, attribute level or none parameter.
		/// </summary>
		public class AttributeHistogram
		{
			/// <summary>
			///     Gets or sets the index of the attribute that was used to drive the statistics.  -1 indicates the
			///     none parameter.
			/// </summary>
			public int Attribute { get; set; }

			/// <summary>
			///     Gets or sets the index of the level used to drive the statistics if applicable.  -1 indicates the
			///     statistic was driven by the attribute itself.
			/// </summary>
			public int Level { get; set; }

			/// <summary>
			///     Gets or sets the <see cref="Analysis.Histograms.Histogram" /> for the statistic.
			/// </summary>
			public Histogram Histogram { get; set; }
		}

		/// <summary>
		///     Represents the collection of attribute histograms of a single segment.
		/// </summary>
		public class SegmentHistogramSet
		{
			/// <summary>
			///     Has the collection of attribute histograms that comprise the set.
			/// </summary>
			private readonly List<AttributeHistogram> _attributes = new List<AttributeHistogram>();

			/// <summary>
			///     Gets or sets the name of the segment (kept for convenience).
			/// </summary>
			public string Segment { get; set; }

			/// <summary>
			///     Gets a read-only collection of statistics defining the set.
			/// </summary>
			public IEnumerable<AttributeHistogram> AttributeHistograms => _attributes;

			/// <summary>
			/// Insertion order is kept, so AttributeHistograms lists entries in model order with
			/// the none parameter last.
			/// </summary>
			public void Add(AttributeHistogram set)
			{
				_attributes.Add(set);
			}
		}

		/// <summary>
		/// Nulls the matrix after releasing it so a second call does nothing. Any Create*Async call
		/// after this fails with a NullReferenceException at _include.GetRow.
		/// </summary>
		public void Dispose()
		{
			if (_include != null)
			{
				_include.Dispose();
				_include = null;
			}
		}
	}
}
