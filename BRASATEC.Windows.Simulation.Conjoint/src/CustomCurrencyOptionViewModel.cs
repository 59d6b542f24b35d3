/*
 * Backs a dialog for choosing the culture used to display currency. Create seeds the current
 * choice from a culture name. AvailableLocales lists every specific culture that has a region,
 * sorted by its display label. Setting Locale marks the model dirty and raises IsDirtyChanged. The
 * OK command leaves the dirty flag as it is and closes the window passed as the command parameter,
 * while Cancel clears the flag before closing, so IsDirty stays true after the dialog only when
 * Locale was set and Cancel was not used.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using BRASATEC.Desktop.Wpf.Application;

    /// <summary>
    /// View model for choosing the locale used to display currency
    /// </summary>
    internal class CustomCurrencyOptionViewModel : ViewModelBase
    {
        private CultureInfo locale;
        private bool isdirty;

        private CustomCurrencyOptionViewModel()
        {
            this.CloseWindowOKCommand = new BasicCommand(this.CloseWindowOK);
            this.CloseWindowCancelCommand = new BasicCommand(this.CloseWindowCancel);
        }

        /// <summary>
        /// Assigns the backing field rather than the Locale property, so the initial selection does
        /// not set IsDirty; an unknown culture name makes the CultureInfo constructor throw.
        /// </summary>
        public static CustomCurrencyOptionViewModel Create(string selectedlocale)
        {
            CustomCurrencyOptionViewModel viewModel = new CustomCurrencyOptionViewModel()
            {
                locale = new CultureInfo(selectedlocale)
            };

            return viewModel;
        }

        public IEnumerable<CultureInfo> AvailableLocales
        {
            get
            {
                // The query is rebuilt on each read; FormatDisplay needs a region, so the
                // HasRegion filter must run before the ordering.
                return CultureInfo.GetCultures(CultureTypes.SpecificCultures).Where(HasRegion).OrderBy(x => x.FormatDisplay());
            }
        }

        private static bool HasRegion(CultureInfo culture)
        {
            try
            {
                new RegionInfo(culture.Name);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public CultureInfo Locale
        {
            get { return this.locale; }
            set 
            { 
                // Any assignment sets IsDirty, even one that assigns the culture already selected.
                locale = value;
                this.IsDirty = true;

                RaisePropertyChanged("Locale");
            }
        }

        public event EventHandler IsDirtyChanged;

        public bool IsDirty
        {
            get { return isdirty; }
            internal set
            {
                isdirty = value;
                RaisePropertyChanged("IsDirty");

                if (IsDirtyChanged != null)
                {
                    IsDirtyChanged(this, EventArgs.Empty);
                }
            }
        }

        public string ErrorText { get; private set; }

        // Command to Close window.
        public BasicCommand CloseWindowOKCommand { get; private set; }
        private void CloseWindowOK(object parameter)
        {
            UIServices.SetBusyState();
            Window w = parameter as Window;
            if (w != null)
            {
                w.Close();
            }
        }

        // Command to Close window.
        public BasicCommand CloseWindowCancelCommand { get; private set; }
        private void CloseWindowCancel(object parameter)
        {
            this.IsDirty = false;

            Window w = parameter as Window;
            if (w != null)
            {
                w.Close();
            }
        }
    }
}
