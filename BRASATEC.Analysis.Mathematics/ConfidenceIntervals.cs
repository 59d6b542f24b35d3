namespace BRASATEC.Analysis.Mathematics.Abstractions
{
    /// <summary>
    /// The lower and upper limit of a confidence interval.
    /// </summary>
    public class ConfidenceIntervals
    {
        public ConfidenceIntervals(double lowerLimit, double upperLimit)
        {
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        public double LowerLimit { get; }

        public double UpperLimit { get; }
    }
}
