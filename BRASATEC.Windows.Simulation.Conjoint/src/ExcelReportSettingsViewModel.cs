/*
 * Backs a dialog where the user picks which scenarios go into an Excel report, whether a summary
 * is included, and which simulation scenario is the base case. Create builds one SelectionItem per
 * scenario and wires each item's base-case event to BaseCaseClicked, which clears the flag on
 * every other item. The save command stays disabled until validation passes; it then sets Success
 * and closes the window, while cancel clears Success. The summary flag, checked labels and base
 * case can be saved to and restored from a string dictionary under a key built from breadcrumbs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASATEC.Desktop.Wpf.Application;
using System.Collections.ObjectModel;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ExcelReportSettingsViewModel : ViewModelBase, IPersistUIStateInfo
    {
        /// <summary>
        /// One row in the scenario list. The handler for the private base-case event can only be
        /// supplied through the constructor.
        /// </summary>
        public class SelectionItem : ViewModelBase
        {
            private string label = string.Empty;
            private bool ischecked = true;
            private bool canbebasecase = false;
            private bool isbasecase = false;
            private bool isdirty = false;
            private event EventHandler isbasecaseclicked;

            public string Label
            {
                get { return label; }
                set
                {
                    label = value;
                    RaisePropertyChanged("Label");
                }
            }

            public bool IsChecked
            {
                get { return ischecked; }
                set
                {
                    ischecked = value;
                    RaisePropertyChanged("IsChecked");
                }
            }

            public bool CanBeBaseCase
            {
                get { return canbebasecase; }
                set
                {
                    canbebasecase = value;
                    RaisePropertyChanged("CanBeBaseCase");
                }
            }

            /// <summary>
            /// Setting true invokes the handler before the change notification, so other items are
            /// already cleared when the view refreshes. Setting false raises no event. Setting true
            /// again while already true fires the handler again.
            /// </summary>
            public bool IsBaseCase
            {
                get { return isbasecase; }
                set
                {
                    isbasecase = value;
                    if (isbasecase)
                    {
                        if (isbasecaseclicked != null)
                        {
                            isbasecaseclicked.Invoke(this, EventArgs.Empty);
                        }
                    }
                    RaisePropertyChanged("IsBaseCase");
                }
            }

            public bool IsDirty
            {
                get { return isdirty; }
                set
                {
                    isdirty = value;
                    RaisePropertyChanged("IsDirty");
                }
            }

            /// <summary>
            /// A null handler is allowed; IsBaseCase checks for it before invoking.
            /// </summary>
            public SelectionItem(EventHandler isbasecasehandler)
            {
                isbasecaseclicked += isbasecasehandler;
            }
        }

        private ObservableCollection<SelectionItem> colSelectedScenarios = new ObservableCollection<SelectionItem>();
        private string errortext = string.Empty;

        /// <summary>
        /// Private so that instances come only from Create, which fills the scenario list.
        /// </summary>
        private ExcelReportSettingsViewModel()
        {
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        /// <summary>
        /// Rows come from the keys of scenarioinfo. selectedscenarios only overrides IsChecked for
        /// labels it contains. Example: scenarioinfo {A, B} and selectedscenarios {A: false, C:
        /// true} give A unchecked and B checked, and C is ignored. Only rows whose result type is
        /// "Simulation" may become the base case, and no row starts as base case.
        /// </summary>
        public static ExcelReportSettingsViewModel Create(Dictionary<string, bool> selectedscenarios, Dictionary<string, ProjectViewModel.ExcelReportSettingsViewItem> scenarioinfo)
        {
            var vm = new ExcelReportSettingsViewModel();
            vm.IncludeSummary = true;
            foreach(string label in scenarioinfo.Keys)
            {
                var item = new SelectionItem(vm.BaseCaseClicked);
                item.Label = label;
                item.IsChecked = true;
                if(selectedscenarios.ContainsKey(label))
                {
                    item.IsChecked = selectedscenarios[label];
                }
                item.IsDirty = scenarioinfo[label].IsDirty;
                item.CanBeBaseCase = scenarioinfo[label].Result.ResultType == "Simulation";
                vm.colSelectedScenarios.Add(item);
            }
            return vm;
        }

        /// <summary>
        /// Plain auto-property with no change notification, so a value set after the view has read
        /// it, for example by LoadStateInfo, is not announced.
        /// </summary>
        public bool IncludeSummary { get; set; }

        public ObservableCollection<SelectionItem> SelectedScenarios
        {
            get { return colSelectedScenarios; }
            set
            {
                colSelectedScenarios = value;
                RaisePropertyChanged("SelectedScenarios");
            }
        }

        public string ErrorText
        {
            get { return errortext; }
            private set
            {
                errortext = value;
                RaisePropertyChanged("ErrorText");
            } 
        }

        public bool Success { get; private set; }

        public BasicCommand CloseWindowSaveCommand { get; private set; }

        /// <summary>
        /// The busy state is set before the parameter is checked. A parameter that is not a Window
        /// throws. Callers read Success after the dialog closes.
        /// </summary>
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();

            Window ownerwindow = parameter as Window;

            if (!(parameter is Window))
            {
                throw new Exception("Unable to close window.");
            }

            Success = true;
            ownerwindow.Close();
        }

        /// <summary>
        /// Besides deciding whether save is enabled, this sets ErrorText as a side effect, so the
        /// message refreshes whenever the command is re-queried. An empty list counts as "all
        /// unchecked" (All is true), so it shows the first message. A base-case row that is
        /// unchecked is rejected even though other rows are checked.
        /// </summary>
        private bool CanCloseWindowSave(object parameter)
        {
            if(SelectedScenarios.All(x => !x.IsChecked))
            {
                ErrorText = "At least one scenario must be included in the report.";
                return false;
            }

            if(SelectedScenarios.Any(x => !x.IsChecked && x.IsBaseCase))
            {
                ErrorText = "A scenario must be included before it can be used as a base case.";
                return false;
            }

            ErrorText = string.Empty;
            return SelectedScenarios.Any(x => x.IsChecked);
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }

        /// <summary>
        /// Throws for a non-Window parameter, like save, but sets no busy state.
        /// </summary>
        private void CloseWindowCancel(object parameter)
        {
            Window ownerwindow = parameter as Window;

            if (!(parameter is Window))
            {
                throw new Exception("Unable to close window.");
            }

            Success = false;
            ownerwindow.Close();
        }

        /// <summary>
        /// The sender is skipped so the row just made base case keeps its flag. Clearing the others
        /// sets false, which fires no event, so this does not recurse.
        /// </summary>
        private void BaseCaseClicked(object sender, EventArgs e)
        {
            foreach(SelectionItem item in SelectedScenarios)
            {
                if(item != sender)
                {
                    item.IsBaseCase = false;
                }
            }
        }

        /// <summary>
        /// The getter returns checked labels in list order. The setter visits every row, so rows
        /// whose label is missing from the value become unchecked. Labels that match no row are
        /// ignored.
        /// </summary>
        private IEnumerable<string> SelectedScenarioLabels
        {
            get
            {
                if(colSelectedScenarios == null)
                {
                    return new string[] { };
                }
                else
                {
                    return colSelectedScenarios.Where(x => x.IsChecked).Select(x => x.Label);
                }
            }
            set
            {
                foreach (SelectionItem item in colSelectedScenarios)
                {
                    item.IsChecked = value.Contains(item.Label);
                }
            }
        }

        /// <summary>
        /// The getter returns the first base-case label, or null. The setter ignores null or blank
        /// text, so a stored empty string leaves no base case. A matching label goes through
        /// IsBaseCase, which clears the other rows; no match leaves the current state unchanged.
        /// </summary>
        private string BaseCase
        {
            get
            {
                if (colSelectedScenarios == null)
                {
                    return null;
                }
                else
                {
                    return colSelectedScenarios.Where(x => x.IsBaseCase).Select(x => x.Label).FirstOrDefault();
                }
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    return;
                }
                foreach (SelectionItem item in colSelectedScenarios)
                {
                    if (value == item.Label)
                    {
                        item.IsBaseCase = true;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing is loaded without breadcrumbs. Example: breadcrumbs {"P", "R"} read
        /// "P.R.ExcelReportSettingsViewModel.IncludeSummary". Entries that are absent keep the
        /// values set by Create.
        /// </summary>
        void IPersistUIStateInfo.LoadStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
        {
            if (breadcrumbs != null && breadcrumbs.Count() > 0)
            {
                string key = string.Join(".", breadcrumbs) + "." + "ExcelReportSettingsViewModel";
                if (stateinfostore.ContainsKey(key + "." + "IncludeSummary"))
                {
                    // Convert.ToBoolean accepts only "True" or "False" (case-insensitive) and
                    // throws FormatException on other text.
                    IncludeSummary = Convert.ToBoolean(stateinfostore[key + "." + "IncludeSummary"], System.Globalization.CultureInfo.InvariantCulture);
                }
                if (stateinfostore.ContainsKey(key + "." + "SelectedScenarioLabels"))
                {
                    // Save joins labels with newlines, and this splits them again. A stored empty
                    // string splits into one empty label, which unchecks every row that has a
                    // non-empty label.
                    SelectedScenarioLabels = stateinfostore[key + "." + "SelectedScenarioLabels"].Split('\n');
                }
                if (stateinfostore.ContainsKey(key + "." + "BaseCase"))
                {
                    // Applied after the labels, so the restored base case may be an unchecked row;
                    // CanCloseWindowSave then blocks saving until it is checked.
                    BaseCase = stateinfostore[key + "." + "BaseCase"];
                }
            }
        }

        void IPersistUIStateInfo.SaveStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
        {
            if (breadcrumbs != null && breadcrumbs.Count() > 0)
            {
                string key = string.Join(".", breadcrumbs) + "." + "ExcelReportSettingsViewModel";

                // Invariant culture writes "True" or "False", which LoadStateInfo reads back with
                // Convert.ToBoolean.
                stateinfostore[key + "." + "IncludeSummary"] = IncludeSummary.ToString(System.Globalization.CultureInfo.InvariantCulture);
                stateinfostore[key + "." + "SelectedScenarioLabels"] = string.Join("\n", SelectedScenarioLabels);
                // No base case is stored as an empty string, which the BaseCase setter skips on
                // load.
                stateinfostore[key + "." + "BaseCase"] = BaseCase ?? string.Empty;
            }
        }
    }
}
