/*
 * Pairs an adjustment array with a convergence flag; only the constructor sets either property.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    public class UtilityAdjustmentResult
    {
        public UtilityAdjustmentResult(double[] adjustments, bool converged)
        {
            Adjustments = adjustments;
            Converged = converged;
        }
        public double[] Adjustments { get; }
        public bool Converged { get; }
    }
}
