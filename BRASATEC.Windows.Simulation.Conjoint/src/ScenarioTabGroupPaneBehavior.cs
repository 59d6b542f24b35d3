using BRASATEC.Desktop.Wpf.SynetorsExtensions;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Shows the project's scenarios as the main window's document tabs. Closing a tab removes its
    /// scenario from the list, which is how a scenario is deleted; the tab's Rename entry starts
    /// editing the scenario label.
    /// </summary>
    internal class ScenarioTabGroupPaneBehavior : TabGroupPaneItemsSourceBehavior
    {
        protected override void OnMenuOpening(object item)
        {
            ((ScenarioViewModel)item).IsEditingLabel = true;
        }

        /// <summary>
        /// A scenario that is simulating is kept, as DeleteScenarioCommand keeps it.
        /// </summary>
        protected override bool OnConfirmClose(object item)
        {
            return !((ScenarioViewModel)item).IsSimulating;
        }
    }
}
