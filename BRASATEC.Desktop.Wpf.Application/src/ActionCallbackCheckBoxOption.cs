/*
 * Bindable check box option with a label, an optional index and an enabled flag, whose checked
 * state calls back into a delegate supplied at construction. Prism's SetProperty decides what
 * counts as a change, so assigning the same value again neither raises PropertyChanged nor runs
 * the callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prism.Mvvm;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    // Simple check box with a label that notifies a delegate when the IsChecked property changed
    public class ActionCallbackCheckBoxOption : BindableBase
    {
        readonly Action _onCheckedChangedAction;
        bool _isChecked;
        bool _isEnabled = true;
        public ActionCallbackCheckBoxOption(string label, bool isChecked, Action onCheckedChangedAction, int index = -1, bool isEnabled = true)
        {
            Label = label;
            // IsChecked is assigned before the callback field is stored, so the initial value
            // never invokes onCheckedChangedAction, even when it is true.
            IsChecked = isChecked;
            _onCheckedChangedAction = onCheckedChangedAction;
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
                // A null delegate is allowed; then only PropertyChanged is raised.
                if(SetProperty(ref _isChecked, value))
                    _onCheckedChangedAction?.Invoke();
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
    }
}
