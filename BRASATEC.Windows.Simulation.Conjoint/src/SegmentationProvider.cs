/*
 * Turns checked segment variables and their checked subcategories into result columns: Total
 * first, then one column per combination that takes one checked subcategory from each variable,
 * and Other last. SegmentLabels names the columns by subcategory label. GetRespSegments builds the
 * same combinations from category values and flags each column a respondent matches, so flag i
 * lines up with label i only while both walk the variables and combinations in the same order.
 */
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Application;
using BRASATEC.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class SegmentationProvider : ISegmentationProvider
    {
        readonly IDemographicProvider demographicprovider;
        readonly IEnumerable<SegmentsViewModel> segmentvms;
        public SegmentationProvider(IDemographicProvider demographics, IEnumerable<SegmentsViewModel> segmentoptions)
        {
            demographicprovider = demographics;
            segmentvms = segmentoptions;
        }

        public int SegmentCount
        {
            get
            {
                // For example, 2 and 3 checked subcategories give 6 combinations, plus 2 makes 8,
                // and variables with none checked are skipped rather than zeroing the product.
                int result = 1;
                //multiply by every count of subcategories if > 0

                foreach (var vm in segmentvms)
                {
                    var count = vm.SubCategories.Count(c => c.IsChecked == true);
                    if (count != 0)
                        result *= count;
                }
                return result + 2; // +2 for Total and Other
            }
        }

        public IEnumerable<string> SegmentLabels
        {
            get
            {
                // The engine reads the whole sample and the rest under its own labels, and results
                // show them as "Total" and "Other".
                var result = new List<string>();
                result.Add(SegmentationProviderConstants.TotalColumnLabel);

                // Variables are kept unless IsChecked is false, and each one gives the names of
                // its checked subcategories.
                var checkedsegmentslabels = from s in segmentvms
                                            where s.IsChecked != false
                                            select (
                                                from v in s.SubCategories
                                                where v.IsChecked == true
                                                select v.Name).ToArray();

                foreach (string[] combo in CombinationEnumerator<string>.Create(checkedsegmentslabels.ToArray()).GetCombinations())
                {
                    // For example, {"Male", "North"} becomes "Male & North".
                    result.Add(string.Join(" & ", combo));
                }

                result.Add(SegmentationProviderConstants.OtherColumnLabel);
                return result;
            }
        }


        /// <summary>
        /// The engine's forms of SegmentLabels and GetRespSegments.
        /// </summary>
        public System.Threading.Tasks.Task<IList<string>> GetSegmentLabelsAsync(System.Threading.CancellationToken cancellationToken)
        {
            return System.Threading.Tasks.Task.FromResult<IList<string>>(SegmentLabels.ToList());
        }

        public System.Threading.Tasks.Task<bool[]> GetRespSegmentsAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            return System.Threading.Tasks.Task.FromResult(GetRespSegments(id));
        }

        public bool[] GetRespSegments(string id)
        {
            var checkedsegmentsfinal = from s in segmentvms
                                       where s.IsChecked != false
                                       select s;

            // This has the same shape as in SegmentLabels, but each subcategory becomes its
            // category value so it can be compared with respondent data.
            var segments = (from s in checkedsegmentsfinal
                            select (
                                from v in s.SubCategories
                                where v.IsChecked == true
                                select GetCategoryValue(s.Name, v.Name)).ToArray()).ToArray();

            var results = new bool[SegmentCount];

            // Every respondent is in Total, and one the provider does not return ends up only in
            // Total and Other.
            results[0] = true;

            var respdemo = demographicprovider.GetRespondent(id);
            if (respdemo != null)
            {
                // Values come back in the order of the checked variable names, which matches the
                // position of each entry in a combination.
                var values = respdemo.GetValuesAsOrderedArray(checkedsegmentsfinal.Select(v => v.Name), true);

                var combos = CombinationEnumerator<string>.Create(segments).GetCombinations().ToList();

                for (var i = 0; i < combos.Count; i++)
                {
                    results[i + 1] =
                            values.CompareTo(combos[i]);
                }
            }

            //check if "Other" must be true
            if (results.Where((v, i) => i > 0).All(v => !v))
            {
                // The Other slot is still false when the test runs, so including it doesn't change
                // the result.
                results[SegmentCount - 1] = true;
            }

            return results;
        }

        /// <summary>
        /// Matches the variable label to the segment name and the category label to the subcategory
        /// name, and returns the first Value found. No match throws, which fails GetRespSegments
        /// for every respondent.
        /// </summary>
        string GetCategoryValue(string variablelabel, string categorylabel)
        {
            foreach (var variable in demographicprovider.DemographicVariables)
            {
                if (variable.Label == variablelabel)
                {
                    foreach (var cat in variable.Categories)
                    {
                        if (cat.Label == categorylabel)
                        {
                            return cat.Value;
                        }
                    }
                }
            }
            throw new Exception(string.Format("Cannot find category {0} in variable {1}", categorylabel, variablelabel));
        }
    }

}
