/*
 * Runs the product searches, sensitivity runs and willingness-to-pay analysis over a scenario's
 * ranged fields, and returns each run's SimulationResult. Searches and the WTP run first call
 * InitializeDynamicFields, which fills the dynamic-field map, the base option values, the scored
 * products, the objective limits and the check and score delegates. Every search candidate then
 * passes through EvaluateSearchCandidateAsync: alternative-specific rules, the prohibition check,
 * simulation, the limit check and scoring, before it is added to the result. Sensitivity runs
 * build their option sets directly and skip prohibited or extrapolated ones. The WTP run stores
 * its settings, seeds and counters in instance fields, runs BootstrapSamplesTask in parallel for
 * each sample and segment, and then averages the results those tasks collect.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Extensions.ParallelAsync;
using BRASATEC.Shared.CombinationEnumerator;
using BRASATEC.Shared.OperationResult;
using BRASATEC.Shared.Progress.Abstractions;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core;

/// <summary>
/// The search, willingness-to-pay and parallel/exhaustive sensitivity runs that RunAsync and the
/// other parts of this class call, with the run state their helpers share.
/// </summary>
public partial class ScenarioAnalysis
{
    /// <summary>
    /// Label of the whole-sample segment; scores and limit checks read this key, and
    /// aggregate-utility searches use it as their only segment label.
    /// </summary>
    private const string TotalSegment = SegmentationProviderConstants.TotalColumnLabel;

    #region Willingness-to-pay run state (read by the sample tasks)

    private WillingnessToPaySettings wtpSettings;
    private ScenarioOptionValue[][] scenarioOptionValues;
    private WtpSegmentMembership segmentMembership;
    private IList<string> segmentLabels;
    private int[] wtpTestAttributes;
    private LeastPreferredLevelInfo leastPreferredLevelInfo;
    private Dictionary<int, double> referenceLevels;
    private int competitiveSets;
    /// <summary>
    /// Drawn from one Random seeded with WtpSettings.RandomSeed, sample seeds first and
    /// competitive-set seeds after, so the same settings give the same seeds.
    /// </summary>
    private int[] bootstrapSampleRandomSeeds;
    private int[] competitiveSetRandomSeeds;
    /// <summary>
    /// Divided by the number of segments with members to give each result item's expected basis.
    /// </summary>
    private int actualSamplingDraws;
    private int completed;
    private DateTime startTime;
    private bool includesProhibitedCombinations;
    private Dictionary<string, object> summaryInfo;
    private readonly object summaryInfoLock = new object();
    /// <summary>
    /// A concurrent bag, so the parallel sample tasks can add entries without a lock;
    /// WtpAnalysisAsync groups the entries by segment, attribute and levels once every task has
    /// finished.
    /// </summary>
    private ConcurrentBag<(int sample, string segment, int attribute, double referenceLevel, double levelValue, double wtp, bool isExtrapolated)> resultsCache;

    #endregion

    /// <summary>
    /// Reset to 0 when a search starts and raised with Interlocked for each accepted candidate, so
    /// results get indices 0, 1, 2 and so on even when evaluations overlap.
    /// </summary>
    private int _searchIndex;

    /// <summary>
    /// Splits the scenario into fixed base values and the ranged (dynamic) fields that a search
    /// varies, and sets the checks, scores and limits the search and WTP runs use. A ranged field
    /// starts at its default.
    /// </summary>
    private void InitializeDynamicFields(ScenarioOptionValue[][] optionValues)
    {
        var settings = _scenario.Settings.SearchSettings;
        // Indices of the price attributes; the WTP run leaves these out of its test attributes.
        _priceAttributes = Enumerable.Range(0, _attributeModel.Count).Where(a => _attributeModel[a].IsPrice).ToArray();
        _continuousAttributes = Enumerable.Range(0, _attributeModel.Count).Where(a => !_attributeModel[a].IsDiscrete).ToArray();
        _hasPriceTables = _exercise.PricingInfo?.Any() == true;
        _hasConditionalPriceTables = _exercise.ReadOnlyConditionalPriceInfo?.Any() == true || _exercise.ConditionalPriceInfo?.Any() == true;

        // Keyed by (option, variable). Chromosome and combo positions follow the order in which
        // Keys and Values enumerate, and ToOptionSet pairs the two, so both enumerations are taken
        // to share one order.
        _dynamicFields = new MultiKeyDictionary<int, ScenarioOptionValue>(2);
        _baseOptions = new double[optionValues.Length][];
        for (int i = 0; i < optionValues.Length; i++)
        {
            _baseOptions[i] = new double[optionValues[i].Length];
            for (int j = 0; j < optionValues[i].Length; j++)
            {
                var value = optionValues[i][j];
                if (value.IsRange)
                {
                    _dynamicFields[i, j] = value;
                    // A ranged field starts at its default or, without one, at its first value.
                    _baseOptions[i][j] = value.Default ?? value.Values.First();
                }
                else
                {
                    _baseOptions[i][j] = value.Value.Value;
                }
            }
        }

        // Distinct option indices that have at least one ranged field, in ascending order.
        _dynamicProducts = _dynamicFields.Keys.Select(k => k[0]).Distinct().OrderBy(p => p).ToArray();
        var staticlabels = settings.IncludedStaticOptions ?? new string[0];
        // Example: options 0 and 2 have ranges and option 1's label is in IncludedStaticOptions,
        // so products 0, 1 and 2 are scored.
        _scoredProducts = Enumerable.Range(0, optionValues.Length).Where(p => _dynamicProducts.Contains(p) || staticlabels.Contains(_scenario.Options[p].Label)).ToArray();

        // Cleared so that limits from an earlier run on this instance do not carry over.
        _perUnitMinimums.Clear();
        _perUnitMaximums.Clear();
        _totalMinimums.Clear();
        _totalMaximums.Clear();
        var limits = settings.ObjectiveLimits ?? new ObjectiveLimit[0];
        foreach (var limit in limits)
        {
            // A bound that does not parse in _locale, such as an empty string, sets no limit; a
            // later limit for the same objective and kind overwrites an earlier one.
            if (double.TryParse(limit.Minimum, NumberStyles.Any, _locale, out var minimum))
            {
                (limit.PerUnit ? _perUnitMinimums : _totalMinimums)[limit.Objective] = minimum;
            }
            if (double.TryParse(limit.Maximum, NumberStyles.Any, _locale, out var maximum))
            {
                (limit.PerUnit ? _perUnitMaximums : _totalMaximums)[limit.Objective] = maximum;
            }
        }
        _perUnitLimits = limits.Where(l => l.PerUnit).ToArray();
        _totalLimits = limits.Where(l => !l.PerUnit).ToArray();

        // Without alternative-specific rules every option set passes unchanged.
        _alternativeSpecificModifier = _designConstraintsManager.HasAlternativeSpecificRules
            ? new AlternativeSpecificModifierHandler(_designConstraintsManager.ApplyAlternativeSpecificRules)
            : (ref double[][] optionset) => true;
        // The untargeted delegates fix the product list to _scoredProducts; the targeted ones take
        // the products as an argument.
        _validationPreSimCheck = optionset => IsAllowed(optionset, _scoredProducts);
        _targetedValidationPreSimCheck = IsAllowed;
        _validationPostSimCheck = (optionset, output) => IsWithinLimits(optionset, output, _scoredProducts);
        _targetedValidationPostSimCheck = IsWithinLimits;
        _toScore = (optionset, output) => Score(optionset, output, _scoredProducts);
        _targetedToScore = Score;
    }

    /// <summary>
    /// False when one of the products is in a prohibited combination and prohibited sets are
    /// kept out of searches.
    /// </summary>
    private bool IsAllowed(double[][] optionset, params int[] products)
    {
        // With exclusion off every set is allowed. Otherwise it is rejected only when a product
        // listed as prohibited or as an alt-spec violator is among the products; for example,
        // violators {3} and products {0, 1} still pass.
        return !_designConstraintsManager.ExcludeProhibitionsFromSearch
            || !_designConstraintsManager.AnyProhibited(optionset).Concat(_designConstraintsManager.FindAltSpecViolators(optionset)).Intersect(products).Any();
    }

    /// <summary>
    /// The value of one objective for one product: its share, or share times market size for
    /// volume, times price for revenue, times cost for cost and times price less cost for profit.
    /// </summary>
    private double ObjectiveValue(ObjectiveFunction objective, double[] option, double share, double marketsize)
    {
        if (objective == ObjectiveFunction.Share)
        {
            return share;
        }

        double cost = 0, price = 0;
        // Cost and price are filled only when a pricing evaluator exists and the objective needs
        // them; without one both stay 0, so revenue, cost and profit come out as 0.
        if (_pricingEvaluator != null && objective != ObjectiveFunction.Volume)
        {
            var reservedvalues = new Dictionary<string, double> {
                { "Reserved_Share_Value", share },
                { "Reserved_Netted_Share_Value", share },
                { "Reserved_Respcount_Value", _utilityProvider.RespondentCount }
            };
            _pricingEvaluator.EvaluateSingle(option, reservedvalues, _exercise, false, _locale, ref cost, ref price);
        }

        switch (objective)
        {
            case ObjectiveFunction.Revenue:
                // Example: market size 1000, price 5 and share 0.2 give a revenue of 1000.
                return marketsize * price * share;
            case ObjectiveFunction.Profit:
                return marketsize * (price - cost) * share;
            case ObjectiveFunction.Cost:
                return marketsize * cost * share;
            default:
                return marketsize * share;
        }
    }

    /// <summary>
    /// For each segment of the output, one score per search objective: the sum over the products.
    /// </summary>
    private Dictionary<string, double[]> Score(double[][] optionset, SimulatorOutput output, params int[] products)
    {
        var objectives = _scenario.Settings.SearchSettings.Objectives;
        // Without a pricing evaluator the market size is 1, so volume equals the summed share.
        double marketsize = _pricingEvaluator?.EvaluateMarketSize(_locale) ?? 1;
        var scores = new Dictionary<string, double[]>();
        foreach (var segment in output.SharesBySegment)
        {
            var shares = segment.Value.Shares;
            // One entry per objective in settings order, each summed over the products; for
            // example, objectives [Share, Revenue] and products [0, 2] give [s0 + s2, rev0 +
            // rev2].
            scores[segment.Key] = objectives.Select(o => products.Sum(p => ObjectiveValue(o, optionset[p], shares[p], marketsize))).ToArray();
        }
        return scores;
    }

    /// <summary>
    /// True when the simulation succeeded and, in the total segment, every product keeps its per
    /// unit limits and the products together keep the total limits.
    /// </summary>
    private bool IsWithinLimits(double[][] optionset, SimulatorOutput output, params int[] products)
    {
        // A cancelled or failed simulation counts as outside the limits.
        if (output.ResultStatus != OperationResultStatus.Success)
        {
            return false;
        }

        // Limits are checked on the total segment, or on the first segment when there is no total.
        var shares = (output.SharesBySegment.ContainsKey(TotalSegment) ? output.SharesBySegment[TotalSegment] : output.SharesBySegment.Values.First()).Shares;
        double marketsize = _pricingEvaluator?.EvaluateMarketSize(_locale) ?? 1;
        // Each objective that has any limit is checked once, on one value per product.
        foreach (var objective in _perUnitLimits.Concat(_totalLimits).Select(l => l.Objective).Distinct())
        {
            var values = products.Select(p => ObjectiveValue(objective, optionset[p], shares[p], marketsize)).ToArray();
            // Per-unit bounds apply to every product and total bounds to the sum. Example: a
            // per-unit minimum of 0.1 and shares 0.05 and 0.3 reject the set.
            if ((_perUnitMinimums.ContainsKey(objective) && values.Any(v => v < _perUnitMinimums[objective]))
                || (_perUnitMaximums.ContainsKey(objective) && values.Any(v => v > _perUnitMaximums[objective]))
                || (_totalMinimums.ContainsKey(objective) && values.Sum() < _totalMinimums[objective])
                || (_totalMaximums.ContainsKey(objective) && values.Sum() > _totalMaximums[objective]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// One level index per dynamic field, drawn at random.
    /// </summary>
    private int[] GenerateRandomSeedCombo(Random rng)
    {
        // rng.Next(n) returns 0 to n - 1, so every index is valid for its field.
        return _dynamicFields.Values.Select(v => rng.Next(v.Values.Length)).ToArray();
    }

    /// <summary>
    /// The base options with each dynamic field at the value its index selects (-1 is N/A).
    /// </summary>
    private double[][] ToOptionSet(int[] combo)
    {
        var values = _dynamicFields.Values.ToArray();
        // An index of -1 becomes double.Epsilon, the value used for N/A.
        return ToOptionSet(combo.Select((c, g) => c == -1 ? double.Epsilon : values[g].Values[c]).ToArray());
    }

    /// <summary>
    /// The base options with the dynamic fields set to the chromosome values, in key order.
    /// </summary>
    private double[][] ToOptionSet(double[] chromosomes)
    {
        // chromosomes[g] goes to the g-th key, so the array needs one value per dynamic field, in
        // key order.
        var optionset = _baseOptions.Copy();
        var g = 0;
        foreach (var key in _dynamicFields.Keys)
        {
            optionset[key[0]][key[1]] = chromosomes[g++];
        }
        return optionset;
    }

    /// <summary>
    /// Applies the alternative-specific rules to the organism's design and takes the result back
    /// into its chromosomes.
    /// </summary>
    private void ModifyOrganismForAltSpec<T>(ref T organism) where T : GeneticOrganismBase
    {
        var optionset = ToOptionSet(organism.Chromosomes);
        // The modifier's true or false result is not used here; only its changes to the option set
        // are read back.
        _alternativeSpecificModifier(ref optionset);
        organism.Chromosomes = _dynamicFields.Keys.Select(k => optionset[k[0]][k[1]]).ToArray();
    }

    /// <summary>
    /// Simulates the option set on all respondents (or the aggregate utilities); a cancelled run
    /// throws OperationCanceledException and a failed one an exception with its message.
    /// </summary>
    private async Task<SimulatorOutput> SimulateOptionSetAsync(double[][] optionset, ISimulationMethod method)
    {
        // Individual-level runs pass segmentation, weighting and the cancellation token; aggregate
        // runs use the shorter overload without them.
        var output = _utilityProvider.UtilityType == UtilityType.IndividualLevel
            ? await _simulator.SimulateAsync(optionset, _scenario.IncludeNoneOption, _exponent, method, _segmentationProvider, _weightingProvider, false, _nettedShareInfo, null, _cancellationToken).ConfigureAwait(false)
            : await _simulator.SimulateAsync(optionset, _scenario.IncludeNoneOption, _exponent, method, _nettedShareInfo).ConfigureAwait(false);
        // Statuses other than Cancelled and Failed are returned as they are, and the
        // post-simulation limit check then rejects any that are not Success.
        if (output.ResultStatus == OperationResultStatus.Cancelled)
        {
            throw new OperationCanceledException();
        }
        else if (output.ResultStatus == OperationResultStatus.Failed)
        {
            throw new Exception(output.ErrorMessage);
        }
        return output;
    }

    /// <summary>
    /// Simulates one candidate design of a search and adds it to the results. Returns the scores
    /// by segment, or null when the design is a repeat, prohibited or outside the limits.
    /// </summary>
    private async Task<Dictionary<string, double[]>> EvaluateSearchCandidateAsync(double[][] optionset, ISimulationMethod method, SimulationResult result)
    {
        // The modifier may change the option set in place, and the changed set is what is checked,
        // simulated and recorded; a false result rejects the set before any simulation.
        if (!_alternativeSpecificModifier(ref optionset) || !_validationPreSimCheck(optionset))
        {
            return null;
        }

        var output = await SimulateOptionSetAsync(optionset, method).ConfigureAwait(false);
        if (!_validationPostSimCheck(optionset, output))
        {
            return null;
        }

        var scores = _toScore(optionset, output);
        // Records the final value of each dynamic field, after any rule changes, with the result
        // row.
        var tuples = new OptionVariableValueTupleList();
        foreach (var key in _dynamicFields.Keys)
        {
            tuples.AddOrReplace(key[0], key[1], optionset[key[0]][key[1]]);
        }
        result.AddSearchResult(Interlocked.Increment(ref _searchIndex) - 1, output, _exercise, tuples, scores, _locale, _pricingEvaluator);
        return scores;
    }

    /// <summary>
    /// Product search over the ranged fields: exhaustive (every combination), grid (coordinate
    /// passes from random starts) or genetic (single or multiple objectives).
    /// </summary>
    private async Task<SimulationResult> SearchAnalysisAsync(ScenarioOptionValue[][] optionValues)
    {
        var settings = _scenario.Settings.SearchSettings;
        // A search stops here unless its algorithm needs an objective and at least one objective
        // is set.
        if (!settings.SearchAlgorithm.RequiresObjective() || settings.Objectives == null || !settings.Objectives.Any())
        {
            throw new Exception("A search needs the exhaustive, grid or genetic algorithm and at least one objective.");
        }

        // Must come first: the candidate checks, scores and option-set builders below depend on
        // the fields it sets.
        InitializeDynamicFields(optionValues);
        _searchIndex = 0;
        var method = SimulationMethodFactory.Create(_scenario.Settings.SimulationMethod, _exercise, _attributeModel, _scenario.IncludeNoneOption, _scenario.Settings);
        var result = SimulationResult.Create("Search");
        await result.InitializeScenarioPropertiesAsync(_utilityProvider, _exercise, _scenario, _nettedShareInfo, _locale).ConfigureAwait(false);
        // Aggregate utilities have only the total segment.
        var labels = _utilityProvider.UtilityType == UtilityType.IndividualLevel ? await _segmentationProvider.GetSegmentLabelsAsync(_cancellationToken).ConfigureAwait(false) : new[] { TotalSegment };
        var counts = _dynamicFields.Values.Select(v => v.Values.Length).ToArray();
        // The product of the value counts; for example, counts [3, 4, 2] give 24 combinations.
        long total = CombinationEnumerator<int>.GetTotalCombinations(counts);
        // One Random seeded from the settings makes grid and genetic runs repeat for the same
        // seed.
        var rand = new Random(settings.RandomSeed);
        try
        {
            switch (settings.SearchAlgorithm)
            {
                case SearchAlgorithm.Exhaustive:
                    // Checked before any simulation, so an oversized search fails at once; below
                    // it, total is at most MaxExhaustiveSearchCombinations and fits the int cast.
                    if (total > MaxExhaustiveSearchCombinations)
                    {
                        throw new Exception($"The search has {total} combinations, more than the {MaxExhaustiveSearchCombinations} an exhaustive search allows.");
                    }
                    result.InitializeSearchResults((int)total, labels);
                    long done = 0;
                    foreach (var combo in CombinationEnumerator<int>.Create(counts).GetCombinations())
                    {
                        _cancellationToken.ThrowIfCancellationRequested();
                        await EvaluateSearchCandidateAsync(ToOptionSet(combo), method, result).ConfigureAwait(false);
                        // Example: after 6 of 24 combinations the progress is 0.25.
                        _progress?.Report(new ProgressUpdate((double)++done / total, $"Combination {done}/{total}"));
                    }
                    break;
                case SearchAlgorithm.Grid:
                    result.InitializeSearchResults((int)Math.Min(total, int.MaxValue), labels);
                    await GridSearchAsync(counts, method, result, rand).ConfigureAwait(false);
                    break;
                default:
                    // Sized by PopulationSize × MaxGenerations.
                    result.InitializeSearchResults(settings.PopulationSize * settings.MaxGenerations, labels);
                    if (settings.Objectives.Length == 1)
                    {
                        await GeneticSingleObjectiveSearchAsync(method, result, rand).ConfigureAwait(false);
                    }
                    else
                    {
                        await GeneticMultiObjectiveSearchAsync(method, result, rand).ConfigureAwait(false);
                    }
                    break;
            }

            // Rejected candidates add nothing, so a count of 0 means every candidate was
            // prohibited, changed by rules into a rejection or outside the limits.
            if (result.SearchResultCount == 0)
            {
                throw new Exception("The search found no product that is allowed and within the objective limits.");
            }

            result.Finish();
            return result;
        }
        catch
        {
            // On any exception, cancellation included, the partial result is disposed before the
            // exception is rethrown.
            result.Dispose();
            throw;
        }
    }

    /// <summary>
    /// From each of GridReplications random starts, every dynamic field in turn is set to each of
    /// its values, keeping the best for the first objective, until a pass changes nothing.
    /// </summary>
    private async Task GridSearchAsync(int[] counts, ISimulationMethod method, SimulationResult result, Random rand)
    {
        var settings = _scenario.Settings.SearchSettings;
        var objective = settings.Objectives[0];
        // Cache keyed by the comma-joined combo, such as "2,0,1", so each combination is simulated
        // at most once across all replications; a rejected combination is cached as null.
        var scored = new Dictionary<string, double?>();
        async Task<double?> evaluate(int[] combo)
        {
            var key = string.Join(",", combo);
            if (!scored.ContainsKey(key))
            {
                // A combination's grid score is the first objective in the total segment.
                scored[key] = (await EvaluateSearchCandidateAsync(ToOptionSet(combo), method, result).ConfigureAwait(false))?[TotalSegment][0];
            }
            return scored[key];
        }

        for (int replication = 0; replication < settings.GridReplications; replication++)
        {
            var best = GenerateRandomSeedCombo(rand);
            var bestscore = await evaluate(best).ConfigureAwait(false);
            var improved = true;
            while (improved)
            {
                improved = false;
                // Each pass visits the fields in a fresh random order.
                foreach (var field in rand.GenerateFisherYatesRandomSequence(counts.Length))
                {
                    for (int level = 0; level < counts[field]; level++)
                    {
                        _cancellationToken.ThrowIfCancellationRequested();
                        // A copy is changed, so best stays intact until a trial beats it.
                        var combo = best.Copy();
                        combo[field] = level;
                        var score = await evaluate(combo).ConfigureAwait(false);
                        // A rejected trial never wins; any scored trial beats a rejected start,
                        // and otherwise IsObjectiveScoreBetter decides by the objective. Example:
                        // counts [3, 2] give 5 trials per pass, cached ones without a new
                        // simulation.
                        if (score.HasValue && (!bestscore.HasValue || IsObjectiveScoreBetter<GeneticSingleObjectiveOrganism>(score.Value, bestscore.Value, objective)))
                        {
                            best = combo;
                            bestscore = score;
                            improved = true;
                        }
                    }
                }
            }
            // Progress advances once per replication, not per simulation.
            _progress?.Report(new ProgressUpdate((replication + 1.0) / settings.GridReplications, $"Replication {replication + 1}/{settings.GridReplications}"));
        }
    }

    /// <summary>
    /// Evaluates each organism that has no evaluation yet; a design that is not allowed keeps none.
    /// </summary>
    private async Task EvaluateOrganismsAsync<T>(IEnumerable<T> organisms, ISimulationMethod method, SimulationResult result, Action<T, double[]> setEvaluation) where T : GeneticOrganismBase
    {
        foreach (var organism in organisms)
        {
            _cancellationToken.ThrowIfCancellationRequested();
            // The organism's chromosomes go through the same candidate checks as grid and
            // exhaustive designs.
            var scores = await EvaluateSearchCandidateAsync(ToOptionSet(organism.Chromosomes), method, result).ConfigureAwait(false);
            if (scores != null)
            {
                // Only the total segment's scores reach the organism; a rejected design leaves its
                // evaluation unset.
                setEvaluation(organism, scores[TotalSegment]);
            }
        }
    }

    /// <summary>
    /// A child takes each chromosome from one parent or the other; at the mutation rate one
    /// chromosome is then redrawn at random.
    /// </summary>
    private T Breed<T>(T first, T second, Random rand) where T : GeneticOrganismBase, new()
    {
        // Uniform crossover: each gene comes from the first parent with probability 0.5, else from
        // the same position of the second, so both parents need equal lengths.
        var child = new T { Chromosomes = first.Chromosomes.Select((c, g) => rand.NextDouble() < 0.5 ? c : second.Chromosomes[g]).ToArray() };
        if (rand.NextDouble() < _scenario.Settings.SearchSettings.MutationRate)
        {
            var gene = rand.Next(child.Chromosomes.Length);
            // Mutation replaces one gene with the same gene of a freshly generated random variant.
            child.Chromosomes[gene] = GenerateRandomVariant<T>(rand).Chromosomes[gene];
        }
        // Rules are applied after crossover and mutation, so the child's chromosomes already hold
        // the values that will be simulated.
        ModifyOrganismForAltSpec(ref child);
        return child;
    }

    /// <summary>
    /// True when the best value has improved by less than the convergence fraction over the last
    /// ConvergenceGenerations generations (and at least MinGenerations have run).
    /// </summary>
    private bool HasConverged(IList<double> history)
    {
        var settings = _scenario.Settings.SearchSettings;
        // At least MinGenerations values and enough history to look ConvergenceGenerations back
        // are needed.
        if (history.Count < Math.Max(settings.MinGenerations, settings.ConvergenceGenerations + 1))
        {
            return false;
        }
        var earlier = history[history.Count - 1 - settings.ConvergenceGenerations];
        // Relative change against the value ConvergenceGenerations back, compared as a fraction.
        // Example: 3 generations back at 10 and now 10.6 gives 0.06; the 1e-12 floor keeps a zero
        // earlier value from dividing by zero.
        var change = Math.Abs(history.Last() - earlier) / Math.Max(Math.Abs(earlier), 1e-12);
        return change < settings.ConvergenceImprovementPercent;
    }

    /// <summary>
    /// Genetic search on one objective, minimizing cost and maximizing every other objective. Each
    /// generation records the best score, stops on convergence, breeds children from parents picked
    /// by weight, and keeps the best PopulationSize of the parents and the accepted children.
    /// </summary>
    private async Task GeneticSingleObjectiveSearchAsync(ISimulationMethod method, SimulationResult result, Random rand)
    {
        var settings = _scenario.Settings.SearchSettings;
        var objective = settings.Objectives[0];
        var iscost = objective == ObjectiveFunction.Cost;
        // Holds every organism created in this search, so a child equal to an earlier one under
        // GeneticOrganismComparer is never evaluated again.
        var seen = new HashSet<GeneticOrganismBase>(new GeneticOrganismComparer());
        var population = (await CreateSolutionBankForGA<GeneticSingleObjectiveOrganism>(settings.PopulationSize, result, rand).ConfigureAwait(false)).ToList();
        population.ForEach(o => seen.Add(o));
        await EvaluateOrganismsAsync(population, method, result, (o, s) => o.Evaluation = s[0]).ConfigureAwait(false);
        var history = new List<double>();
        for (int generation = 0; generation < settings.MaxGenerations; generation++)
        {
            // Best first: ascending for cost, descending otherwise; unevaluated organisms drop
            // out.
            var evaluated = population.Where(o => o.Evaluation.HasValue).OrderBy(o => iscost ? o.Evaluation.Value : -o.Evaluation.Value).ToArray();
            if (!evaluated.Any())
            {
                throw new Exception("No design of the initial population is allowed and within the objective limits.");
            }
            history.Add(evaluated[0].Evaluation.Value);
            _progress?.Report(new ProgressUpdate((generation + 1.0) / settings.MaxGenerations, $"Generation {generation + 1}/{settings.MaxGenerations}, best {evaluated[0].Evaluation.Value:G6}"));
            if (HasConverged(history))
            {
                break;
            }

            // Mating weights grow with the distance from the worst score; for costs the lowest
            // cost weighs most (the floor sits one below it so no weight is infinite).
            var floor = iscost ? evaluated.Min(o => o.Evaluation.Value) - 1 : evaluated.Min(o => o.Evaluation.Value);
            var weightsum = evaluated.Sum(o => iscost ? 1 / (o.Evaluation.Value - floor) : o.Evaluation.Value - floor);
            var children = new List<GeneticSingleObjectiveOrganism>();
            // At most 10 × PopulationSize attempts, so a generation can end with fewer children
            // when many are duplicates.
            for (int attempt = 0; attempt < settings.PopulationSize * 10 && children.Count < settings.PopulationSize; attempt++)
            {
                var child = Breed(GetMatingOrganism(rand, weightsum, evaluated, evaluated.Length, floor, iscost), GetMatingOrganism(rand, weightsum, evaluated, evaluated.Length, floor, iscost), rand);
                if (seen.Add(child))
                {
                    children.Add(child);
                }
            }
            await EvaluateOrganismsAsync(children, method, result, (o, s) => o.Evaluation = s[0]).ConfigureAwait(false);
            // Rejected children are dropped, and the survivors are the top PopulationSize by the
            // same ordering.
            population = evaluated.Concat(children.Where(o => o.Evaluation.HasValue)).OrderBy(o => iscost ? o.Evaluation.Value : -o.Evaluation.Value).Take(settings.PopulationSize).ToList();
        }
    }

    /// <summary>
    /// Gives each evaluated organism its domination rank and, within its front, the average
    /// normalized distance to its neighbours on each objective (1 at the ends of a front).
    /// </summary>
    private void RankOrganisms(List<GeneticMultiObjectiveOrganism> population, ObjectiveFunction[] objectives)
    {
        var evaluated = population.Where(o => o.Evaluation != null).ToList();
        // Ranks are looked up by organism ID.
        var ranks = DominationRankCalculator.CalculateParetoStyle(evaluated, objectives, _simulatorConfiguration);
        foreach (var organism in evaluated)
        {
            var scores = organism.Evaluation.Scores;
            // A new evaluation holding only the scores and the rank, so crowding factors added
            // below belong to this ranking alone.
            organism.Evaluation = new GeneticMultiObjectiveEvaluation { Scores = scores, Rank = ranks[organism.ID] };
        }
        foreach (var front in evaluated.GroupBy(o => o.Evaluation.Rank))
        {
            var members = front.ToArray();
            for (int k = 0; k < objectives.Length; k++)
            {
                var sorted = members.OrderBy(o => o.Evaluation.Scores[k]).ToArray();
                var range = sorted.Last().Evaluation.Scores[k] - sorted.First().Evaluation.Scores[k];
                for (int i = 0; i < sorted.Length; i++)
                {
                    // Example: sorted scores 1, 3, 4 and 9 give a range of 8, so the member at 3
                    // gets (4 - 1) / 8 = 0.375; the ends, and every member when the range is 0,
                    // get 1.
                    sorted[i].Evaluation.AddCrowdingDistanceFactor(i == 0 || i == sorted.Length - 1 || range == 0 ? 1 : (sorted[i + 1].Evaluation.Scores[k] - sorted[i - 1].Evaluation.Scores[k]) / range);
                }
            }
        }
    }

    /// <summary>
    /// Genetic search on several objectives: organisms are ranked by domination and crowding,
    /// children are bred from tournament winners, parents and children are ranked together and
    /// culled to PopulationSize, and convergence is judged on the hypervolume of the population.
    /// </summary>
    private async Task GeneticMultiObjectiveSearchAsync(ISimulationMethod method, SimulationResult result, Random rand)
    {
        var settings = _scenario.Settings.SearchSettings;
        var objectives = settings.Objectives;
        // Set before any evaluation is created or compared in this search.
        GeneticMultiObjectiveEvaluation.SetObjectives(objectives);
        var hypervolume = new HyperVolumeCalculator(objectives);
        var seen = new HashSet<GeneticOrganismBase>(new GeneticOrganismComparer());
        var population = (await CreateSolutionBankForGA<GeneticMultiObjectiveOrganism>(settings.PopulationSize, result, rand).ConfigureAwait(false)).ToList();
        population.ForEach(o => seen.Add(o));
        await EvaluateOrganismsAsync(population, method, result, (o, s) => o.Evaluation = new GeneticMultiObjectiveEvaluation { Scores = s }).ConfigureAwait(false);
        // Organisms without an evaluation are dropped before ranking, because tournaments compare
        // evaluations.
        population = population.Where(o => o.Evaluation != null).ToList();
        if (!population.Any())
        {
            throw new Exception("No design of the initial population is allowed and within the objective limits.");
        }
        RankOrganisms(population, objectives);
        var history = new List<double>();
        for (int generation = 0; generation < settings.MaxGenerations; generation++)
        {
            history.Add(hypervolume.Compute(population));
            _progress?.Report(new ProgressUpdate((generation + 1.0) / settings.MaxGenerations, $"Generation {generation + 1}/{settings.MaxGenerations}"));
            if (HasConverged(history))
            {
                break;
            }

            // Binary tournaments: the better of two random organisms (lower rank, then wider
            // spacing) becomes a parent.
            GeneticMultiObjectiveOrganism pick()
            {
                var a = population[rand.Next(population.Count)];
                var b = population[rand.Next(population.Count)];
                // A tie goes to the first pick.
                return a.Evaluation.CompareTo(b.Evaluation) >= 0 ? a : b;
            }
            var children = new List<GeneticMultiObjectiveOrganism>();
            for (int attempt = 0; attempt < settings.PopulationSize * 10 && children.Count < settings.PopulationSize; attempt++)
            {
                var child = Breed(pick(), pick(), rand);
                if (seen.Add(child))
                {
                    children.Add(child);
                }
            }
            await EvaluateOrganismsAsync(children, method, result, (o, s) => o.Evaluation = new GeneticMultiObjectiveEvaluation { Scores = s }).ConfigureAwait(false);
            // Parents and accepted children are ranked together before the population is cut back
            // to PopulationSize.
            population.AddRange(children.Where(o => o.Evaluation != null));
            RankOrganisms(population, objectives);
            CullPopulationMultipleObjectives(ref population, settings.PopulationSize);
        }
    }

    /// <summary>
    /// Every ranged field at the same step together; all ranges must have as many values.
    /// </summary>
    private Task<SimulationResult> ParallelSensitivityAnalysisAsync(ScenarioOptionValue[][] optionValues, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        var ranged = RangedFields(optionValues);
        // Example: ranges of 5 and 5 values give five simulations, step s using each field's s-th
        // value; ranges of 5 and 4, or no ranges at all, raise the exception below.
        var steps = ranged.Select(f => optionValues[f.option][f.variable].Values.Length).Distinct().ToArray();
        if (steps.Length != 1)
        {
            throw new Exception("A parallel sensitivity analysis needs the same number of values in every range.");
        }
        var combos = Enumerable.Range(0, steps[0]).Select(s => ranged.Select(f => optionValues[f.option][f.variable].Values[s]).ToArray());
        return SensitivityCombinationsAsync(optionValues, ranged, combos, steps[0], progress, cancellationToken);
    }

    /// <summary>
    /// Every combination of the values of all ranged fields.
    /// </summary>
    private Task<SimulationResult> ExhaustiveSensitivityAnalysisAsync(ScenarioOptionValue[][] optionValues, IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        var ranged = RangedFields(optionValues);
        var values = ranged.Select(f => optionValues[f.option][f.variable].Values).ToArray();
        // The product of the range lengths; ranges of 3, 4 and 5 values give 60 combinations.
        long total = CombinationEnumerator<double>.GetTotalCombinations(values.Select(v => v.Length).ToArray());
        if (total > MaxExhaustiveSearchCombinations)
        {
            throw new Exception($"The sensitivity analysis has {total} combinations, more than the {MaxExhaustiveSearchCombinations} allowed.");
        }
        return SensitivityCombinationsAsync(optionValues, ranged, CombinationEnumerator<double>.Create(values).GetCombinations(), total, progress, cancellationToken);
    }

    private static List<(int option, int variable)> RangedFields(ScenarioOptionValue[][] optionValues)
    {
        // Ranged fields in option order, then variable order; the k-th value of every combo
        // belongs to the k-th entry.
        return optionValues.SelectMany((o, i) => o.Select((v, j) => (v, i, j))).Where(x => x.v.IsRange).Select(x => (x.i, x.j)).ToList();
    }

    /// <summary>
    /// Simulates the scenario once for each set of values of the ranged fields, skipping sets
    /// with extrapolated values and, when they are excluded, prohibited ones.
    /// </summary>
    private async Task<SimulationResult> SensitivityCombinationsAsync(ScenarioOptionValue[][] optionValues, List<(int option, int variable)> ranged, IEnumerable<double[]> combos, long count,
        IProgress<ProgressUpdate> progress, CancellationToken cancellationToken)
    {
        var method = SimulationMethodFactory.Create(_scenario.Settings.SimulationMethod, _exercise, _attributeModel, _scenario.IncludeNoneOption, _scenario.Settings);
        var result = SimulationResult.Create("Sensitivity");
        await result.InitializeScenarioPropertiesAsync(_utilityProvider, _exercise, _scenario, _nettedShareInfo, _locale).ConfigureAwait(false);
        try
        {
            // Fixed fields keep their values; ranged fields start at their default or first value,
            // and each combo then overwrites them.
            var baseOptions = optionValues.Select(o => o.Select(v => v.IsRange ? v.Default ?? v.Values.First() : v.Value.Value).ToArray()).ToArray();
            bool addProhibitionWarning = false, filteredProhibitedCombinations = false;
            long done = 0;
            foreach (var values in combos)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Progress counts a combination before it may be skipped, so it still reaches 1
                // when sets are skipped.
                progress?.Report(new ProgressUpdate((double)++done / count, $"Simulation {done}/{count}"));
                var tempOptions = baseOptions.Copy();
                var tuples = new OptionVariableValueTupleList();
                for (int k = 0; k < ranged.Count; k++)
                {
                    tempOptions[ranged[k].option][ranged[k].variable] = values[k];
                    tuples.AddOrReplace(ranged[k].option, ranged[k].variable, values[k]);
                }

                // Both prohibited combinations and alternative-specific rule violations count as
                // prohibitions here.
                var prohibitedConcepts = _designConstraintsManager.AnyProhibited(tempOptions).Concat(_designConstraintsManager.FindAltSpecViolators(tempOptions)).ToList();
                if (prohibitedConcepts.Any())
                {
                    // When prohibitions are excluded the set is skipped and flagged; otherwise it
                    // is simulated and a warning is added at the end.
                    if (_designConstraintsManager.ExcludeProhibitionsFromSearch)
                    {
                        filteredProhibitedCombinations = true;
                        continue;
                    }
                    addProhibitionWarning = true;
                }

                // A set with any extrapolated value is skipped without a warning.
                if (tempOptions.Any(o => Enumerable.Range(0, o.Length).Any(a => o.IsExtrapolated(a, _exercise))))
                {
                    continue;
                }

                var output = await SimulateOptionSetAsync(tempOptions, method).ConfigureAwait(false);
                result.AddSensitivityResult(output, _exercise, tuples, null, prohibitedConcepts, _locale, _pricingEvaluator);
            }

            if (addProhibitionWarning)
            {
                result.AddWarnings("Warning: The results contain combinations with one or more prohibitions.");
            }
            if (filteredProhibitedCombinations)
            {
                result.AddWarnings("Warning: Some results contained prohibited combinations and have been automatically filtered out.");
            }
            // Skipped sets add no result, so this fires when every set was skipped.
            if (result.SensitivityResultCount == 0)
            {
                throw new Exception("There were no sensitivity results. It may be that every possible combination contains a prohibited combination, violates an alternative-specific rule, or contains extrapolated values. Please check the scenario, the alternative-specific rules, and prohibitions.");
            }

            result.Finish();
            return result;
        }
        catch
        {
            result.Dispose();
            throw;
        }
    }

    /// <summary>
    /// One competitive set: the WTP product (row 0) with its test attributes at their least
    /// preferred levels and its other ranged fields at their defaults; every other product with
    /// its ranged fields drawn at random. The flag tells whether any draw was made.
    /// </summary>
    private (double[][] competitiveSet, bool randomComponentExists) GenerateWtpCompetitiveSet(ScenarioOptionValue[][] optionValues, int[] testAttributes, LeastPreferredLevelInfo leastPreferred, Random random)
    {
        var randomComponentExists = false;
        var set = new double[optionValues.Length][];
        for (int i = 0; i < optionValues.Length; i++)
        {
            set[i] = new double[optionValues[i].Length];
            for (int j = 0; j < optionValues[i].Length; j++)
            {
                var value = optionValues[i][j];
                if (!value.IsRange)
                {
                    set[i][j] = value.Value.Value;
                }
                else if (i == 0)
                {
                    // On the WTP product, test attributes sit at their least preferred level,
                    // indexed by attribute.
                    set[i][j] = testAttributes.Contains(j) ? leastPreferred.LeastPreferredLevels[j] : value.Default ?? value.Values.First();
                }
                else
                {
                    // Every other product's ranged field gets one of its values, drawn uniformly.
                    set[i][j] = value.Values[random.Next(value.Values.Length)];
                    randomComponentExists = true;
                }
            }
        }
        return (set, randomComponentExists);
    }

    /// <summary>
    /// Willingness to pay for each tested level of the WTP product: the price rise that brings the
    /// product with that level back to the share it has at the reference level, averaged over the
    /// competitive sets (and bootstrap samples) of each segment.
    /// </summary>
    private async Task<SimulationResult> WtpAnalysisAsync(ScenarioOptionValue[][] optionValues)
    {
        wtpSettings = _scenario.Settings.WtpSettings;
        var wtpIndex = wtpSettings.WtpProductIndex;
        // The WTP product is moved to the first row, where the sample tasks read it.
        scenarioOptionValues = new[] { optionValues[wtpIndex] }.Concat(optionValues.Where((o, i) => i != wtpIndex)).ToArray();
        // Run on the reordered rows, so the dynamic fields and scored products use the WTP product
        // as row 0.
        InitializeDynamicFields(scenarioOptionValues);
        // Attributes that are ranged on the WTP product and are not prices; the row's columns are
        // indexed by attribute number.
        wtpTestAttributes = Enumerable.Range(0, _attributeModel.Count).Where(a => scenarioOptionValues[0][a].IsRange && !_priceAttributes.Contains(a)).ToArray();
        if (!wtpTestAttributes.Any())
        {
            throw new Exception("The willingness-to-pay product has no attribute with a range of levels to test.");
        }

        leastPreferredLevelInfo = await new LeastPreferredLevelCalculator(_utilityProvider, _attributeModel).CalculateAsync(_cancellationToken).ConfigureAwait(false);
        // A custom reference level is used only when custom levels are on and one exists for the
        // attribute; otherwise the least preferred level is used.
        referenceLevels = wtpTestAttributes.ToDictionary(a => a, a => wtpSettings.UseCustomReferenceLevels && wtpSettings.CustomReferenceLevels.ContainsKey(a) ? wtpSettings.CustomReferenceLevels[a] : leastPreferredLevelInfo.LeastPreferredLevels[a]);
        segmentMembership = new WtpSegmentMembership(_utilityProvider, _segmentationProvider, _weightingProvider);
        await segmentMembership.ComputeMembershipAsync(_cancellationToken).ConfigureAwait(false);
        segmentLabels = await _segmentationProvider.GetSegmentLabelsAsync(_cancellationToken).ConfigureAwait(false);

        // With bootstrap samples there are BootstrapSampleCount samples of
        // BootstrapCompetitiveSetsPerSample sets each; without, one sample of
        // NumberOfCompetitiveSets sets.
        int sampleCount = wtpSettings.UseBootstrapSamples ? wtpSettings.BootstrapSampleCount : 1;
        competitiveSets = wtpSettings.UseBootstrapSamples ? wtpSettings.BootstrapCompetitiveSetsPerSample : wtpSettings.NumberOfCompetitiveSets;
        var seeds = new Random(wtpSettings.RandomSeed);
        // Seeds lie in [0, 1000000).
        bootstrapSampleRandomSeeds = Enumerable.Range(0, sampleCount).Select(_ => seeds.Next(1000000)).ToArray();
        competitiveSetRandomSeeds = Enumerable.Range(0, competitiveSets).Select(_ => seeds.Next(1000000)).ToArray();
        // Shared state is reset before any sample task starts, because the tasks read and update
        // it.
        resultsCache = new ConcurrentBag<(int sample, string segment, int attribute, double referenceLevel, double levelValue, double wtp, bool isExtrapolated)>();
        includesProhibitedCombinations = false;
        summaryInfo = null;
        actualSamplingDraws = 0;
        completed = 0;
        startTime = DateTime.Now;

        // One task per sample and segment; for example, 2 samples and 3 segments give 6 tasks.
        var tasks = (from sample in Enumerable.Range(0, sampleCount) from label in segmentLabels select (sample, label)).ToList();
        await ParallelChannelsAsync.ForEachAsync(tasks, _simulatorConfiguration.MaxDegreeOfParallelism, _cancellationToken,
            (task, ct) => BootstrapSamplesTask(task.sample, task.label)).ConfigureAwait(false);

        // Each segment with members drew the same number of competitive sets.
        var segmentsWithMembers = Math.Max(1, segmentLabels.Count(l => segmentMembership.ContainsAnyMembers(l)));
        // Integer division; for example, 300 draws over 3 segments with members give 100. The
        // Max(1, ...) above keeps the divisor from being 0.
        var expectedBasis = actualSamplingDraws / segmentsWithMembers;
        var items = resultsCache
            .GroupBy(r => (r.segment, r.attribute, r.referenceLevel, r.levelValue))
            .OrderBy(g => segmentLabels.IndexOf(g.Key.segment)).ThenBy(g => g.Key.attribute).ThenBy(g => g.Key.levelValue)
            .Select(g =>
            {
                // With bootstrap samples the error is the spread of the sample means; otherwise
                // the standard error of the mean over the competitive sets.
                var means = g.GroupBy(r => r.sample).Select(s => s.Average(r => r.wtp)).ToArray();
                // With bootstrap samples each sample contributes its mean, otherwise every
                // competitive-set value counts; the spread below is the sample standard deviation,
                // 0 for a single value.
                var values = wtpSettings.UseBootstrapSamples ? means : g.Select(r => r.wtp).ToArray();
                var mean = values.Average();
                var sd = values.Length > 1 ? Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Length - 1)) : 0;
                // Example: without bootstrap, 4 values with a standard deviation of 2 give a
                // standard error of 1; 3 extrapolated rows out of 12 give 25 percent.
                return new WillingnessToPayResultInfoItem
                {
                    Segment = g.Key.segment,
                    Attribute = g.Key.attribute,
                    ReferenceValue = g.Key.referenceLevel,
                    LevelValue = g.Key.levelValue,
                    WtpExpectedBasis = expectedBasis,
                    WtpBasis = g.Count(),
                    WtpAverage = mean,
                    WtpStandardError = wtpSettings.UseBootstrapSamples ? sd : sd / Math.Sqrt(values.Length),
                    ExtrapolationPct = 100.0 * g.Count(r => r.isExtrapolated) / g.Count()
                };
            }).ToList();

        var result = SimulationResult.Create("WillingnessToPay");
        await result.InitializeScenarioPropertiesAsync(_utilityProvider, _exercise, _scenario, _nettedShareInfo, _locale).ConfigureAwait(false);
        result.AddWillingnessToPayResults(items, segmentLabels, segmentMembership.GetCountsPerSegment(), segmentMembership.GetWeightedCountsPerSegment(),
            segmentMembership.GetEffectiveSampleSizePerSegment(), summaryInfo);
        // Set by the sample tasks when any competitive set had a prohibition.
        if (includesProhibitedCombinations)
        {
            result.AddWarnings("Warning: The results contain combinations with one or more prohibitions.");
        }
        result.Finish();
        return result;
    }
}
