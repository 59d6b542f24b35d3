/*
 * Validates a conjoint scenario, runs its simulation and keeps per-product settings aligned with
 * the rows of the product grid. SimulationPreCheck builds a ConjointScenario from the grid,
 * collects errors and warnings into ScenarioErrors and ScenarioWarnings, and raises change
 * notifications for them. Its result is cached until needssimulationprecheck is set again. The
 * simulate command uses the pre-check as its can-execute test and queues SimulateScenario on
 * SimulatorApp.SimulationQueue; the queued run calls ScenarioAnalysis, stores the result and
 * builds the report. The row-insert commands add blank copies of the selected rows to Options and
 * call AddOption once per new row, so the external-effects arrays keep one entry per product.
 */
using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation.Conjoint;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    // This class contains the code related to the tab-based Scenario.
    #region Scenario
    // This class represents the information needed to store a scenario.
    internal partial class ScenarioViewModel : ViewModelBase
    {
        public bool SimulationPreCheck()
        {
            // When no re-check is pending, the answer comes from the stored ScenarioErrors: true
            // when it is null or empty. Warnings never affect the result.
            if (!needssimulationprecheck)
                return ScenarioErrors == null || ScenarioErrors.Count == 0;

            // The flag is cleared before any check runs, so later calls reuse the stored errors
            // until something sets it again.
            needssimulationprecheck = false;
            TraceTimer tt = new TraceTimer("Simulation Pre-Check");
            ObservableCollection<string> errors = new ObservableCollection<string>();
            ObservableCollection<string> warn = new ObservableCollection<string>();

            {
                // Check for the conditional pricing table error....
                if ((Exercise.ConditionalPriceInfo != null && Exercise.ConditionalPriceInfo.EnabledPriceAttributes != null && Exercise.ConditionalPriceInfo.EnabledPriceAttributes.Count() > 0) ||
                    (Exercise.LocalConditionalPriceInfo != null && Exercise.LocalConditionalPriceInfo.EnabledPriceAttributes != null && Exercise.LocalConditionalPriceInfo.EnabledPriceAttributes.Count() > 0))
                {
                    // A throwaway conditional pricing view model is built only to validate the
                    // global and local pricing tables. It is used only when at least one table has
                    // enabled price attributes.
                    var cpvm = ConditionalPricingViewModel.Create(Exercise.ConditionalPriceInfo, Exercise.LocalConditionalPriceInfo, Exercise.AttributeInfo, SimulatorApp.AppSettings.CurrentCulture, false);
                    // The boolean that CanExecute returns is ignored. ErrorText is read only after
                    // the call has run.
                    cpvm.CloseWindowSaveCommand.CanExecute(null); // This re-generates the price levels.
                    if (!string.IsNullOrWhiteSpace(cpvm.ErrorText))
                        errors.Add("A conditional pricing table has an error or is incomplete.");
                }
            }

            // The scenario is rebuilt from the current grid and attribute info on every real
            // check. Every later test reads this snapshot or the Options rows directly.
            ConjointScenario scen = ToScenario(AttributeInfo, false);

            // With no products, only the errors found so far are published. The remaining checks
            // are skipped, and the result is always false here because errors is non-empty.
            if (scen.Options.Length == 0)
            {
                errors.Add("No products have been added.");
                ScenarioErrors = errors.Count > 0 ? errors : null;
                RaisePropertyChanged("ScenarioErrors");
                ScenarioWarnings = warn.Count > 0 ? warn : null;
                RaisePropertyChanged("ScenarioWarnings");
                RaisePropertyChanged("HasWarningsOrErrors");
                RaisePropertyChanged("FirstError");
                tt.Finish(false);
                return ScenarioErrors == null || ScenarioErrors.Count == 0;
            }

            // The extrapolation test further down runs only for Randomized First Choice.
            bool bCheckForExtrapolation = SelectedSimulationMethod == SimulationMethod.RandomizedFirstChoice;

            // Counts segment options that are not explicitly unchecked. More than two such
            // variables is an error.
            int segvars = SegmentOptions.Count(v => v.IsChecked != false);
            if (segvars > 2)
                errors.Add("Only two segmentation variables are allowed.");

            // Ensure that user entered non-blank labels
            for (int prod = 0; prod < Options.Count; prod++)
            {
                // The label check reads the raw grid rows and their "LABEL@INTERNAL" entry rather
                // than the scenario snapshot. A row with a missing key, a null value or an empty
                // string is reported by its 1-based position.
                var kvs = Options[prod];
                if (!kvs.ContainsKey("LABEL@INTERNAL") || kvs["LABEL@INTERNAL"] == null || string.IsNullOrEmpty(kvs["LABEL@INTERNAL"].ToString()))
                    errors.Add(string.Format("Product #{0} does not have a label.", prod + 1));
            }

            try
            {
                // Products are checked in parallel. Each add to the shared errors collection is
                // wrapped in a lock because ObservableCollection is not thread-safe, so messages
                // can appear in any order.
                System.Threading.Tasks.Parallel.For(0, scen.Options.Length, i =>
                {
                    var o = scen.Options[i];
                    // Maps the scenario option back to its grid row by label to get the number
                    // shown to the user. For example, a label found at grid index 2 gives "Product
                    // #3"; if no row matches, loop index 4 gives "Product #5".
                    int orderval = Options.IndexOf(v => v.ContainsKey("LABEL@INTERNAL") && v["LABEL@INTERNAL"] != null && v["LABEL@INTERNAL"].Equals(o.Label));
                    orderval = (orderval == -1 ? i : orderval) + 1;

                    // Labels can be either all empty or unique
                    if (string.IsNullOrEmpty(o.Label))
                    {
                        // Counts blank-labelled options that have at least one non-empty attribute
                        // level, so fully empty rows are not counted.
                        var temp = scen.Options.Where(optn => string.IsNullOrEmpty(optn.Label) && optn.Variables.Any(v => !string.IsNullOrEmpty(v))).Count();
                        if (temp <= 2) // Changed so that none options do not print an invalid label error here.
                            lock (errors)
                                errors.Add(string.Format("Product #{0} does not have a label.", orderval));
                    }

                    // Check each product for empty variables
                    if (o.Variables.Length != AttributeInfo.AttributeCount || o.Variables.Any(v => string.IsNullOrEmpty(v)))
                        lock (errors)
                            errors.Add(string.Format("Product #{0} contains an attribute with no level defined. If the attribute is not to include any level, please specify 'N/A'.", orderval));

                    // With this simulation method, we must use all levels as specified; no extrapolation!
                    if (bCheckForExtrapolation && !o.ToOptionValues(Exercise, SimulatorApp.AppSettings.CurrentCulture, true).Any(x => x.IsRange))
                    {
                        // Runs only when the product has no range value, so products with searched
                        // attributes are never tested for extrapolation. Attributes left empty are
                        // skipped.
                        for (int attr = 0; attr < AttributeInfo.AttributeCount; attr++)
                        {
                            if (!string.IsNullOrEmpty(o.Variables[attr]) && o.IsExtrapolated(attr, Exercise, SimulatorApp.AppSettings.CurrentCulture))
                                lock (errors)
                                    errors.Add(string.Format("Product #{0} has an extrapolated value for attribute '{1}'.  Extrapolation is not permitted when running {2}.", orderval, AttributeInfo.GetAttributeLabel(attr), SelectedSimulationMethod.ToDescription()));
                        }
                    }
                });
            }
            catch (AggregateException aex)
            {
                // Exceptions thrown inside the parallel body arrive wrapped in an
                // AggregateException, and their messages become errors instead of escaping the
                // method.
                if (aex.InnerExceptions != null)
                    foreach (Exception ex in aex.InnerExceptions)
                        errors.Add(ex.Message);

                if (aex.InnerException != null)
                    errors.Add(aex.InnerException.Message);
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
            }

            // Products with blank labels are an error once more than two of them have any
            // attribute level set.
            if (scen.Options.Where(o => string.IsNullOrEmpty(o.Label) && o.Variables.Any(v => !string.IsNullOrEmpty(v))).Count() > 2)
                errors.Add("Multiple products have blank labels.");

            // Ensure that all option labels are unique -- except for the blank labels
            foreach (string var in from o in scen.Options
                                   select o.Label into s
                                   group s by s into grp
                                   from g in grp.Skip(1)
                                   select g)
            {
                if (!string.IsNullOrEmpty(var))
                    errors.Add(string.Format("There are two or more products with the label '{0}'.", var));
            }

            // If, in simulation method is RFC, and we use all attributes correlated error, give warning.
            if (SelectedSimulationMethod == SimulationMethod.RandomizedFirstChoice && Exercise.AdditionalSettings.GetValueAsType("ShowRFCAttributeCorrelatedErrorWarning", true))
            {
                // This warning is added only when the exercise setting
                // ShowRFCAttributeCorrelatedErrorWarning is on, and it defaults to on.
                if (Settings.RFCSettings.AttributesUsingCorrelatedError == null || Settings.RFCSettings.AttributesUsingCorrelatedError.CompareTo(Enumerable.Range(0, AttributeInfo.AttributeCount)))
                    warn.Add("Randomized First Choice is set to apply correlated error for all attributes, which may lead to poor results for price attributes.  Please visit the RFC settings to change which attributes have correlated error applied.");
            }

            try
            {
                // Converts every product into option values. A range value marks an attribute as
                // searched, which turns the run into an optimization search unless the algorithm
                // is Sensitivity.
                ScenarioOptionValue[][] optionvals = scen.Options.Select(s => s.ToOptionValues(Exercise, SimulatorApp.AppSettings.CurrentCulture, true).ToArray()).ToArray();
                if (optionvals.Any(o => o.Any(v => v.IsRange)) && scen.Settings.SearchSettings.SearchAlgorithm != SearchAlgorithm.Sensitivity)
                {
                    // Search algorithm settings:
                    if (LicensingHelpers.GetLicenseSize(Project) != "Advanced")
					    errors.Add("This scenario requires an Advanced license, which is not currently available.");

                    // Check to make sure we are not operating with all ranges; and Search Algorithm != None
                    if (optionvals.Count(o => o.All(v => !v.IsRange)) == 0)
                    {
                        // RequiresStaticOption is given whether a none option is in play, which
                        // needs both the exercise's none parameter and IncludeNoneOption.
                        if (scen.Settings.SimulationMethod.RequiresStaticOption(Exercise.NoneParameter && IncludeNoneOption))
                            errors.Add(string.Format("{0} requires that there be at least one non-searched product (or a none option) when performing an optimization search.", scen.Settings.SimulationMethod.ToDescription()));
                    }

                    // Ensure that if we are using the objective of Revenue/profit, we are using a method that supports pricing.
				    if (!SelectedSimulationMethod.AllowsPricing() && scen.Settings.SearchSettings.Objectives.ContainsAny(ObjectiveFunction.Revenue, ObjectiveFunction.Profit))
                        errors.Add(string.Format("{0} does not allow Revenue or Profit as an objective in an optimization search.", scen.Settings.SimulationMethod.ToDescription()));

                    if (scen.Settings.SearchSettings.SearchAlgorithm == SearchAlgorithm.Exhaustive)
                    {
                        // Multiplies the level counts of all ranged values. For example, two
                        // ranged attributes with 5 and 4 levels give 20 combinations; values that
                        // are not ranges contribute nothing.
                        int possiblecombos = 1;
                        foreach (ScenarioOptionValue[] vals in optionvals)
                        {
                            foreach (ScenarioOptionValue val in vals)
                            {
                                if (val.IsRange && val.Values != null && val.Values.Count() > 0)
                                    possiblecombos *= val.Values.Count();
                            }
                        }
                        // An int product that wraps around to zero or a negative number is treated
                        // as exceeding the limit too.
                        if (possiblecombos <= 0 || possiblecombos > 1000000)
                            warn.Add("The number of possible combinations exceeds 1,000,000.\u00A0 You might consider using a faster search algorithm than Exhaustive, such as Grid.");
                    }
                }
            }
            catch (Exception ex) { errors.Add(ex.Message); }

            // Turning on multistore is an error until the multistore settings report HasInfo.
            if (scen.Settings.ExternalEffectsSettings.UseMultistore && !scen.Settings.ExternalEffectsSettings.MultiStoreSettings.HasInfo)
                errors.Add("This scenario is set to use multistore simulations, however the multistore settings have not been set.  Please visit the multistore settings to configure store probabilities.");
            
            // An empty list is stored as null, so bindings can test for null. The notifications
            // let the UI refresh errors, warnings, HasWarningsOrErrors and FirstError.
            ScenarioErrors = errors.Count > 0 ? errors : null;
            RaisePropertyChanged("ScenarioErrors");
            ScenarioWarnings = warn.Count > 0 ? warn : null;
            RaisePropertyChanged("ScenarioWarnings");
            RaisePropertyChanged("HasWarningsOrErrors");
            RaisePropertyChanged("FirstError");
            tt.Finish(false);
            return ScenarioErrors == null || ScenarioErrors.Count == 0;
        }

	    #region Simulation

        // Simulate Command: This command will cause a simulation to be run
        #region SimulateScenario
        bool CanSimulateScenario(object parameter)
        {
            // Each can-execute query goes through SimulationPreCheck, which does the full check
            // only when a re-check is pending.
            return !HasUIProblem && SimulationPreCheck();
        }

        void SimulateScenario(object parameter)
        {
            // The command parameter must be a SimulationRunInfo; anything else throws.
            if (parameter == null || !(parameter is SimulationRunInfo))
                throw new Exception("There was an error in simulation.  Information needed for simulation was not provided.");

            // The shared ProgressVM is pointed at the caller's window and reset before the run is
            // queued.
            SimulationRunInfo runinfo = (SimulationRunInfo)parameter;
            ProgressVM.ParentWindow = runinfo.ParentWindow;
            ProgressVM.Value = 0;

            // The run is not started here. A closure capturing the run info and ProgressVM is
            // queued, and the queue runs it later.
            SimulatorApp.SimulationQueue.Enqueue(() => SimulateScenario(runinfo, ProgressVM));
        }

        // This is the command that is called when the user runs the generate button to generate a simulation.
        public void SimulateScenario(SimulationRunInfo runinfo, IProgressMeter progress)
        {
            // IsSimulating is set before any work, and HasWarningsOrErrors is raised so bindings
            // see the change.
            IsSimulating = true;
            RaisePropertyChanged("HasWarningsOrErrors");

	        // An empty scenario resets IsSimulating and returns before the try block. Results are
	        // left as they were and dirtysincesimulation is not cleared.
	        ConjointScenario scen = ToScenario(AttributeInfo, false);
            if (scen.Options.Length == 0)
            {
                IsSimulating = false;
                RaisePropertyChanged("HasWarningsOrErrors");
                RaisePropertyChanged("Scenarios");
                RaisePropertyChanged("SelectedScenario");
                return;
            }
            
            IUtilityDataProvider utilities = null;
            try
            {
                UIServices.SetBusyState();
                // The utilities for the selected run are loaded here and disposed in the finally
                // block.
                utilities = Exercise.UtilityManager.GetRun(runinfo.SelectedUtilityRun); // Get the utilities of the selected run.

                // These two settings are used with Conditional Pricing
                ISegmentationProvider segmentation; // Here, we need to specify the segmentation to be used from users choice.
                // With no segment options, or none checked, a default segmentation is used.
                // Otherwise segments come from the demographic data and the checked options.
                if (SegmentOptions.Count == 0 || SegmentOptions.All(v => v.IsChecked == false))
                    segmentation = new DefaultSegmentProvider();
                else
                    segmentation = new SegmentationProvider(DemographicProvider, SegmentOptions);

                IRespondentWeightingProvider respondentweightingprovider = null;
                if (WeightOptions != null && WeightOptions.Count() > 0)
                {
                    // Single throws unless exactly one weight option is checked. The exception
                    // reaches the catch below and is shown to the user. The option named "None"
                    // means no weighting.
                    var weightoption = WeightOptions.Single(v => v.IsChecked == true);
                    if (weightoption.Name != "None")
                        respondentweightingprovider = new RespondentWeightingProvider(DemographicProvider, WeightOptions.Single(v => v.IsChecked == true).Name);
                }

                // The current culture, the progress meter and a message-box interaction are passed
                // to the analysis run.
                SimulationResult result = new ScenarioAnalysis().Run(scen, utilities, scen.Settings.Exponent, Exercise, segmentation, respondentweightingprovider, SimulatorApp.AppSettings.CurrentCulture, progress, new MessageBoxUserInteraction()); // Run the simulation using the current settings

                // Error check
                if (!result.Success)
                {
                    // Clear the simulation result, as it did not complete
                    SimulationResult = null;
                    // On failure, the previous results are cleared before the exception is thrown,
                    // so stale results are not shown next to the error.
                    ResultsWorkbook = null;
                    ResultGraphs = null;
                    RaisePropertyChanged("HasWarningsOrErrors");
                    RaisePropertyChanged("HasResults");

                    // The analysis error message is rethrown so that the common catch block
                    // reports it.
                    throw new Exception(result.ErrorMessage);
                }
                else
                {
                    // On success, the result is stored before the report is built, so the report
                    // step can read it.
                    SimulationResult = result; // Store the resulting table in the ViewModel

                    // The following call will generate the report.  
                    if (progress != null)
                    {
                        // The same progress meter is reused for the report phase as a single-step
                        // progress display.
                        progress.EnableVisualProgress(true);
                        progress.EnableCancel(true);
                        progress.SetParameters(0, 1, 1);
                        progress.Begin();
                        progress.SetPosition(1, "Generating simulation report, please wait...");
                    }

                    // This needs to run on the dispatch thread -- otherwise the excel file will not generate correctly (very large names in columns).
                    if (runinfo.ParentWindow != null && !runinfo.ParentWindow.Dispatcher.CheckAccess())
                        runinfo.ParentWindow.Dispatcher.Invoke(new Action(() => { GenerateReport(scen, Exercise.AttributeInfo, utilities); }));
                    else
                        GenerateReport(scen, Exercise.AttributeInfo, utilities);

                    // The progress display opened for the report phase is closed here.
                    if (progress != null) progress.End();
                }
            }
            catch (Exception ex)
            {
                // Without a UserInteraction, the exception is swallowed and the method goes on to
                // its final notifications.
                if (runinfo.UserInteraction != null)
                {
                    string exmess = ex.Message;
                    // Prefixes the scenario label unless the message already contains it. For
                    // example, a scenario "Base" with the message "Out of memory" shows "In
                    // scenario 'Base':  Out of memory".
                    if (!exmess.Contains(scen.Label))
                        exmess = string.Format("In scenario '{0}':  ", scen.Label) + exmess;

                    runinfo.UserInteraction.Present(exmess, "Simulation Error", UserInteractionOptions.OK, UserInteractionImage.Error, runinfo.ParentWindow);
                }
            }
            finally
            {
                // Runs after success or failure. It clears dirtysincesimulation and IsSimulating
                // and disposes the utilities if they implement IDisposable.
                dirtysincesimulation = false;
                IsSimulating = false;
                RaisePropertyChanged("HasWarningsOrErrors");
                RaisePropertyChanged("HasResults");

                if (utilities != null && utilities is IDisposable)
                    utilities.Dispose();
            }

            // These notifications are raised only when the method does not end with an exception.
            RaisePropertyChanged("Scenarios");
            RaisePropertyChanged("SelectedScenario");
        }
        #endregion

        public BasicCommand CancelScenarioCommand { get; private set; }
        /// <summary>
        /// Sets ShouldCancel on the shared ProgressVM. Stopping depends on the running work reading
        /// that flag.
        /// </summary>
        void CancelScenario(object parameter) { ProgressVM.ShouldCancel = true; }
        #endregion


        // These commands are used for some of the events like new columns and new rows.
        public EventCommand RecordAddedCommand { get; private set; }
        public void RecordAdded(EventToCommandArgs parameter)
        {
            // Assumes the event arguments are the grid's RecordAddedEventArgs holding a Record.
            var e = parameter.Arguments as Synetors.Windows.DataPresenter.Events.RecordAddedEventArgs;
            var rec = e.Record as Synetors.Windows.DataPresenter.Record;

            // The grid has already added the row, so the settings arrays are expanded at the
            // record's index to match.
            AddOption(rec.Index);

            IsDirty = true;
        }

        /// <summary>
        /// Inserts a neutral entry at idx into each per-product settings array so that indices stay
        /// aligned with Options: multiplier 1, utility adjustment 0 and target share 0. For
        /// example, a multiplier array [a, b, c] with idx 2 becomes [a, b, 1, c]. The new row must
        /// already be in Options, because awareness padding uses Options.Count.
        /// </summary>
        void AddOption(int idx)
        {
            if (Settings.ExternalEffectsSettings.MultiplierAdjustments != null)
	        {
                var ma = Settings.ExternalEffectsSettings.MultiplierAdjustments.ToList();
                ma.Insert(idx, 1);
                Settings.ExternalEffectsSettings.MultiplierAdjustments = ma.ToArray();

                // Only MultiplierAdjustments is tested for null, so the utility and target arrays
                // are expected to exist whenever it does.
                ma = Settings.ExternalEffectsSettings.UtilityAdjustments.ToList();
                ma.Insert(idx, 0);
                Settings.ExternalEffectsSettings.UtilityAdjustments = ma.ToArray();

                ma = Settings.ExternalEffectsSettings.TargetShares.ToList();
                ma.Insert(idx, 0);
                Settings.ExternalEffectsSettings.TargetShares = ma.ToArray();
	        }

            if (Settings.ExternalEffectsSettings.RespondentProductAwareness != null)
            {
                // A new dictionary is built because each respondent's array is replaced while the
                // old dictionary is being enumerated.
                SerializableDictionary<string,bool[]> sr = new SerializableDictionary<string,bool[]>();

                foreach (var r in Settings.ExternalEffectsSettings.RespondentProductAwareness)
                {
                    var pa = r.Value.ToList();
                    // Inserts false only when idx is inside the array. The array is then padded
                    // with false up to the product count, so short arrays grow to Options.Count.
                    if (idx < pa.Count())
                        pa.Insert(idx, false);

                    while (pa.Count() < Options.Count())
                        pa.Add(false);

                    sr.Add(r.Key, pa.ToArray());
                }

                Settings.ExternalEffectsSettings.RespondentProductAwareness = sr;
            }

            if (Settings.ExternalEffectsSettings.MultiStoreSettings.MarginalProductAvailability != null)
            {
                var mpa = Settings.ExternalEffectsSettings.MultiStoreSettings.MarginalProductAvailability.ToList();
                // Marginal availability gets 0 at idx, or is appended when idx is past the end.
                if (idx < mpa.Count())
                    mpa.Insert(idx, 0);
                else
                    mpa.Add(0);

                Settings.ExternalEffectsSettings.MultiStoreSettings.MarginalProductAvailability = mpa.ToArray();

                // Each store's availability row gets false at the new product's position, or false
                // appended at the end, so a new product starts unavailable in every store.
                for (int i = 0; i < Settings.ExternalEffectsSettings.MultiStoreSettings.StoreAvailability.Length; i++)
                {
                    var sa = Settings.ExternalEffectsSettings.MultiStoreSettings.StoreAvailability[i].ToList();
                    if (idx < sa.Count())
                        sa.Insert(idx, false);
                    else
                        sa.Add(false);

                    Settings.ExternalEffectsSettings.MultiStoreSettings.StoreAvailability[i] = sa.ToArray();
                }
            }
        }
        
        public BasicCommand InsertRowAboveCommand { get; private set; }
        bool CanInsertRowAbove(object parameter)
        {
            // IndexOf returns -1 when no row is selected, which disables the command.
            int row = Options.IndexOf(v => v.Selected);
            return row >= 0 && row < Options.Count;
        }

        void InsertRowAbove(object parameter)
        {
            var idcs = Options.IndicesOf(x => x.Selected);
            if (idcs == null || idcs.Count() == 0)
                return;

            // Inserts as many blank rows as there are selected rows, all above the first selected
            // row. For example, with rows 3 and 5 selected, two rows go in at index 3 and the old
            // row 3 moves to 5. After the first pass, Options[idx] is the new blank row, so later
            // copies come from it.
            int idx = idcs.Min();
            
            int cnt = idcs.Count();
            for (int i = 0; i < cnt; i++)
            {
                var newRow = Options[idx].EmptyCopy();
                newRow.Selected = false;
                Options.Insert(idx, newRow);
                AddOption(idx);
            }
            
            // Marks the scenario dirty. SimulationPreCheck only re-validates if a re-check is
            // pending; otherwise it returns the stored result.
            IsDirty = true;
            SimulationPreCheck();
            RaisePropertyChanged("Options");
        }

        public BasicCommand InsertRowBelowCommand { get; private set; }
        bool CanInsertRowBelow(object parameter)
        {
            int row = Options.IndexOf(v => v.Selected);
            return row >= 0 && row < Options.Count;
        }

        void InsertRowBelow(object parameter)
        {
            var idcs = Options.IndicesOf(x => x.Selected);
            if (idcs == null || idcs.Count() == 0)
                return;

            // Insertion happens below the last selected row. Each new row goes in at idx + 1,
            // pushing earlier inserts down, and AddOption is called for the same index.
            int idx = idcs.Max();
            int cnt = idcs.Count();

            for (int i = 0; i < cnt; i++)
            {
                var newRow = Options[idx].EmptyCopy();
                newRow.Selected = false;
                Options.Insert(idx + 1, newRow);
                AddOption(idx + 1);
            }

            IsDirty = true;
            SimulationPreCheck();
            RaisePropertyChanged("Options");
        }

        public BasicCommand DeleteRowCommand { get; private set; }
        /// <summary>
        /// Deletion is allowed whenever any row is selected.
        /// </summary>
        bool CanDeleteRow(object parameter) { return Options.Any(v => v.Selected); }

    }
    #endregion
}
