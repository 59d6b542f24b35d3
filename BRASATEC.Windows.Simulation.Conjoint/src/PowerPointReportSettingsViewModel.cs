#region Namespaces

using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

#endregion

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// ViewModel for PowerPointReportSettings.xaml.
    /// </summary>
    internal class PowerPointReportSettingsViewModel : ViewModelBase, IPersistUIStateInfo
    {
        #region Construction

        /// <summary>
        /// Private constructor, use Create(...) instead.
        /// </summary>
        private PowerPointReportSettingsViewModel()
        {
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);

            IncludeAttributeSummary = true;
            IncludeLevelSummaries = true;
            IncludeUtilities = false;
            ScalingMethod = UtilityConversionType.ZeroCenteredDiffs;
            IncludeImportances = false;
            IncludeUtilityExplanations = true;
            IncludeScenarioDescriptionShares = false;
            IncludeScenarioShares = true;
            IncludeScenarioSharesNone = false;
            IncludeScenarioBaseCaseComparison = true;
            IncludeScenarioGraphs = true;
            Precision = 2;
        }

        /// <summary>
        /// Creates a ViewModel for use with PowerPointReportSettings.xaml.
        /// </summary>
        /// <param name="projectvm">PowerPointReportSettings alters information about how scenarios are to be reported so we need a project viewmodel so we
        /// know what we can display.</param>
        /// <param name="selectedscenarios">This dictionary indicates which scenarios are currently selected for inclusion in the report.</param>
        /// <param name="scenarioinfo">The scenarios available for the report.</param>
        public static PowerPointReportSettingsViewModel Create(ProjectViewModel projectvm, Dictionary<String, Boolean> selectedscenarios, Dictionary<String, PowerPointReportItem> scenarioinfo)
        {
            PowerPointReportSettingsViewModel viewModel = new PowerPointReportSettingsViewModel();
            viewModel.PermissionsManager = projectvm.PermissionsManager;
            // Only results of type "Simulation" are offered; the comparison is exact and
            // case-sensitive.
            foreach (string key in scenarioinfo.Keys)
            {
                if (scenarioinfo[key].Result.ResultType == "Simulation")
                {
                    // Every item reports to BaseCaseClicked, which keeps at most one base case
                    // among the items.
                    PowerPointReportSettingsViewModel.SelectionItem item = new PowerPointReportSettingsViewModel.SelectionItem(viewModel.BaseCaseClicked)
                    {
                        Label = key,
                        IsChecked = true,
                        IsDirty = scenarioinfo[key].IsDirty,
                        CanBeBaseCase = true
                    };

                    // Is the scenario currently included in the report?
                    if (selectedscenarios.ContainsKey(key)) { item.IsChecked = selectedscenarios[key]; }

                    viewModel.colSelectedScenarios.Add(item);
                }
            }
            // Called last so that the option lists are built only after the scenario list is
            // complete.
            viewModel.LoadSegmentAndWeightInfo(projectvm.Project);

            return viewModel;
        }

        /// <summary>
        /// Extracts segmentation and weighting information from the project involved and determines what the
        /// <see cref="SegmentOptions">SegmentOptions</see> and <see cref="WeightOptions">WeightOptions</see> properties
        /// of this ViewModel should be set to.
        /// </summary>
        /// <param name="project">Segmentation and weighting information for display is derived from this project.</param>
        /// <remarks>
        /// This method does not set the selected options, just the list of possible options.
        /// </remarks>
        private void LoadSegmentAndWeightInfo(IConjointProject project)
        {
            SegmentOptions = new ObservableCollection<SegmentsViewModel>();
            WeightOptions = new ObservableCollection<CheckBoxOption>();

            // With no demographic variables both lists stay empty, and no "None" weight is
            // offered.
            if (project.DemographicProvider != null &&
                project.DemographicProvider.DemographicVariables != null &&
                project.DemographicProvider.DemographicVariables.Count() > 0)
            {
                // "None" is the first weight and is the only one checked at the start.
                WeightOptions.Add(new CheckBoxOption("None", true));

                foreach (DemographicVariable demo in project.DemographicProvider.DemographicVariables)
                {
                    // As on the Home tab, Decimal (continuous) variables are offered as weights,
                    // Str (categorical) variables as segments
                    if (demo.VariableType == VariableDataType.Decimal)
                    {
                        WeightOptions.Add(new CheckBoxOption(demo.Label, false));
                    }
                    else if(demo.VariableType == VariableDataType.Str)
                    {
                        // The parent segment is passed to each child view model so the children
                        // can refer back to it.
                        SegmentsViewModel segmentvm = new SegmentsViewModel(null) { Name = demo.Label, IsChecked = false };

                        foreach(SegmentsViewModel child in demo.Categories.Select((v) => { return new SegmentsViewModel(segmentvm) { Name = v.Label, IsChecked = false }; }))
                        {
                            segmentvm.SubCategories.Add(child);
                        }
                        SegmentOptions.Add(segmentvm);
                    }
                }
            }
        }

        #endregion

        #region Model-backed Properties

        /// <summary>
        /// The user's privileges.
        /// </summary>
        public ISimulatorPermissions PermissionsManager { get; private set; }

        /// <summary>
        /// Simulation names of all of the simulations that were marked for inclusion in the final report prior to the user's opening the PowerPoint Report Settings
        /// dialog box.
        /// </summary>
        /// <remarks>
        /// Returns or sets the PowerPoint report settings.  This does NOT include options such as the attached PowerPoint file since those can be changes that are saved
        /// immediately rather than waiting on close if review and editing is enabled.
        /// </remarks>
        public ObservableCollection<SelectionItem> SelectedScenarios
        {
            get { return colSelectedScenarios; }
            set
            {
                colSelectedScenarios = value;
                RaisePropertyChanged(nameof(SelectedScenarios));
            }
        }
        
        /// <summary>Gets or sets whether or not to include attribute summary slides.</summary>
        public Boolean IncludeAttributeSummary { get; set; }

        /// <summary>Gets or sets whether or not to include level summaries.</summary>
        public Boolean IncludeLevelSummaries { get; set; }

        /// <summary>Gets or sets whether or not to include utilities.</summary>
        public Boolean IncludeUtilities
        {
            get { return includeutilities; }
            set
            {
                includeutilities = value;
                RaisePropertyChanged(nameof(IncludeUtilities));
            }
        }
        private Boolean includeutilities;

        /// <summary>
        /// Gets the list of segments that are available to the user for inclusion in weighting of and segmentation by.
        /// </summary>
        public ObservableCollection<SegmentsViewModel> SegmentOptions { get; set; }

        /// <summary>
        /// Gets the list of demographic variables that are available for use in weighting the reports.
        /// </summary>
        public ObservableCollection<CheckBoxOption> WeightOptions { get; set; }

        /// <summary><see cref="BRASATEC.Analysis.UtilityConversionType.RangeAdjusted">UtilityConversionType</see> to apply to the utility values.</summary>
        /// <remarks>This is a property on the VM simply because that  is how display binding is done.</remarks>
        public UtilityConversionType ScalingMethod { get; set; }

        /// <summary>
        /// Gets or sets whether or not utility values are re-scaled prior to report compilation.
        /// </summary>
        /// <remarks>
        /// This setting exists for display via a CheckBox control and keeps the state of the control consistent with the ScalingMethod property.
        /// </remarks>
        public Boolean RescaleUtilities
        {
            // Any method other than RangeAdjusted shows as unchecked, even one that is not
            // PointsEffect.
            get { return ScalingMethod == UtilityConversionType.ZeroCenteredDiffs; }
            set
            {
                if (value)
                {
                    ScalingMethod = UtilityConversionType.ZeroCenteredDiffs;
                }
                else
                {
                    ScalingMethod = UtilityConversionType.Points;
                }
                // ScalingMethod raises no change event, so a control bound to it directly does not
                // update when this is toggled.
                RaisePropertyChanged(nameof(RescaleUtilities));
            }
        }

        /// <summary>Gets or sets whether or not to include importances.</summary>
        public Boolean IncludeImportances
        {
            get { return includeimportances; }
            set
            {
                includeimportances = value;
                RaisePropertyChanged(nameof(IncludeImportances));
            }
        }
        private Boolean includeimportances;

        /// <summary>Gets or sets whether or not to include utility explanations that describe how to interpret the utility values.</summary>
        public Boolean IncludeUtilityExplanations { get; set; }

        /// <summary>Gets or sets whether or not descriptions of which scenarios were selected for inclusion in the report should be described in the report.</summary>
        public Boolean IncludeScenarioDescriptionShares { get; set; }

        /// <summary>Gets or sets whether or not to include target market shares.</summary>
        public Boolean IncludeScenarioShares { get; set; }

        /// <summary>Gets or sets whether or not to include a "None" option in the reported target market shares.</summary>
        public Boolean IncludeScenarioSharesNone { get; set; }

        /// <summary>Gets or sets whether or not to include slides that compare the selected scenarios against a base case scenario.</summary>
        public Boolean IncludeScenarioBaseCaseComparison { get; set; }

        /// <summary>Gets or sets whether or not to include charts of scenarios in the report.</summary>
        public Boolean IncludeScenarioGraphs { get; set; }

        /// <summary>Gets or sets the number of places of precision to use for numeric reported values.</summary>
        public Int32 Precision { get; set; }

        /// <summary>
        /// Gets whether or not the dialog was closed using the OK button.
        /// </summary>
        public Boolean Success { get; private set; }

        #endregion

        #region Commands

        public String ErrorText
        {
            get { return errortext; }
            private set
            {
                errortext = value;
                RaisePropertyChanged(nameof(ErrorText));
            }
        }
        private String errortext = String.Empty;

        public BasicCommand CloseWindowSaveCommand { get; private set; }
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            Success = true;
            Window w = parameter as Window;
            if (w != null) { w.Close(); }
        }
        private Boolean CanCloseWindowSave(object parameter)
        {
            // This message is checked first, so it wins when several problems are present.
            if (SelectedScenarios.All(x => !x.IsChecked))
            {
                ErrorText = "At least one scenario must be included in the report.";
                return false;
            }

            // Counts only the kinds of slides that stand on their own; importances, explanations,
            // the "None" share and base-case comparison do not count, so selecting only those is
            // rejected.
            int reportpagecount = 0;

            if (IncludeAttributeSummary) { reportpagecount++; }
            if (IncludeLevelSummaries) { reportpagecount++; }
            if (IncludeUtilities) { reportpagecount++; }
            // Description shares and shares count as a single slide type.
            if (IncludeScenarioDescriptionShares || IncludeScenarioShares) { reportpagecount++; }
            if (IncludeScenarioGraphs) { reportpagecount++; }

            if (reportpagecount == 0)
            {
                ErrorText = "At least one type of slide must be included.";
                return false;
            }

            // A base case that has been unchecked blocks saving instead of being ignored.
            if (SelectedScenarios.Any(x => !x.IsChecked && x.IsBaseCase))
            {
                ErrorText = "A scenario must be included before it can be used as a base case.";
                return false;
            }

            // Always true by now because of the first check; ErrorText is not cleared, so an
            // earlier message stays on screen after the problem is fixed.
            return SelectedScenarios.Any(x => x.IsChecked);
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }
        private void CloseWindowCancel(object parameter)
        {
            Success = false;
            Window w = parameter as Window;
            if (w != null) { w.Close(); }
        }

        #endregion

        #region Private Methods

        private void BaseCaseClicked(Object sender, EventArgs e)
        {
            // Uncheck all others
            foreach (SelectionItem child in SelectedScenarios)
            {
                // Only the item that was just set keeps IsBaseCase; the rest are cleared and their
                // setters, given false, do not raise the event again.
                if(child != sender) { child.IsBaseCase = false; }
            }
        }

        #endregion

        #region Private Fields

        /// <summary><see cref="SelectionItem">SelectionItem</see>s that represent each of the scenarios available for the user to select from.</summary>
        /// <remarks>Initializes to an empty list.</remarks>
        private ObservableCollection<SelectionItem> colSelectedScenarios = new ObservableCollection<SelectionItem>();

        private IEnumerable<String> SelectedScenarioLabels
        {
            get
            {
                // The label list is lazy, so a change to the items after this is read changes what
                // is enumerated.
                if (colSelectedScenarios == null) { return new String[0]; }
                return colSelectedScenarios.Where(x => x.IsChecked).Select(x => x.Label);
            }
            set
            {
                // Scenarios missing from the saved labels become unchecked; saved labels with no
                // scenario are ignored.
                foreach (SelectionItem selection in colSelectedScenarios)
                {
                    selection.IsChecked = value.Contains(selection.Label);
                }
            }
        }

        private String BaseCase
        {
            get
            {
                if (colSelectedScenarios == null) { return null; }
                // Takes the first base case in list order, or null when there is none.
                return colSelectedScenarios.Where(x => x.IsBaseCase).Select(x => x.Label).FirstOrDefault();
            }
            set
            {
                // An empty saved value leaves the current base case in place, so saving null as an
                // empty string round-trips.
                if (String.IsNullOrWhiteSpace(value)) { return; }
                foreach (SelectionItem selection in colSelectedScenarios)
                {
                    if (value == selection.Label)
                    {
                        // Setting true raises the clicked event, which clears the base case from
                        // every other item.
                        selection.IsBaseCase = true;
                    }
                }
            }
        }

        #endregion
    
        #region Layout properties

        /// <summary>
        /// Gets or sets the vertical space devoted to the middle row of the layout grid.
        /// </summary>
        public GridLength SettingsHeight
        {
            get { return settingsheight; }
            set
            {
                // GridLength equality compares both the value and the unit type.
                if (value != settingsheight)
                {
                    settingsheight = value;
                    RaisePropertyChanged(nameof(SettingsHeight));
                }
            }
        }
        private GridLength settingsheight = new GridLength(250, GridUnitType.Pixel);

        #endregion

        #region IPersistUIStateInfo Members

        void IPersistUIStateInfo.LoadStateInfo(IDictionary<String, String> stateinfostore, params String[] breadcrumbs)
        {
            // Without breadcrumbs no key prefix can be built, so nothing is loaded.
            if ((breadcrumbs != null) && (breadcrumbs.Count() > 0))
            {
                // Example: breadcrumbs "A","B" give the prefix
                // "A.B.PowerPointReportSettingsViewModel".
                String prefix = String.Join(".", breadcrumbs) + ".PowerPointReportSettingsViewModel";
                // Labels are joined with newlines, so a label that itself contains a newline does
                // not survive a save and load.
                if (stateinfostore.ContainsKey(prefix + ".SelectedScenarioLabels")) { SelectedScenarioLabels = stateinfostore[prefix + ".SelectedScenarioLabels"].Split('\n'); }
                // Must follow the scenario labels; the order of the keys after this one does not
                // matter.
                if (stateinfostore.ContainsKey(prefix + ".BaseCase")) { BaseCase = stateinfostore[prefix + ".BaseCase"]; }

                if (stateinfostore.ContainsKey(prefix + ".IncludeAttributeSummary")) { IncludeAttributeSummary = Convert.ToBoolean(stateinfostore[prefix + ".IncludeAttributeSummary"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeLevelSummaries")) { IncludeLevelSummaries = Convert.ToBoolean(stateinfostore[prefix + ".IncludeLevelSummaries"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeUtilities")) { IncludeUtilities = Convert.ToBoolean(stateinfostore[prefix + ".IncludeUtilities"]); }
                // Saved via ToDescription, so it is read back with the matching FromDescription.
                if (stateinfostore.ContainsKey(prefix + ".ScalingMethod")) { ScalingMethod = stateinfostore[prefix + ".ScalingMethod"].FromDescription<UtilityConversionType>(); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeImportances")) { IncludeImportances = Convert.ToBoolean(stateinfostore[prefix + ".IncludeImportances"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeUtilityExplanations")) { IncludeUtilityExplanations = Convert.ToBoolean(stateinfostore[prefix + ".IncludeUtilityExplanations"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeScenarioDescriptionShares")) { IncludeScenarioDescriptionShares = Convert.ToBoolean(stateinfostore[prefix + ".IncludeScenarioDescriptionShares"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeScenarioShares")) { IncludeScenarioShares = Convert.ToBoolean(stateinfostore[prefix + ".IncludeScenarioShares"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeScenarioSharesNone")) { IncludeScenarioSharesNone = Convert.ToBoolean(stateinfostore[prefix + ".IncludeScenarioSharesNone"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeScenarioBaseCaseComparison")) { IncludeScenarioBaseCaseComparison = Convert.ToBoolean(stateinfostore[prefix + ".IncludeScenarioBaseCaseComparison"]); }
                if (stateinfostore.ContainsKey(prefix + ".IncludeScenarioGraphs")) { IncludeScenarioGraphs = Convert.ToBoolean(stateinfostore[prefix + ".IncludeScenarioGraphs"]); }
                // A stored value that is not a number makes Convert throw a FormatException here.
                if (stateinfostore.ContainsKey(prefix + ".Precision")) { Precision = Convert.ToInt32(stateinfostore[prefix + ".Precision"]); }

                // Only pixel heights are restored; the value was truncated to an int when it was
                // saved.
                if (stateinfostore.ContainsKey(prefix + ".SettingsHeight")) { SettingsHeight = new GridLength(Convert.ToInt32(stateinfostore[prefix + ".SettingsHeight"]), GridUnitType.Pixel); }
            }
        }

        void IPersistUIStateInfo.SaveStateInfo(IDictionary<String, String> stateinfostore, params String[] breadcrumbs)
        {
            if ((breadcrumbs != null) && (breadcrumbs.Count() > 0))
            {
                String prefix = String.Join(".", breadcrumbs) + ".PowerPointReportSettingsViewModel";
                stateinfostore[prefix + ".SelectedScenarioLabels"] = String.Join("\n", SelectedScenarioLabels);
                // A null base case is written as an empty string, which the BaseCase setter
                // ignores when loading.
                stateinfostore[prefix + ".BaseCase"] = BaseCase ?? String.Empty;

                stateinfostore[prefix + ".IncludeAttributeSummary"] = IncludeAttributeSummary.ToString();
                stateinfostore[prefix + ".IncludeLevelSummaries"] = IncludeLevelSummaries.ToString();
                stateinfostore[prefix + ".IncludeUtilities"] = IncludeUtilities.ToString();
                stateinfostore[prefix + ".ScalingMethod"] = ScalingMethod.ToDescription();
                stateinfostore[prefix + ".IncludeImportances"] = IncludeImportances.ToString();
                stateinfostore[prefix + ".IncludeUtilityExplanations"] = IncludeUtilityExplanations.ToString();
                stateinfostore[prefix + ".IncludeScenarioDescriptionShares"] = IncludeScenarioDescriptionShares.ToString();
                stateinfostore[prefix + ".IncludeScenarioShares"] = IncludeScenarioShares.ToString();
                stateinfostore[prefix + ".IncludeScenarioSharesNone"] = IncludeScenarioSharesNone.ToString();
                stateinfostore[prefix + ".IncludeScenarioBaseCaseComparison"] = IncludeScenarioBaseCaseComparison.ToString();
                stateinfostore[prefix + ".IncludeScenarioGraphs"] = IncludeScenarioGraphs.ToString();
                stateinfostore[prefix + ".Precision"] = Precision.ToString();

                // Fractional pixel heights are rounded to an int here, so for example 250.6 is
                // stored as 251.
                stateinfostore[prefix + ".SettingsHeight"] = Convert.ToInt32(SettingsHeight.Value).ToString();
            }
        }

        #endregion

        /// <summary>
        /// Represents a selectable item in the chk_SelectedScenariosList of the dialog box.
        /// </summary>
        public class SelectionItem : ViewModelBase
        {
            public String Label
            {
                get { return label; }
                set
                {
                    label = value;
                    RaisePropertyChanged(nameof(Label));
                }
            }
            private String label = String.Empty;

            public Boolean IsChecked
            {
                get { return ischecked; }
                set
                {
                    ischecked = value;
                    RaisePropertyChanged(nameof(IsChecked));
                }
            }
            private Boolean ischecked = true;

            public Boolean CanBeBaseCase
            {
                get { return canbebasecase; }
                set
                {
                    canbebasecase = value;
                    RaisePropertyChanged(nameof(CanBeBaseCase));
                }
            }
            private Boolean canbebasecase = false;

            public Boolean IsBaseCase
            {
                get { return isbasecase; }
                set
                {
                    isbasecase = value;
                    // Only setting true notifies the owner; clearing it does not, which stops
                    // BaseCaseClicked from recursing.
                    if (isbasecase)
                    {
                        if (isbasecaseclicked != null)
                        {
                            isbasecaseclicked(this, EventArgs.Empty);
                        }
                    }
                    RaisePropertyChanged(nameof(IsBaseCase));
                }
            }
            private Boolean isbasecase = false;

            public Boolean IsDirty
            {
                get { return isdirty; }
                set
                {
                    isdirty = value;
                    RaisePropertyChanged(nameof(IsDirty));
                }
            }
            private Boolean isdirty = false;

            public SelectionItem(EventHandler isbasecasehandler)
            {
                // The handler is fixed at construction, and no code here ever unsubscribes it.
                isbasecaseclicked += isbasecasehandler;
            }

            //Pass it up to the view model
            private event EventHandler isbasecaseclicked;
        }
    }
}
