/*
 * Backs a dialog that edits an exponent (scale factor), kept as culture-formatted text, and a
 * share flag. Create seeds both values and then clears IsDirty, because their setters mark it
 * dirty. The save command's availability check validates the text and sets ErrorText.
 * HasExponentValueWarning flags numbers outside a narrower range without blocking save. Cancel
 * resets IsDirty before closing, so IsDirty is false after Cancel and otherwise true once either
 * value was set.
 */
using System;
using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ExponentViewModel : ViewModelBase
    {
        private bool isreadonly;
        private bool shareexponent = true;
        private string exponent = "1.0";
        private string errortext = string.Empty;

        ExponentViewModel()
        {
            CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, CanCloseWindowSave);
            CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        public static ExponentViewModel Create(bool shareexponent, double exponent, bool isreadonly)
        {
            // IsDirty = false must stay last in the initializer, since object initializers assign
            // in order and the two setters above it set IsDirty to true.
            return new ExponentViewModel
            {
                isreadonly = isreadonly,
                ShareExponent = shareexponent,
                Exponent = MiscExtensions.NoScientificNotation(exponent, SimulatorApp.AppSettings.CurrentCulture),
                IsDirty = false
            };
        }

        public bool IsDirty { get; private set; }

        public bool ShareExponent
        {
            get => shareexponent;
            set
            {
                shareexponent = value;
                IsDirty = true;
                RaisePropertyChanged(nameof(ShareExponent));
            }
        }

        public string Exponent
        {
            get => exponent;
            set
            {
                exponent = value;
                IsDirty = true;
                RaisePropertyChanged(nameof(Exponent));
                // The warning is computed from Exponent, so it is re-raised here for bindings to
                // refresh.
                RaisePropertyChanged(nameof(HasExponentValueWarning));
            }
        }

        public bool HasExponentValueWarning
        {
            get
            {
                if (Exponent.IsNumber(SimulatorApp.AppSettings.CurrentCulture, false))
                {
                    double value = Convert.ToDouble(Exponent, SimulatorApp.AppSettings.CurrentCulture);
                    // A soft range check: "0.1" or "2.5" gives a warning but can still be saved,
                    // while "1.5" gives none. Non-numeric text returns false below and is reported
                    // by the save check instead.
                    if (value < 0.2 || value > 2)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
        }

        public string ErrorText
        {
            get => errortext;
            set
            {
                errortext = value;
                RaisePropertyChanged(nameof(ErrorText));
            }
        }

        public BasicCommand CloseWindowSaveCommand { get; private set; }
        private void CloseWindowSave(object parameter)
        {
            // Closes only when the command parameter is a Window; any other parameter does
            // nothing.
            Window window = parameter as Window;
            window?.Close();
        }
        /// <summary>
        /// Sets ErrorText as a side effect, so the message follows each re-query of the command.
        /// Checks run in order: read-only, then numeric, then the inclusive range 0 to 10000. For
        /// example, "-1" fails and "10000" passes.
        /// </summary>
        private bool CanCloseWindowSave(object parameter)
        {
            if (isreadonly)
            {
                ErrorText = "Settings are read only.  Changes cannot be saved.";
                return false;
            }
            if (string.IsNullOrEmpty(Exponent) || !Exponent.IsNumber(SimulatorApp.AppSettings.CurrentCulture, false))
            {
                ErrorText = "Please enter a decimal number for the Exponent (Scale Factor).";
                return false;
            }
            else
            {
                double value = Convert.ToDouble(Exponent, SimulatorApp.AppSettings.CurrentCulture);
                if (value < 0 || value > 10000)
                {
                    ErrorText = "Please enter a value between 0 and 10000.";
                    return false;
                }
            }
            ErrorText = string.Empty;
            return true;
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }
        private void CloseWindowCancel(object parameter)
        {
            // Cleared before closing, so edits made before Cancel no longer count as dirty.
            IsDirty = false;
            Window window = parameter as Window;
            window?.Close();
        }
    }
}
