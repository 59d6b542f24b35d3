using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Extension methods for setting on ChartValueType
    /// </summary>
    public static class ChartValueTypeExtensions
    {
        /// <summary>
        /// Determine the appropriate value type for a given objective function
        /// </summary>
        /// <param name="func">The objective function</param>
        /// <param name="method">The simulation method</param>
        /// <param name="arevaluesindependent">Whether values are independent</param>
        /// <returns>The corresponding ChartValueType</returns>
        public static ChartValueType ToValueType(this ObjectiveFunction func, SimulationMethod method, bool arevaluesindependent = false) 
        {
            switch (func)
            {
                case ObjectiveFunction.Share:
                    // First-choice shares are shown as a percentage of each value as it stands,
                    // with no rescaling; purchase likelihood is charted as a utility.
                    if (method == SimulationMethod.FirstChoice) return ChartValueType.UnnormalizedPercentage;
                    if (method == SimulationMethod.PurchaseLikelihood) return ChartValueType.Utility;
                    // Independent values do not share a total, so they are scaled by 100 instead
                    // of being normalised to sum to 100.
                    return arevaluesindependent ? ChartValueType.UnnormalizedPercentage : ChartValueType.Percentage;
                case ObjectiveFunction.Revenue:
                case ObjectiveFunction.Profit: return ChartValueType.Currency;
                default: return arevaluesindependent ? ChartValueType.UnnormalizedPercentage : ChartValueType.Percentage;
            }
        }
    }
}
