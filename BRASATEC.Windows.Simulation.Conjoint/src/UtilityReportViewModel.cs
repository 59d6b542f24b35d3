/*
 * Builds the average-utility and importance tables for one utility run. Create reads one utility
 * vector for an aggregate run, or one per respondent for an individual run. Each vector follows
 * one layout: a categorical or BTL attribute takes one entry per level, any other attribute takes
 * one coefficient, and the none parameter comes last. Both the level rows and AttributeImportances
 * walk that layout with a running index, so they must stay in step. Importances are worked out per
 * vector and then averaged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// The average-utility report of a utility run: the mean utility of each level (one
    /// coefficient for a non-categorical attribute, and the none parameter last), and the mean
    /// importance of each attribute in percent. An attribute's importance for a respondent is the
    /// range of its level utilities (for one coefficient: its size times the range of the level
    /// values) over the sum of all ranges.
    /// </summary>
    internal class UtilityReportViewModel : ViewModelBase
    {
        private UtilityReportViewModel()
        {
        }

        public static UtilityReportViewModel Create(IConjointExerciseInfo exercise, IDemographicProvider demographics, string runlabel, ISimulatorPermissions permissions)
        {
            var vm = new UtilityReportViewModel { RunLabel = runlabel, Permissions = permissions };
            // The run is disposed when the using block ends, after all reads from it.
            using (var run = (IUtilityAttributeModelProvider)exercise.UtilityManager.GetRun(runlabel))
            {
                var model = exercise.AttributeInfo.MergeModels(run.GetAttributeModel());
                var vectors = new List<double[]>();
                // An aggregate run yields a single vector, so RespondentCount is 1.
                if (run is IAggregateUtilities)
                {
                    vectors.Add(((IAggregateUtilities)run).Utilities);
                }
                else
                {
                    foreach (var id in ((IIndividualUtilities)run).RespondentIDs)
                    {
                        // Blocks on each respondent's asynchronous fetch, one at a time.
                        vectors.Add(run.GetUtilitiesAsync(id, CancellationToken.None).GetAwaiter().GetResult().Utilities);
                    }
                }

                vm.RespondentCount = vectors.Count;
                // Mean of each utility position across all vectors.
                var means = Enumerable.Range(0, run.UtilityCount).Select(u => vectors.Average(v => v[u])).ToArray();
                var importances = vectors.Select(v => AttributeImportances(model, v)).ToList();

                int index = 0;
                for (int a = 0; a < model.AttributeCount; a++)
                {
                    // A non-categorical attribute gives one row, labelled with the attribute's own
                    // name as its level.
                    var levels = IsCategorical(model, a) ? model.GetAttributeLevelLabels(a) : new[] { model.GetAttributeLabel(a) };
                    foreach (var level in levels)
                    {
                        vm.Utilities.Add(Row("Attribute", model.GetAttributeLabel(a), "Level", level, "Average Utility", means[index++]));
                    }
                    // Converts the mean share to percent. A mean share of 0.25 shows as 25.
                    vm.Importances.Add(Row("Attribute", model.GetAttributeLabel(a), "Importance", importances.Average(i => i[a]) * 100));
                }

                if (run.ContainsNoneParameter)
                {
                    // The none parameter is taken from the last position, outside the attribute
                    // layout.
                    vm.Utilities.Add(Row("Attribute", "None", "Level", "None", "Average Utility", means[means.Length - 1]));
                }
            }

            return vm;
        }

        private static bool IsCategorical(IAttributeModel model, int attribute)
        {
            var coding = model.GetAttributeCodingMethod(attribute);
            // BTL coding is laid out like categorical coding, with one utility per level.
            return coding == AttributeCodingMethod.Categorical || coding == AttributeCodingMethod.BTL;
        }

        /// <summary>
        /// Returns each attribute's share of the summed ranges. For example, levels [1, -1, 0] give
        /// a range of 2, and coefficient -0.5 with values [10, 20, 30] gives 0.5 × 20 = 10. The
        /// shares are then 2/12 and 10/12.
        /// </summary>
        private static double[] AttributeImportances(IAttributeModel model, double[] utilities)
        {
            var ranges = new double[model.AttributeCount];
            int index = 0;
            for (int a = 0; a < model.AttributeCount; a++)
            {
                if (IsCategorical(model, a))
                {
                    var levels = utilities.Skip(index).Take(model.GetAttributeLevelCount(a)).ToArray();
                    // An attribute with no levels adds a range of 0 and takes no entries.
                    ranges[a] = levels.Length > 0 ? levels.Max() - levels.Min() : 0;
                    index += levels.Length;
                }
                else
                {
                    var values = model.GetAttributeLevelValues(a);
                    // Abs makes the sign of the coefficient irrelevant. An attribute with no level
                    // values gets a range of 0, but still consumes its one entry.
                    ranges[a] = values.Length > 0 ? Math.Abs(utilities[index]) * (values.Max() - values.Min()) : 0;
                    index++;
                }
            }

            var total = ranges.Sum();
            // When every range is 0, all shares are 0, which avoids a division by zero.
            return ranges.Select(r => total > 0 ? r / total : 0).ToArray();
        }

        /// <summary>
        /// Arguments alternate key and value; each key must be a string.
        /// </summary>
        private static BindableDynamicDictionary Row(params object[] keysandvalues)
        {
            var row = new BindableDynamicDictionary();
            for (int i = 0; i < keysandvalues.Length; i += 2)
            {
                row[(string)keysandvalues[i]] = keysandvalues[i + 1];
            }
            return row;
        }

        public string RunLabel { get; private set; }

        public ISimulatorPermissions Permissions { get; private set; }

        public int RespondentCount { get; private set; }

        public ObservableCollection<BindableDynamicDictionary> Utilities { get; } = new ObservableCollection<BindableDynamicDictionary>();

        public ObservableCollection<BindableDynamicDictionary> Importances { get; } = new ObservableCollection<BindableDynamicDictionary>();
    }
}
