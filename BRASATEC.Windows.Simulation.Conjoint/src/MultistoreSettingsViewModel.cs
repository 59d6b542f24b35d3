/*
 * Backs the multi-store settings window of a conjoint scenario. Create copies the scenario's
 * stored multi-store settings into editable rows, the window edits them, and ToModel builds a new
 * MultiStoreSimulatorSettings from the edited rows. Percentages are shown on a 0 to 100 scale
 * while the model stores fractions, so Create multiplies by 100 and ToModel divides by 100. Stores
 * and per-respondent probabilities are collections of dynamic dictionaries keyed by column name:
 * store rows use option labels as product columns, and respondent rows use store names as columns.
 * CanCloseWindowSave is the save command's enabled check and writes its verdict to Error, and
 * ImportRespondentStoreHitProbabilities replaces the respondent rows from a CSV file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Synetors.Windows.DataPresenter;
using Microsoft.Win32;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data.IO;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// ViewModel for the multi-store settings window
    /// </summary>
    internal class MultistoreSettingsViewModel : ViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Initialize the new <see cref="MultistoreSettingsViewModel"/>
        /// </summary>
        private MultistoreSettingsViewModel()
        {
            // The save command is enabled only while CanCloseWindowSave returns true, so all save
            // validation runs as this command's enabled check and updates Error as a side effect.
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
            ImportRespondentStoreHitProbabilitiesCommand = new BasicCommand(ImportRespondentStoreHitProbabilities);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Scenario being edited. Only Create sets it, and ToModel reads its Options again to
        /// rebuild the product column names.
        /// </summary>
        private ScenarioViewModel scenariovm = null;

        /// <summary>
        /// Fixed keys in every store dictionary. Validation and ToModel compare member names
        /// against them to tell the label and probability columns apart from the product
        /// availability columns.
        /// </summary>
        public const string StoreLabel = "Store (Region) Name";
        public const string AggregateVisitProbability = "Aggregate Store Visit Probability";

        #region Simulated Trip Counts

        /// <summary>
        /// Kept as text for binding. CanCloseWindowSave checks that it is an integer from 1 to
        /// 100,000, and ToModel converts it with Convert.ToInt32 on the assumption that this check
        /// has passed.
        /// </summary>
        private string simulatedrespondenttripcount = "500";
        public string SimulatedRespondentTripCount
        {
            get { return simulatedrespondenttripcount; }
            set
            {
                // Marks the view model dirty only on a real change. The collection setters further
                // down mark it dirty on every assignment.
                if (value != simulatedrespondenttripcount)
                {
                    simulatedrespondenttripcount = value;
                    IsDirty = true;
                    RaisePropertyChanged("SimulatedRespondentTripCount");
                }
            }
        }

        #endregion

        #region Marginal Probability

        private bool usemarginalprobabilities = true;
        /// <summary>
        /// Enables Marginal Product Hit Probabilities when true
        /// </summary>
        public bool UseMarginalProbabilities
        {
            get
            {
                return usemarginalprobabilities;
            }
            set
            {
                if (value != usemarginalprobabilities)
                {
                    usemarginalprobabilities = value;
                    IsDirty = true;
                    RaisePropertyChanged("UseMarginalProbabilities");
                }
            }
        }

        /// <summary>
        /// One row per scenario option, in option order. ToModel turns the rows into
        /// MarginalProductAvailability by position, so the row order must match scenariovm.Options.
        /// </summary>
        private ObservableCollection<ProductHitProbability> marginalproducthitprobabilities = new ObservableCollection<ProductHitProbability>();
        /// <summary>
        /// Allows product hit probability to be set without granular detail when UseMarginalProbabilities is true
        /// </summary>
        public ObservableCollection<ProductHitProbability> MarginalProductHitProbabilities
        {
            get { return marginalproducthitprobabilities; }
            set
            {
                // No equality check here: any assignment, even of the same collection, sets
                // IsDirty.
                marginalproducthitprobabilities = value;
                IsDirty = true;
                RaisePropertyChanged("MarginalProductHitProbabilities");
            }
        }

        #endregion
        
        #region Granular Store Details

        private bool usegranularstoreinfo = false;
        /// <summary>
        /// Enables Granular Store-By-Store Hit Probabilities
        /// </summary>
        public bool UseGranularStoreInfo
        {
            get
            {
                return usegranularstoreinfo;
            }
            set
            {
                if (value != usegranularstoreinfo)
                {
                    usegranularstoreinfo = value;
                    IsDirty = true;
                    RaisePropertyChanged("UseGranularStoreInfo");
                }
            }
        }

        /// <summary>
        /// Each row holds StoreLabel, AggregateVisitProbability and one bool per product label.
        /// Store order matters, because CSV import and ToModel both map columns to stores by
        /// position.
        /// </summary>
        private DynamicDictionaryCollection granularstoreinfo = new DynamicDictionaryCollection(null);
        /// <summary>
        /// Collection of StoreInfo dictionaries. Each BindableDynamicDictionary represents a Store and its product track availability
        /// </summary>
        public DynamicDictionaryCollection GranularStoreInfo
        {
            get
            {
                return granularstoreinfo;
            }
            set
            {
                granularstoreinfo = value;
                IsDirty = true;
                RaisePropertyChanged("GranularStoreInfo");
            }
        }

        private bool usegranularrespondentstoreprobabilities = false;
        /// <summary>
        /// Enables Granular Store Hit Probabilities For Respondents
        /// </summary>
        public bool UseGranularRespondentStoreProbabilities
        {
            get { return usegranularrespondentstoreprobabilities; }
            set
            {
                if (usegranularrespondentstoreprobabilities != value)
                {
                    usegranularrespondentstoreprobabilities = value;
                    IsDirty = true;
                    RaisePropertyChanged("UseGranularRespondentStoreProbabilities");
                }
            }
        }

        /// <summary>
        /// Each row holds "Respondent ID" plus one percentage per store, keyed by the store label
        /// in force when the row was built or imported.
        /// </summary>
        private DynamicDictionaryCollection granularrespondentstoreprobabilities = new DynamicDictionaryCollection(null);
        /// <summary>
        /// Collection of BindableDynamicDictionaries. Each dictionary is an individual respondent with their own individual store hit probabilities per store. 
        /// </summary>
        public DynamicDictionaryCollection GranularRespondentStoreProbabilities
        {
            get
            {
                return granularrespondentstoreprobabilities;
            }
            set
            {
                granularrespondentstoreprobabilities = value;
                IsDirty = true;
                RaisePropertyChanged("GranularRespondentStoreProbabilities");
            }
        }

        #endregion

        /// <summary>
        /// An event that is raised when the IsDirty property of this ViewModel changes.
        /// </summary>
        public event EventHandler IsDirtyChanged;

        private bool isdirty = false;
        public bool IsDirty
        {
            get
            {
                return isdirty;
            }
            // Assigning raises PropertyChanged and IsDirtyChanged every time, even when the value
            // does not change.
            internal set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");
                if (IsDirtyChanged != null)
                    IsDirtyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Message bound to the window. An empty string means the last CanCloseWindowSave check
        /// passed. A non-empty value can also be the informational notice about relabelled stores,
        /// which does not block saving.
        /// </summary>
        private string error = "";
        public string Error
        {
            get { return error; }
            private set
            {
                error = value;
                RaisePropertyChanged("Error");
            }
        }

        #endregion
           
        /// <summary>
        /// Factory method for creating an instance of the MultistoreSettingsViewModel
        /// </summary>
        /// <returns>a MultistoreSettingsViewModel object</returns>
        public static MultistoreSettingsViewModel Create(ScenarioViewModel scenariovm)
        {
            // The constructor is private, so Create is the only way to get an instance and to set
            // scenariovm.
            MultistoreSettingsViewModel vm = new MultistoreSettingsViewModel();
            vm.scenariovm = scenariovm;

            var settings = vm.scenariovm.Settings.ExternalEffectsSettings;
            vm.SimulatedRespondentTripCount = settings.MultiStoreSettings.TripCount.ToString();
            // The two modes are loaded as exact opposites: Marginal type enables marginal rows,
            // and any other type enables granular store rows.
            vm.UseMarginalProbabilities = settings.MultiStoreSettings.Type == MultiStoreSimulatorSettings.DataType.Marginal;
            vm.UseGranularStoreInfo = !vm.UseMarginalProbabilities;

            // Counts the stored marginal availabilities so that options beyond the end of that
            // array fall back to the default instead of reading past it.
            int numMarginalAvail = settings.MultiStoreSettings.MarginalProductAvailability == null ? 0 : settings.MultiStoreSettings.MarginalProductAvailability.Length;
            List<string> labels = new List<string>();
            for (int i = 0; i < scenariovm.Options.Count; i++)
            {
                // An option without a "LABEL@INTERNAL" string gets "Product n" (1-based). ToModel
                // repeats this fallback so that the product column keys match.
                var label = scenariovm.Options[i]["LABEL@INTERNAL"] as string;
                if (string.IsNullOrEmpty(label))
                    label = string.Format("Product {0}", i + 1);                
                labels.Add(label);
                // A stored fraction is shown as a percentage, for example 0.35 becomes 35. A
                // missing array or index gives 50.
                vm.MarginalProductHitProbabilities.Add(new ProductHitProbability(label) { Availability = (settings.MultiStoreSettings.MarginalProductAvailability == null || numMarginalAvail <= i) ? (100 / 2f) : settings.MultiStoreSettings.MarginalProductAvailability[i] * 100 });                
            }            

            // Handlers are attached after every row is added, so any later property change on a
            // marginal row marks the view model dirty.
            for (int i = 0; i < scenariovm.Options.Count; i++)
                vm.MarginalProductHitProbabilities[i].PropertyChanged += (o, e) =>
                {
                    vm.IsDirty = true;
                };            
            
            var storelabels = new List<string>();
            // Store labels drive both the store rows and the respondent columns, so they are
            // gathered once here.
            if (settings.MultiStoreSettings.StoreLabels != null)
                storelabels.AddRange(settings.MultiStoreSettings.StoreLabels);

            bool addeddefaults = false;
            // With no stored stores, two placeholder stores are created, each with 50% visit
            // probability and every product available. The 50 + 50 split already meets the 100%
            // rule in CanCloseWindowSave.
            if (storelabels.Count() == 0)
            {
                storelabels.Add("Store 1");
                storelabels.Add("Store 2");
                addeddefaults = true;
            }
            for (int i = 0; i < storelabels.Count; i++)
            {
                var storelbl = storelabels[i];
                var dict = new BindableDynamicDictionary();
                dict[StoreLabel] = storelbl;
                // Stored store probabilities are indexed by the same position as StoreLabels and
                // scaled to percent, for example 0.4 becomes 40.
                dict[AggregateVisitProbability] = addeddefaults ? (100 / 2f) : (settings.MultiStoreSettings.StoreHitProbability[i] * 100);
                for (int j = 0; j < labels.Count; j++)
                {
                    var label = labels[j];
                    var avail = false;
                    // Placeholder stores carry every product. For stored stores, a product index
                    // past the end of that store's availability array, which happens when options
                    // were added later, is read as not available.
                    if (addeddefaults)
                        avail = addeddefaults;
                    else if (settings.MultiStoreSettings.StoreAvailability[i].Length <= j)
                        avail = false;
                    else avail = settings.MultiStoreSettings.StoreAvailability[i][j];

                    dict[label] = avail;
                }
                vm.GranularStoreInfo.Add(dict);
            }
            
            vm.UseGranularRespondentStoreProbabilities = settings.MultiStoreSettings.UseRespondentStoreHitProbabilities;
            // One sample row is created when placeholder stores were used or no respondent data
            // exists, so the grid always has at least one row that shows the store columns.
            if (addeddefaults || settings.MultiStoreSettings.RespondentStoreHitProbabilities == null || settings.MultiStoreSettings.RespondentStoreHitProbabilities.Count == 0)
            {                
                BindableDynamicDictionary respondentprobs = new BindableDynamicDictionary();
                respondentprobs["Respondent ID"] = "Sample Respondent 1";
                for (int i = 0; i < storelabels.Count; i++)
                    respondentprobs[storelabels[i]] = 100 / 2f;
                vm.GranularRespondentStoreProbabilities.Add(respondentprobs);
            }
            else
            {
                foreach (var rspkvp in settings.MultiStoreSettings.RespondentStoreHitProbabilities)
                {
                    var respondentprobs = new BindableDynamicDictionary();
                    respondentprobs["Respondent ID"] = rspkvp.Key;
                    for (int i = 0; i < storelabels.Count; i++)
                        respondentprobs[storelabels[i]] = settings.MultiStoreSettings.RespondentStoreHitProbabilities[rspkvp.Key][i] * 100;

                    vm.GranularRespondentStoreProbabilities.Add(respondentprobs);
                }
            }

            // Handlers are attached only after the rows are filled, so building the rows does not
            // count as an edit. "|=" never clears a dirty flag, but it still assigns IsDirty, and
            // so raises IsDirtyChanged, on every edit.
            vm.GranularStoreInfo.DictionaryValueChanged += (o, e) =>
            {
                vm.IsDirty |= e.OldValue != e.NewValue;
            };
            vm.GranularRespondentStoreProbabilities.DictionaryValueChanged += (o, e) =>
            {
                vm.IsDirty |= e.OldValue != e.NewValue;
            };

            // Overrides the dirty flags set while loading. Settings without stored info open as
            // dirty, so closing with save writes the defaults, while existing settings open as
            // clean.
            vm.IsDirty = !settings.MultiStoreSettings.HasInfo;

            return vm;
        }

        #region Import Respondent Store Visit Probabilities

        /// <summary>
        /// Basic command that allows a csv file to be imported for respondent store visit probabilities
        /// </summary>
        public BasicCommand ImportRespondentStoreHitProbabilitiesCommand { get; private set; }
        /// <summary>
        /// Replaces every respondent row from a CSV file whose first column is the respondent ID,
        /// followed by one column per store in GranularStoreInfo order. Every error is raised as an
        /// exception and shown by the catch block. The current rows are replaced only after the
        /// whole file passes, so a failed import leaves them unchanged.
        /// </summary>
        private void ImportRespondentStoreHitProbabilities(object parameter)
        {
            try
            {
                OpenFileDialog ofdialog = new OpenFileDialog();
                ofdialog.Title = "Select Respondent Store Visit Probabilities File";
                ofdialog.DefaultExt = ".csv";
                ofdialog.Filter = SimulatorApp.CSVFileFilter;
                var hint = "Positive numeric values are expected.";
                if (ofdialog.ShowDialog() == true)
                {
                    // Confirms before overwriting. Answering No returns without reading the file.
                    if (GranularRespondentStoreProbabilities.Count > 0)
                    {
                        var ans = MessageBox.Show(string.Format("Values imported from '{0}' will overwrite all per-respondent store visit probability rows. Continue?", ofdialog.FileName), SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                        if (ans == MessageBoxResult.No)
                            return;                        
                    }
                    
                    // The first row sets the expected column count and provides the column names
                    // used in error messages, whether or not that row later turns out to be a
                    // header.
                    string[] Headers = CSVFileReader.GetFirstRow(ofdialog.FileName, SimulatorApp.AppSettings.CurrentCulture);
                    // Example: with 3 store rows, the file must have 4 columns. Any other count
                    // shows a message and imports nothing.
                    if (Headers.Length != GranularStoreInfo.Count + 1)
                    {
                        MessageBox.Show(string.Format("CSV file '{0}' expected to have {1} columns, but found {2} columns.  The first column should be the respondent ID and then one column for each store.  {3}",
                                        ofdialog.FileName, GranularStoreInfo.Count + 1, Headers.Length, hint),
                        SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    else
                    {
                        // Collects every respondent whose values do not sum to 100, so all of them
                        // can be reported in one message after the whole file is read.
                        List<string> nownormalizedids = new List<string>();

                        // The reader is opened again from the start, so the first row is read a
                        // second time and checked below to see whether it is a header.
                        UIServices.SetBusyState();
                        using (var csvreader = CSVFileReader.Open(ofdialog.FileName, SimulatorApp.AppSettings.CurrentCulture))
                        {
                            // A first row with at most one numeric cell counts as a header and is
                            // skipped. One numeric cell is allowed because the respondent ID
                            // itself may be numeric.
                            string[] row = csvreader.ReadLine();

                            DynamicDictionaryCollection newrespondentstoreprobabilities = new DynamicDictionaryCollection(null);
                            // Once any row sums to less than 1.6, this flag stays set, and that
                            // row and every later row are treated as fractions and multiplied by
                            // 100.
                            bool containsprobabilities = false;
                            //a first row without numeric values is a header row
                            if (row.Count(v =>
                                {
                                    double parsedValue;
                                    return double.TryParse(v, System.Globalization.NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out parsedValue);
                                }) <= 1)
                                row = csvreader.ReadLine();
                            // ReadLine returns null at the end of the file, which ends the loop.
                            while (row != null)
                            {                                
                                // A row that parses to a single empty cell is a blank line and is
                                // skipped without raising an error.
                                if (row.Length == 1 && string.IsNullOrEmpty(row[0]))//skip blank rows 
                                {
                                    row = csvreader.ReadLine();
                                    continue;
                                }

                                var respondentdict = new BindableDynamicDictionary();

                                // csvreader.Line is used so the message can point to the line with
                                // the missing ID.
                                if (string.IsNullOrEmpty(row[0]))
                                {
                                    throw new Exception("Blank respondent ID found on line " + csvreader.Line + ".");
                                }
                                respondentdict["Respondent ID"] = row[0];

                                // Column c+1 is assigned to the c-th store row by position. Header
                                // text is never matched against store names, so the store names
                                // come from the grid, not from the file.
                                for (int c = 0; c < GranularStoreInfo.Count; c++)
                                {
                                    // Example: with 3 stores, a row of length 3 fails at c = 2,
                                    // because 3 > 2, meaning the third store's column is missing.
                                    if (c + 1 > row.Length - 1)
                                        throw new Exception(string.Format("Expected {0} values on line {1}, found {2}.", Headers.Length, csvreader.Line, row.Length));

                                    double val;
                                    if (!double.TryParse(row[c + 1], System.Globalization.NumberStyles.Any, SimulatorApp.AppSettings.CurrentCulture, out val))
                                    {
                                        throw new Exception(string.Format("Invalid value '{0}' on line {1} column '{2}'.  {3}", row[c + 1], csvreader.Line, Headers[c + 1], hint));
                                    }

                                    // Store labels become the dictionary keys, so a store row
                                    // without a label cannot be imported.
                                    var storelabel = GranularStoreInfo[c][StoreLabel];
                                    if (storelabel == null)
                                    {                                        
                                        throw new Exception("One or more of the store names appears to be missing.  Store names are required for the import.  Please make sure each store has a valid name and try again.");
                                    }

                                    respondentdict[storelabel.ToString()] = val;
                                }

                                // Takes every member name except the first one, which is
                                // "Respondent ID" because it was added first, and so gives the
                                // store columns.
                                var locations = respondentdict.GetDynamicMemberNames().Where((v, i) => i != 0).ToList();
                                // Values that sum below 1.6 are read as fractions. Example: 0.3
                                // and 0.7 sum to 1.0, so they become 30 and 70. Values such as 30
                                // and 70 sum to 100 and are kept as they are.
                                if (!containsprobabilities && locations.Sum(name => Convert.ToDouble(respondentdict[name], SimulatorApp.AppSettings.CurrentCulture)) < 1.6)
                                {
                                    containsprobabilities = true;
                                }
                                if (containsprobabilities)
                                {
                                    foreach (var i in locations)
                                        respondentdict[i] = Convert.ToDouble(respondentdict[i], SimulatorApp.AppSettings.CurrentCulture) * 100;
                                }
                                // After any scaling, each row must sum to 100 within ±0.05. For
                                // example, 33.33 + 33.33 + 33.33 = 99.99 passes.
                                if (Math.Abs(locations.Sum(name => Convert.ToDouble(respondentdict[name], SimulatorApp.AppSettings.CurrentCulture)) - 100d) > .05)//really only allow 100%, but allow tolerance                                
                                    nownormalizedids.Add(respondentdict["Respondent ID"].ToString());

                                newrespondentstoreprobabilities.Add(respondentdict);
                                
                                row = csvreader.ReadLine();
                            }
                            // Throwing here skips the assignment below, so the existing respondent
                            // rows stay in place.
                            if (nownormalizedids.Count > 0)
                                throw new Exception("The following respondent IDs store visit probabilities do not sum to 100: " + string.Join(", ", nownormalizedids));

                            // The setter marks the view model dirty and raises PropertyChanged for
                            // the new collection.
                            GranularRespondentStoreProbabilities = newrespondentstoreprobabilities;

                            // The command parameter must be the XamDataGrid that shows the
                            // respondent rows.
                            var dgrid = (XamDataGrid)parameter;
                            // Clearing the fields lets the grid build new columns, because the
                            // imported store columns may differ from the old ones.
                            if(dgrid.DefaultFieldLayout != null)
                                dgrid.DefaultFieldLayout.Fields.Clear();
                            // Setting DataSource to null first forces the grid to rebind, even if
                            // the same object were assigned again.
                            dgrid.DataSource = null;
                            dgrid.DataSource = GranularRespondentStoreProbabilities;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse, format and file errors all end up here and are shown to the user, and the
                // method returns without changing state.
                MessageBox.Show(ex.Message, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #endregion

        #region Save And Close Window

        /// <summary>
        /// Basic Command that allows the window to be closed while saving all information
        /// </summary>
        public BasicCommand CloseWindowSaveCommand { get; private set; }
        /// <summary>
        /// Validation has already run as the command's enabled check, so this method only shows the
        /// busy state and closes the window passed as the parameter. It changes no settings itself.
        /// </summary>
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            var window = parameter as Window;
            if (window != null)
                window.Close();
        }
        /// <summary>
        /// Returns false and sets Error at the first rule that fails. It returns true with Error
        /// empty, or with the relabel notice, when every rule holds. The rules are checked in this
        /// order: trip count, granular store rows, per-respondent rows, and then marginal
        /// availability.
        /// </summary>
        private bool CanCloseWindowSave(object parameter)
        {
            try
            {
                // Any exception in this block, including one from Convert.ToInt32 on a number too
                // large for an int, becomes the Error text.
                if (string.IsNullOrEmpty(this.SimulatedRespondentTripCount))
                    throw new Exception("The simulated trip count per respondent cannot be blank.");
                if (!this.SimulatedRespondentTripCount.IsPositiveInteger())
                    throw new Exception("The simulated trip count per respondent must be a positive integer.");
                var tripcount = Convert.ToInt32(this.SimulatedRespondentTripCount);
                if (tripcount < 1 || tripcount > 100000)
                    throw new Exception("The simulated trip count per respondent must be between 1 and 100,000.");
            }
            catch (Exception ex)
            {
                this.Error = ex.Message;
                return false;
            }
            // Clears any earlier message once the trip count is valid. The later checks may set a
            // new one.
            this.Error = "";
            // Set when the respondent columns match the store count but not the store names.
            // Saving is still allowed, and ToModel then maps the respondent columns by position.
            bool showlabelsupdated = false;

            // The store rules apply only in granular mode. Marginal mode skips the store and
            // respondent checks entirely.
            if (this.UseGranularStoreInfo)
            {
                List<int> rowIdxsToIgnore = new List<int>();

                // Finds rows to leave out of the name checks and the product check. A row is added
                // when a value checked before the scan stops fails its rule.
                for (int rowIdx = this.GranularStoreInfo.Count - 1; rowIdx >= 0; rowIdx--)
                {
                    var sinfo = this.GranularStoreInfo[rowIdx];
                    bool hasmissingval = false;
                    // The scan stops at the first member whose value passes its rule, because the
                    // flag is never set back to false.
                    foreach (var key in sinfo.GetDynamicMemberNames())
                    {
                        if (key == AggregateVisitProbability)
                        {
                            // A probability whose text is exactly "0" counts as missing, but "0.0"
                            // or an empty string does not.
                            if (!sinfo.ContainsKey(key) || sinfo[key] == null || sinfo[key].ToString() == "0")
                                hasmissingval = true;
                        }
                        else if (key == StoreLabel)
                        {
                            // The store label must be a non-empty string.
                            if (!sinfo.ContainsKey(key) || sinfo[key] == null || sinfo[key].ToString() == "")
                                hasmissingval = true;
                        }
                        else
                        {                                                     
                            // Product columns hold bools, so an unticked product shows as "False".
                            if (!sinfo.ContainsKey(key) || sinfo[key] == null || sinfo[key].ToString() == "False")
                                hasmissingval = true;
                        }

                        // Stopping here means later members of this row are not checked.
                        if (!hasmissingval)
                            break;
                    }
                    if (hasmissingval)
                        rowIdxsToIgnore.Add(rowIdx);
                    
                }

                //make sure we have unique store names and we have non-empty store names
                var storenames = this.GranularStoreInfo.Where((v, i) => !rowIdxsToIgnore.Contains(i)).Select((v, i) => v.ContainsKey(StoreLabel) && v[StoreLabel] != null ? v[StoreLabel].ToString() : "").ToList();
                // A row that was not ignored can still lack a label, in which case it is read as
                // "".
                if(storenames.Any(string.IsNullOrEmpty))
                {
                    this.Error = string.Format("Store names may not be blank.");
                    return false;
                }
                // Store names become dictionary keys in the respondent rows, so duplicate names
                // would collide there.
                if(storenames.Distinct().Count() != storenames.Count)
                {
                    this.Error = string.Format("Store names must be unique.");
                    return false;
                }
                //ensure sum to 100
                double aggregatevisitprobsum = this.GranularStoreInfo.Sum(v => v.ContainsKey(AggregateVisitProbability) && v[AggregateVisitProbability] != null && v[AggregateVisitProbability].ToString() != "" ? Convert.ToDouble(v[AggregateVisitProbability].ToString(), SimulatorApp.AppSettings.CurrentCulture) : 0);
                // This sum covers every row, ignored ones included, and allows ±0.5. For example,
                // 33.3 × 3 = 99.9 passes, while 40 + 40 = 80 fails.
                if (Math.Abs(aggregatevisitprobsum - 100) > .5)
                {
                    this.Error = string.Format("{0} must sum to 100% across all stores.  Current sum: {1}%",
                        AggregateVisitProbability, aggregatevisitprobsum.ToString("F2"));
                    return false;
                }

                //make sure each store has at least 1 product
                var prodnames = this.GranularStoreInfo[0].GetDynamicMemberNames().Where(v => v != AggregateVisitProbability && v != StoreLabel).ToList();
                // Product columns are taken from the first row, and every other row that is not
                // ignored must have at least one of them set to true.
                for (int i = 0; i < this.GranularStoreInfo.Count; i++)
                {
                    if (!rowIdxsToIgnore.Contains(i))
                    {
                        var storeinfo = this.GranularStoreInfo[i];
                        bool hasaproduct = false;
                        foreach (var prodname in prodnames)
                        {
                            // Product values are cast straight to bool, so a non-null product cell
                            // must hold a bool.
                            if (storeinfo.ContainsKey(prodname) && storeinfo[prodname] != null)
                                if ((bool)storeinfo[prodname])
                                    hasaproduct = true;
                        }
                        if (!hasaproduct)
                        {
                            this.Error = string.Format("All stores must carry at least one product.  Store '{0}' does not carry any products.",
                                storeinfo.ContainsKey(StoreLabel) ? storeinfo[StoreLabel] : string.Empty);
                            return false;
                        }
                    }
                }

                
                // Respondent rows are checked only when granular respondent probabilities are on.
                if (this.UseGranularRespondentStoreProbabilities)
                {
                    // If the first respondent row has the same number of store columns as there
                    // are stores but different names, the stores were renamed and the save goes
                    // ahead with a notice. Any other mismatch in either direction blocks saving.
                    // "Respondent ID" and "Selected" are not store columns.
                    if (this.GranularRespondentStoreProbabilities.Count > 0)
                    {
                        //if respondent store hits have already been imported, this determines if the columns match the current stores
                        if (this.GranularRespondentStoreProbabilities[0].GetDynamicMemberNames().Count() - 1 == storenames.Count && !this.GranularRespondentStoreProbabilities[0].GetDynamicMemberNames().ContainsAll(storenames))//store labels changed                    
                            showlabelsupdated = true;
                        else if (!this.GranularRespondentStoreProbabilities[0].GetDynamicMemberNames().ContainsAll(storenames) ||
                    !storenames.ContainsAll(this.GranularRespondentStoreProbabilities[0].GetDynamicMemberNames().Where(v => v != "Respondent ID" && v != "Selected")))
                        {
                            
                            // This message names the way to fix the mismatch: import a file that
                            // matches the current stores.
                            this.Error = "Per-respondent store visit probabilities do not match current store definitions.  Import a .csv file with one column for respondent IDs followed by a column for each store.";
                            return false;
                        }
                    }
                   
                    // The HashSet catches duplicates, because Add returns false for an ID already
                    // seen.
                    HashSet<string> respondentids = new HashSet<string>();
                    foreach (var respondentdict in this.GranularRespondentStoreProbabilities)
                    {
                        // The "as string" cast means an ID that is not a string counts as blank.
                        if (!respondentdict.ContainsKey("Respondent ID") || string.IsNullOrEmpty(respondentdict["Respondent ID"] as string))
                        {
                            this.Error = "Respondent IDs may not be blank.";
                            return false;
                        }
                        if (!respondentids.Add(respondentdict["Respondent ID"].ToString()))
                        {
                            this.Error = string.Format("Respondent IDs must be unique.  Respondent '{0}' listed twice.", respondentdict["Respondent ID"]);
                            return false;
                        }
                    }
                }
            }

            // In marginal mode, only the upper limit is checked.
            if (this.UseMarginalProbabilities)
            {
                if (this.MarginalProductHitProbabilities.Any(v => v.Availability > 100))
                {
                    this.Error = string.Format("Average product availability in market may not be greater than 100%.");
                    return false;
                }
            }

            // Saving is allowed, but the notice explains that ToModel will map the old respondent
            // columns to the current store names by position.
            if (showlabelsupdated)
                this.Error = "The store labels do not match.  They will be updated when you close the window.";
            
            // Reaching this line means every applicable rule passed.
            return true;
        }        

        #endregion

        #region Cancel Window

        /// <summary>
        /// Basic Command that closes the window while not saving any information
        /// </summary>
        public BasicCommand CloseWindowCancelCommand { get; private set; }
        private void CloseWindowCancel(object parameter)
        {
            // Clears the dirty flag, which raises IsDirtyChanged, before closing, so the edits
            // count as discarded.
            this.IsDirty = false;
            var window = parameter as Window;
            if (window != null)
                window.Close();
        }

        #endregion

        #region ToModel

        /// <summary>
        /// Create a MultiStoreSimulatorSettings object from the information stored within this ViewModel
        /// </summary>
        /// <returns>a MultiStoreSimulatorSettings object</returns>
        public MultiStoreSimulatorSettings ToModel()
        {
            // Builds a new settings object from the current rows. It assumes CanCloseWindowSave
            // has passed, for example that the trip count parses as an int.
            var settings = new MultiStoreSimulatorSettings();
            settings.TripCount = Convert.ToInt32(this.SimulatedRespondentTripCount);
            // Percent becomes a fraction, for example 50 becomes 0.5, and a null availability
            // becomes 0. Marginal data is written even in granular mode.
            settings.MarginalProductAvailability = this.MarginalProductHitProbabilities.Select(v => (float)(v.Availability == null ? 0 : v.Availability / 100f)).ToArray();
            
            var storelabels = new List<string>();
            var storefrequency = new List<float>();
            var rowstoignore = new List<int>();
            // Repeats the row-ignore scan from CanCloseWindowSave, so the stores that are saved
            // are the same ones that were validated.
            for (int rowIdx = this.GranularStoreInfo.Count() - 1; rowIdx >= 0; rowIdx--)
            {
                var sinfo = this.GranularStoreInfo[rowIdx];
                bool hasmissingval = false;
                foreach (var key in sinfo.GetDynamicMemberNames())
                {
                    if (key == AggregateVisitProbability)
                    {
                        if (!sinfo.ContainsKey(key) || sinfo[key] == null || sinfo[key].ToString() == "0")
                            hasmissingval = true;
                    }
                    else if (key == StoreLabel)
                    {
                        if (!sinfo.ContainsKey(key) || sinfo[key] == null || sinfo[key].ToString() == "")
                            hasmissingval = true;
                    }
                    else
                    {                                                      
                        if (!sinfo.ContainsKey(key) || sinfo[key] == null || sinfo[key].ToString() == "False")
                            hasmissingval = true;                        
                    }

                    if (!hasmissingval)
                        break;
                }
                if (hasmissingval)
                    rowstoignore.Add(rowIdx);
            }
            // Kept stores stay in grid order, which fixes the index shared by StoreLabels,
            // StoreHitProbability and StoreAvailability.
            storelabels = this.GranularStoreInfo.Where((v, i) => !rowstoignore.Contains(i)).Select((v, i) => v.ContainsKey(StoreLabel) && v[StoreLabel] != null ? v[StoreLabel].ToString() : string.Empty).ToList();
            // Converts percent to a fraction, for example 40 becomes 0.4. A missing value parses
            // as "0".
            storefrequency = this.GranularStoreInfo.Where((v, i) => !rowstoignore.Contains(i)).Select(v => float.Parse(v.ContainsKey(AggregateVisitProbability) && v[AggregateVisitProbability] != null ? v[AggregateVisitProbability].ToString() : "0") / 100f).ToList();

            settings.StoreLabels = storelabels.ToArray();
            settings.StoreHitProbability = storefrequency.Select(f => (float)f).ToArray();

            // One availability row for each kept store, filled in the same order as the labels.
            var storeavail = new bool[settings.StoreLabels.Length][];
            // Products are looked up by LABEL@INTERNAL, with the same "Product n" fallback used in
            // Create for unlabelled options.
            var prodnameslist = this.scenariovm.Options.Select((v, i) => { var label = v["LABEL@INTERNAL"] as string; return string.IsNullOrEmpty(label) ? string.Format("Product {0}", i + 1) : label; }).ToList();
            // Write position in storeavail. It advances only for kept rows, so the array has no
            // gaps.
            int arrayidx = 0;
            for (int r = 0; r < this.GranularStoreInfo.Count; r++)
            {
                if (!rowstoignore.Contains(r))
                {
                    var row = this.GranularStoreInfo[r];
                    // Each product is looked up by its label key. A missing or null cell counts as
                    // not available.
                    var rowvals = prodnameslist.Select(col => row.ContainsKey(col) ? ((bool?)row[col] == true ? true : false) : false).ToList();
                    if (rowvals.Count == this.scenariovm.Options.Count)
                        storeavail[arrayidx++] = rowvals.ToArray();
                    else//an existing scenario may have added an attribute track after this run was last loaded, so fill the rest in as false
                    {
                        var rowvalsarr = new bool[this.scenariovm.Options.Count];
                        Array.Copy(rowvals.ToArray(), rowvalsarr, rowvals.Count);
                        storeavail[arrayidx++] = rowvalsarr;
                    }
                }
            }
            // Indexed by store, then by product in option order, which is how Create reads it.
            settings.StoreAvailability = storeavail;
                                           
            // Always rebuilt from scratch, so respondents left out below are dropped from the
            // saved settings.
            settings.RespondentStoreHitProbabilities = new SerializableDictionary<string, float[]>();
            // Respondent IDs pass through this manager's Uniqueify before they become dictionary
            // keys.
            var ulm = new UniqueLabelManager();
            // True when the first respondent row has exactly one non-store member per store count,
            // that is, its column count minus one equals the number of kept stores. With no
            // respondent rows, the count is 0.
            bool showlabelsupdated = storelabels.Count == (this.GranularRespondentStoreProbabilities.Count < 1 ? 0 : this.GranularRespondentStoreProbabilities[0].GetDynamicMemberNames().Count() - 1);
            List<string> respondentcols = new List<string>();
            // Used by position: store c takes the value in the c-th respondent column, so renamed
            // stores keep the values of their old columns.
            if (showlabelsupdated)
                respondentcols = this.GranularRespondentStoreProbabilities[0].GetDynamicMemberNames().Where(v => v != "Respondent ID" && v != "Selected").ToList();
            // Respondent rows normally hold only "Respondent ID" and store columns, so their keys
            // fall to the last rule, and a string ID passes it, which ends the scan.
            for (int r = 0; r < this.GranularRespondentStoreProbabilities.Count; r++)
            {
                var row = this.GranularRespondentStoreProbabilities[r];
                bool hasmissingval = false;
                foreach (var key in row.GetDynamicMemberNames())
                {
                    if (key == AggregateVisitProbability)
                    {
                        if (!row.ContainsKey(key) || row[key] == null || row[key].ToString() == "0")
                            hasmissingval = true;
                    }
                    else if (key == StoreLabel)
                    {
                        if (!row.ContainsKey(key) || row[key] == null || row[key].ToString() == "")
                            hasmissingval = true;
                    }
                    else
                    {                        
                        if (!row.ContainsKey(key) || row[key] == null || row[key].ToString() == "False")
                            hasmissingval = true;                        
                    }
                    if (!hasmissingval)
                        break;
                }

                // Rows flagged by the scan are left out of the saved probabilities.
                if (!hasmissingval)                
                {
                    var rowvals = new float[storelabels.Count];
                    for (int c = 0; c < storelabels.Count; ++c)
                    {
                        // Without the relabel mapping, columns are matched by the current store
                        // name. A name not found in the row reads as 0.
                        string labelcol = showlabelsupdated ? respondentcols[c] : storelabels[c];
                        // Percent becomes a fraction, for example 25 becomes 0.25.
                        rowvals[c] = float.Parse(row.ContainsKey(labelcol) && row[labelcol] != null ? row[labelcol].ToString() : "0") / 100f;
                    }
                    // A row without an ID is saved under "New Respondent".
                    var respid = row.ContainsKey("Respondent ID") && row["Respondent ID"] != null ? row["Respondent ID"].ToString() : "New Respondent";
                    settings.RespondentStoreHitProbabilities.Add(ulm.Uniqueify(respid, true), rowvals);
                }
            }

            // The per-respondent flag is saved as it is, while both sets of store data are always
            // written. Type selects which set applies.
            settings.UseRespondentStoreHitProbabilities = this.UseGranularRespondentStoreProbabilities;
            // Granular mode sets the Granular type, and otherwise the settings are saved as
            // Marginal.
            settings.Type = this.UseGranularStoreInfo ? MultiStoreSimulatorSettings.DataType.Granular : MultiStoreSimulatorSettings.DataType.Marginal;
            return settings;
        }
        #endregion
    }
}
