using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal partial class ScenarioViewModel : ViewModelBase
    {
        #region Private Members

        bool isdirty;
        bool dirtysincesimulation;
        IConjointProject Project;
        IConjointExerciseInfo Exercise;
        IDemographicProvider DemographicProvider;
        ISimulatorPermissions PermissionsManager;

        bool iseditinglabel;
        bool issimulating;
        bool simulationjustfinished;

        bool hasuiproblem;

        SimulationResult simulationresult;
        Synetors.Documents.Excel.Workbook resultsworkbook;

        #endregion

        #region Public Members

#if false // other version: ScenarioViewModel.SettingsDialogs.cs holds these members
        public ObservableCollection<SegmentsViewModel> SegmentOptions { get; set; }
        public ObservableCollection<CheckBoxOption> WeightOptions { get; set; }

        public ProgressViewModel ProgressVM { get; set; }

        public SimulationResult SimulationResult { get; set; }
        public Synetors.Documents.Excel.Workbook ResultsWorkbook { get; set; }
#endif

        #endregion

        string label = string.Empty;

        #region Constructors

        ScenarioViewModel() : base()
        {
            //Command-related Setup
            this.SimulateScenarioCommand = new BasicCommand(SimulateScenario, CanSimulateScenario);
            this.CancelScenarioCommand = new BasicCommand(CancelScenario);
            this.SaveExcelReportCommand = new BasicCommand(SaveExcelReport, o => HasResults);
            this.CloseResultsCommand = new BasicCommand(CloseResults, o => HasResults);

            this.RecordAddedCommand = new EventCommand(RecordAdded);
            this.InsertRowAboveCommand = new BasicCommand(InsertRowAbove, CanInsertRowAbove);
            this.InsertRowBelowCommand = new BasicCommand(InsertRowBelow, CanInsertRowBelow);
            this.DeleteRowCommand = new BasicCommand(DeleteRow, CanDeleteRow);
            this.MoveRowUpCommand = new BasicCommand(MoveRowUp, CanMoveRowUp);
            this.MoveRowDownCommand = new BasicCommand(MoveRowDown, CanMoveRowDown);

            this.ShowSimMethodSettingsCommand = new BasicCommand(ShowSimMethodSettings, o => Exercise != null && (SelectedSimulationMethod == SimulationMethod.RandomizedFirstChoice || SelectedSimulationMethod == SimulationMethod.ShareOfPreference));
            this.ShowSearchMethodSettingsCommand = new BasicCommand(ShowSearchMethodSettings, o => Exercise != null);

            this.MetricsSettingsCommand = new BasicCommand(MetricsSettings);
            this.NettedSharesCommand = new BasicCommand(NettedShares, o => Exercise != null);
            this.MultistoreSettingsCommand = new BasicCommand(MultistoreSettings, o => Exercise != null);
            this.ProductAwarenessSettingsCommand = new BasicCommand(ProductAwarenessSettings, o => Exercise != null);
            this.ShareAdjustmentSettingsCommand = new BasicCommand(ShareAdjustmentSettings, o => Exercise != null);
            this.ExponentSettingsCommand = new BasicCommand(ExponentSettings, o => Exercise != null);

            this.ProgressVM = new ProgressViewModel(null);

            this.Settings = new ConjointScenarioSettings();
        }

        ~ScenarioViewModel()
        {
            this.SimulationResult = null;
        }

        public static ScenarioViewModel CreateNew(IConjointProject project, IConjointExerciseInfo exercise, IDemographicProvider demographics, ISimulatorPermissions permissions)
        {
            var vm = new ScenarioViewModel()
            {
                Project = project,
                Exercise = exercise,
                DemographicProvider = demographics,
                PermissionsManager = permissions,
                SuppressDirtyEvents = false
            };

            //Setup initial option dictionary
            var id = new BindableDynamicDictionary();
            id["Selected"] = false;
            id["LABEL@INTERNAL"] = string.Empty;
            for (int i = 0; i < vm.AttributeInfo.AttributeCount; ++i)
                id[vm.AttributeInfo.GetAttributeLabel(i)] = string.Empty;
            vm.Options.ItemTemplate = id;

            //Wire up the dirty event and value changed event now
            vm.Options.CollectionChanged += (sender, e) => vm.IsDirty = true;
            // Only a value that actually differs marks the scenario dirty; re-setting a cell to
            // the value it already holds leaves IsDirty unchanged.
            vm.Options.DictionaryValueChanged += (sender, e) => { if (e.OldValue != e.NewValue) vm.IsDirty = true; };

            vm.LoadSegmentAndWeightInfo();

            return vm;
        }

        public static ScenarioViewModel FromScenario(ConjointScenario scenario, IConjointProject project, IConjointExerciseInfo exercise, IDemographicProvider demographics, ISimulatorPermissions permissions, EventHandler dirtychanged, EventHandler simulatingchanged)
        {
            var vm = ScenarioViewModel.CreateNew(project, exercise, demographics, permissions);
            // Dirty events are muted while the saved scenario is copied in, so loading the label,
            // settings, options and checkboxes does not mark the new scenario as changed.
            vm.SuppressDirtyEvents = true;

            //Setup basic info
            vm.Label = scenario.Label.Copy();
            vm.IncludeNoneOption = scenario.IncludeNoneOption;
            vm.Settings = scenario.Settings.Clone();

            //Setup scenario options
            if (scenario.Options != null)
            {
                // The template row made by CreateNew is dropped so the grid holds only the saved
                // products, in their saved order.
                vm.Options.Clear();
                foreach (var opt in scenario.Options)
                {
                    //setup the options
                    var d = new BindableDynamicDictionary();
                    d["LABEL@INTERNAL"] = opt.Label;
                    d["Selected"] = false;
                    // Values map to attribute labels by position, so Variables[0] goes to the
                    // column of attribute 0; this assumes the saved option has no more values than
                    // the exercise has attributes.
                    for (int i = 0; i < opt.Variables.Length; ++i)
                    {
                        string value = opt.Variables[i];
                        string key = vm.AttributeInfo.GetAttributeLabel(i);
                        d[key] = value;
                    }
                    vm.Options.Add(d);
                }
            }

            //Wire up the dirty events now that the options are loaded/set
            vm.Options.CollectionChanged += (sender, e) => vm.IsDirty = true;
            vm.Options.DictionaryValueChanged += (sender, e) => { if (e.OldValue != e.NewValue) vm.IsDirty = true; };

            //Setup checked items
            foreach (var settingsItm in vm.Settings.SegmentationVariables)
            {
                foreach (var vmItm in vm.SegmentOptions)
                {
                    if (vmItm.Name == settingsItm.Key)
                    {
                        foreach (var setting in settingsItm.Value)
                        {
                            foreach (var child in vmItm.SubCategories)
                            {
                                if (child.Name == setting)
                                    child.IsChecked = true;
                            }
                        }
                    }
                }
            }
            // With no saved weighting variable the first weight option is checked, so exactly one
            // weight stays selected.
            if (string.IsNullOrEmpty(vm.Settings.WeightingVariable))
                vm.WeightOptions[0].IsChecked = true;
            else
            {
                foreach (var opt in vm.WeightOptions)
                    opt.IsChecked = opt.Name == vm.Settings.WeightingVariable;
            }

            //Clean the dirty changes made while loading in the scenario data
            vm.IsDirty = false;

            //Hook up any dirty changed events
            vm.IsDirtyChanged += dirtychanged;
            foreach (var opt in vm.SegmentOptions)
            {
                if (opt.SubCategories != null)
                {
                    foreach (var child in opt.SubCategories)
                        child.IsDirtyChanged += (sender, e) => { vm.IsDirty |= ((SegmentsViewModel)sender).IsDirty; };
                }
                opt.IsDirtyChanged += (sender, e) => { vm.IsDirty |= ((SegmentsViewModel)sender).IsDirty; };
            }
            foreach (var opt in vm.WeightOptions)
                opt.IsDirtyChanged += (sender, e) => { vm.IsDirty |= ((CheckBoxOption)sender).IsDirty; };

            // Dirty tracking is turned back on only after every handler is attached and the loaded
            // checkbox state is in place.
            vm.SuppressDirtyEvents = false;

            vm.IsSimulatingChanged += simulatingchanged;

            //Setup scenario Warnings/Errors
            vm.SimulationPreCheck();

            return vm;
        }

        #endregion

        public ConjointScenario ToScenario(IAttributeInfo attinfo, bool bForceAtLeastOneProduct = false)
        {
            var s = new ConjointScenario()
            {
                Label = Label.Copy(),
                IncludeNoneOption = IncludeNoneOption,
                Settings = Settings.Clone()
            };

            //Collect Segment/Weight info
            s.Settings.SegmentationVariables = new SerializableDictionary<string, string[]>();
            foreach (var xx in this.SegmentOptions)
            {
                if (xx.SubCategories.Any(v => v.IsChecked == true))
                    s.Settings.SegmentationVariables.Add(xx.Name, xx.SubCategories.Where(v => v.IsChecked == true).Select(v => v.Name).ToArray());
            }
            // SingleOrDefault throws if more than one weight option is checked, so the UI must
            // keep the choice to one.
            var checkedWeight = this.WeightOptions.SingleOrDefault(v => v.IsChecked);
            // With no weight checked the literal "None" is written, not an empty string, so a
            // round trip through FromScenario will look for an option with that name.
            s.Settings.WeightingVariable = (checkedWeight == null) ? "None" : checkedWeight.Name;

            //Collect scenario information
            List<ScenarioOption> options = new List<ScenarioOption>();
            foreach (BindableDynamicDictionary d in this.Options)
            {
                // Rows with nothing filled in are skipped, so blank grid rows never reach the
                // saved scenario.
                if (!d.IsEmpty())
                {
                    var ps = new string[attinfo.AttributeCount];
                    for (int i = 0; i < attinfo.AttributeCount; ++i)
                    {
                        var label = attinfo.GetAttributeLabel(i);
                        // A missing or null cell becomes an empty string, so every option always
                        // has exactly AttributeCount values in attribute order.
                        ps[i] = (string)((d.ContainsKey(label) && d[label] != null) ? d[label] : string.Empty);
                    }
                    options.Add(new ScenarioOption()
                    {
                        Label = (string)((d.ContainsKey("LABEL@INTERNAL") && d["LABEL@INTERNAL"] != null) ? d["LABEL@INTERNAL"] : ""),
                        Variables = ps
                    });
                }
            }

            //Make sure each scenario has at least 1 product (needed to make scenario sweeps work)
            if (bForceAtLeastOneProduct && options.Count == 0)
            {
                options.Add(new ScenarioOption()
                {
                    Label = "",
                    Variables = Enumerable.Repeat("", attinfo.AttributeCount).ToArray()
                });
            }

            s.Options = options.ToArray();

            return s;
        }

        public ScenarioViewModel Clone()
        {
            var clone = ScenarioViewModel.CreateNew(Project, Exercise, DemographicProvider, PermissionsManager);
            clone.Label = this.Label.Copy();
            // The rows and the item template are cloned so that editing the copy never changes
            // this scenario's grid.
            clone.Options = new DynamicDictionaryCollection(this.Options.Select(v => v.Clone())) { ItemTemplate = this.Options.ItemTemplate.Clone() };
            // The new collection does not carry the handlers CreateNew attached to the old one, so
            // they are attached again here.
            clone.Options.CollectionChanged += (sender, e) => clone.IsDirty = true;
            clone.Options.DictionaryValueChanged += (sender, e) => { if (e.OldValue != e.NewValue) clone.IsDirty = true; };
            clone.IncludeNoneOption = this.IncludeNoneOption;

            //Segments and Weights
            clone.SegmentOptions = new ObservableCollection<SegmentsViewModel>(new List<SegmentsViewModel>(SegmentOptions.Select(v => v.Clone(null))));
            // Weight options are rebuilt by name and check state, and carry no dirty state over
            // from the source.
            clone.WeightOptions = new ObservableCollection<CheckBoxOption>(new List<CheckBoxOption>(WeightOptions.Select(v => new CheckBoxOption(v.Name, v.IsChecked, -1, true))));

            //Hook up any dirty changed events
            foreach (var opt in clone.SegmentOptions)
            {
                if (opt.SubCategories != null)
                {
                    foreach (var child in opt.SubCategories)
                        child.IsDirtyChanged += (sender, e) => { clone.IsDirty |= ((SegmentsViewModel)sender).IsDirty; };
                }
                opt.IsDirtyChanged += (sender, e) => { clone.IsDirty |= ((SegmentsViewModel)sender).IsDirty; };
            }
            foreach (var opt in clone.WeightOptions)
                opt.IsDirtyChanged += (sender, e) => { clone.IsDirty |= ((CheckBoxOption)sender).IsDirty; };

            // Settings is cloned after the copied segments and weights are in place; ToScenario
            // reads those checkboxes, not Settings, when saving.
            clone.Settings = Settings.Clone();

            // The copy takes on the source's dirty state; the edits above have already set it to
            // true along the way.
            clone.IsDirty = IsDirty;
            return clone;
        }

        public bool SuppressDirtyEvents { get; set; }

        #region IsDirty

        public event EventHandler IsDirtyChanged;
        public bool IsDirty
        {
            get { return isdirty; }
            set
            {
                // While suppressed, the write is dropped entirely, including the flags and change
                // events, not just the notification.
                if (SuppressDirtyEvents)
                    return;

                isdirty = value;
                // Any change, or any explicit reset, also resets the since-simulation flag and
                // asks for a new precheck, so clearing IsDirty clears DirtySinceSimulation as
                // well.
                dirtysincesimulation = value;
                needssimulationprecheck = true;
                RaisePropertyChanged("IsDirty");
                IsDirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IsSimulating

        public event EventHandler IsSimulatingChanged;

        public bool DirtySinceSimulation
        {
            get { return dirtysincesimulation; }
        }

        #endregion

        #region Label

        public IAttributeInfo AttributeInfo
        {
            get
            {
                if (Exercise == null) return null;
                return Exercise.AttributeInfo;
            }
        }

        public string Label
        {
            get { return label; }
            set
            {
                // Only a real change marks the scenario dirty, so re-binding the same text does
                // not.
                if (label != value)
                {
                    label = value;
                    IsDirty = true;
                    RaisePropertyChanged("Label");
                }
            }
        }

        public bool IsEditingLabel
        {
            get { return iseditinglabel; }
            set
            {
                iseditinglabel = value;
                RaisePropertyChanged("IsEditingLabel");
            }
        }

        #endregion

        #region Scenario Options

        DynamicDictionaryCollection options = new DynamicDictionaryCollection(null);
        public DynamicDictionaryCollection Options
        {
            get { return options; }
            set
            {
                options = value;
                RaisePropertyChanged("Options");
            }
        }

        public ConjointScenarioSettings Settings { get; set; }

        bool includenone = true;

        public bool HasResults
        {
            get { return this.SimulationResult != null && this.ResultsWorkbook != null; }
        }

        public bool IsSimulating
        {
            get { return this.issimulating; }
            set
            {
                // if simulation is finished, populate summary pane
                if (this.issimulating && !value)
                    this.SimulationJustFinished = true;

                this.issimulating = value;
                this.RaisePropertyChanged("IsSimulating");
                // IsSimulatingOrNotClickedYet is computed from this flag, so it has to be raised
                // with it.
                this.RaisePropertyChanged("IsSimulatingOrNotClickedYet");

                IsSimulatingChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool SimulationJustFinished
        {
            get { return this.simulationjustfinished; }
            set
            {
                this.simulationjustfinished = value;
                this.RaisePropertyChanged("SimulationJustFinished");
                this.RaisePropertyChanged("IsSimulatingOrNotClickedYet");
            }
        }

        // Used to keep Summary pane visible while simulation is intially run/running, hidden to ide warning/error
        public bool IsSimulatingOrNotClickedYet
        {
            get { return this.SimulationJustFinished || this.IsSimulating; }
        }

        public ObservableCollection<String> ScenarioWarnings { get; private set; }
        public ObservableCollection<String> ScenarioErrors { get; private set; }

        public bool HasWarningsOrErrors
        {
            get
            {
                // Errors are hidden while a run is in progress, but warnings show at all times.
                return (IsSimulating == false && ScenarioErrors != null && ScenarioErrors.Count > 0)
                        || (ScenarioWarnings != null && ScenarioWarnings.Count > 0);
            }
        }

        public string FirstError
        {
            get
            {
                // Errors take precendence over Warnings
                if (ScenarioErrors != null && ScenarioErrors.Count() > 0)
                {
                    return ScenarioErrors.First();
                }
                else if (ScenarioWarnings != null && ScenarioWarnings.Count() > 0)
                {
                    return ScenarioWarnings.First();
                }
                return string.Empty;
            }
        }

        public bool HasUIProblem
        {
            get { return this.hasuiproblem; }
            set
            {
                this.hasuiproblem = value;
                RaisePropertyChanged("HasUIProblem");
            }
        }

        #endregion

        #region Scenario Settings

        public IEnumerable<string> SimulationMethods
        {
            get { return EnumerationExtensions.GetValues<SimulationMethod>().Select(e => e.ToDescription()); }
        }

        public SimulationMethod SelectedSimulationMethod
        {
            get { return Settings.SimulationMethod; }
            set
            {
                if (Settings.SimulationMethod != value)
                {
                    Settings.SimulationMethod = value;
                    RaisePropertyChanged("SelectedSimulationMethod");
                    IsDirty = true;
                }
            }
        }

        public BasicCommand ShowSimMethodSettingsCommand { get; private set; }

        void ShowSimMethodSettings(object parameter)
        {
            UIServices.SetBusyState();

            // Runs from a command whose parameter must carry both the owner window and the
            // project; anything else throws before the dialog opens.
            if (parameter == null || (parameter as WindowAndProjectObject) == null)
                throw new ArgumentException();

            var wnd = parameter as WindowAndProjectObject;

            try
            {
                bool permoverride = false;
                if (this.PermissionsManager != null)
                    permoverride = this.PermissionsManager[SimulatorPermission.SimulationMethod] == PermissionLevel.ReadOnly;

                if (SelectedSimulationMethod == SimulationMethod.RandomizedFirstChoice)
                {
                    var vm = RandomizedFirstChoiceSettingsViewModel.Create(AttributeInfo, Settings.RFCSettings, Exercise.AdditionalSettings.GetValueAsType("ShareRFCSettings", true), Exercise.AdditionalSettings.GetValueAsType("ShowRFCAttributeCorrelatedErrorWarning", true), permoverride);
                    WindowViewLoadService.ShowWindow(vm, true, wnd.Window);
                    if (vm.IsDirty)
                    {
                        vm.FromViewModel(Settings.RFCSettings);
                        IsDirty = true;

                        // The share flag is stored as invariant text, so it reads back the same
                        // under any culture.
                        Exercise.AdditionalSettings["ShareRFCSettings"] = vm.ShareRFCSettings.ToString(CultureInfo.InvariantCulture);
                        if (vm.ShareRFCSettings)
                        {
                            // When shared, every scenario gets its own clone of these settings and
                            // is marked dirty; this scenario is in the list too, so it gets a copy
                            // of its own settings.
                            foreach (var scenario in wnd.ProjectVM.Scenarios)
                            {
                                scenario.Settings.RFCSettings = this.Settings.RFCSettings.Clone();
                                scenario.IsDirty = true;
                            }
                        }

                        Exercise.AdditionalSettings["ShowRFCAttributeCorrelatedErrorWarning"] = vm.ShowCorrelatedErrorWarning.ToString(CultureInfo.InvariantCulture);
                    }
                    // Keeps an earlier dirty state even when the dialog made no change.
                    IsDirty |= vm.IsDirty;
                }
                else if (SelectedSimulationMethod == SimulationMethod.ShareOfPreference)
                {
                    var vm = new ShareOfPreferenceSettingsViewModel(Settings.SoPSettings, Exercise.AdditionalSettings.GetValueAsType("ShareSoPSettings", true), permoverride);
                    WindowViewLoadService.ShowWindow(vm, true, wnd.Window);
                    if (vm.IsDirty)
                    {
                        Settings.SoPSettings.UseProductLimit = vm.UseProductLimit;
                        Settings.SoPSettings.ProductLimit = vm.ProductLimit;
                        IsDirty = true;

                        Exercise.AdditionalSettings["ShareSoPSettings"] = vm.ShareSettings.ToString(CultureInfo.InvariantCulture);
                        if (vm.ShareSettings)
                        {
                            foreach (var scenario in wnd.ProjectVM.Scenarios)
                            {
                                scenario.Settings.SoPSettings = this.Settings.SoPSettings.Clone();
                                scenario.IsDirty = true;
                            }
                        }
                    }
                    IsDirty |= vm.IsDirty;
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog are shown to the user rather than passed up, so a failed
                // dialog leaves the settings as they were before the failing step.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public static IEnumerable<string> SearchAlgorithms
        {
            // Lists only these three algorithms, in this order, not every value of the enum.
            get { return new[] { SearchAlgorithm.Sensitivity, SearchAlgorithm.Exhaustive, SearchAlgorithm.Grid }.Select(x => x.ToDescription()); }
        }

        public SearchAlgorithm SelectedSearchAlgorithm
        {
            get { return Settings.SearchSettings.SearchAlgorithm; }
            set
            {
                if (Settings.SearchSettings.SearchAlgorithm != value)
                {
                    Settings.SearchSettings.SearchAlgorithm = value;
                    RaisePropertyChanged("SelectedSearchAlgorithm");
                    IsDirty = true;
                }
            }
        }

        public BasicCommand ShowSearchMethodSettingsCommand { get; private set; }

        void ShowSearchMethodSettings(object parameter)
        {
            UIServices.SetBusyState();

            if (parameter == null || (parameter as WindowAndProjectObject) == null)
                throw new ArgumentException();

            var wnd = parameter as WindowAndProjectObject;

            try
            {
                bool speedoverride = false;
                if (this.PermissionsManager != null)
                    speedoverride = this.PermissionsManager[SimulatorPermission.RangeBehaviorSettings] == PermissionLevel.ReadOnly;

                if (SelectedSearchAlgorithm == SearchAlgorithm.Sensitivity)
                {
                    var vm = SensitivitySettingsViewModel.Create(Settings.SearchSettings, speedoverride);
                    WindowViewLoadService.ShowWindow(vm, true, wnd.Window);
                    if (vm.IsDirty)
                    {
                        vm.FromViewModel(Settings.SearchSettings);
                    }
                    IsDirty |= vm.IsDirty;
                }
                else
                {
                    // The dialog gets a snapshot taken from the current grid and checkboxes, so it
                    // works on unsaved edits too.
                    var scenario = this.ToScenario(this.AttributeInfo);
                    var vm = SearchSettingsViewModel.Create(Exercise, scenario, SimulatorApp.AppSettings.CurrentCulture, speedoverride);
                    WindowViewLoadService.ShowWindow(vm, true, wnd.Window, Project.AdditionalSettings, wnd.ProjectVM.SelectedExerciseLabel);
                    if (vm.IsDirty)
                    {
                        vm.FromViewModel(Settings.SearchSettings);
                    }
                    IsDirty |= vm.IsDirty;
                    foreach (var scen in wnd.ProjectVM.Scenarios)
                    {
                        // Search settings changes mark every scenario in the project dirty, not
                        // just this one.
                        scen.IsDirty |= vm.IsDirty;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public bool IncludeNoneOption
        {
            get { return includenone; }
            set
            {
                // Only a real change marks the scenario dirty.
                if (value != includenone)
                {
                    includenone = value;
                    this.RaisePropertyChanged("IncludeNoneOption");
                    IsDirty = true;
                }
            }
        }

        public BasicCommand MetricsSettingsCommand { get; private set; }

        #endregion

        #region Addition Simulation Options

        bool graphpanelvisible = true;
        bool showgraphpanel = true;

        ResultGraphsViewModel resultgraphs;

        bool needssimulationprecheck = true;

        #endregion
    }
}
