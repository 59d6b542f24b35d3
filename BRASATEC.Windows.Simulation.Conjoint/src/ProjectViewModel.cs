/*
 * Serves as the main window's view model, holding the open project, its selected exercise, the
 * exercise's scenario view models and utility runs, and the commands bound to them. A project
 * comes from a host application, from a legacy utility file via the new-project wizard in
 * NewProjectInfoViewModel, or from a .sim package. ProjectDataSource records which, and
 * SaveProject branches on it. The SelectedExerciseLabel setter writes scenarios back to the
 * outgoing exercise and rebuilds them for the incoming one. Opening or creating closes any open
 * project first and stops if the save prompt is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Reflection;
using Synetors.Windows.DockManager;
using Microsoft.Win32;
using Valletec.OpenIdAuthorization.LicenseManagement.UI;
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Data.IO;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation.Conjoint;
using Spire.Presentation;
using Synetors.Documents.Excel;
using Synetors.Windows.Ribbon;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Instances come only from the static factories, since the constructor is private. One
    /// instance holds at most one project in its Project field at a time, and CloseProject returns
    /// it to the empty state.
    /// </summary>
    class ProjectViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts as the default title. ProjectFile's setter replaces it with the file name plus a
        /// fixed suffix, and CloseProject restores the default.
        /// </summary>
        private string windowtitle = DefaultWindowTitle;
        /// <summary>
        /// Remembers, by scenario label, whether each scenario is checked in the SimulateSome and
        /// report dialogs, so a later dialog opens with the previous choices. CloseProject clears
        /// it.
        /// </summary>
        private Dictionary<string, bool> dicSelectedScenarios = new Dictionary<string, bool>();
        /// <summary>
        /// Maps an exercise label to the utility run chosen for it, so switching to another
        /// exercise and back restores each exercise's own run. SelectedUtilityRun reads and writes
        /// this map, and CloseProject clears it.
        /// </summary>
        private Dictionary<string, string> dicSelectedUtilityRuns = new Dictionary<string, string>();
        /// <summary>
        /// Wires the commands to their handlers and, where given, to enablement predicates. The
        /// predicates read live state such as HasProject, IsDirty or SelectedScenario.IsSimulating,
        /// so the buttons follow whatever the command requery sees at that moment.
        /// </summary>
        private ProjectViewModel() : base()
        {
            this.CreateNewProjectCommand = new BasicCommand(this.CreateNewProject, this.CanCreateNewProject);
            this.OpenProjectFolderCommand = new BasicCommand(this.OpenProjectFolder, o => this.HasProject);
            this.BrowseNewProjectDefaultFolderCommand = new BasicCommand(this.BrowseNewProjectDefaultFolder);
            this.AddUtilityRunCommand = new BasicCommand(this.AddUtilityRun);
            this.DeleteUtilityRunCommand = new BasicCommand(this.DeleteUtilityRun);
            this.OpenProjectCommand = new BasicCommand(this.OpenProject);
            this.RecentProjectCommand = new BasicCommand(this.RecentProject);
            // Saving is offered only when a project is open and has unsaved changes. Save As needs
            // just an open project.
            this.SaveProjectCommand = new BasicCommand(this.SaveProject, o => this.HasProject && this.IsDirty);
            this.SaveAsProjectCommand = new BasicCommand(this.SaveAsProject, o => this.HasProject);
            this.CloseProjectCommand = new BasicCommand(this.CloseProject, o => this.HasProject);
            this.CloseWindowCommand = new BasicCommand(this.CloseWindow);
            // Sign-in is enabled only while nobody is signed in. The licensing handlers below
            // raise IsUserSignedIn so the bindings update after the state changes.
            this.SignInCommand = new BasicCommand(this.SignIn, o => !LicensingHelpers.IsUserSignedIn);
            this.NewScenarioCommand = new BasicCommand(this.NewScenario, o => this.HasProject);
            // Duplicate needs a selected scenario. Delete and rename are also blocked while that
            // scenario is simulating, so a scenario cannot be removed or relabelled in the middle
            // of its own run.
            this.DuplicateScenarioCommand = new BasicCommand(this.DuplicateScenario, o => this.Exercise != null && this.HasScenarios && this.SelectedScenario != null);
            this.DeleteScenarioCommand = new BasicCommand(this.DeleteScenario, o => this.Exercise != null && SelectedScenario != null && !SelectedScenario.IsSimulating);
            this.RenameScenarioCommand = new BasicCommand(this.RenameScenario, o => this.Exercise != null && SelectedScenario != null && !SelectedScenario.IsSimulating);
            this.ShowAttributeInfoCommand = new BasicCommand(this.ShowAttributeInfo, o => Exercise != null);
            this.ShowConditionalPricingInfoCommand = new BasicCommand(this.ShowConditionalPricingInfo, o => Exercise != null);
            this.ShowPricingInfoCommand = new BasicCommand(this.ShowPricingInfo, o => Exercise != null);
            this.ShowProhibitionInfoCommand = new BasicCommand(this.ShowProhibitionInfo, o => Exercise != null);
            // Utility reports depend on a selected run, while the simulation, report and package
            // commands below only require at least one scenario.
            this.UtilityReportCommand = new BasicCommand(this.UtilityReport, o => this.SelectedUtilityRun != null);
            this.SimulateAllCommand = new BasicCommand(this.SimulateAll, o => this.HasScenarios);
            this.SimulateSomeCommand = new BasicCommand(this.SimulateSome, o => this.HasScenarios);
            this.ExcelReportCommand = new BasicCommand(this.ExcelReport, o => this.HasScenarios);
            this.PowerPointReportCommand = new BasicCommand(this.PowerPointReport, o => this.HasScenarios);
            this.CreateSimPackageCommand = new BasicCommand(this.CreateSimPackage, o => this.HasScenarios);
            this.CreateExcelSimulatorCommand = new BasicCommand(this.CreateExcelSimulator, o => this.Exercise != null);
            this.CustomCurrencyOptionCommand = new BasicCommand(this.CustomCurrencyOption, o => this.HasProject);

            // The wizard keeps a back-reference to this view model. It reads ApplicationSettings
            // from it for default folders and locale, and PermissionsManager for the demographics
            // step.
            this.NewProjectVM = NewProjectInfoViewModel.Create(this);
            this.Exercise = null;
            this.ProjectDataSource = ProjectDataSource.None;
            this.ApplicationSettings = new ApplicationSettingsViewModel();
            this.DemographicsVM = null;

            // Signing in changes which bindings depend on the user and on permissions, so the
            // handler raises both properties again.
            LicensingHelpers.AddUserSignedInEventHandler(() => {
                this.RaisePropertyChanged("IsUserSignedIn");
                this.RaisePropertyChanged("PermissionsManager");

            });
            // Licensing_UserSigningOut is registered as the signing-out handler. It returns false
            // when the user cancels its prompt, and true once any open project has been closed.
            LicensingHelpers.AddUserSigningOutEventHandler(this.Licensing_UserSigningOut);
            LicensingHelpers.AddUserSignedOutEventHandler(() => {
                this.RaisePropertyChanged("IsUserSignedIn");
                this.RaisePropertyChanged("PermissionsManager");
            });
            // Raised once at construction so the bindings read the current sign-in state before
            // any licensing event fires.
            this.RaisePropertyChanged("IsUserSignedIn");
            this.RaisePropertyChanged("PermissionsManager");


            // Eleven gallery entries for precision values 0 through 10. The list index equals the
            // precision value, and PrecisionLevel relies on that to map between Precision and the
            // selected item. Each text is the number padded with three spaces on both sides, for
            // example "   3   ".
            this.PrecisionLevels = new ObservableCollection<GalleryItem>();
            for (int i = 0; i <= 10; ++i)
            {
                string str = string.Format("   {0}   ", i);
                GalleryItem item = new GalleryItem { Key = str, Text = str };
                this.PrecisionLevels.Add(item);
            }
            // Built here before any project exists, so the options reflect only the application
            // locale. The loaders rebuild them once a project's stored currency settings are
            // available.
            this.CurrencyOptions = this.GetCurrencyOptions();
        }

        /// <summary>
        /// Applies the window options. The app menu is collapsed when appmenuvisible is false, and
        /// a null, empty or whitespace-only title falls back to DefaultWindowTitle.
        /// </summary>
        public static ProjectViewModel CreateNew(bool appmenuvisible = true, string windowtitle = null)
        {
            ProjectViewModel vm = new ProjectViewModel
            {
                 AppMenuVisible = appmenuvisible ? Visibility.Visible : Visibility.Collapsed
            };

            if(!string.IsNullOrWhiteSpace(windowtitle))
            {
                vm.WindowTitle = windowtitle;
            }
            else
            {
                vm.WindowTitle = DefaultWindowTitle;
            }

            return vm;
        }

        /// <summary>
        /// Wraps a project supplied by a host application. The project is assigned before
        /// SelectedExerciseLabel because that setter reads Project.ExerciseLabels and then loads
        /// the exercise, its scenarios and its utility run. The project's own selected label is
        /// used when it has one; otherwise the first label is used. Marking the source as
        /// ExternalApplication makes SaveProject write scenarios back into the project's exercises
        /// instead of prompting for a file.
        /// </summary>
        public static ProjectViewModel CreateFromInterface(bool appmenuvisible, string windowtitle, IConjointProject project)
        {
            // A project with zero exercises is rejected before any view model is built, because
            // exercise selection below needs at least one label.
            if (project.ExerciseCount == 0)
            {
                throw new Exception("There are no exercises included in the project.");
            }

            ProjectViewModel vm = CreateNew(appmenuvisible, windowtitle);

            // Demographics are optional here. Without a provider, DemographicsVM stays null as set
            // by the constructor.
            if(project.DemographicProvider != null)
            {
                vm.DemographicsVM = DemographicsViewModel.Create(project.DemographicProvider, vm.PermissionsManager, vm);
            }
            vm.ProjectDataSource = ProjectDataSource.ExternalApplication;
            vm.Project = project;
            vm.SelectedExerciseLabel = project.SelectedExerciseLabel ?? project.ExerciseLabels.First();
            vm.RaisePropertyChanged("ExerciseLabels");
            vm.RaisePropertyChanged("SelectedExerciseLabel");
            vm.RaisePropertyChanged("PrecisionLevel");
            // Rebuilt after Project is set because GetCurrencyOptions reads the project's stored
            // currency locale and custom option.
            vm.CurrencyOptions = vm.GetCurrencyOptions();
            vm.RaisePropertyChanged("CurrencyOptions");

            return vm;
        }

        /// <summary>
        /// Builds a project from a legacy utility file for the new-project wizard. When the wizard
        /// supplies edited attribute info, it is turned into an AttributeTable; otherwise null is
        /// passed to HbuProjectCreator. Demographics come from the wizard or default to a basic
        /// provider. The project is left dirty because it has not yet been saved as a package.
        /// </summary>
        internal void LoadFromLegacyUtilityFile(string file, AttributeInfoViewModel attinfovm = null, DemographicsViewModel demographicvm = null)
        {
            UIServices.SetBusyState();

            // Set first so properties that branch on the source, such as HasMultipleExercises
            // inside the exercise setter, see the legacy-file source. SaveProject later uses it to
            // ask for a .sim file name.
            this.ProjectDataSource = ProjectDataSource.HbuFile;
            AttributeTable attributes = null;
            if (attinfovm != null)
            {
                attributes = new AttributeTable();
                foreach (var att in attinfovm.Attributes)
                {
                    // Each wizard attribute becomes a data attribute. Continuous ones keep the
                    // Continuous type and the rest become Integer; all are unranked, and the price
                    // flag is carried over.
                    BRASATEC.Data.Conjoint.Attribute attribute = new BRASATEC.Data.Conjoint.Attribute(att.AttributeLabel, 
                        att.IsContinuous ? VariableDataType.Continuous : VariableDataType.Integer,
                        AttributeRankOrder.Unranked, 
                        att.IsPrice);

                    // j numbers the levels of a non-continuous attribute 1, 2, 3 in order. The
                    // conditional evaluates j++ only on that branch, so continuous attributes
                    // never advance it. Three levels Low, Mid and High get the values 1, 2 and 3.
                    int j = 1;
                    foreach (var lvl in att.Levels)
                    {
                        // Continuous level values are parsed from their text using the
                        // application's current culture, so "2,5" reads as 2.5 under a
                        // comma-decimal culture.
                        attribute.AddLevel(new AttributeLevel
                        {
                            Label = lvl.Label,
                            Value = att.IsContinuous ? Convert.ToDouble(lvl.Value, SimulatorApp.AppSettings.CurrentCulture) : j++
                        }); ;
                    }

                    attributes.AddAttribute(attribute);
                }
            }

            // Without wizard demographics, a basic provider created with a null argument is
            // wrapped in a new view model. A supplied view model is only reattached to this
            // project view model.
            if (demographicvm == null)
            {
                demographicvm = DemographicsViewModel.Create(
                    BasicDemographicProvider.CreateNew(null),
                    this.PermissionsManager,
                    this); 
            }
            else
            {
                demographicvm.ConnectToProjectVM(this);
            }

            // The project is created before ProjectFile is set. ProjectFile's setter retitles the
            // window with the utility file's name.
            this.Project = HbuProjectCreator.Create(file, attributes, demographicvm.DemographicProvider);
            this.ProjectFile = file;

            this.DemographicsVM = demographicvm;
            // Selecting the first exercise loads it, builds its scenario list and picks its
            // utility run. The notifications that follow refresh bindings the setter does not
            // raise itself.
            this.SelectedExerciseLabel = this.Project.ExerciseLabels.First();
            this.RaisePropertyChanged("ExerciseLabels");
            this.RaisePropertyChanged("SelectedExerciseLabel");
            this.RaisePropertyChanged("PrecisionLevel");
            // Needs Exercise, which the SelectedExerciseLabel assignment above just set.
            // UpdateUtilityRunSummaries reads Exercise.UtilityManager directly.
            this.UpdateUtilityRunSummaries();
            this.CurrencyOptions = this.GetCurrencyOptions();
            this.RaisePropertyChanged("CurrencyOptions");
            // Set explicitly so that closing or signing out prompts to save the new project.
            this.IsDirty = true;
        }

        /// <summary>
        /// Opens a .sim package. When licensing rejects it, the package is disposed and the method
        /// returns false. showlicensingerror only controls whether the refusal is explained in a
        /// message box. On success the package becomes the project, its exercise, scenarios and
        /// utility run are selected, all dirty flags are cleared, and the file is added to the
        /// recent list.
        /// </summary>
        internal bool LoadFromSimulatorPackageFile(string file, bool showlicensingerror = true)
        {
            UIServices.SetBusyState();

            // Cleared first so the SelectedExerciseLabel setter below does not write the current
            // scenario collection into a previous exercise before switching to the package's
            // exercise.
            this.Exercise = null;
            SimulatorArchive package = SimulatorArchive.Open(file);

            if (package.ClientLicense != null)
            {
                // A package with an embedded client license is refused only when all three checks
                // fail. If the license verifies, or a user is signed in, or the named product is
                // licensed, the package opens.
                if (!LicensingHelpers.VerifyClientLicense(package) && !LicensingHelpers.IsUserSignedIn && !LicensingHelpers.IsLicensedProduct("SIMS"))
                {
                    if (showlicensingerror)
                    {
                        MessageBox.Show("The package you wish to open does not have a valid license.  Please contact the consultant or individual who created it to get a new package.", "Invalid Package License", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    package.Dispose();
                    return false;
                }
            }
            else
            {
                // A package without a client license needs both a signed-in user and the licensed
                // product; failing either refuses it.
                if (!LicensingHelpers.IsUserSignedIn || !LicensingHelpers.IsLicensedProduct("SIMS"))
                {
                    if (showlicensingerror)
                    {
                        MessageBox.Show("The package you wish to open requires you to sign in to a Valletec Software Account with a valid simulation license.  Please sign in and try opening the package again.", "Sign In Required", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    package.Dispose();
                    return false;
                }
            }

            // Project is assigned before the branding and permission notifications because those
            // getters read it as a SimulatorArchive.
            this.Project = package;

            this.ProjectDataSource = ProjectDataSource.SimPackageFile;
            this.RaisePropertyChanged("BrandingImage");
            this.RaisePropertyChanged("BrandingColor");
            this.RaisePropertyChanged("PermissionsManager");
            // The demographics view model is created with the package's permissions manager, which
            // was just made available by assigning Project.
            this.DemographicsVM = DemographicsViewModel.Create(package.DemographicProvider, this.PermissionsManager, this);
            // Restores the exercise that was selected when the package was saved, falling back to
            // the first exercise.
            this.SelectedExerciseLabel = package.SelectedExerciseLabel ?? package.ExerciseLabels.First();
            this.UpdateUtilityRunSummaries();
            this.RaisePropertyChanged("ExerciseLabels");
            this.RaisePropertyChanged("SelectedExerciseLabel");
            this.RaisePropertyChanged("Scenarios");
            this.RaisePropertyChanged("SelectedScenario");
            this.RaisePropertyChanged("PrecisionLevel");
            this.CurrencyOptions = this.GetCurrencyOptions();
            this.RaisePropertyChanged("CurrencyOptions");

            // Loading sets dirty flags as a side effect. The SelectedExerciseLabel setter marks
            // the project dirty when the label changes from null, and SelectedUtilityRun does so
            // on its first assignment. These resets make a freshly opened package start clean.
            foreach (var scenario in this.Scenarios)
            {
                scenario.IsDirty = false;
            }
            this.IsDirty = false;

            // Set only after loading succeeds. The setter also retitles the window with the
            // package's file name.
            this.ProjectFile = file;

            // The file enters the recent list only after licensing has allowed the package to
            // open.
            MostRecentProjectManager.AddRecentProject(file);
            this.RaisePropertyChanged("RecentProjects");
            return true;
        }

        /// <summary>
        /// The setter is private: the title changes only through CreateNew, ProjectFile and
        /// CloseProject.
        /// </summary>
        public string WindowTitle
        {
            get { return this.windowtitle; }
            private set
            {
                this.windowtitle = value;
                this.RaisePropertyChanged("WindowTitle");
            }
        }

        /// <summary>
        /// Reads the licensing state on each access. The sign-in and sign-out handlers raise this
        /// property so the bindings read it again.
        /// </summary>
        public bool IsUserSignedIn
        {
            get
            {
                return LicensingHelpers.IsUserSignedIn;
            }
        }

        public ApplicationSettingsViewModel ApplicationSettings { get; set; }

        /// <summary>
        /// Branding exists only for .sim packages. For any other project, or when there is none,
        /// the getter returns null.
        /// </summary>
        public BitmapImage BrandingImage
        {
            get
            {
                if(this.Project != null && this.Project is SimulatorArchive)
                {
                    return (this.Project as SimulatorArchive).BrandingImage;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// A new brush is created on each read from the package's stored color. Other sources get
        /// black.
        /// </summary>
        public Brush BrandingColor
        {
            get
            {
                if(this.Project != null && this.Project is SimulatorArchive)
                {
                    return new SolidColorBrush((this.Project as SimulatorArchive).BrandingColor);
                }
                else
                {
                    return Brushes.Black;
                }
            }
        }

        public BasicCommand OpenProjectFolderCommand { get; private set; }
        /// <summary>
        /// Opens the folder that contains the project file in the shell. Nothing happens when
        /// ProjectFile is empty or the file no longer exists, since File.Exists is false in both
        /// cases.
        /// </summary>
        void OpenProjectFolder(object parameter)
        {
            if(System.IO.File.Exists(this.ProjectFile))
            {
                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(this.ProjectFile));
            }
        }


        /// <summary>
        /// Set once by CreateNew from its appmenuvisible argument.
        /// </summary>
        public Visibility AppMenuVisible { get; private set; }
        /// <summary>
        /// Built from the executing assembly's version on each access.
        /// </summary>
        public string VersionText
        {
            get
            {
                return "Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        /// <summary>
        /// The year comes from the local clock at the time the binding reads the property.
        /// </summary>
        public string CopyrightNotice
        {
            get
            {
                return string.Format("Copyright © {0} Valletec Software, Inc.  All Rights Reserved", DateTime.Now.Year);
            }
        }
        
        /// <summary>
        /// Set by SaveProject when the user cancels the save prompt or dismisses the save dialog.
        /// CloseProject leaves the project open while it is true, and SaveProject resets it to
        /// false at the start of each call.
        /// </summary>
        public bool CancelViewClosing
        {
            get;
            private set;
        }
        public BasicCommand CloseWindowCommand { get; private set; }
        /// <summary>
        /// Closes the window passed as the parameter, or the application's main window when the
        /// parameter is not a Window.
        /// </summary>
        void CloseWindow(object parameter)
        {
            Window window = parameter as Window;
            if (window == null)
            {
                window = System.Windows.Application.Current.MainWindow;
            }
            window.Close();
        }

        public BasicCommand SignInCommand { get; private set; }
        /// <summary>
        /// Passes the calling window as owner when the parameter is one; otherwise null is handed
        /// to the sign-in routine.
        /// </summary>
        void SignIn(object o)
        {
            LicensingHelpers.SignIn(o as Window);
        }

        /// <summary>
        /// UpdateUtilityRunSummaries replaces this collection as a whole rather than editing it in
        /// place, so the bindings see a single property change per rebuild.
        /// </summary>
        private ObservableCollection<UtilityRunSummaryInfo> utilityrunsummaries = new ObservableCollection<UtilityRunSummaryInfo>();
        public ObservableCollection<UtilityRunSummaryInfo> UtilityRunSummaries
        {
            get { return this.utilityrunsummaries; }
            set
            {
                this.utilityrunsummaries = value;
                this.RaisePropertyChanged("UtilityRunSummaries");
            }
        }
        /// <summary>
        /// Shows the delete button only while the current exercise has two or more runs, so the
        /// last remaining run cannot be deleted from the view. With a single run, or with no
        /// exercise, it is collapsed. UpdateUtilityRunSummaries raises it after each rebuild.
        /// </summary>
        public Visibility DeleteUtilityRunButtonVisibility
        {
            get
            {
                if(this.UtilityRunLabels!=null && this.UtilityRunLabels.Count() > 1)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Rebuilds the per-run summary shown in the project data view and requires Exercise to be
        /// set. Each run from the exercise's utility manager is fetched and described as pairs of
        /// caption and value text. Individual-level runs also report their respondent count.
        /// Aggregate runs report only what their attribute model gives. Any other utility type
        /// throws out of the method.
        /// </summary>
        public void UpdateUtilityRunSummaries()
        {
            ObservableCollection<UtilityRunSummaryInfo> summaries = new ObservableCollection<UtilityRunSummaryInfo>();

            foreach(var runlabel in this.Exercise.UtilityManager.RunLabels)
            {
                var run = this.Exercise.UtilityManager.GetRun(runlabel);
                try
                {
                    // Keys are the display captions and values the text shown beside them.
                    var summary = new Dictionary<string, string>();
                    summary.Add("Parameter Count", run.UtilityCount.ToString());
                    IAttributeModel attmodel = null;
                    if(run.UtilityType == UtilityType.IndividualLevel)
                    {
                        var iu = run as IIndividualUtilities;
                        summary.Add("Respondent Count", iu.RespondentCount.ToString());

                        attmodel = iu.GetAttributeModel();
                    }
                    else if(run.UtilityType == UtilityType.Aggregate)
                    {
                        var au = run as IAggregateUtilities;
                        attmodel = au.GetAttributeModel();
                    }
                    else
                    {
                        throw new Exception("Unsupported utility type");
                    }

                    if(attmodel != null)
                    {
                        // Counts attributes per coding method. Three attributes sharing one method
                        // and one using another give two entries, with counts 3 and 1. Each entry
                        // is captioned with the method's description followed by " Attributes".
                        Dictionary<AttributeCodingMethod, int> dicCounts = new Dictionary<AttributeCodingMethod, int>();
                        for(int a=0; a<attmodel.AttributeCount; ++a)
                        {
                            var codingmethod = attmodel.GetAttributeCodingMethod(a);
                            if (!dicCounts.ContainsKey(codingmethod))
                            {
                                dicCounts.Add(codingmethod, 1);
                            }
                            else
                            {
                                dicCounts[codingmethod] += 1;
                            }
                        }

                        foreach(var kv in dicCounts)
                        {
                            summary.Add(kv.Key.ToDescription()+" Attributes", kv.Value.ToString());
                        }

                        // Interactions are listed only when the model has at least one.
                        if(attmodel.InteractionCount > 0)
                        {
                            summary.Add("Interaction Count", attmodel.InteractionCount.ToString());
                        }
                    }

                    summaries.Add(UtilityRunSummaryInfo.Create(runlabel, summary));
                }
                finally
                {
                    // The finally block runs on every exit, so runs are disposed even when
                    // building the summary throws.
                    if(run != null && run is IDisposable)
                    {
                        run.Dispose();
                    }
                }
            }

            // Assigning the new collection raises UtilityRunSummaries through the setter.
            this.UtilityRunSummaries = summaries;

            this.RaisePropertyChanged("DeleteUtilityRunButtonVisibility");
        }
        /// <summary>
        /// Immutable pairing of a run label with its caption-to-value summary, built only through
        /// Create. DeleteUtilityRun locates one by reference with IndexOf.
        /// </summary>
        public class UtilityRunSummaryInfo
        {
            private UtilityRunSummaryInfo()
            {

            }

            public string RunLabel { get; private set; }
            public Dictionary<string, string> RunSummary { get; private set; }

            public static UtilityRunSummaryInfo Create(string runlabel, Dictionary<string, string> summary)
            {
                return new UtilityRunSummaryInfo
                {
                    RunLabel = runlabel,
                    RunSummary = summary
                };
            }
        }

        public BasicCommand AddUtilityRunCommand { get; private set; }
        /// <summary>
        /// Imports another legacy utility file as a new run of the current exercise. It reads the
        /// file, applies an optional .val companion for attribute labels and level values, and
        /// checks compatibility with the exercise's attributes. The user may accept mismatching
        /// level labels or values. The run is then added under a unique label and selected. Errors
        /// are shown in a message box, and the finally block disposes the provider and refreshes
        /// the run bindings on every exit, including the early returns.
        /// </summary>
        void AddUtilityRun(object parameter)
        {
            OpenFileDialog ofd = new OpenFileDialog
            {
                Title = "Select Utility File",
                DefaultExt = ".hbu",
                Filter = SimulatorApp.NewFileFilter
            };

            if (ofd.ShowDialog() == true)
            {
                UIServices.SetBusyState();

                if (File.Exists(ofd.FileName))
                {
                    LegacyUtilityFileDataProvider hbuext = null;

                    try
                    {
                        hbuext = LegacyUtilityFileDataProvider.Open(ofd.FileName);
                        // Seeds the label manager with the existing run labels so the new run's
                        // label, taken from the file name without its extension, is made distinct
                        // from them. Importing run.hbu while a run labelled "run" exists gives the
                        // new run a different label from Uniqueify.
                        UniqueLabelManager ulm = new UniqueLabelManager();
                        ulm.AddRange(this.UtilityRunLabels, true);
                        string runlabel = ulm.Uniqueify(Path.GetFileNameWithoutExtension(ofd.FileName));

                        //Attribute Data
                        IAttributeInfo attdata = hbuext.GetAttributeModel();
                        // The .val companion must sit beside the utility file with the same base
                        // name: study.hbu looks for study plus
                        // LegacyLevelValuesFileInfo.FileExtension in the same folder.
                        string valFile = Path.ChangeExtension(ofd.FileName, LegacyLevelValuesFileInfo.FileExtension);
                        if (File.Exists(valFile))
                        {
                            LegacyLevelValuesFileReader val = new LegacyLevelValuesFileReader(valFile);

                            // The .val data is used only if it has one entry per attribute, each
                            // attribute's level count matches, and no two attribute labels are
                            // equal ignoring case. "Price" and "price" count as duplicates.
                            bool valCompatible = attdata.AttributeCount == val.LevelValues.Length;
                            if (valCompatible)
                            {
                                //Make sure this is a valid set
                                for (int i = 0; i < attdata.AttributeCount; i++)
                                {
                                    if (attdata.GetAttributeLevelCount(i) != val.LevelValues[i].Length)
                                        valCompatible = false;
                                    // The inner loop stops as soon as a problem is found, but the
                                    // outer loop keeps going. Once valCompatible is false, nothing
                                    // sets it back.
                                    for (int j = i + 1; j < attdata.AttributeCount && valCompatible; j++)
                                    {
                                        if(String.Compare(val.AttributeLabels[i], val.AttributeLabels[j], true) == 0)
                                            valCompatible = false;
                                    }
                                }
                            }

                            // With a valid .val, its attribute labels and every level value
                            // replace what the utility file provided, position by position.
                            if (valCompatible)
                            {
                                //All levels are guaranteed to be complete
                                for (int i = 0; i < attdata.AttributeCount; i++)
                                {
                                    attdata.SetAttributeLabel(i, val.AttributeLabels[i]);
                                    for (int j = 0; j < attdata.GetAttributeLevelCount(i); j++) attdata.SetAttributeLevelValue(i, j, val.LevelValues[i][j]);
                                }
                            }
                        }
                        else
                        {
                            //Use default labels
                            for (int i = 0; i < attdata.AttributeCount; i++)
                            {
                                // Without a .val file, attributes get generic labels numbered from
                                // one: index 0 becomes "Attribute1" and index 2 becomes
                                // "Attribute3". An incompatible .val leaves the utility file's own
                                // labels in place.
                                attdata.SetAttributeLabel(i, "Attribute" + (i + 1));
                            }
                        }

                        // AreCompatible fills these with the indices of attributes whose level
                        // labels or level values differ from the current exercise. A false return
                        // means the run cannot be used at all.
                        int[] labelmismatch = null;
                        int[] valuemismatch = null;
                        bool attinfocompat = attdata.AreCompatible(this.AttributeInfo, ref labelmismatch, ref valuemismatch);
                        // An incompatible run is explained in its own window and abandoned. The
                        // return still passes through the finally block, so the provider is
                        // disposed and nothing is added.
                        if(!attinfocompat)
                        {
                            WindowViewLoadService.ShowWindow(new IncompatibleUtilityRunViewModel(this.AttributeInfo, attdata), true, (parameter as Window));
                            return;
                        }

                        // Label differences are optional. The user sees the current and proposed
                        // labels side by side and decides whether the exercise adopts the new
                        // ones.
                        if(labelmismatch!=null && labelmismatch.Length>0)
                        {
                            LevelLabelsAndValuesOverrideViewModel vm = new LevelLabelsAndValuesOverrideViewModel
                            {
                                TitleText = "Level Label Mismatches",
                                HeaderText = "However, the new level labels from the imported utility run do not match your current level labels.",
                                PromptText = "Would you like to use the new labels?",
                                ExtraNoteText = "If you apply the new labels, you will need to update your existing scenarios with the new labels."
                            };

                            ObservableCollection<LevelLabelsAndValuesOverrideViewModel.ValuesViewModel> lst = new ObservableCollection<LevelLabelsAndValuesOverrideViewModel.ValuesViewModel>();
                            foreach (var mm in labelmismatch)
                            {
                                LevelLabelsAndValuesOverrideViewModel.ValuesViewModel vvm = new LevelLabelsAndValuesOverrideViewModel.ValuesViewModel();
                                var exlabels = this.AttributeInfo.GetAttributeLevelLabels(mm).ToList();
                                var urlabels = attdata.GetAttributeLevelLabels(mm).ToList();

                                // Collects the level positions whose labels already agree; those
                                // are drawn gray and the differing ones black. Current Low, Med,
                                // High against new Low, Medium, High marks positions 0 and 2 gray
                                // and position 1 black.
                                List<int> indices = new List<int>();
                                for (int l = 0; l < exlabels.Count; l++)
                                {
                                    if (exlabels[l] == urlabels[l])
                                    {
                                        indices.Add(l);
                                    }
                                }

                                Dictionary<string, Brush> current = new Dictionary<string, Brush>();
                                Dictionary<string, Brush> proposed = new Dictionary<string, Brush>();
                                for (int l = 0; l < exlabels.Count; l++)
                                {
                                    // Level labels are dictionary keys, so a duplicate label
                                    // within one attribute makes Add throw. That error is replaced
                                    // by a message naming the likely cause, which the outer catch
                                    // shows.
                                    try
                                    {
                                        current.Add(exlabels[l], indices.Contains(l) ? Brushes.Gray : Brushes.Black);
                                        proposed.Add(urlabels[l], indices.Contains(l) ? Brushes.Gray : Brushes.Black);
                                    }
                                    catch(ArgumentException)
                                    {
                                        throw new ArgumentException("An error occurred importing the utilities.  There may be a duplicate level label within the same attribute.");
                                    }
                                }
                                vvm.AttributeLabel = this.AttributeInfo.GetAttributeLabel(mm);
                                vvm.CurrentValues = current;
                                vvm.ProposedValues = proposed;
                                vvm.CurrentValuesHeaderText = "Current Labels";
                                vvm.ProposedValuesHeaderText = "New Labels";
                                lst.Add(vvm);
                            }
                            vm.ValuesInfo = lst;
                            WindowViewLoadService.ShowWindow(vm, true, (parameter as Window));

                            // Applying rewrites the current exercise's level labels in place.
                            // Existing scenarios are not changed here, as the dialog's note tells
                            // the user.
                            if (vm.ShouldApply)
                            {
                                this.ReplaceLevelLabels(labelmismatch, attdata);
                            }
                        }

                        // Value differences get the same treatment. Values are compared as text
                        // formatted without scientific notation in the current culture, so two
                        // doubles that format identically count as equal.
                        if(valuemismatch!=null && valuemismatch.Length>0)
                        {
                            LevelLabelsAndValuesOverrideViewModel vm = new LevelLabelsAndValuesOverrideViewModel
                            {
                                TitleText = "Level Value Mismatches",
                                HeaderText = "However, the new level values from the imported utility run do not match your current level values.",
                                PromptText = "Would you like to use the new values?",
                                ExtraNoteText = "If you apply the new values, you will need to update your existing scenarios with the new values."
                            };

                            ObservableCollection<LevelLabelsAndValuesOverrideViewModel.ValuesViewModel> lst = new ObservableCollection<LevelLabelsAndValuesOverrideViewModel.ValuesViewModel>();
                            foreach (var mm in valuemismatch)
                            {
                                LevelLabelsAndValuesOverrideViewModel.ValuesViewModel vvm = new LevelLabelsAndValuesOverrideViewModel.ValuesViewModel();
                                // Both sides call GetAttributeLevelValues with false, so the
                                // current and proposed values are read in the same form.
                                var exvalues = this.AttributeInfo.GetAttributeLevelValues(mm, false).Select(v => v.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture)).ToList();
                                var urvalues = attdata.GetAttributeLevelValues(mm, false).Select(v => v.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture)).ToList();

                                List<int> indices = new List<int>();
                                for (int v = 0; v < exvalues.Count; v++)
                                {
                                    if (exvalues[v] == urvalues[v])
                                    {
                                        indices.Add(v);
                                    }
                                }

                                Dictionary<string, Brush> current = new Dictionary<string, Brush>();
                                Dictionary<string, Brush> proposed = new Dictionary<string, Brush>();
                                for (int v = 0; v < exvalues.Count; v++)
                                {
                                    current.Add(exvalues[v], indices.Contains(v) ? Brushes.Gray : Brushes.Black);
                                    proposed.Add(urvalues[v], indices.Contains(v) ? Brushes.Gray : Brushes.Black);
                                }
                                vvm.AttributeLabel = this.AttributeInfo.GetAttributeLabel(mm);
                                vvm.CurrentValues = current;
                                vvm.ProposedValues = proposed;

                                // Unlike the label dialog, the value dialog also receives the
                                // current level labels to show beside the values.
                                vvm.CurrentLabels = this.AttributeInfo.GetAttributeLevelLabels(mm);
                                vvm.CurrentValuesHeaderText = "Current Values";
                                vvm.ProposedValuesHeaderText = "New Values";
                                lst.Add(vvm);
                            }
                            vm.ValuesInfo = lst;
                            WindowViewLoadService.ShowWindow(vm, true, (parameter as Window));

                            if (vm.ShouldApply)
                            {
                                // ReplaceLevelValues writes the imported run's raw double values,
                                // not the formatted text shown in the dialog.
                                this.ReplaceLevelValues(valuemismatch, attdata);
                            }
                        }

                        // The exercise's utility manager decides how the run is stored: one type
                        // for projects built from legacy utility files, another for .sim packages.
                        // If the manager is neither type, the run is not added, although the
                        // summaries are still rebuilt.
                        var hbuman = this.Exercise.UtilityManager as HbuUtilityManager;
                        if (hbuman != null)
                        {
                            hbuman.Add(hbuext, runlabel);
                        }
                        else
                        {
                            var sim = this.Exercise.UtilityManager as SimulatorArchive.UtilityRunManagerSource;
                            if (sim != null)
                            {
                                sim.Add(hbuext, runlabel);
                            }
                        }

                        // The summaries are rebuilt before the new label is selected. Setting
                        // SelectedUtilityRun records it for this exercise, passes it to the
                        // utility manager and marks the project dirty.
                        this.UpdateUtilityRunSummaries();
                        this.SelectedUtilityRun = runlabel;
                        this.IsDirty = true;
                        return;
                    }
                    catch (Exception exception)
                    {
                        // Any failure, including the duplicate-label error above, is shown to the
                        // user instead of propagating out of the command.
                        MessageBox.Show((parameter as Window), exception.Message, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Information); ;
                    }
                    finally
                    {
                        if (hbuext != null && hbuext is IDisposable) (hbuext as IDisposable).Dispose();

                        this.RaisePropertyChanged("ShowDemographicDataTab");
                        this.RaisePropertyChanged("UtilityRunSummaries");
                        this.RaisePropertyChanged("UtilityRunLabels");
                        this.RaisePropertyChanged("SelectedUtilityRun");
                    }
                }
            }
        }

        /// <summary>
        /// For each mismatched attribute index, overwrites every level label of the current
        /// exercise with the imported label at the same position. The number of levels is taken
        /// from the current exercise. Used only after the user accepts the label dialog.
        /// </summary>
        void ReplaceLevelLabels(int[] labelmismatches, IAttributeInfo newAttInfo)
        {
            for (int i = 0; i < labelmismatches.Length; i++)
            {
                int mm = labelmismatches[i];
                List<string> exlabels = this.Exercise.AttributeInfo.GetAttributeLevelLabels(mm).ToList();
                List<string> urlabels = newAttInfo.GetAttributeLevelLabels(mm).ToList();

                for (int lev = 0; lev < exlabels.Count; lev++)
                {
                    this.Exercise.AttributeInfo.SetAttributeLevelLabel(mm, lev, urlabels[lev]);
                }
            }
        }
        /// <summary>
        /// Same as ReplaceLevelLabels but for numeric level values. Both sides are read with the
        /// same false argument, so the positions line up.
        /// </summary>
        void ReplaceLevelValues(int[] valuemismatches, IAttributeInfo newAttInfo)
        {
            for (int i = 0; i < valuemismatches.Length; i++)
            {
                int mm = valuemismatches[i];
                List<double> exvalues = this.Exercise.AttributeInfo.GetAttributeLevelValues(mm, false).ToList();
                List<double> urvalues = newAttInfo.GetAttributeLevelValues(mm, false).ToList();

                for (int lev = 0; lev < exvalues.Count; lev++)
                {
                    this.Exercise.AttributeInfo.SetAttributeLevelValue(mm, lev, urvalues[lev]);
                }
            }
        }

        public BasicCommand DeleteUtilityRunCommand { get; private set; }
        /// <summary>
        /// Command parameter bundle: the summary row to delete and the ribbon window that owns the
        /// confirmation box.
        /// </summary>
        public class DeleteUtilityRunInfo
        {
            public UtilityRunSummaryInfo RunInfo { get; set; }
            public XamRibbonWindow Window { get; set; }
        }      
        /// <summary>
        /// Deletes a utility run after a Yes/No confirmation. The parameter must be a
        /// DeleteUtilityRunInfo; the direct cast throws for anything else. The run is removed from
        /// whichever utility manager type the exercise uses, the selection is moved if needed, and
        /// then the summaries are rebuilt and the project is marked dirty.
        /// </summary>
        void DeleteUtilityRun(object parameter)
        {
            var param = (DeleteUtilityRunInfo)parameter;
            var summary = param.RunInfo;
            if(MessageBox.Show(param.Window, string.Format("Are you sure you want to delete this utility run ({0})?", summary.RunLabel), SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
            {
                return;
            }

            // The package-backed manager is tried first, then the legacy-file one. If the manager
            // is neither type, nothing is removed, yet the rest of the method still runs.
            var sim = this.Exercise.UtilityManager as SimulatorArchive.UtilityRunManagerSource;
            if(sim != null)
            {
                sim.Remove(summary.RunLabel);
            }
            else
            {
                var hbu = this.Exercise.UtilityManager as HbuUtilityManager;
                if(hbu != null)
                {
                    hbu.Remove(summary.RunLabel);
                }
            }

            // If the deleted run was selected, selection moves to the previous run, or to the next
            // run when the deleted run was first. For runs [A, B, C], deleting B selects A and
            // deleting A selects B. The lookup uses the summaries from before the rebuild below;
            // a run can only be deleted while there are at least two.
            if(this.SelectedUtilityRun == summary.RunLabel)
            {
                int idx = this.UtilityRunSummaries.IndexOf(summary);
                this.SelectedUtilityRun = this.UtilityRunSummaries[idx > 0 ? idx - 1 : 1].RunLabel;
                this.RaisePropertyChanged("SelectedUtilityRun");
            }

            // Rebuilding after the selection change refreshes the list so the deleted run
            // disappears from the summaries and from UtilityRunLabels.
            this.UpdateUtilityRunSummaries();
            this.RaisePropertyChanged("UtilityRunLabels");
            this.IsDirty = true;
        }


        /// <summary>
        /// Index of the selected tab in the project data view; CloseProject sets it back to 0.
        /// </summary>
        private int projectdataselectedtabidx = 0;
        public int ProjectDataSelectedTabIdx
        {
            get { return this.projectdataselectedtabidx; }
            set
            {
                this.projectdataselectedtabidx = value;
                this.RaisePropertyChanged("ProjectDataSelectedTabIdx");
            }
        }


        /// <summary>
        /// Holds the new-project wizard's state. CreateNewProject reads its file, attribute and
        /// demographics choices and then calls Clear.
        /// </summary>
        public NewProjectInfoViewModel NewProjectVM { get; private set; }
        /// <summary>
        /// Runs the two-step new-project wizard. Step 0 picks and validates a legacy utility file;
        /// step 1 optionally adds a demographics CSV. It keeps the loaded utility provider, the
        /// editable attribute view model and the demographics view model until CreateNewProject
        /// uses them. ErrorMessage and HasErrors combine both steps' problems, and CreateNewProject
        /// stays disabled while either step reports one.
        /// </summary>
        public class NewProjectInfoViewModel : ViewModelBase
        {
            /// <summary>
            /// The owning project view model, set only by Create. It supplies default folders,
            /// locale and permissions.
            /// </summary>
            private ProjectViewModel projectvm;
            private NewProjectInfoViewModel()
            {
                this.BrowseUtilitiesCommand = new BasicCommand(this.BrowseUtilities);
                this.MoveToDemographicsStepCommand = new BasicCommand(this.MoveToDemographicsStep, this.CanMoveToDemographicsStep);
                this.MoveToUtilityFileStepCommand = new BasicCommand(this.MoveToUtilityFileStep);
                this.BrowseDemographicsCommand = new BasicCommand(this.BrowseDemographics);
                this.ClearDemographicsFileCommand = new BasicCommand(this.ClearDemographicsFile, o => this.HasSelectedDemographicsFile);
            }
            public static NewProjectInfoViewModel Create(ProjectViewModel projectvm)
            {
                return new NewProjectInfoViewModel { projectvm = projectvm };
            }

            /// <summary>
            /// Resets the wizard after a project is created. It disposes the utility provider when
            /// it is disposable, drops the attribute and demographics view models, and returns to
            /// step 0. ErrorMessage is raised, which now reports the prompt to specify a utility
            /// file.
            /// </summary>
            public void Clear()
            {
                this.UtilitiesFile = string.Empty;
                if(this.UtilitiesProvider != null)
                {
                    if(this.UtilitiesProvider is IDisposable)
                    {
                        this.UtilitiesProvider.Dispose();
                    }
                    this.UtilitiesProvider = null;
                }
                this.AttributeInfoVM = null;
                this.HasDefaultAttributeLabels = false;
                this.RespondentCountReport = string.Empty;
                this.WizardStepIdx = 0;
                this.DemographicsFile = string.Empty;
                this.DemographicsVM = null;
                this.RaisePropertyChanged("ErrorMessage");
            }

            /// <summary>
            /// Called by CreateNewProject before the project is built, so demographics the user
            /// left out do not reach the project.
            /// </summary>
            internal void RemoveUnincludedDemographics()
            {
                if(this.DemographicsVM != null)
                {
                    this.DemographicsVM.RemoveUnincludedDemographics();
                }
            }


            private string utilitiesfile = string.Empty;

            public BasicCommand BrowseUtilitiesCommand { get; private set; }
            /// <summary>
            /// Loads the chosen legacy utility file and prepares its attribute model for review.
            /// First it finds the attributes whose levels must come from a .val file. A compatible
            /// .val then supplies labels and values. Without one, any such attribute makes the file
            /// unusable and it is rejected with an explanatory error. On success the respondent
            /// count and an attribute view model are published. Failures are shown in a message
            /// box, and ErrorMessage is refreshed either way.
            /// </summary>
            void BrowseUtilities(object parameter)
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Title = "Select Utility File",
                    DefaultExt = LegacyUtilitiesFileInfo.HbuFileExtension,
                    Filter = SimulatorApp.NewFileFilter,
                    InitialDirectory = this.projectvm.ApplicationSettings.DefaultNewProjectDirectory
                };

                if (ofd.ShowDialog() == true)
                {
                    UIServices.SetBusyState();

                    // Recorded before loading. The user-specified-attribute errors below set it
                    // back to null.
                    this.UtilitiesFile = ofd.FileName;
                    if (File.Exists(this.UtilitiesFile))
                    {
                        try
                        {
                            var hbuext = LegacyUtilityFileDataProvider.Open(this.UtilitiesFile);
                            IAttributeModel attributes = hbuext.GetAttributeModel();
                            // Kept for the demographics step, which hands it to
                            // DemographicsViewModel.CreateForNewProject. Clear disposes it.
                            this.UtilitiesProvider = hbuext;

                            List<int> atts_user_added = new List<int>();
                            for(int i=0; i<attributes.AttributeCount; ++i)
                            {
                                // An attribute needs .val levels when its coding is
                                // user-specified, or when it is continuous but the file gave it no
                                // levels.
                                if(attributes.GetAttributeCodingMethod(i) == AttributeCodingMethod.UserSpecified 
                                    || (attributes.GetAttributeCodingMethod(i) == AttributeCodingMethod.Continuous && attributes.GetAttributeLevelCount(i) == 0))
                                {
                                    atts_user_added.Add(i);
                                }
                            }

                            string valFile = Path.ChangeExtension(this.UtilitiesFile, LegacyLevelValuesFileInfo.FileExtension);
                            if (File.Exists(valFile))
                            {
                                LegacyLevelValuesFileReader val = new LegacyLevelValuesFileReader(valFile);

                                bool valCompatible = attributes.AttributeCount == val.LevelValues.Length;
                                if (valCompatible)
                                {
                                    //Make sure this is a valid set
                                    for (int i = 0; i < attributes.AttributeCount; i++)
                                    {
                                        // Attributes that take their levels from the .val are
                                        // exempt from the level-count match, since the file's own
                                        // levels for them are not used.
                                        if (!atts_user_added.Contains(i) && attributes.GetAttributeLevelCount(i) != val.LevelValues[i].Length)
                                            valCompatible = false;
                                        for (int j = i + 1; j < attributes.AttributeCount && valCompatible; j++)
                                        {
                                            if (String.Compare(val.AttributeLabels[i], val.AttributeLabels[j], true) == 0)
                                                valCompatible = false;
                                        }
                                    }
                                }

                                if (valCompatible)
                                {                                    
                                    //All levels are guaranteed to be complete
                                    for (int i = 0; i < attributes.AttributeCount; i++)
                                    {
                                        attributes.SetAttributeLabel(i, val.AttributeLabels[i]);
                                        // For these attributes, two levels are added: the smallest
                                        // and the largest .val value, each labelled with its text
                                        // in the current culture. Values 5, 1 and 10 give levels
                                        // labelled "1" and "10" with values 1 and 10.
                                        if(atts_user_added.Contains(i))
                                        {
                                            //fixup the default levels added by the legacy utility file provider
                                            var min_lvl = val.LevelValues[i].Min();
                                            var max_lvl = val.LevelValues[i].Max();
                                            attributes.AddAttributeLevel(i, min_lvl.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture), min_lvl);
                                            attributes.AddAttributeLevel(i, max_lvl.NoScientificNotation(SimulatorApp.AppSettings.CurrentCulture), max_lvl);
                                        }
                                        else
                                        {
                                            // Ordinary attributes keep their levels and take each
                                            // level value from the .val by position.
                                            for (int j = 0; j < attributes.GetAttributeLevelCount(i); j++) attributes.SetAttributeLevelValue(i, j, val.LevelValues[i][j]);
                                        }
                                    }
                                }
                                else if(atts_user_added.Count > 0)
                                {
                                    var msg = string.Format("The utilities file '{0}' contains one or more user-specified attributes.  In order to use this within the simulator, a compatible .val file must be present.  This file can be created Valletec Software products such as CBC/HB.  For more information, please contact Valletec Software.", this.UtilitiesFile);
                                    this.UtilitiesFile = null;
                                    this.AttributeInfoVM = null;
                                    throw new Exception(msg);
                                }

                                // A .val file was present, so the labels are not marked as
                                // defaults, even when an incompatible .val was ignored.
                                this.HasDefaultAttributeLabels = false;
                            }
                            else
                            {
                                if(atts_user_added.Count > 0)
                                {
                                    var msg = string.Format("The utilities file '{0}' contains one or more user-specified attributes.  In order to use this within the simulator, a compatible .val file must be present.  This file can be created Valletec Software products such as CBC/HB.  For more information, please contact Valletec Software.", this.UtilitiesFile);
                                    this.UtilitiesFile = null;
                                    this.AttributeInfoVM = null;
                                    throw new Exception(msg);
                                }
                                // With no .val at all, the attribute labels are whatever the
                                // provider produced, and this flag records that.
                                this.HasDefaultAttributeLabels = true;
                            }

                            this.RespondentCountReport = "Respondent Count: " + hbuext.RespondentCount.ToString();
                            // Created last, because its presence is what UtilityErrors checks to
                            // decide whether the file loaded.
                            this.AttributeInfoVM = AttributeInfoViewModel.CreateForFileMenu(attributes);
                            
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show((parameter as Window), exception.Message, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Information); ;
                        }
                        finally
                        {
                            this.RaisePropertyChanged("ErrorMessage");
                        }
                    }
                }
            }
            /// <summary>
            /// Raises change notifications, including HasSelectedUtilitiesFile, only when the value
            /// actually changes.
            /// </summary>
            public string UtilitiesFile
            {
                get { return this.utilitiesfile; }
                private set
                {
                    if (value != this.utilitiesfile)
                    {
                        this.utilitiesfile = value;
                        this.RaisePropertyChanged("UtilitiesFile");
                        this.RaisePropertyChanged("HasSelectedUtilitiesFile");
                    }
                }
            }
            public bool HasSelectedUtilitiesFile
            {
                get { return !string.IsNullOrEmpty(this.UtilitiesFile); }
            }

            public IUtilityDataProvider UtilitiesProvider
            {
                get;
                private set;
            }
            

            private AttributeInfoViewModel attributeinfovm = null;
            public AttributeInfoViewModel AttributeInfoVM
            {
                get { return this.attributeinfovm; }
                set
                {
                    this.attributeinfovm = value;
                    this.RaisePropertyChanged("AttributeInfoVM");
                }
            }

            private bool hasdefaultattributelabels = false;
            public bool HasDefaultAttributeLabels
            {
                get { return this.hasdefaultattributelabels; }
                set
                {
                    this.hasdefaultattributelabels = value;
                    this.RaisePropertyChanged("HasDefaultAttributeLabels");
                }
            }

            private string respondentcountreport = string.Empty;
            public string RespondentCountReport
            {
                get { return this.respondentcountreport; }
                set
                {
                    this.respondentcountreport = value;
                    this.RaisePropertyChanged("RespondentCountReport");
                }
            }





            private int wizardstepidx = 0;
            /// <summary>
            /// Current wizard step: 0 for the utility file, 1 for demographics. Setting it also
            /// raises the two button-visibility properties derived from it.
            /// </summary>
            public int WizardStepIdx
            {
                get { return this.wizardstepidx; }
                set
                {
                    this.wizardstepidx = value;
                    this.RaisePropertyChanged("WizardStepIdx");
                    this.RaisePropertyChanged("ShowDemographicsStepButton");
                    this.RaisePropertyChanged("ShowBackButton");
                }
            }
            /// <summary>
            /// The forward button shows only on step 0, and the back button only beyond it.
            /// </summary>
            public bool ShowDemographicsStepButton
            {
                get { return this.WizardStepIdx == 0; }
            }
            public bool ShowBackButton
            {
                get { return this.WizardStepIdx > 0; }
            }

            /// <summary>
            /// Returns the first utility-step problem, checked in this order: no file chosen, no
            /// attribute view model because the file failed to load, or the attribute view model's
            /// save command being disabled, in which case its ErrorText is used. An empty string
            /// means the step is valid.
            /// </summary>
            string UtilityErrors
            {
                get
                {
                    string errors = string.Empty;

                    if(!this.HasSelectedUtilitiesFile)
                    {
                        errors = "Please specify a utility file to import a utility run.";
                    }
                    else if(this.AttributeInfoVM == null)
                    {
                        errors = "There were errors in your utility file.";
                    }
                    else if(!this.AttributeInfoVM.CloseWindowSaveCommand.CanExecute(null))
                    {
                        errors = this.AttributeInfoVM.ErrorText;
                    }

                    return errors;
                }
            }
            private string demographicsfile = string.Empty;
            public BasicCommand MoveToDemographicsStepCommand { get; private set; }
            void MoveToDemographicsStep(object parameter)
            {
                this.WizardStepIdx = 1;
            }
            /// <summary>
            /// Besides answering CanExecute, this raises ErrorMessage, so the displayed error
            /// refreshes whenever the command's enablement is queried again.
            /// </summary>
            bool CanMoveToDemographicsStep(object parameter)
            {
                this.RaisePropertyChanged("ErrorMessage");
                return string.IsNullOrEmpty(this.UtilityErrors);
            }

            public BasicCommand MoveToUtilityFileStepCommand { get; private set; }
            void MoveToUtilityFileStep(object parameter)
            {
                this.WizardStepIdx = 0;
            }

            public string DemographicsFile
            {
                get { return this.demographicsfile; }
                private set
                {
                    this.demographicsfile = value;
                    this.RaisePropertyChanged("DemographicsFile");
                    this.RaisePropertyChanged("HasSelectedDemographicsFile");
                }
            }
            public bool HasSelectedDemographicsFile
            {
                get { return !string.IsNullOrEmpty(this.DemographicsFile); }
            }
            DemographicsViewModel demographicsvm = null;
            public DemographicsViewModel DemographicsVM
            {
                get { return this.demographicsvm; }
                private set
                {
                    this.demographicsvm = value;
                    this.RaisePropertyChanged("DemographicsVM");
                }
            }
            /// <summary>
            /// Reports the demographics view model's Error only when a file is chosen and loaded.
            /// Skipping the demographics step gives no error.
            /// </summary>
            string DemographicsErrors
            {
                get
                {
                    if(this.HasSelectedDemographicsFile && this.DemographicsVM != null)
                    {
                        return this.DemographicsVM.Error;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Utility errors take precedence over demographics errors, so at most one message is
            /// shown. Reading this property also raises HasErrors.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    this.RaisePropertyChanged("HasErrors");
                    if (!string.IsNullOrEmpty(this.UtilityErrors))
                    {
                        return this.UtilityErrors;
                    }
                    else if(!string.IsNullOrEmpty(this.DemographicsErrors))
                    {
                        return this.DemographicsErrors;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            /// <summary>
            /// True whenever ErrorMessage is non-empty; CanCreateNewProject negates it.
            /// </summary>
            public bool HasErrors
            {
                get
                {
                    string errors = this.ErrorMessage;
                    if(!string.IsNullOrEmpty(errors))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            public BasicCommand BrowseDemographicsCommand { get; private set; }
            /// <summary>
            /// Loads a demographics CSV for the new project, with the dialog starting in the
            /// utility file's folder. A .labels file with the same base name is read if present; a
            /// failure to read it is passed on as text rather than stopping the load. The CSV is
            /// loaded with the application locale and reports progress to a progress window owned
            /// by the calling window. Cancelling in that window, or any error, clears the
            /// selection.
            /// </summary>
            void BrowseDemographics(object parameter)
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Title = "Select Demographics File",
                    DefaultExt = ".csv",
                    Filter = SimulatorApp.CSVFileFilter,
                    InitialDirectory = Path.GetDirectoryName(this.UtilitiesFile)
                };

                if (ofd.ShowDialog() == true)
                {
                    UIServices.SetBusyState();

                    this.DemographicsFile = ofd.FileName;
                    var window = parameter as Window;
                    // Created before the try block so the finally block can end and close it on
                    // every exit.
                    ProgressWindow progresswnd = new ProgressWindow
                    {
                        Owner = window
                    };
                    try
                    {
                        //look for a labels file to label the demographics
                        string labelsfile = Path.ChangeExtension(ofd.FileName, ".labels");
                        OnlineSimulatorLabelsFileInfo otherinfo = null;
                        string labelreadproblem = string.Empty;
                        if(File.Exists(labelsfile))
                        {
                            try
                            {
                                otherinfo = OnlineSimulatorLabelsFileInfo.ReadFromFile(labelsfile);
                            }
                            catch(Exception exception)
                            {
                                labelreadproblem = exception.Message;
                            }
                        }

                        var csv = CSVDemographicProvider.Open(this.DemographicsFile, this.projectvm.ApplicationSettings.Locale, null, progresswnd);

                        // A cancel requested during loading becomes an OperationCanceledException,
                        // so the cancel branch below clears the selection without showing an error
                        // message.
                        if(progresswnd.CheckForCancel())
                        {
                            throw new OperationCanceledException();
                        }

                        // The demographics view model also receives the utility provider and file
                        // chosen in step 0, plus any labels-file data or read error.
                        this.DemographicsVM = DemographicsViewModel.CreateForNewProject(csv, projectvm.PermissionsManager, this.UtilitiesProvider, this.UtilitiesFile, labelreadproblem, otherinfo);
                    }
                    catch(OperationCanceledException)
                    {
                        this.ClearDemographicsFile(parameter);
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(window, exception.Message, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                        this.ClearDemographicsFile(parameter);
                    }
                    finally
                    {
                        progresswnd.End();
                        progresswnd.Close();
                    }
                }
            }

            public BasicCommand ClearDemographicsFileCommand { get; private set; }
            /// <summary>
            /// Resets the demographics choice. BrowseDemographics also uses it on its cancel and
            /// failure paths.
            /// </summary>
            void ClearDemographicsFile(object parameter)
            {
                this.DemographicsFile = string.Empty;
                this.DemographicsVM = null;
            }
        }


        /// <summary>
        /// Shown when no project is open; CreateNew also falls back to it when given a blank title.
        /// </summary>
        private const string DefaultWindowTitle = "Valletec Software Choice Simulator";

        public BasicCommand CreateNewProjectCommand { get; private set; }
        /// <summary>
        /// The create button stays disabled while the wizard reports any utility or demographics
        /// error.
        /// </summary>
        bool CanCreateNewProject(object parameter)
        {
            return !this.NewProjectVM.HasErrors;
        }
        /// <summary>
        /// Creates a project from the wizard's choices. Any open project is closed first; if the
        /// user cancels its save prompt, ShouldStillOpen turns false and nothing is created. The
        /// project is loaded from the utility file and given a fresh scenario list with one default
        /// scenario, and the wizard is cleared.
        /// </summary>
        void CreateNewProject(object parameter)
        {
            UIServices.SetBusyState();

            this.ShouldStillOpen = true;
            if (this.HasProject)
            {
                this.CloseProject(null);
            }
            if(!this.ShouldStillOpen)
            {
                return;
            }

            this.NewProjectVM.RemoveUnincludedDemographics();
            this.LoadFromLegacyUtilityFile(this.NewProjectVM.UtilitiesFile, this.NewProjectVM.AttributeInfoVM, this.NewProjectVM.DemographicsVM);
            // The collection must exist before NewScenario runs, because NewScenario reads its
            // count and adds to it.
            this.Scenarios = new ObservableCollection<ScenarioViewModel>();
            this.NewScenario(null);

            //fixup the RFC settings for multi-category data using the legacy utility file provider
            if(!this.NewProjectVM.AttributeInfoVM.HasNoPriceAttribute)
            {
                // When at least one price attribute exists, the first scenario's RFC
                // correlated-error setting lists every non-price attribute index. Attributes
                // Brand, Size and Price give [0, 1].
                this.Scenarios[0].Settings.RFCSettings.AttributesUsingCorrelatedError = this.NewProjectVM.AttributeInfoVM.Attributes.IndicesOf(a => !a.IsPrice).ToArray();
            }

            (this.Exercise.AdditionalSettings)["ShowRFCAttributeCorrelatedErrorWarning"] = (!this.NewProjectVM.AttributeInfoVM.HasNoPriceAttribute).ToString(CultureInfo.InvariantCulture);

            // Clear also disposes the wizard's utility provider, which happens only after the
            // project has been built from the file.
            this.NewProjectVM.Clear();
        }



        public BasicCommand OpenProjectCommand { get; private set;  }
        /// <summary>
        /// Asks for a project file and opens it. OpenProjectFile wraps failures with the file name,
        /// and the message is shown here.
        /// </summary>
        void OpenProject(object parameter)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Title = "Open Project",
                    DefaultExt = ".sim",
                    Filter = SimulatorApp.OpenFileFilter
                };

                if (ofd.ShowDialog() == true)
                {
                    this.OpenProjectFile(ofd.FileName);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Open Project", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        /// <summary>
        /// Read from the shared most-recent list; the handlers raise it after adding or removing
        /// entries.
        /// </summary>
        public RecentProjectInfo[] RecentProjects
        {
            get { return MostRecentProjectManager.RecentProjects; }
        }

        private bool recentprojectsenabled = true;
        /// <summary>
        /// Guards RecentProject against being entered again while a load is running, for example by
        /// a second click on the list.
        /// </summary>
        private bool recentprojectloadinprogress = false;
        public bool RecentProjectsEnabled
        {
            get
            {
                return this.recentprojectsenabled;
            }
            set
            {
                this.recentprojectsenabled = value;
                this.RaisePropertyChanged("RecentProjectsEnabled");
            }
        }
        public BasicCommand RecentProjectCommand { get; private set; }
        /// <summary>
        /// Opens a project chosen from the recent list, with its path as the parameter. Re-entry is
        /// ignored and the list is disabled during the load; the finally block restores both and
        /// refreshes the list. A missing file is not opened, and the user may remove it from the
        /// list instead. Exceptions from OpenProjectFile are not caught here.
        /// </summary>
        void RecentProject(object parameter)
        {
            if(this.recentprojectloadinprogress)
            {
                return;
            }

            this.recentprojectloadinprogress = true;
            this.RecentProjectsEnabled = false;
            try
            {
                UIServices.SetBusyState();

                string recentproj = parameter as string;
                if (File.Exists(recentproj))
                {
                    this.OpenProjectFile(recentproj);
                    // After a successful open, the backstage view is closed.
                    WindowViewLoadService.SetBackstageOpen(false);
                }
                else
                {
                    if (MessageBox.Show(string.Format("The file '{0}' could not be found in the specified location.  Would you like to remove it from the list of recent projects?", recentproj), "Project not found", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        MostRecentProjectManager.RemoveRecentProject(recentproj);
                    }
                }
            }
            finally
            {
                this.RecentProjectsEnabled = true;
                this.recentprojectloadinprogress = false;
                this.RaisePropertyChanged("RecentProjects");
            }
        }

        /// <summary>
        /// Set to true at the start of each open or create, and set to false by SaveProject when
        /// the user cancels. Callers check it after CloseProject to abandon the open.
        /// </summary>
        private bool ShouldStillOpen
        {
            get;
            set;
        }
        public BasicCommand SaveProjectCommand { get; private set;  }
        /// <summary>
        /// Saves according to ProjectDataSource. A bool parameter sets usersaving, which stops a
        /// legacy-file project from being reopened from its new package; the string "UserClick"
        /// (exact, case-sensitive) skips the unsaved-changes prompt. Nothing happens without a
        /// project or when nothing is dirty. Host-application projects get their scenarios written
        /// back into their exercises. For other sources the user answers Yes/No/Cancel: Cancel sets
        /// both cancel flags, No proceeds without saving, and Yes writes a new .sim package or
        /// saves the open package in place.
        /// </summary>
        void SaveProject(object parameter)
        {
            bool usercalled = false;
            bool usersaving = false;
            if(parameter != null)
            {
                if(parameter is bool)
                {
                    usersaving = (bool)parameter;
                }
                else if(parameter is string)
                {
                    usercalled = string.Compare(parameter as string, "UserClick") == 0;
                }
            }

            // Both flags are reset at the start of each call so an earlier cancel does not block a
            // later close or open.
            this.CancelViewClosing = false;
            this.ShouldStillOpen = true;
            if(this.ProjectDataSource == ProjectDataSource.None)
            {
                return;
            }


            if (this.IsDirty)
            {
                if (this.ProjectDataSource == ProjectDataSource.ExternalApplication)
                {
                    // Each exercise is selected in turn, so the SelectedExerciseLabel setter
                    // writes the outgoing exercise's scenarios back and loads the next one. The
                    // original selection is restored afterwards.
                    var oldexerciselabel = this.SelectedExerciseLabel;

                    for (int i = 0; i < this.Project.ExerciseCount; ++i)
                    {
                        var exercise = this.Project.GetExercise(i);
                        if (exercise != null)
                        {
                            this.SelectedExerciseLabel = exercise.ExerciseLabel;
                            exercise.Scenarios = this.Scenarios?.Select(v => v.ToScenario(exercise.AttributeInfo, false));
                        }
                    }

                    this.SelectedExerciseLabel = oldexerciselabel;
                }
                else
                {
                    var result = MessageBoxResult.Yes;
                    // A direct save requested by the user skips the question and behaves as Yes.
                    if (!usercalled)
                    {
                        result = MessageBox.Show(string.Format("Project '{0}' has unsaved changes. Would you like to save the changes?", Path.GetFileName(this.ProjectFile)), "Save project", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    }

                    if (result == MessageBoxResult.Cancel)
                    {
                        this.ShouldStillOpen = false;
                        this.CancelViewClosing = true;
                        return;
                    }
                    else if (result == MessageBoxResult.Yes)
                    {
                        // A project built from a legacy utility file has no package yet, so Yes
                        // asks where to write one. The dialog suggests the project label inside
                        // the default new-project folder.
                        if (this.ProjectDataSource == ProjectDataSource.HbuFile)
                        {
                            SaveFileDialog sfd = new SaveFileDialog
                            {
                                Title = "Save Project",
                                DefaultExt = ".sim",
                                Filter = SimulatorApp.SaveFileFilter,
                                InitialDirectory = this.ApplicationSettings.DefaultNewProjectDirectory,
                                FileName = Path.Combine(this.ApplicationSettings.DefaultNewProjectDirectory, this.Project.ProjectLabel)
                            };

                            if (sfd.ShowDialog() == true)
                            {
                                UIServices.SetBusyState();

                                // Scenarios are converted with true before writing, unlike the
                                // false used when switching exercises. The selected exercise is
                                // also stored so that reopening the package restores it.
                                if (this.Exercise != null)
                                {
                                    this.Exercise.Scenarios = this.colScenarios.Select(s => s.ToScenario(this.AttributeInfo, true)).ToArray();
                                    this.Project.SelectedExerciseLabel = this.SelectedExerciseLabel;
                                }
                                SimulatorArchive package = SimulatorArchive.Create(sfd.FileName, this.Project);
                                MostRecentProjectManager.AddRecentProject(sfd.FileName);
                                this.RaisePropertyChanged("RecentProjects");
                                this.IsDirty = false;
                                // Unless usersaving is true, the new package is reopened, so the
                                // view switches to it and ProjectDataSource becomes
                                // SimPackageFile. IsDirty is cleared first, so the close inside
                                // OpenProjectFile does not prompt again.
                                if (!usersaving)
                                {
                                    this.OpenProjectFile(sfd.FileName);
                                }
                            }
                            else
                            {
                                // Dismissing the save dialog cancels the close through
                                // CancelViewClosing, while ShouldStillOpen keeps the value set at
                                // the top of the method.
                                this.CancelViewClosing = true;
                                return;
                            }
                        }
                        else if (this.ProjectDataSource == ProjectDataSource.SimPackageFile)
                        {
                            UIServices.SetBusyState();

                            // A package is saved in place after the current exercise's scenarios
                            // are written into it.
                            if(this.Exercise != null)
                            {
                                this.Exercise.Scenarios = this.colScenarios.Select((s,i) => s.ToScenario(this.AttributeInfo, true)).ToArray();
                            }
                            (this.Project as SimulatorArchive).Save();
                            this.IsDirty = false;
                        }
                    }
                }
            }
        }
        public BasicCommand SaveAsProjectCommand { get; private set; }
        /// <summary>
        /// Writes the project to a new .sim file and reopens it from there. The current exercise's
        /// scenarios are written back first, and an open package's permissions and branding carry
        /// over. The branding color is passed only when the package has a branding image. IsDirty
        /// is cleared before reopening, so the close inside OpenProjectFile does not prompt.
        /// </summary>
        void SaveAsProject(object parameter)
        {
            if (this.ProjectDataSource == ProjectDataSource.None)
            {
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog
            {
                Title = "Save Project",
                DefaultExt = ".sim",
                Filter = SimulatorApp.SaveFileFilter
            };
            // The suggested name combines the dialog's InitialDirectory, which is not set here,
            // with the project label.
            sfd.FileName = Path.Combine(sfd.InitialDirectory, this.Project.ProjectLabel);

            if (sfd.ShowDialog() == true)
            {
                UIServices.SetBusyState();

                if(this.Exercise != null)
                {
                    this.Exercise.Scenarios = this.colScenarios.Select(s => s.ToScenario(this.AttributeInfo, true)).ToArray();
                }
                ISimulatorPermissions permissions = null;
                Color? brandingcolor = null;
                if(this.Project is SimulatorArchive)
                {
                    var archive = this.Project as SimulatorArchive;
                    if(archive.Permissions != null)
                    {
                        permissions = archive.Permissions;
                    }
                    if(archive.BrandingImage != null)
                    {
                        brandingcolor = archive.BrandingColor;
                    }
                }
                SimulatorArchive package = SimulatorArchive.Create(sfd.FileName, this.Project, null, null, null, permissions, this.BrandingImage, brandingcolor, null); 
                MostRecentProjectManager.AddRecentProject(sfd.FileName);
                this.RaisePropertyChanged("RecentProjects");
                this.IsDirty = false;
                this.OpenProjectFile(sfd.FileName);
            }
        }

        public BasicCommand CloseProjectCommand { get; private set; }
        /// <summary>
        /// Closes the project, first offering to save when it is dirty, unless the parameter is the
        /// string "nosave" (exact, case-sensitive). If the save prompt sets CancelViewClosing, the
        /// project stays open. Otherwise all project state, the selections and the window title are
        /// reset, and the dependent bindings are refreshed.
        /// </summary>
        void CloseProject(object parameter)
        {
            bool saveNeeded = true;
            if(parameter != null && parameter is string)
            {
                saveNeeded = string.Compare(parameter as string, "nosave") != 0;
            }

            if (this.IsDirty && saveNeeded)
            {
                // The bool becomes usersaving in SaveProject, and because it is not "UserClick",
                // the unsaved-changes question is shown.
                SaveProject(false);
            }

            if (!this.CancelViewClosing)
            {
                // Exercise is cleared before SelectedExerciseLabel, so that setter takes its null
                // path without writing the scenario collection back into the closing project.
                this.ProjectDataSource = ProjectDataSource.None;
                this.Project = null;
                this.ProjectFile = string.Empty;
                this.dicSelectedUtilityRuns.Clear();
                this.dicSelectedScenarios.Clear();
                this.Exercise = null;
                this.SelectedExerciseLabel = null;
                // Scenarios becomes null here. HasScenarios checks for null, so the commands that
                // need scenarios are disabled.
                this.Scenarios = null;
                this.SelectedScenario = null;
                this.IsDirty = false;
                this.WindowTitle = DefaultWindowTitle;
                this.DemographicsVM = null;
                this.ProjectDataSelectedTabIdx = 0;
                this.RaisePropertyChanged("PermissionsManager");
                this.RaisePropertyChanged("ExerciseLabels");
                this.RaisePropertyChanged("SelectedExerciseLabel");
                this.RaisePropertyChanged("SelectedUtilityRun");
                this.RaisePropertyChanged("UtilityRunLabels");
                this.RaisePropertyChanged("Scenarios");
                this.RaisePropertyChanged("SelectedScenario");
                this.RaisePropertyChanged("DemographicsVM");
                this.RaisePropertyChanged("BrandingColor");
                this.RaisePropertyChanged("BrandingImage");
            }
        }

        public BasicCommand BrowseNewProjectDefaultFolderCommand { get; private set; }
        /// <summary>
        /// Picks the default folder for new projects with the Windows Forms folder browser. The
        /// setting changes only when the user confirms with OK.
        /// </summary>
        void BrowseNewProjectDefaultFolder(object parameter)
        {
            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog
            {
                ShowNewFolderButton = true,
                SelectedPath = this.ApplicationSettings.DefaultNewProjectDirectory,
                Description = "Select the default folder for new projects"
            };
            if(fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ApplicationSettings.DefaultNewProjectDirectory = fbd.SelectedPath;
            }
        }

        
        private IConjointProject project;
        /// <summary>
        /// Changing the project also raises HasProject and PermissionsManager, since both are
        /// derived from it.
        /// </summary>
        internal IConjointProject Project
        {
            get { return this.project; }
            set
            {
                this.project = value;
                this.RaisePropertyChanged("Project");
                RaisePropertyChanged("HasProject");
                this.RaisePropertyChanged("PermissionsManager");
            }
        }
        public bool HasProject
        {
            get { return this.Project != null; }
        }

        private string projectfile = string.Empty;
        /// <summary>
        /// Setting the file retitles the window with the file name and a fixed suffix, so study.sim
        /// shows as "study.sim" followed by the suffix. CloseProject sets an empty file and then
        /// restores the default title.
        /// </summary>
        public string ProjectFile
        {
            get { return this.projectfile; }
            private set
            {
                this.projectfile = value;
                this.RaisePropertyChanged("ProjectFile");
                this.WindowTitle = Path.GetFileName(projectfile) + " - Valletec Software Choice Simulator";
            }
        }
        /// <summary>
        /// Records where the project came from. SaveProject, SaveAsProject, ShowAttributeInfo and
        /// HasMultipleExercises branch on it.
        /// </summary>
        public ProjectDataSource ProjectDataSource
        {
            get;
            private set;
        }

        private bool isdirty = false;
        /// <summary>
        /// Most edit paths combine with |=, so one dirty source keeps the flag set until a save or
        /// a close clears it.
        /// </summary>
        public bool IsDirty
        {
            get { return this.isdirty; }
            set
            {
                this.isdirty = value;
                this.RaisePropertyChanged("IsDirty");
            }
        }

        public IDemographicProvider DemographicProvider
        {
            get
            {
                if(this.Project == null)
                {
                    return null;
                }
                else
                {
                    return this.Project.DemographicProvider;
                }
            }
        }

        private DemographicsViewModel demographicsvm = null;
        public DemographicsViewModel DemographicsVM
        {
            get { return this.demographicsvm; }
            set
            {
                this.demographicsvm = value;
                this.RaisePropertyChanged("DemographicsVM");
            }
        }

        /// <summary>
        /// Permissions exist only for .sim packages. For other sources this is null, and the
        /// dialog-opening methods then use their default enablement.
        /// </summary>
        public ISimulatorPermissions PermissionsManager
        {
            get
            {
                if (this.Project != null && this.Project is SimulatorArchive)
                {
                    return (this.Project as SimulatorArchive).Permissions;
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// A host-application project always reports multiple exercises, even when it has only one;
        /// other sources count their exercises. The SelectedExerciseLabel setter uses this to
        /// decide whether the same scenario stays selected across exercises.
        /// </summary>
        public bool HasMultipleExercises
        {
            get
            {
                if(this.Project == null)
                {
                    return false;
                }
                else if(this.ProjectDataSource == ProjectDataSource.ExternalApplication)
                {
                    return true;
                }
                else
                {
                    return this.Project.ExerciseCount > 1;
                }
            }
        }
        /// <summary>
        /// Returns a new collection on each read; callers raise ExerciseLabels after the project
        /// changes.
        /// </summary>
        public ObservableCollection<string> ExerciseLabels
        {
            get
            {
                if (this.Project == null)
                {
                    return null;
                }
                else
                {
                    return new ObservableCollection<string>(this.Project.ExerciseLabels);
                }
            }
        }
        /// <summary>
        /// Changed by the SelectedExerciseLabel setter. The constructor, the package loader and
        /// CloseProject set it to null.
        /// </summary>
        public IConjointExerciseInfo Exercise
        {
            get;
            private set;
        }
        private string selectedexerciselabel;
        /// <summary>
        /// Switching exercises moves the whole view. The outgoing exercise first receives its
        /// scenarios back, and a null label ends the switch there. An unknown label falls back to
        /// the first exercise. The new exercise is loaded and recorded in the project, its
        /// scenarios are rebuilt as view models, a scenario is selected and the utility run is
        /// restored. An exercise without utility runs is reported and the previous label is
        /// selected again. The project turns dirty only when the label actually differs from the
        /// old one.
        /// </summary>
        public string SelectedExerciseLabel
        {
            get
            {
                return this.selectedexerciselabel;
            }
            set
            {
                if (value != this.selectedexerciselabel)
                {
                    string oldexerciselabel = this.selectedexerciselabel;

                    if(this.Exercise != null)
                    {
                        // Converted with false; the save, save-as and package paths convert with
                        // true.
                        this.Exercise.Scenarios = this.colScenarios.Select((s, i) => s.ToScenario(this.AttributeInfo, false)).ToArray();
                    }
                    var oldscenariolabel = this.SelectedScenario?.Label;

                    this.selectedexerciselabel = value;
                    // A null label, as set by CloseProject, stops here with the label cleared and
                    // nothing loaded.
                    if (this.selectedexerciselabel == null)
                    {
                        return;
                    }

                    // A label the project does not contain is replaced by its first exercise
                    // label.
                    if (!this.Project.ExerciseLabels.Contains(this.selectedexerciselabel))
                    {
                        this.selectedexerciselabel = this.Project.ExerciseLabels.FirstOrDefault();
                    }
                    this.Exercise = this.Project.GetExercise(this.selectedexerciselabel);

                    // The project stores the selection, which the package loader reads to reopen
                    // on the same exercise.
                    project.SelectedExerciseLabel = this.selectedexerciselabel;

                    if(this.Exercise.Scenarios != null)
                    {
                        // Each stored scenario becomes a view model whose dirty changes flow into
                        // IsDirty and whose simulating changes raise AnyScenarioRunning, the same
                        // wiring that NewScenario and DuplicateScenario add.
                        this.colScenarios = new ObservableCollection<ScenarioViewModel>(this.Exercise.Scenarios.Select(s => ScenarioViewModel.FromScenario(s, Project, Exercise, this.DemographicProvider, this.PermissionsManager, (sender, e) => { this.IsDirty |= ((ScenarioViewModel)sender).IsDirty; }, (sender, e) => { this.RaisePropertyChanged("AnyScenarioRunning"); })));
                    }
                    else
                    {
                        this.colScenarios = new ObservableCollection<ScenarioViewModel>();
                    }
                    // Removals from the collection are routed to ScenariosOnCollectionChanged,
                    // which marks the project dirty.
                    this.colScenarios.CollectionChanged += ScenariosOnCollectionChanged;
                    this.RaisePropertyChanged("Scenarios");

                    if (this.colScenarios.Count() > 0)
                    {
                        // When the project has several exercises and the new exercise has a
                        // scenario with the same label as the one selected before, that scenario
                        // stays selected. Otherwise the first scenario is selected, or none when
                        // the list is empty.
                        if (this.HasMultipleExercises && oldscenariolabel != null && this.colScenarios.IndexOf(v => v.Label == oldscenariolabel) != -1)
                        {
                            this.SelectedScenario = this.colScenarios.First(v => v.Label == oldscenariolabel);
                        }
                        else
                        {
                            this.SelectedScenario = this.colScenarios.First();
                        }
                    }
                    else
                    {
                        this.SelectedScenario = null;
                    }
                    this.RaisePropertyChanged("SelectedScenario");

                    // With no runs, the user is told and the setter calls itself with the previous
                    // label, switching back. The remaining steps then continue with the restored
                    // exercise.
                    if (this.Exercise.UtilityManager.RunCount == 0)
                    {
                        MessageBox.Show(string.Format("No utilities found for exercise '{0}'. Reverting to previously selected exercise.", selectedexerciselabel));
                        this.SelectedExerciseLabel = oldexerciselabel;
                    }

                    // On the first visit to an exercise, the run comes from the utility manager's
                    // own selection or from its first run. If none is found, the user is told and
                    // the previous run or the first label is tried again. Later visits restore the
                    // run remembered in dicSelectedUtilityRuns.
                    if (!this.dicSelectedUtilityRuns.ContainsKey(selectedexerciselabel))
                    {
                        var oldutilityrun = this.SelectedUtilityRun;
                        this.SelectedUtilityRun = this.Exercise.UtilityManager.SelectedUtilityRun ?? this.Exercise.UtilityManager.RunLabels.FirstOrDefault();
                        if(this.SelectedUtilityRun == null)
                        {
                            MessageBox.Show(string.Format("No utilities found for run '{0}'. Reverting to previously selected utility run.", this.SelectedUtilityRun));
                            this.SelectedUtilityRun = oldutilityrun ?? this.Exercise.UtilityManager.RunLabels.FirstOrDefault();
                        }
                    }
                    else
                    {
                        this.SelectedUtilityRun = this.dicSelectedUtilityRuns[selectedexerciselabel];
                    }

                    this.RaisePropertyChanged("SelectedExerciseLabel");
                    this.RaisePropertyChanged("Exercise");
                    this.RaisePropertyChanged("UtilityRunLabels");
                    this.RaisePropertyChanged("SelectedUtilityRun");

                    // This is also true when a project opens from no selection, since null differs
                    // from the new label; the loaders clear IsDirty afterwards.
                    if(oldexerciselabel != this.selectedexerciselabel)
                    {
                        this.IsDirty = true;
                    }
                }
            }
        }


        /// <summary>
        /// Reacts only to removals; other collection changes are ignored. DeleteScenario(null)
        /// skips the dock-manager step and only marks the project dirty and refreshes the scenario
        /// bindings.
        /// </summary>
        private void ScenariosOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                this.DeleteScenario(null);
            }
        }

        /// <summary>
        /// Starts empty, is replaced whenever an exercise is selected or a project is created, and
        /// is set to null by CloseProject.
        /// </summary>
        private ObservableCollection<ScenarioViewModel> colScenarios = new ObservableCollection<ScenarioViewModel>();
        public ObservableCollection<ScenarioViewModel> Scenarios
        {
            get
            {
                if (this.colScenarios == null)
                {
                    return null;
                }
                else
                {
                    return this.colScenarios;
                }
            }
            set
            {
                this.colScenarios = value;
                this.RaisePropertyChanged("Scenarios");
            }
        }

        public BasicCommand NewScenarioCommand { get; private set; }
        /// <summary>
        /// Adds a scenario labelled from "My Scenario", made unique among the existing labels. When
        /// other scenarios exist, the RFC and SoP settings, the exponent and the reporting
        /// objectives come from the first scenario, each only if the exercise's matching Share flag
        /// is true; a missing flag counts as true. The first scenario added is also selected. The
        /// Scenarios collection must not be null.
        /// </summary>
        void NewScenario(object parameter)
        {
            UIServices.SetBusyState();

            UniqueLabelManager ulm = new UniqueLabelManager();
            if (this.Scenarios.Count > 0)
            {
                ulm.AddRange(this.Scenarios.Select(s => s.Label), true);
            }

            var scenario = ScenarioViewModel.CreateNew(this.Project, this.Exercise, this.DemographicProvider, this.PermissionsManager);

            // The handlers read the scenario captured here, so its dirty state feeds IsDirty and
            // its simulating state refreshes AnyScenarioRunning.
            scenario.IsDirtyChanged += (sender, e) => { this.IsDirty |= scenario.IsDirty; };
            scenario.IsSimulatingChanged += (sender, args) => { this.RaisePropertyChanged("AnyScenarioRunning"); };


            scenario.Label = ulm.Uniqueify(string.Format("My Scenario"));

            if (this.Scenarios.Count() > 0)
            {
                //copy exercise level settings from another scenario
                if ((this.Exercise.AdditionalSettings).GetValueAsType("ShareRFCSettings", true))
                {
                    // RFC and SoP settings are taken through Clone and the objectives through
                    // Copy; the exponent is a plain value and is assigned directly.
                    scenario.Settings.RFCSettings = this.Scenarios[0].Settings.RFCSettings.Clone();
                }
                if ((this.Exercise.AdditionalSettings).GetValueAsType("ShareSoPSettings", true))
                {
                    scenario.Settings.SoPSettings = this.Scenarios[0].Settings.SoPSettings.Clone();
                }
                if ((this.Exercise.AdditionalSettings).GetValueAsType("ShareExponent", true))
                {
                    scenario.Settings.Exponent = this.Scenarios[0].Settings.Exponent;
                }
                if (this.Exercise.AdditionalSettings.GetValueAsType("ShareReportingObjectives", true))
                {
                    scenario.Settings.ReportObjectives = this.Scenarios[0].Settings.ReportObjectives.Copy();
                }
            }
            this.Scenarios.Add(scenario);

            if (this.Scenarios.Count() == 1)
            {
                this.SelectedScenario = scenario;
            }

            this.IsDirty = true;
            this.RaisePropertyChanged("Scenarios");
            this.RaisePropertyChanged("SelectedScenario");
            this.RaisePropertyChanged("HasScenarios");
        }

        public BasicCommand DuplicateScenarioCommand { get; private set; }
        /// <summary>
        /// Clones the selected scenario, wires its handlers, gives it a unique label based on the
        /// original's label, adds it and selects it.
        /// </summary>
        void DuplicateScenario(object parameter)
        {
            UIServices.SetBusyState();

            ScenarioViewModel clone = this.SelectedScenario.Clone();

            // Handlers are attached to the clone here, as NewScenario and the exercise loader do
            // for their scenarios.
            clone.IsDirtyChanged += (sender, e) => { this.IsDirty |= clone.IsDirty; };
            clone.IsSimulatingChanged += (sender, args) => { this.RaisePropertyChanged("AnyScenarioRunning"); };

            UniqueLabelManager ulm = new UniqueLabelManager();
            if (this.Scenarios.Count() > 0)
            {
                ulm.AddRange(this.Scenarios.Select(s => s.Label), true);
            }
            clone.Label = ulm.Uniqueify(this.SelectedScenario.Label);

            this.Scenarios.Add(clone);
            this.SelectedScenario = clone;

            this.IsDirty = true;
            this.RaisePropertyChanged("Scenarios");
            this.RaisePropertyChanged("SelectedScenario");
        }

        public BasicCommand DeleteScenarioCommand { get; private set; }
        /// <summary>
        /// Parameter for DeleteScenario when a scenario document deletes itself: the dock manager
        /// and the header text of the scenario's tab.
        /// </summary>
        public class DockManagerSelectedTabNameInfo
        {
            public XamDockManager DockManager { get; set; }
            public string TabName { get; set; }
        }
        /// <summary>
        /// With a DockManagerSelectedTabNameInfo, the scenario's tab is found by header text among
        /// the visible panes, activated, and closed with the dock manager's close-active-document
        /// command. With a null parameter, that step is skipped. Either way the project is marked
        /// dirty and the scenario bindings are refreshed.
        /// </summary>
        void DeleteScenario(object parameter)
        {
            var param = parameter as DockManagerSelectedTabNameInfo;
            if (param != null) //this is a trick for allowing for the children to delete a scenario.  when a scenario deletes itself, the datatemplates are being disposed and when this method is called from a child's context, the SelectedScenario has been set to null
            {
                var xdm = param.DockManager;
                string tabname = param.TabName;

                var panes = xdm.GetPanes(PaneNavigationOrder.VisibleOrder).ToList();
                foreach (var cp in panes)
                {
                    if (((System.Windows.Controls.HeaderedContentControl)cp).Header.ToString() == tabname)
                    {
                        cp.Activate();
                        break;
                    }
                }
                DockManagerCommands.CloseActiveDocument.Execute(null, xdm);
            }

            this.IsDirty = true;
            this.RaisePropertyChanged("Scenarios");
            this.RaisePropertyChanged("SelectedScenario");
            this.RaisePropertyChanged("HasScenarios");
        }

        public BasicCommand RenameScenarioCommand { get; private set; }
        /// <summary>
        /// Puts the selected scenario into label-editing mode; the edit itself happens in the
        /// scenario's view.
        /// </summary>
        void RenameScenario(object parameter)
        {
            this.SelectedScenario.IsEditingLabel = true;
        }

        private ScenarioViewModel selectedscenario = null;
        /// <summary>
        /// Selecting a scenario clears its SimulationJustFinished flag. Assigning the scenario that
        /// is already selected does nothing.
        /// </summary>
        public ScenarioViewModel SelectedScenario
        {
            get { return this.selectedscenario; }
            set
            {
                if(value != this.selectedscenario)
                {
                    this.selectedscenario = value;
                    this.RaisePropertyChanged("SelectedScenario");
                    this.RaisePropertyChanged("HasScenarios");

                    if(this.selectedscenario != null)
                    {
                        this.selectedscenario.SimulationJustFinished = false;
                    }
                }
            }
        }
        /// <summary>
        /// False for a null or empty collection. The simulation, report and package commands are
        /// enabled by it.
        /// </summary>
        public bool HasScenarios
        {
            get { return this.Scenarios != null && this.Scenarios.Count() > 0; }
        }

        public BasicCommand SimulateAllCommand { get; private set; }
        /// <summary>
        /// Queues a simulation for each scenario whose command can execute. The parameter must be a
        /// SimulationRunInfo, or an exception is thrown before anything runs. The queue is paused
        /// while scenarios are added and released afterwards, and the release callback reports any
        /// errors gathered by the error aggregator to the parent window.
        /// </summary>
        void SimulateAll(object parameter)
        {
            if(parameter == null || !(parameter is ScenarioViewModel.SimulationRunInfo))
            {
                throw new Exception("There was an error in simulation.  Information needed for simulation was not provided.");
            }

            ScenarioViewModel.SimulationRunInfo runinfo = (ScenarioViewModel.SimulationRunInfo)parameter;
            var erroraggregator = runinfo.UserInteraction as ErrorAggregatorUserInteraction;
            // Earlier errors are cleared so the final report covers only this batch.
            erroraggregator.ClearErrors();

            SimulatorApp.SimulationQueue.PauseQueue();
            foreach(var s in this.Scenarios)
            {
                if (s.SimulateScenarioCommand.CanExecute(parameter))
                {
                    s.SimulateScenarioCommand.Execute(parameter);
                }
            }
            SimulatorApp.SimulationQueue.ReleaseQueue(() => {

                if (erroraggregator.Errors.Count() > 0)
                {
                    erroraggregator.ReportErrors(runinfo.ParentWindow);
                }
            });
        }

        public BasicCommand SimulateSomeCommand { get; private set; }
        /// <summary>
        /// Works like SimulateAll but first shows a scenario picker seeded with the remembered
        /// choices. Only if the user confirms are the choices saved and the checked scenarios that
        /// can execute queued.
        /// </summary>
        void SimulateSome(object parameter)
        {
            if (parameter == null || !(parameter is ScenarioViewModel.SimulationRunInfo))
            {
                throw new Exception("There was an error in simulation.  Information needed for simulation was not provided.");
            }

            ScenarioViewModel.SimulationRunInfo runinfo = (ScenarioViewModel.SimulationRunInfo)parameter;
            var erroraggregator = runinfo.UserInteraction as ErrorAggregatorUserInteraction;
            erroraggregator.ClearErrors();

            SelectScenariosViewModel vm = new SelectScenariosViewModel(this, this.dicSelectedScenarios);
            WindowViewLoadService.ShowWindow(vm, true,runinfo.ParentWindow);
            if(vm.PerformSimulation)
            {
                SimulatorApp.SimulationQueue.PauseQueue();
                // The dialog's selection replaces the remembered map, which the report commands
                // read later.
                this.dicSelectedScenarios = vm.SelectedScenarios;
                foreach(var s in this.Scenarios)
                {
                    if(this.dicSelectedScenarios[s.Label] && s.SimulateScenarioCommand.CanExecute(parameter))
                    {
                        s.SimulateScenarioCommand.Execute(parameter);
                    }
                }
                SimulatorApp.SimulationQueue.ReleaseQueue(() => {
                    if (erroraggregator.Errors.Count() > 0)
                    {
                        erroraggregator.ReportErrors(runinfo.ParentWindow);
                    }
                });
            }
        }

        /// <summary>
        /// False for an empty list; otherwise true while any scenario is simulating. The scenarios'
        /// simulating handlers raise it.
        /// </summary>
        public bool AnyScenarioRunning
        {
            get
            {
                if(this.Scenarios.Count() == 0)
                {
                    return false;
                }
                else
                {
                    return this.Scenarios.Any(v => v.IsSimulating);
                }
            }
        }

        /// <summary>
        /// Requires a non-null Scenarios collection. The collection notification is raised once,
        /// after all scenarios have been refreshed.
        /// </summary>
        internal void UpdateScenarioDemographics()
        {
            //NOTE: this is for the scenarios to update their list of segments
            foreach(var scen in this.Scenarios)
            {
                scen.UpdateSegmentAndWeightInfo();
            }

            this.RaisePropertyChanged("Scenarios");
        }






        /// <summary>
        /// Returns a new collection on each read, or null without an exercise or utility manager.
        /// </summary>
        public ObservableCollection<string> UtilityRunLabels
        {
            get
            {
                if (this.Exercise == null || this.Exercise.UtilityManager == null)
                {
                    return null;
                }
                else
                {
                    return new ObservableCollection<string>(this.Exercise.UtilityManager.RunLabels);
                }
            }
        }
        /// <summary>
        /// Per-exercise selection backed by dicSelectedUtilityRuns. The getter returns null without
        /// an exercise or before a run is recorded for the selected exercise. The setter ignores
        /// null and unchanged values. A new value marks the project dirty, is recorded, and is also
        /// written to the exercise's utility manager, where the first visit to that exercise reads
        /// it. The notification is raised in every case.
        /// </summary>
        public string SelectedUtilityRun
        {
            get
            {
                if(this.Exercise == null)
                {
                    return null;
                }
                else
                {
                    if(dicSelectedUtilityRuns.ContainsKey(this.SelectedExerciseLabel))
                    {
                        return dicSelectedUtilityRuns[this.SelectedExerciseLabel];
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set
            {
                if (value != null)
                {
                    if (this.Exercise != null)
                    {
                        if (!this.dicSelectedUtilityRuns.ContainsKey(this.SelectedExerciseLabel) || value != this.dicSelectedUtilityRuns[this.SelectedExerciseLabel])
                        {
                            this.IsDirty = true;
                            this.dicSelectedUtilityRuns[this.SelectedExerciseLabel] = value;
                            this.project.GetExercise(this.SelectedExerciseLabel).UtilityManager.SelectedUtilityRun = value;
                        }
                    }
                }
                this.RaisePropertyChanged("SelectedUtilityRun");
            }
        }
        /// <summary>
        /// Null without an exercise; otherwise the current exercise's attribute info, which
        /// scenario conversion, imports and reports read.
        /// </summary>
        public IAttributeInfo AttributeInfo
        {
            get
            {
                if (this.Exercise == null)
                {
                    return null;
                }
                else
                {
                    return this.Exercise.AttributeInfo;
                }
            }
        }
        public BasicCommand ShowAttributeInfoCommand { get; private set; }
        /// <summary>
        /// Opens the attribute information dialog. With permissions, a read-only level disables
        /// applying, utility import and the extra-info column. Without permissions, a
        /// host-application project disables applying and import but keeps the column; otherwise
        /// everything is enabled. If the dialog changed anything, renamed attributes are detected,
        /// the edits are applied to the exercise, and the scenarios are updated for the renames and
        /// marked dirty. Errors are shown in a message box.
        /// </summary>
        void ShowAttributeInfo(object parameter)
        {
            try
            {
                //Determine read-write
                bool userapplyenabled = true;
                bool utilityimportenabled = true;
                bool extrainfocolumnenabled = true;
                if (this.PermissionsManager != null)
                {
                    if (this.PermissionsManager[SimulatorPermission.AttributeInfo] == PermissionLevel.ReadOnly)
                    {
                        userapplyenabled = false;
                        utilityimportenabled = false;
                        extrainfocolumnenabled = false;
                    }
                }
                else if (this.ProjectDataSource == ProjectDataSource.ExternalApplication)
                {
                    userapplyenabled = false;
                    utilityimportenabled = false;
                    extrainfocolumnenabled = true;
                }

                AttributeInfoViewModel vm = AttributeInfoViewModel.Create(this.Exercise.AttributeInfo, userapplyenabled, utilityimportenabled, extrainfocolumnenabled);
                WindowViewLoadService.ShowWindow(vm, true, (parameter as Window), this.Project.AdditionalSettings, this.SelectedExerciseLabel, this.SelectedUtilityRun);
                if (vm.IsDirty)
                {
                    //Check for renamed attributes to update the scenario info in the event that user interested variables are a part of the scenario
                    Dictionary<string, string> renamedAttributes = new Dictionary<string, string>();
                    // Renames must be detected before FromViewModel overwrites the old labels. The
                    // comparison is by index: "Colour" at index 1 renamed to "Color" yields an
                    // entry mapping Colour to Color.
                    for(int i=0; i<this.Exercise.AttributeInfo.AttributeCount; ++i)
                    {
                        string oldlabel = this.Exercise.AttributeInfo.GetAttributeLabel(i);
                        if(oldlabel != vm.Attributes[i].AttributeLabel)
                        {
                            renamedAttributes.Add(oldlabel, vm.Attributes[i].AttributeLabel);
                        }
                    }

                    vm.FromViewModel(this.Exercise.AttributeInfo);

                    if(renamedAttributes.Count() > 0)
                    {
                        foreach(var s in this.Scenarios)
                        {
                            s.FixupAttributeLabels(renamedAttributes);
                        }
                    }

                    // Every scenario takes the dialog's dirty flag once the change has been
                    // applied to the exercise they share.
                    foreach (var s in this.Scenarios)
                    {
                        s.IsDirty |= vm.IsDirty;
                    }
                    this.RaisePropertyChanged("Scenarios");
                }
                this.IsDirty |= vm.IsDirty;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public BasicCommand ShowConditionalPricingInfoCommand { get; private set; }
        public BasicCommand ShowPricingInfoCommand { get; private set; }


        /// <summary>
        /// Opens the conditional pricing dialog on the exercise's global and local conditional
        /// price info. Applied changes are written back to both, and the project and every scenario
        /// take the dialog's dirty flag. Errors are shown in a message box.
        /// </summary>
        void ShowConditionalPricingInfo(object parameter)
        {
            try
            {
                bool userapplyenabled = false;
                if(this.PermissionsManager!=null)
                {
                    userapplyenabled = (this.PermissionsManager[SimulatorPermission.ConditionalPrice] == PermissionLevel.ReadOnly);
                }

                ConditionalPricingViewModel vm = ConditionalPricingViewModel.Create(this.Exercise.ConditionalPriceInfo, this.Exercise.LocalConditionalPriceInfo, this.Exercise.AttributeInfo, SimulatorApp.AppSettings.CurrentCulture, userapplyenabled);
                WindowViewLoadService.ShowWindow(vm, true, (parameter as Window));

                if (vm.IsDirty)
                {
                    vm.FromViewModel(this.Exercise.ConditionalPriceInfo, this.Exercise.LocalConditionalPriceInfo);
                }
                this.IsDirty |= vm.IsDirty;

                foreach (var s in this.Scenarios)
                {
                    s.IsDirty |= vm.IsDirty;
                }
                this.RaisePropertyChanged("Scenarios");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Opens the costs and revenues dialog. Without any price attribute, the user is offered
        /// the attribute dialog instead, and this method returns either way, so pricing opens only
        /// on a later call. Read-only mode comes from the pricing permission. Applied changes are
        /// copied into the exercise's pricing info.
        /// </summary>
        void ShowPricingInfo(object parameter)
        {
            try
            {
                bool anypriceattributes = false;
                // Scans every attribute with |=, so one price attribute is enough.
                for (int att = 0; att < this.Exercise.AttributeInfo.AttributeCount; ++att)
                {
                    anypriceattributes |= this.Exercise.AttributeInfo.GetAttributeIsPrice(att);
                }
                if (!anypriceattributes)
                {
                    if (MessageBox.Show("Currently there are no attributes designated as price attributes, which are needed for configuring costs and revenues.  Would you like to open the Attribute Information window to select price attributes?", "Costs & Revenues", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        this.ShowAttributeInfo(parameter);
                    }
                    return;
                }

                bool readonlymode = false;
                if (this.PermissionsManager != null)
                {
                    readonlymode = this.PermissionsManager[SimulatorPermission.PricingInfo] == PermissionLevel.ReadOnly;
                }

                PricingInfoViewModel vm = PricingInfoViewModel.Create(this.Exercise, SimulatorApp.AppSettings.CurrentCulture, readonlymode);
                WindowViewLoadService.ShowWindow(vm, true, (parameter as Window), this.Project.AdditionalSettings, this.SelectedExerciseLabel);
                if (vm.IsDirty)
                {
                    PricingInfo.CopyInfo(vm.ToModel(), this.Exercise.PricingInfo);
                }
                this.IsDirty |= vm.IsDirty;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public BasicCommand ShowProhibitionInfoCommand { get; private set; }
        /// <summary>
        /// Opens the prohibitions dialog for the exercise. Applied changes are written to its local
        /// prohibition info, and the project and each scenario take the dialog's dirty flag.
        /// </summary>
        void ShowProhibitionInfo(object parameter)
        {
            try
            {
                bool userapplyenabled = false;
                if(this.PermissionsManager!=null)
                {
                    userapplyenabled = this.PermissionsManager[SimulatorPermission.Prohibitions] == PermissionLevel.ReadOnly;
                }
                ProhibitionsViewModel vm = ProhibitionsViewModel.Create(this.Exercise, userapplyenabled);
                WindowViewLoadService.ShowWindow(vm, true, (parameter as Window));

                if (vm.IsDirty)
                {
                    vm.FromViewModel(this.Exercise.LocalProhibitionInfo);
                }
                this.IsDirty |= vm.IsDirty;

                foreach (var s in this.Scenarios)
                {
                    s.IsDirty |= vm.IsDirty;
                }
                this.RaisePropertyChanged("Scenarios");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        public BasicCommand UtilityReportCommand { get; private set; }
        /// <summary>
        /// Opens the utility report for the selected run with the project's demographics and
        /// permissions. The command is enabled only when a run is selected.
        /// </summary>
        void UtilityReport(object parameter)
        {
            try
            {
                WindowViewLoadService.ShowWindow(UtilityReportViewModel.Create(this.Exercise, this.DemographicProvider, this.SelectedUtilityRun, this.PermissionsManager), true, (parameter as Window));
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Per-scenario input for ExcelReport: whether the scenario changed since it was simulated,
        /// its result, a converted scenario, and the workbook holding its results.
        /// </summary>
        public class ExcelReportSettingsViewItem
        {
            public bool IsDirty { get; set; }
            public SimulationResult Result { get; set; }
            public ConjointScenario Scenario { get; set; }
            public Workbook Workbook { get; set; }
        }

        public BasicCommand ExcelReportCommand { get; private set; }
        /// <summary>
        /// Builds a spreadsheet report from scenarios that have results. The parameter must be a
        /// SimulationRunInfo; otherwise it throws before the try. The user picks scenarios and
        /// options, and the chosen scenarios' result sheets are copied into a new workbook. An
        /// optional summary sheet is placed first, and the workbook is saved where the user
        /// chooses. Failures inside the try are presented through the run's user interaction
        /// instead of being thrown.
        /// </summary>
        void ExcelReport(object parameter)
        {
            UIServices.SetBusyState();

            //the parameter is a bit of overloaded
            if (parameter == null || !(parameter is ScenarioViewModel.SimulationRunInfo))
            {
                throw new Exception("There was an error in creating the report.  Information needed for the report was not provided.");
            }
            ScenarioViewModel.SimulationRunInfo runinfo = (ScenarioViewModel.SimulationRunInfo)parameter;
            var userinteraction = runinfo.UserInteraction;
            try
            {
                // Keyed by scenario label. Only scenarios with results are included, and each
                // Scenario is converted with false.
                Dictionary<string, ExcelReportSettingsViewItem> availableresults = this.Scenarios.Where(s => s.HasResults).ToDictionary(k => k.Label, v => new ExcelReportSettingsViewItem
                {
                    IsDirty = v.DirtySinceSimulation,
                    Result = v.SimulationResult,
                    Scenario = v.ToScenario(this.AttributeInfo, false),
                    Workbook = v.ResultsWorkbook
                });

               
                if(availableresults.Count() == 0)
                {
                    userinteraction.Present("An Excel report requires simulation results for scenarios.  Before creating the report, please run the scenarios which will be included in the report.", "Excel Report", UserInteractionOptions.Ok, UserInteractionImage.Information, runinfo.ParentWindow);
                    return;
                }


                // Scenarios not yet in the remembered map start checked; existing entries keep
                // their earlier choice.
                foreach(var s in this.Scenarios.Select(s => s.Label))
                {
                    if(!this.dicSelectedScenarios.ContainsKey(s))
                    {
                        this.dicSelectedScenarios[s] = true;
                    }
                }

                ExcelReportSettingsViewModel vm = ExcelReportSettingsViewModel.Create(this.dicSelectedScenarios, availableresults);
                WindowViewLoadService.ShowWindow(vm, true, ((ScenarioViewModel.SimulationRunInfo)parameter).ParentWindow, this.Project.AdditionalSettings, this.SelectedExerciseLabel, this.SelectedUtilityRun);
                if(!vm.Success)
                {
                    return;
                }

                // Only labels already in the map are updated, which after the seeding above covers
                // every current scenario.
                Dictionary<string, bool> selected = vm.SelectedScenarios.ToDictionary(k => k.Label, v => v.IsChecked);
                foreach(var k in selected.Keys)
                {
                    if(this.dicSelectedScenarios.ContainsKey(k))
                    {
                        this.dicSelectedScenarios[k] = selected[k];
                    }
                }

                Workbook wb = new Workbook
                {
                    Culture = SimulatorApp.AppSettings.CurrentCulture
                };
                // Tracks worksheet names already used so each copied sheet gets its own name.
                UniqueLabelManager ulm = new UniqueLabelManager();
                foreach(var k in selected.Keys)
                {
                    if(selected[k])
                    {
                        foreach(var orig_worksheet in availableresults[k].Workbook.Worksheets)
                        {
                            // Sheet names combine the scenario label and the source sheet name, as
                            // in "Base | Shares". While the unique form is longer than 30
                            // characters, the candidate is shortened by one character and made
                            // unique again.
                            string newname = string.Format("{0} | {1}", k, orig_worksheet.Name);
                            string actualname = ulm.Uniqueify(newname, false);
                            while(actualname.Length > 30)
                            {   //excel spec says 31 character max name length for worksheets
                                newname = newname.Substring(0, newname.Length - 1);
                                actualname = ulm.Uniqueify(newname, false);
                            }

                            // Registering the chosen name keeps later candidates from reusing it.
                            ulm.Add(actualname, true);

                            var worksheet = wb.Worksheets.Add(actualname);
                            // Cells are copied one by one over the source's row and column counts:
                            // value, number format, alignment, font color and style, and the four
                            // border styles and colors. Row heights, column widths and merged
                            // regions follow.
                            for(int r=0; r<orig_worksheet.Rows.Count(); ++r)
                            {
                                for(int c=0; c<orig_worksheet.Columns.Count(); ++c)
                                {
                                    worksheet.Rows[r].Cells[c].Value = orig_worksheet.Rows[r].Cells[c].Value;
                                    worksheet.Rows[r].Cells[c].CellFormat.FormatOptions = orig_worksheet.Rows[r].Cells[c].CellFormat.FormatOptions;
                                    worksheet.Rows[r].Cells[c].CellFormat.FormatString = orig_worksheet.Rows[r].Cells[c].CellFormat.FormatString;
                                    worksheet.Rows[r].Cells[c].CellFormat.Alignment = orig_worksheet.Rows[r].Cells[c].CellFormat.Alignment;
                                    worksheet.Rows[r].Cells[c].CellFormat.Font.ColorInfo = orig_worksheet.Rows[r].Cells[c].CellFormat.Font.ColorInfo;
                                    worksheet.Rows[r].Cells[c].CellFormat.Font.Bold = orig_worksheet.Rows[r].Cells[c].CellFormat.Font.Bold;
                                    worksheet.Rows[r].Cells[c].CellFormat.Font.Italic = orig_worksheet.Rows[r].Cells[c].CellFormat.Font.Italic;
                                    worksheet.Rows[r].Cells[c].CellFormat.Font.Strikeout = orig_worksheet.Rows[r].Cells[c].CellFormat.Font.Strikeout;
                                    worksheet.Rows[r].Cells[c].CellFormat.LeftBorderStyle = orig_worksheet.Rows[r].Cells[c].CellFormat.LeftBorderStyle;
                                    worksheet.Rows[r].Cells[c].CellFormat.LeftBorderColorInfo = orig_worksheet.Rows[r].Cells[c].CellFormat.LeftBorderColorInfo;
                                    worksheet.Rows[r].Cells[c].CellFormat.RightBorderStyle = orig_worksheet.Rows[r].Cells[c].CellFormat.RightBorderStyle;
                                    worksheet.Rows[r].Cells[c].CellFormat.RightBorderColorInfo = orig_worksheet.Rows[r].Cells[c].CellFormat.RightBorderColorInfo;
                                    worksheet.Rows[r].Cells[c].CellFormat.TopBorderStyle = orig_worksheet.Rows[r].Cells[c].CellFormat.TopBorderStyle;
                                    worksheet.Rows[r].Cells[c].CellFormat.TopBorderColorInfo = orig_worksheet.Rows[r].Cells[c].CellFormat.TopBorderColorInfo;
                                    worksheet.Rows[r].Cells[c].CellFormat.BottomBorderStyle = orig_worksheet.Rows[r].Cells[c].CellFormat.BottomBorderStyle;
                                    worksheet.Rows[r].Cells[c].CellFormat.BottomBorderColorInfo = orig_worksheet.Rows[r].Cells[c].CellFormat.BottomBorderColorInfo;
                                    
                                }
                                worksheet.Rows[r].Height = orig_worksheet.Rows[r].Height;
                            }
                            for (int c = 0; c < orig_worksheet.Columns.Count(); ++c)
                            {
                                worksheet.Columns[c].Width = orig_worksheet.Columns[c].Width;
                            }
                            foreach(var region in orig_worksheet.MergedCellsRegions)
                            {
                                worksheet.MergedCellsRegions.Add(region.FirstRow, region.FirstColumn, region.LastRow, region.LastColumn);
                            }
                        }
                    }
                }

                // The summary sheet is written through a report-grid wrapper attached to the same
                // workbook.
                if(vm.IncludeSummary)
                {
                    ISimulatorReportGrid summaryreport = SynetorsReportGridData.Attach(wb);
                    summaryreport.AddTab("Summary");

                    summaryreport.Write("Simulation Summary Report", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.Heading1);

                    // A base-case comparison is attempted when any selected entry is marked as the
                    // base case. It needs at least two results of type "Simulation"; with fewer, a
                    // dark-red note explains this and the per-scenario summaries are written
                    // instead.
                    bool baseCaseComparison = vm.SelectedScenarios.Any(x => x.IsBaseCase);
                    if(baseCaseComparison)
                    {
                        if(availableresults.Where(x => x.Value.Result.ResultType == "Simulation").Count() < 2)
                        {   //must be at least one base case and one comparison
                            baseCaseComparison = false;

                            summaryreport.LineFeed();
                            summaryreport.Write("A base case comparison report could not be created, as at least two standard simulations are required.", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DescriptionOffStyle, SimulatorGridCellStyles.Normal, default(int?), Colors.DarkRed);
                        }
                    }

                    summaryreport.LineFeed(2);

                    if(baseCaseComparison)
                    {
                        // Shares keyed by scenario label and option label. For each "Simulation"
                        // result, the Total-segment shares are paired with the scenario's option
                        // labels, plus "None" when the exercise has a none parameter and the
                        // scenario includes that option. The base case is read first.
                        var simulationpairs = new MultikeyDictionary<string, double>(2);
                        bool isdiff = true;

                        string basecaselabel = vm.SelectedScenarios.Where(x => x.IsBaseCase).Select(x => x.Label).First();
                        var baseresult = availableresults[basecaselabel].Result;
                        ConjointScenario basescenario = availableresults[basecaselabel].Scenario;
                        var baselabels = basescenario.Options.Select(o => o.Label).ToList();
                        if (this.Exercise.NoneParameter && basescenario.IncludeNoneOption)
                        {
                            baselabels.Add("None");
                        }

                        int basegroupcount = baselabels.Count();
                        int concepts = basescenario.Options.Length;
                        var baseresultvalues = baseresult.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share);
                        for (int a = 0; a < baseresultvalues.Length; ++a)
                        {
                            simulationpairs[basecaselabel, baselabels[a]] = baseresultvalues[a];
                        }
                        // The data style is a percentage.
                        isdiff = true;

                        foreach(var kv in availableresults.Where(x => x.Value.Result.ResultType == "Simulation" && x.Key != basecaselabel))
                        {
                            var kvlabel = kv.Key;
                            var kvresults = kv.Value;
                            var result = kvresults.Result;
                            ConjointScenario scenario = kvresults.Scenario;

                            var labels = scenario.Options.Select(o => o.Label).ToList();
                            if (this.Exercise.NoneParameter && scenario.IncludeNoneOption)
                            {
                                labels.Add("None");
                            }

                            int groupcount = labels.Count();
                            concepts = scenario.Options.Length;
                            var resultvalues = result.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share);
                            for (int a = 0; a < resultvalues.Length; ++a)
                            {
                                simulationpairs[kvlabel, labels[a]] = resultvalues[a];
                            }
                        }

                        // Columns are the distinct scenario labels and rows the distinct option
                        // labels across all collected pairs.
                        var lbls = simulationpairs.Keys.Select(k => k[0]).Distinct().ToArray();
                        var cats = simulationpairs.Keys.Select(k => k[1]).Distinct().ToArray();
                        SimulatorGridCellStyles datastyle = SimulatorGridCellStyles.Normal;
                        if(isdiff)
                        {
                            datastyle = SimulatorGridCellStyles.Percentage;
                        }

                        summaryreport.Write();
                        summaryreport.Write("Base Case", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.DataStyle);
                        summaryreport.LineFeed();
                        summaryreport.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                        foreach(var l in lbls)
                        {
                            // The base case's column header is drawn dark blue and the others
                            // black.
                            Color basecolor = l == basecaselabel ? Colors.DarkBlue : Colors.Black;
                            summaryreport.Write(l, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle, SimulatorGridCellStyles.Normal, default(int?), basecolor);
                        }
                        summaryreport.LineFeed();

                        foreach(var cat in cats)
                        {
                            summaryreport.Write(cat, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                            foreach(var l in lbls)
                            {
                                Color basecolor = l == basecaselabel ? Colors.DarkBlue : Colors.Black;
                                // An option that a scenario lacks leaves an empty cell.
                                if(simulationpairs.ContainsKey(l,cat))
                                {
                                    summaryreport.Write(simulationpairs[l, cat], ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, datastyle, default(int?), basecolor);
                                }
                                else
                                {
                                    summaryreport.Write();
                                }
                            }
                            summaryreport.LineFeed();
                        }

                        summaryreport.LineFeed(2);
                        summaryreport.Write("Change vs. Base Case Report", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.DataStyle);
                        summaryreport.LineFeed(2);

                        summaryreport.Write();
                        summaryreport.Write("Base Case", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.DataStyle);
                        summaryreport.LineFeed();
                        summaryreport.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                        foreach(var l in lbls)
                        {
                            Color basecolor = l == basecaselabel ? Colors.DarkBlue : Colors.Black;
                            summaryreport.Write(l, ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle, SimulatorGridCellStyles.Normal, default(int?), basecolor);
                        }
                        summaryreport.LineFeed();
                        foreach (var cat in cats)
                        {
                            summaryreport.Write(cat, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                            foreach (var l in lbls)
                            {
                                Color basecolor = l == basecaselabel ? Colors.DarkBlue : Colors.Black;
                                if (simulationpairs.ContainsKey(l, cat))
                                {
                                    // Each change is the scenario's share minus the base case's
                                    // share for the same option, or minus 0 when the base lacks
                                    // that option: 0.35 against a base of 0.40 gives -0.05.
                                    double basepoint = 0.0;
                                    if(simulationpairs.ContainsKey(basecaselabel, cat))
                                    {
                                        basepoint = simulationpairs[basecaselabel, cat];
                                    }
                                    double d = simulationpairs[l, cat] - basepoint;
                                    summaryreport.Write(d, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, datastyle, default(int?), basecolor);
                                }
                                else
                                {
                                    summaryreport.Write();
                                }
                            }
                            summaryreport.LineFeed();
                        }
                        summaryreport.LineFeed(2);
                    }
                    else
                    {
                        // Without a base-case comparison, each checked scenario gets its own block
                        // according to its result type.
                        foreach(var kvlabel in selected.Keys)
                        {
                            if (selected[kvlabel])
                            {
                                var kvresults = availableresults[kvlabel];
                                var result = kvresults.Result;
                                ConjointScenario scenario = kvresults.Scenario;

                                if(availableresults[kvlabel].Result.ResultType == "Simulation")
                                {
                                    summaryreport.Write(string.Format("Summary for {0}", kvlabel), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Heading1 | ReportGridCellStyles.CaptionStyle);
                                    summaryreport.LineFeed();

                                    // Result warnings are listed in dark red above the table.
                                    if(result.Warnings != null && result.Warnings.Count() > 0)
                                    {
                                        foreach(var warning in result.Warnings)
                                        {
                                            summaryreport.Write(warning, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DescriptionOffStyle, SimulatorGridCellStyles.Normal, default(int?), Colors.DarkRed);
                                            summaryreport.LineFeed();
                                        }
                                        summaryreport.LineFeed();
                                    }

                                    summaryreport.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                    summaryreport.Write(scenario.Settings.SimulationMethod.ToReportTitle(), ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                    summaryreport.LineFeed();

                                    {
                                        // One row per main report label with its Total-segment
                                        // share, formatted for the scenario's simulation method.
                                        var lbls = result.MainReportLabels.ToArray();
                                        {
                                            var rsltvals = result.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share);
                                            for (int a = 0; a < lbls.Count(); ++a)
                                            {
                                                summaryreport.Write(lbls[a], ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                                                summaryreport.Write(rsltvals[a], ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, ObjectiveFunction.Share.ToCellStyle(scenario.Settings.SimulationMethod));

                                                summaryreport.LineFeed();
                                            }
                                            summaryreport.LineFeed(2);
                                        }
                                    }
                                }
                                else if(availableresults[kvlabel].Result.ResultType == "Sensitivity")
                                {

                                    summaryreport.Write(string.Format("Summary for {0}", kvlabel), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Heading1 | ReportGridCellStyles.CaptionStyle);
                                    summaryreport.LineFeed();

                                    // Exhaustive sensitivity runs get only a note; other methods
                                    // are summarised per varied attribute.
                                    if (scenario.Settings.SearchSettings.SensitivityMethod == SensitivityMethod.Exhaustive)
                                    {
                                        summaryreport.Write("No summary is available for exhaustive sensitivity results", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                                        summaryreport.LineFeed();
                                    }
                                    else
                                    {
                                        // Flattens each sensitivity run into one item per option
                                        // and variable value it set, keeping the run id and
                                        // whether the option was prohibited in that run.
                                        List<ScenarioViewModel.SensitivityRunItem> lstsensitivities = new List<ScenarioViewModel.SensitivityRunItem>();
                                        for (int lvl = 0; lvl < result.SensitivityResultCount; ++lvl)
                                        {
                                            SimulationResult.SensitivityRunInfo ri = result.GetSensitivityRunInfo(lvl);
                                            foreach (OptionVariableValueTuple proddata in ri.OptionVariableValues)
                                            {
                                                ScenarioViewModel.SensitivityRunItem sensitivity = new ScenarioViewModel.SensitivityRunItem
                                                {
                                                    RunID = ri.ID,
                                                    Product = proddata.Option,
                                                    Attribute = proddata.Variable,
                                                    Value = proddata.Value,
                                                    IsProhibited = ri.ProhibitedConcepts != null && ri.ProhibitedConcepts.Contains(proddata.Option)
                                                };
                                                lstsensitivities.Add(sensitivity);
                                            }
                                        }

                                        string[] prodlabels = result.OptionLabels.AsArray();
                                        string[] netlabels = result.NettedShareLabels.AsArray();
                                        if (result.Warnings != null && result.Warnings.Count() > 0)
                                        {
                                            foreach (var warning in result.Warnings)
                                            {
                                                summaryreport.Write(warning, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DescriptionOffStyle, SimulatorGridCellStyles.Normal, default(int?), Colors.DarkRed);
                                                summaryreport.LineFeed();
                                            }
                                            summaryreport.LineFeed();
                                        }

                                        // Items are grouped by the varied attribute in ascending
                                        // index order. For each attribute, prods holds the
                                        // distinct option indices and vals the distinct values
                                        // tested, both sorted.
                                        foreach (var kv_att in lstsensitivities.GroupBy(x => x.Attribute).OrderBy(g => g.Key))
                                        {
                                            int curatt = kv_att.Key;

                                            int[] prods = kv_att.Select(x => x.Product).Distinct().OrderBy(p => p).ToArray();

                                            double[] vals = kv_att.Select(x => x.Value).Distinct().OrderBy(v => v).ToArray();

                                            // A netted share is reported when at least one of its
                                            // member options is among the varied options. Its
                                            // entry keeps just those members, found by matching
                                            // option labels.
                                            Dictionary<string, int[]> dicNetsToReport = new Dictionary<string, int[]>();
                                            foreach (string net in netlabels)
                                            {
                                                string[] prodlabels_net = scenario.Settings.NettedShareVariables[net];

                                                int[] prodindics = prodlabels.IndicesOf(l => prodlabels_net.Contains(l)).ToArray();
                                                if (prodindics.Any(x => prods.Contains(x)))
                                                {
                                                    dicNetsToReport[net] = prodindics.Where(x => prods.Contains(x)).ToArray();
                                                }
                                            }

                                            {
                                                // needtransposed stays true only while CompareTo
                                                // returns true for each option's and each net's
                                                // sorted values against vals. It then selects the
                                                // compact layout, one header row of values with a
                                                // row per option and per net; otherwise each option
                                                // and net gets its own header and row.
                                                bool needtransposed = true;

                                                foreach (int prod in prods)
                                                {
                                                    var lst = kv_att.Where(x => x.Product == prod).OrderBy(x => x.Value).ToList();
                                                    needtransposed &= lst.Select(x => x.Value).CompareTo(vals);
                                                }
                                                foreach (string net in dicNetsToReport.Keys)
                                                {
                                                     // For a net, only the first run for each value is
                                                     // kept, so the row has one cell per value.
                                                     var lst = kv_att.Where(x => dicNetsToReport[net].Contains(x.Product)).GroupBy(x => x.Value).Select(x => x.First()).OrderBy(x => x.Value).ToList();
                                                     needtransposed &= lst.Select(x => x.Value).CompareTo(vals);
                                                }

                                                bool sensitivitieswritten = false;
                                                // One block per reporting objective; the objective's
                                                // title is appended to the heading only when there
                                                // are several objectives.
                                                foreach (ObjectiveFunction obj in scenario.Settings.ReportObjectives)
                                                {
                                                    SimulatorGridCellStyles objconverter = obj.ToCellStyle(scenario.Settings.SimulationMethod);

                                                    string attributeresultslabel = string.Format("Results for {0}", this.AttributeInfo.GetAttributeLabel(curatt));
                                                    if (scenario.Settings.ReportObjectives.Count() > 1)
                                                    {
                                                        attributeresultslabel += string.Format(" [{0}]", obj.ToReportTitle(scenario.Settings.SimulationMethod));
                                                    }
                                                    summaryreport.Write(attributeresultslabel, ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DescriptionOffStyle);
                                                    summaryreport.LineFeed();

                                                    if (needtransposed)
                                                    {
                                                        summaryreport.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                                        {
                                                            // All value headers use the largest precision found
                                                            // among the values, and Uniqueify keeps two values
                                                            // that format alike from sharing a header; the
                                                            // trailing space added before Uniqueify is trimmed
                                                            // afterwards. With GetPrecision giving 1 for 2.5 and
                                                            // 0 for 1, the headers read 1.0 and 2.5.
                                                            int longestDescLength = vals.Select(v => v.GetPrecision()).Max();
                                                            UniqueLabelManager valuelabels = new UniqueLabelManager();
                                                            foreach (double d in vals)
                                                            {
                                                                string value = valuelabels.Uniqueify(d.ToString(string.Format("F{0}", longestDescLength)) + " ", true).Trim();
                                                                summaryreport.Write(value, ReportGridAlignment.Right, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                                            }
                                                            summaryreport.LineFeed();
                                                            
                                                            foreach (int prod in prods)
                                                            {
                                                                string prodname = prodlabels[prod];
                                                                summaryreport.Write(prodname, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                                                                foreach (ScenarioViewModel.SensitivityRunItem sensitivityrun in kv_att.Where(x => x.Product == prod).OrderBy(x => x.Value))
                                                                {
                                                                    // Cells come from the Total segment of the result
                                                                    // for this run and option, formatted with the
                                                                    // objective's cell style.
                                                                    summaryreport.Write(result.Results["Total", sensitivityrun.RunID, prodname][obj].Value, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, objconverter);
                                                                }
                                                                summaryreport.LineFeed();
                                                            }

                                                            foreach (string net in dicNetsToReport.Keys)
                                                            {
                                                                summaryreport.Write(net, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                                                                foreach (ScenarioViewModel.SensitivityRunItem sensitivityrun in kv_att.Where(x => dicNetsToReport[net].Contains(x.Product)).GroupBy(x => x.Value).Select(x => x.First()).OrderBy(x => x.Value))
                                                                {
                                                                    summaryreport.Write(result.Results["Total", sensitivityrun.RunID, net][obj].Value, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, objconverter);
                                                                }
                                                                summaryreport.LineFeed();
                                                            }
                                                        }

                                                        summaryreport.LineFeed(2);
                                                    }
                                                    else
                                                    {
                                                        // In the per-item layout, each option gets its own
                                                        // header row of the values it was run at, followed
                                                        // by one row of results.
                                                        foreach (int prod in prods)
                                                        {
                                                            //fill column headers with values
                                                            var lst = kv_att.Where(x => x.Product == prod).OrderBy(x => x.Value).ToList();
                                                            summaryreport.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                                            int longestDescLength = lst.Select(x => x.Value).Select(v => v.GetPrecision()).Max();
                                                            UniqueLabelManager valuelabels = new UniqueLabelManager();
                                                            foreach (double d in lst.Select(x => x.Value))
                                                            {
                                                                string value = valuelabels.Uniqueify(d.ToString(string.Format("F{0}", longestDescLength)) + " ", true).Trim();
                                                                summaryreport.Write(value, ReportGridAlignment.Right, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                                            }

                                                            //fill in first row with product name
                                                            summaryreport.LineFeed();
                                                            summaryreport.Write(prodlabels[prod], ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                                                            foreach (ScenarioViewModel.SensitivityRunItem ri in lst)
                                                            {
                                                                summaryreport.Write(result.Results["Total", ri.RunID, prodlabels[prod]][obj].Value, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, objconverter);
                                                            }

                                                            //move to 2nd row to start actual data
                                                            summaryreport.LineFeed(2);
                                                        }

                                                        //move to rows for net summaries
                                                        foreach (string net in dicNetsToReport.Keys)
                                                        {
                                                            // Nets follow the same per-item layout, with one run
                                                            // per distinct value and the net name in italics.
                                                            var lst = kv_att.Where(x => dicNetsToReport[net].Contains(x.Product)).GroupBy(x => x.Value).Select(x => x.First()).OrderBy(x => x.Value).ToList();
                                                            summaryreport.Write("Label", ReportGridAlignment.Left, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                                            int longestDescLength = lst.Select(x => x.Value).Select(v => v.GetPrecision()).Max();
                                                            UniqueLabelManager valuelabels = new UniqueLabelManager();
                                                            foreach (double d in lst.Select(x => x.Value))
                                                            {
                                                                string value = valuelabels.Uniqueify(d.ToString(string.Format("F{0}", longestDescLength)) + " ", true).Trim();
                                                                summaryreport.Write(value, ReportGridAlignment.Right, ReportGridFontStyle.Bold, ReportGridCellStyles.CaptionStyle | ReportGridCellStyles.DataStyle);
                                                            }

                                                            summaryreport.LineFeed();
                                                            summaryreport.Write(net, ReportGridAlignment.Right, ReportGridFontStyle.Italic, ReportGridCellStyles.DataStyle);
                                                            foreach (ScenarioViewModel.SensitivityRunItem ri in lst)
                                                            {
                                                                var val = result.Results["Total", ri.RunID, net][obj].Value;
                                                                summaryreport.Write(val, ReportGridAlignment.Right, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle, objconverter);
                                                            }

                                                            summaryreport.LineFeed(2);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if(availableresults[kvlabel].Result.ResultType == "Search")
                                {
                                    summaryreport.Write(string.Format("Summary for {0}", kvlabel), ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.Heading1 | ReportGridCellStyles.CaptionStyle);
                                    summaryreport.LineFeed();
                                    // Search results get only a heading, plus a note when the
                                    // search was exhaustive.
                                    if (scenario.Settings.SearchSettings.SearchAlgorithm == SearchAlgorithm.Exhaustive)
                                    {
                                        summaryreport.Write("No summary is available for exhaustive search results", ReportGridAlignment.Left, ReportGridFontStyle.Regular, ReportGridCellStyles.DataStyle);
                                        summaryreport.LineFeed();
                                    }
                                }
                            }
                        }
                    }
                    // Writing is finished before the summary sheet is moved to the front and made
                    // the selected sheet.
                    summaryreport.FinishedWriting();

                    (summaryreport as SynetorsReportGridData).CurrentSheet.MoveToIndex(0);
                    wb.WindowOptions.SelectedWorksheet = (summaryreport as SynetorsReportGridData).CurrentSheet;
                }

                
                // The default name is Simulation Report.xlsx; the extension the user chooses
                // decides the workbook format.
                SaveFileDialog sfd = new SaveFileDialog
                {
                    Title = "Save Excel Report",
                    DefaultExt = ".xlsx",
                    Filter = "Excel 2007 Workbook (*.xlsx)|*.xlsx|Excel 97-2003 Workbook (*.xls)|*.xls",
                    FileName = "Simulation Report.xlsx"
                };
                if(sfd.ShowDialog() == true)
                {
                    string filename = sfd.FileName;
                    // A name ending in "xls" selects the Excel97To2003 format: report.xls does,
                    // while report.xlsx ends in "lsx" and is saved in the Excel2007 format.
                    if(filename.EndsWith("xls"))
                    {
                        wb.SetCurrentFormat(WorkbookFormat.Excel97To2003);
                    }
                    else
                    {
                        wb.SetCurrentFormat(WorkbookFormat.Excel2007);
                    }

                    wb.Save(filename);

                    // After saving, the user may open the file with its associated program through
                    // the shell.
                    if(userinteraction.Present("The file saved successfully.  Would you like to open it?", "Export successful", UserInteractionOptions.YesNo, UserInteractionImage.Question) == UserInteractionResult.Yes)
                    {
                        System.Diagnostics.Process.Start(filename);
                    }
                }
            }
            catch(Exception exception)
            {
                userinteraction.Present("An error occurred during the export: " + exception.Message, "Export failed", UserInteractionOptions.Ok, UserInteractionImage.Information);
            }
        }

        public BasicCommand PowerPointReportCommand { get; private set; }
        /// <summary>
        /// Builds a presentation report from scenarios whose results are of type "Simulation". As
        /// in ExcelReport, the parameter must be a SimulationRunInfo, new scenarios start checked
        /// and the dialog's choices are remembered. The generator receives only the checked results
        /// and the dialog's settings, and the file is saved in the Pptx2010 format.
        /// </summary>
        void PowerPointReport(object parameter)
        {
            UIServices.SetBusyState();

            //the parameter is a bit of overloaded
            if (parameter == null || !(parameter is ScenarioViewModel.SimulationRunInfo))
            {
                throw new Exception("There was an error in creating the report.  Information needed for the report was not provided.");
            }
            ScenarioViewModel.SimulationRunInfo runinfo = (ScenarioViewModel.SimulationRunInfo)parameter;
            var userinteraction = runinfo.UserInteraction;
            try
            {
                Dictionary<string, PowerPointReportItem> availableresults = this.Scenarios.Where(s => s.HasResults && s.SimulationResult.ResultType == "Simulation").ToDictionary(k => k.Label, v => new PowerPointReportItem
                {
                    Result = v.SimulationResult,
                    ScenarioVM = v,
                    IsDirty = v.DirtySinceSimulation
                });


                if (availableresults.Count() == 0)
                {
                    userinteraction.Present("A PowerPoint report requires simulation results from basic scenarios (those that do not include range fields).  Before creating the report, please run the scenarios which will be included in the report.", "PowerPoint Report", UserInteractionOptions.Ok, UserInteractionImage.Information, runinfo.ParentWindow);
                    return;
                }
               

                foreach (var s in this.Scenarios.Select(s => s.Label))
                {
                    if (!this.dicSelectedScenarios.ContainsKey(s))
                    {
                        this.dicSelectedScenarios[s] = true;
                    }
                }
                PowerPointReportSettingsViewModel vm = PowerPointReportSettingsViewModel.Create(this, this.dicSelectedScenarios, availableresults);
                WindowViewLoadService.ShowWindow(vm, true, ((ScenarioViewModel.SimulationRunInfo)parameter).ParentWindow, this.Project.AdditionalSettings, this.SelectedExerciseLabel, this.SelectedUtilityRun);
                if (!vm.Success)
                {
                    return;
                }

                Dictionary<string, bool> selected = vm.SelectedScenarios.ToDictionary(k => k.Label, v => v.IsChecked);
                foreach (var k in selected.Keys)
                {
                    if (this.dicSelectedScenarios.ContainsKey(k))
                    {
                        this.dicSelectedScenarios[k] = selected[k];
                    }
                }

                SaveFileDialog sfd = new SaveFileDialog
                {
                    Title = "Save PowerPoint Report",
                    DefaultExt = ".pptx",
                    Filter = "PowerPoint Presentation (*.pptx)|*.pptx",
                    FileName = "Simulation Report.pptx"
                };
                if (sfd.ShowDialog() == true)
                {
                    string filename = sfd.FileName;

                    UIServices.SetBusyState();

                    // The filter uses dicSelectedScenarios, updated above from the dialog, to keep
                    // only the checked entries.
                    Presentation reporter = PowerPointReportGenerator.Create(this.Exercise, this.DemographicProvider, this.SelectedUtilityRun, availableresults.Where(r => this.dicSelectedScenarios[r.Key]).ToDictionary(k => k.Key, v => v.Value), vm);
                    reporter.SaveToFile(filename, FileFormat.Pptx2010);

                    if (userinteraction.Present("The file saved successfully.  Would you like to open it?", "Export successful", UserInteractionOptions.YesNo, UserInteractionImage.Question) == UserInteractionResult.Yes)
                    {
                        System.Diagnostics.Process.Start(filename);
                    }
                }
            }
            catch (Exception exception)
            {
                userinteraction.Present("An error occurred during the export: " + exception.Message, "Export failed", UserInteractionOptions.Ok, UserInteractionImage.Information);
            }
        }

        public BasicCommand CreateSimPackageCommand { get; private set; }
        /// <summary>
        /// Exports a .sim package containing only the currently selected exercise, with the utility
        /// runs and scenarios checked in the dialog. Branding and the current client license info
        /// are stored with it. Scenarios are written into the exercise first, converted with true.
        /// Errors are presented through the run's user interaction.
        /// </summary>
        void CreateSimPackage(object parameter)
        {
            //the parameter is a bit of overloaded
            if (parameter == null || !(parameter is ScenarioViewModel.SimulationRunInfo))
            {
                throw new Exception("There was an error in simulation.  Information needed for simulation was not provided.");
            }
            ScenarioViewModel.SimulationRunInfo runinfo = (ScenarioViewModel.SimulationRunInfo)parameter;
            var userinteraction = runinfo.UserInteraction;
            try
            {
                CreateSimPackageViewModel vm = CreateSimPackageViewModel.Create(this);
                WindowViewLoadService.ShowWindow(vm, true, runinfo.ParentWindow);
                if(vm.Success)
                {
                    var exercises = new string[] { this.SelectedExerciseLabel };
                    var includeutilities = vm.UtilityRuns.Where(x => x.IsChecked).Select(x => x.Label).ToList();
                    var includescenarios = vm.Scenarios.Where(x => x.IsChecked).Select(x => x.Label).ToList();

                    SimulatorPermissionsManager spm = new SimulatorPermissionsManager();
                    foreach(var perm in vm.Permissions)
                    {
                        // Each permission level arrives as its description text and is converted
                        // back with FromDescription.
                        spm[perm.Permission] = perm.Level.FromDescription<PermissionLevel>();
                    }

                    var image = vm.BrandingImage;
                    var color = vm.BrandingColor;

                    if (this.Exercise != null)
                    {
                        this.Exercise.Scenarios = this.colScenarios.Select((s,i) => s.ToScenario(this.AttributeInfo, true)).ToArray();
                    }

                    SimulatorArchive package = SimulatorArchive.Create(vm.PackageFileName, this.Project, exercises, includeutilities, includescenarios, spm, image, color, LicensingHelpers.GetClientLicenseInfo());

                    userinteraction.Present("The package was created successfully.", "Creation successful", UserInteractionOptions.Ok, UserInteractionImage.Information);
                }
            }
            catch (Exception exception)
            {
                userinteraction.Present("An error occurred during the package creation: " + exception.Message, "Creation failed", UserInteractionOptions.Ok, UserInteractionImage.Information);
            }
        }

        public BasicCommand CreateExcelSimulatorCommand { get; private set; }
        /// <summary>
        /// Generates a spreadsheet-based simulator for the selected exercise from the dialog's
        /// settings: utility run, simulation method, maximum products, segmentation variables, an
        /// optional weighting variable and the exponent choice. The parameter must be a
        /// SimulationRunInfo.
        /// </summary>
        public void CreateExcelSimulator(object parameter)
        {
            //the parameter is a bit of overloaded
            if (parameter == null || !(parameter is ScenarioViewModel.SimulationRunInfo))
            {
                throw new Exception("There was an error in simulation.  Information needed for simulation was not provided.");
            }
            ScenarioViewModel.SimulationRunInfo runinfo = (ScenarioViewModel.SimulationRunInfo)parameter;
            var userinteraction = runinfo.UserInteraction;
            try
            {
                CreateExcelSimulatorViewModel vm = CreateExcelSimulatorViewModel.Create(this);
                WindowViewLoadService.ShowWindow(vm, true, runinfo.ParentWindow, this.Project.AdditionalSettings, this.SelectedExerciseLabel);
                if (vm.Success)
                {
                    UIServices.SetBusyState();

                    string utilityrun = vm.SelectedUtilityRun;
                    SimulationMethod simmethod = vm.SelectedSimulationMethod;
                    int maxproducts = vm.MaxProducts;
                    List<string> segmentationvars = vm.SelectedSegmentationVariables.ToList();
                    string weightvar = null;
                    // The dialog's no-weighting entry maps to a null weighting variable.
                    if (vm.SelectedWeightingVariable != vm.NoWeightingText)
                    {
                        weightvar = vm.SelectedWeightingVariable;
                    }

                    var includeexponent = vm.IncludeExponent;

                    ExcelSimulator.Create(vm.SimulatorFileName, this.Project, this.SelectedExerciseLabel, utilityrun, simmethod, maxproducts, segmentationvars, weightvar, includeexponent, userinteraction);
                }
            }
            catch(Exception exception)
            {
                userinteraction.Present("An error occurred during simulator creation: " + exception.Message, "Creation failed", UserInteractionOptions.Ok, UserInteractionImage.Information);
            }
        }

        /// <summary>
        /// Precision stored in the project's AdditionalSettings under "Precision", defaulting to 1.
        /// Reading it when no value is stored writes the default into the settings. The setter
        /// stores the value as text, marks the project dirty even when there is no project, and
        /// also raises PrecisionLevel.
        /// </summary>
        public int Precision
        {
            get
            {
                int precision = 1;
                if(this.Project != null)
                {
                    if(this.Project.AdditionalSettings.ContainsKey("Precision"))
                    {
                        precision = this.Project.AdditionalSettings.GetValueAsType<int>("Precision");
                    }
                    else
                    {
                        this.Project.AdditionalSettings["Precision"] = precision.ToString();
                    }
                }
                return precision;
            }
            set
            {
                if(this.Project != null)
                {
                    this.Project.AdditionalSettings["Precision"] = value.ToString();
                }
                this.IsDirty = true;
                this.RaisePropertyChanged("Precision");
                this.RaisePropertyChanged("PrecisionLevel");
            }
        }

        private ObservableCollection<GalleryItem> precisionlevels;
        public ObservableCollection<GalleryItem> PrecisionLevels
        {
            get
            {
                return this.precisionlevels;
            }
            set
            {
                this.precisionlevels = value;
                this.RaisePropertyChanged("PrecisionLevels");
            }
        }

        /// <summary>
        /// Maps Precision to the gallery item at the same index and back: precision 3 selects the
        /// item "   3   ".
        /// </summary>
        public GalleryItem PrecisionLevel
        {
            get
            {
                return this.PrecisionLevels[this.Precision];
            }
            set
            {
                this.Precision = this.PrecisionLevels.IndexOf(value);
                this.RaisePropertyChanged("PrecisionLevel");
            }
        }

        /// <summary>
        /// Preset culture names in display order. GetCurrencyOptions treats an option index below
        /// this array's length as a preset and the next index as the custom option.
        /// </summary>
        readonly string[] currencypresets = new string[]{ "en-US", "de-DE", "en-GB", "ja-JP", "zh-CN", "de-CH" };
        public ObservableCollection<CheckBoxOption> CurrencyOptions { get; set; }
        public BasicCommand CustomCurrencyOptionCommand { get; set; }
        /// <summary>
        /// Lets the user pick any culture for currency display. The dialog starts on the project's
        /// stored locale or the application locale. When it changes, the new locale is stored and
        /// the custom option is cleared for a preset or set to the new name otherwise, before the
        /// options are rebuilt. The command is enabled only with a project, which the direct
        /// Project accesses here rely on.
        /// </summary>
        void CustomCurrencyOption(object parameter)
        {
            UIServices.SetBusyState();

            try
            {
                var currentlocale = this.ApplicationSettings.Locale.Name;
                // Project?. makes the check false when there is no project, leaving the
                // application locale in place.
                bool additionalSettingsContainsLocale = Project?.AdditionalSettings.ContainsKey("CurrencyLocale") ?? false;
                if (additionalSettingsContainsLocale)
                {
                    currentlocale = Project.AdditionalSettings.GetValueAsType<string>("CurrencyLocale");
                }
                CustomCurrencyOptionViewModel vm = CustomCurrencyOptionViewModel.Create(currentlocale);
                WindowViewLoadService.ShowWindow(vm, true, (parameter as Window), this.Project.AdditionalSettings, this.SelectedExerciseLabel);
                if (vm.IsDirty)
                {
                    this.IsDirty = true;
                    var newloc = vm.Locale;

                    this.Project.AdditionalSettings["CurrencyLocale"] = newloc.Name;
                    // Choosing fr-FR stores it as both the currency locale and the custom option;
                    // choosing en-GB clears the custom option.
                    if (newloc.Name.IsOneOf(currencypresets))
                    {
                        this.Project.AdditionalSettings["CustomCurrencyOption"] = string.Empty;
                    }
                    else
                    {
                        this.Project.AdditionalSettings["CustomCurrencyOption"] = newloc.Name;
                    }
                    this.CurrencyOptions = this.GetCurrencyOptions();
                    this.RaisePropertyChanged("CurrencyOptions");
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Builds the currency choices: the six presets plus one custom entry when a custom locale
        /// is known, each checked when it matches the current locale. Checking an option writes its
        /// locale back and marks the project dirty. With current locale fr-FR and no stored custom
        /// option, this gives seven options with the last one checked.
        /// </summary>
        private ObservableCollection<CheckBoxOption> GetCurrencyOptions()
        {
            var lst = new ObservableCollection<CheckBoxOption>();

            string currentlocale = this.ApplicationSettings.Locale.Name;

            bool additionalSettingsContainsLocale = Project?.AdditionalSettings.ContainsKey("CurrencyLocale") ?? false;
            if(additionalSettingsContainsLocale)
            {
                currentlocale = Project.AdditionalSettings.GetValueAsType<string>("CurrencyLocale");
            }


            bool additionalSettingsContainsCustomOption = Project?.AdditionalSettings.ContainsKey("CustomCurrencyOption") ?? false;
            string customcurrencyoption = null;
            if (additionalSettingsContainsCustomOption)
            {
                customcurrencyoption = Project.AdditionalSettings.GetValueAsType<string>("CustomCurrencyOption");
            }

            // A current locale outside the presets with no stored custom option becomes the custom
            // option, and is saved to the project when there is one.
            if (string.IsNullOrEmpty(customcurrencyoption) && !currentlocale.IsOneOf(this.currencypresets))
            {
                customcurrencyoption = currentlocale;
                if (this.Project != null)
                {
                    this.Project.AdditionalSettings["CustomCurrencyOption"] = currentlocale;
                }
            }

            for (int i = 0; i < this.currencypresets.Length; ++i)
            {
                lst.Add(new CheckBoxOption(CurrencyDisplayFormatter.FormatDisplay(this.currencypresets[i]), currentlocale == this.currencypresets[i]));
            }
            if (!string.IsNullOrEmpty(customcurrencyoption))
            {
                lst.Add(new CheckBoxOption(CurrencyDisplayFormatter.FormatDisplay(customcurrencyoption), currentlocale == customcurrencyoption));
            }

            foreach (CheckBoxOption item in lst)
            {
                // The handler runs on each dirty change but writes the locale only when the item
                // has become checked. Indices 0 to 5 pick a preset, and index 6 picks the stored
                // custom option.
                item.IsDirtyChanged += (o, e) =>
                {
                    if (item.IsChecked)
                    {
                        int itemidx = lst.IndexOf(item);
                        if (itemidx < this.currencypresets.Length)
                        {
                            this.Project.AdditionalSettings["CurrencyLocale"] = this.currencypresets[itemidx];
                        }
                        else
                        {
                            this.Project.AdditionalSettings["CurrencyLocale"] = this.Project.AdditionalSettings.GetValueAsType<string>("CustomCurrencyOption");
                        }
                    }
                    this.IsDirty |= item.IsDirty;
                };
            }

            return lst;
        }

        /// <summary>
        /// Opens a project file after closing any open one; a cancelled save prompt ends it there.
        /// Only a .sim extension loads a package, and a licensing refusal returns without an error.
        /// Any exception is rethrown wrapped with the file name and the original message, keeping
        /// the original as the inner exception.
        /// </summary>
        void OpenProjectFile(string filename)
        {
            try
            {
                this.ShouldStillOpen = true;
                if (this.HasProject)
                {
                    this.CloseProject(null);
                }
                if (!this.ShouldStillOpen)
                {
                    return;
                }

                // The extension is compared case-insensitively, so STUDY.SIM loads as well.
                if (string.Compare(Path.GetExtension(filename), ".sim", true) == 0)
                {   //sim-only package
                    bool wasabletoopen = this.LoadFromSimulatorPackageFile(filename);
                    if(!wasabletoopen)
                    {
                        return;
                    }
                }

                // Summaries are rebuilt after the exercise has been selected by the loader.
                this.UpdateUtilityRunSummaries();
            }
            catch(Exception exception)
            {
                throw new Exception(string.Format("There was a problem opening '{0}':\n\n{1}", filename, exception.Message), exception);
            }
        }




        /// <summary>
        /// Runs before sign-out; returning false keeps the user signed in. For an open dirty
        /// project, Yes saves and closes, No closes without saving, and Cancel stays. A clean
        /// project asks for confirmation and then closes, and with no project the user only
        /// confirms. Saving passes "UserClick" so SaveProject does not ask again, and closing
        /// passes "nosave" so CloseProject does not prompt a second time.
        /// </summary>
        bool Licensing_UserSigningOut()
        {
            if (this.HasProject)
            {
                if (this.HasProject && this.IsDirty)
                {
                    var result = MessageBox.Show("Before signing out the current project must be closed, however the project has unsaved changes.  Would you like to save the changes and close the project before signing out?\n\n   Select Yes to save and close the project before signing out\n   Select No to close the project without saving and then sign out\n   Select Cancel to return to the project without signing out", "Sign Out", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                    else if (result == MessageBoxResult.Yes)
                    {
                        this.SaveProject("UserClick");
                    }
                    this.CloseProject("nosave");
                }
                else
                {
                    if (MessageBox.Show("Before signing out the current project must be closed.  Are you sure you want to sign out?", "Sign Out", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return false;
                    }
                    this.CloseProject("nosave");
                }
            }
            else
            {
                if (MessageBox.Show("Are you sure you want to sign out?", "Sign Out", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return false;
                }
            }

            return true;
        }


    }
}
