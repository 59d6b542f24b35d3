/*
 * Runs a conjoint share simulation and packages the outcome. Option rows of attribute values first
 * have conditional prices applied. They are then checked for extrapolation and coded into design
 * rows by OptionCoder. Each respondent's utilities are combined with those rows through Multiply
 * and adjusted by the ISimulationMethod. The weighted shares are added to one SimulationShareInfo
 * bucket per segment and returned in a SimulatorOutput with warnings and summary info. The
 * ISimulationMethod must see Initialize first, then AdjustShares for each respondent, then
 * FinalProcessing once. Failures and cancellation come back as an output status rather than an
 * exception.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using ProtoBuf;
using BRASATEC.Analysis.Mathematics.Statistics;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.Conjoint.Attributes.Core;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.OperationResult;
using Status = BRASATEC.Shared.OperationResult.OperationResultStatus;
using BRASATEC.Data.VariableCoding.Core;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Extensions.ParallelAsync;
using BRASATEC.Shared.Progress.Abstractions;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    #region Output classes

    /// <summary>
    /// Result of one simulation run: status, error message, warnings, summary entries, shares per
    /// segment label and, when requested, one row per respondent. The default constructor marks
    /// success; the simulator builds a fresh instance with the other constructor when a run fails
    /// or is cancelled.
    /// </summary>
    internal class SimulatorOutput
    {
        /// <summary>
        /// Constructs a new SimulatorOutput.
        /// </summary>
        public SimulatorOutput()
        {
            // ResultStatus has a private setter, so an instance built here stays Success; the
            // error paths return a different instance instead of changing this one.
            ResultStatus = OperationResultStatus.Success;
        }

        /// <summary>
        /// Constructs a new SimulatorOutput.
        /// </summary>
        public SimulatorOutput(OperationResultStatus resultStatus, string errorMessage = null)
        {
            ResultStatus = resultStatus;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets the indication of whether processing completed normally, experienced an error, or was cancelled.
        /// </summary>
        public OperationResultStatus ResultStatus { get; private set; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Warnings keep the order in which AddWarning received them.
        /// </summary>
        private readonly List<string> _warnings = new List<string>();

        /// <summary>
        /// Gets any non-fatal warning messages.
        /// </summary>
        public IEnumerable<string> Warnings
        {
            get
            {
                return _warnings;
            }
        }

        /// <summary>
        /// Adds a warning message.
        /// </summary>
        public void AddWarning(string warning)
        {
            // Null or empty strings are dropped silently, so Warnings only ever holds non-empty
            // messages.
            if (!string.IsNullOrEmpty(warning))
                _warnings.Add(warning);
        }

        /// <summary>
        /// Filled once per run after FinalProcessing; holds whatever the method added plus the
        /// "None Option" and "Exponent" entries.
        /// </summary>
        public Dictionary<string, object> SummaryInfo { get; set; }

        /// <summary>
        /// Keyed by segment label; the exposed dictionary is this same instance, so callers see
        /// later AddShares calls.
        /// </summary>
        private readonly Dictionary<string, SimulationShareInfo> _shares = new Dictionary<string, SimulationShareInfo>();
        public IDictionary<string, SimulationShareInfo> SharesBySegment { get { return _shares; } }

        public void AddShares(string segment, SimulationShareInfo shareinfo)
        {
            // Indexer assignment replaces an existing entry for the same label instead of
            // throwing.
            _shares[segment] = shareinfo;
        }

        /// <summary>
        /// Both per-respondent members stay null until the first AddIndividual call, so they are
        /// null whenever individual results were not requested.
        /// </summary>
        public List<IndividualShareInfo> IndividualResults { get; private set; }
        /// <summary>
        /// Maps a respondent's index in the ID list to its position in IndividualResults.
        /// Respondents finish in any order under parallel processing; if respondent 5 finishes
        /// first, IndividualIndices[5] is 0.
        /// </summary>
        public Dictionary<int, int> IndividualIndices { get; private set; }

        public void AddIndividual(int idx, string id, bool[] segmentmembership, double[] shares)
        {
            if (IndividualResults == null)
            {
                IndividualResults = new List<IndividualShareInfo>();
                IndividualIndices = new Dictionary<int, int>();
            }

            // Count is read before the list append, so the stored value is the position the new
            // entry takes. Dictionary.Add throws on a repeated idx. Neither collection is
            // synchronized, so the simulator calls this under its lock.
            IndividualIndices.Add(idx, IndividualIndices.Count);
            IndividualResults.Add(new IndividualShareInfo () { ID = id, SegmentMembership = segmentmembership, Shares = shares });
        }
    }

    #endregion

    #region Serialization Classes

    /// <summary>
    /// Protobuf contract for a stored simulation result; the member numbers identify each field in
    /// the encoded data, so renumbering stops older encoded results from reading back into the same
    /// properties.
    /// </summary>
    [ProtoContract]
    internal class SerializedSimulationResult
    {

        [ProtoMember(1)]
        public string ResultType { get; set; }

        [ProtoMember(2)]
        public bool Success { get; set; }

        [ProtoMember(3)]
        public string ErrorMessage { get; set; }

        [ProtoMember(4)]
        public string[] Warnings { get; set; }

        [ProtoMember(5)]
        public Dictionary<string, string> SummaryInfo { get; set; }

        [ProtoMember(6)]
        public DateTime StartTime { get; set; }

        [ProtoMember(7)]
        public DateTime FinishTime { get; set; }

        [ProtoMember(8)]
        public UtilityType UtilityType { get; set; }

        [ProtoMember(9)]
        public int RespondentCount { get; set; }

        [ProtoMember(10)]
        public string[] OptionLabels { get; set; }

        [ProtoMember(11)]
        public string[] NettedShareLabels { get; set; }

        [ProtoMember(12)]
        public string[] MainReportLabels { get; set; }

        [ProtoMember(13)]
        public bool HasNoneOption { get; set; }

        [ProtoMember(14)]
        public string NoneLabel { get; set; }

        [ProtoMember(15)]
        public double MarketSize { get; set; }

        [ProtoMember(16)]
        public Tuple<double, double>[] WithInterpolatedValues { get; set; }

        [ProtoMember(17)]
        public Dictionary<int, double[]> OriginalOptions { get; set; }

        [ProtoMember(18)]
        public ObjectiveFunction[] ReportObjectives { get; set; }

        [ProtoMember(19)]
        public ObjectiveFunction[] SearchObjectives { get; set; }

        [ProtoMember(20)]
        public Dictionary<string, int[]> NettedShareInfo { get; set; }

        [ProtoMember(21)]
        public SimulationMethod SimMethod { get; set; }

        [ProtoMember(22)]
        public int SearchResultLimit { get; set; }

        [ProtoMember(23)]
        public string[] SegmentLabels { get; set; }

        [ProtoMember(24)]
        public Dictionary<string, int> SegmentCounts { get; set; }

        [ProtoMember(25)]
        public Dictionary<string, double> SegmentWeights { get; set; }

        [ProtoMember(26)]
        public Dictionary<string, double> SegmentESS { get; set; }

        [ProtoMember(27)]
        public bool UsingRespondentWeights { get; set; }

        [ProtoMember(28)]
        public IndividualShareInfo[] IndividualResults { get; set; }

        [ProtoMember(29)]
        public Dictionary<int, int> IndividualIndices { get; set; }

        [ProtoMember(30)]
        public SimulationResult.SensitivityRunInfo[] SensitivityRuns { get; set; }

        [ProtoMember(31)]
        public Dictionary<string, int> SensitivityIDLookup { get; set; }

        [ProtoMember(32)]
        public int ExpectedSearchResultCount { get; set; }

        [ProtoMember(33)]
        public Dictionary<string[], ObjectivesResultItem> StandardResults { get; set; }

        [ProtoMember(34)]
        public SearchResultList.SearchResultListItem[] SearchResults { get; set; }

        [ProtoMember(35)]
        public int SolverProduct { get; set; }

        [ProtoMember(36)]
        public int SolverAttribute { get; set; }

        [ProtoMember(37)]
        public double SolverValue { get; set; }

        [ProtoMember(38)]
        public WillingnessToPayResultInfoItem[] WillingnessToPayInfo { get; set; }



    }

    #endregion

    /// <summary>
    /// Implements the conjoint simulator.
    /// </summary>
    internal class Simulator
    {
        private readonly IConjointExerciseSimulationInfo _conjointExercise;
        private readonly IConjointUtilityProvider _utilityProvider;
        /// <summary>
        /// Exercise attribute info merged with the utility provider's model in the constructor;
        /// both the extrapolation check and option coding read it.
        /// </summary>
        private IAttributeModel _attributeModel;
        private readonly BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ISimulatorConfiguration _simulatorConfiguration;
        #region delegates

        /// <summary>
        /// Takes the caller's option matrix and returns a separate matrix whose price columns may
        /// have been rewritten.
        /// </summary>
        private delegate double[][] ConditionalPriceHandler(double[][] options);

        /// <summary>
        /// Non-null only when the exercise has conditional price info; HandleConditionalPrice
        /// depends on it being set.
        /// </summary>
        private readonly ConditionalPriceCoder _condPriceCoder = null;

        /// <summary>
        /// Set in the constructor to either HandleConditionalPrice or a plain Copy, so both
        /// branches return the result of Copy rather than the caller's array.
        /// </summary>
        private readonly ConditionalPriceHandler _adjustForConditionalPrice = null;

        /// <summary>
        /// Returns true when any option value lies outside its attribute's level values, as judged
        /// by ValueCodeMapping.IsExtrapolatedValue. It throws instead when such a value belongs to
        /// an attribute taking part in an interaction where neither partner is effects coded.
        /// </summary>
        private bool HasExtrapolation(IAttributeModel model, double[][] options)
        {
            var interactionAtts = new List<int>();
            for (int ii = 0; ii < model.Interactions.Count; ii++)
            {
                var att1 = model.Interactions[ii].Attribute1;
                var att2 = model.Interactions[ii].Attribute2;
                // An interaction is collected only when both of its attributes use a coding other
                // than Effects; if either partner is effects coded, the pair is skipped and
                // extrapolation on it is not blocked here.
                if (model.AttributeCodingMethods[att1] != AttributeCodingMethod.Effects &&
                    model.AttributeCodingMethods[att2] != AttributeCodingMethod.Effects)
                {
                    // An attribute in several interactions is added more than once; Contains gives
                    // the same answer either way.
                    interactionAtts.AddRange(new[] { att1, att2 });
                }
            }

            bool found = false;
            for (int ii = 0; ii < options.Length; ii++)
            {
                for (int jj = 0; jj < model.Count; jj++)
                {
                    // Cells equal to double.Epsilon are skipped; the same value is handed to
                    // ConceptCoder in OptionCoder.Code.
                    if (options[ii][jj] == double.Epsilon) continue;
                    if (ValueCodeMapping.IsExtrapolatedValue(options[ii][jj], model[jj].GetLevelValues()))
                    {
                        if (interactionAtts.Contains(jj))
                        {
                            // The throw stops the scan at the first such cell; the SimulateAsync
                            // callers catch it and return an Error output carrying this message.
                            throw new Exception("Extrapolation for attributes with interactions is not permitted.");
                        }
                        // The scan continues after a hit so that every remaining cell is still
                        // tested against the interaction rule.
                        found = true;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// For each price attribute, collects the values of its participating attributes from an
        /// option row, in the order GetParticipatingAttributes gives them. The result of
        /// GetPriceValue is written into that row's price column of the copy. Example: if price
        /// attribute 3 depends on attributes 0 and 1 and a row is [2, 1, 4, 9], participants is [2,
        /// 1] and tempOptions[ii][3] becomes GetPriceValue(3, [2, 1]).
        /// </summary>
        private double[][] HandleConditionalPrice(double[][] options)
        {
            var tempOptions = options.Copy();

            foreach (var priceatt in _condPriceCoder.PriceAttributes)
            {
                var attParticipants = _condPriceCoder.GetParticipatingAttributes(priceatt);
                for (int ii = 0; ii < options.Length; ii++)
                {
                    var participants = new List<double>();
                    foreach (var att in attParticipants)
                    {
                        // Participants are read from the original options, not tempOptions, so a
                        // price written earlier in this loop never feeds another price attribute's
                        // lookup.
                        participants.Add(options[ii][att]);
                    }
                    tempOptions[ii][priceatt] = _condPriceCoder.GetPriceValue(priceatt, participants);
                }
            }

            return tempOptions;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the dependencies, merges the attribute model once per instance and picks the
        /// conditional price handler that every SimulateAsync call on this instance uses.
        /// </summary>
        public Simulator(IConjointExerciseSimulationInfo conjointExercise, IConjointUtilityProvider utilityProvider, BRASATEC.Analysis.Simulation.Conjoint.Abstractions.ISimulatorConfiguration simulatorConfiguration)
        {
            _conjointExercise = conjointExercise;
            _utilityProvider = utilityProvider;
            _simulatorConfiguration = simulatorConfiguration;
            _attributeModel = _conjointExercise.AttributeInfo.MergeModels(_utilityProvider.Model);

            // The coder is built when either info source has entries, and both sources are passed
            // to it together even when only one of them is non-empty.
            if ((_conjointExercise.ReadOnlyConditionalPriceInfo?.Any() == true) ||
                (_conjointExercise.ConditionalPriceInfo?.Any() == true))
            {
                _condPriceCoder = new ConditionalPriceCoder(_conjointExercise.AttributeInfo,
                                                            new ConditionalPriceInfo[] {
                                                                _conjointExercise.ReadOnlyConditionalPriceInfo,
                                                                _conjointExercise.ConditionalPriceInfo
                                                            });

                _adjustForConditionalPrice = HandleConditionalPrice;
            }
            else
            {
                _adjustForConditionalPrice = opts => opts.Copy();
            }
        }

        /// <summary>
        /// Creates a new Simulator for a single run and forwards everything to the instance method,
        /// so each call repeats the model merge and handler selection.
        /// </summary>
        internal static async Task<SimulatorOutput> SimulateAsync(
            IConjointExerciseSimulationInfo conjointExercise,
            IConjointUtilityProvider utilityProvider,
            double[][] options,
            bool includenone,
            double exponent,
            ISimulationMethod method,
            ISegmentationProvider segments,
            IRespondentWeightingProvider weighting,
            bool individualresults,
            INettedShareInfo netshareinfo,
            ISimulatorConfiguration simulatorConfiguration,
            IProgress<ProgressUpdate> progress,
            CancellationToken cancellationToken)
        {
            var sim = new Simulator(conjointExercise, utilityProvider, simulatorConfiguration);
            return await sim.SimulateAsync(
                options,
                includenone,
                exponent,
                method,
                segments,
                weighting,
                individualresults,
                netshareinfo,
                progress,
                cancellationToken
            ).ConfigureAwait(false);
        }

        #endregion

        /// <summary>
        /// Simulates every respondent returned by the utility provider, in parallel, and splits
        /// weighted shares into segment buckets. Null segmentation, weighting or netted-share
        /// providers fall back to default implementations. Any exception becomes an Error output
        /// and cancellation becomes a Cancelled output.
        /// </summary>
        public async Task<SimulatorOutput> SimulateAsync(
            double[][] options,
            bool includenone,
            double exponent,
            ISimulationMethod method,
            ISegmentationProvider segments,
            IRespondentWeightingProvider weighting,
            bool individualresults,
            INettedShareInfo netshareinfo,
            IProgress<ProgressUpdate> progress,
            CancellationToken cancellationToken)
        {
            try
            {
                if (segments == null)
                    segments = new DefaultSegmentProvider();

                if (weighting == null)
                    weighting = new DefaultRespondentWeightingProvider();

                if (netshareinfo == null)
                    netshareinfo = new DefaultNettedShareInfo();

                var result = new SimulatorOutput();

                // Conditional prices are applied before the extrapolation check, so the computed
                // price values are what get checked, coded and passed to the method.
                var adjustedOptions = _adjustForConditionalPrice(options);
                if (HasExtrapolation(_attributeModel, adjustedOptions))
                {
                    // A method that rejects extrapolation aborts the whole run through the catch
                    // below; otherwise the run continues with a single warning however many cells
                    // were extrapolated.
                    if (!method.AllowsExtrapolation())
                        throw new Exception(string.Format("{0} does not allow extrapolation.", method.Type.ToDescription()));

                    result.AddWarning(
                           "Warning: This simulation contains an extrapolated value.  The simulator used straight-line projection to estimate the level utility.");
                }

                // One coded row per option, plus a trailing none row only when the utility model
                // has a none parameter and includenone is true; codedOptions.Length is therefore
                // the option count or one more.
                var codedOptions = OptionCoder.Code(adjustedOptions, _attributeModel, _utilityProvider.ContainsNoneParameter, includenone);

                var segmentLabels = await segments.GetSegmentLabelsAsync(cancellationToken).ConfigureAwait(false);
                // One bucket per segment label in label order; position ii must match position jjj
                // in the membership array that GetRespSegmentsAsync returns for each respondent.
                var buckets = new SimulationShareInfo[segmentLabels.Count];
                for (int ii = 0; ii < segmentLabels.Count; ii++)
                {
                    buckets[ii] = SimulationShareInfo.Create(codedOptions.Length, netshareinfo, true);
                }

                IEnumerable<string> respIDs = await _utilityProvider.GetRespondentIdsAsync(cancellationToken).ConfigureAwait(false);
                // The ID list is materialized once; the index r into this array is the respondent
                // index recorded with individual results.
                string[] respIds = respIDs.AsArray();
                int respCount = respIds.Length;

                // Initialize must run before any AdjustShares call; it receives the respondent
                // count and whether individual results are wanted.
                method.Initialize(adjustedOptions, codedOptions, respCount, exponent, individualresults);

                var dtStart = DateTime.Now;
                var lstIDsWithoutWeights = new List<string>();

                // One lock guards the missing-weight list, the output object and the buckets,
                // because respondents are processed concurrently up to MaxDegreeOfParallelism.
                var _lockObj = new object();

                int completed = 0;

                // Runs the callback once for each index in 0 to respCount minus 1; the
                // per-callback token c is passed on to every provider and method call.
                await ParallelChannelsAsync.ForAsync(
                0, respCount,
                _simulatorConfiguration.MaxDegreeOfParallelism, cancellationToken,
                async (r, c) =>
                {
                    UtilityRecord rec = await _utilityProvider.GetUtilitiesAsync(respIds[r], c).ConfigureAwait(false);
                    // shares starts as the product from Multiply and is then rewritten in place by
                    // the method before it is accumulated.
                    var shares = codedOptions.Multiply(rec.Utilities);

                    double weight = 1.0;

                    // Weights come from the utility record when the weighting provider is
                    // UtilityRunRespondentWeighting. Otherwise each ID is looked up; a missing
                    // weight leaves 1.0 in place and the ID is recorded for the warning after the
                    // loop.
                    if (weighting is UtilityRunRespondentWeighting)
                    {
                        weight = rec.Weight;
                    }
                    else
                    {
                        var weightResult = await weighting.GetWeightAsync(rec.ID, c).ConfigureAwait(false);
                        if (weightResult.HasValue)
                        {
                            weight = weightResult.Value;
                        }
                        else
                        {
                            lock (_lockObj)
                            {
                                lstIDsWithoutWeights.Add(rec.ID);
                            }
                        }

                    }

                    // A single negative weight aborts the entire run; the outer catch turns it
                    // into an Error output with this message. A weight of zero is accepted.
                    if (weight < 0)
                        throw new Exception(string.Format("Respondent '{0}' has a weight less than zero ({1}).  Negative weights are not allowed.", rec.ID, weight));

                    // Passed by ref so the method may replace the array; the buckets and
                    // individual results receive the adjusted values.
                    method.AdjustShares(rec.ID, weight, ref shares, c);

                    var segmembership = await
                    segments.GetRespSegmentsAsync(rec.ID, c).ConfigureAwait(false);

                    // AddIndividual and the bucket Adds are not synchronized themselves, so they
                    // run under the shared lock. A respondent in several segments adds the same
                    // shares and weight to each of those buckets.
                    lock (_lockObj)
                    {
                        if (individualresults)
                            result.AddIndividual(r, rec.ID, segmembership, shares);

                        for (int jjj = 0; jjj < segmembership.Length; jjj++)
                        {
                            if (segmembership[jjj])
                                buckets[jjj].Add(shares, weight);
                        }
                    }

                    // The completed counter only advances when a progress reporter is supplied.
                    // Interlocked keeps concurrent increments from being lost, but the value read
                    // afterwards can already include other respondents.
                    if (progress != null)
                    {
                        System.Threading.Interlocked.Increment(ref completed);
                        var elapsed = DateTime.Now - dtStart;
                        // During the first 10 seconds only the count is reported; after that a
                        // remaining-time estimate is added.
                        if (elapsed.TotalSeconds > 10)
                        {
                            // This is respondents per second; the +1 keeps the
                            // rate above zero on the first report. Example: 49 done after 20 s
                            // gives 50/20 = 2.5 per second, and with 200 respondents the remaining
                            // estimate is 151/2.5 = 60.4 s.
                            double respondentsPerSecond = (double)(completed + 1) / elapsed.TotalSeconds;
                            double secondsRemaining = (double)(respCount - completed) / respondentsPerSecond;
                            progress.Report(new ProgressUpdate(
                                ((double)completed / (double)respCount),
                                string.Format(
                                    "Respondent {0}/{1}, {2} remaining",
                                    completed,
                                    respCount,
                                    TimeSpan.FromSeconds(secondsRemaining).ToFriendlyTimeString()
                                )
                            ));
                        }
                        else
                        {
                            progress.Report(new ProgressUpdate(((double)completed / (double)respCount), string.Format("Respondent {0}/{1}", completed, respCount)));
                        }
#pragma warning disable 0612
                        // Each respondent briefly yields after reporting progress.
                        await Task.Delay(1).ConfigureAwait(false);
#pragma warning restore 0612
                    }
                })
                .ConfigureAwait(false);


                // One respondent without a weight is named in the warning; two or more are
                // reported only as a count; none adds no warning.
                if (lstIDsWithoutWeights.Count() == 1)
                {
                    result.AddWarning(
                        string.Format(
                            "Warning: Respondent '{0}' does not have a specified respondent weight, and a default of 1.0 has been used.",
                            lstIDsWithoutWeights.First()));
                }
                else if (lstIDsWithoutWeights.Count() > 1)
                {
                    result.AddWarning(string.Format("Warning: {0} respondents do not have a specified respondent weight, and a default of 1.0 has been used for those respondents.", lstIDsWithoutWeights.Count));
                }

                var summary = new Dictionary<string, object>();
                // The method may replace or change the buckets and add its own summary entries.
                // The two generic entries below are written afterwards and overwrite keys of the
                // same name.
                method.FinalProcessing(ref buckets, ref summary);
                summary["None Option"] = includenone ? "Included" : "Not included";
                if (method.AllowsExponent())
                    summary["Exponent"] = exponent;
                else
                    summary["Exponent"] = "Not applicable";
                result.SummaryInfo = summary;

                // Buckets are matched back to labels by index after final processing, so the array
                // the method leaves must keep one bucket per label in the same order.
                for (int ii = 0; ii < segmentLabels.Count; ii++)
                {
                    result.AddShares(segmentLabels[ii], buckets[ii]);
                }

                return result;
            }
            catch (OperationCanceledException)
            {
                // Cancellation is reported as a status, not rethrown, so callers check
                // ResultStatus rather than catching.
                return new SimulatorOutput(Status.Cancelled);
            }
            catch (Exception ex)
            {
                // Other failures, including the extrapolation and negative weight exceptions, are
                // traced and returned as Error with only the exception message.
                Trace.WriteLine(ex.Message + "\n" + ex.StackTrace);
                return new SimulatorOutput(Status.Error, ex.Message);
            }
        }

        /// <summary>
        /// Simulates using the utilities of the first respondent the provider lists, via the
        /// single-vector overload. With no respondents, First throws InvalidOperationException;
        /// this line sits outside any try, so that exception reaches the caller instead of becoming
        /// an Error output.
        /// </summary>
        public async Task<SimulatorOutput> SimulateAsync(double[][] options, bool includeNone, double exponent, ISimulationMethod method, INettedShareInfo netshareinfo = null)
        {
            var utility = await _utilityProvider.GetUtilitiesAsync((await _utilityProvider.GetRespondentIdsAsync(default).ConfigureAwait(false)).First()).ConfigureAwait(false);

            return await this.SimulateAsync(
                options,
                utility.Utilities,
                _utilityProvider.ContainsNoneParameter,
                includeNone,
                exponent,
                method,
                netshareinfo).ConfigureAwait(false);
        }

        /// <summary>
        /// Single-vector run that completes synchronously and returns a finished task. It treats
        /// the utilities as one respondent with weight 1.0 and an empty ID, with no segmentation.
        /// The result is stored under the fixed label "Total@INTERNAL".
        /// </summary>
        public Task<SimulatorOutput> SimulateAsync(double[][] options, double[] utilities, bool hasNoneUtility, bool includeNone, double exponent, ISimulationMethod method,
            INettedShareInfo netshareinfo)
        {
            try
            {
                if (netshareinfo == null) netshareinfo = new DefaultNettedShareInfo();
                var result = new SimulatorOutput();

                var adjustedOptions = _adjustForConditionalPrice(options);
                if (HasExtrapolation(_attributeModel, adjustedOptions))
                {
                    if (!method.AllowsExtrapolation()) throw new Exception(string.Format("{0} does not allow extrapolation.", method.Type.ToDescription()));
                    result.AddWarning("Warning: This simulation contains an extrapolated value.  The simulator used straight-line projection to estimate the level utility.");
                }

                var codedOptions = OptionCoder.Code(adjustedOptions, _attributeModel, hasNoneUtility, includeNone);

                // Respondent count 1 and individual results off, matching the single AdjustShares
                // call below.
                method.Initialize(adjustedOptions, codedOptions, 1, exponent, false);

                var sims = codedOptions.Multiply(utilities);
                // The default token cannot be cancelled; the OperationCanceledException catch
                // still covers a method that throws it on its own.
                method.AdjustShares(string.Empty, 1.0, ref sims, default(CancellationToken));


                // CreateAggregate builds the bucket straight from one share vector, instead of the
                // Create and Add sequence used in the respondent loop.
                SimulationShareInfo[] shareinfo = new[] { SimulationShareInfo.CreateAggregate(sims, netshareinfo) };

                var summary = new Dictionary<string, object>();
                method.FinalProcessing(ref shareinfo, ref summary);
                summary["None Option"] = includeNone ? "Included" : "Not included";
                if (method.AllowsExponent())
                    summary["Exponent"] = exponent;
                else
                    summary["Exponent"] = "Not applicable";
                result.SummaryInfo = summary;

                result.AddShares("Total@INTERNAL", shareinfo[0]);

                return Task.FromResult(result);
            }
            catch (OperationCanceledException)
            {
                return Task.FromResult(new SimulatorOutput(Status.Cancelled));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + "\n" + ex.StackTrace);
                return Task.FromResult(new SimulatorOutput(Status.Error, ex.Message));
            }
        }


        #region Class OptionCoder


        /// <summary>
        /// Turns option rows of attribute values into coded design rows through ConceptCoder, using
        /// a fixed one-to-one mapping from the six listed attribute coding methods to variable
        /// coding methods.
        /// </summary>
        internal static class OptionCoder
        {
            /// <summary>
            /// Built once in the static constructor and shared by every Code call.
            /// </summary>
            private static readonly Dictionary<AttributeCodingMethod, VariableCodingMethod> _codingMethodMapping;

            static OptionCoder()
            {
                _codingMethodMapping = new Dictionary<AttributeCodingMethod, VariableCodingMethod>()
                {
                    {AttributeCodingMethod.Dummy, VariableCodingMethod.Dummy},
                    {AttributeCodingMethod.Vector, VariableCodingMethod.Vector},
                    {AttributeCodingMethod.Linear, VariableCodingMethod.Linear},
                    {AttributeCodingMethod.Quadratic, VariableCodingMethod.Quadratic},
                    {AttributeCodingMethod.Quasi_Linear, VariableCodingMethod.Quasi_Linear},
                    {AttributeCodingMethod.Effects, VariableCodingMethod.Effects}
                };
            }

            /// <summary>
            /// Produces an options matrix in which the options are shown using the binary coding scheme used in the multinomial logit part worth utility function.  A "none" option is appended when the model has a none parameter and it is requested.  
            /// </summary>
            /// <param name="hasnoneparameter">If false, no "none" field will be added to the resulting options matrix.</param>
            public static double[][] Code(double[][] options, IAttributeModel model, bool hasnoneparameter, bool includenoneoption)
            {
                // A new coder is built for each call; double.Epsilon is the same value
                // HasExtrapolation skips.
                var coder = new ConceptCoder(model, _codingMethodMapping, double.Epsilon);
                var result = new List<double[]>();
                foreach (double[] doubles in options)
                {
                    // Rows are coded one by one in input order, so coded row i corresponds to
                    // option i; the none row, when added, is always last.
                    result.Add(coder.CodeValues(doubles, hasnoneparameter).AsArray());
                }

                if (hasnoneparameter && includenoneoption)
                    result.Add(coder.CodeNone().AsArray());

                return result.ToArray();
            }
        }

        #endregion

    }

    #region Output Classes

    /// <summary>
    /// A value with its standard error, serialized through protobuf, plus derived 95% interval
    /// bounds that are computed on read and not serialized.
    /// </summary>
    [ProtoContract]
    public class ValueErrorPair
    {
        [ProtoMember(1)]
        public double Value { get; set; }

        [ProtoMember(2)]
        public double Error { get; set; }

        /// <summary>
        /// The bounds of the 95% confidence interval, Error being the standard error.
        /// </summary>
        public double LowerCI => Value - 1.96 * Error;

        /// <summary>
        /// Example: Value 10 and Error 2 give 10 + 1.96 × 2 = 13.92 here and 6.08 for LowerCI.
        /// </summary>
        public double UpperCI => Value + 1.96 * Error;
    }


    /// <summary>
    /// One willingness-to-pay result row for a segment and attribute, serialized through protobuf
    /// and also stored in SerializedSimulationResult member 38.
    /// </summary>
    [ProtoContract]
    public class WillingnessToPayResultInfoItem
    {
        [ProtoMember(1)]
        public string Segment { get; set; }

        [ProtoMember(2)]
        public int Attribute { get; set; }

        [ProtoMember(3)]
        public double ReferenceValue { get; set; }

        [ProtoMember(4)]
        public double LevelValue { get; set; }

        [ProtoMember(5)]
        public int WtpExpectedBasis { get; set; }

        [ProtoMember(6)]
        public int WtpBasis { get; set; }

        [ProtoMember(7)]
        public double WtpAverage { get; set; }

        [ProtoMember(8)]
        public double WtpStandardError { get; set; }

        [ProtoMember(9)]
        public double ExtrapolationPct { get; set; }
    }
    #endregion

}
