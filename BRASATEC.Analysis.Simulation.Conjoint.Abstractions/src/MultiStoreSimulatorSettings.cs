/*
 * Holds multi-store simulation inputs in one of two forms. Marginal data is a per-product
 * availability array. Granular data is per-store availability with hit probabilities, either
 * overall or per respondent keyed by string. HasInfo reports whether the form chosen in Type has
 * the data it needs, and Clone copies each member that is not null into a fresh instance.
 */
using System;
using System.ComponentModel;
using BRASATEC.Extensions.Core;
using BRASATEC.Shared.SpecializedCollections;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class MultiStoreSimulatorSettings
    {
        /// <summary>
        /// Held as the double value of int.MinValue, which is -2147483648.
        /// </summary>
        public const double UnavailableUtility = int.MinValue;

        public enum DataType
        {
            [Description("Granular store information")]
            Granular,
            [Description("Average product availability")]
            Marginal,
            /// <summary>
            /// Aggregate is an alias with the same value as Marginal, so a Type of Aggregate counts
            /// as Marginal everywhere, including in HasInfo.
            /// </summary>
            Aggregate = Marginal
        }

        /// <summary>
        /// Marginal needs a non-empty MarginalProductAvailability. Granular needs a non-empty
        /// StoreAvailability and at least one non-empty source of hit probabilities. For example,
        /// Granular with three stores, an empty StoreHitProbability and one respondent entry
        /// returns true.
        /// </summary>
        public bool HasInfo
        {
            get
            {
                if (Type == DataType.Marginal)
                {
                    if (MarginalProductAvailability == null || MarginalProductAvailability.Length == 0)
                        return false;
                }
                else
                {
                    if (StoreAvailability == null || StoreAvailability.Length == 0)
                        return false;

                    // The respondent dictionary counts here whatever
                    // UseRespondentStoreHitProbabilities is set to.
                    if ((StoreHitProbability == null || StoreHitProbability.Length == 0) && (RespondentStoreHitProbabilities == null || RespondentStoreHitProbabilities.Count == 0))
                        return false;
                }
                return true;
            }
        }
        
        public DataType Type { get; set; }
        public int TripCount { get; set; }

        public float[] MarginalProductAvailability { get; set; }

        public string[] StoreLabels { get; set; }
        public bool[][] StoreAvailability { get; set; }

        public float[] StoreHitProbability { get; set; }

        public bool UseRespondentStoreHitProbabilities { get; set; }
        public SerializableDictionary<string, float[]> RespondentStoreHitProbabilities { get; set; }

        public MultiStoreSimulatorSettings()
        {
            // The constructor picks Marginal, although the enum's zero value is Granular.
            // TripCount starts at 500.
            Type = DataType.Marginal;
            TripCount = 500;
            UseRespondentStoreHitProbabilities = false;
            RespondentStoreHitProbabilities = new SerializableDictionary<string, float[]>();
        }

        public MultiStoreSimulatorSettings Clone()
        {
            // Arrays that are null in the source stay null in the copy. A null
            // RespondentStoreHitProbabilities leaves the copy with the empty dictionary from its
            // constructor.
            var settings = new MultiStoreSimulatorSettings()
            {
                Type = this.Type,
                TripCount = this.TripCount,
            };

            if(this.MarginalProductAvailability!=null)
                settings.MarginalProductAvailability = this.MarginalProductAvailability.Copy();

            if(this.StoreLabels!=null)
                settings.StoreLabels = this.StoreLabels.Copy();

            if (this.StoreAvailability!=null)
                settings.StoreAvailability = this.StoreAvailability.Copy();

            if(this.StoreHitProbability!=null)
                settings.StoreHitProbability = this.StoreHitProbability.Copy();


            settings.UseRespondentStoreHitProbabilities = this.UseRespondentStoreHitProbabilities;

            if (this.RespondentStoreHitProbabilities != null)
                settings.RespondentStoreHitProbabilities = this.RespondentStoreHitProbabilities.Clone();

            return settings;
        }
    }
}
