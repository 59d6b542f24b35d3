/*
 * Models one node in a tree of segment variables with a tri-state check value. Setting IsChecked
 * pushes a true or false value down to every child, then recomputes the parent from its children,
 * which in turn recomputes the grandparent. A re-entry flag stops children from overwriting a node
 * while it is still pushing a value to them. Each real change marks the node dirty and raises
 * IsDirtyChanged.
 */
namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Prism.Mvvm;

    public class SegmentVariableViewModel : BindableBase 
    {
        private readonly SegmentVariableViewModel _parent;
        private bool _reEntryCheck;
        private ObservableCollection<SegmentVariableViewModel> _subcategories;
        private bool _isdirty;
        private bool? _isChecked = false;
        
        public SegmentVariableViewModel(SegmentVariableViewModel parent, string name, bool? isChecked)
        {
            this._parent = parent;

            this.Name = name;
            // _isChecked starts false, so passing false changes nothing, while true or null marks
            // the new node dirty. The parent is not recomputed because this node is not yet in its
            // SubCategories.
            this.IsChecked = isChecked;
            
        }

        /// <summary>
        /// Deep-copies the subtree, cloning each child against the new parent. Children are added
        /// after the clone's state is set, so adding them does not recompute it.
        /// </summary>
        public SegmentVariableViewModel Clone(SegmentVariableViewModel parent = null)
        {
            var clone = new SegmentVariableViewModel(parent, this.Name, this.IsChecked);
            foreach(var subcat in this.SubCategories)
            {
                clone.SubCategories.Add(subcat.Clone(clone));
            }

            return clone;
        }

        public string Name { get; }

        public bool? IsChecked
        {
            get
            {
                return this._isChecked;
            }
            set
            {
                
                if (value != this._isChecked)
                {
                    // Reached when a child, updated by this node's own push below, writes a
                    // recomputed mixed state back. Ignoring it keeps the value being pushed.
                    if (this._reEntryCheck)
                    {
                        return;
                    }

                    this._reEntryCheck = true;
                    this._isChecked = value;
                    UpdateCheckState();
                    this.RaisePropertyChanged(nameof(IsChecked));
                    this.IsDirty = true;
                    this._reEntryCheck = false;

                    void UpdateChildrenCheckState()
                    {
                        foreach (var subCategory in this.SubCategories)
                        {
                            // Only children can determine parent state.
                            if (this.IsChecked.HasValue)
                            {
                                subCategory.IsChecked = this.IsChecked;
                            }
                        }
                    }

                    void UpdateCheckState()
                    {
                        if (this.SubCategories.Count != 0)
                        {
                            UpdateChildrenCheckState();
                        }

                        // A node given a parent but not yet added to that parent's SubCategories
                        // leaves the parent untouched.
                        if (this._parent != null && this._parent.SubCategories.Contains(this))
                        {
                            // Only children can determine parent state.
                            var parentCheckstate = this._parent.DetermineCheckState();
                            this._parent.IsChecked = parentCheckstate;
                        }
                    }
                }
            }
        }

        public ObservableCollection<SegmentVariableViewModel> SubCategories
        {
            get
            {
                if (this._subcategories == null)
                {
                    this._subcategories = new ObservableCollection<SegmentVariableViewModel>();
                }

                return this._subcategories;
            }
        }

        private event EventHandler _isdirtychanged;
        /// <summary>
        /// A handler that is already subscribed is not added again, so it fires once per change.
        /// </summary>
        public event EventHandler IsDirtyChanged { add { if (this._isdirtychanged == null || !this._isdirtychanged.GetInvocationList().Contains(value)) this._isdirtychanged += value; } remove { this._isdirtychanged -= value; } }
        public bool IsDirty
        {
            get
            {
                return this._isdirty;
            }
            private set
            {
                this._isdirty = value;
                // Raised on every set, even if the value is unchanged.
                this._isdirtychanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Example: children true, true gives true; false, false gives false; true, false or any
        /// null child gives null. With no children both counts are zero, so the result is true.
        /// </summary>
        private bool? DetermineCheckState()
        {
            if (this.SubCategories.Count(x => x.IsChecked.GetValueOrDefault()) == this.SubCategories.Count)
            {
                return true;
            }
            else if (this.SubCategories.Count(x => x.IsChecked == false) == this.SubCategories.Count)
            {
                return false;
            }

            return null;
        }
    }
}
