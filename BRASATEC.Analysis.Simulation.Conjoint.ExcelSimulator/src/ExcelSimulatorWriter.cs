namespace BRASATEC.Analysis.Simulation.Conjoint.ExcelSimulator
{
    public static partial class ExcelSimulatorWriter
    {
    }
}
