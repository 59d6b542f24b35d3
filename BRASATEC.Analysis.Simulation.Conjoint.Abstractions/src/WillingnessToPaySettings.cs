namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    using System.Linq;
    using BRASATEC.Shared.SpecializedCollections;

    /// <summary>
    /// Full configuration package for WTP analysis.
    /// </summary>
    public class WillingnessToPaySettings
    {
        /// <summary>
        /// Index of the product in the simulator universe.
        /// </summary>
        public int WtpProductIndex { get; set; }

        /// <summary>
        /// Number of generated competitive sets used for each estimate.
        /// </summary>
        public int NumberOfCompetitiveSets { get; set; } = 1000;

        /// <summary>
        /// Whether to use bootstrap resampling around the point estimate.
        /// </summary>
        public bool UseBootstrapSamples { get; set; }

        /// <summary>
        /// Number of bootstrap redraws when bootstrap is enabled.
        /// </summary>
        public int BootstrapSampleCount { get; set; } = 300;

        /// <summary>
        /// Number of competitive sets generated per bootstrap draw.
        /// </summary>
        public int BootstrapCompetitiveSetsPerSample { get; set; } = 30;

        /// <summary>
        /// Base random seed.
        /// </summary>
        public int RandomSeed { get; set; } = 1;

        /// <summary>
        /// True when custom reference levels per attribute should be used.
        /// </summary>
        public bool UseCustomReferenceLevels { get; set; }

        /// <summary>
        /// Optional per-attribute override levels. Key = attribute index.
        /// </summary>
        public SerializableDictionary<int, double> CustomReferenceLevels { get; set; } = new();

        /// <summary>
        /// Upper limit on extrapolation tries when a price estimate lies outside the tested range.
        /// </summary>
        public int ExtrapolationAttemptCount { get; set; } = 100;

        /// <summary>
        /// With 12 halvings a search interval shrinks to about 1/4096 of its starting width.
        /// </summary>
        public int BinarySearchMaxIterations { get; set; } = 12;

        /// <summary>
        /// Stop tolerance for the binary search; the search also ends after
        /// BinarySearchMaxIterations.
        /// </summary>
        public double BinarySearchTolerance { get; set; } = 0.00005;

        /// <summary>
        /// May be null; Clone keeps it null and copies each entry otherwise.
        /// </summary>
        public WtpAltSpecTargetPrice[] WtpAltSpecTargetPrices { get; set; }

        public WillingnessToPaySettings Clone()
        {
            var copy = new WillingnessToPaySettings
            {
                WtpProductIndex = WtpProductIndex,
                NumberOfCompetitiveSets = NumberOfCompetitiveSets,
                UseBootstrapSamples = UseBootstrapSamples,
                BootstrapSampleCount = BootstrapSampleCount,
                BootstrapCompetitiveSetsPerSample = BootstrapCompetitiveSetsPerSample,
                RandomSeed = RandomSeed,
                UseCustomReferenceLevels = UseCustomReferenceLevels,
                CustomReferenceLevels = CustomReferenceLevels.Clone(),
                WtpAltSpecTargetPrices = WtpAltSpecTargetPrices?.Select(x => x.Clone()).ToArray(),
                ExtrapolationAttemptCount = ExtrapolationAttemptCount,
                BinarySearchMaxIterations = BinarySearchMaxIterations,
                BinarySearchTolerance = BinarySearchTolerance
            };
            return copy;
        }
    }
}
