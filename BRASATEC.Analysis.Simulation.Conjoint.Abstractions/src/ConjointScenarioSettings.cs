/*
 * Gathers the settings one conjoint simulation scenario uses: the simulation method with its
 * per-method settings, external effects, the exponent, search settings, weighting, segmentation
 * and netted share variables, report objectives and willingness-to-pay settings. The constructor
 * gives every reference-typed property a fresh default object or value, so none starts out null.
 * Clone copies scalar values and calls Clone or Copy on each nested object.
 */
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ConjointScenarioSettings
    {
        #region Properties
        public SimulationMethod SimulationMethod { get; set; }

        public bool SaveIndividualResults { get; set; }

        public RandomizedFirstChoiceSettings RFCSettings { get; set; }
        public ShareOfPreferenceSettings SoPSettings { get; set; }

        public ExternalEffectsSettings ExternalEffectsSettings { get; set; }

        public double Exponent { get; set; }

        public SearchEngineSettings SearchSettings { get; set; }

        public string WeightingVariable { get; set; }

        public SerializableDictionary<string, string[]> SegmentationVariables { get; set; }
        public SegmentationAnalysisMethod SegmentationAnalysisMethod { get; set; }

        public SerializableDictionary<string, string[]> NettedShareVariables { get; set; }

        public ObjectiveFunction[] ReportObjectives { get; set; }
        public WillingnessToPaySettings WtpSettings { get; set; }
        #endregion

        #region Constructors
        public ConjointScenarioSettings()
        {
            // Settings objects for both RandomizedFirstChoice and ShareOfPreference are created,
            // so each exists whichever method is selected.
            SimulationMethod = SimulationMethod.RandomizedFirstChoice;
            RFCSettings = new RandomizedFirstChoiceSettings();
            SoPSettings = new ShareOfPreferenceSettings();
            ExternalEffectsSettings = new ExternalEffectsSettings();

            // An exponent of 1 is the starting value.
            Exponent = 1;

            SearchSettings = new SearchEngineSettings();

            // The weighting variable starts as an empty string rather than null.
            WeightingVariable = string.Empty;

            SegmentationVariables = new SerializableDictionary<string, string[]>();
            SegmentationAnalysisMethod = SegmentationAnalysisMethod.Multiplicative;

            NettedShareVariables = new SerializableDictionary<string, string[]>();

            // By default only the Share objective is reported.
            ReportObjectives = new ObjectiveFunction[] { ObjectiveFunction.Share };
            WtpSettings = new WillingnessToPaySettings();
        }
        #endregion


        /// <summary>
        /// Clone and Copy are called without null checks, so a nested property set to null makes
        /// Clone throw a NullReferenceException. WeightingVariable is assigned directly because
        /// strings are immutable.
        /// </summary>
        public ConjointScenarioSettings Clone()
        {
            return new ConjointScenarioSettings()
            {
                SimulationMethod = this.SimulationMethod,
                SaveIndividualResults = this.SaveIndividualResults,
                RFCSettings = this.RFCSettings.Clone(),
                SoPSettings = this.SoPSettings.Clone(),
                ExternalEffectsSettings = this.ExternalEffectsSettings.Clone(),
                Exponent = this.Exponent,
                SearchSettings = this.SearchSettings.Clone(),
                WeightingVariable = this.WeightingVariable,
                SegmentationVariables = this.SegmentationVariables.Clone(),
                SegmentationAnalysisMethod = this.SegmentationAnalysisMethod,
                NettedShareVariables = this.NettedShareVariables.Clone(),
                ReportObjectives = ReportObjectives.Copy(),
                WtpSettings = WtpSettings.Clone(),
            };
        }
    }
}
