/*
 * Defines the project and exercise shapes of archive versions 1.2.0 and 1.3.0, plus explicit
 * conversions that upgrade older shapes step by step. A v100 or v101 source is cast through each
 * intermediate version (v100 to v101 to v120 to v130), so each upgrade step is written once and
 * reused. The exercise conversions rebuild conditional price tables, holdout tasks, prohibitions
 * and scenarios into newly created containers, while some members such as UtilityRuns are assigned
 * directly. Going to 1.3.0, the six boolean flags of a 1.2.0 exercise become invariant-culture
 * strings in a string dictionary, and the project dictionary gains a "Precision" entry.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Data.IO;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    #region SimArchiveProjectInfo versions

    /// <summary>
    /// One utility run listed by an exercise, held as a label, a UtilityType and a file string;
    /// both exercise versions carry these objects over unchanged.
    /// </summary>
    public class SimArchiveUtilityRunInfo
    {
        public string Label { get; set; }

        public UtilityType Type { get; set; }

        public string File { get; set; }
    }

    /// <summary>
    /// Archive version 1.3.0
    /// </summary>
    public class SimArchiveProjectInfo_v130
    {
        public string ProjectLabel { get; set; }

        public bool HasDemographics { get; set; }

        public SimArchiveExerciseInfo[] Exercises { get; set; }

        public string SelectedExerciseLabel { get; set; }

        public SimulatorPermissionsManager Permissions { get; set; }

        public byte[] BrandingImage { get; set; }

        public System.Windows.Media.Color BrandingColor { get; set; }

        public string ClientLicense { get; set; }

        /// <summary>
        /// Upgrades a 1.2.0 project by copying the scalar members and converting each exercise with
        /// the exercise-level operator below. A null source throws NullReferenceException, and null
        /// Exercises makes Select throw ArgumentNullException.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v130(SimArchiveProjectInfo_v120 source)
        {
            var result = new SimArchiveProjectInfo_v130();
            result.ProjectLabel = source.ProjectLabel;
            result.HasDemographics = source.HasDemographics;
            result.Exercises = source.Exercises.Select(x => (SimArchiveExerciseInfo)x).ToArray();
            result.SelectedExerciseLabel = source.SelectedExerciseLabel;
            // Permissions are rebuilt through the SimulatorPermissionsManager constructor only
            // when present; a null source value leaves the result's Permissions null.
            if (source.Permissions != null)
            {
                result.Permissions = new SimulatorPermissionsManager(source.Permissions);
            }
            result.BrandingImage = source.BrandingImage;
            result.BrandingColor = source.BrandingColor;
            result.ClientLicense = source.ClientLicense;
            // The initializer's dictionary is replaced by a fresh one, and "Precision" is set to
            // "2", so every project upgraded from 1.2.0 or older carries that entry.
            result.AdditionalSettings = new SerializableDictionary<string, string>();
            result.AdditionalSettings["Precision"]= "2";
            return result;
        }

        /// <summary>
        /// Casts first to v120 and then to v130, so a 1.0.1 project passes through every
        /// intermediate conversion.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v130(SimArchiveProjectInfo_v101 source)
        {
            return (SimArchiveProjectInfo_v130)(SimArchiveProjectInfo_v120)source;
        }

        /// <summary>
        /// Chains through v101 and then v120 on the way to v130.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v130(SimArchiveProjectInfo_v100 source)
        {
            return (SimArchiveProjectInfo_v130)(SimArchiveProjectInfo_v101)source;
        }

        /// <summary>
        /// Starts as an empty dictionary, so a project built with new has a usable dictionary even
        /// without going through a conversion.
        /// </summary>
        public SerializableDictionary<string, string> AdditionalSettings { get; set; } = new SerializableDictionary<string, string>();

        /// <summary>
        /// Exercise shape for 1.3.0, which drops the separate boolean flags of 1.2.0 and keeps
        /// those values in AdditionalSettings.
        /// </summary>
        public class SimArchiveExerciseInfo
        {
            public string Label { get; set; }

            public BRASATEC.Data.Conjoint.AttributeTable AttributeInfo { get; set; }

            public bool NoneParameter { get; set; }

            public ConditionalPriceInfo ConditionalPriceInfo { get; set; }

            public PricingInfo PricingInfo { get; set; }

            public HoldoutTaskInfo HoldoutTasks { get; set; }

            public ProhibitionsManager Prohibitions { get; set; }

            public SimArchiveUtilityRunInfo[] UtilityRuns { get; set; }

            public string SelectedUtilityRun { get; set; }

            public ConjointScenario[] Scenarios { get; set; }

            /// <summary>
            /// Has no initializer, unlike the project-level dictionary, so it is null on a new
            /// instance until a conversion or caller assigns it.
            /// </summary>
            public SerializableDictionary<string, string> AdditionalSettings { get; set; }

            /// <summary>
            /// Upgrades a 1.2.0 exercise. Tables, tasks, prohibitions and scenarios are read from
            /// the source by index or enumeration and re-added in the same order, so positions in
            /// the result match the source.
            /// </summary>
            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v120.SimArchiveExerciseInfo source)
            {
                var result = new SimArchiveExerciseInfo();
                result.SelectedUtilityRun = source.SelectedUtilityRun;
                result.AttributeInfo = Data.Conjoint.AttributeTable.Create(source.AttributeInfo);
                result.ConditionalPriceInfo = new ConditionalPriceInfo();
                // Each table is read through GetTable's out parameters and re-added. The missing
                // and enabled flags are then set with index t, which relies on the table just
                // added landing at position t in the new ConditionalPriceInfo.
                for (int t = 0; t < source.ConditionalPriceInfo.Count; t++)
                {
                    var freq = new double[0]; var variablesUsed = new int[0][]; var tableForAttributesUsed = 0; var attributesUsedForTable = new int[0];
                    var labels = new string[0];
                    source.ConditionalPriceInfo.GetTable(t, out tableForAttributesUsed, out attributesUsedForTable, out variablesUsed, out freq, out labels);
                    result.ConditionalPriceInfo.AddTable(tableForAttributesUsed, attributesUsedForTable, variablesUsed, freq, labels);
                    result.ConditionalPriceInfo.SetMissingsIncluded(t, source.ConditionalPriceInfo.IsMissingsIncluded(t));
                    result.ConditionalPriceInfo.SetTableEnabled(t, source.ConditionalPriceInfo.IsTableEnabled(t));
                }
                // PricingInfo is assigned directly from the source instead of being rebuilt like
                // the other members.
                result.PricingInfo = source.PricingInfo;
                result.HoldoutTasks = new HoldoutTaskInfo();
                for (int t = 0; t < source.HoldoutTasks.Count; t++)
                {
                    // GetTask takes ref parameters, which C# requires to be definitely assigned,
                    // hence these placeholder values; the call replaces them before AddTask reads
                    // them.
                    string taskLabel = null; bool isMonadic = false; string[][] taskProducts = new string[0][]; double[] taskShares = new double[0]; bool isFixedShares = false; double fixedHoldoutShare = 0;
                    source.HoldoutTasks.GetTask(t, ref taskLabel, ref isMonadic, ref taskProducts, ref taskShares, ref isFixedShares, ref fixedHoldoutShare);
                    result.HoldoutTasks.AddTask(taskLabel, isMonadic, taskProducts, taskShares, isFixedShares, fixedHoldoutShare);
                }
                result.Label = source.Label;
                result.NoneParameter = source.NoneParameter;
                result.Prohibitions = new ProhibitionsManager();
                // Each prohibition is recreated, with every concept rebuilt as a new array of new
                // AttributeLevelPair objects carrying the same attribute and level.
                for (int t = 0; t < source.Prohibitions.Count; t++)
                {
                    var p = source.Prohibitions.GetProhibition(t);
                    result.Prohibitions.AddProhibition(new ProhibitedCombination()
                    {
                        Concepts = p.Concepts.Select(x => x.Select(y => new AttributeLevelPair() { Attribute = y.Attribute, Level = y.Level }).ToArray()).ToArray()
                    });
                }
                // Every scenario becomes a new ConjointScenario: options are recreated, each
                // option's Variables are copied into a new array by ToArray, and Settings come
                // from Clone(). A null Scenarios array makes Select throw.
                result.Scenarios = source.Scenarios.Select(x => new ConjointScenario()
                {
                    IncludeNoneOption = x.IncludeNoneOption,
                    Label = x.Label,
                    Options = x.Options.Select(y => new ScenarioOption() { Label = y.Label, Variables = y.Variables.ToArray() }).ToArray(),
                    Settings = x.Settings.Clone()
                }).ToArray();

                // Move values from SimArchiveExerciseInfo to AdditionalSettings:
                result.AdditionalSettings = new SerializableDictionary<string, string>();
                // A 1.2.0 exercise has no such flag, so this entry is always written as "True"
                // whatever the source holds.
                result.AdditionalSettings["ShareReportingObjectives"] = true.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Each bool is written as "True" or "False" using the invariant culture, so
                // readers of the dictionary must parse those exact strings. ShareExponent true,
                // for example, is stored as "True".
                result.AdditionalSettings["ShareExponent"] = source.ShareExponent.ToString(System.Globalization.CultureInfo.InvariantCulture);
                result.AdditionalSettings["ShareSoPSettings"] = source.ShareSoPSettings.ToString(System.Globalization.CultureInfo.InvariantCulture);
                result.AdditionalSettings["ShareRFCSettings"] = source.ShareRFCSettings.ToString(System.Globalization.CultureInfo.InvariantCulture);
                result.AdditionalSettings["ShowErrorForProhibitions"] = source.ShowErrorForProhibitions.ToString(System.Globalization.CultureInfo.InvariantCulture);
                result.AdditionalSettings["ExcludeProhibitionsFromSearch"] = source.ExcludeProhibitionsFromSearch.ToString(System.Globalization.CultureInfo.InvariantCulture);
                result.AdditionalSettings["ShowRFCAttributeCorrelatedErrorWarning"] = source.ShowRFCAttributeCorrelatedErrorWarning.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Assigning an array copies the reference, so the upgraded exercise shares the
                // same SimArchiveUtilityRunInfo array and elements with the source.
                result.UtilityRuns = source.UtilityRuns;
                return result;
            }

            /// <summary>
            /// Casts through v120, so a 1.0.1 exercise gets both upgrade steps.
            /// </summary>
            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v101.SimArchiveExerciseInfo source)
            {
                return (SimArchiveExerciseInfo)(SimArchiveProjectInfo_v120.SimArchiveExerciseInfo)source;
            }

            /// <summary>
            /// Chains through v101 and v120 to reach the 1.3.0 shape.
            /// </summary>
            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v100.SimArchiveExerciseInfo source)
            {
                return (SimArchiveExerciseInfo)(SimArchiveProjectInfo_v101.SimArchiveExerciseInfo)source;
            }
        }
    }

    /// <summary>
    /// Archive version 1.2.0
    /// </summary>
    public class SimArchiveProjectInfo_v120
    {
        public string ProjectLabel { get; set; }

        public bool HasDemographics { get; set; }

        public SimArchiveExerciseInfo[] Exercises { get; set; }

        public string SelectedExerciseLabel { get; set; }

        public SimulatorPermissionsManager Permissions { get; set; }

        public byte[] BrandingImage { get; set; }

        public System.Windows.Media.Color BrandingColor { get; set; }

        public string ClientLicense { get; set; }

        /// <summary>
        /// Upgrades a 1.0.1 project to 1.2.0 by copying the scalar members and converting each
        /// exercise. Unlike the 1.3.0 step, it writes no additional settings.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v120(SimArchiveProjectInfo_v101 source)
        {
            var result = new SimArchiveProjectInfo_v120();
            result.ProjectLabel = source.ProjectLabel;
            result.HasDemographics = source.HasDemographics;
            result.Exercises = source.Exercises.Select(x => (SimArchiveExerciseInfo)x).ToArray();
            result.SelectedExerciseLabel = source.SelectedExerciseLabel;
            // As in the 1.3.0 step, Permissions are rebuilt only when the source has them, and
            // otherwise stay null.
            if (source.Permissions != null)
            {
                result.Permissions = new SimulatorPermissionsManager(source.Permissions);
            }
            result.BrandingImage = source.BrandingImage;
            result.BrandingColor = source.BrandingColor;
            result.ClientLicense = source.ClientLicense;
            return result;
        }

        /// <summary>
        /// Chains through v101 so the 1.0.0 path reuses the 1.0.1 conversion.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v120(SimArchiveProjectInfo_v100 source)
        {
            return (SimArchiveProjectInfo_v120)(SimArchiveProjectInfo_v101)source;
        }

        /// <summary>
        /// Exercise shape for 1.2.0, which keeps its sharing and warning options as six separate
        /// boolean properties.
        /// </summary>
        public class SimArchiveExerciseInfo
        {
            public string Label { get; set; }

            public BRASATEC.Data.Conjoint.AttributeTable AttributeInfo { get; set; }

            public bool NoneParameter { get; set; }

            public ConditionalPriceInfo ConditionalPriceInfo { get; set; }

            public PricingInfo PricingInfo { get; set; }

            public HoldoutTaskInfo HoldoutTasks { get; set; }

            public ProhibitionsManager Prohibitions { get; set; }

            public SimArchiveUtilityRunInfo[] UtilityRuns { get; set; }

            public string SelectedUtilityRun { get; set; }

            public ConjointScenario[] Scenarios { get; set; }

            public bool ShareRFCSettings { get; set; }

            public bool ShareSoPSettings { get; set; }

            public bool ShareExponent { get; set; }

            public bool ShowErrorForProhibitions { get; set; }

            public bool ExcludeProhibitionsFromSearch { get; set; }

            public bool ShowRFCAttributeCorrelatedErrorWarning { get; set; }

            /// <summary>
            /// Upgrades a 1.0.1 exercise by re-adding conditional price tables, holdout tasks,
            /// prohibitions and scenarios in source order, then copying the six boolean flags and
            /// the utility runs.
            /// </summary>
            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v101.SimArchiveExerciseInfo source)
            {
                var result = new SimArchiveExerciseInfo();
                result.SelectedUtilityRun = source.SelectedUtilityRun;
                result.AttributeInfo = Data.Conjoint.AttributeTable.Create(source.AttributeInfo);
                result.ConditionalPriceInfo = new ConditionalPriceInfo();
                // Sets the missing and enabled flags by index t right after AddTable, which
                // assumes the new table is stored at position t.
                for (int t = 0; t < source.ConditionalPriceInfo.Count; t++)
                {
                    var freq = new double[0]; var variablesUsed = new int[0][]; var tableForAttributesUsed = 0; var attributesUsedForTable = new int[0];
                    var labels = new string[0];
                    source.ConditionalPriceInfo.GetTable(t, out tableForAttributesUsed, out attributesUsedForTable, out variablesUsed, out freq, out labels);
                    result.ConditionalPriceInfo.AddTable(tableForAttributesUsed, attributesUsedForTable, variablesUsed, freq, labels);
                    result.ConditionalPriceInfo.SetMissingsIncluded(t, source.ConditionalPriceInfo.IsMissingsIncluded(t));
                    result.ConditionalPriceInfo.SetTableEnabled(t, source.ConditionalPriceInfo.IsTableEnabled(t));
                }
                // This step gives the result a newly constructed PricingInfo rather than a value
                // taken from the source.
                result.PricingInfo = new PricingInfo();
                result.HoldoutTasks = new HoldoutTaskInfo();
                for (int t = 0; t < source.HoldoutTasks.Count; t++)
                {
                    // These placeholders exist because ref arguments must be definitely assigned;
                    // GetTask overwrites them before AddTask reads them.
                    string taskLabel = null; bool isMonadic = false; string[][] taskProducts = new string[0][]; double[] taskShares = new double[0]; bool isFixedShares = false; double fixedHoldoutShare = 0;
                    source.HoldoutTasks.GetTask(t, ref taskLabel, ref isMonadic, ref taskProducts, ref taskShares, ref isFixedShares, ref fixedHoldoutShare);
                    result.HoldoutTasks.AddTask(taskLabel, isMonadic, taskProducts, taskShares, isFixedShares, fixedHoldoutShare);
                }
                result.Label = source.Label;
                result.NoneParameter = source.NoneParameter;
                result.Prohibitions = new ProhibitionsManager();
                for (int t = 0; t < source.Prohibitions.Count; t++)
                {
                    var p = source.Prohibitions.GetProhibition(t);
                    result.Prohibitions.AddProhibition(new ProhibitedCombination()
                    {
                        Concepts = p.Concepts.Select(x => x.Select(y => new AttributeLevelPair() { Attribute = y.Attribute, Level = y.Level }).ToArray()).ToArray()
                    });
                }
                // Scenarios are rebuilt the same way as in the 1.3.0 step: new scenario and option
                // objects, Variables copied with ToArray, and Settings produced by Clone().
                result.Scenarios = source.Scenarios.Select(x => new ConjointScenario()
                {
                    IncludeNoneOption = x.IncludeNoneOption,
                    Label = x.Label,
                    Options = x.Options.Select(y => new ScenarioOption() { Label = y.Label, Variables = y.Variables.ToArray() }).ToArray(),
                    Settings = x.Settings.Clone()
                }).ToArray();
                // The six flags are copied one to one; the 1.3.0 step later turns them into
                // dictionary strings.
                result.ShareExponent = source.ShareExponent;
                result.ShareSoPSettings = source.ShareSoPSettings;
                result.ShareRFCSettings = source.ShareRFCSettings;
                result.ShowErrorForProhibitions = source.ShowErrorForProhibitions;
                result.ExcludeProhibitionsFromSearch = source.ExcludeProhibitionsFromSearch;
                result.ShowRFCAttributeCorrelatedErrorWarning = source.ShowRFCAttributeCorrelatedErrorWarning;
                // The same UtilityRuns array is shared with the source, not copied.
                result.UtilityRuns = source.UtilityRuns;
                return result;
            }

            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v100.SimArchiveExerciseInfo source)
            {
                return (SimArchiveExerciseInfo)(SimArchiveProjectInfo_v101.SimArchiveExerciseInfo)source;
            }
        }
    }

    #endregion

}
