/*
 * Splits respondents into segments built from selected demographic variables and their chosen
 * categories. Create returns a default provider when nothing is selected. Otherwise the
 * constructor builds the labels: Total, then one label per combination of chosen category labels
 * joined with " & ", then Other. It also picks one of four private evaluators, depending on
 * whether one or several variables are selected and whether any of them is a logic variable.
 * GetRespSegmentsAsync gets a respondent's combination flags from that evaluator, places them
 * between the Total and Other flags, and caches the result per identifier under a lock. The
 * constants class holds the internal Total and Other labels and their display forms, and the
 * extension method resolves a category label to its stored value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.CombinationEnumerator;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Evaluates demographic values related to the partitions to the given bucket
    /// </summary>
    public class SegmentationProvider : ISegmentationProvider
    {
        /// <summary>
        /// An empty selection gets the default provider, so the constructor always sees at least
        /// one variable; the evaluators depend on this, because Single and Aggregate throw on an
        /// empty dictionary.
        /// </summary>
        public static ISegmentationProvider Create(
            IDemographicProvider demographics,
            Dictionary<string, string[]> selecteddemographics,
            CultureInfo locale)
        {
            if (!selecteddemographics.Any())
            {
                return new DefaultSegmentProvider();
            }

            return new SegmentationProvider(demographics, selecteddemographics, locale);
        }

        private readonly IBucketEvaluator _evaluator;

        private readonly IDemographicProvider _demographicprovider;
        private readonly Dictionary<string, string[]> _selecteddemographics;
        private readonly int _selecteddemographiccount;

        /// <summary>
        /// True when any selected variable has Logic type, which sends every selected variable
        /// through the logic evaluators, not only the logic one.
        /// </summary>
        private readonly bool _haslogicvariables;

        private readonly object _lockobj = new object();
        /// <summary>
        /// Per-identifier cache of finished segment flags, guarded by _lockobj; entries are never
        /// removed, so it grows with each distinct identifier requested.
        /// </summary>
        private readonly Dictionary<string, BitArray> _cachedvalues = new Dictionary<string, BitArray>();

        private readonly int _segmentCount;
        /// <summary>
        /// The same list instance is handed out by GetSegmentLabelsAsync, and its order defines the
        /// positions in every flag array.
        /// </summary>
        private readonly IList<string> _segmentLabels;

        private SegmentationProvider(
            IDemographicProvider demographics,
            Dictionary<string, string[]> selecteddemographics,
            CultureInfo locale)
        {
            _demographicprovider = demographics;
            _selecteddemographics = selecteddemographics;
            _selecteddemographiccount = selecteddemographics.Count();

            _haslogicvariables = _demographicprovider.DemographicVariables
                .Any(v => v.VariableType == VariableDataType.Logic && selecteddemographics.Keys.Contains(v.Label))
                ;

            // Total is first and Other is last; GetRespSegmentsAsync depends on this when it
            // writes index 0 and index _segmentCount - 1.
            var datalabels = new List<string>
            {
                SegmentationProviderConstants.TotalColumnLabel
            };

            // One label per combination of chosen category labels, in the enumerator's order; the
            // evaluators use the same enumerator over the same selection, which keeps flag
            // positions aligned with label positions. For example, two variables with two and
            // three chosen categories give one label per pairing, six in all, so eight labels with
            // Total and Other.
            var datacombinations = CombinationEnumerator<string>.Create(
                selecteddemographics.Select(x => x.Value).ToArray());

            foreach (string[] item in datacombinations.GetCombinations())
            {
                datalabels.Add(string.Join(" & ", item));
            }

            datalabels.Add(SegmentationProviderConstants.OtherColumnLabel);

            _segmentLabels = datalabels;
            _segmentCount = _segmentLabels.Count();
            // With one variable, the evaluator returns one flag per chosen category; with several,
            // it returns one flag per combination.
            if (_selecteddemographiccount == 1)
            {
                if (!_haslogicvariables)
                {
                    _evaluator = new SingleCategoricalBucketEvaluator(demographics, selecteddemographics, locale);
                }
                else
                {
                    _evaluator = new SingleLogicBucketEvaluator(demographics, selecteddemographics, locale);
                }
            }
            else
            {
                if (!_haslogicvariables)
                {
                    _evaluator = new MultipleCategoricalBucketEvaluator(demographics, selecteddemographics, locale);
                }
                else
                {
                    _evaluator = new MultipleLogicBucketEvaluator(demographics, selecteddemographics, locale);
                }
            }
        }

        public Task<IList<string>> GetSegmentLabelsAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult(_segmentLabels);
        }

        /// <summary>
        /// The lock serialises cache access and evaluator calls, so concurrent callers for the same
        /// identifier compute it only once. Each call returns its own array, copied from or into a
        /// BitArray, so a caller changing that array leaves the cached flags untouched.
        /// </summary>
        public Task<bool[]> GetRespSegmentsAsync(string id, CancellationToken cancellationToken)
        {
            lock (_lockobj)
            {
                var segmentvalues = new bool[_segmentCount];

                if (_cachedvalues.ContainsKey(id))
                {
                    _cachedvalues[id].CopyTo(segmentvalues, 0);
                }
                else
                {
                    // first value is always total
                    segmentvalues[0] = true;

                    var demographics = _demographicprovider.GetRespondent(id);
                    // With no respondent record, only Total and then Other end up set. Evaluator
                    // flags are copied starting at index 1; a flag array longer than _segmentCount
                    // - 1 makes CopyTo throw.
                    if (demographics != null)
                    {
                        // evaluate respondent for remaining segments
                        _evaluator.Evaluate(demographics).CopyTo(segmentvalues, 1);
                    }

                    // Index 0 is skipped, and the last slot is still false at this point, so the
                    // check covers only the evaluator's flags. Example with three combinations:
                    // evaluator flags [false,false,false] give [true,false,false,false,true].
                    if (segmentvalues.Where((v, i) => i > 0).All(v => !v))
                    {
                        // all demographics evaluators failed
                        segmentvalues[_segmentCount - 1] = true;
                    }

                    // Stores the finished flags, Total and Other included, so a later call for
                    // this identifier needs no evaluation.
                    _cachedvalues[id] = new BitArray(segmentvalues);
                }

                return Task.FromResult(segmentvalues);
            }
        }

        /// <summary>
        /// API to evaluate categorical multiple values
        /// </summary>
        private class MultipleCategoricalBucketEvaluator : IBucketEvaluator
        {
            /// <summary>
            /// Variable labels in selection order; Evaluate reads the respondent's values in this
            /// order, so position k lines up with the k-th value in each combination.
            /// </summary>
            private readonly string[] _variablelabels;

            /// <summary>
            /// Product of the chosen category counts per variable; for example, 2 and 3 chosen
            /// categories give 6 flags.
            /// </summary>
            private readonly int _bucketcount;
            private readonly string[][] _combos;

            public MultipleCategoricalBucketEvaluator(
                IDemographicProvider demographics,
                Dictionary<string, string[]> selecteddemographics,
                CultureInfo _)
            {
                // retrieve included data points from demographic provider (with/without logic and multiples for a single variable/question)
                var selecteddemographicvariables = selecteddemographics.Keys
                    .SelectMany(k => demographics.DemographicVariables.Where(v => v.Label == k))
                    .ToArray();

                // retrieve the label of each variable in combination
                _variablelabels = selecteddemographicvariables.Select(v => v.Label).ToArray();

                // capture size of result entity
                _bucketcount = selecteddemographics.Values.Select(g => g.Count()).Aggregate((x, y) => x * y);

                // Category values follow the selection order of variables and categories, and keep
                // only selected categories. They must line up with
                // _variablelabels for the comparison in Evaluate.
                var combos = CombinationEnumerator<string>.Create(selecteddemographicvariables.Select(v =>
                        selecteddemographics[v.Label]
                                .SelectMany(l => v.Categories.Where(c => c.Label == l))
                                .Select(c => c.Value).ToArray()
                        ).ToArray());

                _combos = combos.GetCombinations().ToArray();
            }

            /// <summary>
            /// Flag i holds the CompareTo result between the respondent's ordered values and
            /// combination i, so the flags stay in combination order, matching the labels built in
            /// the outer constructor.
            /// </summary>
            public bool[] Evaluate(Dictionary<string, string> demographics)
            {
                var segmentvalues = new bool[_bucketcount];

                // retrieve demographic values from respondent for given partition variables
                var respondentdemographicvalues = demographics.GetValuesAsOrderedArray(_variablelabels, true);

                // evaluate which of the segment combinations are false/true
                for (int i = 0; i < _combos.Count(); i++)
                {
                    segmentvalues[i] = respondentdemographicvalues.CompareTo(_combos[i]);
                }

                return segmentvalues;
            }
        }

        /// <summary>
        /// API to evaluate categorical single value
        /// </summary>
        private class SingleCategoricalBucketEvaluator : IBucketEvaluator
        {
            // there is only 1 question in selected demographics
            private readonly string _variablelabel;
            /// <summary>
            /// Stored values for the chosen labels; a chosen label with no matching category adds
            /// nothing, and a label matching several categories adds each of them.
            /// </summary>
            private readonly string[] _categoryvalues;
            private readonly int _includedcategorycount;

            public SingleCategoricalBucketEvaluator(
                IDemographicProvider demographics,
                Dictionary<string, string[]> selecteddemographics,
                CultureInfo _)
            {
                // Single throws unless the selection has exactly one variable and the provider has
                // exactly one variable with that label.
                var variable = demographics.DemographicVariables
                    .Single(v => v.Label == selecteddemographics.Single().Key);
                var includedcategories = selecteddemographics.Single().Value;

                _variablelabel = variable.Label;
                // Values follow the order of the selected labels, not the variable's category
                // order.
                _categoryvalues = includedcategories
                      .SelectMany(l => variable.Categories.Where(c => c.Label == l))
                      .Select(c => c.Value)
                      .ToArray();

                _includedcategorycount = _categoryvalues.Count();
            }

            /// <summary>
            /// Sets at most one flag, at the position IndexOf reports. Example: chosen labels B
            /// then A, stored as "2" and "1", with respondent value "1", give [false, true]. A
            /// respondent without this variable makes the dictionary indexer throw
            /// KeyNotFoundException.
            /// </summary>
            public bool[] Evaluate(Dictionary<string, string> demographics)
            {
                // create bucket to hold evaluated values
                var segmentvalues = new bool[_includedcategorycount];

                // determine category index
                var index = _categoryvalues.IndexOf(v => v == demographics[_variablelabel]);
                if (index != -1)
                {
                    // evaluate selected category, setting true/false
                    segmentvalues[index] = true;
                }

                return segmentvalues;
            }
        }

        /// <summary>
        /// API to evaluate logic multiple values
        /// </summary>
        private class MultipleLogicBucketEvaluator : IBucketEvaluator
        {
            /// <summary>
            /// Maps each selected variable label to the stored values of its chosen categories;
            /// GetCategoryValue throws if a chosen category label is not found.
            /// </summary>
            private readonly Dictionary<string, string[]> _includedcategorylogic;
            /// <summary>
            /// Variable definitions by label, which Evaluate uses to pick the comparison for each
            /// type; Single throws when the provider holds zero or several variables with a given
            /// label.
            /// </summary>
            private readonly Dictionary<string, DemographicVariable> _variables;
            private readonly CultureInfo _locale;

            public MultipleLogicBucketEvaluator(
                IDemographicProvider demographics,
                Dictionary<string, string[]> selecteddemographics,
                CultureInfo locale)   
            {
                // match selected logic category values to demographics variable/logic values
                _includedcategorylogic = selecteddemographics.ToDictionary(k => k.Key,
                    v => v.Value.Select(c => demographics.GetCategoryValue(v.Key, c)).ToArray());

                // set helper for logic variables
                _variables = selecteddemographics
                    .ToDictionary(k => k.Key, v =>
                        demographics.DemographicVariables.Where(d => d.Label == v.Key).Single());

                _locale = locale;
            }

            /// <summary>
            /// Builds one flag array per variable, then one flag per combination across variables,
            /// true only when every flag in that combination is true. Example: flags [true,false]
            /// and [false,true] give four combinations, exactly one of them true: the first
            /// variable's first category paired with the second variable's second category.
            /// </summary>
            public bool[] Evaluate(Dictionary<string, string> demographics)
            {
                var variablevaluecombinations = new List<bool[]>();

                // evaluate each variable type with correct function
                foreach (var label in _variables.Keys)
                {
                    var variable = _variables[label];
                    var logic = _includedcategorylogic[label];
                    var logicvalues = new bool[logic.Count()];

                    // Integer variables compare the respondent's raw value with the stored
                    // category values, so at most one flag is set; a missing respondent value
                    // throws KeyNotFoundException.
                    if (variable.VariableType == VariableDataType.Integer)
                    {
                        var index = logic.IndexOf(l => l == demographics[label]);
                        if (index >= 0)
                        {
                            logicvalues[index] = true;
                        }
                    }
                    else if (variable.VariableType == VariableDataType.Logic)
                    {
                        // Logic variables pass each stored category value, the respondent's data
                        // and the locale to ScriptLogicEvaluator.IsMatch; each flag is evaluated
                        // separately, so several can be true.
                        for (int i = 0; i < logic.Count(); i++)
                        {
                            logicvalues[i] = ScriptLogicEvaluator.IsMatch(demographics, logic[i], _locale);
                        }
                    }
                    else
                    {
                        // Any type other than Integer or Logic throws here, so a selection that
                        // mixes such a variable with a logic variable fails for every respondent
                        // who has a record.
                        throw new System.Exception("Invalid demographic type for this operation.");
                    }

                    // resulting evaluation for single variable
                    variablevaluecombinations.Add(logicvalues);
                }

                // create all combinatorial values of all variable evaluations
                return CombinationEnumerator<bool>.Create(variablevaluecombinations.ToArray()).GetCombinations()
                    .ToArray()
                    .Select(a => a.All(b => b))
                    .ToArray();
            }
        }

        /// <summary>
        /// API to evaluate logic single value
        /// </summary>
        private class SingleLogicBucketEvaluator : IBucketEvaluator
        {
            // there is only 1 question in selected demographics, but if there are multiple logic values, treat as multiple access values
            // selected demographics logic
            private readonly string[] _includedcategorylogic;
            private readonly int _includedcategorycount;
            private readonly CultureInfo _locale;

            /// <summary>
            /// Resolves the stored value of each chosen category label; Single throws unless the
            /// selection holds exactly one variable.
            /// </summary>
            public SingleLogicBucketEvaluator(
                IDemographicProvider demographics,
                Dictionary<string, string[]> selecteddemographics,
                CultureInfo locale)
            {
                _includedcategorylogic = selecteddemographics.Single()
                    .Value.Select(c => demographics.GetCategoryValue(selecteddemographics.Single().Key, c)).ToArray();
                _includedcategorycount = _includedcategorylogic.Count();
                _locale = locale;
            }

            /// <summary>
            /// Each flag is evaluated separately, so a respondent can fall into several of this
            /// variable's segments at once, or into none, which GetRespSegmentsAsync turns into
            /// Other.
            /// </summary>
            public bool[] Evaluate(Dictionary<string, string> demographics)
            {
                // create bucket to hold evaluated values
                var segmentvalues = new bool[_includedcategorycount];

                for (var i = 0; i < _includedcategorycount; i++)
                {
                    // evaluate logic from included demographics category values
                    segmentvalues[i] = ScriptLogicEvaluator.IsMatch(demographics, _includedcategorylogic[i], _locale);
                }

                return segmentvalues;
            }
        }

        /// <summary>
        /// used to evaluation segment data
        /// </summary>
        private interface IBucketEvaluator
        {
            /// <summary>
            /// Implementations return flags in the order of the combination labels built by the
            /// outer constructor.
            /// </summary>
            bool[] Evaluate(Dictionary<string, string> demographics);
        }
    }

    /// <summary>
    /// contants used to partition segment data
    /// </summary>
    public sealed class SegmentationProviderConstants
    {
        /// <summary>
        /// Placed first in every label list that SegmentationProvider builds, and set for every
        /// respondent.
        /// </summary>
        public const string TotalColumnLabel = "Total@INTERNAL";

        public const string OtherColumnLabel = "Other@INTERNAL";

        /// <summary>
        /// Uses reflection to collect every public static const field, which here gives the two
        /// labels above; a const of a non-string type would come out as null through the as cast.
        /// </summary>
        public static IEnumerable<string> GetConstants()
        {
            return typeof(SegmentationProviderConstants)
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly)
                .Select(fi => fi.GetRawConstantValue() as string);
        }

        /// <summary>
        /// Maps the two internal labels to display text and returns any other label unchanged; null
        /// matches neither constant and also comes back unchanged.
        /// </summary>
        public static string ConvertToDisplayLabel(string label)
        {
            return label switch
            {
                TotalColumnLabel => "Total",
                OtherColumnLabel => "Other",
                _ => label,
            };
        }
    }

    internal static class SegmentationProviderExtensions
    {
        /// <summary>
        /// Get value for demographic variable label/category name pair (C variale value)
        /// </summary>
        /// <param name="variablelabel">variable name</param>
        /// <param name="categorylabel">category name</param>
        public static string GetCategoryValue(
            this IDemographicProvider demographicprovider, 
            string variablelabel, 
            string categorylabel)
        {
            // Scans every variable with a matching label in order and returns the first matching
            // category's value, so when variable labels repeat, a later variable is searched if an
            // earlier one lacks the category.
            foreach (var variable in demographicprovider.DemographicVariables)
            {
                if (variable.Label == variablelabel)
                {
                    foreach (var category in variable.Categories)
                    {
                        if (category.Label == categorylabel)
                        {
                            return category.Value;
                        }
                    }
                }
            }

            // Reached when no variable with that label has the category, an unknown variable label
            // included; the logic evaluator constructors therefore fail on any chosen category
            // missing from the variable definitions.
            throw new Exception($"Cannot find category {categorylabel} in variable {variablelabel}");
        }
    }
}
