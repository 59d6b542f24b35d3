/*
 * Builds editable per-product adjustment rows and target shares from a conjoint scenario's
 * external-effects settings, solves for adjustments that bring simulated shares to those targets,
 * and writes the results back. The constructor is private and Create fills both ShareAdjustments
 * and ProductTargetShares with one row per scenario option, plus a trailing "None" row when the
 * exercise has a none parameter and the scenario includes the none option, so index i means the
 * same product in each list. AdjustmentTypeIndex, 0 for utility and 1 for multiplier, picks which
 * column is shown, the label wording and which solver SolveShareAdjustments calls. FromViewModel
 * copies the rows into an ExternalEffectsSettings, and IsDirty with IsDirtyChanged reports edits.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;


using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;
using System.Windows;
using System.Diagnostics;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// ViewModel for the share adjustment settings window for a conjoint scenario.
    /// </summary>
    internal class ShareAdjustmentSettingsViewModel :
        ViewModelBase
    {
        /// <summary>
        /// The scenario being modified.
        /// </summary>
        private IConjointScenario scenario;

        /// <summary>
        /// The exercise generating simulated choices for this scenario.
        /// </summary>
        private IConjointExerciseInfo exercise;

        /// <summary>
        /// Passed through unchanged to both solver calls.
        /// </summary>
        private IRespondentWeightingProvider weightprovider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShareAdjustmentSettingsViewModel"/> class.
        /// </summary>
        private ShareAdjustmentSettingsViewModel()
        {
            this.IsExpanded = true;
            this.ErrorText = string.Empty;
            this.CloseWindowSaveCommand = new BasicCommand(CloseWindowSave);
            this.CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
            this.SolveShareAdjustmentsCommand = new BasicCommand(SolveShareAdjustments);
        }

        /// <summary>
        /// Creates the ShareAdjustmentSettingsViewModel
        /// </summary>
        /// <param name="scenario">the scenario</param>
        /// <param name="exercise">the simulation exercise</param>
        /// <param name="weightprovider">a respondent weight provider</param>
        /// <param name="selectedutilityrun">a utility run</param>
        /// <returns>the ViewModel</returns>
        public static ShareAdjustmentSettingsViewModel Create(IConjointScenario scenario, IConjointExerciseInfo exercise, IRespondentWeightingProvider weightprovider, string selectedutilityrun)
        {
            // AdjustmentTypeIndex and ShareAdjustments are assigned below through their setters,
            // so a freshly created view model is already dirty, and a scenario stored with the
            // multiplier method shows the legacy notice during Create.
            var vm = new ShareAdjustmentSettingsViewModel();
            vm.scenario = scenario;
            vm.exercise = exercise;
            vm.weightprovider = weightprovider;
            vm.utilityrunlabel = selectedutilityrun;
            // The warning appears only when the exponent is exactly 1.0.
            vm.ShowExponentWarning = vm.scenario.Settings.Exponent == 1.0;

            ExternalEffectsSettings settings = vm.scenario.Settings.ExternalEffectsSettings;

            vm.AdjustmentTypeIndex = (settings.ShareAdjustmentMethod == ShareAdjustmentMethod.Multiplier) ? 1 : 0;

            // Initialize the share adjustments.
            bool hasNone = vm.exercise.NoneParameter && vm.scenario.IncludeNoneOption;
            // Example: three options with the none option active give four rows, indices 0 to 2
            // for the options and 3 for None.
            int numProducts = vm.scenario.Options.Count() + (hasNone ? 1 : 0);

            vm.ShareAdjustments = new ObservableCollection<ShareAdjustment>();

            for (int i = 0; i < numProducts; i++)
            {
                string productname = null;
                if (hasNone && i == numProducts - 1)
                {
                    productname = "None";
                }
                else
                {
                    productname = vm.scenario.Options[i].Label;
                    if (string.IsNullOrWhiteSpace(productname))
                    {
                        // Blank labels are numbered from one, so an unlabelled first option
                        // becomes Product 1.
                        productname = "Product " + (i + 1);
                    }
                }
                // Stored arrays that are missing or shorter than the row count fall back to
                // neutral values: multiplier 1.0 and utility 0.0. Example: a two-entry multiplier
                // array with four rows leaves rows 2 and 3 at 1.0.
                var x = new ShareAdjustment(productname)
                {
                    Multiplier = (settings.MultiplierAdjustments == null || i >= settings.MultiplierAdjustments.Length) ? 1.0 : settings.MultiplierAdjustments[i],
                    Utility = (settings.UtilityAdjustments == null || i >= settings.UtilityAdjustments.Length) ? 0.0 : settings.UtilityAdjustments[i]
                };
                vm.ShareAdjustments.Add(x);
            }

            // Whenever the share adjustments or exercise change, we are dirty.
            vm.ShareAdjustments.CollectionChanged +=  (sender, args) => { vm.IsDirty = true; };

            // Initialize the target shares.
            vm.ProductTargetShares = new ObservableCollection<ProductTargetShare>();

            // Uses the same naming rules as the loop above so both lists line up by index; a
            // missing target share defaults to 0.0.
            for (int i = 0; i < numProducts; i++)
            {
                string productname = null;
                if (hasNone && i == numProducts - 1)
                {
                    productname = "None";
                }
                else
                {
                    productname = vm.scenario.Options[i].Label;
                    if (string.IsNullOrWhiteSpace(productname))
                    {
                        productname = "Product " + (i + 1);
                    }
                }
                var x = new ProductTargetShare(productname)
                {
                    TargetShare = (settings.TargetShares == null || i >= settings.TargetShares.Length) ? 0.0 : settings.TargetShares[i]
                };
                vm.ProductTargetShares.Add(x);
            }
            // Whenever the target share or exercise change, we are dirty.
            vm.ProductTargetShares.CollectionChanged += delegate { vm.IsDirty = true; };


            return vm;
        }

        public bool ShowExponentWarning
        {
            get
            {
                return this.showexponentwarning;
            }
            set
            {
                this.showexponentwarning = value;
                this.RaisePropertyChanged("ShowExponentWarning");
            }
        }

        public string ExponentUnchangedWarning
        {
            get
            {
                // Wording follows AdjustmentTypeIndex, which is why that property's setter raises
                // a change notification for this one.
                return "Warning: prior to making " + (this.AdjustmentTypeIndex == 1 ? "aggregate share adjustments" : "utility adjustments") + " to make simulated shares match target shares, it is recommended to consider whether tuning the Exponent to be different from 1.0 could improve predictions for target shares.  Currently, the Exponent is at the default 1.0 setting.";
            }
        }
        private bool showexponentwarning = false;
        /// <summary>
        /// Gets or sets the AdjustmentTypeIndex index (AdjustmentType combobox value).
        /// </summary>
        public int AdjustmentTypeIndex
        {
            get { return adjustmenttypeindex; }
            set
            {
                this.adjustmenttypeindex = value;
                // The notice appears every time the value is set to 1, not only when it changes to
                // 1.
                if (this.adjustmenttypeindex == 1)
                    MessageBox.Show("Aggregate Share Adjustment has weaknesses and is provided for legacy purposes only.  Previous software such as SMRT referred to this as the 'External Effect' adjustment.\n\nThese superior methods should be preferred in adjusting for external effects:\n   Product Availability (Multi-store)\n   Product Awareness\n   Utility Adjustment\n\nPlease see the documentation for more information.", SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                this.IsDirty = true;
                this.RaisePropertyChanged("AdjustmentTypeIndex");
                this.RaisePropertyChanged("ExponentUnchangedWarning"); // labels differ depending on adjustment type
                // These display properties are computed from AdjustmentTypeIndex rather than
                // stored, so they must be re-raised here for bindings to refresh.
                this.RaisePropertyChanged("ShareAdjustments");
                this.RaisePropertyChanged("ExpanderLabel");
                this.RaisePropertyChanged("UtilityAdjustmentVisibility");
                this.RaisePropertyChanged("ShareMultiplierVisibility");
            }
        }
        private int adjustmenttypeindex;

        public Visibility UtilityAdjustmentVisibility
        {
            get
            {
                // Only index 0 shows the utility column and only index 1 the multiplier column;
                // any other value hides both.
                if (this.AdjustmentTypeIndex != 0)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility ShareMultiplierVisibility
        {
            get
            {
                if (this.AdjustmentTypeIndex != 1)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets the share adjustments.
        /// </summary>
        public ObservableCollection<ShareAdjustment> ShareAdjustments
        {
            get { return shareadjustments; }
            set
            {
                this.shareadjustments = value;
                this.IsDirty = true;
                this.RaisePropertyChanged("ShareAdjustments");
            }
        }
        private ObservableCollection<ShareAdjustment> shareadjustments;


        /// <summary>
        /// Gets or sets the product target shares.
        /// </summary>
        public ObservableCollection<ProductTargetShare> ProductTargetShares { get; set; }



        public bool IsExpanded { get; set; }

        public string ExpanderLabel
        {
            get
            {
                // Any index other than 0 reads as multiplier.
                string name = this.AdjustmentTypeIndex == 0 ? "utility" : "multiplier";
                return string.Format("Solve for {0} adjustment to match shares", name);
            }
        }

        public string ErrorText { get; private set; }


        public event EventHandler IsDirtyChanged;

        /// <summary>
        /// Indicates the ViewModel state has changed.
        /// </summary>
        public bool IsDirty
        {
            get { return isdirty; }
            internal set
            {
                // Both notifications fire on every assignment, even when the value does not
                // change.
                isdirty = value;
                this.RaisePropertyChanged("IsDirty");
                if (this.IsDirtyChanged != null)
                    this.IsDirtyChanged(this, EventArgs.Empty);
            }
        }

        #region SolveForShareAdjustments

        /// <summary>
        /// Gets the SolveShareAdjustments command.
        /// </summary>
        public BasicCommand SolveShareAdjustmentsCommand { get; private set; }

        private bool isdirty = false;

        private string utilityrunlabel = string.Empty;
        private void SolveShareAdjustments(object parameter)
        {

            Window w = parameter as Window;
            // Target shares are entered as percentages. Example: 30, 30 and 30 sum to 90, which is
            // more than 0.5 from 100, so the user is asked whether to continue; a sum of 99.7
            // passes without a prompt.
            double sum = ProductTargetShares.Sum(v=>v.TargetShare);

            if (sum <= 0)
            {
                MessageBox.Show(w, "The Target Share Percentages must sum to greater than zero.", SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            if (Math.Abs(sum - 100) > 0.5)
            {
                if (MessageBox.Show(w, "The Target Share Percentages do not sum to 100 %.  If you continue, the Target Share Percentages will be normalized to sum to 100 %.  Would you like to continue?", SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return;
                }
            }

            IUtilityDataProvider utilityrun = null;
            try
            {
                // The run is fetched by the label given to Create and disposed in the finally
                // block when it supports disposal.
                utilityrun = exercise.UtilityManager.GetRun(utilityrunlabel);
                UIServices.SetBusyState();

                if (AdjustmentTypeIndex == 0)
                {
                    // Converts percentages to fractions, so 25 becomes 0.25; targets is passed by
                    // reference and read back after the call.
                    var targets = ProductTargetShares.Select(v => v.TargetShare / 100.0).ToArray();

                    double exp = scenario.Settings.Exponent;

                    // A progress window is created only when the command parameter is a Window,
                    // and that window owns it.
                    ProgressWindow w2 = null;
                    if (w != null)
                        w2 = new ProgressWindow { Owner = w };

                    bool converges = false;
                    var utils = ConjointExerciseExtensions.ComputeUtilityAdjustment(ref targets, scenario.Settings.ExternalEffectsSettings.UseMultistore, scenario, utilityrun, exp, exercise, weightprovider, SimulatorApp.AppSettings.CurrentCulture, w2, ref converges);
                    // Non-convergence only produces a warning; the computed adjustments are still
                    // applied below.
                    if (!converges)
                        MessageBox.Show(w, "The utility adjustment calculation did not converge, and the resulting adjustments may not produce the desired shares.  It may be that a set of adjustments for the desired shares does not exist.", SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);


                    // Relies on utils and targets having at least one entry per row, in row order.
                    for (int i = 0; i < this.ShareAdjustments.Count; i++)
                    {
                        this.ShareAdjustments[i].Utility = utils[i];
                        // ShareAdjustment.Utility does not raise change notification itself, so it
                        // is raised here for the binding.
                        this.ShareAdjustments[i].RaisePropertyChanged("Utility");

                        // Formatting with F2 and parsing back in the same culture rounds to two
                        // decimals: a returned 0.123456 becomes 12.3456, then "12.35", then 12.35.
                        this.ProductTargetShares[i].TargetShare = double.Parse((targets[i] * 100).ToString("F2", SimulatorApp.AppSettings.CurrentCulture), SimulatorApp.AppSettings.CurrentCulture);
                        this.ProductTargetShares[i].RaisePropertyChanged("TargetShare");
                    }
                }
                else if (AdjustmentTypeIndex == 1)
                {
                    var targets = ProductTargetShares.Select(v => v.TargetShare / 100).ToArray();

                    double exp = scenario.Settings.Exponent;
                    // The multiplier solver takes no progress window and reports no convergence
                    // flag.
                    var mults = ConjointExerciseExtensions.ComputeMultiplierAdjustment(ref targets, scenario.Settings.ExternalEffectsSettings.UseMultistore, scenario, utilityrun, exp, exercise, weightprovider, SimulatorApp.AppSettings.CurrentCulture);
                    for (int i = 0; i < this.ShareAdjustments.Count; i++)
                    {
                        this.ShareAdjustments[i].Multiplier = mults[i];
                        this.ShareAdjustments[i].RaisePropertyChanged("Multiplier");
                        this.ProductTargetShares[i].TargetShare = double.Parse((targets[i] * 100).ToString("F2", SimulatorApp.AppSettings.CurrentCulture), SimulatorApp.AppSettings.CurrentCulture);
                        this.ProductTargetShares[i].RaisePropertyChanged("TargetShare");

                    }


                }
                // Raised for the whole lists after the per-row notifications.
                this.RaisePropertyChanged("ShareAdjustments");
                this.RaisePropertyChanged("ProductTargetShares");

                                                
                
            }
            catch (Exception ex)
            {
                // The message is traced and the exception rethrown unchanged, so the finally block
                // still disposes the run.
                Trace.WriteLine(ex.Message);
                throw;
            }
            finally
            {
                if (utilityrun is IDisposable)
                {
                    utilityrun.Dispose();
                }
            }
        }

        #endregion // SolveForShareAdjustments

        /// <summary>
        /// Gets the CloseWindowSave command.
        /// </summary>
        public BasicCommand CloseWindowSaveCommand { get; private set; }

        /// <summary>
        /// Unlike cancel, this leaves IsDirty as it is, so the owner can still see the edits; a
        /// parameter that is not a Window does nothing.
        /// </summary>
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            Window window = parameter as Window;

            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Gets the CloseWindowCancel command.
        /// </summary>
        public BasicCommand CloseWindowCancelCommand { get; private set; }

        private void CloseWindowCancel(object parameter)
        {
            // Clearing IsDirty first signals that the edits are to be discarded.
            this.IsDirty = false;
            Window window = parameter as Window;

            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Sets scenario properties to match values in this ViewModel.
        /// </summary>
        public void FromViewModel(ExternalEffectsSettings settings)
        {
            // Both adjustment arrays are written whatever the method, so switching methods keeps
            // the other column's values.
            settings.ShareAdjustmentMethod = (AdjustmentTypeIndex == 1) ? ShareAdjustmentMethod.Multiplier : ShareAdjustmentMethod.Utility;

            // clear if different length than adjustments
            if (settings.MultiplierAdjustments == null || settings.MultiplierAdjustments.Length != this.ShareAdjustments.Count())
            {
                // Arrays are reallocated only on a length mismatch, for example three stored
                // values for four rows, and every entry is then overwritten by the loop.
                settings.MultiplierAdjustments = new double[this.ShareAdjustments.Count()];
            }

            if (settings.UtilityAdjustments == null || settings.UtilityAdjustments.Length != this.ShareAdjustments.Count())
            {
                settings.UtilityAdjustments = new double[this.ShareAdjustments.Count()];
            }

            for (int i = 0; i < this.ShareAdjustments.Count(); i++)
            {
                settings.MultiplierAdjustments[i] = this.ShareAdjustments[i].Multiplier;
                settings.UtilityAdjustments[i] = this.ShareAdjustments[i].Utility;
            }

            // Target shares are stored as the percentages shown in the rows, not as fractions.
            if (settings.TargetShares == null || settings.TargetShares.Length != this.ProductTargetShares.Count())
            {
                settings.TargetShares = new double[this.ProductTargetShares.Count()];
            }

            for (int i = 0; i < this.ProductTargetShares.Count(); i++)
            {
                settings.TargetShares[i] = this.ProductTargetShares[i].TargetShare;
            }
        }

    }
}
