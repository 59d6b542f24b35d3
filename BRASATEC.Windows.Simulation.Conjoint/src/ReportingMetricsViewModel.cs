#region Namespaces

using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

#endregion

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Presentation logic for the View that allows configuration of reporting metrics.
    /// </summary>
    internal class ReportingMetricsViewModel : ViewModelBase
    {

        #region Model-backed Properties

        /// <summary>
        /// Whether or not to share settings between tasks.
        /// </summary>    
        public bool ShareSettings
        {
            get { return _bSharesettings; }
            set
            {
                _bSharesettings = value;
                RaisePropertyChanged(nameof(ShareSettings));
                // Any assignment marks the dialog dirty, even when the value is unchanged, so
                // Create must reset IsDirty after setting this.
                IsDirty = true;
            }
        }
        private bool _bSharesettings = true;

        /// <summary>
        /// A collection of items that represent the possible metrics used in simulation
        /// reporting. The Include property determines whether or not the metric should
        /// be used when generating reports.
        /// </summary>
        public ObservableCollection<ObjFuncRowItem> Objectives
        {
            get { return _objectives; }
            set
            {
                _objectives = value;
                RaisePropertyChanged(nameof(Objectives));
                // Replacing the whole collection counts as a user change; Create clears the flag
                // after it has built the list.
                IsDirty = true;
            }
        }
        private ObservableCollection<ObjFuncRowItem> _objectives = new ObservableCollection<ObjFuncRowItem>();

        private bool _bIsReadOnly;

        #endregion      

        #region State Properties

        /// <summary>
        /// Returns the index of the row the user has selected.
        /// </summary>
        public int SelectedIndex { get; set; }

        #endregion
    
        #region Commands

        public BasicCommand MoveUpCommand { get; private set; }
        /// <summary>
        /// Index 0 has nothing above it; a SelectedIndex of -1 (no selection) also fails this test.
        /// </summary>
        private bool CanMoveUp(Object parameter) { return (SelectedIndex > 0); }
        private void MoveUp(Object parameter)
        {
            // Copy - needed for WPF, don't know about WinForms
            Int32 nIndex = SelectedIndex;

            // The range is checked again here because the command can run without CanMoveUp having
            // been queried.
            if (nIndex > 0)
            {
                // Swap the elements at the selected index and one above.
                ObjFuncRowItem objTemp = Objectives[nIndex];
                // The indexer assignments raise Replace notifications, so a bound list redraws
                // without the whole collection being reset.
                Objectives[nIndex] = Objectives[nIndex - 1];
                Objectives[nIndex - 1] = objTemp;

                // Update the index and raise an event so the control will be refreshed
                SelectedIndex = nIndex - 1;
                RaisePropertyChanged(nameof(SelectedIndex));
                // Raised so that bindings on the property itself are refreshed, as well as those
                // on the items.
                RaisePropertyChanged(nameof(Objectives));
                IsDirty = true;
            }
        }

        public BasicCommand MoveDownCommand { get; private set; }
        /// <summary>
        /// With an empty list this is SelectedIndex &lt; -1, which is never true, so moving down is
        /// disabled.
        /// </summary>
        private bool CanMoveDown(Object parameter) { return (SelectedIndex >= 0 && SelectedIndex < Objectives.Count() - 1); }
        private void MoveDown(Object parameter)
        {
            // Copy - needed for WPF, don't know about WinForms
            Int32 nIndex = SelectedIndex;
            // Together with the test in CanMoveDown this keeps nIndex + 1 inside the list.
            if (nIndex >= 0 && nIndex < (Objectives.Count() - 1))
            {
                // Swap the elements at the selected index and the one below.
                ObjFuncRowItem objTemp = Objectives[nIndex];
                Objectives[nIndex] = Objectives[nIndex + 1];
                Objectives[nIndex + 1] = objTemp;

                // Update the index and raise an event so the control will be refreshed
                SelectedIndex = nIndex + 1;
                RaisePropertyChanged(nameof(SelectedIndex));
                RaisePropertyChanged(nameof(Objectives));
                IsDirty = true;
            }
        }

        public String ErrorText
        {
            get { return _erroresult; }
            private set
            {
                _erroresult = value;
                RaisePropertyChanged(nameof(ErrorText));
            }
        }
        private String _erroresult = String.Empty;


        public BasicCommand CloseWindowOKCommand { get; private set; }
        private void CloseWindowOK(object parameter)
        {
            UIServices.SetBusyState();
            System.Windows.Window w = parameter as System.Windows.Window;
            if (w != null) { w.Close(); }
        }
        private bool CanCloseWindowOK(object parameter)
        {
            // Because this runs on every CanExecute query, it also shows or clears the message
            // while the user edits; OK stays disabled until some row is checked.
            if(Objectives.Where(x => x.Include).Count() == 0)
            {
                ErrorText = "At least one metric must be included.";
                return false;
            }
            ErrorText = String.Empty;
            return true;
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }
        private void CloseWindowCancel(object parameter)
        {
            // Cancel clears the flag so the owner can tell the edits should be thrown away;
            // closing with OK leaves it as it is.
            IsDirty = false;
            System.Windows.Window w = parameter as System.Windows.Window;
            if (w != null) { w.Close(); }
        }

        #endregion

        #region Construction

        private ReportingMetricsViewModel()
        {
            MoveUpCommand = new BasicCommand(MoveUp, CanMoveUp);
            MoveDownCommand = new BasicCommand(MoveDown, CanMoveDown);
            CloseWindowOKCommand = new BasicCommand(CloseWindowOK, CanCloseWindowOK);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        public static ReportingMetricsViewModel Create(IEnumerable<ObjectiveFunction> objectives, SimulationMethod method, Boolean sharesettings, Boolean isreadonly)
        {
            ReportingMetricsViewModel viewModel = new ReportingMetricsViewModel();
            // Stored only here; nothing in this class reads it.
            viewModel._bIsReadOnly = isreadonly;
            viewModel.ShareSettings = sharesettings;

            // Shown rows are the saved objectives first, in the saved order, with Include true.
            viewModel.Objectives = new ObservableCollection<ObjFuncRowItem>();
            foreach (ObjectiveFunction func in objectives)
            {
                viewModel.Objectives.Add(ObjFuncRowItem.Create(func, method, viewModel));
            }
            // Every other enum value is appended unchecked after them, so the user can still add
            // it; a value in both sets appears only once.
            ObjectiveFunction[] rgObjectives = (ObjectiveFunction[])Enum.GetValues(typeof(ObjectiveFunction));            
            foreach (ObjectiveFunction func in rgObjectives.Except(objectives))
            {
                viewModel.Objectives.Add(ObjFuncRowItem.Create(func, method, viewModel, false));
            }

            // Selects the first row; with an empty enum the list would be empty and the index
            // would be out of range.
            viewModel.SelectedIndex = 0;

            // Must be last, because the setters above have all marked the view model dirty.
            viewModel.IsDirty = false;

            // Done
            return viewModel;
        }

        /// <summary>
        /// Convert data into objectives model
        /// </summary>
        public ObjectiveFunction[] ToModel()
        {
            // Row order is the report order; unchecked rows are left out.
            return Objectives.Where(x => x.Include).Select(x => x.Objective).ToArray();
        }

        #endregion
    
        #region IsDirty

        /// <summary>
        /// Returns true if the user has made changes that have not been saved.
        /// </summary>
        public Boolean IsDirty
        {
            get { return _bIsDirty; }
            private set
            {
                _bIsDirty = value;
                // Raised on every assignment, including one that sets the same value.
                if (_isDirtyChanged != null)
                    _isDirtyChanged(this, EventArgs.Empty);
            }
        }
        private Boolean _bIsDirty;

        //Pass it up to the view model
        public event EventHandler IsDirtyChanged
        {
            add
            {
                // Duplicate subscriptions are ignored, so a handler attached twice still runs once
                // per change.
                if (_isDirtyChanged == null || !_isDirtyChanged.GetInvocationList().Contains(value))
                {
                    _isDirtyChanged += value;
                }
            }
            remove
            {
                _isDirtyChanged -= value;
            }
        }
        private event EventHandler _isDirtyChanged;

        #endregion



        #region ObjectiveFunction helper

        /// <summary>
        /// Helper class for metrics that binds an ObjectiveFunction to its string
        /// representation.
        /// </summary>
        internal class ObjFuncRowItem
        {
            public static ObjFuncRowItem Create(ObjectiveFunction objective, SimulationMethod simmethod, ReportingMetricsViewModel parentvm, Boolean include = true)
            {
                // Label is computed once at creation and never changes with the simulation method
                // afterwards.
                return new ObjFuncRowItem() { parentvm = parentvm, Objective = objective, Label = objective.ToReportTitle(simmethod, true), Include = include };
            }

            public ObjectiveFunction Objective { get; private set; }
            public String Label { get; private set; }
            public Boolean Include
            {
                get { return include; }
                set
                {
                    // Only a real change marks the parent dirty, so a rebinding that writes back
                    // the same value leaves it clean.
                    if (value != include)
                    {
                        include = value;
                        if (parentvm != null) { parentvm.IsDirty = true; }
                    }
                    // Raised on the parent, not on this row, so a binding on the row's Include is
                    // not told about the change.
                    if(parentvm != null) { parentvm.RaisePropertyChanged(nameof(Include)); }                    
                }
            }
            private Boolean include = true;

            private ReportingMetricsViewModel parentvm;
        }

        #endregion
    }
}
