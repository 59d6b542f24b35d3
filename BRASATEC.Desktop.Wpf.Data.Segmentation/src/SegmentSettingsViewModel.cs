/*
 * Backs a dialog where the user picks which demographic variables appear as segments and,
 * optionally, sets a share-variables flag. Create builds one SelectionItem per matching variable
 * label. Each item's Checked setter calls back to set IsDirty and recompute the tri-state
 * SelectAllState. Save is enabled only while at least one item is checked. GetHiddenVariables,
 * ShareVariables and IsDirty give the outcome, and cancel clears IsDirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using BRASATEC.Data.Demographics.Abstractions;
using BRASATEC.Data.VariableCoding.Abstractions;
using BRASATEC.Desktop.Wpf.Application;
using System.Linq;
using System.Windows;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    public class SegmentSettingsViewModel : ViewModelBase
    {
        private SegmentSettingsViewModel()
        {
            this.CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            this.CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        /// <summary>
        /// A null sharevariables collapses the share option and leaves ShareVariables false.
        /// Otherwise the value is written straight to the field, so it does not mark the view model
        /// dirty.
        /// </summary>
        public static SegmentSettingsViewModel Create(IDemographicProvider demographics, bool? sharevariables, string[] hiddenvariables, params VariableDataType[] vartypes)
        {
            var vm = new SegmentSettingsViewModel();
            if (sharevariables.HasValue)
            {
                vm._sharevariables = sharevariables.Value;
                vm.ShareVariablesVisibility = Visibility.Visible;
            }
            else
            {
                vm.ShareVariablesVisibility = Visibility.Collapsed;
            }
            // Only variables whose type is in vartypes are listed, by label, so an empty vartypes
            // gives an empty list and a repeated label gives two items.
            foreach (var vv in demographics.DemographicVariables.Where(v => vartypes.Contains(v.VariableType)).Select(v => v.Label))
            {
                // With hidden {"Age"} and labels Age and Gender, Age starts unchecked and Gender
                // checked. DirtyAction is attached after this initial Checked value is set, so
                // building the list marks nothing dirty.
                var o = new SelectionItem() { Label = vv, Checked = !hiddenvariables.Contains(vv), Enabled = true };
                o.DirtyAction = () => { vm.IsDirty = true; vm.UpdateSelectAllState(); };
                vm.SelectedVariables.Add(o);
            }
            vm.UpdateSelectAllState();
            // The callbacks above are not triggered by the initial values, and this clears any
            // dirty state left from setup.
            vm.IsDirty = false;
            return vm;
        }

        public bool IsDirty { get; private set; }

        public string ErrorText { get; private set; }

        private bool? _selectallstate;
        public bool? SelectAllState
        {
            get { return _selectallstate; }
            // True or false sets every item, and each item's DirtyAction sets IsDirty and
            // recomputes the state partway through the loop. The assignment below then overrides
            // those recomputed values. Null leaves the items as they are.
            set
            {
                if (value != null)
                {
                    if (value.Value)
                    {
                        foreach (var vv in this.SelectedVariables)
                            vv.Checked = true;
                    }
                    else
                    {
                        foreach (var vv in this.SelectedVariables)
                            vv.Checked = false;
                    }
                }
                this._selectallstate = value;
                RaisePropertyChanged("SelectAllState");
                RaisePropertyChanged("SelectedVariables");
            }
        }

        public Visibility ShareVariablesVisibility { get; private set; }

        private bool _sharevariables;
        public bool ShareVariables
        {
            get { return _sharevariables; }
            set
            {
                _sharevariables = value;
                this.IsDirty = true;
                RaisePropertyChanged("ShareVariables");
            }
        }

        private ObservableCollection<SelectionItem> _selectedvariables = new ObservableCollection<SelectionItem>();
        public ObservableCollection<SelectionItem> SelectedVariables
        {
            get { return _selectedvariables; }
            set
            {
                _selectedvariables = value;
                RaisePropertyChanged("SelectedVariables");
            }
        }

        void UpdateSelectAllState()
        {
            // True when all items are checked, false when none are, and null when they are mixed.
            // An empty list counts as all checked and gives true.
            if (this.SelectedVariables.All(x => x.Checked))
                this._selectallstate = true;
            else if (this.SelectedVariables.All(x => !x.Checked))
                this._selectallstate = false;
            else
                this._selectallstate = null;
            RaisePropertyChanged("SelectAllState");
        }

        // output
        public IEnumerable<string> GetHiddenVariables()
        {
            // Lazily yields the labels of unchecked items in list order, reading the current
            // checks on each enumeration.
            foreach (var demover in this.SelectedVariables)
            {
                if (!demover.Checked)
                    yield return demover.Label;
            }
        }

        public BasicCommand CloseWindowSaveCommand { get; private set; }
        /// <summary>
        /// Besides answering CanExecute, this sets ErrorText and raises its change on every query.
        /// Zero checked items, including an empty list, disables save.
        /// </summary>
        bool CanCloseWindowSave(object parameter)
        {
            var selecteditemcount = this.SelectedVariables.Count(x => x.Checked);
            if (selecteditemcount == 0)
            {
                this.ErrorText = "Please select one or more variables to be shown as segments.";
            }
            else
            {
                this.ErrorText = string.Empty;
            }
            RaisePropertyChanged("ErrorText");
            return selecteditemcount > 0;
        }
        /// <summary>
        /// IsDirty is left unchanged, unlike cancel, which clears it. A parameter that is not a
        /// Window closes nothing.
        /// </summary>
        void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            var window = parameter as Window;
            if (window != null)
                window.Close();
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }
        void CloseWindowCancel(object parameter)
        {
            IsDirty = false;
            var window = parameter as Window;
            if (window != null)
                window.Close();
        }


        public class SelectionItem : ViewModelBase
        {
            private bool _ischecked = true;

            public string Label { get; set; }
            public bool Enabled { get; set; }
            /// <summary>
            /// The setter runs DirtyAction before raising the change, even when the value is
            /// unchanged. Items default to checked.
            /// </summary>
            public bool Checked 
            {
                get{ return _ischecked; }
                set 
                {
                    _ischecked = value;
                    if (DirtyAction != null)
                        DirtyAction();
                    RaisePropertyChanged("Checked");
                }
            }

            internal Action DirtyAction { get; set; }
        }
    }
}
