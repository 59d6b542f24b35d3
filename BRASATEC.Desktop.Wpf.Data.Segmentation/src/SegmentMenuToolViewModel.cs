/*
 * Builds and keeps up to date the segment and weight option lists that a menu tool binds to, taken
 * from the demographic provider's variables minus the names hidden in the shared settings
 * dictionary. Nominal and Ordinal variables become segments, each with one child per category.
 * NominalWeightCutoff and Numeric variables become weights that follow a leading "None" entry. The
 * constructor fills both lists once. The two settings commands open a modal window, write the
 * share flag and the hidden names back into the settings when the window reports changes, and then
 * rebuild both lists, keeping checked states by name. Every option item publishes
 * SegmentationDirtyEvent on this instance's own Events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using BRASATEC.Analysis.Segmentation;
using BRASATEC.Data.Abstractions;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.XmlSerializers.Core;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Diagnostics.Core;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    public class SegmentMenuToolViewModel : BindableBase
    {
        /// <summary>
        /// Each instance creates its own aggregator, so anything listening for the dirty or changed
        /// events must subscribe through this instance's Events.
        /// </summary>
        public IEventAggregator Events { get; } = new EventAggregator();
        private readonly IDemographicProvider _demographicProvider;
        /// <summary>
        /// Read and written in place under the keys ShareSegments, HiddenSegments, ShareWeights and
        /// HiddenWeights, so changes are visible to whoever owns the dictionary.
        /// </summary>
        private readonly IDictionary<string, string> _additionalSettings;
        private readonly Func<SegmentationAnalysisMethod> _getSegmentAnalysisMethodCallback;

        #region CTOR
        /// <summary>
        /// The public constructor chains to this one, so the commands exist before the option lists
        /// are built.
        /// </summary>
        private SegmentMenuToolViewModel()
        {
            // Wire up all commands

            this.ShowSegmentSettingsCommand = new DelegateCommand<WindowAndMenuToolObject>(ShowSegmentSettingsExecute);
            this.SegmentsChangedCommand = new DelegateCommand(SegmentsChangedExecute);
            

            this.ShowWeightSettingsCommand = new DelegateCommand<WindowAndMenuToolObject>(ShowWeightSettingsExecute);
            this.WeightsChangedCommand = new DelegateCommand(WeightsChangedExecute);
            
        }

        public SegmentMenuToolViewModel(IDemographicProvider demographicProvider, IDictionary<string, string> additionalSettings, Func<SegmentationAnalysisMethod> getSegmentAnalysisMethodCallback) : this()
        {
            _demographicProvider = demographicProvider;
            _additionalSettings = additionalSettings;
            _getSegmentAnalysisMethodCallback = getSegmentAnalysisMethodCallback;
            // A null callback leaves the method at the enum's default value.
            SegmentAnalysisMethod = _getSegmentAnalysisMethodCallback?.Invoke() ?? default(SegmentationAnalysisMethod);
            // Load previous settings and set UI accordingly.
            using (TraceTimer t = new TraceTimer("LoadSegmentAndWeightInfo"))
            {
                SegmentOptions = new ObservableCollection<SegmentVariableViewModel>();


                // "None" starts checked because every weight added below starts unchecked.
                WeightOptions = new ObservableCollection<CheckBoxOption>() { new CheckBoxOption("None", true) };
                var segments = GetHiddenSegments();
                var hiddenWeights = GetHiddenWeights();



                // Comparing with true covers a null provider or a null variable list from the ?.
                // chain, which leaves only "None" and no segments.
                if (_demographicProvider?.DemographicVariables?.Any() == true)
                {
                  foreach (var segvar in _demographicProvider?.DemographicVariables)
                        {
                            if (segvar.VariableType.IsOneOf(VariableType.NominalWeightCutoff, VariableType.Numeric))
                            {
                            // A weight whose label appears in the hidden list gets no option.
                            if (!(hiddenWeights.Contains(segvar.Label)  || hiddenWeights.Contains(segvar.Label)))
                            {
                                WeightOptions.Add(new CheckBoxOption(segvar.Label, false));
                            }
                               
                            }
                            else if (segvar.VariableType.IsOneOf(VariableType.Nominal, VariableType.Ordinal))
                            {
                            SegmentVariableViewModel segmentvm;

                            // A hidden segment variable is skipped entirely, including its
                            // categories.
                            if (!segments.Contains( segvar.Label))
                            {
                                // Parents have a null parent, and each category is created with
                                // the parent as its parent. All of them start unchecked.
                                segmentvm = new SegmentVariableViewModel(null, segvar.Label, false);

                                foreach (var cat in segvar.Categories.Select(c => new SegmentVariableViewModel(segmentvm, c.Label, false)))
                                {
                                    // Both categories and parents publish the dirty event when
                                    // their dirty state changes.
                                    cat.IsDirtyChanged += (object sender, EventArgs e) =>
                                    {
                                        Events.GetEvent<SegmentationDirtyEvent>().Publish();
                                    };
                                    segmentvm.SubCategories.Add(cat);
                                }
                                segmentvm.IsDirtyChanged += (object sender, EventArgs e) => { Events.GetEvent<SegmentationDirtyEvent>().Publish(); };

                                if(!segments.Contains(segmentvm.Name))
                                {
                                    SegmentOptions.Add(segmentvm);

                                }
                            }

                        }
                    }
                }

                // Wired after the list is complete, so "None" gets the handler too.
                foreach (var weight in WeightOptions)
                {
                    weight.IsDirtyChanged += (object sender, EventArgs e) => { Events.GetEvent<SegmentationDirtyEvent>().Publish(); };
                }

                // The option properties are plain auto-properties, so bindings learn of the new
                // collections only through these explicit notifications.
                RaisePropertyChanged(nameof(SegmentOptions));
                RaisePropertyChanged(nameof(WeightOptions));

                t.Finish();
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Passed into the settings window and replaced from it only when the segment dialog
        /// reports changes. Assigning it raises no change notification.
        /// </summary>
        public SegmentationAnalysisMethod SegmentAnalysisMethod { get; set; }


        #endregion

        /// <summary>
        /// Rebuilds both lists from the provider's current variables and keeps existing checks by
        /// name.
        /// </summary>
        public void UpdateDemographicsSource()
        {
            UpdateSegmentAndWeightInfo();



        }

        #region Commands

        #region Segments

        public ObservableCollection<SegmentVariableViewModel> SegmentOptions { get; set; }
        public ObservableCollection<CheckBoxOption> WeightOptions { get; set; }


        public DelegateCommand<WindowAndMenuToolObject> ShowSegmentSettingsCommand { get; }
        private void ShowSegmentSettingsExecute(WindowAndMenuToolObject windowAndMenuToolObject)
        {
            UIServices.SetBusyState();
            // Get current variable settings



            try
            {
                // A missing ShareSegments key reads as false.
                bool shareVariables = _additionalSettings.GetValueAsType("ShareSegments", false);
                var hiddenSegments = GetHiddenSegments();

                // The window offers only Nominal and Ordinal variables, the same kinds that become
                // segments here.
                var viewModel = new SegmentVariableSettingsWindowViewModel(_demographicProvider, shareVariables, hiddenSegments, SegmentAnalysisMethod, VariableType.Nominal, VariableType.Ordinal);

                
                var window = new SegmentVariableSettingsWindow { DataContext = viewModel };
                // Without a WPF owner window, the native owner is set from the tool's HwndSource
                // handle, so the dialog still stays above the host. If the tool has no
                // presentation source, FromVisual returns null, the handle access throws, and the
                // catch below reports the error.
                if (windowAndMenuToolObject.Window != null) window.Owner = windowAndMenuToolObject.Window;
                else
                {
                    // Wrap handle (can be obtained from other sources) and get parent window.
                    var hwndSource = (HwndSource)PresentationSource.FromVisual(windowAndMenuToolObject.Tool);

                    // Put in the handle
                    var helper = new System.Windows.Interop.WindowInteropHelper(window) { Owner = hwndSource.Handle };
                }
               
                // Blocks until the dialog closes, so the view model holds the user's final choices
                // when it is read below.
                window.ShowDialog();

                if (viewModel.IsDirty)
                {
                    // Stored as the invariant "True" or "False" and read back with GetValueAsType.
                    _additionalSettings["ShareSegments"] = viewModel.ShareVariables.ToString(CultureInfo.InvariantCulture);
                    var hiddenVariables = viewModel.GetHiddenVariables();
                    // Serialized as an XML string array, the format that GetHiddenSegments reads
                    // back.
                    _additionalSettings["HiddenSegments"] = XmlSerializer<string[]>.WriteToString(hiddenVariables.AsArray(), "");
                    SegmentAnalysisMethod = viewModel.SegmentationAnalysisMethod;

                    Events.GetEvent<SegmentationDirtyEvent>().Publish();
                }

                // The rebuild also runs when nothing changed, which reapplies the hidden list and
                // recomputes each parent's tri-state.
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                // Any failure, including the duplicate-category message thrown by the rebuild, is
                // shown to the user and not rethrown.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public DelegateCommand SegmentsChangedCommand { get; }
        private void SegmentsChangedExecute()
        {
            UIServices.SetBusyState();

            try
            {
                // The event is published before the rebuild, so synchronous subscribers still see
                // the current lists.
                Events.GetEvent<SegmentsChangedEvent>().Publish();
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        #endregion

        #region Weights
        public DelegateCommand<WindowAndMenuToolObject> ShowWeightSettingsCommand { get; }
        private void ShowWeightSettingsExecute(WindowAndMenuToolObject windowAndMenuToolObject)
        {
            UIServices.SetBusyState();

            try
            { 

                var shareVariables = _additionalSettings.GetValueAsType("ShareWeights", false);
                var hiddenWeights = GetHiddenWeights();
                // Same flow as the segment dialog but with the weight keys and weight variable
                // kinds. The analysis method is passed in but not read back from this window.
                var viewModel = new SegmentVariableSettingsWindowViewModel(_demographicProvider, shareVariables, hiddenWeights, SegmentAnalysisMethod, VariableType.NominalWeightCutoff, VariableType.Numeric);
                var window = new WeightingVariableSettingsWindow { DataContext = viewModel };
                if (windowAndMenuToolObject.Window != null) window.Owner = windowAndMenuToolObject.Window;
                else
                {
                    // Wrap handle (can be obtained from other sources) and get parent window.
                    var hwndSource = (HwndSource)PresentationSource.FromVisual(windowAndMenuToolObject.Tool);

                    // Put in the handle
                    var helper = new System.Windows.Interop.WindowInteropHelper(window) { Owner = hwndSource.Handle };
                }

                window.ShowDialog();

                if (viewModel.IsDirty)
                {
                   _additionalSettings["ShareWeights"] = viewModel.ShareVariables.ToString(CultureInfo.InvariantCulture);
                    var hiddenVariables = viewModel.GetHiddenVariables();
                   _additionalSettings["HiddenWeights"] = XmlSerializer<string[]>.WriteToString(hiddenVariables.AsArray(), "");
                    Events.GetEvent<SegmentationDirtyEvent>().Publish();
                }

                UpdateSegmentAndWeightInfo();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        public DelegateCommand WeightsChangedCommand { get; }
        private void WeightsChangedExecute()
        {
            UIServices.SetBusyState();

            try
            {
                Events.GetEvent<WeightingVariableChangedEvent>().Publish();
                UpdateSegmentAndWeightInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
        #endregion
        #endregion

        #region Helper Methods

        /// <summary>
        /// A missing, empty or whitespace HiddenSegments value gives an empty array. Any other
        /// value is parsed as the XML written by ShowSegmentSettingsExecute.
        /// </summary>
        private string[] GetHiddenSegments()
        {

            if (string.IsNullOrWhiteSpace(_additionalSettings.GetValueAsType<string>("HiddenSegments", null)))
            {
                return new string[0];
            }

            return XmlSerializer<string[]>.ReadFromString(_additionalSettings.GetValueAsType<string>("HiddenSegments", null), "");

        }

        /// <summary>
        /// Same rule as GetHiddenSegments, applied to the HiddenWeights key.
        /// </summary>
        private string[] GetHiddenWeights()
        {

                if (string.IsNullOrWhiteSpace(_additionalSettings.GetValueAsType<string>("HiddenWeights", null)))
                {
                    return new string[0];
                }

            return XmlSerializer<string[]>.ReadFromString(_additionalSettings.GetValueAsType<string>("HiddenWeights", null), "");
            }


        /// <summary>
        /// Builds fresh collections and swaps them in, then reattaches the dirty handlers and
        /// raises the change notifications. Checked states come from the previous SegmentOptions
        /// and WeightOptions, matched by name.
        /// </summary>
        private void UpdateSegmentAndWeightInfo()
        {
            using (TraceTimer t = new TraceTimer("UpdateSegmentAndWeightInfo"))
            {
                var segments = new ObservableCollection<SegmentVariableViewModel>();
                // "None" starts unchecked here and is checked at the end only if no other weight
                // kept a check.
                var weights = new ObservableCollection<CheckBoxOption>() { new CheckBoxOption("None", false) };

                var hiddenSegments = GetHiddenSegments();
                var hiddenWeights = GetHiddenWeights();
                if (_demographicProvider != null && _demographicProvider?.DemographicVariables != null)
                {

                    if (_demographicProvider.DemographicVariables.Any())
                    {
                        foreach (var segvar in _demographicProvider.DemographicVariables.Where(v => v.VariableType.IsOneOf(VariableType.Nominal, VariableType.Ordinal)))
                        {
                            // SingleOrDefault throws InvalidOperationException if two existing
                            // segments share a name. This call sits outside the inner try, so that
                            // exception reaches the caller's catch unchanged.
                            var surveySegVar = SegmentOptions.SingleOrDefault(v => v.Name == segvar.Label);
                            SegmentVariableViewModel newsegmentvm = null;
                            if (surveySegVar != null)
                            {
                                // The parent's copied check is replaced below by a value derived
                                // from its categories.
                                newsegmentvm = new SegmentVariableViewModel(null, surveySegVar.Name, surveySegVar.IsChecked);


                                foreach (var cat in segvar.Categories.ToList())
                                {
                                    try
                                    {
                                        // Throws InvalidOperationException when the previous entry
                                        // has two categories with this label, which the catch
                                        // below turns into a clearer message.
                                        var surveySegCat = surveySegVar.SubCategories.SingleOrDefault(v => v.Name == cat.Label);
                                        var newsegmentcephalousvm = new SegmentVariableViewModel(newsegmentvm, cat.Label, false);

                                        if (surveySegCat != null)
                                        {
                                            newsegmentcephalousvm.IsChecked = surveySegCat.IsChecked;
                                        }

                                        newsegmentvm.SubCategories.Add(newsegmentcephalousvm);

                                    }
                                    catch (InvalidOperationException)
                                    {
                                        // Duplicate category names among the previous
                                        // subcategories get a message naming the variable. Any
                                        // other InvalidOperationException is rethrown as is.
                                        if (surveySegVar.SubCategories.Count > surveySegVar.SubCategories.Select(x => x.Name).Distinct().Count())
                                        {
                                            throw new Exception("The demographic variable '" + surveySegVar.Name + "' has two categories with the same label.");
                                        }
                                        throw;
                                    }
                                   
                                }

                            }
                            else
                            {
                                // A variable not found in the previous list, either new or hidden
                                // last time, starts fully unchecked.
                                newsegmentvm = new SegmentVariableViewModel(null, segvar.Label, false);

                                foreach (var subCategory in segvar.Categories.Select(v => new SegmentVariableViewModel(newsegmentvm, v.Label, false)))
                                {
                                    newsegmentvm.SubCategories.Add(subCategory);
                                }
                            }

                            // The parent's tri-state is derived from its categories. With 3
                            // categories and 1 checked, both All tests fail, so the parent becomes
                            // null (indeterminate). A variable with no categories passes the first
                            // All test and becomes false.
                            if (newsegmentvm.SubCategories.All(v => v.IsChecked == false))
                            {
                                newsegmentvm.IsChecked = false;
                            }
                            else if (newsegmentvm.SubCategories.All(v => v.IsChecked == true))
                            {
                                newsegmentvm.IsChecked = true;
                            }
                            else
                            {
                                newsegmentvm.IsChecked = null;
                            }
                            // Hidden segments are built but not kept. When unhidden later, they
                            // are missing from SegmentOptions and so come back unchecked.
                            if (!hiddenSegments.Contains(newsegmentvm.Name))
                            {
                                segments.Add(newsegmentvm);
                            }
                        }
                        // Hidden weights are skipped before the lookup. A visible weight keeps its
                        // previous check by label.
                        foreach (var label in _demographicProvider.DemographicVariables.Where(v => v.VariableType.IsOneOf(VariableType.NominalWeightCutoff, VariableType.Numeric)).Select(v => v.Label))
                        {
                            if (!hiddenWeights.Contains(label))
                            {
                                var surveyWeightVar = WeightOptions.SingleOrDefault(v => v.Label == label);

                                var isChecked = surveyWeightVar != null ? surveyWeightVar.IsChecked : false;

                                weights.Add(new CheckBoxOption(label, isChecked));
                            }
                        }

                    }
                }

                // For example, if "Age" was the checked weight and is now hidden, no kept option
                // is checked, so "None" is checked again.
                if (!weights.Any(v => v.IsChecked)) // set none as default.
                {
                    weights[0].IsChecked = true;
                }

                SegmentOptions = segments;
                WeightOptions = weights;

                // The new items carry no handlers yet. The old items keep theirs, but they are no
                // longer in the bound lists.
                foreach (var segment in SegmentOptions)
                {
                    if (segment.SubCategories != null)
                    {
                        foreach (var cat in segment.SubCategories)
                        {
                            cat.IsDirtyChanged += (object sender, EventArgs e) =>
                            {
                                Events.GetEvent<SegmentationDirtyEvent>().Publish();
                            };
                        }
                    }

                    segment.IsDirtyChanged += (object sender, EventArgs e) => { Events.GetEvent<SegmentationDirtyEvent>().Publish(); };
                }

                foreach (var weight in WeightOptions)
                {
                    weight.IsDirtyChanged += (object sender, EventArgs e) => { Events.GetEvent<SegmentationDirtyEvent>().Publish(); };
                }


                // Needed because the collections were replaced rather than modified.
                RaisePropertyChanged(nameof(SegmentOptions));
                RaisePropertyChanged(nameof(WeightOptions));

                t.Finish();
            }
        }
        #endregion
    }
}
