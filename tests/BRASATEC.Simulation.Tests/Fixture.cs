/*
 * Supplies an in-memory attribute model, utility provider, exercise, scenario, configuration,
 * segmentation and weighting for the conjoint simulation tests, and runs the engine on them.
 * Scenario and TwoRespondents produce the inputs. Run hands them, with optional segments and
 * weights, to ScenarioAnalysis.RunAsync and blocks until it finishes. Shares then reads one
 * segment's objectives back out. Utility arrays follow the attribute order of Model: two brand
 * entries, then three price entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Analysis.Simulation.Conjoint.Core;
using BRASATEC.Analysis.Utilities.Abstractions;
using BRASATEC.Analysis.Weighting;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core;
using Attribute = BRASATEC.Data.Conjoint.Attributes.Abstractions.Attribute;

namespace BRASATEC.Simulation.Tests
{
    /// <summary>
    /// A small exercise: Brand (A = 1, B = 2) and Price (Low = 10, Mid = 20, High = 30), both with
    /// one utility per level, and utilities held in memory by respondent id.
    /// </summary>
    internal static class Fixture
    {
        /// <summary>
        /// The engine's whole-sample segment; simulation, sensitivity and search results and the
        /// average utility report show it as "Total".
        /// </summary>
        public const string Total = "Total@INTERNAL";

        /// <summary>
        /// Returns a new model on each call, so an Exercise (whose AttributeInfo calls this) and a
        /// Utilities instance never share one; a test that edits a model's coding methods changes
        /// only its own copy.
        /// </summary>
        public static AttributeModel Model()
        {
            var model = new AttributeModel();
            // Level values are what results report: the search tests expect brand A as 1 and the
            // low price as 10.
            var brand = new Attribute("Brand", AttributeRankOrder.NotRanked, true, VariableType.Text) { new AttributeLevel("A", 1), new AttributeLevel("B", 2) };
            var price = new Attribute("Price", AttributeRankOrder.NotRanked, true, VariableType.Numeric) { IsPrice = true };
            price.AddRange(new[] { new AttributeLevel("Low", 10), new AttributeLevel("Mid", 20), new AttributeLevel("High", 30) });
            // The order of adding sets the attribute indexes, Brand 0 and Price 1. Utility arrays,
            // scenario Variables and indexed settings such as AttributeCodingMethods[1] follow
            // that order.
            model.Add(brand);
            model.Add(price);
            return model;
        }

        /// <summary>
        /// Respondent 1 likes brand A (1 against 0), respondent 2 brand B (0 against 2); both lose
        /// one unit of utility per price step.
        /// </summary>
        public static Utilities TwoRespondents(bool none = false) => new Utilities(Model(), none,
            ("1", new[] { 1.0, 0, 1, 0, -1 }), ("2", new[] { 0.0, 2, 1, 0, -1 }));

        /// <summary>
        /// Each tuple becomes one option whose Variables are brand then price, in model order. A
        /// text listing several levels, such as "A, B", is what the search tests give for a product
        /// whose levels the search may choose.
        /// </summary>
        public static Scenario Scenario(SimulationMethod method, params (string label, string brand, string price)[] products)
        {
            var scenario = new Scenario { ID = "S", Label = "S" };
            scenario.Settings.SimulationMethod = method;
            scenario.Options = products.Select(p => new ScenarioOption { Label = p.label, Variables = new[] { p.brand, p.price } }).ToList();
            return scenario;
        }

        /// <summary>
        /// A missing exercise becomes a fresh Exercise, while null segments and weights are passed
        /// on as null; the exponent comes from the scenario's own settings. Result blocks on the
        /// task, so a failure inside the run comes out wrapped in an AggregateException.
        /// </summary>
        public static SimulationResult Run(IConjointScenario scenario, IConjointUtilityProvider utilities, Exercise exercise = null,
            ISegmentationProvider segments = null, IRespondentWeightingProvider weights = null)
        {
            return new ScenarioAnalysis().RunAsync(scenario, utilities, scenario.Settings.Exponent, exercise ?? new Exercise(), segments, weights,
                CultureInfo.InvariantCulture, new Configuration(), null, CancellationToken.None).Result;
        }

        /// <summary>
        /// The default is the label that results show for the whole sample, "Total", not the Total
        /// constant that providers hand to the engine.
        /// </summary>
        public static double[] Shares(SimulationResult result, string segment = "Total") => result.GetSimulationObjectivesBySegment(segment);
    }

    internal class Utilities : IConjointUtilityProvider
    {
        private readonly Dictionary<string, double[]> _utilities;

        public Utilities(IAttributeModel model, bool none, params (string id, double[] utilities)[] records)
        {
            Model = model;
            ContainsNoneParameter = none;
            // Two records with the same id make ToDictionary throw.
            _utilities = records.ToDictionary(r => r.id, r => r.utilities);
        }

        public IAttributeModel Model { get; }
        public bool ContainsNoneParameter { get; }
        public UtilityType UtilityType { get; set; } = UtilityType.Individual;
        /// <summary>
        /// Taken from whichever record comes first, so every record is expected to have the same
        /// length; with no records, First throws.
        /// </summary>
        public int UtilityCount => _utilities.Values.First().Length;
        public int RespondentCount => _utilities.Count;

        public Task<IEnumerable<string>> GetRespondentIdsAsync(CancellationToken cancellationToken) => Task.FromResult<IEnumerable<string>>(_utilities.Keys.ToArray());

        /// <summary>
        /// An unknown id throws KeyNotFoundException. The record carries the stored array itself,
        /// so a caller that writes into it changes the provider's data.
        /// </summary>
        public Task<UtilityRecord> GetUtilitiesAsync(string id, CancellationToken cancellationToken = default) =>
            Task.FromResult(new UtilityRecord { ID = id, Utilities = _utilities[id] });
    }

    /// <summary>
    /// Defaults give a model from Fixture.Model, no none parameter, empty pricing, constraint and
    /// holdout information, and no utility manager.
    /// </summary>
    internal class Exercise : IConjointExerciseSimulationInfo
    {
        public string ExerciseLabel { get; set; } = "Exercise";
        public IAttributeTable AttributeInfo { get; set; } = Fixture.Model();
        public bool NoneParameter { get; set; }
        public ConditionalPriceInfo ReadOnlyConditionalPriceInfo { get; } = new ConditionalPriceInfo();
        public ConditionalPriceInfo ConditionalPriceInfo { get; } = new ConditionalPriceInfo();
        public IPricingInfo PricingInfo { get; } = new PricingInfo();
        public IDesignConstraintInfo ReadOnlyDesignConstraintInfo { get; } = new DesignConstraintInfo();
        public IDesignConstraintInfo DesignConstraintInfo { get; } = new DesignConstraintInfo();
        public IHoldoutTaskInfo ReadOnlyHoldoutTaskInfo { get; } = new HoldoutTaskInfo();
        public IHoldoutTaskInfo HoldoutTaskInfo { get; } = new HoldoutTaskInfo();
        public IUtilityRunManager UtilityManager { get; set; }
        public IList<IConjointScenario> Scenarios { get; set; } = new List<IConjointScenario>();
        public IDictionary<string, string> AdditionalSettings { get; } = new Dictionary<string, string>();
    }

    internal class Scenario : IConjointScenario
    {
        public string ID { get; set; }
        public string Label { get; set; }
        public IList<ScenarioOption> Options { get; set; }
        public bool IncludeNoneOption { get; set; }
        public ConjointScenarioSettings Settings { get; } = new ConjointScenarioSettings();
    }

    internal class Configuration : ISimulatorConfiguration
    {
        public int MaxDegreeOfParallelism => 2;
    }

    /// <summary>
    /// Total, then one segment per respondent id given, each holding that respondent.
    /// </summary>
    internal class OneSegmentPerRespondent : ISegmentationProvider
    {
        private readonly string[] _ids;

        public OneSegmentPerRespondent(params string[] ids) => _ids = ids;

        /// <summary>
        /// Turns a respondent id into its segment label; by default id "2" gives "R2", the label
        /// the utility report tests look up.
        /// </summary>
        public Func<string, string> Label { get; set; } = id => "R" + id;

        /// <summary>
        /// Labels start with the engine's whole-sample constant, followed by one label per id in
        /// the order given.
        /// </summary>
        public Task<IList<string>> GetSegmentLabelsAsync(CancellationToken cancellationToken) =>
            Task.FromResult<IList<string>>(new[] { Fixture.Total }.Concat(_ids.Select(Label)).ToList());

        /// <summary>
        /// Flags line up with the labels: the first is always true, then each is true only for the
        /// segment with the same id. With ids ("2"), respondent "1" gets [true, false] and
        /// respondent "2" gets [true, true].
        /// </summary>
        public Task<bool[]> GetRespSegmentsAsync(string id, CancellationToken cancellationToken) =>
            Task.FromResult(new[] { true }.Concat(_ids.Select(i => i == id)).ToArray());
    }

    internal class Weights : IRespondentWeightingProvider
    {
        private readonly Dictionary<string, double> _weights;

        public Weights(Dictionary<string, double> weights) => _weights = weights;

        /// <summary>
        /// An id missing from the dictionary throws KeyNotFoundException; a null weight is never
        /// returned.
        /// </summary>
        public Task<double?> GetWeightAsync(string id, CancellationToken cancellationToken) => Task.FromResult<double?>(_weights[id]);
    }
}
