/*
 * Holds one node of a tree of named segments with a three-state check, keeping parents and
 * children consistent. Setting IsChecked pushes a true or false value down to every child, then
 * has the parent recompute its state from its children and assign it, which repeats up the tree; a
 * null state is not pushed down. Clone makes a deep copy wired to a new parent, and IsDirtyChanged
 * fires whenever a state change or clone sets IsDirty.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using BRASATEC.Desktop.Wpf.Application;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    public class SegmentsViewModel : ViewModelBase
    {
        public string Name { get; set; }

        public bool? IsChecked
        {
            get { return ischecked; }
            set
            {
                if (ischecked != value)
                {
                    // A set that arrives while this node is already inside its own setter is
                    // dropped; this happens when the parent, after recomputing, pushes its new
                    // value back down to the child that triggered it.
                    if (reentrycheck) return;
                    reentrycheck = true;
                    ischecked = value;
                    UpdateCheckState();
                    RaisePropertyChanged("IsChecked");
                    IsDirty = true;
                    reentrycheck = false;
                }
            }
        }
        private bool? ischecked = false;

        public ObservableCollection<SegmentsViewModel> SubCategories
        {
            get
            {
                if (subcategories == null)
                    subcategories = new ObservableCollection<SegmentsViewModel>();
                return subcategories;
            }
        }

        public SegmentsViewModel(SegmentsViewModel parent)
        {
            this.parent = parent;
        }

        public SegmentsViewModel Clone(SegmentsViewModel parent = null)
        {
            SegmentsViewModel vm = new SegmentsViewModel(parent);

            vm.Name = this.Name;
            // The state is copied as is, so the new parent is not recomputed from a partly copied
            // child list; a copy that is not unchecked is marked dirty, as setting it would.
            vm.ischecked = this.ischecked;
            if (vm.ischecked != false)
                vm.IsDirty = true;

            foreach (SegmentsViewModel item in this.SubCategories)
            {
                // Each child is cloned with the new node as its parent, so the whole subtree is
                // copied and points into the copy, not the source.
                vm.SubCategories.Add(item.Clone(vm));
            }

            return vm;
        }

        private void UpdateCheckState()
        {
            if (this.SubCategories.Count != 0)
                UpdateChildrenCheckState();
            if (this.parent != null)
            {
                // Example: children A and B both false, A set true: one of two is true and one of
                // two false, so the parent becomes null and pushes nothing back down.
                bool? ischecked = this.parent.DetermineCheckState();
                this.parent.IsChecked = ischecked;
            }
        }

        private void UpdateChildrenCheckState()
        {
            foreach (SegmentsViewModel item in this.SubCategories)
            {
                if (this.IsChecked.HasValue)
                    item.IsChecked = this.IsChecked;
            }
        }

        private bool? DetermineCheckState()
        {
            // With no subcategories both counts are zero, so an empty list yields true.
            if (this.SubCategories.Count(x => x.IsChecked == true) == this.SubCategories.Count)
                return true;
            else if (this.SubCategories.Count(x => x.IsChecked == false) == this.SubCategories.Count)
                return false;

            return null;
        }

        private SegmentsViewModel parent;
        private bool reentrycheck;
        private ObservableCollection<SegmentsViewModel> subcategories;

        #region INotifyChanged
        private bool isdirty;
        public event EventHandler IsDirtyChanged
        {
            add
            {
                // A handler already in the invocation list is not added again, so subscribing
                // twice still gives one call per change.
                if (null == this.isdirtychanged || !this.isdirtychanged.GetInvocationList().Contains(value))
                    this.isdirtychanged += value;
            }
            remove
            {
                this.isdirtychanged -= value;
            }
        }
        private event EventHandler isdirtychanged;
        public bool IsDirty
        {
            get { return this.isdirty; }
            private set
            {
                this.isdirty = value;
                if (null != this.isdirtychanged)
                    this.isdirtychanged(this, EventArgs.Empty);
            }
        }
        #endregion INotifyChanged
    }
}
