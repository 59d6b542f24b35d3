/*
 * Holds the same project settings as SimArchiveProjectInfo_v100 plus a selected exercise label,
 * and its nested exercise record adds a selected utility run. Two explicit operators convert a
 * SimArchiveProjectInfo_v100 into this type. The project operator copies the scalar fields, passes
 * each exercise through the nested operator and selects the first exercise. The nested operator
 * rebuilds prices, holdout tasks, prohibitions and scenarios as new objects and builds the
 * attribute table with AttributeTable.Create. Utility runs and the branding image stay shared with
 * the source.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint
{
    using System.Linq;
    using System.Windows.Media;

    using BRASATEC.Data.Conjoint;

    public class SimArchiveProjectInfo_v101
    {
        public string ProjectLabel { get; set; }

        public bool HasDemographics { get; set; }

        public SimArchiveExerciseInfo[] Exercises { get; set; }

        public string SelectedExerciseLabel { get; set; }

        public SimulatorPermissionsManager Permissions { get; set; }

        public byte[] BrandingImage { get; set; }

        public Color BrandingColor { get; set; }

        public string ClientLicense { get; set; }

        /// <summary>
        /// Used as an explicit cast. The source and its Exercises must be non-null because both are
        /// dereferenced without checks.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v101(SimArchiveProjectInfo_v100 source)
        {
            var project = new SimArchiveProjectInfo_v101();
            project.ProjectLabel = source.ProjectLabel;
            project.HasDemographics = source.HasDemographics;
            // Every element must be non-null and hold non-null price, holdout, prohibition and
            // scenario collections, because the nested operator reads each of them.
            project.Exercises = source.Exercises.Select(x => (SimArchiveExerciseInfo)x).ToArray();
            // The first exercise becomes the selected one: exercises labelled "A" and "B" give
            // "A". An empty array gives null instead of an index error.
            project.SelectedExerciseLabel = source.Exercises.Length != 0 ? source.Exercises[0].Label : null;
            // A null Permissions stays null; otherwise the copy constructor builds a separate
            // manager rather than keeping the source instance.
            if (source.Permissions != null)
            {
                project.Permissions = new SimulatorPermissionsManager(source.Permissions);
            }

            // The array is assigned, not copied, so both objects refer to the same bytes.
            project.BrandingImage = source.BrandingImage;
            project.BrandingColor = source.BrandingColor;
            project.ClientLicense = source.ClientLicense;

            return project;
        }

        public class SimArchiveExerciseInfo
        {
            public string Label { get; set; }

            public AttributeTable AttributeInfo { get; set; }

            public bool NoneParameter { get; set; }

            public ConditionalPriceInfo ConditionalPriceInfo { get; set; }

            public HoldoutTaskInfo HoldoutTasks { get; set; }

            public ProhibitionsManager Prohibitions { get; set; }

            public SimArchiveUtilityRunInfo[] UtilityRuns { get; set; }

            /// <summary>
            /// The source exercise type has no such property, so the conversion operator sets it to
            /// null.
            /// </summary>
            public string SelectedUtilityRun { get; set; }

            public ConjointScenario[] Scenarios { get; set; }

            public bool ShareRFCSettings { get; set; }

            public bool ShareSoPSettings { get; set; }

            public bool ShareExponent { get; set; }

            public bool ShowErrorForProhibitions { get; set; }

            public bool ExcludeProhibitionsFromSearch { get; set; }

            public bool ShowRFCAttributeCorrelatedErrorWarning { get; set; }

            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v100.SimArchiveExerciseInfo source)
            {
                var exercise = new SimArchiveExerciseInfo();
                exercise.SelectedUtilityRun = null;
                // Built through AttributeTable.Create from the source table rather than assigned
                // directly.
                exercise.AttributeInfo = AttributeTable.Create(source.AttributeInfo);
                exercise.ConditionalPriceInfo = new ConditionalPriceInfo();
                // Each source price table is read out with GetTable and appended to the fresh
                // ConditionalPriceInfo in source order.
                for (int i = 0; i < source.ConditionalPriceInfo.Count; i++)
                {
                    // Placeholders only; GetTable fills all five through out parameters.
                    double[] priceValues = new double[0];
                    int[][] variablesValues = new int[0][];
                    int attribute = 0;
                    int[] levels = new int[0];
                    string[] prices = new string[0];
                    source.ConditionalPriceInfo.GetTable(i, out attribute, out levels, out variablesValues, out priceValues, out prices);
                    exercise.ConditionalPriceInfo.AddTable(attribute, levels, variablesValues, priceValues, prices);
                    // The flags are set by index i on the new object, so this relies on each
                    // AddTable landing at the same index it had in the source.
                    exercise.ConditionalPriceInfo.SetMissingsIncluded(i, source.ConditionalPriceInfo.IsMissingsIncluded(i));
                    exercise.ConditionalPriceInfo.SetTableEnabled(i, source.ConditionalPriceInfo.IsTableEnabled(i));
                }

                exercise.ExcludeProhibitionsFromSearch = source.ExcludeProhibitionsFromSearch;

                exercise.HoldoutTasks = new HoldoutTaskInfo();
                // GetTask receives the ref locals, and AddTask passes their resulting values on to
                // the fresh HoldoutTaskInfo, one task per source index.
                for (int i = 0; i < source.HoldoutTasks.Count; i++)
                {
                    string label = null;
                    bool useAsHoldout = false;
                    string[][] concepts = new string[0][];
                    double[] weights = new double[0];
                    bool usePriceRange = false;
                    double minimumPricePreference = 0;
                    source.HoldoutTasks.GetTask(i, ref label, ref useAsHoldout, ref concepts, ref weights, ref usePriceRange, ref minimumPricePreference);
                    exercise.HoldoutTasks.AddTask(label, useAsHoldout, concepts, weights, usePriceRange, minimumPricePreference);
                }

                exercise.Label = source.Label;
                exercise.NoneParameter = source.NoneParameter;
                exercise.Prohibitions = new ProhibitionsManager();
                // Builds new concept arrays and new AttributeLevelPair objects, copying Attribute
                // and Level unchanged, so the result holds no pairs from the source.
                for (int i = 0; i < source.Prohibitions.Count; i++)
                {
                    var p = source.Prohibitions.GetProhibition(i);
                    exercise.Prohibitions.AddProhibition(new ProhibitedCombination
                                                             {
                                                                 Concepts =
                                                                     p.Concepts.Select(
                                                                         x =>
                                                                         x.Select(
                                                                             y =>
                                                                             new AttributeLevelPair
                                                                                 {
                                                                                     Attribute = y.Attribute,
                                                                                     Level = y.Level
                                                                                 }).ToArray()).ToArray()
                                                             });
                }

                // Scenarios and options are recreated. Variables is copied with ToArray and
                // Settings goes through Clone, so the option variable arrays are not shared with
                // the source.
                exercise.Scenarios = source.Scenarios.Select(
                    x => new ConjointScenario
                             {
                                 IncludeNoneOption = x.IncludeNoneOption,
                                 Label = x.Label,
                                 Options =
                                     x.Options.Select(
                                         y =>
                                         new ScenarioOption
                                             {
                                                 Label = y.Label,
                                                 Variables = y.Variables.ToArray()
                                             }).ToArray(),
                                 Settings = x.Settings.Clone()
                             }).ToArray();
                exercise.ShareExponent = source.ShareExponent;
                exercise.ShareSoPSettings = source.ShareSoPSettings;
                exercise.ShareRFCSettings = source.ShareRFCSettings;
                exercise.ShowErrorForProhibitions = source.ShowErrorForProhibitions;
                exercise.ShowRFCAttributeCorrelatedErrorWarning = source.ShowRFCAttributeCorrelatedErrorWarning;
                // The only exercise collection assigned directly, so the source and the result
                // share the same utility run array.
                exercise.UtilityRuns = source.UtilityRuns;

                return exercise;
            }
        }
    }
}
