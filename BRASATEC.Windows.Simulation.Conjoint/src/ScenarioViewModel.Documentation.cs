using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Defines the single scenario view model.
    /// </summary>
    internal partial class ScenarioViewModel : ViewModelBase
    {
    }
}
