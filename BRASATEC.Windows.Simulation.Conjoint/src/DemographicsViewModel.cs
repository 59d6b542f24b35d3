/*
 * A WPF view model that keeps an IDemographicProvider in step with two editable views: a list of
 * DemographicVariableViewModel items for the variable tab, and a grid-bound
 * DynamicDictionaryCollection in which each row maps the respondent ID label and every variable
 * label to a value. Commands (convert type, refresh categories, import, add or delete variables
 * and respondents) write each change to both the provider and the bound rows, then rebind
 * RespondentData and call SetDirty. Edits made directly in the grid, or to a variable's label,
 * type or categories, come back through DictionaryValueChanged and
 * DemographicVariablePropertyChanged, which push them into the provider. Dirty notifications go to
 * a ProjectViewModel once ConnectToProjectVM has been called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.IO;
using System.Data;

using Synetors.Windows.DataPresenter;
using Microsoft.Win32;

using BRASATEC.Analysis;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Application;
using BRASATEC.Data;
using BRASATEC.Data.IO;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    class DemographicsViewModel : ViewModelBase, ISupportDirtyEvents
    {
        string labelsfilewarningmessage = string.Empty;
        /// <summary>
        /// True only while the constructor fills the respondent rows, so DictionaryValueChanged
        /// ignores the value changes that filling raises.
        /// </summary>
        bool initializingrespdata;
        ObservableCollection<DemographicVariableViewModel> variables = new ObservableCollection<DemographicVariableViewModel>();
        int selectedtabindex;
        DynamicDictionaryCollection respdata;
        int selectedvariableindex;
        Cell selectedrespdatacell;
        /// <summary>
        /// Set while the Type handler pushes recomputed categories into a variable view model, so
        /// the resulting Categories notification is not written back to the provider.
        /// </summary>
        bool preventeventlooping;

        #region creation and initialization

        /// <summary>
        /// The order of steps matters: RespondentIDLabel must be set before NewCollection runs,
        /// because the row template uses it as a key. Variable handlers are attached last, after
        /// the rows and the project link exist.
        /// </summary>
        private DemographicsViewModel(IDemographicProvider demographics, ISimulatorPermissions permissions, ProjectViewModel projectvm)
        {
            ConvertToTextCommand = new BasicCommand(ConvertToText, CanConvertToText);
            ConvertToCategoricalCommand = new BasicCommand(ConvertToCategorical, CanConvertToCategorical);
            ConvertToContinuousCommand = new BasicCommand(ConvertToContinuous, CanConvertToContinuous);
            RefreshCategoriesCommand = new BasicCommand(RefreshCategories);
            RespondentSelectionChangedCommand = new BasicCommand(RespondentSelectionChanged);
            ImportAdditionalDemographicsCommand = new BasicCommand(ImportAdditionalDemographics);
            AddDemographicVariableCommand = new BasicCommand(AddDemographicVariable);
            DeleteDemographicVariableCommand = new BasicCommand(DeleteDemographicVariable, CanDeleteDemographicVariable);
            DeleteRespondentsCommand = new BasicCommand(DeleteRespondents, CanDeleteRespondents);
            EditInVariableViewCommand = new BasicCommand(EditInVariableView, CanEditInVariableView);

            DemographicProvider = demographics;
            PermissionsManager = permissions;

            IsNewProject = false;
            DemographicRespondentCount = null;

            variables = new ObservableCollection<DemographicVariableViewModel>(
                    DemographicProvider.DemographicVariables.Select(v => DemographicVariableViewModel.Create(v, include: true)));

            // Defaults to "Respondent ID"; only a file-based provider supplies its own label for
            // the ID column.
            RespondentIDLabel = "Respondent ID";
            if(DemographicProvider is IDemographicFileProvider)
                RespondentIDLabel = ((IDemographicFileProvider) DemographicProvider).RespondentIDLabel;
            initializingrespdata = true;
            respdata = NewCollection();
            // Each row starts with the ID under RespondentIDLabel, then copies every key and value
            // the provider returns for that respondent.
            foreach(var id in DemographicProvider.RespondentIDs)
            {
                var dict =  new Dictionary<string, object> { { RespondentIDLabel, id} };
                foreach(var entry in DemographicProvider.GetRespondent(id))
                    dict[entry.Key] = entry.Value;
                respdata.Add(new BindableDynamicDictionary(dict));
            }
            initializingrespdata = false;

            // With a null project view model, dirty changes are not forwarded anywhere;
            // CreateForNewProject always takes this path.
            if(projectvm != null)
                ConnectToProjectVM(projectvm);

            foreach(var v in Variables)
                v.PropertyChanged += DemographicVariablePropertyChanged;
        }

        public static DemographicsViewModel Create(IDemographicProvider demographics,
                                           ISimulatorPermissions permissions,
                                           ProjectViewModel projectvm)
        {

            return new DemographicsViewModel(demographics, permissions, projectvm);
        }

        /// <summary>
        /// Builds the view model without a project link, marks it as a new project, adds a match
        /// report for individual utilities, and applies any types and category labels from a labels
        /// file.
        /// </summary>
        public static DemographicsViewModel CreateForNewProject(IDemographicProvider demographics,
                                                                ISimulatorPermissions permissions,
                                                                IUtilityDataProvider utilityprovider,
                                                                string utilitiesfile,
                                                                string labelsfilewarningmsg,
                                                                OnlineSimulatorLabelsFileInfo labelsfileinfo = null)
        {
            var vm = new DemographicsViewModel(demographics, permissions, null);

            vm.IsNewProject = true;
            vm.LabelsFileWarningMessage = labelsfilewarningmsg;

            // Only individual-level utilities have respondent IDs to compare. Example: 200
            // demographic IDs of which 150 appear in the utilities gives percent 0.75, shown as
            // "75%"; any space that the culture's "P0" format inserts is removed.
            if(utilityprovider.UtilityType == UtilityType.Individual)
            {
                var uids = ((IIndividualUtilities)utilityprovider).RespondentIDs.ToList();
                var matches = demographics.RespondentIDs.Intersect(uids).Count();
                var percent = (double) matches/demographics.RespondentIDs.Count();

                vm.DemographicRespondentCount =
                    string.Format("Demographic Respondent Report: Of {0} records, {1} match records in utility run '{2}' ({3} matched).",
                                  demographics.RespondentIDs.Count(), matches, utilitiesfile,
                                  percent.ToString("P0").Replace(" ", ""));
            }

            // Types are applied before category labels, so the Continuous filter below sees the
            // types taken from the labels file. Variables not named in VariableTypes keep their
            // current type.
            if(labelsfileinfo != null)
            {
                if(labelsfileinfo.VariableTypes != null)
                {
                    foreach(var v in vm.Variables)
                    {
                        if(labelsfileinfo.VariableTypes.ContainsKey(v.Label))
                            v.Type = labelsfileinfo.VariableTypes[v.Label];
                    }
                }

                if(labelsfileinfo.CategoryLabels != null)
                {
                    // Each category label is looked up by variable label and category value;
                    // ExtractLabel falls back to the raw value when no label is given.
                    foreach(var v in vm.Variables.Where(v => v.Type != VariableDataType.Continuous))
                    {
                        foreach(var c in v.Categories)
                            c.Label = ExtractLabel(labelsfileinfo.CategoryLabels, v.Label, c.Value);
                    }
                }
            }

            return vm;
        }

        /// <summary>
        /// Drops every variable whose IncludeInImport is false from the provider, the variable list
        /// and every respondent row, then clears IsNewProject.
        /// </summary>
        public void RemoveUnincludedDemographics()
        {
            var names = new List<string>();

            // Walks backwards so that RemoveAt does not shift the indices still to be visited.
            for(int i = variables.Count()-1; i >= 0; --i)
            {
                if(!variables[i].IncludeInImport)
                {
                    names.Add(variables[i].Label);
                    DemographicProvider.RemoveVariable(variables[i].Label);
                    variables.RemoveAt(i);
                }
            }

            // Keys are removed from the rows only after the loop, once all the removed labels are
            // known.
            foreach(var n in names)
                RespondentData.RemoveKey(n);

            IsNewProject = false;
        }

        /// <summary>
        /// Each call adds a new handler. The project's IsDirty is OR-ed, so a later ClearDirty here
        /// never clears the project, and the project's scenario demographics are updated on every
        /// dirty notification.
        /// </summary>
        public void ConnectToProjectVM(ProjectViewModel projectvm)
        {
            this.DirtyChanged += (sender, e) =>
            {
                projectvm.IsDirty |= e.IsDirty;
                projectvm.UpdateScenarioDemographics();
            };
        }
        #endregion

        public IDemographicProvider DemographicProvider { get; private set; }

        // we'll need to keep track of whether or not the user can edit the demographics based on license type.
        public ISimulatorPermissions PermissionsManager { get; private set; }

        // if this flag is set, then we don't show the warning about re-running utilities after adding demographic data.
        // (that warning will be shown after the simulator is created, rather than right upon import.)
        public bool IsNewProject { get; private set; }

        #region for UI

        /// <summary>
        /// Switching tabs also re-raises the tab-dependent visibility flags and the collections, so
        /// both views re-read their data.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return selectedtabindex;
            }

            set
            {
                this.selectedtabindex = value;

                this.RaisePropertyChanged("SelectedTabIndex");
                this.RaisePropertyChanged("ShowRespondentView");
                this.RaisePropertyChanged("ShowVariableView");
                this.RaisePropertyChanged("Variables");
                this.RaisePropertyChanged("HasVariables");
                this.RaisePropertyChanged("RespondentData");
            }
        }

        public bool ShowRespondentView { get { return SelectedTabIndex == 0; } }

        public bool ShowVariableView { get { return SelectedTabIndex == 1; } }

        // the demographics might not match the utilities
        public string DemographicRespondentCount { get; private set; }

        public string LabelsFileWarningMessage
        {
            get
            {
                return labelsfilewarningmessage;
            }

            set
            {
                labelsfilewarningmessage = value;
                this.RaisePropertyChanged("LabelsFileWarningMessage");
            }
        }

        public DynamicDictionaryCollection RespondentData
        {
            get
            {
                return respdata;
            }

            private set
            {
                respdata = value;
                this.RaisePropertyChanged("RespondentData");
            }
        }

        public string RespondentIDLabel { get; private set; }

        public IEnumerable<int> SelectedRespondents { get; private set; }

        public BasicCommand RespondentSelectionChangedCommand { get; private set; }

        /// <summary>
        /// The parameter must be the grid's SelectedItemHolder; any other type throws on the cast.
        /// </summary>
        void RespondentSelectionChanged(object parameter)
        {
            var srholder = (DataPresenterBase.SelectedItemHolder)parameter;
            var records = srholder.Records.Cast<Record>();
            // These are the positions of the selected rows' data items in RespondentData, which
            // DeleteRespondents uses as indices, whatever order the grid shows the rows in.
            SelectedRespondents = records.OfType<DataRecord>().Select(r => r.DataItemIndex);
        }

        public ObservableCollection<DemographicVariableViewModel> Variables { get { return variables; } }

        public bool HasVariables { get { return variables.Count() > 0; } }

        public int SelectedVariableIndex
        {
            get
            {
                return selectedvariableindex;
            }

            set
            {
                selectedvariableindex = value;
                this.RaisePropertyChanged("SelectedVariableIndex");
            }
        }

        /// <summary>
        /// Returns the first failed check in this order, or null when all pass. Example: labels
        /// "Age" and "Age" give the duplicate-label message before the empty-label check runs.
        /// Category checks only apply to Categorical variables.
        /// </summary>
        public string Error
        {
            get
            {
                if(!HasVariables)
                    return
                        "The demographics file does not appear to have any variables.  Please check the formatting or region settings.";

                var labels = Variables.Select(v => v.Label).ToList();
                if(labels.Distinct().Count() != labels.Count)
                    return "One or more demographic variables have the same label.";
                else if(labels.Any(x => string.IsNullOrEmpty(x)))
                    return "Every demographic variable must have a label.";
                else if(Variables.Where(v => v.Type == VariableDataType.Categorical).Any(v => v.Categories.Any(x => string.IsNullOrEmpty(x.Label))))
                    return "Every demographic variable category must have a label.";
                else if(Variables.Where(v => v.Type == VariableDataType.Categorical).Any(x => x.Categories.Select(v => v.Label).Distinct().Count() != x.Categories.Count))
                    return "Demographic variable category labels must be unique within each variable.";

                return null;
            }
        }

        #region convert to categorical

        public BasicCommand ConvertToCategoricalCommand { get; private set; }

        /// <summary>
        /// Enabled for Continuous or Text variables; the parameter must be a
        /// DemographicVariableViewModel.
        /// </summary>
        bool CanConvertToCategorical(object parameter)
        {
            var v = (DemographicVariableViewModel) parameter;
            return v.Type == VariableDataType.Continuous || v.Type == VariableDataType.Text;
        }

        /// <summary>
        /// Only the view model's Type is set here; the provider is updated in the Type branch of
        /// DemographicVariablePropertyChanged.
        /// </summary>
        void ConvertToCategorical(object parameter)
        {
            UIServices.SetBusyState();

            ((DemographicVariableViewModel) parameter).Type = VariableDataType.Categorical;
            this.SetDirty();
            this.RaisePropertyChanged("Variables");
        }
        #endregion

        #region convert to numeric

        public BasicCommand ConvertToContinuousCommand { get; private set; }

        bool CanConvertToContinuous(object parameter)
        {
            var v = (DemographicVariableViewModel) parameter;
            return v.Type == VariableDataType.Categorical || v.Type == VariableDataType.Text;
        }

        void ConvertToContinuous(object parameter)
        {
            var vm = (DemographicVariableViewModel) parameter;
            // The provider answers with three states: null does nothing and shows no message,
            // false shows the non-numeric message, and true converts the variable.
            bool? canbecont = DemographicProvider.CanBeContinuousVariable(vm.Label);

            if(canbecont != null)
            {
                if(!canbecont.Value)
                {
                    MessageBox.Show(
                        string.Format("Variable '{0}' cannot be converted to a continuous variable because it contains non-numeric values.", vm.Label),
                        SimulatorApp.MessageBoxTitle,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
                else
                {
                    vm.Type = VariableDataType.Continuous;
                    this.SetDirty();
                    this.RaisePropertyChanged("Variables");
                }
            }
        }
        #endregion

        #region convert to text

        public BasicCommand ConvertToTextCommand { get; private set; }

        /// <summary>
        /// Enabled for Categorical or Continuous variables.
        /// </summary>
        bool CanConvertToText(object parameter)
        {
            var v = (DemographicVariableViewModel) parameter;
            return v.Type == VariableDataType.Categorical || v.Type == VariableDataType.Continuous;
        }

        void ConvertToText(object parameter)
        {
            ((DemographicVariableViewModel) parameter).Type = VariableDataType.Text;
            this.SetDirty();
            this.RaisePropertyChanged("Variables");
        }
        #endregion

        #region refresh categories
        public BasicCommand RefreshCategoriesCommand { get; private set; }

        /// <summary>
        /// Re-reads the variable's categories from the provider and keeps the labels the user has
        /// already given to values that are still present.
        /// </summary>
        void RefreshCategories(object parameter)
        {
            UIServices.SetBusyState();

            var vm = (DemographicVariableViewModel) parameter;
            var categories = DemographicProvider.GetCategories(vm.Label);
            vm.SetCategories(categories, preserveexistinglabels: true);

            this.SetDirty();
            this.RaisePropertyChanged("Variables");
        }
        #endregion

        #region import additional demographics

        public BasicCommand ImportAdditionalDemographicsCommand { get; private set; }

        /// <summary>
        /// The parameter is the owner window for the file dialog, the progress window and any error
        /// message. Nothing happens if the dialog is cancelled.
        /// </summary>
        void ImportAdditionalDemographics(object parameter)
        {
            var win = (Window) parameter;
            var dialog = new OpenFileDialog();
            dialog.Title = "Select Demographics File";
            dialog.DefaultExt = ".csv";
            dialog.Filter = SimulatorApp.CSVFileFilter;

            if(dialog.ShowDialog(win) == true)
            {
                UIServices.SetBusyState();

                var progresswin = new ProgressWindow { Owner = win };

                try
                {
                    var file = dialog.FileName;
                    // The progress window is passed to the reader, and a cancel there is only
                    // checked once Open returns.
                    var other = BRASATEC.Data.IO.CSVDemographicProvider.Open(file, SimulatorApp.AppSettings.CurrentCulture, null, progresswin);

                    if(progresswin.CheckForCancel())
                        throw new OperationCanceledException();

                    // A file with no variables, often a locale mismatch with the delimiter or
                    // number format, is reported through the general catch below.
                    if(other.DemographicVariables == null || other.DemographicVariables.Count() == 0)
                        throw new Exception(string.Format("The file '{0}' does not appear to contain demographic variables.  The file may not be formatted correctly, or it may be formatted for a different locale.  Please check the file or the locale settings (using File | Preferences).", file));

                    // variables
                    var newvariables = other.GetVariableLabels().ToList().Except(this.DemographicProvider.GetVariableLabels()).ToList();

                    foreach(var label in newvariables)
                    {
                        var ovar = other.DemographicVariables.First(v => v.Label == label);
                        var vm = DemographicVariableViewModel.Create(ovar, true);
                        vm.PropertyChanged += DemographicVariablePropertyChanged;

                        variables.Add(vm);

                        // The provider gains the variable, and every existing row gains the column
                        // with an empty string value.
                        DemographicProvider.AddVariable(ovar);
                        RespondentData.AddKey(label, string.Empty);
                    }

                    // respondent ids
                    var ourids = this.DemographicProvider.RespondentIDs;

                    // A respondent ID that already exists is merged, with the file's values
                    // overwriting matching keys. A new ID gets a provider entry and a new row
                    // holding only the ID and the file's keys.
                    foreach(var id in other.RespondentIDs)
                    {
                        var respdata = other.GetRespondent(id);

                        if(ourids.Contains(id))
                        {
                            var mydict = DemographicProvider.GetRespondent(id);

                            foreach(var key in respdata.Keys)
                                mydict[key] = respdata[key];

                            DemographicProvider.SetRespondent(id, mydict);

                            // update the bound data respondent data
                            var index = RespondentData.IndexOf(r => (string) r[RespondentIDLabel] == id);
                            if(index != -1)
                            {
                                foreach(var key in mydict.Keys)
                                    RespondentData[index][key] = mydict[key];
                            }
                        }
                        else
                        {
                            DemographicProvider.SetRespondent(id, respdata);

                            var obdd = new BindableDynamicDictionary();
                            obdd[RespondentIDLabel] = id;

                            foreach(var key in respdata.Keys)
                                obdd[key] = respdata[key];

                            RespondentData.Add(obdd);
                        }
                    }

                    // force a refresh of the bindings
                    var data = RespondentData;
                    // Setting RespondentData to null and back raises two change notifications,
                    // which makes the grid drop and rebuild its columns and rows for the new keys.
                    RespondentData = null;
                    RespondentData = data;
                    this.RaisePropertyChanged("RespondentData");

                    // Imported values can introduce new category values, so categorical variables
                    // are rebuilt from the provider while keeping their existing labels.
                    foreach(var vm in Variables.Where(v => v.Type == VariableDataType.Categorical))
                        vm.SetCategories(DemographicProvider.GetCategories(vm.Label), preserveexistinglabels: true);

                    this.RaisePropertyChanged("Variables");
                    this.RaisePropertyChanged("HasVariables");
                    this.SetDirty();
                }

                catch(OperationCanceledException) { }
                catch(Exception ex)
                {
                    MessageBox.Show(win, ex.Message, SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                }

                finally
                {
                    progresswin.End();
                    progresswin.Close();
                }
            }
        }
        #endregion

        #region add variable

        public BasicCommand AddDemographicVariableCommand { get; private set; }

        /// <summary>
        /// Adds an empty Text variable named from "Variable1", made unique against the current
        /// labels, to the variable list, the provider and every respondent row.
        /// </summary>
        void AddDemographicVariable(object parameter)
        {
            UIServices.SetBusyState();

            var namemanager = new UniqueLabelManager();
            namemanager.AddRange(variables.Select(v => v.Label), true);

            var newname = namemanager.Uniqueify("Variable1", true);

            var v = new DemographicVariable { Label = newname, VariableType = VariableDataType.Text };
            var vm = DemographicVariableViewModel.Create(v, true);
            vm.PropertyChanged += DemographicVariablePropertyChanged;

            Variables.Add(vm);
            DemographicProvider.AddVariable(v);

            this.RaisePropertyChanged("Variables");
            this.RaisePropertyChanged("HasVariables");

            RespondentData.AddKey(newname, string.Empty);

            // With no respondent rows, one blank row cloned from ItemTemplate is added, so the
            // grid has a row that shows the new column.
            if(RespondentData.Count == 0)
                RespondentData.Add(RespondentData.ItemTemplate.Clone());

            // Rebinding through null forces the grid to pick up the new column.
            var data = RespondentData;
            RespondentData = null;
            RespondentData = data;
            this.RaisePropertyChanged("RespondentData");

            this.SetDirty();
        }
        #endregion

        #region delete variable

        public string SelectedDemographicVariableInRespView { get; private set; }

        public BasicCommand DeleteDemographicVariableCommand { get; private set; }

        /// <summary>
        /// An aggregator parameter comes from the variable view and is always allowed. Otherwise a
        /// column must be selected in the respondent grid, and the respondent ID column can never
        /// be deleted.
        /// </summary>
        bool CanDeleteDemographicVariable(object parameter)
        {
            if(parameter is DemographicVMAggregator)
                return true;

            return !String.IsNullOrEmpty(SelectedDemographicVariableInRespView)
                && SelectedDemographicVariableInRespView != RespondentIDLabel;
        }

        /// <summary>
        /// Takes the window and label either from a DemographicVMAggregator or from a plain Window
        /// plus the column selected in the respondent grid. After a Yes confirmation, it removes
        /// the variable from the list, the provider and every row.
        /// </summary>
        void DeleteDemographicVariable(object parameter)
        {
            UIServices.SetBusyState();

            Window win = null;
            string label = null;
            if(parameter is DemographicVMAggregator)
            {
                DemographicVMAggregator temp = parameter as DemographicVMAggregator;
                win = temp.Window;
                label = temp.VariableVM.Label;
            }
            else
            {
                win = (Window) parameter;
                label = SelectedDemographicVariableInRespView;
            }

            var message = string.Format("Are you sure you want to remove the variable '{0}'?", label);

            if(MessageBox.Show(win, message, SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;

            var index = variables.IndexOf(x => x.Label == label);
            variables.RemoveAt(index);

            DemographicProvider.RemoveVariable(label);

            this.RaisePropertyChanged("Variables");
            this.RaisePropertyChanged("HasVariables");

            RespondentData.RemoveKey(label);

            // As when adding a variable, an empty collection gets one blank template row.
            if(RespondentData.Count == 0)
                RespondentData.Add(RespondentData.ItemTemplate.Clone());

            var data = RespondentData;
            RespondentData = null;
            RespondentData = data;
            this.RaisePropertyChanged("RespondentData");

            this.SetDirty();
        }
        #endregion

        #region delete respondent

        public BasicCommand DeleteRespondentsCommand { get; private set; }

        /// <summary>
        /// Enabled only when the grid has reported at least one selected data record.
        /// </summary>
        bool CanDeleteRespondents(object obj)
        {
            return SelectedRespondents != null && SelectedRespondents.Count() > 0;
        }

        /// <summary>
        /// The parameter is the owner window for the confirmation. A repeated emptiness check
        /// guards calls that bypass CanDeleteRespondents.
        /// </summary>
        void DeleteRespondents(object parameter)
        {
            if(SelectedRespondents == null || SelectedRespondents.Count() == 0)
                return;

            var win = (Window) parameter;

            try
            {
                var respondentCount = SelectedRespondents.Count();
                var message = string.Format("Are you sure you want to delete {0} respondent{1}?", respondentCount, respondentCount > 1 ? "s" : "");

                if(MessageBox.Show(win, message, SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return;

                // Indices are removed from highest to lowest so that earlier removals do not shift
                // the remaining ones. Example: selection {2, 5} removes row 5, then row 2. The ID
                // is read from the row before that row is removed.
                foreach(var i in SelectedRespondents.OrderByDescending(x => x))
                {
                    DemographicProvider.RemoveRespondent(RespondentData[i][RespondentIDLabel] as string);
                    RespondentData.RemoveAt(i);
                }

                this.RaisePropertyChanged("RespondentData");

                this.SetDirty();
            }
            catch(Exception ex)
            {
                MessageBox.Show(
                    string.Format("The following error occurred trying to remove respondent(s):\n{0}", ex.Message),
                    SimulatorApp.MessageBoxTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }
        #endregion

        public DemographicVariableViewModel SelectedVariable { get; private set; }

        /// <summary>
        /// Acts only when a different cell is set. Column index 0 is treated as the ID column and
        /// gets a temporary Text variable view model that is not in Variables; any other column is
        /// looked up by label and may yield null.
        /// </summary>
        public Cell SelectedRespDataCell
        {
            get
            {
                return selectedrespdatacell;
            }

            set
            {
                if(selectedrespdatacell != value)
                {
                    selectedrespdatacell = value;

                    if(selectedrespdatacell != null)
                    {
                        var column = (string) selectedrespdatacell.Field.Label;

                        if(selectedrespdatacell.Field.Index == 0)
                        {
                            var vvar = DemographicVariable.Create(VariableDataType.Text, column);
                            SelectedVariable = DemographicVariableViewModel.Create(vvar, true);
                        }
                        else
                            SelectedVariable = variables.Where(v => v.Label == column).FirstOrDefault();

                        SelectedDemographicVariableInRespView = (string) selectedrespdatacell.Field.Label;
                    }
                    else
                    {
                        SelectedVariable = null;
                        SelectedDemographicVariableInRespView = string.Empty;
                    }

                    this.RaisePropertyChanged("SelectedRespDataCell");
                    this.RaisePropertyChanged("SelectedVariable");
                    this.RaisePropertyChanged("SelectedDemographicVariableInRespView");
                    // The visibility is derived from the selected cell, so it must be re-raised
                    // whenever the cell changes.
                    this.RaisePropertyChanged("EditInVariableViewVisibility");
                }
            }
        }

        public BasicCommand EditInVariableViewCommand { get; private set; }

        /// <summary>
        /// Disabled for no selection and for the ID column at index 0.
        /// </summary>
        bool CanEditInVariableView(object parameter)
        {
            if(SelectedRespDataCell == null)
                return false;

            return SelectedRespDataCell.Field.Index > 0;
        }

        /// <summary>
        /// Switches to the variable tab and selects the matching variable only when it is in the
        /// list; the temporary ID-column view model never is.
        /// </summary>
        void EditInVariableView(object parameter)
        {
            this.SelectedTabIndex = 1;

            if(variables.IndexOf(SelectedVariable) >= 0)
                SelectedVariableIndex = variables.IndexOf(SelectedVariable);
        }

        /// <summary>
        /// Mirrors CanEditInVariableView so the button is hidden whenever the command is disabled.
        /// </summary>
        public Visibility EditInVariableViewVisibility
        {
            get
            {
                if(SelectedRespDataCell == null)
                    return Visibility.Collapsed;

                if(SelectedRespDataCell.Field.Index <= 0)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Looks up a category label by variable label and then by category value, returning the
        /// value itself when either level is missing or dict is null. Example: {"Region": {"1":
        /// "North"}} with key "Region" gives "North" for s "1" and "2" for s "2".
        /// </summary>
        static string ExtractLabel(Dictionary<string, Dictionary<string, string>> dict, string key, string s)
        {
            if(dict != null && dict.ContainsKey(key) && dict[key].ContainsKey(s))
                return dict[key][s];

            return s;
        }

        #region responding to changes to demographic variables (name, type, categories)

        /// <summary>
        /// Every variable view model created here is subscribed to this handler, which copies
        /// label, type and category changes into the provider and marks the view model dirty.
        /// </summary>
        void DemographicVariablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UIServices.SetBusyState();

            if(e.PropertyName == "Label")
            {
                // figure out which variable got renamed
                var renamed = DemographicProvider.GetVariableLabels().Except(
                    Variables.Select(v => v.Label)).FirstOrDefault();

                if(!string.IsNullOrEmpty(renamed))
                {
                    var vm = (DemographicVariableViewModel) sender;
                    var newname = vm.Label;

                    DemographicProvider.RenameVariable(renamed, newname);

                    // force a refresh of the bindings
                    foreach(var r in RespondentData)
                        r.ChangeKey(renamed, newname);

                    var data = RespondentData;
                    RespondentData = null;
                    RespondentData = data;
                    this.RaisePropertyChanged("RespondentData");

                    this.SetDirty();
                }
            }
            else if(e.PropertyName == "Type")
            {
                var vm = sender as DemographicVariableViewModel;
                var label = vm.Label;
                var type = vm.Type;
                // The provider's type is changed first, so GetCategories recomputes the categories
                // for the new type before they are stored and pushed to the view model.
                DemographicProvider[label].VariableType = type;

                DemographicProvider[label].Categories = DemographicProvider.GetCategories(label);

                preventeventlooping = true;
                vm.SetCategories(DemographicProvider[label].Categories, preserveexistinglabels: true);
                preventeventlooping = false;

                this.SetDirty();
            }
            else if(e.PropertyName == "Categories")
            {
                // Skips the notification raised by SetCategories in the Type branch above, so
                // those categories are not copied back.
                if(preventeventlooping)
                    return;

                var vm = sender as DemographicVariableViewModel;
                var label = vm.Label;

                // Stores fresh Category objects built from copies of each label and value, so the
                // provider does not share the view model's category instances.
                DemographicProvider[label].Categories =
                    vm.Categories.Select(c => new DemographicVariable.Category { Label = StringExtensions.Copy(c.Label), Value = StringExtensions.Copy(c.Value) }).ToArray();

                this.SetDirty();
            }
        }
        #endregion

        #region responding to changes to individual ID labels or demographic values

        /// <summary>
        /// Returns an empty collection wired to DictionaryValueChanged, whose ItemTemplate has the
        /// ID key and one key per provider variable, all set to empty strings. RespondentIDLabel
        /// must already be set when this runs.
        /// </summary>
        DynamicDictionaryCollection NewCollection()
        {
            var data = new DynamicDictionaryCollection();
            data.DictionaryValueChanged += DictionaryValueChanged;

            var template = new BindableDynamicDictionary();
            template[RespondentIDLabel] = string.Empty;

            foreach(var v in DemographicProvider.DemographicVariables)
                template[v.Label] = string.Empty;

            data.ItemTemplate = template;

            return data;
        }

        /// <summary>
        /// Handles an edit to one cell in the respondent grid, pushing it back to the provider.
        /// </summary>
        void DictionaryValueChanged(object sender, DictionaryValueChangedEventArgs e)
        {
            if(initializingrespdata)
                return;

            // An edit to the ID column renames the respondent in the provider, from the old value
            // to the new one.
            if(e.Key == RespondentIDLabel)
            {
                this.DemographicProvider.RenameRespondent(e.OldValue as string, e.NewValue as string);
            }
            else
            {
                // Any other edit rebuilds the whole respondent from the row, in provider label
                // order, and replaces it with SetRespondent. Non-string values become null.
                // Example: labels [Age, Region] and a row with Age "34" and Region "N" give {Age:
                // "34", Region: "N"}.
                var vvar = sender as BindableDynamicDictionary;
                var labels = DemographicProvider.GetVariableLabels().ToArray();
                var dict = (Dictionary<string, object>) vvar;

                var id = dict[RespondentIDLabel] as string;
                var values = dict.GetValuesAsOrderedArray(labels, false).Select(x => x as string).ToArray();

                var respdata = labels.Zip(values, (first, second) => new { first, second }).ToDictionary(k => k.first, v => v.second);

                this.DemographicProvider.SetRespondent(id, respdata);
            }

            this.SetDirty();
        }

        #endregion

        #region dirty handling

        event DirtyEventHandler eventDirtyChanged = null;
        /// <summary>
        /// The add accessor ignores a delegate that is already subscribed, so subscribing the same
        /// handler twice does not make it run twice.
        /// </summary>
        public event DirtyEventHandler DirtyChanged { add { if(this.eventDirtyChanged == null || !this.eventDirtyChanged.GetInvocationList().Contains(value)) this.eventDirtyChanged += value; } remove { this.eventDirtyChanged -= value; } }
        bool bIsDirty = false;
        public bool IsDirty { get { return this.bIsDirty; } }
        /// <summary>
        /// Always raises DirtyChanged with Dirty, even when the view model was already dirty, so
        /// listeners such as the project link run after every change.
        /// </summary>
        public void SetDirty() { this.bIsDirty |= true; if(this.eventDirtyChanged != null) { this.eventDirtyChanged(this, this.bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty); } }
        /// <summary>
        /// Resets the flag and raises DirtyChanged with NotDirty.
        /// </summary>
        public void ClearDirty() { this.bIsDirty = false; if(this.eventDirtyChanged != null) { this.eventDirtyChanged(this, this.bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty); } }
        #endregion
    }
}
