using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal static class SimulatorGridCellStyleExtensions
    {
        /// <summary>
        /// Share under RandomizedFirstChoice is shown as a plain number and otherwise as a
        /// percentage. Volume is plain, and every other objective is formatted as
        /// currency.
        /// </summary>
        public static SimulatorGridCellStyles ToCellStyle(this ObjectiveFunction func, SimulationMethod method)
        {
            if (func == ObjectiveFunction.Share)
            {
                if (method == SimulationMethod.RandomizedFirstChoice)
                    return SimulatorGridCellStyles.Normal;
                return SimulatorGridCellStyles.Percentage;
            }
            if ((func == ObjectiveFunction.Volume))
            {
                return SimulatorGridCellStyles.Normal;
            }

            return SimulatorGridCellStyles.Currency;

        }
    }
}
