/*
 * Holds the external-effect options for a simulation: share adjustment by method with adjustment
 * and target arrays, multi-store settings, and per-respondent product awareness keyed by string.
 * Each group has its own Use flag next to its data. Clone builds a fresh instance and copies each
 * member that is not null.
 */
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ExternalEffectsSettings
    {
        public bool UseShareAdjustment { get; set; }
        public ShareAdjustmentMethod ShareAdjustmentMethod { get; set; }

        /// <summary>
        /// MultiplierAdjustments and UtilityAdjustments are null until set. TargetShares is never
        /// set by the constructor, so it also starts null.
        /// </summary>
        public double[] MultiplierAdjustments { get; set; }
        public double[] UtilityAdjustments { get; set; }
        public double[] TargetShares { get; set; }

        public bool UseMultistore { get; set; }
        public MultiStoreSimulatorSettings MultiStoreSettings { get; set; }

        public bool UseProductAwareness { get; set; }
        public SerializableDictionary<string,bool[]> RespondentProductAwareness { get; set; }
        public ExternalEffectsSettings()
        {
            UseShareAdjustment = false;
            ShareAdjustmentMethod = ShareAdjustmentMethod.Utility;
            MultiplierAdjustments = null;
            UtilityAdjustments = null;

            UseMultistore = false;
            MultiStoreSettings = new MultiStoreSimulatorSettings();

            UseProductAwareness = false;
            RespondentProductAwareness = new SerializableDictionary<string, bool[]>();
        }

        public ExternalEffectsSettings Clone()
        {
            // Starting from a new instance means any member the steps below do not copy keeps its
            // constructor default.
            ExternalEffectsSettings settings = new ExternalEffectsSettings()
            {
                UseShareAdjustment = this.UseShareAdjustment,
                ShareAdjustmentMethod = this.ShareAdjustmentMethod
            };

            // Null arrays are skipped, so they stay null in the copy as well.
            if(MultiplierAdjustments!=null)
                settings.MultiplierAdjustments = MultiplierAdjustments.Copy();

            if (UtilityAdjustments != null)
                settings.UtilityAdjustments = UtilityAdjustments.Copy();

            if (this.TargetShares != null)
                settings.TargetShares = this.TargetShares.Copy();

            settings.UseMultistore = this.UseMultistore;
            // If the source's MultiStoreSettings is null, the copy keeps the fresh instance from
            // its constructor. The same holds for RespondentProductAwareness, so a copy can be
            // non-null where the source was null.
            if (MultiStoreSettings != null)
                settings.MultiStoreSettings = MultiStoreSettings.Clone();

            settings.UseProductAwareness = this.UseProductAwareness;
            if(this.RespondentProductAwareness!=null)
                settings.RespondentProductAwareness = this.RespondentProductAwareness.Clone();

            return settings;
        }
    }
}
