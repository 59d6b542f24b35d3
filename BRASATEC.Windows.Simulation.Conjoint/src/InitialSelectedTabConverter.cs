using System;
using System.Windows.Data;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    // used in viewscenarioswindow.xaml to determine which scenario tab gets selected by default when the window is opened.
    // Takes five parameters:
    //   - [0] the simulatorapp's most-recent projects list.  If this is non-empty, it means that a project is loaded in the simulator,
    //           meaning that we want to show the resultsview, so we position ourselves at the last place
    //   - [1] the value of the AllowBackgroundSimulations flag.  If it is true, it means we can't do
    //           dynamic simulation and we need to show the min/XX/max view
    //   - [2] an integer that represents default starting position when starting the simulator without a loaded
    //           project.  Typically this will be the AllowScenarios scenarios tab index, which for the fullscreen
    //           simulator gives users the option to design an arbitrary scenario.
    //   - [3] an integer that represents default starting position when starting the simulator with a project loaded,
    //           but background simulations are not allowed.  Typically this will be the Scenario View's position
    //           (after Summary View and Single Product View).
    //   - [4] an integer that represents default starting position when starting the simulator with a loaded project
    //           and background simulations are allowed.  Typically this will be the Results View position, since the user will
    //           want to see the results of the simulations they ran.

    class InitialSelectedTabConverter : IMultiValueConverter
    {
        /// <summary>
        /// The binding must supply at least five values: only value[1], value[0] and one of
        /// value[2..4] are read, but shorter arrays throw on indexing.
        /// </summary>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed true in value[1] selects value[4]; null, DependencyProperty.UnsetValue
            // or any non-bool value falls through to the project check.
            object allowBackgroundSimulationsValue = value[1];
            var isAllowBackgroundSimulations = (allowBackgroundSimulationsValue is bool) ? (bool)allowBackgroundSimulationsValue : false;
            if (allowBackgroundSimulationsValue is bool && isAllowBackgroundSimulations)
            {
                // if background simulations are allowed, show results view by default
                return value[4];
            }

            // if background simulations are not allowed, show scenario view
            RecentProjectInfo[] inforow = value[0] as RecentProjectInfo[];
            // Only a RecentProjectInfo[] with zero elements returns value[2]; a null or non-array
            // value[0] ends up at value[3], the same as a non-empty list.
            if (null != inforow)
            {
                // no project loaded
                if (inforow == null || inforow.Length == 0)
                {
                    // show the scenario view for the fullscreen simulator; for the web simulator we want to show config screen first
                    return value[2];
                }
            }

            // Reached when value[0] has entries or is not a RecentProjectInfo array at all.
            return value[3];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; the selected tab is never written back into the inputs.
            throw new NotSupportedException();
        }
    }
}
