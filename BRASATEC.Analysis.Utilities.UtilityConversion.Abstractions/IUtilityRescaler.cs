namespace BRASATEC.Analysis.Utilities.UtilityConversion.Abstractions
{
    /// <summary>
    /// Collects weighted utility records and reports their average rescaled utilities and
    /// importances.
    /// </summary>
    public interface IUtilityRescaler
    {
        int RespondentCount { get; }

        double EffectiveSampleSize { get; }

        double SumWeights { get; }

        void AddRecord(double[] adUtilities, double weight = 1);

        void GetAverageImportances(out double[] adImportances, out double[] adStdDeviations);

        void GetAverageUtilities(UtilityScalingMethod type, out double[] adAvgUtilities, out double[] adStdDeviations);
    }

    /// <summary>
    /// The scale utilities are reported on; RAW leaves them as estimated.
    /// </summary>
    public enum UtilityScalingMethod
    {
        RAW,
        ZERO_CENTER,
        ZERO_FLOOR,
        POINTS,
        DIFFS,
        ZERO_CENTERED_DIFFS
    }
}
