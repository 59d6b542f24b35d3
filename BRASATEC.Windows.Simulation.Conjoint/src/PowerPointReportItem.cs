/*
 * Pairs a simulation result with its scenario view model and a flag marking the item as changed.
 */
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class PowerPointReportItem
    {
        public SimulationResult Result { get; set; }

        public ScenarioViewModel ScenarioVM { get; set; }

        public bool IsDirty { get; set; }
    }
}
