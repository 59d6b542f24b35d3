/*
 * Backs a dialog that edits share-of-preference settings: a sharing flag, whether a product limit
 * applies, and the limit entered as text. The public constructor copies values from a
 * ShareOfPreferenceSettings and then clears IsDirty. The save command runs only when the dialog is
 * not read-only and, with the limit in use, when the IDataErrorInfo check on ProductLimitText
 * passes; both commands close the Window given as their parameter. After closing, IsDirty and
 * ProductLimit carry the result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class ShareOfPreferenceSettingsViewModel
        : ViewModelBase, IDataErrorInfo
    {
        private bool isreadonly;
        private bool useproductlimit;

        private ShareOfPreferenceSettingsViewModel()
        {
            this.CloseWindowSaveCommand = new BasicCommand(this.CloseWindowSave, this.CanCloseWindowSave);
            this.CloseWindowCancelCommand = new BasicCommand(this.CloseWindowCancel);
            this.IsDirty = false;
        }

        public ShareOfPreferenceSettingsViewModel(ShareOfPreferenceSettings settings, bool sharesettings, bool isreadonly)
            : this()
        {
            this.ShareSettings = sharesettings;
            this.isreadonly = isreadonly;
            this.UseProductLimit = settings.UseProductLimit;
            this.ProductLimitText = settings.ProductLimit.ToString();
            // Reset last because the assignments above go through setters that each set IsDirty to
            // true.
            this.IsDirty = false;
        }

        public bool ShareSettings
        {
            get { return this.sharesettings; }
            set
            {
                this.sharesettings = value;
                this.RaisePropertyChanged("ShareSettings");
                this.IsDirty = true;
            }
        }
        private bool sharesettings = true;

        public bool UseProductLimit
        {
            get { return this.useproductlimit; }
            set
            {
                this.useproductlimit = value;
                this.RaisePropertyChanged("UseProductLimit");
                this.IsDirty = true;
            }
        }

        public string ProductLimitText
        {
            get { return this.productlimit.ToString(); }
            set
            {
                int temp;
                // Text that is not an integer is stored as 0, so "abc" reads back as "0" and then
                // fails the at-least-1 check when the limit is in use.
                if (int.TryParse(value, out temp))
                    this.productlimit = temp;
                else
                    this.productlimit = 0;
                this.RaisePropertyChanged("ProductLimitText");
                this.IsDirty = true;
            }
        }
        private int productlimit = 2;

        public string Error { get; private set; }

        public bool IsDirty { get; private set; }

        public int ProductLimit
        {
            get { return this.productlimit; }
        }

        #region Closing Events
        public BasicCommand CloseWindowSaveCommand { get; private set; }
        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            Window w = parameter as Window;
            // The command parameter must be the dialog's Window; anything else throws instead of
            // closing.
            if (w == null) { throw new Exception("Unable to close window."); }
            w.Close();
        }
        private bool CanCloseWindowSave(object obj)
        {
            this.Error = null;

            if (this.isreadonly)
            {
                this.Error = "Settings are read only.  Changes cannot be saved.";
                this.RaisePropertyChanged("Error");
                return false;
            }

            // Validation goes through the indexer, which also fills Error; save is allowed only
            // when it returns null for ProductLimitText.
            if (this.UseProductLimit)
            {
                this.RaisePropertyChanged("Error");
                return this["ProductLimitText"] == null;
            }

            this.RaisePropertyChanged("Error");
            return true;
        }

        public BasicCommand CloseWindowCancelCommand { get; private set; }
        private void CloseWindowCancel(object parameter)
        {
            // Cleared so that a caller reading IsDirty after the window closes sees no change to
            // apply; save leaves it as the edits set it.
            this.IsDirty = false;
            Window w = parameter as Window;
            if (w == null) { throw new Exception("Unable to close window."); }
            w.Close();
        }
        #endregion Closing Events

        #region IDataErrorInfo
        public string this[string property]
        {
            get
            {
                // Starts empty rather than null, and only a non-empty Error is returned, so a
                // valid value yields null as IDataErrorInfo expects.
                this.Error = string.Empty;

                if (property == "ProductLimitText")
                {
                    int val;
                    bool b = int.TryParse(this.ProductLimitText, out val);
                    if (this.UseProductLimit)
                    {
                        // With the limit off any value passes; with it on, 0 or a negative number
                        // fails.
                        if (!b || val < 1)
                            this.Error = "The product limit must be at least 1.";
                    }
                }

                this.RaisePropertyChanged("Error");
                if (!String.IsNullOrEmpty(this.Error)) return this.Error;
                return null;
            }
        }
        #endregion IDataErrorInfo
    }
}
