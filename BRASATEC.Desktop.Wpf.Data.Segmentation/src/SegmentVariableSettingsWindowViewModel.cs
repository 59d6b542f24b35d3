/*
 * Backs a dialog where the user picks which demographic variables of the requested types are shown
 * as segments, along with the analysis method and an optional share-variables flag. The
 * constructor builds one SelectionItem per matching variable. Each item's DirtyAction calls back
 * into this view model, so any checkbox change marks it dirty, recomputes the tri-state select-all
 * value and re-queries the save command. Saving is enabled only while at least one item is
 * checked. After the window closes, IsDirty, ShareVariables, SegmentationAnalysisMethod and
 * GetHiddenVariables carry the outcome.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.Abstractions;
using BRASATEC.Analysis.Segmentation;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    public class SegmentVariableSettingsWindowViewModel : BindableBase
    {
        private SegmentationAnalysisMethod _segmentAnalysisMethod;
        private bool? _selectAllState;
        private bool _shareVariables;
        private ObservableCollection<SelectionItem> _selectedVariables = new ObservableCollection<SelectionItem>();

        private SegmentVariableSettingsWindowViewModel()
        {
            CloseWindowSaveCommand = new DelegateCommand<Window>(CloseWindowSaveExecute, CloseWindowSaveCanExecute);
            CloseWindowCancelCommand = new DelegateCommand<Window>(CloseWindowCancelExecute);
        }
        
        public SegmentVariableSettingsWindowViewModel(IDemographicProvider demographics, bool? sharevariables, string[] hiddenvariables, SegmentationAnalysisMethod segmentAnalysisMethod, params VariableType[] vartypes) : this()
        {
            // A null sharevariables hides the share option; any value shows it and seeds the flag.
            if (sharevariables.HasValue)
            {
                _shareVariables = sharevariables.Value;
                ShareVariablesVisibility = Visibility.Visible;
            }
            else
            {
                ShareVariablesVisibility = Visibility.Collapsed;
            }


            foreach (var varname in demographics.DemographicVariables.Where(v => vartypes.Contains(v.VariableType)).Select(v => v.Label))
            {
                // Items start checked unless their label is in hiddenvariables. Checked is set in
                // the initializer before DirtyAction is assigned, so building the list marks
                // nothing dirty.
                var selectionitem = new SelectionItem() {Label = varname, Checked = !hiddenvariables.Contains(varname), Enabled = true};
                selectionitem.DirtyAction = () => { this.IsDirty = true; DetermineAndSetSelectAllState(); this.CloseWindowSaveCommand.RaiseCanExecuteChanged();};
                this.SelectedVariables.Add(selectionitem);
            }

            // The setter also sets IsDirty, which is why the flag is cleared at the end of the
            // constructor.
            SegmentationAnalysisMethod = segmentAnalysisMethod;
            

            DetermineAndSetSelectAllState();

            // Cleared last so a freshly built dialog starts clean whatever the steps above set.
            IsDirty = false;
        }

        /// <summary>
        /// Yields lazily, so the labels reflect the check states when the result is enumerated, not
        /// when this method is called.
        /// </summary>
        public IEnumerable<string> GetHiddenVariables()
        {
            foreach(var item in SelectedVariables)
            {
                if(item.Checked == false)
                {
                    yield return item.Label;                        
                }
            }
        }        

        public SegmentationAnalysisMethod SegmentationAnalysisMethod
        {
            get
            {
                return this._segmentAnalysisMethod;
            }
            set
            {
                this._segmentAnalysisMethod = value;
                this.IsDirty = true;
                this.RaisePropertyChanged(nameof(SegmentationAnalysisMethod));                
            }
        }

        public bool? SelectAllState
        {
            get
            {
                return this._selectAllState;
            }

            // Setting true or false checks or unchecks every item. Each item's DirtyAction
            // recomputes the state mid-loop, and the assignment below then stores the requested
            // value. Setting null leaves the items unchanged.
            set
            {
                if(value != null)
                {
                    if ((bool)value)
                    {
                        foreach (var item in this.SelectedVariables)
                            item.Checked = true;
                    }
                    else
                    {
                        foreach (var item in this.SelectedVariables)
                            item.Checked = false;
                    }
                }
                
                this._selectAllState = value;
                this.RaisePropertyChanged(nameof(SelectAllState));                
                this.RaisePropertyChanged(nameof(SelectedVariables));

            }
        }

        public ObservableCollection<SelectionItem> SelectedVariables
        {
            get
            {
                return this._selectedVariables;
            }
            set
            {
                this._selectedVariables = value;
                this.RaisePropertyChanged(nameof(SelectedVariables));
            }
        }

        public Visibility ShareVariablesVisibility { get; }

        public bool ShareVariables
        {
            get
            {
                return this._shareVariables;
            }
            set
            {
                this._shareVariables = value;
                this.IsDirty = true;
                this.RaisePropertyChanged(nameof(ShareVariables));
            }
        }

        public bool IsDirty { get; private set; } = false;

        public string ErrorText { get; private set; }

        public DelegateCommand<Window> CloseWindowSaveCommand { get; }

        /// <summary>
        /// Counts checked items and writes ErrorText as a side effect, so every CanExecute query
        /// also refreshes the message. With zero checked, saving is disabled and the prompt is
        /// shown.
        /// </summary>
        bool CloseWindowSaveCanExecute(Window window)
        {
            var nConfirmed = this.SelectedVariables.Count(x => x.Checked);
            if (nConfirmed == 0)
            {
                this.ErrorText = "Please select one or more variables to be shown as segments.";
            }
            else
            {
                this.ErrorText = string.Empty;
            }

            this.RaisePropertyChanged(nameof(ErrorText));

            return nConfirmed > 0;
        }

        private void CloseWindowSaveExecute(Window window)
        {
            // Calls SetBusyState before closing. A null window is skipped, so the command runs
            // without a parameter too.
            Application.UIServices.SetBusyState();

            if (window != null)
            {
                window.Close();
            }                
        }

        public DelegateCommand<Window> CloseWindowCancelCommand { get; }

        private void CloseWindowCancelExecute(Window window)
        {
            // Resetting the flag means IsDirty reads false after a cancel, whatever was changed in
            // the window.
            this.IsDirty = false;
            Application.UIServices.SetBusyState();

            if (window != null)
            {
                window.Close();
            }
        }

        public class SelectionItem : BindableBase
        {
            /// <summary>
            /// New items default to checked.
            /// </summary>
            private bool _isChecked = true;
            public string Label { get; internal set; }
            public bool Enabled { get; internal set; }
           
            public bool Checked
            {
                get
                {
                    return _isChecked;
                }
                set
                {
                    _isChecked = value;

                    // DirtyAction runs on every set, even when the value is unchanged.
                    this.DirtyAction?.Invoke();

                    this.RaisePropertyChanged(nameof(Checked));
                }
            }

            internal Action DirtyAction { get; set; }
        }

        /// <summary>
        /// Example: with three items, all checked gives true, none checked gives false, and two
        /// checked gives null. An empty list counts as all checked and gives true. The backing
        /// field is written directly so no items are touched.
        /// </summary>
        private void DetermineAndSetSelectAllState()
        {
            if (this.SelectedVariables.All(x => x.Checked))
            {
                this._selectAllState = true;
            }
            else if (this.SelectedVariables.All(x => !x.Checked))
            {
                this._selectAllState = false;
            }
            else
            {
                this._selectAllState = null;
            }

            this.RaisePropertyChanged(nameof(SelectAllState));
        }
    }
}
