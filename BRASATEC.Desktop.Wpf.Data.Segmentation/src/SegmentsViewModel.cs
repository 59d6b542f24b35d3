/*
 * Models a tree of tri-state check nodes. Setting a node to true or false pushes that value down
 * to every descendant, and each change then recomputes the parent from its children, up to the
 * root. A per-node reentry flag keeps a parent's recomputation from overriding it while that
 * parent is still pushing its own value down. Each node that takes a new state sets its own
 * IsDirty, which raises IsDirtyChanged.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;

using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    public class SegmentsViewModel : ViewModelBase
    {
        private readonly SegmentsViewModel _parent;
        /// <summary>
        /// True while this node's IsChecked setter is running. A nested set with a different value
        /// during that time is dropped.
        /// </summary>
        private bool _reentrycheck = false;
        private ObservableCollection<SegmentsViewModel> _subcategories;

        public string Name { get; set; }
        public bool? IsChecked
        {
            get { return _ischecked; }
            set
            {
                if (_ischecked != value)
                {
                    // Say parent P is set true and pushes true to child A while child B is still
                    // false. A then asks P to take null, and P ignores it here.
                    if (_reentrycheck)
                        return;

                    _reentrycheck = true;
                    _ischecked = value;

                    this.UpdateCheckState();
                    this.RaisePropertyChanged("IsChecked");
                    this.IsDirty = true;

                    _reentrycheck = false;
                }
            }
        }

        public ObservableCollection<SegmentsViewModel> SubCategories
        {
            get
            {
                if (_subcategories == null)
                    _subcategories = new ObservableCollection<SegmentsViewModel>();

                return _subcategories;
            }
        }

        private event EventHandler isdirtychanged;
        public event EventHandler IsDirtyChanged
        {
            add
            {
                // Subscribing the same delegate twice adds it only once.
                if (isdirtychanged == null || !isdirtychanged.GetInvocationList().Contains(value))
                {
                    isdirtychanged += value;
                }
            }
            remove { isdirtychanged -= value; }
        }

        private bool _isdirty = false;
        public bool IsDirty
        {
            get { return _isdirty; }
            private set
            {
                _isdirty = value;

                // Raises the event on every assignment, even when the value is unchanged.
                var handler = isdirtychanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public SegmentsViewModel(SegmentsViewModel parent = null)
        {
            _parent = parent;
        }

        private bool? _ischecked = false;

        public SegmentsViewModel Clone(SegmentsViewModel parent = null)
        {
            // The check state is copied as is, without recomputing parents from a partly built
            // child list; the copy is marked dirty straight away whenever the value is not
            // false, because the default is false.
            var o = new SegmentsViewModel(parent) { Name = this.Name, _ischecked = this._ischecked };
            // The new node has no subscribers yet, so nobody receives this event.
            if (o._ischecked != false)
                o.IsDirty = true;
            foreach (var oo in this.SubCategories)
            {
                o.SubCategories.Add(oo.Clone(o));
            }
            return o;
        }

        void UpdateCheckState()
        {
            if (SubCategories.Count > 0)
            {
                this.UpdateChildrenCheckState();
            }

            if (_parent != null)
            {
                bool? state = _parent.DetermineCheckState();
                _parent.IsChecked = state;
            }
        }

        void UpdateChildrenCheckState()
        {
            foreach (var category in SubCategories)
            {
                // A null state is not pushed down, so a node that becomes mixed leaves its
                // children as they are.
                if (IsChecked.HasValue)
                {
                    category.IsChecked = IsChecked;
                }
            }
        }

        bool? DetermineCheckState()
        {
            // With children true and false, neither count equals 2, so the result is null. A child
            // in the null state counts as neither. A node with no children gives true.
            if (SubCategories.Count(x => x.IsChecked == true) == SubCategories.Count)
                return true;

            if (SubCategories.Count(x => x.IsChecked == false) == SubCategories.Count)
                return false;

            return null;
        }
    }
}
