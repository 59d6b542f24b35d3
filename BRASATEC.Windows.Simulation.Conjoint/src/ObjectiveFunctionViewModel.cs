/*
 * Backs a dialog where the user picks which objective functions to include and in what order.
 * Create builds one row per objective: the ones passed in come first, included, and every other
 * enum value follows, excluded. Rows can be reordered with the move commands and toggled through
 * their Include flag; each change sets IsDirty, which raises IsDirtyChanged. ToModel reads back
 * the included objectives in their current order, and the OK command stays disabled until at least
 * one row is included.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ObjectiveFunctionViewModel : ViewModelBase
    {
        private string reporttitle;
        private bool isreadonly;
        /// <summary>
        /// The constructor is private; Create is the only way to get an instance with rows and a
        /// report title set.
        /// </summary>
        private ObjectiveFunctionViewModel() 
        {
            this.MoveUpCommand = new BasicCommand(MoveUp, CanMoveUp);
            this.MoveDownCommand = new BasicCommand(MoveDown, CanMoveDown);
            this.CloseWindowOKCommand = new BasicCommand(CloseWindowOK, CanCloseWindowOK);
            this.CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        public static ObjectiveFunctionViewModel Create(IEnumerable<ObjectiveFunction> objectives, SimulationMethod method, bool isreadonly)
        {
            var vm = new ObjectiveFunctionViewModel();
            vm.isreadonly = isreadonly;
            // The title must be set before any rows are created, because the Share row copies it
            // as its label.
            vm.reporttitle = method.ToReportTitle();

            vm.Objectives = new ObservableCollection<ObjFuncRowItem>();
            foreach (var obj in objectives)
            {
                vm.Objectives.Add(ObjFuncRowItem.Create(obj, vm));
            }

            // Adds every enum value not already passed in. For example, given {Profit, Cost}, the
            // rows are Profit and Cost, then the remaining values in the order GetValues returns
            // them.
            foreach (var obj in EnumerationExtensions.GetValues<ObjectiveFunction>().Except(objectives))
            {
                // Rows start with Include true, so passing false changes the value and sets
                // IsDirty to true during construction, before any handler can subscribe.
                vm.Objectives.Add(ObjFuncRowItem.Create(obj, vm, false));
            }

            vm.SelectedIndex = 0;

            return vm;
        }

        /// <summary>
        /// Row order in Objectives decides output order, so MoveUp and MoveDown change the order of
        /// the result.
        /// </summary>
        public ObjectiveFunction[] ToModel()
        {
            return this.Objectives.Where(x => x.Include).Select(x => x.Objective).ToArray();
        }

        #region Properties
        #region DirtyBit
        private event EventHandler isdirtychanged;
        public event EventHandler IsDirtyChanged
        {
            // A handler already in the invocation list is not added again, so subscribing the same
            // delegate twice still calls it only once.
            add { if (this.isdirtychanged == null || !this.isdirtychanged.GetInvocationList().Contains(value)) { this.isdirtychanged += value; } }
            remove { this.isdirtychanged -= value; }
        }

        private bool isdirty;
        public bool IsDirty
        {
            get { return this.isdirty; }
            // IsDirtyChanged is raised on every assignment, even when the value is unchanged.
            private set { this.isdirty = value; if (this.isdirtychanged != null) { this.isdirtychanged(this, EventArgs.Empty); } }
        }

        #endregion

        private ObservableCollection<ObjFuncRowItem> objectives = new ObservableCollection<ObjFuncRowItem>();
        public ObservableCollection<ObjFuncRowItem> Objectives
        {
            get { return this.objectives; }
            set { this.objectives = value; this.RaisePropertyChanged("Objectives"); }
        }

        /// <summary>
        /// The setter raises no change notification; the move methods raise it manually after
        /// changing the index.
        /// </summary>
        public int SelectedIndex { get; set; }

        #region MoveUp
        public BasicCommand MoveUpCommand { get; private set; }

        private bool CanMoveUp(object parameter)
        {
            return this.SelectedIndex > 0;
        }

        private void MoveUp(object parameter)
        {
            int selectedindex = this.SelectedIndex;
            if (selectedindex > 0)
            {
                // Swaps the row with the one above through indexer assignments; with SelectedIndex
                // 2, rows 2 and 1 trade places and the selection follows to 1.
                var item = this.Objectives[selectedindex];
                this.Objectives[selectedindex] = this.Objectives[selectedindex-1];
                this.Objectives[selectedindex-1] = item;
                this.SelectedIndex = selectedindex-1;
                this.RaisePropertyChanged("SelectedIndex");
                this.RaisePropertyChanged("Objectives");

                this.IsDirty = true;
            }
        }

        #endregion
        #region MoveDown
        public BasicCommand MoveDownCommand { get; private set; }

        private bool CanMoveDown(object parameter)
        {
            // With an empty collection the bound is -1, so the command is disabled.
            return this.SelectedIndex < this.Objectives.Count() - 1;
        }

        private void MoveDown(object parameter)
        {
            int selectedindex = this.SelectedIndex;
            if (selectedindex < this.Objectives.Count() - 1)
            {
                var item = this.Objectives[selectedindex];
                // Example: SelectedIndex 1 of four rows swaps rows 1 and 2 and moves the selection
                // to 2; the last row cannot move down.
                this.Objectives[selectedindex] = this.Objectives[selectedindex + 1];
                this.Objectives[selectedindex + 1] = item;
                this.SelectedIndex = selectedindex + 1;
                this.RaisePropertyChanged("SelectedIndex");
                this.RaisePropertyChanged("Objectives");

                this.IsDirty = true;
            }
        }

        #endregion

        private string errortext = String.Empty;
        public string ErrorText
        {
            get { return this.errortext; }
            private set { this.errortext = value; this.RaisePropertyChanged("ErrorText"); }
        }
        #endregion

        #region Commands
        #region CommandClose
        #region CommandCloseOKButton
        public BasicCommand CloseWindowOKCommand { get; private set; }
        /// <summary>
        /// Once ok button is pressed, closes the window
        /// </summary>
        private void CloseWindowOK(object parameter)
        {
            UIServices.SetBusyState();

            // The window closes only when the command parameter is a Window; IsDirty keeps its
            // value, unlike the cancel path.
            var window = parameter as Window;
            if (window != null)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Enables the ok button when at least one metric is included, otherwise disables it
        /// </summary>
        private bool CanCloseWindowOK(object parameter)
        {
            // Besides deciding whether OK is enabled, each query sets ErrorText, so the message
            // appears or clears as rows are toggled.
            int includeobjects = this.Objectives.Where(x => x.Include).Count();
            if (includeobjects == 0)
            {
                this.ErrorText = "At least one metric must be included.";
                return false;
            }
            this.ErrorText = String.Empty;
            return true;
        }
        #endregion
        #region CommandCloseCancelButton
        public BasicCommand CloseWindowCancelCommand { get; private set; }
        /// <summary>
        /// Closes the window without making any changes
        /// </summary>
        private void CloseWindowCancel(object parameter)
        {
            // Clearing IsDirty marks the session as having no changes and raises IsDirtyChanged;
            // the rows themselves keep any edits already made.
            this.IsDirty = false;

            var window = parameter as Window;
            if (window != null)
            {
                window.Close();
            }
        }
        #endregion
        #endregion


        #endregion

        /// <summary>
        /// One selectable row: the objective it stands for, the label shown for it, and whether it
        /// is included; it keeps a reference to its view model to report changes.
        /// </summary>
        internal class ObjFuncRowItem
        {
            private ObjectiveFunctionViewModel parentvm;
            public ObjectiveFunction Objective { get; private set; }
            public string Label { get; private set; }

            private bool include = true;
            public bool Include 
            { 
                get { return this.include; }
                set 
                {
                    // IsDirty is set only when the value really changes, but the Include
                    // notification is raised on the parent for every assignment.
                    if (value != this.include)
                    {
                        this.include = value;
                        if (this.parentvm != null)
                        {
                            this.parentvm.IsDirty = true;
                        }
                    }
                    if (this.parentvm != null)
                    {
                        this.parentvm.RaisePropertyChanged("Include");
                    }
                }
            }

            public static ObjFuncRowItem Create(ObjectiveFunction objective, ObjectiveFunctionViewModel parentvm, bool include = true)
            {
                ObjFuncRowItem item = new ObjFuncRowItem();
                item.parentvm = parentvm;
                item.Objective = objective;
                // Share takes its label from the simulation method's report title; the other
                // listed objectives get fixed text, and any other enum value leaves Label null.
                switch (objective)
                {
                    case ObjectiveFunction.Share:
                        item.Label = parentvm.reporttitle;
                        break;
                    case ObjectiveFunction.Cost:
                        item.Label = "Cost";
                        break;
                    case ObjectiveFunction.Revenue:
                        item.Label = "Revenue";
                        break;
                    case ObjectiveFunction.Profit:
                        item.Label = "Profit";
                        break;
                }
                item.Include = include;
                return item;
            }
        }
    }
}
