/*
 * Code-behind for the sim-package creation window, which only loads its XAML-defined components.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class CreateSimPackageWindow
    {
        public CreateSimPackageWindow()
        {
            InitializeComponent();
        }
    }
}
