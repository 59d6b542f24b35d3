/*
 * Backs a dialog that collects settings for an Excel simulator export. The settings are one
 * utility run, a simulation method with an optional exponent and a product limit. When the project
 * has demographic variables, there are also segmentation and weighting choices. The static Create
 * factory fills the lists from a ProjectViewModel, and the view invokes CreateCommand or
 * CancelCommand with its window as parameter. Create asks for an .xlsx path, stores it in
 * SimulatorFileName and sets Success for the caller to read after the window closes. The
 * selections can be saved to and restored from a string dictionary through IPersistUIStateInfo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class CreateExcelSimulatorViewModel : ViewModelBase, IPersistUIStateInfo
    {
        /// <summary>
        /// Source of run labels and demographic variables; assigned only in Create, and the
        /// constructor is private, so every instance comes from that factory.
        /// </summary>
        private ProjectViewModel projectvm;

        private CreateExcelSimulatorViewModel() 
        {
            CreateCommand = new BasicCommand(Create, CanCreate);
            CancelCommand = new BasicCommand(CancelWindow);

            Success = false;

            UtilityRuns = new System.Collections.ObjectModel.ObservableCollection<SelectableItem>();
        }

        public static CreateExcelSimulatorViewModel Create(ProjectViewModel projectvm)
        {
            CreateExcelSimulatorViewModel result = new CreateExcelSimulatorViewModel();
            result.projectvm = projectvm;
            foreach (string utilityrun in projectvm.UtilityRunLabels)
                result.UtilityRuns.Add(new SelectableItem(utilityrun, result.UtilityRunClicked));
            // Checking the first run fires UtilityRunClicked, which unchecks the rest, so exactly
            // one run starts selected. This assumes the project has at least one run label; with
            // none, the index throws.
            result.UtilityRuns[0].IsChecked = true;

            // Without demographic variables both lists stay null, which SegmentsVisible,
            // WeightsVisible and SelectedSegmentationVariables treat as nothing to offer.
            if (result.projectvm.DemographicsVM.HasVariables)
            {
                result.SegmentationVariables = new System.Collections.ObjectModel.ObservableCollection<SelectableItem>();
                result.WeightingVariables = new System.Collections.ObjectModel.ObservableCollection<string>();

                // The placeholder goes first so it becomes the default selection below.
                result.WeightingVariables.Add(result.NoWeightingText);
                foreach (BRASATEC.Data.DemographicVariable dv in result.projectvm.DemographicProvider.DemographicVariables)
                {
                    // Anchored numeric variables become weighting choices and ordinal categorical
                    // ones segmentation choices; other types are left out. Segmentation items get
                    // no handler, so several can be checked together.
                    if (dv.VariableType == BRASATEC.Data.VariableDataType.ANCHORED_NUM)
                        result.WeightingVariables.Add(dv.Label);
                    else if (dv.VariableType == BRASATEC.Data.VariableDataType.ORDINAL_CAT)
                        result.SegmentationVariables.Add(new SelectableItem(dv.Label, null));
                }
                result.SelectedWeightingVariable = result.WeightingVariables.First();
            }
            return result;
        }

        /// <summary>
        /// Makes the run list act like radio buttons: a newly checked item calls this and every
        /// other item is unchecked. Unchecking raises no event, so this does not recurse.
        /// </summary>
        private void UtilityRunClicked(object sender, EventArgs e)
        {
            foreach(SelectableItem item in UtilityRuns)
                if (item != sender)
                    item.IsChecked = false;
        }

        public System.Collections.ObjectModel.ObservableCollection<SelectableItem> UtilityRuns { get; set; }
        public string SelectedUtilityRun
        {
            get
            {
                // Throws when no run is checked, which happens if the user unchecks the selected
                // item; CanCreate reports that state instead of enabling Create.
                return UtilityRuns.Where(x => x.IsChecked).First().Label;
            }
            private set
            {
                // Checking a match fires the radio handler, clearing the previous selection. If no
                // label matches, the current selection stays; with duplicate labels the last match
                // ends up checked.
                foreach (SelectableItem item in UtilityRuns)
                    if (item.Label == value)
                        item.IsChecked = true;

                RaisePropertyChanged("SelectedUtilityRun");
            }
        }

        public IEnumerable<string> SimulationMethods { get { return EnumerationExtensions.GetValues<SimulationMethod>().Select(x => x.ToDescription()); } }

        private SimulationMethod simmethod;
        public SimulationMethod SelectedSimulationMethod
        {
            get { return simmethod; }
            set
            {
                if (simmethod != value)
                {
                    simmethod = value;
                    RaisePropertyChanged("SelectedSimulationMethod");
                    // ExponentVisibility depends on the method, so the view is told to re-read it.
                    RaisePropertyChanged("ExponentVisibility");
                }
            }
        }

        public System.Windows.Visibility ExponentVisibility
        {
            get
            {
                // The exponent option is shown only for these two methods; for the others it is
                // hidden but IncludeExponent keeps its value.
                if (SelectedSimulationMethod == SimulationMethod.ShareOfPreference || SelectedSimulationMethod == SimulationMethod.RandomizedFirstChoice)
                    return System.Windows.Visibility.Visible;
                return System.Windows.Visibility.Collapsed;
            }
        }

        private bool includeexponent = true;
        public bool IncludeExponent
        {
            get { return includeexponent; }
            set
            {
                if (value != includeexponent)
                {
                    includeexponent = value;
                    RaisePropertyChanged("IncludeExponent");
                }
            }
        }

        private int maxproducts = 6;
        public int MaxProducts
        {
            get { return maxproducts; }
            set
            {
                if (maxproducts != value)
                {
                    maxproducts = value;
                    RaisePropertyChanged("MaxProducts");
                }
            }
        }

        public System.Windows.Visibility SegmentationVisible
        {
            get
            {
                if (SegmentsVisible == System.Windows.Visibility.Visible || WeightsVisible == System.Windows.Visibility.Visible)
                    return System.Windows.Visibility.Visible;
                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility SegmentsVisible
        {
            get
            {
                if (SegmentationVariables != null && System.Linq.Enumerable.Count(SegmentationVariables) > 0)
                    return System.Windows.Visibility.Visible;
                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SelectableItem> SegmentationVariables { get; set; }
        public IEnumerable<string> SelectedSegmentationVariables
        {
            get
            {
                // Returns an empty sequence rather than null so SaveStateInfo can join it.
                if (SegmentationVariables == null)
                    return new string[0];

                return SegmentationVariables.Where(x => x.IsChecked).Select(x => x.Label);
            }
            private set
            {
                // Only adds checks for the given labels; items already checked stay checked and
                // unknown labels are ignored.
                if (SegmentationVariables != null)
                    foreach(SelectableItem item in SegmentationVariables)
                        if (value.Contains(item.Label))
                            item.IsChecked = true;

                RaisePropertyChanged("SelectedSegmentationVariables");
            }
        }

        public System.Windows.Visibility WeightsVisible
        {
            get
            {
                // More than one because the first entry is the No weighting placeholder, so the
                // picker shows only when a real anchored numeric variable exists.
                if (WeightingVariables != null && System.Linq.Enumerable.Count(WeightingVariables) > 1)
                    return System.Windows.Visibility.Visible;
                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<string> WeightingVariables { get; set; }
        public readonly string NoWeightingText = "No weighting";
        private string selectedweightingvariable;
        public string SelectedWeightingVariable
        {
            get { return selectedweightingvariable; }
            set
            {
                if (value != selectedweightingvariable)
                {
                    selectedweightingvariable = value;
                    RaisePropertyChanged("SelectedWeightingVariable");
                }
            }
        }

        public bool Success { get; private set; }

        private string errortext = string.Empty;
        public string ErrorText
        {
            get { return errortext; }
            private set
            {
                errortext = value;
                RaisePropertyChanged("ErrorText");
            }
        }

        public string SimulatorFileName { get; private set; }

        public BasicCommand CreateCommand { get; private set; }

        /// <summary>
        /// Cancelling the save dialog returns before Success is set and leaves the window open. On
        /// a chosen path the name is stored, Success set and the parameter closed if it is a
        /// Window.
        /// </summary>
        private void Create(object parameter)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Simulator";
            sfd.DefaultExt = ".xlsx";
            sfd.Filter = "Excel 2007 and later Workbook (*.xlsx)|*.xlsx";
            sfd.FileName = "Simulator.xlsx";

            if (sfd.ShowDialog() == true)
                SimulatorFileName = sfd.FileName;
            else
                return;
                
            Success = true;

            Window w = parameter as Window;
            if (w != null)
                w.Close();
        }

        private bool CanCreate(object parameter)
        {
            // Cleared on every evaluation so an old message disappears once its condition is met;
            // on the success path it stays empty and the method returns true.
            ErrorText = string.Empty;
            
            if (!UtilityRuns.Any(x => x.IsChecked))
            {
                ErrorText = "At least one utility run must be selected.";
                return false;
            }

            return string.IsNullOrEmpty(ErrorText);
        }

        public class SelectableItem : ViewModelBase
        {
            /// <summary>
            /// Fed only through the constructor; a null handler, as segmentation items pass, leaves
            /// it null, which the check in IsChecked allows for.
            /// </summary>
            private event EventHandler ischeckedclicked;

            private bool ischecked;
            public bool IsChecked
            {
                get { return ischecked; }
                set
                {
                    // The handler fires each time the value is set to true, even if it already
                    // was, and never on unchecking.
                    ischecked = value;
                    if (ischecked && ischeckedclicked != null)
                        ischeckedclicked(this, EventArgs.Empty);
                    RaisePropertyChanged("IsChecked");
                }
            }

            public string Label { get; private set; }

            public SelectableItem(string label, EventHandler ischeckedhandler)
            {
                Label = label;
                ischeckedclicked += ischeckedhandler;
            }
        }

        public BasicCommand CancelCommand { get; private set; }

        private void CancelWindow(object parameter)
        {
            Success = false;
            Window w = parameter as Window;
            if (w != null)
                w.Close();
        }

        void IPersistUIStateInfo.LoadStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
        {
            if (breadcrumbs != null && System.Linq.Enumerable.Count(breadcrumbs) > 0)
            {
                // Keys are the breadcrumbs joined with dots, then the type name and property:
                // breadcrumbs Project and Sim give
                // Project.Sim.CreateExcelSimulatorViewModel.MaxProducts. With no breadcrumbs
                // nothing is read.
                string parentbreadcrumb = string.Join(".", breadcrumbs) + "." + GetType().Name;

                // Each key is optional; a missing one leaves the value from Create or the field
                // default.
                if (stateinfostore.ContainsKey(parentbreadcrumb + ".SelectedUtilityRun"))
                    SelectedUtilityRun = stateinfostore[parentbreadcrumb + ".SelectedUtilityRun"];

                if (stateinfostore.ContainsKey(parentbreadcrumb + ".SelectedSimulationMethod"))
                    SelectedSimulationMethod = stateinfostore[parentbreadcrumb + ".SelectedSimulationMethod"].FromDescription<SimulationMethod>();

                if (stateinfostore.ContainsKey(parentbreadcrumb + ".IncludeExponent"))
                    IncludeExponent = Convert.ToBoolean(stateinfostore[parentbreadcrumb + ".IncludeExponent"], CultureInfo.InvariantCulture);

                if (stateinfostore.ContainsKey(parentbreadcrumb + ".MaxProducts"))
                    MaxProducts = Convert.ToInt32(stateinfostore[parentbreadcrumb + ".MaxProducts"]);

                // Saved as labels joined by newlines; an empty saved list splits into one empty
                // string, which matches no item.
                if (stateinfostore.ContainsKey(parentbreadcrumb + ".SelectedSegmentationVariables"))
                    SelectedSegmentationVariables = stateinfostore[parentbreadcrumb + ".SelectedSegmentationVariables"].Split('\n');

                if (stateinfostore.ContainsKey(parentbreadcrumb + ".SelectedWeightingVariable"))
                    SelectedWeightingVariable = stateinfostore[parentbreadcrumb + ".SelectedWeightingVariable"];
            }
        }

        void IPersistUIStateInfo.SaveStateInfo(IDictionary<string, string> stateinfostore, params string[] breadcrumbs)
        {
            if (breadcrumbs != null && System.Linq.Enumerable.Count(breadcrumbs) > 0)
            {
                string parentbreadcrumb = string.Join(".", breadcrumbs) + "." + GetType().Name;

                // Reading SelectedUtilityRun throws if no run is checked, so saving assumes one
                // is.
                stateinfostore[parentbreadcrumb + ".SelectedUtilityRun"] = SelectedUtilityRun;
                stateinfostore[parentbreadcrumb + ".SelectedSimulationMethod"] = SelectedSimulationMethod.ToDescription();
                stateinfostore[parentbreadcrumb + ".IncludeExponent"] = IncludeExponent.ToString(CultureInfo.InvariantCulture);
                stateinfostore[parentbreadcrumb + ".MaxProducts"] = MaxProducts.ToString();
                stateinfostore[parentbreadcrumb + ".SelectedSegmentationVariables"] = string.Join("\n", SelectedSegmentationVariables);
                // Null when the project has no demographic variables, since Create never sets it
                // then.
                stateinfostore[parentbreadcrumb + ".SelectedWeightingVariable"] = SelectedWeightingVariable;
            }
        }
    }
}
