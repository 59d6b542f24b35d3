/*
 * Plain data holder for project-level settings, with a nested record of per-exercise data:
 * attribute table, prices, holdout tasks, prohibitions, utility runs, scenarios and flags. It has
 * no logic of its own. SimArchiveProjectInfo_v101's two explicit conversion operators read every
 * property of both classes.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint
{
    using System.Windows.Media;

    using BRASATEC.Data.Conjoint;

    public class SimArchiveProjectInfo_v100
    {
        public string ProjectLabel { get; set; }

        public bool HasDemographics { get; set; }

        /// <summary>
        /// Must be non-null, and so must each element, when converted to
        /// SimArchiveProjectInfo_v101, because the conversion reads Length and casts every element.
        /// </summary>
        public SimArchiveExerciseInfo[] Exercises { get; set; }

        public SimulatorPermissionsManager Permissions { get; set; }

        public byte[] BrandingImage { get; set; }

        public Color BrandingColor { get; set; }

        public string ClientLicense { get; set; }

        public class SimArchiveExerciseInfo
        {
            public string Label { get; set; }

            public AttributeTable AttributeInfo { get; set; }

            public bool NoneParameter { get; set; }

            public ConditionalPriceInfo ConditionalPriceInfo { get; set; }

            public HoldoutTaskInfo HoldoutTasks { get; set; }

            public ProhibitionsManager Prohibitions { get; set; }

            /// <summary>
            /// The conversion hands this array on by reference, so the converted exercise shares
            /// it.
            /// </summary>
            public SimArchiveUtilityRunInfo[] UtilityRuns { get; set; }

            public ConjointScenario[] Scenarios { get; set; }

            public bool ShareRFCSettings { get; set; }

            public bool ShareSoPSettings { get; set; }

            public bool ShareExponent { get; set; }

            public bool ShowErrorForProhibitions { get; set; }

            public bool ExcludeProhibitionsFromSearch { get; set; }

            public bool ShowRFCAttributeCorrelatedErrorWarning { get; set; }
        }
    }
}
