using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ProtoBuf;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.XmlSerializers.Core;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.OperationResult;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    
    
    /// <summary>
    /// Contains the results of any simulation operation (simulation, sensitivity, search)
    /// </summary>
    public class SimulationResult: IDisposable
    {
        #region Private Fields

        /// <summary>
        /// One row per scenario option, in the order of OptionLabels, and one column per attribute,
        /// the same index used with exercise.AttributeInfo. Each cell holds the fixed value, or a
        /// range's default (0 when the range has none). Sensitivity and search copy a row and
        /// overwrite cells from their tuples before pricing, so these rows themselves keep the
        /// scenario's starting values.
        /// </summary>
        private double[][] _originaloptions;
        /// <summary>
        /// Maps each netted label to the option indices it groups; GetNettedShareFromOptionIndex
        /// goes the other way. It is null when the scenario has no netted info, and the code only
        /// reaches it after checking NettedShareLabels.
        /// </summary>
        private INettedShareInfo _nettedshareinfo;
        private SimulationMethod _simmethod;
        /// <summary>
        /// Per-respondent shares from the last SetSimulationResults; _individualIndices maps the
        /// respondent index that GetIndividualResult receives to a position in this list.
        /// </summary>
        private List<IndividualShareInfo> _individualResults;
        private Dictionary<int, int> _individualIndices;

        /// <summary>
        /// Captured from ExperimentalOptions in the constructor and passed to EvaluateSingle;
        /// sensitivity uses the second flag, and search always passes false.
        /// </summary>
        private bool _useIncrementalPricingInSimulation;
        /// <summary>
        /// One entry per AddSensitivityResult call, in call order; GetSensitivityRunInfo and
        /// GetSensitivityResultsBySegment index into it by that order.
        /// </summary>
        private List<SensitivityRunInfo> _sensitivityRuns;
        private bool _useIncrementalPricingInSensitivity;

        /// <summary>
        /// Null until InitializeSearchResults runs, which is why SearchResultCount falls back to 0
        /// and Dispose checks for null.
        /// </summary>
        private SearchResultList _searchRuns;
        
        private List<WillingnessToPayResultInfoItem> _willingnessToPayInfo;

        /// <summary>
        /// Stays -1 unless the scenario's search settings turn on LimitResults, in which case it
        /// takes SetsToReport; it is handed to SearchResultList.Create and serialized as is.
        /// </summary>
        private int _searchresultlimit = -1;

        /// <summary>
        /// Concurrent collections allow AddWarnings and segment updates from several callers at
        /// once, since AddSearchResult locks only the run list and the summary info.
        /// </summary>
        private readonly ConcurrentBag<string> _warnings = new ConcurrentBag<string>();

        /// <summary>
        /// Values must be string, double or int, because ToSerializedResult throws on any other
        /// type, a null value included.
        /// </summary>
        private Dictionary<string, object> _summaryinfo = new Dictionary<string, object>();
        
        #endregion

        #region Public Properties

        /// <summary>
        /// Defaults to Xbc; RespondentCount is copied from the utility provider only for Xbc, so
        /// for other types it stays 1, and that 1 is what pricing receives as
        /// Reserved_Respcount_Value.
        /// </summary>
        public UtilityType UtilityType { get; private set; } = UtilityType.Xbc;

        public int RespondentCount { get; private set; } = 1;

        /// <summary>
        /// Used as the key for the none option in every result table and appended to the report
        /// labels whenever HasNoneOption is true.
        /// </summary>
        public string NoneLabel { get; private set; } = "None";

        /// <summary>
        /// Stays 1.0 until a pricing evaluator is supplied; every PSV, Revenue, Profit and
        /// VolumeThreshold value is multiplied by it, and each priced call overwrites it.
        /// </summary>
        public double MarketSize { get; private set; } = 1.0;

        /// <summary>
        /// Segment figures are keyed by the display label returned by FixSegmentLabel, the same key
        /// used in Results, so lookups must use those labels and not the engine's raw keys.
        /// </summary>
        public ConcurrentDictionary<string, int> SegmentCounts { get; private set; } = new ConcurrentDictionary<string, int>(); 

        public ConcurrentDictionary<string, double> SegmentWeights { get; private set; } = new ConcurrentDictionary<string, double>(); 

        public ConcurrentDictionary<string, double> SegmentESS { get; private set; } = new ConcurrentDictionary<string, double>(); 

        /// <summary>
        /// Pairs of (option index, attribute index), stored as doubles, for range cells whose
        /// values include one that is not among the attribute's level values.
        /// </summary>
        private List<Tuple<double, double>> _withinterpolatedvalues = new List<Tuple<double, double>>();

        /// <summary>
        /// Simulation and sensitivity write into this default provider; InitializeSearchResults
        /// swaps it for a provider backed by the search run list, so after that, Results lookups
        /// read search runs.
        /// </summary>
        public IObjectiveResultProvider Results { get; private set; } = new DefaultObjectResultProvider();


        #endregion

        /// <summary>
        /// Maps a sensitivity run's ID to its position in _sensitivityRuns; it is filled as runs
        /// are added and carried through serialization.
        /// </summary>
        private Dictionary<string, int> _sensitivityIDLookup = new Dictionary<string, int>();

        /// <summary>
        /// Guards the SummaryInfo merge and the _searchRuns.Add call in AddSearchResult, the only
        /// two steps there that touch non-concurrent shared collections.
        /// </summary>
        private readonly object _lockobj = new object();
        /// <summary>
        /// -1 until InitializeSearchResults supplies the expected number of search runs; it is
        /// serialized so the list can be recreated with the same capacity hint.
        /// </summary>
        private int _expectedsearchresultcount = -1;

        #region Constructors

        /// <summary>
        /// Private so that results come only from Create, Fail or deserialization. Success starts
        /// true, and Fail's initializer overrides it. The two pricing flags are read here once, so
        /// a later change to ExperimentalOptions does not affect this result; a deserialized result
        /// takes the flags current when it is read, since they are not serialized.
        /// </summary>
        private SimulationResult()
        {
            Success = true;
            _useIncrementalPricingInSimulation = ExperimentalOptions.UseIncrementalPricingInSimulation;
            _useIncrementalPricingInSensitivity = ExperimentalOptions.UseIncrementalPricingInSensitivity;
        }

        /// <summary>
        /// The finalizer only forwards to Dispose, which disposes the search run list when one
        /// exists.
        /// </summary>
        ~SimulationResult()
        {
            Dispose();
        }

        /// <summary>
        /// Creates a new simulation result object
        /// </summary>
        /// <param name="resulttype">Type of results</param>
        /// <returns></returns>
        public static SimulationResult Create(string resulttype)
        {
            // StartTime is local time; FinishTime stays at its default until Finish is called, so
            // ElapsedTime is only meaningful after Finish.
            return new SimulationResult
            {
                ResultType = resulttype,
                StartTime = DateTime.Now
            };
        }

        /// <summary>
        /// Returns a result with a failure and a message
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static SimulationResult Fail(string error)
        {
            // A failed result sets no ResultType, start time or labels; code that reads those
            // properties should check Success first.
            return new SimulationResult
            {
                Success = false,
                ErrorMessage = error
            };
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the result type
        /// </summary>
        public string ResultType { get; private set; }

        /// <summary>
        /// Gets a boolean indicating whether an error occured during the operation
        /// </summary>
        public bool Success { get; private set; }

        /// <summary>
        /// Gets the error message if an error occured during the operation
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Gets the warnings associated with the specified operation
        /// </summary>
        public IEnumerable<string> Warnings => _warnings;

        /// <summary>
        /// Contains some of the summary info. This will be stored in the real results object when the simulation is complete
        /// </summary>
        public IDictionary<string, object> SummaryInfo
        {
            // The getter returns the live dictionary, so the fill methods' key-by-key writes
            // through it change this result directly.
            get => _summaryinfo;
            set
            {
                // A null or empty assignment is ignored and keeps the current contents; otherwise
                // the entries are copied into a new dictionary, replacing everything held before.
                if (value != null && value.Count > 0)
                {
                    _summaryinfo = new Dictionary<string, object>(value);
                }
            }
        }

        /// <summary>
        /// Gets the starting date/time of the operation
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Gets the ending date/time of the operation
        /// </summary>
        public DateTime FinishTime { get; private set; }

        /// <summary>
        /// Gets the total elapsed time of the operation
        /// </summary>
        public TimeSpan ElapsedTime => FinishTime - StartTime;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a set of warnings
        /// </summary>
        /// <param name="warnings"></param>
        public void AddWarnings(IEnumerable<string> warnings)
        {
            // Null and empty strings are skipped and duplicates are kept; ConcurrentBag does not
            // keep insertion order, so Warnings may list them in a different order.
            foreach (var warning in warnings.Where(w => !string.IsNullOrEmpty(w)))
            {
                _warnings.Add(warning);
            }
        }

        /// <summary>
        /// Adds a set of warnings
        /// </summary>
        /// <param name="warnings"></param>
        public void AddWarnings(params string[] warnings)
        {
            // The cast makes the call bind to the IEnumerable overload; without it, a string[]
            // argument would pick this params overload again and recurse.
            AddWarnings((IEnumerable<string>) warnings);
        }

        /// <summary>
        /// Marks the elapsed time to be finished
        /// </summary>
        public void Finish()
        {
            // Sets only FinishTime; nothing in this class calls it, so the caller decides when the
            // operation ends.
            FinishTime = DateTime.Now;
        }
        #endregion

        #region Scenario Properties

        /// <summary>
        /// Index i here matches row i of _originaloptions and position i of every shares array from
        /// the simulator.
        /// </summary>
        public IList<string> OptionLabels { get; private set; }

        /// <summary>
        /// Never null after initialization or deserialization (an empty array when there are no
        /// netted groups), so loops over it can run unguarded.
        /// </summary>
        public IList<string> NettedShareLabels { get; private set; }

        /// <summary>
        /// Labels for the main report: options not absorbed into a netted group, then the netted
        /// labels, with the none label moved to the end; the getters default to this list.
        /// </summary>
        public IList<string> MainReportLabels { get; private set; }

        /// <summary>
        /// True only when the utilities contain a none parameter and the scenario asks for it; when
        /// true, the none share is the last element of each shares and standard error array.
        /// </summary>
        public bool HasNoneOption { get; private set; }

        public IEnumerable<Tuple<double, double>> OptionVariablesWithInterpolatedValues => _withinterpolatedvalues;

        public ObjectiveFunction[] ReportObjectives { get; private set; }

        public ObjectiveFunction[] SearchObjectives { get; private set; }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Must run before any fill method, since they all read OptionLabels, _originaloptions,
        /// ReportObjectives and the netted info set here. The work is synchronous and the returned
        /// task is already complete.
        /// </summary>
        internal Task InitializeScenarioPropertiesAsync(IConjointUtilityProvider utilProvider, IConjointExerciseSimulationInfo exercise,
            IConjointScenario scenario, INettedShareInfo nettedshareinfo, CultureInfo locale)
        {
            UtilityType = utilProvider.UtilityType;
            if (UtilityType == UtilityType.Xbc)
            {
                RespondentCount = utilProvider.RespondentCount;
            }

            OptionLabels = scenario.Options.Select(o => o.Label).ToArray();

            _nettedshareinfo = nettedshareinfo;
            // A null netted info becomes an empty label array, so the later loops over
            // NettedShareLabels do nothing and _nettedshareinfo is not dereferenced.
            NettedShareLabels = nettedshareinfo != null ? nettedshareinfo.Keys.ToArray() : Array.Empty<string>();
            _simmethod = scenario.Settings.SimulationMethod;
            
            // Without LimitResults the limit keeps its -1 initial value.
            if (scenario.Settings.SearchSettings.LimitResults)
            {
                _searchresultlimit = scenario.Settings.SearchSettings.SetsToReport;
            }

            // super-combine main report labels
            bool hasnoneparam = utilProvider.ContainsNoneParameter;
            // Both conditions are needed: a scenario can ask for a none option that the utilities
            // cannot supply.
            HasNoneOption = hasnoneparam && scenario.IncludeNoneOption;
            var mainlabels = OptionLabels.ToList();
            if (HasNoneOption)
            {
                mainlabels.Add(NoneLabel);
            }
            // For Share_Of_Preference the main report keeps every option label and adds no netted
            // labels.
            if (NettedShareLabels != null && scenario.Settings.SimulationMethod != SimulationMethod.Share_Of_Preference)
            {
                // Collects the positions of options swallowed by qualifying netted groups. Example
                // with options A, B, C, a none option and group AB = {A, B}: mainlabels goes
                // A,B,C,None,AB, then removing 1 and 0 gives C,None,AB, and the none step below
                // gives C,AB,None.
                var indicestoremove = new List<int>();
                foreach(var netlabel in NettedShareLabels)
                {
                    // Groups with fewer than two member labels are skipped, so a one-option group
                    // keeps that option's own label in the report.
                    var optionsforlabel = scenario.Settings.NettedShareVariables[netlabel];
                    if (optionsforlabel == null || optionsforlabel.Length < 2) continue;
                    // A group is also skipped when none of its labels match an option or the
                    // matched positions repeat; a skipped group keeps its members' labels in the
                    // report.
                    var indices = OptionLabels.IndicesOf(x => optionsforlabel.Contains(x));
                    if (indices == null || !indices.Any() || (indices.Count() != indices.Distinct().Count())) continue;
                    mainlabels.Add(netlabel);
                    indicestoremove.AddRange(indices);
                }
                // Removing from the highest position down keeps lower positions valid; removing 0
                // first would shift B into position 0 and the next removal of 1 would drop C
                // instead.
                foreach (var idx in indicestoremove.OrderByDescending(x => x))
                {
                    mainlabels.RemoveAt(idx);
                }
                if (HasNoneOption && NettedShareLabels.Any())
                {
                    // After the removals the none label sits right after the surviving options, at
                    // option count minus removed count (3 - 2 = 1 in the example), and is moved
                    // behind the netted labels.
                    var nonepos = OptionLabels.Count() - indicestoremove.Count();
                    var none = mainlabels[nonepos];
                    mainlabels.RemoveAt(nonepos);
                    mainlabels.Add(none);
                }
            }
            MainReportLabels = mainlabels.ToArray();

            // Each option becomes one value object per attribute, each either a fixed value or a
            // range with an optional default, converted with the given locale.
            var convertedobjects = scenario.Options.Select(s => s.ToOptionValues(exercise, locale).ToArray()).ToArray();
            _originaloptions = new double[convertedobjects.Length][];
            for (int i = 0; i < scenario.Options.Count; i++)
            {
                _originaloptions[i] = new double[convertedobjects[i].Length];
                for(int j = 0; j < convertedobjects[i].Length; j++)
                {
                    // For a range cell the stored number is the range's default when present;
                    // otherwise the array's initial 0 remains.
                    if (convertedobjects[i][j].IsRange)
                    {
                        if(convertedobjects[i][j].Default != null)
                        {
                            _originaloptions[i][j] = convertedobjects[i][j].Default.Value;
                        }
                        //check to see if the range values contain the users actual values
                        var exercisevalues = exercise.AttributeInfo[j].GetLevelValues(false);
                        if (convertedobjects[i][j].Values.Except(exercisevalues).Any())
                        {
                            //interpolated
                            _withinterpolatedvalues.Add(new Tuple<double, double>(i, j));
                        }
                    }
                    else
                    {
                        // A non-range cell stores its single fixed value.
                        _originaloptions[i][j] = convertedobjects[i][j].Value.Value;
                    }
                }
            }

            // Only ReportObjectives is filtered; SearchObjectives keeps whatever the settings
            // list, VolumeThreshold included.
            ReportObjectives = scenario.Settings.ReportObjectives;
            SearchObjectives = scenario.Settings.SearchSettings.Objectives;
            
            if (!_simmethod.AllowsVolume())
            {
                // When the simulation method does not allow volume, VolumeThreshold is removed, so
                // no pricing path below ever produces it for this result.
                ReportObjectives = ReportObjectives.Except(new[] { ObjectiveFunction.VolumeThreshold }).AsArray();
            }
            return Task.CompletedTask;
        }

        #endregion
        #region Specific Access Segment Properties
        /// <summary>
        /// Each fill method reassigns this from its own output's segment keys (display labels), so
        /// the last call decides the list.
        /// </summary>
        public IEnumerable<string> SegmentLabels { get; private set; }

        /// <summary>
        /// OR'ed over every segment of every call, so once any segment reports respondent weights
        /// this stays true.
        /// </summary>
        public bool UsingRespondentWeights { get; private set; }

        #endregion

        #region Individual Iterations

        public int IndividualResultCount => _individualResults?.Count ?? 0;

        /// <summary>
        /// Rebuilds one respondent's results in the same shape as a segment's: a share per option,
        /// the none share, netted sums, then priced objectives. The outputs come back through the
        /// ref parameters. Only SetSimulationResults fills the lists read here. When pricing
        /// applies, this also overwrites MarketSize on the instance.
        /// </summary>
        public void GetIndividualResult(int idx, IConjointExerciseSimulationInfo exercise,
                    IPricingEvaluator pricingeval, CultureInfo locale, ref string id, ref bool[] segmentmembership,
                    ref Dictionary<string, ObjectivesResultItem> results)
        {
            // idx is the respondent index known to the simulator, not a list position; it is
            // translated through _individualIndices before the list is read.
            if (!_individualIndices.ContainsKey(idx))
            {
                throw new Exception("The respondent index does not exist.");
            }
            var ssiresult = _individualResults[_individualIndices[idx]];
            id = ssiresult.ID;
            segmentmembership = ssiresult.SegmentMembership;
            var shares = ssiresult.Shares;
            results = new Dictionary<string, ObjectivesResultItem>();
            var optionlabels = OptionLabels.ToArray();
            for (int i = 0; i < optionlabels.Count(); i++)
            {
                // Individual shares carry no standard error, so double.Epsilon is stored in its
                // place, the value this class uses as its no-error marker.
                var convertedobject = new ObjectivesResultItem
                {
                    { ObjectiveFunction.Share, shares[i], double.Epsilon }
                };
                results[optionlabels[i]] = convertedobject;
            }
            if (HasNoneOption)
            {
                // The none share is taken from the last array element, which holds only when
                // HasNoneOption is true.
                var convertedobject = new ObjectivesResultItem
                {
                    { ObjectiveFunction.Share, shares.Last(), double.Epsilon }
                };
                results[NoneLabel] = convertedobject;
            }
            foreach (var key in NettedShareLabels)
            {
                var options = _nettedshareinfo[key];
                // A netted share is the plain sum of its members' shares, selected by position.
                // Example: shares [0.2, 0.3, 0.1, 0.4] with group {0, 1} gives 0.5.
                double sum = shares.Where((x, i) => options.Contains(i)).Sum();
                var convertedobject = new ObjectivesResultItem
                {
                    { ObjectiveFunction.Share, sum, double.Epsilon }
                };
                results[key] = convertedobject;
            }
            // Pricing runs only with an evaluator and at least one money objective requested;
            // otherwise the result holds shares alone.
            if (pricingeval != null && ReportObjectives.ContainsAny(ObjectiveFunction.PSV, ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.VolumeThreshold))
            {
                MarketSize = pricingeval.EvaluateMarketSize(locale);
                for (int i = 0; i < _originaloptions.Count(); i++)
                {
                    var option = _originaloptions[i];
                    var label = optionlabels[i];
                    ValueErrorPair optionshareinfo = results[label][ObjectiveFunction.Share];
                    // Methods that do not allow pricing replace the share with 1, so the
                    // objectives below become per-unit amounts times MarketSize instead of
                    // share-weighted ones.
                    if(!_simmethod.AllowsPricing())
                    {
                        optionshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                    }
                    double optionshare = optionshareinfo.Value;
                    // When the option belongs to a netted group, the group's total share is also
                    // passed on, as Reserved_Netted_Share_Value, alongside the option's own share.
                    if (NettedShareLabels.Any())
                    {
                        var netlabel = _nettedshareinfo.GetNettedShareFromOptionIndex(i);
                        if (!string.IsNullOrEmpty(netlabel))
                        {
                            optionshare = results[netlabel][ObjectiveFunction.Share].Value;
                        }
                    }
                    // The evaluator receives these fixed names for the option's share, its group's
                    // share and the respondent count.
                    var reservedvalues = new Dictionary<string, double> {
                        { "Reserved_Share_Value", optionshareinfo.Value },
                        { "Reserved_Netted_Share_Value", optionshare },
                        { "Reserved_Respcount_Value", RespondentCount }
                    };
                    double psv = 0, volume = 0;
                    // EvaluateSingle returns a per-unit psv and volume through the ref parameters
                    // for this option's attribute values.
                    pricingeval.EvaluateSingle(option, reservedvalues, exercise, _useIncrementalPricingInSimulation, locale, ref psv, ref volume);

                    // Example with MarketSize 1000, share 0.25, volume 20 and psv 12: PSV 3000,
                    // Revenue 5000, Profit 1000 × 8 × 0.25 = 2000, VolumeThreshold 250. Share and
                    // any other objective hit the default branch, which only moves on to the next
                    // objective.
                    foreach(var func in ReportObjectives)
                    {
                        switch(func)
                        {
                            case ObjectiveFunction.PSV:
                                results[label].Add(func, MarketSize * psv * optionshareinfo.Value, double.Epsilon);
                                break;
                            case ObjectiveFunction.Revenue:
                                results[label].Add(func, MarketSize * volume * optionshareinfo.Value, double.Epsilon);
                                break;
                            case ObjectiveFunction.Profit:
                                results[label].Add(func, MarketSize * (volume - psv) * optionshareinfo.Value, double.Epsilon);
                                break;
                            case ObjectiveFunction.VolumeThreshold:
                                results[label].Add(func, MarketSize * optionshareinfo.Value, double.Epsilon);
                                break;
                            default:
                                continue;
                        }
                    }

                }

                // A netted group's value for each non-Share objective is the sum of its members'
                // values computed just above.
                foreach (var key in NettedShareLabels)
                {
                    var options = _nettedshareinfo[key];
                    foreach (var func in ReportObjectives)
                    {
                        if (func == ObjectiveFunction.Share) continue;
                        var newvalue = 0.0;
                        foreach (var label in options.Select((x) => optionlabels[x])) // these should all be single value
                        {
                            newvalue += results[label][func].Value;
                        }
                        results[key].Add(func, newvalue, double.Epsilon);
                    }
                }

                // The none option only ever gets VolumeThreshold (share times MarketSize); the
                // getters drop it from PSV, Revenue and Profit requests.
                if (HasNoneOption && ReportObjectives.Contains(ObjectiveFunction.VolumeThreshold))
                {
                    var nonepair = results[NoneLabel][ObjectiveFunction.Share];
                    results[NoneLabel].Add(ObjectiveFunction.VolumeThreshold, nonepair.Value * MarketSize, nonepair.Error * MarketSize);
                }
            }
        }
        #endregion

        #region Simulation

        /// <summary>
        /// Sets the simulation-specific results of this result
        /// </summary>
        /// <param name="output"></param>
        /// <param name="exercise"></param>
        /// <param name="locale"></param>
        /// <param name="pricingeval"></param>
        internal void SetSimulationResults(SimulatorOutput output, IConjointExerciseSimulationInfo exercise, CultureInfo locale, IPricingEvaluator pricingeval = null)
        {
            // Failed simulator output is raised as an exception instead of being stored.
            if (output.ResultStatus == OperationResultStatus.Failure)
            {
                throw new Exception(output.ErrorMessage);
            }
            // Only a result created as "Simulation" may be filled here; SetSolverResults changes
            // ResultType to "Solver", after which this call throws.
            if (ResultType != "Simulation")
            {
                throw new Exception("This should not be called for sensitivity or searches");
            }


            _individualResults = output.IndividualResults;
            _individualIndices = output.IndividualIndices;

            // Goes through the SummaryInfo setter, so a non-empty output replaces the whole
            // summary and an empty one leaves it untouched, unlike the key-by-key merge of the
            // other fill methods.
            SummaryInfo = output.SummaryInfo;

            AddWarnings(output.Warnings);


            var optionlabels = OptionLabels.ToArray();
            // The engine's own segments ("Total@INTERNAL", "Other@INTERNAL") are kept under their
            // display names, "Total [Auto]" where a real segment is already called "Total".
            SegmentLabels = output.SharesBySegment.Keys.Select(k => SegmentationProviderConstants.FixSegmentLabel(k, output.SharesBySegment.Keys)).ToArray();
            // Counts, weight sums and effective sample sizes are stored under the display label,
            // overwriting any earlier value for that label.
            foreach (var segment in output.SharesBySegment.Keys)
            {
                var label = SegmentationProviderConstants.FixSegmentLabel(segment, output.SharesBySegment.Keys);
                var shareinfo = output.SharesBySegment[segment];
                SegmentCounts[label] = shareinfo.Count;
                SegmentWeights[label] = shareinfo.SumWeights;
                SegmentESS[label] = shareinfo.EffectiveSampleSize;
                UsingRespondentWeights |= shareinfo.UsingRespondentWeights; 
                // Shares and standard errors are read by position, so the simulator's arrays must
                // follow OptionLabels order, with the none entry last.
                for (int i = 0; i < optionlabels.Count(); i++)
                {
                    var convertedobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, shareinfo.Shares[i], shareinfo.StandardErrors[i] }
                    };
                    Results[label, optionlabels[i]] = convertedobject;
                }
                if (HasNoneOption)
                {
                    var convertedobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, shareinfo.Shares.Last(), shareinfo.StandardErrors.Last() }
                    };
                    Results[label, NoneLabel] = convertedobject;
                }
                // Netted shares here come from the segment's own netted results with their own
                // standard errors, not from summing option shares.
                foreach (var key in shareinfo.NettedShareLabels)
                {
                    double nettedshare = 0, nettedshareerror = 0;
                    shareinfo.GetNetShareResult(key, ref nettedshare, ref nettedshareerror);
                    var nettedresult_singleobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, nettedshare, nettedshareerror }
                    };
                    Results[label, key] = nettedresult_singleobject;
                }
            }
            if (pricingeval != null && ReportObjectives.ContainsAny(ObjectiveFunction.PSV, ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.VolumeThreshold))
            {
                MarketSize = pricingeval.EvaluateMarketSize(locale);
                foreach(var label in SegmentLabels)
                {
                    for (int i = 0; i < _originaloptions.Count(); i++)
                    {
                        var option = _originaloptions[i];
                        var optionlabel = optionlabels[i];
                        ValueErrorPair optionshareinfo = Results[label, optionlabel][ObjectiveFunction.Share];
                        // An option whose share is exactly double.Epsilon is treated as having no
                        // result and gets no priced objectives in this segment.
                        if (optionshareinfo.Value != double.Epsilon)
                        {
                            if (!_simmethod.AllowsPricing())
                            {
                                optionshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                            }
                            double optionshare = optionshareinfo.Value;
                            if (NettedShareLabels.Any())
                            {
                                var netlabel = _nettedshareinfo.GetNettedShareFromOptionIndex(i);
                                if (!string.IsNullOrEmpty(netlabel))
                                {
                                    optionshare = Results[label, netlabel][ObjectiveFunction.Share].Value;
                                }
                            }
                            var reservedvalues = new Dictionary<string, double> {
                            { "Reserved_Share_Value", optionshareinfo.Value },
                            { "Reserved_Netted_Share_Value", optionshare },
                            { "Reserved_Respcount_Value", RespondentCount }
                        };
                            double psv = 0, volume = 0;
                            pricingeval.EvaluateSingle(option, reservedvalues, exercise, _useIncrementalPricingInSimulation, locale, ref psv, ref volume);
                            foreach (var func in ReportObjectives)
                            {
                                switch (func)
                                {
                                    case ObjectiveFunction.PSV:
                                        // The error scales the share error by the same factor as
                                        // the value, and Math.Abs keeps it non-negative when psv
                                        // or volume minus psv is negative. A share error of
                                        // exactly double.Epsilon keeps the no-error marker.
                                        Results[label, optionlabel].Add(func, MarketSize * psv * optionshareinfo.Value, Math.Abs(optionshareinfo.Error != double.Epsilon ? MarketSize * psv * optionshareinfo.Error : double.Epsilon));
                                        break;
                                    case ObjectiveFunction.Revenue:
                                        Results[label, optionlabel].Add(func, MarketSize * volume * optionshareinfo.Value, Math.Abs(optionshareinfo.Error != double.Epsilon ? MarketSize * volume * optionshareinfo.Error : double.Epsilon));
                                        break;
                                    case ObjectiveFunction.Profit:
                                        Results[label, optionlabel].Add(func, MarketSize * (volume - psv) * optionshareinfo.Value, Math.Abs(optionshareinfo.Error != double.Epsilon ? MarketSize * (volume - psv) * optionshareinfo.Error : double.Epsilon));
                                        break;
                                    case ObjectiveFunction.VolumeThreshold:
                                        Results[label, optionlabel].Add(func, MarketSize * optionshareinfo.Value, Math.Abs(optionshareinfo.Error != double.Epsilon ? MarketSize * optionshareinfo.Error : double.Epsilon));
                                        break;
                                    default:
                                        continue;
                                }
                            }
                        }
                    }
                    // For each netted group, the value is the sum of member values. The error is
                    // the sum of each member's value divided by its share, times the group's share
                    // error. Example: 3000 at share 0.25 and 2000 at share 0.1 give 12000 + 20000
                    // = 32000, and with group error 0.02 the error is 640.
                    foreach (var key in NettedShareLabels)
                    {
                        var options = _nettedshareinfo[key];
                        ValueErrorPair nettedshareinfo = Results[label, key][ObjectiveFunction.Share];
                        if (nettedshareinfo.Value != double.Epsilon)
                        {
                            if (!_simmethod.AllowsPricing())
                            {
                                nettedshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                            }
                            foreach (var func in ReportObjectives)
                            {
                                if (func == ObjectiveFunction.Share) continue;
                                var newvalue = 0.0;
                                var newvariance = 0.0;
                                foreach (var otheroptionlabel in options.Select((x) => optionlabels[x])) // these should all be single value
                                {
                                    double optionfuncvalue = Results[label, otheroptionlabel][func].Value;
                                    newvalue += optionfuncvalue;
                                    double optionsharevalue = Results[label, otheroptionlabel][ObjectiveFunction.Share].Value;
                                    // Members with a zero share still add their value but nothing
                                    // to the error factor, which avoids dividing by zero.
                                    if (optionsharevalue != 0)
                                    {
                                        newvariance += (optionfuncvalue / optionsharevalue);
                                    }
                                }
                                Results[label, key].Add(func, newvalue, Math.Abs(nettedshareinfo.Error != double.Epsilon ? newvariance * nettedshareinfo.Error : double.Epsilon));
                            }
                        }
                    }
                    if (HasNoneOption)
                    {
                        if (ReportObjectives.Contains(ObjectiveFunction.VolumeThreshold))
                        {
                            var nonepair = Results[label, NoneLabel][ObjectiveFunction.Share];
                            // As in the individual path, the none option gets only
                            // VolumeThreshold, with its error scaled by MarketSize.
                            Results[label, NoneLabel].Add(ObjectiveFunction.VolumeThreshold, nonepair.Value * MarketSize, Math.Abs(nonepair.Error != double.Epsilon ? nonepair.Error * MarketSize : double.Epsilon));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the result into a "Solver" result and keeps the chosen product index, attribute
        /// index and value; no shares are stored.
        /// </summary>
        internal void SetSolverResults(int solverproduct, int solveratt, double solvervalue)
        {
            ResultType = "Solver";
            SolverProduct = solverproduct;
            SolverAttribute = solveratt;
            SolverValue = solvervalue;
        }

        public int SolverProduct { get; private set; }
        public int SolverAttribute { get; private set; }
        public double SolverValue { get; private set; }
        #endregion

        #region Sensitivity

        /// <summary>
        /// Returns one share or objective pair per label for a segment of the simulation results.
        /// Enumerable.Except works as a set operation, so besides removing the none label it also
        /// collapses repeated labels to one.
        /// </summary>
        public ValueErrorPair[] GetSimulationResultsBySegment(string segment, ObjectiveFunction function = ObjectiveFunction.Share, IEnumerable<string> optionlabels = null)
        {
            // With no labels given, the main report labels are used, netted labels included.
            optionlabels ??= MainReportLabels; // default to main report labels, if available
            if (function.IsOneOf(ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.PSV))
            {
                optionlabels = optionlabels.Except(new[] { NoneLabel }); // none option has no volume, profit, or psv
            }
            return optionlabels.Select(option => Results[segment, option][function]).ToArray();
        }

        /// <summary>
        /// Same lookup as GetSimulationResultsBySegment, returning only the values and dropping the
        /// errors.
        /// </summary>
        public double[] GetSimulationObjectivesBySegment(string segment, ObjectiveFunction function = ObjectiveFunction.Share, IEnumerable<string> optionlabels = null)
            => GetSimulationResultsBySegment(segment, function, optionlabels).Select(x => x.Value).ToArray();

        public int SensitivityResultCount => _sensitivityRuns?.Count ?? 0;

        /// <summary>
        /// Stores one sensitivity run: its tuples, default values and prohibited concepts, plus
        /// per-segment results keyed by [segment, run ID, option]. Runs are priced with the run's
        /// own attribute values.
        /// </summary>
        internal void AddSensitivityResult(SimulatorOutput output, IConjointExerciseSimulationInfo exercise, IEnumerable<OptionVariableValueTuple> tuples,
            IEnumerable<OptionVariableValueTuple> defaultValues, IEnumerable<int> prohibitedconcepts, CultureInfo locale, IPricingEvaluator pricingeval = null)
        {
            if (output.ResultStatus == OperationResultStatus.Failure)
            {
                throw new Exception(output.ErrorMessage);
            }
            // The run's ID is a fresh GUID string from SensitivityRunInfo's initializer, and it is
            // the middle key for all of this run's results.
            var runinfo = new SensitivityRunInfo
            {
                OptionVariableValues = tuples.AsArray(),
                ProhibitedConcepts = prohibitedconcepts.AsArray(),
                DefaultValues = defaultValues != null ? defaultValues.AsArray() : null
            };
            _sensitivityRuns ??= new List<SensitivityRunInfo>();
            // The position is recorded before the Add, so it equals the index the run gets in the
            // list.
            _sensitivityIDLookup[runinfo.ID] = _sensitivityRuns.Count;
            _sensitivityRuns.Add(runinfo);

            // When every tuple varies the same attribute, each warning gets that attribute's label
            // as a prefix with "Warning: " removed. Example: "Warning: few levels" on an attribute
            // labelled Price becomes "Warning for attribute 'Price': few levels". An empty tuple
            // set takes the else branch.
            if (tuples.Select(t => t.Variable).Distinct().Count() == 1)
            {
                // add variable-specific warnings
                var variable = tuples.Select(t => t.Variable).Distinct().Single();
                foreach (var warning in output.Warnings)
                {
                    AddWarnings($"Warning for attribute '{exercise.AttributeInfo[variable].Label}': {warning.Replace("Warning: ", "")}");
                }
            }
            else
            {
                AddWarnings(output.Warnings);
            }

            // Summary entries are merged key by key, so a later run overwrites an earlier run's
            // value for the same key.
            foreach (var key in output.SummaryInfo.Keys)
            {
                SummaryInfo[key] = output.SummaryInfo[key];
            }
            var optionlabels = OptionLabels.ToArray();

            SegmentLabels = output.SharesBySegment.Keys.Select(k => SegmentationProviderConstants.FixSegmentLabel(k, output.SharesBySegment.Keys)).ToArray();
            foreach (var segment in output.SharesBySegment.Keys)
            {
                var label = SegmentationProviderConstants.FixSegmentLabel(segment, output.SharesBySegment.Keys);
                var shareinfo = output.SharesBySegment[segment];
                SegmentCounts[label] = shareinfo.Count;
                SegmentWeights[label] = shareinfo.SumWeights;
                SegmentESS[label] = shareinfo.EffectiveSampleSize;
                UsingRespondentWeights |= shareinfo.UsingRespondentWeights;
                for (int i = 0; i < optionlabels.Count(); i++)
                {
                    var convertedobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, shareinfo.Shares[i], shareinfo.StandardErrors[i] }
                    };
                    Results[label, runinfo.ID, optionlabels[i]] = convertedobject;
                }
                if (HasNoneOption)
                {
                    var convertedobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, shareinfo.Shares.Last(), shareinfo.StandardErrors.Last() }
                    };
                    Results[label, runinfo.ID, NoneLabel] = convertedobject;
                }
                foreach (var key in shareinfo.NettedShareLabels)
                {
                    double nettedshare = 0, nettedshareerror = 0;
                    shareinfo.GetNetShareResult(key, ref nettedshare, ref nettedshareerror);
                    var nettedresult_singleobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, nettedshare, nettedshareerror }
                    };
                    Results[label, runinfo.ID, key] = nettedresult_singleobject;
                }
            }

            if (pricingeval != null && ReportObjectives.ContainsAny(ObjectiveFunction.PSV, ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.VolumeThreshold))
            {
                MarketSize = pricingeval.EvaluateMarketSize(locale);
                foreach (var label in SegmentLabels)
                {
                    for (int i = 0; i < _originaloptions.Count(); i++)
                    {
                        // The row is copied so the run's values do not leak into _originaloptions
                        // or later runs. Only tuples naming this option change it. Example: a
                        // tuple for option 1, variable 2, value 4.99 sets option[2] = 4.99 for
                        // option 1 alone.
                        var option = _originaloptions[i].Copy();
                        foreach (var toption in tuples)
                        {
                            if (toption.Option != i) continue; // the tuple doesn't match.
                            option[toption.Variable] = toption.Value;
                        }
                        var optionlabel = optionlabels[i];
                        ValueErrorPair optionshareinfo = Results[label, runinfo.ID, optionlabel][ObjectiveFunction.Share];
                        if (optionshareinfo.Value != double.Epsilon)
                        {
                            if (!_simmethod.AllowsPricing())
                            {
                                optionshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                            }
                            double optionshare = optionshareinfo.Value;
                            if (NettedShareLabels.Any())
                            {
                                var netlabel = _nettedshareinfo.GetNettedShareFromOptionIndex(i);
                                if (!string.IsNullOrEmpty(netlabel))
                                {
                                    optionshare = Results[label, runinfo.ID, netlabel][ObjectiveFunction.Share].Value;
                                }
                            }
                            var reservedvalues = new Dictionary<string, double> {
                            { "Reserved_Share_Value", optionshareinfo.Value },
                            { "Reserved_Netted_Share_Value", optionshare },
                            { "Reserved_Respcount_Value", RespondentCount }
                        };
                            double psv = 0, volume = 0;
                            // Uses the sensitivity flag rather than the simulation one.
                            pricingeval.EvaluateSingle(option, reservedvalues, exercise, _useIncrementalPricingInSensitivity, locale, ref psv, ref volume);
                            foreach (var func in ReportObjectives)
                            {
                                switch (func)
                                {
                                    case ObjectiveFunction.PSV:
                                        // Unlike SetSimulationResults, errors on this path are not
                                        // passed through Math.Abs, so a negative psv, volume or
                                        // profit gives a negative error value.
                                        Results[label, runinfo.ID, optionlabel].Add(func, MarketSize * psv * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * psv * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    case ObjectiveFunction.Revenue:
                                        Results[label, runinfo.ID, optionlabel].Add(func, MarketSize * volume * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * volume * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    case ObjectiveFunction.Profit:
                                        Results[label, runinfo.ID, optionlabel].Add(func, MarketSize * (volume - psv) * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * (volume - psv) * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    case ObjectiveFunction.VolumeThreshold:
                                        Results[label, runinfo.ID, optionlabel].Add(func, MarketSize * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    default:
                                        continue;
                                }
                            }
                        }
                    }
                    // handle the rest
                    foreach (var key in NettedShareLabels)
                    {
                        // Same netted aggregation as the simulation path, reading and writing
                        // under this run's ID.
                        var options = _nettedshareinfo[key];
                        ValueErrorPair nettedshareinfo = Results[label, runinfo.ID, key][ObjectiveFunction.Share];
                        if (nettedshareinfo.Value != double.Epsilon)
                        {
                            if (!_simmethod.AllowsPricing())
                            {
                                nettedshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                            }
                            foreach (var func in ReportObjectives)
                            {
                                if (func == ObjectiveFunction.Share) continue;
                                var newvalue = 0.0;
                                var newvariance = 0.0;
                                foreach (var otheroptionlabel in options.Select((x) => optionlabels[x])) // these should all be single value
                                {
                                    double optionfuncvalue = Results[label, runinfo.ID, otheroptionlabel][func].Value;
                                    newvalue += optionfuncvalue;
                                    double optionsharevalue = Results[label, runinfo.ID, otheroptionlabel][ObjectiveFunction.Share].Value;
                                    if (optionsharevalue != 0)
                                    {
                                        newvariance += optionfuncvalue / optionsharevalue;
                                    }
                                }
                                Results[label, runinfo.ID, key].Add(func, newvalue, nettedshareinfo.Error != double.Epsilon ? newvariance * nettedshareinfo.Error : double.Epsilon);
                            }
                        }
                    }
                    if (HasNoneOption)
                    {
                        if (ReportObjectives.Contains(ObjectiveFunction.VolumeThreshold))
                        {
                            var nonepair = Results[label, runinfo.ID, NoneLabel][ObjectiveFunction.Share];
                            Results[label, runinfo.ID, NoneLabel].Add(ObjectiveFunction.VolumeThreshold, nonepair.Value * MarketSize, nonepair.Error != double.Epsilon ? nonepair.Error * MarketSize : double.Epsilon);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// idx is the order in which AddSensitivityResult was called, starting at 0.
        /// </summary>
        public SensitivityRunInfo GetSensitivityRunInfo(int idx) => _sensitivityRuns[idx];
        
        /// <summary>
        /// Same label rules as GetSimulationResultsBySegment, with the run's ID as the middle key.
        /// </summary>
        public ValueErrorPair[] GetSensitivityResultsBySegment(int idx, string segment, ObjectiveFunction function = ObjectiveFunction.Share, IEnumerable<string> optionlabels = null)
        {
            optionlabels ??= MainReportLabels; // default to main report labels, if available
            if (function.IsOneOf(ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.PSV))
            {
                optionlabels = optionlabels.Except(new[] { NoneLabel }); // none option has no volume, profit, or psv
            }
            var runinfo = _sensitivityRuns[idx];
            return optionlabels.Select(option => Results[segment, runinfo.ID, option][function]).ToArray();
        }

        /// <summary>
        /// Values only, taken from GetSensitivityResultsBySegment.
        /// </summary>
        public double[] GetSensitivityObjectivesBySegment(int idx, string segment, ObjectiveFunction function = ObjectiveFunction.Share, IEnumerable<string> optionlabels = null)
            => GetSensitivityResultsBySegment(idx, segment, function, optionlabels).Select(x => x.Value).ToArray();
        #endregion

        #region Search
        public int SearchResultCount => _searchRuns?.Count ?? 0;

        /// <summary>
        /// Must run before AddSearchResult. It creates the run list with the search objectives,
        /// expected count, result limit and segments, and points Results at it, so results stored
        /// earlier in the default provider can no longer be reached through Results.
        /// </summary>
        internal void InitializeSearchResults(int expectedcount, IEnumerable<string> segmentlabels)
        {
            _expectedsearchresultcount = expectedcount;
            _searchRuns = SearchResultList.Create(SearchObjectives, _expectedsearchresultcount, _searchresultlimit, segmentlabels);
            Results = new SearchResultListResultProvider(_searchRuns);
        }

        /// <summary>
        /// Builds one search run item, fills its objective scores and per-segment option results,
        /// prices it when needed, then adds it to the list. Per-call work uses locals so several
        /// calls can run at once; shared state is touched only through the locks and the concurrent
        /// collections.
        /// </summary>
        internal void AddSearchResult(int idx, SimulatorOutput output, IConjointExerciseSimulationInfo exercise,
                IEnumerable<OptionVariableValueTuple> tuples, IDictionary<string, double[]> objectivescores, 
                CultureInfo locale, IPricingEvaluator pricingeval = null)
        {
            if (output.ResultStatus == OperationResultStatus.Failure)
            {
                throw new Exception(output.ErrorMessage);
            }
            // general info
            var runinfo = new SearchResultList.SearchResultListItem
            {
                Index = idx + 1,
                OptionVariableValues = tuples.AsArray()
            };

            AddWarnings(output.Warnings);

            foreach (var key in objectivescores.Keys)
            {
                // Score keys are converted with FixSegmentLabel against the score dictionary's own
                // keys, so they match the display labels used for the results.
                runinfo.ObjectiveScores[SegmentationProviderConstants.FixSegmentLabel(key, objectivescores.Keys)] = objectivescores[key];
            }
            lock (_lockobj)
            {
                foreach (var key in output.SummaryInfo.Keys)
                {
                    SummaryInfo[key] = output.SummaryInfo[key];
                }
            }
            var optionlabels = OptionLabels.ToArray();
            // A local table per call, so concurrent calls never write into one another's results
            // before the item is added.
            var rawresults = new MultiKeyDictionary<string, ObjectivesResultItem>();
            // Each call reassigns SegmentLabels from its own output without locking; the last
            // assignment wins.
            SegmentLabels = output.SharesBySegment.Keys.Select(k => SegmentationProviderConstants.FixSegmentLabel(k, output.SharesBySegment.Keys)).ToArray();
            foreach (var segment in output.SharesBySegment.Keys)
            {
                var label = SegmentationProviderConstants.FixSegmentLabel(segment, output.SharesBySegment.Keys);
                var shareinfo = output.SharesBySegment[segment];
                SegmentCounts[label] = shareinfo.Count;
                SegmentWeights[label] = shareinfo.SumWeights;
                SegmentESS[label] = shareinfo.EffectiveSampleSize;
                UsingRespondentWeights |= shareinfo.UsingRespondentWeights;
                for (int i = 0; i < optionlabels.Count(); i++)
                {
                    var convertedobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, shareinfo.Shares[i], shareinfo.StandardErrors[i]}
                    };
                    rawresults[label, optionlabels[i]] = convertedobject;
                }
                if (HasNoneOption)
                {
                    var convertedobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, shareinfo.Shares.Last(), shareinfo.StandardErrors.Last() }
                    };
                    rawresults[label, NoneLabel] = convertedobject;
                }
                foreach (var key in shareinfo.NettedShareLabels)
                {
                    double nettedshare = 0, nettedshareerror = 0;
                    shareinfo.GetNetShareResult(key, ref nettedshare, ref nettedshareerror);
                    var nettedresult_singleobject = new ObjectivesResultItem
                    {
                        { ObjectiveFunction.Share, nettedshare, nettedshareerror }
                    };
                    rawresults[label, key] = nettedresult_singleobject;
                }
            }

            // Pricing is needed when money or volume objectives are reported, or when the search
            // itself scores by PSV, Revenue or Profit.
            var shareweighted = ReportObjectives.ContainsAny(ObjectiveFunction.PSV, ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.VolumeThreshold);

            var searchnotshare = SearchObjectives.ContainsAny(ObjectiveFunction.PSV, ObjectiveFunction.Revenue, ObjectiveFunction.Profit);

            if (pricingeval != null && (shareweighted || searchnotshare)) // products need more help to compute share-weighted averages
            {
                // Prices every objective in the combined report and search list returned by Join,
                // so search scoring can draw on PSV, Revenue or Profit even when they are not
                // reported.
                var oldandnewobjectives = ReportObjectives.Join(SearchObjectives, true).ToArray();
                MarketSize = pricingeval.EvaluateMarketSize(locale);
                foreach (var label in SegmentLabels)
                {
                    for (int i = 0; i < _originaloptions.Count(); i++)
                    {
                        var option = _originaloptions[i].Copy();
                        foreach (var toption in tuples)
                        {
                            if (toption.Option != i) continue; // the tuple doesn't match.
                            option[toption.Variable] = toption.Value;
                        }
                        var optionlabel = optionlabels[i];
                        ValueErrorPair optionshareinfo = rawresults[label, optionlabel][ObjectiveFunction.Share];
                        if (optionshareinfo.Value != double.Epsilon)
                        {
                            if (!_simmethod.AllowsPricing())
                            {
                                optionshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                            }
                            double optionshare = optionshareinfo.Value;
                            if (NettedShareLabels.Any())
                            {
                                var netlabel = _nettedshareinfo.GetNettedShareFromOptionIndex(i);
                                if (!string.IsNullOrEmpty(netlabel))
                                {
                                    optionshare = rawresults[label, netlabel][ObjectiveFunction.Share].Value;
                                }
                            }
                            var reservedvalues = new Dictionary<string, double> {
                            { "Reserved_Share_Value", optionshareinfo.Value },
                            { "Reserved_Netted_Share_Value", optionshare },
                            { "Reserved_Respcount_Value", RespondentCount }
                        };
                            double psv = 0, volume = 0;
                            // Incremental pricing is always off for search runs, whatever the
                            // experimental options say.
                            pricingeval.EvaluateSingle(option, reservedvalues, exercise, false, locale, ref psv, ref volume);
                            foreach (var func in oldandnewobjectives)
                            {
                                switch (func)
                                {
                                    case ObjectiveFunction.PSV:
                                        rawresults[label, optionlabel].Add(func, MarketSize * psv * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * psv * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    case ObjectiveFunction.Revenue:
                                        rawresults[label, optionlabel].Add(func, MarketSize * volume * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * volume * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    case ObjectiveFunction.Profit:
                                        rawresults[label, optionlabel].Add(func, MarketSize * (volume - psv) * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * (volume - psv) * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    case ObjectiveFunction.VolumeThreshold:
                                        rawresults[label, optionlabel].Add(func, MarketSize * optionshareinfo.Value, optionshareinfo.Error != double.Epsilon ? MarketSize * optionshareinfo.Error : double.Epsilon);
                                        break;
                                    default:
                                        continue;
                                }
                            }
                        }
                    }
                    foreach (var key in NettedShareLabels)
                    {
                        var options = _nettedshareinfo[key];
                        ValueErrorPair nettedshareinfo = rawresults[label, key][ObjectiveFunction.Share];
                        if (nettedshareinfo.Value != double.Epsilon)
                        {
                            if (!_simmethod.AllowsPricing())
                            {
                                nettedshareinfo = new ValueErrorPair() { Value = 1, Error = 1 };
                            }
                            foreach (var func in oldandnewobjectives)
                            {
                                if (func == ObjectiveFunction.Share) continue;
                                var newvalue = 0.0;
                                var newvariance = 0.0;
                                foreach (var otheroptionlabel in options.Select((x) => optionlabels[x])) // these should all be single value
                                {
                                    double optionfuncvalue = rawresults[label, otheroptionlabel][func].Value;
                                    newvalue += optionfuncvalue;
                                    double optionsharevalue = rawresults[label, otheroptionlabel][ObjectiveFunction.Share].Value;
                                    if (optionsharevalue != 0)
                                    {
                                        newvariance += optionfuncvalue / optionsharevalue;
                                    }
                                }
                                rawresults[label, key].Add(func, newvalue, nettedshareinfo.Error != double.Epsilon ? newvariance * nettedshareinfo.Error : double.Epsilon);
                            }
                        }
                    }
                    if (HasNoneOption)
                    {
                        // The none option's VolumeThreshold is computed when either the report or
                        // the search asks for it.
                        if (ReportObjectives.Contains(ObjectiveFunction.VolumeThreshold) || SearchObjectives.Contains(ObjectiveFunction.VolumeThreshold))
                        {
                            var nonepair = rawresults[label, NoneLabel][ObjectiveFunction.Share];
                            rawresults[label, NoneLabel].Add(ObjectiveFunction.VolumeThreshold, nonepair.Value * MarketSize, nonepair.Error != double.Epsilon ? nonepair.Error * MarketSize : double.Epsilon);
                        }
                    }
                }
            }
            // Every key of the local table, with its result item, is copied into the run item
            // before it is published.
            foreach(var key in rawresults.Keys)
            {
                runinfo.OptionResults[key] = rawresults[key];
            }

            // Only adding to the run list and the summary info is locked. Warnings and segment
            // figures go into concurrent collections.
            lock (_lockobj)
            {
                _searchRuns.Add(runinfo);
            }
        }

        /// <summary>
        /// idx is a position in the search run list, not the 1-based Index stored on the item.
        /// </summary>
        public SearchResultList.SearchResultListItem GetSearchRunInfo(int idx) => _searchRuns[idx];
        
        /// <summary>
        /// Reads through the search provider, with the run's ID as the middle key; otherwise the
        /// same label rules as the simulation getter.
        /// </summary>
        public ValueErrorPair[] GetSearchResultsBySegment(int idx, string segment, ObjectiveFunction function = ObjectiveFunction.Share, IEnumerable<string> optionlabels = null)
        {
            optionlabels ??= MainReportLabels; // default to main report labels, if available
            if (function.IsOneOf(ObjectiveFunction.Revenue, ObjectiveFunction.Profit, ObjectiveFunction.PSV))
            {
                optionlabels = optionlabels.Except(new[] { NoneLabel }); // none option has no volume, profit, or psv
            }
            var runinfo = _searchRuns[idx];
            return optionlabels.Select(option => Results[segment, runinfo.ID, option][function]).ToArray();
        }

        public double[] GetSearchObjectivesBySegment(int idx, string segment, ObjectiveFunction function = ObjectiveFunction.Share, IEnumerable<string> optionlabels = null)
            => GetSearchResultsBySegment(idx, segment, function, optionlabels).Select(x => x.Value).ToArray();

        /// <summary>
        /// Ranks are cached per segment only. The objectives and configuration of the first call
        /// for a segment decide the cached ranks, and runs added later are not reflected.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, int>> _dominationranksbysegment = new Dictionary<string, Dictionary<string, int>>();
        internal Dictionary<string, int> GetSearchDominationRanks(string segment, ObjectiveFunction[] objectives, ISimulatorConfiguration simulatorConfiguration)
        {
            // Returns null when no search has been initialized or no run has been added yet.
            if (_searchRuns == null || !_searchRuns.Any())
            {
                return null;
            }
            if (!_dominationranksbysegment.ContainsKey(segment))
            {
                // Each run contributes its ID and its score array for the requested segment; the
                // query is lazy and is evaluated by Count and by the calculator.
                var topass = _searchRuns.Select(r => new SimpleObjectiveScoresInfo { ID = r.ID, ObjectiveScores = r.ObjectiveScores[segment] });
                // Under 5000 runs the Pareto-style calculation is used with the simulator
                // configuration; at 5000 or more the BBOS-style one is used, which takes no
                // configuration.
                if (topass.Count() < 5000)
                {
                    _dominationranksbysegment[segment] = DominationRankCalculator.CalculateParetoStyle(topass, objectives, simulatorConfiguration);
                }
                else
                {
                    _dominationranksbysegment[segment] = DominationRankCalculator.CalculateBBOSStyle(topass, objectives);
                }
            }
            return _dominationranksbysegment[segment];
        }

        /// <summary>
        /// Convenience overload that discards the domination ranks.
        /// </summary>
        public IEnumerable<SearchResultList.SearchResultListItem> GetSortedSearchResults(string segment, ObjectiveFunction[] objectives, ISimulatorConfiguration simulatorConfiguration)
        {
            Dictionary<string, int> dr = null;
            return GetSortedSearchResults(segment, objectives, simulatorConfiguration, ref dr);
        }

        public IEnumerable<SearchResultList.SearchResultListItem> GetSortedSearchResults(string segment, 
            ObjectiveFunction[] objectives, ISimulatorConfiguration simulatorConfiguration, 
            ref Dictionary<string, int> dominationranks) 
        {
            // A snapshot of the runs, so runs added after this call do not appear in the returned
            // sequence, which is sorted lazily.
            var searchluts = _searchRuns.ToList();
            if (objectives.Count() == 1)
            {
                // With one objective, runs are sorted by their first score for the segment,
                // ascending for PSV and descending for every other objective; dominationranks is
                // left unchanged in this case.
                if (objectives[0] == ObjectiveFunction.PSV)
                {
                    return searchluts.OrderBy(x => x.ObjectiveScores[segment][0]);
                }
                return searchluts.OrderByDescending(x => x.ObjectiveScores[segment][0]);
            }
            var ranks = GetSearchDominationRanks(segment, objectives, simulatorConfiguration);
            dominationranks = ranks;
            var comparer = new ObjectivesComparer(objectives);
            // With several objectives, runs are sorted by domination rank (lower first), then by
            // their score sets through ObjectivesComparer in descending order; the ranks are also
            // handed back through the ref parameter.
            return searchluts.Select((x, i) => new { Object = x, Rank = ranks[x.ID], 
                Score = x.ToObjectiveScoresInfo(segment, objectives) }).OrderBy((x) => x.Rank)
                .ThenByDescending(x => x.Score.ObjectiveScores, comparer).Select(x => x.Object);
        }
        
        /// <summary>
        /// True only when the provider has an entry for the key and that entry holds the given
        /// objective.
        /// </summary>
        public bool ContainsResult(ObjectiveFunction function, params string[] key) => Results.ContainsKey(key) && Results[key].ContainsKey(function);
        #endregion

        #region WillingnessToPay
        /// <summary>
        /// Returns a copy, or null when no willingness-to-pay results were added.
        /// </summary>
        public WillingnessToPayResultInfoItem[] WillingnessToPayInfo => _willingnessToPayInfo?.ToArray();

        /// <summary>
        /// Stores willingness-to-pay items with their segment figures and summary. Every label in
        /// segmentLabels must be a key of all three per-segment dictionaries. A previous item list
        /// is replaced, while summary entries are merged key by key.
        /// </summary>
        internal void AddWillingnessToPayResults(IList<WillingnessToPayResultInfoItem> resultInfoItems,
            IList<string> segmentLabels,
            IDictionary<string, int> countsPerSegment,
            IDictionary<string, double> weightedCountsPerSegment,
            IDictionary<string, double> effectiveSampleSizesPerSegment,
            IDictionary<string, object> summaryInfo)
        {
            SegmentLabels = segmentLabels;

            foreach (var label in SegmentLabels)
            {
                SegmentCounts[label] = countsPerSegment[label];
                SegmentWeights[label] = weightedCountsPerSegment[label];
                SegmentESS[label] = effectiveSampleSizesPerSegment[label];
            }

            _willingnessToPayInfo = new List<WillingnessToPayResultInfoItem>();

            foreach (var wtprii in resultInfoItems)
            {
                _willingnessToPayInfo.Add(wtprii);
            }

            if (summaryInfo != null)
            {
                foreach (string key in summaryInfo.Keys)
                {
                    SummaryInfo[key] = summaryInfo[key];
                }
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Only the search run list holds anything to dispose; the other members are plain managed
        /// collections.
        /// </summary>
        public void Dispose()
        {
            _searchRuns?.Dispose();
        }
        #endregion

        #region Serialization Code

        /// <summary>
        /// Copies all state into the protobuf contract type. Summary values are stored as XML
        /// strings, each tagged by its type through XmlSerializer, so FromSerializedResult can tell
        /// string, double and int apart.
        /// </summary>
        private SerializedSimulationResult ToSerializedResult()
        {
            var sr = new SerializedSimulationResult();
            sr.ResultType = ResultType;
            sr.Success = Success;
            sr.ErrorMessage = ErrorMessage;
            sr.Warnings = Warnings.ToArray();
            sr.SummaryInfo = new Dictionary<string, string>();
            foreach (string key in _summaryinfo.Keys)
            {
                var temp = _summaryinfo[key];
                if (temp is String @tempstring)
                {
                    sr.SummaryInfo[key] = XmlSerializer<string>.WriteToString(@tempstring);
                    continue;
                }
                if (temp is double)
                {
                    var @tempdouble = (double)temp;
                    sr.SummaryInfo[key] = XmlSerializer<double>.WriteToString(@tempdouble);
                    continue;
                }
                if (temp is int)
                {
                    var @tempint = (int)temp;
                    sr.SummaryInfo[key] = XmlSerializer<int>.WriteToString(@tempint);
                    continue;
                }
                // Any other summary value type, or a null value, stops serialization with an
                // exception.
                throw new Exception("Invalid type for this operation.");
            }
            sr.StartTime = StartTime;
            sr.FinishTime = FinishTime;
            sr.UtilityType = UtilityType;
            sr.RespondentCount = RespondentCount;
            sr.OptionLabels = OptionLabels.AsArray();
            sr.NettedShareLabels = NettedShareLabels.AsArray();
            sr.MainReportLabels = MainReportLabels.AsArray();
            sr.HasNoneOption = HasNoneOption;
            sr.NoneLabel = NoneLabel;
            sr.MarketSize = MarketSize;
            sr.WithInterpolatedValues = _withinterpolatedvalues.AsArray();
            // The jagged option rows are stored as an index-to-row dictionary and rebuilt in key
            // order on reading.
            sr.OriginalOptions = new Dictionary<int, double[]>();
            for (int i = 0; i < _originaloptions.RowCount(); i++)
            {
                sr.OriginalOptions[i] = _originaloptions[i];
            }
            sr.ReportObjectives = ReportObjectives;
            sr.SearchObjectives = SearchObjectives;
            sr.NettedShareInfo = _nettedshareinfo?.ToDictionary(k => k.Key, v => v.Value);
            sr.SimMethod = _simmethod;
            sr.SearchResultLimit = _searchresultlimit;
            sr.SegmentLabels = SegmentLabels.AsArray();
            sr.SegmentCounts = SegmentCounts.ToDictionary(k => k.Key, v => v.Value);
            sr.SegmentWeights = SegmentWeights.ToDictionary(k => k.Key, v => v.Value);
            sr.SegmentESS = SegmentESS.ToDictionary(k => k.Key, v => v.Value);
            sr.UsingRespondentWeights = UsingRespondentWeights;
            sr.IndividualResults = _individualResults?.ToArray();
            sr.IndividualIndices = _individualIndices;
            sr.SensitivityRuns = _sensitivityRuns?.ToArray();
            sr.SensitivityIDLookup = _sensitivityIDLookup;
            sr.ExpectedSearchResultCount = _expectedsearchresultcount;
            // Exactly one of the two result sets is written, chosen by the provider currently in
            // Results: the standard table or the list of search run items.
            if (Results is DefaultObjectResultProvider results)
            {
                sr.StandardResults = results.ToDictionary(k => k.Key, v => v.Value);
            }
            else if (Results is SearchResultListResultProvider searchresults)
            {
                sr.SearchResults = searchresults.ResultList?.ToArray();
            }
            sr.SolverProduct = SolverProduct;
            sr.SolverAttribute = SolverAttribute;
            sr.SolverValue = SolverValue;
            sr.WillingnessToPayInfo = _willingnessToPayInfo?.ToArray();
            return sr;
        }
        /// <summary>
        /// Rebuilds a result through the private constructor, so the pricing flags come from the
        /// current ExperimentalOptions, then restores each field from the contract object.
        /// </summary>
        private static SimulationResult FromSerializedResult(SerializedSimulationResult serializedresult)
        {
            var res = new SimulationResult();
            res.ResultType = serializedresult.ResultType;
            res.Success = serializedresult.Success;
            res.ErrorMessage = serializedresult.ErrorMessage;
            if (serializedresult.Warnings != null)
            {
                foreach (var warning in serializedresult.Warnings)
                {
                    res._warnings.Add(warning);
                }
            }
            if (serializedresult.SummaryInfo != null)
            {
                foreach (string key in serializedresult.SummaryInfo.Keys)
                {
                    var temp = serializedresult.SummaryInfo[key];
                    // Each pattern requires the exact XML declaration followed by the root element
                    // for its type; the patterns must match what XmlSerializer<T>.WriteToString
                    // produces, or reading throws below.
                    if (Regex.IsMatch(temp, @"^<[?]xml version=""1.0"" encoding=""utf-8""[?]>\s*<string>"))
                    {
                        res._summaryinfo[key] = XmlSerializer<string>.ReadFromString(temp);
                        continue;
                    }
                    if (Regex.IsMatch(temp, @"^<[?]xml version=""1.0"" encoding=""utf-8""[?]>\s*<double>"))
                    {
                        res._summaryinfo[key] = XmlSerializer<double>.ReadFromString(temp);
                        continue;
                    }
                    if (Regex.IsMatch(temp, @"^<[?]xml version=""1.0"" encoding=""utf-8""[?]>\s*<int>"))
                    {
                        res._summaryinfo[key] = XmlSerializer<int>.ReadFromString(temp);
                        continue;
                    }
                    throw new Exception("Invalid type for this operation.");
                }
            }
            res.StartTime = serializedresult.StartTime;
            res.FinishTime = serializedresult.FinishTime;
            res.UtilityType = serializedresult.UtilityType;
            res.RespondentCount = serializedresult.RespondentCount;
            res.OptionLabels = serializedresult.OptionLabels;
            // A missing netted label list becomes empty, so the loops over it still work.
            res.NettedShareLabels = serializedresult.NettedShareLabels ?? Array.Empty<string>();
            res.MainReportLabels = serializedresult.MainReportLabels;
            res.HasNoneOption = serializedresult.HasNoneOption;
            res.NoneLabel = serializedresult.NoneLabel;
            res.MarketSize = serializedresult.MarketSize;
            res._withinterpolatedvalues = serializedresult.WithInterpolatedValues?.ToList() ?? new List<Tuple<double, double>>();
            // Rows are ordered by key so row i again matches option i.
            res._originaloptions = serializedresult.OriginalOptions.OrderBy(kv=>kv.Key).Select(kv=>kv.Value).ToArray();
            res.ReportObjectives = serializedresult.ReportObjectives;
            res.SearchObjectives = serializedresult.SearchObjectives;
            res._nettedshareinfo = DefaultNettedShareInfo.FromDictionary(serializedresult.NettedShareInfo);
            res._simmethod = serializedresult.SimMethod;
            res._searchresultlimit = serializedresult.SearchResultLimit;
            res.SegmentLabels = serializedresult.SegmentLabels;
            res.SegmentCounts = new ConcurrentDictionary<string, int>(serializedresult.SegmentCounts);
            res.SegmentWeights = new ConcurrentDictionary<string, double>(serializedresult.SegmentWeights);
            res.SegmentESS = new ConcurrentDictionary<string, double>(serializedresult.SegmentESS);
            res.UsingRespondentWeights = serializedresult.UsingRespondentWeights;
            res._individualResults = serializedresult.IndividualResults?.ToList();
            res._individualIndices = serializedresult.IndividualIndices;
            res._sensitivityRuns = serializedresult.SensitivityRuns?.ToList();
            res._sensitivityIDLookup = serializedresult.SensitivityIDLookup;
            res._expectedsearchresultcount = serializedresult.ExpectedSearchResultCount;
            // When neither result set was stored, Results keeps the empty default provider from
            // the field initializer.
            if (serializedresult.StandardResults != null)
            {
                res.Results = new DefaultObjectResultProvider(serializedresult.StandardResults);
            }
            else if (serializedresult.SearchResults != null)
            {
                // The search list is recreated with the stored objectives, expected count, limit
                // and segments, then refilled item by item through Add.
                res._searchRuns = SearchResultList.Create(res.SearchObjectives, res._expectedsearchresultcount, res._searchresultlimit, res.SegmentLabels);
                foreach (var item in serializedresult.SearchResults)
                {
                    res._searchRuns.Add(item);
                }
                res.Results = new SearchResultListResultProvider(res._searchRuns);
            }
            res.SolverProduct = serializedresult.SolverProduct;
            res.SolverAttribute = serializedresult.SolverAttribute;
            res.SolverValue = serializedresult.SolverValue;
            if (serializedresult.WillingnessToPayInfo != null)
            {
                res._willingnessToPayInfo = serializedresult.WillingnessToPayInfo.ToList();
            }
            return res;
        }
        /// <summary>
        /// The message is written with a Base128 length prefix, so several results can be written
        /// one after another on the same stream and read back in order by Deserialize.
        /// </summary>
        public void Serialize(Stream stream)
        {
            ProtoBuf.Serializer.SerializeWithLengthPrefix(stream, ToSerializedResult(), PrefixStyle.Base128);
        }

        /// <summary>
        /// Reads exactly one length-prefixed message from the stream's current position and
        /// rebuilds the result from it.
        /// </summary>
        public static SimulationResult Deserialize(Stream stream)
        {
            return FromSerializedResult(ProtoBuf.Serializer.DeserializeWithLengthPrefix<SerializedSimulationResult>(stream, PrefixStyle.Base128));
        }

        #endregion
        #region Serialization Classes
        /// <summary>
        /// Protobuf contract for one sensitivity run; the member numbers are the wire tags, so
        /// changing them stops older streams from reading correctly.
        /// </summary>
        [ProtoContract]
        public class SensitivityRunInfo
        {
            /// <summary>
            /// A new GUID string is assigned when a run is created; it keys the run's results in
            /// Results and in _sensitivityIDLookup.
            /// </summary>
            [ProtoMember(1)]
            public string ID { get; set; } = Guid.NewGuid().ToString();
            [ProtoMember(2)]
            public OptionVariableValueTuple[] OptionVariableValues { get; set; }
            [ProtoMember(3)]
            public int[] ProhibitedConcepts { get; set; }
            [ProtoMember(4)]
            public OptionVariableValueTuple[] DefaultValues { get; set; }
        }
        #endregion
    }
}
