/*
 * Backs a window where the user groups product labels into named netted shares, each listing which
 * products it includes. Create builds one NetShareInfo per stored entry, with a NetShareInfoItem
 * for every known product plus checked but invalid items for included labels that are no longer
 * products. Item check changes and share label changes call NettedShareChanged, which marks
 * IsDirty unless the isloading flag is raised during construction. ProcessErrors validates the
 * whole collection and feeds both the add and save command guards, while NettedShareVariables
 * turns the collection back into a label-to-products dictionary holding only checked products.
 */
using BRASATEC.Application;
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using BRASATEC.Desktop.Wpf.Application;
using System.Collections.Generic;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// ViewModel for the netted shares window for a conjoint scenario.
    /// </summary>
    internal class NettedSharesViewModel :
        ViewModelBase
    {
        /* Note: we use a weird variable here because the IsLoading property for the window
         * will raise errors for PropertyChanged events with null EventArgs. */
        private bool isloading = false;
        /// <summary>
        /// When true, CanCloseWindowSave refuses saving before any other validation runs.
        /// </summary>
        private bool isreadonly = false;
        /// <summary>
        /// Product labels given to Create; each share's Products list is built from this list, and
        /// ProcessErrors rejects it when it is empty or holds duplicates.
        /// </summary>
        private List<string> lstOptionLabels = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="NettedSharesViewModel"/> class.
        /// </summary>
        private NettedSharesViewModel()
        {
            // Only adding and saving have guards, and both run ProcessErrors, so ErrorText is
            // refreshed whenever either guard is evaluated.
            this.AddNettedShareCommand = new BasicCommand(AddNettedShare, CanAddNettedShare);
            this.RemoveNettedShareCommand = new BasicCommand(RemoveNettedShare);
            this.CloseWindowSaveCommand = new BasicCommand(CloseWindowSave, this.CanCloseWindowSave);
            this.CloseWindowCancelCommand = new BasicCommand(CloseWindowCancel);
        }

        /// <summary>
        /// Creates the NettedSharesViewModel
        /// </summary>
        /// <param name="labels">the product labels</param>
        /// <param name="netshares">the existing netted shares</param>
        /// <param name="isreadonly">whether the settings are read only</param>
        /// <returns>the ViewModel</returns>
        public static NettedSharesViewModel Create(IEnumerable<string> labels, IDictionary<string, string[]> netshares, bool isreadonly)
        {
            // The constructor is private, so this factory is the entry point; labels must be
            // non-null because ToList is called on it, while a null netshares simply yields an
            // empty collection.
            var vm = new NettedSharesViewModel();
            vm.isreadonly = isreadonly;
            vm.lstOptionLabels = labels.ToList();
            if (netshares != null)
            {
                // Setting Checked and Label below invokes NettedShareChanged; isloading keeps
                // those calls from marking freshly loaded data as dirty.
                vm.isloading = true;
                foreach (string s in netshares.Keys)
                {
                    var includedoptions = netshares[s];
                    var opts = new List<NetShareInfoItem>();
                    // Known products come first, in label order, and are checked when the stored
                    // share includes them. Example: labels A, B and stored share N1 = [A, C] give
                    // A checked, B unchecked, then C from the next line.
                    opts.AddRange(vm.lstOptionLabels.Select(x => new NetShareInfoItem(vm.NettedShareChanged) { Label = x, Checked = includedoptions.Contains(x), Valid = true }));
                    // Included labels that are no longer products stay checked but not Valid, so
                    // they still count in NettedShareVariables until the user unchecks them.
                    opts.AddRange(includedoptions.Where(x => !vm.lstOptionLabels.Contains(x)).Select(x => new NetShareInfoItem(vm.NettedShareChanged) { Label = x, Checked = true, Valid = false }));

                    vm.colNettedShares.Add(new NetShareInfo(vm.NettedShareChanged) { Label = s, Products = opts.ToArray() });
                }
                vm.isloading = false;
            }
            return vm;
        }

        /// <summary>
        /// One selectable product in a share; setting Checked always calls the callback given to
        /// the constructor, even when the value is unchanged.
        /// </summary>
        public class NetShareInfoItem
        {
            private bool ischecked = false;
            private Action checkaction;
            public string Label { get; set; }
            public bool Checked
            {
                get
                {
                    return ischecked;
                }
                set
                {
                    this.ischecked = value;
                    if (checkaction != null)
                        checkaction();
                }
            }
            public bool Valid { get; set; }
            public NetShareInfoItem(Action action)
            {
                this.checkaction = action;
            }
        }

        /// <summary>
        /// A named group of products; assigning Label calls the callback, while replacing Products
        /// does not.
        /// </summary>
        public class NetShareInfo
        {
            private Action labelchangeaction;
            private string label = string.Empty;
            public string Label
            {
                get
                {
                    return label;
                }
                set
                {
                    this.label = value;
                    if (labelchangeaction != null)
                        labelchangeaction();
                }
            }
            public NetShareInfoItem[] Products { get; set; }
            public NetShareInfo(Action action)
            {
                this.labelchangeaction = action;
            }
        }

        public ObservableCollection<NetShareInfo> NettedShareCollection
        {
            get { return colNettedShares; }
            set
            {
                colNettedShares = value;
                this.RaisePropertyChanged("NettedShareCollection");
            }
        }
        private ObservableCollection<NetShareInfo> colNettedShares = new ObservableCollection<NetShareInfo>();

        public string ErrorText
        {
            get { return errortext; }
            set
            {
                errortext = value;
                this.RaisePropertyChanged("ErrorText");
            }
        }

        private string errortext = string.Empty;

        #region AddNettedShare Commands

        public BasicCommand AddNettedShareCommand { get; private set; }

        /// <summary>
        /// Adding is blocked only by product-level problems (no products, or duplicate product
        /// labels); share-level errors block saving alone.
        /// </summary>
        private bool CanAddNettedShare(object parameter)
        {
            bool canadd = true;
            bool cansave = true;
            this.ProcessErrors(ref canadd, ref cansave);
            return canadd;
        }

        /// <summary>
        /// Adds a new netted share.
        /// </summary>
        private void AddNettedShare(object parameter)
        {
            // Product labels and existing share labels are registered with the manager, then
            // Uniqueify is asked for a label derived from the default name.
            var manager = new UniqueLabelManager();
            manager.AddRange(lstOptionLabels,true);
            manager.AddRange(colNettedShares.Select(x=>x.Label),false);
            string origlabel = "My Netted Share";
            string label = manager.Uniqueify(origlabel, true);

            var netshare = new NetShareInfo(NettedShareChanged)
            {
                Label = label
            };
            // isloading suppresses the Checked callbacks from the new unchecked items; IsDirty is
            // set explicitly afterwards anyway.
            this.isloading = true;
            netshare.Products = lstOptionLabels.Select(x => new NetShareInfoItem(NettedShareChanged)
            {
                Label = x,
                Checked = false,
                Valid = true
            }).ToArray();
            this.isloading = false;
            this.colNettedShares.Add(netshare);
            this.IsDirty = true;
            this.RaisePropertyChanged("NettedShareCollection");
        }

        #endregion

        /// <summary>
        /// Shared callback for item check changes and share label changes.
        /// </summary>
        private void NettedShareChanged()
        {
            if (this.isloading)
                return;
            this.IsDirty = true;
        }

        public BasicCommand RemoveNettedShareCommand { get; private set; }

        private void RemoveNettedShare(object parameter)
        {
            // Having nothing selected is reported as an exception rather than a message.
            if (this.SelectedIndex == -1)
            {
                throw new Exception("No netted share selected to remove.");
            }
            // Removal happens only after the user answers Yes; SelectedIndex is read again after
            // the dialog closes.
            if (MessageBox.Show("Are you sure you want to delete this netted share?" , SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo,MessageBoxImage.Question)==MessageBoxResult.Yes)
            {
                this.colNettedShares.RemoveAt(this.SelectedIndex);
                this.IsDirty = true;
                this.RaisePropertyChanged("NettedShareCollection");
            }
        }
        /// <summary>
        /// Gets the CloseWindowSave command.
        /// </summary>
        public BasicCommand CloseWindowSaveCommand { get; private set; }

        private void CloseWindowSave(object parameter)
        {
            UIServices.SetBusyState();
            Window window = parameter as Window;
            // The busy state is set first; a parameter that is not a Window then throws instead of
            // closing anything.
            if (!(parameter is Window))
            {
                throw new Exception("Unable to close window.");
            }

            window.Close();
        }


        /// <summary>
        /// Read-only mode overrides every other check and leaves its own message in ErrorText,
        /// since ProcessErrors, which would clear it, is never reached.
        /// </summary>
        private bool CanCloseWindowSave(object obj)
        {
            if (isreadonly)
            {
                          ErrorText = "Settings are read only.  Changes cannot be saved.";
                          return false;
            }

            bool canadd = true;
            bool cansave = true;
            this.ProcessErrors(ref canadd, ref cansave);
            return cansave;
        }

        /// <summary>
        /// Gets the CloseWindowCancel command.
        /// </summary>
        public BasicCommand CloseWindowCancelCommand { get; private set; }

        private void CloseWindowCancel(object parameter)
        {
            // Clearing IsDirty before closing lets the owner treat the window's edits as
            // discarded.
            this.IsDirty = false;
            Window window = parameter as Window;
            if (!(parameter is Window))
            {
                throw new Exception("Unable to close window.");
            }

            window.Close();
        }

        /// <summary>
        /// Each access builds a new dictionary keyed by share label.
        /// </summary>
        public SerializableDictionary<string, string[]> NettedShareVariables
        {
            get
            {
                var x = new SerializableDictionary<string, string[]>();
                foreach (var o in colNettedShares)
                {
                    // Only checked products are kept; ProcessErrors blocks saving two shares with
                    // the same label, which would overwrite each other here.
                    x[o.Label] = o.Products.Where(v => v.Checked).Select(v=>v.Label).ToArray();
                }
                return x;
            }
        }

        public int SelectedIndex { get; set; }

        public bool IsDirty;

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, so ErrorText shows one
        /// message at a time and is empty when everything passes. Example: shares X = [A, B] and Y
        /// = [B, C] flatten to A, B, B, C, four entries but three distinct, which gives the
        /// same-product error.
        /// </summary>
        private void ProcessErrors(ref bool canadd, ref bool cansave)
        {
            canadd = true;
            cansave = true;
            this.ErrorText = string.Empty;
            if (this.lstOptionLabels.Count == 0)
            {
                canadd = false;
                cansave = false;
                this.ErrorText = "There are no defined products.";
                return;
            }
            if (this.lstOptionLabels.Count > this.lstOptionLabels.Distinct().Count())
            {
                canadd = false;
                cansave = false;
                this.ErrorText = "Netted shares cannot be used when products have the same label.";
                return;
            }
            if (this.colNettedShares.Count > this.colNettedShares.Select(s => s.Label).Distinct().Count())
            {
                cansave = false;
                this.ErrorText = "Two netted shares have the same label.";
                return;
            }
            // Validation reads the same checked-only dictionary that is handed out for saving.
            var x = this.NettedShareVariables;
            List<string> xx = new List<string>();
            foreach (var o in x.Values)
            {
                xx.AddRange(o);
            }
            if (xx.Count > xx.Distinct().Count())
            {
                cansave = false;
                this.ErrorText = "Two netted shares include the same product.";
                return;
            }
            // Only checked products count, so a share with one or no checked products fails here.
            if (x.Values.Any(v=>v==null || v.Length < 2))
            {
                cansave = false;
                this.ErrorText = "A netted share must include at least two products.";
            }
        }
    }
}
