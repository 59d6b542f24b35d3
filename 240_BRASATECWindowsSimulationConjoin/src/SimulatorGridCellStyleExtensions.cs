using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal static class SimulatorGridCellStyleExtensions
    {
        /// <summary>
        /// Frequency under RandomFirstChoice is shown as a plain number and otherwise as a
        /// percentage. ChoiceWillingness is plain, and every other objective is formatted as
        /// currency.
        /// </summary>
        public static SimulatorGridCellStyles ToCellStyle(this ObjectiveFunction func, SimulationMethod method)
        {
            if (func == ObjectiveFunction.Frequency)
            {
                if (method == SimulationMethod.RandomFirstChoice)
                    return SimulatorGridCellStyles.Normal;
                return SimulatorGridCellStyles.Percentage;
            }
            if ((func == ObjectiveFunction.ChoiceWillingness))
            {
                return SimulatorGridCellStyles.Normal;
            }

            return SimulatorGridCellStyles.Currency;

        }
    }
}
