/*
 * Builds the state behind the scenario-selection dialog. The constructor walks the project's
 * scenarios in order and adds one row each, taking validity from each scenario's simulate command
 * and restoring earlier checks from the given dictionary. The view edits those rows, OK is enabled
 * while any row is checked, and the caller reads PerformSimulation and SelectedScenarios once the
 * window has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Lets the user choose which scenarios to simulate. PerformSimulation stays true unless Cancel
    /// is used, so closing the window by other means still counts as proceeding.
    /// </summary>
    internal class SelectScenariosViewModel : ViewModelBase
    {
        public bool PerformSimulation { get; private set; }

        /// <summary>
        /// A plain row with no change notification, so values set from code after binding are not
        /// pushed to the view.
        /// </summary>
        public class SelectionItem
        {
            public string Label { get; set; }
            public bool Checked { get; set; }
            public bool Valid { get; set; }
        }
        public Dictionary<string, bool> SelectedScenarios
        {
            get 
            { 
                // A new dictionary is built on every read, so edits to it never reach the rows;
                // unchecked and invalid rows appear with false.
                Dictionary<string, bool> result = new Dictionary<string, bool>();

                foreach(SelectionItem item in this.colSelectedScenarios)
                {
                    // Keyed by label, so two scenarios with the same label collapse into one entry
                    // and the later one wins.
                    result[item.Label] = item.Checked;
                }

                return result;
            }
        }
        public ObservableCollection<SelectionItem> SelectedScenariosCollection
        {
            get
            {
                return colSelectedScenarios;
            }
            set
            {
                colSelectedScenarios = value;
                RaisePropertyChanged("SelectedScenariosCollection");
            }
        }

        public string ErrorText { get; private set; }

        public BasicCommand CloseWindowOKCommand { get; private set; }

        private void CloseWindowOK(object parameter)
        {
            UIServices.SetBusyState();

            Window ownerwindow = parameter as Window;

            // The view must pass its window as the command parameter; any other value throws
            // instead of closing.
            if (!(parameter is Window))
            {
                throw new Exception("Unable to close window.");
            }

            // OK leaves PerformSimulation as the constructor set it.
            ownerwindow.Close();
        }

        private bool CanCloseWindowOK(object parameter)
        {
            // OK is enabled only while at least one scenario is checked.
            return SelectedScenariosCollection.Any(x => x.Checked);
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }

        private void CloseWindowCancel(object parameter)
        {
            // Cleared before the parameter check, so even if the check throws, the flag already
            // says not to simulate.
            PerformSimulation = false;
            Window ownerwindow = parameter as Window;

            if (!(parameter is Window))
            {
                throw new Exception("Unable to close window.");
            }

            ownerwindow.Close();
        }

        /// <summary>
        /// Initialised here so the collection is never null, even when no project is given and no
        /// rows are added.
        /// </summary>
        private ObservableCollection<SelectionItem> colSelectedScenarios = new ObservableCollection<SelectionItem>();

        public SelectScenariosViewModel(ProjectViewModel projectvm, Dictionary<string, bool> scenarios)
        {
            PerformSimulation = true;
            CloseWindowOKCommand = new BasicCommand(CloseWindowOK, CanCloseWindowOK);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);

            // With a null project the dialog has no rows, so CanCloseWindowOK returns false and OK
            // stays disabled.
            if (projectvm != null)
            {
                for (int i = 0; i < projectvm.Scenarios.Count; i++)
                {
                    ScenarioViewModel scenario = projectvm.Scenarios[i];
                    SelectionItem selection = new SelectionItem();
                    selection.Label = scenario.Label;
                    // A scenario that cannot be simulated now is shown but disabled and unchecked,
                    // whatever was chosen before.
                    if (scenario.SimulateScenarioCommand.CanExecute(null))
                    {
                        selection.Valid = true;
                        // For example, an earlier choice of {"A": false} restores a valid scenario
                        // "A" as unchecked. The dictionary is only consulted for valid rows.
                        if(scenarios.ContainsKey(scenario.Label))
                        {
                            selection.Checked = scenarios[scenario.Label];
                        }
                        else
                        {
                            // Scenarios with no earlier choice start checked.
                            selection.Checked = true;
                        }
                    }
                    else
                    {
                        selection.Valid = false;
                        selection.Checked = false;
                    }

                    // Rows keep the project's scenario order, which is also the order
                    // SelectedScenarios is filled in.
                    colSelectedScenarios.Add(selection);
                }
            }
        }
    }
}
