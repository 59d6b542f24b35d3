/*
 * Builds and refreshes the option lists a view binds to for picking segments and a weighting
 * variable for a conjoint exercise, using the variables of a demographic provider. Create stores
 * the exercise and provider, and then LoadSegmentAndWeightInfo fills SegmentOptions and
 * WeightOptions. SegmentOptions holds unknown or multi-select variables, each with its categories
 * as children. WeightOptions holds a "None" entry followed by categorical or numeric variables.
 * The settings commands open a dialog for choosing hidden variables, save the choices as text in
 * the exercise's AdditionalSettings, and rebuild both lists through UpdateSegmentAndWeightInfo,
 * which keeps check states by label.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Extensions.Core;
using Prism.Events;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    using System.Globalization; 
    using Data = BRASATEC.Desktop.Wpf.Application.WindowViewLoadService;

    /// <summary>
    /// Changes to any option are announced on its own Events aggregator, mostly as
    /// SegmentationDirtyEvent, so listeners must subscribe to this instance's aggregator.
    /// </summary>
    public class SegmentationViewModel : BRASATEC.Desktop.Wpf.Application.ViewModelBase
    {
        /// <summary>
        /// Each instance creates its own aggregator, so subscribers must take it from this view
        /// model rather than from a shared one.
        /// </summary>
        public IEventAggregator Events { get;  } = new EventAggregator();
        /// <summary>
        /// Private so that instances come only from Create, which sets both fields before the lists
        /// are loaded. The Register call maps SegmentSettingsViewModel to HiddenDemographicsWindow,
        /// which lets both settings commands show their dialog through Data.ShowWindow.
        /// </summary>
        private SegmentationViewModel()
        {
            ShowSegmentSettingsCommand = new Application.BasicCommand(this.ShowSegmentSettings);
            SegmentsChangedCommand = new Application.BasicCommand(this.SegmentsChanged);
            ShowWeightSettingsCommand = new Application.BasicCommand(this.ShowWeightSettings);
            WeightsChangedCommand = new Application.BasicCommand(this.WeightsChanged);
            Data.Register(typeof(HiddenDemographicsWindow), typeof(SegmentSettingsViewModel), "HiddenDemographicsWindow");
        }

        private BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IConjointExerciseInfo _exercise;
        private BRASATEC.Data.Demographics.Abstractions.IDemographicProvider _demographicProvider;

        /// <summary>
        /// The initializer sets the private fields before LoadSegmentAndWeightInfo reads them.
        /// exercise must not be null, because loading reads its AdditionalSettings. A null or empty
        /// provider leaves both lists empty; in that case not even "None" is added.
        /// </summary>
        public static SegmentationViewModel Create(BRASATEC.Analysis.Simulation.Conjoint.Abstractions.IConjointExerciseInfo exercise, BRASATEC.Data.Demographics.Abstractions.IDemographicProvider demographics)
        {
            var ret = new SegmentationViewModel
            {
                _exercise = exercise,
                _demographicProvider = demographics
            };
            ret.LoadSegmentAndWeightInfo();

            return ret;
        }
        /// <summary>
        /// Rebuilds both lists from the provider's current variables, keeping the check state of
        /// any segment, category or weight whose label still matches.
        /// </summary>
        public void UpdateDemographicsSource()
        {
            UpdateSegmentAndWeightInfo();
        }

        #region Segment

        /// <summary>
        /// Update replaces this collection and WeightOptions with new instances instead of editing
        /// them, so bindings follow the RaisePropertyChanged calls and not collection change
        /// notifications.
        /// </summary>
        public ObservableCollection<SegmentsViewModel> SegmentOptions { get; set; }

        public BRASATEC.Desktop.Wpf.Application.BasicCommand ShowSegmentSettingsCommand { get; private set; }
        /// <summary>
        /// parameter must be a WindowAndMenuToolObject. Its Window is used as the dialog owner when
        /// set; otherwise the window handle of Tool's presentation source is used.
        /// </summary>
        private void ShowSegmentSettings(object parameter)
        {
            Desktop.Wpf.Application.UIServices.SetBusyState();

            try
            {
                // Without a stored "ShareSegments" value the dialog starts with sharing off.
                bool shareVariables = this._exercise.AdditionalSettings.GetValueAsType("ShareSegments", false);
                string[] cvNames = this.GetHiddenSegments();

                // The dialog offers only unknown and multi-select variables, the same types the
                // list builders treat as segments.
                SegmentSettingsViewModel viewmodel = SegmentSettingsViewModel.Create(this._demographicProvider,
                    shareVariables, cvNames,
                    new[] { VariableDataType.Unknown, VariableDataType.MultiSelect });

                var paramlist = (parameter as WindowAndMenuToolObject);
                if (paramlist.Window != null)
                {
                    Data.ShowWindow(viewmodel, true,
                                            paramlist.Window, null);
                }
                else
                {
                    var source = PresentationSource.FromVisual(paramlist.Tool) as System.Windows.Interop.HwndSource;
                    Data.ShowWindow(viewmodel, true,
                                            source.Handle, null);
                }

                // IsDirty is read after ShowWindow returns, and settings are written and the dirty
                // event is published only when the dialog reports a change.
                if (viewmodel.IsDirty)
                {
                    // Formatting with the invariant culture makes the stored text independent of
                    // the user's locale.
                    this._exercise.AdditionalSettings["ShareSegments"] = viewmodel.ShareVariables.ToString(CultureInfo.InvariantCulture);
                    var hiddenVariables = viewmodel.GetHiddenVariables();
                    // The hidden names are saved as XML under "HiddenSegments", the key
                    // GetHiddenSegments reads back, so the rebuild below filters them out at once.
                    this._exercise.AdditionalSettings["HiddenSegments"] = BRASATEC.Data.XmlSerializers.Core.XmlSerializer<string[]>.WriteToString(hiddenVariables.AsArray());
                    this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                }
                // Runs even when nothing changed, so the lists are always rebuilt from the
                // provider after the dialog.
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and swallowed, so the command itself never
                // throws.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        public BRASATEC.Desktop.Wpf.Application.BasicCommand SegmentsChangedCommand { get; private set; }
        /// <summary>
        /// Publishes SegmentsChangedEvent before the rebuild. The rebuild then recomputes each
        /// segment's checked state from its categories.
        /// </summary>
        private void SegmentsChanged(object e)
        {
            Desktop.Wpf.Application.UIServices.SetBusyState();

            try
            {
                this.Events.GetEvent<SegmentsChangedEvent>().Publish();
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        #endregion Segment
        #region Weight
        public ObservableCollection<Application.CheckBoxOption> WeightOptions { get; set; }

        public BRASATEC.Desktop.Wpf.Application.BasicCommand ShowWeightSettingsCommand { get; private set; }
        /// <summary>
        /// Same flow as ShowSegmentSettings, but it uses the "ShareWeights" and "HiddenWeights"
        /// keys and offers only categorical and numeric variables.
        /// </summary>
        private void ShowWeightSettings(object parameter)
        {
            Desktop.Wpf.Application.UIServices.SetBusyState();
            try
            {
                bool shareVariables = this._exercise.AdditionalSettings.GetValueAsType("ShareWeights", false);
                string[] cvNames = this.GetHiddenWeights();

                SegmentSettingsViewModel viewmodel = SegmentSettingsViewModel.Create(this._demographicProvider,
                    shareVariables, cvNames,
                    new[] { VariableDataType.Categorical, VariableDataType.Numeric });

                var paramlist = (parameter as WindowAndMenuToolObject);
                if (paramlist.Window != null)
                {
                    Data.ShowWindow(viewmodel, true, paramlist.Window, null);
                }
                else
                {
                    var source = PresentationSource.FromVisual(paramlist.Tool) as System.Windows.Interop.HwndSource;
                    Data.ShowWindow(viewmodel, true, source.Handle, null);
                }

                if (viewmodel.IsDirty)
                {
                    this._exercise.AdditionalSettings["ShareWeights"] = viewmodel.ShareVariables.ToString(CultureInfo.InvariantCulture);
                    var hiddenVariables = viewmodel.GetHiddenVariables();
                    this._exercise.AdditionalSettings["HiddenWeights"] = BRASATEC.Data.XmlSerializers.Core.XmlSerializer<string[]>.WriteToString(hiddenVariables.AsArray());
                    this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                }
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        public BRASATEC.Desktop.Wpf.Application.BasicCommand WeightsChangedCommand { get; private set; }
        /// <summary>
        /// After publishing, the rebuild checks "None" again if the user left no weight checked.
        /// </summary>
        private void WeightsChanged(object e)
        {
            Desktop.Wpf.Application.UIServices.SetBusyState();

            try
            {
                this.Events.GetEvent<WeightingVariableChangedEvent>().Publish();
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        #endregion Weight

        #region Load Functions
        /// <summary>
        /// Returns an empty array when "HiddenSegments" is missing or empty. Otherwise it reads the
        /// XML string array written by ShowSegmentSettings.
        /// </summary>
        private string[] GetHiddenSegments()
        {
            var strCvArray = new string[] { };
            var strCv = this._exercise.AdditionalSettings.GetValueAsType("HiddenSegments", default(string));
            if (!string.IsNullOrEmpty(strCv))
            {
                strCvArray = BRASATEC.Data.XmlSerializers.Core.XmlSerializer<string[]>.ReadFromString(strCv);
            }
            return strCvArray;
        }
        /// <summary>
        /// Mirrors GetHiddenSegments for the "HiddenWeights" key written by ShowWeightSettings.
        /// </summary>
        private string[] GetHiddenWeights()
        {
            var strCvArray = new string[] { };
            var strCv = this._exercise.AdditionalSettings.GetValueAsType("HiddenWeights", default(string));
            if (!string.IsNullOrEmpty(strCv))
            {
                strCvArray = BRASATEC.Data.XmlSerializers.Core.XmlSerializer<string[]>.ReadFromString(strCv);
            }
            return strCvArray;
        }
        /// <summary>
        /// Builds the first lists with every segment and category unchecked and only "None"
        /// checked. Example: Age (Numeric), Region (Categorical) and Brands (MultiSelect, 3
        /// categories) with Region hidden as a weight give WeightOptions None, Age and
        /// SegmentOptions Brands with 3 unchecked children.
        /// </summary>
        private void LoadSegmentAndWeightInfo()
        {
            using (var traceTimer = new BRASATEC.Diagnostics.Core.TraceTimer("LoadSegmentAndWeightInfo"))
            {
                this.SegmentOptions = new ObservableCollection<SegmentsViewModel>();
                this.WeightOptions = new ObservableCollection<Application.CheckBoxOption>();

                string[] hiddenCategoricalVariables = this.GetHiddenSegments();
                string[] hiddenWeightVariables = this.GetHiddenWeights();

                if (this._demographicProvider != null && this._demographicProvider.DemographicVariables != null
                    && this._demographicProvider.DemographicVariables.Any())
                {
                    // "None" is added only inside this branch, so a provider without variables
                    // leaves WeightOptions empty.
                    this.WeightOptions.Add(new Desktop.Wpf.Application.CheckBoxOption("None", true));

                    foreach (DemographicVariable demvar in this._demographicProvider.DemographicVariables)
                    {
                        // Variables of any other type appear in neither list.
                        if (demvar.VariableType.IsOneOf(VariableDataType.Categorical, VariableDataType.Numeric))
                        {
                            if (!hiddenWeightVariables.Contains(demvar.Label) && !hiddenWeightVariables.Contains(demvar.Label))
                            {
                                this.WeightOptions.Add(new Desktop.Wpf.Application.CheckBoxOption(demvar.Label, false));
                            }
                        }
                        else if (demvar.VariableType.IsOneOf(VariableDataType.Unknown, VariableDataType.MultiSelect))
                        {
                            if (!hiddenCategoricalVariables.Contains(demvar.Label))
                            {
                                // Each category below is built with this parent passed to its
                                // constructor and is added to the parent's SubCategories.
                                var segmentvm = new SegmentsViewModel
                                {
                                    Name = demvar.Label,
                                    IsChecked = false
                                };
                                foreach (SegmentsViewModel svm in demvar.Categories.Select((v) => new SegmentsViewModel(segmentvm)
                                {
                                    Name = v.Label,
                                    IsChecked = false
                                }))
                                {
                                    // A change on any category, segment or weight option publishes
                                    // SegmentationDirtyEvent so that listeners can mark the
                                    // exercise as modified.
                                    svm.IsDirtyChanged += (sender, e) => {
                                        this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                                    };
                                    segmentvm.SubCategories.Add(svm);
                                }
                                segmentvm.IsDirtyChanged += (sender, e) => {
                                    this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                                };

                                if (!hiddenCategoricalVariables.Contains(segmentvm.Name))
                                {
                                    this.SegmentOptions.Add(segmentvm);
                                }
                            }
                        }
                    }
                }
                foreach (var weight in this.WeightOptions)
                {
                    weight.IsDirtyChanged += (sender, e) => {
                        this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                    };
                }
                // Both collections are new instances, so bindings are told to read the properties
                // again.
                this.RaisePropertyChanged(nameof(SegmentOptions));
                this.RaisePropertyChanged(nameof(WeightOptions));
                traceTimer.Finish();
            }
        }
        /// <summary>
        /// Builds new collections from the provider and copies check states from the current ones
        /// by label. Example: Brands had A checked and B unchecked, and the provider now lists A, B
        /// and C, so A stays checked, B and C are unchecked, and Brands becomes null (mixed).
        /// </summary>
        private void UpdateSegmentAndWeightInfo()
        {
            using (var traceTimer = new BRASATEC.Diagnostics.Core.TraceTimer("UpdateSegmentAndWeightInfo"))
            {
                ObservableCollection<SegmentsViewModel> segmentocvm = new ObservableCollection<SegmentsViewModel>();
                // "None" is always at index 0 here, even with no provider, so the fallback below
                // can index it.
                ObservableCollection<Desktop.Wpf.Application.CheckBoxOption> weightocvm = new ObservableCollection<Desktop.Wpf.Application.CheckBoxOption>
                {
                    new Desktop.Wpf.Application.CheckBoxOption("None", false)
                };

                string[] hiddenCategoricalVariables = this.GetHiddenSegments();
                string[] hiddenWeightVariables = this.GetHiddenWeights();

                if (this._demographicProvider != null && this._demographicProvider.DemographicVariables != null
                    && this._demographicProvider.DemographicVariables.Any())
                {
                    foreach (var segvar in this._demographicProvider.DemographicVariables.Where((v) => v.VariableType.IsOneOf(VariableDataType.Unknown, VariableDataType.MultiSelect)))
                    {
                        // Matching is by label. Two current segments with the same label make
                        // SingleOrDefault throw, and that is reported by the calling command's
                        // catch.
                        SegmentsViewModel segmentvm = this.SegmentOptions.SingleOrDefault((v) => v.Name == segvar.Label);
                        SegmentsViewModel newsegmentvm = null;
                        if (segmentvm != null)
                        {
                            newsegmentvm = new SegmentsViewModel
                            {
                                IsChecked = segmentvm.IsChecked,
                                Name = segmentvm.Name
                            };
                            // Child categories are taken from the provider, so categories that are
                            // gone are dropped and new ones start unchecked.
                            foreach (var cat in segvar.Categories.ToList())
                            {
                                SegmentsViewModel catvm = segmentvm.SubCategories.SingleOrDefault((v) => v.Name == cat.Label);
                                var newsubcat = new SegmentsViewModel(newsegmentvm)
                                {
                                    IsChecked = false,
                                    Name = cat.Label
                                };
                                if (catvm != null)
                                {
                                    newsubcat.IsChecked = catvm.IsChecked;
                                }
                                newsegmentvm.SubCategories.Add(newsubcat);
                            }
                        }
                        else
                        {
                            // A variable that was not in the previous list, for example one that
                            // was hidden before, starts with every category unchecked.
                            newsegmentvm = new SegmentsViewModel
                            {
                                Name = segvar.Label,
                                IsChecked = false
                            };
                            foreach (SegmentsViewModel svm in segvar.Categories.Select((v) => new SegmentsViewModel(newsegmentvm)
                            {
                                Name = v.Label,
                                IsChecked = false
                            }))
                            {
                                newsegmentvm.SubCategories.Add(svm);
                            }
                        }

                        // The parent's tri-state comes only from its children: all unchecked gives
                        // false, all checked gives true, a mix gives null. A segment with no
                        // categories matches the first test and ends up false.
                        if (newsegmentvm.SubCategories.All((v) => v.IsChecked == false))
                        {
                            newsegmentvm.IsChecked = false;
                        }
                        else if (newsegmentvm.SubCategories.All((v) => v.IsChecked == true))
                        {
                            newsegmentvm.IsChecked = true;
                        }
                        else
                        {
                            newsegmentvm.IsChecked = null;
                        }

                        // Hidden segments are built but not added, so their check state is lost if
                        // they are later shown again.
                        if (!hiddenCategoricalVariables.Contains(newsegmentvm.Name))
                        {
                            segmentocvm.Add(newsegmentvm);
                        }
                    }

                    foreach (string label in this._demographicProvider.DemographicVariables.Where((v) => v.VariableType.IsOneOf(VariableDataType.Categorical, VariableDataType.Numeric)).Select((v) => v.Label))
                    {
                        if (!hiddenWeightVariables.Contains(label))
                        {
                            // A weight keeps its previous check state by label. A weight not in
                            // the old list starts unchecked.
                            var currentOption = this.WeightOptions.SingleOrDefault((v) => v.Label == label);
                            bool isChecked = (currentOption != null) && currentOption.IsChecked;
                            weightocvm.Add(new Desktop.Wpf.Application.CheckBoxOption(label, isChecked));
                        }
                    }
                }

                // Ensures that at least one weight is checked. If none were kept, "None" is
                // checked.
                if (!weightocvm.Any((v) => v.IsChecked))
                {
                    weightocvm[0].IsChecked = true;
                }

                // The new items carry no handlers yet, so the dirty-event subscriptions below are
                // attached again for every category, segment and weight.
                this.SegmentOptions = segmentocvm;
                this.WeightOptions = weightocvm;
                foreach (var seg in this.SegmentOptions)
                {
                    if (seg.SubCategories != null)
                    {
                        foreach (var subseg in seg.SubCategories)
                        {
                            subseg.IsDirtyChanged += (sender, e) => {
                                this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                            };
                        }
                    }
                    seg.IsDirtyChanged += (sender, e) => {
                        this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                    };
                }
                foreach (var weight in WeightOptions)
                {
                    weight.IsDirtyChanged += (sender, e) => {
                        this.Events.GetEvent<SegmentationDirtyEvent>().Publish();
                    };
                }
                this.RaisePropertyChanged(nameof(SegmentOptions));
                this.RaisePropertyChanged(nameof(WeightOptions));
                traceTimer.Finish();
            }
        }
        #endregion Load Functions
    }
}
