/*
 * Holds view-model state for a named checkbox option and for a simple combo-box option, with
 * property-change notifications for bindings. Changing IsChecked marks the option dirty, which
 * raises both a PropertyChanged for IsDirty and the IsDirtyChanged event.
 */
using System;
using System.Linq;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    public class CheckBoxOption:ViewModelBase
    {
        int index;
        bool isenabled,ischecked,isdirty;
        string name;
        public string Name { get { return name; } private set { name = value; } }
        public int Index { get { return index; } private set { index = value; } }
        public bool IsChecked
        {
            get { return ischecked; }
            set {
                // PropertyChanged is raised even when the value is unchanged, but only a real
                // change sets IsDirty, and nothing in this class clears it again.
                if (value != ischecked)
                {
                    ischecked = value;
                    IsDirty = true;
                }
                RaisePropertyChanged("IsChecked");
            }
        }
        public bool IsEnabled
        {
            get { return isenabled; }
            set {
                if (value != isenabled)
                {
                    isenabled = value;
                }
                RaisePropertyChanged("IsEnabled");
            }
        }

        event EventHandler isdirtychanged;

        public event EventHandler IsDirtyChanged
        {
            add
            {
                // A handler already in the invocation list is not added again, so subscribing
                // twice still runs it once per change.
                if (isdirtychanged == null || !isdirtychanged.GetInvocationList().Contains(value))
                {
                    isdirtychanged += value;
                }
            }

            remove
            {
                isdirtychanged -= value;
            }
        }

        public bool IsDirty
        {
            get { return isdirty; }
            private set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");
                if (isdirtychanged != null) isdirtychanged(this, EventArgs.Empty);
            }
        }
  

        public CheckBoxOption(string name, bool ischecked, int index=-1, bool isenabled=true)
        {
            Name = name;
            // Passing ischecked as true marks the option dirty here, before any IsDirtyChanged
            // handler can be attached.
            IsChecked = ischecked;
            Index = index;
            IsEnabled = isenabled;
        }
    }

    class ComboBoxOption : ViewModelBase
    {
        string name;
        int value;
        bool isenabled;

        public string Name { get { return name; } set { name=value; } }
        public int Value { get { return value;} set { this.value = value;} }
        /// <summary>
        /// Only IsEnabled notifies, so changes to Name and Value are not announced to bindings.
        /// </summary>
        public bool IsEnabled { get { return isenabled; } set { isenabled = value; RaisePropertyChanged("IsEnabled"); } }


    }
}
