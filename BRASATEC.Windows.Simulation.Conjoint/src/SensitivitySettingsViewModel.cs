/*
 * Backs a dialog for choosing the sensitivity method held in a SearchEngineSettings object. Create
 * copies the method from the settings. Changing SelectedMode marks the view model dirty and raises
 * IsDirtyChanged, and FromViewModel writes the chosen mode back. Save is blocked when the view
 * model is read-only, and cancel clears the dirty flag. Two hint strings adapt their example
 * formulas to the current culture's list separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Application;
using BRASATEC.Data.Conjoint;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class SensitivitySettingsViewModel : ViewModelBase
    {
        private bool isreadonly;
        private SensitivityMethod selectedmode;
        private bool isdirty;

        /// <summary>
        /// Every comma is replaced. Example: with ";" as separator this gives "Range(start; end;
        /// [increment]; [default])".
        /// </summary>
        public string RangeFormat
        {
            get
            {
                string replacetext = "Range(start, end, [increment], [default])";
                string separator = SimulatorApp.AppSettings.CurrentCulture.TextInfo.ListSeparator;
                if (separator != ",")
                {
                    replacetext = replacetext.Replace(",", separator);
                }
                return replacetext;
            }
        }

        /// <summary>
        /// Example: with ";" as separator the sample becomes "1-3;DefaultValue(1)".
        /// </summary>
        public string FormulaComboFormat
        {
            get
            {
                string replacetext = "Formulas can be combined, such as \"1-3,DefaultValue(1)\"";
                string separator = SimulatorApp.AppSettings.CurrentCulture.TextInfo.ListSeparator;
                if (separator != ",")
                {
                    replacetext = replacetext.Replace(",", separator);
                }
                return replacetext;
            }
        }

        public string ErrorText
        {
            get { return errortext; }
            private set
            {
                errortext = value;
                RaisePropertyChanged("ErrorText");
            }
        }

        public IEnumerable<string> SensitivityModes
        {
            get
            {
                // Descriptions are listed in enumeration order.
                return EnumerationExtensions.GetValues<SensitivityMethod>().Select(x => x.ToDescription());
            }
        }

        /// <summary>
        /// Only a real change sets IsDirty. Both notifications are raised on every assignment,
        /// including the one for the explanation, which depends on the mode.
        /// </summary>
        public SensitivityMethod SelectedMode
        {
            get { return selectedmode; }
            set
            {
                if(selectedmode != value)
                {
                    selectedmode = value;
                    IsDirty = true;
                }
                RaisePropertyChanged("SelectedMode");
                RaisePropertyChanged("SelectedModeExplanation");
            }
        }

        /// <summary>
        /// Any value other than the three listed gets a prompt to choose a mode.
        /// </summary>
        public string SelectedModeExplanation
        {
            get
            {
                switch (SelectedMode)
                {
                    case SensitivityMethod.Sequential:
                        return "The attributes selected are varied one at a time across their levels, for each of the selected products considered one at a time.";
                    case SensitivityMethod.Parallel:
                        return "May only be used if two or more products are selected. This method proceeds just like standard mode, except that all selected products are modified in parallel with respect to the sensitivity attribute. In other words, all selected products are set to the first level of the first selected attribute, then all selected products are set to the second level of the first attribute, etc.";
                    case SensitivityMethod.Exhaustive:
                        return "May be used only if one product (and one or multiple attributes) or one attribute (together with one or multiple products) is selected. All possible selected product/attribute combinations are varied. Warning: if you select too many products or attributes, it can result in very long run times. The maximum allowed number of combinations to simulate in this mode is 300.";
                    default:
                        return "Please select a sensitivity mode.";
                }
            }
        }

        private string errortext = string.Empty;

        private SensitivitySettingsViewModel()
        {
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        /// <summary>
        /// SelectedMode goes through its setter, so if the settings hold a method other than the
        /// enum's default, the new view model starts with IsDirty true. No one is subscribed to
        /// IsDirtyChanged at that point.
        /// </summary>
        public static SensitivitySettingsViewModel Create(SearchEngineSettings settings, bool isreadonly)
        {
            SensitivitySettingsViewModel vm = new SensitivitySettingsViewModel()
            {
                isreadonly = isreadonly,
                SelectedMode = settings.SensitivityMethod
            };
            return vm;
        }

        /// <summary>
        /// Raised on every assignment to IsDirty, even when the value does not change, such as
        /// cancelling while already clean.
        /// </summary>
        public event EventHandler IsDirtyChanged;

        public bool IsDirty
        {
            get
            {
                return isdirty;
            }
            private set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");
                if (IsDirtyChanged != null)
                {
                    IsDirtyChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public BasicCommand CloseWindowSaveCommand { get; private set; }

        /// <summary>
        /// Closes only when the parameter is a Window; other values are ignored without an
        /// exception. Settings are written only by FromViewModel, not here.
        /// </summary>
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();

            Window ownerwindow = parameter as Window;

            if (ownerwindow != null)
            {
                ownerwindow.Close();
            }
        }

        /// <summary>
        /// ErrorText is set only in the read-only case and is never cleared.
        /// </summary>
        private bool CanCloseWindowSave(object parameter)
        {
            if (isreadonly)
            {
                ErrorText = "Settings are read only.  Changes cannot be saved.";
                return false;
            }

            return true;
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }

        /// <summary>
        /// IsDirty is reset before the window closes, but the selected mode itself is not reverted.
        /// </summary>
        private void CloseWindowCancel(object parameter)
        {
            IsDirty = false;
            Window ownerwindow = parameter as Window;

            if (ownerwindow != null)
            {
                ownerwindow.Close();
            }
        }

        /// <summary>
        /// Copies only the sensitivity method; no other setting is changed.
        /// </summary>
        public void FromViewModel(SearchEngineSettings settings)
        {
            settings.SensitivityMethod = SelectedMode;
        }
    }
}
