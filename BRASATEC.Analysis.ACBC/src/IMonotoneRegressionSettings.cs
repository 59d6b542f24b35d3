/*
 * Options a monotone regression reads: respondent reporting, inferior extrapolation percentage,
 * unavailable utility, quadratic fit, replication count, iteration and step caps, gradient scale
 * and random seed.
 */
namespace BRASATEC.Analysis.ACBC {
    public interface IMonotoneRegressionSettings {
        bool ReportRespondentInfo { get; }
        double InferiorExtrapPct { get; }
        double UnavailableUtility { get; }
        bool UseQuadraticFit { get; }
        int ReplicationCount { get; }
        int MaxIterations { get; }
        int MaxSteps { get; }
        double GradientScaleFactor { get; }
        int RandomSeed { get; }
    }
}
