/*
 * Turns each respondent into a row of segment flags: slot 0 is Total, then one flag per bucket
 * built from the selected variables and categories, then a final Other flag that is set when no
 * bucket matched. Create chooses between this class and DefaultSegmentProvider. The constructor
 * then picks one of three private bucket evaluators and fixes the label list, whose length sizes
 * every flag row. GetRespSegmentsAsync fetches the respondent from the IDemographicProvider, asks
 * the evaluator for bucket flags and caches the finished row per id under a lock. Labels and flags
 * must keep the same order for the columns to line up.
 */
using BRASATEC.Analysis.CalvaVelExtensions;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.CombinationEnumerator;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASATEC.Analysis.Segmentation
{
    public class SegmentationProvider : ISegmentationProvider
    {
        private readonly IDemographicProvider _demographicProvider;
        private readonly IDictionary<string, string[]> _selectedDemographics;
        private readonly int _segmentCount;
        private readonly IList<string> _segmentLabels;
        private readonly IBucketEvaluator _bucketEvaluator;
        /// <summary>
        /// Guards _cachedValues. The whole of GetRespSegmentsAsync runs under this lock, including
        /// the call to the demographic provider.
        /// </summary>
        private readonly object _lockObj = new object();
        /// <summary>
        /// Finished flag rows keyed by respondent id. Entries are added here and never removed, so
        /// each id is evaluated at most once per provider instance.
        /// </summary>
        private readonly Dictionary<string, BitArray> _cachedValues =new Dictionary<string, BitArray>();

        private SegmentationProvider(
            IDemographicProvider demographicProvider,
            IDictionary<string, string[]> selectedDemographics,
            CultureInfo locale,
            SegmentationAnalysisMethod segmentAnalysisMethod)
        {
            _demographicProvider = demographicProvider;
            _selectedDemographics = selectedDemographics;

            // Rejects values outside the two defined members, such as an integer cast to the enum.
            if (!segmentAnalysisMethod.IsOneOf(SegmentationAnalysisMethod.Additive, SegmentationAnalysisMethod.Multiplicative))
            {
                throw new Exception("Segment Analysis Method not found.");
            }

            // A single variable has nothing to cross, so it always takes the per-category
            // evaluator whatever method was asked for. With 2 and 3 selected categories, Additive
            // gives 5 buckets and Multiplicative gives 6.
            if (_selectedDemographics.Count == 1 || segmentAnalysisMethod == SegmentationAnalysisMethod.Additive)
            {
                _bucketEvaluator = new IndividualCategoricalBucketEvaluator(_demographicProvider, _selectedDemographics, locale);
            }
            else if (!_demographicProvider.DemographicVariables.Any(v =>
                v.VariableType == VariableType.Logic && selectedDemographics.Keys.Contains(v.Label)))
            {
                // Reached only when no selected variable is a Logic variable, so category values
                // can be compared directly.
                _bucketEvaluator = new CrossMultipliedCategoricalBucketEvaluator(_demographicProvider, _selectedDemographics, locale);
            }
            else
            {
                // Some variables in the selectedDemographics are logic variables, so can't use buckets method
                _bucketEvaluator = new CrossMultipliedLogicBucketEvaluator(_demographicProvider, _selectedDemographics, locale);
            }

            if (_bucketEvaluator == null)
            {
                throw new Exception("No segmentation evaluator has been set");
            }

            // This order fixes the flag positions: Total at 0, bucket labels from 1, Other last.
            // For example, 6 buckets give 8 labels and a _segmentCount of 8.
            var labels = new List<string> { SegmentationProviderConstants.TotalColumnLabel };
            labels.AddRange(_bucketEvaluator.BucketLabels);
            labels.Add(SegmentationProviderConstants.OtherColumnLabel);
            _segmentLabels = labels;
            _segmentCount = _segmentLabels.Count();
        }

        public static ISegmentationProvider Create(
            IDemographicProvider demographicProvider,
            IDictionary<string, string[]> selectedDemographics,
            CultureInfo locale,
            SegmentationAnalysisMethod segmentAnalysisMethod)
        {
            // An empty selection gets the fallback provider, so the constructors never see zero
            // variables; there the unseeded Aggregate in CrossMultipliedCategoricalBucketEvaluator
            // would throw.
            return !selectedDemographics.Any()
                ? new DefaultSegmentProvider()
                : new SegmentationProvider(
                    demographicProvider,
                    selectedDemographics,
                    locale,
                    segmentAnalysisMethod);
        }

        /// <summary>
        /// Returns the same list instance on every call, built once in the constructor.
        /// </summary>
        public Task<IList<string>> GetSegmentLabelsAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult(_segmentLabels);
        }

         public Task<bool[]> GetRespSegmentsAsync(string id, CancellationToken cancellationToken)
        {
            lock (_lockObj)
            {
                // setup default values for total and out
                bool[] result = new bool[_segmentCount];
                // On a cache hit the stored bits are copied into a fresh array, so changes a
                // caller makes to the returned row do not reach the cache.
                if (_cachedValues.ContainsKey(id))
                {
                    _cachedValues[id].CopyTo(result, 0);
                    return Task.FromResult(result);
                }

                // Every respondent counts toward Total, including one the provider returns null
                // for.
                result[0] = true;

                Dictionary<string, string> demographics = _demographicProvider.GetRespondent(id);
                // A null respondent leaves all bucket flags false, so the row ends up as Total
                // plus Other.
                if (demographics != null)
                {
                    // Bucket flags fill slots 1 through _segmentCount - 2, so the evaluator must
                    // return exactly as many entries as BucketLabels holds.
                    _bucketEvaluator.Evaluate(demographics).AsArray().CopyTo(result, 1);
                }

                // check if segmentation didn't hit - if not, add to out bucket
                if (result.Where((v, i) => i > 0).All(v => !v))
                {
                    // The Other slot is still false when the check above runs, so including it
                    // does not change the test; Other is set only when every bucket flag is false.
                    result[_segmentCount - 1] = true;
                }

                // Later calls for this id return a copy of this row without calling the provider
                // again.
                _cachedValues[id] = new BitArray(result);

                return Task.FromResult(result);
            }
        }

        /// <summary>
        /// Concatenates the selected category labels variable by variable. For example, {Gender:
        /// [M, F], Age: [Young]} gives M, F, Young.
        /// </summary>
        private static IList<string> GetAdditiveLabels(IDictionary<string, string[]> selectedDemographics)
        {
            List<string> labels = new List<string>();
            foreach (string key in selectedDemographics.Keys)
            {
                labels.AddRange(selectedDemographics[key]);
            }

            return labels;
        }

        /// <summary>
        /// Makes one label per cross combination of the selected category labels, joined with "
        /// &amp; " (for example "M &amp; Young"). The count is the product of the per-variable
        /// counts.
        /// </summary>
        private static IList<string> GetMultiplicativeLabels(IDictionary<string, string[]> selectedDemographics)
        {
            List<string> labels = new List<string>();
            CombinationEnumerator<string> combinationEnumerator = CombinationEnumerator<string>.Create(selectedDemographics.Select(x => x.Value).ToArray());

            foreach (var demographicCombination in combinationEnumerator.GetCombinations())
            {
                labels.Add(string.Join(" & ", demographicCombination));
            }

            return labels;
        }
         /// <summary>
         /// An evaluator reports its bucket labels and, for each respondent, one flag per label in
         /// the same order.
         /// </summary>
         private interface IBucketEvaluator
        {
            IList<string> BucketLabels { get; }

            IList<bool> Evaluate(IDictionary<string, string> demographics);
        }
        private class IndividualCategoricalBucketEvaluator : IBucketEvaluator
        {
            private readonly CultureInfo _locale;
            /// <summary>
            /// Maps each selected label to its DemographicVariable. Single throws when the label
            /// matches no variable or several.
            /// </summary>
            private readonly Dictionary<string, DemographicVariable> _variables;
            private readonly Dictionary<string, string[]> _selectedCategoryValues;

            public IList<string> BucketLabels { get; }

            public IndividualCategoricalBucketEvaluator(
                IDemographicProvider demographicProvider,
                IDictionary<string, string[]> selectedDemographics,
                CultureInfo locale)
            {
                _locale = locale;

                // collate demographic variables
                _variables = selectedDemographics
                    .ToDictionary(
                        k => k.Key,
                        v => demographicProvider.DemographicVariables.Where(d => d.Label == v.Key).Single());

                // pull out extra demographic properties
                _selectedCategoryValues = new Dictionary<string, string[]>();
                foreach (var variable in _variables.Values)
                {
                    // Categories are taken in the selection order, as the labels are.
                    _selectedCategoryValues[variable.Label] = selectedDemographics[variable.Label]
                        .SelectMany(l => variable.Categories.Where(c => c.Label == l))
                        .Select(c => c.Value)
                        .ToArray();
                }

                // Flags line up with these labels only when each selected label matches exactly
                // one category. A label with no category adds no flag, and a label shared by
                // several categories adds several.
                BucketLabels = GetAdditiveLabels(selectedDemographics);
            }

            /// <summary>
            /// Produces one flag per selected category value, walking variables and then their
            /// categories. Categorical variables test the respondent's stored value for equality.
            /// Logic variables pass the category value to IsMatch with the locale. Any other type
            /// throws, and a respondent missing a selected variable key fails at the indexer.
            /// </summary>
            public IList<bool> Evaluate(IDictionary<string, string> demographics)
            {
                var results = new List<bool>();
                foreach (var demographicKey in _selectedCategoryValues.Keys)
                {
                    foreach (var value in _selectedCategoryValues[demographicKey])
                    {
                        if (_variables[demographicKey].VariableType == VariableType.Categorical)
                        {
                            results.Add(demographics[demographicKey] == value);
                        }
                        else if (_variables[demographicKey].VariableType == VariableType.Logic)
                        {
                            results.Add(demographics.IsMatch(value, _locale));
                        }
                        else
                        {
                            throw new Exception($"Additive segmentation cannot use {_variables[demographicKey].VariableType} variables.");
                        }
                    }
                }

                return results;
            }
        }

        private class CrossMultipliedCategoricalBucketEvaluator : IBucketEvaluator
        {
            /// <summary>
            /// Variable labels in the order the combination columns are built; Evaluate uses them
            /// to order the respondent's values.
            /// </summary>
            private readonly string[] _variableLabels;
            private readonly int _bucketCount;
            private readonly string[][] _combos;

            public IList<string> BucketLabels { get; }

            public CrossMultipliedCategoricalBucketEvaluator(
                IDemographicProvider demographicProvider,
                IDictionary<string, string[]> selectedDemographics,
                CultureInfo _)
            {
                // Variables and categories are taken in the selection order, as the labels are.
                var selectedVariables = selectedDemographics.Keys
                    .SelectMany(k => demographicProvider.DemographicVariables.Where(v => v.Label == k))
                    .ToArray();
                _variableLabels = selectedVariables.Select(v => v.Label).ToArray();
                // Product of the selected category counts, so 2 and 3 labels give 6.
                _bucketCount = selectedDemographics.Values
                    .Select(i => i.Count())
                    .Aggregate((x, y) => x * y);

                var combinationEnumerator = CombinationEnumerator<string>.Create(selectedVariables
                    .Select(v =>
                        selectedDemographics[v.Label]
                            .SelectMany(l => v.Categories.Where(c => c.Label == l))
                            .Select(c => c.Value)
                            .ToArray()
                    ).ToArray());

                // Each combination holds one category value per variable, in _variableLabels
                // order.
                _combos = combinationEnumerator.GetCombinations().ToArray();

                BucketLabels = GetMultiplicativeLabels(selectedDemographics);
            }

            public IList<bool> Evaluate(IDictionary<string, string> demographics)
            {
                var results = new bool[_bucketCount];
                var values = demographics.GetValuesAsOrderedArray(_variableLabels);
                // Flag i is the result of comparing the respondent's values, taken in
                // _variableLabels order, with combination i. The results array is sized by
                // _bucketCount, so the combination count must not exceed it.
                for (int i = 0; i < _combos.Count(); i++)
                {
                    results[i] = values.CompareTo(_combos[i]);
                }
                return results;
            }
        }

        private class CrossMultipliedLogicBucketEvaluator : IBucketEvaluator
        {
            /// <summary>
            /// For each variable, the values of its selected categories in selection order.
            /// GetCategoryValue throws for a label that has no category.
            /// </summary>
            private readonly Dictionary<string, string[]> _includedCategoryLogic;
            private readonly Dictionary<string, DemographicVariable> _variables;
            private readonly CultureInfo _locale;

            public IList<string> BucketLabels { get; }

            public CrossMultipliedLogicBucketEvaluator(IDemographicProvider demographicProvider,
                IDictionary<string, string[]> selectedDemographics,
                CultureInfo locale)
            {
                // set of all category logic that qualify a spot in their variable
                _includedCategoryLogic = selectedDemographics.ToDictionary(
                    k => k.Key,    // variable label
                    v => v.Value.Select(c => demographicProvider.GetCategoryValue(v.Key, c)).ToArray());   // array of category values for variable in each bucket combination

                _variables = selectedDemographics.ToDictionary(
                    k => k.Key,
                    v => demographicProvider.DemographicVariables.Where(d => d.Label == v.Key).Single());

                _locale = locale;

                BucketLabels = GetMultiplicativeLabels(selectedDemographics);
            }

            /// <summary>
            /// Builds one flag array per variable, then crosses them so that a combined bucket is
            /// true only when all its component flags are true. For example, [true, false] crossed
            /// with [false, true, false] gives six buckets, and only the pairing of the first and
            /// second entries is true.
            /// </summary>
            public IList<bool> Evaluate(IDictionary<string, string> demographics)
            {
                var individualBuckets = new List<bool[]>();
                foreach (var demographicKey in _variables.Keys)
                {
                    var survey = _variables[demographicKey];
                    var logic = _includedCategoryLogic[demographicKey];
                    var tempVars = new bool[logic.Count()]; // list of true or false depending on logic match

                    if (survey.VariableType == VariableType.Categorical)
                    {
                        // Marks only the first selected category whose value equals the
                        // respondent's. With no match the whole array stays false, so every
                        // crossed bucket involving this variable is false.
                        int index = logic.IndexOf(l => l == demographics[demographicKey]);
                        if (index >= 0)
                            tempVars[index] = true; // setting to true because variable meets criteria for that category
                    }
                    else if (survey.VariableType == VariableType.Logic)
                    {
                        for (int i = 0; i < logic.Count(); i++)
                        {
                            // Each category value is evaluated as logic against the respondent, so
                            // several can be true at once and the respondent may fall into several
                            // crossed buckets.
                            tempVars[i] = demographics.IsMatch(logic[i], _locale); // evaluating logic
                        }
                    }
                    else
                    {
                        throw new Exception("Invalid demographic type for this operation.");
                    }

                    individualBuckets.Add(tempVars);
                }

                // Result position i pairs with label i only while _variables keys keep the
                // selectedDemographics order used by GetMultiplicativeLabels.
                var multiBucket = CombinationEnumerator<bool>.Create(individualBuckets.ToArray()).GetCombinations()
                    .Select(o => o.ToArray().All(b => b == true)); // are the separate components true?

                return multiBucket.ToArray();
            }
        }
    }
}
