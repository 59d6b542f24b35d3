/*
 * Builds three sample view models, shows the first in a property grid that uses the custom
 * generator, and lets a button change that object's value from code.
 */
using System.Windows;
using PropertyGrid.ViewModel;

namespace PropertyGrid
{
    /// <summary>
    /// Lógica de interacción para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private ListGenericViewModel owner;
        public System.Collections.ArrayList TypesList;

        public MainWindow()
        {
            InitializeComponent();
            this.xamPropertyGrid1.PropertyGenerator = new Generator.CustomGenerator();

            InitializeSampleData();
            // Runs after InitializeSampleData, so owner is the same object the grid shows, and the
            // click edits what is on screen.
            owner = (ListGenericViewModel)TypesList[0];
        }

        private void SetOutside_Click(object sender, RoutedEventArgs e)
        {
            // Index 0 is the "First Name" parameter added by the ListGenericViewModel constructor.
            owner.Properties[0].Value = "WTF";
        }

        // Create the data to use for sample.
        private void InitializeSampleData()
        {
            TypesList = new System.Collections.ArrayList();
            TypesList.Add(new ListGenericViewModel("First"));
            TypesList.Add(new ListGenericViewModel("Second"));
            TypesList.Add(new ListGenericViewModel("Third"));
            this.xamPropertyGrid1.SelectedObjects = new object[] { TypesList[0] };
        }
    }
}
