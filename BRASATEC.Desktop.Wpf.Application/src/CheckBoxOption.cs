/*
 * Bindable check box option that remembers whether its checked state has changed since
 * construction or since IsDirty was last cleared. Each real change to IsChecked sets IsDirty, and
 * IsDirty raises IsDirtyChanged only when its own value flips.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prism.Mvvm;


namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class CheckBoxOption : BindableBase
    {
        bool _isChecked;
        bool _isDirty;
        bool _isEnabled = true;

        public CheckBoxOption(string label, bool isChecked, int index = -1, bool isEnabled = true)
        {
            Label = label;
            // The initial assignment goes through the setter, so a true isChecked changes
            // _isChecked from false and marks the option dirty before any listener can subscribe.
            IsChecked = isChecked;
            Index = index;
            IsEnabled = isEnabled;
        }

        public string Label
        {
            get; private set;
        }

        public int Index
        {
            get; private set;
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                // The OR keeps IsDirty true once set: toggling back to the original value does not
                // clear it; only assigning IsDirty = false does.
                IsDirty |= SetProperty(ref _isChecked, value);
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                SetProperty(ref _isEnabled, value);
            }
        }

        public event EventHandler IsDirtyChanged;

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }

            set
            {
                if(SetProperty(ref _isDirty, value))
                    IsDirtyChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
