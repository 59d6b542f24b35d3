/*
 * Backs a grid where each row holds one respondent's ID and one true/false flag per scenario
 * option, keyed by the option's "LABEL@INTERNAL" value. Create loads the rows from the scenario's
 * external-effects settings and starts clean, and edits or a CSV import then mark the view model
 * dirty. Checking whether the save command can run also validates IDs and sets ErrorText.
 * FromViewModel writes the rows back as one bool array per respondent, with array positions
 * following the order of the scenario options.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data.IO;
using BRASATEC.Desktop.Wpf.Application;
using Microsoft.Win32;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ProductAwarenessSettingsViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Supplies the options whose internal labels name the flag columns; their index order
        /// matches the bool arrays read in Create and written in GetValues.
        /// </summary>
        private ScenarioViewModel scenariovm = null;

        /// <summary>
        /// Read only for NoneParameter, which picks the wording of the warning about respondents
        /// with no options checked.
        /// </summary>
        private IConjointExerciseInfo exercise = null;

        /// <summary>
        /// Created in Create and created again on each import; FromViewModel also uses it to label
        /// rows that lack an ID key.
        /// </summary>
        private UniqueLabelManager labelmanager = null;

        #endregion

        #region Constants 

        /// <summary>
        /// Dictionary key of the ID column in every row; all other keys in a row are option labels,
        /// which is how the validation and template loops tell the two apart.
        /// </summary>
        public const string RespondentIDColumnLabel = "Respondent ID";

        public const string StoreLabel = "Store (Region) Name";

        public const string AggregateVisitProbability = "Aggregate Visit Probability";

        #endregion

        #region Properties

        private DynamicDictionaryCollection respondentproductawarenesses = null;

        public DynamicDictionaryCollection RespondentProductAwarenesses
        {
            get { return respondentproductawarenesses; }
            // Wires the dirty flag to row adds and removes and to cell edits, then notifies the
            // view that the whole collection was swapped.
            private set
            {
                respondentproductawarenesses = value;
                respondentproductawarenesses.CollectionChanged += (o, e) => { IsDirty = true; };
                respondentproductawarenesses.DictionaryValueChanged += (o, e) => { IsDirty = true; };
                RaisePropertyChanged("RespondentProductAwarenesses");
            }
        }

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

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances come only from Create, which fills the fields that the command
        /// handlers depend on.
        /// </summary>
        private ProductAwarenessSettingsViewModel()
        {
            CloseWindowSaveCommand = new BasicCommand(p => CloseWindowSave(p), p => CanCloseWindowSave(p));
            CloseWindowCancelCommand = new BasicCommand(p => CloseWindowCancel(p));
            ImportRespondentAwarenessesCommand = new BasicCommand(p => ImportRespondentAwarenesses(p));
        }

        /// <summary>
        /// Builds a template row with an empty ID and every option false, then copies each stored
        /// respondent into a new row. When a stored array is shorter than the option list, the
        /// missing options become false, so two stored flags with three options give a third column
        /// of false.
        /// </summary>
        public static ProductAwarenessSettingsViewModel Create(IConjointExerciseInfo exercise, ScenarioViewModel scenariovm)
        {
            var vm = new ProductAwarenessSettingsViewModel()
            {
                exercise = exercise,
                scenariovm = scenariovm,
                labelmanager = new UniqueLabelManager()
            };

            var settings = scenariovm.Settings.ExternalEffectsSettings;

            // Rows are added before the setter attaches the dirty handlers, so loading the
            // existing settings does not mark anything changed.
            var rpacollection = new DynamicDictionaryCollection(null);

            var emptyrpa = new BindableDynamicDictionary();
            emptyrpa[RespondentIDColumnLabel] = string.Empty;
            for (int i = 0; i < scenariovm.Options.Count; i++)
            {
                emptyrpa[scenariovm.Options[i]["LABEL@INTERNAL"].ToString()] = false;
            }
            rpacollection.ItemTemplate = emptyrpa;

            if (settings.RespondentProductAwareness != null &&
                settings.RespondentProductAwareness.Count() > 0)
            {
                foreach (var rpa in settings.RespondentProductAwareness)
                {
                    var newrpa = new BindableDynamicDictionary();
                    newrpa[RespondentIDColumnLabel] = vm.labelmanager.Uniqueify(rpa.Key, true);
                    for (int i = 0; i < scenariovm.Options.Count; i++)
                    {
                        if (i < rpa.Value.Length)
                        {
                            newrpa[scenariovm.Options[i]["LABEL@INTERNAL"].ToString()] = rpa.Value[i];
                        }
                        else
                        {
                            // This would only occur if the counts were off between the values and number of options
                            // somewhere, but defensive programming.
                            newrpa[scenariovm.Options[i]["LABEL@INTERNAL"].ToString()] = false;
                        }
                    }
                    rpacollection.Add(newrpa);
                }
            }
            vm.RespondentProductAwarenesses = rpacollection;

            // Resets the flag and raises IsDirtyChanged once, so listeners start from a clean
            // state.
            vm.IsDirty = false;
            return vm;
        }

        #endregion

        #region Events

        public event EventHandler IsDirtyChanged;

        #endregion

        #region Object Properties

        private bool isdirty = false;

        /// <summary>
        /// Public get only; the setter is used by collection edits, import and cancel, and each set
        /// raises both PropertyChanged and IsDirtyChanged even when the value does not change.
        /// </summary>
        public bool IsDirty
        {
            get { return isdirty; }
            private set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");

                if (IsDirtyChanged != null)
                    IsDirtyChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Commands 

        public BasicCommand CloseWindowSaveCommand { get; private set; }

        /// <summary>
        /// Runs whenever the command's availability is queried and has a side effect on ErrorText.
        /// A blank or duplicate ID stops the scan at the first bad row and disables saving. Rows
        /// with no option checked only produce a warning and saving stays enabled.
        /// </summary>
        private bool CanCloseWindowSave(object parameter)
        {
            var respondentsWithNoProductsChecked = new List<string>();
            var duplicateRespondentIDChecker = new HashSet<string>();
            for (int i = 0; i < RespondentProductAwarenesses.Count; i++)
            {
                var product = RespondentProductAwarenesses[i];
                var respondentid = product[RespondentIDColumnLabel] as string;

                if (string.IsNullOrWhiteSpace(respondentid))
                {
                    ErrorText = string.Format("Row {0} must specify a Respondent ID.", (i + 1));
                    return false;
                }

                // HashSet.Add returns false for an ID already seen, so with rows "r1","r2","r1"
                // the message names row 3; the comparison is case-sensitive.
                if (!duplicateRespondentIDChecker.Add(respondentid))
                {
                    ErrorText = string.Format("Respondent IDs must be unique.  Row {0} has a respondent ID of '{1}' which has already been used by a previous respondent.", (i + 1), respondentid);
                    return false;
                }

                bool hasNoProductsChecked = true;
                foreach (var member in product.GetDynamicMemberNames())
                {
                    if (member == RespondentIDColumnLabel)
                        continue;

                    // Null cells count as unchecked, so a row whose options are all false or null
                    // lands in the no-options list.
                    if (product[member] != null && (bool)product[member] == true)
                    {
                        hasNoProductsChecked = false;
                        break;
                    }
                }
                if (hasNoProductsChecked == true)
                    respondentsWithNoProductsChecked.Add(product[RespondentIDColumnLabel].ToString());
            }

            if (respondentsWithNoProductsChecked.Count == 1) // Displaying a single row omits the "\n"
            {
                var respondentid = respondentsWithNoProductsChecked.First();
                if (exercise.NoneParameter)
                {
                    ErrorText = string.Format("Respondent '{0}' has no options checked, and so the none option will always receive 100% of the share.", respondentid);
                }
                else
                {
                    ErrorText = string.Format("Respondent '{0}' has no options checked, and so will have equal shares for each option.", respondentid);
                }
            }
            else if (respondentsWithNoProductsChecked.Count > 1)
            {
                var respondentids = string.Join(", ", respondentsWithNoProductsChecked);
                if (exercise.NoneParameter)
                {
                    ErrorText = string.Format("The following respondents have no options checked, and so the none option will always receive 100% of the share:\n{0}", respondentids);
                }
                else
                {
                    ErrorText = string.Format("The following respondents have no options checked, and so will have equal shares for each option:\n{0}", respondentids);
                }
            }
            else
            {
                // Clears any earlier message once every row is valid and has at least one option
                // checked.
                ErrorText = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// Does not change IsDirty, so a listener can still see pending changes after the window
        /// closes; saving the rows into settings is done through FromViewModel.
        /// </summary>
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            var window = parameter as System.Windows.Window;
            if (window != null)
                window.Close();
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }

        /// <summary>
        /// Clears the dirty flag before closing so IsDirtyChanged reports no pending changes for
        /// the discarded edits.
        /// </summary>
        private void CloseWindowCancel(object parameter)
        {
            IsDirty = false;
            var window = parameter as System.Windows.Window;
            if (window != null)
                window.Close();
        }

        public BasicCommand ImportRespondentAwarenessesCommand { get; private set; }

        /// <summary>
        /// The file must have one ID column plus one column per option, None excluded. Any
        /// exception raised here, including the format errors built below, ends up in a message
        /// box. The collection is replaced only after every line has parsed, so a bad file leaves
        /// the current rows unchanged.
        /// </summary>
        private void ImportRespondentAwarenesses(object parameter)
        {
            try
            {
                var dialog = new OpenFileDialog();
                dialog.Title = "Select Respondent Product Awareness File";
                dialog.DefaultExt = ".csv";
                dialog.Filter = SimulatorApp.CSVFileFilter;

                // Appended to both the column-count and invalid-value messages to explain the
                // accepted formats.
                var x = "Values for product awareness can be either 1/0 or TRUE/FALSE (case insensitive).";

                if (dialog.ShowDialog() == true)
                {
                    // Asks for confirmation only when rows already exist, because the import
                    // replaces them all rather than merging.
                    if (RespondentProductAwarenesses.Count > 0)
                    {
                        if (System.Windows.MessageBox.Show($"Values imported from '{dialog.FileName}' will overwrite all respondent product awareness rows.  Do you want to continue?", SimulatorApp.MessageBoxTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.No)
                            return;
                    }

                    // The column count comes from the first row only, and the file is then opened
                    // again to read the data from the top.
                    var columns = CSVFileReader.GetFirstRow(dialog.FileName, SimulatorApp.AppSettings.CurrentCulture);
                    if (columns.Length != scenariovm.Options.Count + 1)
                    {
                        throw new Exception($"The CSV file '{dialog.FileName}' was expected to have {scenariovm.Options.Count + 1} columns, but the file contains {columns.Length} columns.  The first column should be the respondent ID and then one column for each product in this scenario, not including the None option.  {x}");
                    }

                    using (var reader = CSVFileReader.Open(dialog.FileName, SimulatorApp.AppSettings.CurrentCulture))
                    {
                        var tokens = reader.ReadLine();

                        // Use the easter egg of optionally allowing skipping a bogus header row
                        var allheaderexist = true;
                        // Column 0 is ignored; the first row counts as a header only if no later
                        // cell is a number, "true" or "false". For example, "ID,A,B,C" is skipped,
                        // while "r1,1,0,TRUE" is kept as data.
                        for (int i = 1; i < tokens.Length; i++)
                        {
                            if (tokens[i].IsNumber(SimulatorApp.AppSettings.CurrentCulture, false))
                                allheaderexist = false;

                            if (string.Compare(tokens[i], "true", true) == 0)
                                allheaderexist = false;

                            if (string.Compare(tokens[i], "false", true) == 0)
                                allheaderexist = false;
                        }
                        if (allheaderexist == true)
                            tokens = reader.ReadLine();

                        var results = new DynamicDictionaryCollection(null);

                        labelmanager = new UniqueLabelManager();
                        while (tokens != null)
                        {
                            // A blank line reads as a single empty token and is skipped rather
                            // than parsed as a respondent.
                            if (tokens.Length == 1 && string.IsNullOrEmpty(tokens[0]))
                            {
                                tokens = reader.ReadLine();
                                continue;
                            }

                            var record = new BindableDynamicDictionary();
                            record[RespondentIDColumnLabel] = labelmanager.Uniqueify(tokens[0], true);

                            for (int i = 0; i < scenariovm.Options.Count; i++)
                            {
                                bool value = false;

                                // Accepts exactly "1" or "0" or any casing of true/false; other
                                // values such as "yes" or "2" abort the whole import with the line
                                // number and column header.
                                if (tokens[i + 1] == "1" || tokens[i + 1].ToLower() == "true")
                                {
                                    value = true;
                                }
                                else if (tokens[i + 1] == "0" || tokens[i + 1].ToLower() == "false")
                                {
                                    value = false;
                                }
                                else
                                {
                                    throw new Exception($"The file '{dialog.FileName}' contains an invalid value on line {reader.Line}, column '{columns[i + 1]}'.  {x}");
                                }

                                record[scenariovm.Options[i]["LABEL@INTERNAL"].ToString().Trim()] = value;
                            }

                            results.Add(record);
                            tokens = reader.ReadLine();
                        }

                        // Rebuilds the new-row template from the imported keys, the same way
                        // Create does, so rows added later have the same columns; an empty import
                        // gets no template.
                        if (results.Count() > 0)
                        {
                            var template = new BindableDynamicDictionary();
                            foreach (var member in results.First().GetDynamicMemberNames())
                            {
                                if (member == RespondentIDColumnLabel)
                                {
                                    template[member] = string.Empty;
                                }
                                else
                                {
                                    template[member] = false;
                                }
                            }
                            results.ItemTemplate = template;
                        }

                        RespondentProductAwarenesses = results;
                        // Set after the swap so an import, even of zero rows, counts as a change
                        // to save.
                        IsDirty = true;

                        System.Windows.MessageBox.Show($"{results.Count()} records were imported.  Please make sure the respondents match those from the utility file.", SimulatorApp.MessageBoxTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message, SimulatorApp.MessageBoxTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Replaces the whole dictionary, so rows deleted in the grid disappear from the settings.
        /// A row without an ID key gets a label made from "New Respondent", and the dictionary's
        /// Add throws on a repeated ID.
        /// </summary>
        public void FromViewModel(ExternalEffectsSettings settings)
        {
            settings.RespondentProductAwareness = new SerializableDictionary<string, bool[]>();
            foreach (var member in RespondentProductAwarenesses)
            {
                settings.RespondentProductAwareness.Add(member.ContainsKey(RespondentIDColumnLabel) ? member[RespondentIDColumnLabel].ToString() : labelmanager.Uniqueify("New Respondent", true), GetValues(member));
            }
        }

        /// <summary>
        /// Builds the array by option index, so position i always matches scenariovm.Options[i]; a
        /// missing key gives false, and a present key is cast straight to bool.
        /// </summary>
        private bool[] GetValues(BindableDynamicDictionary bdd)
        {
            var result = new bool[scenariovm.Options.Count];
            for (int i = 0; i < scenariovm.Options.Count; i++)
            {
                result[i] = bdd.ContainsKey(scenariovm.Options[i]["LABEL@INTERNAL"].ToString()) ? (bool)bdd[scenariovm.Options[i]["LABEL@INTERNAL"].ToString()] : false;
            }
            return result;
        }

        #endregion
    }
}
